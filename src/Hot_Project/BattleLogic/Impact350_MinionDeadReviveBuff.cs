/*
 * Heals mine and raises its power by percentages of its maximums, both applied at once. It returns
 * an Impact350AnimParam holding the snapshots and animation params for the replay.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 召唤复活天赋
    /// </summary>
    public class Impact350_MinionDeadReviveBuff : ImpactFuncInterface
    {
        private static Impact350_MinionDeadReviveBuff instance;

        public object Execute(AbstractBattleUnit mine, ConfImpact confImpact)
        {
            // Both use integer math: max HP 800 with data1 25 restores 200, and max power 100 with
            // data2 30 adds 30.
            int recoverNumber = mine.getMaxHp() * confImpact.data1 / 100;
            int addPower = mine.getMaxPower() * confImpact.data2 / 100;
            var result = new Impact350AnimParam();

            int recover = 0;
            // A unit that cannot recover HP gets 0, and Recover is still called with that amount.
            if (mine.isCanRecoverHp())
            {
                recover = recoverNumber;
            }
            mine.Recover(recover, RecoverType.RecoverSkill);
            result.recoverDataAnimParam = new RecoverDataAnimParam
            {
                recover = recover,
                confImpact = confImpact,
                target = BattleUnitSnapshot.Allocate(mine),
                BattleUnitRecoverAnimParam = mine.MBattleUnitRecoverAnimParam
            };
            mine.AddPower(addPower);
            result.addPowerDataAnimParam = new AddPowerDataAnimParam
            {
                power = addPower,
                confImpact = confImpact,
                target = BattleUnitSnapshot.Allocate(mine),
                BattleUnitAddPowerAnimParam = mine.MBattleUnitAddPowerAnimParam
            };
            
            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact350_MinionDeadReviveBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact350_MinionDeadReviveBuff();
            }

            return instance;
        }
    }
}
