/*
 * Drains max HP from a target into the caster and builds the animations for it. Execute lowers the
 * target's current max HP by a configured amount, clamped so it never falls below a configured
 * percentage of the target's real max. It then raises the caster's current max by the same amount
 * and heals the caster. Each visual step is wrapped in an animation parameter object and collected
 * into one AnimParam4SameTimeShow. Logic state changes at once in Execute;
 * Impact527ModifyMaxHpAnimParam only replays the snapshots taken there.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 527 吸血
    /// </summary>
    public class Impact527_BloodSuckingAndRecover : ImpactFuncInterface
    {
        private static Impact527_BloodSuckingAndRecover instance;

        /// <summary>
        /// Returns null without changing anything when either unit is dead or at 0 HP, when model
        /// is null, or when the target has no room left above the floor. level is 1-based and
        /// indexes confImpact.num.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, int level)
        {
            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return null;
        
            if (target == null || target.isDead() || target.Hp <= 0)
                return null;
        
            if (model == null)
                return null;

            var maxHpModifyValue = confImpact.num[level - 1];
        
            int currModifyMaxHp = target.getCurMaxHp() - maxHpModifyValue;
            // Percent of the real max HP the target would keep, on a 0 to 100 scale so it can be
            // compared with data1. Example: real max 1000, current max 1000 and num 300 give 700
            // and 70, which stays above a limit of 50.
            float restMaxHpPercent = (float)currModifyMaxHp / target.getRealMaxHp() * 100f;
        
            var restMaxHpPercentLimit = confImpact.data1;
            if (restMaxHpPercent < restMaxHpPercentLimit)      // 小于参数配置，则生命上限降至配置的百分比值
            {
                // From here the value is a 0 to 1 fraction used in the multiply below. Example:
                // real max 1000, num 600, data1 50: 40 is below 50, so the new max becomes 500 and
                // the drain shrinks to 500.
                restMaxHpPercent = restMaxHpPercentLimit / 100f;
                currModifyMaxHp = (int)(target.getRealMaxHp() * restMaxHpPercent);
                maxHpModifyValue = target.getCurMaxHp() - currModifyMaxHp;
            }
        
            // The drain can be zero or negative when the current max already sits at or below the
            // floor. For example, a current max of 400 against a floor of 500 gives -100, and
            // nothing changes.
            if (maxHpModifyValue <= 0)
                return null;
        
            Impact527AnimParam animParam = new Impact527AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            target.setCurMaxHp(currModifyMaxHp);
            // HP is pulled down so it never exceeds the new max. The snapshot below is taken after
            // this, so it shows the reduced values.
            if (target.Hp > currModifyMaxHp)
                target.setCurHp(currModifyMaxHp);
        
            Impact527ModifyMaxHpAnimParam targetAnimParam = new Impact527ModifyMaxHpAnimParam();         // 目标的最大生命值改变表现
            targetAnimParam.t = BattleUnitSnapshot.Allocate(target);
            targetAnimParam.ConfImpact = confImpact;
            targetAnimParam.modifyMaxHpValue = maxHpModifyValue;
            targetAnimParam.isReduceMaxHp = true;
            animParam.SameTimeShow.Add(targetAnimParam);
        
            // The caster's current max rises by the amount drained, also above its real max, and
            // the same amount is shown and healed.
            int currMaxHp = mine.getCurMaxHp() + maxHpModifyValue;
            mine.setCurMaxHp(currMaxHp);
        
            Impact527ModifyMaxHpAnimParam mineAnimParam = new Impact527ModifyMaxHpAnimParam();             // 自身的最大生命值改变表现
            // This snapshot holds the raised max but not the heal applied further down.
            mineAnimParam.t = BattleUnitSnapshot.Allocate(mine);
            mineAnimParam.ConfImpact = confImpact;
            mineAnimParam.modifyMaxHpValue = maxHpModifyValue;
            mineAnimParam.isReduceMaxHp = false;
            animParam.SameTimeShow.Add(mineAnimParam);

            // 自身恢复生命
            maxHpModifyValue = BattleLogicUtils.GetRecoverModifyValue(maxHpModifyValue, mine);
            var recoverAnim = ImpactRecover.getInstance().Execute(mine, maxHpModifyValue, confImpact, true, false);
            if (recoverAnim != null)
                animParam.SameTimeShow.Add(recoverAnim);

            return animParam;
        }

        /// <summary>
        /// Lazily creates one shared instance on first call; Execute keeps no state between calls.
        /// </summary>
        public static Impact527_BloodSuckingAndRecover getInstance()
        {
            if (instance == null)
                instance = new Impact527_BloodSuckingAndRecover();
            return instance;
        }
    }

    public class Impact527AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        
        /// <summary>
        /// Starts the grouped animations as a separate coroutine on the battle scene and ends at
        /// once, so whoever runs this does not wait for them.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }

    /// <summary>
    /// 生命上限改变表现
    /// </summary>
    public class Impact527ModifyMaxHpAnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public int modifyMaxHpValue;
        public bool isReduceMaxHp;
        
        /// <summary>
        /// Syncs the view unit to snapshot t and waits delayEffect2 milliseconds. It then shows up
        /// or down text chosen by isReduceMaxHp, refreshes the HP bar and plays the first hit
        /// effect. It stops early if no view unit matches t.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;
            
            target.SyncWithLogic(t);
            
            if (ConfImpact.delayEffect2 > 0)
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);

            string key = isReduceMaxHp ? "skill_impact_maxHpDown" : "skill_impact_maxHpUp";
            target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText(key, modifyMaxHpValue), DamageUI.weakSkin, true);
            target.GetUI().RefreshHp(modifyMaxHpValue, false);
            MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
        }
    }
}
