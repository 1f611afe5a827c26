/*
 * Starts every collected skill effect animation on the battle scene at the same time, skipping
 * null entries, and finishes after one frame without waiting for them. The creator must assign
 * SkillDoEffectAnimParams; a null list plays nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact413AnimParam : BaseBattleImpactAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> SkillDoEffectAnimParams; 
        public override IEnumerator ExecuteAnim()
        {
            if (SkillDoEffectAnimParams != null)
            {
                for (int i = 0; i < SkillDoEffectAnimParams.Count; i++)
                {
                    if (SkillDoEffectAnimParams[i] != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SkillDoEffectAnimParams[i].ExecuteAnim());
                        
                    }
                }
            }

            yield return null;
        }
    }
}
