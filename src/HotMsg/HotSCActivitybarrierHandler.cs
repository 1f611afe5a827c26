/*
 * Routes forty-four server-message ids to handlers that mostly turn the untyped payload into its
 * message type and pass it on to QuestMapModel, BabylonTowerModel, BattleServerModel,
 * WorldBossModel, EditTeamNewModel or MessageQueueManager. Register must run before these messages
 * are expected, and UnRigester removes each of the same pairs. Handlers differ in how they treat a
 * payload of the wrong type: the `as` ones pass null on, the tower and hero-record ones throw
 * InvalidCastException, and the remaining pattern-match ones return quietly. Team messages are
 * converted with MsgUtil.ConvertToMain before reaching EditTeamNewModel. Hero-record updates look
 * up quest info first, the all-pass handler checks a result flag, and the alliance quest reward is
 * logged and queued rather than given to a model.
 */
using System;
using Utils;
using UnityEngine;
using Hot_Project;
using LitJson;

namespace HotMsg
{
    using BabylonTowerModel = Hot_Project.BabylonTowerModel;
    using BattleServerModel = Hot_Project.BattleServerModel;
    using QuestMapModel = Hot_Project.QuestMapModel;
    /// <summary>
    /// Keeps no fields; each handler reads at most its argument and the model singletons it calls.
    /// </summary>
    public class HotSCActivitybarrierHandler : IMessageHandler
    {
        /// <summary>
        /// Registers forty-four id-handler pairs. UnRigester lists the same pairs in the same
        /// order, so any entry added here needs a matching removal there.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL(2601, OnSCActivityBarrierInit);
            MsgHandler.RegIL(2602, OnSCActivityBarrierAdd);
            MsgHandler.RegIL(2603, OnSCActivityBarrierDel);
            MsgHandler.RegIL(2605, OnSCClearActivityNewStatus);
            MsgHandler.RegIL(2607, OnSCStageLevelActivityBattle);
            MsgHandler.RegIL(2608, OnSCActivityBarrierUpdate);
            MsgHandler.RegIL(2609, OnSCTeamUpdate);
            MsgHandler.RegIL(2611, OnSCSaveTeam);
            MsgHandler.RegIL(2613, OnSCMonthBattle);
            MsgHandler.RegIL(2615, OnSCAllPassReward);
            MsgHandler.RegIL(2617, OnSCMonthRanking);
            MsgHandler.RegIL(2619, OnSCClearAllActivityNewStatus);
            MsgHandler.RegIL(2621, OnSCMyMonthRanking);
            MsgHandler.RegIL(2622, OnSCMonthReward);
            MsgHandler.RegIL(2624, OnSCObtainMonthReward);
            MsgHandler.RegIL(2625, OnSCHeroRecordUpdate);
            MsgHandler.RegIL(2627, OnSCBabelTowerMainInfo);
            MsgHandler.RegIL(2630, OnSCBabelSelectBuff);
            MsgHandler.RegIL(2632, OnSCBabelRankInfo);
            MsgHandler.RegIL(2634, OnSCSendSettlementUI);
            MsgHandler.RegIL(2636, OnSCRankReward);
            MsgHandler.RegIL(2638, OnSCBabelBattleStart);
            MsgHandler.RegIL(2639, OnSCTowerBuff);
            MsgHandler.RegIL(2651, OnSCBeginnerQuestBattle);
            MsgHandler.RegIL(2653, OnSCWorldBossBattleStart);
            MsgHandler.RegIL(2655, OnSCWorldBossMainInfo);
            MsgHandler.RegIL(2657, OnSCGetWorldBossGlobalDamage);
            MsgHandler.RegIL(2658, OnSCWorldBossSettlement);
            MsgHandler.RegIL(2660, OnSCWorldBossRankInfo);
            MsgHandler.RegIL(2661, OnSCSendWorldBossCountReward);
            MsgHandler.RegIL(2663, OnSCCollectWorldBossReward);
            MsgHandler.RegIL(2664, OnSCWorldBossEnergyUpdate);
            MsgHandler.RegIL(2666, OnSCWorldBossLeagueRankInfo);
            MsgHandler.RegIL(2671, OnSCNewPveTakeBox);
            MsgHandler.RegIL(2673, OnSCNewPveBattleStart);
            MsgHandler.RegIL(2674, OnSCPassSpecialLevelReward);
            MsgHandler.RegIL(2675, OnSCHeroRecordCountUpdate);
            MsgHandler.RegIL(2677, OnSCGetAllianceScore);
            MsgHandler.RegIL(2679, OnSCAllianceQuestRanking);
            MsgHandler.RegIL(2681, OnSCSelfLeagueRank);
            MsgHandler.RegIL(2683, OnSCObtainAllianceQuestReward);
            MsgHandler.RegIL(2685, OnSCAllianceQuestBattle);
            MsgHandler.RegIL(2687, OnSCAllianceQuestAllPass);
            MsgHandler.RegIL(2688, OnSCAllianceQuestReward);
        }

