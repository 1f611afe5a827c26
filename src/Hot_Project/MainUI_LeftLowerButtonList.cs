/*
 * Builds and refreshes the main screen's lower-left column of gift buttons from the player's gift
 * list, calendar gifts and custom activities. The constructor binds one MainUI_GiftButton per
 * known gift type to a named child object, reads a button-count limit and sets up a
 * TransformAnchor. Show subscribes UpdateGift to two notifications and runs it once; UpdateGift
 * hides every button, then re-enables up to seven in priority order. OnUpdate only rewrites
 * countdown text on buttons UpdateGift already chose. typeList is shared scratch state that both
 * passes clear and refill to show one button per gift type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using msg;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MainUI_LeftLowerButtonList
    {
        /// <summary>
        /// Root object of the button column; every button is looked up among its children, and
        /// dynamically created buttons are made under it.
        /// </summary>
        private GameObject mGameObject;
        private GridLayoutGroup layoutGroup;
        private Transform mRootTransform;
        /// <summary>
        /// Keys already handled in the current pass: a plain gift type, or for special gift types
        /// the composite key built from type, subtype and subtype2. Cleared at the start of
        /// UpdateGift and of UpdateGiftText.
        /// </summary>
        private List<int> typeList = new List<int>();
        /// <summary>
        /// Repositions the column relative to the left-upper box; reset one frame-end after the
        /// visible count changes.
        /// </summary>
        private TransformAnchor anchor;
        
        /// <summary>
        /// Gift buttons keyed by GiftType value or by composite special-gift key. Starts with the
        /// fixed buttons registered in the constructor and grows when
        /// MainUI_Utils.DynamicCreateGiftButton adds missing ones.
        /// </summary>
        private Dictionary<int, MainUI_GiftButton> giftButtonDict;
        /// <summary>
        /// Refreshed on each Show; while false, UpdateGift leaves every button hidden.
        /// </summary>
        private bool IsExistGiftAsset = false;
        
        /// <summary>
        /// 按钮数量限制
        /// </summary>
        private int nButtonCountLimit = 0;
        
        public MainUI_LeftLowerButtonList(GameObject gameObject, Transform rootTransform)
        {
            mGameObject = gameObject;
            mRootTransform = rootTransform;
            layoutGroup = mGameObject.GetComponent<GridLayoutGroup>();
            
            giftButtonDict = new Dictionary<int, MainUI_GiftButton>();

            int type = (int)GiftType.CHRISTMAS_GIFT;
            // Each fixed button wraps a child of the column found by name and is stored under its
            // own GiftType value, so later lookups by a ConfSell type land on it directly.
            MainUI_GiftButton button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ChristmasGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.NEWYEAR_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewYearsGift"), type);
            giftButtonDict[type] = button;
            
            // 塔罗牌走马灯特殊流程(服务器和客户端)
            type = (int)GiftType.TAROT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_Tarot"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.SPRING_FESTIVAL_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_SpringFestivalGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.YEAR_FESTIVAL_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_OneYearGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.CALENDAR_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_CalendarGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.CARNIVAL_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_CarnivalGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.BATTLE_PASS_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_BattlePassGift"), type);
            giftButtonDict[type] = button;

            // 自选礼包
            type = (int)GiftType.SELECT_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_OptionalGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.BIRTHDAY_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_AnniversaryGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.ALLIANCE_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_AllianceGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.CUSTOM_ACTIVITY_1;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_CustomGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.NEW_CUSTOM_ACTIVITY;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewCustomGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.CLIMB_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ClimbGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.NEW_ALLIANCE_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewAllianceGift"), type);
            giftButtonDict[type] = button;
            
            type = (int)GiftType.BATTLE_PASS_TWO_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_BattlePassTwoGift"), type);
            giftButtonDict[type] = button;
            
            type = (int) GiftType.ALLIANCE_CALENDAR_GIFT;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_AllianceCalendarGift"), type);
            giftButtonDict[type] = button;
            
            type = (int) GiftType.BIRTHDAY_NEW_VERSION;
            button = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_BirthdayGift"), type);
            giftButtonDict[type] = button;
            
            ConfConstants confConstants;
            // The limit is forced to 3 only when the constant exists but its value does not parse;
            // if the constant is missing, TryParse never runs and the limit stays 0.
            if ((ConfConstants.GetConfig("LEFT_GIFT_ENTER_NUM", out confConstants) && !Int32.TryParse(confConstants.value, out nButtonCountLimit)))
            {
                nButtonCountLimit = 3;
            }
            
            // The anchor receives the column, the root, the left-upper box and the lower-left
            // button list, so the lower-left group can be placed relative to the upper box.
            anchor = new TransformAnchor(
                gameObject, 
                mRootTransform, 
                mRootTransform.Find("Rect_LeftUpper/Anim/Rect_Box3").GetComponent<RectTransform>(),
                mRootTransform.Find("Rect_LeftLower/Anim/LayoutButtonList").GetComponent<RectTransform>()
            );

            if (anchor != null)
            {
                // The scale constant's raw string is handed to the anchor unparsed; Init decides
                // how to read it.
                var constant = ConfConstants.Get("LEFT_GIFT_ENTER_SCALE");
                string scale = constant.value;
                anchor.Init(scale);
            }
        }

        /// <summary>
        /// Subscribes before the first refresh so a gift or server-switch update arriving later
        /// re-runs UpdateGift. Each Show should be matched by a Hide, which removes the same two
        /// handlers.
        /// </summary>
        public void Show()
        {
            IsExistGiftAsset = CommonUtil.IsExistGiftAsset();
            
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateGift);
            NotificationManager.Instance.Add("ApplicationCMD_SERVER_SWITCH_UPDATE", UpdateGift);
            UpdateGift();
        }

        /// <summary>
        /// Runs as a coroutine through CoroutineUtil because this class is not a MonoBehaviour.
        /// Waiting for the end of the frame lets the buttons activated this frame take effect
        /// before the anchor is reset.
        /// </summary>
        IEnumerator ResetLayout(float showCount)
        {
            yield return  new WaitForEndOfFrame();
            anchor.Reset();
            // Asks the other button group to move left only when more than three gift buttons are
            // visible and the Home screen is open. Example: showCount 4 on Home sends true;
            // showCount 3 sends false.
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_LEFT", showCount > 3 && ScreenManager.IsOpen(ScreenID.Home));
        }
        

        public void Hide()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateGift);
            NotificationManager.Instance.Remove("ApplicationCMD_SERVER_SWITCH_UPDATE", UpdateGift);
        }

        /// <summary>
        /// Rebuilds visibility from scratch. All buttons are hidden, the gift list is sorted by
        /// descending priority with regression gifts moved last, and then buttons are enabled in
        /// that order. A pass shows at most seven.
        /// </summary>
        private void UpdateGift()
        {
            int showCount = 0;
            MainUI_GiftButton callBackButton;
            foreach (var item in giftButtonDict.Values)
            {
                item.SetActive(false);
            }
            typeList.Clear();
            
            // The model's list is sorted and regrouped in place below; RegressionGiftSort also
            // drops null entries, so listCount is taken afterwards.
            List<DGiftInfo> la = Singleton<GiftModel>.Instance.GetLeftGift();
            ListUtil.Sort(la,GiftSort);
            RegressionGiftSort(la);
            var listCount = la.Count;
            
            if(IsExistGiftAsset)
            {
                // High-priority gifts are placed first and may add to showCount by reference, so
                // they count toward the limit and the cap of seven.
                MainUI_Utils.CheckHighPriorityGift(giftButtonDict,ref showCount);
                
                for (int i = 0; i < listCount; i++)
                { 
                    // Once the count reaches the configured limit, each further loop iteration
                    // records the count and schedules another layout reset.
                    if (showCount >= nButtonCountLimit)
                    {
                        ResetGiftLayout(showCount);
                    }
                
                    // Seven is the hard cap on visible buttons for this loop; the calendar and
                    // custom-activity steps below check the same cap.
                    if(showCount >= 7)
                    {
                        break;
                    }
                    
                    var l = la[i];
                    // 限时礼包删除等概率宝箱礼包类型的显示
                    ConfSell commonData = null;
                    // Custom-activity gift types are skipped here because their buttons are driven
                    // by CustomGiftModel at the end of UpdateGift.
                    if (ConfSell.GetConfig(l.sn, out commonData))
                    {
                        if (commonData.type == (int)GiftType.CUSTOM_ACTIVITY_1 || commonData.type == (int)GiftType.NEW_CUSTOM_ACTIVITY)
                        {
                            continue;
                        }
                    }
                    // dispearTime is scaled by 0.001 to match the player timestamp. Example:
                    // dispearTime 1,000,500,000 with timestamp 1,000,000 gives 500 seconds left.
                    // The expiry check applies only when dispearTimeSpecified is set, so gifts
                    // without an end time still show.
                    var remainSeconds = (int)(l.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                    if (l.dispearTimeSpecified && remainSeconds <= 0)
                    {
                        // 这种状态为礼包消失了但是礼包还存在，等待服务器推送
                        continue;
                    }
                    
                    if (ConfSell.GetConfig(l.sn, out commonData))
                    {
                        var type = commonData.type;
                        // Gifts of these types are never shown from the gift list. Calendar types
                        // get their buttons from calendarGiftEndTimeDic below.
                        if (type == (int)GiftType.CHRISTMAS_GIFT ||
                            type == (int)GiftType.CALENDAR_GIFT ||
                            type == (int)GiftType.BIRTHDAY_GIFT ||
                            type == (int)GiftType.BATTLE_PASS_GIFT ||
                            type == (int)GiftType.BATTLE_PASS_TWO_GIFT ||
                            type == (int)GiftType.ALLIANCE_CALENDAR_GIFT)
                        {
                            continue;
                        }
                        
                        // Because the list is sorted by descending priority, only the first gift
                        // of each type fills its button; later gifts of the same type are ignored.
                        if (!typeList.Contains(type))
                        {
                            if (HotGiftModel.SpecialGiftTypes.Contains(type))
                            {
                                // A regression gift is hidden here whenever the app model's
                                // RegressionGift flag is set.
                                if (type == (int)GiftType.REGRESSION && HotSingleton<HotApplicationModel>.Instance.RegressionGift)
                                {
                                    continue;
                                }
                                // Special gift types share one GiftType but need separate buttons,
                                // so subtype and subtype2 are folded into one key. Example: type
                                // 5, subtype 2, subtype2 3 gives (5+2)*100+3 = 703.
                                var typeValue = (type + commonData.subtype) * 100 + commonData.subtype2;
                                if (!typeList.Contains(typeValue))
                                {
                                    typeList.Add(typeValue);
                                    if (giftButtonDict.TryGetValue(typeValue,out callBackButton))
                                    {   
                                        showCount++;
                                        callBackButton.SetActive(true);
                                        callBackButton.SetData(l,commonData,remainSeconds);
                                    }
                                    else
                                    {
                                        // The helper returns the dictionary to use from now on, so
                                        // the field is reassigned. The key is looked up again, and
                                        // if the helper did not add it, the gift stays hidden and
                                        // is not counted.
                                        giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(giftButtonDict,1,mGameObject,"Rect_ClimbGift",commonData);
                                        if (giftButtonDict.TryGetValue(typeValue,out callBackButton))
                                        {
                                            showCount++;
                                            callBackButton.SetActive(true);
                                            callBackButton.SetData(l,commonData,remainSeconds);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The new-version birthday gift is hidden whenever the app model's
                                // BirthdayGift flag is set.
                                if (type == (int) GiftType.BIRTHDAY_NEW_VERSION && HotSingleton<HotApplicationModel>.Instance.BirthdayGift)
                                {
                                    continue;
                                }
                                
                                typeList.Add(type);
                                if (giftButtonDict.TryGetValue(type,out callBackButton))
                                {
                                    callBackButton.SetActive(true);
                                    showCount++;
                                    callBackButton.SetData(l,commonData,remainSeconds);
                                }
                                else
                                {
                                    // Same dynamic fallback as the special-gift branch, looked up
                                    // by the plain type afterwards.
                                    giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(
                                        giftButtonDict,1,
                                        mGameObject,
                                        "Rect_ClimbGift",commonData);
                                    if (giftButtonDict.TryGetValue(type,out callBackButton))
                                    {
                                        callBackButton.SetActive(true);
                                        showCount++;
                                        callBackButton.SetData(l,commonData, remainSeconds);
                                    }
                                }
                            }
                        }
                    }
                }
                // 日历礼包
                foreach (var kv in Singleton<ActivityModel>.Instance.calendarGiftEndTimeDic)
                {
                    // Calendar gifts are shown for any positive remaining time; unlike
                    // UpdateGiftText, there is no one-day ceiling here.
                    var remainSeconds = (int) (kv.Value.calendarGiftEndTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                    if(remainSeconds > 0)
                    {
                        int type = (int) Singleton<ActivityModel>.Instance.GetGiftType(kv.Key);

                        // Alliance calendar gifts need the app model's AllianceCalendarGift flag
                        // to be true, the opposite sense of the regression and birthday flags
                        // above.
                        if (type == (int) GiftType.ALLIANCE_CALENDAR_GIFT && !HotSingleton<HotApplicationModel>.Instance.AllianceCalendarGift)
                        {
                            continue;
                        }
                        
                        if(giftButtonDict.TryGetValue(type,out callBackButton))
                        {
                            // The button is activated and counted before its data is looked up. If
                            // today's entry is missing, confId stays 0 and SetData is skipped
                            // unless ConfSell has a config for 0.
                            if(callBackButton != null && showCount < 7)
                            {
                                showCount++;
                                callBackButton.SetActive(true);
                                var confId = 0;
                                if (Singleton<ActivityModel>.Instance.todayCalendarGiftDic.ContainsKey(kv.Key) &&
                                    Singleton<ActivityModel>.Instance.todayCalendarGiftDic[kv.Key] != null)
                                {
                                    confId = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[kv.Key].sn;
                                }
                                ConfSell commonData = null;
                                if (ConfSell.GetConfig(confId, out commonData))
                                {
                                    callBackButton.SetData(null,commonData, remainSeconds);
                                }
                            }
                        }
                        else
                        {
                            // No fixed button exists for this calendar type, so one is created
                            // only when today's sell config is found. It is made even if the cap
                            // of seven was already reached, and then left unshown.
                            var confId = 0;
                            if (Singleton<ActivityModel>.Instance.todayCalendarGiftDic.ContainsKey(kv.Key) && Singleton<ActivityModel>.Instance.todayCalendarGiftDic[kv.Key] != null)
                            {
                                confId = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[kv.Key].sn;
                            }

                            ConfSell commonData = null;
                            if(ConfSell.GetConfig(confId, out commonData))
                            {
                                giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(giftButtonDict,1,mGameObject,"Rect_ClimbGift",commonData);
                                if (giftButtonDict.TryGetValue(type,out callBackButton))
                                {
                                    if(callBackButton != null && showCount < 7)
                                    {
                                        showCount++;
                                        callBackButton.SetActive(true);
                                        callBackButton.SetData(null, commonData, remainSeconds);
                                    }
                                }
                            }
                        }
                    }
                }

                // Both custom activities use the fixed buttons registered in the constructor, so
                // the dictionary indexer finds them. Visibility follows IsOpen, and only an open
                // activity counts toward showCount and gets its countdown.
                if(Singleton<CustomGiftModel>.Instance.GetCustomActivityData(GiftType.CUSTOM_ACTIVITY_1,out var customActivityData))
                {
                    var remainSeconds = (int) customActivityData.RemainTime;
                    callBackButton = giftButtonDict[(int) GiftType.CUSTOM_ACTIVITY_1];
                    if(callBackButton != null && showCount < 7)
                    {
                        var isOpen = customActivityData.IsOpen();
                        callBackButton.SetActive(isOpen);

                        if (isOpen)
                        {
                            showCount++;
                            callBackButton.SetAcitvity(remainSeconds);
                        }
                    }
                }
                
                if(Singleton<CustomGiftModel>.Instance.GetCustomActivityData(GiftType.NEW_CUSTOM_ACTIVITY,out var customActivityData2))
                {
                    var remainSeconds = (int) customActivityData2.RemainTime;
                    callBackButton = giftButtonDict[(int) GiftType.NEW_CUSTOM_ACTIVITY];
                    if(callBackButton != null && showCount < 7)
                    {
                        var isOpen = customActivityData2.IsOpen();
                        callBackButton.SetActive(isOpen);

                        if (isOpen)
                        {
                            showCount++;
                            callBackButton.SetAcitvity(remainSeconds);
                        }
                    }
                }
            }
                
            // Final layout reset once the total reaches the limit. With a limit of 0, this runs
            // after every update, even when nothing is shown.
            if(showCount >= nButtonCountLimit)
            {
                ResetGiftLayout(showCount);
            }
        }

        /// <summary>
        /// Publishes the visible count on GiftModel for other readers, then defers the anchor reset
        /// and move-left notification to the end of the frame.
        /// </summary>
        public void ResetGiftLayout(int count)
        {
            Singleton<GiftModel>.Instance.MainUILeftGiftCount = count;
            
            CoroutineUtil.Inst.StartCoroutine(ResetLayout(count));
        }

        /// <summary>
        /// Orders gifts by descending ConfSell priority. Example: priorities 5 and 10 give
        /// 10.CompareTo(5) = 1, so the priority-10 gift comes first. Gifts missing a config compare
        /// as equal.
        /// </summary>
        private int GiftSort(DGiftInfo g1, DGiftInfo g2)
        {
            var d1 = ConfSell.Get(g1.sn);
            var d2 = ConfSell.Get(g2.sn);
            if (d1 != null && d2 != null)
            {
                return d2.priority.CompareTo(d1.priority);
            }

            return 0;
        }

        /// <summary>
        /// 回归礼包排序异常，不修改原排序方法，在原方法外加一层排序
        /// </summary>
        /// <param name="giftList"></param>
        private void RegressionGiftSort(List<DGiftInfo> giftList)
        {
            // 要移动到的目标
            List<DGiftInfo> targetMoveList = new List<DGiftInfo>();
            // 恢复原本数组位置的其他礼包
            List<DGiftInfo> otherGiftList = new List<DGiftInfo>();
            // 拆分
            for (int i = 0; i < giftList.Count; i++)
            {
                // Null entries are dropped from the list rather than kept in either group.
                DGiftInfo pGiftInfo = giftList[i];
                if (pGiftInfo == null) continue;
                ConfSell pSellConf = ConfSell.Get(pGiftInfo.sn);
                // 回归礼包
                if (pSellConf != null && pSellConf.type == (int) GiftType.REGRESSION)
                {
                    targetMoveList.Add(pGiftInfo);
                }
                else
                {
                    otherGiftList.Add(pGiftInfo);
                }
            }
            
            // 重新组合数组
            giftList.Clear();
            // Non-regression gifts keep their sorted order ahead of all regression gifts, which
            // also keep their relative order. Regression gifts are therefore the first to be cut
            // by the cap of seven.
            giftList.AddRange(otherGiftList);
            giftList.AddRange(targetMoveList);
        }

        /// <summary>
        /// UI刷新
        /// </summary>
        public void OnUpdate()
        {
            // Refreshes countdown text only; which buttons are visible is decided by UpdateGift,
            // apart from the battle-pass checks at the end.
            UpdateGiftText();
        }

        /// <summary>
        /// Re-walks the unsorted gift list to update countdowns. It uses the same one-per-type rule
        /// through typeList but never toggles visibility for list gifts. A button for a type not in
        /// the dictionary is silently skipped.
        /// </summary>
        private void UpdateGiftText()
        {
            typeList.Clear();

            MainUI_GiftButton callBackButton;
            List<DGiftInfo> giftList = Singleton<GiftModel>.Instance.GetLeftGift();
            for(int i = 0;i < giftList.Count;i ++)
            {
                var l = giftList[i];
                // Skips gifts already expired or with a day or more left (86400 seconds), leaving
                // their text as it was. dispearTimeSpecified is not checked here.
                var remainSeconds = (int) (l.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                // 限时礼包超过1天不显示图标
                if (remainSeconds <= 0 || remainSeconds >= 86400)
                {
                    continue;
                }
                
                ConfSell commonData = null;
                if (!ConfSell.GetConfig(l.sn, out commonData))
                {
                    continue;
                }
                
                var type = commonData.type;
                // The battle-pass types are absent from this skip list because their lookups
                // either miss or update text before the dedicated battle-pass checks below.
                if (type == (int) GiftType.CHRISTMAS_GIFT ||
                    type == (int) GiftType.CALENDAR_GIFT ||
                    type == (int) GiftType.BIRTHDAY_GIFT || 
                    type == (int) GiftType.ALLIANCE_CALENDAR_GIFT )
                {
                    continue;
                }
                
                if (HotGiftModel.SpecialGiftTypes.Contains(type))
                {
                    // Same composite key as in UpdateGift, so the text reaches the button that
                    // pass filled.
                    var typeValue = (type + commonData.subtype) * 100 + commonData.subtype2;
                    if (typeList.Contains(typeValue))
                    {
                        continue;
                    }
                    
                    typeList.Add(typeValue);
                    if (giftButtonDict.TryGetValue(typeValue,out callBackButton))
                    {   
                        callBackButton.UpdateText(remainSeconds);
                    }
                }
                else
                {
                    if (typeList.Contains(type))
                    {
                        continue;
                    }
                    
                    typeList.Add(type);
                    if (giftButtonDict.TryGetValue(type,out callBackButton))
                    {
                        callBackButton.UpdateText(remainSeconds);
                    }
                }
            }
            
            // 刷新日历礼包
            // 日历礼包
            foreach (var kv in Singleton<ActivityModel>.Instance.calendarGiftEndTimeDic)
            {
                // Same one-day window as list gifts; calendar buttons outside it keep their
                // existing text.
                var remainSeconds = (int) (kv.Value.calendarGiftEndTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (remainSeconds <= 0 || remainSeconds >= 86400)
                {
                    continue;
                }
                
                int type = (int) Singleton<ActivityModel>.Instance.GetGiftType(kv.Key);

                if (giftButtonDict.TryGetValue(type, out callBackButton))
                {
                    callBackButton.UpdateText(remainSeconds);
                }
            }
            
            // 刷新塔罗牌
            var hotRemainSeconds = (int) (Singleton<ActivityModel>.Instance.tarotEndTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
            // With under 24 hours left, the tarot button shows a countdown; with more left, it
            // refreshes its red dot instead. After expiry it is left untouched.
            if (hotRemainSeconds > 0)
            {
                if (hotRemainSeconds < 24 * 3600)
                {
                    giftButtonDict[(int) GiftType.TAROT].UpdateText(hotRemainSeconds);
                }
                else
                {
                    giftButtonDict[(int) GiftType.TAROT].UpdateTarotRedDot();
                }
            }
            
            if (Singleton<BattlePassModel>.Instance.BattlePassData != null)
            {
                // The indexer relies on the key registered in the constructor.
                if (giftButtonDict[(int) GiftType.BATTLE_PASS_GIFT] != null)
                {
                    var battlePassRemainSeconds = (int) (Singleton<BattlePassModel>.Instance.BattlePassData.EndTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                    
                    // 倒计时处理
                    if (battlePassRemainSeconds <= 0 && battlePassRemainSeconds < 86400)
                    {
                        //战通付费等级大于0或者有红点，可以显示图标
                        giftButtonDict[(int) GiftType.BATTLE_PASS_GIFT].SetActive
                            (Singleton<RedDotManager>.Instance.GetPoint((int) RedDotType.BATTLE_PASS_SIGN_UP) > 0
                            || Singleton<BattlePassModel>.Instance.BattlePassData.StoreExp > 0);
                    }
                }
            }
            
            if (HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData != null)
            {
                if (giftButtonDict[(int)GiftType.BATTLE_PASS_TWO_GIFT] != null)
                {
                    // Mirrors the battle-pass check above, using the second battle-pass model and
                    // its own red-dot type.
                    var battlePassRemainSeconds = (int) (HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.EndTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                
                    // 倒计时处理
                    if (battlePassRemainSeconds <= 0 && battlePassRemainSeconds < 86400)
                    {
                        //战通付费等级大于0或者有红点，可以显示图标
                        giftButtonDict[(int)GiftType.BATTLE_PASS_TWO_GIFT].SetActive(
                            Singleton<RedDotManager>.Instance.GetPoint((int)HotRedDotType.BattlePassTwo) > 0
                            || HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StoreExp > 0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Releases nothing; unsubscribing from notifications happens only in Hide.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
