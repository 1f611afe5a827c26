/*
 * Changes a unit's power and builds the ImpactPowerAnimParam that replays the change. Both
 * LogicFun overloads return null when any resistance flag is set. Otherwise a positive amount
 * passes through getAddPower and the Impact450 progress adjustment before AddPower, and any other
 * amount is removed with reducePower. On a reduction, a minion in battle type 1 that drains a boss
 * monster records the drained share of max power for its father. The first overload derives the
 * amount from config by level and can chain reductions to nearby units; the second takes a fixed
 * amount and is the one ImpactReducePower calls.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections.Generic;
	using UnityEngine;

	public class ImpactPower : ImpactFuncInterface
	{
		private static ImpactPower instance;

		public object LogicFun(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, BattleLogicModel model = null, AbstractBattleUnit mine = null)
		{
			// This is the same test as IsResisted; a resisted call returns null, so no anim param
			// is produced.
			if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
			{
				return null;
			}
			ImpactPowerAnimParam impactPowerAnimParam = new ImpactPowerAnimParam();
			// level is 1-based. For example, num[0] 20, rate[0] 30 and a max power of 200 give 20
			// + 60 = 80.
			float power = confImpact.num[level - 1] + t.getMaxPower() * confImpact.rate[level - 1] / 100f;
			// Zero goes to the reduce branch and asks reducePower to remove nothing.
			if (power > 0f)
			{
				power = (float)BattleLogicUtils.getAddPower(t, power, model);
				int addValue = (int)power;
				bool triggered = false;
				// The adjusted value is what gets added, while power keeps the earlier amount that
				// later becomes V.
				addValue = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(mine, addValue, out triggered);
				t.AddPower(addValue);
				impactPowerAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
			}
			else
			{
				// The reduction is measured as the drop in total power, so reducedPower is what
				// actually left the unit, not the requested amount.
				int totalPower = t.GetTotalPower();
				t.reducePower(-(int)power);
				int remainPower = t.GetTotalPower();
				int reducedPower = totalPower - remainPower;
				HeroBreakThroughManager.CheckHeroBreakTaskCondition(model, t, mine, confImpact);
				// Recording needs an actual drop, battle type 1, a minion caster with a father,
				// and a target that is a boss monster.
				if (reducedPower > 0 && model != null && model.getBattleType() == 1 && mine != null && mine.isMinion())
				{
					BattleMinion battleMinion = mine as BattleMinion;
					if (battleMinion != null && battleMinion.father != null && t.isMonster())
					{
						BattleMonster battleMonster = t as BattleMonster;
						if (battleMonster != null && battleMonster.getConfMonster() != null && battleMonster.getConfMonster().boss != 0)
						{
							// This is an integer percent of max power: 30 drained out of 200
							// records 15.
							int value = reducedPower * 100 / t.getMaxPower();
							BattleLogicUtils.RecordBattleValueWithLimit(model, battleMinion.father.getConfId(), battleMinion.getConfId(), value, -1, null, null);
						}
					}
				}
				// With data1 equal to 1 and the unit fully drained, each near unit other than t
				// loses data2 percent of its own max power.
				if (remainPower <= 0 && confImpact.data1 == 1)
				{
					List<AbstractBattleUnit> nearTarget = t.getNearTarget(false);
					if (nearTarget != null && nearTarget.Count > 0)
					{
						for (int i = 0; i < nearTarget.Count; i++)
						{
							AbstractBattleUnit abstractBattleUnit = nearTarget[i];
							if (abstractBattleUnit != t)
							{
								// The value is negative because ImpactReducePower rejects positive
								// values. For example, max power 120 with data2 25 gives -30.
								int reducePowerValue = -(int)(abstractBattleUnit.getMaxPower() * confImpact.data2 / 100f);
								object reduceParam = ImpactReducePower.getInstance().Execute(mine, abstractBattleUnit, model, confImpact, reducePowerValue);
								// SameTimeShow is created only once a neighbour is processed, so
								// it stays null when nothing chains.
								if (impactPowerAnimParam.SameTimeShow == null)
								{
									impactPowerAnimParam.SameTimeShow = new AnimParam4SameTimeShow();
								}
								if (reduceParam != null)
								{
									impactPowerAnimParam.SameTimeShow.Add(reduceParam);
								}
							}
						}
					}
				}
			}
			// Resisted calls returned earlier, so these fields always describe an unresisted
			// change.
			impactPowerAnimParam.ElementReflectBuff = elementReflectBuff;
			impactPowerAnimParam.ElementPCount = elementPCount;
			impactPowerAnimParam.IsProtect = false;
			impactPowerAnimParam.ConfImpact = confImpact;
			// V keeps the sign of the amount; for an addition it is the getAddPower result, before
			// the progress adjustment.
			impactPowerAnimParam.V = (int)power;
			impactPowerAnimParam.t = BattleUnitSnapshot.Allocate(t);
			return impactPowerAnimParam;
		}

		/// <summary>
		/// Works like the first overload, but with a fixed amount and no chaining to near units.
		/// </summary>
		public object LogicFun(int elementReflectBuff, int elementPCount, bool isProtect, BattleLogicModel model, AbstractBattleUnit t, AbstractBattleUnit mine, ConfImpact confImpact, int powerValue)
		{
			if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
			{
				return null;
			}
			ImpactPowerAnimParam impactPowerAnimParam = new ImpactPowerAnimParam();
			int power = powerValue;
			if (power > 0)
			{
				power = BattleLogicUtils.getAddPower(t, power, model);
				int addValue = power;
				bool triggered = false;
				addValue = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(mine, addValue, out triggered);
				t.AddPower(addValue);
				impactPowerAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
			}
			else
			{
				int totalPower = t.GetTotalPower();
				t.reducePower(-power);
				int remainPower = t.GetTotalPower();
				int reducedPower = totalPower - remainPower;
				HeroBreakThroughManager.CheckHeroBreakTaskCondition(model, t, mine, confImpact);
				if (reducedPower > 0 && model != null && model.getBattleType() == 1 && mine != null && mine.isMinion())
				{
					BattleMinion battleMinion = mine as BattleMinion;
					if (battleMinion != null && battleMinion.father != null && t.isMonster())
					{
						BattleMonster battleMonster = t as BattleMonster;
						if (battleMonster != null && battleMonster.getConfMonster() != null && battleMonster.getConfMonster().boss != 0)
						{
							int value = reducedPower * 100 / t.getMaxPower();
							BattleLogicUtils.RecordBattleValueWithLimit(model, battleMinion.father.getConfId(), battleMinion.getConfId(), value, -1, null, null);
						}
					}
				}
			}
			impactPowerAnimParam.ElementReflectBuff = elementReflectBuff;
			impactPowerAnimParam.ElementPCount = elementPCount;
			impactPowerAnimParam.IsProtect = false;
			impactPowerAnimParam.ConfImpact = confImpact;
			// As above, V is the getAddPower result for an addition and the requested non-positive
			// amount otherwise.
			impactPowerAnimParam.V = power;
			impactPowerAnimParam.t = BattleUnitSnapshot.Allocate(t);
			return impactPowerAnimParam;
		}
		
		/// <summary>
		/// Creates the single shared handler on the first call.
		/// </summary>
		public static ImpactPower getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactPower();
			}
			return instance;
		}
	}
}
