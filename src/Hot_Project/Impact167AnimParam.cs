/*
 * Plays an impact on t that also spreads to other units. It syncs t, collects the BattleHumans
 * found for EnemyList and, when IsLast is set, adds the alive units of the side opposite t. It
 * then shows the hit effect and the buff animations on t. Each unit collected this way gets
 * ConfImpact.data1 as an effect, a white flash, a buff-bar refresh and a taunt when it holds a
 * type-108 buff. A positive delayEffect2 delays that whole block, and sameTimeShow is started
 * last, unawaited.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;
namespace Hot_Project;

public class Impact167AnimParam : BaseBattleImpactAnimParam
{
    /// <summary>
    /// When set, every alive unit on the side opposite t also receives the spread effects.
    /// </summary>
    public bool IsLast;
    /// <summary>
    /// Only adds the protect text on t; the effects still play.
    /// </summary>
    public bool IsImmune;
    public ConfImpact ConfImpact;
    public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
    /// <summary>
    /// Snapshots with no BattleHuman are dropped; the list itself must not be null.
    /// </summary>
    public List<BattleUnitSnapshot> EnemyList;
    /// <summary>
    /// Run through RefreshBuff, so these are started rather than awaited.
    /// </summary>
    public List<AnimParamBase> BattleUnitAddBuffAnimParamList;

    /// <summary>
    /// Starts each animation as its own detached coroutine, so all of them play at once; a null
    /// list does nothing.
    /// </summary>
    void RefreshBuff(List<AnimParamBase> addBuffAnimParams)
    {
        if (addBuffAnimParams == null)
        {
            return;
        }
        for (var i = 0; i < addBuffAnimParams.Count; i++)
        {
            var item = addBuffAnimParams[i];
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(item.ExecuteAnim());
        }
    }

    public override IEnumerator ExecuteAnim()
    {
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
        if (controller == null)
        {
            yield break;
        }
        controller.SyncWithLogic(t);
        // Stays null unless IsLast is set, which the per-unit loop checks.
        List<BattleHuman> friendList = null;
        var enemyList = new List<BattleHuman>();
        for (var i = 0; i < EnemyList.Count; i++)
        {
            var snapshot = EnemyList[i];
            var enemy = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(snapshot);
            if (enemy != null)
            {
                enemy.SyncWithLogic(snapshot);
                enemyList.Add(enemy);
            }
        }
        if (IsLast)
        {
            // If t is an enemy the list holds alive heroes, otherwise alive enemies.
            if (controller.IsEnemy)
            {
                friendList = HotSingleton<BattleManager>.Instance.battleInfo.getAliveHerosHuman();
            }
            else
            {
                friendList = HotSingleton<BattleManager>.Instance.battleInfo.getAliveEnemiesHuman();
            }
        }

        if (IsImmune)
        {
            controller.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
        }

        if (ConfImpact.delayEffect2 > 0)
        {
            // The wait happens inside this coroutine, so the immediate branch below is the same
            // sequence without the pause; e.g. 400 waits 0.4 s.
            yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            // Started before t's buff bar is refreshed and flashed.
            RefreshBuff(BattleUnitAddBuffAnimParamList);
            controller.refreshBuffUI();
            ShowWhiteColor(ConfImpact, controller);
            EventHelper.Instance.Do(() =>
            {
                for (var i = 0; i < enemyList.Count; i++)
                {
                    // data1 is used as the effect name for the spread targets, while t gets
                    // hitEffect[0].
                    MatchEffectManager.showSKillEffectNew(enemyList[i], ConfImpact.data1, ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, enemyList[i]);
                    enemyList[i].refreshBuffUI();
                    // A unit holding a buff of type 108 also plays its taunt animation.
                    if (enemyList[i].GetBuffWithType(108) != null)
                    {
                        enemyList[i].ShowTauntAnim();
                    }
                }
                if (friendList != null)
                {
                    for (var i = 0; i < friendList.Count; i++)
                    {
                        MatchEffectManager.showSKillEffectNew(friendList[i], ConfImpact.data1, ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, friendList[i]);
                        friendList[i].refreshBuffUI();
                        if (friendList[i].GetBuffWithType(108) != null)
                        {
                            friendList[i].ShowTauntAnim();
                        }
                    }
                }
            });
        }
        else
        {
            // Same order as the delayed branch: effect, buff animations, refresh, flash, then the
            // per-unit block.
            MatchEffectManager.showSKillEffectNew(controller, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            RefreshBuff(BattleUnitAddBuffAnimParamList);
            controller.refreshBuffUI();
            ShowWhiteColor(ConfImpact, controller);
            EventHelper.Instance.Do(() =>
            {
                for (var i = 0; i < enemyList.Count; i++)
                {
                    MatchEffectManager.showSKillEffectNew(enemyList[i], ConfImpact.data1, ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, enemyList[i]);
                    enemyList[i].refreshBuffUI();
                    if (enemyList[i].GetBuffWithType(108) != null)
                    {
                        enemyList[i].ShowTauntAnim();
                    }
                }
                if (friendList != null)
                {
                    for (var i = 0; i < friendList.Count; i++)
                    {
                        MatchEffectManager.showSKillEffectNew(friendList[i], ConfImpact.data1, ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, friendList[i]);
                        friendList[i].refreshBuffUI();
                        if (friendList[i].GetBuffWithType(108) != null)
                        {
                            friendList[i].ShowTauntAnim();
                        }
                    }
                }
            });
        }
        //最后播放同时变化的特效
        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
    }
}
