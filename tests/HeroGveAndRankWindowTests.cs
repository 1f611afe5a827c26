using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// One window of each family shown by id after the host's start, its model filled through its
// message handler: gifts, team editing, summon, hero, alliance GvE, world boss, infinite tower,
// and the old Babylon tower.
[Collection("Start")]
public class HeroGveAndRankWindowTests {
    public HeroGveAndRankWindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static T Find<T>(GameObject root, string path) { return root.transform.Find(path).GetComponent<T>(); }

    // The world boss damage list ranks the alliance members the league rank reply carries, in order.
    [Fact]
    public void WorldBossDamageListShowsTheMembersOfTheRankReply() {
        HotHost.Call("InitMessageManager");
        try {
            var info = new SCWorldBossLeagueRankInfo();
            info.dWordBossLeagueMemberInfo.Add(new DWordBossLeagueMemberInfo { id = 1, name = "Ann", attackTotal = 900 });
            info.dWordBossLeagueMemberInfo.Add(new DWordBossLeagueMemberInfo { id = 2, name = "Bob", attackTotal = 300 });
            MsgHandler.Dispatch(2666, info);
            WindowManager.ShowWindow(7409);

            var list = Find<LoopListView2>(Root(7409), "Scroll View");
            Assert.Equal(2, list.ItemTotalCount);
            var skin = list.GetShownItemByIndex(1).GetComponent<MonoSkin>();
            Assert.Equal("Bob", skin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name").text);
            Assert.Equal("2", skin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank").text);
        } finally {
            WindowManager.HideWindow(7409);
            HotHost.Call("ReleaseAll");
        }
    }

    // The infinite tower leaderboard lists the rank reply once the loading wait ends, 0.4 s of the
    // host's frames later; a three-digit rank and a long name get the smaller fonts. Its close
    // button closes it.
    [Fact]
    public void InfiniteTowerRankListShowsTheRankReplyAfterLoading() {
        HotHost.Call("InitMessageManager");
        try {
            WindowManager.ShowWindow(5202);
            var root = Root(5202);
            Assert.True(root.transform.Find("Rect_Loading").gameObject.activeSelf);

            var reply = new SCGetInfiniteTowerRankInfo { myRank = 120 };
            reply.rankings.Add(new DRankingInfo { id = 11, name = "First", ranking = 1, score = 30 });
            reply.rankings.Add(new DRankingInfo { id = 12, name = "SixteenLettersAb", ranking = 120, score = 4 });
            MsgHandler.Dispatch(6228, reply);
            // The cover waits 0.3 s and runs 0.1 s of the host's frames.
            for (int f = 0; f < 7; f++) { HostLoop.RunFrame(0.05f); RunTimer.Instance.Update(); }
            Assert.True(root.transform.Find("Rect_Loading").gameObject.activeSelf);
            for (int f = 0; f < 2; f++) { HostLoop.RunFrame(0.05f); RunTimer.Instance.Update(); }

            Assert.False(root.transform.Find("Rect_Loading").gameObject.activeSelf);
            var list = Find<LoopListView2>(root, "ScrollView_Rank");
            Assert.Equal(2, list.ItemTotalCount);
            var skin = list.GetShownItemByIndex(1).GetComponent<MonoSkin>();
            var name = skin.GetComponentInMonoSkin<TextMeshProUGUI>("mPlayerNameText");
            var rank = skin.GetComponentInMonoSkin<TextMeshProUGUI>("mRankText");
            Assert.Equal("SixteenLettersAb", name.text);
            Assert.Equal(40, name.fontSize);
            Assert.Equal("120", rank.text);
            Assert.Equal(60, rank.fontSize);
            Assert.Equal("4", skin.GetComponentInMonoSkin<TextMeshProUGUI>("mMedalText").text);
            Click(5202, "GameButton_Close");
            Assert.False(WindowManager.IsOpen(5202));
        } finally {
            WindowManager.HideWindow(5202);
            HotHost.Call("ReleaseAll");
        }
    }

    // While the alliance GvE runs (status 2) its rules window counts down to the end time of the
    // activity reply, given in milliseconds.
    [Fact]
    public void AllianceGveRulesCountDownToTheActivityEnd() {
        HotHost.Call("InitMessageManager");
        var texts = LanguageManager.Instance.Texts;
        texts["alliance_activities_begin_time"] = "Ends in {0}";
        try {
            ConfGameFunction.Add(new ConfGameFunction { sn = "alliance", needLevel = 10 });
            long now = PlayerInfoModel.Instance.CurrentTimestamp;
            MsgHandler.Dispatch(2750, new SCGveActivityInfo { activitySn = 5, gveStatus = 2, statusEndTime = (now + 3725) * 1000 });
            WindowManager.ShowWindow(7406);

            var time = Find<TextMeshProUGUI>(Root(7406), "Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Assert.Equal("Ends in 01:02:05", time.text);
        } finally {
            texts.Remove("alliance_activities_begin_time");
            WindowManager.HideWindow(7406);
            HotHost.Call("ReleaseAll");
        }
    }

    // Before the alliance GvE opens (status 1) its rules window keeps the unopened text while it runs.
    [Fact]
    public void AllianceGveRulesKeepTheUnopenedTextBeforeTheActivity() {
        HotHost.Call("InitMessageManager");
        var texts = LanguageManager.Instance.Texts;
        texts["alliance_activities_unopened"] = "Not open yet";
        try {
            ConfGameFunction.Add(new ConfGameFunction { sn = "alliance", needLevel = 10 });
            MsgHandler.Dispatch(2750, new SCGveActivityInfo { activitySn = 5, gveStatus = 1 });
            WindowManager.ShowWindow(7406);
            for (int i = 0; i < 30; i++) {
                HostLoop.RunFrame(0.02f);
                RunTimer.Instance.Update();
            }

            var time = Find<TextMeshProUGUI>(Root(7406), "Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Assert.Equal("Not open yet", time.text);
        } finally {
            texts.Remove("alliance_activities_unopened");
            WindowManager.HideWindow(7406);
            HotHost.Call("ReleaseAll");
        }
    }

    // The alliance GvE start notice's OK, while the GvE runs, takes a player already in an
    // alliance to the alliance alert window, not to the alliance create window.
    [Fact]
    public void GveNotifyOkSendsAnAllianceMemberToTheAllianceAlert() {
        HotHost.Call("InitMessageManager");
        HostWindows.Regist<UIWindow>((int)WindowID.WindowID_AllianceAlert);
        HostWindows.Regist<UIWindow>((int)WindowID.WindowID_AllianceCreate);
        AllianceModel.Instance.MyAllianceInfo.Id = 77;
        try {
            ConfGameFunction.Add(new ConfGameFunction { sn = "alliance", needLevel = 10 });
            MsgHandler.Dispatch(2750, new SCGveActivityInfo { activitySn = 5, gveStatus = 2 });
            WindowManager.ShowWindow(7405);
            Click(7405, "content/GameButton_OK");

            Assert.True(WindowManager.IsOpen((int)WindowID.WindowID_AllianceAlert));
            Assert.False(WindowManager.IsOpen((int)WindowID.WindowID_AllianceCreate));
        } finally {
            AllianceModel.Instance.MyAllianceInfo.Id = 0;
            HostWindows.Drop((int)WindowID.WindowID_AllianceAlert);
            HostWindows.Drop((int)WindowID.WindowID_AllianceCreate);
            WindowManager.HideWindow(7405);
            HotHost.Call("ReleaseAll");
        }
    }

    // The old Babylon tower's settlement, opened from the message queue, shows the floor and score
    // the settlement reply carries, a dash for no rank, and the no-reward mark when it brings no drop.
    [Fact]
    public void BabylonTowerResultsShowTheQueuedSettlement() {
        HotHost.Call("InitMessageManager");
        try {
            MessageQueueManager.Instance.messageDataDict.Clear();
            MsgHandler.Dispatch(2634, new SCSendSettlementUI { floor = 12, score = 850, ranking = 0, activitySN = 3 });
            MessageQueueManager.Instance.CheckMessageQueue(0);

            var root = Root(5004);
            Assert.Equal("12", Find<TextMeshProUGUI>(root, "Rect_Top/Rect_Score/Floor/Value").text);
            Assert.Equal("850", Find<TextMeshProUGUI>(root, "Rect_Top/Rect_Score/Score/Value").text);
            Assert.Equal("-", Find<TextMeshProUGUI>(root, "Rect_Top/Rect_Score/Ranking/Value").text);
            Assert.True(root.transform.Find("Rect_Rewards/Content/NoReward").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(5004);
            HotHost.Call("ReleaseAll");
        }
    }

    // A gem summon draw opens the reveal, which shows the drawn item's name and amount once its
    // effects have played.
    [Fact]
    public void SummonGemsShowRevealsTheDrawnItem() {
        HotHost.Call("InitMessageManager");
        try {
            ConfItem.Add(new ConfItem { sn = 4101, name = "Gem Scroll", icon = "gem_scroll" });
            MsgHandler.Dispatch(1321, new SCGemSummon { result = true, summonResult = new DBonus { type = (int)ItemType.ItemTypeMaterial, amountType = 4101, amount = 3 } });
            Assert.True(WindowManager.IsOpen(21035));
            HostLoop.RunUntilIdle(0.1f);

            var root = Root(21035);
            Assert.Equal("Gem Scroll", Find<TextMeshProUGUI>(root, "PropertyUI/Obj/NameText").text);
            Assert.Equal("x3", Find<TextMeshProUGUI>(root, "PropertyUI/Obj/TitleText").text);
        } finally {
            WindowManager.HideWindow(21043);
            WindowManager.HideWindow(21035);
            HotHost.Call("ReleaseAll");
        }
    }

    // A diamond gift shows the stock left (the sell limit less what was bought) and the time to the
    // gift's end; the gift record is the main client's, which its recharge handler keeps.
    [Fact]
    public void DiamondGiftShowsTheStockLeftAndTheTimeToItsEnd() {
        var texts = LanguageManager.Instance.Texts;
        texts["sell_panel_in_stock_txt_001"] = "{0} left";
        try {
            ConfSell.Add(new ConfSell { sn = 9301, limitNum = 5, name = "Diamond pack", discountDesc = "{0}%", discount = 30, itemDesc = new[] { "{0}" }, itemImage = new[] { "d" } });
            GiftModel.Instance.giftDict[9301] = new msg.DGiftInfo { sn = 9301, buyedAmount = 2, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            WindowManager.ShowWindow(2503, new Window_Diamond2Gift.Param { giftId = 9301 });

            var root = Root(2503);
            Assert.True(WindowManager.IsOpen(2503));
            Assert.Equal("3 left", Find<TextMeshProUGUI>(root, "stock_text").text);
            Assert.Equal("00:01:30", Find<TextMeshProUGUI>(root, "time_bg/time_cd").text);
        } finally {
            texts.Remove("sell_panel_in_stock_txt_001");
            GiftModel.Instance.giftDict.Remove(9301);
            WindowManager.HideWindow(2503);
        }
    }

    // The hero info of a hero the update added shows its level plus its break levels, and the max
    // text once the break levels reach the configured top.
    [Fact]
    public void HeroInfoShowsTheLevelOfTheAddedHero() {
        HotHost.Call("InitMessageManager");
        try {
            ConfHero.Add(new ConfHero { sn = 10077, titleLv = new[] { 10, 20 }, maxTitle = 2, skillMaxLv = 5, relation = 1, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 1, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfConstants.Add(new ConfConstants { sn = "HERO_BREK_MAX", value = "3" });
            ConfConstants.Add(new ConfConstants { sn = "HERO_EVOLVE_UPGRADE_LEVEL_LIMIT", value = "5" });
            ConfConstants.Add(new ConfConstants { sn = "HERO_BREK_LEVEL_MAX", value = "4" });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7001, confId = 10077, level = 12, rank = 1, breakCount = 1, breakHeroLevel = 4 });
            MsgHandler.Dispatch(1502, update);
            WindowManager.ShowWindow(1204, new Window_HeroInfoScript.Param { HeroData = HeroModel.Instance.GetDataByKey(7001), OpenHeroInfoType = OpenHeroInfoType.HeroDepot });

            var root = Root(1204);
            Assert.Equal("16", Find<TextMeshProUGUI>(root, "Rect_SetActive2/Rect_PropertyValue/Image_Level/Text_Level").text);
            Assert.Equal("UI_Window_HeroLevelUp_13", Find<TextMeshProUGUI>(root, "Rect_SetActive2/Rect_PropertyValue/Text_SliderExp").text);
        } finally {
            WindowManager.HideWindow(1204);
            var del = new SCHeroUpdate();
            del.del.Add(7001);
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }

    // The troop-change confirmation of team editing shows the card of the hero the update added,
    // and switching runs the confirm action and closes it.
    [Fact]
    public void ChangeTroopConfirmShowsTheHeroCardAndConfirms() {
        HotHost.Call("InitMessageManager");
        try {
            ConfHero.Add(new ConfHero { sn = 10078, name = "Archer", relation = 2, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 2, cardTextLight = "#FFFFFF", relationData = new float[5] });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7003, confId = 10078, level = 21, breakHeroLevel = 2 });
            MsgHandler.Dispatch(1502, update);
            int confirmed = 0;
            WindowManager.ShowWindow(1148, new Window_ChangeTroopTwice_New.Param { heroId = 7003, confirmCallback = () => confirmed++ });

            var slot = Root(1148).transform.Find("Rect_HeroItem");
            var card = slot.GetChild(slot.childCount - 1).GetComponent<MonoSkin>();
            Assert.Equal("Archer", card.GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroName").text);
            Assert.Equal("23", card.GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroLevel").text);

            Find<GameButton>(Root(1148), "GameButton_Switch").Click();
            Assert.Equal(1, confirmed);
            Assert.False(WindowManager.IsOpen(1148));
        } finally {
            WindowManager.HideWindow(1148);
            var del = new SCHeroUpdate();
            del.del.Add(7003);
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }
}
