/*
 * Plays a skill effect after a delay and then fires a simultaneous-show batch. It waits
 * skillDelayTime milliseconds, runs doEffectParam to completion, then starts sameTimeShow on the
 * battle scene without waiting for it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact403AnimParam : AnimParamBase
    {
        public BattleSkillDoEffectAnimParam doEffectParam;
        public int skillDelayTime;
        
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        
        public override IEnumerator ExecuteAnim()
        {
            // With no doEffectParam nothing plays, and sameTimeShow is skipped too.
            if (doEffectParam == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(skillDelayTime / 1000f);
            yield return doEffectParam.ExecuteAnim();
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
