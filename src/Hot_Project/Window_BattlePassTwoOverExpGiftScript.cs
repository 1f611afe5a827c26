/*
 * Shows a popup offering up to five gift packs in side-by-side slots, each with a reward list, a
 * remaining-stock label and either a price button or a voucher-pay button. OnInit locates every
 * widget by path, OnData stores the open parameter and calls UpdateData to fill per-slot gift,
 * sell-config and shop fields, and OnOpen attaches listeners and calls UpdateView to draw them. A
 * gift-update notification reruns UpdateData and then UpdateView while the window is open.
 * UpdateView has to run SetItemButtons before UpdateVoucherView, because the stock counts the
 * voucher buttons read are computed there. OnClose detaches every listener, asks the message queue
 * to check this window's Id, then disposes the window.
 */
using msg;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

#region 系统中文注释
namespace Hot_Project
{
	/// <summary>
	/// Window_BattlePassTwoOverExpGift
	/// </summary>
	public class Window_BattlePassTwoOverExpGiftScript : UIWindow
    {
        #region 系统
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Time;
        
        private RectTransform Rect_Model;

        private TextMeshProUGUI Text_Name1;
        /// <summary>
        /// Template reward cell, kept hidden; CreateAwardItem clones it into each slot's scroll
        /// content, so it must carry an AwardItemScript1 component.
        /// </summary>
        private GameObject Rect_Item;

        /// <summary>
        /// Widgets of slot 1, all under Items/Item1; slots 2 to 5 repeat the same set under
        /// Items/Item2 to Items/Item5 and are wired the same way in Init.
        /// </summary>
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        /// <summary>
        /// Modal blocker drawn over slot 1 when that slot has a sell config but no live gift entry.
        /// </summary>
        private Image Image_OneBlock;
        private GameButton GameButton_VoucherBuy1;
        private TextMeshProUGUI Text_VoucherPrice1;
        /// <summary>
        /// Layout component on slot 1's voucher item; UpdateVoucherView rebuilds it right after
        /// changing the voucher price text.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher1;

        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private Image Image_TwoBlock;
        private GameButton GameButton_VoucherBuy2;
        private TextMeshProUGUI Text_VoucherPrice2;
        private UILayoutResize mUILayoutResize4Voucher2;

        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;
        private Image Image_ThreeBlock;
        private GameButton GameButton_VoucherBuy3;
        private TextMeshProUGUI Text_VoucherPrice3;
        private UILayoutResize mUILayoutResize4Voucher3;

        private GameObject Rect_FourContent;
        private TextMeshProUGUI Text_FourStock;
        private GameButton GameButton_FourButton;
        private TextMeshProUGUI Text_FourButton;
        private Image Image_FourBlock;
        private GameButton GameButton_VoucherBuy4;
        private TextMeshProUGUI Text_VoucherPrice4;
        private UILayoutResize mUILayoutResize4Voucher4;

        private GameObject Rect_FiveContent;
        private TextMeshProUGUI Text_FiveStock;
        private GameButton GameButton_FiveButton;
        private TextMeshProUGUI Text_FiveButton;
        private Image Image_FiveBlock;
        private GameButton GameButton_VoucherBuy5;
        private TextMeshProUGUI Text_VoucherPrice5;
        private UILayoutResize mUILayoutResize4Voucher5;

        private TextMeshProUGUI Text_Desc;

        
        /// <summary>
        /// Per-slot data: the live gift entry at list position 0 (null when absent), the sell
        /// config and the shop entry that supplies prices and purchase ids; slots 2 to 5 below
        /// follow the same pattern with positions 1 to 4.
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
        /// Remaining purchases per slot, limitNum minus buyedAmount, recomputed by SetItemButtons
        /// and read by UpdateVoucherView; it stays 0 for a slot without a live gift entry.
        /// </summary>
        private int m_Instock1 = 0;
        private int m_Instock2 = 0;
        private int m_Instock3 = 0;
        private int m_Instock4 = 0;
        private int m_Instock5 = 0;

        /// <summary>
        /// Live gift entries by position; position i feeds slot i+1.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Sell ids used in place of a live entry: position i supplies slot i+1's config and shop
        /// entry when that slot has no live gift.
        /// </summary>
        private List<int> m_ShowGiftInfos = new List<int>();

