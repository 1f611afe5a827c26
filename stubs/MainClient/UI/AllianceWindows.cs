// Stand-in for the main client's own alliance windows, whose open parameters hot windows may be handed.
public partial class Window_AllianceScript : UIWindow { public struct Param { public int MenuType; } }
public partial class Window_AllianceInfoScript : UIWindow { public struct Param { public long AllianceId; public int AllianceInfoType; public int Energy; } }
