/*
 * Lets each living human unit on the opposing side of the given unit cast its own skill once per
 * round when it carries a type-413 resist buff. Execute picks the side and creates the animation
 * holder with its list, then calls LogicFun for each unit. LogicFun checks the buff and the round,
 * marks the round as used, casts skill data1 with that unit as both caster and target, and stores
 * the effect animation.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact413_AddDemonMinionRecoverHp : ImpactFuncInterface
    {
        static Impact413_AddDemonMinionRecoverHp instance = null;

        private void LogicFun(AbstractBattleUnit target, BattleLogicModel model, Impact413AnimParam impact413AnimParam)
        {
            var resultBuff = target.GetResistBuff(413);
            if (resultBuff == null)
            {
                return;
            }

            // passedRound is set right after this check, so a second call in the same round skips
            // the unit.
            if (!resultBuff.canTakeEffectThisRound(model))
            {
                return;
            }

            resultBuff.passedRound = model.roundTimes;
            var skillSn = resultBuff.getConf().data1;
            var skill = ConfSkill.Get(skillSn);
            if (skill == null)
            {
                HotLog.Error("skill表中没有sn:{0},Impact413_AddDemonMinionRecoverHp", skillSn);
                return;
            }

            var skillLevel = target.getSkillLevel();
            var skillBj = new BattleSkill(model, skill, target, skillLevel, false);
            if (target.isMonster())
            {
                // For monsters the hero and enemy lists are swapped, so the skill's sides are seen
                // from the caster.
                skillBj.SetTarget(target, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                skillBj.SetTarget(target, model.getEnemies(), model.getAllHeros(), false);
            }
            
            skillBj.DoEffect(target);
            var doEffectParam = skillBj.doEffectParam;
            if (impact413AnimParam != null)
            {
                impact413AnimParam.SkillDoEffectAnimParams.Add(doEffectParam);
            }
        }
        
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (mine == null)
            {
                return null;
            }

            if (mine.Hp <= 0)
            {
                return null;
            }

            Impact413AnimParam anim = null;
            var targets = new List<AbstractBattleUnit>();
            // An enemy-side unit triggers the heroes' buffs, and any other unit triggers the
            // enemies' buffs; each list holds only living human units.
            if (mine.isEnemy())
            {
                targets = model.getAliveHerosHuman();
            }
            else
            {
                targets = model.getAliveEnemiesHuman();
            }

            // The animation is returned even when no unit fires, with an empty list.
            anim = new Impact413AnimParam();
            anim.SkillDoEffectAnimParams = new List<BattleSkillDoEffectAnimParam>();
            foreach (var target in targets)
            {
                LogicFun(target, model, anim); 
            }
            return anim;
        }
        
        public static Impact413_AddDemonMinionRecoverHp getInstance()
        {
            if (instance == null)
            {
                instance = new Impact413_AddDemonMinionRecoverHp();
            }
            return instance;
        }  
    }
}
