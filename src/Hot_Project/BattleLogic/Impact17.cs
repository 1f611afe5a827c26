/*
 * Fires the follow-up skills of the FG buffs on a living target and gathers their animation
 * results. Each FG buff whose config has data1 equal to 1 and whose caster is known builds a
 * BattleSkill from the skill id in data2. That skill is cast by the caster at its own skill level,
 * aimed with the sides ordered by the caster's isMonster flag, and applied to the target.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 影响FG
    /// </summary>
    public class Impact17 : ImpactFuncInterface
    {
        private static Impact17 instance;

        /// <summary>
        /// Returns null for a missing, dead or zero-HP target, a missing model, or no FG buff;
        /// otherwise it returns an Impact17AnimParam, whose SameTimeShow can be empty when no buff
        /// qualified.
        /// </summary>
        public object ExecuteExpend1(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            List<BattleBuff> buffList = target.getBuffWithType(BATTLE_BUFF_TYPE.FG);
            if (buffList == null || buffList.Count <= 0)
            {
                return null;
            }

            Impact17AnimParam aniParam = new Impact17AnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            for (int i = 0; i < buffList.Count; i++)
            {
                BattleBuff temBuff = (BattleBuff)buffList[i];
                if (temBuff != null)
                {
                    AbstractBattleUnit startTarget = temBuff.getStartHuman();
                    if (startTarget != null)
                    {
                        ConfImpact impactConf = temBuff.getConf();
                        if (impactConf != null)
                        {
                            if (impactConf.data1 == 1)
                            {
                                ConfSkill fGSkill = ConfSkill.Get(impactConf.data2);
                                if (fGSkill != null)
                                {
                                    BattleSkill battleSkill = new BattleSkill(model, fGSkill, startTarget, startTarget.getSkillLevel(), false, 0);
                                    // A monster caster gets the hero list first and the enemy list
                                    // second with the flag true; other casters get the lists
                                    // swapped with false.
                                    if (startTarget.isMonster())
                                    {
                                        battleSkill.SetTarget(startTarget, model.getAllHeros(), model.getEnemies(), true);
                                    }
                                    else
                                    {
                                        battleSkill.SetTarget(startTarget, model.getEnemies(), model.getAllHeros(), false);
                                    }
                                    // doEffectParam is read right after DoEffect to pick up what
                                    // this cast produced.
                                    battleSkill.DoEffect(target);
                                    if (battleSkill.doEffectParam != null)
                                    {
                                        aniParam.SameTimeShow.Add(battleSkill.doEffectParam);
                                    }
                                }

                            }
                        }
                    }
                }
            }

            return aniParam;
        }

        public static Impact17 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact17();
            }
            return instance;
        }
    }
}
