/*
 * Routes sixteen server-message ids to handlers that cast the untyped payload to its message type
 * and pass it straight to a model singleton. Twelve of them go to AllianceGveModel.Instance and
 * four go to NewBattlePassModel.Instance. Register must run before these messages are expected,
 * and UnRigester removes the same id-handler pairs. No handler keeps state or checks the message.
 * Because the casts use `as`, a payload of another type reaches the model as null.
 */
using Utils;
using UnityEngine;
using Hot_Project;
using LitJson;

namespace HotMsg
{
    /// <summary>
    /// Holds no fields, so all state touched by these handlers lives in the two model singletons
    /// they call.
    /// </summary>
    public class HotSCActivityHandler : IMessageHandler
    {
        /// <summary>
        /// Pairs each message id with its handler through MsgHandler.RegIL. The list must match
        /// UnRigester entry for entry, since every pair added here is removed there with the same
        /// id and method.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL(2750, OnSCGveActivityInfo);
            MsgHandler.RegIL(2752, OnSCGevLeagueRankInfo);
            MsgHandler.RegIL(2754, OnSCGveGlobalRankInfo);
            MsgHandler.RegIL(2756, OnSCGveGetReward);
            MsgHandler.RegIL(2759, OnSCGveDeleteLeagueTask);
            MsgHandler.RegIL(2761, OnSCGevDeleteHumanTask);
            MsgHandler.RegIL(2763, OnSCGevCommmitHumanTask);
            MsgHandler.RegIL(2765, OnSCGevHumanReward);
            MsgHandler.RegIL(2767, OnSCGevLeagueReward);
            MsgHandler.RegIL(2768, OnSCLeagueRankReward);
            MsgHandler.RegIL(2769, OnSCGveUpdateActivityInfo);
            MsgHandler.RegIL(2771, OnSCGveEnergyUpdate);
            MsgHandler.RegIL(2776, OnSCNewBattlepassInfos);
            MsgHandler.RegIL(2778, OnSCNewBattlepassBuyStep);
            MsgHandler.RegIL(2780, OnSCNewBattlepassReward);
            MsgHandler.RegIL(2781, OnSCNewBattlepassEndReward);
        }

