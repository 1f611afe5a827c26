/*
 * Encodes and decodes a group of MessageBase-derived messages in the Protocol Buffers wire format,
 * with each property mapped to one numbered field. Each Encode writes its fields in ascending
 * field-number order, and each field is preceded by a tag equal to field number times eight plus
 * the wire type. Each Decode loops until ReadTag returns 0, acts on the exact tag value and skips
 * any tag it has no case for. Nested messages go through WriteMessage and ReadMessage callbacks:
 * the parent's Encode calls the child's Encode, and the parent's Decode builds a new child and
 * calls its Decode. Optional fields keep a private has-flag next to their value, and every
 * assignment through the property sets it, including assignments made during Decode.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    /// <summary>
    /// Pairs an sn that is always encoded with an openTime that is encoded only when nonzero.
    /// Unlike the numbered messages below, it does not override MessageID.
    /// </summary>
    public class DGiftWillOpenInfo : MessageBase
    {
        /* tag 1 */
        public int sn { get; set; } /*default 0*/

        /* tag 2 */
        bool has__pbn__openTime;
        /// <summary>
        /// Backing value for openTime. The has__pbn__openTime flag above it turns true on any
        /// assignment through the property, and openTimeSpecified reports that flag.
        /// </summary>
        long __pbn__openTime;

        /* tag 2 */
        public long openTime
        {
            get { return __pbn__openTime; }
            // Any assigned value marks the field as specified, 0 included. Decode also assigns
            // through this setter, so reading a tag 16 sets the flag too.
            set { has__pbn__openTime = true; __pbn__openTime = value; }
        }
        public bool openTimeSpecified { get { return has__pbn__openTime; } }
        /// <summary>
        /// Clears only the has-flag, so openTimeSpecified reads false afterwards; __pbn__openTime
        /// itself is not touched.
        /// </summary>
        public void ResetopenTime() { has__pbn__openTime = false; }

        /// <summary>
        /// Writes sn under tag 8 (field 1, varint) every time. An sn of 5 goes out as the bytes 08
        /// 05, and an sn of 0 as 08 00.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            ///tag field:openTime number:2 type:int64 defaultValue:0 repeated:False
            if (openTime != 0)
            {
                // Reached only for a nonzero openTime. The test reads the value, not
                // openTimeSpecified, so an openTime explicitly set to 0 is left off the wire. Tag
                // 16 is field 2 shifted left three bits with wire type 0.
                writer.WriteTag(16);
                writer.WriteInt64(openTime);
            }
        }

        /// <summary>
        /// Resets sn before reading, so input with no tag 8 decodes to sn 0. Reading then continues
        /// until ReadTag yields 0 at the end of the input.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            sn = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    case 16:
                        openTime = reader.ReadInt64();
                        break;
                    default:
                        // Any tag without a case is skipped, including a known field number
                        // arriving with another wire type. This lets input that carries fields
                        // this class has no property for still decode.
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2416, holding an int32 list and a bool. The list is written in packed form but is
    /// accepted in either packed or unpacked form.
    /// </summary>
    public class SCFirstPayGiftUpdate : MessageBase
    {
        public override int MessageID => 2416;

        /* tag 1 */
        public List<int> rewardRecord { get; set; } = new List<int>();
        /* tag 2 */
        public bool firstPay { get; set; } /*default false*/

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:rewardRecord number:1 type:int32 repeated:True
            writer.WriteTag(10);
            // The tag written just above is 10, which is field 1 with wire type 2: the list's
            // values follow as one length-delimited block produced by WriteRepeated. That tag is
            // emitted even when rewardRecord is empty. The callback reads from this local list.
            var list = rewardRecord;
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    listw.WriteInt32(item);
                }
            });
            ///tag field:firstPay number:2 type:bool defaultValue:false repeated:False
            writer.WriteTag(16);
            // firstPay is always written under tag 16 (field 2, varint), false included.
            writer.WriteBool(firstPay);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Clears the list and firstPay before reading. Both list cases below only ever Add, so
            // without the Clear a reused instance would keep its old entries ahead of the new
            // ones.
            rewardRecord.Clear();
            firstPay = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        // Tag 8 is field 1 sent as a lone varint, the unpacked form.
                        // ReadRepeatedUnPacked receives that same tag, and each value it reads is
                        // appended.
                        reader.ReadRepeatedUnPacked(8, (listr) =>
                        {
                            int val = listr.ReadInt32();
                            rewardRecord.Add(val);
                        });
                        break;
                    case 10:
                        // Tag 10 is the packed form that Encode produces, and each int32 inside
                        // the block is appended. If packed and unpacked occurrences of field 1 are
                        // mixed, rewardRecord holds their values in wire order.
                        reader.ReadRepeated((listr) =>
                        {
                            int val = listr.ReadInt32();
                            rewardRecord.Add(val);
                        });
                        break;
                    case 16:
                        firstPay = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Message 2417, with sn as its only field. SCObtainFirstPayGift (2418) carries an sn under the
    /// same field number alongside its other fields.
    /// </summary>
    public class CSObtainFirstPayGift : MessageBase
    {
        public override int MessageID => 2417;

        /* tag 1 */
        public int sn { get; set; } /*default 0*/

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            // sn is written even when 0, so the encoded body is never empty: at minimum it is the
            // tag byte 08 followed by one varint byte.
            writer.WriteInt32(sn);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Because sn is reset here, input without tag 8 yields sn 0 even on a reused instance.
            sn = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message 2418. sn and result are always written, errorCode is written only when nonzero, and
    /// dropInfo only when it is non-null.
    /// </summary>
    public class SCObtainFirstPayGift : MessageBase
    {
        public override int MessageID => 2418;

        /* tag 1 */
        public int sn { get; set; } /*default 0*/
        /* tag 2 */
        public bool result { get; set; } /*default false*/

        /* tag 3 */
        bool has__pbn__errorCode;
        /// <summary>
        /// Backing value for errorCode. Its flag is set by every assignment through the property,
        /// whether from caller code or from Decode reading tag 24.
        /// </summary>
        int __pbn__errorCode;

        /* tag 3 */
        public int errorCode
        {
            get { return __pbn__errorCode; }
            // Setting errorCode to 0 marks it specified, yet Encode still omits it, because Encode
            // tests the value and not the flag.
            set { has__pbn__errorCode = true; __pbn__errorCode = value; }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        public void ReseterrorCode() { has__pbn__errorCode = false; }


        /* tag 4 */
        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            ///tag field:result number:2 type:bool defaultValue:false repeated:False
            writer.WriteTag(16);
            writer.WriteBool(result);
            ///tag field:errorCode number:3 type:int32 defaultValue:0 repeated:False
            if (errorCode != 0)
            {
                // Tag 24 is field 3 with wire type 0 (3 × 8 + 0). A zero errorCode never reaches
                // this point, so the encoded body has no tag 24 for it.
                writer.WriteTag(24);
                writer.WriteInt32(errorCode);
            }
            if (dropInfo != null)
            {
                // Tag 34 is field 4 with wire type 2 (4 × 8 + 2). The callback repeats the null
                // test, and when dropInfo is present its own Encode writes the nested body.
                writer.WriteTag(34);
                writer.WriteMessage(msrw => { if (dropInfo != null) { dropInfo.Encode(msrw); } });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resets the two always-written fields. errorCode and dropInfo change only when tag 24
            // or tag 34 is read.
            sn = default(int);
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    case 16:
                        result = reader.ReadBool();
                        break;
                    case 24:
                        errorCode = reader.ReadInt32();
                        break;
                    case 34:
                        // A new DDropInfo is created for each tag 34, so if field 4 appears twice,
                        // only the last occurrence remains rather than a merge of the two.
                        reader.ReadMessage(msgr =>
                        {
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
    /// Message 2419. It carries only sn and has the same layout and behaviour as
    /// CSObtainFirstPayGift.
    /// </summary>
    public class CSBuy4Voucher : MessageBase
    {
        public override int MessageID => 2419;
        /* tag 1 */
        public int sn { get; set; } /*default 0*/

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(sn);
        }

        public override void Decode(CodedInputStream reader)
        {
            sn = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message 2420. It has the field layout of SCObtainFirstPayGift, plus a nested
    /// DVoucherDiamondInfo as field 5.
    /// </summary>
    public class SCBuy4Voucher : MessageBase
    {
        public override int MessageID => 2420;
        /* tag 1 */
        public int sn { get; set; } /*default 0*/
        /* tag 2 */
        public bool result { get; set; } /*default false*/

        /* tag 3 */
        bool has__pbn__errorCode;
        int __pbn__errorCode;

        /* tag 3 */
        public int errorCode
        {
            get { return __pbn__errorCode; }
            set { has__pbn__errorCode = true; __pbn__errorCode = value; }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        public void ReseterrorCode() { has__pbn__errorCode = false; }

        /* tag 4 */
        public DDropInfo dropInfo { get; set; }

        /* tag 5 */
        public DVoucherDiamondInfo diamondInfo { get; set; }

        /// <summary>
        /// Write order is sn, result, nonzero errorCode, dropInfo when set, then diamondInfo when
        /// set; each non-null nested message gets its own length-delimited block.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            ///tag field:result number:2 type:bool defaultValue:false repeated:False
            writer.WriteTag(16);
            writer.WriteBool(result);
            ///tag field:errorCode number:3 type:int32 defaultValue:0 repeated:False
            if (errorCode != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(errorCode);
            }
            if (dropInfo != null)
            {
                writer.WriteTag(34);
                writer.WriteMessage(msrw => { if (dropInfo != null) { dropInfo.Encode(msrw); } });
            }
            if (diamondInfo != null)
            {
                // Tag 42 is field 5 with wire type 2 (5 × 8 + 2). As with dropInfo, a null
                // diamondInfo writes nothing at all for field 5.
                writer.WriteTag(42);
                writer.WriteMessage(msrw => { if (diamondInfo != null) { diamondInfo.Encode(msrw); } });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            sn = default(int);
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    case 16:
                        result = reader.ReadBool();
                        break;
                    case 24:
                        errorCode = reader.ReadInt32();
                        break;
                    case 34:
                        reader.ReadMessage(msgr =>
                        {
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
                        break;
                    case 42:
                        reader.ReadMessage(msgr =>
                        {
                            // Each tag 42 replaces diamondInfo with a newly decoded
                            // DVoucherDiamondInfo, so the last occurrence is the one kept.
                            diamondInfo = new DVoucherDiamondInfo();
                            diamondInfo.Decode(msgr);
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
    /// Nested payload of SCBuy4Voucher field 5: an sn and a 64-bit diamondNum, both written every
    /// time. It has no MessageID override.
    /// </summary>
    public class DVoucherDiamondInfo : MessageBase
    {
        /* tag 1 */
        public int sn { get; set; } /*default 0*/
        /* tag 2 */
        public long diamondNum { get; set; } /*default 0*/

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:sn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            ///tag field:diamondNum number:2 type:int64 defaultValue:0 repeated:False
            writer.WriteTag(16);
            // diamondNum is written as an int64 varint, so a negative value takes ten bytes on the
            // wire, while a value such as 100 takes one.
            writer.WriteInt64(diamondNum);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Both fields are reset, so missing tags decode as 0 even on a reused instance.
            sn = default(int);
            diamondNum = default(long);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        sn = reader.ReadInt32();
                        break;
                    case 16:
                        diamondNum = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message 2501. platform and productSn are always written, and extra is written only when it
    /// is non-empty.
    /// </summary>
    public class CSRequestOrderId : MessageBase   // message id:2501
    {
        public override int MessageID => 2501;
        /* tag 1 */
        public int platform { get; set; } /*default 0*/
        /* tag 2 */
        public int productSn { get; set; } /*default 0*/

        /* tag 3 */
        bool has__pbn__extra;
        /// <summary>
        /// Backing value for extra, which may be null. The getter turns null into "", so callers
        /// never see null from extra.
        /// </summary>
        string __pbn__extra;

        /* tag 3 */
        public string extra
        {
            get { return __pbn__extra ?? ""; }
            // Assigning null still marks extra as specified, while the getter then returns "" and
            // Encode leaves field 3 out.
            set { has__pbn__extra = true; __pbn__extra = value; }
        }
        public bool extraSpecified { get { return has__pbn__extra; } }
        public void Resetextra() { has__pbn__extra = false; }


        /// <summary>
        /// The string test below uses the getter, so a null extra and an empty extra are both
        /// skipped.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:platform number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(platform);
            ///tag field:productSn number:2 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(16);
            writer.WriteInt32(productSn);
            ///tag field:extra number:3 type:string defaultValue: repeated:False
            if (extra != "")
            {
                // Tag 26 is field 3 with wire type 2, the length-delimited type used for strings.
                // For example, extra = "ab" encodes as 1A 02 61 62: the tag, the length 2, then
                // the UTF-8 bytes.
                writer.WriteTag(26);
                writer.WriteString(extra);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resets platform and productSn before reading; extra changes only when tag 26 is
            // read.
            platform = default(int);
            productSn = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        platform = reader.ReadInt32();
                        break;
                    case 16:
                        productSn = reader.ReadInt32();
                        break;
                    case 26:
                        extra = reader.ReadString();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message 2502. ret is always written, orderId only when it is non-empty, and productSn only
    /// when it is nonzero.
    /// </summary>
    public class SCRequestOrderId : MessageBase   // message id:2502
    {
        public override int MessageID => 2502;
        /* tag 1 */
        public int ret { get; set; } /*default 0*/

        /* tag 2 */
        bool has__pbn__orderId;
        string __pbn__orderId;

        /* tag 2 */
        public string orderId
        {
            // The getter maps a null orderId to "", and the orderId != "" test in Encode relies on
            // that.
            get { return __pbn__orderId ?? ""; }
            set { has__pbn__orderId = true; __pbn__orderId = value; }
        }
        public bool orderIdSpecified { get { return has__pbn__orderId; } }
        public void ResetorderId() { has__pbn__orderId = false; }

        /* tag 3 */
        bool has__pbn__productSn;
        int __pbn__productSn;

        /* tag 3 */
        public int productSn
        {
            get { return __pbn__productSn; }
            set { has__pbn__productSn = true; __pbn__productSn = value; }
        }
        public bool productSnSpecified { get { return has__pbn__productSn; } }
        public void ResetproductSn() { has__pbn__productSn = false; }


        /// <summary>
        /// A body with ret 0 and no other fields still encodes as 08 00, because ret is never
        /// omitted.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:ret number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(ret);
            ///tag field:orderId number:2 type:string defaultValue: repeated:False
            if (orderId != "")
            {
                // Tag 18 is field 2 with wire type 2 (2 × 8 + 2).
                writer.WriteTag(18);
                writer.WriteString(orderId);
            }
            ///tag field:productSn number:3 type:int32 defaultValue:0 repeated:False
            if (productSn != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(productSn);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only ret is reset before reading; orderId and productSn are assigned only when tag
            // 18 or tag 24 appears.
            ret = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        ret = reader.ReadInt32();
                        break;
                    case 18:
                        orderId = reader.ReadString();
                        break;
                    case 24:
                        productSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Message 2503. Its only field is productSn, which is written every time.
    /// </summary>
    public class CSRechargeTest : MessageBase
    {
        public override int MessageID => 2503;
        /* tag 1 */
        public int productSn { get; set; } /*default 0*/

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:productSn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            // A productSn of 0 still goes out as the two bytes 08 00.
            writer.WriteInt32(productSn);
        }

        public override void Decode(CodedInputStream reader)
        {
            productSn = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        productSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2504. A string written every time as field 1, a repeated nested DRechargePackage as
    /// field 2, and an optional string as field 3.
    /// </summary>
    public class SCRechargePackageList : MessageBase
    {
        public override int MessageID => 2504;
        /* tag 1 */
        public string payCallbackUrl { get; set; } /*default */
        /* tag 2 */
        public List<DRechargePackage> packageList { get; set; } = new List<DRechargePackage>();

        /* tag 3 */
        bool has__pbn__payCallbackUrlWebGame;
        string __pbn__payCallbackUrlWebGame;

        /* tag 3 */
        public string payCallbackUrlWebGame
        {
            get { return __pbn__payCallbackUrlWebGame ?? ""; }
            set { has__pbn__payCallbackUrlWebGame = true; __pbn__payCallbackUrlWebGame = value; }
        }
        public bool payCallbackUrlWebGameSpecified { get { return has__pbn__payCallbackUrlWebGame; } }
        public void ResetpayCallbackUrlWebGame() { has__pbn__payCallbackUrlWebGame = false; }


        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:payCallbackUrl number:1 type:string defaultValue: repeated:False
            writer.WriteTag(10);
            // A null payCallbackUrl is written as an empty string, so tag 10 always appears,
            // followed at least by a zero length byte.
            writer.WriteString(payCallbackUrl ?? "");
            ///tag field:packageList number:2 type:DRechargePackage repeated:True
            for (int i = 0; i < packageList.Count; i++)
            {
                // Each list element gets its own tag 18 and nested body, because this loop writes
                // repeated messages one by one. A null element still produces the tag, and the
                // callback then writes nothing for it.
                writer.WriteTag(18);
                // The callback encodes from this local element rather than indexing packageList
                // through i.
                var itor = packageList[i];
                writer.WriteMessage(msrw => { if (itor != null) { itor.Encode(msrw); } });
            }
            ///tag field:payCallbackUrlWebGame number:3 type:string defaultValue: repeated:False
            if (payCallbackUrlWebGame != "")
            {
                writer.WriteTag(26);
                writer.WriteString(payCallbackUrlWebGame);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resets the url to "" and empties the list, because each tag 18 below appends a new
            // entry.
            payCallbackUrl = "";
            packageList.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        payCallbackUrl = reader.ReadString();
                        break;
                    case 18:
                        // subBuilder18 is assigned inside the callback and added to the list after
                        // ReadMessage returns. Entries keep their wire order, and each repeated
                        // tag 18 adds another entry.
                        DRechargePackage subBuilder18 = null;
                        reader.ReadMessage(msgr =>
                        {
                            subBuilder18 = new DRechargePackage();
                            subBuilder18.Decode(msgr);
                        });
                        packageList.Add(subBuilder18);
                        break;
                    case 26:
                        // Field 3 is read as a plain string; an empty value on the wire still sets
                        // payCallbackUrlWebGameSpecified.
                        payCallbackUrlWebGame = reader.ReadString();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
    /// <summary>
    /// Message 2505. productSn and transId are always written, followed by three optional int32
    /// fields that are written only when nonzero.
    /// </summary>
    public class SCRechargeSuccess : MessageBase
    {
        public override int MessageID => 2505;
        /* tag 1 */
        public int productSn { get; set; } /*default 0*/
        /* tag 2 */
        public string transId { get; set; } /*default */

        /* tag 3 */
        bool has__pbn__diamond;
        int __pbn__diamond;

        /* tag 3 */
        public int diamond
        {
            get { return __pbn__diamond; }
            set { has__pbn__diamond = true; __pbn__diamond = value; }
        }
        /// <summary>
        /// diamondSpecified turns true on any assignment, including a Decode read of tag 24,
        /// whatever value is read.
        /// </summary>
        public bool diamondSpecified { get { return has__pbn__diamond; } }
        public void Resetdiamond() { has__pbn__diamond = false; }

        /* tag 4 */
        bool has__pbn__dropId;
        int __pbn__dropId;

        /* tag 4 */
        public int dropId
        {
            get { return __pbn__dropId; }
            set { has__pbn__dropId = true; __pbn__dropId = value; }
        }
        public bool dropIdSpecified { get { return has__pbn__dropId; } }
        public void ResetdropId() { has__pbn__dropId = false; }

        /* tag 5 */
        bool has__pbn__allianceGift;
        int __pbn__allianceGift;

        /* tag 5 */
        public int allianceGift
        {
            get { return __pbn__allianceGift; }
            set { has__pbn__allianceGift = true; __pbn__allianceGift = value; }
        }
        public bool allianceGiftSpecified { get { return has__pbn__allianceGift; } }
        public void ResetallianceGift() { has__pbn__allianceGift = false; }


        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:productSn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(productSn);
            ///tag field:transId number:2 type:string defaultValue: repeated:False
            writer.WriteTag(18);
            // A null transId goes out as an empty string, so tag 18 is never omitted from the
            // body.
            writer.WriteString(transId ?? "");
            ///tag field:diamond number:3 type:int32 defaultValue:0 repeated:False
            if (diamond != 0)
            {
                // diamond, dropId and allianceGift all follow the same rule: tags 24, 32 and 40
                // (fields 3, 4 and 5 times eight) appear only for nonzero values.
                writer.WriteTag(24);
                writer.WriteInt32(diamond);
            }
            ///tag field:dropId number:4 type:int32 defaultValue:0 repeated:False
            if (dropId != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(dropId);
            }
            ///tag field:allianceGift number:5 type:int32 defaultValue:0 repeated:False
            if (allianceGift != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(allianceGift);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            productSn = default(int);
            // transId resets to "" rather than null, which matches what Encode writes for a null
            // transId.
            transId = "";
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        productSn = reader.ReadInt32();
                        break;
                    case 18:
                        transId = reader.ReadString();
                        break;
                    case 24:
                        diamond = reader.ReadInt32();
                        break;
                    case 32:
                        dropId = reader.ReadInt32();
                        break;
                    case 40:
                        allianceGift = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2506. It shares the first two fields of SCRechargeSuccess, then carries a nested
    /// DDropInfo as field 3 in place of that type's int32 fields.
    /// </summary>
    public class SCRechargeSuccessVipAndGift : MessageBase // message id:2506
    {
        public override int MessageID => 2506;
        /* tag 1 */
        public int productSn { get; set; } /*default 0*/
        /* tag 2 */
        public string transId { get; set; } /*default */
        /* tag 3 */
        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:productSn number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(productSn);
            ///tag field:transId number:2 type:string defaultValue: repeated:False
            writer.WriteTag(18);
            writer.WriteString(transId ?? "");

            if (dropInfo != null)
            {
                // Tag 26 is field 3 with wire type 2. SCRechargeSuccess has no case for tag 26 and
                // would skip it, because its field 3 uses the varint tag 24.
                writer.WriteTag(26);
                writer.WriteMessage(msrw => { if (dropInfo != null) { dropInfo.Encode(msrw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Resets productSn and transId; dropInfo is replaced only when tag 26 is read, and
            // each such read builds a new DDropInfo.
            productSn = default(int);
            transId = "";
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        productSn = reader.ReadInt32();
                        break;
                    case 18:
                        transId = reader.ReadString();
                        break;
                    case 26:
                        reader.ReadMessage(msgr =>
                        {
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
    /// Message 2507 with no fields. Encode writes nothing, so its body is empty.
    /// </summary>
    public class CSIsMeetKarmaPay : MessageBase
    {
        public override int MessageID => 2507;

        public override void Encode(CodedOutputStream writer)
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            // Decode still walks the input and skips every tag, so any fields present are consumed
            // and discarded.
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
    /// Message 2508, holding a single bool.
    /// </summary>
    public class SCIsMeetKarmaPay : MessageBase
    {
        public override int MessageID => 2508;
        /* tag 1 */
        public bool isMeet { get; set; } /*default false*/

        /// <summary>
        /// isMeet is written under tag 8 every time, so false encodes as 08 00 and true as 08 01.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:isMeet number:1 type:bool defaultValue:false repeated:False
            writer.WriteTag(8);
            writer.WriteBool(isMeet);
        }

        public override void Decode(CodedInputStream reader)
        {
            isMeet = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        isMeet = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Fourteen fields. Fields 1 to 8 are plain properties that are always written. Fields 9 to 14
    /// are optional, carry has-flags, and are written only when nonzero or non-empty. The type has
    /// no MessageID override.
    /// </summary>
    public class DActiveRefreshInfo : MessageBase
    {
        /* tag 1 */
        public int activitySN { get; set; } /*default 0*/
        /* tag 2 */
        public int activeType { get; set; } /*default 0*/
        /* tag 3 */
        public int rarityLevel { get; set; } /*default 0*/
        /* tag 4 */
        public int difficultType { get; set; }
        /* tag 5 */
        public long startTime { get; set; } /*default 0*/
        /* tag 6 */
        public long endTime { get; set; } /*default 0*/
        /* tag 7 */
        public int coordinateID { get; set; } /*default 0*/
        /* tag 8 */
        public int normalActiveId { get; set; } /*default 0*/

        /* tag 9 */
        bool has__pbn__hardActiveId;
        /// <summary>
        /// Backing value for hardActiveId. Like the other optional fields here, its flag turns true
        /// on any assignment through the property.
        /// </summary>
        int __pbn__hardActiveId;

        /* tag 9 */
        public int hardActiveId
        {
            get { return __pbn__hardActiveId; }
            set { has__pbn__hardActiveId = true; __pbn__hardActiveId = value; }
        }
        public bool hardActiveIdSpecified { get { return has__pbn__hardActiveId; } }
        public void ResethardActiveId() { has__pbn__hardActiveId = false; }

        /* tag 10 */
        bool has__pbn__monthShowSn;
        int __pbn__monthShowSn;

        /* tag 10 */
        public int monthShowSn
        {
            get { return __pbn__monthShowSn; }
            set { has__pbn__monthShowSn = true; __pbn__monthShowSn = value; }
        }
        public bool monthShowSnSpecified { get { return has__pbn__monthShowSn; } }
        public void ResetmonthShowSn() { has__pbn__monthShowSn = false; }

        /* tag 11 */
        bool has__pbn__legendaryActiveId;
        int __pbn__legendaryActiveId;

        /* tag 11 */
        public int legendaryActiveId
        {
            get { return __pbn__legendaryActiveId; }
            set { has__pbn__legendaryActiveId = true; __pbn__legendaryActiveId = value; }
        }
        public bool legendaryActiveIdSpecified { get { return has__pbn__legendaryActiveId; } }
        public void ResetlegendaryActiveId() { has__pbn__legendaryActiveId = false; }

        /* tag 12 */
        bool has__pbn__monthRewardGroupId;
        int __pbn__monthRewardGroupId;

        /* tag 12 */
        public int monthRewardGroupId
        {
            get { return __pbn__monthRewardGroupId; }
            set { has__pbn__monthRewardGroupId = true; __pbn__monthRewardGroupId = value; }
        }
        public bool monthRewardGroupIdSpecified { get { return has__pbn__monthRewardGroupId; } }
        public void ResetmonthRewardGroupId() { has__pbn__monthRewardGroupId = false; }

        /* tag 13 */
        bool has__pbn__activeMainType;
        int __pbn__activeMainType;

        /* tag 13 */
        public int activeMainType
        {
            get { return __pbn__activeMainType; }
            set { has__pbn__activeMainType = true; __pbn__activeMainType = value; }
        }
        public bool activeMainTypeSpecified { get { return has__pbn__activeMainType; } }
        public void ResetactiveMainType() { has__pbn__activeMainType = false; }

        /* tag 14 */
        bool has__pbn__version;
        string __pbn__version;

        /* tag 14 */
        public string version
        {
            get { return __pbn__version ?? ""; }
            set { has__pbn__version = true; __pbn__version = value; }
        }
        public bool versionSpecified { get { return has__pbn__version; } }
        public void Resetversion() { has__pbn__version = false; }


        /// <summary>
        /// Fields are written in field-number order 1 to 14. Every tag value here is below 128, so
        /// each tag takes a single byte.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            ///tag field:activitySN number:1 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(8);
            writer.WriteInt32(activitySN);
            ///tag field:activeType number:2 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(16);
            writer.WriteInt32(activeType);
            ///tag field:rarityLevel number:3 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(24);
            writer.WriteInt32(rarityLevel);
            ///tag field:difficultType number:4 type:int32 repeated:False
            writer.WriteTag(32);
            writer.WriteInt32(difficultType);
            ///tag field:startTime number:5 type:int64 defaultValue:0 repeated:False
            writer.WriteTag(40);
            // startTime and endTime are int64 varints under tags 40 and 48, and they are written
            // even when 0.
            writer.WriteInt64(startTime);
            ///tag field:endTime number:6 type:int64 defaultValue:0 repeated:False
            writer.WriteTag(48);
            writer.WriteInt64(endTime);
            ///tag field:coordinateID number:7 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(56);
            writer.WriteInt32(coordinateID);
            ///tag field:normalActiveId number:8 type:int32 defaultValue:0 repeated:False
            writer.WriteTag(64);
            writer.WriteInt32(normalActiveId);
            ///tag field:hardActiveId number:9 type:int32 defaultValue:0 repeated:False
            if (hardActiveId != 0)
            {
                // From here on, each field is guarded: a zero or empty value leaves its tag out
                // completely. Tag 72 is field 9 times eight.
                writer.WriteTag(72);
                writer.WriteInt32(hardActiveId);
            }
            ///tag field:monthShowSn number:10 type:int32 defaultValue:0 repeated:False
            if (monthShowSn != 0)
            {
                writer.WriteTag(80);
                writer.WriteInt32(monthShowSn);
            }
            ///tag field:legendaryActiveId number:11 type:int32 defaultValue:0 repeated:False
            if (legendaryActiveId != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt32(legendaryActiveId);
            }
            ///tag field:monthRewardGroupId number:12 type:int32 defaultValue:0 repeated:False
            if (monthRewardGroupId != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32(monthRewardGroupId);
            }
            ///tag field:activeMainType number:13 type:int32 defaultValue:0 repeated:False
            if (activeMainType != 0)
            {
                writer.WriteTag(104);
                writer.WriteInt32(activeMainType);
            }
            ///tag field:version number:14 type:string defaultValue: repeated:False
            if (version != "")
            {
                // Tag 114 is field 14 with wire type 2 (14 × 8 + 2), the only length-delimited
                // field in this type.
                writer.WriteTag(114);
                writer.WriteString(version);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resets the eight always-written fields. The six optional fields change only when
            // their own tags are read.
            activitySN = default(int);
            activeType = default(int);
            rarityLevel = default(int);
            difficultType = default(int);
            startTime = default(long);
            endTime = default(long);
            coordinateID = default(int);
            normalActiveId = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        activitySN = reader.ReadInt32();
                        break;
                    case 16:
                        activeType = reader.ReadInt32();
                        break;
                    case 24:
                        rarityLevel = reader.ReadInt32();
                        break;
                    case 32:
                        difficultType = reader.ReadInt32();
                        break;
                    case 40:
                        startTime = reader.ReadInt64();
                        break;
                    case 48:
                        endTime = reader.ReadInt64();
                        break;
                    case 56:
                        coordinateID = reader.ReadInt32();
                        break;
                    case 64:
                        normalActiveId = reader.ReadInt32();
                        break;
                    case 72:
                        hardActiveId = reader.ReadInt32();
                        break;
                    case 80:
                        monthShowSn = reader.ReadInt32();
                        break;
                    case 88:
                        legendaryActiveId = reader.ReadInt32();
                        break;
                    case 96:
                        monthRewardGroupId = reader.ReadInt32();
                        break;
                    case 104:
                        activeMainType = reader.ReadInt32();
                        break;
                    case 114:
                        version = reader.ReadString();
                        break;
                    default:
                        // Unknown tags, or known field numbers arriving with another wire type,
                        // are skipped rather than failing the decode.
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
