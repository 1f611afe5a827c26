/*
 * Battle-logic handler that adds power to the unit that started the given buff. The amount comes
 * from data1 of that unit's own resist buff of impact type 446 and is applied through
 * ImpactSetPower. Its result, an animation parameter or null, is returned for the caller to play.
 * getInstance serves one shared instance.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神211   被敌人击杀后，提升共鸣技充能值（共鸣技充能速度）
    /// </summary>
    public class Impact446_DaftnessKillAddPower : ImpactFuncInterface
    {
        private static Impact446_DaftnessKillAddPower instance;

        public object Execute(BattleBuff impact445Buff, BattleLogicModel model)
        {
            if (impact445Buff == null)
                return null;
            // The power goes to startHuman, not to the holder of the passed buff; a missing or
            // dead starter yields null.
            AbstractBattleUnit target = impact445Buff.startHuman;
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            var hBuffs = target.GetResistBuffWithType((int)ImpactType.Impact446_DaftnessKillAddPower);
            if (hBuffs == null)
            {
                return null;
            }
            var confImpact = hBuffs.conf;
            if (confImpact == null)
                return null;
            // data1 is cast to int and used directly as the power amount, with no percentage
            // applied.
            object value = confImpact.data1;
            return ImpactSetPower.getInstance().Execute(target, (int)value, model, confImpact);
        }

        public static Impact446_DaftnessKillAddPower getInstance()
        {
            if (instance == null)
            {
                instance = new Impact446_DaftnessKillAddPower();
            }
            return instance;
        }
    }
}
