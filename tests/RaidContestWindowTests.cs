using System;
using Hot_Project;
using HotMsg;
using SuperScrollView;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// Raid contest windows (tournament and balance) opened after the contest's init replies: their
// hero cards and the windows their buttons open.
[Collection("Start")]
public class RaidContestWindowTests {
    public RaidContestWindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static void StartContests(int model) {
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        HotSingleton<Hot_Project.RaidsBalanceModel>.Clear();
        HotHost.Call("InitMessageManager");
        ConfBalanceActive.Add(new ConfBalanceActive { sn = 9701 });
        ConfRaidRerollCost.Add(new ConfRaidRerollCost { sn = PlayerModel.Instance.MedalLevel, rerollCost = 5 });
        MsgHandler.Dispatch(3301, new SCRaidContestInit { sn = 1, model = model, raidContest = new DRaidContest() });
        MsgHandler.Dispatch(3333, new SCRaceBalanceInit { sn = 9701, raceBalance = new DRaceBalance() });
    }

    static void EndContests(params int[] windows) {
        foreach (int id in windows)
            WindowManager.HideWindow(id);
        HotHost.Call("ReleaseAll");
        HotSingleton<Hot_Project.RaidsModel>.Clear();
        HotSingleton<Hot_Project.RaidsBalanceModel>.Clear();
    }

    // The balance and three-team tournament ready windows fill the five hero cards of a team;
    // the stand-in team holds no hero, so a card shows the empty slot.
    [Theory]
    [InlineData(5816, 1, "Rect_Player/ScrollView")]
    [InlineData(5810, 3, "Rect_Player/AttackEditTeam_2/ScrollView")]
    public void ReadyWindowFillsTheHeroCardsOfTheTeam(int id, int model, string list) {
        StartContests(model);
        try {
            object param = id == 5816
                ? new Window_BalanceReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam }
                : new Window_NewTournamentReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam };
            WindowManager.ShowWindow(id, param);

