/*
 * Sends ranking message 1902 to RankModel: OnSCGainRanking casts the payload to SCGainRanking and
 * forwards it, and Register and UnRigester bind and unbind that one id.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    using RankModel = Hot_Project.RankModel;
    public class HotSCRankingHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(1902, OnSCGainRanking);
        }

        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(1902, OnSCGainRanking);
        }

        private void OnSCGainRanking(object obj)
        {
            // A null payload or one of the wrong type throws InvalidCastException rather than
            // being ignored.
            SCGainRanking msg = obj as SCGainRanking;
            if (msg == null)
                throw new System.InvalidCastException();
            HotSingleton<RankModel>.Instance.SCGainRanking(msg);
        }
    }
}
