/*
 * Drives single windows of the main client through WindowManager after filling the models and
 * config tables they read, then asserts on the texts, list counts and requests those windows
 * produce. Requests are caught by putting a delegate into Net.Sender or Functions.Net.Sender: the
 * first records message ids, the second the request objects, and each test sets the sender back to
 * null in its finally. Tests that dispatch messages start the message manager first and call
 * ReleaseAll at the end; the others fill models and windows directly and remove what they added.
 */
using System;
using System.Collections.Generic;
using Hot_Project;
using HotMsg;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// Jobs that open on the player's data as the host hands it to the main client's models, after
// the host's start: game switches, passed levels, stage level rows, artifacts, resources, summon
// groups and heroes with their config rows.
[Collection("Start")]
public class PlayerDataTests {
    /// <summary>
    /// xUnit builds a new instance for each test, so the config folder under the test output
    /// directory is set, and the hot app's Init runs, before every test.
    /// </summary>
    public PlayerDataTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    /// <summary>
    /// Replaces Net.Sender with a delegate that appends each sent message id and ignores the body
    /// and wait flag, then returns the list it fills; callers set Net.Sender back to null.
    /// </summary>
    static List<int> Capture() {
        var sent = new List<int>();
        Net.Sender = (id, body, wait) => sent.Add(id);
        return sent;
    }

