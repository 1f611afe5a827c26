/*
 * Builds and refreshes the main screen's gift buttons from the ConfSell table. InitGiftButtonDic
 * scans every ConfSell row for one side of the screen, and DynamicCreateGiftButton applies the
 * same filter and keying to a single row. Both clone a sample child of the parent, add the clone
 * to a caller-owned dictionary and return that same dictionary instance. CheckHighPriorityGift
 * then reads a few fixed keys of that dictionary and shows or hides each button from timestamps,
 * levels and switches, counting shown buttons through a shared ref counter.
 * CheckHeroBreak34NotifyMessage separately queues a one-time popup guarded by a PlayerPrefs flag.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperScrollView;

namespace Hot_Project
{
    // 布局类型
    public class MainUIButtonType
    {
        /// <summary>
        /// Values compared against ConfSell.position and passed in as giftPosition; only the left
        /// side also applies the dynamicPosition filter.
        /// </summary>
        public const int LeftPosition = 1;
        public const int RightPosition = 2;
    }

    public class MainUI_Utils
    {
        /// <summary>
        /// Adds one button per distinct key among matching rows and keeps entries already in the
        /// dictionary, so calling it again only creates buttons for keys not yet present. The
        /// sample is looked up once under parentObject, and each clone is parented there without
        /// keeping its world position.
        /// </summary>
        public static Dictionary<int, MainUI_GiftButton> InitGiftButtonDic(Dictionary<int, MainUI_GiftButton> giftButtonDic, int giftPosition, GameObject parentObject, string sampleName)
        {
            GameObject mainUIGiftSample = parentObject.FindChild(sampleName);
            List<ConfSell> confSellList = ConfSell.array;
            List<int> checkedGiftList = new List<int>();
            MainUI_GiftButton button = null;
            for (int i = 0; i < confSellList.Count; i++)
            {
                // On the left side, rows with dynamicPosition 0 are skipped before the position
                // check; on the right side dynamicPosition is ignored.
                if (giftPosition == MainUIButtonType.LeftPosition && confSellList[i].dynamicPosition == 0) 
                {
                    continue;
                }

                if (confSellList[i].position != giftPosition)
                {
                    continue;
                }

                // Ordinary types share one button per type, so several rows of the same type
                // produce a single entry keyed by the bare type value.
                int giftType = confSellList[i].type;
                // 存在特殊礼包 需要区分
                if (HotGiftModel.SpecialGiftTypes.Contains(giftType))
                {
                    // Composite key for special types: for example type 20, subtype 3 and subtype2
                    // 7 give (20 + 3 + 10000) * 100 + 7 = 1002307.
                    int subTypeKey = (giftType + confSellList[i].subtype + 10000) * 100 + confSellList[i].subtype2;
                    // checkedGiftList holds the keys created during this call; together with
                    // ContainsKey it stops a repeated row from producing a second clone.
                    if (!giftButtonDic.ContainsKey(subTypeKey) && !checkedGiftList.Contains(subTypeKey))
                    {
                        checkedGiftList.Add(subTypeKey);
                        button = new MainUI_GiftButton(Object.Instantiate(mainUIGiftSample, parentObject.transform, false), giftType, confSellList[i].subtype, confSellList[i].subtype2);
                        // The clone's parent object is renamed so that each special button can be
                        // told apart in the hierarchy.
                        button.GameButton.transform.parent.name = $"Gift_{giftType}_SubType_{confSellList[i].subtype}_SubType2_{confSellList[i].subtype2}";
                        giftButtonDic[subTypeKey] = button;
                    }
                }
                else
                {
                    if (giftButtonDic.ContainsKey(giftType) == false && !checkedGiftList.Contains(giftType))
                    {
                        checkedGiftList.Add(giftType);
                        button = new MainUI_GiftButton(Object.Instantiate(mainUIGiftSample, parentObject.transform, false), giftType, 0, 0);
                        // Enum.GetName returns null when giftType is not a defined GiftType value,
                        // so the name falls back to Gift_{type}.
                        button.GameButton.transform.parent.name = System.Enum.GetName(typeof(GiftType), giftType) ?? $"Gift_{giftType}";
                        giftButtonDic[giftType] = button;
                    }
                }
            }
            return giftButtonDic;
        }

        /// <summary>
        /// Single-row form of InitGiftButtonDic for a row handled after the initial build. It
        /// applies the same side filters and keys, and returns the dictionary untouched when the
        /// row belongs to the other side or its key already exists.
        /// </summary>
        public static Dictionary<int, MainUI_GiftButton> DynamicCreateGiftButton(Dictionary<int, MainUI_GiftButton> giftButtonDic, int giftPosition, GameObject parentObject, string sampleName, ConfSell confSell)
        {
            GameObject mainUIGiftSample = parentObject.FindChild(sampleName);
            MainUI_GiftButton button = null;
            if (giftPosition == MainUIButtonType.LeftPosition && confSell.dynamicPosition == 0)
            {
                return giftButtonDic;
            }

            if (confSell.position != giftPosition)
            {
                return giftButtonDic;
            }

            int giftType = confSell.type;
            // 存在特殊礼包 需要区分
            if (HotGiftModel.SpecialGiftTypes.Contains(giftType))
            {
                int subTypeKey = (giftType + confSell.subtype + 10000) * 100 + confSell.subtype2;
                if (!giftButtonDic.ContainsKey(subTypeKey))
                {
                    button = new MainUI_GiftButton(Object.Instantiate(mainUIGiftSample, parentObject.transform, false), giftType, confSell.subtype, confSell.subtype2);
                    button.GameButton.transform.parent.name = $"Gift_{giftType}_SubType_{confSell.subtype}_SubType2_{confSell.subtype2}";
                    giftButtonDic[subTypeKey] = button;
                }
            }
            else
            {
                if (giftButtonDic.ContainsKey(giftType) == false)
                {
                    button = new MainUI_GiftButton(Object.Instantiate(mainUIGiftSample, parentObject.transform, false), giftType, 0, 0);
                    button.GameButton.transform.parent.name = System.Enum.GetName(typeof(GiftType), giftType) ?? $"Gift_{giftType}";
                    giftButtonDic[giftType] = button;
                }
            }

            return giftButtonDic;
        }

        /// <summary>
        /// Evaluates the tarot, second battle pass and battle pass buttons in that order, so
        /// earlier ones take the available slots first. A button is only updated while showCount is
        /// below 7; otherwise its visibility is left as it was. Each button made visible adds one
        /// to showCount, which the caller shares with other checks.
        /// </summary>
        public static void CheckHighPriorityGift(Dictionary<int, MainUI_GiftButton> giftButtonDic, ref int showCount)
        {
            MainUI_GiftButton button = null;
            int timeLeftSeconds = 0;
            // End times are in milliseconds and are scaled by 0.001 to compare with
            // CurrentTimestamp in seconds. For example, tarotEndTime 5,000,000 with a current
            // timestamp of 4,400 leaves 600 seconds.
            timeLeftSeconds = (int)(Singleton<ActivityModel>.Instance.tarotEndTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
            // 塔罗牌 
            giftButtonDic.TryGetValue(1 * 10000 + 1, out button);
            if (button != null && showCount < 7)
            {
                // The tarot button shows only while time remains and both switches are on.
                bool tarotIsActivated = (timeLeftSeconds > 0) && (Singleton<ActivityModel>.Instance.TarotSwitch) && (Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd);

                button.SetActive(tarotIsActivated);
                if (tarotIsActivated)
                {
                    showCount++;
                    button.SetTarotIcon("Ui_Tarot_frame_015");
                }
                // The remaining time is passed even when it is zero or negative.
                button.SetAcitvity(timeLeftSeconds);
            }

            //战令礼包
            if (HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData != null)
            {
                // TryGetValue overwrites button, setting it to null when key 1503 is absent.
                giftButtonDic.TryGetValue(15 * 100 + 03, out button);
                if (button != null && showCount < 7)
                {
                    bool battlePassIsActivated = false;
                    int BattlePassIconAppearBeforeSecs = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_ICON_APPEAR_BEFORE_SECS;
                    timeLeftSeconds = (int)(HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.EndTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
                    // Before the end, the icon shows only for players at or above the appear
                    // level, from BATTLEPASSTWO_ICON_APPEAR_BEFORE_SECS before the start onward,
                    // and only with the switch on. For example, a start of 1,000,000 ms is 1000 s;
                    // at 900 s with a 200 s window the difference of 100 falls inside it, so the
                    // icon shows but stays disabled until 1000 s.
                    if (timeLeftSeconds > 0)
                    {
                        int battlePassIconAppearLevel = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_ICON_APPEAR_LEVEL;
                        if (PlayerModel.Instance.Level >= battlePassIconAppearLevel)
                        {
                            int battlePassFeatureOpenLevel = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_FEATURE_OPEN_LEVEL;
                            battlePassIsActivated = ((int)(HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StartTime * 0.001) - PlayerInfoModel.Instance.CurrentTimestamp) <= BattlePassIconAppearBeforeSecs && HotSingleton<HotApplicationModel>.Instance.BattlePassTwoSwitch;
                            if (PlayerModel.Instance.Level >= battlePassFeatureOpenLevel)
                            {
                                if (PlayerInfoModel.Instance.CurrentTimestamp >= (int)(HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StartTime * 0.001))
                                {
                                    button.GameButton.SetButtonEnable(true);
                                    // The popup is queued once per pass Id for each player: the Id
                                    // is stored under a key carrying the player ID before the
                                    // message is added.
                                    if (PlayerPrefs.GetInt($"Window_BattlePassTwoOpen_{PlayerModel.Instance.ID}", 0) != HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.Id)
                                    {
                                        PlayerPrefs.SetInt($"Window_BattlePassTwoOpen_{PlayerModel.Instance.ID}", HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.Id);
                                        Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.BattlePassTwoPopup, false, HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData);
                                    }
                                }
                                else
                                {
                                    // Before the start time the button is shown disabled and its
                                    // red dot is cleared.
                                    button.GameButton.SetButtonEnable(false);
                                    Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo, 0);
                                }
                            }
                            else
                            {
                                // The same disabled state applies to players between the appear
                                // level and the feature-open level.
                                button.GameButton.SetButtonEnable(false);
                                Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo, 0);
                            }
                        }
                    }
                    else
                    {
                        // After the end, the button stays visible only while it has a red dot or
                        // StoreExp above zero.
                        battlePassIsActivated = Singleton<RedDotManager>.Instance.GetPoint(HotRedDotType.BattlePassTwo) > 0 || HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StoreExp > 0;
                    }
                    button.SetActive(battlePassIsActivated);
                    if (battlePassIsActivated)
                    {
                        showCount++;
                    }
                }
            }

            if (Singleton<BattlePassModel>.Instance.BattlePassData != null)
            {
                // Same rules as the second pass, except there is no switch check and no red dot is
                // cleared when disabled; after the end it reads red dot 901.
                giftButtonDic.TryGetValue(15 * 100 + 01, out button);
                if (button != null && showCount < 7)
                {
                    bool battlePassIsActivated = false;
                    int BattlePassIconAppearBeforeSecs = Singleton<BattlePassModel>.Instance.BATTLEPASS_ICON_APPEAR_BEFORE_SECS;
                    timeLeftSeconds = (int)(Singleton<BattlePassModel>.Instance.BattlePassData.EndTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
                    if (timeLeftSeconds > 0)
                    {
                        int battlePassIconAppearLevel = Singleton<BattlePassModel>.Instance.BATTLEPASS_ICON_APPEAR_LEVEL;
                        if (PlayerModel.Instance.Level >= battlePassIconAppearLevel)
                        {
                            int battlePassFeatureOpenLevel = Singleton<BattlePassModel>.Instance.BATTLEPASS_FEATURE_OPEN_LEVEL;
                            battlePassIsActivated = ((int)(Singleton<BattlePassModel>.Instance.BattlePassData.StartTime * 0.001) - PlayerInfoModel.Instance.CurrentTimestamp) <= BattlePassIconAppearBeforeSecs;
                            if (PlayerModel.Instance.Level >= battlePassFeatureOpenLevel)
                            {
                                if (PlayerInfoModel.Instance.CurrentTimestamp >= (int)(Singleton<BattlePassModel>.Instance.BattlePassData.StartTime * 0.001))
                                {
                                    button.GameButton.SetButtonEnable(true);
                                    if (PlayerPrefs.GetInt($"Window_BattlePassOpen_{PlayerModel.Instance.ID}", 0) != Singleton<BattlePassModel>.Instance.BattlePassData.Id)
                                    {
                                        PlayerPrefs.SetInt($"Window_BattlePassOpen_{PlayerModel.Instance.ID}", Singleton<BattlePassModel>.Instance.BattlePassData.Id);
                                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.BattlePassPopup, false, Singleton<BattlePassModel>.Instance.BattlePassData);
                                    }
                                }
                                else
                                {
                                    button.GameButton.SetButtonEnable(false);
                                }
                            }
                            else
                            {
                                button.GameButton.SetButtonEnable(false);
                            }
                        }
                    }
                    else
                    {
                        battlePassIsActivated = Singleton<RedDotManager>.Instance.GetPoint(901) > 0 || Singleton<BattlePassModel>.Instance.BattlePassData.StoreExp > 0;
                    }
                    button.SetActive(battlePassIsActivated);
                    if (battlePassIsActivated)
                    {
                        showCount++;
                    }
                }
            }
        }

        #region 英雄突破34级事件点

        /// <summary>
        /// Queues the popup at most once. It requires the feature to be open, the switch on, the
        /// 34HEROBREAK flag still 0, and no popup of that type already in the queue.
        /// </summary>
        public static void CheckHeroBreak34NotifyMessage()
        {
            if (!Singleton<HeroBreakThroughModel>.Instance.IsHeroBreak34Open() || !Singleton<ApplicationModel>.Instance.HeroBreakThrough34Switch)
            {
                return;
            }

            if (PlayerPrefs.GetInt("34HEROBREAK", 0) != 0)
            {
                return;
            }

            if (Singleton<MessageQueueManager>.Instance.IsContainKey(MessageQueueType.UltimateHeroBreakPopup))
            {
                return;
            }

            // The flag is written before queuing. Its key carries no player ID, so it is shared by
            // every player using the same PlayerPrefs.
            PlayerPrefs.SetInt("34HEROBREAK", 1);
            Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.UltimateHeroBreakPopup, true, null);
        }

        #endregion
    }
}
