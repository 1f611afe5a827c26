/*
 * Binds fifteen server message ids, 5201 through 5223, to private callbacks of this instance
 * through the Utils.MsgHandler registry. Register adds every pair and UnRigester removes the
 * identical pairs, so the two lists must stay in step: an id present only in Register stays bound
 * to this instance after unregistration. Each callback receives the payload as a plain object.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    public class HotSCLeagueBattleHandler : IMessageHandler
    {
        /// <summary>
        /// Passing a method group creates a new delegate on each call, but C# delegates with the
        /// same target and method compare equal, so equality-based removal in UnRegIL can match
        /// these entries provided it runs on this same instance.
        /// </summary>
        public void Register()
        {
            Utils.MsgHandler.RegIL(5201, OnSCLeagueWarInit);
            Utils.MsgHandler.RegIL(5202, OnSCLeagueWarUpdate);
            Utils.MsgHandler.RegIL(5203, OnSCAddWarLog);
            Utils.MsgHandler.RegIL(5204, OnSCUpdateWarGrid);
            Utils.MsgHandler.RegIL(5205, OnSCDeleteWarGrid);
            Utils.MsgHandler.RegIL(5207, OnSCSetJoinWar);
            Utils.MsgHandler.RegIL(5209, OnSCLockTarget);
            Utils.MsgHandler.RegIL(5211, OnSCAttackTarget);
            Utils.MsgHandler.RegIL(5212, OnSCAttackTargetMovie);
            Utils.MsgHandler.RegIL(5214, OnSCLeagueWarBattle);
            Utils.MsgHandler.RegIL(5215, OnSCLeagueWarReward);
            Utils.MsgHandler.RegIL(5217, OnSCCanAttackTarget);
            Utils.MsgHandler.RegIL(5219, OnSCObtainCountReward);
            Utils.MsgHandler.RegIL(5221, OnSCReleaseLock);
            Utils.MsgHandler.RegIL(5223, OnSCObtainChestReward);
        }

        /// <summary>
        /// Must be called on the instance that ran Register; another instance produces delegates
        /// with a different target, which do not compare equal to the registered ones.
        /// </summary>
        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(5201, OnSCLeagueWarInit);
            Utils.MsgHandler.UnRegIL(5202, OnSCLeagueWarUpdate);
            Utils.MsgHandler.UnRegIL(5203, OnSCAddWarLog);
            Utils.MsgHandler.UnRegIL(5204, OnSCUpdateWarGrid);
            Utils.MsgHandler.UnRegIL(5205, OnSCDeleteWarGrid);
            Utils.MsgHandler.UnRegIL(5207, OnSCSetJoinWar);
            Utils.MsgHandler.UnRegIL(5209, OnSCLockTarget);
            Utils.MsgHandler.UnRegIL(5211, OnSCAttackTarget);
            Utils.MsgHandler.UnRegIL(5212, OnSCAttackTargetMovie);
            Utils.MsgHandler.UnRegIL(5214, OnSCLeagueWarBattle);
            Utils.MsgHandler.UnRegIL(5215, OnSCLeagueWarReward);
            Utils.MsgHandler.UnRegIL(5217, OnSCCanAttackTarget);
            Utils.MsgHandler.UnRegIL(5219, OnSCObtainCountReward);
            Utils.MsgHandler.UnRegIL(5221, OnSCReleaseLock);
            Utils.MsgHandler.UnRegIL(5223, OnSCObtainChestReward);
        }

        /// <summary>
        /// The parameter is typed object, so reading the message requires a cast first, as the raid
        /// handler does with as and the ranking handler does with an exception on mismatch.
        /// </summary>
        private void OnSCLeagueWarInit(object obj)
        {
        }

        private void OnSCLeagueWarUpdate(object obj)
        {
        }

        private void OnSCAddWarLog(object obj)
        {
        }

        private void OnSCUpdateWarGrid(object obj)
        {
        }

        private void OnSCDeleteWarGrid(object obj)
        {
        }

        private void OnSCSetJoinWar(object obj)
        {
        }

        private void OnSCLockTarget(object obj)
        {
        }

        private void OnSCAttackTarget(object obj)
        {
        }

        private void OnSCAttackTargetMovie(object obj)
        {
        }

        private void OnSCLeagueWarBattle(object obj)
        {
        }

        private void OnSCLeagueWarReward(object obj)
        {
        }

        private void OnSCCanAttackTarget(object obj)
        {
        }

        private void OnSCObtainCountReward(object obj)
        {
        }

        private void OnSCReleaseLock(object obj)
        {
        }

        private void OnSCObtainChestReward(object obj)
        {
        }
    }
}
