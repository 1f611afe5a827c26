/*
 * Drives the world boss window through the host's message handlers. After InitMessageManager,
 * three messages are dispatched in order: an activity list holding a world boss entry (2601), the
 * boss main info (2655) and the rank reply (2660). Window 6001 is then expected to be open. Shared
 * singleton state is reset around each test: the quest map model is cleared before and after, the
 * language setting is restored, windows are hidden, and ReleaseAll undoes the handler setup.
 */
using System;
using Hot_Project;
using HotMsg;
using UnityEngine;
using Utils;
using Xunit;

// The world boss window, opened by its rank reply once the activity list holds a world boss.
[Collection("Start")]
public class WorldBossTests {
    public WorldBossTests() {
        // The config folder is pointed at the Config directory beside the test binaries before
        // Init runs.
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // Each battle button opens the world boss team editor with its difficulty.
    [Theory]
    [InlineData("Rect_Cautious/GameButton_CautiousBattle", 1)]
    [InlineData("Rect_Brave/GameButton_BraveBattle", 2)]
    [InlineData("Rect_Extreme/GameButton_ExtremeBattle", 3)]
    public void BattleButtonOpensTheWorldBossTeamEditorWithItsDifficulty(string button, int difficulty) {
        // Clears the quest map model so that a world boss kept from an earlier test is not still
        // stored when the new activity list arrives.
        HotSingleton<Hot_Project.QuestMapModel>.Clear();
        // Handlers must be registered before the Dispatch calls below; ReleaseAll in the finally
        // block undoes this.
        HotHost.Call("InitMessageManager");
        string language = PlayerModel.Instance.LanguageSetting;
        try {
            PlayerModel.Instance.LanguageSetting = "English";
            // The first titan config row's sn serves as the boss level, so the active info row and
            // the activity's normalActiveId both point at it.
            int level = HotConfMythicTitanActive.array[0].sn;
            // Chain from level to monster: this row gives battle data 9902, whose boss1 is 9903,
            // which is added as a monster. The test without this row leaves the monster unknown.
            ConfActiveInfo.Add(new ConfActiveInfo { sn = level, battleData = 9902, teamId = 33 });
            ConfLevelData.Add(new ConfLevelData { sn = 9902, boss1 = 9903, enemyListEnd = new int[0] });
            ConfMonster.Add(new ConfMonster { sn = 9903 });
            ConfGameFunction.Add(new ConfGameFunction { sn = "autowin", needLevel = 10 });
            // Every listed constant is set to "10". This list has one key more than the one in
            // OnWorldBoss: the hero fatigue guide.
            foreach (var key in new[] { "INIT_TOKEN_MYTHIC_TITAN", "MYTHIC_TITAN_GLOBAL_DAMAGE_CHANGE_TIME", "MYTHIC_TITAN_LOOT_CHANGE_TIME", "MYTHIC_TITAN_REFRESH_RANK_TIME",
                "MYTHIC_TITAN_START_SHOW_TIME", "MYTHIC_TITAN_END_SHOW_TIME", "MYTHIC_TITAN_REWARD_DELAY_TIME", "MYTHIC_TITAN_HERO_FATIGUE_GUIDE" })
                ConfConstants.Add(new ConfConstants { sn = key, value = "10" });
            var activities = new SCActivityBarrierInit();
            // The activity ends one hour ahead, in milliseconds. For example, a timestamp of 1000
            // seconds gives (1000 + 3600) * 1000 = 4,600,000.
            activities.infos.Add(new DActivityBarrierInfo { activeRefresh = new DActiveRefreshInfo { activitySN = 9904, activeMainType = (int)QuestMainType.WorldBoss,
                normalActiveId = level, endTime = (PlayerInfoModel.Instance.CurrentTimestamp + 3600) * 1000L } });
            MsgHandler.Dispatch(2601, activities);
            MsgHandler.Dispatch(2655, new SCWorldBossMainInfo { energy = 3 });
            // The rank reply comes last, with empty rank lists; after it the window is read as
            // open.
            MsgHandler.Dispatch(2660, new SCWorldBossRankInfo { attakRank = new DWordBossRank(), attakTotalRank = new DWordBossRank(), leagueRank = new DWordBossLeagueRank() });

            var root = ((UIView)WindowManager.GetWindow(6001)).ViewRoot;
            // Clicks the difficulty's battle button. The three InlineData cases map Cautious,
            // Brave and Extreme to 1, 2 and 3.
            root.transform.Find("Rect_UI/Rect_Fight/Rect_Bottom/Rect_DifficultyGrade/" + button).GetComponent<GameButton>().Click();
            Assert.False(WindowManager.IsOpen(6001));
            Assert.True(WindowManager.IsOpen(6002));
            // The team editor's Data must be an EditTeamParamWorldBoss carrying the clicked
            // button's difficulty.
            Assert.Equal(difficulty, Assert.IsType<EditTeamParamWorldBoss>(((UIView)WindowManager.GetWindow(6002)).Data).difficulty);
        } finally {
            PlayerModel.Instance.LanguageSetting = language;
            // Hides the editor before the boss window, then releases handlers and clears the quest
            // map again so the next test starts empty.
            WindowManager.HideWindow(6002);
            WindowManager.HideWindow(6001);
            HotHost.Call("ReleaseAll");
            HotSingleton<Hot_Project.QuestMapModel>.Clear();
        }
    }

    // Opens the world boss window 6001 on boss level `level`, as its rank reply does, with 3
    // energy; `check` runs on it before it is closed.
    static void OnWorldBoss(int level, Action check) {
        HotSingleton<Hot_Project.QuestMapModel>.Clear();
        HotHost.Call("InitMessageManager");
        string language = PlayerModel.Instance.LanguageSetting;
        try {
            PlayerModel.Instance.LanguageSetting = "English";
            // Same constants as the battle test, without the hero fatigue guide key.
            foreach (var key in new[] { "INIT_TOKEN_MYTHIC_TITAN", "MYTHIC_TITAN_GLOBAL_DAMAGE_CHANGE_TIME", "MYTHIC_TITAN_LOOT_CHANGE_TIME", "MYTHIC_TITAN_REFRESH_RANK_TIME",
                "MYTHIC_TITAN_START_SHOW_TIME", "MYTHIC_TITAN_END_SHOW_TIME", "MYTHIC_TITAN_REWARD_DELAY_TIME" })
                ConfConstants.Add(new ConfConstants { sn = key, value = "10" });
            // Activity sn 9908 differs from the battle test's 9904; the level comes from the
            // caller.
            var activities = new SCActivityBarrierInit();
            activities.infos.Add(new DActivityBarrierInfo { activeRefresh = new DActiveRefreshInfo { activitySN = 9908, activeMainType = (int)QuestMainType.WorldBoss,
                normalActiveId = level, endTime = (PlayerInfoModel.Instance.CurrentTimestamp + 3600) * 1000L } });
            MsgHandler.Dispatch(2601, activities);
            MsgHandler.Dispatch(2655, new SCWorldBossMainInfo { energy = 3 });
            MsgHandler.Dispatch(2660, new SCWorldBossRankInfo { attakRank = new DWordBossRank(), attakTotalRank = new DWordBossRank(), leagueRank = new DWordBossLeagueRank() });
            // The check runs while window 6001 is still open; the finally block closes it
            // afterwards.
            check();
        } finally {
            PlayerModel.Instance.LanguageSetting = language;
            WindowManager.HideWindow(6001);
            HotHost.Call("ReleaseAll");
            HotSingleton<Hot_Project.QuestMapModel>.Clear();
        }
    }

    // A boss level with its titan config but no ConfActiveInfo row leaves the boss monster
    // unknown; the window still opens on its battle tab and shows the energy.
    [Fact]
    public void WorldBossWindowOpensWithoutTheBossActiveInfo() {
        // Uses the second titan row's sn, for which no ConfActiveInfo row is added here.
        OnWorldBoss(HotConfMythicTitanActive.array[1].sn, () => {
            Assert.True(WindowManager.IsOpen(6001));
            // The text "3" comes from the energy carried by the 2655 message.
            Assert.Equal("3", ShownWindows.Text(6001, "Rect_UI/Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyBg/Text_WorldBossEnergyNum"));
        });
    }

    // A reward tier whose drop has no item pool (its ConfItemDrop row is missing) still gets its
    // row on the reward tab.
    [Fact]
    public void RewardTierWithAnEmptyDropPoolIsShown() {
        OnWorldBoss(HotConfMythicTitanActive.array[1].sn, () => {
            // The drop is the first reward id of the first rank tier. Its item1DropID 99971 has no
            // ConfItemDrop row, so the pool is empty.
            ConfDrops.Add(new ConfDrops { sn = HotConfMythicTitanRank.array[0].rewardId[0], item1Num = new[] { 2 }, item1DropID = 99971, sureItem = new int[0], itemNum = new int[0] });
            var root = ShownWindows.Root(6001).transform;
            // Turning on Item3 and then Toggle_Attacks brings up the reward list that is checked
            // next.
            root.Find("Rect_UI/Rect_MenuItems/Toggle_Menu/Content/Item3").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            root.Find("Rect_UI/Rect_Top/Toggle_Menus/Content/Toggle_Attacks").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Assert.NotNull(root.Find("Rect_UI/Rect_Awards").GetComponent<SuperScrollView.LoopListView2>().GetShownItemByItemIndex(0));
        });
    }

    // The world boss the quest map keeps follows the server's update of it, and goes with its
    // deletion.
    [Fact]
    public void WorldBossActivityFollowsItsUpdateAndDeletion() {
        HotSingleton<Hot_Project.QuestMapModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            var init = new SCActivityBarrierInit();
            // No endTime is set here, since only the stored world boss entry is read.
            init.infos.Add(new DActivityBarrierInfo { activeRefresh = new DActiveRefreshInfo { activitySN = 9905, activeMainType = (int)QuestMainType.WorldBoss, normalActiveId = 9906 } });
            MsgHandler.Dispatch(2601, init);
            var update = new SCActivityBarrierUpdate();
            update.barrierInfos.Add(new DActivityBarrierInfo { activeRefresh = new DActiveRefreshInfo { activitySN = 9905, activeMainType = (int)QuestMainType.WorldBoss, normalActiveId = 9907 } });
            // The update reuses activity sn 9905, so the stored entry's level changes from 9906 to
            // 9907.
            MsgHandler.Dispatch(2608, update);
            Assert.Equal(9907, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId);

            // The deletion is matched by activity sn alone.
            MsgHandler.Dispatch(2603, new SCActivityBarrierDel { activitySN = 9905 });
            Assert.Null(HotSingleton<Hot_Project.QuestMapModel>.Instance.CurWorldBossInfo);
        } finally {
            HotHost.Call("ReleaseAll");
            HotSingleton<Hot_Project.QuestMapModel>.Clear();
        }
    }
}