            var team = Root(id).transform.Find(list).GetComponent<LoopListView2>().GetShownItemByItemIndex(0).transform;
            Assert.Equal(5, team.childCount);
            Assert.True(team.GetChild(2).GetComponent<MonoSkin>().GetGameObject("Image_NoData").activeSelf);
        } finally {
            EndContests(id);
        }
    }

    // The balance ready window's cards show the balance copies of the heroes that the server put
    // in the attack team (1301).
    [Fact]
    public void BalanceReadyShowsTheHeroesOfTheAttackTeam() {
        StartContests(1);
        try {
            ConfHero.Add(new ConfHero { sn = 10093, name = "Knight", relation = 1, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 1, cardTextLight = "#FFFFFF", relationData = new float[5] });
            var heroes = new SCHeroUpdate();
            heroes.add.Add(new DHero { id = 7401, confId = 10093, level = 5 });
            MsgHandler.Dispatch(1502, heroes);
            var teams = new SCTeamUpdate();
            teams.teams.Add(new DTeam { teamType = 1301, items = { new DTeamItem { positionId = 3, heroId = 7401 } } });
            MsgHandler.Dispatch(2609, teams);
            WindowManager.ShowWindow(5816, new Window_BalanceReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam });

            var team = Root(5816).transform.Find("Rect_Player/ScrollView").GetComponent<LoopListView2>().GetShownItemByItemIndex(0).transform;
            Assert.False(team.GetChild(2).GetComponent<MonoSkin>().GetGameObject("Image_NoData").activeSelf);
        } finally {
            var empty = new SCTeamUpdate();
            empty.teams.Add(new DTeam { teamType = 1301 });
            MsgHandler.Dispatch(2609, empty);
            var del = new SCHeroUpdate();
            del.del.Add(7401);
            MsgHandler.Dispatch(1502, del);
            EndContests(5816);
        }
    }

    // The balance team window 5815 shows its heroes' cost against the leadership, and the power of
    // their troops and artifact, with the artifact in its slot's row.
    [Fact]
    public void BalanceTeamShowsTheCostAndPowerOfItsSlots() {
        StartContests(1);
        try {
            ConfConstants.Add(new ConfConstants { sn = "BALANCE_MATCH_LEADERSHIP", value = "60" });
            ConfConstants.Add(new ConfConstants { sn = "INIT_TOKEN_BALANCE_MATCH", value = "10" });
            ConfHero.Add(new ConfHero { sn = 10093, name = "Knight", teamCost = 12, relation = 1, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfHero.Add(new ConfHero { sn = 10094, name = "Archer", teamCost = 9, relation = 1, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 1, cardTextLight = "#FFFFFF", relationData = new float[5] });
            var heroes = new SCHeroUpdate();
            heroes.add.Add(new DHero { id = 7401, confId = 10093, level = 5 });
            heroes.add.Add(new DHero { id = 7402, confId = 10094, level = 5 });
            MsgHandler.Dispatch(1502, heroes);
            TroopModel.Instance.Add(7501, new TroopData { ID = 7501, TeamPower = 100, ConfTroops = new ConfTroops { relation = 1 } });
            TroopModel.Instance.Add(7502, new TroopData { ID = 7502, TeamPower = 100, ConfTroops = new ConfTroops { relation = 1 } });
            ArtifactModel.Instance.Add(7601, new ArtifactData { Id = 7601, Power = 50, ConfArtifacts = new ConfArtifacts() });
            var teams = new SCTeamUpdate();
            teams.teams.Add(new DTeam { teamType = 1301, items = {
                new DTeamItem { positionId = 1, heroId = 7401, troopId = 7501, equipmentId = 7601 },
                new DTeamItem { positionId = 2, heroId = 7402, troopId = 7502 } } });
            MsgHandler.Dispatch(2609, teams);
            WindowManager.ShowWindow(5815, new Window_EditTeamBalance.TournamentParam { teamId = 1301 });

            Assert.Equal("21/60", Text(5815, "Rect_TeamInfo/Image_RightBg/Text_TeamCost"));
            Assert.Equal("250", Text(5815, "Rect_TeamInfo/Image_LeftBg/Text_TeamPower"));
            var row = Root(5815).transform.Find("Rect_HeroTroop/HeroTroopGroup").GetChild(0).GetComponent<MonoSkin>();
            Assert.Equal("50", row.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Power").text);
        } finally {
            var empty = new SCTeamUpdate();
            empty.teams.Add(new DTeam { teamType = 1301 });
            MsgHandler.Dispatch(2609, empty);
            var del = new SCHeroUpdate();
            del.del.AddRange(new[] { 7401, 7402 });
            MsgHandler.Dispatch(1502, del);
            TroopModel.Instance.Remove(7501);
            TroopModel.Instance.Remove(7502);
            ArtifactModel.Instance.Remove(7601);
            EndContests(5815);
        }
    }

    // A reroll in the balance ready window opened from the raid map takes over its repeating match
    // requests, so closing the window stops them all.
    [Fact]
    public void BalanceReadyClosedAfterARerollSendsNoMoreMatchRequests() {
        StartContests(1);
        int food = PlayerModel.Instance.Food;
        var sent = new System.Collections.Generic.List<int>();
        try {
            PlayerModel.Instance.Food = 5;
            Net.Sender = (id, body, wait) => sent.Add(id);
            WindowManager.ShowWindow(5816, new Window_BalanceReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids });
            Root(5816).transform.Find("Rect_Bottom/gameButton_Reroll").GetComponent<GameButton>().Click();
            WindowManager.HideWindow(5816);
            sent.Clear();
            for (int i = 0; i < 12; i++)
                HostLoop.RunFrame(1f);
            Assert.DoesNotContain(3338, sent);
        } finally {
            Net.Sender = null;
            PlayerModel.Instance.Food = food;
            EndContests(5816);
        }
    }

    // Closing the balance ready window that was entered from the battle log returns to the
    // tournament ready window.
    [Fact]
    public void BalanceReadyClosedFromTheBattleLogOpensTheTournamentReady() {
        StartContests(1);
        try {
            HotSingleton<Hot_Project.RaidsModel>.Instance.pvpBattleType = PvpBattleType.BattleLog;
            WindowManager.ShowWindow(5816, new Window_BalanceReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam });

            Root(5816).transform.Find("Rect_Top/gameButton_Close").GetComponent<GameButton>().Click();
            Assert.False(WindowManager.IsOpen(5816));
            Assert.True(WindowManager.IsOpen(5802));
        } finally {
            EndContests(5802, 5816);
        }
    }

    // A tap on a hero card of the tournament ready window opens its team editing; Apply, and the
    // server's save reply where edits of other teams are pending, close that and show the ready window.
    [Fact]
    public void TournamentReadyHeroCardOpensTeamEditingAndApplyReturns() {
        StartContests(1);
        try {
            ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
            ConfConstants.Add(new ConfConstants { sn = "INIT_TOKEN_TOURNAMENT", value = "10" });
            WindowManager.ShowWindow(5802, new Window_TournamentReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam });

            var team = Root(5802).transform.Find("Rect_Player/ScrollView").GetComponent<LoopListView2>().GetShownItemByItemIndex(0).transform;
            team.GetChild(2).GetComponent<GameButton>().Click();
            Assert.True(WindowManager.IsOpen(5801));
            WindowManager.HideWindow(5802);
            wxb.hotMgr.ApplyFixes(typeof(hot.hotApp).Assembly);
            Click(5801, "GameButton_Apply");
            MsgHandler.Dispatch(2611, new SCSaveTeam { result = true });
            Assert.False(WindowManager.IsOpen(5801));
            Assert.True(WindowManager.IsOpen(5802));
        } finally {
            EndContests(5801, 5802);
        }
    }

    // The tournament team editing shows its relation condition (Item3) with a special attack
    // config, also after an opening without one hid it.
    [Fact]
    public void TournamentTeamEditingShowsTheRelationsAfterAnOpeningWithoutConfig() {
        StartContests(1);
        try {
            ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
            ConfConstants.Add(new ConfConstants { sn = "INIT_TOKEN_TOURNAMENT", value = "10" });
            ConfSpecialAttack.Add(new ConfSpecialAttack { sn = 9702, par1 = new[] { 3 }, par2 = new[] { 3 }, par3 = new[] { 2 } });
            int team = HotSingleton<Hot_Project.RaidsModel>.Instance.DefTeamID;
            WindowManager.ShowWindow(5801, new Window_EditTeamTournament.TournamentParam { teamId = team });
            WindowManager.HideWindow(5801);
            WindowManager.ShowWindow(5801, new Window_EditTeamTournament.TournamentParam { teamId = team, specialAttackSn = 9702 });
            Assert.True(Root(5801).transform.Find("Rect_Condition/Items/Item3").gameObject.activeSelf);
        } finally {
            EndContests(5801);
        }
    }

    // The Loot buttons of the tournament and balance pages open their reward lists.
    [Theory]
    [InlineData("Rect_Tournament", 5800)]
    [InlineData("Rect_Balance", 5814)]
    public void LootButtonOpensTheRewardList(string page, int list) {
        StartContests(1);
        int medal = PlayerModel.Instance.MedalLevel;
        try {
            foreach (var key in new[] { "RANK_TOURNAMENT_SHOW_NUM", "TOURNAMENT_LOSSES_TIMES", "TOURNAMENT_PREPARE_TIME", "TOURNAMENT_BATTLE_TIME", "TOURNAMENT_RELIVE_COST",
                "TOURNAMENT_EXPIRES_DAYS", "RANK_BALANCE_MATCH_SHOW_NUM", "BALANCE_MATCH_LOSSES_TIMES", "BALANCE_MATCH_PREPARE_TIME", "BALANCE_MATCH_BATTLE_TIME",
                "BALANCE_MATCH_RELIVE_COST", "BALANCE_MATCH_EXPIRES_DAYS", "INIT_TOKEN_TOURNAMENT", "INIT_TOKEN_BALANCE_MATCH", "INIT_PVP_NUM_REWARD", "TOURNAMENT_LOOT_CHANGE_TIME" })
                ConfConstants.Add(new ConfConstants { sn = key, value = "10" });
            PlayerModel.Instance.MedalLevel = 1;
            ConfRaidRank.Add(new ConfRaidRank { sn = 1, boxImage = "box" });
            WindowManager.ShowWindow(1900, new Window_RaidsNewScript.Param());

            Root(1900).transform.Find(page + "/Rect_TopInfo/Rect_Buttons/GameButton_Loot").GetComponent<GameButton>().Click();
            Assert.True(WindowManager.IsOpen(list));
        } finally {
            PlayerModel.Instance.MedalLevel = medal;
            EndContests(list, 1900);
        }
    }

    // In a three-team contest, the transition window (5812) that a first battle's result opens
    // asks for the next battle after 2 s; with no battle started 6 s later it shows its retry tip
    // and Give up, which sends the give-up (3352) and closes it.
    [Fact]
    public void TransitionWindowOffersGiveUpWhenTheNextBattleDoesNotStart() {
        StartContests(3);
        var sent = new System.Collections.Generic.List<int>();
        Net.Sender = (id, body, wait) => sent.Add(id);
        try {
            MsgHandler.Dispatch(3307, new SCRaidContestMatchResult { opponentInfo = new DMatchInfo { id = 77 } });
            WindowManager.ShowWindow(5812, new Window_NewTournamentBattleTransition.Param { isWin = true, TeamID = HotSingleton<Hot_Project.RaidsModel>.Instance.NewAtkTeamID_2 });
            for (int f = 0; f < 21; f++) HostLoop.RunFrame(0.1f);
            Assert.Contains(3308, sent);
            for (int f = 0; f < 65; f++) HostLoop.RunFrame(0.1f);

            Assert.True(Root(5812).transform.Find("Text_ReStartBattleTip").gameObject.activeSelf);
            Assert.True(Root(5812).transform.Find("GameButton_No").gameObject.activeSelf);
            Click(5812, "GameButton_No");
            Assert.Contains(3352, sent);
            Assert.False(WindowManager.IsOpen(5812));
        } finally {
            Net.Sender = null;
            EndContests(5812);
        }
    }

    // The battle log opened before any log update has arrived shows, on its defense tab, the
    // last grade of the defense table.
    [Fact]
    public void BattleLogDefenseTabBeforeAnyLogUpdateShowsTheLastGrade() {
        StartContests(1);
        try {
            ConfTournamentDefence.Add(new ConfTournamentDefence { sn = 1, defenceLevel = "S" });
            LanguageManager.Instance.Texts["raids_tournament_history_subtitle_defense"] = "Grade {0}";
            WindowManager.ShowWindow(5803, null);
            Root(5803).transform.Find("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Def").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Assert.Equal("Grade " + ConfTournamentDefence.array[ConfTournamentDefence.array.Count - 1].defenceLevel, Text(5803, "Image_Bg/text_Desc"));
        } finally {
            LanguageManager.Instance.Texts.Remove("raids_tournament_history_subtitle_defense");
            EndContests(5803);
        }
    }

    // A reroll in the tournament ready window opened from the raid map takes over its repeating
    // match requests, so closing the window stops them all.
    [Fact]
    public void TournamentReadyClosedAfterARerollSendsNoMoreMatchRequests() {
        StartContests(1);
        int food = PlayerModel.Instance.Food;
        var sent = new System.Collections.Generic.List<int>();
        try {
            PlayerModel.Instance.Food = 5;
            Net.Sender = (id, body, wait) => sent.Add(id);
            WindowManager.ShowWindow(5802, new Window_TournamentReadyToBattle.Param { OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids });
            Click(5802, "Rect_Bottom/gameButton_Reroll");
            WindowManager.HideWindow(5802);
            sent.Clear();
            for (int i = 0; i < 12; i++)
                HostLoop.RunFrame(1f);
            Assert.DoesNotContain(3306, sent);
        } finally {
            Net.Sender = null;
            PlayerModel.Instance.Food = food;
            EndContests(5802);
        }
    }

    // The tournament result shown with no rematch left, then again with a rematch left, shows the
    // rematch button enabled.
    [Fact]
    public void TournamentResultOffersTheRematchOnceARematchIsLeft() {
        StartContests(1);
        try {
            MsgHandler.Dispatch(3307, new SCRaidContestMatchResult { opponentInfo = new DMatchInfo { id = 88 } });
            WindowManager.ShowWindow(5804, new Window_TournamentBattleResult.Param { isWin = true });
            WindowManager.HideWindow(5804);
            HotSingleton<Hot_Project.RaidsModel>.Instance.rebattleAmount = 1;
            WindowManager.ShowWindow(5804, new Window_TournamentBattleResult.Param { isWin = false });

            var rematch = Root(5804).transform.Find("gameButton_Rematch").GetComponent<GameButton>();
            Assert.True(rematch.gameObject.activeSelf);
            Assert.True(rematch.IsButtonEnable);
        } finally {
            EndContests(5804);
        }
    }

    // The raid window's page of a player at the loss limit who has bought two of the three revives
    // that each relive cost list holds.
    static void ShowRaidsPageAtTheLossLimit(string toggle) {
        foreach (var key in new[] { "RANK_TOURNAMENT_SHOW_NUM", "TOURNAMENT_LOSSES_TIMES", "TOURNAMENT_PREPARE_TIME", "TOURNAMENT_BATTLE_TIME",
            "TOURNAMENT_EXPIRES_DAYS", "RANK_BALANCE_MATCH_SHOW_NUM", "BALANCE_MATCH_LOSSES_TIMES", "BALANCE_MATCH_PREPARE_TIME", "BALANCE_MATCH_BATTLE_TIME",
            "BALANCE_MATCH_EXPIRES_DAYS", "INIT_TOKEN_TOURNAMENT", "INIT_TOKEN_BALANCE_MATCH", "INIT_PVP_NUM_REWARD", "TOURNAMENT_LOOT_CHANGE_TIME" })
            ConfConstants.Add(new ConfConstants { sn = key, value = "3" });
        ConfConstants.Add(new ConfConstants { sn = "TOURNAMENT_RELIVE_COST", value = "10,20,30" });
        ConfConstants.Add(new ConfConstants { sn = "BALANCE_MATCH_RELIVE_COST", value = "60,70,80" });
        ConfBalanceActive.Add(new ConfBalanceActive { sn = 9701, charColor = new[] { "#FFFFFF", "#FFFFFF" }, frameColor = "#FFFFFF" });
        ConfBalanceBonus.Add(new ConfBalanceBonus { sn = 1, value = 100, rewardId = new int[0] });
        ConfRaidRank.Add(new ConfRaidRank { sn = 1, boxImage = "box" });
        PlayerModel.Instance.MedalLevel = 1;
        MsgHandler.Dispatch(3301, new SCRaidContestInit { sn = 1, model = 1, raidContest = new DRaidContest { signUp = true, raidContestStatus = 2, failure = 3, buyFailureNum = 2 } });
        MsgHandler.Dispatch(3333, new SCRaceBalanceInit { sn = 9701, raceBalance = new DRaceBalance { signUp = true, raceBalanceStatus = 2, failure = 3, buyFailureNum = 2 } });
        WindowManager.ShowWindow(1900, new Window_RaidsNewScript.Param());
        Root(1900).transform.Find("Toggle_Group/" + toggle).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
    }

    // At the loss limit with one revive left, the tournament page offers it at its price.
    [Fact]
    public void TournamentAtTheLossLimitOffersTheLastRevive() {
        StartContests(1);
        int medal = PlayerModel.Instance.MedalLevel;
        try {
            ShowRaidsPageAtTheLossLimit("Toggle_Tournament");
            Assert.True(Root(1900).transform.Find("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue").gameObject.activeSelf);
            Assert.Equal("30", Text(1900, "Rect_Tournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue/RectRoot/Num"));
        } finally {
            PlayerModel.Instance.MedalLevel = medal;
            EndContests(1900);
        }
    }

    // At the loss limit with one revive left, the balance page offers it at its balance price, and
    // Continue asks to confirm the balance list's first price, as the tournament's does.
    [Fact]
    public void BalanceAtTheLossLimitOffersTheLastReviveAtTheBalancePrice() {
        StartContests(1);
        int gem = PlayerModel.Instance.Gem, medal = PlayerModel.Instance.MedalLevel;
        try {
            PlayerModel.Instance.Gem = 100;
            HostWindows.Regist<Window_TwiceTokenConfirmScript>(1118);
            ShowRaidsPageAtTheLossLimit("Toggle_Balance");
            Assert.True(Root(1900).transform.Find("Rect_Balance/Rect_Battle/Rect_UnEditTeam/GameButton_Continue").gameObject.activeSelf);
            Assert.Equal("80", Text(1900, "Rect_Balance/Rect_Battle/Rect_UnEditTeam/GameButton_Continue/RectRoot/Num"));
            Click(1900, "Rect_Balance/Rect_Battle/Rect_UnEditTeam/GameButton_Continue");
            Assert.Equal(60, HostWindows.Param<Window_TwiceTokenConfirmScript.Param>(1118).NeedGemNum);
        } finally {
            PlayerModel.Instance.Gem = gem;
            PlayerModel.Instance.MedalLevel = medal;
            EndContests(1118, 1900);
            HostWindows.Drop(1118);
        }
    }

    // The player info of the own tournament defense team shows its cost against the level's limit.
    [Fact]
    public void OwnTournamentTeamInfoShowsTheTeamCost() {
        StartContests(1);
        try {
            ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
            int team = HotSingleton<Hot_Project.RaidsModel>.Instance.DefTeamID;
            WindowManager.ShowWindow(1902, new Window_RaidPlayerInfo.Param { teamId = team, OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournament });
            Assert.Equal("0/50", Text(1902, "GameButton_BlackBg/Rect_Player/GameButton_TeamCost/team_cost_num"));
        } finally {
            EndContests(1902);
        }
    }
}
