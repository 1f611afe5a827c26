/*
 * Plays a confused hero's attack: after logging itself, it awaits the post-enemy-attack step and
 * then the following hero-attack step, each only if present; the confusionHeros list is not read.
 */
using Hot_Project.BattleLogic;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class HeroConfusionAttackAnimaParam : AnimParamBase
	{
		public HeroAttackNextAnimParam heroAttackNextAnimParam;
		public AfterEnemyAttackAnimParam afterEnemyAttackAnimParam;
		[Obsolete("看起来像没啥用的")]
		public List<int> confusionHeros = new List<int>();

		public override IEnumerator ExecuteAnim()
		{
			BattleModel.LogInfo(this);

			if (afterEnemyAttackAnimParam != null)
			{
				yield return afterEnemyAttackAnimParam.ExecuteAnim();
			}

			if (heroAttackNextAnimParam != null)
			{
				yield return heroAttackNextAnimParam.ExecuteAnim();
			}
		}
	}
}
