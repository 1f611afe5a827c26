/*
 * Keeps the client's activity-quest state in one singleton. It holds static level definitions,
 * built once from the ConfActiveInfo table, and live quest entries that come from server messages.
 * The Init handler wipes and refills the quest dictionary, and Add, Del and Update patch it. Each
 * of these also keeps a set of per-kind "current" quest references in step with that dictionary,
 * and UI code reads them through properties. Battle-start replies are logged for analytics and
 * forwarded to BattleServerModel, or they send the player back to the quest map. The
 * WindowEditTeam methods open team-editing windows whose callbacks send the matching battle-start
 * request and open the battle screen.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using LitJson;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Callers reach this class through HotSingleton&lt;QuestMapModel&gt;.Instance. The constructor
    /// fills the level tables. ClearData empties all state and then calls Clear on the singleton
    /// holder for this type.
    /// </summary>
    public class QuestMapModel : HotSingleton<QuestMapModel>
    {

        #region ConfQuestLevel

        /// <summary>
        /// Live quests keyed by QuestInfo.Id, which is the activity SN the server messages use.
        /// SCActivityBarrierInit rebuilds it. Add, Update and the newbie-init handler insert or
        /// overwrite entries, and Del removes them.
        /// </summary>
        public Dictionary<int, QuestInfo> m_QuestInfoDict = new Dictionary<int, QuestInfo>();

        /// <summary>
        /// Level definitions keyed by level Id. Only InitConfig fills it, from ConfActiveInfo, and
        /// later code only reads it or edits ActiveTime on existing entries.
        /// </summary>
        public Dictionary<int, QuestLevelInfo> m_QuestLevelInfoDict = new Dictionary<int, QuestLevelInfo>();
        /// <summary>
        /// The same level objects grouped by QuestLevelInfo.Type. AnyNewbieQuestCanFight looks a
        /// group up with a quest's SubType, so level Type and quest SubType must use the same
        /// numbering.
        /// </summary>
        public Dictionary<int, List<QuestLevelInfo>> m_QuestLevelInfoDictToList = new Dictionary<int, List<QuestLevelInfo>>();

        //肉鸽关卡
        private QuestInfo m_CurMonthRaceQuestInfo = null;
        /// <summary>
        /// Set by the Init and Add handlers to the last MonthRace quest they see. Del and Update
        /// keep it in step by Id.
        /// </summary>
        public QuestInfo CurMonthRaceQuestInfo {
            get { return m_CurMonthRaceQuestInfo; }
        }

        /// <summary>
        /// Tower quest read when the BabylonTower battle is sent. It must be non-null when that
        /// callback runs.
        /// </summary>
        private QuestInfo m_CurBabylonTowerInfo = null;
        public QuestInfo CurBabylonTowerInfo {
            get { return m_CurBabylonTowerInfo; }
        }
        /// <summary>
        /// Counterpart for the BabylonTowerNew kind. WindowEditTeamBabylonTowerNew reads its Id
        /// when the fight is sent.
        /// </summary>
        private QuestInfo m_CurBabylonTowerNewInfo = null;
        public QuestInfo CurBabylonTowerNewInfo {
            get { return m_CurBabylonTowerNewInfo; }
        }

        //---------------------------------------活动关卡-----------------------------------------

        //特殊活动关卡
        private QuestInfo m_CurSpecialQuestInfo = null;
        /// <summary>
        /// Filled only by ActiveLevel or Season quests whose Level is 3, 4 or 7. Quests of those
        /// main types with any other Level leave it unchanged.
        /// </summary>
        public QuestInfo CurSpecialQuestInfo {
            get { return m_CurSpecialQuestInfo; }
        }

        /// <summary>
        /// The WorldBoss and NewPVE slots follow the same assign-on-Init/Add and clear-on-Del rules
        /// as the m_Cur fields, under a different naming style.
        /// </summary>
        private QuestInfo curWorldBossInfo;
        public QuestInfo CurWorldBossInfo => curWorldBossInfo;
        private QuestInfo curNewPveInfo;
        public QuestInfo CurNewPveInfo => curNewPveInfo;

        private QuestInfo m_CurSuperElementQuestInfo = null;
        public QuestInfo CurSuperElementQuestInfo { get { return m_CurSuperElementQuestInfo; } }

        public int lastAnniversaryQuestFightLevel;
        private QuestInfo m_CurSpecialGemQuestInfo = null;
        public QuestInfo CurSpecialGemQuestInfo { get { return m_CurSpecialGemQuestInfo; } }
        
        //家园战
        private QuestInfo m_CurFamilyQuestInfo = null;
        public QuestInfo CurFamilyQuestInfo { get { return m_CurFamilyQuestInfo; } }
        
        //年度回忆试炼关卡
        private QuestInfo m_CurAnniversaryQuestInfo = null;
        public QuestInfo CurAnniversaryQuestInfo { get { return m_CurAnniversaryQuestInfo; } }

        /// <summary>
        /// Stored map position. Other code can set it directly, or SetMineWarQuestPoint can set it
        /// from the coordinate table.
        /// </summary>
        private Vector2 m_CurQuestPoint;
        public Vector2 CurQuestPoint {
            get {
                return m_CurQuestPoint;
            }
            set {
                m_CurQuestPoint = value;
            }
        }

        /// <summary>
        /// Counter kept beside red-dot id 801. Init sets it to the number of quests flagged new,
        /// and Add and the newbie-init handler add one each.
        /// </summary>
        public int questRedDot { get; set; }

        /// <summary>
        /// Takes coordinate entry 10 from ConfActiveCoordinate and negates both axes. For example,
        /// posX 120 and posY -40 give (-120, 40). The Vector3 is narrowed to Vector2 on return,
        /// which drops z. When the entry is missing, the current point is returned, so the setter
        /// below leaves it unchanged.
        /// </summary>
        private Vector2 MineWarQuestPoint {
            get {
                var c = ConfActiveCoordinate.Get(10);
                if (c != null)
                {
                    return new Vector3(-c.posX, -c.posY);
                }

                return m_CurQuestPoint;
            }
        }
        public void SetMineWarQuestPoint() {
            m_CurQuestPoint = this.MineWarQuestPoint;
        }

        /// <summary>
        /// Returns 0 when no current quest is set, so callers cannot tell "none" apart from a quest
        /// whose Id is 0.
        /// </summary>
        public int CurQuestId {
            get {
                if (m_CurQuestInfo != null) {
                    return m_CurQuestInfo.Id;
                }
                return 0;
            }
        }
        /// <summary>
        /// The quest the player is acting on. It is set by the WindowEditTeam methods and, for
        /// anniversary quests, by SCActivityBarrierUpdate. The Init and Del handlers do not reset
        /// it; ClearData does.
        /// </summary>
        private QuestInfo m_CurQuestInfo = null;
        public QuestInfo CurQuestInfo
        {
            get { return m_CurQuestInfo; }
        }
        public void SetCurQuestInfo(QuestInfo questInfo) {
            m_CurQuestInfo = questInfo;
        }

        private QuestMapState m_CurQuestMapState = QuestMapState.None;
        public QuestMapState CurQuestMapState {
            get {
               
                return m_CurQuestMapState;
            }
        }

        public void SetCurQuestMapState(QuestMapState questMapState) {
            m_CurQuestMapState = questMapState;
        }

        /// <summary>
        /// True once at least one live quest is stored. Init with an empty list, or deleting the
        /// last quest, makes it false again.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return m_QuestInfoDict.Count > 0;
            }
        }

        private int _newbieQuestId = 0;
        /// <summary>
        /// Parsed lazily from the NEWQUEST_QUEST_ID constant with the project's number style and
        /// culture. The value 0 doubles as "not parsed yet", so a constant that parses to 0 is
        /// parsed again on every read. A value that fails to parse throws FormatException from
        /// int.Parse.
        /// </summary>
        public int NewbieQuestId
        {
            get
            {
                if (_newbieQuestId == 0)
                {
                    _newbieQuestId = int.Parse(ConfConstants.Get("NEWQUEST_QUEST_ID").value, GlobalConstants.styleF, GlobalConstants.cultureF);
                }
                return _newbieQuestId;
            }
        }

#endregion

        public QuestMapModel()
        {
            InitConfig();
        }

        /// <summary>
        /// Builds one QuestLevelInfo per ConfActiveInfo row, in table order, and registers it in
        /// both level tables.
        /// </summary>
        void InitConfig()
        {

            for (var i = 0; i < ConfActiveInfo.array.Count; i++)
            {
                var quest = ConfActiveInfo.array[i];
                var questLevelInfo = new QuestLevelInfo();
                questLevelInfo.SetQuestLevelInfo(quest);
                SetQuestLevelInfo(questLevelInfo);
            }
        }

        /// <summary>
        /// Upserts by Id in the flat dictionary but always appends to the type list. A repeated Id
        /// therefore replaces the dictionary entry while both objects stay in that type's list.
        /// </summary>
        void SetQuestLevelInfo(QuestLevelInfo questLevelInfo)
        {
            if (!m_QuestLevelInfoDict.ContainsKey(questLevelInfo.Id))
            {
                m_QuestLevelInfoDict.Add(questLevelInfo.Id, questLevelInfo);
            }
            else
            {
                m_QuestLevelInfoDict[questLevelInfo.Id] = questLevelInfo;
            }

            int type = questLevelInfo.Type;
            // The list for a type is created on first use, so every key in the grouped dictionary
            // maps to a list with at least one entry.
            if (!m_QuestLevelInfoDictToList.ContainsKey(type))
            {
                List<QuestLevelInfo> questLevelInfos = new List<QuestLevelInfo>();
                questLevelInfos.Add(questLevelInfo);
                m_QuestLevelInfoDictToList.Add(type, questLevelInfos);
            }
            else
            {
                m_QuestLevelInfoDictToList[type].Add(questLevelInfo);
            }
        }

        /// <summary>
        /// Returns null for an unknown id, because TryGetValue leaves the out value at its default.
        /// </summary>
        public QuestLevelInfo GetQuestLevelInfo(int id)
        {
            QuestLevelInfo questLevelInfo = null;
            m_QuestLevelInfoDict.TryGetValue(id, out questLevelInfo);
            return questLevelInfo;
        }

        /// <summary>
        /// The list allocated here is overwritten by TryGetValue. An unknown type therefore returns
        /// null, not an empty list, and callers such as AnyNewbieQuestCanFight check for null. A
        /// known type returns the stored list itself, so changes to it change the model.
        /// </summary>
        public List<QuestLevelInfo> GetQuestLevelInfos(int type)
        {
            List<QuestLevelInfo> infos = new List<QuestLevelInfo>();
            m_QuestLevelInfoDictToList.TryGetValue(type, out infos);
            return infos;
        }

        /// <summary>
        /// Records a passed level on an existing quest and tells listeners through
        /// ApplicationCMD_QUEST_UPDATE. An unknown quest id does nothing and sends no notification.
        /// Re-storing puts the same object back under its own Id.
        /// </summary>
        public void SetQuestInfo(int id, int questLevelId)
        {
            var questInfo = GetQuestInfo(id);
            if (questInfo != null)
            {
                questInfo.SetPassLevelId(questLevelId);
                SetQuestInfo(questInfo);
                NotificationManager.Instance.Notify("ApplicationCMD_QUEST_UPDATE", questInfo);
            }
        }

        /// <summary>
        /// Upsert by Id: a later quest with the same Id replaces the earlier object.
        /// </summary>
        void SetQuestInfo(QuestInfo questInfo)
        {
            if (m_QuestInfoDict.ContainsKey(questInfo.Id))
            {
                m_QuestInfoDict[questInfo.Id] = questInfo;
            }
            else
            {
                m_QuestInfoDict.Add(questInfo.Id, questInfo);
            }
        }

        public QuestInfo GetQuestInfo(int id)
        {
            QuestInfo questInfo;
            m_QuestInfoDict.TryGetValue(id, out questInfo);
            return questInfo;
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the dictionary. Its order
        /// is the dictionary's enumeration order.
        /// </summary>
        public List<QuestInfo> GetQuestInfos()
        {
            var results = new List<QuestInfo>();
            foreach (var questInfo in m_QuestInfoDict.Values)
            {
                results.Add(questInfo);
            }
            return results;
        }

        /// <summary>
        /// Full resync from the server. The dictionary and all per-kind slots are emptied first, so
        /// quests missing from the message vanish. The slots are then refilled in list order, so
        /// when two quests share a main type the later one wins. For example, MonthRace quests with
        /// Ids 5 then 9 leave Id 9 in the slot. The current quest and map state are left alone.
        /// </summary>
        public void SCActivityBarrierInit(SCActivityBarrierInit activityBarrierInit)
        {
            if (activityBarrierInit != null)
            {
                List<DActivityBarrierInfo> list = activityBarrierInit.infos;
                int new_count = 0;
                //先清空数据
                m_QuestInfoDict.Clear();
                m_CurMonthRaceQuestInfo = null;
                m_CurBabylonTowerInfo = null;
                m_CurBabylonTowerNewInfo = null;
                m_CurSpecialQuestInfo = null;
                m_CurSuperElementQuestInfo = null;
                m_CurSpecialGemQuestInfo = null;
                m_CurFamilyQuestInfo = null;
                m_CurAnniversaryQuestInfo = null;
                curWorldBossInfo = null;
                curNewPveInfo = null;
                //循环服务器发来的数据
                for (int i = 0; i < list.Count; i++)
                {
                    QuestInfo questInfo = new QuestInfo();
                    questInfo.SetQuestInfo(list[i]);
                    SetQuestInfo(questInfo);
                    // Counts quests flagged new. For example, three entries with two flagged give
                    // new_count 2, which goes to questRedDot and to red-dot 801.
                    if (questInfo.IsNew)
                    {
                        new_count += 1;
                    }

                    if (questInfo.MainType == QuestMainType.MonthRace)
                    {
                        m_CurMonthRaceQuestInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.BabylonTower)
                    {
                        m_CurBabylonTowerInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.BabylonTowerNew)
                    {
                        m_CurBabylonTowerNewInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.ActiveLevel || questInfo.MainType == QuestMainType.Season)
                    {
                        // Within ActiveLevel and Season, only Levels 3, 4 and 7 fill the special
                        // slot. Level 6 matters only in the Del handler.
                        if (questInfo.Level == 3 || questInfo.Level == 4 || questInfo.Level == 7)
                        {
                            //SD Demon Roguelike
                            m_CurSpecialQuestInfo = questInfo;
                        }
                    }
                    else if (questInfo.MainType == QuestMainType.WorldBoss)
                    {
                        this.curWorldBossInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.NewPVE)
                    {
                        this.curNewPveInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.SuperElement) {
                        m_CurSuperElementQuestInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.SpecialGem)
                    {
                        m_CurSpecialGemQuestInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.FamilyQuest)
                    {
                        m_CurFamilyQuestInfo = questInfo;
                    }
                    else if (questInfo.MainType == QuestMainType.AnniversaryQuest)
                    {
                        m_CurAnniversaryQuestInfo = questInfo;
                    }
                }
                questRedDot = new_count;
                // The third argument is 0 here, while Add passes 1 and Del passes -1.
                Singleton<RedDotManager>.Instance.SetPoint(801, new_count, 0);
            }
        }

        /// <summary>
        /// Inserts or overwrites one quest and slots it by main type with the same rules as Init,
        /// so a new quest of a kind replaces the current one. The red dot and questRedDot go up by
        /// one whether or not the quest is flagged new. ApplicationCMD_QUEST_ADD is sent after the
        /// model is updated.
        /// </summary>
        public void SCActivityBarrierAdd(SCActivityBarrierAdd activityBarrierAdd)
        {
            if (activityBarrierAdd != null)
            {
                DActivityBarrierInfo activityBarrierInfo = activityBarrierAdd.barrierInfos;
                QuestInfo questInfo = new QuestInfo();
                questInfo.SetQuestInfo(activityBarrierInfo);
                SetQuestInfo(questInfo);

                if (questInfo.MainType == QuestMainType.MonthRace)
                {
                    m_CurMonthRaceQuestInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.BabylonTower)
                {
                    m_CurBabylonTowerInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.BabylonTowerNew)
                {
                    m_CurBabylonTowerNewInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.ActiveLevel || questInfo.MainType == QuestMainType.Season)
                {
                    if (questInfo.Level == 3 || questInfo.Level == 4 || questInfo.Level == 7)
                    {
                        m_CurSpecialQuestInfo = questInfo;
                    }
                }
                else if (questInfo.MainType == QuestMainType.WorldBoss)
                {
                    this.curWorldBossInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.NewPVE)
                {
                    this.curNewPveInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.SuperElement)
                {
                    m_CurSuperElementQuestInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.SpecialGem)
                {
                    m_CurSpecialGemQuestInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.FamilyQuest)
                {
                    m_CurFamilyQuestInfo = questInfo;
                }
                else if (questInfo.MainType == QuestMainType.AnniversaryQuest){
                    m_CurAnniversaryQuestInfo = questInfo;
                }
                Singleton<RedDotManager>.Instance.SetPoint(801, 1, 1);
                this.questRedDot += 1;
                NotificationManager.Instance.Notify("ApplicationCMD_QUEST_ADD", questInfo);
            }
        }

        /// <summary>
        /// Removes one quest by activity SN and clears each per-kind slot whose Id matches, so no
        /// slot keeps pointing at a deleted quest. An SN that is not stored does nothing at all: no
        /// red-dot change and no notification.
        /// </summary>
        public void SCActivityBarrierDel(SCActivityBarrierDel activityBarrierDel)
        {
            if (activityBarrierDel != null)
            {
                var activitySN = activityBarrierDel.activitySN;
                if (m_QuestInfoDict.ContainsKey(activitySN))
                {
                    var questInfoTemp = m_QuestInfoDict[activitySN];
                    // Deleting an ActiveLevel quest at Level 6 also clears the hero record that
                    // EditTeamNewModel keeps for that event.
                    if (questInfoTemp != null && (questInfoTemp.MainType == QuestMainType.ActiveLevel) && questInfoTemp.Level == 6)
                    {
                        Singleton<EditTeamNewModel>.Instance.questChampionEventHeroRecord.Clear();
                    }

                    m_QuestInfoDict.Remove(activitySN);
                    if (m_CurMonthRaceQuestInfo != null && m_CurMonthRaceQuestInfo.Id == activitySN)
                    {
                        m_CurMonthRaceQuestInfo = null;
                    }
                    if (m_CurBabylonTowerInfo != null && m_CurBabylonTowerInfo.Id == activitySN)
                    {
                        m_CurBabylonTowerInfo = null;
                    }
                    if (m_CurBabylonTowerNewInfo != null && m_CurBabylonTowerNewInfo.Id == activitySN)
                    {
                        m_CurBabylonTowerNewInfo = null;
                    }
                    if (m_CurSpecialQuestInfo != null && m_CurSpecialQuestInfo.Id == activitySN)
                    {
                        m_CurSpecialQuestInfo = null;
                    }
                    if (m_CurSuperElementQuestInfo != null && m_CurSuperElementQuestInfo.Id == activitySN)
                    {
                        m_CurSuperElementQuestInfo = null;
                    }
                    if (m_CurSpecialGemQuestInfo != null && m_CurSpecialGemQuestInfo.Id == activitySN)
                    {
                        m_CurSpecialGemQuestInfo = null;
                    }
                    if (curWorldBossInfo != null && curWorldBossInfo.Id == activitySN)
                    {
                        curWorldBossInfo = null;
                    }
                    if (curNewPveInfo != null && curNewPveInfo.Id == activitySN)
                    {
                        curNewPveInfo = null;
                    }
                    if (m_CurFamilyQuestInfo != null && m_CurFamilyQuestInfo.Id == activitySN)
                    {
                        m_CurFamilyQuestInfo = null;
                    }
                    else if (questInfoTemp.MainType == QuestMainType.AnniversaryQuest){
                        m_CurAnniversaryQuestInfo = null;
                    }
                    Singleton<RedDotManager>.Instance.SetPoint(801, 1, -1);
                    NotificationManager.Instance.Notify("ApplicationCMD_QUEST_DEL", activitySN);
                }
            }
        }

        /// <summary>
        /// Patches existing quests in place of their old objects. Each entry replaces the
        /// dictionary value, and a slot is swapped only when it already holds a quest with the same
        /// Id, so slot and dictionary keep pointing at the same object. No listeners are notified
        /// here.
        /// </summary>
        public void SCActivityBarrierUpdate(SCActivityBarrierUpdate activityBarrierUpdate)
        {
            if (activityBarrierUpdate != null)
            {
                List<DActivityBarrierInfo> list = activityBarrierUpdate.barrierInfos;

                //循环服务器发来的数据
                for (int i = 0; i < list.Count; i++)
                {
                    QuestInfo questInfo = new QuestInfo();
                    questInfo.SetQuestInfo(list[i]);
                    SetQuestInfo(questInfo);
                    if (m_CurMonthRaceQuestInfo != null && m_CurMonthRaceQuestInfo.Id == questInfo.Id) m_CurMonthRaceQuestInfo = questInfo;
                    if (m_CurBabylonTowerInfo != null && m_CurBabylonTowerInfo.Id == questInfo.Id) m_CurBabylonTowerInfo = questInfo;
                    if (m_CurBabylonTowerNewInfo != null && m_CurBabylonTowerNewInfo.Id == questInfo.Id) m_CurBabylonTowerNewInfo = questInfo;
                    if (m_CurSpecialQuestInfo != null && m_CurSpecialQuestInfo.Id == questInfo.Id) m_CurSpecialQuestInfo = questInfo;
                    if (curWorldBossInfo != null && curWorldBossInfo.Id == questInfo.Id) curWorldBossInfo = questInfo;
                    if (curNewPveInfo != null && curNewPveInfo.Id == questInfo.Id) curNewPveInfo = questInfo;
                    if (m_CurSuperElementQuestInfo != null && m_CurSuperElementQuestInfo.Id == questInfo.Id) m_CurSuperElementQuestInfo = questInfo;
                    if (m_CurSpecialGemQuestInfo != null && m_CurSpecialGemQuestInfo.Id == questInfo.Id) m_CurSpecialGemQuestInfo = questInfo;
                    if (m_CurFamilyQuestInfo != null && m_CurFamilyQuestInfo.Id == questInfo.Id) m_CurFamilyQuestInfo = questInfo;
                    // Anniversary quests are handled differently from the rest: any updated quest
                    // of that type takes the slot even if the slot was empty, and it also becomes
                    // the current quest.
                    if (questInfo.MainType == QuestMainType.AnniversaryQuest)
                    {
                        m_CurAnniversaryQuestInfo = questInfo;
                        SetCurQuestInfo(questInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server to clear every new flag. Local flags change only when the reply arrives.
        /// </summary>
        public void CSClearAllActivityNewStatus() {
            var csClearAllActivityNewStatus = new CSClearAllActivityNewStatus();
            HotNet.Send(csClearAllActivityNewStatus, false);
        }

        /// <summary>
        /// Runs only on a successful reply. Each quest whose flag was set is cleared and announced
        /// on its own, so listeners get one update per changed quest. Quests already cleared cause
        /// no update.
        /// </summary>
        public void SCClearAllActivityNewStatus(SCClearAllActivityNewStatus clearAllActivityNewStatus) {
            if (clearAllActivityNewStatus != null && clearAllActivityNewStatus.result) {
                foreach (var questInfo in m_QuestInfoDict.Values) {
                    if (questInfo.IsNew) {
                        questInfo.IsNew = false;
                        NotificationManager.Instance.Notify("ApplicationCMD_QUEST_UPDATE", questInfo);
                    }
                }
            }
        }

        /// <summary>
        /// On success, the level's enter and attack analytics values from ConfActiveInfo are logged
        /// and reported, then the reply goes to BattleServerModel. A level missing from the table
        /// skips the analytics but still forwards the reply. Failure codes are handled below.
        /// </summary>
        public void SCStageLevelActivityBattle(SCStageLevelActivityBattle stageLevelActivityBattle)
        {
            if (stageLevelActivityBattle != null)
            {
                if (stageLevelActivityBattle.result)
                {
                    var levelId = stageLevelActivityBattle.info.levelId; //状态表id
                    var confActiveInfo = ConfActiveInfo.Get(levelId);
                    if (confActiveInfo != null)
                    {
                        var enterQuestData = confActiveInfo.enterQuestData;
                        LogUtil.LogFormat("#zero# 活动关卡首次进入打点:{0} {1}", stageLevelActivityBattle.info.levelId, enterQuestData);
                        Singleton<DataCollectionManager>.Instance.EnterQuestCollection(enterQuestData,levelId);
                        
                        var attackData = confActiveInfo.attackQuestData;
                        LogUtil.LogFormat("#zero# 活动关卡进入打点:{0} {1}", stageLevelActivityBattle.info.levelId, attackData);
                        Singleton<DataCollectionManager>.Instance.AttackQuestCollection(attackData,levelId);
                    }
 
                    HotSingleton<BattleServerModel>.Instance.SCStageLevelActivityBattle(stageLevelActivityBattle);
                    return;
                }

                // Error code 10 ends the handler with no UI. Codes 1 and 4 show a confirm dialog
                // whose OK hides all windows and jumps back to the quest map. Any other code logs,
                // hides windows and jumps back at once. For example, code 4 waits for the player,
                // while code 7 returns immediately.
                if (stageLevelActivityBattle.errorCode != 10)
                {
                    if (stageLevelActivityBattle.errorCode == 1 || stageLevelActivityBattle.errorCode == 4)
                    {
                        Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                        {
                            TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                            InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                            OpenType = OpenTwiceNotarizeType.HaveNotarizeAndCancel,
                            OKID = "UI_Window_HeroLevelUpResult_04", // 确定
                            OK = () =>
                            {
                                WindowManager.HideAllWindow();
                                NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                            },
                        };
                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                        return;
                    }
                    LogUtil.LogFormat("SCStageLevelActivityBattle errorCode : {0}", stageLevelActivityBattle.errorCode);
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                }
            }
        }

        /// <summary>
        /// Month-race version of the same flow. It uses the EQuest analytics calls and
        /// BattleServerModel.SCMonthBattle, and handles error codes the same way: 10 silent, 1 or 4
        /// dialog, others jump straight back.
        /// </summary>
        public void SCMonthBattle(SCMonthBattle monthBattle)
        {
            if (monthBattle != null)
            {
                if (monthBattle.result)
                {
                    var confActiveInfo = ConfActiveInfo.Get(monthBattle.info.levelId);
                    if (confActiveInfo != null)
                    {
                        var enterQuestData = confActiveInfo.enterQuestData;
                        LogUtil.LogFormat("#zero# 月赛关卡首次进入打点:{0} {1}", monthBattle.info.levelId, enterQuestData);
                        Singleton<DataCollectionManager>.Instance.EnterEQuestDataCollection(enterQuestData,monthBattle.info.levelId);
                        
                        var attackData = confActiveInfo.attackQuestData;
                        LogUtil.LogFormat("#zero# 月赛关卡进入打点:{0} {1}", monthBattle.info.levelId, attackData);
                        Singleton<DataCollectionManager>.Instance.AttackEQuestDataCollection(attackData,monthBattle.info.levelId);
                    }
                    HotSingleton<BattleServerModel>.Instance.SCMonthBattle(monthBattle);
                    return;
                }

                if (monthBattle.errorCode != 10)
                {
                    if (monthBattle.errorCode == 1 || monthBattle.errorCode == 4)
                    {
                        Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                        {
                            TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                            InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                            OpenType = OpenTwiceNotarizeType.HaveNotarizeAndCancel,
                            OKID = "UI_Window_HeroLevelUpResult_04", // 确定
                            OK = () =>
                            {
                                WindowManager.HideAllWindow();
                                NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                            },
                        };
                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                        return;
                    }
                    LogUtil.LogFormat("SCMonthBattle errorCode : {0}", monthBattle.errorCode);
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                }
            }
        }

        /// <summary>
        /// The ConfActiveInfo key here is the reply's difficulty. WindowEditTeamNewPve sends
        /// levelInfo.Id as difficulty, so both ends use the same table row. Success and error
        /// handling follow the month-race pattern.
        /// </summary>
        public void SCNewPVEBattle(SCNewPveBattleStart newPveBattle)
        {
            if (newPveBattle != null)
            {
                if (newPveBattle.result)
                {
                    var confActiveInfo = ConfActiveInfo.Get(newPveBattle.difficulty);
                    if (confActiveInfo != null)
                    {
                        var enterQuestData = confActiveInfo.enterQuestData;
                        LogUtil.LogFormat("#zero# 单月季赛关卡首次进入打点:{0} {1}", newPveBattle.difficulty, enterQuestData);
                        Singleton<DataCollectionManager>.Instance.EnterEQuestDataCollection(enterQuestData,newPveBattle.difficulty);
                        
                        var attackData = confActiveInfo.attackQuestData;
                        LogUtil.LogFormat("#zero# 单月季赛关卡进入打点:{0} {1}", newPveBattle.difficulty, attackData);
                        Singleton<DataCollectionManager>.Instance.AttackEQuestDataCollection(attackData,newPveBattle.difficulty);
                    }
                    HotSingleton<BattleServerModel>.Instance.SCNewPveBattle(newPveBattle);
                    return;
                }

                if (newPveBattle.errorCode != 10)
                {
                    if (newPveBattle.errorCode == 1 || newPveBattle.errorCode == 4)
                    {
                        Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                        {
                            TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                            InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                            OpenType = OpenTwiceNotarizeType.HaveNotarizeAndCancel,
                            OKID = "UI_Window_HeroLevelUpResult_04", // 确定
                            OK = () =>
                            {
                                WindowManager.HideAllWindow();
                                NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                            },
                        };
                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                        return;
                    }
                    LogUtil.LogFormat("SCNewPveBattleStart errorCode : {0}", newPveBattle.errorCode);
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                }
            }
        }

        /// <summary>
        /// On success, the box id is stored on the quest and the reward window opens with the
        /// converted drop info. ApplicationCMD_NEWPVE_OPEN_BOX is sent even when the quest is not
        /// found. On failure, only the code is logged as a warning.
        /// </summary>
        public void SCNewPveTakeBox(SCNewPveTakeBox takeBox)
        {
            if (takeBox != null)
            {
                if (takeBox.result)
                {
                    var info = GetQuestInfo(takeBox.activitySN);
                    if (info != null)
                    {
                        info.SetChestBoxId(takeBox.boxId);
                        WindowManager.ShowWindow(1304, new Window_ChapterBoxGetRewardScript.Param
                        {
                            FromType = FromType.RogueActiveLevel,
                            DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(takeBox.dropInfo)
                        });
                    }
                    NotificationManager.Instance.Notify("ApplicationCMD_NEWPVE_OPEN_BOX");
                    return;
                }
                LogUtil.LogWarning("takeBox.code::" + takeBox.code);
            }
        }

        private void UpdateBoxState() { }


        /// <summary>
        /// Stores the player's three rank values on the quest when it exists. The notification is
        /// sent whether or not the quest was found, and it carries the raw message.
        /// </summary>
        public void SCMyMonthRanking(SCMyMonthRanking myMonthRanking)
        {
            if (myMonthRanking != null)
            {
                int activitySN = myMonthRanking.activitySN;
                var info = GetQuestInfo(activitySN);
                if (info != null)
                {
                    info.SetMyRank(myMonthRanking.easyRank, myMonthRanking.hardRank, myMonthRanking.legendRank);
                }
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateMyMonthRank", myMonthRanking);
            }
        }

        /// <summary>
        /// Ranking data is stored on the quest when it exists. The update notification is sent
        /// either way.
        /// </summary>
        public void SCMonthRanking(SCMonthRanking monthRanking)
        {
            if (monthRanking != null)
            {
                int activitySN = monthRanking.activitySN;
                var info = GetQuestInfo(activitySN);
                if (info != null)
                {
                    info.SetMonthRankData(monthRanking);
                }
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateMonthRank", monthRanking);
            }
        }

        /// <summary>
        /// Queues the reward as a non-immediate message after converting it to the main-assembly
        /// message type, so MessageQueueManager shows it in turn.
        /// </summary>
        public void SCAllPassReward(HotMsg.SCAllPassReward allPassReward) {
            if(allPassReward != null)
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.kAllPassCoustomReward, false, new object[] { MsgUtil.ConvertToMain<msg.SCAllPassReward>(allPassReward) });
        }

        public void SCPassSpecialLevelReward(HotMsg.SCPassSpecialLevelReward SpecialPassReward)
        {
            if (SpecialPassReward != null)
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.kSpecialPassCoustomReward, false, new object[] { MsgUtil.ConvertToMain<msg.SCPassSpecialLevelReward>(SpecialPassReward) });
        }

        /// <summary>
        /// Unlike the two handlers above, this one queues the hot-side message unconverted.
        /// </summary>
        public void SCMonthReward(HotMsg.SCMonthReward monthReward)
        {
            if (monthReward != null)
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.kJourneyResult, false, new object[] { monthReward });
        }

        /// <summary>
        /// On success, rank data is stored on the quest when it exists. A failure logs the error
        /// code. A successful reply for an unknown quest is dropped with no log.
        /// </summary>
        public void SCAllianceQuestRanking(SCAllianceQuestRanking myAllianceQuestRanking) {
            if (myAllianceQuestRanking == null) {
                LogUtil.LogFormat("SCAllianceQuestRanking error null");
                return;
            }
            if (myAllianceQuestRanking.result)
            {
                int activitySN = myAllianceQuestRanking.activitySN;
                var info = GetQuestInfo(activitySN);
                if (info != null)
                {
                    info.SetFamilyQuestRankData(myAllianceQuestRanking);
                    return;
                }
            }
            else
            {
                LogUtil.LogFormat("SCAllianceQuestRanking error code {0}", myAllianceQuestRanking.errorCode);
            }
        }

        /// <summary>
        /// On success, the server's join flag and alliance score are copied onto the quest, and
        /// score listeners are told. An unknown quest gets neither. The whole message is logged as
        /// JSON first.
        /// </summary>
        public void SCGetAllianceScore(SCGetAllianceScore allianceScore) {
            if (allianceScore == null)
            {
                LogUtil.LogFormat("SCGetAllianceScore error null");
                return;
            }
            if (allianceScore.result)
            {
                LogUtil.LogFormat("#Robin# SCGetAllianceScore : {0}", LitJson.JsonMapper.ToJson(allianceScore));
                int activitySN = allianceScore.activitySN;
                var info = GetQuestInfo(activitySN);
                if (info != null)
                {
                    info.familyQuestJoinAlliance = allianceScore.join;
                    info.familyQuestAllianceScore = allianceScore.score;
                    NotificationManager.Instance.Notify("ApplicationCMD_UpdateFamilyQuestAllianceScore");
                    return;
                }
            }
            else
            {
                LogUtil.LogFormat("SCGetAllianceScore error code {0}", allianceScore.errorCode);
            }
        }

        /// <summary>
        /// The comparer compares b to a, so higher scores come first. For example, scores 5, 9 and
        /// 2 become 9, 5 and 2. That list is then passed to the member-rank listeners.
        /// </summary>
        public void SCSelfLeagueRank(SCSelfLeagueRank leagueRank)
        {
            if (leagueRank != null)
            {
                var list = leagueRank.memberScore;
                ListUtil.Sort(list, (a, b) => { return b.score.CompareTo(a.score); });
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateFamilyQuestAllianceMemberRank", list);
            }
        }

        /// <summary>
        /// A difficulty already in rewardRecord is not added again, so the box-reward notification
        /// fires at most once per difficulty. The reward window with the tier-completed text opens
        /// on every reply, even for an unknown quest.
        /// </summary>
        public void SCAllianceQuestAllPass(SCAllianceQuestAllPass allPassReward) {
            if (allPassReward != null) {
                int activitySN = allPassReward.activitySN;
                var info = GetQuestInfo(activitySN);
                if (info != null && !info.rewardRecord.Contains(allPassReward.difficultType))
                {
                    info.rewardRecord.Add(allPassReward.difficultType);
                    NotificationManager.Instance.Notify("ApplicationCMD_UpdateFamilyQuestBoxReward");
                }

                string tips = LanguageManager.Instance.GetLanguageText("event_quest_tier_completed_txt");
                WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param
                {
                    FromType = FromType.FamilyQuest,
                    TitleText = tips,
                    DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(allPassReward.dropInfo),
                });
            }
        }

        /// <summary>
        /// Opens window 1220 for month-race style levels. Before showing it, the level id is stored
        /// on BattleServerModel and the quest becomes current. The callbacks capture activitySN and
        /// the table sn, so they send what was chosen when the window opened. A level missing from
        /// ConfActiveInfo opens nothing, with no log.
        /// </summary>
        public void WindowEditTeamByCondition(int curWindowType, object data, int activitySN, int levelId)
        {
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
            if (confActiveInfo != null)
            {
                HotSingleton<BattleServerModel>.Instance.LevelId = levelId;
                var levelSN = confActiveInfo.sn;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(this.GetQuestInfo(activitySN));
                WindowMemoryManager.ShowWindow(curWindowType, data, 1220, new EditTeamParamByCondition
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    OnSendFight = () =>
                    {
                        // Each send gets a fresh ident from BattleServerModel.GetGuid. The level
                        // is identified by the table's sn, not by the levelId argument.
                        CSMonthBattle csBattle = new CSMonthBattle();
                        csBattle.activitySN = activitySN;
                        csBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                        csBattle.levelSN = levelSN;
                        HotNet.Send(csBattle, true);
                    },
                    OnBeforeBattle = () =>
                    {
                        // The battle screen receives the same levelSN that was sent to the server,
                        // together with the battle type that tells it which mode to run.
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.QUEST_MONTH_RACE},
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Same flow as the month-race method, but the fight request is CSAllianceQuestBattle and
        /// the battle type is FAMILY_QUEST.
        /// </summary>
        public void WindowEditTeamFamilyQuest(int curWindowType, object data, int activitySN, int levelId)
        {
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
            if (confActiveInfo != null)
            {
                HotSingleton<BattleServerModel>.Instance.LevelId = levelId;
                var levelSN = confActiveInfo.sn;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(this.GetQuestInfo(activitySN));
                WindowMemoryManager.ShowWindow(curWindowType, data, 1220, new EditTeamParamByCondition
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    OnSendFight = () =>
                    {
                        CSAllianceQuestBattle csBattle = new CSAllianceQuestBattle();
                        csBattle.activitySN = activitySN;
                        csBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                        csBattle.levelSN = levelSN;
                        HotNet.Send(csBattle, true);
                    },
                    OnBeforeBattle = () =>
                    {
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.FAMILY_QUEST},
                        });
                    }
                });
            }
        }

        public void WindowEditTeamByChampion(int curWindowType, object data, int activitySN, int levelId)
        {
        }

        #region QuestMap_BabylonTower
        /// <summary>
        /// Opens window 1225 with the enemy power figure from the table. The floor sent and shown
        /// is the table's battleData, not its sn. The activitySN argument is not used: the callback
        /// reads m_CurBabylonTowerInfo.Id when it runs, so the tower quest must still be set at
        /// that point. This path does not set BattleServerModel.LevelId or the current quest.
        /// </summary>
        public void WindowEditTeamBabylonTower(int curWindowType, object data, int activitySN, int levelId)
        {
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
            if (confActiveInfo != null)
            {
                var levelSN = confActiveInfo.battleData;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                var EnemyPowerNum = confActiveInfo.enemyPower;
                WindowMemoryManager.ShowWindow(curWindowType, data, 1225, new EditTeamParamBabylonTower
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    EnemyPowerNum = EnemyPowerNum,
                    OnSendFight = () =>
                    {
                        CSBabelBattleStart csBattle = new CSBabelBattleStart();
                        csBattle.activitySN = m_CurBabylonTowerInfo.Id;
                        csBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                        csBattle.floor = levelSN;
                        LogUtil.LogFormat("{0}", LitJson.JsonMapper.ToJson(csBattle));
                        HotNet.Send(csBattle, true);
                    },
                    OnBeforeBattle = () =>
                    {
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.QUEST_BABYLONTOWER},
                        }
                          );
                    }
                });
            }
        }
        #endregion

        #region QuestMap_BabylonTowerNew
        /// <summary>
        /// Same as the older tower, with window 1235 and m_CurBabylonTowerNewInfo. After sending,
        /// it asks BabylonTowerNewModel to record the floor for the coming battle. A missing table
        /// row is logged as an error instead of being ignored.
        /// </summary>
        public void WindowEditTeamBabylonTowerNew(int curWindowType, object data, int activitySN, int levelId)
        {
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
            if (confActiveInfo != null)
            {
                var levelSN = confActiveInfo.battleData;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                var EnemyPowerNum = confActiveInfo.enemyPower;
                WindowMemoryManager.ShowWindow(curWindowType, data, 1235, new EditTeamParamBabylonTower
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    EnemyPowerNum = EnemyPowerNum,
                    OnSendFight = () =>
                    {
                        CSNewBabelBattleStart csBattle = new CSNewBabelBattleStart();
                        csBattle.activitySN = m_CurBabylonTowerNewInfo.Id;
                        csBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                        csBattle.floor = levelSN;
                        LogUtil.LogFormat("CSNewBabelBattleStart:{0}", LitJson.JsonMapper.ToJson(csBattle));
                        HotNet.Send(csBattle, true);
                        HotSingleton<BabylonTowerNewModel>.Instance.SetFloor4Battle();
                    },
                    OnBeforeBattle = () =>
                    {
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.QUEST_BABYLONTOWER_NEW},
                        }
                          );
                    }
                });
            }
            else
            {
                LogUtil.LogErrorFormat("ActiveInfo表不包含sn:{0}", levelId);
            }
        }
        #endregion

        #region QuestMap_InifiniteTower
        /// <summary>
        /// Window 1236 for the infinite tower. Building and sending the battle request is left to
        /// InfiniteTowerModel, so the activitySN argument is not used. levelSN here is the table's
        /// battleData.
        /// </summary>
        public void WindowEditTeamInfiniteTower(int curWindowType, object data, int activitySN, int levelId)
        {
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
            if (confActiveInfo != null)
            {
                var levelSN = confActiveInfo.battleData;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                var EnemyPowerNum = confActiveInfo.enemyPower;
                WindowMemoryManager.ShowWindow(curWindowType, data, 1236, new EditTeamParamInfiniteTower
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    EnemyPowerNum = EnemyPowerNum,
                    OnSendFight = () =>
                    {
                        HotSingleton<InfiniteTowerModel>.Instance.RequestInfiniteTowerBattleStart();
                    },
                    OnBeforeBattle = () =>
                    {
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.QUEST_INFINITE_TOWER},
                        }
                          );
                    }
                });
            }
            else
            {
                LogUtil.LogErrorFormat("ActiveInfo表不包含sn:{0}", levelId);
            }
        }
        #endregion
        
        /// <summary>
        /// 打开新月季赛阵容
        /// </summary>
        /// <param name="curWindowType"></param>
        /// <param name="data"></param>
        /// <param name="quest"></param>
        /// <param name="levelInfo"></param>
        public void WindowEditTeamNewPve(int curWindowType, object data, QuestInfo quest, QuestLevelInfo levelInfo)
        {
            // The level's Id is both the ConfActiveInfo key and the difficulty sent to the server.
            // SCNewPVEBattle reads the same value back from the reply. The two arguments quest and
            // levelInfo are read without null checks.
            var difficulty = levelInfo.Id;
            var activitySN = quest.Id;
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(difficulty);
            if (confActiveInfo != null)
            {
                var levelSN = confActiveInfo.sn;
                var teamId = confActiveInfo.teamId;
                var specialAttackSn = confActiveInfo.specialAttackId;
                var needToken = confActiveInfo.energy;
                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(this.GetQuestInfo(activitySN));
                WindowMemoryManager.ShowWindow(curWindowType, data, 7003, new Window_EditTeamByBuff.Param()
                {
                    CombatLevelsID = levelSN,
                    teamId = teamId,
                    isFillItem = true,
                    specialAttackSn = specialAttackSn,
                    needToken = needToken,
                    QuestInfo = quest,
                    QuestLevelInfo = levelInfo,
                    OnSendFight = () =>
                    {
                        CSNewPveBattleStart csBattle = new CSNewPveBattleStart();
                        csBattle.activitySN = activitySN;
                        csBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                        csBattle.difficulty = levelInfo.Id;
                        HotNet.Send(csBattle, true);
                    },
                    OnBeforeBattle = () =>
                    {
                        ScreenManager.ShowScreen(ScreenID.Battle, new System.Collections.Hashtable()
                        {
                            {"Data",levelSN},
                            {"battleType",BattleLogic.BattleType.NEW_PVE_BATTLE},
                        }
                          );
                    }
                });
            }
        }

        /// <summary>
        /// Only acts while the newbie quest is stored. Each entry's activeTime is divided by 1000
        /// onto its level. The notification then carries the newbie QuestInfo, not the message.
        /// </summary>
        internal void OnSCBeginnerQuestUpdate(SCBeginnerQuestUpdate msg)
        {
            if (m_QuestInfoDict.ContainsKey(this.NewbieQuestId))
            {
                this.SetNewbieQuestLevelInfo(msg.infos);
                NotificationManager.Instance.Notify("ApplicationCMD_QUEST_UPDATE",
                    m_QuestInfoDict[this.NewbieQuestId]);
            }
        }

        /// <summary>
        /// Builds the newbie quest from its own message type and adds it like SCActivityBarrierAdd
        /// does, raising red-dot 801 and questRedDot by one. Unlike Add, it fills no per-kind slot.
        /// </summary>
        internal void OnSCBeginnerQuestInit(SCBeginnerQuestInit msg)
        {
            if (msg != null){
                QuestInfo questInfo = new QuestInfo();
                questInfo.SetNewbieQuestData(msg);
                SetQuestInfo(questInfo);
                Singleton<RedDotManager>.Instance.SetPoint(801, 1, 1);
                this.questRedDot += 1;
                NotificationManager.Instance.Notify("ApplicationCMD_QUEST_ADD", questInfo);
            }
        }

        /// <summary>
        /// Every sn in the list must already be a level key: the indexer throws
        /// KeyNotFoundException for a missing one. Dividing by 1000 truncates for integer fields,
        /// so 90500 becomes 90.
        /// </summary>
        internal void SetNewbieQuestLevelInfo(List<DBeginnerQuestInfo> infos)
        {
            foreach (var info in infos)
            {
                m_QuestLevelInfoDict[info.sn].ActiveTime = info.activeTime / 1000;
            }
        }

        /// <summary>
        /// Open means the quest is stored and EndTime divided by 1000 is strictly greater than the
        /// player's current timestamp. For example, EndTime 5000000 gives 5000, which is open at
        /// timestamp 4999 and closed at 5000.
        /// </summary>
        public bool IsNewbieQuestOpen()
        {
            return m_QuestInfoDict.TryGetValue(this.NewbieQuestId, out QuestInfo questInfo) &&
                   questInfo.EndTime / 1000 > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
        }

        /// <summary>
        /// True as soon as one level in the quest's SubType group is Unlock and not yet passed. The
        /// order of levels follows the ConfActiveInfo table. It returns false when the quest is
        /// closed, or when the group is missing or empty.
        /// </summary>
        public bool AnyNewbieQuestCanFight()
        {
            if (!this.IsNewbieQuestOpen())
                return false;

            var questInfo = m_QuestInfoDict[this.NewbieQuestId];
            if (questInfo != null)
            {
                var levels = this.GetQuestLevelInfos(questInfo.SubType);
                if (levels == null || levels.Count <= 0)
                    return false;

                foreach (var level in levels)
                {
                    var levelState = level.GetLevelState(questInfo, false);
                    var canFight = levelState == QuestLevelState.Unlock && !questInfo.IsPassLevel(level.Id);
                    if (canFight)
                        return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Swaps in fresh, empty dictionaries and resets the current quest and map state. The level
        /// tables are filled only by the constructor, so they stay empty on this instance until a
        /// new one is built. The per-kind slots, questRedDot and CurQuestPoint are not reset here.
        /// </summary>
        public void ClearData()
        {
            m_QuestInfoDict = new Dictionary<int, QuestInfo>();
            m_QuestLevelInfoDict = new Dictionary<int, QuestLevelInfo>();
            m_QuestLevelInfoDictToList = new Dictionary<int, List<QuestLevelInfo>>();
            m_CurQuestInfo = null;
            m_CurQuestMapState = QuestMapState.None;

            HotSingleton<QuestMapModel>.Clear();
        }
    }
}
