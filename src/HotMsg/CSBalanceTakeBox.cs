/*
 * Serializes a two-integer protobuf message, with balanceSN as field 1 and boxId as field 2, both
 * as varints, and reads it back by tag. Encode writes both fields every time, zero included.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class CSBalanceTakeBox : MessageBase
    {
        public override int MessageID { get { return 3348; } }
        public int balanceSN { get; set; }
        public int boxId { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 8 is field 1 with wire type 0 (varint), so balanceSN 5 and boxId 2 encode as the
            // bytes 08 05 10 02.
            writer.WriteTag(8);
            writer.WriteInt32(this.balanceSN);
            writer.WriteTag(16);
            writer.WriteInt32(this.boxId);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Resetting first makes a field that is missing from the input read as 0, not as a
            // value left by an earlier Decode on the same instance.
            this.balanceSN = default(int);
            this.boxId = default(int);
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.balanceSN = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            this.boxId = reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            // Tags not listed here are skipped by their wire type, so unknown
                            // fields don't stop decoding.
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
