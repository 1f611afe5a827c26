/*
 * Routes five championship messages from the server into the shared ChampionshipModel singleton.
 * Register binds each message id to a private handler, and UnRigester removes the same pairs. Each
 * handler casts the untyped payload to its expected message class with as. On a match it passes
 * the payload to the model method that shares the message's name, so championship state lives in
 * the model and none in this class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utils;
using Hot_Project;

namespace HotMsg
{
    public class HotSCSlotHandler : IMessageHandler
    {
        /// <summary>
        /// Each id is paired with the handler for the same message, and the handlers are private,
        /// so these registrations are their only entry point.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL((int)Msg.SC_CHAMPIONSHIP_INFO, OnSCChampionshipInfo);
            MsgHandler.RegIL((int)Msg.SC_CHAMPIONSHIP_SCORE_REWARD, OnSCChampionshipScoreReward);
            MsgHandler.RegIL((int)Msg.SC_CHAMPIONSHIP_RANK_REWARD, OnSCChampionshipRankReward);
            MsgHandler.RegIL((int)Msg.SC_CHAMPIONSHIP_ACT_INFO, OnSCChampionshipActInfo);
            MsgHandler.RegIL((int)Msg.SC_CHAMPIONSHIP_RANKING, OnSCChampionshipRanking);
        }

        /// <summary>
        /// Removes exactly the five pairs bound in Register, using the same method groups.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)Msg.SC_CHAMPIONSHIP_INFO, OnSCChampionshipInfo);
            MsgHandler.UnRegIL((int)Msg.SC_CHAMPIONSHIP_SCORE_REWARD, OnSCChampionshipScoreReward);
            MsgHandler.UnRegIL((int)Msg.SC_CHAMPIONSHIP_RANK_REWARD, OnSCChampionshipRankReward);
            MsgHandler.UnRegIL((int)Msg.SC_CHAMPIONSHIP_ACT_INFO, OnSCChampionshipActInfo);
            MsgHandler.UnRegIL((int)Msg.SC_CHAMPIONSHIP_RANKING, OnSCChampionshipRanking);
        }
        /// <summary>
        /// 锦标赛活动信息
        /// </summary>
        private void OnSCChampionshipActInfo(object obj)
        {
            SCChampionshipActInfo info = obj as SCChampionshipActInfo;
            // For a null payload or one of another type, as yields null and the message is dropped
            // with no log and no exception. The other four handlers follow the same rule.
            if (info != null)
            {
                HotSingleton<ChampionshipModel>.Instance.SCChampionshipActInfo(info);
            }
        }

        /// <summary>
        /// 领取锦标赛排行奖励
        /// </summary>
        private void OnSCChampionshipRankReward(object obj)
        {
            SCChampionshipRankReward info = obj as SCChampionshipRankReward;
            if (info != null)
            {
                HotSingleton<ChampionshipModel>.Instance.SCChampionshipRankReward(info);
            }
        }

        /// <summary>
        /// 领取锦标赛累积奖励
        /// </summary>
        private void OnSCChampionshipScoreReward(object obj)
        {
            SCChampionshipScoreReward info = obj as SCChampionshipScoreReward;
            if (info != null)
            {
                HotSingleton<ChampionshipModel>.Instance.SCChampionshipScoreReward(info);
            }
        }

        /// <summary>
        /// 锦标赛信息
        /// </summary>
        private void OnSCChampionshipInfo(object obj)
        {
            SCChampionshipInfo info = obj as SCChampionshipInfo;
            if (info != null)
            {
                HotSingleton<ChampionshipModel>.Instance.SCChampionshipInfo(info);
            }
        }

        /// <summary>
        /// 获取锦标赛排行榜结果
        /// </summary>
        private void OnSCChampionshipRanking(object obj)
        {
            SCChampionshipRanking info = obj as SCChampionshipRanking;
            if (info != null)
            {
                HotSingleton<ChampionshipModel>.Instance.SCChampionshipRanking(info);
            }
        }
    }
}
