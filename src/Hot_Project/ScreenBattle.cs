/*
 * Runs the match-3 battle screen: OnInit looks up the UI nodes once and wires buttons, OnData
 * reads the level id and battle type from a Hashtable, and OnOpen resets the UI, registers
 * notification handlers and the RunTimer update, then calls ScreenBattleStartInit. That method
 * fills the static BattleData snapshot, builds or reuses the static battleInitInfo, shows
 * mode-specific panels and starts BattleManager and Match3Manager. Every frame OnUpdate polls PvP,
 * alliance, titan and timed-event clocks, each filtered by battleType, and any of them can end the
 * battle through finishBattle. OnClose removes the handlers and tears down the managers; calling
 * SetBattleInitInfo before opening turns the next battle into a replay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Hot_Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using PlayMode = UnityEngine.PlayMode;
using System.Text;
using System.Xml.Schema;
using Hot_Project.BattleLogic;
using DG.Tweening;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// Per-instance UI references are found once in OnInit and kept across battles; the per-battle
    /// counters and flags below are zeroed in ResetUI and filled again by ScreenBattleStartInit
    /// each time the screen opens.
    /// </summary>
    public class ScreenBattle : UIScreen
    {
        public RectTransform rectTransform;
        /// <summary>
        /// Played by StartRunBg. OnInit gives the AnimationAction on the same object an
        /// OnShowFinished callback that, five frames later, clears the enemy HP bars and hero stage
        /// backgrounds and raises ApplicationCMD_BG_ROAD_END_RUN.
        /// </summary>
        private Animation BattleRoadAnim;
        /// <summary>
        /// Both jiefeng images take the battle map's sky colour in ScreenBattleStartInit; OnInit
        /// turns off jiefeng1's Animator, if it has one, and the jiefeng2 Image component.
        /// </summary>
        private Image jiefeng1;
        private Image jiefeng2;
        private Image BattleRoadImage;
        private Image Road2;
        /// <summary>
        /// Alpha tween over the battleMatch subtree; HideBattleMatch sets its duration and graphic
        /// list, plays it forward and advances the guide when it finishes.
        /// </summary>
        private UTweenAlpha battleMatchTween;

        /// <summary>
        /// Container passed to Match3Manager.Init as the parent of the board.
        /// </summary>
        private RectTransform match3Group;
        public RectTransform commonAttItemGroup;
        public RectTransform hurtTextGroup;
        public RectTransform EffectGroup;
        public RectTransform TuoweiGroup;
        public Image matchBg;
        public GameObject heroStageBG;
        public GameObject enemyStage;
        public RectTransform heroHeadList;
        public GridLayoutGroup heroHeadListLayout;
        public Image BuffImage;
        public RectTransform matchEff;
        public Animation matchEffAnim;
        public RectTransform yanwuGroup;
        public RectTransform herpHpGroup;
        /// <summary>
        /// Round banner: OnInit moves it under EffectGroup and hides it, UpdateRound feeds it text
        /// except in PvP-style modes, and the PvP clock uses it for a one-time count-down notice.
        /// </summary>
        private BattleRound battleRound;
        /// <summary>
        /// World-space Y of the board top, taken as matchBg's position plus 1.6 two seconds after
        /// each battle starts; until that timeout fires it keeps its previous value, 0 on the first
        /// battle.
        /// </summary>
        public float MatchTopPosY;
        /// <summary>
        /// Seven observer slots, Observer0 to Observer6 under the world-boss panel, filled in
        /// OnInit; ResetUI empties each slot's children but keeps the slots themselves.
        /// </summary>
        public List<RectTransform> ObserverItemGroup = new List<RectTransform>();
        /// <summary>
        /// Five BattleHero views instantiated in OnInit from the Battle/BattleHero prefab and
        /// parented under heroHeadList; they live for the whole screen and are destroyed only in
        /// OnDispose.
        /// </summary>
        public List<BattleHero> heroList = new List<BattleHero>();
        /// <summary>
        /// The four BattleItem slots itemGroup/RealItems/BattleItem1 to BattleItem4, looked up in
        /// OnInit; CheckUseItemGuide searches them for a specific item sn.
        /// </summary>
        public List<BattleItem> battleItemList = new List<BattleItem>();
        private ComboUI comboUI;
        private GameObject clickOther;
        private TextMeshProUGUI BattleSkillNameText;
        private Animation BattleSkillNameAnim;
        private TextMeshProUGUI BattleAllianceSkillNameText;
        private Animation BattleAllianceSkillNameAnim;
        private TextMeshProUGUI BattleLevelSkillNameText;
        private Animation BattleLevelSkillNameAnim;

        /// <summary>
        /// Black overlay on the board: onLockClose fades it from clear to about 10% alpha and shows
        /// it, and onLockOpen fades it back to clear and hides it when that fade completes.
        /// </summary>
        private Image matchBgBlack;
        public RectTransform EnemyHpGroup;
        public GameObject StageGroup;

        /// <summary>
        /// End-of-battle banners chosen in onBattleEndText; titan and world-boss battles use
        /// TitansVictoryAnim for every result except 2, never VictoryAnim or DefeatAnim.
        /// </summary>
        private BattleEndTextUI VictoryAnim;
        private BattleEndTextUI DefeatAnim;
        private BattleEndTextUI TitansVictoryAnim;
        /// <summary>
        /// Panel that onShowBattleResult fills with the literal text true or false and hides again
        /// after ten seconds.
        /// </summary>
        private GameObject battleResultPanel;
        private TextMeshProUGUI battleResultTxt;
        /// <summary>
        /// kezhiObj opens KezhiTip when clicked; ScreenBattleStartInit moves it vertically per mode
        /// and hides it on stage levels 1 to 3 and in titan and world-boss battles.
        /// </summary>
        private GameObject kezhiObj;
        private GameButton kezhiObjBtn;
        private GameObject ItemGroup;
        private GameObject ItemBg;
        private BattleItemTip battleItemTip;
        private UTweenAlpha KezhiTip;
        private GameButton KezhiCloseBtn;
        private Image freeBtn;
        private GameButton autoBtn;
        private TextMeshProUGUI AutoTxt;
        private Animation autoBtnAnim;

        private RectTransform GuideText2;
        private MonsterTip monsterTip;
        private HeroTip heroTip;
        private GameObject JumpEndSpine;
        private Canvas TopUICanvas;
        private Canvas EffectGroupUICanvas;


        /// <summary>
        /// Box and resource counters; ResetUI sets both to "0" and shows them, and the PvP-style,
        /// titan and world-boss setups hide them together with the box and material icons.
        /// </summary>
        public TextMeshProUGUI boxAmount, resAmount;
        public RectTransform box, material, TopUI;

        private TextMeshProUGUI pvpCdText;
        private GameObject pvpVsPanel;
        private TextMeshProUGUI enemyNameText;
        private TextMeshProUGUI playerNameText;
        private Image vsImg;
        private TextMeshProUGUI vsText;
        private GameObject tenCdPanel;
        private GameObject pvpIncreasePanel;
        private TextMeshProUGUI pvpIncreaseText;
        private GameObject pvpPlayerInfoPanel;
        private PvpPlayerInfoAutoSize pvpPlayerInfoAutoSize;
        public TextMeshProUGUI Text_WaveAmount;

        public Animator playerNameAnimation;
        public Animator enemyNameAnimation;
        /// <summary>
        /// Absolute end time for PvP, tournament, balance and mine battles, in
        /// PlayerInfoModel.CurrentTimestamp units: the BattleData start snapshot plus
        /// pvpBattleTotalTime.
        /// </summary>
        private int pvpEndTime;
        private int pvpBattleTotalTime;
        private int pvpBattleCountDownTime;
        /// <summary>
        /// Remaining time at which the PvP timer appears: total time minus the configured
        /// count-down value. With a total of 180 and a count-down of 150 it is 30, so UpdatePvpTime
        /// stays silent until 30 remain.
        /// </summary>
        private int pvpBattleShowCDTime;
        /// <summary>
        /// Round count after which the PvP damage bonus applies; UpdatePvpRoundTimes ignores round
        /// counts up to and including this value.
        /// </summary>
        private int pvpBattleShowRoundTime;
        /// <summary>
        /// Damage bonus per round past pvpBattleShowRoundTime, parsed from a config constant;
        /// float.TryParse leaves it 0 when the text does not parse, which yields a flat 100% in
        /// UpdatePvpRoundText.
        /// </summary>
        private float pvpBattleDmgPercent;
        private bool alreadyShowRoundPanel = false;
        /// <summary>
        /// Keeps the count-down notice on battleRound to one appearance per battle; ResetUI clears
        /// it.
        /// </summary>
        private bool alreadyShowCdPanel = false;
        /// <summary>
        /// Set only by StopPvpUpdate; while it is false, UpdatePvpTime requests finishBattle on
        /// each polled tick after the time is up.
        /// </summary>
        private bool isPvpTimeOut;

        /// <summary>
        /// Alliance counterparts of the PvP clock fields: allianceEndTime is the start snapshot
        /// plus ALLIANCE_WAR_FIGHT_TIME, and allianceBattleShowCDTime is total minus count-down,
        /// the remaining time at which the timer appears.
        /// </summary>
        private int allianceEndTime;
        private int allianceBattleTotalTime;
        private int allianceBattleCountDownTime;
        private int allianceBattleShowCDTime;
        private bool isAllianceBattleTimeOut;
        /// <summary>
        /// Energy bar for the alliance war skill; shown only in ALLIANCE_BATTLE and fed through
        /// UpdateAllianceBattleSlidder and ClearAllianceBattleSlider.
        /// </summary>
        private AllianceSkillSlider allianceSkillSlider;
        private S2Skill4FullEnergy s2Skill4FullEnergySlider;

        private QuestSkill4FullEnergy questLevelSkill4FullEnergySlider;
        private GameButton GameButton_SuperElementTip;

        private SpecialGemSkillFullEnergy specialGemSkillFullEnergySlider;
        private GameButton GameButton_SpecialGemTip;

        private DragonGemSkillFullEnergy dragonGemSkillFullEnergySlider;

        private UTweenAlpha AllianceBattleSliderTip;
        private TextMeshProUGUI AllianceBattleSliderTipText;
        private GameButton AllianceBattleSliderTipClose;
        /// <summary>
        /// Stage skill bar; besides power updates it owns the buff list that every tip handler
        /// refreshes through SetBuffListVisible before showing AllianceBattleSliderTip.
        /// </summary>
        private S2SkillSlider s2SkillSlider;

        /// <summary>
        /// Buff icon button shared by tournament, balance, mine and alliance battles:
        /// ScreenBattleStartInit decides its visibility and sprite, and Onclick shows the matching
        /// description in AllianceBattleSliderTip.
        /// </summary>
        private GameObject MineActiveObj;
        private Image Image_MineActive;
        private GameButton GameButton_MineActive;        

        private TextMeshProUGUI Text_NewTournamentScore;
        private TextMeshProUGUI Text_NewTournamentRound;
        private Animation TournamentRoundAnim;

        /// <summary>
        /// Remaining-round counter, shown only when BattleData.roundLimit is above 0; SetRound
        /// redraws it.
        /// </summary>
        private RoundLimit roundLimit;
        /// <summary>
        /// Hero break task icons, shown on stage levels only when the break-through switch is on
        /// and the level lists matching task and hero arrays.
        /// </summary>
        private BreakTaskIconList breakTaskIconList;
        /// <summary>
        /// Public counter that this class only zeroes, in ResetUI and again in
        /// ScreenBattleStartInit.
        /// </summary>
        public int dropAmount;

        /// <summary>
        /// Cloned world-boss windows found by GameObject.Find at world-boss start; the free and
        /// auto buttons deactivate them if still active, and OnDispose drops the references.
        /// </summary>
        private GameObject windowWorldBossObj;
        private GameObject windowEditTeamWorldBossObj;

        #region Data

        /// <summary>
        /// Static snapshot of what a battle needs from the player and mode models, filled by
        /// InitBattleData when the screen opens; later code reads these copied values instead of
        /// the models.
        /// </summary>
        public class ScreenBattleInitData
        {
            public int LevelId;
            /// <summary>
            /// Number of rounds allowed; 0 or less means no limit and hides the roundLimit counter.
            /// SetRoundLimitData can overwrite it during the battle.
            /// </summary>
            public int roundLimit;
            public int CurrentTimestamp;

            public int PlayerMedalLevel;
            public int PlayerImageId;
            public string PlayerName;

            public string EnemyName;
            public long EnemyAvatarInfo;
            public int RaidsMedalLv;
            public int EnemyImageId;
            public int TournamentSn;
            public int BalanceSn;

            public int MineMedalLv;
            public bool MineActivity;
            public int MineBattleType;
            public long MineStatus;
            public int MineActiveId;
            public int TitanBattleField;

            public int WorldBossDifficultGrade;
            public int WorldBossTitanBattleField;
            /// <summary>
            /// Difficulty row for world-boss battles; its watcherRound and itemCd feed
            /// UpdateWorldBossRound at start.
            /// </summary>
            public HotConfTitanDifficulties TitanDiff;

            public int AllianceWarMedalLv;
            public int TeamId;

            public int TotalBoxNum;
            public int TotalMaterialNum;

            public int TournamentBattleSkillId;
            public int BalanceBattleSkillId;

            /// <summary>
            /// 根据关卡获取对应的Round限制
            /// </summary>
            /// <param name="levelId"></param>
            public void SetRoundLimitByLevelId(int levelId, int battleType)
            {
                // Only STAGE_LEVEL reads a limit, from ConfLevelInfo.Step_limit. Because
                // BattleData is reused between battles, a stage level missing from ConfLevelInfo
                // keeps whatever roundLimit the previous battle left, while every other type gets
                // 0.
                if (battleType == BattleType.STAGE_LEVEL)
                {
                    //本地关卡配置
                    ConfLevelInfo level_info = ConfLevelInfo.Get(levelId);
                    if (level_info != null)
                    {
                        roundLimit = level_info.Step_limit;
                    }
                }
                else
                {
                    roundLimit = 0;
                }
            }
        }

        /// <summary>
        /// Created lazily by InitBattleData and then reused for every later battle, so fields a
        /// mode branch does not write keep their values from the previous battle.
        /// </summary>
        public static ScreenBattleInitData BattleData;

        /// <summary>
        /// Battle setup handed to BattleManager.Start; SetBattleInitInfo supplies it for replays,
        /// otherwise ScreenBattleStartInit builds it from BattleServerModel.
        /// </summary>
        public static BattleLogic.BattleInitInfo battleInitInfo;
        /// <summary>
        /// Set by SetBattleInitInfo and cleared in OnClose; while true, InitBattleData writes
        /// placeholder enemy data and the free button offers a plain exit to the home screen.
        /// </summary>
        public static bool IsReplay = false;

        #endregion

        #region Month race

        /// <summary>
        /// Largest Time.timeScale seen this battle, truncated to int; reset to 1 in OnClose and
        /// OnDispose.
        /// </summary>
        private int battleTimeScale = 1;
        private GameObject Rect_MonthRace;
        private GameButton GameButton_MonthRace;
        private TextMeshProUGUI Text_MonthRaceWave;
        private TextMeshProUGUI Text_MonthRaceTime;
        private GameObject Rect_MonthRaceTip;
        private GameButton GameButton_MonthRaceTip;
        private GameButton GameButton_MonthRaceTipImage;
        /// <summary>
        /// True for timed event battles whose ConfActiveInfo type is wave, BreakTreasure, Adventure
        /// or PvpChallenge (only wave for NEWBIE_BATTLE); it decides whether the MonthRace panel
        /// shows.
        /// </summary>
        private bool m_IsMonthRace;
        /// <summary>
        /// Unscaled start time in milliseconds, the zero point of UpdateMonthRaceTime.
        /// </summary>
        private long m_BattleStartTime;

        #endregion

        #region Titan

        private GameObject TitanRect;
        private GameObject TitanRect_Top;
        private TextMeshProUGUI TitanTimerText;
        private TenCdUI TitanCountDownTenCdUI;
        private GameObject HarpoonHitGroup;
        private GameButton HarpoonHitButton;
        private TextMeshProUGUI HarpoonHitText;

        /// <summary>
        /// Titan and world-boss clock: totals come from config in OnTitanOpenData or
        /// OnWorldBossOpenData, TitanEndTime is the current timestamp plus the total, and
        /// m_IsTitanTimeOut blocks a second finish or flee once set.
        /// </summary>
        private int m_TitanTotalTime;
        private int m_TitanCountDownTime;
        private int TitanEndTime;
        private bool m_IsTitanTimeOut;
        /// <summary>
        /// Denominator of the harpoon counter label; HarpoonUseRefresh increments
        /// UsedHarpoonHitCount on each ApplicationCMD_HarpoonUseRefresh notification.
        /// </summary>
        private const int HarpoonHitMaxCount = 5;
        private int UsedHarpoonHitCount = 0;

        #endregion

        #region WorldBoss

        private TextMeshProUGUI worldBossTotalDamageText;
        private TextMeshProUGUI allianceTitanTotalDamageText;
        private GameObject Rect_WorldBoss;
        private GameButton GameButton_Difficult;
        private GameButton GameButton_Skill;
        private GameButton GameButton_Passive;

        private TextMeshProUGUI txtSkillRound;
        private TextMeshProUGUI txtPassiveRound;

        /// <summary>
        /// Difficulty markers Image_1 to Image_3 under the difficulty button, keyed 1 to 3;
        /// world-boss start hides all of them and shows the one matching
        /// BattleData.WorldBossDifficultGrade.
        /// </summary>
        private Dictionary<int, GameObject> dicDifficulty = new Dictionary<int, GameObject>();
        #endregion

        /// <summary>
        /// Runs once per screen instance: every FindChild path below must exist in the prefab for
        /// the later calls on its result to work. It also builds the five hero views and wires the
        /// button handlers, which stay attached across battles.
        /// </summary>
        protected override void OnInit()
        {
            // At this rate the every-15th-frame polls in OnUpdate run about four times a second.
            Application.targetFrameRate = 60;

            base.OnInit();           
            rectTransform = FindComponent<RectTransform>();

            GameObject roundLimitObj = FindChild("TopUI/RoundLimit");
            roundLimit = RoundLimit.GetByComponent(roundLimitObj);
            GameObject rightObj = FindChild("TopUI/Rect_Right");
            breakTaskIconList = BreakTaskIconList.GetByComponent(rightObj);
            pvpCdText = FindChildComponent<TextMeshProUGUI>("TopUI/pvpcd");
            pvpVsPanel = FindChild("TopUI/pvp_vs_panel");
            enemyNameText = FindChildComponent<TextMeshProUGUI>("enemy_name", pvpVsPanel);
            playerNameText = FindChildComponent<TextMeshProUGUI>("player_name", pvpVsPanel);
            enemyNameAnimation = FindChildComponent<Animator>("enemy_name", pvpVsPanel);
            playerNameAnimation = FindChildComponent<Animator>("player_name", pvpVsPanel);
            vsImg = FindChildComponent<Image>("Image", pvpVsPanel);
            vsText = FindChildComponent<TextMeshProUGUI>("vs", pvpVsPanel);
            pvpIncreasePanel = FindChild("TopUI/pvp_increase_dmg");
            pvpIncreaseText = FindChildComponent<TextMeshProUGUI>("dmg", pvpIncreasePanel);
            tenCdPanel = FindChild("TopUI/pvp_ten_panel");
            pvpPlayerInfoPanel = FindChild("TopUI/pvp_playerinfo");
            pvpPlayerInfoAutoSize = FindChildComponent<PvpPlayerInfoAutoSize>("TopUI/pvp_playerinfo");
            MineActiveObj = FindChild("TopUI/MineActive_GameObj");
            Image_MineActive = FindChildComponent<Image>("TopUI/MineActive_GameObj/Mine_Special1/GameObject/icon");
            GameButton_MineActive = FindChildComponent<GameButton>("TopUI/MineActive_GameObj/Mine_Special1");
            Text_NewTournamentScore = FindChildComponent<TextMeshProUGUI>("TopUI/Text_NewTournamentScore");
            Text_NewTournamentRound = FindChildComponent<TextMeshProUGUI>("TopUI/Text_NewTournamentRound");
            TournamentRoundAnim = FindChildComponent<Animation>("TopUI/Text_NewTournamentRound");
            // Hidden here; only triple-consecutive tournament battles turn it on in
            // ScreenBattleStartInit.
            Text_NewTournamentScore.gameObject.SetActive(false);
            // These sub-initialisers must run before the first ResetUI, which touches
            // Rect_MonthRace, Rect_MonthRaceTip and TitanRect that they look up.
            OnMonthRaceInit();
            OnTitanInit();
            OnWorldBossInit();

            BattleRoadAnim = FindChildComponent<Animation>("bgMap/BattleRoad/BattleRoadAnim");
            BattleRoadImage = FindChildComponent<Image>("bgMap/BattleRoad/BattleRoadAnim");
            Road2 = FindChildComponent<Image>("bgMap/BattleRoad/road2");
            jiefeng1 = FindChildComponent<Image>("bgMap/BattleRoad/jiefeng1");
            // Disables jiefeng1's Animator when there is one; a missing Animator is allowed.
            var animator = jiefeng1.gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                animator.enabled = false;
            }

            jiefeng2 = FindChildComponent<Image>("bgMap/BattleRoad/jiefeng1/jiefeng2");
            jiefeng2.enabled = false;
            var roadObj = FindChild("bgMap/BattleRoad");
            if (roadObj != null)
            {
                // Gives the road subtree its own nested Canvas, added only when bgMap/BattleRoad
                // exists.
                roadObj.AddComponent<Canvas>();
            }
            
            battleMatchTween = FindChildComponent<UTweenAlpha>("battleMatch");
            match3Group = FindChildComponent<RectTransform>("battleMatch/match3Group");
            matchBgBlack = FindChildComponent<Image>("battleMatch/matchBgBlack");
            commonAttItemGroup = FindChildComponent<RectTransform>("commonAttItemGroup");
            hurtTextGroup = FindChildComponent<RectTransform>("hurtTextGroup");
            EffectGroup = FindChildComponent<RectTransform>("EffectGroup");
            TuoweiGroup = FindChildComponent<RectTransform>("TuoweiGroup");
            // Clearing first keeps the list at exactly seven entries, Observer0 to Observer6,
            // whatever it held before.
            ObserverItemGroup.Clear();
            for (int i = 0; i < 7; i++)
            {
                RectTransform rtf =
                    FindChildComponent<RectTransform>("TopUI/WorldBoss/Rect_Observer/Observer" + i);
                ObserverItemGroup.Add(rtf);
            }

            matchBg = FindChildComponent<Image>("battleMatch/matchBg/bg1");
            heroHeadList = FindChildComponent<RectTransform>("heroHeadList");
            matchEff = FindChildComponent<RectTransform>("battleMatch/matchEff");
            matchEffAnim = FindChildComponent<Animation>("battleMatch/matchEff");
            yanwuGroup = FindChildComponent<RectTransform>("yanwuGroup");
            battleRound = BattleRound.GetByComponent(FindChild("EffectGroup/BattleRound"));
            comboUI = ComboUI.GetByComponent(FindChild("EffectGroup/ComboUI"));
            BattleSkillNameText =
                FindChildComponent<TextMeshProUGUI>("EffectGroup/BattleSkillNameBg/BattleSkillNameText");
            BattleSkillNameAnim = FindChildComponent<Animation>("EffectGroup/BattleSkillNameBg");
            BattleAllianceSkillNameText =
                FindChildComponent<TextMeshProUGUI>("EffectGroup/BattleAllianceSkillNameBg/BattleSkillNameText");
            BattleAllianceSkillNameAnim = FindChildComponent<Animation>("EffectGroup/BattleAllianceSkillNameBg");
            BattleLevelSkillNameText =
                FindChildComponent<TextMeshProUGUI>("EffectGroup/BattleLevelSkillNameBg/BattleLevelSkillNameText");
            BattleLevelSkillNameAnim = FindChildComponent<Animation>("EffectGroup/BattleLevelSkillNameBg");

            VictoryAnim = BattleEndTextUI.GetByComponent(FindChild("TopGroup/Victory"));
            DefeatAnim = BattleEndTextUI.GetByComponent(FindChild("TopGroup/Defeat"));
            TitansVictoryAnim = BattleEndTextUI.GetByComponent(FindChild("TopGroup/TitansVictory"));

            StageGroup = FindChild("heroGroup2/StageGroup");
            ItemBg = FindChild("heroGroup/ItemBg");
            heroStageBG = FindChild("heroStageBG");

            enemyStage = FindChild("EnemyStage");
            clickOther = FindChild("clickOther");
            ItemGroup = FindChild("itemGroup");            
            battleResultPanel = FindChild("TopUI/battleResultPanel");
            JumpEndSpine = FindChild("TopUI/JumpEndSpine");
            kezhiObj = FindChild("TopUI/kezhiObj");
            kezhiObjBtn = FindChildComponent<GameButton>("TopUI/kezhiObj");
            battleResultTxt = FindChildComponent<TextMeshProUGUI>("TopUI/battleResultPanel/battleResultTxt");
            battleResultPanel.SetActive(false);
            // Removes any children left in the prefab under the hero stage background and the head
            // list, so the five heroes added below are the only head-list children.
            UnityUtil.ClearChildren(heroStageBG.transform);
            UnityUtil.ClearChildren(heroHeadList);

            boxAmount = FindChildComponent<TextMeshProUGUI>("TopUI/boxAmount");
            resAmount = FindChildComponent<TextMeshProUGUI>("TopUI/resAmount");
            box = FindChildComponent<RectTransform>("TopUI/box");
            material = FindChildComponent<RectTransform>("TopUI/material");
            TopUI = FindChildComponent<RectTransform>("TopUI");
            BuffImage = FindChildComponent<Image>("UnVisibleGroup/BuffImage");
            herpHpGroup = FindChildComponent<RectTransform>("heroHpGroup");
            EnemyHpGroup = FindChildComponent<RectTransform>("EnemyHpGroup");
            battleItemTip = BattleItemTip.GetByComponent(FindChild("TopUI/BattleItemTip"));
            Text_WaveAmount = FindChildComponent<TextMeshProUGUI>("TopUI/waveObj/Text_WaveAmount");
            KezhiTip = FindChildComponent<UTweenAlpha>("TopUI/KezhiTip");
            KezhiCloseBtn = FindChildComponent<GameButton>("TopUI/KezhiTip/GuideText2/NextBtn");
            freeBtn = FindChildComponent<Image>("TopUI/freeBtn");
            autoBtn = FindChildComponent<GameButton>("TopUI/autoBtn");
            autoBtnAnim = FindChildComponent<Animation>("TopUI/autoBtn");
            AutoTxt = FindChildComponent<TextMeshProUGUI>("TopUI/AutoTxt");
            AutoTxt.gameObject.SetActive(false);
            // Stores this screen in MatchEffectManager's static screenBattle field, where other
            // battle code can reach it.
            MatchEffectManager.screenBattle = this;

            AllianceBattleSliderTip = FindChildComponent<UTweenAlpha>("TopUI/AllianceBattleSliderTip");
            AllianceBattleSliderTipText =
                FindChildComponent<TextMeshProUGUI>("TopUI/AllianceBattleSliderTip/GuideText2/Image/Text2");
            AllianceBattleSliderTipClose =
                FindChildComponent<GameButton>("TopUI/AllianceBattleSliderTip/GuideText2/NextBtn");
            GuideText2 = FindChildComponent<RectTransform>("TopUI/KezhiTip/GuideText2");
            monsterTip = MonsterTip.GetByComponent(FindChild("TopUI/MonsterTip"));
            heroTip = HeroTip.GetByComponent(FindChild("TopUI/HeroTip"));

            allianceSkillSlider = AllianceSkillSlider.GetByComponent(FindChild("TopUI/allianceBattle"));
            s2SkillSlider = S2SkillSlider.GetByComponent(FindChild("TopUI/S2_GameObj"));
            s2Skill4FullEnergySlider =
                S2Skill4FullEnergy.GetByComponent(FindChild("TopUI/s2Skill4FullEnergy"));
            questLevelSkill4FullEnergySlider =
                QuestSkill4FullEnergy.GetByComponent(FindChild("TopUI/SuperElement/questSkill4FullEnergy"));
            GameButton_SuperElementTip = FindChildComponent<GameButton>("TopUI/SuperElement/superElementTipBtn");
            specialGemSkillFullEnergySlider =
                SpecialGemSkillFullEnergy.GetByComponent(FindChild("TopUI/SpecialGem/specialGemSkillFullEnergy"));
            GameButton_SpecialGemTip = FindChildComponent<GameButton>("TopUI/SpecialGem/specialGemTipBtn");
            dragonGemSkillFullEnergySlider =
                DragonGemSkillFullEnergy.GetByComponent(FindChild("TopUI/DragonGem/dragonGemSkillFullEnergy"));
            // Closing the shared tip also refreshes the buff list, matching what each opener does
            // before showing it.
            AllianceBattleSliderTipClose.onEnableClick.AddListener(() =>
            {
                AllianceBattleSliderTip.gameObject.SetActive(false);
                s2SkillSlider.SetBuffListVisible();
            });
            KezhiCloseBtn.onEnableClick.AddListener(() => { KezhiTip.gameObject.SetActive(false); });
            // Opens KezhiTip and rebuilds GuideText2 at once so the tip has its final size in the
            // same frame.
            kezhiObjBtn.onEnableClick.AddListener(() =>
            {
                KezhiTip.gameObject.SetActive(true);
                LayoutRebuilder.ForceRebuildLayoutImmediate(GuideText2);
            });
            autoBtn.onEnableClick.AddListener(OnClickAutoBtn);
            // freeBtn is an Image, so its click is taken through UIEventListener rather than a
            // GameButton event.
            UIEventListener.Get(freeBtn.gameObject).onClick = OnClickFreeBtn;
            // Loaded once and registered in m_needUnload, alongside the map sprites added there in
            // ScreenBattleStartInit; the heroes below are clones of it.
            var InitHeroPrefab =
                ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/BattleHero"));
            ReplaceAssetManager.AddUnloadPrefab(m_needUnload, InitHeroPrefab);
            // Five hero views, i from 1 to 5; scale is forced to 1 and heroList keeps them in
            // creation order, which is also their order under heroHeadList.
            for (int i = 1; i < 6; i++)
            {
                var sourceObj = GameObject.Instantiate(InitHeroPrefab);
                BattleHero hero = new BattleHero(sourceObj);
                hero.transform.localScale = new Vector3(1f, 1f, 1f);
                hero.transform.SetParent(heroHeadList);
                heroList.Add(hero);
            }

            // Four slots, i from 1 to 4, map to BattleItem1 to BattleItem4; battleItemList index 0
            // is BattleItem1.
            for (int i = 1; i < 5; i++)
            {
                var battleItem = BattleItem.GetByComponent(FindChild($"itemGroup/RealItems/BattleItem{i}"));
                battleItemList.Add(battleItem);
            }

            // Runs when the road animation finishes; the work waits five frames, then empties
            // EnemyHpGroup and heroStageBG and raises ApplicationCMD_BG_ROAD_END_RUN.
            BattleRoadAnim.GetComponent<AnimationAction>().OnShowFinished = () =>
            {
                UnityUtil.SetFrameOut(5, () =>
                {
                    UnityUtil.ClearChildren(EnemyHpGroup.transform);
                    UnityUtil.ClearChildren(heroStageBG.transform);
                    NotificationManager.Instance.Notify("ApplicationCMD_BG_ROAD_END_RUN");
                });
            };
            battleRound.gameObject.SetActive(false);
            // Reparented under EffectGroup, whose Canvas sorting order is raised together with
            // TopUI at battle start.
            battleRound.transform.SetParent(EffectGroup.transform);
            // A tap on the background area clears the current target in BattleManager's
            // battleInfo.
            AddMouseClick(clickOther, () =>
            {
                HotSingleton<BattleManager>.Instance.battleInfo.clearTarget();
            });
            matchBgBlack.gameObject.SetActive(false);
            UnityUtil.TouchComponent<GameButton>(StageGroup).onEnableClick.AddListener(()=>
            {
                
            });

            // Both tips are parked with SetPoolX now and deactivated three frames later.
            monsterTip.SetPoolX();
            heroTip.SetPoolX();
            UnityUtil.SetFrameOut(3, () =>
            {
                monsterTip.gameObject.SetActive(false);
                heroTip.gameObject.SetActive(false);
            });
            StageGroup.SetActive(false);
            battleResultPanel.SetActive(false);
            JumpEndSpine.SetActive(false);
            AddMouseClick(JumpEndSpine, JumpEndSpineFun);
            TopUICanvas = TopUI.GetComponent<Canvas>();
            EffectGroupUICanvas = EffectGroup.GetComponent<Canvas>();
            // Both canvases start at sorting order 10; ScreenBattleStartInit raises them to 23 a
            // quarter second after a battle starts.
            TopUICanvas.sortingOrder = 10;
            EffectGroupUICanvas.sortingOrder = 10;

            UIEventListener.Get(allianceSkillSlider.gameObject).onClick = onAllianceSkillSliderClick;
            // The full-energy stage skill bar shares the alliance slider handler, which shows the
            // tip with whatever text it already holds.
            UIEventListener.Get(s2Skill4FullEnergySlider.gameObject).onClick = onAllianceSkillSliderClick;
            UIEventListener.Get(questLevelSkill4FullEnergySlider.gameObject).onClick = onQuestLevelSkillSliderClick;
            GameButton_SuperElementTip.onEnableClick.AddListener(onSuperElementTipClick);
            UIEventListener.Get(specialGemSkillFullEnergySlider.gameObject).onClick = onSpecialGemSkillSliderClick;
            GameButton_SpecialGemTip.onEnableClick.AddListener(onSpecialGemTipClick);
            UIEventListener.Get(dragonGemSkillFullEnergySlider.gameObject).onClick = onDragonGemSkillSliderClick;

            // Grid layout that ScreenBattleStartInit enables for two seconds at each start and
            // then disables, leaving the hero heads where it placed them.
            heroHeadListLayout = heroHeadList.GetComponent<GridLayoutGroup>();

            GameButton_MineActive.onEnableClick.AddListener(Onclick);
        }

        /// <summary>
        /// Click handler of the MineActive buff icon: picks the description source by battleType,
        /// writes it into AllianceBattleSliderTip and shows it. When the match result or config row
        /// is missing nothing is shown, and for ALLIANCE_BATTLE only trigger type 1 skills get a
        /// tip.
        /// </summary>
        public void Onclick()
        {
            if (battleType == BattleType.TOURNAMENT_BATTLE)
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult != null)
                {
                    HotConfTournamentActive _TournamentActive = HotConfTournamentActive.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn);
                    if (_TournamentActive != null)
                    {
                        s2SkillSlider.SetBuffListVisible();
                        AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(_TournamentActive.skillDesc);
                        AllianceBattleSliderTip.gameObject.SetActive(true);
                        // The text is rebuilt, then the layouts found from it and from its parent,
                        // then the text again, so the tip's size reflects the new description in
                        // this frame.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                    }
                }
            }
            else if (battleType ==BattleType.BALANCE_BATTLE)
            {
                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult != null)
                {
                    ConfBalanceActive _BalanceActive = ConfBalanceActive.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn);
                    if (_BalanceActive!=null)
                    {
                        s2SkillSlider.SetBuffListVisible();
                        AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(_BalanceActive.skillDesc);
                        AllianceBattleSliderTip.gameObject.SetActive(true);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent.GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                    }
                }
            }
            else if (battleType == BattleType.ALLIANCE_BATTLE)
            {
                // The alliance skill id comes from battleInitInfo, so this works in replays as
                // well as live battles.
                ConfAllianceWarSkill _AllianceWarSkill = ConfAllianceWarSkill.Get(battleInitInfo.allianceSkillId);
                if (_AllianceWarSkill != null)
                {
                    if (_AllianceWarSkill.triggertype == 1)
                    {
                        s2SkillSlider.SetBuffListVisible();
                        AllianceBattleSliderTipText.text =
                            LanguageManager.Instance.GetLanguageText(_AllianceWarSkill.ruleDesc2);
                        AllianceBattleSliderTip.gameObject.SetActive(true);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform
                            .GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent
                            .GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                    }
                }
                else
                {
                    // A missing skill row is logged instead of shown.
                    LogUtil.LogError("表AllianceWarSkill中没有对应的技能id:"+battleInitInfo.allianceSkillId.ToString());
                }
            }
            else if(battleType==BattleType.MINE_BATTLE)
            {
                // Mine tips read the live MineBattleModel activity, not the BattleData snapshot
                // taken at start.
                if (Singleton<MineBattleModel>.Instance.mineActivity != null)
                {
                    ConfMineActiveShow _MineActive =
                        ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
                    if (_MineActive != null)
                    {
                        s2SkillSlider.SetBuffListVisible();
                        AllianceBattleSliderTipText.text =
                            LanguageManager.Instance.GetLanguageText(_MineActive.desc);
                        AllianceBattleSliderTip.gameObject.SetActive(true);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform
                            .GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent
                            .GetComponentInParent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
                    }
                }
            }
        }

        /// <summary>
        /// Shows AllianceBattleSliderTip without setting its text, so it repeats the last
        /// description written by another handler.
        /// </summary>
        private void onAllianceSkillSliderClick(GameObject obj)
        {
            s2SkillSlider.SetBuffListVisible();
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
        }

        /// <summary>
        /// Casts the event skill when the bar reports it ready; otherwise the click falls back to
        /// the super-element explanation.
        /// </summary>
        private void onQuestLevelSkillSliderClick(GameObject obj)
        {
            if (questLevelSkill4FullEnergySlider.IsCanSkill())
            {
                questLevelSkill4FullEnergySlider.skillAttack();
            }
            else
            {
                onSuperElementTipClick();
            }
        }

        /// <summary>
        /// Also called once automatically at start the first time a player meets this event type,
        /// gated by a PlayerPrefs flag keyed by player ID.
        /// </summary>
        private void onSuperElementTipClick()
        {
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText("UI_superElement_desc_02");
            s2SkillSlider.SetBuffListVisible();
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
        }

        /// <summary>
        /// The text key comes from the slider itself; also opened once automatically at start,
        /// gated by a PlayerPrefs flag per player ID.
        /// </summary>
        private void onSpecialGemSkillSliderClick(GameObject obj)
        {
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(specialGemSkillFullEnergySlider.descKey);
            s2SkillSlider.SetBuffListVisible();
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
        }
        
        /// <summary>
        /// Opens the separate special gem info window instead of the inline tip.
        /// </summary>
        private void onSpecialGemTipClick()
        {
            WindowManager.ShowWindow(HotWindowType.Window_SpecialGemInfo);
        }

        /// <summary>
        /// Same pattern as the special gem handler, with the description key taken from the dragon
        /// gem bar's desc.
        /// </summary>
        void onDragonGemSkillSliderClick(GameObject obj)
        {
            AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(dragonGemSkillFullEnergySlider.desc);
            s2SkillSlider.SetBuffListVisible();
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
        }

        /// <summary>
        /// Tap handler for the end spine: hides it, and outside local guide battles runs
        /// MatchEffectManager.BattleEndCallBack once and clears it, so a second tap finds nothing
        /// to run.
        /// </summary>
        private void JumpEndSpineFun()
        {
            JumpEndSpine.SetActive(false);
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
            {
                return;
            }

            EventHelper.Instance.Do(MatchEffectManager.BattleEndCallBack);
            MatchEffectManager.BattleEndCallBack = null;
        }

        /// <summary>
        /// Used after a flee is confirmed: finishBattle runs first, and FreeBattle for the current
        /// LevelId runs only in its completion callback.
        /// </summary>
        private void DelayCallEnd()
        {
            HotSingleton<BattleManager>.Instance.finishBattle(false, () =>
            {
                HotSingleton<BattleManager>.Instance.FreeBattle(LevelId);
            });
            
        }

        /// <summary>
        /// Checks run in a fixed order: replay first, then alliance titan, world boss, alliance
        /// battle, and finally every other type. All paths show window 1210 with a
        /// Window_TwiceNotarizeScript.Param; titan and world boss build it in OnTitanFree and
        /// OnWorldBossFree, which skip it once the titan clock has ended.
        /// </summary>
        private void OnClickFreeBtn(GameObject obj)
        {
            // A replay quit finishes the battle, hides the screen and goes home directly, without
            // setting isFledBattle or calling FreeBattle.
            if (IsReplay)
            {
                WindowManager.ShowWindow(1210,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        NotarizeAc = () =>
                        {
                            WindowManager.HideWindow(1210);
                            HotSingleton<BattleManager>.Instance.finishBattle(false);
                            ScreenManager.HideScreen(ScreenID.Battle);
                            Singleton<JumpManager>.Instance.EnterHomeScreen();
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("battle_exit_title"),
                        InfoID = LanguageManager.Instance.GetLanguageText("battle_exit_des"),
                        CancelID = "battle_exit_button_continue",
                        NotarizeID = "battle_exit_button_quit",
                        OpenType = OpenTwiceNotarizeType.ShowCancel
                    });
                return;
            }

            if (battleType == BattleType.ALLIANCE_TITAN)
            {
                OnTitanFree();
                return;
            }

            // World-boss info windows still open over the battle are deactivated and hidden before
            // the flee dialog appears.
            if (battleType == BattleType.WORLDBOSS_BATTLE)
            {
                //关掉世界boss信息界面
                if (battleType == BattleType.WORLDBOSS_BATTLE )
                {
                    if (windowWorldBossObj != null && windowWorldBossObj.activeInHierarchy)
                    {
                        windowWorldBossObj.SetActive(false);
                    }

                    if (windowEditTeamWorldBossObj != null && windowEditTeamWorldBossObj.activeInHierarchy)
                    {
                        windowEditTeamWorldBossObj.SetActive(false);
                    }
                    
                    WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
                    WindowManager.HideWindow(WindowID.WindowID_EditTeamWorldBoss);
                }
                
                OnWorldBossFree();
                return;
            }
            // Alliance flee uses its own title and description keys but the same confirm action as
            // the default path: mark isFledBattle, close the dialog, then DelayCallEnd.
            if (battleType == BattleType.ALLIANCE_BATTLE)
            {
                WindowManager.ShowWindow(1210,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        NotarizeAc = () =>
                        {
                            HotSingleton<BattleManager>.Instance.isFledBattle = true;
                            WindowManager.HideWindow(1210);
                            DelayCallEnd();
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("flee_titan_battle_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("alliance_war_flee_desc"),
                        CancelID = "flee_titan_battle_panel_btn_001",
                        NotarizeID =
                            "flee_titan_battle_panel_btn_002",
                        OpenType = OpenTwiceNotarizeType.ShowCancel
                    });
                return;
            }

            WindowManager.ShowWindow(1210,
                new Window_TwiceNotarizeScript.Param()
                {
                    NotarizeAc = () =>
                    {
                        HotSingleton<BattleManager>.Instance.isFledBattle = true;
                        WindowManager.HideWindow(1210);
                        DelayCallEnd();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("battle_exit_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("battle_exit_des"),
                    CancelID = "battle_exit_button_continue",
                    NotarizeID = "battle_exit_button_quit",
                    OpenType = OpenTwiceNotarizeType.ShowCancel
                });
        }

        /// <summary>
        /// Back opens the flee flow only while the battle is running and window 1210 is not already
        /// active, so repeated back presses do not stack dialogs.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (!HotSingleton<BattleManager>.Instance.isBattleFinish() && !WindowManager.IsActive(1210))
            {
                OnClickFreeBtn(null);
            }
        }

        /// <summary>
        /// Toggles the static Match3Manager.isAutoBattle. Turning auto on shows AutoTxt, sets the
        /// button material's _TimeScale to 2 and raises ApplicationCMD_AUTO_BATTLE; turning it off
        /// sets _TimeScale to 0 and raises nothing. CheckUseItemGuide calls it to switch auto off.
        /// </summary>
        private void OnClickAutoBtn()
        {
            if (battleType == BattleType.WORLDBOSS_BATTLE)
            {
                //关掉世界boss信息界面
                
                if (windowWorldBossObj != null && windowWorldBossObj.activeInHierarchy)
                {
                    windowWorldBossObj.SetActive(false);
                }

                if (windowEditTeamWorldBossObj != null && windowEditTeamWorldBossObj.activeInHierarchy)
                {
                    windowEditTeamWorldBossObj.SetActive(false);
                }
                
                WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
                WindowManager.HideWindow(WindowID.WindowID_EditTeamWorldBoss);
            }
            battleItemTip.gameObject.SetActive(false);
            Match3Manager.isAutoBattle = !Match3Manager.isAutoBattle;
            if (Match3Manager.isAutoBattle)
            {
                AutoTxt.gameObject.SetActive(true);
                autoBtnAnim.GetComponent<Image>().material.SetFloat("_TimeScale", 2f);
                NotificationManager.Instance.Notify("ApplicationCMD_AUTO_BATTLE");
            }
            else
            {
                AutoTxt.gameObject.SetActive(false);
                autoBtnAnim.GetComponent<Image>().material.SetFloat("_TimeScale", 0f);
            }
        }

        /// <summary>
        /// Gives heroHpGroup an overriding Canvas, added if missing, with order 21 when raised and
        /// 7 otherwise; 21 sits above the 10 that TopUI and EffectGroup start at but below the 23
        /// they get after the start timeout.
        /// </summary>
        public void ChangeHeroHpLayer(bool isChange)
        {
            if (isChange)
            {
                Canvas canvas = UnityUtil.TouchComponent<Canvas>(herpHpGroup.gameObject);
                canvas.overrideSorting = true;
                canvas.sortingOrder = 21;
            }
            else
            {
                Canvas canvas = UnityUtil.TouchComponent<Canvas>(herpHpGroup.gameObject);
                canvas.overrideSorting = true;
                canvas.sortingOrder = 7;
            }
        }

        /// <summary>
        /// PvP, alliance, mine, tournament and balance battles never show the round banner; the
        /// callback is then not invoked either, so callers cannot depend on it in those modes.
        /// </summary>
        public void UpdateRound(string textContent, bool boss,System.Action callBack)
        {
            if (battleType == BattleType.PVP
                || battleType == BattleType.ALLIANCE_BATTLE
                || battleType == BattleType.MINE_BATTLE
                || battleType==BattleType.TOURNAMENT_BATTLE
                || battleType == BattleType.BALANCE_BATTLE)
            {
                return;
            }
            battleRound.UpdateRound(textContent, boss,callBack);
        }

        private void SetBorder()
        {
        }

        int LevelId;
        int battleType;
        private bool bgLocked;
        /// <summary>
        /// Data must be a Hashtable holding int values under "Data" (the level id) and
        /// "battleType"; the unboxing casts throw if either is missing or of another type. OnOpen
        /// relies on both being stored first.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            var data = (Hashtable) Data;
            LevelId = (int) data["Data"];
            battleType = (int) data["battleType"];
        }

        public int GetLevelId { get { return LevelId; } }
        public int GetBattleType { get { return battleType; } }

        /// <summary>
        /// Returns every optional panel to its default before each battle and zeros all clock and
        /// flag fields; ScreenBattleStartInit then shows only what the current mode needs, so
        /// ResetUI must run before it.
        /// </summary>
        private void ResetUI()
        {
            boxAmount.text = resAmount.text = "0";
            pvpVsPanel.SetActive(false);
            pvpPlayerInfoPanel.SetActive(false);

            boxAmount.gameObject.SetActive(true);
            resAmount.gameObject.SetActive(true);
            box.gameObject.SetActive(true);
            material.gameObject.SetActive(true);

            allianceSkillSlider.gameObject.SetActive(false);
            s2Skill4FullEnergySlider.gameObject.SetActive(false);
            //使用关卡力量满能量技能UI
            questLevelSkill4FullEnergySlider.gameObject.SetActive(false);
            GameButton_SuperElementTip.gameObject.SetActive(false);
            //使用护符元素满能量技能UI
            specialGemSkillFullEnergySlider.gameObject.SetActive(false);
            GameButton_SpecialGemTip.gameObject.SetActive(false);
            
            JumpEndSpine.SetActive(false);
            VictoryAnim.gameObject.SetActive(false);
            DefeatAnim.gameObject.SetActive(false);
            TitansVictoryAnim.gameObject.SetActive(false);
            UnityUtil.ClearChildren(hurtTextGroup);
            AutoTxt.gameObject.SetActive(false);
            autoBtnAnim.GetComponent<Image>().material.SetFloat("_TimeScale", 0f);
            TitanRect.SetActive(false);
            // Keeps the device awake during the battle; OnClose restores
            // SleepTimeout.SystemSetting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            s2SkillSlider.ResetUI();

            pvpCdText.gameObject.SetActive(false);
            tenCdPanel.gameObject.SetActive(false);
            pvpIncreasePanel.gameObject.SetActive(false);
            pvpVsPanel.gameObject.SetActive(false);

            Rect_MonthRaceTip.gameObject.SetActive(false);
            Rect_MonthRace.SetActive(false);

            AllianceBattleSliderTip.gameObject.SetActive(false);
            KezhiTip.gameObject.SetActive(false);
            battleItemTip.gameObject.SetActive(false);
            heroTip.gameObject.SetActive(false);
            monsterTip.gameObject.SetActive(false);
            MineActiveObj.SetActive(false);
            pvpEndTime = 0;
            pvpBattleTotalTime = 0;
            pvpBattleCountDownTime = 0;
            pvpBattleShowCDTime = 0;
            pvpBattleShowRoundTime = 0;
            pvpBattleDmgPercent = 0;
            alreadyShowRoundPanel = false;
            alreadyShowCdPanel = false;
            isPvpTimeOut = false;
            m_IsMonthRace = false;
            dropAmount = 0;

            allianceEndTime = 0;
            allianceBattleTotalTime = 0;
            allianceBattleCountDownTime = 0;
            allianceBattleShowCDTime = 0;
            isAllianceBattleTimeOut = false;

            m_TitanTotalTime = 0;
            m_TitanCountDownTime = 0;
            TitanEndTime = 0;
            m_IsTitanTimeOut = false;
            UsedHarpoonHitCount = 0;
            
            UnityUtil.ActiveChildren(EffectGroup);
            Text_WaveAmount.transform.parent.gameObject.SetActive(false);
            kezhiObj.SetActive(true);

            // Only the children under each observer slot are removed; the seven slot transforms
            // stay in the list.
            foreach (var observerItem in ObserverItemGroup)
            {
                UnityUtil.ClearChildren(observerItem);
            }

            HotSingleton<SyncBuffAnimParamManager>.Instance.ClearData();
        }

        /// <summary>
        /// Opens one battle: garbage collection, UI reset, handler registration, then
        /// ScreenBattleStartInit. Every handler added here has a matching Remove in OnClose, and
        /// the world-boss and titan damage handlers are added later inside ScreenBattleStartInit.
        /// </summary>
        protected override void OnOpen()
        {
            System.GC.Collect();
            Application.targetFrameRate = 60;
            base.OnOpen();

            SoundManager.Instance.StopMusic();

            // Local guide battles get a fresh seed from Random.Range(0, 1000), an int from 0 to
            // 999; other battles take the seed from BattleServerModel when battleInitInfo is
            // built.
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
            {
                RandomBattle.InitRandomSeed(Random.Range(0, 1000));
            }

            battleItemTip.gameObject.SetActive(false);
            // During any guide the auto button, flee button and item bar are hidden; mode setup
            // later can hide them further, and only mine battles turn autoBtn back on.
            autoBtn.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsGuide);
            freeBtn.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsGuide);
            ItemGroup.SetActive(!Singleton<GuideManager>.Instance.IsGuide);
            ItemBg.SetActive(!Singleton<GuideManager>.Instance.IsGuide);
            battleRound.gameObject.SetActive(false);

            s2SkillSlider.S2_Special_Zhufu.SetActive(false);
            
            if (battleType != BattleType.WORLDBOSS_BATTLE)
            {
                Rect_WorldBoss.SetActive(false);
            }
            else
            {
                Rect_WorldBoss.SetActive(true);
            }
            
            // ResetUI does not touch the guide-controlled buttons above, so their state survives
            // it.
            ResetUI();
            // OnUpdate is driven by RunTimer rather than a MonoBehaviour Update; StopPvpUpdate can
            // detach it early for PvP-style battles, and OnClose detaches it again.
            RunTimer.Instance.OnUpdate += OnUpdate;
            NotificationManager.Instance.Add("ApplicationCMD_COMBO_PLAY", ComboPlay);
            NotificationManager.Instance.Add("ApplicationCMD_COMBO_STOP", ComboStop);
            NotificationManager.Instance.Add("ApplicationCMD_BG_ROAD_START_RUN", StartRunBg);
            NotificationManager.Instance.Add("ApplicationCMD_NPC_REFRESH_FINISH", onRefreshFinish);
            NotificationManager.Instance.Add("ApplicationCMD_PLAYER_CLOSE_TURN", onLockClose);
            NotificationManager.Instance.Add("ApplicationCMD_SHOW_BATTLE_SKILL_NAME", onShowHeroSkillName);
            NotificationManager.Instance.Add("ApplicationCMD_SHOW_BATTLE_LEVEL_SKILL_NAME", onShowLevelSkillName);
            NotificationManager.Instance.Add("ApplicationCMD_SHOW_BATTLE_ALLIANCE_SKILL_NAME",
                onShowAllianceSkillName);
            NotificationManager.Instance.Add("ApplicationCMD_SHOW_BATTLE_STAGE_VISIBLE", onShowStage);
            NotificationManager.Instance.Add("ApplicationCMD_SHOW_BATTLE_VorD", onBattleEndText);
            NotificationManager.Instance.Add("ApplicationCMD_BATTLE_RESULT_SHOW", onShowBattleResult);
            NotificationManager.Instance.Add("ApplicationCMD_PVP_BATTLE_ROUND_TIME", UpdatePvpRoundTimes);
            NotificationManager.Instance.Add("ApplicationCMD_BATTLE_MONSTER_TIP", onShowMonsterTip);
            NotificationManager.Instance.Add("ApplicationCMD_BATTLE_HERO_TIP", onShowHeroTip);
            NotificationManager.Instance.Add("ApplicationCMD_STOP_PVP_BATTLE_UPDATE", StopPvpUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_STOP_TITAN_BATTLE_UPDATE", StopTitanUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_Guide_HideBattleMatch", HideBattleMatch);
            NotificationManager.Instance.Add("ApplicationCMD_HarpoonUseRefresh", HarpoonUseRefresh);
            NotificationManager.Instance.Add("ApplicationCMD_BattleClearTap", BattleClearTap);
            NotificationManager.Instance.Add("ApplicationCMD_PLAYER_OPERATE_TURN", onLockOpen);
            NotificationManager.Instance.Add("ApplicationCMD_PLAYER_CLOSE_TURN_NOBLACK", onLockOpen2);
            
            // Runs after all handlers are registered, so any notification raised during start-up
            // already has its handler.
            ScreenBattleStartInit();
            wxb.hotMgr.SetGarbageCollectState(true);
            BattleLogReport.AddListener();
        }

        /// <summary>
        /// value is a boxed int: 1 shows the victory banner, 0 the defeat banner, 2 hides every
        /// banner and the end spine. In titan and world-boss battles any value other than 2 shows
        /// TitansVictoryAnim with the same text. The end spine is shown first in every case and
        /// only 2 hides it again.
        /// </summary>
        void onBattleEndText(object value)
        {
            JumpEndSpine.SetActive(true);
            TitansVictoryAnim.gameObject.SetActive(false);
            if (battleType == BattleType.ALLIANCE_TITAN)
            {
                if ((int) value == 2)
                {
                    JumpEndSpine.SetActive(false);
                    VictoryAnim.gameObject.SetActive(false);
                    DefeatAnim.gameObject.SetActive(false);   
                    TitansVictoryAnim.gameObject.SetActive(false);
                    return;
                }

                VictoryAnim.gameObject.SetActive(false);
                DefeatAnim.gameObject.SetActive(false);
                TitansVictoryAnim.gameObject.SetActive(true);
                TitansVictoryAnim.SetText("titan_battle_result_desc_001");
                return;
            }
            
            if (battleType == BattleType.WORLDBOSS_BATTLE)
            {
                if ((int) value == 2)
                {
                    JumpEndSpine.SetActive(false);
                    VictoryAnim.gameObject.SetActive(false);
                    DefeatAnim.gameObject.SetActive(false);   
                    TitansVictoryAnim.gameObject.SetActive(false);
                    return;
                }

                VictoryAnim.gameObject.SetActive(false);
                DefeatAnim.gameObject.SetActive(false);
                TitansVictoryAnim.gameObject.SetActive(true);
                TitansVictoryAnim.SetText("titan_battle_result_desc_001");
                return;
            }

            if ((int) value == 1)
            {
                VictoryAnim.gameObject.SetActive(true);
                VictoryAnim.SetText("UI_battle_report_effect_001");
            }
            else if ((int) value == 0)
            {
                DefeatAnim.gameObject.SetActive(true);
                DefeatAnim.SetText("UI_battle_report_effect_002");
            }
            else if ((int) value == 2)
            {
                JumpEndSpine.SetActive(false);
                VictoryAnim.gameObject.SetActive(false);
                DefeatAnim.gameObject.SetActive(false);                
            }
        }

        /// <summary>
        /// Returns early when the screen or its ViewRoot is gone, then shows BattleManager's
        /// running total as plain text.
        /// </summary>
        void OnWorldBossDamage()
        {
            if (this == null || ViewRoot == null)
                return;
            int damage = HotSingleton<BattleManager>.Instance.WorldBossTotalDamage;
            worldBossTotalDamageText.text = damage.ToString();
        }
        
        void OnAllianceTitanDamage()
        {
            if (this == null || ViewRoot == null)
                return;
            int damage = HotSingleton<BattleManager>.Instance.AllianceTitanTotalDamage;
            allianceTitanTotalDamageText.text = damage.ToString();
        }

        /// <summary>
        /// msg is an ArrayList of side string, int, bool and BattleItem. "friend" raises the stage
        /// panel bottom to 185 and shows the item tip; "enemy" keeps it at 0, deselects the current
        /// target and shows the tip; any other side hides both and selects the stored target again.
        /// </summary>
        void onShowStage(object msg)
        {
            var data = msg as ArrayList;
            StageGroup.SetActive(true);
            if ((string) data[0] == "friend")
            {
                StageGroup.GetComponent<RectTransform>().offsetMin = new Vector2(0, 185);
                battleItemTip.OnUpdate((int) data[1], (bool) data[2], (BattleItem) data[3]);
                battleItemTip.gameObject.SetActive(true);
            }
            else if ((string) data[0] == "enemy")
            {
                StageGroup.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                var enemyItem = HotSingleton<BattleManager>.Instance.battleInfo.getSelectedTarget();
                if (enemyItem != null)
                {
                    enemyItem.cancelSelect();
                }

                battleItemTip.OnUpdate((int) data[1], (bool) data[2], (BattleItem) data[3]);
                battleItemTip.gameObject.SetActive(true);
            }
            else
            {
                battleItemTip.gameObject.SetActive(false);

                StageGroup.SetActive(false);
                var enemyItem = HotSingleton<BattleManager>.Instance.battleInfo.getSelectedTarget();
                if (enemyItem != null)
                {
                    enemyItem.select();
                }
            }
        }

        /// <summary>
        /// isWIn must be a boxed bool; the panel shows its literal value for ten seconds.
        /// </summary>
        void onShowBattleResult(object isWIn)
        {
            battleResultPanel.SetActive(true);
            if ((bool)isWIn)
            {
                battleResultTxt.text="true";
            }
            else
            {
                battleResultTxt.text="false";
            }
            TimeUtil.SetTimeOut(10f, () =>
            {
                battleResultPanel.SetActive(false);
            });
        }

        /// <summary>
        /// Shows the hero skill name at full opacity for 1 s, plays the fade animation, then hides
        /// the banner 0.4 s later. StopAllCoroutines runs on the same text component passed to
        /// DelayTimeCall as host, before the sequence is started again for a new name.
        /// </summary>
        void onShowHeroSkillName(object SkillName)
        {
            BattleSkillNameText.StopAllCoroutines();
            BattleSkillNameText.text = LanguageManager.Instance.GetLanguageText(SkillName.ToString());
            BattleSkillNameText.transform.parent.gameObject.SetActive(true);
            BattleSkillNameAnim.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            BattleSkillNameText.color = new Color(1, 1, 1, 1);
            UnityUtil.DelayTimeCall(1f, BattleSkillNameText,
                () =>
                {
                    BattleSkillNameAnim.Play(PlayMode.StopAll);
                    UnityUtil.DelayTimeCall(0.4f, BattleSkillNameText, () =>
                    {
                        BattleSkillNameText.transform.parent.gameObject.SetActive(false);
                    });
                });
        }

        /// <summary>
        /// Same timing as the hero skill name, but the animation is also played once at the start,
        /// after the background colour is reset.
        /// </summary>
        void onShowLevelSkillName(object SkillName)
        {
            BattleLevelSkillNameText.StopAllCoroutines();
            BattleLevelSkillNameText.text =
                LanguageManager.Instance.GetLanguageText(SkillName.ToString());
            BattleLevelSkillNameText.transform.parent.gameObject.SetActive(true);
            BattleLevelSkillNameAnim.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            BattleLevelSkillNameText.color = new Color(1, 1, 1, 1);
            BattleLevelSkillNameAnim.Play(PlayMode.StopAll);
            UnityUtil.DelayTimeCall(1f, BattleLevelSkillNameText,
                () =>
                {
                    BattleLevelSkillNameAnim.Play(PlayMode.StopAll);
                    UnityUtil.DelayTimeCall(0.4f, BattleLevelSkillNameText, () =>
                    {
                        BattleLevelSkillNameText.transform.parent.gameObject.SetActive(false);
                    });
                });
        }

        /// <summary>
        /// Ignored unless BattleManager's current type is ALLIANCE_BATTLE; unlike the other two
        /// handlers, the background colour is not reset here.
        /// </summary>
        void onShowAllianceSkillName(object SkillName)
        {
            if(HotSingleton<BattleManager>.Instance.currentBattleType!=BattleType.ALLIANCE_BATTLE)
            {
                return;
            }
            
            BattleAllianceSkillNameText.StopAllCoroutines();
            BattleAllianceSkillNameText.text =
                LanguageManager.Instance.GetLanguageText(SkillName.ToString());
            BattleAllianceSkillNameText.transform.parent.gameObject.SetActive(true);
            BattleAllianceSkillNameText.color = new Color(1, 1, 1, 1);
            UnityUtil.DelayTimeCall(1f, BattleAllianceSkillNameText,
                () =>
                {
                    BattleAllianceSkillNameAnim.Play(PlayMode.StopAll);
                    UnityUtil.DelayTimeCall(0.4f,
                        BattleAllianceSkillNameText, () =>
                        {
                            BattleAllianceSkillNameText.transform.parent.gameObject
                                .SetActive(false);
                        });
                });
        }

        /// <summary>
        /// Ignored while the stage panel is open. null parks both tips with SetPoolX; otherwise
        /// data must be a BattleEnemy.
        /// </summary>
        void onShowMonsterTip(object data)
        {
            if (StageGroup.activeSelf)
            {
                return;
            }

            if (data == null)
            {
                monsterTip.SetPoolX();
                heroTip.SetPoolX();
            }
            else
            {
                monsterTip.OnUpdate((BattleEnemy) data);
            }
        }

        /// <summary>
        /// Public entry shared with StartRunBg: null parks both tips, a BattleHeroData fills the
        /// hero view, and anything else is cast to BattleEnemy for the enemy view.
        /// </summary>
        public void onShowHeroTip(object data)
        {
            if (StageGroup.activeSelf)
                return;
            if (data == null)
            {
                monsterTip.SetPoolX();
                heroTip.SetPoolX();
                
            }
            else
            {
                if (data is BattleHeroData)
                {
                    heroTip.OnUpdate((BattleHeroData)data, battleType);
                }
                else
                {
                    heroTip.OnUpdateEnemy((BattleEnemy) data, battleType);
                }
            }
        }

        /// <summary>
        /// Sound ids for combo steps 1 to 9, indexed by ComboPlay.
        /// </summary>
        private int[] ComboArray = new[] {11, 12, 13, 14, 15, 16, 17, 18, 19};

        /// <summary>
        /// Plays the combo animation and a sound chosen from the combo count: the index is ComboNum
        /// % 10, forced to 9 above 9 and to 1 at 0 or below. ComboNum 3 gives index 3 and sound 13;
        /// 15 gives 9 and sound 19; 0 gives 1 and sound 11.
        /// </summary>
        private void ComboPlay(object obj)
        {
            comboUI.play(SysModel.ComboNum);
            var ComboIndex = SysModel.ComboNum % 10;
            if (SysModel.ComboNum > 9)
            {
                ComboIndex = 9;
            }

            if (ComboIndex <= 0)
            {
                ComboIndex = 1;
            }

            SoundManager.Instance.PlaySound(ComboArray[ComboIndex - 1]); //11 19
        }

        private void ComboStop(object obj)
        {
            comboUI.playStopAnim();
        }

        /// <summary>
        /// Start of a road run: tips parked, board locked, road animation played and the overlay
        /// dimmed through onLockClose.
        /// </summary>
        private void StartRunBg()
        {
            onShowHeroTip(null);
            onShowMonsterTip(null);
            Match3Manager.isLocked = true;
            BattleRoadAnim.Play(PlayMode.StopAll);
            onLockClose();
        }

        /// <summary>
        /// boci is the wave number. Wave 1 starts the server clock, unlocks the board and runs the
        /// two Calculate4 die checks; every wave refreshes the wave counter text.
        /// </summary>
        private void onRefreshFinish(object boci)
        {
            if ((int) boci == 1)
            {
                HotSingleton<BattleServerModel>.Instance.SetBattleStartTime();
                Log.Info("onRefreshFinish");

                Match3Manager.isLocked = false;
                HotSingleton<Calculate4>.Instance.CheckDie2();
                HotSingleton<Calculate4>.Instance.DoCheckDieCallBack();
            }

            // Advances the guide only when its current id is 200010 and wave 2 has just been
            // refreshed.
            if (Singleton<GuideManager>.Instance.Id == 200010 && (int) boci == 2)
            {
                Singleton<GuideManager>.Instance.Next();
            }

            Text_WaveAmount.text = string.Format("{0}/{1}",
                HotSingleton<BattleManager>.Instance.battleInfo.waveAmount,
                HotSingleton<BattleManager>.Instance.battleInfo.waveAmountTotal);
        }

        /// <summary>
        /// Sets bgLocked and fades matchBgBlack from clear to alpha (byte)(0.1 * 255) = 25 over 0.1
        /// s. Match3Manager.isLocked is left unchanged.
        /// </summary>
        private void onLockClose()
        {
            bgLocked = true;
            matchBgBlack.color = new Color(0, 0, 0, 0);
            matchBgBlack.DOColor(new Color32(0, 0, 0, (byte) (0.1f * 255)), 0.1f);
            matchBgBlack.gameObject.SetActive(true);
        }
        
        /// <summary>
        /// Locks the board without showing the overlay.
        /// </summary>
        private void onLockOpen2()
        {
            Match3Manager.isLocked = true;
        }

        /// <summary>
        /// Fades the overlay to clear in 0.1 s; only on completion is it hidden, the guide possibly
        /// advanced, the board unlocked and the item guide checked. The matchBgBlack check covers
        /// an overlay destroyed during the fade.
        /// </summary>
        private void onLockOpen()
        {
            bgLocked = false;
            var tweener = matchBgBlack.DOColor(new Color32(0, 0, 0, (byte) (0f * 255)), 0.1f);
            tweener.OnComplete(() =>
            {
                if (matchBgBlack)
                {
                    matchBgBlack.gameObject.SetActive(false);
                }

                // The guide advances only when GuideManager reports that its next step is a match
                // operation.
                if (Singleton<GuideManager>.Instance.IsNextMatchOperate())
                {
                    Singleton<GuideManager>.Instance.Next();
                }
                
                if (bgLocked)
                {
                    Match3Manager.isLocked = false;
                }
                else
                {
                    Match3Manager.isLocked = false;
                }
                
                CheckUseItemGuide();
            });
            tweener.Play();
        }

        /// <summary>
        /// Item guide for one level: runs only outside guides when both this screen's level and the
        /// world map's current level are 10201. It needs item sn 601 in a slot and a visible hero
        /// below full HP, marks the first such hero, and if GuideManager accepts guide 1030001
        /// while auto is on, switches auto battle off.
        /// </summary>
        private void CheckUseItemGuide()
        {
            if (Singleton<GuideManager>.Instance.IsGuide == false &&
                LevelId == 10201 &&
                Singleton<WorldMapModel>.Instance.CurLevelId == 10201)
            {
                bool isHasItem = false;
                int itemCount = battleItemList.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    // Any slot holding sn 601 is enough; the loop stops at the first.
                    if (battleItemList[i].sn == 601)
                    {
                        isHasItem = true;
                        break;
                    }
                }

                if (isHasItem)
                {
                    isHasItem = false;
                    // isHasItem is reused: from here on it means a visible, wounded hero was
                    // found.
                    itemCount = heroList.Count;
                    for (int i = 0; i < itemCount; i++)
                    {
                        if (heroList[i].gameObject.activeSelf && !heroList[i].IsFullHp)
                        {
                            heroList[i].SetUseItemGuideTarget();
                            isHasItem = true;
                            break;
                        }
                    }
                }

                if (isHasItem)
                {
                    if (Singleton<GuideManager>.Instance.SetAccwiz(1030001))
                    {
                        if (Match3Manager.isAutoBattle)
                        {
                            OnClickAutoBtn();
                        }
                    }
                }
            }
        }

        #region BattleRoad

        /// <summary>
        /// Polled every 15th frame for PvP, mine, tournament and balance battles. Tournament model
        /// value 3 shows the timer for the whole battle; the others only within the last
        /// pvpBattleShowCDTime seconds. At 0 or below the battle is finished, requested again on
        /// each poll until StopPvpUpdate sets isPvpTimeOut.
        /// </summary>
        private void UpdatePvpTime()
        {
            if (Time.frameCount % 15 != 0)
            {
                return;
            }
            if (battleType != BattleType.PVP && 
                battleType != BattleType.MINE_BATTLE &&
                battleType != BattleType.TOURNAMENT_BATTLE &&
                battleType != BattleType.BALANCE_BATTLE)
            {
                return;
            }
            if (battleType == BattleType.TOURNAMENT_BATTLE && HotSingleton<BattleServerModel>.Instance.TournamentModel == 3)
            {
                int time = pvpEndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (time > 0)
                {
                    if (!alreadyShowCdPanel)
                    {
                        alreadyShowCdPanel = true;
                        if (battleRound != null)
                        {
                            battleRound.ShowPvpBattleCd(LanguageManager.Instance.GetLanguageText("raids_wave_desc_002"));
                        }
                    }

                    // The ten-second panel only fires on a poll that lands exactly on 10; at the
                    // 60 fps target there are about four polls per second, so one of them normally
                    // does.
                    if (time == 10 && tenCdPanel != null)
                    {
                        tenCdPanel.SetActive(true);
                        TenCdUI tenCdUI = TenCdUI.GetByComponent(tenCdPanel);
                        tenCdUI.SetEnable(true);
                    }

                    if (pvpCdText != null)
                    {
                        pvpCdText.gameObject.SetActive(true);
                        pvpCdText.text = TimeHelper.ToTimeText4(time);
                    }
                }
                else if (!isPvpTimeOut)
                {
                    LogUtil.LogInfo("PvpTournamentTimeOut-------------------");
                    HotSingleton<BattleManager>.Instance.finishBattle(false);
                }
            }
            else
            {
                // Example: pvpEndTime 1000 and ShowCDTime 30. At timestamp 960 time is 40 and the
                // method returns; at 975 time is 25 and the timer shows 25; at 1000 time is 0 and
                // finishBattle is requested.
                int time = pvpEndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (time > pvpBattleShowCDTime)
                {
                    return;
                }

                if (time > 0 && time <= pvpBattleShowCDTime)
                {
                    if (!alreadyShowCdPanel)
                    {
                        alreadyShowCdPanel = true;
                        if (battleRound != null)
                        {
                            battleRound.ShowPvpBattleCd(LanguageManager.Instance.GetLanguageText("raids_wave_desc_002"));
                        }
                    }

                    if (time == 10 && tenCdPanel != null)
                    {
                        tenCdPanel.SetActive(true);
                        TenCdUI tenCdUI = TenCdUI.GetByComponent(tenCdPanel);
                        tenCdUI.SetEnable(true);
                    }

                    if (pvpCdText != null)
                    {
                        pvpCdText.gameObject.SetActive(true);
                        pvpCdText.text = TimeHelper.ToTimeText4(time);
                    }
                }
                else if (!isPvpTimeOut)
                {
                    LogUtil.LogInfo("PvpTimeOut-------------------");
                    HotSingleton<BattleManager>.Instance.finishBattle(false);
                }
            }
        }

        /// <summary>
        /// Switches auto battle off for every type. For PvP-style types it also detaches OnUpdate
        /// from RunTimer, which stops every per-frame call in OnUpdate including
        /// Match3Manager.OnUpdate, hides the timers and sets isPvpTimeOut.
        /// </summary>
        private void StopPvpUpdate()
        {
            Match3Manager.isAutoBattle = false;
            AutoTxt.gameObject.SetActive(false);
            autoBtnAnim.GetComponent<Image>().material.SetFloat("_TimeScale", 0f);
            if (battleType != BattleType.PVP 
                && battleType != BattleType.MINE_BATTLE
                && battleType != BattleType.TOURNAMENT_BATTLE
                && battleType != BattleType.BALANCE_BATTLE)
            {
                return;
            }

            RunTimer.Instance.OnUpdate -= OnUpdate;
            tenCdPanel.SetActive(false);
            TenCdUI tenCdUI = TenCdUI.GetByComponent(tenCdPanel);
            tenCdUI.SetEnable(false);
            pvpCdText.gameObject.SetActive(false);
            pvpIncreasePanel.SetActive(false);
            isPvpTimeOut = true;
        }

        /// <summary>
        /// Guide hook: fades the battleMatch subtree over 2.5 s, advancing the guide when done, and
        /// adds timer 14 whose updates copy matchBg's colour alpha into its material; OnClose
        /// removes timer 14.
        /// </summary>
        private void HideBattleMatch()
        {
            float matchAlpha = 2.5f;
            battleMatchTween.onFinished = () =>
            {               
                Singleton<GuideManager>.Instance.Next();
            };
            battleMatchTween.m_duration = matchAlpha ;
            battleMatchTween.m_graphics = battleMatchTween.GetComponentsInChildren<Graphic>();

            battleMatchTween.PlayForward();

            TimerManager.Add(14, 1f, -1f, 999999, 1000).OnUpdate += OnUpdateTimerClock;
        }

        /// <summary>
        /// Copies matchBg's colour alpha into its material's _AlphaScale on each timer update.
        /// </summary>
        private void OnUpdateTimerClock(float progress)
        {
            float alpha = matchBg.color.a;
            matchBg.material.SetFloat("_AlphaScale", alpha);
        }

        /// <summary>
        /// Reacts only once the round count passes pvpBattleShowRoundTime; earlier rounds leave the
        /// bonus panel hidden.
        /// </summary>
        private void UpdatePvpRoundTimes()
        {
            if (HotSingleton<BattleManager>.Instance.battleInfo.roundTimes > pvpBattleShowRoundTime)
            {
                UpdatePvpRoundText();
            }
        }

        /// <summary>
        /// Percent = rounds past the threshold × per-round bonus × 100 + 100. With threshold 10,
        /// round 12 and bonus 0.05: 2 × 0.05 × 100 + 100 = 110, stored as pvpIncreaseDmg 110 and
        /// shown as 110%. The value is written into battleInfo, so this changes battle data as well
        /// as the label.
        /// </summary>
        private void UpdatePvpRoundText()
        {            
            pvpIncreasePanel.SetActive(true);
            float percent = (HotSingleton<BattleManager>.Instance.battleInfo.roundTimes - pvpBattleShowRoundTime)
                * pvpBattleDmgPercent * 100f + 100f;
            HotSingleton<BattleManager>.Instance.battleInfo.pvpIncreaseDmg = (int)percent;
            pvpIncreaseText.text = LanguageManager.Instance.GetLanguageText("battle_increasec_damage_desc_002",
                HotSingleton<BattleManager>.Instance.battleInfo.roundTimes, percent.ToString() + "%");
        }

        #endregion

        #region Month Race

        /// <summary>
        /// Looks up the event panel and its tip; the panel button opens the tip, and both the tip's
        /// next button and its image close it.
        /// </summary>
        private void OnMonthRaceInit()
        {
            Rect_MonthRace = FindChild("TopUI/MonthRace");
            Rect_MonthRace.SetActive(false);
            GameButton_MonthRace = FindChildComponent<GameButton>("TopUI/MonthRace/Image");
            Text_MonthRaceWave = FindChildComponent<TextMeshProUGUI>("TopUI/MonthRace/Wave");
            Text_MonthRaceTime = FindChildComponent<TextMeshProUGUI>("TopUI/MonthRace/Time");
            Rect_MonthRaceTip = FindChild("TopUI/MonthRaceTip");
            Rect_MonthRaceTip.SetActive(false);
            GameButton_MonthRaceTip = FindChildComponent<GameButton>("TopUI/MonthRaceTip/GuideText/NextBtn");
            GameButton_MonthRaceTipImage = FindChildComponent<GameButton>("TopUI/MonthRaceTip/GuideImage");
            GameButton_MonthRace.onEnableClick.AddListener(() =>
            {
                Rect_MonthRaceTip.SetActive(true);
            });
            GameButton_MonthRaceTip.onEnableClick.AddListener(() =>
            {
                Rect_MonthRaceTip.SetActive(false);
            });
            GameButton_MonthRaceTipImage.onEnableClick.AddListener(() =>
            {
                Rect_MonthRaceTip.SetActive(false);
            });
        }

        /// <summary>
        /// Records the start in unscaled milliseconds and shows the event panel only when the
        /// caller has set m_IsMonthRace just before.
        /// </summary>
        private void OnMonthRaceOpenData()
        {
            m_BattleStartTime = (long)(Time.unscaledTime * 1000f);
            Rect_MonthRace.SetActive(m_IsMonthRace);
        }

        public void UpdateMonthRaceRound(int waveAmount)
        {
            Text_MonthRaceWave.text = string.Format(LanguageManager.Instance.GetLanguageText("event_quest_battle_wave_txt"), waveAmount);
        }

        /// <summary>
        /// Advances the event clock only for these six event types and only while the battle is
        /// running.
        /// </summary>
        private void OnMonthRaceUpdate()
        {
            if (battleType != BattleType.QUEST_BABYLONTOWER &&
                battleType != BattleType.QUEST_INFINITE_TOWER &&
                battleType != BattleType.QUEST_MONTH_RACE &&
                battleType != BattleType.QUEST_BABYLONTOWER_NEW &&
                battleType != BattleType.FAMILY_QUEST &&
                battleType != BattleType.NEW_PVE_BATTLE)
            {
                return;
            }

            if (HotSingleton<BattleManager>.Instance.IsBattleEnd == false)
            {
                UpdateMonthRaceTime();
            }
        }

        /// <summary>
        /// Elapsed unscaled milliseconds are multiplied by the highest integer time scale seen so
        /// far. Math.Max of 1 and a 1.5 scale is 1.5, truncated to 1; a scale of 2 makes 30,000 ms
        /// elapsed count as 60,000. The result goes to BattleServerModel and the label.
        /// </summary>
        private void UpdateMonthRaceTime()
        {
            battleTimeScale = (int)Math.Max(battleTimeScale, Time.timeScale);//保证在整场战斗中倍数不会变小
            int time = (int)(Time.unscaledTime * 1000f - m_BattleStartTime) * battleTimeScale;
            HotSingleton<BattleServerModel>.Instance.SetTotalUseTime(time);
            Text_MonthRaceTime.text = TimeHelper.ToTimeText8(time);
        }

        #endregion

        #region Titan

        /// <summary>
        /// Looks up the titan panel and harpoon counter and hooks the harpoon tip; TitanRect starts
        /// hidden and is shown by the titan and world-boss setups.
        /// </summary>
        void OnTitanInit()
        {
            TitanRect = FindChild("TopUI/Titan");
            TitanRect.SetActive(false);
            TitanRect_Top = FindChild("TopUI/Titan/Rect_Top");
            TitanTimerText = FindChildComponent<TextMeshProUGUI>("TopUI/Titan/Time");
            TitanCountDownTenCdUI = TenCdUI.GetByComponent(FindChild("TopUI/Titan/CountDownTime"));

            HarpoonHitGroup = FindChild("TopUI/Titan/HarpoonHitGroup");
            HarpoonHitButton = FindChildComponent<GameButton>("TopUI/Titan/HarpoonHitGroup");
            HarpoonHitText = FindChildComponent<TextMeshProUGUI>("TopUI/Titan/HarpoonHitGroup/Count");

            allianceTitanTotalDamageText =
                FindChildComponent<TextMeshProUGUI>("TopUI/Titan/Rect_Top/Text_Damage");

            HarpoonHitButton.onEnableClick.AddListener(OnClickHarpoonHit);
        }

        /// <summary>
        /// Called from OnInit; looks up the world-boss panel, fills dicDifficulty and wires the
        /// difficulty, skill and passive tip buttons.
        /// </summary>
        public void OnWorldBossInit()
        {
            Rect_WorldBoss = FindChild("TopUI/WorldBoss");

            GameButton_Difficult = FindChildComponent<GameButton>("TopUI/WorldBoss/Rect_Left/Rect_Difficult");
            GameButton_Skill = FindChildComponent<GameButton>("TopUI/WorldBoss/Rect_Left/Image_SkillBG");
            GameButton_Passive = FindChildComponent<GameButton>("TopUI/WorldBoss/Rect_Left/Image_PassiveBg");

            worldBossTotalDamageText = FindChildComponent<TextMeshProUGUI>("TopUI/WorldBoss/Rect_Top/Text_Damage");

            txtSkillRound = FindChildComponent<TextMeshProUGUI>("TopUI/WorldBoss/Rect_Left/Image_SkillBG/Image_BG/Text_Num");
            txtPassiveRound = FindChildComponent<TextMeshProUGUI>("TopUI/WorldBoss/Rect_Left/Image_PassiveBg/Image_BG/Text_Num");
            dicDifficulty.Clear();
            // i runs 1 to 3, finding Image_1 to Image_3 under the difficulty button.
            for (int i = 1; i < 4; i++)
            {
                dicDifficulty.Add(i,FindChild(string.Format("Image_{0}",i),GameButton_Difficult.gameObject));
            }

            GameButton_Difficult.onEnableClick.AddListener(OnClickWorldBossDifficult);
            GameButton_Skill.onEnableClick.AddListener(OnClickWorldBossSkill);
            GameButton_Passive.onEnableClick.AddListener(OnClickWorldBossPassive);
        }
        
        

        /// <summary>
        /// Shows a common tip positioned 0.7 units below the harpoon button.
        /// </summary>
        private void OnClickHarpoonHit()
        {
            string desc = LanguageManager.Instance.GetLanguageText("battle_harpoon_used_title");
            string title = LanguageManager.Instance.GetLanguageText("battle_harpoon_used_desc");
            Vector2 position = new Vector2(HarpoonHitButton.transform.position.x, HarpoonHitButton.transform.position.y - 0.7f);
            TipManager.Instance.ShowCommonTip(desc, title, position, 0.5f);
        }

        /// <summary>
        /// Builds the difficulty text from WorldBossModel's grade 1, 2 or 3 and its difficulty row;
        /// a missing row or another grade leaves the builder empty, and the tip still opens, with
        /// no text.
        /// </summary>
        private void OnClickWorldBossDifficult()
        {

            StringBuilder sb = new StringBuilder();
            HotConfTitanDifficulties hotConfTitanDifficulties = HotSingleton<WorldBossModel>.Instance.TitanDifficultie;
            if (hotConfTitanDifficulties != null)
            {
                // Grades 1 and 2 insert the titan value, grades 2 and 3 the hero bonus with a
                // leading plus; grade 3 uses a fixed titan line instead of a number.
                switch (HotSingleton<WorldBossModel>.Instance.mDifficultGrade)
                {
                    case 1:
                        sb.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_cautious_battle")).Append("\n\n").Append(LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_011")).Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"),string.Format("\n{0}",hotConfTitanDifficulties.titan)));
                        break;
                    case 2:
                        sb.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_brave_battle")).Append("\n\n").Append(string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"),string.Format("\n+{0}", hotConfTitanDifficulties.heros))).Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"),string.Format("\n{0}",hotConfTitanDifficulties.titan)));
                        break;
                    case 3:
                        sb.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_extreme_battle")).Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"),string.Format("\n+{0}", hotConfTitanDifficulties.heros))).Append("\n").Append(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_021"));
                        break;
                    default:
                        break;
                }
            }

            AllianceBattleSliderTipText.text = sb.ToString();
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
        }
        
        /// <summary>
        /// Both world-boss tip buttons show a fixed localised text in the shared tip, rebuilding
        /// layout the same way as Onclick.
        /// </summary>
        private void OnClickWorldBossSkill()
        {
            string skill = string.Empty;
            skill = LanguageManager.Instance.GetLanguageText("mythic_titan_guardians_tips");
            AllianceBattleSliderTipText.text = skill;
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            
        }
        
        private void OnClickWorldBossPassive()
        {
            string passive = string.Empty;
            string desc = string.Empty;
            passive = LanguageManager.Instance.GetLanguageText("mythic_titan_item_interference_tips");
            AllianceBattleSliderTipText.text = passive;
            AllianceBattleSliderTip.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform.parent
                .GetComponentInParent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(AllianceBattleSliderTipText.rectTransform);
            
        }
        /// <summary>
        /// Reads the titan clock from TITAN_BATTLE_TIME and TITAN_BATTLE_COUNT_DOWN; int.Parse
        /// throws if either value is not an integer. The end time is now plus total, and the label
        /// is drawn once at full time before the first poll.
        /// </summary>
        private void OnTitanOpenData()
        {
            m_TitanTotalTime = int.Parse(ConfConstants.Get("TITAN_BATTLE_TIME").value);
            m_TitanCountDownTime = int.Parse(ConfConstants.Get("TITAN_BATTLE_COUNT_DOWN").value);
            TitanEndTime = m_TitanTotalTime + Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            UpdateTitanTime(m_TitanTotalTime);

            boxAmount.gameObject.SetActive(false);
            resAmount.gameObject.SetActive(false);
            box.gameObject.SetActive(false);
            material.gameObject.SetActive(false);
            kezhiObj.SetActive(false);

            TitanRect.SetActive(true);
            TitanRect_Top.SetActive(true);
            m_IsTitanTimeOut = false;

            // The harpoon counter is shown only when AllianceModel allows it, and restarts at 0/5.
            HarpoonHitGroup.SetActive(Singleton<AllianceModel>.Instance.AllianceBossShowHarpoonHit());
            UsedHarpoonHitCount = 0;
            HarpoonHitText.text = $"{UsedHarpoonHitCount}/{HarpoonHitMaxCount}";

            allianceTitanTotalDamageText.text = "0";
        }
        
        /// <summary>
        /// Same clock as the titan setup but from the MYTHIC_TITAN constants; the top damage row
        /// and harpoon group stay hidden and the world-boss panel is shown instead.
        /// </summary>
        private void OnWorldBossOpenData()
        {
            m_TitanTotalTime = int.Parse(ConfConstants.Get("MYTHIC_TITAN_BATTLE_TIME").value);
            m_TitanCountDownTime = int.Parse(ConfConstants.Get("MYTHIC_TITAN_BATTLE_COUNT_DOWN").value);
            TitanEndTime = m_TitanTotalTime + Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            UpdateTitanTime(m_TitanTotalTime);

            m_IsTitanTimeOut = false;

            TitanRect.SetActive(true);
            TitanRect_Top.SetActive(false);

            boxAmount.gameObject.SetActive(false);
            resAmount.gameObject.SetActive(false);
            box.gameObject.SetActive(false);
            material.gameObject.SetActive(false);
            kezhiObj.SetActive(false);
            HarpoonHitGroup.SetActive(false);
            
            Rect_WorldBoss.SetActive(true);
            worldBossTotalDamageText.text = "0";
        }

        /// <summary>
        /// Polled every 15th frame for titan and world-boss battles. Remaining time at or above 0
        /// is drawn; below 0 the label shows 0, BattleTimeOut is set, and the finish waits until
        /// the board is unlocked, retrying on each later poll.
        /// </summary>
        private void OnTitanUpdate()
        {
            if (Time.frameCount % 15 != 0)
            {
                return;
            }
            if (battleType != BattleType.ALLIANCE_TITAN && battleType != BattleType.WORLDBOSS_BATTLE)
            {
                return;
            }

            // Remaining seconds are the end time minus the current timestamp; exactly 0 still
            // draws 0 without timing out, and the timeout path starts at -1.
            int time = TitanEndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (time >= 0)
            {
                UpdateTitanTime(time);
            }
            else
            {
                UpdateTitanTime(0);
                HotSingleton<BattleManager>.Instance.BattleTimeOut = true;
                if (!Match3Manager.isLocked)
                    TitanFinishBattle(0);
            }
        }

        /// <summary>
        /// Finishes at most once per battle: the first call logs, ends the battle if BattleManager
        /// is still in one, and sets m_IsTitanTimeOut so later calls do nothing.
        /// </summary>
        private void TitanFinishBattle(int time)
        {
            if (!m_IsTitanTimeOut)
            {
                LogUtil.LogFormat("泰坦倒计时结束:{0}", time);
                if (HotSingleton<BattleManager>.Instance.IsInBattle)
                {
                    HotSingleton<BattleManager>.Instance.finishBattle(false);
                }
                m_IsTitanTimeOut = true;
            }
        }

        /// <summary>
        /// Once the clock has ended or a flee was confirmed, the flee button does nothing;
        /// confirming sets isFledBattle, ends through DelayCallEnd and marks the clock as ended.
        /// </summary>
        private void OnWorldBossFree()
        {
            if (!m_IsTitanTimeOut)
            {
                WindowManager.ShowWindow(1210,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        NotarizeAc = () =>
                        {
                            HotSingleton<BattleManager>.Instance.isFledBattle = true;
                            WindowManager.HideWindow(1210);
                            DelayCallEnd();
                            m_IsTitanTimeOut = true;
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("flee_titan_battle_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("mythic_titan_run_tips"),
                        CancelID = "flee_titan_battle_panel_btn_001",
                        NotarizeID = "flee_titan_battle_panel_btn_002",
                        OpenType = OpenTwiceNotarizeType.ShowCancel
                    });
            }
        }
        
        /// <summary>
        /// Titan version of the flee dialog, differing only in its description key.
        /// </summary>
        private void OnTitanFree()
        {
            if (!m_IsTitanTimeOut)
            {
                WindowManager.ShowWindow(1210,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        NotarizeAc = () =>
                        {
                            HotSingleton<BattleManager>.Instance.isFledBattle = true;
                            WindowManager.HideWindow(1210);
                            DelayCallEnd();
                            m_IsTitanTimeOut = true;
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("flee_titan_battle_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("flee_titan_battle_panel_desc_001"),
                        CancelID = "flee_titan_battle_panel_btn_001",
                        NotarizeID = "flee_titan_battle_panel_btn_002",
                        OpenType = OpenTwiceNotarizeType.ShowCancel
                    });
            }
        }

        /// <summary>
        /// While the battle runs, the text is red at or below the count-down value and light grey
        /// above it, and the TenCdUI starts exactly at the count-down value. With a count-down of
        /// 10: 11 shows grey, 10 shows red and starts the count-down. After the battle ends the
        /// count-down UI is switched off instead.
        /// </summary>
        private void UpdateTitanTime(int remainTime)
        {
            if (!HotSingleton<BattleManager>.Instance.IsBattleEnd)
            {
                if (remainTime == m_TitanCountDownTime)
                {
                    TitanCountDownTenCdUI.gameObject.SetActive(true);
                    TitanCountDownTenCdUI.SetEnable(true);
                }
                string color = "<color=#f65356>{0}</color>";
                if (remainTime > m_TitanCountDownTime)
                {
                    color = "<color=#f0f0f0>{0}</color>";
                }                
                TitanTimerText.text = string.Format(color, TimeHelper.ToTimeText5(remainTime));
            }
            else
            {
                TitanCountDownTenCdUI.gameObject.SetActive(false);
                TitanCountDownTenCdUI.SetEnable(false);
            }
        }

        /// <summary>
        /// Only alliance titan battles react; it sets m_IsTitanTimeOut, which blocks
        /// TitanFinishBattle and both flee dialogs.
        /// </summary>
        private void StopTitanUpdate(object value)
        {
            if (battleType != BattleType.ALLIANCE_TITAN)
            {
                return;
            }

            m_IsTitanTimeOut = true;
        }

        /// <summary>
        /// Adds one use and redraws the label as used/5.
        /// </summary>
        private void HarpoonUseRefresh()
        {
            UsedHarpoonHitCount++;
            HarpoonHitText.text = $"{UsedHarpoonHitCount}/{HarpoonHitMaxCount}";
        }
        
        public void BattleClearTap()
        {
            BattleManager.ClearTap();
        }

        #endregion

        #region AllianceBattle

        /// <summary>
        /// Polled every 15th frame for alliance battles; like the PvP clock it stays silent until
        /// remaining time reaches allianceBattleShowCDTime. It sets its own timeout flag on the
        /// first poll at or below 0, so finishBattle is requested at most once, and only if the
        /// battle has not already ended.
        /// </summary>
        private void UpdateAllianceBattleTime()
        {
            if (Time.frameCount % 15 != 0)
            {
                return;
            }

            if (battleType != BattleType.ALLIANCE_BATTLE)
            {
                return;
            }

            int time = allianceEndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            // Example: end 500 and ShowCDTime 20. Timestamp 470 gives 30 and returns; 490 shows 10
            // and the ten-second panel; 500 gives 0 and finishes the battle once.
            if (time > allianceBattleShowCDTime)
            {
                return;
            }

            if (time > 0 && time <= allianceBattleShowCDTime)
            {
                if (time == 10 && tenCdPanel != null)
                {
                    tenCdPanel.SetActive(true);
                    var tenCdUI = TenCdUI.GetByComponent(tenCdPanel);
                    tenCdUI.SetEnable(true);
                }

                if (pvpCdText != null)
                {
                    pvpCdText.gameObject.SetActive(true);
                    pvpCdText.text = TimeHelper.ToTimeText4(time);
                }
            }
            else if (!isAllianceBattleTimeOut)
            {
                isAllianceBattleTimeOut = true;
                if (!HotSingleton<BattleManager>.Instance.IsBattleEnd)
                {
                    LogUtil.LogInfo("timesAlliance------------------------------------");
                    HotSingleton<BattleManager>.Instance.finishBattle(false);
                }
            }
        }

        /// <summary>
        /// Pass-throughs from battle code to the energy bars; each forwards its numbers unchanged
        /// to the named slider.
        /// </summary>
        public void UpdateAllianceBattleSlidder(int curPower, int maxPower)
        {
            allianceSkillSlider.UpdatePower(curPower, maxPower);
        }

        public void ClearAllianceBattleSlider()
        {
            allianceSkillSlider.ClearPower();
        }

        public void UpdateS2Skill4FullEnergy(int curPower, int maxPower)
        {
            s2Skill4FullEnergySlider.UpdatePower(curPower, maxPower);
        }

        public void ClearS2Skill4FullEnergy()
        {
            s2Skill4FullEnergySlider.ClearPower();
        }

        public void UpdateQuestLevelSkill4FullEnergy(int addPower, int maxPower)
        {
            questLevelSkill4FullEnergySlider.UpdatePower(addPower, maxPower);
        }

        public void ClearQuestLevelSkill4FullEnergy()
        {
            questLevelSkill4FullEnergySlider.ClearPower();
        }

        /// <summary>
        /// Returns the skill configured on the event skill bar by its Init at start.
        /// </summary>
        public ConfSkill GetQuestLevelSkillData()
        {
            return questLevelSkill4FullEnergySlider.GetConfSkill();
        }

        public void UpdateSpecialGemSkillFullEnergy(int addPower, int maxPower)
        {
            specialGemSkillFullEnergySlider.UpdatePower(addPower, maxPower);
        }

        public void ClearSpecialGemSkillFullEnergy()
        {
            specialGemSkillFullEnergySlider.ClearPower();
        }

        public void UpdateDragonGemSkillCombo(int currentCombo, int maxCombo)
        {
            dragonGemSkillFullEnergySlider.UpdateCombo(currentCombo, maxCombo);
        }

        public void UpdateDragonGemSkillMana(int currentMana, int maxMana)
        {
            dragonGemSkillFullEnergySlider.UpdateMana(currentMana, maxMana);
        }

        public void UpdateS2Slider(int curPower, int maxPower)
        {
            s2SkillSlider.UpdatePower(curPower, maxPower);
        }

        public void ResetS2Slider()
        {
            s2SkillSlider.ResetPower();
        }
        
        /// <summary>
        /// Writes the watcher round and item cool-down counts; the Unity null checks skip labels
        /// that were not found.
        /// </summary>
        public void UpdateWorldBossRound(int WatcherRound,int ItemCd)
        {
            if (txtSkillRound)
            {
                txtSkillRound.SetText(string.Format("{0}",WatcherRound));
            }

            if (txtPassiveRound)
            {
                txtPassiveRound.SetText(string.Format("{0}",ItemCd));
            }
        }

        #endregion

        #region 战斗开始前的准备

        /// <summary>
        /// 初始化战斗固定数据
        /// </summary>
        /// <param name="battleType"></param>
        /// <param name="levelId"></param>
        private static void InitBattleData(int battleType, int levelId)
        {
            // BattleData is created once and overwritten field by field; fields a branch below
            // does not write keep their values from the previous battle.
            if (BattleData == null)
            {
                BattleData = new ScreenBattleInitData();
            }

            // Start timestamp that the PvP and alliance end times are computed from.
            BattleData.CurrentTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

            //初始化玩家备份战斗信息
            BattleData.PlayerMedalLevel = PlayerModel.Instance.MedalLevel;
            BattleData.PlayerImageId = PlayerModel.Instance.ImageId;
            BattleData.PlayerName = PlayerModel.Instance.Name;
            BattleData.LevelId = levelId;
            BattleData.TotalBoxNum = HotSingleton<BattleServerModel>.Instance.TotalBoxNum;
            BattleData.TotalMaterialNum = HotSingleton<BattleServerModel>.Instance.TotalMaterialNum;
            // Round limit from ConfLevelInfo for stage levels, 0 for every other type.
            BattleData.SetRoundLimitByLevelId(levelId, battleType);
            switch (battleType)
            {
                case BattleType.STAGE_LEVEL:
                    BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                    break;
                case BattleType.PVP:
                    // In a replay the enemy fields get fixed placeholder values instead of live
                    // match info.
                    if (IsReplay)
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = "BattleReplay";
                        BattleData.EnemyAvatarInfo = 1;
                        BattleData.RaidsMedalLv = 1;
                        BattleData.EnemyImageId = 1;
                    }
                    else
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = HotSingleton<RaidsModel>.Instance.dMatchInfo.Name;
                        BattleData.EnemyAvatarInfo = HotSingleton<RaidsModel>.Instance.dMatchInfo.avatarInfo;
                        BattleData.RaidsMedalLv = HotSingleton<RaidsModel>.Instance.medalLv;
                        BattleData.EnemyImageId = HotSingleton<RaidsModel>.Instance.dMatchInfo.imageId;
                    }

                    break;
                case BattleType.TOURNAMENT_BATTLE:
                    if (IsReplay)
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = "BattleReplay";
                        BattleData.EnemyAvatarInfo = 1;
                        BattleData.RaidsMedalLv = 1;
                        BattleData.EnemyImageId = 1;
                        BattleData.TournamentSn = 0;
                    }
                    else
                    {
                        // Live tournaments read the attack team and opponent from RaidsModel's
                        // contest match result and init data; replays use the current team and sn
                        // 0.
                        BattleData.TeamId = HotSingleton<RaidsModel>.Instance.ATTTeamID;
                        BattleData.EnemyName =
                            HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.Name;
                        BattleData.EnemyAvatarInfo =
                            HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.avatarInfo;
                        BattleData.RaidsMedalLv = HotSingleton<RaidsModel>.Instance.medalLv;
                        BattleData.EnemyImageId =
                            HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.imageId;
                        BattleData.TournamentSn = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn;
                    }
                    BattleData.TournamentBattleSkillId = HotSingleton<BattleServerModel>.Instance.TournamentBattleSkillId;
                    break;
                case BattleType.BALANCE_BATTLE:
                    if (IsReplay)
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = "BattleReplay";
                        BattleData.EnemyAvatarInfo = 1;
                        BattleData.RaidsMedalLv = 1;
                        BattleData.EnemyImageId = 1;
                        BattleData.BalanceSn = 0;
                    }
                    else
                    {
                        BattleData.TeamId = HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID;
                        BattleData.EnemyName =
                            HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.Name;
                        BattleData.EnemyAvatarInfo =
                            HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.avatarInfo;
                        BattleData.EnemyImageId =
                            HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.imageId;
                        BattleData.BalanceSn = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn;
                    }
                    BattleData.BalanceBattleSkillId = HotSingleton<BattleServerModel>.Instance.BalanceBattleSkillId;
                    break;
                case BattleType.MINE_BATTLE:
                    if (IsReplay)
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = "BattleReplay";
                        BattleData.EnemyImageId = 1;
                        BattleData.EnemyAvatarInfo = 1;
                        BattleData.MineMedalLv = 1;
                        BattleData.MineActiveId = 0;
                    }
                    else
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.EnemyName = Singleton<MineBattleModel>.Instance.mMineMatchInfo.name;
                        BattleData.EnemyImageId = Singleton<MineBattleModel>.Instance.mMineMatchInfo.imageId;
                        BattleData.EnemyAvatarInfo = Singleton<MineBattleModel>.Instance.mMineMatchInfo.avatarInfo;
                        BattleData.MineMedalLv = Singleton<MineBattleModel>.Instance.mMineMatchInfo.medal;
                        // MineActivity records whether an activity exists; its battle type, status
                        // and id are copied only then.
                        BattleData.MineActivity = Singleton<MineBattleModel>.Instance.mineActivity != null;
                        if (Singleton<MineBattleModel>.Instance.mineActivity != null)
                        {
                            BattleData.MineBattleType = Singleton<MineBattleModel>.Instance.mineBattleType;
                            BattleData.MineStatus = Singleton<MineBattleModel>.Instance.mineActivity.status;
                            BattleData.MineActiveId = Singleton<MineBattleModel>.Instance.mineActivity.activeId;
                        }
                    }

                    break;
                case BattleType.ALLIANCE_TITAN:
                    if (IsReplay)
                    {
                        // Replay titan battles use team 0 and battlefield 101 rather than
                        // BattleServerModel values.
                        BattleData.TeamId = 0;
                        BattleData.TitanBattleField = 101;
                    }
                    else
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.TitanBattleField = HotSingleton<BattleServerModel>.Instance.TitanBattlefield;
                    }
                    break;

                case BattleType.WORLDBOSS_BATTLE:
                    if (IsReplay)
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.WorldBossDifficultGrade = 1;
                        BattleData.WorldBossTitanBattleField = 101;
                        // Replays take the first difficulty row with grade 1.
                        BattleData.TitanDiff = HotConfTitanDifficulties.array[0];
                    }
                    else
                    {
                        BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                        BattleData.WorldBossDifficultGrade = HotSingleton<WorldBossModel>.Instance.mDifficultGrade;
                        BattleData.WorldBossTitanBattleField = HotSingleton<BattleServerModel>.Instance.WorldBossTitanBattlefield;
                        BattleData.TitanDiff = HotSingleton<WorldBossModel>.Instance.TitanDifficultie;
                    }
                    break;
                // All timed event types share the current team id.
                case BattleType.QUEST_BABYLONTOWER:
                case BattleType.QUEST_ACTIVITY_LEVEL:
                case BattleType.QUEST_INFINITE_TOWER:
                case BattleType.QUEST_MONTH_RACE:
                case BattleType.QUEST_BABYLONTOWER_NEW:
                case BattleType.FAMILY_QUEST:
                case BattleType.NEW_PVE_BATTLE:
                    BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                    break;
                case BattleType.NEWBIE_BATTLE:
                    BattleData.TeamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId;
                    break;
                case BattleType.ALLIANCE_BATTLE:
                    if (IsReplay)
                    {
                        BattleData.EnemyName = "BattleReplay";
                        BattleData.EnemyImageId = 1;
                        BattleData.EnemyAvatarInfo = 1;
                        BattleData.AllianceWarMedalLv = 1;
                    }
                    else
                    {
                        BattleData.EnemyName = Singleton<AllianceModel>.Instance.MatchInfo.name;
                        BattleData.EnemyImageId = Singleton<AllianceModel>.Instance.MatchInfo.imageId;
                        BattleData.EnemyAvatarInfo = Singleton<AllianceModel>.Instance.MatchInfo.avatarInfo;
                        BattleData.AllianceWarMedalLv = Singleton<AllianceModel>.Instance.MedalLv;
                    }

                    break;
                default:
                    // Any type without its own case takes EditTeamNewModel's last PvE attack team.
                    BattleData.TeamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId;
                    break;
            }
        }
        
        /// <summary>
        /// Stores a ready BattleInitInfo and marks the next battle as a replay, so
        /// ScreenBattleStartInit uses it instead of building one; OnClose clears IsReplay after
        /// notifying BattleReplayManager.
        /// </summary>
        public static void SetBattleInitInfo(BattleLogic.BattleInitInfo battleInitInfo)
        {
            ScreenBattle.battleInitInfo = battleInitInfo;
            IsReplay = true;
        }

        /// <summary>
        /// Battle start sequence: preload shared resources, snapshot BattleData, obtain and Init
        /// battleInitInfo, configure mode panels and pick the map, apply map colours and sprites,
        /// schedule the board drop-in, then start BattleManager and Match3Manager with the board
        /// locked.
        /// </summary>
        private void ScreenBattleStartInit()
        {
            // Damage UI, attack items and drop boxes are preloaded first; OnClose calls
            // BattlePreLoadRes.ClearResAll.
            BattlePreLoadRes.PreLoadDamageUI();
            BattlePreLoadRes.preLoadAttackItem();
            BattlePreLoadRes.PreLoadDropBox();
            InitBattleData(battleType, LevelId);
            Match3Manager.guideLevelId = LevelId;

            // Non-replay battles build the init info from the guide flag, level, type, server
            // seed, stage data and the team chosen in InitBattleData.
            if (!IsReplay)
            {
                battleInitInfo = BattleDataInitUtils.CreateBattleInitInfo(Singleton<GuideManager>.Instance.IsLocalGuideBattle,
                    LevelId,battleType, HotSingleton<BattleServerModel>.Instance.seed,
                    HotSingleton<BattleServerModel>.Instance.dStageLevelBattle, BattleData.TeamId);
            }
            
            // Init runs for both built and replay info before anything reads it.
            battleInitInfo.Init();
            dropAmount = 0;
            ConfBattleMap xBattleMap = null;
            RectTransform killZone = kezhiObj.transform.GetComponent<RectTransform>();
            // Passed to the skill bar Init calls so they know whether a round limit is active.
            bool haveRoundLimitData = BattleData.roundLimit > 0;
            if (BattleData.roundLimit > 0)
            {
                roundLimit.gameObject.SetActive(true);
                roundLimit.SetRemainRound(BattleData.roundLimit);
            }
            else
            {
                roundLimit.gameObject.SetActive(false);
            }
            
            // Hidden here and shown again only by the stage-level branch when break tasks apply.
            breakTaskIconList.gameObject.SetActive(false);
            
            switch (battleType)
            {
                case BattleType.STAGE_LEVEL:
                    // PvE modes put the kezhi button at y -100; PvP-style modes use -35.
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -100);
                    // Stage levels 1 to 3 hide the kezhi button.
                    kezhiObj.SetActive(BattleData.LevelId > 3);
                    ConfLevelInfo levelInfo = ConfLevelInfo.Get(BattleData.LevelId);
                    // ConfLevelInfo must have a row for this level, since its battlefield, skills
                    // and mana are read without a null check.
                    xBattleMap = ConfBattleMap.Get(levelInfo.battlefield);
                    s2SkillSlider.InitStartSkill(levelInfo.battleSkill, false);
                    s2SkillSlider.InitStartSkill2(levelInfo.battleSkill3, false);                    
                    s2SkillSlider.Init(levelInfo.battleSkill2, levelInfo.manaMax, haveRoundLimitData);
                    // Break task icons need the switch on and two non-empty arrays of equal
                    // length, pairing each task sn with a hero sn by index.
                    if (Singleton<ApplicationModel>.Instance.HeroBreakThroughSwitch == true &&
                        levelInfo.breakTasksn != null && levelInfo.breakTasksn.Length > 0 &&
                        levelInfo.breakTaskHerosn != null && levelInfo.breakTaskHerosn.Length > 0 &&
                        levelInfo.breakTasksn.Length == levelInfo.breakTaskHerosn.Length)
                    {
                        breakTaskIconList.gameObject.SetActive(true);
                        breakTaskIconList.SetTaskList(levelInfo.breakTasksn, levelInfo.breakTaskHerosn);
                    }
                    // A full-energy stage skill adds its own bar when configured above 0.
                    if (levelInfo.battleSkill4EnergyFull > 0)
                    {
                        s2Skill4FullEnergySlider.gameObject.SetActive(true);
                        s2Skill4FullEnergySlider.Init(levelInfo.battleSkill4EnergyFull);
                    }
                    break;
                case BattleType.PVP:
                    ItemGroup.SetActive(false);
                    ItemBg.SetActive(false);
                    battleRound.gameObject.SetActive(false);
                    autoBtn.gameObject.SetActive(false);
                    pvpVsPanel.SetActive(true);
                    pvpPlayerInfoPanel.SetActive(true);
                    boxAmount.gameObject.SetActive(false);
                    resAmount.gameObject.SetActive(false);
                    box.gameObject.SetActive(false);
                    material.gameObject.SetActive(false);
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -35);
                    // PvP clock from config: total, threshold round, count-down and per-round
                    // bonus. int.Parse throws on a malformed constant; the float bonus falls back
                    // to 0 with a logged error.
                    pvpBattleTotalTime = int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_TIME").value);
                    pvpBattleShowRoundTime =
                        int.Parse(ConfConstants.Get("INIT_PVP_BUFF_ROUND_NUM").value);
                    pvpBattleCountDownTime =
                        int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_COUNT_DOWN").value);
                    if (!float.TryParse(ConfConstants.Get("INIT_PVP_BUFF_VALUE").value,
                        GlobalConstants.styleF,
                        GlobalConstants.cultureF,
                        out pvpBattleDmgPercent))
                    {
                        LogUtil.LogError("INIT_PVP_BUFF_VALUE  Covert fail");
                    }

                    // Example: total 180 and count-down 150 give ShowCDTime 30 and an end time 180
                    // after the start snapshot.
                    pvpBattleShowCDTime = pvpBattleTotalTime - pvpBattleCountDownTime;
                    pvpEndTime = BattleData.CurrentTimestamp + pvpBattleTotalTime;
                    // The map comes from the player's medal rank; PlayerMedalLevel must be at
                    // least 1, since it is a 1-based index into ConfRaidRank.array.
                    xBattleMap = ConfBattleMap.Get(ConfRaidRank.array[BattleData.PlayerMedalLevel - 1].battlefield);
                    playerNameText.text = BattleData.PlayerName;
                    enemyNameText.text = BattleData.EnemyName;
                    pvpPlayerInfoAutoSize.SetContent(BattleData.EnemyImageId, 
                                                     BattleData.EnemyAvatarInfo,
                                                     BattleData.RaidsMedalLv,
                                                     BattleData.EnemyName);
                    // The vs image fades in over 1 s, holds 0.5 s and fades out over 0.5 s, after
                    // which the panel is hidden, about 2 s in all; the text fades in step with it.
                    DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                        .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                    DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                    playerNameAnimation.Play("PVP_text_down");
                    enemyNameAnimation.Play("PVP_text_up");
                    break;
                case BattleType.TOURNAMENT_BATTLE:
                    // Triple-consecutive tournaments show a win:lose score. TournamentBattleTimes
                    // counts the current fight, hence the minus 1: on battle 3 with 1 win the
                    // score reads 1 : 1, the loss count in red.
                    if (HotSingleton<BattleServerModel>.Instance.TournamentModel == (int) TournamentModel.TripleConsecutiveBattle)
                    {
                        Text_NewTournamentScore.gameObject.SetActive(true);
                        int winCount = HotSingleton<BattleServerModel>.Instance.TournamentBattleWinCount;
                        int loseCount =HotSingleton<BattleServerModel>.Instance.TournamentBattleTimes-HotSingleton<BattleServerModel>.Instance.TournamentBattleWinCount - 1;
                        string loseColor = $"<color=#ff0000>{loseCount}</color>";
                        Text_NewTournamentScore.text = string.Format(LanguageManager.Instance.GetLanguageText(string.Format("{0}", "3v3Scores")) + "  " + winCount + " : " + loseColor);
                    }
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -35);
                    // Triple mode takes total time and threshold round from the 3V3 constants but
                    // keeps the PvP count-down and bonus.
                    if (HotSingleton<BattleServerModel>.Instance.TournamentModel == (int) TournamentModel.TripleConsecutiveBattle)
                    {
                        pvpBattleTotalTime = int.Parse(ConfConstants.Get("INIT_3V3_BATTLE_TIME").value);
                        pvpBattleShowRoundTime =
                            int.Parse(ConfConstants.Get("INIT_3V3_BUFF_ROUND_NUM").value);
                        pvpBattleCountDownTime =
                            int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_COUNT_DOWN").value);
                        if (!float.TryParse(ConfConstants.Get("INIT_PVP_BUFF_VALUE").value,
                            GlobalConstants.styleF,
                            GlobalConstants.cultureF,
                            out pvpBattleDmgPercent))
                        {
                            LogUtil.LogError("INIT_PVP_BUFF_VALUE  Covert fail");
                        }
                    }
                    else
                    {
                        pvpBattleTotalTime = int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_TIME").value);
                        pvpBattleShowRoundTime =
                            int.Parse(ConfConstants.Get("INIT_PVP_BUFF_ROUND_NUM").value);
                        pvpBattleCountDownTime =
                            int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_COUNT_DOWN").value);
                        if (!float.TryParse(ConfConstants.Get("INIT_PVP_BUFF_VALUE").value,
                            GlobalConstants.styleF,
                            GlobalConstants.cultureF,
                            out pvpBattleDmgPercent))
                        {
                            LogUtil.LogError("INIT_PVP_BUFF_VALUE  Covert fail");
                        }
                    }

                    pvpBattleShowCDTime = pvpBattleTotalTime - pvpBattleCountDownTime;
                    pvpEndTime = BattleData.CurrentTimestamp + pvpBattleTotalTime;
                    xBattleMap = ConfBattleMap.Get(ConfRaidRank.array[BattleData.PlayerMedalLevel - 1].battlefield);
                    ItemGroup.SetActive(false);
                    ItemBg.SetActive(false);
                    battleRound.gameObject.SetActive(false);
                    autoBtn.gameObject.SetActive(false);
                    pvpPlayerInfoPanel.SetActive(true);
                    playerNameText.text = BattleData.PlayerName;
                    enemyNameText.text = BattleData.EnemyName;
                    pvpPlayerInfoAutoSize.SetContent(BattleData.EnemyImageId, 
                                                     BattleData.EnemyAvatarInfo,
                                                     BattleData.RaidsMedalLv,
                                                     BattleData.EnemyName);
                    // From the second triple battle on, a round banner plays instead of the vs
                    // intro; the first triple battle and all other tournament modes show the vs
                    // intro.
                    if (HotSingleton<BattleServerModel>.Instance.TournamentModel == (int) TournamentModel.TripleConsecutiveBattle &&
                        HotSingleton<BattleServerModel>.Instance.TournamentBattleTimes > 1)
                    {
                        Text_NewTournamentRound.text =
                            LanguageManager.Instance.GetLanguageText("3v3RaidRounds",
                                HotSingleton<BattleServerModel>.Instance.TournamentBattleTimes);
                        TournamentRoundAnim.Play();
                    }else if (HotSingleton<BattleServerModel>.Instance.TournamentModel == (int) TournamentModel.TripleConsecutiveBattle &&
                              HotSingleton<BattleServerModel>.Instance.TournamentBattleTimes == 1)
                    {
                        pvpVsPanel.SetActive(true);
                        DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                            .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                        DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                        playerNameAnimation.Play("PVP_text_down");
                        enemyNameAnimation.Play("PVP_text_up");
                    }
                    else
                    {
                        pvpVsPanel.SetActive(true);
                        DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                            .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                        DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                        playerNameAnimation.Play("PVP_text_down");
                        enemyNameAnimation.Play("PVP_text_up");
                    }

                    boxAmount.gameObject.SetActive(false);
                    resAmount.gameObject.SetActive(false);
                    box.gameObject.SetActive(false);
                    material.gameObject.SetActive(false);
                    // The buff icon appears when the tournament sn has a config row, using its
                    // skillIcon.
                    HotConfTournamentActive _TournamentActive = HotConfTournamentActive.Get(BattleData.TournamentSn);
                    if (_TournamentActive != null)
                    {
                        MineActiveObj.SetActive(true);
                        Image_MineActive.sprite = ReplaceAssetManager.LoadSprite(IconType.CORP_GEM,_TournamentActive.skillIcon);
                    }
                    else
                    {
                        MineActiveObj.SetActive(false);
                    }
                    break;
                case BattleType.BALANCE_BATTLE:
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -35);
                    pvpBattleTotalTime = int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_TIME").value);
                    pvpBattleShowRoundTime =
                        int.Parse(ConfConstants.Get("INIT_PVP_BUFF_ROUND_NUM").value);
                    pvpBattleCountDownTime =
                        int.Parse(ConfConstants.Get("INIT_PVP_BATTLE_COUNT_DOWN").value);
                    if (!float.TryParse(ConfConstants.Get("INIT_PVP_BUFF_VALUE").value,
                        GlobalConstants.styleF,
                        GlobalConstants.cultureF,
                        out pvpBattleDmgPercent))
                    {
                        LogUtil.LogError("INIT_PVP_BUFF_VALUE  Covert fail");
                    }

                    pvpBattleShowCDTime = pvpBattleTotalTime - pvpBattleCountDownTime;
                    pvpEndTime = BattleData.CurrentTimestamp + pvpBattleTotalTime;
                    xBattleMap = ConfBattleMap.Get(ConfRaidRank.array[BattleData.PlayerMedalLevel - 1].battlefield);
                    ItemGroup.SetActive(false);
                    ItemBg.SetActive(false);
                    battleRound.gameObject.SetActive(false);
                    autoBtn.gameObject.SetActive(false);
                    pvpPlayerInfoPanel.SetActive(true);
                    playerNameText.text = BattleData.PlayerName;
                    enemyNameText.text = BattleData.EnemyName;
                    pvpPlayerInfoAutoSize.SetContent(BattleData.EnemyImageId, 
                                                     BattleData.EnemyAvatarInfo,
                                                     BattleData.RaidsMedalLv,
                                                     BattleData.EnemyName);
                    pvpVsPanel.SetActive(true);
                    DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                        .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                    DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                    playerNameAnimation.Play("PVP_text_down");
                    enemyNameAnimation.Play("PVP_text_up");
                    boxAmount.gameObject.SetActive(false);
                    resAmount.gameObject.SetActive(false);
                    box.gameObject.SetActive(false);
                    material.gameObject.SetActive(false);
                    ConfBalanceActive _BalanceActive = ConfBalanceActive.Get(BattleData.BalanceSn);
                    if (_BalanceActive != null)
                    {
                        MineActiveObj.SetActive(true);
                        Image_MineActive.sprite = ReplaceAssetManager.LoadSprite(IconType.CORP_GEM,_BalanceActive.skillIcon);
                        
                    }
                    else
                    {
                        MineActiveObj.SetActive(false);
                    }
                    break;
                case BattleType.MINE_BATTLE:
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -35);
                    // Mine battles use the MINEWAR constants, and auto battle stays available,
                    // unlike the other PvP-style modes.
                    pvpBattleTotalTime = int.Parse(ConfConstants.Get("MINEWAR_BATTLE_TIME").value);
                    pvpBattleShowRoundTime =
                        int.Parse(ConfConstants.Get("MINEWAR_BUFF_ROUND_NUM").value);
                    pvpBattleCountDownTime =
                        int.Parse(ConfConstants.Get("MINEWAR_BATTLE_COUNT_DOWN").value);
                    if (!float.TryParse(ConfConstants.Get("MINEWAR_BUFF_VALUE").value,
                        GlobalConstants.styleF,
                        GlobalConstants.cultureF,
                        out pvpBattleDmgPercent))
                    {
                        LogUtil.LogError("MINEWAR_BUFF_VALUE  Covert fail");
                    }

                    pvpBattleShowCDTime = pvpBattleTotalTime - pvpBattleCountDownTime;
                    pvpEndTime = BattleData.CurrentTimestamp + pvpBattleTotalTime;
                    // MINEWAR_BATTLE_MAP gives the map id directly instead of deriving it from the
                    // medal rank.
                    xBattleMap = ConfBattleMap.Get(int.Parse(ConfConstants.Get("MINEWAR_BATTLE_MAP").value));
                    ItemGroup.SetActive(false);
                    ItemBg.SetActive(false);
                    battleRound.gameObject.SetActive(false);
                    autoBtn.gameObject.SetActive(true);
                    pvpVsPanel.SetActive(true);
                    pvpPlayerInfoPanel.SetActive(true);
                    playerNameText.text = BattleData.PlayerName;
                    enemyNameText.text = BattleData.EnemyName;
                    pvpPlayerInfoAutoSize.SetContent(BattleData.EnemyImageId, 
                                                     BattleData.EnemyAvatarInfo,
                                                     CommonUtil.CalculateMedalLv(BattleData.MineMedalLv),
                                                     BattleData.EnemyName);
                    DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                        .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                    DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                    playerNameAnimation.Play("PVP_text_down");
                    enemyNameAnimation.Play("PVP_text_up");
                    boxAmount.gameObject.SetActive(false);
                    resAmount.gameObject.SetActive(false);
                    box.gameObject.SetActive(false);
                    material.gameObject.SetActive(false);

                    // The mine buff icon shows only when an activity was in collect status at
                    // start. DontKnowMine always shows it; KnowPesonInfoAndMineActive shows it
                    // unless the active id is 201; other mine types leave it hidden as ResetUI
                    // left it.
                    if (BattleData.MineActivity && BattleData.MineStatus == (long)ActivityStatus.CollectStatus)
                    {
                        if (BattleData.MineBattleType == (int)MineWarType.DontKnowMine)
                        {
                            MineActiveObj.SetActive(true);
                            var mineActive = ConfMineActiveShow.Get(BattleData.MineActiveId);
                            if (mineActive != null)
                            {
                                Image_MineActive.sprite = ReplaceAssetManager.LoadSprite(IconType.CORP_GEM,mineActive.buffIcon);
                            }
                        }
                        if (BattleData.MineBattleType == (int)MineWarType.KnowPesonInfoAndMineActive)
                        {
                            if (BattleData.MineActiveId != 201)
                            {
                                MineActiveObj.SetActive(true);
                                var mineActive = ConfMineActiveShow.Get(BattleData.MineActiveId);
                                if (mineActive != null)
                                {
                                    Image_MineActive.sprite = ReplaceAssetManager.LoadSprite(IconType.CORP_GEM,mineActive.buffIcon);
                                }
                            }
                            else
                            {
                                MineActiveObj.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        MineActiveObj.SetActive(false);
                    }
                    break;
                case BattleType.ALLIANCE_TITAN:
                    // Titan setup order: clock and panels first, then the map, the damage total
                    // reset, and a damage handler that OnClose removes only for this same battle
                    // type.
                    OnTitanOpenData();
                    xBattleMap = ConfBattleMap.Get(BattleData.TitanBattleField);
                    HotSingleton<BattleManager>.Instance.AllianceTitanTotalDamage = 0;
                    NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_TITAN_TOTAL_DAMAGE", OnAllianceTitanDamage);
                    break;
                case BattleType.WORLDBOSS_BATTLE:
                    OnWorldBossOpenData();
                    // Hides all three difficulty markers, then shows the one for the snapshot
                    // grade if it is 1 to 3.
                    foreach (var VARIABLE in dicDifficulty)
                    {
                        VARIABLE.Value.SetActive(false);
                    }

                    if (dicDifficulty.ContainsKey(BattleData.WorldBossDifficultGrade))
                    {
                        dicDifficulty[BattleData.WorldBossDifficultGrade].SetActive(true);
                    }
                    xBattleMap = ConfBattleMap.Get(BattleData.WorldBossTitanBattleField);
                    HotSingleton<BattleManager>.Instance.WorldBossTotalDamage = 0;
                    NotificationManager.Instance.Add("ApplicationCMD_WORLD_BOSS_TOTAL_DAMAGE", OnWorldBossDamage);
                    // When TitanDiff is null the round counters are left as they were.
                    if (BattleData.TitanDiff != null)
                    {
                        UpdateWorldBossRound(BattleData.TitanDiff.watcherRound,BattleData.TitanDiff.itemCd);
                    }
                    // Finds the cloned world-boss windows by hierarchy path; if active they are
                    // deactivated and hidden, and the references are kept for the free and auto
                    // buttons.
                    windowWorldBossObj = GameObject.Find("Canvas/UIRoot/WindowLayer/Window_WorldBoss(Clone)");
                    if (windowWorldBossObj != null &&
                        windowWorldBossObj.activeInHierarchy)
                    {
                        windowWorldBossObj.SetActive(false);
                        WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
                    }
                    windowEditTeamWorldBossObj = GameObject.Find("Canvas/UIRoot/WindowLayer/Window_EditTeamWorldBoss(Clone)");
                    if (windowEditTeamWorldBossObj != null &&
                        windowEditTeamWorldBossObj.activeInHierarchy)
                    {
                        windowEditTeamWorldBossObj.SetActive(false);
                        WindowManager.HideWindow(WindowID.WindowID_EditTeamWorldBoss);
                    }
                    break;
                case BattleType.QUEST_BABYLONTOWER:
                case BattleType.QUEST_ACTIVITY_LEVEL:
                case BattleType.QUEST_INFINITE_TOWER:
                case BattleType.QUEST_MONTH_RACE:
                case BattleType.QUEST_BABYLONTOWER_NEW:
                case BattleType.FAMILY_QUEST:
                case BattleType.NEW_PVE_BATTLE:
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -100);
                    ConfActiveInfo activePveInfo = ConfActiveInfo.Get(LevelId);
                    if (activePveInfo != null)
                    {
                        // Only these four activity types show the event timer panel.
                        m_IsMonthRace = activePveInfo.activeMainType == (int) CfgActiveType.wave ||
                                        activePveInfo.activeMainType == (int) CfgActiveType.BreakTreasure ||
                                        activePveInfo.activeMainType == (int) CfgActiveType.Adventure ||
                                        activePveInfo.activeMainType == (int) CfgActiveType.PvpChallenge;
                        xBattleMap = ConfBattleMap.Get(activePveInfo.battlefield);
                        // Called after m_IsMonthRace is set, since it uses it for the panel's
                        // visibility.
                        OnMonthRaceOpenData();
                        // Skill bar setup differs by type: Babylon towers add the Zhufu skill and
                        // a fourth skill, the infinite tower adds an assist skill, family quests
                        // add the fourth skill only.
                        if (battleType == BattleType.QUEST_BABYLONTOWER || battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                        {
                            s2SkillSlider.InitStartSkillZhufu(battleType);
                            s2SkillSlider.InitStartSkill(activePveInfo.battleSkill, false);
                            s2SkillSlider.InitStartSkill2(activePveInfo.battleSkill3, false);
                            s2SkillSlider.InitStartSkill3(activePveInfo.battleSkill4);
                            s2SkillSlider.Init(activePveInfo.battleSkill2, activePveInfo.manaMax, haveRoundLimitData);
                        }
                        else if (battleType == BattleType.QUEST_INFINITE_TOWER)
                        {
                            s2SkillSlider.InitStartSkillAssist(battleType);
                            s2SkillSlider.InitStartSkill(activePveInfo.battleSkill, false);
                            s2SkillSlider.InitStartSkill2(activePveInfo.battleSkill3, false);
                            s2SkillSlider.Init(activePveInfo.battleSkill2, activePveInfo.manaMax, haveRoundLimitData);
                        }
                        else if (battleType == BattleType.FAMILY_QUEST)
                        {
                            s2SkillSlider.InitStartSkill(activePveInfo.battleSkill, false);
                            s2SkillSlider.InitStartSkill2(activePveInfo.battleSkill3, false);
                            s2SkillSlider.InitStartSkill3(activePveInfo.battleSkill4);
                            s2SkillSlider.Init(activePveInfo.battleSkill2, activePveInfo.manaMax, haveRoundLimitData);
                        }
                        else if (battleType == BattleType.NEW_PVE_BATTLE)
                        {
                            // Adventure activities with a skill above 0 show the dragon gem bar,
                            // configured with the skill, basicIcon, manaMax and manaCast.
                            if (activePveInfo.activeMainType == (int) CfgActiveType.Adventure)
                            {
                                if (activePveInfo.battleSkill > 0)
                                {
                                    dragonGemSkillFullEnergySlider.gameObject.SetActive(true);
                                    dragonGemSkillFullEnergySlider.Init(activePveInfo.battleSkill, activePveInfo.basicIcon, activePveInfo.manaMax, activePveInfo.manaCast);
                                    // First-time tip: the key is the player ID plus a suffix, and
                                    // the tip opens automatically only while the stored int is 0.
                                    if (PlayerPrefs.GetInt($"{PlayerModel.Instance.ID}_DragonGem") == 0)
                                    {
                                        PlayerPrefs.SetInt($"{PlayerModel.Instance.ID}_DragonGem",1);
                                        onDragonGemSkillSliderClick(null);
                                    }
                                }
                            }
                        }
                        else if (battleType == BattleType.QUEST_MONTH_RACE)
                        {
                            s2SkillSlider.HideSkillZhufu();
                            // Month race shows up to two chosen buffs: element 0 and, when
                            // present, element 1.
                            if (activePveInfo.choseBuff != null)
                            {
                                if (activePveInfo.choseBuff.Length > 0)
                                {
                                    s2SkillSlider.InitStartSkill(activePveInfo.choseBuff[0],true);
                                }

                                if (activePveInfo.choseBuff.Length > 1)
                                {
                                    s2SkillSlider.InitStartSkill2(activePveInfo.choseBuff[1],true);
                                }
                            }
                        }
                        else if (battleType == BattleType.QUEST_ACTIVITY_LEVEL)
                        {
                            // Activity levels show either the super-element bar or the special gem
                            // bar depending on activity type, each only when battleSkill is above
                            // 0.
                            if (activePveInfo.activeMainType == (int) CfgActiveType.LevelCfgActive)
                            {
                                if (activePveInfo.battleSkill > 0)
                                {
                                    questLevelSkill4FullEnergySlider.gameObject.SetActive(true);
                                    GameButton_SuperElementTip.gameObject.SetActive(true);
                                    questLevelSkill4FullEnergySlider.Init(activePveInfo.battleSkill,
                                        activePveInfo.manaMax);
                                    if (PlayerPrefs.GetInt($"{PlayerModel.Instance.ID}_SuperElementTip") == 0)
                                    {
                                        PlayerPrefs.SetInt($"{PlayerModel.Instance.ID}_SuperElementTip",1);
                                        onSuperElementTipClick();
                                    }
                                    
                                }
                            }
                            else if (activePveInfo.activeMainType == (int) CfgActiveType.SpecialGemActive)
                            {
                                if (activePveInfo.battleSkill > 0)
                                {
                                    specialGemSkillFullEnergySlider.gameObject.SetActive(true);
                                    GameButton_SpecialGemTip.gameObject.SetActive(true);
                                    specialGemSkillFullEnergySlider.Init(activePveInfo.battleSkill,
                                        activePveInfo.basicIcon, activePveInfo.manaMax);
                                    if (PlayerPrefs.GetInt($"{PlayerModel.Instance.ID}_SpecialGem") == 0)
                                    {
                                        PlayerPrefs.SetInt($"{PlayerModel.Instance.ID}_SpecialGem",1);
                                        onSpecialGemSkillSliderClick(null);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case BattleType.NEWBIE_BATTLE:
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -100);
                    ConfActiveInfo activeExpeditionInfo = ConfActiveInfo.Get(LevelId);
                    if (activeExpeditionInfo != null)
                    {
                        // Newbie battles show the event panel only for wave activities and set up
                        // one start skill and the skill bar.
                        m_IsMonthRace = activeExpeditionInfo.activeMainType == (int)CfgActiveType.wave;
                        xBattleMap = ConfBattleMap.Get(activeExpeditionInfo.battlefield);
                        OnMonthRaceOpenData();
                        s2SkillSlider.InitStartSkill(activeExpeditionInfo.battleSkill, false);
                        s2SkillSlider.Init(activeExpeditionInfo.battleSkill2, activeExpeditionInfo.manaMax, haveRoundLimitData);
                    }
                    break;
                case BattleType.ALLIANCE_BATTLE:
                    killZone.anchoredPosition = new Vector2(killZone.anchoredPosition.x, -35);
                    // Alliance clock: total and count-down from config, with the same ShowCDTime
                    // rule as PvP; the end time is taken from the start snapshot.
                    allianceBattleTotalTime = int.Parse(ConfConstants.Get("ALLIANCE_WAR_FIGHT_TIME").value);
                    allianceBattleCountDownTime = int.Parse(ConfConstants.Get("ALLIANCE_WAR_FIGHT_COUNT_DOWN").value);
                    allianceBattleShowCDTime = allianceBattleTotalTime - allianceBattleCountDownTime;
                    allianceEndTime = BattleData.CurrentTimestamp + allianceBattleTotalTime;
                    xBattleMap = ConfBattleMap.Get(int.Parse(ConfConstants.Get("ALLIANCE_WAR_BATTLE_MAP").value));
                    ItemGroup.SetActive(false);
                    ItemBg.SetActive(false);
                    battleRound.gameObject.SetActive(false);
                    autoBtn.gameObject.SetActive(false);
                    pvpVsPanel.SetActive(true);
                    pvpPlayerInfoPanel.SetActive(true);
                    playerNameText.text = BattleData.PlayerName;
                    enemyNameText.text = BattleData.EnemyName;
                    pvpPlayerInfoAutoSize.SetContent(BattleData.EnemyImageId, 
                                                     BattleData.EnemyAvatarInfo,
                                                     BattleData.AllianceWarMedalLv,
                                                     BattleData.EnemyName);
                    DOTween.Sequence().Append(vsImg.DOFade(1, 1)).AppendInterval(0.5f).Append(vsImg.DOFade(0, 0.5f))
                        .AppendCallback(() => { pvpVsPanel.SetActive(false); });
                    DOTween.Sequence().Append(vsText.DOFade(1, 1)).AppendInterval(0.5f).Append(vsText.DOFade(0, 0.5f));
                    playerNameAnimation.Play("PVP_text_down");
                    enemyNameAnimation.Play("PVP_text_up");
                    boxAmount.gameObject.SetActive(false);
                    resAmount.gameObject.SetActive(false);
                    box.gameObject.SetActive(false);
                    material.gameObject.SetActive(false);

                    allianceSkillSlider.gameObject.SetActive(true);
                    // The slider and the buff icon both use the skill id carried in
                    // battleInitInfo; the icon appears only for trigger type 1.
                    allianceSkillSlider.Init(battleInitInfo.allianceSkillId);
                    isAllianceBattleTimeOut = false;
                    ConfAllianceWarSkill _AllianceWarSkill = ConfAllianceWarSkill.Get(battleInitInfo.allianceSkillId);
                    if (_AllianceWarSkill!=null)
                    {
                        if (_AllianceWarSkill.triggertype==1)
                        {
                            MineActiveObj.SetActive(true);
                            Image_MineActive.sprite= ReplaceAssetManager.LoadSprite(IconType.RAIDRANK,_AllianceWarSkill.skillImage);
                            
                        }
                        else
                        {
                            MineActiveObj.SetActive(false);
                        }
                        
                    }
                    else
                    {
                        MineActiveObj.SetActive(false);
                        LogUtil.LogError("表AllianceWarSkill中没有对应的技能id:"+battleInitInfo.allianceSkillId.ToString());
                    }
                    break;
            }

            // xBattleMap is dereferenced from here on, so every battle type reaching this point
            // needs a branch above that assigns it.
            UnityEngine.Color squareColor;
            ColorUtility.TryParseHtmlString(xBattleMap.squareColor, out squareColor);
            matchBg.material.SetColor("_Color", squareColor);
            // The board background starts invisible; the timeout below raises _AlphaScale to 1.
            matchBg.material.SetFloat("_AlphaScale", 0);

            UnityEngine.Color skyColor;
            ColorUtility.TryParseHtmlString(xBattleMap.skyColor, out skyColor);
            jiefeng1.color = skyColor;
            jiefeng2.color = skyColor;

            // Both road sprites are loaded with the map's groundMap as first argument, road2 with
            // skyMap and the animated road with groundMap; groundMap is registered in
            // m_needUnload.
            Road2.sprite = ReplaceAssetManager.LoadSprite(xBattleMap.groundMap,xBattleMap.skyMap);
            BattleRoadImage.sprite = ReplaceAssetManager.LoadSprite(xBattleMap.groundMap,xBattleMap.groundMap);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, xBattleMap.groundMap);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, xBattleMap.groundMap);

            
            // After 0.25 s the board cells drop into place, the background fades in, music starts,
            // windows are hidden and TopUI and EffectGroup rise to sorting order 23.
            TimeUtil.SetTimeOut(0.25f, () =>
            {
                // Extra drop time in ms per column OrderX 0 to 6; OrderX must stay within 0 to 6
                // to index it.
                var sortList = new List<int> { 600, 400, 300, 200, 300, 400, 500 };
                for (int x = 0; x < HotSingleton<SysModel>.Instance.cellArr.Count; x++)
                {
                    MatchItem matchItem = HotSingleton<SysModel>.Instance.cellArr[x];
                    matchItem.gameObject.SetActive(true);
                    // Target y is 216 minus one cell size per row. Duration is (500 +
                    // sortList[OrderX]) / 1000: column 0 takes 1.1 s and column 3 takes 0.7 s, so
                    // outer columns land last.
                    int tarPosY = 216 - HotSingleton<SysModel>.Instance.RectWH * matchItem.OrderY;
                    var tween = matchItem._rectTransform.DOAnchorPos(
                        new Vector2(matchItem._rectTransform.anchoredPosition.x, tarPosY),
                        (500 + sortList[matchItem.OrderX]) / 1000f);
                    tween.SetEase(Ease.OutQuint);
                    tween.Play();
                }

                float bgAlpha = 0f;
                // A move to its own position serves as a 1 s ticker: each update adds 0.016 to
                // alpha, capped at 1, and completion sets 1 so the final value is 1 however many
                // updates ran.
                var bgTween = matchBg.transform.DOMove(matchBg.transform.position, 1f);
                bgTween.OnUpdate(() =>
                {
                    bgAlpha += 0.016f;
                    if (bgAlpha > 1)
                    {
                        bgAlpha = 1;
                    }

                    matchBg.material.SetFloat("_AlphaScale", bgAlpha);
                });
                bgTween.OnComplete(() =>
                {
                    if (matchBg && matchBg.material)
                    {
                       matchBg.material.SetFloat("_AlphaScale", 1); 
                    }
                });
                bgTween.Play();

                SoundManager.Instance.PlayMusic(1);
                SoundManager.Instance.PlaySound(2);

                WindowManager.HideAllWindow();
                UIFaceManager.Hide();
                // Both canvases go from 10 to 23, above the HP group's 7 or 21 set by
                // ChangeHeroHpLayer.
                TopUICanvas.sortingOrder = 23;
                EffectGroupUICanvas.sortingOrder = 23;
            });
            matchEffAnim.Play(PlayMode.StopAll);

            RectTransform tmpEnemyStage = enemyStage.GetComponent<RectTransform>();
            // Starts the battle logic with the snapshot team, the enemy stage, the hero head list,
            // this screen, the box and material totals and BattleServerModel's battle token.
            HotSingleton<BattleManager>.Instance.Start(battleInitInfo, BattleData.TeamId, tmpEnemyStage,
                heroHeadList.gameObject, this, BattleData.TotalBoxNum, BattleData.TotalMaterialNum, HotSingleton<BattleServerModel>.Instance.battleToken);
            Match3Manager.Init(match3Group.gameObject, BattleData.TeamId);
            // The board starts locked; onRefreshFinish unlocks it when wave 1 is ready.
            Match3Manager.isLocked = true;

            // The grid arranges the hero heads for 2 s and is then switched off; the null check
            // skips this if the head list is gone by then. MatchTopPosY is taken at the same
            // moment.
            heroHeadListLayout.enabled = true;
            TimeUtil.SetTimeOut(2f, () =>
            {
                if (heroHeadList == null)
                {
                    return;
                }

                heroHeadListLayout.enabled = false;
                MatchTopPosY = matchBg.transform.position.y + 1.6f;
            });
            // Only stage and event types show the wave counter, filled from battleInfo here and
            // refreshed in onRefreshFinish.
            if (battleType == BattleType.STAGE_LEVEL || battleType == BattleType.QUEST_BABYLONTOWER ||
                battleType == BattleType.QUEST_ACTIVITY_LEVEL || battleType == BattleType.QUEST_INFINITE_TOWER ||
                battleType == BattleType.QUEST_MONTH_RACE ||
                battleType == BattleType.QUEST_BABYLONTOWER_NEW || battleType == BattleType.FAMILY_QUEST ||
                battleType == BattleType.NEW_PVE_BATTLE)
            {
                Text_WaveAmount.transform.parent.gameObject.SetActive(true);
                Text_WaveAmount.text = string.Format("{0}/{1}",
                    HotSingleton<BattleManager>.Instance.battleInfo.waveAmount,
                    HotSingleton<BattleManager>.Instance.battleInfo.waveAmountTotal);
            }
        }

        #endregion

        #region Data Clear

        /// <summary>
        /// Teardown mirrors OnOpen: restores frame rate, sleep setting and GC state, removes the
        /// update hook and every notification handler, empties the stage groups, disposes the
        /// battle managers and pools, removes guide steps and timer 14, destroys drop items under
        /// TopUI and resets replay state.
        /// </summary>
        protected override void OnClose()
        {
            // Resets the event clock's time-scale floor so the next battle starts from 1.
            battleTimeScale = 1;
            wxb.hotMgr.SetGarbageCollectState(false);
            BattleLogReport.RemoveListener();
            Application.targetFrameRate = 60;
            BattleLogReport.RemoveListener();
            HotSingleton<BattleRenderBridge>.Instance.EndBattle();
            base.OnClose();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            RunTimer.Instance.OnUpdate -= OnUpdate;

            NotificationManager.Instance.Remove("ApplicationCMD_COMBO_PLAY", ComboPlay);
            NotificationManager.Instance.Remove("ApplicationCMD_COMBO_STOP", ComboStop);
            NotificationManager.Instance.Remove("ApplicationCMD_BG_ROAD_START_RUN", StartRunBg);
            NotificationManager.Instance.Remove("ApplicationCMD_NPC_REFRESH_FINISH", onRefreshFinish);
            NotificationManager.Instance.Remove("ApplicationCMD_PLAYER_CLOSE_TURN", onLockClose);
            NotificationManager.Instance.Remove("ApplicationCMD_SHOW_BATTLE_SKILL_NAME", onShowHeroSkillName);
            NotificationManager.Instance.Remove("ApplicationCMD_SHOW_BATTLE_LEVEL_SKILL_NAME", onShowLevelSkillName);
            NotificationManager.Instance.Remove("ApplicationCMD_SHOW_BATTLE_ALLIANCE_SKILL_NAME",
                onShowAllianceSkillName);
            NotificationManager.Instance.Remove("ApplicationCMD_SHOW_BATTLE_STAGE_VISIBLE", onShowStage);
            NotificationManager.Instance.Remove("ApplicationCMD_SHOW_BATTLE_VorD", onBattleEndText);
            NotificationManager.Instance.Remove("ApplicationCMD_PVP_BATTLE_ROUND_TIME", UpdatePvpRoundTimes);
            NotificationManager.Instance.Remove("ApplicationCMD_BATTLE_MONSTER_TIP", onShowMonsterTip);
            NotificationManager.Instance.Remove("ApplicationCMD_BATTLE_HERO_TIP", onShowHeroTip);
            NotificationManager.Instance.Remove("ApplicationCMD_BATTLE_RESULT_SHOW", onShowBattleResult);
            NotificationManager.Instance.Remove("ApplicationCMD_STOP_PVP_BATTLE_UPDATE", StopPvpUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_STOP_TITAN_BATTLE_UPDATE", StopTitanUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_PLAYER_OPERATE_TURN", onLockOpen);
            NotificationManager.Instance.Remove("ApplicationCMD_PLAYER_CLOSE_TURN_NOBLACK", onLockOpen2);
            NotificationManager.Instance.Remove("ApplicationCMD_Guide_HideBattleMatch", HideBattleMatch);
            NotificationManager.Instance.Remove("ApplicationCMD_HarpoonUseRefresh", HarpoonUseRefresh);
            NotificationManager.Instance.Remove("ApplicationCMD_BattleClearTap", BattleClearTap);
            // The damage handlers were only added for these battle types, so removal checks the
            // same type.
            if (battleType == BattleType.WORLDBOSS_BATTLE)
            {
                NotificationManager.Instance.Remove("ApplicationCMD_WORLD_BOSS_TOTAL_DAMAGE", OnWorldBossDamage);
            }
            if (BattleType.ALLIANCE_TITAN == battleType)
            {
                NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_TITAN_TOTAL_DAMAGE", OnAllianceTitanDamage);
            }

            // Empties the enemy stage, enemy HP bars and hero stage backgrounds, then reactivates
            // EffectGroup's children for the next open.
            UnityUtil.ClearChildren(enemyStage.transform);
            UnityUtil.ClearChildren(EnemyHpGroup);
            UnityUtil.ClearChildren(heroStageBG.transform);
            UnityUtil.ActiveChildren(EffectGroup);

            Match3Manager.OnDestroy();
            HotSingleton<BattleManager>.Instance.OnDestroy();
            Singleton<GuideManager>.Instance.Remove(20007);
            Singleton<GuideManager>.Instance.Remove(1030001);
            Singleton<GuideManager>.Instance.Remove(1030002);
            // Timer 14 is the one HideBattleMatch adds.
            TimerManager.Remove(14);

            SoundManager.Instance.StopMusic();
            
            BattlePreLoadRes.ClearResAll(false);
            HotSingleton<BattleManager>.Instance.IsInBattle = false;
            HotSingleton<BattleLogic.BattleSnapshotPoolManager>.Instance.Dispose();
            BattleLogic.ManagerBase<BattleLogic.BattleLogicManager>.Instance.DisposeAnimParam();
            BattleLogic.ManagerBase<BattleLogic.CalculateManager>.Instance.DisposeAnimParam();
            // Walks TopUI's children from the end and destroys any whose name contains DropItem.
            for (int i = TopUI.childCount - 1; i >= 0; --i)
            {
                GameObject go = TopUI.GetChild(i).gameObject;
                
                if (go.name.IndexOf("DropItem") > -1)
                    GameObject.Destroy(go);
            }
            HotSingleton<HotPowerExemptionModel>.Instance.GetClearRemain();
            HotSingleton<BattleTask>.Instance.Dispose();

            // Replay state is cleared so the next open builds its own battleInitInfo unless
            // SetBattleInitInfo is called again.
            if (IsReplay)
            {
                HotSingleton<BattleReplayManager>.Instance.OnClose();
                IsReplay = false;
            }
            base.Dispose();
            System.GC.Collect();
        }

        /// <summary>
        /// Remaining rounds = limit minus rounds used: a limit of 20 after 5 rounds shows 15.
        /// Nothing is drawn when the limit is 0 or less.
        /// </summary>
        public void SetRound(int roundTimes)
        {
            if (BattleData.roundLimit > 0)
                roundLimit.SetRemainRound(BattleData.roundLimit - roundTimes);
        }

        /// <summary>
        /// 设置回合数限制数据
        /// </summary>
        /// <param name="roundLimitValue"></param>
        /// <param name="roundTimes"></param>
        public void SetRoundLimitData(int roundLimitValue, int roundTimes)
        {
            // Overwrites the snapshot limit during the battle and redraws; a limit of 0 or less
            // leaves the counter as it was, since SetRound then draws nothing.
            BattleData.roundLimit = roundLimitValue;
            SetRound(roundTimes);
        }
        
        /// <summary>
        /// Final destruction: the five heroes and four item objects from OnInit are destroyed
        /// immediately, each slot nulled, the lists emptied and the cached references dropped.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            for (int i = 0; i < heroList.Count; i++)
            {
                GameObject.DestroyImmediate(heroList[i].gameObject);
                heroList[i] = null;
            }

            for (int i = 0; i < battleItemList.Count; i++)
            {
                GameObject.DestroyImmediate(battleItemList[i].gameObject);
                battleItemList[i] = null;
            }

            heroList.Clear();
            battleItemList.Clear();

            pvpCdText = null;
            pvpVsPanel = null;
            enemyNameText = null;
            playerNameText = null;
            enemyNameAnimation = null;
            playerNameAnimation = null;
            vsImg = null;
            vsText = null;
            pvpIncreasePanel = null;
            pvpIncreaseText = null;
            tenCdPanel = null;
            pvpPlayerInfoPanel = null;
            pvpPlayerInfoAutoSize = null;
            BattleRoadAnim = null;
            BattleRoadImage = null;
            Road2 = null;
            jiefeng1 = null;
            jiefeng2 = null;
            battleMatchTween = null;
            match3Group = null;
            matchBgBlack = null;
            commonAttItemGroup = null;
            hurtTextGroup = null;
            EffectGroup = null;
            TuoweiGroup = null;
            matchBg = null;
            heroHeadList = null;
            matchEff = null;
            matchEffAnim = null;
            yanwuGroup = null;
            battleRound = null;
            comboUI = null;
            BattleSkillNameText = null;
            BattleSkillNameAnim = null;
            BattleAllianceSkillNameText = null;
            BattleAllianceSkillNameAnim = null;
            BattleLevelSkillNameText = null;
            BattleLevelSkillNameAnim = null;
            VictoryAnim = null;
            DefeatAnim = null;
            TitansVictoryAnim = null;
            StageGroup = null;
            ItemBg = null;
            heroStageBG = null;
            enemyStage = null;
            clickOther = null;
            ItemGroup = null;
            battleResultPanel = null;
            JumpEndSpine = null;
            kezhiObj = null;
            kezhiObjBtn = null;
            battleResultTxt = null;
            boxAmount = null;
            resAmount = null;
            box = null;
            material = null;
            TopUI = null;
            BuffImage = null;
            herpHpGroup = null;
            EnemyHpGroup = null;
            battleItemTip = null;
            KezhiTip = null;
            KezhiCloseBtn = null;
            freeBtn = null;
            autoBtn = null;
            autoBtnAnim = null;
            AutoTxt = null;
            AllianceBattleSliderTip = null;
            AllianceBattleSliderTipText = null;
            AllianceBattleSliderTipClose = null;
            GuideText2 = null;
            monsterTip = null;
            heroTip = null;
            allianceSkillSlider = null;
            s2SkillSlider = null;
            s2Skill4FullEnergySlider = null;
            questLevelSkill4FullEnergySlider = null;
            windowWorldBossObj = null;
            windowEditTeamWorldBossObj = null;
            battleTimeScale = 1;
        }

        #endregion

        #region Update

        /// <summary>
        /// Called every frame through RunTimer while attached; each clock method filters on
        /// battleType itself, so all four run in every battle, before the board and damage UI
        /// update.
        /// </summary>
        private void OnUpdate()
        {
            UpdateAllianceBattleTime();
            OnMonthRaceUpdate();
            OnTitanUpdate();
            UpdatePvpTime();
            Match3Manager.OnUpdate();
            HotSingleton<DamageUIManager>.Instance.OnUpdate();
        }

        /// <summary>
        /// Clears enemy HP bars and hero stage backgrounds, locks the board and raises
        /// ApplicationCMD_BG_ROAD_END_RUN: the same end-of-road steps as the OnInit callback, but
        /// immediate and with the board lock.
        /// </summary>
        private void handleOnShowOneFinished()
        {
            UnityUtil.ClearChildren(EnemyHpGroup.transform);
            UnityUtil.ClearChildren(heroStageBG.transform);
            Match3Manager.isLocked = true;
            NotificationManager.Instance.Notify("ApplicationCMD_BG_ROAD_END_RUN");
        }

        #endregion
    }
}
