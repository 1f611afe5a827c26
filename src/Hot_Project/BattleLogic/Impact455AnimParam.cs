/*
 * Waits data2 milliseconds from the config when it is positive, then starts the skill effects on
 * the battle scene and waits for that coroutine to finish before ending.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact455AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow SameTimeShow;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (this.ConfImpact != null && this.ConfImpact.data2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.data2 / 1000f);
            }
            if (SameTimeShow != null)
            {
                yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }
}
