/*
 * Shows one gift offer and handles its purchase. OnInit caches widgets. OnData reads the gift id
 * from Param, loads its ConfSell config and styles the window from it. OnOpen relies on that
 * config: it wires buttons, computes remaining stock from the gift state, and fills in the
 * countdown, price, payment button and awards. It also subscribes a per-frame tick that refreshes
 * the countdown and closes the window once the gift has expired or is gone. Buying places a
 * recharge order directly or opens the voucher payment window; OnClose undoes the subscriptions,
 * reports the close and disposes the window.
 */
using DG.Tweening;
using msg;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hot_Project;
using TMPro;
using Spine.Unity;

namespace Hot_Project
{
    public class Window_MythologyGift : UIWindow
    {

        /// <summary>
        /// Cast from the window data in OnData. Its giftId keys the config, gift state and drop
        /// lookups.
        /// </summary>
        private Param mParam;

        //UI组件
        private GameButton GameButton_Close;

        private GameButton GameButton_Buy;

        private Image mKuangBg;

        private Image _imgAvatar;

        private Image _imgLight;
        private Image _imgLight2;

        private Image mBg;
        //title
        private Image mDiamond;

        private TextMeshProUGUI mDiamondText;

        private TextMeshProUGUI mTitle;


        //时间
        //hot
        private TextMeshProUGUI mPercent;
        //time_cd
        private TextMeshProUGUI mCd;

        //stock_text 购买次数
        private TextMeshProUGUI mStock;

        //价钱
        private TextMeshProUGUI mPrice;

        //UI组件
        //Text_desc 说明文字
        private TextMeshProUGUI mRewardDesc;

        // 代金卷购买
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private HeroDisplayHandlePool heroDisplayHandlePool;
        private ConfSell confSell;
        private DGiftInfo giftInfo;
        /// <summary>
        /// Five fixed reward slots, Item1 to Item5, filled in index order by SetAward.
        /// </summary>
        private List<AwardItemScript1> awardItemList;
        //库存
        private int m_Instock;

        protected override void OnInit()
        {
            base.OnInit();
            //效果
            base.Effect = new ScaleBackEffect();
            InitUIWidget();
        }

