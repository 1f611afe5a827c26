/*
 * Wraps a group of animations for a buff steal or clear. Playing it starts the group as a separate
 * coroutine on the battle scene and returns at once, without waiting for the group.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact328TransferAnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
