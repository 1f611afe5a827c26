/*
 * Logic for impact 186. When no element reflection, protection or reflect-debuff buff stops it, it
 * empties target t's friend minions and observers. It then gives mine a new minion built from each
 * removed minion's config. Next, every living friend and opponent of mine holding an Impact460
 * resist buff has its power set to a percent of its max power. The result records the add-minion
 * animations, both sides' minion-list refreshes, power changes and snapshots of both units.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact186 : ImpactFuncInterface
    {
        private static Impact186 instance;
        public static Impact186 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact186();
            }
            return instance;
        }
        ///<summary>
        ///全体复制友方敌方随从
        ///</summary>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // -1 in either element count means none. Any higher value, or protection, cancels the
            // whole effect and returns null.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                return null;
            }
            List<BattleBuff> buff = t.getBuffWithType((int)ImpactType.REFLECT_DEBUFF);
            if (buff != null)
            {
                return null;
            }

            Impact186AnimParam animParam = new Impact186AnimParam()
            {
                ConfImpact = confImpact
            };

            animParam.IsSuccess = true;

            List<BattleMinion> ls = t.getFriendMinionList();
            // A separate copy is taken so that clearing the target's minions does not change which
            // minions the loop copies.
            ls = new List<BattleMinion>(ls);
            if (ls.Count > 0)
            {
                t.minionClear(ClearType.Friend);
            }
            if (t.getObserverList().Count > 0)
            {
                t.observerClear();
            }

            animParam.MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();
            for (int i = 0; i < ls.Count; i++)
            {
                // Only the config is reused. The new minion belongs to mine, and none of the old
                // minion's state is copied over.
                BattleMinion battleMinion = new BattleMinion(ls[i].config, mine, mine, model);
                mine.AddMinion(battleMinion);
                if (mine != null)
                {
                    // AddMinionAnimParam is read right after each AddMinion call, so each new
                    // minion's animation is captured before the next add.
                    var animParamBase = mine.AddMinionAnimParam;
                    animParam.MinionAnimParamList.Add(animParamBase);
                }
            }
            t.RefreshMinionList();

            BattleBuff resistBuff;
            List<AbstractBattleUnit> battleUnitList = model.getAliveFriend(mine);
            battleUnitList.AddRange(model.getAliveOpponent(mine));
            for (int i = 0; i < battleUnitList.Count; i++)
            {
                AbstractBattleUnit minion = battleUnitList[i];
                resistBuff = minion.GetResistBuffWithType((int)ImpactType.Impact460_AddPowerWhenMinionTransfer);
                if (resistBuff != null)
                {
                    var resistConfImpact = resistBuff.getConf();
                    if (resistConfImpact == null)
                    {
                        continue;
                    }
                    // The new power is data1 percent of the unit's max power, truncated. With
                    // data1 30 and max power 150, power is set to 45.
                    int value = (int)(resistConfImpact.data1 * minion.getMaxPower() / 100f);
                    var sameTimeShowParamItem = ImpactSetPower.getInstance().Execute(minion, value, model, resistConfImpact);
                    if (sameTimeShowParamItem != null)
                    {
                        // Created only when some unit gets a power result, so SameTimeShow stays
                        // null when no unit holds the resist buff.
                        if (animParam.SameTimeShow == null)
                        {
                            animParam.SameTimeShow = new AnimParam4SameTimeShow();
                        }
                        animParam.SameTimeShow.Add(sameTimeShowParamItem);
                    }
                }
            }

            // Both snapshots and refresh params are taken after all changes, so the animation
            // shows the final state.
            animParam.t = BattleUnitSnapshot.Allocate(t);
            animParam.TargetRefreshMinionListAnimParam = t.RefreshMinionListAnimParam;

            mine.RefreshMinionList();
            animParam.Self = BattleUnitSnapshot.Allocate(mine);
            animParam.MineRefreshMinionListAnimParam = mine.RefreshMinionListAnimParam;

            return animParam;
        }
    }
}
