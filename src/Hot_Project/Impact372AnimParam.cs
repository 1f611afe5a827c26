/*
 * Turns the board piece with unique id unitId into a resonance gem owned by Father. It follows the
 * same steps as the dragon-slayer gem path: sync the owner, find the piece or stop with a warning,
 * build MatchItemData from the byte-cast Type, convert the piece and show a pooled tip. There is
 * no clear-buff step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact372AnimParam : BaseBattleImpactAnimParam
{
    public int PosX;
    public int PosY;
    public int Type;
    public int unitId;
    public ConfImpact mConfImpact;
    public BattleUnitSnapshot Father;
    public override IEnumerator ExecuteAnim()
    {
        ConfImpact confImpact = mConfImpact;
        // Resolving and syncing Father happens before the board lookup, so a missing owner stops
        // everything without a log.
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Father);
        if (controller == null)
        {
            yield break;
        }
        controller.SyncWithLogic(Father);
        var item = HotSingleton<SysModel>.Instance.getItem(unitId);
        if (item != null)
        {
            HotLog.Info("#共振宝石# 棋子唯一id:{0}生成共振宝石,棋子的位置为:({1},{2})", unitId, item.OrderX, item.OrderY);
        }
        else
        {
            HotLog.Warn("#共振宝石# <color=#45ff96>棋子id:{0}找不到</color>", unitId);
            yield break;
        }
        // Only the low 8 bits of Type are kept, e.g. 260 becomes 4.
        var gemType = (DragonSlayerGemType)(byte)Type;
        var matchItemData = new MatchItemData()
        {
            GemType = gemType,
            Father = controller,
            confImpact = confImpact
        };
        item.ChangeToResonanceGem(matchItemData);
        var matchItemTip = MatchEffectManager.showMatchItemGemTip(item, "MatchItemResonanceGemTip", item.GetColor());
        // The tip returns to the pool after 1.2 s; the coroutine does not wait for it.
        PoolInstantiater.UnSpawn(true, matchItemTip, 1.2f);
        yield return null;
    }
}
