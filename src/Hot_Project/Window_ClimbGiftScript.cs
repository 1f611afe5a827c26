/*
 * Shows a pop-up offer of up to five gift packs, each in its own slot with a reward list, a stock
 * count and either a normal purchase button or a voucher button. UpdateData matches the gift infos
 * from GiftModel against an ordered list of gift serial numbers to fill the five slots, and looks
 * up each slot's sell config and shop item. UpdateView then draws the header and hero model from
 * slot one, followed by the rewards, the buttons, the voucher buttons and the countdown.
 * SetItemButtons computes the per-slot stock that UpdateVoucherView reads, so those two have to
 * run in that order. A per-frame timer refreshes the countdown and closes the window once the
 * offer has expired, and a gift update notification reruns the whole data and view pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using msg;
using HotMsg;
using TMPro;
using Spine.Unity;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// Each of the five slots is held in parallel fields suffixed One to Five or 1 to 5, and slot N
    /// always uses position N-1 of the show list, so a change to one slot's handling normally has
    /// to be repeated for all five.
    /// </summary>
    public class Window_ClimbGiftScript : UIWindow
    {
        private GameButton GameButton_Close;
        /// <summary>
        /// The frame, background art and both name texts are filled only from slot one's sell
        /// config; Text_Time shows the countdown written by SetEndTime.
        /// </summary>
        private Image Image_Frame;
        private Image Image_BgIcon;
        private TextMeshProUGUI Text_Time;
        /// <summary>
        /// Parent for the hero model that SetModel spawns; its children are destroyed before each
        /// new load, so at most one model comes from each SetModel call.
        /// </summary>
        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;

        /// <summary>
        /// Template row that CreateAwardItem clones into every slot's scroll content; SetAwardItems
        /// hides the template itself before building the lists.
        /// </summary>
        private GameObject Rect_Item;
        /// <summary>
        /// Per-slot widgets: scroll content for the rewards, a stock label, the normal buy button
        /// and its label, and a blocker image that SetItemButtons shows when the slot has a config
        /// but no live gift info.
        /// </summary>
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private Image Image_OneBlock;
        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private Image Image_TwoBlock;
        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;
        private Image Image_ThreeBlock;
        private GameObject Rect_FourContent;
        private TextMeshProUGUI Text_FourStock;
        private GameButton GameButton_FourButton;
        private TextMeshProUGUI Text_FourButton;
        private Image Image_FourBlock;
        private GameObject Rect_FiveContent;
        private TextMeshProUGUI Text_FiveStock;
        private GameButton GameButton_FiveButton;
        private TextMeshProUGUI Text_FiveButton;
        private Image Image_FiveBlock;

        /// <summary>
        /// Voucher purchase button, price label and layout holder for slot one; UpdateVoucherView
        /// shows these instead of the normal button when vouchers are switched on and the player
        /// can pay the voucher price.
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

        private GameButton GameButton_VoucherBuy5;
        private TextMeshProUGUI Text_VoucherPrice5;
        private UILayoutResize mUILayoutResize4Voucher5;

        /// <summary>
        /// Gift infos returned for the boss-screen pop type; only those whose sn appears in
        /// m_ShowGiftInfos end up in a slot.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Ordered gift serial numbers to show; positions 0 to 4 become slots one to five, and any
        /// further entries are ignored.
        /// </summary>
        private List<int> m_ShowGiftInfos = new List<int>();

        /// <summary>
        /// Slot one's state: the matching live gift info, or null when no gift info had that slot's
        /// sn, plus the sell config and shop item. The groups for slots two to five below follow
        /// the same rules.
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

        private DGiftInfo m_DGiftInfo5;
        private ConfSell m_ConfSell5;
        private ShopGemsItem m_ShopGemsItem5;

        /// <summary>
        /// Gift whose disappear time drives the countdown; UpdateData points it at the
        /// highest-numbered slot that found a live gift info.
        /// </summary>
        private DGiftInfo m_CurDGiftInfo;

        /// <summary>
        /// Remaining stock per slot, written by SetItemButtons as limitNum minus buyedAmount and
        /// read by UpdateVoucherView to enable the voucher button; it is written only for slots
        /// that have a live gift info.
        /// </summary>
        private int m_Instock1;
        private int m_Instock2;
        private int m_Instock3;
        private int m_Instock4;
        private int m_Instock5;

        /// <summary>
        /// Runs once to attach the scale effect and cache every child widget through Init.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            this.Init();
        }

        /// <summary>
        /// Fills the slot fields that UpdateView reads.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            this.OpenData();
        }

        /// <summary>
        /// Registers all handlers, then draws the window from the data already loaded.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            this.AddListener();
            this.UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Removes every handler added in OnOpen, so the frame timer and the gift notification
            // no longer call into this window after it closes.
            this.RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            base.Dispose();
        }

        /// <summary>
        /// Each path is tied to the prefab hierarchy, so renaming or moving a node there means
        /// changing the matching string here.
        /// </summary>
        private void Init()
        {
            this.GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close");
            // Image3 and Image2 are the prefab node names for the frame and the background art.
            this.Image_Frame = base.FindChildComponent<Image>("Image3");
            this.Image_BgIcon = base.FindChildComponent<Image>("Image2");
            this.Text_Time = base.FindChildComponent<TextMeshProUGUI>("Time/Item/Text");

            this.Rect_Model = base.FindChildComponent<RectTransform>("Model");

            this.Text_Name1 = base.FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            this.Text_Name2 = base.FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");

            // Slots live under Items/Item1 to Items/Item5, while the reward row template sits at
            // Items/Item.
            this.Rect_Item = base.FindChild("Items/Item");
            this.Rect_OneContent = base.FindChild("Items/Item1/Scroll View/Viewport/Content");
            this.Text_OneStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            this.GameButton_OneButton = base.FindChildComponent<GameButton>("Items/Item1/GameButton");
            this.Text_OneButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            this.Image_OneBlock = base.FindChildComponent<Image>("Items/Item1/ModalBlocker");

            // The voucher widgets nest under VoucherPayItem, whose layout component is rebuilt
            // whenever the price text changes.
            this.GameButton_VoucherBuy1 = base.FindChildComponent<GameButton>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice1 = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher1 = base.FindChildComponent<UILayoutResize>("Items/Item1/VoucherPayItem");

            this.Rect_TwoContent = base.FindChild("Items/Item2/Scroll View/Viewport/Content");
            this.Text_TwoStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            this.GameButton_TwoButton = base.FindChildComponent<GameButton>("Items/Item2/GameButton");
            this.Text_TwoButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            this.Image_TwoBlock = base.FindChildComponent<Image>("Items/Item2/ModalBlocker");

            this.GameButton_VoucherBuy2 = base.FindChildComponent<GameButton>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice2 = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher2 = base.FindChildComponent<UILayoutResize>("Items/Item2/VoucherPayItem");

            this.Rect_ThreeContent = base.FindChild("Items/Item3/Scroll View/Viewport/Content");
            this.Text_ThreeStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            this.GameButton_ThreeButton = base.FindChildComponent<GameButton>("Items/Item3/GameButton");
            this.Text_ThreeButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");
            this.Image_ThreeBlock = base.FindChildComponent<Image>("Items/Item3/ModalBlocker");

            this.GameButton_VoucherBuy3 = base.FindChildComponent<GameButton>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice3 = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher3 = base.FindChildComponent<UILayoutResize>("Items/Item3/VoucherPayItem");

            this.Rect_FourContent = base.FindChild("Items/Item4/Scroll View/Viewport/Content");
            this.Text_FourStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/StockText");
            this.GameButton_FourButton = base.FindChildComponent<GameButton>("Items/Item4/GameButton");
            this.Text_FourButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/GameButton/Text");
            this.Image_FourBlock = base.FindChildComponent<Image>("Items/Item4/ModalBlocker");

            this.GameButton_VoucherBuy4 = base.FindChildComponent<GameButton>("Items/Item4/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice4 = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher4 = base.FindChildComponent<UILayoutResize>("Items/Item4/VoucherPayItem");

            this.Rect_FiveContent = base.FindChild("Items/Item5/Scroll View/Viewport/Content");
            this.Text_FiveStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/StockText");
            this.GameButton_FiveButton = base.FindChildComponent<GameButton>("Items/Item5/GameButton");
            this.Text_FiveButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/GameButton/Text");
            this.Image_FiveBlock = base.FindChildComponent<Image>("Items/Item5/ModalBlocker");

            this.GameButton_VoucherBuy5 = base.FindChildComponent<GameButton>("Items/Item5/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice5 = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher5 = base.FindChildComponent<UILayoutResize>("Items/Item5/VoucherPayItem");
        }

        /// <summary>
        /// Every subscription here has a matching removal in RemoveListener; the two lists have to
        /// stay in step, or a handler left on RunTimer or NotificationManager stays subscribed
        /// after the window closes.
        /// </summary>
        private void AddListener()
        {
            // OnUpdate is called every frame but only does work on every tenth one.
            RunTimer.Instance.OnUpdate += this.OnUpdate;

            this.GameButton_Close.onEnableClick.AddListener(this.OnCloseClick);
            this.GameButton_OneButton.onEnableClick.AddListener(this.OnOneButtonClick);
            this.GameButton_TwoButton.onEnableClick.AddListener(this.OnTwoButtonClick);
            this.GameButton_ThreeButton.onEnableClick.AddListener(this.OnThreeButtonClick);
            this.GameButton_FourButton.onEnableClick.AddListener(this.OnFourButtonClick);
            this.GameButton_FiveButton.onEnableClick.AddListener(this.OnFiveButtonClick);

            this.GameButton_VoucherBuy1.onEnableClick.AddListener(this.OnClickVoucherPay1);
            this.GameButton_VoucherBuy2.onEnableClick.AddListener(this.OnClickVoucherPay2);
            this.GameButton_VoucherBuy3.onEnableClick.AddListener(this.OnClickVoucherPay3);
            this.GameButton_VoucherBuy4.onEnableClick.AddListener(this.OnClickVoucherPay4);
            this.GameButton_VoucherBuy5.onEnableClick.AddListener(this.OnClickVoucherPay5);

            // A gift update broadcast reloads the data and redraws the whole window through
            // OnUpdateGift.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= this.OnUpdate;

            this.GameButton_Close.onEnableClick.RemoveListener(this.OnCloseClick);
            this.GameButton_OneButton.onEnableClick.RemoveListener(this.OnOneButtonClick);
            this.GameButton_TwoButton.onEnableClick.RemoveListener(this.OnTwoButtonClick);
            this.GameButton_ThreeButton.onEnableClick.RemoveListener(this.OnThreeButtonClick);
            this.GameButton_FourButton.onEnableClick.RemoveListener(this.OnFourButtonClick);
            this.GameButton_FiveButton.onEnableClick.RemoveListener(this.OnFiveButtonClick);

            this.GameButton_VoucherBuy1.onEnableClick.RemoveListener(this.OnClickVoucherPay1);
            this.GameButton_VoucherBuy2.onEnableClick.RemoveListener(this.OnClickVoucherPay2);
            this.GameButton_VoucherBuy3.onEnableClick.RemoveListener(this.OnClickVoucherPay3);
            this.GameButton_VoucherBuy4.onEnableClick.RemoveListener(this.OnClickVoucherPay4);
            this.GameButton_VoucherBuy5.onEnableClick.RemoveListener(this.OnClickVoucherPay5);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        /// <summary>
        /// Window data is loaded through the same path that the gift update notification uses.
        /// </summary>
        private void OpenData()
        {
            UpdateData();
        }

        /// <summary>
        /// Rebuilds the slot state from GiftModel and ShopModel; it only reads models and sets
        /// fields, and it draws nothing itself.
        /// </summary>
        private void UpdateData()
        {
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList((GiftType)GiftModel.GiftShowType.BossScreenPop);
            // The returned list's order decides the slot order in the window.
            m_ShowGiftInfos = Singleton<GiftModel>.Instance.GetShowGiftList(2201);

            // The live gift infos are cleared first, so a gift that is no longer returned leaves
            // its slot null instead of keeping the earlier object.
            m_DGiftInfo1 = null;
            m_DGiftInfo2 = null;
            m_DGiftInfo3 = null;
            m_DGiftInfo4 = null;
            m_DGiftInfo5 = null;

            // For example, with a show list of 101, 102, 103 and gift infos with sn 103 and 101,
            // slot one gets the 101 info, slot three gets the 103 info, and slot two stays null.
            for (int i = 0; i < m_DGiftInfos.Count; i++)
            {
                for (int j = 0; j < m_ShowGiftInfos.Count; j++)
                {
                    // Each match fills the slot at show-list position j, so an sn listed twice
                    // fills two slots, and when two gift infos share an sn the later one in
                    // m_DGiftInfos wins.
                    if (m_ShowGiftInfos[j] == m_DGiftInfos[i].sn)
                    {
                        // Positions above 4 have no case and are dropped.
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

            // With a live gift, the config and shop item come from its sn and the slot becomes the
            // countdown source. Without one, they fall back to the show-list sn, so the slot still
            // draws its rewards and price while SetItemButtons shows it blocked.
            if (m_DGiftInfo1 != null)
            {
                this.m_CurDGiftInfo = m_DGiftInfo1;
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            else if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 0)
            {
                m_ConfSell1 = ConfSell.Get(m_ShowGiftInfos[0]);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[0]);
            }

            // Same rules as slot one, using show-list position 1.
            if (m_DGiftInfo2 != null)
            {
                this.m_CurDGiftInfo = m_DGiftInfo2;
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            else if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 1)
            {
                m_ConfSell2 = ConfSell.Get(m_ShowGiftInfos[1]);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[1]);
            }

            // Same rules, using show-list position 2.
            if (m_DGiftInfo3 != null)
            {
                this.m_CurDGiftInfo = m_DGiftInfo3;
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 2)
            {
                m_ConfSell3 = ConfSell.Get(m_ShowGiftInfos[2]);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[2]);
            }

            // Same rules, using show-list position 3.
            if (m_DGiftInfo4 != null)
            {
                this.m_CurDGiftInfo = m_DGiftInfo4;
                m_ConfSell4 = ConfSell.Get(m_DGiftInfo4.sn);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo4.sn);
            }
            else if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 3)
            {
                m_ConfSell4 = ConfSell.Get(m_ShowGiftInfos[3]);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[3]);
            }

            // Same rules, using show-list position 4; being last, a live gift here is the one left
            // in m_CurDGiftInfo.
            if (m_DGiftInfo5 != null)
            {
                this.m_CurDGiftInfo = m_DGiftInfo5;
                m_ConfSell5 = ConfSell.Get(m_DGiftInfo5.sn);
                m_ShopGemsItem5 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo5.sn);
            }
            else if (m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 4)
            {
                m_ConfSell5 = ConfSell.Get(m_ShowGiftInfos[4]);
                m_ShopGemsItem5 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[4]);
            }
        }

        /// <summary>
        /// Draws everything from the fields set by UpdateData, so UpdateData has to run first
        /// whenever the data changes.
        /// </summary>
        private void UpdateView()
        {
            #region 显示大框背景图
            // The header comes only from slot one's config; when that is null, the header widgets
            // and the model keep whatever they showed before.
            if (m_ConfSell1 != null)
            {
                this.Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Art, this.m_ConfSell1.bgImageFrame);
                this.Image_BgIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Art, this.m_ConfSell1.bgImage);
                this.Text_Name1.text = LanguageManager.Instance.GetLanguageText(this.m_ConfSell1.name);
                // Text_Name1 fades from nameColor4 at the top to a fixed colour at the bottom,
                // while Text_Name2 below fades from nameColor1 to nameColor2; both take their
                // outline and underlay from nameColor5.
                this.Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml("#913B11"), CommonUtil.GetColorFromHtml("#913B11"));
                this.Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor5);
                // The underlay colour is set on the shared font material, so it applies to every
                // text that uses that material, not only this label.
                this.Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor5));
                this.Text_Name2.text = LanguageManager.Instance.GetLanguageText(this.m_ConfSell1.name);
                this.Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor2));
                this.Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor5);
                this.Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(this.m_ConfSell1.nameColor5));
                SetModel(m_ConfSell1);
            }
            #endregion

            SetAwardItems();

            // This has to run before UpdateVoucherView, which reads the m_InstockN values computed
            // here.
            SetItemButtons();

            UpdateVoucherView();

            // Running the countdown here shows the time at once instead of waiting for the tenth
            // frame, and hides the window immediately when no slot has a live gift.
            SetEndTime();
        }

        /// <summary>
        /// Chooses per slot between the normal buy button and the voucher button; exactly one of
        /// the two is active for each slot after this runs.
        /// </summary>
        private void UpdateVoucherView()
        {
            // With the global voucher switch off, every slot shows only its normal button and the
            // per-slot checks are skipped.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                this.GameButton_VoucherBuy1.gameObject.SetActive(false);
                this.GameButton_OneButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy2.gameObject.SetActive(false);
                this.GameButton_TwoButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy3.gameObject.SetActive(false);
                this.GameButton_ThreeButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy4.gameObject.SetActive(false);
                this.GameButton_FourButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy5.gameObject.SetActive(false);
                this.GameButton_FiveButton.gameObject.SetActive(true);
                return;
            }

            if (m_ShopGemsItem1 != null)
            {
                // The voucher button replaces the normal one only when the player model accepts
                // this slot's voucher price; otherwise the normal button stays.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                {
                    this.GameButton_OneButton.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy1.gameObject.SetActive(true);
                    // With a stock of 0 or less, the voucher button stays visible but is disabled,
                    // and its label reads sold out instead of the price.
                    this.GameButton_VoucherBuy1.SetButtonEnable(m_Instock1 > 0);
                    this.Text_VoucherPrice1.text = m_Instock1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The price text width changes between the price and the sold-out text, so the
                    // holder's layout is rebuilt to fit.
                    this.mUILayoutResize4Voucher1.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_OneButton.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy1.gameObject.SetActive(false);
                }
            }
            else
            {
                // A slot without a shop item has no voucher price to check, so it falls back to
                // the normal button.
                this.GameButton_OneButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy1.gameObject.SetActive(false);
            }

            // Slots two to five repeat slot one's voucher rules with their own fields.
            if (m_ShopGemsItem2 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                {
                    this.GameButton_TwoButton.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy2.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy2.SetButtonEnable(m_Instock2 > 0);
                    this.Text_VoucherPrice2.text = m_Instock2 > 0 ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    this.mUILayoutResize4Voucher2.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_TwoButton.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy2.gameObject.SetActive(false);
                }
            }
            else
            {
                this.GameButton_TwoButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy2.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem3 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem3.voucherPrice))
                {
                    this.GameButton_ThreeButton.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy3.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy3.SetButtonEnable(m_Instock3 > 0);
                    this.Text_VoucherPrice3.text = m_Instock3 > 0 ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    this.mUILayoutResize4Voucher3.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_ThreeButton.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy3.gameObject.SetActive(false);
                }
            }
            else
            {
                this.GameButton_ThreeButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy3.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem4 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem4.voucherPrice))
                {
                    this.GameButton_FourButton.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy4.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy4.SetButtonEnable(m_Instock4 > 0);
                    this.Text_VoucherPrice4.text = m_Instock4 > 0 ? m_ShopGemsItem4.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    this.mUILayoutResize4Voucher4.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_FourButton.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy4.gameObject.SetActive(false);
                }
            }
            else
            {
                this.GameButton_FourButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy4.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem5 != null)
            {
                if(PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem5.voucherPrice))
                {
                    this.GameButton_FiveButton.gameObject.SetActive(false);
                    this.GameButton_VoucherBuy5.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy5.SetButtonEnable(m_Instock5 > 0);
                    this.Text_VoucherPrice5.text = m_Instock5 > 0 ? m_ShopGemsItem5.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    this.mUILayoutResize4Voucher5.ForceRebuildLayout();
                }
                else
                {
                    this.GameButton_FiveButton.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy5.gameObject.SetActive(false);
                }
            }
            else
            {
                this.GameButton_FiveButton.gameObject.SetActive(true);
                this.GameButton_VoucherBuy5.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Refreshes the countdown on one frame in ten; at 60 frames per second that is six
        /// refreshes a second, which is enough for a seconds display.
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
        /// Replaces the hero model under Rect_Model with the one set by the config's bgHumanId,
        /// placed and scaled from the same config.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            // Old children are removed before the load starts, so a config without a matching hero
            // leaves the area empty.
            UnityUtil.DestoryAllChild(this.Rect_Model);
            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                // The load is asynchronous, so the model appears whenever the callback runs, after
                // this method has already returned.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, assetItem =>
                {
                    // A failed load, or an asset without an object, leaves the model area empty.
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject gameObject = UnityEngine.Object.Instantiate(assetItem.Obj, this.Rect_Model) as GameObject;

                        // The X and Y scale and position come from the config, while Z is fixed at
                        // 1 for scale and 0 for position.
                        gameObject.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                        gameObject.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the reward list of every slot at a 0.75 item scale.
        /// </summary>
        private void SetAwardItems()
        {
            // The template row is hidden so only its clones show in the lists.
            Rect_Item.SetActive(false);
            this.Rect_OneContent.SetActive(false);
            this.Rect_TwoContent.SetActive(false);
            this.Rect_ThreeContent.SetActive(false);

            // A slot without a config passes sell id 0; what that draws depends on
            // GiftModel.GetGiftDrop.
            int sellId = m_ConfSell1 != null ? m_ConfSell1.sn : 0;
            SetAwardItems(this.Rect_OneContent, sellId, 0.75f);

            sellId = m_ConfSell2 != null ? m_ConfSell2.sn : 0;
            SetAwardItems(this.Rect_TwoContent, sellId, 0.75f);

            sellId = m_ConfSell3 != null ? m_ConfSell3.sn : 0;
            SetAwardItems(this.Rect_ThreeContent, sellId, 0.75f);

            sellId = m_ConfSell4 != null ? m_ConfSell4.sn : 0;
            SetAwardItems(this.Rect_FourContent, sellId, 0.75f);

            sellId = m_ConfSell5 != null ? m_ConfSell5.sn : 0;
            SetAwardItems(this.Rect_FiveContent, sellId, 0.75f);
        }

        /// <summary>
        /// Clears one slot's content and fills it with a row per reward from the drop info for
        /// sellId.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            UnityUtil.ClearChildren(content.transform);
            // A null drop info leaves the content empty, but it is still made visible below.
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if (dDropInfo != null)
            {
                // The fixed resources come first, each with type 1 and its own item id, and only
                // when the amount is positive; the ids 1, 2, 3, 4 and 101 are the ones used here
                // for diamond, food, iron, farmer and exp.
                if (dDropInfo.diamond > 0)
                {
                    this.CreateAwardItem(content, 1, 1, dDropInfo.diamond, scale);
                }
                if (dDropInfo.food > 0)
                {
                    this.CreateAwardItem(content, 1, 2, dDropInfo.food, scale);
                }
                if (dDropInfo.iron > 0)
                {
                    this.CreateAwardItem(content, 1, 3, dDropInfo.iron, scale);
                }
                if (dDropInfo.farmer > 0)
                {
                    this.CreateAwardItem(content, 1, 4, dDropInfo.farmer, scale);
                }
                if (dDropInfo.exp > 0)
                {
                    this.CreateAwardItem(content, 1, 101, dDropInfo.exp, scale);
                }

                // Every bonus entry is then added with its own type, id and amount, in list order
                // and without a positive-amount check.
                for (int i = 0; i < dDropInfo.bonus.Count; i++)
                {
                    DBonus dBonus = dDropInfo.bonus[i];
                    this.CreateAwardItem(content, dBonus.type, dBonus.amountType, dBonus.amount, scale);
                }
            }
            // The content is activated even when no rows were added, so an empty list still shows
            // its area.
            content.SetActive(true);
        }

        /// <summary>
        /// Clones the template row under content and passes the reward data to its
        /// AwardItemScript1; the template has to carry that component.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            UGUIHelper.AddChild(content, this.Rect_Item).GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// Sets each slot's stock label, buy button state and label text, and stores the remaining
        /// stock for UpdateVoucherView.
        /// </summary>
        private void SetItemButtons()
        {
            // All stock labels start hidden; a slot shows its label again only when it has stock
            // left.
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            Text_FourStock.gameObject.SetActive(false);
            Text_FiveStock.gameObject.SetActive(false);
            // A slot without a config is skipped, so its widgets keep their prefab or earlier
            // state.
            if (m_ConfSell1 != null)
            {
                if (m_DGiftInfo1 != null)
                {
                    this.Image_OneBlock.gameObject.SetActive(false);
                    // For example, a limitNum of 3 with a buyedAmount of 1 leaves 2: the button is
                    // enabled and the label shows 2. A buyedAmount of 3 leaves 0: the button is
                    // disabled and its label reads sold out.
                    m_Instock1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                    this.GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);
                    this.Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                    // A positive stock is prefixed with a TextMeshPro colour tag inside the
                    // localized text, while zero or a negative number gets no tag.
                    var stockColorTag = m_Instock1 > 0 ? "<#ADFF31>" : "";
                    this.Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockColorTag + m_Instock1);
                    if (m_Instock1 > 0)
                    {
                        // The price label is set only when the shop item exists; otherwise the
                        // button keeps its previous label.
                        if (m_ShopGemsItem1 != null)
                        {
                            this.Text_OneButton.text = m_ShopGemsItem1.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
                else
                {
                    // A slot with a config but no live gift is shown as blocked and sold out, and
                    // its stock label is hidden after its text is set to 0.
                    this.Image_OneBlock.gameObject.SetActive(true);
                    this.GameButton_OneButton.SetButtonEnable(false);
                    this.Text_OneStock.gameObject.SetActive(false);
                    this.Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    this.Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            // Slots two to five repeat slot one's stock rules with their own fields.
            if (m_ConfSell2 != null)
            {
                if (m_DGiftInfo2 != null)
                {
                    this.Image_TwoBlock.gameObject.SetActive(false);
                    m_Instock2 = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                    this.GameButton_TwoButton.SetButtonEnable(m_Instock2 > 0);
                    this.Text_TwoStock.gameObject.SetActive(m_Instock2 > 0);
                    var stockColorTag = m_Instock2 > 0 ? "<#ADFF31>" : "";
                    this.Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockColorTag + m_Instock2);
                    if (m_Instock2 > 0)
                    {
                        if (m_ShopGemsItem2 != null)
                        {
                            this.Text_TwoButton.text = m_ShopGemsItem2.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
                else
                {
                    this.Image_TwoBlock.gameObject.SetActive(true);
                    this.GameButton_TwoButton.SetButtonEnable(false);
                    this.Text_TwoStock.gameObject.SetActive(false);
                    this.Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    this.Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell3 != null)
            {
                if (m_DGiftInfo3 != null)
                {
                    this.Image_ThreeBlock.gameObject.SetActive(false);
                    m_Instock3 = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                    this.GameButton_ThreeButton.SetButtonEnable(m_Instock3 > 0);
                    this.Text_ThreeStock.gameObject.SetActive(m_Instock3 > 0);
                    var stockColorTag = m_Instock3 > 0 ? "<#ADFF31>" : "";
                    this.Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockColorTag + m_Instock3);
                    if (m_Instock3 > 0)
                    {
                        if (m_ShopGemsItem3 != null)
                        {
                            this.Text_ThreeButton.text = m_ShopGemsItem3.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
                else
                {
                    this.Image_ThreeBlock.gameObject.SetActive(true);
                    this.GameButton_ThreeButton.SetButtonEnable(false);
                    this.Text_ThreeStock.gameObject.SetActive(false);
                    this.Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    this.Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell4 != null)
            {
                if (m_DGiftInfo4 != null)
                {
                    this.Image_FourBlock.gameObject.SetActive(false);
                    m_Instock4 = m_ConfSell4.limitNum - m_DGiftInfo4.buyedAmount;
                    this.GameButton_FourButton.SetButtonEnable(m_Instock4 > 0);
                    this.Text_FourStock.gameObject.SetActive(m_Instock4 > 0);
                    var stockColorTag = m_Instock4 > 0 ? "<#ADFF31>" : "";
                    this.Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockColorTag + m_Instock4);
                    if (m_Instock4 > 0)
                    {
                        if (m_ShopGemsItem4 != null)
                        {
                            this.Text_FourButton.text = m_ShopGemsItem4.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_FourButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
                else
                {
                    this.Image_FourBlock.gameObject.SetActive(true);
                    this.GameButton_FourButton.SetButtonEnable(false);
                    this.Text_FourStock.gameObject.SetActive(false);
                    this.Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    this.Text_FourButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell5 != null)
            {
                if (m_DGiftInfo5 != null)
                {
                    this.Image_FiveBlock.gameObject.SetActive(false);
                    m_Instock5 = m_ConfSell5.limitNum - m_DGiftInfo5.buyedAmount;
                    this.GameButton_FiveButton.SetButtonEnable(m_Instock5 > 0);
                    this.Text_FiveStock.gameObject.SetActive(m_Instock5 > 0);
                    var stockColorTag = m_Instock5 > 0 ? "<#ADFF31>" : "";
                    this.Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockColorTag + m_Instock5);
                    if (m_Instock5 > 0)
                    {
                        if (m_ShopGemsItem5 != null)
                        {
                            this.Text_FiveButton.text = m_ShopGemsItem5.uiPrice;
                        }
                    }
                    else
                    {
                        this.Text_FiveButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
                else
                {
                    this.Image_FiveBlock.gameObject.SetActive(true);
                    this.GameButton_FiveButton.SetButtonEnable(false);
                    this.Text_FiveStock.gameObject.SetActive(false);
                    this.Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    this.Text_FiveButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
        }

        /// <summary>
        /// Writes the remaining offer time, or closes the window when the time has run out or no
        /// slot has a live gift.
        /// </summary>
        private void SetEndTime()
        {
            if (m_CurDGiftInfo != null)
            {
                // dispearTime is in milliseconds and is cut to whole seconds before the current
                // timestamp in seconds is subtracted; for example, 1,000,060,000 ms against a
                // timestamp of 1,000,000 leaves 60 seconds.
                int leftSeconds = (int)(m_CurDGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // Exactly 0 seconds still shows the text, and the window closes only once the
                // value goes negative.
                if (leftSeconds >= 0)
                {
                    this.Text_Time.text = TimeHelper.ToTimeText4(leftSeconds);
                }
                else
                {
                    this.HideWindow();
                }
            }
            else
            {
                this.HideWindow();
            }
        }

        /// <summary>
        /// Every close path goes through here, so the show report for slot one's config is sent
        /// before the window is hidden.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(2544);
        }

        /// <summary>
        /// The close button uses HideWindow so that a manual close is reported in the same way as
        /// an expiry.
        /// </summary>
        private void OnCloseClick()
        {
            this.HideWindow();
        }

        /// <summary>
        /// Each slot's buy button hands that slot's shop item and config to the shared purchase
        /// path.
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

        private void OnFiveButtonClick()
        {
            BuyCollection(m_ShopGemsItem5, m_ConfSell5);
        }

        /// <summary>
        /// Starts a purchase for the shop item and reports it; a null shop item makes the click do
        /// nothing.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // In the Windows or macOS editor, a GM command with the shop item's sn is also
                // sent, in addition to the normal order request below.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd sCCmd = new CSGmCmd { operateType = 25 };
                    sCCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(sCCmd);
                }

                // The recharge order is requested for the shop item's sn, which in this window
                // matches the gift's sn.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                // Both the buy and the show reports are sent as soon as the order is requested,
                // without waiting for its result.
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    // The show report for a buy differs from the one in HideWindow only in which
                    // flag argument is set.
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Each voucher button passes its slot's shop item to the shared voucher path.
        /// </summary>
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
        /// Opens the voucher payment window for the shop item, with no not-enough tip and this
        /// window's id as the window to go back to; a null item does nothing.
        /// </summary>
        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = this.Id
                };

                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }

        /// <summary>
        /// Reloads the slot data and then redraws from it; the view reads the fields that the data
        /// pass sets, so this order is required.
        /// </summary>
        private void OnUpdateGift()
        {
            this.UpdateData();
            this.UpdateView();
        }
    }
}
