/*
 * Fills one alliance gift card with two award grids, a stock line and one purchase button, and
 * sends a click on that button either to a purchase request or to the voucher window. SetMonoSkin
 * binds the wrapper to its skin and looks up the named children. It also stores itself in
 * bindData, so GetByComponent can return the same wrapper later. SetData must follow: it stores
 * the sell config and shop item that the click handlers read and wires the button that matches the
 * status. It then rebuilds the personal grid from local drop data and the alliance grid from the
 * mail config named by value1. Each grid can grow the card by 150 units per extra row, once per
 * instance.
 */
using UnityEngine;
using TMPro;
using msg;
using System.Linq;
using Utils;
using HotMsg;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using CSBuyNoRechargeGift = msg.CSBuyNoRechargeGift;
using DDropInfo = msg.DDropInfo;

namespace Hot_Project
{
    /// <summary>
    /// A plain wrapper, not a component: it holds references into a skinned prefab and is found
    /// again through the skin's bindData.
    /// </summary>
    public class AllianceRollingGiftAllianceItem
    {
        //AllianceRollingGiftAllianceItem
        private RectTransform Root; // realize
        /// <summary>
        /// Rect of the personal award section; ResizeContentForYou grows its height together with
        /// Root.
        /// </summary>
        private RectTransform GiftForYou; // realize
        /// <summary>
        /// Rect of the alliance award section; ResizeContentForAlliance grows its height together
        /// with Root.
        /// </summary>
        private RectTransform GiftForAlliance; // realize
        private TextMeshProUGUI TitleForYou; // realize
        private GameButton TipForYou; // realize
        private GridLayoutGroup ContentForYou; // realize
        private TextMeshProUGUI TitleForAlliance; // realize
        private GameButton TipForAlliance; // realize
        private GridLayoutGroup ContentForAlliance; // realize
        private GameButton FreeBtn; // realize
        private TextMeshProUGUI FreeText; // realize
        private GameButton PayBtn; // realize
        private TextMeshProUGUI PayText; // realize
        private GameButton VoucherPayBtn; // realize
        private TextMeshProUGUI VoucherPayText; // realize
        private Image VoucherPayIcon; // realize
        private TextMeshProUGUI StockTitle; // realize
        /// <summary>
        /// Template cloned once per award by CreateAwardItem; its rect size times a scale gives
        /// each grid's cell size.
        /// </summary>
        private GameObject AwardItem; // realize
        private GameObject Locked; // realize
        /// <summary>
        /// Sell config and shop item saved by SetData and read later by the click handlers; they
        /// stay null until SetData gets both arguments non-null.
        /// </summary>
        private ConfSell m_ConfSell;
        private ShopGemsItem m_ShopGemsItem;

        /// <summary>
        /// Each flag is set by the first resize of its grid, so the card grows only once per
        /// instance; a later SetData with more award rows adds no further height.
        /// </summary>
        private bool hasResizedForYou = false;
        private bool hasResizedForAlliance = false;

        public MonoSkin monoSkin;

        //-----------------------------------------------------
        public GameObject gameObject;
        //-----------------------------------------------------
        public Transform transform;

        /// <summary>
        /// Refreshes the whole card. A null config or shop item returns at once and leaves every
        /// widget as it was. Stock above zero shows the stock line and voucher icon and wires a
        /// handler. isLocked only disables the buttons and shows the lock overlay; the handler
        /// stays attached.
        /// </summary>
        public void SetData(ConfSell confSell, ShopGemsItem shopGemsItem, int status, int stockNum, bool isLocked)
        {
            if (confSell == null || shopGemsItem == null)
            {
                return;
            }
            m_ConfSell = confSell;
            m_ShopGemsItem = shopGemsItem;
            //XXX:stocktitle
            StockTitle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockNum);
            StockTitle.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
            //XXX:btn
            this.FreeText.text = stockNum > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            this.PayText.text = stockNum > 0 ? shopGemsItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
            this.VoucherPayText.text = stockNum > 0 ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

