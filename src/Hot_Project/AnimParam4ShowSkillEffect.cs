/*
 * Syncs the target and start units from their snapshots, then plays effect effectId from start to
 * target with delayTime and timeCallBack. Each unit that is found is synced, but the effect plays
 * only when both are found, so a missing unit also means timeCallBack is not passed on.
 */
using System;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4ShowSkillEffect : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public BattleUnitSnapshot start;

        public int effectId;

        public int delayTime;

        public Action timeCallBack;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(target);
            battleHuman?.SyncWithLogic(target);
            var startHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(start);
            startHuman?.SyncWithLogic(start);
            if (battleHuman != null && startHuman != null)
            {
                MatchEffectManager.showSKillEffect(battleHuman, effectId, delayTime, startHuman, timeCallBack);
            }
            yield return null;
        }
    }
}
