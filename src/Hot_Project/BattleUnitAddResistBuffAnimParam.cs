/*
 * Copies a unit's resist buffs from the snapshot before syncing its general state, then redraws
 * its buff icons; when the unit is missing, the coroutine only waits one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
	public class BattleUnitAddResistBuffAnimParam : AnimParamBase
	{
		public BattleUnitSnapshot target;

		public override IEnumerator ExecuteAnim ()
		{
			BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (target);
			if (battleHuman != null) {
				battleHuman.SyncResistBuff (target);
				battleHuman.SyncWithLogic (target);
				battleHuman.refreshBuffUI ();

			} else {
				yield return null;
			}
		}
	}
}
