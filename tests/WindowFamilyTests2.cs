using System;
using System.Reflection;
using Hot_Project;
using HotMsg;
using TMPro;
using Utils;
using Xunit;

// One window of each family shown by id after the host's start, its model filled through its handler.
[Collection("Start")]
public class WindowFamilyTests2 {
    static void Call(string name) {
        typeof(hot.hotApp).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    public WindowFamilyTests2() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        Call("Init");
    }

    static string Text(int id, string path) {
        return ((UIView)WindowManager.GetWindow(id)).ViewRoot.transform.Find(path).GetComponent<TextMeshProUGUI>().text;
    }

    // The stage list gives the one event of a main type, named by its month display row.
    static void InitQuest(QuestMainType type, int sn, int monthShowSn, string name) {
        ConfMonthShow.Add(new ConfMonthShow { sn = monthShowSn, name = name });
        MsgHandler.Dispatch(2601, new SCActivityBarrierInit { infos = { new DActivityBarrierInfo {
            activeRefresh = new DActiveRefreshInfo { activitySN = sn, activeMainType = (int)type, monthShowSn = monthShowSn } } } });
    }

    [Fact]
    public void BabylonTowerNewInfoShowsTheFloorScoreAndRankOfTheMainInfo() {
        Call("InitMessageManager");
        try {
            InitQuest(QuestMainType.BabylonTowerNew, 8101, 81, "new tower");
            MsgHandler.Dispatch(2902, new SCNewBabelTowerMainInfo { result = true, currFloor = 12, score = 34567, ranking = 0 });
            WindowManager.ShowWindow(5101, null);
            Assert.Equal(12.ToString("N0"), Text(5101, "Rect_Top/Rect_Score/Master/Value"));
            Assert.Equal(34567.ToString("N0"), Text(5101, "Rect_Top/Rect_Score/Score/Value"));
            Assert.Equal("-", Text(5101, "Rect_Top/Rect_Score/Ranking/Value"));
        } finally {
            Call("ReleaseAll");
        }
    }

    [Fact]
    public void MonthRaceOpenShowsTheNameOfTheCurrentRace() {
        Call("InitMessageManager");
        try {
            InitQuest(QuestMainType.MonthRace, 2101, 21, "spring race");
            WindowManager.ShowWindow(1321, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurMonthRaceQuestInfo);
            Assert.Equal("spring race", Text(1321, "Title/Text"));
        } finally {
            Call("ReleaseAll");
        }
    }
}