            // Listeners are cleared before any are added, so calling SetData again on a reused
            // card does not stack handlers and fire a purchase twice.
            this.FreeBtn.onEnableClick.RemoveAllListeners();
            this.PayBtn.onEnableClick.RemoveAllListeners();
            this.VoucherPayBtn.onEnableClick.RemoveAllListeners();
            this.TipForYou.onEnableClick.RemoveAllListeners();
            this.TipForAlliance.onEnableClick.RemoveAllListeners();
            // Only the button matching the status gets a handler. Free and recharge both go to
            // OnConfirmClick, voucher goes to OnClickVoucherPay, and a status matching none of
            // them wires nothing.
            if (stockNum > 0)
            {
                this.VoucherPayIcon.gameObject.SetActive(true);
                this.StockTitle.gameObject.SetActive(true);
                if (status == (int)ConfSell.SellStatus.STATUS_FREE)
                {
                    this.FreeBtn.onEnableClick.AddListener(this.OnConfirmClick);
                }
                else if (status == (int)ConfSell.SellStatus.STATUS_RECHARGE)
                {
                    this.PayBtn.onEnableClick.AddListener(this.OnConfirmClick);
                }
                else if (status == (int)ConfSell.SellStatus.STATUS_VOUCHERPAY)
                {
                    this.VoucherPayBtn.onEnableClick.AddListener(this.OnClickVoucherPay);
                }
            }
            else
            {
                this.VoucherPayIcon.gameObject.SetActive(false);
                this.StockTitle.gameObject.SetActive(false);
            }

            // All three buttons share one enabled state; for example, stock 3 with isLocked true
            // gives three disabled buttons.
            this.FreeBtn.SetButtonEnable(stockNum > 0 && !isLocked);
            this.PayBtn.SetButtonEnable(stockNum > 0 && !isLocked);
            this.VoucherPayBtn.SetButtonEnable(stockNum > 0 && !isLocked);

