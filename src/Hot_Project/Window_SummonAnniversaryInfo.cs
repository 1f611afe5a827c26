/*
 * Shows one summon group in a full-screen window: an effectively endless carousel of the group's
 * hero and troop cards, the stats of whichever card sits at the snap centre, a gift-box progress
 * bar, a token progress bar and one, ten and thirty summon buttons. OnInit binds every child
 * widget and button handler once and parses the token tiers from a constant. OnOpen picks the
 * group from SummonModel by the index passed as Data, positions the carousel, then fills the box,
 * token and cost displays. RefreshBtn decides whether the single summon is paid with tokens or
 * gems; it runs again when the toggle changes and on a refresh notification. LateUpdate is driven
 * by RunTimer every frame: it scales cards by their distance from the centre, steps the carousel
 * forward every five seconds unless paused, and counts down the box cooldown once per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Linq;
using msg;
using Utils;
namespace Hot_Project
{
    public class Window_SummonAnniversaryInfo : UIWindow
    {
        /// <summary>
        /// Carousel of hero and troop cards; its nearest snapped index drives the stat panel, the
        /// hero info button and the auto-advance step.
        /// </summary>
        public LoopListView2 mLoopListView;
        private GameButton GameButton_Close;
        private GameButton GameButton_Details;
        private Text Text_GemNum;
        private TextMeshProUGUI text_Title;
        private ConfSummonGroups confSummonGroups;
        /// <summary>
        /// Item count handed to the list view. OnOpen starts at the middle, index 5,000,000, so the
        /// player can scroll millions of cards either way, and GetDataByIndex maps any index to an
        /// id.
        /// </summary>
        private int mPageCount = 10000000;
        /// <summary>
        /// Id of the card built most recently in OnGetItemByIndex; it only carries the value
        /// between the lookup and the Init call.
        /// </summary>
        private int HeroId;
        /// <summary>
        /// Set after the first OnOpen so the list view's callbacks and item count are bound only
        /// once, however often the window reopens.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Unscaled time of the last drag start, auto step or open; LateUpdate advances the
        /// carousel once more than five seconds have passed since it.
        /// </summary>
        private float DragTime;
        private TextMeshProUGUI SummonDescText;
        private GameButton HeroInfoBtn;
        private TextMeshProUGUI ListDescTxt;
        private List<GameObject> StarList = new List<GameObject>();
        private TextMeshProUGUI AtkTxt;
        private TextMeshProUGUI DefTxt;
        private TextMeshProUGUI HpTxt;
        private TextMeshProUGUI NameTxt;
        private TextMeshProUGUI MaxDescTxt;
        private GameButton OneBtn;
        private GameButton TenBtn;
        private GameButton Ten3Btn;
        private Image Image_Gem;
        private TextMeshProUGUI OneCostTxt;
        private TextMeshProUGUI TenCostTxt;
        private TextMeshProUGUI Ten3CostTxt;
        private TextMeshProUGUI OneCostDescTxt;
        private TextMeshProUGUI TenCostDescTxt;
        private TextMeshProUGUI Ten3CostDescTxt;
        private Image TokenImage;
        private TextMeshProUGUI CostTokenNum;
        private Image TokenImage2;
        private TextMeshProUGUI CostTokenNum2;
        private Image HeroRelutionImg;
        private GameObject Rect_Hero_Att2;
        private TroopPropertyRect Rect_TroopProperty;
        /// <summary>
        /// Server state of the opened group; the box progress comes from signBoxTimes and
        /// leftAnniversaryBoxs, and LateUpdate counts its epicBoxCdTime down in milliseconds.
        /// </summary>
        private DSummonInfo serverData;
        private Image Image_Mainbg;
        private Slider Slider_Box;
        private Image BoxIconImage;
        private TextMeshProUGUI Text_BoxProgressNums;
        private TextMeshProUGUI Text_BoxNum;
        private TextMeshProUGUI DropBoxDesc;
        private GameButton DropTipBtn;
        private GameButton Rect_BoxBtn;
        private GameObject box_effect_reward_light;
        private GameButton Rect_Gem;
        private GameButton GemBtn;
        private Image Image_FamilyIcon;
        private GameObject Family_Rect;
        private Image TokenImage2_600;
        private TextMeshProUGUI CostTokenNum2_600;
        private Toggle Toggle_Token;
        /// <summary>
        /// Number of summons a token summon requests, chosen by GetTokenSummonCount inside
        /// RefreshBtn; OnOpen resets it to 0 before the first refresh.
        /// </summary>
        private int CanSummonCount;
        private GameObject Rect_Token_Slider;
        private GameButton GameButton_Token;
        private TextMeshProUGUI Text_TokenTip;
        private Slider Slider_Token;
        private TextMeshProUGUI Text_TokenProgressNums;
        private GameObject token_effect_reward_light;
        private Image TokenIconImage;
        /// <summary>
        /// True when the player holds at least tokenCnt tokens; OnOneBtn then sends a token summon
        /// with no gem check or confirm dialog.
        /// </summary>
        private bool IsCanFreeSummon;
        /// <summary>
        /// Set by GetTokenSummonCount when the tokens held cover a tier of ten or more; RefreshBtn
        /// shows the ten-token toggle only then.
        /// </summary>
        private bool IsShowTokenToggle;
        /// <summary>
        /// Boxes ready to open, signBoxTimes divided by getGiftNum; onHandleBox lowers it by one
        /// per opening without waiting for the server.
        /// </summary>
        private int boxNum;

        /// <summary>
        /// Index into SummonModel's summons list. OnOpen overwrites it only when Data is not null,
        /// so reopening with null Data, as the shop callbacks do, shows the same group again.
        /// </summary>
        private int oldIndex;

        /// <summary>
        /// Pauses the auto-advance while the hero info window is open; OnCloseShowPanel clears it
        /// when the CLOSE_SUMMON_CHECK notification arrives.
        /// </summary>
        private bool IsStopAutoRun;

        /// <summary>
        /// Token summon tiers in summons per request, read in order from SUMMON_TOKEN_NUMDIV. Each
        /// tier costs tier times 100 tokens, and GetTokenSummonCount stops at the first tier it
        /// cannot afford, so the list must be ascending.
        /// </summary>
        private List<int> TokenSummonList = new List<int>();

        /// <summary>
        /// Global switch for the auto-advance, set by the SUMMON_AUTO_RUN notification through
        /// OnAutoRun.
        /// </summary>
        private bool canAutoRun = true;

        /// <summary>
        /// This flag and the two after it let each analytics click event be sent once per opening;
        /// OnOpen clears all three.
        /// </summary>
        private bool clickHeroInfo;

        private bool clickDropTip;

        private bool clickFunctionDescription;

        /// <summary>
        /// Name of the asset bundle that holds an event background, or empty when the background
        /// comes from the EventBackground icon set.
        /// </summary>
        public string IconObjectDictionaryName;

        /// <summary>
        /// Feature hero cards found under FeatureHero1 to FeatureHero6; the list is rebuilt on each
        /// open by InitFeatureHero.
        /// </summary>
        private List<LemuriaFeatureCard> featureCards;

        /// <summary>
        /// Id of the card nearest the snap centre, refreshed by OnSnapNearestChanged and
        /// OnHeroInfoBtn.
        /// </summary>
        private int herosn;

        /// <summary>
        /// Unscaled time of the last one-second cooldown tick in LateUpdate.
        /// </summary>
        private float oldTime;

        private float startPosX;

        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Runs once per window instance. It binds widgets by their hierarchy paths, so a renamed
        /// child makes the matching lookup fail. It wires every button and toggle handler and fills
        /// TokenSummonList.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Created on demand so that the AddUnloadSprite calls made later while the window is
            // open have a table to record the sprite sets in.
            if (this.m_needUnload == null)
            {
                this.m_needUnload = new RecordUnloadAssetsTable();
            }
            // On drift-screen devices SafeArea returns fields separated by '&', and the second
            // field must be an integer. The shadow is lowered by that many units: a second field
            // of 40 moves it down by 40.
            if (SDKManager.Instance.IsDriftScreen)
            {
                string[] safeAreaParts = SDKManager.Instance.SafeArea().Split(new char[]
                {
                    '&'
                });
                UnityEngine.RectTransform shadowRect = base.FindChild("shadowImage", null).GetComponent<UnityEngine.RectTransform>();
                UnityEngine.Vector2 shadowPos = shadowRect.localPosition;
                shadowPos.y -= (float)System.Convert.ToInt32(safeAreaParts[1]);
                shadowRect.localPosition = shadowPos;
            }
            this.mLoopListView = base.FindChildComponent<LoopListView2>("ScrollView", null);
            // LateUpdate runs every frame from here on; it returns at once while ViewRoot is
            // inactive.
            RunTimer.Instance.OnLateUpdate += this.LateUpdate;
            this.Text_GemNum = base.FindChildComponent<UnityEngine.UI.Text>("Rect_Top/Rect_Gem/Text_GemNum", null);
            this.Rect_Gem = base.FindChildComponent<GameButton>("Rect_Top/Rect_Gem", null);
            this.GemBtn = base.FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn", null);
            this.text_Title = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title", null);
            this.GameButton_Details = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Details", null);
            this.GameButton_Close = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Close", null);
            // Existing listeners are cleared first so that a click on close runs OnCloseUI exactly
            // once.
            this.GameButton_Close.onEnableClick.RemoveAllListeners();
            this.GameButton_Close.onEnableClick.AddListener(new UnityAction(this.OnCloseUI));
            this.SummonDescText = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText", null);
            this.DropTipBtn = base.FindChildComponent<GameButton>("Rect_Top/DropTipBtn", null);
            // StarList holds every child of StarObj in order. OnSnapNearestChanged indexes the
            // first five, so StarObj needs at least five children.
            Transform transform = base.FindChildComponent<Transform>("Rect_Down/StarObj", null);
            this.StarList.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                this.StarList.Add(transform.GetChild(i).gameObject);
            }
            this.HeroInfoBtn = base.FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn", null);
            this.ListDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/ListDescTxt", null);
            this.AtkTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt", null);
            this.DefTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt", null);
            this.HpTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt", null);
            this.Rect_Hero_Att2 = base.FindChild("Rect_Down/Rect_Hero_Att2", null);
            this.Rect_TroopProperty = base.FindChildComponent<TroopPropertyRect>("Rect_Down/Rect_TroopProperty", null);
            this.NameTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/NameTxt", null);
            this.MaxDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/MaxDescTxt", null);
            this.OneBtn = base.FindChildComponent<GameButton>("Rect_Down/OneBtn", null);
            this.OneCostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum", null);
            this.CostTokenNum2_600 = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2", null);
            this.TokenImage2_600 = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2", null);
            this.Image_Mainbg = base.FindChildComponent<Image>("Image_Background", null);
            this.TenBtn = base.FindChildComponent<GameButton>("Rect_Down/TenBtn", null);
            this.Image_Gem = base.FindChildComponent<Image>("Rect_Down/OneBtn/Image_Gem", null);
            this.TenCostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum", null);
            this.OneCostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt", null);
            this.TenCostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/Txt", null);
            this.Ten3CostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/Txt", null);
            // The toggle named Spam keeps the player's choice to spend tokens on a whole tier at
            // once; OnTokenToggleValueChanged stores that choice in PlayerPrefs.
            this.Toggle_Token = base.FindChildComponent<Toggle>("Rect_Down/Spam", null);
            this.Ten3Btn = base.FindChildComponent<GameButton>("Rect_Down/Ten3Btn", null);
            this.Ten3CostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/TxtNum", null);
            this.CostTokenNum = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum", null);
            this.TokenImage = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage", null);
            this.HeroRelutionImg = base.FindChildComponent<Image>("Rect_Down/HeroRelutionImg", null);
            this.CostTokenNum2 = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2", null);
            this.TokenImage2 = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2", null);
            this.Rect_Token_Slider = base.FindChild("Rect_Down/Rect_Token_Slider", null);
            // The token bar's root is used twice: as a GameObject and as the button that opens the
            // token tip.
            this.GameButton_Token = base.FindChildComponent<GameButton>("Rect_Down/Rect_Token_Slider", null);
            this.Text_TokenTip = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Token_Slider/Text_TokenTip", null);
            this.Slider_Token = base.FindChildComponent<Slider>("Rect_Down/Rect_Token_Slider/Slider_Token", null);
            this.Text_TokenProgressNums = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Token_Slider/Text_TokenProgressNums", null);
            this.token_effect_reward_light = base.FindChild("Rect_Down/Rect_Token_Slider/box_effect_reward_light", null);
            this.TokenIconImage = base.FindChildComponent<Image>("Rect_Down/Rect_Token_Slider/TokenIconImage", null);
            this.Slider_Box = base.FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box", null);
            this.BoxIconImage = base.FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage", null);
            this.Text_BoxProgressNums = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums", null);
            this.Text_BoxNum = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum", null);
            this.DropBoxDesc = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc", null);
            this.Rect_BoxBtn = base.FindChildComponent<GameButton>("Rect_Down/Rect_Box", null);
            this.box_effect_reward_light = base.FindChild("Rect_Down/Rect_Box/box_effect_reward_light", null);
            this.Image_FamilyIcon = base.FindChildComponent<Image>("Rect_Down/FamilyRect/Image_FamilyIcon", null);
            this.Family_Rect = base.FindChild("Rect_Down/FamilyRect", null);
            this.OneBtn.AddListener(new Action<object>(this.OnOneBtn));
            this.TenBtn.AddListener(new Action<object>(this.OnTenBtn));
            this.Ten3Btn.AddListener(new Action<object>(this.OnTen3Btn));
            this.HeroInfoBtn.AddListener(new Action<object>(this.OnHeroInfoBtn));
            this.DropTipBtn.AddListener(new Action<object>(this.OnDropTipBtn));
            // A click on the box icon opens a box when one is ready and otherwise falls back to
            // the box tip. A click elsewhere on the box rect always shows the tip.
            base.AddMouseClick(this.BoxIconImage.gameObject, new UnityAction(this.onHandleBox));
            this.Rect_BoxBtn.AddListener(new Action<object>(this.OnRect_BoxBtn));
            this.Rect_Gem.onEnableClick.AddListener(new UnityAction(this.onHandleGemTips));
            this.GemBtn.onEnableClick.AddListener(new UnityAction(this.onHandleGemBtn));
            this.GameButton_Token.onEnableClick.AddListener(new UnityAction(this.OnGameButton_TokenBtn));
            this.GameButton_Details.AddListener(new Action<object>(this.OnGameButton_Details));
            // The details button starts hidden; its handler still runs if the button is shown
            // again.
            this.GameButton_Details.gameObject.SetActive(false);
            this.Toggle_Token.onValueChanged.AddListener(new UnityAction<bool>(this.OnTokenToggleValueChanged));
            this.TokenSummonList.Clear();
            // Tiers are parsed only when the constant holds a comma after its first character, so
            // a single value or a missing constant leaves the list empty and GetTokenSummonCount
            // returns 1. int.Parse throws on any entry that is not an integer: "1,10,30" becomes
            // [1, 10, 30].
            ConfConstants confConstants = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
            if (confConstants != null && confConstants.value.IndexOf(",") > 0)
            {
                string[] tokenCountTexts = confConstants.value.Split(new char[]
                {
                    ','
                });
                for (int i = 0; i < tokenCountTexts.Length; i++)
                {
                    this.TokenSummonList.Add(int.Parse(tokenCountTexts[i]));
                }
            }
        }

        /// <summary>
        /// On drift-screen devices a DriftScreenBottomHelper is added to ViewRoot the first time
        /// and asked to re-lay out the bottom edge on every open.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftScreenBottomHelper = base.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = base.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenBottomHelper.UpdateDrift();
            }
        }

        /// <summary>
        /// Leaves for the main summon window with NoRequest set. IsHomeScreenEnter is true when
        /// ScreenManager reports screen 3.
        /// </summary>
        private void OnCloseUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_SummonAnniversaryInfo);
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param
            {
                IsHomeScreenEnter = (ScreenManager.CurrentScreen == 3),
                NoRequest = true
            }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Back navigation does the same as the close button once the base handling has run.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            this.OnCloseUI();
        }

        /// <summary>
        /// The choice is stored per player ID, as 1 or 0, under a key that GetTokenSummonCount
        /// reads. RefreshBtn then recomputes CanSummonCount at once, so the single button's count
        /// and cost follow the toggle.
        /// </summary>
        private void OnTokenToggleValueChanged(bool isOn)
        {
            if (isOn)
            {
                PlayerPrefs.SetInt(PlayerModel.Instance.ID.ToString() + "_" + GlobalConstants.SUMMON_TOKEN_TEN, 1);
            }
            else
            {
                PlayerPrefs.SetInt(PlayerModel.Instance.ID.ToString() + "_" + GlobalConstants.SUMMON_TOKEN_TEN, 0);
            }
            this.RefreshBtn();
        }

        /// <summary>
        /// Shows the feature description tip beside the details button. The analytics event goes
        /// out only on the first click after each open.
        /// </summary>
        private void OnGameButton_Details(object obj)
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_rank_func_title", new object[0]), LanguageManager.Instance.GetLanguageText("summon_anniversary_func_desc", new object[0]), new Vector2(this.GameButton_Details.transform.position.x + 0.8f, this.GameButton_Details.transform.position.y - 0.2f), 1f, false);
            if (!this.clickFunctionDescription)
            {
                this.clickFunctionDescription = true;
                Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(80803, this.confSummonGroups.sn, "Click FunctionDescription", 0, 0);
            }
        }

        /// <summary>
        /// Opens the gem shop and hides this window. The shop's close callback reopens this window
        /// with null Data, so OnOpen keeps the same oldIndex and group.
        /// </summary>
        private void onHandleGemBtn()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = delegate ()
                {
                    WindowManager.ShowWindow(HotWindowType.Window_SummonAnniversaryInfo, null, null, -1, AlignType.Screen);
                }
            }, null, -1, AlignType.Screen);
            WindowManager.HideWindow(HotWindowType.Window_SummonAnniversaryInfo);
        }

        /// <summary>
        /// Tip about gems, anchored just below and left of the gem counter.
        /// </summary>
        private void onHandleGemTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems", new object[0]), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems", new object[0]), new Vector2(this.Rect_Gem.transform.position.x - 0.4f, this.Rect_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        /// <summary>
        /// Shows the token item's localized name and description; it does nothing when the group or
        /// the token's item config is missing.
        /// </summary>
        private void OnGameButton_TokenBtn()
        {
            if (this.confSummonGroups == null)
            {
                return;
            }
            ConfItem confItem = ConfItem.Get(this.confSummonGroups.tokenSn);
            if (confItem == null)
            {
                return;
            }
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confItem.name, new object[0]), LanguageManager.Instance.GetLanguageText(confItem.des, new object[0]), new Vector2(this.GameButton_Token.transform.position.x - 0.4f, this.GameButton_Token.transform.position.y - 0.7f), 0.5f, false);
        }

        /// <summary>
        /// With boxes ready it asks the server to open one for the group's sign and tells
        /// SummonModel to refresh its box data. It then counts boxNum down locally and repaints the
        /// box widgets the same way OnOpen does. With no boxes ready it shows the box tip.
        /// </summary>
        private void onHandleBox()
        {
            if (this.boxNum > 0)
            {
                Net.Send(new CSSummonOpenSignBox
                {
                    sign = this.confSummonGroups.sign
                }, true);
                Singleton<global::SummonModel>.Instance.RefreshSummonBox(this.confSummonGroups.dropId, this.confSummonGroups.getGiftNum, this.confSummonGroups.sign);
                this.boxNum--;
                this.box_effect_reward_light.SetActive(this.boxNum > 0);
                // The "xN" badge appears only for two or more boxes; a single box shows no count.
                if (this.boxNum > 1)
                {
                    this.Text_BoxNum.text = string.Format("x{0}", this.boxNum);
                }
                else
                {
                    this.Text_BoxNum.text = "";
                }
                // Sold out: the bar is emptied and greyed and the text says sold out. The icon is
                // greyed too once no opened box is left to claim.
                if (this.CanShowSoldOut)
                {
                    this.Slider_Box.value = 0f;
                    this.Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt", new object[0]);
                    ShaderManager.SetEffect(this.Slider_Box.transform, ShaderType.DisableState);
                    if (this.boxNum <= 0)
                    {
                        ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.DisableState);
                        return;
                    }
                }
                else
                {
                    // While no cooldown runs the text shows progress toward the next box, while
                    // LateUpdate writes a countdown during a cooldown. signBoxTimes 23 with
                    // getGiftNum 10 gives "3/10" and a bar of 0.3. signBoxTimes is not changed
                    // here, so opening a box leaves the bar as it was.
                    if (this.serverData.epicBoxCdTime <= 0L)
                    {
                        this.Text_BoxProgressNums.text = string.Format("{0}/{1}", (long)this.serverData.signBoxTimes % (long)this.confSummonGroups.getGiftNum, this.confSummonGroups.getGiftNum);
                    }
                    else if (this.boxNum <= 0)
                    {
                        // During a cooldown the icon greys out once the last ready box is opened.
                        ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.DisableState);
                    }
                    this.Slider_Box.value = (float)((long)this.serverData.signBoxTimes % (long)this.confSummonGroups.getGiftNum) / (float)this.confSummonGroups.getGiftNum;
                    return;
                }
            }
            else
            {
                this.OnRect_BoxBtn(null);
            }
        }

        /// <summary>
        /// True when the server reports no anniversary boxes left for this group; the box widgets
        /// then switch to the sold-out look.
        /// </summary>
        protected virtual bool CanShowSoldOut
        {
            get
            {
                return this.serverData.leftAnniversaryBoxs == 0;
            }
        }

        /// <summary>
        /// Shows the player's gem count; it also runs on each REFRESH_TOKEN notification registered
        /// in OnOpen.
        /// </summary>
        private void InitGemUI()
        {
            this.Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// Fills the token bar with the tokens held against the group's tokenCnt, taking a missing
        /// item as 0 tokens. The reward light shows once tokens reach tokenCnt. With 150 tokens and
        /// tokenCnt 100 the text reads "150/100", and the Slider clamps the value 1.5 to its
        /// maximum.
        /// </summary>
        private void InitTokenUI()
        {
            if (this.confSummonGroups == null)
            {
                return;
            }
            ConfItem confItem = ConfItem.Get(this.confSummonGroups.tokenSn);
            if (confItem == null)
            {
                return;
            }
            int tokenNum = 0;
            ItemData itemData = ItemModel.Instance.GetDataByKey(this.confSummonGroups.tokenSn);
            if (itemData != null)
            {
                tokenNum = itemData.Num;
            }
            this.TokenIconImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, confItem.icon, null);
            this.token_effect_reward_light.gameObject.SetActive(tokenNum >= this.confSummonGroups.tokenCnt);
            this.Slider_Token.value = (float)tokenNum / (float)this.confSummonGroups.tokenCnt;
            this.Text_TokenProgressNums.text = string.Format("{0}/{1}", tokenNum, this.confSummonGroups.tokenCnt);
            this.Text_TokenTip.text = LanguageManager.Instance.GetLanguageText("summon_anniversary_token_tip", new object[]
            {
                LanguageManager.Instance.GetLanguageText(confItem.name, new object[0])
            });
        }

        /// <summary>
        /// Looks for up to six FeatureHero cards under ViewRoot and hides every one it finds. Only
        /// the first N are then given a hero id, where N is the smallest of featureHeroNum, the
        /// otherFeatureHeroId length and the number of cards found. With 4, 3 and 6 the first three
        /// cards are initialised and the rest stay hidden.
        /// </summary>
        private void InitFeatureHero()
        {
            if (this.confSummonGroups == null)
            {
                return;
            }
            this.featureCards = new System.Collections.Generic.List<LemuriaFeatureCard>();
            for (int i = 1; i <= 6;i++)
            {
                UnityEngine.Transform transform = base.ViewRoot.transform.Find(string.Format("FeatureHero/FeatureHero{0}", i));
                if (transform)
                {
                    LemuriaFeatureCard featureCard = transform.GetComponent<LemuriaFeatureCard>();
                    featureCard.gameObject.SetActive(false);
                    featureCards.Add(featureCard);
                }
            }
            int shownCardCount = UnityEngine.Mathf.Min(new int[]
            {
                confSummonGroups.featureHeroNum,
                confSummonGroups.otherFeatureHeroId.Length,
                featureCards.Count
            });
            for (int j = 0; j < shownCardCount;j++)
            {
                LemuriaFeatureCard lemuriaFeatureCard = featureCards[j];
                if (lemuriaFeatureCard != null)
                {
                    lemuriaFeatureCard.Init(confSummonGroups.otherFeatureHeroId[j]);
                }
            }
        }

        /// <summary>
        /// Runs on every show. It loads the group state and config, sets the background and the
        /// carousel start, and paints the box, token and cost widgets. It registers notification
        /// handlers and guide steps, and it needs SummonModel's SummonInfo to be loaded already.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            // Data is the index of the group in SummonModel's summons list; null keeps the index
            // from the previous open.
            if (base.Data != null)
            {
                this.oldIndex = (int)base.Data;
            }
            this.serverData = Singleton<global::SummonModel>.Instance.SummonInfo.summons[this.oldIndex];
            this.confSummonGroups = ConfSummonGroups.Get((int)this.serverData.summonSn);
            this.text_Title.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.name, new object[0]);
            this.CanSummonCount = 0;
            // HideHeroList is filled from this group's hideHeroId only when it is empty, so an
            // existing list is kept.
            if (Singleton<global::SummonModel>.Instance.HideHeroList.Count == 0)
            {
                Singleton<global::SummonModel>.Instance.HideHeroList = this.confSummonGroups.hideHeroId.ToList<int>();
            }
            this.IconObjectDictionaryName = "";
            if (!string.IsNullOrEmpty(this.confSummonGroups.bgImage))
            {
                string bgImage = this.confSummonGroups.bgImage;
                // The suffix is the text after the last underscore, or the whole name when there
                // is none. "Ui_summon_bg_event_7" has suffix 7, so the background is loaded on its
                // own from bundle "SummonMonthAddEvent_7" and the image stays hidden until
                // LoadAssetCallback2 runs. Any other name is drawn at once from the
                // EventBackground icons.
                int suffixStart = bgImage.LastIndexOf("_") + 1;
                string suffix = bgImage.Substring(suffixStart, bgImage.Length - suffixStart);
                int eventIndex;
                if (bgImage.StartsWith("Ui_summon_bg_event") && int.TryParse(suffix, out eventIndex))
                {
                    this.Image_Mainbg.gameObject.SetActive(false);
                    this.IconObjectDictionaryName = string.Format("SummonMonthAddEvent_{0}", eventIndex);
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(this.IconObjectDictionaryName, new Action<LoadAssetItem>(this.LoadAssetCallback2), 0);
                }
                else
                {
                    this.Image_Mainbg.gameObject.SetActive(true);
                    this.Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.EventBackground, this.confSummonGroups.bgImage, null);
                    this.m_needUnload.AddUnloadSprite(IconType.EventBackground);
                }
            }
            else
            {
                this.Image_Mainbg.gameObject.SetActive(false);
            }
            // The list view is set up only on the first open; the snap velocity threshold is
            // raised to 99999 and the drag and snap callbacks are bound here.
            if (!this.isInit)
            {
                LoopListViewInitParam loopListViewInitParam = LoopListViewInitParam.CopyDefaultInitParam();
                loopListViewInitParam.mSnapVecThreshold = 99999f;
                this.mLoopListView.mOnBeginDragAction = new Action(this.OnBeginDrag);
                this.mLoopListView.mOnDragingAction = new Action(this.OnDraging);
                this.mLoopListView.mOnEndDragAction = new Action(this.OnEndDrag);
                this.mLoopListView.mOnSnapNearestChanged = new Action<LoopListView2, LoopListViewItem2>(this.OnSnapNearestChanged);
                this.mLoopListView.InitListView(this.mPageCount, new Func<LoopListView2, int, LoopListViewItem2>(this.OnGetItemByIndex), loopListViewInitParam);
                this.isInit = true;
            }
            // The carousel starts at the middle index so the player can scroll far in both
            // directions.
            int startIndex = this.mPageCount / 2;
            // For these group kinds the start index is moved to the first item showing
            // featureHeroId[0]. The search covers up to searchCount items forward from the middle: 100 by
            // default, or the size of this group's drop list. If no match is found, the start
            // stays at the middle. featureHeroId must be non-empty here.
            if (this.confSummonGroups.mutex > 3 || (this.confSummonGroups.mutex == 3 && this.confSummonGroups.priority == 400))
            {
                int searchCount = 100;
                if (Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(this.confSummonGroups.sn))
                {
                    searchCount = Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic[this.confSummonGroups.sn].Count;
                }
                for (int i = startIndex; i < startIndex + searchCount; i++)
                {
                    if (Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(i, this.confSummonGroups.sn) == this.confSummonGroups.featureHeroId[0])
                    {
                        startIndex = i;
                        break;
                    }
                }
            }
            // The carousel jumps to the start card and its snap finishes at once, with no scroll
            // animation when the window opens.
            this.mLoopListView.MovePanelToItemIndex(startIndex, 0f);
            this.mLoopListView.FinishSnapImmediately();
            this.InitGemUI();
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitGemUI));
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", new NotificationManager.MsgCallbackForVoid(this.RefreshBtn));
            // Restarting the timer here makes the first auto step come five seconds after the
            // window opens.
            this.DragTime = Time.unscaledTime;
            this.InitTokenUI();
            this.InitFeatureHero();
            this.SummonDescText.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.tip, new object[0]);
            this.ListDescTxt.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.resultLanguage, new object[0]);
            this.Slider_Box.transform.parent.gameObject.SetActive(true);
            this.DropBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("summon_panel_desc_004", new object[0]), this.confSummonGroups.getGiftNum);
            // Integer division gives the number of boxes ready. With signBoxTimes 23 and
            // getGiftNum 10 that is 2 boxes, and the remainder 3 drives the progress text and bar
            // below.
            this.boxNum = this.serverData.signBoxTimes / this.confSummonGroups.getGiftNum;
            this.box_effect_reward_light.SetActive(this.boxNum > 0);
            if (this.boxNum > 1)
            {
                this.Text_BoxNum.text = string.Format("x{0}", this.boxNum);
            }
            else
            {
                this.Text_BoxNum.text = "";
            }
            if (this.CanShowSoldOut)
            {
                this.Slider_Box.value = 0f;
                this.Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt", new object[0]);
                ShaderManager.SetEffect(this.Slider_Box.transform, ShaderType.DisableState);
                if (this.boxNum <= 0)
                {
                    ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.DisableState);
                }
            }
            else
            {
                if (this.serverData.epicBoxCdTime <= 0L)
                {
                    this.Text_BoxProgressNums.text = string.Format("{0}/{1}", (long)this.serverData.signBoxTimes % (long)this.confSummonGroups.getGiftNum, this.confSummonGroups.getGiftNum);
                }
                else if (this.boxNum <= 0)
                {
                    ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.DisableState);
                }
                this.Slider_Box.value = (float)((long)this.serverData.signBoxTimes % (long)this.confSummonGroups.getGiftNum) / (float)this.confSummonGroups.getGiftNum;
            }
            // The saved toggle state is restored before RefreshBtn reads the same key. If this
            // changes isOn, the toggle's handler also fires and saves the same value again.
            this.Toggle_Token.isOn = (PlayerPrefs.GetInt(PlayerModel.Instance.ID.ToString() + "_" + GlobalConstants.SUMMON_TOKEN_TEN, 0) == 1);
            this.RefreshBtn();
            // The three gem prices come from the group config; the x10 and x30 labels use the same
            // localized summon title.
            this.OneCostTxt.text = Convert.ToString(this.confSummonGroups.diamondCost);
            this.TenCostTxt.text = Convert.ToString(this.confSummonGroups.diamond10Cost);
            this.Ten3CostTxt.text = Convert.ToString(this.confSummonGroups.diamond30Cost);
            this.TenCostDescTxt.text = string.Format("{0} x10", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001", new object[0]));
            this.Ten3CostDescTxt.text = string.Format("{0} x30", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001", new object[0]));
            // Called directly with a null item to fill the stat panel for the start card; the
            // method reads only the list's nearest index.
            this.OnSnapNearestChanged(this.mLoopListView, null);
            NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", new NotificationManager.MsgCallbackForVoid(this.OnCloseShowPanel));
            // All three guide steps point at the single summon button; OnClose removes them.
            Singleton<GuideManager>.Instance.Add(120004, this.OneBtn.GetComponent<RectTransform>(), null);
            Singleton<GuideManager>.Instance.Add(160004, this.OneBtn.GetComponent<RectTransform>(), null);
            Singleton<GuideManager>.Instance.Add(1051004, this.OneBtn.GetComponent<RectTransform>(), null);
            NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", this.OnAutoRun);
            this.clickHeroInfo = false;
            this.clickDropTip = false;
            this.clickFunctionDescription = false;
        }

        /// <summary>
        /// The payload must be a bool; any other object makes the cast throw.
        /// </summary>
        public void OnAutoRun(object auto)
        {
            bool canAutoRun = (bool)auto;
            this.canAutoRun = canAutoRun;
        }

        /// <summary>
        /// A failed load leaves the background hidden. On success the sprite is taken from the
        /// loaded bundle by bgImage name, and the bundle is recorded for unloading.
        /// </summary>
        private void LoadAssetCallback2(LoadAssetItem assetItem)
        {
            if (assetItem.Obj == null)
            {
                return;
            }
            this.Image_Mainbg.gameObject.SetActive(true);
            this.Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(this.IconObjectDictionaryName, this.confSummonGroups.bgImage, null);
            this.m_needUnload.AddUnloadSprite(this.IconObjectDictionaryName);
        }

        /// <summary>
        /// Chooses the single button's payment. With at least tokenCnt tokens it shows the token
        /// icon and sets CanSummonCount and IsCanFreeSummon. Otherwise it shows the gem price.
        /// Either way it then updates the held/needed counter and the toggle's visibility.
        /// </summary>
        private void RefreshBtn()
        {
            this.IsCanFreeSummon = false;
            ItemData itemData = ItemModel.Instance.GetDataByKey(this.confSummonGroups.tokenSn);
            if (itemData != null && itemData.Num >= this.confSummonGroups.tokenCnt)
            {
                this.Image_Gem.gameObject.SetActive(false);
                this.OneCostTxt.gameObject.SetActive(false);
                this.TokenImage.transform.parent.gameObject.SetActive(true);
                this.TokenImage.gameObject.SetActive(true);
                this.CostTokenNum.gameObject.SetActive(true);
                this.TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, itemData.ConfItem.icon, null);
                this.m_needUnload.AddUnloadSprite(IconType.ItemIcon);
                // This also sets IsShowTokenToggle, which the last line of this method reads.
                this.CanSummonCount = this.GetTokenSummonCount(itemData.Num);
                if (this.CanSummonCount > 1)
                {
                    this.OneCostDescTxt.text = string.Format("{0} x{1}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001", new object[0]), this.CanSummonCount);
                }
                else
                {
                    this.OneCostDescTxt.text = string.Format("{0}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001", new object[0]));
                }
                // The cost shown is CanSummonCount times 100 tokens, formatted by NumHelper.
                this.CostTokenNum.text = string.Format("x{0}", NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 10000));
                this.IsCanFreeSummon = true;
            }
            else
            {
                this.OneCostDescTxt.text = string.Format("{0}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001", new object[0]));
                this.Image_Gem.gameObject.SetActive(true);
                this.OneCostTxt.gameObject.SetActive(true);
                this.TokenImage.transform.parent.gameObject.SetActive(true);
                this.TokenImage.gameObject.SetActive(false);
                this.CostTokenNum.gameObject.SetActive(false);
                this.TokenImage.transform.parent.gameObject.SetActive(false);
            }
            ConfItem confItem = ConfItem.Get(this.confSummonGroups.tokenSn);
            if (confItem != null)
            {
                this.TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, confItem.icon, null);
            }
            this.m_needUnload.AddUnloadSprite(IconType.ItemIcon);
            // The second counter shows tokens held against the tokens needed for CanSummonCount
            // summons, formatted by NumHelper. It is green when enough are held and pink when not.
            // Without any of the item it reads "0/tokenCnt" in pink.
            if (itemData != null)
            {
                this.CostTokenNum2.text = string.Format("{0}/{1}", itemData.Num, NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 1000));
                if (itemData.Num >= this.CanSummonCount * 100)
                {
                    this.CostTokenNum2.color = new Color32(173, 255, 49, byte.MaxValue);
                }
                else
                {
                    this.CostTokenNum2.color = new Color32(238, 187, 187, byte.MaxValue);
                }
            }
            else
            {
                this.CostTokenNum2.text = string.Format("{0}/{1}", 0, this.confSummonGroups.tokenCnt);
                this.CostTokenNum2.color = new Color32(238, 187, 187, byte.MaxValue);
            }
            // The ten-token toggle shows only while a token summon is possible and a tier of ten
            // or more is affordable.
            this.Toggle_Token.gameObject.SetActive(this.IsCanFreeSummon && this.IsShowTokenToggle);
        }

        /// <summary>
        /// Walks the tiers in order and keeps the last one whose cost of tier times 100 is covered.
        /// With tiers [1, 10, 30] and 1500 tokens, 100 and 1000 are covered and 3000 is not, so the
        /// tier is 10. Any tier of ten or more shows the toggle, and that tier is returned only
        /// when the saved choice is 1, else 1. Smaller tiers hide the toggle and return 1.
        /// </summary>
        private int GetTokenSummonCount(int mPlayerTokenNum)
        {
            int result = 1;
            if (this.TokenSummonList != null)
            {
                for (int i = 0; i < this.TokenSummonList.Count; i++)
                {
                    if (mPlayerTokenNum < this.TokenSummonList[i] * 100)
                    {
                        break;
                    }
                    result = this.TokenSummonList[i];
                }
            }
            if (result >= 10)
            {
                this.IsShowTokenToggle = true;
                if (PlayerPrefs.GetInt(PlayerModel.Instance.ID.ToString() + "_" + GlobalConstants.SUMMON_TOKEN_TEN, 0) == 1)
                {
                    return result;
                }
                return 1;
            }
            else
            {
                this.IsShowTokenToggle = false;
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Resumes the auto-advance when the CLOSE_SUMMON_CHECK notification arrives.
        /// </summary>
        private void OnCloseShowPanel()
        {
            this.IsStopAutoRun = false;
        }

        /// <summary>
        /// A token summon is sent at once with mode 2 and CanSummonCount. A gem summon first checks
        /// the balance, then sends mode 3 only after the player confirms in the dialog. SummonType
        /// is set to 2 or 1 before either path.
        /// </summary>
        private void OnOneBtn(object obj)
        {
            if (this.IsCanFreeSummon)
            {
                Singleton<global::SummonModel>.Instance.SummonType = 2;
                Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 2, this.CanSummonCount);
                return;
            }
            if (!this.GemIsEnu(this.confSummonGroups.diamondCost))
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = delegate ()
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 3, 0);
                },
                NeedGemNum = this.confSummonGroups.diamondCost
            }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Ten-pull for gems: it checks diamond10Cost, and the request with mode 4 goes out only
        /// from the confirm dialog's callback.
        /// </summary>
        private void OnTenBtn(object obj)
        {
            if (!this.GemIsEnu(this.confSummonGroups.diamond10Cost))
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = delegate ()
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 4, 0);
                },
                NeedGemNum = this.confSummonGroups.diamond10Cost
            }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Thirty-pull for gems: it checks diamond30Cost, and the request with mode 5 goes out only
        /// from the confirm dialog's callback.
        /// </summary>
        private void OnTen3Btn(object obj)
        {
            if (!this.GemIsEnu(this.confSummonGroups.diamond30Cost))
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = delegate ()
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 5, 0);
                },
                NeedGemNum = this.confSummonGroups.diamond30Cost
            }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Pauses the auto-advance and opens details for the snapped id. An id with hero config
        /// opens hero info at the last titleLv and maxTitle, with a different open type for
        /// priority 600 groups. Any other id is read as a troop and opens troop info at its
        /// maxLevel. The analytics event goes out once per open.
        /// </summary>
        private void OnHeroInfoBtn(object obj)
        {
            this.IsStopAutoRun = true;
            this.herosn = this.GetDataByIndex(this.mLoopListView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(this.herosn);
            if (confHero != null)
            {
                HeroData initJLoopListViewItem = new HeroData();
                initJLoopListViewItem.InitDataBySn(this.herosn, confHero.titleLv[confHero.titleLv.Length - 1], confHero.maxTitle, 0, 1);
                if (this.confSummonGroups.priority == 600)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = initJLoopListViewItem,
                        OpenHeroInfoType = OpenHeroInfoType.SummonAnniversaryNoSuperChance
                    }, null, -1, AlignType.Screen);
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = initJLoopListViewItem,
                        OpenHeroInfoType = OpenHeroInfoType.SummonAnniversary
                    }, null, -1, AlignType.Screen);
                }
            }
            else
            {
                ConfTroops confTroops = ConfTroops.Get(this.herosn);
                TroopData initJLoopListViewItem2 = new TroopData();
                initJLoopListViewItem2.InitDataByListID(this.herosn, confTroops.maxLevel);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
                {
                    TroopData = initJLoopListViewItem2,
                    OpenTroopInfoType = OpenTroopInfoType.OP_CONFIRM_TROOP_INFO
                }, null, -1, AlignType.Screen);
            }
            if (!this.clickHeroInfo)
            {
                this.clickHeroInfo = true;
                Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(80803, this.confSummonGroups.sn, "Click HeroInfo", 0, this.herosn);
            }
        }

        /// <summary>
        /// Box tip filled with the summons needed per box and the boxes the server says are left.
        /// </summary>
        private void OnRect_BoxBtn(object obj)
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_reward_title_001", new object[0]), string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_010", new object[0]), this.confSummonGroups.getGiftNum, this.serverData.leftAnniversaryBoxs), new Vector2(this.BoxIconImage.transform.position.x + 0.2f, this.BoxIconImage.transform.position.y + 0.2f), 0f, false);
        }

        /// <summary>
        /// Groups with mutex 1 or 2 show only the base rate section; every other group adds the
        /// month and secret rate sections, each filled from its own config value.
        /// </summary>
        private void OnDropTipBtn(object obj)
        {
            if (this.confSummonGroups.mutex == 1 || this.confSummonGroups.mutex == 2)
            {
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle, new object[0]), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc, new object[0]), this.confSummonGroups.rateTipsValue), "", "", "", "", new Vector2(this.DropTipBtn.transform.position.x + 1.2f, this.DropTipBtn.transform.position.y - 0.2f), 1f);
            }
            else
            {
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle, new object[0]), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc, new object[0]), this.confSummonGroups.rateTipsValue), LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateTitle, new object[0]), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateDesc, new object[0]), this.confSummonGroups.monthRateValue), LanguageManager.Instance.GetLanguageText(this.confSummonGroups.secretRateTitle, new object[0]), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.secretRateDesc, new object[0]), this.confSummonGroups.secretRateValue), new Vector2(this.DropTipBtn.transform.position.x + 1.2f, this.DropTipBtn.transform.position.y - 0.2f), 1f);
            }
            if (!this.clickDropTip)
            {
                this.clickDropTip = true;
                Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(80803, this.confSummonGroups.sn, "Click DropTip", 0, 0);
            }
        }

        /// <summary>
        /// Returns true when the player holds at least costGem gems. Otherwise it shows the
        /// insufficient-gems dialog and returns false, so the caller stops. The dialog's OK opens
        /// the gem shop, hides this window and reopens it when the shop closes.
        /// </summary>
        private bool GemIsEnu(int costGem)
        {
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = delegate ()
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = delegate ()
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_SummonAnniversaryInfo, null, null, -1, AlignType.Screen);
                        }
                    }, null, -1, AlignType.Screen);
                    WindowManager.HideWindow(HotWindowType.Window_SummonAnniversaryInfo);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12", new object[0]),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13", new object[0]),
                OpenType = OpenTwiceNotarizeType.GemConfirm,
                OKID = "insufficient_gems_panel_btn_001"
            }, null, -1, AlignType.Screen);
            return false;
        }

        /// <summary>
        /// Fills the lower panel for the snapped id. A hero shows its name, relation icon, star
        /// count and attack, defence and HP at maxTitle and the last titleLv, plus its family icon.
        /// A troop shows the troop property panel instead. Stars are shown one per level: star 3
        /// lights the first three of five.
        /// </summary>
        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            this.herosn = this.GetDataByIndex(listView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(this.herosn);
            if (confHero != null)
            {
                this.Rect_TroopProperty.gameObject.SetActive(false);
                this.Rect_Hero_Att2.SetActive(true);
                this.AtkTxt.transform.parent.gameObject.SetActive(true);
                this.HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ViceAbility, string.Format("{0}_1", confHero.relation), null);
                this.m_needUnload.AddUnloadSprite(IconType.ViceAbility);
                for (int i = 0; i < 5; i++)
                {
                    this.StarList[i].SetActive(i < confHero.star);
                }
                int maxTitleLv = confHero.titleLv[confHero.titleLv.Length - 1];
                this.NameTxt.text = LanguageManager.Instance.GetLanguageText(confHero.name, new object[0]);
                this.AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
                this.DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
                this.HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
                // A family of 0 or below hides the family icon. Otherwise the icon is set and its
                // click handler gets this confHero as its parameter for OnFamilyClick.
                if (confHero.family <= 0)
                {
                    this.Family_Rect.SetActive(false);
                    return;
                }
                this.Family_Rect.SetActive(true);
                ConfFamily confFamily = ConfFamily.Get(confHero.family);
                this.Image_FamilyIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Family, confFamily.icon, null);
                this.m_needUnload.AddUnloadSprite(IconType.Family);
                UIEventListener.Get(this.Image_FamilyIcon.gameObject, confHero).onClickWithParam = new UIEventListener.ParamDelegate(this.OnFamilyClick);
                return;
            }
            else
            {
                this.Rect_TroopProperty.gameObject.SetActive(true);
                this.Rect_Hero_Att2.SetActive(false);
                this.AtkTxt.transform.parent.gameObject.SetActive(false);
                ConfTroops confTroops = ConfTroops.Get(this.herosn);
                this.HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ViceAbility, string.Format("{0}_1", confTroops.relation), null);
                this.m_needUnload.AddUnloadSprite(IconType.ViceAbility);
                for (int j = 0; j < 5; j++)
                {
                    this.StarList[j].SetActive(j < confTroops.star);
                }
                this.Rect_TroopProperty.Init(confTroops);
                this.NameTxt.text = LanguageManager.Instance.GetLanguageText(confTroops.name, new object[0]);
                return;
            }
        }

        /// <summary>
        /// Builds the family tip: a general description, bonusDes2, then one bullet for each
        /// non-empty bonus. Family 10 fills bonus1 with rates and a label from constants. The rate
        /// list is picked by ManaSpeed from four keys, so ManaSpeed must be 0 to 3, and that list
        /// needs at least five entries.
        /// </summary>
        private void OnFamilyClick(GameObject go, object parameter)
        {
            ConfHero confHero = parameter as ConfHero;
            if (confHero == null)
            {
                return;
            }
            ConfFamily confFamily = ConfFamily.Get(confHero.family);
            if (confFamily != null)
            {
                string tipText = string.Empty;
                tipText = LanguageManager.Instance.GetLanguageText("family_tip_description", new object[0]) + "\r\n\n" + LanguageManager.Instance.GetLanguageText(confFamily.bonusDes2, new object[0]) + "\r\n";
                if (confFamily.sn == 10)
                {
                    string[] rateKeys = new string[]
                    {
                        "DRAGONSLAYER_GEM_SKILL_VFAST_RATE",
                        "DRAGONSLAYER_GEM_SKILL_FAST_RATE",
                        "DRAGONSLAYER_GEM_SKILL_AVG_RATE",
                        "DRAGONSLAYER_GEM_SKILL_SLOW_RATE"
                    };
                    List<string> stringArr = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
                    int manaSpeed = ConfigExtend.ManaSpeed(confHero);
                    List<int> integerArr = ConfigExtend.GetIntegerArr(ConfConstants.Get(rateKeys[manaSpeed]));
                    // The label index is star minus 3, clamped to the list: star 5 with three
                    // labels picks index 2, and star 2 picks index 0.
                    int index = Mathf.Clamp(confHero.star - 3, 0, stringArr.Count - 1);
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        tipText += "\r\n· ";
                        tipText += string.Format(LanguageManager.Instance.GetLanguageText(confFamily.bonus1, new object[0]), new object[]
                        {
                            integerArr[1],
                            integerArr[2],
                            integerArr[3],
                            integerArr[4],
                            stringArr[index]
                        });
                    }
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        tipText += "\r\n· ";
                        tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus2, new object[0]);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        tipText += "\r\n· ";
                        tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus1, new object[0]);
                    }
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        tipText += "\r\n· ";
                        tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus2, new object[0]);
                    }
                }
                // The family tip opens at a fixed position rather than beside the icon.
                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(confFamily.name, new object[0]), tipText, new Vector2(254f, -271f));
            }
        }

        /// <summary>
        /// Builds the card for a carousel index. Indexes outside 0 to mPageCount-1 return null,
        /// which ends the list. Ids with hero config use the ItemHero prefab and the rest use
        /// ItemTroop, so both prefab names must exist in the list view.
        /// </summary>
        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= this.mPageCount)
            {
                return null;
            }
            this.HeroId = this.GetDataByIndex(pageIndex);
            LoopListViewItem2 result;
            if (ConfHero.Get(this.HeroId) != null)
            {
                LoopListViewItem2 loopListViewItem = listView.NewListViewItem("ItemHero");
                loopListViewItem.GetComponent<SummonCardItem>().Init(this.HeroId, this.confSummonGroups.sn, false);
                result = loopListViewItem;
            }
            else
            {
                LoopListViewItem2 loopListViewItem = listView.NewListViewItem("ItemTroop");
                loopListViewItem.GetComponent<SummonTroopItem>().Init(this.HeroId, this.confSummonGroups.sn);
                result = loopListViewItem;
            }
            return result;
        }

        /// <summary>
        /// Maps a carousel index to an id through SummonModel. Mutex 1 mixes the group's heroes
        /// with its troop group, mutex 2 uses only the troop group, and every other value uses the
        /// group's heroes.
        /// </summary>
        private int GetDataByIndex(int pageIndex)
        {
            if (this.confSummonGroups.mutex == 1)
            {
                return Singleton<global::SummonModel>.Instance.GetGroupHeroAndTroopIndex(pageIndex, this.confSummonGroups.sn, this.confSummonGroups.troopGroupId);
            }
            if (this.confSummonGroups.mutex == 2)
            {
                return Singleton<global::SummonModel>.Instance.GetGroupTroopIndex(pageIndex, this.confSummonGroups.troopGroupId);
            }
            return Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(pageIndex, this.confSummonGroups.sn);
        }

        /// <summary>
        /// Each frame it scales every shown card to 1 minus its distance from the snap centre over
        /// 1000, clamped to 0.5 to 1: 200 away gives 0.8 and 600 away gives 0.5. Effects scale 1.5
        /// times that. Hero cards switch canvas order to 24 above 0.9 and to 23 at 0.5, and keep
        /// their order in between.
        /// </summary>
        private void LateUpdate()
        {
            if (!base.ViewRoot.activeSelf)
            {
                return;
            }
            this.mLoopListView.UpdateAllShownItemSnapData();
            int shownItemCount = this.mLoopListView.ShownItemCount;
            for (int i = 0; i < shownItemCount; i++)
            {
                LoopListViewItem2 shownItemByIndex = this.mLoopListView.GetShownItemByIndex(i);
                SummonCardItem cardItem = shownItemByIndex.GetComponent<SummonCardItem>();
                if (cardItem)
                {
                    float scale = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 1000f;
                    scale = Mathf.Clamp(scale, 0.5f, 1f);
                    cardItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
                    cardItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);
                    cardItem.UpdateColor(scale);
                    if (scale > 0.9f)
                    {
                        cardItem.UpdateCanvas(24);
                    }
                    if (scale <= 0.5f)
                    {
                        cardItem.UpdateCanvas(23);
                    }
                }
                else
                {
                    // Items without SummonCardItem are read as troop cards and must carry
                    // SummonTroopItem. Their effect fades over 500 units: 200 away gives alpha
                    // 0.6, and 500 or more gives 0.
                    SummonTroopItem troopItem = shownItemByIndex.GetComponent<SummonTroopItem>();
                    float scale = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 1000f;
                    scale = Mathf.Clamp(scale, 0.5f, 1f);
                    troopItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
                    troopItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);
                    troopItem.UpdateColor(scale);
                    float effectAlpha = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 500f;
                    effectAlpha = Mathf.Clamp(effectAlpha, 0f, 1f);
                    troopItem.EffectObj.GetComponent<CanvasGroup>().alpha = effectAlpha;
                }
            }
            // Five seconds after the last drag or step it snaps to the next index, unless hero
            // info paused it or auto-run is off. The timer restarts on each step.
            if (Time.unscaledTime - this.DragTime > 5f && !this.IsStopAutoRun && canAutoRun)
            {
                this.DragTime = Time.unscaledTime;
                this.mLoopListView.SetSnapTargetItemIndex(this.mLoopListView.CurSnapNearestItemIndex + 1);
            }
            // About once per second, 1000 ms are taken off the box cooldown and the remaining
            // whole seconds are shown: 3500 becomes 2500 and shows 2 seconds. A late tick still
            // takes exactly 1000. When the cooldown reaches zero the text returns to
            // "0/getGiftNum".
            if (Time.unscaledTime - this.oldTime >= 1f)
            {
                this.oldTime = Time.unscaledTime;
                if (this.serverData.epicBoxCdTime > 0L)
                {
                    this.serverData.epicBoxCdTime -= 1000L;
                    this.Slider_Box.value = 0f;
                    this.Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int)(this.serverData.epicBoxCdTime / 1000L));
                    if (this.serverData.epicBoxCdTime <= 0L)
                    {
                        this.Text_BoxProgressNums.text = string.Format("{0}/{1}", 0, this.confSummonGroups.getGiftNum);
                    }
                }
            }
        }

        /// <summary>
        /// Starting a drag restarts the auto-advance timer and records the pointer's x position.
        /// </summary>
        private void OnBeginDrag()
        {
            this.DragTime = Time.unscaledTime;
            this.startPosX = UnityUtil.GetInputPos().x;
        }

        private void OnDraging()
        {
        }

        /// <summary>
        /// Picks the snap target when a drag ends. With no shown nearest item the snap data is
        /// cleared, and a velocity under 60 stays on the nearest card. Otherwise the nearest card's
        /// left-top corner and the velocity's sign decide. Corner right of the origin: positive
        /// velocity goes back one, else it stays. Corner at the origin: positive goes back one,
        /// negative goes forward one. Corner left of it: positive stays, negative goes forward, so
        /// velocity -200 with the corner at -30 picks the next card.
        /// </summary>
        private void OnEndDrag()
        {
            this.startPosX -= UnityUtil.GetInputPos().x;
            float x = this.mLoopListView.ScrollRect.velocity.x;
            int curSnapNearestItemIndex = this.mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 shownItemByItemIndex = this.mLoopListView.GetShownItemByItemIndex(curSnapNearestItemIndex);
            if (shownItemByItemIndex == null)
            {
                this.mLoopListView.ClearSnapData();
                return;
            }
            if (Mathf.Abs(x) < 60f)
            {
                this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
                return;
            }
            Vector3 itemCornerPosInViewPort = this.mLoopListView.GetItemCornerPosInViewPort(shownItemByItemIndex, ItemCornerEnum.LeftTop);
            if (itemCornerPosInViewPort.x > 0f)
            {
                if (x > 0f)
                {
                    this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
                    return;
                }
                this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
                return;
            }
            else
            {
                if (itemCornerPosInViewPort.x >= 0f)
                {
                    if (x > 0f)
                    {
                        this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
                        return;
                    }
                    this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
                    return;
                }
                else
                {
                    if (x > 0f)
                    {
                        this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
                        return;
                    }
                    this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the three guide steps added in OnOpen, clears the window's recorded resources
        /// and stops listening for SUMMON_AUTO_RUN.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            Singleton<GuideManager>.Instance.Remove(120004);
            Singleton<GuideManager>.Instance.Remove(160004);
            Singleton<GuideManager>.Instance.Remove(1051004);
            base.OnCloseClearRes();
            NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", this.OnAutoRun);
        }
    }
}
