/*
 * Waits DelayRecoverTime milliseconds and then starts the recovery skill animation on the battle
 * scene without waiting for it. With no skill animation it just finishes after one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact414AnimParam : BaseBattleImpactAnimParam
    {
        public BattleSkillDoEffectAnimParam skillDoEffectAnimParam;
        public int DelayRecoverTime;
        
        public override IEnumerator ExecuteAnim()
        {
            if (skillDoEffectAnimParam != null)
            {
                yield return new WaitForSeconds(DelayRecoverTime / 1000f);
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillDoEffectAnimParam.ExecuteAnim());
            }
            yield return null;
        }
    }
}
