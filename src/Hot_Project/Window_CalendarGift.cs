/*
 * Shows a calendar-style daily gift offer: a grid of day cells, today's price or claim button, a
 * countdown and today's reward list. OnOpen calls ShowInfo and then subscribes it to a refresh
 * notification, so a refresh rebuilds the whole view. ShowInfo fills the shared fields
 * todayGiftInfo, confSell, instock and theLastOneGiftSn, which the button, countdown and pay
 * handlers read later. SetPriceText must run before UpdateVoucherView, because the voucher pass
 * can keep the price text the first pass wrote. OnClose undoes both subscriptions set up in
 * OnOpen.
 */
using System.Collections.Generic;
using DG.Tweening;
using msg;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CSBuyNoRechargeGift = msg.CSBuyNoRechargeGift;
using DBonus = msg.DBonus;
using DDailyGrid = msg.DDailyGrid;
using DDropInfo = msg.DDropInfo;

namespace Hot_Project
{
    public class Window_CalendarGift : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;
        private GameButton GameButton_DiamondBuy;
        private RectTransform mLayoutGroupTf;
        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI mCd;
        private TextMeshProUGUI mStock;
        private TextMeshProUGUI mPrice;
        private TextMeshProUGUI mDiamondCost;
        private TextMeshProUGUI mItemDesc1;
        private TextMeshProUGUI mItemDesc2;
        private Image mBg;
        private Image mFarme;
        private Image mTilteBg;
        private Image mSecondBg;
        private Image calendarPosBg;
        private Image rewardBg;
        private Image rewardPlus;
        private Image[] decorateList;
        private GameObject awardItemPrefab;
        private GameObject awardList1;
        private GridLayoutGroup awardList2;
        private GridLayoutGroup awardList3;
        private TextMeshProUGUI award1Diamond;
        private GameObject award1AddImageGo;
        private GameObject award1ItemPos;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        /// <summary>
        /// Day cells keyed by their 1-based running position across all days. ShowInfo clears this
        /// map before each rebuild.
        /// </summary>
        private Dictionary<int, CalendarGiftItem> pos_itemDict = new Dictionary<int, CalendarGiftItem>();

        private GridLayoutGroup calendarGrid;

        /// <summary>
        /// Today's entry from ActivityModel. If it is null, the countdown closes the window and the
        /// price and award sections are skipped.
        /// </summary>
        private DDailyGrid todayGiftInfo;
        /// <summary>
        /// The sn of the last day in the calendar that has a shop item. UpdateTxt compares today's
        /// sn with it to choose between the end-time label and the next-time label.
        /// </summary>
        private int theLastOneGiftSn;
        /// <summary>
        /// Sell config for today's sn. It stays null if the lookup fails, and the pay handlers then
        /// do nothing.
        /// </summary>
        private ConfSell confSell;
        /// <summary>
        /// Remaining stock, worked out as limitNum minus buyedAmount. For example, a limit of 3
        /// with 1 bought leaves 2. Any value of 0 or less disables the buy buttons and shows the
        /// sold-out or claimed text.
        /// </summary>
        private int instock;
        /// <summary>
        /// Pooled effect object. It is created only while this field is null, so later refreshes
        /// keep the first effect even if dalyEffectName changes.
        /// </summary>
        private GameObject effectGo;

