/*
 * Shows the seven-day gift popup: a hero preview chosen by the sell config, a scrolling list of
 * daily entries, a price or voucher buy button and a countdown until the offer ends. OnData
 * resolves the sell config from the model's gift sn. Each OnOpen and each list-update notification
 * runs FillContent, which refreshes the hero, price, list and button visibility. While the gift is
 * unbought, a per-frame hook drives the countdown and closes the window when it reaches zero, and
 * the buy and voucher clicks look up the shop entry afresh from the config sn.
 */
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
namespace Hot_Project
{
    public class Window_SevenDayGift : UIWindow
    {
        private GameButton btnClose;

        private GameButton btnBuy;

        private GameButton btnHeroInfo;

        private TextMeshProUGUI txtHeroName;

        private TextMeshProUGUI txtPrice;

        private TextMeshProUGUI txtTimer;

        private GameObject goTimeRoot;

        private HeroDisplayHandle heroDisplayHandle;

        private LoopListView2 listView;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Sell config for the gift. OnData sets it, and FillContent, the buy paths and the
        /// hero-info button read it.
        /// </summary>
        private ConfSell confSell;

        protected override bool IsFullScreen => false;

        protected override void OnInit()
        {
            Effect = new ScaleBackEffect();
            InitComponent();
            BindEvent();

            // Removing before adding keeps a single subscription if OnInit runs more than once.
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SevenDayGift_UpdateList, UpdateInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SevenDayGift_UpdateList, UpdateInfo);
        }

        private void UpdateInfo()
        {
            FillContent();
        }

        protected override void OnOpen()
        {
            FillContent();
        }

        protected override void OnClose()
        {
            base.OnClose();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        private void FillContent()
        {
            // Falls back to id 0 when no config is set. The hero name and preview only update when
            // a hero is found.
            ConfHero confHero = ConfHero.Get(confSell?.bgHumanId ?? 0);
            if (confHero != null)
            {
                txtHeroName.SetI18N(confHero.name);
                heroDisplayHandle.SetData(confHero);
            }

            // The price is empty when there is no config or no shop entry.
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell?.sn ?? 0);
            txtPrice.text = shopGemsItem?.uiPrice ?? string.Empty;

            int Cnt = Singleton<SevenDayGiftModel>.Instance.SevenDailyInfos.Count;
            // The first call builds the list with OnGetItemByIndex as item provider; later calls
            // only resize it and redraw the visible items.
            if (listView.isListViewInited)
            {
                listView.SetListItemCount(Cnt);
                listView.RefreshAllShownItem();
            }
            else
            {
                listView.InitListView(Cnt, OnGetItemByIndex);
            }

            // Once bought, the buy button, timer and per-frame hook go away. Otherwise the hook is
            // removed and re-added, so repeated FillContent calls leave exactly one.
            bool haveBuy = Singleton<SevenDayGiftModel>.Instance.HaveBuyed;
            btnBuy.gameObject.SetActive(!haveBuy);
            if (!haveBuy)
            {
                RunTimer.Instance.OnUpdate -= OnUpdate;
                RunTimer.Instance.OnUpdate += OnUpdate;
            }
            else
            {
                goTimeRoot.SetActive(false);
                RunTimer.Instance.OnUpdate -= OnUpdate;
            }

            // Runs last because it can override the buy button visibility set above.
            UpdateVoucherView();
        }

