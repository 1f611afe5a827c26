/*
 * Applies hero list changes from the server to the client models. Register binds only code 1502,
 * to OnSCHeroUpdate. That handler converts the payload to the main message type, then applies its
 * add, del and mod lists in that order. Each added or modified hero is stored twice: once in
 * HeroModel and once, as a balance copy, in EditTeamNewModel.BalanceHeroData under the same ID.
 * del removes the ID from both, so the two stay keyed alike.
 */
using System;
using Hot_Project;
using Utils;

namespace HotMsg
{

    public class HotSCHeroHandler : IMessageHandler
    {

        public void Register()
        {
            MsgHandler.RegIL(1502, OnSCHeroUpdate);
        }

        public void UnRigester()
        {
            MsgHandler.UnRegIL(1502, OnSCHeroUpdate);
        }

        void OnSCHeroInit(object obj)
        {

        }

        void OnSCHeroUpdate(object obj)
        {
            var message = obj as SCHeroUpdate;
            // The payload passes two conversion steps: the cast to SCHeroUpdate, then
            // MsgUtil.ConvertToMain to msg.SCHeroUpdate. A null from either step throws
            // InvalidCastException out of the handler instead of skipping the message.
            if (message == null)
            {
                throw new InvalidCastException();
            }

            var msg = MsgUtil.ConvertToMain<msg.SCHeroUpdate>(message);
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            // Adds run before deletes, and deletes before mods. So an ID present in both add and
            // del of one message ends up absent from both models.
            var count = msg.add.Count;
            for (var i = 0; i < count; i++)
            {
                HeroData tmpData = new HeroData();
                tmpData.InitData( msg.add[ i ] );
                HeroModel.Instance.Add( tmpData.ID, tmpData );
                // Only heroes flagged IsNew raise the hero list red dot, by one each. For example,
                // a message adding three heroes, two of them new, raises the count by 2.
                if (tmpData.IsNew)
                {
                    Singleton<RedDotManager>.Instance.SetPoint(RedDotModel.RedPointType.HeroList, (int)Hot_Project.REDDOTOPT.ADD, 1);
                }

                HeroData balanceHeroData = new HeroData();
                balanceHeroData.CreateBalanceHeroData( tmpData );
                EditTeamNewModel.Instance.BalanceHeroData.Add( tmpData.ID, balanceHeroData );
            }

            count = msg.del.Count;
            for ( var i = 0; i < count; i++ )
            {
                HeroModel.Instance.Remove(msg.del[i]);
                EditTeamNewModel.Instance.BalanceHeroData.Remove(msg.del[i]);
            }

            count = msg.mod.Count;
            for ( var i = 0; i < count; i++ )
            {
                HeroData tmpData = new HeroData();
                tmpData.InitData( msg.mod[ i ] );
                HeroModel.Instance.UpdateData( tmpData.ID, tmpData );

                HeroData balanceHeroData = new HeroData();
                balanceHeroData.CreateBalanceHeroData( tmpData );
                EditTeamNewModel.Instance.BalanceHeroData[tmpData.ID] = balanceHeroData;

                // The infinite tower model receives the regular hero data, not the balance copy.
                HotSingleton<InfiniteTowerModel>.Instance.UpdateInfiniteTowerAssistHero(tmpData);
            }


        }

        void OnSCSaveHeroTeam(object obj)
        {

        }

        void OnSCSaveDefendHeroTeam(object obj)
        {

        }

        void OnSCHeroUpgrade(object obj)
        {

        }

        void OnSCHeroUpgradeRank(object obj)
        {

        }

        void OnSCHeroLock(object obj)
        {

        }

        void OnSCBuyHeroBag(object obj)
        {

        }

        void OnSCSaveHeroTeamNew(object obj)
        {

        }

        void OnSCSaveHeroTeamCancel(object obj)
        {

        }

        void OnSCLearnTalent(object obj)
        {

        }

        void OnSCResolveHero(object obj)
        {

        }

        void OnSCResetHeroTalent(object obj)
        {

        }

        void OnSCHeroDispatch(object obj)
        {

        }

        void OnSCTakeDispatchReward(object obj)
        {

        }

        void OnSCDispatchHeroForTask(object obj)
        {

        }

        void OnSCChangeDispatchLevel(object obj)
        {

        }

        void OnSCHeroGrowUp(object obj)
        {

        }

        void OnSCHeroInherit(object obj)
        {

        }

        void OnSCHeroBreak(object obj)
        {

        }

        void OnSCHeroBreakTask(object obj)
        {

        }

        void OnSCHeroBreakUpgrade(object obj)
        {

        }

        void OnSCHeroBreakFuncNotice(object obj)
        {

        }
    }
}
