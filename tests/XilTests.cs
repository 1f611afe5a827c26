/*
 * Applies the hot assembly's patch list before each test, then calls members of main-client
 * singletons. Each test checks that the matching Hot_Project singleton holds, or answers with, the
 * same value.
 */
using Hot_Project;
using wxb;
using Xunit;

// The host applies the hot assembly's patch list; the patched main-client members then run the hot code.
public class XilTests {
    public XilTests() {
        hotMgr.ApplyFixes(typeof(hot.hotApp).Assembly);
    }

    [Fact]
    public void ReplacedPropertyAnswersTheHotModel() {
        Assert.Equal(701, Singleton<global::RaidsModel>.Instance.DefTeamID);
    }

    [Fact]
    public void ReplacedMethodHandsTheConvertedMessageToTheHotModel() {
        // The ident is set to match the message's ident of 5 before the message is passed in.
        Singleton<global::BattleServerModel>.Instance.ident = 5;
        var war = new msg.SCLeagueWarBattle { result = true, ident = 5, seed = 9, battleToken = "war-7" };
        Singleton<global::BattleServerModel>.Instance.SCLeagueWarBattle(war);
        var model = HotSingleton<Hot_Project.BattleServerModel>.Instance;
        // The token and seed read back from the hot model show the message arrived there
        // converted.
        Assert.Equal("war-7", model.battleToken);
        Assert.Equal(9, model.seed);
    }

    [Fact]
    public void ReplacedSetterAndGetterShareTheHotValue() {
        Singleton<global::QuestMapModel>.Instance.questRedDot = 4;
        Assert.Equal(4, HotSingleton<Hot_Project.QuestMapModel>.Instance.questRedDot);
        Assert.Equal(4, Singleton<global::QuestMapModel>.Instance.questRedDot);
    }

    [Fact]
    public void MainClientQuestMapStateReachesTheHotModelAsTheSameState() {
        Singleton<global::QuestMapModel>.Instance.SetCurQuestMapState(global::QuestMapState.QuestLevel);
        // The main-client enum value must come out as the hot enum member of the same name.
        Assert.Equal(Hot_Project.QuestMapState.QuestLevel, HotSingleton<Hot_Project.QuestMapModel>.Instance.CurQuestMapState);
    }
}
