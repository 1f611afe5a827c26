/*
 * Shows a purchase popup that offers two gift packs of one subtype side by side: a regular tier in
 * the first slot and a senior tier in the second. OnData takes the caller's Param, and OpenData
 * loads the gift list and, for each of the two gifts, its sell config and store entry. OnOpen
 * wires the buttons and calls UpdateView, which fills titles and prices, picks the direct or
 * voucher buy button per slot and rebuilds both reward lists. UpdateView reads the fields OpenData
 * fills, so the data step has to have run first. Buying goes through BuyCollection or hands off to
 * the voucher window.
 */
using HotMsg;
using msg;
using Spine.Unity;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// Each slot has a parallel set of fields and methods, where "1" or no suffix is the regular
    /// slot and "2" or "_Senior" is the senior slot.
    /// </summary>
    public class Window_BattlePassTwoGift : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;
        private TextMeshProUGUI Text_Title1;
        private TextMeshProUGUI Text_Title2;
        private TextMeshProUGUI Text_Desc;
        private TextMeshProUGUI Text_Title3;
        private TextMeshProUGUI Text_Title_Reward;
        private TextMeshProUGUI Text_Title_Reward_Senior;
        private GameObject Rect_Reward;
        private GameObject Rect_Item;
        private GameObject Rect_Content;
        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;
        /// <summary>
        /// Sell config of the regular gift, which is the one with the lower sn; it stays unset
        /// unless OpenData finds exactly two gifts.
        /// </summary>
        private ConfSell m_ConfSell1;
        private DGiftInfo m_DGiftInfo;
        /// <summary>
        /// Gift list returned for the current subtype; only its sn values are read.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfoList;
        /// <summary>
        /// Store entry for m_ConfSell1; it supplies the price strings and is the object a purchase
        /// acts on, and it may be null even when the config is set.
        /// </summary>
        private ShopGemsItem m_ShopGemsItem1;

        private GameObject Rect_Reward_Senior;
        private GameObject Rect_Item_Senior;
        private GameObject Rect_Content_Senior;
        private GameButton GameButton_Confirm_Senior;
        private TextMeshProUGUI Text_Confirm_Senior;

        private GameButton GameButton_VoucherBuy;
        private TextMeshProUGUI Text_VoucherPrice;
        private UILayoutResize mUILayoutResize4Voucher;

        private GameButton GameButton_VoucherBuy_Senior;
        private TextMeshProUGUI Text_VoucherPrice_Senior;
        private UILayoutResize mUILayoutResize4Voucher_Senior;

        /// <summary>
        /// Sell config of the senior gift, which is the one with the higher sn.
        /// </summary>
        private ConfSell m_ConfSell2;
        private ShopGemsItem m_ShopGemsItem2;

        /// <summary>
        /// Only giftSubType is read in this class; it selects which gift list OpenData loads.
        /// </summary>
        private Param mParam;

        /// <summary>
        /// Boxed and passed in as the window's Data.
        /// </summary>
        public struct Param
        {
            public int giftSn;
            public int giftSubType;
        }

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();

            // With no Data, mParam keeps its previous value, which is all zeros on the first open.
            if (Data != null)
            {
                mParam = (Param)Data;
            }

            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();

            UpdateView();
        }

        /// <summary>
        /// AddListener runs on every open, so the listeners must be removed here; otherwise each
        /// reopen would add another copy of every click handler to the same buttons.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            Dispose();
        }

        /// <summary>
        /// Resolves widgets by hierarchy path, so these strings must match the prefab. The two
        /// reward titles share the child name "Text_Title" and are told apart only by their parent
        /// path.
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Help = FindChildComponent<GameButton>("GameButton_Help");

            Text_Title1 = FindChildComponent<TextMeshProUGUI>("Text_Title1");
            Text_Title2 = FindChildComponent<TextMeshProUGUI>("Text_Title2");
            Text_Desc = FindChildComponent<TextMeshProUGUI>("Text_Desc");
            Text_Title3 = FindChildComponent<TextMeshProUGUI>("Text_Title");
            Text_Title_Reward = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Text_Title");
            Text_Title_Reward_Senior = FindChildComponent<TextMeshProUGUI>("Rect_Reward_Senior/Text_Title");

            Rect_Reward = FindChild("Rect_Reward");
            Rect_Reward_Senior = FindChild("Rect_Reward_Senior");

            // Template row that is cloned once per reward; it stays hidden itself.
            Rect_Item = FindChild("Rect_Reward/Items/Scroll View/Item");
            Rect_Item_Senior = FindChild("Rect_Reward_Senior/Items/Scroll View/Item");

            Rect_Content = FindChild("Rect_Reward/Items/Scroll View/Viewport/Content");
            Rect_Content_Senior = FindChild("Rect_Reward_Senior/Items/Scroll View/Viewport/Content");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            GameButton_Confirm_Senior = FindChildComponent<GameButton>("GameButton_Confirm_Senior");

            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
            Text_Confirm_Senior = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm_Senior/Text");

            GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
            Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            // Layout wrapper around the voucher button; it is rebuilt after the voucher price text
            // changes.
            mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

            GameButton_VoucherBuy_Senior = FindChildComponent<GameButton>("VoucherPayItem_Senior/GameButton_VoucherBuy");
            Text_VoucherPrice_Senior = FindChildComponent<TextMeshProUGUI>("VoucherPayItem_Senior/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mUILayoutResize4Voucher_Senior = FindChildComponent<UILayoutResize>("VoucherPayItem_Senior");
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick1);
            GameButton_Confirm_Senior.onEnableClick.AddListener(OnConfirmClick2);
            GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Senior.onEnableClick.AddListener(OnClickVoucherPaySenior);
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick1);
            GameButton_Confirm_Senior.onEnableClick.RemoveListener(OnConfirmClick2);
            GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
            GameButton_VoucherBuy_Senior.onEnableClick.RemoveListener(OnClickVoucherPaySenior);
        }

        private void OpenData()
        {
            // Asks for the gift list of gift type 1503 with the window's subtype.
            m_DGiftInfoList = Singleton<GiftModel>.Instance.GetGiftInfoList(1503, mParam.giftSubType);

            // Only a list of exactly two gifts fills the slots, ordered by sn. For example, with
            // sns 2002 and 2001 the else branch puts 2001 in slot 1 and 2002 in slot 2. Any other
            // count leaves both configs unset, and the view then shows no prices and no rewards.
            if (m_DGiftInfoList != null && m_DGiftInfoList.Count == 2)
            {
                if (m_DGiftInfoList[0].sn < m_DGiftInfoList[1].sn)
                {
                    m_ConfSell1 = ConfSell.Get(m_DGiftInfoList[0].sn);
                    m_ConfSell2 = ConfSell.Get(m_DGiftInfoList[1].sn);
                }
                else
                {
                    m_ConfSell1 = ConfSell.Get(m_DGiftInfoList[1].sn);
                    m_ConfSell2 = ConfSell.Get(m_DGiftInfoList[0].sn);
                }

                // The store lookup can return null; every later use checks for that.
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell1.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_ConfSell2.sn);
            }

            UpdateData();
        }

        private void UpdateData()
        {

        }

        /// <summary>
        /// Texts come from localization keys on every open. The config and store data then add
        /// colours, prices, the choice of buy button and the reward rows.
        /// </summary>
        private void UpdateView()
        {
            Text_Title1.text = LanguageManager.Instance.GetLanguageText("ui_battlepass_buy_valorpass_title");
            Text_Title2.text = LanguageManager.Instance.GetLanguageText("ui_battlepass_buy_valorpass_desc");
            Text_Title3.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_01");
            Text_Desc.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_10");
            Text_Title_Reward.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_02");
            Text_Title_Reward_Senior.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_03");

            if (m_ConfSell1 != null)
            {
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right, so
                // nameColor1 colours the top edge and nameColor2 the bottom edge. nameColor3 is
                // used for the outline.
                Text_Title1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), 
                    CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), 
                    CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), 
                    CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                Text_Title1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor3);

                if (m_ShopGemsItem1 != null)
                {
                    // Without a store entry the confirm label keeps whatever text it already had.
                    Text_Confirm.text = m_ShopGemsItem1.uiPrice;
                }
            }

            if (m_ConfSell2 != null)
            {
                Text_Title1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell2.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell2.nameColor1),
                    CommonUtil.GetColorFromHtml(m_ConfSell2.nameColor2),
                    CommonUtil.GetColorFromHtml(m_ConfSell2.nameColor2));
                Text_Title1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell2.nameColor3);

                if (m_ShopGemsItem2 != null)
                {
                    // The senior confirm label gets the senior store price by the same rule.
                    Text_Confirm_Senior.text = m_ShopGemsItem2.uiPrice;
                }
            }

            UpdateVoucherView();
            SetAwardItems();
        }

        /// <summary>
        /// When the voucher switch is off, both slots show the plain confirm button. When it is on,
        /// each slot shows the voucher button only if it has a store entry and IsUseVoucherPay
        /// accepts its voucher price. In every other case that slot falls back to confirm. Exactly
        /// one of the two buttons is active per slot after this runs.
        /// </summary>
        private void UpdateVoucherView()
        {
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_VoucherBuy.gameObject.SetActive(false);
                GameButton_Confirm.gameObject.SetActive(true);

                GameButton_VoucherBuy_Senior.gameObject.SetActive(false);
                GameButton_Confirm_Senior.gameObject.SetActive(true);

                return;
            }

            if (m_ShopGemsItem1 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem1.voucherPrice))
                {
                    GameButton_Confirm.gameObject.SetActive(false);
                    GameButton_VoucherBuy.gameObject.SetActive(true);

                    Text_VoucherPrice.text = m_ShopGemsItem1.voucherPrice;
                    // Called after the price text changes so the container's layout takes the new
                    // text into account.
                    mUILayoutResize4Voucher.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm.gameObject.SetActive(true);
                    GameButton_VoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_Confirm.gameObject.SetActive(true);
                GameButton_VoucherBuy.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem2 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                {
                    GameButton_Confirm_Senior.gameObject.SetActive(false);
                    GameButton_VoucherBuy_Senior.gameObject.SetActive(true);

                    Text_VoucherPrice_Senior.text = m_ShopGemsItem2.voucherPrice;
                    mUILayoutResize4Voucher_Senior.ForceRebuildLayout();
                }
                else
                {
                    GameButton_Confirm_Senior.gameObject.SetActive(true);
                    GameButton_VoucherBuy_Senior.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_Confirm_Senior.gameObject.SetActive(true);
                GameButton_VoucherBuy_Senior.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds both reward lists from scratch. Templates and containers are hidden, and
        /// earlier clones are removed so that reopening does not duplicate rows. The fixed drop
        /// fields come first, as type 1 with item ids 1, 2, 3, 4 and 101, and zero amounts are
        /// skipped. The bonus entries follow in list order with their own type and id. For example,
        /// diamond 500, everything else 0 and one bonus entry give two rows.
        /// </summary>
        private void SetAwardItems()
        {
            Rect_Item.SetActive(false);
            Rect_Content.SetActive(false);

            Rect_Item_Senior.SetActive(false);
            Rect_Content_Senior.SetActive(false);

            UnityUtil.ClearChildren(Rect_Content.transform);
            UnityUtil.ClearChildren(Rect_Content_Senior.transform);

            if (m_ConfSell1 != null)
            {
                DDropInfo giftDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell1.sn);

                if (giftDropInfo != null)
                {
                    // The regular list draws its icons at 0.85 scale; the senior list uses 0.7.
                    float scale = 0.85f;

                    if (giftDropInfo.diamond > 0)
                    {
                        CreateAwardItem1(1, 1, giftDropInfo.diamond, scale);
                    }

                    if (giftDropInfo.food > 0)
                    {
                        CreateAwardItem1(1, 2, giftDropInfo.food, scale);
                    }

                    if (giftDropInfo.iron > 0)
                    {
                        CreateAwardItem1(1, 3, giftDropInfo.iron, scale);
                    }

                    if (giftDropInfo.farmer > 0)
                    {
                        CreateAwardItem1(1, 4, giftDropInfo.farmer, scale);
                    }

                    if (giftDropInfo.exp > 0)
                    {
                        CreateAwardItem1(1, 101, giftDropInfo.exp, scale);
                    }

                    for (int i = 0; i < giftDropInfo.bonus.Count; i++)
                    {
                        DBonus bonus = giftDropInfo.bonus[i];

                        CreateAwardItem1(bonus.type, bonus.amountType, bonus.amount, scale);
                    }

                    // The regular container is shown again only when drop info was found.
                    Rect_Content.SetActive(true);
                }
            }

            if (m_ConfSell2 != null)
            {
                DDropInfo giftDropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(m_ConfSell2.sn);

                if (giftDropInfo != null)
                {
                    float scale = 0.7f;

                    if (giftDropInfo.diamond > 0)
                    {
                        CreateAwardItem2(1, 1, giftDropInfo.diamond, scale);
                    }

                    if (giftDropInfo.food > 0)
                    {
                        CreateAwardItem2(1, 2, giftDropInfo.food, scale);
                    }

                    if (giftDropInfo.iron > 0)
                    {
                        CreateAwardItem2(1, 3, giftDropInfo.iron, scale);
                    }

                    if (giftDropInfo.farmer > 0)
                    {
                        CreateAwardItem2(1, 4, giftDropInfo.farmer, scale);
                    }

                    if (giftDropInfo.exp > 0)
                    {
                        CreateAwardItem2(1, 101, giftDropInfo.exp, scale);
                    }

                    for (int i = 0; i < giftDropInfo.bonus.Count; i++)
                    {
                        DBonus bonus = giftDropInfo.bonus[i];

                        CreateAwardItem2(bonus.type, bonus.amountType, bonus.amount, scale);
                    }
                }

                Rect_Content_Senior.SetActive(true);
            }
        }

        /// <summary>
        /// Clones the regular template under the regular content container and passes the values
        /// on, with a fixed last argument of 1.
        /// </summary>
        private void CreateAwardItem1(int type, int itemId, int itemNum, float scale)
        {
            UGUIHelper.AddChild(Rect_Content, Rect_Item).GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1);
        }

        /// <summary>
        /// Same as CreateAwardItem1, but for the senior template and container.
        /// </summary>
        private void CreateAwardItem2(int type, int itemId, int itemNum, float scale)
        {
            UGUIHelper.AddChild(Rect_Content_Senior, Rect_Item_Senior).GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale, 1);
        }

        /// <summary>
        /// Before hiding, logs a show-collection event for each gift that was loaded. The 1 sits in
        /// a different argument position than the one BuyCollection logs.
        /// </summary>
        private void HideWindow()
        {
            if (m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            }

            if (m_ConfSell2 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell2.sn, 0, 0, 1, 0, 0);
            }

            WindowManager.HideWindow(HotWindowType.Window_BattlePassTwoGift);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnHelpClick()
        {
            string title = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_08");
            string desc = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_09");

            // Anchors the tip half a unit below the help button's world position, with 0.5 as the
            // last argument.
            TipManager.Instance.ShowCommonTip(
                title, 
                desc, 
                new Vector2(GameButton_Help.transform.position.x, 
                GameButton_Help.transform.position.y - 0.5f), 0.5f);
        }

        private void OnConfirmClick1()
        {
            BuyCollection(m_ShopGemsItem1, m_ConfSell1);
        }

        private void OnConfirmClick2()
        {
            BuyCollection(m_ShopGemsItem2, m_ConfSell2);
        }

        /// <summary>
        /// Acts only when the store entry exists and its sellType is 1; any other sellType or a
        /// null entry does nothing. On a purchase it requests a recharge order for the item's sn,
        /// then logs the buy. If a config is given, it also logs a show event with the 1 in the
        /// fourth position.
        /// </summary>
        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                if (shopGemsItem.sellType == 1)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HotMsg.CSGmCmd cmd = new CSGmCmd();

                        cmd.operateType = 25;
                        cmd.@params.Add(shopGemsItem.sn.ToString());

                        HotNet.Send(cmd);
                    }

                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);

                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    }
                }
            }
        }

        private void OnClickVoucherPay()
        {
            ClickVoucherPay(m_ShopGemsItem1);
        }

        private void OnClickVoucherPaySenior()
        {
            ClickVoucherPay(m_ShopGemsItem2);
        }

        /// <summary>
        /// Opens the voucher payment window for the given store item, with no not-enough tip and
        /// this window's Id as the window to return to. A null item does nothing.
        /// </summary>
        private void ClickVoucherPay(ShopGemsItem ShopGemsItem)
        {
            if (ShopGemsItem != null)
            {
                Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param();
                param.ShopGemsItem = ShopGemsItem;
                param.NotEnoughTip = null;
                param.BackWindowType = Id;
                WindowManager.ShowWindow(WindowID.WindowID_VocherPay_Win, param);
            }
        }
    }
}
