/*
 * Shows the result of a heal on StartHuman in one of three ways. It can show damage from a cure
 * turned into damage (confImpact292), damage from a treatment backlash (confImpact352), or a
 * normal heal number with an optional extra animation. IsCureToDamage is checked first, so it wins
 * when both flags are set. After the branch, up to four optional follow-up animations start as
 * independent coroutines. The method returns without waiting for any of them.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class Impact47AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot StartHuman;
        /// <summary>
        /// Heal amount shown as text in the normal branch.
        /// </summary>
        public int BuffGet;
        public int RealAddHpResult;
        public Impact213AnimParam NoMovieAnimParam;
        /// <summary>
        /// Takes priority over isTreatBacklash; when it is set, confImpact292 must be set as well,
        /// because its fields are read.
        /// </summary>
        public bool IsCureToDamage;
        public ConfImpact confImpact292;
        public bool isTreatBacklash;
        /// <summary>
        /// Config read in the backlash branch; it must be set whenever isTreatBacklash is true and
        /// IsCureToDamage is false.
        /// </summary>
        public ConfImpact confImpact352;

        /// <summary>
        /// realDamage and animDamage are passed together to skillHurt in both damage branches.
        /// </summary>
        public int realDamage;
        public int animDamage;
        public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;

        public AnimParam4SameTimeShow MEnemyMinionAbsorbCureAnimParam;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;
        public SpecialDemonMinionDeadAnimParam specialDemonMinionDeadAnimParam;
        public AnimParam4SameTimeShow SameTimeShow;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman startHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.StartHuman);
            if (startHuman == null)
            {
                yield break;
            }

            if (this.IsCureToDamage)
            {
 
                startHuman.SyncWithLogic(this.StartHuman);
                // The hurt coroutine is started whether or not BattleUnitHurtAnimParam is set, but
                // the damage numbers below need it.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(this.BattleUnitHurtAnimParam, this.confImpact292));

                if (this.BattleUnitHurtAnimParam != null && startHuman != null)
                {
                    startHuman.GetUI().skillHurt(this.confImpact292, this.confImpact292.hitNum, this.confImpact292.hitTime, this.confImpact292.delayTime, this.animDamage, this.realDamage, null, null, this.confImpact292.buffIcon, "");
                }
                if (startHuman != null)
                {
                    // The HP bar is refreshed before the hurt movie, so the bar already shows the
                    // new HP when the movie plays.
                    startHuman.GetUI().RefreshHp(0, false);
                }
                if (startHuman != null)
                {
                    startHuman.HurtMovie(null, null, null, null);
                }
            }
            else if (this.isTreatBacklash)
            {
                startHuman.SyncWithLogic(StartHuman);
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(this.BattleUnitHurtAnimParam, this.confImpact352));

                if (this.BattleUnitHurtAnimParam != null && startHuman != null)
                {
                    startHuman.GetUI().skillHurt(this.confImpact352, this.confImpact352.hitNum, this.confImpact352.hitTime, this.confImpact352.delayTime, this.animDamage, this.realDamage, null, null, this.confImpact352.buffIcon, "");
                }
                if (startHuman != null)
                {
                    startHuman.GetUI().RefreshHp(0, false);
                }
                if (startHuman != null)
                {
                    startHuman.HurtMovie(null, null, null, null);
                }
            }

            else
            {
                startHuman.SyncWithLogic(StartHuman);
                // Normal heal text uses no delay, no icon and the default style.
                startHuman.GetUI().skillRecover(this.BuffGet, 0f, null, "", 0f, "huixue_fnt", true);
                if (this.NoMovieAnimParam != null)
                {
                    // The extra heal animation is started and not waited on.
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.NoMovieAnimParam.ExecuteAnim());
                }
            }

            if (this.MEnemyMinionAbsorbCureAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.MEnemyMinionAbsorbCureAnimParam.ExecuteAnim());
            }
            if (this.RefreshMinionListAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.RefreshMinionListAnimParam.ExecuteAnim());
            }
            if (this.specialDemonMinionDeadAnimParam != null)
            {
                // Plays the sameTimeShow of the demon-minion param, which must therefore be set
                // whenever that param is set.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.specialDemonMinionDeadAnimParam.sameTimeShow.ExecuteAnim());
            }
            if (this.SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.SameTimeShow.ExecuteAnim());
            }
         
            yield break;
        }
    }
}
