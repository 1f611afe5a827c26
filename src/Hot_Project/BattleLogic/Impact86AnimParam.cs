/*
 * Client animation for Impact86. It syncs the revived unit, refreshes its buff display and HP bar,
 * and calls DeadGhost. It then shows the revive impact's first hit effect, waiting delayEffect2
 * milliseconds first when that value is positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 天赋95复活
    /// </summary>
    public class Impact86AnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Impact config of the revive buff, supplied by Impact86. Its delay and hit effect drive
        /// playback.
        /// </summary>
        public ConfImpact ConfImpact;
        
        public BattleUnitSnapshot Mine;
        
        public override IEnumerator ExecuteAnim()
        {
            var myHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (myHuman == null)
                yield break;
            
            myHuman.SyncWithLogic(Mine);
            
            myHuman.refreshBuffUI();
            myHuman.GetUI().RefreshHp(0);
            myHuman.DeadGhost();
            
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(myHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(myHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
        }
    }
}
