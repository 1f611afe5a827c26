/*
 * Plays a dead-minion animation and hitEffect[0] on target t. When delayEffect2 is positive, it
 * first waits that many milliseconds inside the coroutine, so a caller yielding on it waits too.
 */
using System.Collections;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact153AnimParam : BaseBattleImpactAnimParam
{
    public ConfImpact ConfImpact;
    public override IEnumerator ExecuteAnim()
    {
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
        if (controller == null)
        {
            // Nothing plays if the target has no BattleHuman.
            yield break;
        }
        controller.SyncWithLogic(t);
        if (ConfImpact.delayEffect2 > 0)
        {
            // E.g. 300 becomes a 0.3 s wait before both effects.
            yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
            controller.PlayDeadMinion();
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
        }
        else
        {
            controller.PlayDeadMinion();
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
        }
    }
}
