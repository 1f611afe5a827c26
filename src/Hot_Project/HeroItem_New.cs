/*
 * Drives one hero card in the hero lists. A wrapper object is bound to a MonoSkin prefab instance,
 * caches its child widgets and wires the button handlers, and IniUI then fills the card from a
 * HeroData for one OpenHeroInfoType. IniUI decides what to draw: frame, talent, family or realm
 * icon, stars and rank marks, team tags and level. For the given view type it also decides whether
 * the card is blocked with a reason text, highlighted, or offers the info and remove buttons. Taps
 * go to OnClickHero, which reads the hero and type saved by the last IniUI call, updates selection
 * lists held as statics on other windows and passes the hero to the stored callback. Cards are
 * reused through the wrapper stored on the skin, so IniUI sets widget states explicitly, and a
 * late asynchronous icon load checks that the hero is unchanged before it is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Plain C# wrapper, not a component: its widget fields are filled only by SetMonoSkin, and the
    /// instance stays reachable through the skin's bindData so that later lookups on the same
    /// object return this same wrapper.
    /// </summary>
    public class HeroItem_New 
    {
        /// <summary>
        /// Id of the hero shown, or 0 when the card is empty; ShowWorldBossBuffInfo matches usage
        /// records against it.
        /// </summary>
        public int ID
        {
            get
            {
                if (HeroData != null)
                {
                    return HeroData.ID;
                }

                return 0;
            }
        }

        /// <summary>
        /// Skin this wrapper is bound to; gameObject and transform are copied from it in
        /// SetMonoSkin so the rest of the class can use them like a component's own.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Widget references are resolved by node name in SetMonoSkin, and a few node names differ
        /// from the field names, such as Image_AvatarFrame, which is read from the evolution frame
        /// node.
        /// </summary>
        public GameObject Rect_New;
        public GameButton GameButton_HeroInfo;
        public GameButton GameButton_VersionTip;
        public Image Image_Bg;
        public Image Image_AvatarBg;
        public Image Image_AvatarFrame;
        public Image Image_HeroIcon;
        public GameObject Image_Team;
        public TextMeshProUGUI Text_Team;
        public RectTransform blackRankTf;
		public GameObject Image_TalentLevel;

        /// <summary>
        /// Rank mark arrays are built in SetMonoSkin from the individual fields further down.
        /// Image_BlackStar and Image_YellowStar are walked with one loop counter, so they must keep
        /// equal length (four each), and the same holds for the two break arrays (one each).
        /// </summary>
        public Image[] Image_BlackStar;
        public Image[] Image_YellowStar;
        public Image[] Image_BreakBgStar;
        public Image[] Image_BreakStar;

        public TextMeshProUGUI Text_TalentLevel;
        public TextMeshProUGUI Text_HeroLevel;
        public TextMeshProUGUI Text_HeroName;
        public TextMeshProUGUI Text_PowerNums;
        /// <summary>
        /// Five star images; IniUI shows the first ConfHero.star of them and hides the rest.
        /// </summary>
        public Image[] Image_Stars;
        public GameObject Image_NoData;
        public GameObject Image_NoTouch;
        public GameButton Image_NoDataBtn;
        public TextMeshProUGUI Text_NoTouch;
        public GameButton GameButton_Question;
        public GameButton GameButton_Down;
        public GameObject Rect_Effect;
        public GameObject Rect_ExpCard;
        public Image Image_TalentBg;
        public Image Image_TalentIcon;
        public Image FamilyIcon;
        public Image Image_AssistIcon;
        /// <summary>
        /// Hero from the last IniUI call, null for an empty slot; the click handlers and the async
        /// icon callback read it, so they always act on the most recent fill.
        /// </summary>
        private HeroData HeroData;
        /// <summary>
        /// View type from the last IniUI call; it picks the branch OnClickHero takes and gates
        /// DownTeam and ClickNoData.
        /// </summary>
        private OpenHeroInfoType openHeroInfoType;
        /// <summary>
        /// Per-fill callback that receives the hero, or null from DownTeam; several click branches
        /// do nothing at all when it is null.
        /// </summary>
        private Action<HeroData> ClickAciton;
        /// <summary>
        /// Public no-argument callback set by the owner; it fires only in the star info view, from
        /// the empty-slot button or from a tap on a hero.
        /// </summary>
        public Action ClickNoDataAction;
        private GameObject effect;
        private HeroData changedata;
        /// <summary>
        /// Special attack config sn from IniUI, passed to the class and element filters when a hero
        /// is judged for a team.
        /// </summary>
        private int mSpecialAttackSn;
        /// <summary>
        /// Mirrors whether Rect_Effect is shown; only ShowEffect writes it, and the level-up click
        /// path reads it as "this hero is already selected".
        /// </summary>
        private bool _effectState = false;

        public Image Image_ColorBlindness;
        /// <summary>
        /// World boss bonus panel: RectBuffInfo is the container, RectBuff and RectDebuff are the
        /// sign icons and Text_BuffTip holds the percentage, all set by ShowBuffByValue.
        /// </summary>
        public GameObject RectBuffInfo;
        public GameObject RectBuff;
        public GameObject RectDebuff;
        public TextMeshProUGUI Text_BuffTip;

        public GameObject RectUpArrow;

        public Image Image_BalanceIcon;

        /// <summary>
        /// Super element badge and its used-over-maximum counter, shown only for one team id in
        /// IniUI.
        /// </summary>
        public Image Image_SuperElement;
        public TextMeshProUGUI Text_UseCount;


        public Image Image_B1;
        public Image Image_B2;
        public Image Image_B3;
        public Image Image_B4;
        public Image Image_Y1;
        public Image Image_Y2;
        public Image Image_Y3;
        public Image Image_Y4;
        public Image Image_BreakBg1;
        public Image Image_Break1;
        public Image Image_Star1;
        public Image Image_Star2;
        public Image Image_Star3;
        public Image Image_Star4;
        public Image Image_Star5;

        /// <summary>
        /// Collects the icon type of each sprite loaded for this card, one entry per load, so that
        /// ReplaceAssetManager.UnloadAll can release them together from this table.
        /// </summary>
        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        /// <summary>
        /// Card prefab shared by all instances; loaded on the first GetHeroItem call and reused by
        /// every later one.
        /// </summary>
        private static GameObject prefab;
        /// <summary>
        /// Leaves every widget field null; SetMonoSkin must run before IniUI or any handler is
        /// used.
        /// </summary>
        public HeroItem_New()
        {

        }

        public TextMeshProUGUI Text_LoadingTip;

        /// <summary>
        /// When the object carries no MonoSkin the wrapper stays unbound, with all widget fields
        /// null.
        /// </summary>
        public HeroItem_New(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public HeroItem_New(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Binds this wrapper to the skin, resolves each widget by its node name, wires the button
        /// handlers and groups the mark images into the arrays that IniUI loops over. It can be run
        /// again on the same skin, because the four main buttons are cleared before their handlers
        /// are added.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing the wrapper in bindData first lets GetByComponent find it for this skin
            // later instead of building a second wrapper.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            Rect_New = monoSkin.GetGameObject("Rect_New");
            GameButton_HeroInfo = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo");
            GameButton_VersionTip = monoSkin.GetComponentInMonoSkin<GameButton>("Gamebutton_VersionTip");
            Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            Image_AvatarBg = monoSkin.GetComponentInMonoSkin<Image>("Image_AvatarBg");
            Image_HeroIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_HeroIcon");
            Image_Team = monoSkin.GetGameObject("Image_Team");
            Text_Team = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Team");
            blackRankTf = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_blackRankTf");

            Image_B1 = monoSkin.GetComponentInMonoSkin<Image>("Image_B1");
            Image_B2 = monoSkin.GetComponentInMonoSkin<Image>("Image_B2");
            Image_B3 = monoSkin.GetComponentInMonoSkin<Image>("Image_B3");
            Image_B4 = monoSkin.GetComponentInMonoSkin<Image>("Image_B4");
            Image_Y1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Y1");
            Image_Y2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Y2");
            Image_Y3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Y3");
            Image_Y4 = monoSkin.GetComponentInMonoSkin<Image>("Image_Y4");
            Image_BreakBg1 = monoSkin.GetComponentInMonoSkin<Image>("Image_BreakBg1");
            Image_Break1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Break1");

            Image_TalentLevel = monoSkin.GetGameObject("Image_TalentLevel");
            Text_TalentLevel = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TalentLevel");
            Text_HeroLevel = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroLevel");
            Text_HeroName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroName");
            Text_PowerNums = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_PowerNums");
            Image_AvatarFrame = monoSkin.GetComponentInMonoSkin<Image>("Image_EvolutionFrame");

            Image_Star1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star1");
            Image_Star2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star2");
            Image_Star3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star3");
            Image_Star4 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star4");
            Image_Star5 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star5");

            Image_NoData = monoSkin.GetGameObject("Image_NoData");
            Image_NoTouch = monoSkin.GetGameObject("Image_NoTouch");
            Image_NoDataBtn = monoSkin.GetComponentInMonoSkin<GameButton>("Image_NoDataBtn");
            Text_NoTouch = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_NoTouch");
            GameButton_Question = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Question");
            GameButton_Down = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Down");
            Rect_Effect = monoSkin.GetGameObject("Rect_Effect");
            Rect_ExpCard = monoSkin.GetGameObject("Rect_ExpCard");
            Image_TalentBg = monoSkin.GetComponentInMonoSkin<Image>("Image_TalentBg");
            Image_TalentIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_TalentIcon");
            Image_AssistIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_AssistIcon");
            FamilyIcon = monoSkin.GetComponentInMonoSkin<Image>("FamilyIcon");
            Image_ColorBlindness = monoSkin.GetComponentInMonoSkin<Image>("Image_ColorBlindness");
            // Both of these nodes are reached through their Transform and dereferenced at once, so
            // the prefab has to contain them for binding to finish.
            RectUpArrow = monoSkin.GetComponentInMonoSkin<Transform>("Rect_UpArrow").gameObject;
            RectBuff = monoSkin.GetGameObject("Image_Buff");
            RectDebuff = monoSkin.GetGameObject("Image_Debuff");
            RectBuffInfo = monoSkin.GetComponentInMonoSkin<Transform>("Rect_BuffInfo").gameObject;
            Text_BuffTip = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Info");

            Image_BalanceIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_BalanceIcon");
            Image_SuperElement = monoSkin.GetComponentInMonoSkin<Image>("Image_SuperElement");
            Text_UseCount = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_UseCount");

            Text_LoadingTip = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LoadingTip");

            // Clearing before adding keeps exactly one handler on each button even when the same
            // skin is bound more than once.
            GameButton_HeroInfo.onEnableClick.RemoveAllListeners();
            GameButton_HeroInfo.onEnableClick.AddListener(OnClickHero);
            GameButton_Question.onEnableClick.RemoveAllListeners();
            GameButton_Question.onEnableClick.AddListener(ShowHeroInfo);
            GameButton_Down.onEnableClick.RemoveAllListeners();
            GameButton_Down.onEnableClick.AddListener(DownTeam);
            Image_NoDataBtn.onEnableClick.RemoveAllListeners();
            Image_NoDataBtn.onEnableClick.AddListener(ClickNoData);

            // Each array follows display order: index i is mark i+1, which IniUI compares against
            // counts such as maxTitle, rank, breakCount and star.
            Image_BlackStar = new Image[] { Image_B1, Image_B2, Image_B3, Image_B4 };   //灰黑分布
            Image_YellowStar = new Image[] { Image_Y1, Image_Y2, Image_Y3, Image_Y4 };  //灰变黄分布
            Image_BreakBgStar = new Image[] { Image_BreakBg1};  //晋升背景分布
            Image_BreakStar = new Image[] { Image_Break1};  //晋升分布
            Image_Stars = new Image[] { Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5 };  //星星分布


            // The version tip button is looked up with a null check, so its handler is wired only
            // when the node was found.
            if (GameButton_VersionTip != null)
            {
                GameButton_VersionTip.onEnableClick.AddListener(OnClickTip);
            }
        }

        void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(m_unloadTable);
        }
        /// <summary>
        /// Instantiates a card under parent and returns its wrapper. The prefab path is resolved
        /// and loaded once into the static prefab, and later calls reuse that object.
        /// GetByComponent then finds the wrapper already bound to the new instance's skin or
        /// creates and binds one.
        /// </summary>
        public static HeroItem_New GetHeroItem(GameObject parent)
        {
            if (prefab == null)
            {
                prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_EditTeam/HeroItem_New"));
            }
            var go = UGUIHelper.AddChild(parent, prefab, true) ;
            return GetByComponent(go);
        }

        /// <summary>
        /// Vertical step between consecutive rank and break marks, and also the per-mark height
        /// used to size blackRankTf.
        /// </summary>
        private const int RECT_IMAGE_BREAK_BG_POS_INTERSPACE = 15;
        /// <summary>
        /// Team id from the last IniUI call; ShowHeroInfo forwards it to the hero info window.
        /// </summary>
        private int CurteamID = 0;
        /// <summary>
        /// Fills the card for one hero and view type. The order is: reset transient state and store
        /// the arguments, handle the empty slot, load the config-driven visuals, team tags and
        /// level text, lay out stars and rank marks, evaluate the type-specific blocking rules that
        /// drive the click, remove and blocked overlays, and finally register guide anchors and the
        /// color-blind badge. limitStar defaults to Int32.MaxValue, so the star checks block
        /// nothing unless a limit is passed. buffList, superElementLimitColor and the assist limits
        /// matter only to the views that read them.
        /// </summary>
        public void IniUI(HeroData heroData, OpenHeroInfoType type, bool showteam = true, int limitStar = Int32.MaxValue, Action<HeroData> action = null, int specialAttackSn = 0, HeroUseType useType = HeroUseType.NONE, List<QuestBuffVO> buffList = null, int CurteamID = 0, int superElementLimitColor = 0, AssistLimitType assistLimitType = AssistLimitType.None, int assistLimitValue = 0)
        {
            // These resets run before any early return, so a reused card never keeps the previous
            // hero's buff panel or highlight.
            RectBuffInfo.SetActive(false);
            this.GameButton_HeroInfo.enabled = true;
            ShowEffect(false);
            // Stored before the null check, so the click handlers and ID also see an empty slot as
            // empty.
            this.HeroData = heroData;
            this.openHeroInfoType = type;
            this.ClickAciton = action;
            this.mSpecialAttackSn = specialAttackSn;
            this.CurteamID = CurteamID;

            // Empty slot: only the no-data placeholder stays visible, with the name area, buttons,
            // overlay and all star and rank marks hidden. Taps then reach only the placeholder
            // button, which routes to ClickNoData.
            if (heroData == null)
            {
                Rect_New.SetActive(false);
                Image_NoData.SetActive(true);
                GameButton_HeroInfo.gameObject.SetActive(false);
                GameButton_Question.gameObject.SetActive(false);
                Image_NoTouch.gameObject.SetActive(false);
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i].gameObject.SetActive(false);
                }

                // One loop hides both rank arrays, which relies on them having the same length.
                for (int i = 0; i < Image_BlackStar.Length; i++)
                {
                    Image_BlackStar[i].gameObject.SetActive(false);
                    Image_YellowStar[i].gameObject.SetActive(false);
                }
                return;
            }

            // The frame sprite comes from the evolution config, and a hero without one gets no
            // frame.
            if (this.HeroData.ConfHeroEvolve != null)
            {
                Image_AvatarFrame.gameObject.SetActive(true);
                Image_AvatarFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE18, HeroData.ConfHeroEvolve.frameImage);
            }
            else
            {
                Image_AvatarFrame.gameObject.SetActive(false);
            }

            // The relation config supplies the card background, the avatar background and the
            // talent frame below. Without it the method returns here, and the widgets not yet set
            // keep the state of the previous fill.
            ConfRelation confRelation = ConfRelation.Get(heroData.ConfHero.relation);
            if (confRelation == null)
            {
                return;
            }

            // Experience cards (exp == 1) get their own badge and, further down, no rank marks.
            Rect_ExpCard.SetActive(heroData.ConfHero.exp == 1);

            // The new marker shows only in the plain hero list view.
            Rect_New.SetActive(this.HeroData.IsNew && type == OpenHeroInfoType.OpenHeroInfoType);

            // The talent badge needs a class config. It is then shown either in the TotalAffinity
            // view at any rank, or in other views when rank is at least 2 and the talent feature
            // switch is on. Example: a rank 1 hero in the level-up view gives false, and the same
            // hero in TotalAffinity gives true.
            var showTalent = heroData.ConfClass != null && (type == OpenHeroInfoType.HeroInfosTotalAffinity || (heroData.Dhero.rank >= 2 && Singleton<TalentModel>.Instance.TalentSwitch));
            Image_TalentBg.gameObject.SetActive(showTalent);
            Image_TalentIcon.gameObject.SetActive(showTalent);
            // Hidden by default; only the plain list view below can turn the assist marker back
            // on.
            Image_AssistIcon.gameObject.SetActive(false);
            if (showTalent)
            {
                
                // Each load is followed by its own AddUnloadSprite call, so the table holds one
                // entry per loaded sprite.
                Image_TalentBg.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE11, confRelation.heroCardClassBgFrame);
                m_unloadTable.AddUnloadSprite(IconType.TYPE11);
                Image_TalentIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE11, heroData.ConfClass.icon);
                m_unloadTable.AddUnloadSprite(IconType.TYPE11);
            }

            // The star info view decides the family icon with IsHaveFamily, and the other views
            // test the configured family id instead. Both require the family feature switch.
            if (OpenHeroInfoType.OpenHeroStarInfoType == type)
            {
                if (heroData.IsHaveFamily && Singleton<ApplicationModel>.Instance.FamilySwitch)
                {
                    FamilyIcon.gameObject.SetActive(true);
                    var confFamily = ConfFamily.Get(heroData.ConfHero.family);

                    if (confFamily != null)
                    {
                        FamilyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE11, confFamily.icon);
                        m_unloadTable.AddUnloadSprite(IconType.TYPE11);
                    }
                }
                else
                {
                    FamilyIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                if (OpenHeroInfoType.OpenHeroInfoType == type)
                {
                    // In the plain list view, a hero lent as infinite tower assist shows the
                    // assist marker.
                    Image_AssistIcon.gameObject.SetActive(HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID));
                }

                if (heroData.ConfHero.family > 0 && Singleton<ApplicationModel>.Instance.FamilySwitch )
                {
                    var confFamily = ConfFamily.Get(heroData.ConfHero.family);

                    FamilyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE11, confFamily.icon);
                    m_unloadTable.AddUnloadSprite(IconType.TYPE11);
                    FamilyIcon.gameObject.SetActive(true);
                }
                else
                {
                    FamilyIcon.gameObject.SetActive(false);
                }
            }
            
            // This runs after the family branches, so for heroes without a family it overrides
            // their result: a positive realm id shows the realm icon, otherwise the icon is
            // hidden. Example: family 0 and realm 3 show realm 3's icon even in the star info
            // view.
            if (heroData.ConfHero.family == 0)
            {
                if (heroData.ConfHero.realm > 0)
                {
                    ConfRealm confRealm = ConfRealm.Get(heroData.ConfHero.realm);

                    FamilyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE11, confRealm.icon);
                    m_unloadTable.AddUnloadSprite(IconType.TYPE11);
                    FamilyIcon.gameObject.SetActive(true);
                }
                else
                {
                    FamilyIcon.gameObject.SetActive(false);
                }
            }

            // The up arrow marks a hero whose special skill sn appears in the supplied buff list,
            // and one match is enough. It is hidden first so a reused card does not keep it.
            if (RectUpArrow != null)
            {
                RectUpArrow.SetActive(false);

                if (buffList != null && buffList.Count > 0)
                {
                    foreach (var buff in buffList)
                    {
                        if (buff.sn == this.HeroData.ConfHero.specialSkill)
                        {
                            RectUpArrow.SetActive(true);
                            break;
                        }
                    }
                }
            }

            GameButton_HeroInfo.gameObject.SetActive(true);
            // Both backgrounds are taken from the relation config, and each load is recorded for
            // unload.
            Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE5, confRelation.cardFrameImage);
            m_unloadTable.AddUnloadSprite(IconType.TYPE5);
            Image_AvatarBg.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE5, confRelation.avatarBg);
            m_unloadTable.AddUnloadSprite(IconType.TYPE5);
            //检查资源是否在补包里
            if(GlobalConstants.HeroIconAddExist)
            {
                // With HeroIconAddExist set, the icon loads synchronously and the loading text is
                // hidden at once. The version tip then shows when the version model reports no
                // icon resources for the loaded sprite's name.
                Text_LoadingTip.gameObject.SetActive(false);
                Image_HeroIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.TYPE7, heroData.ConfHero.icon);
                if (GameButton_VersionTip != null)
                {
                    GameButton_VersionTip.gameObject.SetActive(Singleton<VersionCompatibilityModel>.Instance.NoHaveHeroIconResources(
                        Image_HeroIcon.sprite.name));
                }
                m_unloadTable.AddUnloadSprite(IconType.TYPE7);
            }
            else
            {
                // Otherwise the icon is fetched asynchronously, and the loading text shows only
                // while the sprite is not yet in the icon dictionary.
                if (AssetItemManager_IconObjectDictionary.Instance.IsSpriteInDictionary(IconType.TYPE7, heroData.ConfHero.icon))
                {
                    Text_LoadingTip.gameObject.SetActive(false);
                }
                else
                {
                    Text_LoadingTip.gameObject.SetActive(true);
                }

                // The requested icon name is captured so the callback can tell whether this card
                // still shows the same hero. A card refilled for another hero before the load
                // finishes ignores the late sprite instead of showing the wrong face.
                var requestedIcon = heroData.ConfHero.icon;
                AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(
                    IconType.TYPE7, requestedIcon, s =>
                    {
                        if (HeroData != null && HeroData.ConfHero.icon == requestedIcon)
                        {
                            cop(s);
                        }
                    }, null);
            }

            // The placeholder is hidden only now, after the hero visuals are set.
            Image_NoData.SetActive(false);


            if (Image_BalanceIcon != null)
            {
                // The balance icon appears only for the two team ids tested here and is hidden for
                // every other team.
                if (CurteamID == 1201 || CurteamID == 1301)
                {
                    Image_BalanceIcon.gameObject.SetActive(true);
                }
                else
                {
                    Image_BalanceIcon.gameObject.SetActive(false);
                }
            }
            

            if (Image_SuperElement != null)
            {
                // The super element badge appears only for this team id and shows times used over
                // the hero's maximum; for example, 2 uses of 3 display "2/3".
                if (CurteamID == 1701)
                {
                    Image_SuperElement.gameObject.SetActive(true);

                    if (Text_UseCount != null)
                    {
                        int useTimes =
                            Singleton<EditTeamNewModel>.Instance.GetQuestSuperElementTeamUsedTimes(heroData.ID);
                        Text_UseCount.text = String.Format("{0}/{1}", useTimes, heroData.SuperElementMaxUseCount);
                    }
                }
                else
                {
                    Image_SuperElement.gameObject.SetActive(false);
                }
            }
            // Team ids that contain this hero. They are used below for the team tag and as the
            // first blocking reason in several views.
            List<int> lists = Singleton<EditTeamNewModel>.Instance.GetHeroInTeamList(heroData.ID);
            if (showteam && lists != null && lists.Count > 0)
            {
                Image_Team.SetActive(true);
                string teamText = string.Empty;
                // At most two ids are listed, with a trailing marker when there are more: [1, 3,
                // 4] becomes "1 3 ..", and [2] stays "2". RemoveRange trims the returned list in
                // place, but its Count stays above zero, so the later checks on lists still see
                // the hero as in a team.
                if (lists.Count > 2)
                {
                    int index = 2;
                    lists.RemoveRange(index, lists.Count - index);
                    teamText = string.Join(" ", lists.ToArray()) + " ..";
                }
                else
                {
                    teamText = string.Join(" ", lists.ToArray());
                }

                // The joined ids go into the localized format as a single argument.
                Text_Team.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroListScript_02", teamText);
            }
            else
            {
                Image_Team.SetActive(false);
            }
            // The displayed level adds breakHeroLevel to the base level; 40 and 5 show 45.
            Text_HeroLevel.text = (heroData.Dhero.level + heroData.Dhero.breakHeroLevel).ToString();
            Text_HeroName.text = LanguageManager.Instance.GetLanguageText(heroData.ConfHero.name);
            // In test pattern the hero's config sn is appended in brackets after the name.
            if (GameConfigManager.Instance.TestPattern)
            {
                Text_HeroName.text += String.Format("[{0}]", heroData.ConfHero.sn);
            }
            Text_PowerNums.text = heroData.FightNum.ToString();
            
            // maxTitle sets how many black rank marks show, rank how many of them carry the yellow
            // overlay, and breakCount how many break marks follow.
            int starnum = heroData.ConfHero.star;
            int blacknum = heroData.ConfHero.maxTitle;
            int yellownum = heroData.Dhero.rank;
            int breakNum = heroData.Dhero.breakCount;

            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i].gameObject.SetActive(starnum > i);
            }

            // Experience cards hide every rank and break mark and their container. The container
            // size and the talent badge position are still computed further down from the same
            // counts.
            if (heroData.ConfHero.exp == 1)
            {
                blackRankTf.gameObject.SetActive(false);

                for (int i = 0; i < Image_BlackStar.Length; i++)
                {
                    Image_BlackStar[i].gameObject.SetActive(false);
                    Image_YellowStar[i].gameObject.SetActive(false);
                }

                for (int i = 0; i < Image_BreakBgStar.Length; i++)
                {
                    Image_BreakBgStar[i].gameObject.SetActive(false);       //隐藏晋升背景分布
                    Image_BreakStar[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // curY ends as the y of the last black mark whose index is below rank, which is
                // the last yellow mark; 0 means no yellow mark was found.
                float curY = 0f;

                blackRankTf.gameObject.SetActive(true);   //非经验卡
                // A black mark shows when its index is below maxTitle and its yellow overlay when
                // the index is below rank. Example: maxTitle 3 and rank 2 show marks 1 to 3 in
                // black, with 1 and 2 yellow.
                for (int i = 0; i < Image_BlackStar.Length; i++)
                {
                    Image_BlackStar[i].gameObject.SetActive(blacknum > i);
                    Image_YellowStar[i].gameObject.SetActive(yellownum > i);

                    if (yellownum > i)
                    {
                        var rectcomp = Image_BlackStar[i].GetComponent<RectTransform>();
                        if (rectcomp != null)
                        {
                            curY = rectcomp.anchoredPosition.y;
                        }
                    }
                }

                // Break marks stack after the last yellow mark in steps of 15: mark i moves to y =
                // curY + (i+1)*15 and keeps its x. Example: the last yellow mark at y = -20 with
                // one break puts it at -5. When curY is 0, either rank 0 or a mark sitting exactly
                // at 0, the prefab positions are left unchanged.
                for (int i = 0; i < Image_BreakBgStar.Length; i++)
                {
                    Image_BreakBgStar[i].gameObject.SetActive(breakNum > i);       //晋升背景分布
                    Image_BreakStar[i].gameObject.SetActive(breakNum > i);
                    if (breakNum > i && curY != 0)
                    {
                        var rectcomp = Image_BreakBgStar[i].GetComponent<RectTransform>();
                        if (rectcomp != null)
                        {
                            rectcomp.anchoredPosition = Vector2.right * rectcomp.anchoredPosition.x +
                                                        Vector2.up * (curY +
                                                                      (i + 1) *
                                                                      RECT_IMAGE_BREAK_BG_POS_INTERSPACE);
                        }

                        var rectcomp_1 = Image_BreakStar[i].GetComponent<RectTransform>();
                        if (rectcomp_1 != null)
                        {
                            rectcomp_1.anchoredPosition = Vector2.right * rectcomp_1.anchoredPosition.x +
                                                          Vector2.up * (curY +
                                                                        (i + 1) *
                                                                        RECT_IMAGE_BREAK_BG_POS_INTERSPACE);
                        }
                    }
                }
            }

            // The container height covers every black and break mark plus a margin; maxTitle 3 and
            // breakCount 1 give (3+1)*15+10 = 70.
            Vector2 sizeDelta = blackRankTf.sizeDelta;
            sizeDelta.y = (blacknum + breakNum) * RECT_IMAGE_BREAK_BG_POS_INTERSPACE + 10;  //这里的10是上下边距
            blackRankTf.sizeDelta = sizeDelta;

            //15是预制体设定的晋升分布纵向偏移的移动距离
            if (breakNum > 0)
            {
               // With breaks, the talent badge moves onto the last break mark. The world position
               // is copied so the badge lands on the mark whatever its parent is. Indexing
               // breakNum - 1 needs breakCount to be no larger than the single break mark.
               var worldPos =  Image_BreakBgStar[breakNum - 1].transform.position;
               Image_TalentLevel.transform.position = worldPos;

               var position = Image_TalentLevel.transform.localPosition;
               position.y += 10;   //不知道为什么设置位置后强制需要Y偏移10 才是原先的位置
               Image_TalentLevel.transform.localPosition = position;
            }
            else if (blacknum > 0)
            {
               // Without breaks the badge is placed on the last black rank mark, when there is
               // one. This needs maxTitle at most 4, because it indexes maxTitle - 1 into four
               // images. This also runs for experience cards.
               var worldPos =  Image_BlackStar[blacknum - 1].transform.position;
               Image_TalentLevel.transform.position = worldPos;

               var position = Image_TalentLevel.transform.localPosition;
               position.y += 10;    //不知道为什么设置位置后强制需要Y偏移10 才是原先的位置
               Image_TalentLevel.transform.localPosition = position;
            }
            
            
            // The badge is visible only when the hero has talents and the talent switch is on, but
            // the count is written even while it is hidden.
            Image_TalentLevel.SetActive(this.HeroData.Dhero.talents.Count > 0 && Singleton<TalentModel>.Instance.TalentSwitch);
            Text_TalentLevel.text = this.HeroData.Dhero.talents.Count.ToString(); 

            GameButton_HeroInfo.IsPlayAnim = true;
            // These three flags start false on every fill and are applied together after the
            // type-specific rules, so a view that sets none of them hides the info button, the
            // remove button and the overlay.
            bool isCanClick = false;
            bool showDownBtn = false;
            bool showNoTouch = false;
            // Level-up view with team tags: the hero stays clickable but is blocked by the first
            // reason that applies, checked in this order: in a team, locked, in the alliance war
            // defence team, evolution-unusable use type, in a tournament team, in a balance team,
            // lent as tower assist.
            if (type == OpenHeroInfoType.HeroLevelUpInfoType && showteam)
            {
                isCanClick = true;
                if (lists != null && lists.Count > 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (heroData.IsLock)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
                    showNoTouch = true;
                    ShowEffect(false);
                }
                else if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_in_war_team_txt");
                    showNoTouch = true;
                }
                else if (useType == HeroUseType.HERO_EVOLUTION_UNUSE)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsModel>.Instance.HeroInToutnamentTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("balance_match_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                    showNoTouch = true;
                }

                // This call comes after the chain, so it overrides the ShowEffect(false) in the
                // locked branch; the highlight follows the hero model's selection whatever the
                // reason.
                ShowEffect(HeroModel.Instance.IsSelectHero(this.HeroData.ID));
            }
            else if (type == OpenHeroInfoType.HeroInfosInfoType && showteam)
            {
                isCanClick = true;
                if (lists != null && lists.Count > 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (heroData.IsLock)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
                    showNoTouch = true;
                }
                else if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_in_war_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsModel>.Instance.HeroInToutnamentTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("balance_match_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                    showNoTouch = true;
                }

                ShowEffect(Window_HeroLevelUpScript.ReturnHeroDatas.Contains(this.HeroData));
            }
            else if (type == OpenHeroInfoType.HeroBreakInfoType && showteam)
            {
                isCanClick = true;
                if (lists != null && lists.Count > 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (heroData.IsLock)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
                    showNoTouch = true;
                }
                else if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_in_war_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsModel>.Instance.HeroInToutnamentTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("balance_match_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                    showNoTouch = true;
                }

                ShowEffect(Window_HeroBreakLevelUp.ReturnHeroDatas.Contains(this.HeroData));
            }
            else if (type == OpenHeroInfoType.OpenHeroInheritance && showteam)
            {
                isCanClick = true;
                if (lists != null && lists.Count > 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (heroData.IsLock)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
                    showNoTouch = true;
                }
                else if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_in_war_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsModel>.Instance.HeroInToutnamentTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("balance_match_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (!Singleton<HeroInheritanceModel>.Instance.CompareRemainData(heroData))
                {
                    if (Singleton<HeroInheritanceModel>.Instance.InheritanceHeroData.Dhero.grade >
                        heroData.Dhero.grade)
                    {
                        Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_break_inherited_03");
                    }
                    else
                    {
                        Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_inherited_title_03");
                    }

                    showNoTouch = true;
                }

                ShowEffect(Singleton<HeroInheritanceModel>.Instance.GetContainState(this.HeroData));
            }
            else if (type == OpenHeroInfoType.OpenHeroUpInfoType)
            {
                ShowEffect(Singleton<EditTeamNewModel>.Instance.OperateDataId == this.HeroData.ID);
                // Team data for the operated team id; its teamId decides which of the rules below
                // apply.
                TeamData tdata = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(
                    Singleton<EditTeamNewModel>.Instance.OperateTeamId);
                if (tdata.teamId == (int) TeamType.WorldBossTeam)
                {
                    ShowWorldBossBuffInfo();
                }

                // Heroes other than the operated one are judged against the type of team being
                // edited, and within each group the first failing rule sets the reason.
                if (showteam)
                {
                    isCanClick = true;
                    if (Singleton<EditTeamNewModel>.Instance.OperateDataId != this.HeroData.ID)
                    {
                        // Normal battle teams need both the class filter and the element filter of
                        // the special attack to pass.
                        if (tdata.teamId >= (int)TeamType.Battle_Normal1 && tdata.teamId < (int)TeamType.Battle_Normal_MAX
                            && (!isTalentClass(mSpecialAttackSn, HeroData) || !isElementColor(mSpecialAttackSn, HeroData)))
                        {
                            Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                            showNoTouch = true;
                        }
                        else if ((tdata.teamId == (int)TeamType.TournamnetTeam || tdata.teamId == (int)TeamType.TournamnetTeam_2)
                            && (!isTournamentElementColor(mSpecialAttackSn, HeroData) || isExpCard(HeroData)))
                        {
                            Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                            showNoTouch = true;
                        }
                        else if ((tdata.teamId == (int)TeamType.BalanceAtkTeam || tdata.teamId == (int)TeamType.BalanceDefTeam)
                            && (!isTournamentElementColor(mSpecialAttackSn, HeroData) || isExpCard(HeroData)))
                        {
                            Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                            showNoTouch = true;
                        }
                        else if (tdata.teamId == (int)TeamType.TournamnetDefTeam || tdata.teamId == (int)TeamType.TournamentDef2Team || tdata.teamId == (int)TeamType.TournamentDef3Team)
                        {
                            if (!isTournamentElementColor(mSpecialAttackSn, HeroData) || isExpCard(HeroData))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (Singleton<EditTeamNewModel>.Instance.IsNewTournamentDefTeamUsed(tdata.teamId, heroData.ID, out int serverid))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                                showNoTouch = true;
                            }
                            else if (heroData.ConfHero.star > limitStar)
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.heroDict.Values.Contains(heroData.ID))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                                showNoTouch = true;
                            }
                        }
                        else if (tdata.teamId == (int)TeamType.TournamentAtkTeam || tdata.teamId == (int)TeamType.TournamentAtk2Team || tdata.teamId == (int)TeamType.TournamentAtk3Team)
                        {
                            if (!isTournamentElementColor(mSpecialAttackSn, HeroData) || isExpCard(HeroData))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (Singleton<EditTeamNewModel>.Instance.IsNewTournamentAtkTeamUsed(tdata.teamId, heroData.ID, out int serverid))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("heroportrait_3v3raidtournament");
                                showNoTouch = true;
                            }
                            else if (heroData.ConfHero.star > limitStar)
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.heroDict.Values.Contains(heroData.ID))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                                showNoTouch = true;
                            }
                        }
                        else if (tdata.teamId == (int)TeamType.SuperElement_Battle && superElementLimitColor != heroData.ConfHero.relation)
                        {
                            Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_superElement_go_to_battle");
                            showNoTouch = true;
                        }
                        else if (tdata.teamId == (int)TeamType.SuperElement_Battle && Singleton<EditTeamNewModel>.Instance.IsQuestSuperElementTeamUsed(heroData.ID, heroData.SuperElementMaxUseCount))
                        {
                            Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_already_use_txt");
                            showNoTouch = true;
                        }
                        else
                        {
                            // For the remaining team types, team id ranges decide which filter
                            // applies, falling back to the star limit and then to membership in
                            // the edited team.
                            if (tdata.teamId >= (int)TeamType.Battle_Normal4 && tdata.teamId < (int)TeamType.Battle_Story1
                                && (!isTalentClass(mSpecialAttackSn, HeroData) || !isElementColor(mSpecialAttackSn, HeroData)))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.teamId >= (int)TeamType.Battle_Relation1 && tdata.teamId < (int)TeamType.Battle_Relation_MAX
                                && (!isTalentClass(mSpecialAttackSn, HeroData) || !isElementColor(mSpecialAttackSn, HeroData)))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.teamId >= (int)TeamType.InfiniteTowerBattleTeamS1 && tdata.teamId < (int)TeamType.InfiniteTowerBattleTeamS1 + 100)
                            {
                                if (!isTalentClass(mSpecialAttackSn, HeroData) || !isElementColor(mSpecialAttackSn, HeroData))
                                {
                                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                    showNoTouch = true;
                                }
                                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                                {
                                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                                    showNoTouch = true;
                                }
                                else if (heroData.ConfHero.star > limitStar)
                                {
                                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                    showNoTouch = true;
                                }
                                else if (tdata.heroDict.Values.Contains(heroData.ID))
                                {
                                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                                    showNoTouch = true;
                                }
                            }
                            else if (tdata.teamId >= (int)TeamType.World_Boss_Hero && tdata.teamId < (int)TeamType.Battle_Normal4 && !isTalentClass(mSpecialAttackSn, HeroData))//World_boss队伍是OperateTeamId
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.teamId == (int)TeamType.QuestChampionAtkTeam && Singleton<EditTeamNewModel>.Instance.IsQuestChampionEventTeamUsed(heroData.ID))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_already_use_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.teamId >= (int)TeamType.MineEventTeamStart && tdata.teamId <= (int)TeamType.MineEventTeamEnd && Singleton<EditTeamNewModel>.Instance.IsMineWarOtherTeamUsed(tdata.teamId, heroData.ID, out int teamIndex))
                            {
                                Text_NoTouch.text = String.Format(LanguageManager.Instance.GetLanguageText("UI_Window_Minewar_hero_in_other_party"), (teamIndex - (int)TeamType.MineEventTeamStart + 1));
                                showNoTouch = true;
                            }
                            else if (tdata.teamId == (int)TeamType.AllianceWarAtkTeam && Singleton<EditTeamNewModel>.Instance.IsAllianceWarAtkTeamUsed(heroData.ID))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_already_use_txt");
                                showNoTouch = true;
                            }
                            else if (heroData.ConfHero.star > limitStar)
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                                showNoTouch = true;
                            }
                            else if (tdata.heroDict.Values.Contains(heroData.ID))
                            {
                                Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                                showNoTouch = true;
                            }
                        }
                    }
                }
                else
                {
                    if (Singleton<EditTeamNewModel>.Instance.OperatePosition != 0)
                    {
                        showDownBtn = true;
                    }
                    else
                    {
                        isCanClick = true;
                    }
                }
            }
            else if (type == OpenHeroInfoType.HeroInfosTotalAffinity)
            {
                isCanClick = true;
                if (lists != null && lists.Count > 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (heroData.IsLock)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_11");
                    showNoTouch = true;
                }
                else if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("alliance_war_hero_in_war_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsModel>.Instance.HeroInToutnamentTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("tournament_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("balance_match_hero_in_team_txt");
                    showNoTouch = true;
                }
                else if (heroData.ConfHero.heroClass == 0)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_disenchant_select_reason_noclass");
                    showNoTouch = true;
                }
                else if (heroData.ConfHero.star < 4)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_disenchant_select_reason_under4star");
                    showNoTouch = true;
                }
                else if (heroData.Dhero.rank > 1)
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_disenchant_select_reason_leveled_002");
                    showNoTouch = true;
                }
                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                    showNoTouch = true;
                }
                ShowEffect(Window_HotHeroBreakUpScript.SelectHeroDatas.Contains(this.HeroData.ID));
            }
            else if (type == OpenHeroInfoType.OpenHeroEvolution)
            {
                isCanClick = true;
                ShowEffect(Singleton<DispatchModel>.Instance.UIModel.HasSameHeroDisplay(this.HeroData));
                Text_NoTouch.SetI18N(DispatchTaskKey.task_detail_hero_be_dispatched);
                showNoTouch = Singleton<DispatchModel>.Instance.IsUseInOtherTask(this.HeroData.ID);
            }
            else if (type == OpenHeroInfoType.OpenAssistChange && showteam)
            {
                isCanClick = true;
                if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerTeam(heroData.ID))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_10");
                    showNoTouch = true;
                }
                else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    if (!Window_ChangeAssistHeroScript.SelectHeroDatas.Contains(heroData.ID))
                    {
                        Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_assist");
                        showNoTouch = true;
                    }
                }
                else if (AssistLimitTypeHelper.IsHeroLimit(heroData, assistLimitType, assistLimitValue))
                {
                    Text_NoTouch.text = LanguageManager.Instance.GetLanguageText("special_team_hero_allowed_txt");
                    showNoTouch = true;
                }
                ShowEffect(Window_ChangeAssistHeroScript.SelectHeroDatas.Contains(heroData.ID));
            }

            // The question button shows for clickable cards, the remove button only for the
            // operated hero, and the overlay when a reason was found. Views whose branch above did
            // not run leave all three hidden.
            GameButton_Question.gameObject.SetActive(isCanClick);
            GameButton_Down.gameObject.SetActive(showDownBtn);
            Image_NoTouch.SetActive(showNoTouch);
            
            // Guide anchors: for the guide hero, the step added depends on how far the current
            // guide id has progressed. The thresholds are tested from the highest down, so only
            // one step is registered. List-view heroes from the guide list each register their own
            // step.
            if (heroData.ConfHero.sn == GuideId.Guide_Hero2)
            {
                if (Singleton<GuideManager>.Instance.Id >= 350001)
                {
                    Singleton<GuideManager>.Instance.Add(360001, gameObject.GetComponent<RectTransform>());
                }
                else if (Singleton<GuideManager>.Instance.Id >= 310001)
                {
                    Singleton<GuideManager>.Instance.Add(320001, gameObject.GetComponent<RectTransform>());
                }
                else if (Singleton<GuideManager>.Instance.Id >= 290003)
                {
                    Singleton<GuideManager>.Instance.Add(290004, gameObject.GetComponent<RectTransform>());
                }
            }
            else if (type == OpenHeroInfoType.HeroInfosInfoType && heroData.ConfHero.sn == GuideId.Guide_HeroList[0])
            {
                Singleton<GuideManager>.Instance.Add(320003, gameObject.GetComponent<RectTransform>());
            }
            else if (type == OpenHeroInfoType.HeroInfosInfoType && heroData.ConfHero.sn == GuideId.Guide_HeroList[1])
            {
                Singleton<GuideManager>.Instance.Add(320004, gameObject.GetComponent<RectTransform>());
            }
            else if (type == OpenHeroInfoType.HeroInfosInfoType && heroData.ConfHero.sn == GuideId.Guide_HeroList[2])
            {
                Singleton<GuideManager>.Instance.Add(320005, gameObject.GetComponent<RectTransform>());
            }
            // Any hero of rank 1 or more registers this guide step unless the guide manager
            // already holds it, so the first card filled becomes its anchor.
            if (heroData.Dhero.rank >= 1)
            {
                if(!Singleton<GuideManager>.Instance.Contains(2000051))
                    Singleton<GuideManager>.Instance.Add(2000051, gameObject.GetComponent<RectTransform>());
            }

            // The color-blind badge needs both the player setting and the application switch. Its
            // sprite name is built from the relation id, so relation 2 loads "2_4_sm", and a
            // missing sprite hides the badge. The unload entry is recorded even when the load
            // returns null.
            if (PlayerModel.Instance.ColorBlindnessSetting && Singleton<ApplicationModel>.Instance.ColorBlindnessClose)
            {
                Image_ColorBlindness.gameObject.SetActive(true);

                var sprite = ReplaceAssetManager.LoadSprite(IconType.ETC, String.Format("{0}_4_sm", heroData.ConfHero.relation));
                if (sprite == null)
                {
                    Image_ColorBlindness.gameObject.SetActive(false);
                }
                else
                {
                    Image_ColorBlindness.sprite = sprite;
                }    
                m_unloadTable.AddUnloadSprite(IconType.ETC);
            }
            else
            {
                Image_ColorBlindness.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Opens the detail window in normal mode for this card's hero and last team id; it does
        /// nothing while a guide runs or when the card is empty.
        /// </summary>
        private void ShowHeroInfo()
        {
            if (Singleton<GuideManager>.Instance.IsGuide)
                return;
            if (HeroData != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
                {
                    HeroData = HeroData,
                    OpenHeroInfoType = OpenHeroInfoType.Open_HEROINFO_TYPE_NORMAL,
                    CurteamID = CurteamID
                });
            }
        }

        /// <summary>
        /// Handles a tap on the card according to the view type of the last fill. A card with the
        /// blocked overlay visible never reaches the per-type logic. Selection views toggle the
        /// hero in a list held by their window, mirror that in the highlight, and then notify the
        /// owner through ClickAciton.
        /// </summary>
        private void OnClickHero()
        {
            //锁定英雄不可点击

            if (Image_NoTouch.activeSelf)
            {
                LogUtil.LogInfo("#Error# Image_NoTouch.activeSelf = ture");
                // Only the dispatch view explains the block with a tip; other views just ignore
                // the tap.
                if (openHeroInfoType == OpenHeroInfoType.OpenHeroEvolution)
                {
                    TipManager.Instance.ShowErrorTip(DispatchTaskKey.task_detail_hero_be_dispatched);
                }
                
                return;
            }

            // The plain list view passes the hero straight to the callback. Every callback here
            // goes through EventHelper.Do.
            if (HeroData != null && openHeroInfoType == OpenHeroInfoType.OpenHeroInfoType)
            {
                EventHelper.Instance.Do(ClickAciton, HeroData);
            }
            else if (openHeroInfoType == OpenHeroInfoType.HeroInfosInfoType)
            {
                // Toggle: a selected hero is deselected without limit checks. A new one is
                // refused, with the highlight left off, once the window reports IsMax or already
                // holds 10 heroes.
                if (ClickAciton != null)
                {
                    //取消代表
                    if (Window_HeroLevelUpScript.ReturnHeroDatas.Contains(HeroData))
                    {
                        ShowEffect(false);
                        Window_HeroLevelUpScript.ReturnHeroDatas.Remove(HeroData);
                    }
                    else
                    {
                        if (Window_HeroLevelUpScript.IsMax)
                        {
                            TipManager.Instance.ShowErrorTip("UI_Window_HeroLevelUp_15");
                            return;
                        }

                        if (Window_HeroLevelUpScript.ReturnHeroDatas.Count >= 10)
                        {
                            TipManager.Instance.ShowErrorTip("select_hero_max_desc_001");
                            return;
                        }
                        ShowEffect(true);
                        Window_HeroLevelUpScript.ReturnHeroDatas.Add(HeroData);
                    }
                    EventHelper.Instance.Do(ClickAciton, HeroData);
                }
            }
            else if (openHeroInfoType == OpenHeroInfoType.HeroBreakInfoType)
            {
                if (ClickAciton != null)
                {
                    // Same toggle and limits as the hero list view, applied to the break window's
                    // list.
                    if (Window_HeroBreakLevelUp.ReturnHeroDatas.Contains(HeroData))
                    {
                        ShowEffect(false);
                        Window_HeroBreakLevelUp.ReturnHeroDatas.Remove(HeroData);
                    }
                    else
                    {
                        if (Window_HeroBreakLevelUp.IsMax)
                        {
                            TipManager.Instance.ShowErrorTip("UI_Window_HeroLevelUp_15");
                            return;
                        }

                        if (Window_HeroBreakLevelUp.ReturnHeroDatas.Count >= 10)
                        {
                            TipManager.Instance.ShowErrorTip("select_hero_max_desc_001");
                            return;
                        }
                        ShowEffect(true);
                        Window_HeroBreakLevelUp.ReturnHeroDatas.Add(HeroData);
                    }
                    EventHelper.Instance.Do(ClickAciton, HeroData);
                }
            }
            else if (openHeroInfoType == OpenHeroInfoType.OpenHeroInheritance)
            {
                if (ClickAciton != null)
                {

                    // Trainer cards are ignored. Inheritance selection only adds: tapping a hero
                    // already selected still notifies the callback but does not remove it here.
                    if (HeroModel.Instance.IsTrainerCard(HeroData))
                        return;
                    if (!Singleton<HeroInheritanceModel>.Instance.GetContainState(HeroData))
                    {
                        ShowEffect(true);
                        Singleton<HeroInheritanceModel>.Instance.AddData(HeroData);
                    }
                    EventHelper.Instance.Do(ClickAciton, HeroData);
                }

            }
            else if (openHeroInfoType == OpenHeroInfoType.HeroLevelUpInfoType)
            {
                // Level-up selection. Trainer cards and the hero being levelled
                // (m_RemainOldHeroData) are ignored. _effectState stands for "already selected",
                // so the limit checks below apply only when adding, and the confirmation dialog
                // never appears for a deselect.
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                if (HeroData.ID == HeroModel.Instance.m_RemainOldHeroData.ID)
                {
                    return;
                }
                // Without enough items, once any full flag is set, an unselected hero is checked.
                // Everything full refuses with a tip. A same-name card while the assistant and
                // main slots are full, or a non-same-name assistant card while the assistant slots
                // are full, is refused, with a tip only for an assistant card when the main slots
                // are not full. Any other hero goes on to the dialog or the callback.
                if (!HeroModel.Instance.IsItemUseEnough)
                {
                    if (HeroModel.Instance.IsAllDataFull || HeroModel.Instance.IsAssistantCardEnough || HeroModel.Instance.IsMainCardEnough)
                    {
                        if (!_effectState)
                        {
                            if (HeroModel.Instance.IsAllDataFull)
                            {
                                TipManager.Instance.ShowErrorTip("hero_evolve_select_notice_001");
                                return;
                            }

                            if ((HeroModel.Instance.IsAssistantCardEnough && HeroModel.Instance.IsSameNameCard(HeroData) && HeroModel.Instance.IsMainCardEnough) ||
                                (HeroModel.Instance.IsAssistantCardEnough && HeroModel.Instance.IsAssistantCard(HeroData) && !HeroModel.Instance.IsSameNameCard(HeroData)))
                            {
                                if (!HeroModel.Instance.IsMainCardEnough && HeroModel.Instance.IsAssistantCard(HeroData))
                                {
                                    TipManager.Instance.ShowErrorTip("hero_evolve_select_notice_002");
                                }
                                return;
                            }
                            else
                            {
                                if (HeroData.Dhero.rank > 1 && !_effectState)
                                {
                                    ShowEvolutionChoice();
                                    return;
                                }
                                EventHelper.Instance.Do(ClickAciton, HeroData);
                                return;
                            }
                        }
                    }
                }
                // With enough items, only non-same-name assistant cards are limited: they are
                // refused when all data or the assistant slots are full and the hero is not
                // already selected.
                if (HeroModel.Instance.IsItemUseEnough)
                {
                    if (!HeroModel.Instance.IsSameNameCard(HeroData) && HeroModel.Instance.IsAssistantCard(HeroData))
                    {
                        if (HeroModel.Instance.IsAllDataFull && !HeroModel.Instance.IsSelectHero(HeroData.ID))
                        {
                            TipManager.Instance.ShowErrorTip("hero_evolve_select_notice_001");
                            return;
                        }

                        if (HeroModel.Instance.IsAssistantCardEnough && !HeroModel.Instance.IsSelectHero(HeroData.ID))
                        {
                            TipManager.Instance.ShowErrorTip("hero_evolve_select_notice_002");
                            return;
                        }

                        if (HeroData.Dhero.rank > 1 && !_effectState)
                        {
                            ShowEvolutionChoice();
                            return;
                        }
                        EventHelper.Instance.Do(ClickAciton, HeroData);
                        return;
                    }
                }

                // Default path: a hero above rank 1 that is not yet selected asks for confirmation
                // first; otherwise the callback runs at once.
                if (HeroData.Dhero.rank > 1 && !_effectState)
                {
                    ShowEvolutionChoice();
                    return;
                }
                EventHelper.Instance.Do(ClickAciton, HeroData);
            }

            //热血机兵分解
            else if (openHeroInfoType == OpenHeroInfoType.HeroInfosTotalAffinity)
            {
                // Disassembly toggle by hero id, with no count limit.
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                //取消代表
                if (Window_HotHeroBreakUpScript.SelectHeroDatas.Contains(HeroData.ID))
                {
                    ShowEffect(false);
                    Window_HotHeroBreakUpScript.SelectHeroDatas.Remove(HeroData.ID);
                }
                else
                {
                    ShowEffect(true);
                    Window_HotHeroBreakUpScript.SelectHeroDatas.Add(HeroData.ID);
                }
                EventHelper.Instance.Do(ClickAciton, HeroData);
            }
            else if (openHeroInfoType == OpenHeroInfoType.OpenHeroUpInfoType)
            {
                // Team editing passes the hero to the callback unless it is a trainer card;
                // disallowed heroes were already stopped by the overlay check at the top.
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                EventHelper.Instance.Do(ClickAciton, HeroData);
            }
            else if (openHeroInfoType == OpenHeroInfoType.OpenHeroStarInfoType)
            {
                // The star info view reports a hero tap through the no-argument ClickNoDataAction
                // rather than through ClickAciton.
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                EventHelper.Instance.Do(ClickNoDataAction);
            }
            else if (openHeroInfoType == OpenHeroInfoType.OpenHeroEvolution)
            {
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                EventHelper.Instance.Do(ClickAciton, HeroData);
            }
            else if (openHeroInfoType == OpenHeroInfoType.OpenAssistChange)
            {
                // Single selection: choosing a new assist hero clears the list first, and tapping
                // the selected hero keeps it selected and still notifies the callback.
                if (HeroModel.Instance.IsTrainerCard(HeroData))
                    return;
                if (!Window_ChangeAssistHeroScript.SelectHeroDatas.Contains(HeroData.ID))
                {
                    ShowEffect(true);
                    Window_ChangeAssistHeroScript.SelectHeroDatas.Clear();
                    Window_ChangeAssistHeroScript.SelectHeroDatas.Add(HeroData.ID);
                }
                EventHelper.Instance.Do(ClickAciton, HeroData); 
            }
        }

        /// <summary>
        /// Empty-slot button; it acts only in the star info view.
        /// </summary>
        private void ClickNoData()
        {
            if (openHeroInfoType == OpenHeroInfoType.OpenHeroStarInfoType)
            {
                EventHelper.Instance.Do(ClickNoDataAction);
            }
        }

        /// <summary>
        /// Asks for confirmation before a high-rank hero is selected. The confirm action only
        /// closes the dialog; the cancel action is the one that passes the hero to ClickAciton and
        /// then closes it, with the button labels given by the two text keys.
        /// </summary>
        private void ShowEvolutionChoice() // 显示进化二次确认弹窗
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                NotarizeAc = () => 
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                CancelAc = () => 
                {
                    EventHelper.Instance.Do(ClickAciton, HeroData);
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolve_btn"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_hero_evolve_tips_desc"),
                NotarizeID = "level_up_high_rarity_btn_001",
                CancelID = "level_up_high_rarity_btn_002",
                OpenType = OpenTwiceNotarizeType.Type_Hero_Evolution,
            });
        }


        /// <summary>
        /// Class filter of a special attack. It is true when the sn has no config or its par1 list
        /// is empty; otherwise the hero's class sn must appear in par1, and a hero without a class
        /// config fails. Example: par1 {3, 5} accepts class 5 and rejects class 4.
        /// </summary>
        public bool isTalentClass(int specialAttackSn, HeroData data)
        {
            ConfSpecialAttack confAttack = ConfSpecialAttack.Get(specialAttackSn);
            if (confAttack != null)
            {

                if (confAttack.par1.Length > 0)
                {
                    if (data.ConfClass != null)
                    {
                        foreach (int heroClass in confAttack.par1)
                        {
                            if (data.ConfClass.sn == heroClass)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Element filter that compares par2 with the hero's relation. A missing config, hero or
        /// hero config passes, and so does an empty par2. Example: par2 {1, 2} accepts relation 2
        /// and rejects relation 4.
        /// </summary>
        public bool isElementColor(int specialAttackSn, HeroData data)
        {
            ConfSpecialAttack confAttack = ConfSpecialAttack.Get(specialAttackSn);
            if (confAttack != null && data != null && data.ConfHero != null)
            {

                if (confAttack.par2.Length > 0)
                {
                    for (int i = 0; i < confAttack.par2.Length; i++)
                    {
                        if (data.ConfHero.relation == confAttack.par2[i])
                        {
                            return true;
                        }
                    }

                }
                else
                {
                    return true;
                }

            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for experience cards, the same exp == 1 test IniUI uses for the experience badge
        /// and for hiding rank marks.
        /// </summary>
        private bool isExpCard(HeroData data)
        {
            if (data.ConfHero.exp == 1)
            {
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// Same rule as isElementColor but reading par3; used for tournament and balance teams.
        /// </summary>
        public bool isTournamentElementColor(int specialAttackSn, HeroData data)
        {
            ConfSpecialAttack confAttack = ConfSpecialAttack.Get(specialAttackSn);
            if (confAttack != null && data != null && data.ConfHero != null)
            {

                if (confAttack.par3.Length > 0)
                {
                    for (int i = 0; i < confAttack.par3.Length; i++)
                    {
                        if (data.ConfHero.relation == confAttack.par3[i])
                        {
                            return true;
                        }
                    }

                }
                else
                {
                    return true;
                }

            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the wrapper already stored in the object's MonoSkin, so one card object maps to
        /// one wrapper across lookups; otherwise it builds one, whose constructor binds itself to
        /// the skin.
        /// </summary>
        public static HeroItem_New GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is HeroItem_New)
            {
                return monoSkin.bindData as HeroItem_New;
            }
            return new HeroItem_New(monoSkin);
        }

        /// <summary>
        /// Shows this hero's world boss bonus from its recorded use count. The panel is turned on
        /// first, and ShowBuffByValue may hide it again for a zero bonus. Nothing happens when the
        /// main info is absent.
        /// </summary>
        private void ShowWorldBossBuffInfo()
        {
            if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo != null)
            {
                RectBuffInfo.SetActive(true);

                if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount.Count > 0)
                {
                    var heroCount = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount;
                    DHeroUseCount useCount = null;
                    // The scan does not stop at a match, so if the id appears more than once the
                    // last record wins.
                    for (int index = 0; index < heroCount.Count; index++)
                    {
                        var tempCount = heroCount[index];
                        if (tempCount.heroId == ID)
                        {
                            useCount = tempCount;
                        }
                    }

                    if (useCount != null)
                    {
                        // Counts above the last row's attackTimes use that row's bonus; with rows
                        // for 0, 1 and 2, a count of 5 takes row 2's bonus. Smaller counts need a
                        // row with exactly that attackTimes, and without one the display is not
                        // updated.
                        int confCount = HotConfTimesBuff.array.Count;
                        if (useCount.count > HotConfTimesBuff.array[confCount - 1].attackTimes)
                        {
                            ShowBuffByValue(HotConfTimesBuff.array[confCount - 1].attackBonus);
                        }
                        else
                        {
                            for (int index = 0; index < HotConfTimesBuff.array.Count; index++)
                            {
                                HotConfTimesBuff conf = HotConfTimesBuff.array[index];
                                if (conf.attackTimes == useCount.count)
                                {
                                    ShowBuffByValue(conf.attackBonus);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        ChargeBuffData();
                    }
                }
                else
                {
                    ChargeBuffData();
                }
            }
        }

        /// <summary>
        /// Fallback for a hero with no recorded uses: it applies the bonus of the first row whose
        /// attackTimes is 0, and leaves the display as it is if no row has 0.
        /// </summary>
        private void ChargeBuffData()
        {
            for (int index = 0; index < HotConfTimesBuff.array.Count; index++)
            {
                if (HotConfTimesBuff.array[index].attackTimes == 0)
                {
                    ShowBuffByValue(HotConfTimesBuff.array[index].attackBonus);
                    break;
                }
            }
        }

        /// <summary>
        /// A positive bonus shows the buff icon and "+20%" for 20. A negative one shows the debuff
        /// icon and "-15%" for -15, with the minus coming from the number itself. Zero hides the
        /// whole panel.
        /// </summary>
        private void ShowBuffByValue(int attackBonus)
        {
            RectBuffInfo.SetActive(Mathf.Abs(attackBonus) != 0);
            RectBuff.SetActive(attackBonus > 0);
            RectDebuff.SetActive(attackBonus < 0);

            if (attackBonus > 0)
            {
                Text_BuffTip.text = String.Format("+{0}%", attackBonus);
            }
            else
            {
                Text_BuffTip.text = attackBonus + "%";
            }
        }

        /// <summary>
        /// The one place that toggles the highlight; keeping _effectState in step lets the level-up
        /// click logic treat the highlight as the selection.
        /// </summary>
        public void ShowEffect(bool isshow)
        {
            _effectState = isshow;
            Rect_Effect.gameObject.SetActive(isshow);
        }

        /// <summary>
        /// Remove button handler: in the team editing view it passes null to ClickAciton instead of
        /// this card's hero, and the cast types that null as HeroData.
        /// </summary>
        private void DownTeam()
        {
            if (openHeroInfoType == OpenHeroInfoType.OpenHeroUpInfoType)
            {
                EventHelper.Instance.Do(ClickAciton, (HeroData)null);
            }
        }

        /// <summary>
        /// Shows the missing-resource tip anchored 0.8 world units below the version tip button.
        /// </summary>
        private void OnClickTip()
        {
            TipManager.Instance.ShowCommonTip(string.Empty,  LanguageManager.Instance.GetLanguageText("hero_blank_tips"), new Vector2(GameButton_VersionTip.transform.position.x, GameButton_VersionTip.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// Target of the async icon load: a null sprite leaves the loading text visible and the
        /// previous icon in place.
        /// </summary>
        private void cop(Sprite sprite)
        {
            if (sprite != null)
            {
                Image_HeroIcon.sprite = sprite;
                Text_LoadingTip.gameObject.SetActive(false);
            }
        }
    }
}
