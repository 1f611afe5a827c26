/*
 * Shows a quest opening window for the QuestInfo passed as its data. OnInit looks up the close and
 * go buttons and the title widgets, OnData casts the data to QuestInfo, and OnOpen subscribes the
 * buttons and fills in the title. Go closes the window, posts a quest-mask notification and enters
 * the quest screen, while Close only hides the window. OnClose unsubscribes, clears the widget
 * references and disposes the window.
 */
using TMPro;
using UnityEngine.UI;

namespace Hot_Project
{
	public class Window_AnniversaryQuestOpenScript : UIWindow
	{
		//Script generated begin	
		private GameButton		GameButton_Close				;
		private TextMeshProUGUI		Text_Title				;
		private Image		Image_Title				;
		private GameButton		GameButton_Go				;
		//Script generated end	
		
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
			// The references are cleared only after RemoveListener, which still needs the buttons
			// to detach the handlers.
			GameButton_Close                 = null;
			Text_Title                 = null;
			Image_Title                 = null;
			GameButton_Go                 = null;
			base.Dispose();
		}

		private void Init()
		{
			GameButton_Close                 = FindChildComponent<GameButton>("GameButton_Close");
			Text_Title                 = FindChildComponent<TMPro.TextMeshProUGUI>("Title/Text");
			Image_Title                 = FindChildComponent<Image>("Title");
			GameButton_Go                    = FindChildComponent<GameButton>("GameButton_Go");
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
			// Null data leaves m_QuestInfo null, and UpdateView then leaves the title untouched;
			// data of any other type throws on this cast.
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
                // The configured gradient and outline apply only to FamilyQuest entries that have
                // a month show config. Other quests keep the default title style but still get the
                // background colour.
                if (m_QuestInfo.MainType == QuestMainType.FamilyQuest && m_QuestInfo.ConfMonthShow != null)
                {
                    // nameColor1 fills the top two corners and nameColor2 the bottom two.
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
			}
		}

		private void HideWindow()
		{
			WindowManager.HideWindow(HotWindowType.Window_AnniversaryQuestOpen);
		}

		private void OnCloseClick()
		{
			HideWindow();
		}

		private void OnGoClick()
		{
			// Hides first, so this window is gone before the notification is posted and the quest
			// screen is entered.
			HideWindow();  
			NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
			JumpManager.Instance.EnterQuestScreen(true,0,0,false);
		}

		private QuestInfo m_QuestInfo;
	}
}
