/*
 * Casts one of two skills from mine at target, chosen by mine's place in its team: data2 when
 * BattleLogicUtils reports the middle position, data1 otherwise. A dead or missing caster or an
 * unknown skill id gives null. Otherwise the skill is resolved at once, and its effect param, when
 * present, goes into the returned Impact476AnimParam.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact476_TriggerSkillByPosition : ImpactFuncInterface
    {
        private static Impact476_TriggerSkillByPosition instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact impact476Conf, BattleLogicModel model, int level)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            ConfSkill confSkill = ConfSkill.Get(BattleLogicUtils.IsUnitAtTeamMidPosition(mine, model) ? impact476Conf.data2 : impact476Conf.data1);
            if (confSkill == null)
            {
                return null;
            }
            Impact476AnimParam mBattleImpact476AnimParam = new Impact476AnimParam();
            mBattleImpact476AnimParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, level, false, 0, 0);
            // The generic arguments and the hero and enemy lists are swapped by side, so the same
            // call sets targets for either camp.
            if (mine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            battleSkill.DoEffect(target);
            if (battleSkill.doEffectParam != null)
            {
                mBattleImpact476AnimParam.SameTimeShowAnimParam.Add(battleSkill.doEffectParam);
            }
            return mBattleImpact476AnimParam;
        }

        public static Impact476_TriggerSkillByPosition getInstance()
        {
            if (instance == null)
            {
                instance = new Impact476_TriggerSkillByPosition();
            }
            return instance;
        }
    }
}
