/*
 * Runs a popup that offers up to five gift packs in fixed slots Item1 to Item5, ordered as the
 * server lists them for the subtypes passed in Param. UpdateData matches the gifts that are
 * available now to that order and fills each slot's DGiftInfo, ConfSell and ShopGemsItem fields.
 * UpdateView turns those fields into a header, reward grids, paid, free or voucher buttons with
 * stock counts, a stacked layout and a countdown. Init binds every node once and records each
 * slot's design height and Y; opening registers listeners and draws; a gift-update notification
 * reruns the data and view steps. A per-frame timer refreshes the countdown every tenth frame and
 * hides the window once no gift is available or the last one in slot order has expired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using msg;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// Each slot has its own numbered group of fields (One/1 through Five/5), and slot N always
    /// maps to Root/Items/ItemN and to position N-1 in the server display order.
    /// </summary>
    public class Window_GeneraldutyUniteGift : UIWindow
    {
        /// <summary>
        /// Root panel whose height SetGiftItems sets to RootHeight plus the stacked height of the
        /// visible slots, so the frame grows or shrinks with the number of offers shown.
        /// </summary>
        private RectTransform Rect_Root;

        /// <summary>
        /// The five slot GameObjects, index i holding ItemN with N = i + 1. Init hides them all,
        /// and SetItemButtons activates each slot that has a ConfSell.
        /// </summary>
        private GameObject[] items;
        private RectTransform[] m_RectItems;  // 物品节点
        /// <summary>
        /// Heights and Y positions read once in Init, before any resizing. SetGiftItems uses these
        /// as the base for sizes and positions, so moving a slot on one pass does not shift it
        /// further on the next.
        /// </summary>
        private int[] m_RectItemOriginalSize_Y;   // 物品节点高度
        private int[] m_RectItemOriginalPos_Y;   // 物品节点Y坐标
        /// <summary>
        /// Height of the root panel with no slots counted. SetGiftItems adds the summed slot
        /// heights and gaps to this value.
        /// </summary>
        private float RootHeight = 450;  // 原来的高度

        private GameButton GameButton_Close;
        private Image Image_Frame;
        private Image Image_BgIcon;
        private TextMeshProUGUI Text_Time;
        private RectTransform Rect_Model;

        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;

        /// <summary>
        /// Template node cloned once per reward entry. SetAwardItems hides it first so the template
        /// itself never appears among the rewards.
        /// </summary>
        private GameObject Rect_Item;

        /// <summary>
        /// Slot 1 widgets: Content receives the reward clones, StockText shows purchases left,
        /// GameButton is the paid button with its price text, ModalBlocker covers the slot when its
        /// gift is not in the available list, and GameButton_Free is used when the shop item's
        /// sellType is not 1.
        /// </summary>
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private Image Image_OneBlock;
        private GameButton GameButton_OneFree;
        private TextMeshProUGUI Text_OneFree;

        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private Image Image_TwoBlock;
        private GameButton GameButton_TwoFree;
        private TextMeshProUGUI Text_TwoFree;

        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;
        private Image Image_ThreeBlock;
        private GameButton GameButton_ThreeFree;
        private TextMeshProUGUI Text_ThreeFree;

        private GameObject Rect_FourContent;
        private TextMeshProUGUI Text_FourStock;
        private GameButton GameButton_FourButton;
        private TextMeshProUGUI Text_FourButton;
        private Image Image_FourBlock;
        private GameButton GameButton_FourFree;
        private TextMeshProUGUI Text_FourFree;

        private GameObject Rect_FiveContent;
        private TextMeshProUGUI Text_FiveStock;
        private GameButton GameButton_FiveButton;
        private TextMeshProUGUI Text_FiveButton;
        private Image Image_FiveBlock;
        private GameButton GameButton_FiveFree;
        private TextMeshProUGUI Text_FiveFree;

        /// <summary>
        /// Panel-level limit text, filled only from slot 1's ConfSell.value1 in UpdateView.
        /// </summary>
        private TextMeshProUGUI StockText;
        /// <summary>
        /// Background image tinted with slot 1's bgImageColor.
        /// </summary>
        private Image Bg;

        private GameButton GameButton_VoucherBuy1;         //代金券购买按钮
        private TextMeshProUGUI Text_VoucherPrice1;
        /// <summary>
        /// Layout component on the voucher item. Its layout is rebuilt after the price text changes
        /// so the button fits the new text length.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher1;

        private GameButton GameButton_VoucherBuy2;         //代金券购买按钮
        private TextMeshProUGUI Text_VoucherPrice2;
        private UILayoutResize mUILayoutResize4Voucher2;

        private GameButton GameButton_VoucherBuy3;         //代金券购买按钮
        private TextMeshProUGUI Text_VoucherPrice3;
        private UILayoutResize mUILayoutResize4Voucher3;

        private GameButton GameButton_VoucherBuy4;         //代金券购买按钮
        private TextMeshProUGUI Text_VoucherPrice4;
        private UILayoutResize mUILayoutResize4Voucher4;

        private GameButton GameButton_VoucherBuy5;         //代金券购买按钮
        private TextMeshProUGUI Text_VoucherPrice5;
        private UILayoutResize mUILayoutResize4Voucher5;

        /// <summary>
        /// Gifts that are available now for the requested subtypes. Only these produce a non-null
        /// per-slot DGiftInfo, which enables buying and gives the end time.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Gift sns in server display order. Position j places the gift in slot j + 1, and
        /// positions past the fifth are ignored.
        /// </summary>
        private List<int> m_ShowGiftInfos = new List<int>();
        /// <summary>
        /// Always holds exactly five entries after UpdateData, in slot order, with null where a
        /// slot has no config. SetGiftItems needs its length to equal m_RectItems.
        /// </summary>
        private List<ConfSell> m_ConfSellList = new List<ConfSell>();
        /// <summary>
        /// Slot 1 state. DGiftInfo is set only when the gift is available. ConfSell and
        /// ShopGemsItem can still be filled from the display-order sn without it, and then the slot
        /// is drawn blocked and cannot be bought.
        /// </summary>
        private DGiftInfo m_DGiftInfo1 = null;
        private ConfSell m_ConfSell1 = null;
        private ShopGemsItem m_ShopGemsItem1 = null;
        private DGiftInfo m_DGiftInfo2 = null;
        private ConfSell m_ConfSell2 = null;
        private ShopGemsItem m_ShopGemsItem2 = null;
        private DGiftInfo m_DGiftInfo3 = null;
        private ConfSell m_ConfSell3 = null;
        private ShopGemsItem m_ShopGemsItem3 = null;
        private DGiftInfo m_DGiftInfo4 = null;
        private ConfSell m_ConfSell4 = null;
        private ShopGemsItem m_ShopGemsItem4 = null;
        private DGiftInfo m_DGiftInfo5 = null;
        private ConfSell m_ConfSell5 = null;
        private ShopGemsItem m_ShopGemsItem5 = null;
        /// <summary>
        /// The DGiftInfo of the last available slot in slot order. Example: slots 1 and 3 available
        /// gives slot 3. Its dispearTime drives the countdown and the auto-hide.
        /// </summary>
        private DGiftInfo m_CurDGiftInfo = null;
        /// <summary>
        /// Grid layout on each slot's reward Content. SetAwardItems sets its column or row
        /// constraint and spacing from the slot's ConfSell.
        /// </summary>
        private GridLayoutGroup Rect_RewardLayoutGroup1; //奖励预览子物体排列方式
        private GridLayoutGroup Rect_RewardLayoutGroup2; //奖励预览子物体排列方式
        private GridLayoutGroup Rect_RewardLayoutGroup3; //奖励预览子物体排列方式
        private GridLayoutGroup Rect_RewardLayoutGroup4; //奖励预览子物体排列方式
        private GridLayoutGroup Rect_RewardLayoutGroup5; //奖励预览子物体排列方式
        /// <summary>
        /// Sum of visible slot heights plus one 10-unit gap per visible slot, rebuilt from zero on
        /// every SetGiftItems call.
        /// </summary>
        float totalItemHeight = 0; //总物品节点高度
        int index = 0;
        /// <summary>
        /// Purchases left per slot. SetItemButtons computes these, and UpdateVoucherView reads them
        /// afterwards, so SetItemButtons must run first in each refresh.
        /// </summary>
        private int stockCount1;
        private int stockCount2;
        private int stockCount3;
        private int stockCount4;
        private int stockCount5;
        /// <summary>
        /// Runs once per window instance. It sets the open effect and binds all child nodes before
        /// any data or view step runs.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            Init();
        }

        #region 数据
        /// <summary>
        /// Window data passed through Data. giftSubType and giftSubType2 are forwarded together
        /// with the fixed gift type to HotGiftModel to pick the gift list and its display order.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }

        /// <summary>
        /// Keeps its previous value, or zeros if it was never set, when the window is shown with
        /// null Data.
        /// </summary>
        Param mParam;

        /// <summary>
        /// Unboxes the Param from Data and then loads all slot data, so the fields that UpdateView
        /// reads are ready.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                mParam = (Param)Data;
            }
            OpenData();
        }

        #endregion

        /// <summary>
        /// Registers the click, timer and notification handlers, then draws from the slot fields
        /// that UpdateData filled. Every handler added here is removed in OnClose through
        /// RemoveListener.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            // 添加监听
            AddListener();
         
            UpdateView();
        }
        /// <summary>
        /// Entry point for loading data when the window receives Data; it only forwards to
        /// UpdateData.
        /// </summary>
        private void OpenData()
        {
            UpdateData();
        }

        /// <summary>
        /// Rebuilds all slot state. Example: display order [A, B, C] and available [C, A] gives
        /// slot 1 A with DGiftInfo, slot 3 C with DGiftInfo, and slot 2 with only B's config and
        /// shop item, so it is drawn blocked. An sn listed twice in the display order places the
        /// same DGiftInfo in both slots.
        /// </summary>
        private void UpdateData()
        {
            m_DGiftInfos = HotGiftModel.GetGiftInfoList(2601, mParam.giftSubType, mParam.giftSubType2);//当前可显示的礼包
            m_ShowGiftInfos = HotGiftModel.GetShowGiftListBysubtype(2601, mParam.giftSubType, mParam.giftSubType2);//服务器下发显示顺序
            // Reset before matching, because a slot is assigned only when a match is found.
            // Without it, a gift that disappeared since the last refresh would keep its old slot.
            ClearData();
            //按服务器下发的排序 找到对应的DGiftInfo
            for (int i = 0; i < m_DGiftInfos.Count; i++)
            {
                // Checks every display position against each available gift, so one gift can fill
                // several slots if its sn repeats in the display order.
                for (int j = 0; j < m_ShowGiftInfos.Count; j++)
                {
                    if (m_ShowGiftInfos[j] == m_DGiftInfos[i].sn)
                    {
                        // Only positions 0 to 4 map to slots. A match at a later position is
                        // dropped.
                        switch (j)
                        {
                            case 0:
                                m_DGiftInfo1 = m_DGiftInfos[i];
                                break;
                            case 1:
                                m_DGiftInfo2 = m_DGiftInfos[i];
                                break;
                            case 2:
                                m_DGiftInfo3 = m_DGiftInfos[i];
                                break;
                            case 3:
                                m_DGiftInfo4 = m_DGiftInfos[i];
                                break;
                            case 4:
                                m_DGiftInfo5 = m_DGiftInfos[i];
                                break;
                        }
                    }
                }
            }

            // An available gift takes its config and shop item from its own sn and becomes the
            // countdown source. Otherwise the slot falls back to the display-order sn so it can
            // still be shown blocked.
            if (m_DGiftInfo1 != null)
            {
                // Each later available slot overwrites this, so the countdown follows the
                // highest-numbered available slot.
                m_CurDGiftInfo = m_DGiftInfo1;//结束时间
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            else
            {
                // The Count check keeps the index in range when the server lists fewer than five
                // gifts. A null result from ConfSell.Get leaves the slot without config, and
                // SetItemButtons then hides it.
                if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 0)
                {
                    m_ConfSell1 = ConfSell.Get(m_ShowGiftInfos[0]);
                    m_ShopGemsItem1 = ShopModel.Instance.GetShopGemsItem(m_ShowGiftInfos[0]);
                }
            }

            if (m_DGiftInfo2 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo2;//结束时间
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            else
            {
                if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 1)
                {
                    m_ConfSell2 = ConfSell.Get(m_ShowGiftInfos[1]);
                    m_ShopGemsItem2 = ShopModel.Instance.GetShopGemsItem(m_ShowGiftInfos[1]);
                }
            }

            if (m_DGiftInfo3 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo3;//结束时间
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else
            {
                if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 2)
                {
                    m_ConfSell3 = ConfSell.Get(m_ShowGiftInfos[2]);
                    m_ShopGemsItem3 = ShopModel.Instance.GetShopGemsItem(m_ShowGiftInfos[2]);
                }
            }

            if (m_DGiftInfo4 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo4;//结束时间
                m_ConfSell4 = ConfSell.Get(m_DGiftInfo4.sn);
                m_ShopGemsItem4 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo4.sn);
            }
            else
            {
                if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 3)
                {
                    m_ConfSell4 = ConfSell.Get(m_ShowGiftInfos[3]);
                    m_ShopGemsItem4 = ShopModel.Instance.GetShopGemsItem(m_ShowGiftInfos[3]);
                }
            }

            if (m_DGiftInfo5 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo5;//结束时间
                m_ConfSell5 = ConfSell.Get(m_DGiftInfo5.sn);
                m_ShopGemsItem5 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo5.sn);
            }
            else
            {
                if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 4)
                {
                    m_ConfSell5 = ConfSell.Get(m_ShowGiftInfos[4]);
                    m_ShopGemsItem5 = ShopModel.Instance.GetShopGemsItem(m_ShowGiftInfos[4]);
                }
            }
            // Rebuilt on every refresh so its five entries always match the current slot fields,
            // including nulls.
            m_ConfSellList.Clear();
            m_ConfSellList.Add(m_ConfSell1);
            m_ConfSellList.Add(m_ConfSell2);
            m_ConfSellList.Add(m_ConfSell3);
            m_ConfSellList.Add(m_ConfSell4);
            m_ConfSellList.Add(m_ConfSell5);
        }

        /// <summary>
        /// The header, title, background and model come from slot 1 only. If slot 1 has no config,
        /// they keep whatever the last refresh drew. The calls that follow must stay in this order:
        /// buttons set the active slots and stock counts that the layout and voucher steps read,
        /// and SetEndTime comes last because it may hide the window.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell1 != null)
            {
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HotActivity, m_ConfSell1.bgImageFrame);
                Image_BgIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HotActivity, m_ConfSell1.bgImage);

                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // The bottom title text uses nameColor4 at the top of its gradient, a fixed colour
                // at the bottom, and nameColor5 for both its outline and its underlay.
                Text_Name1.colorGradient = new VertexGradient(m_ConfSell1.nameColor4.GetColorFromHtml(), m_ConfSell1.nameColor4.GetColorFromHtml(), "#913B11".GetColorFromHtml(), "#913B11".GetColorFromHtml());
                Text_Name1.outlineColor = m_ConfSell1.nameColor5.GetColorFromHtml();
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));
              
                // The top title shows the same name text with a nameColor1 to nameColor2 gradient,
                // laid over Text_Name1.
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                Text_Name2.colorGradient = new VertexGradient(m_ConfSell1.nameColor1.GetColorFromHtml(), m_ConfSell1.nameColor1.GetColorFromHtml(), m_ConfSell1.nameColor2.GetColorFromHtml(), m_ConfSell1.nameColor2.GetColorFromHtml());
                Text_Name2.outlineColor = m_ConfSell1.nameColor5.GetColorFromHtml();
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                Bg.color = m_ConfSell1.bgImageColor.GetColorFromHtml();

                // value1 is used as a language key, not as literal text.
                StockText.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.value1);//限购文本

                // Loads the hero model for slot 1's bgHumanId. The load is asynchronous, so the
                // model can appear after the rest of the view.
                SetModel(m_ConfSell1);

            }

            // Fills every slot's reward grid before the buttons and layout are set.
            SetAwardItems();
            // Must run before SetGiftItems, which skips inactive slots, and before
            // UpdateVoucherView, which reads the stock counts set here.
            SetItemButtons();
            // Stacks the slots that SetItemButtons left active and resizes the root to fit them.
            SetGiftItems(m_RectItems, m_ConfSellList);
            UpdateVoucherView();
            // Draws the countdown at once instead of waiting for the next tenth frame. It hides
            // the window when there is nothing left to count down.
            SetEndTime();
        }
        /// <summary>
        /// 设置礼包项
        /// </summary>
        /// <param name="rectItems">礼包项物体</param>
        /// <param name="confSells">礼包项内容数组</param>
        public void SetGiftItems(RectTransform[] rectItems, List<ConfSell> confSells)
        {
            // Reset first, so that when the arrays are null or their lengths differ the root falls
            // back to exactly RootHeight.
            totalItemHeight = 0;
            if (rectItems != null && confSells != null)
            {
                // Both collections hold five entries in normal use: m_RectItems from Init and
                // m_ConfSellList from UpdateData.
                if (rectItems.Length == confSells.Count)
                {
                    float prevItemY = 0f; // 预设距离影相中心点的值
                    int validcount = 0; //已激活的物品节点的个数
                    for (int i = 0; i < rectItems.Length; i++)
                    {
                        RectTransform item = rectItems[i];
                        int designRectSize_Y = m_RectItemOriginalSize_Y[i];   // 取出设计时候的物品节点高度
                        int designRectPos_Y = m_RectItemOriginalPos_Y[i];     // 取出设计时候的物品节点Y坐标
                        ConfSell confSell = confSells[i];

                        // Inactive slots add no height and leave no gap. activeInHierarchy is also
                        // false when any parent is inactive, so the result depends on the whole
                        // chain being active.
                        if (item != null && item.gameObject.activeInHierarchy && confSell != null)
                        {
                            Vector2 size = item.sizeDelta;

                            // The first visible slot keeps its design position. When it is
                            // extended, it grows by onlyExtension and moves down by half of that,
                            // so its top edge stays put. Example: design height 200 at Y -100 with
                            // extension 40 gives height 240 at Y -120, and the top stays at 0
                            // (centre pivot assumed).
                            if (validcount == 0)
                            {
                                if (confSell.onlyExtension > 0)
                                {
                                    //【设置相关物体的属性】
                                    size = new Vector2(size.x, designRectSize_Y + confSell.onlyExtension);    // 单独增加节点Size  (该物品节点相对于其他物体的特殊值)
                                    item.sizeDelta = size;
                                    //【调整栽剪的节点显示内容】
                                    Vector2 pos = new Vector2(item.anchoredPosition.x, designRectPos_Y);  // 先得到该物品节点原本的坐标原点
                                    float posY = pos.y - (confSell.onlyExtension / 2f); // 原始Y坐标 - 增加的Size/2 = 真实Y坐标(因为Size一般是以节点中心点向上和向下延伸的 因此这么算)
                                    pos = new Vector2(pos.x, posY);   // 重组XY坐标
                                    item.anchoredPosition = pos;
                                }
                                
                            }
                            else
                            {
                                // Later slots may also grow, but instead of keeping their design Y
                                // they are placed below the previous slot's bottom edge.
                                if (confSell.onlyExtension > 0)
                                {
                                    //【设置相关物体的属性】
                                    size = new Vector2(size.x, designRectSize_Y + confSell.onlyExtension);    // 单独增加节点Size  (该物品节点相对于其他物体的特殊值)
                                    item.sizeDelta = size;
                                }
                               
                                //【调整栽剪的节点显示内容】
                                Vector2 pos = new Vector2(item.anchoredPosition.x, designRectPos_Y);  // 先得到该物品节点原本的坐标原点
                                // Example: previous bottom at -220 and this slot 200 high gives
                                // -220 - 100 - 10 = -330, so its top edge sits 10 units under the
                                // slot above.
                                float posY = prevItemY - (size.y / 2f) - 10f; // 得到该物品节点应该处于的坐标Y值。 根据 ：上一个的物品节点坐标Y - (本次物品高度/2) - 预先设计的距离差(-10f) = 本次物品应该处于的坐标Y值
                                pos = new Vector2(pos.x, posY);   // 重组XY坐标
                                item.anchoredPosition = pos;
                            }
                            // 准备下一个的设置参数值
                            prevItemY = item.anchoredPosition.y - (size.y / 2f);  // 得到本次的设计Y坐标值
                            validcount++;
                            totalItemHeight += size.y;
                        }
                    }
                    // One 10-unit gap per visible slot. Example: three slots of 200, 240 and 200
                    // give 640 + 30 = 670, so the root becomes 450 + 670 = 1120.
                    totalItemHeight += (validcount * 10f);
                }
            }
               Rect_Root.sizeDelta = new Vector2(Rect_Root.sizeDelta.x, RootHeight + totalItemHeight);
        }

        /// <summary>
        /// Runs after SetItemButtons. When the voucher switch is off, it hides every voucher button
        /// and leaves the paid and free buttons as SetItemButtons set them. Otherwise, for each
        /// slot: with sellType 1 and IsUseVoucherPay true, the voucher button replaces the paid
        /// button; with another sellType, only the free button shows; with no shop item, the paid
        /// button shows and the voucher button is hidden.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy1.gameObject.SetActive(false);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
                GameButton_VoucherBuy4.gameObject.SetActive(false);
                GameButton_VoucherBuy5.gameObject.SetActive(false);
                return;
            }
            if (m_ShopGemsItem1 != null)
            {
                // sellType 1 marks a paid item. Any other value takes the free-claim path,
                // matching the check in FreeBuy.
                if (m_ShopGemsItem1.sellType == 1)
                {
                    // IsUseVoucherPay decides from the item's voucherPrice whether this slot
                    // offers voucher payment.
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                    {
                        GameButton_OneButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy1.gameObject.SetActive(true);
                        GameButton_OneFree.gameObject.SetActive(false);

                        // A slot that is only in the display order, not available, shows its
                        // voucher button disabled whatever its stock.
                        if (m_DGiftInfo1 != null)
                        {
                            GameButton_VoucherBuy1.SetButtonEnable(stockCount1 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy1.SetButtonEnable(false);
                        }

                        // Uses stockCount1 as SetItemButtons left it. With zero or fewer purchases
                        // left, the price is replaced by the sold-out text.
                        Text_VoucherPrice1.text = stockCount1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // Forces a layout rebuild after the text change so the voucher item
                        // resizes to the new price or label at once.
                        mUILayoutResize4Voucher1.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_OneButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy1.gameObject.SetActive(false);
                        GameButton_OneFree.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_OneButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy1.gameObject.SetActive(false);
                    GameButton_OneFree.gameObject.SetActive(true);
                }
            }
            else
            {
                // With no shop item the slot falls back to the paid button. The free button is
                // left as SetItemButtons set it.
                GameButton_OneButton.gameObject.SetActive(true);
                GameButton_VoucherBuy1.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem2 != null)
            {
                if (m_ShopGemsItem2.sellType == 1)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                    {
                        GameButton_TwoButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy2.gameObject.SetActive(true);
                        GameButton_TwoFree.gameObject.SetActive(false);

                        if (m_DGiftInfo2 != null)
                        {
                            GameButton_VoucherBuy2.SetButtonEnable(stockCount2 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy2.SetButtonEnable(false);
                        }

                        Text_VoucherPrice2.text = stockCount2 > 0 ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher2.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_TwoButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy2.gameObject.SetActive(false);
                        GameButton_TwoFree.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_TwoButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy2.gameObject.SetActive(false);
                    GameButton_TwoFree.gameObject.SetActive(true);
                }
            }
            else
            {
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
            }


            if (m_ShopGemsItem3 != null)
            {
                if (m_ShopGemsItem3.sellType == 1)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem3.voucherPrice))
                    {
                        GameButton_ThreeButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy3.gameObject.SetActive(true);
                        GameButton_ThreeFree.gameObject.SetActive(false);

                        if (m_DGiftInfo3 != null)
                        {
                            GameButton_VoucherBuy3.SetButtonEnable(stockCount3 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy3.SetButtonEnable(false);
                        }

                        Text_VoucherPrice3.text = stockCount3 > 0 ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher3.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_ThreeButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy3.gameObject.SetActive(false);
                        GameButton_ThreeFree.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_ThreeButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy3.gameObject.SetActive(false);
                    GameButton_ThreeFree.gameObject.SetActive(true);
                }
            }
            else
            {
                GameButton_ThreeButton.gameObject.SetActive(true);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
            }


            if (m_ShopGemsItem4 != null)
            {
                if (m_ShopGemsItem4.sellType == 1)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem4.voucherPrice))
                    {
                        GameButton_FourButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy4.gameObject.SetActive(true);
                        GameButton_FourFree.gameObject.SetActive(false);

                        if (m_DGiftInfo4 != null)
                        {
                            GameButton_VoucherBuy4.SetButtonEnable(stockCount4 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy4.SetButtonEnable(false);
                        }

                        Text_VoucherPrice4.text = stockCount4 > 0 ? m_ShopGemsItem4.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher4.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_FourButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy4.gameObject.SetActive(false);
                        GameButton_FourFree.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_FourButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy4.gameObject.SetActive(false);
                    GameButton_FourFree.gameObject.SetActive(true);
                }
            }
            else
            {
                GameButton_FourButton.gameObject.SetActive(true);
                GameButton_VoucherBuy4.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem5 != null)
            {
                if (m_ShopGemsItem5.sellType == 1)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem5.voucherPrice))
                    {
                        GameButton_FiveButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy5.gameObject.SetActive(true);
                        GameButton_FiveFree.gameObject.SetActive(false);

                        if (m_DGiftInfo5 != null)
                        {
                            GameButton_VoucherBuy5.SetButtonEnable(stockCount5 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy5.SetButtonEnable(false);
                        }

                        Text_VoucherPrice5.text = stockCount5 > 0 ? m_ShopGemsItem5.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher5.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_FiveButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy5.gameObject.SetActive(false);
                        GameButton_FiveFree.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_FiveButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy5.gameObject.SetActive(false);
                    GameButton_FiveFree.gameObject.SetActive(true);
                }
            }
            else
            {
                GameButton_FiveButton.gameObject.SetActive(true);
                GameButton_VoucherBuy5.gameObject.SetActive(false);
            }
        }

        /// <summary>
            /// 设置奖励
            /// </summary>
        private void SetAwardItems()
        {
            Rect_Item.SetActive(false);
            int sellId = 0;
            if (m_ConfSell1 != null)
            {
                // onlyLine caps the grid's rows or columns, depending on the constraint mode set
                // on the GridLayoutGroup.
                Rect_RewardLayoutGroup1.constraintCount = m_ConfSell1.onlyLine;
                Rect_RewardLayoutGroup1.spacing = new Vector2(m_ConfSell1.rewardSpacingX, m_ConfSell1.rewardSpacingY);
                sellId = m_ConfSell1 != null ? m_ConfSell1.sn : 0;
                SetAwardItems(Rect_OneContent, sellId, m_ConfSell1);
            }

            if (m_ConfSell2 != null)
            {
                Rect_RewardLayoutGroup2.constraintCount = m_ConfSell2.onlyLine;
                Rect_RewardLayoutGroup2.spacing = new Vector2(m_ConfSell2.rewardSpacingX, m_ConfSell2.rewardSpacingY);
                sellId = m_ConfSell2 != null ? m_ConfSell2.sn : 0;
                SetAwardItems(Rect_TwoContent, sellId, m_ConfSell2);
            }

            if (m_ConfSell3 != null)
            {
                Rect_RewardLayoutGroup3.constraintCount = m_ConfSell3.onlyLine;
                Rect_RewardLayoutGroup3.spacing = new Vector2(m_ConfSell3.rewardSpacingX, m_ConfSell3.rewardSpacingY);
                sellId = m_ConfSell3 != null ? m_ConfSell3.sn : 0;
                SetAwardItems(Rect_ThreeContent, sellId, m_ConfSell3);
            }

            if (m_ConfSell4 != null)
            {
                Rect_RewardLayoutGroup4.constraintCount = m_ConfSell4.onlyLine;
                Rect_RewardLayoutGroup4.spacing = new Vector2(m_ConfSell4.rewardSpacingX, m_ConfSell4.rewardSpacingY);
                sellId = m_ConfSell4 != null ? m_ConfSell4.sn : 0;
                SetAwardItems(Rect_FourContent, sellId, m_ConfSell4);
            }

            if (m_ConfSell5 != null)
            {
                Rect_RewardLayoutGroup5.constraintCount = m_ConfSell5.onlyLine;
                Rect_RewardLayoutGroup5.spacing = new Vector2(m_ConfSell5.rewardSpacingX, m_ConfSell5.rewardSpacingY);
                sellId = m_ConfSell5 != null ? m_ConfSell5.sn : 0;
                SetAwardItems(Rect_FiveContent, sellId, m_ConfSell5);
            }
        }

        /// <summary>
        /// Clears old rewards first, so a refresh never stacks duplicates. Resource fields come
        /// first in a fixed order (diamond, food, iron, farmer, exp), each added only when positive
        /// and under type 1 with its own fixed id. Bonus entries follow in list order. The content
        /// is shown even when GetGiftDrop returns null, and it is then empty.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, ConfSell confSell)
        {
            UnityUtil.ClearChildren(content.transform, null);
            DDropInfo dDropInfo = GiftModel.Instance.GetGiftDrop(sellId);
            if (dDropInfo != null)
            {
                if (dDropInfo.diamond > 0)
                {
                    // Every reward is scaled by the slot's onlySize, so one config value sizes all
                    // icons in that slot.
                    CreateAwardItem(content, 1, 1, dDropInfo.diamond, confSell.onlySize);
                }
                if (dDropInfo.food > 0)
                {
                    CreateAwardItem(content, 1, 2, dDropInfo.food, confSell.onlySize);
                }
                if (dDropInfo.iron > 0)
                {
                    CreateAwardItem(content, 1, 3, dDropInfo.iron, confSell.onlySize);
                }
                if (dDropInfo.farmer > 0)
                {
                    CreateAwardItem(content, 1, 4, dDropInfo.farmer, confSell.onlySize);
                }
                if (dDropInfo.exp > 0)
                {
                    CreateAwardItem(content, 1, 101, dDropInfo.exp, confSell.onlySize);
                }
                for (int i = 0; i < dDropInfo.bonus.Count; i++)
                {
                    DBonus dBonus = dDropInfo.bonus[i];
                    // Bonus entries pass their own type, their amountType as the item id, and
                    // their amount as the count.
                    CreateAwardItem(content, dBonus.type, dBonus.amountType, dBonus.amount, confSell.onlySize);
                }
            }
            content.SetActive(true);
        }

        /// <summary>
        /// Clones the reward template under the slot's content and hands the type, id, count and
        /// scale to its AwardItemScript1.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            AwardItemScript1 AwardItemScript1 = UGUIHelper.AddChild(content, Rect_Item).GetComponent<AwardItemScript1>();
            if (type == 3)
            {
                AwardItemScript1.SetItemData(type, itemId, itemNum, scale);
            }
            else
            {
                AwardItemScript1.SetItemData(type, itemId, itemNum, scale);
            }
        }

        /// <summary>
        /// 按钮
        /// </summary>
        private void SetItemButtons()
        {
            // All stock texts are hidden first. A slot without config is hidden along with its
            // whole item here, and only slots with config are switched on again below.
            for (int i = 0; i < items.Length && i < m_ConfSellList.Count; i++)
            {
                // Bounded by both lengths. A slot with null config is hidden here, and the
                // branches below reactivate only the slots that have config.
                if (m_ConfSellList[i] == null)
                {
                    items[i].SetActive(false);
                }
            }
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            Text_FourStock.gameObject.SetActive(false);
            Text_FiveStock.gameObject.SetActive(false);

            if (m_ConfSell1 != null)
            {
                // A missing shop item is treated like a paid item, so the slot shows a paid button
                // with no price text set.
                if (m_ShopGemsItem1 == null || m_ShopGemsItem1.sellType == 1)
                {
                    GameButton_OneFree.gameObject.SetActive(false);
                    GameButton_OneButton.gameObject.SetActive(true);
                    // For an available gift, stock is limitNum minus buyedAmount. Example: limit 3
                    // with 1 bought gives 2, the button is enabled and the count is shown. With 3
                    // bought the result is 0: the button is disabled, the stock text is hidden and
                    // the button reads sold out.
                    if (m_DGiftInfo1 != null)
                    {
                        Image_OneBlock.gameObject.SetActive(false);
                        stockCount1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                        GameButton_OneButton.SetButtonEnable(stockCount1 > 0);
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);
                        // Adds a colour tag before the count only while stock remains.
                        string colorFilter1 = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter1, stockCount1));
                        if (stockCount1 > 0) {
                            if (m_ShopGemsItem1 != null)
                            {
                                Text_OneButton.text = m_ShopGemsItem1.uiPrice;
                            }
                        }
                        else {
                            Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        // Not available: the blocker covers the slot, the button is disabled, and
                        // the full limit is shown as stock with the price still visible.
                        Image_OneBlock.gameObject.SetActive(true);
                        GameButton_OneButton.SetButtonEnable(false);
                        stockCount1 = m_ConfSell1.limitNum;
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);
                        string colorFilter1 = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter1, stockCount1));
                        if (m_ShopGemsItem1 != null)
                        {
                            Text_OneButton.text = m_ShopGemsItem1.uiPrice;
                        }
                    }
                }
                else
                {
                    // Free path: it mirrors the paid path, but the button label is the free text
                    // or the sold-out text instead of a price.
                    GameButton_OneFree.gameObject.SetActive(true);
                    GameButton_OneButton.gameObject.SetActive(false);

                    if (m_DGiftInfo1 != null)
                    {
                        Image_OneBlock.gameObject.SetActive(false);
                        stockCount1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                        GameButton_OneFree.SetButtonEnable(stockCount1 > 0);
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);
                        string colorFilter1 = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter1, stockCount1));
                        if (stockCount1 > 0)
                        {
                            if (m_ShopGemsItem1 != null)
                            {
                                Text_OneFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                            }
                        }
                        else
                        {
                            Text_OneFree.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_OneBlock.gameObject.SetActive(true);
                        GameButton_OneFree.SetButtonEnable(false);
                        stockCount1 = m_ConfSell1.limitNum;
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);
                        string colorFilter1 = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter1, stockCount1));
                        if (m_ShopGemsItem1 != null)
                        {
                            Text_OneFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                }
                // Reactivates the slot, which may have been hidden by the null-config loop in an
                // earlier refresh.
                items[0].gameObject.SetActive(true);
            }
            // Slots 2 to 5 repeat slot 1's branches with their own fields. Each stockCountN
            // written here is read later by UpdateVoucherView.
            if (m_ConfSell2 != null)
            {
                if (m_ShopGemsItem2 == null || m_ShopGemsItem2.sellType == 1)
                {
                    GameButton_TwoFree.gameObject.SetActive(false);
                    GameButton_TwoButton.gameObject.SetActive(true);
                    if (m_DGiftInfo2 != null)
                    {
                        Image_TwoBlock.gameObject.SetActive(false);
                        stockCount2 = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                        GameButton_TwoButton.SetButtonEnable(stockCount2 > 0);
                        Text_TwoStock.gameObject.SetActive(stockCount2 > 0);
                        string colorFilter2 = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter2, stockCount2));
                        if (stockCount2 > 0)
                        {
                            if (m_ShopGemsItem2 != null)
                            {
                                Text_TwoButton.text = m_ShopGemsItem2.uiPrice;
                            }
                        }
                        else
                        {
                            Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_TwoBlock.gameObject.SetActive(true);
                        GameButton_TwoButton.SetButtonEnable(false);
                        stockCount2 = m_ConfSell2.limitNum;
                        Text_TwoStock.gameObject.SetActive(stockCount2 > 0);
                        string colorFilter2 = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter2, stockCount2));
                        if (m_ShopGemsItem2 != null)
                        {
                            Text_TwoButton.text = m_ShopGemsItem2.uiPrice;
                        }
                    }
                }
                else
                {
                    GameButton_TwoFree.gameObject.SetActive(true);
                    GameButton_TwoButton.gameObject.SetActive(false);

                    if (m_DGiftInfo2 != null)
                    {
                        Image_TwoBlock.gameObject.SetActive(false);
                        stockCount2 = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                        GameButton_TwoFree.SetButtonEnable(stockCount2 > 0);
                        Text_TwoStock.gameObject.SetActive(stockCount2 > 0);
                        string colorFilter2 = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter2, stockCount2));
                        if (stockCount2 > 0)
                        {
                            if (m_ShopGemsItem2 != null)
                            {
                                Text_TwoFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                            }
                        }
                        else
                        {
                            Text_TwoFree.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_TwoBlock.gameObject.SetActive(true);
                        GameButton_TwoFree.SetButtonEnable(false);
                        stockCount2 = m_ConfSell2.limitNum;
                        Text_TwoStock.gameObject.SetActive(stockCount2 > 0);
                        string colorFilter2 = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter2, stockCount2));
                        if (m_ShopGemsItem2 != null)
                        {
                            Text_TwoFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                }
                items[1].gameObject.SetActive(true);
            }
            if (m_ConfSell3 != null)
            {
                if (m_ShopGemsItem3 == null || m_ShopGemsItem3.sellType == 1)
                {
                    GameButton_ThreeFree.gameObject.SetActive(false);
                    GameButton_ThreeButton.gameObject.SetActive(true);
                    if (m_DGiftInfo3 != null)
                    {
                        Image_ThreeBlock.gameObject.SetActive(false);
                        stockCount3 = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                        GameButton_ThreeButton.SetButtonEnable(stockCount3 > 0);
                        Text_ThreeStock.gameObject.SetActive(stockCount3 > 0);
                        string colorFilter3 = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter3, stockCount3));
                        if (stockCount3 > 0)
                        {
                            if (m_ShopGemsItem3 != null)
                            {
                                Text_ThreeButton.text = m_ShopGemsItem3.uiPrice;
                            }
                        }
                        else
                        {
                            Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_ThreeBlock.gameObject.SetActive(true);
                        GameButton_ThreeButton.SetButtonEnable(false);
                        stockCount3 = m_ConfSell3.limitNum;
                        Text_ThreeStock.gameObject.SetActive(stockCount3 > 0);
                        string colorFilter3 = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter3, stockCount3));
                        if (m_ShopGemsItem3 != null)
                        {
                            Text_ThreeButton.text = m_ShopGemsItem3.uiPrice;
                        }
                    }
                }
                else
                {
                    GameButton_ThreeFree.gameObject.SetActive(true);
                    GameButton_ThreeButton.gameObject.SetActive(false);

                    if (m_DGiftInfo3 != null)
                    {
                        Image_ThreeBlock.gameObject.SetActive(false);
                        stockCount3 = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                        GameButton_ThreeFree.SetButtonEnable(stockCount3 > 0);
                        Text_ThreeStock.gameObject.SetActive(stockCount3 > 0);
                        string colorFilter3 = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter3, stockCount3));
                        if (stockCount3 > 0)
                        {
                            if (m_ShopGemsItem3 != null)// 免费
                            {
                                Text_ThreeFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                            }
                        }
                        else
                        {
                            Text_ThreeFree.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_ThreeBlock.gameObject.SetActive(true);
                        GameButton_ThreeFree.SetButtonEnable(false);
                        stockCount3 = m_ConfSell3.limitNum;
                        Text_ThreeStock.gameObject.SetActive(stockCount3 > 0);
                        string colorFilter3 = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter3, stockCount3));
                        if (m_ShopGemsItem3 != null)
                        {
                            Text_ThreeFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                }
                items[2].gameObject.SetActive(true);
            }
            if (m_ConfSell4 != null)
            {
                if (m_ShopGemsItem4 == null || m_ShopGemsItem4.sellType == 1)
                {
                    GameButton_FourFree.gameObject.SetActive(false);
                    GameButton_FourButton.gameObject.SetActive(true);
                    if (m_DGiftInfo4 != null)
                    {
                        Image_FourBlock.gameObject.SetActive(false);
                        stockCount4 = m_ConfSell4.limitNum - m_DGiftInfo4.buyedAmount;
                        GameButton_FourButton.SetButtonEnable(stockCount4 > 0);
                        Text_FourStock.gameObject.SetActive(stockCount4 > 0);
                        string colorFilter4 = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter4, stockCount4));
                        if (stockCount4 > 0)
                        {
                            if (m_ShopGemsItem4 != null)
                            {
                                Text_FourButton.text = m_ShopGemsItem4.uiPrice;
                            }
                        }
                        else
                        {
                            Text_FourButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_FourBlock.gameObject.SetActive(true);
                        GameButton_FourButton.SetButtonEnable(false);
                        stockCount4 = m_ConfSell4.limitNum;
                        Text_FourStock.gameObject.SetActive(stockCount4 > 0);
                        string colorFilter4 = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter4, stockCount4));
                        if (m_ShopGemsItem4 != null)
                        {
                            Text_FourButton.text = m_ShopGemsItem4.uiPrice;
                        }
                    }
                }
                else
                {
                    GameButton_FourFree.gameObject.SetActive(true);
                    GameButton_FourButton.gameObject.SetActive(false);

                    if (m_DGiftInfo4 != null)
                    {
                        Image_FourBlock.gameObject.SetActive(false);
                        stockCount4 = m_ConfSell4.limitNum - m_DGiftInfo4.buyedAmount;
                        GameButton_FourFree.SetButtonEnable(stockCount4 > 0);
                        Text_FourStock.gameObject.SetActive(stockCount4 > 0);
                        string colorFilter4 = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter4, stockCount4));
                        if (stockCount4 > 0)
                        {
                            if (m_ShopGemsItem4 != null)
                            {
                                Text_FourFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                            }
                        }
                        else
                        {
                            Text_FourFree.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_FourBlock.gameObject.SetActive(true);
                        GameButton_FourFree.SetButtonEnable(false);
                        stockCount4 = m_ConfSell4.limitNum;
                        Text_FourStock.gameObject.SetActive(stockCount4 > 0);
                        string colorFilter4 = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter4, stockCount4));
                        if (m_ShopGemsItem4 != null)
                        {
                            Text_FourFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                }
                items[3].gameObject.SetActive(true);
            }
            if (m_ConfSell5 != null)
            {
                if (m_ShopGemsItem5 == null || m_ShopGemsItem5.sellType == 1)
                {
                    GameButton_FiveFree.gameObject.SetActive(false);
                    GameButton_FiveButton.gameObject.SetActive(true);
                    if (m_DGiftInfo5 != null)
                    {
                        Image_FiveBlock.gameObject.SetActive(false);
                        stockCount5 = m_ConfSell5.limitNum - m_DGiftInfo5.buyedAmount;
                        GameButton_FiveButton.SetButtonEnable(stockCount5 > 0);
                        Text_FiveStock.gameObject.SetActive(stockCount5 > 0);
                        string colorFilter5 = stockCount5 > 0 ? "<#ADFF31>" : "";
                        Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter5, stockCount5));
                        if (stockCount5 > 0)
                        {
                            if (m_ShopGemsItem5 != null)
                            {
                                Text_FiveButton.text = m_ShopGemsItem5.uiPrice;
                            }
                        }
                        else
                        {
                            Text_FiveButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_FiveBlock.gameObject.SetActive(true);
                        GameButton_FiveButton.SetButtonEnable(false);
                        stockCount5 = m_ConfSell5.limitNum;
                        Text_FiveStock.gameObject.SetActive(stockCount5 > 0);
                        string colorFilter5 = stockCount5 > 0 ? "<#ADFF31>" : "";
                        Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter5, stockCount5));
                        if (m_ShopGemsItem5 != null)
                        {
                            Text_FiveButton.text = m_ShopGemsItem5.uiPrice;
                        }
                    }
                }
                else
                {
                    GameButton_FiveFree.gameObject.SetActive(true);
                    GameButton_FiveButton.gameObject.SetActive(false);

                    if (m_DGiftInfo5 != null)
                    {
                        Image_FiveBlock.gameObject.SetActive(false);
                        stockCount5 = m_ConfSell5.limitNum - m_DGiftInfo5.buyedAmount;
                        GameButton_FiveFree.SetButtonEnable(stockCount5 > 0);
                        Text_FiveStock.gameObject.SetActive(stockCount5 > 0);
                        string colorFilter5 = stockCount5 > 0 ? "<#ADFF31>" : "";
                        Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter5, stockCount5));
                        if (stockCount5 > 0)
                        {
                            if (m_ShopGemsItem5 != null)
                            {
                                Text_FiveFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                            }
                        }
                        else
                        {
                            Text_FiveFree.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                    else
                    {
                        Image_FiveBlock.gameObject.SetActive(true);
                        GameButton_FiveFree.SetButtonEnable(false);
                        stockCount5 = m_ConfSell5.limitNum;
                        Text_FiveStock.gameObject.SetActive(stockCount5 > 0);
                        string colorFilter5 = stockCount5 > 0 ? "<#ADFF31>" : "";
                        Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorFilter5, stockCount5));
                        if (m_ShopGemsItem5 != null)
                        {
                            Text_FiveFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                    }
                }
                items[4].gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 设置时间
        /// </summary>
        private void SetEndTime()
        {
            if (m_CurDGiftInfo != null)
            {
                int endTime = (int)(m_CurDGiftInfo.dispearTime / 1000);
                int cutDownNum = endTime - PlayerInfoModel.Instance.CurrentTimestamp;
                if (cutDownNum >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(cutDownNum);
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
        /// Destroys any previous model, then loads the hero's Spine model asynchronously. When the
        /// asset arrives, it is instantiated under Rect_Model with the config's scale (z fixed at
        /// 1) and position. Nothing is created if ConfHero.Get returns null or the load gives no
        /// object.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            UnityUtil.DestoryAllChild(Rect_Model);
            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (assetItem) =>
                {
                    if (assetItem != null)
                    {
                        if (assetItem.Obj != null)
                        {
                            GameObject gameObject = GameObject.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                            gameObject.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY,1);
                            gameObject.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                        }
                    }
                }, default(AssetLoadedEvents));
            }
        }

        /// <summary>
        /// Removes every handler added in OnOpen, lets the message queue continue with this
        /// window's Id, then disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Every handler registered here has a matching removal in RemoveListener. A handler added
        /// here without one would stay attached after close.
        /// </summary>
        private void AddListener()
        {
            // Per-frame callback that OnUpdate throttles to every tenth frame for the countdown.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.AddListener(OnFourButtonClick);
            GameButton_FiveButton.onEnableClick.AddListener(OnFiveButtonClick);
            GameButton_OneFree.onEnableClick.AddListener(OnOneFreeClick);
            GameButton_TwoFree.onEnableClick.AddListener(OnTwoFreeClick);
            GameButton_ThreeFree.onEnableClick.AddListener(OnThreeFreeClick);
            GameButton_FourFree.onEnableClick.AddListener(OnFourFreeClick);
            GameButton_FiveFree.onEnableClick.AddListener(OnFiveFreeClick);
            GameButton_VoucherBuy1.onEnableClick.AddListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.AddListener(OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.AddListener(OnClickVoucherPay4);
            GameButton_VoucherBuy5.onEnableClick.AddListener(OnClickVoucherPay5);
            // Gift changes from elsewhere, such as a completed purchase, trigger a full data and
            // view refresh.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OnClickVoucherPay1()
        {
            OnClickVoucherPay(m_ShopGemsItem1);
        }

        private void OnClickVoucherPay2()
        {
            OnClickVoucherPay(m_ShopGemsItem2);
        }

        private void OnClickVoucherPay3()
        {
            OnClickVoucherPay(m_ShopGemsItem3);
        }

        private void OnClickVoucherPay4()
        {
            OnClickVoucherPay(m_ShopGemsItem4);
        }

        private void OnClickVoucherPay5()
        {
            OnClickVoucherPay(m_ShopGemsItem5);
        }

        /// <summary>
        /// Opens the voucher payment window for the slot's shop item. It passes this window's Id
        /// and the current Data so that window can return here with the same Param. Nothing happens
        /// when the slot has no shop item.
        /// </summary>
        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data
                });
            }
        }

        /// <summary>
        /// Full refresh. The data step must come first because the view reads only the slot fields.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }

        private void OnOneButtonClick()
        {
            BuyCollection(m_ShopGemsItem1, m_ConfSell1);
        }

        private void OnTwoButtonClick()
        {
            BuyCollection(m_ShopGemsItem2, m_ConfSell2);
        }

        private void OnThreeButtonClick()
        {
            BuyCollection(m_ShopGemsItem3, m_ConfSell3);
        }

        private void OnFourButtonClick()
        {
            BuyCollection(m_ShopGemsItem4, m_ConfSell4);
        }

        private void OnFiveButtonClick()
        {
            BuyCollection(m_ShopGemsItem5, m_ConfSell5);
        }

        private void OnOneFreeClick()
        {
            FreeBuy(m_ShopGemsItem1, m_ConfSell1);
        }

        private void OnTwoFreeClick()
        {
            FreeBuy(m_ShopGemsItem2, m_ConfSell2);
        }

        private void OnThreeFreeClick()
        {
            FreeBuy(m_ShopGemsItem3, m_ConfSell3);
        }

        private void OnFourFreeClick()
        {
            FreeBuy(m_ShopGemsItem4, m_ConfSell4);
        }

        private void OnFiveFreeClick()
        {
            FreeBuy(m_ShopGemsItem5, m_ConfSell5);
        }

        /// <summary>
        /// On the Windows and macOS editor platforms it also sends a GM command carrying the shop
        /// sn. On all platforms it then requests a recharge order for that sn and records the buy.
        /// The show analytics call runs only when the slot has config.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd csGmCmd = new HotMsg.CSGmCmd
                    {
                        operateType = (int)GMOperateType.tHoneyExchange
                    };
                    csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csGmCmd);
                }
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Only acts for items whose sellType is not 1. It sends a no-recharge claim message with
        /// the shop sn, then records the pay entry and the buy for analytics.
        /// </summary>
        private void FreeBuy(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null && shopGemsItem.sellType != 1)
            {
                CSBuyNoRechargeGift csSend = new CSBuyNoRechargeGift();
                csSend.sn = shopGemsItem.sn;
                Functions.Net.Send(csSend, true);
                DataCollectionManager.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Both the close button and an expired or missing countdown end here. A close event for
        /// slot 1's config is recorded first, when one exists.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(HotWindowType.Window_GeneraldutyUniteGift);
        }

        /// <summary>
        /// Resets only the per-slot fields and the countdown source. The lists and stock counts are
        /// left as they are and are rebuilt or recomputed elsewhere.
        /// </summary>
        public void ClearData()
        {
            m_DGiftInfo1 = null;
            m_ConfSell1 = null;
            m_ShopGemsItem1 = null;
            m_DGiftInfo2 = null;
            m_ConfSell2 = null;
            m_ShopGemsItem2 = null;
            m_DGiftInfo3 = null;
            m_ConfSell3 = null;
            m_ShopGemsItem3 = null;
            m_DGiftInfo4 = null;
            m_ConfSell4 = null;
            m_ShopGemsItem4 = null;
            m_DGiftInfo5 = null;
            m_ConfSell5 = null;
            m_ShopGemsItem5 = null;
            m_CurDGiftInfo = null;
        }

        /// <summary>
        /// Skips nine frames out of ten. Example: at 60 frames per second the countdown updates six
        /// times a second.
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
        /// Mirror of AddListener. Each removal must use the same method group that was added so the
        /// delegate matches.
        /// </summary>
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.RemoveListener(OnFourButtonClick);
            GameButton_FiveButton.onEnableClick.RemoveListener(OnFiveButtonClick);
            GameButton_OneFree.onEnableClick.RemoveListener(OnOneFreeClick);
            GameButton_TwoFree.onEnableClick.RemoveListener(OnTwoFreeClick);
            GameButton_ThreeFree.onEnableClick.RemoveListener(OnThreeFreeClick);
            GameButton_FourFree.onEnableClick.RemoveListener(OnFourFreeClick);
            GameButton_FiveFree.onEnableClick.RemoveListener(OnFiveFreeClick);
            GameButton_VoucherBuy1.onEnableClick.RemoveListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.RemoveListener(OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.RemoveListener(OnClickVoucherPay4);
            GameButton_VoucherBuy5.onEnableClick.RemoveListener(OnClickVoucherPay5);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        /// <summary>
        /// Binds nodes by fixed hierarchy paths under Root. The five slots are hard-wired, and each
        /// slot's design height and Y are captured before anything resizes them.
        /// </summary>
        private void Init()
        {
            Rect_Root = FindChildComponent<RectTransform>("Root");

            // Fixed at five, matching the five slot field groups and the five entries of
            // m_ConfSellList.
            items = new GameObject[5];
            m_RectItems = new RectTransform[5];   // 物品节点
            m_RectItemOriginalSize_Y = new int[m_RectItems.Length];   // 物品节点高度
            m_RectItemOriginalPos_Y = new int[m_RectItems.Length];   // 物品节点Y坐标
            for (int i = 1; i <= 5; i++)
            {
                GameObject item = FindChild(string.Format("Root/Items/Item{0}", i));
                // Every slot starts hidden. SetItemButtons switches slots on or off to match their config.
                item.gameObject.SetActive(false);
                items[i - 1] = item;

                RectTransform rectTransform = item.GetComponent<RectTransform>();
                m_RectItems[i - 1] = rectTransform;
                // Cast to int, so fractional design sizes or positions lose their fraction before
                // SetGiftItems uses them.
                m_RectItemOriginalSize_Y[i - 1] = (int)rectTransform.sizeDelta.y;
                m_RectItemOriginalPos_Y[i - 1] = (int)rectTransform.anchoredPosition.y;
            }
            GameButton_Close = FindChildComponent<GameButton>("Root/GameButton_Close");
            // The frame image is the Image on Root itself.
            Image_Frame = FindChildComponent<Image>("Root");
            Image_BgIcon = FindChildComponent<Image>("Root/TopBg");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Root/Model");

            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Root/Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Root/Title/TitleUpText");

            // The reward template sits beside Item1 to Item5 under Items and is cloned into each
            // slot's Content.
            Rect_Item = FindChild("Root/Items/Item");

            Rect_OneContent = FindChild("Root/Items/Item1/Scroll View/Viewport/Content");
            Text_OneStock = FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/StockText");
            GameButton_OneButton = FindChildComponent<GameButton>("Root/Items/Item1/GameButton");
            Text_OneButton = FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/GameButton/Text");
            Image_OneBlock = FindChildComponent<Image>("Root/Items/Item1/ModalBlocker");
            GameButton_OneFree = FindChildComponent<GameButton>("Root/Items/Item1/GameButton_Free");
            Text_OneFree = FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/GameButton_Free/Text");
            GameButton_VoucherBuy1 = FindChildComponent<GameButton>("Root/Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice1 = FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher1 = FindChildComponent<UILayoutResize>("Root/Items/Item1/VoucherPayItem");

            Rect_TwoContent = FindChild("Root/Items/Item2/Scroll View/Viewport/Content");
            Text_TwoStock = FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/StockText");
            GameButton_TwoButton = FindChildComponent<GameButton>("Root/Items/Item2/GameButton");
            Text_TwoButton = FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/GameButton/Text");
            Image_TwoBlock = FindChildComponent<Image>("Root/Items/Item2/ModalBlocker");
            GameButton_TwoFree = FindChildComponent<GameButton>("Root/Items/Item2/GameButton_Free");
            Text_TwoFree = FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/GameButton_Free/Text");
            GameButton_VoucherBuy2 = FindChildComponent<GameButton>("Root/Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice2 = FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher2 = FindChildComponent<UILayoutResize>("Root/Items/Item2/VoucherPayItem");

            Rect_ThreeContent = FindChild("Root/Items/Item3/Scroll View/Viewport/Content");
            Text_ThreeStock = FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/StockText");
            GameButton_ThreeButton = FindChildComponent<GameButton>("Root/Items/Item3/GameButton");
            Text_ThreeButton = FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/GameButton/Text");
            Image_ThreeBlock = FindChildComponent<Image>("Root/Items/Item3/ModalBlocker");
            GameButton_ThreeFree = FindChildComponent<GameButton>("Root/Items/Item3/GameButton_Free");
            Text_ThreeFree = FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/GameButton_Free/Text");
            GameButton_VoucherBuy3 = FindChildComponent<GameButton>("Root/Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice3 = FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher3 = FindChildComponent<UILayoutResize>("Root/Items/Item3/VoucherPayItem");

            Rect_FourContent = FindChild("Root/Items/Item4/Scroll View/Viewport/Content");
            Text_FourStock = FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/StockText");
            GameButton_FourButton = FindChildComponent<GameButton>("Root/Items/Item4/GameButton");
            Text_FourButton = FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/GameButton/Text");
            Image_FourBlock = FindChildComponent<Image>("Root/Items/Item4/ModalBlocker");
            GameButton_FourFree = FindChildComponent<GameButton>("Root/Items/Item4/GameButton_Free");
            Text_FourFree = FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/GameButton_Free/Text");
            GameButton_VoucherBuy4 = FindChildComponent<GameButton>("Root/Items/Item4/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice4 = FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher4 = FindChildComponent<UILayoutResize>("Root/Items/Item4/VoucherPayItem");


            Rect_FiveContent = FindChild("Root/Items/Item5/Scroll View/Viewport/Content");
            Text_FiveStock = FindChildComponent<TextMeshProUGUI>("Root/Items/Item5/StockText");
            GameButton_FiveButton = FindChildComponent<GameButton>("Root/Items/Item5/GameButton");
            Text_FiveButton = FindChildComponent<TextMeshProUGUI>("Root/Items/Item5/GameButton/Text");
            Image_FiveBlock = FindChildComponent<Image>("Root/Items/Item5/ModalBlocker");
            GameButton_FiveFree = FindChildComponent<GameButton>("Root/Items/Item5/GameButton_Free");
            Text_FiveFree = FindChildComponent<TextMeshProUGUI>("Root/Items/Item5/GameButton_Free/Text");
            GameButton_VoucherBuy5 = FindChildComponent<GameButton>("Root/Items/Item5/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice5 = FindChildComponent<TextMeshProUGUI>("Root/Items/Item5/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher5 = FindChildComponent<UILayoutResize>("Root/Items/Item5/VoucherPayItem");

            // These grids sit on the same Content nodes that receive the reward clones, so the
            // constraint and spacing set in SetAwardItems lay out those clones.
            Rect_RewardLayoutGroup1 = FindChildComponent<GridLayoutGroup>("Root/Items/Item1/Scroll View/Viewport/Content");  //获取奖励预览子物体排列方式
            Rect_RewardLayoutGroup2 = FindChildComponent<GridLayoutGroup>("Root/Items/Item2/Scroll View/Viewport/Content");  //获取奖励预览子物体排列方式
            Rect_RewardLayoutGroup3 = FindChildComponent<GridLayoutGroup>("Root/Items/Item3/Scroll View/Viewport/Content");  //获取奖励预览子物体排列方式
            Rect_RewardLayoutGroup4 = FindChildComponent<GridLayoutGroup>("Root/Items/Item4/Scroll View/Viewport/Content");  //获取奖励预览子物体排列方式
            Rect_RewardLayoutGroup5 = FindChildComponent<GridLayoutGroup>("Root/Items/Item5/Scroll View/Viewport/Content");  //获取奖励预览子物体排列方式
            Bg = FindChildComponent<Image>("Root/Bg");
            // Panel-level stock text under Root. It is separate from the per-slot StockText nodes.
            StockText = this.FindChildComponent<TextMeshProUGUI>("Root/StockText");
        }
    }
}
