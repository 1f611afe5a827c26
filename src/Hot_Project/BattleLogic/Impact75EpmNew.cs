
/*
 * Revives the dead unit mine through an equipment talent of type TALENT_106, with two limits on
 * how often it fires. Each revive adds one to mine's ghost count, and the roll is allowed only
 * while that count is below the impact's data1. The roll is also allowed only while the unit's
 * Talent75RoundUse flag is unset. Execute sets that flag after every roll, whether the roll
 * succeeds or fails, so it permits at most one attempt until something else clears the flag. On
 * success the unit is recovered, its dead flags are cleared, deadGhost is called, and an animation
 * parameter object holding mine's snapshot is returned.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact75EpmNew : ImpactFuncInterface
    {
        private static Impact75EpmNew instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            if (elementPCount > -1 || isProtect || mine.Hp > 0 || !BattleLogicUtils.isCanRevive(mine))
            {
                return null;
            }
            // Only an equipment impact of type TALENT_106 goes on to the roll; any other unit
            // returns here without a revive.
            ConfImpact equipmentImpact = mine.getEquipmentSkillTalentImpact();
            if (equipmentImpact == null || equipmentImpact.type !=(int)ImpactType.TALENT_106)
            {
                return false;
            }
            int talentId = mine.getEquipmentSkillTalentId();
            // With a data1 of 2, the roll is allowed at ghost counts 0 and 1. After two successful
            // revives the count reaches 2, and no further revive is possible.
            if (mine.getGhost() < equipmentImpact.data1 && !mine.getTalent75RoundUse() && equipmentImpact.talentRate.Length != 0)
            {
                int confId = mine.getConfId();
                int Position = mine.getPosition();
                bool isMonster = mine.isMonster();
                isSuccess = BattleLogicUtils.isSuccess(model, equipmentImpact.talentRate[0], model.rand
                    , BattleRandomType.EQUIPMENT_HIT, confId, Position, isMonster, talentId);
                // The flag is set right after the roll, so even a failed roll uses up the attempt.
                mine.setTalent75RoundUse(true);
                if (isSuccess && model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                    {
                        confId, Position, isMonster ? 1 : 2, talentId
                    }));
                }
            }
            if (isSuccess)
            {
                // The ghost count is raised only on success, before the unit is recovered and its
                // dead flags are cleared.
                mine.setGhost(mine.getGhost() + 1);
                mine.recoverNoMovie(1, RecoverType.RecoverSkill);
                mine.setDead(false);
                mine.SetDeadLogic(false);
                mine.deadGhost();
            }

            if (isSuccess)
            {
                return new Impact75EpmNewAnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine)
                };
            }
            return null;
        }

        public static Impact75EpmNew getInstance()
        {
            if (instance == null)
            {
                instance = new Impact75EpmNew();
            }
            return instance;
        }
    }
}
