/*
 * Shows a tournament battle-history window that splits the raid-contest battle logs held by
 * RaidsModel into an attack list and a defence list, each drawn by its own LoopListView2. OnInit
 * finds the widgets, wires the buttons and toggles, and binds each list view to its item callback.
 * OnOpen then refills both lists and sets their item counts. The two toggles choose which tab's
 * subtitle and empty-state marker are shown, and the tip button builds help text for the current
 * tab. The defence grade comes from the tournament defence table and the latest log update.
 */
namespace Hot_Project
{
    using HotMsg;
    using SuperScrollView;
    using System.Collections.Generic;
    using System.Text;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    /// <summary>
    /// A UIWindow whose state lives in the two log lists and battleLogType, which are rebuilt or
    /// switched by OnOpen and the toggle handlers.
    /// </summary>
    public class Window_TournamentBattleLogScript : UIWindow
    {
        /// <summary>
        /// Used only to tell OnTipUI which tab is active; the zero value ATTACK_TYPE is the default
        /// until a toggle handler runs.
        /// </summary>
        private enum LogType
        {
            ATTACK_TYPE,
            DFENSE_TYPE
        }

        /// <summary>
        /// Passed to WindowManager.HideWindow so the close paths hide this window by its id.
        /// </summary>
        private const int TournamentBattleLogWindowId = WindowID.WindowID_Window_TournamentHistory;

        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        private GameButton GameButton_Tip;
        private PvpBattleLogItemScript pvpBattleLogItemScript;
        private LoopListView2 attckLoopListView;
        private LoopListView2 defLoopListView;
        private TextMeshProUGUI Text_Desc;
        private Toggle attackToggle;
        private Toggle defToggle;
        private GameObject emptyObj;

        /// <summary>
        /// Each mask sits on the "Viewport" child of its list view and is refreshed after every
        /// item is filled.
        /// </summary>
        private UIMask uiMaskAttack;
        private UIMask uiMaskDefence;

        /// <summary>
        /// Filled in OnOpen from entries where isAttacker is true, with the rest going to
        /// defBattleLogList; the list callbacks index into them.
        /// </summary>
        private List<DRaidContestBattleLog> attBattleLogList = new List<DRaidContestBattleLog>();
        private List<DRaidContestBattleLog> defBattleLogList = new List<DRaidContestBattleLog>();

        private LogType battleLogType;

        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();

            // Only the item callbacks are bound here; the real item counts are set in OnOpen once
            // the logs have been split.
            attckLoopListView.InitListView(-1, OnGetItemByIndex);
            defLoopListView.InitListView(-1, OnGetDefItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Without a log update, both lists keep whatever they held before, which is empty on
            // the first open.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestLogUpdate != null)
            {
                // New lists are made on each open so a reopened window does not append the same
                // logs twice.
                this.attBattleLogList = new List<DRaidContestBattleLog>();
                this.defBattleLogList = new List<DRaidContestBattleLog>();

                var battleLogs = HotSingleton<RaidsModel>.Instance.mSCRaidContestLogUpdate.battleLog;
                // A null battleLog collection counts as zero entries, so both lists stay empty and
                // both views get a count of zero.
                int battleLogCount = battleLogs == null ? 0 : battleLogs.Count;
                for (int index = 0; index < battleLogCount; index++)
                {
                    var battleLog = battleLogs[index];
                    if (battleLog.isAttacker)
                    {
                        this.attBattleLogList.Add(battleLog);
                    }
                    else
                    {
                        this.defBattleLogList.Add(battleLog);
                    }
                }

                // The count must be set before RefreshAllShownItem so the view asks for items only
                // in the range 0 to Count minus 1.
                this.attckLoopListView.SetListItemCount(this.attBattleLogList.Count);
                this.attckLoopListView.RefreshAllShownItem();

                this.defLoopListView.SetListItemCount(this.defBattleLogList.Count);
                this.defLoopListView.RefreshAllShownItem();
            }

            // Both checks run independently, so the subtitle and the empty marker end up matching
            // the toggle that is on.
            if (attackToggle.isOn)
            {
                SetAttLogEmpty();
            }

            if (defToggle.isOn)
            {
                SetDefLogEmpty();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            // The mask ranges are cleared before the close notification is sent and the window is
            // disposed.
            uiMaskAttack.ClearRange();
            uiMaskDefence.ClearRange();

            NotificationManager.Instance.Notify("ApplicationCMD_TournamentBattleLog");

            this.Dispose(null);
        }

        private void InitUIWidget()
        {
            GameButton_Tip = FindChildComponent<GameButton>("Image_Bg/GameButton_Tip", null);
            GameButton_Close = FindChildComponent<GameButton>("Image_Bg/gameButton_Close", null);
            GameButton_OK = FindChildComponent<GameButton>("Image_Bg/gameButton_Next", null);

            attckLoopListView = FindChildComponent<LoopListView2>("Image_Bg/Attack_List", null);
            defLoopListView = FindChildComponent<LoopListView2>("Image_Bg/Def_List", null);

            attackToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Attack", null);
            defToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Def", null);

            emptyObj = FindChild("Image_Bg/LogEmpty", null);
            Text_Desc = FindChildComponent<TextMeshProUGUI>("Image_Bg/text_Desc", null);

            // The masks are looked up under each list view's GameObject, so both list views must
            // already be found above.
            uiMaskAttack = FindChildComponent<UIMask>("Viewport", attckLoopListView.gameObject);
            uiMaskDefence = FindChildComponent<UIMask>("Viewport", defLoopListView.gameObject);
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Tip.onEnableClick.AddListener(OnTipUI);
            GameButton_Close.onEnableClick.AddListener(OnCloseUI);
            // The OK button and the close button do the same thing and hide the window.
            GameButton_OK.onEnableClick.AddListener(OnCloseUI);
            attackToggle.onValueChanged.AddListener(OnAttackValueChange);
            defToggle.onValueChanged.AddListener(OnDefValueChange);
        }

        /// <summary>
        /// Item callback for the attack view; any index outside the list yields null.
        /// </summary>
        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= attBattleLogList.Count)
            {
                return null;
            }

