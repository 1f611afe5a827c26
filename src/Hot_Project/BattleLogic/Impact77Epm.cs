/*
 * Equipment-skill form of the dodge check, evaluated on the defending unit t. It acts only when
 * t's equipment talent impact has type TALENTS_Evade_77. Execute writes log codes 22 and 23 around
 * the check, and LogicFun rolls the impact's first talentRate under EQUIPMENT_HIT. The outcome
 * comes back through result, and success also returns an Impact77EpmAnimParam snapshot of t.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 无畏（闪避伤害）
    /// heroTalent/2/avoidDamage
    /// </summary>
    public class Impact77Epm : ImpactFuncInterface
    {
        private static Impact77Epm instance;
        
        /// <summary>
        /// Reads and checks the equipment impact again, so it does not depend on Execute's check. A
        /// missing impact, a wrong type, an empty talentRate or a failed roll all give false.
        /// </summary>
        private bool LogicFun(AbstractBattleUnit t, BattleLogicModel model)
        {
            ConfImpact confImpact = t.getEquipmentSkillTalentImpact();
            if (confImpact == null || confImpact.type != (int)ImpactType.TALENTS_Evade_77)
            {
                return false;
            }

            var equipId = t.getEquipmentSkillTalentId();
            bool result = false;
            if (confImpact.talentRate.Length > 0)
            {
                // Equipment rates are not level-based, so index 0 is always used.
                result = BattleLogicUtils.isSuccess(model, confImpact.talentRate[0], model.rand,
                    BattleRandomType.EQUIPMENT_HIT,
                    t.getConfId(), t.getPosition(), t.isMonster(), equipId);
            }

            return result;
        }

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, BattleLogicModel model,
            out bool result)
        {
            result = false;
            // A missing or differently typed equipment impact makes Execute return null before any
            // log entry is written.
            ConfImpact confImpact = t.getEquipmentSkillTalentImpact();
            if (confImpact != null && confImpact.type == (int)ImpactType.TALENTS_Evade_77)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(
                        22,
                        t.getConfId(), t.getPosition(), t.isMonster() ? 1 : 2,
                        t.getEquipmentSkillTalentId()));
                }
            }
            else
            {
                return null;
            }

            // A blocked hit still gets both log entries, but result stays false.
            if (!(elementPCount > -1 || isProtect))
            {
                result = LogicFun(t, model);
            }
            
            if (confImpact != null && confImpact.type == (int)ImpactType.TALENTS_Evade_77)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(
                        23,
                        t.getConfId(), t.getPosition(), t.isMonster() ? 1 : 2,
                        t.getEquipmentSkillTalentId()));
                }
            }

            if (result)
            {
                return new Impact77EpmAnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t),
                };
            }

            return null;
        }
        
        public static Impact77Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact77Epm();
            }

            return instance;
        }
    }
}
