/*
 * Plays the on-screen side of a buff being applied to unit t. Flags filled in before the call pick
 * the presentation. ExecuteAnim syncs the target with its snapshot, resolves the caster from mine
 * and loads the impact config. When success is set, it takes the first matching branch in this
 * order: flag1, flag2, element/protect, reflect (flag3), or the normal add path. CommonShowFun
 * draws the hit or talent effect, the white flash and the taunt for each branch. Both units' buff
 * bars are refreshed and sameTimeShow is started unawaited at the end, even when success is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project;

public class AddBuffImpactAnimParam : BaseBattleImpactAnimParam
{
    /// <summary>
    /// Handed to AddBuffEffect in the normal branch, and only when flag6 is false.
    /// </summary>
    public List<AnimParam4ShowSkillEffect> animParam4ShowSkillEffects = new List<AnimParam4ShowSkillEffect>();
    /// <summary>
    /// Key passed to ConfImpact.Get; that config's delayEffect2, hitEffect, talentRate and type
    /// steer CommonShowFun.
    /// </summary>
    public int confImpact;
    /// <summary>
    /// Caster position; the BattleHuman it resolves to may be null and is passed as CommonShowFun's
    /// mine argument.
    /// </summary>
    public BattleUnitPos mine;
    public int level;
    public bool isProtect;
    /// <summary>
    /// Any value above -1 selects the protect branch, so 0 selects it and -1 does not.
    /// </summary>
    public int elementPCount;
    public int skillId;
    /// <summary>
    /// When false, no branch runs; only the buff-bar refresh and sameTimeShow happen.
    /// </summary>
    public bool success = false;
    //本sn第一段无法通过immunedList防御
    public bool flag1 = false;
    //本buff第一段可以被免疫
    public bool flag2 = false;
    //免疫时播放特效
    public AnimParamBase animParam4Flag2 = null;
    //免疫时有反弹
    public bool flag3 = false;
    //完全免疫
    public bool flag4 = false;
    //完全免疫时 对自己添加reduce
    public AnimParam4Buffs param4Buffs = null;

    //免疫sleep且没清除对方buff
    public bool flag6 = false;
    /// <summary>
    /// Read only when flag6 is set; it then also requires the target's hp to be above 0 before the
    /// protect text shows.
    /// </summary>
    public bool flag7 = false;
    /// <summary>
    /// Started last as a detached coroutine, so ExecuteAnim does not wait for it.
    /// </summary>
    public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

    /// <summary>
    /// The reflect and resist params below are each yielded only in their own branch; a null one is
    /// skipped.
    /// </summary>
    public BattleUnitAddBuffAnimParam AddBuffAnimParam;
    public BattleUnitAddBuffAnimParam AddReflectBuffAnimParam;
    public BattleUnitAddResistBuffAnimParam AddResistBuffAnimParam;
    public BattleUnitAddResistBuffAnimParam AddReflectResistBuffAnimParam;
    /// <summary>
    /// Normal branch only; both clear animations are yielded before the add animations, so removal
    /// finishes first.
    /// </summary>
    public AnimParam4Buffs ClearSleepBuffAnimParam;
    public AnimParam4Buffs ClearNightmareBuffAnimParam;
    public override IEnumerator ExecuteAnim()
    {
        // Syncing before any UI call makes the text and effects read the target's current logic
        // state.
        var battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(t);
        battleHuman?.SyncWithLogic(t);
        var human = HotSingleton<BattleManager>.Instance.GetBattleHuman(mine);
        var conf = ConfImpact.Get(confImpact);
        // Branches are exclusive and checked top-down, so flag1 wins even if flag2 or flag3 is
        // also set.
        if (success)
        {
            if (flag1)
            {
                // Plays the effects with no protect text.
                CommonShowFun(battleHuman, conf, level, human);
            }
            else if (flag2)
            {
                battleHuman?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                CommonShowFun(battleHuman, conf, level, human);
                if (animParam4Flag2 != null)
                {
                    // The immune effect is awaited after the common effects have been triggered.
                    yield return animParam4Flag2.ExecuteAnim();
                }
            }
            else if (elementPCount > -1 || isProtect)
            {
                // Element count or protect flag: protect text plus the normal effects, with no
                // buff animation.
                battleHuman?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                CommonShowFun(battleHuman, conf, level, human);
            }
            else if (flag3)
            {
                // Reflect path: the reflected buff and resist animations are awaited before the
                // target's own protect text.
                if (AddReflectBuffAnimParam != null)
                {
                    yield return AddReflectBuffAnimParam.ExecuteAnim();
                }
                if (AddReflectResistBuffAnimParam != null)
                {
                    yield return AddReflectResistBuffAnimParam.ExecuteAnim();
                }
                if (flag4)
                {
                    if (param4Buffs != null)
                    {
                        // Detached, so the reduce buffs on the caster play alongside the following
                        // steps.
                        HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(param4Buffs.ExecuteAnim());
                    }
                    // Passing the caster as both target and caster makes the effect land on the
                    // caster itself.
                    CommonShowFun(human, conf, level, human);
                }
                battleHuman?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                CommonShowFun(battleHuman, conf, level, human);
            }
            else
            {
                if (ClearSleepBuffAnimParam != null)
                {
                    yield return ClearSleepBuffAnimParam.ExecuteAnim();
                }
                if (ClearNightmareBuffAnimParam != null)
                {
                    yield return ClearNightmareBuffAnimParam.ExecuteAnim();
                }
                if (AddBuffAnimParam != null)
                {
                    yield return AddBuffAnimParam.ExecuteAnim();
                }
                if (AddResistBuffAnimParam != null)
                {
                    yield return AddResistBuffAnimParam.ExecuteAnim();
                }
                if (flag6)
                {
                    // With no target, the lifted comparison is false, so nothing shows.
                    if (battleHuman?.getHp() > 0 && flag7)
                    {
                        battleHuman?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                    }
                }
                else
                {
                    battleHuman?.AddBuffEffect(conf.type, animParam4ShowSkillEffects);
                }
                // When a resist animation was played, the common effects are skipped.
                if (AddResistBuffAnimParam == null)
                {
                    CommonShowFun(battleHuman, conf, level, human);
                }
            }
        }
        // Runs for every outcome, including when success is false.
        human?.refreshBuffUI();
        battleHuman?.refreshBuffUI();
        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
    }

    /// <summary>
    /// Shows the visual hit for one impact. If the caster's equipment talent impact has the same
    /// sn, that talent effect plays on the caster. Otherwise a config with talentRate entries plays
    /// the hit and a talent animation on the caster, and anything else plays hitEffect[0] on t. The
    /// white flash, extraShowFn and taunt follow. A positive delayEffect2 defers all of this by
    /// that many milliseconds.
    /// </summary>
    void CommonShowFun(BattleHuman t, ConfImpact confImpact, int level, BattleHuman mine, Action extraShowFn = null)
    {
        ConfImpact confEquipImpact = null;
        if (mine != null)
        {
            // Stays null without a caster, so the equipment-talent match below can only succeed
            // when mine is set.
            confEquipImpact = mine.GetEquipmentSkillTalentImpact();
        }
        if (confImpact.delayEffect2 > 0)
        {
            // Milliseconds to seconds, e.g. 500 becomes 0.5 s; the lambda captures t, mine and
            // confEquipImpact for later use.
            UnityUtil.SetTimeOut(confImpact.delayEffect2 / 1000f, () =>
            {
                if (confEquipImpact != null && confEquipImpact.sn == confImpact.sn)
                {
                    MatchEffectManager.showSKillEffectNew2(mine, mine.GetEquipmentSkillTalentEffect());
                }
                else
                {
                    if (confImpact.talentRate.Length > 0)
                    {
                        MatchEffectManager.showSKillEffectNew(mine, confImpact.hitEffect[0], confImpact.delayEffect2);
                        // The suffix comes from the caster's talent skill id: 1003 gives
                        // effect_talentAnimation3, and 1000 gives 0, which is replaced by 6.
                        var skillTalentEffect = mine.TalentsSkillId - 1000;
                        if (skillTalentEffect == 0)
                        {
                            skillTalentEffect = 6;
                        }
                        MatchEffectManager.showSKillEffectNew2(mine, $"effect_talentAnimation{skillTalentEffect}");
                    }
                    else
                    {
                        if (confImpact.hitEffect.Length > 0)
                        {
                            MatchEffectManager.showSKillEffectNew(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                        }
                    }
                }
                ShowWhiteColor(confImpact, t);
                EventHelper.Instance.Do(extraShowFn);
                // The delayed path plays the taunt for any taunt-type impact, without the
                // IsCanSkillBuff check used on the immediate path.
                if (confImpact.type == (int)ImpactType.TAUNT_BUFF)
                {
                    t?.ShowTauntAnim();
                }
            });
        }
        else
        {
            if (confEquipImpact != null && confEquipImpact.sn == confImpact.sn)
            {
                MatchEffectManager.showSKillEffectNew2(mine, mine.GetEquipmentSkillTalentEffect());
            }
            else
            {
                if (confImpact.talentRate.Length > 0)
                {
                    if (mine == null)
                    {
                        // Returning here skips the white flash, extraShowFn and taunt as well.
                        return;
                    }
                    MatchEffectManager.showSKillEffectNew(mine, confImpact.hitEffect[0], confImpact.delayEffect2);
                    var skillTalentEffect = mine.TalentsSkillId - 1000;
                    if (skillTalentEffect == 0)
                    {
                        skillTalentEffect = 6;
                    }
                    MatchEffectManager.showSKillEffectNew2(mine, $"effect_talentAnimation{skillTalentEffect}");
                }
                else
                {
                    if (confImpact.hitEffect.Length > 0)
                    {
                        MatchEffectManager.showSKillEffectNew(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                    }
                }
            }
            ShowWhiteColor(confImpact, t);
            EventHelper.Instance.Do(extraShowFn);
            // The taunt plays only when t exists, the impact is taunt-type and t can take skill
            // buffs.
            if (t != null && confImpact.type == (int)ImpactType.TAUNT_BUFF && t.IsCanSkillBuff())
            {
                t.ShowTauntAnim();
            }
        }
    }
}
