/*
 * Singleton model for the hero-exchange activity. The init message clears everything and picks the
 * ConfExchangeHero row given by currActive. It gathers that row group's ConfExchangeHeroGroups
 * entries into allHeroList, heroSnDictionary and selectableHeroList (the heroes not yet
 * exchanged). It then works out the start, end and final end times, reorders allHeroList by
 * relation, and applies the progress clamped to a config limit. Update messages only refresh the
 * progress and remove newly exchanged heroes. The UI sets CurrentSelectHeroSn,
 * RequestGetExchangeHero sends the matching group row, and a successful reply opens the show-list
 * window and clears the selection.
 */
namespace Hot_Project
{
	using System;
	using System.Collections.Generic;

	public class HeroExchangeModel : HotSingleton<HeroExchangeModel>
	{
		/// <summary>
		/// Each early return leaves the lists empty and the times at 0, which makes
		/// IsHeroExchangeOpen false. The progress fields keep their previous values.
		/// </summary>
		public void OnSCHeroExchangeInitData(HotMsg.SCExchangeHeroInitData msg)
		{
			allHeroList.Clear();
			selectableHeroList.Clear();
			heroSnDictionary.Clear();
			startTime = 0;
			endTime = 0;
			finalEndTime = 0;
			int serverCurrentPointProgress = msg.currProgress;
			int serverCurrentActive = msg.currActive;
			int serverStateCode = msg.stateCode;
			List<int> exchangedHeroSnList = msg.exchangedHeroSnList;

			confExchangeHero = ConfExchangeHero.Get(serverCurrentActive);
			if (confExchangeHero == null) return;

			List<ConfExchangeHeroGroups> heroExchangeSortList = ConfExchangeHeroGroups.array;
			if (heroExchangeSortList == null) return;

			for (var i = 0; i < heroExchangeSortList.Count; i++)
			{
				ConfExchangeHeroGroups confHeroExchange = heroExchangeSortList[i];
				if (confHeroExchange == null) continue;

				if (confHeroExchange.groupID == confExchangeHero.groupID)
				{
					// Exchanged heroes go into the full list and the dictionary but not into the
					// selectable list. A heroID repeated within the group makes Dictionary.Add
					// throw.
					if (!exchangedHeroSnList.Contains(confHeroExchange.heroID))
					{
						selectableHeroList.Add(confHeroExchange);
					}

					allHeroList.Add(confHeroExchange);
					heroSnDictionary.Add(confHeroExchange.heroID, confHeroExchange);
				}
			}

			List<ConfExchangeHero> heroExchangeRecordList = ConfExchangeHero.array;
			if (heroExchangeRecordList == null) return;

			// Walks consecutive ids from currActive and stops at the first missing row or the
			// first row with a different exchangeID. For example, if rows 10 and 11 share
			// exchangeID 3 and row 12 has 4, finalEndTime becomes row 11's end. The loop count is
			// capped at the table size.
			for (var i = 0; i < heroExchangeRecordList.Count; i++)
			{
				int currentId = serverCurrentActive + i;
				ConfExchangeHero confHero = ConfExchangeHero.Get(currentId);
				if (confHero == null) break;
				if (confHero.exchangeID != confExchangeHero.exchangeID) break;
				finalEndTime = TimeHelper.StringDataTimeToTimestamp(confHero.endTime);
			}

			SortAllHeroListByRelation();

			startTime = TimeHelper.StringDataTimeToTimestamp(confExchangeHero.startTime);
			endTime = TimeHelper.StringDataTimeToTimestamp(confExchangeHero.endTime);
			// A fallback for when the walk left finalEndTime at 0.
			if (finalEndTime == 0)
			{
				finalEndTime = TimeHelper.StringDataTimeToTimestamp(confExchangeHero.endTime);
			}

			int pointProgressUpperLimitTemp;
			// A non-integer constant returns here, before the progress is set, the selectable list
			// is pruned and the notification is sent.
			if (!int.TryParse(ConfConstants.Get("EXCHANGE_HERO_PROGRESS").value, out pointProgressUpperLimitTemp))
				return;
			pointProgressUpperLimit = pointProgressUpperLimitTemp;

			SetPointProgressData(serverCurrentPointProgress);
			SetSelectableHeroList(exchangedHeroSnList);

			NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA");
		}

		/// <summary>
		/// Relies on heroSnDictionary built by the init message. Heroes are only ever removed from
		/// the selectable list here; only a new init puts them back.
		/// </summary>
		public void OnSCHeroExchangeUpdateData(HotMsg.SCExchangeHeroUpdate msg)
		{
			int serverCurrentPointProgress = msg.currProgress;
			SetPointProgressData(serverCurrentPointProgress);
			List<int> exchangedHeroSnList = msg.exchangedHeroSnList;
			SetSelectableHeroList(exchangedHeroSnList);

			NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA");
		}

