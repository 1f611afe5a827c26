/*
 * Starts the triggered skill's effect, held in sameTimeShow, as its own coroutine on the battle
 * scene and returns without waiting.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact478AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(sameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
