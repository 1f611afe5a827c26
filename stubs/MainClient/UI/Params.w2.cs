// Stand-in for the open parameters of the main client's own windows that the mine and hero windows read.

public partial class Window_MineReadyToBattleScript : UIWindow { public partial class Param : UnitySetParamBase { public int OpenMineReadyToBattleType; public long logId; public int pvpBattleType; } }
