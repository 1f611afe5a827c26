/*
 * When a living unit carries an Impact368 buff, casts the skill whose id is the buff's data2, from
 * that unit and at the buff's level. Returns the skill's effect record for animation. The hero and
 * enemy lists reach SetTarget in swapped order depending on whether the unit is a monster, so they
 * are arranged relative to the caster's side.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact368_HurtByPosChange : ImpactFuncInterface
    {
        private static Impact368_HurtByPosChange instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model)
        {
            if (t == null || t.Hp <= 0)
            {
                //死人了就不触发了
                return null;
            }

            BattleBuff battleBuff = t.getBuffWithType((int)ImpactType.Impact368_HurtByPosChange, 0);
            if (battleBuff == null)
            {
                return null;
            }

            // A data2 with no matching skill config yields null and nothing is cast.
            ConfSkill confSkill = ConfSkill.Get(battleBuff.getConf().data2);
            if (confSkill == null)
            {
                return null;
            }
            BattleSkill battleSkill = new BattleSkill(model, confSkill, t, battleBuff.getLevel(), false, 0, 0);
            if (t.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(t, model.getAllHeros(), model.getEnemies(), t.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(t, model.getEnemies(), model.getAllHeros(), t.isMonster());
            }

            // doEffectParam is read only after DoEffect has run, which fills the record returned.
            battleSkill.DoEffect(null);
            return battleSkill.doEffectParam;
        }
        
        public static Impact368_HurtByPosChange getInstance()
        {
            if (instance == null)
            {
                instance = new Impact368_HurtByPosChange();
            }
            return instance;
        }
    }
}
