/*
 * Shows a single timed gift offer of the carnival gift type and lets the player buy it. OnData
 * loads the player's gift state, its sell config and its shop item. OnOpen subscribes to the frame
 * timer, the three buttons and the gift-update notification, then renders, and OnClose removes the
 * same subscriptions before disposing. UpdateView fills the texts, picks the purchase button,
 * rebuilds reward items from hidden templates and shows the countdown, which the throttled frame
 * callback keeps refreshing until the gift is missing or expired, when the window hides itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using msg;

namespace Hot_Project
{
    public class Window_CarnivalGift : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Bg;
        private Image Image_Frame;

        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI mTitle2;
        private TextMeshProUGUI Text_HotValue;
        private TextMeshProUGUI Text_Stock;
        private TextMeshProUGUI Text_Tip;
        
        private GameObject Rect_Item;
        private GameObject Rect_Item2;
        private GameObject Rect_Content;

        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;
        
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        protected override void OnInit()
        {
            base.OnInit ();
            Effect = new ScaleBackEffect();
            // Caches every child reference once; all later methods use these fields without
            // looking them up again.
            Init();
        }

        protected override void OnData()
        {
            base.OnData ();
            // Fills the three data fields read by UpdateView, SetEndTime and the buy handlers;
            // when no gift is found, m_ConfSell and m_ShopGemsItem keep whatever values they
            // already had.
            OpenData();
        }
        
        protected override void OnOpen()
        {
            base.OnOpen();
            // Each subscription here has a matching removal in OnClose; without it the handlers
            // would keep firing after the window closes.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);
            // Renders once on open; later redraws come from the gift-update notification.
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener (OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener (OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);
            MessageQueueManager.Instance.CheckMessageQueue(this.Id);
            // Dispose runs only after every listener has been removed.
            Dispose();
        }
        
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Frame = FindChildComponent<Image>("Image7");
            
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            mTitle = FindChildComponent<TextMeshProUGUI>("Text_Title");
            mTitle2 = FindChildComponent<TextMeshProUGUI>("Text_Title/Image/Text_Title2");
            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            Text_Tip = FindChildComponent<TextMeshProUGUI>("tip");
            // Rect_Item and Rect_Item2 are templates that SetAwardItems hides and clones into
            // Rect_Content.
            Rect_Item = FindChild("Rect_Reward/Scroll View/Item");
            Rect_Item2 = FindChild("Rect_Reward/Scroll View/Item2");
            Rect_Content = FindChild("Rect_Reward/Scroll View/Viewport/Content");
            
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        
        /// <summary>
        /// The sell config found through the gift's sn; UpdateView draws nothing while this is
        /// null.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// The player's gift state; when null, SetEndTime hides the window.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// The shop entry found through the config's sn; it drives the price text and both purchase
        /// paths, which do nothing when it is null.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        
        private void OpenData()
        {
            m_DGiftInfo = GiftModel.Instance.GetGift(GiftType.CarnivalGiftBoxType);
            if (m_DGiftInfo != null)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }
        
        private void OnUpdate()
        {
            // Throttles the countdown to frames whose count is divisible by 10, so at 60 fps it
            // refreshes about six times a second.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetEndTime();
        }
        
        private void UpdateView()
        {
            // Without a config nothing is drawn here, but the frame callback still runs
            // SetEndTime.
            if (m_ConfSell != null)
            {
                mTitle.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name).ToUpper();
                mTitle2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name).ToUpper();
                // A VertexGradient built from one color gives all four corners that color, so the
                // title is a flat fill.
                mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1));
                mTitle.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                mTitle2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                mTitle2.outlineWidth = 0;
                
                // The discountDesc text is a format string whose {0} receives the discount value.
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
                if (m_DGiftInfo != null)
                {
                    // Remaining stock is limitNum minus buyedAmount, for example 3 - 1 = 2.
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_ConfSell.limitNum - m_DGiftInfo.buyedAmount);
                }
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }

                // The tip line is shown only when the config has a tip text key.
                if (string.IsNullOrEmpty(m_ConfSell.dalySRewardTitle))
                {
                    Text_Tip.gameObject.SetActive(false);
                }
                else
                {
                    Text_Tip.gameObject.SetActive(true);
                    Text_Tip.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.dalySRewardTitle);
                    Text_Tip.color = CommonUtil.GetColorFromHtml(m_ConfSell.dalySRewardTitleColor1);
                    Text_Tip.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.dalySRewardTitleColor2);
                }
                
                // SetEndTime runs last because it may hide the window.
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }
        
        private void  UpdateVoucherView()
        {
            // With the voucher switch off, only the normal purchase button is shown.
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                return;
            }
            if (m_ShopGemsItem != null)
            {
                // The voucher button replaces the normal one only when the player can pay the
                // item's voucherPrice.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    Text_VoucherPrice.text = m_ShopGemsItem.voucherPrice;
                    // Forces a layout rebuild so the container fits the new price text width.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
        }

        private void SetAwardItems()
        {
            // Templates stay hidden so that only their clones appear; Content stays inactive while
            // it is rebuilt and is re-enabled at the end, even when there is no drop.
            Rect_Item.SetActive(false);
            Rect_Item2.SetActive(false);
            Rect_Content.SetActive(false);
            // Clears earlier clones so that repeated UpdateView calls do not stack duplicate
            // rewards.
            UnityUtil.ClearChildren(Rect_Content.transform);
            
            DDropInfo ddrop = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
            if (ddrop != null)
            {
                float scale = 1.4f;
                // A diamond-only drop, for example 500 diamonds with every other amount 0 and no
                // bonus entries, becomes one item cloned from the special Rect_Item2 template.
                if (ddrop.diamond > 0 && ddrop.food == 0 && ddrop.iron == 0 && ddrop.farmer == 0 && ddrop.exp == 0 && ddrop.bonus.Count == 0)
                {
                    CreateAwardItem(1, 1, ddrop.diamond, scale, true);
                }
                else
                {
                    // Otherwise each positive resource gets its own item with type 1, using ids 1
                    // to 4 for diamond, food, iron and farmer, and 101 for exp.
                    if (ddrop.diamond > 0)
                    {
                        CreateAwardItem(1, 1, ddrop.diamond, scale);
                    }
                    if (ddrop.food > 0)
                    {
                        CreateAwardItem(1, 2, ddrop.food, scale);
                    }
                    if (ddrop.iron > 0)
                    {
                        CreateAwardItem(1, 3, ddrop.iron, scale);
                    }
                    if (ddrop.farmer > 0)
                    {
                        CreateAwardItem(1, 4, ddrop.farmer, scale);
                    }
                    if (ddrop.exp > 0)
                    {
                        CreateAwardItem(1, 101, ddrop.exp, scale);
                    }
                    // Each bonus entry supplies its own type, uses its amountType as the item id,
                    // and adds its amount.
                    for (int i = 0; i < ddrop.bonus.Count; i++)
                    {
                        DBonus bonus = ddrop.bonus[i];
                        CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, scale);
                    }
                }
            }
            Rect_Content.SetActive(true);
        }
        
        /// <summary>
        /// Clones the chosen template under Rect_Content; the template must carry an
        /// AwardItemScript1, or the call after GetComponent fails.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, bool useSpecialItem = false)
        {
            GameObject go = null;
            if (!useSpecialItem)
            {
                go = UGUIHelper.AddChild(Rect_Content, Rect_Item);
            }
            else
            {
                go = UGUIHelper.AddChild(Rect_Content, Rect_Item2);
            }
            AwardItemScript1 script = go.GetComponent<AwardItemScript1>();
            script.SetItemData(type, itemId, itemNum, scale, 1, useSpecialItem);
        }
        
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is divided by 1000 to match CurrentTimestamp, so 125000 with a
                // current time of 100 leaves 25; the integer division drops any fraction.
                int left = (int)(m_DGiftInfo.dispearTime/1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                // At exactly 0 the text still shows; only a negative value closes the window.
                if (left >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(left);
                    return;
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // Having no gift state closes the window just as expiry does.
                HideWindow();
            }
        }
        
        /// <summary>
        /// Records a show event with 1 in the fourth flag before hiding; closing and expiry both
        /// pass through here.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(WindowID.WindowID_Carnival_Gift);
        }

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
            // With no shop item, a click does nothing.
            if (shopGemsItem != null)
            {
                // In the Unity editor on Windows or macOS, a CSGmCmd with operateType 25 and the
                // item sn is also sent before the normal order request.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd csGmCmd = new HotMsg.CSGmCmd();
                    csGmCmd.operateType = 25;
                    csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csGmCmd, false);
                }
                // Requests the order for the shop item and records pay-entry and buy events.
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                DataCollectionManager.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                
                if (confSell != null)
                {
                    // Unlike HideWindow, this show event sets the fifth flag instead of the
                    // fourth.
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // Opens the voucher payment window with this window's Id as BackWindowType, and
                // only when a shop item is loaded.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = this.Id
                }, null, -1, AlignType.UIMask);
            }
        }
    }
}
