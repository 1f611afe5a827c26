/*
 * Runs the window for the XMASGIFT calendar activity: a row of daily gift cells, today's offer
 * with its stock and countdown, its rewards, and buy buttons that depend on the offer's sell type.
 * OnInit finds the child widgets and wires the buttons. OnOpen calls ShowInfo, subscribes to the
 * refresh notification and hooks OnUpdate. ShowInfo rebuilds the calendar, frames the entry that
 * spans several days, loads today's ConfSell, works out the stock, then fills texts, buttons and
 * rewards. OnUpdate refreshes the countdown and closes the window once it runs out. OnClose undoes
 * both subscriptions before Dispose.
 */
using HotMsg;
using msg;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils;
using CSBuyNoRechargeGift = msg.CSBuyNoRechargeGift;
using DBonus = msg.DBonus;
using DDailyGrid = msg.DDailyGrid;
using DDropInfo = msg.DDropInfo;

namespace Hot_Project
{
    public class Window_ChristmasGift : UIWindow
    {
        private GameButton GameButton_Close;

        private GameButton GameButton_Buy;

        private GameButton GameButton_DiamondBuy;

        private RectTransform mLayoutGroupTf;

        private TextMeshProUGUI mTitle1;
        private TextMeshProUGUI mTitle2;
        private TextMeshProUGUI mTitle3;

        private TextMeshProUGUI mCd;
        private TextMeshProUGUI mStock;

        private TextMeshProUGUI mPrice;

        private TextMeshProUGUI mDiamondCost;

        private TextMeshProUGUI mItemDesc1;

        private TextMeshProUGUI mItemDesc2;

        private GameObject awardItemPrefab;
        private GameObject awardList1;
        private GridLayoutGroup awardList2;
        private GridLayoutGroup awardList3;
        private LayoutGroup awardList4;

        private TextMeshProUGUI award1Diamond;
        private GameObject award1AddImageGo;
        private GameObject award1ItemPos;

        private GameButton GameButton_VoucherBuy;

        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private GridLayoutGroup calendarGrid;
        private RectTransform calendarFrameTf;
        private Image shareGiftIcon;
        public GameObject todayEffectGo;
        public GameObject todayOpenEffectGo;

        /// <summary>
        /// Calendar cells keyed by their 1-based position across all entries. ShowInfo clears it
        /// and refills it in order, and each pass uses each position once, so every lookup in that
        /// pass creates a new cell.
        /// </summary>
        private Dictionary<int, ChristmasGiftItem> pos_itemDict = new Dictionary<int, ChristmasGiftItem>();

        /// <summary>
        /// Today's calendar entry from ActivityModel. Every later step reads it. If it is null,
        /// UpdateTxt closes the window.
        /// </summary>
        private DDailyGrid todayGiftInfo;
        /// <summary>
        /// Holds the sn of the last calendar entry that has a shop item, because the ShowInfo loop
        /// overwrites it on each match. UpdateTxt compares today's sn with it to choose between the
        /// end-time and next-time captions.
        /// </summary>
        private int theLastOneGiftSn;

        /// <summary>
        /// These three describe the calendar entry whose gridNum has more than one day. ShowInfo
        /// does not reset them, so a refresh without such an entry keeps the previous values.
        /// </summary>
        private int shareGiftCount;
        private int shareGiftStartPos;
        private int shareGiftState;

        private ConfSell confSell;
        /// <summary>
        /// Remaining purchases for today: limitNum minus buyedAmount. Any value of 0 or less
        /// disables the buy buttons and switches the labels to sold-out or claimed texts.
        /// </summary>
        private int instock;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            mStock = FindChildComponent<TextMeshProUGUI>("Stock_text");
            mCd = FindChildComponent<TextMeshProUGUI>("Time_bg/time_cd");
            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Buy");
            GameButton_DiamondBuy = FindChildComponent<GameButton>("GameButton_DiamondBuy");
            mLayoutGroupTf = FindChildComponent<RectTransform>("GameButton_DiamondBuy/LayoutGroup");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            mTitle1 = FindChildComponent<TextMeshProUGUI>("Text_Title3/Text_Title1");
            mTitle2 = FindChildComponent<TextMeshProUGUI>("Text_Title3/Text_Title2");
            mTitle3 = FindChildComponent<TextMeshProUGUI>("Text_Title3");

