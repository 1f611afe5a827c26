// Stand-in for the main client's hero-list sorts of the edit-team and hero windows. Each returns
// a new list; ties keep the input order.
using System.Collections.Generic;
using System.Linq;

public static partial class EditTeamSortHeroUtil
{
    public static List<HeroData> sortByPower(List<HeroData> heroDatas)
    {
        return heroDatas.OrderByDescending(h => h.FightNum).ToList();
    }

    public static List<HeroData> sortByPowerWithoutGuide(List<HeroData> heroDatas)
    {
        return sortByPower(heroDatas);
    }

    public static List<HeroData> sortByGuide(List<HeroData> heroDatas)
    {
        return sortByPower(heroDatas);
    }

    /// <summary>By element (relation), then by power.</summary>
    public static List<HeroData> sortByElement(List<HeroData> heroDatas)
    {
        return heroDatas.OrderBy(h => h.ConfHero.relation).ThenByDescending(h => h.FightNum).ToList();
    }

    public static List<HeroData> sortByClass(List<HeroData> heroDatas)
    {
        return heroDatas.OrderBy(h => h.ConfHero.heroClass).ThenByDescending(h => h.FightNum).ToList();
    }

    /// <summary>By class; the heroes in last are sorted the same way and put after the others.</summary>
    public static List<HeroData> sortByClass(List<HeroData> heroDatas, List<HeroData> last)
    {
        List<HeroData> list = sortByClass(heroDatas.FindAll(h => !last.Contains(h)));
        list.AddRange(sortByClass(last));
        return list;
    }

    public static List<HeroData> sortByName(List<HeroData> heroDatas)
    {
        return heroDatas.OrderBy(h => h.Name, System.StringComparer.Ordinal).ToList();
    }

    /// <summary>The tower and talent rules live in data this client does not hold; order is kept.</summary>
    public static List<HeroData> SortByBabylonTower(List<HeroData> heroDatas, int teamId, int specialAttackSn)
    {
        return new List<HeroData>(heroDatas);
    }

    public static List<HeroData> SortByTalentClass(List<HeroData> heroDatas, int teamId, int specialAttackSn)
    {
        return new List<HeroData>(heroDatas);
    }
}

public static partial class ConfigExtend
{
    /// <summary>The comma-separated entries of a constant's value.</summary>
    public static List<string> GetStringArr(ConfConstants conf)
    {
        return new List<string>(conf.value.Split(','));
    }

    public static List<int> GetIntegerArr(ConfConstants conf)
    {
        return GetStringArr(conf).ConvertAll(int.Parse);
    }

    /// <summary>Mana-speed level from the mana pool: 0 very fast, 1 fast, 2 average, 3 slow.</summary>
    public static int ManaSpeed(ConfHero conf)
    {
        switch (conf.manaPool)
        {
            case 650: return 0;
            case 800: return 1;
            case 1200: return 3;
            default: return 2;
        }
    }
}
