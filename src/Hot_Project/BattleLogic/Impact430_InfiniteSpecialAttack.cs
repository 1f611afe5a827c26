/*
 * Casts the skills set on a unit's infinite-attack buffs for a given trigger subtype. Each buff
 * whose data1 equals the subtype casts the skill with sn data2 from the unit against enemies.
 * Subtypes EFFECT_THREE and EFFECT_FOUR are also limited by the buff's round gating. Returns the
 * last skill's effect parameter, or null.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact430_InfiniteSpecialAttack : ImpactFuncInterface
	{
		private static Impact430_InfiniteSpecialAttack instance;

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

			List<BattleBuff> battleBuff = mine.getBuffWithType((int)ImpactType.Impact430_InfiniteSpecialAttack);
			if (battleBuff == null)
			{
				return null;
			}

			if (battleBuff.Count == 0)
			{
				return null;
			}

			BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam = null;
			for (int i = 0; i < battleBuff.Count; i++)
			{
				BattleBuff buffItem = battleBuff[i];
				if (buffItem != null)
				{
					// For these two subtypes, a buff that cannot act this round is skipped;
					// otherwise its passed round is set to the current round before data1 is
					// compared.
					if (infiniteSubType == InfiniteSubType.EFFECT_THREE || infiniteSubType == InfiniteSubType.EFFECT_FOUR)
					{
						// 只特定回合释放 
						if (!buffItem.canTakeEffectThisRound(model))
						{
							continue;
						}

						buffItem.setPassedRound(model.roundTimes);
					}

					ConfImpact confImpact = buffItem.getConf();
					if (confImpact != null)
					{
						if (confImpact.data1 == (int) infiniteSubType)
						{
							int skillSn = confImpact.data2;
							ConfSkill confSkill = ConfSkill.Get(skillSn);
							if (confSkill != null)
							{
								BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, 1, false);
								// Enemies are passed as the opposing side whichever side the
								// caster is on.
								battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
								battleSkill.DoEffect(null);
								// Each matching buff overwrites this value, so with several
								// matches only the last skill's parameter is returned.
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

		public static Impact430_InfiniteSpecialAttack getInstance()
		{
			if (instance == null)
			{
				instance = new Impact430_InfiniteSpecialAttack();
			}
			return instance;
		}
	}
}
