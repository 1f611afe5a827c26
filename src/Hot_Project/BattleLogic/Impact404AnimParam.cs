/*
 * Wraps an AnimParam4SameTimeShow so it can be played as an AnimParamBase; a null batch plays
 * nothing and finishes at once.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact404AnimParam : AnimParamBase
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
