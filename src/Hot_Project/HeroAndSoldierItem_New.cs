/*
 * Drives one formation slot in the team-editing window, showing a hero, a troop and an artifact in
 * layouts chosen by ShowHeroAndSoldierType. SetMonoSkin looks up the prefab's named children
 * through a MonoSkin and caches them, then AfterSetMonoSkin builds the star array and wires the
 * button and destroy handlers. initUI stores the slot's data, callbacks and position in fields,
 * toggles panels for the chosen type and hands off to InitHero, InitTroops and InitArtifact. Each
 * of those reuses or creates a child item and gives it a callback back into this class, which
 * reports clicks to the caller's Action<int> along with the slot position. A binding must exist
 * before initUI runs, because initUI reads the cached fields without checking them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// The wrapper stores itself in the MonoSkin's bindData, so GetByComponent can return the same
    /// instance for a GameObject instead of binding it again.
    /// </summary>
    public class HeroAndSoldierItem_New
    {
        /// <summary>
        /// The component whose name-based lookups fill every UI field below. It is set only by
        /// SetMonoSkin.
        /// </summary>
        public MonoSkin monoSkin;

        public GameObject gameObject;

        public Transform transform;
        
        public GameObject Rect_Light;

        public GameButton GameButton_NoData;
        
        public GameObject Transform_Hero;

        public GameObject Transform_Troops;

        public GameObject Transform_Artifact;

        public GameObject Rect_TeamCost;

        public Text Text_TeamCost;

        public TextMeshProUGUI Text_Name;

        public GameObject Image_PropertyBg;

        public GameObject Image_NoTouch;

        public ScrollRect Scroll_TroopProperty;

        public GameObject Rect_TroopProperty;

        public GameObject Rect_Buff7;

        public GameObject Rect_Buff6;

        public GameObject Rect_Buff5;

        public GameObject Rect_Buff4;

        public GameObject Rect_Buff3;

        public GameObject Rect_Buff2;

        public GameObject Rect_Buff1;

        public TextMeshProUGUI Text_Buff7;

        public TextMeshProUGUI Text_Buff6;

        public TextMeshProUGUI Text_Buff5;

        public TextMeshProUGUI Text_Buff4;

        public TextMeshProUGUI Text_Buff3;

        public TextMeshProUGUI Text_Buff2;

        public TextMeshProUGUI Text_Buff1;

        public ScrollRect Scroll_LegendTroopProperty;

        public RectTransform Rect_LegendTroopProperty;

        public RectTransform Rect_TroopTalentAttribute;

        public TextMeshProUGUI Text_LegendTroopBuff7;

        public TextMeshProUGUI Text_LegendTroopBuff6;

        public TextMeshProUGUI Text_LegendTroopBuff5;

        public TextMeshProUGUI Text_LegendTroopBuff4;

        public TextMeshProUGUI Text_LegendTroopBuff3;

        public TextMeshProUGUI Text_LegendTroopBuff2;

        public TextMeshProUGUI Text_LegendTroopBuff1;

        public Image Image_LegendTroopTalent1;

        public Image Image_LegendTroopTalent2;

        public TextMeshProUGUI Text_LegendTroopBuff10;

        public TextMeshProUGUI Text_LegendTroopBuff9;

        public TextMeshProUGUI Text_LegendTroopBuff8;

        public TextMeshProUGUI Text_LegendTroopTalentSkillRate;

        public Image Image_LegendTroopTalentSkillIcon;

        public GameObject Rect_ArtifactProperty;

        public GameObject Image_Star1;

        public GameObject Image_Star2;

        public GameObject Image_Star3;

        public GameObject Image_Star4;

        public GameObject Image_Star5;

        /// <summary>
        /// Filled by AfterSetMonoSkin with Image_Star1 to Image_Star5 in that order. InitArtifact
        /// turns on a prefix of this array.
        /// </summary>
        public GameObject[] Rect_Stars;

        public TextMeshProUGUI Text_Level;

        public TextMeshProUGUI Text_Rank;

        public TextMeshProUGUI Text_Power;

        public GameObject Rect_Assist;

        public GameButton GameButton_Assist;

        /// <summary>
        /// Record of loaded assets. OnDestroy passes it to ReplaceAssetManager.UnloadAll and then
        /// sets it to null.
        /// </summary>
        public RecordUnloadAssetsTable m_needToUnload = new RecordUnloadAssetsTable();

        /// <summary>
        /// Child widgets found or created on demand by InitHero, InitTroops and InitArtifact, then
        /// reused when initUI runs again.
        /// </summary>
        private HeroItem_New heroItem;

        private EditTeamTroopsItem troopsItem;

        private EditTeamArtifactItem artifactItem;

        private HeroData heroData;

        private TroopData troopData;

        private ArtifactData artifactData;

        /// <summary>
        /// Holds the evolve row from the latest successful lookup in InitNormalTroops or
        /// InitLegendTroops. It is not cleared when a troop has GradeLevel 0, so it can still hold
        /// an earlier troop's row.
        /// </summary>
        private ConfTroopsEvolve confTroopsEvolve;

        /// <summary>
        /// The caller's click handlers. Each one receives this slot's position, not the clicked
        /// data object.
        /// </summary>
        private Action<int> OnClickHero;

        private Action<int> OnClickTroop;

        private Action<int> OnClickArtifact;

        /// <summary>
        /// Display mode from the latest initUI call. OnAssistBtnClick reads it to decide whether to
        /// open the assist window.
        /// </summary>
        private ShowHeroAndSoldierType reamainType;

        /// <summary>
        /// Slot index. It is forwarded to the child items and every callback, and compared with the
        /// model's OperatePosition to decide the highlight.
        /// </summary>
        private int position;

        /// <summary>
        /// Team id forwarded to the hero, troop and artifact items. It defaults to 0 when initUI is
        /// called without it.
        /// </summary>
        private int CurteamID;

        /// <summary>
        /// Leaves every field null. SetMonoSkin must be called before initUI or any click can work.
        /// </summary>
        public HeroAndSoldierItem_New()
        {
        }

        /// <summary>
        /// Binds only when the GameObject carries a MonoSkin. Without one the fields stay null and
        /// the instance cannot be initialised.
        /// </summary>
        public HeroAndSoldierItem_New(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();

            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public HeroAndSoldierItem_New(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Sets bindData first so later GetByComponent calls on the same object return this
        /// wrapper. Every lookup is by child name, so renaming a child in the prefab leaves the
        /// matching field null. AfterSetMonoSkin runs last because it reads the star objects and
        /// both buttons cached here.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;

            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            
            this.Rect_Light = monoSkin.GetGameObject("Rect_Light");

            this.GameButton_NoData = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_NoData");

            this.Transform_Hero = monoSkin.GetGameObject("Transform_Hero");

            this.Transform_Troops = monoSkin.GetGameObject("Transform_Troops");

            this.Transform_Artifact = monoSkin.GetGameObject("Transform_Artifact");

            this.Rect_TeamCost = monoSkin.GetGameObject("Rect_TeamCost");

            this.Text_TeamCost = monoSkin.GetComponentInMonoSkin<Text>("Text_TeamCost");

            this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");

            this.Image_PropertyBg = monoSkin.GetGameObject("Image_PropertyBg");

            this.Image_NoTouch = monoSkin.GetGameObject("Image_NoTouch");

            this.Rect_TroopProperty = monoSkin.GetGameObject("Rect_TroopProperty");
            this.Rect_Assist = monoSkin.GetGameObject("Rect_Assist");
            this.GameButton_Assist = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Assist");
            this.Rect_Buff7 = monoSkin.GetGameObject("Rect_Buff7");

            this.Rect_Buff6 = monoSkin.GetGameObject("Rect_Buff6");

            this.Rect_Buff5 = monoSkin.GetGameObject("Rect_Buff5");

            this.Rect_Buff4 = monoSkin.GetGameObject("Rect_Buff4");

            this.Rect_Buff3 = monoSkin.GetGameObject("Rect_Buff3");

            this.Rect_Buff2 = monoSkin.GetGameObject("Rect_Buff2");

            this.Rect_Buff1 = monoSkin.GetGameObject("Rect_Buff1");

            this.Text_Buff7 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff7");

            this.Text_Buff6 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff6");

            this.Text_Buff5 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff5");

            this.Text_Buff4 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff4");

            this.Text_Buff3 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff3");

            this.Text_Buff2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff2");

            this.Text_Buff1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Buff1");

            // The two scroll views are alternatives. InitNormalTroops shows only the first one,
            // and InitLegendTroops shows only the second.
            this.Scroll_TroopProperty = monoSkin.GetComponentInMonoSkin<ScrollRect>("Scroll_TroopProperty");

            this.Scroll_LegendTroopProperty = monoSkin.GetComponentInMonoSkin<ScrollRect>("Scroll_LegendTroopProperty");

            this.Rect_LegendTroopProperty = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_LegendTroopProperty");

            // The talent block inside the legend panel. InitLegendTroops shows it only when the
            // hero's class matches the troop.
            this.Rect_TroopTalentAttribute = this.monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_TroopTalentAttribute");

            this.Text_LegendTroopBuff7 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff7");

            this.Text_LegendTroopBuff6 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff6");

            this.Text_LegendTroopBuff5 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff5");

            this.Text_LegendTroopBuff4 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff4");

            this.Text_LegendTroopBuff3 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff3");

            this.Text_LegendTroopBuff2 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff2");

            this.Text_LegendTroopBuff1 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff1");

            this.Image_LegendTroopTalent1 = this.monoSkin.GetComponentInMonoSkin<Image>("Image_LegendTroopTalent1");

            this.Image_LegendTroopTalent2 = this.monoSkin.GetComponentInMonoSkin<Image>("Image_LegendTroopTalent2");

            this.Text_LegendTroopBuff10 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff10");

            this.Text_LegendTroopBuff9 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff9");

            this.Text_LegendTroopBuff8 = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopBuff8");

            this.Text_LegendTroopTalentSkillRate = this.monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_LegendTroopTalentSkillRate");

            this.Image_LegendTroopTalentSkillIcon = this.monoSkin.GetComponentInMonoSkin<Image>("Image_LegendTroopTalentSkillIcon");

            this.Rect_ArtifactProperty = monoSkin.GetGameObject("Rect_ArtifactProperty");

            this.Image_Star1 = monoSkin.GetGameObject("Image_Star1");

            this.Image_Star2 = monoSkin.GetGameObject("Image_Star2");

            this.Image_Star3 = monoSkin.GetGameObject("Image_Star3");

            this.Image_Star4 = monoSkin.GetGameObject("Image_Star4");

            this.Image_Star5 = monoSkin.GetGameObject("Image_Star5");

            this.Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");

            this.Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");

            this.Text_Power = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Power");

            // Must stay after all the lookups above, since it builds the star array and adds
            // listeners to the cached buttons.
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Each call adds another OnDestroy subscription and another listener on both buttons, so
        /// calling it twice on one binding doubles the click handling.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            // The array index is the star number minus one. An artifact with 3 stars lights
            // indices 0 to 2.
            Rect_Stars = new GameObject[] { Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5 };

            // Ties cleanup to the MonoSkin's destroy event: OnDestroy removes the button listeners
            // and unloads recorded assets.
            monoSkin.OnDestoryEvent += OnDestroy;

            GameButton_NoData.onEnableClick.AddListener(OnClickNoData);
            GameButton_Assist.onEnableClick.AddListener(OnAssistBtnClick);
        }
        
        /// <summary>
        /// Loads the slot prefab, adds an instance under parent, and gets the wrapper through
        /// GetByComponent. That call reuses a binding already on the instance's MonoSkin or creates
        /// a new one.
        /// </summary>
        public static HeroAndSoldierItem_New CreateItem(GameObject parent)
        {
            GameObject itemPrefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_EditTeam/HeroAndSoldierItem_New"));
            return GetByComponent(UGUIHelper.AddChild(parent, itemPrefab, true));
        }

        /// <summary>
        /// All arguments are stored in fields before any widget is touched, because the Init
        /// helpers and the click handlers read the fields rather than the parameters. A null
        /// heroData takes the empty-slot path and returns early, so troopData and artifactData are
        /// then ignored.
        /// </summary>
        public void initUI(HeroData heroData, TroopData troopData, ArtifactData artifactData, Action<int> onClickHero,
            Action<int> onClickTroop, Action<int> onClickArtifact, ShowHeroAndSoldierType type, int position, int CurteamID = 0)
        {
            this.heroData = heroData;
            this.troopData = troopData;
            this.artifactData = artifactData;
            this.position = position;
            this.CurteamID = CurteamID;
            reamainType = type;
            OnClickTroop = onClickTroop;
            OnClickHero = onClickHero;
            OnClickArtifact = onClickArtifact;
            // The empty-slot button is visible only when there is no hero. Its click goes through
            // OnClickNoData to the hero callback.
            GameButton_NoData.gameObject.SetActive(heroData == null);
            // The assist group appears only in BothWithAssist mode, whether or not the slot is
            // empty.
            Rect_Assist.SetActive(type==ShowHeroAndSoldierType.BothWithAssist);
            if (heroData == null)
            {
                // Empty-slot highlight is always off in the two combined modes. In ShowHero and
                // ShowTroop it is on only for the slot being operated on, so position 2 with
                // OperatePosition 2 is lit and position 3 is not. In other modes Rect_Light keeps
                // its previous state.
                if (type==ShowHeroAndSoldierType.Both || type == ShowHeroAndSoldierType.BothWithAssist)
                {
                    Rect_Light.SetActive(false);
                }

                else if (type == ShowHeroAndSoldierType.ShowHero || type == ShowHeroAndSoldierType.ShowTroop)
                {
                    Rect_Light.SetActive(position==Singleton<EditTeamNewModel>.Instance.OperatePosition);
                }

                // Hides every content panel for the empty slot. Image_NoTouch is not touched here,
                // so it keeps whatever state an earlier call gave it.
                Transform_Hero.gameObject.SetActive(false);
                Rect_TeamCost.gameObject.SetActive(false);
                Transform_Troops.gameObject.SetActive(false);
                Rect_TroopProperty.SetActive(false);
                Rect_LegendTroopProperty.gameObject.SetActive(false);
                Image_PropertyBg.SetActive(false);
                Text_Name.gameObject.SetActive(false);
                Transform_Artifact.gameObject.SetActive(false);
                Rect_ArtifactProperty.SetActive(false);

                // Reads the team currently being edited in the model. The guide step fires only in
                // ShowHero mode and only when that team's id equals the constant checked here.
                TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(Singleton<EditTeamNewModel>.Instance.OperateTeamId);
                if(type == ShowHeroAndSoldierType.ShowHero && teamData.teamId == 801)
                {
                    Singleton<GuideManager>.Instance.SetAccwiz(1190003, null);
                }
                // Returning here skips every Init helper, so child items keep their old content
                // inside the now-hidden containers.
                return;
            }
            Rect_Light.SetActive(false);
            // Team cost text is always written, but Rect_TeamCost is shown only in ShowHero mode.
            Text_TeamCost.text = heroData.TeamCost.ToString();
            
            // Visibility table for a filled slot. The hero container shows in Both, ShowHero,
            // Designate and BothWithAssist. The troop container shows in every mode except
            // ShowHero, including ShowArtifact, where the troop item is opened in artifact mode.
            Transform_Hero.gameObject.SetActive(type == ShowHeroAndSoldierType.Both || type == ShowHeroAndSoldierType.ShowHero || type == ShowHeroAndSoldierType.Designate || type == ShowHeroAndSoldierType.BothWithAssist);
            Rect_TeamCost.gameObject.SetActive(type == ShowHeroAndSoldierType.ShowHero);
            Transform_Troops.gameObject.SetActive(type == ShowHeroAndSoldierType.Both || type == ShowHeroAndSoldierType.ShowTroop ||  type == ShowHeroAndSoldierType.ShowArtifact || type == ShowHeroAndSoldierType.Designate || type == ShowHeroAndSoldierType.BothWithAssist);
            Rect_TroopProperty.SetActive(type == ShowHeroAndSoldierType.ShowTroop);
            Rect_LegendTroopProperty.gameObject.SetActive(type == ShowHeroAndSoldierType.ShowTroop);
            // In ShowArtifact, the property panel appears when an artifact exists, and
            // Image_NoTouch appears in its place when there is none. In every other mode both are
            // hidden.
            Rect_ArtifactProperty.SetActive(type == ShowHeroAndSoldierType.ShowArtifact && artifactData != null);
            Image_NoTouch.gameObject.SetActive(type == ShowHeroAndSoldierType.ShowArtifact && artifactData == null);
            Image_PropertyBg.SetActive(type == ShowHeroAndSoldierType.ShowTroop || type == ShowHeroAndSoldierType.ShowArtifact);
            Text_Name.gameObject.SetActive(type == ShowHeroAndSoldierType.ShowTroop || type == ShowHeroAndSoldierType.ShowArtifact);
            // The artifact container is shown in every filled-slot mode, so InitArtifact runs in
            // each branch below.
            Transform_Artifact.gameObject.SetActive(true);
            // Designate, Both and BothWithAssist make the same three calls, and BothWithAssist
            // also calls InitAssist. ShowHero and ShowTroop open the artifact item as
            // AS_EditOther. ShowArtifact opens both the troop item and the artifact item in their
            // artifact-editing states.
            if (type == ShowHeroAndSoldierType.Designate)
            {
                InitHero();
                InitTroops(OpenTroopItemType.OTIT_Data);
                InitArtifact(ArtifactState.AS_EditArtifact);
            }
            else if (type == ShowHeroAndSoldierType.Both)
            {
                InitHero();
                InitTroops(OpenTroopItemType.OTIT_Data);
                InitArtifact(ArtifactState.AS_EditArtifact);
            }
            else if (type == ShowHeroAndSoldierType.ShowHero)
            {
                InitHero();
                InitArtifact(ArtifactState.AS_EditOther);
            }
            else if (type == ShowHeroAndSoldierType.ShowTroop)
            {
                InitTroops(OpenTroopItemType.OTIT_Data);
                InitArtifact(ArtifactState.AS_EditOther);
            }
            else if (type == ShowHeroAndSoldierType.ShowArtifact)
            {
                InitTroops(OpenTroopItemType.OTIT_Artifact);
                InitArtifact(ArtifactState.AS_EditArtifact);
            }
            else if(type == ShowHeroAndSoldierType.BothWithAssist)
            {
                InitHero();
                InitTroops(OpenTroopItemType.OTIT_Data);
                InitArtifact(ArtifactState.AS_EditArtifact);
                InitAssist();
            }
               
            if (type == ShowHeroAndSoldierType.ShowTroop)
            {
                Text_Name.text = LanguageManager.Instance.GetLanguageText(troopData.ConfTroops.name);
            }

            else if (type == ShowHeroAndSoldierType.ShowArtifact)
            {
                string name = artifactData != null ? artifactData.ConfArtifacts.name : string.Empty;
                Text_Name.text = LanguageManager.Instance.GetLanguageText(name);
            }
        }

        /// <summary>
        /// 初始化英雄数据显示
        /// </summary>
        private void InitHero()
        {
            // Reuses the first child of the hero container if one exists. Without this, each
            // initUI call would add another hero item.
            if (Transform_Hero.transform.childCount > 0)
            {
                heroItem = HeroItem_New.GetByComponent(Transform_Hero.transform.GetChild(0).gameObject);
            }
            else
            {
                heroItem = HeroItem_New.GetHeroItem(Transform_Hero.gameObject);
            }
            // OperateHero is passed as the callback, so taps on the hero item return to this slot
            // along with its position.
            heroItem.IniUI(heroData, OpenHeroInfoType.OHIT_Appoint, false, int.MaxValue, OperateHero,0, HeroUseType.NONE, null, CurteamID);
            heroItem.gameObject.SetActive(true);

            // Registers the hero container as a guide target only when the shown hero's sn equals
            // GuideId.Guide_Hero1.
            if (heroData.ConfHero.sn== GuideId.Guide_Hero1)
            {
                Singleton<GuideManager>.Instance.Add(290003, Transform_Hero.gameObject.GetComponent<RectTransform>(), null);
            }
        }

        /// <summary>
        /// 初始化士兵数据显示
        /// </summary>
        private void InitTroops(OpenTroopItemType openType)
        {
            // Picks the layout by troop star: below 5 uses the normal panel, and 5 or more uses
            // the legend panel. For example, a 4-star troop goes to InitNormalTroops and a 5-star
            // troop goes to InitLegendTroops.
            if (troopData.ConfTroops.star < 5)
            {
                InitNormalTroops(openType);
            }
            else
            {
                InitLegendTroops(openType);
            }
        }

        private void InitNormalTroops(OpenTroopItemType openType)
        {
            Scroll_TroopProperty.gameObject.SetActive(true);
            Scroll_LegendTroopProperty.gameObject.SetActive(false);
            // Setting 1 scrolls the ScrollRect back to the top, so a new troop's list does not
            // open at the previous scroll offset.
            Scroll_TroopProperty.verticalNormalizedPosition = 1;
            // Reuses the existing troop item child, the same way InitHero does.
            if (Transform_Troops.transform.childCount > 0)
            {
                troopsItem = EditTeamTroopsItem.GetByComponent(Transform_Troops.transform.GetChild(0).gameObject);
            }
            else
            {
                troopsItem = EditTeamTroopsItem.GetEditTeamTroopsItem(Transform_Troops, "Hot/Window_EditTeam/EditTeamTroopsItem");
            }
            troopsItem.InitUI(troopData, openType, position, OperateTroop, CurteamID);
            int buff1AddUpValue = 0;
            int buff2AddUpValue = 0;
            int buff3AddUpValue = 0;
            int buff4AddUpValue = 0;
            int buff5AddUpValue = 0;
            int buff6AddUpValue = 0;
            int buff7AddUpValue = 0;
            // Evolve bonuses apply only when GradeLevel is above 0. The key packs evolveUpID and
            // GradeLevel as evolveUpID*100 + GradeLevel, so evolveUpID 12 at grade 3 reads row
            // 1203. The key stays unambiguous only while GradeLevel is below 100. A missing row
            // leaves all bonuses at 0.
            if (troopData.GradeLevel > 0)
            {
                int gradeLevel = troopData.ConfTroops.evolveUpID * 100 + troopData.GradeLevel;
                confTroopsEvolve = ConfTroopsEvolve.Get(gradeLevel);
                if (confTroopsEvolve != null)
                {
                    buff1AddUpValue = confTroopsEvolve.atkUP;
                    buff2AddUpValue = confTroopsEvolve.defUP;
                    buff3AddUpValue = confTroopsEvolve.hpUP;
                    buff4AddUpValue = confTroopsEvolve.healthUP;
                    buff5AddUpValue = confTroopsEvolve.critUP;
                    buff6AddUpValue = confTroopsEvolve.manaUP;
                    buff7AddUpValue = confTroopsEvolve.penetrateUP;
                }
            }
            // All seven rows are hidden first, so rows left on from a previous troop disappear
            // unless the code below turns them on again.
            Rect_Buff1.SetActive(false);
            Rect_Buff2.SetActive(false);
            Rect_Buff3.SetActive(false);
            Rect_Buff4.SetActive(false);
            Rect_Buff5.SetActive(false);
            Rect_Buff6.SetActive(false);
            Rect_Buff7.SetActive(false);
            // Troops with ID below 6 always show exactly rows 1 to 3, using the troop's own buff1
            // to buff3 plus the evolve bonus. For example, base 10 with bonus 5 displays 15
            // through the format key.
            if (troopData.ID < 6)
            {
                Rect_Buff1.SetActive(true);
                Rect_Buff2.SetActive(true);
                Rect_Buff3.SetActive(true);
                Text_Buff1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", troopData.ConfTroops.buff1 + buff1AddUpValue);
                Text_Buff2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", troopData.ConfTroops.buff2 + buff2AddUpValue);
                Text_Buff3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", troopData.ConfTroops.buff3 + buff3AddUpValue);
            }
            else
            {
                // Other troops read a level table keyed as buffUpID*100 + Level, so buffUpID 7 at
                // level 15 reads row 715. Only nonzero entries turn their row on. A missing row
                // leaves all seven hidden.
                ConfBuffUp confBuffUp = ConfBuffUp.Get(troopData.ConfTroops.buffUpID * 100 + troopData.Level);
                if (confBuffUp != null)
                {
                    if (confBuffUp.buff1 != 0)
                    {
                        Rect_Buff1.SetActive(true);
                        Text_Buff1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff1 + buff1AddUpValue);
                    }
                    if (confBuffUp.buff2 != 0)
                    {
                        Rect_Buff2.SetActive(true);
                        Text_Buff2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff2 + buff2AddUpValue);
                    }
                    if (confBuffUp.buff3 != 0)
                    {
                        Rect_Buff3.SetActive(true);
                        Text_Buff3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff3 + buff3AddUpValue);
                    }
                    if (confBuffUp.buff4 != 0)
                    {
                        Rect_Buff4.SetActive(true);
                        Text_Buff4.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff4 + buff4AddUpValue);
                    }
                    if (confBuffUp.buff5 != 0)
                    {
                        Rect_Buff5.SetActive(true);
                        Text_Buff5.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff5 + buff5AddUpValue);
                    }
                    if (confBuffUp.buff6 != 0)
                    {
                        Rect_Buff6.SetActive(true);
                        Text_Buff6.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff6 + buff6AddUpValue);
                    }
                    if (confBuffUp.buff7 != 0)
                    {
                        Rect_Buff7.SetActive(true);
                        Text_Buff7.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff7 + buff7AddUpValue);
                    }
                }
            }
            // Registers the troop container as a guide target when the troop's sn is 2.
            if (troopData != null && troopData.ConfTroops.sn == 2)
            {
                Singleton<GuideManager>.Instance.Add(1052001, Transform_Troops.GetComponent<RectTransform>(), null);
            }
        }

        /// <summary>
        /// Shows the legend panel instead of the normal one. The buff rows here are never hidden: a
        /// zero entry or a missing table row leaves that text holding what an earlier troop wrote.
        /// </summary>
        private void InitLegendTroops(OpenTroopItemType openType)
        {
            Scroll_TroopProperty.gameObject.SetActive(false);
            Scroll_LegendTroopProperty.gameObject.SetActive(true);
            Scroll_LegendTroopProperty.verticalNormalizedPosition = 1;
            if (Transform_Troops.transform.childCount > 0)
            {
                troopsItem = EditTeamTroopsItem.GetByComponent(Transform_Troops.transform.GetChild(0).gameObject);
            }
            else
            {
                troopsItem = EditTeamTroopsItem.GetEditTeamTroopsItem(Transform_Troops, "Hot/Window_EditTeam/EditTeamTroopsItem");
            }
            troopsItem.InitUI(troopData, openType, position, OperateTroop, CurteamID);
            int buff1AddUpValue = 0;
            int buff2AddUpValue = 0;
            int buff3AddUpValue = 0;
            int buff4AddUpValue = 0;
            int buff5AddUpValue = 0;
            int buff6AddUpValue = 0;
            int buff7AddUpValue = 0;
            // Same evolve-bonus key and rule as in InitNormalTroops.
            if (troopData.GradeLevel > 0)
            {
                int gradeLevel = troopData.ConfTroops.evolveUpID * 100 + troopData.GradeLevel;
                confTroopsEvolve = ConfTroopsEvolve.Get(gradeLevel);
                if (confTroopsEvolve != null)
                {
                    buff1AddUpValue = confTroopsEvolve.atkUP;
                    buff2AddUpValue = confTroopsEvolve.defUP;
                    buff3AddUpValue = confTroopsEvolve.hpUP;
                    buff4AddUpValue = confTroopsEvolve.healthUP;
                    buff5AddUpValue = confTroopsEvolve.critUP;
                    buff6AddUpValue = confTroopsEvolve.manaUP;
                    buff7AddUpValue = confTroopsEvolve.penetrateUP;
                }
            }
            // heroData is non-null here because initUI returned earlier when it was null. The
            // talent block applies when the hero's class equals either the troop's main or minor
            // class.
            bool isCan = heroData.ConfHero.heroClass == troopData.ConfTroops.minorHeroClass || heroData.ConfHero.heroClass == troopData.ConfTroops.mainHeroClass;
            // Legend troops always use the level table, with no ID below 6 branch. Rows 8 to 10
            // add buff7AddUpValue.
            ConfBuffUp confBuffUp = ConfBuffUp.Get(troopData.ConfTroops.buffUpID * 100 + troopData.Level);
            if (confBuffUp != null)
            {
                if (confBuffUp.buff1 != 0)
                {
                    Text_LegendTroopBuff1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff1 + buff1AddUpValue);
                }
                if (confBuffUp.buff2 != 0)
                {
                    Text_LegendTroopBuff2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff2 + buff2AddUpValue);
                }
                if (confBuffUp.buff3 != 0)
                {
                    Text_LegendTroopBuff3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff3 + buff3AddUpValue);
                }
                if (confBuffUp.buff4 != 0)
                {
                    Text_LegendTroopBuff4.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff4 + buff4AddUpValue);
                }
                if (confBuffUp.buff5 != 0)
                {
                    Text_LegendTroopBuff5.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff5 + buff5AddUpValue);
                }
                if (confBuffUp.buff6 != 0)
                {
                    Text_LegendTroopBuff6.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff6 + buff6AddUpValue);
                }
                if (confBuffUp.buff7 != 0)
                {
                    Text_LegendTroopBuff7.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff7 + buff7AddUpValue);
                }
                if (confBuffUp.buff8 != 0)
                {
                    Text_LegendTroopBuff8.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff8 + buff7AddUpValue);
                }
                if (confBuffUp.buff9 != 0)
                {
                    Text_LegendTroopBuff9.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff9 + buff7AddUpValue);
                }
                if (confBuffUp.buff10 != 0)
                {
                    Text_LegendTroopBuff10.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", confBuffUp.buff10 + buff7AddUpValue);
                }
            }
            // The panel height follows the talent block: 480 without it and 800 with it.
            // Vector2.right*x + Vector2.up*h gives (x, h), so the width is kept.
            if (!isCan)
            {
                Rect_TroopTalentAttribute.gameObject.SetActive(false);
                Rect_LegendTroopProperty.sizeDelta = Vector2.right * Rect_LegendTroopProperty.sizeDelta.x + Vector2.up * 480;
            }
            else
            {
                Rect_TroopTalentAttribute.gameObject.SetActive(true);
                Rect_LegendTroopProperty.sizeDelta = Vector2.right * Rect_LegendTroopProperty.sizeDelta.x + Vector2.up * 800;
                // Scrolls to the top again after the content height changes.
                Scroll_LegendTroopProperty.verticalNormalizedPosition = 1;
                // Each class icon is replaced only when the class id is nonzero and its row
                // exists. Otherwise the image keeps its previous sprite.
                if (troopData.ConfTroops.mainHeroClass != 0)
                {
                    ConfClass confClass = ConfClass.Get(troopData.ConfTroops.mainHeroClass);
                    if (confClass != null)
                    {
                        Image_LegendTroopTalent1.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ClassIcon, confClass.icon,null);
                    }
                }
                if (troopData.ConfTroops.minorHeroClass != 0)
                {
                    ConfClass confClass = ConfClass.Get(troopData.ConfTroops.minorHeroClass);
                    if (confClass != null)
                    {
                        Image_LegendTroopTalent2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ClassIcon, confClass.icon,null);
                    }
                }
                // The talent skill display uses the skill's first friendly impact. The rate and
                // icon are written only when that impact has a non-empty buff icon and a positive
                // data1, and are otherwise left as they were.
                if (troopData.ConfTroops.talentSkill != 0)
                {
                    string buffIcon = string.Empty;
                    int data1 = 0;
                    ConfSkill confSkill = ConfSkill.Get(troopData.ConfTroops.talentSkill);
                    if (confSkill != null && confSkill.impactFriend != null && confSkill.impactFriend.Length > 0)
                    {
                        ConfImpact confImpact = ConfImpact.Get(confSkill.impactFriend[0]);
                        if (confImpact != null)
                        {
                            buffIcon = confImpact.buffIcon;
                            data1 = confImpact.data1;
                        }
                    }
                    if (!string.IsNullOrEmpty(buffIcon) && data1 > 0)
                    {
                        Text_LegendTroopTalentSkillRate.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_16", data1);
                        Image_LegendTroopTalentSkillIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BuffIcon, buffIcon,null);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化神器数据显示
        /// </summary>
        private void InitArtifact(ArtifactState artifactState)
        {
            // Reuses the existing artifact item child, or creates one under the container.
            if (Transform_Artifact.transform.childCount > 0)
            {
                artifactItem = EditTeamArtifactItem.GetByComponent(Transform_Artifact.transform.GetChild(0).gameObject);
            }
            else
            {
                artifactItem = EditTeamArtifactItem.GetEditTeamArtifactItem(Transform_Artifact.gameObject);
            }
            // The item receives artifactData even when it is null, along with the state chosen by
            // initUI and OperateArtifact as its callback.
            artifactItem.SetData(artifactData, artifactState, position, OperateArtifact, CurteamID);
            artifactItem.gameObject.SetActive(true);

            // Level, rank, power and stars are updated only when an artifact exists. With no
            // artifact they keep the previous artifact's values.
            if (artifactData != null)
            {
                Text_Level.text = artifactData.Level.ToString();
                Text_Rank.text = artifactData.Rank.ToString();
                Text_Power.text = artifactData.Power.ToString();
                // Lights the first star-count entries. A 3-star artifact shows Image_Star1 to
                // Image_Star3, a count of 0 hides all five, and any count of 5 or more shows all
                // five.
                for (int i = 0; i < Rect_Stars.Length; i++)
                {
                    Rect_Stars[i].SetActive(i < artifactData.ConfArtifacts.star);
                }
            }
        }

        public void InitAssist()
        {
        }
        
        /// <summary>
        /// Returns the wrapper already stored in bindData when it is of this type. Otherwise it
        /// builds a new one, which binds itself through SetMonoSkin and overwrites bindData.
        /// </summary>
        public static HeroAndSoldierItem_New GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is HeroAndSoldierItem_New)
            {
                return monoSkin.bindData as HeroAndSoldierItem_New;
            }

            return new HeroAndSoldierItem_New(monoSkin);
        }

        // -------------------- Event ------------------------
        private void OnClickNoData()
        {
            // An empty-slot click is reported as a hero click for this position, through
            // EventHelper.
            EventHelper.Instance.Do(OnClickHero, position);
        }

        /// <summary>
        /// 无限塔布置设置按钮点击
        /// </summary>
        private void OnAssistBtnClick()
        {
            // The assist window opens only in BothWithAssist mode, for a single hero at this
            // slot's position.
            if (reamainType == ShowHeroAndSoldierType.BothWithAssist)
            {
                WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerAssistInfo, new Window_InfiniteTowerAssistInfoScript.Param
                {
                    type = InfiniteTowerAssistInfoType.SingleHero,
                    position = position,
                });
            }
        }

        /// <summary>
        /// A non-null hero forwards the click to the caller. A null hero clears this position in
        /// the team being edited, by calling SetTeamHeroInfo with 0 and int.MaxValue.
        /// </summary>
        private void OperateHero(HeroData heroData)
        {
            if (heroData != null)
            {
                EventHelper.Instance.Do(OnClickHero, position);
            }
            else
            {
                Singleton<EditTeamNewModel>.Instance.SetTeamHeroInfo(Singleton<EditTeamNewModel>.Instance.OperateTeamId, position, 0, int.MaxValue);
            }
        }

        private void OperateTroop(TroopData troopData)
        {
            // The troop argument is not used; only the slot position is reported.
            EventHelper.Instance.Do(OnClickTroop, position);
        }

        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(m_needToUnload);
        }

        private void OperateArtifact(ArtifactData artifactData)
        {
            // As with troops, only the position is reported and the artifact argument is not used.
            EventHelper.Instance.Do(OnClickArtifact, position);
        }


        /// <summary>
        /// Runs from the MonoSkin destroy event. RemoveAllListeners clears every listener on both
        /// buttons, including any added outside this class. The unload record is then set to null,
        /// after which it cannot be used.
        /// </summary>
        private void OnDestroy()
        {
            this.GameButton_NoData.onEnableClick.RemoveAllListeners();

            this.GameButton_Assist.onEnableClick.RemoveAllListeners();

            ReplaceAssetManager.UnloadAll(m_needToUnload);
            m_needToUnload = null;
        }
    }
}
