/*
 * Builds a minimal page hierarchy by hand and checks that MysteriousGiftPage writes a countdown
 * into its Label text and clears it for zero.
 */
using Hot_Project;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtTests {
    static GameObject Child(GameObject parent, string name) {
        var go = new GameObject(name);
        // Passing false keeps the child's local position instead of its world position.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void GiftPageFindsItsLabelByPathAndShowsTheSecondsLeftUntilItOpens() {
        var pageGo = new GameObject("Page");
        var bg = Child(pageGo, "Background");
        bg.AddComponent<Image>();
        bg.AddComponent<GameButton>();
        Child(bg, "Image");
        var label = Child(pageGo, "Label").AddComponent<TextMeshProUGUI>();
        // The current time is 100. The expected 25 comes from 125000 read as milliseconds, giving
        // 125, minus 100.
        Singleton<PlayerInfoModel>.Instance.CurrentTimestamp = 100;

        var page = new MysteriousGiftPage(null, pageGo, 1);
        page.SetPageText(125000);
        Assert.Equal(TimeHelper.ToTimeText10(25), label.text);

        page.SetPageText(0);
        Assert.Equal(string.Empty, label.text);
    }
}
