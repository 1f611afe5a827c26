/*
 * Drives activity windows through the host and checks what they show. Each test fills a model by
 * dispatching server messages through MsgHandler or by setting a singleton directly. It then shows
 * a window by id with WindowManager and reads or clicks nodes under a path in the window's view,
 * using the Text, Click and Root helpers imported from ShownWindows. Singletons the tests change,
 * such as the player timestamp, LanguageManager texts and Net.Sender, are set inside the test and
 * put back in a finally block. Most tests open with the host's "InitMessageManager" and close with
 * "ReleaseAll".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Google.Protobuf;
using Hot_Project;
using HotMsg;
using TMPro;
using Utils;
using Xunit;
using static ShownWindows;

// One window of each family shown by id after the host's start, its model filled through its handler.
[Collection("Start")]
public class ActivityWindowTests {
    /// <summary>
    /// xUnit builds a new instance for every test, so this setup runs once before each one.
    /// </summary>
    public ActivityWindowTests() {
        // Points the config loader at the Config folder beside the test binary, before the host's
        // Init is invoked by name.
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // The stage list gives the one event of a main type, named by its month display row.
    static void InitQuest(QuestMainType type, int sn, int monthShowSn, string name) {
        // The row's sn is the monthShowSn that the dispatched init refers to, which is how the
        // window finds the name.
        ConfMonthShow.Add(new ConfMonthShow { sn = monthShowSn, name = name });
        // One barrier info whose activeRefresh carries the event sn, the main type cast to the int
        // the message field holds, and the month row sn. The handler for 2601 turns it into the
        // quest map model's current event of that type.
        MsgHandler.Dispatch(2601, new SCActivityBarrierInit { infos = { new DActivityBarrierInfo {
            activeRefresh = new DActiveRefreshInfo { activitySN = sn, activeMainType = (int)type, monthShowSn = monthShowSn } } } });
    }

    // The tower has ended (start, end and now all at 0), so the window opens on its leaderboard.
    [Fact]
    public void BabylonTowerNewInfoShowsTheFloorScoreAndRankOfTheMainInfo() {
        HotHost.Call("InitMessageManager");
        // Saved so the finally block can restore the clock that other tests rely on.
        var now = PlayerInfoModel.Instance.CurrentTimestamp;
        // Set before the init dispatch, so the tower is judged against time 0 from the start.
        PlayerInfoModel.Instance.CurrentTimestamp = 0;
        try {
            InitQuest(QuestMainType.BabylonTowerNew, 8101, 81, "new tower");
            // Floor 12, score 34567 and ranking 0 are the three values the window's top bar must
            // show.
            MsgHandler.Dispatch(2902, new SCNewBabelTowerMainInfo { result = true, currFloor = 12, score = 34567, ranking = 0 });
            // No parameter is passed; the window reads the tower info the handler stored.
            WindowManager.ShowWindow(5101, null);
            // The expected text is formatted with "N0" in the same culture as the window. Under
            // en-US, for example, 34567 becomes "34,567".
            Assert.Equal(12.ToString("N0"), Text(5101, "Rect_Top/Rect_Score/Master/Value"));
            Assert.Equal(34567.ToString("N0"), Text(5101, "Rect_Top/Rect_Score/Score/Value"));
            // A ranking of 0 is shown as a dash, not as the number.
            Assert.Equal("-", Text(5101, "Rect_Top/Rect_Score/Ranking/Value"));
        } finally {
            // Hidden before the clock is put back and the host released.
            WindowManager.HideWindow(5101);
            PlayerInfoModel.Instance.CurrentTimestamp = now;
            HotHost.Call("ReleaseAll");
        }
    }

    /// <summary>
    /// The race title comes from ConfMonthShow row 21, which the init names through its
    /// monthShowSn.
    /// </summary>
    [Fact]
    public void MonthRaceOpenShowsTheNameOfTheCurrentRace() {
        HotHost.Call("InitMessageManager");
        try {
            InitQuest(QuestMainType.MonthRace, 2101, 21, "spring race");
            // The parameter is the model's current month race info, which InitQuest has just set.
            WindowManager.ShowWindow(1321, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurMonthRaceQuestInfo);
            Assert.Equal("spring race", Text(1321, "Title/Text"));
        } finally {
            HotHost.Call("ReleaseAll");
        }
    }

    /// <summary>
    /// The title uses the month row's name, and the description puts that same name into the
    /// language text's {0} slot.
    /// </summary>
    [Fact]
    public void NewPveOpenDescribesTheCurrentEventByName() {
        HotHost.Call("InitMessageManager");
        // The key maps to a format string for this test only; the finally block removes it.
        LanguageManager.Instance.Texts["quest_singleseasonal_open_panel_desc"] = "Enter {0} now";
        try {
            InitQuest(QuestMainType.NewPVE, 7101, 71, "deep caves");
            WindowManager.ShowWindow(7004, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurNewPveInfo);
            Assert.Equal("deep caves", Text(7004, "Title/Text"));
            // "Enter {0} now" with {0} = "deep caves".
            Assert.Equal("Enter deep caves now", Text(7004, "Desc/Text_Desc"));
        } finally {
            LanguageManager.Instance.Texts.Remove("quest_singleseasonal_open_panel_desc");
            HotHost.Call("ReleaseAll");
        }
    }

    // The anniversary event is named by its active list row, keyed by the event's sub type.
    [Fact]
    public void AnniversaryQuestOpenShowsTheNameOfItsActiveListRow() {
        HotHost.Call("InitMessageManager");
        try {
            // Row sn 1302 matches the init's activeType, not its activitySN 1301, so a lookup by
            // activity sn would find no row.
            ConfActiveList.Add(new ConfActiveList { sn = 1302, name = "party week" });
            MsgHandler.Dispatch(2601, new SCActivityBarrierInit { infos = { new DActivityBarrierInfo {
                // No monthShowSn is given, so the title can only come from the active list row.
                activeRefresh = new DActiveRefreshInfo { activitySN = 1301, activeMainType = (int)QuestMainType.AnniversaryQuest, activeType = 1302 } } } });
            WindowManager.ShowWindow(10007, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurAnniversaryQuestInfo);
            Assert.Equal("party week", Text(10007, "Title/Text"));
        } finally {
            HotHost.Call("ReleaseAll");
        }
    }

    /// <summary>
    /// One level conf, level 5 needing 250, against progress at level 4 with 120 experience. The
    /// window shows the next level, 5, and "120/250".
    /// </summary>
    [Fact]
    public void BattlePassTwoShowsTheNextLevelAndItsExperience() {
        HotHost.Call("InitMessageManager");
        // The scene's SDK object, which the window looks up by name.
        var sdk = new UnityEngine.GameObject("SDKManager");
        // The window looks this component up on the object named SDKManager, so the object must
        // exist before the window is shown.
        sdk.AddComponent<AdManager>();
        try {
            // The template name "pass" is shown upper-cased, as the first assertion expects.
            var conf = new DActivityBattlepassConf { tempConf = new DActivityBattlepassTemplateConf { name = "pass" } };
            conf.levelConfs.Add(new DActivityBattlepassLevelConf { level = 5, reqExp = 250 });
            // Progress and confs arrive together in one init under message 6201.
            MsgHandler.Dispatch(6201, new SCBattlepassTwoInit { sn = 1, battlepass = new DActivityBattlepass { level = 4, exp = 120 }, battlepassConf = conf });
            // Opens on the rewards menu, where the top bar's level and experience are drawn.
            WindowManager.ShowWindow(7413, new Window_BattlePassTwoScript.Param { MenuType = Window_BattlePassTwoScript.MenuType.MT_Rewards });
            Assert.Equal("PASS", Text(7413, "Rect_Top/Title/Text"));
            Assert.Equal("5", Text(7413, "Rect_Top/Rect_Level/Image_Level/Text_Level"));
            Assert.Equal("120/250", Text(7413, "Rect_Top/Rect_Level/Text_Exp"));
        } finally {
            // Removes the SDKManager object created for this test.
            UnityEngine.Object.Destroy(sdk);
            HotHost.Call("ReleaseAll");
        }
    }

    // At the last level, whose reward info the init's progress carries before the level confs, the
    // experience button tells that the pass is at its top level.
    [Fact]
    public void BattlePassTwoExperienceAtTheLastLevelShowsTheMaxLevelTip() {
        HotHost.Call("InitMessageManager");
        var sdk = new UnityEngine.GameObject("SDKManager");
        sdk.AddComponent<AdManager>();
        // Keeps a reference so the finally block can remove the same entry.
        var texts = LanguageManager.Instance.Texts;
        // The tip shows this string, so the assertion can match it exactly.
        texts["ui_battlepass_tip_level_desc_maxlevel"] = "Top level";
        try {
            var conf = new DActivityBattlepassConf { tempConf = new DActivityBattlepassTemplateConf { name = "pass" } };
            // Levels 2 and 3 need 100 and 200 experience; 3 is the last level in the confs.
            conf.levelConfs.Add(new DActivityBattlepassLevelConf { level = 2, reqExp = 100 });
            conf.levelConfs.Add(new DActivityBattlepassLevelConf { level = 3, reqExp = 200 });
            var progress = new DActivityBattlepass { level = 3, exp = 200 };
            // Level 2 carries flag 1 and level 3 none; the init lists both before the level confs
            // are consulted.
            progress.rewardInfo.Add(new DActivityBattlepassRewardInfo { level = 2, flag = 1 });
            progress.rewardInfo.Add(new DActivityBattlepassRewardInfo { level = 3 });
            // giftSpillExp is a repeated field, filled by collection initializer with one value,
            // 100.
            MsgHandler.Dispatch(6201, new SCBattlepassTwoInit { sn = 1, battlepass = progress, battlepassConf = conf, giftSpillExp = { 100 } });
            WindowManager.ShowWindow(7413, new Window_BattlePassTwoScript.Param { MenuType = Window_BattlePassTwoScript.MenuType.MT_Rewards });
            // The tip goes through TipManager, which records the last content shown.
            Click(7413, "Rect_Top/Rect_Level/GameButton_Exp");
            Assert.Equal("Top level", TipManager.Instance.LastContent);
        } finally {
            WindowManager.HideWindow(7413);
            texts.Remove("ui_battlepass_tip_level_desc_maxlevel");
            UnityEngine.Object.Destroy(sdk);
            HotHost.Call("ReleaseAll");
        }
    }

    // Four main quests take two rows of three under the pay prompt; scrolled to the end, the list
    // shows the second row.
    [Fact]
    public void BattlePassTwoChallengesScrollToTheLastMainQuestRow() {
        HotHost.Call("InitMessageManager");
        var sdk = new UnityEngine.GameObject("SDKManager");
        sdk.AddComponent<AdManager>();
        try {
            var conf = new DActivityBattlepassConf { tempConf = new DActivityBattlepassTemplateConf { name = "pass" } };
            conf.levelConfs.Add(new DActivityBattlepassLevelConf { level = 5, reqExp = 250 });
            // Four quests of the Main type, sn 1 to 4, each with objectiveValue 1.
            for (int sn = 1; sn <= 4; sn++)
                conf.questConfs.Add(new DActivityBattlepassQuestConf { sn = sn, type = (int)HotBattlepassQuestType.Main, objectiveValue = 1 });
            MsgHandler.Dispatch(6201, new SCBattlepassTwoInit { sn = 1, battlepass = new DActivityBattlepass { level = 4, exp = 120 }, battlepassConf = conf });
            // Opens on the challenges menu so its LoopListView is the one filled.
            WindowManager.ShowWindow(7413, new Window_BattlePassTwoScript.Param { MenuType = Window_BattlePassTwoScript.MenuType.MT_Challengs });
            var list = Root(7413).transform.Find("Rect_ListView/Rect_Challengs/LoopListView").GetComponent<SuperScrollView.LoopListView2>();
            // Index 2 is the last item, so the list must scroll to reach it.
            list.MovePanelToItemIndex(2);
            // Four quests make ceil(4 / 3) = 2 rows, plus the pay prompt, for 3 items, indexed 0
            // to 2.
            Assert.Equal(3, list.ItemTotalCount);
            // GetShownItemByItemIndex gives an item only when it is on screen, so a non-null
            // result proves the scroll reached it.
            Assert.NotNull(list.GetShownItemByItemIndex(2));
        } finally {
            WindowManager.HideWindow(7413);
            UnityEngine.Object.Destroy(sdk);
            HotHost.Call("ReleaseAll");
        }
    }

    // With more tasks than the list shows, a task scrolled to and clicked is shown, and stays
    // selected through the next info update.
    [Fact]
    public void NewBattlePassKeepsTheTaskClickedFarDownTheList() {
        HotHost.Call("InitMessageManager");
        try {
            var infos = new SCNewBattlepassInfos();
            // Conf rows and server infos share sn 1 to 22, so each info's taskSn finds its row and
            // its name "task" + sn.
            for (int sn = 1; sn <= 22; sn++) {
                // The array fields are empty but not null, so code reading them gets zero entries.
                ConfBattlepassNewQuest.Add(new ConfBattlepassNewQuest { sn = sn, name = "task" + sn, data1 = new int[0], freeReward = new int[0], paid1Reward = new int[0], paid2Reward = new int[0] });
                infos.newBattlepassInfo.Add(new DNewBattlepassInfo { taskSn = sn, activitySn = sn, payStatus = 2 });
            }
            // All 22 infos arrive in one message under id 2776.
            MsgHandler.Dispatch(2776, infos);
            WindowManager.ShowWindow(7410, null);
            // The task menu list is a LoopListView2 that shows fewer items than the 22 it holds.
            var list = Root(7410).transform.Find("Rect_Top/Toggle_Menu").GetComponent<SuperScrollView.LoopListView2>();
            // Index 21 is the 22nd item, the task named "task22".
            list.MovePanelToItemIndex(21);
            // The button sits inside the item's MonoSkin and is found by name there.
            list.GetShownItemByItemIndex(21).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_Task").Click();
            Assert.Equal("task22", Text(7410, "Rect_Top/Rect_TaskInfo/Text_TaskProgress"));
            // Raises the update notification the window listens for. The assertion below checks
            // that the redraw keeps the clicked task.
            NotificationManager.Instance.Notify("ApplicationCMD_UpdateNewBattlePassInfo", null);
            Assert.Equal("task22", Text(7410, "Rect_Top/Rect_TaskInfo/Text_TaskProgress"));
        } finally {
            WindowManager.HideWindow(7410);
            HotHost.Call("ReleaseAll");
        }
    }

    // The greeting names the month and day of the stored birthday and counts the days to it.
    [Fact]
    public void ShowBirthdayGreetsWithTheDateTheServerHolds() {
        HotHost.Call("InitMessageManager");
        var texts = LanguageManager.Instance.Texts;
        texts["birthday_set_003"] = "{0} {1}";
        texts["birthday_set_008"] = "in {0} days";
        // The server's day is 10 and the stored birthday is day 14 of the same month, so the count
        // is 14 − 10 = 4.
        PlayerInfoModel.Instance.ServerTime = new DateTime(2026, 3, 10, 15, 0, 0);
        try {
            // The server stores the birthday as month-day text, "3-14", with the year apart.
            MsgHandler.Dispatch(202, new SCGetBirthday { year = 1990, birthday = "3-14" });
            // Called directly, as a click would, which opens window 7421.
            HotSingleton<BirthdayModel>.Instance.OnSetNameAndHeadToBirthdayClick();
            Assert.True(WindowManager.IsOpen(7421));
            // No text entries exist for the month and day keys, so they show as raw keys: month 3
            // as "date_month_003" and day 14 as "date_day_014". The "{0} {1}" format joins them.
            Assert.Equal("date_month_003 date_day_014", Text(7421, "Image_Bg/Image/Text_Birthday1"));
            // "in {0} days" with {0} = 4.
            Assert.Equal("in 4 days", Text(7421, "Image_Bg/Image/Text_Birthday2"));
        } finally {
            texts.Remove("birthday_set_003");
            texts.Remove("birthday_set_008");
            // Resets the server time to default for later tests.
            PlayerInfoModel.Instance.ServerTime = default;
            HotHost.Call("ReleaseAll");
        }
    }

    // A month and day picked in 7420 are sent as "MM-DD"; a day past the end of the month picked
    // next is clamped to its last day.
    [Fact]
    public void ChangeBirthdaySendsTheMonthAndDayPicked() {
        // Each send is kept as its message id and encoded body, so the request can be decoded
        // afterwards.
        var sent = new List<(int id, byte[] body)>();
        // Replaces the network sender for this test; the wait argument is ignored.
        Net.Sender = (id, body, wait) => sent.Add((id, body));
        try {
            WindowManager.ShowWindow(7420, null);
            var month = Root(7420).transform.Find("Image_Bg/Image/Rect_Date/Rect_Month/Dropdown_Month").GetComponent<TMP_Dropdown>();
            var day = Root(7420).transform.Find("Image_Bg/Image/Rect_Date/Rect_Day/Dropdown_Day").GetComponent<TMP_Dropdown>();
            // Dropdown values are zero-based option indices, so 30 picks day 31.
            day.value = 30;
            // Picking index 1 leaves 29 day options and clamps day index 30 to 28, the last one.
            month.value = 1;
            Assert.Equal((29, 28), (day.options.Count, day.value));
            // Index 4 is month 5 and index 20 is day 21, which are sent as "05-21".
            month.value = 4;
            day.value = 20;
            Click(7420, "Image_Bg/GameButton_Notarize");
            var req = new CSSetBirthday();
            // Finds the first body whose id is CSSetBirthday's MessageID and decodes it into a
            // fresh request.
            req.Decode(new CodedInputStream(sent.Find(s => s.id == req.MessageID).body));
            // Month and day are zero-padded to two digits each.
            Assert.Equal("05-21", req.birthday);
        } finally {
            WindowManager.HideWindow(7420);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The notice of the current mine war shows the texts of that activity's show row.
    [Fact]
    public void MineWarOpenShowsTheBannerOfTheCurrentActivity() {
        // Row sn 41 matches the activeId set on the model below; the banner colour is given in the
        // "#rrggbb" form.
        ConfMineActiveShow.Add(new ConfMineActiveShow { sn = 41, bannerTitle = "war opens", bannerTxt = "mine war", bannerDesc = "take the mines", bannerColor = "#ffffff" });
        var model = Singleton<MineBattleModel>.Instance;
        // Set directly on the main client's singleton, without a message.
        model.mineActivity = new msg.DMineActivity { activeId = 41 };
        try {
            WindowManager.ShowWindow(4111, null);
            Assert.Equal("war opens", Text(4111, "Text_BannerOpen"));
            Assert.Equal("mine war", Text(4111, "Title/Text"));
            Assert.Equal("take the mines", Text(4111, "Desc/Text"));
        } finally {
            model.mineActivity = null;
        }
    }

    // A level-up reply redraws the artifact's stats: base stat plus growth for the levels above its base.
    [Fact]
    public void ArtifactInfoRedrawsTheStatsOfTheLevelUpReply() {
        // At level 11 the artifact is 10 levels above its base level 1, so attack is 100 + 2 × 10
        // = 120, defence is 50 + 1 × 10 = 60 and hp is 400 + 10 × 10 = 500.
        ConfArtifacts.Add(new ConfArtifacts { sn = 3301, name = "horn", level = 1, maxLevel = 30, atk = 100, atkUpLv = 2, defence = 50, defUpLv = 1, hp = 400, hpUpLv = 10 });
        var data = new ArtifactData();
        // At level 1 only the base values apply, so attack shows 100.
        data.SetArtifactData(new msg.DEquipment { id = 9, confId = 3301, level = 1 });
        WindowManager.ShowWindow(3200, new Window_ArtifactInfoScript.Param { ArtifactData = data });
        Assert.Equal("100", Text(3200, "Rect_Content/Rect_Property/Rect_Attack/Text"));

        // The reply's equipment id 9 matches the artifact shown, and level 11 drives the redraw.
        NotificationManager.Instance.Notify("ApplicationCMD_SCEquipmentLevelUp",
            new msg.SCEquipmentLevelUp { result = true, upgradeEquip = new msg.DEquipment { id = 9, confId = 3301, level = 11 } });
        // The name stays the conf's name after the redraw.
        Assert.Equal("horn", Text(3200, "Rect_Top/Rect_Name/Text"));
        Assert.Equal("120", Text(3200, "Rect_Content/Rect_Property/Rect_Attack/Text"));
        Assert.Equal("60", Text(3200, "Rect_Content/Rect_Property/Rect_Defence/Text"));
        Assert.Equal("500", Text(3200, "Rect_Content/Rect_Property/Rect_Hp/Text"));
        WindowManager.HideWindow(3200);
    }

    // An alliance that takes members by invitation is joined by request once its info arrives.
    [Fact]
    public void AllianceInfoOffersARequestForAnInviteOnlyAlliance() {
        var model = Singleton<AllianceModel>.Instance;
        // The window is given alliance id 77, and the info set below carries the same id.
        WindowManager.ShowWindow(1803, new Hot_Project.Window_AllianceInfoScript.Param { AllianceId = 77 });
        var root = ((UIView)WindowManager.GetWindow(1803)).ViewRoot.transform;
        try {
            // Invite-only, with 12 of 30 members, so there is room and the request path applies.
            model.OtherAllianceInfo = new AllianceInfo { Id = 77, Type = AllianceType.InviteOnly, CurMemberNum = 12, MaxMemberNum = 30 };
            // The window redraws on this notification, reading the model's OtherAllianceInfo.
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_GET_ALLIANCE_INFO, null);
            // With info present, the info block is shown and the no-data text hidden; only the
            // request button appears.
            Assert.True(root.Find("Rect_Info").gameObject.activeSelf);
            Assert.True(root.Find("Rect_JoinButtons/RequestJoinButton").gameObject.activeSelf);
            Assert.False(root.Find("Rect_JoinButtons/JoinButton").gameObject.activeSelf);
            Assert.False(root.Find("Text_NoData").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(1803);
            model.OtherAllianceInfo = null;
        }
    }
}