            mItemDesc1 = FindChildComponent<TextMeshProUGUI>("ItemDesc1");
            mItemDesc2 = FindChildComponent<TextMeshProUGUI>("ItemDesc2");

            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Buy/price");
            mDiamondCost = FindChildComponent<TextMeshProUGUI>("GameButton_DiamondBuy/LayoutGroup/Text_Buy");

            awardItemPrefab = FindChild("RewardBg/Item");
            // The award prefab is hidden and only used as a template that CreateAwardItem clones
            // under a reward list.
            awardItemPrefab.SetActive(false);

            awardList1 = FindChild("RewardBg/AwardList1");
            awardList2 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList2");
            awardList3 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList3");
            awardList4 = FindChildComponent<LayoutGroup>("RewardBg/AwardList4");

            award1Diamond = FindChildComponent<TextMeshProUGUI>("RewardBg/AwardList1/Diamond/Text");
            award1AddImageGo = FindChild("RewardBg/AwardList1/Image_Add");
            award1ItemPos = FindChild("RewardBg/AwardList1/ItemPos");

            calendarGrid = FindChildComponent<GridLayoutGroup>("CalendarPosList");
            calendarFrameTf = FindChildComponent<RectTransform>("CalendarFrameBg");
            shareGiftIcon = FindChildComponent<Image>("CalendarFrameBg/Image_Icon");
            todayEffectGo = FindChild("CalendarFrameBg/Image_Icon/effect_xmasGift_1");
            todayOpenEffectGo = FindChild("CalendarFrameBg/Image_Icon/effect_xmasGift_2");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            // The shared-gift icon only gives feedback for some states; see OnClickGift.
            shareGiftIcon.GetComponent<GameButton>().onEnableClick.AddListener(OnClickGift);
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            // Both purchase buttons share PayEvent, which branches on the shop item's sell type
            // rather than on which button was pressed.
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_DiamondBuy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            ShowInfo();
            // Any refresh notification reruns the whole ShowInfo, which rebuilds the calendar and
            // the buttons from the models.
            NotificationManager.Instance.Add("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            // OnUpdate must be removed in OnClose, or the handler keeps firing after the window is
            // hidden.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // Today's sell entry is only reported when ShowInfo managed to load it.
            if (confSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            // Drops any pending mail-opened message, then lets the message queue go on with this
            // window's Id, before the window disposes itself.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.POP_MAIL_OPENED);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        private void ShowInfo()
        {
            // Old cells are destroyed at once, so the grid rebuild below only measures the new
            // ones.
            UnityUtil.ClearChildrenImmediate(calendarGrid.transform);
            pos_itemDict.Clear();
            var activity = Singleton<ActivityModel>.Instance;
            // Both dictionaries are read with the indexer, so a missing XMASGIFT key throws
            // KeyNotFoundException instead of yielding null.
            todayGiftInfo = activity.todayCalendarGiftDic[ActivityType.XMASGIFT];
            var calendarList = activity.calendarGiftDic[ActivityType.XMASGIFT];
            int n = calendarList.Count;
            int pos = 1;
            for (int i = 0; i < n; i++)
            {
                DDailyGrid gift = calendarList[i];
                // m is the number of days this entry covers. For example, entries with gridNum
                // counts 1, 1, 3, 1 fill positions 1, 2, 3 to 5 and 6, and the three-day entry
                // sets shareGiftStartPos to 3 and shareGiftCount to 3.
                int m = gift.gridNum.Count;
                if (m > 1)
                {
                    shareGiftStartPos = pos;
                    shareGiftCount = m;
                    shareGiftState = gift.status;
                }
                for (int j = 0; j < m; j++)
                {
                    int day = gift.gridNum[j];
                    ChristmasGiftItem item;
                    if (!pos_itemDict.TryGetValue(pos, out item))
                    {
                        item = ChristmasGiftItem.GetItem(calendarGrid.gameObject);
                        pos_itemDict[pos] = item;
                    }
                    bool isVipSell = false;
                    // The lookup depends only on the entry's sn, so every day of a multi-day entry
                    // gets the same isVipSell flag.
                    ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(gift.sn);
                    if (shopItem != null)
                    {
                        isVipSell = shopItem.sellType == SellType.ClaimFreeGift;
                        theLastOneGiftSn = shopItem.sn;
                    }
                    // The last argument tells the cell whether it belongs to a multi-day entry.
                    item.SetData(day, pos, gift.status, isVipSell, m > 1);
                    pos++;
                }
            }
            // The layout is rebuilt right away so that the cells' positions are final before the
            // frame is placed from them below.
            LayoutRebuilder.ForceRebuildLayoutImmediate(calendarGrid.GetComponent<RectTransform>());
            if (shareGiftStartPos > 0)
            {
                calendarFrameTf.gameObject.SetActive(true);
                // Converts the world position of the first cell of the multi-day entry into
                // ViewRoot's local space, then shifts it by fixed offsets to line up the frame.
                var ltfPos = ViewRoot.transform.InverseTransformPoint(pos_itemDict[shareGiftStartPos].transform.position);
                ltfPos.x -= 64;
                ltfPos.y -= 65;
                calendarFrameTf.localPosition = ltfPos;
                var size = calendarFrameTf.sizeDelta;
                // The frame's width grows with the number of days it covers. For three days it is
                // 3 * 138 - 10 = 404.
                size.x = shareGiftCount * 138 - 10;
                calendarFrameTf.sizeDelta = size;
                // Both effects are switched off first, so only the state branch below can turn one
                // of them back on.
                todayEffectGo.SetActive(false);
                todayOpenEffectGo.SetActive(false);
                if (shareGiftState == 1)//未来
                {
                    shareGiftIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ICON_TYPE_SPRITEASSETS, "Ui_Sell_frame_48");
                }
                else if (shareGiftState == 2)//可领取
                {
                    shareGiftIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ICON_TYPE_SPRITEASSETS, "Ui_Sell_frame_48");
                    todayEffectGo.SetActive(true);
                }
                else if (shareGiftState == 3)//已领取
                {
                    shareGiftIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ICON_TYPE_SPRITEASSETS, "Ui_Sell_frame_49");
                    todayOpenEffectGo.SetActive(true);
                }
                else if (shareGiftState == 4)//过期
                {
                    shareGiftIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ICON_TYPE_SPRITEASSETS, "Ui_Sell_frame_50");
                }
                else if (shareGiftState == 5)//领取已过期
                {
                    shareGiftIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ICON_TYPE_SPRITEASSETS, "Ui_Sell_frame_49");
                }
            }
            // This return skips the price and award setup. todayGiftInfo is now null, so the next
            // UpdateTxt call closes the window.
            if (todayGiftInfo == null)
            {
                LogUtil.LogError("[Window_ChristmasGift] todayGiftInfo is null");
                return;
            }
            confSell = ConfSell.Get(todayGiftInfo.sn);
            if (confSell != null)
            {
                // For example, limitNum 3 with buyedAmount 1 leaves instock 2, and both buttons
                // stay enabled.
                instock = confSell.limitNum - todayGiftInfo.buyedAmount;
                UpdateUIWidget(confSell);
                mStock.text = LanguageManager.Instance.GetLanguageText(/*Stock:*/"sell_panel_in_stock_txt_001", instock);
            }
            // The countdown is set even when no ConfSell matched today's sn.
            UpdateTxt();
            if (confSell != null)
            {
                // Order matters here. SetPriceText sets up the buy buttons, then UpdateVoucherView
                // either just hides the voucher button (switch off) or hides all three and chooses
                // again (switch on).
                SetPriceText();
                UpdateVoucherView();
            }
            SetAward();
        }

        private void UpdateVoucherView()
        {
            // With vouchers switched off, the buttons that SetPriceText chose are left as they
            // are.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                return;
            }
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            GameButton_VoucherBuy.gameObject.SetActive(false);
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                // Both buttons are enabled or disabled by stock before the sell type decides which
                // of them is visible.
                GameButton_VoucherBuy.SetButtonEnable(instock > 0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopItem.sellType == SellType.Normal)
                {
                    // A Normal offer shows the voucher button when the player can pay with
                    // vouchers. Otherwise it shows the Buy button, whose label SetPriceText
                    // already set.
                    if (PlayerModel.Instance.IsUseVoucherPay(shopItem.voucherPrice))
                    {
                        GameButton_VoucherBuy.gameObject.SetActive(true);
                        // Once stock is gone, the voucher button reads sold out in place of the
                        // voucher price.
                        Text_VoucherPrice.text = instock > 0 ? shopItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // The voucher row is rebuilt after its text changes, so the layout fits
                        // the new price length.
                        mUILayoutResize4Voucher.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                    }
                }
                else if (shopItem.sellType == SellType.ClaimFreeGift)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    string descKey = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(descKey);
                }
                else if (shopItem.sellType == SellType.Gems)
                {
                    if (instock > 0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopItem.priceId;
                        LayoutRebuilder.ForceRebuildLayoutImmediate(mLayoutGroupTf);
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                        mPrice.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        private void UpdateUIWidget(ConfSell sell)
        {
            // itemDesc[0] is read without a length check, so an empty itemDesc array throws. The
            // second line is shown only when a second entry exists.
            mItemDesc1.text = LanguageManager.Instance.GetLanguageText(sell.itemDesc[0]);
            mItemDesc2.gameObject.SetActive(sell.itemDesc.Length > 1);
            if (sell.itemDesc.Length > 1)
            {
                mItemDesc2.text = LanguageManager.Instance.GetLanguageText(sell.itemDesc[1]);
            }
            // All three titles show the same localized name. Only their colors differ.
            mTitle1.text = LanguageManager.Instance.GetLanguageText(sell.name);
            mTitle2.text = LanguageManager.Instance.GetLanguageText(sell.name);
            mTitle3.text = LanguageManager.Instance.GetLanguageText(sell.name);

            // VertexGradient takes corners in the order top-left, top-right, bottom-left,
            // bottom-right, so nameColor1 colors the top edge and nameColor2 the bottom edge.
            mTitle1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle2.color = CommonUtil.GetColorFromHtml(sell.nameColor4);
            mTitle2.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor5);
            mTitle3.color = CommonUtil.GetColorFromHtml(sell.nameColor5);
        }

        private void OnUpdate()
        {
            // The countdown only refreshes on every 30th frame. At 60 frames per second that is
            // twice a second.
            if (Time.frameCount % 30 != 0)
                return;
            UpdateTxt();
        }

        private void UpdateTxt()
        {
            if (todayGiftInfo != null)
            {
                // The last offer in the calendar shows the end-time caption. Every other offer
                // shows the next-time caption.
                string timeText = todayGiftInfo.sn == theLastOneGiftSn ? "advert_end_time_txt" : "advert_next_time_txt";
                timeText = LanguageManager.Instance.GetLanguageText(timeText);
                // dispearTime is multiplied by 0.001 before the current timestamp is subtracted,
                // so it is handled as milliseconds against seconds. For example, 5,000,000 ms
                // against a timestamp of 4,910 gives cd 90.
                int cd = (int)(todayGiftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                // A countdown of exactly 0 is still shown. The window only closes once cd goes
                // negative.
                if (cd >= 0)
                {
                    mCd.text = $"<color=#828282>{timeText}</color>   " + TimeHelper.ToTimeText4(cd);
                }
                else
                {
                    CloseUI();
                }
            }
            else
            {
                CloseUI();
            }
        }

        private void SetPriceText()
        {
            // Both buttons start hidden, so if there is no shop item for the sn, neither one is
            // shown.
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                GameButton_Buy.SetButtonEnable(instock > 0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopItem.sellType == SellType.Normal)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    // Normal offers show the shop's display price until the stock runs out.
                    mPrice.text = instock > 0 ? shopItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                else if (shopItem.sellType == SellType.ClaimFreeGift)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    string descKey = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(descKey);
                }
                else if (shopItem.sellType == SellType.Gems)
                {
                    // A Gems offer with stock shows the diamond button with the gem cost. Once
                    // sold out it falls back to the disabled Buy button with the sold-out text.
                    if (instock > 0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopItem.priceId;
                        // The diamond button's layout group is rebuilt at once so it fits the new
                        // cost text.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(mLayoutGroupTf);
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                        mPrice.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        private void SetAward()
        {
            // All four lists start hidden, and the branches below show exactly one of them, or
            // none when dropInfo is null.
            awardList1.gameObject.SetActive(false);
            awardList2.gameObject.SetActive(false);
            awardList3.gameObject.SetActive(false);
            awardList4.gameObject.SetActive(false);

            // todayGiftInfo is not null-checked here; ShowInfo only calls this after its own null
            // check.
            DDropInfo DropInfo = todayGiftInfo.dropInfo;
            if (DropInfo != null)
            {
                int len = DropInfo.bonus.Count;
                // Shows the list, clears it, then adds a diamond item (when diamonds are present)
                // followed by every bonus in order, all at the given scale.
                void SingleRow(LayoutGroup _list, float scale)
                {
                    _list.gameObject.SetActive(true);
                    UnityUtil.ClearChildrenImmediate(_list.transform);
                    if (DropInfo.diamond > 0)
                    {
                        CreateAwardItem(_list.gameObject, 1, 1, DropInfo.diamond, scale);
                    }
                    for (var i = 0; i < len; i++)
                    {
                        DBonus award = DropInfo.bonus[i];
                        CreateAwardItem(_list.gameObject, award.type, award.amountType, award.amount, scale);
                    }
                }
                // The diamond reward counts as one slot. For example, diamonds plus 5 bonuses
                // gives count 6, which takes the grid branch.
                int count = DropInfo.diamond > 0 ? 1 : 0;
                count += len;
                // Six or more rewards use the smaller-scaled grid. Above 12 it uses 7 columns with
                // a negative horizontal spacing that packs them closer, and otherwise 6 columns.
                if (count >= 6)
                {
                    var list = awardList3;
                    list.gameObject.SetActive(true);
                    float s = 0.8f;
                    SingleRow(list, s);
                    if (count > 12)
                    {
                        list.constraintCount = 7;
                        list.spacing = new Vector2(-25, 5);
                    }
                    else
                    {
                        list.constraintCount = 6;
                        list.spacing = new Vector2(0, 5);
                    }
                    return;
                }

                if (DropInfo.diamond > 0)
                {
                    // With diamonds and at most one other reward, the special diamond layout is
                    // used. Count 1 (diamonds only) moves it to x 240. Count 2 shows the plus
                    // image and the first bonus at scale 1.3.
                    if (count < 3)
                    {
                        awardList1.SetActive(true);
                        var pos = awardList1.transform.localPosition;
                        pos.x = count == 1 ? 240 : 0;
                        awardList1.transform.localPosition = pos;
                        UnityUtil.ClearChildrenImmediate(award1ItemPos.transform);
                        award1AddImageGo.SetActive(count == 2);
                        award1Diamond.text = string.Format(LanguageManager.Instance.GetLanguageText("shop_recharge_gems_number_001"), DropInfo.diamond);
                        if (count == 2)
                        {
                            DBonus award = DropInfo.bonus[0];
                            CreateAwardItem(award1ItemPos, award.type, award.amountType, award.amount, 1.3f);
                        }
                        return;
                    }
                    else
                    {
                        // Diamonds plus two to four bonuses, counts 3 to 5, use the plain single
                        // row at full scale.
                        SingleRow(awardList4, 1f);
                    }
                }
                else
                {
                    // Without diamonds, any count under 6 uses the single row, including zero
                    // bonuses, which leaves an empty row visible.
                    SingleRow(awardList4, 1f);
                }
            }
        }

        /// <summary>
        /// Clones the hidden prefab under parentGo and passes the reward data to its
        /// AwardItemScript1. Bonus callers pass the bonus's amountType as itemId.
        /// </summary>
        private void CreateAwardItem(GameObject parentGo, int type, int itemId, int itemNum, float scale)
        {
            var item = UGUIHelper.AddChild(parentGo, awardItemPrefab, true);
            item.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        private void OnClickGift()
        {
            // States 2 and 3 get no tip here; only states 1, 4 and 5 respond to the click.
            if (shareGiftState == 1)
            {
                TipManager.Instance.ShowErrorTip("Winter_calender_offer_future");
            }
            else if (shareGiftState == 4 || shareGiftState == 5)
            {
                TipManager.Instance.ShowErrorTip("Winter_calender_offer_passed");
            }
        }

        /// <summary>
        /// Hides this window by its WindowID. UpdateTxt and the close button both end here.
        /// </summary>
        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WINDOW_CHRISTMASGIFT);
        }

        private void PayEvent()
        {
            // Without a loaded ConfSell there is nothing to buy, so the click is ignored.
            if (confSell == null)
                return;
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                // A Normal offer goes through a recharge order and returns early, so it never
                // sends CSBuyNoRechargeGift.
                if (shopItem.sellType == SellType.Normal)
                {
                    // When running in the Windows or macOS editor, a GM command with operateType
                    // 25 and the item's sn is sent before the recharge request.
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        CSGmCmd win32Msg = new CSGmCmd();
                        win32Msg.operateType = 25;
                        win32Msg.@params.Add(shopItem.sn.ToString());
                        HotNet.Send(win32Msg, false);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopItem.sn);
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopItem.productId, string.Empty);
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopItem.sn);

                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    return;
                }
                else if (shopItem.sellType == SellType.Gems)
                {
                    int price = 0;
                    // If priceId does not parse, price stays 0 and the gem check below always
                    // passes.
                    int.TryParse(shopItem.priceId, out price);
                    if(PlayerModel.Instance.Gem < price)
                    {
                        GemNotEnoughTip();
                        return;
                    }
                }
                // Gems offers with enough gems, ClaimFreeGift offers and any other non-Normal sell
                // type reach this request for the item's sn.
                Net.Send(new CSBuyNoRechargeGift()
                {
                    sn = shopItem.sn,
                }, true);
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopItem.productId, string.Empty);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopItem.sn);

                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        private void OnClickVoucherPay()
        {
            if (confSell == null)
                return;
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                // The voucher window gets this window's Id as BackWindowType. NotEnoughTip is left
                // null.
                var shopParam = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = shopItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, shopParam, null, -1, AlignType.Default);
            }
        }

        private void GemNotEnoughTip()
        {
            // Asks for confirmation first. OK opens the gem page of the shop, and closing the shop
            // reopens this window, which then rebuilds itself through OnOpen.
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(WindowID.WINDOW_CHRISTMASGIFT);
                        },
                    });
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.SecondEnter_1,
                OKID = "insufficient_gems_panel_btn_001"
            });
        }
    }
}
