/*
 * Plays a batch of queued hits in one step. For each entry it finds the displayed unit and syncs
 * it, then starts the optional per-unit hurt animation as a separate coroutine. Next it drives the
 * damage numbers from the entry's impact config, refreshes the hp bar and plays the hurt motion.
 * Entries whose unit is not found are skipped. The queue is cleared at the end, so each entry is
 * shown once.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Hurt : AnimParamBase
    {
        public List<HurtDataAnimParam> hurtDataAnimParamList = new List<HurtDataAnimParam>();

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (hurtDataAnimParamList.Count == 0)
            {
                yield break;
            }
            for (int i = 0; i < hurtDataAnimParamList.Count; i++)
            {
                HurtDataAnimParam hurtDataAnimParam = hurtDataAnimParamList[i];
                // confImpact is dereferenced for every entry whose unit is found, so each such
                // entry needs an impact config.
                ConfImpact confImpact = hurtDataAnimParam.confImpact;
                var hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
                if (hurtTarget != null)
                {
                    hurtTarget.SyncWithLogic(hurtDataAnimParam.hurtTarget);
                    if (hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                    {
                        HurtDataAnimParam param = hurtDataAnimParam;
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(param.BattleUnitHurtAnimParam, confImpact));
                    }
                    hurtTarget.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null, confImpact.buffIcon);
                    hurtTarget.GetUI().RefreshHp();
                    hurtTarget.HurtMovie(null, null, null, null);
                }
            }
            hurtDataAnimParamList.Clear();
            yield break;
        }

        public void AddHurtAnim(HurtDataAnimParam hurtDataAnimParam)
        {
            if (hurtDataAnimParam != null)
            {
                hurtDataAnimParamList.Add(hurtDataAnimParam);
            }
        }
    }
}
