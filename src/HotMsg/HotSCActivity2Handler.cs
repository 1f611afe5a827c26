/*
 * Subscribes fourteen server messages: six battle-pass replies go to BattlePassTwoModel and eight
 * infinite-tower replies go to InfiniteTowerModel. Every callback has the same shape. It casts the
 * object payload with as and skips it silently if the cast gives null. Otherwise it passes the
 * typed message to the model method that has the callback's own name. Register and UnRigester hold
 * the same id and method pairs in the same order, so they can be compared line by line.
 */
using Utils;


namespace HotMsg
{
    public class HotSCActivity2Handler : IMessageHandler
    {
        #region 标准消息入口/出口
        /// <summary>
        /// The first six ids feed the battle-pass model and the remaining eight feed the
        /// infinite-tower model. A new message needs a line here, a line in UnRigester and a
        /// callback below.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_INIT, OnSCBattlepassTwoInit);
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_UPDATE, OnSCBattlepassTwoUpdate);
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_QUEST_UPDATE, OnSCBattlepassTwoQuestUpdate);
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_QUEST_REWARD, OnSCBattlepassTwoGainQuestReward);
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_STORE_EXP, OnSCBattlepassTwoGainStoreExp);
            MsgHandler.RegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_LEVEL_REWARD, OnSCBattlepassTwoGainLevelReward);
            MsgHandler.RegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_INFO_INIT, OnSCGetInfiniteTowerInfoInit);
            MsgHandler.RegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_INFO_UPDATE, OnSCGetInfiniteTowerInfoUpdate);
            MsgHandler.RegIL((int)COM_PROTO.SC_OBTAIN_STAGE_REWARD, OnSCObtainStageReward);
            MsgHandler.RegIL((int)COM_PROTO.SC_SET_ASSIST, OnSCSetAssist);
            MsgHandler.RegIL((int)COM_PROTO.SC_DOWN_ASSIST, OnSCDownAssist);
            MsgHandler.RegIL((int)COM_PROTO.SC_INFINITE_TOWER_BATTLE_START, OnSCInfiniteTowerBattleStart);
            MsgHandler.RegIL((int)COM_PROTO.SC_GET_MY_INFINITE_TOWER_RANK, OnSCGetMyInfiniteTowerRank);
            MsgHandler.RegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_RANK_INFO, OnSCGetInfiniteTowerRankInfo);
            
        }
        /// <summary>
        /// Removes exactly the pairs Register added. A method group on the same instance yields a
        /// delegate equal to the registered one, which lets the dispatcher find and remove it.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_INIT, OnSCBattlepassTwoInit);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_UPDATE, OnSCBattlepassTwoUpdate);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_QUEST_UPDATE, OnSCBattlepassTwoQuestUpdate);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_QUEST_REWARD, OnSCBattlepassTwoGainQuestReward);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_STORE_EXP, OnSCBattlepassTwoGainStoreExp);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_BATTLEPASS_TWO_GAIN_LEVEL_REWARD, OnSCBattlepassTwoGainLevelReward);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_INFO_INIT, OnSCGetInfiniteTowerInfoInit);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_INFO_UPDATE, OnSCGetInfiniteTowerInfoUpdate);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_OBTAIN_STAGE_REWARD, OnSCObtainStageReward);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_SET_ASSIST, OnSCSetAssist);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_DOWN_ASSIST, OnSCDownAssist);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_INFINITE_TOWER_BATTLE_START, OnSCInfiniteTowerBattleStart);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_GET_MY_INFINITE_TOWER_RANK, OnSCGetMyInfiniteTowerRank);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_GET_INFINITE_TOWER_RANK_INFO, OnSCGetInfiniteTowerRankInfo);
            
        }

#endregion
        #region 注册消息的消息流程

/// <summary>
/// The doubled braces only open nested blocks and do not change how the callback runs.
/// </summary>
void OnSCBattlepassTwoInit(object obj)
{{
    // as returns null for a null payload or one of another type instead of throwing. That null is
    // what the check below filters out.
    SCBattlepassTwoInit msg = obj as SCBattlepassTwoInit;
    if (null != msg)
    {{
        // Each call reads Instance afresh instead of caching the model, so the callback reaches
        // whatever object HotSingleton returns at that moment.
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoInit(msg);
    }}
}}

