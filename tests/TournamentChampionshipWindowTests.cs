using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;
using static ShownWindows;

// One window of each family shown by id after the host's start, its model filled through its
// message handler: raid contest and championship.
[Collection("Start")]
public class TournamentChampionshipWindowTests {
    public TournamentChampionshipWindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static T Find<T>(GameObject root, string path) { return root.transform.Find(path).GetComponent<T>(); }

    // The tournament result names the opponent of the match reply with its alliance, and, in the
    // contest mode the init reply sets, shows the scores both sides got.
    [Fact]
    public void TournamentBattleResultShowsTheMatchedOpponent() {
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            MsgHandler.Dispatch(3301, new SCRaidContestInit { sn = 1, model = (int)RaidsContestModel.C, raidContest = new DRaidContest() });
            MsgHandler.Dispatch(3307, new SCRaidContestMatchResult { opponentInfo = new DMatchInfo { id = 88, name = "Rival", leagueName = "Wolves", level = 30 } });
            WindowManager.ShowWindow(5804, new Window_TournamentBattleResult.Param { isWin = true, SelfScore = 21, EnemyScore = 7 });

            var root = Root(5804);
            Assert.Equal("Rival", Find<TextMeshProUGUI>(root, "other_player/name").text);
            var alliance = Find<TextMeshProUGUI>(root, "other_player/alliance");
            Assert.True(alliance.gameObject.activeSelf);
            Assert.Equal("Wolves", alliance.text);
            Assert.False(root.transform.Find("other_player/winner").gameObject.activeSelf);
            var self = Find<TextMeshProUGUI>(root, "player/Text_Score");
            Assert.True(self.gameObject.activeSelf);
            Assert.Equal("21", self.text);
            Assert.Equal("7", Find<TextMeshProUGUI>(root, "other_player/Text_Score").text);
        } finally {
            WindowManager.HideWindow(5804);
            HotHost.Call("ReleaseAll");
            HotSingleton<Hot_Project.RaidsModel>.Clear();
        }
    }

    // The tournament tab of the rules window labels each rarity's level limit with its own star count.
    [Fact]
    public void BalanceRuleTournamentTabLabelsEachRarityWithItsStars() {
        var texts = LanguageManager.Instance.Texts;
        texts["raids_tournament_rules_modifiers_all"] = "{1}";
        texts["raids_tournament_limitation_rarity8"] = "up to 80";
        texts["raids_tournament_limitation_rarity7"] = "up to 70";
        texts["raids_tournament_limitation_rarity6"] = "up to 60";
        try {
            WindowManager.ShowWindow(5813);
            var root = Root(5813);
            Find<Toggle>(root, "Image_Bg/Toggle_Group/Viewport/Content/Toggle_Tournament").isOn = true;
            var content = Find<ScrollRect>(root, "Image_Bg/LoopListView").content.GetComponent<MonoSkin>();
            Assert.Equal("8★：up to 80\n7★：up to 70\n6★：up to 60", content.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ContentText").text);
        } finally {
            WindowManager.HideWindow(5813);
            foreach (var key in new[] { "rules_modifiers_all", "limitation_rarity8", "limitation_rarity7", "limitation_rarity6" })
                texts.Remove("raids_tournament_" + key);
        }
    }

    // The championship point rewards list the reward points of the season the activity reply
    // names, by rising point, and mark the boxes the info reply says were taken.
    [Fact]
    public void ChampionshipLittleBoxRewardListsTheSeasonPointsAndMarksTakenBoxes() {
        HotSingleton<ChampionshipModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            ConfConstants.Add(new ConfConstants { sn = "CHAMPIONSHIP_OPEN_ID", value = "1" });
            ConfChampionship.Add(new ConfChampionship { sn = 9311, reward_points = 9311, scoreLimit = 300,
                taskID = new int[0], rewardStageReqScore = new int[0], rewardStageIcon = new string[0], rewardStageDropID = new int[0] });
            ConfChampionshipRewardPoint.Add(new ConfChampionshipRewardPoint { sn = 9312, group = 9311, point = 200 });
            ConfChampionshipRewardPoint.Add(new ConfChampionshipRewardPoint { sn = 9313, group = 9311, point = 300 });
            ConfChampionshipRewardPoint.Add(new ConfChampionshipRewardPoint { sn = 9314, group = 9399, point = 50 });
            ConfChampionshipRewardPoint.Add(new ConfChampionshipRewardPoint { sn = 9315, group = 9311, point = 100 });
            MsgHandler.Dispatch(3407, new SCChampionshipActInfo { championShipSn = 9311 });
            var info = new SCChampionshipInfo { player = new DChampionshipPlayerInfo { score = 250 } };
            info.player.scoreRewards.Add(9312);
            MsgHandler.Dispatch(3402, info);
            WindowManager.ShowWindow(5824);

            // The list opens on its second row.
            var list = Find<LoopListView2>(Root(5824), "content/ScrollView");
            Assert.Equal(3, list.ItemTotalCount);
            var taken = list.GetShownItemByItemIndex(1).GetComponent<MonoSkin>();
            Assert.Equal("200", taken.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score").text);
            Assert.True(taken.GetComponentInMonoSkin<Image>("Image_GetBg").gameObject.activeSelf);
            var next = list.GetShownItemByItemIndex(2).GetComponent<MonoSkin>();
            Assert.Equal("300", next.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score").text);
            Assert.False(next.GetComponentInMonoSkin<Image>("Image_GetBg").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(5824);
            HotHost.Call("ReleaseAll");
            HotSingleton<ChampionshipModel>.Clear();
        }
    }

    // With stage rewards on, the info reply of a player still below the ranking score, whose stage
    // slider is not shown, is taken in whole.
    [Fact]
    public void ChampionshipInfoBelowTheRankingScoreIsTakenInWithStageRewardsOn() {
        HotSingleton<ChampionshipModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            ConfConstants.Add(new ConfConstants { sn = "CHAMPIONSHIP_OPEN_ID", value = "1" });
            ConfChampionship.Add(new ConfChampionship { sn = 9321, scoreLimit = 300, isStageReward = true, taskID = new int[0],
                rewardStageReqScore = new[] { 100, 200 }, rewardStageIcon = new[] { "a", "b" }, rewardStageDropID = new[] { 9322, 9323 } });
            MsgHandler.Dispatch(3407, new SCChampionshipActInfo { championShipSn = 9321 });
            MsgHandler.Dispatch(3402, new SCChampionshipInfo { player = new DChampionshipPlayerInfo { score = 250 } });

            Assert.Equal(250, HotSingleton<ChampionshipModel>.Instance.score);
        } finally {
            HotHost.Call("ReleaseAll");
            HotSingleton<ChampionshipModel>.Clear();
        }
    }
}
