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

        call("ReleaseAll");
        Console.WriteLine("released: message ids still registered: " + Utils.MsgHandler.Ids.Count);
    }
}
