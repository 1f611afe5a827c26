/*
 * Loads and replays recorded battles from a debug window. It lists BattleReplay folders under
 * persistentDataPath/battleLogs. It rebuilds a battle's init info and result waves from one of
 * four sources (a chosen folder, a Data folder beside the project, a Base64 protobuf string, or
 * the custom panel) and hands them to BattleReplayManager. Every replay path sets the shared
 * initInfo and waves fields before calling StartReplay, which reads waves. A pasted JSON battle
 * report can also be unpacked into a new BattleReplay_[...] folder. Folders can be gathered for
 * batch processing, or automatic simulation runs can be started.
 */
using HotMsg;
using Hot_Project.BattleLogic;
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Google.Protobuf;
using LitJson;

namespace Hot_Project
{
    public class Window_BattleReplay : UIWindow
    {
        /// <summary>
        /// Init reassigns these public control fields by looking up child objects by name, so those
        /// names decide what each field binds to.
        /// </summary>
        public GameButton CloseButton;
        public GameButton OpenReplaySwitchButton;
        public GameObject MaskWaiting;
        
        public TMP_Dropdown ReplayDropdown;
        public GameButton ReplayButton;
        public TMP_InputField PlayerControlDataInput;
        public GameButton ControlReplayButton;
        public GameButton StorageReplay;
        public GameButton ShowDiyInitInfoButton;

        public GameObject DiyPanel;
        DiyBattlePanel _diyBattlePanel;
        public TMP_InputField BattleReportStringInput;
        public GameButton TransformationButton;
        public GameButton TransformationServerButton;
        public GameButton BatchInfosButton;
        
        /// <summary>
        /// Shared with StartReplay: every replay entry point sets initInfo and waves first, so a
        /// replay never reads a previous session's waves.
        /// </summary>
        BattleInitInfo initInfo;
        public GameButton SimulationButton;
        public GameButton SimulationInSequenceButton;
        public GameButton PostmanButton;
        
        public TMP_InputField BattleValidIpInput;
        
        public GameButton SimulationInInitData;

        List<string> _replayFileNameList = new List<string>();
        List<DBattleResultWave> waves;
        /// <summary>
        /// Inserted into stored folder names as the trailing _[n]; OnTransformationButtonClick
        /// resets it to 0 before each store.
        /// </summary>
        int _index = 0;
        /// <summary>
        /// Stays null until the batch button is pressed; after that, InputInfo appends every folder
        /// it stores to this list.
        /// </summary>
        List<string> _batchFileRootPathList;
        /// <summary>
        /// OnOpen runs on every window open, and this flag lets Init run only once, so listeners
        /// are not registered again and handlers do not fire twice per click.
        /// </summary>
        bool _isInit = false;
        //Dynamically Acquiring Rep Files
        protected override void OnOpen()
        {
            base.OnOpen();
            Init();
            // Runs on every open, so the dropdown reflects folders created since the last time the
            // window was shown.
            InitReplayFilesInfo();
        }


        void Init()
        {
            if (_isInit)
                return;
            _isInit = true;
            MaskWaiting = FindChild("MaskWaiting");

            ControlReplayButton = FindChildComponent<GameButton>("GameButton_ControlReplay");
            StorageReplay = FindChildComponent<GameButton>("GameButton_StorageReplay");
            CloseButton = FindChildComponent<GameButton>("GameButton_Close");
            PlayerControlDataInput = FindChildComponent<TMP_InputField>("InputField");
            ReplayDropdown = FindChildComponent<TMP_Dropdown>("Dropdown");
            ReplayButton = FindChildComponent<GameButton>("GameButton_Replay");
            TransformationButton = FindChildComponent<GameButton>("TransformationButton");
            BatchInfosButton = FindChildComponent<GameButton>("BatchInfosButton");
            BattleReportStringInput = FindChildComponent<TMP_InputField>("BattleReportStringInput");
            ShowDiyInitInfoButton = FindChildComponent<GameButton>("GameButton_ShowDiy");
            OpenReplaySwitchButton = FindChildComponent<GameButton>("OpenReplaySwitchButton");
            SimulationButton = FindChildComponent<GameButton>("SimulationRandomButton");
            SimulationInSequenceButton = FindChildComponent<GameButton>("SimulationInSequenceButton");
            TransformationServerButton = FindChildComponent<GameButton>("TransformationServerButton");
            SimulationInInitData = FindChildComponent<GameButton>("SimulationInInitData");
            PostmanButton=FindChildComponent<GameButton>("PostManButton");
            BattleValidIpInput= FindChildComponent<TMP_InputField>("BattleValidIpInput");
            
            DiyPanel = FindChild("DiyPanel");
            _diyBattlePanel = new DiyBattlePanel(DiyPanel,this);

            StorageReplay.onEnableClick.AddListener(OnStartBtnClick);
            CloseButton.onEnableClick.AddListener(OnCloseBtnClick);
            ReplayButton.onEnableClick.AddListener(OnReplayButtonClick);
            ControlReplayButton.onEnableClick.AddListener(OnControlReplayButtonClick);
            ShowDiyInitInfoButton.onEnableClick.AddListener(OnShowDiyInitInfoButtonClick);
            TransformationButton.onEnableClick.AddListener(OnTransformationButtonClick);
            BatchInfosButton.onEnableClick.AddListener(OnBatchInfosButtonClick);
            OpenReplaySwitchButton.onEnableClick.AddListener(OnOpenReplaySwitchButton);
            SimulationButton.onEnableClick.AddListener(StartSimulationRandomBattle);
            SimulationInSequenceButton.onEnableClick.AddListener(StartSimulationInSequenceBattle);
            TransformationServerButton.onEnableClick.AddListener(TransformationServer);
            PostmanButton.onEnableClick.AddListener(OnClickPostmanEvent);
            SimulationInInitData.onEnableClick.AddListener(StartSimulationInInitData);
        }
        
