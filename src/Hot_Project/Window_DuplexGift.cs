/*
 * Shows a two-offer gift window. It loads up to two gift entries of the DoubleSeal type, looks up
 * each one's sell config and shop item by sn, and draws the theme, reward grids, stock and price
 * buttons, voucher buttons and a countdown. Init caches child references once, UpdateData fills
 * the per-slot fields, and UpdateView renders from them. While the window is open, a per-frame
 * timer refreshes the countdown and closes the window when time runs out. A gift-update
 * notification reloads the data and redraws the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using HotMsg;
using msg;
using UnityEngine.Events;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// Slot one drives the shared theme, hero model and countdown. Slot two only fills the second
    /// reward grid and its buttons.
    /// </summary>
    public class Window_DuplexGift : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Frame;
        private Image Image_BgIcon;
        private Image Image_Bg;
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

        private GameButton GameButton_VoucherBuy1;
        private TextMeshProUGUI Text_VoucherPrice1;
        private UILayoutResize mUILayoutResize4Voucher1;
        
        private GameButton GameButton_VoucherBuy2;
        private TextMeshProUGUI Text_VoucherPrice2;
        private UILayoutResize mUILayoutResize4Voucher2;
        
        /// <summary>
        /// UpdateData replaces this list on each reload. Only the first two entries are read, and
        /// the first is read by index in SetAwardItems.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();

        /// <summary>
        /// Slot-one state: the first gift entry, plus the sell config and shop item looked up by
        /// its sn in UpdateData.
        /// </summary>
        private DGiftInfo m_DGiftInfo1;
        private ConfSell m_ConfSell1;
        private ShopGemsItem m_ShopGemsItem1;
        
        private DGiftInfo m_DGiftInfo2;
        private ConfSell m_ConfSell2;
        private ShopGemsItem m_ShopGemsItem2;
        
        /// <summary>
        /// Remaining purchases per slot, equal to limitNum minus buyedAmount. SetItemButtons writes
        /// these and UpdateVoucherView reads them, so that order inside UpdateView matters.
        /// </summary>
        private int m_Instock1;
        private int m_Instock2;

        /// <summary>
        /// Init must run before any other method, because every later step dereferences the child
        /// references it caches.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            Init();
            InitData();
        }

        /// <summary>
        /// Reloads the gift data from the models each time the window receives data.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            UpdateView();
        }

        /// <summary>
        /// RemoveListener stops the timer callback so a closed window no longer ticks. The window's
        /// Id is then passed to the message queue before Dispose.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
            
            MessageQueueManager.Instance.CheckMessageQueue(Id);

            Dispose();
        }


        /// <summary>
        /// Paths are relative to the window root. Rect_Item is a template that is hidden and then
        /// cloned into each reward grid.
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Frame = FindChildComponent<Image>("Image3");
            Image_BgIcon = FindChildComponent<Image>("Image2");
            Image_Bg = FindChildComponent<Image>("Image1");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Model");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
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
        }

        private void InitData()
        {
        }

        /// <summary>
        /// Every subscription here is undone in RemoveListener. OnOpen and OnClose pair them, so
        /// reopening the window does not stack duplicate handlers.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            
            GameButton_VoucherBuy1.onEnableClick.AddListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(OnClickVoucherPay2);
            
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            
            GameButton_VoucherBuy1.onEnableClick.RemoveListener(OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(OnClickVoucherPay2);
            
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();
        }

        /// <summary>
        /// With one entry, slot one is filled and slot two's three fields are cleared to null. With
        /// an empty list, m_DGiftInfo1 is null, and SetEndTime then hides the window on the next
        /// draw.
        /// </summary>
        private void UpdateData()
        {
            m_DGiftInfos = GiftModel.Instance.GetGiftInfoList(GiftType.DoubleSeal);
            
            m_DGiftInfo1 = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0] : null;
            if (m_DGiftInfo1 != null)
            {
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            
            m_DGiftInfo2 = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1] : null;
            m_ConfSell2 = null;
            m_ShopGemsItem2 = null;
            if (m_DGiftInfo2 != null)
            {
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
        }

        /// <summary>
        /// Theme and title are only touched when slot one has a sell config. SetItemButtons must
        /// run before UpdateVoucherView, because the voucher labels depend on the stock counts it
        /// computes.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell1 != null)
            {
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTypeDrawingBoard, m_ConfSell1.bgImageFrame);
                Image_BgIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTypeDrawingBoard, m_ConfSell1.bgImage);
                Image_Bg.color = m_ConfSell1.bgImageColor.GetColorFromHtml();

                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // Text_Name1 uses nameColor4 on all four corners, giving a flat fill. Text_Name2
                // below is a vertical gradient, with nameColor1 at the top and nameColor2 at the
                // bottom.
                Text_Name1.colorGradient = new VertexGradient(m_ConfSell1.nameColor4.GetColorFromHtml(), m_ConfSell1.nameColor4.GetColorFromHtml(), m_ConfSell1.nameColor4.GetColorFromHtml(), m_ConfSell1.nameColor4.GetColorFromHtml());
                Text_Name1.outlineColor = m_ConfSell1.nameColor5.GetColorFromHtml();
                // The underlay color is set on the shared font material, so any text that uses the
                // same material picks up this color too.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, m_ConfSell1.nameColor5.GetColorFromHtml());
                
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                Text_Name2.colorGradient = new VertexGradient(m_ConfSell1.nameColor1.GetColorFromHtml(), m_ConfSell1.nameColor1.GetColorFromHtml(), m_ConfSell1.nameColor2.GetColorFromHtml(), m_ConfSell1.nameColor2.GetColorFromHtml());;
                Text_Name2.outlineColor = m_ConfSell1.nameColor5.GetColorFromHtml();
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, m_ConfSell1.nameColor5.GetColorFromHtml());
                
                SetModel(m_ConfSell1);
            }
            
            SetAwardItems();
            SetItemButtons();
            UpdateVoucherView();
            SetEndTime();
        }
        
        /// <summary>
        /// Runs every frame but only does work on every tenth frame; at 60 fps that is about six
        /// countdown refreshes per second.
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
        /// Clears any previous model first, so a redraw after a gift update does not stack copies.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            UnityUtil.DestoryAllChild(Rect_Model);
            
            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                // Loading is asynchronous. The callback instantiates the prefab under Rect_Model,
                // and passing false keeps the configured local scale and position relative to that
                // parent.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, assetItem =>
                {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject spine = UnityEngine.Object.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;

                        spine.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                        spine.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                    }
                });
            }
        }

        /// <summary>
        /// Hides the template so it never shows as a reward itself. A missing slot passes sn 0, and
        /// the grids are drawn at scales 0.9 and 0.78.
        /// </summary>
        private void SetAwardItems()
        {
            Rect_Item.SetActive(false);

            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);

            int sn = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0].sn : 0;
            SetAwardItems(Rect_OneContent, sn, 0.9f);

            sn = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1].sn : 0;
            SetAwardItems(Rect_TwoContent, sn, 0.78f);
        }
        
        /// <summary>
        /// Children are cleared before rebuilding, and the content is shown even when no drop is
        /// found, which leaves an empty grid.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            UnityUtil.ClearChildren(content.transform);

            DDropInfo gift = GiftModel.Instance.GetGiftDrop(sellId);
            if (gift != null)
            {
                // The fixed resource fields use type 1, with item ids 1, 2, 3, 4 and 101. Only
                // positive amounts produce an entry.
                if (gift.diamond > 0)
                {
                    CreateAwardItem(content, 1, 1, gift.diamond, scale);
                }

                if (gift.food > 0)
                {
                    CreateAwardItem(content, 1, 2, gift.food, scale);
                }

                if (gift.iron > 0)
                {
                    CreateAwardItem(content, 1, 3, gift.iron, scale);
                }

                if (gift.farmer > 0)
                {
                    CreateAwardItem(content, 1, 4, gift.farmer, scale);
                }

                if (gift.exp > 0)
                {
                    CreateAwardItem(content, 1, 101, gift.exp, scale);
                }

                // Bonus entries pass their own type and amountType through unchanged, after the
                // fixed resources.
                foreach (DBonus bonus in gift.bonus)
                {
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, scale);
                }
            }
            
            content.SetActive(true);
        }

        /// <summary>
        /// Clones the hidden template under the given grid and configures it through its
        /// AwardItemScript1 component.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            GameObject obj = UGUIHelper.AddChild(content, Rect_Item);
            obj.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1, false);
        }

        /// <summary>
        /// Example: limitNum 3 with buyedAmount 1 gives 2 in stock, so the button is enabled, the
        /// stock text shows 2 and the label shows the shop price. With buyedAmount 3 the stock is
        /// 0, the button is disabled, the stock text is hidden and the label reads sold out.
        /// </summary>
        private void SetItemButtons()
        {
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);

            if (m_ConfSell1 != null && m_DGiftInfo1 != null)
            {
                m_Instock1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;

                GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);
                Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock1);

                if (m_Instock1 > 0)
                {
                    // With stock left but no shop item, the button label keeps whatever text it
                    // had before.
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
        }
        
        /// <summary>
        /// When the shop voucher switch is off, both slots show only their normal buy buttons.
        /// Otherwise each slot swaps to the voucher button when the player can pay that shop item's
        /// voucherPrice.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy1.gameObject.SetActive(false);
                GameButton_OneButton.gameObject.SetActive(true);
               
                GameButton_VoucherBuy2.gameObject.SetActive(false);
                GameButton_TwoButton.gameObject.SetActive(true);
                return;
            }
            
            if (m_ShopGemsItem1 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                {
                    GameButton_OneButton.gameObject.SetActive(false);
                    GameButton_VoucherBuy1.gameObject.SetActive(true);
                    
                    GameButton_VoucherBuy1.SetButtonEnable(m_Instock1 > 0);
                    // The voucher label shows the voucher price while stock is positive and the
                    // sold-out text otherwise, matching the normal button.
                    Text_VoucherPrice1.text = m_Instock1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    
                    // Rebuilt after the label changes so the voucher layout reflects the new text.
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
        }

        /// <summary>
        /// Only slot one's expiry drives the countdown. dispearTime is in milliseconds and is
        /// converted to seconds before subtracting the current timestamp.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo1 != null)
            {
                // Example: dispearTime 1000500000 gives 1000500 seconds. With a current timestamp
                // of 1000000, that leaves 500 seconds to show; any negative result closes the
                // window.
                int ts = (int)(m_DGiftInfo1.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (ts >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(ts);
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
        /// Records a show event for slot one's config, when one exists, with flags 1 and 0, then
        /// hides window 2518.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 0x1, 0x0, 0);
            }
            
            WindowManager.HideWindow(2518);
        }
        
        private void OnCloseClick()
        {
            HideWindow();
        }
        
        private void OnOneButtonClick()
        {
            BuyCollection(m_ShopGemsItem1, m_ConfSell1);
        }
        
        private void OnTwoButtonClick()
        {
            BuyCollection(m_ShopGemsItem2, m_ConfSell2);
        }
        
        /// <summary>
        /// Does nothing without a shop item. In the Windows or macOS editor, a GM buy command is
        /// sent first, and the recharge order and tracking calls still follow.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd csGmCmd = new CSGmCmd();
                    csGmCmd.operateType = (int)GMOperateType.GMTypeBuySellGift;
                    csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csGmCmd);
                }
                
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    // Sends the same show event as HideWindow but with the two flags swapped to 0
                    // and 1.
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0x0, 0x1, 0);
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
        
        /// <summary>
        /// Opens the voucher payment window with the shop item and passes this window's Id as the
        /// window to return to.
        /// </summary>
        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                });
            }
        }
        
        /// <summary>
        /// Runs whenever the gift-update notification fires. It reloads both slots and redraws
        /// everything, which also reloads the hero model when slot one has a config.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }
    }
}
