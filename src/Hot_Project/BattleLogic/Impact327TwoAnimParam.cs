/*
 * Plays the view side of a multi-gem enhancement. Each gem unit id in the list is looked up, and
 * every item that is found gets the same enhancing unit and delay. Ids with no item are skipped,
 * and one frame is yielded at the end.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact327TwoAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitPos enhanceDragonHuman;
        public List<int> matchItemUnidList;

        public int effectDelay;

        public override IEnumerator ExecuteAnim()
        {
            // The list must be non-null. An empty list only yields one frame.
            if (matchItemUnidList.Count > 0)
            {
                for (int i = 0; i < matchItemUnidList.Count; i++)
                {
                    int unid = matchItemUnidList[i];
                    MatchItem matchItem = SysModel.Instance.getItem(unid);
                    if (matchItem != null)
                    {
                        matchItem.SetEnhanceDragonSlayer(enhanceDragonHuman, effectDelay);
                    }
                }
            }
            yield return null;
        }
    }
}
