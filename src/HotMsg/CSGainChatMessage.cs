/*
 * Reads and writes one optional unsigned room-type number as protobuf field 1, varint (tag 8 = 1
 * << 3 | 0). Encode sends it only when it is nonzero. Decode reads tags until ReadTag returns 0 at
 * the end of input, and skips any field it does not know.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class CSGainChatMessage : MessageBase
    {
        public override int MessageID { get { return 2201; } }

        private bool has__pbn__roomType;
        private uint __pbn__roomType;
        /// <summary>
        /// The setter turns on the presence flag that roomTypeSpecified reports, but Encode ignores
        /// that flag and looks only at whether the value is zero.
        /// </summary>
        public uint roomType
        {
            get { return __pbn__roomType; }
            set
            {
                has__pbn__roomType = true;
                __pbn__roomType = value;
            }
        }
        public bool roomTypeSpecified
        {
            get { return has__pbn__roomType; }
        }
        /// <summary>
        /// Clears only the presence flag. The stored number stays, so the getter and Encode still
        /// see it.
        /// </summary>
        public void ResetroomType()
        {
            has__pbn__roomType = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            if (roomType != default(uint))
            {
                writer.WriteTag(8);
                writer.WriteUInt32(roomType);
            }
        }
        /// <summary>
        /// roomType is not reset before the loop, so when tag 8 is absent the object keeps whatever
        /// value it already held.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            roomType = reader.ReadUInt32();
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
