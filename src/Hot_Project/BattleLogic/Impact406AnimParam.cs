/*
 * Plays the batch of simultaneous animations collected by the damage-resistance buff; the batch is
 * created up front, so it is never null here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact406AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        
        public override IEnumerator ExecuteAnim()
        {
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
