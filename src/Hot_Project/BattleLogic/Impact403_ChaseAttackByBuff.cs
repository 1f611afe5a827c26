/*
 * Lets a shielded unit holding buff 403 cast skill data1 as a chase attack at the buff's level. It
 * stores data2 as the animation's skill delay and gives data3% of max power through
 * ImpactSetPower. A skill that has already chased cannot chase again.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact403_ChaseAttackByBuff : ImpactFuncInterface
    {
        private static Impact403_ChaseAttackByBuff instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, int curSkillChaseCount)
        {
            //一个技能连击两次就不生效
            if (curSkillChaseCount > 0)
            {
                // Any earlier chase blocks this one. The new skill's impact403ChaseCount is
                // increased below, so a non-zero count passed back in stops a further chase.
                return null;
            }
            if (mine == null)
            {
                return null;
            }
            // The unit must have shield HP above zero.
            if (mine.getShieldHp() <= 0)
            {
                return null;
            }
            BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact403_ChaseAttackByBuff, 0);
            if (buff == null)
            {
                return null;
            }
            ConfImpact confImpact = buff.getConf();
            Impact403AnimParam anim = new Impact403AnimParam();
            int skillId = confImpact.data1;
            BattleSkill skill = new BattleSkill(model, ConfSkill.Get(skillId), mine, buff.getLevel(), false);
            if (mine.isMonster())
            {
                skill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                skill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), false);
            }
            skill.impact403ChaseCount++;
            // No target unit is passed, so targeting comes from the SetTarget call above.
            skill.DoEffect(null);
            anim.doEffectParam = skill.doEffectParam;
            anim.skillDelayTime = confImpact.data2;
            // Example: data3 = 30 and max power 1000 give 300, computed in int before dividing.
            int addPower = (int)(confImpact.data3 * mine.getMaxPower() / 100.0f);
            object impact545Param = ImpactSetPower.getInstance().Execute(mine, addPower, model, confImpact);
            if (impact545Param != null)
            {
                anim.sameTimeShow.Add(impact545Param);
            }
            return anim;
        }

        public static Impact403_ChaseAttackByBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact403_ChaseAttackByBuff();
            }
            return instance;
        }
    }

}
