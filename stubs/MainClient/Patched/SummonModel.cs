// Stand-in for the main client's summon model: the summon state the server sent and the results
// of the last draw, and its requests sent through Net.Send; the hot assembly replaces its window
// reopen and free count.
using System.Collections.Generic;
using wxb;

/// <summary>Summon kinds, numbered as the hot copy HotSummonTypeEnum.</summary>
public enum SummonTypeEnum {
    ArtifactSummon = 6,
}

public partial class SummonModel : Singleton<SummonModel> {
    public msg.SCSummonInfo SummonInfo;
    public msg.DSummonInfo FreeDSummonInfo;
    public msg.DSummonInfo TopSummonInfo;
    public SummonTypeEnum CurSummonType;
    public int SummonType;
    public int YearMonthSn;
    public List<int> HideHeroList = new List<int>();
    public List<msg.DBonus> SummonResultList = new List<msg.DBonus>();
    public List<msg.DBonus> SummonShowList = new List<msg.DBonus>();
    public List<msg.DBonus> AdditionalSummonShowList = new List<msg.DBonus>();
    public List<int> AdditionalSummonCntList = new List<int>();
    public Dictionary<int, List<msg.DBonus>> SummonResultDropTroopDic = new Dictionary<int, List<msg.DBonus>>();
    public Dictionary<int, List<int>> groupHeroes = new Dictionary<int, List<int>>();
    public msg.SCSummonHero summonHero;

    public void ReopenCurrentSummonWindow(int? index = null) {
        hotMgr.TryFix(typeof(SummonModel), nameof(ReopenCurrentSummonWindow), this, index);
    }

    public int GetFreeSummonNum() {
        return hotMgr.Fix<int>(typeof(SummonModel), nameof(GetFreeSummonNum), this);
    }

    public bool IsHaveFreeSummon() {
        return FreeDSummonInfo != null && FreeDSummonInfo.nextFreeSummonTime <= 0;
    }

    public int GetNewSummonCount() {
        return 0;
    }

    public bool TryGetSummonFirstData(out ConfSummonGroups first) {
        first = TopSummonInfo == null ? null : ConfSummonGroups.Get(TopSummonInfo.summonSn);
        return first != null;
    }

    public void RequestSummonInfo() { Net.Send(new msg.CSSummonInfo()); }

    // The callers set SummonType (free, gem or token) themselves; type is the way of the draw.
    public void SendSummon(int sn, int type, int count = 0) {
        Net.Send(new msg.CSSummonHero { summonSn = sn, summonWay = type, summonCount = count });
    }

    public void RefreshSummonBox(int dropId, int getGiftNum, int sign) { }

    // The draw's reply: the results, the cards shown one by one and the extra draws with their
    // counts per card; a draw made from the harvest window is shown on its hot show window 21034.
    public void InitSCSummonHero(msg.SCSummonHero hero) {
        summonHero = hero;
        SummonResultList = new List<msg.DBonus>(hero.result);
        SummonShowList = new List<msg.DBonus>(hero.result);
        AdditionalSummonShowList = new List<msg.DBonus>(hero.additionalSummonResult);
        AdditionalSummonCntList = new List<int>(hero.additionalSummonCnt);
        if (WindowManager.IsOpen(WindowID.WindowID_Harvest)) WindowManager.ShowWindow(21034);
    }

    /// <summary>The hero shown at a page of a summon group's list; the pages go round the list.</summary>
    public int GetGroupHeroIndex(int pageIndex, int groupSn) {
        return groupHeroes.TryGetValue(groupSn, out var list) && list.Count > 0 ? list[pageIndex % list.Count] : 0;
    }

    public int GetGroupTroopIndex(int pageIndex, int troopGroupId) {
        return GetGroupHeroIndex(pageIndex, troopGroupId);
    }

    /// <summary>The group's heroes, then its troops; the pages go round both.</summary>
    public int GetGroupHeroAndTroopIndex(int pageIndex, int groupSn, int troopGroupId) {
        groupHeroes.TryGetValue(groupSn, out var heroes);
        groupHeroes.TryGetValue(troopGroupId, out var troops);
        int count = heroes == null ? 0 : heroes.Count, all = count + (troops == null ? 0 : troops.Count);
        if (all > 0) pageIndex %= all;
        return pageIndex < count ? heroes[pageIndex] : GetGroupTroopIndex(pageIndex - count, troopGroupId);
    }
}
