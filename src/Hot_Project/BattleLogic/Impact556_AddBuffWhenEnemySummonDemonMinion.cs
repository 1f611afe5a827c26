/*
 * Reacts when a demon minion appears. It finds the alive opponents of the minion's owner
 * (getGodFather). Each opponent with an Impact556 resist buff whose data2 equals the minion's
 * config id, and whose round check passes, records the round and gives itself the buff named by
 * data1 at the checking buff's level. Results from all opponents play together.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact556_AddBuffWhenEnemySummonDemonMinion:ImpactFuncInterface{
        private static Impact556_AddBuffWhenEnemySummonDemonMinion instance;

        /// <summary>
        /// Returns null when the minion is null, dead or not a demon, when the model is null, when
        /// the owner is dead, or when there are no alive opponents.
        /// </summary>
        public object Execute(BattleMinion demonMinion,BattleLogicModel model)
        {
            if (demonMinion == null || demonMinion.Hp <= 0 || demonMinion.isDead() || !demonMinion.IsDemon)
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            AbstractBattleUnit demonFatherUnit=demonMinion.getGodFather();
            if (demonFatherUnit == null || demonFatherUnit.Hp <= 0 || demonFatherUnit.isDead())
            {
                return null;
            }
            List<AbstractBattleUnit>enemyList=model.getAliveOpponent(demonFatherUnit);
            if (enemyList == null || enemyList.Count <= 0)
            {
                return null;
            }
            Impact556AnimParam animParam=new Impact556AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            for (int i = 0; i < enemyList.Count; ++i)
            {
                AbstractBattleUnit enemy=enemyList[i];
                if (enemy != null && enemy.Hp > 0 && !enemy.isDead())
                {
                    BattleBuff checkBuff=enemy.GetResistBuffWithType((int)ImpactType.Impact556_AddBuffWhenEnemySummonDemonMinion);
                    if (checkBuff != null)
                    {
                        ConfImpact checkConf=checkBuff.getConf();
                        // Matching on data2 means only demon minions of that config id trigger the
                        // buff. The round check limits it to the rounds that
                        // canTakeEffectThisRound allows.
                        if(checkConf != null && checkConf.data2 == demonMinion.getConfId() && checkBuff.canTakeEffectThisRound(model)){
                        // The round is recorded before the config lookup, so it is stored even
                        // when data1 does not resolve and no buff is added.
                        checkBuff.passedRound = model.roundTimes;
                        ConfImpact addBuffConf=ConfImpact.Get(checkConf.data1);
                        if (addBuffConf != null)
                        {
                            // The enemy is both the receiver and the source of the new buff.
                            object addBuffParam=ImpactAddBuff.getInstance().Execute(-1,-1,false,enemy,addBuffConf,checkBuff.getLevel(),enemy,model,0,0,null,null,-1,-1,-1);
                            if (addBuffParam != null)
                            {
                                animParam.SameTimeShow.Add(addBuffParam);
                            }
                        }
                    }
                    }    
                }
            }
            return animParam;
        }

        public static Impact556_AddBuffWhenEnemySummonDemonMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact556_AddBuffWhenEnemySummonDemonMinion();
            }
            return instance;
        }
    }
    public class Impact556AnimParam:BaseBattleImpactAnimParam{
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
