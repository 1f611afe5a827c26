/*
 * Runs the bundled same-time effects inside this coroutine and ends when they finish; nothing
 * happens when none are set.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact457AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                yield return SameTimeShow.ExecuteAnim();
            }
        }
    }
}
