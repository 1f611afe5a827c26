/*
 * Client step for impact 453. Each minion snapshot is matched to its on-screen minion, synced with
 * the logic values and given an HP bar refresh. Then, for the unit snapshot t from the base class,
 * the first hit effect is played and the unit flashes. When delayEffect2 is positive, the effect
 * first waits that many milliseconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact453AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact confImpact;
        public List<BattleMinionSnapshot> BattleMinionList;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (BattleMinionList == null)
                yield break;


            if (confImpact == null)
                yield break;

            for (int i = 0; i < BattleMinionList.Count; i++)
            {
                BattleMinionSnapshot snapshot = BattleMinionList[i];
                BattleMinionData battleMinion = HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(snapshot);
                // The ?. skips the sync when no minion is found, and the check below then moves on
                // to the next snapshot.
                battleMinion?.SyncWithLogicMinionData(snapshot);
                if (battleMinion == null)
                {
                    continue;
                }

                battleMinion.GetUI().RefreshHp(0, false);
            }

            // t is set by Impact453_AddDemonMinionAtkAndHp to the holder; without it, only the
            // minion refresh runs.
            if (t == null)
                yield break;


            BattleHuman effectTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (effectTarget != null)
            {
                if (this.confImpact != null)
                {
                    if (confImpact.delayEffect2 > 0)
                    {
                        // For example, 300 waits 0.3 seconds before the effect.
                        yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                        MatchEffectManager.showSKillEffectNew(effectTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                        ShowWhiteColor(confImpact, effectTarget);
                    }
                    else
                    {
                        MatchEffectManager.showSKillEffectNew(effectTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                        ShowWhiteColor(confImpact, effectTarget);
                    }
                }
            }
            yield return null;
        }
    }
}
