/*
 * Pooled copy of an observer's id, health, horizontal grid coordinate, power-reduction counter and
 * difficulty config, filled by InitData whether the pool builds a new instance or reuses one.
 */
namespace Hot_Project.BattleLogic
{
    public class BattleObserverSnapshot
    {
        public int id;
        public int hp;
        public int gridX;
        public int reducePowerRemain;
        public HotConfTitanDifficulties conf;
        /// <summary>
        /// Returns null for a null observer, otherwise a pool-managed snapshot recorded in the
        /// current round list.
        /// </summary>
        public static BattleObserverSnapshot Allocate(BattleObserver observer)
        {
            if (observer == null)
            {
                return null;
            }

            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheBattleObserverSnapshot(observer);
        }

        /// <summary>
        /// Clears all five fields and drops the config reference; InitData rewrites each of them.
        /// </summary>
        public void ClearData()
        {
            id = 0;
            hp = 0;
            gridX = 0;
            conf = null;
            reducePowerRemain = 0;
        }

        public static void Dispose()
        {
        }

        public BattleObserverSnapshot(BattleObserver observer)
        {
            InitData(observer);
        }

        public void InitData(BattleObserver observer)
        {
            this.id = observer.id;
            this.hp = observer.Hp;
            this.gridX = observer.GridX;
            this.conf = observer.Config;
            this.reducePowerRemain = observer.ReducePowerRemain;
        }

    }
}
