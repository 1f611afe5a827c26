/*
 * Removes buffs from a target and turns the result into animation params. ImpactClearBuff clears
 * buffs by impact type. Then, by confImpact.data1, it converts the removed count into capped
 * static damage, a power loss, a cut to current max HP, or (value 3) a count added to the caster's
 * Impact16ClearBuff3Count. That count builds up across targets and is spent only when isLast is
 * set: TriggerSkill picks a skill through Execute3's threshold bands, runs Impact428 recovery and
 * resets the count. ImpactClearBuffAll clears all good buffs, and its anim param plays either the
 * protect text or the buff and hit effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
/// <summary>
/// 16-清除buff
/// </summary>
public class ImpactClearBuff : ImpactFuncInterface
{
    /// <summary>
    /// Clears buffs from t for one target of the impact, and clearBuffCount reports how many were
    /// removed. isLast marks the final target, on which the accumulated count-based skill fires.
    /// </summary>
    public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t,
        ConfImpact confImpact, BattleLogicModel model, AbstractBattleUnit mine, ref int clearBuffCount, bool isLast = false)
    {
        ImpactClearBuffAnimParam ret = new ImpactClearBuffAnimParam()
        {IsImmune = false, ConfImpact = confImpact};
        // Element protection, isProtect or element reflection make the target immune and nothing
        // is cleared. TriggerSkill still runs, so an accumulated count can still fire on a final
        // immune target.
        if (elementPCount > -1 | isProtect || elementReflectBuff > -1)
        {
            TriggerSkill(t, confImpact, model, mine, isLast, ret);
            ret.IsImmune = true;
            ret.param4Buffs.target = BattleUnitPos.Allocate(t);
            return ret;
        }

        // clearBuff takes the caster's conf id and the impact type and returns the removed count;
        // data1 then picks what that count is turned into.
        clearBuffCount = t.clearBuff(mine.getConfId(), confImpact.type);
        if (clearBuffCount > 0)
        {
            if (confImpact.data1 == 1)
            {
                //按公式对敌人造成xxx的静态伤害
                int pCalDamage = 0;
                if (clearBuffCount >= confImpact.data2)
                {
                    // Damage is data3 per removed buff, capped at data2 buffs. For example, data3
                    // = 100, data2 = 3 and 5 removed gives 300.
                    pCalDamage = confImpact.data3 * confImpact.data2;
                }
                else
                {
                    pCalDamage = confImpact.data3 * clearBuffCount;
                }

                HurtParam pHurtParam = new HurtParam()
                {
                    damage = pCalDamage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                // Hurt fills realDamage and playAnimDamage on the param, and the animation then
                // uses these in place of the computed value.
                t.Hurt(pHurtParam);
                int pRealDamage = pHurtParam.realDamage;
                pCalDamage = pHurtParam.playAnimDamage;
                ret.hurtDataAnimParam = new HurtDataAnimParam()
                {
                    damage = pCalDamage,
                    playDamage = pRealDamage,
                    confImpact = confImpact,
                    BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam,
                    hurtTarget = BattleUnitSnapshot.Allocate(t)
                };
            }
            else if (confImpact.data1 == 2)
            {
                float pCalPower = 0;
                if (clearBuffCount >= confImpact.data2)
                {
                    // The power change is data3 percent of max power per removed buff, capped at
                    // data2, and only a negative result is applied. Example: data3 = -10, max
                    // power 200 and 2 removed gives -40, so power drops by 40.
                    pCalPower = confImpact.data3 * t.getMaxPower() / 100f * confImpact.data2;
                }
                else
                {
                    pCalPower = confImpact.data3 * t.getMaxPower() / 100f * clearBuffCount;
                }

                if (pCalPower < 0)
                {
                    t.reducePower(-(int) pCalPower);
                    ret.reducePower = (int) pCalPower;
                    ret.powerTarget = BattleUnitSnapshot.Allocate(t);
                }
            }
            else if (confImpact.data1 == 3)
            {
                //     0-1186179[按公式：XX 触发其他技能（type=49，效果读参数3)
                mine.Impact16ClearBuff3Count += clearBuffCount;
            }
            else if (confImpact.data1 == 4)
            {
                //     驱散：可驱散的增益buff（currentnum)）；有参数流血触发，减少：hp上限值且当前hp低于hp上限值（减少幅度=载入基数*currentnum，等效减HP）；（参数1=clean_flag，参数2=buff上限，参数3=ratio/10000）（参数4=minratio/10000)）
                //     3.0增加需求：当拥有抗减疗buff时，不会出现减少最大生命的效果。（参数1=clean_flag，参数2=buff上限，参数3=ratio/10000）
                //取得需要减少的生命
                if (t.getBuffWithType((int) EnumImpactType.EnumImpactType_ResistCutCurMaxHpWhenClearGoodBuff) != null)
                {
                    // A target holding the ResistCutCurMaxHpWhenClearGoodBuff buff shows a resist
                    // and keeps its max HP.
                    AnimParam4Resist anim4Resit = new AnimParam4Resist();
                    anim4Resit.target = BattleUnitPos.Allocate(t);
                    if (ret.sameTimeShow == null)
                    {
                        ret.sameTimeShow = new AnimParam4SameTimeShow();
                    }

                    ret.sameTimeShow.Add(anim4Resit);
                }
                else
                {
                    // Current max HP drops by data3 per removed buff, capped at data2 buffs, with
                    // a floor of data4 percent of real max HP. Example: data3 = 50, data2 = 3 and
                    // 5 removed gives 150; 1000 - 150 = 850 is 85% of a real max of 1000, so with
                    // data4 = 90 the new max becomes 900.
                    var calCurMaxHpTemp = confImpact.data3 * Math.Min(confImpact.data2, clearBuffCount);

                    var calCurMaxHp = t.getCurMaxHp() - calCurMaxHpTemp;

                    //计算比例 小于并等于最小值取配置值
                    var ratio = ((float) calCurMaxHp / (float) t.getRealMaxHp()) * 100;

                    if (ratio < confImpact.data4)
                    {
                        ratio = confImpact.data4 / 100f;
                        calCurMaxHp = (int) (t.getRealMaxHp() * ratio);
                    }

                    t.setCurMaxHp(calCurMaxHp);
                    // Current HP is clamped down to the new cap.
                    if (t.Hp > calCurMaxHp)
                    {
                        t.setCurHp(calCurMaxHp);
                    }

                    ret.cutCurHp = calCurMaxHpTemp;
                    ret.cutCurHpTarget = BattleUnitSnapshot.Allocate(t);
                }
            }
        }

        // Runs for every target but acts only on the last one; see TriggerSkill.
        TriggerSkill(t, confImpact, model, mine, isLast, ret);

        if (t.clearBuffEffectAnimParam != null)
        {
            if (ret.sameTimeShow == null)
            {
                ret.sameTimeShow = new AnimParam4SameTimeShow();
            }

            ret.sameTimeShow.Add(t.clearBuffEffectAnimParam);
            // Cleared after it is taken, so the same clear animation is not replayed by a later
            // call.
            t.clearBuffEffectAnimParam = null;
        }

        ret.param4Buffs.Allocate(t);

        return ret;
    }

    /// <summary>
    /// Turns the accumulated clear count into a skill id: num holds count thresholds and rate holds
    /// the skill id for each band. A count at or above the last threshold uses the last rate entry,
    /// and a count below the first returns null. Otherwise the band i where num[i] &lt;= count &lt;
    /// num[i+1] is used, so num = [1, 3, 5] and count 4 picks rate[1]. The skill is cast by mine
    /// with t as the effect target, and its effect animation is returned.
    /// </summary>
    private object Execute3(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, AbstractBattleUnit mine,
        int clearBuffCount)
    {
        if (mine == null)
        {
            return null;
        }

        if (t == null || t.Hp <= 0 || t.isDead())
        {
            return null;
        }

        int[] pNumArray = confImpact.num;
        if (pNumArray.Length == 0)
        {
            return null;
        }

        int[] pRateArray = confImpact.rate;
        if (pRateArray.Length == 0)
        {
            return null;
        }

        int pSkillId = -1;
        if (clearBuffCount >= pNumArray[pNumArray.Length - 1])
        {
            int tempIndex = pNumArray.Length - 1;
            if (tempIndex >= 0 && tempIndex < pRateArray.Length)
            {
                pSkillId = pRateArray[tempIndex];
            }
        }
        else
        {
            if (clearBuffCount < pNumArray[0])
            {
                return null;
            }

            for (int i = 0; i < pNumArray.Length - 1; ++i)
            {
                if (clearBuffCount >= pNumArray[i] && clearBuffCount < pNumArray[i + 1])
                {
                    int tempIndex = i;
                    if (tempIndex >= 0 && tempIndex < pRateArray.Length)
                    {
                        pSkillId = pRateArray[tempIndex];
                        break;
                    }
                }
            }
        }

        if (pSkillId == -1)
        {
            return null;
        }

        ConfSkill pConfSkill = ConfSkill.Get(pSkillId);
        if (pConfSkill == null)
        {
            return null;
        }

        BattleSkill pBattleSkill = new BattleSkill(model, pConfSkill, mine, mine.getSkillLevel(), false, 0, 0);
        if (mine.isMonster())
        {
            pBattleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), true);
        }
        else
        {
            pBattleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), false);
        }

        pBattleSkill.DoEffect(t);
        BattleSkillDoEffectAnimParam pAnimParam = pBattleSkill.doEffectParam;
        if (pAnimParam != null)
        {
            return pAnimParam;
        }

        return null;
    }

    private void TriggerSkill(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, AbstractBattleUnit mine, bool isLast, ImpactClearBuffAnimParam param)
    {
        // Fires only on the last target, only for the count-triggered clear type, and only when
        // the caster holds a positive count. The count is reset to zero at the end, so the next
        // cast starts from nothing.
        if (!isLast || confImpact.data1 != (int) EnumImpactBuffClearType.TriggerRandomSkillBasedOnCountByClear)
        {
            return;
        }

        if (mine == null || mine.Impact16ClearBuff3Count <= 0)
        {
            return;
        }

        object pAnimParamBase = Execute3(t, confImpact, model, mine, mine.Impact16ClearBuff3Count);
        if (pAnimParamBase != null)
        {
            BattleSkillDoEffectAnimParam pAnimParam = pAnimParamBase as BattleSkillDoEffectAnimParam;
            if (pAnimParam != null)
            {
                param.battleSkillDoEffectAnimParam = pAnimParam;
            }
        }

        // glory164 移除清除buff时，同时恢复自身生命和（攻防血速初）技能；
        // 一 回复 start
        object pAnimResult4H428 =
            Impact428.getInstance().Execute(mine, t, mine.Impact16ClearBuff3Count);
        // Impact428 also uses the accumulated count, and each of its recovery animations is added
        // to sameTimeShow.
        if (pAnimResult4H428 != null)
        {
            if (param.sameTimeShow == null)
            {
                param.sameTimeShow = new AnimParam4SameTimeShow();
            }
            Impact428AnimParam impact428AnimParam = pAnimResult4H428 as Impact428AnimParam;
            if (impact428AnimParam != null)
            {
                foreach (var impactRecoverAnimParam in impact428AnimParam.impactRecoverAnimParams)
                {
                    param.sameTimeShow.Add(impactRecoverAnimParam);
                }
            }
        }

        // 一 回复 end
        mine.Impact16ClearBuff3Count = 0;
    }

    public static ImpactClearBuff getInstance()
    {
        if (instance == null)
        {
            instance = new ImpactClearBuff();
        }

        return instance;
    }

    private static ImpactClearBuff instance = null;
}

/// <summary>
/// 全部清除buff
/// </summary>
public class ImpactClearBuffAll : ImpactFuncInterface
{
    /// <summary>
    /// Removes every good buff from t unless element protection, isProtect or element reflection
    /// makes it immune. In both cases param4Buffs is filled from t at the end.
    /// </summary>
    public object Execute(BattleLogicModel model,int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t,
        ConfImpact confImpact, int level)
    {
        ImpactClearBuffAllAnimParam ret = new ImpactClearBuffAllAnimParam()
            {IsImmune = false, ConfImpact = confImpact};
        if (elementPCount > -1 | isProtect || elementReflectBuff > -1)
        {
            ret.IsImmune = true;
            ret.param4Buffs.target = BattleUnitPos.Allocate(t);
        }
        else
        {
            t.clearAllGoodBuff();

            if (t.clearBuffEffectAnimParam != null)
            {
                ret.sameTimeShow.Add(t.clearBuffEffectAnimParam);

                t.clearBuffEffectAnimParam = null;
            }
        }

        ret.param4Buffs.Allocate(t);
        return ret;
    }

    public static ImpactClearBuffAll getInstance()
    {
        if (instance == null)
        {
            instance = new ImpactClearBuffAll();
        }

        return instance;
    }

    private static ImpactClearBuffAll instance = null;
}

public class ImpactClearBuffAllAnimParam : AnimParamBase
{
    public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
    public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
    public bool IsImmune;
    public ConfImpact ConfImpact;

    public override IEnumerator ExecuteAnim()
    {
        // Plays nothing when the target unit cannot be found in the scene.
        var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
        if (target == null)
        {
            yield break;
        }

        if (IsImmune)
        {
            target?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"),
                DamageUI.missSkin,false,null);
           
            // delayEffect2 is in milliseconds: a positive value such as 500 delays the hit effect
            // and white flash by 0.5 seconds; otherwise they play at once.
            if (ConfImpact.delayEffect2 > 0)
            {
                UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f,
                    () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0],
                            ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0],
                    ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
            }
        }
        else
        {
            // Buff icons and the grouped clear animations run as separate coroutines, and this
            // method ends without waiting for them.
            HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(param4Buffs.ExecuteAnim());

            if (ConfImpact.delayEffect2 > 0)
            {
                UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f,
                    () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0],
                            ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0],
                    ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
            }

            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
}
