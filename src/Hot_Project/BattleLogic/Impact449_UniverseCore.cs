/*
 * Adds damage that a unit actually took to the counter kept in attackedNum of its impact 449
 * resist buff. The counter is capped at data1 of that buff's config.
 * Impact450_UniverseCoreExtraSkillTrigger later reads the counter as a percentage of data1.
 * Whenever the counter changes, an Impact449AnimParam is returned so the client can show the new
 * value.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神214   累计受到的实际伤害，记录到魔神核心的结算值中
    /// </summary>
    public class Impact449_UniverseCore : ImpactFuncInterface
    {
        private static Impact449_UniverseCore instance;

        /// <param name="damageValue">本次受到的实际伤害</param>
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, int damageValue)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            // Zero or negative damage leaves the counter unchanged and produces no animation.
            if (damageValue <= 0)
            {
                return null;
            }
            BattleBuff hBuffs = mine.GetResistBuffWithType((int)ImpactType.Impact449_UniverseCore);
            if (hBuffs == null)
            {
                return null;
            }
            ConfImpact confImpact = hBuffs.conf;
            if (confImpact == null)
                return null;
            // data1 is the target total; a value of zero turns tracking off.
            int targetDamageValue = confImpact.data1;
            if (targetDamageValue == 0)
            {
                return null;
            }
            int getNum = hBuffs.attackedNum;
            // Once the counter is full, further damage is ignored and no animation is produced.
            if (getNum >= targetDamageValue)
            {
                return null;
            }
            // For example, with data1 1000, counter 900 and damage 300, the counter becomes 1000,
            // not 1200.
            if (getNum + damageValue > targetDamageValue)
            {
                hBuffs.attackedNum = targetDamageValue;
            }
            else
            {
                hBuffs.attackedNum += damageValue;
            }

            AnimParam4ResistBuffs animParam = new AnimParam4ResistBuffs();
            // The snapshot is taken after the counter update, so it holds the new value.
            animParam.Allocate(mine);

            return new Impact449AnimParam()
            {
                ConfImpact = confImpact,
                RecordHurtParam = animParam
            };
        }


        public static Impact449_UniverseCore getInstance()
        {
            if (instance == null)
            {
                instance = new Impact449_UniverseCore();
            }
            return instance;
        }
    }
}
