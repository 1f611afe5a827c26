using Xunit;

public class BuildTests {
    [Fact]
    public void HotAssemblyLoads() {
        Assert.Equal("Hot", typeof(HotMsg.MsgDef).Assembly.GetName().Name);
    }
}
