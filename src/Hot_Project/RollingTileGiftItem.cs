/*
 * Builds one tile of a rolling gift panel from a sell config and its drop info. GetItem
 * instantiates and activates a copy of the template under a parent. Attach caches the child
 * widgets of a tile by fixed paths, and SetData then uses those references. SetData fills the
 * stock and price labels, sizes the reward grid and the tile, shows the button chosen by status,
 * and lays out the reward cells. A click leads either to a recharge order, to a direct
 * non-recharge purchase message, or to the voucher payment window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class RollingTileGiftItem
    {
        /// <summary>
        /// Template cloned once for each reward cell; its RectTransform sizeDelta is also the base
        /// size that SetData scales into the grid cell size.
        /// </summary>
        private GameObject RewardItemPrefab;
        private GameObject RewardItemRoot;
        public GameButton FreeButton;
        public GameButton PayButton;
        public GameButton VoucherPayButton;
        private GameObject Lock;
        private TextMeshProUGUI FreeBtnText;
        private TextMeshProUGUI PayBtnText;
        private TextMeshProUGUI VoucherPayBtnText;
        private TextMeshProUGUI StockText;
        /// <summary>
        /// Looked up by the config's sn in SetData and null-checked before any purchase or voucher
        /// window is attempted.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem;
        private ConfSell m_ConfSell;
        /// <summary>
        /// Passed as BackWindowType when the voucher payment window is opened.
        /// </summary>
        private int WindowId;
        private GridLayoutGroup gridLayoutGroup;
        public RectTransform itemTransform;
        private Image VoucherBtnIcon;
        
        private GameObject Arrows;
        private GameObject ArrowDown;
        private GameObject ArrowLeft;
        private GameObject ArrowRight;

        public static RollingTileGiftItem GetItem(Transform parent, GameObject demoItemPrefab)
        {
            RollingTileGiftItem rollingTileGiftItem = new RollingTileGiftItem();
            // 实例化UI 
            GameObject instance = GameObject.Instantiate(demoItemPrefab, parent);
            instance.SetActive(true);

            return rollingTileGiftItem;
        }

        /// <summary>
        /// Every lookup uses a fixed child path, so the paths must match the prefab hierarchy; a
        /// missing child makes Find return null and the chained gameObject or GetComponent access
        /// throw.
        /// </summary>
        public void Attach(RectTransform prefabTransform)
        {
            RewardItemPrefab = prefabTransform.Find("AwardItem").gameObject;
            RewardItemRoot = prefabTransform.Find("Content").gameObject;

            FreeButton = prefabTransform.Find("Buttons/FreeBtn").GetComponent<GameButton>();
            PayButton = prefabTransform.Find("Buttons/PayBtn").GetComponent<GameButton>();
            VoucherPayButton = prefabTransform.Find("Buttons/VoucherPayBtn").GetComponent<GameButton>();
            Lock = prefabTransform.Find("LockImgAbove").gameObject;

            FreeBtnText = prefabTransform.Find("Buttons/FreeBtn/Text").GetComponent<TextMeshProUGUI>();
            PayBtnText = prefabTransform.Find("Buttons/PayBtn/Text").GetComponent<TextMeshProUGUI>();
            VoucherPayBtnText = prefabTransform.Find("Buttons/VoucherPayBtn/Content/Text").GetComponent<TextMeshProUGUI>();
            StockText = prefabTransform.Find("StockTitle").GetComponent<TextMeshProUGUI>();
            gridLayoutGroup = prefabTransform.Find("Content").GetComponent<GridLayoutGroup>();
            itemTransform = prefabTransform;

            VoucherBtnIcon = prefabTransform.Find("Buttons/VoucherPayBtn/Content/VoucherIcon").GetComponent<Image>();
            
            Arrows = prefabTransform.Find("Arrows").gameObject;
            ArrowLeft = prefabTransform.Find("Arrows/Left").gameObject;
            ArrowRight = prefabTransform.Find("Arrows/Right").gameObject;
            ArrowDown = prefabTransform.Find("Arrows/Down").gameObject;
        }

        /// <summary>
        /// Does nothing when confSell is null. status picks the visible button (1 free, 2 pay, 3
        /// voucher), isLast swaps the arrows for the stock title, and Direction picks the arrow (0
        /// right, 1 left, 2 down).
        /// </summary>
        public void SetData(ConfSell confSell, int status, int StockNum, bool isLock, bool isLast, int Direction)
        {
            if (confSell != null) {
                m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(confSell.sn);
                m_ConfSell = confSell;
                StockText.text = LanguageManager.Instance.GetLanguageText(
                    "sell_panel_in_stock_txt_001", StockNum);
                StockText.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
                // With StockNum at zero or below, all three button labels show the sold-out text
                // instead of "free" or a price.
                FreeBtnText.text = StockNum > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                PayBtnText.text = StockNum > 0 ? m_ShopGemsItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                VoucherPayBtnText.text = StockNum > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                
                gridLayoutGroup.spacing = new Vector2(confSell.rewardSpacingX, confSell.rewardSpacingY);
                gridLayoutGroup.spacing.Set(confSell.rewardSpacingX, confSell.rewardSpacingY);
                // The cell size is the prefab size scaled by onlySize; for example, onlySize 0.8
                // on a 100x100 prefab gives 80x80 cells.
                gridLayoutGroup.cellSize = new Vector2(
                    confSell.onlySize * RewardItemPrefab.GetComponent<RectTransform>().sizeDelta.x,
                    confSell.onlySize * RewardItemPrefab.GetComponent<RectTransform>().sizeDelta.y);
                // onlyLine also serves as the divisor in the row count below, so it must be
                // nonzero.
                gridLayoutGroup.constraintCount = confSell.onlyLine;
                
                // Counts the same cells that SetAwardItems creates: one per bonus entry plus one
                // for each currency with a positive amount.
                var dropInfo = HotGiftModel.GetGiftDropFromLocal(confSell.sn);
                int itemCount = dropInfo.bonus.Count;
                if (dropInfo.diamond > 0)
                    itemCount += 1;
                if (dropInfo.food > 0)
                    itemCount += 1;
                if (dropInfo.iron > 0)
                    itemCount += 1;
                if (dropInfo.farmer > 0)
                    itemCount += 1;
                if (dropInfo.exp > 0)
                    itemCount += 1;
                // Ceiling division that gives the number of rows; for example, 7 items with
                // onlyLine 3 give 2 + 1 = 3 rows.
                int v =  itemCount / confSell.onlyLine + (itemCount % confSell.onlyLine == 0 ? 0 : 1);
                
                // Height is the rows times the cell height, plus the gaps between rows, plus a
                // fixed 250 for the rest of the tile; for example, 3 rows of 80 with spacing 10
                // give 240 + 20 + 250 = 510.
                itemTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, v * gridLayoutGroup.cellSize.y + (v - 1) * gridLayoutGroup.spacing.y + 250f);
                
                Lock.SetActive(isLock);
                // A click handler is attached only when stock remains, and only to the button that
                // matches status.
                if (StockNum > 0)
                {
                    if (status == 1)
                    {
                       FreeButton.onEnableClick.AddListener(OnConfirmClick);
                    }
                    else if (status == 2)
                    {
                        PayButton.onEnableClick.AddListener(OnConfirmClick);
                    }
                    else if (status == 3)
                    {
                        VoucherPayButton.onEnableClick.AddListener(OnClickVoucherPay);
                    }
                }
                else
                {
                    // When sold out, the voucher icon is hidden together with the stock title.
                    VoucherBtnIcon.gameObject.SetActive(false);
                    StockText.gameObject.SetActive(false);
                }
                // Each button is clickable only while stock remains and the tile is not locked;
                // locked tiles also show the Lock overlay.
                FreeButton.SetButtonEnable(StockNum > 0 && !isLock);
                PayButton.SetButtonEnable(StockNum > 0 && !isLock);
                VoucherPayButton.SetButtonEnable(StockNum > 0 && !isLock);
                FreeButton.gameObject.SetActive(status == 1);
                PayButton.gameObject.SetActive(status == 2);
                VoucherPayButton.gameObject.SetActive(status == 3);
                SetAwardItems(RewardItemRoot, confSell, dropInfo);
                // This line sets the stock title's visibility again from isLast, so it decides the
                // final state even after the sold-out branch hid the title.
                StockText.gameObject.SetActive(isLast);
                Arrows.SetActive(!isLast);

                if (!isLast)
                {
                    ArrowRight.SetActive(Direction == 0);
                    ArrowLeft.SetActive(Direction == 1);
                    ArrowDown.SetActive(Direction == 2);
                }
            }
        }

        /// <summary>
        /// The free and pay buttons both lead here, so the free path and the paid path differ only
        /// in how BuyCollection treats the item's sellType.
        /// </summary>
        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        /// <summary>
        /// Opens the voucher payment window for this item; does nothing when no shop item was found
        /// for the config.
        /// </summary>
        private void OnClickVoucherPay()
        {
            if(m_ShopGemsItem != null)
            {
                WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param()
                { 
                    ShopGemsItem = m_ShopGemsItem,
                    NotEnoughTip = null,
                    BackWindowType = WindowId,
                });
            }
        }

        /// <summary>
        /// sellType 1 goes through a recharge order plus analytics. Any other sellType sends a
        /// direct non-recharge gift purchase, logs a pay-entry event, and also logs the item's own
        /// sn as the show event.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)
                {
                    // Only inside the Unity editor, a GM command carrying the item sn is sent
                    // before the normal recharge order request.
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd req = new HotMsg.CSGmCmd();
                        req.operateType = 25;
                        req.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(req);
                    }
                    ShopNetManager.Instance.RequestRechargeOrder((int) shopGemsItem.sn);

                    DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    // The show event uses the config's sn here, and the call is skipped when no
                    // config was stored.
                    if (confSell != null)
                    {
                        DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    }
                }
                else
                {
                    Functions.Net.Send(new msg.CSBuyNoRechargeGift
                    {
                        sn = shopGemsItem.sn
                    });
                    DataCollectionManager.Instance.EnterPayDataCollection(
                        50101, shopGemsItem.productId, "");
                    DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    DataCollectionManager.Instance.SpecialSellShowCollection(shopGemsItem.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Clears the old cells, then adds the currencies in a fixed order followed by the bonus
        /// entries in list order; the content is activated even when dropInfo is null.
        /// </summary>
        private void SetAwardItems(GameObject content, ConfSell confSell, msg.DDropInfo dropInfo)
        {
            UnityUtil.ClearChildren(content.transform);

            if (dropInfo != null)
            {
                if (dropInfo.diamond > 0)
                    CreateAwardItem(content, 1, 1, dropInfo.diamond, confSell.onlySize);
                if (dropInfo.food > 0)
                    CreateAwardItem(content, 1, 2, dropInfo.food, confSell.onlySize);
                if (dropInfo.iron > 0)
                    CreateAwardItem(content, 1, 3, dropInfo.iron, confSell.onlySize);
                if (dropInfo.farmer > 0)
                    CreateAwardItem(content, 1, 4, dropInfo.farmer, confSell.onlySize);
                if (dropInfo.exp > 0)
                    CreateAwardItem(content, 1, 101, dropInfo.exp, confSell.onlySize);
                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    var awardItem = dropInfo.bonus[i];
                    CreateAwardItem(content, awardItem.type, awardItem.amountType, awardItem.amount, confSell.onlySize);
                }
            }
            content.SetActive(true);
        }

        /// <summary>
        /// Clones the reward template under content and fills it; type 3 entries use the longer
        /// SetItemData overload with extra arguments.
        /// </summary>
        private void CreateAwardItem(GameObject content , int type , int itemId , int itemNum , float scale)
        {
            AwardItemScript1 item = UGUIHelper.AddChild(content, RewardItemPrefab).GetComponent<AwardItemScript1>();
            if (type == 3)
            {
                item.SetItemData(type, itemId, itemNum, scale, 10, false);
            }
            else
            {
                item.SetItemData(type, itemId, itemNum, scale);
            }
            
        }

    }
}
