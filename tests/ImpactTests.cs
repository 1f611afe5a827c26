using Hot_Project.BattleLogic;
using Xunit;

// Skill impacts run through their own classes.
// In the Start collection: the config folder, the Conf* rows and the hot models are shared state.
[Collection("Start")]
public class ImpactTests {
    [Fact]
    public void APowerImpactWithoutATargetChangesNothing() {
        var impact = new ConfImpact { sn = 9501, type = 425, rate = new[] { 20 }, num = new[] { 10 }, hitEffect = new[] { 0 } };
        Assert.Null(Impact425.getInstance().LogicFun(-1, -1, false, null, impact, 1));
    }
}
