/*
 * Shows a window of up to four battle-pass gift pages taken from GiftModel, with one gift's title,
 * stock, price, rewards and end-time countdown in focus. OnOpen chooses that gift, either from the
 * page left in currentPage by an earlier open or by scanning for one not sold out. It fills the
 * countdowns of locked pages, selects a page and renders through UpdateView. While the window is
 * open, OnUpdate refreshes the timers every tenth frame. Page objects call back into SelectPage
 * and UpdateGiftData, and OnClose removes every listener that OnOpen added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using msg;
using HotMsg;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_S4ChallengeGift : UIWindow
    {
        /// <summary>
        /// Always four entries, in Page1 to Page4 order; list position i holds the page whose
        /// 1-based pageIndex is i + 1.
        /// </summary>
        private List<S4ChallengeGiftPage> pageList;
        /// <summary>
        /// 1-based page number of the selected gift; it is not reset in OnClose, so the next OnOpen
        /// starts from it.
        /// </summary>
        private int currentPage;

        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Stock;
        private GameButton GameButton_Close;
        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;

        private GameObject Reward_Group1;
        private GameObject Reward_Group2;
        private GameObject Reward_Group3;
        private TextMeshProUGUI Text_Diamond1;
        private TextMeshProUGUI Text_Diamond2;
        private GameObject awardItemParent;
        private GameObject awardItemPrefab;

        /// <summary>
        /// Public so each S4ChallengeGiftPage can reparent this effect under itself when it becomes
        /// the selected page.
        /// </summary>
        public Transform selectEffectTf;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private int GiftCount
        {
            get
            {
                return m_DGiftInfos.Count;
            }
        }

        private ConfSell m_ConfSell;
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();
        private msg.DGiftInfo m_DGiftInfo;
        private ShopGemsItem m_ShopGemsItem;
        private int m_Instock;
        /// <summary>
        /// Serial numbers of upcoming gifts of the same group and type that have no gift record
        /// yet, sorted ascending; locked pages take their countdowns from it in order.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();

        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            pageList = new List<S4ChallengeGiftPage>();
            // The child names are 1-based (Page1 to Page4), and the same number is passed as
            // pageIndex so pages can be compared with currentPage and GiftCount.
            for (int i = 1; i <= 4; i++)
            {
                GameObject pageGo = FindChild(string.Format("Button_Group/Page{0}", i), null);
                S4ChallengeGiftPage page = new S4ChallengeGiftPage(this, pageGo, i);
                pageList.Add(page);
            }

            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            Reward_Group1 = base.FindChild("Rect_Reward/Group1", null);
            Reward_Group2 = base.FindChild("Rect_Reward/Group2", null);
            Reward_Group3 = base.FindChild("Rect_Reward/Group3", null);
            Text_Diamond1 = base.FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = base.FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
            awardItemParent = base.FindChild("Rect_Reward/Group2/Items", null);
            awardItemPrefab = base.FindChild("Rect_Reward/Group2/Item", null);
            selectEffectTf = base.FindChild("effect_S2ChallengeGift_2", null).transform;

            this.GameButton_VoucherBuy = base.FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy", null);
            this.Text_VoucherPrice = base.FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice", null);
            this.mUILayoutResize4Voucher = base.FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);

            // The gift list is fetched again on every open, so GiftCount may differ from the last
            // time the window was shown.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.BATTLE_PASS_GIFT_1207);

            // A page kept from an earlier open is clamped to the new count. For example,
            // currentPage 3 with only 2 gifts becomes 2, so index 1 is read.
            if (currentPage > 0)
            {
                currentPage = currentPage > GiftCount ? GiftCount : currentPage;
                int index = currentPage - 1;
                // With zero gifts, currentPage is clamped to 0, which gives index -1; this check
                // then skips the lookup.
                if (index >= 0 && GiftCount > index)
                {
                    m_DGiftInfo = m_DGiftInfos[index];
                    m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                    m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                }
            }

            // If nothing is selected, or the selected gift is sold out, scan from the last gift
            // towards the first and stop at the first one still in stock. If every gift is sold
            // out, an earlier selection is kept; with none, the last gift in the list is used.
            if (m_DGiftInfo == null || m_ConfSell == null || m_DGiftInfo.buyedAmount >= m_ConfSell.limitNum)
            {
                for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    msg.DGiftInfo DGiftInfo = m_DGiftInfos[i];
                    ConfSell ConfSell = ConfSell.Get(DGiftInfo.sn);
                    if (m_DGiftInfo == null || DGiftInfo.buyedAmount < ConfSell.limitNum)
                    {
                        m_DGiftInfo = DGiftInfo;
                        m_ConfSell = ConfSell;
                        m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                        if (DGiftInfo.buyedAmount < ConfSell.limitNum)
                        {
                            break;
                        }
                    }
                }
            }

            // Collect upcoming serial numbers that have no gift record yet and share both the
            // current gift's group and its BATTLE_PASS_GIFT_1207 type.
            if (m_ConfSell != null)
            {
                willOpenSellSnList.Clear();
                List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (willOpenSnList != null)
                {
                    foreach (var willSn in willOpenSnList)
                    {
                        DGiftInfo dGiftInfo = Singleton<GiftModel>.Instance.GetGift(willSn);
                        if (dGiftInfo == null)
                        {
                            ConfSell wilConSell = ConfSell.Get(willSn);
                            if (wilConSell != null)
                            {
                                if (m_ConfSell.group == wilConSell.group)
                                {
                                    if (wilConSell.type == (int)GiftType.BATTLE_PASS_GIFT_1207)
                                    { willOpenSellSnList.Add(willSn); }
                                }
                            }
                        }
                    }

                    ListUtil.Sort(willOpenSellSnList, (a, b) => a.CompareTo(b));
                }
            }

            int startIndex = 0;
            int willActiveSn = 0;
            // Pages past the active gifts are locked, and each one gets the next upcoming serial
            // number in sorted order. For example, with 2 gifts and one upcoming sn, Page3 counts
            // down to that sn and Page4 gets sn 0.
            for (int i = GiftCount; i < 4; i++)
            {
                willActiveSn = 0;
                if (willOpenSellSnList.Count > startIndex)
                {
                    willActiveSn = willOpenSellSnList[startIndex];
                }
                long time = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(willActiveSn);
                pageList[i].SetPageText(time);
                startIndex++;
            }

            // Runs after the locked-page texts are set; with no gift to show, the window is hidden
            // instead of rendered.
            if (m_ConfSell == null)
            {
                HideWindow();
                return;
            }

            // The gift's priority is used as its 1-based page number. If it exceeds GiftCount,
            // SelectPage returns false and leaves currentPage and the page visuals unchanged.
            SelectPage(m_ConfSell.priority);

            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Each subscription made in OnOpen is removed here, so reopening the window does not
            // register the handlers twice.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            // Removes the queued special-sell message and lets the message queue carry on with
            // this window's Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.SPECIAL_SELL);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose(null);
        }

        private void UpdateView()
        {
            if (m_ConfSell == null || m_DGiftInfo == null)
            {
                return;
            }

            Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
            // A TextMeshPro VertexGradient takes top-left, top-right, bottom-left and bottom-right
            // colours, so nameColor1 fills the top edge and nameColor2 the bottom edge.
            Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1) ,CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

            // Stock is limitNum minus buyedAmount. With a limit of 3 and 1 bought, "2" is shown
            // and confirm is enabled; with 3 bought, the stock text hides and confirm shows the
            // sold-out text.
            m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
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

            // Must follow the m_Instock update, because the voucher view enables its buttons from
            // that value.
            this.UpdateVoucherView();
            SetAwardItems();
            SetEndTime();
        }

        private void UpdateVoucherView()
        {
            // With the shop voucher switch off, only the regular confirm button is shown, whatever
            // the item's voucher price.
            bool useVoucherSwitch = Singleton<ApplicationModel>.Instance.ShopVoucherSwitch;
            if (!useVoucherSwitch)
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // PlayerModel decides from the voucher price whether this player pays by voucher,
                // which swaps the confirm button for the voucher button.
                bool flag = PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice);
                if (flag)
                {
                    this.GameButton_Confirm.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // When sold out, the voucher button shows the same sold-out text as confirm,
                    // and the layout is rebuilt to fit the new text width.
                    this.Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    this.mUILayoutResize4Voucher.ForceRebuildLayout();
                    return;
                }
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            // Without a shop item, the regular button is kept, though its label keeps whatever
            // text it had before.
            this.GameButton_Confirm.gameObject.SetActive(true);
            this.GameButton_VoucherBuy.gameObject.SetActive(false);
            GameButton_Confirm.SetButtonEnable(m_Instock > 0);
        }

        private void OnUpdate()
        {
            // Work is throttled to frames whose frameCount is a multiple of 10.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            int startIndex = 0;
            // Repeats the locked-page loop from OnOpen; startIndex always equals i minus
            // GiftCount, so page i reads upcoming sn number (i - GiftCount).
            for (int i = GiftCount; i < 4; i++)
            {
                int willActiveSn = willOpenSellSnList.Count > startIndex ? willOpenSellSnList[startIndex] : 0;
                pageList[i].SetPageText(Singleton<GiftModel>.Instance.GetWillOpenGiftTime(willActiveSn));
                startIndex++;
            }
            // Called every tenth frame, SetEndTime hides the window as soon as the gift's
            // remaining time goes below zero.
            SetEndTime();
        }

        /// <summary>
        /// 设置奖励物品
        /// </summary>
        private void SetAwardItems()
        {
            // The layout is chosen from the drop. Diamonds with no bonus items use Group1,
            // diamonds with items use Group2, and zero diamonds use Group3. Both diamond labels
            // format the first itemDesc text with the diamond count.
            var DDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (DDropInfo != null)
            {
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), DDropInfo.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), DDropInfo.diamond);
                int itemMaxCount = DDropInfo.bonus.Count;

                if (DDropInfo.diamond > 0)
                {
                    // The parent and prefab fields are re-pointed each call because
                    // CreateAwardItem reads them, and a previous call may have left them on
                    // Group3.
                    awardItemParent = base.FindChild("Rect_Reward/Group2/Items", null);
                    awardItemPrefab = base.FindChild("Rect_Reward/Group2/Item", null);

                    Reward_Group1.SetActive(itemMaxCount <= 0);
                    Reward_Group2.SetActive(itemMaxCount > 0);
                    Reward_Group3.SetActive(false);
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(true);
                    awardItemParent = base.FindChild("Rect_Reward/Group3/Items", null);
                    awardItemPrefab = base.FindChild("Rect_Reward/Group3/Item", null);
                }

                // Earlier items are removed first, so repeated UpdateView calls, such as those
                // from gift update notifications, do not stack duplicates.
                UnityUtil.ClearChildrenImmediate(awardItemParent.transform);
                for (int i = 0; i < itemMaxCount; i++)
                {
                    var bonus = DDropInfo.bonus[i];
                    // Each bonus entry becomes one prefab clone at scale 1, created under the
                    // group chosen above.
                    this.CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1.0f);
                }

                return;
            }
        }

        /// <summary>
        /// 创建奖励物品
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Depends on SetAwardItems having set awardItemParent and awardItemPrefab to the
            // active reward group beforehand.
            GameObject itemObj = UGUIHelper.AddChild(awardItemParent, awardItemPrefab);
            itemObj.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1);
        }

        /// <summary>
        /// 设置倒计时
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo == null)
            {
                HideWindow();
                return;
            }
            // dispearTime is in milliseconds and CurrentTimestamp in seconds. For example,
            // 5,000,000 ms gives 5,000 s, and at timestamp 4,940 the remaining time is 60. Zero
            // still shows; a negative value hides the window.
            int remainTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (remainTime >= 0)
            {
                Text_Time.text = TimeHelper.ToTimeText4(remainTime);
            }
            else
            {
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // Before hiding, a show-collection event is recorded for the current sell sn with the
            // flag in the fourth argument position.
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(WindowID.S4CHALLENGE_GIFT);
        }

        #region Event
        private void OnCloseClick()
        {
            HideWindow();
        }
        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // In the Windows and macOS editors, a GM debug-buy command with the item's sn is
                // also sent. The normal recharge order below is still requested.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    var gmCmd = new CSGmCmd();
                    gmCmd.operateType = GMOperateType.BUY_DEBUG;
                    gmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gmCmd, false);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                // Records a show-collection event with the flag in the fifth argument position,
                // unlike the fourth used when hiding.
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem == null)
            {
                return;
            }
            // This window's Id is passed as the back target so the voucher window knows which
            // window opened it.
            var param = new Window_VoucherPayScript.Param()
            {
                ShopGemsItem = this.m_ShopGemsItem,
                NotEnoughTip = null,
                BackWindowType = Id
            };
            WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
        }

        #endregion

        /// <summary>
        /// Re-renders the gift objects already held, since the gift list is not fetched again here.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
        }

        /// <summary>
        /// index is a 1-based page number. Pages past GiftCount are locked and rejected, so the
        /// caller can skip loading gift data.
        /// </summary>
        public bool SelectPage(int index)
        {
            if(index > GiftCount)
            {
                return false;
            }

            currentPage = index;
            foreach (var item in pageList)
            {
                item.SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        /// <summary>
        /// Reached only after SelectPage accepted a page from 1 to GiftCount, so index is a valid
        /// list position. The clamp covers a list that has shrunk since then.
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
    /// One tab of the window. It knows its 1-based pageIndex, shows either a countdown (locked) or
    /// a front image (active), and forwards clicks to the window.
    /// </summary>
    public class S4ChallengeGiftPage
    {
        private Window_S4ChallengeGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        private int pageIndex;

        public S4ChallengeGiftPage(Window_S4ChallengeGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            text = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(pageGo, "Label");
            GameButton button = GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background");
            button.onEnableClick.AddListener(OnClickButton);
        }

        /// <summary>
        /// openTime is in milliseconds and is turned into seconds left before formatting; zero or a
        /// negative value clears the label.
        /// </summary>
        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                int remainTime = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(remainTime);
            }
            else
            {
                text.text =  string.Empty;
            }
        }

        private void OnClickButton()
        {
            // Gift data is reloaded only when the window accepts the page, so clicks on locked
            // pages do nothing.
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        /// <summary>
        /// activetePage receives GiftCount. Pages above it show the countdown label and frame 227;
        /// the rest show the front image and frame 226.
        /// </summary>
        public void SelectPage(int selectPage, int activetePage)
        {
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);

            string iconName = pageIndex > activetePage ? "Ui_Sell_frame_227" : "Ui_Sell_frame_226";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.PANEL_ICON, iconName);

            // The selected page is drawn at full scale and 133 high, and the others at 0.8 scale
            // and 120 high.
            float scale = (selectPage == pageIndex) ? 1f : 0.8f;
            frontTf.localScale = Vector3.one * scale;

            Vector2 size = pageBg.rectTransform.sizeDelta;
            size.y = (selectPage == pageIndex) ? 133 : 120;
            pageBg.rectTransform.sizeDelta = size;

            if(selectPage == pageIndex)
            {
                // The one shared selection effect moves under the selected page's object and is
                // centred there. As every page runs this method, only the selected page keeps it.
                window.selectEffectTf.transform.parent = pageGo.transform;
                window.selectEffectTf.transform.localPosition = Vector3.zero;
            }
        }
    }
}
