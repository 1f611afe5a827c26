/*
 * Tests converting team messages between the hot and main message types, including null input. It
 * also tests that HotMessageManger.Init binds message handlers and Dispose removes them. The
 * handler tests call Dispose in finally or at the end, so the static handler table is left empty
 * for later tests.
 */
using HotMsg;
using Hot_Project;
using Utils;
using Xunit;

public class DataTests {
    [Fact]
    public void ConvertToMainThenToHotKeepsNestedMessagesAndLists() {
        var team = new DTeam { teamType = 3, teamName = "north" };
        team.items.Add(new DTeamItem { positionId = 1, heroId = 1001, troopId = 7 });
        team.items.Add(new DTeamItem { positionId = 2, heroId = 1002 });
        // The item sns range from 5 to 70000, so the round trip is checked on both small and large
        // values.
        team.itemSns.AddRange(new[] { 5, 500, 70000 });

        var main = MsgUtil.ConvertToMain<msg.DTeam>(team);
        Assert.Equal("north", main.teamName);
        Assert.Equal(1002, main.items[1].heroId);

        // Converting the main copy back checks that nested items and the int list survive both
        // directions.
        var back = MsgUtil.ConvertToHot<DTeam>(main);
        Assert.Equal(3, back.teamType);
        Assert.Equal("north", back.teamName);
        Assert.Equal(new[] { 5, 500, 70000 }, back.itemSns);
        Assert.Equal(2, back.items.Count);
        Assert.Equal(1001, back.items[0].heroId);
        Assert.Equal(7, back.items[0].troopId);
        Assert.Equal(2, back.items[1].positionId);
    }

    [Fact]
    public void NullConvertsToNullMainButEmptyHot() {
        // Null input is handled differently in each direction: the main conversion gives null,
        // while the hot conversion gives an object whose items list is empty.
        Assert.Null(MsgUtil.ConvertToMain<msg.DTeam>(null));
        Assert.Empty(MsgUtil.ConvertToHot<DTeam>(null).items);
    }

    [Fact]
    public void DispatchedContestInitReachesRaidsModel() {
        // Clearing the singleton first means the model checked below is a fresh instance, not one
        // left over from another test.
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        HotMessageManger.Init();
        try {
            var init = new SCRaidContestInit { sn = 42, raidContest = new DRaidContest { score = 900 } };
            // With the handlers bound, dispatching id 3301 returns 1 and hands the same message
            // object to the raids model.
            Assert.Equal(1, MsgHandler.Dispatch(3301, init));
            Assert.Same(init, HotSingleton<Hot_Project.RaidsModel>.Instance.mSCRaidContestInit);
        } finally {
            HotMessageManger.Dispose();
        }
    }

    [Fact]
    public void InitBindsGameFuncAndDisposeUnbindsEveryId() {
        HotMessageManger.Init();
        Assert.Contains(6112, MsgHandler.Ids);
        HotMessageManger.Dispose();
        // Once Dispose has run, the same dispatch returns 0 and no ids remain bound.
        Assert.Equal(0, MsgHandler.Dispatch(3301, new SCRaidContestInit()));
        Assert.Empty(MsgHandler.Ids);
    }
}
