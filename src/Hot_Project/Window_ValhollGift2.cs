/*
 * Shows the hero gift popup and lets the player buy it with real money or with vouchers. OpenData
 * fetches the server record for the hero gift type. It then looks up that gift's sell
 * configuration by the gift's sn, and the shop item by the configuration's sn. UpdateView reads
 * these fields to fill the title, discount, stock, price, hero figure, buy buttons, rewards and
 * countdown. While the window is open, a frame timer refreshes the countdown and a gift-update
 * push re-runs OpenData and UpdateView. Closing unhooks every listener, asks the message queue for
 * the next popup and disposes the window.
 */
using HotMsg;
using msg;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

/// <summary>
/// 大红弹窗
/// </summary>
namespace Hot_Project
{
    public class Window_ValhollGift2 : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Bg;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Title;
        private GameObject Rect_Reward; // 奖励选项父节点
        private Image Image_Item1;
        private TextMeshProUGUI Text_Item1;
        // 折扣
        private TextMeshProUGUI Text_HotValue;
        // 库存
        private TextMeshProUGUI Text_Stock;
        // 购买
        private GameButton GameButton_Confirm;
        // 购买文字
        private TextMeshProUGUI Text_Confirm;
        // 优惠券购买
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        //数据
        // 配置表数据
        private ConfSell m_ConfSell;
        // 服务器数据
        private DGiftInfo m_DGiftInfo;
        // 支付部分
        private ShopGemsItem m_ShopGemsItem;
        // 背景人物位置
        private Transform m_HeroBodyPos;
        // 人物
        private HeroDisplayHandlePool m_HeroDisplayHandlePool;
        // 奖励物品列表
        private List<AwardItemScript1> m_AwardItemList;
        // 剩余库存
        int m_Instock = 0;

        /// <summary>
        /// Sets up the scale-back open effect and caches child references once; InitData is empty.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // 缩放
            Effect = new ScaleBackEffect();

            // AddListener and UpdateView dereference the components found here, so this lookup
            // must finish before the window opens.
            Init();

