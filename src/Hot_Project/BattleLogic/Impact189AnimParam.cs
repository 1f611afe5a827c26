/*
 * Shows impact 189's HP changes. For each minion snapshot, it finds the scene minion, syncs it
 * with the logic data and redraws its HP display. Minions with no scene object are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class Impact189AnimParam : BaseBattleImpactAnimParam
    {
        public List<BattleMinionSnapshot> BattleMinionIds;

        public override IEnumerator ExecuteAnim()
        {
            if (BattleMinionIds == null)
            {
                yield break;
            }

            for (int i = 0; i < BattleMinionIds.Count; i++)
            {
                BattleMinionSnapshot dataSnapshot = BattleMinionIds[i];
                BattleMinionData battleMinionData = BattleManager.Instance.battleInfo.GetMinion(dataSnapshot);
                // Sync happens only when the minion exists. The null check below then skips the UI
                // refresh for the same missing minion.
                battleMinionData?.SyncWithLogicMinionData(dataSnapshot);

                if (battleMinionData == null)
                {
                    continue;
                }
                // The HP bar is redrawn from the synced values. The argument passed is 0.
                battleMinionData.GetUI().RefreshHp(0);
            }

            yield return null;
        }
    }
}
