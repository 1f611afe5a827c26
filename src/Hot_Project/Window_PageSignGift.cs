/*
 * Runs a gift purchase window with a row of up to seven page tabs, a middle panel for the gift on
 * the selected page, and a bottom panel for the last gift in the list. OnData loads the gift list
 * for type 2501 and the two subtypes from Param. It restores or picks the current page, labels
 * spare tabs with the open times of upcoming gifts, then runs the Update methods that fill art,
 * stock, prices, timers and rewards. ShowMiddleInfo and UpdateBottomInfo compute stock counts that
 * UpdateVoucherView reads later, so those calls must keep their order. A gift-update notification
 * and a per-frame timer keep the panels current until OnClose saves the page and removes each
 * listener OnData added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Hot_Project
{
    public class Window_PageSignGift : UIWindow
    {
        /// <summary>
        /// Opening arguments, copied from Data in OnData; when Data is null the previous or default
        /// value of mParam stays in use.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// Used only in the PlayerPrefs key that remembers the last page, together with the
            /// player ID.
            /// </summary>
            public int giftSn;
            /// <summary>
            /// With giftSubType2, filters the gift list requested from HotGiftModel and decides
            /// which upcoming gifts may appear on the spare tabs.
            /// </summary>
            public int giftSubType;
            public int giftSubType2;
        }

        /// <summary>
        /// Seven tab objects built in OnInit from Button_Group/Page1 to Page7; list index 0 holds
        /// the tab whose pageIndex is 1.
        /// </summary>
        private List<PageSignGiftPage> pageList;
        /// <summary>
        /// One-based page number; 0 means no page has been chosen. It is read from PlayerPrefs in
        /// OnData and written back in OnClose.
        /// </summary>
        private int currentPage;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Time_Middle;
        private TextMeshProUGUI Text_Stock_Middle;
        private TextMeshProUGUI Text_Time_Bottom;
        private TextMeshProUGUI Text_Stock_Bottom;
        private Image Image_MainBg;
        private Image Image_MainFrame1;
        private Image Image_MainFrame2;
        private Image Image_SubBg;
        private Image Image_SubFrame;
        private Image Image_SubEffectBg1;
        private Image Image_SubEffectBg2;
        private Image Image_Group1EffectBg1;
        private Image Image_Group1EffectBg2;
        private Image Image_Group2EffectBg1;
        private Image Image_Group2EffectBg2;
        private Image Image_Group3EffectBg1;
        private Image Image_Group3EffectBg2;
        private Image Image_Group4EffectBg1;
        private Image Image_Group4EffectBg2;
        private GameButton GameButton_Close;
        private GameButton GameButton_Confirm_Middle;
        private GameButton GameButton_Confirm_Bottom;
        private GameButton GameButton_BottomBuy;
        private TextMeshProUGUI Text_BottomBuy;
        private TextMeshProUGUI Text_BottomSoldOut;
        private TextMeshProUGUI Text_Confirm_Middle;
        private TextMeshProUGUI Text_Confirm_Bottom;
        private TextMeshProUGUI Text_Sold_Out;
        private GameObject GameButton_Confirm_Bottom_Image;
        private GameObject Reward_Group1;
        private GameObject Reward_Group2;
        private GameObject Reward_Group3;
        private GameObject Reward_Group4;
        private TextMeshProUGUI Text_Diamond1;
        private TextMeshProUGUI Text_Diamond2;
        private GameObject awardItemParent;
        private GameObject awardItemParentBottom;
        private GameObject awardItemPrefabBottom;
        private GameObject awardBottomBg1;
        private GameObject awardBottomBg2;
        private GameObject awardItemPrefab;
        public Transform selectEffectTf;

        #region 底部（新增）
        private GameObject Rect_BottomGift;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private GameButton GameButton_VoucherBuy_Bottom;
        private TextMeshProUGUI Text_VoucherPrice_Bottom;
        private UILayoutResize mUILayoutResize4Voucher_Bottom;

        private HorizontalLayoutGroup pageLayoutGroup;
        private HorizontalLayoutGroup bottomRewardLayoutGriGroup;
        #endregion

        /// <summary>
        /// Config, gift info and shop item for the selected page; the underscore-prefixed trio next
        /// to each holds the same data for the bottom gift.
        /// </summary>
        private ConfSell m_ConfSell;
        private ConfSell _ConfSellBottom;

        private DGiftInfo m_DGiftInfo;
        private DGiftInfo _DGiftInfoBottom;

        private ShopGemsItem m_ShopGemsItem;
        private ShopGemsItem _ShopGemsItemBottom;

        private Param mParam;
        /// <summary>
        /// Gift list for this window. Elements 0 to Count-2 are the selectable pages and the last
        /// element always feeds the bottom panel.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Remaining stock, limitNum minus buyedAmount, set by ShowMiddleInfo (and UpdateBottomInfo
        /// for the bottom field) and read by UpdateVoucherView.
        /// </summary>
        private int m_Instock;
        private int m_Instock_Bottom;
        /// <summary>
        /// Ascending sns of upcoming gifts that share the current group and subtypes; they occupy
        /// the tabs after the last selectable page.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();
        /// <summary>
        /// Number of selectable pages, one less than the list size because the last gift belongs to
        /// the bottom panel. An empty list gives -1.
        /// </summary>
        private int GiftCount => m_DGiftInfos.Count - 1;
        /// <summary>
        /// Number of visible tabs: selectable pages plus upcoming gifts. Example: 4 gifts and 2
        /// upcoming sns give GiftCount 3 and MaxCount 5.
        /// </summary>
        private int MaxCount => GiftCount + willOpenSellSnList.Count;

        /// <summary>
        /// Looks up every UI element once by hierarchy path. All seven tabs start hidden;
        /// UpdateMainView later shows only the first MaxCount of them.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList = new List<PageSignGiftPage>();
            for (int i = 1; i <= 7; i++)
            {
                GameObject pageGo = FindChild($"Button_Group/Page{i}");
                // Tabs are numbered from 1, and that number is compared with the one-based
                // currentPage in UpdateMainView.
                PageSignGiftPage pageUi = new PageSignGiftPage(this, pageGo, i);
                pageUi.pageGo.SetActive(false);
                pageList.Add(pageUi);
            }
            Image_MainBg = FindChildComponent<Image>("Image_MainBg");
            Image_MainFrame1 = FindChildComponent<Image>("Rect_Bg_Top/Image_MainFrame1");
            Image_MainFrame2 = FindChildComponent<Image>("Rect_Bg_Top/Image_MainFrame2");
            Image_SubBg = FindChildComponent<Image>($"Rect_Bg_Bottom/Image_SubBg");
            Image_SubFrame = FindChildComponent<Image>($"Rect_Bg_Bottom/Image_SubFrame");
            Image_SubEffectBg1 = FindChildComponent<Image>("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg1");
            Image_SubEffectBg2 = FindChildComponent<Image>("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg2");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_Time_Middle = FindChildComponent<TextMeshProUGUI>("TextTimeMiddle/Item/Text");
            Text_Stock_Middle = FindChildComponent<TextMeshProUGUI>("TextStockMiddle");
            Text_Time_Bottom = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/TextTimeBottom/Item/Text");
            Text_Stock_Bottom = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/TextStockBottom");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm_Middle = FindChildComponent<GameButton>("GameButton_Confirm_Middle");
            GameButton_Confirm_Bottom = FindChildComponent<GameButton>("Rect_Bg_Bottom/GameButton_Confirm_Bottom");
            GameButton_BottomBuy = FindChildComponent<GameButton>("Rect_Bg_Bottom/GameButton_BottomBuy");
            Text_Confirm_Middle = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm_Middle/Text");
            Text_Confirm_Bottom = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/GameButton_Confirm_Bottom/Text");
            GameButton_Confirm_Bottom_Image = FindChild("Rect_Bg_Bottom/GameButton_Confirm_Bottom/Image");
            Text_Sold_Out = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/GameButton_Confirm_Bottom/Text_Sold_Out");
            Text_BottomSoldOut = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/GameButton_BottomBuy/Text_Sold_Out");
            Text_BottomBuy = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/GameButton_BottomBuy/Text");
            Reward_Group1 = FindChild("Rect_Reward/Group1");
            Reward_Group2 = FindChild("Rect_Reward/Group2");
            Reward_Group3 = FindChild("Rect_Reward/Group3");
            Reward_Group4 = FindChild("Rect_Reward/Group4");
            // Each effect background is searched under its own reward group, because all four
            // groups use the same child path.
            Image_Group1EffectBg1 = FindChildComponent<Image>(gameObject: Reward_Group1, path: "Rect_Effect/Image_Bg1");
            Image_Group1EffectBg2 = FindChildComponent<Image>(gameObject: Reward_Group1, path: "Rect_Effect/Image_Bg2");
            Image_Group2EffectBg1 = FindChildComponent<Image>(gameObject: Reward_Group2, path: "Rect_Effect/Image_Bg1");
            Image_Group2EffectBg2 = FindChildComponent<Image>(gameObject: Reward_Group2, path: "Rect_Effect/Image_Bg2");
            Image_Group3EffectBg1 = FindChildComponent<Image>(gameObject: Reward_Group3, path: "Rect_Effect/Image_Bg1");
            Image_Group3EffectBg2 = FindChildComponent<Image>(gameObject: Reward_Group3, path: "Rect_Effect/Image_Bg2");
            Image_Group4EffectBg1 = FindChildComponent<Image>(gameObject: Reward_Group4, path: "Rect_Effect/Image_Bg1");
            Image_Group4EffectBg2 = FindChildComponent<Image>(gameObject: Reward_Group4, path: "Rect_Effect/Image_Bg2");
            Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
			
            // Starting parent and prefab point at Group2; SetAwardItems reassigns both fields to
            // whichever group it activates.
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
            awardItemPrefabBottom= FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Item");
            awardItemParentBottom= FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Items");
            bottomRewardLayoutGriGroup = FindChildComponent<HorizontalLayoutGroup>("Rect_Bg_Bottom/Rect_Reward_Buttom/Items");
            awardBottomBg2= FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg2");
            awardBottomBg1= FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg1");
            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;
            pageLayoutGroup = FindChildComponent<HorizontalLayoutGroup>("Button_Group");
            #region 底部（新增）

            Rect_BottomGift = FindChild("Rect_Bg_Bottom");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            GameButton_VoucherBuy_Bottom = FindChildComponent<GameButton>("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice_Bottom = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher_Bottom = FindChildComponent<UILayoutResize>("Rect_Bg_Bottom/VoucherPayItem");
            #endregion
        }

        /// <summary>
        /// Subscribes to events, loads the gift list and chooses the page, then fills the whole
        /// window. If the list is null or empty, nothing below the load runs and every tab stays
        /// hidden.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // Each subscription made here is removed in OnClose, so the two methods must stay
            // paired.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.AddListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.AddListener(OnConfirmClickBottom);
            GameButton_BottomBuy.onEnableClick.AddListener(OnClickBottomBuy);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.AddListener(OnClickVoucherPayBottom);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            if (Data != null)
            {
                mParam = (Param)Data;
            }
            // Key example: player ID 1001 and giftSn 5 read "Page_1001_5"; a missing key gives 0.
            currentPage = PlayerPrefs.GetInt($"Page_{PlayerModel.Instance.ID}_{mParam.giftSn}", 0);
			m_DGiftInfos = HotGiftModel.GetGiftInfoList(2501, mParam.giftSubType, mParam.giftSubType2);
            if (m_DGiftInfos != null&&m_DGiftInfos.Count>0)
            {
                // The bottom gift is taken from the end of the list. SelectPage rejects any index
                // above GiftCount, so this gift is never offered as a page.
                _DGiftInfoBottom = m_DGiftInfos[GiftCount];
                _ConfSellBottom = ConfSell.Get(_DGiftInfoBottom.sn);
                _ShopGemsItemBottom = ShopModel.Instance.GetShopGemsItem(_DGiftInfoBottom.sn);

                // A saved page is reused when it lies between 1 and the list count, and is turned
                // into a zero-based index for the lookup.
                if (currentPage > 0 && currentPage <= m_DGiftInfos.Count)
                {
                    int index = currentPage - 1;
                    SetIniteViewData(currentPage, m_DGiftInfos[index]);
                }
                else
                {
                    // Otherwise the scan runs from the last selectable page down and takes the
                    // first one still in stock. Example: pages 1 to 3, where page 3 is bought 1 of
                    // 1 and page 2 bought 0 of 1, selects page 2.
                    for (int i = GiftCount - 1; i >= 0; i--)
                    {
                        DGiftInfo m_DGiftInfo = m_DGiftInfos[i];
                        ConfSell m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);

                        if (m_DGiftInfo.buyedAmount < m_ConfSell.limitNum)
                        {
                            SetIniteViewData(i + 1, m_DGiftInfo);
                            break;
                        }
                    }

                    // m_ConfSell here is the field, because the loop's local of the same name only
                    // hides it inside the loop. SetIniteViewData sets the field, so null means no
                    // page with stock was found and the last selectable page is used.
                    if (m_ConfSell == null && GiftCount > 0)
                    {
                        DGiftInfo m_DGiftInfo = m_DGiftInfos[GiftCount - 1];
                        SetIniteViewData(GiftCount, m_DGiftInfo);
                    }
                }

                // An upcoming sn is kept only when it has no gift info yet and its config matches
                // the current page's group, type 2501 and both subtypes. The test needs
                // m_ConfSell, so with no page chosen none are kept.
                List<int> willOpenSellSnList = GiftModel.Instance.GetWillOpenSnList();
                this.willOpenSellSnList.Clear();
                if (willOpenSellSnList != null)
                {
                    List<int> sellSnList = new List<int>();
                    for (var i = 0; i < willOpenSellSnList.Count; i++)
                    {
                        DGiftInfo giftInfo = GiftModel.Instance.GetGift(willOpenSellSnList[i]);
                        if (giftInfo == null)
                        {
                            ConfSell itemConfSell = ConfSell.Get(willOpenSellSnList[i]);
                            if (itemConfSell != null && m_ConfSell != null && m_ConfSell.group == itemConfSell.group && itemConfSell.type == 2501 && itemConfSell.subtype == mParam.giftSubType && itemConfSell.subtype2 == mParam.giftSubType2)
                            {
                                sellSnList.Add(willOpenSellSnList[i]);
                            }
                        }
                    }

                    if (sellSnList != null && sellSnList.Count > 0)
                    {
                        this.willOpenSellSnList.AddRange(sellSnList);
                        // Sorting by sn fixes the order in which upcoming gifts fill the tabs.
                        ListUtil.Sort<int>(this.willOpenSellSnList, (int a, int b) => { return a.CompareTo(b); });
                        // Upcoming gift k after sorting goes to list index GiftCount + k, the tab
                        // for page GiftCount + k + 1. Indexes past the seventh tab are skipped.
                        // Example: GiftCount 3 with two upcoming gifts labels Page4 and Page5 with
                        // their open times.
                        for (var index = GiftCount; index < MaxCount; index++)
                        {
                            int willOpenSellSn = this.willOpenSellSnList[index - GiftCount];
                            long time = GiftModel.Instance.GetWillOpenGiftTime(willOpenSellSn);
                            if (index < pageList.Count)
                            {
                                pageList[index].SetPageText(time);
                            }
                        }
                    }
                }

                // UpdateView sets m_Instock and UpdateBottomInfo sets m_Instock_Bottom before
                // UpdateVoucherView reads both, so this order matters.
                SelectPage(currentPage);
                UpdateMainView();
                UpdateView();
                UpdateBottomInfo();
                UpdateVoucherView();
                ShowBottomReward();
            }
        }

        /// <summary>
        /// Makes the given one-based page current and loads its config and shop item. It changes no
        /// UI; the Update methods do that afterwards.
        /// </summary>
        void SetIniteViewData(int pageIndex, DGiftInfo dGiftInfo)
        {
            currentPage = pageIndex;
            m_DGiftInfo = dGiftInfo;
            m_ConfSell = ConfSell.Get(dGiftInfo.sn);
            m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(dGiftInfo.sn);
        }

        /// <summary>
        /// Fills the bottom reward row from the drop of the bottom gift, sizing items by how many
        /// rewards it has. It runs only from OnData, so notifications do not rebuild this row.
        /// </summary>
        void ShowBottomReward()
        {

            DDropInfo ddropInfo = GiftModel.Instance.GetGiftDrop(_ConfSellBottom.sn);
            
            if (ddropInfo!=null)
            {
                float rewardScale = 0;
                float spaceX =0;
                // Up to four rewards get full size and spacing 80, five get 0.9 and 40, and six
                // get 0.75 and 10. Any other count leaves both at their starting value of 0.
                if (ddropInfo.bonus.Count <= 4)
                {
                    rewardScale = 1;
                    spaceX = 80;
                }
                else if (ddropInfo.bonus.Count==5)
                {
                    rewardScale = 0.9f;
                    spaceX = 40;
                }
                else if (ddropInfo.bonus.Count == 6)
                {
                    rewardScale = 0.75f;
                    spaceX = 10;
                }
                bottomRewardLayoutGriGroup.spacing = spaceX;
                // The two effect backgrounds show only when there are zero or one rewards.
                awardBottomBg2.SetActive(ddropInfo.bonus.Count < 2);
                awardBottomBg1.SetActive(ddropInfo.bonus.Count < 2);
                CreateItem(ddropInfo.bonus, awardItemPrefabBottom, awardItemParentBottom, null, null,
                    rewardScale);
            }
        }

        /// <summary>
        /// Shows or hides the bottom panel and sets its stock, price button, sold-out text and
        /// remaining time from the bottom gift.
        /// </summary>
        void UpdateBottomInfo()
        {
            if (_DGiftInfoBottom!=null)
            {
                Rect_BottomGift.gameObject.SetActive(true);
                // A stock of zero or less counts as sold out in every check below.
                m_Instock_Bottom = _ConfSellBottom.limitNum - _DGiftInfoBottom.buyedAmount;
                if (_ShopGemsItemBottom != null)
                {
                    // sellType 1 uses GameButton_BottomBuy with uiPrice, which goes through
                    // OnClickBottomBuy to a recharge order. Other types use
                    // GameButton_Confirm_Bottom with showPrice, which OnConfirmClickBottom treats
                    // as a gem cost.
                    if (_ShopGemsItemBottom.sellType == 1)
                    {
                        GameButton_Confirm_Bottom.gameObject.SetActive(false);
                        GameButton_BottomBuy.gameObject.SetActive(true);
                        Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001",
                            m_Instock_Bottom);
                        Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                        GameButton_BottomBuy.SetButtonEnable(m_Instock_Bottom > 0);

                        if (m_Instock_Bottom > 0)
                        {
                            Text_BottomBuy.gameObject.SetActive(true);
                            Text_BottomSoldOut.gameObject.SetActive(false);
                            Text_BottomBuy.text = _ShopGemsItemBottom.uiPrice;
                        }
                        else
                        {
                            Text_BottomSoldOut.gameObject.SetActive(true);
                            Text_BottomBuy.gameObject.SetActive(false);
                            Text_BottomSoldOut.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }

                        // dispearTime is divided by 1000 before CurrentTimestamp is subtracted.
                        // Example: dispearTime 5,000,000 and timestamp 4,640 leave 360 seconds.
                        long endTime = _DGiftInfoBottom.dispearTime / 1000 - PlayerInfoModel.Instance.CurrentTimestamp;
                        // The bottom timer is refreshed only when this method runs, not on every
                        // frame. A negative remainder leaves the previous text in place.
                        if (endTime >= 0)
                        {
                            Text_Time_Bottom.text = TimeHelper.ToTimeText4((int)endTime);
                        }
                    }
                    else
                    {
                        // Same stock and sold-out handling as the sellType 1 branch, applied to
                        // the confirm button; the sold-out case also hides its icon.
                        GameButton_Confirm_Bottom.gameObject.SetActive(true);
                        GameButton_BottomBuy.gameObject.SetActive(false);
                        Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001",
                            m_Instock_Bottom);
                        Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                        GameButton_Confirm_Bottom.SetButtonEnable(m_Instock_Bottom > 0);
                        if (m_Instock_Bottom > 0)
                        {
                            Text_Confirm_Bottom.gameObject.SetActive(true);
                            Text_Sold_Out.gameObject.SetActive(false);
                            Text_Confirm_Bottom.text = _ShopGemsItemBottom.showPrice;
                        }
                        else
                        {
                            Text_Sold_Out.gameObject.SetActive(true);
                            Text_Confirm_Bottom.gameObject.SetActive(false);
                            GameButton_Confirm_Bottom_Image.SetActive(false);
                            Text_Sold_Out.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }

                        long endTime = _DGiftInfoBottom.dispearTime / 1000 - PlayerInfoModel.Instance.CurrentTimestamp;
                        if (endTime >= 0)
                        {
                            Text_Time_Bottom.text = TimeHelper.ToTimeText4((int)endTime);
                        }
                    }
                }
            }
            else
            {
                Rect_BottomGift.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Swaps normal buy buttons for voucher buttons wherever voucher pay applies. It depends on
        /// m_Instock and m_Instock_Bottom having been computed already.
        /// </summary>
        void UpdateVoucherView()
        {
            // With the switch off, only the voucher buttons are hidden. The confirm and buy
            // buttons keep the state set by the earlier Update methods.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // When voucher pay applies, the voucher button replaces the middle confirm. It is
                // disabled and shows the sold-out text once m_Instock is zero or less.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : 
                        LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The layout is rebuilt after the price text changes so the button resizes to
                    // the new text.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_Confirm_Middle.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }

            // Without a bottom shop item, only the bottom voucher button is hidden and the method
            // ends.
            if (_ShopGemsItemBottom == null)
            {
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                return;
            }
            // For sellType 1, voucher pay hides both other bottom buttons; otherwise
            // GameButton_BottomBuy is restored.
            if (_ShopGemsItemBottom.sellType==1)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(_ShopGemsItemBottom.voucherPrice))
                {
                    GameButton_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_BottomBuy.gameObject.SetActive(false);
                    GameButton_VoucherBuy_Bottom.gameObject.SetActive(true);
                    GameButton_VoucherBuy_Bottom.SetButtonEnable(m_Instock_Bottom>0);
                    if (_ShopGemsItemBottom!=null)
                    {
                        Text_VoucherPrice_Bottom.text = m_Instock_Bottom > 0 ? 
                            _ShopGemsItemBottom.voucherPrice : 
                            LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher_Bottom.ForceRebuildLayout();
                    }
                }
                else
                {
                    GameButton_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_BottomBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                }
            }
            else
            {
                // Other sell types repeat the confirm layout from UpdateBottomInfo, so the bottom
                // panel ends in the same state whichever method ran last.
                GameButton_Confirm_Bottom.gameObject.SetActive(true);
                GameButton_BottomBuy.gameObject.SetActive(false);
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001",
                    m_Instock_Bottom);
                Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                GameButton_Confirm_Bottom.SetButtonEnable(m_Instock_Bottom > 0);
                if (m_Instock_Bottom > 0)
                {
                    Text_Confirm_Bottom.gameObject.SetActive(true);
                    Text_Sold_Out.gameObject.SetActive(false);
                    Text_Confirm_Bottom.text = _ShopGemsItemBottom.showPrice;
                }
                else
                {
                    Text_Sold_Out.gameObject.SetActive(true);
                    Text_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_Confirm_Bottom_Image.SetActive(false);
                    Text_Sold_Out.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }

            }
        }

        #region 通知回调，各种信息刷新

        /// <summary>
        /// Redraws from the gift objects already loaded. It does not reload the gift list, reselect
        /// a tab, relabel upcoming tabs or rebuild the bottom rewards.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateMainView();
            UpdateView();
            UpdateBottomInfo();
            UpdateVoucherView();
        }

        #endregion

        /// <summary>
        /// Saves the page, removes every listener added in OnData, asks the message queue to check
        /// with this window's Id, then disposes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            // Saved before teardown so the next OnData for this player and giftSn opens on the
            // same page.
            PlayerPrefs.SetInt($"Page_{PlayerModel.Instance.ID}_{mParam.giftSn}", currentPage);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.RemoveListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.RemoveListener(OnConfirmClickBottom);
            GameButton_BottomBuy.onEnableClick.RemoveListener(OnClickBottomBuy);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.RemoveListener(OnClickVoucherPayBottom);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Fires on each RunTimer update but acts only on frames whose count is divisible by 10. At
        /// 60 frames per second the middle timer updates six times per second. Through SetEndTime
        /// this can close the window once the gift expires.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            SetEndTime();
        }

        /// <summary>
        /// Sets the selected page and lets every tab redraw its state. Returns false and changes
        /// nothing for an index above GiftCount, such as an upcoming tab or the bottom gift's
        /// position.
        /// </summary>
        public bool SelectPage(int index)
        {
            // Example: with GiftCount 3, index 4 returns false and index 3 is accepted. Index 0
            // also passes this check.
            if (index > GiftCount)
            {
                return false;
            }

            currentPage = index;
            for (int i = 0; i < pageList.Count; i++)
            {
                // Only currentPage and tab visuals change here; UpdateGiftData loads the matching
                // gift data.
                pageList[i].SelectPage(currentPage, GiftCount, m_ConfSell);
            }

            return true;
        }

        /// <summary>
        /// Loads data for currentPage and redraws the middle, bottom and voucher parts. It clamps
        /// the page to GiftCount but expects it to be at least 1, because currentPage - 1 indexes
        /// m_DGiftInfos. Backgrounds, title and tab sizes are not redrawn here.
        /// </summary>
        public void UpdateGiftData()
        {
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            int index = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[index];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
            UpdateBottomInfo();
            UpdateVoucherView();
        }

        /// <summary>
        /// Redraws stock, rewards and timer for the selected page, but only when both its config
        /// and gift info are loaded.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                ShowMiddleInfo();
                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// Applies the selected page's config to the backgrounds, frames, effect colors and title,
        /// then sizes and shows the tabs. Nothing changes without both config and gift info.
        /// </summary>
        private void UpdateMainView()
        {
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Image_MainBg.sprite =
                    ReplaceAssetManager.LoadSprite(IconType.Texture, m_ConfSell.bgImage);
                Image_MainBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_MainFrame1.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, m_ConfSell.bgImageFrame);
                Image_MainFrame2.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, m_ConfSell.bgImageFrame2);
                Image_MainFrame2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageFrameColor2);

                Image_SubBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, m_ConfSell.bgImage);
                Image_SubBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_SubFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, m_ConfSell.bgImageFrame);
                Image_SubEffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor);
                Image_SubEffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor2);

                Image_Group1EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor);
                Image_Group1EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor2);
                
                Image_Group2EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor);
                Image_Group2EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor2);
                
                Image_Group3EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor);
                Image_Group3EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor2);
                
                Image_Group4EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor);
                Image_Group4EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgEffectColor2);
                

                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // Both top corners of the gradient use nameColor1 and both bottom corners use
                // nameColor2, giving a vertical gradient.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                // More than three tabs switches to a compact layout: config spacing, 188-wide tabs
                // and the config scale. Three or fewer use spacing 150, 300-wide tabs and scale 1.
                // Example: MaxCount 5 is compact.
                if (MaxCount > 3)
                {
                    pageLayoutGroup.spacing = m_ConfSell.rewardSpacingX;
                    for (int i = 0; i < pageList.Count; i++)
                    {
                        PageSignGiftPage page = pageList[i];
                        if (i < MaxCount)
                        {
                            // The selected tab is 133 tall and the others are 120. Because the
                            // one-based currentPage is compared with each tab's pageIndex,
                            // currentPage 0 leaves every tab at 120.
                            int sizeDetale = currentPage == page.pageIndex ? 133 : 120;
                            page.pageGo.SetActive(true);
                            page.pageBg.rectTransform.sizeDelta = new Vector2(188, sizeDetale);
                            page.RectTrans_Text.sizeDelta = new Vector2(150, 110);
                            float scale = m_ConfSell.onlySize;
                            page.pageGo.transform.localScale = new Vector3(scale, scale, scale);
                        }
                        else
                        {
                            page.pageGo.SetActive(false);
                        }
                    }
                }
                else
                {
                    pageLayoutGroup.spacing = 150;
                    for (int i = 0; i < pageList.Count; i++)
                    {
                        PageSignGiftPage page = pageList[i];
                        if (i < MaxCount)
                        {
                            int sizeDetale = currentPage == page.pageIndex ? 133 : 120;
                            page.pageGo.SetActive(true);
                            page.pageBg.rectTransform.sizeDelta = new Vector2(300, sizeDetale);
                            page.RectTrans_Text.sizeDelta = new Vector2(262, 110);
                            page.pageGo.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            page.pageGo.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes m_Instock for the selected page and sets the middle stock label, button state
        /// and button text.
        /// </summary>
        private void ShowMiddleInfo()
        {
            m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
            Text_Stock_Middle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            Text_Stock_Middle.gameObject.SetActive(m_Instock > 0);
            GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
            if (m_Instock > 0)
            {
                // The price is written only when a shop item exists; otherwise the button keeps
                // its previous text.
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm_Middle.text = m_ShopGemsItem.uiPrice;
                }
            }
            else
            {
                Text_Confirm_Middle.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }
        }

        /// <summary>
        /// Chooses one of four reward layouts from the drop of the selected gift and fills it. With
        /// no drop, the groups keep their previous state.
        /// </summary>
        private void SetAwardItems()
        {
            DDropInfo gift = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
            if (gift != null)
            {
                // Both diamond labels get the same text, formatted from the first itemDesc entry,
                // so the config must have at least one.
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]),
                    gift.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]),
                    gift.diamond);
                int itemCount = gift.bonus.Count;
                // With diamonds, Group1 shows when there are no bonus items and Group2 when there
                // are some. Without diamonds, Group4 shows for two or more items, with the first
                // one large in the NoDiamond slot, and Group3 shows otherwise, including for zero
                // items.
                if (gift.diamond > 0)
                {
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(itemCount <= 0);
                    Reward_Group2.SetActive(itemCount > 0);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    if (itemCount > 0)
                    {
                        CreateItem(gift.bonus, awardItemPrefab, awardItemParent);
                    }
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    if (itemCount > 1)
                    {
                        Reward_Group4.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group4/Items");
                        GameObject parentMid = FindChild("Rect_Reward/Group4/NoDiamond");
                        awardItemPrefab = FindChild("Rect_Reward/Group4/Item");
                        GameObject awardItemBig = FindChild("Rect_Reward/Group4/Item1");
                        CreateItem(gift.bonus, awardItemPrefab, awardItemParent, parentMid, awardItemBig);
                    }
                    else
                    {
                        Reward_Group3.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group3/Items");
                        awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                        CreateItem(gift.bonus, awardItemPrefab, awardItemParent);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the children of parent, and of parentMid when given, with one item per bonus.
        /// The first bonus goes to parentMid using prefab2 when parentMid is set.
        /// </summary>
        private void CreateItem(List<DBonus> list, GameObject prefab, GameObject parent, GameObject parentMid = null,
            GameObject prefab2 = null, float rewardScale = 1f)
        {
            int itemCount = list.Count;
            // Children are removed immediately so the old items are gone before the new ones are
            // added. Example: three bonuses with parentMid set give one big item in parentMid and
            // two in parent.
            UnityUtil.ClearChildrenImmediate(parent.transform);
            if (parentMid != null)
            {
                UnityUtil.ClearChildrenImmediate(parentMid.transform);
            }

            for (int i = 0; i < itemCount; i++)
            {
                DBonus item = list[i];
                if (parentMid != null && i == 0)
                {
                    CreateAwardItem(item.type, item.amountType, item.amount, rewardScale, prefab2, parentMid);
                }
                else
                {
                    CreateAwardItem(item.type, item.amountType, item.amount, rewardScale, prefab, parent);
                }
            }
        }
        
        /// <summary>
        /// Shows the remaining time of the selected gift. It closes the window when the time has
        /// run out or no gift is selected.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // Same seconds calculation as the bottom timer.
                long endTime = m_DGiftInfo.dispearTime / 1000 - PlayerInfoModel.Instance.CurrentTimestamp;
                if (endTime >= 0)
                {
                    Text_Time_Middle.text = TimeHelper.ToTimeText4((int)endTime);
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
        /// Reports a show collection for the current config when one is loaded, then hides this
        /// window. OnCloseClick and expiry both go through here.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0);
            }

            WindowManager.HideWindow(HotWindowType.Window_PageSignGift);
        }

        /// <summary>
        /// Adds an instance of prefab under parent and passes the bonus type, amountType (as
        /// itemId), amount and scale to its AwardItemScript1; the prefab must carry that component.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, GameObject prefab, GameObject parent)
        {
            UGUIHelper.AddChild(parent, prefab).GetComponent<AwardItemScript1>()
                .SetItemData(type, itemId, itemNum, scale);
        }

        #region 点击事件

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Buys the selected page's gift through the recharge order path.
        /// </summary>
        private void OnConfirmClickMiddle()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }
        
        private void OnClickBottomBuy()
        {
            BuyCollection(_ShopGemsItemBottom, _ConfSellBottom);
        }
        /// <summary>
        /// Gem path for bottom gifts whose sellType is not 1. int.Parse throws if showPrice is not
        /// integer text. Example: showPrice "300" with 250 gems shows the tip; with 300 gems it
        /// sends the purchase message.
        /// </summary>
        private void OnConfirmClickBottom()
        {
            if (_ShopGemsItemBottom != null)
            {
                int price = int.Parse(_ShopGemsItemBottom.showPrice);
                if (PlayerModel.Instance.Gem < price)
                {
                    GemNotEnoughTip();
                }
                else
                {
                    CSBuyNoRechargeGift msg = new CSBuyNoRechargeGift {sn = _ShopGemsItemBottom.sn};
                    Functions.Net.Send(msg, true);
                }
            }
        }

        /// <summary>
        /// Opens a confirm dialog. Its OK opens the shop on the gem tab, and closing that shop
        /// opens the diamond-insufficient window.
        /// </summary>
        private void GemNotEnoughTip()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                OK = () => { WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_Window_DiamondInsufficicent);

                        }
                    }
                ); },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.OpenTwiceNotarizeType_5,
                OKID = "insufficient_gems_panel_btn_001",
            });
        }

        /// <summary>
        /// Requests a recharge order for the shop item and records the buy. It also records a show
        /// collection when a config is given. A null shop item does nothing.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // In the Windows or macOS editor, a CSGmCmd carrying the item's sn is sent as
                // well; the normal order request below still runs.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd msg = new HotMsg.CSGmCmd();
                    msg.operateType = 25;
                    msg.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(msg);
                }
                
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                DataCollectionManager.Instance.SpecialSellBuyCollection((shopGemsItem.sn));
                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            ClickVoucherPay(m_ShopGemsItem);
        }

        private void OnClickVoucherPayBottom()
        {
            ClickVoucherPay(_ShopGemsItemBottom);
        }

        /// <summary>
        /// Opens the voucher pay window for the item, passing this window's Id and original Data. A
        /// null item does nothing.
        /// </summary>
        private void ClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data,
                });
            }
        }

        #endregion
    }
}
