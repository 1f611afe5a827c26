/*
 * Plays a batch of queued revivals. An entry is skipped when its canCanRevive flag is false or its
 * unit is not found. For each remaining entry, the displayed unit is revived with reviveHp, synced
 * from the snapshot and given the revive motion. The queue is cleared at the end, so each entry is
 * shown once.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Revive : AnimParamBase
    {
        public List<ReviveDataAnimParam> reviveDataAnimParamList = new List<ReviveDataAnimParam>();

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (reviveDataAnimParamList.Count == 0)
            {
                yield break;
            }
            for (int i = 0; i < reviveDataAnimParamList.Count; i++)
            {
                ReviveDataAnimParam reviveDataAnimParam = reviveDataAnimParamList[i];
                if (reviveDataAnimParam.canCanRevive)
                {
                    var reviveTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(reviveDataAnimParam.target);
                    if (reviveTarget != null)
                    {
                        int reviveHp = reviveDataAnimParam.reviveHp;
                        reviveTarget.revive(reviveHp);
                        reviveTarget.SyncWithLogic(reviveDataAnimParam.target);
                        reviveTarget.reviveMovie(reviveHp);
                        // A null impact config skips both the heal number and the hit effect. The
                        // heal number appears only for Impact549_ReviveByDeadFriendNum; any other
                        // impact type plays just its first hit effect.
                        if (reviveDataAnimParam.confImpact != null)
                        {
                            if (reviveDataAnimParam.confImpact.type == (int)ImpactType.Impact549_ReviveByDeadFriendNum)
                            {
                                reviveTarget.GetUI().skillRecover(reviveHp, reviveDataAnimParam.confImpact.delayTime, null, reviveDataAnimParam.confImpact.buffIcon, 0, "huixue_fnt", false);
                            }
                            MatchEffectManager.showSKillEffect(reviveTarget, reviveDataAnimParam.confImpact.hitEffect[0], reviveDataAnimParam.confImpact.delayEffect2);
                        }
                    }
                }
            }
            reviveDataAnimParamList.Clear();
            yield break;
        }

        public void AddReviveAnim(ReviveDataAnimParam reviveDataAnimParam)
        {
            if (reviveDataAnimParam != null)
            {
                reviveDataAnimParamList.Add(reviveDataAnimParam);
            }
        }
    }
}
