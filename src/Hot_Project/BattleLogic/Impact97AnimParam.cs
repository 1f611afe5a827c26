/*
 * Plays the animation for one Impact97 result on its target. ExecuteAnim finds the scene unit for
 * param4Buffs.target and shows either the protect text or the buff-change animation along with the
 * hit effect, optionally after a delay. It then queues DoTween, which starts the animations for
 * the handed-out buffs, the follow-up skill and the same-time group as separate coroutines.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact97AnimParam : AnimParamBase
    {
        /// <summary>
        /// Holds the target's position, and when the result is not immune it also drives the buff
        /// animation played before DoTween.
        /// </summary>
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        public bool IsImmune;
        /// <summary>
        /// Holds the hurt, heal, power and dragon-slayer animations gathered by Impact97; DoTween
        /// starts them last.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public ConfImpact ConfImpact;
        /// <summary>
        /// Holds one entry per handled unit from AddBuffToFriend, and is null when the impact was
        /// not the last hit.
        /// </summary>
        public List<AnimParamBase> addBuffList;
        public BattleSkillDoEffectAnimParam skillEffect;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }
            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"),
                    DamageUI.missSkin);
                // delayEffect2 is in milliseconds, so 500 waits 0.5 seconds before the hit effect.
                // hitEffect must hold at least one entry.
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2,
                        null, null);
                    ShowWhiteColor(ConfImpact, target);
                    EventHelper.Instance.Do(() => { DoTween(); });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2,
                        null, null);
                    ShowWhiteColor(ConfImpact, target);
                    EventHelper.Instance.Do(() => { DoTween(); });
                }
            }
            else
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2,
                        null, null);
                    ShowWhiteColor(ConfImpact, target);
                    // Waiting for param4Buffs to finish makes the target's buff change play before
                    // the handed-out buffs appear on allies.
                    yield return param4Buffs.ExecuteAnim();
                    EventHelper.Instance.Do(() => { DoTween(); });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2,
                        null, null);
                    ShowWhiteColor(ConfImpact, target);
                    yield return param4Buffs.ExecuteAnim();
                    EventHelper.Instance.Do(() => { DoTween(); });
                }
            }
        }

        void DoTween()
        {
            if (addBuffList != null)
            {
                for (int i = 0; i < addBuffList.Count; i++)
                {
                    var item = addBuffList[i];
                    if (item == null)
                    {
                        // The loop stops at the first null entry, and later entries are not
                        // started. Each started animation runs as its own coroutine on the battle
                        // scene without being awaited, so they all play at the same time.
                        break;
                    }
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(item.ExecuteAnim());
                }
            }
            if (skillEffect != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillEffect.ExecuteAnim());
            }
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
