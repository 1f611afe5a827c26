/*
 * Runs the battle result window: on a win it shows resource tokens, items, heroes and troops
 * appearing one at a time, and on a loss it shows a gem-priced revive and give-up options. OnData
 * stores the Param and sets which panels and buttons show from the win flag, battle type and
 * defeat reason. OnOpen then calls initUI, which starts coroutines that add reward entries on
 * timers and append scroll tweens to one shared sequence. Tapping the effect background stops
 * those coroutines and rebuilds every entry at once. OnOpen also subscribes to frame updates, ad
 * notifications and guide steps, and OnClose removes each of them. The navigation handlers hide
 * the window and jump to a map, quest or tower screen depending on the battle type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Utils;
using DG.Tweening;
using Spine.Unity;
using Spine;
using Hot_Project.BattleLogic;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// OnOpen reads the param field that OnData stores, so OnData must run first for each show;
    /// OnInit binds the UI once and caches the config values the later steps use.
    /// </summary>
    public class Window_BattleResultScript : UIWindow
    {
        /// <summary>
        /// Passed in as the window's Data. Win or loss, battle type and IsShowEffect choose which
        /// panels and code paths run.
        /// </summary>
        public struct Param
        {
            public int Id;
            public int MissonID;
            public bool IsWin;
            /// <summary>
            /// Key into the two defeat-text dictionaries below. Only None, AllHeroDead and
            /// RoundOverrun have entries; any other reason logs an error and leaves both defeat
            /// texts as they were.
            /// </summary>
            public BattleDefeatReason reason;
            /// <summary>
            /// Compared with roundTimeLimit in OnData: with roundTime 30 and a limit of 30 the
            /// revive button is disabled, while a limit of 0 or less always enables it.
            /// </summary>
            public int roundTime;
            public int roundTimeLimit;
            /// <summary>
            /// When null, initToken builds the rewards from BattleServerModel with a random
            /// food/iron split, and initItems adds no items, heroes or troops.
            /// </summary>
            public DDropInfo DDropInfo;
            /// <summary>
            /// OnData and initUI both return at once when this is false. doReplay clears it before
            /// handing the param on.
            /// </summary>
            public bool IsShowEffect;
            public int BattleType;
            /// <summary>
            /// Copied into pveAdReward by initUI, for PVE only; it is the first flag isShowAd
            /// relies on.
            /// </summary>
            public bool watchVideoReward;
            /// <summary>
            /// A sweep run hides the hero break-through task panel even for PVE.
            /// </summary>
            public bool IsSweepStageLevel;
        }

        /// <summary>
        /// Language keys for the upper defeat text. None and AllHeroDead share the same key.
        /// </summary>
        public static Dictionary<BattleDefeatReason, string> dic_reason4contentTop = new Dictionary<BattleDefeatReason, string>()
        {
            {BattleDefeatReason.None, "battle_report_lose_tips_001"},
            {BattleDefeatReason.AllHeroDead, "battle_report_lose_tips_001"},
            {BattleDefeatReason.RoundOverrun, "battle_steplimit_tips3"},
        };

        /// <summary>
        /// Language keys for the lower defeat text. The RoundOverrun key is formatted with
        /// roundTimeLimit in OnData, and the others take no argument.
        /// </summary>
        public static Dictionary<BattleDefeatReason, string> dic_reason4contentBottom = new Dictionary<BattleDefeatReason, string>()
        {
            {BattleDefeatReason.None, "battle_report_lose_tips_003"},
            {BattleDefeatReason.AllHeroDead, "battle_report_lose_tips_003"},
            {BattleDefeatReason.RoundOverrun, "battle_steplimit_tips4"},
        };
        

        #region record ui members.
        private GameButton GameButton_EffectBg;
        private Transform Rect_Sipne;
        private TextMeshProUGUI Text_ChapterNum;
        private TextMeshProUGUI Text_MissionName;

        private GameObject Rect_VicTory;
        private GameButton GameButton_Replay;
        private GameButton GameButton_Next;
        private GameButton GameButton_QuestNext;
        private GameObject Rect_LayoutToken;
        private ScrollRect Scroll_Items;
        private ScrollRect Scroll_Heros;
        private TextMeshProUGUI Text_NoHeroOrTroop;

        private GameObject Rect_Defeat;
        private GameButton GameButton_Fight;
        private Image Image_Gem;
        private TextMeshProUGUI Text_NeedGemNum;
        private GameButton GameButton_GiveUp;
        private GameButton GameButton_GiveUp2;  
        private GameObject Rect_layTra;
        private Image Image_Gem1;
        private TextMeshProUGUI Text_Gem;
        private TextMeshProUGUI defeatTopContent;
        private TextMeshProUGUI defeatBottomContent;

        /// <summary>
        /// Cached content RectTransforms of the two scroll views. The reward code rebuilds their
        /// layout and reads their width to decide how far to scroll.
        /// </summary>
        private RectTransform Scroll_ItemsContentRec;
        private RectTransform Scroll_HerosContentRec;

        // 数据
        private Param param;
        private ConfLevelInfo confLevelInfo;
        private ConfActiveInfo confActiveInfo;
        private ReqBaseData DiamondReqBaseData;
        private TokenForBattleResult tokenForBattleResult;
        private ItemForBattleResultScript itemForBattleResultScript;
        private HeroOrTroopForBattleResult heroOrTroopForBattleResult;
        private ItemForDefeatBattleResultScript itemForDefeatBattleResultScript;

        /// <summary>
        /// Refilled by initToken on each build. The token coroutine, the defeat grey rewards and
        /// closeEffect all read it.
        /// </summary>
        private List<ReqBaseData> tokReqs = new List<ReqBaseData>();
        /// <summary>
        /// Filled by initItems and read again by closeEffect. initItems clears these lists and the
        /// diamond entry first, so repeated opens do not add up.
        /// </summary>
        private List<ReqBaseData> itemReqs = new List<ReqBaseData>();
        private List<TroopData> troopDatas = new List<TroopData>();
        private List<HeroData> heroDatas = new List<HeroData>();

        private GameButton GameButton_AD;
        private GameObject GameObject_AD;

        private TextMeshProUGUI Text_AD;
        private GameObject GameObject_Token;
        private AdManager mAdManager;

        private TextMeshProUGUI Text_AdDouble;
        /// <summary>
        /// Inclusive mission id range in which isShowAd may offer the ad bonus. OnInit replaces
        /// these defaults with config values when the constants exist.
        /// </summary>
        private int minStageLv = 10201;
        private int maxStageLv = 99999;
        /// <summary>
        /// Shown as "x" plus this value on the ad button, for example "x2" for a value of 2.
        /// </summary>
        private float adFactor = 1;

        /// <summary>
        /// Filled from BATTLE_RELIVE_COST the first time the defeat UI is built and kept for later
        /// opens. Each element is the gem cost for one revive count.
        /// </summary>
        private List<string> costList = new List<string>();

        /// <summary>
        /// Created once in OnInit with auto-kill off, so it is not destroyed when it completes. The
        /// item and hero coroutines append their scroll tweens to it.
        /// </summary>
        private Sequence mScoreSequence;
        /// <summary>
        /// Scroll x positions of the item and hero content. Each tween runs from the old value to
        /// the new one, and then old takes the new value. OnData resets all four to 0.
        /// </summary>
        private float olditempos = 0;
        private float newitempos = 0;
        private float oldheropos = 0;
        private float newheropos = 0;

        private string info = "";
        private string title = "";
        private float normalAni;
        private float normalAni3;
        private float normalAni4;
        private float normalAni5;

        /// <summary>
        /// True while the first-pass ad bonus may still be claimed. It is set from the param in
        /// initUI and cleared when the reward is granted or the window closes.
        /// </summary>
        private bool pveAdReward = false;
        /// <summary>
        /// Real time of the last started ad request, with 0 meaning none. onClickAd ignores clicks
        /// for 10 seconds after it.
        /// </summary>
        private float clickWatchTime = 0;
        
        private GameObject Rect_HotTip;
        private TextMeshProUGUI Text_HotTip;
        private GameObject Rect_HeroBreakTask;
        #endregion

        private GameButton GameButton_FeedBack;
        private RectTransform GameButton_Next_trans;
        /// <summary>
        /// Copy of param.BattleType set in initUI. The give-up and next handlers branch on this
        /// copy.
        /// </summary>
        private int m_BattleType;

        protected override void OnInit()
        {
            // Needs a scene object named SDKManager. If none is found, GameObject.Find returns
            // null and this line throws.
            mAdManager = GameObject.Find("SDKManager").GetComponent<AdManager>();
            // The drop-timing constants are parsed with the project's fixed culture and style. The
            // ad-bonus stage range below uses the default int.Parse instead.
            normalAni = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_NORMAL").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            normalAni3 = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_3_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            normalAni4 = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_4_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            normalAni5 = float.Parse(ConfConstants.Get("DROP_ITEM_TIME_5_STAR").value, GlobalConstants.styleF, GlobalConstants.cultureF);

            // Each optional constant overrides its default only when present. int.Parse throws if
            // the configured text is not an integer.
            ConfConstants temp = ConfConstants.Get("LEVEL_FIRST_PASS_AD_BONUS_START");
            if (temp != null)
            {
                minStageLv = int.Parse(temp.value);
            }
            temp = ConfConstants.Get("LEVEL_FIRST_PASS_AD_BONUS_END");
            if (temp != null)
            {
                maxStageLv = int.Parse(temp.value);
            }
            temp = ConfConstants.Get("LEVEL_FIRST_PASS_AD_BONUS_PARAM");
            if (temp != null)
            {
                adFactor = float.Parse(temp.value, GlobalConstants.styleF, GlobalConstants.cultureF);
            }
            
            // One sequence for the whole window lifetime, shared by every later reward build.
            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);

            // The base initializes first, then the UI is bound, and only then is the effect
            // background wired to closeEffect, so tapping it skips the reward animation.
            base.OnInit();
            initUIBinding();
            GameButton_EffectBg.onEnableClick.AddListener(closeEffect);
            info = LanguageManager.Instance.GetLanguageText("house_full_desc_001");
            title = LanguageManager.Instance.GetLanguageText("house_full_title_001");
        }

        protected override void OnData()
        {
            base.OnData();
            // Data must hold a boxed Param. Any other type, or null, makes this unboxing cast
            // throw.
            param = (Param)Data;
            // Without effects, every panel and button keeps the state from the previous show.
            if (!param.IsShowEffect)
            {
                return;
            }
            // Resetting the tracked positions makes the first scroll tween of this build start
            // from x = 0.
            olditempos = 0;
            newitempos = 0;
            oldheropos = 0;
            newheropos = 0;
            Rect_VicTory.SetActive(param.IsWin);
            GameButton_Replay.gameObject.SetActive(param.IsWin);
            GameButton_Next.gameObject.SetActive(param.IsWin);
            GameButton_QuestNext.gameObject.SetActive(false);
            if (param.IsWin)
            {
                // On a win, battle types 4, 9, 12 and 15 hide Replay and Next and show QuestNext
                // instead. For example, type 4 gives Replay off, Next off and QuestNext on, and
                // type 1 gives the reverse.
                GameButton_Replay.gameObject.SetActive(param.BattleType != 4 && param.BattleType != 9 && param.BattleType != 12 && param.BattleType != 15);
                GameButton_Next.gameObject.SetActive(param.BattleType != 4 && param.BattleType != 9 && param.BattleType != 12 && param.BattleType != 15);
                GameButton_QuestNext.gameObject.SetActive(param.BattleType == 4 || param.BattleType == 9 || param.BattleType == 12 || param.BattleType == 15);
            }
            Rect_Defeat.SetActive(!param.IsWin);
            if (!param.IsWin)
            { 
                GameButton_GiveUp.gameObject.SetActive(true);
                // Here param.IsWin is false, so the revive button shows only when
                // BattleServerModel.IsWin() also returns false.
                GameButton_Fight.gameObject.SetActive(param.IsWin == HotSingleton<BattleServerModel>.Instance.IsWin());
                if (param.roundTimeLimit > 0)
                {
                    // The revive stays available only while rounds used are below the limit. For
                    // example, 29 of 30 allows it and 30 of 30 does not.
                    GameButton_Fight.SetButtonEnable(param.roundTime < param.roundTimeLimit);
                }
                else
                {
                    GameButton_Fight.SetButtonEnable(true);
                }
                GameButton_GiveUp2.gameObject.SetActive(false);
                // 无限塔加新按钮
                if (param.BattleType == 15)
                {
                    // For type 15, GiveUp2 is the only defeat action left. Both give-up buttons
                    // call onHandleGiveUp, so they behave the same.
                    GameButton_Fight.gameObject.SetActive(false);
                    GameButton_GiveUp.gameObject.SetActive(false);
                    GameButton_GiveUp2.gameObject.SetActive(true);
                }
                //  配置战斗失败的原因。
                string topTextKey;
                // A reason with no key logs an error and leaves the previous text on screen.
                if (dic_reason4contentTop.TryGetValue(param.reason, out topTextKey))
                {
                    defeatTopContent.text = LanguageManager.Instance.GetLanguageText(topTextKey);
                }
                else
                {
                    HotLog.Error("战斗失败原因:{0}没有给对应的显示内容", param.reason);
                }

                string bottomTextKey;
                if (dic_reason4contentBottom.TryGetValue(param.reason, out bottomTextKey))
                {
                    // Only RoundOverrun passes roundTimeLimit as a format argument. A limit of 30
                    // fills the text's placeholder with 30.
                    if (param.reason == BattleDefeatReason.RoundOverrun)
                    {
                        defeatBottomContent.text = LanguageManager.Instance.GetLanguageText(bottomTextKey, param.roundTimeLimit);
                    }
                    else
                    {
                        defeatBottomContent.text = LanguageManager.Instance.GetLanguageText(bottomTextKey);
                    }
                }else
                {
                    HotLog.Error("战斗失败原因:{0}没有给对应的显示内容", param.reason);
                }
                if (param.BattleType == 15)
                {
                    // For type 15 the lower defeat text is hidden.
                    defeatBottomContent.gameObject.SetActive(false);
                }
            }
            // The full-screen tap catcher is active only on a win with effects. The reward
            // coroutines turn it off once the last entry appears.
            GameButton_EffectBg.gameObject.SetActive(param.IsShowEffect && param.IsWin);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Resetting the click guard lets a freshly opened window start an ad at once.
            clickWatchTime = 0;
            // initUI must run before the break-task panel is filled. It builds the reward panels
            // and the spine from the param that OnData stored.
            initUI();
            ShowHeroBreakThroughTaskInfo();
            // The feedback button is shown or hidden through its parent object, according to the
            // application switch.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }

            // The hot tip shows "+N%" from VALHALLAGIFT_DROP when the level's isFormal value
            // passes the power-exemption check. If that constant is missing, the label keeps its
            // old text.
            ConfLevelInfo tmpLevelInfo = ConfLevelInfo.Get(param.MissonID);
            if (tmpLevelInfo != null)
            {
                Rect_HotTip.SetActive(HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(tmpLevelInfo.isFormal));
                if (HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(tmpLevelInfo.isFormal))
                {
                    var confConst = ConfConstants.Get("VALHALLAGIFT_DROP");
                    if (confConst != null)
                    {
                        Text_HotTip.text =  "+" + confConst.value + "%";
                    }
                }
            }
            // Each subscription here has a matching removal in OnClose, so the handlers stop
            // running once the window closes.
            RunTimer.Instance.OnUpdate += OnUpdate;
            NotificationManager.Instance.Add("ApplicationCMD_GET_AD_REWARD_SUCCESS", OnGetAdRewardSuccess);
            NotificationManager.Instance.Add("ApplicationCMD_START_GET_REWARD_VIDEO", AdPlayFinish);
            NotificationManager.Instance.Add("ApplicationCMD_START_PLAY_REWARD_VIDEO", OnPlayRewardVideo);
            NotificationManager.Instance.Add("ApplicationCMD_ShowHeroBreakThroughTaskInfo", ShowHeroBreakThroughTaskInfo);
            //*******引导
            Singleton<GuideManager>.Instance.Add(250004, GameButton_Next_trans);
            Singleton<GuideManager>.Instance.Add(300005, GameButton_Next_trans);
            Singleton<GuideManager>.Instance.Add(340003, GameButton_Next_trans);
            Singleton<GuideManager>.Instance.Add(380005, GameButton_Next_trans);
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                // The helper component is added only on the first drift-screen open and reused
                // after that.
                DriftScreenBottomHelper driftComponent = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftComponent == null)
                {
                    driftComponent = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftComponent.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            Rect_HotTip.SetActive(false);
            // Clearing the ad flag and click time means the next open starts without a pending
            // bonus.
            pveAdReward = false;
            clickWatchTime = 0;
            RunTimer.Instance.OnUpdate -= OnUpdate;
            NotificationManager.Instance.Remove("ApplicationCMD_GET_AD_REWARD_SUCCESS", OnGetAdRewardSuccess);
            NotificationManager.Instance.Remove("ApplicationCMD_START_GET_REWARD_VIDEO", AdPlayFinish);
            NotificationManager.Instance.Remove("ApplicationCMD_START_PLAY_REWARD_VIDEO", OnPlayRewardVideo);
            NotificationManager.Instance.Remove("ApplicationCMD_ShowHeroBreakThroughTaskInfo", ShowHeroBreakThroughTaskInfo);
            Singleton<GuideManager>.Instance.Remove(250004);
            Singleton<GuideManager>.Instance.Remove(300005);
            Singleton<GuideManager>.Instance.Remove(340003);
            Singleton<GuideManager>.Instance.Remove(380005);
            // Runs after every subscription is removed, so the queue is checked once this window
            // is gone.
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        private void OnUpdate()
        {
            // The rest runs only on frames whose count is a multiple of 30, which is about twice a
            // second at 60 fps.
            if(Time.frameCount % 30 != 0)
            {
                return;
            }
            if (param.BattleType == (int)eBattleType.PVE)
            {
               // Re-checking ad readiness lets the ad button appear once an ad finishes loading
               // while the window is open.
               ShowAd();
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            base.OnCloseClearRes();
        }

        private void initUIBinding()
        {
            Rect_Sipne = FindChildComponent<Transform>("Rect_Top/Rect_Sipne");
            Text_ChapterNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_ChapterNum");
            Text_MissionName = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_MissionName");

            Rect_VicTory = FindChild("Rect_VicTory");
            GameButton_Replay = FindChildComponent<GameButton>("GameButton_Replay");
            GameButton_Next = FindChildComponent<GameButton>("GameButton_Next");
            GameButton_QuestNext = FindChildComponent<GameButton>("GameButton_QuestNext");
            Rect_LayoutToken = FindChild("Rect_VicTory/Rect_Token/Rect_LayoutToken");
            // These lookups search under Rect_VicTory or Rect_Defeat, so their paths are relative
            // to those panels.
            Scroll_Items = FindChildComponent<ScrollRect>("Rect_Items/Scroll_Items", Rect_VicTory.gameObject);
            Scroll_Heros = FindChildComponent<ScrollRect>("Rect_HeroAndTroop/Scroll_Heros", Rect_VicTory.gameObject);
            Text_NoHeroOrTroop = FindChildComponent<TextMeshProUGUI>("Rect_HeroAndTroop/Text_NoHeroOrTroop", Rect_VicTory.gameObject);

            Rect_Defeat = FindChild("Rect_Defeat");
            defeatTopContent = FindChildComponent<TextMeshProUGUI>("Text_Up", Rect_Defeat);
            defeatBottomContent = FindChildComponent<TextMeshProUGUI>("Text_Up (1)",Rect_Defeat);
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight", Rect_Defeat);
            // The gem icon and cost label are found under GameButton_Fight, so the button must be
            // bound before them.
            Image_Gem = FindChildComponent<Image>("Image_Gem",GameButton_Fight.gameObject);
            Text_NeedGemNum = FindChildComponent<TextMeshProUGUI>("Text_NeedGemNum",GameButton_Fight.gameObject);
            GameButton_GiveUp = FindChildComponent<GameButton>("GameButton_GiveUp",Rect_Defeat.gameObject);
            GameButton_GiveUp2 = FindChildComponent<GameButton>("GameButton_GiveUp2",Rect_Defeat.gameObject);
            Rect_layTra = FindChild("Rect_Tok/Rect_layTra", Rect_Defeat.gameObject);
            Image_Gem1 = FindChildComponent<Image>("Rect_Gem/Image_Gem",Rect_Defeat.gameObject);
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Gem/Text_Gem",Rect_Defeat.gameObject);

            Image_Gem.sprite = ReplaceAssetManager.LoadSprite(IconType.RES_ICON,"icon_resource_gem");
            Image_Gem1.sprite = ReplaceAssetManager.LoadSprite(IconType.RES_ICON, "icon_resource_gem");
            GameButton_EffectBg = FindChildComponent<GameButton>("GameButton_EffectBg");
            GameButton_Replay.onEnableClick.AddListener(onHandleReplay);
            GameButton_Next.onEnableClick.AddListener(onHandleNext);
            GameButton_QuestNext.onEnableClick.AddListener(onHandleQuestNext);
            GameButton_Fight.onEnableClick.AddListener(onHandleFight);
            GameButton_GiveUp.onEnableClick.AddListener(onHandleGiveUp);
            GameButton_GiveUp2.onEnableClick.AddListener(onHandleGiveUp);
            Scroll_ItemsContentRec = Scroll_Items.content.GetComponent<RectTransform>();
            Scroll_HerosContentRec = Scroll_Heros.content.GetComponent<RectTransform>();
            GameButton_Next_trans = GameButton_Next.GetComponent<RectTransform>();
            Rect_HotTip = FindChild("Rect_VicTory/Rect_HotTip");
            Text_HotTip = FindChildComponent<TextMeshProUGUI>("Rect_VicTory/Rect_HotTip/Image/Text_HotValue");
            Rect_HeroBreakTask = FindChild("Rect_HeroBreakTask");


            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_AD = FindChildComponent<GameButton>("Rect_VicTory/Rect_Ad/GameButton_AD");
            Text_AD = FindChildComponent<TextMeshProUGUI>("Rect_VicTory/Rect_Ad/GameObject/Image/Text_Num");
            GameObject_AD = FindChild("Rect_VicTory/Rect_Ad");
            GameObject_Token = FindChild("Rect_VicTory/Rect_Token");
            Text_AdDouble = FindChildComponent<TextMeshProUGUI>("Rect_VicTory/Text_AdDouble");
            GameButton_AD.onEnableClick.AddListener(onClickAd);
        }

        private void initUI()
        {
            if (!param.IsShowEffect)
            {
                return;
            }
            // The old entries are destroyed at once so that the new build does not mix with
            // entries from a previous result.
            UnityUtil.ClearChildrenImmediate(Rect_LayoutToken.transform);
            UnityUtil.ClearChildrenImmediate(Scroll_Items.content);
            UnityUtil.ClearChildrenImmediate(Scroll_Heros.content);
            m_BattleType = param.BattleType;
            if (m_BattleType == (int)eBattleType.PVE)
            {
                pveAdReward = param.watchVideoReward;
                // The PVE branch reads the level config and its chapter without null checks, so
                // the mission id must exist in both tables.
                confLevelInfo = ConfLevelInfo.Get(param.MissonID);
                Text_ChapterNum.text = LanguageManager.Instance.GetLanguageText(ConfChapterList.Get(confLevelInfo.chapter).chapterNumber);
                Text_MissionName.text = LanguageManager.Instance.GetLanguageText(confLevelInfo.name);
                // With adFactor 1.5 this shows "x1.5". ShowAd then decides whether the ad panel is
                // visible.
                Text_AD.text = "x" + adFactor.ToString();
                Text_AdDouble.text = LanguageManager.Instance.GetLanguageText("level_first_pass_ad_bonus_tip");
                ShowAd();
            }
            else if (m_BattleType == (int)eBattleType.Quest || m_BattleType == (int)eBattleType.Quest_WorldQuest || m_BattleType == (int)eBattleType.QuestSE)
            {
                QuestInfo curQuestInfo = HotSingleton<QuestMapModel>.Instance.CurQuestInfo;
                if (curQuestInfo != null)
                {
                    Text_ChapterNum.text = curQuestInfo.Name;
                }
                confActiveInfo = ConfActiveInfo.Get(param.MissonID);
                if(m_BattleType == (int)eBattleType.QuestSE)
                {
                    // The QuestSE title is the formatted stage label, a space, and then the
                    // mission name.
                    Text_MissionName.text = string.Format(LanguageManager.Instance.GetLanguageText("UI_singleseasonal_desc_003"),confActiveInfo.stageSE) + " " + LanguageManager.Instance.GetLanguageText(confActiveInfo.name);
           
                }
                else
                {
                    Text_MissionName.text = LanguageManager.Instance.GetLanguageText(confActiveInfo.name);
                }
            }
            else if (m_BattleType == (int)eBattleType.InfinityTower)
            {
                Text_ChapterNum.text = LanguageManager.Instance.GetLanguageText("infinite_tower_title_txt");
                confActiveInfo = ConfActiveInfo.Get(param.MissonID);
                if (confActiveInfo != null)
                {
                    Text_MissionName.text = LanguageManager.Instance.GetLanguageText(confActiveInfo.name);
                }
            }
            // The win path starts coroutines and returns at once. The defeat path builds its
            // entries before initSpine runs.
            if (param.IsWin)
            {
                initVicToryUI();
            }
            else
            {
                initDefeatUI();
            }
            initSpine();
        }

        /// <summary>
        /// 显示英雄突破任务信息
        /// </summary>
        private void ShowHeroBreakThroughTaskInfo()
        {
            // The panel is used only for PVE battles that are not sweeps. In every other case it
            // is hidden and nothing else runs.
            if (param.BattleType != (int)eBattleType.PVE || param.IsSweepStageLevel)
            {
                Rect_HeroBreakTask.gameObject.SetActive(false);
                return;
            }
            if (!Rect_HeroBreakTask.gameObject.activeSelf)
            {
                Rect_HeroBreakTask.gameObject.SetActive(true);
            }
            // Every slot is hidden first so that slots left unused this time do not show data from
            // an earlier result.
            for (int i = 0; i < Rect_HeroBreakTask.transform.childCount; i++)
            {
                Rect_HeroBreakTask.transform.GetChild(i).gameObject.SetActive(false);
            }
            var breakTaskAnimParam = HotSingleton<BattleServerModel>.Instance.BreakTaskAnimParam;
            List<int> heroIds = new List<int>();
            var shownSlots = 0;
            if (Singleton<ApplicationModel>.Instance.HeroBreakThroughSwitch && Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos != null && Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos.Count > 0)
            {
                for (int i = 0; i < Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos.Count; i++)
                {
                    // Slots are named BreakTaskResultItem1, BreakTaskResultItem2 and so on. The
                    // model's task at index i goes into slot i + 1, and shownSlots ends at the
                    // count of model tasks.
                    shownSlots = i + 1;
                    BreakTaskResultItem breakTaskResultItem = BreakTaskResultItem.GetByComponent(FindChild($"BreakTaskResultItem{shownSlots}", Rect_HeroBreakTask.gameObject));
                    breakTaskResultItem.gameObject.SetActive(true);
                    var tmpHeroId = Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos[i].heroId;
                    // Hero ids are collected so the animation-only pass below can skip heroes
                    // already shown.
                    heroIds.Add(tmpHeroId);
                    ConfBreakThroughTask confBreakThroughTask = ConfBreakThroughTask.Get(Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos[i].taskId);
                    if (confBreakThroughTask != null)
                    {
                        // The last argument is true for tasks that come from the model and false
                        // for the animation-only entries added below.
                        breakTaskResultItem.SetItemData(tmpHeroId, confBreakThroughTask, breakTaskAnimParam, true);
                    }
                    else
                    {
                        // A missing task config hides its slot, but shownSlots has already counted
                        // it, so the slot stays used.
                        breakTaskResultItem.gameObject.SetActive(false);
                        LogUtil.LogError($"结算界面，英雄突破任务配置为空，taskID is {Singleton<HeroBreakThroughModel>.Instance.mHeroBreakTaskInfos[i].taskId}");
                    }
                }
            }
            // Heroes that only have animation data are added after the model's tasks, skipping
            // heroes already shown. shownSlots keeps counting, so each one takes the next free slot.
            // Entries are added only while shownSlots is under 5.
            if (Singleton<ApplicationModel>.Instance.HeroBreakThroughSwitch && shownSlots < 5 && breakTaskAnimParam != null && breakTaskAnimParam.heroidbreaktask4UI.Count > 0)
            {
                foreach (var item in breakTaskAnimParam.heroidbreaktask4UI)
                {
                    // For example, with two model tasks for hero A and hero X, and animation
                    // entries for A, B, C, D and E: A is skipped, B, C and D fill slots 3 to 5,
                    // and E stops the loop.
                    if (!heroIds.Contains(item.Key))
                    {
                        ConfBreakThroughTask confBreakThroughTask = ConfBreakThroughTask.Get(item.Value);
                        if (confBreakThroughTask != null)
                        {
                            if (shownSlots >= 5)
                            {
                                break;
                            }
                            shownSlots++;
                            BreakTaskResultItem breakTaskResultItem = BreakTaskResultItem.GetByComponent(FindChild($"BreakTaskResultItem{shownSlots}", Rect_HeroBreakTask.gameObject));
                            breakTaskResultItem.gameObject.SetActive(true);
                            breakTaskResultItem.SetItemData(item.Key, confBreakThroughTask, breakTaskAnimParam, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 表现 广告
        /// </summary>
        public void ShowAd()
        {
            if (isShowAd())
            {
                // With the ad panel showing, the token row moves 40 units left. Otherwise it
                // returns to x = 0, and in both cases its y stays the same.
                GameObject_AD.SetActive(true);
                Text_AdDouble.gameObject.SetActive(true);
                GameObject_Token.transform.localPosition = new Vector3(-40, GameObject_Token.transform.localPosition.y, 0);
            }
            else
            {
                GameObject_AD.SetActive(false);
                Text_AdDouble.gameObject.SetActive(false);
                GameObject_Token.transform.localPosition = new Vector3(0, GameObject_Token.transform.localPosition.y, 0);
            }
        }

        public bool isShowAd()
        {
            // The checks run in order and the first one that fails returns false. The server
            // switch set to "1" turns the feature off whatever the other conditions are.
            if (Singleton<ApplicationModel>.Instance.GetSwitch("pve_reward_ad_close") == "1")
            {
                return false;
            }
            if (!pveAdReward)
            {
                return false;
            }
            if (!Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd)
            {
                return false;
            }
            // Both ends of the range are inclusive. With the default minimum of 10201, mission
            // 10150 is refused and missions 10201 and 99999 pass.
            if (param.MissonID < minStageLv || param.MissonID > maxStageLv)
            {
                return false;
            }
            // Even when every flag passes, the panel shows only while the ad manager reports a
            // battle-end video as ready.
            if (mAdManager != null && mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.BattleEndVideo)))
            {
                return true;
            }

            return false;
        }

        public void onClickAd()
        {
            // Clicks within 10 seconds of the last started request are ignored. A start at t = 100
            // s blocks a click at 105 s and allows one at 111 s.
            if (clickWatchTime > 0 && (Time.realtimeSinceStartup - clickWatchTime) < 10)
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            // With no ad manager the readiness check is skipped and the request still starts.
            if (mAdManager != null && !mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.BattleEndVideo)))
            {
                TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("video_lose_notice_desc_001"));
                return;
            }
            Singleton<AdNetManager>.Instance.WatchAdverRewardStart(AdType.BattleEndVideo);
            // The guard time is recorded only after a request actually starts, so a click that
            // gets the "not ready" tip does not block the next one.
            clickWatchTime = Time.realtimeSinceStartup;
        }

        private void OnGetAdRewardSuccess(object value)
        {
            // The notification value must hold a boxed int ad type, and only the battle-end video
            // type is handled here.
            if ((int)value == (int)AdType.BattleEndVideo)
            {
                TokenForBattleResult[] resultComps = Rect_LayoutToken.transform.GetComponentsInChildren<TokenForBattleResult>();
                foreach (var result in resultComps)
                {
                    // Each token entry under the layout shows its ad bonus.
                    result.ShowAdReward();//显示奖励
                }

                // Clearing the flag makes the next ShowAd call hide the ad panel, because isShowAd
                // now returns false.
                pveAdReward = false;
            }
        }

        /// <summary>
        /// 表现 点广告 通用
        /// </summary>
        public void ShowAdReward()
        {
            // Does the same as the success handler, but without the ad-type check, for callers
            // that already know the reward applies.
            TokenForBattleResult[] resultComps = Rect_LayoutToken.transform.GetComponentsInChildren<TokenForBattleResult>();
            foreach (var result in resultComps)
            {
                result.ShowAdReward();//显示奖励
            }

            pveAdReward = false;
        }

        // 广告加成后通知服务器发放奖励
        private void AdPlayFinish(object value)
        {
            // The last reward video type is read from PlayerPrefs, with 0 when the key is absent.
            // The reward is requested only when that type is the battle-end video.
            if (PlayerPrefs.GetInt(GlobalConstants.CurrentRewardVideoType, 0) == (int)AdType.BattleEndVideo)
            {
                LogUtil.LogInfo("AdPlayFinish============Window_BattleResultScript");
                Singleton<AdNetManager>.Instance.GetAdReward();
            }
        }

        private void OnPlayRewardVideo()
        {
            // Only acts when the current ad type is the battle-end video. With no ad manager,
            // nothing happens.
            if (Singleton<AdNetManager>.Instance.CurrentAdType == AdType.BattleEndVideo)
            {
                if (mAdManager != null)
                {
                    if (mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.BattleEndVideo)))
                    {
                        mAdManager.Show(AdType.BattleEndVideo);
                    }else
                    {
                        TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("video_lose_notice_desc_001"));
                    }
                }
            }
        }

        private void initVicToryUI()
        {
            // initToken fills tokReqs before the token coroutine reads it. The token and item
            // coroutines then run side by side.
            initToken();
            StartCoroutine(initVicToryTok());
            StartCoroutine(initItems());
        }

        private IEnumerator initVicToryTok()
        {
            
            if (param.IsShowEffect)
            {
                // One WaitForSeconds instance is reused, so each token appears 0.3 s after the
                // previous one.
                WaitForSeconds wait = new WaitForSeconds(0.3f);
                for (int i = 0; i < tokReqs.Count; i++)
                {
                    yield return wait;
                    tokenForBattleResult = TokenForBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, true);
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = true;
                    // Tokens are placed 196 units apart starting at x = -292, so entry 0 sits at
                    // -292 and entry 3 at 296. Both the animated and instant paths use this
                    // layout.
                    tokenForBattleResult.GetComponent<RectTransform>().anchoredPosition = new Vector2(-292 + i * 196, 6);
                }
            }
            else
            {
                for (int i = 0; i < tokReqs.Count; i++)
                {
                    tokenForBattleResult = TokenForBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, false);
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = false;
                    tokenForBattleResult.GetComponent<RectTransform>().anchoredPosition = new Vector2(-292 + i * 196, 6);
                }
            }
        }

        private void initDefeatUI()
        {

            // The cost list is parsed only while it is empty, so later opens reuse the first list.
            if (costList.Count <= 0)
            {
                costList = ConfConstants.Get("BATTLE_RELIVE_COST").value.Split(',').ToList();
            }
            // The revive count is capped at 4 to pick a cost. A count of 0 takes the first entry,
            // and any count of 4 or more takes the fifth, so the config needs at least five
            // entries.
            var winTimes = HotSingleton<BattleManager>.Instance.battleInfo.ReviveNum;
            if (winTimes > 4)
            {
                winTimes = 4;
            }


            this.Text_NeedGemNum.text = costList[winTimes];
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
            // The cost label text is parsed back as an int here and in the fight handlers, so each
            // config entry must be a plain integer. The label color differs between affordable and
            // too expensive.
            if (PlayerModel.Instance.Gem >= int.Parse(Text_NeedGemNum.text))
            {
                Text_NeedGemNum.color = new Color32(173, 255, 49, 255);
            }
            else
            {
                Text_NeedGemNum.color = new Color32(246, 83, 86, 255);
            }

            // The defeat panel lists the same tokens that a win would have given, built right
            // after initToken refills the list.
            initToken();

            //灰色奖励
            UnityUtil.ClearChildrenImmediate(Rect_layTra.transform);
            for (int i = 0; i < tokReqs.Count; i++)
            {
                itemForDefeatBattleResultScript = ItemForDefeatBattleResultScript.GetItemForDefeatBattleResult(Rect_layTra);
                itemForDefeatBattleResultScript.InitUI(tokReqs[i]);
                itemForDefeatBattleResultScript.gameObject.SetActive(true);    
            }
        }

        private void initToken()
        {
            // Clearing first means each build starts from an empty list, whichever branch fills
            // it.
            tokReqs.Clear();

            if (param.DDropInfo != null)
            {
                ReqBaseData reqBaseData;

                // With server drop info there are always exactly four entries, EXP, food, iron and
                // recruits, even when an amount is zero.
                reqBaseData = new ReqBaseData((int)ResourceType.EXP,param.DDropInfo.exp,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                reqBaseData = new ReqBaseData((int)ResourceType.FOOD,param.DDropInfo.food,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                reqBaseData = new ReqBaseData((int)ResourceType.IRON,param.DDropInfo.iron,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                reqBaseData = new ReqBaseData((int)ResourceType.RECRUIT,param.DDropInfo.farmer,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);
            }
            else
            {
                var total = HotSingleton<BattleServerModel>.Instance.DropFoodAndIron;
                // With total 1000 and per 0.4, food gets 400 and iron 600. The int casts truncate,
                // so with total 999 and per 0.5 both get 499.
                var per = UnityEngine.Random.Range(0.3f, 0.7f);
                var f = (total * per);
                var i = (total - f);

                ReqBaseData reqBaseData = new ReqBaseData((int)ResourceType.FOOD, (int)f,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                reqBaseData = new ReqBaseData((int)ResourceType.IRON, (int)i, IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                reqBaseData = new ReqBaseData((int)ResourceType.RECRUIT, HotSingleton<BattleServerModel>.Instance.DropRNum ,IconType.RES_ICON);
                tokReqs.Add(reqBaseData);

                if (HotSingleton<BattleServerModel>.Instance.dStageLevelBattle != null)
                {
                    // A fifth entry with list id 201 is added, and its amount is the sum of the
                    // five stage-battle amounts.
                    ReqBaseData reqBaseDataNew = new ReqBaseData(201, HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.itemAmount + HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.item1Amount + HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.item2Amount + HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.heroAmount + HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.troopAmount, IconType.RES_ICON);
                    tokReqs.Add(reqBaseDataNew);
                }
            }
        }

        private IEnumerator initItems()
        {
            itemReqs.Clear();
            troopDatas.Clear();
            heroDatas.Clear();
            DiamondReqBaseData = null;
          
            // With no drop info the coroutine ends here. No items, heroes or troops are listed,
            // the no-hero label is not updated, and initHeroOrTroop is not started.
            if (param.DDropInfo == null)
            {
                yield break;
            }


            if (param.DDropInfo.diamond > 0)
            {
                DiamondReqBaseData = new ReqBaseData((int)ResourceType.DIAMOND, param.DDropInfo.diamond, IconType.RES_ICON);
            }
            // Materials become item entries, heroes and soldiers fill their own lists, and avatar
            // rewards become head icon, frame or title entries by config type. Other types, and
            // avatars with no config, are dropped.
            for (int i = 0; i < param.DDropInfo.bonus.Count; i++)
            {
                if (param.DDropInfo.bonus[i].type == (int)ItemType.ItemTypeMaterial)
                {
                    ReqBaseData reqBaseData = new ReqBaseData(param.DDropInfo.bonus[i].amountType, param.DDropInfo.bonus[i].amount, IconType.ITEM_ICON);
                    itemReqs.Add(reqBaseData);
                }
                else if (param.DDropInfo.bonus[i].type == (int)ItemType.ItemTypeHero)
                {
                    HeroData heroData = new HeroData();
                    // The hero is added to the list before its data is initialized. Both steps
                    // work on the same object.
                    heroDatas.Add(heroData);
                    heroData.InitDataBySn(param.DDropInfo.bonus[i].amountType, 1, 1, 0, 1);
                }
                else if (param.DDropInfo.bonus[i].type == (int)ItemType.ItemTypeSoldier)
                {
                    TroopData troopData = new TroopData();
                    troopData.InitDataByListID(param.DDropInfo.bonus[i].amountType, 1);
                    troopDatas.Add(troopData);
                }
                else if (param.DDropInfo.bonus[i].type == (int)ItemType.ItemTypeAvatar)
                {
                    ConfHeadPhoto confHeadPhoto = ConfHeadPhoto.Get(param.DDropInfo.bonus[i].amountType);
                    if (confHeadPhoto != null)
                    {
                        ReqBaseData reqBaseData = null;
                        if(confHeadPhoto.type == (int)eProfileTpye.HeadPhoto)
                        {
                            reqBaseData = new ReqBaseData(param.DDropInfo.bonus[i].amountType,param.DDropInfo.bonus[i].amount, IconType.HEADICON);
                        }else if(confHeadPhoto.type == (int)eProfileTpye.HeadFrame)
                        {
                            reqBaseData = new ReqBaseData(param.DDropInfo.bonus[i].amountType, param.DDropInfo.bonus[i].amount,IconType.HEADFRAME);
                        }else if(confHeadPhoto.type == (int)eProfileTpye.Title)
                        {
                            reqBaseData = new ReqBaseData(param.DDropInfo.bonus[i].amountType, param.DDropInfo.bonus[i].amount, IconType.TITLE);  
                        }

                        if (reqBaseData != null)
                        {
                            itemReqs.Add(reqBaseData);
                        }
                    }
                }
            }

            // The placeholder shows only when no hero and no troop dropped.
            Text_NoHeroOrTroop.gameObject.SetActive(heroDatas.Count == 0 && troopDatas.Count == 0);

            if (param.IsShowEffect)
            {
                WaitForSeconds wait = new WaitForSeconds(0.5f);
                // The diamond entry, when there is one, always comes first, after a 0.5 s wait.
                if (DiamondReqBaseData != null)
                {
                    yield return wait;
                    itemForBattleResultScript = ItemForBattleResultScript.GetItemForBattleResult(Scroll_Items.content.gameObject);
                    itemForBattleResultScript.InitUI(DiamondReqBaseData, true);
                    itemForBattleResultScript.StartAnimation();
                    itemForBattleResultScript.gameObject.SetActive(true);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_ItemsContentRec.GetComponent<RectTransform>());
                }
                for (int i = 0; i < itemReqs.Count; i++)
                {
                    yield return wait;
                    // A missing item config counts as 0 stars. The star count sets both the drop
                    // animation time and the sound.
                    var stars = 0;
                    ConfItem confItem = ConfItem.Get(itemReqs[i].ListID);
                    if (confItem != null)
                    {
                        stars = confItem.star;
                    }
                    var aniTime = CommonUtil.GetDropAniTime(stars);
                    itemForBattleResultScript = ItemForBattleResultScript.GetItemForBattleResult(Scroll_Items.content.gameObject);
                    itemForBattleResultScript.InitUI(itemReqs[i], true);
                    itemForBattleResultScript.StartAnimation();
                    SoundManager.Instance.PlaySound(CommonUtil.GetItemStarSound(stars));
                    itemForBattleResultScript.gameObject.SetActive(true);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_ItemsContentRec.GetComponent<RectTransform>());
                    // The target scroll x is the negative content width after the rebuild, which
                    // brings the newest entry into view.
                    newitempos = -Scroll_ItemsContentRec.sizeDelta.x;
                    // Scrolling starts with the fifth material, where i reaches 4. For example,
                    // content 900 wide after that item tweens x from 0 to -900 over 0.5 s, and the
                    // next tween starts from -900.
                    if (i >= 4)
                    {
                        mScoreSequence.Append(DOTween.To(value =>
                        {
                            Scroll_ItemsContentRec.anchoredPosition = new Vector2(value, 0f);
                        }, olditempos, newitempos, 0.5f));
                        olditempos = newitempos;
                    }
                    // When no hero or troop will follow, the skip catcher is hidden after the last
                    // item, because nothing is left to skip.
                    if (troopDatas.Count == 0 && heroDatas.Count == 0 && i == itemReqs.Count - 1)
                    {
                        GameButton_EffectBg.gameObject.SetActive(false);
                    }
                    // Each item waits its star-based animation time on top of the 0.5 s before it
                    // appears.
                    yield return new WaitForSeconds(aniTime);
                }
            }
            else
            {
                for (int i = 0; i < itemReqs.Count; i++)
                {
                    itemForBattleResultScript = ItemForBattleResultScript.GetItemForBattleResult(Scroll_Items.content.gameObject);
                    itemForBattleResultScript.InitUI(itemReqs[i], true);
                    itemForBattleResultScript.StartAnimation();
                    itemForBattleResultScript.gameObject.SetActive(true);
                }
            }
            // Heroes and troops start only after every item has appeared.
            StartCoroutine(initHeroOrTroop());
        }

        private IEnumerator initHeroOrTroop()
        {
            
            if (param.IsShowEffect)
            {
                WaitForSeconds wait = new WaitForSeconds(0.5f);
                // Heroes come first and then troops, each appearing 0.5 s after the one before.
                for (int i = 0; i < heroDatas.Count; i++)
                {
                    yield return wait;
                    heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                    heroOrTroopForBattleResult.InitUI(heroDatas[i], null, true);
                    heroOrTroopForBattleResult.StartAnimation();
                    SoundManager.Instance.PlaySound(2016);
                    heroOrTroopForBattleResult.gameObject.SetActive(true);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_HerosContentRec.GetComponent<RectTransform>());
                    newheropos = -Scroll_HerosContentRec.sizeDelta.x;
                    // Unlike the item loop, scrolling here starts once the content has more than 4
                    // children.
                    if (Scroll_Heros.content.childCount > 4)
                    {
                        mScoreSequence.Append(DOTween.To(value =>
                        {
                            Scroll_HerosContentRec.anchoredPosition = new Vector2(value, 0f);
                        }, oldheropos, newheropos, 0.5f));
                        oldheropos = newheropos;
                    }
                    // With no troops, the catcher hides after the last hero. Otherwise the troop
                    // loop hides it after the last troop.
                    if (troopDatas.Count == 0 && i == heroDatas.Count - 1)
                    {
                        GameButton_EffectBg.gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i < troopDatas.Count; i++)
                {
                    yield return wait;
                    heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                    heroOrTroopForBattleResult.InitUI(null, troopDatas[i], true);
                    heroOrTroopForBattleResult.StartAnimation();
                    SoundManager.Instance.PlaySound(2016);
                    heroOrTroopForBattleResult.gameObject.SetActive(true);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_HerosContentRec.GetComponent<RectTransform>());
                    newheropos = -Scroll_HerosContentRec.sizeDelta.x;
                    if (Scroll_Heros.content.childCount > 4)
                    {
                        mScoreSequence.Append(DOTween.To(value =>
                        {
                            Scroll_HerosContentRec.anchoredPosition = new Vector2(value, 0f);
                        }, oldheropos, newheropos, 0.5f));
                        oldheropos = newheropos;
                    }
                    if (i == troopDatas.Count - 1)
                    {
                        GameButton_EffectBg.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < heroDatas.Count; i++)
                {
                    heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                    heroOrTroopForBattleResult.InitUI(heroDatas[i], null, true);
                    heroOrTroopForBattleResult.StartAnimation();
                    heroOrTroopForBattleResult.gameObject.SetActive(true);
                }

                for (int i = 0; i < troopDatas.Count; i++)
                {
                    heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                    heroOrTroopForBattleResult.InitUI(null, troopDatas[i], true);
                    heroOrTroopForBattleResult.StartAnimation();
                    heroOrTroopForBattleResult.gameObject.SetActive(true);

                }
            }
        }

        private void initSpine()
        {
            // Any earlier spine instance is removed so that only one result animation is shown.
            UnityUtil.ClearChildrenImmediate(Rect_Sipne);
            string assetName;
            if (param.IsWin)
            {
                assetName = "victorySpine";
            }
            else
            {
                assetName = "defailSpine";
            }
            var spineAsset = AssetItemManager_Spine.Instance.GetAssetItem(assetName);
            // The shared unload table is created on first use, and the loaded asset is recorded in
            // it.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            ReplaceAssetManager.AddUnloadAssetItem(m_needUnload, spineAsset);

            var spineObj = UnityEngine.Object.Instantiate(spineAsset);
            spineObj.transform.SetParent(Rect_Sipne, false);
            spineObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            // The instance is centered in its parent and scaled by 85.
            spineObj.transform.localScale = new Vector3(85f, 85f, 85f);
            var trackEntry = spineObj.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);
            var skinned = spineObj.GetComponent<MeshRenderer>();
            skinned.sortingOrder = 21;//战斗中其他UI的排序>20
            trackEntry.Alpha = 1;
            // The animation plays once on track 1, with its playback time set to 0.95 s.
            trackEntry.TrackTime = 0.95f;
        }

        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(HotWindowType.Window_BattleFeedBack);
        }

        private void onHandleGiveUp()
        {
            if (m_BattleType == (int)eBattleType.PVE)
            {
                // Defaults to 10 when AD_RETURN_ENERGY_DAILYLIMIT is not configured.
                int adReturnEnergyDailyLimit = 10;
                ConfConstants temp = ConfConstants.Get("AD_RETURN_ENERGY_DAILYLIMIT");
                if (temp != null)
                {
                    adReturnEnergyDailyLimit = int.Parse(temp.value);
                }
                if (Singleton<ApplicationModel>.Instance.GetSwitch("ad_pve_failure_energy_func_close") == "0" && Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd)
                {
                    // The ad give-up window opens whenever the watch count differs from the limit.
                    // Only an exact match, such as 10 of 10, takes the chapter jump path. The ad
                    // dictionary must contain the watch-count key.
                    if(adReturnEnergyDailyLimit != Singleton<AdModel>.Instance.adDic[(int)AdType.WatchAdCount])
                    {
                        WindowManager.ShowWindow(2704, new Window_PveGiveUpAd.Param() { Id = param.MissonID });
                    }
                    else
                    {
                        // The chapter comes from the world map level info for this mission. The
                        // confirm dialog then sends its confirm button to the hero list and its
                        // cancel button to summoning.
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                        int missonId = param.MissonID;
                        int chapterId = Singleton<WorldMapModel>.Instance.GetLevelInfo(missonId).ChapterId;
                        Singleton<JumpManager>.Instance.JumpMapChapter(chapterId);
                        int windowId = WindowID.WindowID_TwiceNotarize;
                        var notarizeParam = new Window_TwiceNotarizeScript.Param(){ 
                            NotarizeAc = () => GoToHeroList(),
                            TitleID = LanguageManager.Instance.GetLanguageText("defeated_panel_title_001"),
                            InfoID = LanguageManager.Instance.GetLanguageText("defeated_panel_desc_001"),
                            CancelID = "defeated_panel_btn_001",
                            NotarizeID = "UI_Window_HeroListScript_07",
                            OpenType = OpenTwiceNotarizeType.TwiceNotorize_Type1,
                            CancelAc = () => gotoSummon()
                        };
                        WindowManager.ShowWindow(windowId, notarizeParam);
                    }
                }
                else
                {
                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    int missonId = param.MissonID;
                    int chapterId = Singleton<WorldMapModel>.Instance.GetLevelInfo(missonId).ChapterId;
                    Singleton<JumpManager>.Instance.JumpMapChapter(chapterId);
                    int windowId = WindowID.WindowID_TwiceNotarize;
                    var notarizeParam = new Window_TwiceNotarizeScript.Param(){ 
                        NotarizeAc = () => GoToHeroList(),
                        TitleID = LanguageManager.Instance.GetLanguageText("defeated_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("defeated_panel_desc_001"),
                        CancelID = "defeated_panel_btn_001",
                        NotarizeID = "UI_Window_HeroListScript_07",
                        OpenType = OpenTwiceNotarizeType.TwiceNotorize_Type1,
                        CancelAc = () => gotoSummon()
                    };
                    WindowManager.ShowWindow(windowId, notarizeParam);
                }
            }
            else if(m_BattleType == (int)eBattleType.Quest ||m_BattleType == (int)eBattleType.Quest_WorldQuest )
            {
                int chapterId = HotSingleton<QuestMapModel>.Instance.CurQuestId;
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(chapterId);
                QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(param.MissonID);
                // When both the quest and the level are found, an anniversary quest reopens its
                // info window at the level's difficulty and any other quest jumps back to its map.
                // When either is missing, the code falls back to CurQuestInfo, which must then be
                // non-null.
                if (questInfo != null && questLevelInfo != null)
                {
                    if (questInfo.MainType == QuestMainType.AnniversaryQuest)
                    {
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                        Singleton<JumpManager>.Instance.EnterQuestScreen();
                        WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, new Window_AnniversaryQuestInfoScript.Param() { QuestInfo = questInfo, Difficulty = questLevelInfo.Difficult }, null);
                    }
                    else
                    {
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                        Singleton<JumpManager>.Instance.Jump((eJumpType.Quest), HotSingleton<QuestMapModel>.Instance.CurQuestInfo.Id, param.MissonID, false);
                    }
                }
                else
                {
                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    Singleton<JumpManager>.Instance.Jump((eJumpType.Quest), HotSingleton<QuestMapModel>.Instance.CurQuestInfo.Id, param.MissonID, false);
                }
            }
            else if (m_BattleType == (int)eBattleType.QuestSE)
            {
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurQuestInfo;
                // When the quest or level is missing, nothing happens and the result window stays
                // open.
                if (questInfo != null)
                {
                    var missionId = param.MissonID;
                    QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missionId);
                    if (questLevelInfo != null)
                    {
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                        Singleton<JumpManager>.Instance.EnterQuestScreen();
                        // The quest's stage index is set before window 7001 opens with the quest.
                        questInfo.tempIndex = questLevelInfo.StageSE;
                        WindowManager.ShowWindow(7001,questInfo);
                    }
                }
            }
            else if(m_BattleType == (int)eBattleType.InfinityTower)
            {
                WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                Singleton<JumpManager>.Instance.EnterQuestScreen();
                WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo);
            }
        }

        private void gotoSummon()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param(){IsHomeScreenEnter = false});
        }

        private void GoToHeroList()
        {
            WindowManager.ShowWindow(1202, null,
                    null, 2);
        }

        private void onHandleFight()
        {
            // When the player has enough gems, a confirm window opens with the same cost and
            // ReBattleFun as its confirm action.
            if (!GemIsEnu(int.Parse(Text_NeedGemNum.text)))
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    OK = () =>
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                        {
                            OpenShopType = OpenShopType.Gem,                  
                            CloseCallBack = () => WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, this.param),
                        });
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                    OpenType = OpenTwiceNotarizeType.TwiceNotorize_Type3,
                    OKID = "insufficient_gems_panel_btn_001",
                });
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param() { Action_Confirm = ReBattleFun, NeedGemNum = int.Parse(Text_NeedGemNum.text) });
            }
        }

        private void ReBattleFun()
        {
            // The gem count is checked again when the player confirms, before the resurrect
            // request is sent.
            if (!GemIsEnu(int.Parse(Text_NeedGemNum.text)))
            {
                return;
            }

            Functions.Net.Send(new CSResurrectBattle(), true);
        }

        private bool GemIsEnu(int costGem)
        {
            // For example, 50 gems against a cost of 60 shows the purchase prompt and returns
            // false, while 60 gems returns true with no prompt.
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    OK = () =>
                    {                  
                        WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                        {
                            OpenShopType = OpenShopType.Gem,                         
                            CloseCallBack = () => WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, this.param),
                        });
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                    OpenType = OpenTwiceNotarizeType.TwiceNotorize_Type3,
                    OKID = "insufficient_gems_panel_btn_001",
                });
                return false;
            }
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            // PVE uses the Next flow, the quest and tower types use the quest flow, and any other
            // type only runs the base back handling.
            if (param.BattleType == (int)eBattleType.PVE)
            {
                onHandleNext();
            }
            else if (param.BattleType == (int)eBattleType.Quest  || m_BattleType == (int)eBattleType.Quest_WorldQuest || m_BattleType == (int)eBattleType.InfinityTower || m_BattleType == (int)eBattleType.QuestSE)
            {
                onHandleQuestNext();
            }
        }

        private void onHandleNext()
        {
            // Break-task data is cleared before any path leaves the result screen.
            Singleton<HeroBreakThroughModel>.Instance.ClearHeroBreakTaskData();
            // Guide steps 300005 and 340003 go to the map, and 380005 and 250004 go home. Each
            // advances the guide and skips the level-up check.
            if (Singleton<GuideManager>.Instance.Id == 300005 || Singleton<GuideManager>.Instance.Id == 340003)
            {

                WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                Singleton<JumpManager>.Instance.EnterMapScreen();
                Singleton<GuideManager>.Instance.Next();
            }
            else if (Singleton<GuideManager>.Instance.Id == 380005 || Singleton<GuideManager>.Instance.Id == 250004)
            {
                WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                Singleton<JumpManager>.Instance.EnterHomeScreen();
                Singleton<GuideManager>.Instance.Next();
            }
            else if (PlayerModel.Instance.IsLevelUp && !Singleton<GuideManager>.Instance.IsGuide)
            {
                // The flag is cleared before the level-up window opens, so it shows once, and
                // doNext runs when that window finishes.
                PlayerModel.Instance.IsLevelUp = false;
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, new Window_PlayerLevelUpScript.Param() { DoNext = doNext });
            }
            else
            {
                doNext();
            }
        }

        private void onHandleQuestNext()
        {
            if (PlayerModel.Instance.IsLevelUp && !Singleton<GuideManager>.Instance.IsGuide)
            {
                PlayerModel.Instance.IsLevelUp = false;
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, new Window_PlayerLevelUpScript.Param() { DoNext = doNext });
            }
            else
            {
                doNext();
            }
        }

        private void doNext()
        {
            int missionId = param.MissonID;
            if (m_BattleType == 1)
            {
                LevelInfo currLevelInfo = Singleton<WorldMapModel>.Instance.GetLevelInfo(missionId);
                int chapterId = currLevelInfo.ChapterId;
                ChapterInfo chapterInfo = Singleton<WorldMapModel>.Instance.GetChapterInfo(chapterId);
                // When the world map is already open the window just hides. On a chapter's last
                // level the map is refreshed and entered, and otherwise the view jumps to the
                // level's chapter.
                if (ScreenManager.IsOpen(ScreenID.WorldMap))
                {
                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                }
                else if (chapterInfo.IsLastLevel(currLevelInfo.Index))
                {
                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    Singleton<WorldMapModel>.Instance.RefreshWorldMapPoint();
                    Singleton<JumpManager>.Instance.EnterMapScreen();
                }
                else
                {
                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                    Singleton<JumpManager>.Instance.JumpMapChapter(chapterId);
                }
                
                //引导结束话剧播放（在战斗结束后并跳转主界面的时候在播放）
                Singleton<GuideManager>.Instance.SetAccwiz(currLevelInfo.ConfLevelInfo.endDrama, null);

                // The local param in this block holds the dialog's settings and hides the field of
                // the same name. Cancel is enabled only when a house or grid can be upgraded.
                if (PlayerModel.Instance.IsPeopleMax && !Singleton<GuideManager>.Instance.IsGuide)
                {
                    Action notarizeAC = () => Singleton<JumpManager>.Instance.Jump(eJumpType.Build, eBuildingType.Hospital);
                    Action cancelAC = () => Singleton<HomeModel>.Instance.JumpUpgradableBuildingOrGrid(eBuildingType.House, eBuildingGrid.Second);

                    int windowId = 1120;
                    Window_TwiceNotarize2Script.Param param = new Window_TwiceNotarize2Script.Param()
                    {
                        NotarizeAc = notarizeAC,
                        TitleID = "house_full_title_001",
                        InfoID = "house_full_desc_001",
                        CancelID = "house_full_btn_001",
                        NotarizeID = "house_full_btn_002",
                        CancelAc = cancelAC,
                        IsCancelEnable = Singleton<HomeModel>.Instance.CheckJumpUpgradableBuildingOrGrid(eBuildingType.House, eBuildingGrid.Second)
                    };
                    WindowManager.ShowWindow(windowId, param);
                }
            }
            else if (m_BattleType == 4)
            {
                int questId = 0;
                int chapterId = HotSingleton<QuestMapModel>.Instance.CurQuestId;
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(chapterId);
                // When the current quest is not found, nothing happens here and the window stays
                // open.
                if (questInfo != null)
                {
                    if (questInfo.MainType == QuestMainType.AnniversaryQuest)
                    {
                        questId = questInfo.Id;
                        QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missionId);
                        if (questLevelInfo != null)
                        {
                            WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                            Singleton<JumpManager>.Instance.EnterQuestScreen();
                            WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, new Window_AnniversaryQuestInfoScript.Param() { QuestInfo = questInfo, Difficulty = questLevelInfo.Difficult }, null);
                        }
                        else
                        {
                            // Jumping back to the quest map still passes the finished mission id.
                            Singleton<JumpManager>.Instance.Jump((eJumpType.Quest), questId, param.MissonID, false);
                        }

                    }
                    else
                    {
                        questId = questInfo.Id;
                        QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missionId);
                        if (questLevelInfo != null)
                        {
                            questInfo.PlayEndPlot(questLevelInfo.Difficult, null);
                        }
                        Singleton<JumpManager>.Instance.Jump((eJumpType.Quest), questId, param.MissonID, false);
                    }
                }
            }
            else if(m_BattleType == (int)eBattleType.Quest_WorldQuest)
            {
                int questId = 0;
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurQuestInfo;
                // When the quest is missing, questId stays 0 and the jump below still runs with
                // it.
                if (questInfo != null)
                {
                    questId = questInfo.Id;
                    QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missionId);
                    if (questLevelInfo != null)
                    {
                        questInfo.PlayEndPlot(questLevelInfo.Difficult, null);
                    }
                }
                Singleton<JumpManager>.Instance.Jump((eJumpType.Quest), questId, param.MissonID, false);
            }
            else if (m_BattleType == (int)eBattleType.QuestSE)
            {
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurQuestInfo;
                if (questInfo != null)
                {
                    var missionId1 = param.MissonID;
                    QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missionId1);
                    if (questLevelInfo != null)
                    {
                        Singleton<JumpManager>.Instance.EnterQuestScreen();
                        WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                        questInfo.tempIndex = questLevelInfo.StageSE;
                        WindowManager.ShowWindow(7001, questInfo);
                    }
                }
            }
            else if(m_BattleType == (int)eBattleType.InfinityTower )
            {
                WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
                Singleton<JumpManager>.Instance.EnterQuestScreen();
                WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo);
            }
        }

        private void onHandleReplay()
        {
            // The result window hides before the level-up check. doReplay runs either at once or
            // when the level-up window finishes.
            WindowManager.HideWindow(WindowID.WindowID_Battle_Result);
            if (PlayerModel.Instance.IsLevelUp && !Singleton<GuideManager>.Instance.IsGuide)
            {
                PlayerModel.Instance.IsLevelUp = false;
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, new Window_PlayerLevelUpScript.Param() { DoNext = doReplay });
            }
            else
            {
                doReplay();
            }
        }


        private void doReplay()
        {
            // With IsShowEffect cleared, a later show with this param makes OnData and initUI
            // return early. The param goes to WindowMemoryManager together with this window's Id.
            param.IsShowEffect = false;
            var openParam = new Window_EditTeam.WindowEditTeamParam()
            {
                OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromBattleResult,
                CombatLevelsID = param.MissonID,
                teamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId,
                isFillItem = true
            };
            WindowMemoryManager.ShowWindow(Id, param, WindowID.WindowID_EditTeam, openParam);
        }

        private void closeEffect()
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            // Stopping the coroutines first prevents a paused build from adding entries on top of
            // the instant rebuild below.
            StopAllCoroutine();
            UnityUtil.ClearChildrenImmediate(Rect_LayoutToken.transform);
            UnityUtil.ClearChildrenImmediate(Scroll_Items.content);
            UnityUtil.ClearChildrenImmediate(Scroll_Heros.content);
            // Tokens are rebuilt at their final positions with their fade disabled, using the same
            // 196-unit spacing as the animated path.
            for (int i = 0; i < tokReqs.Count; i++)
            {
                tokenForBattleResult = TokenForBattleResult.GetTokenItem(Rect_LayoutToken);
                tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, false);
                tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = false;
                tokenForBattleResult.GetComponent<RectTransform>().anchoredPosition = new Vector2(-292 + i * 196, 6);
            }

            // The diamond comes first, as in initItems. Every entry is built with its animation
            // stopped.
            if (DiamondReqBaseData != null)
            {
                itemForBattleResultScript = ItemForBattleResultScript.GetItemForBattleResult(Scroll_Items.content.gameObject);
                itemForBattleResultScript.InitUI(DiamondReqBaseData, false);
                itemForBattleResultScript.StopAnimation();
                itemForBattleResultScript.gameObject.SetActive(true);
            }
            for (int i = 0; i < itemReqs.Count; i++)
            {
                itemForBattleResultScript = ItemForBattleResultScript.GetItemForBattleResult(Scroll_Items.content.gameObject);
                itemForBattleResultScript.InitUI(itemReqs[i], false);
                itemForBattleResultScript.StopAnimation();
                itemForBattleResultScript.gameObject.SetActive(true);
            }

            // With more than 4 item entries, the layout is rebuilt and the content jumps straight
            // to its end at x = minus its width.
            if (Scroll_ItemsContentRec.childCount > 4)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_ItemsContentRec);
                Scroll_ItemsContentRec.anchoredPosition = new Vector2(-Scroll_ItemsContentRec.sizeDelta.x, 0f);
            }

            for (int i = 0; i < heroDatas.Count; i++)
            {
                heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                heroOrTroopForBattleResult.InitUI(heroDatas[i], null, false);
                heroOrTroopForBattleResult.StopAnimation();
                heroOrTroopForBattleResult.gameObject.SetActive(true);
            }

            for (int i = 0; i < troopDatas.Count; i++)
            {
                heroOrTroopForBattleResult = HeroOrTroopForBattleResult.GetheroOrTroopForBag(Scroll_Heros.content.gameObject);
                heroOrTroopForBattleResult.InitUI(null, troopDatas[i], false);
                heroOrTroopForBattleResult.StopAnimation();
                heroOrTroopForBattleResult.gameObject.SetActive(true);

            }
            // The same jump to the end applies to heroes and troops, here written as 5 or more
            // children.
            if (Scroll_HerosContentRec.childCount >= 5)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(Scroll_HerosContentRec);
                Scroll_HerosContentRec.anchoredPosition = new Vector2(-Scroll_HerosContentRec.sizeDelta.x, 0f);
            }
        }
    }
}