        /// <summary>
        /// Removes each pair added in Register, using the same id and the same method.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL(2601, OnSCActivityBarrierInit);
            MsgHandler.UnRegIL(2602, OnSCActivityBarrierAdd);
            MsgHandler.UnRegIL(2603, OnSCActivityBarrierDel);
            MsgHandler.UnRegIL(2605, OnSCClearActivityNewStatus);
            MsgHandler.UnRegIL(2607, OnSCStageLevelActivityBattle);
            MsgHandler.UnRegIL(2608, OnSCActivityBarrierUpdate);
            MsgHandler.UnRegIL(2609, OnSCTeamUpdate);
            MsgHandler.UnRegIL(2611, OnSCSaveTeam);
            MsgHandler.UnRegIL(2613, OnSCMonthBattle);
            MsgHandler.UnRegIL(2615, OnSCAllPassReward);
            MsgHandler.UnRegIL(2617, OnSCMonthRanking);
            MsgHandler.UnRegIL(2619, OnSCClearAllActivityNewStatus);
            MsgHandler.UnRegIL(2621, OnSCMyMonthRanking);
            MsgHandler.UnRegIL(2622, OnSCMonthReward);
            MsgHandler.UnRegIL(2624, OnSCObtainMonthReward);
            MsgHandler.UnRegIL(2625, OnSCHeroRecordUpdate);
            MsgHandler.UnRegIL(2627, OnSCBabelTowerMainInfo);
            MsgHandler.UnRegIL(2630, OnSCBabelSelectBuff);
            MsgHandler.UnRegIL(2632, OnSCBabelRankInfo);
            MsgHandler.UnRegIL(2634, OnSCSendSettlementUI);
            MsgHandler.UnRegIL(2636, OnSCRankReward);
            MsgHandler.UnRegIL(2638, OnSCBabelBattleStart);
            MsgHandler.UnRegIL(2639, OnSCTowerBuff);
            MsgHandler.UnRegIL(2651, OnSCBeginnerQuestBattle);
            MsgHandler.UnRegIL(2653, OnSCWorldBossBattleStart);
            MsgHandler.UnRegIL(2655, OnSCWorldBossMainInfo);
            MsgHandler.UnRegIL(2657, OnSCGetWorldBossGlobalDamage);
            MsgHandler.UnRegIL(2658, OnSCWorldBossSettlement);
            MsgHandler.UnRegIL(2660, OnSCWorldBossRankInfo);
            MsgHandler.UnRegIL(2661, OnSCSendWorldBossCountReward);
            MsgHandler.UnRegIL(2663, OnSCCollectWorldBossReward);
            MsgHandler.UnRegIL(2664, OnSCWorldBossEnergyUpdate);
            MsgHandler.UnRegIL(2666, OnSCWorldBossLeagueRankInfo);
            MsgHandler.UnRegIL(2671, OnSCNewPveTakeBox);
            MsgHandler.UnRegIL(2673, OnSCNewPveBattleStart);
            MsgHandler.UnRegIL(2674, OnSCPassSpecialLevelReward);
            MsgHandler.UnRegIL(2675, OnSCHeroRecordCountUpdate);
            MsgHandler.UnRegIL(2677, OnSCGetAllianceScore);
            MsgHandler.UnRegIL(2679, OnSCAllianceQuestRanking);
            MsgHandler.UnRegIL(2681, OnSCSelfLeagueRank);
            MsgHandler.UnRegIL(2683, OnSCObtainAllianceQuestReward);
            MsgHandler.UnRegIL(2685, OnSCAllianceQuestBattle);
            MsgHandler.UnRegIL(2687, OnSCAllianceQuestAllPass);
            MsgHandler.UnRegIL(2688, OnSCAllianceQuestReward);
        }

        private void OnSCActivityBarrierInit(object obj)
        {
            // `as` leaves msg null when obj is another type, and QuestMapModel then gets that
            // null. The other `as` handlers in this class behave the same way.
            SCActivityBarrierInit msg = obj as SCActivityBarrierInit;
            QuestMapModel.Instance.SCActivityBarrierInit(msg);
        }

        private void OnSCActivityBarrierAdd(object obj)
        {
            SCActivityBarrierAdd msg = obj as SCActivityBarrierAdd;
            QuestMapModel.Instance.SCActivityBarrierAdd(msg);
        }

        private void OnSCActivityBarrierDel(object obj)
        {
            SCActivityBarrierDel msg = obj as SCActivityBarrierDel;
            QuestMapModel.Instance.SCActivityBarrierDel(msg);
        }

        private void OnSCClearActivityNewStatus(object obj)
        {

        }

        private void OnSCStageLevelActivityBattle(object obj)
        {
            SCStageLevelActivityBattle msg = obj as SCStageLevelActivityBattle;
            QuestMapModel.Instance.SCStageLevelActivityBattle(msg);
        }

        private void OnSCActivityBarrierUpdate(object obj)
        {
            SCActivityBarrierUpdate msg = obj as SCActivityBarrierUpdate;
            QuestMapModel.Instance.SCActivityBarrierUpdate(msg);
        }


        void OnSCTeamUpdate(object obj)
        {
            var msg = obj as SCTeamUpdate;
            // EditTeamNewModel takes the msg.SCTeamUpdate type, so the payload is converted with
            // MsgUtil.ConvertToMain first instead of being passed through as most handlers here
            // do.
            var main = MsgUtil.ConvertToMain<msg.SCTeamUpdate>(msg);
            Singleton<EditTeamNewModel>.Instance.SCTeamUpdate(main);
        }

        void OnSCSaveTeam(object obj)
        {
            var msg = obj as SCSaveTeam;
            // Applies the same conversion as OnSCTeamUpdate, done inline, before the save-team
            // message reaches EditTeamNewModel.
            Singleton<EditTeamNewModel>.Instance.SCSaveTeam(MsgUtil.ConvertToMain<msg.SCSaveTeam>(msg));
        }

        void OnSCMonthBattle(object obj)
        {
            var msg = obj as SCMonthBattle;
            QuestMapModel.Instance.SCMonthBattle(msg);
        }

        void OnSCAllPassReward(object obj)
        {
            var msg = obj as SCAllPassReward;
            QuestMapModel.Instance.SCAllPassReward(msg);
        }

        void OnSCPassSpecialLevelReward(object obj)
        {
            var msg = obj as SCPassSpecialLevelReward;
            QuestMapModel.Instance.SCPassSpecialLevelReward(msg);
        }

        void OnSCMonthRanking(object obj)
        {
            var msg = obj as SCMonthRanking;
            QuestMapModel.Instance.SCMonthRanking(msg);
        }

        void OnSCClearAllActivityNewStatus(object obj)
        {
            var msg = obj as SCClearAllActivityNewStatus;
            QuestMapModel.Instance.SCClearAllActivityNewStatus(msg);
        }

        void OnSCMyMonthRanking(object obj)
        {
            var msg = obj as SCMyMonthRanking;
            QuestMapModel.Instance.SCMyMonthRanking(msg);
        }

        void OnSCMonthReward(object obj)
        {
            var msg = obj as SCMonthReward;
            QuestMapModel.Instance.SCMonthReward(msg);
        }

        void OnSCObtainMonthReward(object obj)
        {
            
        }

        private void OnSCHeroRecordUpdate(object obj)
        {
            // This handler, its hero-record-count twin and the tower handlers throw
            // InvalidCastException on a payload of another type. They neither pass null on nor
            // return quietly.
            if (!(obj is SCHeroRecordUpdate msg)) { throw new InvalidCastException(); }
            // Looks up the quest for the message's activitySN. When the model has no quest for it,
            // info is null and the record is dropped without an error.
            var info = QuestMapModel.Instance.GetQuestInfo(msg.activitySN);
            if(info != null)
            {
                info.SetQuestEventHeroRecord(msg.heroRecord);
            }
        }

        private void OnSCHeroRecordCountUpdate(object obj)
        {
            if (!(obj is SCHeroRecordCountUpdate msg)) { throw new InvalidCastException(); }
            var info = QuestMapModel.Instance.GetQuestInfo(msg.activitySN);
            if (info != null)
            {
                // Uses the same lookup as OnSCHeroRecordUpdate, but the count goes to
                // SetQuestSuperElementHeroRecord rather than the hero-event record setter.
                info.SetQuestSuperElementHeroRecord(msg.heroRecordCount);
            }
        }

        private void OnSCBabelTowerMainInfo(object obj)
        {
            if (!(obj is SCBabelTowerMainInfo msg)) { throw new InvalidCastException(); }
            BabylonTowerModel.Instance.SCBabelTowerMainInfo(msg);
        }

        private void OnSCBabelSelectBuff(object obj)
        {
            if (!(obj is SCBabelSelectBuff msg)) { throw new InvalidCastException(); }
            BabylonTowerModel.Instance.SCBabelSelectBuff(msg);
        }

        private void OnSCBabelRankInfo(object obj)
        {
            if (!(obj is SCBabelRankInfo msg)) { throw new InvalidCastException(); }
            // The model method here is SCBTRanking, whose name does not match the message type, so
            // searching by message name will not find this call.
            BabylonTowerModel.Instance.SCBTRanking(msg);
        }

        private void OnSCSendSettlementUI(object obj)
        {
            if (!(obj is SCSendSettlementUI msg)) { throw new InvalidCastException(); }
            BabylonTowerModel.Instance.SCSendSettlementUI(msg);
        }

        private void OnSCRankReward(object obj)
        {
            if (!(obj is SCRankReward msg)) { throw new InvalidCastException(); }
            // The rank reward is likewise forwarded under a different name, SCBTRankReward.
            BabylonTowerModel.Instance.SCBTRankReward(msg);
        }

        private void OnSCBabelBattleStart(object obj)
        {
            if (!(obj is SCBabelBattleStart msg)) { throw new InvalidCastException(); }
            // The tower battle start is handled by BabylonTowerModel.SCBabylonTowerBattle, while
            // the other battle-start messages below go to BattleServerModel.
            BabylonTowerModel.Instance.SCBabylonTowerBattle(msg);
        }

        private void OnSCTowerBuff(object obj)
        {
            if(!(obj is SCTowerBuff msg)) { throw new InvalidCastException(); }
            BabylonTowerModel.Instance.SCTowerBuff(msg);
        }

        private void OnSCBeginnerQuestBattle(object obj)
        {
            // From here on, the pattern-match handlers return with no effect when obj is another
            // type, so a mismatched payload is ignored rather than reported.
            if (!(obj is SCBeginnerQuestBattle msg)) return;
            // Forwarded to SCNewBieActivityBattle, whose name differs from the message type.
            BattleServerModel.Instance.SCNewBieActivityBattle(msg);
        }

        private void OnSCWorldBossBattleStart(object obj)
        {
            if (!(obj is SCWorldBossBattleStart msg)) return;
            BattleServerModel.Instance.SCWorldBossBattleStart(msg);
        }

        private void OnSCWorldBossMainInfo(object obj)
        {
            if (!(obj is SCWorldBossMainInfo msg)) return;
            // The eight handlers from here through OnSCWorldBossLeagueRankInfo forward to
            // WorldBossModel, whereas the world-boss battle start above goes to BattleServerModel.
            WorldBossModel.Instance.SCWorldBossMainInfo(msg);
        }

        private void OnSCGetWorldBossGlobalDamage(object obj)
        {
            if (!(obj is SCGetWorldBossGlobalDamage msg)) return;
            WorldBossModel.Instance.SCGetWorldBossGlobalDamage(msg);
        }

        private void OnSCWorldBossSettlement(object obj)
        {
            if (!(obj is SCWorldBossSettlement msg)) return;
            WorldBossModel.Instance.SCWorldBossSettlement(msg);
        }

        private void OnSCWorldBossRankInfo(object obj)
        {
            if (!(obj is SCWorldBossRankInfo msg)) return;
            WorldBossModel.Instance.SCWorldBossRankInfo(msg);
        }

        private void OnSCSendWorldBossCountReward(object obj)
        {
            if (!(obj is SCSendWorldBossCountReward msg)) return;
            WorldBossModel.Instance.SCSendWorldBossCountReward(msg);
        }

        private void OnSCCollectWorldBossReward(object obj)
        {
            if (!(obj is SCCollectWorldBossReward msg)) return;
            WorldBossModel.Instance.SCCollectWorldBossReward(msg);
        }

        private void OnSCWorldBossEnergyUpdate(object obj)
        {
            if (!(obj is SCWorldBossEnergyUpdate msg)) return;
            WorldBossModel.Instance.SCWorldBossEnergyUpdate(msg);
        }

        private void OnSCWorldBossLeagueRankInfo(object obj)
        {
            if (!(obj is SCWorldBossLeagueRankInfo msg)) return;
            WorldBossModel.Instance.SCWorldBossLeagueRankInfo(msg);
        }

        private void OnSCNewPveTakeBox(object obj)
        {
            if (!(obj is SCNewPveTakeBox msg)) return;
            QuestMapModel.Instance.SCNewPveTakeBox(msg);
        }

        private void OnSCNewPveBattleStart(object obj)
        {
            if (!(obj is SCNewPveBattleStart msg)) return;
            // The model method is SCNewPVEBattle, spelled differently from the message type
            // SCNewPveBattleStart.
            QuestMapModel.Instance.SCNewPVEBattle(msg);
        }

        private void OnSCAllianceQuestRanking(object obj)
        {
            // The three alliance ranking and score handlers use the `as` style again, so
            // QuestMapModel may receive null for a mismatched payload.
            var msg = obj as SCAllianceQuestRanking;
            QuestMapModel.Instance.SCAllianceQuestRanking(msg);
        }

        private void OnSCGetAllianceScore(object obj)
        {
            var msg = obj as SCGetAllianceScore;
            QuestMapModel.Instance.SCGetAllianceScore(msg);
        }

        private void OnSCSelfLeagueRank(object obj)
        {
            var msg = obj as SCSelfLeagueRank;
            QuestMapModel.Instance.SCSelfLeagueRank(msg);
        }

        void OnSCObtainAllianceQuestReward(object obj)
        {
            
        }

        private void OnSCAllianceQuestBattle(object obj)
        {
            // Alliance quest battles, like the beginner and world-boss battle starts, go to
            // BattleServerModel rather than QuestMapModel.
            if (!(obj is SCAllianceQuestBattle msg)) return;
            BattleServerModel.Instance.SCAllianceQuestBattle(msg);
        }

        private void OnSCAllianceQuestAllPass(object obj)
        {
            if (!(obj is SCAllianceQuestAllPass msg)) return;
            // Only a true result reaches QuestMapModel. Otherwise the model is left untouched and
            // the message's errorCode is logged as an error.
            if (msg.result)
                QuestMapModel.Instance.SCAllianceQuestAllPass(msg);
            else
                LogUtil.LogErrorFormat("SCAllianceQuestAllPass result error code {0}", msg.errorCode);
        }

        private void OnSCAllianceQuestReward(object obj)
        {
            if (!(obj is SCAllianceQuestReward msg)) return;
            // The whole message is serialized with LitJson's JsonMapper.ToJson, so its contents
            // appear in the log before it is queued.
            LogUtil.LogFormat("#Robin# OnSCAllianceQuestReward : {0}", JsonMapper.ToJson(msg));
            // Calls no model directly: it wraps msg in a one-element object array and adds it to
            // the MessageQueueManager singleton with id 902 and a false flag, leaving later
            // handling to that queue.
            Singleton<MessageQueueManager>.Instance.AddMessage(902, false, new object[] { msg });
        }
    }
}
