/*
 * Defines the shop and gift messages as MessageBase subclasses that hand-encode their fields in
 * Protocol Buffers wire format through Google.Protobuf's coded streams. Each class that overrides
 * MessageID is a top-level message, numbered 2402 to 2415 here. The D-prefixed classes have no id
 * and travel inside those messages as nested messages. Encode writes tag-then-value pairs in field
 * order. Decode resets fields, then loops over tags until ReadTag returns 0, switches on the full
 * tag value and skips any tag it doesn't know. Nested and list fields run the nested type's own
 * Encode or Decode inside a callback passed to the stream.
 */
using System.Collections.Generic;
using Google.Protobuf;



#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace HotMsg
{
	#region Messages

	/// <summary>
	/// Purchase reply. Tags follow the protobuf rule tag = field number × 8 + wire type, so 8, 16
	/// and 24 are fields 1, 2 and 3 as varints. Example: sn = 5, result = true and errorCode = 0
	/// encode as the bytes 08 05 10 01, with errorCode left out.
	/// </summary>
	public class SCBuyShopItemResult : MessageBase {
		public override int MessageID => 2402;

		/// <summary>商品sn</summary>
		public int sn { get; set; }

		/// <summary>是否购买成功</summary>
		public bool result { get; set; }

		/// <summary>
		/// Presence flag for errorCode. Any assignment sets it, including an assignment of 0, and
		/// only ReseterrorCode clears it.
		/// </summary>
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		/// <summary>错误码</summary>
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		/// <summary>
		/// Reports whether errorCode was assigned. Encode doesn't consult this flag, so an assigned
		/// 0 is still not written.
		/// </summary>
		public bool errorCodeSpecified => has__pbn__errorCode;
		public void ReseterrorCode() => has__pbn__errorCode = false;

		/// <summary>
		/// sn and result are written even at their default values; errorCode is written only when
		/// it is non-zero.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* result = 2; */
			{
				writer.WriteTag(16);
				writer.WriteBool(result);
			}
			/* errorCode = 3; */
			if (this.errorCode != default(int))
			{
				writer.WriteTag(24);
				writer.WriteInt32(errorCode);
			}
		}
		/// <summary>
		/// sn and result are reset before reading, but errorCode and its flag are not. On a reused
		/// instance, a value from an earlier decode stays when the input has no tag 24.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			this.result = default(bool);
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop.
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* result = 2; */
						this.result = reader.ReadBool();
						break;
					case 24:
						/* errorCode = 3; */
						this.errorCode = reader.ReadInt32();
						break;
				// Any other tag, including a known field number arriving with a different wire
				// type, is passed over with SkipLastField instead of failing the decode.
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Request with no fields. Encode writes nothing, and Decode only consumes and skips whatever
	/// tags arrive.
	/// </summary>
	public class CSUserShopInfo : MessageBase {
		public override int MessageID => 2403;

		public override void Encode(CodedOutputStream writer)
		{
		}
		public override void Decode(CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Reply carrying the full list of diamond gift bags under field 1.
	/// </summary>
	public class SCUserShopInfo : MessageBase {
		public override int MessageID => 2404;

		/// <summary>钻石礼包列表</summary>
		public List<DShopGiftBag> diamondGiftbagList { get; set; } = new List<DShopGiftBag>();
		public override void Encode(CodedOutputStream writer)
		{
			/* diamondGiftbagList = 1; */
			if (this.diamondGiftbagList != null)
			{
				// Each element is written as its own field-1 entry with tag 10 (wire type 2,
				// length-delimited), which is the protobuf layout for a repeated message. No
				// element count is written.
				for (int __i = 0; __i < diamondGiftbagList.Count; ++__i)
				{
					writer.WriteTag(10);
					// itor is declared inside the loop, so each callback captures its own element
					// rather than one shared loop variable.
					DShopGiftBag itor = diamondGiftbagList[__i];
					writer.WriteMessage(msrw=>
					{
						// A null element still gets its tag and a callback that writes nothing.
						// The reader therefore receives an empty nested message in that position.
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Clearing first makes Decode replace the list contents instead of appending to what a
			// reused instance already held.
			this.diamondGiftbagList.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* diamondGiftbagList = 1; */
						{
							DShopGiftBag o = null;
							// o stays null unless the callback runs; whatever o holds afterwards
							// is appended, so list order matches wire order.
							reader.ReadMessage(msgr => {
								o = new DShopGiftBag();
								o.Decode(msgr);
							});
							diamondGiftbagList.Add(o);
						}
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Incremental update of diamond gift bags. adds and mods carry whole DShopGiftBag entries as
	/// fields 1 and 2, and dels carries int values as field 3.
	/// </summary>
	public class SCUserShopDiamondGiftbagUpdate : MessageBase {
		public override int MessageID => 2405;

		/// <summary>增加</summary>
		public List<DShopGiftBag> adds { get; set; } = new List<DShopGiftBag>();

		/// <summary>修改</summary>
		public List<DShopGiftBag> mods { get; set; } = new List<DShopGiftBag>();

		/// <summary>删除</summary>
		public List<int> dels { get; set; } = new List<int>();
		public override void Encode(CodedOutputStream writer)
		{
			/* adds = 1; */
			if (this.adds != null)
			{
				for (int __i = 0; __i < adds.Count; ++__i)
				{
					writer.WriteTag(10);
					DShopGiftBag itor = adds[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
			/* mods = 2; */
			if (this.mods != null)
			{
				for (int __i = 0; __i < mods.Count; ++__i)
				{
					writer.WriteTag(18);
					DShopGiftBag itor = mods[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
			/* dels = 3; */
			{
				// dels is always written as one packed block with tag 26 (field 3, wire type 2),
				// even when the list is empty. adds and mods, by contrast, emit nothing for an
				// empty list.
				writer.WriteTag(26);
				writer.WriteRepeated(listw =>
				{
					for (int __i = 0; __i < dels.Count; ++__i)
					{
						int itor = dels[__i];
						listw.WriteInt32(itor);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.adds.Clear();
			this.mods.Clear();
			this.dels.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* adds = 1; */
						{
							DShopGiftBag o = null;
							reader.ReadMessage(msgr => {
								o = new DShopGiftBag();
								o.Decode(msgr);
							});
							adds.Add(o);
						}
						break;
					case 18:
						/* mods = 2; */
						{
							DShopGiftBag o = null;
							reader.ReadMessage(msgr => {
								o = new DShopGiftBag();
								o.Decode(msgr);
							});
							mods.Add(o);
						}
						break;
					// Field 3 is accepted in both layouts. Tag 24 is a single unpacked varint
					// element and tag 26 is a packed block. Both append to dels, so input that
					// mixes the two still gathers every value.
					case 24:
						/* dels = 3; */
						reader.ReadRepeatedUnPacked(24, (listr) => {
							dels.Add(listr.ReadInt32());
						});
						break;
					case 26:
						/* dels = 3; */
						reader.ReadRepeated((listr) => {
							dels.Add(listr.ReadInt32());
						});
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase request holding only the item sn as field 1, which is always written, even when it
	/// is 0.
	/// </summary>
	public class CSBuyDiamondGiftbag : MessageBase {
		public override int MessageID => 2406;

		/// <summary>商品sn</summary>
		public int sn { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase reply. sn and ret are plain varints, and dropInfo is an optional nested message at
	/// field 3.
	/// </summary>
	public class SCBuyDiamondGiftbag : MessageBase {
		public override int MessageID => 2407;

		/// <summary>商品sn</summary>
		public int sn { get; set; }

		/// <summary>购买结果 0 成功  1充值接口调用失败</summary>
		public int ret { get; set; }

		/// <summary>掉落信息</summary>
		public DDropInfo dropInfo { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* ret = 2; */
			{
				writer.WriteTag(16);
				writer.WriteInt32(ret);
			}
			/* dropInfo = 3; */
			if (this.dropInfo != null)
			{
				// dropInfo is written only when it is set. Tag 26 is field 3 with wire type 2.
				writer.WriteTag(26);
				writer.WriteMessage(msrw=>
				{
					if (dropInfo != null) dropInfo.Encode(msrw);
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// dropInfo is not reset here, so a reused instance keeps its previous drop info when
			// the input has no tag 26.
			this.sn = default(int);
			this.ret = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* ret = 2; */
						this.ret = reader.ReadInt32();
						break;
					case 26:
						/* dropInfo = 3; */
						reader.ReadMessage(msgr => {
							// Each tag 26 replaces dropInfo with a fresh DDropInfo. If the field
							// appears twice, the last occurrence wins and the two are not merged.
							dropInfo = new DDropInfo();
							dropInfo.Decode(msgr);
						});
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Initial gift snapshot with three lists: DGiftInfo entries at field 1, packed ints at field 2
	/// and DGiftShowInfo entries at field 3.
	/// </summary>
	public class SCGiftInit : MessageBase {
		public override int MessageID => 2408;

		/// <summary>限时礼包信息</summary>
		public List<DGiftInfo> giftInfos { get; set; } = new List<DGiftInfo>();

		/// <summary>礼包展示信息 礼包和新手礼包的sn集合</summary>
		public List<int> giftShowInfos { get; set; } = new List<int>();

		/// <summary>礼包展示信息
		///  礼包和新手礼包的sn集合和类型</summary>
		public List<DGiftShowInfo> giftShowInfosPlus { get; set; } = new List<DGiftShowInfo>();
		public override void Encode(CodedOutputStream writer)
		{
			/* giftInfos = 1; */
			if (this.giftInfos != null)
			{
				for (int __i = 0; __i < giftInfos.Count; ++__i)
				{
					writer.WriteTag(10);
					DGiftInfo itor = giftInfos[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
			/* giftShowInfos = 2; */
			{
				// giftShowInfos goes out as one packed block under tag 18 (field 2, wire type 2),
				// even when it is empty. giftShowInfosPlus, field 3, is instead written one
				// element per tag.
				writer.WriteTag(18);
				writer.WriteRepeated(listw =>
				{
					for (int __i = 0; __i < giftShowInfos.Count; ++__i)
					{
						int itor = giftShowInfos[__i];
						listw.WriteInt32(itor);
					}
				});
			}
			/* giftShowInfosPlus = 3; */
			if (this.giftShowInfosPlus != null)
			{
				for (int __i = 0; __i < giftShowInfosPlus.Count; ++__i)
				{
					writer.WriteTag(26);
					DGiftShowInfo itor = giftShowInfosPlus[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.giftInfos.Clear();
			this.giftShowInfos.Clear();
			this.giftShowInfosPlus.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* giftInfos = 1; */
						{
							DGiftInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftInfo();
								o.Decode(msgr);
							});
							giftInfos.Add(o);
						}
						break;
					// Tag 16 is one unpacked varint element of field 2 and tag 18 is a packed
					// block. Both append to giftShowInfos.
					case 16:
						/* giftShowInfos = 2; */
						reader.ReadRepeatedUnPacked(16, (listr) => {
							giftShowInfos.Add(listr.ReadInt32());
						});
						break;
					case 18:
						/* giftShowInfos = 2; */
						reader.ReadRepeated((listr) => {
							giftShowInfos.Add(listr.ReadInt32());
						});
						break;
					case 26:
						/* giftShowInfosPlus = 3; */
						{
							DGiftShowInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftShowInfo();
								o.Decode(msgr);
							});
							giftShowInfosPlus.Add(o);
						}
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Nested gift entry with no MessageID. It appears inside SCGiftInit and SCGiftUpdate.
	/// </summary>
	public class DGiftInfo : MessageBase {

		/// <summary>礼包sn</summary>
		public int sn { get; set; }

		/// <summary>已经购买的次数</summary>
		public int buyedAmount { get; set; }

		/// <summary>
		/// Presence flag for dispearTime. The setter sets it and ResetdispearTime clears it; Encode
		/// ignores it.
		/// </summary>
		private bool has__pbn__dispearTime;
		private long __pbn__dispearTime;
		/// <summary>特价礼包专用  消失时间</summary>
		public long dispearTime
		{
			get { return __pbn__dispearTime; }
			set
			{
				has__pbn__dispearTime = true;
				__pbn__dispearTime = value;
			}
		}
		public bool dispearTimeSpecified => has__pbn__dispearTime;
		public void ResetdispearTime() => has__pbn__dispearTime = false;

		/// <summary>掉落信息</summary>
		public DDropInfo dropInfo { get; set; }
		/// <summary>
		/// sn and buyedAmount are always written. dispearTime is written only when non-zero, as an
		/// int64 varint. dropInfo is written only when non-null, under tag 34 (field 4, wire type
		/// 2). For example, an assigned dispearTime of 0 produces no bytes.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* buyedAmount = 2; */
			{
				writer.WriteTag(16);
				writer.WriteInt32(buyedAmount);
			}
			/* dispearTime = 3; */
			if (this.dispearTime != default(long))
			{
				writer.WriteTag(24);
				writer.WriteInt64(dispearTime);
			}
			/* dropInfo = 4; */
			if (this.dropInfo != null)
			{
				writer.WriteTag(34);
				writer.WriteMessage(msrw=>
				{
					if (dropInfo != null) dropInfo.Encode(msrw);
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Only sn and buyedAmount are reset. dispearTime, its flag and dropInfo keep earlier
			// values on a reused instance when the input lacks tags 24 or 34.
			this.sn = default(int);
			this.buyedAmount = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* buyedAmount = 2; */
						this.buyedAmount = reader.ReadInt32();
						break;
					case 24:
						/* dispearTime = 3; */
						this.dispearTime = reader.ReadInt64();
						break;
					case 34:
						/* dropInfo = 4; */
						reader.ReadMessage(msgr => {
							dropInfo = new DDropInfo();
							dropInfo.Decode(msgr);
						});
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Nested pair of sn and giftType. Both fields are written unconditionally as varints with tags
	/// 8 and 16, and both are reset before decoding.
	/// </summary>
	public class DGiftShowInfo : MessageBase {

		/// <summary>礼包sn</summary>
		public int sn { get; set; }

		/// <summary>礼包类型 0开放礼包 1新手礼包</summary>
		public int giftType { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* giftType = 2; */
			{
				writer.WriteTag(16);
				writer.WriteInt32(giftType);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			this.giftType = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* giftType = 2; */
						this.giftType = reader.ReadInt32();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Incremental gift update. It uses the same add, modify and delete layout as
	/// SCUserShopDiamondGiftbagUpdate but with DGiftInfo entries, and adds the two show-info lists
	/// as fields 4 and 5.
	/// </summary>
	public class SCGiftUpdate : MessageBase {
		public override int MessageID => 2409;

		/// <summary>增加</summary>
		public List<DGiftInfo> adds { get; set; } = new List<DGiftInfo>();

		/// <summary>修改</summary>
		public List<DGiftInfo> mods { get; set; } = new List<DGiftInfo>();

		/// <summary>删除</summary>
		public List<int> dels { get; set; } = new List<int>();

		/// <summary>礼包展示信息</summary>
		public List<int> giftShowInfos { get; set; } = new List<int>();

		/// <summary>礼包展示信息</summary>
		public List<DGiftShowInfo> giftShowInfosPlus { get; set; } = new List<DGiftShowInfo>();
		public override void Encode(CodedOutputStream writer)
		{
			/* adds = 1; */
			if (this.adds != null)
			{
				for (int __i = 0; __i < adds.Count; ++__i)
				{
					writer.WriteTag(10);
					DGiftInfo itor = adds[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
			/* mods = 2; */
			if (this.mods != null)
			{
				for (int __i = 0; __i < mods.Count; ++__i)
				{
					writer.WriteTag(18);
					DGiftInfo itor = mods[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
			/* dels = 3; */
			{
				// As with the other int lists, dels is always emitted as a packed block under tag
				// 26, even when it is empty.
				writer.WriteTag(26);
				writer.WriteRepeated(listw =>
				{
					for (int __i = 0; __i < dels.Count; ++__i)
					{
						int itor = dels[__i];
						listw.WriteInt32(itor);
					}
				});
			}
			/* giftShowInfos = 4; */
			{
				// Tag 34 is field 4 with wire type 2. giftShowInfos is written whole, even when it
				// is empty.
				writer.WriteTag(34);
				writer.WriteRepeated(listw =>
				{
					for (int __i = 0; __i < giftShowInfos.Count; ++__i)
					{
						int itor = giftShowInfos[__i];
						listw.WriteInt32(itor);
					}
				});
			}
			/* giftShowInfosPlus = 5; */
			if (this.giftShowInfosPlus != null)
			{
				for (int __i = 0; __i < giftShowInfosPlus.Count; ++__i)
				{
					// Tag 42 is 5 × 8 + 2: field 5, length-delimited, with one entry per element.
					writer.WriteTag(42);
					DGiftShowInfo itor = giftShowInfosPlus[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// All five lists are cleared, so a decoded update holds only what this input carried.
			this.adds.Clear();
			this.mods.Clear();
			this.dels.Clear();
			this.giftShowInfos.Clear();
			this.giftShowInfosPlus.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* adds = 1; */
						{
							DGiftInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftInfo();
								o.Decode(msgr);
							});
							adds.Add(o);
						}
						break;
					case 18:
						/* mods = 2; */
						{
							DGiftInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftInfo();
								o.Decode(msgr);
							});
							mods.Add(o);
						}
						break;
					case 24:
						/* dels = 3; */
						reader.ReadRepeatedUnPacked(24, (listr) => {
							dels.Add(listr.ReadInt32());
						});
						break;
					case 26:
						/* dels = 3; */
						reader.ReadRepeated((listr) => {
							dels.Add(listr.ReadInt32());
						});
						break;
					// Tag 32 is one unpacked element of field 4 and tag 34 is its packed form.
					// Both append to giftShowInfos.
					case 32:
						/* giftShowInfos = 4; */
						reader.ReadRepeatedUnPacked(32, (listr) => {
							giftShowInfos.Add(listr.ReadInt32());
						});
						break;
					case 34:
						/* giftShowInfos = 4; */
						reader.ReadRepeated((listr) => {
							giftShowInfos.Add(listr.ReadInt32());
						});
						break;
					case 42:
						/* giftShowInfosPlus = 5; */
						{
							DGiftShowInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftShowInfo();
								o.Decode(msgr);
							});
							giftShowInfosPlus.Add(o);
						}
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Nested avatar gift entry with eight scalar fields. The tags step by 8 from 8 to 64, which
	/// makes them fields 1 to 8, all with wire type 0 (varint).
	/// </summary>
	public class DAvatarGiftInfo : MessageBase {

		/// <summary>序列号</summary>
		public int sn { get; set; }

		/// <summary>组</summary>
		public int group { get; set; }

		/// <summary>菜品Sn</summary>
		public int goodsSn { get; set; }

		/// <summary>摊位</summary>
		public int stall { get; set; }

		/// <summary>位置</summary>
		public int location { get; set; }

		/// <summary>价格</summary>
		public int price { get; set; }

		/// <summary>开始时间</summary>
		public long timeStart { get; set; }

		/// <summary>结束时间</summary>
		public long timeEnd { get; set; }
		/// <summary>
		/// Every field is written unconditionally, zeros included. timeStart and timeEnd are
		/// written as int64 varints, the others as int32.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* group = 2; */
			{
				writer.WriteTag(16);
				writer.WriteInt32(group);
			}
			/* goodsSn = 3; */
			{
				writer.WriteTag(24);
				writer.WriteInt32(goodsSn);
			}
			/* stall = 4; */
			{
				writer.WriteTag(32);
				writer.WriteInt32(stall);
			}
			/* location = 5; */
			{
				writer.WriteTag(40);
				writer.WriteInt32(location);
			}
			/* price = 6; */
			{
				writer.WriteTag(48);
				writer.WriteInt32(price);
			}
			/* timeStart = 7; */
			{
				writer.WriteTag(56);
				writer.WriteInt64(timeStart);
			}
			/* timeEnd = 8; */
			{
				writer.WriteTag(64);
				writer.WriteInt64(timeEnd);
			}
		}
		/// <summary>
		/// Every field is reset before reading, so any field absent from the input comes out as
		/// zero even on a reused instance.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			this.group = default(int);
			this.goodsSn = default(int);
			this.stall = default(int);
			this.location = default(int);
			this.price = default(int);
			this.timeStart = default(long);
			this.timeEnd = default(long);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* group = 2; */
						this.group = reader.ReadInt32();
						break;
					case 24:
						/* goodsSn = 3; */
						this.goodsSn = reader.ReadInt32();
						break;
					case 32:
						/* stall = 4; */
						this.stall = reader.ReadInt32();
						break;
					case 40:
						/* location = 5; */
						this.location = reader.ReadInt32();
						break;
					case 48:
						/* price = 6; */
						this.price = reader.ReadInt32();
						break;
					case 56:
						/* timeStart = 7; */
						this.timeStart = reader.ReadInt64();
						break;
					case 64:
						/* timeEnd = 8; */
						this.timeEnd = reader.ReadInt64();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Update carrying a list of DAvatarGiftInfo entries under field 1, tag 10, one
	/// length-delimited entry per element.
	/// </summary>
	public class SCAvatarGiftUpdate : MessageBase {
		public override int MessageID => 2410;

		/// <summary>赠送信息</summary>
		public List<DAvatarGiftInfo> gifts { get; set; } = new List<DAvatarGiftInfo>();
		public override void Encode(CodedOutputStream writer)
		{
			/* gifts = 1; */
			if (this.gifts != null)
			{
				for (int __i = 0; __i < gifts.Count; ++__i)
				{
					writer.WriteTag(10);
					DAvatarGiftInfo itor = gifts[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Clearing first means a decoded update contains only the entries present in this
			// input.
			this.gifts.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* gifts = 1; */
						{
							DAvatarGiftInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DAvatarGiftInfo();
								o.Decode(msgr);
							});
							gifts.Add(o);
						}
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase request holding only the item sn as field 1.
	/// </summary>
	public class CSBuyAvatarGift : MessageBase {
		public override int MessageID => 2411;

		/// <summary>商品sn</summary>
		public int sn { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase reply. sn and ret are both always written as int32 varints and both are reset
	/// before decoding.
	/// </summary>
	public class SCBuyAvatarGift : MessageBase {
		public override int MessageID => 2412;

		/// <summary>商品sn</summary>
		public int sn { get; set; }

		/// <summary>购买结果</summary>
		public int ret { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* ret = 2; */
			{
				writer.WriteTag(16);
				writer.WriteInt32(ret);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			this.ret = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* ret = 2; */
						this.ret = reader.ReadInt32();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase request holding only the gift sn as field 1. It follows the same layout as
	/// CSBuyAvatarGift.
	/// </summary>
	public class CSBuyNoRechargeGift : MessageBase {
		public override int MessageID => 2413;

		/// <summary>商品sn</summary>
		public int sn { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Purchase reply with the same first three fields as SCBuyShopItemResult, plus an optional
	/// DDropInfo at field 4.
	/// </summary>
	public class SCBuyNoRechargeGift : MessageBase {
		public override int MessageID => 2414;

		/// <summary>礼包sn</summary>
		public int sn { get; set; }

		/// <summary>是否购买成功</summary>
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		/// <summary>错误码</summary>
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified => has__pbn__errorCode;
		public void ReseterrorCode() => has__pbn__errorCode = false;

		/// <summary>掉落信息</summary>
		public DDropInfo dropInfo { get; set; }
		/// <summary>
		/// errorCode is written only when it is non-zero, and dropInfo only when it is non-null,
		/// under tag 34. sn and result are always written.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			/* sn = 1; */
			{
				writer.WriteTag(8);
				writer.WriteInt32(sn);
			}
			/* result = 2; */
			{
				writer.WriteTag(16);
				writer.WriteBool(result);
			}
			/* errorCode = 3; */
			if (this.errorCode != default(int))
			{
				writer.WriteTag(24);
				writer.WriteInt32(errorCode);
			}
			/* dropInfo = 4; */
			if (this.dropInfo != null)
			{
				writer.WriteTag(34);
				writer.WriteMessage(msrw=>
				{
					if (dropInfo != null) dropInfo.Encode(msrw);
				});
			}
		}
		/// <summary>
		/// Only sn and result are reset. errorCode, its flag and dropInfo keep earlier values when
		/// the input doesn't carry them.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.sn = default(int);
			this.result = default(bool);
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						/* sn = 1; */
						this.sn = reader.ReadInt32();
						break;
					case 16:
						/* result = 2; */
						this.result = reader.ReadBool();
						break;
					case 24:
						/* errorCode = 3; */
						this.errorCode = reader.ReadInt32();
						break;
					case 34:
						/* dropInfo = 4; */
						reader.ReadMessage(msgr => {
							dropInfo = new DDropInfo();
							dropInfo.Decode(msgr);
						});
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Snapshot holding a list of DGiftWillOpenInfo entries under field 1, tag 10.
	/// </summary>
	public class SCGiftWillOpenInit : MessageBase {
		public override int MessageID => 2415;

		public List<DGiftWillOpenInfo> giftInfos { get; set; } = new List<DGiftWillOpenInfo>();
		public override void Encode(CodedOutputStream writer)
		{
			/* giftInfos = 1; */
			if (this.giftInfos != null)
			{
				for (int __i = 0; __i < giftInfos.Count; ++__i)
				{
					writer.WriteTag(10);
					DGiftWillOpenInfo itor = giftInfos[__i];
					writer.WriteMessage(msrw=>
					{
						if (itor != null) itor.Encode(msrw);
					});
				}
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Clearing first makes Decode replace the list instead of extending it.
			this.giftInfos.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						/* giftInfos = 1; */
						{
							DGiftWillOpenInfo o = null;
							reader.ReadMessage(msgr => {
								o = new DGiftWillOpenInfo();
								o.Decode(msgr);
							});
							giftInfos.Add(o);
						}
						break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}
	#endregion

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
