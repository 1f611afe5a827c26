/*
 * Syncs the unit matching the snapshot with the logic state and then starts the simultaneous
 * effects without waiting. The effects start even if no unit is found, and AddPower itself is not
 * read here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleUnitAddPowerAnimParam : AnimParamBase
    {
        public int AddPower;
		public BattleUnitSnapshot Mine;
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

		public override IEnumerator ExecuteAnim ()
		{
			BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (Mine);
			if (battleHuman != null) {
				battleHuman.SyncWithLogic (Mine);
			}
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
			yield break;
		}
    }
}
