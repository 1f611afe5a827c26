/*
 * Shows a time-limited gift window with up to three offers from GiftModel's OneYearGift list. Each
 * offer pulls its ConfSell config and its ShopGemsItem by the gift's sn. UpdateData fills the
 * three slot fields, and UpdateView, SetAwardItems, SetItemButtons and UpdateVoucherView read them
 * to draw the frame, titles, reward lists, stock and price buttons. While the window is open, a
 * RunTimer hook refreshes the countdown every tenth frame and hides the window once the first
 * gift's time has passed, and a gift-update notification rereads the data and redraws. The buy
 * buttons lead to a recharge order, a free-gift claim or a voucher payment window.
 */
using msg;
using HotMsg;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
    /// <summary>
    /// Listener wiring is paired: AddListener runs in OnOpen and RemoveListener in OnClose, so any
    /// new subscription belongs in both to avoid stacked handlers when the window reopens.
    /// </summary>
    public class Window_OneYearGiftScript : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Frame;
        private Image Image_BgIcon;
        private TextMeshProUGUI Text_Time;

        private RectTransform Rect_Model;
        private TextMeshProUGUI Text_Name1;
        private TextMeshProUGUI Text_Name2;
        /// <summary>
        /// Template award cell: CreateAwardItem clones it into a slot's content, and SetAwardItems
        /// hides the original.
        /// </summary>
        private GameObject Rect_Item;
        /// <summary>
        /// Slots One, Two and Three map to gift list indices 0, 1 and 2.
        /// </summary>
        private GameObject Rect_OneContent;
        private TextMeshProUGUI Text_OneStock;
        private GameButton GameButton_OneButton;
        private TextMeshProUGUI Text_OneButton;
        private GameObject Rect_TwoContent;
        private TextMeshProUGUI Text_TwoStock;
        private GameButton GameButton_TwoButton;
        private TextMeshProUGUI Text_TwoButton;
        private GameObject Rect_ThreeContent;
        private TextMeshProUGUI Text_ThreeStock;
        private GameButton GameButton_ThreeButton;
        private TextMeshProUGUI Text_ThreeButton;

        /// <summary>
        /// Full OneYearGift list; only its first three entries are used and any further ones are
        /// ignored.
        /// </summary>
        private List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
        /// <summary>
        /// Each slot has a gift record, its sell config and its shop entry, all looked up by the
        /// gift's sn; an m_DGiftInfo field is null when the list is too short for its slot.
        /// </summary>
        private DGiftInfo m_DGiftInfo1;
        private ConfSell m_ConfSell1;
        private ShopGemsItem m_ShopGemsItem1;
        private DGiftInfo m_DGiftInfo2;
        private ConfSell m_ConfSell2;
        private ShopGemsItem m_ShopGemsItem2;
        private DGiftInfo m_DGiftInfo3;
        private ConfSell m_ConfSell3;
        private ShopGemsItem m_ShopGemsItem3;
        private TextMeshProUGUI Text_Desc;

        //Voucher充值
        private GameButton GameButton_TwoVoucherBuy;
        private TextMeshProUGUI Text_TwoVoucherPrice;
        /// <summary>
        /// Layout group that holds the slot-two voucher price; it is rebuilt right after the price
        /// text changes so its size matches.
        /// </summary>
        private RectTransform mTwoLayoutGroupTf4Voucher;
        private GameButton GameButton_ThreeVoucherBuy;
        private TextMeshProUGUI Text_ThreeVoucherPrice;
        private RectTransform mThreeLayoutGroupTf4Voucher;

        /// <summary>
        /// Background effect objects under Rect_Effect_Parent, keyed by child name; Init fills it
        /// with every entry switched off.
        /// </summary>
        private Dictionary<string, GameObject> _dicEffectInfo = new Dictionary<string, GameObject>();

        private GameObject Rect_Effect_Parent;

        /// <summary>
        /// Remaining purchases per slot (limitNum minus buyedAmount), computed in SetItemButtons
        /// and reused by UpdateVoucherView to enable the voucher buttons.
        /// </summary>
        private int m_Instock1;
        private int m_Instock2;
        private int m_Instock3;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            // Init caches every child reference that the later steps read, so it has to run before
            // any data or view method.
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            // OpenData only reloads the slot fields; drawing waits for UpdateView in OnOpen.
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            // UpdateView draws from the slot fields that UpdateData filled.
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            // The message queue check gets this window's Id after the listeners are removed and
            // before Dispose.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            Dispose();
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            // Image3 and Image2 receive the frame and background sprites from the first slot's
            // config.
            Image_Frame = FindChildComponent<Image>("Image3");
            Image_BgIcon = FindChildComponent<Image>("Image2");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
            Text_Name1 = FindChildComponent<TextMeshProUGUI>("Title/TitleDiText");
            Text_Name2 = FindChildComponent<TextMeshProUGUI>("Title/TitleUpText");
            Rect_Item = FindChild("Items/Item");
            Rect_OneContent = FindChild("Items/Item1/Scroll View/Viewport/Content");
            Text_OneStock = FindChildComponent<TextMeshProUGUI>("Items/Item1/StockText");
            GameButton_OneButton = FindChildComponent<GameButton>("Items/Item1/GameButton");
            Text_OneButton = FindChildComponent<TextMeshProUGUI>("Items/Item1/GameButton/Text");
            Rect_TwoContent = FindChild("Items/Item2/Scroll View/Viewport/Content");
            Text_TwoStock = FindChildComponent<TextMeshProUGUI>("Items/Item2/StockText");
            GameButton_TwoButton = FindChildComponent<GameButton>("Items/Item2/GameButton");
            Text_TwoButton = FindChildComponent<TextMeshProUGUI>("Items/Item2/GameButton/Text");
            Rect_ThreeContent = FindChild("Items/Item3/Scroll View/Viewport/Content");
            Text_ThreeStock = FindChildComponent<TextMeshProUGUI>("Items/Item3/StockText");
            GameButton_ThreeButton = FindChildComponent<GameButton>("Items/Item3/GameButton");
            Text_ThreeButton = FindChildComponent<TextMeshProUGUI>("Items/Item3/GameButton/Text");

            //voucher
            GameButton_TwoVoucherBuy = FindChildComponent<GameButton>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy");
            Text_TwoVoucherPrice = FindChildComponent<TextMeshProUGUI>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mTwoLayoutGroupTf4Voucher = FindChildComponent<RectTransform>("Items/Item2/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup");
            GameButton_ThreeVoucherBuy = FindChildComponent<GameButton>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy");
            Text_ThreeVoucherPrice = FindChildComponent<TextMeshProUGUI>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
            mThreeLayoutGroupTf4Voucher = FindChildComponent<RectTransform>("Items/Item3/VoucherPayItem/GameButton_VoucherBuy/LayoutGroup");

            Text_Desc = FindChildComponent<TextMeshProUGUI>("desc");
            Rect_Effect_Parent = FindChild("Rect_Effect_Parent");
            // Every child is hidden and stored by name; if two children share a name, the later
            // one replaces the earlier entry, and ShowEffect can only reach the stored one.
            for (int i = 0; i < Rect_Effect_Parent.transform.childCount; i++)
            {
                Rect_Effect_Parent.transform.GetChild(i).gameObject.SetActive(false);
                _dicEffectInfo[Rect_Effect_Parent.transform.GetChild(i).name] = Rect_Effect_Parent.transform.GetChild(i).gameObject;
            }
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            // OnUpdate is called through RunTimer while the window is open and throttles itself to
            // every tenth frame.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.AddListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.AddListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.AddListener(OnThreeButtonClick);
            GameButton_TwoVoucherBuy.onEnableClick.AddListener(OnTwoVoucherButtonClick);
            GameButton_ThreeVoucherBuy.onEnableClick.AddListener(OnThreeVoucherButtonClick);
            // The notification name must match the sender's string exactly; OnUpdateGift then
            // reloads the data and redraws the view.
            NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void RemoveListener()
        {
            // Must mirror AddListener one for one; a missing removal would leave a handler bound
            // to a closed window and double it on the next open.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OneButton.onEnableClick.RemoveListener(OnOneButtonClick);
            GameButton_TwoButton.onEnableClick.RemoveListener(OnTwoButtonClick);
            GameButton_ThreeButton.onEnableClick.RemoveListener(OnThreeButtonClick);
            GameButton_TwoVoucherBuy.onEnableClick.RemoveListener(OnTwoVoucherButtonClick);
            GameButton_ThreeVoucherBuy.onEnableClick.RemoveListener(OnThreeVoucherButtonClick);
            NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
        }

        private void OpenData()
        {
            UpdateData();

        }

        private void UpdateData()
        {
            // The list is fetched again on each call, so a refresh after a gift notification sees
            // new buyedAmount values.
            m_DGiftInfos = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.OneYearGift);
            // Slot one also drives the background effect, the header art and the countdown;
            // without a first gift, SetEndTime closes the window.
            m_DGiftInfo1 = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0] : null;
            if (m_DGiftInfo1 != null)
            {
                m_ConfSell1 = ConfSell.Get(m_DGiftInfo1.sn);
                // Only slot one's bgEffect is switched on.
                ShowEffect(m_ConfSell1.bgEffect);
                m_ShopGemsItem1 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo1.sn);
            }
            m_DGiftInfo2 = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1] : null;
            if (m_DGiftInfo2 != null)
            {
                m_ConfSell2 = ConfSell.Get(m_DGiftInfo2.sn);
                m_ShopGemsItem2 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo2.sn);
            }
            m_DGiftInfo3 = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2] : null;
            if (m_DGiftInfo3 != null)
            {
                m_ConfSell3 = ConfSell.Get(m_DGiftInfo3.sn);
                m_ShopGemsItem3 = Singleton<ShopModel>.Instance.GetShopGemsItem(m_DGiftInfo3.sn);
            }
            else
            {
                m_ConfSell3 = null;
                m_ShopGemsItem3 = null;
                m_Instock3 = 0;
            }
        }

        private void ShowEffect(string effectName)
        {
            // Null, empty or unknown names are ignored, so a config with no matching effect shows
            // nothing.
            if(!string.IsNullOrEmpty(effectName) && _dicEffectInfo.ContainsKey(effectName))
            {
                _dicEffectInfo[effectName].SetActive(true);
            }
        }

        private void UpdateView()
        {
            // Header art, titles and description all come from the first slot's config; without it
            // they keep whatever they currently show.
            if (m_ConfSell1 != null)
            {
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.icon, m_ConfSell1.bgImageFrame);
                Image_BgIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.icon, m_ConfSell1.bgImage);
                Text_Name1.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // All four corners use nameColor4, which gives Text_Name1 a flat fill.
                Text_Name1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4),
                CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor4));
                Text_Name1.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                // fontSharedMaterial is shared by every text that uses the same material, so this
                // underlay colour reaches those texts too.
                Text_Name1.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                Text_Name2.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.name);
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right, so
                // nameColor1 fills the top and nameColor2 the bottom, giving a vertical gradient.
                Text_Name2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor1),
                CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2), CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor2));
                Text_Name2.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5);
                Text_Name2.fontSharedMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, CommonUtil.GetColorFromHtml(m_ConfSell1.nameColor5));

                Text_Desc.text = LanguageManager.Instance.GetLanguageText(m_ConfSell1.desc);
                Text_Desc.color = CommonUtil.GetColorFromHtml(m_ConfSell1.descColor);
            }

            // SetItemButtons computes the stock values that UpdateVoucherView then reads, and the
            // countdown runs last.
            SetAwardItems();
            SetItemButtons();
            SetEndTime();
        }

        private void OnUpdate()
        {
            // Only frames whose count is a multiple of 10 pass, for example frames 10, 20 and 30,
            // which is about six updates a second at 60 fps.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetEndTime();
        }

        private void SetModel(ConfSell confSell)
        {
            UnityUtil.DestoryAllChild(Rect_Model);
            ConfHero confHero = ConfHero.Get(confSell.bgHumanId);
            if (confHero != null)
            {
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(confHero.model, (LoadAssetItem assetItem) =>
                {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        GameObject gameObject = Object.Instantiate(assetItem.Obj, Rect_Model, false) as GameObject;
                        gameObject.transform.localScale = new Vector3(confSell.bgHumanScaleX, confSell.bgHumanScaleY, 1);
                        gameObject.transform.localPosition = new Vector3(confSell.bgHumanPosX, confSell.bgHumanPosY, 0);
                    }
                });
            }
        }

        private void SetAwardItems()
        {
            // The template stays hidden, and each content area stays hidden until its refill
            // finishes.
            Rect_Item.SetActive(false);
            Rect_OneContent.SetActive(false);
            Rect_TwoContent.SetActive(false);
            Rect_ThreeContent.SetActive(false);
            // A missing slot passes sellId 0 to the overload.
            int buyId = m_DGiftInfos.Count >= 1 ? m_DGiftInfos[0].sn : 0;
            SetAwardItems(Rect_OneContent, buyId, 0.6f);
            buyId = m_DGiftInfos.Count >= 2 ? m_DGiftInfos[1].sn : 0;
            SetAwardItems(Rect_TwoContent, buyId, 0.6f);
            buyId = m_DGiftInfos.Count >= 3 ? m_DGiftInfos[2].sn : 0;
            SetAwardItems(Rect_ThreeContent, buyId, 0.6f);
        }

        private void SetAwardItems(GameObject content , int sellId, float scale)
        {
            // Old cells are cleared first so repeated refreshes don't stack rewards.
            UnityUtil.ClearChildren(content.transform);
            // When no drop is found, nothing is added, but the area is still shown at the end.
            DDropInfo dropInfo = Singleton<GiftModel>.Instance.GetGiftDrop(sellId);
            if (dropInfo != null)
            {
                // Order is diamonds, food, iron, farmers, exp, then the bonus entries; a currency
                // makes a cell only when its amount is above zero, so diamond 500 with food 0
                // gives a single diamond cell.
                if (dropInfo.diamond > 0)
                {
                    // Each currency uses item type DIAMOND and is told apart by the
                    // ConfDiamondType passed as the item id.
                    CreateAwardItem(content, (int)ConfItemType.DIAMOND, (int)ConfDiamondType.DIAMOND_BOUND, dropInfo.diamond, scale);
                }
                if (dropInfo.food > 0)
                {
                    CreateAwardItem(content, (int)ConfItemType.DIAMOND, (int)ConfDiamondType.FOOD, dropInfo.food, scale);
                }
                if (dropInfo.iron > 0)
                {
                    CreateAwardItem(content, (int)ConfItemType.DIAMOND, (int)ConfDiamondType.IRON, dropInfo.iron, scale);
                }
                if (dropInfo.farmer > 0)
                {
                    CreateAwardItem(content, (int)ConfItemType.DIAMOND, (int)ConfDiamondType.COUNTRYSIDER, dropInfo.farmer, scale);
                }
                if (dropInfo.exp > 0)
                {
                    CreateAwardItem(content, (int)ConfItemType.DIAMOND, (int)ConfDiamondType.EXP, dropInfo.exp, scale);
                }
                // Bonus entries carry their own type, amount type and amount, and each one becomes
                // a cell with no amount check.
                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    DBonus data = dropInfo.bonus[i];
                    CreateAwardItem(content, data.type, data.amountType, data.amount, scale);
                }
            }
            content.SetActive(true);
        }

        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Clones the template under content, then hands the new cell the type, id, amount and
            // scale.
            GameObject item = UGUIHelper.AddChild(content, Rect_Item);
            item.GetComponent<AwardItemScript1>().SetItemData(type, itemId, itemNum, scale);
        }

        private void SetItemButtons()
        {
            // Stock texts start hidden and are shown again only for slots with remaining stock.
            Text_OneStock.gameObject.SetActive(false);
            Text_TwoStock.gameObject.SetActive(false);
            Text_ThreeStock.gameObject.SetActive(false);
            if (m_ConfSell1 != null && m_DGiftInfo1 != null)
            {
                // Stock is limitNum minus buyedAmount; with limit 3 and 1 bought it is 2, and any
                // result of 0 or less disables the button and hides the stock text.
                m_Instock1 = (int)m_ConfSell1.limitNum - m_DGiftInfo1.buyedAmount;
                GameButton_OneButton.SetButtonEnable(m_Instock1 > 0);
                Text_OneStock.gameObject.SetActive(m_Instock1 > 0);
                Text_OneStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock1);
                if (m_Instock1 > 0)
                {
                    // Slot one's label changes only for a free-claim gift; for any other sell type
                    // it keeps its current text.
                    if(m_ShopGemsItem1 != null && m_ShopGemsItem1.sellType == (int)SellType.ClaimFreeGift)
                    {
                        Text_OneButton.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_001");
                    }
                }
                else
                {
                    // Slot one shows the claimed text when sold out, while slots two and three
                    // show the sold-out text.
                    Text_OneButton.text = LanguageManager.Instance.GetLanguageText("rewards_Claimed");
                }
            }
            if (m_ConfSell2 != null && m_DGiftInfo2 != null)
            {
                m_Instock2 = (int)m_ConfSell2.limitNum - m_DGiftInfo2.buyedAmount;
                GameButton_TwoButton.SetButtonEnable(m_Instock2 > 0);
                Text_TwoStock.gameObject.SetActive(m_Instock2 > 0);
                Text_TwoStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock2);
                if (m_Instock2 > 0)
                {
                    if (m_ShopGemsItem2 != null)
                    {
                        // Paid slots show the shop entry's display price.
                        Text_TwoButton.text = m_ShopGemsItem2.uiPrice;
                    }
                }
                else
                {
                    Text_TwoButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
            if (m_ConfSell3 != null && m_DGiftInfo3 != null)
            {
                m_Instock3 = (int)m_ConfSell3.limitNum - m_DGiftInfo3.buyedAmount;
                GameButton_ThreeButton.SetButtonEnable(m_Instock3 > 0);
                Text_ThreeStock.gameObject.SetActive(m_Instock3 > 0);
                Text_ThreeStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock3);
                if (m_Instock3 > 0)
                {
                    if (m_ShopGemsItem3 != null)
                    {
                        Text_ThreeButton.text = m_ShopGemsItem3.uiPrice;
                    }
                }
                else
                {
                    Text_ThreeButton.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                }
            }
            // Runs last because it reads m_Instock2 and m_Instock3 set above.
            UpdateVoucherView();
        }

        void UpdateVoucherView()
        {
            // With the shop voucher switch off, only the regular buttons of slots two and three
            // are shown.
            if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
            {
                GameButton_TwoVoucherBuy.gameObject.SetActive(false);
                GameButton_ThreeVoucherBuy.gameObject.SetActive(false);
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_ThreeButton.gameObject.SetActive(true);
                return;
            }

            if (m_ShopGemsItem2 != null)
            {
                // IsUseVoucherPay decides, from this item's voucher price, whether the voucher
                // button replaces the regular one.
                if(PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem2.voucherPrice))
                {
                    GameButton_TwoButton.gameObject.SetActive(false);
                    GameButton_TwoVoucherBuy.gameObject.SetActive(true);
                    GameButton_TwoVoucherBuy.SetButtonEnable(m_Instock2 > 0);
                    // A sold-out voucher button stays visible but disabled and shows the sold-out
                    // text in place of the price.
                    Text_TwoVoucherPrice.text = m_Instock2 > 0 ? m_ShopGemsItem2.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    // Rebuilds the layout now so the group fits the new text in this frame rather
                    // than at Unity's next layout pass.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(mTwoLayoutGroupTf4Voucher);
                }
                else
                {
                    GameButton_TwoButton.gameObject.SetActive(true);
                    GameButton_TwoVoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_TwoButton.gameObject.SetActive(true);
                GameButton_TwoVoucherBuy.gameObject.SetActive(false);
            }

            if (m_ShopGemsItem3 != null)
            {
                if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem3.voucherPrice))
                {
                    GameButton_ThreeButton.gameObject.SetActive(false);
                    GameButton_ThreeVoucherBuy.gameObject.SetActive(true);
                    GameButton_ThreeVoucherBuy.SetButtonEnable(m_Instock3 > 0);
                    Text_ThreeVoucherPrice.text = m_Instock3 > 0 ? m_ShopGemsItem3.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    LayoutRebuilder.ForceRebuildLayoutImmediate(mThreeLayoutGroupTf4Voucher);
                }
                else
                {
                    GameButton_ThreeButton.gameObject.SetActive(true);
                    GameButton_ThreeVoucherBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                GameButton_ThreeButton.gameObject.SetActive(true);
                GameButton_ThreeVoucherBuy.gameObject.SetActive(false);
            }
        }

        private void SetEndTime()
        {
            if (m_DGiftInfo1 != null)
            {
                // dispearTime divided by 1000 is compared with CurrentTimestamp, so both are taken
                // in seconds; for example, 5,000,000 gives 5000, and at timestamp 4640 leftTime is
                // 360.
                int leftTime = (int)(m_DGiftInfo1.dispearTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // A leftTime of zero is still shown; the window hides on the first check where it
                // is negative.
                if (leftTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(leftTime);
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                HideWindow();
            }
        }

        private void HideWindow()
        {
            // Records a show event for slot one before hiding, with the 1 in the fourth flag
            // position; the buy path sets the fifth position instead.
            if(m_ConfSell1 != null)
            {
                Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(m_ConfSell1.sn, 0, 0, 1, 0, 0);
            }
            WindowManager.HideWindow(WindowID.oneYearGift);
        }

        private void OnCloseClick()
        {
            LogUtil.LogFormat("#zero# OnCloseClick");
            HideWindow();
        }

        /// <summary>
        /// Each slot button passes its own slot's shop entry and config; BuyCollection ignores a
        /// null shop entry.
        /// </summary>
        private void OnOneButtonClick()
        {
            LogUtil.LogFormat("#zero# OnOneButtonClick");
            BuyCollection(m_ShopGemsItem1, m_ConfSell1);
        }

        private void OnTwoButtonClick()
        {
            LogUtil.LogFormat("#zero# OnTwoButtonClick");
            BuyCollection(m_ShopGemsItem2, m_ConfSell2);
        }

        private void OnThreeButtonClick()
        {
            LogUtil.LogFormat("#zero# OnThreeButtonClick");
            BuyCollection(m_ShopGemsItem3, m_ConfSell3);
        }

        private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
        {
            if (shopGemsItem != null)
            {
                // Normal items go through a recharge order and ClaimFreeGift items through a
                // no-recharge claim; any other sell type does nothing.
                if (shopGemsItem.sellType == (int)SellType.Normal)
                {
                    // On a Windows editor or player build, a GM command of type
                    // addOneRechargeProduct carrying the item's sn is sent first; the recharge
                    // order below is requested on every platform.
                    if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        HotMsg.CSGmCmd fcmd = new HotMsg.CSGmCmd();
                        fcmd.operateType = (byte)GMOperateType.addOneRechargeProduct;
                        fcmd.@params.Add(shopGemsItem.sn.ToString());

                        HotNet.Send(fcmd);
                    }
                    Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopGemsItem.sn);
                    // After the order request, the purchase is recorded by shop sn, and a show
                    // event with the fifth flag set is recorded when a config exists.
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    if (confSell != null)
                    {
                        Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                    }
                }
                else if (shopGemsItem.sellType == (int)SellType.ClaimFreeGift)
                {
                    // A free gift is claimed by its sn without any recharge order.
                    Functions.Net.Send(new msg.CSBuyNoRechargeGift() { sn = shopGemsItem.sn }, true);
                    Singleton<DataCollectionManager>.Instance.EnterPayDataCollection((int)SellNewType.dailySignFreeGiftButton, shopGemsItem.productId, "");
                    Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
                    Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
                }
            }
        }

        private void OnTwoVoucherButtonClick()
        {
            OnClickVoucherPay(m_ShopGemsItem2);
        }

        private void OnThreeVoucherButtonClick()
        {
            OnClickVoucherPay(m_ShopGemsItem3);
        }

        void OnClickVoucherPay(ShopGemsItem shopGemsItem)
        {
            if (shopGemsItem != null)
            {
                // Opens the voucher payment window for this item, passing this window's Id as
                // BackWindowType and no not-enough tip.
                WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param() { ShopGemsItem = shopGemsItem, NotEnoughTip = null, BackWindowType = Id }, null, -1, AlignType.Center);
            }
        }

        private void OnUpdateGift()
        {
            // Reloads and then redraws, in the same order as opening, so stock and prices follow
            // the latest gift data.
            UpdateData();
            UpdateView();
        }
    }
}
