/*
 * Replays the damage and buff changes produced by the curse impact. For each hurt entry it syncs
 * the hit unit and starts its hurt animation coroutine. It also shows the damage text, refreshes
 * HP and plays the hurt movie, without waiting between entries. Once every entry has been started,
 * it waits for the buff animation.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact344AnimParam : AnimParamBase
    {
        public AnimParam4Buffs param4Buffs;
        public List<HurtDataAnimParam> hurtDataAnimParamList;

        public override IEnumerator ExecuteAnim()
        {
            // An empty or missing list ends the coroutine here, so param4Buffs is not played in
            // that case either.
            if (hurtDataAnimParamList == null || hurtDataAnimParamList.Count == 0)
            {
                yield break;
            }
            for (int i = 0; i < hurtDataAnimParamList.Count; i++)
            {
                var hurtDataParam = hurtDataAnimParamList[i];
                ConfImpact confImpact = hurtDataParam.confImpact;
                BattleHuman hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataParam.hurtTarget);
                if (hurtTarget != null)
                {
                    hurtTarget.SyncWithLogic(hurtDataParam.hurtTarget);
                    if (hurtDataParam.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataParam.BattleUnitHurtAnimParam, confImpact));
                    }

                    hurtTarget.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime,
                        confImpact.delayTime, hurtDataParam.damage, hurtDataParam.playDamage, null,
                        null, confImpact.buffIcon);
                    hurtTarget.GetUI().RefreshHp();
                    hurtTarget.HurtMovie(null);
                }
            }

            if (param4Buffs != null)
            {
                // The buff animation is yielded, so this coroutine finishes only when that
                // animation does.
                yield return param4Buffs.ExecuteAnim();
            }
        }
    }
}
