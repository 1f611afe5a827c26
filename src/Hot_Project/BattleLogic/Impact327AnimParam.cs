/*
 * Plays the view side of a single gem enhancement. When a positive gem unit id is set, it looks
 * that item up, marks it with the enhancing unit and delay, and then yields one frame.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact327AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitPos enhanceDragonHuman;
        public int matchItemUnid;

        public int effectDelay;
        public override IEnumerator ExecuteAnim()
        {
            // Zero is the default and is left in place when the logic side found no free gem, so
            // nothing is marked.
            if (matchItemUnid > 0)
            {
                MatchItem matchItem = SysModel.Instance.getItem(matchItemUnid);
                if (matchItem != null)
                {
                    matchItem.SetEnhanceDragonSlayer(enhanceDragonHuman, effectDelay);
                }
            }
            yield return null;
        }
    }
}
