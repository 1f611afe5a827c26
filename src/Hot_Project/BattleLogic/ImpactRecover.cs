/*
 * Heals a unit by a given amount and packages the heal, with a post-heal snapshot, for the view.
 */
namespace Hot_Project.BattleLogic
{
	using UnityEngine;

	public class ImpactRecover : ImpactFuncInterface
	{
		private static ImpactRecover instance;

		public object Execute(AbstractBattleUnit target, int recoverValue, ConfImpact confImpact = null, bool isBuff = true, bool isRevive = false)
		{
			// Units at or below 0 HP are skipped unless isRevive is set.
			if (target.Hp <= 0 && !isRevive)
			{
				return null;
			}
			if (!target.isCanRecoverHp())
			{
				return null;
			}
			ImpactRecoverAnimParam impactRecoverAnimParam = new ImpactRecoverAnimParam();
			// The heal is applied before the snapshot, so the snapshot carries the healed HP.
			target.Recover(recoverValue, RecoverType.RecoverSkill);
			impactRecoverAnimParam.isBuff = isBuff;
			impactRecoverAnimParam.recoverDataAnimParam = new RecoverDataAnimParam
			{
				recover = recoverValue,
				confImpact = confImpact,
				BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam,
				target = BattleUnitSnapshot.Allocate(target)
			};
			return impactRecoverAnimParam;
		}
		
		public static ImpactRecover getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactRecover();
			}
			return instance;
		}
	}
}
