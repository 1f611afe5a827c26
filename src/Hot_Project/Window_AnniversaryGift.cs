/*
 * Shows the anniversary calendar gift window. On open, ShowInfo reads today's gift and the
 * calendar list from ActivityModel, fills the seven calendar slots, and styles the window from the
 * ConfSell row of today's gift. It then sets the stock, countdown, buy buttons and rewards.
 * ShowInfo stores todayGiftInfo, confSell, instock and theLastOneGiftSn, which UpdateTxt,
 * SetPriceText, UpdateVoucherView, SetAward and the pay handlers read afterwards, so ShowInfo must
 * run before any of them. A refresh notification re-runs ShowInfo, and a RunTimer hook refreshes
 * the countdown and closes the window once the time has passed. PayEvent handles buying, or the
 * voucher window does, and OnClose unregisters both hooks and records a data point.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System;
using msg;

namespace Hot_Project
{
    public class Window_AnniversaryGift : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;
        private GameButton GameButton_DiamondBuy;
        private RectTransform mLayoutGroupTf;
        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI mCd; //倒计时
        private TextMeshProUGUI mStock; //商品剩余数量
        private TextMeshProUGUI mPrice; //购买价格
        private TextMeshProUGUI mDiamondCost; //购买需要消耗的钻石数
        private TextMeshProUGUI mItemDesc1; //商品目的描述

        private Image mBg; //背景图片
        private Image mFarme; //背景框
        private Image mTilteBg; //标题背景
        private Image mSecondBg; //背景图片2(带渐变)
        private Image rewardBg;  //底板颜色
        private Image rewardPlus; //加号颜色
        private Image[] decorateList;

        private GameObject awardItemPrefab;
        private GameObject awardList1;
        private GridLayoutGroup awardList2;
        private GridLayoutGroup awardList3;
        private TextMeshProUGUI award1Diamond;
        private GameObject award1AddImageGo;
        private GameObject award1ItemPos;

        private DDailyGrid todayGiftInfo;
        /// <summary>
        /// Holds calendar slots keyed 1 to 7, filled in OnInit. ShowInfo looks slots up by running
        /// position, so any position above 7 finds no slot and is skipped.
        /// </summary>
        private Dictionary<int, AnniversaryGiftItem> pos_itemDict = new Dictionary<int, AnniversaryGiftItem>();
        /// <summary>
        /// Set in ShowInfo to the sn of the last calendar slot that has a shop item. UpdateTxt
        /// compares today's sn against it to pick the end-time text instead of the next-time text.
        /// </summary>
        private int theLastOneGiftSn;//本服最后一天对应的sn
        private ConfSell confSell;
        /// <summary>
        /// Remaining purchases, limitNum minus buyedAmount. Every button-enable and sold-out choice
        /// tests instock &gt; 0.
        /// </summary>
        private int instock;

        /// <summary>
        /// Spawned once by SetEffectObj. Later ShowInfo calls keep the same object, because
        /// SetEffectObj only spawns one while this is null.
        /// </summary>
        private GameObject effectGo;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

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
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Buy/price");
            mDiamondCost = FindChildComponent<TextMeshProUGUI>("GameButton_DiamondBuy/LayoutGroup/Text_Buy");

            mBg = FindChildComponent<Image>("Bg");
            mFarme = FindChildComponent<Image>("BgKuangImage");
            mTilteBg = FindChildComponent<Image>("TitleImage");
            mSecondBg = FindChildComponent<Image>("SecondBg");
            rewardBg = FindChildComponent<Image>("RewardBg");
            rewardPlus = FindChildComponent<Image>("RewardBg/AwardList1/Image_Add");
            // Decorate1 to Decorate6 map to indexes 0 to 5, matching the fixed six-step loop in
            // UpdateUIWidget.
            decorateList = new Image[6];
            for (int i = 1; i <= 6; i++)
            {
                decorateList[i-1] = FindChildComponent<Image>(string.Format("DecorateList/Decorate{0}", i));
            }
            for (int i = 1; i <= 7; i++)
            {
                pos_itemDict[i] = FindChildComponent<AnniversaryGiftItem>(string.Format("CalendarPosList/AnniversaryGiftItem ({0})", i));
                // All seven slots are switched on here. ShowInfo only pushes data to the slots
                // reached by the calendar days.
                pos_itemDict[i].gameObject.SetActive(true);
            }
            //4个展示商品区域
            awardItemPrefab = FindChild("RewardBg/Item");
            // Kept hidden as the template that CreateAwardItem clones for each reward entry.
            awardItemPrefab.SetActive(false);
            awardList1 = FindChild("RewardBg/AwardList1");
            awardList2 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList2");
            awardList3 = FindChildComponent<GridLayoutGroup>("RewardBg/AwardList3");
            award1Diamond = FindChildComponent<TextMeshProUGUI>("RewardBg/AwardList1/Diamond/Text");
            award1AddImageGo = FindChild("RewardBg/AwardList1/Image_Add");
            award1ItemPos = FindChild("RewardBg/AwardList1/ItemPos");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            GameButton_Close.onEnableClick.AddListener(CloseUI);
            // Both the cash/free button and the diamond button share PayEvent, which branches on
            // the shop item's sellType.
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_DiamondBuy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            ShowInfo();
            // Re-runs the whole ShowInfo pass on refresh. OnClose removes the same handler and the
            // OnUpdate hook, so neither keeps firing after close.
            NotificationManager.Instance.Add("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshChristmasGift", ShowInfo);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // 节日礼包打开关闭的时候都要打数据点传入节日礼包的sn和数据点类型通知后台写数据表
            // 0为只显示但没打开界面  1为打开界面后关闭
            if (confSell != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1);
            }
            // The queued AnniversaryGift message is dropped before the queue is checked, so the
            // next queued window for this Id can show; Dispose comes last.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.AnniversaryGift);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            base.Dispose();
        }

        private void ShowInfo()
        {
            // The dictionary indexer throws if the activity key is absent. A present but null
            // entry is handled further down.
            todayGiftInfo = Singleton<ActivityModel>.Instance.todayCalendarGiftDic[ActivityType.CalendarGiftAnniversary];
            List<DDailyGrid> calendarList = Singleton<ActivityModel>.Instance.calendarGiftDic[ActivityType.CalendarGiftAnniversary];
            int count = calendarList.Count;
            int pos = 1; //礼盒展示有7个格子，然后底盘上的每个展示位置都有一个固定的ID，这个是ID的计数
            // pos advances once per listed day across all entries. For example, entries with 3 and
            // 4 days fill slots 1–3 and 4–7.
            for (int i = 0; i < count; i++)
            {
                DDailyGrid data = calendarList[i];
                int shownDayCount = data.gridNum.Count; //这个代表某个礼包被展示的天数
                for (int j = 0; j < shownDayCount; j++)
                {
                    int day = data.gridNum[j];
                    AnniversaryGiftItem item;
                    if (pos_itemDict.TryGetValue(pos, out item))
                    {
                        bool picked = false;//标记是否可以领取物品(只有免费礼包才可领取)
                        ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(data.sn);
                        if (shopItem != null)
                        {
                            // picked is true only for sellType 3; any other type, or a missing
                            // shop item, leaves it false.
                            picked = shopItem.sellType == 3;
                            // Overwritten on every slot with a shop item, so it ends as the sn of
                            // the last such slot in calendar order.
                            theLastOneGiftSn = shopItem.sn;
                        }
                        item.SetData(day, pos, data.sn, data.status, picked);
                    }
                    pos++;
                }
            }

            // Returning here leaves the slots filled but skips styling, prices and rewards. The
            // next OnUpdate tick calls UpdateTxt, which sees the null and closes the window.
            if (todayGiftInfo == null)
            {
                LogUtil.LogError("[Window_ChristmasGift] todayGiftInfo is null");
                return;
            }
            confSell = ConfSell.Get(todayGiftInfo.sn);
            if (confSell != null)
            {
                SetTItleBg();
                // Example: limitNum 3 and buyedAmount 1 give instock 2. When the stock is sold out
                // the label is hidden below.
                instock = confSell.limitNum - todayGiftInfo.buyedAmount; 
                UpdateUIWidget(confSell);
                mStock.gameObject.SetActive(instock > 0);
                mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", instock);
                mStock.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
                // Passes the effect name; SetEffectObj ignores it if an effect already exists.
                SetEffectObj(confSell.dalyEffectName);
            }
            UpdateTxt();
            // SetPriceText picks the buttons first. When the voucher switch is on,
            // UpdateVoucherView then hides all three and decides again, so its result wins.
            SetPriceText();
            UpdateVoucherView();
            SetAward();
        }

        // 4.1充值劵
        private void UpdateVoucherView()
        {
            // With the switch off, only the voucher button is hidden and SetPriceText's choice
            // stands.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                return;
            }

            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            GameButton_VoucherBuy.gameObject.SetActive(false);
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                
                // The visibility of GameButton_Buy is reset below, but its enabled state keeps
                // what SetPriceText set.
                GameButton_VoucherBuy.SetButtonEnable(instock > 0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopItem.sellType == 1)
                {
                    // For cash items the player either sees the voucher button with the voucher
                    // price or the normal buy button. In the latter case mPrice keeps the text
                    // SetPriceText wrote.
                    if(PlayerModel.Instance.IsUseVoucherPay(shopItem.voucherPrice))
                    {
                        GameButton_VoucherBuy.gameObject.SetActive(true);
                        Text_VoucherPrice.text = instock > 0 ? shopItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                        // The price text width changed, so the voucher layout is rebuilt to fit
                        // it.
                        mUILayoutResize4Voucher.ForceRebuildLayout();
                    }
                    else
                    {
                        GameButton_Buy.gameObject.SetActive(true);
                    }
                }
                else if (shopItem.sellType == 3)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    string str = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(str);
                }
                else if (shopItem.sellType == 2)
                {
                    if (instock > 0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopItem.priceId;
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

        //设置标题底图
        private void SetTItleBg()
        {
            // If rewardTitleBg is empty or its sprite can't be found, the title image keeps its
            // current sprite, and that sprite's name decides the layout below.
            if (!string.IsNullOrEmpty(confSell.rewardTitleBg))
            {
                Sprite sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui_Sell_frame, confSell.rewardTitleBg);
                if (sprite != null)
                {
                    mTilteBg.sprite = sprite;
                }
            }
            // Only the sprite named Ui_Sell_frame_213 gets the y 718.33 and height 319.53
            // placement. Every other sprite gets y 624 and height 246.
            if (mTilteBg.sprite.name.Equals("Ui_Sell_frame_213"))
            {
                Vector2 pos = mTilteBg.rectTransform.anchoredPosition;
                pos.y = 718.33f;
                mTilteBg.rectTransform.anchoredPosition = pos;
                mTilteBg.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 319.53f);
            }
            else
            {
                Vector2 pos = mTilteBg.rectTransform.anchoredPosition;
                pos.y = 624f;
                mTilteBg.rectTransform.anchoredPosition = pos;
                mTilteBg.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 246f);
            }
        }

        private void UpdateUIWidget(ConfSell sell)
        {  
            mItemDesc1.text = LanguageManager.Instance.GetLanguageText(sell.dalyRewardTitle);
            mItemDesc1.color = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor1);
            mItemDesc1.outlineColor = CommonUtil.GetColorFromHtml(sell.dalyRewardTitleColor2);
            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            // TMP's VertexGradient takes top-left, top-right, bottom-left, bottom-right, so
            // nameColor1 colours the top edge and nameColor2 the bottom.
            mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
            mBg.color = CommonUtil.GetColorFromHtml(sell.bgImageColor);
            mFarme.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui_Sell_frame, sell.bgImageFrame);
            mTilteBg.color = CommonUtil.GetColorFromHtml(sell.nameBgImageColor);
            mSecondBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui_Sell_frame, sell.bgImage);
            rewardBg.color = CommonUtil.GetColorFromHtml(sell.rewardTitleColor);
            rewardPlus.color = CommonUtil.GetColorFromHtml(sell.dalyAddImageColor);

            // The name array decides how many decorations show. The X and Y arrays are read at the
            // same index, and the scale array is optional per index, defaulting to 1. Example: two
            // names show Decorate1 and Decorate2 and hide Decorate3 to Decorate6.
            int decorateCount = sell.dalyDecorateImage.Length;
            for(int i = 0; i < 6; i++)
            {
                Image img = decorateList[i];
                img.gameObject.SetActive(decorateCount > i);
                if (decorateCount > i)
                {
                    Transform t = img.transform;
                    img.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui_Sell_frame, sell.dalyDecorateImage[i]);
                    // Native size is applied before the position and scale, so the configured
                    // scale multiplies the sprite's own size.
                    img.SetNativeSize();
                    Vector3 pos = t.localPosition;
                    pos.x = sell.dalyDecorateImageX[i];
                    pos.y = sell.dalyDecorateImageY[i];
                    t.localPosition = pos;
                    t.localScale = Vector3.one * (sell.dalyDecorateImageScale.Length > i ? sell.dalyDecorateImageScale[i] : 1.0f); ;
                }
            }
        }

        //底盘特效
        private void SetEffectObj(string effectName)
        {
            // Runs only when no effect exists yet and a name is given. A different name on a later
            // refresh is ignored.
            if(effectGo == null && !string.IsNullOrEmpty(effectName))
            {
                effectGo = PoolInstantiater.GetPoolObject(effectName);
                if (effectGo != null)
                {
                    effectGo.SetActive(true);
                    // Parented under ViewRoot with scale and position reset, so it sits at the
                    // root's centre whatever the pooled object's previous transform was.
                    effectGo.transform.SetParent(ViewRoot.transform);
                    effectGo.transform.localScale = Vector3.one;
                    effectGo.transform.localPosition = Vector3.zero;
                }
            }
        }

        private void OnUpdate()
        {
            // Runs once every 30 frames; at 60 fps that is twice a second.
            if (Time.frameCount % 30 != 0) return;
            UpdateTxt();
        }

        private void UpdateTxt()
        {
            if (todayGiftInfo != null)
            {
                string content = todayGiftInfo.sn == theLastOneGiftSn ? "advert_end_time_txt" : "advert_next_time_txt";
                content = LanguageManager.Instance.GetLanguageText(content);
                // dispearTime is multiplied by 0.001 before the current timestamp is subtracted,
                // then truncated to int. Example: 90000000 gives 90000, and a timestamp of 89990
                // leaves 10.
                int data = (int)(todayGiftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                // Zero still shows the text; only a negative remainder closes the window.
                if (data >= 0)
                {
                    mCd.text = content + "   " + TimeHelper.ToTimeText4(data);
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

        private void SetPriceText()
        {
            // Both buttons are hidden before one is chosen. The voucher button is left to
            // UpdateVoucherView.
            GameButton_Buy.gameObject.SetActive(false);
            GameButton_DiamondBuy.gameObject.SetActive(false);
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                // Both buttons get the same enabled state from stock, whichever of them ends up
                // visible.
                GameButton_Buy.SetButtonEnable(instock > 0);
                GameButton_DiamondBuy.SetButtonEnable(instock > 0);
                if (shopItem.sellType == 1)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    mPrice.text = instock > 0 ? shopItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
                else if (shopItem.sellType == 3)
                {
                    GameButton_Buy.gameObject.SetActive(true);
                    // For free items the buy button shows the free text while stock lasts and the
                    // claimed text after.
                    string str = instock > 0 ? "summon_free_txt_001" : "rewards_Claimed";
                    mPrice.text = LanguageManager.Instance.GetLanguageText(str);
                }
                else if (shopItem.sellType == 2)
                {
                    // A sold-out diamond item falls back to the plain buy button carrying the
                    // sold-out text.
                    if (instock > 0)
                    {
                        GameButton_DiamondBuy.gameObject.SetActive(true);
                        mDiamondCost.text = shopItem.priceId;
                        // Rebuilt immediately so the layout group fits the new cost text in the
                        // same frame.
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

        private void SetAward()
        {
            // All three lists are hidden first, and exactly one is re-enabled below. todayGiftInfo
            // is non-null here because ShowInfo returns earlier when it is null.
            awardList1.gameObject.SetActive(false);
            awardList2.gameObject.SetActive(false);
            awardList3.gameObject.SetActive(false);
            DDropInfo drop = todayGiftInfo.dropInfo;
            if (drop != null)
            {
                int bonusCount = drop.bonus.Count;
                // Counts the gem reward as one entry. One or two entries that include gems use the
                // centred single row; otherwise three or fewer use awardList2 at scale 1.2, and four
                // or more use the denser awardList3 at scale 0.8. Zero entries also fall through to
                // awardList2, which then stays empty.
                int tmpCount = drop.diamond > 0 ? 1 : 0;
                tmpCount += bonusCount;
                if (drop.diamond > 0 && (tmpCount == 1 || tmpCount == 2))
                {
                    awardList1.SetActive(true);
                    Vector3 pos = awardList1.transform.localPosition;
                    // Gems alone place the row at x 240 with no plus sign. Gems with one bonus
                    // place it at x 0 and show the plus sign.
                    pos.x = tmpCount == 1 ? 240 : 0;
                    awardList1.transform.localPosition = pos;
                    // Previous children are cleared because ShowInfo can run again while the
                    // window stays open.
                    UnityUtil.ClearChildrenImmediate(award1ItemPos.transform);
                    award1AddImageGo.SetActive(tmpCount == 2);
                    // The gem text is always filled in. With two entries, the second one is taken
                    // from bonus[0].
                    award1Diamond.text = string.Format(LanguageManager.Instance.GetLanguageText("shop_recharge_gems_number_001"), drop.diamond);
                    if (tmpCount == 2)
                    {
                        DBonus b = drop.bonus[0];
                        CreateAwardItem(award1ItemPos, b.type, b.amountType, b.amount, 1.56f);
                    }
                }
                else
                {
                    // Example: three bonuses and no gems give 3, so awardList2 at scale 1.2. Gems
                    // plus three bonuses give 4, so awardList3 at scale 0.8.
                    GridLayoutGroup grid = tmpCount > 3 ? awardList3 : awardList2;
                    grid.gameObject.SetActive(true);
                    float scale = tmpCount > 3 ? 0.8f : 1.2f;
                    UnityUtil.ClearChildrenImmediate(grid.transform);
                    if (drop.diamond > 0)
                    {
                        // Gems are added first, as type 1 with item id 1 and the gem amount, ahead
                        // of the bonus entries.
                        CreateAwardItem(grid.gameObject, 1, 1, drop.diamond, scale);
                    }
                    for (int i = 0; i < bonusCount; i++)
                    {
                        DBonus b = drop.bonus[i];
                        CreateAwardItem(grid.gameObject, b.type, b.amountType, b.amount, scale);
                    }
                }
            }
        }

        private void CreateAwardItem(GameObject parentGo, int type, int itemId, int itemNum, float scale)
        {
            // Each reward is a clone of awardItemPrefab under parentGo. The item's amountType is
            // what callers pass in as itemId.
            GameObject go = UGUIHelper.AddChild(parentGo, awardItemPrefab);
            AwardItemScript1 scr = go.GetComponent<AwardItemScript1>();
            scr.SetItemData(type, itemId, itemNum, scale);
        }

        private void CloseUI()
        {
            // Used by the close button and by UpdateTxt when the countdown has passed or today's
            // gift is missing.
            WindowMemoryManager.HideWindow(2532);
        }

        private void PayEvent()
        {
            ShopGemsItem shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                //付费的直接发送支付请求后端处理
                if (shopItem.sellType == 1)
                {
                    //gm模式下直接发放
                    if (Application.platform == RuntimePlatform.WindowsEditor
                        || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd cs = new HotMsg.CSGmCmd();
                        cs.operateType = 25;
                        cs.@params.Add(shopItem.sn.ToString());
                        HotNet.Send(cs, false);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopItem.sn);
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopItem.productId, "");
                    // 特惠礼包、节日礼包、开服基金，点击该购买按钮时，上传点击的id；   
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopItem.sn);
                    // 点击购买按钮也要发送打开和购买上传数据点，传入特惠礼包、节日礼包、开服基金的sn和数据点类型通知后台写数据表
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
                    // Cash purchases return here, so they never send CSBuyNoRechargeGift below.
                    return;
                }
                //钻石购买的需要前端判断钻石数是否足够，然后再发送
                else if (shopItem.sellType == 2)
                {
                    // Example: priceId "300" with 250 gems opens the not-enough tip and sends
                    // nothing.
                    int tmpNum = 0;
                    int.TryParse(shopItem.priceId, out tmpNum);
                    if (PlayerModel.Instance.Gem < tmpNum)
                    {
                        GemNotEnoughTip();
                        return;
                    }
                }
                //直接领取和钻石购买的不同之处在于 这边多了一个判断钻石数是否足够,剩下的和直接领取的流程一样
                Functions.Net.Send(new CSBuyNoRechargeGift
                {
                    sn = shopItem.sn
                }, true);
                // The diamond path and the free-claim path record the same data points that the
                // cash path records.
                Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopItem.productId, "");
                // 特惠礼包、节日礼包、开服基金，点击该购买按钮时，上传点击的id；   
                Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopItem.sn);
                // 点击购买按钮也要发送打开和购买上传数据点，传入特惠礼包、节日礼包、开服基金的sn和数据点类型通知后台写数据表
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
            }
        }

        //4.1 素材可用 充值劵使用
        private void OnClickVoucherPay()
        {
            ShopGemsItem shopItem = null;
            shopItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
            if (shopItem != null)
            {
                // The voucher window gets the shop item, this window's not-enough-gems tip as its
                // callback, and this window's Id to return to.
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param()
                {
                    ShopGemsItem = shopItem,
                    NotEnoughTip = GemNotEnoughTip,
                    BackWindowType = Id,
                };
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
            }
        }

        private void GemNotEnoughTip()
        {
            Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param();
            // Confirming opens the gem shop, and closing that shop shows WINDOW_CHRISTMASGIFT.
            param.OK = delegate ()
            {
                Window_ShopScript.Param _param = new Window_ShopScript.Param
                {
                    OpenShopType = OpenShopType.Gem,
                    CloseCallBack = () => {
                        WindowManager.ShowWindow(WindowID.WINDOW_CHRISTMASGIFT);
                    }
                };
                WindowManager.ShowWindow(WindowID.WindowID_Shop, _param);
            };
            param.TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12");
            param.InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13");
            param.OpenType = OpenTwiceNotarizeType.NotEnoughGem;
            // Unlike TitleID and InfoID, OKID is passed as a language key without being translated
            // here.
            param.OKID = "insufficient_gems_panel_btn_001";
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }
    }
}
