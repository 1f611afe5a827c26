/*
 * Feeds message 6010 to BattleServerModel. Register and UnRigester bind and unbind that single id,
 * and OnSCMineBattle casts the object payload to SCMineBattle and passes it to the instance from
 * HotSingleton<BattleServerModel>.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    using BattleServerModel = Hot_Project.BattleServerModel;
    public class HotSCMineHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(6010, OnSCMineBattle);
        }

        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(6010, OnSCMineBattle);
        }

        private void OnSCMineInit(object obj)
        {
        }

        private void OnSCMineUpdate(object obj)
        {
        }

        private void OnSCObtainCarReward(object obj)
        {
        }

        private void OnSCMineInfos(object obj)
        {
        }

        private void OnSCMineMatch(object obj)
        {
        }

        private void OnSCMineBattle(object obj)
        {
            // The as operator yields null both for a null payload and for one of an unrelated
            // type. The check below turns either case into an InvalidCastException thrown to
            // whatever invoked this callback, so a wrong mapping fails loudly instead of being
            // skipped as in the raid handler.
            SCMineBattle msg = obj as SCMineBattle;
            if (msg == null)
                throw new System.InvalidCastException();
            HotSingleton<BattleServerModel>.Instance.SCMineBattle(msg);
        }

        private void OnSCMineInfoUpdate(object obj)
        {
        }

        private void OnSCMineView(object obj)
        {
        }

        private void OnSCUseRecoverItem(object obj)
        {
        }

        private void OnSCNewMineApear(object obj)
        {
        }

        private void OnSCMineDetailView(object obj)
        {
        }

        private void OnSCMineRanking(object obj)
        {
        }

        private void OnSCMyMineRankingCollect(object obj)
        {
        }

        private void OnSCCallTeamBack(object obj)
        {
        }

        private void OnSCWatchVideoComplete(object obj)
        {
        }

        private void OnSCClearNewLog(object obj)
        {
        }
    }
}
