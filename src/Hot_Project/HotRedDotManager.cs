/*
 * Keeps badge counts per type and the HotRedDot views registered for them, and pushes count
 * changes to those views. SetPoint updates a stored count and then refreshes the matching views.
 * GetPoint reads a count, summing the members of types set up with AddGroup. AddPoint registers a
 * view and shows its current count at once, and RemovePoint unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
    public class HotRedDotManager : HotSingleton<HotRedDotManager>
    {
        private Dictionary<int, int> pointNumDict = new Dictionary<int, int>();
        private Dictionary<int, List<HotRedDot>> pointObjDict = new Dictionary<int, List<HotRedDot>>();

        /// <summary>
        /// 配置红点组 (其中某一个点更新，另外的点也需要刷新)
        /// </summary>
        private Dictionary<int, List<int>> groupDic = new Dictionary<int, List<int>>();

        /// <summary>
        /// 目前虽然增加红点组的实现方式，但可以复用之前SetPoint接口
        /// </summary>
        public void AddGroup(int type, List<int> list)
        {
            // Replaces any earlier group for type and keeps the caller's list object, so later
            // edits to that list change the sums.
            groupDic[type] = list;
        }

        /// <summary>
        /// 设置红点数量
        /// </summary>
        /// <param name="type">类名称</param>
        /// <param name="num">数据可能发生的变化，当state为0时此值就是响应的数据值</param>
        /// <param name="state">  state为1时此值为数据用于原来数据的和值，state为0时此值为响应的数据值，state为-1时此值之为原始数据的差值 </param>
        public void SetPoint(int type, int num, int state = 0)
        {
            // With state 1, num is added; with -1, it is subtracted and floored at 0; with 0, it
            // is assigned. For example, a stored 3 with num 5 and state -1 gives 0. An unknown
            // type stores num for any state except -1, and other state values leave a known count
            // unchanged but still trigger a refresh.
            if (pointNumDict.ContainsKey(type))
            {
                if (state == 1)
                {
                    pointNumDict[type] += num;
                }
                else if (state == -1)
                {
                    pointNumDict[type] -= num;
                    if (pointNumDict[type] < 0) pointNumDict[type] = 0;
                }
                else if (state == 0)
                {
                    pointNumDict[type] = num;
                }
            }
            else
            {
                if (state != -1)
                {
                    pointNumDict.Add(type, num);
                }
            }
            SetPoint(type);
        }

        public int GetPoint(int type)
        {
            int pointCount = 0;
            List<int> groupList;
            // A group's own entry in pointNumDict is ignored, and its count is the sum of its
            // members' capped counts. For example, members at 60 and 70 give 130, which is
            // returned as 99. Groups must not contain themselves directly or through other groups,
            // or the recursion does not end.
            if (groupDic.TryGetValue(type, out groupList))
            {
                for (int i = 0, count = groupList.Count; i < count; i++)
                {
                    pointCount += GetPoint(groupList[i]);
                }
            }
            else if (pointNumDict.ContainsKey(type))
            {
                pointCount = pointNumDict[type];
            }
            // Every result is capped at 99, so dots refreshed from here show at most "99", not
            // "99+".
            return Mathf.Min(pointCount, 99);
        }

        public void AddPoint(int type, HotRedDot redDot)
        {
            List<HotRedDot> redDotList;
            if (!pointObjDict.TryGetValue(type, out redDotList))
            {
                redDotList = new List<HotRedDot>();
                pointObjDict.Add(type, redDotList);
            }
            redDot.SetData(type);
            // The dot gets its type and current count before it is listed, so it shows the right
            // state without waiting for the next SetPoint. Adding the same dot twice lists it
            // twice.
            redDot.RefreshPoint(GetPoint(type));
            redDotList.Add(redDot);
        }

        public void RemovePoint(int type, HotRedDot redDot)
        {
            List<HotRedDot> redDotList;
            if (pointObjDict.TryGetValue(type, out redDotList))
            {
                for (int i = 0, count = redDotList.Count; i < count; i++)
                {
                    // Compares references and removes only the first match; an unregistered dot or
                    // type is ignored.
                    if (redDot == redDotList[i])
                    {
                        redDotList.RemoveAt(i);
                        return;
                    }
                }
            }
            return;
        }

        private void SetPoint(int type)
        {
            List<HotRedDot> redDotList;
            foreach (int key in pointObjDict.Keys)
            {
                // Refreshes dots of the changed type and of every group type, not only the groups
                // that contain it, since GetPoint recomputes group sums on each call.
                if (groupDic.ContainsKey(key) || type == key)
                {
                    if (pointObjDict.TryGetValue(key, out redDotList))
                    {
                        int pointCount = GetPoint(key);
                        for (int i = 0, count = redDotList.Count; i < count; i++)
                        {
                            // Only a null reference is skipped; a dot whose skin tests false
                            // through its bool conversion is still refreshed.
                            if ((object)redDotList[i] != null)
                            {
                                redDotList[i].RefreshPoint(pointCount);
                            }
                        }
                    }
                }
            }
        }

        public void Clear()
        {
            // groupDic is left intact, so group definitions survive a Clear while counts and
            // registered dots do not.
            pointNumDict.Clear();
            pointObjDict.Clear();
        }
    }
}
