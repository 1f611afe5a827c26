/*
 * Plays the first hit effect of an impact on the displayed unit, then flashes the unit white for
 * the impact's first cut time. A positive delayEffect2 is treated as milliseconds, so the
 * coroutine waits delayEffect2 / 1000 seconds first; for example, 250 waits 0.25 s. Zero or less
 * plays at once.
 */
using UnityEngine;
using System.Collections;

namespace Hot_Project
{
    public class AnimParam4HurtEffect : AnimParamBase
    {
        public Hot_Project.BattleLogic.BattleUnitPos target;

        public ConfImpact confImpact;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleHuman == null)
            {
                yield break;
            }
            if (confImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(battleHuman, confImpact.hitEffect[0], confImpact.delayEffect2);
                this.ShowWhiteColor(confImpact, battleHuman);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(battleHuman, confImpact.hitEffect[0], confImpact.delayEffect2);
                this.ShowWhiteColor(confImpact, battleHuman);
            }
        }
    }
}
