/*
 * Turns the board piece with unique id unitId into a gem owned by the unit Father. It logs the
 * piece's position, builds MatchItemData from Type, Father and the config, and calls
 * ChangeToMIGem. It then shows a gem tip that returns to the pool after 1.2 s, and awaits the
 * optional clear-buff animation.
 */
using System.Collections;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact200AnimParam : BaseBattleImpactAnimParam
{
    public int PosX;
    public int PosY;
    /// <summary>
    /// Cast through byte before becoming the gem type, so only the low 8 bits count, e.g. 258 gives
    /// 2.
    /// </summary>
    public int Type;
    public int unitId;
    public ConfImpact mConfImpact;
    public BattleUnitSnapshot Father;
    public AnimParam4Buffs ClearBuffAnimParam;
    public override IEnumerator ExecuteAnim()
    {
        ConfImpact confImpact = mConfImpact;
        // Father, not the base target t, is the owner resolved and synced here.
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Father);
        if (controller == null)
        {
            yield break;
        }
        controller.SyncWithLogic(Father);
        var item = HotSingleton<SysModel>.Instance.getItem(unitId);
        if (item != null)
        {
            HotLog.Info("#屠龙# 棋子唯一id:{0}生成屠龙宝石,棋子的位置为:({1},{2})", unitId, item.OrderX, item.OrderY);
        }
        else
        {
            HotLog.Warn("#屠龙# <color=#45ff96>棋子id:{0}找不到</color>", unitId);
            // A missing piece ends the coroutine after the warning, so the tip and the clear-buff
            // animation are skipped.
            yield break;
        }
        DragonSlayerGemType gemType = (DragonSlayerGemType)(byte)Type;
        MatchItemData matchItemData = new MatchItemData()
        {
            GemType = gemType,
            Father = controller,
            confImpact = confImpact
        };
        item.ChangeToMIGem(matchItemData);
        var matchItemTip = MatchEffectManager.showMatchItemGemTip(item, "MatchItemGemTip", item.GetColor());
        // Hands the tip back to the pool after 1.2 s rather than awaiting it.
        PoolInstantiater.UnSpawn(true, matchItemTip, 1.2f);
        if (ClearBuffAnimParam != null)
        {
            // The only awaited step; the caller waits for the buff clear after the gem change has
            // shown.
            yield return ClearBuffAnimParam.ExecuteAnim();
        }
        yield return null;
    }
}
