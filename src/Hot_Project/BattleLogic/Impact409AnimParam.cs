/*
 * Replays a chain of skill effects one after another with a fixed stagger. Each non-null effect is
 * started on the battle scene without waiting for it to finish, and the next one starts
 * skillDelayTime milliseconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact409AnimParam : BaseBattleImpactAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
        public int skillDelayTime;
        
        public override IEnumerator ExecuteAnim()
        {
            if (BattleSkillDoEffectAnimParamList != null)
            {
                for (var i = 0; i < BattleSkillDoEffectAnimParamList.Count; i++)
                {
                    var anim = BattleSkillDoEffectAnimParamList[i];
                    if (anim != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(anim.ExecuteAnim());
                        // The wait follows every started effect, the last one included; e.g. 300
                        // gives 0.3 seconds per step.
                        yield return new WaitForSeconds(skillDelayTime / 1000f);
                    }
                }
            }
        }
    }
}
