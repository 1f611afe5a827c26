/*
 * Plays the removal of the color-trigger buff to completion, then starts the triggered skill's
 * effect animation on the battle scene without waiting for it. Either part is skipped when null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact412AnimParam : BaseBattleImpactAnimParam
    {
        public BattleSkillDoEffectAnimParam SkillDoEffectAnimParam;
        public AnimParam4Buffs ClearBuffAnimParam;
        public override IEnumerator ExecuteAnim()
        {
            if (ClearBuffAnimParam != null)
            {
                yield return ClearBuffAnimParam.ExecuteAnim();
            }
            if (SkillDoEffectAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SkillDoEffectAnimParam.ExecuteAnim());
            }
        }
    }
}
