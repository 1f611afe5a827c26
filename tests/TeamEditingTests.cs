using System;
using System.Collections.Generic;
using Hot_Project;
using SuperScrollView;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// Team editing and the windows that read its slots, after the host's start, with the player's
// heroes, troops, artifacts and items in their models and the team slots set as the windows set
// them: the team window, its artifact, troop and item pickers, and the mine attack.
[Collection("Start")]
public class TeamEditingTests {
    public TeamEditingTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static int Items(int id, string list) { return Root(id).transform.Find(list).GetComponent<ScrollViewLoop>().MaxCount; }

    // Slot 1 of team 3 (the list's third item) in the team window 1209.
    static MonoSkin Team3Slot1() { return Root(1209).transform.Find("ScrollView").GetComponent<LoopListView2>().GetShownItemByItemIndex(2).transform.GetChild(0).GetComponent<MonoSkin>(); }

    // Taps hero `heroId`'s card in the hero picker 1147.
    static void PickHero(int heroId) {
        foreach (Transform card in Root(1147).transform.Find("Rect_HeroBottom/Image_Bg/scrollViewLoop_HeroLoopList/Content"))
            if (HeroItem_New.GetByComponent(card.gameObject).ID == heroId)
                card.GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo").Click();
    }

    static List<int> Capture() {
        var sent = new List<int>();
        Net.Sender = (id, body, wait) => sent.Add(id);
        return sent;
    }

    // The player holds hero 7001 (relation 2, cost 12) and troop 8001 of its relation.
    static void HoldHero() {
        ConfRelation.Add(new ConfRelation { sn = 2 });
        ConfHero.Add(new ConfHero { sn = 101, relation = 2, star = 3, maxTitle = 2, teamCost = 12 });
        ConfTroops.Add(new ConfTroops { sn = 201, relation = 2, star = 3 });
        var hero = new HeroData();
        hero.InitData(new msg.DHero { id = 7001, confId = 101, level = 1, rank = 1 });
        HeroModel.Instance.Add(7001, hero);
        TroopModel.Instance.Add(8001, new TroopData { ID = 8001, ConfTroops = ConfTroops.Get(201) });
        ConfHuman.Add(new ConfHuman { sn = 5, teamCost = 50 });
        PlayerModel.Instance.Level = 5;
    }

    // Team `teamId` gets hero 7001 with troop 8001 in slot 1.
    static void PlaceHero(int teamId) {
        HoldHero();
        EditTeamNewModel.Instance.SetTeamHeroInfo(teamId, 1, 7001, int.MaxValue);
    }

