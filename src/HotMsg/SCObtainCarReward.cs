/*
 * Response with a bool result as field 1 and two optional int counters as fields 2 and 3. Encode
 * always writes result and writes errorCode and collectAmount only when they are nonzero. Decode
 * resets result alone, then reads whatever tags arrive.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class SCObtainCarReward : MessageBase
    {
        public override int MessageID { get { return 6004; } }
        public bool result { get; set; }
        /// <summary>
        /// The setter raises the has flag for any value, 0 included, and ReseterrorCode lowers only
        /// the flag; the getter keeps returning the stored value.
        /// </summary>
        public int errorCode
        {
            get { return __pbn__errorCode; }
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }
        public int collectAmount
        {
            get { return __pbn__collectAmount; }
            set
            {
                has__pbn__collectAmount = true;
                __pbn__collectAmount = value;
            }
        }
        private bool has__pbn__collectAmount;
        private int __pbn__collectAmount;
        public bool collectAmountSpecified { get { return has__pbn__collectAmount; } }
        public void ResetcollectAmount()
        {
            has__pbn__collectAmount = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Whether the field is sent depends on its value, not its flag: an errorCode of 0 is
            // never written, so a fresh instance decoding this output reports errorCodeSpecified
            // as false.
            if (errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            if (collectAmount != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(collectAmount);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // errorCode and collectAmount are not reset, so on a reused instance they keep their
            // earlier values and flags when they are absent from the input.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.result = reader.ReadBool();
                        break;
                    case 16:
                        errorCode = reader.ReadInt32();
                        break;
                    case 24:
                        collectAmount = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
