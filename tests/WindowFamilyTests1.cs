using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;

// One window of each family shown by id after the host's start, its model filled through its
// message handler: gifts, team editing, summon, hero, alliance GvE, world boss, infinite tower,
// and the old Babylon tower.
[Collection("Start")]
public class WindowFamilyTests1 {
    static void Call(string name) {
        typeof(hot.hotApp).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    public WindowFamilyTests1() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        Call("Init");
    }

    static GameObject Root(int id) { return ((UIView)WindowManager.GetWindow(id)).ViewRoot; }

    static T Find<T>(GameObject root, string path) { return root.transform.Find(path).GetComponent<T>(); }

    // The world boss damage list ranks the alliance members the league rank reply carries, in order.
    [Fact]
    public void WorldBossDamageListShowsTheMembersOfTheRankReply() {
        Call("InitMessageManager");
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
            Call("ReleaseAll");
        }
    }
}
