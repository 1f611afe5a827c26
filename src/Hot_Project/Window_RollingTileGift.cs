/*
 * Shows a timed window of gift offers picked by the two subtype values in its Param, laid out two
 * cards per row with a lone last card in a wide layout. OnData stores the Param and UpdateData
 * builds parallel lists of sell configs and shop items plus lookups of server gift info and lock
 * state by sn. OnOpen adds listeners and UpdateView draws the title, background, hero model and
 * cards from those lists, and a gift-update notification reruns both. RunTimer updates scroll to
 * the first buyable card shortly after each rebuild, fade the list in and refresh the countdown
 * every 30th frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Object = UnityEngine.Object;

namespace Hot_Project
{
    public class Window_RollingTileGift:UIWindow
    {
        /// <summary>
        /// Passed as window Data; giftSubType and giftSubType2 select which sell configs UpdateData
        /// keeps.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }
         private RectTransform rootTransform;
        private TextMeshProUGUI TitleTextAbove;
        private TextMeshProUGUI TitleTextBelow;
        private TextMeshProUGUI TimeText;
        private RectTransform Rect_Model;
        private RectTransform Rect_Item;
        private GameObject GiftItemPrefab;
        private GameObject GiftItemWidePrefab;
        private GameObject RowItem;
        private GameObject RootTemp;
        private GameButton CloseBtn;
        private GameObject ScrollBarArea;
        private Image ScrollBarAreaBg;
        private VerticalLayoutGroup ContentLayoutGroup;
        /// <summary>
        /// Lock state per sell sn: UpdateData sets it true for limitType 12, and SetGiftItems then
        /// releases it or keeps it locked along each chain.
        /// </summary>
        private Dictionary<int, bool> isLockDict= new Dictionary<int, bool>();
        /// <summary>
        /// Server gift info by sn, read for buyedAmount when working out remaining stock and for
        /// the chain checks.
        /// </summary>
        private Dictionary<int,DGiftInfo> DGiftInfoDict = new Dictionary<int, DGiftInfo>();

        private List<DGiftInfo> m_DGiftInfoList = new List<DGiftInfo>();
        /// <summary>
        /// ConfSellList and ShopGemList are filled together, so index i of each refers to the same
        /// sell.
        /// </summary>
        private List<ConfSell> ConfSellList =  new List<ConfSell>();
        private List<ShopGemsItem> ShopGemList =  new List<ShopGemsItem>();
        private List<int> m_ShowGiftInfos = new List<int>();
        private Image scrollbarHandleImg;
        private Image BgTop;
        private Image BgAround;
        private Window_RollingTileGift.Param mParam;
        /// <summary>
        /// Alpha of the card list: HideWindow zeroes it and ShabbyCoverUp fades it back to 1, so
        /// cards stay hidden until the scroll position is set.
        /// </summary>
        private CanvasGroup RectItemCanvasGroup;

        /// <summary>
        /// Sets the scale-back open effect and caches the child components once.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitComponent();
        }

        /// <summary>
        /// Draws from the lists UpdateData has already built.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        /// <summary>
        /// Reads the Param only when Data is set; otherwise the previous mParam is reused.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                mParam = (Window_RollingTileGift.Param)Data;
            }
            UpdateData();
        }

        /// <summary>
        /// Notification handler: rebuilds the lists and redraws, which also resets the deferred
        /// scroll.
        /// </summary>
        private void OnUpdateGift()
        {
            UpdateData();
            UpdateView();
        }

        /// <summary>
        /// Unhooks the listeners and the update handler, lets the message queue continue for this
        /// window's Id, then disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            base.Dispose(null);
        }

        /// <summary>
        /// All lookups are fixed paths; Rect_Item and RectItemCanvasGroup sit on the same Content
        /// object as ContentLayoutGroup.
        /// </summary>
        private void InitComponent()
        {
            ContentLayoutGroup = FindChildComponent<VerticalLayoutGroup>("Root/Gift/ScrollView/ViewPort/Content");
            BgTop = FindChildComponent<Image>("Root/BgTop");
            BgAround = FindChildComponent<Image>("Root/BgAround");
            rootTransform = FindChildComponent<RectTransform>("Root");
            TitleTextAbove = FindChildComponent<TextMeshProUGUI>("Root/Title/TitleAbove");
            TitleTextBelow = FindChildComponent<TextMeshProUGUI>("Root/Title/TextBelow");
            TimeText = FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Root/Model");
            Rect_Item = FindChildComponent<RectTransform>("Root/Gift/ScrollView/ViewPort/Content");
            GiftItemPrefab = FindChild("Root/Item");
            GiftItemWidePrefab = FindChild("Root/ItemWide");
            RowItem = FindChild("Root/Gift/ScrollView/ViewPort/RowItem");
            RootTemp = FindChild("Root/Gift/ScrollView/ViewPort/RootTemp");
            ScrollBarArea = FindChild("Root/Gift/ScrollView/ViewPort/Scrollbar/SlidingArea");
            CloseBtn = FindChildComponent<GameButton>("Root/CloseBtn");
            scrollbarHandleImg = FindChildComponent<Image>("Root/Gift/ScrollView/ViewPort/Scrollbar/SlidingArea/Handle");
            ScrollBarAreaBg = FindChildComponent<Image>("Root/Gift/ScrollView/ViewPort/Scrollbar");
            RectItemCanvasGroup = FindChildComponent<CanvasGroup>("Root/Gift/ScrollView/ViewPort/Content");
        }

        /// <summary>
        /// When the server list is empty nothing is cleared, so the previous lists and dictionaries
        /// remain. Otherwise both dictionaries are rebuilt with Dictionary.Add, which throws on a
        /// duplicate sn. A show entry is kept only if its config matches both subtypes, and a kept
        /// limitType 12 entry starts locked.
        /// </summary>
        private void UpdateData()
        {
            m_DGiftInfoList = HotGiftModel.GetGiftInfoList(3501,mParam.giftSubType,mParam.giftSubType2);
            m_ShowGiftInfos = HotGiftModel.GetShowGiftListBysubtype(3501, mParam.giftSubType,mParam.giftSubType2);
            if (m_DGiftInfoList.Count != 0)
            {
                DGiftInfoDict.Clear();
                isLockDict.Clear();
                ShopGemList.Clear();
                ConfSellList.Clear();
                for (int i = 0; i < m_DGiftInfoList.Count; i++)
                {
                    DGiftInfoDict.Add(m_DGiftInfoList[i].sn,m_DGiftInfoList[i]);
                }
                for (int i = 0; i < m_ShowGiftInfos.Count; i++)
                {
                    if (mParam.giftSubType == ConfSell.Get(m_ShowGiftInfos[i]).subtype && mParam.giftSubType2 == ConfSell.Get(m_ShowGiftInfos[i]).subtype2)
                    {
                        var confSell = ConfSell.Get(m_ShowGiftInfos[i]);
                        if (confSell != null)
                        {
                            ConfSellList.Add(confSell);
                            var shopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
                            ShopGemList.Add(shopGemsItem);
                            isLockDict.Add(confSell.sn, confSell.limitType == 12);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With the voucher switch off the window hides before drawing. All styling comes from the
        /// first kept config: name colors 1 and 2 form the top title's vertical gradient, color 4
        /// fills the lower title, color 5 outlines both, and value2 colors the scrollbar handle
        /// only if it parses as an HTML color. The countdown refreshes even when no config was
        /// kept.
        /// </summary>
        private void UpdateView()
        {
            if (!ApplicationModel.Instance.ShopVoucherSwitch)
            {
                HideWindow();
                return;
            }
            if (ConfSellList.Count != 0)
            {
                TitleTextAbove.text = LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);
                TitleTextBelow.text = LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);
                TitleTextAbove.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor1),CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor1),CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor2),CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor2));
                TitleTextAbove.outlineColor = CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                TitleTextBelow.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml( ConfSellList[0].nameColor4),CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4));
                TitleTextBelow.outlineColor = CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                BgAround.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Item2, ConfSellList[0].bgImageFrame);
                BgTop.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Item2, ConfSellList[0].bgImage);
                Color scrollbarColor;
                if (ColorUtility.TryParseHtmlString(ConfSellList[0].value2, out scrollbarColor))
                {
                    scrollbarHandleImg.color = scrollbarColor;
                }
                SetModel(ConfSellList[0]);
                SetGiftItems(ConfSellList);
            }
            UpdateTimeTxt();
        }

        /// <summary>
        /// Rebuilds the cards and sizes the window. itemTotalHeight starts with the header, BgTop's
        /// height plus 80, and gains each row's height as the row completes. targetPos and
        /// setPosFlag are reset so OnUpdate scrolls again after this rebuild.
        /// </summary>
        private void SetGiftItems(List<ConfSell> confSells)
        {
            UnityUtil.ClearChildren(Rect_Item);
            float itemTotalHeight = BgTop.GetComponent<RectTransform>().sizeDelta.y + 80;
            targetPos = -1;
            setPosFlag = 0;
            var rowHeight = 0f;
            var children = new List<GameObject>();
            if (ConfSellList.Count > 0)
            {
                GameObject rowRoot = RowItem;
                for (int i = 0; i < confSells.Count; i++)
                {
                    bool isLastOne = (i == ConfSellList.Count - 1);
                    // 每两个正常 Item 一行（创建一个 RowItem）
                    if (i % 2 == 0)
                    {
                        // A new row starts at each even index, and children then collects that
                        // row's one or two cards.
                        children.Clear();
                        rowRoot = Object.Instantiate(RowItem, Rect_Item);
                    }
                    
                    RollingTileGiftItem currentItem = null;
                    RectTransform awardItemRect = null;
                    
                    // 创建当前 Item
                    if (!isLastOne)
                    {
                        // Cards are made under RootTemp and picked by child position: an even card
                        // waits there alone as child 0 until its odd partner arrives as child 1,
                        // then both move to the row. A last card at an even index uses the wide
                        // template and moves at once.
                        currentItem = RollingTileGiftItem.GetItem(RootTemp.GetComponent<RectTransform>(),GiftItemPrefab);
                        awardItemRect = RootTemp.GetComponent<RectTransform>().GetChild(i % 2).GetComponent<RectTransform>();
                    }
                    else if (i % 2 == 1)
                    {
                        currentItem = RollingTileGiftItem.GetItem(RootTemp.GetComponent<RectTransform>(),GiftItemPrefab);
                        awardItemRect = RootTemp.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>();
                    }
                    else
                    {
                        currentItem = RollingTileGiftItem.GetItem(RootTemp.GetComponent<RectTransform>(),GiftItemWidePrefab); // 独占一行的 Item 列表
                        awardItemRect = RootTemp.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>();
                    }
                    children.Add(awardItemRect.gameObject);
                    
                    //奇数个Item 重排布 奇左偶右
                    if (i % 2 == 1 )
                    {
                        // Pairs alternate their order: cards 0 and 1 are placed 0 then 1, cards 2
                        // and 3 are placed 3 then 2, repeating every four indices. SetParent with
                        // false keeps the cards' local layout values.
                        if (i % 4 == 1)
                        {
                            children[0].transform.SetParent(rowRoot.transform,false);
                            children[1].transform.SetParent(rowRoot.transform,false);
                        }
                        else
                        {
                            children[1].transform.SetParent(rowRoot.transform,false);
                            children[0].transform.SetParent(rowRoot.transform,false);
                        }
                    }else if (isLastOne)
                    {
                        children[0].transform.SetParent(rowRoot.transform,false);
                    }
                    var status = 0;
                    // Remaining stock is limitNum less buyedAmount when the server has info for
                    // this sn, else the full limitNum; for example 5 less 2 gives 3.
                    var StockNum = confSells[i].limitNum;
                    if (DGiftInfoDict.ContainsKey(ConfSellList[i].sn))
                    {
                        StockNum = confSells[i].limitNum - DGiftInfoDict[ConfSellList[i].sn].buyedAmount;
                    }

                    
                    // A chained gift unlocks once its predecessor, named by value3, is unlocked
                    // and fully bought. For example, with limitNum 3 and buyedAmount 3 the result
                    // is 0, so it unlocks. value3 must parse as an int. A predecessor with no
                    // isLockDict entry counts as unlocked.
                    if (ConfSellList[i].limitType == 12 && DGiftInfoDict.ContainsKey(int.Parse(ConfSellList[i].value3)) && (!isLockDict.ContainsKey(int.Parse(ConfSellList[i].value3)) || isLockDict[int.Parse(ConfSellList[i].value3)] == false) && ConfSell.Get(int.Parse(ConfSellList[i].value3)).limitNum - DGiftInfoDict[int.Parse(ConfSellList[i].value3)].buyedAmount==0)
                    {
                        isLockDict[ConfSellList[i].sn] = false;
                    }

                    // Attach must run before SetData so the card has its widgets.
                    currentItem.Attach(awardItemRect);
                    var gemsItem = ShopGemList[i];
                    // status for SetData: under limitType 1 or 12, sellType 1 gives 3 when the
                    // voucher can cover voucherPrice and 2 otherwise, sellType 3 gives 1, and
                    // anything else leaves 0.
                    if (ConfSellList[i].limitType == 1)
                    {
                
                        if (gemsItem.sellType == 1)
                        {
                            if (PlayerModel.Instance.IsUseVoucherPay(gemsItem.voucherPrice))
                            {
                                status = 3;
                            }
                            else
                            {
                                status = 2;
                            }
                        }
                        else if (gemsItem.sellType == 3)
                        {
                            status =1;
                        }
                    }
                    else if (ConfSellList[i].limitType == 12)
                    {
                        if (gemsItem.sellType == 1)
                        {
                            if (PlayerModel.Instance.IsUseVoucherPay(gemsItem.voucherPrice))
                            {
                                status = 3;
                            }
                            else
                            {
                                status = 2;
                            }
                        }
                        else if (gemsItem.sellType == 3)
                        {
                            status = 1;
                        }

                        // A locked predecessor keeps this card locked, so a lock passes down the
                        // chain; the predecessor's state is final here only when it comes earlier
                        // in the list.
                        if (isLockDict.ContainsKey(int.Parse(ConfSellList[i].value3)) && isLockDict[int.Parse(ConfSellList[i].value3)])
                        {
                            isLockDict[confSells[i].sn] = true;
                        }
                    }

                    // style by position: indices 0, 4, 8 get 0, odd indices get 2, and 2, 6, 10
                    // get 1.
                    var style = 0;
                    if (i % 4 == 0)
                    {
                        style = 0;
                    }
                    else if (i % 2 == 1)
                    {
                        style = 2;
                    }
                    else if(i % 2 == 0)
                    {
                        style = 1;
                    }
                    currentItem.SetData(confSells[i],status,StockNum,isLockDict[confSells[i].sn],isLastOne,style);
                    // rowHeight restarts at the even card and keeps the taller card of the pair;
                    // it is added to the total only when the row completes, so heights 400 and 450
                    // add 450.
                    if (i % 2 == 0)
                    {
                        rowHeight = currentItem.itemTransform.sizeDelta.y;
                    }
                    else
                    {
                        rowHeight = Mathf.Max(currentItem.itemTransform.sizeDelta.y,rowHeight);
                    }
                    if (isLastOne || i%2 == 1)
                    {
                        itemTotalHeight += rowHeight;
                    }

                    // The first card with stock that is unlocked sets targetPos to its row's top,
                    // measured from the list start. With a header of 380 and one 450 row the total
                    // is 830, so card 1 gives 830 - 380 - 450 = 0; an even card's row is not yet
                    // added, so card 2 gives 830 - 380 = 450.
                    if (StockNum > 0 && !isLockDict[confSells[i].sn] && targetPos == -1)
                    {
                        if (isLastOne || i % 2 == 1)
                        {
                            targetPos = itemTotalHeight - (BgTop.GetComponent<RectTransform>().sizeDelta.y + 80) - rowHeight;
                        }
                        else
                        {
                            targetPos = itemTotalHeight - (BgTop.GetComponent<RectTransform>().sizeDelta.y + 80);
                        }
                    }
                    
                }
                // (Count + 1) / 2 is the row count, so 5 cards make 3 rows and add 2 spacings,
                // plus the content's top and bottom padding.
                itemTotalHeight += ((confSells.Count+1)/2 - 1) * ContentLayoutGroup.spacing + ContentLayoutGroup.padding.top + ContentLayoutGroup.padding.bottom;

            }
            // Heights above 1600 show the scrollbar with a faint backing and cap the window at
            // 1600; smaller content sizes the window to fit and hides the scrollbar.
            ScrollBarArea.SetActive(itemTotalHeight > 1600);
            ScrollBarAreaBg.color = new Color32(255, 255, 255,(byte)(itemTotalHeight>1600 ? 25 : 0 ));
            rootTransform.sizeDelta = new Vector2(rootTransform.sizeDelta.x , Mathf.Min(itemTotalHeight, 1600));
        }

        /// <summary>
        /// Each subscription here is undone in RemoveListener.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            CloseBtn.onEnableClick.AddListener(OnCloseClick);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }
        
        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            CloseBtn.onEnableClick.RemoveListener(OnCloseClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }
        
        /// <summary>
        /// setPosFlag counts updates since the last SetGiftItems; targetPos is -1 when no card is
        /// buyable.
        /// </summary>
        private int setPosFlag = 0;
        private float targetPos = 0;

        /// <summary>
        /// The first three updates after a rebuild only count, the fourth applies the scroll and
        /// fade, and later ones skip it, which leaves frames for the layout groups to size the
        /// content first.
        /// </summary>
        private void OnUpdate()
        {
            if (setPosFlag < 3)
            {
                setPosFlag++;
            }
            else if(setPosFlag == 3)
            {
                ShabbyCoverUp();
                setPosFlag++;
            }
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            UpdateTimeTxt();
        }

        /// <summary>
        /// Scrolls the content to targetPos unless it is -1, then fades the list in over 0.2
        /// seconds with DOTween.
        /// </summary>
        private void ShabbyCoverUp()
        {
            if (targetPos != -1)
            {
                Rect_Item.anchoredPosition = new Vector2(Rect_Item.anchoredPosition.x, targetPos);
            }
            RectItemCanvasGroup.DOFade(1,0.2f);
        }
        
        /// <summary>
        /// Clears the previous model and loads the hero named by bgHumanId asynchronously; when the
        /// load yields an object it is placed under Rect_Model with the config's scale and
        /// position. Nothing loads if no hero config exists.
        /// </summary>
        private void SetModel(ConfSell confSell)
        {
            if (confSell != null)
            {
                UnityUtil.DestoryAllChild(Rect_Model);
                var confHero = ConfHero.Get(confSell.bgHumanId);
                if (confHero != null)
                {
                    AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model,
                        (LoadAssetItem assetItem) =>
                        {
                            if (assetItem != null && assetItem.Obj != null)
                            {
                                var model = GameObject.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                                model.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                                model.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                            }
                        });
                }
            }
        }

        /// <summary>
        /// dispearTime is in milliseconds and is scaled to seconds before the current timestamp is
        /// subtracted: 5,000,000 ms with a timestamp of 4,940 leaves 60 seconds. Only the first
        /// gift's time is used, and a negative result hides the window.
        /// </summary>
        private void UpdateTimeTxt()
        {
            if (m_DGiftInfoList.Count != 0)
            {
                var second = (int)(m_DGiftInfoList[0].dispearTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
                if (second >= 0)
                {
                    TimeText.text =  TimeHelper.ToTimeText4(second);
                
                }
                else
                {
                    HideWindow();
                }
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Reports the close for the first config, zeroes the list's alpha so the next open stays
        /// hidden until the fade, and hides the window through WindowManager.
        /// </summary>
        private void HideWindow()
        {
            if (ConfSellList.Count > 0)
            {
                DataCollectionManager.Instance.SpecialSellShowCollection(ConfSellList[0].sn,0,0,1,0);//关闭轮播
            }

            RectItemCanvasGroup.alpha = 0;
            WindowManager.HideWindow(HotWindowType.Window_RollingTileGift);
        }
    }
}