            // The mask is turned off while the item is built and filled, then turned back on and
            // its range refreshed to cover the new content.
            uiMaskAttack.enabled = false;
            DRaidContestBattleLog data = attBattleLogList[index];
            if (data == null)
            {
                return null;
            }

            // A TournamentBattleLogItem wrapper is made around the pooled item's GameObject on
            // every call, so SetData always fills the current row.
            LoopListViewItem2 item = listView.NewListViewItem("TournamentBattleLogItem");
            TournamentBattleLogItem battleLogItemTab = new TournamentBattleLogItem(item.gameObject);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
            battleLogItemTab.SetData(data);
            uiMaskAttack.enabled = true;
            uiMaskAttack.RefreshRange();
            return item;
        }

        /// <summary>
        /// Mirrors OnGetItemByIndex for the defence view, using defBattleLogList and uiMaskDefence.
        /// </summary>
        private LoopListViewItem2 OnGetDefItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= defBattleLogList.Count)
            {
                return null;
            }

            uiMaskDefence.enabled = false;
            DRaidContestBattleLog data = defBattleLogList[index];
            if (data == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("TournamentBattleLogItem");
            TournamentBattleLogItem battleLogItemTab = new TournamentBattleLogItem(item.gameObject);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
            battleLogItemTab.SetData(data);
            uiMaskDefence.enabled = true;
            uiMaskDefence.RefreshRange();
            return item;
        }

        /// <summary>
        /// Only the toggle turning on is handled, so switching tabs acts once for the newly
        /// selected toggle.
        /// </summary>
        private void OnAttackValueChange(bool isOn)
        {
            if (isOn)
            {
                battleLogType = LogType.ATTACK_TYPE;
                Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_history_subtitle_attack"), HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.attackNum.ToString());
                SetAttLogEmpty();
            }
        }

        /// <summary>
        /// The subtitle shows the attack count from mSCRaidContestInit, so that message must be
        /// present before this runs.
        /// </summary>
        public void SetAttLogEmpty()
        {
            Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_history_subtitle_attack"),
                HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.attackNum.ToString());
            // The single emptyObj is shared by both tabs, so it reflects whichever tab last called
            // its Set method.
            if (attBattleLogList.Count == 0)
            {
                emptyObj.SetActive(true);
            }
            else
            {
                emptyObj.SetActive(false);
            }
        }

        public void SetDefLogEmpty()
        {
            // This uses the grade from GetDefGrade, which falls back to the last table row when no
            // log update has arrived.
            Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_history_subtitle_defense"),
                GetDefGrade());
            if (defBattleLogList.Count == 0)
            {
                emptyObj.SetActive(true);
            }
            else
            {
                emptyObj.SetActive(false);
            }
        }
        /// <summary>
        /// Records the defence tab for OnTipUI, then refreshes the subtitle and the empty marker.
        /// </summary>
        private void OnDefValueChange(bool isOn)
        {
            if (isOn)
            {
                battleLogType = LogType.DFENSE_TYPE;
                SetDefLogEmpty();
            }
        }

        /// <summary>
        /// The back action closes the window the same way the close button does.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            OnCloseUI();
        }

        private void OnCloseUI()
        {
            WindowManager.HideWindow(TournamentBattleLogWindowId);
        }

        /// <summary>
        /// Builds the help text for the active tab; the defence branch needs the current logs and
        /// the full grade table.
        /// </summary>
        private void OnTipUI()
        {
            if (battleLogType == LogType.ATTACK_TYPE)
            {
                // 我的进攻
                TipManager.Instance.ShowBigCommonTip(
                    LanguageManager.Instance.GetLanguageText("raids_tournament_history_attacks"),
                    LanguageManager.Instance.GetLanguageText("raids_tournament_history_description_attack"),
                    new Vector2(-213f, 512f));
            }
            else
            {
                // 我的防守
                List<DRaidContestBattleLog> lossBattleLogList = ListUtil.FindAll(defBattleLogList, (item) =>
                {
                    // Every entry in defBattleLogList already has isAttacker false, so in practice
                    // only isWin decides whether an entry counts as a loss.
                    return !item.isWin && !item.isAttacker;
                });

                StringBuilder defTips = new StringBuilder(string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_history_defenses")));
                // The loss rate is a whole percentage from integer division, so 3 losses out of 8
                // defences gives 300 / 8 = 37; with no defences it shows 0 and nothing is divided.
                defTips.Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_history_description_defense"),
                    lossBattleLogList == null || defBattleLogList.Count == 0 ? 0 : (lossBattleLogList.Count * 100) / defBattleLogList.Count,
                    GetDefGrade())).Append("\n")
                .Append(LanguageManager.Instance.GetLanguageText("raids_tournament_defense_grade_info_title")).Append("\n")
                .Append(LanguageManager.Instance.GetLanguageText("raids_tournament_defense_grade_info_description")).Append("\n");

                List<ConfTournamentDefence> list = ConfTournamentDefence.array;
                for (int index = 0; index < list.Count; index++)
                {
                    // Each grade row is followed by a newline except the last, so the tip text
                    // ends without a trailing blank line.
                    if (index < list.Count - 1)
                    {
                        defTips.Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_defense_grade_info"),
                            list[index].winRate.ToString(),
                            list[index].defenceLevel,
                            list[index].defenceScore.ToString())).Append("\n");
                    }
                    else
                    {
                        defTips.Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_defense_grade_info"),
                            list[index].winRate.ToString(),
                            list[index].defenceLevel,
                            list[index].defenceScore.ToString()));
                    }
                }

                // The defence tip is placed lower than the attack tip, at a y offset of 164
                // instead of 512.
                TipManager.Instance.ShowBigCommonTip(
                    LanguageManager.Instance.GetLanguageText("raids_tournament_history_defenses"),
                    defTips.ToString(),
                    new Vector2(-213f, 164f));
            }
        }

        /// <summary>
        /// Needs the defence table to have at least one row, because its last row supplies the
        /// default grade.
        /// </summary>
        private string GetDefGrade()
        {
            List<ConfTournamentDefence> highestConfs = ConfTournamentDefence.array;
            string defenseGrade = highestConfs[highestConfs.Count - 1].defenceLevel;

            // Without a log update the fallback grade above is kept.
            var logUpdate = HotSingleton<RaidsModel>.Instance.mSCRaidContestLogUpdate;
            // The defenseRatio of the latest log update is used as the lookup key in the defence
            // table.
            ConfTournamentDefence conf = logUpdate == null ? null : ConfTournamentDefence.Get(logUpdate.defenseRatio);

            // When Get finds no row for that ratio, the last row's grade is still returned.
            if (conf != null)
            {
                defenseGrade = conf.defenceLevel;
            }

            return defenseGrade;
        }
    }
}
