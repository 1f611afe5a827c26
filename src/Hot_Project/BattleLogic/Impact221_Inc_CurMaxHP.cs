/*
 * Raises a living target's current maximum HP by a percentage of its maximum HP. The real maximum
 * is lifted too when the new value exceeds it. Impact221AnimParam then syncs the view unit from a
 * snapshot and refreshes its max-HP display.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact221_Inc_CurMaxHP : ImpactFuncInterface
    {
        private static Impact221_Inc_CurMaxHP instance;
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            if (target == null || target.isLogicDead())
            {
                return null;
            }

            // A target whose real maximum HP is above 100000 is left unchanged and gets no
            // animation.
            if (target.getRealMaxHp() > 100000)
            {
                return null;
            }

            // Rounded up: maxHp 1234 at rate 10 gives 123.4, which becomes 124.
            long addMaxHp = (long) System.Math.Ceiling((double) (target.getMaxHp() * confImpact.rate[level] / 100f));
            HotLog.Info("#战斗# 最大生命值变化,改变系数{0}%,改变值:{1}", confImpact.rate[level], addMaxHp);
            long newCurMaxHp = target.getCurMaxHp() + addMaxHp;
            target.setCurMaxHp((int) newCurMaxHp);
            // This only ever raises the real maximum; a new value at or below it leaves it as it
            // is.
            if (newCurMaxHp > target.getRealMaxHp())
            {
                target.setMaxHp((int) newCurMaxHp);
            }

            return new Impact221AnimParam {mConfImpact = confImpact, t = BattleUnitSnapshot.Allocate(target)};
        }

        public static Impact221_Inc_CurMaxHP getInstance()
        {
            if (instance == null)
            {
                instance = new Impact221_Inc_CurMaxHP();
            }

            return instance;
        }
    }

    public class Impact221AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact mConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }

            battleHuman.SyncWithLogic(t);
            battleHuman.GetUI().RefreshMaxHp();
        }
    }
}
