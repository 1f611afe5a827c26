/*
 * Shows a time-limited ore resource gift offer, taken from the gift model as the RESOURCESORE
 * gift. Its title art comes from the SELL_PANEL_BG2 icon set, and its reward list has an extra row
 * for the drop's mine amount. OnInit binds the child widgets, OnData loads the gift, its ConfSell
 * config and the matching shop gems item, and OnOpen attaches the handlers and draws. UpdateView
 * derives the stock, chooses between the confirm and voucher buttons, rebuilds the rewards and
 * refreshes the countdown. A per-frame check, run every tenth frame, hides the window when the
 * gift expires or is missing; OnClose detaches everything OnOpen attached.
 */
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ResourcesOreGift : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Title;
        private Image Image_Bg;
        private Image Image_Frame;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_HotValue;
        private TextMeshProUGUI Text_Stock;
        private GameObject Rect_Item;
        private GameObject Rect_Content;
        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        /// <summary>
        /// Resizer on the voucher pay container, rebuilt after the voucher price text is set.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Sell config for the gift; while it is null UpdateView leaves the window undrawn.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Gift record whose buyedAmount drives the stock count and whose dispearTime drives the
        /// countdown.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Shop entry found by the config's sn; it provides the price texts and the item for
        /// purchase and voucher requests.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Purchases left; it is set only when gift info exists, otherwise it keeps its last value.
        /// Both purchase buttons are enabled only while it is above zero.
        /// </summary>
        private int m_Instock;
        protected override void OnInit()
        {
            base.OnInit();
            base.Effect = new ScaleBackEffect();
            Init();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }
        protected override void OnOpen()
        {
            base.OnOpen();

            // These subscriptions are paired one-for-one with the removals in OnClose; leaving any
            // attached would keep SetEndTime or UpdateView running for a closed window.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, UpdateView);
            // Initial draw, so the view does not wait for a gift-update notification.
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, UpdateView);

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            Dispose();
        }

        private void Init()
        {
            // All widgets are found once by path from the window root and cached for every
            // refresh; Image_Bg binds to the child named Image1.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Title = FindChildComponent<Image>("Image_Title");
            Image_Bg = FindChildComponent<Image>("Image1");
            Image_Frame = FindChildComponent<Image>("Frame");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");

            // The Item node is only a template: SetAwardItems keeps it hidden and clones it under
            // Content.
            Rect_Item = FindChild("Rect_Reward/Scroll View/Item");
            Rect_Content = FindChild("Rect_Reward/Scroll View/Viewport/Content");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");

            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        private void OpenData()
        {
            // Called on each OnData, so the gift is reloaded on every open. With no gift, the
            // config and shop item lookups are skipped and the old values remain.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.RESOURCESORE);

            if(null != m_DGiftInfo)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }

        private void OnUpdate()
        {
            // Only frames whose count divides by 10 refresh the countdown; for example, 6 times a
            // second at 60 frames per second.
            if (Time.frameCount % 10 != 0) return;

            SetEndTime();
        }

        private void UpdateView()
        {
            // Triggered on open and by every gift-update notification. Nothing is drawn without a
            // config, since every visual comes from it.
            if (m_ConfSell != null)
            {
                Image_Title.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SELL_PANEL_BG2, m_ConfSell.bgImage);
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.COMMON_FRAME1, m_ConfSell.bgImageFrame);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // With TMP's corner order of top-left, top-right, bottom-left and bottom-right,
                // nameColor1 fills the top and nameColor2 the bottom, giving a vertical gradient;
                // the outline uses nameColor3.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                // discountDesc is localized and then used as a format string for discount; for
                // example, "{0}% off" with 30 becomes "30% off".
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);

                if (m_DGiftInfo != null)
                {
                    // Example: a limit of 4 with 1 bought leaves 3. With 4 bought it leaves 0, and
                    // the shown purchase button is disabled.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }

                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }

                // Placed after m_Instock is updated, because each button branch reads it.
                UpdateVoucherView();

                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// Leaves exactly one purchase button visible. The voucher path applies only when the
        /// voucher switch is on, a shop item is present and the player model approves its
        /// voucherPrice; all other cases fall back to the confirm button.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);

                    // A sold-out offer shows the localized sold-out text on the voucher button in
                    // place of the price.
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
        }
        /// <summary>
        /// Clears and recreates every reward row on each call, so repeated refreshes never
        /// duplicate rows. Content stays hidden while rows are built and is shown again even when
        /// no drop info exists, which then leaves an empty list.
        /// </summary>
        private void SetAwardItems()
        {
            Rect_Item.SetActive(false);
            Rect_Content.SetActive(false);
            UnityUtil.ClearChildren(Rect_Content.transform);


            DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);

            if (null != dropInfo)
            {
                float scale = 1.4f;

                DBonus mDBonus;
                // Each currency field greater than zero adds one row of type 1 with a fixed item
                // id, including the mine amount that is specific to this window. Bonus entries are
                // appended afterwards in list order.
                if (0 < dropInfo.diamond)
                {
                    CreateAwardItem(1, 1, dropInfo.diamond, scale);
                }

                if (0 < dropInfo.food)
                {
                    CreateAwardItem(1, 2, dropInfo.food, scale);
                }

                if (0 < dropInfo.iron)
                {
                    CreateAwardItem(1, 3, dropInfo.iron, scale);
                }

                if (0 < dropInfo.farmer)
                {
                    CreateAwardItem(1, 4, dropInfo.farmer, scale);
                }

                if (0 < dropInfo.exp)
                {
                    CreateAwardItem(1, 101, dropInfo.exp, scale);
                }

                if (0 < dropInfo.mine)
                {
                    CreateAwardItem(1, 6, dropInfo.mine, scale);
                }

                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    mDBonus = dropInfo.bonus[i];
                    CreateAwardItem(mDBonus.type, mDBonus.amountType, mDBonus.amount, scale);
                }
            }

            Rect_Content.SetActive(true);
        }
        /// <summary>
        /// Instantiates the template under the content node and hands the reward type, id, amount
        /// and scale to its AwardItemScript1.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            GameObject itemNode = UGUIHelper.AddChild(Rect_Content, Rect_Item);

            itemNode.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }



        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is divided by 1000 and then reduced by the current timestamp; for
                // example, 90000 with a timestamp of 30 leaves 60 seconds. Zero still displays; a
                // negative value hides the window.
                int surplusTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

                if (surplusTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(surplusTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // A missing gift has no end time, so the window is hidden.
                HideWindow();
            }
        }

        /// <summary>
        /// Used by both the close button and the expiry path. It logs a show-collection record when
        /// a config is loaded, then hides this window through the window manager.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            WindowManager.HideWindow(WindowID.Window_ResourcesOreGift);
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
            if (shopGemsItem != null)
            {
                // In the Windows or macOS editor, a GM command with the shop item's sn is sent as
                // well; the recharge order below is requested on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    var cmd = new HotMsg.CSGmCmd() { operateType = (int)GmCommand.komengyunying };
                    cmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cmd);
                }

                // Starts the recharge order, then records the pay, buy and show analytics events.
                // The whole method does nothing if no shop item exists.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection((int)DataCollectionType.ShopBuyEvent, shopGemsItem.productId);

                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // Hands the shop item and this window's Id, as BackWindowType, to the voucher pay
                // window.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() { ShopGemsItem = m_ShopGemsItem, BackWindowType = Id });
            }
        }
    }
}
