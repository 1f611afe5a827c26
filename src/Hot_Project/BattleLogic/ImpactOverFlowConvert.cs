/*
 * Turns healing that overflows max HP into true damage on one random enemy of the healed unit. It
 * acts only when the unit sits exactly at max HP after the recover, and works out the overflow
 * from the recover amount and the HP before it. It then picks an enemy with the battle random
 * under SELECT_TARGET and deals data2 percent of the overflow through ImpactRealHurt.
 */
namespace Hot_Project.BattleLogic
{
	using System;
	using System.Collections.Generic;

	public class ImpactOverFlowConvert : ImpactFuncInterface
	{
		private static ImpactOverFlowConvert instance;

		public object Execute(AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, int recoverValue, bool isBeforeMaxHp, int beforeRecoverHp)
		{
			if (target == null)
			{
				return null;
			}
			if (recoverValue <= 0)
			{
				return null;
			}
			int maxHp = target.getMaxHp();
			if (target.Hp != maxHp)
			{
				return null;
			}
			// If the unit was already full, the whole recoverValue overflowed; otherwise only the
			// part beyond the missing HP did. For example, maxHp 1000, beforeRecoverHp 900 and
			// recoverValue 250 give |250 - 100| = 150.
			int overflowValue = isBeforeMaxHp ? recoverValue : Math.Abs(recoverValue - (maxHp - beforeRecoverHp));
			if (overflowValue <= 0)
			{
				return null;
			}
			List<AbstractBattleUnit> enemies = target.getEnemies();
			if (enemies.Count == 0)
			{
				return null;
			}
			ImpactOverFlowConvertAnimParam impactOverFlowConvertAnimParam = new ImpactOverFlowConvertAnimParam();
			int count = enemies.Count;
			int index = model.rand.nextInt(model, count, BattleRandomType.SELECT_TARGET, new object[]
			{
				-1,
				count,
				false
			});
			// From here on, target is the chosen enemy, not the healed unit.
			target = enemies[index];
			// For example, an overflow of 150 with data2 40 deals 60.
			int value = (int)(overflowValue * confImpact.data2 / 100f);
			object hurtParam = ImpactRealHurt.getInstance().Execute(target, confImpact, value, true, HurtSource.HurtSkill, "");
			if (hurtParam != null)
			{
				impactOverFlowConvertAnimParam.sameTimeShow.Add(hurtParam);
			}
			return impactOverFlowConvertAnimParam;
		}

		public static ImpactOverFlowConvert getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactOverFlowConvert();
			}
			return instance;
		}
	}
}