        void OnOpenReplaySwitchButton()
        {
            BattleReplayManager.OpenSaveBattleInitState();
        }

        void OnShowDiyInitInfoButtonClick()
        {
            DiyPanel.SetActive(true);
            _diyBattlePanel.Init();
        }

        public void OnStartDiyBattleButtonClick(BattleInitInfo battleInitInfo)
        {
            // A custom battle has no recorded result, so the replay starts with an empty wave
            // list.
            waves = new List<DBattleResultWave>();
            initInfo = battleInitInfo;
            StartReplay(initInfo);
        }

        private void OnControlReplayButtonClick()
        {
            if (!string.IsNullOrEmpty(PlayerControlDataInput.text))
            {
                StartRepalyByBase64();
            }
        }

        void OnReplayButtonClick()
        {
            // Dropdown option i was built from _replayFileNameList[i] in InitReplayFilesInfo, so
            // the index maps straight to a folder name; this needs at least one listed folder.
            string path = _replayFileNameList[ReplayDropdown.value];
            var fileStr = Application.persistentDataPath + "/battleLogs/" + path;
            initInfo = BattleReplayManager.LoadInitInfo(fileStr);
            var battleResult = BattleReplayManager.LoadBattleResultLocale(fileStr);
            // A missing result file gives an empty wave list, so the replay still starts from the
            // init info alone.
            waves = battleResult == null ? new List<DBattleResultWave>() : battleResult.result.waves;
            StartReplay(initInfo);
        }


