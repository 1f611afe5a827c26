/*
 * Drives a tiered gift purchase window. The gift model's list for this gift type is split: its
 * last entry is a bottom gift bought directly with gems, and each earlier entry is a tier shown on
 * a numbered tab page in the middle area. OnData registers listeners, picks the starting tier,
 * puts countdowns on tabs for gifts not yet open, then draws the tabs, the middle tier and the
 * bottom gift. Tab clicks go through BabylonTowerGiftPage to SelectPage and UpdateGiftData, which
 * reload the m_ fields that the middle view reads. A frame-throttled update refreshes both
 * countdowns and closes the window once the middle tier expires, and OnClose undoes every
 * registration made in OnData.
 */
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Middle-area state lives in m_DGiftInfo, m_ConfSell, m_ShopGemsItem and m_Instock.
    /// Bottom-gift state lives in the underscore-prefixed fields, which are assigned only in
    /// OnData.
    /// </summary>
    public class Window_BabylonTowerGift : UIWindow
    {
        /// <summary>
        /// Five tab pages built in OnInit; pageList[i] is page number i + 1.
        /// </summary>
        private List<BabylonTowerGiftPage> pageList;
        /// <summary>
        /// One-based number of the selected tier page. A value of 0 means none has been picked yet,
        /// which makes OnData search for a starting tier.
        /// </summary>
        private int currentPage;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Time_Middle;
        private TextMeshProUGUI Text_Stock_Middle;
        private TextMeshProUGUI Text_Time_Bottom;
        private TextMeshProUGUI Text_Stock_Bottom;
        private GameButton GameButton_Close;
        private GameButton GameButton_Confirm_Middle;
        private GameButton GameButton_Confirm_Bottom;
        private TextMeshProUGUI Text_Confirm_Middle;
        private TextMeshProUGUI Text_Confirm_Bottom;
        private TextMeshProUGUI Text_Sold_Out;
        private GameObject GameButton_Confirm_Bottom_Image;

        private GameObject Reward_Group1;
        private GameObject Reward_Group2;
        private GameObject Reward_Group3;
        private GameObject Reward_Group4;

        private TextMeshProUGUI Text_Diamond1;
        private TextMeshProUGUI Text_Diamond2;
        private GameObject awardItemParent;
        private GameObject awardItemParentBottom;
        private GameObject awardItemPrefabBottom;

        private GameObject awardBottomBg1;
        private GameObject awardBottomBg2;
        private GameObject awardItemPrefab;

        /// <summary>
        /// Public so that each BabylonTowerGiftPage can reparent this selection effect under
        /// itself.
        /// </summary>
        public Transform selectEffectTf;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// The last entry is the bottom gift, and the entries before it are the tier pages in page
        /// order.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        private List<int> willOpenSellSnList = new List<int>();
        private DGiftInfo _DGiftInfoBottom;
        private ConfSell _ConfSellBottom;
        private DGiftInfo m_DGiftInfo;
        private ConfSell m_ConfSell;
        private ShopGemsItem m_ShopGemsItem;
        private ShopGemsItem _ShopGemsItemBottom;

        /// <summary>
        /// Matches the five pages built in OnInit and caps which pages can receive an opening
        /// countdown.
        /// </summary>
        private int MaxCount = 5;
        /// <summary>
        /// Number of tier pages, not counting the trailing bottom gift. Example: four entries give
        /// 3 tiers on pages 1 to 3; an empty list gives -1.
        /// </summary>
        private int GiftCount => m_DGiftInfos.Count - 1;
        /// <summary>
        /// Remaining purchases of the middle tier. ShowMiddleInfo writes it and UpdateVoucherView
        /// reads it.
        /// </summary>
        private int m_Instock;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList = new List<BabylonTowerGiftPage>();
            // Pages are looked up as Page1 to Page5, and each one is told its one-based number.
            for (int i = 1; i <= 5; i++)
            {
                GameObject pageGo = FindChild($"Button_Group/Page{i}");
                BabylonTowerGiftPage page = new BabylonTowerGiftPage(this, pageGo, i);
                pageList.Add(page);
            }

            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_Time_Middle = FindChildComponent<TextMeshProUGUI>("TextTimeMiddle/Item/Text");
            Text_Stock_Middle = FindChildComponent<TextMeshProUGUI>("TextStockMiddle");
            Text_Time_Bottom = FindChildComponent<TextMeshProUGUI>("TextTimeBottom/Item/Text");
            Text_Stock_Bottom = FindChildComponent<TextMeshProUGUI>("TextStockBottom");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm_Middle = FindChildComponent<GameButton>("GameButton_Confirm_Middle");
            GameButton_Confirm_Bottom = FindChildComponent<GameButton>("GameButton_Confirm_Bottom");
            Text_Confirm_Middle = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm_Middle/Text");
            Text_Confirm_Bottom = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm_Bottom/Text");
            GameButton_Confirm_Bottom_Image = FindChild("GameButton_Confirm_Bottom/Image");
            Text_Sold_Out = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm_Bottom/Text_Sold_Out");

            Reward_Group1 = FindChild("Rect_Reward/Group1");
            Reward_Group2 = FindChild("Rect_Reward/Group2");
            Reward_Group3 = FindChild("Rect_Reward/Group3");
            Reward_Group4 = FindChild("Rect_Reward/Group4");

            Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");

            awardItemPrefabBottom = FindChild("Rect_Reward_Buttom/Item");
            awardItemParentBottom = FindChild("Rect_Reward_Buttom/Items");

            awardBottomBg2 = FindChild("Rect_Reward_Buttom/Rect_Effect/Image_Bg2");
            awardBottomBg1 = FindChild("Rect_Reward_Buttom/Rect_Effect/Image_Bg1");

            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnData()
        {
            base.OnData();
            // Each handler added here is removed again in OnClose, so opening the window again
            // does not add a second handler.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.AddListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.AddListener(OnConfirmClickBottom);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.S2ChallengeGift);
            // With a null or empty list, none of the views are filled and no page is selected.
            if (m_DGiftInfos != null && m_DGiftInfos.Count > 0)
            {
                // The bottom gift is the last entry, at index GiftCount. Its config and shop item
                // are cached for UpdateBottomInfo, ShowBottomReward and the bottom buy button.
                _DGiftInfoBottom = m_DGiftInfos[GiftCount];
                _ConfSellBottom = ConfSell.Get(_DGiftInfoBottom.sn);
                _ShopGemsItemBottom = Singleton<ShopModel>.Instance.GetShopGemsItem(_DGiftInfoBottom.sn);
                // A page chosen earlier keeps its selection. Page numbers are one-based, so page 2
                // reads m_DGiftInfos[1].
                if (currentPage > 0)
                {
                    int index = currentPage - 1;
                    SetIniteViewData(currentPage, m_DGiftInfos[index]);
                }
                else
                {
                    // Searches from the highest tier down and opens on the highest tier that is
                    // not sold out. Example: with three tiers, where tier 3 has buyedAmount equal
                    // to limitNum and tier 2 does not, the loop stops at index 1 and selects page
                    // 2.
                    for (int i = GiftCount - 1; i >= 0; i--)
                    {
                        DGiftInfo dGiftInfo = m_DGiftInfos[i];
                        ConfSell consell = ConfSell.Get(dGiftInfo.sn);
                        if (dGiftInfo.buyedAmount < consell.limitNum)
                        {
                            SetIniteViewData(i + 1, dGiftInfo);
                            break;
                        }
                    }

                    // Every tier is sold out, so fall back to the highest tier page. With one
                    // entry in the list there is no tier page to fall back to.
                    if (m_ConfSell == null && GiftCount > 0)
                    {
                        DGiftInfo gift = m_DGiftInfos[GiftCount - 1];
                        SetIniteViewData(GiftCount, gift);
                    }
                }

                // Gifts that will open later but are not yet in the gift model become countdowns
                // on the tabs after the last open tier. They count only if they share the chosen
                // tier's sell group and have sell type 1205.
                List<int> list = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (list != null)
                {
                    List<int> openList = new List<int>();
                    foreach (int i in list)
                    {
                        DGiftInfo dGiftInfo = Singleton<GiftModel>.Instance.GetGift(i);
                        // Only sns that have no gift entry yet count as still to open.
                        if (dGiftInfo == null)
                        {
                            ConfSell consell = ConfSell.Get(i);
                            // m_ConfSell is null when no tier was chosen, and then no upcoming
                            // gift qualifies.
                            if (consell != null && m_ConfSell != null && m_ConfSell.group == consell.group && consell.type == 1205)
                            {
                                openList.Add(i);
                            }
                        }
                    }

                    if (openList != null && openList.Count > 0)
                    {
                        willOpenSellSnList.Clear();
                        willOpenSellSnList.AddRange(openList);
                        // Ascending sn order decides which upcoming gift lands on which tab.
                        willOpenSellSnList.Sort((int a, int b) => { return a.CompareTo(b); });

                        // Countdown tabs start right after the last open tier. Example: GiftCount
                        // 3 with two upcoming sns puts their countdowns on pageList[3] and
                        // pageList[4], which are pages 4 and 5. Any further sns are dropped once i
                        // reaches MaxCount.
                        int offsetIndex = GiftCount;
                        for (int i = offsetIndex; i < MaxCount && i - offsetIndex < willOpenSellSnList.Count; i++)
                        {
                            int sn = willOpenSellSnList[i - offsetIndex];
                            long openTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn);
                            pageList[i].SetPageText(openTime);
                        }
                    }
                }

                // SelectPage only styles the tabs here. The tier data was already loaded by
                // SetIniteViewData, and UpdateView then draws it.
                SelectPage(currentPage);
                UpdateView();
                UpdateBottomInfo();
                ShowBottomReward();
            }
        }

        /// <summary>
        /// Loads a tier's gift, sell config and shop item into the middle-area fields without
        /// redrawing. Callers draw later through UpdateView.
        /// </summary>
        private void SetIniteViewData(int pageIndex, DGiftInfo dGiftInfo)
        {
            currentPage = pageIndex;
            m_DGiftInfo = dGiftInfo;
            m_ConfSell = ConfSell.Get(dGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(dGiftInfo.sn);
        }

        /// <summary>
        /// Fills the bottom reward row from the bottom gift's drop. The two background images show
        /// only when the drop has fewer than two bonus entries. This runs only from OnData, so
        /// gift-update notifications do not rebuild the row.
        /// </summary>
        private void ShowBottomReward()
        {
            DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(_ConfSellBottom.sn);
            if (dropInfo != null)
            {
                if (dropInfo.bonus.Count >= 2)
                {
                    awardBottomBg2.SetActive(false);
                    awardBottomBg1.SetActive(false);
                }
                else
                {
                    awardBottomBg2.SetActive(true);
                    awardBottomBg1.SetActive(true);
                }

                CreateItem(dropInfo.bonus, awardItemPrefabBottom, awardItemParentBottom);
            }
        }

        /// <summary>
        /// Redraws the bottom gift's stock, price and countdown. When there is no bottom gift, it
        /// closes the window instead.
        /// </summary>
        private void UpdateBottomInfo()
        {
            if (_DGiftInfoBottom != null)
            {
                // Example: limitNum 2 and buyedAmount 2 give 0, which hides the stock text,
                // disables the button and swaps the price for the sold-out label.
                int bottomInstock = _ConfSellBottom.limitNum - _DGiftInfoBottom.buyedAmount;
                Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", bottomInstock);
                Text_Stock_Bottom.gameObject.SetActive(bottomInstock > 0);
                GameButton_Confirm_Bottom.SetButtonEnable(bottomInstock > 0);
                if (bottomInstock > 0)
                {
                    if (_ShopGemsItemBottom != null)
                    {
                        Text_Confirm_Bottom.text = _ShopGemsItemBottom.showPrice;
                    }
                }
                else
                {
                    Text_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_Confirm_Bottom_Image.SetActive(false);
                    Text_Sold_Out.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }

                // dispearTime is in milliseconds and CurrentTimestamp is in seconds. Example:
                // dispearTime 1,000,090,000 with a timestamp of 1,000,000 leaves 90 seconds. A
                // negative result leaves the old text, so bottom expiry does not close the window
                // the way middle expiry does.
                int bottomTime = (int)(_DGiftInfoBottom.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (bottomTime >= 0)
                {
                    Text_Time_Bottom.text = TimeHelper.ToTimeText4(bottomTime);
                }
            }
            else
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Handles the gift-update notification by redrawing the middle tier and the bottom gift
        /// from the gift objects already held in fields. It neither fetches the list again nor
        /// rebuilds the bottom rewards.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
            UpdateBottomInfo();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.RemoveListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.RemoveListener(OnConfirmClickBottom);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            // Drops the queued message for this gift type, then checks the message queue with this
            // window's Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.S2ChallengeGift);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        private void OnUpdate()
        {
            // Runs on every tenth frame only; at 60 frames per second, the countdowns update six
            // times a second.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            if (_DGiftInfoBottom != null)
            {
                int bottomTime = (int)(_DGiftInfoBottom.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (bottomTime >= 0)
                {
                    Text_Time_Bottom.text = TimeHelper.ToTimeText4(bottomTime);
                }
            }

            // SetEndTime also closes the window once the middle tier has expired.
            SetEndTime();
        }

        /// <summary>
        /// Returns false for pages past the last open tier, so tabs that only show an opening
        /// countdown cannot be selected. Otherwise every tab restyles itself against the new
        /// selection. Example: with GiftCount 3, pages 1 to 3 are accepted and 4 and 5 are
        /// rejected. A value of 0 or below is accepted and leaves no tab marked as selected.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
            {
                return false;
            }

            currentPage = index;
            for (int i = 0; i < pageList.Count; i++)
            {
                pageList[i].SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        /// <summary>
        /// Reloads the middle-area fields for currentPage and redraws them. It expects currentPage
        /// to be at least 1, since page n reads index n - 1.
        /// </summary>
        public void UpdateGiftData()
        {
            // Clamps a page beyond the open tiers down to the highest open tier.
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            int index = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[index];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
        }

        private void UpdateView()
        {
            // Nothing is drawn until a tier has been loaded. ShowMiddleInfo must run before
            // UpdateVoucherView, because it sets the m_Instock value that UpdateVoucherView reads.
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                Color topColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1);
                Color bottomColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2);
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right colours,
                // so the title fades from nameColor1 at the top to nameColor2 at the bottom.
                Text_Title.colorGradient = new VertexGradient(topColor, topColor, bottomColor, bottomColor);
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                ShowMiddleInfo();
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// Chooses between the regular buy button and the voucher buy button. The voucher button
        /// appears only when the shop voucher switch is on, the tier has a shop item, and the
        /// player model accepts that item's voucher price; every other case shows the regular
        /// button. On every path, the visible button is enabled only while m_Instock is above zero.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm_Middle.gameObject.SetActive(true);
                GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice) == true)
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The price text can change width, so the voucher layout is rebuilt at once.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                    return;
                }
                else
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
                    return;
                }
            }

            GameButton_Confirm_Middle.gameObject.SetActive(true);
            GameButton_VoucherBuy.gameObject.SetActive(false);
            GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
        }

        private void ShowMiddleInfo()
        {
            // Example: limitNum 3 and buyedAmount 1 give m_Instock 2, so the stock text shows 2
            // and the button stays enabled with the shop item's uiPrice. At 0, the label shows the
            // sold-out text instead.
            m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
            Text_Stock_Middle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            Text_Stock_Middle.gameObject.SetActive(m_Instock > 0);
            GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
            if (m_Instock > 0)
            {
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm_Middle.text = m_ShopGemsItem.uiPrice;
                }
            }
            else
            {
                Text_Confirm_Middle.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }
        }

        /// <summary>
        /// Picks one of four reward layouts from the tier's drop. With diamonds, it uses Group1
        /// when there are no bonus items and Group2 when there are. Without diamonds, it uses
        /// Group4 for two or more bonus items and Group3 otherwise.
        /// </summary>
        private void SetAwardItems()
        {
            DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dropInfo != null)
            {
                // Both diamond labels are filled whichever group ends up visible, with the first
                // itemDesc entry as the format string.
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dropInfo.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dropInfo.diamond);
                int count = dropInfo.bonus.Count;
                if (dropInfo.diamond > 0)
                {
                    // awardItemParent and awardItemPrefab are reassigned on each call to match the
                    // chosen group, so they hold whichever group was drawn last.
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(count <= 0);
                    Reward_Group2.SetActive(count > 0);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    if (count > 0)
                    {
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    if (count > 1)
                    {
                        Reward_Group4.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group4/Items");
                        GameObject awardItemParentMid = FindChild("Rect_Reward/Group4/NoDiamond");
                        awardItemPrefab = FindChild("Rect_Reward/Group4/Item");
                        GameObject awardItemPrefab2 = FindChild("Rect_Reward/Group4/Item1");
                        // In Group4, the first bonus goes under NoDiamond using Item1, and the
                        // rest go under Items.
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent, awardItemParentMid, awardItemPrefab2);
                    }
                    else
                    {
                        // Group3 is also used when the drop has no bonus items at all; CreateItem
                        // then only clears it.
                        Reward_Group3.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group3/Items");
                        awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the target containers at once and builds one award item per bonus, each at scale
        /// 1. When parentMid is given, the first bonus is built from prefab2 under parentMid and
        /// the rest from prefab under parent. An empty list leaves the containers empty.
        /// </summary>
        private void CreateItem(List<DBonus> list, GameObject prefab, GameObject parent, GameObject parentMid = null, GameObject prefab2 = null)
        {
            int count = list.Count;
            // The immediate clear keeps items from a previously shown tier out of the rebuilt row.
            UnityUtil.ClearChildrenImmediate(parent.transform);
            if (parentMid != null)
            {
                UnityUtil.ClearChildrenImmediate(parentMid.transform);
            }

            for (int i = 0; i < count; i++)
            {
                DBonus award = list[i];
                if (parentMid != null && i == 0)
                {
                    CreateAwardItem(award.type, award.amountType, award.amount, 1, prefab2, parentMid);
                }
                else
                {
                    CreateAwardItem(award.type, award.amountType, award.amount, 1, prefab, parent);
                }
            }
        }

        /// <summary>
        /// Shows the middle tier's remaining time, in seconds as in UpdateBottomInfo. It closes the
        /// window once that time is negative or when no tier is loaded.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                int time = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (time >= 0)
                {
                    Text_Time_Middle.text = TimeHelper.ToTimeText4(time);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Reports a show event for the current tier, if there is one, then hides window 4116. This
        /// report differs from the one in BuyCollection only in which argument is 1.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }

            WindowManager.HideWindow(4116);
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, GameObject prefab, GameObject parent)
        {
            // The object returned by UGUIHelper.AddChild must carry an AwardItemScript1, which
            // receives the bonus type, the amount type, the amount and the scale.
            UGUIHelper.AddChild(parent, prefab).GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// The middle tier is bought through a recharge order rather than with gems.
        /// </summary>
        private void OnConfirmClickMiddle()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        private void OnConfirmClickBottom()
        {
            // The bottom gift is paid in gems, and showPrice must be a plain integer string, since
            // int.Parse throws on anything else. Example: showPrice "300" with 250 gems opens the
            // top-up prompt and sends nothing.
            int price = int.Parse(_ShopGemsItemBottom.showPrice);
            if (PlayerModel.Instance.Gem < price)
            {
                GemNotEnoughTip();
                return;
            }

            Functions.Net.Send(new CSBuyNoRechargeGift() { sn = _ShopGemsItemBottom.sn });
        }

        private void GemNotEnoughTip()
        {
            // On confirm, the player is sent to the gems shop tab, and window 2514 opens when
            // that shop closes.
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                OK = delegate
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = delegate
                        {
                            WindowManager.ShowWindow(2514);
                        }
                    });
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.Gem,
                OKID = "insufficient_gems_panel_btn_001"
            });
        }

        /// <summary>
        /// Does nothing without a shop item. Otherwise it requests a recharge order for the item's
        /// sn and records a buy event, plus a show event for the sell config when one is given.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // Inside the Unity editor only, a GM command with operate type 25 and the item sn
                // is also sent before the order request.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd gmMsg = new HotMsg.CSGmCmd();
                    gmMsg.operateType = 25;
                    gmMsg.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gmMsg, false);
                }

                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Opens the voucher payment window for the current tier, with this window's Id as the
        /// window to return to.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                });
            }
        }
    }

    /// <summary>
    /// One tab in the tier strip. It holds its one-based page number, styles itself against the
    /// selected page and the number of open tiers, and forwards clicks to the owning window.
    /// </summary>
    public class BabylonTowerGiftPage
    {
        private Window_BabylonTowerGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        private int pageIndex;

        public BabylonTowerGiftPage(Window_BabylonTowerGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            text = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(pageGo, "Label");
            GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background").onEnableClick.AddListener(OnClickButton);
        }

        /// <summary>
        /// openTime is in milliseconds and is converted to seconds left before formatting. A value
        /// of 0 or below clears the label.
        /// </summary>
        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                int time = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(time);
            }
            else
            {
                text.text = string.Empty;
            }
        }

        private void OnClickButton()
        {
            // Tier data is reloaded only when the window accepts the page, so a tab past the open
            // tiers ignores the click.
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        /// <summary>
        /// Tabs numbered above activetePage are locked: they show their label text and the
        /// Ui_Sell_frame_198 background and hide the front image. Open tabs do the reverse and use
        /// Ui_Sell_frame_197. The selected tab is drawn larger, at scale 1 and height 133 instead
        /// of 0.8 and 120, and takes the shared selection effect. Example: with three open tiers
        /// and page 2 selected, tabs 1 to 3 are open, tab 2 is enlarged, and tabs 4 and 5 are
        /// locked.
        /// </summary>
        public void SelectPage(int selectPage, int activetePage)
        {
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            string bgName = pageIndex > activetePage ? "Ui_Sell_frame_198" : "Ui_Sell_frame_197";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_Object, bgName);
            float scale = selectPage == pageIndex ? 1f : 0.8f;
            frontTf.localScale = Vector3.one * scale;
            var sizeDelta = pageBg.rectTransform.sizeDelta;
            sizeDelta.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = sizeDelta;
            if (selectPage == pageIndex)
            {
                // Passing false keeps the effect's local position, so it sits at the same offset
                // inside whichever tab is selected.
                window.selectEffectTf.transform.SetParent(pageGo.transform, false);
            }
        }
    }
}
