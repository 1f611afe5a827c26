/*
 * Shows gift offers in two UI pieces. NewPageSignGiftPage wraps one page object inside
 * Window_NewPageSignGift. It finds its child widgets once and shows either a countdown or an icon,
 * depending on whether its index lies past the active page. It also sizes itself by selection and
 * hands clicks back to the window. Window_OneStepNewGift is a popup for a single gift chosen by
 * Param.giftSn: OnInit caches widgets, OnData resolves the gift, its sell config and shop item,
 * and OnOpen subscribes listeners and draws everything. While open, the countdown is refreshed
 * every tenth frame, a gift-update notification re-resolves and redraws, and the buy buttons may
 * ask for confirmation before ordering or opening voucher payment.
 */
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Hot_Project
{
    /// <summary>
    /// One page of the sign-gift window. pageIndex is compared with the window's selected and
    /// active indices to decide which sprites, label, scale and height the page shows.
    /// </summary>
    public class NewPageSignGiftPage
    {
        /// <summary>
        /// The owning window keeps the selection state. This page only reports clicks to it and
        /// reparents its shared selection effect.
        /// </summary>
        private Window_NewPageSignGift window;
        public GameObject pageGo;
        public Image pageBg;
        public Image pageIcon;
        /// <summary>
        /// Transform of the same "Background/Image" object that pageIcon draws on. SelectPage
        /// toggles and scales it.
        /// </summary>
        private Transform frontTf;
        private TextMeshProUGUI text;
        public RectTransform RectTrans_Text;
        public int pageIndex;

        /// <summary>
        /// All child lookups happen once here, so later calls only swap sprites, toggle objects and
        /// resize. A click on the "Background" GameButton is routed to OnClickButton.
        /// </summary>
        public NewPageSignGiftPage(Window_NewPageSignGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;

            this.pageBg = pageGo.FindChildComponent<Image>("Background");
            this.pageIcon = pageGo.FindChildComponent<Image>("Background/Image");
            this.frontTf = pageGo.FindChild("Background/Image").transform;
            this.text = pageGo.FindChildComponent<TextMeshProUGUI>("Label");
            this.RectTrans_Text = pageGo.FindChildComponent<RectTransform>("Label");

            var button = pageGo.FindChildComponent<GameButton>("Background");
            button.onEnableClick.AddListener(OnClickButton);
        }
        /// <summary>
        /// 设置海报活动开启倒计时
        /// </summary>
        /// <param name="openTime"></param>
        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                // openTime is in milliseconds and is divided by 1000 before the int cast, then
                // compared with CurrentTimestamp in seconds. For example, openTime 125000 with a
                // current timestamp of 100 gives 25 seconds. A past time gives a negative value,
                // which is passed on unchanged.
                int secondsLeft = (int) (openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                this.text.text = TimeHelper.ToTimeText10(secondsLeft);
                return;
            }
            // A zero or negative openTime means no countdown, so the label is emptied.
            this.text.text = string.Empty;
        }
        /// <summary>
        /// 点击按钮,设置海报活动选中
        /// </summary>
        private void OnClickButton()
        {
            // The window refreshes gift data only when it accepts the selection. A rejected index
            // leaves the shown content as it was.
            if (this.window.SelectPage(this.pageIndex))
            {
                this.window.UpdateGiftData();
            }
        }
        /// <summary>
        /// 选中海报活动按钮或者取消选中海报活动按钮
        /// </summary>
        /// <param name="selectPage">选中的海报活动</param>
        /// <param name="activetePage">开启的海报活动</param>
        public void SelectPage(int selectPage, int activetePage, ConfSell confSell)
        {
            //设置图标
            if (confSell != null)
            {
                // The front icon always comes from dalyExImage whenever a config is given. With a
                // null config, the sprites stay as they were and only visibility and size change
                // below.
                pageIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, confSell.dalyExImage);
                // Pages beyond the active index get the "open" background, the others the normal
                // one. With activetePage 2, pages 0 to 2 use dalyNormalImage and pages 3 and up
                // use dalyOpenImage.
                var sprName = this.pageIndex > activetePage ? confSell.dalyOpenImage : confSell.dalyNormalImage;
                pageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, sprName);
            }

            // The two conditions are complementary, so exactly one of countdown label and front
            // icon is visible. Later pages show the countdown, while the active page and earlier
            // ones show the icon.
            this.text.gameObject.SetActive(this.pageIndex > activetePage);
            this.frontTf.gameObject.SetActive(this.pageIndex <= activetePage);

            //选中的按钮和未选中的按钮的大小不一样
            float scale = selectPage == this.pageIndex ? 1f : 0.8f;
            // The selected page's icon is drawn at full size and the others at 80 percent.
            frontTf.localScale = Vector3.one * scale;

            //选中按钮和未选中按钮的高度不一样
            var sizeDelta = pageBg.rectTransform.sizeDelta;
            // sizeDelta is a struct copy, so the changed height (133 when selected, 120 otherwise)
            // must be written back on the next line to take effect.
            sizeDelta.y = selectPage == this.pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = sizeDelta;

            //选中的按钮需要有选中特效
            if (selectPage == this.pageIndex)
            {
                // One effect object is shared by all pages. Reparenting it with worldPositionStays
                // false keeps its local offset, so it moves under whichever page is selected, and
                // unselected pages leave it alone.
                window.selectEffectTf.transform.SetParent(pageGo.transform, false);
            }
        }
    }

    /// <summary>
    /// Popup for one gift offer. The base class calls OnInit, then OnData, then OnOpen, and that
    /// order matters: UpdateView reads the fields UpdateData fills.
    /// </summary>
    public class Window_OneStepNewGift : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_GiftTip;
        private Image Image_MainBg;
        private Image Image_MainFrame;
        private Image Image_SpecialImage;
        private TextMeshProUGUI Text_Time;
        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Des;
        private Image Image_SubBg;
        private Image Image_SubFrame;
        private RectTransform RectTrans_MainBg;
        private RectTransform RectTrans_MainFrame;
        private RectTransform RectTrans_SubContent;
        private GameObject Rect_Item;
        private GameObject Rect_RewardContent;
        private GridLayoutGroup Rect_RewardLayoutGroup;
        private TextMeshProUGUI Text_Stock;
        private GameButton GameButton_Buy;
        private TextMeshProUGUI Text_Button;
        private Image Image_HotSale;
        private TextMeshProUGUI Text_HotSale;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        /// <summary>
        /// Rebuilt after the voucher price text changes so the button width fits the new text.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;
        private DGiftInfo m_DGiftInfo;
        private ConfSell m_ConfSell;
        private ShopGemsItem m_ShopGemsItem;
        private Param mParam;
        /// <summary>
        /// Remaining stock, computed in SetItemButtons. UpdateVoucherView and both buy-button
        /// states read it, so SetItemButtons must run first.
        /// </summary>
        private int m_Instock;
        /// <summary>
        /// Baseline bottom offsets for the main background, frame and content panel. The sell
        /// config's onlyExtension is subtracted from each to make the panels taller.
        /// </summary>
        private float TransBottom_MainBg = 516f;
        private float TransBottom_MainFrame = 490f;
        private float TransBottom_SubContent = 572f;
        /// <summary>
        /// Set when the gift's bonuses include a TowerSweep item. The buy handlers then ask for
        /// confirmation if the player already has one running.
        /// </summary>
        private bool m_hasQuestSweepItem = false;
        
        /// <summary>
        /// Passed in as the window's Data. It carries only the gift serial used to look everything
        /// else up.
        /// </summary>
        public struct Param
        {
            public int giftSn;
        }

        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            Init();
        }

        protected override void OnData()
        {
            base.OnData();
            // With null Data, mParam keeps its earlier value, which is giftSn 0 on a first open.
            if (Data != null)
            {
                // This is an unboxing cast, so Data must be a boxed Param or an
                // InvalidCastException is thrown.
                mParam = (Param)Data;
            }
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on every open and removed in OnClose, so subscriptions follow
            // the open and close pairs.
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            // The message queue is told this window closed before it is disposed.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose(null);
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_GiftTip = FindChildComponent<GameButton>("GameButton_GiftTip");
            Image_MainBg = FindChildComponent<Image>("Image_MainBg");
            Image_MainFrame = FindChildComponent<Image>("Image_MainFrame");
            Image_SpecialImage = FindChildComponent<Image>("Image_SpecialImage");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Model");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Text_Title");
            Text_Des = FindChildComponent<TextMeshProUGUI>("Text_Des");
            Image_SubBg = FindChildComponent<Image>("Rect_Content/Image_SubBg");
            Image_SubFrame = FindChildComponent<Image>("Rect_Content/Image_SubFrame");
            Rect_Item = FindChild("RewardItem");
            Rect_RewardContent = FindChild("Rect_Content/Scroll View/Viewport/Content");
            Rect_RewardLayoutGroup = FindChildComponent<GridLayoutGroup>("Rect_Content/Scroll View/Viewport/Content");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("Rect_Content/StockText");
            GameButton_Buy = FindChildComponent<GameButton>("Rect_Content/GameButton");
            Text_Button = FindChildComponent<TextMeshProUGUI>("Rect_Content/GameButton/Text");
            Image_HotSale = FindChildComponent<Image>("Image_HotSale");
            Text_HotSale = FindChildComponent<TextMeshProUGUI>("Image_HotSale/Text");

            // These are cached so SetAwardItems can move the panels' bottom edges without looking
            // them up again.
            RectTrans_MainBg = Image_MainBg.GetComponent<RectTransform>();
            RectTrans_MainFrame = Image_MainFrame.GetComponent<RectTransform>();
            RectTrans_SubContent = FindChildComponent<RectTransform>("Rect_Content");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("Rect_Content/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("Rect_Content/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("Rect_Content/VoucherPayItem");
        }

        private void AddListener()
        {
            // OnUpdate runs on every frame tick while the window is open and throttles itself.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_GiftTip.onEnableClick.AddListener(OnGiftTipClickClick);
            GameButton_Buy.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            // The notification name must match the string the sender posts, or gift updates never
            // reach this window.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_GiftTip.onEnableClick.RemoveListener(OnGiftTipClickClick);
            GameButton_Buy.onEnableClick.RemoveListener(OnOneButtonClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();
        }

        /// <summary>
        /// 更新当前窗体显示的数据
        /// </summary>
        private void UpdateData()
        {
            // When GetGift returns null, the config and shop item fields are left as they were.
            // SetEndTime then hides the window because m_DGiftInfo is null.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(mParam.giftSn);
            if (m_DGiftInfo != null)
            {
                // The sell config and the shop item are both keyed by the gift's sn.
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            }
        }

        private void UpdateView()
        {
            if (m_ConfSell != null)
            {
                // Each image is hidden when LoadSprite yields no sprite, so missing art leaves no
                // blank box.
                Image_MainBg.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, m_ConfSell.bgImage);
                Image_MainBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
                Image_MainBg.gameObject.SetActive(Image_MainBg.sprite != null);
                Image_MainFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, m_ConfSell.bgImageFrame);
                Image_MainFrame.gameObject.SetActive(Image_MainFrame.sprite != null);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TMP's VertexGradient takes top-left, top-right, bottom-left and bottom-right.
                // That gives a vertical gradient from nameColor1 at the top to nameColor2 at the
                // bottom, with nameColor3 as the outline.
                Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                Text_Des.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.desc);
                Text_Des.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Des.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                // The description is hidden when its localized text is empty.
                Text_Des.gameObject.SetActive(Text_Des.text != string.Empty);
                Image_SubBg.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, m_ConfSell.rewardTitleBg);
                Image_SubBg.color = CommonUtil.GetColorFromHtml(m_ConfSell.rewardTitleColor);
                Image_SubBg.gameObject.SetActive(Image_SubBg.sprite != null);
                Image_SubFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, m_ConfSell.bgImageFrame2);
                Image_SubFrame.gameObject.SetActive(Image_SubFrame.sprite != null);

                // A positive discount shows the hot-sale badge, with discountDesc formatted using
                // the discount value. Zero or negative hides the badge and clears its text.
                if (m_ConfSell.discount > 0)
                {
                    Image_HotSale.gameObject.SetActive(true);
                    Text_HotSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc, m_ConfSell.discount);
                }
                else
                {
                    Image_HotSale.gameObject.SetActive(false);
                    Text_HotSale.text = string.Empty;
                }

                // The tip button appears only when itemDesc holds at least a title key and a body
                // key, which OnGiftTipClickClick reads as entries 0 and 1.
                if (m_ConfSell.itemDesc != null && m_ConfSell.itemDesc.Length >= 2)
                {
                    GameButton_GiftTip.gameObject.SetActive(true);
                }
                else
                {
                    GameButton_GiftTip.gameObject.SetActive(false);
                }

                SetModel(m_ConfSell);
            }

            // These four run even without a config, and each one checks its own data.
            // SetItemButtons must come before UpdateVoucherView because it computes m_Instock.
            SetAwardItems();
            SetItemButtons();
            UpdateVoucherView();
            // This also runs on open, so an expired or missing gift closes the window right away.
            SetEndTime();
        }
        
        private void UpdateVoucherView()
        {
            // When the voucher feature is off, only the regular buy button is shown, and it is
            // enabled only while stock remains.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
            }
            else if (m_ShopGemsItem != null)
            {
                // The voucher button replaces the regular one only when the player can pay this
                // voucher price. A sold-out gift shows the sold-out text in place of the price.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Buy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text =
                        m_Instock > 0
                            ? m_ShopGemsItem.voucherPrice
                            : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // The layout is forced to rebuild so the button fits the new price text in the
                    // same frame.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Buy.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
            }
        }

        /// <summary>
        /// 每10帧 刷新一次
        /// </summary>
        private void OnUpdate()
        {
            // Only every tenth frame goes through, so at 60 frames per second the countdown
            // updates six times a second.
            if (Time.frameCount % 10 != 0)
                return;
            
            SetEndTime();
        }

        /// <summary>
        /// 创建3D模型
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            // Earlier models are destroyed first so that refreshes do not stack several models in
            // Rect_Model.
            UnityUtil.DestoryAllChild(Rect_Model);
            Image_SpecialImage.gameObject.SetActive(false);
            var confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                // The model loads asynchronously. The callback places the instance under
                // Rect_Model using the config's X/Y scale and position, with Z fixed at 1 and 0.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (assetItem) =>
                {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject model = Object.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                        model.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1f);
                        model.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0f);
                    }
                });
            }
            else
            {
                // With no hero config, a static image named by bgHumanAnimation is shown instead.
                // It is hidden again if no sprite loads.
                Image_SpecialImage.gameObject.SetActive(true);
                Image_SpecialImage.sprite = ReplaceAssetManager.LoadSprite(IconType.AdvertiseN, confSell.bgHumanAnimation);
                Image_SpecialImage.gameObject.SetActive(Image_SpecialImage.sprite != null);
            }
        }

        /// <summary>
        /// 设置奖励信息
        /// </summary>
        private void SetAwardItems()
        {
            // The template row and the content are hidden first. The content becomes visible only
            // after it is filled and stays hidden when the config or gift is missing.
            Rect_Item.SetActive(false);
            Rect_RewardContent.SetActive(false);
            
            if (m_ConfSell == null || m_DGiftInfo == null)
            {
                return;
            }
            //设置按钮栏的大小
            RectTrans_MainBg.offsetMin = new Vector2(RectTrans_MainBg.offsetMin.x, TransBottom_MainBg - m_ConfSell.onlyExtension);
            RectTrans_MainFrame.offsetMin = new Vector2(RectTrans_MainFrame.offsetMin.x, TransBottom_MainFrame - m_ConfSell.onlyExtension);
            RectTrans_SubContent.offsetMin = new Vector2(RectTrans_SubContent.offsetMin.x, TransBottom_SubContent - m_ConfSell.onlyExtension);
            // The grid's constraint count comes from onlyLine, and item spacing and scale come
            // from the config.
            Rect_RewardLayoutGroup.constraintCount = m_ConfSell.onlyLine;
            Rect_RewardLayoutGroup.spacing = new Vector2(m_ConfSell.rewardSpacingX, m_ConfSell.rewardSpacingY);
            SetAwardItems(Rect_RewardContent, m_DGiftInfo.sn, m_ConfSell.onlySize);
        }

        /// <summary>
        /// 设置 具体的 礼包奖励
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            // Old reward items are cleared so each refresh rebuilds the list from the current drop
            // data.
            UnityUtil.ClearChildren(content.transform);
            var giftDrop = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if (giftDrop != null)
            {
                // Each positive currency field becomes one type-1 item with a fixed id, in a fixed
                // order. Zero or negative amounts are skipped.
                if (giftDrop.diamond > 0)
                {
                    CreateAwardItem(content, 1, 1, giftDrop.diamond, scale);
                }

                if (giftDrop.food > 0)
                {
                    CreateAwardItem(content, 1, 2, giftDrop.food, scale);
                }

                if (giftDrop.iron > 0)
                {
                    CreateAwardItem(content, 1, 3, giftDrop.iron, scale);
                }

                if (giftDrop.farmer > 0)
                {
                    CreateAwardItem(content, 1, 4, giftDrop.farmer, scale);
                }

                if (giftDrop.exp > 0)
                {
                    CreateAwardItem(content, 1, 101, giftDrop.exp, scale);
                }
            
                // Bonus entries follow the currency items in list order, each with its own type,
                // id and amount.
                for (int i = 0; i < giftDrop.bonus.Count; i++)
                {
                    var dBonus = giftDrop.bonus[i];
                    CreateAwardItem(content, dBonus.type, dBonus.amountType, dBonus.amount, scale);
                    // For type-2 bonuses, amountType is looked up as a ConfItem id. A TowerSweep
                    // item turns on the confirmation step for purchases.
                    if (dBonus.type == 2)
                    {
                        var confItem = ConfItem.Get(dBonus.amountType);
                        if (confItem != null && confItem.type == (int)EItemType.TowerSweep)
                        {
                            m_hasQuestSweepItem = true;
                        }
                    }
                }
            }


            // The content is shown even when no drop data was found, in which case the grid is
            // empty.
            content.SetActive(true);
        }

        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Each row is a copy of the Rect_Item template added under content. The template must
            // carry AwardItemScript1.
            var goItem = content.AddChild(Rect_Item);
            goItem.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// SetItemButtons
        /// </summary>
        private void SetItemButtons()
        {
            Text_Stock.gameObject.SetActive(false);
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                // Stock left is the limit minus the amount bought. A limit of 3 with 1 bought
                // gives 2, and anything at or below 0 disables buying and hides the stock label.
                m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                GameButton_Buy.SetButtonEnable(m_Instock > 0);
                Text_Stock.gameObject.SetActive(m_Instock > 0);
                // The stock text is filled even when its label is hidden.
                Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);

                if (m_Instock > 0)
                {
                    // The price text is set only when a shop item exists, otherwise the button
                    // keeps its current text.
                    if (m_ShopGemsItem != null)
                    {
                        Text_Button.text = m_ShopGemsItem.uiPrice;
                    }
                }
                else
                {
                    // When nothing is left, the button shows the localized sold-out text.
                    Text_Button.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
        }

        /// <summary>
        /// 设置结束时间
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo!=null)
            {
                // dispearTime is in milliseconds and becomes seconds before the subtraction. A
                // duration of exactly 0 is still shown, and a negative one closes the window.
                var duration = (int) (m_DGiftInfo.dispearTime/1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (duration>=0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(duration);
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
        /// 隐藏当前窗体
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                // When a config exists, the sell's sn is reported to data collection before the
                // window is hidden. BuyCollection reports with a different argument pattern.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            // Hides the window by its id, which has to match the id this window is
            // registered under.
            WindowManager.HideWindow(HotWindowType.Window_OneStepNewGift);
        }
        
        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGiftTipClickClick()
        {
            if (m_ConfSell.itemDesc == null || m_ConfSell.itemDesc.Length < 2)
             {
                 return;
             }
             // The tip shows localized title and body and is placed 0.7 world units below the tip
             // button.
             TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[1]), new Vector2(GameButton_GiftTip.transform.position.x, GameButton_GiftTip.transform.position.y - 0.7f));
        }
        
        private void OnOneButtonClick()
        {
            // If the gift holds a sweep item and the player already has one active, a confirmation
            // window opens instead of buying at once.
            if (m_hasQuestSweepItem)
            {
                var qBuff = ItemModel.Instance.GetQuestSweepItem();
                if (qBuff != null)
                {
                    var item = ConfItem.Get(qBuff.sn);
                    // Seconds left on the current sweep item, from its millisecond expiry, are
                    // shown in the confirmation text.
                    var endTime = (int)(qBuff.expireTime/1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    WindowManager.ShowWindow(1114, new Window_TwiceNotarizeScript.Param
                    {
                        NotarizeAc = () => { WindowManager.HideWindow(1114); }, 
                        CancelAc = () =>
                        {
                            // Only the cancel action goes on to buy. The confirm action simply
                            // closes the confirmation window.
                            BuyCollection(m_ShopGemsItem, m_ConfSell);
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("use_relic_panel_tital"),
                        InfoID = LanguageManager.Instance.GetLanguageText("use_relic_panel_desc", LanguageManager.Instance.GetLanguageText(item.name), TimeHelper.ToTimeText4(endTime).ToString()),
                        NotarizeID = "level_up_high_rarity_btn_001",
                        CancelID = "level_up_high_rarity_btn_002",
                        OpenType = OpenTwiceNotarizeType.SweepFinishTime
                    });
                    return;
                }
            }
            // Reached when no confirmation is needed or the player holds no sweep item.
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// 购买钻石礼包
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            // Without a shop item, nothing is ordered or reported.
            if (shopGemsItem != null)
            {
                // In the Unity editor, a GM recharge command with the item's sn is sent as well,
                // before the normal order request below.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    var gm = new HotMsg.CSGmCmd
                    {
                        operateType = (int) GMOperateType.Recharge
                    };
                    gm.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gm, false);
                }

                // The order is requested and then logged, followed by the sell's show/buy report
                // when a config exists.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }


        
        private void OnClickVoucherPay()
        {
            // Voucher payment needs a shop item, so the click does nothing without one.
            if (m_ShopGemsItem != null)
            {
                if (m_hasQuestSweepItem)
                {
                    var qBuff = ItemModel.Instance.GetQuestSweepItem();
                    if (qBuff != null)
                    {
                        var item = ConfItem.Get(qBuff.sn);
                        var endTime = (int)(qBuff.expireTime/1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        WindowManager.ShowWindow(1114, new Window_TwiceNotarizeScript.Param
                        {
                            NotarizeAc = () => { WindowManager.HideWindow(1114); }, 
                            CancelAc = () =>
                            {
                                // The voucher window receives this window's Id and Data, giving it
                                // what it needs to reopen this window with the same Param.
                                WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param
                                {
                                    ShopGemsItem = m_ShopGemsItem,
                                    NotEnoughTip = null,
                                    BackWindowType = Id,
                                    WindowData = Data
                                });
                            },
                            TitleID = LanguageManager.Instance.GetLanguageText("use_relic_panel_tital"),
                            InfoID = LanguageManager.Instance.GetLanguageText("use_relic_panel_desc", LanguageManager.Instance.GetLanguageText(item.name), TimeHelper.ToTimeText4(endTime).ToString()),
                            NotarizeID = "level_up_high_rarity_btn_001",
                            CancelID = "level_up_high_rarity_btn_002",
                            OpenType = OpenTwiceNotarizeType.SweepFinishTime
                        });
                        return;
                    }
                }
                // Reached when no confirmation is needed, and opens voucher payment directly.
                WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data
                });
            }
        }
        
        /// <summary>
        /// On a gift-update notification, data is re-resolved and everything is redrawn, including
        /// stock, buttons and countdown.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }
        
    }
}
