/*
 * Shows a purchase window for challenge-type gift packs with four tabs. Tabs up to the number of
 * available packs select a pack, and the remaining tabs count down to packs of the same group that
 * open later. OnOpen loads the pack list from GiftModel and chooses a pack: the earlier tab if it
 * is still in range, otherwise a backward scan for a pack with stock. It then builds the countdown
 * list, selects a tab and fills the title, stock, price, rewards and end time. A RunTimer hook
 * refreshes the countdowns every tenth frame and hides the window once the shown pack expires.
 * Each S3ChallengeGiftPage calls back into SelectPage and UpdateGiftData when clicked, and OnClose
 * removes every listener that OnOpen added.
 */
using DG.Tweening;
using msg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_S3ChallengeGift : UIWindow
    {
        /// <summary>
        /// Number of challenge packs the player currently has; tabs 1 through GiftCount can be
        /// selected, and later tabs are countdown-only.
        /// </summary>
        private int GiftCount => m_DGiftInfos.Count;
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();
        /// <summary>
        /// Holds exactly four tabs, for pageIndex 1 to 4; the countdown loops index pageList[i] for
        /// i below 4 and rely on that size.
        /// </summary>
        private List<S3ChallengeGiftPage> pageList;
        /// <summary>
        /// 1-based selected tab, where 0 means nothing is selected yet; OnOpen reuses a nonzero
        /// value, clamped to the current GiftCount.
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
        /// Public so each tab can reparent this effect under itself when it becomes the selected
        /// tab.
        /// </summary>
        public Transform selectEffectTf;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private ConfSell m_ConfSell;
        private msg.DGiftInfo m_DGiftInfo;
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Remaining stock (limitNum minus buyedAmount), written by UpdateView and read afterwards
        /// by UpdateVoucherView.
        /// </summary>
        private int m_Instock;
        /// <summary>
        /// Serial numbers of same-group challenge packs that are not yet in the gift list, in
        /// ascending order; they drive the countdown tabs.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList = new List<S3ChallengeGiftPage>();
            // Page i gets pageIndex i, so the tab number matches the 1-based currentPage and
            // priority values used elsewhere.
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = FindChild(string.Format("Button_Group/Page{0}", i));
                S3ChallengeGiftPage page = new S3ChallengeGiftPage(this, go, i);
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
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);

            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.GIFT_TYPE_CHALLENGE);
            // Restores the previous tab, clamped to GiftCount. For example, currentPage 3 with
            // only 2 packs becomes 2, which is index 1. With no packs it becomes 0, index -1 fails
            // the guard, and nothing is loaded here.
            if (currentPage > 0)
            {
                currentPage = currentPage > GiftCount ? GiftCount : currentPage;
                int index = currentPage - 1;
                if (index >= 0 && GiftCount > index)
                {
                    m_DGiftInfo = m_DGiftInfos[index];
                    m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                    m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                }
            }
            // Falls back when nothing is chosen, the config is missing or the chosen pack is sold
            // out. The scan runs from the last pack backward and stops at the first one with
            // stock. When nothing was chosen, the last pack is taken as a placeholder even if sold
            // out. For three packs where only the first has stock, index 2 is taken first and then
            // replaced by index 0.
            if (m_DGiftInfo == null || m_ConfSell == null || m_DGiftInfo.buyedAmount >= m_ConfSell.limitNum)
            {
                for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
                {
                    msg.DGiftInfo dGiftInfo = m_DGiftInfos[i];
                    ConfSell cfg = ConfSell.Get(dGiftInfo.sn);
                    if (m_DGiftInfo == null || dGiftInfo.buyedAmount < cfg.limitNum)
                    {
                        m_DGiftInfo = dGiftInfo;
                        m_ConfSell = cfg;
                        m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
                        if (dGiftInfo.buyedAmount < cfg.limitNum)
                        {
                            break;
                        }
                    }
                }
            }

            // Collects future packs: serial numbers with no gift entry yet whose config has the
            // same group as the shown pack and the challenge type, sorted ascending so the
            // earliest serial fills the first countdown tab.
            if (m_ConfSell != null)
            {
                willOpenSellSnList.Clear();
                List<int> allSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (allSnList != null)
                {
                    foreach (int sn in allSnList)
                    {
                        DGiftInfo dGiftInfo = Singleton<GiftModel>.Instance.GetGift(sn);
                        if (dGiftInfo == null)
                        {
                            ConfSell cfg = ConfSell.Get(sn);
                            if (cfg != null && m_ConfSell.group == cfg.group && cfg.type == (int)GiftType.GIFT_TYPE_CHALLENGE)
                            {
                                willOpenSellSnList.Add(sn);
                            }
                        }
                    }
                    ListUtil.Sort(willOpenSellSnList, (a, b) => a.CompareTo(b));
                }
            }
            // Tabs from GiftCount up to the fourth show countdowns for packs not yet open, in
            // ascending sn order; willOpenIndex walks willOpenSellSnList, and tabs beyond its length get
            // sn 0 so their label depends on what GetWillOpenGiftTime returns for 0.
            int willOpenIndex = 0, willOpenSn = 0;
            for (int i = GiftCount; i < 4; i++)
            {
                willOpenSn = 0;
                if (willOpenSellSnList.Count > willOpenIndex)
                {
                    willOpenSn = willOpenSellSnList[willOpenIndex];
                }
                long openTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(willOpenSn);
                pageList[i].SetPageText(openTime);
                willOpenIndex++;
            }
            // Runs after the countdown tabs are filled, so the window hides when no pack could be
            // chosen.
            if (m_ConfSell == null)
            {
                HideWindow();
                return;
            }

            // Selects by the config priority, so priority is treated as the 1-based tab index; if
            // it exceeds GiftCount, SelectPage rejects it and no tab is marked selected.
            SelectPage(m_ConfSell.priority);
            UpdateView();
        }
        /// <summary>
        /// Mirrors OnOpen's subscriptions, then drops any pending WEEK_CARD_BOX_TIP message and
        /// asks the message queue to check again using this window's Id.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.WEEK_CARD_BOX_TIP);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            Dispose();
        }

        /// <summary>
        /// Requires both the config and the gift info. The title gradient uses nameColor1 for the
        /// top corners and nameColor2 for the bottom corners, in the order of TMP's VertexGradient
        /// constructor. For example, limitNum 3 and buyedAmount 1 leave 2 in stock, which shows the
        /// stock text and enables the price button. At 0 the stock text hides and the button shows
        /// the sold-out text, disabled.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                Text_Stock.gameObject.SetActive(m_Instock > 0);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                if (m_Instock > 0)
                {
                    // Without a shop item the confirm text keeps whatever it showed before.
                    if (m_ShopGemsItem != null)
                    {
                        Text_Confirm.text = m_ShopGemsItem.uiPrice;
                    }
                }
                else
                {
                    Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                // Must follow the m_Instock assignment above, because the voucher view reads it.
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }
        /// <summary>
        /// Chooses between the normal price button and the voucher button. With the voucher switch
        /// off, only the normal button shows, enabled when stock remains. With the switch on and
        /// IsUseVoucherPay accepting the shop item's voucher price, the voucher button replaces it.
        /// </summary>
        private void UpdateVoucherView()
        {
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
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = (m_Instock > 0) ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Rebuilds the layout after the price text changes so the container fits the
                    // new text width.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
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

        /// <summary>
        /// Repeats OnOpen's tab-to-countdown mapping using the cached willOpenSellSnList, so labels
        /// tick down without another model query for the list.
        /// </summary>
        private void OnUpdate()
        {
            // 每 10 帧更新一下 重置过期时间
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            int willOpenIndex = 0;
            for (int i = GiftCount; i < 4; i++)
            {
                int willOpenSn = willOpenSellSnList.Count > willOpenIndex ? willOpenSellSnList[willOpenIndex] : 0;
                pageList[i].SetPageText(Singleton<GiftModel>.Instance.GetWillOpenGiftTime(willOpenSn));
                willOpenIndex++;
            }
            // Can hide the window once the shown pack's disappear time has passed.
            SetEndTime();
        }
        /// <summary>
        /// Picks a reward layout. With diamonds, Group1 shows when there are no bonus items and
        /// Group2 when there are. With zero diamonds, Group3 shows. Both diamond texts use the
        /// first itemDesc entry as the format string, with the diamond count as its argument.
        /// </summary>
        private void SetAwardItems()
        {
            msg.DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)
            {
                Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dDropInfo.diamond);
                Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), dDropInfo.diamond);
                int bonusCount = dDropInfo.bonus.Count;
                if (dDropInfo.diamond > 0)
                {
                    // The item parent and prefab are re-fetched on each call because the chosen
                    // group can change between packs.
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(bonusCount <= 0);
                    Reward_Group2.SetActive(bonusCount > 0);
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
                // Clears old items right away so that items from a previously shown pack do not
                // remain beside the new ones.
                UnityUtil.ClearChildrenImmediate(awardItemParent.transform);

                for (int i = 0; i < bonusCount; i++)
                {
                    msg.DBonus bonus = dDropInfo.bonus[i];
                    // amountType is passed into the itemId parameter, and every item uses a scale
                    // of 1.
                    CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1f);
                }
            }
        }
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            GameObject gameObject = UGUIHelper.AddChild(awardItemParent, awardItemPrefab);
            AwardItemScript1 awardItem = gameObject.GetComponent<AwardItemScript1>();
            awardItem.SetItemData(type, itemId, itemNum, scale);
        }
        /// <summary>
        /// dispearTime is divided by 1000 to compare with CurrentTimestamp. For example,
        /// dispearTime 1000060000 and timestamp 1000000 leave 60 seconds to display. A negative
        /// result or a missing gift info hides the window.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                int endTime = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (endTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(endTime);
                    return;
                }
                HideWindow();
            }
            else
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Reports the pack's disappearance to data collection when a config is known, then hides
        /// the window by a fixed window id.
        /// </summary>
        private void HideWindow()
        {
            // 收集 礼包图标 消失
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(2538);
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
        /// Does nothing without a shop item. In the Windows or macOS editor, it first sends a GM
        /// command with operateType 25 and the serial number as its parameter. It then always
        /// requests the recharge order and logs the purchase. A show event is logged as well when a
        /// config is present.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd cSGmCmd = new HotMsg.CSGmCmd
                    {
                        operateType = 25
                    };
                    cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(cSGmCmd);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }
        /// <summary>
        /// Opens the voucher payment window with this window's Id as the window to return to.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                });
            }
        }
        /// <summary>
        /// Re-renders from the already chosen gift info and config; it does not reload the gift
        /// list or change the tab.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
        }

        /// <summary>
        /// Returns false and changes nothing when the index is above GiftCount. Otherwise it stores
        /// the index and restyles all four tabs against the new selection.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
            {
                return false;
            }
            currentPage = index;
            foreach (S3ChallengeGiftPage page in pageList)
            {
                page.SelectPage(currentPage, GiftCount);
            }
            return true;
        }
        /// <summary>
        /// Runs after a successful SelectPage. It clamps currentPage and loads the pack at
        /// currentPage - 1, which requires currentPage and GiftCount to be at least 1. It then
        /// re-renders.
        /// </summary>
        public void UpdateGiftData()
        {
            currentPage = currentPage > GiftCount ? GiftCount : currentPage;
            int index = currentPage - 1;
            m_DGiftInfo = m_DGiftInfos[index];
            m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo.sn);
            UpdateView();
        }
    }

    /// <summary>
    /// One tab of the window, with a 1-based pageIndex. A click forwards to the owning window, and
    /// the window calls back to set the tab's style and countdown text.
    /// </summary>
    public class S3ChallengeGiftPage
    {
        private Window_S3ChallengeGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        private int pageIndex;

        public S3ChallengeGiftPage(Window_S3ChallengeGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;

            pageBg = pageGo.FindChildComponent<Image>("Background");
            frontTf = pageGo.FindChild("Background/Image").transform;
            text = pageGo.FindChildComponent<TextMeshProUGUI>("Label");
            pageGo.FindChildComponent<GameButton>("Background").onEnableClick.AddListener(OnClickButton);
        }

        /// <summary>
        /// openTime is read in milliseconds and converted to seconds remaining before formatting. A
        /// value of zero or below clears the label.
        /// </summary>
        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                int endTime = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(endTime);
            }
            else
            {
                text.text = string.Empty;
            }
        }

        private void OnClickButton()
        {
            // Loads the tab's pack only if the window accepted the selection, so countdown tabs
            // beyond GiftCount ignore clicks.
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        //传入当前选择页下标 和 当页开放的邮包数量
        public void SelectPage(int selectPage, int activetePage)
        {
            // For example, with 2 open packs, tab 3 shows its countdown label, hides the front
            // image and uses the frame-198 sprite. Tabs 1 and 2 do the reverse. The selected tab
            // gets scale 1 and height 133, and the others get 0.8 and 120.
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            string spriteName = pageIndex > activetePage ? "Ui_Sell_frame_198" : "Ui_Sell_frame_197";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.WindowTypePreventCache, spriteName);
            float scale = (selectPage == pageIndex) ? 1f : 0.8f;
            frontTf.localScale = Vector3.one * scale;
            Vector2 rectSize = pageBg.rectTransform.sizeDelta;
            rectSize.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = rectSize;
            if (selectPage == pageIndex)
            {
                // Passing false keeps the effect's local offset, so it moves to the same relative
                // spot on the selected tab.
                window.selectEffectTf.transform.SetParent(pageGo.transform, false);
            }
        }
    }
}
