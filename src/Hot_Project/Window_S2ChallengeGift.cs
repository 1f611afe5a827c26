/*
 * Shows a limited-stock special gift, with up to five tabs for the gifts of the new-special type
 * held in GiftModel. OnInit builds the tabs and finds the widgets. OnOpen hooks the timer, the
 * buttons and the gift-update notification, picks a gift, fills countdowns on empty tabs and
 * selects a tab; OnClose removes those hooks. The gift record, its sell config and its shop item
 * are set together from one gift sn and feed UpdateView, which draws title, stock, price, rewards
 * and end time. Tab clicks go through SelectPage and then UpdateGiftData, and the timer refreshes
 * countdowns and closes the window on expiry or after a failed open.
 */
namespace Hot_Project
{
    using HotMsg;
    using msg;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class Window_S2ChallengeGift : UIWindow
    {
        /// <summary>
        /// Gifts of the new-special type, reloaded on every open; tab N maps to index N-1, and the
        /// list's size is GiftCount.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfos = new List<msg.DGiftInfo>();
        private List<S2ChallengeGiftPage> pageList;
        /// <summary>
        /// One-based selected tab; it keeps its value between openings so that reopening can return
        /// to the same gift.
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
        private TextMeshProUGUI Text_Diamond1;
        private TextMeshProUGUI Text_Diamond2;
        private GameObject awardItemParent;
        private GameObject awardItemPrefab;
        /// <summary>
        /// Public so each tab can reparent this effect under itself when it becomes selected.
        /// </summary>
        public Transform selectEffectTf;
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        private ConfSell m_ConfSell;
        private msg.DGiftInfo m_DGiftInfo;
        private ShopGemsItem m_ShopGemsItem;
        /// <summary>
        /// Ascending sns of gifts not yet held in the current gift's group, whose times drive the
        /// countdowns on tabs past GiftCount.
        /// </summary>
        private List<int> willOpenSellSnList = new List<int>();
        /// <summary>
        /// Set when OnOpen throws; SetEndTime then closes the window on the next tick.
        /// </summary>
        private bool isHaveException;
        /// <summary>
        /// Remaining purchases (limit minus bought), computed in UpdateView and read by the voucher
        /// view.
        /// </summary>
        private int m_Instock;

        public Window_S2ChallengeGift()
        {
        }

        /// <summary>
        /// In the Windows or macOS editor a GM command carrying the sn is sent before the normal
        /// recharge order. Afterwards the purchase is recorded, and a show event is also recorded
        /// when a sell config is given.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
                {
                    CSGmCmd send = new CSGmCmd {
                        operateType = 0x19
                    };
                    send.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(send, false);
                }
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Rejects tab numbers above the gift count, so empty tabs cannot be selected. Otherwise it
        /// stores the number and restyles every tab, passing GiftCount as the highest tab that
        /// holds a gift. Example: with 3 gifts, SelectPage(4) returns false and SelectPage(2)
        /// returns true.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > this.GiftCount)
            {
                return false;
            }
            this.currentPage = index;
            foreach (S2ChallengeGiftPage page in this.pageList)
            {
                page.SelectPage(this.currentPage, this.GiftCount);
            }
            return true;
        }