void OnSCBattlepassTwoUpdate(object obj)
{{
    SCBattlepassTwoUpdate msg = obj as SCBattlepassTwoUpdate;
    if (null != msg)
    {{
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoUpdate(msg);
    }}
}}

/// <summary>
/// The quest update and the three gain replies each have a matching method on BattlePassTwoModel
/// that carries the callback's name.
/// </summary>
void OnSCBattlepassTwoQuestUpdate(object obj)
{{
    SCBattlepassTwoQuestUpdate msg = obj as SCBattlepassTwoQuestUpdate;
    if (null != msg)
    {{
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoQuestUpdate(msg);
    }}
}}

void OnSCBattlepassTwoGainQuestReward(object obj)
{{
    SCBattlepassTwoGainQuestReward msg = obj as SCBattlepassTwoGainQuestReward;
    if (null != msg)
    {{
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoGainQuestReward(msg);
    }}
}}

void OnSCBattlepassTwoGainStoreExp(object obj)
{{
    SCBattlepassTwoGainStoreExp msg = obj as SCBattlepassTwoGainStoreExp;
    if (null != msg)
    {{
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoGainStoreExp(msg);
    }}
}}

void OnSCBattlepassTwoGainLevelReward(object obj)
{{
    SCBattlepassTwoGainLevelReward msg = obj as SCBattlepassTwoGainLevelReward;
    if (null != msg)
    {{
        Hot_Project.HotSingleton<Hot_Project.BattlePassTwoModel>.Instance.OnSCBattlepassTwoGainLevelReward(msg);
    }}
}}

/// <summary>
/// From here on the callbacks target InfiniteTowerModel. The init and update replies stay as
/// separate model methods rather than being merged here.
/// </summary>
void OnSCGetInfiniteTowerInfoInit(object obj)
{
    SCGetInfiniteTowerInfoInit msg = obj as SCGetInfiniteTowerInfoInit;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCGetInfiniteTowerInfoInit(msg);
    }
}

void OnSCGetInfiniteTowerInfoUpdate(object obj)
{
    SCGetInfiniteTowerInfoUpdate msg = obj as SCGetInfiniteTowerInfoUpdate;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCGetInfiniteTowerInfoUpdate(msg);
    }
}

/// <summary>
/// The stage-reward reply and both assist replies use the same cast-and-forward shape, with no
/// extra checks.
/// </summary>
void OnSCObtainStageReward(object obj)
{
    SCObtainStageReward msg = obj as SCObtainStageReward;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCObtainStageReward(msg);
    }
}

void OnSCSetAssist(object obj)
{
    SCSetAssist msg = obj as SCSetAssist;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCSetAssist(msg);
    }
}

void OnSCDownAssist(object obj)
{
    SCDownAssist msg = obj as SCDownAssist;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCDownAssist(msg);
    }
}

/// <summary>
/// The battle-start message is passed on unchanged, and all handling of it is left to the model.
/// </summary>
void OnSCInfiniteTowerBattleStart(object obj)
{
    SCInfiniteTowerBattleStart msg = obj as SCInfiniteTowerBattleStart;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCInfiniteTowerBattleStart(msg);
    }
}

/// <summary>
/// The player's own rank and the rank list arrive as two separate messages and go to two separate
/// model methods.
/// </summary>
void OnSCGetMyInfiniteTowerRank(object obj)
{
    SCGetMyInfiniteTowerRank msg = obj as SCGetMyInfiniteTowerRank;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCGetMyInfiniteTowerRank(msg);
    }
}

void OnSCGetInfiniteTowerRankInfo(object obj)
{
    SCGetInfiniteTowerRankInfo msg = obj as SCGetInfiniteTowerRankInfo;
    if (null != msg)
    {
        Hot_Project.HotSingleton<Hot_Project.InfiniteTowerModel>.Instance.OnSCGetInfiniteTowerRankInfo(msg);
    }
}
#endregion

    }
}
