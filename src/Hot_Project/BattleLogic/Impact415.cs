/*
 * Applies up to three configured skills from mine to a target, and also to its neighbours when the
 * target's relation equals data4. For each unit in the resulting list, skill data1 is cast on
 * living units. Then a pair of skills chosen by that unit's relation is cast: data5 and data6 when
 * it equals data4, otherwise data2 and data3. Each effect's animation goes into one of three lists
 * of an Impact415AnimParam, which replays them grouped by list.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact415 : ImpactFuncInterface
    {
        static Impact415 instance = null;
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact,
            List<AbstractBattleUnit> targetList)
        {
            
            if (target == null)
            {
                return null;
            }

            // Only a target whose relation differs from data4 must be alive to proceed; a matching
            // target goes on and may still spread to its neighbours.
            var isEnemy = confImpact.data4 == target.getRelation();
            if(!isEnemy)
            {
                if (target.isDead() || target.Hp <= 0)
                {
                    return null;
                }
            }
            
            
            var level = mine.getSkillLevel();
            var skillSn1 = confImpact.data1;

            var skillSn2 = confImpact.data2;
            
            var skillSn3 = confImpact.data3;

            var targetList2 = new List<AbstractBattleUnit>();
            targetList2.Add(target);
            if (isEnemy)
            {
                // getNearTarget(false) supplies the extra units; a null result leaves only the
                // original target.
                var nearTargetList = target.getNearTarget(false);
                if (nearTargetList != null)
                {
                    targetList2.AddRange(nearTargetList);
                }
            }
         
            var anim = new Impact415AnimParam();

            
            anim.hurtDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
            anim.reduceRecoverDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
            anim.reduceDefDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
            foreach (var target2 in targetList2)
            {
                // A missing skill sn simply skips that slot, so any of the three lists can be left
                // empty.
                var skill1 = ConfSkill.Get(skillSn1);
                if (skill1 != null)
                {
                    // Null, dead or zero-HP units get no damage skill.
                    if (target2 == null || target2.isDead() || target2.Hp <= 0)
                    {
                        continue;
                    }
                    var skillBj = new BattleSkill(model, skill1, mine, level, false);
                    // For monster casters the hero and enemy lists are swapped, so each skill's
                    // sides match the caster.
                    if (mine.isMonster())
                    {
                        skillBj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skillBj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skillBj.DoEffect(target2);
                    var doEffectParam = skillBj.doEffectParam;
                    anim.hurtDoEffectAnimParamList.Add(doEffectParam);
                }

                // Example: with data4 = 2, a unit with relation 2 gets skills data5 and data6, and
                // a unit with relation 1 gets data2 and data3. The choice is made per unit, so
                // neighbours of a matching target can receive a different pair.
                if (confImpact.data4 == target2.getRelation())
                {
                    skillSn2 = confImpact.data5;
                    skillSn3 = confImpact.data6;
                }
                else
                {
                    skillSn2 = confImpact.data2;
                    skillSn3 = confImpact.data3;
                }
                
                var skill2 = ConfSkill.Get(skillSn2);
                if (skill2 != null)
                {
                    var skillBj = new BattleSkill(model, skill2, mine, level, false);
                    if (mine.isMonster())
                    {
                        skillBj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skillBj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skillBj.DoEffect(target2);
                    var doEffectParam = skillBj.doEffectParam;
                    anim.reduceRecoverDoEffectAnimParamList.Add(doEffectParam);
                }
                
                var skill3 = ConfSkill.Get(skillSn3);
                if (skill3 != null)
                {
                    var skillBj = new BattleSkill(model, skill3, mine, level, false);
                    if (mine.isMonster())
                    {
                        skillBj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skillBj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skillBj.DoEffect(target2);
                    var doEffectParam = skillBj.doEffectParam;
                    anim.reduceDefDoEffectAnimParamList.Add(doEffectParam);
                }
            }
            return anim;            
        }
        public static Impact415 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact415();
            }

            return instance;
        }        
    }
}
