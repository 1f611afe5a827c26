/*
 * Records battles to disk and replays recorded input. The Save methods write the init info as
 * JSON, the result message as protobuf bytes, formatted log lines, a stack page and
 * validation-failure files, into timestamped folders under Application.persistentDataPath. Replay
 * starts in the static StartReplay, which keeps its arguments in static fields and preloads
 * resources; on success Start queues every wave's events in order, resets the timing fields and
 * hooks OnUpdate to RunTimer. OnUpdate then sends each event to CheckInput once enough time has
 * passed, and a null event ends the replay. Start and OnClose reset the same timing fields, and
 * the static path strings are shared by every save method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Google.Protobuf;
using HotMsg;
using LitJson;
using UnityEngine;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    /// <summary>
    /// Plain data holder that LitJson serializes for the detail log files; client is true for the
    /// client log and false for the server log, and both callers pass battleType 2.
    /// </summary>
    public class BattleDetailLog
    {
        public bool client;
        public int battleType;
        public int battleSeed;
        /// <summary>
        /// The constructor overwrites this list with the argument, so passing null leaves logs
        /// null.
        /// </summary>
        public List<string> logs = new List<string>();

        public BattleDetailLog(bool isClient, int battleType, int battleSeed, List<string> logs)
        {
            client = isClient;
            this.battleType = battleType;
            this.battleSeed = battleSeed;
            this.logs = logs;
        }
    }

    public class BattleReplayManager : HotSingleton<BattleReplayManager>
    {
        public DBattleResult result; //!< 战斗结果数据信息
        /// <summary>
        /// Static and filled on first use by the validation-failure save methods, so later calls
        /// write into the same folder until ClearAutoBattlePathData empties it.
        /// </summary>
        public static string localeAutoBattleLogPath = string.Empty;
        /// <summary>
        /// Set only when UpdateLocaleDataPath creates a new folder; the failure folders reuse it so
        /// their name carries the same timestamp as the replay folder.
        /// </summary>
        public static string localeReplayTime = string.Empty;
        /// <summary>
        /// Empty until a folder is chosen; the LocaleReplayPath getter fills it on first read.
        /// </summary>
        private string localeReplayPath = string.Empty;
        private SysModel sysModel;
        /// <summary>
        /// A FIFO queue despite the name: events come out in recorded order, wave after wave.
        /// </summary>
        public Queue<DBattleResultEvent> eventsStack; //!< 战斗结果操作事件
        /// <summary>
        /// These three are static because StartReplay and its load callback are static and run
        /// before Start gets an instance to work with.
        /// </summary>
        private static BattleInitInfo _battleInitInfo;
        private static List<DBattleResultWave> _resultWaves;
        private static Action _completeEvent;
        public static bool SaveBattleInitState = false;
        const string ColorCode = "#FF00FF";
        /// <summary>
        /// Longest gap in seconds allowed between two replayed events; GetDBattleResultEvent
        /// shortens longer gaps to this value.
        /// </summary>
        const float MaxDuration = 15f;

        public string LocaleReplayPath {
            get {
                // Reading the path has a side effect: on first access it creates a new timestamped
                // folder on disk.
                if (string.IsNullOrEmpty(localeReplayPath)) {
                    UpdateLocaleDataPath();
                }

                return localeReplayPath;
            }
            set { localeReplayPath = value; }
        }

        public void ClearAutoBattlePathData() {
            localeAutoBattleLogPath = "";
        }

        public static void OpenSaveBattleInitState()
        {
            SaveBattleInitState = true;
            LogUtil.LogInfo("<color=green>开启数据回放记录!</color>");
        }

        public void UpdateLocaleDataPath() {
            // The stamp has one-second resolution, so two calls in the same second resolve to the
            // same folder.
            string strTime = DateTime.Now.ToString("MM_dd_HH_mm_ss");
            string tmpPath = Path.Combine(Application.persistentDataPath, "battleLogs");
            LogUtil.LogFormat("BattleLogs path======{0}", tmpPath);
            tmpPath = Path.Combine(tmpPath, "BattleReplay_" + strTime);

            // Set through the property, so later reads of LocaleReplayPath return this folder and
            // make no new one.
            LocaleReplayPath = tmpPath;
            if (!Directory.Exists(LocaleReplayPath)) {
                // localeReplayTime changes only when the folder is new; a second call in the same
                // second keeps the earlier value.
                localeReplayTime = strTime;
                Directory.CreateDirectory(LocaleReplayPath);
            }
        }

        /// <summary>
        /// Replaces BattleInitInfo.data in the replay folder with the init info as JSON;
        /// LoadInitInfo reads the same file name.
        /// </summary>
        public void SaveInitInfo(BattleInitInfo initInfo) {
            string json = initInfo.ToJson();
            LogUtil.LogInfo("[BattleLogic] json: " + json);
            string localeReplayJsonPath = Path.Combine(LocaleReplayPath, "BattleInitInfo.data");
            if (File.Exists(localeReplayJsonPath)) {
                File.Delete(localeReplayJsonPath);
            }

            StreamWriter sw = File.CreateText(localeReplayJsonPath);
            sw.Write(json);
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Encodes the message with protobuf into memory and replaces battleResultMsg.data with
        /// those bytes; LoadBattleResultLocale decodes the same file.
        /// </summary>
        public void SaveOpInfo(CSBattleResult msg) {
            string localeReplayMsgPath = Path.Combine(LocaleReplayPath, "battleResultMsg.data");
            if (File.Exists(localeReplayMsgPath)) {
                File.Delete(localeReplayMsgPath);
            }

            byte[] msgByte;
            using (MemoryStream stream = new MemoryStream()) {
                CodedOutputStream outputStream = new CodedOutputStream(stream);
                msg.Encode(outputStream);
                // CodedOutputStream buffers internally, so it has to be flushed before ToArray or
                // the last bytes could be left out.
                outputStream.Flush();
                msgByte = stream.ToArray();
            }

            FileStream fs = File.Create(localeReplayMsgPath);
            fs.Write(msgByte, 0, msgByte.Length);
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Each log entry with non-null params becomes one line, made by formatting the template
        /// found under its logType with those params; entries whose params are null write nothing.
        /// </summary>
        public void SaveBattleLogic(CSBattleDetailLogReport logReport) {
            string localeReplayLogicPath = Path.Combine(LocaleReplayPath, "BattleLogic.Log");
            if (File.Exists(localeReplayLogicPath)) {
                File.Delete(localeReplayLogicPath);
            }

            string logic = string.Empty;
            for (int i = 0; i < logReport.battleLog.Count; i++)
            {
                DBattleResultLog battleLog = logReport.battleLog[i];
                var logParams = battleLog.@params;
                if (logParams != null)
                {
                    var logFormat = BattleServerDetailLog.logInfoMap[battleLog.logType];
                    // The params go into an object array so string.Format uses them as separate
                    // arguments; passing the list itself would count as one argument, and {1} and
                    // later placeholders would have nothing to fill them.
                    object[] ps = new object[logParams.Count];
                    for (int j = 0; j < logParams.Count; j++)
                    {
                        ps[j] = logParams[j];
                    }

                    // Example: a template "{0} -> {1}" with params [3, 7] adds the line "3 -> 7".
                    logic += string.Format(logFormat, ps) + "\n";
                }
            }

            File.WriteAllText(localeReplayLogicPath, logic);
        }

        /// <summary>
        /// Writes the given text unchanged to BattleStack.html in the replay folder, replacing any
        /// earlier file.
        /// </summary>
        public void SaveBattleStack(string stackInfo) {
            string localeReplayLogicPath = Path.Combine(LocaleReplayPath, "BattleStack.html");
            if (File.Exists(localeReplayLogicPath)) {
                File.Delete(localeReplayLogicPath);
            }

            File.WriteAllText(localeReplayLogicPath, stackInfo);
        }
        
        public void SaveAutoBattleValidResult(string resultInfo) {
            // Picks the failure folder once: it uses the replay timestamp if one exists, otherwise
            // the current time, and the folder name then stays fixed for later saves.
            if (string.IsNullOrEmpty(localeAutoBattleLogPath))
            {
                var strTime = string.IsNullOrEmpty(localeReplayTime) ? DateTime.Now.ToString("MM_dd_HH_mm_ss") :localeReplayTime;
                string tmpPath = Path.Combine(Application.persistentDataPath, "battleValidFailure");
                tmpPath = Path.Combine(tmpPath, "BattleValidFailure_" + strTime);
                localeAutoBattleLogPath = tmpPath;
                if (!Directory.Exists(localeAutoBattleLogPath))
                {
                    Directory.CreateDirectory(localeAutoBattleLogPath);
                }
            }
            // Each call replaces Failure.json, so only the last result is kept.
            string localeReplayLogicPath = Path.Combine(localeAutoBattleLogPath, "Failure.json");
            if (File.Exists(localeReplayLogicPath))
            {
                File.Delete(localeReplayLogicPath);
            }
            File.WriteAllText(localeReplayLogicPath, resultInfo);
        }

        /// <summary>
        /// Formats logs the same way as SaveBattleLogic but keeps the lines as a list and writes
        /// them as a JSON BattleDetailLog marked as server side.
        /// </summary>
        public void SaveBattleServerDetailLog(List<DBattleResultLog> battleLogs, int battleSeed)
        {
            // Null or empty input returns before any folder is created or any old file is deleted.
            if (battleLogs == null || battleLogs.Count == 0)
            {
                return;
            }
            
            if (string.IsNullOrEmpty(localeAutoBattleLogPath))
            {
                var strTime = string.IsNullOrEmpty(localeReplayTime) ? DateTime.Now.ToString("MM_dd_HH_mm_ss") :localeReplayTime;
                string tmpPath = Path.Combine(Application.persistentDataPath, "battleValidFailure");
                tmpPath = Path.Combine(tmpPath, "BattleValidFailure_" + strTime);
                localeAutoBattleLogPath = tmpPath;
                if (!Directory.Exists(localeAutoBattleLogPath))
                {
                    Directory.CreateDirectory(localeAutoBattleLogPath);
                }
            }
            string localeReplayLogicPath = Path.Combine(localeAutoBattleLogPath, "ServerDetailLog.json");
            if (File.Exists(localeReplayLogicPath))
            {
                File.Delete(localeReplayLogicPath);
            }
            List<string> logs = new List<string>();
            for (int i = 0; i < battleLogs.Count; i++)
            {
                DBattleResultLog battleLog = battleLogs[i];
                var logParams = battleLog.@params;
                if (logParams != null)
                {
                    var logFormat = BattleServerDetailLog.logInfoMap[battleLog.logType];
                    object[] ps = new object[logParams.Count];
                    for (int j = 0; j < logParams.Count; j++)
                    {
                        ps[j] = logParams[j];
                    }

                    var info = string.Format(logFormat, ps);
                    logs.Add(info);
                }
            }

            // client false marks this as the server-side log; the client version below uses the
            // same format with true.
            var data = new BattleDetailLog(false, 2, battleSeed, logs);
            var jsonData = LitJson.JsonMapper.ToJson(data);
            var logText = Regex.Unescape(jsonData);
            File.WriteAllText(localeReplayLogicPath, logText);
        }

        /// <summary>
        /// Same steps as SaveBattleServerDetailLog, but writes ClientDetailLog.json with client set
        /// to true, so the two files can be compared line by line.
        /// </summary>
        public void SaveBattleClientDetailLog(List<DBattleResultLog> battleLogs, int battleSeed)
        {
            if (battleLogs == null || battleLogs.Count == 0)
            {
                return;
            }
            
            if (string.IsNullOrEmpty(localeAutoBattleLogPath))
            {
                var strTime = string.IsNullOrEmpty(localeReplayTime) ? DateTime.Now.ToString("MM_dd_HH_mm_ss") :localeReplayTime;
                string tmpPath = Path.Combine(Application.persistentDataPath, "battleValidFailure");
                tmpPath = Path.Combine(tmpPath, "BattleValidFailure_" + strTime);
                localeAutoBattleLogPath = tmpPath;
                if (!Directory.Exists(localeAutoBattleLogPath))
                {
                    Directory.CreateDirectory(localeAutoBattleLogPath);
                }
            }
            string localeReplayLogicPath = Path.Combine(localeAutoBattleLogPath, "ClientDetailLog.json");
            if (File.Exists(localeReplayLogicPath))
            {
                File.Delete(localeReplayLogicPath);
            }
            List<string> logs = new List<string>();
            for (int i = 0; i < battleLogs.Count; i++)
            {
                DBattleResultLog battleLog = battleLogs[i];
                var logParams = battleLog.@params;
                if (logParams != null)
                {
                    var logFormat = BattleServerDetailLog.logInfoMap[battleLog.logType];
                    object[] ps = new object[logParams.Count];
                    for (int j = 0; j < logParams.Count; j++)
                    {
                        ps[j] = logParams[j];
                    }

                    var info = string.Format(logFormat, ps);
                    logs.Add(info);
                }
            }

            var data = new BattleDetailLog(true, 2, battleSeed, logs);
            var jsonData = LitJson.JsonMapper.ToJson(data);
            var logText = Regex.Unescape(jsonData);
            File.WriteAllText(localeReplayLogicPath, logText);
        }

        /// <summary>
        /// Writes only while ScreenBattle.IsReplay is set and a result is given. Auto battles write
        /// ClientInputEvent.json in the failure folder; other battles write into the replay folder.
        /// </summary>
        public void SaveClientEvent(DBattleResult dBattleResult, bool isAutoBattle = true) {
            if (dBattleResult == null || ScreenBattle.IsReplay == false) {
                return;
            }

            string localeReplayEventPath = "";
            if (isAutoBattle) {
                if (string.IsNullOrEmpty(localeAutoBattleLogPath)) {
                    var strTime = string.IsNullOrEmpty(localeReplayTime) ? DateTime.Now.ToString("MM_dd_HH_mm_ss") :localeReplayTime;
                    string tmpPath = Path.Combine(Application.persistentDataPath, "battleValidFailure");
                    tmpPath = Path.Combine(tmpPath, "BattleValidFailure_" + strTime);
                    localeAutoBattleLogPath = tmpPath;
                    if (!Directory.Exists(localeAutoBattleLogPath)) {
                        Directory.CreateDirectory(localeAutoBattleLogPath);
                    }
                }

                localeReplayEventPath = Path.Combine(localeAutoBattleLogPath, "ClientInputEvent.json");
                if (File.Exists(localeReplayEventPath)) {
                    File.Delete(localeReplayEventPath);
                }
            }
            else {
                localeReplayEventPath = Path.Combine(LocaleReplayPath, "LocaleReplayInlutEvent.data");

                if (File.Exists(localeReplayEventPath)) {
                    File.Delete(localeReplayEventPath);
                }
            }

            // Only the first wave's events are serialized; events of later waves are left out of
            // this file.
            var json = LitJson.JsonMapper.ToJson(dBattleResult.waves[0].events);
            string newJson = Regex.Unescape(json);
            File.WriteAllText(localeReplayEventPath, newJson);
        }

        /// <summary>
        /// Flattens every wave's events into one queue in wave order. With null waves it returns
        /// early, so eventsStack keeps its old value and sysModel is not set.
        /// </summary>
        private void Init(List<DBattleResultWave> waves) {
            if (waves == null) return;
            eventsStack = new Queue<DBattleResultEvent>();
            for (int i = 0; i < waves.Count; i++) {
                var wave = waves[i];
                for (int j = 0; j < wave.events.Count; j++) {
                    eventsStack.Enqueue(wave.events[j]);
                }
            }

            // CheckInput uses sysModel for the board events, so Init must run before the first
            // event is replayed.
            sysModel = HotSingleton<SysModel>.Instance;
        }
        
        
        
        /// <summary>
        /// Resets the playback fields to the same values Start sets, also clears the queue and init
        /// info, and removes OnUpdate from RunTimer so no more events are sent.
        /// </summary>
        public void OnClose() {
            eventsStack = null;
            _battleInitInfo = null;
            _record = false;
            _nextEventTime = -1;
            _startTime = 0;
            _waitInit = 200;
            _fixTime = 0;
            _playIndex = 1;
            _nextResultEvent = null;
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }
        
        /// <summary>
        /// Order matters: Init fills the queue, the fields are reset, a new replay folder is made
        /// so SaveInitInfo writes the init info there, and OnUpdate is hooked last so it never runs
        /// on half-set state.
        /// </summary>
        public void Start(List<DBattleResultWave> waves) {
            UnityEngine.Debug.unityLogger.logEnabled = true;
            LogUtil.LogWarning(string.Format("<color={0}>[回放] 开始进行回放-------------------</color>", ColorCode));
            Init(waves);
            _record = false;
            _nextEventTime = -1;
            _startTime = 0;
            _waitInit = 200;
            _fixTime = 0;
            // The step counter starts at 1 and is used only in the per-event log line.
            _playIndex = 1;
            _nextResultEvent = null;
            UpdateLocaleDataPath();
            HotSingleton<BattleServerModel>.Instance.StartBattleReplay();
            SaveInitInfo(_battleInitInfo);
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        
        
        /// <summary>
        /// Stops playback by removing OnUpdate only; the timing fields keep their values until
        /// OnClose or the next Start.
        /// </summary>
        public void End() {
            LogUtil.LogWarning(string.Format("<color={0}>[回放] 回放完毕-----------------------</color>", ColorCode));
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        /// <summary>
        /// Takes the next queued event and sets _nextEventTime, its play time in seconds after
        /// _startTime; an empty or missing queue gives null and -1.
        /// </summary>
        private void GetDBattleResultEvent() {
            if (eventsStack != null && eventsStack.Count > 0) {
                _nextResultEvent = eventsStack.Dequeue();
            }
            else {
                _nextResultEvent = null;
            }

			if (_nextResultEvent != null) {
                float lastEventTime = _nextEventTime;
                // Raw eventTime is in milliseconds and is shifted back by the offset of every
                // squeeze so far, so a later short gap keeps its spacing after a capped one.
                float eventTime = _nextResultEvent.eventTime / 1000f - _fixTime;
                // Example: the first event has lastEventTime -1; at raw 20000 ms, eventTime is 20
                // and the gap of 21 exceeds 15, so squeeze is 6 and it plays at 14. A next event
                // at 21000 ms gives 21 - 6 = 15, a gap of 1, so it plays at 15.
                if (eventTime - lastEventTime > MaxDuration)
                {
                    // _fixTime is added to each time a gap is capped, so it holds the total
                    // offset from every squeeze so far.
                    float squeeze = eventTime - lastEventTime - MaxDuration;
                    _fixTime += squeeze;
                    _nextEventTime = eventTime - squeeze;
                }
                else
                {
                    _nextEventTime = eventTime;
                }
            }
            else {
                // -1 means no event is pending, and OnUpdate then calls CheckInput(null).
                _nextEventTime = -1;
            }
        }

        /// <summary>
        /// Play time of the pending event in seconds after _startTime; any value of zero or below
        /// counts as none pending.
        /// </summary>
        private float _nextEventTime = -1;
        /// <summary>
        /// True once _startTime has been taken and the first event fetched.
        /// </summary>
        private bool _record;
        private float _startTime;
        /// <summary>
        /// Number of OnUpdate calls skipped before playback may begin.
        /// </summary>
        private int _waitInit = 200;
        /// <summary>
        /// Sum of every squeeze so far, in seconds, taken away from each later raw event time.
        /// </summary>
        private float _fixTime;
        private int _playIndex;
        private DBattleResultEvent _nextResultEvent;
        
        /// <summary>
        /// Runs each RunTimer tick. It waits out _waitInit calls, then waits until
        /// Match3Manager.InitFinish is set. On the first ready tick it takes the start time and
        /// fetches the first event, and after that it sends at most one due event per tick.
        /// </summary>
        public void OnUpdate()
		{
			if (_waitInit > 0)
			{
				_waitInit--;
			}
			else
			{
				if (Match3Manager.InitFinish)
				{
					if (_record == false)
					{
						_record = true;
						_startTime = Time.time;

						GetDBattleResultEvent();
					}

					if (_nextEventTime > 0)
					{
						// While the board is locked no event fires. The clock keeps running, so an
						// event that falls due during the lock fires on the first unlocked tick,
						// and later events keep their first schedule.
						if (Match3Manager.isLocked)
						{
							return;
						}

						// Time is measured from the first ready tick, so the _waitInit countdown
						// and the loading wait do not delay the events.
						if (Time.time - _startTime >= _nextEventTime)
						{
                            if (_nextResultEvent != null)
                            {
                              // Logs both the raw recorded time and the adjusted play time, so
                              // squeezed gaps can be seen in the log.
                              LogUtil.LogWarning(string.Format("<color={0}>[回放]当前输入事件:{1};时间:{2}(修正:{3}); 剩余输入事件数:{4},当前步数:{5};</color>", ColorCode, (BattleInputEventType)_nextResultEvent.eventType, _nextResultEvent.eventTime/1000f, _nextEventTime,eventsStack.Count, _playIndex));
                              _playIndex++;
                              }
                            // The event is applied before the next one is fetched, because
                            // GetDBattleResultEvent overwrites _nextResultEvent.
                            CheckInput(_nextResultEvent);
                            GetDBattleResultEvent();
						}
					}
					else
					{
						// No event is pending, so a null is passed, which finishes the replay
						// while ScreenBattle.IsReplay is set.
						CheckInput(null);
                    }
				}
			}
		}

        /// <summary>
        /// 操作回溯
        /// </summary>
        /// <param name="opEvent"></param>
        public void CheckInput(DBattleResultEvent opEvent) {
            // A null event means the queue is used up: End removes the update hook and
            // BatchBattleInfoManager is told that input is finished.
            if (ScreenBattle.IsReplay && opEvent == null) {
                End();
                BatchBattleInfoManager.InputFinish();
                return;
            }
            // After the battle ends, events are skipped here, but OnUpdate keeps taking them off
            // the queue.
            if (HotSingleton<BattleManager>.Instance.IsBattleEnd) {
                return;
            }

            // Each event type reads its own layout of params; types with no case below are
            // ignored.
            BattleInputEventType battleInputEventType = (BattleInputEventType) opEvent.eventType;
            switch (battleInputEventType) {
                case BattleInputEventType.MoveMatch:
                    // MoveMatch uses four params as two pairs for getItem. The first item is set
                    // as the last selection, then checkOperate runs on the second, so both items
                    // are handled as one operation.
                    MatchItem itemMove1 = sysModel.getItem(opEvent.@params[0], opEvent.@params[1]);
                    MatchItem itemMove2 = sysModel.getItem(opEvent.@params[2], opEvent.@params[3]);
                    sysModel.LastSelItem = itemMove1;
                    sysModel.checkOperate(itemMove2);
                    break;
                case BattleInputEventType.ClickMatch:
                    MatchItem itemClick = sysModel.getItem(opEvent.@params[0], opEvent.@params[1]);
                    // ClickMatch uses one pair, and the selection is reset before checkOperate
                    // runs on the item.
                    sysModel.resetSel();
                    sysModel.checkOperate(itemClick);
                    break;
                case BattleInputEventType.UseItem:
                    //任务道具使用
                    BattleHuman ownerHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(opEvent.@params[1], opEvent.@params[2]);
                    BattleManager battleManager = HotSingleton<BattleManager>.Instance;
                    HotSingleton<BattleManager>.Instance.battleInfo.itemTarget = ownerHuman;
                    BattleItem item = battleManager.GetBattleItemById(opEvent.@params[0]);
                    battleManager.itemSkillAttack(item);
                    break;
                case BattleInputEventType.AllHeroRevive:
                    HotSingleton<BattleManager>.Instance.ReviveAllHero();
                    break;
                case BattleInputEventType.Skill_New:
                    BattleManager battle = HotSingleton<BattleManager>.Instance;
                    
                    // Skill_New reads params[0] as the hero index. The target is cleared first so
                    // a skill recorded with no target does not reuse an earlier choice; params[2]
                    // is read as the enemy position only when more than two params exist.
                    BattleHeroData heroData = battle.GetHeroDataByIndex(opEvent.@params[0]);
                    battle.battleInfo.clearTarget();
                    
                    if (opEvent.@params.Count > 2) {
                        int targetPos = opEvent.@params[2];
                        BattleEnemy enemy = battle.GetAliveEnemyByPos(targetPos);
                        battle.battleInfo.chooseTarget(enemy);
                    }
                    
                    battle.HeroSkillAttack(heroData);
                    break;
                case BattleInputEventType.LevelSkill:
                    HotSingleton<BattleManager>.Instance.levelSkillAttack();
                    break;
            }
        }




        /// <summary>
        /// Reads back the JSON that SaveInitInfo writes; if the file is missing it logs an error
        /// and returns null.
        /// </summary>
        public static BattleInitInfo LoadInitInfo(string rootPath)
        {
            string localeReplayJsonPath = Path.Combine(rootPath,"BattleInitInfo.data");
            if (!File.Exists(localeReplayJsonPath))
            {
                HotLog.Error("文件不存在,路径:{0}", localeReplayJsonPath);
                return null;
            }

            string json = File.ReadAllText(localeReplayJsonPath);
            return LitJson.JsonMapper.ToObject<BattleInitInfo>(json);
        }

        /// <summary>
        /// Decodes the protobuf bytes that SaveOpInfo writes; if the file is missing it returns
        /// null without logging.
        /// </summary>
        public static CSBattleResult LoadBattleResultLocale(string rootPath)
        {
            string localeReplayMsgPath = Path.Combine(rootPath,"battleResultMsg.data");
            if (!File.Exists(localeReplayMsgPath))
            {
                return null;
            }

            byte[] msgBuf = File.ReadAllBytes(localeReplayMsgPath);
            CodedInputStream inputStream = new CodedInputStream(msgBuf);
            CSBattleResult msg = new CSBattleResult();
            msg.Decode(inputStream);
            inputStream.Dispose();
            return msg;
        }

        /// <summary>
        /// Keeps the arguments in static fields for the load callback; each branch of the switch
        /// makes the same preload call.
        /// </summary>
        public static void StartReplay(BattleInitInfo battleInitInfo, List<DBattleResultWave> resultWaves, Action completeEvent)
        {
            _battleInitInfo = battleInitInfo;
            _resultWaves = resultWaves;
            _completeEvent = completeEvent;

            switch (_battleInitInfo.battleType)
            {
                case BattleType.STAGE_LEVEL:
                    BattlePreLoadRes.preLoadReplayRes(_battleInitInfo, null, null, handleOnLoadAssetFinished,false);
                    break;
                case BattleType.PVP:
                    BattlePreLoadRes.preLoadReplayRes(_battleInitInfo, null, null, handleOnLoadAssetFinished, false);
                    break;
                default:
                    BattlePreLoadRes.preLoadReplayRes(_battleInitInfo, null, null, handleOnLoadAssetFinished, false);
                    break;
            }
        }
        
        /// <summary>
        /// The complete callback runs before the success check, so callers are told even when
        /// loading fails; after a failure nothing else happens.
        /// </summary>
        private static void handleOnLoadAssetFinished(bool isSucceed)
        {
            _completeEvent?.Invoke();
            if (!isSucceed)
            {
                return;
            }

            GC.Collect();
            // The rest is deferred through UnityUtil.SetFrameOut with a count of 2 after a forced
            // garbage collection.
            UnityUtil.SetFrameOut(2, delegate()
            {
                UIFaceManager.Hide();
                // Start runs before the battle screen is shown, so the queue and update hook are
                // ready; OnUpdate's countdown and its InitFinish check hold playback until the
                // screen is set up.
                HotSingleton<BattleReplayManager>.Instance.Start(_resultWaves);
                ScreenBattle.SetBattleInitInfo(_battleInitInfo);
                ScreenManager.ShowScreen(ScreenID.Battle,
                    ToolFuncs.HashMap(new object[]
                    {

                        "Data",
                        _battleInitInfo.levelID,
                        "battleType",
                        _battleInitInfo.battleType
                    }));
            });

           
        }
    }
}
