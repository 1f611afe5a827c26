using System;
using System.Collections.Generic;
using Hot_Project;
using UnityEngine;
using Xunit;
using static ShownWindows;

// The main UI that the main client's home screen shows after the host's start.
[Collection("Start")]
public class MainUITests {
    public MainUITests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // Shown as the home screen shows it, with the scene's SDKManager object, the player's name and
    // the config rows it reads put in as the host would.
    static Windows_MainUIScript ShowMainUI() {
        new GameObject("SDKManager").AddComponent<AdManager>();
        PlayerModel.Instance.Name = "Player";
        foreach (string row in new[] { "RIGHT_GIFT_ENTER_NUM=3", "LEFT_GIFT_ENTER_SCALE=0.8,1", "RIGHT_GIFT_ENTER_SCALE=0.8,1", "NEWQUEST_OPEN=1", "NEWQUEST_QUEST_ID=1",
            "S2_SHOW_NEED_MISSION=1", "S2_OPEN_NEED_MISSION_ID=1", "S3_OPEN_NEED_MISSION_ID=1", "S4_OPEN_NEED_MISSION_ID=1", "S5_OPEN_NEED_MISSION_ID=1" })
            ConfConstants.Add(new ConfConstants { sn = row.Split('=')[0], value = row.Split('=')[1] });
        foreach (string sn in new[] { "quests", "chat", "alliance" })
            ConfGameFunction.Add(new ConfGameFunction { sn = sn, needLevel = 1 });
        var mainUI = new Windows_MainUIScript();
        mainUI.Show(LayerManager.Instance.UIRoot.transform);
        return mainUI;
    }

    static void HideMainUI(Windows_MainUIScript mainUI) {
        mainUI.Hide();
        UnityEngine.Object.Destroy(GameObject.Find("SDKManager"));
        // Showing found the add-on assets; the other tests' rows name no icons to load from them.
        GlobalConstants.GiftAddExist = GlobalConstants.HeroBreakThroughAddExist = GlobalConstants.HeroIconAddExist = GlobalConstants.HeroPhotoAddExist = false;
    }

    [Fact]
    public void MainUIShownAfterStartRunsItsFramesThenOpensTheHeroListFromItsButton() {
        var mainUI = ShowMainUI();
        try {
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
            HideMainUI(mainUI);
        }
    }

