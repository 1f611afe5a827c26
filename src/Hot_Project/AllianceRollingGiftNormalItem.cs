/*
 * Fills one gift card with a single award grid, a stock line and one purchase button, and sends a
 * click on that button either to a purchase request or to the voucher window. SetMonoSkin binds
 * the wrapper to its skin and looks up the named children, so GetByComponent can return the same
 * wrapper later. SetData must follow, storing the sell config and shop item that the click
 * handlers read. It lays out the grid from the config, then SetAwardItems rebuilds the grid from
 * local drop data. Root grows by 150 units per extra row, once per instance.
 */
using UnityEngine;
using TMPro;
using msg;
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
     /// A plain wrapper around a skinned prefab, found again through the skin's bindData.
     /// </summary>
     public class AllianceRollingGiftNormalItem
     {
         //AllianceRollingGiftNormalItem
         private RectTransform Root; // realize
         private GridLayoutGroup Content; // realize
         private TextMeshProUGUI StockTitle; // realize
         private GameButton FreeBtn; // realize
         private TextMeshProUGUI FreeText; // realize
         private GameButton PayBtn; // realize
         private TextMeshProUGUI PayText; // realize
         private GameButton VoucherPayBtn; // realize
         private TextMeshProUGUI VoucherPayText; // realize
         private Image VoucherPayIcon; // realize
         /// <summary>
         /// Template cloned once per award; its rect size sets the grid cell size.
         /// </summary>
         private GameObject AwardItem; // realize
         private GameObject Locked; // realize
         /// <summary>
         /// Saved by SetData for the click handlers; both stay null until SetData gets non-null
         /// arguments.
         /// </summary>
         private ConfSell m_ConfSell;
         private ShopGemsItem m_ShopGemsItem;

         /// <summary>
         /// Set by the first resize, so Root grows only once per instance; a later SetData with
         /// more award rows adds no further height.
         /// </summary>
         private bool hasResized = false;


         public MonoSkin monoSkin;

         //-----------------------------------------------------
         public GameObject gameObject;
         //-----------------------------------------------------
         public Transform transform;

         /// <summary>
         /// Refreshes the card. A null config or shop item returns at once and leaves every widget
         /// as it was. isLocked only disables the buttons and shows the lock overlay; the handler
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
             //XXX:content
             Content.spacing = new Vector2(confSell.rewardSpacingX, confSell.rewardSpacingY);
             Content.spacing.Set(confSell.rewardSpacingX, confSell.rewardSpacingY);
             Content.cellSize = new Vector2(confSell.onlySize * AwardItem.GetComponent<RectTransform>().sizeDelta.x, confSell.onlySize * AwardItem.GetComponent<RectTransform>().sizeDelta.y);
             Content.constraintCount = confSell.onlyLine;
             //XXX:stocktitle
             this.StockTitle.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", stockNum);
             StockTitle.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
             //XXX:btn
             this.FreeText.text = stockNum > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
             this.PayText.text = stockNum > 0 ? shopGemsItem.uiPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
             this.VoucherPayText.text = stockNum > 0 ? shopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
             // Listeners are cleared first, so a reused card does not stack handlers and fire a
             // purchase twice.
             this.FreeBtn.onEnableClick.RemoveAllListeners();
             this.PayBtn.onEnableClick.RemoveAllListeners();
             this.VoucherPayBtn.onEnableClick.RemoveAllListeners();
             // Only the button matching the status gets a handler. Free and recharge both buy
             // through OnConfirmClick, voucher opens the voucher window, and an unknown status
             // wires nothing.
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
             // All three buttons share one enabled state: stock above zero and not locked.
             this.FreeBtn.SetButtonEnable(stockNum > 0 && !isLocked);
             this.PayBtn.SetButtonEnable(stockNum > 0 && !isLocked);
             this.VoucherPayBtn.SetButtonEnable(stockNum > 0 && !isLocked);

             // Only the button for the current status is visible; an unknown status hides all
             // three.
             this.FreeBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_FREE);
             this.PayBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_RECHARGE);
             this.VoucherPayBtn.gameObject.SetActive(status == (int)ConfSell.SellStatus.STATUS_VOUCHERPAY);

             this.Locked.gameObject.SetActive(isLocked);

             //XXX:Content
             DDropInfo dropInfo = HotGiftModel.GetGiftDropFromLocal(confSell.sn);
             SetAwardItems(Content.gameObject, confSell, dropInfo);
         }

         private void OnConfirmClick()
         {
             BuyCollection(m_ShopGemsItem, m_ConfSell);
         }        

         private void OnClickVoucherPay()
         {
             if (m_ShopGemsItem != null)
             {
                 WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param { ShopGemsItem = m_ShopGemsItem, NotEnoughTip = null, BackWindowType = 0 });
             }
         }

         /// <summary>
         /// sellType 1 requests a recharge order, and any other value sends a direct buy message.
         /// Both paths record buy and show events for data collection.
         /// </summary>
         private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
         {
             if (shopGemsItem != null)
             {
                 if (shopGemsItem.sellType == 1)
                 {
                     #region GMbuy
                     // In the Windows or macOS editor, a GM buy command carrying the item sn is
                     // sent before the normal order request.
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

         /// <summary>
         /// Hides the grid while old children are destroyed and new ones are added, then shows it
         /// again, empty if dropInfo is null.
         /// </summary>
         private void SetAwardItems(GameObject content, ConfSell confSell, DDropInfo dropInfo)
         {
             content.gameObject.SetActive(false);
             UnityUtil.ClearChildren(content.transform);
             if (dropInfo != null)
             {
                 //XXX:layout
                 float itemScale = 0.8f;
                 int constraintCount = 6;
                 float spacingX = -25f;
                 float spacingY = -40f;
                 Content.spacing = new Vector2(spacingX, spacingY);
                 Content.spacing.Set(spacingX, spacingY);
                 Content.cellSize.Set(itemScale * AwardItem.GetComponent<RectTransform>().sizeDelta.x, itemScale * AwardItem.GetComponent<RectTransform>().sizeDelta.y);
                 Content.constraintCount = constraintCount;

                 int totalAwardCount = 0;
                 Debug.LogWarningFormat("sn:" + confSell.sn);
                 // The fixed resource fields come first, each only when above zero, then every
                 // bonus entry in list order; totalAwardCount counts all of them.
                 if (dropInfo.diamond > 0)
                 {
                     totalAwardCount++;
                     // Each award takes confSell.onlySize as its scale, separate from the fixed
                     // grid settings above.
                     CreateAwardItem(content, 1, 1, dropInfo.diamond, confSell.onlySize);
                 }
                 if (dropInfo.food > 0)
                 {
                     totalAwardCount++;
                     CreateAwardItem(content, 1, 2, dropInfo.food, confSell.onlySize);
                 }
                 if (dropInfo.iron > 0)
                 {
                     totalAwardCount++;
                     CreateAwardItem(content, 1, 3, dropInfo.iron, confSell.onlySize);
                 }
                 if (dropInfo.farmer > 0)
                 {
                     totalAwardCount++;
                     CreateAwardItem(content, 1, 4, dropInfo.farmer, confSell.onlySize);
                 }
                 if (dropInfo.exp > 0)
                 {
                     totalAwardCount++;
                     CreateAwardItem(content, 1, 101, dropInfo.exp, confSell.onlySize);
                 }
                 for (int i = 0; i < dropInfo.bonus.Count; i++)
                 {
                     msg.DBonus bonus = dropInfo.bonus[i];
                     totalAwardCount++;
                     CreateAwardItem(content, bonus.type, bonus.amountType, bonus.amount, confSell.onlySize);
                 }
                 // Counts extra rows at six per row. 13 awards give 12/6 = 2, so Root grows by
                 // 300; 6 awards give 0 extra rows, and 0 awards give -1/6, which truncates to 0.
                 int lineCount = (totalAwardCount - 1) / constraintCount;//默认是一行，一个道具行高是150
                 ResizeContent(lineCount);
             }
             content.gameObject.SetActive(true);
         }

         private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
         {
             var awardItem = UGUIHelper.AddChild(content, AwardItem);
             var awardItemScript = awardItem.GetComponent<AwardItemScript1>();
             awardItemScript.SetItemData(type, itemId, itemNum, scale, 10);
         }

         /// <summary>
         /// Adds 150 units of height per extra row to Root only and keeps its width; a lineNum of 0
         /// still sets the flag.
         /// </summary>
         private void ResizeContent(int lineNum)
         {
             if (hasResized) return;
             hasResized = true;
             if (Root != null)
             {
                 var sizeDeltaRoot = Root.sizeDelta;
                 sizeDeltaRoot = Vector2.right * sizeDeltaRoot.x + Vector2.up * (sizeDeltaRoot.y + 150f * lineNum);
                 Root.sizeDelta = sizeDeltaRoot;
             }
         }

         public AllianceRollingGiftNormalItem()
         {

         }

         /// <summary>
         /// A GameObject without a MonoSkin leaves the wrapper unbound, with every widget reference
         /// null.
         /// </summary>
         public AllianceRollingGiftNormalItem(GameObject go)
         {
             var bind = go.GetComponent<MonoSkin>();
             if (bind != null)
             {
                 SetMonoSkin(bind);
             }
         }

         public AllianceRollingGiftNormalItem(MonoSkin monoSkin)
         {
             SetMonoSkin(monoSkin);
         }

         /// <summary>
         /// Must run before SetData. It binds this wrapper to the skin, so GetByComponent can
         /// return it later, and fills each widget field by child name.
         /// </summary>
         public void SetMonoSkin(MonoSkin monoSkin)
         {
             monoSkin.bindData = this;
             this.monoSkin = monoSkin;

             //-----------------------------------------------------
             this.gameObject = monoSkin.gameObject;
             //-----------------------------------------------------

             this.transform = monoSkin.transform;
             this.Content = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("Content");
             this.StockTitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("StockTitle");
             this.FreeBtn = monoSkin.GetComponentInMonoSkin<GameButton>("FreeBtn");
             this.FreeText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("FreeText");
             this.PayBtn = monoSkin.GetComponentInMonoSkin<GameButton>("PayBtn");
             this.VoucherPayBtn = monoSkin.GetComponentInMonoSkin<GameButton>("VoucherPayBtn");
             this.PayText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("PayText");
             this.VoucherPayText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("VoucherPayText");
             this.VoucherPayIcon = monoSkin.GetComponentInMonoSkin<Image>("VoucherPayIcon");
             this.AwardItem = monoSkin.GetGameObject("AwardItem");
             this.Root = monoSkin.GetComponentInMonoSkin<RectTransform>("Root");
             this.Locked = monoSkin.GetGameObject("Locked");
             AfterSetMonoSkin();
         }

         public void AfterSetMonoSkin()
         {
         }

         /// <summary>
         /// Counts as true only when the wrapper exists and its skin itself tests true.
         /// </summary>
         public static implicit operator bool(AllianceRollingGiftNormalItem value)
         {
             return value != null && value.monoSkin;
         }

         /// <summary>
         /// Returns the wrapper already bound to the object's skin, or binds a new one to that
         /// skin.
         /// </summary>
         public static AllianceRollingGiftNormalItem GetByComponent(GameObject go)
         {
             var bind = go.GetComponent<MonoSkin>();
             if (bind != null && bind.bindData is AllianceRollingGiftNormalItem)
             {
                 return bind.bindData as AllianceRollingGiftNormalItem;
             }

             return new AllianceRollingGiftNormalItem(bind);
         }
     }
 }
