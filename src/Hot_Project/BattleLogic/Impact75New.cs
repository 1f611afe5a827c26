/*
 * Decides during battle logic whether a dead unit with talent skill 1000 comes back. Execute first
 * checks that the unit is dead and can be revived. It rolls the talent rate only while the ghost
 * count is below data1 and the round flag is unset. On success it restores the unit to 1 HP and
 * returns an Impact75NewAnimParam snapshot for the client; every other path returns null.
 * getInstance hands out one shared instance.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact75New : ImpactFuncInterface
    {
        /// <summary>
        /// Created lazily by getInstance. The class keeps no other state, so one instance serves
        /// every call.
        /// </summary>
        private static Impact75New instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit mine, BattleLogicModel model,
            out bool isSuccess)
        {
            // isSuccess starts false, so every early return reports failure.
            isSuccess = false;
            // 检查是否满足结算条件
            if (elementPCount > -1 || isProtect || mine.Hp > 0 || !BattleLogicUtils.isCanRevive(mine))
            {
                // Execute stops here when elementPCount is above -1, isProtect is set, the unit
                // still has HP, or BattleLogicUtils.isCanRevive rejects it.
                return null;
            }

            int talentSkillId = mine.getTalentsSkillId();
            if (talentSkillId != 1000)
            {
                return null;
            }

            ConfSkill talentConfSkill = ConfSkill.Get(talentSkillId);
            ConfImpact confImpact = ConfImpact.Get(talentConfSkill.impactFriend[0]);
            // The roll needs three things: a ghost count below data1, the round flag unset, and a
            // non-empty talentRate. The rate is indexed by talent level minus one, so level 1
            // reads talentRate[0].
            if (mine.getGhost() < confImpact.data1 && !mine.getTalent75RoundUse() && confImpact.talentRate.Length > 0)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.talentRate[mine.getTalentsSkillLv() - 1], model.rand, BattleRandomType.TALENT_HIT,
                    mine.getConfId(), mine.getPosition(), mine.isMonster(),
                    talentSkillId, mine.getTalentsSkillLv());
                // 表示这个技能已经触发过机制了，无论是否触发成功
                mine.setTalent75RoundUse(true);
            }

            if (isSuccess)
            {
                // A revive raises the ghost count by one and recovers exactly 1 HP. It then clears
                // both the dead flag and the dead-logic flag.
                mine.setGhost(mine.getGhost() + 1);
                mine.recoverNoMovie(1, RecoverType.RecoverSkill);
                mine.setDead(false);
                mine.SetDeadLogic(false);
                mine.deadGhost();
            }

            if (isSuccess)
            {
                return new Impact75NewAnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine),
                };
            }

            return null;
        }

        public static Impact75New getInstance()
        {
            if (instance == null)
            {
                instance = new Impact75New();
            }

            return instance;
        }
    }
}
