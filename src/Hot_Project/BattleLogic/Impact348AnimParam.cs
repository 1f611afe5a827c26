/*
 * Holds the recover and hurt params from the minion blood-drain impact and plays them all through
 * one AnimParam4SameTimeShow.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact348AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public override IEnumerator ExecuteAnim()
        {
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
