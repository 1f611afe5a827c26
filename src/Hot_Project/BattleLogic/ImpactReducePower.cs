/*
 * Tries to drain power from a target on behalf of mine. It rejects invalid input, rolls dodge, and
 * runs the shared impact success check and the power resistance check. Only then does it apply the
 * reduction through ImpactPower's fixed-amount LogicFun, wrapping the result for simultaneous
 * playback.
 */
namespace Hot_Project.BattleLogic
{

	public class ImpactReducePower : ImpactFuncInterface
	{
		private static ImpactReducePower instance;
		
		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, int reducePowerValue)
		{
			// Units with no max power are skipped, as are dead ones.
			if (target == null || target.Hp <= 0 || target.isDead() || target.getMaxPower() <= 0)
			{
				return null;
			}
			if (mine == null)
			{
				return null;
			}
			if (model == null)
			{
				return null;
			}
			if (confImpact == null)
			{
				return null;
			}
			// Only zero or negative amounts are accepted; -30 means remove 30.
			if (reducePowerValue > 0)
			{
				return null;
			}
			// The second dodge check runs only when the first one did not dodge.
			bool isDodged = BattleLogicUtils.isDodged(model, target, mine, -1);
			if (!isDodged)
			{
				isDodged = BattleLogicUtils.isDodgedNew(model, target, mine, -1);
			}
			int skillLevel = mine.getSkillLevel();
			// The sixth argument is true when both units are on the same side.
			if (!BattleLogicUtils.CheckTargetImpactSuccess(model, mine, confImpact, target, isDodged, target.isMonster() == mine.isMonster(), false, skillLevel))
			{
				// A failed check returns the anim param held in
				// BattleLogicUtils.checkTargetImpactEffectSuccessAnimParam rather than null.
				return BattleLogicUtils.checkTargetImpactEffectSuccessAnimParam;
			}
			if (BattleLogicUtils.isResistReducePower(target, confImpact))
			{
				return new AnimParam4Resist
				{
					target = BattleUnitPos.Allocate(target)
				};
			}
			ImpactReducePowerAnimParam impactReducePowerAnimParam = new ImpactReducePowerAnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow()
			};
			// Passing -1, -1 and false gets past ImpactPower's resistance test, since resistance
			// was already checked above.
			object powerParam = ImpactPower.getInstance().LogicFun(-1, -1, false, model, target, mine, confImpact, reducePowerValue);
			if (powerParam != null)
			{
				impactReducePowerAnimParam.SameTimeShow.Add(powerParam);
			}
			return impactReducePowerAnimParam;
		}
		
		public static ImpactReducePower getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactReducePower();
			}
			return instance;
		}
	}
}
