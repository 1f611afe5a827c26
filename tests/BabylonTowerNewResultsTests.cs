/*
 * Checks that a settlement sent as message 2908, then drawn from an emptied message queue, fills
 * window 5104's floor, score and ranking values. The constructor points the config loader at the
 * Config folder beside the test binaries and runs the hot code's Init before each test; the test
 * releases all hot state afterwards.
 */
using System;
using Hot_Project;
using HotMsg;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;

// The new Babylon tower's season results, opened from the message queue with the settlement its
// model queues.
[Collection("Start")]
public class BabylonTowerNewResultsTests {
    public BabylonTowerNewResultsTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<TextMeshProUGUI>().text; }

    [Fact]
    public void ResultsShowTheFloorScoreAndRankOfTheQueuedSettlement() {
        HotHost.Call("InitMessageManager");
        try {
            // The queue is emptied first so that entries left from earlier calls are not in the
            // queue the check goes through.
            MessageQueueManager.Instance.messageDataDict.Clear();
            MsgHandler.Dispatch(2908, new SCNewSendSettlementUI { floor = 12, score = 850, ranking = 4, activitySN = 3 });
            MessageQueueManager.Instance.CheckMessageQueue(0);

            var root = ((UIView)WindowManager.GetWindow(5104)).ViewRoot;
            Assert.Equal("12", Text(root, "Rect_Top/Rect_Score/Floor/Value"));
            Assert.Equal("850", Text(root, "Rect_Top/Rect_Score/Score/Value"));
            Assert.Equal("4", Text(root, "Rect_Top/Rect_Score/Ranking/Value"));
        } finally {
            // Hiding the window and releasing in finally keeps a failed assertion from leaving the
            // window or hot state behind for later tests in the Start collection.
            WindowManager.HideWindow(5104);
            HotHost.Call("ReleaseAll");
        }
    }
}
