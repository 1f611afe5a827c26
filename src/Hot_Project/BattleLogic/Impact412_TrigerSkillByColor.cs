/*
 * Consumes a type-412 buff on a living unit to cast a follow-up skill chosen by the unit's family
 * or relation. Execute picks the skill sn from the buff conf and removes the buff. It then
 * snapshots the buff display, casts the skill from the unit with no explicit target, and returns
 * both animations in an Impact412AnimParam.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact412_TrigerSkillByColor : ImpactFuncInterface
    {
        static Impact412_TrigerSkillByColor instance = null;
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, bool isSpecialSkill)
        {
            if (mine == null)
            {
                return null;
            }

            if (mine.Hp <= 0)
            {
                return null;
            }

            Impact412AnimParam anim = null;
            var buff = mine.getBuffWithType((int)ImpactType.Impact412_TrigerSkillByColor, 0, false);
            if (buff != null && buff.getConf() != null)
            {
                var skillSn = 0;
                // Units in DRAGON_FAMILY_LIST use data4, even when isSpecialSkill is false.
                if (GameConstants.DRAGON_FAMILY_LIST.Contains(mine.getConfId()))
                {
                    skillSn = buff.getConf().data4;
                }
                else if (isSpecialSkill)
                {
                    // For other units the buff fires only on a special skill: a relation equal to
                    // data1 selects data2, and any other relation selects data3.
                    if (mine.getRelation() == buff.getConf().data1)
                    {
                        skillSn = buff.getConf().data2;
                    }
                    else
                    {
                        skillSn = buff.getConf().data3;
                    }
                }
                
                // A zero sn, such as a non-special skill on a non-dragon unit, returns null and
                // leaves the buff in place for a later call.
                if (skillSn == 0)
                {
                    return null;
                }

                var skill = ConfSkill.Get(skillSn);
                if (skill == null)
                {
                    HotLog.Error("skill表中没有sn:{0},Impact412_TrigerSkillByColor", skillSn);
                    return null;
                }
                
                // The buff is cleared before the skill is cast, so one buff triggers at most one
                // skill, and the buff snapshot taken next already reflects its removal.
                mine.clearBuffWithType((int)ImpactType.Impact412_TrigerSkillByColor);
                anim = new Impact412AnimParam();
                anim.ClearBuffAnimParam = new AnimParam4Buffs();
                anim.ClearBuffAnimParam.Allocate(mine, false);
                var skillLevel = mine.getSkillLevel();
                var skillBj = new BattleSkill(model, skill, mine, skillLevel, false);
                if (mine.isMonster())
                {
                    skillBj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                }
                else
                {
                    skillBj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                }
                
                // A null target leaves the choice of target to the skill itself.
                skillBj.DoEffect(null);
                anim.SkillDoEffectAnimParam = skillBj.doEffectParam;
            }
            return anim;
        }
        
        public static Impact412_TrigerSkillByColor getInstance()
        {
            if (instance == null)
            {
                instance = new Impact412_TrigerSkillByColor();
            }

            return instance;
        }     
    }
}
