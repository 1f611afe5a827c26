/*
 * Holds one quest or event entry on the quest map and answers every question the UI asks about it.
 * SetQuestInfo or SetNewbieQuestData fill the identity fields from a server message. They then
 * rebuild the private passed-level lists, score, reward and rank dictionaries through the Set
 * helpers. Read-only properties turn MainType into a config row: ConfActiveList for
 * active-level-style types, ConfMonthShow for race, tower and family types. From that row they
 * pick names, sprites, colours and story ids. The Cur*State properties compare the quest's
 * millisecond start and end times with PlayerInfoModel's current timestamp, adding config delays,
 * to find the current phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Stopwatch = System.Diagnostics.Stopwatch;

using HotMsg;

namespace Hot_Project
{
    /// <summary>
    /// Mutable model object with no constructor logic; every list and dictionary starts empty and
    /// is filled later by the SetQuestInfo overloads and the Set* methods.
    /// </summary>
    public class QuestInfo
    {
        /// <summary>
        /// Activity serial number; the server overload copies refresh.activitySN here, and
        /// GetNewPveTotalChestScore and GetChestScoreList match it against rewardGroup.
        /// </summary>
        public int Id;
        /// <summary>
        /// Drives almost every switch below; a type missing from a switch gets that property's
        /// default (null, empty string, white or 0).
        /// </summary>
        public QuestMainType MainType;
        /// <summary>
        /// Key for ConfActiveList and for QuestMapModel.GetQuestLevelInfos; a value of 100 makes
        /// IsNewbieQuest true.
        /// </summary>
        public int SubType;
        public int Level;
        public int DifficultType;
        /// <summary>
        /// Key for ConfMonthShow, which supplies names, icons, colours and story ids for MonthRace,
        /// NewPVE, FamilyQuest and the tower types.
        /// </summary>
        public int MonthShowSn;
        /// <summary>
        /// Key for ConfActiveCoordinate, which Pos reads.
        /// </summary>
        public int CoordinateId;
        public int NormalLevelId;
        public int HardLevelId;
        public int LegendaryActiveId;
        
        /// <summary>
        /// Milliseconds; the state properties divide by 1000 before comparing with
        /// PlayerInfoModel.CurrentTimestamp.
        /// </summary>
        public long StartTime;
        public long EndTime;

        /// <summary>
        /// The four familyQuest fields are written by SetFamilyQuestRankData; the two ranks come
        /// from the ranking message's myrank for alliance and player rankings.
        /// </summary>
        public long familyQuestAllianceScore;
        public bool familyQuestJoinAlliance;
        public int familyQuestAllianceRank;
        public int familyQuestPlayerRank;
        
        public int ReadyTime
        {
            get
            {
                // Returns 0 when the constant row is missing; a value that is not an integer
                // string makes int.Parse throw.
                if (ConfConstants.Get("MONTH_QUEST_START_SHOW_TIME") != null)
                {
                    return int.Parse(ConfConstants.Get("MONTH_QUEST_START_SHOW_TIME").value);
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public int EndWaitTime
        {
            get
            {
                // Only MonthRace, FamilyQuest and NewPVE have a key here; CurMonthRaceState is the
                // only caller shown, and it uses only those three types.
                string id = "";
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        id = "MONTH_QUEST_END_SHOW_TIME";
                        break;
                    case QuestMainType.FamilyQuest:
                        id = "WILD_QUEST_END_SHOW_TIME";
                        break;
                    case QuestMainType.NewPVE:
                        id = "SINGLE_SEASONAL_QUEST_END_SHOW_DELAY_TIME";
                        break;
                }
                
                // Seconds added to the end stamp in CurMonthRaceState; the phase counts as over
                // once this window has passed.
                if (ConfConstants.Get(id) != null)
                {
                    return int.Parse(ConfConstants.Get(id).value);
                }
                else
                {
                    return 0;
                }
            }
        }
        
        /// <summary>
        /// Seconds after the end stamp before the phase moves from WaitAward to EndWait; it is
        /// compared in CurMonthRaceState.
        /// </summary>
        public int RewardDelayTime
        {
            get
            {
                string id = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        id = "MONTH_QUEST_REWARD_DELAY_TIME";
                        break;
                    case QuestMainType.FamilyQuest:
                        id = "WILD_QUEST_REWARD_DELAY_TIME";
                        break;
                    case QuestMainType.NewPVE:
                        id = "SINGLE_SEASONAL_QUEST_REWARD_DELAY_TIME";
                        break;
                }
                
                if (ConfConstants.Get(id) != null)
                {
                    return int.Parse(ConfConstants.Get(id).value);
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public int RequestTime
        {
            get
            {
                // Unlike EndWaitTime, every type other than FamilyQuest falls back to the
                // MONTH_QUEST key, so NewPVE and unrelated types share the month-race value.
                string id = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        id = "MONTH_QUEST_INITIATIVE_REQUEST_TIME";
                        break;
                    case QuestMainType.FamilyQuest:
                        id = "WILD_QUEST_INITIATIVE_REQUEST_TIME";
                        break;
                    default:
                        id = "MONTH_QUEST_INITIATIVE_REQUEST_TIME";
                        break;
                }
                
                if (ConfConstants.Get(id) != null)
                {
                    return int.Parse(ConfConstants.Get(id).value);
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public int RequestIntervalTime
        {
            get
            {
                // Same fallback as RequestTime: only FamilyQuest reads the WILD_QUEST interval
                // key.
                string id = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        id = "MONTH_QUEST_INITIATIVE_REQUEST_INTERVAL";
                        break;
                    case QuestMainType.FamilyQuest:
                        id = "WILD_QUEST_INITIATIVE_REQUEST_INTERVAL";
                        break;
                    default:
                        id = "MONTH_QUEST_INITIATIVE_REQUEST_INTERVAL";
                        break;
                }
                
                if (ConfConstants.Get(id) != null)
                {
                    return int.Parse(ConfConstants.Get(id).value);
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public MonthRaceState CurMonthRaceState
        {
            get
            {
                // None is returned for any MainType outside the three race-style types, without
                // touching the clock.
                MonthRaceState monthRaceState = MonthRaceState.None;
                if (MainType == QuestMainType.MonthRace || MainType == QuestMainType.NewPVE
                    || MainType == QuestMainType.FamilyQuest)
                {
                    int curStamp = PlayerInfoModel.Instance.CurrentTimestamp;
                    // Millisecond end time truncated to whole seconds to match CurrentTimestamp,
                    // which is an int here.
                    int endStamp = (int)(EndTime / 1000);
                    // Inclusive check: at exactly endStamp + EndWaitTime the quest is still inside
                    // the window and does not yet count as End.
                    if (endStamp + EndWaitTime >= curStamp)
                    {
                        int startStamp = (int)(StartTime / 1000);
                        // Example with start 1000 s, end 2000 s, EndWaitTime 600, RewardDelayTime
                        // 300: at 900 it is Ready, at 1500 Open, at 2100 WaitAward, at 2400
                        // EndWait, at 2601 End.
                        if (startStamp > curStamp)
                        {
                            monthRaceState = MonthRaceState.Ready;
                        }
                        else if (endStamp > curStamp)
                        {
                            monthRaceState = MonthRaceState.Open;
                        }
                        else if (endStamp + RewardDelayTime <= curStamp)
                        {
                            monthRaceState = MonthRaceState.EndWait;
                        }
                        else
                        {
                            // Between the end stamp and end + RewardDelayTime, exclusive of the
                            // upper bound.
                            monthRaceState = MonthRaceState.WaitAward;
                        }
                    }
                    else
                    {
                        monthRaceState = MonthRaceState.End;
                    }
                }
                
                return monthRaceState;
            }
        }
        
        /// <summary>
        /// The BT* properties mirror the month-race ones but always read TOWER_QUEST keys, whatever
        /// the MainType; each returns 0 when its row is missing.
        /// </summary>
        public int BTReadyTime
        {
            get
            {
                if (ConfConstants.Get("TOWER_QUEST_START_SHOW_TIME") != null)
                {
                    return int.Parse(ConfConstants.Get("TOWER_QUEST_START_SHOW_TIME").value);
                }
                return 0;
            }
        }
        
        public int BTEndWaitTime
        {
            get
            {
                if (ConfConstants.Get("TOWER_QUEST_END_SHOW_TIME") != null)
                {
                    return int.Parse(ConfConstants.Get("TOWER_QUEST_END_SHOW_TIME").value);
                }
                return 0;
            }
        }
        
        public int BTRewardDelayTime
        {
            get
            {
                if (ConfConstants.Get("TOWER_QUEST_REWARD_DELAY_TIME") != null)
                {
                    return int.Parse(ConfConstants.Get("TOWER_QUEST_REWARD_DELAY_TIME").value);
                }
                return 0;
            }
        }
        
        public int BTRequestTime
        {
            get
            {
                if (ConfConstants.Get("TOWER_QUEST_INITIATIVE_REQUEST_TIME") != null)
                {
                    return int.Parse(ConfConstants.Get("TOWER_QUEST_INITIATIVE_REQUEST_TIME").value);
                }
                return 0;
            }
        }
        
        public int BTRequestIntervalTime
        {
            get
            {
                if (ConfConstants.Get("TOWER_QUEST_INITIATIVE_REQUEST_INTERVAL") != null)
                {
                    return int.Parse(ConfConstants.Get("TOWER_QUEST_INITIATIVE_REQUEST_INTERVAL").value);
                }
                return 0;
            }
        }
        
        public BabylonTowerState CurBTState
        {
            get
            {
                // Same phase ladder as CurMonthRaceState, using the BT delay constants, for
                // BabylonTower and BabylonTowerNew only; all other types get None.
                BabylonTowerState CurBTState = BabylonTowerState.None;
                if (MainType == QuestMainType.BabylonTower || MainType == QuestMainType.BabylonTowerNew)
                {
                    int curStamp = PlayerInfoModel.Instance.CurrentTimestamp;
                    int endStamp = (int)(EndTime / 1000);
                    // Inclusive, as in the month-race version: at exactly endStamp + BTEndWaitTime
                    // the state is still AwardEnd rather than End.
                    if (endStamp + BTEndWaitTime >= curStamp)
                    {
                        int startStamp = (int)(StartTime / 1000);
                        if (startStamp > curStamp)
                        {
                            CurBTState = BabylonTowerState.Ready;
                        }
                        else if (endStamp > curStamp)
                        {
                            CurBTState = BabylonTowerState.Open;
                        }
                        else if (endStamp + BTRewardDelayTime <= curStamp)
                        {
                            CurBTState = BabylonTowerState.AwardEnd;
                        }
                        else
                        {
                            CurBTState = BabylonTowerState.AwardIng;
                        }
                    }
                    else
                    {
                        CurBTState = BabylonTowerState.End;
                    }
                }

                return CurBTState;
            }
        }
        /// <summary>
        /// World boss phase, taken from QuestMapModel's current boss info rather than this object's
        /// StartTime and EndTime.
        /// </summary>
        public WorldBossState CurWorldBossState
        {
            get
            {
                WorldBossState CurState = WorldBossState.None;
                // Needs both the WorldBoss type and a non-null CurWorldBossInfo; otherwise None.
                if (MainType == QuestMainType.WorldBoss &&
                    HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
                {
                    int curStamp = PlayerInfoModel.Instance.CurrentTimestamp;
                    // These three constants are parsed without a null check.
                    // MYTHIC_TITAN_START_SHOW_TIME is read here, but the ladder below does not use
                    // it.
                    int BossShowTime = int.Parse(ConfConstants.Get("MYTHIC_TITAN_START_SHOW_TIME").value);
                    int BossShowTime2 = int.Parse(ConfConstants.Get("MYTHIC_TITAN_END_SHOW_TIME").value);
                    int BossShowTime3 = int.Parse(ConfConstants.Get("MYTHIC_TITAN_REWARD_DELAY_TIME").value);
                    int EndStamp = (int)(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.EndTime / 1000);
                    int StartStamp = (int)(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.StartTime / 1000);
                    // Strict comparison, unlike the other two state properties: at exactly
                    // EndStamp + BossShowTime2 the boss is already End.
                    if (EndStamp + BossShowTime2 > curStamp)
                    {
                        if (StartStamp > curStamp)
                        {
                            CurState = WorldBossState.Ready;
                        }
                        else if (EndStamp > curStamp)
                        {
                            CurState = WorldBossState.Open;
                        }
                        else if (EndStamp + BossShowTime3 <= curStamp)
                        {
                            CurState = WorldBossState.AwardEnd;
                        }
                        else
                        {
                            CurState = WorldBossState.Awarding;
                        }
                    }
                    else
                    {
                        CurState = WorldBossState.End;
                    }
                }

                return CurState;
            }
        }
        
        public Sprite IconSprite
        {
            get
            {
                // Stays null for types outside both lists, when the config row is missing, or when
                // its icon string is empty.
                Sprite iconSprite = null;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null && !string.IsNullOrEmpty(ConfActiveList.icon))
                        {
                            // Tries the same asset name against a fixed sequence of icon types and
                            // stops at the first that loads; later types are asked only while the
                            // result is still null.
                            iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventTopImage, ConfActiveList.icon, m_needUnload); //限时关卡 章节顶部图

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventPopupImage, ConfActiveList.icon, m_needUnload); //章节底部图

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventPopupImageSmall, ConfActiveList.icon, m_needUnload);

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventCommanderPopup, ConfActiveList.icon, m_needUnload);//主角图

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.ActTopIcon, ConfActiveList.icon, m_needUnload);//主界面活动的顶部图标

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.ActTopUsageActIcon, ConfActiveList.icon, m_needUnload);

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventSlotGuideBg, ConfActiveList.icon, m_needUnload);//关卡副本按钮图标

                            if (iconSprite == null)
                                iconSprite = ReplaceAssetManager.LoadSprite(IconType.EventParameterRankChampionMainTowerEnginePanelBG, ConfActiveList.icon, m_needUnload);
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.NewPVE:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null && !string.IsNullOrEmpty(ConfMonthShow.icon))
                        {
                            // Month-style types use a single icon type with no fallback chain.
                            iconSprite = ReplaceAssetManager.LoadSprite(IconType.IconSprite, ConfMonthShow.icon, m_needUnload);
                        }
                        break;
                }
                return iconSprite;
            }
        }
        
        public Sprite IconBgSprite
        {
            get
            {
                Sprite iconBgSprite = null;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null && !string.IsNullOrEmpty(ConfActiveList.iconBg))
                        {
                            // Big-picture type first, then EventCommanderPopup as the only
                            // fallback.
                            iconBgSprite = ReplaceAssetManager.LoadSprite(IconType.UI_BigPic, ConfActiveList.iconBg, m_needUnload);

                            if (iconBgSprite == null)
                                iconBgSprite = ReplaceAssetManager.LoadSprite(IconType.EventCommanderPopup, ConfActiveList.iconBg, m_needUnload);
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.NewPVE:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null && !string.IsNullOrEmpty(ConfMonthShow.iconBg))
                        {
                            iconBgSprite = ReplaceAssetManager.LoadSprite(IconType.IconSprite, ConfMonthShow.iconBg, m_needUnload);
                        }
                        break;
                }
                return iconBgSprite;
            }
        }

        public Sprite IconFrameSprite
        {
            get
            {
                Sprite iconFrameSprite = null;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null 
                            && !string.IsNullOrEmpty(ConfActiveList.iconFrame))
                        {
                            // Frames exist only for the active-level-style types; month-style
                            // types always get null here.
                            iconFrameSprite = ReplaceAssetManager.LoadSprite(IconType.BtnImage, ConfActiveList.iconFrame, m_needUnload);
                            
                            if (iconFrameSprite == null)
                                iconFrameSprite = ReplaceAssetManager.LoadSprite(IconType.EventCommanderPopup, ConfActiveList.iconFrame, m_needUnload);
                        }
                        break;
                }
                return iconFrameSprite;
            }
        }

        public Sprite BtnBgSprite
        {
            get
            {
                // Button background is loaded from one icon type only, with no fallback.
                Sprite sprite = null;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null && !string.IsNullOrEmpty(ConfActiveList.btnImage))
                        {
                            sprite = ReplaceAssetManager.LoadSprite(IconType.BtnImage, ConfActiveList.btnImage, m_needUnload);
                        }
                        break;
                }
                return sprite;
            }
        }

        public string Name
        {
            get
            {
                // Name keys are localised through LanguageManager; InfiniteTower is handled here
                // but not by TitleBackColor or the story properties.
                string name = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null)
                        {
                            name = LanguageManager.Instance.GetLanguageText(ConfActiveList.name);
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.BabylonTower:
                    case QuestMainType.NewPVE:
                    case QuestMainType.BabylonTowerNew:
                    case QuestMainType.InfiniteTower:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null)
                        {
                            name = LanguageManager.Instance.GetLanguageText(ConfMonthShow.name);
                        }
                        break;
                }
                return name;
            }
        }
        
        public string ReadyName
        {
            get
            {
                // All three race-style types resolve the same text key, so the switch only decides
                // between that text and an empty string.
                string name = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_002");
                        break;
                    case QuestMainType.FamilyQuest:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_002");
                        break;
                    case QuestMainType.NewPVE:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_002");
                        break;
                }
                return name;
            }
        }
        
        public string QualityName
        {
            get
            {
                // Same pattern as ReadyName with a different key; other types get an empty string.
                string name = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.MonthRace:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_001");
                        break;
                    case QuestMainType.FamilyQuest:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_001");
                        break;
                    case QuestMainType.NewPVE:
                        name = LanguageManager.Instance.GetLanguageText("quest_mission_challenge_txt_001");
                        break;
                }
                return name;
            }
        }

        public Color TitleBackColor
        {
            get
            {
                // Because color is an out argument, TryParseHtmlString replaces the white default
                // even when parsing fails. White survives only for types outside both lists or
                // when the config row is null.
                Color color = Color.white;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null)
                        {
                            ColorUtility.TryParseHtmlString(ConfActiveList.backColor, out color);
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.BabylonTower:
                    case QuestMainType.NewPVE:
                    case QuestMainType.BabylonTowerNew:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null)
                        {
                            ColorUtility.TryParseHtmlString(ConfMonthShow.backColor, out color);
                        }
                        break;
                }
                return color;
            }
        }
        
        public string ButtonEffect
        {
            get
            {
                // Returns the raw effect string from the config row without loading anything;
                // other types get an empty string.
                string effect = string.Empty;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null)
                        {
                            effect = ConfActiveList.effect;
                        }
                        break;
                }
                return effect;
            }
        }

        public bool IsNewbieQuest
        {
            get
            {
                // SetNewbieQuestData sets SubType to 100, so objects it fills report true here.
                return SubType == 100;
            }
        }
        
        /// <summary>
        /// Starts at -1; nothing in this class reads or writes it again.
        /// </summary>
        public int tempIndex = -1;
        
        /// <summary>
        /// Copied from barrierInfo.isNew by the server overload of SetQuestInfo.
        /// </summary>
        public bool IsNew;

        /// <summary>
        /// Replaced by the message's list reference on each server refresh rather than copied.
        /// </summary>
        public List<int> rewardRecord = new List<int>();
        
        /// <summary>
        /// Level ids the player has passed; SetPassLevelId keeps it free of duplicates, and
        /// IsPassLevel and GetQuestLevelInfoDict read it.
        /// </summary>
        private List<int> m_IsPassLevelIds = new List<int>();
        
        /// <summary>
        /// Subset of passed levels whose QuestLevelInfo has IsLast set; IsCompleted checks it per
        /// difficulty.
        /// </summary>
        private List<QuestLevelInfo> m_IsLastPassLevelInfos = new List<QuestLevelInfo>();
        
        public int remainSpecialMonsterCount;
        
        /// <summary>
        /// One entry per level id; SetMonthLevelPassScore creates the entry or updates its current
        /// score.
        /// </summary>
        private Dictionary<int, MonthLevelPassScore> m_MonthLevelPassScoreDict = new Dictionary<int, MonthLevelPassScore>();
        
        /// <summary>
        /// Reward rows keyed by MonthRewardInfo.Id; the first row for an Id is kept and later
        /// duplicates are ignored.
        /// </summary>
        private Dictionary<int, MonthRewardInfo> m_MonthRewardInfoDict = new Dictionary<int, MonthRewardInfo>();
        
        /// <summary>
        /// Player rank per difficulty: 1 easy, 2 hard, 3 legend, as assigned by the public
        /// SetMyRank.
        /// </summary>
        private Dictionary<int, int> m_RankDict = new Dictionary<int, int>();

        /// <summary>
        /// Latest ranking snapshot per difficulty; each new message replaces the previous entry.
        /// </summary>
        private Dictionary<int, MonthRankData> m_MonthRankDataDict = new Dictionary<int, MonthRankData>();

        public List<DAllianceQuestLeague> mFamilyQuestLeagueRankList = new List<DAllianceQuestLeague>();

        public List<DAllianceQuestHuman> mFamilyQuestPlayerRankList = new List<DAllianceQuestHuman>();


        /// <summary>
        /// Returns 2 when the box id is already taken, 1 when the summed NewPVE score reaches the
        /// row's score, and 0 otherwise. Example: needScore 300 with a total of 320 gives 1; the
        /// same box after SetChestBoxId gives 2.
        /// </summary>
        public int GetChestBoxState(int id)
        {
            if (takedBoxIds != null && takedBoxIds.Contains(id))
            {
                return 2;
            }

            // Reached only for untaken boxes; the score comes from the reward row with this id.
            int needScore = HotConfSingleSeasonReward.Get(id).score;
            if (GetNewPveChestScore() >= needScore)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Marks a box locally as taken so GetChestBoxState returns 2 at once; duplicates are
        /// skipped and nothing is added while takedBoxIds is null.
        /// </summary>
        public void SetChestBoxId(int id)
        {
           if(takedBoxIds != null && !takedBoxIds.Contains(id))
           {
               takedBoxIds.Add(id);
           }
        }
        
        /// <summary>
        /// World-map position from the coordinate config row; without a row it is the origin.
        /// </summary>
        public Vector2 Pos
        {
            get
            {
                if (ConfActiveCoordinate != null)
                {
                    return new Vector2(ConfActiveCoordinate.posX, ConfActiveCoordinate.posY);
                }
                return Vector2.zero;
            }
        }

        public Vector2 ScalePos
        {
            get
            {
                // Negated and doubled position. Example: Pos (100, -50) gives (-200, 100).
                return new Vector2(-Pos.x * 2, -Pos.y * 2);
            }
        }

        //活动剧情开始
        public int StoryStart
        {
            get
            {
                // Story id for the opening plot; 0 when the type has no config source or the row
                // is missing. PlayStartPlot and the resource downloads use it.
                int placeholder = 0;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null)
                        {
                            placeholder = ConfActiveList.storyStart;
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.BabylonTower:
                    case QuestMainType.NewPVE:
                    case QuestMainType.BabylonTowerNew:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null)
                        {
                            placeholder = ConfMonthShow.storyStart;
                        }
                        break;
                }
                return placeholder;
            }
        }
        
        //活动剧情结束
        public int StoryEnd
        {
            get
            {
                // Story id for the closing plot, picked the same way as StoryStart.
                int placeholder = 0;
                switch (MainType)
                {
                    case QuestMainType.ActiveLevel:
                    case QuestMainType.Season:
                    case QuestMainType.SuperElement:
                    case QuestMainType.SpecialGem:
                    case QuestMainType.AnniversaryQuest:
                        if (ConfActiveList != null)
                        {
                            placeholder = ConfActiveList.storyEnd;
                        }
                        break;
                    case QuestMainType.MonthRace:
                    case QuestMainType.BabylonTower:
                    case QuestMainType.NewPVE:
                    case QuestMainType.BabylonTowerNew:
                    case QuestMainType.FamilyQuest:
                        if (ConfMonthShow != null)
                        {
                            placeholder = ConfMonthShow.storyEnd;
                        }
                        break;
                }
                return placeholder;
            }
        }

        /// <summary>
        /// Set only when the message marks currBabelFloor as specified, so otherwise the previous
        /// value stays.
        /// </summary>
        public int curBTFloor;
        
        /// <summary>
        /// Passed to every ReplaceAssetManager.LoadSprite call above; it is null until something
        /// outside this class assigns it.
        /// </summary>
        public RecordUnloadAssetsTable m_needUnload = null;

        //私有接口
        private ConfActiveCoordinate ConfActiveCoordinate
        {
            get
            {
                // Each access repeats the config lookup, so a change to CoordinateId takes effect
                // on the next read.
                return ConfActiveCoordinate.Get(CoordinateId);
            }
        }

        private ConfActiveList ConfActiveList
        {
            get
            {
                // Config row keyed by SubType; the property itself does no null check, so callers
                // test the result against null.
                return ConfActiveList.Get(SubType);
            }
        }
        
        public ConfMonthShow ConfMonthShow
        {
            get
            {
                // Public, unlike the other two config accessors; keyed by MonthShowSn and looked
                // up again on every access.
                return ConfMonthShow.Get(MonthShowSn);
            }
        }

        private List<int> m_ActiveEventHeroRecord = new List<int>();//活动已通关记录的id

        /// <summary>
        /// Box ids already taken; replaced by the server list on refresh and appended to by
        /// SetChestBoxId.
        /// </summary>
        private List<int> takedBoxIds = new List<int>();

        /// <summary>
        /// Stores the list reference as given. When Level is 6 it also forwards the list to
        /// EditTeamNewModel's champion-event team.
        /// </summary>
        public void SetQuestEventHeroRecord(List<int> record)
        {
            m_ActiveEventHeroRecord = record;
            if (Level == 6)
            {
                EditTeamNewModel.Instance.SetQuestChampionEventTeamUsedHero(m_ActiveEventHeroRecord);
            }
        }

        private Dictionary<int, int> m_SuperElementHeroRecordDic = new Dictionary<int, int>();//英雄同名计数
        
        /// <summary>
        /// Merges counts into the dictionary without clearing it first, so ids missing from a later
        /// record keep their old count. A null record skips the merge, but the whole dictionary is
        /// still pushed to EditTeamNewModel.
        /// </summary>
        public void SetQuestSuperElementHeroRecord(List<DHeroRecord> record)
        {
            if (record != null)
            {
                for (int i=0;i<record.Count;i++)
                {
                    // Indexer assignment means a repeated heroId in one record keeps the last
                    // count.
                    m_SuperElementHeroRecordDic[record[i].heroId] = record[i].count;
                }
            }

            EditTeamNewModel.Instance.SetQuestSuperElementTeamUsedHero(m_SuperElementHeroRecordDic);
        }

        public List<int> GetQuestEventHeroRecord()
        {
            return m_ActiveEventHeroRecord;
        }

        /// <summary>
        /// Config-driven overload: identity comes from ConfActiveRefresh, while times and passed
        /// levels are fixed values. The level ids are appended without clearing the list, so
        /// calling it twice lists each id twice.
        /// </summary>
        public void SetQuestInfo(int sn)
        {
            ConfActiveRefresh refresh = ConfActiveRefresh.Get(sn);
            
            Id = sn;
            MainType = (QuestMainType)refresh.activeMainType;
            SubType = refresh.activeType;
            Level = refresh.rarityLevel;
            DifficultType = refresh.difficultType;
            MonthShowSn = refresh.monthShowSn;
            CoordinateId = refresh.coordinateID;
            NormalLevelId = refresh.normalActiveId;
            HardLevelId = refresh.hardActiveId;

            StartTime = 1566144000000;
            EndTime = 1567064101000;
            
            m_IsPassLevelIds.Add(321101);
            m_IsPassLevelIds.Add(321102);
            m_IsPassLevelIds.Add(321103);
            m_IsPassLevelIds.Add(321201);
            m_IsPassLevelIds.Add(321202);
            m_IsPassLevelIds.Add(321301);
            m_IsPassLevelIds.Add(321302);
            m_IsPassLevelIds.Add(321303);
            m_IsPassLevelIds.Add(321304);
        }
        
        /// <summary>
        /// Server-driven overload: copies the refresh block, then rebuilds each private collection
        /// from the message. Passed levels come first, then scores, rewards and ranks, then hero
        /// records and boxes, and finally the story downloads that depend on the config keys set
        /// above.
        /// </summary>
        public void SetQuestInfo(DActivityBarrierInfo barrierInfo)
        {
            DActiveRefreshInfo refresh = barrierInfo.activeRefresh;
            
            Id = refresh.activitySN;
            MainType = (QuestMainType)refresh.activeMainType;
            SubType = refresh.activeType;
            Level = refresh.rarityLevel;
            DifficultType = refresh.difficultType;
            MonthShowSn = refresh.monthShowSn;
            CoordinateId = refresh.coordinateID;
            NormalLevelId = refresh.normalActiveId;
            HardLevelId = refresh.hardActiveId;
            LegendaryActiveId = refresh.legendaryActiveId;
            StartTime = refresh.startTime;
            EndTime = refresh.endTime;
            IsNew = barrierInfo.isNew;
            remainSpecialMonsterCount = barrierInfo.remainSpecialMonster;
            // The protobuf-style Specified flag separates an absent version from a sent one;
            // absent becomes an empty string.
            if (refresh.versionSpecified)
            {
                VersionOpen = refresh.version;
            }
            else
            {
                VersionOpen = string.Empty;
            }
            // Both pass lists are cleared before refilling, so a refresh drops any level the
            // server no longer reports.
            m_IsPassLevelIds.Clear();
            m_IsLastPassLevelInfos.Clear();
            foreach (int levelId in barrierInfo.stageSns)
            {
                // Goes through SetPassLevelId so last levels are also recorded; this relies on
                // QuestMapModel already knowing the level infos.
                SetPassLevelId(levelId);
            }
            List<DStagePoint> stagePointList = barrierInfo.stageRecords;
            // Cleared even when stageRecords is null, so a missing list empties the scores.
            m_MonthLevelPassScoreDict.Clear();
            if (stagePointList != null)
            {
                foreach (DStagePoint stagePoint in barrierInfo.stageRecords)
                {
                    SetMonthLevelPassScore(stagePoint);
                }
            }

            List<DMonthReward> monthRewards = barrierInfo.reward;
            m_MonthRewardInfoDict.Clear();
            if (monthRewards != null)
            {
                foreach (DMonthReward monthReward in monthRewards)
                {
                    SetMonthRewardInfo(monthReward);
                }
            }

            // Clearing first and then setting all three difficulties leaves exactly keys 1, 2 and
            // 3.
            m_RankDict.Clear();

            SetMyRank(barrierInfo.easyRank, barrierInfo.hardRank, barrierInfo.legendRank);

            // Runs for every MainType; inside it, only Level 6 also updates the team model.
            SetQuestEventHeroRecord(barrierInfo.heroRecord);

            rewardRecord = barrierInfo.rewardRecord;
            // Per-hero counts apply only to SuperElement quests; other types leave the counts
            // dictionary untouched.
            if (MainType == QuestMainType.SuperElement)
            {
                SetQuestSuperElementHeroRecord(barrierInfo.heroRecordCount);
            }

            if (barrierInfo.currBabelFloorSpecified)
            {
                curBTFloor = barrierInfo.currBabelFloor;
            }

            // Replaced by the message's list reference; if that is null, SetChestBoxId does
            // nothing until the next refresh.
            takedBoxIds = barrierInfo.takedBoxId;
            // Runs after MonthShowSn and SubType are set, because StoryStart and StoryEnd read
            // config rows through them.
            GuideManager.Instance.StoryResourceDownload(StoryStart);
            GuideManager.Instance.StoryResourceDownload(StoryEnd);
        }
        
        /// <summary>
        /// Idempotent: adding the same id twice keeps one entry in each list. A level unknown to
        /// QuestMapModel still counts as passed but never as completed.
        /// </summary>
        public void SetPassLevelId(int levelId)
        {
            if (!m_IsPassLevelIds.Contains(levelId))
            {
                m_IsPassLevelIds.Add(levelId);
            }
            QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(levelId);
            if (questLevelInfo != null && questLevelInfo.IsLast && !m_IsLastPassLevelInfos.Contains(questLevelInfo))
            {
                m_IsLastPassLevelInfos.Add(questLevelInfo);
            }
        }

        public bool IsPassLevel(int id)
        {
            return m_IsPassLevelIds.Contains(id);
        }
        
        /// <summary>
        /// True once any passed last level has this difficulty; the default 0 checks the base
        /// difficulty only.
        /// </summary>
        public bool IsCompleted(int difficult = 0)
        {
            foreach (QuestLevelInfo info in m_IsLastPassLevelInfos)
            {
                if (info.Difficult == difficult)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the beginner quest from its init message: Season type with SubType 100, so the
        /// Season branches and IsNewbieQuest apply. StartTime is not set here.
        /// </summary>
        internal void SetNewbieQuestData(SCBeginnerQuestInit msg)
        {
            Id = HotSingleton<QuestMapModel>.Instance.NewbieQuestId;
            MainType = QuestMainType.Season;
            SubType = 100;
            DifficultType = 0;
            EndTime = msg.finishTime;
            // Parsed with GlobalConstants' number style and culture; unlike ReadyTime there is no
            // null check on the constant.
            CoordinateId = int.Parse(ConfConstants.Get("NEWQUEST_POSITION").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            // Level infos are registered before the pass loop so SetPassLevelId can find them and
            // their IsLast flag.
            HotSingleton<QuestMapModel>.Instance.SetNewbieQuestLevelInfo(msg.infos);
            for (int i = 0; i < msg.infos.Count; i++)
            {
                if (msg.infos[i].pass) SetPassLevelId(msg.infos[i].sn);
            }

            GuideManager.Instance.StoryResourceDownload(StoryStart);
            GuideManager.Instance.StoryResourceDownload(StoryEnd);
        }
        
        /// <summary>
        /// The first record for a level creates its score object; later records only pass the new
        /// point value to SetCurScore.
        /// </summary>
        private void SetMonthLevelPassScore(DStagePoint stagePoint)
        {
            int levelId = stagePoint.levelId;
            if (!m_MonthLevelPassScoreDict.ContainsKey(levelId))
            {
                MonthLevelPassScore passScore = new MonthLevelPassScore();
                passScore.SetMonthLevelPassScore(stagePoint);
                m_MonthLevelPassScoreDict.Add(passScore.LevelId, passScore);
            }
            else
            {
                m_MonthLevelPassScoreDict[levelId].SetCurScore(stagePoint.point);
            }
        }

        /// <summary>
        /// Lets callers report a single new score by wrapping it in a DStagePoint and reusing the
        /// private path.
        /// </summary>
        public void SetMonthLevelPassScore(int levelId, int score)
        {
            DStagePoint stagePoint = new DStagePoint();
            stagePoint.levelId = levelId;
            stagePoint.point = score;
            SetMonthLevelPassScore(stagePoint);
        }
        
        /// <summary>
        /// 0 when the level has no score entry yet.
        /// </summary>
        public int GetMonthLevelTopScore(int levelId)
        {
            MonthLevelPassScore passScore = GetMonthLevelPassScore(levelId);
            if (passScore != null)
            {
                return passScore.TopScore;
            }
            return 0;
        }

        /// <summary>
        /// Sums the per-stage top scores across every summary group of this SubType;
        /// GetChestBoxState compares the sum with each box threshold. The index output is ignored.
        /// </summary>
        public int GetNewPveChestScore()
        {
            int totalScore = 0;
            int index;
            List<QuestSummaryLevelInfo> levelInfos = GetQuestSummaryLevelInfoList(out index);
            for (int i = 0; i < levelInfos.Count; i++)
            {
                totalScore += levelInfos[i].GetMonthLevelTopScore(this);
            }

            return totalScore;
        }

        /// <summary>
        /// Score of the last row in table order whose rewardGroup equals Id, or -1 when no row
        /// matches. Example: matching rows scoring 100, 200, 400 give 400.
        /// </summary>
        public int GetNewPveTotalChestScore()
        {
            List<HotConfSingleSeasonReward> tmpList = new List<HotConfSingleSeasonReward>();
            for (int i = 0; i < HotConfSingleSeasonReward.array.Count; i++)
            {
                HotConfSingleSeasonReward data = HotConfSingleSeasonReward.array[i];
                if (data.rewardGroup == Id)
                {
                    tmpList.Add(data);
                }
            }

            if (tmpList.Count > 0)
            {
                return tmpList[tmpList.Count - 1].score;
            }

            return -1;
        }

        /// <summary>
        /// All reward rows for this quest's Id in table order; it filters the same way as
        /// GetNewPveTotalChestScore.
        /// </summary>
        public List<HotConfSingleSeasonReward> GetChestScoreList()
        {
            
            List<HotConfSingleSeasonReward> tmpList = new List<HotConfSingleSeasonReward>();
            for (int i = 0; i < HotConfSingleSeasonReward.array.Count; i++)
            {
                HotConfSingleSeasonReward data = HotConfSingleSeasonReward.array[i];
                if (data.rewardGroup == Id)
                {
                    tmpList.Add(data);
                }
            }

            return tmpList;
        }
        
        /// <summary>
        /// Adds TopScore for every recorded level whose QuestMapModel difficulty matches; levels
        /// QuestMapModel does not know are skipped.
        /// </summary>
        public int GetMonthLevelTotalScore(int difficulty)
        {
            int totalScore = 0;
            foreach (MonthLevelPassScore passScore in m_MonthLevelPassScoreDict.Values)
            {
                int levelId = passScore.LevelId;
                QuestLevelInfo levelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(levelId);
                if (levelInfo != null && levelInfo.Difficult == difficulty)
                {
                    totalScore += passScore.TopScore;
                }
            }
            return totalScore;
        }

        public MonthLevelPassScore GetMonthLevelPassScore(int levelId)
        {
            MonthLevelPassScore passScore = null;
            m_MonthLevelPassScoreDict.TryGetValue(levelId, out passScore);
            return passScore;
        }

        /// <summary>
        /// A new MonthRewardInfo is built even for duplicates, but only the first one per Id is
        /// stored.
        /// </summary>
        private void SetMonthRewardInfo(DMonthReward monthReward)
        {
            MonthRewardInfo monthRewardInfo = new MonthRewardInfo();
            monthRewardInfo.SetMonthRewardInfo(monthReward);
            if (!m_MonthRewardInfoDict.ContainsKey(monthRewardInfo.Id))
            {
                m_MonthRewardInfoDict.Add(monthRewardInfo.Id, monthRewardInfo);
            }
        }
        
        /// <summary>
        /// Filters by difficulty and sorts by ascending Id, because dictionary value order is not
        /// meant to be relied on. Example: Ids 3, 1, 2 come back as 1, 2, 3.
        /// </summary>
        public List<MonthRewardInfo> GetMonthRewardInfos(int difficultyType)
        {
            List<MonthRewardInfo> tmpRewardInfos = new List<MonthRewardInfo>();
            foreach (MonthRewardInfo monthRewardInfo in m_MonthRewardInfoDict.Values)
            {
                if (monthRewardInfo.DifficultyType == difficultyType)
                {
                    tmpRewardInfos.Add(monthRewardInfo);
                }
            }

            tmpRewardInfos.Sort(delegate (MonthRewardInfo a, MonthRewardInfo b)
            {
                return a.Id.CompareTo(b.Id);
            });

            return tmpRewardInfos;
        }

        /// <summary>
        /// Same as GetMonthRewardInfos with an extra RewardType filter; the result is sorted by Id.
        /// </summary>
        public List<MonthRewardInfo> GetFamilyQuestRewardInfos(int rewardType, int difficultyType)
        {
            List<MonthRewardInfo> tmpRewardInfos = new List<MonthRewardInfo>();
            foreach (MonthRewardInfo monthRewardInfo in m_MonthRewardInfoDict.Values)
            {
                if (monthRewardInfo.RewardType == rewardType && monthRewardInfo.DifficultyType == difficultyType)
                {
                    tmpRewardInfos.Add(monthRewardInfo);
                }
            }

            tmpRewardInfos.Sort(delegate (MonthRewardInfo a, MonthRewardInfo b)
            {
                return a.Id.CompareTo(b.Id);
            });

            return tmpRewardInfos;
        }

        /// <summary>
        /// Groups this SubType's levels by difficulty. index ends as the Index of the last level,
        /// in QuestMapModel's order, that has the requested difficulty and is passed, or 0 when
        /// none is.
        /// </summary>
        public Dictionary<int, List<QuestLevelInfo>> GetQuestLevelInfoDict(out int index, int difficult = 0)
        {
            index = 0;
            List<QuestLevelInfo> levelInfos = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfos(SubType);
            Dictionary<int, List<QuestLevelInfo>> dict = new Dictionary<int, List<QuestLevelInfo>>();
            foreach (QuestLevelInfo levelInfo in levelInfos)
            {
                int key = levelInfo.Difficult;
                if (dict.ContainsKey(key))
                {
                    dict[key].Add(levelInfo);
                }
                else
                {
                    List<QuestLevelInfo> value = new List<QuestLevelInfo>();
                    value.Add(levelInfo);
                    dict.Add(key, value);
                }

                if (key == difficult && IsPassLevel(levelInfo.Id))
                {
                    index = levelInfo.Index;
                }
            }
            return dict;
        }

        /// <summary>
        /// Groups levels by StageSE in first-seen order. index ends as the StageSE of the last
        /// level whose state is Unlock, or 0 when none is.
        /// </summary>
        public List<QuestSummaryLevelInfo> GetQuestSummaryLevelInfoList(out int index)
        {
            index = 0;
            List<QuestLevelInfo> levelInfos = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfos(SubType);
            List<QuestSummaryLevelInfo> summaryLevelInfoList = new List<QuestSummaryLevelInfo>();
            QuestSummaryLevelInfo summaryInfo = null;
            Dictionary<int, QuestSummaryLevelInfo> tempDict = new Dictionary<int, QuestSummaryLevelInfo>();
            foreach (QuestLevelInfo levelInfo in levelInfos)
            {
                if (!tempDict.ContainsKey(levelInfo.StageSE))
                {
                    summaryInfo = new QuestSummaryLevelInfo();
                    summaryInfo.Index = levelInfo.StageSE;
                    tempDict.Add(levelInfo.StageSE, summaryInfo);
                    summaryLevelInfoList.Add(summaryInfo);
                }

                // GetLevelState receives this object and true; the state depends on this quest's
                // pass data.
                if (levelInfo.GetLevelState(this, true) == QuestLevelState.Unlock)
                {
                    index = levelInfo.StageSE;
                }
                // The new group or an earlier one is looked up again by StageSE, so levels from a
                // stage seen before join the right group even after other stages came in between.
                tempDict[levelInfo.StageSE].AddLevel(levelInfo);
            }

            return summaryLevelInfoList;
        }

        public List<QuestLevelInfo> GetBTQuestLevelInfoList()
        {
            return HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfos(SubType);
        }
                
        /// <summary>
        /// Maps the three ranks to difficulties 1, 2 and 3, the same keys GetDifficultyRank and
        /// SetMonthRankData use.
        /// </summary>
        public void SetMyRank(int easyRank, int hardRank, int legendRank)
        {
            SetMyRank(1, easyRank);
            SetMyRank(2, hardRank);
            SetMyRank(3, legendRank);
        }

        private void SetMyRank(int difficulty, int rank)
        {
            if (!m_RankDict.ContainsKey(difficulty))
            {
                m_RankDict.Add(difficulty, rank);
            }
            else
            {
                m_RankDict[difficulty] = rank;
            }
        }

        public int GetDifficultyRank(int difficulty)
        {
            // TryGetValue leaves 0 when the difficulty has no entry, so an unknown difficulty
            // reads as rank 0.
            int rank = 0;
            m_RankDict.TryGetValue(difficulty, out rank);
            return rank;
        }

        /// <summary>
        /// Keeps the rank dictionary in step with the latest ranking snapshot, then stores or
        /// replaces the snapshot for that difficulty.
        /// </summary>
        public void SetMonthRankData(SCMonthRanking monthRanking)
        {
            MonthRankData monthRankData = new MonthRankData();
            monthRankData.SetMonthRankData(monthRanking);

            SetMyRank(monthRankData.Difficult, monthRankData.MyRank);
            if (!m_MonthRankDataDict.ContainsKey(monthRankData.Difficult))
            {
                m_MonthRankDataDict.Add(monthRankData.Difficult, monthRankData);
            }
            else
            {
                m_MonthRankDataDict[monthRankData.Difficult] = monthRankData;
            }
        }

        public MonthRankData GetMonthRankData(int difficulty)
        {
            MonthRankData monthRankData;
            m_MonthRankDataDict.TryGetValue(difficulty, out monthRankData);
            return monthRankData;
        }

        public List<DAllianceQuestLeague> GetFamilyQuestLeagueRankList()
        {
            return mFamilyQuestLeagueRankList;
        }

        public List<DAllianceQuestHuman> GetFamilyQuestPlayerRankList()
        {
            return mFamilyQuestPlayerRankList;
        }

        /// <summary>
        /// Type 1 updates the alliance ranking; any other type updates the player ranking. Each
        /// branch sends its own notification after its fields are written.
        /// </summary>
        public void SetFamilyQuestRankData(SCAllianceQuestRanking ranking)
        {
            if (ranking.type == 1)
            {
                mFamilyQuestLeagueRankList = ranking.allianceRankings;
                familyQuestAllianceRank = ranking.myrank;
                familyQuestJoinAlliance = ranking.join;
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateFamilyQuestRank");
            }
            else
            {
                mFamilyQuestPlayerRankList = ranking.humanRankings;
                familyQuestPlayerRank = ranking.myrank;
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateFamilyPlayerQuestRank");
            }
        }

        /// <summary>
        /// Plays the opening story once per stored value. The PlayerPrefs key combines player id
        /// and quest Id and holds the last StoryStart played. Example: stored 0, StoryStart 5
        /// stores 5 and plays; a later call sees 5 and only runs the callback; if StoryStart
        /// becomes 7, it plays again.
        /// </summary>
        public bool PlayStartPlot(Action accwizeCallback = null)
        {
            if (PlayerPrefs.GetInt(string.Format("QuestPlayPlotStart_{0}_{1}", PlayerModel.Instance.ID, Id), 0) != StoryStart)
            {
                // Written before playback starts, so the story is marked as seen whatever
                // SetAccwiz returns.
                PlayerPrefs.SetInt(string.Format("QuestPlayPlotStart_{0}_{1}", PlayerModel.Instance.ID, Id), StoryStart);
                return GuideManager.Instance.SetAccwiz(StoryStart, accwizeCallback);
            }
            else
            {
                // When nothing plays, the callback runs at once and the method returns false.
                accwizeCallback?.Invoke();
            }

            return false;
        }

        /// <summary>
        /// Like PlayStartPlot, but it also requires IsCompleted for the given difficulty. An
        /// unfinished quest therefore only runs the callback and leaves the stored value alone.
        /// </summary>
        public bool PlayEndPlot(int difficulty = 0, Action accwizeCallback = null)
        {
            if (PlayerPrefs.GetInt(string.Format("QuestPlayPlotEnd_{0}_{1}", PlayerModel.Instance.ID, Id), 0) != StoryEnd
                && IsCompleted(difficulty))
            {
                PlayerPrefs.SetInt(string.Format("QuestPlayPlotEnd_{0}_{1}", PlayerModel.Instance.ID, Id), StoryEnd);
                return GuideManager.Instance.SetAccwiz(StoryEnd, accwizeCallback);
            }
            else
            {
                accwizeCallback?.Invoke();
            }
            return false;
        }
        /// <summary>
        /// Filled from the refresh version on server refresh; an absent version is stored as an
        /// empty string.
        /// </summary>
        public string VersionOpen;
    }
}
