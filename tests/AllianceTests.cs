using System;
using System.Collections.Generic;
using TMPro;
using Utils;
using Xunit;
using static ShownWindows;

// The alliance founding window 1801, on the alliance settings the host's alliance model holds.
[Collection("Start")]
public class AllianceTests {
    public AllianceTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    // A name typed and the founding confirmed sends CSCreateLeague; with too few gems the gem
    // prompt opens instead.
    [Fact]
    public void AllianceFoundedWithATypedNameOrGemPromptWhenTooDear() {
        HotHost.Call("InitMessageManager");
        var sent = new List<msg.CSCreateLeague>();
        Functions.Net.Sender = (m, body, wait) => { if (m is msg.CSCreateLeague c) sent.Add(c); };
        HostWindows.Regist<Window_TwiceTokenConfirmScript>(1118);
        HostWindows.Regist<Window_TwiceNotarizeScript>(1114);
        var model = AllianceModel.Instance;
        int gem = PlayerModel.Instance.Gem;
        try {
            for (int i = 0; i < 8; i++) {
                model.AllianceIconBgList.Add(new ConfAllianceFlag { sn = 100 + i, image = "bg" });
                model.AllianceIconList.Add(new ConfAllianceFlag { sn = 200 + i, image = "icon" });
            }
            ConfGameFunction.Add(new ConfGameFunction { sn = "alliance", needLevel = 10 });
            model.AllianceNameMinLength = 3;
            model.AllianceNameMaxLength = 16;
            model.AllianceCreateCost = 500;
            PlayerModel.Instance.Gem = 600;

            WindowManager.ShowWindow(1801);
            Root(1801).transform.Find("Rect_Toggle/Toggle_Menu/Content/Item2").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            Root(1801).transform.Find("Rect_Toggle/Rect_Create/Rect_Name/InputField_Name").GetComponent<TMP_InputField>().text = "Dragons";
            Click(1801, "Rect_Toggle/Rect_Create/GameButton_Create");
            Assert.Empty(sent);
            HostWindows.Param<Window_TwiceTokenConfirmScript.Param>(1118).Action_Confirm();
            // The background comes from the 1xx flags, the banner from the 2xx ones.
            Assert.Equal(("Dragons", 1, 2), (sent[0].name, sent[0].bannerBackgroud / 100, sent[0].banner / 100));

            PlayerModel.Instance.Gem = 400;
            Click(1801, "Rect_Toggle/Rect_Create/GameButton_Create");
            Assert.Equal("insufficient_gems_panel_btn_001", HostWindows.Param<Window_TwiceNotarizeScript.Param>(1114).OKID);
            Assert.Single(sent);
        } finally {
            WindowManager.HideWindow(1801);
            HostWindows.Drop(1118);
            HostWindows.Drop(1114);
            model.AllianceIconBgList.Clear();
            model.AllianceIconList.Clear();
            model.AllianceCreateCost = model.AllianceNameMinLength = model.AllianceNameMaxLength = 0;
            PlayerModel.Instance.Gem = gem;
            Functions.Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }
}
