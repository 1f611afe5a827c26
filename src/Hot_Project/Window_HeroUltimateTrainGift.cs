using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using msg;
using SuperScrollView;

namespace Hot_Project
{
    public class Window_HeroUltimateTrainGift : UIWindow
    {
        public class Param
        {
            public int sn;
        }

        private List<TrainGiftPropItem> list_propItem = new List<TrainGiftPropItem>();
        private List<AwardItemScript1> list_heroItem = new List<AwardItemScript1>();
        private LoopListView2 loopListView;
        private TextMeshProUGUI txt_title;
        private TextMeshProUGUI txt_stock;
        private TextMeshProUGUI txt_discount;
        private TextMeshProUGUI txt_time;
        private TextMeshProUGUI txt_price;
        private GameButton btn_buy;
        private GameButton btn_close;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private ConfSell confSell;
        private ConfGiftBag confGift;
        private DGiftInfo giftInfo;
        private List<DBonus> heroes;
        private List<DBonus> items;
        int n_countPerRow = 5;
        private int m_Instock = 0;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            btn_buy = FindChildComponent<GameButton>("Image3/GameButton");
            btn_close = FindChildComponent<GameButton>("Image3/GameButton_Close");
            loopListView = FindChildComponent<LoopListView2>("body/ScrollView");
            txt_title = FindChildComponent<TextMeshProUGUI>("Title/txt_title");
            txt_discount = FindChildComponent<TextMeshProUGUI>("body/discount/txt_des");
            txt_stock = FindChildComponent<TextMeshProUGUI>("Image3/StockText");
            txt_time = FindChildComponent<TextMeshProUGUI>("Image3/Time/Item/Text");
            txt_price = FindChildComponent<TextMeshProUGUI>("Text", btn_buy.gameObject);
            GameButton_VoucherBuy = FindChildComponent<GameButton>("Image3/VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("Image3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("Image3/VoucherPayItem");

            GameObject bottom_list = FindChild("body/bottom_list");
            list_propItem = bottom_list.GetComponentsInChildren<TrainGiftPropItem>(true).ToList();

            loopListView.InitListView(0, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            heroes = new List<DBonus>();
            items = new List<DBonus>();
            Param param = Data as Param;
            if (param != null)
            {
                if (ConfSell.GetConfig(param.sn, out confSell) == false)
                {
                    LogUtil.LogError($"hero ultimate gift config is null , config sn = {param.sn}");
                }

                giftInfo = Singleton<GiftModel>.Instance.GetGift(GiftType.HeroUltimateTrainBag);
                DDropInfo info = confSell != null ? Singleton<GiftModel>.Instance.GetGiftDrop(confSell.sn) : null;
                //英雄 按星级 排列
                if (info != null && confSell != null)
                {
                    heroes = new List<DBonus>();
                    foreach (var item in info.bonus)
                    {
                        if (item.type == 3)
                        {
                            heroes.Add(item);
                        }
                    }

                    // 初始时按星级排序
                    ListUtil.Sort(heroes, (DBonus a, DBonus b) =>
                    {
                        int aStar = ConfHero.Get(a.amountType).star;
                        return aStar.CompareTo(ConfHero.Get(b.amountType).star);
                    });
                    // 事件按连携排序
                    ListUtil.Sort(heroes, (DBonus a, DBonus b) =>
                    {
                        int aRelation = ConfHero.Get(a.amountType).relation;
                        return aRelation.CompareTo(ConfHero.Get(b.amountType).relation);
                    });

                    items = new List<DBonus>();
                    foreach (var item in info.bonus)
                    {
                        if (item.type == 2)
                        {
                            items.Add(item);
                        }
                    }
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            if (confSell != null)
            {
                txt_discount.text = LanguageManager.Instance.GetLanguageText(confSell.discountDesc, confSell.discount);
                if (giftInfo != null)
                {
                    m_Instock = confSell.limitNum - giftInfo.buyedAmount;
                    txt_stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                }

                txt_title.text = LanguageManager.Instance.GetLanguageText("hero_exp_gift_name_001");
            }

            UpdatePrice();

            RunTimer.Instance.OnUpdate += Update;

            btn_close.onEnableClick.AddListener(OnCloseClick);
            btn_buy.onEnableClick.AddListener(OnBuyClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            SetDropInfo();
            UpdateVoucherView();
        }
        
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                btn_buy.gameObject.SetActive(true);
                btn_buy.SetButtonEnable(m_Instock > 0);
                return;
            }
            ShopGemsItem item = confSell != null ? Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn) : null;
            if (item != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(item.voucherPrice))
                {
                    btn_buy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? item.voucherPrice :LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    btn_buy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    btn_buy.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                btn_buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                btn_buy.SetButtonEnable(m_Instock > 0);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose(null);
        }

        void SetDropInfo()
        {
            if (loopListView != null)
            {
                int colCount = heroes.Count / n_countPerRow;
                if (heroes.Count % n_countPerRow > 0)
                {
                    colCount++;
                }

                loopListView.SetListItemCount(colCount);
            }

            int count = Math.Min(list_propItem.Count, items.Count);
            for (int i = 0; i < count; i++)
            {
                list_propItem[i].gameObject.SetActive(true);
                list_propItem[i].Init();
                list_propItem[i].SetData(items[i].amountType, items[i].amount);
            }
        }

        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int rowIndex)
        {
            LoopListViewItem2 item = listView.NewListViewItem("ItemRow");

            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }

            for (int i = 0; i < n_countPerRow; i++)
            {
                int index = rowIndex * n_countPerRow + i;
                if (index >= heroes.Count)
                {
                    item.transform.GetChild(i).gameObject.SetActive(false);
                    continue;
                }

                item.transform.GetChild(i).gameObject.SetActive(true);

                DBonus bonus = heroes[index];

                AwardItemScript1 script = item.transform.GetChild(i).GetComponent<AwardItemScript1>();
                script.SetData(bonus.type, bonus.amountType, bonus.amount, 0);
                script.transform.Find("Content").localScale = Vector3.one * 0.75f;
            }

            return item;
        }

