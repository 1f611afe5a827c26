/*
 * Carries a boolean result (field 1) and an optional signed error code (field 2, tag 16). The
 * result is always written, and the error code only when it is nonzero. Decode resets result to
 * false before reading but leaves errorCode alone, so input without tag 16 keeps the previous code
 * and its flag.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCCanRequest : MessageBase
    {
        public override int MessageID { get { return 2129; } }

        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        /// <summary>
        /// The setter marks errorCode as specified. ReseterrorCode clears that mark but leaves the
        /// number.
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
        public bool errorCodeSpecified
        {
            get { return has__pbn__errorCode; }
        }
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // result is written even when it is false, so the receiver always sees tag 8.
            writer.WriteTag(8);
            writer.WriteBool(result);
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            result = reader.ReadBool();
                            break;
                        }
                    case 16:
                        {
                            errorCode = reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
