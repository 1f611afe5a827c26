/*
 * Plays what follows a hero attack as a strict sequence: the skill effect with the caster's power
 * drop, then the post-enemy-attack step, then a debuff-triggered skill. Each step is awaited and
 * skipped when absent, and the base recursion runs last. The round-state flags and the step number
 * are carried but not read here.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class HeroAttackNextAnimParam:AnimParam4Recursion
	{
		public bool enemyAllDead1;
		public bool heroAllDead;
		public bool isRoundOver;
		public int heroAttackNextStep;
		public AfterEnemyAttackAnimParam afterEnemyAttackAnimParam;
		public BattleSkillDoEffectAnimParam skillDoEffect;
		public TriggerSkillAnimParam triggerSkillAnimParam;


		public override System.Collections.IEnumerator ExecuteAnim()
		{
			if (skillDoEffect != null)
			{
				HotLog.Info("技能效果处理");
				BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(skillDoEffect.origin);
				// The skill effect still plays when its caster is missing; only the sync and the
				// power drop are skipped.
				if (battleHuman != null)
				{
					battleHuman.SyncWithLogic(skillDoEffect.origin);
					battleHuman.reducePowerMovie(0);

				}
				else
				{
					HotLog.Error("该技能的施法者为空,被认为是不可能的");
				}

				yield return skillDoEffect.ExecuteAnim();
				yield return new WaitForSeconds(0.2f);
			}

			if (afterEnemyAttackAnimParam != null) 
			{
				yield return afterEnemyAttackAnimParam.ExecuteAnim ();
			}

			if (triggerSkillAnimParam != null)
			{
				TriggerSkillAnimParam triAniParam = triggerSkillAnimParam;
				ConfImpact confImpact = triAniParam.conf;

				if (confImpact != null)
				{
					// Only impact type 290 is played; any other triggered skill is passed over
					// silently.
					if (confImpact.type == (int)ImpactType.Impact290_TriggerSkill_Debuff)
					{
						if (triAniParam.t != null)
						{
							BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(triAniParam.t);

							int actValueTemp = triAniParam.damage;
							int playDamage = triAniParam.playDamage;
							if (target != null)
							{
								target.SyncWithLogic(triAniParam.t);
							}
							yield return new WaitForSeconds(0.16f);
							int showCutTime = 0;

							if (confImpact.cutTime.Length > 0)
							{
								showCutTime = confImpact.cutTime[0];
							}
							if (target != null)
							{
								// Passes playDamage and damage in that order, with the first cut
								// time or 0 if none is set. The UI is skipped when the unit is
								// gone, but the hurt and the effects still play.
								target.GetUI().buffHurt(playDamage, actValueTemp, null, confImpact.buffIcon, showCutTime, true);
							}
							if (triAniParam.BattleUnitHurtAnimParam != null)
							{
								yield return HotSingleton<BattleManager>.Instance.BattleUnitHurtAnim(triAniParam.BattleUnitHurtAnimParam, confImpact);
							}
							if (triAniParam.SameTimeShow != null)
							{
								// Yielding the started coroutine waits for the simultaneous
								// effects to finish, unlike the other callers here, which start
								// them without waiting.
								yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(triAniParam.SameTimeShow.ExecuteAnim());
							}

						}
					}
				}
			}

			yield return base.ExecuteAnim();
		}
	}
}
