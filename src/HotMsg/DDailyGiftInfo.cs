/*
 * Daily gift entry: sn and buyedAmount ints, an optional 64-bit dispearTime and an optional nested
 * DDropInfo; DDailyGrid holds a list of these under field 8. Encode skips dispearTime when it is 0
 * and dropInfo when it is null, so a reader cannot tell 0 from absent.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DDailyGiftInfo : MessageBase
	{
		public int sn { get; set; }
		public int buyedAmount { get; set; }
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
			writer.WriteInt32(sn);
			writer.WriteTag(16u);
			writer.WriteInt32(buyedAmount);
			// Tag 24 is field 3 as a varint; WriteInt64 keeps the full 64-bit range.
			if (dispearTime != 0)
			{
				writer.WriteTag(24u);
				writer.WriteInt64(dispearTime);
			}
			if (dropInfo != null)
			{
				writer.WriteTag(34u);
				writer.WriteMessage(msrw =>
				{
				    if (dropInfo != null)
				    {
				        dropInfo.Encode(msrw);
				    }
				});
			}
		}
		/// <summary>
		/// Only sn and buyedAmount are zeroed first; dispearTime and dropInfo keep their earlier
		/// values when the input lacks fields 3 and 4.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			sn = 0;
			buyedAmount = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						sn = reader.ReadInt32();
						break;
					case 16u:
						buyedAmount = reader.ReadInt32();
						break;
					case 24u:
						dispearTime = reader.ReadInt64();
						break;
					case 34u:
						reader.ReadMessage((msgr) =>
						{
						    dropInfo = new DDropInfo();
						    ((DDropInfo)dropInfo).Decode(msgr);
						});
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
