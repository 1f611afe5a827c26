/*
 * Plays a batch of queued power gains. For each entry whose unit is found, it syncs the unit and
 * starts the optional per-unit power animation as its own coroutine. It plays the power bar motion
 * when power is positive, then shows the impact's first hit effect with a callback that flashes
 * the unit white. The queue is then cleared, so each entry is shown once.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Power : AnimParamBase
    {
        public List<AddPowerDataAnimParam> addPowerDataAnimParamList = new List<AddPowerDataAnimParam>();

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (addPowerDataAnimParamList.Count == 0)
            {
                yield break;
            }
            for (int i = 0; i < addPowerDataAnimParamList.Count; i++)
            {
                AddPowerDataAnimParam addPowerDataAnimParam = addPowerDataAnimParamList[i];
                var addPowerTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);
                if (addPowerTarget != null)
                {
                    addPowerTarget.SyncWithLogic(addPowerDataAnimParam.target);
                    int power = addPowerDataAnimParam.power;
                    if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                    {
                        var param = addPowerDataAnimParam;
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.BattleUnitAddPowerAnimParam.ExecuteAnim());
                    }
                    // Zero or negative power skips only the bar motion; the hit effect below still
                    // plays.
                    if (power > 0)
                    {
                        addPowerTarget.addPowerMovie(0);
                    }

                    ConfImpact confImpact = addPowerDataAnimParam.confImpact;
                    // The delegate captures this iteration's confImpact and addPowerTarget, so
                    // each callback flashes its own unit for its own impact's first cut time, or 0
                    // when cutTime is empty.
                    MatchEffectManager.showSKillEffect(addPowerTarget, confImpact.hitEffect[0], confImpact.delayEffect2, null, delegate
                    {
                        float whiteTime = 0f;
                        if (confImpact.cutTime.Length > 0)
                        {
                            whiteTime = confImpact.cutTime[0];
                        }
                        addPowerTarget.GetUI().ShowWhiteColor(whiteTime);
                    });
                }
            }
            addPowerDataAnimParamList.Clear();
            yield break;
        }

        public void AddPowerAnim(AddPowerDataAnimParam addPowerDataAnimParam)
        {
            if (addPowerDataAnimParam != null)
            {
                addPowerDataAnimParamList.Add(addPowerDataAnimParam);
            }
        }
    }
}
