/*
 * Shows a hero-training gift pack with fixed hero and prop slots, a remaining-stock line, a
 * countdown, and a regular or voucher purchase button. OnInit finds the widgets, adds a
 * TrainGiftHeroItem to each of ten hero slots and a TrainGiftPropItem to each of four prop slots,
 * and wires the buttons. OnData casts Data to Param, loads the ConfSell row, styles the window and
 * fills the slots from the gift's drop bonuses. OnOpen computes stock from the config limit and
 * the live purchase count, which enables or disables whichever buy button is shown. Hide removes
 * the countdown handler OnOpen added, and the window closes itself when the gift expires or is
 * missing.
 */
using System.Collections.Generic;
using msg;
using SuperScrollView;
using TMPro;
using HotMsg;
using UnityEngine;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_HeroGift : UIWindow
    {
        private Window_HeroGift.Param mParam;

        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;
        private Image mKuangBg;
        private Image mBg;
        
        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI mTitle2;
        
        private TextMeshProUGUI mCd;
        private TextMeshProUGUI mStock;
        private TextMeshProUGUI mPrice;
        
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private ConfSell confSell;
        /// <summary>
        /// Live gift state read by UpdateTxt and by the stock calculation; when it is null the
        /// window closes.
        /// </summary>
        private DGiftInfo giftInfo;
        
        /// <summary>
        /// Ten hero slots and four prop slots, filled in order from the drop bonuses.
        /// </summary>
        private List<TrainGiftHeroItem> heroList;
        private List<TrainGiftPropItem> propList;
        /// <summary>
        /// Remaining purchases, limitNum minus buyedAmount. When the gift or config is missing it
        /// keeps its previous value (0 before the first open), and 0 disables the buy buttons.
        /// </summary>
        private int m_Instock;
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            
            mStock = FindChildComponent<TextMeshProUGUI>("RewardBg/Stock_text");
            
            mBg = FindChildComponent<Image>("Bg");
            mKuangBg = FindChildComponent<Image>("BgKuangImage");
            
            mCd = FindChildComponent<TextMeshProUGUI>("Time_bg/time_cd");
            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            mTitle = FindChildComponent<TextMeshProUGUI>("Text_Title");
            mTitle2 = FindChildComponent<TextMeshProUGUI>("Text_Title/Image/Text_Title2");
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
            
            heroList = new List<TrainGiftHeroItem>();
            string itemPath;
            int i;
            // Slot objects carry a 1-based suffix, HeroItem1 to HeroItem10; each gets its
            // component added and initialized once here.
            for (i = 1; i <= 10; i++)
            {
                itemPath = "RewardBg/LayoutHeroList/HeroItem" + i;
                TrainGiftHeroItem heroItem = FindChild(itemPath).AddComponent<TrainGiftHeroItem>();
                heroItem.Init();
                heroList.Add(heroItem);
            }
            
            propList = new List<TrainGiftPropItem>();
            // Prop slots follow the same naming, PropItem1 to PropItem4.
            for (i = 1; i <= 4; i++)
            {
                itemPath = "RewardBg/LayoutItemList/PropItem" + i;
                TrainGiftPropItem propItem = FindChild(itemPath).AddComponent<TrainGiftPropItem>();
                propItem.Init();
                propList.Add(propItem);
            }
            
            // Buttons are wired after all widgets are found, once per instance.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnData()
        {
            base.OnData();
            // Data must hold a Window_HeroGift.Param. mParam is assigned before UpdateUIWidget
            // runs, because that method reads mParam.giftId to get the drop info.
            mParam = (Window_HeroGift.Param)Data;

            confSell = ConfSell.Get(mParam.giftId);
            if (confSell != null)
            {
                UpdateUIWidget(confSell);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            giftInfo = GiftModel.Instance.GetGift(mParam.giftId);
            if (giftInfo != null && confSell != null)
            {
                // Example: limitNum 3 with 1 bought leaves 2; with 3 bought the result is 0 and
                // the buy buttons are disabled.
                m_Instock = confSell.limitNum - giftInfo.buyedAmount;
                mStock.text =
                    LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001",
                        m_Instock);
            }
            // The first UpdateTxt may close the window right away if the gift has already expired.
            UpdateTxt();
            SetPriceText();
            
            UpdateVoucherView();

            // From here OnUpdate runs every frame until Hide unsubscribes it.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        /// <summary>
        /// Styles the window from the config row and fills the slots. Type-2 bonuses go to prop
        /// slots and type-3 bonuses to hero slots, in drop order. Other types are skipped, and once
        /// a slot list is full, further bonuses of that type are dropped; for example, a fifth
        /// type-2 bonus finds no prop slot.
        /// </summary>
        private void UpdateUIWidget(ConfSell sell)
        {
            // Background and frame sprites are looked up under two different icon types.
            mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite((IconType)34, sell.bgImage);
            mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite((IconType)30, sell.bgImageFrame);
            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            mTitle2.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // The main title gets a single-color gradient and the nameColor3 outline; the second
            // title gets nameColor2 with its outline width set to zero.
            mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
            mTitle2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle2.outlineWidth = 0;
            // Stock text is always set to red.
            mStock.color = UIColor.red2;
            
            DDropInfo dropInfo = GiftModel.Instance.GetGiftDrop(mParam.giftId);
            if (dropInfo != null)
            {
                int propIndex = 0;
                int heroIndex = 0;
                DBonus bonus;
                int count = dropInfo.bonus.Count;
                for (int i = 0; i < count; i++)
                {
                    bonus = dropInfo.bonus[i];
                    if (bonus.type == 2)
                    {
                        if (propList.Count > propIndex)
                        {
                            propList[propIndex].SetData(bonus.amountType, bonus.amount);
                            propIndex++;
                        }
                    }
                    else if (bonus.type == 3)
                    {
                        if (heroList.Count > heroIndex)
                        {
                            heroList[heroIndex].SetData(bonus.amountType, bonus.amount);
                            heroIndex++;
                        }
                    }
                }
            }
        }
        
        private void OnUpdate()
        {
            // Refreshes the countdown on every 30th frame only.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }

            UpdateTxt();
        }
        
        /// <summary>
        /// Chooses between the regular and voucher buttons as the ascended gift window does, but
        /// each shown button is enabled only while stock remains. A sold-out voucher button shows
        /// localized sold-out text in place of the price. A null confSell counts as having no shop
        /// item.
        /// </summary>
        private void UpdateVoucherView() {
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
                return;
            }

            var  shopGemsItem  = confSell != null ? ShopModel.Instance.GetShopGemsItem(confSell.sn) : null;
            if (shopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                {
                    GameButton_Buy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                    return;
                }
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
            }
        }
        
        /// <summary>
        /// Seconds left are dispearTime scaled by 0.001 minus the current timestamp, truncated
        /// toward zero; a negative result or a missing gift closes the window.
        /// </summary>
        private void UpdateTxt()
        {
            if (giftInfo != null)
            {
                int cd = (int)(giftInfo.dispearTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
                if (cd >= 0)
                {
                    mCd.text = TimeHelper.ToTimeText4(cd);
                }
                else
                {
                    CloseUI();
                }
            }
            else
            {
                CloseUI();
            }
        }
        
        /// <summary>
        /// Guards against a null confSell; without a shop item, the price text keeps its current
        /// value.
        /// </summary>
        private void SetPriceText()
        {
            ShopGemsItem goods = confSell != null ? ShopModel.Instance.GetShopGemsItem(confSell.sn) : null;
            if (goods != null)
            {
                mPrice.text = goods.uiPrice;
            }
        }

        /// <summary>
        /// Removes the countdown handler added in OnOpen, so OnUpdate stops while the window is
        /// hidden.
        /// </summary>
        public override void Hide()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }
        
        /// <summary>
        /// Hides by the fixed train-gift window ID rather than by this instance's Id.
        /// </summary>
        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_GiftHeroTrain);
        }

        /// <summary>
        /// Sends a recharge order for the shop item and records purchase analytics. In the Windows
        /// or macOS editor it also first sends a CSGmCmd with operateType 25 carrying the item's
        /// sn.
        /// </summary>
        private void PayEvent()
        {
            ShopGemsItem goods = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if (goods != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd cmd = new CSGmCmd();
                    cmd.operateType = 25;
                    cmd.@params.Add(goods.sn.ToString());
                    HotNet.Send(cmd, false);
                }

                ShopNetManager.Instance.RequestRechargeOrder(goods.sn);
                DataCollectionManager.Instance.EnterPayDataCollection(50101, goods.productId, "");
                DataCollectionManager.Instance.SpecialSellBuyCollection(goods.sn);
                DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }
        
        /// <summary>
        /// Opens the voucher payment window with the shop item, passing this window's Id and Data
        /// as the back-window fields.
        /// </summary>
        private void OnClickVoucherPay() {
            var shopGemsItem  = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if(shopGemsItem != null) {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay
                    , new Window_VoucherPayScript.Param() {
                        ShopGemsItem = shopGemsItem,
                        NotEnoughTip = null,
                        BackWindowType = Id,
                        WindowData = Data
                    });
            }
        }

        /// <summary>
        /// Records the close-time show event when a config row exists, asks the message queue to
        /// proceed for this window's Id, then disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            if (confSell != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            Dispose();
        }
        
        /// <summary>
        /// Opening data; giftId keys the config row, the live gift and the drop info.
        /// </summary>
        public struct Param
        {
            public int giftId;
        }
    }
}
