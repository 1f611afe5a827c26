// Stand-in for the main client's other-player model; the hot assembly replaces its player info reply.
using wxb;

public partial class NewOtherPlayerModel : Singleton<NewOtherPlayerModel> {
    public void OnSCGetPlayerInfo(msg.SCGetPlayerInfo msg) {
        hotMgr.TryFix(typeof(NewOtherPlayerModel), nameof(OnSCGetPlayerInfo), this, msg);
    }
}
