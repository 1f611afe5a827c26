/*
 * Shows the tournament rules in a scroll view, switching between a general rule text and a
 * tournament-specific text with two toggles. OnOpen builds both texts from localized strings and
 * hands the one whose toggle is on to the TournamentRuleItem on the scroll content. Later toggle
 * changes swap the text. Each SetData call passes RefreshContent, which resets the content's
 * anchored position to zero. The close button, the OK button and the back action all hide the
 * window.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
	public class Window_TournamentRule : UIWindow
	{
		private enum LogType
		{
			ATTACK_TYPE,
			DFENSE_TYPE
		}

		private GameButton GameButton_Close;

		private GameButton GameButton_OK;

		private PvpBattleLogItemScript pvpBattleLogItemScript;

		private ScrollRect scrollRect;

		private Toggle globalToggle;

		private Toggle tournamentToggle;

		private string globalContentRemain;

		private string tournamentContentRemain;

		private TournamentRuleItem ruleItem;

		private LogType battleLogType;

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
			// Both texts are rebuilt on every open. If both toggles are on, the tournament text is
			// set last and is the one shown.
			globalContentRemain = GetGlobalRules();
			tournamentContentRemain = GetTournamentRules();
			if (globalToggle.isOn)
			{
				ruleItem.SetData(globalContentRemain, RefreshContent);
			}
			if (tournamentToggle.isOn)
			{
				ruleItem.SetData(tournamentContentRemain, RefreshContent);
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
			ruleItem = scrollRect.content.GetComponent<TournamentRuleItem>();
			globalToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Glabal");
			tournamentToggle = FindChildComponent<Toggle>("Image_Bg/Toggle_Group/Viewport/Content/Toggle_Tournament");
		}

		private void InitUIWidgetEvent()
		{
			GameButton_Close.onEnableClick.AddListener(OnCloseUI);
			GameButton_OK.onEnableClick.AddListener(OnCloseUI);
			globalToggle.onValueChanged.AddListener(OnGlobalValueChange);
			tournamentToggle.onValueChanged.AddListener(OnTournamentValueChange);
		}

		/// <summary>
		/// Passed as the callback to ruleItem.SetData. It puts the content's anchored position back
		/// at zero so new text is viewed from the content's origin.
		/// </summary>
		public void RefreshContent()
		{
			scrollRect.content.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		}

		/// <summary>
		/// Reacts only to a toggle turning on. The toggle turning off makes no change, so the text
		/// already set stays until another one is chosen.
		/// </summary>
		private void OnGlobalValueChange(bool isOn)
		{
			if (isOn)
			{
				ruleItem.SetData(globalContentRemain, RefreshContent);
			}
		}

		private void OnTournamentValueChange(bool isOn)
		{
			if (isOn)
			{
				ruleItem.SetData(tournamentContentRemain, RefreshContent);
			}
		}

		public override void OnBack()
		{
			base.OnBack();
			OnCloseUI();
		}

		private void OnCloseUI()
		{
			WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTRULE);
		}

		private string GetGlobalRules()
		{
			string result = string.Empty;
			result = LanguageManager.Instance.GetLanguageText("raids_tournament_rules");
			return result;
		}

		/// <summary>
		/// Fills the "raids_tournament_rules_modifiers_all" format with three parts: the
		/// special-rules text as {0}, the rarity list as {1} and the element list as {2}. The
		/// localized format string needs those three placeholders.
		/// </summary>
		private string GetTournamentRules()
		{
			string result = string.Empty;
			StringBuilder stringBuilder = new StringBuilder(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_special_rules"));
			StringBuilder stringBuilder2 = new StringBuilder(LanguageManager.Instance.GetLanguageText("*****"));
			// The rarity lines are joined by newlines and literal asterisk strings, and this list
			// ends without a trailing newline.
			stringBuilder2.Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity8")).Append("\n").Append("****")
				.Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity7"))
				.Append("\n")
				.AppendFormat("***")
				.Append(LanguageManager.Instance.GetLanguageText("raids_tournament_limitation_rarity6"));
			StringBuilder stringBuilder3 = new StringBuilder(LanguageManager.Instance.GetLanguageText("team_element_requirements.all_elements_1"));
			stringBuilder3.Append("\n");
			// Each element-requirement line is followed by a newline, including the last one.
			stringBuilder3.Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_blue_1")).Append("\n").Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_green_1"))
				.Append("\n")
				.Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_purple_1"))
				.Append("\n")
				.Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_red_1"))
				.Append("\n")
				.Append(LanguageManager.Instance.GetLanguageText("team_element_requirements.no_yellow_1"))
				.Append("\n");
			return string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rules_modifiers_all"), stringBuilder.ToString(), stringBuilder2.ToString(), stringBuilder3.ToString());
		}
	}
}
