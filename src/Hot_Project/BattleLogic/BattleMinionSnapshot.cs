/*
 * Pooled copy of a minion's id, health values, round counters and count, filled by InitData
 * whether the pool constructs a new snapshot or reuses a recycled one.
 */
namespace Hot_Project.BattleLogic
{
    public class BattleMinionSnapshot
    {
        public int id;
        public int hp;
        public int maxHp;
        public int remainRound;
        public int passRound;
        public int countNum;
        /// <summary>
        /// Returns null for a null minion; otherwise the pool supplies the snapshot and records it
        /// in the current round list.
        /// </summary>
        public static BattleMinionSnapshot Allocate(BattleMinion minion)
        {
            if (minion == null)
            {
                return null;
            }

            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheMinionSnapshot(minion);
        }

        /// <summary>
        /// Zeroes every field; InitData overwrites the same six fields, so reuse does not depend on
        /// this.
        /// </summary>
        public void ClearData()
        {
            id = 0;
            hp = 0;
            maxHp = 0;
            remainRound = 0;
            passRound = 0;
            countNum = 0;
        }

        public static void Dispose()
        {
        }

        public BattleMinionSnapshot(BattleMinion minion)
        {
            InitData(minion);
        }

        public void InitData(BattleMinion minion)
        {
            this.id = minion.id;
            this.hp = minion.Hp;
            this.maxHp = minion.getMaxHp();
            this.remainRound = minion.GetRound();
            this.passRound = minion.getPassRound();
            this.countNum = minion.getCountNum();
        }

    }
}
