/*
 * Runs the summon windows after the host's start, with config rows, model state and server replies
 * set up by hand. Each test replaces the network sender so outgoing messages are captured,
 * dispatches replies through MsgHandler, and advances the host loop frame by frame until the next
 * window opens. Windows are shown by id, and buttons are pressed or texts read by child path
 * through ShownWindows. The finally block of each test undoes the model and window state it set,
 * because every class in the "Start" collection shares these singletons.
 */
using System;
using System.Collections.Generic;
using Utils;
using UnityEngine;
using Xunit;
using static ShownWindows;

// A summon group's window 2108, opened on the summon state the host's summon model holds, and the
// harvest and gem draws' shows (21034, 21035) on the draw's reply, with their lists (21041, 21043).
[Collection("Start")]
public class SummonTests {
    /// <summary>
    /// xUnit builds a new instance for each test, so Init runs again before every test, which
    /// registers the windows and reloads the tables from the config folder.
    /// </summary>
    public SummonTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // A gem draw sends CSSummonHero once its confirm window is confirmed; with tokens held, the
    // token draw sends at once, counting the draws.
    [Fact]
    public void GemDrawConfirmedAndTokenDrawSendTheSummon() {
        HotHost.Call("InitMessageManager");
        var sent = new List<msg.CSSummonHero>();
        // Only CSSummonHero messages are kept; any other message sent during the test is dropped.
        Functions.Net.Sender = (m, body, wait) => { if (m is msg.CSSummonHero s) sent.Add(s); };
        HostWindows.Regist<Window_TwiceTokenConfirmScript>(1118);
        // Saved so the player's gem count can be restored in the finally block.
        int gem = PlayerModel.Instance.Gem;
        try {
            ConfItem.Add(new ConfItem { sn = 9602, icon = "token" });
            // Group 9601 costs 50 gems or 1 of token 9602. With 60 gems and no token held, the
            // first press takes the gem path.
            ConfSummonGroups.Add(new ConfSummonGroups { sn = 9601, mutex = 6, tokenSn = 9602, tokenCnt = 1, diamondCost = 50, featureHeroId = new int[0], otherFeatureHeroId = new int[0] });
            SummonModel.Instance.SummonInfo = new msg.SCSummonInfo { summons = { new msg.DSummonInfo { summonSn = 9601 } } };
            SummonModel.Instance.groupHeroes[9601] = new List<int> { 9604 };
            PlayerModel.Instance.Gem = 60;

            WindowManager.ShowWindow(2108, 0);
            Click(2108, "Rect_Down/OneBtn");
            Assert.Empty(sent);
            // Calling the confirm callback directly stands in for pressing confirm on 1118. It
            // produces the first recorded send, (9601, 3, 0).
            HostWindows.Param<Window_TwiceTokenConfirmScript.Param>(1118).Action_Confirm();

            var token = new ItemData();
            // Three of token 9602 are now held, enough for the token draw.
            token.InitDataBySn(9602, 3);
            ItemModel.Instance.Add(9602, token);
            NotificationManager.Instance.Notify("ApplicationCMD_REFRESH_SUMMON_BUTTON");
            Click(2108, "Rect_Down/FreeBtn");

            // The order is checked as well: the gem draw comes first, then the token draw with a
            // count of 1.
            Assert.Equal(new[] { (9601, 3, 0), (9601, 2, 1) }, sent.ConvertAll(s => (s.summonSn, s.summonWay, s.summonCount)));
        } finally {
            // Disposed, so that the next show of 2108 builds it anew on its own layout.
            ((UIView)WindowManager.GetWindow(2108)).Dispose();
            HostWindows.Drop(1118);
            ItemModel.Instance.Remove(9602);
            SummonModel.Instance.groupHeroes.Remove(9601);
            SummonModel.Instance.SummonInfo = null;
            PlayerModel.Instance.Gem = gem;
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The reply to a draw made from the harvest window 2115 shows the two heroes drawn on 21034,
    // one after the other, and then lists both on 21041.
    [Fact]
    public void HarvestDrawReplyShowsTheHeroesAndListsThem() {
        try {
            ConfSummonGroups.Add(new ConfSummonGroups { sn = 9611, getGiftNum = 10, featureHeroId = new int[0], otherFeatureHeroId = new int[0], hideHeroId = new int[0] });
            ConfHero.Add(new ConfHero { sn = 9612, name = "Knight", model = "knight", relation = 1, star = 3, titleLv = new[] { 1 } });
            ConfHero.Add(new ConfHero { sn = 9613, name = "Archer", model = "archer", relation = 2, star = 4, titleLv = new[] { 1 } });
            SummonModel.Instance.SummonInfo = new msg.SCSummonInfo { summons = { new msg.DSummonInfo { summonSn = 9611 } } };
            SummonModel.Instance.groupHeroes[9611] = new List<int> { 9612 };
            // The prefab's five star marks, which the blank placeholder lacks.
            WindowManager.PreInitWindow(2115);
            for (int i = 0; i < 5; i++)
                new GameObject("Star").transform.SetParent(Root(2115).transform.Find("Rect_Down/StarObj"), false);
            WindowManager.ShowWindow(2115, 0);

            // Message 1304 carries an SCSummonHero reply with one each of heroes 9612 and 9613.
            MsgHandler.Dispatch(1304, new msg.SCSummonHero { result = {
                new msg.DBonus { type = (int)ItemType.ItemTypeHero, amountType = 9612, amount = 1 },
                new msg.DBonus { type = (int)ItemType.ItemTypeHero, amountType = 9613, amount = 1 } } });
            Assert.True(WindowManager.IsOpen(21034));
            var shown = new List<string>();
            // Runs at most 200 frames of 0.1 s each. Every frame, the name on 21034 is sampled,
            // and names that are not empty are kept once each in the order first seen. If 21041
            // never opens, the loop ends and the later lookup on 21041 fails.
            for (int i = 0; i < 200 && !WindowManager.IsOpen(21041); i++) {
                HostLoop.RunFrame(0.1f);
                string name = Text(21034, "PropertyUI/Obj/NameText");
                if (name != "" && !shown.Contains(name)) shown.Add(name);
            }
            Assert.Equal(new[] { "Knight", "Archer" }, shown);
            var items = Root(21041).transform.Find("Content/ScrollViewLoop").GetComponent<ScrollViewLoop>().content;
            var listed = new List<string>();
            // Inactive children are skipped. Each listed item's Data is read as its hero row.
            foreach (Transform item in items) if (item.gameObject.activeSelf) listed.Add(((ConfHero)item.GetComponent<SummonHeroItemScript>().Data).name);
            Assert.Equal(new[] { "Knight", "Archer" }, listed);
        } finally {
            // Hidden in the reverse of the order they opened.
            WindowManager.HideWindow(21041);
            WindowManager.HideWindow(21034);
            WindowManager.HideWindow(2115);
            SummonModel.Instance.groupHeroes.Remove(9611);
            SummonModel.Instance.SummonInfo = null;
        }
    }

    // The gem draw's reply, with the gem window 2120 open, shows the item drawn on 21035 and then
    // lists it on 21043, whose confirm asks for the gem state anew and goes back to 2120.
    [Fact]
    public void GemDrawReplyShowsTheItemAndListsIt() {
        HotHost.Call("InitMessageManager");
        var sent = new List<int>();
        Net.Sender = (id, body, wait) => sent.Add(id);
        // The current switch value is saved so that Gems can put it back in the finally block.
        string gems = ApplicationModel.Instance.GetSwitch("summon_gems_close");
        void Gems(string open) { ApplicationModel.Instance.SetSwitch(new List<msg.DGameSwitch> { new msg.DGameSwitch { switchKey = "summon_gems_close", switchValue = open } }); }
        try {
            Gems("0");
            ConfItem.Add(new ConfItem { sn = 9621, name = "Ruby", icon = "ruby" });
            WindowManager.ShowWindow(2120);

            // Message 1321 carries a successful SCGemSummon: three of material 9621.
            MsgHandler.Dispatch(1321, new HotMsg.SCGemSummon { result = true, summonResult = new HotMsg.DBonus { type = (int)ItemType.ItemTypeMaterial, amountType = 9621, amount = 3 } });
            Assert.True(WindowManager.IsOpen(21035));
            for (int i = 0; i < 200 && !WindowManager.IsOpen(21043); i++) HostLoop.RunFrame(0.1f);
            var item = Root(21043).transform.Find("Content/ScrollViewLoop").GetComponent<ScrollViewLoop>().content.GetChild(0).GetComponent<SummonHeroItemScript>();
            // The name comes from the item's config row, and the count of 3 comes from the bonus
            // amount.
            Assert.Equal(("Ruby", 3), (((ConfItem)item.Data).name, item.Count));
            // Cleared, so only what the confirm press sends is compared.
            sent.Clear();
            Click(21043, "GameButton_Confirm");
            Assert.Equal(new[] { 1317 }, sent);
            // The confirm closes both result windows and leaves 2120 open.
            Assert.Equal((false, false, true), (WindowManager.IsOpen(21035), WindowManager.IsOpen(21043), WindowManager.IsOpen(2120)));
        } finally {
            WindowManager.HideWindow(21043);
            WindowManager.HideWindow(21035);
            WindowManager.HideWindow(2120);
            Gems(gems);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The hero exchange window names the year and month of the exchange's last round end.
    [Fact]
    public void HeroExchangeShowsTheMonthOfItsFinalEnd() {
        HotHost.Call("InitMessageManager");
        // With this format the text is just the year, a dot and the month; the entry is removed
        // again in the finally block.
        LanguageManager.Instance.Texts["hero_exchange_final_time"] = "{0}.{1}";
        try {
            ConfExchangeHero.Add(new ConfExchangeHero { sn = 9701, exchangeID = 97, startTime = "2031-01-01", endTime = "2031-05-20" });
            ConfConstants.Add(new ConfConstants { sn = "EXCHANGE_HERO_PROGRESS", value = "100" });
            // Message 1315 makes exchange row 9701 the current one.
            MsgHandler.Dispatch(1315, new HotMsg.SCExchangeHeroInitData { currActive = 9701 });
            WindowManager.ShowWindow(2116);
            // The month shows without a leading zero.
            Assert.Equal("2031.5", Text(2116, "Rect_Top/Text_FinalTime"));
        } finally {
            WindowManager.HideWindow(2116);
            // An empty init reply clears the current exchange again.
            MsgHandler.Dispatch(1315, new HotMsg.SCExchangeHeroInitData());
            LanguageManager.Instance.Texts.Remove("hero_exchange_final_time");
            HotHost.Call("ReleaseAll");
        }
    }
}
