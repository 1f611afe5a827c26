/*
 * Replays a heal and a power gain on one unit. The recover part syncs the recover target to its
 * snapshot, shows the heal number if the unit is alive and starts its recover animation. The power
 * part syncs the power target and starts its power animation. It then plays the power movie for a
 * positive gain and shows the first hit effect with a white flash.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact350AnimParam : BaseBattleImpactAnimParam
    {
        public RecoverDataAnimParam recoverDataAnimParam;
        public AddPowerDataAnimParam addPowerDataAnimParam;
        public override IEnumerator ExecuteAnim()
        {
            if (recoverDataAnimParam != null)
            {
                var _recoverDataAnimParam = recoverDataAnimParam;
                var recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(_recoverDataAnimParam.target);
                if (recoverTarget != null)
                {
                    recoverTarget.SyncWithLogic(_recoverDataAnimParam.target);
                    if (_recoverDataAnimParam.BattleUnitRecoverAnimParam != null)
                    {
                        // The heal text appears only on a living unit, but the recover animation
                        // starts regardless.
                        if (recoverTarget.getHp() > 0)
                        {
                            int finalRecoverNumber = _recoverDataAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                            recoverTarget.GetUI().skillRecover(finalRecoverNumber, _recoverDataAnimParam.confImpact.delayTime, null, _recoverDataAnimParam.confImpact.buffIcon);
                        }
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(_recoverDataAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
                else
                {
                    // When a recover param exists but its unit is not in the scene, the coroutine
                    // ends here and the power part is skipped too.
                    yield break;
                }
            }
            // With no recover param at all, the power part still runs.
            if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null)
            {
                BattleHuman addpowerTarget =
                    HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);
                if (addpowerTarget != null)
                {
                    addpowerTarget.SyncWithLogic(addPowerDataAnimParam.target);
                }

                int power = addPowerDataAnimParam.power;

                if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addPowerDataAnimParam
                        .BattleUnitAddPowerAnimParam.ExecuteAnim());
                }

                // A power of 0 or less plays no power movie, but the effect below is still shown.
                if (power > 0)
                {
                    if (addpowerTarget != null)
                    {
                        addpowerTarget.addPowerMovie();
                    }
                }

                ConfImpact conf = addPowerDataAnimParam.confImpact;
                // The white flash lasts for the first cutTime entry, or 0 when cutTime is empty.
                MatchEffectManager.showSKillEffect(addpowerTarget, conf.hitEffect[0], conf.delayEffect2, null, () =>
                {
                    float whiteTime = 0;
                    if (conf.cutTime.Length > 0)
                    {
                        whiteTime = conf.cutTime[0];
                    }

                    addpowerTarget?.GetUI().ShowWhiteColor(whiteTime);
                });
            }
        }
    }
}
