/*
 * Groups grid cells and keeps minY as the smallest orderY among them.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleGridItemTeam
    {
        public List<BattleGridItem> items = new List<BattleGridItem>();

        /// <summary>
        /// -1 marks an empty team; the first item sets it directly and later ones can only lower
        /// it, e.g. rows 4 then 2 give 2.
        /// </summary>
        public int minY = -1;

        public void addItem(BattleGridItem item)
        {
            items.Add(item);
            if (minY == -1)
            {
                minY = item.orderY;
                return;
            }

            minY = System.Math.Min(minY, item.orderY);
        }
    }
}
