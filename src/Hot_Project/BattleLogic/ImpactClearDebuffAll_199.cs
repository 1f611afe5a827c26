/*
 * Removes every debuff from a target and records the animation of the result.
 * ImpactClearDebuffAll.Execute either marks immunity or calls clearAllDebuff and takes over any
 * pending clear effect. A hero clearing an ally's debuffs can void the recorded task success.
 * Unlike the sibling impacts, it records the target's buff state in every case.
 * ImpactClearDeBuffAllAnimParam.ExecuteAnim waits out the configured delay and plays the hit
 * effect, then, when not immune, waits for the buff animation and starts the queued effects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearDebuffAll : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance created lazily by getInstance.
        /// </summary>
        private static ImpactClearDebuffAll instance;

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model)
        {
            ImpactClearDeBuffAllAnimParam param = new ImpactClearDeBuffAllAnimParam() {IsImmune = false, ConfImpact = confImpact};
            // A resist signal only sets the immune flag; the target's state is still recorded
            // below.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                param.IsImmune = true;
            }
            else
            {
                int clearedCount = t.clearAllDebuff(); 
                // The pending clear effect is taken even when nothing was cleared, and the field
                // is nulled so it is not queued twice.
                if (t.clearBuffEffectAnimParam != null)
                {
                    param.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }

                if (clearedCount > 0)
                {
                    // Only applies when at least one debuff was removed, and not when the recorded
                    // hero itself is the caster.
                    if (!mine.isMonster() && mine.isMonster() == t.isMonster()&& model.task_recordUseImpact4HeroParam.IsSuccess && model.task_recordUseImpact4HeroParam.heroConfId != mine.getConfId())
                    {
                        model.task_recordUseImpact4HeroParam.IsSuccess = false;
                    }
                }
            }
            
            // Runs for both outcomes, giving the animation its target position; no second argument
            // is passed here, unlike ImpactClearDebuff.
            param.param4Buffs.Allocate(t);
            
            return param;
        }

        public static ImpactClearDebuffAll getInstance()
        {
            if(instance == null)
            {
                instance = new ImpactClearDebuffAll();
            }
            return instance;
        }
    }
    
    public class ImpactClearDeBuffAllAnimParam : AnimParamBase
    {
        public bool IsImmune;
        public ConfImpact ConfImpact;
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // The unit is found from the position stored by Allocate; if it is gone, nothing
            // plays.
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }
            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                if (ConfImpact.delayEffect2 > 0)
                {
                    // Unlike the siblings, this coroutine really waits delayEffect2 milliseconds,
                    // for example 300 gives 0.3 seconds, before the hit effect.
                    yield return new WaitForSeconds(ConfImpact.delayEffect2/1000f);
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
            else
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2/1000f);
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);

                    // The buff animation is awaited only after the hit effect, so the icons update
                    // after the effect appears.
                    yield return param4Buffs.ExecuteAnim();
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                    
                    yield return param4Buffs.ExecuteAnim();
                }
                
                // Queued effects start only in the non-immune branch, as a separate coroutine that
                // is not awaited.
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }
        }
    }
}
