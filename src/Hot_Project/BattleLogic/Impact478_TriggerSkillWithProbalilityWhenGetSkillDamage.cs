/*
 * Gives unit t a chance to cast a skill of its own. t must be alive and hold the Impact478 resist
 * buff, the roll succeeds with chance data1, and data2 names the skill. The skill is built at the
 * buff's level with the buff's type passed to BattleSkill, its targets are set for t's side, and
 * it runs with no explicit target. Unlike Impact474 there is no per-round check, so every call can
 * roll, and any failed check returns null with nothing changed.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage : ImpactFuncInterface
    {
        private static Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model)
        {
            if (t == null || t.Hp <= 0 || t.isDead())
            {
                return null;
            }
            BattleBuff resistBuffWithType = t.GetResistBuffWithType((int)ImpactType.Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage);
            if (resistBuffWithType == null)
            {
                return null;
            }
            ConfImpact confImpact = resistBuffWithType.getConf();
            if (confImpact == null)
            {
                return null;
            }
            int data = confImpact.data1;
            // The roll draws from model.rand only after the buff and config checks pass. It comes
            // before the skill id is looked up, so an unknown id still uses up the draw.
            if (!BattleLogicUtils.isSuccess(model, data, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn))
            {
                return null;
            }
            ConfSkill confSkill = ConfSkill.Get(confImpact.data2);
            if (confSkill == null)
            {
                return null;
            }
            Impact478AnimParam mBattleImpact478AnimParam = new Impact478AnimParam();
            mBattleImpact478AnimParam.sameTimeShow = new AnimParam4SameTimeShow();
            BattleSkill battleSkill = new BattleSkill(model, confSkill, t, resistBuffWithType.level, false, 0, resistBuffWithType.getType());
            if (t.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(t, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(t, model.getEnemies(), model.getAllHeros(), false);
            }
            battleSkill.DoEffect(null);
            if (battleSkill.doEffectParam != null)
            {
                mBattleImpact478AnimParam.sameTimeShow.Add(battleSkill.doEffectParam);
            }
            return mBattleImpact478AnimParam;
        }

        public static Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage();
            }
            return instance;
        }
    }
}
