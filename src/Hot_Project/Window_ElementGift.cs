/*
 * Shows one time-limited gift pack picked by GiftType. OnData resolves the gift type from the
 * window data, defaulting to Elemental. OpenData then fetches the server gift info, its ConfSell
 * row and the matching shop gems item into fields. UpdateView renders colours, title, stock,
 * price, purchase buttons, reward items and the countdown from those three fields. While the
 * window is open, a per-frame hook refreshes the countdown and hides the window once the gift has
 * expired or is missing, and a gift-update notification re-renders the view. Purchase goes through
 * a gem-paid request, a recharge order or the voucher-pay window, and OnClose removes everything
 * OnOpen subscribed before disposing.
 */
using System;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using RectTransform = UnityEngine.RectTransform;
using Object = UnityEngine.Object;

namespace Hot_Project
{
    /// <summary>
    /// /Window_ElementGift
    /// </summary>
    public class Window_ElementGift : UIWindow
    {
        //顶部关闭按钮
        private GameButton GameButton_Close;

        #region 界面

        //顶部背景
        private UnityEngine.UI.Image Image_Bg;
        //图标背景
        private UnityEngine.UI.Image Image_Reward_Bg;
        //时间
        private TMPro.TextMeshProUGUI Text_Time;

        //头饰背景
        private UnityEngine.UI.Image Image_Frame;
        //头饰
        private UnityEngine.UI.Image Image_Icon;
        //礼包名字
        private TMPro.TextMeshProUGUI Text_Title;
        //库存
        private TMPro.TextMeshProUGUI Text_Stock;
        //道具模版
        private GameObject Rect_Item;
        //道具列表容器
        private GameObject Rect_Content;
        //图标特效容器
        private GameObject Rect_Effect;

        //购买按钮
        private GameButton GameButton_Confirm;
        //购买文本
        private TMPro.TextMeshProUGUI Text_Confirm;
        //砖石
        private UnityEngine.UI.Image imgDiamond;

        //兑换按钮
        private GameButton GameButton_VoucherBuy;
        //兑换价格
        private TMPro.TextMeshProUGUI Text_VoucherPrice;

        /// <summary>
        /// Layout helper on the voucher container; UpdateVoucherView forces a rebuild on it after
        /// changing the voucher price text so the layout picks up the new text.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;

        #endregion

        #region 数据

        //礼包数据
        private ConfSell m_ConfSell;
        //通用礼包数据
        private msg.DGiftInfo m_DGiftInfo;
        //充值礼包数据
        private ShopGemsItem m_ShopGemsItem;

        //库存数量
        private int m_Instock = 0;
        //限时礼包类型
        private GiftType _giftType;

        #endregion

        //充值礼包资料
        private ConfRechargePackage confRecharge;

        protected override void OnInit()
        {
            base.OnInit();

            // Open/close animation used by the window base for this window.
            this.Effect = new ScaleBackEffect();

            // Init resolves the child widgets once; OnOpen and OnClose rely on the buttons it
            // found.
            Init();
        }

        protected override void OnData()
        {
            base.OnData();
            // Opening without data shows the elemental gift.
            if (this.Data == null)
            {
                this.Data = GiftType.Elemental;
            }

            // Data must hold a GiftType value; unboxing any other type throws
            // InvalidCastException.
            _giftType = (GiftType)this.Data;
            // Fills m_DGiftInfo, m_ConfSell and m_ShopGemsItem, which every later render and
            // purchase step reads.
            OpenData();

        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Subscriptions added here are removed one-for-one in OnClose; a handler left on
            // RunTimer would keep calling into the disposed window.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            // UpdateView reuses the gift info fetched in OpenData rather than calling OpenData
            // again.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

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

            // Lets the message queue continue for this window id before the window is disposed.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);
            this.Dispose();
        }

        #region 初始化

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Child paths must match the prefab hierarchy relative to the window root.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");

            Text_Time = FindChildComponent<TMPro.TextMeshProUGUI>("Time/Item/Text");

            Image_Bg = FindChildComponent<UnityEngine.UI.Image>("Image1");
            Image_Frame = FindChildComponent<UnityEngine.UI.Image>("Image2");

            Image_Reward_Bg = FindChildComponent<UnityEngine.UI.Image>("Image5");
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("ElementIcon");
            Text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Title");
            Text_Stock = FindChildComponent<TMPro.TextMeshProUGUI>("StockText");

            Rect_Item = FindChild("Rect_Reward/Scroll View/Item");
            Rect_Content = FindChild("Rect_Reward/Scroll View/Viewport/Content");
            Rect_Effect = FindChild("Rect_Effect");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TMPro.TextMeshProUGUI>("GameButton_Confirm/LayoutGroup/Text_Buy");
            imgDiamond = FindChildComponent<UnityEngine.UI.Image>("GameButton_Confirm/LayoutGroup/Image_Tok");

