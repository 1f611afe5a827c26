/*
 * Shows a timed gift window with up to three purchasable packs taken from the GiftModel list of
 * type SPECIAL_COLLECTION_1. UpdateData copies the first three list entries into per-slot fields,
 * together with each pack's sell config and shop item. UpdateView then draws the header from slot
 * one, the reward lists, the stock and price buttons and, when the voucher switch is on, the
 * voucher buttons. The countdown uses slot one's disappear time and refreshes every tenth frame,
 * and the window hides itself once that time passes or slot one is empty. Clicking a slot starts a
 * recharge order or opens the voucher pay window, and a gift-update notification reloads the data
 * and redraws.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Lifecycle: OnInit finds the child widgets, OnData loads the slot data, OnOpen subscribes and
    /// draws, and OnClose unsubscribes. The three slots are kept in parallel field sets numbered 1
    /// to 3.
    /// </summary>
    public class Window_CollectionGiftScript : UIWindow
    {
        /// <summary>
        /// Widgets are looked up by child path in Init. Fields named One, Two and Three belong to
        /// slots 1, 2 and 3, which sit under Items/Item1 to Items/Item3.
        /// </summary>
        private GameButton GameButton_Close;
        private Image Image_Frame;
        private Image Image_BgIcon;
        private TextMeshProUGUI Text_Time;
        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
        private GameObject Rect_Item;
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;

        /// <summary>
        /// Voucher purchase widgets for each slot. Each one replaces that slot's regular buy button
        /// only when UpdateVoucherView chooses voucher pay.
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

        /// <summary>
        /// Per-slot data filled by UpdateData: the gift entry, its sell config and its shop item,
        /// all looked up by the gift's sn. Any of these can be null, and their readers check for
        /// null before using them.
        /// </summary>
        private msg.DGiftInfo m_DGiftInfo1;
        private ConfSell m_ConfSell1;
        private ShopGemsItem m_ShopGemsItem1;
        private msg.DGiftInfo m_DGiftInfo2;
        private ConfSell m_ConfSell2;
        private ShopGemsItem m_ShopGemsItem2;
        private msg.DGiftInfo m_DGiftInfo3;
        private ConfSell m_ConfSell3;
        private ShopGemsItem m_ShopGemsItem3;

        /// <summary>
        /// Remaining stock per slot, computed as limitNum minus buyedAmount. SetItemButtons sets
        /// these values and UpdateVoucherView reads them. A slot with no config keeps its earlier
        /// value, starting from 0.
        /// </summary>
        private int m_Instock1;
        private int m_Instock2;
        private int m_Instock3;

        /// <summary>
        /// The gift list from the last UpdateData. SetAwardItems indexes into it directly instead
        /// of going through the slot fields.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();

        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            // The widget lookups must run before any other method touches these fields, because
            // all the handlers assume the fields are set.
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();

            // UpdateView only reads fields that are filled here, so this data must be loaded
            // before the view is drawn.
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Every subscription added here is undone in RemoveListener on close. The two lists
            // must stay in step, or handlers keep firing after the window has closed.
            AddListener();

            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            base.Dispose();
        }

        private void Init()
        {
            // These string paths must match the window's hierarchy. From these assignments, Image3
            // is the frame and Image2 is the background icon.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Frame = FindChildComponent<Image>("Image3");
            Image_BgIcon = FindChildComponent<Image>("Image2");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Model");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
            // Items/Item is the award item template that CreateAwardItem copies into each slot's
            // scroll content.
            Rect_Item = FindChild("Items/Item");
            Rect_OneContent = FindChild("Items/Item1/Scroll View/Viewport/Content");
            Text_OneStock = FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            GameButton_OneButton = FindChildComponent<GameButton>("Items/Item1/GameButton");
            Text_OneButton = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            GameButton_VoucherBuy1 = FindChildComponent<GameButton>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice1 = FindChildComponent<TextMeshProUGUI>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher1 = FindChildComponent<UILayoutResize>("Items/Item1/VoucherPayItem");
            Rect_TwoContent = FindChild("Items/Item2/Scroll View/Viewport/Content");
            Text_TwoStock = FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            GameButton_TwoButton = FindChildComponent<GameButton>("Items/Item2/GameButton");
            Text_TwoButton = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            GameButton_VoucherBuy2 = FindChildComponent<GameButton>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice2 = FindChildComponent<TextMeshProUGUI>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher2 = FindChildComponent<UILayoutResize>("Items/Item2/VoucherPayItem");
            Rect_ThreeContent = FindChild("Items/Item3/Scroll View/Viewport/Content");
            Text_ThreeStock = FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            GameButton_ThreeButton = FindChildComponent<GameButton>("Items/Item3/GameButton");
            Text_ThreeButton = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");
            GameButton_VoucherBuy3 = FindChildComponent<GameButton>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice3 = FindChildComponent<TextMeshProUGUI>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher3 = FindChildComponent<UILayoutResize>("Items/Item3/VoucherPayItem");
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            // OnUpdate drives the countdown and limits itself to every tenth frame.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_VoucherBuy1.onEnableClick.AddListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.AddListener(OnClickVoucherPay3);
            
            // Gift updates raised elsewhere call OnUpdateGift, which reloads and redraws all three
            // slots.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            // Removing the same method groups works because C# delegates compare equal when they
            // wrap the same method on the same instance.
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_VoucherBuy1.onEnableClick.RemoveListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.RemoveListener(OnClickVoucherPay3);
            
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();
        }

        private void UpdateData()
        {
            // Gifts of this one type fill the window. Only the first three entries are used, and
            // any later ones are ignored.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.SPECIAL_COLLECTION_1);
            
            // Slots map to list positions 0, 1 and 2. If the list is shorter, the missing slots
            // get a null gift, and their config and shop item are cleared, not looked up.
            m_DGiftInfo1 = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0] : null;
            m_ConfSell1 = null; m_ShopGemsItem1 = null;
            if (m_DGiftInfo1 != null)
            {
                // Both lookups are keyed by the gift's sn. A null shop item leaves that slot's
                // price text unchanged and keeps its regular buy button.
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            
            m_DGiftInfo2 = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1] : null;
            m_ConfSell2 = null; m_ShopGemsItem2 = null;
            if (m_DGiftInfo2 != null)
            {
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            
            m_DGiftInfo3 = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2] : null;
            m_ConfSell3 = null; m_ShopGemsItem3 = null;
            if (m_DGiftInfo3 != null)
            {
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
        }

        private void UpdateView()
        {
            // The header (frame, background, titles and model) comes from slot one only. If slot
            // one has no config, the header keeps whatever it showed before.
            if (m_ConfSell1 != null)
            {
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, m_ConfSell1.bgImageFrame);
                Image_BgIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, m_ConfSell1.bgImage);

                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // Text_Name1 gets a flat nameColor4 fill. Text_Name2 below gets nameColor1 on the
                // top corners and nameColor2 on the bottom, because VertexGradient takes top-left,
                // top-right, bottom-left, bottom-right in that order.
                Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4));
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                // fontSharedMaterial is shared by every text that uses the same font material, so
                // this underlay colour applies to all of those texts, not just this label.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                SetModel(m_ConfSell1);
            }
            
            // SetItemButtons must run before UpdateVoucherView, because the voucher buttons read
            // the m_Instock values it computes.
            SetAwardItems();
            SetItemButtons();
            UpdateVoucherView();
            
            // Also called here so the countdown is current on the first frame, and so an expired
            // or empty slot one closes the window straight away.
            SetEndTime();
        }

        private void UpdateVoucherView()
        {
            // With the shop voucher switch off, all three slots use the regular buy button and the
            // per-slot checks below are skipped.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy1.gameObject.SetActive(false);
                GameButton_OneButton.gameObject.SetActive(true);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
                GameButton_ThreeButton.gameObject.SetActive(true);
                return;
            }
            
            if (m_ShopGemsItem1 != null)
            {
                // Voucher pay replaces the regular button only when the player model accepts this
                // voucher price. With stock at 0 or below, the voucher button is disabled and
                // shows the sold-out text instead of the price.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                {
                    GameButton_OneButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy1.gameObject.SetActive(true);
                    GameButton_VoucherBuy1.SetButtonEnable(m_Instock1 > 0);
                    Text_VoucherPrice1.text = m_Instock1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The label's width changes with the price or sold-out text, so the layout is
                    // rebuilt now rather than waiting for the next layout pass.
                    mUILayoutResize4Voucher1.ForceRebuildLayout();
                }
                else
                {
                    GameButton_OneButton.gameObject.SetActive(true);
                    GameButton_VoucherBuy1.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_OneButton.gameObject.SetActive(true);
                GameButton_VoucherBuy1.gameObject.SetActive(false);
            }
            
            // Slots two and three repeat slot one's rules using their own fields.
            if (m_ShopGemsItem2 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                {
                    GameButton_TwoButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy2.gameObject.SetActive(true);
                    GameButton_VoucherBuy2.SetButtonEnable(m_Instock2 > 0);
                    Text_VoucherPrice2.text = m_Instock2 > 0 ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher2.ForceRebuildLayout();
                }
                else
                {
                    GameButton_TwoButton.gameObject.SetActive(true);
                    GameButton_VoucherBuy2.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
            }
            
            if (m_ShopGemsItem3 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem3.voucherPrice))
                {
                    GameButton_ThreeButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy3.gameObject.SetActive(true);
                    GameButton_VoucherBuy3.SetButtonEnable(m_Instock3 > 0);
                    Text_VoucherPrice3.text = m_Instock3 > 0 ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher3.ForceRebuildLayout();
                }
                else
                {
                    GameButton_ThreeButton.gameObject.SetActive(true);
                    GameButton_VoucherBuy3.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_ThreeButton.gameObject.SetActive(true);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
            }
        }

        private void OnUpdate()
        {
            // Limits the countdown to every tenth frame: at frameCount 30 it runs, and at 31
            // through 39 it returns early.
            if (Time.frameCount % 10 != 0) return;

            SetEndTime();
        }

        private void SetModel(ConfSell confSell)
        {
            // Old children are destroyed first, so each redraw replaces the model instead of
            // adding another one.
            UnityUtil.DestoryAllChild(Rect_Model);
            var confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                // Loading is asynchronous. The callback places the instance under Rect_Model with
                // the config's scale and position, and does nothing if the asset or its object is
                // null. A hero id with no ConfHero entry leaves the model area empty.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (assetItem) => {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject skeletonAnimation = UnityEngine.Object.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                        skeletonAnimation.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1.0f);
                        skeletonAnimation.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                    }
                }, AssetLoadedEvents.None);
            }
        }
        
        private void SetAwardItems()
        {
            // The template and all three contents are hidden while they are rebuilt. The overload
            // below shows each content again, even when it ends up with no items.
            Rect_Item.SetActive(false);
            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);
            Rect_ThreeContent.SetActive(false);
            
            // A missing slot passes sell id 0 to the overload, which still clears the content.
            // Whatever GetGiftDrop returns for that id decides whether anything appears.
            int sellId = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0].sn : 0;
            SetAwardItems(Rect_OneContent, sellId, 1.05f);
            
            sellId = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1].sn : 0;
            SetAwardItems(Rect_TwoContent, sellId, 0.75f);
            
            sellId = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2].sn : 0;
            SetAwardItems(Rect_ThreeContent, sellId, 0.68f);
        }

        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            // Clearing first stops items from a previous call piling up on redraw.
            UnityUtil.ClearChildren(content.transform);
            
            msg.DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if (dDropInfo != null)
            {
                // Fixed resources come first, each only if its amount is above 0, using type 1
                // with item ids 1, 2, 3, 4 and 101. Each bonus entry then adds one item in list
                // order with its own type, id and amount. For example, diamond 50, food 0 and one
                // bonus gives two items.
                if (dDropInfo.diamond > 0)
                    CreateAwardItem(content, 1, 1, dDropInfo.diamond, scale);
                if (dDropInfo.food > 0)
                    CreateAwardItem(content, 1, 2, dDropInfo.food, scale);
                if (dDropInfo.iron > 0)
                    CreateAwardItem(content, 1, 3, dDropInfo.iron, scale);
                if (dDropInfo.farmer > 0)
                    CreateAwardItem(content, 1, 4, dDropInfo.farmer, scale);
                if (dDropInfo.exp > 0)
                    CreateAwardItem(content, 1, 101, dDropInfo.exp, scale);
                
                for (int i = 0; i < dDropInfo.bonus.Count; i++)
                {
                    msg.DBonus bonus = dDropInfo.bonus[i];
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, scale);
                }
            }
            
            content.SetActive(true);
        }

        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Each item is a copy of the Rect_Item template and must carry an AwardItemScript1
            // component for SetItemData to work.
            var gameObject = UGUIHelper.AddChild(content, Rect_Item);
            var awardItemScript = gameObject.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale);
        }

        private void SetItemButtons()
        {
            // Stock labels start hidden, so a slot without a config or gift entry shows none.
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            
            // Stock is limitNum minus buyedAmount. With a limit of 3 and 1 bought, stock is 2: the
            // button is enabled, the stock text is shown and the shop's uiPrice appears. With 3
            // bought, stock is 0: the button is disabled, the stock text is hidden and the
            // sold-out text appears.
            if (m_ConfSell1 != null && m_DGiftInfo1 != null)
            {
                m_Instock1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);
                Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock1);
                if (m_Instock1 > 0)
                {
                    // Without a shop item, the price text is left as it was.
                    if (m_ShopGemsItem1 != null)
                    {
                        Text_OneButton.text = m_ShopGemsItem1.uiPrice;
                    }
                }
                else
                {
                    Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
            
            if (m_ConfSell2 != null && m_DGiftInfo2 != null)
            {
                m_Instock2 = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                GameButton_TwoButton.SetButtonEnable(m_Instock2 > 0);
                Text_TwoStock.gameObject.SetActive(m_Instock2 > 0);
                Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock2);
                if (m_Instock2 > 0)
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
            
            if (m_ConfSell3 != null && m_DGiftInfo3 != null)
            {
                m_Instock3 = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                GameButton_ThreeButton.SetButtonEnable(m_Instock3 > 0);
                Text_ThreeStock.gameObject.SetActive(m_Instock3 > 0);
                Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock3);
                if (m_Instock3 > 0)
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
        }

        private void SetEndTime()
        {
            if (m_DGiftInfo1 != null)
            {
                // dispearTime is divided by 1000 to match the scale of CurrentTimestamp. For
                // example, 5,000,000 gives 5000, so at timestamp 4,400 ToTimeText4 formats 600
                // seconds; at 5,001 the result is -1 and the window hides.
                int seconds = (int) (m_DGiftInfo1.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (seconds >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(seconds);
                }
                else
                {
                    // Only slot one's time is checked, so slots two and three end with it.
                    HideWindow();
                }
            }
            else
            {
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // Reports a show-collection event for slot one's sn before hiding. BuyCollection makes
            // the same call with its fourth and fifth arguments swapped.
            if (m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0);
            }
            WindowManager.HideWindow(2507);
        }

        private void OnCloseClick()
        {
            LogUtil.LogFormat("#zero# OnCloseClick");
            HideWindow();
        }
        
        private void OnOneButtonClick()
        {
            LogUtil.LogFormat("#zero# OnOneButtonClick");
            BuyCollection(m_ShopGemsItem1, m_ConfSell1);
        }
        
        private void OnTwoButtonClick()
        {
            LogUtil.LogFormat("#zero# OnTwoButtonClick");
            BuyCollection(m_ShopGemsItem2, m_ConfSell2);
        }
        
        private void OnThreeButtonClick()
        {
            LogUtil.LogFormat("#zero# OnThreeButtonClick");
            BuyCollection(m_ShopGemsItem3, m_ConfSell3);
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            // Nothing happens without a shop item, so an empty slot's button does nothing.
            if (shopGemsItem != null)
            {
                // In the Windows or macOS editor, a CSGmCmd with operateType 25 and the item's sn
                // is sent first. The recharge order below is requested on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd gmCmd = new CSGmCmd();
                    gmCmd.operateType = 25;
                    gmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gmCmd);
                }
                // The order request and the buy report are sent together on each click. confSell
                // is only needed for the extra show report below.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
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

        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                // Opens the voucher pay window for this item and passes this window's Id as
                // BackWindowType. An empty slot does nothing.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                });
            }
        }

        private void OnUpdateGift()
        {
            // The list is reloaded before redrawing, because UpdateView alone would redraw from
            // the slot fields of the previous load.
            UpdateData();
            UpdateView();
        }
    }
}
