/*
 * Shows up to five gift bundles of one gift type as tabs and lets the player buy the selected one,
 * either through a recharge order or a voucher payment. OnOpen loads the gift list, picks which
 * gift to show, fills the empty tabs with countdowns for gifts that have not opened yet, selects a
 * tab, then renders. The three fields m_DGiftInfo, m_ConfSell and m_ShopGemsItem describe the
 * shown gift and are set together. Tabs are NewMonthlyRaceGift objects that call SelectPage and
 * then UpdateGiftData on the window when clicked. A per-frame tick refreshes the countdown and
 * hides the window once the gift has expired.
 */
namespace Hot_Project
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using TMPro;
	using UnityEngine.UI;

	public class Window_NewMonthlyRaceGift : UIWindow
	{
        /// <summary>
        /// One tab object per page, built in OnInit for pages 1 to 5, so list index i holds page
        /// i+1.
        /// </summary>
        private List<NewMonthlyRaceGift> pageList;

        /// <summary>
        /// 1-based number of the selected tab, with 0 meaning none. OnOpen reuses a positive value
        /// to restore the earlier selection, after clamping it to the current gift count.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Tabs with a page number above this count are treated as locked.
        /// </summary>
        private int GiftCount { get { return m_DGiftInfos.Count; } }

        private TextMeshProUGUI Text_Time;

        private TextMeshProUGUI Text_Title;

        private TextMeshProUGUI Text_Stock;

        private GameButton GameButton_Close;

        private GameButton GameButton_Confirm;

        private TextMeshProUGUI Text_Confirm;
        /// <summary>
        /// 钻和加成奖励组
        /// </summary>
        private GameObject Reward_Group1;

        private GameObject Reward_Group2;

        private TextMeshProUGUI Text_Diamond1;

        private TextMeshProUGUI Text_Diamond2;

        private GameObject awardItemParent;
        private GameObject awardItemPrefab;
        /// <summary>
        /// Public so a tab can move the selection effect under its own page.
        /// </summary>
        public Transform selectEffectTf;
        private GameButton GameButton_VoucherBuy;

        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        /// <summary>
        /// m_ConfSell, m_DGiftInfo and m_ShopGemsItem must always refer to the same sn. OnOpen and
        /// UpdateGiftData assign all three together.
        /// </summary>
        private ConfSell m_ConfSell;
        private msg.DGiftInfo m_DGiftInfo;
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Replaced on every OnOpen. Page n shows entry n-1, so the list order decides which gift
        /// each tab holds.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();
        /// <summary>
        /// Stock left, computed in UpdateView. UpdateVoucherView reads it, so UpdateView must set
        /// it first.
        /// </summary>
        private int m_Instock;
        /// <summary>
        /// Sns of gifts in the same group that are not open yet, sorted ascending. They are used in
        /// order for the tabs after the last gift on sale.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();

        //==============================================================================

        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            this.pageList = new List<NewMonthlyRaceGift>();
            // Pages are looked up as Page1 to Page5. The tab count of five is also hard-coded in
            // the filler loop in OnOpen.
            for (int i = 1; i <= 5; i++)
            {
                GameObject pageGo = FindChild($"Button_Group/Page{i}");
                NewMonthlyRaceGift pageObj = new NewMonthlyRaceGift(this, pageGo, i);
                this.pageList.Add(pageObj);
            }

            this.Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");

            this.Text_Title = FindChildComponent<TextMeshProUGUI>("Title");

            this.Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");

            this.GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");

            this.GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");

            this.Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
            /// <summary>
            /// 钻和加成奖励组
            /// </summary>
            this.Reward_Group1 = FindChild("Rect_Reward/Group1");

            this.Reward_Group2 = FindChild("Rect_Reward/Group2");

            this.Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");

            this.Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");

            this.awardItemParent = FindChild("Rect_Reward/Group2/Items");
            this.awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
            this.selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;
            this.GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");

            this.Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            // Rebuilt after the voucher price text changes, so the layout fits the new text width.
            this.mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Each subscription made here is undone in OnClose. Without that pairing, handlers
            // would keep running after the window hides.
            RunTimer.Instance.OnUpdate += OnUpdate;
            ((UnityEngine.Events.UnityEvent)this.GameButton_Close.onEnableClick).AddListener(OnCloseClick);
            ((UnityEngine.Events.UnityEvent)this.GameButton_Confirm.onEnableClick).AddListener(OnConfirmClick);
            ((UnityEngine.Events.UnityEvent)this.GameButton_VoucherBuy.onEnableClick).AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);

            // Must be loaded before the clamp below, because GiftCount reads this list.
            this.m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.NEWMONTHLYRACEGIFT);
            if (this.currentPage > 0)
            {
                // Example: page 4 was selected last time but only 2 gifts are on sale now, so the
                // page becomes 2 and the gift index becomes 1.
                this.currentPage = this.currentPage > GiftCount ? GiftCount : currentPage;
                int index = this.currentPage - 1;
                if (index >= 0 && GiftCount > index)
                {
                    this.m_DGiftInfo = this.m_DGiftInfos[index];
                    this.m_ConfSell = ConfSell.Get(this.m_DGiftInfo.sn);
                    this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
                }
            }
            // Falls back to a scan when nothing was restored, no config was found, or the restored
            // gift is sold out.
            if (this.m_DGiftInfo == null || this.m_ConfSell == null || this.m_DGiftInfo.buyedAmount >= this.m_ConfSell.limitNum)
            {
                // Scans backward from the last gift. With nothing chosen yet, the last gift is
                // taken as a placeholder, and the first gift with stock left replaces it and ends
                // the loop. Example: three gifts where only index 0 has stock: index 2 is taken,
                // index 1 is skipped, index 0 is taken and the loop stops.
                for (int i = this.m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    msg.DGiftInfo info = this.m_DGiftInfos[i];
                    ConfSell confSell = ConfSell.Get(info.sn);
                    if (this.m_DGiftInfo == null || info.buyedAmount < confSell.limitNum)
                    {
                        this.m_DGiftInfo = info;
                        this.m_ConfSell = confSell;
                        this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
                        if (this.m_ShopGemsItem == null)
                        {
                            // Only logs. UpdateView then leaves the confirm button's price text
                            // unchanged.
                            LogUtil.LogError(string.Format("<color=#ff0000>{0}</color>", "新月赛礼包,m_ShopGemsItem商品项不存在，sn: " + this.m_DGiftInfo.sn));
                        }

                        if (info.buyedAmount < confSell.limitNum)
                        {
                            break;
                        }
                    }
                }
            }

            if (this.m_ConfSell != null)
            {
                willOpenSellSnList.Clear();
                List<int> willOpenUids = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (willOpenUids != null)
                {
                    foreach (int sn in willOpenUids)
                    {
                        // Gifts that already exist are skipped, so only not-yet-open sns of the
                        // same group and gift type are kept.
                        if (Singleton<GiftModel>.Instance.GetGift(sn) == null)
                        {
                            ConfSell confSell = ConfSell.Get(sn);
                            if (confSell != null && this.m_ConfSell.group == confSell.group && confSell.type == (int)GiftType.NEWMONTHLYRACEGIFT)
                            {
                                willOpenSellSnList.Add(sn);
                            }
                        }
                    }
                    // The ascending sn order decides which empty tab shows which upcoming
                    // countdown.
                    ListUtil.Sort(willOpenSellSnList, (int a, int b) => { return a.CompareTo(b); });
                }
            }

            //剩余礼包填充
            int leftGiftSnIndex = 0; int leftGiftSn = 0; long occurtimes = 0;
            // Fills the tabs after the gifts on sale. Example: with 2 gifts and one upcoming sn
            // s1, page 3 shows the time for s1. Pages 4 and 5 pass sn 0, and their label is
            // cleared when the returned time is not positive.
            for (int i = GiftCount; i < 5; i++)
            {
                leftGiftSn = 0;
                if (this.willOpenSellSnList.Count > leftGiftSnIndex)
                {
                    leftGiftSn = this.willOpenSellSnList[leftGiftSnIndex];
                }
                occurtimes = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(leftGiftSn);
                this.pageList[i].SetPageText(occurtimes);
                leftGiftSnIndex++;
            }
            // The tab is chosen from the config priority, not from the list index. This only lines
            // up with m_DGiftInfos when priority matches the 1-based position. With no gift on sale
            // there is no config and no tab is chosen.
            if (this.m_ConfSell != null)
            {
                this.SelectPage(this.m_ConfSell.priority);
            }
            // Does nothing when no gift was chosen. The next countdown tick then finds no gift
            // info and hides the window.
            this.UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            ((UnityEngine.Events.UnityEvent)this.GameButton_Close.onEnableClick).RemoveListener ( OnCloseClick);
            ((UnityEngine.Events.UnityEvent)this.GameButton_Confirm.onEnableClick).RemoveListener ( OnConfirmClick);
            ((UnityEngine.Events.UnityEvent)this.GameButton_VoucherBuy.onEnableClick).RemoveListener ( OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            // After unsubscribing, drops the queued sell-gift window message and asks the queue
            // manager to check its queue, passing this window's Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.Sell_Gift_Window);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            this.Dispose();
        }

        private void UpdateView()
        {
            // Both the config and the gift info are needed. Otherwise the view keeps its previous
            // contents.
            if (this.m_ConfSell != null && this.m_DGiftInfo != null)
            {
                this.Text_Title.text = LanguageManager.Instance.GetLanguageText(this.m_ConfSell.name);
                // TMP's gradient order is top-left, top-right, bottom-left, bottom-right. So
                // nameColor1 colours the top, nameColor2 the bottom, and nameColor3 the outline.
                this.Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor2));
                this.Text_Title.outlineColor = CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor3);

                // Example: limitNum 3 and buyedAmount 1 give 2 in stock. At 0 or below, the stock
                // label hides, the button is disabled and the sold-out text is shown.
                this.m_Instock = this.m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount;
                this.Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", this.m_Instock);
                this.Text_Stock.gameObject.SetActive(this.m_Instock > 0);
                this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                if (this.m_Instock > 0)
                {
                    if (this.m_ShopGemsItem != null)
                    {
                        // If the shop item is missing, the label keeps whatever text it had
                        // before.
                        this.Text_Confirm.text = this.m_ShopGemsItem.uiPrice;
                    }
                }
                else
                {
                    this.Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt" );
                }

                // Must run after m_Instock is set above. The award items and the countdown are
                // refreshed after it.
                this.UpdateVoucherView();
                this.SetAwardItems();
                this.SetEndTime();
            }
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, only the regular confirm button is shown.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                return;
            }

            if (this.m_ShopGemsItem != null)
            {
                // Only one of the two buy buttons is visible at a time. The voucher button is
                // chosen when the player can use voucher payment for this item's voucher price.
                if (PlayerModel.Instance.IsUseVoucherPay(this.m_ShopGemsItem.voucherPrice))
                {
                    this.GameButton_Confirm.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.SetButtonEnable(this.m_Instock > 0);
                    this.Text_VoucherPrice.text = this.m_Instock > 0 ? this.m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt" );
                    this.mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_Confirm.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.gameObject.SetActive(false);
                    this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                }
            }
            else
            {
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
            }
        }

        private void OnUpdate()
        {
            // Throttles the countdown to every tenth rendered frame, which is about six refreshes
            // a second at 60 fps.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            this.SetEndTime();
        }

        /// <summary>
        /// 设置奖励道具
        /// </summary>
        private void SetAwardItems()
        {
            // Without drop info, the reward texts and item icons keep their previous contents.
            msg.DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(this.m_ConfSell.sn);
            if(dropInfo != null)
            {
                // Both groups get the same diamond text, built from the first itemDesc key. Only
                // one group is visible.
                this.Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(this.m_ConfSell.itemDesc[0]), dropInfo.diamond);
                this.Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(this.m_ConfSell.itemDesc[0]), dropInfo.diamond);
                int boosCount = dropInfo.bonus.Count;
                // Group1 shows when there are no bonus items and Group2 when there are some.
                this.Reward_Group1.SetActive (boosCount <= 0);
                this.Reward_Group2.SetActive(boosCount > 0);
                // Removes the old icons first, so switching tabs does not pile up icons from
                // earlier gifts.
                UnityUtil.ClearChildrenImmediate (this.awardItemParent.transform);
                for (int i = 0; i < boosCount; i++)
                {
                    msg.DBonus bonus = dropInfo.bonus[i];
                    // The bonus amountType is passed as the item id and the amount as the count,
                    // at full scale.
                    this.CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1f);
                }
            }
        }

        /// <summary>
        /// 创建奖励图标
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Clones the template item under the items container, then fills in its data.
            GameObject go = UGUIHelper.AddChild(this.awardItemParent, this.awardItemPrefab);
            AwardItemScript1 awardItemScript = go.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// 设置结束时间
        /// </summary>
        private void SetEndTime()
        {
            if (this.m_DGiftInfo != null)
            {
                // dispearTime is in milliseconds and is turned into seconds before the current
                // timestamp is subtracted. Example: 1,000,500,000 ms becomes 1,000,500 s, minus
                // 1,000,000 s, which leaves 500 s to show.
                int endTime = (int)(this.m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // Zero seconds left is still shown. Only a negative value hides the window.
                if (endTime >= 0)
                {
                    this.Text_Time.text = TimeHelper.ToTimeText4(endTime);
                }
                else
                {
                    this.HideWindow();
                }
            }
            else
            {
                this.HideWindow();
            }

        }

        private void HideWindow()
        {
            if(this.m_ConfSell!= null)
            {
                // Reports the close with a 1 in the fourth flag. BuyCollection reports a purchase
                // with a 1 in the fifth flag.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(this.m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(HotWindowType.Window_NewMonthlyRaceGift);
        }

        private void OnCloseClick()
        {
            this.HideWindow();
        }

        private void OnConfirmClick()
        {
            this.BuyCollection(this.m_ShopGemsItem, this.m_ConfSell);
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // In the editor, a GM discount command with the item's sn is sent first. The
                // normal order request below still follows.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd sendmsg = new HotMsg.CSGmCmd()
                    {
                        operateType = (int)GMOperateType.OperateType_Discount
                    };

                    sendmsg.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(sendmsg);
                }

                // The order request and both data-collection calls run only when a shop item
                // exists.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (this.m_ShopGemsItem != null)
            {
                // Passes this window's Id as the window to return to after the voucher payment.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() {
                    ShopGemsItem = this.m_ShopGemsItem, NotEnoughTip = null, BackWindowType = Id
                }, null, -1, AlignType.Center);
            }
        }

        /// <summary>
        /// 更新礼包
        /// </summary>
        private void OnUpdateGift()
        {
            // Does not reload m_DGiftInfos or pick a gift again. It only re-renders the three
            // current fields.
            this.UpdateView();
        }

        public bool SelectPage(int index)
        {
            // Pages after the last gift on sale are locked. Returning false makes the tab skip
            // UpdateGiftData.
            if (index > GiftCount)
            {
                return false;
            }
            this.currentPage = index;
            foreach (var item in this.pageList)
            {
                // Every tab restyles itself against the new selection and the number of unlocked
                // pages.
                item.SelectPage(this.currentPage, GiftCount);
            }
            return true;
        }

        public void UpdateGiftData()
        {
            // Reached from a tab only after SelectPage accepted the page. Page n maps to list
            // entry n-1.
            this.currentPage = this.currentPage > GiftCount ? GiftCount : this.currentPage;
            int index = this.currentPage - 1;
            this.m_DGiftInfo = this.m_DGiftInfos[index];
            this.m_ConfSell = ConfSell.Get(this.m_DGiftInfo.sn);
            this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
            this.UpdateView();
        }

    }

    /// <summary>
    /// One tab button. It forwards its clicks to the window and draws its own locked, unlocked and
    /// selected look.
    /// </summary>
    public class NewMonthlyRaceGift
    {
        private Window_NewMonthlyRaceGift window;
        private GameObject pageGo;

        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        /// <summary>
        /// 1-based page number, compared with the window's selection and its gift count.
        /// </summary>
        private int pageIndex;

        public NewMonthlyRaceGift(Window_NewMonthlyRaceGift window,GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            this.pageBg = this.pageGo.FindChildComponent<Image>("Background");
            this.frontTf = this.pageGo.FindChild("Background/Image").transform;
            this.text = this.pageGo.FindChildComponent<TextMeshProUGUI>("Label");
            UnityEngine.Events.UnityEvent unityEvent = ((UnityEngine.Events.UnityEvent)this.pageGo.FindChildComponent<GameButton>("Background").onEnableClick);
            unityEvent.AddListener(OnClickButton);
        }

        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                // openTime is in milliseconds and becomes the seconds left until the gift opens.
                int time = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                this.text.text = TimeHelper.ToTimeText10(time);
            }
            else
            {
                this.text.text = string.Empty;
            }
            this.text.outlineColor = CommonUtil.GetColorFromHtml("#3f1414");
        }

        private void OnClickButton()
        {
            // Loads the gift only when the window accepted the selection.
            if (this.window.SelectPage(this.pageIndex))
            {
                this.window.UpdateGiftData();
            }
        }

        public void SelectPage(int selectPage, int activetePage)
        {
            // Example: with 2 unlocked pages and page 1 selected, page 1 shows its front image at
            // scale 1 with height 133 and takes the effect. Page 2 shows at scale 0.8 with height
            // 120. Pages 3 to 5 show their countdown label on the locked background.
            this.text.gameObject.SetActive(this.pageIndex > activetePage);
            this.frontTf.gameObject.SetActive(this.pageIndex <= activetePage);
            
            string bgName = (this.pageIndex > activetePage) ? "Ui_Sell_frame_227" : "Ui_Sell_frame_226";
            this.pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SHOP, bgName, null);
            float scale = (selectPage == this.pageIndex)? 1f: 0.8f;
            this.frontTf.localScale = Vector3.one *  scale;

            Vector2 deltaVec = this.pageBg.rectTransform.sizeDelta;
            
            deltaVec.y = (selectPage == this.pageIndex) ? 133 : 120;
            this.pageBg.rectTransform.sizeDelta = deltaVec;
            if (selectPage == this.pageIndex)
            {
                // Passing false keeps the effect's local position, so it sits at the same offset
                // inside the selected page.
                this.window.selectEffectTf.transform.SetParent(this.pageGo.transform, false);
            }
        }
    }
}