        /// <summary>
        /// Gift entry whose disappear time drives the countdown in SetEndTime; UpdateData leaves it
        /// on the highest-numbered slot that has a live entry.
        /// </summary>
        private DGiftInfo m_CurDGiftInfo = null;

        /// <summary>
        /// Open parameter copied from the window Data in OnData; it keeps its default value when
        /// Data is null.
        /// </summary>
        Window_BattlePassTwoOverExpGiftScript.Param mParam;
        #endregion

        /// <summary>
        /// Value type the caller passes as window Data; OnData unboxes it, so Data must be exactly
        /// this type.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }

        #region Overridable Methods

        //its base logic run before oninit imideatly.
        //note pls run base's methods as soon as entering methods.


        protected override void OnInit()
        {
            base.OnInit();
            // The open/close effect is assigned before Init locates the child widgets.
            this.Effect = new ScaleBackEffect();
            this.Init();
        }

        protected override void OnData()
        {
            base.OnData();

            // Unboxing to Param throws InvalidCastException if Data holds any other type; a null
            // Data skips the copy.
            if (base.Data != null)
            {
                this.mParam = (Window_BattlePassTwoOverExpGiftScript.Param)base.Data;
            }

            // Fills the slot fields that UpdateView, called from OnOpen, reads.
            this.OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on every open and removed on every close, so the handlers are
            // always paired; they are attached before the first draw.
            this.AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Listeners come off before the queue check and Dispose, so no notification or click
            // reaches a window that is being torn down.
            RemoveListener();

            // Passes this window's Id so the queue manager can carry on with whatever it holds
            // after this window closes.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(base.Id);

            base.Dispose();
        }

