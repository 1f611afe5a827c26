/*
 * Holds the profile and defence line-up of another player, filled from a player-info reply.
 * OnSCGetPlayerInfo clears three RaidsModel check flags and passes the result to SetPlayerInfo.
 * SetPlayerInfo copies the profile fields, rebuilds three five-slot hero lists, sums each team's
 * power and cost, and then broadcasts one notification. A hero's team is decided by matching its
 * teamId against RaidsModel's three defence team ids, so those ids must be set before a reply is
 * applied.
 */
using System.Collections.Generic;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// 其他玩家数据类
    /// </summary>
    public class NewOtherPlayerModel : HotSingleton<NewOtherPlayerModel>
    {
        /// <summary>
        /// 对手玩家id
        /// </summary>
        public long id;
        /// <summary>
        /// 对手玩家name
        /// </summary>
        string _name;
        /// <summary>
        /// The setter stores the value as given; SetPlayerInfo strips font size tags before
        /// assigning it.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// 对手玩家等级
        /// </summary>
        public int level;
        /// <summary>
        /// 奖牌数量
        /// </summary>
        public int medal;
        /// <summary>
        /// 头像使用的SN,
        /// </summary>
        public int imageId;
        /// <summary>
        /// 对手玩家英雄列表，size=15(防守队伍 1-5 ,2-5, 3-5)
        /// </summary>
        public List<DMatchHero> heros;
        /// <summary>
        /// 世界排名
        /// </summary>
        public int globalRank;
        /// <summary>
        /// 联盟ID格式：用来做联盟banner的前面所有的旗帜和底板 为了兼容。平民赛季， =-10000000000;
        /// 贵族赛季用用来做联盟banner的前面所有的旗帜和底板  
        /// </summary>
        public long leagueId;
        /// <summary>
        /// 联盟名字
        /// </summary>
        public string leagueName;

        /// <summary>
        /// Tags are filtered both when stored and when read, so a value written straight to the
        /// leagueName field is still filtered on read.
        /// </summary>
        public string LeagueName
        {
            get
            {
                return leagueName.FilterFontSizeTag();
            }
            set
            {
                leagueName = value.FilterFontSizeTag();
            }
        }
        /// <summary>
        /// 背景
        /// </summary>
        public int banner;
        /// <summary>
        /// 时间
        /// </summary>
        public int bannerBack;
        /// <summary>
        /// 世界排名
        /// </summary>
        public int rank;
        /// <summary>
        /// 加入时间
        /// </summary>
        public long joinTime;
        /// <summary>
        /// 上一次在线时间,玩家最后一次离线时间。如果为-1的话，表示正在目前在线。如果为0：表示机器人
        /// </summary>
        public long lastActiveTime;
        /// <summary>
        /// 队伍1总战力
        /// </summary>
        public int teamPower_1;
        /// <summary>
        /// 队伍1总RC
        /// </summary>
        public int teamCost_1;
        /// <summary>
        /// 队伍2总战力
        /// </summary>
        public int teamPower_2;
        /// <summary>
        /// 队伍2总RC
        /// </summary>
        public int teamCost_2;
        /// <summary>
        /// 队伍3总战力
        /// </summary>
        public int teamPower_3;
        /// <summary>
        /// 队伍3总RC
        /// </summary>
        public int teamCost_3;
        /// <summary>
        /// 队伍1英雄 （兵种英雄，有null）
        /// </summary>
        public List<HeroData> teamHeros_1 = new List<HeroData>(5);
        /// <summary>
        /// 队伍2英雄 （兵种英雄，有null）
        /// </summary>
        public List<HeroData> teamHeros_2 = new List<HeroData>(5);
        /// <summary>
        /// 队伍3英雄 （兵种英雄，有null）
        /// </summary>
        public List<HeroData> teamHeros_3 = new List<HeroData>(5);
        /// <summary>
        /// 头像框
        /// </summary>
        public long avatarInfo;

        /// <summary>
        /// Clears the three RaidsModel check flags before storing the reply.
        /// </summary>
        public void OnSCGetPlayerInfo(SCGetPlayerInfo obj)
        {
            HotSingleton<RaidsModel>.Instance.IsRankLootCheckPlayerInfo = false;
            HotSingleton<RaidsModel>.Instance.IsTournamentLogCheckPlayerInfo = false;
            HotSingleton<RaidsModel>.Instance.IsTournamentReadyCheckPlayerInfo = false;
            SetPlayerInfo(obj.result);
        }

        public void SetPlayerInfo(msg.DPlayerInfo playerInfo)
        {
            msg.DPlayerInfo info = playerInfo;

            // A null info only logs, and every field keeps the previous player's values.
            if (info != null)
            {
                id = info.id;
                Name = info.name.FilterFontSizeTag();
                level = info.level;
                heros = info.heros;
                medal = info.medal;
                globalRank = info.globalRank;
                // A league id that is not specified becomes 0.
                if (info.leagueIdSpecified)
                {
                    leagueId = info.leagueId;
                }
                else
                {
                    leagueId = 0;
                }
                // Goes through the property, so font size tags are removed.
                LeagueName = info.leagueName;
                banner = info.banner;
                bannerBack = info.bannerBack;
                rank = info.rank;
                imageId = info.imageId;
                joinTime = info.joinTime;
                // An unspecified lastActiveTime is stored as -1, the value the field's comment
                // gives for a player who is online now.
                if (info.lastActiveTimeSpecified)
                {
                    lastActiveTime = info.lastActiveTime;
                }
                else
                {
                    lastActiveTime = -1;
                }
                // 初始化列表数据
                teamHeros_1.Clear();
                teamHeros_2.Clear();
                teamHeros_3.Clear();
                // Each list is refilled with five nulls so a slot can be set by position and empty
                // slots stay null. Slots left from any earlier player are dropped.
                for (int i = 0; i < 5; i++)
                {
                    teamHeros_1.Add(null);
                    teamHeros_2.Add(null);
                    teamHeros_3.Add(null);
                }
                // 初始化战力
                teamPower_1 = 0;
                teamCost_1 = 0;
                teamPower_2 = 0;
                teamCost_2 = 0;
                teamPower_3 = 0;
                teamCost_3 = 0;
                // Heroes whose teamId matches none of the three defence ids are ignored.
                foreach (DMatchHero hero in info.heros)
                {
                    if (hero.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_1)
                    {
                        HeroData data = new HeroData();
                        data.InitData(hero.hero, hero.troopSn, hero.troopLevel, hero.troopGrade, hero.equipmentSn, hero.equipmentLevel, hero.equipmentRank);

                        // Positions are 1-based, so position must be 1 to 5, with 1 landing at
                        // index 0.
                        teamHeros_1[hero.position - 1] = data;

                        int heroPower = data.FightNum;
                        // 兵种战力
                        int sodierPower = 0;
                        // Troop power is added only for troopSn above 5.
                        if (hero.troopSn > 5) // 无兵种时troopSn=0  普通兵种时0<troopSn<5 传奇5<troopSn<=10
                        {
                            sodierPower = data.carryTroop.TeamPower;
                        }
                        // 神器战力
                        int artifactPower = data.carryArtifact.Power;

                        // Example: FightNum 1000, troopSn 7 with TeamPower 300, and artifact power
                        // 200 add 1500 to teamPower_1. The cost total adds the hero's TeamCost.
                        teamPower_1 += heroPower + sodierPower + artifactPower;
                        teamCost_1 += data.TeamCost;
                    }
                    else if (hero.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_2)
                    {
                        // Teams 2 and 3 repeat the same steps into their own list and totals.
                        HeroData data = new HeroData();
                        data.InitData(hero.hero, hero.troopSn, hero.troopLevel, hero.troopGrade, hero.equipmentSn, hero.equipmentLevel, hero.equipmentRank);

                        teamHeros_2[hero.position - 1] = data;

                        int heroPower = data.FightNum;
                        // 兵种战力
                        int sodierPower = 0;
                        if (hero.troopSn > 5) // 无兵种时troopSn=0  普通兵种时0<troopSn<5 传奇5<troopSn<=10
                        {
                            sodierPower = data.carryTroop.TeamPower;
                        }
                        // 神器战力
                        int artifactPower = data.carryArtifact.Power;

                        teamPower_2 += heroPower + sodierPower + artifactPower;
                        teamCost_2 += data.TeamCost;
                    }
                    else if (hero.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_3)
                    {
                        HeroData data = new HeroData();
                        data.InitData(hero.hero, hero.troopSn, hero.troopLevel, hero.troopGrade, hero.equipmentSn, hero.equipmentLevel, hero.equipmentRank);

                        teamHeros_3[hero.position - 1] = data;

                        int heroPower = data.FightNum;
                        // 兵种战力
                        int sodierPower = 0;
                        if (hero.troopSn > 5) // 无兵种时troopSn=0  普通兵种时0<troopSn<5 传奇5<troopSn<=10
                        {
                            sodierPower = data.carryTroop.TeamPower;
                        }
                        // 神器战力
                        int artifactPower = data.carryArtifact.Power;

                        teamPower_3 += heroPower + sodierPower + artifactPower;
                        teamCost_3 += data.TeamCost;
                    }
                }
                avatarInfo = info.avatarInfo;

                // Listeners are notified only after every field and total has been rebuilt.
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NewGetOtherPlayerInfo);
            }
            else
            {
                LogUtil.LogInfo("get player info null----------------");
            }
        }
    }
}
