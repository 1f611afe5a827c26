/*
 * Shows up to three page tabs of MOP_1_YUAN_GIFT gifts, with one gift's title, stock, price,
 * rewards and countdown drawn at a time. OnInit builds three MysteriousGiftPage objects from the
 * Page1 to Page3 children and binds the widgets. OnOpen fetches the gift list and picks the gift
 * to show. It keeps the remembered page if that gift still has stock; otherwise it searches from
 * the end of the list for a buyable one. Next, it fills the tabs past the owned gifts with the
 * opening times of upcoming gifts in the same group, selects the tab given by the config's
 * priority, and draws. The fields currentPage, m_DGiftInfos, m_DGiftInfo, m_ConfSell and
 * m_ShopGemsItem are shared state read by UpdateView, and the public SelectPage and UpdateGiftData
 * change which gift is shown. Purchase, voucher pay, countdown and hide behave as a single-offer
 * window would.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using TMPro;
using msg;

namespace Hot_Project
{
    public class Window_MysteriousGift : UIWindow // MOP一元礼包
    {
        public class MysteriousGift
        {
            public int id;
            public int accountType;
            public int account;
        }

        #region  脚本工具生成的代码
        /// <summary>
        /// Holds exactly three pages, built in OnInit. The entry at position i-1 wraps the child
        /// Page{i}.
        /// </summary>
        private List<MysteriousGiftPage> pageList;
        /// <summary>
        /// This is a page number starting at 1, where 0 means no page has been chosen. OnOpen only
        /// tries to reuse it when it is positive.
        /// </summary>
        private int currentPage = 0;

        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Stock;
        private GameButton GameButton_Close;
        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;

        private GameObject Reward_Group1;
        private GameObject Reward_Group2;
        private GameObject Reward_Group3;
        private TextMeshProUGUI Text_Diamond1;
        private TextMeshProUGUI Text_Diamond2;

        private GameObject awardItemParent;
        private GameObject awardItemPrefab;

        /// <summary>
        /// Bound in OnInit to the effect_S2ChallengeGift_2 child. It is public, so code outside
        /// this class can reach the transform.
        /// </summary>
        public Transform selectEffectTf;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        #endregion

        /// <summary>
        /// The number of gifts in the current list. SelectPage, UpdateGiftData and the tab-filling
        /// loop in OnOpen all bound page numbers by it.
        /// </summary>
        private int GiftCount => m_DGiftInfos.Count;
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();

        //加载购物礼包信息
        private ConfSell m_ConfSell;
        //查询购物活动礼包信息
        private DGiftInfo m_DGiftInfo;
        //充值商品信息
        private ShopGemsItem m_ShopGemsItem;
        //剩余购买数量
        private int m_Instock;
        //界面打开时查询到的购物两个时间点符合条件的id
        private List<int> willOpenSellSnList = new List<int>();

        /// <summary>
        /// All three pages are built here. Each gets this window and its 1-based number, so every
        /// page exists before any gift data is known.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList = new List<MysteriousGiftPage>();
            for (int i = 1; i <= 3; i++)
            {
                var pageTf = FindChild($"Button_Group/Page{i}");
                MysteriousGiftPage gift = new MysteriousGiftPage(this, pageTf, i);
                pageList.Add(gift);
            }


            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            Reward_Group1 = FindChild("Rect_Reward/Group1");
            Reward_Group2 = FindChild("Rect_Reward/Group2");
            Reward_Group3 = FindChild("Rect_Reward/Group3");
            Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");

            // These start on Group2's children. SetAwardItems may point them at Group3 instead.
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");

            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);


            //获取同类礼包列表
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.MOP_1_YUAN_GIFT);

            // 打开界面时获取默认选中页签
            if (currentPage > 0)
            {
                // The remembered page is clamped to the gift count. For example, page 3 with 2
                // gifts becomes page 2, so index 1 is used. With no gifts it becomes 0, and the
                // index check below fails.
                currentPage = currentPage > GiftCount ? GiftCount : currentPage;
                int indexOf = currentPage - 1;
                if (indexOf >= 0 && GiftCount > indexOf)
                {
                    m_DGiftInfo = m_DGiftInfos[indexOf];
                    m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                }
            }
            // The remembered gift is kept only if its bought amount is still under the limit.
            // UpdateGiftData then also loads the recharge item and draws.
            if (GiftCount > 0 && m_DGiftInfo != null && m_ConfSell != null && m_DGiftInfo.buyedAmount < m_ConfSell.limitNum)
            {
                UpdateGiftData();
            }
            else//已购买的不要了，从当前同类型礼包里面取一个没有购买并且当前最晚的
            {
                // Walks the list from the end. A gift is taken if nothing is chosen yet, or if it
                // still has stock, and the walk stops at the first gift with stock. For [A sold
                // out, B in stock, C sold out] starting empty, C is taken first and B replaces it.
                // When nothing has stock, the last gift stays.
                for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    var giftInfo = m_DGiftInfos[i];
                    ConfSell confSell = ConfSell.Get(giftInfo.sn);
                    if (m_DGiftInfo == null || giftInfo.buyedAmount < confSell.limitNum)
                    {
                        m_DGiftInfo = giftInfo;
                        m_ConfSell = confSell;
                        m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                        if (giftInfo.buyedAmount < confSell.limitNum)
                        {
                            break;
                        }
                    }
                }
            }

            // 如果不为空，向下查找我可以打开几个以后的
            if (m_ConfSell != null)
            {
                // Keeps upcoming sns that have no current gift, have a config, share the chosen
                // config's group and are MOP_1_YUAN_GIFT. They are sorted in ascending order.
                willOpenSellSnList.Clear();
                List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (willOpenSnList != null)
                {
                    foreach (var item in willOpenSnList)
                    {
                        if (Singleton<GiftModel>.Instance.GetGift(item) == null)
                        {
                            ConfSell confSell = ConfSell.Get(item);
                            if (confSell != null && m_ConfSell.group == confSell.group && confSell.type == (int)GiftType.MOP_1_YUAN_GIFT)
                            {
                                willOpenSellSnList.Add(item);
                            }
                        }
                    }
                    ListUtil.Sort(willOpenSellSnList, (a, b) => a.CompareTo(b));
                }
            }
            int index = 0;
            int open = 0;

            //已购买的礼包需要占用页签位置，无法购买的页签也需要填充对应数据
            for (int i = GiftCount; i < 3; i++)
            {
                open = 0;
                if (willOpenSellSnList.Count > index)
                {
                    open = willOpenSellSnList[index];
                }
                long time = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(open);
                pageList[i].SetPageText(time);
                index++;
            }

            if (m_ConfSell != null)
            {
                // The config's priority is used as the page number. If it is above GiftCount,
                // SelectPage returns false and currentPage is left unchanged.
                SelectPage(m_ConfSell.priority);
            }

            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
            
            // The queued notify message for this window is removed before the queue is checked
            // with this window's Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.HotUpdateNotifyWindow_MysteriousGift);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            
            Dispose();
        }

        #region 界面数据更新

        private void UpdateView()
        {
            // Both the config and the gift record are needed, because stock is computed from both.
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                Text_Title.colorGradient = new VertexGradient(
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2)
                );
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                // Stock is limitNum minus buyedAmount. At 0 or below, the stock text hides,
                // confirm is disabled and the sold-out text replaces the price.
                m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                Text_Stock.gameObject.SetActive(m_Instock > 0);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                if (m_Instock > 0)
                {
                    if (m_ShopGemsItem != null)
                    {
                        Text_Confirm.text = m_ShopGemsItem.uiPrice;
                    }
                }
                else
                {
                    Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                //启用礼券支付购买商品模式
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }

        #region 礼卷支付购买商品

        /// <summary>
        /// There are three outcomes. With the switch off, only confirm is shown. With it on and
        /// IsUseVoucherPay true for the item's voucherPrice, only the voucher button is shown with
        /// its price or the sold-out text. In every other case confirm is shown. Each visible
        /// button is enabled only while m_Instock is above 0.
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
                        Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // The layout is rebuilt so the voucher container fits the new price text.
                        mUILayoutResize4Voucher.ForceRebuildLayout();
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
            // The countdown refreshes on frames whose count is a multiple of 10.
            if (Time.frameCount % 10 != 0) { return; }
            SetEndTime();
        }

        //设置额外奖励物品
        private void SetAwardItems()
        {
            // The layout is chosen from the drop. Diamonds with no bonus use Group1, diamonds with
            // bonus use Group2, and no diamonds use Group3. Bonus items go under the chosen
            // group's Items node. Nothing changes when there is no drop info.
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)
            {
                // itemDesc[0] is a format string whose first placeholder takes the diamond amount.
                // Both diamond labels get the same text.
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dDropInfo.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dDropInfo.diamond);
                int bonusCount = dDropInfo.bonus.Count;

                if (dDropInfo.diamond > 0)
                {
                    // The Group2 nodes are looked up again because an earlier Group3 draw may have
                    // left the parent and template pointing there.
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(bonusCount <= 0);
                    Reward_Group2.SetActive(bonusCount > 0);
                    Reward_Group3.SetActive(false);
                }
                else// 第一层只要放一个模型则选择group3
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(true);
                    awardItemParent = FindChild("Rect_Reward/Group3/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                }

                // Children are removed immediately rather than deferred, so no old items remain
                // beside the new ones.
                UnityUtil.ClearChildrenImmediate(awardItemParent.transform);
                for (int index = 0; index < bonusCount; index++)
                {
                    DBonus dBonus = dDropInfo.bonus[index];
                    // Bonus items are created at scale 1, in list order.
                    CreateAwardItem(dBonus.type, dBonus.amountType, dBonus.amount, 1);
                }
            }
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            GameObject gameObject = UGUIHelper.AddChild(awardItemParent, awardItemPrefab);
            AwardItemScript1 awardItemScript = gameObject.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale, (int)ItemFromWhereType.Other);
        }

        //刷新礼包时间
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime in milliseconds is divided by 1000 to compare with the current
                // timestamp in seconds. A remaining time of 0 is still shown; a negative value
                // hides the window.
                int diffTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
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
            // The show-collection report is sent before hiding, and only when a config is loaded.
            if (m_ConfSell != null)
            {
                //一元礼包的数据收集
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            WindowManager.HideWindow(WindowID.WindowID_MysterGift);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// Nothing happens without a recharge item. Editor builds first send a GM command for the
        /// item's sn, and then every build requests the recharge order and records the buy.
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

                if (confSell != null)
                {
                    //一元礼包的数据收集
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }

            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // Opens the voucher window with the chosen recharge item, no not-enough tip, and
                // this window's Id as the window to return to.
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
        /// Redraws from the gift, config and item already held. The gift list and the selected page
        /// are not refetched here.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
        }

        #endregion

        /// <summary>
        /// Rejects page numbers above GiftCount and returns false. Otherwise it stores the number
        /// and passes it, with the gift count, to every page. It does not load the gift itself;
        /// UpdateGiftData does that.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
            {
                return false;
            }

            currentPage = index;

            foreach (var mysteriousGiftPage in pageList)
            {
                mysteriousGiftPage.SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        /// <summary>
        /// Clamps currentPage to the gift count, loads that gift's record, config and recharge
        /// item, and redraws. It needs currentPage to be at least 1 and the list to be non-empty,
        /// since it indexes the list without a check.
        /// </summary>
        public void UpdateGiftData()
        {
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            int indexOf = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[indexOf];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
        }
    }

}
