/*
 * Checks that InitController fills WindowManager.Registered with each window's type, type name,
 * resource path, level and modal settings. It samples entry 1902 for the plain fields and entry
 * 1119 for the modal ones.
 */
using Hot_Project;
using Xunit;

public class UiTests {
    [Fact]
    public void InitControllerRegistersEachWindowWithItsPathLevelAndModalFlags() {
        HotWindowController.InitController();

        var raidInfo = WindowManager.Registered[1902];
        Assert.Equal(typeof(Window_RaidPlayerInfo), raidInfo.Type);
        Assert.Equal(typeof(Window_RaidPlayerInfo).FullName, raidInfo.TypeName);
        Assert.Equal("Window_Raids/Window_RaidsPlayerInfo", raidInfo.ResourcePath);
        Assert.Equal(2, raidInfo.Level);
        Assert.False(raidInfo.HasModal);

        // Entry 1119 must show a modal that hides on its own, can be closed by more than the
        // manual path, and is centred.
        var lootTickets = WindowManager.Registered[1119];
        Assert.True(lootTickets.HasModal);
        Assert.True(lootTickets.ModalAutoHide);
        Assert.False(lootTickets.ManualCloseOnly);
        Assert.Equal(AlignType.Center, lootTickets.Align);
    }
}
