/*
 * Logic for talent 1009. When the attacker mine is alive, the hit is not blocked and mine has this
 * talent, the success chance grows with the number of good buffs on target t. On success the
 * impact's rate at mine's talent level is output through CurTalent and an Impact78AnimParam is
 * returned. Every path closes the talent log opened at the start.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 清高（魔法大师）
    /// heroTalent/2/magicMaster
    /// </summary>
    public class Impact78 : ImpactFuncInterface
    {
        private static Impact78 instance;
        
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, BattleLogicModel model, out int CurTalent)
        {
            // CurTalent stays -1 on every early return and on a failed roll.
            CurTalent = -1;
            startTalentLog(model, mine, 1009);

            // This check runs before the talent id check, so a dead or zero-HP unit never rolls.
            if (mine.isDead() || mine.Hp == 0)
            {
                endTalentLog(model, mine, 1009);
                return null;
            }

            if (elementPCount > -1 || isProtect)
            {
                endTalentLog(model, mine, 1009);
                return null;
            }

            // 是否有天赋
            if (mine.getTalentsSkillId() != 1009)
            {
                endTalentLog(model, mine, 1009);
                return null;
            }

            int t_buff_count = t.getGoodBuffCount();
            // With no good buffs the scaled chance would be zero, so the method returns early.
            if (t_buff_count == 0)
            {
                endTalentLog(model, mine, 1009);
                return null;
            }

            bool result = false;

            var confSkill = ConfSkill.Get(mine.getTalentsSkillId());
            var confImpactSelf = ConfImpact.Get(confSkill.impactEnemy[0]);
            if (confImpactSelf.talentRate.Length > 0)
            {
                // The chance passed to isSuccess is talentRate[level - 1] times the good buff
                // count. For example, a rate of 10 with 3 good buffs passes 30.
                result = BattleLogicUtils.isSuccess(model, confImpactSelf.talentRate[mine.getTalentsSkillLv() - 1] * t_buff_count, model.rand, BattleRandomType.TALENT_HIT,
                    t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
            }

            if (result)
            {
                // CurTalent reads rate, not talentRate, at the same level index.
                CurTalent = confImpactSelf.rate[mine.getTalentsSkillLv() - 1];
            }

            endTalentLog(model, mine, 1009);

            if (result)
            {
                return new Impact78AnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine),
                };
            }
            return null;
        }
        
        public static Impact78 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact78();
            }

            return instance;
        }
    }
}
