/*
 * Plays the view side of a debuff transfer: first the effects on the source unit, then, through a
 * callback, the receiver's sync, effect and buff refresh. ExecuteAnim finds the source from
 * param4Buffs.target and stops if it has no view. In the immune case it shows the protect text; in
 * the normal case it also plays the source's buff-bar snapshot. Both cases hand off to cum through
 * EventHelper, which updates FriendHuman and starts the addBuff sequence, and SameTimeShow starts
 * last.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact158AnimParam : AnimParamBase
    {
        /// <summary>
        /// Animations for buffs landing on the receiver; cum starts them after the receiver view
        /// has been synced.
        /// </summary>
        public AnimParam4SameTimeShow addBuff=new AnimParam4SameTimeShow();
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();

        public bool IsImmune;

        public ConfImpact ConfImpact;

        /// <summary>
        /// Snapshot of the receiving unit, used by cum to find and sync its view.
        /// </summary>
        public BattleUnitSnapshot FriendHuman;

        /// <summary>
        /// Extra results played in parallel after the main effect, such as the power change on
        /// immunity or the immediate clearing of a dragon-slayer enhancement.
        /// </summary>
        public AnimParam4SameTimeShow SameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }

            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin, false);
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    // delayEffect2 is in milliseconds; e.g. 500 waits 0.5 seconds before the hit
                    // effect.
                    yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(this.ConfImpact, target);
                    EventHelper.Instance.Do(cum);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(this.ConfImpact, target);
                    EventHelper.Instance.Do(cum);
                }
            }
            else
            {
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(this.ConfImpact, target);
                    HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(this.param4Buffs.ExecuteAnim());
                    EventHelper.Instance.Do(cum);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(this.ConfImpact, target);
                    HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(this.param4Buffs.ExecuteAnim());
                    EventHelper.Instance.Do(cum);
                }
            }
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
        /// <summary>
        /// Receiver callback: syncs the receiving view to its logic snapshot, plays the effect
        /// whose id is in ConfImpact.data1, refreshes the buff icons, and plays the taunt animation
        /// if the unit now has a taunt buff.
        /// </summary>
        void cum()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.FriendHuman);
            if (battleHuman != null)
            {
                battleHuman.SyncWithLogic(this.FriendHuman);
                MatchEffectManager.showSKillEffectNew(battleHuman, this.ConfImpact.data1, this.ConfImpact.delayEffect2);
                ShowWhiteColor(this.ConfImpact, battleHuman);
                battleHuman.refreshBuffUI();
                if (battleHuman.GetBuffWithType((int)ImpactType.TAUNT_BUFF) != null)
                {
                    battleHuman.ShowTauntAnim();
                }
            }
            if (addBuff != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addBuff.ExecuteAnim());
            }
        }
    }
}
