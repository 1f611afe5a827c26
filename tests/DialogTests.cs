using System;
using Hot_Project;
using UnityEngine;
using Xunit;
using static ShownWindows;

// Dialogs and bag windows shown by id: their buttons and the notifications they listen to.
[Collection("Start")]
public class DialogTests {
    public DialogTests() { HotWindowController.InitController(); }

    // Cancel with an action runs it and leaves the dialog open; confirm without one closes it.
    [Fact]
    public void InfiniteTowerNotarizeRunsTheGivenActionOrClosesItself() {
        bool cancelled = false;
        WindowManager.ShowWindow(5206, new Window_InfiniteTowerTwiceNotarize.Param { TitleID = "Tower", CancelAc = () => cancelled = true });

        Click(5206, "GameButton_Cancel");
        Assert.True(cancelled);
        Assert.True(WindowManager.IsOpen(5206));

        Click(5206, "GameButton_Notarize");
        Assert.False(WindowManager.IsOpen(5206));
    }

    // Food and iron gains show their icon; any other resource shows the amount with no icon.
    [Theory]
    [InlineData(ResourceType.FOOD, "icon_resource_food")]
    [InlineData(ResourceType.IRON, "icon_resource_iron")]
    [InlineData(ResourceType.EXP, "")]
    public void ResourceUsageTipShowsTheIconOfFoodAndIronOnly(ResourceType type, string icon) {
        WindowManager.ShowWindow(7201);
        try {
            NotificationManager.Instance.Notify("ApplicationCMD_SCUseItemResChange", new msg.SCUseItemResChange { resType = (int)type, resNum = 1500 });
            Assert.Equal(icon, TipManager.Instance.LastTitle);
            Assert.Equal("+" + NumHelper.ToNumberString(1500), TipManager.Instance.LastContent);
        } finally {
            WindowManager.HideWindow(7201);
        }
    }
}
