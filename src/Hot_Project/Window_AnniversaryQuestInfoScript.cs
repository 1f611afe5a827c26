/*
 * Drives a full-screen window that lists the levels of one quest at one difficulty, under a header
 * of currency, token and enemy counters and a countdown. OnInit resolves every widget by path, and
 * OnData unpacks the Param into the quest and its level list and sizes the list. OnOpen subscribes
 * the buttons, the per-frame timer and the token-refresh notification, then fills the header and
 * starts the list at the first level not yet passed. The countdown is recomputed every tenth frame
 * and hides the window once the quest's end time has passed. Tapping a level opens team editing
 * while time remains, or a closed-quest dialog otherwise.
 */
using SuperScrollView;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class Window_AnniversaryQuestInfoScript : UIWindow
	{
		//Script generated begin	
		private Image		Image_Bg				;
		private Image		Image_Top_Bg				;
		private GameButton		GameButton_PveEnergy				;
		private TMPro.TextMeshProUGUI		Text_PveEnergy				;
		private Image		Image_PveEnergyIcon				;
		private GameButton		GameButton_Gem				;
		private GameButton		GameButton_GemAdd				;
		private TMPro.TextMeshProUGUI		Text_Gem				;
		private GameButton		GameButton_AnniversaryToken				;
		private Slider		Slider_SliderToken				;
		private TMPro.TextMeshProUGUI		Text_TokenNums				;
		private Image		Image_TokenIcon				;
		private GameButton		GameButton_AnniversaryEnemy				;
		private Image		Image_AnniversaryEnemyIcon				;
		private TMPro.TextMeshProUGUI		Text_AnniversaryEnemyNum				;
		private TMPro.TextMeshProUGUI		Text_Time				;
		private Image		Image_Time				;
		private Image		Image_Title				;
		private TMPro.TextMeshProUGUI		Text_Title				;
		private GameButton		GameButton_Close				;
		private RectTransform		Rect_LoopListView				;
		private LoopListView2 LoopListView2_Level				;
		//Script generated end	
		
		protected override void OnInit()
		{
			base.OnInit();
			Init();
		}
		
		protected override void OnData()
		{
			base.OnData();
			OpenData();
		}

		protected override void OnClose()
		{
			base.OnClose();
			RemoveListener();
		}

		protected override bool IsFullScreen
		{
			get
			{
				return true;
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			AddListener();
			UpdateView();
		}

		protected override void OnLaterOpen()
		{
			base.OnLaterOpen();
			// On drift-screen devices the bottom helper is fetched, or added to the view root if
			// absent, and refreshed on every later open.
			if (SDKManager.Instance.IsDriftScreen)
			{

				DriftScreenBottomHelper driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
				if (driftScreenBottomHelper == null)
				{
					driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
				}
				driftScreenBottomHelper.UpdateDrift();
			}
		}

		private void Init()
		{
			// Each path must match the window's hierarchy exactly, relative to the window root.
			Image_Bg                 = FindChildComponent<Image>("Image_Bg");
			Image_Top_Bg            = FindChildComponent<Image>("Rect_Top/Image_Bg");
			GameButton_PveEnergy    = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
			Text_PveEnergy          = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
			Image_PveEnergyIcon     = FindChildComponent<Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
			GameButton_Gem          = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
			GameButton_GemAdd       = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
			Text_Gem                = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
			GameButton_AnniversaryToken = FindChildComponent<GameButton>("Rect_Top/Rect_AnniversaryToken");
			Slider_SliderToken      = FindChildComponent<Slider>("Rect_Top/Rect_AnniversaryToken/Slider_SliderToken");
			Text_TokenNums          = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_AnniversaryToken/Text_TokenNums");
			Image_TokenIcon         = FindChildComponent<Image>("Rect_Top/Rect_AnniversaryToken/Image_TokenIcon");
			GameButton_AnniversaryEnemy = FindChildComponent<GameButton>("Rect_Top/Rect_AnniversaryEnemy");
			Image_AnniversaryEnemyIcon = FindChildComponent<Image>("Rect_Top/Rect_AnniversaryEnemy/Image_AnniversaryEnemy");
			Text_AnniversaryEnemyNum = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_AnniversaryEnemy/Image_AnniversaryEnemyBg/Text_AnniversaryEnemyNum");
			Text_Time               = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
			Image_Time              = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
			Image_Title              = FindChildComponent<Image>("Rect_Top/Title");
			Text_Title              = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Title/Text");
			GameButton_Close        = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
			// Both fields resolve the same node: UpdateLevelData resizes the RectTransform, and
			// the LoopListView2 supplies the items.
			Rect_LoopListView       = FindChildComponent<RectTransform>("Rect_Level/Scroll View");
			LoopListView2_Level     = FindChildComponent<LoopListView2>("Rect_Level/Scroll View");
		}

		private void InitLoopListView()
		{
			LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
			//增加场景预加载偏移，优化列表滑动显示新创建item的卡顿
			initParam.mDistanceForRecycle0 = 500;
			initParam.mDistanceForNew0 = 400;
			initParam.mDistanceForRecycle1 = 5600;
			initParam.mDistanceForNew1 = 5500;
			initParam.mItemDefaultWithPaddingSize = 30;
			// The list is initialised only once; later opens skip InitListView and only scroll. A
			// count of -1 leaves the length open-ended, so OnLevelItemByIndex marks the end of the
			// list.
			if (!LoopListView2_Level.isListViewInited)
			{
				LoopListView2_Level.InitListView(-1, OnLevelItemByIndex, initParam);
			}
			// Scrolls so that the first unpassed level, or the last fought one, sits at offset 0.
			LoopListView2_Level.MovePanelToItemIndex(GetUnPassLevelIndex(), 0);
		}

		private void OpenData()
		{
			// Data must be a Param; any other type throws on this cast.
			m_Param = (Param)Data;
			m_QuestInfo = m_Param.QuestInfo;
			m_Difficulty = m_Param.Difficulty;
			Dictionary<int, List<QuestLevelInfo>> questLevelInfoDict = m_QuestInfo.GetQuestLevelInfoDict(out m_LevelIndex, m_Difficulty);
			// If there is no entry for this difficulty, TryGetValue sets m_QuestLevelInfos to
			// null. UpdateLevelData, OnLevelItemByIndex and GetUnPassLevelIndex all check for that
			// null.
			questLevelInfoDict.TryGetValue(m_Difficulty, out m_QuestLevelInfos);

			// Records, under a fixed key, the id of the last quest this window was opened for,
			// writing only when the id changes.
			int orgLastId = PlayerPrefs.GetInt("Window_AnniversaryQuest_OpenData", 0);
			if (orgLastId != m_QuestInfo.Id)
			{
				PlayerPrefs.SetInt("Window_AnniversaryQuest_OpenData", m_QuestInfo.Id);
			}

			UpdateData();
		}

		private void UpdateData()
		{
			UpdateLevelData();
		}

		private void UpdateLevelData()
		{
			if (m_QuestLevelInfos != null)
			{
				float height = 0;
				float height2 = 0;
				// Up to m_MaxCount (6) levels are shown without scrolling: the ScrollRect and the
				// list view are disabled, and the rect is shrunk to the rows' height and centred
				// inside the 1560 area.
				if (m_QuestLevelInfos.Count <= m_MaxCount)
				{
					LoopListView2_Level.GetComponent<ScrollRect>().enabled = false;
					LoopListView2_Level.GetComponent<ScrollRect>().horizontal = false;
					LoopListView2_Level.GetComponent<ScrollRect>().vertical = false;
					height = 1560;
					height2 = height;
					if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
					{
						height2 = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution.y - 1920 + height;
						if (SDKManager.Instance.IsDriftScreen)
						{
							string[] info = SDKManager.Instance.SafeArea().Split('&');
							height2 -= System.Convert.ToInt32(info[0]);
						}
					}
					// Three or fewer levels use the taller row: 2 levels give 2 × 240 = 480 and an
					// offset of -(1560 - 480) × 0.5 = -540. Four to six levels use 200 each,
					// capped at 1560: 5 levels give 1000 and an offset of -280.
					if (m_QuestLevelInfos.Count <= m_MinCount)
					{
						height2 = m_QuestLevelInfos.Count * m_MaxHeight;
					}
					else
					{
						height2 = m_QuestLevelInfos.Count * m_MinHeight >= height ? height : (m_QuestLevelInfos.Count * m_MinHeight);
					}
					LoopListView2_Level.enabled = false;
					Rect_LoopListView.anchoredPosition = new Vector2(Rect_LoopListView.anchoredPosition.x, -(height - height2) * 0.5f);
					Rect_LoopListView.sizeDelta = new Vector2(Rect_LoopListView.sizeDelta.x, height2);
				}
				else
				{
					// More than six levels scroll vertically only: the list view is enabled and
					// the rect is pinned at offset 0 with the full available height.
					LoopListView2_Level.GetComponent<ScrollRect>().enabled = true;
					LoopListView2_Level.GetComponent<ScrollRect>().horizontal = false;
					LoopListView2_Level.GetComponent<ScrollRect>().vertical = true;
					height = 1560;
					height2 = height;
					if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
					{
						// Adds the canvas reference height's difference from 1920 to 1560, so a
						// reference height of 2160 gives 1800. On drift screens, the first
						// '&'-separated field of the safe-area string is then subtracted.
						height2 = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution.y - 1920 + height;
						if (SDKManager.Instance.IsDriftScreen)
						{
							string[] info = SDKManager.Instance.SafeArea().Split('&');
							height2 -= System.Convert.ToInt32(info[0]);
						}
					}
					LoopListView2_Level.enabled = true;
					Rect_LoopListView.anchoredPosition = new Vector2(Rect_LoopListView.anchoredPosition.x, 0);
					Rect_LoopListView.sizeDelta = new Vector2(Rect_LoopListView.sizeDelta.x, height2);
				}
			}
		}

		/// <summary>
		/// Holds the levels for the chosen difficulty; OpenData replaces this list, possibly with
		/// null.
		/// </summary>
		List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();
		/// <summary>
		/// Up to m_MinCount rows get m_MaxHeight each and up to m_MaxCount rows get m_MinHeight
		/// each. Every item is sized m_MinWidth by m_MinHeight.
		/// </summary>
		private int m_MinCount = 3;
		private float m_MinWidth = 880;
		private float m_MinHeight = 200;
		private int m_MaxCount = 6;
		private float m_MaxWidth = 880;
		private float m_MaxHeight = 240;

		private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
		{
			// Returning null for any index outside the list tells the open-ended list view where
			// the levels end.
			if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
			{
				return null;
			}
			LoopListViewItem2 item = listView.NewListViewItem("Rect_Item");
			MonoSkin monoSkin = item.GetComponent<MonoSkin>();
			QuestActiveLevelItemScript script = null;
			// A reused pooled item keeps its script in the MonoSkin's bindData, so it is rebound
			// instead of getting a second wrapper.
			if (monoSkin != null && monoSkin.bindData is QuestActiveLevelItemScript)
			{
				script = monoSkin.bindData as QuestActiveLevelItemScript;
			}
			else
			{
				script = new QuestActiveLevelItemScript(item.gameObject);
			}
			QuestLevelInfo questLevelInfo = m_QuestLevelInfos[index];
			// The last-level flag is true only for the final index. The lambda captures this row's
			// level, so each row reports its own level when tapped.
			script.SetData(m_QuestInfo, questLevelInfo, index == m_QuestLevelInfos.Count - 1, false, () =>
			{
				OnClickQuestItem(questLevelInfo);
			});
			script.SetSizeDelta(new Vector2(m_MinWidth, m_MinHeight));
			script.SetPoint(1);
			script.SetPivot(0.5f);
			script.SetAutoAdjust(true);
			return item;
		}

		private int GetUnPassLevelIndex()
		{
			int unPassLevelIndex = 0;
			if (m_QuestLevelInfos == null)
			{
				return unPassLevelIndex;
			}

			// 有关卡未满星的时候，默认选中
			for (unPassLevelIndex = 0; unPassLevelIndex < m_QuestLevelInfos.Count; unPassLevelIndex++)
			{
				var levelInfo = m_QuestLevelInfos[unPassLevelIndex];
				// A null entry counts as not passed and stops the scan. For example, states Pass,
				// Pass, then anything else gives index 2. An empty list ends the loop at 0, goes
				// to GetLastFightLevel and yields 0.
				if (levelInfo == null || levelInfo.GetLevelState(m_QuestInfo) != QuestLevelState.Pass)
				{
					break;
				}
			}

			// 关卡全部满星的时候，选中上次战斗的关卡
			if (unPassLevelIndex >= m_QuestLevelInfos.Count)
			{
				unPassLevelIndex = GetLastFightLevel();
			}

			return unPassLevelIndex;
		}

		private int GetLastFightLevel()
		{
			// The stored last fought level id is matched against this list; when it is not among
			// these levels, index 0 is used.
			int lastFightLevelId = HotSingleton<QuestMapModel>.Instance.lastAnniversaryQuestFightLevel;
			int lastFightLevelIndex = 0;
			for (int i = 0; i < m_QuestLevelInfos.Count; i++)
			{
				if (m_QuestLevelInfos[i] != null && m_QuestLevelInfos[i].Id == lastFightLevelId)
				{
					lastFightLevelIndex = i;
					break;
				}
			}
			return lastFightLevelIndex;
		}

		private void AddListener()
		{
			// This list must mirror RemoveListener, since OnOpen adds each handler and OnClose
			// removes it. A handler left out there would keep the timer calling into a closed
			// window.
			GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
			GameButton_Gem.onEnableClick.AddListener(OnGemClick);
			GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
			GameButton_AnniversaryToken.onEnableClick.AddListener(OnAnniversaryTokenClick);
			GameButton_AnniversaryEnemy.onEnableClick.AddListener(OnAnniversaryEnemyClick);
			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			RunTimer.Instance.OnUpdate += OnUpdate;
			// A token refresh broadcast only re-reads the gem count.
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
		}

		private void RemoveListener()
		{
			GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
			GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
			GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
			GameButton_AnniversaryToken.onEnableClick.RemoveListener(OnAnniversaryTokenClick);
			GameButton_AnniversaryEnemy.onEnableClick.RemoveListener(OnAnniversaryEnemyClick);
			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			RunTimer.Instance.OnUpdate -= OnUpdate;
			NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
		}

		private void OnPveEnergyClick()
		{
			// Each tip is anchored 0.7 world units below its button; the gem, token and enemy tips
			// are also shifted 0.4 to the left.
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f), 1);
		}

		private void OnGemClick()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f), 1);
		}

		private void OnGemAddClick()
		{
			// Opens the gem shop through WindowMemoryManager, passing this window's type and data
			// along with the shop parameters.
			WindowMemoryManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param { OpenShopType = OpenShopType.Gem });
		}

		private void OnAnniversaryTokenClick()
		{
			ConfConstants confConstants = ConfConstants.Get("SPECIAL_MONSTER_DROP");
			// Each lookup step bails out silently: a missing constant, a missing value, or no item
			// for the first comma-separated id. int.Parse throws if that first field is not an
			// integer.
			if (confConstants == null || confConstants.value == null) return;
			List<string> HeroInfo = new List<string>(confConstants.value.Split(new char[1] { ',' }));
			if (HeroInfo.Count <= 0) return;
			ConfItem confItem = ConfItem.Get(int.Parse(HeroInfo[0]));
			if (confItem == null) return;
			var tokenNum = ItemModel.Instance.GetNumByID(confItem.sn);
			// The tip text is formatted with the current token count.
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_AuspiciousDragon"), LanguageManager.Instance.GetLanguageText("ui_tips_content_AuspiciousDragon", tokenNum), new Vector2(GameButton_AnniversaryToken.transform.position.x - 0.4f, GameButton_AnniversaryToken.transform.position.y - 0.7f), 1);
		}

		private void OnAnniversaryEnemyClick()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_AnniversaryEnemy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_AnniversaryEnemy"), new Vector2(GameButton_AnniversaryEnemy.transform.position.x - 0.4f, GameButton_AnniversaryEnemy.transform.position.y - 0.7f), 1);
		}

		private void OnCloseClick()
		{
			HideWindow();
		}

		private void OnUpdate()
		{
			//每10帧更新一次结束时间
			if (Time.frameCount % 10 != 0) { return; }
			SetEndTime();
		}

		private void InitTokenUI()
		{
			Text_Gem.text = PlayerModel.Instance.Gem.ToString();
		}

		private void InitAnniversaryTokenUI()
		{
			ConfConstants confConstants = ConfConstants.Get("SPECIAL_MONSTER_DROP");
			if (confConstants != null && confConstants.value != null)
			{
				List<string> HeroInfo = new List<string>(confConstants.value.Split(new char[1] { ',' }));
				if (HeroInfo.Count > 0)
				{
					ConfItem confItem = ConfItem.Get(int.Parse(HeroInfo[0]));
					if (confItem != null)
					{
						var tokenNum = ItemModel.Instance.GetNumByID(confItem.sn);
						// The count is shown against a fixed 100, and the slider gets the same
						// ratio: 45 tokens give "45/100" and 0.45.
						Text_TokenNums.text = $"{tokenNum}/100";
						Image_TokenIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Bg, "Ui_encore_frame_002", m_needUnload);
						Slider_SliderToken.value = tokenNum / 100f;
					}
				}
			}
			// The remaining special-monster count comes from the quest and is set even when the
			// token config lookup fails.
			int koNum = m_QuestInfo.remainSpecialMonsterCount;
			Text_AnniversaryEnemyNum.text = LanguageManager.Instance.GetLanguageText("ui_anniversary_quest_left_monster_Num", koNum);
		}

		private void HideWindow()
		{
			WindowManager.HideWindow(HotWindowType.Window_AnniversaryQuestInfo);
			// Besides hiding the window, this broadcasts that the quest info window closed, so
			// other subscribers to that message can react.
			NotificationManager.Instance.Notify("ApplicationCMD_HIDE_QUEST_INFO");
		}

		private void UpdateView()
		{
			// Fills the header counters, then builds or rescrolls the level list, then sets the
			// title and countdown, all from the fields OpenData set.
			InitTokenUI();
			InitAnniversaryTokenUI();
			InitLoopListView();
			Text_PveEnergy.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";
			if (m_QuestInfo != null)
			{
				Image_Top_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Bg, "Ui_encore_frame_001", m_needUnload);
				// The top background is hidden if its sprite fails to load.
				Image_Top_Bg.gameObject.SetActive(Image_Top_Bg.sprite != null);
				Image_AnniversaryEnemyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Bg, "Ui_encore_frame_003", m_needUnload);
				Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.AnniversaryQuest && m_QuestInfo.ConfMonthShow != null)
                {
                    // VertexGradient takes top-left, top-right, bottom-left, bottom-right, so
                    // nameColor1 colours the top edge and nameColor2 the bottom. This styling
                    // applies only to AnniversaryQuest entries that have a month show config.
                    Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
			}
			// Runs once straight away, so the countdown appears without waiting for the
			// tenth-frame update.
			SetEndTime();
		}

		private void SetEndTime()
		{
			if (m_QuestInfo != null)
			{
				int currentTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
				// EndTime is divided by 1000 to match the timestamp's unit: an EndTime of
				// 5,000,000 with a current timestamp of 4,400 leaves 600.
				long closeTime = m_QuestInfo.EndTime / 1000;
				int remainTime = (int)(closeTime - currentTime);
				// Zero remaining time still shows the countdown. Once the value is negative, or
				// when there is no quest, the window hides itself, whether called from UpdateView
				// or from the timer.
				if (remainTime >= 0)
				{
					Image_Time.gameObject.SetActive(true);
					Text_Time.text = $"{LanguageManager.Instance.GetLanguageText("event_quest_end_time_001")}{TimeHelper.ToTimeText4(remainTime)}";
				}
				else
				{
					this.Hide();
				}
			}
			else
			{
				this.Hide();
			}
		}

		public void OnClickQuestItem(QuestLevelInfo questLevelInfo)
		{
			int currentTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
			long closeTime = m_QuestInfo.EndTime / 1000;
			int remainTime = (int)(closeTime - currentTime);
			// This check needs strictly positive time, while SetEndTime accepts zero. At exactly
			// zero seconds the countdown still shows, but a tap gets the closed-quest dialog.
			if (remainTime > 0)
			{
				// Opens team editing for this level through WindowMemoryManager with this window's
				// id and Param, pre-selecting the last PvE attack team.
				WindowMemoryManager.ShowWindow(Id, m_Param, WindowID.WindowID_EditTeam,
					new EditTeamParamMain
					{
						OpenEditTeamType = (int)Window_EditTeam.OpenEditTeamType.FromQuestInfo,
						CombatLevelsID = questLevelInfo.Id,
						teamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId,
						isFillItem = true,
						Data = m_QuestInfo
					}); 
			}
			else
			{
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                        InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),//关卡已关闭，明天再试试吧！
                        OpenType = OpenTwiceNotarizeType.EventEndRemind,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            // OK closes the dialog and this window together.
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            this.Hide();
                        }
                    }, null, -1);
            }
        }

        /// <summary>
        /// Set from Data in OpenData; its quest and difficulty are copied into the fields below,
        /// and the whole Param is passed on when team editing opens.
        /// </summary>
        private Param m_Param;
		private QuestInfo m_QuestInfo;
		private int m_LevelIndex;
		private int m_Difficulty;

		/// <summary>
		/// The window's data: the quest to show and the difficulty key used to pick its level list.
		/// </summary>
		public struct Param
		{
			public QuestInfo QuestInfo;
			public int Difficulty;
		}
	}
}
