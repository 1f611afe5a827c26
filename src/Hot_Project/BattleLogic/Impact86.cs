/*
 * Revives a dead unit that carries a revive buff. Execute requires HP of zero or below, a revive
 * buff with a config, and a unit that can be revived. It then restores a percentage of max HP,
 * clears the dead flags and returns an Impact86AnimParam carrying the buff's impact config.
 * IsSuccess is true only on this path.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 天赋95复活
    /// </summary>
    public class Impact86 : ImpactFuncInterface
    {
        private static Impact86 instance;
        
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, out bool IsSuccess)
        {
            IsSuccess = false;
            //复活
            if (mine.Hp > 0)
            {
                return null;
            }

            BattleBuff battleReviveBuff = BattleLogicUtils.hasReviveBuff(mine);
            if (battleReviveBuff == null)
            {
                return null;
            }

            ConfImpact refreshConfImpact = battleReviveBuff.getConf();
            if (refreshConfImpact == null)
            {
                return null;
            }

            if (!BattleLogicUtils.isCanRevive(mine))
            {
                return null;
            }

            // BattleUnitDead(false) runs before the HP is restored. Log code 16 follows when
            // logging is on.
            mine.BattleUnitDead(false);
            
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(
                    16, mine.getConfId(), mine.getPosition(),
                    mine.isMonster() ? 1 : 2));
            }
            
            // The percentage is rate at the buff's level minus one. For example, 5000 max HP with
            // rate 30 gives (int)(5000 * 30 / 100f) = 1500 HP.
            int addHp =
                (int) (mine.getMaxHp() * battleReviveBuff.getConf().rate[battleReviveBuff.getLevel() - 1] / 100f);
            mine.recoverNoMovie(addHp, RecoverType.RecoverSkill);
            mine.setDead(false);
            mine.SetDeadLogic(false);
            mine.deadGhost();
            IsSuccess = true;

            return new Impact86AnimParam()
            {
                ConfImpact = refreshConfImpact,
                Mine = BattleUnitSnapshot.Allocate(mine),
            };
        }
        
        public static Impact86 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact86();
            }
            return instance;
        }
    }
}
