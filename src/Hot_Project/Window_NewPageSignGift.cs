/*
 * Shows a paged gift purchase window in which each page pairs one top gift with one bottom gift,
 * with optional extra tabs for gifts that have not opened yet. OnData reads the Param, splits the
 * gift list by ConfSell.layout into top and bottom lists, and picks the starting page from a saved
 * PlayerPrefs value or from the last page that still has stock. It then appends tabs for upcoming
 * gifts. UpdateGiftData loads the pair for currentPage into the m_*Top and m_*Bottom fields, which
 * UpdateView, UpdateMainView, the countdown and every click handler read. OnOpen and OnClose add
 * and remove the button, timer and notification listeners in matching pairs, and OnClose saves
 * currentPage so the next open resumes on that page.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Hot_Project
{
    public class Window_NewPageSignGift : UIWindow
    {
        /// <summary>
        /// Every gift info returned for the Param's subtype pair; replaced on each OnData call.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();
        /// <summary>
        /// Gifts whose config layout equals GIFT_LAYOUT_TOP, kept in the order the model returned
        /// them; index i is paired with index i of the bottom list to form page i + 1.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfoTopList = new List<msg.DGiftInfo>();
        /// <summary>
        /// Every gift whose layout is not GIFT_LAYOUT_TOP, so any layout value other than
        /// GIFT_LAYOUT_BOTTOM also lands here.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfoBottomList = new List<msg.DGiftInfo>();
        /// <summary>
        /// The seven page tabs built in OnInit from Button_Group/Page1 to Page7; list index 0 holds
        /// the tab for page 1.
        /// </summary>
        private List<NewPageSignGiftPage> pageList;
        /// <summary>
        /// One-based page number, where 0 means nothing is selected; saved per player ID and giftSn
        /// when the window closes.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Number of complete top and bottom pairs; entries past this in the longer list are never
        /// shown. For example, 3 top and 2 bottom gifts give 2 pages.
        /// </summary>
        private int GiftCount => Mathf.Min(m_DGiftInfoTopList.Count, m_DGiftInfoBottomList.Count);
        /// <summary>
        /// Paired pages plus upcoming gifts, which is the number of tabs UpdateMainView activates.
        /// For example, 2 pairs and 1 upcoming sn give 3 tabs.
        /// </summary>
        private int MaxCount => GiftCount + willOpenSellSnList.Count;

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
        private Image Image_SubFrame2;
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
        /// <summary>
        /// Found once in OnInit and public, so code holding this window can reach the selection
        /// effect.
        /// </summary>
        public Transform selectEffectTf;

        private GameObject Rect_BottomGift;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        /// <summary>
        /// Rebuilt after the voucher price text changes, so the voucher item resizes to fit the new
        /// text.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;
        private GameButton GameButton_VoucherBuy_Bottom;
        private TextMeshProUGUI Text_VoucherPrice_Bottom;
        private UILayoutResize mUILayoutResize4Voucher_Bottom;

        private HorizontalLayoutGroup pageLayoutGroup;
        /// <summary>
        /// Its spacing is set by ShowBottomReward from the number of bottom rewards.
        /// </summary>
        private HorizontalLayoutGroup bottomRewardLayoutGriGroup;

        private ConfSell m_ConfSellTop;
        private ConfSell m_ConfSellBottom;
        private msg.DGiftInfo m_DGiftInfoTop;
        private msg.DGiftInfo m_DGiftInfoBottom;
        private ShopGemsItem m_ShopGemsItemTop;
        private ShopGemsItem m_ShopGemsItemBottom;
        /// <summary>
        /// Sorted sns of upcoming top-layout gifts that share the chosen top gift's group and
        /// subtypes; each one gets a tab after the paired pages.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();

        /// <summary>
        /// Copied from Data in OnData; when Data is null the value from the previous call stays.
        /// </summary>
        private Param mParam;
        /// <summary>
        /// Remaining top stock, limitNum minus buyedAmount. ShowMiddleInfo sets it and
        /// UpdateVoucherView reads it, so ShowMiddleInfo must run first.
        /// </summary>
        private int m_Instock;
        /// <summary>
        /// Remaining bottom stock, set by UpdateBottomInfo before UpdateVoucherView reads it.
        /// </summary>
        private int m_Instock_Bottom;

        /// <summary>
        /// A gift goes to the top list only when its ConfSell.layout equals GIFT_LAYOUT_TOP; the
        /// split in OnData sends every other layout to the bottom list.
        /// </summary>
        private const int GIFT_LAYOUT_TOP = 1209;
        private const int GIFT_LAYOUT_BOTTOM = 1205;

        /// <summary>
        /// Window opening data passed through Data. giftSn keys the saved page, and the two
        /// subtypes filter both the gift list and the upcoming gifts.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }
        /// <summary>
        /// Runs once before any data arrives and caches every child by path, so later methods use
        /// fields instead of searching. All tabs start hidden until UpdateMainView turns on as many
        /// as MaxCount needs.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            pageList = new List<NewPageSignGiftPage>();
            // Exactly seven tabs exist; OnData checks i < pageList.Count, so upcoming entries past
            // the seventh get no tab.
            for (int i = 1; i <= 7; i++)
            {
                GameObject pageGo = FindChild($"Button_Group/Page{i}");
                NewPageSignGiftPage page = new NewPageSignGiftPage(this, pageGo, i);
                page.pageGo.SetActive(false);
                pageList.Add(page);
            }
            Image_MainBg = FindChildComponent<Image>("Image_MainBg");
            Image_MainFrame1 = FindChildComponent<Image>("Rect_Bg_Top/Image_MainFrame1");
            Image_MainFrame2 = FindChildComponent<Image>("Rect_Bg_Top/Image_MainFrame2");
            Image_SubBg = FindChildComponent<Image>("Rect_Bg_Bottom/Image_SubBg");
            Image_SubFrame = FindChildComponent<Image>("Rect_Bg_Bottom/Image_SubFrame");
            Image_SubFrame2 = FindChildComponent<Image>("Rect_Bg_Bottom/Image_SubFrame2");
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
            // All four groups use the same relative effect paths, so each lookup is scoped to its
            // own group object.
            Image_Group1EffectBg1 = FindChildComponent<Image>("Rect_Effect/Image_Bg1", Reward_Group1);
            Image_Group1EffectBg2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2", Reward_Group1);
            Image_Group2EffectBg1 = FindChildComponent<Image>("Rect_Effect/Image_Bg1", Reward_Group2);
            Image_Group2EffectBg2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2", Reward_Group2);
            Image_Group3EffectBg1 = FindChildComponent<Image>("Rect_Effect/Image_Bg1", Reward_Group3);
            Image_Group3EffectBg2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2", Reward_Group3);
            Image_Group4EffectBg1 = FindChildComponent<Image>("Rect_Effect/Image_Bg1", Reward_Group4);
            Image_Group4EffectBg2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2", Reward_Group4);

            Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
            awardItemPrefabBottom = FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Item");
            awardItemParentBottom = FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Items");
            bottomRewardLayoutGriGroup = FindChildComponent<HorizontalLayoutGroup>("Rect_Bg_Bottom/Rect_Reward_Buttom/Items");
            awardBottomBg2 = FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg2");
            awardBottomBg1 = FindChild("Rect_Bg_Bottom/Rect_Reward_Buttom/Rect_Effect/Image_Bg1");

            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

            pageLayoutGroup = FindChildComponent<HorizontalLayoutGroup>("Button_Group");
            Rect_BottomGift = FindChild("Rect_Bg_Bottom");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            GameButton_VoucherBuy_Bottom = FindChildComponent<GameButton>("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice_Bottom = FindChildComponent<TextMeshProUGUI>("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher_Bottom = FindChildComponent<UILayoutResize>("Rect_Bg_Bottom/VoucherPayItem");
        }

        /// <summary>
        /// Rebuilds the page model on each data delivery. It splits the lists, chooses a page, adds
        /// upcoming tabs, loads and draws the chosen pair, and then applies the theme.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                mParam = (Param)Data;
            }
            // The key combines player ID and giftSn, so each account and gift window keeps its own
            // page; 0 is returned when nothing was saved.
            currentPage = PlayerPrefs.GetInt(string.Format("Page_{0}_{1}", PlayerModel.Instance.ID, mParam.giftSn), 0);
            // A null or empty result leaves both lists empty, so GiftCount is 0 and only
            // UpdateMainView runs below.
            m_DGiftInfos = HotGiftModel.GetGiftInfoList(4601, mParam.giftSubType, mParam.giftSubType2);
            m_DGiftInfoTopList.Clear();
            m_DGiftInfoBottomList.Clear();
            if (m_DGiftInfos != null && m_DGiftInfos.Count > 0)
            {
                for (int i = 0; i < m_DGiftInfos.Count; i++)
                {
                    // Only the layout field decides the list, so order within each list follows
                    // the model's order.
                    var m_ConfSell = ConfSell.Get(m_DGiftInfos[i].sn);
                    if (m_ConfSell.layout == GIFT_LAYOUT_TOP)
                    {
                        m_DGiftInfoTopList.Add(m_DGiftInfos[i]);
                    }
                    else
                    {
                        m_DGiftInfoBottomList.Add(m_DGiftInfos[i]);
                    }
                }
            }

            // With no complete pair no page is chosen, but UpdateMainView still runs with whatever
            // top config the fields already hold.
            if (GiftCount > 0)
            {
                // The saved page is reused only if it lies inside both lists. For example, a saved
                // page 3 with only 2 pairs falls to the backward search in the else branch.
                if (currentPage > 0 && currentPage <= m_DGiftInfoTopList.Count
                    && currentPage <= m_DGiftInfoBottomList.Count)
                {
                    var index = currentPage - 1;
                    var dGiftInfoTop = m_DGiftInfoTopList[index];
                    var dGiftInfoBottom = m_DGiftInfoBottomList[index];
                    var m_ConfSell = ConfSell.Get(dGiftInfoTop.sn);
                    var m_ConfSell2 = ConfSell.Get(dGiftInfoBottom.sn);
                    // A page counts as buyable if either its top or its bottom gift is below its
                    // purchase limit; the saved page is kept only in that case.
                    if (dGiftInfoTop.buyedAmount < m_ConfSell.limitNum || dGiftInfoBottom.buyedAmount < m_ConfSell2.limitNum)
                    {
                        SetIniteViewData(currentPage, m_DGiftInfoTopList[index], m_DGiftInfoBottomList[index]);
                    }
                    else
                    {
                        // find the last one but not ok
                        for (int i = GiftCount - 1; i >= 0; i--)
                        {
                            // Scans from the last pair backward and stops at the highest page with
                            // stock left. For example, with pages 1 to 3 where page 3 is sold out
                            // and page 2 still has top stock, page 2 is chosen.
                            dGiftInfoTop = m_DGiftInfoTopList[i];
                            dGiftInfoBottom = m_DGiftInfoBottomList[i];
                            m_ConfSell = ConfSell.Get(dGiftInfoTop.sn);
                            m_ConfSell2 = ConfSell.Get(dGiftInfoBottom.sn);
                            if (dGiftInfoTop.buyedAmount < m_ConfSell.limitNum || dGiftInfoBottom.buyedAmount < m_ConfSell2.limitNum)
                            {
                                SetIniteViewData(i + 1, dGiftInfoTop, dGiftInfoBottom);
                                break;
                            }
                        }
                        // A null m_ConfSellTop here is taken to mean the loop found no page with
                        // stock.
                        if (m_ConfSellTop == null)
                        {
                            // all are ok, place in the last page.
                            dGiftInfoTop = m_DGiftInfoTopList[GiftCount - 1];
                            dGiftInfoBottom = m_DGiftInfoBottomList[GiftCount - 1];
                            // When every pair is sold out, the last page is shown; for example, 3
                            // pairs all at their limits give page 3.
                            SetIniteViewData(GiftCount, dGiftInfoTop, dGiftInfoBottom);
                        }
                    }
                }
                else
                {
                    // find the last one but not ok
                    for (int i = GiftCount - 1; i >= 0; i--)
                    {
                        msg.DGiftInfo dGiftInfoTop = m_DGiftInfoTopList[i];
                        msg.DGiftInfo dGiftInfoBottom = m_DGiftInfoBottomList[i];
                        ConfSell m_ConfSell = ConfSell.Get(dGiftInfoTop.sn);
                        ConfSell m_ConfSell2 = ConfSell.Get(dGiftInfoBottom.sn);
                        // Same buyable rule as the saved-page branch, used when the saved page is
                        // 0 or out of range.
                        if (dGiftInfoTop.buyedAmount < m_ConfSell.limitNum || dGiftInfoBottom.buyedAmount < m_ConfSell2.limitNum)
                        {
                            SetIniteViewData(i + 1, dGiftInfoTop, dGiftInfoBottom);
                            break;
                        }
                    }
                    if (m_ConfSellTop == null)
                    {
                        // all are ok, place in the last page.
                        msg.DGiftInfo dGiftInfoTop = m_DGiftInfoTopList[GiftCount - 1];
                        msg.DGiftInfo dGiftInfoBottom = m_DGiftInfoBottomList[GiftCount - 1];
                        SetIniteViewData(GiftCount, dGiftInfoTop, dGiftInfoBottom);
                    }
                }

                // Upcoming gifts are filtered against m_ConfSellTop.group, which the page choice
                // above has set whenever GiftCount is above 0.
                List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                willOpenSellSnList.Clear();
                if (willOpenSnList != null)
                {
                    List<int> gifSnList = new List<int>();
                    for (int i = 0; i < willOpenSnList.Count; i++)
                    {
                        // 没有购买过的购买礼包
                        int sn = willOpenSnList[i];
                        // An sn that already has a gift record is skipped, so only sns with no
                        // record become upcoming tabs.
                        msg.DGiftInfo gift = Singleton<GiftModel>.Instance.GetGift(sn);
                        if (gift == null)
                        {
                            ConfSell willOpenConfSell = ConfSell.Get(sn);
                            // An upcoming sn must match the group, the NewPageSignGift type, both
                            // Param subtypes and the top layout all at once.
                            if (willOpenConfSell != null
                                && m_ConfSellTop.group == willOpenConfSell.group
                                && willOpenConfSell.type == HotGiftType.NewPageSignGift
                                && willOpenConfSell.subtype == mParam.giftSubType
                                && willOpenConfSell.subtype2 == mParam.giftSubType2
                                && willOpenConfSell.layout == GIFT_LAYOUT_TOP)
                            {
                                gifSnList.Add(willOpenSnList[i]);
                            }
                        }
                    }
                    if (gifSnList != null && gifSnList.Count > 0)
                    {
                        willOpenSellSnList.AddRange(gifSnList);
                        // Ascending sn order fixes the order of the upcoming tabs regardless of
                        // the order the model returned them in.
                        ListUtil.Sort(willOpenSellSnList, (a, b) =>
                        {
                            return a.CompareTo(b);
                        });
                        // Upcoming tabs start right after the paired ones, and i - insertIndex
                        // maps a tab back into the sorted list. For example, GiftCount 2 with two
                        // upcoming sns fills tabs 2 and 3 with their open times.
                        int insertIndex = GiftCount;
                        for (int i = insertIndex; i < MaxCount; i++)
                        {
                            int sn = willOpenSellSnList[(i - insertIndex)];
                            long time = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn);
                            // Upcoming entries beyond the seventh tab are skipped instead of
                            // indexing past pageList.
                            if (i < pageList.Count)
                            {
                                pageList[i].SetPageText(time);
                            }
                        }
                    }
                }
                // UpdateGiftData clamps currentPage and reloads the pair before SelectPage hands
                // m_ConfSellTop to every tab.
                UpdateGiftData();
                SelectPage(currentPage);
            }
            // Runs last so the title, backgrounds and tab sizes use the chosen page's top config
            // and a MaxCount that already includes the upcoming tabs.
            UpdateMainView();
        }
        /// <summary>
        /// Each listener added here has a matching removal in OnClose; the pairs must stay balanced
        /// or handlers would fire twice after a reopen.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.AddListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.AddListener(OnConfirmClickBottom);
            GameButton_BottomBuy.onEnableClick.AddListener(OnClickBottomBuy);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.AddListener(OnClickVoucherPayBottom);
            // Gift updates redraw using the cached pair; the lists and the page choice are not
            // rebuilt until OnData runs again.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        #region Initial

        /// <summary>
        /// Sets currentPage and caches both gift infos, configs and shop items without drawing
        /// anything; drawing happens later through UpdateGiftData.
        /// </summary>
        private void SetIniteViewData(int pageIndex, msg.DGiftInfo dGiftInfoTop, msg.DGiftInfo dGiftInfoBottom)
        {
            currentPage = pageIndex;
            m_DGiftInfoTop = dGiftInfoTop;
            m_ConfSellTop = ConfSell.Get(dGiftInfoTop.sn);
            m_ShopGemsItemTop = Singleton<ShopModel>.Instance.GetShopGemsItem(dGiftInfoTop.sn);

            m_DGiftInfoBottom = dGiftInfoBottom;
            m_ConfSellBottom = ConfSell.Get(dGiftInfoBottom.sn);
            m_ShopGemsItemBottom = Singleton<ShopModel>.Instance.GetShopGemsItem(dGiftInfoBottom.sn);
        }
        /// <summary>
        /// Counts the bottom rewards the same way CreateItemForBottom creates them, one per
        /// positive resource plus one per bonus, and picks scale and spacing from that count. For
        /// example, diamond, food and 3 bonuses make 5, which gives scale 0.9 and spacing 40.
        /// </summary>
        private void ShowBottomReward()
        {
            // 从底部显示物品表中获取底部礼包。
            msg.DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSellBottom.sn);
            if (dropInfo != null)
            {
                // 统计物品的数量和显示。
                int count = 0;
                if (dropInfo.diamond > 0)
                {
                    count++;
                }
                if (dropInfo.food > 0)
                {
                    count++;
                }
                if (dropInfo.iron > 0)
                {
                    count++;
                }
                if (dropInfo.farmer > 0)
                {
                    count++;
                }
                if (dropInfo.exp > 0)
                {
                    count++;
                }
                count += dropInfo.bonus.Count;

                float rewardScale = 0;
                float widthScale = 0;
                // 设置odrop水平的缩放值和显示间隙。
                if (count <= 4)
                {
                    rewardScale = 1.0f;
                    widthScale = 80;
                }
                else if (count == 5)
                {
                    rewardScale = 0.9f;
                    widthScale = 40;
                }
                else if (count == 6)
                {
                    rewardScale = 0.75f;
                    widthScale = 10;
                }
                bottomRewardLayoutGriGroup.spacing = widthScale;

                // The two effect backgrounds show only when there are zero or one rewards.
                awardBottomBg2.SetActive(count < 2);
                awardBottomBg1.SetActive(count < 2);
                // 实例化底部奖励物品
                CreateItemForBottom(dropInfo, awardItemPrefabBottom, awardItemParentBottom, rewardScale);
            }
        }
        /// <summary>
        /// Fills the bottom section. A Normal sellType shows the buy button with uiPrice; any other
        /// sellType shows the confirm button with showPrice, which OnConfirmClickBottom parses as a
        /// gem cost. A null shop item keeps the section visible but leaves its buttons as they
        /// were.
        /// </summary>
        private void UpdateBottomInfo()
        {
            if (m_DGiftInfoBottom != null)
            {
                Rect_BottomGift.gameObject.SetActive(true);
                // Stock can go negative if buyedAmount exceeds the limit; every later check uses >
                // 0, so a negative value is shown as sold out.
                m_Instock_Bottom = m_ConfSellBottom.limitNum - m_DGiftInfoBottom.buyedAmount;
                if (m_ShopGemsItemBottom != null)
                {
                    if (m_ShopGemsItemBottom.sellType == (int)SellType.Normal)
                    {
                        GameButton_Confirm_Bottom.gameObject.SetActive(false);
                        GameButton_BottomBuy.gameObject.SetActive(true);
                        Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock_Bottom);
                        Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                        GameButton_BottomBuy.SetButtonEnable(m_Instock_Bottom > 0);

                        if (m_Instock_Bottom > 0)
                        {
                            Text_BottomBuy.gameObject.SetActive(true);
                            Text_BottomSoldOut.gameObject.SetActive(false);
                            Text_BottomBuy.text = m_ShopGemsItemBottom.uiPrice;
                        }
                        else
                        {
                            Text_BottomSoldOut.gameObject.SetActive(true);
                            Text_BottomBuy.gameObject.SetActive(false);
                            Text_BottomSoldOut.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }

                        // dispearTime is in milliseconds and is divided down to seconds before
                        // subtracting the current timestamp. For example, dispearTime 90000 with
                        // timestamp 30 leaves 60 seconds. A negative result leaves the old text,
                        // while the top timer closes the window.
                        int leftTime = (int)(m_DGiftInfoBottom.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        if (leftTime >= 0)
                        {
                            Text_Time_Bottom.text = TimeHelper.ToTimeText4(leftTime);
                        }
                    }
                    else
                    {
                        GameButton_Confirm_Bottom.gameObject.SetActive(true);
                        GameButton_BottomBuy.gameObject.SetActive(false);
                        Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock_Bottom);
                        Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                        GameButton_Confirm_Bottom.SetButtonEnable(m_Instock_Bottom > 0);

                        if (m_Instock_Bottom > 0)
                        {
                            Text_Confirm_Bottom.gameObject.SetActive(true);
                            Text_Sold_Out.gameObject.SetActive(false);
                            Text_Confirm_Bottom.text = m_ShopGemsItemBottom.showPrice;
                        }
                        else
                        {
                            Text_Sold_Out.gameObject.SetActive(true);
                            Text_Confirm_Bottom.gameObject.SetActive(false);
                            // The confirm button's image is hidden once stock reaches zero.
                            GameButton_Confirm_Bottom_Image.SetActive(false);
                            Text_Sold_Out.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }

                        int leftTime = (int)(m_DGiftInfoBottom.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        if (leftTime >= 0)
                        {
                            Text_Time_Bottom.text = TimeHelper.ToTimeText4(leftTime);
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
        /// Runs after UpdateBottomInfo, and the button it enables here decides which bottom button
        /// remains visible. When the shop voucher switch is off, it hides both voucher buttons and
        /// returns before touching any other button.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                return;
            }


            if (m_ShopGemsItemTop != null)
            {
                // IsUseVoucherPay is asked per price. If it returns true, the voucher button
                // replaces the normal top button and is disabled with sold-out text when m_Instock
                // is 0 or below.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItemTop.voucherPrice))
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItemTop.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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

            // A null bottom item hides only the voucher button and keeps the bottom buttons as
            // UpdateBottomInfo left them.
            if (m_ShopGemsItemBottom == null)
            {
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);
                return;
            }
            if (m_ShopGemsItemBottom.sellType == (int)SellType.Normal)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItemBottom.voucherPrice))
                {
                    GameButton_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_BottomBuy.gameObject.SetActive(false);
                    GameButton_VoucherBuy_Bottom.gameObject.SetActive(true);
                    GameButton_VoucherBuy_Bottom.SetButtonEnable(m_Instock_Bottom > 0);
                    if (m_ShopGemsItemBottom != null)
                    {
                        Text_VoucherPrice_Bottom.text = m_Instock_Bottom > 0 ? m_ShopGemsItemBottom.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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
                GameButton_Confirm_Bottom.gameObject.SetActive(true);
                GameButton_BottomBuy.gameObject.SetActive(false);
                GameButton_VoucherBuy_Bottom.gameObject.SetActive(false);

                Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock_Bottom);
                Text_Stock_Bottom.gameObject.SetActive(m_Instock_Bottom > 0);
                GameButton_Confirm_Bottom.SetButtonEnable(m_Instock_Bottom > 0);

                if (m_Instock_Bottom > 0)
                {
                    Text_Confirm_Bottom.gameObject.SetActive(true);
                    Text_Sold_Out.gameObject.SetActive(false);
                    Text_Confirm_Bottom.text = m_ShopGemsItemBottom.showPrice;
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
        #endregion
        /// <summary>
        /// Notification handler; UpdateMainView reapplies the theme and tabs, and UpdateView
        /// redraws both sections.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateMainView();
            UpdateView();
        }
        /// <summary>
        /// Saves currentPage under the same key OnData reads, removes every listener added in
        /// OnOpen, checks the message queue for this window id, and then disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            PlayerPrefs.SetInt(string.Format("Page_{0}_{1}", PlayerModel.Instance.ID, mParam.giftSn), currentPage);
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.RemoveListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.RemoveListener(OnConfirmClickBottom);
            GameButton_BottomBuy.onEnableClick.RemoveListener(OnClickBottomBuy);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Bottom.onEnableClick.RemoveListener(OnClickVoucherPayBottom);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            Dispose(null);
        }

        #region Update First Display Content
        /// <summary>
        /// Throttles the countdown to every tenth frame.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 10 != 0)
                return;

            SetEndTime();
        }

        /// <summary>
        /// Returns false without changing anything when index exceeds GiftCount, so upcoming-gift
        /// tabs cannot be selected; 0 and lower values pass. It only updates the tabs and does not
        /// reload the cached gift pair.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
                return false;

            currentPage = index;
            for (int i = 0; i < pageList.Count; i++)
            {
                pageList[i].SelectPage(currentPage, GiftCount, m_ConfSellTop);
            }
            return true;
        }
        /// <summary>
        /// Clamps the page to the paired range, so currentPage 5 with 3 pairs becomes 3. When
        /// currentPage is 0 the index is -1, so both cached pairs keep their previous values before
        /// UpdateView runs.
        /// </summary>
        public void UpdateGiftData()
        {
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            var index = currentPage - 1;

            if (index >= 0 && index < m_DGiftInfoTopList.Count)
            {
                m_DGiftInfoTop = m_DGiftInfoTopList[index];
                m_ConfSellTop = ConfSell.Get(m_DGiftInfoTop.sn);
                m_ShopGemsItemTop = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfoTop.sn);
            }

            if (index >= 0 && index < m_DGiftInfoBottomList.Count)
            {
                m_DGiftInfoBottom = m_DGiftInfoBottomList[index];
                m_ConfSellBottom = ConfSell.Get(m_DGiftInfoBottom.sn);
                m_ShopGemsItemBottom = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfoBottom.sn);
            }

            UpdateView();
        }
        /// <summary>
        /// Draws only when all four cached values exist. ShowMiddleInfo and UpdateBottomInfo set
        /// the stock values that UpdateVoucherView reads, so they must run before it.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSellTop != null && m_DGiftInfoTop != null && m_ConfSellBottom != null && m_DGiftInfoBottom != null)
            {
                ShowMiddleInfo();
                SetAwardItems();

                UpdateBottomInfo();
                ShowBottomReward();
                UpdateVoucherView();

                SetEndTime();
            }
        }
        /// <summary>
        /// Takes every background, frame and effect colour from the top config and applies it to
        /// both the top and bottom sections.
        /// </summary>
        private void UpdateMainView()
        {
            if (m_ConfSellTop != null && m_DGiftInfoTop != null)
            {
                // Colours are given as HTML-style strings in the config and converted by
                // CommonUtil.GetColorFromHtml.
                Image_MainBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImage);
                Image_MainBg.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgImageColor);
                Image_MainFrame1.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImageFrame);
                Image_MainFrame2.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImageFrame2);
                Image_MainFrame2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgImageFrameColor2);

                Image_SubBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImage);
                Image_SubBg.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgImageColor);
                Image_SubFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImageFrame);
                Image_SubFrame2.sprite = ReplaceAssetManager.LoadSprite(IconType.BACKGROUND, m_ConfSellTop.bgImageFrame2);
                Image_SubFrame2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgImageFrameColor2);
                Image_SubEffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor);
                Image_SubEffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor2);

                Image_Group1EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor);
                Image_Group1EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor2);
                Image_Group2EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor);
                Image_Group2EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor2);
                Image_Group3EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor);
                Image_Group3EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor2);
                Image_Group4EffectBg1.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor);
                Image_Group4EffectBg2.color = CommonUtil.GetColorFromHtml(m_ConfSellTop.bgEffectColor2);

                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSellTop.name);
                // The gradient uses nameColor1 for both top corners and nameColor2 for both bottom
                // corners, with nameColor3 as the outline.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSellTop.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSellTop.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSellTop.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSellTop.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSellTop.nameColor3);

                // Three or fewer tabs get a wide fixed size with spacing 150 and scale 1. More
                // tabs use a narrower size with spacing and scale from the top config. In both
                // cases the selected tab is 133 high and the others are 120.
                if (MaxCount <= 3)
                {
                    pageLayoutGroup.spacing = 150;
                    for (int i = 0; i < pageList.Count; i++)
                    {
                        NewPageSignGiftPage pageGift = pageList[i];
                        if (i < MaxCount)
                        {
                            // pageIndex is compared with the one-based currentPage, so only the
                            // tab for the chosen page gets the taller background.
                            int y = currentPage == pageGift.pageIndex ? 133 : 120;
                            pageGift.pageGo.SetActive(true);
                            pageGift.pageBg.rectTransform.sizeDelta = new Vector2(300, y);
                            pageGift.RectTrans_Text.sizeDelta = new Vector2(262, 110);
                            pageGift.pageGo.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            pageGift.pageGo.SetActive(false);
                        }
                    }
                }
                else
                {
                    pageLayoutGroup.spacing = m_ConfSellTop.rewardSpacingX;
                    for (int i = 0; i < pageList.Count; i++)
                    {
                        NewPageSignGiftPage pageGift = pageList[i];
                        if (i < MaxCount)
                        {
                            int y = currentPage == pageGift.pageIndex ? 133 : 120;
                            pageGift.pageGo.SetActive(true);
                            pageGift.pageBg.rectTransform.sizeDelta = new Vector2(188, y);
                            pageGift.RectTrans_Text.sizeDelta = new Vector2(150, 110);
                            float scale = m_ConfSellTop.onlySize;
                            pageGift.pageGo.transform.localScale = new Vector3(scale, scale, scale);
                        }
                        else
                        {
                            pageGift.pageGo.SetActive(false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fills the top section's stock text and price, and disables its button when stock is 0 or
        /// below.
        /// </summary>
        private void ShowMiddleInfo()
        {
            // top
            m_Instock = m_ConfSellTop.limitNum - m_DGiftInfoTop.buyedAmount;
            Text_Stock_Middle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            Text_Stock_Middle.gameObject.SetActive(m_Instock > 0);
            GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
            if (m_Instock > 0)
            {
                // When the shop item is null, the button keeps its previous text.
                if (m_ShopGemsItemTop != null)
                {
                    Text_Confirm_Middle.text = m_ShopGemsItemTop.uiPrice;
                }
            }
            else
            {
                Text_Confirm_Middle.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }
        }

        /// <summary>
        /// 显示top礼包物品列表。
        /// </summary>
        private void SetAwardItems()
        {
            // Chooses the reward group. Diamonds alone use Group1, diamonds with bonuses use
            // Group2, no diamonds with two or more bonuses use Group4, and anything else uses
            // Group3. For example, no diamonds and 3 bonuses use Group4, with bonus 0 in the
            // NoDiamond slot.
            msg.DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSellTop.sn);
            if (dropInfo != null)
            {
                // Both diamond labels use the first itemDesc entry as a format string filled with
                // the diamond amount.
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSellTop.itemDesc[0]), dropInfo.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSellTop.itemDesc[0]), dropInfo.diamond);

                int count = dropInfo.bonus.Count;
                if (dropInfo.diamond > 0)
                {
                    // The parent and prefab fields are looked up again here because the other
                    // branches point them at Group3 or Group4.
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(count <= 0);
                    Reward_Group2.SetActive(count > 0);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);

                    if (count > 0)
                    {
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);

                    if (count > 1)
                    {
                        Reward_Group4.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group4/Items");
                        GameObject awardItemNoDiamond = FindChild("Rect_Reward/Group4/NoDiamond");
                        awardItemPrefab = FindChild("Rect_Reward/Group4/Item");
                        GameObject awardItem1 = FindChild("Rect_Reward/Group4/Item1");
                        // Item1 is the prefab for the separate first bonus in NoDiamond, and Item
                        // is used for the rest.
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent, awardItemNoDiamond, awardItem1);
                    }
                    else
                    {
                        Reward_Group3.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group3/Items");
                        awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                        CreateItem(dropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
            }
        }

        /// <summary>
        /// Clears both containers first so a redraw replaces old items instead of adding to them.
        /// When parentMid is given, the first bonus goes there using prefab2 and the others go into
        /// parent.
        /// </summary>
        private void CreateItem(List<msg.DBonus> list, GameObject prefab, GameObject parent, GameObject parentMid = null, GameObject prefab2 = null, float rewardScale = 1.0f)
        {
            int count = list.Count;

            UnityUtil.ClearChildrenImmediate(parent.transform);
            if (parentMid != null)
            {
                UnityUtil.ClearChildrenImmediate(parentMid.transform);
            }

            for (int i = 0; i < count; i++)
            {
                msg.DBonus bonus = list[i];
                if (parentMid != null && i == 0)
                {
                    CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, rewardScale, prefab2, parentMid);
                }
                else
                {
                    CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, rewardScale, prefab, parent);
                }
            }
        }
        /// <summary>
        /// Creates items in the order diamond, food, iron, farmer (as RECRUIT), exp and then
        /// bonuses, which matches the count ShowBottomReward used to choose the scale.
        /// </summary>
        private void CreateItemForBottom(msg.DDropInfo dropInfo, GameObject prefab, GameObject parent, float rewardScale = 1.0f)
        {
            UnityUtil.ClearChildrenImmediate(parent.transform);

            if (dropInfo != null)
            {
                if (dropInfo.diamond > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, dropInfo.diamond, rewardScale, prefab, parent);
                }
                if (dropInfo.food > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dropInfo.food, rewardScale, prefab, parent);
                }

                if (dropInfo.iron > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dropInfo.iron, rewardScale, prefab, parent);
                }
                if (dropInfo.farmer > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dropInfo.farmer, rewardScale, prefab, parent);
                }
                if (dropInfo.exp > 0)
                {
                    CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.EXP, dropInfo.exp, rewardScale, prefab, parent);
                }

                foreach (msg.DBonus bonus in dropInfo.bonus)
                {
                    CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, rewardScale, prefab, parent);
                }
            }
        }
        /// <summary>
        /// Called from OnUpdate and UpdateView. It closes the window once the top gift's time has
        /// run out, or when no top gift is cached.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfoTop != null)
            {
                int leftTime = (int)(m_DGiftInfoTop.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (leftTime >= 0)
                {
                    Text_Time_Middle.text = TimeHelper.ToTimeText4(leftTime);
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
        #endregion

        /// <summary>
        /// Records a show-collection event for the top config if one is cached, then hides the
        /// window by its WindowID.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSellTop != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSellTop.sn, 0, 0, 1, 0, 0);
            }

            WindowManager.HideWindow(WindowID.UI_WINDOW_TYPE_BUY_GIFT_NEW);
            return;
        }

        /// <summary>
        /// Adds a copy of the prefab under parent. The guild contribution reward type passes 10 as
        /// the fifth SetItemData argument, and every other type passes 1.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, GameObject prefab, GameObject parent)
        {
            AwardItemScript1 component = UGUIHelper.AddChild(parent, prefab, true).GetComponent<AwardItemScript1>();
            if (type == (int)RewardType.GUILD_WARRIORS_CONTRIBUTION_TYPE)
            {
                component.SetItemData(type, itemId, itemNum, scale, 10, false, -1f);
            }
            else
            {
                component.SetItemData(type, itemId, itemNum, scale, 1, false, -1f);
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }
        private void OnConfirmClickMiddle()
        {
            BuyCollection(m_ShopGemsItemTop, m_ConfSellTop);
        }

        private void OnClickBottomBuy()
        {
            BuyCollection(m_ShopGemsItemBottom, m_ConfSellBottom);
        }
        /// <summary>
        /// showPrice must be an integer string for int.Parse. If Gem is below that cost a tip
        /// opens; otherwise a CSBuyNoRechargeGift request with the bottom shop sn is sent.
        /// </summary>
        private void OnConfirmClickBottom()
        {
            if (m_ShopGemsItemBottom != null)
            {
                int needCost = int.Parse(m_ShopGemsItemBottom.showPrice);
                if (PlayerModel.Instance.Gem < needCost)
                {
                    GemNotEnoughTip();
                }
                else
                {
                    msg.CSBuyNoRechargeGift tempCSBuyNoRechargeGift = new msg.CSBuyNoRechargeGift();
                    tempCSBuyNoRechargeGift.sn = m_ShopGemsItemBottom.sn;
                    Net.Send(tempCSBuyNoRechargeGift, true);
                }
            }
        }


        /// <summary>
        /// Opens a confirmation dialog whose OK opens the gem shop; closing that shop opens window
        /// 2514.
        /// </summary>
        private void GemNotEnoughTip()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = delegate
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = delegate
                        {
                            WindowManager.ShowWindow(2514, null, null, -1, AlignType.Max);
                        }
                    }, null, -1, AlignType.Max);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.RECHARGE,
                OKID = "insufficient_gems_panel_btn_001",
            }, null, -1, AlignType.Max);
        }

        /// <summary>
        /// In the macOS or Windows editor it first sends a GM buy command with the sn. The recharge
        /// order request and the collection events follow on every platform, so the editor sends
        /// both.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    HotMsg.CSGmCmd data = new HotMsg.CSGmCmd
                    {
                        operateType = (int)GMOperateType.GMWEB_BUY_SHOP_ITME,
                    };
                    data.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(data, false);
                }
                // 请求充值订单
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                // 购买成功打点
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }
        private void OnClickVoucherPay()
        {
            ClickVoucherPay(m_ShopGemsItemTop);
        }

        private void OnClickVoucherPayBottom()
        {
            ClickVoucherPay(m_ShopGemsItemBottom);
        }
        /// <summary>
        /// Passes this window's Id and Data so the voucher window can return to this window with
        /// the same Param.
        /// </summary>
        private void ClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data,
                }, null, -1, AlignType.Max);
            }
        }
    }
}
