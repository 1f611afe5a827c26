/*
 * Plays the power-set batch built by Impact416, and finishes at once when no batch was attached
 * because ImpactSetPower produced nothing to show.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact416AnimParam : AnimParamBase
    {
        
        public AnimParam4SameTimeShow sameTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow == null)
            {
                yield break;
            }

            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
