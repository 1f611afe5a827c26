/*
 * Runs an editor panel where a custom battle is put together and started. Init lists every
 * BattleType value in a dropdown and loads example BattleInitInfo files from StreamingAssets,
 * keyed by battle type. Picking a type stores it in _battleType, and RefreshView shows the
 * matching enemy editor and fills the editors from that type's example when one exists. The start
 * button builds a BattleInitInfo in GetBattleInfo and hands it to Window_BattleReplay, or hands
 * null for a type it does not accept. Init has to run before the dropdown is used, because it
 * creates the dictionary RefreshView reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HotMsg;
using LitJson;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class DiyBattlePanel
    {
        private GameObject _gameObject;
        /// <summary>
        /// Both buttons get their listeners in the constructor.
        /// </summary>
        public GameButton CloseDiyInitInfoButton;
        public GameButton StartDiyBattleButton;

        private DiyEnemyStartInfoPanel _diyEnemyStartInfoPanel;
        private DiyHeroDataBattlePanel _enemyDiyHeroDataBattlePanel;
        private DiyBossInfoPanel _diyBossInfoPanel;
        private TMP_Dropdown _battleTypeDropdown;
        private DiyBaseDataBattlePanel _diyBaseDataBattlePanel;
        private DiyHeroDataBattlePanel _myselfDiyHeroDataBattlePanel;
        private Window_BattleReplay _windowBattleReplay;


        // Battle kinds the battle logic's BattleType has no constant for; no dropdown entry holds them.
        private const int BT_SKY_TOURNAMENT = -1, HOT_TEST_SPECIAL_ELEMENTS = -2, HOT_TEST_SPECIAL_ELEMENTS_PVE = -3;
        /// <summary>
        /// Dropdown option i stands for _battleTypeList[i], and the option texts are these numbers,
        /// so the list and the options must stay in the same order.
        /// </summary>
        private readonly List<int> _battleTypeList;
        /// <summary>
        /// The selected type: only BattleTypeDropdownChange sets it, and RefreshView, the start
        /// handler and GetBattleInfo all read it.
        /// </summary>
        private int _battleType;

        /// <summary>
        /// Maps each battle type to its example info. Init creates it, so it is null until Init has
        /// run.
        /// </summary>
        private Dictionary<int, BattleLogic.BattleInitInfo> _defaultBattleInitInfoDic;

        /// <summary>
        /// Only wires child objects and button listeners; the dropdown and the examples are set up
        /// later in Init.
        /// </summary>
        public DiyBattlePanel(GameObject gameObject, Window_BattleReplay windowBattleReplay)
        {
            _gameObject = gameObject;
            _windowBattleReplay = windowBattleReplay;
            _battleTypeList = new List<int>();
            CloseDiyInitInfoButton = GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_CloseDiy");
            StartDiyBattleButton =
                GameObjectUtil.FindChildComponent<GameButton>(_gameObject, "GameButton_StartDiy");
            _battleTypeDropdown = GameObjectUtil.FindChildComponent<TMP_Dropdown>(_gameObject, "BattleTypeDropdown");

            // Two instances of the same hero editor: the enemy one is used only for PVP, while the
            // other always holds the player's own heroes.
            _enemyDiyHeroDataBattlePanel =
                new DiyHeroDataBattlePanel(GameObjectUtil.FindChild(_gameObject, "DiyHeroDataBattlePanel_Enemy"));
            _myselfDiyHeroDataBattlePanel =
                new DiyHeroDataBattlePanel(GameObjectUtil.FindChild(_gameObject, "DiyHeroDataBattlePanel_Myself"));
            _diyBaseDataBattlePanel =
                new DiyBaseDataBattlePanel(GameObjectUtil.FindChild(_gameObject, "DiyBaseDataBattlePanel"));
            _diyEnemyStartInfoPanel =
                new DiyEnemyStartInfoPanel(GameObjectUtil.FindChild(_gameObject, "DiyEnemyStartInfoPanel"));
            _diyBossInfoPanel = new DiyBossInfoPanel(GameObjectUtil.FindChild(_gameObject, "DiyBossInfoPanel"));

            StartDiyBattleButton.onEnableClick.AddListener(OnStartDiyBattleButtonClick);
            CloseDiyInitInfoButton.onEnableClick.AddListener(Close);
        }

        public void Init()
        {
            // Reads every public field of BattleType with a null target and casts each value to
            // int, so all of them must be static int fields. Each call appends to the list made in
            // the constructor, so a second call would list every type twice.
            foreach (var item in Array.ConvertAll(typeof(BattleLogic.BattleType).GetFields(), f => f.GetValue(null)))
            {
                _battleTypeList.Add((int) item);
            }

            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

            for (int i = 0; i < _battleTypeList.Count; i++)
            {
                // Each option's text is the numeric type value, in the same order as
                // _battleTypeList.
                TMP_Dropdown.OptionData option = new TMP_Dropdown.OptionData(_battleTypeList[i].ToString());
                options.Add(option);
            }

            _battleTypeDropdown.options = options;
            // The handler can fire only after the value changes at the end of Init, and by then
            // the example dictionary exists.
            UGUIHelper.SetTMPDropdownAction(_battleTypeDropdown, BattleTypeDropdownChange);
            _defaultBattleInitInfoDic = new Dictionary<int, BattleLogic.BattleInitInfo>();
            // Example files are optional; without this folder the dictionary stays empty and
            // RefreshView fills no editors.
            string filePath = Application.streamingAssetsPath + "/BattleInitExample";
            if (Directory.Exists(filePath))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(filePath);
                // All subdirectories are searched, and each file is loaded from its own full path.
                var fileInfo = directoryInfo.GetFiles("*", SearchOption.AllDirectories);
                foreach (var file in fileInfo)
                {
                    var fileName = file.Name;
                    // Every .data file is read and parsed before its name is checked, so even a
                    // file whose name matches no case below must hold valid JSON.
                    if (fileName.EndsWith(".data"))
                    {
                        var param = LoadInitInfo(file.FullName);
                        // Matching uses the file name only, so when the same name appears in two
                        // subfolders, the file enumerated last wins.
                        switch (fileName)
                        {
                            case "Example_pve.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.STAGE_LEVEL] = param;
                                break;
                            case "Example_pvp.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.PVP] = param;
                                break;
                            case "Example_titan.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.ALLIANCE_TITAN] = param;
                                break;
                            case "Example_activitystage.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL] = param;
                                break;
                            case "Example_month.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.QUEST_MONTH_RACE] = param;
                                break;
                            case "Example_alliancewar.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.ALLIANCE_BATTLE] = param;
                                break;
                            case "Example_minewar.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.MINE_BATTLE] = param;
                                break;
                            case "Example_babeltower.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.QUEST_BABYLONTOWER] = param;
                                break;
                            case "Example_beginnerquest.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.NEWBIE_BATTLE] = param;
                                break;
                            case "Example_worldboss.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.WORLDBOSS_BATTLE] = param;
                                break;
                            case "Example_newpve.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.NEW_PVE_BATTLE] = param;
                                break;
                            case "Example_tournament.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.TOURNAMENT_BATTLE] = param;
                                break;
                            case "Example_balance.data":
                                _defaultBattleInitInfoDic[BattleLogic.BattleType.BALANCE_BATTLE] = param;
                                break;
                        }
                    }
                }
            }
            else
            {
                LogUtil.LogWarning("<color=red>" + "no find BattleInitExample dic !" + "</color>");
            }

            // Starts on PVP, and when this changes the selection, the handler registered above
            // sets _battleType and refreshes the view.
            _battleTypeDropdown.value = _battleTypeList.IndexOf(BattleLogic.BattleType.PVP);
        }


        /// <summary>
        /// Hides every enemy editor, then shows the one for the current type. Types not listed
        /// show no enemy editor and log a warning.
        /// </summary>
        private void RefreshView()
        {
            // All three enemy editors are hidden first, so after the switch exactly one or none of
            // them is visible.
            _enemyDiyHeroDataBattlePanel._gameObject.SetActive(false);
            _diyEnemyStartInfoPanel._gameObject.SetActive(false);
            _diyBossInfoPanel._gameObject.SetActive(false);
            switch (_battleType)
            {
                // The level-based types share the start-info editor, which is initialised again on
                // every refresh.
                case BattleLogic.BattleType.STAGE_LEVEL:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                case BattleLogic.BattleType.PVP:
                    _enemyDiyHeroDataBattlePanel._gameObject.SetActive(true);
                    break;
                case BattleLogic.BattleType.ALLIANCE_TITAN:
                    _diyBossInfoPanel._gameObject.SetActive(true);
                    break;
                case BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                case BattleLogic.BattleType.QUEST_MONTH_RACE:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                case BattleLogic.BattleType.QUEST_BABYLONTOWER:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                case BattleLogic.BattleType.WORLDBOSS_BATTLE:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                case BT_SKY_TOURNAMENT:
                    _diyEnemyStartInfoPanel._gameObject.SetActive(true);
                    _diyEnemyStartInfoPanel.Init();
                    break;
                // These types get no enemy editor here, and the start handler has no case for
                // them, so starting one passes null to the window.
                case BattleLogic.BattleType.ALLIANCE_BATTLE:
                    break;
                case BattleLogic.BattleType.MINE_BATTLE:
                    break;
                case BattleLogic.BattleType.NEWBIE_BATTLE:
                    break;
                case BattleLogic.BattleType.TOURNAMENT_BATTLE:
                    break;
                case BattleLogic.BattleType.NEW_PVE_BATTLE:
                    break;
                case BattleLogic.BattleType.BALANCE_BATTLE:
                    break;
                default:
                    LogUtil.LogWarning($"<color=red>暂时不支持的战斗类型:{_battleType}</color>");
                    break;
            }

            // With no example for the type, the editors keep whatever they showed before. With
            // one, the enemy editor shown above is filled first, then the own heroes and the base
            // fields.
            if (_defaultBattleInitInfoDic.TryGetValue(_battleType, out BattleLogic.BattleInitInfo battleInitInfo))
            {
                switch (_battleType)
                {
                    case BattleLogic.BattleType.STAGE_LEVEL:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.PVP:
                        _enemyDiyHeroDataBattlePanel.SetBattleEnemyInitInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.ALLIANCE_TITAN:
                        _diyBossInfoPanel.SetBattleInitMonsterInfo(battleInitInfo.enemyStartInfo
                            .alliacneBossInfo);
                        break;
                    case BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.QUEST_MONTH_RACE:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.QUEST_BABYLONTOWER:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.WORLDBOSS_BATTLE:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BT_SKY_TOURNAMENT:
                        _diyEnemyStartInfoPanel.SetBattleBaseInfo(battleInitInfo.enemyStartInfo);
                        break;
                    case BattleLogic.BattleType.ALLIANCE_BATTLE:
                        break;
                    case BattleLogic.BattleType.MINE_BATTLE:
                        break;
                    case BattleLogic.BattleType.NEWBIE_BATTLE:
                        break;
                    case BattleLogic.BattleType.TOURNAMENT_BATTLE:
                        break;
                }

                // Own heroes and base fields are filled for every type that has an example,
                // including types with no enemy editor.
                _myselfDiyHeroDataBattlePanel.SetBattleHeroInitInfo(battleInitInfo.battleHeros);
                _diyBaseDataBattlePanel.SetBattleBaseInfo(battleInitInfo);
            }
        }

        /// <summary>
        /// Returns null for a missing path; an existing file must hold JSON that LitJson can map
        /// onto BattleInitInfo.
        /// </summary>
        private BattleLogic.BattleInitInfo LoadInitInfo(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            var json = File.ReadAllText(filePath);
            return JsonMapper.ToObject<BattleLogic.BattleInitInfo>(json);
        }

        /// <summary>
        /// Hides the root object and runs both hero editors' close handling; the selected type and
        /// the loaded examples remain.
        /// </summary>
        private void Close()
        {
            _gameObject.gameObject.SetActive(false);
            _enemyDiyHeroDataBattlePanel.OnClose();
            _myselfDiyHeroDataBattlePanel.OnClose();
        }

        /// <summary>
        /// Accepted types are built through GetBattleInfo, and every other type reaches the window
        /// as null after a warning.
        /// </summary>
        private void OnStartDiyBattleButtonClick()
        {
            BattleLogic.BattleInitInfo battleInitInfo;
            switch (_battleType)
            {
                case BattleLogic.BattleType.STAGE_LEVEL:
                case BattleLogic.BattleType.PVP:
                case BattleLogic.BattleType.ALLIANCE_TITAN:
                case BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL:
                case BattleLogic.BattleType.QUEST_MONTH_RACE:
                case BattleLogic.BattleType.QUEST_BABYLONTOWER:
                case BattleLogic.BattleType.WORLDBOSS_BATTLE:
                // The two test types have no case in GetBattleInfo's enemy switch, so their
                // enemyStartInfo stays as a new BattleInitInfo left it.
                case HOT_TEST_SPECIAL_ELEMENTS:
                case HOT_TEST_SPECIAL_ELEMENTS_PVE:
                case BT_SKY_TOURNAMENT:
                    battleInitInfo = GetBattleInfo();
                    break;
                default:
                    battleInitInfo = null;
                    LogUtil.LogWarning($"<color=red>暂时不支持的战斗类型:{_battleType}</color>");
                    break;
            }

            _windowBattleReplay.OnStartDiyBattleButtonClick(battleInitInfo);
        }

        private void BattleTypeDropdownChange(int value)
        {
            // value is the dropdown index, turned into a battle type through the list Init built.
            var battleType = _battleTypeList[value];
            _battleType = battleType;
            RefreshView();
        }

        /// <summary>
        /// Fills in this order: own heroes, then enemy data for the selected type, then the base
        /// panel, which covers seed, level, items, skill and grade fields. battleType is set last
        /// from the selected type.
        /// </summary>
        private BattleLogic.BattleInitInfo GetBattleInfo()
        {
            BattleLogic.BattleInitInfo battleInitInfo = new BattleLogic.BattleInitInfo();
            battleInitInfo.battleHeros = _myselfDiyHeroDataBattlePanel.GetBattleHeroInitInfo();
            switch (_battleType)
            {
                case BattleLogic.BattleType.STAGE_LEVEL:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BattleLogic.BattleType.PVP:
                    battleInitInfo.enemyStartInfo = _enemyDiyHeroDataBattlePanel.GetBattleEnemyInitInfo();
                    break;
                case BattleLogic.BattleType.ALLIANCE_TITAN:
                    // For ALLIANCE_TITAN, a new enemy info holds only the boss from the boss
                    // editor.
                    battleInitInfo.enemyStartInfo = new BattleLogic.BattleEnemyInitInfo
                    {
                        alliacneBossInfo = _diyBossInfoPanel.GetBattleInitMonsterInfo()
                    };
                    break;
                case BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BattleLogic.BattleType.QUEST_MONTH_RACE:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BattleLogic.BattleType.QUEST_BABYLONTOWER:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BattleLogic.BattleType.WORLDBOSS_BATTLE:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BT_SKY_TOURNAMENT:
                    battleInitInfo.enemyStartInfo = _diyEnemyStartInfoPanel.GetBattleBaseInfo();
                    break;
                case BattleLogic.BattleType.ALLIANCE_BATTLE:
                    break;
                case BattleLogic.BattleType.MINE_BATTLE:
                    break;
                case BattleLogic.BattleType.NEWBIE_BATTLE:
                    break;
                case BattleLogic.BattleType.TOURNAMENT_BATTLE:
                    break;
            }

            _diyBaseDataBattlePanel.GetBattleBaseInfo(battleInitInfo);
            battleInitInfo.battleType = _battleType;
            return battleInitInfo;
        }
    }
}
