// Stand-in for the main client's team editing model; the hot assembly replaces its save-team reply.
using wxb;

public partial class EditTeamNewModel : Singleton<EditTeamNewModel> {
    public void SCSaveTeam(msg.SCSaveTeam msg) {
        hotMgr.TryFix(typeof(EditTeamNewModel), nameof(SCSaveTeam), this, msg);
    }
}
