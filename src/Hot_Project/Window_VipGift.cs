/*
 * Shows a VIP gift popup for the gift id passed in as window data, and lets the player buy it with
 * real money or with vouchers. OnData finds the gift record, its sell configuration and the shop
 * item. UpdateView fills the texts, chooses between the voucher and real-money buttons, builds
 * reward items from a hidden template, initialises a decorative loop list once and rebinds the
 * buttons. The frame timer refreshes the countdown every tenth frame and slides the loop list's
 * content left every second frame. The gift-update push calls UpdateView directly, and closing
 * removes the subscriptions, checks the message queue and disposes.
 */
using System.Collections.Generic;
using msg;
using TMPro;
using SuperScrollView;
using UnityEngine;

namespace Hot_Project
{
    public class Window_VipGift : UIWindow
    {
        /// <summary>
        /// Passed as the window's Data; only giftId is read, in OnData.
        /// </summary>
        public class Param
        {
            public int giftId;
        }

        #region 成员变量

        private TextMeshProUGUI txt_time;
        private TextMeshProUGUI txt_discount;
        private TextMeshProUGUI txt_stock;
        private TextMeshProUGUI txt_title;
        private GameButton btn_close;
        private TextMeshProUGUI txt_rewardListTitle;
        private Transform tran_rewardList;
        private RectTransform rect_rewardList;
        /// <summary>
        /// Template child that is hidden and cloned once per reward shown.
        /// </summary>
        private AwardItemScript1 awardItemPrefab;
        private LoopListView2 _loopListView2;
        private GameButton btn_confirm;
        private TextMeshProUGUI txt_confirm;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private ConfSell _confSell;
        private DGiftInfo _giftInfo;
        private ShopGemsItem _shopItem;


        /// <summary>
        /// Set by FillText and read by UpdateVoucherView; while it is 0 every buy button is
        /// disabled.
        /// </summary>
        int m_Instock = 0;
        private int currentIndex;
        private float moveSpeed;
        #endregion

        #region prefab生命周期

        protected override void OnInit()
        {
            txt_time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            txt_discount = FindChildComponent<TextMeshProUGUI>("Hot/Text");
            txt_stock = FindChildComponent<TextMeshProUGUI>("StockText");
            txt_title = FindChildComponent<TextMeshProUGUI>("Title");
            btn_close = FindChildComponent<GameButton>("GameButton_Close");
            txt_rewardListTitle = FindChildComponent<TextMeshProUGUI>("");
            tran_rewardList = FindChildComponent<Transform>("Rect_Reward/Scroll View/Viewport/Content");
            awardItemPrefab = FindChildComponent<AwardItemScript1>("Rect_Reward/Scroll View/Item");
            _loopListView2 = FindChildComponent<LoopListView2>("Rect_VipPass/Scroll View");
            // Content rect of the loop list, which MoveLoopListToNext shifts left.
            rect_rewardList = FindChildComponent<RectTransform>("Viewport/Content", _loopListView2.gameObject);
            btn_confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            // The price label is looked up under the confirm button's own object.
            txt_confirm = FindChildComponent<TextMeshProUGUI>("Text", btn_confirm.gameObject);

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnData()
        {
            // If Data is not a Param, _giftInfo keeps its previous value.
            if (Data is Param param)
                _giftInfo = Singleton<GiftModel>.Instance.GetGift(param.giftId);
            if (_giftInfo != null)
            {
                _confSell = ConfSell.Get(_giftInfo.sn);
                // The shop item is keyed by the configuration's sn, not the gift's.
                _shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(_confSell.sn);
            }

        }

        protected override void OnOpen()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            // The push handler only redraws; it does not repeat the lookups done in OnData.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            UpdateView();
        }

        private void UpdateView()
        {
            // FillText must come first because it sets m_Instock, which the buttons in
            // UpdateVoucherView depend on.
            FillText();
            UpdateVoucherView();
            FillReward();
            // Returns early after the first call, so repeated redraws do not rebuild the list.
            FillLoopList();
            // BindEvent removes its handlers before adding them, so each redraw leaves one handler
            // per button.
            BindEvent();
        }

