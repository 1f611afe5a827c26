/*
 * Drives the upper-left block of the main screen: the player header (name, level, experience,
 * avatar), three mission boxes, an update button, a reward-video button, a PVE ad button, and
 * entry panels for two tower activities, an infinite tower and a world boss. The constructor finds
 * every child by a fixed hierarchy path and wires the button listeners once. Show fills the
 * header, registers notification handlers, reads the ad tuning constants and computes version
 * flags, and Hide removes the same handlers. OnUpdate polls the singleton models on every tenth
 * frame and re-evaluates each panel, so panel visibility follows model state by polling rather
 * than by events. The QuestInfo fields, the version flags and b_buttonMoveRight are state that
 * several methods share.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MainUI_LeftUpper
    {
        /// <summary>
        /// Built on the same root object; Show, Hide, OnUpdate and CheckFunctionBtnOpen pass their
        /// calls on to it, so its lifecycle follows this class.
        /// </summary>
        private MainUI_TopEnergy topEnergy;
        private GameObject mGameObject;
        private GameButton GameButton_Head;

		/// <summary>
		/// Tween on the "Anim" child, which holds every element found below; PlayTween and
		/// ResetPosition are the only code that drives it.
		/// </summary>
		private UTweenPosition uTweenPositionLeftUpper;

		private TextMeshProUGUI Text_PlayerName;
		private AvatarItem avatarItem;
		private Slider Slider_PlayerExp;
		private TextMeshProUGUI Text_PlayerLevel;
		private GameButton GameButton_Gm;
        private RectTransform GMRect;
        /// <summary>
        /// OnUpdateMissionBox fills these boxes from mission types 1, 2 and 3. Which of them are
        /// active also decides where UpdateVideoBtn places the video button.
        /// </summary>
        private MainUI_MissionBox Box1;
        private MainUI_MissionBox Box2;
        private MainUI_MissionBox Box3;

		/// <summary>
		/// CheckUpdateVisible alone decides whether this is shown and where it sits.
		/// </summary>
		private GameObject mUpdateRect;
		private GameButton mUpdateBtn;
        private GameButton mVideoBtn;
        private RectTransform mVideoRectTransform;
        private AdManager mAdManager;
        private GameButton mPveAd;
        
        /// <summary>
        /// Cached so UpdateVideoBtn can read the boxes' local y positions on every poll without
        /// calling GetComponent again.
        /// </summary>
        private RectTransform mUpdateRectTransform;
        private RectTransform mBox1RectTransform;
        private RectTransform mBox2RectTransform;
        private RectTransform mBox3RectTransform;

        /// <summary>
        /// Babylon tower panel. In the Ready state the "lock" child shows a countdown to the start.
        /// In the Open and award states the "normal" child shows the floor badge, a countdown to
        /// the end, or the "over" marker.
        /// </summary>
        private GameObject mBabylonTowerRect;
        private GameObject mBabylonTowerLockRect;
        private GameObject mBabylonTowerNormalRect;
        private GameObject mBabylonTowerLayoutRect;
        private GameObject mBabylonTowerOverRect;
        private GameObject mBabylonTowerFloorRect;
        private GameObject mBabylonTowerTimeRect;
        private GameObject mBabylonTowerNameRect;
        private TextMeshProUGUI mLockCdText;
        private TextMeshProUGUI mFloorText;
        private TextMeshProUGUI mNormalCdText;
        private GameButton mBabyLockButton;
        private GameButton mBabyNormalButton;
        private GameObject BabylonTower_VersionTip;
        
        /// <summary>
        /// Same layout as the first tower panel. CheckBabylonTowerNew drives it from
        /// BabylonTowerNewModel and its own switch key.
        /// </summary>
        private GameObject mBabylonTowerNewRect;
        private GameObject mBabylonTowerNewLockRect;
        private GameObject mBabylonTowerNewNormalRect;
        private GameObject mBabylonTowerNewLayoutRect;
        private GameObject mBabylonTowerNewOverRect;
        private GameObject mBabylonTowerNewFloorRect;
        private GameObject mBabylonTowerNewTimeRect;
        private GameObject mBabylonTowerNewNameRect;
        private TextMeshProUGUI mNewLockCdText;
        private TextMeshProUGUI mNewFloorText;
        private TextMeshProUGUI mNewNormalCdText;
        private GameButton mBabyNewLockButton;
        private GameButton mBabyNewNormalButton;
        private GameObject BabylonTowerNew_VersionTip;
        
        /// <summary>
        /// The infinite tower has no lock state: only a normal sub-panel with a floor badge, and a
        /// version tip that replaces it.
        /// </summary>
        private GameObject mInfiniteTowerRect;
        private GameObject mInfiniteTowerNormalRect;
        private GameObject mInfiniteTowerFloorRect;
        private GameObject InfiniteTower_VersionTip;
        private GameButton mInfiniteTowerNormalButton;
        private TextMeshProUGUI mInfiniteTowerFloorText;
		
        
		private GameObject mWorldBossRect;
		private GameObject mWorldBossLockRect;
		private GameObject mWorldBossNormalRect;
		private GameObject mWorldBossLayoutRect;
		private GameObject mWorldBossOverRect;
		private GameObject mWorldBossFloorRect;
		private GameObject mWorldBossTimeRect;
		private GameObject mWorldBossNameRect;
        private GameObject Rect_Attribute;
		private TextMeshProUGUI mWorldBossLockCdText;
		private TextMeshProUGUI mWorldBossFloorText;
		private TextMeshProUGUI mWorldBossNormalCdText;

		/// <summary>
		/// SetSpriteGrayMaterial swaps the icon and the frame between materialGray and oldMaterial.
		/// ActiveState also reads the icon's sprite name.
		/// </summary>
		private Image mWorldBossIcon;
		private GameObject mWorldBossNormalBgGray;
		private Image mWorldBossNormalFrame;
		
        /// <summary>
        /// Keys 1 to 5, each mapped to two attribute images ("Image_i" and "Image_i_1"), filled in
        /// the constructor. CheckWorldBoss shows only the pair whose key equals the boss monster's
        /// relation; a relation outside 1..5 shows none.
        /// </summary>
        private Dictionary<int, List<GameObject>> dicWorldBossAttribute = new Dictionary<int, List<GameObject>>();
		
		private GameButton mWorldBossLockButton;
		private GameButton mWorldBossNormalButton;
		private GameObject WorldBoss_VersionTip;

        /// <summary>
        /// Both items are refreshed through InitData, with a second argument of 1 for resources and
        /// 2 for quest sweep, on Show and on their update notifications.
        /// </summary>
        private MainUI_AddResItem addResItem;
        private MainUI_AddResItem questSweepItem;
        
        /// <summary>
        /// Defaults for the ad-energy tuning, which Show overwrites from config before LevelCon
        /// reads them. With these defaults, a player whose Max_PveEnergy is 30 (above 20) and whose
        /// PveEnergy is 9 (below 10) passes the energy part of LevelCon.
        /// </summary>
        private int baseNum = 20;
        private int smallNum = 5;
        private int bigNum = 10;
        private int missionId = 10205;
        /// <summary>
        /// LevelCon compares this with the count AdModel keeps for the PVE speed-up ad. When the
        /// two are equal, the ad condition fails.
        /// </summary>
        private int watchTime = 3;

        /// <summary>
        /// EnterMineListShow sets this flag. CheckFunctionBtnOpen can only clear it: it stays true
        /// only while the QuestMap screen is open and in the QuestMineBattle state.
        /// </summary>
        public bool isEnterMineList;
        private GameObject GameObject_PlayerInfo;

        /// <summary>
        /// The cached result of LevelCon, computed only in Show. UpdatePveAdVisible reads it every
        /// tenth frame, so energy or level changes are not reflected until the next Show.
        /// </summary>
        public bool pveEnergyAndLevel = false;

        /// <summary>
        /// The Check methods overwrite these on every poll with the model's current info. Show
        /// reads them to compute the version flags, so a flag reflects whichever info was present
        /// at the last Show.
        /// </summary>
        public QuestInfo BtQuestInfo = null;
        public QuestInfo BtNewQuestInfo = null;
        public QuestInfo WorldBossQuestInfo = null;

        /// <summary>
        /// oldMaterial is a copy of the icon's material taken the first time CheckWorldBoss sees
        /// boss info, and materialGray is the shared gray asset. Both stay null until then.
        /// </summary>
        private Material oldMaterial;
        private Material materialGray;
        /// <summary>
        /// When true, the matching panel hides its lock and normal children and shows its version
        /// tip instead. Show sets the tower and world-boss flags, and only when the related
        /// QuestInfo is non-null.
        /// </summary>
        private bool questVersionState;
        private bool newQuestVersionState;
        private bool infiniteTowerVersionState;
        private bool worldBossVersionState;
        
        /// <summary>
        /// Every path is relative to the root passed in, so the prefab hierarchy must match these
        /// strings. Most buttons are cleared with RemoveAllListeners before a listener is added,
        /// which leaves each of them with exactly this class's handler.
        /// </summary>
        public MainUI_LeftUpper(GameObject gameObject)
        {
            mGameObject = gameObject;
            topEnergy = new MainUI_TopEnergy(gameObject);
            GameObject_PlayerInfo = mGameObject.transform.Find("Anim/Rect_PlayerInfo").gameObject;
            avatarItem = GameObjectUtil.FindChildComponent<AvatarItem>(mGameObject, "Anim/Rect_PlayerInfo/Image_HeadPortraitBg/AvatarItem");
			GameButton_Head = GameObjectUtil.FindChildComponent<GameButton>(mGameObject,"Anim/Rect_PlayerInfo/Image_HeadPortraitBg");
			Text_PlayerName = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_PlayerInfo/Image_HeadPortraitBg/Text_PlayerName");
			Slider_PlayerExp = GameObjectUtil.FindChildComponent<Slider>(mGameObject, "Anim/Rect_PlayerInfo/Slider_PlayerExp");
			Text_PlayerLevel = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_PlayerInfo/Image_PlayerLevelBg/Text_PlayerLevel");
			GameButton_Gm = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/GameButton_Gm");
            // UpdateUpdateRectPosition takes its y position from the GM button when the group is
            // moved right.
            GMRect = GameButton_Gm.transform.GetComponent<RectTransform>();
            Box1 = new MainUI_MissionBox(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Box1"));
            Box2 = new MainUI_MissionBox(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Box2"));
            Box3 = new MainUI_MissionBox(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Box3"));

			mUpdateRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Update");
			mUpdateBtn = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Update/GameButton_Update");
            mVideoBtn = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_AD");
            mVideoRectTransform = mVideoBtn.GetComponent<RectTransform>();
            mPveAd = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_PveAD");

            mUpdateRectTransform = mUpdateRect.GetComponent<RectTransform>();
            mBox1RectTransform = Box1.gameObject.GetComponent<RectTransform>();
            mBox2RectTransform = Box2.gameObject.GetComponent<RectTransform>();
            mBox3RectTransform = Box3.gameObject.GetComponent<RectTransform>();

            addResItem = new MainUI_AddResItem(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_PlayerInfo/Rect_HumanBuffs/Rect_AddResItem"));
            questSweepItem = new MainUI_AddResItem(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_PlayerInfo/Rect_HumanBuffs/Rect_QuestSweepItem"));

            mBabylonTowerRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower");
            mBabylonTowerLockRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/lock");
            mBabylonTowerNormalRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal");
            mBabylonTowerLayoutRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Rect_Time");
            mBabylonTowerOverRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Rect_Time/over");
            mBabylonTowerFloorRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Image");
            mBabylonTowerTimeRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Rect_Time/Image");
            mBabylonTowerNameRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Rect_Time/Name");
            mLockCdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/lock/Rect_Time/Image/Layout_Time/Text");
            mFloorText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Image/Floor");
            mNormalCdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal/Rect_Time/Image/Layout_Time/Text");
            mBabyLockButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/lock");
            mBabyNormalButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/normal");
            BabylonTower_VersionTip = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTower/BabylonTower_VersionCommonTip");
            mWorldBossRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss");
            mWorldBossLockRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/lock");
            mWorldBossNormalRect= GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal");
            mWorldBossLayoutRect= GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Rect_Time");
            mWorldBossOverRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Rect_Time/over");
            mWorldBossFloorRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Image");
            mWorldBossTimeRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Rect_Time/Image");
            mWorldBossNameRect= GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Rect_Time/Name");
            mWorldBossLockCdText= GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/lock/Rect_Time/Image/Layout_Time/Text");
            mWorldBossFloorText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Image/Floor");
            mWorldBossNormalCdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Rect_Time/Image/Layout_Time/Text");
            mWorldBossLockButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/lock");
            mWorldBossNormalButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal");
            mWorldBossIcon = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Image_Mask/Icon");
            mWorldBossNormalBgGray = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Bg1");
            mWorldBossNormalFrame= GameObjectUtil.FindChildComponent<Image>(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Image_frame");
            Rect_Attribute = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/normal/Image_Attribute");
            WorldBoss_VersionTip = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_WorldBoss/WorldBoss_VersionCommonTip");
            // The dictionary is cleared before the loop fills keys 1 through 5. Key i gets the
            // images "Image_i" and "Image_i_1" under Image_Attribute.
            dicWorldBossAttribute.Clear();
            for (int i = 1; i <= 5; ++i)
            {
                dicWorldBossAttribute[i] = new List<GameObject>()
                {
                    GameObjectUtil.FindChild(Rect_Attribute, string.Format("Image_{0}",i)),
                    GameObjectUtil.FindChild(Rect_Attribute, string.Format("Image_{0}_1",i))
                };
            }
            
            mBabylonTowerNewRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew");
            mBabylonTowerNewLockRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/lock");
            mBabylonTowerNewNormalRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal");
            mBabylonTowerNewLayoutRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Rect_Time");
            mBabylonTowerNewOverRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Rect_Time/over");
            mBabylonTowerNewFloorRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Image");
            mBabylonTowerNewTimeRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Rect_Time/Image");
            mBabylonTowerNewNameRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Rect_Time/Name");
            mNewLockCdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/lock/Rect_Time/Image/Layout_Time/Text");
            mNewFloorText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Image/Floor");
            mNewNormalCdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal/Rect_Time/Image/Layout_Time/Text");
            mBabyNewLockButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/lock");
            mBabyNewNormalButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/normal");
            BabylonTowerNew_VersionTip = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_BabylonTowerNew/BabylonTower_VersionCommonTip");

            mInfiniteTowerRect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_VerticalLayout/Rect_InfiniteTower");
            // These children are looked up relative to the infinite tower root rather than to the
            // whole UI root.
            mInfiniteTowerNormalRect = GameObjectUtil.FindChild(mInfiniteTowerRect, "normal");
            mInfiniteTowerFloorRect = GameObjectUtil.FindChild(mInfiniteTowerNormalRect, "Image");
            InfiniteTower_VersionTip = GameObjectUtil.FindChild(mInfiniteTowerRect, "VersionCommonTip");
            mInfiniteTowerNormalButton = GameObjectUtil.FindChildComponent<GameButton>(mInfiniteTowerRect, "normal");
            mInfiniteTowerFloorText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mInfiniteTowerFloorRect, "Floor");

            // Existing listeners are cleared first, so each button runs only the handler added
            // here.
            mVideoBtn.onEnableClick.RemoveAllListeners();
            mVideoBtn.onEnableClick.AddListener(ClickVideo);
            mUpdateBtn.onEnableClick.RemoveAllListeners();
            mUpdateBtn.onEnableClick.AddListener(UpdateClient);
            // These three buttons get a listener without being cleared first, so any listeners
            // already on them stay attached.
            mPveAd.onEnableClick.AddListener(ClickPveAd);
            var anim = GameObjectUtil.FindChild(mGameObject, "Anim");
            uTweenPositionLeftUpper = anim.GetComponent<UTweenPosition>();
            GameButton_Head.onEnableClick.AddListener(onHandleClickHead);
            GameButton_Gm.onEnableClick.AddListener(onHandleShowGm);
            // The GM button is visible only in test mode. CheckFunctionBtnOpen applies this rule
            // again whenever it restores the header.
            GameButton_Gm.gameObject.SetActive(GameConfigManager.Instance.TestPattern);
            // The ad manager is looked up by scene object name, so "SDKManager" must exist when
            // this runs. GameObject.Find returns null otherwise, and the GetComponent call on it
            // throws.
            mAdManager = GameObject.Find("SDKManager").GetComponent<AdManager>();
            mBabyLockButton.onEnableClick.RemoveAllListeners();
            mBabyNormalButton.onEnableClick.RemoveAllListeners();
            mBabyNormalButton.onUnEnableClick.RemoveAllListeners();
            mBabyLockButton.onEnableClick.AddListener(OnBabylonTowerLockClick);
            mBabyNormalButton.onEnableClick.AddListener(OnBabylonTowerNormalClick);
            // The disabled-state click of the normal button goes to a handler that runs the same
            // logic as an enabled click.
            mBabyNormalButton.onUnEnableClick.AddListener(OnBabylonTowerNormalUnEnableClick);
            mWorldBossLockButton.onEnableClick.RemoveAllListeners();
            mWorldBossNormalButton.onEnableClick.RemoveAllListeners();
            mWorldBossNormalButton.onUnEnableClick.RemoveAllListeners();
            mWorldBossLockButton.onEnableClick.AddListener(OnWorldBossLockClick);
            mWorldBossNormalButton.onEnableClick.AddListener(OnWorldBossNormalClick);
            mWorldBossNormalButton.onUnEnableClick.AddListener(OnWorldBossNormalUnEnableClick);
            mBabyNewLockButton.onEnableClick.RemoveAllListeners();
            mBabyNewNormalButton.onEnableClick.RemoveAllListeners();
            mBabyNewNormalButton.onUnEnableClick.RemoveAllListeners();
            mBabyNewLockButton.onEnableClick.AddListener(OnBabylonTowerNewLockClick);
            mBabyNewNormalButton.onEnableClick.AddListener(OnBabylonTowerNewNormalClick);
            mBabyNewNormalButton.onUnEnableClick.AddListener(OnBabylonTowerNewNormalUnEnableClick);

            mInfiniteTowerNormalButton.onEnableClick.RemoveAllListeners();
            mInfiniteTowerNormalButton.onEnableClick.AddListener(OnInfiniteTowerNormalClick);
        }

        /// <summary>
        /// Refreshes the header from PlayerModel, sets up notification handlers, then loads the ad
        /// constants, which LevelCon needs.
        /// </summary>
        public void Show()
        {
            topEnergy.Show();
            Text_PlayerLevel.text = PlayerModel.Instance.Level.ToString();
            // Names longer than 10 characters are cut to their first 10 characters plus "...". A
            // 13-character name shows as 10 characters followed by "...", and a name of exactly 10
            // characters is shown whole.
            if (PlayerModel.Instance.Name.Length > 10)
            {
                string name = PlayerModel.Instance.Name.Substring(0, 10);
                string shortName = string.Format("{0}...", name);
                Text_PlayerName.text = shortName;
            }
            else
            {
                Text_PlayerName.text = PlayerModel.Instance.Name;
            }
            // Float division gives the fill ratio: Exp 250 with MaxExp 1000 gives 0.25.
            Slider_PlayerExp.value = (float)PlayerModel.Instance.Exp / (float)PlayerModel.Instance.MaxExp;
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = PlayerModel.Instance.MedalLevel,
                PlayerLevel = -1
            });
            
            OnUpdateAddResItem();
            OnUpdateQuestSweepItem();

            // Handlers are removed before they are added, so calling Show again does not register
            // the same method twice. The list matches the one in Hide.
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MISSION_BOX_UPDATE, OnUpdateMissionBox);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, CheckUpdateVisible);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_MAIN_UI_VIDEO, UpdateVideoBtn);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ADD_RES_UPDATE, OnUpdateAddResItem);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_QUEST_SWEEP_UPDATE, OnUpdateQuestSweepItem);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_GET_AD_REWARD_SUCCESS, OnGetAdRewardSuccess);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_START_GET_REWARD_VIDEO, AdPlayFinish);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_START_PLAY_REWARD_VIDEO, OnPlayRewardVideo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_LEFT, OnUpdateAdButtonPos);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MISSION_BOX_UPDATE, OnUpdateMissionBox);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, CheckUpdateVisible);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_MAIN_UI_VIDEO, UpdateVideoBtn);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ADD_RES_UPDATE, OnUpdateAddResItem);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_QUEST_SWEEP_UPDATE, OnUpdateQuestSweepItem);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_GET_AD_REWARD_SUCCESS, OnGetAdRewardSuccess);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_START_GET_REWARD_VIDEO, AdPlayFinish);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_START_PLAY_REWARD_VIDEO, OnPlayRewardVideo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_LEFT, OnUpdateAdButtonPos);
            
            // The value must be three comma-separated integers, such as "20,5,10", which become
            // baseNum, smallNum and bigNum in that order. Any other count leaves the current
            // values. int.Parse throws a FormatException on a part that is not an integer.
            ConfConstants constants = ConfConstants.Get("AD_ADD_ENERGY_PARAMS");
            if (constants != null)
            {
                string[] arry = constants.value.Split(',');
                if (arry.Length == 3)
                {
                    baseNum = int.Parse(arry[0]);
                    smallNum = int.Parse(arry[1]);
                    bigNum = int.Parse(arry[2]);
                }
            }
            // Read into missionId, which LevelCon compares with WorldMapModel.CurLevelId as the
            // lowest level at which the ad applies.
            ConfConstants constants_1 = ConfConstants.Get("AD_ADD_ENERGY_START_LEVEL");
            if (constants_1 != null)
            {
                missionId = int.Parse(constants_1.value);
            }
            // Read into watchTime, which LevelCon compares with the per-type count in
            // AdModel.adDic.
            ConfConstants constantsTime = ConfConstants.Get("AD_REWARD_ENERGY_DAILYLIMIT");
            if (constantsTime != null)
            {
                watchTime = int.Parse(constantsTime.value);
            }
            // Must come after the three config reads, because LevelCon uses the values just
            // loaded.
            pveEnergyAndLevel = LevelCon();

            // A null QuestInfo leaves its flag at the previous value; the flag is not reset to
            // false.
            if (BtQuestInfo != null)
            {
                questVersionState = QuestVersionState(BtQuestInfo);
            }
            if (BtNewQuestInfo != null)
            {
                newQuestVersionState = QuestVersionState(BtNewQuestInfo);
            }

            if (WorldBossQuestInfo != null)
            {
                worldBossVersionState = QuestVersionState(WorldBossQuestInfo);
            }
            
            LogUtil.LogInfo("MainUI_LeftUpper-------------show");
        }
        
        

        /// <summary>
        /// Called from Show and from the ADD_RES_UPDATE notification.
        /// </summary>
        private void OnUpdateAddResItem()
        {
            addResItem.InitData(0, 1);
        }
        private void OnUpdateQuestSweepItem()
        {
            questSweepItem.InitData(0, 2);
        }
        /// <summary>
        /// Hides all three boxes, then shows and fills one box for each mission of type 1, 2 or 3.
        /// No box is shown while a guide runs. If two missions share a type, the one enumerated
        /// last sets that box. The update button is then re-evaluated as well.
        /// </summary>
        private void OnUpdateMissionBox()
        {
            Box1.gameObject.SetActive(false);
            Box2.gameObject.SetActive(false);
            Box3.gameObject.SetActive(false);
            if (!Singleton<GuideManager>.Instance.IsGuide)
            {  
                foreach (var item in MissionModel.Instance.boxMissonDic.Values)
                {
                    if (item.type == 1)
                    {
                        Box1.gameObject.SetActive(true);
                        Box1.InitData(item);
                    }
                    else if (item.type == 2)
                    {
                        Box2.gameObject.SetActive(true);
                        Box2.InitData(item);
                    }
                    else if (item.type == 3 )
                    {
                        Box3.gameObject.SetActive(true);
                        Box3.InitData(item);
                    }
                }
            }

            CheckUpdateVisible();
        }

        /// <summary>
        /// Hides the energy block and removes the handlers that Show added. The panel GameObjects
        /// keep their last visibility.
        /// </summary>
        public void Hide()
		{
            topEnergy.Hide();
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MISSION_BOX_UPDATE, OnUpdateMissionBox);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, CheckUpdateVisible);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_MAIN_UI_VIDEO, UpdateVideoBtn);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ADD_RES_UPDATE, OnUpdateAddResItem);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_QUEST_SWEEP_UPDATE, OnUpdateQuestSweepItem);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_GET_AD_REWARD_SUCCESS, OnGetAdRewardSuccess);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_START_GET_REWARD_VIDEO, AdPlayFinish);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_START_PLAY_REWARD_VIDEO, OnPlayRewardVideo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_LEFT, OnUpdateAdButtonPos);
        }

        /// <summary>
        /// show=true plays the tween backward and show=false plays it forward.
        /// </summary>
        public void PlayTween(bool show)
        {
            if (show)
            {
                uTweenPositionLeftUpper.PlayBackward();
            }
            else
            {
                uTweenPositionLeftUpper.PlayForward();
            }
        }

        public void ResetPosition(bool isFrom)
        {
            uTweenPositionLeftUpper.ResetPosition(isFrom);
        }

		private void onHandleShowGm()
		{
			WindowManager.ShowWindow(WindowID.Window_GmSystem);
		}
		
        void onHandleClickHead()
        {
            WindowManager.ShowWindow(WindowID.Window_PlayerDetail);
        }
        
        /// <summary>
        /// In mine-list mode the mission boxes, player info and GM button are hidden. Otherwise the
        /// GM rule and the player info are restored and the boxes are rebuilt through
        /// OnUpdateMissionBox, which in turn refreshes the update button.
        /// </summary>
        public void CheckFunctionBtnOpen()
        {
            if (isEnterMineList)
            {
                isEnterMineList = ScreenManager.IsOpen(ScreenID.QuestMap) && HotSingleton<QuestMapModel>.Instance.CurQuestMapState == QuestMapState.QuestMineBattle;
            }
            topEnergy.CheckFunctionBtnOpen(isEnterMineList);
            if (isEnterMineList)
            {
                Box1.gameObject.SetActive(false);
                Box2.gameObject.SetActive(false);
                Box3.gameObject.SetActive(false);
                GameObject_PlayerInfo.SetActive(false);
                GameButton_Gm.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Gm.gameObject.SetActive(GameConfigManager.Instance.TestPattern);
                GameObject_PlayerInfo.SetActive(true);
                OnUpdateMissionBox();
            }
        }

        public void OnUpdate()
        {
            // Runs only on frames whose frameCount is a multiple of 10, so panel states and
            // countdowns lag by up to nine frames. The boxes are not rebuilt here, so the video
            // button's placement uses box visibility from the last OnUpdateMissionBox.
            if(Time.frameCount % 10==0)
            {
                topEnergy.OnUpdate();
                UpdateVideoBtn();
                addResItem.OnUpdate();
                UpdatePveAdVisible();
                CheckBabylonTower();
                CheckBabylonTowerNew();
                CheckInfiniteTower();
                CheckWorldBoss();
            }
        }

        /// <summary>
        /// Shows the Babylon tower entry only on the QuestMap screen, when tower info exists, when
        /// the "babel_tower_close" switch is exactly "0", and when none of the three blocking
        /// windows is open. The tower state then picks the lock, open, award or hidden layout. The
        /// version flag is applied last and overrides that layout.
        /// </summary>
        public void CheckBabylonTower()
        {
            BtQuestInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;
            var IsOpenFirstBabylonNotice = Singleton<ApplicationModel>.Instance.GetSwitch("babel_tower_close")=="0";
            if (BtQuestInfo != null && ScreenManager.CurrentScreen == ScreenID.QuestMap && IsOpenFirstBabylonNotice 
	            && !WindowManager.IsOpen(WindowID.Window_SmallMapActivityEnter)
                && !WindowManager.IsOpen(WindowID.Window_Preview)
                && !WindowManager.IsOpen(WindowID.Window_BattleWin))
            {
                var state = BtQuestInfo.CurBTState;
                mBabylonTowerRect.gameObject.SetActive(true);
                if (state == BabylonTowerState.Ready)
                {
                    mBabylonTowerLockRect.gameObject.SetActive(true);
                    mBabylonTowerNormalRect.gameObject.SetActive(false);
                    int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    // StartTime is in milliseconds and CurrentTimestamp is in seconds, so
                    // StartTime is divided by 1000 and cast to int before the current time is
                    // subtracted. For example, 125000 ms with a current time of 100 gives 25
                    // seconds. Negative results are clamped to 0.
                    int time = (int)(BtQuestInfo.StartTime / 1000) - curTimestamp;
                    time = time <= 0 ? 0 : time;
                    mLockCdText.text = TimeHelper.ToTimeText4(time);
                }
                else if (state == BabylonTowerState.Open)
                {
                    mBabyNormalButton.SetButtonEnable(true);
                    mBabylonTowerLockRect.gameObject.SetActive(false);
                    mBabylonTowerNormalRect.gameObject.SetActive(true);
                    mBabylonTowerOverRect.gameObject.SetActive(false);
                    mBabylonTowerLayoutRect.gameObject.SetActive(true);
                    mBabylonTowerTimeRect.gameObject.SetActive(true);
                    mBabylonTowerNameRect.gameObject.SetActive(true);
                    // With no floor passed, the badge shows only while curFloor is 1. Otherwise it
                    // shows passed floors plus one, capped at 50: 12 passed shows 13, and 49 or
                    // more passed shows 50.
                    if (HotSingleton<BabylonTowerModel>.Instance.GetAllPassFloorCount() == 0)
                    {
                        if (HotSingleton<BabylonTowerModel>.Instance.curFloor == 1)
                        {
                            mBabylonTowerFloorRect.gameObject.SetActive(true);
                            mFloorText.text = HotSingleton<BabylonTowerModel>.Instance.curFloor.ToString();
                        }
                        else
                        {
                            mBabylonTowerFloorRect.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        var tempNum = HotSingleton<BabylonTowerModel>.Instance.GetAllPassFloorCount() + 1;
                        if (tempNum >= 50)
                        {
                            tempNum = 50;
                        }
                        mBabylonTowerFloorRect.gameObject.SetActive(true);
                        mFloorText.text = tempNum.ToString();
                    }
                    int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    // The remaining time until EndTime is computed with the same
                    // milliseconds-to-seconds conversion and clamp as the start countdown.
                    int time = (int)(BtQuestInfo.EndTime / 1000) - curTimestamp;
                    time = time <= 0 ? 0 : time;
                    mNormalCdText.text = TimeHelper.ToTimeText4(time);
                   
                }
                else if (state == BabylonTowerState.AwardEnd || state == BabylonTowerState.AwardIng)
                {
                    // In both award states the normal button is disabled, the "over" marker
                    // replaces the floor badge and the timer, and the name stays visible.
                    mBabyNormalButton.SetButtonEnable(false);
                    mBabylonTowerLockRect.gameObject.SetActive(false);
                    mBabylonTowerNormalRect.gameObject.SetActive(true);
                    mBabylonTowerOverRect.gameObject.SetActive(true);
                    mBabylonTowerLayoutRect.gameObject.SetActive(true);
                    mBabylonTowerFloorRect.gameObject.SetActive(false);
                    mBabylonTowerTimeRect.gameObject.SetActive(false);
                    mBabylonTowerNameRect.gameObject.SetActive(true);
                }
                else if (state == BabylonTowerState.End)
                {
                    // The End state hides the whole entry even though it was made active a few
                    // lines above.
                    mBabylonTowerRect.gameObject.SetActive(false);
                }
            }
            else
            {
                mBabylonTowerRect.gameObject.SetActive(false);
            }

            // A set version flag hides both sub-panels whatever the state branch did. The tip is
            // toggled only when its active state differs from the flag, which avoids redundant
            // SetActive calls.
            if (questVersionState)
            {
                mBabylonTowerLockRect.SetActive(false);
                mBabylonTowerNormalRect.SetActive(false);
            }
            if (BabylonTower_VersionTip.activeSelf != questVersionState)
            {
                BabylonTower_VersionTip.SetActive(questVersionState);
            }
        }
        
        /// <summary>
        /// Mirrors CheckBabylonTower, using CurBabylonTowerNewInfo, the "new_babel_tower_close"
        /// switch, BabylonTowerNewModel and newQuestVersionState.
        /// </summary>
        public void CheckBabylonTowerNew()
        {
            BtNewQuestInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
            var IsOpenNewBabylonNotice = Singleton<ApplicationModel>.Instance.GetSwitch("new_babel_tower_close")=="0";
            if (BtNewQuestInfo != null && ScreenManager.CurrentScreen == ScreenID.QuestMap && IsOpenNewBabylonNotice 
	            && !WindowManager.IsOpen(WindowID.Window_SmallMapActivityEnter)
                && !WindowManager.IsOpen(WindowID.Window_Preview)
                && !WindowManager.IsOpen(WindowID.Window_BattleWin))
            {
                var state = BtNewQuestInfo.CurBTState;
                mBabylonTowerNewRect.gameObject.SetActive(true);
                if (state == BabylonTowerState.Ready)
                {
                    mBabylonTowerNewLockRect.gameObject.SetActive(true);
                    mBabylonTowerNewNormalRect.gameObject.SetActive(false);
                    int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    int time = (int)(BtNewQuestInfo.StartTime / 1000) - curTimestamp;
                    time = time <= 0 ? 0 : time;
                    mNewLockCdText.text = TimeHelper.ToTimeText4(time);
                }
                else if (state == BabylonTowerState.Open)
                {
                    mBabyNewNormalButton.SetButtonEnable(true);
                    mBabylonTowerNewLockRect.gameObject.SetActive(false);
                    mBabylonTowerNewNormalRect.gameObject.SetActive(true);
                    mBabylonTowerNewOverRect.gameObject.SetActive(false);
                    mBabylonTowerNewLayoutRect.gameObject.SetActive(true);
                    mBabylonTowerNewTimeRect.gameObject.SetActive(true);
                    mBabylonTowerNewNameRect.gameObject.SetActive(true);
                    if (HotSingleton<BabylonTowerNewModel>.Instance.GetAllPassFloorCount() == 0)
                    {
                        if (HotSingleton<BabylonTowerNewModel>.Instance.curFloor == 1)
                        {
                            mBabylonTowerNewFloorRect.gameObject.SetActive(true);
                            mNewFloorText.text = HotSingleton<BabylonTowerNewModel>.Instance.curFloor.ToString();
                        }
                        else
                        {
                            mBabylonTowerNewFloorRect.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        
                        // Same rule as the first tower: the next floor is passed floors plus one,
                        // capped at 50.
                        var tempNum = HotSingleton<BabylonTowerNewModel>.Instance.GetAllPassFloorCount() + 1;
                        if (tempNum >= 50)
                        {
                            tempNum = 50;
                        }
                        mBabylonTowerNewFloorRect.gameObject.SetActive(true);
                        mNewFloorText.text = tempNum.ToString();
                    }
                    int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    int time = (int)( BtNewQuestInfo.EndTime / 1000) - curTimestamp;
                    time = time <= 0 ? 0 : time;
                    mNewNormalCdText.text = TimeHelper.ToTimeText4(time);
                   
                }
                else if (state == BabylonTowerState.AwardEnd || state == BabylonTowerState.AwardIng)
                {
                    mBabyNewNormalButton.SetButtonEnable(false);
                    mBabylonTowerNewLockRect.gameObject.SetActive(false);
                    mBabylonTowerNewNormalRect.gameObject.SetActive(true);
                    mBabylonTowerNewOverRect.gameObject.SetActive(true);
                    mBabylonTowerNewLayoutRect.gameObject.SetActive(true);
                    mBabylonTowerNewFloorRect.gameObject.SetActive(false);
                    mBabylonTowerNewTimeRect.gameObject.SetActive(false);
                    mBabylonTowerNewNameRect.gameObject.SetActive(true);
                }
                else if (state == BabylonTowerState.End)
                {
                    mBabylonTowerNewRect.gameObject.SetActive(false);
                }
            }
            else
            {
                mBabylonTowerNewRect.gameObject.SetActive(false);
            }

            if (newQuestVersionState)
            {
                mBabylonTowerNewLockRect.SetActive(false);
                mBabylonTowerNewNormalRect.SetActive(false);
            }
            if (BabylonTowerNew_VersionTip.activeSelf != newQuestVersionState)
            {
                BabylonTowerNew_VersionTip.SetActive(newQuestVersionState);
            }
        }
        
        /// <summary>
        /// Shown whenever InfiniteTowerModel reports it is open on the QuestMap screen and no
        /// blocking window is up. There is no lock or award state. The version flag picks between
        /// the normal sub-panel and the tip, and a curFloor below 1 hides the floor badge.
        /// </summary>
        public void CheckInfiniteTower()
        {
            if (HotSingleton<InfiniteTowerModel>.Instance.IsOpen() && ScreenManager.CurrentScreen == ScreenID.QuestMap
	            && !WindowManager.IsOpen(WindowID.Window_SmallMapActivityEnter)
                && !WindowManager.IsOpen(WindowID.Window_Preview)
                && !WindowManager.IsOpen(WindowID.Window_BattleWin))
            {
                mInfiniteTowerRect.SetActive(true);
                mInfiniteTowerNormalRect.SetActive(!infiniteTowerVersionState);
                InfiniteTower_VersionTip.SetActive(infiniteTowerVersionState);

                if (HotSingleton<InfiniteTowerModel>.Instance.curFloor < 1)
                {
                    mInfiniteTowerFloorRect.SetActive(false);
                }
                else
                {
                    mInfiniteTowerFloorRect.SetActive(true);
                    mInfiniteTowerFloorText.text = HotSingleton<InfiniteTowerModel>.Instance.curFloor.ToString();
                }
            }
            else
            {
                mInfiniteTowerRect.SetActive(false);
            }
        }
        
		/// <summary>
		/// World-boss entry. The first time boss info appears, it saves a copy of the icon's
		/// original material for un-graying and hides all attribute icons. Those steps run
		/// whenever WorldBossQuestInfo differs from the model's current info.
		/// </summary>
		public void CheckWorldBoss()
		{
			if(ScreenManager.CurrentScreen == ScreenID.QuestMap && HotSingleton<QuestMapModel >.Instance.CurWorldBossInfo != null)
			{
				// Compares references: the reset below runs only when the model holds a different
				// QuestInfo object from the one stored last time.
				if (WorldBossQuestInfo != HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo)
				{
					if (oldMaterial == null)
					{
						// new Material copies the icon's current material once. Later non-gray
						// states restore this copy even after the gray material has been assigned.
						oldMaterial = new Material(mWorldBossIcon.material);
						materialGray = AssetItemManager_FirstLoad.Instance.GrayMaterial;
					}
					// Every attribute image is hidden before the new boss's pair is shown.
					foreach (var pair in dicWorldBossAttribute)
					{
						for (int i = 0; i < pair.Value.Count; ++i)
						{
							pair.Value[i].SetActive(false);
						}
					}

					// WorldBossQuestInfo is replaced whenever CurWorldBossInfo changes, so the
					// state is read from the current info.
					WorldBossQuestInfo = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo;
				}

				// On top of the outer check, this requires the world-boss switch and no rank, tip,
				// activity-enter, preview or battle-win window. When it fails, the entry is
				// hidden.
				if(WorldBossQuestInfo!=null
				   && ScreenManager.CurrentScreen == ScreenID.QuestMap
				   && Singleton<ApplicationModel>.Instance.WorldBossSwitch
                   && !WindowManager.IsOpen(WindowID.Window_WorldBossRank)
                   && !WindowManager.IsOpen(WindowID.Window_WorldBossTip)
                   && !WindowManager.IsOpen(WindowID.Window_SmallMapActivityEnter)
                   && !WindowManager.IsOpen(WindowID.Window_Preview)
                   && !WindowManager.IsOpen(WindowID.Window_BattleWin)
                   )
				{
					var state = WorldBossQuestInfo.CurWorldBossState;
                    // Resolves the boss icon and relation through the active info's battleData,
                    // then the level's boss1, then the monster config. When tempInfo or the
                    // monster config is null, the icon and attributes keep their previous values.
                    var tempInfo = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh();
                    if (tempInfo != null)
                    {
                    var config_monster = ConfMonster.Get(ConfLevelData.Get(tempInfo.battleData).boss1);
                    if (config_monster != null)
                    { 
                        mWorldBossIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Hero, config_monster.icon);

                        if (dicWorldBossAttribute.ContainsKey(config_monster.relation))
                        {
                            for (int i = 0; i < dicWorldBossAttribute[config_monster.relation].Count; ++i)
                            {
                                dicWorldBossAttribute[config_monster.relation][i].SetActive(true);
                                // During the two award states each shown attribute image also gets
                                // the gray material.
                                if (state == WorldBossState.AwardEnd || state == WorldBossState.Awarding)
                                {
                                    dicWorldBossAttribute[config_monster.relation][i].GetComponent<Image>().material =
                                        AssetItemManager_FirstLoad.Instance.GrayMaterial;
                                }
                            }
                        }
                    }
                    }

                    mWorldBossRect.gameObject.SetActive(true);
                    if (state == WorldBossState.Ready)
                    {
                        // Ready shows the lock child with a countdown to StartTime, using the same
                        // milliseconds-to-seconds conversion and clamp as the towers, and hides
                        // the gray background.
                        mWorldBossNormalButton.SetButtonEnable(false);
                        mWorldBossLockRect.gameObject.SetActive(true);
                        mWorldBossNormalRect.gameObject.SetActive(false);
                        int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        int time = (int)(WorldBossQuestInfo.StartTime / 1000) - curTimestamp;
                        time = time <= 0 ? 0 : time;
                        mWorldBossLockCdText.text = TimeHelper.ToTimeText4(time);
						mWorldBossNormalBgGray.SetActive(false);
                    }
                    else if (state == WorldBossState.Open)
                    {
                        // Open enables the button, shows the countdown to EndTime and restores the
                        // icon and frame to oldMaterial.
                        mWorldBossNormalButton.SetButtonEnable(true);
                        mWorldBossLockRect.gameObject.SetActive(false);
                        mWorldBossNormalRect.gameObject.SetActive(true);
                        mWorldBossOverRect.gameObject.SetActive(false);
                        mWorldBossLayoutRect.gameObject.SetActive(true);
                        mWorldBossTimeRect.gameObject.SetActive(true);
                        mWorldBossNameRect.gameObject.SetActive(true);

                        int curTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        int time = (int)(WorldBossQuestInfo.EndTime / 1000) - curTimestamp;
                        time = time <= 0 ? 0 : time;
                        mWorldBossNormalCdText.text = TimeHelper.ToTimeText4(time);
						
						mWorldBossNormalBgGray.SetActive(false);
						SetSpriteGrayMaterial(false);
                    }else if (state == WorldBossState.AwardEnd|| state == WorldBossState.Awarding)
                    {
                        // The award states show the "over" marker and gray out the icon, the frame
                        // and the background. The button's enabled state is left as the previous
                        // state set it.
                        mWorldBossLockRect.gameObject.SetActive(false);
                        mWorldBossNormalRect.gameObject.SetActive(true);
                        mWorldBossOverRect.gameObject.SetActive(true);
                        mWorldBossLayoutRect.gameObject.SetActive(true);
                        mWorldBossFloorRect.gameObject.SetActive(false);
                        mWorldBossTimeRect.gameObject.SetActive(false);
                        mWorldBossNameRect.gameObject.SetActive(true);
						SetSpriteGrayMaterial(true);
						mWorldBossNormalBgGray.SetActive(true);
                    }
					else if(state == WorldBossState.End)
					{
						mWorldBossRect.gameObject.SetActive(false);
					}
                }
                else
                {
                    // The activeSelf check skips the SetActive call when the entry is already
                    // hidden.
                    if (mWorldBossRect.activeSelf)
                        mWorldBossRect.gameObject.SetActive(false);
                }
            }
            else
            {
                if (mWorldBossRect.activeSelf)
                    mWorldBossRect.gameObject.SetActive(false);
            }

            // A missing icon resource or a set version flag hides both sub-panels and shows the
            // version tip, overriding the state layout above.
            if (ActiveState())
            {
                mWorldBossLockRect.SetActive(false);
                mWorldBossNormalRect.SetActive(false);
            }
            if (WorldBoss_VersionTip.activeSelf != ActiveState())
            {
                WorldBoss_VersionTip.SetActive(ActiveState());
            }
		}

        /// <summary>
        /// True when VersionCompatibilityModel reports no icon resource for the current sprite's
        /// name, or when worldBossVersionState is set. It reads mWorldBossIcon.sprite.name, so the
        /// icon needs a sprite whenever this runs.
        /// </summary>
        bool ActiveState()
        {
            return Singleton<VersionCompatibilityModel>.Instance.NoHaveMonsterIconResources(mWorldBossIcon.sprite.name) || worldBossVersionState;
        }
        
        /// <summary>
        /// A "0" value for "force_update_version_special_control" always hides the update button.
        /// Otherwise the button is shown, at a fixed local position, only on the Login screen. Runs
        /// on the server-switch notification and after every mission box rebuild.
        /// </summary>
        private void CheckUpdateVisible()
        {
			if (Singleton<ApplicationModel>.Instance.GetSwitch("force_update_version_special_control") == "0")
			{
				mUpdateRect.gameObject.SetActive(false);
				return;
			}

			if (ScreenManager.CurrentScreen == ScreenID.Login)
			{
				mUpdateRect.gameObject.SetActive(true);
				mUpdateRectTransform.localPosition = new Vector2(233, -265);
				return;
			}

            mUpdateRect.gameObject.SetActive(false);
        }

        /// <summary>
        /// The video button appears only when every check passes: the remote switch is "0", the
        /// RewardVideoShow pref is 1 (default 1), the reward ad is ready, the reward-video end time
        /// is 0 or less, the screen is Login, the left gift count is 3 or less, and the A/B flag
        /// allows ads.
        /// </summary>
        private void UpdateVideoBtn()
        {
            int switchValue = PlayerPrefs.GetInt("RewardVideoShow", 1);
            int rewardVideoEndTime = CommonUtil.GetRewardVideoEndTime();
            if (Singleton<ApplicationModel>.Instance.GetSwitch("reward_video_func_close") == "0" && switchValue == 1
                && mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.AdType_rw_video_reward)) && rewardVideoEndTime <= 0 
                && ScreenManager.CurrentScreen == ScreenID.Login && Singleton<GiftModel>.Instance.MainUILeftGiftCount <= 3 && Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd)
            {
                if (!mVideoBtn.gameObject.activeInHierarchy)
                {
                    mVideoBtn.gameObject.SetActive(true);
                }
                // Places the button 100 units below the lowest box when boxes 1, 1-2 or 1-3 are
                // active: with Box2 at y -220 and Box3 inactive, y becomes -320. Any other
                // combination, including no box or only Box2, uses y -380.
                if (Box1.gameObject.activeInHierarchy && !Box2.gameObject.activeInHierarchy && !Box3.gameObject.activeInHierarchy)
                {
                    mVideoRectTransform.localPosition = new Vector3(mVideoRectTransform.localPosition.x, -100 + mBox1RectTransform.localPosition.y, 0);
                }
                else if (Box1.gameObject.activeInHierarchy && Box2.gameObject.activeInHierarchy && !Box3.gameObject.activeInHierarchy)
                {
                    mVideoRectTransform.localPosition = new Vector3(mVideoRectTransform.localPosition.x, -100 + mBox2RectTransform.localPosition.y, 0);
                }
                else if (Box1.gameObject.activeInHierarchy && Box2.gameObject.activeInHierarchy && Box3.gameObject.activeInHierarchy)
                {
                    mVideoRectTransform.localPosition = new Vector3(mVideoRectTransform.localPosition.x, -100 + mBox3RectTransform.localPosition.y, 0);
                }
                else
                {
                    mVideoRectTransform.localPosition = new Vector3(mVideoRectTransform.localPosition.x, -380, 0);
                }

                // After y is set, UpdatePosition sets x from b_buttonMoveRight and keeps that y.
                UpdatePosition(mVideoBtn.gameObject);
            }
            else
            {
                if (mVideoBtn.gameObject.activeInHierarchy)
                {
                    mVideoBtn.gameObject.SetActive(false);
                }
            }
        }
        

        /// <summary>
        /// Shows a dialog built from three localized keys. Only the confirm callback opens
        /// GlobalConstants.GameStoreUrl.
        /// </summary>
        private void UpdateClient()
        {
			string title = LanguageManager.Instance.GetLanguageText("notice_update_available_title");
			string content = LanguageManager.Instance.GetLanguageText("notice_update_available_desc");
			string btn = LanguageManager.Instance.GetLanguageText("mail_main_panel_btn_003");
			TipManager.Instance.Dialog(title, content, btn, () =>
            {
                Application.OpenURL(GlobalConstants.GameStoreUrl);
            }, true);
        }

        private void ClickVideo()
        {
            WindowManager.ShowWindow(WindowID.Window_RewardVideoWindow);
        }

        /// <summary>
        /// On the QuestMap, Home or Battle screens, the PVE ad button shows when the manager
        /// exists, its ad is ready, the cached pveEnergyAndLevel is true, the special-control
        /// switch is "0", neither blocking window is open, and the A/B flag allows ads. On every
        /// other screen it is hidden.
        /// </summary>
        private void UpdatePveAdVisible()
        {
            if (ScreenManager.IsOpen(ScreenID.QuestMap) || ScreenManager.IsOpen(ScreenID.Home) || ScreenManager.IsOpen(ScreenID.Battle) || ScreenManager.IsOpen(ScreenID.Home))
            {
                if (mAdManager != null && mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.AdType_rw_video_pve_speed_up)) && pveEnergyAndLevel
                    && Singleton<ApplicationModel>.Instance.GetSwitch("pve_and_quest_ad_special_control") == "0" && !WindowManager.IsOpen(WindowID.Window_SmallMapActivityEnter)
                    && !WindowManager.IsOpen(WindowID.Window_Preview) && Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd)
                {
                    mPveAd.gameObject.SetActive(true);
                }
                else
                {
                    mPveAd.gameObject.SetActive(false);
                }
            }
            else
            {
                mPveAd.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows an error tip when the manager exists but its ad is not ready. A null mAdManager
        /// skips the readiness check and starts WatchAdverRewardStart directly.
        /// </summary>
        private void ClickPveAd()
        {
            if (mAdManager != null && !mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.AdType_rw_video_pve_speed_up)))
            {
                TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("video_lose_notice_desc_001"));
            }
            else
            {
                Singleton<AdNetManager>.Instance.WatchAdverRewardStart(AdType.AdType_rw_video_pve_speed_up);
            }
        }
        
        /// <summary>
        /// True when the player's energy is low relative to the cap, the current level id is at
        /// least missionId, and today's count for this ad is not equal to watchTime. With baseNum
        /// 20: a cap of 25 needs energy below bigNum, a cap of 15 needs energy below smallNum, and
        /// a cap of exactly 20 matches neither branch and returns false.
        /// </summary>
        public bool LevelCon()
        {
            bool fuxCon = false;
            if (((PlayerModel.Instance.Max_PveEnergy > baseNum && PlayerModel.Instance.PveEnergy < bigNum)
                || (PlayerModel.Instance.Max_PveEnergy < baseNum && PlayerModel.Instance.PveEnergy < smallNum)) && Singleton<WorldMapModel>.Instance.CurLevelId >= missionId && watchTime != Singleton<AdModel>.Instance.adDic[(int)AdType.AdType_rw_video_pve_speed_up])
            {
                fuxCon = true;
            }
            return fuxCon;
        }

        /// <summary>
        /// value must be a boxed int: unboxing with (int) throws InvalidCastException for a boxed
        /// enum or any other type. Only the PVE speed-up ad type closes the out-of-energy window.
        /// </summary>
        private void OnGetAdRewardSuccess(object value)
        {
            if ((int)value == (int)AdType.AdType_rw_video_pve_speed_up)
            {
                WindowManager.HideWindow(WindowID.WindowID_Window_OutOfPveEnergy);
            }
        }

        /// <summary>
        /// The argument is ignored. The ad type comes from the CurrentRewardVideoType pref (default
        /// 0), and the reward is claimed only for the PVE speed-up ad.
        /// </summary>
        private void AdPlayFinish(object value)
        {
            if (PlayerPrefs.GetInt(GlobalConstants.CurrentRewardVideoType, 0) == (int)AdType.AdType_rw_video_pve_speed_up)
            {
                LogUtil.LogInfo("AdPlayFinish============Window_OutOfPveEnergyScript");
                Singleton<AdNetManager>.Instance.GetAdReward();
            }
        }

        /// <summary>
        /// Acts only while AdNetManager's current ad type is PVE speed-up and a manager exists: it
        /// shows the ad if one is ready, and otherwise an error tip.
        /// </summary>
        private void OnPlayRewardVideo()
        {
            if (Singleton<AdNetManager>.Instance.CurrentAdType == AdType.AdType_rw_video_pve_speed_up && mAdManager != null)
            {
                if (mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.AdType_rw_video_pve_speed_up)))
                {
                    mAdManager.Show(AdType.AdType_rw_video_pve_speed_up);
                }
                else
                {
                    TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("video_lose_notice_desc_001"));
                    return;
                }
            }
        }
        
        /// <summary>
        /// Set from the MAIN_UI_BUTTON_GROUP_MOVE_LEFT notification, whose argument must be a boxed
        /// bool. It decides the x position used by UpdatePosition and UpdateUpdateRectPosition.
        /// </summary>
        private bool b_buttonMoveRight;
        private void OnUpdateAdButtonPos(object flag)
        {
            b_buttonMoveRight = (bool)flag;
        }

        /// <summary>
        /// Unity's implicit bool conversion makes the check false for both a null and a destroyed
        /// object. Only the anchored x changes: 167 when moved right, -48 otherwise. With anim,
        /// DOTween moves it there over 0.2 seconds.
        /// </summary>
        private void UpdatePosition(GameObject go, bool anim = false)
        {
            if (go)
            {
                RectTransform rectTransform = go.transform.GetComponent<RectTransform>();
                Vector2 RectPos = rectTransform.anchoredPosition;
                if (anim)
                {
                    rectTransform.DOAnchorPos(new Vector2(b_buttonMoveRight ? 167 : -48, RectPos.y), 0.2f);
                }
                else
                {
                    rectTransform.anchoredPosition = new Vector2(b_buttonMoveRight ? 167 : -48, RectPos.y);
                }
            }
        }

        /// <summary>
        /// The animated path sets anchoredPosition exactly as UpdatePosition does. The immediate
        /// path sets localPosition instead, with x 230 and y taken from the GM button when moved
        /// right, and x -48 with the current y otherwise.
        /// </summary>
        private void UpdateUpdateRectPosition(GameObject go, bool anim = false)
        {
            if (go)
            {
                RectTransform rectTransform = go.transform.GetComponent<RectTransform>();
                Vector2 RectPos = rectTransform.anchoredPosition;
                if (anim)
                {
                    rectTransform.DOAnchorPos(new Vector2(b_buttonMoveRight ? 167 : -48, RectPos.y), 0.2f);
                }
                else
                {
                    rectTransform.localPosition = new Vector2(b_buttonMoveRight ? 230 : -48, b_buttonMoveRight ? GMRect.localPosition.y : rectTransform.localPosition.y);
                }
            }
        }

        /// <summary>
        /// Sets the flag and re-evaluates right away. Passing true is cleared at once unless
        /// QuestMap is open in mine-battle state.
        /// </summary>
        public void EnterMineListShow(bool isEnter)
        {
            isEnterMineList = isEnter;
            CheckFunctionBtnOpen();
        }
        public void OnBabylonTowerLockClick()
        {
        }
        /// <summary>
        /// Reads the model's current info rather than BtQuestInfo, so the click still works between
        /// polls. A null info logs an error and does nothing. Otherwise the window opens only from
        /// PlayStartPlot's callback.
        /// </summary>
        public void OnBabylonTowerNormalClick()
        {
            QuestInfo  questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;
            if (questInfo == null)
            {
                LogUtil.LogError("老爬塔为空,看看发生了什么吧");
                return;
            }
			questInfo.PlayStartPlot(()=> {
                WindowManager.ShowWindow(WindowID.WindowID_BabylonTowerScript);
            });
        }

        /// <summary>
        /// The normal button is disabled during the award states, and this routes that click to the
        /// same open path.
        /// </summary>
        public void OnBabylonTowerNormalUnEnableClick()
        {
            OnBabylonTowerNormalClick();
        }
        public void OnBabylonTowerNewLockClick()
        {
        }
        public void OnBabylonTowerNewNormalClick()
        {
            QuestInfo  questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
            if (questInfo == null)
            {
                LogUtil.LogError("新爬塔为空,看看发生了什么吧");
                return;
            }
			questInfo.PlayStartPlot(()=> {
                WindowManager.ShowWindow(WindowID.Window_NewBabylonTowerInfo);
            });
        }

        /// <summary>
        /// Checks IsOpen again because the panel may be up to nine frames out of date when clicked.
        /// </summary>
        public void OnInfiniteTowerNormalClick()
        {
            if (!HotSingleton<InfiniteTowerModel>.Instance.IsOpen())
            {
	            LogUtil.LogWarning("infinite tower is not open!");
                return;
            }
            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo);
        }
        
        public void OnBabylonTowerNewNormalUnEnableClick()
        {
            OnBabylonTowerNewNormalClick();
        }
        public void OnWorldBossLockClick()
        {
        }

        /// <summary>
        /// The plot is played on the model's current info, skipped when that is null through ?.,
        /// and its callback requests the world boss main info. This reads WorldBossQuestInfo
        /// directly, so that field must be non-null when the button is clicked.
        /// </summary>
        public void OnWorldBossNormalClick()
        {
            var state = WorldBossQuestInfo.CurWorldBossState;
			HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo?.PlayStartPlot(()=> {
                HotSingleton<WorldBossModel>.Instance.CSWorldBossMainInfo();
            });
        }
		
		/// <summary>
		/// The icon and the frame always get the same material. Restoring gives the frame the copy
		/// taken from the icon's original material, and before CheckWorldBoss first sees boss info
		/// both fields are still null.
		/// </summary>
		public void SetSpriteGrayMaterial(bool isgray = true)
		{
			mWorldBossIcon.material = isgray ?  materialGray:oldMaterial;
			mWorldBossNormalFrame.material = isgray ?  materialGray:oldMaterial;
		}
		
        /// <summary>
        /// Routes the disabled-state click to the same handler as an enabled click.
        /// </summary>
        public void OnWorldBossNormalUnEnableClick()
        {
            OnWorldBossNormalClick();
        }

        /// <summary>
        /// False for a null info. Otherwise returns VersionCompatibilityModel.VersionCompare for
        /// the quest's VersionOpen.
        /// </summary>
        public bool QuestVersionState(QuestInfo questInfo)
        {
            return questInfo != null && Singleton<VersionCompatibilityModel>.Instance.VersionCompare(questInfo.VersionOpen);
        }
    }
}
