/*
 * Casts skills from a unit's infinite-health buffs for a trigger subtype and collects what must be
 * animated. A buff fires when its data1 equals the subtype. EFFECT_THREE and EFFECT_FOUR buffs are
 * limited by round gating. EFFECT_FIVE buffs fire only below a health percentage and are cleared
 * from the unit before the skill is cast. Impact432AnimParam holds the buff-clear display and the
 * skill effect; it is created only when something happens, so null means nothing fired.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact432_InfiniteSpecialHp : ImpactFuncInterface
	{
		private static Impact432_InfiniteSpecialHp instance;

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

			List<BattleBuff> battleBuffList = mine.getBuffWithType((int)ImpactType.Impact432_InfiniteSpecialHp);
			if (battleBuffList == null)
			{
				return null;
			}

			if (battleBuffList.Count == 0)
			{
				return null;
			}

			Impact432AnimParam animParam = null;
			for (int i = 0; i < battleBuffList.Count; i++)
			{
				BattleBuff buff = battleBuffList[i];
				if (buff != null)
				{
					// Round gating here applies only to buffs whose data1 matches the subtype, so
					// other buffs keep their passed round.
					if ((infiniteSubType == InfiniteSubType.EFFECT_THREE || infiniteSubType == InfiniteSubType.EFFECT_FOUR)
						&& buff.getConf() != null && buff.getConf().data1 == (int) infiniteSubType)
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
							if (infiniteSubType == InfiniteSubType.EFFECT_FIVE)
							{
								// The percentage is truncated: 499 of 1000 gives 49, which fires
								// when data3 is 50.
								if ((int)((float)mine.Hp / (float)mine.getMaxHp()*100) >= conf.data3)
								{
									continue;
								}

								// 清除buff
								mine.clearBuffWithImpactSn(conf.sn);

								if (animParam == null)
								{
									animParam = new Impact432AnimParam();
								}
							
								animParam.ClearBuffAnimParam = new AnimParam4Buffs();
								animParam.ClearBuffAnimParam.Allocate(mine);
							}

							int skillSn = conf.data2;
							ConfSkill confSkill = ConfSkill.Get(skillSn);
							if (confSkill != null)
							{
								BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, 1, false);
								battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
								battleSkill.DoEffect(null);
								if (animParam == null)
								{
									animParam = new Impact432AnimParam();
								}
								// With several matching buffs, each later cast replaces the stored
								// skill parameter.
								animParam.SkillDoEffectAnimParam = battleSkill.doEffectParam;

							}
							else
							{
								HotLog.Error("技能skill表不存在sn:" + skillSn);
							}
						}
					}
				}
			}

			return animParam;
		}

		public static Impact432_InfiniteSpecialHp getInstance()
		{
			if (instance == null)
			{
				instance = new Impact432_InfiniteSpecialHp();
			}

			return instance;
		}
	}

	public class Impact432AnimParam : BaseBattleImpactAnimParam
	{
		public BattleSkillDoEffectAnimParam SkillDoEffectAnimParam;
		public AnimParam4Buffs ClearBuffAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			// The buff-clear display is awaited first; the skill animation then starts as a
			// separate coroutine and is not awaited.
			if (ClearBuffAnimParam != null)
			{
				yield return ClearBuffAnimParam.ExecuteAnim();
			}

			if (SkillDoEffectAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SkillDoEffectAnimParam.ExecuteAnim());
			}
		}
	}
}
