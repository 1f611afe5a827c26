/*
 * Checks that confirming the Babylon blessing window sends exactly one message carrying the
 * activity and floor the window was opened with, then closes it. Net.Sender is swapped for a
 * recorder before the click and set back to null in finally, so later tests do not send into this
 * test's list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Google.Protobuf;
using Hot_Project;
using Xunit;

// Alliance, Babylon and team windows shown by id after the host's start.
[Collection("Start")]
public class ChooseBlessTests {
    public ChooseBlessTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static List<(int id, byte[] body)> Capture() {
        var sent = new List<(int, byte[])>();
        // The recorder keeps the id and body of each send and ignores the wait flag.
        Net.Sender = (id, body, wait) => sent.Add((id, body));
        return sent;
    }

    // Confirming the blessing sends the floor and event of the opening, then closes the window.
    [Fact]
    public void ChooseBlessConfirmSendsTheFloorItWasOpenedFor() {
        var sent = Capture();
        try {
            // Opened with activity 12, floor 3 and an empty bless list. The decoded message is
            // checked against these values, so buffId is expected to be 0.
            WindowManager.ShowWindow(5105, new Window_BabylonNewChooseBlessScript.Param { BlessList = new int[0], activitySN = 12, floorId = 3 });
            var window = (UIView)WindowManager.GetWindow(5105);
            window.ViewRoot.transform.Find("content/gameButton_OK").GetComponent<GameButton>().Click();

            Assert.Single(sent);
            Assert.Equal(2904, sent[0].id);
            var msg = new HotMsg.CSNewBabelSelectBuff();
            // Decodes the captured body so its fields can be compared with the values the window
            // was opened with.
            msg.Decode(new CodedInputStream(sent[0].body));
            Assert.Equal(12, msg.activitySN);
            Assert.Equal(3, msg.floorId);
            Assert.Equal(0, msg.buffId);
            Assert.False(WindowManager.IsOpen(5105));
        } finally {
            Net.Sender = null;
        }
    }
}
