/*
 * Message 5025 carries a building id, an item id, an item count and an optional formulaSn as
 * protobuf varint fields 1 to 4. The first three are always encoded. The fourth is encoded only
 * when its value is non-zero, and a separate flag records whether formulaSn has been assigned
 * since the last reset.
 */
namespace HotMsg
{
    public class SCCraftAddItem : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5025;
            }
        }
        public int buildingId { get; set; }
        public int itemId { get; set; }
        public int itemCount { get; set; }
        /// <summary>
        /// Set by every assignment to formulaSn, including an assignment of 0, and cleared only by
        /// ResetformulaSn.
        /// </summary>
        private bool has__pbn__formulaSn;
        private int __pbn__formulaSn;
        public int formulaSn
        {
            get
            {
                return __pbn__formulaSn;
            }
            set
            {
                has__pbn__formulaSn = true;
                __pbn__formulaSn = value;
            }
        }
        public bool formulaSnSpecified
        {
            get
            {
                return has__pbn__formulaSn;
            }
        }
        /// <summary>
        /// Clears the flag only and leaves the stored value in place.
        /// </summary>
        public void ResetformulaSn() => has__pbn__formulaSn = false;
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(itemId);
            writer.WriteTag(24);
            writer.WriteInt32(itemCount);
            // Checks the value, not formulaSnSpecified. For example, formulaSn = 7 emits tag 32
            // and then the byte 7, while 0 emits nothing.
            if(formulaSn != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(formulaSn);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            itemId = 0;
            itemCount = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        itemId = reader.ReadInt32();
                        break;
                    case 24:
                        itemCount = reader.ReadInt32();
                        break;
                    // Tag 32 is field 4 as a varint. Reading it goes through the setter, so
                    // formulaSnSpecified becomes true.
                    case 32:
                        formulaSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
