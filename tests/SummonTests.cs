using System;
using System.Collections.Generic;
using Utils;
using Xunit;
using static ShownWindows;

// A summon group's window 2108, opened on the summon state the host's summon model holds.
[Collection("Start")]
public class SummonTests {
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
        Functions.Net.Sender = (m, body, wait) => { if (m is msg.CSSummonHero s) sent.Add(s); };
        HostWindows.Regist<Window_TwiceTokenConfirmScript>(1118);
        int gem = PlayerModel.Instance.Gem;
        try {
            ConfItem.Add(new ConfItem { sn = 9602, icon = "token" });
            ConfSummonGroups.Add(new ConfSummonGroups { sn = 9601, mutex = 6, tokenSn = 9602, tokenCnt = 1, diamondCost = 50, featureHeroId = new int[0], otherFeatureHeroId = new int[0] });
            SummonModel.Instance.SummonInfo = new msg.SCSummonInfo { summons = { new msg.DSummonInfo { summonSn = 9601 } } };
            SummonModel.Instance.groupHeroes[9601] = new List<int> { 9604 };
            PlayerModel.Instance.Gem = 60;

            WindowManager.ShowWindow(2108, 0);
            Click(2108, "Rect_Down/OneBtn");
            Assert.Empty(sent);
            HostWindows.Param<Window_TwiceTokenConfirmScript.Param>(1118).Action_Confirm();

            var token = new ItemData();
            token.InitDataBySn(9602, 3);
            ItemModel.Instance.Add(9602, token);
            NotificationManager.Instance.Notify("ApplicationCMD_REFRESH_SUMMON_BUTTON");
            Click(2108, "Rect_Down/FreeBtn");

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
}
