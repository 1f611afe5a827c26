/*
 * Encodes activitySN and floor as varint fields 1 and 2, which are always written, plus an
 * optional ident as field 3 (tag 24) that is written only when its value is nonzero. Decode resets
 * the two plain fields and reads the three tags in any order, skipping unknown ones.
 */
namespace HotMsg
{
    public class CSNewBabelBattleStart : MessageBase
    {
        public override int MessageID => 2903;

        public int activitySN { get; set; }

        public int floor { get; set; }

        /// <summary>
        /// Set by the ident setter and cleared only by Resetident; identSpecified reports it.
        /// </summary>
        private bool has__pbn__ident; 
        private int __pbn__ident;

        public int ident
        {
            get { return __pbn__ident; }
            set{ has__pbn__ident = true; __pbn__ident= value; }
        }

        public bool identSpecified { get { return has__pbn__ident; } }

        public void Resetident() { has__pbn__ident = false; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySN);
            writer.WriteTag(16);
            writer.WriteInt32(floor);
            // The test is on the value, not on identSpecified, so an ident explicitly set to 0 is
            // left off the wire.
            if (ident !=0 )
            {
                writer.WriteTag(24);
                writer.WriteInt32(ident);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            activitySN= 0;
            floor= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    activitySN=reader.ReadInt32();
                    break;
                    case 16:
                    floor=reader.ReadInt32();
                    break;
                    case 24:
                    // Assigning through the property also sets the specified flag.
                    ident=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
