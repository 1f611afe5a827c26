
/*
 * Shows the score breakdown and rewards after a month-race level, then sends the player on to
 * replay or to the race info window. OnData unpacks a Param struct and looks up the level by
 * LevelId through QuestMapModel. OnOpen binds four buttons and renders the titles, the score rows,
 * the stored total score and the reward list. Replay, Next and Back first show a pending level-up
 * window with the continuation attached, then play the quest's end plot before leaving. HideWindow
 * re-enters the quest screen before this window is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using TMPro;

namespace Hot_Project
{
	public class Window_MonthRaceResultScript : UIWindow
	{
		/// <summary>
		/// Data holds this struct boxed, and OpenData unboxes a copy, so later edits such as
		/// clearing IsEffect change only this window's copy.
		/// </summary>
		public struct Param
		{
			public QuestInfo QuestInfo;
			public int LevelId;
			public msg.DDropInfo DropInfo;
			public int enemyDefeated;
			public int timeBonus;
			public int matchBonus;
			public int healthBonus;
			public int ContinuePenalty;
			public bool IsEffect;
		}

		private TextMeshProUGUI Text_Title;
		private Image Image_Title;
		private TextMeshProUGUI Text_Name;
		private TextMeshProUGUI Text_EnemiesDefeated;
		private TextMeshProUGUI Text_TimeBonus;
		private TextMeshProUGUI Text_MatchBonus;
		private TextMeshProUGUI Text_HealthBonus;
		private TextMeshProUGUI Text_ContinuePenalty;
		private TextMeshProUGUI Text_ContinuePenalty1;
		private TextMeshProUGUI Text_TotalScore;
		private GameObject Rect_IsNewScore;
		private GameObject Rect_RewardsContent;
		private BoxRewardScript RewardScript;
		private GameButton GameButton_EffectBg;
		private GameObject Rect_NoReward;

		private GameButton GameButton_Replay;
		private GameButton GameButton_Next;
		private GameButton GameButton_FeedBack;

		private Param m_Param;
		private QuestInfo m_QuestInfo;
		private QuestLevelInfo m_QuestLevelInfo;
		private msg.DDropInfo m_DropInfo;

		protected override void OnInit()
		{
			base.OnInit();
			Init();
			InitData();
		}

		protected override void OnData()
		{
			base.OnData();
			OpenData();
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			AddListener();
			UpdateView();
		}

		protected override void OnClose()
		{
			base.OnClose();
			RemoveListener();
		}

		public override void OnBack()
		{
			base.OnBack();

			// Back behaves exactly like Next, including the level-up check and the end plot.
			OnNextClick();
		}

		private void Init()
		{
			GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");

			Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
			Image_Title = FindChildComponent<Image>("Rect_Top/Title");
			Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Name/Text");
			Text_EnemiesDefeated = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item1/Value");
			Text_TimeBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item2/Value");
			Text_MatchBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item3/Value");
			Text_HealthBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item4/Value");
			Text_ContinuePenalty = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item5/Value");
			Text_ContinuePenalty1 = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item5/Value1");
			Text_TotalScore = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Value");
			Rect_IsNewScore = FindChild("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Title");
			Rect_RewardsContent = FindChild("Rect_Rewards/Content/Scroll View/Viewport/Content");

			RewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Scroll View");
			GameButton_EffectBg = FindChildComponent<GameButton>("Rect_Rewards/Content/GameButton_EffectBg");
			Rect_NoReward = FindChild("Rect_Rewards/Content/NoReward");

			GameButton_Replay = FindChildComponent<GameButton>("GameButton_Replay");
			GameButton_Next = FindChildComponent<GameButton>("GameButton_Next");
		}

		private void InitData()
		{

		}

		private void AddListener()
		{
			GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
			GameButton_EffectBg.onEnableClick.AddListener(OnAwardEffectClick);
			GameButton_Replay.onEnableClick.AddListener(OnReplayClick);
			GameButton_Next.onEnableClick.AddListener(OnNextClick);
		}

		private void RemoveListener()
		{
			GameButton_FeedBack.onEnableClick.RemoveListener(OnClickFeedBack);
			GameButton_EffectBg.onEnableClick.RemoveListener(OnAwardEffectClick);
			GameButton_Replay.onEnableClick.RemoveListener(OnReplayClick);
			GameButton_Next.onEnableClick.RemoveListener(OnNextClick);
		}

		private void OpenData()
		{
			m_Param = (Param)Data;
			m_QuestInfo = m_Param.QuestInfo;
			// If this lookup yields null, the name row is not set, the total score stays 0,
			// DoReplay does nothing, and DoNext opens the info window without the plot.
			m_QuestLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(m_Param.LevelId);
			m_DropInfo = m_Param.DropInfo;
			UpdateData();
		}

		private void UpdateData()
		{

		}

		private void UpdateView()
		{
			// The switch shows or hides the parent of the feedback button, so the whole feedback
			// row toggles.
			if(HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch == true)
			{
				GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
			}
			if (m_QuestInfo != null)
			{
				Text_Title.text = m_QuestInfo.Name;

				if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_QuestInfo.ConfMonthShow != null)
				{
					Text_Title.colorGradient = new TMPro.VertexGradient(
						CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
						CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
					Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
				}
				Image_Title.color = m_QuestInfo.TitleBackColor;
			}

			if (m_QuestLevelInfo != null)
			{
				// Difficult 1 selects the rare text and 2 the epic text; any other value,
				// including 0, falls through to the legendary text.
				var difficult = m_QuestLevelInfo.Difficult == 1 ? LanguageManager.Instance.GetLanguageText("special_team_rare_txt_001") :
								m_QuestLevelInfo.Difficult == 2 ? LanguageManager.Instance.GetLanguageText("special_team_epic_txt_001") :
								LanguageManager.Instance.GetLanguageText("special_team_legendary_txt_001");
				Text_Name.text = string.Format("{0} - {1}", difficult, m_QuestLevelInfo.Name);
			}
			// N0 adds group separators and drops decimals using the current culture, for example
			// 12345 becomes 12,345 under an English culture.
			Text_EnemiesDefeated.text = $"{m_Param.enemyDefeated:N0}";
			Text_TimeBonus.text = $"{m_Param.timeBonus:N0}";
			Text_MatchBonus.text = $"{m_Param.matchBonus:N0}";
			Text_HealthBonus.text = $"{m_Param.healthBonus:N0}";
			// Only one of the two penalty texts is active: a penalty of 500 shows "-500" in Value,
			// and 0 or less shows Value1 instead.
			Text_ContinuePenalty.text = $"-{m_Param.ContinuePenalty:N0}";
			Text_ContinuePenalty.gameObject.SetActive(m_Param.ContinuePenalty > 0);
			Text_ContinuePenalty1.gameObject.SetActive(m_Param.ContinuePenalty <= 0);

			// The total comes from the quest's stored pass score, not from adding up the Param
			// bonuses. Missing info or a missing pass score gives 0 with the new-score mark
			// hidden.
			var totalScore = 0;
			var isNewScore = false;
			if (m_QuestInfo != null && m_QuestLevelInfo != null)
			{
				MonthLevelPassScore passScore = m_QuestInfo.GetMonthLevelPassScore(m_QuestLevelInfo.Id);
				if (passScore != null)
				{
					totalScore = passScore.CurScore;
					isNewScore = passScore.IsNewScore;
				}
			}
			// A negative stored score is shown as 0.
			totalScore = totalScore <= 0 ? 0 : totalScore;
			Text_TotalScore.text = $"{totalScore.ToString("N0")}";
			Rect_IsNewScore.SetActive(isNewScore);

			RefreshRewardContent();
		}

		private void RefreshRewardContent()
		{
			Rect_NoReward.SetActive(m_DropInfo == null);
			// Old reward items are cleared before each refill so that they do not pile up.
			UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);

			if (m_DropInfo != null)
			{
				// With IsEffect set, rewards fill in through a coroutine, and the visible
				// background button lets the player skip it. Otherwise any running fill is stopped
				// and everything is shown at once through the same call the skip uses.
				if (m_Param.IsEffect)
				{
					GameButton_EffectBg.gameObject.SetActive(true);
					StartCoroutine(RewardScript.RefreshAllContent(m_DropInfo));
				}
				else
				{
					GameButton_EffectBg.gameObject.SetActive(false);
					StopAllCoroutine();
					RewardScript.OnClickButtonEffectBg(m_DropInfo);
				}
			}
		}

		private void HideWindow()
		{
			Singleton<JumpManager>.Instance.EnterQuestScreen(false);
			WindowManager.HideWindow(WindowID.WindowID_MonthRaceResult);
		}

		private void OnClickFeedBack()
        {
			WindowManager.ShowWindow(HotWindowType.Window_BattleFeedBack, null);
        }

		private void OnAwardEffectClick()
		{
			// Skipping hides the tap layer and stops the fill coroutine before showing all rewards
			// at once, so the animated and instant fills never run together.
			GameButton_EffectBg.gameObject.SetActive(false);

			StopAllCoroutine();
			if (m_DropInfo != null)
			{
				RewardScript.OnClickButtonEffectBg(m_DropInfo);
			}
		}

		private void OnReplayClick()
		{
			if (PlayerModel.Instance.IsLevelUp)
			{
				// The flag is cleared before the level-up window opens, so it shows only once;
				// that window then runs DoReplay.
				PlayerModel.Instance.IsLevelUp = false;
				var param = new Window_PlayerLevelUpScript.Param();
				param.DoNext = DoReplay;
				WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, param);
			}
			else
			{
				DoReplay();
			}
		}

		private void DoReplay()
		{
			// If either piece of info is missing, nothing happens and the window stays open.
			if (m_QuestInfo != null && m_QuestLevelInfo != null)
			{
				m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () => 
				{ 
					WindowMonthRaceResult();
				});
			}
		}

		private void WindowMonthRaceResult()
        {
			HideWindow();
			// IsEffect is cleared before m_Param is passed on, so any result window later built
			// from this copy shows its rewards without the animation.
			m_Param.IsEffect = false;
			HotSingleton<QuestMapModel>.Instance.WindowEditTeamByCondition(WindowID.WindowID_MonthRaceResult, m_Param, m_QuestInfo.Id, m_Param.LevelId);

			// Both message queues are checked after the window switch, as in WindowMonthRaceInfo.
			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.TipOpenEntry);
			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.ActivityEntry);
		}

		private void OnNextClick()
		{
			if (PlayerModel.Instance.IsLevelUp)
			{
				PlayerModel.Instance.IsLevelUp = false;
				var param = new Window_PlayerLevelUpScript.Param();
				param.DoNext = DoNext;
				WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, param);
			}
			else
			{
				DoNext();
			}
		}

		private void DoNext()
        {
			// Without level info the end plot is skipped.
			if (m_QuestInfo != null && m_QuestLevelInfo == null)
			{
				WindowMonthRaceInfo();
			}
			else if (m_QuestInfo != null)
			{
				// This branch is reached only when m_QuestLevelInfo is set, so Difficult can be
				// read here; with a null m_QuestInfo neither branch runs.
				m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () =>
				{
					WindowMonthRaceInfo();
				});
			}
		}

		private void WindowMonthRaceInfo()
        {
			// HideWindow enters the quest screen first, and then the info window opens with the
			// same QuestInfo.
			HideWindow();
			WindowManager.ShowWindow(WindowID.WindowID_MonthRaceInfo, m_QuestInfo);

			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.TipOpenEntry);
			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.ActivityEntry);
		}
	}
}
