/*
 * Equipment-skill form of the pierce talent. It acts only when the owner's equipment talent impact
 * has type TALENTS_Pierce_76. Execute writes detail log codes 22 and 23 around the check. LogicFun
 * rolls the impact's first talentRate when the incoming impact is null or a hurt type and the
 * target has a buff with buffGroup2 equal to 4. Success outputs data1 through GroupType and
 * returns an Impact76EpmAnimParam. Impact76Troop also calls HasDefBuff.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 装备技能  加速竞速,造成伤害
    /// </summary>
    public class Impact76Epm : ImpactFuncInterface
    {
        private static Impact76Epm instance;
        
        /// <summary>
        /// Walks the target's buffs in order and returns true at the first one whose config has
        /// buffGroup2 equal to 4. An empty list gives false.
        /// </summary>
        public bool HasDefBuff(AbstractBattleUnit t)
        {
            var buffList = t.getBuffs();
            for (var i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].getConf().buffGroup2 == 4)
                {
                    return true;
                }
            }
            return false;
        }
        
        
        /// <summary>
        /// Returns the equipment impact's data1 on a successful roll. It returns -1 when the impact
        /// is missing or of another type, the incoming impact is not a hurt type, talentRate is
        /// empty, the target lacks the buff, or the roll fails.
        /// </summary>
        private int LogicFun(AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine,
            BattleLogicModel model)
        {
            ConfImpact confImpact2 = mine.getEquipmentSkillTalentImpact();
            if (confImpact2 == null || confImpact2.type != (int)ImpactType.TALENTS_Pierce_76)
            {
                return -1;
            }

            var equipId = mine.getEquipmentSkillTalentId();
            bool result = false;
            // 必须是敌人的伤害impact
            if (confImpact == null || GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                // Reached when confImpact is null or its type is in IMPACT_HURT_LIST. Equipment
                // rates ignore level and always read index 0.
                if (confImpact2.talentRate.Length > 0 && HasDefBuff(t))
                {
                    result = BattleLogicUtils.isSuccess(model, confImpact2.talentRate[0], model.rand,
                        BattleRandomType.EQUIPMENT_HIT,
                        mine.getConfId(), mine.getPosition(), mine.isMonster(), equipId);
                }
            }

            if (result)
            {
                return confImpact2.data1;
            }

            return -1;
        }

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, BattleLogicModel model, out int GroupType)
        {
            GroupType = -1;
            ConfImpact confImpact2 = mine.getEquipmentSkillTalentImpact();
            
            
            // Only owners whose equipment talent is the pierce type get past this check, so log
            // codes 22 and 23 are written as a pair.
            if (confImpact2 != null && confImpact2.type == (int)ImpactType.TALENTS_Pierce_76)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(
                        22,
                        mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2,
                        mine.getEquipmentSkillTalentId()));
                }
            }
            else
            {
                return null;
            }

            // A blocked hit still gets both log entries but skips the roll, so GroupType stays -1.
            if (!(elementPCount > -1 || isProtect))
            {
                GroupType = LogicFun(t, confImpact, mine, model);
            }
            
            if (confImpact2 != null && confImpact2.type == (int)ImpactType.TALENTS_Pierce_76)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(
                        23,
                        mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2,
                        mine.getEquipmentSkillTalentId()));
                }
            }

            // The animation is returned only when LogicFun produced a value other than -1.
            if (GroupType != -1)
            {
                return new Impact76EpmAnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine),
                };
            }

            return null;
        }

        public static Impact76Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact76Epm();
            }

            return instance;
        }
    }
}
