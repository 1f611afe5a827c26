/*
 * Tests for the hero evolution window 5700. Each test fills the config tables, adds heroes to
 * HeroModel by dispatching an SCHeroUpdate under id 1502, and opens the window on hero 7005. It
 * then checks card texts or captures the messages the window sends through a replaced sender. The
 * finally blocks hide the windows, delete the added heroes with another 1502 update, reset any
 * sender and call ReleaseAll, so other tests in the "Start" collection begin without these heroes
 * or hooks.
 */
using System;
using System.Collections.Generic;
using Hot_Project;
using HotMsg;
using TMPro;
using Utils;
using Xunit;
using static ShownWindows;

// The hero evolution window, opened on a hero the hero update added.
[Collection("Start")]
public class HeroEvolutionTests {
    /// <summary>
    /// xUnit builds a new instance for every test, so this setup runs before each one: config is
    /// read from the Config folder beside the test binaries, then the host's Init runs.
    /// </summary>
    public HeroEvolutionTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // Both consume cards show the hero being evolved (level plus break levels).
    [Fact]
    public void EvolutionShowsTheHeroOnItsConsumeCards() {
        HotHost.Call("InitMessageManager");
        try {
            ConfHero.Add(new ConfHero { sn = 10079, icon = "hero", relation = 3, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 3, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfGameResource.Add(new ConfGameResource { sn = 9801, resType = "Food" });
            ConfItem.Add(new ConfItem { sn = 9802, icon = "dust" });
            ConfItem.Add(new ConfItem { sn = 9803, icon = "soul" });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7005, confId = 10079, level = 20, breakHeroLevel = 1 });
            // The 1502 handler stores the added hero, so GetDataByKey(7005) returns it on the next
            // line.
            MsgHandler.Dispatch(1502, update);
            var hero = HeroModel.Instance.GetDataByKey(7005);
            // The next evolve step is set on the hero object directly; the other tests add a
            // ConfHeroEvolve row instead.
            hero.ConfHeroEvolveNext = new ConfHeroEvolve { mainHeroNum = 1, otherHeroNum = 1, resourceType = 9801, costItem = 9802, specialItem = 9803 };
            WindowManager.ShowWindow(5700, new Window_HeroEvolutionScript.Param { HeroData = hero, OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });

            var consume = ((UIView)WindowManager.GetWindow(5700)).ViewRoot.transform.Find("Image_Bgbb/Rect_HeroInfo/Rect_Consume");
            // "21" is level 20 plus breakHeroLevel 1, and both the main and the assistant card
            // must show it.
            foreach (var card in new[] { "Rect_Main/HeroItem", "Rect_Assistant/HeroItem" })
                Assert.Equal("21", consume.Find(card).GetComponent<MonoSkin>().GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroLevel").text);
        } finally {
            // The window is hidden before the hero is deleted, so the delete update reaches no
            // open evolution window.
            WindowManager.HideWindow(5700);
            var del = new SCHeroUpdate();
            del.del.Add(7005);
            MsgHandler.Dispatch(1502, del);
            HotHost.Call("ReleaseAll");
        }
    }

    // Two material cards tapped and the evolution pressed send CSHeroGrowUp; the server's update
    // then shows the new grade, and the spent cards leave the list.
    [Fact]
    public void EvolutionWithTwoCardsSendsGrowUpAndShowsTheServersUpdate() {
        HotHost.Call("InitMessageManager");
        var sent = new List<msg.CSHeroGrowUp>();
        // Only CSHeroGrowUp messages are recorded and the rest are dropped; the finally block sets
        // the sender back to null.
        Functions.Net.Sender = (m, body, wait) => { if (m is msg.CSHeroGrowUp g) sent.Add(g); };
        try {
            foreach (int sn in new[] { 10079, 10080 })
                ConfHero.Add(new ConfHero { sn = sn, icon = "hero", relation = 3, star = 4, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 3, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfGameResource.Add(new ConfGameResource { sn = 9801, resType = "Food" });
            ConfItem.Add(new ConfItem { sn = 9802, icon = "dust" });
            ConfHeroEvolve.Add(new ConfHeroEvolve { sn = 3401, mainHeroNum = 1, otherHeroNum = 1, resourceType = 9801, costItem = 9802, specialItem = 9802 });
            var update = new SCHeroUpdate();
            update.add.Add(new DHero { id = 7005, confId = 10079, level = 20 });
            update.add.Add(new DHero { id = 7006, confId = 10079, level = 1 });
            update.add.Add(new DHero { id = 7007, confId = 10080, level = 1 });
            MsgHandler.Dispatch(1502, update);
            WindowManager.ShowWindow(5700, new Window_HeroEvolutionScript.Param { HeroData = HeroModel.Instance.GetDataByKey(7005), OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });

            var list = Root(5700).transform.Find("scrollViewLoop_HeroLoopList");
            // The first two list entries are tapped in order; the asserted ids show these are
            // heroes 7006 and 7007.
            for (int i = 0; i < 2; i++)
                list.Find("Content").GetChild(i).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo").Click();
            Click(5700, "Image_Bgbb/Rect_HeroInfo/GameButton_Evolution");
            // Assert.Single fails if the button sent no CSHeroGrowUp or more than one.
            var growUp = Assert.Single(sent);
            Assert.Equal((7005, 7006, 7007), (growUp.heroId, growUp.mainItem[0].itemId, growUp.subItem[0].itemId));

            var done = new SCHeroUpdate();
            done.del.AddRange(new[] { 7006, 7007 });
            // The mod entry raises 7005 to grade 1, and the level text is then expected to read
            // "1".
            done.mod.Add(new DHero { id = 7005, confId = 10079, level = 20, grade = 1 });
            MsgHandler.Dispatch(1502, done);
            Assert.Equal("1", Text(5700, "Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_HeroLevel/Text_HeroLevel"));
            // With 7006 and 7007 deleted, the first list entry is expected to be hidden.
            Assert.False(list.Find("Content").GetChild(0).gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(5700);
            var del = new SCHeroUpdate();
            del.del.AddRange(new[] { 7005, 7006, 7007 });
            MsgHandler.Dispatch(1502, del);
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // Short of food, the evolution confirmed through the token exchange sends every main card
    // picked, not only the first.
    [Fact]
    public void EvolutionShortOfFoodExchangesWithEveryMainCard() {
        HotHost.Call("InitMessageManager");
        HostWindows.Regist<Window_TwiceTokenConfirmForConstrustScript>(1514);
        var sent = new List<byte[]>();
        Net.Sender = (id, body, wait) => { if (id == 2001) sent.Add(body); };
        try {
            ConfHero.Add(new ConfHero { sn = 10079, icon = "hero", relation = 3, star = 4, maxTitle = 2, titleLv = new[] { 10 }, heroTaskid = new int[0] });
            ConfRelation.Add(new ConfRelation { sn = 3, cardTextLight = "#FFFFFF", relationData = new float[5] });
            ConfGameResource.Add(new ConfGameResource { sn = 9801, resType = "Food" });
            ConfItem.Add(new ConfItem { sn = 9802, icon = "dust" });
            // mainHeroNum 2 needs two main cards, and resourceCost is 100 of resource 9801.
            ConfHeroEvolve.Add(new ConfHeroEvolve { sn = 3401, mainHeroNum = 2, resourceType = 9801, resourceCost = 100, costItem = 9802, specialItem = 9802 });
            var update = new SCHeroUpdate();
            foreach (int id in new[] { 7005, 7006, 7007 })
                update.add.Add(new DHero { id = id, confId = 10079, level = id == 7005 ? 20 : 1 });
            MsgHandler.Dispatch(1502, update);
            WindowManager.ShowWindow(5700, new Window_HeroEvolutionScript.Param { HeroData = HeroModel.Instance.GetDataByKey(7005), OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });

            var list = Root(5700).transform.Find("scrollViewLoop_HeroLoopList");
            for (int i = 0; i < 2; i++)
                list.Find("Content").GetChild(i).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo").Click();
            Click(5700, "Image_Bgbb/Rect_HeroInfo/GameButton_Evolution");
            // Calling the confirm window's callback with an empty item list confirms the exchange
            // without spending items.
            HostWindows.Param<Window_TwiceTokenConfirmForConstrustScript.Param>(1514).Callback(new List<msg.DItemUse>());
            var exchange = new CSExchangeFunc();
            exchange.Decode(new Google.Protobuf.CodedInputStream(Assert.Single(sent)));
            // The params are sorted because only their contents are checked: the two 1 values plus
            // all three hero ids, so both picked main cards are sent.
            Assert.Equal(new long[] { 1, 1, 7005, 7006, 7007 }, System.Linq.Enumerable.OrderBy(exchange.@params, p => p));
        } finally {
            WindowManager.HideWindow(5700);
            HostWindows.Drop(1514);
            var del = new SCHeroUpdate();
            del.del.AddRange(new[] { 7005, 7006, 7007 });
            MsgHandler.Dispatch(1502, del);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }
}
