/*
 * Shows a calendar-style daily gift window: a grid of calendar cells built from every day's grid
 * numbers, today's main offer in the Top area, and an optional second offer in the Bottom area,
 * each with its own stock, price and reward list. OnInit looks up the child widgets once. OnOpen
 * wires the buttons, runs ShowInfo, subscribes ShowInfo to the ApplicationCMD_RefreshChristmasGift
 * notification and subscribes OnUpdate to RunTimer; OnClose undoes those steps. ShowInfo reads
 * ActivityModel, stores the day's data and config in fields, then calls the styling, countdown,
 * price, voucher and reward methods in a fixed order, because later calls override button
 * visibility set by earlier ones. PayEvent and PayEventBottom choose a recharge order, a gem check
 * or a direct CSBuyNoRechargeGift by the shop item's sellType, while voucher clicks open the
 * voucher window.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using msg;
using HotMsg;
using Hot_Project;
using Spine.Unity;
using DBonus = msg.DBonus;
using DDailyGrid = msg.DDailyGrid;
using DDropInfo = msg.DDropInfo;

namespace Hot_Project
{
    /// <summary>
    /// Derives from UIWindow; its lifecycle runs through the OnInit, OnOpen and OnClose overrides,
    /// and Hide is overridden with an empty body.
    /// </summary>
    public class Window_CalendarNewGift : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;
        private GameButton GameButton_DiamondBuy;
        /// <summary>
        /// Layout group inside the diamond button; it is rebuilt right after the diamond cost text
        /// changes so the icon and text stay aligned.
        /// </summary>
        private RectTransform mLayoutGroupTf;

        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI mCd;
        private TextMeshProUGUI mStock;
        private TextMeshProUGUI mPrice;
        private TextMeshProUGUI mDiamondCost;
        private TextMeshProUGUI mItemDesc1;
        private TextMeshProUGUI mItemDesc2;
        private Image mBg;
        private Image mFarme;
        private Image mTilteBg;
        private Image mSecondBg;
        private Image calendarPosBg;
        private Image rewardBg;
        private Image rewardPlus;
        private Image[] decorateList;
        /// <summary>
        /// Hidden template for top reward cells, cloned by CreateAwardItem.
        /// </summary>
        private GameObject awardItemPrefab;

        private TextMeshProUGUI award1Diamond;
        private GameObject award1AddImageGo;
        private GameObject award1ItemPos;
        private GridLayoutGroup calendarGrid;
        /// <summary>
        /// Calendar cells keyed by a flat position starting at 1 and counted across all days in
        /// order; repeated ShowInfo calls reuse them, and OnClose empties the map so the next open
        /// creates new cells.
        /// </summary>
        private Dictionary<int, CalendarGiftItem> pos_itemDict = new Dictionary<int, CalendarGiftItem>();

        /// <summary>
        /// Today's entry for the weekly gift type, holding the main offer's sn, bought amount, end
        /// time, drop info and the optional second offer in giftList.
        /// </summary>
        private DDailyGrid todayGiftInfo;
        /// <summary>
        /// Shop sn of the last calendar day, in list order, that has a shop item; UpdateTxt
        /// compares today's sn to it to pick the end-time label instead of the next-time label.
        /// </summary>
        private int theLastOneGiftSn;

        private ConfSell confSell;
        /// <summary>
        /// Remaining stock of the main offer, limitNum minus buyedAmount; the price and button
        /// methods treat only a value above 0 as in stock, so 0 or less shows sold out or claimed.
        /// </summary>
        private int instock;

        /// <summary>
        /// Created on the first ShowInfo only; later refreshes keep this object even if
        /// dalyEffectName changes.
        /// </summary>
        private GameObject effectGo;

        private Image _imgBgBottom;
        private TextMeshProUGUI _textStockBottom;
        private TextMeshProUGUI _textButtonBottom;
        private GameButton _buttonBuyBottom;
        private GameObject _rewardBgBottom;
        private GameObject _itemPrefab;

        /// <summary>
        /// Top reward containers AwardList1..AwardList7 under keys 1..7; key 1 is the fixed
        /// diamond-plus-item layout, and SetAward fills keys 2..7 according to
        /// GetRewardParentIndex.
        /// </summary>
        Dictionary<int, GameObject> _gridsDic = new Dictionary<int, GameObject>();

        //投礼券支付
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;

        private UILayoutResize mUILayoutResize4Voucher;

        private GameButton GameButton_VoucherBuy_Bottom;
        private TextMeshProUGUI Text_VoucherPrice_Bottom;
        private UILayoutResize mUILayoutResize4Voucher_Bottom;

        private GridLayoutGroup _awardBottom;
        /// <summary>
        /// Config of the second offer, taken from giftList[0]; it is assigned only when giftList
        /// has entries, so an empty list leaves the value from an earlier ShowInfo.
        /// </summary>
        private ConfSell _confSellBottom;
        /// <summary>
        /// Stock left for the second offer, recomputed only when its config is found; it gates the
        /// bottom buy and bottom voucher buttons.
        /// </summary>
        private int _instockBottom;

        /// <summary>
        /// The Top container; SetAward moves it down when there is no second offer.
        /// </summary>
        private RectTransform _rectTrans;

        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            // All lookups below use paths relative to this window: Top holds the main offer and
            // Bottom holds the second one.
            _rectTrans = FindChildComponent<RectTransform>("Top");
            mStock = FindChildComponent<TextMeshProUGUI>("Top/Stock_text");
            mCd = FindChildComponent<TextMeshProUGUI>("Top/Time_bg/time_cd");
            GameButton_Buy = FindChildComponent<GameButton>("Top/GameButton_Buy");
            GameButton_DiamondBuy = FindChildComponent<GameButton>("Top/GameButton_DiamondBuy");
            mLayoutGroupTf = FindChildComponent<RectTransform>("Top/GameButton_DiamondBuy/LayoutGroup");

            GameButton_Close = FindChildComponent<GameButton> ("Top/GameButton_Close");

            mTitle = FindChildComponent<TextMeshProUGUI>("Top/Text_Title");
            mItemDesc1 = FindChildComponent<TextMeshProUGUI>("Top/ItemDesc1");
            mItemDesc2 = FindChildComponent<TextMeshProUGUI>("Top/ItemDesc2");
            mPrice = FindChildComponent<TextMeshProUGUI>("Top/GameButton_Buy/price");
            mDiamondCost = FindChildComponent<TextMeshProUGUI>("Top/GameButton_DiamondBuy/LayoutGroup/Text_Buy");

            mBg = FindChildComponent<Image>("Top/Bg");
            mFarme = FindChildComponent<Image>("Top/BgKuangImage");
            mTilteBg = FindChildComponent<Image>("Top/TitleImage");
            mSecondBg = FindChildComponent<Image>("Top/SecondBg");
            calendarPosBg = FindChildComponent<Image>("Top/CalendarPosBg");
            rewardBg = FindChildComponent<Image>("Top/RewardBg");
            rewardPlus = FindChildComponent<Image>("Top/RewardBg/AwardList1/Image_Add");


            _imgBgBottom = FindChildComponent<Image>("Bottom/Bg_bottom");
            _textStockBottom = FindChildComponent<TextMeshProUGUI>("Bottom/Stock_text_Bottom");
            _textButtonBottom = FindChildComponent<TextMeshProUGUI>("Bottom/GameButton_BottomBuy/price");
            _buttonBuyBottom = FindChildComponent<GameButton>("Bottom/GameButton_BottomBuy");
            _awardBottom = FindChildComponent<GridLayoutGroup>("Bottom/RewardBg_Bottom/AwardList");
            _itemPrefab = FindChild("Bottom/RewardBg_Bottom/Item");
            _rewardBgBottom = FindChild("Bottom/RewardBg_Bottom");


            // Decorate1..Decorate6 go into indexes 0..5; UpdateUIWidget loops over all six and
            // SetEffectObj reads index 2, so the array must keep six entries.
            decorateList = new Image[6];
            for (int i = 1; i <= 6; i++)
            {
                decorateList[i - 1] = FindChildComponent<Image>(string.Format("Top/DecorateList/Decorate{0}", i));
            }
            awardItemPrefab = FindChild("Top/RewardBg/Item");
            // The template stays hidden; clones are made from it by CreateAwardItem.
            awardItemPrefab.SetActive(false);

            // Fills keys 1..7 of _gridsDic, the only keys SetAward and GetRewardParentIndex use.
            for (int i = 1; i <= 7; i++)
            {
                _gridsDic[i] = FindChild(string.Format("Top/RewardBg/AwardList{0}", i));
            }


            // These three widgets belong to AwardList1 and are used only by the fixed-layout
            // branch of SetAward.
            award1Diamond = FindChildComponent<TextMeshProUGUI>("Top/RewardBg/AwardList1/Diamond/Text");
            award1AddImageGo = FindChild("Top/RewardBg/AwardList1/Image_Add");
            award1ItemPos = FindChild("Top/RewardBg/AwardList1/ItemPos");

            calendarGrid = FindChildComponent<GridLayoutGroup>("Top/CalendarPosList");

            //投礼券支付
            GameButton_VoucherBuy = FindChildComponent<GameButton>("Top/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("Top/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            // The voucher item containers carry UILayoutResize so they can be re-laid out after
            // the voucher price text changes.
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("Top/VoucherPayItem");

            GameButton_VoucherBuy_Bottom = FindChildComponent<GameButton>("Bottom/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice_Bottom = FindChildComponent<TextMeshProUGUI>("Bottom/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher_Bottom = FindChildComponent<UILayoutResize>("Bottom/VoucherPayItem");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on every open and removed in OnClose with the same handlers; if
            // the two lists differ, a reopened window fires a handler twice.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            // Both main buttons route to PayEvent, which decides what a click does from the shop
            // item's sellType rather than from which button was pressed.
            GameButton_DiamondBuy.onEnableClick.AddListener(PayEvent);

            _buttonBuyBottom.onEnableClick.AddListener(PayEventBottom);


            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.AddListener(OnClickVoucherPayBottom);

            // Fills the window now; the notification below re-runs this same ShowInfo when the
            // gift data changes, so every step inside it must be safe to repeat.
            ShowInfo();
            NotificationManager.Instance.Add("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            // OnUpdate limits itself to every 30th frame to refresh the countdown.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Emptying the cell map makes the next open build new cells through
            // CalendarGiftItem.GetItem instead of reusing these.
            pos_itemDict.Clear();
            GameButton_Close.onEnableClick.RemoveListener(CloseUI);
            GameButton_Buy.onEnableClick.RemoveListener(PayEvent);
            GameButton_DiamondBuy.onEnableClick.RemoveListener(PayEvent);


            _buttonBuyBottom.onEnableClick.RemoveListener(PayEventBottom);

            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.RemoveListener(OnClickVoucherPayBottom);

            NotificationManager.Instance.Remove("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // A show record goes out only if a config for the main offer was loaded.
            if (confSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            // Christmas entries are removed from the message queue before CheckMessageQueue runs
            // with this window's Id; Dispose is the last step, after every listener and
            // subscription is gone.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.Christmas);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        private void ShowInfo()
        {
            // Both today's entry and the full calendar must exist for the weekly gift type; if
            // either is missing the window closes and nothing is drawn.
            if (Singleton<ActivityModel>.Instance.todayCalendarGiftDic.ContainsKey(ActivityType.TYPE_WEEKLY_GIFT))
            {
                todayGiftInfo = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[ActivityType.TYPE_WEEKLY_GIFT];
            }
            else
            {
                CloseUI();
                return;
            }

            List<DDailyGrid> grids = new List<DDailyGrid>();
            if (Singleton<ActivityModel>.Instance.calendarGiftDic.ContainsKey(ActivityType.TYPE_WEEKLY_GIFT))
            {
                grids = Singleton<ActivityModel>.Instance.calendarGiftDic[ActivityType.TYPE_WEEKLY_GIFT];
            }
            else
            {
                CloseUI();
                return;
            }

            // Cells are numbered in one run across all days: with days holding 2, 1 and 3 grid
            // numbers, positions run 1-2, 3 and 4-6, and each cell gets its day's sn and status.
            int dayCount = grids.Count;
            int pos = 1;
            for (int d = 0; d < dayCount; d++)
            {
                DDailyGrid day_data = grids[d];
                int posLen = day_data.gridNum.Count;
                for (int p = 0; p < posLen; p++)
                {
                    int gridNum = day_data.gridNum[p];
                    CalendarGiftItem item;
                    // Reuses the cell already stored for this position, so a refresh updates cells
                    // in place instead of adding more children to the grid.
                    if (!pos_itemDict.TryGetValue(pos, out item))
                    {
                        item = CalendarGiftItem.GetItem(calendarGrid.gameObject);
                        pos_itemDict[pos] = item;
                    }

                    bool isFree = false;
                    // isFree is true when the day's shop item has sellType 3, the same value the
                    // price methods show as free; days without a shop item stay not free and leave
                    // theLastOneGiftSn unchanged.
                    ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(day_data.sn);
                    if (shopGemsItem != null)
                    {
                        isFree = (shopGemsItem.sellType == 3);
                        // Overwritten for each grid of each day, so after the loop it holds the sn
                        // of the last day that has a shop item.
                        theLastOneGiftSn = shopGemsItem.sn;
                    }

                    item.SetData(gridNum, pos, day_data.sn, day_data.status, isFree);
                    pos += 1;
                }
            }
            // Forces the grid to lay out now so cell positions are correct in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(calendarGrid.GetComponent<RectTransform>());

            // The dictionary value itself may be null; by this point the calendar is drawn, but
            // none of the offer widgets are.
            if (todayGiftInfo == null)
            {
                LogUtil.LogError("[Window_ChristmasGift] todayGiftInfo is null");
                return;
            }

            // Stock text, colours, effect, prices and rewards are set only when the config exists;
            // a missing config leaves the top offer widgets as they were.
            confSell = ConfSell.Get(todayGiftInfo.sn);
            if (confSell != null)
            {
                // Example: limitNum 3 and buyedAmount 1 give instock 2, shown through the in-stock
                // language text.
                instock = confSell.limitNum - todayGiftInfo.buyedAmount;
                UpdateUIWidget(confSell);
                mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", instock);
                mStock.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
                SetEffectObj(confSell.dalyEffectName);

                // Order matters: SetPriceText picks the plain or diamond button and its text, then
                // UpdateVoucherView may hide both and show the voucher button instead, so swapping
                // the two calls would lose the voucher choice.
                UpdateTxt();
                SetPriceText();
                UpdateVoucherView();
                SetAward();
            }

            // Only giftList[0] is shown as the second offer; further entries are not used here.
            if(todayGiftInfo.giftList!=null&& todayGiftInfo.giftList.Count > 0)
            {
                _confSellBottom = ConfSell.Get(todayGiftInfo.giftList[0].sn);
                if(_confSellBottom != null)
                {
                    _instockBottom = _confSellBottom.limitNum - todayGiftInfo.giftList[0].buyedAmount;
                    _textStockBottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", _instockBottom);
                    _textStockBottom.color = CommonUtil.GetColorFromHtml(_confSellBottom.stockColor);
                    _imgBgBottom.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SecondPackage, _confSellBottom.bgImageFrame2);
                    if (!string.IsNullOrEmpty(_confSellBottom.rewardTitleColor))
                    {
                        _rewardBgBottom.GetComponent<Image>().color = CommonUtil.GetColorFromHtml(_confSellBottom.rewardTitleColor);
                    }
                }
                // UpdateButtonVoucherView runs after ShowBottom(true), so its choice between the
                // bottom buy button and the bottom voucher button is the one that stays.
                ShowBottom(true);
                SetBottomPriceText();
                UpdateButtonVoucherView();
                SetBottomAward();
            }
            else
            {
                // ShowBottom does not touch the bottom voucher button, so it is hidden separately
                // here.
                ShowBottom(false);
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Toggles the second-offer widgets together; the bottom voucher button is left to the
        /// callers.
        /// </summary>
        private void ShowBottom(bool active)
        {
            _rewardBgBottom.gameObject.SetActive(active);
            _imgBgBottom.gameObject.SetActive(active);
            _textStockBottom.gameObject.SetActive(active);
            _textButtonBottom.gameObject.SetActive(active);
            _buttonBuyBottom.gameObject.SetActive(active);
        }

        /// <summary>
        /// Styles the top area from the config: texts come from language keys and colours are
        /// parsed from HTML colour strings. With three decoration images, slots 1..3 get their
        /// sprite at native size with the matching X and Y entries as local position, and slots
        /// 4..6 are hidden.
        /// </summary>
        private void UpdateUIWidget(ConfSell sell)
        {
            mItemDesc1.text = LanguageManager.Instance.GetLanguageText(sell.dalyRewardTitle);
            mItemDesc1.color = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor1);
            mItemDesc1.outlineColor = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor2);
            mItemDesc2.text = LanguageManager.Instance.GetLanguageText(sell.dalySRewardTitle);
            mItemDesc2.color = CommonUtil.GetColorFromHtml(sell.dalySRewardTitleColor1);
            mItemDesc2.outlineColor = CommonUtil.GetColorFromHtml(sell.dalySRewardTitleColor2);

            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // The top two gradient corners use nameColor1 and the bottom two use nameColor2, which
            // gives a vertical gradient.
            mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1),
                                                        CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);

            mBg.color = CommonUtil.GetColorFromHtml(sell.bgImageColor);
            mFarme.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SecondPackage,sell.bgImageFrame);

            mTilteBg.color = CommonUtil.GetColorFromHtml(sell.nameBgImageColor);
            mSecondBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SecondPackage, sell.bgImage);

            calendarPosBg.color = CommonUtil.GetColorFromHtml(sell.dalyAreaBgColor);
            rewardBg.color = CommonUtil.GetColorFromHtml(sell.rewardTitleColor);
            rewardPlus.color = CommonUtil.GetColorFromHtml(sell.dalyAddImageColor);

            // Images beyond the sixth are ignored; the X and Y arrays are read at the same index,
            // so they need at least as many entries as the images used.
            int decorateLen = sell.dalyDecorateImage.Length;
            for (int i = 0; i < 6; i++)
            {
                Image imgUrl = decorateList[i];                
                imgUrl.gameObject.SetActive(decorateLen > i);

                if (decorateLen > i)
                {
                    imgUrl.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SecondPackage, sell.dalyDecorateImage[i]);
                    imgUrl.SetNativeSize();
                    Vector3 pos = imgUrl.transform.localPosition;
                    pos.x = sell.dalyDecorateImageX[i];
                    pos.y = sell.dalyDecorateImageY[i];
                    imgUrl.transform.localPosition = pos;
                }
            }
        }

        /// <summary>
        /// Creates the effect from the pool only when none exists yet. It becomes the sibling right
        /// after the third decoration, so it draws above that decoration, and it is reset to unit
        /// scale at the parent's origin.
        /// </summary>
        private void SetEffectObj(string effectName)
        {
            if (effectGo == null)
            {
                effectGo = PoolInstantiater.GetPoolObject(effectName, Vector3.zero);
                if (effectGo != null)
                {
                    effectGo.SetActive(true);
                    effectGo.transform.SetParent(decorateList[2].transform.parent);
                    effectGo.transform.SetSiblingIndex(decorateList[2].transform.GetSiblingIndex() + 1);
                    effectGo.transform.localScale = Vector3.one;
                    effectGo.transform.localPosition = Vector3.zero;
                }
            }
        }

        private void OnUpdate()
        {
            // Skips every frame whose count is not a multiple of 30; at 60 frames per second the
            // countdown refreshes about twice a second.
            if ((Time.frameCount % 30) != 0)
            {
                return;
            }
            UpdateTxt();
        }

        /// <summary>
        /// Chooses the second offer's purchase button. When the voucher switch is off, when there
        /// is no shop item, or when IsUseVoucherPay declines the voucher price, the normal bottom
        /// button is shown. Otherwise the voucher button replaces it and shows the voucher price,
        /// or the sold-out text when _instockBottom is 0 or less. Each branch enables the shown
        /// button only while stock is above 0.
        /// </summary>
        private void UpdateButtonVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                _buttonBuyBottom.gameObject.SetActive(true);
                _buttonBuyBottom.SetButtonEnable(_instockBottom > 0);
            }
            else
            {
                ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(_confSellBottom.sn);
                if (shopGemsItem != null)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                    {
                        _buttonBuyBottom.gameObject.SetActive(false);
                        GameButton_VoucherBuy_Bottom.gameObject.SetActive(true);
                        GameButton_VoucherBuy_Bottom.SetButtonEnable(_instockBottom > 0);
                        Text_VoucherPrice_Bottom.text = _instockBottom > 0 ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // Re-runs the container layout so it fits the new price text width.
                        mUILayoutResize4Voucher_Bottom.ForceRebuildLayout();
                    }
                    else
                    {
                        _buttonBuyBottom.gameObject.SetActive(true);
                        GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                        _buttonBuyBottom.SetButtonEnable(_instockBottom > 0);
                    }
                }
                else
                {
                    _buttonBuyBottom.gameObject.SetActive(true);
                    GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                    _buttonBuyBottom.SetButtonEnable(_instockBottom > 0);
                }
            }
        }

        /// <summary>
        /// Runs after SetPriceText and overrides its choice only when the voucher switch is on.
        /// Then all three top buttons start hidden and are shown again by sellType: 1 shows the
        /// voucher button if IsUseVoucherPay accepts the price, otherwise the plain button with the
        /// text SetPriceText already set; 3 shows the free or claimed text; 2 shows the diamond
        /// button while in stock, otherwise the plain button as sold out. With no shop item all
        /// three stay hidden.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(false);
                GameButton_DiamondBuy.gameObject.SetActive(false);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
                if (shopGemsItem != null)
                {
                    // Enable states are set before the visibility choice, so whichever button ends
                    // up shown already reflects the stock.
                    GameButton_Buy.SetButtonEnable(instock > 0);
                    GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                    if (shopGemsItem.sellType == 1)
                    {
                        if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                        {
                            GameButton_VoucherBuy.gameObject.SetActive(true);
                            GameButton_VoucherBuy.SetButtonEnable(instock > 0);
                            Text_VoucherPrice.text = instock > 0 ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                            mUILayoutResize4Voucher.ForceRebuildLayout();
                        }
                        else
                        {
                            GameButton_Buy.gameObject.SetActive(true);
                        }
                    }
                    else if (shopGemsItem.sellType == 3)
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                        string free_txt_lan = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                        mPrice.text = LanguageManager.Instance.GetLanguageText(free_txt_lan);
                    }
                    else if (shopGemsItem.sellType == 2)
                    {
                        if (instock > 0)
                        {
                            GameButton_DiamondBuy.gameObject.SetActive(true);
                            mDiamondCost.text = shopGemsItem.priceId;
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
        }

        private void UpdateTxt()
        {
            if (todayGiftInfo != null)
            {
                // If today is the last calendar day with a shop item, the label is the end-time
                // text; any other day shows the next-time text.
                string timeStr = todayGiftInfo.sn == theLastOneGiftSn ? "advert_end_time_txt" : "advert_next_time_txt";
                timeStr = LanguageManager.Instance.GetLanguageText(timeStr);
                // dispearTime is in milliseconds and CurrentTimestamp in seconds: dispearTime
                // 5,000,000 with a timestamp of 4,000 gives 5,000 - 4,000 = 1,000 seconds left. A
                // result of 0 still shows; once it is negative the window closes.
                int leftTime = (int)((double)todayGiftInfo.dispearTime * 0.001 - (double)Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (leftTime >= 0)
                {
                    mCd.text = "<color=#828282>" + timeStr + "</color>   " + TimeHelper.ToTimeText4(leftTime);
                }
                else
                {
                    CloseUI();
                }
            }
            else
            {
                // Without today's entry there is nothing to count down, so the window closes.
                CloseUI();
            }
        }

        /// <summary>
        /// Hides both top buttons, then shows one by sellType: 1 shows the plain button with
        /// uiPrice, 3 shows the plain button with the free or claimed text, and 2 shows the diamond
        /// button with priceId as its cost while stock lasts. Any other sellType, or no shop item,
        /// leaves both hidden. Example: sellType 2 with instock 0 shows the plain button with the
        /// sold-out text instead of the diamond button.
        /// </summary>
        private void SetPriceText()
        {
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);

            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                GameButton_Buy.SetButtonEnable(instock > 0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopGemsItem.sellType == 1)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    mPrice.text = instock > 0 ? shopGemsItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                else if (shopGemsItem.sellType == 3)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    string free_txt_lan = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(free_txt_lan);
                }
                else if (shopGemsItem.sellType == 2)
                {
                    if (instock > 0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopGemsItem.priceId;
                        // Rebuilds the button's layout group immediately so the icon and the new
                        // cost text line up in this frame.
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

        /// <summary>
        /// Sets only the bottom price text and enable state; whether the bottom button is visible
        /// is decided later by UpdateButtonVoucherView.
        /// </summary>
        private void SetBottomPriceText()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(_confSellBottom.sn);
            if (shopGemsItem != null)
            {
                _buttonBuyBottom.SetButtonEnable(_instockBottom > 0);
                if (_instockBottom > 0)
                {
                    _textButtonBottom.text = shopGemsItem.uiPrice;
                }
                else
                {
                    _textButtonBottom.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
        }

        /// <summary>
        /// Lays out today's top rewards. Diamonds with at most one item, or a single item alone, use
        /// the fixed AwardList1 layout. Any other mix goes into one of AwardList2..7, picked by the
        /// total reward count.
        /// </summary>
        private void SetAward()
        {
            // The fixed layout starts hidden and lists 2..7 are emptied below, so after a refresh
            // only the layout chosen here shows rewards.
            _gridsDic[1].gameObject.SetActive(false);
            if (todayGiftInfo.giftList != null && todayGiftInfo.giftList.Count > 0)
            {
                // With a second offer the Top area sits at its anchor; without one it moves down
                // by 98 units scaled by screen height, for example -98 at 1080 pixels high and
                // -196 at 2160.
                _rectTrans.anchoredPosition3D = Vector3.zero;
            }
            else
            {
                _rectTrans.anchoredPosition3D = Vector3.up * -98f * (Screen.height / 1080f);
            }

            foreach (var item in _gridsDic)
            {
                if (item.Key != 1)
                {
                    UnityUtil.ClearChildrenImmediate(item.Value.transform);
                }
            }

            DDropInfo dropInfo = todayGiftInfo.dropInfo;
            if (dropInfo != null)
            {
                int bonusCount = dropInfo.bonus.Count;
                // The diamond reward counts as one extra entry when a numbered list is chosen.
                int diamondOffset = dropInfo.diamond > 0 ? 1 : 0;

                if (bonusCount <= 1 && (dropInfo.diamond > 0 || bonusCount == 1))
                {
                    _gridsDic[1].SetActive(true);
                    Vector3 pos = _gridsDic[1].transform.localPosition;
                    // The x offset is 7 with diamonds and 0 for a single item alone.
                    pos.x = dropInfo.diamond > 0 ? 7 : 0;
                    _gridsDic[1].transform.localPosition = pos;
                    UnityUtil.ClearChildrenImmediate(award1ItemPos.transform);
                    // The plus sign shows only when both diamonds and an item are present; the
                    // diamond block shows whenever diamonds are present.
                    award1AddImageGo.SetActive(bonusCount > 0 && dropInfo.diamond > 0);
                    award1Diamond.transform.parent.gameObject.SetActive(dropInfo.diamond > 0);

                    // The diamond text is written even when its block is hidden.
                    award1Diamond.text = string.Format( LanguageManager.Instance.GetLanguageText("shop_recharge_gems_number_001"), dropInfo.diamond) ;

                    if (bonusCount > 0)
                    {
                        DBonus bonus = dropInfo.bonus[0];
                        // The single item goes into AwardList1's ItemPos at scale 1.56.
                        CreateAwardItem(award1ItemPos, bonus, awardItemPrefab, 1.56f);
                    }
                }
                else
                {
                    // Example: diamonds plus three items give a count of 4, so list 4 at scale
                    // 1.2; diamonds plus six items give 7, so list 6 at scale 0.9.
                    int index = GetRewardParentIndex(diamondOffset + bonusCount);
                    UnityUtil.ClearChildrenImmediate(_gridsDic[index].transform);
                    float scale = index > 5 ? 0.9f : 1.2f;
                    if (dropInfo.diamond > 0)
                    {
                        // Diamonds are drawn first, as an award item created with type 1, id 1 and
                        // the diamond count.
                        CreateAwardItem(_gridsDic[index].gameObject, 1, 1, dropInfo.diamond, scale);
                    }

                    for (int i = 0; i < bonusCount; i++)
                    {
                        DBonus bonus = dropInfo.bonus[i];
                        CreateAwardItem(_gridsDic[index].gameObject, bonus, awardItemPrefab, scale);
                    }
                }
            }

        }

        /// <summary>
        /// Maps a reward count to a list key: 1..5 map to themselves, 6..12 map to 6, and anything
        /// above 12 maps to 7.
        /// </summary>
        private int GetRewardParentIndex(int count)
        {
            int result = 1;
            if (count <= 5)
            {
                result = count;
            }
            else if(count > 5 && count <= 12)
            {
                result = 6;
            }
            else if (count > 12)
            {
                result = 7;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the second offer's rewards from giftList[0] with the bottom item template at
        /// scale 1; only the bonus entries of that drop are drawn.
        /// </summary>
        private void SetBottomAward()
        {
            UnityUtil.ClearChildrenImmediate(_awardBottom.transform);
            DDropInfo dropInfo = todayGiftInfo.giftList[0].dropInfo;
            if (dropInfo != null)
            {
                int bonusCount = dropInfo.bonus.Count;
                for (int i = 0; i < bonusCount; i++)
                {
                    DBonus bonus = dropInfo.bonus[i];
                    CreateAwardItem(_awardBottom.gameObject, bonus, _itemPrefab);
                }
            }
        }

        /// <summary>
        /// Always clones awardItemPrefab, unlike the overload below, which takes the template as a
        /// parameter; both pass type, id, amount and scale to AwardItemScript1.SetItemData.
        /// </summary>
        private void CreateAwardItem(GameObject parentGo, int type, int itemId, int itemNum, float scale = 1)
        {
            GameObject itemGo = UGUIHelper.AddChild(parentGo, awardItemPrefab);
            AwardItemScript1 s = itemGo.GetComponent<AwardItemScript1>();
            s.SetItemData(type, itemId, itemNum, scale);
        }

        private void CreateAwardItem(GameObject parentGo, DBonus bonus, GameObject prefab, float scale = 1)
        {
            GameObject itemGo = UGUIHelper.AddChild(parentGo, prefab);
            AwardItemScript1 s = itemGo.GetComponent<AwardItemScript1>();
            // bonus.amountType fills the item id slot and bonus.amount the count.
            s.SetItemData(bonus.type, bonus.amountType, bonus.amount,  scale);
        }

        /// <summary>
        /// Closing goes through WindowMemoryManager with this window's WindowID rather than through
        /// Hide, which is empty here.
        /// </summary>
        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.CALENDAR_NEW_GIFT);
        }                

        /// <summary>
        /// Handles both top buy buttons. sellType 1 requests a recharge order, records pay, buy and
        /// show data, then returns; in the Unity editor on Windows or macOS it first sends a
        /// CSGmCmd with operateType 25 and the item sn. sellType 2 compares the gem balance with
        /// priceId as an integer and shows the gem tip if the balance is short. Any other case
        /// sends CSBuyNoRechargeGift with the item sn and records the same data.
        /// </summary>
        private void PayEvent()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd cSGmCmd = new HotMsg.CSGmCmd();
                        cSGmCmd.operateType = 25;
                        cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(cSGmCmd);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    return;
                }
                else if (shopGemsItem.sellType == 2)
                {
                    int priceDiamond = 0;
                    // If priceId does not parse, priceDiamond stays 0 and the check below passes
                    // for any gem balance.
                    int.TryParse(shopGemsItem.priceId, out priceDiamond);
                    if (PlayerModel.Instance.Gem < priceDiamond)
                    {
                        GemNotEnoughTip();
                        return;
                    }
                }

                Functions.Net.Send(new msg.CSBuyNoRechargeGift
                {
                    sn = shopGemsItem.sn
                });
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Same flow as PayEvent for the second offer, using _confSellBottom in place of confSell
        /// and sharing the same gem shortage tip.
        /// </summary>
        private void PayEventBottom()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(_confSellBottom.sn);
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd cSGmCmd = new HotMsg.CSGmCmd();
                        cSGmCmd.operateType = 25;
                        cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(cSGmCmd);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(_confSellBottom.sn, 0, 0, 0, 1, 0);
                    return;
                }
                else if (shopGemsItem.sellType == 2)
                {
                    int priceDiamond = 0;
                    int.TryParse(shopGemsItem.priceId, out priceDiamond);
                    if (PlayerModel.Instance.Gem < priceDiamond)
                    {
                        GemNotEnoughTip();
                        return;
                    }
                }

                Functions.Net.Send(new msg.CSBuyNoRechargeGift
                {
                    sn = shopGemsItem.sn
                });
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(_confSellBottom.sn, 0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Opens the voucher pay window with the top offer's shop item and this window's Id as the
        /// window to return to; without a shop item nothing happens.
        /// </summary>
        private void OnClickVoucherPay()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = shopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                });
            }
        }

        /// <summary>
        /// Same as OnClickVoucherPay, but for the second offer's shop item.
        /// </summary>
        private void OnClickVoucherPayBottom()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(_confSellBottom.sn);
            if (shopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = shopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                });
            }
        }

        /// <summary>
        /// Asks the player to confirm going to the gem shop; OK opens the shop on its gem tab, and
        /// closing the shop opens WindowID.CALENDAR rather than this window.
        /// </summary>
        private void GemNotEnoughTip()
        {
            Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param();
            param.OK = delegate()
            {
                WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                {
                    OpenShopType = OpenShopType.Gem,
                    CloseCallBack = delegate
                    {
                        WindowManager.ShowWindow(WindowID.CALENDAR);
                    }
                });
            };
            param.TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12");
            param.InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13");
            param.OpenType = OpenTwiceNotarizeType.RechargeGem;
            // OKID is passed as a language key, while TitleID and InfoID are passed as already
            // translated text.
            param.OKID = "insufficient_gems_panel_btn_001";
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        /// <summary>
        /// Overridden with an empty body, so a call to Hide leaves this window as it is; CloseUI is
        /// how it closes.
        /// </summary>
        public override void Hide()
        {
        }
    }
}
