/*
 * Casts the skills set on a unit's infinite-energy buffs for a trigger subtype. Each buff whose
 * data1 equals the subtype casts the skill with sn data2 from the unit against enemies.
 * EFFECT_THREE and EFFECT_FOUR obey per-round gating, and EFFECT_FIVE fires only while health is
 * below the buff's data3 percent. Returns the last effect parameter cast, or null.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact431_InfiniteSpecialEnergy : ImpactFuncInterface
	{
		private static Impact431_InfiniteSpecialEnergy instance;

		/// <summary>
		/// 无限技
		/// </summary>
		/// <param name="mine"></param>
		/// <param name="model"></param>
		/// <param name="infiniteSubType"></param>
		public object Execute(AbstractBattleUnit mine, BattleLogicModel model, InfiniteSubType infiniteSubType)
		{
			if (mine == null)
			{
				return null;
			}

			List<BattleBuff> battleBuffList = mine.getBuffWithType((int)ImpactType.Impact431_InfiniteSpecialEnergy);
			if (battleBuffList == null)
			{
				return null;
			}

			if (battleBuffList.Count == 0)
			{
				return null;
			}

			BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam = null;
			for (int i = 0; i < battleBuffList.Count; i++)
			{
				BattleBuff buff = battleBuffList[i];
				if (buff != null)
				{
					if (infiniteSubType == InfiniteSubType.EFFECT_THREE || infiniteSubType == InfiniteSubType.EFFECT_FOUR)
					{
						// 只特定回合释放 
						if (!buff.canTakeEffectThisRound(model))
						{
							continue;
						}

						buff.setPassedRound(model.roundTimes);
					}

					ConfImpact conf = buff.getConf();
					if (conf != null)
					{
						if (conf.data1 == (int) infiniteSubType)
						{
							// The percentage is truncated: health 499 of 1000 gives 49 and fires
							// when data3 is 50, while 500 gives 50 and is skipped.
							if (infiniteSubType == InfiniteSubType.EFFECT_FIVE && (int) ((float) mine.Hp / (float) mine.getMaxHp() * 100) >= conf.data3)
							{
								continue;
							}

							int skillSn = conf.data2;
							ConfSkill confSkill = ConfSkill.Get(skillSn);
							if (confSkill != null)
							{
								BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, 1, false);
								battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
								battleSkill.DoEffect(null);
								// Later matches overwrite earlier ones, so only the parameter of
								// the last cast is returned.
								battleSkillDoEffectAnimParam = battleSkill.doEffectParam;
							}
							else
							{
								HotLog.Error("技能skill表不存在sn:" + skillSn);
							}
						}
					}
				}
			}

			return battleSkillDoEffectAnimParam;
		}

		public static Impact431_InfiniteSpecialEnergy getInstance()
		{
			if (instance == null)
			{
				instance = new Impact431_InfiniteSpecialEnergy();
			}
			return instance;
		}
	}
}
