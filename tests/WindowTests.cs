using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using Utils;
using Xunit;

// Windows shown by id after the host's start; models filled through their message handlers.
[Collection("Start")]
public class WindowTests {
    public WindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // A second init of the raid contest keeps the stored season's fields the server left unset.
    [Fact]
    public void RaidContestUpdateOverwritesOnlyTheFieldsItCarries() {
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            MsgHandler.Dispatch(3301, new SCRaidContestInit { sn = 1, raidContest = new DRaidContest { score = 40, energy = 3 } });
            MsgHandler.Dispatch(3301, new SCRaidContestInit { sn = 2, raidContest = new DRaidContest { energy = 1 } });
            var init = HotSingleton<Hot_Project.RaidsModel>.Instance.mSCRaidContestInit;
            Assert.Equal(2, init.sn);
            Assert.Equal(40, init.raidContest.score);
            Assert.Equal(1, init.raidContest.energy);
        } finally {
            HotHost.Call("ReleaseAll");
        }
    }

    // Box reward windows with nothing to show close themselves, not another window.
    [Theory]
    [InlineData(5805)]
    [InlineData(5819)]
    public void ContestBoxRewardWithoutDataClosesItself(int id) {
        WindowManager.ShowWindow(id, "no reward");
        Assert.NotNull(WindowManager.GetWindow(id));
        Assert.False(WindowManager.IsOpen(id));
    }

    [Fact]
    public void FamilyQuestBoxRewardWithoutDropClosesItself() {
        WindowManager.ShowWindow(10005, new Window_FamilyQuestBoxGetReward.Param { TitleText = "Tier 3" });
        Assert.False(WindowManager.IsOpen(10005));
    }
}
