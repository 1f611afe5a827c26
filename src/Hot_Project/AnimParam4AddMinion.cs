/*
 * Plays the minion-add step for one battle unit. It finds the displayed unit for snapshot t and
 * syncs it. It then starts each queued minion animation and the optional list-refresh group as
 * separate coroutines on the battle scene, without waiting for them. Afterwards it hands the
 * unit's minion group check to EventHelper, flashes the unit white and empties the queue, so a
 * second run does nothing until new entries are added.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4AddMinion : AnimParamBase
    {
        public BattleUnitSnapshot t;

        public List<BattleUnitAddMinionAnimParam> MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();

        public AnimParam4SameTimeShow RefreshMinionListAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // An empty queue ends the step before the unit is looked up or synced.
            if (MinionAnimParamList.Count == 0)
            {
                yield break;
            }
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            for (int i = 0; i < MinionAnimParamList.Count; i++)
            {
                BattleUnitAddMinionAnimParam param = MinionAnimParamList[i];
                if (param != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            if (RefreshMinionListAnimParam != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            }
            EventHelper.Instance.Do(battleHuman.CheckMinionGroup);
            battleHuman.GetUI().ShowWhiteColor(100f);
            MinionAnimParamList.Clear();
            yield return null;
        }
    }
}
