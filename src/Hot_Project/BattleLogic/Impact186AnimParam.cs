/*
 * Plays impact 186 when the logic step succeeded. It syncs both the target and the caster from
 * their snapshots, and clears the target's observers on screen. It starts every new-minion
 * animation at once. After the optional delay it shows the hit effect on the target. It then
 * starts both minion-list refreshes and any power-change animations without waiting for them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class Impact186AnimParam : BaseBattleImpactAnimParam
    {
        public bool IsSuccess;
        public ConfImpact ConfImpact;
        public BattleUnitSnapshot Self;
        public List<BattleUnitAddMinionAnimParam> MinionAnimParamList;
        public AnimParam4SameTimeShow TargetRefreshMinionListAnimParam;
        public AnimParam4SameTimeShow MineRefreshMinionListAnimParam;
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim()
        {
            // Execute sets IsSuccess to true whenever it builds this param. When it is false,
            // nothing is played.
            if (IsSuccess)
            {
                BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    // A missing target or caster stops the whole animation, including the minion
                    // and power steps.
                    yield break;
                }
                target.SyncWithLogic(t);

                BattleHuman attacker = BattleManager.Instance.battleInfo.GetBattleHuman(Self);
                if (attacker == null)
                {
                    yield break;
                }
                attacker.SyncWithLogic(Self);

                var confImpact = ConfImpact;

                // Mirrors the logic-side observerClear on the target's view.
                if (target.ObserverDataList.Count > 0)
                {
                    target.ObserverClear();
                }

                for (int i = 0; i < MinionAnimParamList.Count; i++)
                {
                    BattleUnitAddMinionAnimParam minionAnimParam = MinionAnimParamList[i];
                    if (minionAnimParam != null)
                    {
                        // Each add-minion animation runs as its own coroutine, so all new minions
                        // appear together.
                        BattleManager.Instance.battleInfo.battleScene.StartCoroutine(minionAnimParam.ExecuteAnim());
                    }
                }

                if (confImpact.delayEffect2 > 0)
                {
                    // delayEffect2 is in milliseconds and delays only the hit effect and the steps
                    // after it. The minion animations are already running.
                    yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                }
                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2);

                if (TargetRefreshMinionListAnimParam != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(TargetRefreshMinionListAnimParam.ExecuteAnim());
                }
                if (MineRefreshMinionListAnimParam != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(MineRefreshMinionListAnimParam.ExecuteAnim());
                }
                if (SameTimeShow != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
                }
            }
        }
    }
}