    // A placed hero's cost shows against the level's limit; an empty team sends no battle, a team
    // with a hero does (the defence team 1 holds one).
    [Fact]
    public void TeamEditingShowsAPlacedHeroAndFightsOnlyWithOne() {
        HotHost.Call("InitMessageManager");
        var sent = Capture();
        try {
            EditTeamNewModel.normalTeamList.AddRange(new[] { 1, 2 });
            PlaceHero(1);
            EditTeamNewModel.Instance.DefendTeamId = 1;
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            ConfLevelInfo.Add(new ConfLevelInfo { sn = 10105, chapter = 1, energy = 6 });
            PlayerModel.Instance.PveEnergy = 20;
            PlayerModel.Instance.MaxHeroBagNum = 100;

            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { teamId = 2, CombatLevelsID = 10105 });
            Click(1209, "GameButton_Fight");
            Assert.Empty(sent);
            WindowManager.HideWindow(1209);

            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { teamId = 1, CombatLevelsID = 10105 });
            Assert.Equal("12/50", Root(1209).transform.Find("Rect_TeamInfo/Image_RightBg/Text_TeamCost").GetComponent<TextMeshProUGUI>().text);
            Click(1209, "GameButton_Fight");
            Assert.Equal(new[] { 1662 }, sent);
        } finally {
            WindowManager.HideWindow(1209);
            EditTeamNewModel.normalTeamList.Clear();
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // A beginner-quest fight after the list is scrolled from team 1 to team 2 (which holds the
    // hero and defends) sends team 2, the team it filled and saved.
    [Fact]
    public void NewbieQuestFightSendsTheTeamScrolledTo() {
        HotHost.Call("InitMessageManager");
        var sent = new List<(int id, byte[] body)>();
        Net.Sender = (id, body, wait) => sent.Add((id, body));
        int defendTeam = EditTeamNewModel.Instance.DefendTeamId;
        try {
            EditTeamNewModel.normalTeamList.AddRange(new[] { 1, 2 });
            PlaceHero(2);
            EditTeamNewModel.Instance.DefendTeamId = 2;
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            ConfActiveInfo.Add(new ConfActiveInfo { sn = 9404, energy = 1 });
            PlayerModel.Instance.PveEnergy = 20;
            PlayerModel.Instance.MaxHeroBagNum = 100;

            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { teamId = 1, CombatLevelsID = 9404, OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromNewbieQuest });
            Root(1209).transform.Find("ScrollView").GetComponent<LoopListView2>().MovePanelToItemIndex(1);
            Click(1209, "GameButton_Fight");
            var battle = new HotMsg.CSBeginnerQuestBattle();
            battle.Decode(new Google.Protobuf.CodedInputStream(Assert.Single(sent, s => s.id == 2650).body));
            Assert.Equal(2, battle.teamId);
        } finally {
            WindowManager.HideWindow(1209);
            EditTeamNewModel.Instance.DeleteEditTeamData();
            EditTeamNewModel.normalTeamList.Clear();
            EditTeamNewModel.Instance.DefendTeamId = defendTeam;
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // A hero picked in 1147 for an empty slot of team 3 comes back to 1209 with the held troop of
    // its relation; Apply sends the team in CSSaveTeam and the server's reply closes 1209.
    [Fact]
    public void HeroPickedForAnEmptySlotGetsATroopAndApplySavesTheTeam() {
        HotHost.Call("InitMessageManager");
        wxb.hotMgr.ApplyFixes(typeof(hot.hotApp).Assembly);
        var saved = new List<msg.CSSaveTeam>();
        Functions.Net.Sender = (m, body, wait) => saved.Add((msg.CSSaveTeam)m);
        int defendTeam = EditTeamNewModel.Instance.DefendTeamId;
        try {
            EditTeamNewModel.normalTeamList.AddRange(new[] { 1, 2, 3 });
            HoldHero();
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            EditTeamNewModel.Instance.DefendTeamId = 3;
            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { teamId = 3, OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromHeroList });
            Team3Slot1().GetComponentInMonoSkin<GameButton>("GameButton_NoData").Click();
            HostLoop.RunUntilIdle(0.1f);

            PickHero(7001);
            Click(1147, "Rect_Top/Image_BgOK/GameButton_HeroOK");
            HostLoop.RunUntilIdle(0.1f);
            Assert.True(WindowManager.IsOpen(1209) && !WindowManager.IsOpen(1147));
            Assert.Equal(8001, EditTeamTroopsItem.GetByComponent(Team3Slot1().GetGameObject("Transform_Troops").transform.GetChild(0).gameObject).troopData.ID);

            Click(1209, "GameButton_Apply");
            var item = Assert.Single(Assert.Single(saved).teams.Find(team => team.teamType == 3).items);
            Assert.Equal((7001, 8001), (item.heroId, item.troopId));
            MsgHandler.Dispatch(2611, new HotMsg.SCSaveTeam { result = true });
            Assert.False(WindowManager.IsOpen(1209));
        } finally {
            WindowManager.HideWindow(1147);
            WindowManager.HideWindow(1209);
            EditTeamNewModel.normalTeamList.Clear();
            EditTeamNewModel.Instance.DefendTeamId = defendTeam;
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // Tapping the hero placed in slot 1 of team 3 opens the hero picker 1147 for slot 1, and a
    // second hero (7002) tapped there takes the slot.
    [Fact]
    public void PlacedHeroTapOpensThePickerForItsSlot() {
        HotHost.Call("InitMessageManager");
        try {
            EditTeamNewModel.normalTeamList.AddRange(new[] { 1, 2, 3 });
            PlaceHero(3);
            ConfHero.Add(new ConfHero { sn = 102, relation = 2, star = 3, maxTitle = 2, teamCost = 12 });
            var second = new HeroData();
            second.InitData(new msg.DHero { id = 7002, confId = 102, level = 1, rank = 1 });
            HeroModel.Instance.Add(7002, second);
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            WindowManager.ShowWindow(1209, new Window_EditTeam.WindowEditTeamParam { teamId = 3, OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromHeroList });
            Team3Slot1().GetGameObject("Transform_Hero").transform.GetChild(0).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo").Click();
            HostLoop.RunUntilIdle(0.1f);
            Assert.Equal(1, HostWindows.Param<Window_ChangeHeroForEditTeam_New.Param>(1147).OperatePosition);

            PickHero(7002);
            Assert.Equal(7002, EditTeamNewModel.Instance.GetTeamHeroList(3)[0]?.ID);
        } finally {
            WindowManager.HideWindow(1147);
            WindowManager.HideWindow(1209);
            EditTeamNewModel.Instance.DeleteEditTeamData();
            HeroModel.Instance.Remove(7002);
            EditTeamNewModel.normalTeamList.Clear();
            HotHost.Call("ReleaseAll");
        }
    }

    // With the server's teams (2609: team 1 holds hero 7001), a hero put in team 3's empty slot
    // and discarded on close is gone when 1209 reopens; a name typed in its name editor then is
    // the only change, and Apply sends it without the hero.
    [Fact]
    public void DiscardedEditIsGoneAndApplySendsOnlyTheRename() {
        HotHost.Call("InitMessageManager");
        HostWindows.Regist<Window_TwiceNotarizeScript>(1114);
        var saved = new List<msg.CSSaveTeam>();
        Functions.Net.Sender = (m, body, wait) => saved.Add((msg.CSSaveTeam)m);
        int defendTeam = EditTeamNewModel.Instance.DefendTeamId;
        try {
            EditTeamNewModel.normalTeamList.AddRange(new[] { 1, 2, 3 });
            HoldHero();
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            MsgHandler.Dispatch(2609, new HotMsg.SCTeamUpdate { teams = { new HotMsg.DTeam { teamType = 1, items = { new HotMsg.DTeamItem { positionId = 1, heroId = 7001, troopId = 8001 } } }, new HotMsg.DTeam { teamType = 3 } } });
            EditTeamNewModel.Instance.DefendTeamId = 1;
            var param = new Window_EditTeam.WindowEditTeamParam { teamId = 3, OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromHeroList };
            WindowManager.ShowWindow(1209, param);
            EditTeamNewModel.Instance.SetTeamHeroInfo(3, 1, 7001, int.MaxValue);
            Click(1209, "Rect_Top/GameButton_Close");
            HostWindows.Param<Window_TwiceNotarizeScript.Param>(1114).CancelAc();

            WindowManager.ShowWindow(1209, param);
            Assert.True(Team3Slot1().GetComponentInMonoSkin<GameButton>("GameButton_NoData").gameObject.activeSelf);
            var input = Root(1209).transform.Find("Rect_TeamInfo/EditNameGroup").GetComponentInChildren<TMP_InputField>();
            input.text = "Vanguard";
            input.onEndEdit.Invoke(input.text);
            Click(1209, "GameButton_Apply");
            var team = Assert.Single(Assert.Single(saved).teams);
            Assert.Equal((3, "Vanguard", 0), (team.teamType, team.teamName, team.items.Count));
        } finally {
            WindowManager.HideWindow(1209);
            HostWindows.Drop(1114);
            EditTeamNewModel.normalTeamList.Clear();
            EditTeamNewModel.Instance.DefendTeamId = defendTeam;
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // For the hero in slot 1 the artifact picker lists the held artifacts of its relation and the
    // troop picker its troops; the item picker lists the held battle items (type 1).
    [Fact]
    public void PickersListWhatIsHeldForTheSlot() {
        HotHost.Call("InitMessageManager");
        try {
            PlaceHero(1);
            ConfArtifacts.Add(new ConfArtifacts { sn = 31, relation = 2 });
            ConfArtifacts.Add(new ConfArtifacts { sn = 41, relation = 4 });
            foreach (var (id, sn) in new[] { (9101, 31), (9102, 31), (9103, 41) }) {
                var artifact = new ArtifactData();
                artifact.SetArtifactData(new msg.DEquipment { id = id, confId = sn });
                ArtifactModel.Instance.Add(id, artifact);
            }
            ConfItem.Add(new ConfItem { sn = 501, type = 1 });
            ConfItem.Add(new ConfItem { sn = 502, type = 2 });
            foreach (var sn in new[] { 501, 502 }) {
                var item = new ItemData { ID = sn };
                item.InitDataBySn(sn, 2);
                ItemModel.Instance.Add(sn, item);
            }

            WindowManager.ShowWindow(1149, new Window_ChangeArtifactForEditTeam.Param { TeamID = 1, OperatePosition = 1 });
            Assert.Equal(2, Items(1149, "Rect_ArtifactBottom/scrollViewLoop_ArtifactLoopList"));
            WindowManager.ShowWindow(1146, new Window_ChangeTroopForEditTeam_New.Param { TeamID = 1, OperatePosition = 1 });
            Assert.Equal(1, Items(1146, "Rect_TroopBottom/scrollViewLoop_TroopLoopList"));
            WindowManager.ShowWindow(1145, new Window_ChangeItemForEditTeam_New.Param { TeamID = 1 });
            Assert.Equal(1, Items(1145, "ScrollView_Item"));
        } finally {
            foreach (var id in new[] { 9101, 9102, 9103 })
                ArtifactModel.Instance.Remove(id);
            foreach (var id in new[] { 1149, 1146, 1145 })
                WindowManager.HideWindow(id);
            HotHost.Call("ReleaseAll");
        }
    }

    // With energy left for the chosen team (301) and a hero in it, the mine attack sends
    // CSMineBattle.
    [Fact]
    public void MineAttackSendsWithTheTeamsEnergy() {
        HotHost.Call("InitMessageManager");
        var sent = Capture();
        var mine = MineBattleModel.Instance;
        try {
            PlaceHero(301);
            ConfConstants.Add(new ConfConstants { sn = "MINEWAR_ENERGY_MAX_COUNT", value = "5" });
            EditTeamNewModel.Instance.curMineWarSelectId = 301;
            mine.mineBattleType = 1;
            mine.matchReward = "";
            mine.mMineMatchInfo = new msg.DMineMatchInfo { name = "Foe" };
            mine.mCurClickMine = new msg.DMineInfo { mineId = 55 };
            mine.teamEnergy[301] = 3;

            WindowManager.ShowWindow(4105, new Hot_Project.Window_MineReadyToBattleScript.Param { OpenMineReadyToBattleType = OpenMineReadyToBattleType.FromEditMineBattleTeam });
            Click(4105, "Rect_Bottom/gameButton_Attack");
            Assert.Equal(new[] { 6009 }, sent);
        } finally {
            WindowManager.HideWindow(4105);
            mine.teamEnergy.Clear();
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }
}
