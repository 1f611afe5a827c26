/*
 * Shows up to four gift offers, taken from HotGiftModel for the fixed gift type 5001 and the two
 * sub types in Param, each in its own slot with an award list, a stock label and a buy button.
 * OnInit binds the child components once. OnData stores the param and loads the gift list plus
 * each slot's ConfSell and ShopGemsItem, and UpdateView draws from those fields, so the data must
 * be loaded before the view is drawn. The header art, title, model and countdown all come from
 * slot one; the countdown closes the window when it runs out or when there is no first gift. While
 * the window is open, a per-frame timer refreshes the countdown and a gift-update notification
 * reloads everything. Buy clicks go through BuyCollection, which branches on sellType, and voucher
 * clicks open the voucher pay window.
 */
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Hot_Project
{
    /// <summary>
    /// 回归礼包
    /// </summary>
    public class Window_RegressionGift : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Frame;
        private Image Image_Bg;
        private TextMeshProUGUI Text_Time;
        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Name0;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;

        /// <summary>
        /// Templates cloned into the slot contents: Rect_Item by CreateAwardItem and
        /// Rect_DiamondItem by CreateDiamondAwardItem; SetAwardItems hides Rect_Item itself so only
        /// its clones are seen.
        /// </summary>
        private GameObject Rect_Item;
        private GameObject Rect_DiamondItem;

        /// <summary>
        /// Slot one widgets: the scroll content that holds cloned award items, the stock label, and
        /// three alternative buttons of which SetItemButtons shows at most one depending on
        /// sellType and voucher use.
        /// </summary>
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private GameButton GameButton_OneButtonFree;
        private TextMeshProUGUI Text_OneButtonFree;
        private GameButton GameButton_OneButtonVoucher;
        private TextMeshProUGUI Text_OneButtonVoucher;

        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private GameButton GameButton_TwoButtonFree;
        private TextMeshProUGUI Text_TwoButtonFree;
        private GameButton GameButton_TwoButtonVoucher;
        private TextMeshProUGUI Text_TwoButtonVoucher;

        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;
        private GameButton GameButton_ThreeButtonFree;
        private TextMeshProUGUI Text_ThreeButtonFree;
        private GameButton GameButton_ThreeButtonVoucher;
        private TextMeshProUGUI Text_ThreeButtonVoucher;

        private GameObject Rect_FourContent;
        private TextMeshProUGUI Text_FourStock;
        private GameButton GameButton_FourButton;
        private TextMeshProUGUI Text_FourButton;
        private GameButton GameButton_FourButtonFree;
        private TextMeshProUGUI Text_FourButtonFree;
        private GameButton GameButton_FourButtonVoucher;
        private TextMeshProUGUI Text_FourButtonVoucher;

        /// <summary>
        /// Replaced on every UpdateData; index i feeds slot i+1, and any entries past the fourth
        /// are not shown.
        /// </summary>
        List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Slot one data; besides its own slot it also drives the header, the model, the countdown
        /// and the close analytics.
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
        /// Sub types forwarded to HotGiftModel.GetGiftInfoList together with the fixed type; OnData
        /// falls back to zeros when Data is not a Param.
        /// </summary>
        public struct Param
        {
            public int giftSubType;
            public int giftSubType2;
        }

        private Param m_param;

        #region 重载函数

        /// <summary>
        /// Init must run before any other method, because every later method reads the component
        /// fields it fills.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();
            Init();
            InitData();
        }

        /// <summary>
        /// A null Data or a Data of another type takes the else branch, so m_param always holds a
        /// value before OpenData loads the list.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            if (Data is Param param)
            {
                m_param = param;
            }
            else
            {
                m_param = new Param()
                {
                    giftSubType = 0,
                    giftSubType2 = 0,
                };
            }

            OpenData();
        }

        /// <summary>
        /// Listeners are added on every open and removed in OnClose; keeping the two lists paired
        /// avoids double subscriptions after a reopen.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        /// <summary>
        /// Listeners are removed before the message queue is checked, so no gift update or timer
        /// tick reaches this window after it has closed.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
        }

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Every path is relative to the window root and must match the prefab hierarchy; the
            // two images are found under the child names "Image3" and "Image2".
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Frame = FindChildComponent<Image>("Image3");
            Image_Bg = FindChildComponent<Image>("Image2");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Model");
            Text_Name0 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText0");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");

            Rect_Item = FindChild("Items/Item");
            Rect_DiamondItem = FindChild("Items/DiamondItem");

            // Each slot reads the same five child paths under its own Items/ItemN prefix, so the
            // four blocks differ only in that number.
            Rect_OneContent = FindChild("Items/Item1/Scroll View/Viewport/Content");
            Text_OneStock = FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            GameButton_OneButton = FindChildComponent<GameButton>("Items/Item1/GameButton");
            Text_OneButton = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            GameButton_OneButtonFree = FindChildComponent<GameButton>("Items/Item1/GameButton_Free");
            Text_OneButtonFree = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton_Free/Text");
            GameButton_OneButtonVoucher = FindChildComponent<GameButton>("Items/Item1/GameButton_VoucherBuy");
            Text_OneButtonVoucher = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");

            Rect_TwoContent = FindChild("Items/Item2/Scroll View/Viewport/Content");
            Text_TwoStock = FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            GameButton_TwoButton = FindChildComponent<GameButton>("Items/Item2/GameButton");
            Text_TwoButton = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            GameButton_TwoButtonFree = FindChildComponent<GameButton>("Items/Item2/GameButton_Free");
            Text_TwoButtonFree = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton_Free/Text");
            GameButton_TwoButtonVoucher = FindChildComponent<GameButton>("Items/Item2/GameButton_VoucherBuy");
            Text_TwoButtonVoucher = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");

            Rect_ThreeContent = FindChild("Items/Item3/Scroll View/Viewport/Content");
            Text_ThreeStock = FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            GameButton_ThreeButton = FindChildComponent<GameButton>("Items/Item3/GameButton");
            Text_ThreeButton = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");
            GameButton_ThreeButtonFree = FindChildComponent<GameButton>("Items/Item3/GameButton_Free");
            Text_ThreeButtonFree = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton_Free/Text");
            GameButton_ThreeButtonVoucher = FindChildComponent<GameButton>("Items/Item3/GameButton_VoucherBuy");
            Text_ThreeButtonVoucher = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");

            Rect_FourContent = FindChild("Items/Item4/Scroll View/Viewport/Content");
            Text_FourStock = FindChildComponent<TextMeshProUGUI>("Items/Item4/StockText");
            GameButton_FourButton = FindChildComponent<GameButton>("Items/Item4/GameButton");
            Text_FourButton = FindChildComponent<TextMeshProUGUI>("Items/Item4/GameButton/Text");
            GameButton_FourButtonFree = FindChildComponent<GameButton>("Items/Item4/GameButton_Free");
            Text_FourButtonFree = FindChildComponent<TextMeshProUGUI>("Items/Item4/GameButton_Free/Text");
            GameButton_FourButtonVoucher = FindChildComponent<GameButton>("Items/Item4/GameButton_VoucherBuy");
            Text_FourButtonVoucher = FindChildComponent<TextMeshProUGUI>("Items/Item4/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
        }

        /// <summary>
        /// 监听事件
        /// </summary>
        private void AddListener()
        {
            // OnUpdate runs on every RunTimer tick but acts only on every tenth frame.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.AddListener(OnFourButtonClick);

            // The free buttons share the paid buttons' handlers; BuyCollection decides what to
            // send from the item's sellType.
            GameButton_OneButtonFree.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButtonFree.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButtonFree.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_FourButtonFree.onEnableClick.AddListener(OnFourButtonClick);

            // The voucher buttons open the voucher pay window instead of buying directly.
            GameButton_OneButtonVoucher.onEnableClick.AddListener(OnOneVoucherButtonClick);
            GameButton_TwoButtonVoucher.onEnableClick.AddListener(OnTwoVoucherButtonClick);
            GameButton_ThreeButtonVoucher.onEnableClick.AddListener(OnThreeVoucherButtonClick);
            GameButton_FourButtonVoucher.onEnableClick.AddListener(OnFourVoucherButtonClick);

            // Reloads data and redraws the whole window whenever the main UI gift data changes.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        private void RemoveListener()
        {
            // Removes the same delegates that AddListener added, using the same event names; a
            // mismatch would leave stale handlers attached.
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.RemoveListener(OnFourButtonClick);

            GameButton_OneButtonFree.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButtonFree.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButtonFree.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_FourButtonFree.onEnableClick.RemoveListener(OnFourButtonClick);

            GameButton_OneButtonVoucher.onEnableClick.RemoveListener(OnOneVoucherButtonClick);
            GameButton_TwoButtonVoucher.onEnableClick.RemoveListener(OnTwoVoucherButtonClick);
            GameButton_ThreeButtonVoucher.onEnableClick.RemoveListener(OnThreeVoucherButtonClick);
            GameButton_FourButtonVoucher.onEnableClick.RemoveListener(OnFourVoucherButtonClick);

            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();
        }

        private void UpdateData()
        {
            // Replaces the list each time; slot fields from the previous load are overwritten
            // below, so nothing older survives a reload.
            m_DGiftInfos = HotGiftModel.GetGiftInfoList(5001, m_param.giftSubType, m_param.giftSubType2);

            // When the list has fewer entries, the info for a missing slot is set to null, and
            // its ConfSell and ShopGemsItem fields are cleared as well.
            m_DGiftInfo1 = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0] : null;
            if (m_DGiftInfo1 != null)
            {
                // Both lookups use the gift's sn; SetItemButtons skips a slot unless the info, the
                // config and the shop item are all non-null.
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            else
            {
                m_ConfSell1 = null;
                m_ShopGemsItem1 = null;
            }

            m_DGiftInfo2 = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1] : null;
            if (m_DGiftInfo2 != null)
            {
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            else
            {
                m_ConfSell2 = null;
                m_ShopGemsItem2 = null;
            }

            m_DGiftInfo3 = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2] : null;
            if (m_DGiftInfo3 != null)
            {
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else
            {
                m_ConfSell3 = null;
                m_ShopGemsItem3 = null;
            }

            // Slot four is the last slot; a fifth entry in the list has nowhere to be shown.
            m_DGiftInfo4 = m_DGiftInfos.Count >= 4 ? m_DGiftInfos[3] : null;
            if (m_DGiftInfo4 != null)
            {
                m_ConfSell4 = ConfSell.Get(m_DGiftInfo4.sn);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo4.sn);
            }
            else
            {
                m_ConfSell4 = null;
                m_ShopGemsItem4 = null;
            }
        }

        /// <summary>
        /// Only the header depends on m_ConfSell1; when it is null, the header keeps whatever it
        /// showed before, while awards, buttons and the countdown are refreshed in every case.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell1 != null)
            {
                // Sprites are looked up by the names stored in the sell config.
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Normal, m_ConfSell1.bgImageFrame, null);
                Image_Bg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Normal, m_ConfSell1.bgImage, null);

                Text_Name0.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                {
                    Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                    // Text_Name1 gets nameColor4 on all four corners, which gives one flat color;
                    // its outline and underlay use nameColor5.
                    Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4));
                    Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                    // fontSharedMaterial is the shared material asset, so this underlay color
                    // applies to every text that uses the same material, not just this one.
                    Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));
                }
                {
                    Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                    // The VertexGradient arguments are top-left, top-right, bottom-left and
                    // bottom-right, so Text_Name2 fades from nameColor1 at the top to nameColor2
                    // at the bottom.
                    Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                    Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                    Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));
                }

                // Rebuilds the model on every UpdateView, including each gift-update notification.
                SetModel(m_ConfSell1);
            }

            //设置奖励
            SetAwardItems();

            //设置按妞
            SetItemButtons();

            //设置剩余时间
            SetEndTime();
        }

        /// <summary>
        /// Throttles the countdown to frames whose count is a multiple of ten: frames 10 and 20
        /// refresh it, frames 11 to 19 return early.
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
        /// 设置模型
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            // The old model is destroyed first so a redraw replaces it instead of stacking a
            // second one.
            UnityUtil.DestoryAllChild(Rect_Model);
            {
                // bgHumanId selects a hero config; when none is found, Rect_Model stays empty.
                ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
                if (confHero != null)
                {
                    // Loading is asynchronous, so the model appears after UpdateView returns; a
                    // load that yields nothing leaves the slot empty.
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (LoadAssetItem assetItem) =>
                    {
                        if (assetItem != null && assetItem.Obj != null)
                        {
                            // Passing false keeps the instance's local transform, so the scale and
                            // position set next are relative to Rect_Model, taken from the sell
                            // config.
                            GameObject obj = UnityEngine.Object.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;

                            obj.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                            obj.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                        }
                    }, AssetLoadedEvents.OnlyInvokeNotification);
                }
            }
        }

        /// <summary>
        /// 设置奖励
        /// </summary>
        private void SetAwardItems()
        {
            // All four contents are hidden before rebuilding; each overload call clears its
            // content and then shows it again.
            Rect_Item.SetActive(false);
            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);
            Rect_ThreeContent.SetActive(false);
            Rect_FourContent.SetActive(false);

            // A missing slot passes sellId 0; its content is still cleared and shown again, and it
            // gets items only if GetGiftDrop returns a drop for 0.
            int sellId = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0].sn : 0;
            SetAwardItems(Rect_OneContent, sellId, 0.7f);
            sellId = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1].sn : 0;
            SetAwardItems(Rect_TwoContent, sellId, 0.7f);
            sellId = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2].sn : 0;
            // Slots three and four use the dedicated diamond template and larger scales (0.8 and
            // 1.5); slots one and two use 0.7 and show diamonds as normal items.
            SetAwardItems(Rect_ThreeContent, sellId, 0.8f, true);
            sellId = m_DGiftInfos.Count >= 4 ? m_DGiftInfos[3].sn : 0;
            SetAwardItems(Rect_FourContent, sellId, 1.5f, true);
        }

        /// <summary>
        /// Fills one content in a fixed order: diamond, food, iron, farmer and exp (each only when
        /// above zero), then every bonus entry in list order.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale, bool isUseDiamondItem = false)
        {
            // Removes the items from the previous draw; Rect_Item sits outside every content, so
            // clearing does not touch the template.
            UnityUtil.ClearChildren(content.transform);
            {
                DDropInfo giftDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
                if (giftDropInfo != null)
                {
                    if (giftDropInfo.diamond > 0)
                    {
                        if (isUseDiamondItem)
                        {
                            CreateDiamondAwardItem(content, giftDropInfo.diamond, scale);
                        }
                        else
                        {
                            // Resources are created as type 1 with ids 1 to 4 and 101 for diamond,
                            // food, iron, farmer and exp.
                            CreateAwardItem(content, 1, 1, giftDropInfo.diamond, scale);
                        }
                    }
                    if (giftDropInfo.food > 0)
                    {
                        CreateAwardItem(content, 1, 2, giftDropInfo.food, scale);
                    }
                    if (giftDropInfo.iron > 0)
                    {
                        CreateAwardItem(content, 1, 3, giftDropInfo.iron, scale);
                    }
                    if (giftDropInfo.farmer > 0)
                    {
                        CreateAwardItem(content, 1, 4, giftDropInfo.farmer, scale);
                    }
                    if (giftDropInfo.exp > 0)
                    {
                        CreateAwardItem(content, 1, 101, giftDropInfo.exp, scale);
                    }
                    {
                        msg.DBonus bonus;
                        // Bonus entries carry their own type, id and amount and are passed through
                        // unchanged; an empty list adds nothing.
                        for (int j = 0; j < giftDropInfo.bonus.Count; j++)
                        {
                            bonus = giftDropInfo.bonus[j];
                            CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, scale);
                        }
                    }
                }
            }
            content.SetActive(true);
        }

        /// <summary>
        /// Clones Rect_Item under content; the template must carry AwardItemScript1, which receives
        /// the scale to apply.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            GameObject itemObj = UGUIHelper.AddChild(content, Rect_Item);
            itemObj.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// Unlike CreateAwardItem, this clone is scaled and activated here, and its amount text is
        /// set directly: a colored "x" followed by the number as formatted by NumHelper.
        /// </summary>
        private void CreateDiamondAwardItem(GameObject content, int itemNum, float scale)
        {
            GameObject itemObj = UGUIHelper.AddChild(content, Rect_DiamondItem);
            TextMeshProUGUI Text_Amount = FindChildComponent<TextMeshProUGUI>("Text", itemObj);
            if (Text_Amount != null)
            {
                Text_Amount.text = "<color=#A1CAEC>x</color>" + NumHelper.ToNumberString(itemNum);
            }

            itemObj.transform.localScale = Vector3.one * scale;
            itemObj.SetActive(true); ;
        }

        /// <summary>
        /// 设置按妞
        /// </summary>
        private void SetItemButtons()
        {
            if (m_ConfSell1 != null && m_DGiftInfo1 != null && m_ShopGemsItem1 != null)
            {
                // Stock is the remaining purchase count: limitNum 3 with buyedAmount 1 gives 2, so
                // the label shows and the buttons stay enabled; buyedAmount 3 gives 0, so the
                // label hides, the buttons disable and they show the sold-out text.
                int stock = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                Text_OneStock.gameObject.SetActive(stock > 0);
                Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stock);

                int sellType = m_ShopGemsItem1.sellType;
                // The voucher price is used only when the item has one and the player model
                // accepts it; for sellType 1 this chooses between the normal and the voucher
                // button.
                bool useDiamond1 = !string.IsNullOrEmpty(m_ShopGemsItem1.voucherPrice) && PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice);

                GameButton_OneButton.gameObject.SetActive((sellType == 1) && (!useDiamond1));
                GameButton_OneButton.SetButtonEnable(stock > 0);
                Text_OneButton.text = stock > 0 ? m_ShopGemsItem1.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_OneButtonVoucher.gameObject.SetActive((sellType == 1) && (useDiamond1));
                GameButton_OneButtonVoucher.SetButtonEnable(stock > 0);
                Text_OneButtonVoucher.text = stock > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                // The free button appears only for sellType 3; for sellType 2 none of the three
                // buttons in this slot is shown.
                GameButton_OneButtonFree.gameObject.SetActive(sellType == 3);
                GameButton_OneButtonFree.SetButtonEnable(stock > 0);
                Text_OneButtonFree.text = stock > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }

            // Slot two follows the same stock and button rules as slot one.
            if (m_ConfSell2 != null && m_DGiftInfo2 != null && m_ShopGemsItem2 != null)
            {
                int stock = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                Text_TwoStock.gameObject.SetActive(stock > 0);
                Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stock);

                int sellType = m_ShopGemsItem2.sellType;
                bool useDiamond2 = !string.IsNullOrEmpty(m_ShopGemsItem2.voucherPrice) && PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice);
                GameButton_TwoButton.gameObject.SetActive((sellType == 1) && (!useDiamond2));
                GameButton_TwoButton.SetButtonEnable(stock > 0);
                Text_TwoButton.text = stock > 0 ? m_ShopGemsItem2.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_TwoButtonVoucher.gameObject.SetActive((sellType == 1) && (useDiamond2));
                GameButton_TwoButtonVoucher.SetButtonEnable(stock > 0);
                Text_TwoButtonVoucher.text = stock > 0 ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_TwoButtonFree.gameObject.SetActive(sellType == 3);
                GameButton_TwoButtonFree.SetButtonEnable(stock > 0);
                Text_TwoButtonFree.text = stock > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }

            // Slot three follows the same stock and button rules as slot one.
            if (m_ConfSell3 != null && m_DGiftInfo3 != null && m_ShopGemsItem3 != null)
            {
                int stock = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                Text_ThreeStock.gameObject.SetActive(stock > 0);
                Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stock);

                int sellType = m_ShopGemsItem3.sellType;
                bool useDiamond3 = !string.IsNullOrEmpty(m_ShopGemsItem3.voucherPrice) && PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem3.voucherPrice);
                GameButton_ThreeButton.gameObject.SetActive((sellType == 1) && (!useDiamond3));
                GameButton_ThreeButton.SetButtonEnable(stock > 0);
                Text_ThreeButton.text = stock > 0 ? m_ShopGemsItem3.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_ThreeButtonVoucher.gameObject.SetActive((sellType == 1) && (useDiamond3));
                GameButton_ThreeButtonVoucher.SetButtonEnable(stock > 0);
                Text_ThreeButtonVoucher.text = stock > 0 ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_ThreeButtonFree.gameObject.SetActive(sellType == 3);
                GameButton_ThreeButtonFree.SetButtonEnable(stock > 0);
                Text_ThreeButtonFree.text = stock > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }

            // Slot four follows the same stock and button rules as slot one.
            if (m_ConfSell4 != null && m_DGiftInfo4 != null && m_ShopGemsItem4 != null)
            {
                int stock = m_ConfSell4.limitNum - m_DGiftInfo4.buyedAmount;
                Text_FourStock.gameObject.SetActive(stock > 0);
                Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stock);

                int sellType = m_ShopGemsItem4.sellType;
                bool useDiamond4 = !string.IsNullOrEmpty(m_ShopGemsItem4.voucherPrice) && PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem4.voucherPrice);
                GameButton_FourButton.gameObject.SetActive((sellType == 1) && (!useDiamond4));
                GameButton_FourButton.SetButtonEnable(stock > 0);
                Text_FourButton.text = stock > 0 ? m_ShopGemsItem4.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_FourButtonVoucher.gameObject.SetActive((sellType == 1) && (useDiamond4));
                GameButton_FourButtonVoucher.SetButtonEnable(stock > 0);
                Text_FourButtonVoucher.text = stock > 0 ? m_ShopGemsItem4.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                GameButton_FourButtonFree.gameObject.SetActive(sellType == 3);
                GameButton_FourButtonFree.SetButtonEnable(stock > 0);
                Text_FourButtonFree.text = stock > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }
        }

        /// <summary>
        /// The countdown uses only slot one; when that gift is missing or its time has passed, the
        /// window hides.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo1 != null)
            {
                // dispearTime is divided by 1000 to match the scale of CurrentTimestamp: 125000
                // against a timestamp of 100 gives 125 - 100 = 25 seconds left.
                int remainTime = (int)(m_DGiftInfo1.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // Zero still shows a time; only a negative remainder hides the window.
                if (remainTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(remainTime);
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
        /// Closing from any path (the close button, expiry or a missing first gift) first records a
        /// show event for slot one's sn, when one is loaded.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            WindowManager.HideWindow(Id);
        }
        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Each slot handler passes its own slot's shop item and config; null values are handled in
        /// BuyCollection.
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

        /// <summary>
        /// Opens the voucher pay window with this slot's item, the gem shortage prompt as its
        /// fallback and this window's Id to return to; nothing happens when the slot has no shop
        /// item.
        /// </summary>
        private void OnOneVoucherButtonClick()
        {
            if (m_ShopGemsItem1 != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem1,
                    NotEnoughTip = GemNotEnoughTip,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }
        /// <summary>
        /// Same as the slot one voucher handler, using slot two's shop item.
        /// </summary>
        private void OnTwoVoucherButtonClick()
        {
            if (m_ShopGemsItem2 != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem2,
                    NotEnoughTip = GemNotEnoughTip,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }
        /// <summary>
        /// Same as the slot one voucher handler, using slot three's shop item.
        /// </summary>
        private void OnThreeVoucherButtonClick()
        {
            if (m_ShopGemsItem3 != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem3,
                    NotEnoughTip = GemNotEnoughTip,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }
        /// <summary>
        /// Same as the slot one voucher handler, using slot four's shop item.
        /// </summary>
        private void OnFourVoucherButtonClick()
        {
            if (m_ShopGemsItem4 != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem4,
                    NotEnoughTip = GemNotEnoughTip,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }

        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="shopGemsItem"></param>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            // A null item, as in an empty slot, makes the click do nothing.
            if (shopGemsItem != null)
            {
                // sellType 1 goes through a recharge order; every other type is bought by message,
                // with a gem check only for type 2.
                if (shopGemsItem.sellType == 1)
                {
                    //runtime platform is unity editor (windows or mac)
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        // Only in the editor, a CSGmCmd with operateType 25 and the item's sn as
                        // its sole param is sent; the recharge order request below still runs
                        // there too.
                        HotMsg.CSGmCmd cSGmCmd = new HotMsg.CSGmCmd
                        {
                            operateType = 25
                        };
                        cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(cSGmCmd, false);
                    }

                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    }
                }
                else
                {
                    if (shopGemsItem.sellType == 2)
                    {
                        int cost = 0;
                        // On a parse failure TryParse leaves cost at 0, so the check passes. With
                        // priceId "300" and 250 gems, the prompt opens and nothing is sent.
                        int.TryParse(shopGemsItem.priceId, out cost);
                        if (PlayerModel.Instance.Gem < cost)
                        {
                            GemNotEnoughTip();
                            return;
                        }
                    }
                    // Sent for every sellType other than 1 once any gem check has passed, followed
                    // by the analytics calls.
                    CSBuyNoRechargeGift msg = new CSBuyNoRechargeGift()
                    {
                        sn = shopGemsItem.sn
                    };
                    Functions.Net.Send(msg, true);

                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");

                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(shopGemsItem.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void GemNotEnoughTip()
        {
            // A confirmation dialog whose OK opens the shop on its gem tab; when that shop closes,
            // its callback opens WINDOW_CHRISTMASGIFT.
            Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
            {
                OK = delegate
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = delegate
                        {
                            WindowManager.ShowWindow(WindowID.WINDOW_CHRISTMASGIFT);
                        }
                    });
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.GotoGemShop,
                OKID = "insufficient_gems_panel_btn_001"
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        /// <summary>
        /// Runs on the gift-update notification: it reloads every slot and then redraws the header,
        /// model, awards, buttons and countdown in that order.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }
    }
}
