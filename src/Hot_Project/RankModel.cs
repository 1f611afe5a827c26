/*
 * Stores leaderboard replies per board. SCGainRanking routes by rankingType: 1 fills the global
 * board, 2 the local board, 3 the alliance board, and 4 all three from one message, notifying each
 * board's listeners. Other types are ignored. SCMineRanking stores the player's mine rank, list
 * and refresh time separately. ClearRankData empties the lists and counters but keeps the
 * current-rank entries and the first-flags.
 */
using HotMsg;
using System.Collections.Generic;

namespace Hot_Project
{
	public class RankModel : HotSingleton<RankModel>
	{
		public HotMsg.DHumanRankingInfo curGlobalRank;
		public HotMsg.DHumanRankingInfo curLocalRank;
		public HotMsg.DLeagueRankingInfo curAllianceRank;
		public List<HotMsg.DHumanRankingInfo> globalRankList = new List<HotMsg.DHumanRankingInfo>();
		public List<HotMsg.DHumanRankingInfo> localRankList = new List<HotMsg.DHumanRankingInfo>();
		public List<HotMsg.DLeagueRankingInfo> allianceRankList = new List<HotMsg.DLeagueRankingInfo>();

		public bool isFirstGlobal = true;
		public bool isFirstLocal = true;
		public bool isFirstAlliance = true;
		public int ownMineRank;
		public List<msg.DRankingInfo> mineRankList = new List<msg.DRankingInfo>();
		public long nextRefreshTime;
		public long collectAmount;

		public void SCGainRanking(SCGainRanking obj)
		{
			if (null == obj)
			{
				// A null message is logged and leaves every cached board untouched.
				LogUtil.LogErrorFormat("SCGainRanking error null");
				return;
			}
			switch (obj.rankingType)
			{
			case 1:
				curGlobalRank = obj.rankings1;

				//更新玩家竞技场排名
				PlayerModel.Instance.SetGlobalRank(this.curGlobalRank.ranking);
				// The cached list is replaced by the message's own list object, not merged.
				globalRankList = obj.rankings2;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_GLOBAL_LIST");
				break;
			case 2:
				curLocalRank = obj.rankings1;
				localRankList = obj.rankings2;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_LOCAL_LIST");
				break;
			case 3:
				curAllianceRank = obj.leagueRankings1;
				allianceRankList = obj.leagueRankings2;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_ALLIANCE_LIST");
				break;
			// Global takes rankings1/2 and local takes rankings3/4, while alliance uses
			// leagueRankings1/2 as in case 3.
			case 4:
				//global
				curGlobalRank = obj.rankings1;

				//更新玩家竞技场排名
				PlayerModel.Instance.SetGlobalRank(this.curGlobalRank.ranking);
				globalRankList = obj.rankings2;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_GLOBAL_LIST");

				//local
				curLocalRank = obj.rankings3;
				localRankList = obj.rankings4;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_LOCAL_LIST");

				//alliance
				curAllianceRank = obj.leagueRankings1;
				allianceRankList = obj.leagueRankings2;
				NotificationManager.Instance.Notify("ApplicationCMD_RANK_ALLIANCE_LIST");
                break;
			default:
				break;
			}
		}

		public void SCMineRanking(msg.SCMineRanking obj)
		{
			if (null == obj)
			{
				LogUtil.LogErrorFormat("SCMineRanking error null");
				return;
			}
			ownMineRank = obj.myrank;
			mineRankList = obj.rankings;
			nextRefreshTime = (long)obj.nextRefreshTime;

			NotificationManager.Instance.Notify("ApplicationCMD_RANK_MINE_LIST");
		}

		public void SetMineCollectNumber(long num)
		{
			collectAmount = num;
		}

		public void ClearRankData()
		{
			// Clear empties the list objects in place; because SCGainRanking assigns the message's
			// lists, those same objects are emptied.
			globalRankList.Clear();
			localRankList.Clear();
			allianceRankList.Clear();
			mineRankList.Clear();
			ownMineRank = 0;
			nextRefreshTime = 0;
			collectAmount = 0;
		}
	}
}
