/*
 * Starts the impact 450 skill's same-time effects and the Universe Core reset animation as two
 * separate coroutines on the battle scene. Both run in parallel, and this coroutine ends after one
 * frame.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact450SkillAnimParam : AnimParamBase
    {
        public Impact449AnimParam Impact449AnimParam;
        public AnimParam4SameTimeShow SameTimeShow;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            if (Impact449AnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(Impact449AnimParam.ExecuteAnim());
            }
            yield return null;
        }
    }
}
