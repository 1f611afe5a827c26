/*
 * Shows a popup for gifts of the SUMMON5_CHALLENGE type with four fixed tabs. Tabs up to the
 * number of gifts the player has can be selected; the rest are locked and count down to when
 * upcoming gifts of the same group open. OnOpen loads the gift list, picks the gift to show, fills
 * the locked tabs and selects the configured default tab, then UpdateView renders title, stock,
 * price or voucher button, rewards and remaining time. A tab click goes through
 * S5ChallengeGiftPage to SelectPage and then UpdateGiftData, which swap the shown gift. A frame
 * hook refreshes the countdowns and closes the window once the shown gift has expired, and OnClose
 * removes every subscription OnOpen made.
 */
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_S5ChallengeGift : UIWindow
    {
        /// <summary>
        /// Four tabs built once in OnInit, held at positions 0 to 3 here while each tab's own
        /// pageIndex runs from 1 to 4.
        /// </summary>
        private List<S5ChallengeGiftPage> pageList;
        /// <summary>
        /// Number of gifts of this type the player currently has. Tabs with a 1-based index above
        /// it are locked, and it is also where the locked-tab countdown loops start.
        /// </summary>
        private int GiftCount
        {
            get => m_DGiftInfos.Count;
        }
        /// <summary>
        /// 1-based number of the selected tab, 0 until SelectPage first sets it. OnOpen and
        /// UpdateGiftData clamp it to GiftCount because the gift list can shrink between opens.
        /// </summary>
        private int currentPage;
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
        /// Shared highlight effect. S5ChallengeGiftPage.SelectPage re-parents it under the selected
        /// tab, which is why tabs reach it through this public field.
        /// </summary>
        public Transform selectEffectTf;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        /// <summary>
        /// Gift infos of this type from GiftModel, replaced on each OnOpen; position i backs tab
        /// i+1.
        /// </summary>
        List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// The shown gift, its sell config and its shop entry are set together from the same sn.
        /// The shop entry can be null, in which case no price is written and both buy clicks do
        /// nothing.
        /// </summary>
        ConfSell m_ConfSell = null;
        DGiftInfo m_DGiftInfo = null;
        ShopGemsItem m_ShopGemsItem = null;
        /// <summary>
        /// Remaining purchases, limitNum minus buyedAmount. UpdateView computes it and
        /// UpdateVoucherView reads it, so UpdateView must set it first.
        /// </summary>
        int m_Instock = 0; // 库存
        /// <summary>
        /// Sns of upcoming gifts in the shown gift's group that the player has no info for yet,
        /// kept in ascending order and consumed in order by the locked tabs.
        /// </summary>
        List<int> willOpenSellSnList = new List<int>();

        /// <summary>
        /// Looks up every child widget once, so the paths here are tied to the prefab hierarchy.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            pageList = new List<S5ChallengeGiftPage>();
            // Tabs Page1 to Page4 get their 1-based index, which SelectPage and the locked and
            // unlocked tests compare against GiftCount.
            for (int i = 1; i <= 4; i++)
            {
                GameObject pageGo = FindChild(string.Format("Button_Group/Page{0}", i));
                S5ChallengeGiftPage page = new S5ChallengeGiftPage(this, pageGo, i);
                pageList.Add(page);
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
            // Defaults to Group2; SetAwardItems re-points parent and prefab to Group2 or Group3 on
            // every render.
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");

            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }
    
        /// <summary>
        /// Order matters here. The shown gift must be chosen before the upcoming list is built,
        /// because that list filters on its group, and the locked tabs are filled before the null
        /// check on the config.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);

            // Replaced on every open, so a currentPage kept from an earlier open may now point to
            // a different or missing gift.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList((int)GiftType.SUMMON5_CHALLENGE);

            if (currentPage > 0)
            {
                // 用补存储,可能之前是4 现在是3
                currentPage = currentPage > GiftCount ? GiftCount : currentPage;

                int index = currentPage - 1;
                // Guards the case where clamping took currentPage to 0 because the list became
                // empty.
                if (index >= 0 && GiftCount > index)
                {
                    m_DGiftInfo = m_DGiftInfos[index];
                    m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                    m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                }
            }

            // Falls back when nothing is selected yet or the selected gift is sold out, meaning
            // buyedAmount is at or above limitNum.
            if (m_DGiftInfo == null || m_ConfSell == null || m_DGiftInfo.buyedAmount >= m_ConfSell.limitNum)
            {
                // 当前显示的第一个没库存了, 就显示第一个有库存的
                for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    DGiftInfo dGiftInfo = m_DGiftInfos[i];
                    ConfSell ConfSell = ConfSell.Get(dGiftInfo.sn);
                    // The scan runs from the last gift to the first. On the first pass it takes
                    // the last gift unconditionally when nothing is selected, and later passes
                    // only replace it with a gift still in stock, stopping at the first one found.
                    // With three gifts where only the second is in stock, the result is the
                    // second; with none in stock it stays on the last gift, or on the previous
                    // selection if one was already held.
                    if (m_DGiftInfo == null || dGiftInfo.buyedAmount < ConfSell.limitNum)
                    {
                        m_DGiftInfo = dGiftInfo;
                        m_ConfSell = ConfSell;
                        m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);

                        if (dGiftInfo.buyedAmount < ConfSell.limitNum)
                        {
                            break;
                        }
                    }
                }
            }

            // The upcoming list is built only when a sell config was found, because it is filtered
            // by that config's group.
            if (m_ConfSell != null)
            {
                willOpenSellSnList.Clear();

                // 获取开放可购买的
                List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (willOpenSnList != null)
                {
                    foreach (int sn in willOpenSnList)
                    {
                        // 玩家未购买
                        DGiftInfo dGiftInfo = Singleton<GiftModel>.Instance.GetGift(sn);
                        // Only sns with no gift info yet are treated as upcoming.
                        if (dGiftInfo == null)
                        {
                            ConfSell confSell = ConfSell.Get(sn);
                            // Keeps only sns that share the shown gift's group and are of the
                            // SUMMON5_CHALLENGE type.
                            if (confSell != null && m_ConfSell.group == confSell.group && confSell.type == (int)GiftType.SUMMON5_CHALLENGE)
                            {
                                willOpenSellSnList.Add(sn);
                            }
                        }
                    }

                    // 排序
                    ListUtil.Sort(willOpenSellSnList, (a, b) =>
                    {
                        // Ascending sn order decides which locked tab shows which upcoming gift.
                        return a.CompareTo(b);
                    });
                }
            }

            // willOpenSellSnList 可开放的礼包sn列表, 进行设置(现在设置, 开服结束时间不同的情况, 不会变化, 然后从下一个index开始显示)
            int willOpenSellSnIndex = 0;
            int sn1 = 0;
            long willOpenGiftTime;
            // Fills tabs at 0-based positions GiftCount to 3 with upcoming sns in order, using 0
            // once they run out. With GiftCount 2 and one upcoming sn, tab position 2 gets that sn
            // and position 3 gets 0; with GiftCount 4 or more the loop does not run.
            for (int _i = GiftCount; _i < 4; _i++)
            {
                sn1 = 0;
                if (willOpenSellSnList.Count > willOpenSellSnIndex)
                {
                    sn1 = willOpenSellSnList[willOpenSellSnIndex];
                }
                willOpenGiftTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn1);
                pageList[_i].SetPageText(willOpenGiftTime);
                willOpenSellSnIndex++;
            }

            // Without a config nothing can be shown, so the window closes right after the locked
            // tabs were filled.
            if (m_ConfSell == null)
            {
                HideWindow();
                return;
            }

            // 配表设置默认选项
            SelectPage(m_ConfSell.priority);

            // SelectPage ignores the configured priority when it exceeds GiftCount. The data
            // rendered here is still the gift chosen above, not the gift at that tab.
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

            // Drops the queued message of this kind, then asks the message queue to check again,
            // passing this window's Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.MESSAGEQUEUE_NEW_2022_GIFT);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            // Dispose comes last, after all unsubscriptions.
            Dispose();
        }

        private void UpdateView()
        {
            // Skips rendering entirely unless both the gift info and its config are set.
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // Top corners use nameColor1 and bottom corners use nameColor2, giving a vertical
                // gradient; nameColor3 is the outline.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                // Example: limitNum 3 with buyedAmount 1 gives 2 in stock, so the button is
                // enabled and shows the shop price. At 3 bought, the stock line hides and the
                // button is disabled with the sold-out text.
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

                // Runs after m_Instock is set because it reads it, and it may swap the confirm
                // button for the voucher button.
                UpdateVoucherView();

                SetAwardItems();

                // May close the window if the gift has already expired.
                SetEndTime();
            }
        }

        /// <summary>
        /// Chooses which of the confirm and voucher buttons is visible. The voucher button shows
        /// only when the switch is on, a shop entry exists and IsUseVoucherPay accepts its voucher
        /// price.
        /// </summary>
        void UpdateVoucherView()
        {
            // 开关判断
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    //使用兑换券
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    // When sold out, the voucher label shows the sold-out text instead of the
                    // price and the button is disabled.
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

                    //label size变动后刷新UI
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    //不使用兑换券
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
        }

        private void OnUpdate()
        {
            // Works only on every tenth frame, such as frames 10, 20 and 30.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            // Recomputes the same tab-to-sn mapping as OnOpen so the countdowns tick; the two
            // loops must stay in step.
            int willOpenSellSnIndex = 0;
            for (int _i = GiftCount; _i < 4; _i++)
            {
                int sn1 = willOpenSellSnList.Count > willOpenSellSnIndex ? willOpenSellSnList[willOpenSellSnIndex] : 0;
                pageList[_i].SetPageText(Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn1));
                willOpenSellSnIndex++;
            }
            // Also acts as the expiry check, because SetEndTime closes the window once time runs
            // out.
            SetEndTime();
        }

        private void SetAwardItems()
        {
            // Needs m_ConfSell to be set. The drop is looked up by its sn, and nothing changes
            // when no drop exists.
            DDropInfo dropItem = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dropItem != null)
            {
                // Both diamond labels use the first itemDesc entry as a format string with the
                // diamond count as its argument.
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dropItem.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dropItem.diamond);
                int cnt = dropItem.bonus.Count;
                // Diamonds with no items use Group1, diamonds plus items use Group2, and no
                // diamonds use Group3 for the items alone.
                if (dropItem.diamond > 0)
                {
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(cnt <= 0);
                    Reward_Group2.SetActive(cnt > 0);
                    Reward_Group3.SetActive(false);
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(true);
                    awardItemParent = FindChild("Rect_Reward/Group3/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                }
                // Previous entries are cleared first so that re-rendering does not stack items.
                awardItemParent.transform.ClearChildrenImmediate();
                for (int i = 0; i < cnt; i++)
                {
                    DBonus bonus = dropItem.bonus[i];
                    CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1f);
                }
            }
        }

        /// <summary>
        /// Clones the current awardItemPrefab under awardItemParent, so SetAwardItems must point
        /// both at the same group first. The prefab must carry AwardItemScript1.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            GameObject itemGo = UGUIHelper.AddChild(awardItemParent, awardItemPrefab);
            AwardItemScript1 itemScript = itemGo.GetComponent<AwardItemScript1>();
            itemScript.SetItemData(type, itemId, itemNum, scale);
        }

        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is in milliseconds and CurrentTimestamp in seconds. Example:
                // dispearTime 5,000,000 gives 5,000 s, so at timestamp 4,640 there are 360 s left.
                // A negative result, or no gift at all, closes the window.
                int deltaTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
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
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // 埋点
            if (m_ConfSell != null)
            {
                // Records a show event for the gift before hiding, with a different flag pattern
                // from the one sent on purchase.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }

            WindowManager.HideWindow(Id);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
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

                // 埋点
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        void OnClickVoucherPay()
        {
            // Opens the voucher payment window with this window's Id as the one to return to.
            if (m_ShopGemsItem != null)
            {
                //唤醒兑换券界面（新）
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() { ShopGemsItem = m_ShopGemsItem, BackWindowType = Id }, null, -1);
            }
        }

        private void OnUpdateGift()
        {
            // Re-renders from the gift objects already held; the gift list and the selection are
            // not fetched again here.
            UpdateView();
        }

        public bool SelectPage(int index)
        {
            // Rejects locked tabs, those with an index above GiftCount. The tab click only loads
            // gift data when this returns true.
            if (index > GiftCount)
            {
                return false;  
            }

            currentPage = index;

            foreach (S5ChallengeGiftPage page in pageList)
            {
                page.SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        public void UpdateGiftData()
        {
            // Expects currentPage to be at least 1 and the list to be non-empty, since index is
            // currentPage minus 1. Tab clicks supply 1 to 4, and SelectPage has already checked
            // them against GiftCount.
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;

            int index = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[index];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
        }
    }

    /// <summary>
    /// One tab with its 1-based pageIndex. It forwards clicks to the window and restyles itself as
    /// locked, unlocked or selected.
    /// </summary>
    public class S5ChallengeGiftPage
    {
        Window_S5ChallengeGift window;
        GameObject pageGo;
        Image pageBg;
        Transform frontTf;
        TextMeshProUGUI text;
        int pageIndex;

        public S5ChallengeGiftPage(Window_S5ChallengeGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = pageGo.FindChildComponent<Image>("Background");
            frontTf = pageGo.FindChild("Background/Image").transform;
            text = pageGo.FindChildComponent<TextMeshProUGUI>("Label");
            pageGo.FindChildComponent<GameButton>("Background").onEnableClick.AddListener(OnClickButton);
        }


        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                // openTime is in milliseconds, and 0 or less clears the label. Example: openTime
                // 9,000,000 gives 9,000 s, so at timestamp 8,100 the label counts down from 900 s.
                int deltaTime = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(deltaTime);
                text.outlineColor = CommonUtil.GetColorFromHtml("#0B1022");
            }
            else
            {
                text.text = string.Empty;
            }

        }

        private void OnClickButton()
        {
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        public void SelectPage(int selectPage, int activetePage)
        {
            // Tabs above the active gift count are locked: they show the countdown label, hide the
            // front image and use the locked frame sprite. With 2 gifts and tab 1 selected, tab 1
            // is full size at height 133, tab 2 is scaled 0.8 at height 120, and tabs 3 and 4 are
            // locked.
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            string ret = pageIndex > activetePage ? "Ui_Sell_frame_198" : "Ui_Sell_frame_197";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.MINIUI, ret);

            float scale = selectPage == pageIndex ? 1 : 0.8f;
            frontTf.localScale = Vector3.one * scale;
            Vector2 sizeData = pageBg.rectTransform.sizeDelta;
            sizeData.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = sizeData;
            if (selectPage == pageIndex)
            {
                // Only the selected tab takes the shared effect and places it at its local origin.
                // Other tabs leave it alone, so it stays under the last selected tab.
                window.selectEffectTf.transform.parent = pageGo.transform;
                window.selectEffectTf.transform.localPosition = Vector3.zero;
            }
        }
    }

}
