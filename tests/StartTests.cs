/*
 * Runs the host's start-up steps against the config folder copied beside the test assembly. Init
 * registers the windows and loads the tables, InitMessageManager hooks message handlers that
 * ReleaseAll unhooks, and ReloadConfig refuses a table file whose bytes were altered. These steps
 * share static state (ConfigUtil.Folder, the window registry, the loaded tables), so a test that
 * points the folder elsewhere points it back and reloads before it ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Hot_Project;
using HotMsg;
using Utils;
using Xunit;

/// <summary>
/// The other test classes join this collection too; with parallel runs off, no two tests change the
/// shared folder, registry or singletons at the same time.
/// </summary>
[CollectionDefinition("Start", DisableParallelization = true)]
public class StartCollection { }

// The host's start: hot.hotApp's private static methods called by name, over the shipped config files.
[Collection("Start")]
public class StartTests {
    /// <summary>
    /// The folder every test returns to after swapping in a temporary one.
    /// </summary>
    static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "Config");

    static int Rows(string table) {
        // The table class is found from its name in the assembly that holds HotConfFact; with
        // throwOnError set, a misspelled table name fails the test instead of giving null.
        var type = typeof(HotConfFact).Assembly.GetType("Hot_Project.HotConf" + table, true);
        // The static field "array" is read through IList, so rows are counted whatever the row
        // type is.
        return ((IList)type.GetField("array").GetValue(null)).Count;
    }

    [Fact]
    public void InitRegistersTheWindowsAndLoadsEveryTableItShips() {
        ConfigUtil.Folder = Shipped;
        HotHost.Call("Init");
        Assert.Equal(211, WindowManager.Registered.Count);
        Assert.True(HotConfFact.IsReloadCompleted());
        string[] tables = { "Array", "ArtifactSkill", "BoxTask", "Bullet", "Combos", "Effect", "InitialBlock", "Minion",
            "MythicTitanActive", "MythicTitanRank", "SingleSeasonReward", "SpecialBlock", "TimesBuff", "TitanDifficulties", "TournamentActive" };
        // Paired by position with the names above; for example "SpecialBlock", the twelfth name,
        // expects 3 rows.
        int[] shipped = { 2, 3, 2, 2, 3, 2, 3, 2, 2, 2, 2, 3, 3, 2, 2 };
        // ConvertAll keeps the table order, so a count in the wrong place fails even if the totals
        // match.
        Assert.Equal(shipped, Array.ConvertAll(tables, Rows));
        Assert.Equal(new[] { "#FFFFFF", "#FFCC00" }, HotConfTournamentActive.Get(1).charColor);
        Assert.Equal(1, HotConfArray.Get(201).atkPool);
    }

    [Fact]
    public void RegisteredMessageReachesItsHandlerUntilRelease() {
        HotHost.Call("InitMessageManager");
        var reply = new SCSetBirthday { errorCode = 0 };
        try {
            MsgHandler.Dispatch((int)COM_PROTO.SC_SET_BIRTHDAY, reply);
            Assert.Same(reply, HotSingleton<BirthdayModel>.Instance.ScSetBirthday);
        } finally {
            HotHost.Call("ReleaseAll");
        }
        // After ReleaseAll the same message still dispatches, but it returns 0.
        Assert.Equal(0, MsgHandler.Dispatch((int)COM_PROTO.SC_SET_BIRTHDAY, reply));
    }

    // Offset 18 is the column count after the size and the flag "SpecialBlock"; offset 6 is the flag's first letter.
    [Theory]
    [InlineData(18, (byte)3)]
    [InlineData(6, (byte)'X')]
    public void TableFileWithAnotherLayoutIsRefusedAndLeavesTheTableUnloaded(int offset, byte value) {
        string folder = Directory.CreateTempSubdirectory().FullName;
        byte[] data = File.ReadAllBytes(Path.Combine(Shipped, "SpecialBlock.bytes"));
        data[offset] = value;
        File.WriteAllBytes(Path.Combine(folder, "SpecialBlock.bytes"), data);
        ConfigUtil.Folder = folder;
        try {
            HotConfFact.ReloadConfig();
            Assert.False(HotConfSpecialBlock.resLoaded);
            Assert.Empty(HotConfSpecialBlock.array);
            Assert.False(HotConfFact.IsReloadCompleted());
        } finally {
            ConfigUtil.Folder = Shipped;
            HotConfFact.ReloadConfig();
            Directory.Delete(folder, true);
        }
    }
}
