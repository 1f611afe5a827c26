/*
 * Starts the gathered FG follow-up animations as one parallel coroutine and ends at once without
 * waiting for them; a null SameTimeShow shows nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact17AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
