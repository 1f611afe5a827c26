/*
 * Defines a message with no fields: Encode produces no bytes, and Decode walks the input tag by
 * tag and skips each field by its wire type.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class CSRaidContestBattleGiveUp : MessageBase
    {
        public override int MessageID { get { return 3352; } }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                reader.SkipLastField();
            }
        }
    }
}