        private void UpdateVoucherView()
        {
            // 优惠券开关
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                // With the voucher feature switched off, only the real-money button shows, enabled
                // only while stock remains.
                GameButton_VoucherBuy.gameObject.SetActive(false);
                btn_confirm.gameObject.SetActive(true);
                btn_confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (_shopItem != null)
            {
                // 优惠券货币足够支付
                if (PlayerModel.Instance.IsUseVoucherPay(_shopItem.voucherPrice))
                {
                    // The player holds enough voucher currency, so the voucher button replaces the
                    // real-money button.
                    btn_confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);

                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // When sold out, the price text becomes the sold-out label.
                    Text_VoucherPrice.text = (m_Instock > 0) ? _shopItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                    // The label width may have changed, so the voucher layout is rebuilt at once.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    btn_confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    btn_confirm.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                // Without a shop item the real-money button still shows, and stock alone decides
                // whether it is enabled.
                btn_confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                btn_confirm.SetButtonEnable(m_Instock > 0);
            }
        }

        protected override void OnClose()
        {
            // Each subscription from OnOpen and BindEvent is undone here before the queue check
            // and Dispose.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            UnBindEvent();
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", UpdateView);

            // 判断是否有新弹窗 播放功能动画
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            Dispose();
        }

        #endregion

        #region 事件绑定

