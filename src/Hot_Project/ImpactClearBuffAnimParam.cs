/*
 * Plays a buff-clear impact on the unit named by param4Buffs.target and any side effects carried
 * with it. It shows protect text with the hit effect when IsImmune is set. Otherwise it starts the
 * clear animation and the hit effect, adding protect text if the unit cannot be cleared. It then
 * plays, when present, a hurt on another unit, a power reduction, and a current-hp cut. Last, it
 * starts sameTimeShow and the skill effect as detached coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;
public class ImpactClearBuffAnimParam : AnimParamBase
{
    /// <summary>
    /// Selects the immune presentation, in which param4Buffs is never played.
    /// </summary>
    public bool IsImmune;
    public ConfImpact ConfImpact;
    /// <summary>
    /// Its target decides which unit is looked up, so it must be set before ExecuteAnim runs.
    /// </summary>
    public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
    public HurtDataAnimParam hurtDataAnimParam;
    public AnimParam4SameTimeShow sameTimeShow;
    public BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam;
    public BattleUnitSnapshot powerTarget;
    /// <summary>
    /// Only a negative value triggers the power animation, which receives its magnitude, e.g. -30
    /// plays 30.
    /// </summary>
    public int reducePower;
    public BattleUnitSnapshot cutCurHpTarget;
    /// <summary>
    /// Only a positive value triggers the hp-cut text and effect on cutCurHpTarget.
    /// </summary>
    public int cutCurHp;
    public override IEnumerator ExecuteAnim()
    {
        var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
        if (battleHuman == null)
        {
            yield break;
        }
        // A missing or dead target ends everything, including the hurt, power, hp cut and trailing
        // animations.
        if (battleHuman.isDead())
        {
            yield break;
        }
        if (IsImmune)
        {
            battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            if (ConfImpact.delayEffect2 > 0)
            {
                // Deferred with a timer, not a wait, so this coroutine carries on to the side
                // effects right away.
                UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                {
                    MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, battleHuman);
                });
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, battleHuman);
            }
        }
        else
        {
            // Started detached, so the clear animation overlaps the hit effect below.
            HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(param4Buffs.ExecuteAnim());
            if (ConfImpact.delayEffect2 > 0)
            {
                UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                {
                    MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, battleHuman);
                });
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, battleHuman);
            }
            // The protect text is added after the clear was started whenever the unit cannot have
            // buffs cleared.
            if (!battleHuman.IsCanClearBuff())
            {
                battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            }
        }

        if (hurtDataAnimParam != null)
        {
            var para = hurtDataAnimParam;
            // The hurt can land on a unit other than the cleared one, with its own config and
            // damage numbers.
            var hurtHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(para.hurtTarget);
            if (hurtHuman != null)
            {
                hurtHuman.SyncWithLogic(para.hurtTarget);
                if (para.BattleUnitHurtAnimParam != null)
                {
                    // Started detached, so the damage text below appears while the hurt animation
                    // plays.
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(para.BattleUnitHurtAnimParam));
                }

                var impactCfg = para.confImpact;
                hurtHuman?.GetUI().skillHurt(impactCfg, impactCfg.hitNum, impactCfg.hitTime, impactCfg.delayTime, para.damage, para.playDamage, null, null, impactCfg.buffIcon);
                hurtHuman?.GetUI().RefreshHp(0, false);
                hurtHuman?.HurtMovie(null);
            }
        }

        if (reducePower < 0)
        {
            var powerHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(powerTarget);
            if (powerHuman != null)
            {
                powerHuman.SyncWithLogic(powerTarget);
                // The power animation receives the positive amount.
                powerHuman.reducePowerMovie(Mathf.Abs(reducePower));
            }
        }

        if (cutCurHp > 0)
        {
            var curHpT = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(cutCurHpTarget);
            if (curHpT == null)
            {
                // A missing hp-cut target ends the coroutine here, so sameTimeShow and the skill
                // effect are not started.
                yield break;
            }
            curHpT.SyncWithLogic(cutCurHpTarget);
            if (ConfImpact.delayEffect2 > 0)
            {
                // Unlike the timers above, this wait holds the coroutine, so sameTimeShow and the
                // skill effect start after it.
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                curHpT.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_impact_maxHpDown", cutCurHp), DamageUI.weakSkin);
                curHpT.GetUI().RefreshHp(cutCurHp, false);
                MatchEffectManager.showSKillEffectNew(curHpT, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            else
            {
                curHpT.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_impact_maxHpDown", cutCurHp), DamageUI.weakSkin);
                curHpT.GetUI().RefreshHp(cutCurHp, false);
                MatchEffectManager.showSKillEffectNew(curHpT, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
        }

        // Unlike the other impact params, sameTimeShow here may be null and is checked first.
        if (sameTimeShow != null)
        {
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }

        if (battleSkillDoEffectAnimParam != null)
        {
            // Started last and detached, so nothing in this coroutine waits for the skill effect.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
        }
    }
}