            // Only the button for the current status is visible; an unknown status hides all
            // three.
            this.FreeBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_FREE);
            this.PayBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_RECHARGE);
            this.VoucherPayBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_VOUCHERPAY);
            
            this.Locked.gameObject.SetActive(isLocked);

            //XXX:tip
            this.TipForYou.onEnableClick.AddListener(this.OnClickTipForYou);
            this.TipForAlliance.onEnableClick.AddListener(this.OnClickTipForAlliance);
            //XXX:ContentForYou
            DDropInfo dropInfo = HotGiftModel.GetGiftDropFromLocal(confSell.sn);
            SetAwardItems(ContentForYou.gameObject, confSell, dropInfo);

            //XXX:ContentForAlliance
            ConfMail confMail = ConfMail.Get(m_ConfSell.value1);
            SetAllianceAwardItems(ContentForAlliance.gameObject, confMail);
        }

        /// <summary>
        /// Free and recharge purchases share this path; the status only chose which button calls
        /// it.
        /// </summary>
        private void OnConfirmClick()
        {
            BuyCollection(m_ShopGemsItem, m_ConfSell);
        }

        private void OnClickVoucherPay()
        {
            if (m_ShopGemsItem != null)
            {
                // Passes the stored shop item to the voucher payment window; nothing happens if
                // SetData never stored one.
                WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param { ShopGemsItem = m_ShopGemsItem, NotEnoughTip = null, BackWindowType = 0 });
            }
        }

        /// <summary>
        /// sellType 1 takes the recharge-order path, and any other value sends a direct buy message
        /// for the no-recharge gift. Both paths record buy and show events for data collection.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)
                {
                    #region GMbuy
                    // In the Windows or macOS editor, a GM buy command carrying the item sn is
                    // sent as well, before the normal order request.
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        CSGmCmd msg = new CSGmCmd { operateType = (int)GMOperateType.ActionType_GMBUY };
                        msg.@params.Add(shopGemsItem.sn.ToString());
                        HotNet.Send(msg);
                    }
                    #endregion
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    //collectionmanager
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    // Here the show event uses the sell sn, and it is skipped when no config was
                    // passed.
                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn);
                    }
                }
                else
                {
                    // This path uses the shop item sn for both the buy event and the show event.
                    Functions.Net.Send(new CSBuyNoRechargeGift { sn = shopGemsItem.sn });
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopGemsItem.productId);
                    //collectionmanager
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(shopGemsItem.sn);
                }
            }
        }

        private void OnClickTipForYou()
        {
            // The tip opens 0.2 world units to the right of the tip button and 0.2 below it.
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("alliance_gift_tips_title_001"),
                LanguageManager.Instance.GetLanguageText("alliance_gift_tips_desc_004"),
                new Vector2(TipForYou.transform.position.x + 0.2f, TipForYou.transform.position.y - 0.2f), 1.0f);
        }

        private void OnClickTipForAlliance()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("alliance_gift_tips_title_004"),
                LanguageManager.Instance.GetLanguageText("alliance_gift_tips_desc_007"),
                new Vector2(TipForAlliance.transform.position.x + 0.2f, TipForAlliance.transform.position.y - 0.2f), 1.0f);
        }

        /// <summary>
        /// Hides the grid while old children are destroyed and new ones are added, then shows it
        /// again, empty if dropInfo is null. Layout is set on the ContentForYou field, not on the
        /// content argument.
        /// </summary>
        private void SetAwardItems(GameObject content, ConfSell confSell, DDropInfo dropInfo)
        {
            content.gameObject.SetActive(false);
            UnityUtil.ClearChildren(content.transform);
            if (dropInfo != null)
            {
                // onlySize scales both the grid cells and each award; onlyLine sets the grid's
                // constraint count and is the divisor for the row count below.
                var onlySize = confSell.onlySize;
                var onlyLine = confSell.onlyLine;
                float spacingX = -25f;
                float spacingY = -40f;
                ContentForYou.spacing = new Vector2(spacingX, spacingY);
                ContentForYou.spacing.Set(spacingX, spacingY);
                ContentForYou.cellSize = new Vector2(onlySize * AwardItem.GetComponent<RectTransform>().sizeDelta.x, onlySize * AwardItem.GetComponent<RectTransform>().sizeDelta.y);
                ContentForYou.constraintCount = onlyLine;

                int totalAwardCount = 0;
                Debug.LogWarningFormat("sn:" + confSell.sn);
                // The fixed resource fields come first, each only when above zero, then every
                // bonus entry in list order; totalAwardCount counts all of them.
                if (dropInfo.diamond > 0)
                {
                    totalAwardCount++;
                    CreateAwardItem(content, 1, 1, dropInfo.diamond, onlySize);
                }
                if (dropInfo.food > 0)
                {
                    totalAwardCount++;
                    CreateAwardItem(content, 1, 2, dropInfo.food, onlySize);
                }
                if (dropInfo.iron > 0)
                {
                    totalAwardCount++;
                    CreateAwardItem(content, 1, 3, dropInfo.iron, onlySize);
                }
                if (dropInfo.farmer > 0)
                {
                    totalAwardCount++;
                    CreateAwardItem(content, 1, 4, dropInfo.farmer, onlySize);
                }
                if (dropInfo.exp > 0)
                {
                    totalAwardCount++;
                    CreateAwardItem(content, 1, 101, dropInfo.exp, onlySize);
                }
                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    msg.DBonus bonus = dropInfo.bonus[i];
                    totalAwardCount++;
                    CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, onlySize);
                }
                // Counts extra rows beyond the first. 7 awards with onlyLine 3 give (7-1)/3 = 2,
                // so 300 more height; 0 awards give -1/3, which truncates to 0. onlyLine must be
                // above zero for this division.
                int lineCount = (totalAwardCount - 1) / onlyLine;//默认是一行，一个道具行高是150
                ResizeContentForYou(lineCount);
            }
            content.gameObject.SetActive(true);
        }

        /// <summary>
        /// Rebuilds the alliance grid from three parallel arrays in the mail config. A null config
        /// or an empty dropType leaves the grid empty but visible.
        /// </summary>
        private void SetAllianceAwardItems(GameObject content, ConfMail confMail)
        {
            content.gameObject.SetActive(false);
            UnityUtil.ClearChildren(content.transform);
            if (confMail != null && confMail.dropType.Length > 0)
            {
                //XXX:layout
                float itemScale = 0.8f;
                int constraintCount = 6;
                float spacingX = -25f;
                float spacingY = -40f;
                // Only index positions present in all three arrays are shown, so showCount is the
                // shortest of the three lengths.
                int showCount = Mathf.Min(confMail.dropType.Length, Mathf.Min(confMail.dropID.Length, confMail.dropNumber.Length));
                // Fewer than five awards get full-size cells, five columns and no horizontal
                // overlap; otherwise cells shrink to 0.8 with six columns. For example, 8 awards
                // give 0.8 scale and (8-1)/6 = 1 extra row.
                if (showCount < 5)
                {
                    itemScale = 1f;
                    constraintCount = 5;
                    spacingX = 0f;
                    spacingY = -40f;
                }
                ContentForAlliance.spacing = new Vector2(spacingX, spacingY);
                ContentForAlliance.spacing.Set(spacingX, spacingY);
                ContentForAlliance.cellSize = new Vector2(itemScale * AwardItem.GetComponent<RectTransform>().sizeDelta.x, itemScale * AwardItem.GetComponent<RectTransform>().sizeDelta.y);
                ContentForAlliance.constraintCount = constraintCount;              

                for (int i = 0; i < confMail.dropType.Length && i < confMail.dropID.Length && i < confMail.dropNumber.Length; i++)
                {
                    int type = confMail.dropType[i];
                    int itemId = confMail.dropID[i];
                    int itemNum = confMail.dropNumber[i];
                    CreateAwardItem(content, type, itemId, itemNum, itemScale);
                }
                int lineCount = (showCount - 1) / constraintCount;//默认是一行，一个道具行高是150
                ResizeContentForAlliance(lineCount);
            }
            content.gameObject.SetActive(true);
        }

        /// <summary>
        /// Adds 150 units of height per extra row to both Root and GiftForYou and keeps their
        /// width; a lineNum of 0 still sets the flag.
        /// </summary>
        private void ResizeContentForYou(int lineNum)
        {
            if (hasResizedForYou) return;
            hasResizedForYou = true;
            if (Root != null)
            {
                var sizeDeltaRoot = Root.sizeDelta;
                sizeDeltaRoot = Vector2.right * sizeDeltaRoot.x + Vector2.up * (sizeDeltaRoot.y + 150f * lineNum);
                Root.sizeDelta = sizeDeltaRoot;
            }
            if (GiftForYou != null)
            {
                var sizeDeltaRoot = GiftForYou.sizeDelta;
                sizeDeltaRoot = Vector2.right * sizeDeltaRoot.x + Vector2.up * (sizeDeltaRoot.y + 150f * lineNum);
                GiftForYou.sizeDelta = sizeDeltaRoot;
            }
        }

        /// <summary>
        /// Applies the same growth to Root and the alliance section. Both resizes add to Root, so a
        /// card whose two grids each need one extra row grows Root by 300.
        /// </summary>
        private void ResizeContentForAlliance(int lineNum)
        {
            if (hasResizedForAlliance) return;
            hasResizedForAlliance = true;
            if (Root != null)
            {
                var sizeDeltaRoot = Root.sizeDelta;
                sizeDeltaRoot = Vector2.right * sizeDeltaRoot.x + Vector2.up * (sizeDeltaRoot.y + 150f * lineNum);
                Root.sizeDelta = sizeDeltaRoot;
            }
            if (GiftForAlliance != null)
            {
                var sizeDeltaRoot = GiftForAlliance.sizeDelta;
                sizeDeltaRoot = Vector2.right * sizeDeltaRoot.x + Vector2.up * (sizeDeltaRoot.y + 150f * lineNum);
                GiftForAlliance.sizeDelta = sizeDeltaRoot;
            }
        }

        /// <summary>
        /// Clones the template under the grid and passes the award's type, id, count and scale to
        /// its AwardItemScript1.
        /// </summary>
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            var awardItem = UGUIHelper.AddChild(content, AwardItem);
            var awardItemScript = awardItem.GetComponent<AwardItemScript1>();
            awardItemScript.SetItemData(type, itemId, itemNum, scale, 10);
        }

        public AllianceRollingGiftAllianceItem()
        {

        }

        /// <summary>
        /// A GameObject without a MonoSkin leaves the wrapper unbound, with every widget reference
        /// null.
        /// </summary>
        public AllianceRollingGiftAllianceItem(GameObject go)
        {
            var bind = go.GetComponent<MonoSkin>();
            if (bind != null)
            {
                SetMonoSkin(bind);
            }
        }

        public AllianceRollingGiftAllianceItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Must run before SetData. It binds this wrapper to the skin and fills each widget field
        /// by child name; bindData is what lets GetByComponent return this same instance later.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;

            //-----------------------------------------------------
            this.gameObject = monoSkin.gameObject;
            //-----------------------------------------------------

            this.transform = monoSkin.transform;
            this.TitleForYou = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("TitleForYou");
            this.TipForYou = monoSkin.GetComponentInMonoSkin<GameButton>("TipForYou");
            this.ContentForYou = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("ContentForYou");
            this.TitleForAlliance = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("TitleForAlliance");
            this.TipForAlliance = monoSkin.GetComponentInMonoSkin<GameButton>("TipForAlliance");
            this.ContentForAlliance = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("ContentForAlliance");
            this.FreeBtn = monoSkin.GetComponentInMonoSkin<GameButton>("FreeBtn");
            this.FreeText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FreeText");
            this.PayBtn = monoSkin.GetComponentInMonoSkin<GameButton>("PayBtn");
            this.PayText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("PayText");
            this.VoucherPayBtn = monoSkin.GetComponentInMonoSkin<GameButton>("VoucherPayBtn");
            this.VoucherPayText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("VoucherPayText");
            this.VoucherPayIcon = monoSkin.GetComponentInMonoSkin<Image>("VoucherPayIcon");
            this.StockTitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("StockTitle");
            this.AwardItem = monoSkin.GetGameObject("AwardItem");
            this.Root = monoSkin.GetComponentInMonoSkin<RectTransform>("Root");
            this.GiftForYou = monoSkin.GetComponentInMonoSkin<RectTransform>("GiftForYou");
            this.GiftForAlliance = monoSkin.GetComponentInMonoSkin<RectTransform>("GiftForAlliance");
            this.Locked = monoSkin.GetGameObject("Locked");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        /// <summary>
        /// Counts as true only when the wrapper exists and its skin itself tests true.
        /// </summary>
        public static implicit operator bool(AllianceRollingGiftAllianceItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's skin, or binds a new one to that skin.
        /// </summary>
        public static AllianceRollingGiftAllianceItem GetByComponent(GameObject go)
        {
            var bind = go.GetComponent<MonoSkin>();
            if (bind != null && bind.bindData is AllianceRollingGiftAllianceItem)
            {
                return bind.bindData as AllianceRollingGiftAllianceItem;
            }

            return new AllianceRollingGiftAllianceItem(bind);
        }
    }
}
