/*
 * Shows a rules dialog with three tabs (global, tournament and balance), and all of its text comes
 * from LanguageManager. OnInit finds the widgets and wires the listeners. OnOpen rebuilds the
 * three texts and loads the text of whichever tab's toggle is on into a single BalanceRuleItem on
 * the scroll content. When a toggle turns on, it swaps that item's text and passes RefreshContent
 * along as the callback that resets the scroll position. The close button, the OK button and
 * OnBack all hide the window through WindowManager.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System.Text;
using msg;

namespace Hot_Project
{
    public class Window_BalanceRule: UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        private PvpBattleLogItemScript pvpBattleLogItemScript;
        private ScrollRect scrollRect;
        private Toggle globalToggle;
        private Toggle tournamentToggle;
        private Toggle balanceToggle;
        private string globalContentRemain;
        private string tournamentContentRemain;
        private string balanceContentRemain;
        private BalanceRuleItem ruleItem;
        private LogType battleLogType;
        /// <summary>
        /// Widgets must be found before listeners are added, because InitUIWidgetEvent dereferences
        /// the fields that InitUIWidget fills.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // The three texts are rebuilt on every open rather than once in OnInit, so a reopened
            // window picks up the language text current at that moment.
            globalContentRemain = GetGlobalRules();
            tournamentContentRemain = GetTournamentRules();
            balanceContentRemain = GetBalanceRules();

            // These checks are not exclusive. If more than one toggle reports on, each later
            // SetData call replaces the earlier one, so balance wins over tournament and
            // tournament over global. If none is on, the item keeps whatever it showed before.
            if (globalToggle.isOn)
            {
                ruleItem.SetData(globalContentRemain, RefreshContent);
            }
            if (tournamentToggle.isOn)
            {
                ruleItem.SetData(tournamentContentRemain, RefreshContent);
            }
            if (balanceToggle.isOn)
            {
                ruleItem.SetData(balanceContentRemain, RefreshContent);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            Dispose();
        }
        private void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("Image_Bg/gameButton_Close");
            GameButton_OK = FindChildComponent<GameButton>("Image_Bg/gameButton_Next");

            scrollRect = FindChildComponent<ScrollRect>("Image_Bg/LoopListView");
            // One BalanceRuleItem, bound to the scroll content object, shows all three rule texts,
            // and switching tabs replaces its data rather than switching between items.
            ruleItem = BalanceRuleItem.GetByComponent(scrollRect.content.gameObject);

            globalToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Glabal");
            tournamentToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Tournament");
            balanceToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Balance");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseUI);
            GameButton_OK.onEnableClick.AddListener(OnCloseUI);

            globalToggle.onValueChanged.AddListener(OnGlobalValueChange);
            tournamentToggle.onValueChanged.AddListener(OnTournamentValueChange);
            balanceToggle.onValueChanged.AddListener(OnBalanceValueChange);
        }

        /// <summary>
        /// Setting anchoredPosition to zero moves the content back to its anchored origin. The
        /// Vector3 converts implicitly to Vector2, and its z is dropped.
        /// </summary>
        public void RefreshContent()
        {
            scrollRect.content.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        }

        void OnGlobalValueChange(bool isOn)
        {
            // Only a call with true reloads the text. A call with false is ignored, so turning a
            // tab off never clears or changes what is shown.
            if (isOn)
            {
                ruleItem.SetData(globalContentRemain, RefreshContent);
            }
        }

        void OnTournamentValueChange(bool isOn)
        {
            if (isOn)
            {
                ruleItem.SetData(tournamentContentRemain, RefreshContent);
            }
        }

        void OnBalanceValueChange(bool isOn)
        {
            if (isOn)
            {
                ruleItem.SetData(balanceContentRemain, RefreshContent);
            }
        }

        public override void OnBack()
        {
            base.OnBack();
            OnCloseUI();
        }

        /// <summary>
        /// The close button, the OK button and OnBack all route here, so hiding always goes through
        /// WindowManager with this window's type.
        /// </summary>
        private void OnCloseUI()
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCERULE);
        }

        private string GetGlobalRules()
        {
            return LanguageManager.Instance.GetLanguageText("raids_tournament_rules");
        }

        private string GetTournamentRules()
        {
            // The special-rules text is passed through unchanged as the first format argument; the
            // builder only holds it.
            StringBuilder isTournamentNoBan = new StringBuilder(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_special_rules"));
            StringBuilder starMaxLv = new StringBuilder();
            // The rarity lines go in order 8★, then 7★, then 6★, each labelled with its stars and
            // separated by a newline. This text is appended to a builder that starts empty.
            starMaxLv
            .Append("8★：").Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity8")).Append("\n")
            .Append("7★：").Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity7")).Append("\n")
            .AppendFormat("6★：").Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity6"));
            // The element lines are the all-elements line followed by one line each for blue,
            // green, purple, red and yellow. Unlike the star lines, every element line ends with a
            // newline, including the last.
            StringBuilder elementLimit = new StringBuilder(LanguageManager.Instance.GetLanguageText("team_element_requirements.all_elements_1")).Append("\n");
            elementLimit
            .Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_blue_1")).Append("\n")
            .Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_green_1")).Append("\n")
            .Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_purple_1")).Append("\n")
            .Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_red_1")).Append("\n")
            .Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_yellow_1")).Append("\n");
            // The localized template receives the special-rules text as {0}, the star limits as
            // {1} and the element limits as {2}. A template that references a higher index makes
            // string.Format throw FormatException.
            return string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rules_modifiers_all"), isTournamentNoBan.ToString(), starMaxLv.ToString(), elementLimit.ToString());
        }

        private string GetBalanceRules()
        {
            return LanguageManager.Instance.GetLanguageText("raids_balance_match_rules");
        }

        enum LogType
        {
            ATTACK_TYPE,
            DFENSE_TYPE 
        }
    }
}
