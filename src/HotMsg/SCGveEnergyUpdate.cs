/*
 * Carries a single energy value as varint field 1 (tag 8), which is always written. Decode resets
 * it to 0, so an empty payload decodes as energy 0, and it skips any other tag until ReadTag
 * returns 0.
 */
namespace HotMsg
{
    public class SCGveEnergyUpdate : MessageBase
    {
        public override int MessageID => 2771;

        public int energy { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(energy);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            energy= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    energy=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
