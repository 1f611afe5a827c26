/*
 * Decides, for one queued message type, whether its popup can be handled now, and if so opens the
 * matching window or runs the matching action. InitGiftList fills the shared static giftList with
 * the main types that get extra gating. MessageTip unpacks large packed codes into a main type
 * plus two sub-values, applies that gating, and then dispatches on the main type. Payloads come
 * from MessageQueueManager's data dictionary, keyed by the full original code. The packed
 * sub-values and the payload's gift key go to CheckSpecialMeaasge, which picks a window from the
 * ConfSell row. InitGiftList must run before MessageTip; while giftList is empty, no type is
 * gated.
 */
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// The class holds no instance state. Every member is static, so giftList is one list shared by
    /// every caller in the process.
    /// </summary>
    public  class HotMessageQueueManager
    {
        /// <summary>
        /// Main types whose popups MessageTip holds back unless gift assets exist, no battle is
        /// running and UI element 2 is active. It is public and mutable. AddGiftList keeps the
        /// entries unique, but direct writes to the list bypass that check.
        /// </summary>
        public static List<int> giftList = new List<int>();

        /// <summary>
        /// Rebuilds giftList from scratch. Plain literals and MessageSubType / HotMessageQueueType
        /// constants are mixed, and all are compared against the unpacked main type. Types listed
        /// here with no switch case, such as 20 or 59, still go through the gating and then return
        /// true without any window.
        /// </summary>
        public static void InitGiftList()
        {
            // Clearing first means repeated calls give the same list instead of piling up entries
            // from earlier calls.
            giftList.Clear();
            AddGiftList(10);
            AddGiftList(20);
            AddGiftList(30);
            AddGiftList(40);
            AddGiftList(45);
            AddGiftList(47);
            AddGiftList(50);
            AddGiftList(53);
            AddGiftList(55);
            AddGiftList(56);
            AddGiftList(57);
            AddGiftList(58);
            AddGiftList(59);
            AddGiftList(60);
            AddGiftList(70);
            AddGiftList(80);
            AddGiftList(90);
            AddGiftList(100);
            AddGiftList(110);
            AddGiftList(120);
            AddGiftList(121);
            AddGiftList(130);
            AddGiftList(140);
            AddGiftList(150);
            AddGiftList(151);
            AddGiftList(153);
            AddGiftList(160);
            AddGiftList(165);
            AddGiftList(170);
            AddGiftList(180);
            AddGiftList(190);
            AddGiftList(191);
            AddGiftList(200);
            AddGiftList(201);
            AddGiftList(202);
            AddGiftList(203);
            AddGiftList(210);
            AddGiftList(211);
            AddGiftList(212);
            AddGiftList(213);
            AddGiftList(214);
            AddGiftList(215);
            AddGiftList(220);
            // 822 is added again further down. That later call finds it already present and adds
            // nothing, so the list keeps one 822 at this position.
            AddGiftList(822);
            AddGiftList(1010);
            AddGiftList(1020);
            AddGiftList(1021);
            AddGiftList(1030);
            AddGiftList(1040);
            AddGiftList(1050);
            AddGiftList(1072);
            AddGiftList(1073);
            AddGiftList(1074);
            AddGiftList(1075);
            AddGiftList(1081);
            AddGiftList(1082);
            AddGiftList(1083);
            AddGiftList(1084);
            AddGiftList(822);
            AddGiftList(1091);
            // Packed message families are registered by their main-type constant. MessageTip
            // reduces a packed code to this main type before the Contains check, so every
            // sub-variant of the family is gated the same way.
            AddGiftList(MessageSubType.MESSAGE_10100);
            AddGiftList(221);
            AddGiftList(MessageSubType.MESSAGE_10200);
            AddGiftList(MessageSubType.MESSAGE_10300);
            AddGiftList(222);
            AddGiftList(225);
            AddGiftList(MessageSubType.MESSAGE_10400);
            AddGiftList(MessageSubType.MESSAGE_10600);
            AddGiftList(MessageSubType.MESSAGE_10700);
            AddGiftList(9);
            AddGiftList(MessageSubType.MESSAGE_10800);
            AddGiftList(MessageSubType.MESSAGE_10900);
            // The last entry comes from HotMessageQueueType rather than MessageSubType. MessageTip
            // also has a switch case for the same constant, sharing the packed-family handling
            // with MESSAGE_10100.
            AddGiftList(HotMessageQueueType.AllianceRollingGift);
        }

        /// <summary>
        /// Adds the type only when it is not already present, so giftList never holds duplicates
        /// through this method. Insertion order is kept. Each call is a linear Contains scan over
        /// the current list.
        /// </summary>
        public static void AddGiftList(int type)
        {
            if (!giftList.Contains(type))
            {
                giftList.Add(type);
            }
        }

        /// <summary>
        /// Handles one queued message type and reports whether it could be handled now. It returns
        /// false only from the early checks: gift assets missing, a battle running, or UI element 2
        /// missing or inactive (all only for giftList types), or missing breakthrough assets for
        /// MESSAGE_SHOW_1201. Once the switch is reached, the result is true even when a case shows
        /// nothing because its gift, data or conditions are absent.
        /// </summary>
        public static bool MessageTip(int type)
        {
            // Starts true. Only the early-exit branches set it to false, and the switch never
            // changes it.
            bool state = true;
            // gift and data are shared scratch variables. Each case assigns them before reading
            // them, so no value carries over between cases within one call.
            DGiftInfo gift;
            object[] data;

            // For codes that are not packed, the main type is the code itself and both sub-values
            // stay 0. That 0 later reaches CheckSpecialMeaasge as subType and is compared with
            // sell.subtype.
            int mainType = type;
            int giftTemp = 0;
            int giftConfigId = 0;
            int giftMsgType = 0;

            // Codes above OneMesaageTypeWeigth carry extra values in their low digits. Suppose
            // OneTimeGiftSnWeight were 10000 and OneGiftConfigIdWeight were 100. Then type 1020305
            // gives giftTemp 305, giftConfigId 3, giftMsgType 5, and mainType (1020305 - 305) /
            // 100 = 10200.
            if (type > MessageTypeConst.OneMesaageTypeWeigth)
            {
                // Keeps only the part of the code below OneTimeGiftSnWeight. Everything above it
                // is carried forward only through mainType.
                giftTemp = type % MessageTypeConst.OneTimeGiftSnWeight;
                // The upper digits of the low part become the config id. CheckSpecialMeaasge later
                // compares this value with sell.subtype.
                giftConfigId = giftTemp / MessageTypeConst.OneGiftConfigIdWeight;
                // The lowest digits become the message sub-type. It is only forwarded to the gift
                // windows and never compared here.
                giftMsgType = giftTemp % MessageTypeConst.OneGiftConfigIdWeight;
                // Subtracting giftTemp first makes the division exact. The quotient is what
                // giftList.Contains and the switch labels are compared against, while the
                // dictionary lookups below still use the untouched full type.
                mainType = (mainType - giftTemp) / MessageTypeConst.OneGiftConfigIdWeight;
            }

            // Gating applies only to main types registered by InitGiftList. Every other type skips
            // these checks and goes straight to the breakthrough check and the switch.
            if (giftList.Contains(mainType))
            {
                // A gift popup is refused when CommonUtil reports no gift assets. The caller gets
                // false and nothing opens.
                if (!CommonUtil.IsExistGiftAsset())
                {
                    state = false;
                    return state;
                }

                // No gated popup is shown while BattleManager reports a battle in progress.
                if (HotSingleton<BattleManager>.Instance.IsInBattle)
                {
                    state = false;
                    return state;
                }

                // UI element 2 must both exist and be active. A null element is treated the same
                // as an inactive one: both return false.
                UIView uiview = UIFaceManager.GetUIElement(2);
                if (uiview != null)
                {
                    if (!uiview.IsActive)
                    {
                        state = false;
                        return state;
                    }
                }
                else
                {
                    state = false;
                    return state;
                }
            }

            // This check does not depend on giftList. MESSAGE_SHOW_1201 also needs hero
            // breakthrough assets, and the check runs before the switch, so its window never opens
            // without them.
            if (mainType == MessageSubType.MESSAGE_SHOW_1201 && !CommonUtil.IsExistHeroBreakThroughAsset())
            {
                state = false;
                return state;
            }

            // Dispatches on the unpacked main type. The payload lookups below use the full
            // original type as the key, so a packed code finds its own data even though the case
            // label is only its main type.
            switch (mainType)
            {
                // Window 2305 opens only when it is not already open, so a repeated message does
                // not stack a second copy.
                case 5:
                    if (!WindowManager.IsOpen(2305))
                    {
                        WindowManager.ShowWindow(2305, null);
                    }
                    break;
                case 6:
                    // TryGetValue leaves data null when the key is absent. When present, the
                    // payload is the first element of the stored object array.
                    MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                    object diamondArg = null;
                    if (data != null)
                    {
                        diamondArg = data[0];
                    }
                    // The payload is unboxed straight to int, so it must have been stored as a
                    // boxed int.
                    int diamondCount = (int)diamondArg;
                    // The diamond count is passed through Window_VoucherGetDiamondScript.Param. As
                    // in case 5, the window opens only when it is not already open.
                    if (!WindowManager.IsOpen(2315))
                    {
                        WindowManager.ShowWindow(2315, new Window_VoucherGetDiamondScript.Param()
                        {
                            DiamondCount = diamondCount
                        });
                    }
                    break;
                // ShowNextGiftWindow runs only while the chapter box reward window is closed, so
                // the next gift window does not open on top of it.
                case 7:
                    if (!WindowManager.IsOpen(WindowID.Window_ChapterBoxGetRewardScript))
                    {
                        ShopModel.Instance.ShowNextGiftWindow();
                    }
                    break;
                case 8:
                    MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                    object voucherArg = null;
                    if (data != null)
                    {
                        voucherArg = data[0];
                    }
                    // Unlike case 6, a missing payload is caught before unboxing, so with no data
                    // no voucher window opens.
                    if (voucherArg != null)
                    {
                        int voucherCount = (int)voucherArg;
                        if (!WindowManager.IsOpen(2316))
                        {
                            WindowManager.ShowWindow(2316, new Window_GetVoucherScript.Param()
                            {
                                VoucherCount = voucherCount
                            });
                        }
                    }
                    break;
                // Gift cases share one pattern. Fetch the current gift of a fixed GiftType; if one
                // exists, record a SpecialSell_SellShow event for its sn, then open the window,
                // with the record always taking place before the show. A missing gift shows
                // nothing, and MessageTip still returns true.
                case 40:
                    gift = GiftModel.Instance.GetGift(GiftType.VIRPLODE_NEWBIE_Day3);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        // The gift's sn goes to the window through its Param, so the window shows
                        // the exact gift that was logged.
                        WindowManager.ShowWindow(2501, new Window_NewbieGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 41:
                    gift = GiftModel.Instance.GetGift(GiftType.FANTASTIC_LEVEL_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2529, new Window_FantasticOpeningScript.Param() { giftId = gift.sn });
                    }
                    break;
                case 60:
                    gift = GiftModel.Instance.GetGift(GiftType.VIP_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(4114, new Window_VipGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 70:
                    gift = GiftModel.Instance.GetGift(GiftType.DIAMOND_1_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2502, new Window_Diamond1Gift.Param() { giftId = gift.sn });
                    }
                    break;
                case 80:
                    gift = GiftModel.Instance.GetGift(GiftType.DIAMOND_2_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2503, new Window_Diamond2Gift.Param() { giftId = gift.sn });
                    }
                    break;
                case 90:
                    gift = GiftModel.Instance.GetGift(GiftType.DIAMOND_3_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2504, new Window_Diamond3Gift.Param() { giftId = gift.sn });
                    }
                    break;
                case 100:
                    gift = GiftModel.Instance.GetGift(GiftType.DIAMOND_4_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2505, new Window_Diamond4Gift.Param() { giftId = gift.sn });
                    }
                    break;
                // Some gift windows get null instead of a Param. Only the existence of the gift
                // decides whether they open, and its sn is used for logging alone.
                case 110:
                    gift = GiftModel.Instance.GetGift(GiftType.MONTH_DIAMOND_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2513, null);
                    }
                    break;
                case 120:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_ONE_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2514, null);
                    }
                    break;
                case 121:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_TWO_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2517, null);
                    }
                    break;
                // Case order does not matter in this switch. 140 appears before 130 and 153 before
                // 151, but each label is matched exactly.
                case 140:
                    gift = GiftModel.Instance.GetGift(GiftType.HERO_ASCEND_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2506, new Window_HeroAscendedGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 130:
                    gift = GiftModel.Instance.GetGift(GiftType.ACCESSORY_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2508, null);
                    }
                    break;
                case 150:
                    gift = GiftModel.Instance.GetGift(GiftType.LEVELUP_GIFT_1);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2507, null);
                    }
                    break;
                case 153:
                    gift = GiftModel.Instance.GetGift(GiftType.LEVELUP_GIFT_3);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2531, null);
                    }
                    break;
                case 151:
                    gift = GiftModel.Instance.GetGift(GiftType.SOULSTONE_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2518, null);
                    }
                    break;
                // Here the GiftType value itself is passed as the window argument instead of a
                // Param holding the sn. Cases 50, 53, 56 and 58 do the same with their own
                // GiftType.
                case 160:
                    gift = GiftModel.Instance.GetGift(GiftType.LEVELUP_GIFT_2);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2515, GiftType.LEVELUP_GIFT_2);
                    }
                    break;
                case 170:
                    gift = GiftModel.Instance.GetGift(GiftType.HERO_TRAIN_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2509, new Window_HeroTrainGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 45:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_THREE_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2520, null);
                    }
                    break;
                // The first-pay show event is logged whenever the gift exists. The window itself
                // opens only when the first_pay_gift_special_control switch equals the string "0";
                // any other value, including a missing one, suppresses it.
                case 47:
                    gift = GiftModel.Instance.GetGift(GiftType.FIRST_PAY_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        if (ApplicationModel.Instance.GetSwitch("first_pay_gift_special_control") == "0")
                        {
                            // The PlayerPrefs key depends on whether the first payment has already
                            // happened, so the before-payment and after-payment states each keep
                            // their own shown flag.
                            string showType = GlobalConstants.SHOW_FIRST_PAY;
                            if (GiftModel.Instance.alreadyFirstPay == true)
                            {
                                showType = GlobalConstants.SHOW_FIRST_PAY_GET_REWARD;
                            }
                            else
                            {
                                showType = GlobalConstants.SHOW_FIRST_PAY;
                            }
                            // With a default of 1, the window appears until some other code stores
                            // a value other than 1 under the chosen key.
                            if (PlayerPrefs.GetInt(showType, 1) == 1)
                            {
                                WindowManager.ShowWindow(2530, null);
                            }
                        }
                    }
                    break;
                case 180:
                    gift = GiftModel.Instance.GetGift(GiftType.HERO_GIFT_1);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2510, new Window_HeroGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 10:
                    gift = GiftModel.Instance.GetGift(GiftType.ENERGY_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2511, null);
                    }
                    break;
                case 30:
                    gift = GiftModel.Instance.GetGift(GiftType.CITY_ADVANCE_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2532, null);
                    }
                    break;
                case 50:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMON_GIFT_TEN);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2512, GiftType.SUMMON_GIFT_TEN);
                    }
                    break;
                case 53:
                    gift = GiftModel.Instance.GetGift(GiftType.LEVELUP_GIFT_4);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2539, GiftType.LEVELUP_GIFT_4);
                    }
                    break;
                case 190:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMON_RANDOM_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2521, null);
                    }
                    break;
                case 191:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMON_GIFT_WEAPON);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2522, null);
                    }
                    break;
                case 55:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_1);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2523, null);
                    }
                    break;
                case 57:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_3);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2538, null);
                    }
                    break;
                // 1081, 1084 and 1082 are summer level gifts that open windows in the 6600 and
                // 6900 ranges. Apart from that they follow the same log-then-show pattern.
                case 1081:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_7);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(6601, null);
                    }
                    break;
                case 1084:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_11);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(6602, null);
                    }
                    break;
                // The window is chosen from the ConfSell row for the gift's sn. Subtype 2 opens
                // 6902, and any other subtype opens 6901. The show event is logged before this
                // choice, so both paths are recorded the same way.
                case 1082:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_8);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        if (ConfSell.Get(gift.sn).subtype == 2)
                        {
                            WindowManager.ShowWindow(6902, null);
                        }
                        else
                        {
                            WindowManager.ShowWindow(6901, null);
                        }
                    }
                    break;
                case 56:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_2);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2524, GiftType.SUMMER_LEVEL_GIFT_2);
                    }
                    break;
                case 58:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_4);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(4113, GiftType.SUMMER_LEVEL_GIFT_4);
                    }
                    break;
                // The battle pass popup needs data, an EndTime later than the current timestamp,
                // and a value under the player-scoped PlayerPrefs key equal to the current Id. The
                // default 0 matches only an Id of 0.
                case 210:
                    {
                        BattlePassData battlePassData = BattlePassModel.Instance.BattlePassData;
                        if (battlePassData != null && battlePassData.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_BattlePassOpen_{0}", PlayerModel.Instance.ID), 0) == battlePassData.Id)
                        {
                            // The title and description are resolved to text through
                            // LanguageManager here, before the window opens, rather than passed as
                            // keys.
                            WindowManager.ShowWindow(3107, new Window_BattlePassOpenScript.Param()
                            {
                                TitleText = LanguageManager.Instance.GetLanguageText("ui_battlepass_open_title"),
                                DescText = LanguageManager.Instance.GetLanguageText("ui_battlepass_open_desc")
                            });
                        }
                    }
                    break;
                case 211:
                    gift = GiftModel.Instance.GetGift(GiftType.MILITARY_RANK_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2526, new Window_MilitaryExpGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 212:
                    gift = GiftModel.Instance.GetGift(GiftType.EQUIP_UPGRADE_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2527, null);
                    }
                    break;
                case 213:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_FOUR_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2528, null);
                    }
                    break;
                case 214:
                    gift = GiftModel.Instance.GetGift(GiftType.DIAMOND_5_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2534, null);
                    }
                    break;
                // Reuses Window_Diamond2Gift.Param for window 4115. Any window opened this way
                // must accept that Param type.
                case 1010:
                    gift = GiftModel.Instance.GetGift(GiftType.MYTH_BIG);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(4115, new Window_Diamond2Gift.Param() { giftId = gift.sn });
                    }
                    break;
                case 220:
                    gift = GiftModel.Instance.GetGift(GiftType.LEVEL_GIFT_1);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2533, null);
                    }
                    break;
                // Growth gift 1 passes a Window_VipGift.Param to window 2525. Growth gifts 2 to 4
                // pass null to their own windows.
                case 200:
                    gift = GiftModel.Instance.GetGift(GiftType.GROWTH_GIFT_1);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2525, new Window_VipGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 201:
                    gift = GiftModel.Instance.GetGift(GiftType.GROWTH_GIFT_2);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2535, null);
                    }
                    break;
                case 202:
                    gift = GiftModel.Instance.GetGift(GiftType.GROWTH_GIFT_3);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2536, null);
                    }
                    break;
                case 203:
                    gift = GiftModel.Instance.GetGift(GiftType.GROWTH_GIFT_4);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2537, null);
                    }
                    break;
                // Cases 300, 250, 260, 1000, 1040, 1050, 1080, 1083, 225 and 9 open their window
                // with no condition and no data.
                case 300:
                    WindowManager.ShowWindow(1905, null);
                    break;
                // Both types pass the payload, which is null when no data was stored, to
                // AllianceNotificationModel. That model decides what to show.
                case 400:
                case 500:
                    {
                        MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                        object payload = null;
                        if (data != null)
                        {
                            payload = data[0];
                        }
                        AllianceNotificationModel.Instance.ShowAllianceTwiceNotarize(payload);
                    }
                    break;
                case 250:
                    WindowManager.ShowWindow(1814, null);
                    break;
                case 260:
                    WindowManager.ShowWindow(1820, null);
                    break;
                // Marks this warning as shown with a flag keyed by player ID and the payload, then
                // opens 2309. The payload is unboxed as long, so it must be stored as a boxed
                // long.
                case 600: //超级VIP离过期
                    MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                    PlayerPrefs.SetInt(string.Format("VipPastTip_{0}_{1}", PlayerModel.Instance.ID, (long)data[0]), 1);
                    WindowManager.ShowWindow(2309, null);
                    break;
                // Same flow as 600, but with the VipRenewTip prefix and window 2310. The payload
                // must again be a boxed long.
                case 610: //超级VIP过期当天
                    MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                    PlayerPrefs.SetInt(string.Format("VipRenewTip_{0}_{1}", PlayerModel.Instance.ID, (long)data[0]), 1);
                    WindowManager.ShowWindow(2310, null);
                    break;
                // Opens only when SummonModel reports first-summon data and that group's mutex is
                // not 20. Otherwise the message is consumed with nothing shown.
                case 700:
                    ConfSummonGroups firstsummongroup;
                    if (global::SummonModel.Instance.TryGetSummonFirstData(out firstsummongroup))
                    {
                        if (firstsummongroup.mutex != 20)
                        {
                            WindowManager.ShowWindow(WindowID.Window_HotSummonFirst, null);
                        }
                    }
                    break;
                // Needs a mine activity whose status is 2, plus a per-activity PlayerPrefs flag
                // still at its default 0. The key uses the activity id, not the player ID.
                case 780:
                    if (MineBattleModel.Instance.mineActivity != null && MineBattleModel.Instance.mineActivity.status == 2 && PlayerPrefs.GetInt(string.Format("Window_MineActiveOpen_{0}", MineBattleModel.Instance.mineActivity.activeId), 0) == 0)
                    {
                        WindowManager.ShowWindow(4111, null);
                    }
                    break;
                // Passes the raw payload, or null when absent, straight to window 1324. Cases 902
                // does the same with its family quest results window.
                case 810:
                    {
                        MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                        object payload = null;
                        if (data != null)
                        {
                            payload = data[0];
                        }
                        WindowManager.ShowWindow(1324, payload);
                    }
                    break;
                case 902:
                    {
                        MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                        object payload = null;
                        if (data != null)
                        {
                            payload = data[0];
                        }
                        WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestResults, payload);
                    }
                    break;
                // The payload is cast to SCAllPassReward. Its dropInfo fills the shared chapter
                // box reward window, tagged FromQuestTierReward, with a fixed localized title.
                case 820:
                    {
                        MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                        object payload = null;
                        if (data != null)
                        {
                            payload = data[0];
                        }
                        msg.SCAllPassReward allPassReward = (msg.SCAllPassReward)payload;
                        string titleText = LanguageManager.Instance.GetLanguageText("event_quest_tier_completed_txt");
                        WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param() { FromType = FromType.FromQuestTierReward, TitleText = titleText, DDropInfo = allPassReward.dropInfo });
                    }
                    break;
                // Uses the same window and source tag as 820. The title is formatted with
                // specialLevel taken from the SCPassSpecialLevelReward payload.
                case 821:
                    {
                        MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                        object payload = null;
                        if (data != null)
                        {
                            payload = data[0];
                        }
                        msg.SCPassSpecialLevelReward specialLevelReward = (msg.SCPassSpecialLevelReward)payload;
                        string titleText = LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_002", specialLevelReward.specialLevel);
                        WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param() { FromType = FromType.FromQuestTierReward, TitleText = titleText, DDropInfo = specialLevelReward.dropInfo });
                    }
                    break;
                // 822 is a gift case like the others, even though its number sits among the event
                // cases. It is also one of the types InitGiftList gates.
                case 822:
                    gift = GiftModel.Instance.GetGift(GiftType.SUMMER_LEVEL_GIFT_10);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(1325, null);
                    }
                    break;
                case 1000:
                    WindowManager.ShowWindow(2601, null);
                    break;
                // Stores the invite type in GlobalConstants.inviteType, logs an invite collection
                // event only for type 2, then sends CSGetInviteReward with that type. No window
                // opens. The payload must be a boxed int.
                case 750:
                    MessageQueueManager.Instance.GetMsgDataDict().TryGetValue(type, out data);
                    int inviteType = (int)data[0];
                    GlobalConstants.inviteType = inviteType;
                    if (inviteType == 2)
                    {
                        DataCollectionManager.Instance.LoadInviteCollection(430007, PlayerModel.Instance.inviteCode, PlayerModel.Instance.Level.ToString(), "");
                    }
                    Functions.Net.Send(new msg.CSGetInviteReward() { rtype = inviteType }, true);
                    break;
                case 830:
                    if (SignInModel.Instance.GetCanFetchDailyInfo() != null)
                    {
                        WindowManager.ShowWindow(4118, null);
                    }
                    break;
                case 1050:
                    WindowManager.ShowWindow(5901, null);
                    break;
                // Opens the friend window on tab type 1, then sets SHOW_INVITE to 1 in
                // PlayerPrefs. Case 3 below uses a different friend window and key.
                case 760:
                    WindowManager.ShowWindow(WindowID.WindowID_Friend, new Window_Friend.Param() { type = 1 });
                    PlayerPrefs.SetInt("SHOW_INVITE", 1);
                    break;
                // This window's Param names the field sn rather than giftId, but it receives the
                // same gift sn.
                case 165:
                    gift = GiftModel.Instance.GetGift(GiftType.HERO_ULTIMATE_TRAIN_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(4112, new Window_HeroUltimateTrainGift.Param() { sn = gift.sn });
                    }
                    break;
                // From here through 1075, the gift is only checked for existence. No SpecialSell
                // show event is recorded before these windows open.
                case 1020:
                    gift = GiftModel.Instance.GetGift(GiftType.MAGIC_BOOK_GIFT);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(4116, null);
                    }
                    break;
                case 1021:
                    gift = GiftModel.Instance.GetGift(GiftType.BASE_SHOW_GIFT);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(4119, null);
                    }
                    break;
                case 1030:
                    gift = GiftModel.Instance.GetGift(GiftType.MYTH_SMALL);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(5200, new Window_MythologyGift.Param() { giftId = gift.sn });
                    }
                    break;
                case 1040:
                    WindowManager.ShowWindow(5300, null);
                    break;
                // The 1072 to 1075 windows receive their GiftType value rather than the gift sn.
                case 1072:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_2022yx_1);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(2540, GiftType.TIME_LIMIT_2022yx_1);
                    }
                    break;
                case 1075:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_2022yx_4);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(2543, GiftType.TIME_LIMIT_2022yx_4);
                    }
                    break;
                case 1073:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_2022yx_2);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(2541, GiftType.TIME_LIMIT_2022yx_2);
                    }
                    break;
                case 1074:
                    gift = GiftModel.Instance.GetGift(GiftType.TIME_LIMIT_2022yx_3);
                    if (gift != null)
                    {
                        WindowManager.ShowWindow(2542, GiftType.TIME_LIMIT_2022yx_3);
                    }
                    break;
                case 1080:
                    WindowManager.ShowWindow(6401, null);
                    break;
                case 1083:
                    WindowManager.ShowWindow(6801, null);
                    break;
                // Reached only after the breakthrough-asset check before the switch has passed.
                case MessageSubType.MESSAGE_SHOW_1201:
                    WindowManager.ShowWindow(1215, null);
                    break;
                // A confirmation dialog whose OK action just hides the dialog. TitleID and InfoID
                // are passed as resolved text, while OKID is passed as a raw language key.
                case 1202:
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                    {
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_34HEROBREAK_Title"),
                        InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_34HEROBREAK_Info"),
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OpenType = OpenTwiceNotarizeType.HeroBreak
                    });
                    break;
                case 215:
                    gift = GiftModel.Instance.GetGift(GiftType.AUGMENT_HERO_GIFT);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2544, null);
                    }
                    break;
                // The event-open pattern is shared with 790, 797, 800, 900, 910 and 1076. The
                // quest info must exist, its EndTime must be later than now, and the Id stored
                // under the event's player-scoped PlayerPrefs key must equal questInfo.Id.
                case 1070:
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_WorldBossOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            // After those checks, the window opens only when VersionOpen is empty
                            // or VersionCompare returns false for it. A non-empty VersionOpen for
                            // which VersionCompare returns true suppresses the window.
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(6003, questInfo);
                            }
                        }
                    }
                    break;
                // The reward comes from WorldBossModel's stored worldBossCountReward, not from the
                // message data dictionary.
                case 1071:    //世界BOSS挑战排行奖励
                    {
                        SCSendWorldBossCountReward sCSendWorldBossCountReward = HotSingleton<WorldBossModel>.Instance.worldBossCountReward;
                        WindowManager.ShowWindow(WindowID.WindowID_WorldBossReward, new Window_WorldBossGetReward.Param() { mWorldBossCountReward = sCSendWorldBossCountReward });
                    }
                    break;
                // The tower model's settlementInfo object is passed to the window as is. Case 799
                // does the same with BabylonTowerNewModel.
                case 795:     //巴别塔结算通知
                    WindowManager.ShowWindow(WindowID.WindowID_BabylonTowerResultsScript, HotSingleton<BabylonTowerModel>.Instance.settlementInfo);
                    break;
                case 790:    //巴别塔通知
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_BabylonTowerOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(WindowID.WindowID_BabylonTowerOpenScript, questInfo);
                            }
                        }
                    }
                    break;
                case 799:     //新巴别塔结算通知
                    WindowManager.ShowWindow(HotWindowType.Window_BabylonTowerNewResults, HotSingleton<BabylonTowerNewModel>.Instance.settlementInfo);
                    break;
                case 797:    //新巴别塔通知
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_BabylonTowerNewOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(HotWindowType.Window_BabylonTowerNewOpen, questInfo);
                            }
                        }
                    }
                    break;
                // 800 uses CurMonthRaceQuestInfo and its own key, but otherwise follows exactly
                // the event-open rules described at 1070.
                case 800:
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurMonthRaceQuestInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_MonthRaceOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(WindowID.WindowID_MonthRaceOpen, questInfo);
                            }
                        }
                    }
                    break;
                case 900:    //家族关卡
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_FamilyQuestOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestOpen, questInfo);
                            }
                        }
                    }
                    break;
                case 910:
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurAnniversaryQuestInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_AnniversaryQuestOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestOpen, questInfo);
                            }
                        }
                    }
                    break;
                // 1076 opens window 7004 by number, while the other event-open cases use named
                // window ids.
                case 1076:    //主题副本
                    {
                        QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurNewPveInfo;
                        if (questInfo != null && questInfo.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_NewPveOpen_{0}", PlayerModel.Instance.ID), 0) == questInfo.Id)
                        {
                            if (string.IsNullOrEmpty(questInfo.VersionOpen) || !VersionCompatibilityModel.Instance.VersionCompare(questInfo.VersionOpen))
                            {
                                WindowManager.ShowWindow(7004, questInfo);
                            }
                        }
                    }
                    break;
                // Copies score, rankRatio and dropInfo from the contest reward stored on
                // RaidsModel into the tournament reward window's Param.
                case 1060:  //擂台赛结算通知
                    {
                        SCRaidContestGainRankReward sCRaidContestGainRankReward = HotSingleton<RaidsModel>.Instance.mSCRaidContestGainRankReward;
                        WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREWARD, new Window_TournamentBoxGetReward.Param() { Score = sCRaidContestGainRankReward.score, RankRatio = sCRaidContestGainRankReward.rankRatio, DDropInfo = sCRaidContestGainRankReward.dropInfo });
                    }
                    break;
                // Same shape as 1060, reading the stored balance reward from RaidsBalanceModel and
                // opening the balance reward window.
                case 1101:    //天梯结算通知
                    {
                        SCRaceBalanceGainRankReward tm = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceGainRankReward;
                        WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCEREWARD, new Window_BalanceBoxGetReward.Param() { Score = tm.score, RankRatio = tm.rankRatio, DDropInfo = tm.dropInfo });
                    }
                    break;
                // Runs only once the championship unlock level has been passed. A score above the
                // configured scoreLimit first requests championship info and then opens the rank
                // window. Any lower or equal score opens 7301 instead.
                case 1091:
                    if (HotSingleton<ChampionshipModel>.Instance.IsPassChampionUnlockLevel())
                    {
                        if (HotSingleton<ChampionshipModel>.Instance.score > HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ConfChampionShip.scoreLimit)
                        {
                            HotSingleton<ChampionshipModel>.Instance.SendChampionInfo();
                            WindowManager.ShowWindow(WindowID.Window_ChampionRank, null);
                        }
                        else
                        {
                            WindowManager.ShowWindow(7301, null);
                        }
                    }
                    break;
                // ConvertToMain turns the HotMsg drop info into msg.DDropInfo because the reward
                // window's Param takes the msg type.
                case 1090:
                    {
                        HotMsg.SCChampionshipRankReward sCChampionshipRankReward = HotSingleton<ChampionshipModel>.Instance.sCChampionshipRankRewardData;
                        WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param() { FromType = FromType.FromArenaPersonalReward, DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(sCChampionshipRankReward.dropInfo) });
                    }
                    break;
                // Reads the same stored championship reward as 1090, but uses dropInfoGlobal and
                // the FromGlobalReward source on a different window.
                case 1093:
                    {
                        HotMsg.SCChampionshipRankReward sCChampionshipRankRewardGlobal = HotSingleton<ChampionshipModel>.Instance.sCChampionshipRankRewardData;
                        WindowManager.ShowWindow(HotWindowType.Window_ChampionShipBoxGetReward, new Window_ChampionShipBoxGetRewardScript.Param()
                        {
                            FromRewardType = FromRewardType.FromGlobalReward,
                            DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(sCChampionshipRankRewardGlobal.dropInfoGlobal),
                        });
                    }
                    break;
                // Only raises the ApplicationCMD_ChampSliderEffect notification. No window opens
                // and no payload is read.
                case 1092:
                    NotificationManager.Instance.Notify("ApplicationCMD_ChampSliderEffect");
                    break;
                case 2:
                    WindowManager.ShowWindow(HotWindowType.Window_GveNotify, null);
                    break;
                // The stored league rank reward's drops are converted the same way as in 1090 and
                // shown as an AllianceRankReward.
                case 1103:
                    {
                        SCLeagueRankReward sCLeagueRankReward = HotSingleton<AllianceGveModel>.Instance.mSCLeagueRankReward;
                        WindowManager.ShowWindow(HotWindowType.Window_AllianceGveBoxGetReward, new Window_AllianceGveBoxGetReward.Param()
                        {
                            FromAllianceGveType = FromAllianceGveType.AllianceRankReward,
                            DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(sCLeagueRankReward.dropInfo)
                        });
                    }
                    break;
                // Opens the new friend window on tab type 2, then stores the current week of the
                // year under SHOW_INVITE_EVERYWEEK.
                case 3:
                    WindowManager.ShowWindow(HotWindowType.Window_FriendNew, new Window_FriendNew.Param() { type = 2 });
                    PlayerPrefs.SetInt("SHOW_INVITE_EVERYWEEK", HotCommonUtil.GetWeekOfYear());
                    break;
                // 1104 and 1105 both read from NewBattlePassModel. 1104 uses the regular reward
                // and 1105 the end reward, each tagged with its own FromType.
                case 1104:
                    WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param() { FromType = FromType.FromNewBattlepass, DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(HotSingleton<NewBattlePassModel>.Instance.mSCNewBattlepassReward.dDropInfo)});
                    break;
                case 1105:
                    WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param() { FromType = FromType.FromNewBattlepassEnd, DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(HotSingleton<NewBattlePassModel>.Instance.mSCNewBattlepassEndReward.dDropInfo)});
                    break;
                case 1106:
                    WindowManager.ShowWindow(HotWindowType.Window_NewBattlePassOpen, null);
                    break;
                // For the packed families, the payload stored under the full type goes to
                // CheckSpecialMeaasge, together with giftConfigId and giftMsgType from the
                // unpacking above. These cases read messageDataDict directly. When no data is
                // stored, nothing happens.
                case MessageSubType.MESSAGE_10100:
                case HotMessageQueueType.AllianceRollingGift:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                // Looks the gift up with GetGiftByTypeValue and the enum's int value, unlike the
                // GetGift calls elsewhere in this switch.
                case 221:
                    gift = GiftModel.Instance.GetGiftByTypeValue((int)GiftType.LEVEL_GIFT_2);
                    if (gift != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(gift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                        WindowManager.ShowWindow(2546, null);
                    }
                    break;
                case MessageSubType.MESSAGE_10200:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                case MessageSubType.MESSAGE_10300:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                // Follows the same rule as 210, using BattlePassTwoModel's data, its own
                // PlayerPrefs key and its own localized texts.
                case 222:
                    {
                        BattlePassTwoData battlePassTwoData = HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData;
                        if (battlePassTwoData != null && battlePassTwoData.EndTime > PlayerInfoModel.Instance.CurrentTimestamp && PlayerPrefs.GetInt(string.Format("Window_BattlePassTwoOpen_{0}", PlayerModel.Instance.ID), 0) == battlePassTwoData.Id)
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoOpen, new Window_BattlePassTwoOpenScript.Param()
                            {
                                TitleText = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_13"),
                                DescText = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_14")
                            });
                        }
                    }
                    break;
                case 225:
                    WindowManager.ShowWindow(2550, null);
                    break;
                case MessageSubType.MESSAGE_10400:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                case MessageSubType.MESSAGE_10600:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                case MessageSubType.MESSAGE_10700:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                case 9:
                    WindowManager.ShowWindow(7419, null);
                    break;
                case MessageSubType.MESSAGE_10800:
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                // Requires InfiniteTowerModel to report the tower open and a nonzero value under
                // its player-scoped key. Unlike the Id-matching cases, any nonzero value passes.
                case 798:
                    {
                        bool isOpen = HotSingleton<InfiniteTowerModel>.Instance.IsOpen();

                        if (isOpen && PlayerPrefs.GetInt(string.Format("Window_InfiniteTowerOpen_{0}", PlayerModel.Instance.ID), 0) != 0)
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerOpen, null);
                        }
                        break;
                    }
                // Skipped entirely while HotApplicationModel's RegressionGift flag is set.
                // Otherwise it behaves like the other packed families.
                case MessageSubType.MESSAGE_10900:
                    //召回礼包
                    if (!HotSingleton<HotApplicationModel>.Instance.RegressionGift)
                    {
                        MessageQueueManager.Instance.messageDataDict.TryGetValue(type, out data);
                        object arg = null;
                        if (data != null)
                        {
                            arg = data[0];
                            CheckSpecialMeaasge(giftConfigId, giftMsgType, arg);
                        }
                    }
                    break;
                // Explicitly does nothing. The type is consumed, and MessageTip returns true
                // without showing anything.
                case 290:
                    break;
            }
            // Reached by every type that passed the early checks, including types that match no
            // case, so the result is true.
            return state;
        }

        /// <summary>
        /// Opens a sell-config-driven gift window. arg is the gift key for GiftModel.GetGift, the
        /// gift's sn selects the ConfSell row, and the row's type picks the window. Each branch
        /// shows only when subType equals sell.subtype. For example, a packed code with
        /// giftConfigId 3 opens nothing for a row whose subtype is 4. No gift, no config row, or an
        /// unlisted sell type shows nothing.
        /// </summary>
        public static void CheckSpecialMeaasge(int subType, int subType2, object arg)
        {
            // arg is unboxed directly to int, so the stored payload must be a boxed int.
            int args = (int)arg;
            DGiftInfo specialGift = GiftModel.Instance.GetGift(args);
            if (specialGift != null)
            {
                // The config row is looked up by the gift's sn, not by the key that came in
                // through arg.
                var sell = ConfSell.Get(specialGift.sn);
                if (sell != null)
                {
                    switch (sell.type)
                    {
                        case HotGiftType.OneStepNewGift:
                            {
                                // subType is giftConfigId from MessageTip. For codes that are not
                                // packed it is 0, so only rows with subtype 0 match.
                                if (subType == sell.subtype)
                                {
                                    // As in MessageTip, the show event is recorded only when the
                                    // subtype matches, just before the window opens.
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(2545, new Window_OneStepNewGift.Param() { giftSn = specialGift.sn });
                                }
                            }
                            break;
                        //积分红包 2501
                        case HotGiftType.PageSignGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    // subType2, the unpacked message sub-type, is forwarded
                                    // untouched. This method never compares it.
                                    WindowManager.ShowWindow(2547, new Window_PageSignGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //欧气转盘 2301
                        case HotGiftType.SevenGearGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(2548, new Window_SevenGearGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //上阵 2601
                        case HotGiftType.GeneraldutyUniteGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(2551, new Window_GeneraldutyUniteGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //诈骗魔盒 3001
                        case HotGiftType.RollingGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    // The rolling, rolling tile and new page sign gifts pass the
                                    // gift sn and both sub-values to their windows in the same
                                    // way.
                                    WindowManager.ShowWindow(7417, new Window_RollingGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //幻彩魔盒 3501
                        case HotGiftType.RollingTileGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(7418, new Window_RollingTileGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        case HotGiftType.NewPageSignGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(7422, new Window_NewPageSignGift.Param() { giftSn = specialGift.sn, giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //回归礼包 5001
                        case HotGiftType.RegressionGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    // The regression and alliance rolling windows receive only the
                                    // two sub-values, not the gift sn, although the sn is still
                                    // logged.
                                    WindowManager.ShowWindow(7424, new Window_RegressionGift.Param() { giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                        //联盟滚装礼包 5501
                        case HotGiftType.AllianceRollingGift:
                            {
                                if (subType == sell.subtype)
                                {
                                    DataCollectionManager.Instance.SpecialSellShowCollection(specialGift.sn, (int)SellCollectionData.SpecialSell_SellShow);
                                    WindowManager.ShowWindow(7425, new Window_AllianceRollingGift.Param() { giftSubType = subType, giftSubType2 = subType2 });
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
