using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using Utils;
using Xunit;

// Hero updates through the project's message handler (the hero stores and the hero-list red dot),
// and the championship's rank rewards.
[Collection("Start")]
public class HeroUpdateTests {
    public HeroUpdateTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static int HeroListDot() { return RedDotManager.Instance.GetPoint(RedDotModel.RedPointType.HeroList); }

    // Each new hero raises the hero-list red dot by one; a hero seen before leaves it alone.
    [Fact]
    public void NewHeroesRaiseTheHeroListRedDotByOneEach() {
        HotHost.Call("InitMessageManager");
        try {
            int before = HeroListDot();
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 91001, isNew = true });
            update.add.Add(new DHero { id = 91002, isNew = true });
            update.add.Add(new DHero { id = 91003, isNew = false });
            MsgHandler.Dispatch(1502, update);
            Assert.Equal(before + 2, HeroListDot());
            Assert.True(HeroModel.Instance.ContainsKey(91003));
            Assert.True(EditTeamNewModel.Instance.BalanceHeroData.ContainsKey(91003));
        } finally {
            var del = new SCHeroUpdate();
            del.del.AddRange(new[] { 91001, 91002, 91003 });
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }

    // Adds run before deletes, so a hero added and deleted in one update is gone from both stores.
    [Fact]
    public void HeroAddedAndDeletedInOneUpdateIsRemovedFromBothStores() {
        HotHost.Call("InitMessageManager");
        try {
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 91011 });
            update.del.Add(91011);
            MsgHandler.Dispatch(1502, update);
            Assert.False(HeroModel.Instance.ContainsKey(91011));
            Assert.False(EditTeamNewModel.Instance.BalanceHeroData.ContainsKey(91011));
        } finally {
            HotHost.Call("ReleaseAll");
        }
    }

    // An update of another message type is refused with InvalidCastException.
    [Fact]
    public void HeroUpdateOfAnotherTypeIsRefused() {
        HotHost.Call("InitMessageManager");
        try {
            Assert.Throws<InvalidCastException>(() => MsgHandler.Dispatch(1502, new SCRaidContestInit()));
        } finally {
            HotHost.Call("ReleaseAll");
        }
    }

    // A rank tier's reward lists each resource of its drop as currency showing 10000, before the
    // item bonuses, and keeps only the first three; a rank past every tier gets nothing.
    [Fact]
    public void RankRewardListsResourcesFirstAndKeepsThree() {
        ConfChampionship.Add(new ConfChampionship { sn = 9301, rankGroup = 9301 });
        ConfChampionshipRank.Add(new ConfChampionshipRank { sn = 9301, rewardGrop = 9301, rankMax = 10, dropID = 9301 });
        ConfDrops.Add(new ConfDrops { sn = 9301, gemMax = 5, ironMax = 3, sureItem = new[] { 4010, 4011 }, itemNum = new[] { 2, 1 } });
        HotSingleton<ChampionshipModel>.Instance.ChampionShipData.championShipsn = 9301;

        var bonuses = new ChampionRoomData { rank = 4 }.RankDropInfo(ChampionRankType.ROOMRANK);
        Assert.Equal(3, bonuses.Count);
        Assert.Equal((int)ItemType.ItemType_CURRENCY, bonuses[0].type);
        Assert.Equal((int)ResourceType.DIAMOND, bonuses[0].amountType);
        Assert.Equal(10000, bonuses[0].amount);
        Assert.Equal((int)ResourceType.IRON, bonuses[1].amountType);
        Assert.Equal(4010, bonuses[2].amountType);

        Assert.Null(new ChampionRoomData { rank = 11 }.RankDropInfo(ChampionRankType.ROOMRANK));
    }
}
