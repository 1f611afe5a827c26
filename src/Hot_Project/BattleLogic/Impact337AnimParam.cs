/*
 * Groups the animations of the infection impact and plays them by starting the group as a separate
 * scene coroutine. It returns without waiting for the group.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact337AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public override IEnumerator ExecuteAnim()
        {
            BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            yield break;
        }
    }
}
