/*
 * Clears every buff on a target that belongs to one configured group, and records what the
 * animation must show. ImpactClearBuffGroup.Execute checks for immunity first, then calls
 * clearBuffWithGroup with the group taken from confImpact.data1. It moves any pending clear effect
 * from the unit into the param, then records the unit's buff state.
 * ImpactClearBuffGroupAnimParam.ExecuteAnim later looks up the on-screen unit from that record and
 * plays either the protect text or the buff animation, followed by the hit effect and any queued
 * effects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearBuffGroup : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance created on first getInstance call.
        /// </summary>
        private static ImpactClearBuffGroup instance;

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact)
        {
            ImpactClearBuffGroupAnimParam param = new ImpactClearBuffGroupAnimParam() {IsImmune = false, ConfImpact = confImpact};
            // On immunity only the target position is stored, so the animation can still find the
            // unit and show the protect text.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                param.IsImmune = true;
                param.param4Buffs.target = BattleUnitPos.Allocate(t);
                return param;
            }
            
            // confImpact.data1 picks the buff group to remove.
            t.clearBuffWithGroup(confImpact.data1);

            if (t.clearBuffEffectAnimParam != null)
            {
                // The effect is handed to sameTimeShow, and the unit's field is nulled so it is
                // not queued twice.
                param.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                t.clearBuffEffectAnimParam = null;
            }
            
            // Recorded after the clear, so the animation shows the reduced buff list.
            param.param4Buffs.Allocate(t);
            return param;
        }

        public static ImpactClearBuffGroup getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactClearBuffGroup();
            }

            return instance;
        }
    }

    public class ImpactClearBuffGroupAnimParam : AnimParamBase
    {
        public bool IsImmune;
        public ConfImpact ConfImpact;
        /// <summary>
        /// Initialized inline so Execute can set its target and call Allocate without a null check.
        /// </summary>
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        /// <summary>
        /// Always present, even when empty, because ExecuteAnim starts it unconditionally in the
        /// non-immune path.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // The unit is looked up by the position stored in param4Buffs; if it is gone, no
            // animation plays.
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }

            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                // SetTimeOut schedules the hit effect after delayEffect2 milliseconds without
                // pausing the coroutine.
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
            else
            {
                // Waits for the buff animation to finish before the hit effect is scheduled.
                yield return param4Buffs.ExecuteAnim();
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
                
                // If the unit blocks buff clearing, the protect text also appears after the buff
                // animation.
                if (!target.IsCanClearBuff())
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                }
                
                // Queued effects are started last as their own coroutine and are not awaited.
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }
        }
    }
}
