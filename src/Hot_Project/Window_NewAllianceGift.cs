/*
 * Shows a time-limited gift offer: it reads the gift, its sale config and its shop price, fills
 * two reward panels, counts down until the gift expires, and starts a purchase by recharge order
 * or by voucher. The window runs OnInit (find child components once), then OnData (UpdateData
 * caches m_DGiftInfo, m_ConfSell and m_ShopGemsItem), then OnOpen (listeners and UpdateView);
 * OnClose undoes the listeners and disposes. UpdateView reads only those cached fields, so
 * UpdateData must run first. The upper panel comes from the gift's drop info and the lower from a
 * mail config named by the sale config.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewAllianceGift : UIWindow
    {
        /// <summary>
        /// One reward entry for the grids. For entries built from drop resources, id is 1, 2, 3, 4
        /// or 101 and accountType is 1. For bonus and mail entries, id and accountType are copied
        /// from the source. CreateAwardItem receives them in the order accountType, id, account.
        /// </summary>
        public class NewAllianceGift
        {
            public int id;
            public int accountType;
            public int account;
        }

        #region 系统函数

        protected override void OnInit()
        {
            base.OnInit();
            // Set before the window opens, so the scale-back effect applies from the first show.
            Effect = new ScaleBackEffect();

            // Child lookups happen once here, not on every open. The fields they fill stay valid
            // across later OnData/OnOpen calls until OnClose clears some of them.
            InitComponent();
        }

        protected override void OnData()
        {
            base.OnData();

            // Only refreshes the cached gift, sale config and shop item; drawing waits for OnOpen,
            // after the listeners are attached.
            UpdateData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners go on before UpdateView, because UpdateView can end in SetEndTime hiding
            // the window straight away when the gift is missing or expired.
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
            // Passes this window's Id to the message queue manager after its own listeners are
            // gone.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);

            // RemoveListener has already unsubscribed OnUpdate; removing a handler that is not on
            // a C# event is a no-op, so this second removal does nothing harmful.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close = null;
            Text_Time = null;
            Text_Name1 = null;
            Text_Name2 = null;
            Text_Name3 = null;
            Text_Stock = null;
            GameButton_Confirm = null;
            Text_Confirm = null;

            // Runs last, after every listener has been detached and the fields above cleared.
            Dispose();
        }

        #endregion

        #region 初始化

        private void InitComponent()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            // Each path is relative to the window root; a renamed node in the prefab makes the
            // matching field come back empty and fail later when used.
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
            Text_Name3 = FindChildComponent<TextMeshProUGUI>("Title/Text_Bottom");
            Text_Item1 = FindChildComponent<TextMeshProUGUI>("RewardBg/Diamond1/Text");
            Text_Item2 = FindChildComponent<TextMeshProUGUI>("RewardBg/Diamond2/Text");
            GameButton_Tip1 = FindChildComponent<GameButton>("RewardBg/Diamond1/Tip");
            GameButton_Tip2 = FindChildComponent<GameButton>("RewardBg/Diamond2/Tip");
            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
            img_Item1 = FindChildComponent<Image>("RewardBg/Diamond1/Image");
            img_Item2 = FindChildComponent<Image>("RewardBg/Diamond2/Image");
            // The lower grid and its five containers, one per size bucket (3, 5, 8, 12, 16
            // entries); SetAwardItems picks one of them and fills it with copies of Rect_Item.
            Rect_Rewards = FindChild("RewardBg/Rect_Rewards");
            Rect_ThreeContent = FindChild("RewardBg/Rect_Rewards/Rect_ThreeContent");
            Rect_FiveContent = FindChild("RewardBg/Rect_Rewards/Rect_FiveContent");
            Rect_EightContent = FindChild("RewardBg/Rect_Rewards/Rect_EightContent");
            Rect_TwelveContent = FindChild("RewardBg/Rect_Rewards/Rect_TwelveContent");
            Rect_SixteenContent = FindChild("RewardBg/Rect_Rewards/Rect_SixteenContent");
            // Template cloned by CreateAwardItem for both grids; it lives under the lower grid but
            // is also used as the source for the upper grid.
            Rect_Item = FindChild("RewardBg/Rect_Rewards/AwardItem");

            Rect_RewardsUp = FindChild("RewardBg/Rect_RewardsUp");
            Rect_ThreeContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_ThreeContent");
            Rect_FiveContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_FiveContent");
            Rect_EightContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_EightContent");
            Rect_TwelveContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_TwelveContent");
            Rect_SixteenContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_SixteenContent");

            // Single top slot of the upper panel; it holds the first entry of listAllianceGiftsUp,
            // while SetAwardItemsUp places only the remaining entries in the grid.
            Text_TopAmount = FindChildComponent<TextMeshProUGUI>("RewardBg/Rect_RewardsUp/Rect_OneContent/Text_TopAmount");
            img_TopIcon = FindChildComponent<Image>("RewardBg/Rect_RewardsUp/Rect_OneContent/Image_Top");

            
            Rect_Effect2 = FindChild("RewardBg/Diamond2/Rect_Effect");
            Rect_Effect1 = FindChild("RewardBg/Diamond1/Rect_Effect");
            // Its anchored Y is switched between 188 and 109 in UpdateView, depending on whether
            // the upper panel shows a single icon or the grid.
            Rect_Title2 = FindChildComponent<RectTransform>("RewardBg/Diamond2/Title");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        private void AddListener()
        {
            // Per-frame tick; OnUpdate throttles it to every tenth frame for the countdown.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.AddListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.AddListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

            // Lets a gift change elsewhere redraw this window without reopening it.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.RemoveListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.RemoveListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
        }

        #endregion

        #region 数据处理

        private void UpdateData()
        {
            // Looks up the gift of type SpecialDaily2. When none exists, the three cached fields
            // keep whatever they held before, and SetEndTime will then hide the window.
            m_DGiftInfo = Singleton<GiftModel>.Instance.GetGiftByTypeValue((int)GiftType.SpecialDaily2);
            if (m_DGiftInfo != null)
            {
                // The gift's sn is used as the key into the sale config, and that config's sn is
                // the key for the shop price item.
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);

                m_ShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }

        private void UpdateView()
        {
            // Everything below, including the countdown, depends on the sale config; with no
            // config, nothing is redrawn and SetEndTime is not reached from here.
            if (m_ConfSell != null)
            {
                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // All four corners get nameColor4, so the lower title text has one flat color
                // instead of a gradient.
                Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4),
               CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4));

                Text_Name1.outlineColor = (Color32)CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                // This sets the color on the shared font material, so every TextMeshPro text using
                // that material gets the same underlay color, not just this label.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));
                
                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // TextMeshPro's VertexGradient takes top-left, top-right, bottom-left,
                // bottom-right, so nameColor1 colors the top edge and nameColor2 the bottom edge.
                Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));

                Text_Name2.outlineColor = (Color32)CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));

                Text_Name3.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);

                if (m_DGiftInfo != null)
                {
                    // Remaining stock is the purchase limit minus the amount already bought. For
                    // example, limit 3 and bought 1 gives 2. Zero or less disables the buy buttons
                    // in UpdateVoucherView.
                    m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
                    Text_Stock.color = CommonUtil.GetColorFromHtml(m_ConfSell.stockColor);
                }

                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }

                // Drop info for the upper panel is looked up again by sale sn on each redraw, so a
                // gift update can change what is shown.
                msg.DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell.sn);
                if (dropInfo != null)
                {
                    // The list is rebuilt from scratch on every redraw. The single-icon layout is
                    // restored first, and the grid branch below overrides it only when it applies.
                    listAllianceGiftsUp.Clear();
                    img_Item1.gameObject.SetActive(true);
                    Rect_Effect1.SetActive(true);
                    Rect_RewardsUp.SetActive(false);
                    Rect_Title2.anchoredPosition = Vector2.up * 188;
                    // Each positive resource becomes one entry, in the fixed order diamond, food,
                    // iron, farmer, exp. Because this order puts resources before any bonus, the
                    // top slot shows the first resource when one exists.
                    if (dropInfo.diamond > 0)
                    {
                        NewAllianceGift newAllianceGift = new NewAllianceGift();
                        newAllianceGift.id = 1;
                        newAllianceGift.accountType = 1;
                        newAllianceGift.account = dropInfo.diamond;
                        listAllianceGiftsUp.Add(newAllianceGift);
                    }
                    if (dropInfo.food > 0)
                    {
                        NewAllianceGift newAllianceGift = new NewAllianceGift();
                        newAllianceGift.id = 2;
                        newAllianceGift.accountType = 1;
                        newAllianceGift.account = dropInfo.food;
                        listAllianceGiftsUp.Add(newAllianceGift);
                    }
                    if (dropInfo.iron > 0)
                    {
                        NewAllianceGift newAllianceGift = new NewAllianceGift();
                        newAllianceGift.id = 3;
                        newAllianceGift.accountType = 1;
                        newAllianceGift.account = dropInfo.iron;
                        listAllianceGiftsUp.Add(newAllianceGift);
                    }
                    if (dropInfo.farmer > 0)
                    {
                        NewAllianceGift newAllianceGift = new NewAllianceGift();
                        newAllianceGift.id = 4;
                        newAllianceGift.accountType = 1;
                        newAllianceGift.account = dropInfo.farmer;
                        listAllianceGiftsUp.Add(newAllianceGift);
                    }
                    if (dropInfo.exp > 0)
                    {
                        NewAllianceGift newAllianceGift = new NewAllianceGift();
                        newAllianceGift.id = 101;
                        newAllianceGift.account = dropInfo.exp;
                        newAllianceGift.accountType = 1;
                        listAllianceGiftsUp.Add(newAllianceGift);
                    }
                    // The grid is used when resources plus bonuses exceed one. For example,
                    // diamond 100 and food 50 with no bonuses makes a count of 2, so the grid is
                    // used. Diamond goes to the top slot and food to the three-item container.
                    if ((listAllianceGiftsUp.Count + dropInfo.bonus.Count) > 1)
                    {
                        Text_Item1.text = string.Empty;
                        img_Item1.gameObject.SetActive(false);
                        Rect_Effect1.SetActive(false);
                        Rect_Title2.anchoredPosition = Vector2.up * 109;

                        // Bonuses are appended after the resources, keeping amountType as the id
                        // and type as the accountType.
                        for (int i = 0; i < dropInfo.bonus.Count; i++)
                        {
                            msg.DBonus bonus = dropInfo.bonus[i];
                            NewAllianceGift gift = new NewAllianceGift();
                            gift.id = bonus.amountType;
                            gift.accountType = bonus.type;
                            gift.account = bonus.amount;
                            listAllianceGiftsUp.Add(gift);
                        }

                        // An id that has an item config shows that item's icon, even when the id
                        // is also one of the resource ids 1–4 or 101; otherwise the id is mapped
                        // to a resource icon.
                        ConfItem item = ConfItem.Get(listAllianceGiftsUp[0].id);
                        if (item!=null)
                        { 
                        Text_TopAmount.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(listAllianceGiftsUp[0].account);
                        ExtendUtils.SetSprite(img_TopIcon, IconType.item, item.icon);
                        }
                        else
                        {
                            if (listAllianceGiftsUp[0].id == 1)
                            {
                                ExtendUtils.SetSprite(img_TopIcon, IconType.UI, "icon_resource_gem");
                            }
                            else if (listAllianceGiftsUp[0].id == 2)
                            {
                                ExtendUtils.SetSprite(img_TopIcon, IconType.UI, "icon_resource_food");
                            }
                            else if (listAllianceGiftsUp[0].id == 3)
                            {
                                ExtendUtils.SetSprite(img_TopIcon, IconType.UI, "icon_resource_iron");
                            }
                            else if (listAllianceGiftsUp[0].id == 4)
                            {
                                ExtendUtils.SetSprite(img_TopIcon, IconType.UI, "icon_resource_human");
                            }
                            else if (listAllianceGiftsUp[0].id == 101)
                            {
                                ExtendUtils.SetSprite(img_TopIcon, IconType.UI, "icon_resource_exp");
                            }
                            // An id that matches neither an item nor a known resource keeps
                            // whatever sprite img_TopIcon already had; only the amount is updated.
                            Text_TopAmount.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(listAllianceGiftsUp[0].account);
                        }

                        SetAwardItemsUp();

                    }
                    else if (dropInfo.bonus.Count > 0 && dropInfo.bonus.Count <= 1)
                    {
                        // The condition means exactly one bonus, and since the total is at most
                        // one, no resource is positive here, so the bonus alone fills the single
                        // icon.
                        msg.DBonus bonus = dropInfo.bonus[0];
                        ConfItem item = ConfItem.Get(bonus.amountType);
                        ExtendUtils.SetSprite(img_Item1, IconType.item, item.icon);
                        Text_Item1.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(bonus.amount);
                    }
                    else
                    {
                        //1个资源显示，显示图片数量
                        int amount = 0;
                        // With the total at most one and no bonus, at most one of these checks
                        // passes. If none passes, amount stays 0 and img_Item1 keeps its previous
                        // sprite.
                        if (dropInfo.diamond > 0)
                        {
                            amount = dropInfo.diamond;
                            ExtendUtils.SetSprite(img_Item1, IconType.UI, "icon_resource_gem");
                        }
                        if (dropInfo.food > 0)
                        {
                            amount = dropInfo.food;
                            ExtendUtils.SetSprite(img_Item1, IconType.UI, "icon_resource_food");
                        }

                        if (dropInfo.iron > 0)
                        {
                            amount = dropInfo.iron;
                            ExtendUtils.SetSprite(img_Item1, IconType.UI, "icon_resource_iron");
                        }

                        if (dropInfo.farmer > 0)
                        {
                            amount = dropInfo.farmer;
                            ExtendUtils.SetSprite(img_Item1, IconType.UI, "icon_resource_human");
                        }

                        if (dropInfo.exp > 0)
                        {
                            amount = dropInfo.exp;
                            ExtendUtils.SetSprite(img_Item1, IconType.UI, "icon_resource_exp");
                        }

                        Text_Item1.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(amount);
                    }
                }

                // The lower panel comes from the mail config whose id is the sale config's value1.
                // It is skipped entirely when that config is missing or has no drop amounts, and
                // the panel then keeps its previous state.
                ConfMail confMail = ConfMail.Get(m_ConfSell.value1);
                if (confMail != null && confMail.dropNumber.Length > 0)
                {
                    listAllianceGifts.Clear();
                    img_Item2.gameObject.SetActive(true);
                    Rect_Effect2.SetActive(true);
                    Rect_Rewards.SetActive(false);
                    // More than one drop id switches to the grid. Each index i pairs dropID[i]
                    // with dropType[i] and dropNumber[i], so those arrays must be at least as long
                    // as dropID.
                    if (confMail.dropID.Length > 1)
                    {
                        Text_Item2.text = string.Empty;
                        img_Item2.gameObject.SetActive(false);
                        Rect_Effect2.SetActive(false);
                        for (int i = 0; i < confMail.dropID.Length; i++)
                        {
                            NewAllianceGift ag = new NewAllianceGift();
                            int itemId = confMail.dropID[i];
                            ag.id = itemId;
                            ag.accountType = confMail.dropType[i];
                            ag.account = confMail.dropNumber[i];
                            listAllianceGifts.Add(ag);
                        }

                        SetAwardItems();
                    }
                    else
                    {
                        // With zero or one drop id, a single icon is shown. The amount always
                        // comes from dropNumber[0], which the outer check guarantees exists.
                        var item = confMail.dropID.Length > 0 ? ConfItem.Get(confMail.dropID[0]) : null;
                        if (item != null)
                        {
                            ExtendUtils.SetSprite(img_Item2, IconType.item, item.icon);
                        }
                        else
                        {
                            // A resource drop keeps its ResourceType in dropID, or in dropType when
                            // there is no dropID.
                            int resType = confMail.dropID.Length > 0 ? confMail.dropID[0] : confMail.dropType[0];
                            if (resType == 1)
                            {
                                ExtendUtils.SetSprite(img_Item2, IconType.UI, "icon_resource_gem");
                            }
                            if (resType == 2)
                            {
                                ExtendUtils.SetSprite(img_Item2, IconType.UI, "icon_resource_food");
                            }
                            if (resType == 3)
                            {
                                ExtendUtils.SetSprite(img_Item2, IconType.UI, "icon_resource_iron");
                            }
                            if (resType == 4)
                            {
                                ExtendUtils.SetSprite(img_Item2, IconType.UI, "icon_resource_human");
                            }
                            if (resType == 101)
                            {
                                ExtendUtils.SetSprite(img_Item2, IconType.UI, "icon_resource_exp");
                            }
                        }
                        Text_Item2.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(confMail.dropNumber[0]);
                    }
                }
                // Runs after m_Instock is computed above, since both buttons are enabled from it.
                UpdateVoucherView();
                // Draws the countdown at once instead of waiting up to ten frames for OnUpdate,
                // and hides the window at once if the gift has already expired.
                SetEndTime();
            }
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, only the normal buy button is shown, whatever the shop
            // item says.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // The voucher button replaces the buy button only when the player can pay this
                // voucher price. When stock is out, the button is disabled and its label becomes
                // the sold-out text instead of the price.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
                    Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Rebuilt after the price text changes, so the voucher layout fits the new
                    // text width.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                    GameButton_Confirm.SetButtonEnable(m_Instock > 0);
                }
            }
            else
            {
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.SetButtonEnable(m_Instock > 0);
            }
        }

        /// <summary>
        /// Picks a container by total entry count, counting the top entry too: 1–3 three, 4–5 five,
        /// 6–8 eight, 9–12 twelve, 13–16 sixteen. A count of 0 or over 16 falls back to the three
        /// container at scale 1.0. For example, 6 entries pick the eight container at 0.5 and
        /// create 5 items.
        /// </summary>
        void SetAwardItemsUp()
        {

            Rect_ThreeContentUp.SetActive(false);
            Rect_FiveContentUp.SetActive(false);
            Rect_EightContentUp.SetActive(false);
            Rect_TwelveContentUp.SetActive(false);
            Rect_SixteenContentUp.SetActive(false);

            GameObject content = Rect_ThreeContentUp;
            float scale = 1.0f;
            int itemNum = listAllianceGiftsUp.Count;
            if (itemNum > 0 && itemNum <= 3)
            {
                scale = 0.9f;
                content = Rect_ThreeContentUp;
            }
            else if (itemNum > 3 && itemNum <= 5)
            {
                scale = 0.9f;
                content = Rect_FiveContentUp;
            }
            else if (itemNum > 5 && itemNum <= 8)
            {
                scale = 0.5f;
                content = Rect_EightContentUp;
            }
            else if (itemNum > 8 && itemNum <= 12)
            {
                scale = 0.5f;
                content = Rect_TwelveContentUp;
            }
            else if (itemNum > 12 && itemNum <= 16)
            {
                scale = 0.4f;
                content = Rect_SixteenContentUp;
            }

            // Earlier children are removed, so redraws do not stack duplicate items in the chosen
            // container.
            UnityUtil.DestoryAllChild(content.transform);

            // Starts at 1 because entry 0 is already drawn in the separate top slot by UpdateView.
            for (int i = 1; i < itemNum; i++)
            {
                NewAllianceGift ag = listAllianceGiftsUp[i];
                CreateAwardItem(ag.accountType, ag.id, ag.account, scale, content);
            }

            Rect_RewardsUp.SetActive(true);
            content.SetActive(true);
        }

        /// <summary>
        /// Same size buckets as SetAwardItemsUp, except 4–5 entries use scale 0.6. Every entry,
        /// from index 0, goes into the grid, because the lower panel has no separate top slot.
        /// </summary>
        void SetAwardItems()
        {
            Rect_ThreeContent.SetActive(false);
            Rect_FiveContent.SetActive(false);
            Rect_EightContent.SetActive(false);
            Rect_TwelveContent.SetActive(false);
            Rect_SixteenContent.SetActive(false);

            GameObject content = Rect_ThreeContent;
            float scale = 1.0f;
            int itemNum = listAllianceGifts.Count;
            if (itemNum > 0 && itemNum <= 3)
            {
                scale = 0.9f;
                content = Rect_ThreeContent;
            }
            else if (itemNum > 3 && itemNum <= 5)
            {
                scale = 0.6f;
                content = Rect_FiveContent;
            }
            else if (itemNum > 5 && itemNum <= 8)
            {
                scale = 0.5f;
                content = Rect_EightContent;
            }
            else if (itemNum > 8 && itemNum <= 12)
            {
                scale = 0.5f;
                content = Rect_TwelveContent;
            }
            else if (itemNum > 12 && itemNum <= 16)
            {
                scale = 0.4f;
                content = Rect_SixteenContent;
            }

            UnityUtil.DestoryAllChild(content.transform);

            for (int i = 0; i < itemNum; i ++)
            {
                NewAllianceGift ag = listAllianceGifts[i];
                CreateAwardItem(ag.accountType, ag.id, ag.account, scale, content);
            }

            Rect_Rewards.SetActive(true);
            content.SetActive(true);
        }

        void CreateAwardItem(int type, int itemId, int itemNum,float scale, GameObject parent)
        {
            // Clones the hidden template under the chosen container and activates the copy. The
            // last argument to SetItemData is always 1 here.
            GameObject obj = UGUIHelper.AddChild(parent, Rect_Item);
            obj.SetActive(true);
            AwardItemScript1 awardItemScript = obj.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type,itemId, itemNum, scale, 1);
        }

        #endregion


        #region 事件处理
        
        void OnUpdate()
        {
            // Time.frameCount is Unity's frame counter, so the countdown text updates every tenth
            // frame rather than every frame.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetEndTime();
        }

        void SetEndTime()
        {
            //倒计时
            if (m_DGiftInfo != null)
            {
                // dispearTime is divided by 1000 before subtracting the player's current
                // timestamp. For example, 5,000,000 ms becomes 5000, and a current timestamp of
                // 4940 leaves 60 to format. The value 0 still shows; anything below 0 hides the
                // window.
                int time = (int)(m_DGiftInfo.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (time >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(time);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // With no gift cached, the window closes as soon as a countdown is attempted,
                // including on the first UpdateView after opening.
                HideWindow();
            }
        }


        void HideWindow()
        {
            //数据统计
            if (m_ConfSell != null)
            {
                // Records a show statistic with 1 in the fourth argument before the window is
                // hidden by window type; every close path in this class goes through here.
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
            }

            WindowManager.HideWindow(HotWindowType.Window_NewAllianceGift);
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// 点击购买
        /// </summary>
        void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // Only inside the Windows or macOS editor, a CSGmCmd with operateType 25 and the
                // shop sn is sent first. The normal recharge order below is requested on every
                // platform, the editor included.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd csData = new CSGmCmd
                    {
                        operateType = 25
                    };
                    csData.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(csData);
                }

                // Requests the recharge order for this shop sn, then records two statistics: a buy
                // statistic, and a show statistic that has 1 in its fifth argument.
                Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                //数据统计 限时特卖礼包-支付统计
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                //数据统计
                if (confSell != null)
                {
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                }
            }
        }


        private void OnClickTip1()
        {
            // The first two entries of itemDesc are language keys for the tip. The tip is placed
            // 0.2 right of and 0.8 below the button's world position.
            string[] itemdesc = m_ConfSell.itemDesc;

            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(itemdesc[0]), LanguageManager.Instance.GetLanguageText(itemdesc[1]),
                new Vector2(GameButton_Tip1.transform.position.x + 0.2f, GameButton_Tip1.transform.position.y - 0.8f));
        }

        private void OnClickTip2()
        {
            // Same as OnClickTip1, but uses itemDesc2 and the second tip button's position.
            string[] itemdesc2 = m_ConfSell.itemDesc2;

            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(itemdesc2[0]), LanguageManager.Instance.GetLanguageText(itemdesc2[1]),
                new Vector2(GameButton_Tip2.transform.position.x + 0.2f, GameButton_Tip2.transform.position.y - 0.8f));
        }

        /// <summary>
        /// 点击代币道具购买
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // BackWindowType carries this window's Id into the voucher window. Without a shop
                // item, the click does nothing.
                Window_VoucherPayScript.Param voucherParam = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = Id
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, voucherParam);
            }
        }

        /// <summary>
        /// 更新礼包内容
        /// </summary>
        private void OnUpdateGift()
        {
            // Redraws from the cached gift, sale config and shop item without calling UpdateData;
            // only the drop info and mail config are looked up again inside UpdateView.
            UpdateView();
        }

        #endregion

        #region 定义变量

        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
        private TextMeshProUGUI Text_Name3;
        private TextMeshProUGUI Text_Stock;
        private TextMeshProUGUI Text_Item1;
        private TextMeshProUGUI Text_Item2;
        private GameButton GameButton_Tip1;
        private GameButton GameButton_Tip2;
        private GameButton GameButton_Confirm;

        private TextMeshProUGUI Text_Confirm;
        private Image img_Item1;
        private Image img_Item2;

        /// <summary>
        /// Cache filled by UpdateData and read by UpdateView, SetEndTime, HideWindow, the buy
        /// handlers and the tip handlers.
        /// </summary>
        private ConfSell m_ConfSell;
        private msg.DGiftInfo m_DGiftInfo;
        private ShopGemsItem m_ShopGemsItem;
        private GameObject Rect_Effect2;
        private GameObject Rect_Effect1;

        GameObject Rect_Rewards;
        GameObject Rect_ThreeContent;
        GameObject Rect_FiveContent;
        GameObject Rect_EightContent;
        GameObject Rect_TwelveContent;
        GameObject Rect_SixteenContent;

        GameObject Rect_RewardsUp;
        GameObject Rect_ThreeContentUp;
        GameObject Rect_FiveContentUp;
        GameObject Rect_EightContentUp;
        GameObject Rect_TwelveContentUp;
        GameObject Rect_SixteenContentUp;
        GameObject Rect_Item;
        TextMeshProUGUI Text_TopAmount;
        RectTransform Rect_Title2;
        Image img_TopIcon;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        /// <summary>
        /// Lower-panel entries from the mail config; cleared and rebuilt in UpdateView before
        /// SetAwardItems reads them.
        /// </summary>
        private List<NewAllianceGift> listAllianceGifts = new List<NewAllianceGift>();
        /// <summary>
        /// Upper-panel entries: resources first, then bonuses. Index 0 is drawn in the top slot and
        /// the rest in the grid.
        /// </summary>
        private List<NewAllianceGift> listAllianceGiftsUp = new List<NewAllianceGift>();
        /// <summary>
        /// Remaining purchases, set in UpdateView only when a gift is cached. It gates both buy
        /// buttons in UpdateVoucherView.
        /// </summary>
        private int m_Instock;
        #endregion
    }
}
