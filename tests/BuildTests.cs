using Xunit;

// The hot models, config tables and message handlers are static: test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildTests {
    [Fact]
    public void HotAssemblyLoads() {
        Assert.Equal("Hot", typeof(HotMsg.MsgDef).Assembly.GetName().Name);
    }
}