    // A mission box whose skip time has passed when the host's box update brings it: the main UI
    // shown at home shows the box's mission progress, not the locked skip countdown.
    [Fact]
    public void MissionBoxWhoseSkipTimeHasPassedShowsItsProgress() {
        int now = PlayerInfoModel.Instance.CurrentTimestamp;
        var mainUI = ShowMainUI();
        try {
            PlayerInfoModel.Instance.CurrentTimestamp = 1700000010;
            MissionModel.Instance.boxMissonDic[1] = new msg.DBoxMission { type = 1, missionSn = 1, triggerTime = 1700000000000L };
            HostLoop.RunFrame(1f);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_MISSION_BOX_UPDATE);
            Assert.False(mainUI.ViewRoot.transform.Find("Rect_LeftUpper/Anim/Rect_Box1/RefreshNowImage").gameObject.activeSelf);
        } finally {
            PlayerInfoModel.Instance.CurrentTimestamp = now;
            MissionModel.Instance.boxMissonDic.Remove(1);
            HideMainUI(mainUI);
        }
    }

    // Two gifts arrive through the gift model (the host has applied the hot patches): the main UI
    // shown at home opens the first, the climb gift with its packs, from the message queue, and
    // closing it opens the second, the alliance rolling gift.
    [Fact]
    public void QueuedGiftsOpenOnTheMainUIOneAfterTheOther() {
        wxb.hotMgr.ApplyFixes(typeof(hot.hotApp).Assembly);
        var rollingGiftOpen = new msg.DGameSwitch { switchKey = "alliance_rolling_gift_close", switchValue = "0" };
        ApplicationModel.Instance.SetSwitch(new List<msg.DGameSwitch> { rollingGiftOpen });
        MessageQueueManager.Instance.messageDataDict.Clear();
        int[] sns = { 9811, 9812 };
        for (int i = 0; i < sns.Length; i++) {
            ConfSell.Add(new ConfSell { sn = sns[i], type = i == 0 ? 2201 : 5501, subtype = 1, limitNum = 3 });
            GiftModel.Instance.giftDict[sns[i]] = new msg.DGiftInfo { sn = sns[i], dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            GiftModel.Instance.giftShowList.Add(sns[i]);
            ShopModel.Instance.gemsItems[sns[i]] = new ShopGemsItem { sn = sns[i], uiPrice = "$" + sns[i] };
            GiftModel.Instance.CheckAddMessageTip(GiftModel.Instance.giftDict[sns[i]], false);
        }
        JumpManager.Instance.ChangeToScreen = 3;
        var mainUI = ShowMainUI();
        try {
            for (int i = 0; i < 5; i++) HostLoop.RunFrame(0.1f);
            Assert.True(WindowManager.IsOpen(2544));
            Assert.False(WindowManager.IsOpen(7425));
            Assert.Equal("$9811", Text(2544, "Items/Item1/GameButton/Text"));

            Click(2544, "GameButton_Close");
            Assert.True(WindowManager.IsOpen(7425));
        } finally {
            WindowManager.HideWindow(7425);
            HideMainUI(mainUI);
            JumpManager.Instance.ChangeToScreen = 0;
            rollingGiftOpen.switchValue = "";
            ApplicationModel.Instance.SetSwitch(new List<msg.DGameSwitch> { rollingGiftOpen });
            foreach (int sn in sns) {
                GiftModel.Instance.giftDict.Remove(sn);
                ShopModel.Instance.gemsItems.Remove(sn);
            }
            GiftModel.Instance.giftShowList.Clear();
            MessageQueueManager.Instance.messageDataDict.Clear();
        }
    }

    // A VIP gift and a Diamond 2 gift on sale on the right: the main UI shown at home shows both
    // buttons, and each tap opens its gift's window.
    [Fact]
    public void RightGiftButtonsShowTheGiftsOnSaleAndOpenTheirWindows() {
        var gifts = new[] { (sn: 9821, type: GiftType.VipGift, button: "Rect_VipGift", window: 4114), (sn: 9822, type: GiftType.DiamondSecond, button: "Rect_Diamond2Gift", window: 2503) };
        foreach (var g in gifts) {
            ConfSell.Add(new ConfSell { sn = g.sn, type = (int)g.type, position = 2, limitNum = 3, discountDesc = "{0}%", itemImage = new[] { "d" } });
            GiftModel.Instance.giftDict[g.sn] = new msg.DGiftInfo { sn = g.sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            GiftModel.Instance.rightGiftList.Add(GiftModel.Instance.giftDict[g.sn]);
            ShopModel.Instance.gemsItems[g.sn] = new ShopGemsItem { sn = g.sn, uiPrice = "$1" };
        }
        var mainUI = ShowMainUI();
        try {
            foreach (var g in gifts) {
                var button = mainUI.ViewRoot.transform.Find("Rect_RightLower/Anim/LayoutButtonList/" + g.button);
                Assert.True(button.gameObject.activeSelf);
                button.Find("GameButton").GetComponent<GameButton>().Click();
                Assert.True(WindowManager.IsOpen(g.window));
            }
        } finally {
            foreach (var g in gifts) {
                WindowManager.HideWindow(g.window);
                GiftModel.Instance.giftDict.Remove(g.sn);
                ShopModel.Instance.gemsItems.Remove(g.sn);
            }
            GiftModel.Instance.rightGiftList.Clear();
            HideMainUI(mainUI);
        }
    }
}
