/*
 * Shows the visual result of one skill effect on a friendly target. It finds the target's
 * on-screen unit and the ConfImpact for impactFriend, then branches on the impact type to show
 * hurt, recover, revive, match-reset, debuff-clear or custom animations from impactAnimParam. Most
 * sub-animations start as independent coroutines on the battle scene. The probabilistic revive,
 * the match reset and any dictionary entry are waited on instead. When success is false, the
 * failure-check animation plays instead of any branch. callBack is raised at the end and on both
 * early exits, so a listener is notified even when nothing is shown.
 */
namespace Hot_Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class BattleSkillSkillEffectFriendAnimParam : AnimParamBase
    {
        public BattleUnitSnapshot t;

        public BattleUnitPos mine;

        /// <summary>
        /// When set and the caster is not a minion, the hurt branch adds an extra impact effect at
        /// the target's bottom point.
        /// </summary>
        public bool commonAttack;

        /// <summary>
        /// Raised after the chosen branch finishes, or on either early exit when the unit or the
        /// config is missing.
        /// </summary>
        public event Action callBack;

        public int skillID;

        /// <summary>
        /// Impact id looked up in ConfImpact; that config's type picks the branch in ExecuteAnim.
        /// </summary>
        public int impactFriend;

        public ImpactAnimParam impactAnimParam;

        /// <summary>
        /// False skips every impact branch and plays CheckSkillEffectSuccessAnimParam instead, so
        /// that field must be set in that case.
        /// </summary>
        public bool success;
        /// <summary>
        /// Keyed by impact type and read only in the final fallback branch, where a matching entry
        /// is run and waited on.
        /// </summary>
        public Dictionary<int, AnimParamBase> ShowSkillImpactAnimDict = new Dictionary<int, AnimParamBase>();

        public BattleItemResetMatch3AnimParam resetMatch3AnimParam;

        /// <summary>
        /// Started only in the hurt branch; the other branches use impactAnimParam.sameTimeShow
        /// instead.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public CheckSkillEffectSuccessAnimParam CheckSkillEffectSuccessAnimParam;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleModel battleInfo = HotSingleton<BattleManager>.Instance.battleInfo;
            BattleHuman battleHuman = battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                if (this.callBack != null)
                {
                    this.callBack();
                }
                yield break;
            }
            // A missing config ends the animation the same way a missing unit does: callBack
            // first, then exit.
            ConfImpact confImpact = ConfImpact.Get(this.impactFriend);
            
            if (confImpact == null)
            {
                if (this.callBack != null)
                {
                    this.callBack();
                }
                yield break;
            }
            
            if (this.success)
            {
                int damage = this.impactAnimParam.damage;
                int realDamage = this.impactAnimParam.realDamage;
                // Hurt types show the hit effect from caster to target, then the damage numbers.
                // This branch and several others read hitEffect[0], so the config needs at least
                // one hit effect.
                if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
                {
                    BattleHuman mineHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(this.mine);
                    MatchEffectManager.showSKillEffect(battleHuman, confImpact.hitEffect[0],
                        confImpact.delayEffect2, mineHuman, null);
                    if (this.commonAttack && !mineHuman.IsMinion)
                    {
                        MatchEffectManager.showBingzhongzhuangji_hero(battleHuman.getSkillBottomPoint());
                    }
                        battleHuman.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime,
                            confImpact.delayTime, damage, realDamage, null, null,
                            "","");

                        // Started without waiting, so control moves on to callBack while this
                        // animation is still playing.
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                           this.sameTimeShow.ExecuteAnim());
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.RECOVER || confImpact.type == (int)BattleLogic.ImpactType.Impact424)
                {

                    if (this.impactAnimParam.BattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            this.impactAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                        // The heal number is shown only when the recover param carries an Impact47
                        // sub-param; the value shown is RealRecover.
                        if (this.impactAnimParam.BattleUnitRecoverAnimParam.MImpact47AnimParam != null)
                        {
                            int buffGet = this.impactAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                            float firstCutTime = 0f;
                            if (confImpact.cutTime.Length != 0)
                            {
                                firstCutTime = confImpact.cutTime[0];
                            }
                            // The icon resolves the same way whether or not the 450 reset
                            // happened; only isNormal changes. For example, an icon "x" with the
                            // reset flag gives icon "x" and isNormal false, while an empty icon
                            // keeps isNormal true.
                            string buffIcon = string.IsNullOrEmpty(confImpact.buffIcon) ? "" : confImpact.buffIcon;
                            bool isNormal = true;
                            if (this.impactAnimParam.BattleUnitRecoverAnimParam.IsSuccessResetByImpact450)
                            {
                                if (!string.IsNullOrEmpty(confImpact.buffIcon))
                                {
                                    buffIcon = confImpact.buffIcon;
                                    isNormal = false;
                                }
                            }
                            battleHuman.GetUI().skillRecover(buffGet, confImpact.delayTime, null, 
                                buffIcon, firstCutTime, "huixue_fnt", isNormal);
                        }
                    }
                    if (this.impactAnimParam.OverFlowConvertAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            this.impactAnimParam.OverFlowConvertAnimParam.ExecuteAnim());
                    }
                    if (this.impactAnimParam.sameTimeShow != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            this.impactAnimParam.sameTimeShow.ExecuteAnim());
                    }
                    // The white flash fires from the effect's callback and uses the first cut
                    // time, or 0 when cutTime is empty.
                    MatchEffectManager.showSKillEffect(battleHuman, confImpact.hitEffect[0],
                        confImpact.delayEffect2, null, () =>
                        {
                            float firstCutTime = 0f;
                            if (confImpact.cutTime.Length != 0)
                            {
                              firstCutTime = confImpact.cutTime[0];
                            }
                            battleHuman.GetUI().ShowWhiteColor(firstCutTime);
                        });
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.REVIVE)
                {
                    // Nothing is shown when canCanRevive is false. Otherwise the unit is revived
                    // with reviveHp before it is synced to the snapshot, and then the revive movie
                    // plays with that same hp.
                    if (this.impactAnimParam.canCanRevive)
                    {
                        int newHp = this.impactAnimParam.reviveHp;
                        battleHuman.revive(newHp);
                        battleHuman.SyncWithLogic(this.impactAnimParam.t);
                        battleHuman.reviveMovie(newHp);
                        MatchEffectManager.showSKillEffect(battleHuman, confImpact.hitEffect[0],
                            confImpact.delayEffect2, null, null);
                        if (this.impactAnimParam.sameTimeShow != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                this.impactAnimParam.sameTimeShow.ExecuteAnim());
                        }
                    }
                }
               
                else if (confImpact.type == (int)BattleLogic.ImpactType.Impact371_ReviveByProbability)
                {
                    if (this.impactAnimParam.animParam4Revive != null)
                    {
                        // Yielding the started coroutine waits for the revive animation to end
                        // before sameTimeShow starts.
                        yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(this.impactAnimParam.animParam4Revive.ExecuteAnim());
                        if (this.impactAnimParam.sameTimeShow != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                this.impactAnimParam.sameTimeShow.ExecuteAnim());
                        }
                    }
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.Impact549_ReviveByDeadFriendNum)
                {
                    // This type has no effect of its own here; only the shared sameTimeShow plays.
                    if (this.impactAnimParam.sameTimeShow != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            this.impactAnimParam.sameTimeShow.ExecuteAnim());
                    }
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.RESET_MATCH)
                {
                    MatchEffectManager.showSKillEffect(battleHuman, confImpact.hitEffect[0],
                        confImpact.delayEffect2, null, null);
                    // Waits for the board reset animation, so callBack fires only after the grid
                    // has been redrawn.
                    yield return HotSingleton<Calculate4>.Instance.ResetMatch3Anim(resetMatch3AnimParam);
                }
                else
                {
                    // Clear-debuff and resist types first update the caster: they sync it to
                    // impactAnimParam.mine, start the add-power animation, and play the power
                    // movie only when power is above zero.
                    if (confImpact.type == (int)BattleLogic.ImpactType.CLEAR_DEBUFF || confImpact.type == (int)BattleLogic.ImpactType.TALENTS_Resist_74)
                    {
                        if (this.impactAnimParam.mine != null)
                        {
                            BattleHuman mineHuman =
                                HotSingleton<BattleManager>.Instance.GetBattleHuman(this.mine);
                            mineHuman.SyncWithLogic(this.impactAnimParam.mine);
                            int power = this.impactAnimParam.power;
                            if (this.impactAnimParam.MBattleUnitAddPowerAnimParam != null)
                            {
                                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                    this.impactAnimParam.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                            }
                            if (power > 0)
                            {
                                mineHuman.addPowerMovie(0);
                            }
                        }
                    }

                    // After the debuff handling above, any impact type with an entry in the
                    // dictionary also runs that entry and waits for it.
                    if (this.ShowSkillImpactAnimDict.TryGetValue(confImpact.type, out var baseAnimParam))
                    {
                        yield return baseAnimParam.ExecuteAnim();
                    }
                }
            }
            else
            {
                // Failure path; it is waited on so callBack fires after the failure display.
                yield return this.CheckSkillEffectSuccessAnimParam.ExecuteAnim();
            }
            if (this.callBack != null)
            {
                this.callBack();
            }
        }
    }
}
