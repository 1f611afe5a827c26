/*
 * Replays the weakness-mark impact on the unit in snapshot t. After syncing the unit, it starts
 * the buff-add animations as a concurrent coroutine. When damage was dealt instead, it starts the
 * hurt animation and shows the damage text, HP refresh and hurt movie.
 * Impact354_RecordDebuff.Execute sets only one of the two fields.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact354AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        /// <summary>
        /// Animations for the debuffs moved onto the unit; this stays null when none were moved.
        /// </summary>
        public AnimParam4SameTimeShow AddBuffListAnimParam;
        public HurtDataAnimParam hurtDataAnim;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            if (AddBuffListAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AddBuffListAnimParam
                    .ExecuteAnim());
            }
            if (hurtDataAnim != null)
            {
                // All hurt visuals depend on a hurt animation param being present.
                if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, ConfImpact));
                    if (battleHuman != null)
                        battleHuman.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime,
                            ConfImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null,
                            null, ConfImpact.buffIcon);
                    if (battleHuman != null) battleHuman.GetUI().RefreshHp();

                    battleHuman?.HurtMovie(null);
                }
            }
        }
    }
}
