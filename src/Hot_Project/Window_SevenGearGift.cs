/*
 * Shows a gift window with seven purchase tiers and keeps it in step with the gift model.
 * Window_SevenGearGift binds seven SubGearGift panels when it initialises. It loads the gift list
 * for the sub types in its Param and hands each entry, with its ConfSell and ShopGemsItem, to the
 * panel at the same index. The first entry's config styles the header, and its disappear time
 * drives a countdown refreshed every tenth frame. The window hides itself once that time passes or
 * no entry is loaded, and a gift-update notification reloads data and view. Each panel picks pay,
 * free or voucher buttons from sell type, voucher switch and remaining stock, lays out its rewards
 * in one of three layouts, and sends the matching purchase request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using msg;
using HotMsg;
using TMPro;
using CSBuyNoRechargeGift = msg.CSBuyNoRechargeGift;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// Window for the seven-tier gift: binds its widgets in OnInit, loads data in OnData,
    /// subscribes and draws in OnOpen, and unsubscribes in OnClose. OnData needs OnInit to have run
    /// first, because UpdateData indexes the panel list that Init builds.
    /// </summary>
    public class Window_SevenGearGift : UIWindow
    {
        /// <summary>
        /// Tier panels in order: element i wraps child Rect_Content_{i+1} and is fed
        /// m_DGiftInfoList[i], so the list index and the panel index must stay aligned.
        /// </summary>
        private List<SubGearGift> subGearList;

        private GameButton GameButton_Close;
        private Image Image_MainBg;
        private Image Image_MainFrame;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_TitleDown;
        private TextMeshProUGUI Text_TitleUp;
        /// <summary>
        /// Shared reward-row template: the window hides it in SetAwardItems, and every panel clones
        /// it in CreateAwardItem.
        /// </summary>
        private GameObject Rect_Item;

        /// <summary>
        /// Gift entries returned by HotGiftModel for the current Param; UpdateData accepts them
        /// only when their count matches the panel count.
        /// </summary>
        public List<DGiftInfo> m_DGiftInfoList;
        /// <summary>
        /// First entry of the accepted list; only its disappear time feeds the countdown, and while
        /// it is null SetEndTime hides the window.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Config of the first entry, used for the header visuals and for the show statistics sent
        /// in HideWindow; it stays null until a list of the right size has been loaded.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Open parameters; if Data was null it keeps its earlier value, which on a first open is
        /// the struct default with every field zero.
        /// </summary>
        private Param mParam;

        protected override void OnInit()
        {
            base.OnInit();
            // Sets the window's open/close effect before Init, so it is in place when the window
            // is first shown.
            this.Effect = new ScaleBackEffect();
            this.Init();
        }

        protected override void OnData()
        {
            base.OnData();
            // Only a non-null Data is cast, so a reopen without data reuses the previous sub
            // types.
            if (base.Data != null)
            {
                this.mParam = (Param)base.Data;
            }
            this.OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Subscriptions are added on every open and removed in OnClose, so the frame tick and
            // the gift notification only reach this window while it is open.
            this.AddListener();
            this.UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            this.RemoveListener();

            // After closing, the message queue is checked with this window's Id, and the window is
            // then disposed.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);
            this.Dispose();
        }

        private void Init()
        {
            this.GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close");
            this.Image_MainBg = base.FindChildComponent<Image>("Image_MainBg");
            this.Image_MainFrame = base.FindChildComponent<Image>("Image_MainFrame");
            this.Text_Time = base.FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            this.Text_TitleDown = base.FindChildComponent<TextMeshProUGUI>("Text_TitleDown");
            this.Text_TitleUp = base.FindChildComponent<TextMeshProUGUI>("Text_TitleUp");
            this.Rect_Item = base.FindChild("RewardItem");

            this.subGearList = new List<SubGearGift>();
            // Builds exactly seven panels, one per Rect_Content_1 to Rect_Content_7 child, each
            // sharing the same reward template and knowing its own index.
            for (int i = 0; i < 7; i++)
            {
                GameObject sub_gear = base.FindChild(string.Format("Rect_Content_{0}", i + 1));
                SubGearGift subGear = new SubGearGift(this, sub_gear, this.Rect_Item, i);
                this.subGearList.Add(subGear);
            }
        }

        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;

            this.GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", new NotificationManager.MsgCallbackForVoid(OnUpdateGift));
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            this.GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", new NotificationManager.MsgCallbackForVoid(OnUpdateGift));
        }

        private void OpenData()
        {
            this.UpdateData();
        }

        private void UpdateData()
        {
            // Asks the gift model for seven-tier gifts filtered by both sub types from Param; it
            // runs on open and again on every gift-update notification.
            this.m_DGiftInfoList = HotGiftModel.GetGiftInfoList(HotGiftType.SevenGearGift, this.mParam.giftSubType,this.mParam.giftSubType2);
            // A null or empty list changes nothing: the panels keep their last data, and if no
            // entry was ever loaded the next SetEndTime hides the window.
            if (m_DGiftInfoList != null && m_DGiftInfoList.Count > 0)
            {
                // Panels are filled only when the list has one entry per panel; for example, 7
                // entries fill panels 0 to 6, while 6 or 8 entries log an error with the count and
                // sub type and close the window instead.
                if (this.m_DGiftInfoList.Count == this.subGearList.Count)
                {
                    for (int i = 0; i < m_DGiftInfoList.Count; i++)
                    {
                        // Both the sell config and the shop item are looked up by the entry's sn;
                        // either may be null, and the panels test for that before using them.
                        ConfSell confSell = ConfSell.Get(this.m_DGiftInfoList[i].sn);
                        ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfoList[i].sn);
                        this.subGearList[i].SetGiftData(this.m_DGiftInfoList[i], confSell, shopGemsItem);
                    }
                    // The header and the countdown follow the first tier only, so the whole window
                    // shares that entry's timing and styling.
                    this.m_DGiftInfo = m_DGiftInfoList[0];
                    this.m_ConfSell = ConfSell.Get(this.m_DGiftInfo.sn);
                }
                else
                {
                    LogUtil.LogError(string.Format("七档礼包数量异常，礼包数量：{0}，礼包子类型：{1}", this.m_DGiftInfoList.Count, this.mParam.giftSubType));
                    this.HideWindow();
                }
            }
        }

        private void UpdateView()
        {
            // With no first-tier config the header keeps its prefab look, but the template is
            // still hidden and the countdown still runs.
            if (this.m_ConfSell != null)
            {
                this.Image_MainBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Gift, m_ConfSell.bgImage);
                this.Image_MainBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                this.Image_MainFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.Gift, m_ConfSell.bgImageFrame);
                // The up and down titles show the same localised name; only their gradients and
                // outline differ, which lets the two be stacked as one styled title.
                this.Text_TitleUp.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                this.Text_TitleDown.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);

                // VertexGradient takes top-left, top-right, bottom-left and bottom-right in that
                // order, so the upper title fades from nameColor1 at the top to nameColor2 at the
                // bottom.
                this.Text_TitleUp.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                // The lower title uses nameColor4 on three corners and nameColor5 only at the
                // bottom right; its outline comes from nameColor3 below.
                this.Text_TitleDown.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));

                this.Text_TitleDown.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
            }
            this.SetAwardItems();
            this.SetEndTime();
        }

        private void OnUpdate()
        {
            // Refreshes the countdown on every tenth frame only; at 60 frames per second that is
            // six updates a second, enough for a text that shows whole seconds.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            this.SetEndTime();
        }

        private void SetAwardItems()
        {
            // The template row is kept as a hidden source for clones and is never shown itself.
            this.Rect_Item.SetActive(false);
        }

        private void SetEndTime()
        {
            if (this.m_DGiftInfo != null)
            {
                // The disappear time is divided by 1000 and compared with the player's current
                // timestamp; for example, dispearTime 90000 gives 90, and with a timestamp of 30
                // the text shows 60 seconds. A result of exactly zero still shows, and only a
                // negative result hides the window.
                int iDispear = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (iDispear < 0)
                {
                    this.HideWindow();
                }
                else
                {
                    this.Text_Time.text = TimeHelper.ToTimeText4(iDispear);
                }
            }
            else
            {
                // With no loaded entry there is nothing to count down, so the window closes right
                // away; this also covers an empty gift list on open.
                this.HideWindow();
            }
        }

        /// <summary>
        /// Closes the window through WindowManager by the WINDOW_PLAYER_GIFT id. When a first-tier
        /// config is loaded, it first records a show event for that config's sn with the close flag
        /// set.
        /// </summary>
        private void HideWindow()
        {
            if (this.m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(WindowID.WINDOW_PLAYER_GIFT);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Reloads the list and redraws both the header and all panels; the panels are redrawn
        /// inside UpdateData through SetGiftData.
        /// </summary>
        private void OnUpdateGift()
        {
            this.UpdateData();
            this.UpdateView();
        }

        /// <summary>
        /// Open parameters; giftSubType and giftSubType2 select the gift list. giftSn is not read
        /// anywhere in this class.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }
    }

    /// <summary>
    /// One tier panel: caches its widgets once in the constructor, is redrawn through SetGiftData,
    /// and handles its own pay, free and voucher clicks using the gift, config and shop item last
    /// passed in.
    /// </summary>
    public class SubGearGift
    {
        /// <summary>
        /// Owning window, kept so the voucher flow can pass the window's Data back when it returns.
        /// </summary>
        private Window_SevenGearGift window;
        private GameObject Rect_Parent;
        private Image Image_SubBg;
        private Image Image_SubFrame;
        private TextMeshProUGUI Text_RewardTitle;
        private TextMeshProUGUI Text_Stock;
        private GameButton GameButton_Pay;
        private TextMeshProUGUI Text_PayPrice;
        private GameButton GameButton_Free;
        private TextMeshProUGUI Text_Free;
        private GameObject Rect_Layout1;
        private GameObject Rect_Layout2;
        private GameObject Rect_Layout3;
        private GameObject Rect_RewardContent;
        private GameObject Rect_RewardAdditionContent;
        private AwardItemScript1 PosRewardItem;
        /// <summary>
        /// Shared template row from the window; reward clones are made from it into this panel's
        /// content objects.
        /// </summary>
        private GameObject Rect_RewardItem;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        private DGiftInfo m_DGiftInfo;
        private ConfSell m_ConfSell;
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Panel position given by the window; nothing in this class reads it.
        /// </summary>
        private int SubIndex;
        /// <summary>
        /// Remaining stock, limitNum minus buyedAmount. SetItemButtons sets it only on the pay path
        /// when both config and gift are present, and UpdateVoucherView reads it to enable the
        /// voucher button.
        /// </summary>
        private int m_Instock;

        /// <summary>
        /// Looks up all child widgets under the panel's root by fixed paths, then wires the three
        /// button clicks once for the panel's lifetime.
        /// </summary>
        public SubGearGift(Window_SevenGearGift win, GameObject rect_parent, GameObject rewardItem, int subIndex)
        {
            this.window = win;
            this.Rect_Parent = rect_parent;
            this.Rect_RewardItem = rewardItem;
            this.SubIndex = subIndex;
            this.Image_SubBg = GameObjectUtil.FindChildComponent<Image>(this.Rect_Parent, "Image_SubBg");
            this.Image_SubFrame = GameObjectUtil.FindChildComponent<Image>(this.Rect_Parent, "Image_SubFrame");
            this.Text_RewardTitle = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.Rect_Parent, "Text_RewardTitle");
            this.Text_Stock = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.Rect_Parent, "StockText");
            this.GameButton_Pay = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Parent, "GameButton_Pay");
            this.Text_PayPrice = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.Rect_Parent, "GameButton_Pay/Text");
            this.GameButton_Free = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Parent, "GameButton_Free");
            this.Text_Free = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.Rect_Parent, "GameButton_Free/Text");
            this.Rect_Layout1 = GameObjectUtil.FindChild(this.Rect_Parent, "Rect_Layout1");
            this.Rect_Layout2 = GameObjectUtil.FindChild(this.Rect_Parent, "Rect_Layout2");
            this.Rect_Layout3 = GameObjectUtil.FindChild(this.Rect_Parent, "Rect_Layout3");

            this.GameButton_VoucherBuy = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Parent, "VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.Rect_Parent, "VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher = GameObjectUtil.FindChildComponent<UILayoutResize>(this.Rect_Parent, "VoucherPayItem");

            this.GameButton_Pay.onEnableClick.AddListener(this.OnClickPay);
            this.GameButton_Free.onEnableClick.AddListener(this.OnClickFree);
            this.GameButton_VoucherBuy.onEnableClick.AddListener(this.OnClickVoucherPay);
        }

        /// <summary>
        /// Stores the new data, then redraws in a fixed order: styling, then pay/free buttons, then
        /// the voucher override, then rewards. The voucher step must follow SetItemButtons because
        /// it reads the m_Instock computed there and may hide the buttons that SetItemButtons just
        /// showed.
        /// </summary>
        public void SetGiftData(DGiftInfo giftInfo, ConfSell confSell, ShopGemsItem shopGemsItem)
        {
            this.m_DGiftInfo = giftInfo;
            this.m_ConfSell = confSell;
            this.m_ShopGemsItem = shopGemsItem;

            this.UpdateView();
            this.SetItemButtons();

            this.UpdateVoucherView();

            this.SetAwardItems();
        }

        public void UpdateView()
        {
            // Without a config the panel keeps its previous images and texts; the button and
            // reward steps in SetGiftData still run.
            if (this.m_ConfSell != null)
            {
                this.Image_SubBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Gift, m_ConfSell.rewardTitleBg);
                this.Image_SubBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.rewardTitleColor);
                this.Image_SubFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.Gift, m_ConfSell.bgImageFrame2);
                this.Text_RewardTitle.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.desc);
                this.Text_RewardTitle.color = CommonUtil.GetColorFromHtml(m_ConfSell.descColor);
                this.Text_RewardTitle.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.descColor2);
            }
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, or no shop item yet, only the voucher button is hidden.
            // The pay and free buttons keep the state SetItemButtons gave them.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch || this.m_ShopGemsItem == null)
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                return;
            }
            // For normal sales, the player model decides from the voucher price whether to offer
            // voucher payment; if so the voucher button replaces both other buttons, and if not
            // the pay button alone is shown.
            if (this.m_ShopGemsItem.sellType == (int)SellType.Normal)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(this.m_ShopGemsItem.voucherPrice))
                {
                    this.GameButton_Free.gameObject.SetActive(false);
                    this.GameButton_Pay.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy.gameObject.SetActive(true);
                    // The stock text is hidden first and shown again below only when a config and
                    // gift are present and stock remains.
                    this.Text_Stock.gameObject.SetActive(false);
                    if (this.m_ConfSell != null && this.m_DGiftInfo != null)
                    {
                        // Uses the stock from SetItemButtons; for example, limitNum 3 with
                        // buyedAmount 1 gives 2, so the button is enabled, the stock text reads 2
                        // and the price shows voucherPrice. At 0 the button is disabled, the stock
                        // text is hidden and the price text says sold out.
                        GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                        Text_Stock.gameObject.SetActive(m_Instock > 0);
                        Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                        if (this.m_ShopGemsItem != null)
                        {
                            this.Text_VoucherPrice.text = m_Instock > 0 ? this.m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                            // Forces the layout around the voucher button to rebuild at once, so
                            // it fits the new width of the price text.
                            this.mUILayoutResize4Voucher.ForceRebuildLayout();
                        }
                    }
                }
                else
                {
                    // Voucher payment is not offered, so only the pay button remains, already set
                    // up by SetItemButtons.
                    this.GameButton_VoucherBuy.gameObject.SetActive(false);
                    this.GameButton_Free.gameObject.SetActive(false);
                    this.GameButton_Pay.gameObject.SetActive(true);
                }
            }
            else
            {
                // For any non-normal sell type the free button path is redone here, with the same
                // stock rule as in SetItemButtons.
                this.GameButton_Free.gameObject.SetActive(true);
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.Text_Stock.gameObject.SetActive(false);
                if (this.m_ConfSell != null && this.m_DGiftInfo != null)
                {
                    // The remaining count is worked out inline here and is not saved to m_Instock.
                    this.GameButton_Free.SetButtonEnable((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0);
                    this.Text_Stock.gameObject.SetActive((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0);
                    this.Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount);
                    if ((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0)
                    {
                        if (this.m_ShopGemsItem != null)
                        {
                            this.Text_Free.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                    else
                    {
                        this.Text_Free.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        public void SetItemButtons()
        {
            // A missing shop item is handled like a normal sale: the pay button is shown, but its
            // price text is set only when a shop item exists, so it otherwise keeps its previous
            // text.
            if (this.m_ShopGemsItem == null || this.m_ShopGemsItem.sellType == (int)SellType.Normal)
            {
                this.GameButton_Pay.gameObject.SetActive(true);
                this.GameButton_Free.gameObject.SetActive(false);
                this.Text_Stock.gameObject.SetActive(false);
                if (this.m_ConfSell != null && this.m_DGiftInfo != null)
                {
                    // For example, limitNum 5 with buyedAmount 5 gives 0, which disables pay,
                    // hides the stock text and shows sold out; any negative value is treated the
                    // same way.
                    m_Instock = m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount;
                    this.GameButton_Pay.SetButtonEnable(m_Instock > 0);
                    this.Text_Stock.gameObject.SetActive(m_Instock > 0);
                    this.Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                    if (m_Instock > 0)
                    {
                        if (this.m_ShopGemsItem != null)
                        {
                            this.Text_PayPrice.text = this.m_ShopGemsItem.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_PayPrice.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
            else
            {
                // Non-normal sales use the free button, and m_Instock is left as it was.
                this.GameButton_Free.gameObject.SetActive(true);
                this.GameButton_Pay.gameObject.SetActive(false);
                this.Text_Stock.gameObject.SetActive(false);
                if (this.m_ConfSell != null && this.m_DGiftInfo != null)
                {
                    this.GameButton_Free.SetButtonEnable((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0);
                    this.Text_Stock.gameObject.SetActive((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0);
                    this.Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount);
                    // While stock remains the free label reads free, and at zero or below it reads
                    // sold out; the stock text is shown only when stock is above zero.
                    if ((m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount) > 0)
                    {
                        if (this.m_ShopGemsItem != null)
                        {
                            this.Text_Free.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                    else
                    {
                        this.Text_Free.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        /// <summary>
        /// Shows only the layout container named by rewardLayout (1, 2 or 3) and fills it. For any
        /// other value nothing changes and the earlier rewards stay. It reads m_ConfSell and
        /// m_DGiftInfo without null checks, so it needs both to be set.
        /// </summary>
        public void SetAwardItems()
        {
            if (this.m_ConfSell.rewardLayout == 1)
            {
                this.Rect_Layout1.SetActive(true);
                this.Rect_Layout2.SetActive(false);
                this.Rect_Layout3.SetActive(false);

                this.Rect_RewardContent = GameObjectUtil.FindChild(Rect_Layout1, "Scroll View/Viewport/Content");
                // Layout 1 is a single grid: constraintCount sets the grid's fixed row or column
                // count from onlyLine.
                GridLayoutGroup gridLayoutGroup = GameObjectUtil.FindChildComponent<GridLayoutGroup>(this.Rect_Layout1, "Scroll View/Viewport/Content");
                // The content is hidden while it is refilled and shown again at the end of the
                // fill, once all clones are in place.
                this.Rect_RewardContent.SetActive(false);
                gridLayoutGroup.constraintCount = this.m_ConfSell.onlyLine;
                // The vertical spacing of -20 makes rows overlap slightly; only the horizontal
                // spacing comes from config.
                gridLayoutGroup.spacing = new Vector2(this.m_ConfSell.rewardSpacingX, -20);
                this.SetAwardItems(this.Rect_RewardContent, this.m_DGiftInfo.sn, this.m_ConfSell.onlySize, m_ConfSell.rewardLayout);
            }
            else if (this.m_ConfSell.rewardLayout == 2)
            {
                this.Rect_Layout1.SetActive(false);
                this.Rect_Layout2.SetActive(true);
                this.Rect_Layout3.SetActive(false);

                this.Rect_RewardContent = GameObjectUtil.FindChild(Rect_Layout2, "Scroll View/Viewport/Content");
                GridLayoutGroup gridLayoutGroup = GameObjectUtil.FindChildComponent<GridLayoutGroup>(this.Rect_Layout2, "Scroll View/Viewport/Content");
                GameObject goRewareItem = GameObjectUtil.FindChild(Rect_Layout2, "PosRewardItem");
                // Layout 2 adds a featured slot outside the grid; the fill puts one reward there
                // at a fixed scale of 1.2.
                this.PosRewardItem = goRewareItem.GetComponent<AwardItemScript1>();

                gridLayoutGroup.constraintCount = this.m_ConfSell.onlyLine;
                gridLayoutGroup.spacing = new Vector2(this.m_ConfSell.rewardSpacingX, -20);
                this.SetAwardItems(this.Rect_RewardContent, this.m_DGiftInfo.sn, this.m_ConfSell.onlySize, m_ConfSell.rewardLayout);
            }
            else if (this.m_ConfSell.rewardLayout == 3)
            {
                this.Rect_Layout1.SetActive(false);
                this.Rect_Layout2.SetActive(false);
                this.Rect_Layout3.SetActive(true);

                this.Rect_RewardContent = GameObjectUtil.FindChild(Rect_Layout3, "Scroll View Left/Viewport/Content");
                // Layout 3 splits the ordinary rewards over a left and a right scroll content,
                // besides the featured slot.
                this.Rect_RewardAdditionContent = GameObjectUtil.FindChild(Rect_Layout3, "Scroll View Right/Viewport/Content");
                GameObject goRewareItem = GameObjectUtil.FindChild(Rect_Layout3, "PosRewardItem");
                this.PosRewardItem = goRewareItem.GetComponent<AwardItemScript1>();
                this.SetAwardItems(this.Rect_RewardContent, this.m_DGiftInfo.sn, this.m_ConfSell.onlySize, m_ConfSell.rewardLayout, this.Rect_RewardAdditionContent);
            }
        }

        /// <summary>
        /// Fills reward slots from the gift's drop data. onlySize is the scale for every cloned
        /// item; contentAddition is used only by layout 3 and must be set there.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale, int GiftLayout, GameObject contentAddition = null)
        {
            // Drop data is looked up by the gift's sn. When it is null the content is still
            // cleared and shown, so the panel shows no rewards rather than old ones.
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            switch (GiftLayout)
            {
                // Layout 1 clones every non-zero reward into one grid, in fixed order: diamond,
                // food, iron, farmer (as recruit), exp, then each bonus entry.
                case 1:
                    {
                        UnityUtil.ClearChildren(content.transform);
                        if (dDropInfo != null)
                        {
                            if (dDropInfo.diamond > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, dDropInfo.diamond, scale);
                            }
                            if (dDropInfo.food > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale);
                            }

                            if (dDropInfo.iron > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale);
                            }

                            if (dDropInfo.farmer > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale);
                            }

                            if (dDropInfo.exp > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemTypeMaterial, (int)EnumItem.PLAYEREXP, dDropInfo.exp, scale);
                            }

                            for (int i = 0; i < dDropInfo.bonus.Count; i++)
                            {
                                DBonus bonus = dDropInfo.bonus[i];
                                CreateAwardItem(content, bonus.type, (int)bonus.amountType, bonus.amount, scale);
                            }
                        }
                        content.SetActive(true);
                        break;
                    }
                case 2:
                    {
                        UnityUtil.ClearChildren(content.transform);
                        if (dDropInfo != null)
                        {
                            // Tracks whether the featured slot has been filled; diamond takes it
                            // first, or else the first bonus does.
                            bool isCreate = false;
                            if (dDropInfo.diamond > 0)
                            {
                                if (PosRewardItem != null)
                                {
                                    isCreate = true;
                                    // Diamond always goes to the featured slot in this layout and
                                    // is never cloned into the grid; if the slot is missing it is
                                    // not shown at all.
                                    this.PosRewardItem.SetItemData((int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, dDropInfo.diamond, 1.2f);
                                }
                            }
                            if (dDropInfo.food > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale);
                            }

                            if (dDropInfo.iron > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale);
                            }

                            if (dDropInfo.farmer > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale);
                            }

                            if (dDropInfo.exp > 0)
                            {
                                CreateAwardItem(content, (int)ItemType.ItemTypeMaterial, (int)EnumItem.PLAYEREXP, dDropInfo.exp, scale);
                            }

                            for (int i = 0; i < dDropInfo.bonus.Count; i++)
                            {
                                DBonus bonus = dDropInfo.bonus[i];
                                // Without diamond, the first bonus fills the featured slot and
                                // later bonuses go to the grid; for example, bonuses A, B and C
                                // with no diamond put A in the slot and B and C in the grid.
                                if (!isCreate)
                                {
                                    isCreate = true;
                                    if (this.PosRewardItem != null)
                                    {
                                        this.PosRewardItem.SetItemData(bonus.type, (int)bonus.amountType, bonus.amount, 1.2f);
                                    }
                                }
                                else
                                {
                                    CreateAwardItem(content, bonus.type, (int)bonus.amountType, bonus.amount, scale);
                                }
                            }
                        }
                        this.PosRewardItem.gameObject.SetActive(true);
                        content.SetActive(true);
                        break;
                    }
                // Layout 3 puts the featured reward in the slot, the next two ordinary rewards in
                // the left content and all later ones in the right content.
                case 3:
                    {
                        UnityUtil.ClearChildren(content.transform);
                        UnityUtil.ClearChildren(contentAddition.transform);
                        if (dDropInfo != null)
                        {
                            bool isCreate = false;
                            // Counts ordinary rewards placed so far; a count of 1 or 2 goes left
                            // and 3 or more goes right.
                            int tempCount = 0;
                            if (dDropInfo.diamond > 0)
                            {
                                if (PosRewardItem != null)
                                {
                                    isCreate = true;
                                    this.PosRewardItem.SetItemData((int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, dDropInfo.diamond, 1.2f);
                                }
                            }
                            if (dDropInfo.food > 0)
                            {
                                tempCount += 1;
                                // For example, a drop of diamond, food, iron, exp and two bonuses
                                // puts diamond in the slot, food at count 1 and iron at count 2 on
                                // the left, and exp at count 3 and both bonuses at counts 4 and 5
                                // on the right.
                                if (tempCount > 2)
                                {
                                    CreateAwardItem(contentAddition, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale);
                                }
                                else
                                {
                                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale);
                                }
                            }

                            if (dDropInfo.iron > 0)
                            {
                                tempCount += 1;
                                if (tempCount > 2)
                                {
                                    CreateAwardItem(contentAddition, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale);
                                }
                                else
                                {
                                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale);
                                }
                            }

                            if (dDropInfo.farmer > 0)
                            {
                                tempCount += 1;
                                if (tempCount > 2)
                                {
                                    CreateAwardItem(contentAddition, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale);
                                }
                                else
                                {
                                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale);
                                }
                            }

                            if (dDropInfo.exp > 0)
                            {
                                tempCount += 1;
                                if (tempCount > 2)
                                {
                                    CreateAwardItem(contentAddition, (int)ItemType.ItemTypeMaterial, (int)EnumItem.PLAYEREXP, dDropInfo.exp, scale);
                                }
                                else
                                {
                                    CreateAwardItem(content, (int)ItemType.ItemTypeMaterial, (int)EnumItem.PLAYEREXP, dDropInfo.exp, scale);
                                }
                            }

                            for (int i = 0; i < dDropInfo.bonus.Count; i++)
                            {
                                DBonus bonus = dDropInfo.bonus[i];

                                // As in layout 2, the first bonus fills the featured slot only
                                // when no diamond took it; that bonus does not raise the count.
                                if (!isCreate)
                                {
                                    isCreate = true;
                                    if (this.PosRewardItem != null)
                                    {
                                        this.PosRewardItem.SetItemData(bonus.type, (int)bonus.amountType, bonus.amount, 1.2f);
                                    }
                                }
                                else
                                {
                                    tempCount += 1;
                                    if (tempCount > 2)
                                    {
                                        CreateAwardItem(contentAddition, bonus.type, (int)bonus.amountType, bonus.amount, scale);
                                    }
                                    else
                                    {
                                        CreateAwardItem(content, bonus.type, (int)bonus.amountType, bonus.amount, scale);
                                    }
                                }
                            }
                        }
                        this.PosRewardItem.gameObject.SetActive(true);
                        content.SetActive(true);
                        contentAddition.SetActive(true);
                        break;
                    }
            }
        }

        /// <summary>
        /// Clones the shared template under the given content and sets its type, item id, amount
        /// and scale through its AwardItemScript1 component.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            GameObject go = UGUIHelper.AddChild(content, this.Rect_RewardItem);
            AwardItemScript1 awardItemScript = go.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// The pay button leads to the recharge flow; BuyCollection acts only for normal sales.
        /// </summary>
        private void OnClickPay()
        {
            this.BuyCollection(this.m_ShopGemsItem, this.m_ConfSell);
        }

        private void OnClickFree()
        {
            // Free claims are sent only for non-normal sell types; the request carries the shop
            // item's sn and goes out over the network.
            if (this.m_ShopGemsItem != null && m_ShopGemsItem.sellType != (int)SellType.Normal)
            {
                CSBuyNoRechargeGift request = new CSBuyNoRechargeGift();
                request.sn = this.m_ShopGemsItem.sn;
                Functions.Net.Send(request);
            }
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            // Only normal sales with a shop item start a recharge; any other case does nothing.
            if (shopGemsItem != null && shopGemsItem.sellType == (int)SellType.Normal)
            {
                // In the Windows or macOS editor, a GM command of the line-pay type carrying the
                // item's sn is also sent; the recharge order below is requested on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    //额外请求GM
                    CSGmCmd msg = new CSGmCmd();

                    msg.operateType = (int)GMOperateType.GM_OP_TYPE_LINEPAY;
                    msg.@params.Add(shopGemsItem.sn.ToString());

                    HotNet.Send(msg);
                }

                // Requests the recharge order, then records a buy event for the shop sn and, when
                // a config exists, a show event for the config sn with the buy flag set.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Opens the voucher payment window with this panel's shop item. It passes
        /// WINDOW_PLAYER_GIFT and the owning window's Data, so the flow can reopen this gift window
        /// with the same Param; nothing happens without a shop item.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (this.m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = this.m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = WindowID.WINDOW_PLAYER_GIFT,
                    WindowData = this.window.Data,
                });
            }
        }
    }
}
