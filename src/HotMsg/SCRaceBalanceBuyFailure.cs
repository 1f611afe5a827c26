/*
 * Carries a single integer, ret, as field 1. Encode writes it every time, 0 included, and Decode
 * resets it to 0 first, so an input without field 1 yields 0 on a reused instance.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class SCRaceBalanceBuyFailure : MessageBase
    {
        public override int MessageID { get { return 3343; } }
        public int ret { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.ret);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.ret = default(int);
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.ret = (int)reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            // Other tags are skipped by their wire type, leaving ret as read or as
                            // 0.
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