        /// <summary>
        /// Looks up every child widget once by hierarchy path. It also hides the reward template so
        /// that only clones appear. Both the real-money button and the gem button are wired to
        /// PayEvent, which picks its action by the shop item's sell type.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            mStock = FindChildComponent<TextMeshProUGUI>("Stock_text");
            mCd = FindChildComponent<TextMeshProUGUI>("Time_bg/time_cd");
            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Buy");
            GameButton_DiamondBuy = FindChildComponent<GameButton>("GameButton_DiamondBuy");
            mLayoutGroupTf = FindChildComponent<RectTransform>("GameButton_DiamondBuy/LayoutGroup");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            mTitle = FindChildComponent<TextMeshProUGUI>("Text_Title");
            mItemDesc1 = FindChildComponent<TextMeshProUGUI>("ItemDesc1");
            mItemDesc2 = FindChildComponent<TextMeshProUGUI>("ItemDesc2");
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Buy/price");
            mDiamondCost = FindChildComponent<TextMeshProUGUI>("GameButton_DiamondBuy/LayoutGroup/Text_Buy");
            mBg = FindChildComponent<Image>("Bg");
            mFarme = FindChildComponent<Image>("BgKuangImage");
            mTilteBg = FindChildComponent<Image>("TitleImage");
            mSecondBg = FindChildComponent<Image>("SecondBg");
            calendarPosBg = FindChildComponent<Image>("CalendarPosBg");
            rewardBg = FindChildComponent<Image>("RewardBg");
            rewardPlus = FindChildComponent<Image>("RewardBg/AwardList1/Image_Add");
            // Six fixed decoration slots, Decorate1 to Decorate6. UpdateUIWidget shows only as
            // many of them as the config lists images.
            decorateList = new Image[6];
            for (int i = 1; i <= 6; i++)
            {
                decorateList[i - 1] = FindChildComponent<Image>($"DecorateList/Decorate{i}");
            }
            awardItemPrefab = FindChild("RewardBg/Item");
            awardItemPrefab.SetActive(false);
            awardList1 = FindChild("RewardBg/AwardList1");
            awardList2 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList2");
            awardList3 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList3");
            award1Diamond = FindChildComponent<TextMeshProUGUI>("RewardBg/AwardList1/Diamond/Text");
            award1AddImageGo = FindChild("RewardBg/AwardList1/Image_Add");
            award1ItemPos = FindChild("RewardBg/AwardList1/ItemPos");
            calendarGrid = FindChildComponent<GridLayoutGroup>("CalendarPosList");

            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_DiamondBuy.onEnableClick.AddListener(PayEvent);

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy", null);
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice", null);
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        /// <summary>
        /// Draws the view first and then subscribes. After that, the refresh notification redraws
        /// everything, and the frame hook drives the countdown.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            ShowInfo();
            NotificationManager.Instance.Add("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        /// <summary>
        /// Removes the same notification handler and frame hook added in OnOpen, so a closed window
        /// gets no more refreshes or ticks. It records a show event only when a config was loaded,
        /// then removes the gift message from the queue and lets the queue go on from this window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            if (confSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.WindowGiftBegin);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Rebuilds the calendar grid from the day list, then loads today's config and fills in the
        /// header, stock, countdown, buttons and rewards. The grid is built even when today's entry
        /// is missing, but everything after that check is skipped.
        /// </summary>
        private void ShowInfo()
        {
            // Destroys the old cells right away and clears the map, so each position gets a new
            // cell on every refresh.
            UnityUtil.ClearChildrenImmediate(calendarGrid.transform);
            pos_itemDict.Clear();
            todayGiftInfo = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[ActivityType.CalendarGift];
            List<DDailyGrid> tids = Singleton<ActivityModel>.Instance.calendarGiftDic[ActivityType.CalendarGift];
            int count = tids.Count;         
            int pos = 1;
            // Each day adds one cell per entry in gridNum, and every cell in that day gets the
            // same day sn and status.
            for (int i = 0; i < count; i++)
            {
                DDailyGrid info = tids[i];
                int len = info.gridNum.Count;
                for (int j = 0; j < len; j++)
                {
                    int id = info.gridNum[j];
                    CalendarGiftItem item;
                    if (!pos_itemDict.TryGetValue(pos, out item))
                    {
                        item = CalendarGiftItem.GetItem(calendarGrid.gameObject);
                        pos_itemDict[pos] = item;
                    }
                    bool isDoubleGrid = false;
                    // A day whose shop item has the ClaimFreeGift sell type is drawn as a double
                    // grid. The last day with a shop item sets theLastOneGiftSn.
                    ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(info.sn);
                    if (shopGemsItem != null)
                    {
                        isDoubleGrid = shopGemsItem.sellType == (int)SellType.ClaimFreeGift;
                        theLastOneGiftSn = shopGemsItem.sn;
                    }
                    // pos keeps counting across days, e.g. days with 3 and 2 grid numbers fill
                    // positions 1-5.
                    item.SetData(id, pos, info.sn, info.status, isDoubleGrid);

                    pos++;
                }
            }
            // Forces the grid layout to update now, after all cells have been added.
            LayoutRebuilder.ForceRebuildLayoutImmediate(calendarGrid.GetComponent<RectTransform>());

            if (todayGiftInfo == null)
            {
                LogUtil.LogError("[Window_ChristmasGift] todayGiftInfo is null");
                return;
            }
            confSell = ConfSell.Get(todayGiftInfo.sn);
            if (confSell != null)
            {
                // This value goes into the stock text and into the enabled state of every buy
                // button.
                instock = confSell.limitNum - todayGiftInfo.buyedAmount;
                UpdateUIWidget(confSell);
                mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", instock);
                mStock.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
                SetEffectObj(confSell.dalyEffectName);
            }
            // Runs whether or not a config was found. UpdateTxt only needs todayGiftInfo.
            UpdateTxt();
            if (confSell != null)
            {
                SetPriceText();
                UpdateVoucherView();
            }
            SetAward();
        }

        /// <summary>
        /// Used on top of SetPriceText. When the voucher switch is off, it only hides the voucher
        /// button and leaves SetPriceText's buttons as they are. When the switch is on, it hides
        /// all three buttons and decides again. A Normal item the player can pay for with vouchers
        /// shows only the voucher button. Otherwise the Buy button is shown again, and its price
        /// text is the one SetPriceText already wrote.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!(Singleton<ApplicationModel>.Instance.ShopVoucherSwitch))
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                return;
            }
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            GameButton_VoucherBuy.gameObject.SetActive(false);
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                GameButton_Buy.SetButtonEnable(instock>0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopGemsItem.sellType == (int)SellType.Normal)
                {
                    if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                    {
                        GameButton_VoucherBuy.gameObject.SetActive(true);
                        GameButton_VoucherBuy.SetButtonEnable(instock > 0);
                        // If stock remains, the button shows the voucher price; if not, it shows
                        // the sold-out text.
                        Text_VoucherPrice.text = instock>0?shopGemsItem.voucherPrice: LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // The layout is rebuilt because the label width changes with the price
                        // text.
                        mUILayoutResize4Voucher.ForceRebuildLayout();
                        return;
                    }
                    GameButton_Buy.gameObject.SetActive(true);
                }
                else if (shopGemsItem.sellType == (int)SellType.ClaimFreeGift)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    var txt_id = instock>0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(txt_id);
                }
                else if (shopGemsItem.sellType == (int)SellType.Gems)
                {
                    if (instock>0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopGemsItem.priceId;
                        LayoutRebuilder.ForceRebuildLayoutImmediate(mLayoutGroupTf);
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                        mPrice.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        /// <summary>
        /// Applies the config's colors, sprites and localized texts to the fixed widgets.
        /// </summary>
        private void UpdateUIWidget(ConfSell sell)
        {
            mItemDesc1.text = LanguageManager.Instance.GetLanguageText(sell.dalyRewardTitle);
            mItemDesc1.color = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor1);
            mItemDesc1.outlineColor = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor2);
            mItemDesc2.text = LanguageManager.Instance.GetLanguageText(sell.dalySRewardTitle);
            mItemDesc2.color = CommonUtil.GetColorFromHtml(sell.dalySRewardTitleColor1);
            mItemDesc2.outlineColor = CommonUtil.GetColorFromHtml(sell.dalySRewardTitleColor2);
            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // A TextMeshPro vertex gradient takes top-left, top-right, bottom-left and
            // bottom-right colors in that order. So nameColor1 colors the top of the title and
            // nameColor2 colors the bottom.
            mTitle.colorGradient = new VertexGradient(
                CommonUtil.GetColorFromHtml(sell.nameColor1),
                CommonUtil.GetColorFromHtml(sell.nameColor1),
                CommonUtil.GetColorFromHtml(sell.nameColor2),
                CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
            mBg.color = CommonUtil.GetColorFromHtml(sell.bgImageColor);
            mFarme.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ShopIcon,sell.bgImageFrame);
            mTilteBg.color = CommonUtil.GetColorFromHtml(sell.nameBgImageColor);
            mSecondBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ShopIcon,sell.bgImage);
            calendarPosBg.color = CommonUtil.GetColorFromHtml(sell.dalyAreaBgColor);
            rewardBg.color = CommonUtil.GetColorFromHtml(sell.rewardTitleColor);
            rewardPlus.color = CommonUtil.GetColorFromHtml(sell.dalyAddImageColor);
            // Slot i is shown only when the config has an image at index i. For example, 4 images
            // show Decorate1 to Decorate4 and hide 5 and 6. Images past the sixth are ignored. The
            // X and Y arrays are read at the same index, so they need at least as many entries as
            // the image array for each slot that is shown.
            int len = sell.dalyDecorateImage.Length;
            for (int i = 0; i < 6; i++)
            {
                Image decorate = decorateList[i];
                decorate.gameObject.SetActive(len > i);
                if (len > i)
                {
                    decorate.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ShopIcon,sell.dalyDecorateImage[i]);
                    // The sprite is set to its native size before it is placed, so each decoration
                    // keeps its own sprite size.
                    decorate.SetNativeSize();
                    Vector3 pos = decorate.transform.localPosition;
                    pos.x = sell.dalyDecorateImageX[i];
                    pos.y = sell.dalyDecorateImageY[i];
                    decorate.transform.localPosition = pos;
                }
            }
        }

        /// <summary>
        /// Takes an effect from the pool, puts it under the window root, and resets its scale and
        /// position so it sits at the root's origin. If the pool returns null, the field stays null
        /// and the next ShowInfo tries again.
        /// </summary>
        private void SetEffectObj(string effectName)
        {
            if (effectGo == null)
            {
                effectGo = PoolInstantiater.GetPoolObject(effectName);
                if (effectGo != null)
                {
                    effectGo.SetActive(true);
                    effectGo.transform.SetParent(ViewRoot.transform);
                    effectGo.transform.localScale = Vector3.one;
                    effectGo.transform.localPosition = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Refreshes the countdown only on frames whose count is a multiple of 30. At 60 fps, that
        /// is twice a second.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            UpdateTxt();
        }

        /// <summary>
        /// Writes the remaining time, or closes the window when today's entry is missing or has
        /// already expired.
        /// </summary>
        private void UpdateTxt()
        {
            if (todayGiftInfo != null)
            {
                var txt_id = todayGiftInfo.sn==theLastOneGiftSn ? "advert_end_time_txt" : "advert_next_time_txt";
                txt_id = LanguageManager.Instance.GetLanguageText(txt_id);
                // dispearTime is scaled by 0.001 before it is compared with the current timestamp,
                // and the result is cut down to whole seconds. For example, a dispearTime of
                // 5,000,000 and a timestamp of 4,900 give 5,000 minus 4,900, which is 100 seconds.
                int count = (int)(todayGiftInfo.dispearTime*0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                // A remaining time of exactly zero is still shown. Only a negative value closes
                // the window.
                if (count >= 0)
                {
                    mCd.text = "<color=#828282>" + txt_id + "</color>   " + TimeHelper.ToTimeText4(count);
                }
                else
                {
                    CloseUI();
                }
            }
            else
            {
                CloseUI();
            }
        }

        /// <summary>
        /// Hides both purchase buttons and then shows the one that fits the sell type. If no shop
        /// item is found, both stay hidden. The enabled state for both comes from the stock before
        /// the branch.
        /// </summary>
        private void SetPriceText()
        {
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                GameButton_Buy.SetButtonEnable(instock>0);
                GameButton_DiamondBuy.SetButtonEnable(instock>0);
                if (shopGemsItem.sellType == (int)SellType.Normal)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    // A Normal item shows its localized price while stock remains and the sold-out
                    // text after that.
                    mPrice.text = instock>0? shopGemsItem.uiPrice: LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                else if (shopGemsItem.sellType == (int)SellType.ClaimFreeGift)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    var txt_id = instock>0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(txt_id);
                }
                else if (shopGemsItem.sellType == (int)SellType.Gems)
                {
                    // A Gems item in stock shows the diamond button with priceId as the cost text,
                    // then rebuilds that button's layout to fit the text. When out of stock, the
                    // plain Buy button is reused to show the sold-out text.
                    if (instock>0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopGemsItem.priceId;
                        LayoutRebuilder.ForceRebuildLayoutImmediate(mLayoutGroupTf);
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                        mPrice.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    }
                }
            }
        }

        /// <summary>
        /// Picks one of three reward layouts from the total number of entries, where the diamond
        /// counts as one entry and each bonus as one more. With a diamond and a total of 1 or 2,
        /// the special layout is used. For example, a diamond alone is shown at x 240, and a
        /// diamond plus one bonus is shown at x 0 with the plus sign. Any other count goes to list2
        /// at scale 1.2 when there are up to 3 entries, and to list3 at scale 0.8 above that. If
        /// dropInfo is null, all three lists stay hidden.
        /// </summary>
        private void SetAward()
        {
            awardList1.gameObject.SetActive(false);
            awardList2.gameObject.SetActive(false);
            awardList3.gameObject.SetActive(false);
            // This is only reached after ShowInfo has checked that todayGiftInfo is not null.
            DDropInfo dropInfo = todayGiftInfo.dropInfo;
            if (dropInfo != null)
            {
                int bonusLen = dropInfo.bonus.Count;
                int totalLen = dropInfo.diamond>0?1:0;
                totalLen += bonusLen;
                if (dropInfo.diamond > 0 && (totalLen == 1 || totalLen == 2))
                {
                    awardList1.SetActive(true);
                    Vector3 pos = awardList1.transform.localPosition;
                    pos.x = totalLen == 1 ? 240 : 0;
                    awardList1.transform.localPosition = pos;

                    // Only the item slot is cleared, so the diamond and plus widgets inside
                    // AwardList1 are reused.
                    UnityUtil.ClearChildrenImmediate(award1ItemPos.transform);
                    award1AddImageGo.SetActive(totalLen == 2);
                    // The diamond text is filled from dropInfo.diamond, which is positive in this
                    // branch.
                    award1Diamond.text = string.Format(LanguageManager.Instance.GetLanguageText("shop_recharge_gems_number_001"), dropInfo.diamond);
                    if (totalLen == 2)
                    {
                        DBonus src = dropInfo.bonus[0];
                        // The single bonus is drawn at scale 1.56, which is larger than in the
                        // grid layouts.
                        CreateAwardItem(award1ItemPos, src.type, src.amountType, src.amount, 1.56f);
                    }
                }
                else
                {
                    GridLayoutGroup list = totalLen > 3 ? awardList3 : awardList2;
                    list.gameObject.SetActive(true);
                    float scale = totalLen > 3 ? 0.8f : 1.2f;
                    // Clearing right away stops earlier refreshes from leaving extra cells in the
                    // grid.
                    UnityUtil.ClearChildrenImmediate(list.transform);
                    if (dropInfo.diamond > 0)
                    {
                        // In the grid layouts, the diamond is drawn first as a normal reward cell,
                        // with type 1 and id 1.
                        CreateAwardItem(list.gameObject, 1, 1, dropInfo.diamond, scale);
                    }
                    for (int i = 0; i < bonusLen; i++)
                    {
                        DBonus src = dropInfo.bonus[i];
                        CreateAwardItem(list.gameObject, src.type, src.amountType, src.amount, scale);
                    }
                }
            }
        }

        /// <summary>
        /// Clones the hidden reward template under the given parent and fills it in through
        /// AwardItemScript1. The callers pass the bonus amountType in as itemId.
        /// </summary>
        private void CreateAwardItem(GameObject parentGo, int type, int itemId, int itemNum, float scale)
        {
            var awardGo = UGUIHelper.AddChild(parentGo, awardItemPrefab,true);
            AwardItemScript1 script = awardGo.GetComponent<AwardItemScript1>();
            script.SetItemData(type, itemId, itemNum, scale);
        }

        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(Id);
        }

        /// <summary>
        /// Sends the purchase that fits the sell type, then records the same three collection
        /// events. Normal items start a recharge order and return, so they never send
        /// CSBuyNoRechargeGift. In the editor, they also send a GM command with operateType 25 and
        /// the item sn. Gems items check the player's gems first. ClaimFreeGift and other sell
        /// types go straight to CSBuyNoRechargeGift.
        /// </summary>
        private void PayEvent()
        {
            if (confSell == null)
            {
                return;
            }
            ShopGemsItem shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == (int)SellType.Normal)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        CSGmCmd cs = new CSGmCmd();
                        cs.operateType = 25;
                        cs.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(cs, false);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);

                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    return;
                }
                else if (shopGemsItem.sellType == (int)SellType.Gems)
                {
                    int gem = 0;
                    // If priceId does not parse, gem stays 0, so the balance check passes and the
                    // request is still sent.
                    int.TryParse(shopGemsItem.priceId, out gem);
                    if (PlayerModel.Instance.Gem < gem)
                    {
                        // When the player lacks gems, the tip is shown and the method returns
                        // before any request or collection event.
                        GemNotEnoughTip();
                        return;
                    }
                }
                Functions.Net.Send(new CSBuyNoRechargeGift() { sn = shopGemsItem.sn }, true);

                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId, "");
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Opens the voucher payment window for today's shop item and passes this window's Id as
        /// the one to go back to. Nothing happens when the config or the shop item is missing.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if (confSell == null)
            {
                return;
            }
            var item = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (item != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay,new Window_VoucherPayScript.Param(){ ShopGemsItem = item , NotEnoughTip = null,BackWindowType = Id});
            }
        }

        /// <summary>
        /// Shows a confirmation that has only an OK button. OK opens the shop on its gem tab, and
        /// when that shop closes, the hero main window is opened.
        /// </summary>
        private void GemNotEnoughTip()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,new Window_TwiceNotarizeScript.Param()
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(WindowID.Window_HeroMain, null);
                        }});
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.OnlyShowOk,
                OKID = "insufficient_gems_panel_btn_001"
            });
        }
    }
}
