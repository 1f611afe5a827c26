/*
 * Starts the curse hit effect, the buff refresh and the Impact474 power animations together as
 * separate coroutines on the battle scene, then ends at once without waiting. The buff refresh is
 * set only after the last charge is spent, so ClearBuffAnimParam is null unless the curse buff was
 * removed.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact471AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4HurtEffect HurtEffectAnimParam;

        public AnimParam4Buffs ClearBuffAnimParam;

        public AnimParam4SameTimeShow SameTimeShowAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (HurtEffectAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(HurtEffectAnimParam.ExecuteAnim());
            }
            if (ClearBuffAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(ClearBuffAnimParam.ExecuteAnim());
            }
            if (SameTimeShowAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
            }
            yield break;
        }
    }
}
