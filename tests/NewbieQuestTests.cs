/*
 * Sets up config rows for one newbie quest and its two chained levels, dispatches the init and
 * then the update message through MsgHandler, and reads the results back from the QuestMapModel
 * singleton. The singleton is cleared before the message manager starts and again after
 * ReleaseAll, so each run starts from an empty model and leaves one behind.
 */
using System;
using Hot_Project;
using HotMsg;
using Utils;
using Xunit;

// The newbie quest through the project's game-function handler: its init message sets the quest
// up and its update message changes the levels' open times.
[Collection("Start")]
public class NewbieQuestTests {
    public NewbieQuestTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    [Fact]
    public void InitSetsTheQuestUpAndUpdateMovesItsLevelOpenTime() {
        // The quest id row names the quest that GetQuestInfo(9401) finds below, and the position
        // row is the 7 read back as CoordinateId.
        ConfConstants.Add(new ConfConstants { sn = "NEWQUEST_QUEST_ID", value = "9401" });
        ConfConstants.Add(new ConfConstants { sn = "NEWQUEST_POSITION", value = "7" });
        ConfActiveInfo.Add(new ConfActiveInfo { sn = 9402, activeType = 100, nextSn = 9403 });
        ConfActiveInfo.Add(new ConfActiveInfo { sn = 9403, activeType = 100 });
        HotSingleton<Hot_Project.QuestMapModel>.Clear();
        HotHost.Call("InitMessageManager");
        try {
            var init = new SCBeginnerQuestInit { finishTime = 5000000 };
            init.infos.Add(new DBeginnerQuestInfo { sn = 9402, pass = true, activeTime = 1000 });
            init.infos.Add(new DBeginnerQuestInfo { sn = 9403, activeTime = 2000000 });
            MsgHandler.Dispatch(6111, init);
            var update = new SCBeginnerQuestUpdate();
            update.infos.Add(new DBeginnerQuestInfo { sn = 9403, activeTime = 3000000 });
            MsgHandler.Dispatch(6112, update);

            var model = HotSingleton<Hot_Project.QuestMapModel>.Instance;
            var quest = model.GetQuestInfo(9401);
            Assert.Equal(QuestMainType.Season, quest.MainType);
            Assert.Equal(7, quest.CoordinateId);
            Assert.True(quest.IsPassLevel(9402));
            Assert.False(quest.IsPassLevel(9403));
            // The update's 3000000 replaces the init's 2000000 for level 9403, and the model reads
            // it back as 3000, a thousandth of the message value.
            Assert.Equal(3000, model.GetQuestLevelInfo(9403).ActiveTime);
        } finally {
            HotHost.Call("ReleaseAll");
            HotSingleton<Hot_Project.QuestMapModel>.Clear();
        }
    }
}
