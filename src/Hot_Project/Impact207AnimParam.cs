/*
 * Shows minions being added to a target unit. It syncs the target and the caster to their
 * snapshots, then starts each add-minion animation and the minion list refresh as independent
 * coroutines. After that it refreshes the target's buff display, queues a minion group check, and
 * plays the impact's buff effect from the caster. A missing target stops everything; a missing
 * caster stops only after the target has been synced.
 */
namespace Hot_Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class Impact207AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public BattleUnitSnapshot CastSnapShot;

        public List<BattleUnitAddMinionAnimParam> MinionAnimParamList;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            BattleHuman castBattleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(CastSnapShot);
            if (castBattleHuman == null)
            {
                yield break;
            }
            castBattleHuman.SyncWithLogic(CastSnapShot);
            // Null entries are skipped, but MinionAnimParamList itself must be set. The animations
            // run alongside each other and are not waited on.
            for (int i = 0; i < MinionAnimParamList.Count; i++)
            {
                BattleUnitAddMinionAnimParam battleUnitAddMinionAnimParam = MinionAnimParamList[i];
                if (battleUnitAddMinionAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleUnitAddMinionAnimParam.ExecuteAnim());
                }
            }
            if (RefreshMinionListAnimParam != null)
            {
                ScreenBattle battleScene = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            }
            target.refreshBuffUI();
            // The group check goes through EventHelper.Do instead of being called directly.
            EventHelper.Instance.Do(new Action(target.CheckMinionGroup));
            PlayBuffEffectWithDelay(target, ConfImpact, castBattleHuman, null, null);
            yield return null;
        }
    }
}