        protected override void OnData()
        {
            base.OnData();
            // Data is expected to hold a Param. When no config exists for the id, the static
            // styling is skipped and the widgets keep their previous look.
            mParam = (Param)base.Data;
            confSell = ConfSell.Get(mParam.giftId);
            if (confSell != null)
                UpdateUIWidget(confSell);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on each open and removed in OnClose, so each open/close pair
            // stays balanced.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            giftInfo = Singleton<GiftModel>.Instance.GetGift(mParam.giftId);
            if (giftInfo != null)
            {
                // Remaining stock is the limit minus the amount bought; e.g. limit 3 with 1 bought
                // gives 2, and 0 disables the buy buttons in UpdateVoucherView. With no gift
                // state, m_Instock keeps its earlier value and UpdateTxt closes the window.
                m_Instock = confSell.limitNum - giftInfo.buyedAmount;
                mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", confSell.limitNum - giftInfo.buyedAmount);
            }
            UpdateTxt();
            SetPriceText();
            // Runs after m_Instock is set above, because the button enable state depends on it.
            UpdateVoucherView();
            SetAward();
            // The tick runs every frame until OnClose removes it.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        private void InitUIWidget()
        {
            mStock = FindChildComponent<TextMeshProUGUI>("stock_text");
            mBg = FindChildComponent<Image>("bg1");
            mKuangBg = FindChildComponent<Image>("BgKuangImage");

            mCd = FindChildComponent<TextMeshProUGUI>("time_bg/time_cd");

            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");

            mTitle = FindChildComponent<TextMeshProUGUI>("title");
            mDiamond = FindChildComponent<Image>("diamond");
            mDiamondText = FindChildComponent<TextMeshProUGUI>("diamond/text");
            mPercent = FindChildComponent<TextMeshProUGUI>("hot_sale/Text");
            mRewardDesc = FindChildComponent<TextMeshProUGUI>("Reward_Desc");
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
            heroDisplayHandlePool =
                FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");
            _imgAvatar = FindChildComponent<Image>("Img_Avatar");

            _imgLight = FindChildComponent<Image>("Rect_Effect/Image_Bg1");
            _imgLight2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2");

            awardItemList = new List<AwardItemScript1>();

            // Slot i is stored at index i-1, so slot order matches bonus order.
            for (int i = 1; i <= 5; i++)
            {
                awardItemList.Add(FindChildComponent<AwardItemScript1>(string.Format("Rect_Reward/Item{0}", i)));
            }

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>(
                "VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher =
                FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        // 支付押金劵界面更新
        private void UpdateVoucherView()
        {
            // With the voucher switch off, only the normal buy button is shown, enabled while
            // stock remains.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
                return;
            }

            var item = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (item != null)
            {
                // The voucher button replaces the normal one only when the player model accepts
                // this item's voucher price; with no shop item, the normal button is used.
                bool isUseVoucher = PlayerModel.Instance.IsUseVoucherPay(item.voucherPrice);
                if (isUseVoucher)
                {
                    GameButton_Buy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // At zero stock, the sold-out text replaces the voucher price. The layout is
                    // rebuilt after the text changes so the container fits the new text.
                    Text_VoucherPrice.text = m_Instock > 0
                        ? item.voucherPrice
                        : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Buy.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
            }
        }

        private void UpdateUIWidget(ConfSell sell)
        {
            //设置描述文字
            mRewardDesc.text =
                LanguageManager.Instance.GetLanguageText(sell.desc);
            //设置折扣力度
            mPercent.text = LanguageManager.Instance.GetLanguageText(sell.discountDesc, sell.discount);
            mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UI_Image_HomeIcon, sell.bgImageFrame);
            mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui, sell.bgImage);
            // Colours are applied only when the config string is non-empty; otherwise the prefab
            // colours stay.
            if (!string.IsNullOrEmpty(sell.bgImageColor))
                mBg.color = CommonUtil.GetColorFromHtml(sell.bgImageColor);
            if (!string.IsNullOrEmpty(sell.bgEffectColor))
                _imgLight.color = CommonUtil.GetColorFromHtml(sell.bgEffectColor);
            if (!string.IsNullOrEmpty(sell.bgEffectColor2))
                _imgLight2.color = CommonUtil.GetColorFromHtml(sell.bgEffectColor2);
            mDiamond.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Sell, sell.itemImage[0]);
            // itemImage[0] is always used for the diamond icon. A second, non-empty entry also
            // sets the avatar image.
            if (sell.itemImage.Length > 1)
            {
                if (!string.IsNullOrEmpty(sell.itemImage[1]))
                {
                    _imgAvatar.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Sell, sell.itemImage[1]);
                }
            }

            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // VertexGradient takes top-left, top-right, bottom-left, bottom-right, so nameColor1
            // colours the top edge and nameColor2 the bottom.
            mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), 
                CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
            mStock.color = UIColor.red2;
        }

        private void OnUpdate()
        {
            // Throttled to every 30th frame, e.g. about twice a second at 60 fps.
            if (Time.frameCount % 30 != 0)
                return;
            UpdateTxt();
        }

        private void UpdateTxt()
        {
            if (giftInfo != null)
            {
                // dispearTime is in milliseconds, so it is scaled to seconds before the current
                // timestamp is subtracted; e.g. 125,000 ms at timestamp 65 gives 60 seconds. A
                // negative result or a missing gift closes the window.
                int time = (int)(giftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (time >= 0)
                {
                    mCd.text = TimeHelper.ToTimeText4(time);
                    return;
                }
                CloseUI();
                return;
            }
            CloseUI();
        }

        private void SetPriceText()
        {
            ShopGemsItem item = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            // Without a shop item, the price text is left unchanged.
            if(item !=null)
                mPrice.text = item.uiPrice;
        }

        private void SetAward()
        {
            var giftDrop = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
            // Both the drop data and the config are needed. The diamond amount is formatted into
            // the localized itemDesc[0] string.
            if (giftDrop != null && confSell != null)
            {
                //更新钻石数量
                mDiamondText.text = string.Format(LanguageManager.Instance.GetLanguageText(confSell.itemDesc[0]),
                    giftDrop.diamond);
                var bonusCount = giftDrop.bonus.Count;
                for (int i = 0; i < bonusCount; i++)
                {
                    DBonus award = giftDrop.bonus[i];
                    // Bonuses beyond the five slots are ignored, and slots past the bonus count
                    // keep whatever they last showed.
                    if (awardItemList.Count > i)
                    {
                        awardItemList[i].SetData(award.type, award.amountType, award.amount
                            , 0, 1f, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Overridden with an empty body, so a direct Hide call does nothing here; closing goes
        /// through CloseUI and WindowMemoryManager instead.
        /// </summary>
        public override void Hide()
        {
        }

        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.Window_MythologyGift);
        }

        //购买事件
        private void PayEvent()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // In the Windows or macOS editor, a GM command carrying the product sn is sent
                // before the normal recharge order.
                if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd csGmCmd = new HotMsg.CSGmCmd();
                    csGmCmd.operateType = 25;
                    csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csGmCmd);
                }

                // The recharge order is requested by sn; the three collection calls then record
                // the pay entry, the buy and a show event for this gift.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId );
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        //押金劵支付
        private void OnClickVoucherPay()
        {
            var shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // The voucher window receives this window's Id and original Data, so it can reopen
                // this window with the same Param.
                var param = new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = shopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id, // 记得传回返回界面的ID
                    WindowData = Data, // 兼容原本界面需要的数据结构
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }
        protected override void OnClose()
        {
            base.OnClose();
            // Mirrors the listener and tick registrations made in OnOpen.
            GameButton_Close.onEnableClick.RemoveListener(CloseUI);
            GameButton_Buy.onEnableClick.RemoveListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // A show-collection event is sent with the flag set in a different position from the
            // one PayEvent sends.
            if (confSell != null)
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn,0,0,1,0,0);
            // Once this window closes, the message queue is checked using its Id, then the window
            // is disposed.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Window data passed when this window is opened; giftId selects the gift.
        /// </summary>
        public struct Param
        {
            public int giftId;
        }
    }
}
