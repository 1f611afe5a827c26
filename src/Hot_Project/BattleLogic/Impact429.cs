/*
 * Fires a configured skill from a unit once its health drops to a threshold, unless the unit
 * already has a particular minion. Execute reads the first buff of this type on the target, checks
 * the minion list and the health percentage, then builds a BattleSkill cast by the target and
 * applies it. Impact429AnimParam starts that skill's animation.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact429 : ImpactFuncInterface
	{
		private static Impact429 instance;

		/// <summary>
		/// 根据hp触发技能buff
		/// </summary>
		/// <param name="mine"></param>
		/// <param name="target"></param>
		/// <param name="model"></param>
		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, bool isSpecialSkill)
		{
			if (target == null)
			{
				return null;
			}

			if (target.isDead() || target.Hp <= 0)
			{
				return null;
			}

			Impact429AnimParam impact429AnimParam = new Impact429AnimParam();

			List<BattleBuff> battleBuffs = target.getBuffWithType((int)ImpactType.Impact429);
			if (battleBuffs != null && battleBuffs.Count > 0)
			{
				// 实际上只有一个buff
				BattleBuff buff = battleBuffs[0];
				if (buff != null)
				{
					ConfImpact conf = buff.getConf();
					bool hasMinion = false;
					// data2 is the minion sn that blocks the trigger; any matching minion leads to
					// a null return.
					foreach (BattleMinion minion in target.getMinionList())
					{
						if (minion.config.sn == conf.data2)
						{
							hasMinion = true;
						}
					}
					if (hasMinion)
					{
						return null;
					}
					// Float division keeps the fraction: health 300 of 1000 is 30, which fires
					// when data3 is 30 or more.
					if (target.Hp / (float)target.getMaxHp() * 100 <= conf.data3 && !hasMinion)
					{
						ConfSkill ConfSkill = global::ConfSkill.Get(conf.data1);
						if (ConfSkill != null)
						{
							BattleSkill battleSkill = new BattleSkill(model, ConfSkill, target, 1, false);
							// The target's opposing side is passed first, so a monster aims at
							// heroes and any other unit aims at enemies.
							if (target.isMonster())
							{
								battleSkill.SetTarget(target, model.getAllHeros(), model.getEnemies(), true);
							}
							else
							{
								battleSkill.SetTarget(target, model.getEnemies(), model.getAllHeros(), false);
							}

							battleSkill.DoEffect(target);
							impact429AnimParam.skillDoEffectAnimParam = battleSkill.doEffectParam;
							return impact429AnimParam;
						}
					}
				}
			}

			return null;
		}

		public static Impact429 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact429();
			}
			return instance;
		}
	}

	public class Impact429AnimParam : AnimParamBase
	{
		public BattleSkillDoEffectAnimParam skillDoEffectAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			if (skillDoEffectAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillDoEffectAnimParam.ExecuteAnim());
			}

			// The skill animation is started, not awaited; this coroutine only waits one frame.
			yield return null;
		}
	}
}
