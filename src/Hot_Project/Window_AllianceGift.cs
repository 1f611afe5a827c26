/*
 * Shows a timed, limited-stock gift package that can be bought, with two reward panels and a
 * countdown that closes the window when time runs out. OnInit finds the child widgets, OnData
 * reads the gift record, its sell config and its shop price entry into three fields, and OnOpen
 * subscribes to input and timer events and then renders. UpdateView builds the top panel from the
 * gift's drop data and the lower panel from a mail config named by the sell config. Each panel
 * shows either one icon with an amount or a grid of cloned award items. Buying goes through either
 * a recharge order request or a voucher payment window, chosen by UpdateVoucherView.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace Hot_Project
{
    public class Window_AllianceGift : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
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
        /// Sell config for the current gift; UpdateView renders nothing while this is null, and the
        /// tip buttons read its item descriptions.
        /// </summary>
        private ConfSell m_ConfSell;
        /// <summary>
        /// Gift record with the purchased count and the disappear time in milliseconds; SetEndTime
        /// hides the window when it is null.
        /// </summary>
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Shop price entry used for the confirm label, the voucher check and the purchase
        /// requests; a null value leaves the confirm button visible but makes buying do nothing.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        

        /// <summary>
        /// Lower panel entries taken from the mail config, rebuilt on every UpdateView that finds
        /// mail drops.
        /// </summary>
        private List<AllianceGift> listAllianceGifts = new List<AllianceGift>();
        /// <summary>
        /// Top panel entries: positive resources first in a fixed order, then the drop bonuses;
        /// index 0 goes to the top slot and the rest go to the grid.
        /// </summary>
        private List<AllianceGift> listAllianceGiftsUp = new List<AllianceGift>();

        private GameObject Rect_Effect2;
        private GameObject Rect_Effect1;

        /// <summary>
        /// Lower panel grid roots; SetAwardItems shows exactly one of the five containers, picked
        /// by entry count.
        /// </summary>
        private GameObject Rect_Rewards;
        private GameObject Rect_ThreeContent;//3个奖励
        private GameObject Rect_FiveContent;//5个奖励
        private GameObject Rect_EightContent;//8个奖励
        private GameObject Rect_TwelveContent;
        private GameObject Rect_SixteenContent;

        /// <summary>
        /// Top panel grid roots, the same five sizes as the lower panel but under Rect_RewardsUp.
        /// </summary>
        private GameObject Rect_RewardsUp;
        private GameObject Rect_ThreeContentUp;//3个奖励
        private GameObject Rect_FiveContentUp;//5个奖励
        private GameObject Rect_EightContentUp;//8个奖励
        private GameObject Rect_TwelveContentUp;
        private GameObject Rect_SixteenContentUp;

        /// <summary>
        /// Template that CreateAwardItem clones into whichever container is active; it must carry
        /// an AwardItemScript1 component.
        /// </summary>
        private GameObject Rect_Item;

        /// <summary>
        /// Amount label of the top slot that shows entry 0 of listAllianceGiftsUp when the top
        /// panel is in grid mode.
        /// </summary>
        private TextMeshProUGUI Text_TopAmount;

        /// <summary>
        /// Title of the second reward block, moved to y 188 for a single top reward and to y 109
        /// when the top grid is shown.
        /// </summary>
        private RectTransform Rect_Title2;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        /// <summary>
        /// Resized after the voucher price text changes so the button fits the new label.
        /// </summary>
        private UILayoutResize mUILayoutResize4Voucher;
        private Image img_TopIcon;

        protected override void OnInit()
        {
            base.OnInit();
            // Set before InitComponent so the open and close animation is in place before any
            // widget lookup.
            Effect = new ScaleBackEffect();
            InitComponent();
        }

        protected override void OnData()
        {
            base.OnData();
            UpdateData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            // Runs after RemoveListener, so a gift update notification arriving during close does
            // not re-render this window.
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // These fields are cleared only after RemoveListener has used the buttons; clearing
            // them earlier would make the listener removal throw.
            GameButton_Close = null;
            Text_Time = null;
            Text_Name1 = null;
            Text_Name2 = null;
            Text_Stock = null;
            GameButton_Confirm = null;
            Text_Confirm = null;
            Dispose();
        }

        private void InitComponent()
        {
            // Every path here is relative to the window root; a renamed node in the prefab leaves
            // its field null and the first use of that field throws.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");

            Text_Item1 = FindChildComponent<TextMeshProUGUI>("RewardBg/Diamond1/Text");
            Text_Item2 = FindChildComponent<TextMeshProUGUI>("RewardBg/Diamond2/Text");
            GameButton_Tip1 = FindChildComponent<GameButton>("RewardBg/Diamond1/Tip");
            GameButton_Tip2 = FindChildComponent<GameButton>("RewardBg/Diamond2/Tip");

            Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
            
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            img_Item1 = FindChildComponent<Image>("RewardBg/Diamond1/Image");
            img_Item2 = FindChildComponent<Image>("RewardBg/Diamond2/Image");

            Rect_Rewards = FindChild("RewardBg/Rect_Rewards");
            Rect_ThreeContent = FindChild("RewardBg/Rect_Rewards/Rect_ThreeContent");//3个奖励
            Rect_FiveContent = FindChild("RewardBg/Rect_Rewards/Rect_FiveContent");//5个奖励
            Rect_EightContent = FindChild("RewardBg/Rect_Rewards/Rect_EightContent");//8个奖励
            Rect_TwelveContent = FindChild("RewardBg/Rect_Rewards/Rect_TwelveContent");
            Rect_SixteenContent = FindChild("RewardBg/Rect_Rewards/Rect_SixteenContent");
            Rect_Item = FindChild("RewardBg/Rect_Rewards/AwardItem");

            Rect_RewardsUp = FindChild("RewardBg/Rect_RewardsUp");
            Rect_ThreeContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_ThreeContent");//3个奖励
            Rect_FiveContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_FiveContent");//5个奖励
            Rect_EightContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_EightContent");//8个奖励
            Rect_TwelveContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_TwelveContent");
            Rect_SixteenContentUp = FindChild("RewardBg/Rect_RewardsUp/Rect_SixteenContent");

            Text_TopAmount = FindChildComponent<TextMeshProUGUI>("RewardBg/Rect_RewardsUp/Rect_OneContent/Text_TopAmount");
            img_TopIcon = FindChildComponent<Image>("RewardBg/Rect_RewardsUp/Rect_OneContent/Image_Top");

            Rect_Effect2 = FindChild("RewardBg/Diamond2/Rect_Effect");
            Rect_Effect1 = FindChild("RewardBg/Diamond1/Rect_Effect");

            Rect_Title2 = FindChildComponent<RectTransform>("RewardBg/Diamond2/Title");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
        }

        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            // onEnableClick is used for every button, and each handler added here has a matching
            // removal in RemoveListener.
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.AddListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.AddListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            // A gift update broadcast re-renders the window through OnUpdateGift while it is open.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
            GameButton_Tip1.onEnableClick.RemoveListener(OnClickTip1);
            GameButton_Tip2.onEnableClick.RemoveListener(OnClickTip2);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void UpdateData()
        {
            // Only the alliance birthday gift type is read; if it is missing, the sell config and
            // shop entry keep whatever values they already had.
            m_DGiftInfo = GiftModel.Instance.GetGift(GiftType.kAllianceBirthday);
            if (m_DGiftInfo != null)
            {
                // The gift's sn is the sell config key, and the sell config's sn is in turn the
                // shop item key.
                m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
                m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_ConfSell.sn);
            }
        }

        private void UpdateView()
        {
            if (m_ConfSell != null)
            {
                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // All four corners get nameColor4, so the lower title is a solid colour rather
                // than a gradient.
                Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor4));
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                // fontSharedMaterial is the material asset shared by every text using this font
                // material, so this underlay colour applies to all of them, not just this label.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));

                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
                // VertexGradient takes top-left, top-right, bottom-left, bottom-right, so
                // nameColor1 colours the top edge and nameColor2 the bottom edge.
                Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
                Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor5));

                if (m_DGiftInfo != null)
                {
                    // Remaining stock is limitNum minus buyedAmount; for example limitNum 5 with 2
                    // bought shows 3.
                    Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_ConfSell.limitNum - m_DGiftInfo.buyedAmount);
                    Text_Stock.color = CommonUtil.GetColorFromHtml(m_ConfSell.stockColor);
                }
                

                if (m_ShopGemsItem != null)
                {
                    Text_Confirm.text = m_ShopGemsItem.uiPrice;
                }
                

                DDropInfo dropData = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);

                if (dropData != null)
                {
                    // Resets the top panel to single-reward mode first; the branches below switch
                    // to grid mode only when more than one reward exists.
                    listAllianceGiftsUp.Clear();
                    img_Item1.gameObject.SetActive(true);
                    Rect_Effect1.SetActive(true);
                    Rect_RewardsUp.SetActive(false);
                    Rect_Title2.anchoredPosition = Vector2.up * 188;

                    // Resources are appended in the order diamond, food, iron, farmer, exp with
                    // accountType 1, and only when their amount is positive.
                    if (dropData.diamond > 0)
                    {
                        var gift = new AllianceGift();
                        gift.id = (int)ResourceType.DIAMOND;
                        gift.accountType = 1;
                        gift.account = dropData.diamond;
                        listAllianceGiftsUp.Add(gift);
                    }
                    if (dropData.food > 0)
                    {
                        var gift = new AllianceGift();
                        gift.id = (int)ResourceType.FOOD;
                        gift.accountType = 1;
                        gift.account = dropData.food;
                        listAllianceGiftsUp.Add(gift);
                    }
                    if (dropData.iron > 0)
                    {
                        var gift = new AllianceGift();
                        gift.id = (int)ResourceType.IRON;
                        gift.accountType = 1;
                        gift.account = dropData.iron;
                        listAllianceGiftsUp.Add(gift);
                    }
                    if (dropData.farmer > 0)
                    {
                        var gift = new AllianceGift();
                        gift.id = (int)ResourceType.RECRUIT;
                        gift.accountType = 1;
                        gift.account = dropData.farmer;
                        listAllianceGiftsUp.Add(gift);
                    }
                    if (dropData.exp > 0)
                    {
                        var gift = new AllianceGift();
                        gift.id = (int)ResourceType.EXP;
                        gift.account = dropData.exp;
                        gift.accountType = 1;
                        listAllianceGiftsUp.Add(gift);
                    }


                    // Grid mode when resources plus bonuses exceed one; for example diamond 500
                    // with three bonuses gives four entries, diamond at index 0 in the top slot
                    // and the three bonuses in the grid.
                    if (listAllianceGiftsUp.Count + dropData.bonus.Count > 1)
                    {
                        Text_Item1.text = string.Empty;
                        img_Item1.gameObject.SetActive(false);
                        Rect_Effect1.SetActive(false);
                        Rect_Title2.anchoredPosition = Vector2.up * 109;

                        // Bonuses are appended only in grid mode, after the resources, so a
                        // resource always takes the top slot when one is present.
                        for (int i = 0; i < dropData.bonus.Count; i++)
                        {
                            DBonus dBonus = dropData.bonus[i];
                            AllianceGift gift = new AllianceGift();
                            gift.id = dBonus.amountType;
                            gift.accountType = dBonus.type;
                            gift.account = dBonus.amount;
                            listAllianceGiftsUp.Add(gift);
                        }

                        // Resource entries carry a ResourceType value as id. When that id is not
                        // found in ConfItem, the resource icon is chosen from the id below.
                        var _confItem = ConfItem.Get(listAllianceGiftsUp[0].id);//可以在conf item里找到
                        if (_confItem != null)
                        {
                            // Both branches set the same amount text; they differ only in where
                            // the icon comes from.
                            Text_TopAmount.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(listAllianceGiftsUp[0].account);
                            img_TopIcon.SetSprite(IconType.Item, _confItem.icon);
                        }
                        else
                        {
                            // An id that is neither a ConfItem nor one of the five resources
                            // leaves img_TopIcon with its previous sprite.
                            if (listAllianceGiftsUp[0].id == (int)ResourceType.DIAMOND)
                                img_TopIcon.SetSprite(IconType.Resource_Bg, "icon_resource_gem");
                            else if (listAllianceGiftsUp[0].id == (int)ResourceType.FOOD)
                                img_TopIcon.SetSprite(IconType.Resource_Bg, "icon_resource_food");
                            else if (listAllianceGiftsUp[0].id == (int)ResourceType.IRON)
                                img_TopIcon.SetSprite(IconType.Resource_Bg, "icon_resource_iron");
                            else if (listAllianceGiftsUp[0].id == (int)ResourceType.RECRUIT)
                                img_TopIcon.SetSprite(IconType.Resource_Bg, "icon_resource_human");
                            else if (listAllianceGiftsUp[0].id == (int)ResourceType.EXP)
                                img_TopIcon.SetSprite(IconType.Resource_Bg, "icon_resource_exp");

                            Text_TopAmount.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(listAllianceGiftsUp[0].account);
                        }

                        // Called after index 0 is already shown in the top slot, since
                        // SetAwardItemsUp starts its loop at index 1.
                        SetAwardItemsUp();
                    }
                    else if (dropData.bonus.Count > 0 && dropData.bonus.Count <= 1)
                    {
                        // Reached only with exactly one bonus and no positive resource, because
                        // the sum was at most one; ConfItem.Get must find the bonus id or the icon
                        // line throws.
                        DBonus dBonus = dropData.bonus[0];
                        ConfItem _item = ConfItem.Get(dBonus.amountType);//得到ConfItem表的ID
                        img_Item1.SetSprite(IconType.Item, _item.icon);//设置Icon
                        Text_Item1.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(dBonus.amount);
                    }
                    else
                    {
                        // Reached with no bonus and at most one positive resource; with none, the
                        // text reads x 0 and img_Item1 keeps its previous sprite.
                        int amount = 0;
                        if (dropData.diamond > 0)
                        {
                            amount = dropData.diamond;
                            img_Item1.SetSprite(IconType.Resource_Bg, "icon_resource_gem");
                        }
                        if (dropData.food > 0)
                        {
                            amount = dropData.food;
                            img_Item1.SetSprite(IconType.Resource_Bg, "icon_resource_food");
                        }
                        if (dropData.iron > 0)
                        {
                            amount = dropData.iron;
                            img_Item1.SetSprite(IconType.Resource_Bg, "icon_resource_iron");
                        }
                        if (dropData.farmer > 0)
                        {
                            amount = dropData.farmer;
                            img_Item1.SetSprite(IconType.Resource_Bg, "icon_resource_human");
                        }
                        if (dropData.exp > 0)
                        {
                            amount = dropData.exp;
                            img_Item1.SetSprite(IconType.Resource_Bg, "icon_resource_exp");
                        }
                        Text_Item1.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(amount);
                    }
                }

                // The sell config's value1 selects the mail config whose drops fill the lower
                // panel; no mail or no drop numbers leaves the lower panel as it was.
                ConfMail confMail = ConfMail.Get(m_ConfSell.value1);
                if (confMail != null && confMail.dropNumber.Length > 0)
                {
                    listAllianceGifts.Clear();
                    img_Item2.gameObject.SetActive(true);
                    Rect_Effect2.SetActive(true);
                    Rect_Rewards.SetActive(false);


                    // dropID, dropType and dropNumber are read at the same index, so all three
                    // arrays need at least dropID's length.
                    if (confMail.dropID.Length > 1)//数量大于1
                    {
                        Text_Item2.text = string.Empty;
                        img_Item2.gameObject.SetActive(false);
                        Rect_Effect2.SetActive(false);

                        for (int i = 0; i < confMail.dropID.Length; i++)
                        {
                            AllianceGift gift = new AllianceGift();
                            int id = confMail.dropID[i];
                            gift.id = id; //ConfItem 表
                            gift.accountType = confMail.dropType[i];
                            gift.account = confMail.dropNumber[i];
                            listAllianceGifts.Add(gift);
                        }

                        SetAwardItems();
                    }
                    else
                    {
                        // With an empty dropID there is no item lookup and the resource type comes
                        // from dropType[0].
                        var _confItem = confMail.dropID.Length > 0 ? ConfItem.Get(confMail.dropID[0]) : null;//可以在conf item里找到
                        if (_confItem != null)
                        {
                            img_Item2.SetSprite(IconType.Item, _confItem.icon);//设置Icon
                        }
                        else
                        {
                            // A resource drop keeps its ResourceType in dropID, or in dropType when
                            // there is no dropID.
                            int resType = confMail.dropID.Length > 0 ? confMail.dropID[0] : confMail.dropType[0];
                            // If resType matches none of the five resources, img_Item2 keeps its
                            // previous sprite while the amount text still updates.
                            if (resType == (int)ResourceType.DIAMOND)
                                img_Item2.SetSprite(IconType.Resource_Bg, "icon_resource_gem");
                            if (resType == (int)ResourceType.FOOD)
                                img_Item2.SetSprite(IconType.Resource_Bg, "icon_resource_food");
                            if (resType == (int)ResourceType.IRON)
                                img_Item2.SetSprite(IconType.Resource_Bg, "icon_resource_iron");
                            if (resType == (int)ResourceType.RECRUIT)
                                img_Item2.SetSprite(IconType.Resource_Bg, "icon_resource_human");
                            if (resType == (int)ResourceType.EXP)
                                img_Item2.SetSprite(IconType.Resource_Bg, "icon_resource_exp");
                        }

                        // The count always comes from dropNumber[0], which the outer check
                        // guarantees exists.
                        Text_Item2.text = "<color=#A1CAEC>x</color> " + NumHelper.ToNumberString(confMail.dropNumber[0]);
                    }
                }
                // Runs inside the sell config check, so with no sell config neither the buy
                // buttons nor the timer text are refreshed here.
                UpdateVoucherView();
                // Fills the countdown at once rather than waiting for the tenth frame in OnUpdate;
                // with an expired or missing gift it hides the window straight away.
                SetEndTime();
            }
        }

        private void UpdateVoucherView()
        {
            // With the voucher switch off, the confirm button is always the one shown, whatever
            // the shop entry says.
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);
                return;
            }

            if (m_ShopGemsItem != null)
            {
                // IsUseVoucherPay decides from the voucher price string whether the voucher button
                // replaces the confirm button; the two are never shown together.
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);

                    Text_VoucherPrice.text = m_ShopGemsItem.voucherPrice;

                    // Forced so the layout fits the newly set price text in this frame.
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

        private void SetAwardItemsUp()
        {
            // All five containers are hidden first so that only the chosen one is visible
            // afterwards.
            Rect_ThreeContentUp.SetActive(false);
            Rect_FiveContentUp.SetActive(false);
            Rect_EightContentUp.SetActive(false);
            Rect_TwelveContentUp.SetActive(false);
            Rect_SixteenContentUp.SetActive(false);

            var parentBg = Rect_ThreeContentUp;
            var scale = 1.0f;


            var giftCount = listAllianceGiftsUp.Count;
            // The count includes entry 0 shown in the top slot, so four entries pick the five-slot
            // container at scale 0.9 and fill three of its slots.
            if (giftCount > 0 && giftCount <= 5)
            {
                scale = 0.9f;
                parentBg = Rect_FiveContentUp;
            }
            else if (giftCount > 5 && giftCount <= 8)
            {
                scale = 0.5f;
                parentBg = Rect_EightContentUp;
            }
            else if (giftCount > 8 && giftCount <= 12)
            {
                scale = 0.5f;
                parentBg = Rect_TwelveContentUp;
            }
            else if (giftCount > 12 && giftCount <= 16)
            {
                // Counts of 0 or above 16 fall through to the three-slot container at scale 1.0.
                scale = 0.4f;
                parentBg = Rect_SixteenContentUp;
            }

            // Clears items from the previous render so repeated refreshes do not stack clones.
            UnityUtil.DestoryAllChild(parentBg.transform);
            // Starts at 1 because entry 0 is shown in the top slot, not in the grid.
            for (int i = 1; i < giftCount; i++)
            {
                AllianceGift awardInfo = listAllianceGiftsUp[i];
                CreateAwardItem(awardInfo.accountType, awardInfo.id, awardInfo.account, scale, parentBg);
            }
            Rect_RewardsUp.SetActive(true);
            parentBg.SetActive(true);
        }

        private void SetAwardItems()
        {
            Rect_ThreeContent.SetActive(false);
            Rect_FiveContent.SetActive(false);
            Rect_EightContent.SetActive(false);
            Rect_TwelveContent.SetActive(false);
            Rect_SixteenContent.SetActive(false);

            var parentBg = Rect_ThreeContent;
            var scale = 1.0f;


            var giftCount = listAllianceGifts.Count;
            // Unlike the top panel, the lower panel uses the three-slot container for 1 to 3
            // entries and drops to 0.6 for 4 or 5.
            if (giftCount > 0 && giftCount <= 3)
            {
                scale = 0.9f;
                parentBg = Rect_ThreeContent;
            }
            else if (giftCount > 3 && giftCount <= 5)
            {
                scale = 0.6f;
                parentBg = Rect_FiveContent;
            }
            else if (giftCount > 5 && giftCount <= 8)
            {
                scale = 0.5f;
                parentBg = Rect_EightContent;
            }
            else if (giftCount > 8 && giftCount <= 12)
            {
                scale = 0.5f;
                parentBg = Rect_TwelveContent;
            }
            else if (giftCount > 12 && giftCount <= 16)
            {
                // More than 16 entries fall through to the three-slot container at scale 1.0 and
                // all of them are still created there.
                scale = 0.4f;
                parentBg = Rect_SixteenContent;

            }

            UnityUtil.DestoryAllChild(parentBg.transform);
            // Starts at 0 because the lower panel has no separate top slot.
            for (int i = 0; i < giftCount; i++)
            {
                AllianceGift awardInfo = listAllianceGifts[i];
                CreateAwardItem(awardInfo.accountType, awardInfo.id, awardInfo.account, scale, parentBg);
            }
            Rect_Rewards.SetActive(true);
            parentBg.SetActive(true);
        }

        private void CreateAwardItem(int type, int itemId, int itemNum, float scale, GameObject parent)
        {
            GameObject newItem;
            // Clones the Rect_Item template as a child of the chosen container.
            newItem = UGUIHelper.AddChild(parent, Rect_Item);
            // Activated explicitly so the clone shows regardless of the template's own active
            // state.
            newItem.SetActive(true);
           
            // Arguments are passed as type, id, amount, scale, then fixed 1 and false for every
            // award item in this window.
            newItem.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1, false);
        }

        private void OnUpdate()
        {
            // The countdown is refreshed on every tenth frame only, which is enough for a display
            // in whole seconds.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetEndTime();
        }

        private void SetEndTime()
        {
            if (m_DGiftInfo != null)
            {
                // dispearTime is in milliseconds and is cut to whole seconds before subtracting
                // the current timestamp; for example 90500 with a timestamp of 30 gives 60.
                int leftTime = (int)(m_DGiftInfo.dispearTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                // A remaining time of exactly zero is still shown; only a negative value hides the
                // window.
                if (leftTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(leftTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                // With no gift record there is nothing to count down, so the window hides itself
                // on the first check.
                HideWindow();
            }
        }

        private void HideWindow()
        {
            if (m_ConfSell != null)
            {
                // Records a show event with 1 in the fourth flag position before hiding;
                // BuyCollection uses the fifth position instead.
                DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
            }
            // Hides by window id, which leads to OnClose and so to the listener and timer removal.
            WindowManager.HideWindow(WindowID.Window_AllianceGift);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnConfirmClick()
        {
            // Passes the cached fields, so a missing shop entry makes the click do nothing.
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // The recharge order request goes first, then the buy event and the show event are
                // recorded.
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // The voucher window gets this window's Id as BackWindowType and no shortage tip.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param { ShopGemsItem = m_ShopGemsItem, NotEnoughTip = null, BackWindowType = Id });
            }
        }

        private void OnClickTip1()
        {
            // itemDesc must hold at least two keys: the first becomes the tip title and the second
            // its text.
            string[] debuffOfTop = m_ConfSell.itemDesc;
            // The tip is placed 0.2 to the right of and 0.8 below the button's world position.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(debuffOfTop[0]), LanguageManager.Instance.GetLanguageText(debuffOfTop[1]), new Vector2(GameButton_Tip1.transform.position.x + 0.2f, GameButton_Tip1.transform.position.y - 0.8f));
        }

        private void OnClickTip2()
        {
            // Same as OnClickTip1 but reads itemDesc2 and anchors to the second tip button.
            string[] debuffOfTop = m_ConfSell.itemDesc2;
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(debuffOfTop[0]), LanguageManager.Instance.GetLanguageText(debuffOfTop[1]), new Vector2(GameButton_Tip2.transform.position.x + 0.2f, GameButton_Tip2.transform.position.y - 0.8f));
        }

        private void OnUpdateGift()
        {
            // Re-renders from the fields already held; UpdateData is not called again here.
            UpdateView();
        }

        /// <summary>
        /// accountType is 1 for the five resources. For bonus and mail entries it carries the
        /// configured type, and id is then a ConfItem id or a ResourceType value.
        /// </summary>
        public class AllianceGift
        {
            /// <summary>
            /// For resource entries this holds a ResourceType value, which the icon code checks
            /// when ConfItem has no match.
            /// </summary>
            public int id;
            public int accountType;
            /// <summary>
            /// Reward amount, shown as x followed by NumHelper.ToNumberString of this value.
            /// </summary>
            public int account;
        }
    }
}
