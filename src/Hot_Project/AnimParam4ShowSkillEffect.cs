using System;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    /// <summary>
    /// Plays an effect from one unit to another; both must be found, though each is synced on its
    /// own.
    /// </summary>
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
            var battleHuman2 = HotSingleton<BattleManager>.Instance.GetBattleHuman(start);
            battleHuman2?.SyncWithLogic(start);
            if (battleHuman != null && battleHuman2 != null)
            {
                MatchEffectManager.showSKillEffect(battleHuman, effectId, delayTime, battleHuman2, timeCallBack);
            }
            yield return null;
        }
    }
}
