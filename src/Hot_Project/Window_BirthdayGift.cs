/*
 * Shows a window offering four gift slots drawn from one sell group. UpdateData pulls gift records
 * from GiftModel, groups them by the group field of each record's ConfSell, and fills four
 * parallel sets of slot fields from the first group that holds at least four records. The window
 * lifecycle fixes the call order: OnInit finds every child widget, OnData builds the slot state,
 * and OnOpen subscribes handlers and renders through UpdateView. Rendering fills the rewards, the
 * paid, free or voucher buttons, the discount badges and a countdown that a per-frame timer
 * refreshes every tenth frame. Purchase clicks pass the slot's ShopGemsItem to recharge, free-buy
 * or voucher-pay requests, and a gift-update notification reruns both the data and view steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Linq;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// Each of the four slots has its own copy of every widget and data field, suffixed One to Four
    /// or 1 to 4, so a change to how one slot is handled usually needs the same change in the other
    /// three.
    /// </summary>
    public class Window_BirthdayGift : UIWindow
    {
        // 見た目用アイテム
        private GameObject[] items;

        /// <summary>
        /// RectTransforms of the four slot roots, stored by Init at the same indices as items.
        /// </summary>
        private RectTransform[] m_RectItems;

        /// <summary>
        /// Close goes through HideWindow; Help shows a tip whose text comes from the first slot's
        /// config.
        /// </summary>
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;

        /// <summary>
        /// Countdown label, written by SetEndTime when the window opens and on every tenth frame
        /// after that.
        /// </summary>
        private TextMeshProUGUI Text_Time;

        private RectTransform Rect_Model;

        /// <summary>
        /// Two stacked title labels that both show the first slot's name text and differ only in
        /// their gradient colours.
        /// </summary>
        private TextMeshProUGUI Text_TitleDi;
        private TextMeshProUGUI Text_TitleUp;

        private TextMeshProUGUI Text_Desc;

        /// <summary>
        /// Hidden template that CreateAwardItem clones into each slot's reward content;
        /// SetAwardItems deactivates it before cloning.
        /// </summary>
        private GameObject Rect_Item;

        /// <summary>
        /// Per-slot widgets: Content receives the cloned reward entries, Stock shows how many
        /// purchases remain, Button is the paid purchase and Free the free claim. SetItemButtons
        /// chooses between those two, and UpdateVoucherView may replace the paid button with the
        /// voucher button.
        /// </summary>
        private GameObject Rect_OneContent;

        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private Image Image_OneBlock;
        private GameButton GameButton_OneFree;
        private TextMeshProUGUI Text_OneFree;
        private GameObject Rect_OneHotSale;
        private TextMeshProUGUI Text_OneHotSale;

        /// <summary>
        /// Second slot, laid out the same way as the first.
        /// </summary>
        private GameObject Rect_TwoContent;

        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private Image Image_TwoBlock;
        private GameButton GameButton_TwoFree;
        private TextMeshProUGUI Text_TwoFree;
        private GameObject Rect_TwoHotSale;
        private TextMeshProUGUI Text_TwoHotSale;

        /// <summary>
        /// Third slot, laid out the same way as the first.
        /// </summary>
        private GameObject Rect_ThreeContent;

        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;
        private Image Image_ThreeBlock;
        private GameButton GameButton_ThreeFree;
        private TextMeshProUGUI Text_ThreeFree;
        private GameObject Rect_ThreeHotSale;
        private TextMeshProUGUI Text_ThreeHotSale;

        /// <summary>
        /// Fourth slot, laid out the same way as the first.
        /// </summary>
        private GameObject Rect_FourContent;

        private TextMeshProUGUI Text_FourStock;
        private GameButton GameButton_FourButton;
        private TextMeshProUGUI Text_FourButton;
        private Image Image_FourBlock;
        private GameButton GameButton_FourFree;
        private TextMeshProUGUI Text_FourFree;
        private GameObject Rect_FourHotSale;
        private TextMeshProUGUI Text_FourHotSale;

        /// <summary>
        /// Voucher purchase widgets for each slot. They are shown only when the shop voucher switch
        /// is on and PlayerModel accepts the slot's voucher price, and the resize component is
        /// rebuilt after the price label changes.
        /// </summary>
        private GameButton GameButton_VoucherBuy1;
        private TextMeshProUGUI Text_VoucherPrice1;
        private UILayoutResize mUILayoutResize4Voucher1;

        private GameButton GameButton_VoucherBuy2;
        private TextMeshProUGUI Text_VoucherPrice2;
        private UILayoutResize mUILayoutResize4Voucher2;

        private GameButton GameButton_VoucherBuy3;
        private TextMeshProUGUI Text_VoucherPrice3;
        private UILayoutResize mUILayoutResize4Voucher3;

        private GameButton GameButton_VoucherBuy4;
        private TextMeshProUGUI Text_VoucherPrice4;
        private UILayoutResize mUILayoutResize4Voucher4;

        /// <summary>
        /// UpdateData replaces both lists. After grouping, m_DGiftInfos1 refers to the chosen
        /// group's own list inside m_Group_DGiftInfo_Dic.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        private List<DGiftInfo> m_DGiftInfos1 = new List<DGiftInfo>();
        /// <summary>
        /// Filled from GiftModel in UpdateData with the same id as the gift lists.
        /// </summary>
        private List<int> m_ShowGiftInfos = new List<int>();
        /// <summary>
        /// The four slot configs in slot order, rebuilt at the end of UpdateData once all four
        /// slots have resolved.
        /// </summary>
        private List<ConfSell> m_ConfSellList = new List<ConfSell>();

        /// <summary>
        /// Per-slot state: the gift record, its sell config looked up by the record's sn, and the
        /// shop item for that sn. ClearData nulls all of them before each rebuild, and the view
        /// methods skip any slot whose config is null.
        /// </summary>
        private DGiftInfo m_DGiftInfo1;
        private ConfSell m_ConfSell1;

        private ShopGemsItem m_ShopGemsItem1;

        private DGiftInfo m_DGiftInfo2;
        private ConfSell m_ConfSell2;

        private ShopGemsItem m_ShopGemsItem2;

        private DGiftInfo m_DGiftInfo3;
        private ConfSell m_ConfSell3;

        private ShopGemsItem m_ShopGemsItem3;

        private DGiftInfo m_DGiftInfo4;
        private ConfSell m_ConfSell4;

        private ShopGemsItem m_ShopGemsItem4;

        /// <summary>
        /// Record whose dispearTime drives the countdown. UpdateData assigns each slot's record in
        /// turn, so after a full rebuild it holds the fourth slot's record.
        /// </summary>
        private DGiftInfo m_CurDGiftInfo;

        /// <summary>
        /// Gift records keyed by the group of their ConfSell, cleared and refilled on every
        /// UpdateData call.
        /// </summary>
        private Dictionary<int, List<DGiftInfo>> m_Group_DGiftInfo_Dic = new Dictionary<int, List<DGiftInfo>>();

        /// <summary>
        /// Grid layouts on each slot's reward content. SetAwardItems sets their constraint count
        /// and spacing from the slot config before adding entries.
        /// </summary>
        GridLayoutGroup Rect_RewardLayoutGroup1;
        GridLayoutGroup Rect_RewardLayoutGroup2;
        GridLayoutGroup Rect_RewardLayoutGroup3;
        GridLayoutGroup Rect_RewardLayoutGroup4;

        /// <summary>
        /// Group key whose records fill the four slots.
        /// </summary>
        private int m_group;

        /// <summary>
        /// Purchases left per slot, computed as limitNum minus buyedAmount. SetItemButtons writes
        /// them and UpdateVoucherView reads them afterwards, so the voucher view depends on
        /// SetItemButtons running first.
        /// </summary>
        private int stockCount1;
        private int stockCount2;
        private int stockCount3;
        private int stockCount4;

        /// <summary>
        /// Runs once when the window is created. It assigns the ScaleBackEffect and resolves every
        /// child reference, so Init must finish before any data or view step.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            Init();
        }
        /// <summary>
        /// Rebuilds the slot state from the models before OnOpen renders it.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }
        /// <summary>
        /// Subscribes every handler and then renders. RemoveListener in OnClose undoes each
        /// subscription made here.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        /// <summary>
        /// Routes the lifecycle's data step to UpdateData, which OnUpdateGift also calls directly.
        /// </summary>
        private void OpenData()
        {
            UpdateData();
		}

        /// <summary>
        /// Resolves the four slots. For example, records whose configs have groups 7, 7, 9, 7, 7
        /// give the dictionary {7: four records, 9: one record}, so group 7 is picked and its first
        /// four records become slots 1 to 4. The window is hidden instead when there are fewer than
        /// four records in total, when the chosen group list has fewer than four entries, or when a
        /// slot record is null.
        /// </summary>
        private void UpdateData()
        {
            // Both lists come from the same GiftModel query. m_DGiftInfos is the source for
            // grouping, and m_DGiftInfos1 is replaced by the group list below.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(4501);
            m_DGiftInfos1 = Singleton<GiftModel>.Instance.GetGiftInfoList(4501);
            m_ShowGiftInfos = Singleton<GiftModel>.Instance.GetShowGiftList(4501);

            // Nulls every slot reference first, so a slot left over from an earlier refresh cannot
            // pass the null checks further down.
            ClearData();

            // 在这里制作所对应的生日礼包
            m_Group_DGiftInfo_Dic.Clear();

            // Four slots need at least four records overall; with three or fewer, no group could
            // reach four.
            if (m_DGiftInfos.Count < 4)
            {
                // HideWindow asks WindowManager to hide this window, and the return skips the rest
                // of the rebuild.
                HideWindow();                
				return;
            }
            else if (m_DGiftInfos.Count >= 4)
            {
                // Each record joins the list for its config's group. A new list is created the
                // first time a group key appears, so insertion order within a group follows
                // m_DGiftInfos.
                for (int i = 0; i < m_DGiftInfos.Count; i++)
                {
                    if (m_Group_DGiftInfo_Dic.ContainsKey(ConfSell.Get(m_DGiftInfos[i].sn).group))
                    {
                        m_Group_DGiftInfo_Dic[ConfSell.Get(m_DGiftInfos[i].sn).group].Add(m_DGiftInfos[i]);
                    }
                    else
                    {
                        m_Group_DGiftInfo_Dic[ConfSell.Get(m_DGiftInfos[i].sn).group] = new List<DGiftInfo>();
                        m_Group_DGiftInfo_Dic[ConfSell.Get(m_DGiftInfos[i].sn).group].Add(m_DGiftInfos[i]);
                    }
                }

                // Takes the first key, in dictionary enumeration order, whose list holds four or
                // more records. If that group has more than four records, only the first four are
                // used below.
                foreach (var key in m_Group_DGiftInfo_Dic.Keys)
                {
                    if (m_Group_DGiftInfo_Dic[key].Count >= 4)
                    {
                        m_group = key;
                        break;
                    }
                }

                // TryGetValue returns the dictionary's own list, not a copy. A missing key yields
                // an empty list, which the next check turns into a hide.
                if (!m_Group_DGiftInfo_Dic.TryGetValue(m_group, out m_DGiftInfos1))
                {
                    m_DGiftInfos1 = new List<DGiftInfo>();
                }
            }

            // The chosen list must be able to fill all four slots.
            if(m_DGiftInfos1.Count < 4)
            {
                HideWindow();
                return;
            }

            // The check above guarantees four or more entries, so each of these index checks
            // passes and slots 1 to 4 take indices 0 to 3 in list order.
            if (m_DGiftInfos1.Count > 0)
            {
                m_DGiftInfo1 = m_DGiftInfos1[0];
            }
            if (m_DGiftInfos1.Count > 1)
            {
                m_DGiftInfo2 = m_DGiftInfos1[1];
            }
            if (m_DGiftInfos1.Count > 2)
            {
                m_DGiftInfo3 = m_DGiftInfos1[2];
            }
            if (m_DGiftInfos1.Count > 3)
            {
                m_DGiftInfo4 = m_DGiftInfos1[3];
            }

            // Each slot resolves its sell config and shop item from the record's sn. A null record
            // hides the window and stops before any later slot is set. m_CurDGiftInfo is
            // reassigned for every slot and so ends on slot 4.
            if (m_DGiftInfo1 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo1;
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            else
            {
                HideWindow();
                return;
            }

            if (m_DGiftInfo2 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo2;
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            else
            {
                HideWindow();
                return;
            }

            if (m_DGiftInfo3 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo3;
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else
            {
                HideWindow();
                return;
            }

            if (m_DGiftInfo4 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo4;
                m_ConfSell4 = ConfSell.Get(m_DGiftInfo4.sn);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo4.sn);
            }
            else
            {
                HideWindow();
                return;
            }

            // This point is reached only when all four slots resolved, so the list then holds all
            // four configs in slot order.
            m_ConfSellList.Clear();
            m_ConfSellList.Add(m_ConfSell1);
            m_ConfSellList.Add(m_ConfSell2);
            m_ConfSellList.Add(m_ConfSell3);
            m_ConfSellList.Add(m_ConfSell4);
        }

        /// <summary>
        /// Renders from the slot fields that UpdateData set. The order matters: SetItemButtons
        /// computes the stock counts that UpdateVoucherView reads, UpdateVoucherView then overrides
        /// the button visibility chosen by SetItemButtons, and SetEndTime runs last and may hide
        /// the window.
        /// </summary>
        private void UpdateView()
        {
            // Title and description take their text and colours from the first slot's config only.
            if (m_ConfSell1 != null)
            {
                Text_TitleDi.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right colours,
                // so the top edge uses nameColor4 and the bottom edge a fixed colour.
                Text_TitleDi.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml("#913B11"), CommonUtil.GetColorFromHtml("#913B11"));
                Text_TitleDi.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                // fontSharedMaterial is the material shared by every text that uses it, so this
                // underlay colour applies to all of those texts and not only to this label.
                Text_TitleDi.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                Text_TitleUp.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // The upper title runs from nameColor1 at the top to nameColor2 at the bottom, and
                // uses nameColor5 for outline and underlay as the lower title does.
                Text_TitleUp.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                Text_TitleUp.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                Text_TitleUp.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                Text_Desc.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.desc);
                // Follows the lower title's pattern: descColor at the top, a fixed colour at the
                // bottom, and descColor2 for outline and underlay.
                Text_Desc.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.descColor), CommonUtil.GetColorFromHtml(m_ConfSell1.descColor), CommonUtil.GetColorFromHtml("#913B11"), CommonUtil.GetColorFromHtml("#913B11"));
                Text_Desc.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.descColor2);
                Text_Desc.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.descColor2));
            }

            SetAwardItems();

            SetItemButtons();

            SetHotSale();

            UpdateVoucherView();

            SetEndTime();
        }

        /// <summary>
        /// Chooses among the paid, voucher and free buttons for each slot. With the switch off, all
        /// four voucher buttons are hidden and the choice made by SetItemButtons stands. Otherwise
        /// a slot with no shop item shows the paid button. A sellType of 1 shows the voucher button
        /// when PlayerModel accepts the voucher price and the paid button when it does not. Any
        /// other sellType shows the free button.
        /// </summary>
        private void UpdateVoucherView()
        {

            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy1.gameObject.SetActive(false);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
                GameButton_VoucherBuy4.gameObject.SetActive(false);
                return;
            }

            if (m_ShopGemsItem1 != null)
            {
                if (m_ShopGemsItem1.sellType == 1)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                    {
                        GameButton_OneButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy1.gameObject.SetActive(true);
                        GameButton_OneFree.gameObject.SetActive(false);

                        if (m_DGiftInfo1 != null)
                        {
                            // Enabled only while stock remains. stockCount1 comes from the
                            // SetItemButtons pass just before; for example, 0 left disables the
                            // button and the price label shows the sold-out text.
                            GameButton_VoucherBuy1.SetButtonEnable(stockCount1 > 0);
                        }
                        else
                        {
                            GameButton_VoucherBuy1.SetButtonEnable(false);
                        }

                        // While stock remains, the voucherPrice string is shown as is, the same
                        // value that was passed to IsUseVoucherPay.
                        Text_VoucherPrice1.text = stockCount1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // Rebuilt after the price label has changed.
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
                // Without a shop item the paid button stays visible, as in SetItemButtons, and the
                // free button keeps the state SetItemButtons gave it.
                GameButton_OneButton.gameObject.SetActive(true);
                GameButton_VoucherBuy1.gameObject.SetActive(false);
            }

            // Slots 2 to 4 repeat the slot 1 logic with their own shop item, record, stock count
            // and widgets.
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
        }

        /// <summary>
        /// Fills the reward grid of each slot that has a config. The grid's constraint count comes
        /// from onlyLine and its spacing from rewardSpacingX and rewardSpacingY, and both are set
        /// before any entries are added. A slot with a null config keeps whatever content it
        /// already had.
        /// </summary>
        private void SetAwardItems()
        {
            Rect_Item.SetActive(false);
            int sellId = 0;

            if (m_ConfSell1 != null)
            {
                Rect_RewardLayoutGroup1.constraintCount = m_ConfSell1.onlyLine;
                Rect_RewardLayoutGroup1.spacing = new Vector2(m_ConfSell1.rewardSpacingX, m_ConfSell1.rewardSpacingY);
                // sellId is the config's sn, which GetGiftDrop uses to find that slot's drop.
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
        }

        /// <summary>
        /// Clears the existing children first, so repeated refreshes do not stack duplicate
        /// entries. It then adds one entry for each positive resource field of the drop, followed
        /// by one for each bonus in list order. For example, diamond 50, food 0 and one bonus give
        /// two entries. A null drop leaves the content empty, but it is still activated.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, ConfSell confSell)
        {
            UnityUtil.ClearChildren(content.transform);

            DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if (dropInfo != null)
            {
                if (dropInfo.diamond > 0)
                {
                    CreateAwardItem(content, 1, 1, dropInfo.diamond, confSell.onlySize);
                }

                if (dropInfo.food > 0)
                {
                    CreateAwardItem(content, 1, 2, dropInfo.food, confSell.onlySize);
                }

                if (dropInfo.iron > 0)
                {
                    CreateAwardItem(content, 1, 3, dropInfo.iron, confSell.onlySize);
                }

                if (dropInfo.farmer > 0)
                {
                    CreateAwardItem(content, 1, 4, dropInfo.farmer, confSell.onlySize);
                }

                if (dropInfo.exp > 0)
                    {
                    CreateAwardItem(content, 1, 101, dropInfo.exp, confSell.onlySize);
                }

                // Bonus entries carry their own type, id and amount, unlike the fixed resource
                // fields above, which all pass type 1.
                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    DBonus bonus = dropInfo.bonus[i];
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, confSell.onlySize);
                }
            }

            content.SetActive(true);
        }

        /// <summary>
        /// Clones the hidden template under content and passes the type, id, count and the config's
        /// onlySize scale to the AwardItemScript1 on the clone. Entries of type 3 pass 10 as the
        /// fifth argument, and every other type passes 1.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            GameObject item = UGUIHelper.AddChild(content, Rect_Item, true);
            AwardItemScript1 awardItem = item.GetComponent<AwardItemScript1>();

            if (type == 3)
            {
                awardItem.SetItemData(type, itemId, itemNum, scale, 10, false);
            }
            else
            {
                awardItem.SetItemData(type, itemId, itemNum, scale, 1, false);
            }
        }
    
        /// <summary>
        /// Hides all four stock labels first. Then, for each slot with a config, it picks the paid
        /// or free button, computes the remaining stock, and shows the slot root that Init hid.
        /// </summary>
        private void SetItemButtons()
        {
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            Text_FourStock.gameObject.SetActive(false);

            if (m_ConfSell1 != null)
            {
                // A configured slot without a shop item shows the paid button, as in
                // UpdateVoucherView. sellType 1 means a paid button; any other value
                // shows the free button.
                if(m_ShopGemsItem1 == null || m_ShopGemsItem1.sellType == 1)
                {
                    // Paid branch: the button shows uiPrice while stock remains and the sold-out
                    // text otherwise.
                    GameButton_OneFree.gameObject.SetActive(false);
                    GameButton_OneButton.gameObject.SetActive(true);

                    if (m_DGiftInfo1 != null)
                    {
                        Image_OneBlock.gameObject.SetActive(false);
                        // For example, limitNum 3 and buyedAmount 1 give 2, so the button is
                        // enabled, the stock label is shown and the count is prefixed with a
                        // colour tag. buyedAmount 3 gives 0, which disables the button and hides
                        // the label. A negative result is treated as sold out too.
                        stockCount1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                        GameButton_OneButton.SetButtonEnable(stockCount1 > 0);
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);

                        // The tag is TextMeshPro rich text placed before the count, and the
                        // combined string fills the localised stock format.
                        string stockColor = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount1}");

                        if (stockCount1 > 0)
                        {
                            // With a null shop item the button label is left unchanged even while
                            // stock remains.
                            if (m_ShopGemsItem1 != null) Text_OneButton.text = m_ShopGemsItem1.uiPrice;
                        }
                        else
                        {
                            Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        }
                    }
                }
                else
                {
                    // Free branch: the same stock rule, with the free label while stock remains
                    // and the claimed text once it reaches zero.
                    GameButton_OneFree.gameObject.SetActive(true);
                    GameButton_OneButton.gameObject.SetActive(false);

                    if (m_DGiftInfo1 != null)
                    {
                        Image_OneBlock.gameObject.SetActive(false);
                        stockCount1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                        GameButton_OneFree.SetButtonEnable(stockCount1 > 0);
                        Text_OneStock.gameObject.SetActive(stockCount1 > 0);

                        string stockColor = stockCount1 > 0 ? "<#ADFF31>" : "";
                        Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount1}");

                        if (stockCount1 > 0)
                        {
                            if (m_ShopGemsItem1 != null) Text_OneFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                        else
                        {
                            Text_OneFree.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
                        }
                    }
                }

                // Init hid the slot root; it is shown only for a slot that has a config.
                items[0].gameObject.SetActive(true);
            }

            // Slots 2 to 4 mirror slot 1, each with its own stock count, buttons and labels.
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

                        string stockColor = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount2}");

                        if (stockCount2 > 0)
                        {
                            if (m_ShopGemsItem2 != null) Text_TwoButton.text = m_ShopGemsItem2.uiPrice;
                        }
                        else
                        {
                            Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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

                        string stockColor = stockCount2 > 0 ? "<#ADFF31>" : "";
                        Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount2}");

                        if (stockCount2 > 0)
                        {
                            if (m_ShopGemsItem2 != null) Text_TwoFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                        else
                        {
                            Text_TwoFree.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
                        }
                    }
                }

                items[1].gameObject.SetActive(true);
            }

            if(m_ConfSell3 != null)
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

                        string stockColor = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount3}");

                        if (stockCount3 > 0)
                        {
                            if (m_ShopGemsItem3 != null) Text_ThreeButton.text = m_ShopGemsItem3.uiPrice;
                        }
                        else
                        {
                            Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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

                        string stockColor = stockCount3 > 0 ? "<#ADFF31>" : "";
                        Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount3}");

                        if (stockCount3 > 0)
                        {
                            if (m_ShopGemsItem3 != null) Text_ThreeFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                        else
                        {
                            Text_ThreeFree.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
                        }
                    }
                }

                items[2].gameObject.SetActive(true);
            }

            if(m_ConfSell4 != null)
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

                        string stockColor = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount4}");

                        if (stockCount4 > 0)
                        {
                            if (m_ShopGemsItem4 != null) Text_FourButton.text = m_ShopGemsItem4.uiPrice;
                        }
                        else
                        {
                            Text_FourButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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

                        string stockColor = stockCount4 > 0 ? "<#ADFF31>" : "";
                        Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", $"{stockColor}{stockCount4}");

                        if (stockCount4 > 0)
                        {
                            if (m_ShopGemsItem4 != null) Text_FourFree.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                        }
                        else
                        {
                            Text_FourFree.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
                        }
                    }
                }

                items[3].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Counts down from now to the current record's dispearTime. For example, dispearTime
        /// 5,000,000 becomes 5,000; with CurrentTimestamp 4,880 that leaves 120 seconds, which
        /// TimeHelper formats into the label.
        /// </summary>
        private void SetEndTime()
        {
            if (m_CurDGiftInfo != null)
            {
                long endTime = m_CurDGiftInfo.dispearTime / 1000;
                // The scaled end time is cast to int before the player's current timestamp is
                // subtracted.
                int secondTime = (int)endTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (secondTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(secondTime);
                }
                else
                {
                    // Once the end time has passed, the window hides on the next tick that runs
                    // this check.
                    HideWindow();
                }
            }
            else
            {
                HideWindow();
                // With no current record there is nothing to count down to, so the window hides.
                return;
            }        
        }

        /// <summary>
        /// Hides all four badges, then shows a slot's badge only when its discount is positive,
        /// passing the discount into that config's localised discountDesc format.
        /// </summary>
        private void SetHotSale()
        {
            Rect_OneHotSale.SetActive(false);
            Rect_TwoHotSale.SetActive(false);
            Rect_ThreeHotSale.SetActive(false);
            Rect_FourHotSale.SetActive(false);

            if (m_ConfSell1 != null)
            {
                if (m_ConfSell1.discount > 0)
                {
                    Rect_OneHotSale.SetActive(true);
                    Text_OneHotSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.discountDesc, m_ConfSell1.discount);
                }
                else
                {
                    Rect_OneHotSale.SetActive(false);
                    Text_OneHotSale.text = string.Empty;
                }
            }

            if (m_ConfSell2 != null)
            {
                if (m_ConfSell2.discount > 0)
                {
                    Rect_TwoHotSale.SetActive(true);
                    Text_TwoHotSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell2.discountDesc, m_ConfSell2.discount);
                }
                else
                {
                    Rect_TwoHotSale.SetActive(false);
                    Text_TwoHotSale.text = string.Empty;
                }
            }

            if (m_ConfSell3 != null)
            {
                if (m_ConfSell3.discount > 0)
                {
                    Rect_ThreeHotSale.SetActive(true);
                    Text_ThreeHotSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell3.discountDesc, m_ConfSell3.discount);
                }
                else
                {
                    Rect_ThreeHotSale.SetActive(false);
                    Text_ThreeHotSale.text = string.Empty;
                }
            }

            if (m_ConfSell4 != null)
            {
                if (m_ConfSell4.discount > 0)
                {
                    Rect_FourHotSale.SetActive(true);
                    Text_FourHotSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell4.discountDesc, m_ConfSell4.discount);
                }
                else
                {
                    Rect_FourHotSale.SetActive(false);
                    Text_FourHotSale.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Runs base close, removes the subscriptions, lets MessageQueueManager check its queue for
        /// this window's Id, and then disposes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            base.Dispose();
        }
        /// <summary>
        /// Every subscription here has a matching removal in RemoveListener. A subscription added
        /// here without one there would stay attached after the window closes.
        /// </summary>
        private void AddListener()
        {
            // RunTimer calls OnUpdate every frame, and OnUpdate limits its own work.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.AddListener(OnFourButtonClick);
            GameButton_OneFree.onEnableClick.AddListener(OnOneFreeClick);
            GameButton_TwoFree.onEnableClick.AddListener(OnTwoFreeClick);
            GameButton_ThreeFree.onEnableClick.AddListener(OnThreeFreeClick);
            GameButton_FourFree.onEnableClick.AddListener(OnFourFreeClick);

            GameButton_VoucherBuy1.onEnableClick.AddListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.AddListener(OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.AddListener(OnClickVoucherPay4);

            // A gift update notification rebuilds data and view while the window is open.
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

        /// <summary>
        /// Does nothing for a null shop item. Otherwise it opens the voucher pay window, passing
        /// this window's Id and Data as BackWindowType and WindowData and no NotEnoughTip.
        /// </summary>
        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data,
                });
            }
        }

        /// <summary>
        /// Reruns both steps in the same order as OnData and OnOpen, because the view reads the
        /// slot fields that the data step sets.
        /// </summary>
        private void OnUpdateGift()
        {
            //需要重新更新窗口数据
            UpdateData();
            UpdateView();
        }

        /// <summary>
        /// Each paid button buys its own slot's shop item and reports its own slot config.
        /// </summary>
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

        /// <summary>
        /// Needs a shop item. In the Unity editor on macOS or Windows it first sends a CSGmCmd with
        /// operateType 25 and the item's sn. On every platform it then requests a recharge order
        /// for the sn and records a buy event, plus a show event when a config exists.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {         
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    HotMsg.CSGmCmd cs = new HotMsg.CSGmCmd();
                    cs.operateType = 25;
                    cs.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cs);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }

        /// <summary>
        /// Acts only on shop items whose sellType is not 1. It sends CSBuyNoRechargeGift with the
        /// item's sn and then records the same collection events as a paid purchase.
        /// </summary>
        private void FreeBuy(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType != 1)
                {
                    CSBuyNoRechargeGift cs = new CSBuyNoRechargeGift();
                    cs.sn = shopGemsItem.sn;
                    Functions.Net.Send(cs);

                    //广告付费数据收集
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);

                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                    }
                }
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Shows the first slot's value3 text as a tip, offset 0.5 to the left of and 0.8 below the
        /// help button's world position.
        /// </summary>
        private void OnHelpClick()
        {
            if (m_ConfSell1 != null)
            {
                TipManager.Instance.ShowCommonTip(null, LanguageManager.Instance.GetLanguageText(m_ConfSell1.value3), new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f), 0.5f);
            }
        }

        /// <summary>
        /// Every hide passes through here, whether it comes from the close button, a failed data
        /// check or an expired countdown. It records a show event for the first slot when that slot
        /// has a config, passing 1 as the fourth argument where purchases pass 1 as the fifth.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0);
            }

            WindowManager.HideWindow(HotWindowType.Window_BirthdayGift);
        }

        /// <summary>
        /// Public; it resets only the slot references and the countdown record. The stock counts,
        /// the group key and m_ConfSellList keep their values.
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

            m_CurDGiftInfo = null;
        }

        /// <summary>
        /// The modulo lets SetEndTime run only on every tenth frame; at 60 frames per second that
        /// is six times a second.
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
        /// Mirrors AddListener one for one, with the same handlers and notification name.
        /// </summary>
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.RemoveListener(OnFourButtonClick);
            GameButton_OneFree.onEnableClick.RemoveListener(OnOneFreeClick);
            GameButton_TwoFree.onEnableClick.RemoveListener(OnTwoFreeClick);
            GameButton_ThreeFree.onEnableClick.RemoveListener(OnThreeFreeClick);
            GameButton_FourFree.onEnableClick.RemoveListener(OnFourFreeClick);

            GameButton_VoucherBuy1.onEnableClick.RemoveListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.RemoveListener(OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.RemoveListener(OnClickVoucherPay4);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        /// <summary>
        /// Finds every widget by a path under Root, and each path must exist in the prefab exactly
        /// as written. Item1 to Item4 are hidden here and shown again by SetItemButtons for slots
        /// that have a config.
        /// </summary>
        private void Init()
        {
            items = new GameObject[4];
            m_RectItems = new RectTransform[4];
            // The index runs from 1 to 4 to match the Item1 to Item4 names and is stored at i - 1.
            for (int i = 1; i <= 4; i++)
            {
                GameObject obj = FindChild($"Root/Items/Item{i}");
                obj.gameObject.SetActive(false);
                items[i - 1] = obj;
                m_RectItems[i - 1] = obj.GetComponent<RectTransform>();
            }

            GameButton_Close = this.FindChildComponent<GameButton>("Root/GameButton_Close");
            GameButton_Help = this.FindChildComponent<GameButton>("Root/GameButton_Help");

            Text_Time = this.FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");

            Text_TitleDi = this.FindChildComponent<TextMeshProUGUI>("Root/Title/TitleDiText");
            Text_TitleUp = this.FindChildComponent<TextMeshProUGUI>("Root/Title/TitleUpText");

            Text_Desc = this.FindChildComponent<TextMeshProUGUI>("Root/Desc");

            // The template sits beside Item1 to Item4 under Root/Items.
            Rect_Item = this.FindChild("Root/Items/Item");

            Rect_OneContent = this.FindChild("Root/Items/Item1/Scroll View/Viewport/Content");

            Text_OneStock = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/StockText");
            GameButton_OneButton = this.FindChildComponent<GameButton>("Root/Items/Item1/GameButton");
            Text_OneButton = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/GameButton/Text");
            Image_OneBlock = this.FindChildComponent<Image>("Root/Items/Item1/ModalBlocker");
            GameButton_OneFree = this.FindChildComponent<GameButton>("Root/Items/Item1/GameButton_Free");
            Text_OneFree = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/GameButton_Free/Text");
            Rect_OneHotSale = this.FindChild("Root/Items/Item1/hot_sale");
            Text_OneHotSale = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/hot_sale/Text");
            GameButton_VoucherBuy1 = this.FindChildComponent<GameButton>("Root/Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice1 = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher1 = this.FindChildComponent<UILayoutResize>("Root/Items/Item1/VoucherPayItem");

            Rect_TwoContent = this.FindChild("Root/Items/Item2/Scroll View/Viewport/Content");

            Text_TwoStock = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/StockText");
            GameButton_TwoButton = this.FindChildComponent<GameButton>("Root/Items/Item2/GameButton");
            Text_TwoButton = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/GameButton/Text");
            Image_TwoBlock = this.FindChildComponent<Image>("Root/Items/Item2/ModalBlocker");
            GameButton_TwoFree = this.FindChildComponent<GameButton>("Root/Items/Item2/GameButton_Free");
            Text_TwoFree = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/GameButton_Free/Text");
            Rect_TwoHotSale = this.FindChild("Root/Items/Item2/hot_sale");
            Text_TwoHotSale = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/hot_sale/Text");
            GameButton_VoucherBuy2 = this.FindChildComponent<GameButton>("Root/Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice2 = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher2 = this.FindChildComponent<UILayoutResize>("Root/Items/Item2/VoucherPayItem");

            Rect_ThreeContent = this.FindChild("Root/Items/Item3/Scroll View/Viewport/Content");

            Text_ThreeStock = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/StockText");
            GameButton_ThreeButton = this.FindChildComponent<GameButton>("Root/Items/Item3/GameButton");
            Text_ThreeButton = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/GameButton/Text");
            Image_ThreeBlock = this.FindChildComponent<Image>("Root/Items/Item3/ModalBlocker");
            GameButton_ThreeFree = this.FindChildComponent<GameButton>("Root/Items/Item3/GameButton_Free");
            Text_ThreeFree = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/GameButton_Free/Text");
            Rect_ThreeHotSale = this.FindChild("Root/Items/Item3/hot_sale");
            Text_ThreeHotSale = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/hot_sale/Text");
            GameButton_VoucherBuy3 = this.FindChildComponent<GameButton>("Root/Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice3 = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher3 = this.FindChildComponent<UILayoutResize>("Root/Items/Item3/VoucherPayItem");

            Rect_FourContent = this.FindChild("Root/Items/Item4/Scroll View/Viewport/Content");

            Text_FourStock = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/StockText");
            GameButton_FourButton = this.FindChildComponent<GameButton>("Root/Items/Item4/GameButton");
            Text_FourButton = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/GameButton/Text");
            Image_FourBlock = this.FindChildComponent<Image>("Root/Items/Item4/ModalBlocker");
            GameButton_FourFree = this.FindChildComponent<GameButton>("Root/Items/Item4/GameButton_Free");
            Text_FourFree = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/GameButton_Free/Text");
            Rect_FourHotSale = this.FindChild("Root/Items/Item4/hot_sale");
            Text_FourHotSale = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/hot_sale/Text");
            GameButton_VoucherBuy4 = this.FindChildComponent<GameButton>("Root/Items/Item4/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice4 = this.FindChildComponent<TextMeshProUGUI>("Root/Items/Item4/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher4 = this.FindChildComponent<UILayoutResize>("Root/Items/Item4/VoucherPayItem");

            // These grid layouts sit on the same Content objects stored as the slot content
            // fields, so SetAwardItems configures the grid that receives the cloned entries.
            Rect_RewardLayoutGroup1 = this.FindChildComponent<GridLayoutGroup>("Root/Items/Item1/Scroll View/Viewport/Content");
            Rect_RewardLayoutGroup2 = this.FindChildComponent<GridLayoutGroup>("Root/Items/Item2/Scroll View/Viewport/Content");
            Rect_RewardLayoutGroup3 = this.FindChildComponent<GridLayoutGroup>("Root/Items/Item3/Scroll View/Viewport/Content");
            Rect_RewardLayoutGroup4 = this.FindChildComponent<GridLayoutGroup>("Root/Items/Item4/Scroll View/Viewport/Content");
        }
    }
}
