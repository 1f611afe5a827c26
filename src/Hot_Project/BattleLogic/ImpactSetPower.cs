/*
 * Applies a signed power change to a unit and records it for the view. A positive amount passes
 * through getAddPower and is added with AddPower, while zero or a negative amount is removed with
 * reducePower by its magnitude.
 */
namespace Hot_Project.BattleLogic
{
	using UnityEngine;

	public class ImpactSetPower : ImpactFuncInterface
	{
		private static ImpactSetPower instance;
		
		public object Execute(AbstractBattleUnit target, int setPowerValue, BattleLogicModel model, ConfImpact confImpact = null)
		{
			ImpactSetPowerAnimParam impactSetPowerAnimParam = new ImpactSetPowerAnimParam();
			if (setPowerValue > 0)
			{
				// The value is overwritten with the adjusted amount, so the view later shows what
				// getAddPower returned.
				setPowerValue = BattleLogicUtils.getAddPower(target, setPowerValue, model);
				target.AddPower(setPowerValue);
				impactSetPowerAnimParam.MBattleUnitAddPowerAnimParam = target.MBattleUnitAddPowerAnimParam;
			}
			else
			{
				target.reducePower(-setPowerValue);
			}
			impactSetPowerAnimParam.powerTarget = BattleUnitSnapshot.Allocate(target);
			// For a removal, this stays the signed request, which the view turns back into a
			// magnitude.
			impactSetPowerAnimParam.setPowerValue = setPowerValue;
			// confImpact is optional; without it, the view skips the hit effect.
			if (confImpact != null)
			{
				impactSetPowerAnimParam.confImpact = confImpact;
			}
			return impactSetPowerAnimParam;
		}

		public static ImpactSetPower getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactSetPower();
			}
			return instance;
		}
	}
}
