/*
 * Drives the upper-right block of the main screen: the gem, food, mineral and recruit counters
 * with their fill sliders, the summon button with its free-summon countdown, and a row of activity
 * buttons (sign-in, seven-day gift, championship gift, battle pass, puzzle). The constructor finds
 * every widget by hierarchy path, wires the click handlers, subscribes to some notifications and
 * sends the first summon requests. Show refreshes counters and visibility and adds more
 * subscriptions, which Hide removes along with the guide targets. OnUpdate is meant to be called
 * every frame: it runs timer work once per second of unscaled time, and two helpers run on
 * frame-count throttles. Harvest animations push increments into locally cached counts, and the
 * tween methods slide the button groups as screens change.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using msg;
using ProtoBuf;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Hot_Project
{
    /// <summary>
    /// Holds no Unity behaviour of its own: the owner passes in the root GameObject, then drives
    /// Show, Hide, OnUpdate and the tween calls.
    /// </summary>
    public class MainUI_RightUpper
    {
        /// <summary>
        /// Child controller built over Anim/Rect_Season; S3FunClose, S4FunClose and S5FunClose
        /// forward stage flags to it, and Show calls its Show.
        /// </summary>
        private MainUI_Season mainUI_Season;
        private UTweenPosition uTweenPositionSeason;
        private GameObject mGameObject;

        private GameButton GameButton_Gem;
        private GameButton GameButton_Food;
        private GameButton GameButton_Mineral;
        private GameButton GameButton_Recruit;
        private GameButton GameButton_Puzzle;
        private GameObject Rect_PuzzleFrame;
        private GameObject Rect_EffectParent;

        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Time;
        private Slider Slider_SliderRecruit;
        private Slider Slider_SliderFood;
        private Slider Slider_SliderMineral;

        private GameObject Rect_UpperRight;
        private UTweenPosition uTweenPositionUpperRight;

        private int gfxID_gate = -1;
        private int gfxID_lighting = -1;
        private GameButton GameButton_Summon;
        private UTweenPosition uTweenPositionSummon;
        private UTweenPosition uTweenPositionSignIn;
        private TextMeshProUGUI Text_SummonCountDown;
        private UTweenPosition uTweenPositionGiftBag;
        private GiftBagButton GiftBagButton;
        private TextMeshProUGUI Text_GemNum;
        private Image Image_Gem;
        private GameButton GameButton_Add;
        private Image Image_FoodIcon;
        private TextMeshProUGUI Text_FoodNums;
        private Image Image_MineralIcon;
        private TextMeshProUGUI Text_MineralNums;
        private Image Image_RecruitIcon;
        private TextMeshProUGUI Text_RecruitNums;
        private Image Image_SummonTimeBgRed;
        /// <summary>
        /// Local copies of the player's resources, taken in Show and then advanced by
        /// HarvestResAnimCallback, so the labels can count up during an animation without rereading
        /// PlayerModel.
        /// </summary>
        private long foodCount = 0;
        private long ironCount = 0;
        private long peopleCount = 0;
        private long gemCount = 0;

        private const string effect_summon_gate = "main_ui_effect_summon_gate";
        private const string effect_summon_lighting = "main_ui_effect_summon_lightning";
        /// <summary>
        /// Stored by Show and invoked through EventHelper when a harvest notification reports that
        /// the animation has ended.
        /// </summary>
        private Action harvestResAnimFinishCallback;
        /// <summary>
        /// Set by EnterMineListShow; CheckResActive may clear it again when the quest map is no
        /// longer in its mine battle state.
        /// </summary>
        public bool isEnterMineList;
        
        /// <summary>
        /// True until the first Show; that first call skips the free-summon refresh, which is left
        /// to OnUpdateSummonData, subscribed in the constructor.
        /// </summary>
        private bool IsFirst = true;
        private Transform Rect_Button;
        private GameButton GameButton_SignIn;
        private RedDot SignInRedDot;
        private GameButton GameButton_SevenDayGift;
        private RedDot SevenDayGiftRedDot;
        private TextMeshProUGUI SevenDayGiftTimer;
        private RedDot SummonRedDot;
        private GameObject Rect_Summon;
        private GameObject Rect_Summon_NewMark;
        private GameObject SummonEffect;
        /// <summary>
        /// Seconds elapsed since the stored summon timestamp; only used while the constructor
        /// computes freeTime.
        /// </summary>
        private int oldAppTime;
        /// <summary>
        /// Fallback free-summon countdown in seconds, set once in the constructor and read by
        /// OnUpdate only while the summon model has no FreeDSummonInfo.
        /// </summary>
        private int freeTime;
        /// <summary>
        /// Extra seconds from the CHAMPIONSHIP_END_TIME constant during which the championship gift
        /// button stays visible after the end time; stays 0 if the constant is missing or
        /// unparsable.
        /// </summary>
        private int stayTime;
        private GameButton GameButton_OdinGift;
        private RedDot OdinGiftRedDot;
        private TextMeshProUGUI Text_OdinGiftTime;
        /// <summary>
        /// Refreshed on every Show; the championship gift button is only ever shown while this is
        /// true.
        /// </summary>
        public bool IsExistGiftAsset = false;
        private TextMeshProUGUI Text_OdinGiftName;
        private Image Image_OdinGift;
        private ChampionSlider championSlider ;
        private GameButton GameButton_NewBattlePass;
        private RedDot NewBattlePassRedDot;
        private TextMeshProUGUI Text_NewBattlePassName;
        /// <summary>
        /// Unscaled time of the last one-second tick in OnUpdate; starting at 0 makes the first
        /// tick fire once a second of unscaled time has passed.
        /// </summary>
        private float oldTime;
        /// <summary>
        /// Last PowerExemptionSwitch value seen by UpdateTime; a change triggers a
        /// PUZZLE_ACTIVITY_COMPLETE notification.
        /// </summary>
        private bool refreshStateRemain;

        /// <summary>
        /// Lookups must run in this order because several later lookups search under objects found
        /// earlier (GameButton_Gem, GameButton_Food, Rect_Button and so on); a missing path leaves
        /// a null field that fails at first use.
        /// </summary>
        public MainUI_RightUpper(GameObject gameObject)
        {
            mGameObject = gameObject;
            this.mainUI_Season = new MainUI_Season(GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Season"));
            this.uTweenPositionSeason = GameObjectUtil.FindChildComponent<UTweenPosition>(mGameObject, "Anim/Rect_Season");
            this.GameButton_Summon = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Summon");
            this.SummonEffect = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Summon/main_ui_effect_summon_lightning");
            this.Rect_Summon = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Summon");
            this.SummonRedDot = GameObjectUtil.FindChildComponent<RedDot>(mGameObject, "Anim/Rect_Summon/RedDotItem");
            this.Rect_Summon_NewMark = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Summon/Image");
            this.uTweenPositionSummon = this.Rect_Summon.GetComponent<UTweenPosition>();
            this.Image_SummonTimeBgRed = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Anim/Rect_Summon/Image_SummonTimeBg/Image_SummonTimeBgRed");
            this.Text_SummonCountDown = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_Summon/Image_SummonTimeBg/Text_SummonCountDown");
            this.uTweenPositionGiftBag = GameObjectUtil.FindChildComponent<UTweenPosition>(mGameObject, "Anim/Rect_GiftBag");

            // Init is called right after lookup, so the gift bag button is ready before Show first
            // touches its tween or position.
            this.GiftBagButton = GameObjectUtil.FindChildComponent<GiftBagButton>(mGameObject, "Anim/Rect_GiftBag/GiftBagButton");
            this.GiftBagButton.Init();

            this.GameButton_Gem = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Gem");
            this.Text_GemNum = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.GameButton_Gem.gameObject, "Image_GemBg/Text_GemNum");
            this.Image_Gem = GameObjectUtil.FindChildComponent<Image>(this.GameButton_Gem.gameObject, "Image_Gem");
            this.GameButton_Add = GameObjectUtil.FindChildComponent<GameButton>(this.GameButton_Gem.gameObject, "GameButton_Add");

            this.GameButton_Food = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Food");
            this.Image_FoodIcon = GameObjectUtil.FindChildComponent<Image>(this.GameButton_Food.gameObject, "Image_FoodIcon");
            this.Text_FoodNums = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.GameButton_Food.gameObject, "Text_FoodNums");
            this.Slider_SliderFood = GameObjectUtil.FindChildComponent<Slider>(this.GameButton_Food.gameObject, "Slider_SliderFood");
            this.GameButton_Mineral = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Mineral");
            this.Image_MineralIcon = GameObjectUtil.FindChildComponent<Image>(this.GameButton_Mineral.gameObject, "Image_MineralIcon");
            this.Text_MineralNums = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.GameButton_Mineral.gameObject, "Text_MineralNums");
            this.Slider_SliderMineral = GameObjectUtil.FindChildComponent<Slider>(this.GameButton_Mineral.gameObject, "Slider_SliderMineral");
            this.GameButton_Recruit = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Recruit");
            this.Image_RecruitIcon = GameObjectUtil.FindChildComponent<Image>(this.GameButton_Recruit.gameObject, "Image_RecruitIcon");
            this.Text_RecruitNums = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(this.GameButton_Recruit.gameObject, "Text_RecruitNums");
            this.Slider_SliderRecruit = GameObjectUtil.FindChildComponent<Slider>(this.GameButton_Recruit.gameObject, "Slider_SliderRecruit");
            this.GameButton_Puzzle = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Season/GameButton_Puzzle");
            this.Rect_PuzzleFrame = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Season/GameButton_Puzzle/Image_Frame");
            this.Text_Title = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_Season/GameButton_Puzzle/Text_Title");
            this.Text_Time = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Anim/Rect_Season/GameButton_Puzzle/Text_Time");
            this.Rect_EffectParent = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Season/GameButton_Puzzle/EffectParent");
            
            this.Rect_Button = GameObjectUtil.FindChildComponent<Transform>(mGameObject, "Anim/Rect_Button");
            this.uTweenPositionSignIn = this.Rect_Button.GetComponent<UTweenPosition>();
            this.GameButton_SignIn = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Button.gameObject, "Rect_SignIn");

            // transform.Find returns null for a missing child, so the GetComponent call here would
            // throw a NullReferenceException.
            this.SignInRedDot = (this.GameButton_SignIn.transform.Find("RedDotItem")).GetComponent<RedDot>();
            this.GameButton_SevenDayGift = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Button.gameObject, "Rect_SevenDayGift");

            this.SevenDayGiftRedDot = (this.GameButton_SevenDayGift.transform.Find("RedDotItem")).GetComponent<RedDot>();

            this.SevenDayGiftTimer = (this.GameButton_SevenDayGift.transform.Find("time")).GetComponent<TextMeshProUGUI>();

            this.GameButton_OdinGift = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Button.gameObject, "Rect_OdinGift");
            this.OdinGiftRedDot = (this.GameButton_OdinGift.transform.Find("RedDotItem")).GetComponent<RedDot>();
            this.Text_OdinGiftTime = (this.GameButton_OdinGift.transform.Find("Text_Time")).GetComponent<TextMeshProUGUI>();
            this.Text_OdinGiftName = (this.GameButton_OdinGift.transform.Find("Text_OdinGiftName")).GetComponent<TextMeshProUGUI>();
            championSlider=ChampionSlider.GetByComponent(GameObjectUtil.FindChild(this.Rect_Button.gameObject, "Rect_OdinGift/GameButton_OdinGift"));
            var Rect_Anim = GameObjectUtil.FindChild(mGameObject, "Anim");
            this.Image_OdinGift = GameObjectUtil.FindChildComponent<Image>(this.Rect_Button.gameObject, "Rect_OdinGift/GameButton_OdinGift");
            this.uTweenPositionUpperRight = Rect_Anim.GetComponent<UTweenPosition>();
         
            this.GameButton_NewBattlePass = GameObjectUtil.FindChildComponent<GameButton>(this.Rect_Button.gameObject, "Rect_NewBattlePass");
            this.NewBattlePassRedDot = (this.GameButton_NewBattlePass.transform.Find("RedDotItem")).GetComponent<RedDot>();
            this.Text_NewBattlePassName = (this.GameButton_NewBattlePass.transform.Find("Text_NewBattlePassName")).GetComponent<TextMeshProUGUI>();

            
            
            // Handlers go on onEnableClick, so they fire only for clicks the GameButton treats as
            // enabled.
            GameButton_Gem.onEnableClick.AddListener(onHandleGemTips);
            GameButton_Food.onEnableClick.AddListener(onHandleFoodTips);
            GameButton_Mineral.onEnableClick.AddListener(onHandleMineralTips);
            GameButton_Recruit.onEnableClick.AddListener(onHandleRecruitTips);
            GameButton_Summon.onEnableClick.AddListener(onHandleSummon);
            GameButton_Add.onEnableClick.AddListener(onHandleClickShop);
            
            this.GameButton_SignIn.onEnableClick.AddListener(OnHandleClickSignIn);
            
            this.GameButton_SevenDayGift.onEnableClick.AddListener(OnHandleClickSevenDayGift);
            this.GameButton_OdinGift.onEnableClick.AddListener(OnHandleClick_OdinGift);
            
            
            this.GameButton_NewBattlePass.onEnableClick.AddListener(OnHandleClickNewBattlePass);
            this.GameButton_Puzzle.onEnableClick.AddListener(OnHandleClickPuzzle);

            // Until summon data arrives, the countdown shows no text, but its background stays
            // visible.
            this.Text_SummonCountDown.text = "";
            this.Image_SummonTimeBgRed.transform.parent.gameObject.SetActive(true);
            // Registers the resource buttons as destinations for the harvest fly-in animations;
            // the gem and puzzle targets are set separately.
            ResourceHarvestManager.Instance.SetMainUITarget(GameButton_Food.gameObject, GameButton_Mineral.gameObject, GameButton_Recruit.gameObject);
            ResourceHarvestManager.Instance.SetGemTarget(GameButton_Gem.gameObject);
            // Show adds this same red-dot point again and Hide removes it, so it tracks the
            // visible lifetime after the first Hide.
            RedDotManager.Instance.AddPoint((int)ActionPoint.ActionPoint_501, SummonRedDot);
            // Both subscriptions are removed by OnUpdateSummonData on its first run, so they act
            // only once per construction.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_SUMMON_DATA, OnUpdateSummonData);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_DAILY_REDDOT, this.OnUpdateDailyRedDot);

            
            
            
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_SevenDayGift_REDDOT, this.OnUpdateSevenDayGiftRedDot);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_SevenDayGift_REDDOT, this.OnUpdateSevenDayGiftRedDot);
            
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_ODINGIFT_REDDOT, this.OnUpdateOdinGiftRedDot);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_ODINGIFT_REDDOT, this.OnUpdateOdinGiftRedDot);
            // Keyed by a string literal rather than an ApplicationCMD constant, so whoever sends
            // this notification must use exactly the same text.
            NotificationManager.Instance.Remove("ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT", OnUpdateNewBattlePassStatus);
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT", OnUpdateNewBattlePassStatus);
            
            
            // Requests summon data from the server; the reply is expected to raise the summon
            // update handled by OnUpdateSummonData.
            global::SummonModel.Instance.RequestSummonInfo();
            HotSingleton<SummonGemsModel>.Instance.SendCSGemSummonInit();
            
            // Example: stored timestamp 1000, current timestamp 1300, so oldAppTime becomes 300;
            // with a stored free time of 600, freeTime becomes 300. If more time has passed than
            // was stored, freeTime goes negative and OnUpdate treats it as free.
            oldAppTime = ClientData.Instance.GetSummonFreeTime2();
            oldAppTime = PlayerInfoModel.Instance.CurrentTimestamp - oldAppTime;
            freeTime = ClientData.Instance.GetSummonFreeTime();
            freeTime -= oldAppTime;
            
            
            // Initial puzzle button visibility; UpdateTime keeps it in step afterwards.
            GameButton_Puzzle.gameObject.SetActive(HotPowerExemptionModel.Instance.PuzzleButtonState());

            // S4 and S5 states are applied at construction; S3 is applied at every Show.
            this.S4FunClose();
            this.S5FunClose();
            ResourceHarvestManager.Instance.SetPuzzleTarget(GameButton_Puzzle.gameObject);
            
            // Get is called twice; TryParse writes 0 into stayTime when the value does not parse.
            if(ConfConstants.Get("CHAMPIONSHIP_END_TIME")!=null)
            {
                int.TryParse(ConfConstants.Get("CHAMPIONSHIP_END_TIME").value,out stayTime);
            }
        }


        /// <summary>
        /// The argument is ignored. The red dot is shown when there is daily info to fetch, and the
        /// button itself only while signing in is possible.
        /// </summary>
        private void OnUpdateDailyRedDot(object value)
        {
            this.SignInRedDot.gameObject.SetActive(SignInModel.Instance.GetCanFetchDailyInfo() != null);
            this.GameButton_SignIn.gameObject.SetActive(SignInModel.Instance.CanSign());
        }


        /// <summary>
        /// Same pattern as the daily sign-in: red dot from fetchable gift state, button visibility
        /// from CanSign; the argument is ignored.
        /// </summary>
        private void OnUpdateSevenDayGiftRedDot(object value)
        {
            this.SevenDayGiftRedDot.gameObject.SetActive(SevenDayGiftModel.Instance.GetCanFetchDailyInfo());
            this.GameButton_SevenDayGift.gameObject.SetActive(SevenDayGiftModel.Instance.CanSign());
        }

        /// <summary>
        /// Example: endTime 500000 ms gives 500 s; with a current timestamp of 600, timespan is
        /// -100, and with stayTime 300 the sum is 200, so the button stays visible if the
        /// championship switch is on. OnUpdate repeats this test every second.
        /// </summary>
        void OnUpdateOdinGiftRedDot(object value)
        {
            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null && HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ChampionState!=ChampionState.Lock && IsExistGiftAsset)
            {
                int timespan = (int)(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime/1000)-PlayerInfoModel.Instance.CurrentTimestamp;
                this.GameButton_OdinGift.gameObject.SetActive(timespan+ stayTime > 0&&ApplicationModel.Instance.ChampionShipSwitch);
            }
            else
            {
               this.GameButton_OdinGift.gameObject.SetActive(false);

            }
        }

        /// <summary>
        /// The button is hidden when the switch is off, the info has not arrived, or the sub-task
        /// list is null or empty; otherwise it is shown with its red dot taken from the task
        /// status.
        /// </summary>
        void OnUpdateNewBattlePassStatus()
        {
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch == false
                || HotSingleton<NewBattlePassModel>.Instance.mSCNewBattlepassInfos == null
                || HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList == null
                || HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList.Count <= 0)
            {
                this.GameButton_NewBattlePass.gameObject.SetActive(false);

            }
            else
            {
                this.GameButton_NewBattlePass.gameObject.SetActive(true);
                this.NewBattlePassRedDot.gameObject.SetActive(HotSingleton<NewBattlePassModel>.Instance.GetTaskRedDotStatus());
            }
        }
        
        /// <summary>
        /// Opens a window by numeric id.
        /// </summary>
        private void OnHandleClickSignIn()
        {
            WindowManager.ShowWindow(4117);
        }


        private void OnHandleClickSevenDayGift()
        {
            WindowManager.ShowWindow(5901);
        }

        /// <summary>
        /// Reads ChampionShipData without a null check, so the button is expected to be clickable
        /// only while OnUpdate found that data present.
        /// </summary>
        private void OnHandleClick_OdinGift()
        {
            switch (HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ChampionState)
            {
                // A locked championship has nothing to open, so clicking just hides the button.
                case ChampionState.Lock:
                    //解锁时间
                    this.GameButton_OdinGift.gameObject.SetActive(false);
                    break;
                case ChampionState.Activity:
                    //活动时间
                    if (!HotSingleton<ChampionshipModel>.Instance.isInitChampion)        //是否初始化
                    {
                        // NeedInit is set so the model knows the info request comes from this
                        // click; the window is not opened on this click.
                        HotSingleton<ChampionshipModel>.Instance.NeedInit = true;
                        HotSingleton<ChampionshipModel>.Instance.SendChampionInfo();
                        return;
                    }
                    WindowManager.ShowWindow(7301);
                    break;
                // Requests fresh info and opens the rank window at once, without waiting for the
                // reply.
                case ChampionState.Rank:
                    //结算时间
                    HotSingleton<ChampionshipModel>.Instance.SendChampionInfo();
                    WindowManager.ShowWindow(WindowID.Window_ChampionRank);
                    break;
            }
        }


        /// <summary>
        /// With the switch off, re-running the status check hides the button, so a stale click does
        /// nothing more.
        /// </summary>
        private void OnHandleClickNewBattlePass()
        {
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch )
            {
                WindowManager.ShowWindow(HotWindowType.Window_NewBattlePass);
            }
            else
            {
                OnUpdateNewBattlePassStatus();
            }
        }

        private void OnHandleClickPuzzle()
        {
            WindowManager.ShowWindow(6801);
        }


        /// <summary>
        /// The lightning effect is cleared first, then turned back on only when at least one free
        /// summon exists; the red-dot count is set to the free-summon number.
        /// </summary>
        private void OnUpdateSummonData()
        {
            bool isSummonFree = false;
            this.SummonEffect.SetActive(false);
            int freeSummonNum = global::SummonModel.Instance.GetFreeSummonNum();
            RedDotManager.Instance.SetPoint((int) ActionPoint.ActionPoint_501, freeSummonNum);
            if (freeSummonNum > 0)
            {
                isSummonFree = true;
                this.SummonEffect.SetActive(true);
                this.Text_SummonCountDown.text = LanguageManager.Instance.GetLanguageText("building_button_free_txt_001");
                this.Image_SummonTimeBgRed.gameObject.SetActive(true);
            }
            else
            {
                this.Image_SummonTimeBgRed.gameObject.SetActive(false);
            }

            UpdateSummonLightingEffect(isSummonFree);
            // Unsubscribes itself and the daily red-dot handler, so later summon updates reach
            // this class only through Show and OnUpdate.
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_SUMMON_DATA, OnUpdateSummonData);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_DAILY_REDDOT, OnUpdateDailyRedDot);
            var summonList = global::SummonModel.Instance.SummonInfo.summons;
            // Scans for summon groups whose config has mutex 18 and whose version fails the
            // compatibility check; the first match queues one version tip and stops the scan. With
            // no match, the timed first-summon message is tried instead.
            if (summonList.Count > 0)
            {
                bool isHavingCrossServerSummon = false;
                for (int i = 0; i < summonList.Count; i++)
                {
                    var singleSummonInfo = summonList[i];
                    var configData = ConfSummonGroups.Get(singleSummonInfo.summonSn);
                    if (configData != null && configData.mutex == 18)
                    {
                        if (!Singleton<VersionCompatibilityModel>.Instance.VersionCompare(singleSummonInfo.version))
                        {
                            //存在跨服召唤
                            isHavingCrossServerSummon = true;
                            Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.VersionTips_ONE_SAY, false);
                            break;
                        }
                    }
                }

                if (isHavingCrossServerSummon == false)
                {
                    AddSummonFirstMessage();
                }
            }

            // Unity's bool conversion also treats a destroyed object as false, so the new mark is
            // only toggled while it still exists.
            if (this.Rect_Summon_NewMark)
            {
                this.Rect_Summon_NewMark.SetActive(global::SummonModel.Instance.GetNewSummonCount() > 0);
            }
        }

        /// <summary>
        /// Runs at most once per SUMMON_PUSH_TIME seconds per player, using a PlayerPrefs timestamp
        /// keyed by the player id.
        /// </summary>
        private void AddSummonFirstMessage()
        {
            string key = $"SummonTipTimestamp_{PlayerModel.Instance.ID}";
            // GetInt returns 0 for a missing key, so the first run sees a large interval. Example:
            // stored 1000, now 5000, push time 3600: 4000 > 3600, so the block runs.
            int interval = Mathf.Abs(PlayerPrefs.GetInt(key) - PlayerInfoModel.Instance.CurrentTimestamp);
            int.TryParse(ConfConstants.Get("SUMMON_PUSH_TIME").value, out var timestamp);
            if (interval > timestamp)
            {
                var summonList = global::SummonModel.Instance.SummonInfo.summons;
                // The timestamp is stored before the list checks, so the interval restarts even
                // when the list has fewer than two entries and no tip is queued.
                PlayerPrefs.SetInt(key, PlayerInfoModel.Instance.CurrentTimestamp);
                if (summonList.Count > 1)
                {
                    // The second entry is only kept when its config has mutex 3 and priority 400;
                    // otherwise the first entry is checked. Nothing happens when the second
                    // entry's config is missing.
                    var singleSummonInfo = summonList[1];
                    var configData = ConfSummonGroups.Get(singleSummonInfo.summonSn);
                    if (configData != null)
                    {
                        if (configData.mutex != 3 || configData.priority != 400) //不是中级
                        {
                            singleSummonInfo = summonList[0]; //采用高级
                        }
                        // versionSpecified is the protobuf-net flag for an optional field, so
                        // entries without a version never queue the tip.
                        if (singleSummonInfo.versionSpecified 
                            && !Singleton<VersionCompatibilityModel>.Instance.VersionCompare(singleSummonInfo.version))
                        {
                            //存在跨服召唤
                            Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.VersionTips_ONE_SAY, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The finish callback is stored before the harvest subscription so that an end
        /// notification always has it; Hide removes the subscriptions added here.
        /// </summary>
        public void Show(Action harvestResAnimFinishCallback)
        {
            this.mainUI_Season.Show();
            IsExistGiftAsset = CommonUtil.IsExistGiftAsset();
            this.S3FunClose();
            this.harvestResAnimFinishCallback = harvestResAnimFinishCallback;
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_HarvestResAnimCallback, HarvestResAnimCallback);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_S3_STAGE_CLOSE, S3FunClose);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_S4_STAGE_CLOSE, S4FunClose);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_S5_STAGE_CLOSE, S5FunClose);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_PUZZLE_DATA_UPDATE, UpdatePuzzleButton);
            
            // Cached counts come from PlayerModel here; between Show calls, only harvest
            // increments change them.
            foodCount = PlayerModel.Instance.Food;
            ironCount = PlayerModel.Instance.Mineral;
            peopleCount = PlayerModel.Instance.PeopleNum;
            gemCount = PlayerModel.Instance.Gem;
            
            Image_Gem.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, "icon_resource_gem");
            Text_GemNum.text = gemCount.ToString();

            Image_FoodIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, "icon_resource_food");
            Text_FoodNums.text = PlayerModel.Instance.GetTokText("Food");
            Image_MineralIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, "icon_resource_iron");
            Text_MineralNums.text = PlayerModel.Instance.GetTokText("Mineral");
            Image_RecruitIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture, "icon_resource_human");
            Text_RecruitNums.text = PlayerModel.Instance.PeopleNum.ToString();
            // Each slider is current over maximum as a float. Example: 250 recruits with a maximum
            // of 1000 gives 0.25.
            Slider_SliderRecruit.value = PlayerModel.Instance.PeopleNum / (float) PlayerModel.Instance.Max_PeopleNum;
            Slider_SliderFood.value = foodCount / (float) PlayerModel.Instance.Max_Food;
            Slider_SliderMineral.value = ironCount / (float) PlayerModel.Instance.Max_Mineral;
            // Publishes the gem icon's world position in a global for other code.
            GlobalConstants.MainGemPos = Image_Gem.transform.position;

            // Re-adds the point that Hide removed, so the summon red dot comes back after a Hide
            // and Show cycle.
            RedDotManager.Instance.AddPoint((int) ActionPoint.ActionPoint_501, SummonRedDot);

            bool isSummonFree = false;
            this.SummonEffect.SetActive(false);

            // On later Show calls, the free-summon display is rebuilt from the model, mirroring
            // OnUpdateSummonData, which has unsubscribed by then.
            if (IsFirst == false)
            {
                this.Image_SummonTimeBgRed.transform.parent.gameObject.SetActive(true);
                int freeSummonNum = global::SummonModel.Instance.GetFreeSummonNum();
                RedDotManager.Instance.SetPoint((int) ActionPoint.ActionPoint_501, freeSummonNum);
                if (freeSummonNum > 0)
                {
                    isSummonFree = true;
                    this.SummonEffect.SetActive(true);
                    this.Text_SummonCountDown.text = LanguageManager.Instance.GetLanguageText("building_button_free_txt_001");
                    this.Image_SummonTimeBgRed.gameObject.SetActive(true);
                }
                else
                {
                    isSummonFree = false;
                    this.SummonEffect.SetActive(false);
                    this.Image_SummonTimeBgRed.gameObject.SetActive(false);
                }
            }

            IsFirst = false;

            UpdateSummonLightingEffect(isSummonFree);

            // Registers guide targets by id; Hide removes the same six ids.
            Singleton<GuideManager>.Instance.Add(100007, GameButton_Gem.gameObject.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(100035, GameButton_Recruit.gameObject.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(120002, uTweenPositionSummon.gameObject.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(160002, uTweenPositionSummon.gameObject.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1051002, uTweenPositionSummon.gameObject.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1210001, GameButton_Puzzle.GetComponent<RectTransform>());
            // During a forced guide, the summon button appears only once the guide id passes
            // 100035; the gift bag is hidden for the whole forced guide.
            if (Singleton<GuideManager>.Instance.IsForceGuide)
                this.uTweenPositionSummon.gameObject.SetActive(Singleton<GuideManager>.Instance.Id > 100035);
            else
                this.uTweenPositionSummon.gameObject.SetActive(true);
            this.uTweenPositionGiftBag.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);

            // Resource buttons are hidden while the mine list flag still holds.
            CheckResActive();

            // Sign-in, seven-day gift, championship gift and battle pass visibility is rebuilt on
            // every Show, because some notifications may have fired while hidden.
            this.GameButton_SignIn.gameObject.SetActive(SignInModel.Instance.CanSign());
            OnUpdateDailyRedDot(null);
            this.GameButton_SevenDayGift.gameObject.SetActive(SevenDayGiftModel.Instance.CanSign());
            OnUpdateSevenDayGiftRedDot(null);
            OnUpdateOdinGiftRedDot(null);

            OnUpdateNewBattlePassStatus();
            Rect_EffectParent.SetActive(HotPowerExemptionModel.Instance.EffectCanShow());

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_RIGHT, OnGiftButtonMoveRight);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_SUMMON_NEW_MARK, OnUpdateNewMark);
            // Hide leaves this subscription in place, so Show removes it before adding it again.
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_PUZZLE_FULL_UPDATE, UpdateEffect);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_PUZZLE_FULL_UPDATE, UpdateEffect);
            OnUpdateNewMark();
        }
        
        private void UpdateEffect()
        {
            Rect_EffectParent.SetActive(HotPowerExemptionModel.Instance.EffectCanShow());
        }

        /// <summary>
        /// Acts only while the power exemption switch is on; when it is off the button is left as
        /// it is. The frame is shown only when the boon info lists puzzles.
        /// </summary>
        private void UpdatePuzzleButton()
        {
            if (Singleton<ApplicationModel>.Instance.PowerExemptionSwitch)
            {
                GameButton_Puzzle.gameObject.SetActive(true);
                Rect_PuzzleFrame.SetActive(HotPowerExemptionModel.Instance.mSCValhallaBoonInfo != null
                                           && HotPowerExemptionModel.Instance.mSCValhallaBoonInfo.info.puzzles.Count > 0);
            }
        }

        private void OnUpdateNewMark()
        {
            if (this.Rect_Summon_NewMark)
            {
                this.Rect_Summon_NewMark.SetActive(global::SummonModel.Instance.GetNewSummonCount() > 0);
            }
        }

        /// <summary>
        /// A null value is ignored; any value other than a boxed bool makes the cast throw. Moving
        /// right sets x to -154, otherwise x is 0, and y is kept.
        /// </summary>
        private void OnGiftButtonMoveRight(object value)
        {
            if (value == null)
                return;
            var isMoveRight = (bool) value;
            // The as cast yields null when the transform is not a RectTransform, and the if then
            // skips the move.
            var rt = this.GiftBagButton.gameObject.transform as RectTransform;
            if (rt)
            {
                var oldV = rt.anchoredPosition;
                rt.anchoredPosition = new Vector2(isMoveRight ? -154 : 0, oldV.y);
            }
        }

        /// <summary>
        /// 更新召唤按钮光柱效果
        /// </summary>
        /// <param name="show"></param>
        private void UpdateSummonLightingEffect(bool show)
        {
            
        }

        /// <summary>
        /// Undoes the Show subscriptions, guide targets and red-dot point; the puzzle full update
        /// subscription from Show stays until the next Show replaces it.
        /// </summary>
        public void Hide()
        {
            this.gfxID_gate = -1;
            this.gfxID_lighting = -1;

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_HarvestResAnimCallback, HarvestResAnimCallback);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_S3_STAGE_CLOSE, S3FunClose);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_S4_STAGE_CLOSE, S4FunClose);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_S5_STAGE_CLOSE, S5FunClose);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_PUZZLE_DATA_UPDATE, UpdatePuzzleButton);
            
            Singleton<GuideManager>.Instance.Remove(100007);
            Singleton<GuideManager>.Instance.Remove(100035);
            Singleton<GuideManager>.Instance.Remove(120002);
            Singleton<GuideManager>.Instance.Remove(160002);
            Singleton<GuideManager>.Instance.Remove(1051002);
            Singleton<GuideManager>.Instance.Remove(1210001);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_RIGHT, OnGiftButtonMoveRight);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_SUMMON_NEW_MARK, OnUpdateNewMark);

            RedDotManager.Instance.RemovePoint((int) ActionPoint.ActionPoint_501, SummonRedDot);
        }

        /// <summary>
        /// Timer work runs once per second of unscaled time, so it keeps ticking when
        /// Time.timeScale is 0.
        /// </summary>
        public void OnUpdate()
        {
            if (Time.unscaledTime - oldTime >= 1)
            {
                oldTime = Time.unscaledTime;
                //倒计时 
                
                if (global::SummonModel.Instance.FreeDSummonInfo != null)
                {
                    // A server countdown is shown only while the next free time is positive and no
                    // free summon exists; nextFreeSummonTime is divided by 1000 to turn
                    // milliseconds into seconds.
                    if (global::SummonModel.Instance.FreeDSummonInfo.nextFreeSummonTime > 0&&!global::SummonModel.Instance.IsHaveFreeSummon())
                    {
                        this.Image_SummonTimeBgRed.gameObject.SetActive(false);
                        this.Text_SummonCountDown.text = TimeHelper.ToTimeText4((int) (global::SummonModel.Instance.FreeDSummonInfo.nextFreeSummonTime / 1000));
                    }
                    else if (!this.Image_SummonTimeBgRed.gameObject.activeSelf)
                    {
                        this.Text_SummonCountDown.text = LanguageManager.Instance.GetLanguageText("building_button_free_txt_001");
                        this.Image_SummonTimeBgRed.gameObject.SetActive(true);
                    }
                }
                else if (freeTime > 0)
                {
                    this.Image_SummonTimeBgRed.gameObject.SetActive(false);
                    this.Text_SummonCountDown.text = TimeHelper.ToTimeText4(freeTime);
                }
                else if (!this.Image_SummonTimeBgRed.gameObject.activeSelf)
                {
                    this.Text_SummonCountDown.text = LanguageManager.Instance.GetLanguageText("building_button_free_txt_001");
                    this.Image_SummonTimeBgRed.gameObject.SetActive(true);
                }
                
                // Once the gift has been bought, the timer is hidden. Otherwise a timer at or
                // below zero hides both the timer and the gift button.
                if (this.SevenDayGiftTimer != null&&!SevenDayGiftModel.Instance.HaveBuyed)
                {
                    int time =SevenDayGiftModel.Instance.GetLastTime();
                    if (time > 0)
                    {
                        this.SevenDayGiftTimer.gameObject.SetActive(true);
                        this.SevenDayGiftTimer.SetText(TimeHelper.ToTimeText4(time));
                    }
                    else
                    {
                        this.SevenDayGiftTimer.gameObject.SetActive(false);
                        this.GameButton_SevenDayGift.gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.SevenDayGiftTimer.gameObject.SetActive(false);
                }


                // Recomputes the championship state from the current score each second, before the
                // visibility test below reads it.
                if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null &&
                    HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ConfChampionShip != null)
                {
                    HotSingleton<ChampionshipModel>.Instance.ChampionShipData.SetChampionState(
                        HotSingleton<ChampionshipModel>.Instance.score);
                }

                if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null &&HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ChampionState!=ChampionState.Lock && IsExistGiftAsset)
                {
                    int timespan = (int) (HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime / 1000) -
                                   PlayerInfoModel.Instance.CurrentTimestamp;
                    this.GameButton_OdinGift.gameObject.SetActive(timespan+ stayTime > 0&&ApplicationModel.Instance.ChampionShipSwitch);
                    
                    // The time text shows only while the end time is still ahead; during the
                    // stayTime window the button stays but the text is hidden.
                    this.Text_OdinGiftTime.gameObject.SetActive(timespan > 0);
                    if (timespan > 0)
                    {
                        this.Text_OdinGiftTime.gameObject.SetActive(true);
                        this.Text_OdinGiftTime.SetText(TimeHelper.ToTimeText4(timespan));
                    }



                    if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null)
                    {
                        // The entry sprite is loaded only once, when none is set, while the name
                        // is rewritten every second.
                        if (Image_OdinGift.sprite==null)
                        {
                            Image_OdinGift.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.EnterImage();
                        }

                        Text_OdinGiftName.text = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.EnterName;
                    }



                }
                else
                {
                    this.GameButton_OdinGift.gameObject.SetActive(false);

                }
            }

            // These two run every frame, outside the one-second throttle; each has its own
            // frame-count throttle.
            UpdateTime();
            SendChampionInfo();
        }


        /// <summary>
        /// Sends a championship info request only in the Rank state, on frames divisible by 4800,
        /// and only while the end time has not passed.
        /// </summary>
        private void SendChampionInfo()
        {
            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData == null)
            {
                return;
            }

            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ChampionState == ChampionState.Rank)
            {
                if (Time.frameCount % 4800 != 0)
                {
                    return;
                }

                if ((int)(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime/1000)-PlayerInfoModel.Instance.CurrentTimestamp>=0)
                {
                    HotSingleton<ChampionshipModel>.Instance.SendChampionInfo();
                }
            }

            UpdateRank();

        }

        private void UpdateRank()
        {
            ChampionState championState = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ChampionState;
        }


        /// <summary>
        /// Runs on every 15th frame. restTime is the puzzle activity end time minus now, in
        /// seconds.
        /// </summary>
        public void UpdateTime()
        {
            if (Time.frameCount % 15 != 0)
            {
                return;
            }

            //获取当前时间
            int restTime = HotPowerExemptionModel.Instance.EndTime - PlayerInfoModel.Instance.CurrentTimestamp;
            if (restTime >= 0)
            {
                // refreshStateRemain starts false, so the first tick with the switch on also sends
                // the completion notification.
                if (ApplicationModel.Instance.PowerExemptionSwitch != refreshStateRemain)
                {
                    refreshStateRemain = ApplicationModel.Instance.PowerExemptionSwitch;
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_ACTIVITY_COMPLETE);
                }

                this.GameButton_Puzzle.gameObject.SetActive(HotPowerExemptionModel.Instance.PuzzleButtonState());
                Text_Time.text = TimeHelper.ToTimeText4(restTime);
            }
            else
            {
                // Once the time has run out, the activeSelf guard makes the notification, hiding
                // and clearing happen only once.
                if (GameButton_Puzzle.gameObject.activeSelf)
                {
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_ACTIVITY_COMPLETE);
                    GameButton_Puzzle.gameObject.SetActive(false);
                    Text_Time.text = string.Empty;
                }
            }

        }

        /// <summary>
        /// Forwards the S3 close flag to the season controller; this runs from Show and from the S3
        /// stage notification.
        /// </summary>
        public void S3FunClose()
        {
            if (null != mainUI_Season)
            {
                if (ApplicationModel.Instance.S3_STAGE_CLOSE)
                {
                    mainUI_Season.SetS3Close(true);
                }
                else
                {
                    mainUI_Season.SetS3Close(false);
                }
            }
        }

        /// <summary>
        /// Passes the S4_STAGE_Open value to SetS4Close as given; this runs from the constructor
        /// and from the S4 notification.
        /// </summary>
        public void S4FunClose()
        {
            if (null != mainUI_Season)
            {
                if (ApplicationModel.Instance.S4_STAGE_Open)
                {
                    mainUI_Season.SetS4Close(true);
                }
                else
                {
                    mainUI_Season.SetS4Close(false);
                }
            }
        }

        /// <summary>
        /// Passes S5_MAP_SPECIAL_CONTROL to SetS5Close; this runs from the constructor and from the
        /// S5 notification.
        /// </summary>
        public void S5FunClose()
        {
            if (null != mainUI_Season)
            {
                if (ApplicationModel.Instance.S5_MAP_SPECIAL_CONTROL)
                {
                    mainUI_Season.SetS5Close(true);
                }
                else
                {
                    mainUI_Season.SetS5Close(false);
                }
            }
        }

        /// <summary>
        /// Expects an object array of eHarvestType, int amount and bool isEnd; any other shape
        /// throws on the casts. Example: food 1200 plus 300 gives 1500, and with a maximum of 3000
        /// the slider shows 0.5.
        /// </summary>
        private void HarvestResAnimCallback(object value)
        {
            object[] values = value as object[];
            eHarvestType type = (eHarvestType) values[0];
            int harvestAmount = (int) values[1];
            bool isEnd = (bool) values[2];
            // The end signal only runs the stored callback; earlier increments have already
            // updated the labels, and the amount is not added.
            if (isEnd)
            {
                EventHelper.Instance.Do(harvestResAnimFinishCallback);
            }
            else
            {
                if (type == eHarvestType.FOOD)
                {
                    foodCount += harvestAmount;
                    Text_FoodNums.text = NumHelper.ToNumberString((int) foodCount);
                    Slider_SliderFood.value = foodCount / (float) PlayerModel.Instance.Max_Food;
                }
                else if (type == eHarvestType.MINERAL)
                {
                    ironCount += harvestAmount;
                    Slider_SliderMineral.value = ironCount / (float) PlayerModel.Instance.Max_Mineral;
                    Text_MineralNums.text = NumHelper.ToNumberString((int) ironCount);
                }
                else if (type == eHarvestType.LABOUR)
                {
                    peopleCount += harvestAmount;
                    Text_RecruitNums.text = peopleCount.ToString();
                    Slider_SliderRecruit.value = peopleCount / (float) PlayerModel.Instance.Max_PeopleNum;
                }
                else if (type == eHarvestType.GEM)
                {
                    gemCount += harvestAmount;
                    this.Text_GemNum.text = gemCount.ToString();
                }
            }
        }

        /// <summary>
        /// Showing plays the tween backward toward its from position, and hiding plays it forward.
        /// </summary>
        public void PlayTween(bool show)
        {
            if (show)
            {
                uTweenPositionUpperRight.PlayBackward();
            }
            else
            {
                uTweenPositionUpperRight.PlayForward();
            }
        }

        public void ResetPosition(bool isFrom)
        {
            uTweenPositionUpperRight.ResetPosition(isFrom);
        }
        
        /// <summary>
        /// The season group is reset to its from position whenever the quest map is the current
        /// screen, whatever isFrom is.
        /// </summary>
        public void ResetBtnPosition(bool isFrom)
        {
            uTweenPositionSummon.ResetPosition(isFrom);
            uTweenPositionSignIn.ResetPosition(isFrom);
            uTweenPositionGiftBag.ResetPosition(isFrom);
            uTweenPositionSeason.ResetPosition(isFrom || ScreenID.QuestMap == ScreenManager.CurrentScreen);
        }
        
        /// <summary>
        /// Slides the summon, sign-in and gift bag groups forward; the season group is left to
        /// EnterMapBtnTween.
        /// </summary>
        public void GoMap()
        {
            this.uTweenPositionSummon.PlayForward();
            this.uTweenPositionSignIn.PlayForward();
            this.uTweenPositionGiftBag.PlayForward();
        }

        /// <summary>
        /// Plays the season tween back only when it sits within 1 unit of its to position, so a
        /// tween that is already back or mid-way is not restarted.
        /// </summary>
        public void GoTown()
        {
            if (Vector3.Distance(uTweenPositionSeason.m_transform.localPosition, uTweenPositionSeason.to) < 1)
            {
                uTweenPositionSeason.PlayBackward();
            }
        }

        /// <summary>
        /// Plays forward only when the season group is within 1 unit of its from position.
        /// </summary>
        public void EnterMapBtnTween()
        {
            if (Vector3.Distance(uTweenPositionSeason.m_transform.localPosition, uTweenPositionSeason.from) < 1)
            {
                uTweenPositionSeason.PlayForward();
            }
        }

        /// <summary>
        /// Each button group is brought back only if it is fully out; then the season group snaps
        /// to its from position.
        /// </summary>
        public void EnterHomeBtnTween()
        {
            if (Vector3.Distance(uTweenPositionSummon.m_transform.localPosition, uTweenPositionSummon.to) < 1)
            {
                this.uTweenPositionSummon.PlayBackward();
            }

            if (Vector3.Distance(uTweenPositionSignIn.m_transform.localPosition, uTweenPositionSignIn.to) < 1)
            {
                this.uTweenPositionSignIn.PlayBackward();
            }

            if (Vector3.Distance(uTweenPositionGiftBag.m_transform.localPosition, uTweenPositionGiftBag.to) < 1)
            {
                this.uTweenPositionGiftBag.PlayBackward();
            }

            uTweenPositionSeason.ResetPosition(true);
        }

        public void EnterQuestsBtnTween(bool isFrom)
        {
            if (isFrom)
            {
                this.uTweenPositionSummon.PlayForward();
                this.uTweenPositionSignIn.PlayForward();
                this.uTweenPositionGiftBag.PlayForward();
            }
            else
            {
                this.uTweenPositionSummon.PlayBackward();
                this.uTweenPositionSignIn.PlayBackward();
                this.uTweenPositionGiftBag.PlayBackward();
            }
        }

        /// <summary>
        /// Stores the flag and reapplies resource visibility at once; CheckResActive may clear the
        /// flag again.
        /// </summary>
        public void EnterMineListShow(bool isEnter)
        {
            isEnterMineList = isEnter;

            this.CheckResActive();
        }

        /// <summary>
        /// The flag survives only while the quest map screen is open in the QuestMineBattle state;
        /// while it holds, all four resource buttons are hidden.
        /// </summary>
        private void CheckResActive()
        {
            if (isEnterMineList)
            {
                isEnterMineList = ScreenManager.IsOpen(ScreenID.QuestMap) &&
                                  HotSingleton<QuestMapModel>.Instance.CurQuestMapState == QuestMapState.QuestMineBattle;
            }

            GameButton_Gem.gameObject.SetActive(!isEnterMineList);
            GameButton_Food.gameObject.SetActive(!isEnterMineList);
            GameButton_Mineral.gameObject.SetActive(!isEnterMineList);
            GameButton_Recruit.gameObject.SetActive(!isEnterMineList);
        }


        /// <summary>
        /// Tip anchors are offset from the button in world units: 0.7 down for all four tips, with
        /// gem shifted 0.7 left and recruit 0.8 left.
        /// </summary>
        private void onHandleGemTips()
        {
            TipManager.Instance
                .ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                    new Vector2(GameButton_Gem.transform.position.x - 0.7f,
                        GameButton_Gem.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// The content text takes the food capacity, formatted after a cast to int, as its
        /// argument.
        /// </summary>
        private void onHandleFoodTips()
        {
            TipManager.Instance
                .ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance
                        .GetLanguageText("ui_tips_content_Food", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Food)),
                    new Vector2(GameButton_Food.transform.position.x,
                        GameButton_Food.transform.position.y - 0.7f), 0.5f);
        }

        private void onHandleMineralTips()
        {
            TipManager.Instance
                .ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Iron"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_Iron", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Mineral)),
                    new Vector2(GameButton_Mineral.transform.position.x,
                        GameButton_Mineral.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// Opens the summon window marked as entered from the home screen, and advances the guide
        /// when one is running so a guided step on this button completes.
        /// </summary>
        private void onHandleSummon()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param {IsHomeScreenEnter = true});
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        /// <summary>
        /// Unlike food and mineral, the recruit capacity is passed unformatted.
        /// </summary>
        private void onHandleRecruitTips()
        {
            TipManager.Instance
                .ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Recruits"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_Recruits", PlayerModel.Instance.Max_PeopleNum),
                    new Vector2(GameButton_Recruit.transform.position.x - 0.8f,
                        GameButton_Recruit.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// Opens the shop on its gem tab and records a pay-entry data collection event with code
        /// 50000 and empty extra fields.
        /// </summary>
        private void onHandleClickShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem
            });
            DataCollectionManager.Instance.EnterPayDataCollection(50000, "", "");
        }
    }
}
