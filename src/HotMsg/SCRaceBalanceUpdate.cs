/*
 * Message 3334, wrapping one DRaceBalance as embedded field 1. Encode always writes tag 10 and
 * leaves the body without fields when raceBalance is null. Decode sets raceBalance to null, then
 * builds a new DRaceBalance for each tag 10, so the last one wins.
 */
using Google.Protobuf;

namespace HotMsg
{
    //更新太玄镜信息
    public class SCRaceBalanceUpdate : MessageBase
    {
        public override int MessageID => 3334;

        public DRaceBalance raceBalance
        {
            get;
            set;
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(10u);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (raceBalance != null)
                {
                    raceBalance.Encode(msrw);
                }
            });
        }

        public override void Decode(CodedInputStream reader)
        {
            // Stays null if the input has no tag 10.
            raceBalance = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 10u)
                {
                    reader.ReadMessage(delegate (CodedInputStream msgr)
                    {
                        raceBalance = new DRaceBalance();
                        raceBalance.Decode(msgr);
                    });
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
