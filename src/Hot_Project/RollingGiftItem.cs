/*
 * Builds and fills one gift card in a rolling gift list. Attach looks up the card's child widgets
 * by fixed path under a given RectTransform, and SetData, which must run after it, writes the
 * stock text, button labels and states, lock visuals and reward grid from one ConfSell. Reward
 * entries come from the local drop info for the sell's sn: SetData counts them to size the card,
 * and SetAwardItems then creates one child per entry in the same order. The free and pay buttons
 * go through OnConfirmClick to BuyCollection, which starts a purchase and reports the click, while
 * the voucher button opens a separate payment window.
 */
using System;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hot_Project
{
public class RollingGiftItem
{
    private GameObject RewardItemPrefab;
    private GameObject RewardItemRoot;
    public GameButton FreeButton;
    public GameButton PayButton;
    public GameButton VoucherPayButton;
    private GameObject UnLock;
    private GameObject Lock;
    private GameObject ChainItem;
    private GameObject ChainRoot;
    private TextMeshProUGUI FreeBtnText;
    private TextMeshProUGUI PayBtnText;
    private TextMeshProUGUI VoucherPayBtnText;
    private TextMeshProUGUI StockText;

    private ShopGemsItem m_ShopGemsItem;
    private ConfSell m_ConfSell;
    private int WindowId;

    /// <summary>
    /// Clones the template under parent, shows it and returns its sibling position through index;
    /// the returned object gets its widget fields only when Attach is called.
    /// </summary>
    public static RollingGiftItem GetItem(Transform parent, GameObject demoItemPrefab, ref int index)
    {
        var newItem = new RollingGiftItem();
        var obj = Object.Instantiate(demoItemPrefab, parent);
        obj.SetActive(true);
        index = obj.transform.GetSiblingIndex();
        return newItem;
    }

    private GridLayoutGroup gridLayoutGroup;
    public RectTransform itemTransform;
    private Image VoucherBtnIcon;

    /// <summary>
    /// Each lookup is a fixed child path, so the template must contain all of them; Transform.Find
    /// returns null for a missing path and the following gameObject or GetComponent call then
    /// fails. itemTransform keeps the card root so SetData can resize it.
    /// </summary>
    public void Attach(RectTransform prefabTransform)
    {
        RewardItemPrefab = prefabTransform.Find("AwardItem").gameObject;
        RewardItemRoot = prefabTransform.Find("Content").gameObject;
        FreeButton = prefabTransform.Find("Buttons/FreeBtn").GetComponent<GameButton>();
        PayButton = prefabTransform.Find("Buttons/PayBtn").GetComponent<GameButton>();
        VoucherPayButton = prefabTransform.Find("Buttons/VoucherPayBtn").GetComponent<GameButton>();
        UnLock = prefabTransform.Find("Bg/Unlock").gameObject;
        Lock = prefabTransform.Find("LockImgAbove").gameObject;
        ChainItem = prefabTransform.Find("LockImgAbove/ChainItem").gameObject;
        ChainRoot = prefabTransform.Find("LockImgAbove/LockChain/Content").gameObject;
        FreeBtnText = prefabTransform.Find("Buttons/FreeBtn/Text").GetComponent<TextMeshProUGUI>();
        PayBtnText = prefabTransform.Find("Buttons/PayBtn/Text").GetComponent<TextMeshProUGUI>();
        VoucherPayBtnText = prefabTransform.Find("Buttons/VoucherPayBtn/Content/Text").GetComponent<TextMeshProUGUI>();
        StockText = prefabTransform.Find("StockTitle").GetComponent<TextMeshProUGUI>();
        gridLayoutGroup = prefabTransform.Find("Content").GetComponent<GridLayoutGroup>();
        itemTransform = prefabTransform;
        VoucherBtnIcon = prefabTransform.Find("Buttons/VoucherPayBtn/Content/VoucherIcon").GetComponent<Image>();
    }

    /// <summary>
    /// status picks which button is shown and wired: 1 free, 2 pay, 3 voucher, and any other value
    /// hides all three. A StockNum of zero or below shows sold-out labels, disables the buttons and
    /// hides the stock title and voucher icon. A null confSell leaves the card untouched.
    /// </summary>
    public void SetData(ConfSell confSell, int status,int StockNum,bool isLock)
    {
        if (confSell == null)
        {
            return;
        }

        // The shop item and config are kept for the click handlers; the price labels below also
        // read the shop item.
        m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(confSell.sn);
        m_ConfSell = confSell;
        StockText.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", StockNum);
        StockText.color = CommonUtil.GetColorFromHtml(confSell.stockColor);
        FreeBtnText.text = StockNum > 0 ? LanguageManager.Instance.GetLanguageText("custom_gift_free") : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
        PayBtnText.text =StockNum > 0 ? m_ShopGemsItem.uiPrice :LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
        VoucherPayBtnText.text = StockNum > 0 ? m_ShopGemsItem.voucherPrice :LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");

        gridLayoutGroup.spacing = (new Vector2(confSell.rewardSpacingX,confSell.rewardSpacingY));
        gridLayoutGroup.spacing.Set(confSell.rewardSpacingX,confSell.rewardSpacingY);
        // Cells take the reward template's own size scaled by onlySize, so a 100 by 120 template
        // with onlySize 0.8 gives 80 by 96 cells.
        gridLayoutGroup.cellSize = new Vector2(confSell.onlySize * RewardItemPrefab.GetComponent<RectTransform>().sizeDelta.x, confSell.onlySize * RewardItemPrefab.GetComponent<RectTransform>().sizeDelta.y);
        gridLayoutGroup.constraintCount =  confSell.onlyLine;

        // The count mirrors SetAwardItems: one entry per bonus plus one for each of diamond, food,
        // iron, farmer and exp that is above zero.
        var giftDropInfo =HotGiftModel.GetGiftDropFromLocal(confSell.sn);
        var count = giftDropInfo.bonus.Count;
        if (giftDropInfo.diamond > 0)
        {
             count++;
        }
        if (giftDropInfo.food > 0)
        {
            count++;
        }
        if (giftDropInfo.iron > 0)
        {
            count++;
        }

        if (giftDropInfo.farmer > 0)
        {
            count++;
        }

        if (giftDropInfo.exp > 0)
        {
            count++;
        }
        // Rows are counted at five rewards each, rounding up: 7 rewards give 7/5 = 1 plus 1 for
        // the remainder, so 2 rows. With cell height 96 and spacing 10 the card height is 2*96 +
        // 1*10 + 150 = 352. With no rewards the height is 150 minus one spacing.
        var rowCount = count / 5 + (count % 5 == 0 ? 0 : 1);
        itemTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rowCount * gridLayoutGroup.cellSize.y + (rowCount - 1) * gridLayoutGroup.spacing.y +150);

        UnLock.SetActive(!isLock);
        Lock.SetActive(isLock);
        ChainRoot.SetActive(isLock);

        // One chain link per row plus one is added under ChainRoot, so 2 rows give 3 links.
        for(int i = 0;i<rowCount+1;i++)
        {
            var item = UGUIHelper.AddChild(ChainRoot,ChainItem,true);
            item.SetActive(true);
        }

        // Only the button matching status gets a click listener, and only while stock remains.
        if (StockNum > 0)
        {
            // 添加按钮点击事件
            if (status == 1)
            {
                FreeButton.onEnableClick.AddListener(OnConfirmClick);
            }
            else if (status == 2)
            {
                PayButton.onEnableClick.AddListener(OnConfirmClick);
            }
            else if ((status == 3))
            {
                VoucherPayButton.onEnableClick.AddListener(OnClickVoucherPay);
            }
        }
        else
        {
            VoucherBtnIcon.gameObject.SetActive(false);
            StockText.gameObject.SetActive(false);
        }

        // Enable state and visibility are set separately, so a locked card still shows its status
        // button but disabled.
        FreeButton.SetButtonEnable(StockNum > 0 && !isLock);
        PayButton.SetButtonEnable(StockNum > 0 && !isLock);
        VoucherPayButton.SetButtonEnable(StockNum > 0 && !isLock);
        FreeButton.gameObject.SetActive(status == 1);
        PayButton.gameObject.SetActive(status == 2);
        VoucherPayButton.gameObject.SetActive(status == 3);
        SetAwardItems(RewardItemRoot, confSell, giftDropInfo);
    }

    /// <summary>
    /// Shared by the free and pay buttons; BuyCollection tells them apart by the shop item's
    /// sellType.
    /// </summary>
    private void OnConfirmClick()
    {
        BuyCollection(m_ShopGemsItem, m_ConfSell);
    }

    /// <summary>
    /// Opens the voucher payment window with the stored shop item and WindowId as the window to go
    /// back to; does nothing if SetData found no shop item.
    /// </summary>
    private void OnClickVoucherPay()
    {
        if (m_ShopGemsItem != null)
        {
            WindowManager.ShowWindow(2313, new Window_VoucherPayScript.Param()
            {
                ShopGemsItem = m_ShopGemsItem,
                NotEnoughTip =  default,
                BackWindowType = WindowId
            });
        }
    }

    /// <summary>
    /// sellType 1 requests a recharge order for the sn, and in the Unity editor on macOS or Windows
    /// sends a GM command carrying the sn first. Any other sellType sends CSBuyNoRechargeGift with
    /// the sn instead. Both paths report the click; a null shop item does nothing.
    /// </summary>
    private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
    {
        if (shopGemsItem != null)
        {
            if (shopGemsItem.sellType == 1)
            {
                if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor
                    || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
                {
                    var gmCmd = new HotMsg.CSGmCmd();
                    gmCmd.operateType = 25;
                    gmCmd.@params.Add(shopGemsItem.sn.ToString());
                    HotNet.Send(gmCmd, false);
                }
                ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
                //点击数据上报
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                if (confSell != null)
                {
                    DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);//轮播
                }
            }
            else
            {
                var param = new msg.CSBuyNoRechargeGift();
                param.sn = shopGemsItem.sn;
                Functions.Net.Send(param, true);
                //直购携带数据点
                DataCollectionManager.Instance.EnterPayDataCollection((int)PayDataBuryingType.Shop,
                    shopGemsItem.productId, string.Empty);
                //点击数据上报
                DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                DataCollectionManager.Instance.SpecialSellShowCollection(shopGemsItem.sn, 0, 0, 0, 1);//轮播
            }
        }
    }

    /// <summary>
    /// Clears earlier rewards first so refilling does not stack entries. Drops are added with type
    /// 1 and item ids 1, 2, 3, 4 and 101 in that order, then each bonus with its own type and
    /// amountType, so the child count matches what SetData sized for. confSell must be non-null
    /// because its sn and onlySize are read.
    /// </summary>
    private void SetAwardItems(GameObject content,ConfSell confSell,DDropInfo dropInfo)
    {
        UnityUtil.ClearChildren(content.transform);
        if (dropInfo != null)
        {
            Debug.LogWarningFormat("sn:"+ confSell.sn);
            if (dropInfo.diamond > 0)
            {
                CreateAwardItem(content,1,1 ,dropInfo.diamond, confSell.onlySize);
            }

            if (dropInfo.food > 0)
            {
                CreateAwardItem(content,1,2 ,dropInfo.food, confSell.onlySize);
            }

            if (dropInfo.iron > 0)
            {
                CreateAwardItem(content,1,3 ,dropInfo.iron, confSell.onlySize);
            }

            if (dropInfo.farmer > 0)
            {
                CreateAwardItem(content,1,4,dropInfo.farmer, confSell.onlySize);
            }
            if (dropInfo.exp > 0)
            {
                CreateAwardItem(content,1,101,dropInfo.exp, confSell.onlySize);
            }
            
            for (var i = 0; i < dropInfo.bonus.Count; i++)
            {
                var dBonus = dropInfo.bonus[i];
                Debug.LogWarning("Type:" + dBonus.type);
                Debug.LogWarning("AmountType:" + dBonus.amountType);
                CreateAwardItem(content,dBonus.type, dBonus.amountType, dBonus.amount, confSell.onlySize);
            }
        }

        content.SetActive(true);
    }

    /// <summary>
    /// Adds a copy of the reward template under content and passes the type, id, amount and grid
    /// scale to its AwardItemScript1.
    /// </summary>
    private void CreateAwardItem(GameObject content,int type, int itemId, int itemNum, float scale)
    {
        var gridLayoutRoot = UGUIHelper.AddChild(content, RewardItemPrefab, true);
        var awardItem = gridLayoutRoot.GetComponent<AwardItemScript1>();
        if (type == (int)ItemType.ItemTypeHero)
        {
            awardItem.SetItemData(type, itemId, itemNum, scale, 10);
        }
        else
        {
            awardItem.SetItemData(type, itemId, itemNum, scale, 10);
        }
    }
}
}
