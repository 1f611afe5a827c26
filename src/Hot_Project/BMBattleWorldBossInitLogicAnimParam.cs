/*
 * Replays the world-boss setup on the view side: it looks up the boss unit at the stored position,
 * casts it to an enemy, and attaches each recorded observer snapshot to it in list order, all
 * within one frame.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class BMBattleWorldBossInitLogicAnimParam : AnimParamBase
	{
		public BattleUnitPos worldBoss;//战士
		public List<BattleObserverSnapshot> observerList = new List<BattleObserverSnapshot>();


		public override System.Collections.IEnumerator ExecuteAnim()
		{
			
			BattleEnemy battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(worldBoss) as BattleEnemy;
			for (int i = 0; i < observerList.Count; i++)
			{
				BattleObserverSnapshot snapShort = observerList[i];
				battleHuman.AddObserver(snapShort.conf, snapShort.gridX, snapShort.id);
			}
			yield break;
		}
	}

}
