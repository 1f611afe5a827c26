/*
 * Shows one limited gift offer in a popup: its look comes from the sell configuration, and its
 * rewards, stock and expiry come from the live gift state. OnInit finds the widgets and wires the
 * buttons. OnData reads the gift id and sets up the visuals. OnOpen uses the mParam and confSell
 * that OnData stored, so it needs OnData to have run first; it then builds the reward list, sets
 * the price, picks a buy button and subscribes a per-frame countdown. Hide removes that
 * subscription, and the countdown closes the window once the gift is gone or has expired.
 */
using HotMsg;
using Hot_Project;
using msg;
using SuperScrollView;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_Diamond4Gift : UIWindow
    {
        /// <summary>
        /// Window data from the opener; giftId is the key for both the ConfSell row and the
        /// GiftModel gift and drop lookups.
        /// </summary>
        public struct Param
        {
            public int giftId;
        }

        private Window_Diamond4Gift.Param mParam;

        private GameButton GameButton_Close;

        private GameButton GameButton_Buy;

        private Image mBg;

        private Image mDesBg;

        private Image mKuangBg;

        private TextMeshProUGUI mNameText1;

        private TextMeshProUGUI mNameText2;

        private TextMeshProUGUI mDescText;

        private Image mDescImage1;

        private Image mDescImage2;

        private TextMeshProUGUI mCd;

        private TextMeshProUGUI mStock;

        private TextMeshProUGUI mPrice;

        private LoopListView2 LoopListView;

        private GameButton GameButton_VoucherBuy;

        private TextMeshProUGUI Text_VoucherPrice;

        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Null when giftId has no config row, in which case OnData skips the visual setup.
        /// </summary>
        private ConfSell confSell;

        /// <summary>
        /// Live gift state; while it is null, UpdateTxt closes the window.
        /// </summary>
        private DGiftInfo giftInfo;

        /// <summary>
        /// Rows bound by SetItemByIndex; cleared and rebuilt on every open.
        /// </summary>
        private List<RewardData> rewardList;

        /// <summary>
        /// Purchases left, limitNum minus buyedAmount. It is only reassigned when giftInfo exists,
        /// and any value of zero or below disables the buy buttons.
        /// </summary>
        private int m_Instock;

        protected override void OnInit()
        {
            base.OnInit();
            rewardList = new List<RewardData>();
            base.Effect = new ScaleBackEffect();
            // Must run before the listeners below, because it assigns the buttons they attach to.
            InitUIWidget();
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxing cast; Data of any other type throws InvalidCastException.
            mParam = (Window_Diamond4Gift.Param)base.Data;
            confSell = ConfSell.Get(mParam.giftId);
            if (confSell != null)
            {
                UpdateUIWidget(confSell);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            int bonusCount = 0;
            giftInfo = Singleton<GiftModel>.Instance.GetGift(mParam.giftId);
            if (giftInfo != null)
            {
                // For example, limitNum 5 and buyedAmount 2 leave 3 in stock.
                m_Instock = confSell.limitNum - giftInfo.buyedAmount;
                mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            }
            // Cleared first so reopening the window does not append the same rewards again.
            rewardList.Clear();
            DDropInfo giftDrop = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
            if (giftDrop != null)
            {
                RewardData item;
                // Diamonds become the first row, as type 1 and id 1, only when positive; diamond
                // 300 gives the row (1, 1, 300).
                if (giftDrop.diamond > 0)
                {
                    item = new RewardData
                    {
                        rewardType = 1,
                        rewardId = 1,
                        rewardCount = giftDrop.diamond
                    };
                    rewardList.Add(item);
                }
                bonusCount = giftDrop.bonus.Count;
                // Each bonus follows in server order: type becomes rewardType, amountType becomes
                // rewardId and amount becomes rewardCount.
                for (int i = 0; i < bonusCount; i++)
                {
                    DBonus dBonus = giftDrop.bonus[i];
                    item = new RewardData
                    {
                        rewardType = dBonus.type,
                        rewardId = dBonus.amountType,
                        rewardCount = dBonus.amount
                    };
                    rewardList.Add(item);
                }
            }
            // Resizes the list to the rebuilt rewards, and the refresh rebinds items already on
            // screen to the new data.
            LoopListView.SetListItemCount(rewardList.Count, true);
            LoopListView.RefreshAllShownItem();
            // Called at once so the countdown shows, or the window closes, without waiting for the
            // 30-frame tick.
            UpdateTxt();
            SetPriceText();
            UpdateVoucherView();
            // Paired with the removal in Hide.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        private void InitUIWidget()
        {
            mBg = FindChildComponent<Image>("bg1");
            mDesBg = FindChildComponent<Image>("describe_bg");
            mKuangBg = FindChildComponent<Image>("BgKuangImage");
            mNameText1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            mNameText2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
            mDescText = FindChildComponent<TextMeshProUGUI>("describe_bg/desc");
            mDescImage1 = FindChildComponent<Image>("describe_bg/desc_icon1");
            mDescImage2 = FindChildComponent<Image>("describe_bg/desc_icon2");
            mCd = FindChildComponent<TextMeshProUGUI>("time_bg/time_cd");
            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            mStock = FindChildComponent<TextMeshProUGUI>("stock_text");
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
            LoopListView = FindChildComponent<LoopListView2>("Scroll View");
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
            // List items are then made on demand through SetItemByIndex.
            LoopListView.InitListView(-1, SetItemByIndex);
        }

        /// <summary>
        /// Returning null for an index outside rewardList tells the list there is no item there.
        /// Otherwise it takes an "AwardItem" item and binds that index's reward to it.
        /// </summary>
        private LoopListViewItem2 SetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= rewardList.Count)
            {
                return null;
            }
            LoopListViewItem2 loopListViewItem = listView.NewListViewItem("AwardItem");
            HeroAscendedGiftAwardItem component = loopListViewItem.GetComponent<HeroAscendedGiftAwardItem>();
            if (component != null)
            {
                component.SetData(rewardList[index]);
            }
            return loopListViewItem;
        }

        private void UpdateUIWidget(ConfSell sell)
        {
            mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Atlas_UI_1, sell.bgImage);
            mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Atlas_UI_1, sell.bgImageFrame);
            mDesBg.color = CommonUtil.GetColorFromHtml(sell.rewardTitleColor);
            // Only the first itemDesc entry is shown, in upper case.
            mDescText.text = LanguageManager.Instance.GetLanguageText(sell.itemDesc[0]).ToUpper();
            mDescImage1.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconResources_Atlas_2, sell.rewardTitleBg);
            mDescImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconResources_Atlas_2, sell.rewardTitleBg);
            mNameText1.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // All four corners get nameColor4, so the fill is solid; nameColor5 is the outline.
            mNameText1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor4), CommonUtil.GetColorFromHtml(sell.nameColor4), CommonUtil.GetColorFromHtml(sell.nameColor4), CommonUtil.GetColorFromHtml(sell.nameColor4));
            mNameText1.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor5);
            mNameText2.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // The top corners take nameColor1 and the bottom corners nameColor2, giving a vertical
            // gradient.
            mNameText2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mStock.color = UIColor.red2;
        }

        private void OnUpdate()
        {
            // Acts only every 30th frame, about twice a second at 60 fps.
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
                // dispearTime is in milliseconds and the timestamp in seconds. For example,
                // 1,000,060,000 ms × 0.001 − 1,000,000 gives 60 seconds left. The int cast
                // truncates toward zero, so −0.5 becomes 0 and is still displayed.
                int leftSeconds = (int)((double)giftInfo.dispearTime * 0.001 - (double)Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (leftSeconds >= 0)
                {
                    mCd.text = TimeHelper.ToTimeText4(leftSeconds);
                }
                else
                {
                    // Expiry hides the window.
                    CloseUI();
                }
            }
            else
            {
                CloseUI();
            }
        }

        private void SetPriceText()
        {
            // When no shop item matches, the price text keeps its previous content.
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                mPrice.text = shopGemsItem.uiPrice;
            }
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, only the regular button shows, and it is enabled only
            // while stock remains.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(value: false);
                GameButton_Buy.gameObject.SetActive(value: true);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
                return;
            }
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // The voucher button replaces the regular one when the player can pay this voucher
                // price. It shows the price, or the sold-out text once stock has run out.
                if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                {
                    GameButton_Buy.gameObject.SetActive(value: false);
                    GameButton_VoucherBuy.gameObject.SetActive(value: true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = ((m_Instock > 0) ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt"));
                    // The price text width may have changed, so the layout is rebuilt to fit it.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Buy.gameObject.SetActive(value: true);
                    GameButton_Buy.SetButtonEnable(m_Instock > 0);
                    GameButton_VoucherBuy.gameObject.SetActive(value: false);
                }
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(value: true);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
                GameButton_VoucherBuy.gameObject.SetActive(value: false);
            }
        }

        public override void Hide()
        {
            // Stops the countdown while the window is hidden.
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.Window_Diamond4Gift);
        }

        private void PayEvent()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // In the Unity editor, a GM command with operateType 25 and the item sn is sent
                // before the normal order request.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd cSGmCmd = new CSGmCmd();
                    cSGmCmd.operateType = 25;
                    cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cSGmCmd, false);
                }
                // The order request comes first; the data-collection calls after it only record
                // the purchase attempt.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        private void OnClickVoucherPay()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // Passes this window's Id and Data so the voucher window can reopen this offer
                // with the same giftId.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = shopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = base.Id,
                    WindowData = base.Data
                });
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            if (confSell != null)
            {
                // Records the close only when a config row was loaded; the message queue for this
                // window is then checked before Dispose.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(base.Id);
            Dispose();
        }
    }
}
