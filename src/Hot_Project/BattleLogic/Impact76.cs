/*
 * Logic side of talent 1007. When elementPCount and isProtect do not block the hit and mine has
 * this talent, Execute rolls the talent skill's first enemy impact at mine's talent level. On
 * success it outputs that impact's data1 through MyImpactData and returns an Impact76AnimParam.
 * The talent log brackets the roll.
 */
namespace Hot_Project.BattleLogic
{
    /**
     * 英雄天赋加速竞速
     * heroTalent/2/birdBase
     */
    public class Impact76 : ImpactFuncInterface
    {
        private static Impact76 instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, BattleLogicModel model, out int MyImpactData)
        {
            var talentSkillId = mine.getTalentsSkillId();
            // MyImpactData stays -1 on every early return and on a failed roll, so callers can
            // compare against -1.
            MyImpactData = -1;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            // 是否有天赋
            if (talentSkillId != 1007)
            {
                return null;
            }

            // The talent log opens only after both early returns. It is paired with the
            // endTalentLog call below.
            startTalentLog(model, mine, 1007);
            bool result = false;

            var confSkill = ConfSkill.Get(talentSkillId);
            var confImpactSelf = ConfImpact.Get(confSkill.impactEnemy[0]);
            if (confImpactSelf.talentRate.Length > 0)
            {
                // talentRate is indexed by mine's talent level minus one, so level 3 reads
                // talentRate[2]. An empty talentRate leaves result false.
                result = BattleLogicUtils.isSuccess(model, confImpactSelf.talentRate[mine.getTalentsSkillLv() - 1], model.rand, BattleRandomType.TALENT_HIT,
                    t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
            }

            if (result)
            {
                MyImpactData = confImpactSelf.data1;
            }

            endTalentLog(model, mine, 1007);

            if (result)
            {
                return new Impact76AnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine),
                };
            }

            return null;
        }

        public static Impact76 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact76();
            }

            return instance;
        }
    }
}
