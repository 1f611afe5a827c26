/*
 * Clears a unit's friendly minions and observers, then returns the data needed to show that change
 * on screen. Execute does the battle-logic step. It returns null when an element count, the
 * protection flag or a reflect buff is active. Otherwise it changes the unit, refreshes its minion
 * list, and packs a snapshot and the refresh animation into an Impact100AnimParam. ExecuteAnim
 * later finds the visible unit from that snapshot, syncs it, and plays the minion-list refresh and
 * the first hit effect, after delayEffect2 milliseconds when that is set.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact100 : ImpactFuncInterface
    {
        private static Impact100 instance;

        public object Execute(
            int elementReflectBuff,
            int elementPCount,
            bool isProtect,
            AbstractBattleUnit t,
            ConfImpact confImpact,
            int level)
        {
            // -1 means "none" for both counts. A value of 0 or more, or protection, blocks the
            // whole impact, so nothing is cleared and no animation is produced.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                return null;
            }

            if (t.getFriendMinionList().Count > 0)
            {
                t.minionClear(ClearType.Friend);
            }

            if (t.getObserverList().Count > 0)
            {
                t.observerClear();
            }

            // Runs even when nothing was cleared, so the RefreshMinionListAnimParam read below
            // always matches the list as it stands after clearing.
            t.RefreshMinionList();

            // The snapshot is taken after the clears, so the view syncs to the state after the
            // impact.
            return new Impact100AnimParam() { t = BattleUnitSnapshot.Allocate(t), ConfImpact = confImpact, RefreshMinionListAnimParam = t.RefreshMinionListAnimParam };
        }

        public static Impact100 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact100();
            }

            return instance;
        }
    }

    public class Impact100AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo
                .GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }

            target.SyncWithLogic(t);
            // delayEffect2 is in milliseconds, so 500 schedules the effects 0.5 s later through a
            // timer; this coroutine itself ends at once rather than waiting.
            if (ConfImpact.delayEffect2 > 0)
            {
                UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                {
                    if (RefreshMinionListAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            RefreshMinionListAnimParam.ExecuteAnim());
                    }
                    // Needs at least one entry in hitEffect; the delay value is passed on as well
                    // as used for the timer.
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null);
                });
            }
            else
            {
                if (RefreshMinionListAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        RefreshMinionListAnimParam.ExecuteAnim());
                }
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null);
            }
        }
    }
}
