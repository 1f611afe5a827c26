/*
 * Shows that a skill effect landed. After confirming that both caster and target exist, it picks
 * which effect to play and on whom, then optionally replays an attached hurt, and finally starts
 * the simultaneous effects without awaiting them. For enemies, an equipment talent impact matching
 * the config plays its effect on the caster; a configured talent rate plays the hit effect and a
 * numbered talent animation on the caster; otherwise the hit effect goes on the target. For
 * non-enemies, the hit effect goes on the target through showSKillEffect instead of
 * showSKillEffectNew.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class CheckSkillEffectSuccessAnimParam : AnimParamBase
	{
		public BattleUnitPos Target;
		public BattleUnitPos MineSnapshot;
		public bool IsEnemy;
		public ConfImpact ConfImpact;
		public HurtDataAnimParam hurtDataAnim4Impact67;
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman mine = HotSingleton<BattleManager>.Instance.GetBattleHuman(MineSnapshot);
			if (mine == null)
			{
				yield break;
			}

			BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(Target);
			if (target == null)
			{
				yield break;
			}

			if (IsEnemy)
			{
				//英雄宝典

				ConfImpact confImpact = mine.GetEquipmentSkillTalentImpact();
				if (confImpact != null && confImpact.sn == ConfImpact.sn)
				{
					MatchEffectManager.showSKillEffectNew2(mine, mine.GetEquipmentSkillTalentEffect(), null); 
				}
				else if (ConfImpact.talentRate.Length > 0)//怪技能触发
				{
					// An empty hitEffect list only logs an error; the talent animation below still
					// plays.
					if (ConfImpact.hitEffect == null || ConfImpact.hitEffect.Length == 0)
					{
						LogUtil.LogError("impact表中sn:" + ConfImpact.sn + "配置的hitEffect数组为空或者数组长度不对了");
					}
					else
					{
						MatchEffectManager.showSKillEffectNew(mine, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
					}

					// A TalentsSkillId of 1003 gives effect_talentAnimation3, while 1000 gives 0,
					// which is mapped to 6.
					int talentSnapshotSkillId = mine.TalentsSkillId - 1000;

					if (talentSnapshotSkillId == 0)
					{
						talentSnapshotSkillId = 6;
					}
					MatchEffectManager.showSKillEffectNew2(mine, "effect_talentAnimation" + talentSnapshotSkillId, null);
				}
				else
				{
					if (ConfImpact.hitEffect == null || ConfImpact.hitEffect.Length == 0)
					{
						LogUtil.LogError("impact表中sn:" + ConfImpact.sn + "配置的hitEffect数组为空或者数组长度不对了");
					}
					else
					{
						MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null); 
					}
				}
			}
			else
			{
				if (ConfImpact.hitEffect == null || ConfImpact.hitEffect.Length == 0)
				{
					LogUtil.LogError("impact表中sn:" + ConfImpact.sn + "配置的hitEffect数组为空或者数组长度不对了");
				}
				else
				{
					MatchEffectManager.showSKillEffect(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
				}
			}

			// The attached hurt syncs the hurt unit, starts its hurt animation without awaiting
			// it, shows damage numbers, refreshes HP and plays the hit motion; a missing hurt unit
			// skips all of it.
			if (hurtDataAnim4Impact67 != null && hurtDataAnim4Impact67.BattleUnitHurtAnimParam != null)
			{
				BattleHuman hurtHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim4Impact67.hurtTarget);
				if (hurtHuman != null)
				{
					hurtHuman.SyncWithLogic(hurtDataAnim4Impact67.hurtTarget);

					ConfImpact impact = hurtDataAnim4Impact67.confImpact;
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim4Impact67.BattleUnitHurtAnimParam, impact));

					if (hurtHuman != null)
					{ //显示伤害数值
						hurtHuman.GetUI().skillHurt(impact, impact.hitNum, impact.hitTime, impact.delayTime, hurtDataAnim4Impact67.damage, hurtDataAnim4Impact67.playDamage, null, null, impact.buffIcon, "");

					}
					//显示伤害
					if (hurtHuman != null)
					{
						hurtHuman.GetUI().RefreshHp(0);
					}
					if (hurtHuman != null)
					{
						hurtHuman.HurtMovie(null, null, null);

					}
				}
			}

			// Starts even when the config has no hit effect, but not when the caster or target was
			// missing.
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
		}
	}
}
