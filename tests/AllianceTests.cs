/*
 * Tests the alliance founding window 1801 and the one-button alliance confirm. Outgoing
 * CSCreateLeague messages are collected by replacing Functions.Net.Sender. The confirm and prompt
 * windows are registered with HostWindows, so the test can read the parameters passed to them and
 * run their callbacks. Alliance model fields, flag lists and the player's gems are set for the
 * test and cleared or restored in the finally block.
 */
using System;
using System.Collections.Generic;
using TMPro;
using Utils;
using Xunit;
using static ShownWindows;

// The alliance founding window 1801, on the alliance settings the host's alliance model holds.
[Collection("Start")]
public class AllianceTests {
    /// <summary>
    /// Runs before each test: it sets the config folder and calls the host's Init by name.
    /// </summary>
    public AllianceTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // A name typed and the founding confirmed sends CSCreateLeague with the flags the banner preview
    // shows, as the arrows change them; with too few gems the gem prompt opens instead.
    [Fact]
    public void AllianceFoundedWithTheFlagsShownOrGemPromptWhenTooDear() {
        HotHost.Call("InitMessageManager");
        var sent = new List<msg.CSCreateLeague>();
        // This sender is handed the message object, so only CSCreateLeague messages are kept.
        Functions.Net.Sender = (m, body, wait) => { if (m is msg.CSCreateLeague c) sent.Add(c); };
        // Registers the token confirm and notarize scripts under 1118 and 1114, so the test can
        // read what the founding window passes to them.
        HostWindows.Regist<Window_TwiceTokenConfirmScript>(1118);
        HostWindows.Regist<Window_TwiceNotarizeScript>(1114);
        var model = AllianceModel.Instance;
        // Saved so the finally block can restore the player's gems.
        int gem = PlayerModel.Instance.Gem;
        try {
            // Eight background flags, sn 100–107, and eight icon flags, sn 200–207, each with an
            // image named "flag" + sn, so sprite names show which flag is selected.
            for (int i = 0; i < 8; i++) {
                model.AllianceIconBgList.Add(new ConfAllianceFlag { sn = 100 + i, image = "flag" + (100 + i) });
                model.AllianceIconList.Add(new ConfAllianceFlag { sn = 200 + i, image = "flag" + (200 + i) });
            }
            ConfGameFunction.Add(new ConfGameFunction { sn = "alliance", needLevel = 10 });
            // Name length must be from 3 to 16; "Dragons", at 7, passes.
            model.AllianceNameMinLength = 3;
            model.AllianceNameMaxLength = 16;
            model.AllianceCreateCost = 500;
            // 600 gems cover the cost of 500, so the first foundings pass the gem check.
            PlayerModel.Instance.Gem = 600;

            // The prefab's flag lists show three cells, the selected one at the centre.
            WindowManager.PreInitWindow(1801);
            // The view exists after PreInitWindow, so both flag lists can have their viewport
            // count set before the window is shown.
            foreach (var list in new[] { "Pattern", "Symbol" })
                Root(1801).transform.Find("Rect_Toggle/Rect_Create/Rect_Banner/" + list + "/Scroll View").GetComponent<SuperScrollView.LoopListView2>().ViewportItemCount = 3;
            WindowManager.ShowWindow(1801);
            // Item2 switches the window to its create tab.
            Root(1801).transform.Find("Rect_Toggle/Toggle_Menu/Content/Item2").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Root(1801).transform.Find("Rect_Toggle/Rect_Create/Rect_Name/InputField_Name").GetComponent<TMP_InputField>().text = "Dragons";
            // Founds the alliance and gives the flags sent beside those the preview shows.
            string Found(params string[] arrows) {
                // Each arrow is clicked on both lists, so the background and the icon move
                // together and stay 100 sn apart.
                foreach (var arrow in arrows) {
                    Click(1801, "Rect_Toggle/Rect_Create/Rect_Banner/Pattern/Title/" + arrow + "Button");
                    Click(1801, "Rect_Toggle/Rect_Create/Rect_Banner/Symbol/Title/" + arrow + "Button");
                }
                int count = sent.Count;
                Click(1801, "Rect_Toggle/Rect_Create/GameButton_Create");
                // The create button alone sends nothing; it opens the token confirm 1118 instead.
                Assert.Equal(count, sent.Count);
                // Running the confirm action stored in 1118's parameter sends the CSCreateLeague.
                HostWindows.Param<Window_TwiceTokenConfirmScript.Param>(1118).Action_Confirm();
                var banner = Root(1801).transform.Find("Rect_Toggle/Rect_Create/Rect_Banner/IconBg");
                // Gives the sent background and banner sn next to the sprite names of the preview
                // and its icon, so message and preview can be compared at once.
                return $"{sent[count].bannerBackgroud} {sent[count].banner} {banner.GetComponent<UnityEngine.UI.Image>().sprite.name} {banner.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite.name}";
            }
            // With no arrow clicked, both message and preview hold 105 and 205.
            Assert.Equal("105 205 flag105 flag205", Found());
            Assert.Equal("Dragons", sent[0].name);
            Assert.Equal("106 206 flag106 flag206", Found("Right"));
            // Right stops at the last flag before the closing spacer.
            Assert.Equal("106 206 flag106 flag206", Found("Right"));
            // Left then Right returns to 106, the same flag.
            Assert.Equal("106 206 flag106 flag206", Found("Left", "Right"));
            Assert.Equal("105 205 flag105 flag205", Found("Left"));

            // 400 gems is less than the cost of 500.
            PlayerModel.Instance.Gem = 400;
            Click(1801, "Rect_Toggle/Rect_Create/GameButton_Create");
            // The gem prompt 1114 opens with this OK text key.
            Assert.Equal("insufficient_gems_panel_btn_001", HostWindows.Param<Window_TwiceNotarizeScript.Param>(1114).OKID);
            // Five founding calls sent five messages; the click with too few gems added none.
            Assert.Equal(5, sent.Count);
        } finally {
            WindowManager.HideWindow(1801);
            HostWindows.Drop(1118);
            HostWindows.Drop(1114);
            model.AllianceIconBgList.Clear();
            model.AllianceIconList.Clear();
            // A chained assignment sets all three fields to 0.
            model.AllianceCreateCost = model.AllianceNameMinLength = model.AllianceNameMaxLength = 0;
            PlayerModel.Instance.Gem = gem;
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The one-button alliance confirm window is given the OK callback, which its OK button runs.
    [Fact]
    public void AllianceConfirmWithOneOkRunsTheOkCallback() {
        // Registered under its WindowID so the confirm's parameter can be read back.
        HostWindows.Regist<Window_AllianceTwiceNotarizeScript>(WindowID.Window_AllianceTwiceNotarize);
        try {
            bool ok = false;
            Hot_Project.HotCommonUtil.ShowAllianceTwiceNotarizeOneOK("title", "desc", OK: () => ok = true);
            // If the callback were not passed, the null-conditional call would do nothing and ok
            // would stay false.
            HostWindows.Param<Window_AllianceTwiceNotarizeScript.Param>(WindowID.Window_AllianceTwiceNotarize).NotarizeAc?.Invoke();
            Assert.True(ok);
        } finally {
            HostWindows.Drop(WindowID.Window_AllianceTwiceNotarize);
        }
    }
}
