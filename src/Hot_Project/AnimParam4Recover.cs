/*
 * Plays a heal on a displayed unit. After syncing the unit from the snapshot, it starts the
 * optional per-unit recover animation as its own coroutine. Only when that animation carries an
 * MImpact47AnimParam does it show the healed amount as a number. The impact's first hit effect
 * then plays with a callback that flashes the unit white, so confImpact must be set even when
 * param is null.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Recover : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public BattleUnitRecoverAnimParam param;

        public ConfImpact confImpact;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (recoverTarget != null)
            {
                recoverTarget.SyncWithLogic(target);
                if (param != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                    if (param.MImpact47AnimParam != null)
                    {
                        int realRecover = param.RealRecover;
                        float whiteTime = 0f;
                        // White time is the impact's first cut time, or 0 when the array is empty;
                        // the effect callback below uses the same rule.
                        if (confImpact.cutTime.Length > 0)
                        {
                            whiteTime = confImpact.cutTime[0];
                        }
                        recoverTarget.GetUI().skillRecover(realRecover, confImpact.delayTime, null, "", whiteTime, "huixue_fnt");
                    }
                }
                MatchEffectManager.showSKillEffect(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2, null, delegate
                {
                    float whiteTime = 0f;
                    if (confImpact.cutTime.Length > 0)
                    {
                        whiteTime = confImpact.cutTime[0];
                    }
                    recoverTarget.GetUI().ShowWhiteColor(whiteTime);
                });
            }
            yield break;
        }
    }
}
