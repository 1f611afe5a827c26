/*
 * Drives a popup for today's entry of the alliance calendar gift: a grid of calendar cells, two
 * reward lists built from configuration, a countdown, and buy buttons. ShowInfo reads today's
 * entry and the whole calendar from ActivityModel and fills the shared fields todayGiftInfo,
 * m_ShopGemsItem and m_ConfSell. UpdateView then reads those fields to style the window, build the
 * reward lists, and pick which purchase button is shown and enabled. A gift-update notification
 * repeats the same ShowInfo then UpdateView pair. A per-frame timer hook refreshes the countdown
 * and hides the window once time runs out. Clicks lead to a recharge order, a non-recharge buy
 * message or the voucher window, depending on the shop item's sell type and the voucher switch.
 */
using msg;
using System;
using System.Timers;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using CSBuyNoRechargeGift = msg.CSBuyNoRechargeGift;
using DDailyGrid = msg.DDailyGrid;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_AllianceCalendarGift : UIWindow
    {
        /// <summary>
        /// One reward entry passed to CreateAwardItem: accountType becomes the item type, id the
        /// item id and account the amount. Resource entries built from a drop use accountType 1
        /// with ids 1 to 4 or 101.
        /// </summary>
        public class AllianceCalendarGift
        {
            public int id;
            public int accountType;
            public int account;
        }

        private RectTransform Root;
        private GridLayoutGroup calendarGrid;


        private GameButton GameButton_Close;
        private GameButton GameButton_Confirm;
        private GameButton GameButton_Free;

        private GameButton GameButton_Tip1;
        private GameButton GameButton_Tip2;
        private GameObject Rectreward1;
        private GameObject Rectreward2;

        private GameObject Rect_Content;
        private GameObject Rect_ContentMail;
        private GridLayoutGroup Rect_RewardLayoutGroup;
        private GridLayoutGroup Rect_RewardMailLayoutGroup;

        private TextMeshProUGUI Text_Stock;
        private TextMeshProUGUI Text_Confirm;
        private TextMeshProUGUI Text_Free;
        private TextMeshProUGUI Text_Time;

        private GameObject Rect_Item;

        private RectTransform Rect_Title1;
        private RectTransform Rect_Title2;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
        private TextMeshProUGUI Text_Name3;
        private TextMeshProUGUI Text_Title;
        private Image Image_bg1;
        private Image Image_bg2;
        private Image Image_bg3;
        private Image Image_bg4;

        private Image Image_bg5;

        private Image Image_RewardBg1;
        private Image Image_RewardBg2;
        private Image Image_TopBg1;
        private Image Image_TopBg2;
        private Image Image_PosItemBg;

        /// <summary>
        /// Calendar cells keyed by their running position, which is 1-based and counted across
        /// every grid's numbers. Kept between refreshes so ShowInfo reuses cells instead of
        /// creating them again, and emptied in OnClose.
        /// </summary>
        private Dictionary<int, AllianceCalendarGiftItem> pos_itemDict = new Dictionary<int, AllianceCalendarGiftItem>();
        /// <summary>
        /// Rows for the first reward panel, taken from the sell drop, and in listGiftsMail for the
        /// second panel, taken from the mail configuration. UpdateView clears and refills both.
        /// </summary>
        private List<AllianceCalendarGift> listGifts = new List<AllianceCalendarGift>();
        private List<AllianceCalendarGift> listGiftsMail = new List<AllianceCalendarGift>();
        /// <summary>
        /// m_ConfSell, m_ShopGemsItem and todayGiftInfo are set together in ShowInfo and read by
        /// UpdateView, the click handlers and the countdown.
        /// </summary>
        private ConfSell m_ConfSell;
        private DGiftInfo m_DGiftInfo;

        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Purchases left today, computed as limitNum minus buyedAmount. UpdateView writes it
        /// before UpdateVoucherView reads it.
        /// </summary>
        private int instock;
        private DDailyGrid todayGiftInfo;
        /// <summary>
        /// Shop sn of the last calendar cell whose shop item ShowInfo found. UpdateTxt compares
        /// today's sn with it to choose the end-time text over the next-time text.
        /// </summary>
        private int theLastOneGiftSn;

        //voucher
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Resolves every child reference the other methods use. They assume InitComponent has
        /// already run.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitComponent();
        }

        /// <summary>
        /// Order matters: ShowInfo must fill todayGiftInfo, m_ShopGemsItem and m_ConfSell before
        /// UpdateView reads them. If ShowInfo hides the window on a first open, m_ConfSell is still
        /// null and UpdateView does nothing.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            ShowInfo();
            UpdateView();
        }

        /// <summary>
        /// Handler for the main-UI gift update notification. It rebuilds the whole view from the
        /// model and reuses existing calendar cells through pos_itemDict.
        /// </summary>
        void OnUpdateGift()
        {
            ShowInfo();
            UpdateView();
        }

        /// <summary>
        /// Clears the cell map, detaches the button, notification and timer handlers, and drops
        /// some child references before Dispose. The timer hook is also removed in RemoveListener;
        /// removing a delegate that is no longer attached does nothing.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            pos_itemDict.Clear();
            RemoveListener();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close = null;
            Text_Time = null;
            Text_Name1 = null;
            Text_Name2 = null;
            Text_Name3 = null;
            Text_Stock = null;
            GameButton_Confirm = null;
            Text_Confirm = null;
            Dispose();
        }

        /// <summary>
        /// Paths are relative to the window root. Rect_Item is the template that CreateAwardItem
        /// clones, and each Content object holds both the reward items and their grid layout.
        /// </summary>
        private void InitComponent()
        {
            Root = FindChildComponent<RectTransform>("Root");
            calendarGrid = FindChildComponent<GridLayoutGroup>("Root/CalendarPosList");
            Rect_Item = FindChild("AwardItem");
            Rectreward1=FindChild("Root/RewardBg/Reward1");
            Rectreward2 = FindChild("Root/RewardBg/Reward2");
            GameButton_Close = FindChildComponent<GameButton>("Root/GameButton_Close");
            GameButton_Confirm = FindChildComponent<GameButton>("Root/GameButton_Confirm");
            GameButton_Free = FindChildComponent<GameButton>("Root/GameButton_Free");
            GameButton_Tip1 = FindChildComponent<GameButton>("Root/RewardBg/Reward1/Tip");
            GameButton_Tip2 = FindChildComponent<GameButton>("Root/RewardBg/Reward2/Tip");
            Rect_Content = FindChild("Root/RewardBg/Reward1/Scroll View/Viewport/Content");
            Rect_ContentMail = FindChild("Root/RewardBg/Reward2/Scroll View/Viewport/Content");
            Rect_RewardLayoutGroup = FindChildComponent<GridLayoutGroup>("Root/RewardBg/Reward1/Scroll View/Viewport/Content");
            Rect_RewardMailLayoutGroup = FindChildComponent<GridLayoutGroup>("Root/RewardBg/Reward2/Scroll View/Viewport/Content");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("Root/StockText");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("Root/GameButton_Confirm/Text");
            Text_Free = FindChildComponent<TextMeshProUGUI>("Root/GameButton_Free/Text");

            Text_Name1=FindChildComponent<TextMeshProUGUI>("Root/Title/TitleDiText");
            Text_Name2=FindChildComponent<TextMeshProUGUI>("Root/Title/TitleUpText");
            Text_Name3=FindChildComponent<TextMeshProUGUI>("Root/Title/Text_Bottom");
            Text_Title=FindChildComponent<TextMeshProUGUI>("Root/Title/TitleText");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");
            Image_bg1 = FindChildComponent<Image>("Root/BG/bg1");
            Image_bg2 = FindChildComponent<Image>("Root/BG/bg2");
            Image_bg3 = FindChildComponent<Image>("Root/BG/bg3");
            Image_bg4 = FindChildComponent<Image>("Root/BG/bg4");
            Image_bg5=FindChildComponent<Image>("Root/BG/bg5");
            Image_TopBg1 = FindChildComponent<Image>("Root/BG/TopBg1");
            Image_TopBg2 = FindChildComponent<Image>("Root/BG/TopBg2");
            Image_RewardBg1 = FindChildComponent<Image>("Root/RewardBg/Reward1/Image_SubBg");
            Image_RewardBg2 = FindChildComponent<Image>("Root/RewardBg/Reward2/Image_SubBg");
            Image_PosItemBg=FindChildComponent<Image>("Root/CalendarPosList");

            //voucher
            GameButton_VoucherBuy = FindChildComponent<GameButton>("Root/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("Root/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("Root/VoucherPayItem");
        }

        /// <summary>
        /// The paid and the free button share OnConfirmClick, so BuyCollection picks the purchase
        /// from the shop item's sell type, not from which button was pressed. Every subscription
        /// here has a matching removal in RemoveListener.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_Free.onEnableClick.AddListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.AddListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.AddListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        /// <summary>
        /// Chooses between the normal confirm button and the voucher button. With the switch off,
        /// confirm is shown and enabled only while stock remains, so instock 0 disables it. With
        /// the switch on and a shop item whose voucher price PlayerModel accepts, the voucher
        /// button replaces confirm and shows the price, or the sold-out text at instock 0. Any
        /// other case shows confirm without touching its enabled state.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(instock > 0);
                    Text_VoucherPrice.text = instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The price text can change length, so the layout is rebuilt at once to fit
                    // it.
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

        /// <summary>
        /// Styles the window from m_ConfSell and builds both reward lists. It does nothing until
        /// ShowInfo has found a sell configuration, and it reads todayGiftInfo and m_ShopGemsItem
        /// from the same ShowInfo pass.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell != null)
            {
                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // The same color on all four corners gives Name1 a flat fill. Name2 below uses
                // nameColor1 on the top corners and nameColor2 on the bottom ones, which gives a
                // top-to-bottom gradient.
                Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4));
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                // Setting the underlay on fontSharedMaterial changes the material shared by every
                // text that uses it, not just this label.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));
                Text_Name3.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.desc);
                // Example: limitNum 3 and buyedAmount 1 give instock 2, which appears in the stock
                // text and drives the voucher button state.
                instock = m_ConfSell.limitNum - todayGiftInfo.buyedAmount;
                Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", instock);
                Text_Stock.color = CommonUtil.GetColorFromHtml(m_ConfSell.stockColor);
                Text_Free.text = LanguageManager.Instance.GetLanguageText("custom_gift_free");
                // Without a shop item, the confirm text keeps whatever price it showed before.
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }
                // Backgrounds load sprites named in the sell config. bg3 and bg4 both use
                // bgImageFrame2, and the sell-type branch below decides which of bg2, bg3 and bg4
                // is visible.
                Image_bg1.sprite = ReplaceAssetManager.LoadSprite(IconType.Sell, m_ConfSell.bgImage);
                Image_bg2.sprite = ReplaceAssetManager.LoadSprite(IconType.Sell, m_ConfSell.bgImageFrame);
                Image_bg3.sprite=ReplaceAssetManager.LoadSprite(IconType.Sell,m_ConfSell.bgImageFrame2);
                Image_bg4.sprite=ReplaceAssetManager.LoadSprite(IconType.Sell,m_ConfSell.bgImageFrame2);
                // group picks the decoration set. Group 1 shows bg5, TopBg1 and the 412 frame;
                // group 2 shows TopBg2, the 414 frame and the daily background tint. Any other
                // value hides both top backgrounds and leaves the cell frame unchanged.
                Image_bg5.gameObject.SetActive(m_ConfSell.group==1);
                Image_RewardBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.rewardTitleColor);
                Image_RewardBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.rewardTitleColor);
                if(m_ConfSell.group==1)
                {
                    Image_PosItemBg.sprite=ReplaceAssetManager.LoadSprite(IconType.Sell, "Ui_Sell_frame_412");
                }
                else if(m_ConfSell.group==2)
                {
                    Image_PosItemBg.sprite=ReplaceAssetManager.LoadSprite(IconType.Sell, "Ui_Sell_frame_414");
                    Image_PosItemBg.color= CommonUtil.GetColorFromHtml(m_ConfSell.dalyBgColor);
                }
                Image_TopBg1.gameObject.SetActive(m_ConfSell.group == 1);
                Image_TopBg2.gameObject.SetActive(m_ConfSell.group == 2);
                // Builds the first reward list. The fixed resources come first, in the order
                // diamond, food, iron, farmer, exp, each added only when above zero; the drop's
                // bonus items follow.
                var dropInfo = HotGiftModel.GetDropInfoFromLocal(m_ConfSell.dropId);
                if (dropInfo != null)
                {
                    listGifts.Clear();
                    if (dropInfo.diamond > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = 1;
                        specialReward.accountType = 1;
                        specialReward.account = dropInfo.diamond;
                        listGifts.Add(specialReward);
                    }
                    if (dropInfo.food > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = 2;
                        specialReward.accountType = 1;
                        specialReward.account = dropInfo.food;
                        listGifts.Add(specialReward);
                    }
                    if (dropInfo.iron > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = 3;
                        specialReward.accountType = 1;
                        specialReward.account = dropInfo.iron;
                        listGifts.Add(specialReward);
                    }
                    if (dropInfo.farmer > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = 4;
                        specialReward.accountType = 1;
                        specialReward.account = dropInfo.farmer;
                        listGifts.Add(specialReward);
                    }
                    if (dropInfo.exp > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = 101;
                        specialReward.account = dropInfo.exp;
                        specialReward.accountType = 1;
                        listGifts.Add(specialReward);
                    }
                    // Both branches add every bonus entry. With diamond 100 and one bonus the sum
                    // is 2, so the loop adds it. With no resources and one bonus the sum is 1, so
                    // the else-if adds bonus[0]. With no bonus nothing is added.
                    if (listGifts.Count + dropInfo.bonus.Count > 1)
                    {
                        for (int i = 0; i < dropInfo.bonus.Count; i++)
                        {
                            var awardItem = dropInfo.bonus[i];
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = awardItem.amountType;
                            specialReward.accountType = awardItem.type;
                            specialReward.account = awardItem.amount;
                            listGifts.Add(specialReward);
                        }
                    }
                    else if (dropInfo.bonus.Count > 0 && dropInfo.bonus.Count <= 1)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = dropInfo.bonus[0].amountType;
                        specialReward.accountType = dropInfo.bonus[0].type;
                        specialReward.account = dropInfo.bonus[0].amount;
                        listGifts.Add(specialReward);
                    }
                    SetAwardItems();
                }
                // The second list comes from the mail configuration named by value1. It is rebuilt
                // only when that mail has drop amounts; otherwise the previous list and its items
                // stay as they were.
                var confMail = ConfMail.Get(m_ConfSell.value1);
                if (confMail != null && confMail.dropNumber.Length > 0)
                {
                    listGiftsMail.Clear();
                    // With mail drop ids, entry i pairs dropID[i], dropType[i] and dropNumber[i],
                    // so all three arrays are read at the same indexes.
                    if (confMail.dropID.Length > 1)
                    {
                        for (int i = 0; i < confMail.dropID.Length; i++)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = confMail.dropID[i];
                            specialReward.accountType = confMail.dropType[i];
                            specialReward.account = confMail.dropNumber[i];
                            listGiftsMail.Add(specialReward);
                        }
                    }
                    else if (confMail.dropID.Length > 0)
                    {
                        var specialReward = new AllianceCalendarGift();
                        specialReward.id = confMail.dropID[0];
                        specialReward.accountType = confMail.dropType[0];
                        specialReward.account = confMail.dropNumber[0];
                        listGiftsMail.Add(specialReward);
                    }
                    else
                    {
                        // Without drop ids, the first drop type selects one resource, and its
                        // amount comes from the sell drop (dropInfo), not from the mail's own
                        // numbers. A type other than 1 to 4 or 101 adds nothing.
                        if(confMail.dropType[0] == 1)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = 1;
                            specialReward.accountType = 1;
                            specialReward.account = dropInfo.diamond;
                            listGiftsMail.Add(specialReward);
                        }
                        if(confMail.dropType[0] == 2)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = 2;
                            specialReward.accountType = 1;
                            specialReward.account = dropInfo.food;
                            listGiftsMail.Add(specialReward);
                        }
                        if(confMail.dropType[0] == 3)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = 3;
                            specialReward.accountType = 1;
                            specialReward.account = dropInfo.iron;
                            listGiftsMail.Add(specialReward);
                        }
                        if(confMail.dropType[0] == 4)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = 4;
                            specialReward.accountType = 1;
                            specialReward.account = dropInfo.farmer;
                            listGiftsMail.Add(specialReward);
                        }
                        if(confMail.dropType[0] == 101)
                        {
                            var specialReward = new AllianceCalendarGift();
                            specialReward.id = 101;
                            specialReward.account = dropInfo.exp;
                            specialReward.accountType = 1;
                            listGiftsMail.Add(specialReward);
                        }
                    }
                    SetAwardItemsMail();
                }

                //买赠
                if (m_ShopGemsItem != null && m_ShopGemsItem.sellType == 3)
                {
                    Image_bg2.gameObject.SetActive(false);
                    Image_bg3.gameObject.SetActive(false);
                    Image_bg4.gameObject.SetActive(true);
                    Rectreward2.SetActive(false);
                    GameButton_Free.gameObject.SetActive(true);
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    Text_Confirm.gameObject.SetActive(false);
                    Text_Stock.gameObject.SetActive(false);
                    Root.anchoredPosition = new Vector2(0, -100);
                }
                else
                {
                    Image_bg2.gameObject.SetActive(true);
                    Image_bg3.gameObject.SetActive(true);
                    Image_bg4.gameObject.SetActive(false);
                    Rectreward2.SetActive(true);
                    GameButton_Free.gameObject.SetActive(false);
                    GameButton_Confirm.gameObject.SetActive(true);
                    Text_Confirm.gameObject.SetActive(true);
                    Text_Stock.gameObject.SetActive(true);
                    Root.anchoredPosition = new Vector2(0, 0);

                    UpdateVoucherView();
                }

                // 是否已购买
                if (todayGiftInfo.status == 2)
                {
                    GameButton_Confirm.SetButtonEnable(true);
                    GameButton_Free.SetButtonEnable(true);
                    GameButton_VoucherBuy.SetButtonEnable(true);
                }
                else
                {
                    GameButton_Confirm.SetButtonEnable(false);
                    GameButton_Free.SetButtonEnable(false);
                    GameButton_VoucherBuy.SetButtonEnable(false);
                }
            }
        }
        /// <summary>
        /// Destroys the current children of the first reward content and clones one template item
        /// per listGifts entry at the configured size. It then applies the configured spacing to
        /// the grid.
        /// </summary>
        private void SetAwardItems()
        {
            GameObject parentObj = Rect_Content;
            float scale =m_ConfSell.onlySize;
            int itemNum = listGifts.Count;


            UnityUtil.DestoryAllChild(parentObj.transform);
            for (int index = 0; index < itemNum; index++)
            {
                AllianceCalendarGift item = listGifts[index];
                CreateAwardItem(item.accountType,item.id, item.account, scale, parentObj);
            }
            parentObj.SetActive(true);
            Rect_RewardLayoutGroup.spacing=new Vector2(m_ConfSell.rewardSpacingX,m_ConfSell.rewardSpacingY);
        }
        /// <summary>
        /// Same as SetAwardItems, but for the second panel and listGiftsMail, with the same size
        /// and spacing values.
        /// </summary>
        private void SetAwardItemsMail()
        {
            GameObject parentObj = Rect_ContentMail;
            float scale =m_ConfSell.onlySize;
            int itemNum = listGiftsMail.Count;


            UnityUtil.DestoryAllChild(parentObj.transform);
            for (int index = 0; index < itemNum; index++)
            {
                AllianceCalendarGift item = listGiftsMail[index];
                CreateAwardItem(item.accountType,item.id, item.account, scale, parentObj);
            }
            parentObj.SetActive(true);
            Rect_RewardMailLayoutGroup.spacing=new Vector2(m_ConfSell.rewardSpacingX,m_ConfSell.rewardSpacingY);
        }

        /// <summary>
        /// Clones the Rect_Item template under parent and activates the copy. Item type 3 gets the
        /// Diamond frame; every other type gets the Normal frame.
        /// </summary>
        private void CreateAwardItem(int type,int itemId, int itemNum, float scale, GameObject parent)
        {
            GameObject awardItem = UGUIHelper.AddChild(parent, Rect_Item);
            awardItem.SetActive(true);
            AwardItemScript1 script = awardItem.GetComponent<AwardItemScript1>();
            var rewardType = GetRewardFrameType.Normal;
            if (type == 3)
            {
                rewardType = GetRewardFrameType.Diamond;
            }
            script.SetItemData(type,itemId, itemNum, scale, (int)(rewardType));
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_Free.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.RemoveListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.RemoveListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        /// <summary>
        /// RunTimer calls this every frame while the handler is attached, but the countdown is
        /// refreshed only on frames whose count is a multiple of GlobalConstants.Num_30.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % GlobalConstants.Num_30 != 0)
            {
                return;
            }
            UpdateTxt();
        }

        /// <summary>
        /// Shows the time left on today's entry, or hides the window when there is no entry or its
        /// time has passed.
        /// </summary>
        private void UpdateTxt()
        {
            if(todayGiftInfo!=null)
            {
                var descString = "advert_next_time_txt";
                // When today's entry is the last calendar cell found in ShowInfo, the end-time
                // text replaces the next-time text.
                if (todayGiftInfo.sn == theLastOneGiftSn)
                {
                    descString = "advert_end_time_txt";
                }
                descString = LanguageManager.Instance.GetLanguageText(descString);
                // dispearTime is scaled by 0.001 before the current timestamp is subtracted. For
                // example, 5,000,000 scales to 5,000, and at timestamp 4,880 that leaves 120. The
                // result is cut to an int, and 0 still counts as time remaining.
                int reaminTime = (int)(todayGiftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (reaminTime >= 0)
                {
                    Text_Time.text = "<color=#828282>" + descString + "</color>   " +  TimeHelper.ToTimeText4(reaminTime);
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
        /// Shows the first two itemDesc keys, localized, in a tip placed 0.2 to the right of and
        /// 0.8 below the tip button's world position.
        /// </summary>
        private void OnClickTip1()
        {
            string[] descArray = m_ConfSell.itemDesc;
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(descArray[0]), LanguageManager.Instance.GetLanguageText(descArray[1]), new Vector2(GameButton_Tip1.transform.position.x + 0.2f, GameButton_Tip1.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// Same as OnClickTip1, but for the second reward panel, using itemDesc2 and the second tip
        /// button.
        /// </summary>
        private void OnClickTip2()
        {
            string[] descArray = m_ConfSell.itemDesc2;
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(descArray[0]), LanguageManager.Instance.GetLanguageText(descArray[1]), new Vector2(GameButton_Tip2.transform.position.x + 0.2f, GameButton_Tip2.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// Loads today's entry and its shop item, then the whole calendar. If either is missing
        /// from ActivityModel, the window is hidden and the shared fields keep their previous
        /// values.
        /// </summary>
        private void ShowInfo()
        {
            if (Singleton<ActivityModel>.Instance.todayCalendarGiftDic.ContainsKey(ActivityType.AllianceCalendarGift))
            {
                todayGiftInfo = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[ActivityType.AllianceCalendarGift];
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(todayGiftInfo.sn);
            }
            else
            {
                HideWindow();
                return;
            }

            List<DDailyGrid> calendarGiftInfo = new List<DDailyGrid>();
            if (Singleton<ActivityModel>.Instance.calendarGiftDic.ContainsKey(ActivityType.AllianceCalendarGift))
            {
                calendarGiftInfo = Singleton<ActivityModel>.Instance.calendarGiftDic[ActivityType.AllianceCalendarGift];
            }
            else
            {
                HideWindow();
                return;
            }


            // m_ConfSell is looked up by today's sn, the same key used for m_ShopGemsItem.
            m_ConfSell = ConfSell.Get(todayGiftInfo.sn);

            // Every number in every grid gets its own cell, and pos runs 1, 2, 3 across grids. Two
            // grids with 3 and 4 numbers fill positions 1 to 7. Cells already in pos_itemDict are
            // reused; new positions get a new cell under the calendar grid.
            var cnt = calendarGiftInfo.Count;
            var pos = 1;
            for (int i = 0; i < cnt; i++)
            {
                var gridInfo = calendarGiftInfo[i];
                var numCnt = gridInfo.gridNum.Count;
                for (int j = 0; j < numCnt; j++)
                {
                    var num = gridInfo.gridNum[j];
                    AllianceCalendarGiftItem item;
                    if (!pos_itemDict.TryGetValue(pos, out item))
                    {
                        item = AllianceCalendarGiftItem.GetItem(calendarGrid.gameObject);
                        pos_itemDict[pos] = item;
                    }

                    var isMoreGift = false;
                    // A cell is flagged as a buy-and-get gift when its own shop item has sell type
                    // 3, which matches the free layout in UpdateView. Cells without a shop item
                    // keep isMoreGift false and leave theLastOneGiftSn unchanged.
                    var shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(gridInfo.sn);
                    if (shopGemsItem != null)
                    {
                        isMoreGift = shopGemsItem.sellType == 3;
                        theLastOneGiftSn = shopGemsItem.sn;
                    }
                    item.SetData(m_ConfSell,num,pos,gridInfo.sn,gridInfo.status,isMoreGift);
                    pos++;
                }
            }
            // Rebuilds the grid layout now, so cell positions are current in this frame rather
            // than after the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(calendarGrid.GetComponent<RectTransform>());
            // The calendar dictionary can hold a null value for today. In that case the error is
            // logged and the countdown text is not refreshed.
            if (todayGiftInfo == null)
            {
                LogUtil.LogError("[Window_ChristmasGift] todayGiftInfo is null");
                return;
            }
            UpdateTxt();
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Shared by the paid and the free button. It passes the shop item and sell config that
        /// ShowInfo set.
        /// </summary>
        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }
        
        /// <summary>
        /// Opens the voucher payment window for the current shop item, with this window's Id as the
        /// window to return to. Without a shop item nothing happens.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param{ShopGemsItem = m_ShopGemsItem, NotEnoughTip = null, BackWindowType = Id});
            }
        }

        /// <summary>
        /// Sell type 1 asks the shop for a recharge order; every other type sends a non-recharge
        /// buy message at once. Both paths log buy and show statistics, and nothing happens without
        /// a shop item.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)//充值
                {
                    // Only in the Windows or macOS editor, a GM command with operate type 25 and
                    // the sn is also sent before the order request.
                    if(Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.OSXEditor)
                    {
                        CSGmCmd csGmCmd = new CSGmCmd();
                        csGmCmd.operateType = 25;
                        csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(csGmCmd);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                    }
                }
                else//不充值
                {
                    Functions.Net.Send(new CSBuyNoRechargeGift() { sn = shopGemsItem.sn });
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(shopGemsItem.sn, 0, 0, 0, 1);
                }
            }
        }

        /// <summary>
        /// Logs a show statistic with the extra flag 1 when a sell config is known, then hides this
        /// window by its type. It serves both the close button and the cases where the entry is
        /// missing or has expired.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }
            WindowManager.HideWindow(HotWindowType.Window_AllianceCalendarGift);
        }
    }
}
