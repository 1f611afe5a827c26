// Stand-in for the main client's jump manager: the jump that names one building kind.

public partial class JumpManager
{
    public void Jump(eJumpType eJumpType, eBuildingType building) { Jump(eJumpType, new object[] { building }); }
}
