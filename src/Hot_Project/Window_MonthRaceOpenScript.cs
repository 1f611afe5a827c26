/*
 * Shows a quest popup whose title is the quest's name, coloured from the quest's month display
 * config for month-race quests. OnInit finds the child widgets, OnData casts the passed Data to
 * QuestInfo, and OnOpen binds the buttons and paints the title, so data must arrive before
 * opening. Close unbinds the buttons and drops the widget references. Go hides the popup, sends a
 * notification and enters the quest screen.
 */
using UnityEngine;

namespace Hot_Project
{
	public class Window_MonthRaceOpenScript : UIWindow
	{
		private GameButton GameButton_Close;
		private TMPro.TextMeshProUGUI Text_Title;
		private UnityEngine.UI.Image Image_Title;
		private GameButton GameButton_Go;

		private QuestInfo m_QuestInfo;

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

			// RemoveListener above still needs these references, so they are cleared only after it
			// runs.
			GameButton_Close = null;
			Text_Title = null;
			Image_Title = null;
			GameButton_Go = null;

			Dispose();
		}

		private void Init()
		{
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			Text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Title/Text");
			Image_Title = FindChildComponent<UnityEngine.UI.Image>("Title");
			GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
		}

		private void InitData()
		{

		}

		private void AddListener()
		{
			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Go.onEnableClick.AddListener(OnGoClick);
		}

		private void RemoveListener()
		{
			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Go.onEnableClick.RemoveListener(OnGoClick);
		}

		private void OpenData()
		{
			// A null Data leaves m_QuestInfo null, and UpdateView then leaves the title as it was.
			m_QuestInfo = (QuestInfo)Data;
			UpdateData();
		}

		private void UpdateData()
		{

		}

		private void UpdateView()
		{
			if (m_QuestInfo != null)
			{
				Text_Title.text = m_QuestInfo.Name;

				if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_QuestInfo.ConfMonthShow != null)
				{
					// Both top corners take nameColor1 and both bottom corners take nameColor2,
					// which gives a top-to-bottom gradient.
					Text_Title.colorGradient = new TMPro.VertexGradient(
						CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
						CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
					Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
				}
				Image_Title.color = m_QuestInfo.TitleBackColor;
			}
		}

		private void HideWindow()
		{
			WindowManager.HideWindow(WindowID.WindowID_MonthRaceOpen);
		}

		private void OnCloseClick()
		{
			HideWindow();
		}

		private void OnGoClick()
		{
			HideWindow();
			NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
			Singleton<JumpManager>.Instance.EnterQuestScreen(true);
		}
	}
}
