/*
 * Forwards raid contest and race balance messages to two models. Register binds twenty-one ids,
 * 3301 to 3353, and UnRigester unbinds the same pairs. Most callbacks cast the object payload to
 * its message type with as. Only when the cast succeeds do they call the method of the same name
 * on the instance from HotSingleton<RaidsModel> or HotSingleton<RaidsBalanceModel>; a null or
 * mismatched payload is dropped without an error.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    using RaidsBalanceModel = Hot_Project.RaidsBalanceModel;
    using RaidsModel = Hot_Project.RaidsModel;
    public class HotSCRaidContestHandler : IMessageHandler
    {
        /// <summary>
        /// The list is grouped by target model rather than strictly by number: RaidsBalanceModel
        /// receives 3333 through 3349, and RaidsModel receives the routed ids on either side of
        /// that block.
        /// </summary>
        public void Register()
        {
            Utils.MsgHandler.RegIL(3301, OnSCRaidContestInit);
            Utils.MsgHandler.RegIL(3302, OnSCRaidContestUpdate);
            Utils.MsgHandler.RegIL(3303, OnSCRaidContestLogUpdate);
            Utils.MsgHandler.RegIL(3305, OnSCRaidContestSignUpResult);
            Utils.MsgHandler.RegIL(3307, OnSCRaidContestMatchResult);
            Utils.MsgHandler.RegIL(3309, OnSCRaidContestBattle);
            Utils.MsgHandler.RegIL(3311, OnSCRaidContestBuyFailure);
            Utils.MsgHandler.RegIL(3312, OnSCRaidContestGainRankReward);
            Utils.MsgHandler.RegIL(3332, OnSCRaidContestRanking);
            Utils.MsgHandler.RegIL(3333, OnSCRaceBalanceInit);
            Utils.MsgHandler.RegIL(3334, OnSCRaceBalanceUpdate);
            Utils.MsgHandler.RegIL(3335, OnSCRaceBalanceLogUpdate);
            Utils.MsgHandler.RegIL(3337, OnSCRaceBalanceSignUpResult);
            Utils.MsgHandler.RegIL(3339, OnSCRaceBalanceMatchResult);
            Utils.MsgHandler.RegIL(3341, OnSCRaceBalanceBattle);
            Utils.MsgHandler.RegIL(3343, OnSCRaceBalanceBuyFailure);
            Utils.MsgHandler.RegIL(3344, OnSCRaceBalanceGainRankReward);
            Utils.MsgHandler.RegIL(3347, OnSCRaceBalanceRanking);
            Utils.MsgHandler.RegIL(3349, OnSCBalanceTakeBox);
            Utils.MsgHandler.RegIL(3351, OnSCRaidContestBattleInfo);
            Utils.MsgHandler.RegIL(3353, OnSCRaidContestBattleGiveUp);
        }

        /// <summary>
        /// Keeps the same twenty-one pairs as Register; dropping one here leaves that callback
        /// bound after unregistration.
        /// </summary>
        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(3301, OnSCRaidContestInit);
            Utils.MsgHandler.UnRegIL(3302, OnSCRaidContestUpdate);
            Utils.MsgHandler.UnRegIL(3303, OnSCRaidContestLogUpdate);
            Utils.MsgHandler.UnRegIL(3305, OnSCRaidContestSignUpResult);
            Utils.MsgHandler.UnRegIL(3307, OnSCRaidContestMatchResult);
            Utils.MsgHandler.UnRegIL(3309, OnSCRaidContestBattle);
            Utils.MsgHandler.UnRegIL(3311, OnSCRaidContestBuyFailure);
            Utils.MsgHandler.UnRegIL(3312, OnSCRaidContestGainRankReward);
            Utils.MsgHandler.UnRegIL(3332, OnSCRaidContestRanking);
            Utils.MsgHandler.UnRegIL(3333, OnSCRaceBalanceInit);
            Utils.MsgHandler.UnRegIL(3334, OnSCRaceBalanceUpdate);
            Utils.MsgHandler.UnRegIL(3335, OnSCRaceBalanceLogUpdate);
            Utils.MsgHandler.UnRegIL(3337, OnSCRaceBalanceSignUpResult);
            Utils.MsgHandler.UnRegIL(3339, OnSCRaceBalanceMatchResult);
            Utils.MsgHandler.UnRegIL(3341, OnSCRaceBalanceBattle);
            Utils.MsgHandler.UnRegIL(3343, OnSCRaceBalanceBuyFailure);
            Utils.MsgHandler.UnRegIL(3344, OnSCRaceBalanceGainRankReward);
            Utils.MsgHandler.UnRegIL(3347, OnSCRaceBalanceRanking);
            Utils.MsgHandler.UnRegIL(3349, OnSCBalanceTakeBox);
            Utils.MsgHandler.UnRegIL(3351, OnSCRaidContestBattleInfo);
            Utils.MsgHandler.UnRegIL(3353, OnSCRaidContestBattleGiveUp);
        }

        private void OnSCRaidContestInit(object obj)
        {
            // Example: a payload of type SCRaidContestInit passes the cast and reaches
            // RaidsModel.SCRaidContestInit. A null payload, or one of an unrelated type, makes msg
            // null, and the method returns without doing anything.
            SCRaidContestInit msg = obj as SCRaidContestInit;
            if (msg != null)
            {
                // The model call sits inside the null check, so RaidsModel never receives a null
                // message from this callback.
                HotSingleton<RaidsModel>.Instance.SCRaidContestInit(msg);
            }
        }

        private void OnSCRaidContestUpdate(object obj)
        {
            // Same cast-then-forward pattern as the init callback. Unlike the mine and ranking
            // handlers, a failed cast here raises nothing, so a wrong id mapping shows up only as
            // a missing update.
            SCRaidContestUpdate msg = obj as SCRaidContestUpdate;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestUpdate(msg);
            }
        }

        private void OnSCRaidContestLogUpdate(object obj)
        {
            // Log updates for 3303 take the same guarded path. The payload reference is passed as
            // is, so the model receives the very object the dispatcher supplied.
            SCRaidContestLogUpdate msg = obj as SCRaidContestLogUpdate;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestLogUpdate(msg);
            }
        }

        private void OnSCRaidContestSignUpResult(object obj)
        {
            SCRaidContestSignUpResult msg = obj as SCRaidContestSignUpResult;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestSignUpResult(msg);
            }
        }

        private void OnSCRaidContestMatchResult(object obj)
        {
            SCRaidContestMatchResult msg = obj as SCRaidContestMatchResult;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestMatchResult(msg);
            }
        }

        private void OnSCRaidContestBattle(object obj)
        {
            // Battle data for 3309 follows the same path to RaidsModel.SCRaidContestBattle.
            // Nothing here catches exceptions, so any exception thrown by the model propagates out
            // of this callback.
            SCRaidContestBattle msg = obj as SCRaidContestBattle;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestBattle(msg);
            }
        }

        private void OnSCRaidContestBuyFailure(object obj)
        {
            // Routed like the other raid callbacks: only a payload that casts to
            // SCRaidContestBuyFailure reaches RaidsModel.
            SCRaidContestBuyFailure msg = obj as SCRaidContestBuyFailure;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestBuyFailure(msg);
            }
        }

        private void OnSCRaidContestGainRankReward(object obj)
        {
            SCRaidContestGainRankReward msg = obj as SCRaidContestGainRankReward;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestGainRankReward(msg);
            }
        }

        private void OnSCRaidContestRanking(object obj)
        {
            SCRaidContestRanking msg = obj as SCRaidContestRanking;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestRanking(msg);
            }
        }

        private void OnSCRaceBalanceInit(object obj)
        {
            // From here through OnSCBalanceTakeBox, the target switches to RaidsBalanceModel. A
            // new balance callback must call this model rather than RaidsModel.
            SCRaceBalanceInit msg = obj as SCRaceBalanceInit;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceInit(msg);
            }
        }

        private void OnSCRaceBalanceUpdate(object obj)
        {
            // Mirrors OnSCRaidContestUpdate for the balance side, with the same silent skip on a
            // failed cast.
            SCRaceBalanceUpdate msg = obj as SCRaceBalanceUpdate;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceUpdate(msg);
            }
        }

        private void OnSCRaceBalanceLogUpdate(object obj)
        {
            SCRaceBalanceLogUpdate msg = obj as SCRaceBalanceLogUpdate;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceLogUpdate(msg);
            }
        }

        private void OnSCRaceBalanceSignUpResult(object obj)
        {
            SCRaceBalanceSignUpResult msg = obj as SCRaceBalanceSignUpResult;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceSignUpResult(msg);
            }
        }

        private void OnSCRaceBalanceMatchResult(object obj)
        {
            SCRaceBalanceMatchResult msg = obj as SCRaceBalanceMatchResult;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceMatchResult(msg);
            }
        }

        private void OnSCRaceBalanceBattle(object obj)
        {
            SCRaceBalanceBattle msg = obj as SCRaceBalanceBattle;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceBattle(msg);
            }
        }

        private void OnSCRaceBalanceBuyFailure(object obj)
        {
            SCRaceBalanceBuyFailure msg = obj as SCRaceBalanceBuyFailure;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceBuyFailure(msg);
            }
        }

        private void OnSCRaceBalanceGainRankReward(object obj)
        {
            SCRaceBalanceGainRankReward msg = obj as SCRaceBalanceGainRankReward;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceGainRankReward(msg);
            }
        }

        private void OnSCRaceBalanceRanking(object obj)
        {
            // Ranking data for 3347 goes through the guarded cast to
            // RaidsBalanceModel.SCRaceBalanceRanking, separate from the 3332 ranking that
            // RaidsModel handles.
            SCRaceBalanceRanking msg = obj as SCRaceBalanceRanking;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCRaceBalanceRanking(msg);
            }
        }

        private void OnSCBalanceTakeBox(object obj)
        {
            // SCBalanceTakeBox lacks the Race prefix of its neighbours but still goes to
            // RaidsBalanceModel; it is the last of the balance callbacks.
            SCBalanceTakeBox msg = obj as SCBalanceTakeBox;
            if (msg != null)
            {
                HotSingleton<RaidsBalanceModel>.Instance.SCBalanceTakeBox(msg);
            }
        }

        private void OnSCRaidContestBattleInfo(object obj)
        {
            // Although registered after the balance block, id 3351 is passed to RaidsModel, not
            // RaidsBalanceModel.
            SCRaidContestBattleInfo msg = obj as SCRaidContestBattleInfo;
            if (msg != null)
            {
                HotSingleton<RaidsModel>.Instance.SCRaidContestBattleInfo(msg);
            }
        }

        private void OnSCRaidContestBattleGiveUp(object obj)
        {
        }
    }
}