            InitData();
        }

        protected override void OnData()
        {
            base.OnData();

            // Gift data is re-read from GiftModel each time the window receives data, not only
            // once in OnInit.
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Every subscription added here has a matching removal in OnClose, so repeated
            // open/close cycles do not stack handlers.
            AddListener();

            // 界面刷新
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Listeners come off before the queue check and Dispose, so no timer tick or push
            // reaches a disposed window.
            RemoveListener();

            // 判断是否有新弹窗 播放功能动画
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            Dispose();
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Bg = FindChildComponent<Image>("Image1");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Rect_Reward = FindChild("Rect_Reward");
            Image_Item1 = FindChildComponent<Image>("Rect_Reward/Item1/Image");
            Text_Item1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Item1/Text");
            // The figure's scale and position are set on this node from the sell configuration in
            // UpdateView.
            m_HeroBodyPos = FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");
            m_HeroDisplayHandlePool = FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");

            m_AwardItemList = new List<AwardItemScript1>();
            // Exactly three reward slots, Item1 to Item3, are cached; SetAwardItems can fill no
            // more than these.
            for (int i = 1; i <= 3; i++)
            {
                m_AwardItemList.Add(FindChildComponent<AwardItemScript1>($"Rect_Reward/Items/Item{i}"));
            }

            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            // The voucher button and its price text sit inside VoucherPayItem, whose layout is
            // rebuilt after the price text changes.
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            // 定时器
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            // 注册大红弹窗状态信息推送回调
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            // When no gift is returned, m_ConfSell and m_ShopGemsItem keep the values they already
            // had, and SetEndTime will then hide the window because m_DGiftInfo is null.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift((GiftType)msg.GiftType.HERO_GIFT);

            if (m_DGiftInfo != null)
            {
                // The configuration is keyed by the gift's sn, and its own sn keys the shop item
                // on the next line.
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);

                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }

            UpdateData();
        }

        private void UpdateData()
        {
        }

        private void UpdateView()
        {
            // Nothing is drawn without a configuration; the frame timer's SetEndTime still runs
            // and closes the window if the gift record is missing.
            if (m_ConfSell != null)
            {
                // 标题
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TextMeshPro's gradient takes top-left, top-right, bottom-left and bottom-right,
                // so nameColor1 tints the top edge and nameColor2 the bottom.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                // 折扣
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
                // 剩余库存
                if (m_DGiftInfo != null)
                {
                    // For example, limitNum 3 and buyedAmount 1 leave 2. Zero or less disables the
                    // buy buttons in UpdateVoucherView, which runs later in this method and reads
                    // this value.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }

                // 购买文字
                // 购买金额
                if (m_ShopGemsItem != null)
                {
                    // The shop item's display price is shown as given, with no formatting here.
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }

                // 人物显示
                var heroData = ConfHero.Get(m_ConfSell.bgHumanId);
                // The callback unfreezes the skeleton animation once the hero data has been
                // applied.
                m_HeroDisplayHandlePool.SetData(heroData, () =>
                {
                    m_HeroDisplayHandlePool.skeletonGraphic.freeze = false;
                });
                var rectTran = m_HeroBodyPos.GetComponent<RectTransform>();
                // Scale and anchored position both come from the sell configuration, so each gift
                // can place its figure differently.
                rectTran.localScale = new Vector3(m_ConfSell.bgHumanScaleX, m_ConfSell.bgHumanScaleY, m_ConfSell.bgHumanScaleY);
                rectTran.anchoredPosition = new Vector2(m_ConfSell.bgHumanPosX, m_ConfSell.bgHumanPosY);

                // 优惠券购买视图
                UpdateVoucherView();

                // 奖励信息
                SetAwardItems();

                //  剩余时间
                SetEndTime();
            }
        }

        private void UpdateVoucherView()
        {
            // 优惠券开关
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                // With the voucher feature switched off, only the real-money button shows, enabled
                // only while stock remains.
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // 优惠券货币足够支付
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    // The player holds enough voucher currency, so the voucher button replaces the
                    // real-money button.
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);

                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // When sold out, the price text becomes the sold-out label.
                    Text_VoucherPrice.text = (m_Instock > 0) ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                    // The label width may have changed, so the voucher layout is rebuilt at once.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    // The real-money button is disabled here when sold out; on the path below it
                    // keeps whatever state it last had.
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                // With no shop item the real-money button is shown and the voucher button hidden.
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
        }

        // 定时器刷新
        private void OnUpdate()
        {
            // Runs the countdown only on every tenth frame; at 60 fps that is about six refreshes
            // a second.
            if (Time.frameCount % 10 != 0) return;

            SetEndTime();
        }

        private void SetAwardItems()
        {
            // The reward area is hidden while it is filled and shown again only when drop info
            // exists; with no drop info it stays hidden.
            Rect_Reward.SetActive(false);

            // 奖励展示
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);

            if (dDropInfo != null)
            {
                // The first item description is a format string that receives the diamond amount.
                Text_Item1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dDropInfo.diamond);

                if (dDropInfo.bonus.Count > 0)
                {
                    int count = dDropInfo.bonus.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var bonusData = dDropInfo.bonus[i];

                        // Bonus entries beyond the three cached slots are dropped, and slots past
                        // the bonus count keep whatever they showed before.
                        if (m_AwardItemList.Count > i)
                        {
                            m_AwardItemList[i].SetData(bonusData.type, bonusData.amountType, bonusData.amount, 0, 0.9f, 1);
                        }
                    }
                }

                Rect_Reward.SetActive(true);
            }
        }

        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // 截止时间
                var time = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

                // Seconds left is dispearTime converted from milliseconds minus the current
                // timestamp. For example, 125000 ms against timestamp 65 gives 60; exactly 0 still
                // shows, and only a negative value closes the window.
                if (time >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(time);
                }
                // 已超时
                else
                {
                    HideWindow();
                }
            }
            // 礼包已经不存在
            else
            {
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // A data-collection event is reported before hiding, but only once the configuration
            // has loaded; it uses different flag positions from the one sent on purchase.
            if (m_ConfSell != null)
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);

            WindowManager.HideWindow(Id);
        }

        private void OnCloseClick()
        {
            // The close button takes the same path as an expired countdown, so the same event is
            // reported.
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
                // 编辑器下直接发放
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd gmCmd = new CSGmCmd
                    {
                        operateType = 25,
                    };
                    gmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gmCmd, false);
                }

                // 请求充值订单
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                // 礼包购买打点
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                // 埋点
                if (confSell != null)
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        // 优惠券购买
        private void OnClickVoucherPay()
        {
            // Opens the voucher payment window for the same shop item and names this window as the
            // one to return to.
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

        // 礼包状态推送
        private void OnUpdateGift()
        {
            // The push only refreshes data and view; listeners stay as they were registered in
            // OnOpen.
            OpenData();

            UpdateView();
        }
    }
}
