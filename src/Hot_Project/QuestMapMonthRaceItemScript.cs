/*
 * Runs one time-limited event entry on the quest map through four phases: Ready, Open, EndWait and
 * End. Each phase is picked by comparing the quest's start and end times with the player's current
 * timestamp. UpdateView fills the icon, position, version tip, name and level, then sets the phase
 * and the countdown. Update repeats only the phase and countdown checks every 30th frame while the
 * map is in the QuestMap state. A phase's visuals are rebuilt only when the stored
 * m_MonthRaceState changes. The click handler reads the same stored phase, and SetMonoSkin must
 * bind the UI references before any view update.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using System;

namespace Hot_Project
{
	/// <summary>
	/// //限时活动标签
	/// </summary>
	public class QuestMapMonthRaceItemScript : QuestMapItemScript
	{
        // UI字段将由生成器基础写

        /// <summary>
        /// 进行中特效
        /// </summary>
        public Image Image_Effect;
        public GameObject Rect_Effect;

        /// <summary>
        /// 时间激活区域
        /// </summary>
        public GameObject Rect_Time;

		/// <summary>
		/// 时间
		/// </summary>
		public TextMeshProUGUI Text_Time;

        /// <summary>
        /// 未准备区域
        /// </summary>
        public GameObject Rect_Ready;
        public TextMeshProUGUI Text_ReadyName;

        /// <summary>
        /// 进行区域
        /// </summary>
        public GameObject Rect_Open;
        /// <summary>
        /// 结算等待
        /// </summary>
        public TextMeshProUGUI Text_EventEnd;

        public Image Image_Gray_Icon;

		/// <summary>
		/// 月挑战赛状态
		/// </summary>
		private MonthRaceState m_MonthRaceState;

		#region ui属性
		#endregion

		#region 组件Mono
		/// <summary>
		/// 动画相关
		/// </summary>
		public MonoSkin monoSkin;

		#endregion

		#region 快捷属性
		/// <summary>
		/// MonoSkin的GameObject
		/// </summary>
		public GameObject gameObject;

		/// <summary>
		/// MonoSkin的Transform
		/// </summary>
		public new Transform transform;

		#endregion

		#region 生命周期
		protected override void Awake()
		{
			base.Awake();
		}

		protected override void AddListener()
		{
			base.AddListener();
		}

		protected override void RemoveListener()
		{
			base.RemoveListener();
		}

		protected override void Update()
		{
			base.Update();

			// Phase and countdown checks run once every 30 frames, not every frame.
			if (Time.frameCount % 30 != 0)
				return;

			// Other map states skip the refresh.
			if (HotSingleton<QuestMapModel>.Instance.CurQuestMapState != QuestMapState.QuestMap)
				return;

			SetMonthRaceState();
			SetEndTime();
		}

		/// <summary>
		/// 月挑战赛点击事件
		/// </summary>
		public override void SetClick(Action callback)
		{
			SetClickEvent((GameObject obj) =>
			{
				// NewPVE entries stay blocked with an error tip both before the start (Ready) and
				// while no phase has been set (None). Other entries pass None through and ignore
				// the click only in Ready.
				if (m_QuestInfo.MainType == QuestMainType.NewPVE)
				{
					if (m_MonthRaceState == MonthRaceState.Ready
						|| m_MonthRaceState == MonthRaceState.None)

					{
						TipManager.Instance.ShowErrorTip("UI_singleseasonal_tip_001", 0f);
						return;
					}
					callback();
				}
				else
				{
					if (m_MonthRaceState != MonthRaceState.Ready)
					{
						callback();
					}
				}
			});
		}

		protected override void UpdateView()
		{
			base.UpdateView();
			if (m_QuestInfo != null)
			{
				// Places the entry at the quest's map position through the transform taken from
				// the MonoSkin.
				transform.localPosition = m_QuestInfo.Pos;
				Image_Icon.sprite = m_QuestInfo.IconSprite;
				Image_Icon.gameObject.SetActive(Image_Icon.sprite != null);

				if (Image_Gray_Icon != null)
				{
					Image_Gray_Icon.sprite = m_QuestInfo.IconSprite;
					// The grey icon gets the same sprite and follows the main icon's visibility.
					Image_Gray_Icon.gameObject.SetActive(Image_Icon.sprite != null);
				}

				// When QuestVersionState is true, the version tip is shown and the new badge and
				// both effects are hidden.
				Rect_New.SetActive(m_QuestInfo.IsNew && (!QuestVersionState(m_QuestInfo)));

				RectVersionTip.SetActive(QuestVersionState(m_QuestInfo));
				Rect_Effect.SetActive((!QuestVersionState(m_QuestInfo)));
				Image_Effect.gameObject.SetActive((!QuestVersionState(m_QuestInfo)));
			}

			SetName();
			SetQuality();

			SetMonthRaceState();
			SetEndTime();
		}

		private void SetName(ShaderType shaderType = ShaderType.Default)
		{
			if (m_QuestInfo != null)
			{
				// The name is upper-cased and wrapped in a TMP colour tag. Common gives F1F1F1 and
				// any other shader type gives FFF1A5.
				Text_Name.text = string.Format("<color=#{0}>{1}</color>", shaderType == ShaderType.Common ? "F1F1F1" : "FFF1A5", m_QuestInfo.Name.ToUpper());
				Text_ReadyName.text = m_QuestInfo.ReadyName.ToUpper();
			}
		}

		private void SetQuality()
		{
			if (m_QuestInfo != null)
			{
				Text_Level.text = m_QuestInfo.QualityName;
			}
		}

		/// <summary>
		/// 语言切换时会调用该回调
		/// </summary>
		protected override void OnSettingLanguageChange()
		{
			base.OnSettingLanguageChange();

			SetName();
			SetQuality();
		}

		/// <summary>
		/// 设置月挑战赛的状态
		/// </summary>
		private void SetMonthRaceState()
		{
			if (m_QuestInfo != null)
			{
				int timestamp = PlayerInfoModel.Instance.CurrentTimestamp;
				// Start and end times are divided by 1000 before being compared with
				// CurrentTimestamp; for example, an EndTime of 200000 becomes 200.
				int endTime = (int)(m_QuestInfo.EndTime / 1000);

				//如果在活动时间
				if (endTime + m_QuestInfo.EndWaitTime >= timestamp)
				{
					int startTime = (int)(m_QuestInfo.StartTime / 1000);

					//并且没开始
					if (startTime > timestamp)
					{
						if (m_MonthRaceState != MonthRaceState.Ready)
						{
							m_MonthRaceState = MonthRaceState.Ready;

							Image_Effect.gameObject.SetActive(false);//关闭进行中特效
							Rect_Effect.SetActive(false);//关闭开启特效

							Rect_Ready.SetActive(true);//开启准备区域
							// The ready area gets the Common shader effect, the same one EndWait
							// applies to the open area.
							ShaderManager.SetEffect(Rect_Ready.transform, ShaderType.Common);

							Rect_Open.SetActive(false);//关闭进行中区域

							Rect_Time.SetActive(true);//开放时间区域

							Text_Level.gameObject.SetActive(false);//关闭等级
							Rect_Completed.SetActive(false);//关闭完成标记
						}
					}
					//开始未结束
					else if (endTime > timestamp)
					{
						if (m_MonthRaceState != MonthRaceState.Open)
						{
							m_MonthRaceState = MonthRaceState.Open;

							// The in-progress effect still stays hidden when QuestVersionState is
							// true.
							Image_Effect.gameObject.SetActive(!QuestVersionState(m_QuestInfo));//开启进行中特效
							Rect_Effect.SetActive(true);//开启開啟特效

							Rect_Ready.SetActive(false);//关闭准备区域

							Rect_Open.SetActive(true);//开启进行中区域
							ShaderManager.SetEffect(Rect_Open.transform);

							Rect_Time.SetActive(true);//开放时间区域

							Text_Level.gameObject.SetActive(true);//开启等级
							Rect_Completed.SetActive(false);//关闭完成标记
						}
					}
					//结束未结束
					else
					{
						if (m_MonthRaceState != MonthRaceState.EndWait)
						{
							m_MonthRaceState = MonthRaceState.EndWait;

							Image_Effect.gameObject.SetActive(false);//关闭进行中特效
							Rect_Effect.SetActive(false);//关闭开启特效

							Rect_Ready.SetActive(false);//关闭准备区域

							Rect_Open.SetActive(true);//开启进行中区域
							ShaderManager.SetEffect(Rect_Open.transform, ShaderType.Common);
							// Rewrites the name with the Common colour to match the greyed open
							// area.
							SetName(ShaderType.Common);

							Rect_Time.SetActive(false);//关闭开放时间区域

							Text_Level.gameObject.SetActive(false);//关闭等级
							Rect_Completed.SetActive(!QuestVersionState(m_QuestInfo));//开启完成标记
						}

						// Picks the wait text by whether the reward delay has passed. With end 200
						// and RewardDelayTime 20, timestamp 215 shows the processing text and 220
						// shows the ended text. This text is refreshed on every check, not only on
						// the phase change.
						if (endTime + m_QuestInfo.RewardDelayTime <= timestamp)
						{
							Text_EventEnd.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_001");
						}
						else
						{
							Text_EventEnd.text = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
						}

						// EndWait has no countdown, so the rest of the method is skipped.
						return;
					}
				}
				//已结束
				else
				{
					if (m_MonthRaceState != MonthRaceState.End)
					{
						m_MonthRaceState = MonthRaceState.End;
						// End hides the entry only once, on entering the phase.
						Hide();
					}
				}
			}
			else
			{
				// With no quest info, the entry is hidden on every call.
				Hide();
			}
		}

		/// <summary>
		/// 设置剩余时间
		/// </summary>
		private void SetEndTime()
		{
			// Only Ready and Open produce a countdown. EndWait keeps the current text while
			// Rect_Time is hidden.
			if (m_QuestInfo != null && m_MonthRaceState != MonthRaceState.End)
			{
				int timestamp = PlayerInfoModel.Instance.CurrentTimestamp;

				int startTime = (int)(m_QuestInfo.StartTime / 1000);
				int endTime = (int)(m_QuestInfo.EndTime / 1000);

				if (m_MonthRaceState == MonthRaceState.Ready)//文字前缀 活动预热中
				{
					// In Ready the countdown is the seconds left until the start, and in Open the
					// seconds left until the end.
					int leftTime = startTime - timestamp;
					SetEndTime(leftTime);
				}
				else if (m_MonthRaceState == MonthRaceState.Open)
				{
					int leftTime = endTime - timestamp;
					SetEndTime(leftTime);
				}
			}
		}

		private void SetEndTime(int time)
		{
			// Negative remaining time is clamped to 0 before formatting.
			time = time <= 0 ? 0 : time;
			Text_Time.text = TimeHelper.ToTimeText4(time);
		}

		/// <summary>
		/// Returns the VersionCompare result for the quest's VersionOpen, or false when the quest
		/// is null.
		/// </summary>
		public bool QuestVersionState(QuestInfo questInfo)
		{
			bool versionState = false;
			if (questInfo != null)
			{
				versionState = Singleton<VersionCompatibilityModel>.Instance.VersionCompare(questInfo.VersionOpen);
			}
			return versionState;
		}
		#endregion

		#region 脚本工具

		public QuestMapMonthRaceItemScript()
		{
		}

		public QuestMapMonthRaceItemScript(GameObject go)
		{
			var tmpMonoSkin = go.GetComponent<MonoSkin>();
			if (tmpMonoSkin != null)
			{
				SetMonoSkin(tmpMonoSkin);
			}
		}

		public QuestMapMonthRaceItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// 基础的设置ui预设体的方法
		/// </summary>
		/// <param name="monoSkin"></param>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Setting bindData first lets GetByComponent find this instance on the same MonoSkin
			// later.
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			// Every UI reference is looked up by child name in the MonoSkin, including the
			// inherited Image_Icon, Text_Name, Text_Level, Rect_New, RectVersionTip and
			// Rect_Completed.
			Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
			Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
			Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
			Rect_New = monoSkin.GetGameObject("Rect_New");
			RectVersionTip = monoSkin.GetGameObject("RectVersionTip");
			Rect_Completed = monoSkin.GetGameObject("Rect_Completed");
			Image_Effect = monoSkin.GetComponentInMonoSkin<Image>("Image_Effect");
			Rect_Effect = monoSkin.GetGameObject("Rect_Effect");
			Rect_Time = monoSkin.GetGameObject("Rect_Time");
			Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
			Rect_Ready = monoSkin.GetGameObject("Rect_Ready");
			Text_ReadyName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ReadyName");
			Rect_Open = monoSkin.GetGameObject("Rect_Open");
			Text_EventEnd = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_EventEnd");
			Image_Gray_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Gray_Icon");
			AfterSetMonoSkin();
		}

		/// <summary>
		/// 如果有重写设置mono的自定义脚本，这个方法会在真正设置之后被调用
		/// </summary>
		public void AfterSetMonoSkin()
		{
			// Hands the MonoSkin to the base class once this class's references are assigned.
			SetBaseMonoSkin(monoSkin);
		}

		/// <summary>
		/// 有效性
		/// </summary>
		public static implicit operator bool(QuestMapMonthRaceItemScript value)
		{
			// True only for a non-null instance whose monoSkin itself evaluates to true.
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// 增加脚本并设置UI预设体
		/// 或者取已存在的脚本
		/// </summary>
		public static QuestMapMonthRaceItemScript GetByComponent(GameObject go)
		{
			// Reuses the script already bound to this MonoSkin. Otherwise a new instance is built,
			// and it binds itself through SetMonoSkin.
			var tmpMonoSkin = go.GetComponent<MonoSkin>();
			if (tmpMonoSkin != null && tmpMonoSkin.bindData is QuestMapMonthRaceItemScript)
			{
				return tmpMonoSkin.bindData as QuestMapMonthRaceItemScript;
			}
			return new QuestMapMonthRaceItemScript(tmpMonoSkin);
		}

		#endregion
	}
}
