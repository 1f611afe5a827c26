/*
 * Drives a tiered gift-purchase window whose gift list is split into two parts: the last entry is
 * a fixed bottom offer, and the entries before it are tiers reached through up to five page tabs.
 * OnData loads the list, picks a starting tier, labels locked tabs with countdowns to upcoming
 * gifts, then draws the middle and bottom panels. Tab clicks in NewBabylonTowerGiftPage call back
 * into SelectPage and then UpdateGiftData, which reloads the selected tier's config and redraws.
 * Every tenth frame the countdown refreshes, and the window closes itself once the selected tier's
 * time runs out. OnClose undoes the timer, button and notification subscriptions made in OnData.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewBabylonTowerGift : UIWindow
    {
        /// <summary>
        /// Number of tier entries, excluding the final bottom entry. For example, a list of 4 gives
        /// 3 tiers on pages 1 to 3, and the bottom gift at index 3.
        /// </summary>
        private int GiftCount => m_DGiftInfos.Count - 1;

        /// <summary>
        /// Finds every widget once. The loop expects children named Page1 to Page5, and the list
        /// index of each page is one less than its page number.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            pageList = new List<NewBabylonTowerGiftPage>();
            for (int i = 1; i <= MaxCount; i++)
            {
                var pageGo = FindChild($"Button_Group/Page{i}");
                var page = new NewBabylonTowerGiftPage(this, pageGo, i);
                pageList.Add(page);
            }

            Text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Title");
            Text_Time_Middle = FindChildComponent<TMPro.TextMeshProUGUI>("TextTimeMiddle/Item/Text");
            Text_Stock_Middle = FindChildComponent<TMPro.TextMeshProUGUI>("TextStockMiddle");
            Text_Time_Bottom = FindChildComponent<TMPro.TextMeshProUGUI>("TextTimeBottom/Item/Text");
            Text_Stock_Bottom = FindChildComponent<TMPro.TextMeshProUGUI>("TextStockBottom");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Confirm_Middle = FindChildComponent<GameButton>("GameButton_Confirm_Middle");
            GameButton_Confirm_Bottom = FindChildComponent<GameButton>("GameButton_Confirm_Bottom");
            Text_Confirm_Middle = FindChildComponent<TMPro.TextMeshProUGUI>("GameButton_Confirm_Middle/Text");
            Text_Confirm_Bottom = FindChildComponent<TMPro.TextMeshProUGUI>("GameButton_Confirm_Bottom/Text");
            GameButton_Confirm_Bottom_Image = FindChild("GameButton_Confirm_Bottom/Image");
            Text_Sold_Out = FindChildComponent<TMPro.TextMeshProUGUI>("GameButton_Confirm_Bottom/Text_Sold_Out");
            Reward_Group1 = FindChild("Rect_Reward/Group1");
            Reward_Group2 = FindChild("Rect_Reward/Group2");
            Reward_Group3 = FindChild("Rect_Reward/Group3");
            Reward_Group4 = FindChild("Rect_Reward/Group4");
            Text_Diamond1 = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
            Text_Diamond2 = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
            awardItemParent = FindChild("Rect_Reward/Group2/Items");
            awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
            awardItemPrefabBottom = FindChild("Rect_Reward_Buttom/Item");
            awardItemParentBottom = FindChild("Rect_Reward_Buttom/Items");
            awardBottomBg2 = FindChild("Rect_Reward_Buttom/Rect_Effect/Image_Bg2");
            awardBottomBg1 = FindChild("Rect_Reward_Buttom/Rect_Effect/Image_Bg1");

            // Shared highlight effect that the selected page reparents under itself, which is why
            // the field is public.
            selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TMPro.TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");

            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        /// <summary>
        /// Subscriptions made here are undone in OnClose. All drawing is skipped when the gift list
        /// is null or empty.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.AddListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.AddListener(OnConfirmClickBottom);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.Gift_1209);
            if (m_DGiftInfos != null && m_DGiftInfos.Count > 0)
            {
                // The bottom offer is always the last list entry, independent of which tier is
                // selected.
                _DGiftInfoBottom = m_DGiftInfos[GiftCount];
                _ConfSellBottom = ConfSell.Get(_DGiftInfoBottom.sn);
                _ShopGemsItemBottom = Singleton<ShopModel>.Instance.GetShopGemsItem(_DGiftInfoBottom.sn);

                // A non-zero currentPage is a 1-based page kept in the field, so its gift is at
                // index currentPage - 1.
                if (currentPage > 0)
                {
                    int lastGiftIndex = currentPage - 1;
                    SetIniteViewData(currentPage, m_DGiftInfos[lastGiftIndex]);
                }
                else
                {
                    // Scans from the highest tier down and stops at the first one with stock left.
                    // For example, with 3 tiers where index 2 has bought 2 of a limit of 2 and
                    // index 1 has bought 0 of 1, page 2 is chosen.
                    for (int i = GiftCount - 1; i >= 0; i--)
                    {
                        DGiftInfo dGiftInfo = m_DGiftInfos[i];
                        ConfSell confSell = ConfSell.Get(dGiftInfo.sn);
                        if (dGiftInfo.buyedAmount < confSell.limitNum)
                        {
                            SetIniteViewData(i + 1, dGiftInfo);
                            break;
                        }
                    }

                    // If every tier is sold out, the scan sets nothing and this falls back to the
                    // highest tier. With only one entry in the list there is no tier to fall back to.
                    if (m_ConfSell == null && GiftCount > 0)
                    {
                        var dGiftInfo = m_DGiftInfos[GiftCount - 1];
                        SetIniteViewData(GiftCount, dGiftInfo);
                    }
                }

                // Collects upcoming gifts for the locked tabs: the gift must not be present in the
                // model yet, and must share the current tier's group and be of the same gift type.
                List<int> willOpenSnList = Singleton<GiftModel>.Instance.GetWillOpenSnList();
                if (willOpenSnList != null)
                {
                    List<int> willOpenSellSnList = new List<int>();
                    foreach (int sn in willOpenSnList)
                    {
                        DGiftInfo dGiftInfo = Singleton<GiftModel>.Instance.GetGift(sn);
                        if (dGiftInfo == null)
                        {
                            var confSell = ConfSell.Get(sn);
                            if (confSell != null && m_ConfSell != null && m_ConfSell.group == ConfSell.Get(sn).group && ConfSell.Get(sn).type == (int)GiftType.Gift_1209)
                            {
                                willOpenSellSnList.Add(sn);
                            }
                        }
                    }

                    if (willOpenSellSnList != null && willOpenSellSnList.Count > 0)
                    {
                        this.willOpenSellSnList.Clear();
                        this.willOpenSellSnList.AddRange(willOpenSellSnList);
                        // Ascending sn order decides which upcoming gift each locked tab shows.
                        ListUtil.Sort(this.willOpenSellSnList, (a, b) => { return a.CompareTo(b); });
                        int count = this.willOpenSellSnList.Count;
                        int bottomIndex = GiftCount;
                        // Locked tabs start right after the last tier. With 2 tiers and 3 upcoming
                        // sns, pageList[2], [3] and [4] (pages 3 to 5) get countdowns, and the
                        // loop stops at MaxCount even if more are upcoming.
                        for (int i = bottomIndex; i < MaxCount && i - bottomIndex < count; i++)
                        {
                            int sn = this.willOpenSellSnList[i - bottomIndex];
                            long openTime = Singleton<GiftModel>.Instance.GetWillOpenGiftTime(sn);
                            pageList[i].SetPageText(openTime);
                        }
                    }
                }

                // If no tier was chosen, currentPage is still 0, so no page is highlighted and
                // UpdateView draws nothing because m_ConfSell is null.
                SelectPage(currentPage);
                UpdateView();
                UpdateBottomInfo();
                ShowBottomReward();
            }
        }

        /// <summary>
        /// Records the chosen page and caches its gift, config and shop item, which UpdateView and
        /// the buy handlers later read.
        /// </summary>
        private void SetIniteViewData(int pageIndex, DGiftInfo dGiftInfo)
        {
            currentPage = pageIndex;
            this.m_DGiftInfo = dGiftInfo;
            m_ConfSell = ConfSell.Get(dGiftInfo.sn);
            m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(dGiftInfo.sn);
        }

        /// <summary>
        /// Fills the bottom reward row from the bottom gift's drop. Both background images are
        /// shown only when there are fewer than 2 bonus entries.
        /// </summary>
        private void ShowBottomReward()
        {
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(_ConfSellBottom.sn);
            if (dDropInfo != null)
            {
                {
                    awardBottomBg2.SetActive(dDropInfo.bonus.Count < 2);
                    awardBottomBg1.SetActive(dDropInfo.bonus.Count < 2);
                }
                CreateItem(dDropInfo.bonus, awardItemPrefabBottom, awardItemParentBottom);

            }
        }

        /// <summary>
        /// Stock is the limit minus the amount bought, for example 3 - 1 = 2. At 0 or below, the
        /// stock label and the button are turned off and the price is replaced by a sold-out text.
        /// </summary>
        private void UpdateBottomInfo()
        {
            if (_DGiftInfoBottom != null)
            {
                int stock = _ConfSellBottom.limitNum - _DGiftInfoBottom.buyedAmount;
                Text_Stock_Bottom.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stock);
                Text_Stock_Bottom.gameObject.SetActive(stock > 0);
                GameButton_Confirm_Bottom.SetButtonEnable(stock > 0);
                if (stock > 0)
                {
                    if (_ShopGemsItemBottom != null)
                    {
                        Text_Confirm_Bottom.text = _ShopGemsItemBottom.showPrice;
                    }
                }
                else
                {
                    Text_Confirm_Bottom.gameObject.SetActive(false);
                    GameButton_Confirm_Bottom_Image.SetActive(false);
                    Text_Sold_Out.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }

                // dispearTime is divided by 1000 to compare it with CurrentTimestamp, for example
                // 90000 / 1000 - 30 = 60 seconds left. An expired bottom offer only stops its
                // countdown, unlike the middle tier, which closes the window.
                int remainTime = (int) (_DGiftInfoBottom.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (remainTime >= 0)
                {
                    Text_Time_Bottom.text = TimeHelper.ToTimeText4(remainTime);
                }
            }
            else
            {
                // Reached when the bottom gift is missing, which closes the window.
                HideWindow();
            }
        }

        /// <summary>
        /// Redraws both panels from the cached gift objects. The gift list itself is not fetched
        /// again.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateView();
            UpdateBottomInfo();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm_Middle.onEnableClick.RemoveListener(OnConfirmClickMiddle);
            GameButton_Confirm_Bottom.onEnableClick.RemoveListener(OnConfirmClickBottom);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
            // Drops the queued message for this window and then lets the queue check what to show
            // next for this window Id.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.S2ChallengeGift);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Throttles the countdown to every tenth frame, not every frame.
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
        /// Accepts only indices up to GiftCount, so locked tabs for upcoming gifts cannot be
        /// selected. The return value tells the tab whether to reload gift data. All pages are
        /// restyled, because each compares itself with the new selection.
        /// </summary>
        public bool SelectPage(int index)
        {
            if (index > GiftCount)
            {
                return false;
            }

            currentPage = index;
            for (int i = 0; i < pageList.Count; i++)
            {
                pageList[i].SelectPage(currentPage, GiftCount);
            }

            return true;
        }

        /// <summary>
        /// Clamps the page to the last tier and then reloads the cached gift, config and shop item
        /// for it. The clamp assumes currentPage is at least 1, since index is currentPage - 1.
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

        /// <summary>
        /// Redraws only when both the config and the gift are present. ShowMiddleInfo must run
        /// before UpdateVoucherView, because it computes m_Instock, which the voucher logic reads.
        /// </summary>
        private void UpdateView()
        {
            if (m_ConfSell != null && m_DGiftInfo != null)
            {
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TMP VertexGradient takes top-left, top-right, bottom-left and bottom-right
                // colors, so nameColor1 fills the top of the title and nameColor2 fills the
                // bottom.
                Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

                ShowMiddleInfo();
                UpdateVoucherView();
                SetAwardItems();
                SetEndTime();
            }
        }

        /// <summary>
        /// Chooses between the normal buy button and the voucher button. The voucher button appears
        /// only when the switch is on, a shop item exists and the player can pay with a voucher at
        /// that price. Every path enables its button only while m_Instock is above 0.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm_Middle.gameObject.SetActive(true);
                GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = (m_Instock > 0) ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Forces a layout rebuild after the price text changes, so the voucher item
                    // resizes to fit the new text.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm_Middle.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                GameButton_Confirm_Middle.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
            }
        }

        /// <summary>
        /// Caches m_Instock for later use. The middle button shows uiPrice, while the bottom button
        /// uses showPrice.
        /// </summary>
        private void ShowMiddleInfo()
        {
            m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
            Text_Stock_Middle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
            Text_Stock_Middle.gameObject.SetActive(m_Instock > 0);
            GameButton_Confirm_Middle.SetButtonEnable(m_Instock > 0);
            if (m_Instock > 0)
            {
                if (m_ShopGemsItem != null)
                {
                    Text_Confirm_Middle.text = m_ShopGemsItem.uiPrice;
                }
            }
            else
            {
                Text_Confirm_Middle.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            }
        }

        /// <summary>
        /// Both diamond labels are formatted from the first itemDesc key using the drop's diamond
        /// count. Which reward group is shown depends on the diamond amount and the number of bonus
        /// entries.
        /// </summary>
        private void SetAwardItems()
        {
            DDropInfo dDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
            if (dDropInfo != null)

            {
                Text_Diamond1.text = String.Format(
                    LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]),
                    dDropInfo.diamond);

                Text_Diamond2.text = String.Format(
                    LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]),
                    dDropInfo.diamond);

                int itemCount = dDropInfo.bonus.Count;
                // With diamonds, Group1 is for diamonds only and Group2 is for diamonds plus
                // items. awardItemParent and awardItemPrefab are shared fields, so each branch
                // points them at its own group again.
                if (dDropInfo.diamond > 0)
                {
                    awardItemParent = FindChild("Rect_Reward/Group2/Items");
                    awardItemPrefab = FindChild("Rect_Reward/Group2/Item");
                    Reward_Group1.SetActive(itemCount <= 0);
                    Reward_Group2.SetActive(itemCount > 0);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    if (itemCount > 0)
                    {
                        CreateItem(dDropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
                else
                {
                    Reward_Group1.SetActive(false);
                    Reward_Group2.SetActive(false);
                    Reward_Group3.SetActive(false);
                    Reward_Group4.SetActive(false);
                    // Without diamonds and with, for example, 3 bonus entries, Group4 places the
                    // first entry in NoDiamond using Item1 and the other two in Items. A single
                    // entry uses Group3.
                    if (itemCount > 1)
                    {
                        Reward_Group4.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group4/Items");
                        var parentMid = FindChild("Rect_Reward/Group4/NoDiamond");
                        awardItemPrefab = FindChild("Rect_Reward/Group4/Item");
                        var prefab2 = FindChild("Rect_Reward/Group4/Item1");
                        CreateItem(dDropInfo.bonus, awardItemPrefab, awardItemParent, parentMid, prefab2);
                    }
                    else
                    {
                        Reward_Group3.SetActive(true);
                        awardItemParent = FindChild("Rect_Reward/Group3/Items");
                        awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
                        CreateItem(dDropInfo.bonus, awardItemPrefab, awardItemParent);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the target containers immediately before filling them, so repeated redraws do not
        /// stack old items. When parentMid is given, only entry 0 goes there, using prefab2.
        /// </summary>
        private void CreateItem(List<DBonus> list, GameObject prefab, GameObject parent, GameObject parentMid = null, GameObject prefab2 = null)
        {
            int count = list.Count;
            UnityUtil.ClearChildrenImmediate(parent.transform);
            if (parentMid != null)
            {
                UnityUtil.ClearChildrenImmediate(parentMid.transform);
            }

            for (int i = 0; i < count; i++)
            {
                var info = list[i];
                if (parentMid != null && i == 0)
                {
                    CreateAwardItem(info.type, info.amountType, info.amount, 1.0f, prefab2, parentMid);
                }
                else
                {
                    CreateAwardItem(info.type, info.amountType, info.amount, 1.0f, prefab, parent);
                }
            }
        }

        /// <summary>
        /// Updates the middle countdown. The window closes when the selected tier has no gift or
        /// its time has passed.
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                int remainTime = (int) (m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (remainTime >= 0)
                {
                    Text_Time_Middle.text = TimeHelper.ToTimeText4(remainTime);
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
        /// Logs a show event for the current tier, when there is one, before hiding the window.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0);
            }

            WindowManager.HideWindow(Id);
        }

        /// <summary>
        /// Instantiates the prefab under the parent and passes its values to the AwardItemScript1
        /// component on the new object.
        /// </summary>
        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, GameObject prefab, GameObject parent)
        {
            var iconItem = UGUIHelper.AddChild(parent, prefab).GetComponent<AwardItemScript1>();
            iconItem.SetItemData(type, itemId, itemNum, scale);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnConfirmClickMiddle()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// The bottom offer is paid in gems rather than through a recharge order. Its showPrice is
        /// parsed as a whole gem count, and if the player has fewer gems, a top-up prompt opens
        /// instead of sending the buy request.
        /// </summary>
        private void OnConfirmClickBottom()
        {
            int price = int.Parse(_ShopGemsItemBottom.showPrice);
            if (PlayerModel.Instance.Gem < price)
            {
                GemNotEnoughTip();
            }
            else
            {
                CSBuyNoRechargeGift msg = new CSBuyNoRechargeGift();
                msg.sn = _ShopGemsItemBottom.sn;
                Functions.Net.Send(msg, true);
            }
        }



        /// <summary>
        /// Confirming opens the gem shop. Closing that shop then opens Window_BabylonTowerNewInfo,
        /// not this window.
        /// </summary>
        private void GemNotEnoughTip()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_BabylonTowerNewInfo, null, null, -1, AlignType.Screen);
                        }
                    }, null, -1, AlignType.Screen);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.BuyDiamant,
                OKID = "insufficient_gems_panel_btn_001"
            }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Does nothing without a shop item. In the Windows or macOS editor it also sends a GM
        /// command carrying the item's sn before the recharge order is requested and the buy and
        /// show events are logged.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    HotMsg.CSGmCmd csQueryItemInfo = new HotMsg.CSGmCmd
                    {
                        operateType = 25
                    };
                    csQueryItemInfo.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csQueryItemInfo, false);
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
        /// Opens the voucher payment window for the current tier, passing this window's Id as the
        /// window to return to.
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
                }, null, -1, AlignType.Screen);
            }
        }

        /// <summary>
        /// The last entry is the bottom offer, and the earlier entries are the tiers in page order.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        private List<int> willOpenSellSnList = new List<int>();
        private List<NewBabylonTowerGiftPage> pageList;
        /// <summary>
        /// 1-based selected page; 0 means no tier is selected.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Page count, matching the Page1 to Page5 lookup in OnInit and bounding the locked-tab
        /// loop in OnData.
        /// </summary>
        private int MaxCount = 5;
        private TMPro.TextMeshProUGUI Text_Title, Text_Time_Middle, Text_Stock_Middle,
            Text_Time_Bottom, Text_Stock_Bottom;

        private GameButton GameButton_Close, GameButton_Confirm_Middle, GameButton_Confirm_Bottom;
        private TMPro.TextMeshProUGUI Text_Confirm_Middle, Text_Confirm_Bottom, Text_Diamond1, Text_Diamond2;
        private GameObject GameButton_Confirm_Bottom_Image;
        private GameObject Reward_Group1, Reward_Group2, Reward_Group3, Reward_Group4;
        private GameObject awardItemParent, awardItemParentBottom;
        private GameObject awardItemPrefabBottom, awardBottomBg1, awardBottomBg2, awardItemPrefab;
        public Transform selectEffectTf;
        TMPro.TextMeshProUGUI Text_Sold_Out;

        private GameButton GameButton_VoucherBuy;
        private TMPro.TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private ConfSell m_ConfSell; 
        private ConfSell _ConfSellBottom; 

        private DGiftInfo m_DGiftInfo; 
        private DGiftInfo _DGiftInfoBottom; 

        private ShopGemsItem m_ShopGemsItem; 
        private ShopGemsItem _ShopGemsItemBottom; 

        /// <summary>
        /// Stock left for the selected tier. It is written by ShowMiddleInfo and read by
        /// UpdateVoucherView.
        /// </summary>
        private int m_Instock;
    }

    /// <summary>
    /// One page tab. It keeps its own 1-based index and calls back into the owning window when
    /// clicked.
    /// </summary>
    public class NewBabylonTowerGiftPage
    {
        public NewBabylonTowerGiftPage(Window_NewBabylonTowerGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            text = GameObjectUtil.FindChildComponent<TMPro.TextMeshProUGUI>(pageGo, "Label");
            GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background").onEnableClick.AddListener(OnClickButton);
        }

        /// <summary>
        /// Shows a countdown on a locked tab. openTime is in milliseconds, so openTime / 1000 equal
        /// to the current timestamp plus 3600 gives 3600 seconds. A value of 0 or less clears the
        /// label.
        /// </summary>
        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                int remainTime = (int) (openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(remainTime);
            }
            else
            {
                text.text = string.Empty;
            }
        }

        /// <summary>
        /// Reloads gift data only if the window accepted the selection, so clicks on locked tabs do
        /// nothing.
        /// </summary>
        private void OnClickButton()
        {
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        /// <summary>
        /// activetePage is the tier count. Pages above it are locked tabs that show their countdown
        /// label and the other background sprite, while pages up to it show the front image.
        /// </summary>
        public void SelectPage(int selectPage, int activetePage)
        {
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            var spriteName = pageIndex > activetePage ? "Ui_Sell_frame_198" : "Ui_Sell_frame_197";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UIAtlas, spriteName);

            // The selected page shows its front image at full scale with a background 133 high.
            // The others use 0.8 scale and a height of 120.
            float scale = selectPage == pageIndex ? 1.0f : 0.8f;
            frontTf.localScale = Vector3.one * scale;

            var sizeDelta = pageBg.rectTransform.sizeDelta;
            sizeDelta.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = sizeDelta;
            if (selectPage == pageIndex)
            {
                // Moving the shared effect with worldPositionStays false keeps its local offset,
                // so it lands in the same place on whichever page is selected.
                window.selectEffectTf.transform.SetParent(pageGo.transform, false);
            }
        }

        private Window_NewBabylonTowerGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TMPro.TextMeshProUGUI text;
        private int pageIndex;
    }
}
