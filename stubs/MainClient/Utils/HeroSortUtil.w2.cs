// Stand-in for the main client's hero-list sorts: the class sort with a group kept at the end.
using System.Collections.Generic;

public static partial class EditTeamSortHeroUtil
{
    /// <summary>By class; the heroes in last are sorted the same way and put after the others.</summary>
    public static List<HeroData> sortByClass(List<HeroData> heroDatas, List<HeroData> last)
    {
        List<HeroData> list = sortByClass(heroDatas.FindAll(h => !last.Contains(h)));
        list.AddRange(sortByClass(last));
        return list;
    }
}
