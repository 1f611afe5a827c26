/*
 * Captures a buff's state at one moment as a pooled copy made of plain fields. Allocate hands
 * construction to the shared snapshot pool, which either builds a new instance or reuses a
 * recycled one. Both paths end in InitData, which copies every field from the buff.
 */
namespace Hot_Project.BattleLogic
{
    public class BattleBuffSnapshot
    {
        public int id;
        public ConfImpact conf;
        public int remainRound;
        public int level;
        public int attackNum;
        public int attackedNum;
        public int leftCountNum;
        public BattleUnitPos startHumanSnap;
        public BattleUnitPos targetHumanSnap;
        public bool isEnemy { get; private set; }
        public int addNumber;
        public int addValue;
        public int runRound; // 记录已经持续了多少轮次
        public int skillId; // 技能id
        public int maxResistSkillRound;
        public int buffResistSkill; // buff阻止的技能id
        /// <summary>
        /// Counts constructor calls only, so instances that the pool reuses through InitData are
        /// not counted.
        /// </summary>
        public static int createdCount;
        public BattleBuff.ConvertData convertedData;
        public int matchItemCount;

        public ConfSkill randomSkill;
        public bool isProtectFromClear;
        /// <summary>
        /// A null buff yields null without touching the pool; otherwise the snapshot is also
        /// recorded in the pool's current round list and stays reserved until that list is
        /// recycled.
        /// </summary>
        public static BattleBuffSnapshot Allocate(BattleBuff buff)
        {
            if (buff == null)
            {
                return null;
            }

            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheBattleBuffSnapshot(buff);
        }
        private static BattleBuffSnapshot GetCacheBattleBuffSnapshot(BattleBuff buff)
        {
            return new BattleBuffSnapshot(buff);
        }


        public BattleBuffSnapshot(BattleBuff buff)
        {
            createdCount++;
            InitData(buff);
        }

        public void InitData(BattleBuff buff)
        {
            this.id = buff.UnitId;
            this.conf = buff.conf;
            // A buff flagged to clear immediately is recorded with zero remaining rounds whatever
            // its counter says, e.g. remainRound 3 with ClearImmediately set stores 0.
            this.remainRound = buff.ClearImmediately ? 0 : buff.remainRound;
            this.level = buff.level;
            this.attackNum = buff.attackNum;
            this.attackedNum = buff.attackedNum;
            this.leftCountNum = buff.leftCountNum;
            // Both unit references go through the pool as position records, which come back null
            // when the buff's unit is null.
            this.startHumanSnap = BattleUnitPos.Allocate(buff.startHuman);
            this.targetHumanSnap = BattleUnitPos.Allocate(buff.targetHuman);
            this.isEnemy = buff.isEnemy;
            this.addNumber = buff.AddNumber;
            this.addValue = buff.addValue;
            this.runRound = buff.runRound;
            this.skillId = buff.skillId;
            this.maxResistSkillRound = buff.maxResistSkillRound;
            this.buffResistSkill = buff.buffResistSkill;
            this.convertedData = buff.convertedData;
            this.matchItemCount = buff.matchItemCount;
            this.randomSkill = buff.randomSkill;
            this.isProtectFromClear = buff.IsProtectFromClear;
        }
    }
}
