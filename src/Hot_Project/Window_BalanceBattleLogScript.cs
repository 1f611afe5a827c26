/*
 * Shows the balance race battle history as two scrolling lists, one for the player's attacks and
 * one for defences, switched by two toggles. OnInit binds the widgets and starts both list views
 * without items. OnOpen splits the model's log update into the two lists by isAttacker and pushes
 * their counts to the views, whose item callbacks build a BalanceBattleLogItem for each shown row.
 * Each toggle, when turned on, records the active type, sets the subtitle and shows or hides the
 * shared empty marker. The tip button shows a fixed attack text or a defence summary built from
 * the defence logs and the ConfBalanceDefence table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SuperScrollView;
using HotMsg;

namespace Hot_Project
{
    //天梯战斗记录脚本
    public class Window_BalanceBattleLogScript : UIWindow
    {
        #region 窗体内字段缓存
        GameButton GameButton_Close;
        UIMask uiMaskAttack;
        UIMask uiMaskDefence;

        GameButton GameButton_OK;
        GameButton GameButton_Tip;
        PvpBattleLogItemScript pvpBattleLogItemScript;
        LoopListView2 attckLoopListView;
        LoopListView2 defLoopListView;
        TMPro.TextMeshProUGUI Text_Desc;
        GameObject emptyObj;
        private Toggle attackToggle;
        private Toggle defToggle;
        /// <summary>
        /// Both lists start empty, so item callbacks that run before OnOpen see a count of 0.
        /// </summary>
        private List<DRaceBalanceBattleLog> attBattleLogList = new List<DRaceBalanceBattleLog>();
        private List<DRaceBalanceBattleLog> defBattleLogList = new List<DRaceBalanceBattleLog>();
        /// <summary>
        /// Defaults to ATTACK_TYPE, the enum's first member, until the defence toggle is turned on.
        /// </summary>
        private LogType battleLogType;
        #endregion

        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
            // The views get their item counts later, in OnOpen.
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
            // With no log update in the model the lists are not rebuilt, and they keep what they
            // held before.
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceLogUpdate != null)
            {
                attBattleLogList = new List<DRaceBalanceBattleLog>();
                defBattleLogList = new List<DRaceBalanceBattleLog>();
                var battleLogList = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceLogUpdate.battleLog;
                // A null log array counts as empty.
                var size = battleLogList == null ? 0 : battleLogList.Count;
                for (int i = 0; i < size; i++)
                {
                    var log = battleLogList[i];
                    // Records are split only on isAttacker, and each list keeps the order of the
                    // model's array.
                    if (log.isAttacker)
                    {
                        attBattleLogList.Add(log);
                    }

                    else
                    {
                        defBattleLogList.Add(log);
                    }
                }
                // Counts are set on both views even when one is hidden, so switching toggles needs
                // no rebuild.
                attckLoopListView.SetListItemCount(attBattleLogList.Count, true);
                attckLoopListView.RefreshAllShownItem();
                defLoopListView.SetListItemCount(defBattleLogList.Count, true);
                defLoopListView.RefreshAllShownItem();
            }
            // Attack is checked before defence. If both toggles report on, the defence subtitle
            // and empty state are the ones left showing.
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
            // The mask ranges are cleared and ApplicationCMD_BalanceBattleLog is sent before
            // Dispose releases the window.
            uiMaskAttack.ClearRange();
            uiMaskDefence.ClearRange();
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_BalanceBattleLog);
            base.Dispose();
        }

        void InitUIWidget()
        {
            this.GameButton_Tip = FindChildComponent<GameButton>("Image_Bg/GameButton_Tip");
            this.GameButton_Close = FindChildComponent<GameButton>("Image_Bg/gameButton_Close");
            this.GameButton_OK = FindChildComponent<GameButton>("Image_Bg/gameButton_Next");
            this.attckLoopListView = FindChildComponent<LoopListView2>("Image_Bg/Attack_List");
            this.defLoopListView = FindChildComponent<LoopListView2>("Image_Bg/Def_List");
            this.attackToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Attack");
            this.defToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Def");
            this.emptyObj = FindChild("Image_Bg/LogEmpty");
            this.Text_Desc = FindChildComponent<TMPro.TextMeshProUGUI>("Image_Bg/text_Desc");
            // Each mask is looked up under its own list's Viewport child.
            this.uiMaskAttack = FindChildComponent<UIMask>("Viewport", attckLoopListView.gameObject);
            this.uiMaskDefence = FindChildComponent<UIMask>("Viewport", defLoopListView.gameObject);
        }


        void InitUIWidgetEvent()
        {
            this.GameButton_Tip.onEnableClick.AddListener(OnTipUI);
            this.GameButton_Close.onEnableClick.AddListener(OnCloseUI);
            this.GameButton_OK.onEnableClick.AddListener(OnCloseUI);
            this.attackToggle.onValueChanged.AddListener(OnAttackValueChange);
            this.defToggle.onValueChanged.AddListener(OnDefValueChange);
        }

        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= attBattleLogList.Count)
            {
                return null;
            }
            // The mask is turned off while the row is built, then turned on again with a range
            // refresh so its clipping covers the new row.
            uiMaskAttack.enabled = false;
            var log = attBattleLogList[index];
            if (log == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("BalanceBattleLogItem");
            // A new wrapper is made on every fetch, so even a recycled row shows the log at this
            // index.
            var itemScript = new BalanceBattleLogItem(item.gameObject);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
            itemScript.SetData(log);
            uiMaskAttack.enabled = true;
            uiMaskAttack.RefreshRange();
            return item;
        }

        LoopListViewItem2 OnGetDefItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= defBattleLogList.Count)
            {
                return null;
            }
            // Follows the same pattern as the attack list, but reads defBattleLogList and uses the
            // defence mask.
            uiMaskDefence.enabled = false;
            var log = defBattleLogList[index];
            if (log == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("BalanceBattleLogItem");
            var itemScript = new BalanceBattleLogItem(item.gameObject);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
            itemScript.SetData(log);
            uiMaskDefence.enabled = true;
            uiMaskDefence.RefreshRange();
            return item;
        }

        private void OnAttackValueChange(bool isOn)
        {
            // Only the turn-on event acts. A toggle turning off is ignored, because the other
            // toggle's turn-on handles the switch.
            if (isOn)
            {
                battleLogType = LogType.ATTACK_TYPE;
                Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_subtitle_attack"),
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.attackNum.ToString());
                SetAttLogEmpty();
            }
        }

        public void SetAttLogEmpty()
        {
            // The attack subtitle takes attackNum from the race init data, so mSCRaceBalanceInit
            // must be loaded before this runs.
            Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_subtitle_attack"),
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.attackNum.ToString());
            // The empty marker is shared by both tabs, so each Set...Empty call sets it from its
            // own list only.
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
            // The defence subtitle uses GetDefGrade, so it also needs the log update and the
            // defence table.
            Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_subtitle_defense"), GetDefGrade());
            if (defBattleLogList.Count == 0)
            {
                emptyObj.SetActive(true);
            }
            else
            {
                emptyObj.SetActive(false);
            }
        }

        private void OnDefValueChange(bool isOn)
        {
            if (isOn)
            {
                battleLogType = LogType.DFENSE_TYPE;
                SetDefLogEmpty();
            }
        }

        public override void OnBack()
        {
            base.OnBack();
            // Back closes the window the same way as the close and OK buttons.
            OnCloseUI();
        }

        void OnCloseUI()
        {
            WindowManager.HideWindow(WindowID.WindowID_Window_BalanceMatchHistory);
        }

        //点Tip弹出界面
        void OnTipUI()
        {
            // The attack tip is fixed text. The defence tip is assembled each time from current
            // data.
            if (battleLogType == LogType.ATTACK_TYPE)
            {
                TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_attacks"),
                LanguageManager.Instance.GetLanguageText("raids_balance_match_history_description_attack"), new Vector2(-213, 512));
            }
            else
            {
                // defBattleLogList holds only non-attacker records, so this keeps the defences
                // whose isWin is false.
                var list = ListUtil.FindAll(defBattleLogList, item => { return !item.isWin && !item.isAttacker; });
                StringBuilder result = new StringBuilder(String.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_defenses")));
                // The percentage uses integer division, e.g. 3 of 8 gives 300/8 = 37. With no
                // defences it is 0, so no division happens.
                result.Append("\n")
                .Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_description_defense"),
                list != null && defBattleLogList.Count != 0 ? list.Count * 100 / defBattleLogList.Count : 0, GetDefGrade()))
                .Append("\n")
                .Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_defense_grade_info_title"))
                .Append("\n")
                .Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_defense_grade_info_description"))
                .Append("\n");
                var defArr = ConfBalanceDefence.array;
                // Adds one line per table row with win rate, level and score. A newline follows
                // every row but the last, so the text ends without a blank line.
                for (var i = 0; i < defArr.Count; i++)
                {
                    if (i < defArr.Count - 1)
                    {
                        result.Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_defense_grade_info"), defArr[i].winRate.ToString(), defArr[i].defenceLevel, defArr[i].defenceScore.ToString()))
                        .Append("\n");
                    }
                    else
                    {
                        result.Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_defense_grade_info"), defArr[i].winRate.ToString(), defArr[i].defenceLevel, defArr[i].defenceScore.ToString()));
                    }
                }
                TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText("raids_balance_match_history_defenses"), result.ToString(),
                new Vector2(-213, 164));
            }
        }

        string GetDefGrade()
        {
            var defenceArr = ConfBalanceDefence.array;
            // Falls back to the last table row's level, which needs the table to have at least one
            // row.
            string defLevel = defLevel = defenceArr[defenceArr.Count - 1].defenceLevel;
            // Looks up the row for the current defenseRatio. When Get returns null, the last row's
            // level from the fallback is kept.
            var conf = ConfBalanceDefence.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceLogUpdate.defenseRatio);
            if (conf != null)
            {
                defLevel = conf.defenceLevel;
            }
            return defLevel;
        }

        /// <summary>
        /// Records which toggle was last turned on, and only OnTipUI reads it.
        /// </summary>
        private enum LogType
        {
            ATTACK_TYPE, DFENSE_TYPE
        }

    }
}
