/*
 * One grid cell of a calendar gift: a number, a list of ints, a status, optional sn, buyedAmount
 * and dispearTime, an optional DDropInfo and a list of DDailyGiftInfo entries; SCCalendarGiftInit
 * sends a list of these under field 4. Encode writes fields in ascending field number. The int
 * list is packed under a single length-delimited tag, while each gift gets its own tag 66 and
 * nested body. Decode clears both lists first, so reusing an instance does not append to old data.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DDailyGrid : MessageBase
	{
		public int num { get; set; }
		/// <summary>
		/// Starts empty; Decode clears it in place rather than replacing it, so any held reference
		/// sees the new contents.
		/// </summary>
		public System.Collections.Generic.List<int> gridNum { get; set; } = new System.Collections.Generic.List<int>();
		public int status { get; set; }
		public System.Collections.Generic.List<DDailyGiftInfo> giftList { get; set; } = new System.Collections.Generic.List<DDailyGiftInfo>();
		public int sn
		{
			get
			{
				return __pbn__sn;
			}
			set
			{
				has__pbn__sn = true;
				__pbn__sn = value;
			}
		}

		private bool has__pbn__sn;

		private int __pbn__sn;

		public bool snSpecified => has__pbn__sn;

		public void Resetsn()
		{
			has__pbn__sn = false;
		}

		public int buyedAmount
		{
			get
			{
				return __pbn__buyedAmount;
			}
			set
			{
				has__pbn__buyedAmount = true;
				__pbn__buyedAmount = value;
			}
		}

		private bool has__pbn__buyedAmount;

		private int __pbn__buyedAmount;

		public bool buyedAmountSpecified => has__pbn__buyedAmount;

		public void ResetbuyedAmount()
		{
			has__pbn__buyedAmount = false;
		}

		public long dispearTime
		{
			get
			{
				return __pbn__dispearTime;
			}
			set
			{
				has__pbn__dispearTime = true;
				__pbn__dispearTime = value;
			}
		}
		
		private bool has__pbn__dispearTime;

		private long __pbn__dispearTime;

		public bool dispearTimeSpecified => has__pbn__dispearTime;

		public void ResetdispearTime()
		{
			has__pbn__dispearTime = false;
		}

		public DDropInfo dropInfo { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(num);
			// Tag 18 is field 2 with wire type 2: one length prefix followed by every value as a
			// varint. For example, [3, 5] gives a two-byte payload.
			writer.WriteTag(18u);
			writer.WriteRepeated((list) =>
			{
			    for (int i = 0; i < gridNum.Count; i++)
			    {
			        int arg = gridNum[i];
			        list.WriteInt32(arg);
			    }
			});
			writer.WriteTag(24u);
			writer.WriteInt32(status);
			if (sn != 0)
			{
				writer.WriteTag(32u);
				writer.WriteInt32(sn);
			}
			if (buyedAmount != 0)
			{
				writer.WriteTag(40u);
				writer.WriteInt32(buyedAmount);
			}
			if (dispearTime != 0)
			{
				writer.WriteTag(48u);
				writer.WriteInt64(dispearTime);
			}
			if (dropInfo != null)
			{
				writer.WriteTag(58u);
				writer.WriteMessage(msrw =>
				{
				    if (dropInfo != null)
				    {
				        dropInfo.Encode(msrw);
				    }
				});
			}
			// Each gift is a separate field 8 (tag 66 = 8 << 3 | 2); a null entry still gets its
			// tag, with nothing encoded inside.
			for (int itor = 0; itor < giftList.Count; itor++)
			{
				writer.WriteTag(66u);
				DDailyGiftInfo gift = giftList[itor];
				writer.WriteMessage(msrw =>
				{
				    if (gift != null)
				    {
				        gift.Encode(msrw);
				    }
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			num = 0;
			gridNum.Clear();
			status = 0;
			giftList.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						num = reader.ReadInt32();
						break;
					// Field 2 is accepted both unpacked (tag 16, one value per tag) and packed
					// (tag 18), and either way the values are appended to gridNum.
					case 16u:
						reader.ReadRepeatedUnPacked(16u, list =>
						{
						    int arg = list.ReadInt32();
						    gridNum.Add(arg);
						});
						break;
					case 18u:
						reader.ReadRepeated(list =>
						{
						    int arg = list.ReadInt32();
						    gridNum.Add(arg);
						});
						break;
					case 24u:
						status = reader.ReadInt32();
						break;
					case 32u:
						sn = reader.ReadInt32();
						break;
					case 40u:
						buyedAmount = reader.ReadInt32();
						break;
					case 48u:
						dispearTime = reader.ReadInt64();
						break;
					case 58u:
						reader.ReadMessage((msgr) =>
						{
						    dropInfo = new DDropInfo();
						    dropInfo.Decode(msgr);
						});
						break;
					case 66u:
						DDailyGiftInfo val = null;
						reader.ReadMessage((msgr) =>
						{
						    val = new DDailyGiftInfo();
						    val.Decode(msgr);
						});
						this.giftList.Add(val);
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