        /// <summary>
        /// Shows the voucher button instead of the buy button when the switch is on, a shop entry
        /// exists and IsUseVoucherPay accepts its voucher price. In every other case the buy button
        /// follows HaveBuyed and the voucher button is hidden.
        /// </summary>
        void UpdateVoucherView()
        {
            //开关判断
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                btnBuy.gameObject.SetActive(!Singleton<SevenDayGiftModel>.Instance.HaveBuyed);
                return;
            }

            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                {
                    //使用兑换券
                    btnBuy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    Text_VoucherPrice.text = shopGemsItem.voucherPrice;
                    //label size变动后刷新UI
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    //不使用兑换券
                    btnBuy.gameObject.SetActive(!Singleton<SevenDayGiftModel>.Instance.HaveBuyed);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                btnBuy.gameObject.SetActive(!Singleton<SevenDayGiftModel>.Instance.HaveBuyed);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs every frame while subscribed, with no throttling.
        /// </summary>
        private void OnUpdate()
        {
            if (Singleton<SevenDayGiftModel>.Instance.HaveBuyed)
            {
                goTimeRoot.SetActive(false);
                return;
            }
            goTimeRoot.SetActive(true);
            int time = Singleton<SevenDayGiftModel>.Instance.GetLastTime();
            txtTimer.SetText(TimeHelper.ToTimeText4(time));
            // The timer text is written before this check, so the last frame shows the value at or
            // below zero. The red dot is then refreshed, the window hides and the hook
            // unsubscribes itself.
            if (time <= 0)
            {
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_SevenDayGift_REDDOT);
                WindowManager.HideWindow(Id);
                RunTimer.Instance.OnUpdate -= OnUpdate;
            }
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Every entry comes from the list's Item prefab, and an entry without a
            // SevenDayGiftItem is returned unbound.
            LoopListViewItem2 loopListViewItem2 = listView.NewListViewItem("Item");
            SevenDayGiftItem component = loopListViewItem2.GetComponent<SevenDayGiftItem>();
            if (component)
            {
                component.SetData(Singleton<SevenDayGiftModel>.Instance.SevenDailyInfos[index], index);
            }
            return loopListViewItem2;
        }

        private void InitComponent()
        {
            btnClose = FindChildComponent<GameButton>("Root/GameButton_Close");
            btnBuy = FindChildComponent<GameButton>("Root/Button_Buy");
            btnHeroInfo = FindChildComponent<GameButton>("Root/Rect_Top/GameButton_HeroInfo");
            txtHeroName = FindChildComponent<TextMeshProUGUI>("Root/Rect_Top/Text_HeroName");
            txtPrice = FindChildComponent<TextMeshProUGUI>("Root/Button_Buy/Text_Price");
            txtTimer = FindChildComponent<TextMeshProUGUI>("Root/Rect_Top/Time/Item/Text");
            heroDisplayHandle = FindChildComponent<HeroDisplayHandle>("Root/Rect_Top/Mask/SpineRoot");
            goTimeRoot = FindChild("Root/Rect_Top/Time");
            listView = FindChildComponent<LoopListView2>("Root/ListView");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnData()
        {
            confSell = ConfSell.Get(Singleton<SevenDayGiftModel>.Instance.GiftSn);
        }

        private void BindEvent()
        {
            // Clearing first means a second BindEvent call does not stack handlers.
            btnClose.onEnableClick.RemoveAllListeners();
            btnBuy.onEnableClick.RemoveAllListeners();
            btnHeroInfo.onEnableClick.RemoveAllListeners();
            GameButton_VoucherBuy.onEnableClick.RemoveAllListeners();

            btnClose.onEnableClick.AddListener(OnBtnCloseClick);
            btnBuy.onEnableClick.AddListener(OnBtnBuyClick);
            btnHeroInfo.onEnableClick.AddListener(OnHeroInfoClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        private void OnBtnBuyClick()
        {
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                // Inside the Unity editor a GM command carrying the sn is also sent, before the
                // normal recharge order request.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd info = new CSGmCmd();
                    info.operateType = 25;
                    info.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(info, false);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                // Pay-entry event with a fixed code and the product id, sent before the buy and
                // show events.
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);

                // 埋点
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        void OnClickVoucherPay()
        {
            // The shop entry is fetched afresh on each click, and nothing happens without one.
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                //唤醒兑换券界面
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() { ShopGemsItem = shopGemsItem, BackWindowType = Id });
            }
        }

        private void OnBtnCloseClick()
        {
            WindowManager.HideWindow(Id);
        }

        private void OnHeroInfoClick()
        {
            // Builds a throwaway HeroData from the config's bgHumanId to open the hero info window
            // in its reward-activity mode.
            HeroData heroData = new HeroData();
            heroData.InitDataBySn(confSell.bgHumanId, 1, 1);
            WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param { HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.RewardActivity });
        }
    }
}
