/*
 * Logic side of talent 1008, checked on the defending unit t. Unless elementPCount or isProtect
 * blocks the hit, Execute rolls the rate of the talent's first friendly impact at t's talent
 * level. The outcome is reported through IsSuccess, and success also returns an Impact77AnimParam
 * snapshot of t.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 无畏（闪避伤害）
    /// heroTalent/2/avoidDamage
    /// </summary>
    public class Impact77 : ImpactFuncInterface
    {
        private static Impact77 instance;
        
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level,
            AbstractBattleUnit mine, BattleLogicModel model, out bool IsSuccess)
        {
            IsSuccess = false;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            // 是否有天赋
            if (t.getTalentsSkillId() != 1008)
            {
                return null;
            }

            // The talent log opens only after both early returns and is closed before the result
            // comes back.
            startTalentLog(model, t, 1008);

            var confSkill = ConfSkill.Get(t.getTalentsSkillId());
            var confImpactSelf = ConfImpact.Get(confSkill.impactFriend[0]);
            if (confImpactSelf.talentRate.Length > 0)
            {
                // The rate is indexed by t's talent level minus one, so level 1 reads
                // talentRate[0]. An empty talentRate leaves IsSuccess false.
                IsSuccess = BattleLogicUtils.isSuccess(model, confImpactSelf.talentRate[t.getTalentsSkillLv() - 1], model.rand, BattleRandomType.TALENT_HIT,
                    t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
            }

            endTalentLog(model, t, 1008);
            
            if (IsSuccess)
            {
                return new Impact77AnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t),
                };
            }

            return null;
        }
        
        public static Impact77 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact77();
            }

            return instance;
        }
    }
}
