/*
 * Replays the effects gathered by Impact415 after a half-second pause. Every non-null animation in
 * the hurt list, then the recover-reduction list, then the defence-reduction list is started on
 * the battle scene without waiting. All of them run together, so the order only decides which
 * starts first; the coroutine ends one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact415AnimParam : BaseBattleImpactAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> hurtDoEffectAnimParamList;
        public List<BattleSkillDoEffectAnimParam> reduceRecoverDoEffectAnimParamList;
        public List<BattleSkillDoEffectAnimParam> reduceDefDoEffectAnimParamList;
        public override IEnumerator ExecuteAnim()
        {
            yield return new WaitForSeconds(0.5f);
            // Each list may be null or hold null entries; both are skipped.
            if (hurtDoEffectAnimParamList != null)
            {
                foreach (var anim in hurtDoEffectAnimParamList)
                {
                    if (anim != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(anim.ExecuteAnim());
                    }
                }
            }
            
            if (reduceRecoverDoEffectAnimParamList != null)
            {
                foreach (var anim in reduceRecoverDoEffectAnimParamList)
                {
                    if (anim != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(anim.ExecuteAnim());
                    }
                }
            } 
            
            if (reduceDefDoEffectAnimParamList != null)
            {
                foreach (var anim in reduceDefDoEffectAnimParamList)
                {
                    if (anim != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(anim.ExecuteAnim());
                    }
                }
            }

            yield return null;
        }
    }
}
