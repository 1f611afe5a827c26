/*
 * Shows minions being added to a target. It syncs the target and the caster, starts every
 * add-minion animation and the optional list refresh as parallel coroutines, and then plays the
 * impact's buff effect from the caster. Unlike Impact207AnimParam, it neither refreshes the buff
 * display nor checks the minion group. A missing target or caster ends it early.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class Impact208AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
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
            ConfImpact confImpact = this.ConfImpact;
            BattleHuman castBattleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(CastSnapShot);
            if (castBattleHuman == null)
            {
                yield break;
            }
            castBattleHuman.SyncWithLogic(CastSnapShot);
            // MinionAnimParamList must be set; null entries in it are skipped, and none of the
            // started animations are waited on.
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
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            }
            // The buff effect starts right after the minion coroutines without waiting for them,
            // so the two overlap on screen.
            PlayBuffEffectWithDelay(target, confImpact, castBattleHuman, null, null);
            yield return null;
        }


    }
}