        private void BindEvent()
        {
            // Removes existing handlers first, so repeated UpdateView calls cannot add duplicates.
            UnBindEvent();
            btn_close.onEnableClick.AddListener(OnCloseClick);
            btn_confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        private void UnBindEvent()
        {
            btn_close.onEnableClick.RemoveListener(OnCloseClick);
            btn_confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
        }

        #endregion

        #region 交互

        private void OnConfirmClick()
        {
            if (_shopItem != null)
            {
                // In the Unity editor a GM command of type 25 with the item sn is also sent; the
                // recharge order below is requested on every platform.
                if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd gmCmd = new HotMsg.CSGmCmd
                    {
                        operateType = 25
                    };
                    gmCmd.@params.Add(_shopItem.sn.ToString());
                    HotNet.Send(gmCmd, false);
                }

                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(_shopItem.sn);

                // Reports entry into payment with the shop item's product id before the purchase
                // and show events.
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, _shopItem.productId, "");

                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(_shopItem.sn);

                if (_confSell != null)
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(_confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        private void OnClickVoucherPay()
        {
            if (_shopItem != null)
            {
                // Passes this window's own Data along with its Id, so the voucher window has both
                // the return target and its parameters.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = _shopItem,
                    NotEnoughTip = null,
                    BackWindowType = Id,
                    WindowData = Data
                });
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }
        #endregion

        #region 填充数据

        private void FillLoopList()
        {
            // The list is initialised once per window instance; later redraws stop here.
            if (_loopListView2.isListViewInited)
            {
                return;
            }

            // A negative item count makes the SuperScrollView list unbounded, so indices can grow
            // without limit or go negative.
            _loopListView2.InitListView(-1, OnGetItemByIndex);

        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Cycles through five item prefabs named Image1 to Image5; index 7 gives Image3, and
            // index -3 gives Image4 through Mathf.Abs.
            var item = listView.NewListViewItem("Image" + (Mathf.Abs(index) % 5 + 1));
            if (item)
            {
                item.IsInitHandlerCalled = true;
            }
            return item;
        }

        void FillReward()
        {
            SetAwardItems();
        }

        private void SetAwardItems()
        {
            // The template and container are hidden, and old clones are removed, so each redraw
            // starts from an empty list.
            awardItemPrefab.gameObject.SetActive(false);
            tran_rewardList.gameObject.SetActive(false);

            UnityUtil.ClearChildren(tran_rewardList);

            // 奖励展示
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(_confSell.sn);

            if (dDropInfo != null)
            {
                float itemScale = 1.4f;

                // 钻石
                if (dDropInfo.diamond > 0)
                {
                    // Each resource gets an item of type 1 with its resource enum as id, and only
                    // when its amount is positive.
                    CreateAwardItem(1, (int)ResourceType.DIAMOND, dDropInfo.diamond, itemScale);
                }

                // 粮食
                if (dDropInfo.food > 0)
                {
                    CreateAwardItem(1, (int)ResourceType.FOOD, dDropInfo.food, itemScale);
                }

                // 钢铁
                if (dDropInfo.iron > 0)
                {
                    CreateAwardItem(1, (int)ResourceType.IRON, dDropInfo.iron, itemScale);
                }

                // 工人
                if (dDropInfo.farmer > 0)
                {
                    CreateAwardItem(1, (int)ResourceType.RECRUIT, dDropInfo.farmer, itemScale);
                }

                // 经验
                if (dDropInfo.exp > 0)
                {
                    CreateAwardItem(1, (int)ResourceType.EXP, dDropInfo.exp, itemScale);
                }

                // Bonus entries follow the resources in server order, with no limit on their
                // number.
                for (int i = 0; i < dDropInfo.bonus.Count; i++)
                {
                    var bonusData = dDropInfo.bonus[i];

                    CreateAwardItem(bonusData.type, bonusData.amountType, bonusData.amount, itemScale);
                }
            }

            // The container is shown even without drop info, in which case it is empty.
            tran_rewardList.gameObject.SetActive(true);
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            // Clones the hidden template under the reward container and fills it in place.
            var awardItem = UGUIHelper.AddChild(tran_rewardList.gameObject, awardItemPrefab.gameObject, true);
            var awardItemScript = awardItem.GetComponent<AwardItemScript1>();

            awardItemScript.SetItemData(type, itemId, itemNum, scale, 1, false, -1);
        }

        #region 文本

        private void FillText()
        {
            // Each text is filled only if its component was found, using Unity's object-exists
            // check.
            if ((bool)txt_title)
            {
                txt_title.text = LanguageManager.Instance.GetLanguageText("vip_gift_name");
            }
            if ((bool)txt_discount)
            {
                // The discount description is a format string that receives the discount value.
                txt_discount.text = string.Format(LanguageManager.Instance.GetLanguageText(_confSell.discountDesc), _confSell.discount);
            }
            if ((bool)txt_stock)
            {
                // _giftInfo is used here without a null check, so the gift must
                // exist when the view is filled.
                m_Instock = _confSell.limitNum - _giftInfo.buyedAmount;

                // For example, limitNum 5 and buyedAmount 5 give 0, which marks the gift sold out
                // in UpdateVoucherView.
                txt_stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            }
            // The price is set only when a shop item exists; otherwise the label keeps its
            // previous text.
            if ((bool)txt_confirm && _shopItem != null)
            {
                txt_confirm.text = _shopItem.uiPrice;
            }
        }
        #endregion

        private void OnUpdate()
        {
            // The countdown refreshes every tenth frame, about six times a second at 60 fps.
            if (Time.frameCount % 10 == 0)
            {
                SetEndTime();
            }
            // The list scrolls every second frame, so the scroll speed depends on frame rate.
            if (Time.frameCount % 2 == 0)
            {
                MoveLoopListToNext();
            }
        }

        private void MoveLoopListToNext()
        {
            // Each call moves the content 2 units left; at 60 fps that is about 60 units a second.
            var targetX = rect_rewardList.anchoredPosition.x;
            targetX -= 2;

            rect_rewardList.SetAnchorPositionX(targetX);
        }

        float x = 0;
        void UpdateLoopList()
        {
            x += 0.1f;
            _loopListView2.MovePanelToItemIndex(0, x);
        }

        // 倒计时更新
        private void SetEndTime()
        {
            // A missing gift record closes the window on the next countdown refresh.
            if (_giftInfo != null)
            {
                // 结束时间
                var time = (int)(_giftInfo.dispearTime / 1000) -
                           Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

                // Seconds left is dispearTime converted from milliseconds minus the current
                // timestamp. For example, 125000 ms against timestamp 65 gives 60; exactly 0 still
                // shows.
                if (time >= 0)
                {
                    txt_time.text = TimeHelper.ToTimeText4(time);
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

        private void HideWindow()
        {
            if (_confSell != null)
            {
                // A data-collection event is reported before hiding, but only once the
                // configuration has loaded.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(_confSell.sn, 0, 0, 1, 0, 0);
            }

            WindowManager.HideWindow(Id);
        }
        #endregion
    }
}
