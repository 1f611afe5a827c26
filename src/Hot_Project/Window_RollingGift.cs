/*
 * Shows a time-limited gift-pack window for gift group 3001, narrowed by the two subtypes passed
 * in Param. OnData asks HotGiftModel for server gift records and the config ids to show. It then
 * builds, by sell sn, a lookup of server records, an index-aligned pair of config rows and shop
 * items, and a lock flag for each pack. OnOpen subscribes to the frame timer and the gift-update
 * notification, then UpdateView styles the window from the first config row and SetGiftItems
 * builds one row per pack. Each row gets a purchase style, the purchases left and a lock state,
 * and the view scrolls to the first buyable pack. The timer refreshes the countdown and closes the
 * window once it expires.
 */
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_RollingGift : UIWindow
    {
        /// <summary>
        /// Maps a pack sn to whether it is locked. A pack starts locked when its limit type is
        /// LTBindId, and SetGiftItems may unlock or relock it.
        /// </summary>
        private Dictionary<int, bool> isLockDict = new Dictionary<int, bool>();
        private Dictionary<int, DGiftInfo> DGiftInfoDict = new Dictionary<int, DGiftInfo>();
        private List<DGiftInfo> m_DGiftInfoList = new List<DGiftInfo>();
        /// <summary>
        /// ConfSellList and ShopGemList are filled together in UpdateData, so index i of one
        /// matches index i of the other; SetGiftItems relies on this.
        /// </summary>
        private List<ConfSell> ConfSellList = new List<ConfSell>();
        private List<ShopGemsItem> ShopGemList = new List<ShopGemsItem>();
        private List<int> m_ShowGiftInfos = new List<int>();

        private RectTransform rootTransform;
        private TextMeshProUGUI TitleTextAbove;
        private TextMeshProUGUI TitleTextBelow;
        private TextMeshProUGUI TitleTip;
        private TextMeshProUGUI TimeText;
        private RectTransform Rect_Model; //模型
        private RectTransform Rect_Item; //滚动条
        private GameObject GiftItemPrefab; //礼包预制
        private GameButton CloseBtn;
        private GameObject ScrollBarArea;
        private Image ScrollBarAreaBg;
        private VerticalLayoutGroup ContentLayoutGroup;
        private Image scrollbarHandleImg;
        private Image BgTop;
        private Image BgAround;

        public struct Param
        {
            public int giftSn;
            public int giftSubType;
            public int giftSubType2;
        }

        private Param mParam;

        protected override void OnInit()
        {
            base.OnInit();
            // The window uses a ScaleBackEffect as its open and close effect.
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
                mParam = (Param) Data;
            }
            UpdateData();
        }

        /// <summary>
        /// On a gift update notification, the data is reloaded before the view is redrawn, because
        /// UpdateView reads the lists UpdateData fills.
        /// </summary>
        void OnUpdateGift()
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
            Dispose(null);
        }

        private void InitComponent()
        {
            ContentLayoutGroup = FindChildComponent<VerticalLayoutGroup>(
                "Root/Gift/ScrollView/ViewPort/Content");
            BgTop = FindChildComponent<Image>("Root/BgTop");
            BgAround = FindChildComponent<Image>("Root");
            rootTransform = FindChildComponent<RectTransform>("Root");
            TitleTextAbove = FindChildComponent<TextMeshProUGUI>("Root/Title/TitleAbove");
            TitleTextBelow = FindChildComponent<TextMeshProUGUI>("Root/Title/TextBelow");
            TitleTip = FindChildComponent<TextMeshProUGUI>("Root/TitleTip");
            TimeText = FindChildComponent<TextMeshProUGUI>("Root/Time/Item/Text");
            Rect_Model = FindChildComponent<RectTransform>("Root/Model");
            Rect_Item = FindChildComponent<RectTransform>("Root/Gift/ScrollView/ViewPort/Content");
            GiftItemPrefab = FindChild("Root/Item");
            ScrollBarArea = FindChild("Root/Gift/ScrollView/Scrollbar/SlidingArea");
            CloseBtn = FindChildComponent<GameButton>("Root/CloseBtn");
            scrollbarHandleImg = FindChildComponent<Image>("Root/Gift/ScrollView/Scrollbar/SlidingArea/Handle");
            ScrollBarAreaBg = FindChildComponent<Image>("Root/Gift/ScrollView/Scrollbar");
        }

        void UpdateData()
        {
            m_DGiftInfoList =
                HotGiftModel.GetGiftInfoList(3001, mParam.giftSubType,
                    mParam.giftSubType2);
            m_ShowGiftInfos = HotGiftModel.GetShowGiftListBysubtype(3001, mParam.giftSubType, mParam.giftSubType2);

            // When the server returns no gift records, nothing is cleared, so the lookups and
            // lists from the previous call stay in use.
            if (m_DGiftInfoList.Count != 0)
            {
                DGiftInfoDict.Clear();
                isLockDict.Clear();
                ShopGemList.Clear();
                ConfSellList.Clear();
                for (int i = 0; i < m_DGiftInfoList.Count; i++)
                {
                    // Dictionary.Add throws on a repeated key, so each sn must appear once in the
                    // server list.
                    DGiftInfoDict.Add(m_DGiftInfoList[i].sn, m_DGiftInfoList[i]);
                }


                for (int j = 0; j < m_ShowGiftInfos.Count; j++)
                {
                    // Keeps only the config rows whose subtype pair matches the window's Param
                    // exactly.
                    if (mParam.giftSubType == ConfSell.Get(m_ShowGiftInfos[j]).subtype &&
                        mParam.giftSubType2 == ConfSell.Get(m_ShowGiftInfos[j]).subtype2)
                    {
                        ConfSell getinfo = ConfSell.Get(m_ShowGiftInfos[j]);
                        if (getinfo != null)
                        {
                            ConfSellList.Add(getinfo);
                            ShopGemsItem tempShopGemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(getinfo.sn);
                            ShopGemList.Add(tempShopGemsItem);
                            // The initial lock comes from the limit type alone: LTBindId packs
                            // start locked and all others start unlocked.
                            isLockDict.Add(getinfo.sn, getinfo.limitType == (int) LimitTypeEnum.LTBindId);
                        }
                    }
                }
            }
        }


        private void UpdateView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                HideWindow();
                return;
            }
            // With no matching config rows, titles, backgrounds, model and rows are left as they
            // were, and only the countdown is refreshed.
            if (ConfSellList.Count != 0)
            {
                TitleTextAbove.text = LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);
                TitleTextBelow.text = LanguageManager.Instance.GetLanguageText(ConfSellList[0].name);

                // Both titles show the same text; the upper one gets a vertical gradient from
                // nameColor1 at the top to nameColor2 at the bottom, and the lower one is a flat
                // nameColor4. Both use nameColor5 as the outline.
                TitleTextAbove.colorGradient = new VertexGradient(
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor1),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor1),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor2),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor2));
                TitleTextAbove.outlineColor = CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                TitleTextBelow.colorGradient = new VertexGradient(
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4),
                    CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor4));
                TitleTextBelow.outlineColor = CommonUtil.GetColorFromHtml(ConfSellList[0].nameColor5);
                TitleTip.text = LanguageManager.Instance.GetLanguageText(ConfSellList[0].value1);


                BgAround.sprite = ReplaceAssetManager.LoadSprite(IconType.TableByNameS2, ConfSellList[0].bgImageFrame);
                BgTop.sprite = ReplaceAssetManager.LoadSprite(IconType.TableByNameS2, ConfSellList[0].bgImage);
                Color color;
                // value2 is parsed as an HTML color string; if it does not parse, the handle keeps
                // its current color.
                if (ColorUtility.TryParseHtmlString(ConfSellList[0].value2, out color))
                {
                    scrollbarHandleImg.color = color;
                }


                SetModel(ConfSellList[0]);
                SetGiftItems(ConfSellList);
            }
            UpdateTimeTxt();
        }

        /// <summary>
        /// Rebuilds all rows and, as a running total, the height the root panel needs, starting
        /// from the top banner height plus 80.
        /// </summary>
        private void SetGiftItems(List<ConfSell> confSells)
        {
            UnityUtil.ClearChildren(Rect_Item);
            float totalHeight = BgTop.GetComponent<RectTransform>().sizeDelta.y + 80;
            float resetHeight = -1;
            if (ConfSellList.Count != 0)
            {
                for (int i = 0; i < confSells.Count; i++)
                {
                    int findIndex = 0;
                    // GetItem writes the new row's child index into findIndex, which is used to
                    // fetch that row's RectTransform.
                    RollingGiftItem item =
                        RollingGiftItem.GetItem(Rect_Item, GiftItemPrefab, ref findIndex);
                    RectTransform itemRect =
                        Rect_Item.GetComponent<RectTransform>().GetChild(findIndex).GetComponent<RectTransform>();
                    int style = 0;

                    // Purchases left are the config limit minus the server's bought count; for
                    // example, a limit of 3 with 1 bought leaves 2. Without a server record, the
                    // full limit is used.
                    int limitnum = confSells[i].limitNum;
                    if (DGiftInfoDict.ContainsKey(ConfSellList[i].sn))
                    {
                        limitnum = confSells[i].limitNum - DGiftInfoDict[ConfSellList[i].sn].buyedAmount;
                    }

                    // A bind-id pack is unlocked when the prerequisite sn stored in value3 has a
                    // server record and that prerequisite is not itself locked. The prerequisite's
                    // remaining purchases must also be zero: for example, a limit of 1 with 1
                    // bought gives 0 and unlocks this pack.
                    if (ConfSellList[i].limitType == (int) LimitTypeEnum.LTBindId)
                    {
                        if (DGiftInfoDict.ContainsKey(int.Parse(ConfSellList[i].value3)))
                        {
                            if (!isLockDict.ContainsKey(int.Parse(ConfSellList[i].value3)) || !isLockDict[int.Parse(ConfSellList[i].value3)])
                            {
                                if (ConfSell.Get(int.Parse(ConfSellList[i].value3)).limitNum -
                                    DGiftInfoDict[int.Parse(ConfSellList[i].value3)].buyedAmount == 0)
                                {
                                    isLockDict[ConfSellList[i].sn] = false;
                                }
                            }
                        }
                    }
                    item.Attach(itemRect);
                    ShopGemsItem shopGemsItem = ShopGemList[i];
                    // Style mapping, shared by both limit types: a Normal sale paid by voucher
                    // gives 3, a Normal sale otherwise gives 2, and ClaimFreeGift gives 1. Any
                    // other sell type or limit type keeps 0.
                    if (ConfSellList[i].limitType == (int) LimitTypeEnum.LTCommonLimit)
                    {
                        if (shopGemsItem.sellType == (int) SellType.Normal)
                        {
                            if (PlayerModel.Instance.IsUseVoucherPay(
                                shopGemsItem.voucherPrice))
                            {
                                style = 3;
                            }
                            else
                            {
                                style = 2;
                            }
                        }
                        else if (shopGemsItem.sellType == (int) SellType.ClaimFreeGift)
                        {
                            style = 1;
                        }
                    }
                    else if (ConfSellList[i].limitType == (int) LimitTypeEnum.LTBindId)
                    {
                        if (shopGemsItem.sellType == (int) SellType.Normal)
                        {
                            if (PlayerModel.Instance.IsUseVoucherPay(
                                shopGemsItem.voucherPrice))
                            {
                                style = 3;
                            }
                            else
                            {
                                style = 2;
                            }
                        }
                        else if (shopGemsItem.sellType == (int) SellType.ClaimFreeGift)
                        {
                            style = 1;
                        }

                        // Locks spread down the chain: if the prerequisite is still locked, this
                        // pack stays locked too. A prerequisite that is not shown counts as
                        // unlocked.
                        if (isLockDict.ContainsKey(int.Parse(ConfSellList[i].value3)) && isLockDict[int.Parse(ConfSellList[i].value3)])
                        {
                            // Lock flags are written while rows are visited, so a lock carried
                            // over from a prerequisite only takes effect when that prerequisite
                            // comes earlier in ConfSellList.
                            isLockDict[confSells[i].sn] = true;
                        }
                    }

                    item.SetData(confSells[i], style, limitnum, isLockDict[confSells[i].sn]);
                    totalHeight += item.itemTransform.sizeDelta.y;
                    // Records, once, the combined height of the rows above the first pack that is
                    // unlocked and still has purchases. For example, with a 300 banner, 80 extra
                    // and 200-high rows, a third-row match gives 980 - 380 - 200 = 400.
                    if (limitnum > 0 && !isLockDict[confSells[i].sn] && resetHeight == -1)
                    {
                        resetHeight = totalHeight -
                                      (BgTop.GetComponent<RectTransform>().sizeDelta.y + 80) -
                                      item.itemTransform.sizeDelta.y;
                    }
                }

                // When every pack is locked or sold out, the content position is left unchanged.
                if (resetHeight != -1)
                {
                    Rect_Item.anchoredPosition = new Vector2(Rect_Item.anchoredPosition.x, resetHeight);
                }

                // Adds the layout gaps and padding; for example, 5 rows with spacing 10 add 40
                // plus the top and bottom padding.
                totalHeight += (confSells.Count - 1) * ContentLayoutGroup.spacing + ContentLayoutGroup.padding.top +
                               ContentLayoutGroup.padding.bottom;
            }

            // Above 1486, the scrollbar is shown, its background is drawn at alpha 25 and the
            // panel height is capped at 1486; otherwise the panel fits the content.
            ScrollBarArea.SetActive(totalHeight > 1486);
            ScrollBarAreaBg.color = new Color32(255, 255, 255, (byte) (totalHeight > 1486 ? 25 : 0));
            rootTransform.sizeDelta = new Vector2(rootTransform.sizeDelta.x, Mathf.Min(totalHeight, 1486));
        }

        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            CloseBtn.onEnableClick.AddListener(OnCloseClick);
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE",
                OnUpdateGift);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            CloseBtn.onEnableClick.RemoveListener(OnCloseClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE",
                OnUpdateGift);
        }

        private void OnUpdate()
        {
            // The countdown is refreshed only every 30th frame rather than every frame.
            if (Time.frameCount % 30 != 0)
                return;
            UpdateTimeTxt();
        }

        private void SetModel(ConfSell confSell)
        {
            if (confSell == null) return;
            // Old models are destroyed before the asynchronous load, and the loaded model is
            // placed using the config's scale and position. A null or empty asset leaves the area
            // empty.
            UnityUtil.DestoryAllChild(Rect_Model);
            var hero = ConfHero.Get(confSell.bgHumanId);
            if (hero != null)
            {
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(hero.model,
                    (assetItem) =>
                    {
                        if (assetItem != null && assetItem.Obj != null)
                        {
                            GameObject heroModel = GameObject.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                            heroModel.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1f);
                            heroModel.transform.localPosition =
                                new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0f);
                        }
                    });
            }
        }

        private void UpdateTimeTxt()
        {
            if (m_DGiftInfoList.Count != 0)
            {
                // The disappear time is converted from milliseconds to seconds before the current
                // timestamp is subtracted. For example, 5,000,000 ms against a timestamp of 4,940
                // leaves 60 seconds. Only the first record's time is used.
                int time = (int) (m_DGiftInfoList[0].dispearTime * 0.001 -
                                  Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (time >= 0)
                {
                    TimeText.text = TimeHelper.ToTimeText4(time);
                }
                else
                {
                    // A negative remaining time closes the window.
                    HideWindow();
                }
            }
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Reports a collection event for the first pack's sn, when one exists, before hiding the
        /// window; every close path here goes through this method.
        /// </summary>
        private void HideWindow()
        {
            if (ConfSellList.Count != 0)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(ConfSellList[0].sn,
                    0, 0, 1);
            }
            WindowManager.HideWindow(HotWindowType.Window_RollingGift);
        }
    }
}
