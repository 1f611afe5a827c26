/*
 * Shows a paged gift-pack offer window for one gift type. OnData picks which pack to show from
 * GiftModel's list for that type. OnOpen wires the listeners, fills countdowns on the tabs that
 * have no pack yet, selects a page and draws the view. The window and its four ChallengeGiftPage
 * tabs share currentPage: a tab click calls SelectPage and, if that accepts, UpdateGiftData
 * reloads the pack for that page and redraws. A per-frame hook refreshes the countdown and hides
 * the window once the pack has expired, and buying goes through either a recharge order or a
 * voucher payment window.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 挑战有礼
    /// </summary>
    public class Window_ChallengeGift : UIWindow
    {
        #region 成员变量
        /// <summary>
        /// 1-based number of the shown page; 0 means no page has been chosen yet, which OnData
        /// reads as nothing to restore.
        /// </summary>
        protected int currentPage;
        protected TextMeshProUGUI Text_Time;
        protected TextMeshProUGUI Text_Title;
        protected TextMeshProUGUI Text_Stock;
        protected GameButton GameButton_Close;
        protected GameButton GameButton_Confirm;
        protected TextMeshProUGUI Text_Confirm;
        protected HorizontalLayoutGroup m_LayoutGroup;
        protected GameObject DiamondObj;
        protected TextMeshProUGUI Text_Diamond;
        protected AwardItemScript1 AwardItem1;
        protected AwardItemScript1 AwardItem2;
        public Transform selectEffectTf;

        //代金券购买
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        protected ConfSell m_ConfSell;
        protected msg.DGiftInfo m_DGiftInfo;
        protected ShopGemsItem m_ShopGemsItem;

        /// <summary>
        /// Stock left, limitNum minus buyedAmount, recomputed in UpdateView before
        /// UpdateVoucherView reads it.
        /// </summary>
        protected int m_Instock = 0;
        private GiftType giftType;
        /// <summary>
        /// Built in OnInit with four tabs; the first GiftCount tabs stand for packs on sale and the
        /// rest show opening countdowns.
        /// </summary>
        protected List<ChallengeGiftPage> pageList = new List<ChallengeGiftPage>();
        protected List<msg.DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();

        protected int GiftCount
        {
            get { return m_DGiftInfos.Count; }
        }

        //可开启的sn集合
        protected List<int> willOpenSellSnList = new List<int>();
        #endregion

        #region 框架方法
        /// <summary>
        /// Looks up the UI parts by child path once; OnOpen and OnClose only attach and detach
        /// listeners to these references.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList.Clear();
            // Tab numbers start at 1 so they compare directly with currentPage and GiftCount in
            // ChallengeGiftPage.SelectPage.
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = FindChild(string.Format("Button_Group/Page{0}", i));
                var page = new ChallengeGiftPage(this, go, i);
                pageList.Add(page);
            }

            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
          
            m_LayoutGroup = FindChildComponent<HorizontalLayoutGroup>("Rect_Reward/Items");
            DiamondObj = FindChild("Rect_Reward/Items/Diamond");
            Text_Diamond = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Items/Diamond/Text");
            AwardItem1 = FindChildComponent<AwardItemScript1>("Rect_Reward/Items/Item1");
            AwardItem2 = FindChildComponent<AwardItemScript1>("Rect_Reward/Items/Item2");
            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

            //代金券购买
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }
       
        /// <summary>
        /// Chooses m_DGiftInfo, m_ConfSell and m_ShopGemsItem for Data's gift type, first from the
        /// remembered page, then by fallback. When currentPage is 0 the values held from the last
        /// call are kept and tested by the check below.
        /// </summary>
        protected override void OnData()
        {
            giftType = (GiftType) Data;
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(giftType);
            if (currentPage > 0)
            {
                // Clamps a page that no longer exists, e.g. page 3 with only 2 packs becomes page
                // 2, index 1.
                currentPage = currentPage > GiftCount ? GiftCount : currentPage;
                int index = currentPage - 1;
                // With an empty list currentPage becomes 0 and index -1, so nothing is read.
                if (index >= 0 && GiftCount > index)
                {
                    m_DGiftInfo = m_DGiftInfos[index];
                    m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                    m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                }
            }
            //如果没找到当前购买的显示信息,从最大动态sn倒序取
            if (m_DGiftInfo == null || m_ConfSell == null || m_DGiftInfo.buyedAmount >= m_ConfSell.limitNum)
            {
                // Walks from the last pack back: with nothing chosen the first one visited is
                // taken anyway, then any pack with stock replaces it. Example with [A in stock, B
                // sold out, C sold out]: C is taken, B skipped, A taken and the loop stops.
                for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    DGiftInfo dInfo = m_DGiftInfos[i];
                    ConfSell conf = ConfSell.Get(dInfo.sn);
                    if (m_DGiftInfo == null || dInfo.buyedAmount < conf.limitNum)
                    {
                        m_DGiftInfo = dInfo;
                        m_ConfSell = conf;
                        // m_ShopGemsItem is refreshed here, for the remembered page above and in
                        // UpdateGiftData.
                        m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                        //找到库存还充足的
                        if (dInfo.buyedAmount < conf.limitNum)
                        {
                            // Stops at the highest-index pack that still has stock; if none has,
                            // the last pack visited under the null case stays chosen.
                            break;
                        }
                    }
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Every handler added here is removed in OnClose, so each open must be matched by a
            // close or handlers stack up.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);

            //代金券购买
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            // Pending packs are only gathered when a pack is shown, because the filter compares
            // against the shown sell's group.
            if (m_ConfSell != null)
            {
                willOpenSellSnList.Clear();
                List<int> sellSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (sellSnList != null)
                {
                    foreach (int sn in sellSnList)
                    {
                        // Keeps only sns that have no gift entry yet and whose config has the same
                        // group and gift type.
                        if (Singleton<GiftModel>.Instance.GetGift(sn) == null)
                        {
                            ConfSell conf = ConfSell.Get(sn);
                            if (conf != null && m_ConfSell.group == conf.group && conf.type == (int) giftType)
                            {
                                willOpenSellSnList.Add(sn);
                            }
                        }
                    }

                    // Ascending sn order decides which pending pack fills which empty tab.
                    ListUtil.Sort(willOpenSellSnList, (a, b) => { return a.CompareTo(b); });
                }
            }

            // The j-th pending sn goes to tab GiftCount+j. With 2 packs and pending [501, 503],
            // tab 3 gets 501's time and tab 4 gets 503's. Once the pending list runs out snID
            // stays 0, and that time is what SetPageText receives.
            int j = 0;
            int snID = 0;
            //还有多少未开启的货架
            for (int i = GiftCount; i < pageList.Count; i++)
            {
                snID = 0;
                if (willOpenSellSnList.Count > j)
                {
                    snID = willOpenSellSnList[j];
                }

                // The time is in milliseconds; SetPageText blanks the label when it is not
                // positive.
                long openTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(snID);
                pageList[i].SetPageText(openTime);
                j++;
            }

            // Uses the sell's priority as the page number, so priority is expected to match the
            // pack's 1-based position. With no pack on sale there is no config and no page is
            // chosen.
            if (m_ConfSell != null)
            {
                SelectPage(m_ConfSell.priority);
            }
            // UpdateView draws nothing when no pack or config was found.
            UpdateView();

        }

        protected override void OnClose()
        {
            // Detaches in the same order OnOpen attached, then clears this gift type's queued
            // message before the queue is checked again.
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            //移除消息队列消息
            Singleton<MessageQueueManager>.Instance.RemoveMessage(GetMessageQueueType());
            //检查消息队列中的消息
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            // Dispose runs last, after every listener and notification has been removed.
            Dispose();
        }

        #endregion
        /// <summary>
        /// Maps the gift type to the queue entry removed on close; any other type logs an error and
        /// returns None.
        /// </summary>
        private MessageQueueType GetMessageQueueType()
        {
            switch (giftType)
            {
                case GiftType.HERO_COPY_TIPS:
                    return MessageQueueType.WndGift1202;
                case GiftType.GIFT_1204:
                    return MessageQueueType.GIFT_1204;
                case GiftType.GIFT_1206:
                    return MessageQueueType.GIFT_1206;
                default:
                    LogUtil.LogError("不支持未定义的礼包类型");
                    return MessageQueueType.None;
            }
        }
        /// <summary>
        /// Redraws the title, stock, buy buttons, rewards and countdown for the current pack; it
        /// needs both m_ConfSell and m_DGiftInfo set.
        /// </summary>
        protected virtual void UpdateView()
        {
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // A TMP VertexGradient takes top-left, top-right, bottom-left, bottom-right, so
                // nameColor1 colours the top edge and nameColor2 the bottom.
                Text_Title.colorGradient = new VertexGradient(
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2)
                );
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                // Example: limitNum 3, buyedAmount 1 gives 2, so the stock label shows and Confirm
                // is enabled. At 0 the label is hidden and Confirm shows the sold-out text.
                m_Instock = (int) (m_ConfSell.limitNum - m_DGiftInfo.buyedAmount);
                Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                Text_Stock.gameObject.SetActive(m_Instock > 0);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                if (m_Instock > 0)
                {
                    if (m_ShopGemsItem != null)
                    {
                        Text_Confirm.text = m_ShopGemsItem.uiPrice;
                    }
                }
                else
                {
                    Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }

                //代金券购买
                UpdateVoucherView();

                // SetAwardItems and SetEndTime dereference m_ConfSell and m_DGiftInfo, which the
                // enclosing check guarantees.
                SetAwardItems();
                SetEndTime();
            }
        }
        
        //代金券支付界面设置
         private void UpdateVoucherView()
        {
            // Each branch sets both buttons' visibility, because an earlier call may have hidden
            // Confirm in favour of the voucher button.
            if (Singleton<ApplicationModel>.Instance.ShopVoucherSwitch == false)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // The voucher button replaces Confirm only when the player can pay this voucher
                // price; when sold out it shows the sold-out text instead of the price.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);

                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The price text width changes, so the layout is rebuilt at once rather than
                    // on the next layout pass.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                    return;
                }
            }
            else
            {
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
        }

        private void OnUpdate()
        {
            // The countdown only refreshes on every tenth frame, e.g. six times a second at 60
            // fps.
            if (Time.frameCount % 10 != 0) return;
            SetEndTime();
        }
        
        /// <summary>
        /// Lays out the diamond and at most two bonus items from the pack's drop info; nothing
        /// changes when GiftModel has no drop for this sn.
        /// </summary>
        protected virtual void SetAwardItems()
        {
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)
            {
                DiamondObj.SetActive(dDropInfo.diamond > 0);
                // The text is formatted from the first itemDesc entry even when the diamond object
                // is hidden.
                Text_Diamond.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]),
                    dDropInfo.diamond);
                int bonusCount = dDropInfo.bonus.Count;
                AwardItem1.gameObject.SetActive(bonusCount >= 1);
                AwardItem2.gameObject.SetActive(bonusCount >= 2);

                float scale = 1.4f;
                float scale2 = 1.25f;
                float spacing = 220;
                float posX = 70;
                // The diamond counts as one item. With 1 item the row grows and centres at x 0.
                // With 3 items it shrinks, with spacing 130. Any other count keeps scale 1.4,
                // spacing 220 and x 70.
                int count = (dDropInfo.diamond > 0 ? 1 : 0) + bonusCount;
                if (count == 1)
                {
                    scale = 1.65f;
                    scale2 = 1.5f;
                    posX = 0;
                }
                else if (count == 3)
                {
                    scale = 1.2f;
                    scale2 = 1.1f;
                    spacing = 130;
                    posX = 70;
                }

                DiamondObj.transform.localScale = Vector3.one * scale2;
                AwardItem1.transform.localScale = Vector3.one * scale;

                var position = m_LayoutGroup.transform.localPosition;
                position.x = posX;
                m_LayoutGroup.transform.localPosition = position;
                m_LayoutGroup.spacing = spacing;
                // Applies the new spacing at once so positions are right in this frame.
                m_LayoutGroup.SetLayoutHorizontal();

                // Bonuses beyond the second are not shown, since only two item slots exist.
                for (int i = 0; i < bonusCount; i++)
                {
                    DBonus bonus = dDropInfo.bonus[i];
                    if (i == 0)
                    {
                        AwardItem1.SetItemData(bonus.type, bonus.amountType, bonus.amount);
                    }
                    else if (i == 1)
                    {
                        AwardItem2.SetItemData(bonus.type, bonus.amountType, bonus.amount);
                    }
                }
            }
        }

        /// <summary>
        /// dispearTime is in milliseconds and CurrentTimestamp in seconds. E.g. 90,000 ms against
        /// timestamp 30 leaves 60 s. A negative result or no pack closes the window.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                int diffTime = (int) (m_DGiftInfo.dispearTime / 1000) -
                               Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (diffTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(diffTime);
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
        /// Records a show-collection event for the current sell before hiding, so every close path
        /// is reported.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            WindowManager.HideWindow(Id);
        }
        #region 按钮回调
        private void OnCloseClick()
        {
            HideWindow();
        }
        
        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// Does nothing without a shop item. In the Windows or macOS editor it also sends a GM
        /// command with the sn before the normal recharge order and the buy and show collection
        /// events.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd cmd = new HotMsg.CSGmCmd();
                    cmd.operateType = 25;
                    cmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cmd, false);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }

        /// <summary>
        /// Passes this window's id and Data so the voucher window can reopen this offer with the
        /// same gift type.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                var param = new Window_VoucherPayScript.Param();
                param.ShopGemsItem = m_ShopGemsItem;
                param.NotEnoughTip = null;
                param.BackWindowType = Id;
                param.WindowData = this.Data;
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }
        #endregion

        /// <summary>
        /// Redraws with the already selected pack; the pack list and selection are not reloaded
        /// here.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
        }

        /// <summary>
        /// Rejects only pages above GiftCount, so tabs for packs not yet on sale cannot be chosen.
        /// On success every tab redraws for the new selection, and true tells the caller to reload
        /// the data.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
            {
                return false;
            }

            currentPage = index;
            foreach (var page in pageList)
            {
                page.SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        /// <summary>
        /// Precondition: currentPage must be at least 1 and the list non-empty, otherwise index -1
        /// throws; it is reached after SelectPage has accepted a tab.
        /// </summary>
        public void UpdateGiftData()
        {
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            int index = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[index];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
        }
    }

    /// <summary>
    /// One tab of the window. It shows a countdown while its pack is not on sale, and asks the
    /// window to switch pages when clicked.
    /// </summary>
    public class ChallengeGiftPage
    {
        private Window_ChallengeGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        private int pageIndex;
        /// <summary>
        /// SelectPage uses sprite 0 for tabs above the on-sale count and sprite 1 for the others.
        /// </summary>
        public SpriteHolder sprites;

        /// <summary>
        /// The click listener sits on the Background child, not on the tab root.
        /// </summary>
        public ChallengeGiftPage(Window_ChallengeGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            text = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(pageGo, "Label");
            GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background").onEnableClick
                .AddListener(OnClickButton);

            sprites = pageGo.GetComponent<SpriteHolder>();
        }

        //openTime 单位毫秒
        public void SetPageText(long openTime)
        {
            // openTime is in milliseconds. E.g. 120,000 against timestamp 60 gives 60 s, formatted
            // by ToTimeText10.
            if (openTime > 0)
            {
                int diffTime = ((int) (openTime / 1000)) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(diffTime);
            }
            else
            {
                text.text = string.Empty;
            }
        }

        /// <summary>
        /// The page data is reloaded only when the window accepted the tab, so clicks on tabs with
        /// no pack change nothing.
        /// </summary>
        private void OnClickButton()
        {
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        /// <summary>
        /// Tabs numbered above activetePage show the countdown label and hide the front image. The
        /// selected tab gets scale 1.0 and height 133, the others 0.8 and 120.
        /// </summary>
        public void SelectPage(int selectPage, int activetePage)
        {
            //未激活显示
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            pageBg.sprite = pageIndex > activetePage ? sprites.sprites[0] : sprites.sprites[1];
            float scale = selectPage == pageIndex ? 1.0f : 0.8f;
            frontTf.localScale = Vector3.one * scale;
            Vector2 size = pageBg.rectTransform.sizeDelta;
            size.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = size;

            if (selectPage == pageIndex)
            {
                // With worldPositionStays false the shared selection effect keeps its local offset
                // under the newly selected tab.
                window.selectEffectTf.transform.SetParent((pageGo.transform), false);
            }
        }
    }
}
