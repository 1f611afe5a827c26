/*
 * Starts the triggered skill's effect, held in SameTimeShowAnimParam, as its own coroutine on the
 * battle scene and ends at once without waiting for it.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact476AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShowAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShowAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
            }
            yield break;
        }
    }
}
