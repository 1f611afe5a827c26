/*
 * Grants power to a unit that holds the Impact552 resist buff, but only while its attack is
 * strictly the highest among its alive friends. The bonus is a rate-based share of its own max
 * power, set through ImpactSetPower. The result is returned in an Impact550AnimParam.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact552_AddPowerWhenSkillByAtk:ImpactFuncInterface{
        private static Impact552_AddPowerWhenSkillByAtk instance;
        /// <summary>
        /// Returns null when the unit is dead, has no Impact552 resist buff or config, has no alive
        /// friends, or is not the strict attack leader.
        /// </summary>
        public object Execute(AbstractBattleUnit mine,BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            BattleBuff checkBuff=mine.GetResistBuffWithType((int)ImpactType.Impact552_AddPowerWhenSkillByAtk);
            if (checkBuff == null)
            {
                return null;
            }
            ConfImpact checkConf=checkBuff.getConf();
            if (checkConf == null)
            {
                return null;
            }
            List<AbstractBattleUnit>friendList=model.getAliveFriend(mine);
            if (friendList == null || friendList.Count <= 0)
            {
                return null;
            }
            // An Impact550AnimParam is used as the container here. Impact552AnimParam below has
            // the same one-shot play behaviour.
            Impact550AnimParam animParam=new Impact550AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            // A friend with equal attack also blocks the bonus, for example 1000 against 1000. A
            // unit alone in its friend list passes because the loop skips itself.
            bool isMineAttackMax=true;
            for (int i = 0; i < friendList.Count; ++i)
            {
                if (friendList[i] != mine)
                {
                    int mineAtk=BattleLogicUtils.getAtk(mine,true,true);
                    if (BattleLogicUtils.getAtk(friendList[i],true,true) >= mineAtk)
                    {
                        isMineAttackMax = false;
                        break;
                    }
                }
            }
            if (!isMineAttackMax)
            {
                return null;
            }

            // add power
            int addValue=(int)(mine.getMaxPower()*checkConf.rate[checkBuff.getLevel()-1]/100f);
            object param=ImpactSetPower.getInstance().Execute(mine,addValue,model,checkConf);
            if (param != null)
            {
                animParam.SameTimeShow.Add(param);
            }
            return animParam;
        }
        public static Impact552_AddPowerWhenSkillByAtk getInstance()
        {
            if (instance == null)
            {
                instance = new Impact552_AddPowerWhenSkillByAtk();
            }
            return instance;
        }
    }
    /// <summary>
    /// Starts SameTimeShow as a separate coroutine on the battle scene and returns immediately.
    /// </summary>
    public class Impact552AnimParam:BaseBattleImpactAnimParam{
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
