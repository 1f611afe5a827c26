// Stand-in for the main client's protocol classes: protobuf-net contracts whose field numbers
// are those of their HotMsg namesakes, so that MsgUtil converts between the two.
using System.Collections.Generic;
using ProtoBuf;
using Utils;

namespace msg
{
    /// <summary>Sell types, as GiftType's. A gift window reads its gift by one of these and the MessageTip
    /// case that opens it by the GiftType member named here; the S2 challenge gift's is the 1201 its list
    /// names.</summary>
    public enum GiftType
    {
        HERO_GIFT = (int)global::GiftType.SUMMON_GIFT_WEAPON,
        GIFT_NEWCOMMER = (int)global::GiftType.MONTH_DIAMOND_GIFT,
        GIFT_NEW_SPECIAL = 1201, GIFT_VALHOLL = (int)global::GiftType.SUMMON_RANDOM_GIFT,
    }

    [ProtoContract]
    public class CSActivityBattlepassBuyLevelExp : msg_base
    {
    }

    [ProtoContract]
    public class CSBabelSelectBuff : msg_base
    {
        [ProtoMember(1)] public int buffId { get; set; }
        [ProtoMember(2)] public int activitySN { get; set; }
        [ProtoMember(3)] public int floorId { get; set; }
    }

    [ProtoContract]
    public class CSBoxMissionComplete : msg_base
    {
        [ProtoMember(1)] public int boxMissionType { get; set; }
    }

    [ProtoContract]
    public class CSBoxMissionRefreshNow : msg_base
    {
        [ProtoMember(1)] public int boxMissionType { get; set; }
    }