        void InitReplayFilesInfo()
        {
            // Cleared first so that reopening the window does not duplicate entries.
            _replayFileNameList.Clear();
            string directoryPath = Application.persistentDataPath + "/battleLogs";
            if (Directory.Exists(directoryPath))
            {
                DirectoryInfo root = new DirectoryInfo(directoryPath);
                DirectoryInfo[] directoryInfos = root.GetDirectories("*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < directoryInfos.Length; i++)
                {
                    // Only top-level folders whose names start with BattleReplay are listed, which
                    // includes the BattleReplay_[...] folders that InputInfo creates.
                    if (directoryInfos[i].Name.StartsWith("BattleReplay"))
                    {
                        _replayFileNameList.Add(directoryInfos[i].Name);
                    }
                }
            }
            else
            {
                LogUtil.LogWarning("<color=red>no find battleLogs dic !</color>");
            }

            List<TMP_Dropdown.OptionData> contents = new List<TMP_Dropdown.OptionData>();
            for (int i = 0; i < _replayFileNameList.Count; i++)
            {
                TMP_Dropdown.OptionData data = new TMP_Dropdown.OptionData(_replayFileNameList[i]);
                contents.Add(data);
            }

            // Replacing the options wholesale keeps dropdown indices aligned with
            // _replayFileNameList.
            ReplayDropdown.options = contents;
        }

        void OnCloseBtnClick()
        {
            WindowManager.HideWindow(HotWindowType.Window_BattleReplay, true);
        }

      //Dynamic Playback via Local File
        void OnStartBtnClick()
        {
            // Reads from the fixed Data folder beside the project rather than from a battleLogs
            // entry.
            string fileStr = GetStoragePath();
            initInfo = BattleReplayManager.LoadInitInfo(fileStr);
            var battleResult = BattleReplayManager.LoadBattleResultLocale(fileStr);
            waves = battleResult == null ? new List<DBattleResultWave>() : battleResult.result.waves;
            StartReplay(initInfo);
        }

        void TransformationServer()
        {
            var inputString = BattleReportStringInput.text;
            if (string.IsNullOrEmpty(inputString))
            {
                LogUtil.LogWarning("输入为空！");
                return;
            }

            // Unlike OnTransformationButtonClick, this hands the raw text to a separate converter
            // and does not go through InputInfo.
            BattleServerDataToReplayData.ServerDataToReplayData(inputString);
        }

        //Initiate a replay based on the string entered
        void StartRepalyByBase64()
        {
            try
            {
                // A bad Base64 string, a parse failure, or a message of another type all land in
                // the catch. With the other type, the as cast yields null and replayData.result
                // throws.
                byte[] data = Convert.FromBase64String(PlayerControlDataInput.text);
                var replayData = MsgParser.Parse(1680, new CodedInputStream(data)) as SCBattleValidate;
                initInfo = ServerUtils.CreateBattleInitInfo(replayData);
                waves = replayData.result.waves;
                StartReplay(initInfo);
            }
            catch
            {
                LogUtil.LogWarning("<color=red>input data is cant use !</color>");
            }
        }

        public void OnBatchInfosButtonClick()
        {
            OnUseBatchInfosButtonClick();
        }

        //Collect the replay directories from the 16th one on and hand them to batch processing.
        public void OnUseBatchInfosButtonClick()
        {
            // Matching folders are counted in the order GetDirectories returns them, and the first
            // 15 are skipped. For example, 20 matching folders give 5 paths, and 15 or fewer give
            // an empty list.
            var count = 15;
            int fileNum = 0;
            _batchFileRootPathList = new List<string>();
            string directoryPath = Application.persistentDataPath + "/battleLogs";
            if (Directory.Exists(directoryPath))
            {
                DirectoryInfo root = new DirectoryInfo(directoryPath);
                DirectoryInfo[] directoryInfos = root.GetDirectories("*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < directoryInfos.Length; i++)
                {
                    if (directoryInfos[i].Name.StartsWith("BattleReplay_["))
                    {
                        fileNum++;
                        if (fileNum > count)
                        {
                            _batchFileRootPathList.Add(directoryInfos[i].FullName);
                        }
                        
                    }
                }
            }
            else
            {
                LogUtil.LogWarning("<color=red>no find battleLogs dic !</color>");
            }
            // Called even when the battleLogs folder is missing, in which case the batch manager
            // receives an empty list.
            BatchBattleInfoManager.Init(_batchFileRootPathList);
        }


        //Generate a battle replay dict based on the input content and store it.
      public void OnTransformationButtonClick()
        {
            var inputString = BattleReportStringInput.text;
            if (string.IsNullOrEmpty(inputString))
            {
                LogUtil.LogWarning("输入为空！");
                return;
            }
            _index = 0;
            // Passing false skips the CheckReportSend filter, so every pasted report is stored.
            InputInfo(inputString, false);
            LogUtil.LogWarning("文件已经储存到沙盒目录下！");
        }

       //因为校验是根据stack信息进行校验 所以这里就直接进行储存 为了方便分析问题日志
        void InputInfo(string inputString, bool checkReportSend = true)
            {
                // Triple quotes are removed before parsing, since JsonMapper would otherwise
                // reject the text.
                inputString = inputString.Replace("\"\"\"", "");

                var jsonData = JsonMapper.ToObject(inputString);

                // Re-serializing only the battleLog node leaves nested objects that are still
                // wrapped as JSON strings.
                inputString = jsonData["battleLog"].ToJson();

                //Special handling
                inputString = inputString.Replace("}\",", "},");
                inputString = inputString.Replace("initInfo\": \"{", "initInfo\": {");
                inputString = inputString.Replace("initInfo\":\"{", "initInfo\": {");
                inputString = inputString.Replace("\\n", "<br>");
                inputString = inputString.Replace("\\", "");
                inputString = inputString.Replace("\"{", "{");
                inputString = inputString.Replace("}\"", "}");

                var mapping = GetBattleDataString.JsonStringToBattleData(inputString);
                // Only applies when checkReportSend is true; a report whose stack fails the check
                // is dropped before anything is decoded or written.
                if (checkReportSend && !ReportBattleDataUtils.CheckReportSend(mapping.stack))
                {
                    return;
                }

                // The detail and battleResult fields are Base64-encoded protobuf messages decoded
                // into their message types; each stream is disposed right after its Decode.
                var battleLogStream = new CodedInputStream(Convert.FromBase64String(mapping.detail));
                CSBattleDetailLogReport detailLogReport = new CSBattleDetailLogReport();
                detailLogReport.Decode(battleLogStream);
                battleLogStream.Dispose();

                var battleResultStream = new CodedInputStream(Convert.FromBase64String(mapping.battleResult));
                CSBattleResult resultReport = new CSBattleResult();
                DBattleResult result = new DBattleResult();
                result.Decode(battleResultStream);
                resultReport.result = result;
                battleResultStream.Dispose();

                string timeNow;
                string path = Path.Combine(Application.persistentDataPath, "battleLogs");
                if (jsonData.Keys.Contains("@timestamp"))
                {
                    // Colons in the timestamp become dashes, since a colon cannot appear in a
                    // Windows folder name; an HH:mm:ss part ends up as HH-mm-ss.
                    timeNow = jsonData["@timestamp"].ToString().Replace(":", "-");
                }
                else
                {
                    timeNow = DateTime.Now.ToString("MM_dd_HH_mm_ss");
                }

                // The BattleReplay_[ prefix is the one OnUseBatchInfosButtonClick filters on, so
                // folders stored here are picked up by a later batch run.
                path = Path.Combine(path, $"BattleReplay_[{timeNow}]_[{_index}]");
                LogUtil.LogFormat("BattleLogs path======{0}", path);
                // The directory is assigned to the manager and created before the four Save calls
                // on the same singleton instance.
                HotSingleton<BattleReplayManager>.Instance.LocaleReplayPath = path;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                HotSingleton<BattleReplayManager>.Instance.SaveInitInfo(mapping.initInfo);
                HotSingleton<BattleReplayManager>.Instance.SaveOpInfo(resultReport);
                HotSingleton<BattleReplayManager>.Instance.SaveBattleLogic(detailLogReport);
                HotSingleton<BattleReplayManager>.Instance.SaveBattleStack(mapping.stack);
                if (jsonData.Keys.Contains("@timestamp"))
                {
                    LogUtil.LogWarning($"战斗日志,时间:[{jsonData["@timestamp"]}]生成成功");
                }

                // The null-conditional skips this step until a batch list exists.
                _batchFileRootPathList?.Add(path);
            }

        //Start
        void StartReplay(BattleInitInfo info)
        {
            // The waiting mask blocks input until the manager invokes the completion callback,
            // which hides it again.
            MaskWaiting.SetActive(true);
            BattleReplayManager.StartReplay(info, waves, () => { MaskWaiting.SetActive(false); });
        }
        /// <summary>
        /// Obtain the local storage path in the Editor environment.
        /// </summary>
        public static string GetStoragePath()
        {
            string path = Application.dataPath;
            // In the Editor, Application.dataPath ends in /Assets, and the seven removed
            // characters are that segment. For example, C:\Proj/Assets becomes C:/Proj and then
            // C:/Proj/Data.
            path = path.Substring(0, path.Length - 7).Replace('\\', '/');
            path = Path.Combine(path, @"Data");
            return path;
        }

        private void StartSimulationRandomBattle()
        {
            SimulationBattleData.StartAutoBattle(SimulateType.RANDOM);
        }

        private void StartSimulationInSequenceBattle()
        {
            // The IP is only overwritten when the field has text, so an empty field keeps whatever
            // value SimulationBattleData already holds.
            if (!string.IsNullOrEmpty(BattleValidIpInput.text))
            {
                SimulationBattleData.battleValidIp = BattleValidIpInput.text;
            }
            
            SimulationBattleData.StartAutoBattle(SimulateType.SEQUENCE);
        }

        public void StartSimulationInInitData()
        {
            if (!string.IsNullOrEmpty(BattleValidIpInput.text))
            {
                SimulationBattleData.battleValidIp = BattleValidIpInput.text;
            }

            // Reuses the battle report input box as the source of the hero serial string for INIT
            // simulation, and applies the same keep-if-empty rule as the IP.
            if (!string.IsNullOrEmpty(BattleReportStringInput.text))
            {
                SimulationBattleData.initHerosSn = BattleReportStringInput.text;
            }

            SimulationBattleData.StartAutoBattle(SimulateType.INIT);
        }

        public void OnClickPostmanEvent()
        {
            // Opens a window by its numeric id, not through HotWindowType as OnCloseBtnClick does.
            WindowManager.ShowWindow(9904);
        }
    }
}
