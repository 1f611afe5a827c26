/*
 * When a unit deals positive damage, each living opponent carrying an unexpired
 * Impact296_SpellBuff with attackNum 10 takes extra true damage equal to that buff's config data3
 * percent of the damage. Only the first matching buff on each opponent counts. Each hit runs
 * through ImpactRealHurt, and the results are gathered into one
 * Impact296_AdditionalEffects10_AnimParam that plays them together.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections.Generic;
	
	public class Impact296_AdditionalEffects10 : ImpactFuncInterface
	{
		private static Impact296_AdditionalEffects10 instance;

		public object Execute(BattleLogicModel model, AbstractBattleUnit unit, int damage)
		{
			if (damage <= 0)
			{
				return null;
			}
			if (unit == null || model == null)
			{
				return null;
			}
			
			// The opponents of the triggering unit; the checks below still skip null or dead
			// entries one by one.
			List<AbstractBattleUnit> opponents = model.getAliveOpponent(unit);
			if (opponents == null || opponents.Count <= 0)
			{
				return null;
			}
			
			Impact296_AdditionalEffects10_AnimParam animParam = new Impact296_AdditionalEffects10_AnimParam();
			for (int i = 0; i < opponents.Count; i++)
			{
				AbstractBattleUnit target = opponents[i];
				if (target == null || target.Hp <= 0 || target.isDead())
				{
					continue;
				}
				
				List<BattleBuff> buffWithType296 = target.getBuffWithType((int)ImpactType.Impact296_SpellBuff);
				if (buffWithType296 == null || buffWithType296.Count <= 0)
				{
					continue;
				}
				
				BattleBuff buff296 = null;
				for (int j = 0; j < buffWithType296.Count; j++)
				{
					BattleBuff bb = buffWithType296[j];
					// Expired buffs and buffs with any other attackNum are ignored, and the loop
					// stops at the first match.
					if (bb != null && bb.attackNum == 10 && !bb.isExpired())
					{
						buff296 = bb;
						break;
					}
				}
				
				if (buff296 == null)
				{
					continue;
				}
				
				ConfImpact confImpact = buff296.getConf();
				if (confImpact == null)
				{
					continue;
				}
				// The damage is a truncated percent of the triggering damage: damage 200 with
				// data3 30 gives 60.
				int hurtValue = (int)(damage * confImpact.data3 / 100f);
				object hurtParam = ImpactRealHurt.getInstance().Execute(target, confImpact, hurtValue, true, HurtSource.HurtSkill, "");
				if (hurtParam != null)
				{
					animParam.SameTimeShow.Add(hurtParam);
				}
			}
			
			// This is returned even when no opponent qualified, so callers get an empty group
			// rather than null.
			return animParam;
		}
		
		/// <summary>
		/// Creates the single shared handler on the first call; the handler keeps no per-call
		/// state.
		/// </summary>
		public static Impact296_AdditionalEffects10 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact296_AdditionalEffects10();
			}
			return instance;
		}
	}
}
