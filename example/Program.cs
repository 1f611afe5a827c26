// The host's part at start: loads the hot assembly Hot.dll and calls hot.hotApp's private static
// methods by name, as the hotfix runtime does, then prints what each call did.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

static class Program
{
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static void Main()
    {
        var hot = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Hot.dll"));
        var app = hot.GetType("hot.hotApp", true);
        Func<string, object> call = name => app.GetMethod(name, Statics).Invoke(null, null);

        // The hot config tables are read from the files shipped next to the program.
        ConfigUtil.Folder = Path.Combine(AppContext.BaseDirectory, "Config");
        call("Init");
        Console.WriteLine("windows registered: " + WindowManager.Registered.Count);
        var screens = (IDictionary)typeof(ScreenManager).GetField("registered", Statics).GetValue(null);
        Console.WriteLine("screens registered: " + screens.Count);

        var fact = hot.GetType("Hot_Project.HotConfFact", true);
        Console.WriteLine("config tables loaded: " + fact.GetMethod("IsReloadCompleted", Statics).Invoke(null, null));
        foreach (string table in (List<string>)fact.GetField("totalList", Statics).GetValue(null))
        {
            string name = table.Substring("Hot".Length);
            var rows = (IList)hot.GetType("Hot_Project.HotConf" + name, true).GetField("array", Statics).GetValue(null);
            Console.WriteLine("  " + name + ": " + rows.Count + " rows");
        }

        call("InitMessageManager");
        Console.WriteLine("message ids registered: " + Utils.MsgHandler.Ids.Count);

        var patches = (List<string>)call("GetTypeNeedFixed");
        int replaced = wxb.hotMgr.ApplyFixes(hot);
        Console.WriteLine("replacements applied: " + replaced + " members from " + patches.Count + " patch types");

        var prewarm = (List<string>)call("GetPreWarmType");
        Console.WriteLine("types to prewarm: " + prewarm.Count);

        // The main client's home screen shows the main UI on the UI root. The host hands in the scene's
        // SDKManager object, the player's name and the config rows the main UI reads.
        new UnityEngine.GameObject("SDKManager").AddComponent<AdManager>();
        PlayerModel.Instance.Name = "Player";
        foreach (string row in new[] { "LEFT_GIFT_ENTER_SCALE=0.8,1", "RIGHT_GIFT_ENTER_SCALE=0.8,1", "NEWQUEST_OPEN=1", "NEWQUEST_QUEST_ID=1",
            "S2_SHOW_NEED_MISSION=1", "S2_OPEN_NEED_MISSION_ID=1", "S3_OPEN_NEED_MISSION_ID=1", "S4_OPEN_NEED_MISSION_ID=1", "S5_OPEN_NEED_MISSION_ID=1" })
            ConfConstants.Add(new ConfConstants { sn = row.Split('=')[0], value = row.Split('=')[1] });
        foreach (string sn in new[] { "quests", "chat", "alliance" })
            ConfGameFunction.Add(new ConfGameFunction { sn = sn, needLevel = 1 });
        var mainUI = (UIView)Activator.CreateInstance(hot.GetType("Hot_Project.Windows_MainUIScript", true));
        mainUI.Show(LayerManager.Instance.UIRoot.transform);
        Console.WriteLine("main UI shown: " + mainUI.ViewRoot.activeInHierarchy);
        // Presses each bottom button and reads back the windows then open.
        foreach (string row in new[] { "Rect_Bottom1", "Rect_Bottom2" })
            foreach (UnityEngine.Transform slot in mainUI.ViewRoot.transform.Find("Rect_RightLower/Anim/" + row))
            {
                string button = slot.name.Substring("Rect_".Length);
                slot.Find("GameButton_" + button).GetComponent<GameButton>().Click();
                var open = new List<int>(WindowManager.Registered.Keys).FindAll(WindowManager.IsOpen);
                Console.WriteLine("  " + button + " button: windows open " + (open.Count > 0 ? string.Join(", ", open) : "none here (a main-client window)"));
                open.ForEach(WindowManager.HideWindow);
            }

        call("ReleaseAll");
        Console.WriteLine("released: message ids still registered: " + Utils.MsgHandler.Ids.Count);
    }
}
