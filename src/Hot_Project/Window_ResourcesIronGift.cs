/*
 * Shows a time-limited resource gift offer, taken from the gift model as the RESOURCESIRON gift.
 * The offer is styled from its ConfSell config and priced from the matching shop gems item. The
 * lifecycle runs in order: OnInit binds child widgets once, OnData loads the gift, config and shop
 * item into the m_ fields, and OnOpen wires the button, per-frame and gift-update handlers and
 * then draws the view. OnClose unwires the same handlers. UpdateView works out the remaining
 * stock, picks the normal or the voucher purchase button, rebuilds the reward list and refreshes
 * the countdown. SetEndTime runs every tenth frame and closes the window once the gift has expired
 * or is missing.
 */
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ResourcesIronGift : UIWindow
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
        /// Layout resizer on the voucher pay container; it is rebuilt each time the voucher price
        /// text is set.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Sell config looked up from the gift's sn in OpenData; UpdateView draws nothing while it
        /// is null.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Current gift record: its buyedAmount feeds the stock count and its dispearTime the
        /// countdown.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Shop entry matched by the config's sn; it supplies the shown prices and the item sent in
        /// purchase requests.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Remaining purchases, limitNum minus buyedAmount. It keeps its previous value when
        /// UpdateView runs without gift info, and a purchase button is enabled only while it is
        /// above zero.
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

            // Each handler added here is removed in OnClose with the same delegate; a handler left
            // attached would keep running SetEndTime or UpdateView after the window closes.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, UpdateView);
            // Draws at once instead of waiting for the first gift-update notification.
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
            // Child paths are relative to the window root and are resolved once here, then reused
            // by every later refresh; Image_Bg is bound to the child named Image1.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Title = FindChildComponent<Image>("Image_Title");
            Image_Bg = FindChildComponent<Image>("Image1");
            Image_Frame = FindChildComponent<Image>("Frame");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");

            // Rect_Item is the template row that SetAwardItems hides and clones into Rect_Content.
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
            // Runs on every OnData call, so reopening reloads the gift. When no gift exists, the
            // config and shop item are not looked up and keep whatever they held before.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.RESOURCESIRON);

            if(null != m_DGiftInfo)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }

        private void OnUpdate()
        {
            // Throttles the countdown to frames whose count is a multiple of 10; at 60 frames per
            // second that is six refreshes a second.
            if (Time.frameCount % 10 != 0) return;

            SetEndTime();
        }

        private void UpdateView()
        {
            // Runs on open and on every gift-update notification; all styling comes from the
            // config, so nothing is drawn when it is null.
            if (m_ConfSell != null)
            {
                Image_Title.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SELL_PANEL_BG, m_ConfSell.bgImage);
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.COMMON_FRAME1, m_ConfSell.bgImageFrame);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TMP vertex gradient corners are top-left, top-right, bottom-left and
                // bottom-right, so nameColor1 colours the top edge and nameColor2 the bottom,
                // giving a vertical blend; nameColor3 sets the outline.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                // The localized discountDesc is used as a format string with discount as argument
                // {0}; for example, a text of "{0}% off" with discount 50 gives "50% off".
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);

                if (m_DGiftInfo != null)
                {
                    // Example: limitNum 5 and buyedAmount 2 give 3 remaining. buyedAmount 5 gives
                    // 0, which disables whichever purchase button is shown.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }

                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }

                // Must come after the stock calculation, because every branch enables its button
                // from m_Instock.
                UpdateVoucherView();

                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// Exactly one of the two purchase buttons is left active. The voucher button is used only
        /// when the voucher switch is on, a shop item exists and the player model accepts the
        /// item's voucherPrice; every other case shows the normal confirm button.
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

                    // When sold out, the voucher button shows the localized sold-out text in place
                    // of a price.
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
        /// Rebuilds the reward list from scratch on each call, so repeated UpdateView calls do not
        /// stack duplicate rows. The template and content are hidden while rows are cleared and
        /// created. Content is shown again at the end even when there is no drop info, which leaves
        /// an empty list.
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
                // Each positive currency field of the drop becomes one row of type 1 with a fixed
                // item id; zero or negative amounts get no row. Bonus entries follow in list order
                // with their own type, id and amount.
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

                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    mDBonus = dropInfo.bonus[i];
                    CreateAwardItem(mDBonus.type, mDBonus.amountType, mDBonus.amount, scale);
                }
            }

            Rect_Content.SetActive(true);
        }
        /// <summary>
        /// Clones the hidden template under the content node and passes the reward data and display
        /// scale to its AwardItemScript1.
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
                // dispearTime is divided by 1000 before the current timestamp is subtracted; for
                // example, dispearTime 125000 with a timestamp of 65 leaves 60 seconds. A result
                // of zero still shows a time; only a negative result closes the window.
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
                // Without gift info there is nothing to count down, so the window closes.
                HideWindow();
            }
        }

        /// <summary>
        /// Shared by the close button and the expiry check. It logs a show-collection record for
        /// the sell config when one is loaded, then asks the window manager to hide this window.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            WindowManager.HideWindow(WindowID.Window_ResourcesIronGift);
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
                // In the Windows or macOS editor, a GM command carrying the shop item's sn is sent
                // first; the recharge order request below is still made on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    var cmd = new HotMsg.CSGmCmd() { operateType = (int)GmCommand.komengyunying };
                    cmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cmd);
                }

                // Requests a recharge order for the shop item, then records pay, buy and show
                // analytics. Nothing at all happens when no shop item was found.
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
                // Opens the voucher pay window with the shop item and this window's Id as
                // BackWindowType.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() { ShopGemsItem = m_ShopGemsItem, BackWindowType = Id });
            }
        }
    }
}
