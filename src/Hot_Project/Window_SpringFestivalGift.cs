/*
 * Shows up to three purchasable gift offers of one gift type in a timed sale window, each with its
 * rewards, remaining stock and a price or voucher button. OnData fills the per-slot gift, sell
 * config and shop item fields through UpdateData, and OnOpen attaches handlers and draws
 * everything through UpdateView, so the data step has to have run before the view step reads those
 * fields. A per-frame timer refreshes the countdown and closes the window once the first gift's
 * end time has passed or there is no first gift. A gift-update notification repeats the data and
 * view steps. Buy clicks either request a recharge order or open the voucher payment window.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using msg;
using HotMsg;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    //春节礼包
    public class Window_SpringFestivalGift : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Frame;
        private TextMeshProUGUI Text_Time;
        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Name0;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
        private TextMeshProUGUI Text_MegaSale;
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
        /// Full gift list for the chosen type; only its first three entries are shown, one per
        /// slot, and SetAwardItems reads it directly rather than the slot fields.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();

        /// <summary>
        /// Slot one also drives the shared title, frame, hero model and countdown, so the whole
        /// window depends on it being present.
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

        /// <summary>
        /// Remaining stock per slot, computed in SetItemButtons; they start at 0 and keep their
        /// last value when a slot has no gift or config.
        /// </summary>
        private int m_Instock1;
        private int m_Instock2;
        private int m_Instock3;

        /// <summary>
        /// Sets a scale effect, then caches child references; Init must run before any listener or
        /// view code, since every field it sets is later used without null checks.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }

        /// <summary>
        /// Handlers are attached before the first draw, so the countdown timer and gift
        /// notifications are live as soon as the window shows.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Detaches what AddListener registered so the timer callback stops reaching a closed
            // window; the message queue is then checked for this window's Id before Dispose.
            RemoveListener();

            MessageQueueManager.Instance.CheckMessageQueue(this.Id);

            Dispose();
        }

        private void Init()
        {
            // Paths are relative to the window root and must match the prefab; the frame image is
            // the child named Image3.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Frame = FindChildComponent<Image>("Image3");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");

            Rect_Model = FindChildComponent<RectTransform>("Model");
            Text_Name0 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText0");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
            Text_MegaSale = FindChildComponent<TextMeshProUGUI>("Title/MegaSale");


            // A single template object that CreateAwardItem clones into each slot's scroll
            // content.
            this.Rect_Item = FindChild("Items/Item");

            // Each slot repeats one layout under Items/ItemN: reward scroll content, stock text,
            // regular price button with its label, and a voucher button whose parent carries the
            // layout resizer.
            this.Rect_OneContent = FindChild("Items/Item1/Scroll View/Viewport/Content");
            this.Text_OneStock = FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            this.GameButton_OneButton = FindChildComponent<GameButton>("Items/Item1/GameButton");
            this.Text_OneButton = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            this.GameButton_VoucherBuy1 = FindChildComponent<GameButton>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice1 = FindChildComponent<TextMeshProUGUI>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher1 =  FindChildComponent<UILayoutResize>("Items/Item1/VoucherPayItem");

            this.Rect_TwoContent = FindChild("Items/Item2/Scroll View/Viewport/Content");
            this.Text_TwoStock = FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            this.GameButton_TwoButton = FindChildComponent<GameButton>("Items/Item2/GameButton");
            this.Text_TwoButton = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            this.GameButton_VoucherBuy2 = FindChildComponent<GameButton>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice2 = FindChildComponent<TextMeshProUGUI>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher2 =  FindChildComponent<UILayoutResize>("Items/Item2/VoucherPayItem");

            this.Rect_ThreeContent = FindChild("Items/Item3/Scroll View/Viewport/Content");
            this.Text_ThreeStock = FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            this.GameButton_ThreeButton = FindChildComponent<GameButton>("Items/Item3/GameButton");
            this.Text_ThreeButton = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");
            this.GameButton_VoucherBuy3 = FindChildComponent<GameButton>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            this.Text_VoucherPrice3 = FindChildComponent<TextMeshProUGUI>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            this.mUILayoutResize4Voucher3 =  FindChildComponent<UILayoutResize>("Items/Item3/VoucherPayItem");
        }

        private void InitData()
        {

        }

        private void AddListener()
        {
            // Every subscription here has a matching removal in RemoveListener; the two must stay
            // in step or a closed window keeps receiving timer ticks, clicks or gift updates.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);

            GameButton_VoucherBuy1.onEnableClick.AddListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.AddListener(OnClickVoucherPay3);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);

            GameButton_VoucherBuy1.onEnableClick.RemoveListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.RemoveListener(OnClickVoucherPay3);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();
        }

        private void UpdateData()
        {
            // Data is cast to GiftType to pick which gift list to load, so whoever opens this
            // window must pass a GiftType value as its data.
            m_DGiftInfos = GiftModel.Instance.GetGiftInfoList((GiftType)Data);

            // Slots are filled in list order: a list of two fills slots one and two and leaves
            // slot three's gift null. An empty slot's config and shop item fields are only written
            // when its gift is present, so here they are left as they were.
            m_DGiftInfo1 = (m_DGiftInfos.Count >= 1) ? m_DGiftInfos[0] : null;
            if (m_DGiftInfo1 != null)
            {
                // Both lookups use the gift's sn, so the sell config and the shop item share one
                // id.
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }

            m_DGiftInfo2 = (m_DGiftInfos.Count >= 2) ? m_DGiftInfos[1] : null;
            if (m_DGiftInfo2 != null)
            {
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }

            m_DGiftInfo3 = (m_DGiftInfos.Count >= 3) ? m_DGiftInfos[2] : null;
            if (m_DGiftInfo3 != null)
            {
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
        }

        private void UpdateView()
        {
            // Title, frame and model come from slot one's config alone and are skipped when it is
            // missing.
            if (m_ConfSell1 != null)
            {
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.kIconTypeSpecialSellImage, m_ConfSell1.bgImageFrame, null);

                Text_MegaSale.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.ribbonDesc);
                Text_Name0.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);

                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // Four equal corners give a flat nameColor4 fill.
                Text_Name1.colorGradient =
                    new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4));
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                // fontSharedMaterial is the material shared by every text using it, so this
                // underlay color also shows on any other text with that material.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));
                
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // TextMeshPro orders the corners top-left, top-right, bottom-left, bottom-right,
                // so this is a vertical gradient from nameColor1 at the top to nameColor2 at the
                // bottom.
                Text_Name2.colorGradient =
                    new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                SetModel(m_ConfSell1);
            }

            SetAwardItems();

            // SetItemButtons must run before UpdateVoucherView because the voucher view reads the
            // m_Instock counts it computes.
            SetItemButtons();

            UpdateVoucherView();

            SetEndTime();
        }

        private void OnUpdate()
        {
            // Runs the countdown only on every tenth frame; at 60 frames per second that is six
            // updates a second.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            SetEndTime();
        }

        #region Voucher
        private void UpdateVoucherView()
        {
            // With the shop voucher switch off, every slot shows only its regular price button,
            // whatever its stock or shop item.
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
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
                // The voucher button replaces the regular one only when the player can pay this
                // item's voucher price; otherwise, or with no shop item, the regular button stays.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                {
                    GameButton_OneButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy1.gameObject.SetActive(true);

                    // Stock comes from m_Instock1, set earlier in the same UpdateView pass; at 0
                    // or less the button is disabled and shows the sold-out text in place of the
                    // voucher price.
                    GameButton_VoucherBuy1.SetButtonEnable(m_Instock1 > 0);
                    Text_VoucherPrice1.text = (m_Instock1 > 0) ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                    // Rebuilds the layout so the button width follows the new text length.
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

            if (m_ShopGemsItem2 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                {
                    GameButton_TwoButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy2.gameObject.SetActive(true);

                    GameButton_VoucherBuy2.SetButtonEnable(m_Instock2 > 0);
                    Text_VoucherPrice2.text = (m_Instock2 > 0) ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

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
                    Text_VoucherPrice3.text = (m_Instock3 > 0) ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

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

        #endregion

        private void SetModel(ConfSell confSell)
        {
            // Old model children are destroyed first so repeated opens or gift updates don't stack
            // models.
            UnityUtil.DestoryAllChild(Rect_Model);

            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                // Loading is asynchronous; an instance is parented to Rect_Model only when the
                // callback gets a non-null asset, then scaled and placed from the config's bgHuman
                // fields, with Z scale fixed at 1 and Z position at 0.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (assetItem) =>
                {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject gameObject = (GameObject)(UnityEngine.Object.Instantiate(assetItem.Obj, Rect_Model, false));
                        gameObject.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                        gameObject.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                    }
                });
            }
        }

        private void SetAwardItems()
        {
            // The template is hidden so it never shows as a reward itself, and each slot's content
            // stays hidden while it is rebuilt.
            Rect_Item.SetActive(false);

            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);
            Rect_ThreeContent.SetActive(false);

            // A missing slot passes sn 0 to the drop lookup; if that returns null the content is
            // left empty but still shown. The scales shrink from 0.7 to 0.6 across the three
            // slots.
            int sn = (m_DGiftInfos.Count >= 1) ? m_DGiftInfos[0].sn : 0;
            SetAwardItems(Rect_OneContent, sn, 0.7f);

            sn = (m_DGiftInfos.Count >= 2) ? m_DGiftInfos[1].sn : 0;
            SetAwardItems(Rect_TwoContent, sn, 0.65f);

            sn = (m_DGiftInfos.Count >= 3) ? m_DGiftInfos[2].sn : 0;
            SetAwardItems(Rect_ThreeContent, sn, 0.6f);
        }

        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            // Clearing first keeps rewards from piling up when a gift update redraws the window.
            UnityUtil.ClearChildren(content.transform);

            DDropInfo dropInfo = GiftModel.Instance.GetGiftDrop(sellId);
            if (dropInfo != null)
            {
                // Resource amounts are added as type 1 entries in a fixed order, diamond, food,
                // iron, farmer as RECRUIT and exp, each only when above 0; the bonus list follows
                // in its own order with each bonus's own type, id and amount.
                if (dropInfo.diamond > 0)
                {
                    CreateAwardItem(content, 1, (int)(ResourceType.DIAMOND), dropInfo.diamond, scale);
                }
                if (dropInfo.food > 0)
                {
                    CreateAwardItem(content, 1, (int)(ResourceType.FOOD), dropInfo.food, scale);
                }
                if (dropInfo.iron > 0)
                {
                    CreateAwardItem(content, 1, (int)(ResourceType.IRON), dropInfo.iron, scale);
                }
                if (dropInfo.farmer > 0)
                {
                    CreateAwardItem(content, 1, (int)(ResourceType.RECRUIT), dropInfo.farmer, scale);
                }
                if (dropInfo.exp > 0)
                {
                    CreateAwardItem(content, 1, (int)(ResourceType.EXP), dropInfo.exp, scale);
                }

                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    DBonus bonus = dropInfo.bonus[i];
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, scale);
                }
            }

            content.SetActive(true);
        }

        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Clones the template under content; the template must carry AwardItemScript1 or the
            // next line has no component to call.
            GameObject item = UGUIHelper.AddChild(content, Rect_Item);

            item.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        private void SetItemButtons()
        {
            // Stock labels start hidden and are shown only for slots with stock left.
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);

            if (m_ConfSell1 != null && m_DGiftInfo1 != null)
            {
                // Stock left is limitNum minus buyedAmount: with limitNum 5 and buyedAmount 2 it
                // is 3, so the button is enabled and the label shows 3; with buyedAmount 5 it is 0
                // and the slot reads as sold out. A negative result also counts as sold out.
                m_Instock1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;

                GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);

                Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock1);

                if (m_Instock1 > 0)
                {
                    // With stock left but no shop item, the label keeps whatever text it already
                    // had.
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
            // The countdown uses slot one's gift only; the other slots share its end time on
            // screen.
            if (m_DGiftInfo1 != null)
            {
                // dispearTime is divided by 1000 to match CurrentTimestamp, with integer division
                // dropping the remainder: 1,000,090,500 becomes 1,000,090, and with a current
                // timestamp of 1,000,000 the value passed to the formatter is 90.
                int deltaTime = (int)(m_DGiftInfo1.dispearTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;

                // At exactly 0 the countdown still shows; the window closes only once the value
                // goes negative.
                if (deltaTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(deltaTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // Without a first gift the window closes on its first draw, since UpdateView calls
                // this method.
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // Close button and countdown expiry both come through here, so a Refresh show event is
            // reported for slot one's config before the window is hidden.
            if (m_ConfSell1 != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, (int)(SpecialSellShowType.Refresh), 0, 0);
            }

            WindowManager.HideWindow(Id);
        }

        #region Click Handler
        private void OnCloseClick()
        {
            LogUtil.LogFormat("#zero# OnCloseClick");

            HideWindow();
        }

        private void OnOneButtonClick()
        {
            LogUtil.LogFormat("#zero# OnOneButtonClick");

            // Each price button buys its own slot's shop item and reports against its own slot's
            // config.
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
            // Does nothing without a shop item, even when the button is enabled.
            if (shopGemsItem != null)
            {
                // In the Unity editor on Windows or macOS a GM pay command carrying the item sn is
                // sent as well; the recharge order below is requested on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd req = new CSGmCmd();
                    req.operateType = (int)DNetCmd.CMD_GM_PAY;
                    req.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(req);
                }

                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                // The payment collection event is always tagged with PaymentType.Paypal and the
                // item's productId.
                DataCollectionManager.Instance.EnterPayDataCollection((uint)(PaymentType.Paypal), shopGemsItem.productId);
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                // The buy show event uses the config's sn, reported separately from the shop item
                // sn used above.
                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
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
            // Opens the voucher payment window with the item, handing over this window's Id and
            // Data alongside it; a null item opens nothing.
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = this.Id,
                    WindowData = this.Data,
                });
            }
        }

        #endregion

        private void OnUpdateGift()
        {
            // Runs on the gift-update notification; re-reads the list and redraws every part,
            // including award items, stock and the hero model.
            UpdateData();

            UpdateView();
        }
    }
}
