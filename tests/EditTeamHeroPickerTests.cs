using System;
using Hot_Project;
using HotMsg;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// The edit-team hero picker 1147, opened for a team slot as the team windows open it.
[Collection("Start")]
public class EditTeamHeroPickerTests {
    public EditTeamHeroPickerTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // The server sends hero 7301, and the picker is opened for slot 3 of team 2.
    static void OpenPicker(int maxTitle = 2) {
        ConfHero.Add(new ConfHero { sn = 10093, name = "Knight", relation = 1, maxTitle = maxTitle, titleLv = new[] { 10 }, heroTaskid = new int[0] });
        ConfRelation.Add(new ConfRelation { sn = 1, cardTextLight = "#FFFFFF", relationData = new float[5] });
        ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
        var update = new SCHeroUpdate();
        update.add.Add(new DHero { id = 7301, confId = 10093, level = 5 });
        MsgHandler.Dispatch(1502, update);
        WindowManager.ShowWindow(1147, new Window_ChangeHeroForEditTeam_New.Param { TeamID = 2, OperatePosition = 3, EditTeamWindow = 1209 });
    }

    static void ClosePicker() {
        WindowManager.HideWindow(1147);
        var del = new SCHeroUpdate();
        del.del.Add(7301);
        MsgHandler.Dispatch(1502, del);
        HotHost.Call("ReleaseAll");
    }

    // Tapping a hero card puts that hero in the slot the picker was opened for.
    [Fact]
    public void TappedHeroGoesIntoTheTeamSlot() {
        HotHost.Call("InitMessageManager");
        try {
            OpenPicker();

            var content = Root(1147).transform.Find("Rect_HeroBottom/Image_Bg/scrollViewLoop_HeroLoopList/Content");
            content.GetChild(0).GetComponent<MonoSkin>().GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo").Click();

            Assert.Equal(7301, EditTeamNewModel.Instance.GetTeamHeroList(2)[2]?.ID);
        } finally {
            ClosePicker();
        }
    }

    // A hero with no rank marks (maxTitle 0, as an experience card) and no breaks gets its whole
    // card drawn, down to the talent count.
    [Fact]
    public void HeroWithoutRankMarksIsDrawnWhole() {
        HotHost.Call("InitMessageManager");
        try {
            OpenPicker(0);

            var card = Root(1147).transform.Find("Rect_HeroBottom/Image_Bg/scrollViewLoop_HeroLoopList/Content").GetChild(0).GetComponent<MonoSkin>();
            Assert.Equal("0", card.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_TalentLevel").text);
        } finally {
            ClosePicker();
        }
    }

    // The hero list 1202 opened after the picker lists the heroes, though the picker saved its own
    // sort (powerDown), which the list has no order for.
    [Fact]
    public void HeroListOpenedAfterThePickerListsTheHeroes() {
        HotHost.Call("InitMessageManager");
        try {
            OpenPicker();
            WindowManager.HideWindow(1147);
            WindowManager.ShowWindow(1202);
            Assert.NotEqual(0, Root(1202).transform.Find("scrollViewLoop_HeroLoopList").GetComponent<ScrollViewLoop>().MaxCount);
        } finally {
            WindowManager.HideWindow(1202);
            ClosePicker();
        }
    }
}
