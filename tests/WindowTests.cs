using System;
using System.Linq;
using System.Reflection;
using Hot_Project;
using HotMsg;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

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
        var window = WindowManager.ShowWindow(id, "no reward");
        Assert.NotNull(window);
        Assert.False(window.IsOpen);
    }

    [Fact]
    public void FamilyQuestBoxRewardWithoutDropClosesItself() {
        WindowManager.ShowWindow(10005, new Window_FamilyQuestBoxGetReward.Param { TitleText = "Tier 3" });
        Assert.False(WindowManager.IsOpen(10005));
    }

    // The family quest result lost and opened a second time (back from the shop): Give Up with a
    // level-up pending shows the level-up window once and leaves the result for its next step.
    [Fact]
    public void FamilyQuestResultReopenedGivesUpOnceThroughTheLevelUp() {
        HostWindows.Regist<Window_PlayerLevelUpScript>((int)WindowID.WindowID_PlayerLevelUp);
        ConfConstants.Add(new ConfConstants { sn = "BATTLE_RELIVE_COST", value = "10,20,30,40,50" });
        var param = new Window_FamilyQuestResultScript.Param { QuestInfo = new QuestInfo() };
        try {
            WindowManager.ShowWindow(10002, param);
            WindowManager.HideWindow(10002);
            WindowManager.ShowWindow(10002, param);
            PlayerModel.Instance.IsLevelUp = true;
            Click(10002, "GameButton_GiveUp");

            Assert.True(WindowManager.IsOpen((int)WindowID.WindowID_PlayerLevelUp));
            Assert.True(WindowManager.IsOpen(10002));
        } finally {
            PlayerModel.Instance.IsLevelUp = false;
            HostWindows.Drop((int)WindowID.WindowID_PlayerLevelUp);
            WindowManager.HideWindow(10002);
        }
    }

    // A gift window whose Hide only unhooks its timer closes from its close button; disposed on
    // close, it is built anew the next time it opens.
    [Fact]
    public void DiamondGiftClosesFromItsCloseButtonAndOpensAnew() {
        ConfSell.Add(new ConfSell { sn = 9302, limitNum = 5, name = "Diamond pack", discountDesc = "{0}%", discount = 30, itemDesc = new[] { "{0}" }, itemImage = new[] { "d" } });
        GiftModel.Instance.giftDict[9302] = new msg.DGiftInfo { sn = 9302, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
        try {
            var first = WindowManager.ShowWindow(2503, new Window_Diamond2Gift.Param { giftId = 9302 });
            Click(2503, "GameButton_Close");
            Assert.False(first.IsOpen);

            var second = WindowManager.ShowWindow(2503, new Window_Diamond2Gift.Param { giftId = 9302 });
            Assert.NotSame(first, second);
            Assert.True(second.IsOpen);
        } finally {
            GiftModel.Instance.giftDict.Remove(9302);
            WindowManager.HideWindow(2503);
        }
    }

    // The team window's hero picker lists the player's heroes and hides the team window once it
    // has slid in; OK brings the team window back and closes the picker when its slide-out ends.
    [Fact]
    public void EditTeamHeroPickerListsTheHeroesAndClosesAfterOk() {
        HotHost.Call("InitMessageManager");
        try {
            ConfHero.Add(new ConfHero { sn = 10091, name = "Archer", relation = 1, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfHero.Add(new ConfHero { sn = 10092, name = "Mage", relation = 1, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 1, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            ConfLevelInfo.Add(new ConfLevelInfo { sn = 9101, energy = 3 });
            ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7201, confId = 10091, level = 5 });
            update.add.Add(new DHero { id = 7202, confId = 10092, level = 7 });
            MsgHandler.Dispatch(1502, update);
            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromBattleResult, CombatLevelsID = 9101, teamId = 1 });
            ((Window_EditTeam)WindowManager.GetWindow(1209)).OnClickHero(1);

            var content = ((UIView)WindowManager.GetWindow(1147)).ViewRoot.transform.Find("Rect_HeroBottom/Image_Bg/scrollViewLoop_HeroLoopList/Content");
            var names = content.Cast<Transform>().Select(c => c.GetComponent<MonoSkin>().GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroName").text);
            Assert.Equal(new[] { "Archer", "Mage" }, names.OrderBy(n => n));
            HostLoop.RunUntilIdle(0.1f);
            Assert.False(WindowManager.IsOpen(1209));

            Click(1147, "Rect_Top/Image_BgOK/GameButton_HeroOK");
            Assert.True(WindowManager.IsOpen(1209));
            HostLoop.RunUntilIdle(0.1f);
            Assert.False(WindowManager.IsOpen(1147));
            Assert.True(WindowManager.IsOpen(1209));
        } finally {
            WindowManager.HideWindow(1147);
            WindowManager.HideWindow(1209);
            var del = new SCHeroUpdate();
            del.del.Add(7201);
            del.del.Add(7202);
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }

    // The account transfer window opened while the cooldown of a code made earlier still runs
    // shows that code.
    [Fact]
    public void ShortIdOpenedDuringTheCooldownShowsTheStoredCode() {
        string code = PlayerModel.Instance.mShortCode;
        int time = PlayerModel.Instance.mShortCodeTime;
        try {
            PlayerModel.Instance.mShortCode = "K7Q2";
            PlayerModel.Instance.mShortCodeTime = PlayerInfoModel.Instance.CurrentTimestamp + 600;
            WindowManager.ShowWindow(9902, null);
            Assert.True(Root(9902).transform.Find("Image_Bg/Rect_Create/Text_Id").gameObject.activeSelf);
            Assert.Equal("K7Q2", Text(9902, "Image_Bg/Rect_Create/Text_Id"));
        } finally {
            WindowManager.HideWindow(9902);
            PlayerModel.Instance.mShortCode = code;
            PlayerModel.Instance.mShortCodeTime = time;
        }
    }

    // The ranking's tournament tab, picked before the tournament ranking has arrived, lists no
    // rows rather than the global ranking's.
    [Fact]
    public void RankTournamentTabBeforeItsRankingListsNoRows() {
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        var rank = HotSingleton<Hot_Project.RankModel>.Instance;
        var rows = rank.globalRankList;
        bool first = rank.isFirstGlobal;
        try {
            rank.isFirstGlobal = false;
            rank.globalRankList = new System.Collections.Generic.List<DHumanRankingInfo> { new DHumanRankingInfo { id = 1, name = "Ann", ranking = 1 } };
            WindowManager.ShowWindow(2201, null);
            Root(2201).transform.Find("Toggle_Group_Sub/Toggle_Loot").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Assert.Equal(0, Root(2201).transform.Find("ScrollView_Rank").GetComponent<SuperScrollView.LoopListView2>().ItemTotalCount);
        } finally {
            WindowManager.HideWindow(2201);
            rank.globalRankList = rows;
            rank.isFirstGlobal = first;
        }
    }
}
