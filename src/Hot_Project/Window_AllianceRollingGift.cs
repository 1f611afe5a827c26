/*
 * Shows a scrolling list of gift packs for one subtype pair, built from HotGiftModel data for type
 * 5501 and from ConfSell entries. OnData stores the Param when one is given and calls UpdateData,
 * which rebuilds two parallel lists (sell configs and shop items), a lock map and a lookup of gift
 * info by sn. OnOpen wires the listeners and calls UpdateView, which styles the title, background,
 * hero model and list from the first config entry. Each row is built lazily by OnGiftItemByIndex,
 * which reads the same index from both lists, so the lists must stay the same length. A
 * gift-update notification reruns both steps, and the per-frame timer refreshes the countdown,
 * hiding the window once the first gift's time has run out.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using Spine.Unity;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = System.Object;

namespace Hot_Project
{
    public class Window_AllianceRollingGift : UIWindow
    {
        private RectTransform rootTransform;

        private TextMeshProUGUI TitleTextAbove;
        private TextMeshProUGUI TitleTextBelow;
        private TextMeshProUGUI TimeText;
        private RectTransform Rect_Model;

        private Image BgTop;
        private Image BgFrame;
        private GameButton CloseBtn;
        private LoopListView2 ScrollView;
        private Image scrollbarHandleImg;

        private GameObject NormalItem;
        private GameObject AllianceItem;
        
        /// <summary>
        /// If Data is null the struct keeps its earlier value, or zero subtypes on first use, and
        /// those zeros still go to the filters.
        /// </summary>
        private Param mParam;
        /// <summary>
        /// Keyed by sell sn, where true means locked. UpdateData sets the starting value and
        /// OnGiftItemByIndex changes it as rows are built.
        /// </summary>
        private Dictionary<int,bool> isLockDict=new Dictionary<int, bool>();
        
        /// <summary>
        /// Lookup by sell sn used to find how many of a pack were already bought.
        /// </summary>
        private Dictionary<int,msg.DGiftInfo> DGiftInfoDict=new Dictionary<int, msg.DGiftInfo>();
        /// <summary>
        /// Only the first entry's dispearTime drives the countdown in UpdateTimeTxt.
        /// </summary>
        private List<msg.DGiftInfo> m_DGiftInfoList = new List<msg.DGiftInfo>();
        /// <summary>
        /// ConfSellList and ShopGemList are parallel: index i in one belongs to index i in the
        /// other.
        /// </summary>
        private List<ConfSell> ConfSellList = new List<ConfSell>();
        private List<ShopGemsItem> ShopGemList=new List<ShopGemsItem>();
        private List<int> m_ShowGiftInfos=new List<int>();

        public struct Param
        {
            public int giftSn;
            /// <summary>
            /// giftSubType and giftSubType2 are both passed to the model queries and compared again
            /// in UpdateData.
            /// </summary>
            public int giftSubType;
            public int giftSubType2;
        }

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitComponent();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                // The cast throws InvalidCastException if Data holds anything other than a Param.
                mParam = (Param)Data;
            }
            UpdateData();
        }
        /// <summary>
        /// Data must be rebuilt before the view, since UpdateView and the list callbacks read only
        /// the cached lists.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            Dispose();
        }
        
        
        private void InitComponent()
        {
            rootTransform = FindChildComponent<RectTransform>("Root");
            BgTop = FindChildComponent<Image>("Root/BgTop");
            // BgFrame is the image on Root itself, the same object that rootTransform points to.
            BgFrame = FindChildComponent<Image>("Root");
            TitleTextAbove = FindChildComponent<TextMeshProUGUI>("Root/Title/TitleAbove");
            TitleTextBelow = FindChildComponent<TextMeshProUGUI>("Root/Title/TextBelow");
            TimeText = FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Root/Model");
            CloseBtn = FindChildComponent<GameButton>("Root/CloseBtn");
            ScrollView = FindChildComponent<LoopListView2>("Root/ScrollView");
            scrollbarHandleImg = FindChildComponent<Image>("Root/ScrollView/Scrollbar/SlidingArea/Handle");
            NormalItem = FindChild("Root/Item");
            AllianceItem = FindChild("Root/ItemAlliance");
        }

        /// <summary>
        /// When the model returns no gift info, the earlier lists and maps are left untouched;
        /// UpdateTimeTxt then hides the window because m_DGiftInfoList is empty.
        /// </summary>
        private void UpdateData()
        {
            m_DGiftInfoList=HotGiftModel.GetGiftInfoList(5501,mParam.giftSubType,mParam.giftSubType2);
            m_ShowGiftInfos=HotGiftModel.GetShowGiftListBysubtype(5501,mParam.giftSubType,mParam.giftSubType2);
            if (m_DGiftInfoList.Count!=0)
            {
                isLockDict.Clear();
                DGiftInfoDict.Clear();
                ShopGemList.Clear();
                ConfSellList.Clear();
                for (int i = 0; i < m_DGiftInfoList.Count; i++)
                {
                    // Dictionary.Add throws if two gift infos share an sn.
                    DGiftInfoDict.Add(m_DGiftInfoList[i].sn,m_DGiftInfoList[i]);
                }
                for (int i = 0; i < m_ShowGiftInfos.Count; i++)
                {
                    // Keeps only configs whose subtype and subtype2 match the Param, even when the
                    // model returned other sns.
                    if (mParam.giftSubType==ConfSell.Get(m_ShowGiftInfos[i]).subtype&&mParam.giftSubType2==ConfSell.Get(m_ShowGiftInfos[i]).subtype2)
                    {
                        var confSell=ConfSell.Get(m_ShowGiftInfos[i]);
                        if(confSell!=null)
                        {
                            // The two lists are de-duplicated separately, so their lengths can
                            // differ; UpdateView hides the window in that case.
                            if (!ConfSellList.Contains(confSell))
                            {
                                ConfSellList.Add(confSell);
                            }
                            var shopGemsItem=Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);    
                            if (!ShopGemList.Contains(shopGemsItem))
                            {
                                ShopGemList.Add(shopGemsItem);
                            }
                            if (!isLockDict.ContainsKey(confSell.sn))
                            {
                                // The starting lock state is locked exactly when limitType is 12,
                                // and only the first entry for an sn sets it.
                                isLockDict.Add(confSell.sn, confSell.limitType==12);
                            }
                        }
                       
                    }
                }
             
            }

        }

        private void UpdateView()
        {
            // A count mismatch also hides the window, because each row reads both lists at the
            // same index.
            if (ConfSellList == null || ConfSellList.Count <= 0 || ShopGemList == null || ShopGemList.Count <= 0|| ConfSellList.Count != ShopGemList.Count)
            {//当没有配置表数据时隐藏窗口
                HideWindow();
                return;
            }
            if (ConfSellList.Count>0)
            {
                TitleTextAbove.text =LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);
                TitleTextBelow.text =LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);
                // TMP takes the corners as top-left, top-right, bottom-left, bottom-right, so
                // nameColor1 colours the top and nameColor2 the bottom of the upper title.
                TitleTextAbove.colorGradient=new VertexGradient(CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor1),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor1),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor2),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor2));
                TitleTextAbove.outlineColor= CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                // All four corners use nameColor4, giving the lower title a flat colour; both
                // titles share the nameColor5 outline.
                TitleTextBelow.colorGradient=new VertexGradient(CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4));
                TitleTextBelow.outlineColor= CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                BgFrame.sprite=ReplaceAssetManager.LoadSprite(IconType.Texture_Common, ConfSellList[0].bgImageFrame);
                BgTop.sprite=ReplaceAssetManager.LoadSprite(IconType.Texture_Common, ConfSellList[0].bgImage);
                Color color;
                // If nameColor3 does not parse, the handle keeps whatever colour it already has.
                if (ColorUtility.TryParseHtmlString(ConfSellList[0].nameColor3,out color))
                {
                    scrollbarHandleImg.color = color;
                }
                SetModel(ConfSellList[0]);
                SetScrollView();
            }
            UpdateTimeTxt();
        }
        private void SetScrollView()
        {
            // These distances and the padding size take effect only when InitListView is called,
            // not on later refreshes.
            LoopListViewInitParam initParam=LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0=500f;
            initParam.mDistanceForNew0=400f;
            initParam.mDistanceForRecycle1=600f;
            initParam.mDistanceForNew1=500f;
            initParam.mItemDefaultWithPaddingSize = 30f;
            // The first call creates the list. Later calls, such as after a gift update, resize it
            // and rebuild the visible rows, and those rebuilds re-run the lock logic.
            if (!ScrollView.isListViewInited)
            {
                ScrollView.InitListView(ConfSellList.Count, OnGiftItemByIndex,initParam);    
            }
            else
            {
                ScrollView.SetListItemCount(ConfSellList.Count);
                ScrollView.RefreshAllShownItem();
            }
            // After every rebuild, the list jumps so the first pack that can still be bought is at
            // the top.
            ScrollView.MovePanelToItemIndex(GetFirstPurchasableItemIndex(),0);
        }

        /// <summary>
        /// Called by the list for each row as it comes into view. An out-of-range index returns
        /// null, so no row is created there.
        /// </summary>
        private LoopListViewItem2 OnGiftItemByIndex(LoopListView2 listView, Int32 index)
        {
            if (index < 0 || index >= ConfSellList.Count)
            {
                return null;
            }
            LoopListViewItem2 item = null;
            var confSell=ConfSellList[index];
            var shopGemItem=ShopGemList[index];
            int sellType = 0;
            // Purchases left: with limitNum 3 and buyedAmount 1 this gives 2. Without gift info
            // the full limitNum is shown.
            int buyNum = confSell.limitNum;
            if (DGiftInfoDict.TryGetValue(confSell.sn,out var DGiftInfo))
            {
                buyNum = confSell.limitNum - DGiftInfo.buyedAmount;
            }
            // Chained packs (limitType 12) start locked. One unlocks only when the pack whose sn
            // is in value3 is unlocked and has no purchases left. value3 must parse as an int. A
            // pack named there that is not shown counts as unlocked.
            if (confSell.limitType ==12)
            {
                if (!string.IsNullOrEmpty(confSell.value3))
                {
                    // A chained prerequisite's flag only turns false when its own row is built. So
                    // whether this pack unlocks depends on the prerequisite's row having been
                    // created earlier.
                    if (DGiftInfoDict.ContainsKey(int.Parse(confSell.value3))&&(!isLockDict.ContainsKey(int.Parse(confSell.value3))||!isLockDict[int.Parse(confSell.value3)]))
                    {
                        // For example, a prerequisite with limitNum 1 and buyedAmount 1 leaves 0,
                        // which unlocks this pack.
                        if (ConfSell.Get(int.Parse(confSell.value3)).limitNum - DGiftInfoDict[int.Parse(confSell.value3)].buyedAmount==0)
                        {
                            isLockDict[confSell.sn] = false;
                        }
                    } 
                }
            }
            // limitType 1 and 12 use the same mapping: shop sellType 1 gives 3 when voucher pay
            // applies and 2 otherwise, and shop sellType 3 gives 1. Any other case leaves 0.
            if (confSell.limitType == 1)
            {
                if (shopGemItem.sellType == 1)
                {//钻石购买
                    if (PlayerModel.Instance.IsUseVoucherPay(shopGemItem.voucherPrice))
                    {
                        sellType = 3;
                    }
                    else
                    {
                        sellType = 2;
                    }

                }
                else if (shopGemItem.sellType == 3)
                {//FREE类型
                    sellType = 1;
                }
            }
            else if (confSell.limitType == 12)
            {
                if (shopGemItem.sellType == 1)
                {//钻石购买
                    if (PlayerModel.Instance.IsUseVoucherPay(shopGemItem.voucherPrice))
                    {
                        sellType = 3;
                    }
                    else
                    {
                        sellType = 2;
                    }
                }
                else if (shopGemItem.sellType == 3)
                {//FREE类型
                    sellType = 1;
                }
                // Re-locks this pack while its prerequisite is still marked locked, which undoes
                // an unlock from an earlier build of this row.
                if (!string.IsNullOrEmpty(confSell.value3))
                {
                    if (isLockDict.ContainsKey(int.Parse(confSell.value3))&&isLockDict[int.Parse(confSell.value3)])
                    {
                        isLockDict[confSell.sn] = true; 
                    }
                }
            }
            // A non-empty value1 picks the alliance row template; otherwise the normal row is
            // used. Both get the same data.
            if (!string.IsNullOrEmpty(confSell.value1))
            {
                item = listView.NewListViewItem("ItemAlliance");
                var allianceItem = AllianceRollingGiftAllianceItem.GetByComponent(item.gameObject);
                // UpdateData gives every shown sn a lock entry, so this lookup has a key for each
                // row.
                allianceItem.SetData(confSell, shopGemItem, sellType, buyNum, isLockDict[confSell.sn]);
            }
            else
            {
                item = listView.NewListViewItem("Item");
                var normalItem = AllianceRollingGiftNormalItem.GetByComponent(item.gameObject);
                normalItem.SetData(confSell, shopGemItem, sellType, buyNum, isLockDict[confSell.sn]);
            }

            
            
            return item;
        }

        private void AddListener()
        {
            // OnUpdate is unsubscribed in both RemoveListener and OnClose.
            RunTimer.Instance.OnUpdate += OnUpdate;
            CloseBtn.onEnableClick.AddListener(OnCloseClick);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);//刷新礼包数据的回调
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            CloseBtn.onEnableClick.RemoveListener(OnCloseClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OnUpdate()
        {
            // The countdown runs only on frames divisible by 30, which is twice a second at 60
            // fps.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            UpdateTimeTxt();
        }
        /// <summary>
        /// Removes the previous model before starting the async load, so a refresh replaces the
        /// hero rather than stacking a second one.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            if (confSell != null)
            {
                UnityUtil.DestoryAllChild(Rect_Model);
                ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
                if (confHero != null)
                {
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (assetItem) =>
                    {
                        if (assetItem != null && assetItem.Obj != null)
                        {
                            // Passing false keeps local values, so the config's scale and position
                            // are applied relative to Rect_Model.
                            GameObject heroModel = UnityEngine.Object.Instantiate(assetItem.Obj, Rect_Model,false) as GameObject;
                            heroModel.transform.localScale=new Vector3(confSell.bgHumanScaleX,confSell.bgHumanScaleY,1);
                            heroModel.transform.localPosition=new Vector3(confSell.bgHumanPosX,confSell.bgHumanPosY,0);
                        }
                    });
                }
                
            }
        }

        private void UpdateTimeTxt()
        {
            if (m_DGiftInfoList.Count!=0)
            {
                // dispearTime is scaled from milliseconds to seconds and compared with
                // CurrentTimestamp in seconds. For example, 90000 ms with a timestamp of 30 leaves
                // 60 seconds.
                int time=(int)((double)m_DGiftInfoList[0].dispearTime*0.001-Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (time>=0)
                {
                    TimeText.text = TimeHelper.ToTimeText4(time);
                }
                else
                {
                    // Once the first gift has expired, the window hides instead of showing a
                    // negative time.
                    HideWindow();
                    return;
                }
            }
            else
            {
                HideWindow();
                return;
            }
            
        }
        /// <summary>
        /// Returns the first row with purchases left. Rows without gift info are skipped, and if
        /// every row is bought out or has no info, the last row is returned. For example, with A
        /// and B sold out and C left, the result is 2.
        /// </summary>
        private int GetFirstPurchasableItemIndex()
        {
            if (ConfSellList == null || ConfSellList.Count <= 0 || ShopGemList == null || ShopGemList.Count <= 0|| ConfSellList.Count != ShopGemList.Count)
            {
                // An empty or mismatched list gives index 0, the same guard UpdateView uses.
                return 0;
            }
            
            for (int index = 0; index < ConfSellList.Count; index++)
            {
                var confSell = ConfSellList[index];
                
                if (DGiftInfoDict.TryGetValue(confSell.sn, out var DGiftInfo))
                {
                    int currentBuyNum = confSell.limitNum - DGiftInfo.buyedAmount;
                    
                    if (currentBuyNum > 0)
                    {
                        return index;
                    }
                }
            }
            return ConfSellList.Count - 1;
        }
        private void OnCloseClick()
        {
            HideWindow();
        }
        /// <summary>
        /// Before hiding, reports the first pack's sn to data collection, but only when there is at
        /// least one config.
        /// </summary>
        private void HideWindow()
        {
            if (ConfSellList.Count!=0)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(ConfSellList[0].sn, 0, 0, 1);
            }
            WindowManager.HideWindow(HotWindowType.Window_AllianceRollingGift);        
        }
    }
}