    [ProtoContract]
    public class CSBuyNoRechargeGift : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
    }

    [ProtoContract]
    public class CSCanRequest : msg_base
    {
        [ProtoMember(1)] public long leagueId { get; set; }
    }

    [ProtoContract]
    public class CSClearRedPoint : msg_base
    {
        [ProtoMember(1)] public int type { get; set; }
    }

    [ProtoContract]
    public class CSCreateLeague : msg_base
    {
        [ProtoMember(1)] public string name { get; set; }
        [ProtoMember(2)] public string description { get; set; }
        [ProtoMember(3)] public int banner { get; set; }
        [ProtoMember(4)] public bool needRequest { get; set; }
        [ProtoMember(5)] public int requiredTrophies { get; set; }
        [ProtoMember(6)] public int language { get; set; }
        [ProtoMember(7)] public int bannerBackgroud { get; set; }
        [ProtoMember(8, IsPacked = true)] public List<int> labels { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class CSGetInviteReward : msg_base
    {
        [ProtoMember(1)] public int rtype { get; set; }
    }

    [ProtoContract]
    public class CSGetLeagueInfo : msg_base
    {
        [ProtoMember(1)] public long leagueId { get; set; }
    }

    [ProtoContract]
    public class CSHeroGrowUp : msg_base
    {
        [ProtoMember(1)] public int heroId { get; set; }
        [ProtoMember(2)] public List<DHeroGrowUpItem> mainItem { get; set; } = new List<DHeroGrowUpItem>();
        [ProtoMember(3)] public List<DHeroGrowUpItem> subItem { get; set; } = new List<DHeroGrowUpItem>();
    }

    [ProtoContract]
    public class CSHeroUpgrade : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public List<int> useIds { get; set; } = new List<int>();
        [ProtoMember(3)] public int type { get; set; }
        [ProtoMember(4)] public int itemSn { get; set; }
    }

    [ProtoContract]
    public class CSLeagueChangeRank : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
        [ProtoMember(2)] public int rank { get; set; }
        [ProtoMember(3)] public long leagueId { get; set; }
    }

    [ProtoContract]
    public class CSLeagueDismiss : msg_base
    {
        [ProtoMember(1)] public long leagueId { get; set; }
        [ProtoMember(2)] public long leaderId { get; set; }
    }

    [ProtoContract]
    public class CSLeagueKick : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
        [ProtoMember(2)] public long leagueId { get; set; }
    }

    [ProtoContract]
    public class CSLeagueLeave : msg_base
    {
        [ProtoMember(1)] public long leagueId { get; set; }
    }

    [ProtoContract]
    public class CSLeagueRequest : msg_base
    {
        [ProtoMember(1)] public long leagueId { get; set; }
        [ProtoMember(2)] public string content { get; set; }
    }

    [ProtoContract]
    public class CSLeagueSearch : msg_base
    {
        [ProtoMember(1)] public string name { get; set; }
    }

    [ProtoContract]
    public class CSMineInfos : msg_base
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public int page { get; set; }
        [ProtoMember(3)] public int sortType { get; set; }
        [ProtoMember(4)] public bool firstPage { get; set; }
    }

    [ProtoContract]
    public class CSPushToken : msg_base
    {
        [ProtoMember(1)] public int pushType { get; set; }
        [ProtoMember(2)] public string pushToken { get; set; }
    }

    [ProtoContract]
    public class CSResurrectBattle : msg_base
    {
    }

    [ProtoContract]
    public class CSSaveTeam : msg_base
    {
        [ProtoMember(1)] public List<DTeam> teams { get; set; } = new List<DTeam>();
        [ProtoMember(2)] public int defendTeam { get; set; }
    }

    [ProtoContract]
    public class CSSelectHeroTalent : msg_base
    {
    }

    [ProtoContract]
    public class CSStageLevelActivityBattle : msg_base
    {
        [ProtoMember(1)] public int teamId { get; set; }
        [ProtoMember(2)] public int activitySN { get; set; }
        [ProtoMember(3)] public int difficultType { get; set; }
        [ProtoMember(4)] public int levelSN { get; set; }
        [ProtoMember(5)] public int ident { get; set; }
    }

    [ProtoContract]
    public class CSSummonHero : msg_base
    {
        [ProtoMember(1)] public int summonSn { get; set; }
        [ProtoMember(2)] public int summonWay { get; set; }
        [ProtoMember(3)] public int summonCount { get; set; }
    }

    [ProtoContract]
    public class CSSummonInfo : msg_base
    {
    }

    [ProtoContract]
    public class CSSummonOpenSignBox : msg_base
    {
        [ProtoMember(1)] public int sign { get; set; }
    }

    [ProtoContract]
    public class CSSweepStageLevel : msg_base
    {
        [ProtoMember(1)] public int levelId { get; set; }
        [ProtoMember(2)] public int amount { get; set; }
    }

    [ProtoContract]
    public class CSValhallaPuzzleReward : msg_base
    {
    }

    [ProtoContract]
    public class DBattleHero : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int sn { get; set; }
        [ProtoMember(3)] public int skillLevel { get; set; }
        [ProtoMember(4)] public int rank { get; set; }
        [ProtoMember(5)] public int soldierSn { get; set; }
        [ProtoMember(6)] public int level { get; set; }
        [ProtoMember(7)] public int position { get; set; }
        [ProtoMember(8)] public int soldierLevel { get; set; }
        [ProtoMember(9)] public List<int> talentsList { get; set; } = new List<int>();
        [ProtoMember(10)] public int equipmentSn { get; set; }
        [ProtoMember(11)] public int equipmentLevel { get; set; }
        [ProtoMember(12)] public int equipmentRank { get; set; }
        [ProtoMember(13)] public int grade { get; set; }
        [ProtoMember(14)] public int count { get; set; }
        [ProtoMember(15)] public int breakCount { get; set; }
        [ProtoMember(16)] public int breakHeroLevel { get; set; }
        [ProtoMember(17)] public int passiveSkillLv { get; set; }
        [ProtoMember(18)] public bool breakTask { get; set; }
        [ProtoMember(19)] public List<int> comBreakTasks { get; set; } = new List<int>();
        [ProtoMember(20)] public int soldierGrade { get; set; }
        [ProtoMember(21)] public int assistAtk { get; set; }
        [ProtoMember(22)] public int assistDef { get; set; }
        [ProtoMember(23)] public int assistHp { get; set; }
        [ProtoMember(24)] public List<int> assistSkills { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class DBattleTeam : msg_base
    {
        [ProtoMember(1)] public List<DBattleHero> battleHero { get; set; } = new List<DBattleHero>();
        [ProtoMember(2)] public List<DItemInfo> battleItem { get; set; } = new List<DItemInfo>();
    }

    [ProtoContract]
    public class DBonus : msg_base
    {
        [ProtoMember(1)] public int type { get; set; }
        [ProtoMember(2)] public int amountType { get; set; }
        [ProtoMember(3)] public int amount { get; set; }
    }

    [ProtoContract]
    public class DBoxMission : msg_base
    {
        [ProtoMember(1)] public int type { get; set; }
        [ProtoMember(2)] public int missionSn { get; set; }
        [ProtoMember(3)] public int progress { get; set; }
        [ProtoMember(4)] public long triggerTime { get; set; }
        [ProtoMember(5)] public long CDTime { get; set; }
    }

    [ProtoContract]
    public class DDailyGrid : msg_base
    {
        [ProtoMember(1)] public int num { get; set; }
        [ProtoMember(2)] public List<int> gridNum { get; set; } = new List<int>();
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public int sn { get; set; }
        [ProtoMember(5)] public int buyedAmount { get; set; }
        [ProtoMember(6)] public long dispearTime { get; set; }
        [ProtoMember(7)] public DDropInfo dropInfo { get; set; }
        [ProtoMember(8)] public List<DDailyGiftInfo> giftList { get; set; } = new List<DDailyGiftInfo>();
    }

    [ProtoContract]
    public class DDropInfo : msg_base
    {
        [ProtoMember(1)] public List<DBonus> bonus { get; set; } = new List<DBonus>();
        [ProtoMember(2)] public int diamond { get; set; }
        [ProtoMember(3)] public int exp { get; set; }
        [ProtoMember(4)] public int food { get; set; }
        [ProtoMember(5)] public int iron { get; set; }
        [ProtoMember(6)] public int farmer { get; set; }
        [ProtoMember(7)] public int mine { get; set; }
    }

    [ProtoContract]
    public class DGameSwitch : msg_base
    {
        [ProtoMember(1)] public string switchKey { get; set; }
        [ProtoMember(2)] public string switchValue { get; set; }
    }

    [ProtoContract]
    public class DGiftInfo : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int buyedAmount { get; set; }
        [ProtoMember(3)] public long dispearTime { get; set; }
        public bool dispearTimeSpecified { get { return dispearTime != 0; } }
        [ProtoMember(4)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class DHero : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int confId { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int exp { get; set; }
        [ProtoMember(5)] public int rank { get; set; }
        [ProtoMember(6)] public int skillLevel { get; set; }
        [ProtoMember(7)] public List<DHeroTeamInfo> teamInfos { get; set; } = new List<DHeroTeamInfo>();
        [ProtoMember(9)] public bool locked { get; set; }
        [ProtoMember(10)] public bool isNew { get; set; }
        [ProtoMember(11)] public List<int> talents { get; set; } = new List<int>();
        [ProtoMember(12)] public int grade { get; set; }
        [ProtoMember(13)] public int breakCount { get; set; }
        [ProtoMember(14)] public int breakHeroLevel { get; set; }
        [ProtoMember(15)] public int passiveSkillLv { get; set; }
        [ProtoMember(16)] public bool breakTask { get; set; }
        [ProtoMember(17)] public List<int> comBreakTasks { get; set; } = new List<int>();
        [ProtoMember(18)] public List<int> orbTalents { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class DHeroGrowUpItem : msg_base
    {
        [ProtoMember(1)] public int type { get; set; }
        [ProtoMember(2)] public int itemId { get; set; }
    }

    [ProtoContract]
    public class DHumanBuff : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int type { get; set; }
        [ProtoMember(3)] public int sn { get; set; }
        [ProtoMember(4)] public long expireTime { get; set; }
        [ProtoMember(5)] public long createTime { get; set; }
    }

    [ProtoContract]
    public class DItemInfo : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int count { get; set; }
        [ProtoMember(3)] public bool isNew { get; set; }
        [ProtoMember(4)] public int newAmount { get; set; }
    }

    [ProtoContract]
    public class DItemUse : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int count { get; set; }
    }

    [ProtoContract]
    public class DMatchHero : msg_base
    {
        [ProtoMember(1)] public DHero hero { get; set; }
        [ProtoMember(2)] public int position { get; set; }
        [ProtoMember(3)] public int troopSn { get; set; }
        [ProtoMember(4)] public int troopLevel { get; set; }
        [ProtoMember(5)] public int hp { get; set; }
        [ProtoMember(6)] public int equipmentSn { get; set; }
        [ProtoMember(7)] public int equipmentLevel { get; set; }
        [ProtoMember(8)] public int equipmentRank { get; set; }
        [ProtoMember(9)] public int teamId { get; set; }
        [ProtoMember(10)] public int troopGrade { get; set; }
        [ProtoMember(11)] public int assistAtk { get; set; }
        [ProtoMember(12)] public int assistDef { get; set; }
        [ProtoMember(13)] public int assistHp { get; set; }
        [ProtoMember(14)] public List<int> assistSkills { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class DMatchInfo : msg_base
    {
        [ProtoMember(1)] public bool isRobort { get; set; }
        [ProtoMember(2)] public long id { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public int medal { get; set; }
        [ProtoMember(6)] public int imageId { get; set; }
        [ProtoMember(7)] public List<DMatchHero> heros { get; set; } = new List<DMatchHero>();
        [ProtoMember(8)] public int foodReward { get; set; }
        [ProtoMember(9)] public int ironReward { get; set; }
        [ProtoMember(10)] public int winMedal { get; set; }
        [ProtoMember(11)] public int lossMedal { get; set; }
        [ProtoMember(12)] public long food { get; set; }
        [ProtoMember(13)] public long iron { get; set; }
        [ProtoMember(14)] public int towerSn { get; set; }
        [ProtoMember(15)] public int foodLoss { get; set; }
        [ProtoMember(16)] public int ironLoss { get; set; }
        [ProtoMember(17)] public int globalRank { get; set; }
        [ProtoMember(18)] public long leagueId { get; set; }
        [ProtoMember(19)] public string leagueName { get; set; }
        [ProtoMember(20)] public long avatarInfo { get; set; }
    }

    [ProtoContract]
    public class DMineInfo : msg_base
    {
        [ProtoMember(1)] public long mineId { get; set; }
        [ProtoMember(2)] public int mineSn { get; set; }
        [ProtoMember(3)] public bool isNpc { get; set; }
        [ProtoMember(4)] public long targetId { get; set; }
        [ProtoMember(5)] public int power { get; set; }
        [ProtoMember(6)] public string targetName { get; set; }
        [ProtoMember(7)] public long startTime { get; set; }
        [ProtoMember(8)] public long endTime { get; set; }
        [ProtoMember(9)] public bool isLock { get; set; }
    }

    [ProtoContract]
    public class DMineMatchInfo : msg_base
    {
        [ProtoMember(1)] public bool isRobort { get; set; }
        [ProtoMember(2)] public long id { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public int medal { get; set; }
        [ProtoMember(6)] public List<DMatchHero> heros { get; set; } = new List<DMatchHero>();
        [ProtoMember(7)] public int imageId { get; set; }
        [ProtoMember(8)] public long leagueId { get; set; }
        [ProtoMember(9)] public string leagueName { get; set; }
        [ProtoMember(10)] public long avatarInfo { get; set; }
    }

    [ProtoContract]
    public class DMineTeamInfo : msg_base
    {
        [ProtoMember(1)] public int teamId { get; set; }
        [ProtoMember(2)] public int energy { get; set; }
        [ProtoMember(3)] public long nextTime { get; set; }
        [ProtoMember(4)] public int status { get; set; }
        [ProtoMember(5)] public long mineId { get; set; }
        [ProtoMember(6)] public int mineSn { get; set; }
        [ProtoMember(7)] public long startTime { get; set; }
        [ProtoMember(8)] public long endTime { get; set; }
        [ProtoMember(9)] public double speed { get; set; }
        [ProtoMember(10)] public int storeNum { get; set; }
        [ProtoMember(11)] public long storeNumTime { get; set; }
    }

    [ProtoContract]
    public class DPlayerInfo : msg_base
    {
        [ProtoMember(2)] public long id { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public int medal { get; set; }
        [ProtoMember(6)] public int imageId { get; set; }
        [ProtoMember(7)] public List<DMatchHero> heros { get; set; } = new List<DMatchHero>();
        [ProtoMember(8)] public int globalRank { get; set; }
        [ProtoMember(9)] public long leagueId { get; set; }
        public bool leagueIdSpecified { get { return leagueId != 0; } }
        [ProtoMember(10)] public string leagueName { get; set; }
        [ProtoMember(11)] public int banner { get; set; }
        [ProtoMember(12)] public int bannerBack { get; set; }
        [ProtoMember(13)] public int rank { get; set; }
        [ProtoMember(14)] public long joinTime { get; set; }
        [ProtoMember(15)] public long lastActiveTime { get; set; }
        public bool lastActiveTimeSpecified { get { return lastActiveTime != 0; } }
        [ProtoMember(16)] public long avatarInfo { get; set; }
    }

    [ProtoContract]
    public class DRankingInfo : msg_base
    {
        [ProtoMember(1)] public long id { get; set; }
        [ProtoMember(2)] public string name { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int icon { get; set; }
        [ProtoMember(5)] public string leagueName { get; set; }
        [ProtoMember(6)] public long leagueId { get; set; }
        [ProtoMember(10)] public int score { get; set; }
        [ProtoMember(11)] public int ranking { get; set; }
        [ProtoMember(12)] public int medal { get; set; }
        [ProtoMember(13)] public long avatarInfo { get; set; }
    }

    [ProtoContract]
    public class DRewardRecord : msg_base
    {
        [ProtoMember(1)] public int rewardType { get; set; }
        [ProtoMember(2)] public long rewardTime { get; set; }
        [ProtoMember(3)] public List<DBonus> rewards { get; set; } = new List<DBonus>();
        [ProtoMember(4)] public List<DBonus> consumes { get; set; } = new List<DBonus>();
    }

    [ProtoContract]
    public class DSummonInfo : msg_base
    {
        [ProtoMember(1)] public int summonSn { get; set; }
        [ProtoMember(2)] public bool canFree { get; set; }
        [ProtoMember(3)] public long nextFreeSummonTime { get; set; }
        [ProtoMember(4)] public int leftFreeTimes { get; set; }
        [ProtoMember(5)] public long leftTime { get; set; }
        [ProtoMember(6)] public int signBoxTimes { get; set; }
        [ProtoMember(7)] public long epicBoxCdTime { get; set; }
        [ProtoMember(8)] public int leftAtlasBoxs { get; set; }
        [ProtoMember(9)] public int leftLemuriaBoxs { get; set; }
        [ProtoMember(10)] public List<DSummonOptionalInfo> optionInfoList { get; set; } = new List<DSummonOptionalInfo>();
        [ProtoMember(11)] public int leftDragoniaBoxs { get; set; }
        [ProtoMember(12)] public string version { get; set; }
        public bool versionSpecified { get { return version != null; } }
        [ProtoMember(13)] public int leftDreamBoxs { get; set; }
        [ProtoMember(14)] public int leftSuperElementBoxs { get; set; }
        [ProtoMember(15)] public int leftGemBoxs { get; set; }
        [ProtoMember(16)] public int leftFridayBoxs { get; set; }
        [ProtoMember(17)] public int leftSlotMachineBoxs { get; set; }
        [ProtoMember(18)] public int leftFiveStarTroopBoxs { get; set; }
        [ProtoMember(19)] public int leftWildernessBoxs { get; set; }
        [ProtoMember(20)] public int leftAnniversaryBoxs { get; set; }
    }

    [ProtoContract]
    public class DZChatMessageInfo : msg_base
    {
    }

    [ProtoContract]
    public class SCAllPassReward : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int activitySN { get; set; }
        [ProtoMember(4)] public int difficultType { get; set; }
        [ProtoMember(5)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class SCBattleLogInit : msg_base
    {
        [ProtoMember(1)] public List<DBattleLog> logs { get; set; } = new List<DBattleLog>();
    }

    [ProtoContract]
    public class SCBattleLogUpdate : msg_base
    {
        [ProtoMember(1)] public List<DBattleLog> adds { get; set; } = new List<DBattleLog>();
        [ProtoMember(2)] public List<DBattleLog> mods { get; set; } = new List<DBattleLog>();
        [ProtoMember(3)] public List<int> dels { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class SCBattleResult : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public DDropInfo dropInfo { get; set; }
        [ProtoMember(4)] public int medalChange { get; set; }
        [ProtoMember(5)] public int battleType { get; set; }
        [ProtoMember(6)] public long targetId { get; set; }
        [ProtoMember(7)] public bool win { get; set; }
        [ProtoMember(8)] public int pvpBattleType { get; set; }
        [ProtoMember(9)] public long pvpBattleParam { get; set; }
        [ProtoMember(10)] public int bossId { get; set; }
        [ProtoMember(11)] public int bossHp { get; set; }
        [ProtoMember(12)] public int damge { get; set; }
        [ProtoMember(13)] public string topName { get; set; }
        [ProtoMember(14)] public long finishTime { get; set; }
        [ProtoMember(15)] public bool canResurrect { get; set; }
        [ProtoMember(16)] public int failAmount { get; set; }
        [ProtoMember(17)] public int activitySn { get; set; }
        [ProtoMember(18)] public int enemyDefeated { get; set; }
        [ProtoMember(19)] public int timeBonus { get; set; }
        [ProtoMember(20)] public int matchBonus { get; set; }
        [ProtoMember(21)] public int healthBonus { get; set; }
        [ProtoMember(22)] public int ContinuePenalty { get; set; }
        [ProtoMember(23)] public float attackerGetPoint { get; set; }
        [ProtoMember(24)] public float attackerGetBonusPoint { get; set; }
        [ProtoMember(25)] public float defenderReducePoint { get; set; }
        [ProtoMember(26)] public float defenderPoint { get; set; }
        [ProtoMember(27)] public float defenderBonusPoint { get; set; }
        [ProtoMember(28)] public bool canWatchVideo { get; set; }
        [ProtoMember(29)] public bool watchVideoReward { get; set; }
        [ProtoMember(30)] public bool needPushDetailLog { get; set; }
        [ProtoMember(31)] public int heroScore { get; set; }
        [ProtoMember(32)] public int difficultyScore { get; set; }
        [ProtoMember(33)] public int failureNum { get; set; }
        [ProtoMember(34)] public int battleCount { get; set; }
        [ProtoMember(35)] public int winCount { get; set; }
        [ProtoMember(36)] public bool nextBattle { get; set; }
        [ProtoMember(37)] public int failReason { get; set; }
        [ProtoMember(38)] public int round { get; set; }
        [ProtoMember(39)] public int maxRound { get; set; }
    }

    [ProtoContract]
    public class SCBuildingSmelter : msg_base
    {
        [ProtoMember(1)] public DCommonBuilding building { get; set; }
        [ProtoMember(2)] public List<int> unlockIds { get; set; } = new List<int>();
        [ProtoMember(3)] public int researchId { get; set; }
        [ProtoMember(4)] public long researchLeftTime { get; set; }
        [ProtoMember(5)] public List<int> itemId { get; set; } = new List<int>();
        [ProtoMember(6)] public List<int> itemCnt { get; set; } = new List<int>();
        [ProtoMember(7)] public List<int> buildId { get; set; } = new List<int>();
        [ProtoMember(8)] public List<long> leftTime { get; set; } = new List<long>();
        [ProtoMember(9)] public List<int> itemSmlterSn { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class SCBuildingTrain : msg_base
    {
        [ProtoMember(1)] public DCommonBuilding building { get; set; }
        [ProtoMember(2)] public List<int> unlockIds { get; set; } = new List<int>();
        [ProtoMember(3)] public int researchId { get; set; }
        [ProtoMember(4)] public long researchLeftTime { get; set; }
        [ProtoMember(5)] public List<int> heroIds { get; set; } = new List<int>();
        [ProtoMember(6)] public long leftTime { get; set; }
        [ProtoMember(7)] public int buildId { get; set; }
    }

    [ProtoContract]
    public class SCBuyNoRechargeGift : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public bool result { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class SCGetBattleLog : msg_base
    {
        [ProtoMember(1)] public List<DBattleLog> logs { get; set; } = new List<DBattleLog>();
    }

    [ProtoContract]
    public class SCGetPlayerInfo : msg_base
    {
        [ProtoMember(1)] public DPlayerInfo result { get; set; }
    }

    [ProtoContract]
    public class SCHeroUpdate : msg_base
    {
        [ProtoMember(1)] public List<DHero> add { get; set; } = new List<DHero>();
        [ProtoMember(2)] public List<DHero> mod { get; set; } = new List<DHero>();
        [ProtoMember(3)] public List<int> del { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class SCLeagueWarBattle : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public string battleToken { get; set; }
        [ProtoMember(4)] public int seed { get; set; }
        [ProtoMember(5)] public DBattleTeam battleTeam { get; set; }
        [ProtoMember(6)] public DMatchInfo opponentInfo { get; set; }
        [ProtoMember(7)] public bool battleLogPush { get; set; }
        [ProtoMember(8)] public int skillId { get; set; }
        [ProtoMember(9)] public float defenderPoint { get; set; }
        [ProtoMember(10)] public float defenderBonusPoint { get; set; }
        [ProtoMember(11)] public bool hasFamily { get; set; }
        [ProtoMember(12)] public double enemySkillRate { get; set; }
        [ProtoMember(13)] public int ident { get; set; }
    }

    [ProtoContract]
    public class SCMineRanking : msg_base
    {
        [ProtoMember(1)] public int myrank { get; set; }
        [ProtoMember(2)] public List<DRankingInfo> rankings { get; set; } = new List<DRankingInfo>();
        [ProtoMember(3)] public long nextRefreshTime { get; set; }
    }

    [ProtoContract]
    public class SCObtainChapterBoxReward : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int chapterId { get; set; }
        [ProtoMember(6)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class SCPassSpecialLevelReward : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int activitySN { get; set; }
        [ProtoMember(4)] public int difficultType { get; set; }
        [ProtoMember(5)] public int specialLevel { get; set; }
        [ProtoMember(6)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class SCPvpBattleBoxUpdate : msg_base
    {
        [ProtoMember(1)] public int status { get; set; }
        [ProtoMember(2)] public int progress { get; set; }
        [ProtoMember(3)] public long triggerTime { get; set; }
    }

    [ProtoContract]
    public class SCRaceBalanceInit : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int preSn { get; set; }
        [ProtoMember(3)] public DRaceBalance raceBalance { get; set; }
        [ProtoMember(4)] public int nextSn { get; set; }
        [ProtoMember(5)] public int model { get; set; }
    }

    [ProtoContract]
    public class SCRaidContestInit : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int preSn { get; set; }
        [ProtoMember(3)] public DRaidContest raidContest { get; set; }
        [ProtoMember(4)] public int nextSn { get; set; }
        [ProtoMember(5)] public int model { get; set; }
    }

    [ProtoContract]
    public class SCRechargeSuccessVipAndGift : msg_base
    {
        [ProtoMember(1)] public int productSn { get; set; }
        [ProtoMember(2)] public string transId { get; set; }
        [ProtoMember(3)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class SCSaveTeam : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class SCStageLevelBattle : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public string battleToken { get; set; }
        [ProtoMember(4)] public int teamId { get; set; }
        [ProtoMember(5)] public DStageLevelBattle info { get; set; }
        [ProtoMember(6)] public int seed { get; set; }
        [ProtoMember(7)] public int serverSeed { get; set; }
        [ProtoMember(8)] public bool isFirst { get; set; }
        [ProtoMember(9)] public DBattleTeam battleTeam { get; set; }
        [ProtoMember(10)] public bool battleLogPush { get; set; }
        [ProtoMember(11)] public bool hasFamily { get; set; }
        [ProtoMember(12)] public bool valhallaBoon { get; set; }
        [ProtoMember(13)] public double enemySkillRate { get; set; }
        [ProtoMember(14)] public int ident { get; set; }
    }

    [ProtoContract]
    public class SCStageLevelInfoInit : msg_base
    {
        [ProtoMember(1)] public List<DStageLevel> stageLevels { get; set; } = new List<DStageLevel>();
        [ProtoMember(2)] public List<int> chapterBoxRewards { get; set; } = new List<int>();
        [ProtoMember(3)] public List<DChapterInfo> chapterInfos { get; set; } = new List<DChapterInfo>();
    }

    [ProtoContract]
    public class SCSummonHero : msg_base
    {
        [ProtoMember(1)] public List<DBonus> result { get; set; } = new List<DBonus>();
        [ProtoMember(2)] public long freeSummonTime { get; set; }
        [ProtoMember(3)] public bool specWeight { get; set; }
        [ProtoMember(4)] public List<int> additionalSummonCnt { get; set; } = new List<int>();
        [ProtoMember(5)] public List<DBonus> additionalSummonResult { get; set; } = new List<DBonus>();
    }

    [ProtoContract]
    public class SCSummonInfo : msg_base
    {
        [ProtoMember(1)] public List<DSummonInfo> summons { get; set; } = new List<DSummonInfo>();
        [ProtoMember(2)] public int monthHeroSn { get; set; }
        [ProtoMember(3)] public int yearHeroSn { get; set; }
    }

    [ProtoContract]
    public class SCTeamUpdate : msg_base
    {
        [ProtoMember(1)] public List<DTeam> teams { get; set; } = new List<DTeam>();
        [ProtoMember(2)] public List<int> buyTeams { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> mineTeams { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class DMineActivity : msg_base
    {
        [ProtoMember(1)] public int activeId { get; set; }
        [ProtoMember(2)] public long status { get; set; }
        [ProtoMember(3)] public long triggerTime { get; set; }
    }

    [ProtoContract]
    public class DHeroBreakTaskInfo : msg_base
    {
        [ProtoMember(1)] public int heroId { get; set; }
        [ProtoMember(2)] public int taskId { get; set; }
        [ProtoMember(3)] public bool complete { get; set; }
    }

    [ProtoContract]
    public class DMineBattleLog : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int type { get; set; }
        [ProtoMember(3)] public bool isAttacker { get; set; }
        [ProtoMember(4)] public bool isWin { get; set; }
        [ProtoMember(5)] public long targetId { get; set; }
        [ProtoMember(6)] public string targetName { get; set; }
        [ProtoMember(7)] public int imageId { get; set; }
        [ProtoMember(8)] public int targetMedal { get; set; }
        [ProtoMember(9)] public long avatarInfo { get; set; }
        [ProtoMember(10)] public long createTime { get; set; }
        [ProtoMember(11)] public int revengeAmount { get; set; }
        [ProtoMember(12)] public bool isRobot { get; set; }
        [ProtoMember(13)] public int attackTeamId { get; set; }
        [ProtoMember(14)] public int mineSn { get; set; }
        [ProtoMember(15)] public List<DBonus> bonus { get; set; } = new List<DBonus>();
    }

    [ProtoContract]
    public class DDailyGiftInfo : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int buyedAmount { get; set; }
        [ProtoMember(3)] public long dispearTime { get; set; }
        [ProtoMember(4)] public DDropInfo dropInfo { get; set; }
    }

    [ProtoContract]
    public class DHeroTeamInfo : msg_base
    {
        [ProtoMember(1)] public int teamId { get; set; }
        [ProtoMember(2)] public int positionId { get; set; }
        [ProtoMember(3)] public int troopId { get; set; }
        [ProtoMember(4)] public int equipmentId { get; set; }
    }

    [ProtoContract]
    public class DSummonOptionalInfo : msg_base
    {
        [ProtoMember(1)] public int index { get; set; }
        [ProtoMember(2)] public int typeId { get; set; }
        [ProtoMember(3)] public int heroId { get; set; }
        [ProtoMember(4)] public int summonSn { get; set; }
    }

    [ProtoContract]
    public class DBattleLog : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int type { get; set; }
        [ProtoMember(3)] public bool isAttacker { get; set; }
        [ProtoMember(4)] public bool isWin { get; set; }
        [ProtoMember(5)] public long targetId { get; set; }
        [ProtoMember(6)] public string targetName { get; set; }
        [ProtoMember(7)] public int imageId { get; set; }
        [ProtoMember(8)] public long createTime { get; set; }
        [ProtoMember(9)] public int revengeAmount { get; set; }
        [ProtoMember(10)] public int medalChange { get; set; }
        [ProtoMember(11)] public int foodChange { get; set; }
        [ProtoMember(12)] public int ironChange { get; set; }
        [ProtoMember(13)] public bool isRobot { get; set; }
        [ProtoMember(14)] public int targetMedal { get; set; }
        [ProtoMember(15)] public long avatarInfo { get; set; }
    }

    [ProtoContract]
    public class DCommonBuilding : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int buildingId { get; set; }
        [ProtoMember(3)] public int confId { get; set; }
        [ProtoMember(4)] public int typeId { get; set; }
        [ProtoMember(5)] public int status { get; set; }
    }

    [ProtoContract]
    public class DRaceBalance : msg_base
    {
        [ProtoMember(1)] public int raceBalanceStatus { get; set; }
        [ProtoMember(2)] public int score { get; set; }
        [ProtoMember(3)] public int energy { get; set; }
        [ProtoMember(4)] public int attackNum { get; set; }
        [ProtoMember(5)] public int failure { get; set; }
        [ProtoMember(6)] public int buyFailureNum { get; set; }
        [ProtoMember(7)] public bool rewardFlag { get; set; }
        [ProtoMember(8)] public long lastTime { get; set; }
        [ProtoMember(9)] public bool signUp { get; set; }
        [ProtoMember(10)] public int rankRatio { get; set; }
        [ProtoMember(11)] public List<int> takeBoxs { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class DRaidContest : msg_base
    {
        [ProtoMember(1)] public int raidContestStatus { get; set; }
        [ProtoMember(2)] public int score { get; set; }
        [ProtoMember(3)] public int energy { get; set; }
        [ProtoMember(4)] public int attackNum { get; set; }
        [ProtoMember(5)] public int failure { get; set; }
        [ProtoMember(6)] public int buyFailureNum { get; set; }
        [ProtoMember(7)] public bool rewardFlag { get; set; }
        [ProtoMember(8)] public long lastTime { get; set; }
        [ProtoMember(9)] public bool signUp { get; set; }
        [ProtoMember(10)] public int rankRatio { get; set; }
    }

    [ProtoContract]
    public class DStageLevelBattle : msg_base
    {
        [ProtoMember(1)] public int levelId { get; set; }
        [ProtoMember(2)] public List<DBattleRoundInfo> roundInfo { get; set; } = new List<DBattleRoundInfo>();
        [ProtoMember(3)] public int itemAmount { get; set; }
        [ProtoMember(4)] public int item1Amount { get; set; }
        [ProtoMember(5)] public int item2Amount { get; set; }
        [ProtoMember(6)] public int heroAmount { get; set; }
        [ProtoMember(7)] public int foodReward { get; set; }
        [ProtoMember(8)] public int ironReward { get; set; }
        [ProtoMember(9)] public int recruitReward { get; set; }
        [ProtoMember(10)] public int diamondReward { get; set; }
        [ProtoMember(11)] public int expReward { get; set; }
        [ProtoMember(12)] public int troopAmount { get; set; }
        [ProtoMember(13)] public int oreAmount { get; set; }
    }

    [ProtoContract]
    public class DStageLevel : msg_base
    {
        [ProtoMember(1)] public int levelId { get; set; }
    }

    [ProtoContract]
    public class DChapterInfo : msg_base
    {
        [ProtoMember(1)] public int chapterId { get; set; }
        [ProtoMember(2)] public long openTime { get; set; }
    }

    [ProtoContract]
    public class DTeam : msg_base
    {
        [ProtoMember(1)] public int teamType { get; set; }
        [ProtoMember(2)] public List<DTeamItem> items { get; set; } = new List<DTeamItem>();
        [ProtoMember(3)] public List<int> itemSns { get; set; } = new List<int>();
        [ProtoMember(4)] public string teamName { get; set; }
    }

    [ProtoContract]
    public class DBattleRoundInfo : msg_base
    {
        [ProtoMember(1)] public int wave { get; set; }
        [ProtoMember(2)] public int arraySn { get; set; }
        [ProtoMember(3)] public List<DBattleMonster> monsters { get; set; } = new List<DBattleMonster>();
    }

    [ProtoContract]
    public class DTeamItem : msg_base
    {
        [ProtoMember(1)] public int positionId { get; set; }
        [ProtoMember(2)] public int heroId { get; set; }
        [ProtoMember(3)] public int troopId { get; set; }
        [ProtoMember(4)] public int equipmentId { get; set; }
    }

    [ProtoContract]
    public class DBattleMonster : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int roundRemain { get; set; }
    }

    [ProtoContract]
    public class CSItemUse : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int count { get; set; }
    }

    [ProtoContract]
    public class CSHeroBreakUpgrade : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public List<int> useIds { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class CSResolveHero : msg_base
    {
        [ProtoMember(1)] public List<int> heroId { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class CSHeroLock : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class CSNewPveTakeBox : msg_base
    {
        [ProtoMember(1)] public int activitySN { get; set; }
        [ProtoMember(2)] public int boxId { get; set; }
    }

    [ProtoContract]
    public class CSGetPlayerInfo : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
        [ProtoMember(2)] public bool isRobot { get; set; }
        [ProtoMember(3)] public int teamId { get; set; }
    }

    [ProtoContract]
    public class CSMineDetailView : msg_base
    {
        [ProtoMember(1)] public int pvpBattleType { get; set; }
        [ProtoMember(2)] public long battleParam { get; set; }
    }

    [ProtoContract]
    public class CSGetBabelRankHumanInfo : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
    }

    [ProtoContract]
    public class DEquipment : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int confId { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int exp { get; set; }
        [ProtoMember(5)] public bool locked { get; set; }
        [ProtoMember(6)] public int rank { get; set; }
    }

    [ProtoContract]
    public class CSEquipmentUpgrade : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public List<int> useIds { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class SCEquipmentUpgrade : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public DEquipment upgradeEquip { get; set; }
    }

    [ProtoContract]
    public class SCEquipmentLevelUp : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public DEquipment upgradeEquip { get; set; }
    }

    [ProtoContract]
    public class CSEquipmentLock : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class SCEquipmentLock : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int targetId { get; set; }
        [ProtoMember(4)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class SCUseItemResChange : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int resType { get; set; }
        [ProtoMember(3)] public long resNum { get; set; }
    }
}
