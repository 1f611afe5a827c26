// Stand-in for the main client's quest map model; the hot assembly replaces its state and red dot.
using wxb;

/// <summary>Where the quest map screen is; the hot copy is Hot_Project.QuestMapState.</summary>
public enum QuestMapState {
    None = 0,
    QuestMap = 1,
    QuestLevel = 2,
    QuestMineBattle = 3,
}

public partial class QuestMapModel : Singleton<QuestMapModel> {
    int redDot;

    public int questRedDot {
        get { return hotMgr.TryFix(typeof(QuestMapModel), "get_questRedDot", out int value, this) ? value : redDot; }
        set { if (!hotMgr.TryFix(typeof(QuestMapModel), "set_questRedDot", this, value)) redDot = value; }
    }

    public void SetCurQuestMapState(QuestMapState questMapState) {
        hotMgr.TryFix(typeof(QuestMapModel), nameof(SetCurQuestMapState), this, questMapState);
    }

    public void SetMineWarQuestPoint() {
        hotMgr.TryFix(typeof(QuestMapModel), nameof(SetMineWarQuestPoint), this);
    }
}
