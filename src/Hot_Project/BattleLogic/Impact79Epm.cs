/*
 * Equipment-skill form of the talent in Impact79. It acts only when mine's equipment talent impact
 * has type TALENTS_Delay_79. Execute writes log codes 22 and 23 around the work, and if the hit is
 * not blocked, LogicFun casts the equipment skill at level 1 on t. A non-null effect animation
 * from that cast is wrapped with snapshots of t and mine in an Impact79EpmAnimParam; otherwise
 * null is returned.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 毁灭（术士）
    /// heroTalent/2/warlock
    /// </summary>
    public class Impact79Epm : ImpactFuncInterface
    {
        private static Impact79Epm instance;

        /// <summary>
        /// Returns the BattleSkill's doEffectParam, or null when the equipment impact is missing or
        /// of another type. Because the return type is object, Execute casts the result back before
        /// using it.
        /// </summary>
        private object LogicFun(AbstractBattleUnit t, AbstractBattleUnit mine, BattleLogicModel model)
        {
            ConfImpact confImpact = mine.getEquipmentSkillTalentImpact();
            if (confImpact == null || confImpact.type != (int)ImpactType.TALENTS_Delay_79)
            {
                return null;
            }
                
            BattleSkillDoEffectAnimParam skillDoEffectParam;
            var equipId = mine.getEquipmentSkillTalentId();
            // 天赋技能特殊，这是天赋技能结算，不用读取lv
            var confSkill = ConfSkill.Get(equipId);
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, 1, false, 0, 0);
            // Side swap as in Impact79: a monster passes the hero list first, a hero passes the
            // enemy list first.
            if (mine.isMonster())
            {
                battleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }

            battleSkill.DoEffect(t);
            skillDoEffectParam = battleSkill.doEffectParam;
            return skillDoEffectParam;
        }

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // Stays null unless the cast produced an effect animation.
            Impact79EpmAnimParam retParam = null;
            ConfImpact confImpact2 = mine.getEquipmentSkillTalentImpact();
            if (confImpact2 != null && confImpact2.type == (int)ImpactType.TALENTS_Delay_79)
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

            // A blocked hit still gets both log entries but no skill cast, so null is returned.
            if (!(elementPCount > -1 || isProtect))
            {
                var back = LogicFun(t, mine, model) as BattleSkillDoEffectAnimParam;
                if (back != null)
                {
                    retParam = new Impact79EpmAnimParam()
                    {
                        skillDoEffect = back,
                        t = BattleUnitSnapshot.Allocate(t),
                        Mine = BattleUnitSnapshot.Allocate(mine),
                    };
                }
            }

            if (confImpact2 != null && confImpact2.type == (int)ImpactType.TALENTS_Delay_79)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(
                        23,
                        mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2,
                        mine.getEquipmentSkillTalentId()));
                }
            }

            return retParam;
        }

        public static Impact79Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact79Epm();
            }

            return instance;
        }
    }
}
