/*
 * Clears the target's last minion animation and plays hitEffect[0] on target t. When delayEffect2
 * is positive, both wait that many milliseconds inside the coroutine. The minion clear runs only
 * when MClearLastMinionAnimParam is set, while the hit effect always plays once the target is
 * found.
 */
using System.Collections;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact159AnimParam : BaseBattleImpactAnimParam
{
    public ConfImpact ConfImpact;
    public ClearLastMinionAnimParam MClearLastMinionAnimParam;
    public override IEnumerator ExecuteAnim()
    {
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
        if (controller == null)
        {
            // A missing target ends the coroutine before any wait or effect.
            yield break;
        }
        controller.SyncWithLogic(t);
        if (ConfImpact.delayEffect2 > 0)
        {
            // Milliseconds to seconds; the clear and the hit effect then run together right after
            // the wait.
            yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
            if (MClearLastMinionAnimParam != null)
            {
                controller.ClearLastMinionAnim(MClearLastMinionAnimParam);
            }
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
        }
        else
        {
            if (MClearLastMinionAnimParam != null)
            {
                controller.ClearLastMinionAnim(MClearLastMinionAnimParam);
            }
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
        }
    }
}
