/*
 * Runs the full-screen world boss window, which has four bottom tabs (battle, rank, reward, rules)
 * and a top selector (best single attack, total damage, alliance) that picks which ranking or
 * reward list is shown. Init, called from OnInit, looks up the child widgets and wires the
 * toggles. OnData loads config constants and resolves the boss monster. OnOpen reads the boss
 * phase, locks the tabs once awarding has begun, subscribes to the frame tick and to
 * notifications, and paints the current tab. RefreshShowUI is the one redraw path: it sets panel
 * visibility from bottomToggleType and then fills the chosen panel from the shared WorldBossModel
 * singleton. A throttled OnUpdate drives the end-of-boss and daily-energy countdowns and polls
 * damage or reward drops, and OnClose undoes what OnOpen subscribed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;
using SuperScrollView;
using TMPro;
using System.Linq;
using System.Text;
using Spine.Unity;

namespace Hot_Project
{
    /// <summary>
    /// Lifecycle hooks are UIWindow overrides. State set up in Init (widget fields, toggle
    /// listeners, dicAttribute) stays with the instance across opens, while OnOpen adds button,
    /// notification and update listeners that OnClose and RemoveListener take off again. Opens and
    /// closes therefore have to alternate.
    /// </summary>
    public class Window_WorldBoss : UIWindow
    {
        #region 参数
        private GameButton GameButton_Close;
        private GameButton GameButton_CautiouBattle;
        private GameButton GameButton_BraveBattle;
        private GameButton GameButton_ExtremeBattle;
        private GameButton GameButton_Tip1;
        private GameButton GameButton_Tip2;
        private GameButton GameButton_SpecialSkillTip1;
        private GameButton GameButton_SpecialSkillTip2;
        private TextMeshProUGUI Text_BossName;
        private TextMeshProUGUI Text_BossDesc0;
        private TextMeshProUGUI Text_BossDesc1;
        private TextMeshProUGUI Text_TotalBossDamagedNum;
        private TextMeshProUGUI Text_BestAttackRankNum;
        private TextMeshProUGUI Text_BestAttackNum;
        private TextMeshProUGUI Text_TotalDamageRank;
        private TextMeshProUGUI Text_TotalDamageNum;
        private TextMeshProUGUI Text_AllianceDamageRank;
        private TextMeshProUGUI Text_AllianceTotalDamageNum;
        private TextMeshProUGUI Text_CautiouTitle;
        private TextMeshProUGUI Text_CautiouContent;
        private TextMeshProUGUI Text_BraveTitle;
        private TextMeshProUGUI Text_BraveContent;
        private TextMeshProUGUI Text_ExtremeTitle;
        private TextMeshProUGUI Text_ExtremeContent;
        private TextMeshProUGUI Text_WorldBossEnergyTime;
        private GameObject Rect_TopInfo;
        private GameObject Rect_AllianceRankTopInfo;
        private TextMeshProUGUI Text_DesignRankTitle;
        private TextMeshProUGUI Text_DesignRankNum;
        private TextMeshProUGUI Text_DesignDamageTitle;
        private TextMeshProUGUI Text_DesignDamageNum;
        private TextMeshProUGUI Text_DesignAllianceRankTitle;
        private TextMeshProUGUI Text_DesignAllianceRankNum;
        private TextMeshProUGUI Text_DesignAllianceDamageTitle;
        private TextMeshProUGUI Text_DesignAllianceDamageNum;
        private GameButton GameButton_AllianceRank;
        private TextMeshProUGUI Text_ButtonCatious;
        private TextMeshProUGUI Text_ButtonBrave;
        private TextMeshProUGUI Text_ButtonExtreme;


        /// <summary>
        /// Timestamps of the last reward refresh and the last global-damage request, in the units
        /// of PlayerInfoModel.CurrentTimestamp. The code treats these as seconds, since it compares
        /// them with EndTime / 1000 and with daySeconds. timeRefreshReward and timeRefreshRank are
        /// interval lengths read from config in OnData.
        /// </summary>
        private int timeRemain, timeDamageRemain, timeRefreshReward, timeRefreshRank;
        /// <summary>
        /// Seeded with the current timestamp on every OnOpen.
        /// </summary>
        private int timeRefreshRanking;
        /// <summary>
        /// Parsed from the INIT_TOKEN_MYTHIC_TITAN constant in OnData. int.Parse throws if that
        /// value is not an integer string.
        /// </summary>
        private int recoveryWorldBossEnergyNum;

        //boss出场
        private GameObject Rect_BossSpine;

        //战斗界面
        private GameObject Rect_Fight;
        /// <summary>
        /// Parent of the five relation images Image0 to Image4, which Init stores in dicAttribute.
        /// </summary>
        private GameObject Rect_Attribute;

        //top
        private GameObject Rect_BodyParent;
        private GameObject Rect_EffectParent;
        private GameObject bossBodyEffect;
        /// <summary>
        /// Maps a monster relation value to its indicator image. Key i + 1 holds child Image{i}, so
        /// relation 1 shows Image0 and relation 5 shows Image4. OnOpen hides all five, and ShowBoss
        /// turns on only the one for _confMonster.relation, so a relation outside 1 to 5 leaves
        /// every image hidden.
        /// </summary>
        Dictionary<int, GameObject> dicAttribute = new Dictionary<int, GameObject>();
        /// <summary>
        /// This widget, Toggle_Menus and the two masks below are shown on every bottom tab except
        /// battle (see RefreshShowUI).
        /// </summary>
        private GameObject Image_Toggle;
        private GameObject Toggle_Menus;
        private GameObject Rect_MaskTop;
        private GameObject Rect_MaskBottom;

        /// <summary>
        /// Timestamp of midnight on the current server day, from CheckServerTime. RefreshEnergyTime
        /// counts down to the next day boundary from it and recomputes it when the countdown
        /// reaches zero.
        /// </summary>
        private int stampDay;
        /// <summary>
        /// One day in seconds: 24 × 60 × 60 = 86400.
        /// </summary>
        private int daySeconds = 24 * 60 * 60;
        private UnityEngine.UI.Image Image_SpecialSkill_Left;
        private UnityEngine.UI.Image Image_SpecialSkill_Right;
        /// <summary>
        /// Seconds between global-damage requests while the battle tab is open. Read from
        /// MYTHIC_TITAN_GLOBAL_DAMAGE_CHANGE_TIME.
        /// </summary>
        private int timeRefreshBossDamaged;

        //积分值
        private GameButton GameButton_WorldBossEnergy;
        private Image Image_WorldBossEnergyIcon;
        private TextMeshProUGUI Text_WorldBossEnergy;

        //粉钻
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;

        private Image Image_Bg;


        #region 时间提示相关
        private GameObject Rect_Time;
        private GameObject Rect_LayoutTime;
        private TextMeshProUGUI Text_Time, Text_DescReward;
        /// <summary>
        /// Handed to every rank row's SetData in OnRankItemByIndex.
        /// </summary>
        private QuestInfo m_QuestInfo;
        private UnityEngine.UI.Image Image_Time;

        /// <summary>
        /// Bottom tab selection. RefreshShowUI shows one of the fight, rank, award or rules panels
        /// for BATTLE, RANK, REWARD and RULES; NONE matches no panel and no switch case.
        /// </summary>
        private enum BottomToggleType
        {
            NONE,
            BATTLE,
            RANK,
            REWARD,
            RULES,
        }

        /// <summary>
        /// Chooses which ranking the rank, reward and rules tabs show. NONE matches no case in the
        /// switches, so those refreshes fall through to default.
        /// </summary>
        private enum TopToggleType
        {
            NONE,
            ATTACKS,
            TOTALS,
            ALLIANCES,
        }
        #endregion

        #region 标题和美工标签
        private TextMeshProUGUI Text_Title;
        private UnityEngine.UI.Image Image_Title;

        private Toggle Toggle_Attacks;
        private Toggle Toggle_Totals;
        private Toggle Toggle_Alliances;

        private Toggle Toggle_Battle;
        private Toggle Toggle_Rank;
        private Toggle Toggle_Reward;
        private Toggle Toggle_Rule;

        private UnityEngine.UI.Image Image_BattleBg;
        private UnityEngine.UI.Image Image_RankBg;
        private UnityEngine.UI.Image Image_RewardBg;
        private UnityEngine.UI.Image Image_RuleBg;

        private UnityEngine.UI.Image Image_BattleIcon;
        private UnityEngine.UI.Image Image_RankIcon;
        private UnityEngine.UI.Image Image_RewardIcon;
        private UnityEngine.UI.Image Image_RuleIcon;
        private UnityEngine.UI.Image Image_BG;

        /// <summary>
        /// Copy of the battle icon's starting material, made in Init before any greying. OnOpen
        /// uses it to restore tab art that an earlier awarding-phase open turned gray.
        /// </summary>
        private Material oldMaterial;
        /// <summary>
        /// Gray material from AssetItemManager_FirstLoad, applied to tab art while the boss is in
        /// an awarding phase.
        /// </summary>
        private Material materialGray;
        #endregion

        #region 排名
        private TextMeshProUGUI Text_Score, Text_Ranking;
        //排名界面
        private GameObject Rect_Level;
        private LoopListView2 LoopListView_Level;
        private GameObject Rect_Rank;
        private LoopListView2 LoopListView_Rank;
        private GameObject Rect_RankLoading;
        /// <summary>
        /// Reward row scripts gathered as OnAwardItemByIndex builds rows, so OnUpdate can call
        /// RefreshDropsInfo on them every timeRefreshReward seconds. RefreshRewardInfo clears it
        /// before the list view rebuilds its rows.
        /// </summary>
        List<WorldBossBoxRewardItemScript> listRewardInfo = new List<WorldBossBoxRewardItemScript>();
        List<WorldBossAllianceBoxRewardItem> listRewardAllianceInfo = new List<WorldBossAllianceBoxRewardItem>();
        #endregion

        #region 奖励
        private GameObject Rect_Awards;
        private LoopListView2 LoopListView_Awards;
        #endregion

        #region 规则
        private GameObject Rect_Rules;
        private TextMeshProUGUI Text_Rule;
        #endregion

        /// <summary>
        /// Both lists are assigned the model's rankings lists by reference in RefresRankInfo, not
        /// copied. OnRankItemByIndex therefore reads what the model holds at the moment a row is
        /// built.
        /// </summary>
        List<HotMsg.DWorldBossHumanRankingInfo> listRankInfo = new List<HotMsg.DWorldBossHumanRankingInfo>();
        List<HotMsg.DWorldBossLeagueRankingInfo> listAllianceRankInfo = new List<HotMsg.DWorldBossLeagueRankingInfo>();
        #region param
        /// <summary>
        /// Starts on TOTALS, matching OnInit switching Toggle_Totals on.
        /// </summary>
        private TopToggleType topToggleType = TopToggleType.TOTALS;
        private BottomToggleType bottomToggleType = BottomToggleType.BATTLE;
        /// <summary>
        /// Boss phase captured in OnOpen. It drives the tab locking and RewardState, and is not
        /// re-read until the next open.
        /// </summary>
        private WorldBossState worldBossState;
        /// <summary>
        /// Rank reward config rows filtered by the current top selection. It stays null until the
        /// first RefreshRewardInfo, which is why OnAwardItemByIndex checks for null.
        /// </summary>
        private List<HotConfMythicTitanRank> myRewardsInfo;
        #endregion

        /// <summary>
        /// Mask on the rank list viewport. OnRankItemByIndex disables it while a row is built, then
        /// re-enables it and refreshes its range; OnClose clears the range.
        /// </summary>
        UIMask uiMask;

        #region 贡献值
        /// <summary>
        /// Quest-bound titan config, loaded in OnData. ShowBoss returns early without it, and its
        /// mainBackPic names the background sprite.
        /// </summary>
        private HotConfMythicTitanActive confMythicActive;
        /// <summary>
        /// Boss monster, taken from the level's boss1. When OnData finds no active info, the field
        /// keeps whatever value it already had.
        /// </summary>
        private ConfMonster _confMonster;
        /// <summary>
        /// Titan config from GetMythicTitanActive, re-read on every OnOpen. It supplies the
        /// background asset, the boss position and scale, and gates the skill texts and skill tips.
        /// </summary>
        private HotConfMythicTitanActive confMythicTitanActive;
        /// <summary>
        /// Active info whose battleData names the level that holds the boss.
        /// </summary>
        private ConfActiveInfo confActiveInfo;
        #endregion

        #endregion

        /// <summary>
        /// Runs before any open. Init must come first because the toggles switched on here are
        /// found there, and switching them on fires the listeners Init added.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Set before Init so the starting bottom tab is BATTLE even if no toggle listener
            // fires.
            bottomToggleType = BottomToggleType.BATTLE;
            Init();
            // A Unity Toggle raises onValueChanged only when isOn actually changes. If these were
            // off in the prefab, their listeners record TOTALS and BATTLE and can run a first
            // RefreshShowUI.
            Toggle_Totals.isOn = true;
            Toggle_Battle.isOn = true;
        }

        /// <summary>
        /// Loads configuration for this open: the current day stamp, the active and quest-bound
        /// configs, the boss monster and four integer constants. Each int.Parse throws if its
        /// constant is not an integer string.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // Midnight of the current server day, the base for the daily energy countdown.
            stampDay = CheckServerTime();
            confActiveInfo = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh();
            confMythicActive = HotSingleton<WorldBossModel>.Instance.GetMyMythicTitanActiveByQuest();
            // With no active info, _confMonster is not touched. On a first open it stays null, and
            // ShowBoss and the battle texts then skip all boss details.
            if (confActiveInfo != null)
            {
                // The boss shown is the boss1 monster of the level named by battleData.
                var levelData = ConfLevelData.Get(confActiveInfo.battleData);
                int monsterId = levelData.boss1;
                _confMonster = ConfMonster.Get(monsterId);
            }
            // Of these four constants, timeRefreshBossDamaged and timeRefreshReward pace
            // OnUpdate's polling.
            recoveryWorldBossEnergyNum = int.Parse(ConfConstants.Get("INIT_TOKEN_MYTHIC_TITAN").value);
            timeRefreshBossDamaged = int.Parse(ConfConstants.Get("MYTHIC_TITAN_GLOBAL_DAMAGE_CHANGE_TIME").value);
            timeRefreshReward = int.Parse(ConfConstants.Get("MYTHIC_TITAN_LOOT_CHANGE_TIME").value);
            timeRefreshRank = int.Parse(ConfConstants.Get("MYTHIC_TITAN_REFRESH_RANK_TIME").value);
        }

        /// <summary>
        /// Per-open setup, and the order matters. worldBossState must be read before the tab
        /// locking and RewardState. AddListener runs before the refresh calls. The relation images
        /// are hidden before ShowBoss turns one back on.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            // Re-read on every open, so the background, boss position and boss size follow the
            // current titan config.
            confMythicTitanActive = HotSingleton<WorldBossModel>.Instance.GetMythicTitanActive();
            // OnClose removes this handler. Without a matching close, a second open would add it
            // twice.
            RunTimer.Instance.OnUpdate += OnUpdate;
            // Seeding these with the current time makes OnUpdate wait one full interval before its
            // first damage poll or reward refresh.
            timeRefreshRanking = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            timeDamageRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            // Phase snapshot. Awarding and AwardEnd count as the awarding phases; every other
            // value keeps the fight open.
            worldBossState = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.CurWorldBossState;

            // The guide call runs only while the fight is open, that is, in any state other than
            // Awarding and AwardEnd. The id is passed as given.
            if (worldBossState != WorldBossState.AwardEnd && worldBossState != WorldBossState.Awarding)
            {
                Singleton<GuideManager>.Instance.SetAccwiz(1190001);
            }

            // Once awarding has begun, only the Rank tab can be used. Battle, Reward and Rule
            // become non-interactable, their background and icon art turns gray, Rank's background
            // turns gray as well, and Rank is switched on.
            if (worldBossState == WorldBossState.AwardEnd|| worldBossState == WorldBossState.Awarding)
            {
                // Set directly because Toggle_Rank.isOn fires its listener only if the toggle was
                // off. Either way, the RefreshShowUI call below then opens the rank panel.
                bottomToggleType = BottomToggleType.RANK;
                Image_BattleBg.material = materialGray;
                Image_RankBg.material = materialGray;
                Image_RewardBg.material = materialGray;
                Image_RuleBg.material = materialGray;
                Image_BattleIcon.material = materialGray;
                Image_RewardIcon.material = materialGray;
                Image_RuleIcon.material = materialGray;
                Toggle_Rank.isOn = true;
                Toggle_Battle.interactable = false;
                Toggle_Reward.interactable = false;
                Toggle_Rule.interactable = false;
            }
            else
            {
                // Restores normal art and interactivity, because the instance is reused and an
                // earlier open during awarding may have greyed and locked these tabs.
                Image_BattleBg.material = oldMaterial;
                Image_RewardBg.material = oldMaterial;
                Image_RuleBg.material = oldMaterial;
                Image_BattleIcon.material = oldMaterial;
                Image_RewardIcon.material = oldMaterial;
                Image_RuleIcon.material = oldMaterial;
                Toggle_Battle.interactable = true;
                Toggle_Reward.interactable = true;
                Toggle_Rule.interactable = true;
            }

            // Shows either the countdown layout or a status text, depending on worldBossState.
            RewardState();
            // Must be paired with RemoveListener in OnClose. Both use the same method groups, so
            // the delegates compare equal when removed.
            AddListener();
            //关闭属性显示
            foreach (var v in dicAttribute)
            {
                // Cleared on every open so a relation image left on by an earlier boss does not
                // remain; ShowBoss then turns on the current one.
                v.Value.SetActive(false);
            }
            //主题颜色变换
            var level = ConfMonthShow.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.SubType);
            // The theme from ConfMonthShow, keyed by the boss SubType, applies only when backColor
            // is set. The title gradient uses nameColor1 for the top two corners and nameColor2
            // for the bottom two (TMP's VertexGradient order is top-left, top-right, bottom-left,
            // bottom-right), and the outline uses nameColor3.
            if (level != null && !string.IsNullOrEmpty(level.backColor))
            {
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(level.nameColor1), CommonUtil.GetColorFromHtml(level.nameColor1), CommonUtil.GetColorFromHtml(level.nameColor2), CommonUtil.GetColorFromHtml(level.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(level.nameColor3);
                Color color = Color.white;
                // backColor is read as an HTML colour string and tints the title background image.
                ColorUtility.TryParseHtmlString(level.backColor, out color);
                Image_Title.color = color;
            }
            // Paints the visible tab, the boss model, the gem count, the global damage, the
            // countdowns and the battle button labels from current model state. Notifications and
            // OnUpdate keep them current afterwards.
            RefreshShowUI();
            ShowBoss();
            InitTokenUI();
            RefreshGlobalDamage();
            RefreshTime();
            RefreshButton();
            // If a battle is running, the window is hidden straight after opening. Its clone is
            // found by scene path and deactivated, and then WindowManager hides it by id.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                // The path resolves to the window's own clone,
                // Canvas/UIRoot/WindowLayer/Window_WorldBoss(Clone), since
                // typeof(Window_WorldBoss).Name is the class name.
                var activeSelf = GameObject.Find("Canvas/UIRoot/WindowLayer/" + typeof(Window_WorldBoss).Name + "(Clone)");
                if (activeSelf != null && activeSelf.activeInHierarchy)
                {
                    activeSelf.SetActive(false);
                }
                WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
            }
        }
        /// <summary>
        /// Bound to the ApplicationCMD_WORLD_BOSS_REFRESH_UI notification. It redraws the current
        /// tab and the gem count without touching the boss model or timers.
        /// </summary>
        public void RefreshShowInfo()
        {
            RefreshShowUI();
            InitTokenUI();
        }

        /// <summary>
        /// 奖励界面按钮状态控制
        /// </summary>
        public void RewardState()
        {
            // During Awarding and AwardEnd the countdown layout is hidden and Text_DescReward
            // shows a localized status. In any other state the layout is shown so RefreshTime's
            // countdown is visible, and Text_DescReward is left as it was.
            if (worldBossState == WorldBossState.Awarding)
            {
                Rect_LayoutTime.SetActive(false);
                Text_DescReward.text = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
            }
            else if (worldBossState == WorldBossState.AwardEnd)
            {
                Rect_LayoutTime.SetActive(false);
                Text_DescReward.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_002");
            }
            else
            {
                Rect_LayoutTime.SetActive(true);
            }
        }

        public void RefreshButton()
        {
            // The five listed language settings get a fixed negative line spacing on the three
            // difficulty labels. Every other setting resets it to 0, which matters because the
            // labels keep their spacing from one open to the next.
            if (PlayerModel.Instance.LanguageSetting.Equals("English") ||
                PlayerModel.Instance.LanguageSetting.Equals("French") ||
                PlayerModel.Instance.LanguageSetting.Equals("German") ||
                PlayerModel.Instance.LanguageSetting.Equals("Portuguese") ||
                PlayerModel.Instance.LanguageSetting.Equals("Spanish"))
            {
                Text_ButtonCatious.lineSpacing = -38f;
                Text_ButtonBrave.lineSpacing = -38f;
                Text_ButtonExtreme.lineSpacing = -38f;
            }
            else
            {
                Text_ButtonCatious.lineSpacing = 0f;
                Text_ButtonBrave.lineSpacing = 0f;
                Text_ButtonExtreme.lineSpacing = 0f;
            }

            Text_ButtonCatious.text = LanguageManager.Instance.GetLanguageText("mythic_titan_cautious_battle");
            Text_ButtonBrave.text = LanguageManager.Instance.GetLanguageText("mythic_titan_brave_battle");
            Text_ButtonExtreme.text = LanguageManager.Instance.GetLanguageText("mythic_titan_extreme_battle");
        }

        public int CheckServerTime()
        {
            // Truncates server time to midnight by rebuilding a DateTime from year, month and day
            // only. For example, a server time of 15:42 yields that same day at 00:00:00.
            System.DateTime day = new System.DateTime(Singleton<PlayerInfoModel>.Instance.ServerTime.Year, Singleton<PlayerInfoModel>.Instance.ServerTime.Month, Singleton<PlayerInfoModel>.Instance.ServerTime.Day);
            // The midnight DateTime is passed to TimeHelper as its ToString() text and converted
            // back to an integer timestamp, which becomes stampDay.
            return (int)TimeHelper.StringDataTimeToTimestamp(day.ToString());
        }

        private void ShowBoss()
        {
            // Without the quest-bound titan config no background, model or relation image is set,
            // even when confMythicTitanActive exists.
            if (confMythicActive == null) return;

            // The asset bundle name comes from confMythicTitanActive.mainBackPicAdd, while the
            // sprite name inside it comes from confMythicActive.mainBackPic.
            string icon_type = confMythicTitanActive != null ? confMythicTitanActive.mainBackPicAdd : null;
            // The load is asynchronous. The callback applies the sprite only if the loaded item
            // has an object and its FileName equals the requested name, and only then is Image_BG
            // shown.
            if (icon_type != null) ReplaceAssetManager.AsyncLoadAssetItem(icon_type, (LoadAssetItem assetItem) =>
            {
                if (assetItem != null && assetItem.Obj != null)
                {
                    if (assetItem.FileName.Equals(icon_type))
                    {
                        Image_BG.sprite = ReplaceAssetManager.LoadSprite(icon_type, confMythicActive.mainBackPic);
                        Image_BG.gameObject.SetActive(true);
                    }
                }
            });
            // Clears the body container before the asynchronous model load, so a reopen starts
            // with no earlier boss instance under it.
            UnityUtil.ClearChildrenImmediate(Rect_BodyParent.transform);
            // Without titan config the body falls back to a fixed anchored position.
            if(confMythicTitanActive != null)
            {
                Rect_BodyParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(confMythicTitanActive.titanMainX, confMythicTitanActive.titanMainY);
            }
            else
            {
                Rect_BodyParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -729f);
            }

            if (_confMonster != null)
            {
                Text_BossName.text = LanguageManager.Instance.GetLanguageText(_confMonster.name);

                // The boss model loads asynchronously, so the instance appears under
                // Rect_BodyParent after this method has already returned.
                AssetItemManager_Spine.Instance.LoadOneAssetItemAsync(_confMonster.model, (LoadAssetItem assetItem) =>
                {
                    if (assetItem != null && assetItem.Obj != null)
                    {
                        //boss的身体
                        GameObject g_Node = UnityEngine.Object.Instantiate(assetItem.Obj) as GameObject;
                        // The worldPositionStays argument of false keeps the prefab's local
                        // transform relative to the new parent.
                        g_Node.transform.SetParent(Rect_BodyParent.transform, false);
                        // Scale is size / 100 times the titan scale factor; without titan config
                        // the factor is 2. For example, size 150 with titanMainSize 2 gives 1.5 ×
                        // 2 = 3. The float cast stops 150 / 100 from truncating to 1.
                        float bossSize = 0;
                        if(confMythicTitanActive != null)
                        {
                            bossSize = (float)_confMonster.size / 100f * confMythicTitanActive.titanMainSize;
                        }
                        else
                        {
                            bossSize = (float)_confMonster.size / 100f * 2;
                        }
                        g_Node.transform.localScale = new Vector3(bossSize, bossSize, bossSize);
                        // Centres the model on the container origin. This needs the loaded prefab
                        // to carry a RectTransform.
                        g_Node.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                    }
                });

                // Only a relation that Init registered (1 to 5) turns on an image.
                if (dicAttribute.ContainsKey(_confMonster.relation))
                {
                    dicAttribute[_confMonster.relation].SetActive(true);
                }
            }
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On drift-screen devices the helper component is added to ViewRoot once and reused on
            // later opens, and is asked to update on every open.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftHelper == null)
                {
                    driftHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftHelper.UpdateDrift();
            }
        }

        /// <summary>
        /// Shared by all seven toggle listeners. It redraws whatever bottomToggleType and
        /// topToggleType now hold.
        /// </summary>
        private void OnToggleClick()
        {
            RefreshShowUI();
        }

        /// <summary>
        /// Called for every tab change and external refresh. It sets panel visibility, records
        /// remainBottomToggleType, and then fills the selected panel. Rect_BossSpine follows the
        /// fight panel, while the top selector strip and both masks show on every other tab.
        /// </summary>
        void RefreshShowUI()
        {
            Rect_Fight.SetActive(bottomToggleType == BottomToggleType.BATTLE);
            Rect_BossSpine.SetActive(bottomToggleType == BottomToggleType.BATTLE);
            Rect_Rank.SetActive(bottomToggleType == BottomToggleType.RANK);
            Rect_Awards.SetActive(bottomToggleType == BottomToggleType.REWARD);
            Rect_Rules.SetActive(bottomToggleType == BottomToggleType.RULES);
            // The top selector and the masks exist only for the list tabs, so they are hidden
            // while the battle panel is up.
            Image_Toggle.SetActive(!(bottomToggleType == BottomToggleType.BATTLE));
            Toggle_Menus.SetActive(!(bottomToggleType == BottomToggleType.BATTLE));
            Rect_MaskTop.SetActive(!(bottomToggleType == BottomToggleType.BATTLE));
            Rect_MaskBottom.SetActive(!(bottomToggleType == BottomToggleType.BATTLE));
            // Recorded here so the Battle, Rank and Reward listeners can skip a redraw when their
            // tab is already the one shown.
            remainBottomToggleType = bottomToggleType;
            switch (bottomToggleType)
            {
                case BottomToggleType.BATTLE:
                    // Energy comes straight from the model's main info, which RefreshEnergyTime
                    // may have raised locally.
                    Text_WorldBossEnergy.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy.ToString();
                    //技能提示信息
                    if (confMythicTitanActive!=null && _confMonster != null)
                    {
                        // Both configs must exist for these lines to be set; otherwise the two
                        // description texts keep whatever they last showed.
                        var skillSpecial = ConfSkill.Get(_confMonster.specialSkill);
                        if (skillSpecial != null)
                        {
                            // The label and the skill name get separate TMP rich-text colours
                            // inside one string.
                            Text_BossDesc0.text = $"<color=#8ad1fe>{LanguageManager.Instance.GetLanguageText("mythic_titan_skill_name")}</color>" + $"<color=#FECE48>{LanguageManager.Instance.GetLanguageText(skillSpecial.name)}</color>";
                        }

                        var defSkill = ConfSkill.Get(_confMonster.defSkill);
                        if (defSkill != null)
                        {
                            Text_BossDesc1.text = $"<color=#8ad1fe>{LanguageManager.Instance.GetLanguageText("mythic_titan_passive")}</color>" + $"<color=#FECE48>{LanguageManager.Instance.GetLanguageText(defSkill.name)}</color>";
                        }
                    }

                    // Ranks and scores of 0 or less display "-". Scores use the N0 format, which
                    // groups thousands by the current culture; for example, 1234567 becomes
                    // 1,234,567 under an English culture.
                    Text_BestAttackRankNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfRank.ToString() : "-";
                    Text_BestAttackNum.text =
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfScore > 0 ?
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfScore.ToString("N0") : "-";

                    Text_TotalDamageRank.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfRank.ToString() : "-";
                    Text_TotalDamageNum.text =
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfScore > 0 ?
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfScore.ToString("N0") : "-";

                    // The alliance rank and score come from leagueRank's selfLeagueRank and
                    // selfLeagueScore fields, not the per-player fields.
                    Text_AllianceDamageRank.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank.ToString() : "-";

                    Text_AllianceTotalDamageNum.text =
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueScore > 0 ?
                        HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueScore.ToString("N0") : "-";

                    // Difficulties 1, 2 and 3 fill the cautious, brave and extreme cards. Each
                    // card is skipped if GetTitanDifficultie returns null.
                    var titanDifficultie1 = HotSingleton<WorldBossModel>.Instance.GetTitanDifficultie(1);
                    if (titanDifficultie1 != null)
                    {
                        Text_CautiouTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_011");
                        // The value goes into {0} of the localized template with a leading
                        // newline, so it sits on its own line.
                        Text_CautiouContent.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"), $"\n{titanDifficultie1.titan}");
                    }

                    var titanDifficultie2 = HotSingleton<WorldBossModel>.Instance.GetTitanDifficultie(2);
                    if (titanDifficultie2 != null)
                    {
                        // The hero bonus is shown with a plus sign on a new line; for example,
                        // heros 20 inserts "\n+20" at {0}.
                        Text_BraveTitle.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"), $"\n+{titanDifficultie2.heros}");
                        Text_BraveContent.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"), $"\n{titanDifficultie2.titan}");
                    }

                    var titanDifficultie3 = HotSingleton<WorldBossModel>.Instance.GetTitanDifficultie(3);
                    if (titanDifficultie3 != null)
                    {
                        Text_ExtremeTitle.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"), $"\n+{titanDifficultie3.heros}");
                        // The extreme card's content is a fixed localized string with no titan
                        // value.
                        Text_ExtremeContent.text = LanguageManager.Instance.GetLanguageText("mythic_titan_buff_021");
                    }
                    break;
                case BottomToggleType.RANK:
                    RefresRankInfo();
                    break;
                case BottomToggleType.REWARD:
                    RefreshRewardInfo();
                    break;
                case BottomToggleType.RULES:
                    RefreshRulesInfo();
                    break;
            }
        }

        /// <summary>
        /// Points the rank list at the model's list for the top selection and refreshes the header.
        /// It then sizes the loop list using the alliance list count for ALLIANCES and the player
        /// list count otherwise.
        /// </summary>
        void RefresRankInfo()
        {
            switch (topToggleType)
            {
                case TopToggleType.ATTACKS:
                    RefreshTopRankInfo();
                    listRankInfo = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.rankings;
                    break;
                case TopToggleType.TOTALS:
                    RefreshTopRankInfo();
                    listRankInfo = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.rankings;
                    break;
                case TopToggleType.ALLIANCES:
                    RefreshTopRankInfo();
                    listAllianceRankInfo = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.rankings;
                    break;
                default:
                    break;
            }

            // The first call initialises the view with OnRankItemByIndex as row builder; later
            // calls reset the count and redraw the rows already shown.
            if (LoopListView_Rank.isListViewInited)
            {
                if (topToggleType == TopToggleType.ALLIANCES)
                {
                    LoopListView_Rank.SetListItemCount(listAllianceRankInfo.Count, true);
                }
                else
                {
                    LoopListView_Rank.SetListItemCount(listRankInfo.Count, true);
                }
                LoopListView_Rank.RefreshAllShownItem();
            }
            else
            {
                LoopListView_Rank.InitListView(topToggleType == TopToggleType.ALLIANCES ? listAllianceRankInfo.Count : listRankInfo.Count, OnRankItemByIndex);
            }
        }

        /// <summary>
        /// Picks the rank reward config rows whose type matches the top selection: 1 for ATTACKS, 2
        /// for TOTALS, 3 for ALLIANCES. List.FindAll builds a new list on each call, so
        /// myRewardsInfo never aliases the config array.
        /// </summary>
        void RefreshRewardInfo()
        {
            switch (topToggleType)
            {
                case TopToggleType.ATTACKS:
                    RefreshTopRankInfo();
                    myRewardsInfo = HotConfMythicTitanRank.array.FindAll(item =>
                    {
                        return item.type == 1;
                    });
                    break;
                case TopToggleType.TOTALS:
                    RefreshTopRankInfo();
                    myRewardsInfo = HotConfMythicTitanRank.array.FindAll(item =>
                    {
                        return item.type == 2;
                    });
                    break;
                case TopToggleType.ALLIANCES:
                    RefreshTopRankInfo();
                    myRewardsInfo = HotConfMythicTitanRank.array.FindAll(item =>
                    {
                        return item.type == 3;
                    });
                    break;
                default:
                    break;
            }

            // Emptied before the rebuild. OnAwardItemByIndex adds scripts back as the view
            // recreates its rows, so OnUpdate refreshes only rows from this build.
            listRewardInfo.Clear();
            // On the first call the view is created with OnAwardItemByIndex as builder; after that
            // only the count changes and the shown rows are redrawn.
            if (LoopListView_Awards.isListViewInited)
            {
                LoopListView_Awards.SetListItemCount(myRewardsInfo.Count, true);
                LoopListView_Awards.RefreshAllShownItem();
            }
            else
            {
                LoopListView_Awards.InitListView(myRewardsInfo.Count, OnAwardItemByIndex);
            }
        }

        void RefreshRulesInfo()
        {
            // The text starts with a newline and adds four localized rule paragraphs, each
            // followed by a blank line.
            StringBuilder stringBuilder = new StringBuilder("\n");
            //第1个点
            stringBuilder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_rules_01")).Append("\n\n");
            //第2个点
            stringBuilder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_rules_02")).Append("\n\n");
            //第3个点
            stringBuilder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_rules_03")).Append("\n\n");
            //第4个点
            stringBuilder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_rules_04")).Append("\n\n");
            Text_Rule.text = stringBuilder.ToString();

            // The rules tab still shows the top header, so it is refreshed for any real top
            // selection; NONE leaves it as is.
            switch (topToggleType)
            {
                case TopToggleType.ATTACKS:
                    RefreshTopRankInfo();
                    break;
                case TopToggleType.TOTALS:
                    RefreshTopRankInfo();
                    break;
                case TopToggleType.ALLIANCES:
                    RefreshTopRankInfo();
                    break;
                default:
                    break;
            }
        }
        void RefreshTopRankInfo()
        {
            // Fills the header above the list tabs. ATTACKS and TOTALS share Rect_TopInfo and
            // differ only in the rank and score source and the damage title. ALLIANCES swaps in
            // the alliance header.
            switch (topToggleType)
            {
                case TopToggleType.ATTACKS:
                    Rect_TopInfo.SetActive(true);
                    Rect_AllianceRankTopInfo.SetActive(false);

                    Text_DesignRankTitle.text = LanguageManager.Instance.GetLanguageText("event_quest_rank_001");
                    Text_DesignRankNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfRank.ToString() : "-";

                    Text_DesignDamageTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_best_attack");
                    Text_DesignDamageNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfScore > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakRank.selfScore.ToString("N0") : "-";
                    break;
                case TopToggleType.TOTALS:
                    Rect_TopInfo.SetActive(true);
                    Rect_AllianceRankTopInfo.SetActive(false);

                    Text_DesignRankTitle.text = LanguageManager.Instance.GetLanguageText("event_quest_rank_001");
                    Text_DesignRankNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfRank.ToString() : "-";

                    Text_DesignDamageTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_total_damage");
                    Text_DesignDamageNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfScore > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.attakTotalRank.selfScore.ToString("N0") : "-";
                    break;
                case TopToggleType.ALLIANCES:
                    Rect_TopInfo.SetActive(false);
                    Rect_AllianceRankTopInfo.SetActive(true);
                    // The alliance rank button is enabled only when the player has an alliance,
                    // that is, when its Id is non-zero. OnAllianceRankClick checks the same
                    // condition again.
                    GameButton_AllianceRank.SetButtonEnable(Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0);

                    Text_DesignAllianceRankTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_your_alliance_ranking");
                    Text_DesignAllianceRankNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank.ToString() : "-";

                    Text_DesignAllianceDamageTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_total_damage");
                    Text_DesignAllianceDamageNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueScore > 0 ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueScore.ToString("N0") : "-";
                    break;
                default:
                    break;
            }
        }

        private void RefreshTime()
        {
            if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
            {
                // EndTime is in milliseconds, so it is divided by 1000 before the current
                // timestamp is subtracted, giving seconds left. For example, EndTime 90,000,000
                // and now 0 give 90,000 s, which is 25 hours.
                var cur_day_time = (int)(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.EndTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // The energy reset countdown shows only when energy is at or below zero and more
                // than one full day of the boss remains. At 90,000 s it shows; at 80,000 s the
                // text is cleared.
                if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy <= 0 && cur_day_time > daySeconds)
                {
                    RefreshEnergyTime();
                }
                else
                {
                    Text_WorldBossEnergyTime.text = string.Empty;
                }

                // Once the boss has ended (0 or fewer seconds left), Text_Time keeps its last
                // text.
                if (cur_day_time > 0)
                {
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("titan_escaped_time_desc_001") + TimeHelper.ToTimeText4(cur_day_time);
                }
            }
        }

        private void RefreshEnergyTime()
        {
            int interval = 0;

            // Works out seconds until the next daily reset. If stampDay is still ahead of now, the
            // countdown runs to stampDay; otherwise it runs to stampDay plus one day.
            if (stampDay > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp)
            {
                interval = stampDay - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            }
            else
            {
                // For example, with stampDay at midnight and now at 10:00, the result is 86400 −
                // 36000 = 50400 s, which is 14 hours.
                interval = daySeconds - (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - stampDay);
            }

            Text_WorldBossEnergyTime.text = TimeHelper.ToTimeText4(interval);

            // A negative interval, meaning stampDay is more than a day old, still prints the time
            // text but skips the energy refresh and the reset.
            if (interval >= 0)
            {
                Text_WorldBossEnergy.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy.ToString();

                if (interval == 0)
                {
                    int dailyEnergy = int.Parse(ConfConstants.Get("INIT_TOKEN_MYTHIC_TITAN").value);
                    // At exactly zero, the shared model's energy is raised in place by the daily
                    // constant, so other readers of mSCWorldBossMainInfo see the new value.
                    // stampDay then moves to the current server midnight, starting the next day's
                    // countdown.
                    HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy += dailyEnergy;
                    InitTokenUI();
                    stampDay = CheckServerTime();
                }
            }
        }

        private void OnUpdate()
        {
            // Work runs only on frames whose frameCount is a multiple of 15, about four times a
            // second at 60 fps.
            if (Time.frameCount % 15 != 0) return;

            RefreshTime();

            // The battle tab polls global damage and the reward tab refreshes drops. Rank and
            // rules tabs get only the time refresh above.
            if (bottomToggleType == BottomToggleType.BATTLE)
            {
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - timeDamageRemain >= timeRefreshBossDamaged)
                {
                    // The timestamp is taken before the request, so a slow reply does not trigger
                    // a new request on every sampled frame. RefreshGlobalDamage, bound to
                    // ApplicationCMD_UPDATE_WORLDBOSS_DAMAGE, repaints the total.
                    timeDamageRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    HotSingleton<WorldBossModel>.Instance.CSGetWorldBossGlobalDamage();
                }
            }
            else if (bottomToggleType == BottomToggleType.REWARD)
            {
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - timeRemain >= timeRefreshReward)
                {
                    timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    // Every timeRefreshReward seconds, each gathered reward row script re-reads
                    // its drops.
                    for (int i = 0; i < listRewardInfo.Count; i++)
                    {
                        listRewardInfo[i].RefreshDropsInfo();
                    }
                    for (int i = 0; i < listRewardAllianceInfo.Count; i++)
                    {
                        listRewardAllianceInfo[i].RefreshDropsInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Also bound to the ApplicationCMD_REFRESH_TOKEN notification, so the gem count follows
        /// external changes while the window is open.
        /// </summary>
        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// Bound to ApplicationCMD_UPDATE_WORLDBOSS_DAMAGE. The total uses the same N0 grouping as
        /// the rank scores.
        /// </summary>
        private void RefreshGlobalDamage()
        {
            Text_TotalBossDamagedNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.globalDamage.ToString("N0");
        }


        private LoopListViewItem2 OnRankItemByIndex(LoopListView2 listView, int index)
        {
            // Out-of-range indexes return null, with the bound taken from whichever list the
            // current top selection uses.
            int count = topToggleType == TopToggleType.ALLIANCES ? listAllianceRankInfo.Count : listRankInfo.Count;
            if (index < 0 || index >= count) return null;

            // The mask is off while the row is created and bound, then switched back on and its
            // range recomputed with the new row in place.
            uiMask.enabled = false;
            LoopListViewItem2 item = null;
            // Alliance rows use the WorldBossAllianceRankItem prefab and player rows use
            // WorldBossRankItem. The prefab name is the component type's name.
            if (topToggleType == TopToggleType.ALLIANCES)
            {
                item = listView.NewListViewItem(typeof(WorldBossAllianceRankItem).Name);
                WorldBossAllianceRankItem script = WorldBossAllianceRankItem.GetByComponent(item.gameObject);
                HotMsg.DWorldBossLeagueRankingInfo allianceMonthRankingInfo = listAllianceRankInfo[index];
                // Clicking an alliance row opens that alliance's info window with the id the row
                // reports.
                script.SetData(m_QuestInfo, allianceMonthRankingInfo, (id) =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param()
                    {
                        AllianceId = id,
                        AllianceInfoType = AllianceInfoType.None
                    }, null);
                });
            }
            else
            {
                item = listView.NewListViewItem(typeof(WorldBossRankItem).Name);
                WorldBossRankItem script = WorldBossRankItem.GetByComponent(item.gameObject);
                HotMsg.DWorldBossHumanRankingInfo humanMonthRankingInfo = listRankInfo[index];
                script.SetData(m_QuestInfo, humanMonthRankingInfo, () =>
                {
                    // The team id is read when the row is clicked, not when it is built.
                    int teamId = HotSingleton<WorldBossModel>.Instance.GetTeamIDByActiveInfo();
                    // The player's own row opens the player info window in FromWorldBoss mode, and
                    // other players' rows open it in FromWorldBossOther mode.
                    if (humanMonthRankingInfo.id == PlayerModel.Instance.ID)
                    {
                        //自己的
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                        {
                            targetId = humanMonthRankingInfo.id,
                            teamId = teamId,
                            isRobot = false, OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromWorldBoss
                        });
                    }
                    else
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                        {
                            targetId = humanMonthRankingInfo.id,
                            teamId = teamId,
                            isRobot = false,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromWorldBossOther
                        });
                    }
                });
            }
            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

        private LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            // Null is returned when no reward list has been built yet or the index is out of
            // range.
            if (index < 0 || myRewardsInfo == null || index >= myRewardsInfo.Count) return null;
            // Alliance reward rows get status 1 and the other selections get 0.
            int status = topToggleType == TopToggleType.ALLIANCES ? 1 : 0;
            LoopListViewItem2 item = listView.NewListViewItem("WorldBossBoxRewardItem");
            WorldBossBoxRewardItemScript script = WorldBossBoxRewardItemScript.GetByComponent(item.gameObject);
            // Kept so OnUpdate can refresh this row's drops later.
            listRewardInfo.Add(script);
            // The achieved level uses onceRewardLevel for ATTACKS and totalRewardLevel for both
            // TOTALS and ALLIANCES.
            var achievedLevel = topToggleType == TopToggleType.ATTACKS ?
                    HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.onceRewardLevel :
                    HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.totalRewardLevel;
            script.SetItemData(myRewardsInfo[index], index, achievedLevel, status);
            return item;
        }


        protected override void OnClose()
        {
            base.OnClose();

            // Undoes the subscription from OnOpen so the closed window no longer polls or
            // refreshes.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            // Clears the range that OnRankItemByIndex set up on the rank viewport mask.
            uiMask.ClearRange();
            RemoveListener();
        }

        private void Init()
        {
            // Each field is resolved by its path under the window root. Paths must match the
            // prefab hierarchy exactly.
            GameButton_Close = FindChildComponent<GameButton>("Rect_UI/Rect_Top/GameButton_Close");
            GameButton_WorldBossEnergy = FindChildComponent<GameButton>("Rect_UI/Rect_Top/Rect_WorldBossEnergy");
            Image_WorldBossEnergyIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyIcon");
            Text_WorldBossEnergy = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyBg/Text_WorldBossEnergyNum");
            GameButton_CautiouBattle = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Cautious/GameButton_CautiousBattle");
            GameButton_BraveBattle = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Brave/GameButton_BraveBattle");
            GameButton_ExtremeBattle = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Extreme/GameButton_ExtremeBattle");

            // Image_BG, the boss background inside Rect_BossSpine, is a different widget from
            // Image_Bg under Rect_Top.
            Image_BG = FindChildComponent<Image>("Rect_BossSpine/Image_Bg");
            Text_ButtonCatious = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Cautious/GameButton_CautiousBattle/Text");
            Text_ButtonBrave = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Brave/GameButton_BraveBattle/Text");
            Text_ButtonExtreme = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Extreme/GameButton_ExtremeBattle/Text");
            Text_CautiouTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Cautious/Text_CautiousTitle");
            Text_CautiouContent = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Cautious/Text_CautiousContent");
            Text_BraveTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Brave/Text_BraveTitle");
            Text_BraveContent = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Brave/Text_BraveContent");
            Text_ExtremeTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Extreme/Text_ExtremeTitle");
            Text_ExtremeContent = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/Rect_Extreme/Text_ExtremeContent");
            Text_WorldBossEnergyTime = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyBg/Text_WorldBossEnergyTime");

            Text_BossName = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Text_Name");
            Text_BossDesc0 = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Text_Desc1");
            Text_BossDesc1 = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Text_Desc2");

            Text_TotalBossDamagedNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_Damagement/Text_TotalBossDamagedNum");
            Text_BestAttackRankNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_BestAttackRankNum");
            Text_BestAttackNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_BestAttackNum");
            Text_TotalDamageRank = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_TotalDamageRankNum");
            Text_TotalDamageNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_TotalDamageNum");
            Text_AllianceDamageRank = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_TotalAllanceDamageRankNum");
            Text_AllianceTotalDamageNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_RankInfo/Text_TotalAllanceDamageNum");

            Rect_TopInfo = FindChild("Rect_UI/Rect_Top/Image_Toggle/Rect_TopInfo");
            Rect_AllianceRankTopInfo = FindChild("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo");
            Text_DesignRankTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopRank/Text_RankTitle");
            Text_DesignRankNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopRank/Text_RankNum");
            Text_DesignDamageTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopDamage/Text_DamageTitle");
            Text_DesignDamageNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopDamage/Text_DamageNum");
            Text_DesignAllianceRankTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo/Rect_TopRank/Text_RankTitle");
            Text_DesignAllianceRankNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo/Rect_TopRank/Text_RankNum");
            Text_DesignAllianceDamageTitle = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo/Rect_TopDamage/Text_DamageTitle");
            Text_DesignAllianceDamageNum = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo/Rect_TopDamage/Text_DamageNum");
            GameButton_AllianceRank = FindChildComponent<GameButton>("Rect_UI/Rect_Top/Image_Toggle/Rect_AllianceRankTopInfo/GameButton_AllianceRank");
            GameButton_Tip1 = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Text_Desc1/GameButton_Tip1");
            GameButton_Tip2 = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Text_Desc2/GameButton_Tip2");
            GameButton_SpecialSkillTip1 = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Rect_SpecialSkill/Image_Bg1/GameButton_SkillTip1");
            GameButton_SpecialSkillTip2 = FindChildComponent<GameButton>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Rect_SpecialSkill/Image_Bg2/GameButton_SkillTip2");

            // These skill images are looked up on the same nodes as the two special-skill tip
            // buttons.
            Image_SpecialSkill_Left = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Rect_SpecialSkill/Image_Bg1/GameButton_SkillTip1");
            Image_SpecialSkill_Right = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Rect_SpecialSkill/Image_Bg2/GameButton_SkillTip2");

            // Shown only on the battle tab, together with Rect_Fight.
            Rect_BossSpine = FindChild("Rect_BossSpine");

            //战斗界面
            Rect_Fight = FindChild("Rect_UI/Rect_Fight");
            Rect_Attribute = FindChild("Rect_UI/Rect_Fight/Rect_Bottom/Rect_BossInfo/Rect_Atrribute");

            Image_Toggle = FindChild("Rect_UI/Rect_Top/Image_Toggle");
            Toggle_Menus = FindChild("Rect_UI/Rect_Top/Toggle_Menus");

            // The boss model is instantiated under this content node, which ShowBoss clears and
            // positions.
            Rect_BodyParent = FindChild("Rect_BossSpine/Image_Bg/Rect_BodyParent/Viewport/Content");
            Rect_EffectParent = FindChild("Rect_BossSpine/Rect_EffectParent");

            Rect_MaskTop = FindChild("Rect_UI/Image_MaskTop");
            Rect_MaskBottom = FindChild("Rect_UI/Image_MaskBottom");

            GameButton_Gem = FindChildComponent<GameButton>("Rect_UI/Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_UI/Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_Gem/Text_GemNum");

            Image_Bg = FindChildComponent<Image>("Rect_UI/Rect_Top/Image_Bg");
            #region 时间提示容器查找
            Rect_Time = FindChild("Rect_UI/Rect_Top/Rect_Time");
            Text_DescReward = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_Time/Image_Bg/Text_DescTime");

            Rect_LayoutTime = FindChild("Rect_UI/Rect_Top/Rect_Time/Image_Bg/Layout_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            #endregion
            #region 标题和美工
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Image_Title/Text_Title");
            Image_Title = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_Top/Image_Title");

            Toggle_Attacks = FindChildComponent<Toggle>("Rect_UI/Rect_Top/Toggle_Menus/Content/Toggle_Attacks");
            Toggle_Totals = FindChildComponent<Toggle>("Rect_UI/Rect_Top/Toggle_Menus/Content/Toggle_Totals");
            Toggle_Alliances = FindChildComponent<Toggle>("Rect_UI/Rect_Top/Toggle_Menus/Content/Toggle_Alliances");

            Toggle_Battle = FindChildComponent<Toggle>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item1");
            Toggle_Rank = FindChildComponent<Toggle>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item2");
            Toggle_Reward = FindChildComponent<Toggle>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item3");
            Toggle_Rule = FindChildComponent<Toggle>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item4");

            Image_BattleBg = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item1/Background");
            Image_RankBg = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item2/Background");
            Image_RewardBg = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item3/Background");
            Image_RuleBg = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item4/Background");

            Image_BattleIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item1/Background/Icon");
            Image_RankIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item2/Background/Icon");
            Image_RewardIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item3/Background/Icon");
            Image_RuleIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item4/Background/Icon");
            #endregion
            #region 排行
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_Score/Score/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Top/Rect_Score/Ranking/Value");
            Rect_Level = FindChild("Rect_UI/Rect_Level");
            LoopListView_Level = FindChildComponent<LoopListView2>("Rect_UI/Rect_Level");
            // The rank panel and its loop list are on the same node, as are the awards panel and
            // its list.
            Rect_Rank = FindChild("Rect_UI/Rect_Ranks");
            LoopListView_Rank = FindChildComponent<LoopListView2>("Rect_UI/Rect_Ranks");
            Rect_RankLoading = FindChild("Rect_UI/Rect_Ranks/Rect_RankLoading");
            #endregion
            #region 奖励界面
            Rect_Awards = FindChild("Rect_UI/Rect_Awards");
            LoopListView_Awards = FindChildComponent<LoopListView2>("Rect_UI/Rect_Awards");
            #endregion
            #region 规则
            Rect_Rules = FindChild("Rect_UI/Rect_Rules");
            Text_Rule = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_Rules/Scroll View/Viewport/Text");
            #endregion
            // The mask on the rank list viewport, driven by OnRankItemByIndex and OnClose.
            uiMask = FindChildComponent<UIMask>("Rect_UI/Rect_Ranks/Viewport");

            // Children Image0 to Image4 become keys 1 to 5. Dictionary.Add throws on a duplicate
            // key, so Init must not run twice on one instance.
            for (int i = 0; i < 5; i++)
            {
                dicAttribute.Add(i + 1, FindChild(string.Format("Image{0}", i), Rect_Attribute));
            }

            // Top listeners act only when a toggle turns on. Comparing with remainTopToggleType
            // skips a redraw when the same selection is picked again, and the record is updated
            // only after the redraw.
            Toggle_Attacks.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    topToggleType = TopToggleType.ATTACKS;
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });

            Toggle_Totals.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    topToggleType = TopToggleType.TOTALS;
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });

            Toggle_Alliances.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    topToggleType = TopToggleType.ALLIANCES;
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });

            // Bottom listeners compare with remainBottomToggleType, which RefreshShowUI itself
            // records, so re-selecting the shown tab does not redraw.
            Toggle_Battle.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    bottomToggleType = BottomToggleType.BATTLE;
                    if (bottomToggleType != remainBottomToggleType)
                    {
                        OnToggleClick();
                    }
                }
            });

            Toggle_Rank.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    bottomToggleType = BottomToggleType.RANK;
                    if (bottomToggleType != remainBottomToggleType)
                    {
                        OnToggleClick();
                    }
                }
            });

            Toggle_Reward.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    bottomToggleType = BottomToggleType.REWARD;
                    if (bottomToggleType != remainBottomToggleType)
                    {
                        OnToggleClick();
                    }
                }
            });

            // The Rule listener redraws every time it turns on, with no comparison against the
            // previous tab.
            Toggle_Rule.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    bottomToggleType = BottomToggleType.RULES;
                    OnToggleClick();
                }
            });
            // new Material(...) makes a copy of the battle icon's material while it is still the
            // prefab's own, before OnOpen can grey it.
            oldMaterial = new Material(Image_BattleIcon.material);
            // The gray material is shared and not copied, so it is assigned as is.
            materialGray = AssetItemManager_FirstLoad.Instance.GrayMaterial;
            
        }
        /// <summary>
        /// Last tabs drawn. Both start as NONE, so the first real selection always counts as a
        /// change.
        /// </summary>
        BottomToggleType remainBottomToggleType;
        TopToggleType remainTopToggleType;

        /// <summary>
        /// Listeners are added as method groups, which lets RemoveListener take off the same
        /// delegates.
        /// </summary>
        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_WorldBossEnergy.onEnableClick.AddListener(OnWorldBossEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);

            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_CautiouBattle.onEnableClick.AddListener(OnCautiousBattleClick);
            GameButton_BraveBattle.onEnableClick.AddListener(OnBraveBattleClick);
            GameButton_ExtremeBattle.onEnableClick.AddListener(OnExtremeBattleClick);
            GameButton_Tip1.onEnableClick.AddListener(OnTip1Click);
            GameButton_Tip2.onEnableClick.AddListener(OnTip2Click);
            GameButton_SpecialSkillTip1.onEnableClick.AddListener(OnSpecialSkillTip1Click);
            GameButton_SpecialSkillTip2.onEnableClick.AddListener(OnSpecialSkillTip2Click);
            GameButton_AllianceRank.onEnableClick.AddListener(OnAllianceRankClick);

            // Notifications keep the gem count, the global damage and the whole tab current while
            // open; RemoveListener unbinds them.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_WORLDBOSS_DAMAGE", RefreshGlobalDamage);
            NotificationManager.Instance.Add("ApplicationCMD_WORLD_BOSS_REFRESH_UI", RefreshShowInfo);
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_WorldBossEnergy.onEnableClick.RemoveListener(OnWorldBossEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);

            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_CautiouBattle.onEnableClick.RemoveListener(OnCautiousBattleClick);
            GameButton_BraveBattle.onEnableClick.RemoveListener(OnBraveBattleClick);
            GameButton_ExtremeBattle.onEnableClick.RemoveListener(OnExtremeBattleClick);
            GameButton_Tip1.onEnableClick.RemoveListener(OnTip1Click);
            GameButton_Tip2.onEnableClick.RemoveListener(OnTip2Click);
            GameButton_SpecialSkillTip1.onEnableClick.RemoveListener(OnSpecialSkillTip1Click);
            GameButton_SpecialSkillTip2.onEnableClick.RemoveListener(OnSpecialSkillTip2Click);
            GameButton_AllianceRank.onEnableClick.RemoveListener(OnAllianceRankClick);

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_UPDATE_WORLDBOSS_DAMAGE", RefreshGlobalDamage);
            NotificationManager.Instance.Remove("ApplicationCMD_WORLD_BOSS_REFRESH_UI", RefreshShowInfo);
        }

        /// <summary>
        /// Marks this window as full-screen to the UIWindow base.
        /// </summary>
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        void OnCloseClick()
        {
            WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
        }

        private void OnWorldBossEnergyClick()
        {
            // The tip is anchored at a fixed world-space offset from the energy button's position.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("mythic_titan_energy"), LanguageManager.Instance.GetLanguageText("mythic_titan_energy_tips"), new Vector2(GameButton_WorldBossEnergy.transform.position.x, GameButton_WorldBossEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        /// <summary>
        /// 粉钻
        /// </summary>
        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnGemAddClick()
        {
            // Opens the shop on its gem page through WindowMemoryManager, passing this window's id
            // and Data.
            WindowMemoryManager.ShowWindow(WindowID.WindowID_WorldBoss, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem
            });
        }

        /// <summary>
        /// The three battle buttons differ only in the grade, 1, 2 or 3. Each stores the grade in
        /// the model, opens team editing with that difficulty and the teamId from current active
        /// info, and then hides this window.
        /// </summary>
        void OnCautiousBattleClick()
        {
            // Stored in the model before the team editor opens.
            HotSingleton<WorldBossModel>.Instance.mDifficultGrade = 1;
            WindowManager.ShowWindow(
                WindowID.WindowID_EditTeamWorldBoss,
                new EditTeamParamWorldBoss()
                {
                    difficulty = 1,
                    isFillItem = true,
                    teamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId
                });

            WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
        }

        void OnBraveBattleClick()
        {
            HotSingleton<WorldBossModel>.Instance.mDifficultGrade = 2;
            WindowManager.ShowWindow(
                WindowID.WindowID_EditTeamWorldBoss,
                new EditTeamParamWorldBoss()
                {
                    difficulty = (int)2,
                    isFillItem = true,
                    teamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId
                });

            WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
        }

        void OnExtremeBattleClick()
        {
            HotSingleton<WorldBossModel>.Instance.mDifficultGrade = 3;
            WindowManager.ShowWindow(
                WindowID.WindowID_EditTeamWorldBoss,
                new EditTeamParamWorldBoss()
                {
                    difficulty = (int)3,
                    isFillItem = true,
                    teamId = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId
                });

            WindowManager.HideWindow(WindowID.WindowID_WorldBoss);
        }

        private void OnSpecialSkillTip1Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("mythic_titan_guardians_name"), LanguageManager.Instance.GetLanguageText("mythic_titan_guardians_tips"), new Vector2(GameButton_SpecialSkillTip1.transform.position.x - 0.4f, GameButton_SpecialSkillTip1.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnSpecialSkillTip2Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("mythic_titan_item_interference"), LanguageManager.Instance.GetLanguageText("mythic_titan_item_interference_tips"), new Vector2(GameButton_SpecialSkillTip2.transform.position.x - 0.4f, GameButton_SpecialSkillTip2.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnAllianceRankClick()
        {
            // Works only for a player in an alliance. It sends the league rank request for the
            // current boss activity and the player's alliance, then opens the alliance rank window
            // through WindowMemoryManager.
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
            {
                HotNet.Send(new CSWorldBossLeagueRankInfo
                {
                    activityId = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.Id,
                    leagueId = Singleton<AllianceModel>.Instance.MyAllianceInfo.Id
                }, true);
                WindowMemoryManager.ShowWindow(WindowID.WindowID_WorldBoss, Data, WindowID.WindowID_QuestAllianceRank, null);
            }
        }

        private void OnTip1Click()
        {
            // Needs both configs, as the battle texts do; otherwise the click does nothing.
            if (confMythicTitanActive!=null && _confMonster != null)
            {
                var skill = ConfSkill.Get(_confMonster.specialSkill);
                StringBuilder strBudiler = new StringBuilder();
                if (skill != null)
                {
                    // Friendly impacts are listed first and enemy impacts after them, one
                    // localized description per line.
                    List<int> impacts = new List<int>();
                    impacts.AddRange(skill.impactFriend);
                    impacts.AddRange(skill.impactEnemy);
                    for (int i = 0; i < impacts.Count; i++)
                    {
                        var impact = ConfImpact.Get(impacts[i]);
                        if (impact != null)
                        {
                            strBudiler.Append(LanguageManager.Instance.GetLanguageText(impact.impactDes)).Append("\n");
                        }
                    }
                    // The impact whose id is specialSkill × 10 supplies a rate; for example,
                    // specialSkill 1234 looks up impact 12340.
                    ConfImpact skills = ConfImpact.Get(_confMonster.specialSkill * 10);
                    string name = "";
                    if (skills != null)
                    {
                        // rate[0] fills {0} across the whole combined text. string.Format throws
                        // if the descriptions use a placeholder beyond {0}.
                        name = string.Format(strBudiler.ToString(), skills.rate[0]);
                    }
                    else
                    {
                        name = strBudiler.ToString();
                    }
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(skill.name), name, new Vector2(GameButton_Tip1.transform.position.x - 0.4f, GameButton_Tip1.transform.position.y - 0.7f), 0.5f, false);
                }

            }
        }

        private void OnTip2Click()
        {
            if (confMythicTitanActive != null && _confMonster != null)
            {
                var skill = ConfSkill.Get(_confMonster.defSkill);
                StringBuilder stringBuilder = new StringBuilder();
                if (skill != null)
                {
                    List<int> impacts = new List<int>();
                    impacts.AddRange(skill.impactFriend);
                    impacts.AddRange(skill.impactEnemy);
                    for (int i = 0; i < impacts.Count; i++)
                    {
                        var impact = ConfImpact.Get(impacts[i]);
                        // Unlike OnTip1Click, this skips impacts with an empty description and
                        // applies no rate formatting to the defence skill text.
                        if (impact != null && !string.IsNullOrEmpty(impact.impactDes))
                        {
                            stringBuilder.Append(LanguageManager.Instance.GetLanguageText(impact.impactDes)).Append("\n");
                        }
                    }
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(skill.name), stringBuilder.ToString(), new Vector2(GameButton_Tip2.transform.position.x - 0.4f, GameButton_Tip2.transform.position.y - 0.7f), 0.5f, false);
                }
            }
        }
    }
}
