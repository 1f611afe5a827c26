/*
 * Collects MatchItems and tracks the smallest and largest absolute OrderY among them. The minY and
 * maxY setters only accept a value that widens the range, and -1 means unset.
 */
namespace Hot_Project
{
    using System;
    using System.Collections.Generic;

    public class MoveTeam
    {
        public List<MatchItem> arrList = new List<MatchItem>();
        private SysModel sysModel;
        private int _maxY = -1;
        private int _minY = -1;
        public int minY
        {
            get { return _minY; }
            set
            {
                // Compares against the current minimum through the getter, so pushing rows 4, then
                // 2, then 6 leaves minY 2 and maxY 6.
                if (_minY == -1 || minY > value)
                {
                    _minY = value;
                }
            }
        }
        public int maxY
        {
            get { return _maxY; }
            set
            {
                if (_maxY == -1 || maxY < value)
                {
                    _maxY = value;
                }
            }
        }
        public void pushItem(MatchItem item)
        {
            if (sysModel == null)
            {
                sysModel = HotSingleton<SysModel>.Instance;
            }

            this.arrList.Add(item);
            int id = item.OrderY;
            minY = Math.Abs(id);
            maxY = Math.Abs(id);
        }
    }
}
