/*
 * Gives a unit power when a living opponent carries both the Impact509 and the Impact510 symbol
 * buffs at once. Execute first checks that the unit is alive, acts in its own side's round, holds
 * this impact's resist buff with a config, and has living opponents. It then scans those opponents
 * and stops at the first one that carries both buffs. A share of the unit's max power is applied
 * through ImpactSetPower, and that call's animation is grouped inside Impact511AnimParam. Every
 * failed check returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact511_AddPowerWhenYinYang : ImpactFuncInterface
	{
		/// <summary>
		/// Created on the first call to getInstance and shared after that; the class keeps no
		/// per-call state.
		/// </summary>
		private static Impact511_AddPowerWhenYinYang instance;

		public object Execute(BattleLogicModel model, AbstractBattleUnit mine, bool isMonsterRound)
		{
			#region 传入参数合法性判断
			if (model == null)
			{
				return null;
			}
			if (mine == null || mine.isDead() || mine.Hp <= 0)
			{
				return null;
			}
			// The effect only applies in the unit's own round: a monster on monster rounds, a
			// non-monster on the others.
			if (mine.isMonster() != isMonsterRound)
			{
				return null;
			}
			#endregion

			BattleBuff resistBuff = mine.GetResistBuffWithType((int)ImpactType.Impact511_AddPowerWhenYinYang);
			if(resistBuff == null)
			{
				return null;
			}

			List<AbstractBattleUnit> enemys = model.getAliveOpponent(mine);
			if(enemys == null || enemys.Count <= 0)
			{
				return null;
			}

			ConfImpact confImpact = resistBuff.getConf() as ConfImpact;
			if(confImpact == null)
			{
				return null;
			}

			bool isSuccess = false;
			for (int i = 0; i < enemys.Count; i++)
			{
				AbstractBattleUnit enemy = enemys[i];
				if(enemy == null || enemy.isDead() || enemy.Hp <= 0)
				{
					continue;
				}

				List<BattleBuff> yingBuffs = enemy.getBuffWithType((int)ImpactType.Impact509_YangSymbolBuff);
				List<BattleBuff> yangBuffs = enemy.getBuffWithType((int)ImpactType.Impact510_YinSymbolBuff);
				// One enemy must hold both buff types. One enemy with only the 509 buff and
				// another with only the 510 buff does not count.
				if(yingBuffs != null && yingBuffs.Count > 0 && yangBuffs != null && yangBuffs.Count > 0)
				{
					isSuccess = true;
					break;
				}
			}

			if(!isSuccess)
			{
				return null;
			}

            Impact511AnimParam animParam = new Impact511AnimParam
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            // The rate table is indexed by buff level minus one, so level 1 reads rate[0].
            // Example: max power 200 and a rate entry of 15 give 200*15/100 = 30, and the cast
            // truncates any fraction.
            int realValue = (int)(mine.getMaxPower() * confImpact.rate[resistBuff.getLevel() - 1] / 100.0f);
            object setPowerAnimParam = ImpactSetPower.getInstance().Execute(mine, realValue, model, confImpact);
            if(setPowerAnimParam != null)
            {
                animParam.SameTimeShow.Add(setPowerAnimParam);
            }

            return animParam;
		}

        public static Impact511_AddPowerWhenYinYang getInstance()
        {
            if (instance == null)
            {
                instance = new Impact511_AddPowerWhenYinYang();
            }
            return instance;
        }
    }

    /// <summary>
    /// 动画参数定义
    /// </summary>
    public class Impact511AnimParam : BaseBattleImpactAnimParam
	{
		public AnimParam4SameTimeShow SameTimeShow;

		/// <summary>
		/// Starts the grouped animations on the battle scene and ends at once, so it does not wait
		/// for them to finish.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (SameTimeShow != null)
			{
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
			}
			yield break;
		}
	}
}
