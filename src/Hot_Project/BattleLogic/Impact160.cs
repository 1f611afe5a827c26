/*
 * Lowers a unit's current max HP by a per-level amount, never below a configured percentage of its
 * real max HP, and clips current HP to the new cap. Execute answers protection or reflection with
 * a protect param, and an IMMUNE_REAL_HP_DECREASE buff with a resist param, before LogicFun
 * changes anything.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 影响最大生命值
    /// </summary>
    public class Impact160 : ImpactFuncInterface
    {
        private static Impact160 instance;

        private void LogicFun(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, params object[] args)
        {
            // num is indexed by level minus one, and the floor is data1 percent of real max HP.
            // E.g. real 1000, current max 600 and num 200 give 400, which is 40 percent; with
            // data1 50 the result becomes 500.
            int maxHp = t.getCurMaxHp() - confImpact.num[level - 1];

            float promt = (float)maxHp / (float)t.getRealMaxHp() * 100f;
            if (promt < confImpact.data1)
            {
                promt = confImpact.data1 / 100f;
                maxHp = (int)(t.getRealMaxHp() * promt);
            }

            t.setCurMaxHp(maxHp);

            if (t.Hp > maxHp)
            {
                t.setCurHp(maxHp);
            }
        }

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, BattleLogicModel model)
        {
            if ((elementPCount > -1 || isProtect) || elementReflectBuff > -1)
            {
                return new AnimParam4Pritect() { target = BattleUnitPos.Allocate(t) };
            }
            else if (t.getBuffWithType(BATTLE_BUFF_TYPE.IMMUNE_REAL_HP_DECREASE) != null) //无视实际HP减少减益
            {
                return new AnimParam4Resist() { target = BattleUnitPos.Allocate(t) };
            }

            LogicFun(-1, false, t, confImpact, level, null, model);

            return new Impact160AnimParam()
            {
                t = BattleUnitSnapshot.Allocate(t),
                ConfImpact = confImpact,
                Level = level
            };
        }

        public static Impact160 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact160();
            }
            return instance;
        }
    }
}
