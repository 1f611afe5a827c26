/*
 * Static helpers that reorder hero lists for team editing. Each one sorts heroes into buckets in a
 * single pass, then joins the buckets into a new list. Heroes keep their input order within a
 * bucket.
 */
namespace Hot_Project
{
    using System.Collections.Generic;

	public static class HotEditTeamSortHeroUtil 
    {
		/// <summary>
		/// The result lists heroes in SelectHeroDatas first, then free heroes, then heroes blocked
		/// by the assist limit or already in the Infinite Tower team or assist. Each hero goes only
		/// into the first bucket it matches, and the limit check is skipped when the type is None.
		/// </summary>
		public static List<HeroData> SortByInfiniteTower(List<HeroData> heroDatas, AssistLimitType limitType, int limitValue)
		{
			List<HeroData> inIts = new List<HeroData>();
			List<HeroData> inTeams = new List<HeroData>();
			List<HeroData> inSelects = new List<HeroData>();
			for (var i = 0; i < heroDatas.Count; i++)
			{
				HeroData hero = heroDatas[i];
				if (Window_ChangeAssistHeroScript.SelectHeroDatas.Contains(hero.ID))
				{
					inSelects.Add(hero);
				}
				else if (limitType != AssistLimitType.None && AssistLimitTypeHelper.IsHeroLimit(hero, limitType, limitValue))
				{
					inTeams.Add(hero);
				}
				else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerTeam(hero.ID))
				{
					inTeams.Add(hero);
				}
				else if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(hero.ID))
				{
					inTeams.Add(hero);
				}
				else 
				{
					inIts.Add(hero);
				}
			}
			inIts.AddRange(inTeams);
			inSelects.AddRange(inIts);
			return inSelects;
		}

		/// <summary>
		/// Heroes that are not Infinite Tower assists come first, and assist heroes go last.
		/// </summary>
		public static List<HeroData> SortByInfiniteTower(List<HeroData> heroDatas)
		{
			List<HeroData> inIts = new List<HeroData>();
			List<HeroData> inAssists = new List<HeroData>();
			for (var i = 0; i < heroDatas.Count; i++)
			{
				HeroData hero = heroDatas[i];
				if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(hero.ID))
				{
					inAssists.Add(hero);
				}
				else
				{
					inIts.Add(hero);
				}
			}
			inIts.AddRange(inAssists);
			return inIts;
		}

		/// <summary>
		/// Heroes at or below starLimit come first. With a limit of 4, input stars [5, 3, 4] come
		/// out as [3, 4, 5].
		/// </summary>
		public static List<HeroData> SortByMouthRace(List<HeroData> heroDatas, int starLimit)
		{
			List<HeroData> inMouthRaces = new List<HeroData>();
			List<HeroData> inTeams = new List<HeroData>();
			for (var i = 0; i < heroDatas.Count; i++)
			{
				HeroData hero = heroDatas[i];
				if (hero.ConfHero.star > starLimit)
				{
					inTeams.Add(hero);
				}
				else
				{
					inMouthRaces.Add(hero);
				}
			}
			inMouthRaces.AddRange(inTeams);
			return inMouthRaces;
		}
	}
}
