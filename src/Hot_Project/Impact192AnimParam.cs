/*
 * Plays counting-buff animations on target t. Each entry of CountBuffEffectParamList is started as
 * a separate coroutine through the target's CountBuffEffectAnim, so they run together. The method
 * then yields one frame.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project;

public class Impact192AnimParam : BaseBattleImpactAnimParam
{
    public List<BattleCountBuffEffectAnimParam> CountBuffEffectParamList;
    public override IEnumerator ExecuteAnim()
    {
        var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
        if (battleHuman == null)
        {
            yield break;
        }
        battleHuman.SyncWithLogic(t);
        //播放计数buff
        if (CountBuffEffectParamList != null)
        {
            // A null list is skipped; the entries are started, not awaited, and none of them is
            // synced beyond the target sync above.
            for (var i = 0; i < CountBuffEffectParamList.Count; i++)
            {
                var item = CountBuffEffectParamList[i];
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleHuman.CountBuffEffectAnim(item));
            }
        }
        // Yields a single frame rather than waiting for the started animations.
        yield return null;
    }
}
