/*
 * Client step for impact 448. For each recorded item id it looks up the on-board item and turns on
 * its enhanced special-gem display with the configured delay and buff icon. Ids that are zero or
 * negative, that match no item, or whose gem data has no special type or no owner are skipped.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact448AnimParam : AnimParamBase
    {
        public List<int> matchItemUnidList;
        public int effectDelay;
        public string buffIcon;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (matchItemUnidList == null || matchItemUnidList.Count == 0)
                yield break;

            // An empty icon ends the step before any item is touched.
            if (string.IsNullOrEmpty(buffIcon))
                yield break;

            for (int i = 0; i < matchItemUnidList.Count; i++)
            {
                int currentID = matchItemUnidList[i];
                if (currentID <= 0)
                    continue;
                MatchItem curItem = HotSingleton<SysModel>.Instance.getItem(currentID);
                if (curItem == null)
                    continue;
                Hot_Project.MatchItemData matchItemData = curItem.GetSpecialGemData();
                if (matchItemData == null)
                    continue;
                if (matchItemData.specialGemType == SpecialGemType.None)
                    continue;
                if (matchItemData.specialGemOwnerType == SpecialGemOwnerType.None)
                    continue;
                // The same delay is passed to every item, so all matching items change together.
                curItem.SetEnhanceSpecialGem(true, effectDelay, buffIcon);
            }
            yield return null;
        }
    }
}
