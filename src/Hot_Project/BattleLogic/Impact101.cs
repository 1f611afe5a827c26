/*
 * Decides whether a unit's equipment resist skill blocks an incoming impact. Execute skips the
 * check when an element count, protection or a reflect buff applies. Otherwise LogicFunNew rolls
 * the equipment skill's talent rate and compares bit groups. A true result goes out through Result
 * together with a resist animation parameter.
 */
namespace Hot_Project.BattleLogic
{
    using System;
    using UnityEngine;

    public class Impact101 : ImpactFuncInterface
    {
        private static Impact101 _instance;

        /// <summary>
        /// Returns true only when all of these hold: the unit has an equipment resist skill, its
        /// first friend impact is RESIST_SKILL3, the roll hits, every bit of confImpact.resistGroup
        /// is set in impact.data1, and impact.buffGroup2 is zero or not fully covered by
        /// talentsPassType. Example: resistGroup 0b0110 with data1 0b1110 passes; with data1 0b0100
        /// it fails.
        /// </summary>
        private bool LogicFunNew(int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact,
            BattleLogicModel model)
        {
            bool Result = false;
            int equSkillId = t.getEquipmentSkillResistId();
            if (equSkillId == 0)
            {
                return false;
            }

            ConfSkill skill = ConfSkill.Get(equSkillId);
            ConfImpact impact = ConfImpact.Get(skill.impactFriend[0]);
            bool isHit = BattleLogicUtils.isSuccess(model, impact.talentRate[0], model.rand, BattleRandomType.EQUIPMENT_HIT, 
                t.getConfId(), t.getPosition(), t.isMonster(), equSkillId);
            
            if (impact.type != (int)ImpactType.RESIST_SKILL3 || !isHit)
            {
                return false;
            }

            // A resistGroup of 0 means the incoming impact can never be resisted this way.
            if (confImpact.resistGroup == 0 ||
                (confImpact.resistGroup & impact.data1) != confImpact.resistGroup)
            {
                return false;
            }

            // Negative pass types count as 0, so a nonzero buffGroup2 can never be fully matched
            // and the resist goes through.
            talentsPassType = Math.Max(talentsPassType, 0);
            if (impact.buffGroup2 == 0 ||
                (impact.buffGroup2 & talentsPassType) != impact.buffGroup2)
            {
                Result = true;
            }

            return Result;
        }

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect,
            int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact, int level,
            AbstractBattleUnit mine, BattleLogicModel model, out bool Result)
        {
            Result = false;
            if (!(elementPCount > -1 || isProtect) && elementReflectBuff <= -1)
            {
                Result = LogicFunNew(talentsPassType, t, confImpact, model);
            }

            if (Result)
            {
                return new AnimParam4Resist { target = BattleUnitPos.Allocate(t) };
            }

            return null;
        }

        public static Impact101 GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Impact101();
            }

            return _instance;
        }
    } 
}
