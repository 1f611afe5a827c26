/*
 * Holds client state for a gem summon event. OnSCGemSummonInit resets all fields, loads the event
 * config by sn, and builds two lists from the goods table. The first holds every entry in the
 * event's group; the second holds those not yet in the server's obtained record.
 * OnSCGemSummonUpdate refreshes progress and removes newly obtained entries from the selectable
 * list. OnSCGemSummon stores the single result and opens the show window. IsSummonGemsOpen and
 * GetCanSummonNum combine this state for callers counting available summons.
 */
using System.Collections.Generic;
using HotMsg;

namespace Hot_Project
{
    public class SummonGemsModel : HotSingleton<SummonGemsModel>
    {
        private ConfSummonGems confSummonGems;
        private List<ConfSummonGemsGoods> allAwardsList = new List<ConfSummonGemsGoods>();
        /// <summary>
        /// The subset of allAwardsList whose sn is missing from the latest goodsRecord; updates
        /// shrink it, and only init rebuilds it.
        /// </summary>
        private List<ConfSummonGemsGoods> selectableAwardsList = new List<ConfSummonGemsGoods>();

        /// <summary>
        /// Start and end are kept as received; the readers divide them by 1000 before comparing
        /// them with the second-based timestamp.
        /// </summary>
        private long endTime;
        private long startTime;
        private int currentPointProgress;
        private int pointProgressUpperLimit;
        private List<DBonus> bonusList = new List<DBonus>();

        private bool isOpen;

        public void OnSCGemSummonInit(SCGemSummonInit msg)
        {
            allAwardsList.Clear();
            selectableAwardsList.Clear();
            isOpen = msg.status == 1; 
            startTime = 0;
            endTime = 0;
            currentPointProgress = 0;
            pointProgressUpperLimit = 0;
            // Fields are reset before the config lookup, so an unknown sn leaves empty lists and
            // zero times, and IsSummonGemsOpen then returns false.
            confSummonGems = ConfSummonGems.Get(msg.sn);

            if (confSummonGems == null)
            {
                return;
            }

            currentPointProgress = msg.progress;
            pointProgressUpperLimit = confSummonGems.count;

            var confGoodsArray = ConfSummonGemsGoods.array;

            // Each early return from here on happens before the times are set, so they stay zero
            // and IsSummonGemsOpen returns false.
            if (confGoodsArray == null)
            {
                return;
            }

            var obtainedItems = msg.goodsRecord;

            if (obtainedItems == null)
            {
                return;
            }

            for (int i = 0; i < confGoodsArray.Count; i++)
            {
                var confGoods = confGoodsArray[i];
                if (confGoods == null)
                {
                    // Stops at the first null entry; entries after it are never reached. Entries
                    // outside the event's group are skipped.
                    break;
                }

                if (confGoods.group != confSummonGems.groupId)
                {
                    continue;
                }


                // Example: goods sn 10, 11 and 12 in the group, with goodsRecord [11], give all =
                // 10, 11, 12 and selectable = 10, 12.
                allAwardsList.Add(confGoods);
                if (!obtainedItems.Contains(confGoods.sn))
                {
                    selectableAwardsList.Add(confGoods);
                }
            }

            startTime = msg.startTime;
            endTime = msg.endTime;

        }

        public void OnSCGemSummonUpdate(SCGemSummonUpdate msg)
        {
            // Progress is stored and announced before the record is checked, so listeners fire
            // even when goodsRecord is null.
            currentPointProgress = msg.progress;

            //更新召唤宝石的进度
            NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_SUMMON_GEMS_PROGRESS_DATA");

            //属于抽中groupsn里的狗血操作

            var obtainedItems = msg.goodsRecord;

            if (obtainedItems == null)
            {
                return;
            }

            for (int i = 0; i < selectableAwardsList.Count; i++)
            {
                var confGoods = selectableAwardsList[i];
                if (confGoods == null)
                {
                    break;
                }

                if (obtainedItems.Contains(confGoods.sn))
                {
                    selectableAwardsList.Remove(confGoods);
                    // Removing at index i shifts later items down, so i is decremented to revisit
                    // that index; removing item 0 makes the old item 1 the new item 0.
                    i--;
                }
            }


        }

        public void OnSCGemSummon(SCGemSummon msg)
        {
            bonusList.Clear();
            HotMsg.DBonus summonResult = msg.summonResult;

            if (summonResult == null)
            {
                return;
            }

            bonusList.Add(summonResult);
            WindowManager.ShowWindow(HotWindowType.Window_SummonGemsShow);
        }

        public void SendCSGemSummon()
        {
            HotNet.Send(new CSGemSummon(), true);
        }

        public void SendCSGemSummonInit()
        {
            if (!HotSingleton<HotApplicationModel>.Instance.SummonGems)
            {
                return;
            }

            HotNet.Send(new CSGemSummonInit(), true);
        }

        public bool IsSummonGemsOpen()
        {
            if (!isOpen)
            {
                return false;
            }
            if (!HotSingleton<HotApplicationModel>.Instance.SummonGems)
            {
                return false;
            }

            if (confSummonGems == null)
            {
                return false;
            }

            if (!Singleton<WorldMapModel>.Instance.IsPassLevel(confSummonGems.condition))
            {
                return false;
            }

            if (startTime <= 0 || endTime <= 0)
            {
                return false;
            }

            //开启时间戳
            if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - startTime / 1000 <= 0)
            {
                // The event must have started: the timestamp must be strictly greater than
                // startTime/1000. Start 5,000,000 gives 5000, so a timestamp of 5000 still returns
                // false.
                return false;
            }

            // A timestamp equal to the end second still counts as open; only one past endTime/1000
            // closes the event.
            if (endTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp < 0)
            {
                return false;
            }

            return true;
        }

        public List<ConfSummonGemsGoods> GetAllAwardItem()
        {
            if (allAwardsList == null)
            {
                return null;
            }

            return allAwardsList;
        }

        public int GetAwardItemNum()
        {
            if (allAwardsList == null)
            {
                return 0;
            }

            return allAwardsList.Count;
        }

        public long GetEndTime()
        {
            return endTime / 1000;
        }

        public int GetCurrentPointProgress()
        {
            return currentPointProgress;
        }

        public int GetPointProgressUpperLimit()
        {
            return pointProgressUpperLimit;
        }

        public int GetCanSummonNum()
        {
            if (selectableAwardsList == null || selectableAwardsList.Count == 0)
            {
                return 0;
            }

            // Counts whole summons from progress: 250 with count 100 gives 2.5, cast down to 2.
            // The result is then capped by the selectable items, so with one item left it returns
            // 1.
            int summonCount = (int) ((float)currentPointProgress / (float)pointProgressUpperLimit);

            if (summonCount > selectableAwardsList.Count)
            {
                summonCount = selectableAwardsList.Count;
            }

            return summonCount;
        }

        public bool HasAnySelectableAwardItem()
        {
            if (selectableAwardsList == null || selectableAwardsList.Count == 0)
            {
                return false;
            }

            return selectableAwardsList.Count > 0;
        }

        public bool IsThisAwardItemSelectable(int awardItemSn)
        {
            if (!HasAnySelectableAwardItem())
            {
                return false;
            }

            for (int i = 0; i < selectableAwardsList.Count; i++)
            {
                if (selectableAwardsList[i].sn == awardItemSn)
                {
                    return true;
                }
            }

            return false;
        }

        public List<DBonus> GetBonusList()
        {
            return bonusList;
        }
    }
}
