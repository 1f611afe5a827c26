/*
 * Starts the collected same-time effects as their own coroutine on the battle scene and ends after
 * one frame without waiting for them.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact447AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow SameTimeShow = new AnimParam4SameTimeShow();
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield return null;
        }
    }
}
