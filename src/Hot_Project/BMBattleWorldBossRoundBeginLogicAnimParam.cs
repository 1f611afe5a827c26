/*
 * Applies the view side of a world-boss round start, and does nothing unless the current battle is
 * a world-boss battle. It attaches the recorded observers to the first alive enemy, counts down
 * the ban on every battle item, bans the items whose sn is listed for the difficulty's item
 * duration, and then pushes the round countdowns to the scene. The countdown runs before the new
 * bans, so a freshly banned item keeps its full duration.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class BMBattleWorldBossRoundBeginLogicAnimParam : AnimParamBase
	{
		public List<BattleObserverSnapshot> observerList = new List<BattleObserverSnapshot>();

		public List<int> banItems = new List<int>();

		public int levelId;

		public override System.Collections.IEnumerator ExecuteAnim()
		{
            if (HotSingleton<BattleManager>.Instance.currentBattleType != BattleType.WORLDBOSS_BATTLE)
            {
				yield break;
            }

			HotConfTitanDifficulties diff = BattleLogicUtils.GetTitanDiffByLevelId(levelId);
			//先判断 监工是否要出来
			if (HotSingleton<BattleManager>.Instance.aliveEnemys.Count > 0)
			{
				BattleEnemy bossBattleHumanLogic =
					HotSingleton<BattleManager>.Instance.aliveEnemys[0];
				for (int i = 0; i < observerList.Count; i++)
				{
					BattleObserverSnapshot snapShort = observerList[i];
					bossBattleHumanLogic.AddObserver(snapShort.conf, snapShort.gridX, snapShort.id);
				}
			}

			//减少禁用时间 , 需要刷新多次 , 这次是表现部分

			for (int i = 0; i < HotSingleton<BattleManager>.Instance.BattleScene.battleItemList.Count; i++)
			{
				HotSingleton<BattleManager>.Instance.BattleScene.battleItemList[i].ReduceBanRound();
			}
			for (int i = 0; i < HotSingleton<BattleManager>.Instance.BattleScene.battleItemList.Count; i++)
			{
				for (int n = 0; n < banItems.Count; n++)
				{
					if (HotSingleton<BattleManager>.Instance.BattleScene.battleItemList[i].sn == banItems[n])
					{
						HotSingleton<BattleManager>.Instance.BattleScene.battleItemList[i].BanItem(diff.itemDuration);
					}
				}
			}
			// With roundTimes 7 and watcherRound 3, the first value is 3 - 7 % 3 = 2 rounds left;
			// with itemCd 5 the second is 5 - 7 % 5 = 3. An exact multiple of the period gives the
			// full period, not zero.
			HotSingleton<BattleManager>.Instance.BattleScene.UpdateWorldBossRound(diff.watcherRound - HotSingleton<BattleManager>.Instance.battleInfo.roundTimes % diff.watcherRound, diff.itemCd - HotSingleton<BattleManager>.Instance.battleInfo.roundTimes % diff.itemCd); //2 个用暂停的时候显示 ,这里1 是要更新值, 后面是要设置黄金砖模型显示的, 1 ,2同时计算完毕，由逻辑层通知
            yield break;
        }
	}

}
