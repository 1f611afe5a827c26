/*
 * Shows a purchasable gift taken from GiftModel under GiftTypeResFoodMax, with its title styling,
 * discount text, remaining stock, reward list and a countdown. OnData reads the gift, its ConfSell
 * row and its ShopGemsItem into fields. OnOpen subscribes the frame update, the three buttons and
 * the gift-update notification, then draws the view; OnClose removes each of those subscriptions.
 * UpdateView is the single redraw path and does nothing until m_ConfSell is set. Expiry, the close
 * button and a missing gift all end in HideWindow, and buying goes either to a recharge order or
 * to the voucher payment window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// 粮草礼包
    /// </summary>
    public class Window_ResourcesFoodGift : UIWindow
    {
        #region 名称引用
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private GameButton GameButton_Close;
        /// <summary>
        /// 标题组件
        /// </summary>
        private Image Image_Title;
        /// <summary>
        /// 背景组件
        /// </summary>
        private Image Image_Bg;
        /// <summary>
        /// 边框
        /// </summary>
        private Image Image_Frame;
        /// <summary>
        /// 倒计时文本组件
        /// </summary>
        private TextMeshProUGUI Text_Time;
        /// <summary>
        /// 标题文本组件
        /// </summary>
        private TextMeshProUGUI Text_Title;
        /// <summary>
        /// 折扣文本
        /// </summary>
        private TextMeshProUGUI Text_HotValue;
        /// <summary>
        /// 剩余个数
        /// </summary>
        private TextMeshProUGUI Text_Stock;
        /// <summary>
        /// 奖励物品模板
        /// </summary>
        private GameObject Rect_Item;
        /// <summary>
        /// Rect_Content
        /// </summary>
        private GameObject Rect_Content;

        /// <summary>
        /// 点击事件
        /// </summary>
        private GameButton GameButton_Confirm;
        /// <summary>
        /// 点击文本
        /// </summary>
        private TextMeshProUGUI Text_Confirm;

        /// <summary>
        /// 代金券支付按钮
        /// </summary>
        private GameButton GameButton_VoucherBuy;
        /// <summary>
        /// 代金券价格
        /// </summary>
        private TextMeshProUGUI Text_VoucherPrice;
        /// <summary>
        /// 代金券UI布局
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;
        #endregion 名称引用

        #region 数据
        /// <summary>
        /// Sell config row looked up by the gift's sn; while it is null UpdateView draws nothing.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Live gift state read for buyedAmount and dispearTime; when it is null the countdown
        /// closes the window.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Store entry matched to m_ConfSell.sn; it supplies the price label, the voucher price and
        /// the order sn, and while it is null neither purchase path does anything.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// 剩余个数
        /// </summary>
        private int m_Instock;
        #endregion 数据

        #region base
        /// <summary>
        /// Sets the open and close effect and caches child references; OnOpen and UpdateView use
        /// these fields without null checks, so Init has to have run before them.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            this.Effect = new ScaleBackEffect();

            Init();
        }
        /// <summary>
        /// Loads the gift into fields; UpdateView and SetEndTime read only these cached fields and
        /// never call OpenData themselves.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }
        protected override void OnOpen()
        {
            base.OnOpen();

            // The countdown subscription is removed with the same delegate in OnClose, so each
            // open needs a matching close to avoid a second subscription.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            // Any gift-update notification redraws the whole view through the same handler that
            // OnClose removes.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            // First draw on open; it also runs SetEndTime, which can hide the window at once if
            // the gift is missing or already expired.
            UpdateView();
        }
        protected override void OnClose()
        {
            base.OnClose();

            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            // Hands this window's Id to the message queue check after listeners are removed and
            // before Dispose.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            Dispose();
        }
        #endregion base

        #region function
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Title = FindChildComponent<Image>("Image_Title");
            // The background image is found under the child name Image1 and the frame under Frame.
            Image_Bg = FindChildComponent<Image>("Image1");
            Image_Frame = FindChildComponent<Image>("Frame");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");

            Rect_Item = FindChild(("Rect_Reward/Scroll View/Item"));
            Rect_Content = FindChild(("Rect_Reward/Scroll View/Viewport/Content"));

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            //代金券
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            // The layout component sits on the VoucherPayItem root so UpdateVoucherView can
            // rebuild it after the price text changes.
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }
        /// <summary>
        /// 读取礼包数据
        /// </summary>
        void OpenData()
        {
            // When no gift of this type exists, m_ConfSell and m_ShopGemsItem are not assigned
            // here and UpdateView skips drawing.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.GiftTypeResFoodMax);
            if (m_DGiftInfo != null)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }
        void OnUpdate()
        {
            // Refreshes the countdown on every 10th frame only; at 60 frames per second that is
            // six updates a second.
            if (Time.frameCount % 10 != 0)
                return;

            SetEndTime();
        }
        void UpdateView()
        {
            if (m_ConfSell != null)
            {
                // Title art, background tint, frame and title text all come from the ConfSell row,
                // with colours given as HTML colour strings parsed by CommonUtil.
                Image_Title.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UISystemGiftNewTitleBg, m_ConfSell.bgImage);
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UISystemGiftNewFrame, m_ConfSell.bgImageFrame);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TMP vertex gradient order is top-left, top-right, bottom-left, bottom-right, so
                // nameColor1 colours the top edge and nameColor2 the bottom edge.
                Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                // The localized discount template receives discount as its only format argument.
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
                //剩余个数
                if (m_DGiftInfo != null)
                {
                    // Remaining stock is the limit minus purchases, e.g. limitNum 5 and
                    // buyedAmount 2 give 3; UpdateVoucherView uses this value to enable the
                    // buttons, so it must be set before that call.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }
                //代金券价格==================================
                UpdateVoucherView();
                // Rebuilding rewards and the countdown here makes a gift update show new items and
                // time right away.
                SetAwardItems();
                SetEndTime();
            }
        }

        void UpdateVoucherView()
        {
            // With the voucher switch off, only the normal buy button is shown, enabled while
            // stock is above zero.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // When the player can pay this voucher price, the voucher button replaces the
                // normal one.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // At zero or negative stock the label shows the sold-out text instead of the
                    // voucher price.
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Rebuilds the layout immediately so the container fits the new label width.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                // Without a store entry the normal button still shows, but a click does nothing
                // because BuyCollection needs a non-null item.
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
        }

        /// <summary>
        /// 设置奖励物品
        /// </summary>
        void SetAwardItems()
        {
            // The template stays hidden so it never shows in the list, and the content is hidden
            // while it is rebuilt.
            Rect_Item.SetActive(false);
            Rect_Content.SetActive(false);

            // Clearing first keeps repeated UpdateView calls from stacking duplicate entries.
            UnityUtil.ClearChildren(Rect_Content.transform);

            DDropInfo mDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (mDropInfo != null)
            {
                float mScale = 1.4f;
                // Base fields come first in a fixed order, each only when above zero and each with
                // type 1 and its own fixed id; bonus entries follow in list order with their own
                // type and id, all at scale 1.4.
                if (mDropInfo.diamond > 0)
                {
                    CreateAwardItem(1, 1, mDropInfo.diamond, mScale);
                }
                if (mDropInfo.food > 0)
                {
                    CreateAwardItem(1, 2, mDropInfo.food, mScale);
                }
                if (mDropInfo.iron > 0)
                {
                    CreateAwardItem(1, 3, mDropInfo.iron, mScale);
                }
                if (mDropInfo.farmer > 0)
                {
                    CreateAwardItem(1, 4, mDropInfo.farmer, mScale);
                }
                if (mDropInfo.exp > 0)
                {
                    CreateAwardItem(1, 101, mDropInfo.exp, mScale);
                }
                for (int i = 0; i < mDropInfo.bonus.Count; i++)
                {
                    DBonus mDBonus = mDropInfo.bonus[i];
                    CreateAwardItem(mDBonus.type, mDBonus.amountType, mDBonus.amount, mScale);
                }
            }
            // Shown again even when there is no drop info, which leaves an empty list.
            Rect_Content.SetActive(true);
        }

        /// <summary>
        /// 创建奖励物品
        /// </summary>
        void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Each new child is made from the hidden template, and it has to carry
            // AwardItemScript1 for SetItemData to be called.
            GameObject go = UGUIHelper.AddChild(Rect_Content, Rect_Item);
            AwardItemScript1 script = go.GetComponent<AwardItemScript1>();
            script.SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is scaled down by 1000 before the current timestamp is subtracted,
                // e.g. 125000 and 100 give 25 left.
                int residueTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // Zero is still shown; only a negative remainder closes the window.
                if (residueTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(residueTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // With no gift there is nothing to count down, so the window closes.
                HideWindow();
            }
        }

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        void HideWindow()
        {
            if (m_ConfSell != null)
            {
                // Reports the close with the sell sn before hiding; this is skipped when no config
                // was loaded.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            // Hides by a fixed window number, not by this.Id.
            WindowManager.HideWindow(2535);
        }
        #endregion function

        #region click
        /// <summary>
        /// 关闭按钮
        /// </summary>
        void OnCloseClick()
        {
            // Closing shares HideWindow with expiry, so both send the same report.
            HideWindow();
        }
        /// <summary>
        /// 购买
        /// </summary>
        void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }
        /// <summary>
        /// 购买
        /// </summary>
        void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // Starts a recharge order for the store entry's sn, then sends the pay and sale
                // tracking events.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    // This show report passes six arguments, a different pattern from the four in
                    // HideWindow.
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// 点击代金券支付按钮
        /// </summary>
        void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // Hands the store entry to the voucher window with no shortage tip, and this
                // window's Id as BackWindowType.
                Window_VoucherPayScript.Param _param = new Window_VoucherPayScript.Param();
                _param.ShopGemsItem = m_ShopGemsItem;
                _param.NotEnoughTip = null;
                _param.BackWindowType = this.Id;
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, _param, null, -1, AlignType.Center);
            }
        }
        #endregion click
    }
}