        /// <summary>
        /// Does nothing if the config's sn has no drop data. Both diamond labels get the same
        /// localized text, because only one reward group is visible. Group1 is shown when there are
        /// no bonus items, and Group2 with its item list otherwise.
        /// </summary>
        private void SetAwardItems()
        {
            msg.DDropInfo giftDrop = Singleton<GiftModel>.Instance.GetGiftDrop(this.m_ConfSell.sn);
            if (giftDrop != null)
            {
                this.Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(this.m_ConfSell.itemDesc[0], new object[0]), giftDrop.diamond);
                this.Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(this.m_ConfSell.itemDesc[0], new object[0]), giftDrop.diamond);
                int count = giftDrop.bonus.Count;
                this.Reward_Group1.SetActive(count <= 0);
                this.Reward_Group2.SetActive(count > 0);
                // Clears the old item views first, so that repeated refreshes do not pile up
                // copies.
                UnityUtil.ClearChildrenImmediate(this.awardItemParent.transform);
                for (int i = 0; i < count; i++)
                {
                    msg.DBonus bonus = giftDrop.bonus[i];
                    this.CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1f);
                }
            }
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale)
        {
            UGUIHelper.AddChild(this.awardItemParent, this.awardItemPrefab, true).GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1, false, -1f);
        }

        /// <summary>
        /// dispearTime is divided by 1000 and the current timestamp is subtracted from it. A
        /// negative result or a missing gift hides the window. A failed open also hides it, even
        /// when a time was shown.
        /// </summary>
        private void SetEndTime()
        {
            if (this.m_DGiftInfo != null)
            {
                int leftSeconds = ((int) (this.m_DGiftInfo.dispearTime / 0x3e8L)) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (leftSeconds >= 0)
                {
                    this.Text_Time.text = TimeHelper.ToTimeText4(leftSeconds);
                }
                else
                {
                    this.HideWindow();
                }
            }
            else
            {
                this.HideWindow();
            }
            if (this.isHaveException)
            {
                this.HideWindow();
            }
        }

        /// <summary>
        /// Runs only when both the sell config and the gift record are present. After drawing the
        /// title and the stock, it redraws the voucher buttons, the rewards and the end time.
        /// </summary>
        private void UpdateView()
        {
            if ((this.m_ConfSell != null) && (this.m_DGiftInfo != null))
            {
                this.Text_Title.text = LanguageManager.Instance.GetLanguageText(this.m_ConfSell.name, new object[0]);
                this.Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor2));
                this.Text_Title.outlineColor = CommonUtil.GetColorFromHtml(this.m_ConfSell.nameColor3);
                // Example: with a limit of 3 and 1 bought, stock is 2, so the stock text shows and
                // buying is enabled; with 3 bought, stock is 0, so the stock text hides and the
                // button shows the sold-out text.
                this.m_Instock = this.m_ConfSell.limitNum - this.m_DGiftInfo.buyedAmount;
                this.Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", new object[] { this.m_Instock });
                this.Text_Stock.gameObject.SetActive(this.m_Instock > 0);
                this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                if (this.m_Instock <= 0)
                {
                    this.Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt", new object[0]);
                }
                else if (this.m_ShopGemsItem != null)
                {
                    this.Text_Confirm.text = this.m_ShopGemsItem.uiPrice;
                }
                this.UpdateVoucherView();
                this.SetAwardItems();
                this.SetEndTime();
            }
        }

        /// <summary>
        /// The voucher button replaces the confirm button only when the voucher switch is on, a
        /// shop item exists and the player can pay its voucher price. In every other case the
        /// confirm button shows and the voucher button hides. Both buttons are enabled only while
        /// stock remains.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                if (this.m_ShopGemsItem != null)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(this.m_ShopGemsItem.voucherPrice))
                    {
                        this.GameButton_Confirm.gameObject.SetActive(false);
                        this.GameButton_VoucherBuy.gameObject.SetActive(true);
                        this.GameButton_VoucherBuy.SetButtonEnable(this.m_Instock > 0);
                        this.Text_VoucherPrice.text = (this.m_Instock > 0) ? this.m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt", new object[0]);
                        // Rebuilds the layout after the price text changes, so that the button
                        // fits its new text.
                        this.mUILayoutResize4Voucher.ForceRebuildLayout();
                    }
                    else
                    {
                        this.GameButton_Confirm.gameObject.SetActive(true);
                        this.GameButton_VoucherBuy.gameObject.SetActive(false);
                        this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                    }
                }
                else
                {
                    this.GameButton_Confirm.gameObject.SetActive(true);
                    this.GameButton_VoucherBuy.gameObject.SetActive(false);
                    this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
                }
            }
            else
            {
                this.GameButton_VoucherBuy.gameObject.SetActive(false);
                this.GameButton_Confirm.gameObject.SetActive(true);
                this.GameButton_Confirm.SetButtonEnable(this.m_Instock > 0);
            }
        }

        /// <summary>
        /// Undoes each subscription made in OnOpen. It then drops any queued special-gift message
        /// and lets the queue show its next message before the window is disposed.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= new System.Action(this.OnUpdate);
            this.GameButton_Close.onEnableClick.RemoveListener(new UnityAction(this.OnCloseClick));
            this.GameButton_Confirm.onEnableClick.RemoveListener(new UnityAction(this.OnConfirmClick));
            this.GameButton_VoucherBuy.onEnableClick.RemoveListener(new UnityAction(this.OnClickVoucherPay));
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", new NotificationManager.MsgCallbackForVoid(this.OnUpdateGift));
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.NEW_SHOW_SPECIAL_GIFT);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(base.Id);
            base.Dispose(null);
        }

        /// <summary>
        /// Creates the tabs as Page1 through Page5 with one-based numbers, so pageList[i] holds tab
        /// i+1.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            base.Effect = new ScaleBackEffect();
            this.pageList = new List<S2ChallengeGiftPage>();
            for (int i = 1; i <= 5; i++)
            {
                GameObject subGo = base.FindChild(string.Format("Button_Group/Page{0}", i), null);
                S2ChallengeGiftPage item = new S2ChallengeGiftPage(this, subGo, i);
                this.pageList.Add(item);
            }
            this.Text_Time = base.FindChildComponent<TextMeshProUGUI>("Time/Item/Text", null);
            this.Text_Title = base.FindChildComponent<TextMeshProUGUI>("Title", null);
            this.Text_Stock = base.FindChildComponent<TextMeshProUGUI>("StockText", null);
            this.GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close", null);
            this.GameButton_Confirm = base.FindChildComponent<GameButton>("GameButton_Confirm", null);
            this.Text_Confirm = base.FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text", null);
            this.Reward_Group1 = base.FindChild("Rect_Reward/Group1", null);
            this.Reward_Group2 = base.FindChild("Rect_Reward/Group2", null);
            this.Text_Diamond1 = base.FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text", null);
            this.Text_Diamond2 = base.FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text", null);
            this.awardItemParent = base.FindChild("Rect_Reward/Group2/Items", null);
            this.awardItemPrefab = base.FindChild("Rect_Reward/Group2/Item", null);
            this.selectEffectTf = base.FindChild("effect_S2ChallengeGift_2", null).transform;
            this.GameButton_VoucherBuy = base.FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy", null);
            this.Text_VoucherPrice = base.FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice", null);
            this.mUILayoutResize4Voucher = base.FindChildComponent<UILayoutResize>("VoucherPayItem", null);
        }

        /// <summary>
        /// The whole setup runs inside try, so that any failure is logged and marks the window for
        /// closing instead of propagating.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            try
            {
                int num;
                this.isHaveException = false;
                // The timer is hooked first, so that OnUpdate still runs and closes the window if
                // a later step throws.
                RunTimer.Instance.OnUpdate += new System.Action(this.OnUpdate);
                this.GameButton_Close.onEnableClick.AddListener(new UnityAction(this.OnCloseClick));
                this.GameButton_Confirm.onEnableClick.AddListener(new UnityAction(this.OnConfirmClick));
                this.GameButton_VoucherBuy.onEnableClick.AddListener(new UnityAction(this.OnClickVoucherPay));
                NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", new NotificationManager.MsgCallbackForVoid(this.OnUpdateGift));
                this.m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.GIFT_NEW_SPECIAL);
                // currentPage is clamped to GiftCount before it is used as a list index, because
                // the list may have shrunk since the last opening.
                if (this.currentPage > 0)
                {
                    this.currentPage = (this.currentPage <= this.GiftCount) ? this.currentPage : this.GiftCount;
                    int index = this.currentPage - 1;
                    if (this.GiftCount > index)
                    {
                        this.m_DGiftInfo = this.m_DGiftInfos[index];
                        this.m_ConfSell = ConfSell.Get(this.m_DGiftInfo.sn);
                        this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
                    }
                }
                // Falls back to a scan when nothing was chosen, no config was found, or the chosen
                // gift is sold out.
                if (((this.m_DGiftInfo == null) || (this.m_ConfSell == null)) || (this.m_DGiftInfo.buyedAmount >= this.m_ConfSell.limitNum))
                {
                    // Scans from the last gift backwards. With no prior choice it first takes the
                    // last gift, then replaces it with the first gift found that still has stock
                    // and stops there. Example: with [A in stock, B in stock, C sold out] and
                    // nothing chosen, it takes C, then B, and stops on B.
                    for (num = this.m_DGiftInfos.Count - 1; num >= 0; num--)
                    {
                        msg.DGiftInfo info = this.m_DGiftInfos[num];
                        ConfSell sell = ConfSell.Get(info.sn);
                        if ((this.m_DGiftInfo == null) || (info.buyedAmount < sell.limitNum))
                        {
                            this.m_DGiftInfo = info;
                            this.m_ConfSell = sell;
                            // The shop item is updated along with the chosen gift.
                            this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
                            if (info.buyedAmount < sell.limitNum)
                            {
                                break;
                            }
                        }
                    }
                }
                if (this.m_ConfSell != null)
                {
                    this.willOpenSellSnList.Clear();
                    List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                    if (willOpenSnList != null)
                    {
                        foreach (int current in willOpenSnList)
                        {
                            if (Singleton<GiftModel>.Instance.GetGift(current) == null)
                            {
                                ConfSell sell2 = ConfSell.Get(current);
                                // Keeps only sns that are not yet held, that share the current
                                // gift's group and whose config type matches 0x4b1.
                                if (((sell2 != null) && (this.m_ConfSell.group == sell2.group)) && (sell2.type == 0x4b1))
                                {
                                    this.willOpenSellSnList.Add(current);
                                }
                            }
                        }
                        ListUtil.Sort<int>(this.willOpenSellSnList, new Func<int, int, int>((a, b) => a.CompareTo(b)));
                    }
                }
                int snIndex = 0;
                // Fills only the tabs after the last gift, taking upcoming sns in order and using
                // 0 once they run out. Example: with 2 gifts and upcoming sns [7, 9], pageList[2]
                // counts down to 7, pageList[3] to 9, and pageList[4] gets the time for sn 0.
                for (int pageIndex = this.GiftCount; pageIndex < 5; pageIndex++)
                {
                    num = 0;
                    if (this.willOpenSellSnList.Count > snIndex)
                    {
                        num = this.willOpenSellSnList[snIndex];
                    }
                    long willOpenGiftTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(num);
                    this.pageList[pageIndex].SetPageText(willOpenGiftTime);
                    snIndex++;
                }
                // The sell config's priority is used as the tab number. If no config was found
                // this throws, and the catch below handles it.
                this.SelectPage(this.m_ConfSell.priority);
                this.UpdateView();
            }
            catch (Exception exception1)
            {
                LogUtil.LogError(exception1.Message);
                this.isHaveException = true;
            }
        }

        /// <summary>
        /// Opens the voucher payment window for the current shop item and passes this window's Id
        /// so that the payment window can return here.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (this.m_ShopGemsItem != null)
            {
                Window_VoucherPayScript.Param userData = new Window_VoucherPayScript.Param {
                    ShopGemsItem = this.m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = base.Id
                };
                WindowManager.ShowWindow(0x909, userData, null, -1, AlignType.Center);
            }
        }

        private void OnCloseClick()
        {
            this.HideWindow();
        }

        private void OnConfirmClick()
        {
            this.BuyCollection(this.m_ShopGemsItem, this.m_ConfSell);
        }

        /// <summary>
        /// Works only on every tenth frame. It refreshes the countdowns on the tabs past the gift
        /// count in the same order as OnOpen, then checks the end time.
        /// </summary>
        private void OnUpdate()
        {
            if ((Time.frameCount % 10) == 0)
            {
                int snIndex = 0;
                for (int pageIndex = this.GiftCount; pageIndex < 5; pageIndex++)
                {
                    int sn = (this.willOpenSellSnList.Count > snIndex) ? this.willOpenSellSnList[snIndex] : 0;
                    this.pageList[pageIndex].SetPageText(Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn));
                    snIndex++;
                }
                this.SetEndTime();
            }
        }

        /// <summary>
        /// Redraws with the gift already chosen; it does not reload the gift list or choose a gift
        /// again.
        /// </summary>
        private void OnUpdateGift()
        {
            this.UpdateView();
        }

        /// <summary>
        /// Called by a tab after SelectPage accepts its number. It clamps currentPage and loads the
        /// gift, config and shop item at index currentPage-1 from the list loaded in OnOpen, then
        /// redraws.
        /// </summary>
        public void UpdateGiftData()
        {
            this.currentPage = (this.currentPage <= this.GiftCount) ? this.currentPage : this.GiftCount;
            int index = this.currentPage - 1;
            this.m_DGiftInfo = this.m_DGiftInfos[index];
            this.m_ConfSell = ConfSell.Get(this.m_DGiftInfo.sn);
            this.m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(this.m_DGiftInfo.sn);
            this.UpdateView();
        }

        /// <summary>
        /// Records a close event for the current sell config when one exists, then hides the window
        /// by its numeric id.
        /// </summary>
        private void HideWindow()
        {
            if (this.m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(this.m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(0x9db);
        }

        private int GiftCount =>
            this.m_DGiftInfos.Count;
    }
}
