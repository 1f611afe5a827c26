/*
 * Starts the hurt effect and the bundled power animations as separate coroutines on the battle
 * scene and returns without waiting. Impact474 itself fills only SameTimeShowAnimParam.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact474AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4HurtEffect HurtEffectAnimParam;

        public AnimParam4SameTimeShow SameTimeShowAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (HurtEffectAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(HurtEffectAnimParam.ExecuteAnim());
            }
            if (SameTimeShowAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
            }
            yield break;
        }
    }
}