        private void Init()
        {
            // Every lookup is a path relative to the window root; renaming or moving a node in the
            // window hierarchy makes the matching field null and breaks the handlers that use it.
            GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close");
            Text_Time = base.FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Rect_Model = base.FindChildComponent<RectTransform>("Model");
            Text_Name1 = base.FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Desc = base.FindChildComponent<TextMeshProUGUI>("Text_Desc");
            // FindChild returns the GameObject itself, because the template is only toggled and
            // cloned, never read as a component.
            Rect_Item = this.FindChild("Items/Item");

            Rect_OneContent = this.FindChild("Items/Item1/Scroll View/Viewport/Content");
            Text_OneStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            GameButton_OneButton = base.FindChildComponent<GameButton>("Items/Item1/GameButton");
            Text_OneButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            Image_OneBlock = base.FindChildComponent<Image>("Items/Item1/ModalBlocker");
            //one voucher pay
            GameButton_VoucherBuy1 = base.FindChildComponent<GameButton>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice1 = base.FindChildComponent<TextMeshProUGUI>("Items/Item1/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher1 = FindChildComponent<UILayoutResize>("Items/Item1/VoucherPayItem");

            Rect_TwoContent = this.FindChild("Items/Item2/Scroll View/Viewport/Content");
            Text_TwoStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            GameButton_TwoButton = base.FindChildComponent<GameButton>("Items/Item2/GameButton");
            Text_TwoButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            Image_TwoBlock = base.FindChildComponent<Image>("Items/Item2/ModalBlocker");
            GameButton_VoucherBuy2 = base.FindChildComponent<GameButton>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice2 = base.FindChildComponent<TextMeshProUGUI>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher2 = FindChildComponent<UILayoutResize>("Items/Item2/VoucherPayItem");

            Rect_ThreeContent = this.FindChild("Items/Item3/Scroll View/Viewport/Content");
            Text_ThreeStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            GameButton_ThreeButton = base.FindChildComponent<GameButton>("Items/Item3/GameButton");
            Text_ThreeButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");
            Image_ThreeBlock = base.FindChildComponent<Image>("Items/Item3/ModalBlocker");
            GameButton_VoucherBuy3 = base.FindChildComponent<GameButton>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice3 = base.FindChildComponent<TextMeshProUGUI>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher3 = FindChildComponent<UILayoutResize>("Items/Item3/VoucherPayItem");

            Rect_FourContent = this.FindChild("Items/Item4/Scroll View/Viewport/Content");
            Text_FourStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/StockText");
            GameButton_FourButton = base.FindChildComponent<GameButton>("Items/Item4/GameButton");
            Text_FourButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/GameButton/Text");
            Image_FourBlock = base.FindChildComponent<Image>("Items/Item4/ModalBlocker");
            GameButton_VoucherBuy4 = base.FindChildComponent<GameButton>("Items/Item4/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice4 = base.FindChildComponent<TextMeshProUGUI>("Items/Item4/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher4 = FindChildComponent<UILayoutResize>("Items/Item4/VoucherPayItem");

            Rect_FiveContent = this.FindChild("Items/Item5/Scroll View/Viewport/Content");
            Text_FiveStock = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/StockText");
            GameButton_FiveButton = base.FindChildComponent<GameButton>("Items/Item5/GameButton");
            Text_FiveButton = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/GameButton/Text");
            Image_FiveBlock = base.FindChildComponent<Image>("Items/Item5/ModalBlocker");
            GameButton_VoucherBuy5 = base.FindChildComponent<GameButton>("Items/Item5/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice5 = base.FindChildComponent<TextMeshProUGUI>("Items/Item5/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher5 = FindChildComponent<UILayoutResize>("Items/Item5/VoucherPayItem");

        }

        /// <summary>
        /// Subscribes to the per-frame timer, eleven click handlers (close, five price buttons,
        /// five voucher buttons) and the gift-update notification.
        /// </summary>
        private void AddListener()
        {
            // The timer holds a delegate to this window until RemoveListener takes it off, so the
            // two calls must stay matched.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(this.OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(this.OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(this.OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(this.OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.AddListener(this.OnFourButtonClick);
            GameButton_FiveButton.onEnableClick.AddListener(this.OnFiveButtonClick);

            GameButton_VoucherBuy1.onEnableClick.AddListener(this.OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.AddListener(this.OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.AddListener(this.OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.AddListener(this.OnClickVoucherPay4);
            GameButton_VoucherBuy5.onEnableClick.AddListener(this.OnClickVoucherPay5);

            // Each gift-update notification triggers a full UpdateData and UpdateView pass through
            // OnUpdateGift.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        /// <summary>
        /// Mirrors AddListener one to one; any handler added there must be removed here with the
        /// same method group.
        /// </summary>
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(this.OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(this.OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(this.OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(this.OnThreeButtonClick);
            GameButton_FourButton.onEnableClick.RemoveListener(this.OnFourButtonClick);
            GameButton_FiveButton.onEnableClick.RemoveListener(this.OnFiveButtonClick);

            GameButton_VoucherBuy1.onEnableClick.RemoveListener(this.OnClickVoucherPay1);
            GameButton_VoucherBuy2.onEnableClick.RemoveListener(this.OnClickVoucherPay2);
            GameButton_VoucherBuy3.onEnableClick.RemoveListener(this.OnClickVoucherPay3);
            GameButton_VoucherBuy4.onEnableClick.RemoveListener(this.OnClickVoucherPay4);
            GameButton_VoucherBuy5.onEnableClick.RemoveListener(this.OnClickVoucherPay5);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        private void OpenData()
        {
          
            UpdateData();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private void UpdateData()
        {
            // Both lists come from the same gift group id: the first gives live entries by
            // position, the second gives fallback sell ids by position.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(1504);
            m_ShowGiftInfos = Singleton<GiftModel>.Instance.GetShowGiftList(1504);

            // Clears the live entries so a shorter list after a refresh does not leave stale
            // entries in the higher slots.
            m_DGiftInfo1 = null;
            m_DGiftInfo2 = null;
            m_DGiftInfo3 = null;
            m_DGiftInfo4 = null;
            m_DGiftInfo5 = null;
            // Only positions 0 to 4 map to slots; later positions are ignored and null entries
            // leave their slot empty. For example, [A, null, C] gives slot 1 = A, slot 2 = null,
            // slot 3 = C, and slots 4 and 5 null.
            for (int i = 0; i < m_DGiftInfos.Count; i++)
            {
                if(m_DGiftInfos[i] != null)
                {
                    if(i == 0)
                    {
                        m_DGiftInfo1 = m_DGiftInfos[i];
                    }
                    else if (i == 1)
                    {
                        m_DGiftInfo2 = m_DGiftInfos[i];
                    }
                    else if (i == 2)
                    {
                        m_DGiftInfo3 = m_DGiftInfos[i];
                    }
                    else if (i == 3)
                    {
                        m_DGiftInfo4 = m_DGiftInfos[i];
                    }
                    else if (i == 4)
                    {
                        m_DGiftInfo5 = m_DGiftInfos[i];
                    }
                }
            }

            // Each slot first uses its live entry's sn for the config and shop entry and makes
            // that entry current; otherwise it takes the show list at the same index if the list
            // is long enough. For example, with no live slot 2 and a show list of [10, 20], slot 2
            // uses sell id 20. If neither case applies, the slot's config and shop fields keep
            // what they held before.
            if(m_DGiftInfo1 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo1;
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            else if(m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 0)
            {
                m_ConfSell1 = ConfSell.Get(m_ShowGiftInfos[0]);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[0]);
            }
            // Each later slot with a live entry overwrites m_CurDGiftInfo, so the last assignment
            // wins.
            if (m_DGiftInfo2 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo2;
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            else if(m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 1)
            {
                m_ConfSell2 = ConfSell.Get(m_ShowGiftInfos[1]);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[1]);
            }
            if (m_DGiftInfo3 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo3;
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else if(m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 2)
            {
                m_ConfSell3 = ConfSell.Get(m_ShowGiftInfos[2]);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[2]);
            }
            if (m_DGiftInfo4 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo4;
                m_ConfSell4 = ConfSell.Get(m_DGiftInfo4.sn);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo4.sn);
            }
            else if((m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 3))
            {
                m_ConfSell4 = ConfSell.Get(m_ShowGiftInfos[3]);
                m_ShopGemsItem4 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[3]);
            }
            if (m_DGiftInfo5 != null)
            {
                m_CurDGiftInfo = m_DGiftInfo5;
                m_ConfSell5 = ConfSell.Get(m_DGiftInfo5.sn);
                m_ShopGemsItem5 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo5.sn);
            }
            else if(m_ShowGiftInfos != null && m_ShowGiftInfos.Count > 4)
            {
                m_ConfSell5 = ConfSell.Get(m_ShowGiftInfos[4]);
                m_ShopGemsItem5 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ShowGiftInfos[4]);
                
            }
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        private void UpdateView()
        {

            // Title, description, title outline and character model are taken from slot 1 alone;
            // without a slot 1 config they keep their earlier contents.
            if(m_ConfSell1 != null)
            {
                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                Text_Desc.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_11");
                // The outline colour is parsed from an HTML hex string on every refresh.
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml("#73277e");
                SetModel(m_ConfSell1);
            }
           
            // Order matters: SetItemButtons writes m_Instock1 to m_Instock5, and UpdateVoucherView
            // reads them, so swapping the calls would enable voucher buttons from the previous
            // refresh's stock.
            SetAwardItems();
            SetItemButtons();
            UpdateVoucherView();
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, every slot shows its regular price button and hides the
            // voucher button, whatever its data.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy1.gameObject.SetActive(false);
                GameButton_OneButton.gameObject.SetActive(true);
                GameButton_VoucherBuy2.gameObject.SetActive(false);
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_VoucherBuy3.gameObject.SetActive(false);
                GameButton_ThreeButton.gameObject.SetActive(true);
                GameButton_VoucherBuy4.gameObject.SetActive(false);
                GameButton_FourButton.gameObject.SetActive(true);
                GameButton_VoucherBuy5.gameObject.SetActive(false);
                GameButton_FiveButton.gameObject.SetActive(true);
            }
            else
            {
                // With the switch on, the voucher button replaces the price button only when the
                // slot has a shop entry and IsUseVoucherPay accepts its voucher price. With stock
                // 0 it is disabled and shows the sold-out text in place of the price; for example,
                // m_Instock1 = 2 shows voucherPrice, enabled.
                if(m_ShopGemsItem1 != null)
                {
                    if(PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                    {
                        GameButton_OneButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy1.gameObject.SetActive(true);
                        GameButton_VoucherBuy1.SetButtonEnable(m_Instock1 > 0);
                        Text_VoucherPrice1.text = m_Instock1 > 0 ? m_ShopGemsItem1.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // Rebuilt after the text is set so the voucher item is sized for the new
                        // price or sold-out string.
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
                    // A slot with no shop entry falls back to the regular button.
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

                if (m_ShopGemsItem4 != null)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem4.voucherPrice))
                    {
                        GameButton_FourButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy4.gameObject.SetActive(true);
                        GameButton_VoucherBuy4.SetButtonEnable(m_Instock4 > 0);
                        Text_VoucherPrice4.text = m_Instock4 > 0 ? m_ShopGemsItem4.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher4.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_FourButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy4.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_FourButton.gameObject.SetActive(true);
                    GameButton_VoucherBuy4.gameObject.SetActive(false);
                }

                if (m_ShopGemsItem5 != null)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem5.voucherPrice))
                    {
                        GameButton_FiveButton.gameObject.SetActive(false);
                        GameButton_VoucherBuy5.gameObject.SetActive(true);
                        GameButton_VoucherBuy5.SetButtonEnable(m_Instock5 > 0);
                        Text_VoucherPrice5.text = m_Instock5 > 0 ? m_ShopGemsItem5.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        mUILayoutResize4Voucher5.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_FiveButton.gameObject.SetActive(true);
                        GameButton_VoucherBuy5.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_FiveButton.gameObject.SetActive(true);
                    GameButton_VoucherBuy5.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Subscribed to RunTimer.OnUpdate in AddListener and removed in RemoveListener, so it is
        /// called only while the window is open; its body has no statements.
        /// </summary>
        private void OnUpdate()
        {
        }

        /// <summary>
        /// Removes any earlier model first, so repeated refreshes do not stack characters. It then
        /// loads the hero model named by the sell config asynchronously; with no matching hero
        /// config, Rect_Model is left empty.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            UnityUtil.DestoryAllChild(Rect_Model);
            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (LoadAssetItem assetItem) => {

                    // The load callback does nothing when the asset or its object is missing.
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        //model
                        GameObject model = GameObject.Instantiate<UnityEngine.Object>(assetItem.Obj, Rect_Model, false) as GameObject;
                        // Scale X and Y come from the sell config with Z fixed at 1, and the
                        // position comes from the config with Z at 0; because the prefab was
                        // instantiated with worldPositionStays false, both values are local to
                        // Rect_Model.
                        model.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1f);
                        model.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0f);
                    }
                });
            }
        }

        private void SetAwardItems()
        {
            // Hides the template so it never shows as a reward cell of its own.
            Rect_Item.SetActive(false);
            // Slots 1 to 3 are hidden before they are rebuilt; the overload reactivates every
            // content it fills, including slots 4 and 5.
            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);
            Rect_ThreeContent.SetActive(false);
            // A slot without a config is filled with sell id 0; what it shows then depends on
            // GetGiftDrop(0). All slots use the same 0.75 cell scale.
            var sellId = m_ConfSell1 != null ? m_ConfSell1.sn : 0;
            SetAwardItems(Rect_OneContent, sellId, 0.75f);
            sellId = m_ConfSell2 != null ? m_ConfSell2.sn : 0;
            SetAwardItems(Rect_TwoContent, sellId, 0.75f);
            sellId = m_ConfSell3 != null ? m_ConfSell3.sn : 0;
            SetAwardItems(Rect_ThreeContent, sellId, 0.75f);
            sellId = m_ConfSell4 != null ? m_ConfSell4.sn : 0;
            SetAwardItems(Rect_FourContent, sellId, 0.75f);
            sellId = m_ConfSell5 != null ? m_ConfSell5.sn : 0;
            SetAwardItems(Rect_FiveContent, sellId, 0.75f);
        }

        /// <summary>
        /// Clears the content and looks up the drop for the sell id. It adds one cell for each
        /// positive currency (diamond, food, iron, farmer, exp, in that order), then one cell per
        /// bonus entry in list order. For example, diamond 100, food 0, exp 50 and one bonus give
        /// three cells: diamond, exp, bonus. With no drop the content is shown empty.
        /// </summary>
        private void SetAwardItems(GameObject content, int sellId, float scale)
        {
            UnityUtil.ClearChildren(content.transform);
            DDropInfo ddropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if(ddropInfo != null)
            {
                if(ddropInfo.diamond > 0)
                {
                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, ddropInfo.diamond, scale);
                }
                if (ddropInfo.food > 0)
                {
                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, ddropInfo.food, scale);
                }
                if (ddropInfo.iron > 0)
                {
                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, ddropInfo.iron, scale);
                }
                if (ddropInfo.farmer > 0)
                {
                    // The farmer amount is shown as the RECRUIT resource type.
                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, ddropInfo.farmer, scale);
                }
                if (ddropInfo.exp > 0)
                {
                    CreateAwardItem(content, (int)ItemType.ItemType_CURRENCY, (int)ResourceType.EXP, ddropInfo.exp, scale);
                }
                // Bonus entries are added without the positive-amount check the currencies get.
                for (int i = 0; i < ddropInfo.bonus.Count; i++)
                {
                    var bonus = ddropInfo.bonus[i];
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, scale);
                }
            }
            content.SetActive(true);
        }

        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Clones the template under content; if the template lacks AwardItemScript1,
            // GetComponent returns null and the next call throws.
            GameObject obj = UGUIHelper.AddChild(content, Rect_Item);
            obj.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        /// <summary>
        /// Hides every stock label and zeroes every count first, so slots without a config end up
        /// with stock 0 and a hidden label, and their buttons and texts stay as they were.
        /// </summary>
        private void SetItemButtons()
        {
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            Text_FourStock.gameObject.SetActive(false);
            Text_FiveStock.gameObject.SetActive(false);
            m_Instock1 = 0;
            m_Instock2 = 0;
            m_Instock3 = 0;
            m_Instock4 = 0;
            m_Instock5 = 0;
            float angleExp = HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.SpillExp;
            if (m_ConfSell1 != null)
            {


                if (m_DGiftInfo1 != null)
                {
                    Image_OneBlock.gameObject.SetActive(false);
                    // For example, limitNum 3 and buyedAmount 1 give 2, which enables the button
                    // and shows a green count with the price. buyedAmount 3 gives 0, which
                    // disables the button, hides the label and shows sold out. A negative result
                    // follows the sold-out path too, since every check is > 0.
                    m_Instock1 = m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                    GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);
                    Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                    // A TextMeshPro colour tag is put in front of the count only when stock is
                    // positive, and the pair is passed as the argument of the localized stock
                    // string.
                    var colorHeader1 = m_Instock1 > 0 ? "<#ADFF31>" : "";
                    Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorHeader1, m_Instock1));
                    if (m_Instock1 > 0)
                    {
                        // Without a shop entry the button keeps its previous text even though it
                        // is enabled.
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
                else
                {
                    // A config with no live gift entry is shown as blocked and sold out, with its
                    // label text set to 0 but hidden.
                    Image_OneBlock.gameObject.SetActive(true);
                    GameButton_OneButton.SetButtonEnable(false);
                    Text_OneStock.gameObject.SetActive(false);
                    Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    Text_OneButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell2 != null)
            {
                if (m_DGiftInfo2 != null)
                {
                    Image_TwoBlock.gameObject.SetActive(false);
                    m_Instock2 = m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                    GameButton_TwoButton.SetButtonEnable(m_Instock2 > 0);
                    Text_TwoStock.gameObject.SetActive(m_Instock2 > 0);
                    var colorHeader2 = m_Instock2 > 0 ? "<#ADFF31>" : "";
                    Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorHeader2, m_Instock2));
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
                else
                {
                    Image_TwoBlock.gameObject.SetActive(true);
                    GameButton_TwoButton.SetButtonEnable(false);
                    Text_TwoStock.gameObject.SetActive(false);
                    Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell3 != null)
            {
                if (m_DGiftInfo3 != null)
                {
                    Image_ThreeBlock.gameObject.SetActive(false);
                    m_Instock3 = m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                    GameButton_ThreeButton.SetButtonEnable(m_Instock3 > 0);
                    Text_ThreeStock.gameObject.SetActive(m_Instock3 > 0);
                    var colorHeader3 = m_Instock3 > 0 ? "<#ADFF31>" : "";
                    Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorHeader3, m_Instock3));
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
                else
                {
                    Image_ThreeBlock.gameObject.SetActive(true);
                    GameButton_ThreeButton.SetButtonEnable(false);
                    Text_ThreeStock.gameObject.SetActive(false);
                    Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if (m_ConfSell4 != null)
            {
                if (m_DGiftInfo4 != null)
                {
                    Image_FourBlock.gameObject.SetActive(false);
                    m_Instock4 = m_ConfSell4.limitNum - m_DGiftInfo4.buyedAmount;
                    GameButton_FourButton.SetButtonEnable(m_Instock4 > 0);
                    Text_FourStock.gameObject.SetActive(m_Instock4 > 0);
                    var colorHeader4 = m_Instock4 > 0 ? "<#ADFF31>" : "";
                    Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorHeader4, m_Instock4));
                    if (m_Instock4 > 0)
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
                    Text_FourStock.gameObject.SetActive(false);
                    Text_FourStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    Text_FourButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }

            if(m_ConfSell5 != null)
            {
                if (m_DGiftInfo5 != null)
                {
                    Image_FiveBlock.gameObject.SetActive(false);
                    m_Instock5 = m_ConfSell5.limitNum - m_DGiftInfo5.buyedAmount;
                    GameButton_FiveButton.SetButtonEnable(m_Instock5 > 0);
                    Text_FiveStock.gameObject.SetActive(m_Instock5 > 0);
                    var colorHeader5 = m_Instock5 > 0 ? "<#ADFF31>" : "";
                    Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", string.Format("{0}{1}", colorHeader5, m_Instock5));
                    if (m_Instock5 > 0)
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
                    Text_FiveStock.gameObject.SetActive(false);
                    Text_FiveStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", 0);
                    Text_FiveButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
        }

        private void SetEndTime()
        {
            if (m_CurDGiftInfo != null)
            {
                // The disappear time is divided by 1000 to match the player timestamp. For
                // example, 5,000,000 against a current 4,400 leaves 600 to show. Exactly 0 is
                // still shown, and only a negative value hides the window.
                int remainingTime = (int)(m_CurDGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (remainingTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(remainingTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // With no current gift entry there is nothing to count down, so the window hides.
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // Reports slot 1's sell id with this flag pattern before hiding; BuyCollection reports
            // the same event with a different flag position set.
            if(m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            }

            // Hides by window type and not by instance.
            WindowManager.HideWindow(HotWindowType.Window_BattlePassTwoOverExpGiftScript);
        }

        #endregion

        #region 事件处理
        private void OnCloseClick()
        {
            // Closing goes through HideWindow, so the slot 1 report is sent on every manual close.
            HideWindow();
        }

        private void OnOneButtonClick()
        {
            // Each slot button passes its own slot's shop entry and config; slots 2 to 5 below do
            // the same.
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

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            // Only shop entries whose sellType is SELL_TYPE_ROLLED go on to a purchase; a null
            // entry or any other type makes the click do nothing.
            if (shopGemsItem != null && shopGemsItem.sellType == (int)SellType.SELL_TYPE_ROLLED)
            {
                // Runs only in the Windows or macOS editor: it sends a GM command carrying the
                // entry's sn ahead of the normal order request, and device builds skip it.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd req = new HotMsg.CSGmCmd();
                    req.operateType = 25;
                    req.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(req, false);
                }
                // Asks the shop network layer for a recharge order, then records the buy, and
                // records the show event only when the slot has a config.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if(confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnClickVoucherPay1()
        {
            // Each voucher button passes only its slot's shop entry; the config is not needed for
            // the voucher flow.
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
        /// Opens the voucher payment window with this window's Id as its back target and no
        /// not-enough tip; a null shop entry opens nothing.
        /// </summary>
        private void OnClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = this.Id
                });
            }
        }
        /// <summary>
        /// UpdateData must run before UpdateView, since the view reads the slot fields it
        /// refreshes; each pass also reloads the slot 1 model and rebuilds every reward list.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }
        #endregion
    }
}
#endregion