        /// <summary>
        /// Mirror of Register, removing the same sixteen id-handler pairs in the same order.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL(2750, OnSCGveActivityInfo);
            MsgHandler.UnRegIL(2752, OnSCGevLeagueRankInfo);
            MsgHandler.UnRegIL(2754, OnSCGveGlobalRankInfo);
            MsgHandler.UnRegIL(2756, OnSCGveGetReward);
            MsgHandler.UnRegIL(2759, OnSCGveDeleteLeagueTask);
            MsgHandler.UnRegIL(2761, OnSCGevDeleteHumanTask); 
            MsgHandler.UnRegIL(2763, OnSCGevCommmitHumanTask);
            MsgHandler.UnRegIL(2765, OnSCGevHumanReward);
            MsgHandler.UnRegIL(2767, OnSCGevLeagueReward);
            MsgHandler.UnRegIL(2768, OnSCLeagueRankReward);
            MsgHandler.UnRegIL(2769, OnSCGveUpdateActivityInfo);
            MsgHandler.UnRegIL(2771, OnSCGveEnergyUpdate);
            MsgHandler.UnRegIL(2776, OnSCNewBattlepassInfos);
            MsgHandler.UnRegIL(2778, OnSCNewBattlepassBuyStep);
            MsgHandler.UnRegIL(2780, OnSCNewBattlepassReward);
            MsgHandler.UnRegIL(2781, OnSCNewBattlepassEndReward);
        }

        private void OnSCGveActivityInfo(object obj)
        {
            // `as` gives null instead of throwing when obj is some other type, so the model method
            // receives null in that case. Every handler in this class casts this way.
            SCGveActivityInfo msg = obj as SCGveActivityInfo;
            AllianceGveModel.Instance.SCGveActivityInfo(msg);
        }

        private void OnSCGevLeagueRankInfo(object obj)
        {
            SCGevLeagueRankInfo msg = obj as SCGevLeagueRankInfo;
            AllianceGveModel.Instance.SCGevLeagueRankInfo(msg);
        }

        private void OnSCGveGlobalRankInfo(object obj)
        {
            SCGveGlobalRankInfo msg = obj as SCGveGlobalRankInfo;
            AllianceGveModel.Instance.SCGveGlobalRankInfo(msg);
        }

        private void OnSCGveGetReward(object obj)
        {
            SCGveGetReward msg = obj as SCGveGetReward;
            AllianceGveModel.Instance.SCGveGetReward(msg);
        }

        private void OnSCGveDeleteLeagueTask(object obj)
        {
            SCGveDeleteLeagueTask msg = obj as SCGveDeleteLeagueTask;
            AllianceGveModel.Instance.SCGveDeleteLeagueTask(msg);
        }

        private void OnSCGevDeleteHumanTask(object obj)
        {
            SCGevDeleteHumanTask msg = obj as SCGevDeleteHumanTask;
            AllianceGveModel.Instance.SCGevDeleteHumanTask(msg);
        }

        private void OnSCGevCommmitHumanTask(object obj)
        {
            SCGevCommmitHumanTask msg = obj as SCGevCommmitHumanTask;
            AllianceGveModel.Instance.SCGevCommmitHumanTask(msg);
        }

        private void OnSCGevHumanReward(object obj)
        {
            SCGevHumanReward msg = obj as SCGevHumanReward;
            AllianceGveModel.Instance.SCGevHumanReward(msg);
        }

        private void OnSCGevLeagueReward(object obj)
        {
            SCGevLeagueReward msg = obj as SCGevLeagueReward;
            AllianceGveModel.Instance.SCGevLeagueReward(msg);
        }

        private void OnSCLeagueRankReward(object obj)
        {
            SCLeagueRankReward msg = obj as SCLeagueRankReward;
            AllianceGveModel.Instance.SCLeagueRankReward(msg);
        }

        private void OnSCGveUpdateActivityInfo(object obj)
        {
            SCGveUpdateActivityInfo msg = obj as SCGveUpdateActivityInfo;
            AllianceGveModel.Instance.SCGveUpdateActivityInfo(msg);
        }

        private void OnSCGveEnergyUpdate(object obj)
        {
            // Energy updates go to the same AllianceGveModel singleton as the activity, rank, task
            // and reward messages above, so all twelve alliance messages share one model.
            SCGveEnergyUpdate msg = obj as SCGveEnergyUpdate;
            AllianceGveModel.Instance.SCGveEnergyUpdate(msg);
        }
        //battlepass
        private void OnSCNewBattlepassInfos(object obj)
        {
            // The last four ids go to NewBattlePassModel instead of AllianceGveModel; the
            // cast-and-forward pattern is otherwise the same.
            SCNewBattlepassInfos msg = obj as SCNewBattlepassInfos;
            NewBattlePassModel.Instance.SCNewBattlepassInfos(msg);
        }

        private void OnSCNewBattlepassBuyStep(object obj)
        {
            SCNewBattlepassBuyStep msg = obj as SCNewBattlepassBuyStep;
            NewBattlePassModel.Instance.SCNewBattlepassBuyStep(msg);
        }

        private void OnSCNewBattlepassReward(object obj)
        {
            SCNewBattlepassReward msg = obj as SCNewBattlepassReward;
            NewBattlePassModel.Instance.SCNewBattlepassReward(msg);
        }

        private void OnSCNewBattlepassEndReward(object obj)
        {
            // Has its own id, separate from OnSCNewBattlepassReward, though both pass their
            // message to the same model singleton.
            SCNewBattlepassEndReward msg = obj as SCNewBattlepassEndReward;
            NewBattlePassModel.Instance.SCNewBattlepassEndReward(msg);
        }
    }
}
