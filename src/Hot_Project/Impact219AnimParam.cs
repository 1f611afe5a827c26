/*
 * Plays a buff-applying impact in order. It checks that the param4Buffs target is on screen, waits
 * for the buff animation, syncs the caster and plays the impact's buff effect. It then waits first
 * for AddbuffAnimParam and then for sameTimeShow. A missing target or caster stops it early.
 */
namespace Hot_Project
{
    using System.Collections;
    using Hot_Project.BattleLogic;

    public class Impact219AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public BattleUnitSnapshot castSnapShot;
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public BattleUnitAddBuffAnimParam AddbuffAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // The target is only looked up here, not synced; when it is missing, even the buff
            // animation is skipped.
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }
            yield return param4Buffs.ExecuteAnim();
            BattleHuman castBattleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.castSnapShot);
            if (castBattleHuman == null)
            {
                yield break;
            }
            castBattleHuman.SyncWithLogic(this.castSnapShot);
            ConfImpact confImpact = this.ConfImpact;
            PlayBuffEffectWithDelay(target, confImpact, castBattleHuman, null, null);
            // Run without a null check, so AddbuffAnimParam must be set whenever the caster is
            // found.
            yield return AddbuffAnimParam.ExecuteAnim();

            yield return sameTimeShow.ExecuteAnim();
            yield return null;
        }

    }
}