    // With the gem summon switched on and its level condition passed, a full bar's claim sends
    // CSGemSummon.
    [Fact]
    public void GemSummonClaimSendsOnceSwitchedOnAndItsLevelPassed() {
        HotHost.Call("InitMessageManager");
        var sent = Capture();
        var now = PlayerInfoModel.Instance.CurrentTimestamp;
        try {
            // The summon row's condition names the level passed here, and its count of 50 equals
            // the progress dispatched below, so the bar is full.
            ApplicationModel.Instance.SetSwitch(new List<msg.DGameSwitch> { new msg.DGameSwitch { switchKey = "summon_gems_close", switchValue = "0" } });
            WorldMapModel.Instance.SetPassLevel(10105);
            ConfSummonGems.Add(new ConfSummonGems { sn = 9501, condition = 10105, count = 50, groupId = 95 });
            ConfSummonGemsGoods.Add(new ConfSummonGemsGoods { sn = 9511, group = 95 });
            // Start and end are the timestamp times 1000, one minute before and one hour after
            // 1700000000, so the current time lies between them.
            long time = PlayerInfoModel.Instance.CurrentTimestamp = 1700000000;
            MsgHandler.Dispatch(1318, new SCGemSummonInit { sn = 9501, status = 1, progress = 50, startTime = (time - 60) * 1000, endTime = (time + 3600) * 1000 });

            WindowManager.ShowWindow(2120);
            Click(2120, "Rect_Heros/Bg/GameButton_Claim");
            // Comparing with a one-element array checks that the claim is the only request sent,
            // and that its id is 1320.
            Assert.Equal(new[] { 1320 }, sent);
        } finally {
            WindowManager.HideWindow(2120);
            PlayerInfoModel.Instance.CurrentTimestamp = now;
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The gem summon window lists its group's goods even when another group's goods come first
    // in the config.
    [Fact]
    public void GemSummonListsItsGroupsGoodsAfterAnotherGroups() {
        HotHost.Call("InitMessageManager");
        try {
            ConfSummonGems.Add(new ConfSummonGems { sn = 9502, count = 50, groupId = 96 });
            // Goods 9521 belong to group 97 and come first; only 9522 matches the summon's groupId
            // of 96.
            ConfSummonGemsGoods.Add(new ConfSummonGemsGoods { sn = 9521, group = 97 });
            ConfSummonGemsGoods.Add(new ConfSummonGemsGoods { sn = 9522, group = 96 });
            MsgHandler.Dispatch(1318, new SCGemSummonInit { sn = 9502, status = 1, progress = 10 });

            WindowManager.ShowWindow(2120);
            var content = Root(2120).transform.Find("Rect_Heros/Bg/Rect_HeroList/Bg/Scroll_HeroViewLoop").GetComponent<ScrollViewLoop>().content;
            // Only active children are counted, so inactive children of the content don't add to
            // the result; the single expected one is the group-96 goods.
            int shown = 0;
            for (int i = 0; i < content.childCount; i++)
                if (content.GetChild(i).gameObject.activeSelf) shown++;
            Assert.Equal(1, shown);
        } finally {
            WindowManager.HideWindow(2120);
            HotHost.Call("ReleaseAll");
        }
    }

    // On a passed level the loot-ticket sweep sends the level and the count chosen.
    [Fact]
    public void LootTicketSweepSendsForAPassedLevel() {
        var sent = new List<msg.CSSweepStageLevel>();
        // This sender receives the request object itself, and the cast exposes the sweep's fields
        // to the asserts; any other request type sent here would throw InvalidCastException.
        Functions.Net.Sender = (m, body, wait) => sent.Add((msg.CSSweepStageLevel)m);
        try {
            ConfItem.Add(new ConfItem { sn = 5005 });
            var tickets = new ItemData();
            // The player holds three tickets of item 5005 and 20 energy, and the level row costs 6
            // energy.
            tickets.InitDataBySn(5005, 3);
            ItemModel.Instance.Add(5005, tickets);
            ConfLevelInfo.Add(new ConfLevelInfo { sn = 10106, chapter = 1, energy = 6 });
            PlayerModel.Instance.PveEnergy = 20;
            WorldMapModel.Instance.SetPassLevel(10106);

            WindowManager.ShowWindow(1119, new Window_UseLootTicketsScript.Param { MissonID = 10106, Obj = new Window_EditTeam.WindowEditTeamParam() });
            Click(1119, "GameButton_Use");
            Assert.Equal(10106, Assert.Single(sent).levelId);
            // Assert.Single fails unless exactly one request was sent; the count sent when the
            // choice is left unchanged is 1.
            Assert.Equal(1, sent[0].amount);
        } finally {
            WindowManager.HideWindow(1119);
            ItemModel.Instance.Remove(5005);
            Functions.Net.Sender = null;
        }
    }

    // After a won stage battle, Next leaves the result window for the map.
    [Fact]
    public void BattleResultNextLeavesAfterAWonStageBattle() {
        // Puts in the scene's SDKManager object with an AdManager, and a drop item time of 0.1 for
        // each star grade key, before the result window is shown.
        new GameObject("SDKManager").AddComponent<AdManager>();
        foreach (var key in new[] { "DROP_ITEM_TIME_NORMAL", "DROP_ITEM_TIME_3_STAR", "DROP_ITEM_TIME_4_STAR", "DROP_ITEM_TIME_5_STAR" })
            ConfConstants.Add(new ConfConstants { sn = key, value = "0.1" });
        // Chapter 1 holds the won level 10101 and a second level, 10102.
        ConfChapterList.Add(new ConfChapterList { sn = 1 });
        ConfLevelInfo.Add(new ConfLevelInfo { sn = 10101, chapter = 1 });
        ConfLevelInfo.Add(new ConfLevelInfo { sn = 10102, chapter = 1 });

        WindowManager.ShowWindow(1116, new Window_BattleResultScript.Param { MissonID = 10101, IsWin = true, IsShowEffect = true, BattleType = 1, DDropInfo = new msg.DDropInfo() });
        Click(1116, "GameButton_Next");
        Assert.False(WindowManager.IsOpen(1116));
    }

    // Artifact evolve lists the held artifacts but the one evolving as material; the one selected
    // is sent with the evolve request.
    [Fact]
    public void ArtifactEvolveListsTheOtherArtifactsAsMaterialAndSendsTheOneSelected() {
        var sent = new List<msg.CSEquipmentUpgrade>();
        Functions.Net.Sender = (m, body, wait) => sent.Add((msg.CSEquipmentUpgrade)m);
        try {
            // All three artifacts use config 31. The model then hands back 9201 as the one to
            // evolve, and it gets an evolve row that costs one artifact.
            ConfArtifacts.Add(new ConfArtifacts { sn = 31, relation = 2 });
            foreach (var id in new[] { 9201, 9202, 9203 }) {
                var artifact = new ArtifactData();
                artifact.SetArtifactData(new msg.DEquipment { id = id, confId = 31 });
                ArtifactModel.Instance.Add(id, artifact);
            }
            var evolving = ArtifactModel.Instance.GetDataByKey(9201);
            evolving.ConfArtifactsEvolve = new ConfArtifactsEvolve { artifactsCost = 1 };

            WindowManager.ShowWindow(3220, new Window_ArtifactEvolveScript.Param { ArtifactData = evolving });
            var list = Root(3220).transform.Find("ScrollViewLoop_List").GetComponent<ScrollViewLoop>();
            // Three held artifacts minus the one evolving give the 2 entries of the material list.
            Assert.Equal(2, list.MaxCount);
            // Clicking the first entry's background button selects it as material, and the evolve
            // request then carries it in useIds.
            list.content.GetChild(0).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_Bg").Click();
            Click(3220, "Rect_Artifact/Rect_Content/GameButton_Evolve");
            Assert.Equal(9201, Assert.Single(sent).targetId);
            // The single use id must be one of the other two artifacts, because the test does not
            // fix which one fills the first entry.
            Assert.Contains(Assert.Single(sent[0].useIds), new[] { 9202, 9203 });
        } finally {
            WindowManager.HideWindow(3220);
            foreach (var id in new[] { 9201, 9202, 9203 })
                ArtifactModel.Instance.Remove(id);
            Functions.Net.Sender = null;
        }
    }

    // The bag's artifact page lists the held artifacts.
    [Fact]
    public void BagArtifactPageListsTheHeldArtifacts() {
        try {
            ConfArtifacts.Add(new ConfArtifacts { sn = 31, relation = 2 });
            var artifact = new ArtifactData();
            artifact.SetArtifactData(new msg.DEquipment { id = 9204, confId = 31 });
            ArtifactModel.Instance.Add(9204, artifact);

            WindowManager.ShowWindow(1201);
            // Turning the Artifacts toggle on switches the bag to its artifact page before the
            // list's count is read; the one artifact this test adds gives the count of 1.
            Root(1201).transform.Find("Toggle_Group_Advance/Toggle_Artifacts").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Assert.Equal(1, Root(1201).transform.Find("Rect_Item").GetComponent<ScrollViewLoop>().MaxCount);
        } finally {
            WindowManager.HideWindow(1201);
            ArtifactModel.Instance.Remove(9204);
        }
    }

    // With the food the research costs, the training confirm sends the research request.
    [Fact]
    public void TrainingResearchConfirmSendsWhenTheFoodSuffices() {
        var sent = Capture();
        try {
            // Resource row 3 has type Food, which links the formula's researchResource 3 to the
            // player's Food. The player's 600 food is more than the 500 the research costs.
            ConfGameResource.Add(new ConfGameResource { sn = 3, resType = "Food" });
            PlayerModel.Instance.Food = 600;
            var formula = new ConfTrainningFormula { sn = 7, researchResource = 3, researchCost = 500, trainningName = "drill" };

            WindowManager.ShowWindow(1602, new Window_BuildTrainConsume.Param { ConsumeType = ConsumeType.research, ConfTrainningFormula = formula,
                SCBuildingTrain = new msg.SCBuildingTrain { building = new msg.DCommonBuilding { buildingId = 4 } } });
            Click(1602, "GameButton_Confirm");
            Assert.Equal(new[] { 5030 }, sent);
        } finally {
            WindowManager.HideWindow(1602);
            PlayerModel.Instance.Food = 0;
            Net.Sender = null;
        }
    }

    // The artifact banner opens at the middle of its endless page range, which shows the first
    // artifact of its group.
    [Fact]
    public void ArtifactBannerOpensOnTheFirstArtifactOfItsGroup() {
        try {
            ConfArtifacts.Add(new ConfArtifacts { sn = 31, relation = 2, name = "first" });
            ConfArtifacts.Add(new ConfArtifacts { sn = 32, relation = 2, name = "second" });
            ConfSummonGroups.Add(new ConfSummonGroups { sn = 601, featureHeroId = new int[0], otherFeatureHeroId = new int[0] });
            // The summon info lists group 601, whose feature hero lists are empty. The model's
            // group 601 holds artifacts 31 and 32 in that order, which is why "first" is the
            // expected name.
            SummonModel.Instance.SummonInfo = new msg.SCSummonInfo { summons = { new msg.DSummonInfo { summonSn = 601 } } };
            SummonModel.Instance.groupHeroes[601] = new List<int> { 31, 32 };
            // The prefab's five star marks, which the blank placeholder lacks.
            WindowManager.PreInitWindow(2108);
            for (int i = 0; i < 5; i++)
                new GameObject("Star").transform.SetParent(Root(2108).transform.Find("Rect_Down/StarObj"), false);

            WindowManager.ShowWindow(2108, 0);
            Assert.Equal("first", Text(2108, "Rect_Down/NameTxt"));
        } finally {
            WindowManager.HideWindow(2108);
            SummonModel.Instance.groupHeroes.Remove(601);
        }
    }

    // Hero info shows the stats and cost of the hero's row at its level and rank, and its exp
    // against the level row; level up shows the same exp.
    [Fact]
    public void HeroInfoAndLevelUpShowTheValuesOfTheHerosRows() {
        try {
            ConfConstants.Add(new ConfConstants { sn = "HERO_BREK_MAX", value = "3" });
            ConfConstants.Add(new ConfConstants { sn = "HERO_BREK_LEVEL_MAX", value = "10" });
            ConfConstants.Add(new ConfConstants { sn = "HERO_EVOLVE_UPGRADE_LEVEL_LIMIT", value = "5" });
            ConfRelation.Add(new ConfRelation { sn = 2 });
            ConfSkill.Add(new ConfSkill { sn = 0 });
            // Hero 102 is at level 5 and rank 2. Its row gives atk and hp with their growth rates,
            // and hpUpgrade is left unset, so hp gains nothing per rank.
            ConfHero.Add(new ConfHero { sn = 102, star = 3, relation = 2, atk = 100, atkUpLv = 10, atkUpgrade = 50, hp = 1000, hpUpLv = 20,
                titleLv = new[] { 10, 20, 30 }, maxTitle = 3, teamCost = 12 });
            ConfHeroUpLevel.Add(new ConfHeroUpLevel { sn = 32005, upgradeExp = 400 });
            // The player holds this one hero.
            foreach (var id in HeroModel.Instance.GetAllKeys())
                HeroModel.Instance.Remove(id);
            var hero = new HeroData();
            hero.InitData(new msg.DHero { id = 7002, confId = 102, level = 5, rank = 2, exp = 150 });
            HeroModel.Instance.Add(7002, hero);

            WindowManager.ShowWindow(1204, new Window_HeroInfoScript.Param { HeroData = hero });
            // 100 + 10 per level past 1 + 50 per rank past 1 + 10 per title level of rank 1.
            Assert.Equal("290", Text(1204, "Rect_SetActive2/Rect_PropertyValue/Image_Attack/Text_Attack"));
            // Hp follows the attack formula with its own rates: 1000 + 20 × 4 levels + 20 × the
            // first title level of 10 = 1280.
            Assert.Equal("1280", Text(1204, "Rect_SetActive2/Rect_PropertyValue/Image_Hp/Text_Hp"));
            Assert.Equal("12", Text(1204, "Rect_SetActive2/Image_TeamCost/Text_TeamCost"));
            // The current exp of 150 comes from the hero message, and the 400 from the level row
            // added above.
            Assert.Equal("150/400", Text(1204, "Rect_SetActive2/Rect_PropertyValue/Text_SliderExp"));

            WindowManager.ShowWindow(1205, new Window_HeroLevelUpScript.Param { HeroData = hero });
            // The level-up window's exp is read from its UI Text component and matches the value
            // hero info shows.
            Assert.Equal("150/400", Root(1205).transform.Find("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_SliderExp").GetComponent<UnityEngine.UI.Text>().text);
        } finally {
            WindowManager.HideWindow(1204);
            WindowManager.HideWindow(1205);
            // Only hero 7002 is removed; the heroes cleared before the test are not put back.
            HeroModel.Instance.Remove(7002);
        }
    }
}
