/*
 * Shows a hero gift-pack offer with config-driven styling, a scrolling list of rewards, a
 * countdown and either a regular or a voucher purchase button. OnInit looks up the child widgets
 * and wires the three buttons. OnData casts Data to Param and uses giftId to load the ConfSell row
 * that colors and fills the static widgets. OnOpen fetches the live gift and its drop info,
 * rebuilds the reward list and starts a per-frame countdown; it reads mParam, which only OnData
 * assigns. Hide removes the update handler that OnOpen added, and the window closes itself once
 * the gift is missing or its disappear time passes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using HotMsg;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    public class Window_HeroAscendedGift : UIWindow
    {
        /// <summary>
        /// Set by OnData; its giftId keys the config row, the live gift and the gift's drop info.
        /// </summary>
        private Window_HeroAscendedGift.Param mParam;

        private GameButton GameButton_Close;
        private GameButton GameButton_Buy;
        
        private Image imageEffect;
        private Image mBg;
        private Image mDesBg;
        private Image mKuangBg;
        private Image mNameBg;

        private TextMeshProUGUI mDescText;
        private GameObject mFloorObj;


        private Image mHeroBg;
        private TextMeshProUGUI mTitle;
        private TextMeshProUGUI RibbonDesc;
        private TextMeshProUGUI mPercent;
        
        private TextMeshProUGUI mCd;
        private TextMeshProUGUI mPrice;

        private Transform HeroBodyPos;
        
        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;
        
        private HeroDisplayHandlePool heroDisplayHandlePool;

        private LoopListView2 LoopListView;
        
        /// <summary>
        /// Config row for the gift; null when ConfSell.Get finds no row, in which case OnData skips
        /// all styling.
        /// </summary>
        private ConfSell confSell;
        /// <summary>
        /// Live gift state from GiftModel, read by UpdateTxt for the countdown; when it is null the
        /// window closes.
        /// </summary>
        private DGiftInfo giftInfo;
        /// <summary>
        /// Rows shown by LoopListView; created once in OnInit, then cleared and refilled on each
        /// OnOpen.
        /// </summary>
        private List<RewardData> rewardList;
        protected override void OnInit()
        {
            base.OnInit();
            rewardList = new List<RewardData>();
            Effect = new ScaleBackEffect();
            InitUIWidget();
            // Buttons are wired once per instance and only after InitUIWidget has assigned them,
            // since the fields are unset before that call.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Buy.onEnableClick.AddListener(PayEvent);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxes the Param struct, so Data must hold a Window_HeroAscendedGift.Param or this
            // cast throws.
            mParam = (Window_HeroAscendedGift.Param)Data;

            confSell = ConfSell.Get(mParam.giftId);
            if (confSell != null)
            {
                UpdateUIWidget(confSell);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            int awardCount = 0;
            // Gift state is read again on every open, so the countdown uses current data rather
            // than what an earlier open loaded.
            giftInfo = GiftModel.Instance.GetGift(mParam.giftId);
            rewardList.Clear();
            DDropInfo dropInfo = GiftModel.Instance.GetGiftDrop(mParam.giftId);
            if (dropInfo != null)
            {
                // A positive diamond count becomes the first row, with reward type and id both 1;
                // each bonus then follows in drop order. For example, 300 diamonds plus two
                // bonuses gives three rows, with diamonds at index 0.
                if (dropInfo.diamond > 0)
                {
                    RewardData data = new RewardData()
                    {
                        rewardType = 1,
                        rewardId = 1,
                        rewardCount = dropInfo.diamond,
                    };
                    rewardList.Add(data);
                }
                // Each bonus maps type, amountType and amount onto rewardType, rewardId and
                // rewardCount.
                awardCount = dropInfo.bonus.Count;
                for (int i = 0; i < awardCount; i++)
                {
                    DBonus newData = dropInfo.bonus[i];
                    RewardData data = new RewardData()
                    {
                        rewardType = newData.type,
                        rewardId = newData.amountType,
                        rewardCount = newData.amount,
                    };
                    rewardList.Add(data);
                }
            }
            
            // The count is set only after rewardList is rebuilt, so SetItemByIndex is asked for
            // indices that exist; the refresh redraws rows still shown from a previous open.
            LoopListView.SetListItemCount(rewardList.Count, true);
            LoopListView.RefreshAllShownItem();
            // Running UpdateTxt now fills the countdown at once, and it may already close the
            // window if the gift has expired.
            UpdateTxt();
            SetPriceText();
            
            UpdateVoucherView();
            
            // From here OnUpdate runs every frame until Hide unsubscribes it.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        /// <summary>
        /// Chooses which purchase button is visible. The regular button shows when the voucher
        /// switch is off, when no shop item matches confSell.sn, or when IsUseVoucherPay rejects
        /// the voucher price; only when all three checks pass does the voucher button show with its
        /// price.
        /// </summary>
        private void UpdateVoucherView() 
        {
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Buy.gameObject.SetActive(true);
                return;
            }
            
            var  shopGemsItem  = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if (shopGemsItem != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(shopGemsItem.voucherPrice))
                {
                    GameButton_Buy.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);
                    Text_VoucherPrice.text = shopGemsItem.voucherPrice;
                    // The voucher price text can change width, so the layout is rebuilt
                    // immediately to fit it.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                    return;
                }
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Buy.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Collects each widget by its child path under the window. The list view is initialized
        /// last, with SetItemByIndex as its row provider, and its real count is set later in
        /// OnOpen.
        /// </summary>
        private void InitUIWidget()
        {
            mBg = FindChildComponent<Image>("bg1");
            mDesBg = FindChildComponent<Image>("describe_bg");
            mHeroBg = FindChildComponent<Image>("hero_bg");
            mKuangBg = FindChildComponent<Image>("BgKuangImage");
            mNameBg = FindChildComponent<Image>("name_bg");
            mDescText = FindChildComponent<TextMeshProUGUI>("describe_bg/desc");

            mCd = FindChildComponent<TextMeshProUGUI>("time_bg/time_cd");

            imageEffect = FindChildComponent<Image>("image_effect");
            GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
            mTitle = FindChildComponent<TextMeshProUGUI>("name_bg/name");
            RibbonDesc = FindChildComponent<TextMeshProUGUI>("flag/tip");
            mPercent = FindChildComponent<TextMeshProUGUI>("off_percent");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");

            HeroBodyPos = FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");
            heroDisplayHandlePool = FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");
            
            LoopListView = FindChildComponent<LoopListView2>("Scroll View");
            
            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            LoopListView.InitListView(-1, SetItemByIndex);
        }

        /// <summary>
        /// Builds one list row. Indices outside rewardList return null; otherwise an AwardItem row
        /// is taken from the list view and filled from rewardList[index] when it carries a
        /// HeroAscendedGiftAwardItem.
        /// </summary>
        private LoopListViewItem2 SetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= rewardList.Count)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("AwardItem");
            var itemScript = item.GetComponent<HeroAscendedGiftAwardItem>();
            if (itemScript != null)
            {
                itemScript.SetData(rewardList[index]);
            }

            return item;
        }


        /// <summary>
        /// Applies the config row's look: colors parsed from HTML color strings, a frame sprite,
        /// localized texts, the title gradient and outline, and the background hero's model, scale
        /// and position.
        /// </summary>
        private void UpdateUIWidget(ConfSell sell)
        {
            mBg.color = CommonUtil.GetColorFromHtml(sell.bgImageColor);
            mDesBg.color = CommonUtil.GetColorFromHtml(sell.rewardTitleColor);
            mHeroBg.color = CommonUtil.GetColorFromHtml(sell.bgEffectColor);
            imageEffect.color = CommonUtil.GetColorFromHtml(sell.bgEffectColor2);
            mNameBg.color = CommonUtil.GetColorFromHtml(sell.nameBgImageColor);

            mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite((IconType)34, sell.bgImageFrame);
            // Only the first itemDesc entry is shown.
            mDescText.text = LanguageManager.Instance.GetLanguageText(sell.itemDesc[0]);
            // discountDesc is a localization key formatted with the discount value.
            mPercent.text = LanguageManager.Instance.GetLanguageText(sell.discountDesc, sell.discount);
            mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
            RibbonDesc.text = LanguageManager.Instance.GetLanguageText(sell.ribbonDesc);
            // VertexGradient takes top-left, top-right, bottom-left, bottom-right, so nameColor1
            // colors the top of the title and nameColor2 the bottom.
            mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
            mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);

            ConfHero hero = ConfHero.Get(sell.bgHumanId);
            // The hero model comes from bgHumanId; the callback unfreezes its skeleton graphic
            // once the data is set.
            heroDisplayHandlePool.SetData(hero, delegate()
            { 
                heroDisplayHandlePool.skeletonGraphic.freeze = false;
            });

            RectTransform rootTransform = HeroBodyPos.GetComponent<RectTransform>();
            // The Z scale reuses bgHumanScaleY, so depth scales with the hero's height.
            rootTransform.localScale = new Vector3(sell.bgHumanScaleX, sell.bgHumanScaleY, sell.bgHumanScaleY);
            rootTransform.anchoredPosition = new Vector2(sell.bgHumanPosX, sell.bgHumanPosY);
        }

        private void OnUpdate()
        {
            // Throttles the countdown to every 30th frame, about twice a second at 60 fps.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }

            UpdateTxt();
        }

        /// <summary>
        /// dispearTime is scaled by 0.001 before the current timestamp is subtracted, and the int
        /// cast truncates toward zero. Example: 1,700,000,090,000 becomes 1,700,000,090, and at
        /// timestamp 1,700,000,000 cd is 90. A remainder of -0.5 truncates to 0 and still shows, so
        /// the window closes only once cd reaches -1 or the gift is gone.
        /// </summary>
        private void UpdateTxt()
        {
            if (giftInfo != null)
            {
                int cd = (int)(giftInfo.dispearTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
                if (cd >= 0)
                {
                    mCd.text = TimeHelper.ToTimeText4(cd);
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
        /// When no shop item matches confSell.sn, the price text keeps its current value.
        /// </summary>
        private void SetPriceText()
        {
            ShopGemsItem goods = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if (goods != null)
            {
                mPrice.text = goods.uiPrice;
            }
        }

        /// <summary>
        /// Removes the countdown handler added in OnOpen; without this, OnUpdate would keep running
        /// while the window is hidden.
        /// </summary>
        public override void Hide()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }
        
        /// <summary>
        /// Hides by the fixed ascended-gift window ID rather than by this instance's Id.
        /// </summary>
        private void CloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_GiftHeroAscended);
        }

        /// <summary>
        /// Sends a recharge order for the shop item and records purchase analytics. In the Windows
        /// or macOS editor it first also sends a CSGmCmd with operateType 25 carrying the item's
        /// sn. Nothing happens when no shop item matches confSell.sn.
        /// </summary>
        private void PayEvent()
        {
            ShopGemsItem goods = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if (goods != null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXEditor)
                {
                    CSGmCmd cmd = new CSGmCmd();
                    cmd.operateType = 25;
                    cmd.@params.Add(goods.sn.ToString());
                    HotNet.Send(cmd, false);
                }
                
                ShopNetManager.Instance.RequestRechargeOrder(goods.sn);
                DataCollectionManager.Instance.EnterPayDataCollection(50101, goods.productId, "");
                DataCollectionManager.Instance.SpecialSellBuyCollection(goods.sn);
                DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
            }
        }

        /// <summary>
        /// Opens the voucher payment window with the shop item, passing this window's Id and Data
        /// as the back-window fields.
        /// </summary>
        private void OnClickVoucherPay() {
            var shopGemsItem  = ShopModel.Instance.GetShopGemsItem(confSell.sn);
            if(shopGemsItem != null) {
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay
                    , new Window_VoucherPayScript.Param() {
                        ShopGemsItem = shopGemsItem,
                        NotEnoughTip = null,
                        BackWindowType = Id,
                        WindowData = Data
                    });
            }
        }
        
        /// <summary>
        /// Records a show event whose flag pattern differs from the one sent on purchase, asks the
        /// message queue to proceed for this window's Id, then disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            if (confSell != null)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
            }
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        /// <summary>
        /// Opening data; giftId is its only field and keys every lookup.
        /// </summary>
        public struct Param
        {
            public int giftId;
        }
    }
}
