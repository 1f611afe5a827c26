/*
 * Plays the client side of a hurt event from battle logic. It finds the on-screen unit for the
 * logged target and syncs it with its snapshot. It then starts the unit hurt animation, shows the
 * damage numbers, refreshes the HP bar and plays the hurt movie. Last, it starts any effects
 * bundled to show at the same moment. Both animations run as separate coroutines, so this
 * coroutine ends after one frame without waiting for them.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact445EnemyGetHurtAnimParam : AnimParamBase
    {
        public HurtDataAnimParam hurtDataAnim;
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (hurtDataAnim != null && hurtDataAnim.BattleUnitHurtAnimParam != null)
            {
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim.hurtTarget);
                ConfImpact confImpact = hurtDataAnim.confImpact;
                if (battleHuman != null)
                {
                    // The sync runs before the UI calls below, so they show the state recorded in
                    // the snapshot.
                    battleHuman.SyncWithLogic(hurtDataAnim.hurtTarget);
                    if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, confImpact));
                    }
                    battleHuman.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null, null, confImpact.buffIcon, "");
                    battleHuman.GetUI().RefreshHp(0, false);
                    battleHuman.HurtMovie(null, null, null, null);
                }
            }

            // This runs even when the hurt data is missing or the unit is not found, because these
            // effects do not depend on the hurt target.
            if (sameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }

            yield return null;
        }
    }
}
