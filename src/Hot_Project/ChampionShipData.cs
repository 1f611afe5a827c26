/*
 * Holds the client state of one championship activity. SetChampionData copies the times and the
 * championship sn from the server message, then rebuilds the slider-reward and task dictionaries
 * from the ConfChampionship row found by that sn. Almost every property looks that row up again on
 * each access. When no row exists they fall back to an empty string, zero, a zero vector, false or
 * null, so championShipsn must be set before they return real values. SetChampionState combines
 * the row's thresholds with the stronghold level and the championship unlock check to choose Lock,
 * Activity or Rank.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class ChampionShipData
	{
		public int activityId = 0;
		public int score = 0;
		/// <summary>
		/// Assigned only by SetChampionState.
		/// </summary>
		public ChampionState ChampionState;
		public long startTime = 0L;
		public long endTime = 0L;
		public int championShipsn = 0;
		/// <summary>
		/// Keyed by the score a stage requires, and filled by SetSliderReward.
		/// </summary>
		public Dictionary<int, SliderReward> ChampionSliderRewards;
		/// <summary>
		/// Keyed by task sn, and filled by SetTaskList.
		/// </summary>
		public Dictionary<int, ConfChampionshipTask> taskDic;
		/// <summary>
		/// Uses the score argument, not the score field. The result is Lock when there is no config
		/// row, the stronghold level is below cityLevel, or the unlock level is not passed.
		/// Otherwise it is Activity below scoreLimit and Rank at or above it; with scoreLimit 1000,
		/// a score of 999 gives Activity and 1000 gives Rank.
		/// </summary>
		public void SetChampionState(int score)
		{
			if (ConfChampionShip == null)
			{
				ChampionState = ChampionState.Lock;
				return;
			}
			int scoreLimit = ConfChampionShip.scoreLimit;
			if (Singleton<HomeModel>.Instance.StrongholdLevel >= ConfChampionShip.cityLevel && HotSingleton<ChampionshipModel>.Instance.IsPassChampionUnlockLevel())
			{
				if (score < scoreLimit)
				{
					ChampionState = ChampionState.Activity;
				}
				else
				{
					ChampionState = ChampionState.Rank;
				}
			}
			else
			{
				ChampionState = ChampionState.Lock;
			}
		}

		/// <summary>
		/// championShipsn must be assigned before the two Set calls, because both look up the
		/// config row by it.
		/// </summary>
		public void SetChampionData(HotMsg.SCChampionshipActInfo msg)
		{
			startTime = msg.beginTime;
			if (ConfConstants.Get("CHAMPIONSHIP_END_TIME") != null)
			{
				int.Parse(ConfConstants.Get("CHAMPIONSHIP_END_TIME").value);
			}

			endTime = msg.endTime;
			championShipsn = msg.championShipSn;
			// Fresh dictionaries are created here, so callers still holding the old ones keep the
			// old data.
			ChampionSliderRewards = new Dictionary<int, SliderReward>();
			taskDic = new Dictionary<int, ConfChampionshipTask>();
			SetSliderReward();
			SetTaskList();
		}

		/// <summary>
		/// Task sns that do not resolve to a row are skipped. A sn repeated in taskID makes
		/// Dictionary.Add throw.
		/// </summary>
		private void SetTaskList()
		{
			ConfChampionship confCham = ConfChampionship.Get(championShipsn);
			taskDic.Clear();
			if (confCham != null)
			{
				foreach (int sn in confCham.taskID)
				{
					ConfChampionshipTask task = ConfChampionshipTask.Get(sn);
					if (task != null)
					{
						taskDic.Add(sn, task);
					}
				}
			}
		}
		/// <summary>
		/// Reads three parallel arrays by the index of rewardStageReqScore. rewardStageIcon and
		/// rewardStageDropID must be at least as long, and two stages with the same required score
		/// make Add throw.
		/// </summary>
		private void SetSliderReward()
		{
			ConfChampionship confCham = ConfChampionship.Get(championShipsn);
			ChampionSliderRewards.Clear();
			if (confCham != null)
			{
				for (int i = 0; i < confCham.rewardStageReqScore.Length; i++)
				{
					SliderReward sliderReward = new SliderReward();
					sliderReward.iconName = confCham.rewardStageIcon[i];
					sliderReward.dropId = confCham.rewardStageDropID[i];
					ChampionSliderRewards.Add(confCham.rewardStageReqScore[i], sliderReward);
				}
			}
		}

		/// <summary>
		/// Matches the exact required score only. With stages at 100 and 200, a score of 150 gets
		/// the default value. The dictionary exists only after SetChampionData has run.
		/// </summary>
		public SliderReward GetRewardByScore(int score)
		{
			SliderReward sliderReward;
			ChampionSliderRewards.TryGetValue(score, out sliderReward);
			return sliderReward;
		}

		/// <summary>
		/// Loads taskIcon as a CharacterIcon sprite. It gives null when the row is missing or the
		/// load returns nothing.
		/// </summary>
		public Sprite ActImage
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				if (confCham != null)
				{
					var actSpritr = ReplaceAssetManager.LoadSprite(IconType.CharacterIcon, confCham.taskIcon);
					if (actSpritr != null)
						return actSpritr;
				}
				return null;
			}
		}

		/// <summary>
		/// Same as ActImage, but uses uiActive_icon.
		/// </summary>
		public Sprite EnterImage()
		{
			ConfChampionship confCham = ConfChampionship.Get(championShipsn);
			if (confCham != null)
			{
				var actSpritr = ReplaceAssetManager.LoadSprite(IconType.CharacterIcon, confCham.uiActive_icon);
				if (actSpritr != null)
					return actSpritr;
			}
			return null;
		}

		/// <summary>
		/// Localised text through LanguageManager, or an empty string when there is no row.
		/// </summary>
		public string EnterName
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? LanguageManager.Instance.GetLanguageText(confCham.uiActive_name) : string.Empty;
			}
		}

		public string UIOperation_tips
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? LanguageManager.Instance.GetLanguageText(confCham.uiOperation_tips) : string.Empty;
			}
		}

		public string UIBackground
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? confCham.uiBackground : string.Empty;
			}
		}

		/// <summary>
		/// A value that does not parse becomes 0, the same result as a missing row.
		/// </summary>
		public int SpineSN
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				if (confCham != null)
				{
					int spine = 0;
					int.TryParse(confCham.uiSpineid, out spine);
					return spine;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Each axis parses on its own, so the strings "120" and "abc" give (120, 0, 0).
		/// </summary>
		public Vector3 SpinePos
		{
			get
			{
				Vector3 pos = Vector3.zero;
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				if (confCham != null)
				{
					int posX = 0;
					int.TryParse(confCham.uiSpineid_x, out posX);
					int posY = 0;
					int.TryParse(confCham.uiSpineid_y, out posY);
					pos = new Vector3(posX, posY, 0);
				}
				return pos;
			}
		}

		public string UIIntroduction
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? confCham.uiIntroduction_tips : string.Empty;
			}
		}

		public string MiddleDesc
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? LanguageManager.Instance.GetLanguageText(confCham.Ranking_List_desc) : string.Empty;
			}
		}

		public bool IsStageReward
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				return confCham != null ? confCham.isStageReward : false;
			}
		}


		/// <summary>
		/// A null result here is what SetChampionState treats as Lock.
		/// </summary>
		public ConfChampionship ConfChampionShip
		{
			get
			{
				ConfChampionship confCham = ConfChampionship.Get(championShipsn);
				if (confCham != null)
					return confCham;
				else return null;
			}
		}
	}

}
