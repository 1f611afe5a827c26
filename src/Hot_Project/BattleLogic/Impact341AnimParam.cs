/*
 * Plays the presentation for a minion-summoning impact on the unit in snapshot t. It first syncs
 * the scene unit to the logic state. If summoning was blocked, it shows the "battle_text_protect"
 * text and stops. Otherwise it queues each minion's add animation on the BattleTask and waits
 * until a flag-setting task, queued after them, has run. It then refreshes the minion list, asks
 * the unit to check its minion group and plays the configured hit effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact341AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        /// <summary>
        /// When true, only the protect text is shown; no minion, refresh or hit-effect work
        /// follows.
        /// </summary>
        public bool CantSummonMinion = false;

        public List<BattleUnitAddMinionAnimParam> MinionAnimParamList;

        public AnimParam4SameTimeShow RefreshMinionListAnimParam;
        
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            if (CantSummonMinion)
            {
                battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                yield break;
            }
            if (MinionAnimParamList != null)
            {
                for (int i = 0; i < MinionAnimParamList.Count; i++)
                {
                    var minionAnimParam = MinionAnimParamList[i];
                    if (minionAnimParam != null)
                    {
                        // Each minion animation is started as its own coroutine from inside a
                        // scheduled task, so the minions do not wait on one another here.
                        HotSingleton<BattleTask>.Instance.Schedule(() =>
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(minionAnimParam
                                .ExecuteAnim());
                        });
                    }
                }
            }
            
            bool hasAddAllMinion = false;
            // This action is queued after all the minion tasks, and the loop below yields one
            // frame at a time until the BattleTask has run it.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                hasAddAllMinion = true;
            });
            while (!hasAddAllMinion)
            {
                yield return null;
            }
            
            if (RefreshMinionListAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam
                    .ExecuteAnim());
            }
            EventHelper.Instance.Do(battleHuman.CheckMinionGroup);

            // With no hit effects nothing more is shown. delayEffect2 is in milliseconds, so 500
            // waits 0.5 seconds before the first effect.
            if (ConfImpact.hitEffect.Length > 0)
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                }
                MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, battleHuman);
            }
            
        }
    }
}
