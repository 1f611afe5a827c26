/*
 * Grants power to a unit whose minion list holds at least one dead demon. Every alive friend of
 * that unit that holds the Impact554 resist buff, and whose buff may act this round for that unit,
 * adds a rate-based share of the unit's own max power. The buff records the round against the unit
 * before the power is set. Impact553 calls this before it removes the destroyed demons from the
 * list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact554_AddPowerWhenDemonMinionGone:ImpactFuncInterface{
        private static Impact554_AddPowerWhenDemonMinionGone instance;
        /// <summary>
        /// Returns null when the unit is dead, the model is null, the unit has no minions, no demon
        /// minion is dead, or it has no alive friends.
        /// </summary>
        public object Execute(AbstractBattleUnit target,BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            List<BattleMinion> minionList=target.getMinionList();
            if (minionList == null || minionList.Count <= 0)
            {
                return null;
            }
            bool isDemonMinionDead=false;
            for (int i = 0; i < minionList.Count; ++i)
            {
                BattleMinion minion=minionList[i];
                if (minion.IsDemon && minion.isDead())
                {
                    isDemonMinionDead=true;
                    break;
                }
            }
            if (!isDemonMinionDead)
            {
                return null;
            }

            List<AbstractBattleUnit>friendList=model.getAliveFriend(target);
            if (friendList == null || friendList.Count <= 0)
            {
                return null;
            }
            // The result is built as an Impact553AnimParam. Impact554AnimParam below has the same
            // play behaviour.
            Impact553AnimParam animParam=new Impact553AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            for (int i = 0; i < friendList.Count; ++i)
            {
                AbstractBattleUnit friend=friendList[i];
                if (friend != null && friend.Hp > 0 && !friend.isDead())
                {
                    BattleBuff checkBuff=friend.GetResistBuff((int)ImpactType.Impact554_AddPowerWhenDemonMinionGone);
                    if (checkBuff != null && checkBuff.canTakeEffectThisRoundByTarget(model,target))
                    {
                        ConfImpact checkConf=checkBuff.getConf();
                        if (checkConf != null)
                        {
                            // Stores model.roundTimes for this target on the buff, the per-target
                            // record that canTakeEffectThisRoundByTarget is checked against above.
                            checkBuff.setPassedRoundByTarget(target,model.roundTimes);

                            // add power to target
                            int addValue=(int)(target.getMaxPower()*checkConf.rate[checkBuff.getLevel()-1]/100f);
                            object addPowerParam=ImpactSetPower.getInstance().Execute(target,addValue,model,checkConf);
                            if (addPowerParam != null)
                            {
                                animParam.SameTimeShow.Add(addPowerParam);
                            }
                        }
                    }
                }
            }
            return animParam;
        }
        public static Impact554_AddPowerWhenDemonMinionGone getInstance()
        {
            if (instance == null)
            {
                instance = new Impact554_AddPowerWhenDemonMinionGone();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts SameTimeShow on the battle scene as a separate coroutine and returns at once.
    /// </summary>
    public class Impact554AnimParam:BaseBattleImpactAnimParam{
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim ()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
            
        }        
    }
}
