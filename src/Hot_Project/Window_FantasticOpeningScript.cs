/*
 * Shows a hero gift pack identified by a ConfSell id passed in Param. OnData loads the ConfSell
 * row and sets the static art: description, discount text, frame, background, title gradient and
 * the hero display with its placement. OnOpen reads the server gift info for stock and countdown,
 * then sets the price, the buy-or-voucher button and up to three reward slots, and subscribes a
 * per-frame countdown refresh. A missing or expired gift closes the window through
 * WindowMemoryManager with WindowID_DiscountGift. Buttons are wired once in OnInit, Hide drops the
 * frame hook, and OnClose logs a show event, checks the message queue and disposes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 限制英雄礼包
    /// </summary>
    public class Window_FantasticOpeningScript : UIWindow
    {
        /// <summary>
        /// Carries the ConfSell id, which also keys the GiftModel gift and drop lookups.
        /// </summary>
        public struct Param
        {
            public int giftId;  // 配置表礼包id
        };
        /// <summary>
        /// Kept so OnOpen and SetAward can reuse giftId after OnData.
        /// </summary>
        private Param mParam;
        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;

        private UnityEngine.UI.Image mKuangBg;
        private UnityEngine.UI.Image mBg;
        private UnityEngine.UI.Image mDiamond;
        private TMPro.TextMeshProUGUI mDiamondText;
        private TMPro.TextMeshProUGUI mTitle;
        private TMPro.TextMeshProUGUI mPercent;

        private TMPro.TextMeshProUGUI mCd;
        private TMPro.TextMeshProUGUI mStock;
        private TMPro.TextMeshProUGUI mPrice;
        private TMPro.TextMeshProUGUI mRewardDesc;

        private UnityEngine.Transform HeroBodyPos;

        //兑换按钮
        private GameButton GameButton_VoucherBuy;
        //兑换价格
        private TMPro.TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private HeroDisplayHandlePool heroDisplayHandlePool;

        private ConfSell confSell;
        private msg.DGiftInfo giftInfo;
        /// <summary>
        /// Fixed reward slots Item1 to Item3 found in InitUIWidget.
        /// </summary>
        private List<AwardItemScript1> awardItemList;
        /// <summary>
        /// Stays 0 when no gift info is found, which leaves both purchase buttons disabled.
        /// </summary>
        private int m_Instock = 0;


        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();

            InitUIWidget();
            //初始化 按钮监听
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnData()
        {
            base.OnData();
            // Data must be a boxed Param; unboxing null or any other type throws.
            mParam = (Param)this.Data;

            confSell = ConfSell.Get(mParam.giftId);
            if (confSell != null)
            {
                //刷新UI
                UpdateUIWidget(confSell);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            //显示界面更新数据
            giftInfo = Singleton<GiftModel>.Instance.GetGift(mParam.giftId);
            if (giftInfo != null)
            {
                // Remaining stock, e.g. limitNum 1 with 0 bought gives 1.
                m_Instock = this.confSell.limitNum - giftInfo.buyedAmount;
                this.mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            }

            // Runs immediately so the countdown is shown without waiting for the frame hook, and
            // closes at once if the gift is missing or expired.
            UpdateTxt();

            //价格
            SetPriceText();

            //兑换
            UpdateVoucherView();

            //道具
            SetAward();

            // Removed again in Hide.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }


        private void InitUIWidget()
        {
            mStock = base.FindChildComponent<TMPro.TextMeshProUGUI>("stock_text");
            mBg = base.FindChildComponent<UnityEngine.UI.Image>("bg1");
            mKuangBg = base.FindChildComponent<UnityEngine.UI.Image>("BgKuangImage");
            mCd = base.FindChildComponent<TMPro.TextMeshProUGUI>("time_bg/time_cd");

            GameButton_Buy = base.FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close");
            mTitle = base.FindChildComponent<TMPro.TextMeshProUGUI>("title");
            mDiamond = base.FindChildComponent<UnityEngine.UI.Image>("diamond");
            mDiamondText = base.FindChildComponent<TMPro.TextMeshProUGUI>("diamond/text");
            mPercent = base.FindChildComponent<TMPro.TextMeshProUGUI>("hot_sale/Text");
            mRewardDesc = base.FindChildComponent<TMPro.TextMeshProUGUI>("Reward_Desc");

            mPrice = base.FindChildComponent<TMPro.TextMeshProUGUI>("GameButton_Ok/price");
            HeroBodyPos = base.FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");

            heroDisplayHandlePool = base.FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");

            GameButton_VoucherBuy = base.FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = base.FindChildComponent<TMPro.TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = base.FindChildComponent<UILayoutResize>("VoucherPayItem");

            awardItemList = new List<AwardItemScript1>();
            // Looks up Rect_Reward/Item1 through Item3, so the list has three entries.
            for (int i = 1; i <= 3; i++)
                awardItemList.Add(base.FindChildComponent<AwardItemScript1>(string.Format("Rect_Reward/Item{0}", i)));
        }


        private void UpdateUIWidget(ConfSell sell)
        {
            //description:英雄设置x%
            mRewardDesc.text = LanguageManager.Instance.GetLanguageText(sell.desc);
            // discountDesc is a localized format filled with the discount value.
            mPercent.text = LanguageManager.Instance.GetLanguageText(sell.discountDesc, sell.discount);
            //kuang 边框
            mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.GIFT_FRAME, sell.bgImageFrame);
            //background
            mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.GIFT_BIGBACK, sell.bgImage);
            // itemImage must have at least one entry.
            mDiamond.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.WINDOW, sell.itemImage[0]);

            //title
            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            mTitle.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
            mStock.color = UIColor.red2;

            //英雄
            ConfHero confHero = ConfHero.Get(sell.bgHumanId);
            // The callback passed to SetData sets freeze to false on the hero's skeleton graphic.
            this.heroDisplayHandlePool.SetData(confHero, () =>
            {
                this.heroDisplayHandlePool.skeletonGraphic.freeze = false;
            });
            RectTransform rect = HeroBodyPos.GetComponent<RectTransform>();
            // The Z scale reuses bgHumanScaleY.
            rect.localScale = new Vector3(sell.bgHumanScaleX, sell.bgHumanScaleY, sell.bgHumanScaleY);
            rect.anchoredPosition = new Vector2(sell.bgHumanPosX, sell.bgHumanPosY);
        }


        private void OnUpdate()
        {
            // Countdown refresh runs every 30th frame, twice a second at 60 fps.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            UpdateTxt();
        }


        private void UpdateTxt()
        {
            if (giftInfo != null)
            {
                // Milliseconds are scaled to seconds in floating point and then truncated; e.g.
                // dispearTime 125500 at timestamp 100 gives 25.5, stored as 25.
                int leftEndSeconds = (int)(giftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (leftEndSeconds >= 0)
                {
                    mCd.text = TimeHelper.ToTimeText4(leftEndSeconds);
                    return;
                }
                // Closes by the DiscountGift window id, not by this.Id.
                CloseUI();
            }
            else
            {
                CloseUI();
            }
        }


        /// <summary>
        /// 更新兑换按扭
        /// </summary>
        private void UpdateVoucherView()
        {
            // Same button rules as the elemental gift: voucher switch off means the buy button
            // only, enabled when stock is above 0.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Buy.gameObject.SetActive(true);
                this.GameButton_Buy.SetButtonEnable(m_Instock > 0 ? true : false);
                return;
            }

            // The shop item is looked up again here instead of being cached.
            var gemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.confSell.sn);
            if (gemsItem != null)
            {
                // The voucher button replaces the buy button only when the player can pay the
                // voucherPrice; when sold out, it shows the sold-out text and is disabled.
                if (PlayerModel.Instance.IsUseVoucherPay(gemsItem.voucherPrice))
                {
                    this.GameButton_Buy.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0 ? true : false);
                    this.Text_VoucherPrice.text = m_Instock > 0 ? gemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_Buy.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.gameObject.SetActive(false);
                    this.GameButton_Buy.SetButtonEnable(m_Instock > 0 ? true : false);
                }
            }
            else
            {
                this.GameButton_Buy.gameObject.SetActive(true);
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Buy.SetButtonEnable(m_Instock > 0 ? true : false);
            }
        }


        /// <summary>
        /// //价格
        /// </summary>
        private void SetPriceText()
        {
            var gemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.confSell.sn);
            if (gemsItem != null)
            {
                // The price text is left unchanged when the pack has no shop item.
                this.mPrice.text = gemsItem.uiPrice;
            }
        }


        /// <summary>
        /// 道具
        /// </summary>
        private void SetAward()
        {
            msg.DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
            if (dDropInfo != null && confSell != null)
            {
                // itemDesc[0] is a localized format string filled with the diamond count.
                mDiamondText.text = string.Format(LanguageManager.Instance.GetLanguageText(confSell.itemDesc[0]), dDropInfo.diamond);
                int i;
                int count = dDropInfo.bonus.Count;
                for (i = 0; i < count; i++)
                {
                    msg.DBonus dBonus = dDropInfo.bonus[i];
                    // Bonuses beyond the three slots are ignored; with fewer bonuses, the
                    // remaining slots keep whatever they showed before.
                    if (awardItemList.Count > i)
                        awardItemList[i].SetData(dBonus.type, dBonus.amountType, dBonus.amount);
                }
            }
        }

        public override void Hide()
        {
            // Removes the per-frame hook added in OnOpen.
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_DiscountGift);
        }

        private void PayEvent()
        {
            var gemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (gemsItem != null)
            {
                // Editor only: sends a GM shop-refresh command with the sn before the recharge
                // order.
                if ((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor))
                {
                    HotMsg.CSGmCmd cmd = new HotMsg.CSGmCmd
                    {
                        operateType = (int)GMOperateType.SGM_SHOP_REFRESH
                    };
                    // 这里用于GM充值
                    cmd.@params.Add(gemsItem.sn.ToString());
                    HotNet.Send(cmd);
                }

                // The order and the three data-collection calls run only when the shop item
                // exists.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(gemsItem.sn);

                //支付数据收集 // 50101商城充值数据收集
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, gemsItem.productId);
                //数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(gemsItem.sn);
                //数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }


        //点击
        private void OnClickVoucherPay()
        {
            var gemShopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (gemShopItem != null)
            {
                // Opens the voucher window with this window's id and data as BackWindowType and
                // WindowData.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = gemShopItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = this.Data,

                }, null, -1, AlignType.Default);
            }
        }


        protected override void OnClose()
        {
            base.OnClose();

            // Records a show-collection event for the pack on close.
            if (confSell != null)
            {
                //数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }

            // Lets the message queue continue for this window id before disposing.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);
            this.Dispose();
        }
    }
}
