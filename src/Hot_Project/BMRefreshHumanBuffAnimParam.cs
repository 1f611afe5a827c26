/*
 * Plays the per-round buff countdown for heroes first and then monsters, one unit at a time. For
 * each unit, its buff animation is awaited before its paired simultaneous effects start, then its
 * buff UI refreshes and, depending on the round flag, it turns back from ghost form. Heroes
 * missing from the battle are skipped together with their effects, while missing monsters still
 * fire their effects and log a warning. A shared simultaneous-effect batch starts last and is not
 * awaited.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class BMRefreshHumanBuffAnimParam : AnimParamBase
	{
		/// <summary>
		/// Pairs one unit's buff-count data with effects that start as a separate coroutine, so
		/// they run alongside the later steps instead of blocking them.
		/// </summary>
		public class BattleUnitCountBuffAnimParamX
		{
			public BattleUnitCountBuffAnimParam BuffAnimParam;
			public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

			public void ExecuteAnim()
			{
				if (sameTimeShow != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
				}
			}
		}

		/// <summary>
		/// True reverts ghosted heroes and false reverts ghosted monsters.
		/// </summary>
		public bool whichRound;
		public List<BattleUnitCountBuffAnimParamX> MonsterList;
		public List<BattleUnitCountBuffAnimParamX> HeroList;
		public AnimParam4SameTimeShow sameTimeShow; 


		public override System.Collections.IEnumerator ExecuteAnim()
		{ 
			if (HeroList != null)
			{
				//是侦查的时候要放者要计算先，被放着后计算的原因是特效可能要留个buff用

				for (int i = 0; i < HeroList.Count; i++)
				{
					BattleUnitCountBuffAnimParamX paramX = HeroList[i];
					BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(paramX.BuffAnimParam.t);

					if (battleHuman != null)
					{
						yield return battleHuman.CountBuffAnim(paramX.BuffAnimParam); 
						
						paramX.ExecuteAnim ();
						battleHuman.refreshBuffUI(); 

						if (whichRound) {//表现上1是玩家艾线，4 是怪物回合
							battleHuman.PlayGhostToNormal ();
						}
					}
				}
			}
			if (MonsterList != null)
			{
				for (int i = 0; i < MonsterList.Count; i++)
				{ 
					BattleUnitCountBuffAnimParamX paramX = MonsterList[i];
					BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(paramX.BuffAnimParam.t);
					if (battleHuman != null)
					{
						yield return battleHuman.CountBuffAnim(paramX.BuffAnimParam);
					} 
					paramX.ExecuteAnim ();
					if (battleHuman != null)
					{
						battleHuman.refreshBuffUI();
						if (whichRound == false) {
							battleHuman.PlayGhostToNormal ();
						}
					}
					else
					{
						LogUtil.LogWarning("<color=#ff0036>延时后t已经消失了</color>");
					} 
				}
			}
			if (sameTimeShow != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
			}
		}
	}
}
