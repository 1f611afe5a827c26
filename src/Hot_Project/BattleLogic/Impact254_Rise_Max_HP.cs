/*
 * Raises a living target's current max HP by a configured percent of its base max HP and refills
 * its HP to the new cap. It returns a snapshot so the view can redraw the bar. Targets whose real
 * max HP is already over 100000 are left unchanged and get null.
 */
using System;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 最大血量成长影响
    /// </summary>
    public class Impact254_Rise_Max_HP : ImpactFuncInterface
    {
        private static Impact254_Rise_Max_HP instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, int level, BattleLogicModel model)
        {
            if (target == null || target.isLogicDead()) return null;
            if (target.getRealMaxHp() > 100000) return null;

            int addMaxHpNum = 0;
            int addMaxHpPercent;
            // The percent comes from rate at index level - 1. If that index is missing, the gain
            // stays 0 and the target is still healed to its current cap.
            if (Utils.TryGetValue(confImpact.rate, level - 1, out addMaxHpPercent))
            {
                // Ceiling rounds up: a base max of 1234 at 10% gives 123.4, so 124 is added.
                addMaxHpNum = (int)Math.Ceiling(target.getMaxHp() * addMaxHpPercent / 100f);
                HotLog.Info("#战斗# 最大生命值变化,改变系数{0}%,改变值:{1}", addMaxHpPercent, addMaxHpNum);
            }
            int newMaxHp = target.getCurMaxHp() + addMaxHpNum;
            target.setCurMaxHp(newMaxHp);
            // The real max is raised only when the new cap exceeds it, so it never decreases here.
            if (newMaxHp > target.getRealMaxHp())
            {
                target.setMaxHp(newMaxHp);
            }
            target.setCurHp(newMaxHp);
            return new AnimParam4RefreshMaxHp
            {
                target = BattleUnitSnapshot.Allocate(target),
            };
        }

        public static Impact254_Rise_Max_HP getInstance()
        {
            if (instance == null)
            {
                instance = new Impact254_Rise_Max_HP();
            }
            return instance;
        }
    }
}
