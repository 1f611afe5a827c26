/*
 * Reply carrying league boss information in fields 1 to 4: a boolean result, an optional error
 * code, an optional open flag and an optional nested boss description. Encode always writes
 * result, and writes each of the others only when it is nonzero, true or non-null. Decode returns
 * every field to its unset state before reading, so a reused instance does not carry values over
 * from an earlier message.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCLeagueBossInfo : MessageBase
    {
        public override int MessageID { get { return 2131; } }

        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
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
        /// <summary>
        /// Stores a three-way state: -1 means not set, 0 means false and 1 means true. The getter
        /// returns false for both -1 and 0, so isOpenSpecified is the only way to tell an explicit
        /// false from no value.
        /// </summary>
        private int __pbn__isOpen = -1;
        public bool isOpen
        {
            get { return __pbn__isOpen == 1; }
            set { __pbn__isOpen = (value) ? 1 : 0; }
        }
        public bool isOpenSpecified { get { return __pbn__isOpen != -1; } }
        public void ResetisOpen() { __pbn__isOpen = -1; }
        public DLeagueBoss bossInfo { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            // Only true is written and an explicit false is dropped. After a round trip, such a
            // value reads as false and isOpenSpecified is also false.
            if (isOpen != default(bool))
            {
                writer.WriteTag(24);
                writer.WriteBool(isOpen);
            }
            if (bossInfo != null)
            {
                writer.WriteTag(34);
                writer.WriteMessage((msrw) =>
                {
                    if (bossInfo != null)
                    {
                        bossInfo.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // All fields are reset here. bossInfo is set only when tag 34 arrives.
            result = default(bool);
            // ReseterrorCode clears only the flag, so the next line also zeroes the stored value.
            // Without it, errorCode would still return the old code.
            ReseterrorCode();
            __pbn__errorCode = default(int);
            // Returns isOpen to -1 (unset) rather than 0, so isOpenSpecified is false until tag 24
            // arrives.
            ResetisOpen();
            bossInfo = null;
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
                    case 24:
                        {
                            isOpen = reader.ReadBool();
                            break;
                        }
                    case 34:
                        {
                            // A new DLeagueBoss is created for each occurrence, so a second tag 34
                            // replaces the first.
                            reader.ReadMessage((msgr) =>
                            {
                                bossInfo = new DLeagueBoss();
                                bossInfo.Decode(msgr);
                            });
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