        public override void Hide()
        {
            base.Hide();
            RunTimer.Instance.OnUpdate -= Update;
        }

        void OnBuyClick()
        {
            var shopMem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopMem != null)
            {
#if UNITY_EDITOR || UNITY_ANDROID
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    var msg = new HotMsg.CSGmCmd()
                    {
                        operateType = 25,
                        @params = { $"{shopMem.sn}" }
                    };
                    HotNet.Send(msg, false);
                }
#endif
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopMem.sn);
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(giftInfo.sn,
                    shopMem.productId);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopMem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }
        
        private void OnClickVoucherPay()
        {
            var shopMem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopMem != null)
            {
                var param = new Window_VoucherPayScript.Param();
                param.ShopGemsItem = shopMem;
                param.NotEnoughTip = null;
                param.BackWindowType = Id;
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }

        void OnCloseClick()
        {
            CloseUI();
        }

        void UpdatePrice()
        {
            ShopGemsItem item = confSell != null ? Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn) : null;
            if (item != null)
            {
                txt_price.text = item.uiPrice;
            }
        }

        void Update()
        {
            if (Time.frameCount % 30 != 0)
                return;

            UpdateTxt();
        }

        void UpdateTxt()
        {
            if (giftInfo != null)
            {
                int leftTime = (int)(giftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (leftTime >= 0)
                {
                    txt_time.text = TimeHelper.ToTimeText4(leftTime);
                }
                else
                {
                    //折扣礼包过期了
                    CloseUI();
                }
            }
            else
            {
                //折扣礼包过期了
                CloseUI();
            }
        }

        private void CloseUI()
        {
            WindowManager.HideWindow(WindowID.Window_HeroUltimateTrainGift);
        }
    }
}
