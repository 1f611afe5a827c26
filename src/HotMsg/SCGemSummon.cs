/*
 * Reports the outcome of one request under identifier 1321. It holds a result flag, an errorCode
 * and a goodsSn that each carry a "has" flag, and a nested DBonus. Encode always writes result,
 * and writes each of the other three only when it is nonzero or non-null. Decode resets result
 * before reading and assigns the others only when their tags appear.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCGemSummon : MessageBase
    {
        public override int MessageID { get { return 1321; } }

        /// <summary>
        /// Set by the errorCode setter and cleared by ReseterrorCode. It records whether a value
        /// was assigned, separately from whether that value is 0.
        /// </summary>
        bool has__pbn__errorCode;
        int __pbn__errorCode;

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool result { get; set; }

        /// <summary>
        /// 报错编码
        /// 1:钻石不足
        /// </summary>
        public int errorCode
        {
            get
            {
                return __pbn__errorCode;
            }
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        /// <summary>
        /// True after any assignment, including one made when Decode reads field 2; reading
        /// errorCode never changes it.
        /// </summary>
        public bool errorCodeSpecified
        {
            get
            {
                return has__pbn__errorCode;
            }
        }
        /// <summary>
        /// Clears only the flag; the stored number stays, and errorCode still returns it.
        /// </summary>
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }

        /// <summary>
        /// The same flag-and-value pair as errorCode, used here for goodsSn.
        /// </summary>
        bool has__pbn__goodsSn;
        int __pbn__goodsSn;

        /// <summary>
        /// 本次抽中的大奖sn
        /// 0:没有抽中大奖
        /// </summary>
        public int goodsSn
        {
            get
            {
                return __pbn__goodsSn;
            }
            set
            {
                has__pbn__goodsSn = true;
                __pbn__goodsSn = value;
            }
        }
        public bool goodsSnSpecified
        {
            get
            {
                return has__pbn__goodsSn;
            }
        }
        public void ResetgoodsSn()
        {
            has__pbn__goodsSn = false;
        }

        /// <summary>
        /// 抽卡奖励
        /// </summary>
        public DBonus summonResult { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);

            // The check is on the value, not on errorCodeSpecified, so a code that was explicitly
            // set to 0 is left out.
            if (errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }

            // In the same way, a goodsSn of 0 is not written, and the receiver sees the field as
            // absent.
            if (goodsSn != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.goodsSn);
            }

            if (summonResult != null)
            {
                // Tag 34 is field 4, length-delimited, and DBonus writes the nested body with its
                // own Encode.
                writer.WriteTag(34);
                writer.WriteMessage(msrw =>
                {
                    if (summonResult != null)
                        summonResult.Encode(msrw);
                });
            }

        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.result = reader.ReadBool();
                        break;
                    case 16:
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 24:
                        this.goodsSn = reader.ReadInt32();
                        break;
                    case 34:
                        // A new DBonus is created for each occurrence of field 4, so a repeated
                        // occurrence replaces the earlier object rather than merging into it.
                        reader.ReadMessage(msgr =>
                        {
                            summonResult = new DBonus();
                            summonResult.Decode(msgr);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
