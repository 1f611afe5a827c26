using System;
using Hot_Project;
using UnityEngine;
using Xunit;

// The main UI that the main client's home screen shows after the host's start.
[Collection("Start")]
public class MainUITests {
    [Fact]
    public void MainUIShownAfterStartRunsItsFramesThenOpensTheHeroListFromItsButton() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
        var sdk = new GameObject("SDKManager");
        sdk.AddComponent<AdManager>();
        PlayerModel.Instance.Name = "Player";
        foreach (string row in new[] { "LEFT_GIFT_ENTER_SCALE=0.8,1", "RIGHT_GIFT_ENTER_SCALE=0.8,1", "NEWQUEST_OPEN=1", "NEWQUEST_QUEST_ID=1",
            "S2_SHOW_NEED_MISSION=1", "S2_OPEN_NEED_MISSION_ID=1", "S3_OPEN_NEED_MISSION_ID=1", "S4_OPEN_NEED_MISSION_ID=1", "S5_OPEN_NEED_MISSION_ID=1" })
            ConfConstants.Add(new ConfConstants { sn = row.Split('=')[0], value = row.Split('=')[1] });
        foreach (string sn in new[] { "quests", "chat", "alliance" })
            ConfGameFunction.Add(new ConfGameFunction { sn = sn, needLevel = 1 });
        var mainUI = new Windows_MainUIScript();
        try {
            mainUI.Show(LayerManager.Instance.UIRoot.transform);
            // Five seconds of the host's frames.
            for (int i = 0; i < 150; i++) {
                HostLoop.RunFrame(1 / 30f);
                RunTimer.Instance.Update();
                RunTimer.Instance.LateUpdate();
            }
            mainUI.ViewRoot.transform.Find("Rect_RightLower/Anim/Rect_Bottom1/Rect_Heros/GameButton_Heros").GetComponent<GameButton>().Click();
            Assert.True(WindowManager.IsOpen(1202));
        } finally {
            WindowManager.HideWindow(1202);
            mainUI.Hide();
            UnityEngine.Object.Destroy(sdk);
            // Showing found the add-on assets; the other tests' rows name no icons to load from them.
            GlobalConstants.GiftAddExist = GlobalConstants.HeroBreakThroughAddExist = GlobalConstants.HeroIconAddExist = GlobalConstants.HeroPhotoAddExist = false;
        }
    }
}
