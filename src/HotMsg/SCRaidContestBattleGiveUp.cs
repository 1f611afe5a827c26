/*
 * Carries one bool, result, as field 1. Encode always writes it, false included, as tag 8 followed
 * by 00 or 01, and Decode resets it to false first, so an input without the field reads as false.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class SCRaidContestBattleGiveUp : MessageBase
    {
        public override int MessageID { get { return 3353; } }
        public bool result { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.result = default(bool);
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.result = reader.ReadBool();
                            break;
                        }
                    default:
                        {
                            // Other tags are skipped by their wire type, so unknown fields don't
                            // stop decoding.
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
