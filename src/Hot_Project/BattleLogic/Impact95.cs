/*
 * Decides whether a target resists an incoming skill impact, and if it does, builds the animation
 * parameter that shows the resist. Execute turns the call down when either element flag is set or
 * isProtect is true. Otherwise LogicFunNew checks the target's buffs, records a successful resist
 * for that buff's caster, and Execute answers it with an Impact95AnimParam holding a snapshot of
 * the target.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace Hot_Project.BattleLogic
{
    public class Impact95 : ImpactFuncInterface
    {
        private static Impact95 instance;

        private bool LogicFunNew(int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model = null)
        {
            var result = false;
            
            List<BattleBuff> buffList = t.getBuffs();
            for (int i = 0; i < buffList.Count; i++)
            {
                var buff = buffList[i];
                var buff91 = buff.getType() == (int)ImpactType.RESIST_DEMANA_SKILL;
                // Only the first buff that passes both tests is examined, because every path
                // inside the if ends in break. The group test needs every bit of a nonzero
                // resistGroup to be present in data1: resistGroup 6 with data1 14 gives 6 & 14 =
                // 6, a match, while data1 9 gives 0, no match.
                var sameResistGroup = confImpact.resistGroup != 0 && (confImpact.resistGroup & buff.getConf().data1) == confImpact.resistGroup;
                if (buff91 && sameResistGroup)
                {
                    // A negative pass value becomes 0, which holds no bits, so a buff with a
                    // nonzero buffGroup2 still resists. With buffGroup2 4 and talentsPassType 5, 4
                    // & 5 = 4, so the impact passes through and the result stays false.
                    talentsPassType = System.Math.Max(talentsPassType, 0);
                    if (buff.getConf().buffGroup2 != 0 && (buff.getConf().buffGroup2 & talentsPassType) ==
                        buff.getConf().buffGroup2)
                        break;
                    
                    result = true;
                    if (model != null)
                        BattleLogicUtils.RecordImpactTotalAmount4Hero(model, buff.startHuman.getConfId(),
                            buff.getType(), 1);
                    break;
                }
            }

            return result;
        }

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect,
            int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact, out bool isSuccess, BattleLogicModel model = null)
        {
            isSuccess = false;
            // elementPCount or elementReflectBuff at 0 or more, or isProtect, ends the call with
            // isSuccess false and no animation.
            if (elementPCount > -1 | isProtect || elementReflectBuff > -1) return null;

            isSuccess = LogicFunNew(talentsPassType, t, confImpact, model);

            if (isSuccess)
            {
                Impact95AnimParam result = new Impact95AnimParam();
                result.t = BattleUnitSnapshot.Allocate(t);
                return result;
            }
            return null;
        }

        public static Impact95 getInstance()
        {
            if (instance == null) instance = new Impact95();
            return instance;
        }
    }
}
