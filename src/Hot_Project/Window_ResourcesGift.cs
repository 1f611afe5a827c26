/*
 * Shows the GiftTypeResource gift with tinted background, frame, styled title, discount text,
 * remaining stock, reward list and a countdown. OnData caches the gift, its ConfSell row and its
 * ShopGemsItem; OnOpen subscribes the frame update, the close and buy buttons and the gift-update
 * notification, then draws, and OnClose removes the same subscriptions. UpdateView redraws
 * everything from the cached fields and does nothing while m_ConfSell is null. Expiry, closing and
 * a missing gift all go through HideWindow; the buy button only starts a recharge order, since
 * this window has no voucher path.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// 资源礼包
    /// </summary>
    public class Window_ResourcesGift : UIWindow
    {
        #region 名称引用
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private GameButton GameButton_Close;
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
        #endregion 名称引用

        #region 数据
        /// <summary>
        /// Sell config from the gift's sn; its absence turns UpdateView into a no-op.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Gift state supplying buyedAmount and dispearTime; null makes SetEndTime close the
        /// window.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Store entry for the price label and the recharge order; null makes a buy click do
        /// nothing.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        #endregion 数据

        #region base
        /// <summary>
        /// Caches child references that OnOpen and UpdateView later use without null checks.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            this.Effect = new ScaleBackEffect();

            Init();
        }
        protected override void OnData()
        {
            base.OnData();

            // Loads data once per call; the notification handler reuses these fields without
            // reloading.
            OpenData();
        }
        protected override void OnOpen()
        {
            base.OnOpen();

            // Removed by the same delegate in OnClose; an open without a close would leave the
            // subscription in place.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);

            // Gift-update notifications trigger a full redraw.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            // Initial draw, which can hide the window immediately through SetEndTime.
            UpdateView();
        }
        protected override void OnClose()
        {
            base.OnClose();

            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            // Checks the message queue with this window's Id before Dispose.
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
            // The background is the child named Image1; unlike the title text, there is no title
            // image here.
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
        }
        /// <summary>
        /// 读取礼包数据
        /// </summary>
        void OpenData()
        {
            // If no resource gift exists, config and store entry are not assigned and the view
            // stays undrawn.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.GiftTypeResource);
            if (m_DGiftInfo != null)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }
        void OnUpdate()
        {
            // Only every 10th frame refreshes the countdown.
            if (Time.frameCount % 10 != 0)
                return;

            SetEndTime();
        }
        void UpdateView()
        {
            if (m_ConfSell != null)
            {
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UISystemGiftNewFrame, m_ConfSell.bgImageFrame);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // Gradient corners go top-left, top-right, bottom-left, bottom-right: nameColor1
                // on top, nameColor2 below.
                Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
                //剩余个数
                if (m_DGiftInfo != null)
                {
                    // Stock is computed inline, e.g. limit 3 with 3 bought shows 0; it is not
                    // stored and does not disable the buy button.
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_ConfSell.limitNum - m_DGiftInfo.buyedAmount);
                }
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }
                // Rebuilds rewards and countdown on every redraw.
                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// 设置奖励物品
        /// </summary>
        void SetAwardItems()
        {
            // The template stays hidden and the content is hidden during the rebuild.
            Rect_Item.SetActive(false);
            Rect_Content.SetActive(false);

            // Clearing first avoids duplicate entries when the notification redraws.
            UnityUtil.ClearChildren(Rect_Content.transform);

            DDropInfo mDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (mDropInfo != null)
            {
                float mScale = 1.4f;
                // Nonzero base fields are added in a fixed order with type 1 and fixed ids, then
                // bonus entries in list order, all at scale 1.4.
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
            // Re-enabled even when no drop info was found.
            Rect_Content.SetActive(true);
        }

        /// <summary>
        /// 创建奖励物品
        /// </summary>
        void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Adds a child from the template; SetItemData needs AwardItemScript1 on it.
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
                // Remaining time is dispearTime scaled down by 1000 minus the current timestamp,
                // e.g. 90000 and 30 give 60.
                int residueTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // A remainder of zero still displays; a negative one closes the window.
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
                // No gift means the window closes.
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
                // Sends a close report with the sell sn when a config exists.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            // Uses a fixed window number rather than this.Id.
            WindowManager.HideWindow(2525);
        }
        #endregion function

        #region click
        /// <summary>
        /// 关闭按钮
        /// </summary>
        void OnCloseClick()
        {
            HideWindow();
        }
        /// <summary>
        /// 购买
        /// </summary>
        void OnConfirmClick()
        {
            // Passes the cached store entry and config to the purchase step.
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }
        /// <summary>
        /// 购买
        /// </summary>
        void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // Requests the recharge order first, then sends tracking events; nothing happens
                // without a store entry.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    // Reports the purchase against the sell sn only when a config exists.
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }
        #endregion click
    }
}
