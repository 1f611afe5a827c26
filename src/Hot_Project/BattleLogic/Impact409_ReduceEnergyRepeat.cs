/*
 * Casts a skill on a target and keeps jumping to new targets while each hit target's energy stays
 * high. Execute resets the shared attackedList and calls LogicFun, which casts skill data1 from
 * mine on the target and records both the effect animation and the target. If the target is still
 * alive with Power of at least data2 percent of its max, LogicFun picks one not-yet-hit unit from
 * targetList and recurses. data3 becomes the millisecond stagger used when the chain is replayed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact409_ReduceEnergyRepeat : ImpactFuncInterface
    {
        static Impact409_ReduceEnergyRepeat instance = null;
        /// <summary>
        /// Units already hit in the current chain; it lives on the singleton and is only meaningful
        /// between the Clear in Execute and the end of that call.
        /// </summary>
        List<AbstractBattleUnit> attackedList = new List<AbstractBattleUnit>();

        private void LogicFun(List<AbstractBattleUnit> targetList, AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model, int level, Impact409AnimParam impact409AnimParam)
        {

            if (target == null)
            {
                return;
            }

            if (target.isDead() || target.Hp <= 0)
            {
                return;
            }
            
            var skillSn = confImpact.data1;
            var skillLevel = mine.getSkillLevel();
            var skillObj = new BattleSkill(model, ConfSkill.Get(skillSn), mine, skillLevel, false);
            // For monsters the side lists are swapped, so the skill targets the caster's
            // opponents.
            if (mine.isMonster())
            {
                skillObj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                skillObj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
            }
            skillObj.DoEffect(target);
            var doEffectParam = skillObj.doEffectParam;
            if (impact409AnimParam != null)
            {
                impact409AnimParam.BattleSkillDoEffectAnimParamList.Add(doEffectParam);
            }
           
            attackedList.Add(target);
            // Example: with max power 100 and data2 = 50, the chain continues only if the target
            // still has 50 or more power after the hit. A unit with zero max power never continues
            // it.
            if (target.Hp > 0 && target.getMaxPower() > 0 && target.Power >= (int)(target.getMaxPower() * confImpact.data2 / 100f))
            {
                List<AbstractBattleUnit> notAttackedList = new List<AbstractBattleUnit>();
                // Builds the candidates from targetList minus every unit already hit; the flag is
                // set when a match is found, and only unmatched units are kept.
                foreach (var enemy in targetList)
                {
                    bool notAttacked = false;
                    foreach (var attacked in attackedList)
                    {
                        if (enemy == attacked)
                        {
                            notAttacked = true;
                            break;
                        }
                    }

                    if (!notAttacked)
                    {
                        notAttackedList.Add(enemy);
                    }
                }
                
                if (notAttackedList.Count > 0)
                {
                    // Draws a single target from the candidates using the model's random source,
                    // so replays depend on that random state.
                    List<AbstractBattleUnit> enemyTargets = BattleLogicUtils.selectTargets(model, notAttackedList, null,
                        SelectTargetType.SELECT_TARGET_ONE, model.rand,
                        confImpact, null, mine, false,
                        target.getLevel());
                    if (enemyTargets != null && enemyTargets.Count > 0)
                    {
                        var aimTarget = enemyTargets[0];
                        if (aimTarget != null)
                        {
                            // The recursive call gets the shrunken candidate list, and the chosen
                            // unit joins attackedList on entry. Each step therefore leaves fewer
                            // candidates, and the chain ends once none remain.
                            LogicFun(notAttackedList, mine, aimTarget, confImpact, model, level, impact409AnimParam);
                        }
                    }
                }
            }
        }
        
        public object Execute(List<AbstractBattleUnit> targetList, AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model, int level)
        {
            if (target == null || confImpact == null)
            {
                return null;
            }
            if (target.isDead() || target.Hp <= 0)
            {
                return null;
            }
            attackedList.Clear();

            var anim = new Impact409AnimParam();
            anim.skillDelayTime = confImpact.data3;
            LogicFun(targetList, mine, target, confImpact, model, level, anim);

            return anim;
        }
        
        public static Impact409_ReduceEnergyRepeat getInstance()
        {
            if (instance == null)
            {
                instance = new Impact409_ReduceEnergyRepeat();
            }

            return instance;
        }            
    }
}
