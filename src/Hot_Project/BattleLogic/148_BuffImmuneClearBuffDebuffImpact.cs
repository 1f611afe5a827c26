/*
 * Builds the outcome of an impact that strips a target's buffs and debuffs, and the animation
 * object that later replays it. Execute runs on the battle logic side: it either marks the target
 * immune or clears its buffs and debuffs, and returns an ImpactClearBuffDeBuffAnimParam. That
 * param's ExecuteAnim coroutine then finds the on-screen unit by its recorded position and plays
 * the protect text, the buff animation, any queued clear effect and the hit effect.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearBuffDebuff : ImpactFuncInterface
    {
        /// <summary>
        /// Lazily created shared instance handed out by getInstance; Execute keeps no per-call
        /// state in it.
        /// </summary>
        private static ImpactClearBuffDebuff instance;

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model)
        {
            ImpactClearBuffDeBuffAnimParam param = new ImpactClearBuffDeBuffAnimParam() {IsImmune = false, ConfImpact = confImpact};
            // A reflect index or count above -1, or the protect flag, means the target resists;
            // only its position is recorded and nothing is cleared.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                param.target = BattleUnitPos.Allocate(t);
                param.IsImmune = true;
                return param;
            }
            // Buffs are cleared before debuffs, and only the debuff count feeds the task check
            // below.
            t.clearBuff(mine.getConfId(), confImpact.type);

            //使用狄梦失败检查
            int count = t.clearDebuff(); 
            if (count > 0) 
            { 
                // A hero clearing a debuff from an ally voids the recorded task success unless
                // that hero is the one the task record names.
                if (!mine.isMonster() && mine.isMonster() == t.isMonster() && model.task_recordUseImpact4HeroParam.IsSuccess && model.task_recordUseImpact4HeroParam.heroConfId != mine.getConfId())
                {
                    model.task_recordUseImpact4HeroParam.IsSuccess = false;
                }
            }
            if (t.clearBuffEffectAnimParam != null)
            {
                param.sameTimeShow = new AnimParam4SameTimeShow();
                param.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                // The pending effect now belongs to this param; nulling the field keeps a later
                // impact from queuing it again.
                t.clearBuffEffectAnimParam = null;
            }
            // Called after both clears so the recorded buff state is the post-clear state.
            param.Allocate(t, true);
            
            return param;
        }

        public static ImpactClearBuffDebuff getInstance()
        {
            if(instance == null)
            {
                instance = new ImpactClearBuffDebuff();
            }
            return instance;
        }
    }
    
    public class ImpactClearBuffDeBuffAnimParam : AnimParam4Buffs
    {
        public bool IsImmune;
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow sameTimeShow;
        
        public ImpactClearBuffDeBuffAnimParam()
        {
            // Each param gets its own index from IndexGenerator at creation.
            index = IndexGenerator.GetIndex();
        }

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(this.target);
            if (target == null)
            {
                yield break;
            }
            if (IsImmune)
            {
                target?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"),
                    DamageUI.missSkin);
            }
            else
            {
                // The base buff animation is started as a separate coroutine and not awaited, so
                // the protect text and effects below play alongside it.
                BattleManager.Instance.BattleScene.StartCoroutine(base.ExecuteAnim());
                // If the unit cannot have buffs cleared, the protect text is still shown after the
                // buff animation starts.
                if (target != null && !target.IsCanClearBuff())
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"),
                        DamageUI.missSkin);
                }
            }

            if (sameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }

            // delayEffect2 is in milliseconds; for example 500 waits 0.5 seconds before the hit
            // effect.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2/1000f);
            }

            // Reads hitEffect[0], so the config needs at least one hit effect entry.
            MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            ShowWhiteColor(ConfImpact, target);
        }
    }
}
