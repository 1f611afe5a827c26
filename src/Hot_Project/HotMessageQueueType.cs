/*
 * Holds integer constants that name queue positions, mostly mail slots, referred to elsewhere by
 * number. Because they are const, any code using them gets the value compiled in, so a changed
 * value only takes effect in callers once those callers are rebuilt.
 */
namespace Hot_Project{
	public class HotMessageQueueType
	{
        public const int BabylonTowerNewOpen = 797; //巨神王开启76关能用的队列位置
        public const int InfiniteTowerOpen = 798; //深渊神殿开启41关能用的队列位置
        public const int BabylonTowerNewEndReward = 799; //巨神王结束队列位置80-89关结束
        public const int NewMonthlyRaceGift = 822;//赛季开启3级解锁礼包
        public const int HotQueueTypeTest = 1050;//热更发送队列邮件位置
        public const int TournamentReward = 1060;//锦标赛发送队列的邮件位置
        public const int WorldBossOpen = 1070;//世界boss发送队列的邮件位置
        public const int NewPveRaceOpen = 1076;//pve赛季开启后发送的队列的邮件位置
        public const int ChampionGlobalRankReward = 1093;//跨服之战全服排名奖发送队列的邮件位置
        public const int BalanceReward = 1101;//新结算邮件奖励
        public const int GveNotify = 2;//新gve奖励
        public const int AllianceGveRankReward = 1103;//联盟gve结束队列
        public const int NewBattlePassReciveReward = 1104;//新看图猜成语战令未领取
        public const int NewBattlePassEndReward = 1105;//新看图猜成语战令结束
        public const int NewBattlePassOpenNotify = 1106;//小游戏活动开启
        public const int InviteEveryDay = 3;//交友
		public const int NewAllianceGift = 221;
        public const int BattlePassTwoGift = 222;
        public const int AllianceCalendarGift = 225;
        public const int BirthdayGift = 9; ///生日
        public const int FamilyQuest = 900; ///虚幻家族，聊天消息发送
        public const int FamilyQuestSpecialPassReward = 901; ///虚幻家族，聊天消息发送：拼图礼包
        public const int FamilyQuestReward = 902; ///虚幻家族，聊天消息发送
        public const int AnniversaryQuest = 910;///周年庆任务完成
        
        /// <summary>
        /// The gift entries from here use multiples of 100 from 10100 to 11000, above every value
        /// earlier in the class. No two constants in the class share a value.
        /// </summary>
        public const int OneStepNewGift = 10100;//新一折礼包
        public const int PageSignGift = 10200;//通行证礼包
        public const int SevenGearGift = 10300;
        public const int GeneraldutyUniteGift = 10400;
        public const int OneStepDogeGift = 10500;//多格式一折礼包
        public const int RollingGift = 10600;///转轮礼包
        public const int RollingTileGift = 10700;///转轮小游戏礼包
        public const int NewPageSignGift = 10800;///新通行证
        public const int RegressionGift = 10900;///玩家召回
        public const int AllianceRollingGift = 11000;///家族转轮
	}
}