            GameButton_VoucherBuy = base.FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = base.FindChildComponent<TMPro.TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = base.FindChildComponent<UILayoutResize>("VoucherPayItem");
        }


        /// <summary>
        /// 打开界面刷新数据
        /// </summary>
        private void OpenData()
        {
            // When no gift is found, the ConfSell row and shop item are not assigned here, so
            // UpdateView renders nothing and the next SetEndTime from OnUpdate hides the window.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(_giftType);
            if (m_DGiftInfo != null)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                // The shop item is looked up by the ConfSell sn; it is null when the pack is not
                // in the shop, which leaves the confirm price unset and rules out the voucher
                // path.
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }
        #endregion

        #region 每帧

        private void OnUpdate()
        {
            // Throttles the countdown so it only runs on frames 10, 20, 30 and so on; at 60 fps
            // that is six updates a second.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetEndTime();
        }
        #endregion

        #region 界面更新
        //更新界面
        private void UpdateView()
        {
            // Without a ConfSell row the whole view, including rewards and the countdown, is left
            // as it was.
            if (m_ConfSell != null)
            {
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_Reward_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.rewardTitleColor);

                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.GIFT_FRAME, m_ConfSell.bgImageFrame);

                // The icon and its effect are shown only when rewardTitleBg is non-empty; the
                // sprite is still assigned either way.
                Image_Icon.gameObject.SetActive(!string.IsNullOrEmpty(m_ConfSell.rewardTitleBg));
                Rect_Effect.gameObject.SetActive(!string.IsNullOrEmpty(m_ConfSell.rewardTitleBg));
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.GIFT_D, m_ConfSell.rewardTitleBg);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // VertexGradient corners are topLeft, topRight, bottomLeft, bottomRight, so
                // nameColor1 colours the top of the title and nameColor2 the bottom.
                Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                if (m_DGiftInfo != null)
                {
                    // Remaining stock, e.g. limitNum 3 with 1 bought gives 2; a result of 0 or
                    // less disables buying in UpdateVoucherView. Without gift info, m_Instock
                    // keeps its earlier value, 0 on first use.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }

                //充值礼包
                confRecharge = ConfRechargePackage.Get(m_ConfSell.sn);
                if (confRecharge != null)
                {
                    // sellType 2 shows the diamond icon with showPrice; any other sellType hides
                    // it and uses uiPrice. Without a ConfRechargePackage row the confirm text is
                    // left untouched.
                    bool show = confRecharge.sellType == 2 ? true : false;
                    if (imgDiamond)
                    {
                        imgDiamond.gameObject.SetActive(show);
                    }

                    if (m_ShopGemsItem != null)
                    {
                        Text_Confirm.text = show ? m_ShopGemsItem.showPrice : m_ShopGemsItem.uiPrice;
                    }
                }
                // Must follow the stock calculation above, because the button state depends on
                // m_Instock.
                UpdateVoucherView();
                // Rebuilds the reward list on every UpdateView, including each gift-update
                // notification.
                SetAwardItems();
                SetEndTime();
            }
        }


        /// <summary>
        /// 更新兑换按扭
        /// </summary>
        private void UpdateVoucherView()
        {
            // With vouchers switched off, only the confirm button is shown, enabled when stock is
            // above 0.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_Confirm.SetButtonEnable(m_Instock > 0 ? true : false);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // The voucher button replaces the confirm button only when the player can pay this
                // voucherPrice; when sold out, its text becomes the sold-out string and it is
                // disabled.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    this.GameButton_Confirm.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0 ? true : false);
                    this.Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Rebuilt after the price text changes so the layout matches the new text.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_Confirm.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.gameObject.SetActive(false);
                    this.GameButton_Confirm.SetButtonEnable(m_Instock > 0 ? true : false);
                }
            }
            else
            {
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.SetButtonEnable(m_Instock > 0 ? true : false);
            }
        }

        /// <summary>
        /// 设置道具奖励
        /// </summary>
        private void SetAwardItems()
        {
            // The template stays hidden. The content is hidden while it is cleared and refilled,
            // and clearing first keeps repeated UpdateView calls from stacking duplicate items.
            Rect_Item.SetActive(false);

            Rect_Content.SetActive(false);
            UnityUtil.ClearChildren(Rect_Content.transform);

            msg.DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)
            {
                float scale = 1f;

                if (dDropInfo.diamond > 0)
                {
                    // Diamonds use currency id 1, scale 0.8 and the BG style; the other resources
                    // below use scale 1 and NORMAL, and each resource is added only when its
                    // amount is above 0.
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, 1, dDropInfo.diamond, 0.8f, (int)AwardItemScript.ShowType.BG);
                }

                if (dDropInfo.food > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale, (int)AwardItemScript.ShowType.NORMAL);
                }

                if (dDropInfo.iron > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale, (int)AwardItemScript.ShowType.NORMAL);
                }

                if (dDropInfo.farmer > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale, (int)AwardItemScript.ShowType.NORMAL);
                }

                if (dDropInfo.exp > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.EXP, dDropInfo.exp, scale, (int)AwardItemScript.ShowType.NORMAL);
                }

                for (int i = 0; i < dDropInfo.bonus.Count; i++)
                {
                    msg.DBonus dBonus = dDropInfo.bonus[i];
                    // Bonus items use NORMAL style for the Elemental gift type and BG for every
                    // other type, always at scale 0.8.
                    int showType = (int)_giftType == (int)GiftType.Elemental ? (int)AwardItemScript.ShowType.NORMAL : (int)AwardItemScript.ShowType.BG;

                    CreateAwardItem(dBonus.type, dBonus.amountType,dBonus.amount, 0.8f, showType);
                }
            }

            Rect_Content.SetActive(true);
        }


        /// <summary>
        /// 创建道具
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        /// <param name="scale"></param>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, int showType = 1)
        {
            // Each entry is added under Rect_Content from the Rect_Item template, so the template
            // must carry AwardItemScript1.
            var go = UGUIHelper.AddChild(Rect_Content, Rect_Item);
            go.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, showType, false);
        }
        #endregion


        #region 通用功能
        //设置剩余时间
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is in milliseconds and CurrentTimestamp in seconds; e.g. dispearTime
                // 125000 at timestamp 100 leaves 25 seconds.
                int leftEndSeconds = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // Exactly 0 seconds still shows; only a negative remainder hides the window.
                if (leftEndSeconds >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(leftEndSeconds);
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
        /// 关闭界面
        /// </summary>
        private void HideWindow()
        {
            // Records a show-collection event for this pack before hiding, whether the close came
            // from the button or from expiry.
            if (m_ConfSell != null)
            {
                //数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(Id);
        }


        //点击窗口关闭按钮
        private void OnCloseClick()
        {
            HideWindow();
        }

        //点击窗口购买礼包按钮
        private void OnConfirmClick()
        {
            if (m_ShopGemsItem == null)
            {
                return;
            }

            // priceId is read as the gem cost; if parsing fails, val stays 0, so the gem check
            // below passes.
            int val = 0;
            Int32.TryParse(m_ShopGemsItem.priceId, out val);

            //充值礼包
            if (confRecharge != null && confRecharge.sellType != (int)RechargeGiftType.GemPackage)
            {
                // Only non-gem-package recharge gifts are paid in gems; too few gems opens the
                // shortage prompt and skips both the request and the data collection below.
                if (PlayerModel.Instance.Gem < val)
                {
                    GemNotEnoughTip();
                    return;
                }

                // The no-recharge purchase is identified by the shop item's sn.
                msg.CSBuyNoRechargeGift request = new msg.CSBuyNoRechargeGift()
                {
                    sn = m_ShopGemsItem.sn
                };

                Functions.Net.Send(request);
            }
            else
            {
                // Gem packages, and packs without a recharge config, go through a real recharge
                // order for the shop item of this ConfSell sn.
                var gemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
                if (gemsItem != null)
                {
                    // In the Unity editor a GM shop-refresh command carrying the sn is sent first.
                    if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd cmd = new HotMsg.CSGmCmd
                        {
                            operateType = (int)GMOperateType.SGM_SHOP_REFRESH
                        };

                        cmd.@params.Add(gemsItem.sn.ToString());
                        HotNet.Send(cmd);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(gemsItem.sn);
                }
            }

            //支付数据收集 // 50101商城充值数据收集
            Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, m_ShopGemsItem.productId);
            //数据收集
            Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(m_ShopGemsItem.sn);
            //数据收集
            Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 0, 1, 0);
        }


        //点击
        private void OnClickVoucherPay()
        {
            // The voucher window gets this window's id and data as BackWindowType and WindowData.
            if (m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = this.Data,

                }, null, -1, AlignType.Default);
            }
        }

        /// <summary>
        /// 钻石不足弹窗
        /// </summary>
        private void GemNotEnoughTip()
        {
            // Confirm-cancel prompt; OK opens the gem shop, and closing that shop reopens this
            // window by id.
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow((int)this.Id);
                        }
                    });
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.CONFIRM_CANCEL,
                OKID = "insufficient_gems_panel_btn_001"

            });
        }
        #endregion
    }
}