		/// <summary>
		/// A failed reply changes nothing and keeps the current selection.
		/// </summary>
		public void OnSCGetExchangeHero(HotMsg.SCExchangeHeroData msg)
		{
			bool success = msg.success;

			if (success)
			{
				int heroSn = msg.heroSn;
				WindowManager.ShowWindow(HotWindowType.Window_HeroExchangeShowList, heroSn);
				NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA");
				CurrentSelectHeroSn = -1;
			}
		}

		/// <summary>
		/// CurrentSelectHeroSn holds a heroID, while the message carries the group row's sn. A
		/// selection of -1 or an unknown id sends nothing.
		/// </summary>
		public void RequestGetExchangeHero()
		{
			int currentSelectHeroSn = CurrentSelectHeroSn;

			ConfExchangeHeroGroups toSendConfHeroExchange = null;
			if (!heroSnDictionary.TryGetValue(currentSelectHeroSn, out toSendConfHeroExchange)) return;
			if (toSendConfHeroExchange == null) return;

			HotMsg.CSExchangeHeroData msg = new HotMsg.CSExchangeHeroData();
			msg.sn = toSendConfHeroExchange.sn;
			HotNet.Send(msg, true);
		}

		/// <summary>
		/// Clamps again at read time, using the current limit.
		/// </summary>
		public int GetHeroExchangePointProgress()
		{
			if (currentPointProgress < 0) return 0;
			if (currentPointProgress > pointProgressUpperLimit) return pointProgressUpperLimit;
			return currentPointProgress;
		}

		public int GetHeroExchangePointProgressUpperLimit()
		{
			return pointProgressUpperLimit;
		}

		public List<ConfExchangeHeroGroups> GetSelectableHeroList()
		{
			return selectableHeroList;
		}

		public List<ConfExchangeHeroGroups> GetAllHeroList()
		{
			return allHeroList;
		}

		public int GetAllHeroCount()
		{
			if (allHeroList == null) return 0;
			return allHeroList.Count;
		}

		public long GetEndTime()
		{
			return endTime;
		}

		public long GetFinalEndTime()
		{
			return finalEndTime;
		}

		/// <summary>
		/// A progress of 30 with a limit of 120 gives 0.25, and any progress at or above the limit
		/// gives 1. A limit of zero or less returns 0 before the division.
		/// </summary>
		public float GetHeroExchangePointProgressRate()
		{
			if (pointProgressUpperLimit <= 0 || currentPointProgress <= 0)
				return 0;
			float a = (float)currentPointProgress;
			float b = (float)pointProgressUpperLimit;
			return Math.Min(1, a / b);
		}

		public bool IsHeroSelectable(int heroSn)
		{
			ConfExchangeHeroGroups confHeroExchange;
			if (!heroSnDictionary.TryGetValue(heroSn, out confHeroExchange)) return false;
			if (selectableHeroList == null) return false;
			return selectableHeroList.Contains(confHeroExchange);
		}

		/// <summary>
		/// Needs both a ConfHero row for the selected id and that hero still being in the
		/// selectable list.
		/// </summary>
		public bool IsSelectAnyHero()
		{
			ConfHero confHero = ConfHero.Get(CurrentSelectHeroSn);
			if (confHero == null) return false;

			ConfExchangeHeroGroups toSendConfHeroExchange;
			if (!heroSnDictionary.TryGetValue(CurrentSelectHeroSn, out toSendConfHeroExchange)) return false;
			if (selectableHeroList.Contains(toSendConfHeroExchange)) return true;
			return false;
		}

		public bool IsHeroExchangeProgressEnough()
		{
			if (currentPointProgress < pointProgressUpperLimit) return false;
			return true;
		}

		/// <summary>
		/// Open needs the feature flag, a config row, nonzero times, the current time strictly
		/// after the start, and the current time not past the end. With start 1000 and end 2000, a
		/// time of 1000 is closed, 2000 is open and 2001 is closed.
		/// </summary>
		public bool IsHeroExchangeOpen()
		{
			if (!HotSingleton<HotApplicationModel>.Instance.HeroExchange) return false;
			if (confExchangeHero == null) return false;
			if (startTime <= 0 || endTime <= 0) return false;
			if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - startTime <= 0) return false;
			if (endTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp < 0) return false;
			return true;
		}

