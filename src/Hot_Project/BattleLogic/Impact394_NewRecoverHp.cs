/*
 * Heals the target by the amount getCureMax computes for a temporary buff made from the given
 * config and level, and returns ImpactRecover's animation result.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact394_NewRecoverHp : ImpactFuncInterface
    {
        private static Impact394_NewRecoverHp instance;

        public object Execute(AbstractBattleUnit target, ConfImpact confImpact, int level)
        {
            // This buff exists only as input to the cure calculation and is never attached to the
            // target.
            BattleBuff buff = new BattleBuff(confImpact, level);
            int cure = BattleLogicUtils.getCureMax(target, buff);
            return ImpactRecover.getInstance().Execute(target, cure, confImpact, true, false);
        }

        public static Impact394_NewRecoverHp getInstance()
        {
            if (instance == null)
            {
                instance = new Impact394_NewRecoverHp();
            }
            return instance;
        }
    }
}
