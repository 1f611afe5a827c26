/*
 * Fires a recovery skill on a living unit when a single hit exceeds a threshold set by its
 * type-414 buff. Execute compares currentHurt with data2 and casts skill data1 from the unit on
 * itself. It returns an Impact414AnimParam carrying the effect and the data3 millisecond delay;
 * null means nothing fired.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact414_HurtRecoverHp : ImpactFuncInterface
    {
        static Impact414_HurtRecoverHp instance = null;
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, bool isSpecialSkill, int currentHurt)
        {
            var buff = mine.getBuffWithType((int)ImpactType.Impact414_HurtRecoverHp, 0, false);
            Impact414AnimParam anim = null;
            if (mine.isDead() || mine.Hp <= 0)
            {
                return null;
            }
            if (buff != null && buff.getConf() != null)
            {
                // The comparison is strictly greater: with data2 = 1000, a 1500 hit triggers and a
                // 1000 hit does not. This method does not remove the buff, so each qualifying hit
                // casts again.
                if (currentHurt > buff.getConf().data2)
                {
                    var skillSn = buff.getConf().data1;
                    var skill = ConfSkill.Get(skillSn);
                    if (skill == null)
                    {
                        HotLog.Error("skill表中没有sn:{0},Impact414_HurtRecoverHp", skillSn);
                        return null;
                    }
                    var skillLevel = mine.getSkillLevel();
                    var skillBj = new BattleSkill(model, skill, mine, skillLevel, false);
                    // For monster casters the hero and enemy lists are swapped, so the skill's
                    // sides match the caster.
                    if (mine.isMonster())
                    {
                        skillBj.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skillBj.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skillBj.DoEffect(mine);
                    anim = new Impact414AnimParam();
                    anim.DelayRecoverTime = buff.getConf().data3;
                    anim.skillDoEffectAnimParam = skillBj.doEffectParam;
                }
            }
            return anim;            
        }
        public static Impact414_HurtRecoverHp getInstance()
        {
            if (instance == null)
            {
                instance = new Impact414_HurtRecoverHp();
            }

            return instance;
        }        
    }
}