		public bool IsAnyHeroSelectable()
		{
			if (allHeroList == null || selectableHeroList == null)
			{
				return false;
			}

			for (var i = 0; i < allHeroList.Count; i++)
			{
				ConfExchangeHeroGroups heroExchangeConfData = allHeroList[i];
				if (selectableHeroList.Contains(heroExchangeConfData))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Clamps into the range 0 to the limit. With a limit of 100, -5 becomes 0, 150 becomes 100
		/// and 60 stays 60. During init the limit is assigned just before this call.
		/// </summary>
		private void SetPointProgressData(int heroExchangePointProgressServer)
		{
			if (heroExchangePointProgressServer < 0)
			{
				currentPointProgress = 0;
			}
			else if (heroExchangePointProgressServer > pointProgressUpperLimit)
			{
				currentPointProgress = pointProgressUpperLimit;
			}
			else
			{
				currentPointProgress = heroExchangePointProgressServer;
			}

			NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA");
		}

		/// <summary>
		/// 設定可直選的英雄列表。
		/// </summary>
		private void SetSelectableHeroList(List<int> selectedHeroSnList)
		{
			// Only removes heroes. Ids missing from the dictionary are ignored, and an empty
			// selectable list returns at once.
			if (selectedHeroSnList == null) return;
			if (selectableHeroList == null || selectableHeroList.Count == 0) return;

			for (var i = 0; i < selectedHeroSnList.Count; i++)
			{
				ConfExchangeHeroGroups confHeroExchange;
				heroSnDictionary.TryGetValue(selectedHeroSnList[i], out confHeroExchange);
				if (confHeroExchange != null)
				{
					if (selectableHeroList.Contains(confHeroExchange))
					{
						selectableHeroList.Remove(confHeroExchange);
					}
				}
			}
		}

		/// <summary>
		/// Reorders only when the count is a multiple of 5, relations 1 to 5 each have the same
		/// number of heroes, and every hero fell into one of them. The result interleaves one hero
		/// per relation in each round, keeping the input order within a relation. With 10 heroes
		/// the order becomes r1a, r2a, r3a, r4a, r5a, r1b, and so on. In any other case the list
		/// stays as it was.
		/// </summary>
		private void SortAllHeroListByRelation()
		{
			if (allHeroList == null || allHeroList.Count % 5 != 0) return;

			List<ConfExchangeHeroGroups> humanHeroList = new List<ConfExchangeHeroGroups>();
			List<ConfExchangeHeroGroups> humanHeroList2 = new List<ConfExchangeHeroGroups>();
			List<ConfExchangeHeroGroups> elfHeroList = new List<ConfExchangeHeroGroups>();
			List<ConfExchangeHeroGroups> demonHeroList = new List<ConfExchangeHeroGroups>();
			List<ConfExchangeHeroGroups> undeadHeroList = new List<ConfExchangeHeroGroups>();

			for (var i = 0; i < allHeroList.Count; i++)
			{
				ConfExchangeHeroGroups confHeroExchange = allHeroList[i];
				if (confHeroExchange == null) continue;

				var heroId = confHeroExchange.heroID;
				ConfHero confHero = ConfHero.Get(heroId);
				if (confHero == null) continue;

				if (confHero.relation == 1)
				{
					humanHeroList.Add(confHeroExchange);
				}
				else if (confHero.relation == 2)
				{
					humanHeroList2.Add(confHeroExchange);
				}
				else if (confHero.relation == 3)
				{
					elfHeroList.Add(confHeroExchange);
				}
				else if (confHero.relation == 4)
				{
					demonHeroList.Add(confHeroExchange);
				}
				else if (confHero.relation == 5)
				{
					undeadHeroList.Add(confHeroExchange);
				}
			}

			if (humanHeroList.Count != humanHeroList2.Count || humanHeroList2.Count != elfHeroList.Count || elfHeroList.Count != demonHeroList.Count || demonHeroList.Count != undeadHeroList.Count)
			{
				return;
			}

			int totalListLen = humanHeroList.Count + humanHeroList2.Count + elfHeroList.Count + demonHeroList.Count + undeadHeroList.Count;
			if (totalListLen != allHeroList.Count) return;

			List<ConfExchangeHeroGroups> newAllHeroList = new List<ConfExchangeHeroGroups>();
			for (var i = 0; i < humanHeroList.Count; i++)
			{
				newAllHeroList.Add(humanHeroList[i]);
				newAllHeroList.Add(humanHeroList2[i]);
				newAllHeroList.Add(elfHeroList[i]);
				newAllHeroList.Add(demonHeroList[i]);
				newAllHeroList.Add(undeadHeroList[i]);
			}
			allHeroList = newAllHeroList;
		}



		int currentPointProgress = 100;			// 0 <= currentPointProgress <= pointProgressUpperLimit
		int pointProgressUpperLimit = 100;		// 當前領取英雄進度上限
		List<ConfExchangeHeroGroups> selectableHeroList = new List<ConfExchangeHeroGroups>();
		List<ConfExchangeHeroGroups> allHeroList = new List<ConfExchangeHeroGroups>();
		/// <summary>
		/// Keyed by heroID. It holds the same objects that are put into the lists, and its lookups
		/// are matched against selectableHeroList with Contains.
		/// </summary>
		Dictionary<int, ConfExchangeHeroGroups> heroSnDictionary = new Dictionary<int, ConfExchangeHeroGroups>();
		/// <summary>
		/// A heroID, or -1 when nothing is selected. It is reset after a successful exchange.
		/// </summary>
		public int CurrentSelectHeroSn = -1;

		/// <summary>
		/// Timestamps from TimeHelper.StringDataTimeToTimestamp. They stay 0 until an init message
		/// gets past the config checks.
		/// </summary>
		private long endTime;
		private long startTime;
		private long finalEndTime;

		private ConfExchangeHero confExchangeHero;
	}
}
