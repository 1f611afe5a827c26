/*
 * Shows one MOP_ITEM_GIFT purchase offer with its countdown, stock, price and reward list. OnData
 * runs OpenData, which fetches the gift record, its sell config and its recharge item into fields.
 * OnOpen hooks the buttons, the frame timer and the gift-update broadcast, then draws through
 * UpdateView. Every tenth frame the countdown is refreshed, and the window hides itself once the
 * gift's disappear time has passed. The confirm button places a recharge order, and the voucher
 * button hands the same recharge item to the voucher pay window. OnClose unhooks everything before
 * disposing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using LitJson;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// 猫新手礼包[2508]
    /// </summary>
    public class Window_MopItemGiftScript : UIWindow
    {
        #region 脚本工具生成的代码
        /// <summary>
        /// Init fills these by child path, so each path string must match the prefab hierarchy.
        /// OnOpen and UpdateView use them without null checks, so Init has to run first.
        /// </summary>
        private GameButton GameButton_Close;
        private Image Image_Bg;
        private TextMeshProUGUI Text_Time;
        private Image Image_Frame;
        private Image Image_Icon;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_HotValue;
        private TextMeshProUGUI Text_Stock;
        private GameObject Rect_Item;
        private GameObject Rect_Content;
        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        #endregion
        //加载购物礼包信息
        private ConfSell m_ConfSell;
        //查询购物活动礼包信息
        private DGiftInfo m_DGiftInfo;
        //充值商品信息
        private ShopGemsItem m_ShopGemsItem;
        //剩余购买数量
        private int m_Instock;

        /// <summary>
        /// OnInit sets the scale-back effect and binds the widgets. InitData is called here as
        /// well.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            Init();
            InitData();
        }

        /// <summary>
        /// Data is reloaded every time the window receives data. UpdateView runs later, in OnOpen.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        /// <summary>
        /// These listeners pair one-to-one with the removals in OnClose. That keeps them from
        /// stacking up when the window is opened again.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        /// <summary>
        /// Listeners are removed first. Next, the message queue is checked with this window's Id.
        /// Dispose runs last.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// 1.初始化
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Image_Bg = FindChildComponent<Image>("Image1");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Image_Frame = FindChildComponent<Image>("Image6");
            Image_Icon = FindChildComponent<Image>("Diamond");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            Rect_Item = FindChild("Rect_Reward/Scroll View/Item");
            Rect_Content = FindChild("Rect_Reward/Scroll View/Viewport/Content");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        /// <summary>
        /// 2.加载数据
        /// </summary>
        private void InitData()
        {

        }

        /// <summary>
        /// 3.监听
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            // A gift-changed broadcast routes to OnUpdateGift while the window is open.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        /// <summary>
        /// 4.移除监听
        /// </summary>
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        /// <summary>
        /// 5.打开界面设置数据
        /// </summary>
        private void OpenData()
        {
            // When no gift is found, m_ConfSell and m_ShopGemsItem keep whatever they already
            // held. They are only overwritten when a gift exists.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.MOP_ITEM_GIFT);
            if (m_DGiftInfo != null)
            {
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                // The recharge item is looked up with the config's sn. Its uiPrice and
                // voucherPrice drive the buttons.
                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
            UpdateData();
        }

        #region 界面数据更新

        private void UpdateData()
        {
        }

        /// <summary>
        /// Nothing is drawn while m_ConfSell is null. In that case the widgets keep their prefab or
        /// previous contents.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell != null)
            {
                Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.nameBgImageColor);
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(
                    IconType.buy_collection, m_ConfSell.bgImageFrame);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(
                    IconType.small_shop_diamond_pack, m_ConfSell.itemImage[0]);
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right colours.
                // The top edge therefore uses nameColor1 and the bottom edge uses nameColor2.
                Text_Title.colorGradient = new VertexGradient(
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2)
                );
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
                // The localized discountDesc is used as a format string, with discount filling its
                // first placeholder.
                Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
                if (m_DGiftInfo != null)
                {
                    // Remaining stock is limitNum minus buyedAmount, so a limit of 3 with 1 bought
                    // gives 2. If m_DGiftInfo is null, m_Instock keeps its previous value, which
                    // starts at 0.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }
                // 启用礼券支付购买商品模式
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }

        #region 礼券支付购买商品

        /// <summary>
        /// There are three outcomes. With the switch off, only confirm is shown. With it on and
        /// IsUseVoucherPay true for the item's voucherPrice, only the voucher button is shown. In
        /// every other case confirm is shown. Each visible button is enabled only while m_Instock
        /// is above 0.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
            else
            {
                if (m_ShopGemsItem != null)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                    {
                        GameButton_Confirm.gameObject.SetActive(false);
                        GameButton_VoucherBuy.gameObject.SetActive(true);
                        GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                        // A stock of 0 or below replaces the voucher price with the sold-out text.
                        Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // The layout is rebuilt after the price text changes so the container fits
                        // the new text width.
                        mUILayoutResize4Voucher.ForceRebuildLayout();
                        // Returning here skips the confirm-button fallback below.
                        return;
                    }
                }
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
        }

        #endregion

        private void OnUpdate()
        {
            // The countdown refreshes on frames whose count is a multiple of 10, not every frame.
            if (Time.frameCount % 10 != 0) { return; }
            SetEndTime();
        }

        //设置额外奖励物品
        private void SetAwardItems()
        {
            // The template item stays hidden. Content is hidden while it is rebuilt and shown
            // again at the end, even when there is no drop info.
            Rect_Item.SetActive(false);
            Rect_Content.SetActive(false);
            // Old children are cleared first so that each redraw does not add a second set of
            // items.
            UnityUtil.ClearChildren(Rect_Content.transform);
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)
            {
                float scale = 1.4f;
                // Items are created in a fixed order: diamond, food, iron, farmer, exp, then each
                // bonus entry. Zero amounts are skipped for the five currencies. All items use
                // scale 1.4.
                if (dDropInfo.diamond > 0) { CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.DIAMOND, dDropInfo.diamond, scale); } //钻石
                if (dDropInfo.food > 0) { CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.FOOD, dDropInfo.food, scale); } //谷子
                if (dDropInfo.iron > 0) { CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.IRON, dDropInfo.iron, scale); }//钢铁
                if (dDropInfo.farmer > 0) { CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.RECRUIT, dDropInfo.farmer, scale); }//人口
                if (dDropInfo.exp > 0) { CreateAwardItem((int)ItemType.ItemType_CURRENCY, (int)ResourceType.EXP, dDropInfo.exp, scale); } //经验
                for (int index = 0, iMax = dDropInfo.bonus.Count; index < iMax; index++)
                {
                    DBonus dBonus = dDropInfo.bonus[index];
                    CreateAwardItem(dBonus.type, dBonus.amountType, dBonus.amount, scale);
                }
            }
            Rect_Content.SetActive(true);
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Each item is a copy of the Rect_Item template placed under Rect_Content.
            GameObject gameObject = UGUIHelper.AddChild(Rect_Content, Rect_Item);
            AwardItemScript1 awardItemScript = gameObject.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale, (int)ItemFromWhereType.Other);
        }

        //刷新礼包时间
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is in milliseconds and is divided by 1000 to compare with the
                // current timestamp in seconds. For example, 125000 ms against a timestamp of 100
                // leaves 25 seconds.
                int diffTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // A remaining time of exactly 0 is still shown. Only a negative value, or a
                // missing gift, falls through to HideWindow.
                if (diffTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(diffTime);
                    return;
                }
            }
            HideWindow();
        }

        //界面隐藏
        private void HideWindow()
        {
            // The show-collection report is sent before the window hides, and only when a config
            // is loaded.
            if (m_ConfSell != null)
            {
                //猫礼包的数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }
            WindowManager.HideWindow(WindowID.WindowID_MopItemGift);
        }

        private void OnCloseClick()
        {
            LogUtil.LogFormat("#jdoe# OnCloseClick");
            HideWindow();
        }

        private void OnConfirmClick()
        {
            LogUtil.LogFormat("#jdoe# OnConfirmClick");
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// Nothing happens without a recharge item. In the Windows and macOS editors, a GM command
        /// adding a recharge order for the item's sn is sent before the normal recharge order
        /// request.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    // GM工具
                    var csGmCmd = new HotMsg.CSGmCmd() { operateType = (int)GMOperateType.ADD_PLAYER_RECHARGE_ORDER };
                    csGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csGmCmd);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                //Firebase充值数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                // The sell config is reported separately after the buy collection, with a
                // different argument list from the one sent on hide.
                if (confSell != null)
                {
                    //猫礼包的数据收集
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // The voucher window gets the recharge item and this window's Id as the window to
                // return to. No not-enough tip is set.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem,
                    // 需要在界面关闭前做的一些事
                    NotEnoughTip = null,
                    // 返回界面
                    BackWindowType = Id,
                });
            }
        }

        /// <summary>
        /// A gift-changed broadcast reloads the gift through OpenData before redrawing.
        /// </summary>
        private void OnUpdateGift()
        {
            OpenData();
            UpdateView();
        }

        #endregion
    }
}
