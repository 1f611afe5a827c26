/*
 * Logs a marker, then passes BMEnemyRoundEndAnimParam to the battle model's round-end step and
 * waits for it, because that coroutine is yielded directly rather than started on its own.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class AfterEnemyAttackAnimParam : AnimParamBase
    {
        public AfterEnemyAttackAnimParam()
        {
        }

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleModel.LogInfo("AfterEnemyAttackAnim");
            yield return HotSingleton<BattleManager>.Instance.battleInfo.BMEnemyRoundEnd(this.BMEnemyRoundEndAnimParam);
        }

        public BMEnemyRoundEndAnimParam BMEnemyRoundEndAnimParam;

        
    }
}
