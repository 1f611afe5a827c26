/*
 * Runs one newbie quest entry on the quest map. UpdateView fills its sprites, sets visibility by
 * version state and completion, and loads a button effect prefab at most once per instance. It
 * also writes the name, a level-based label and the countdown. Update refreshes only the countdown
 * every 10th frame while the map is in the QuestMap state, and the entry hides itself once time
 * runs out. The unload table _needUnload is shared with the quest info and released on disable and
 * on destroy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Hot_Project
{
	/// <summary>
	/// 新手引导标签
	/// </summary>
	public class QuestMapNewbieItemScript : QuestMapItemScript
    {
        // UI字段将由生成器基础写

        /// <summary>
        /// 头部信息区域
        /// </summary>
        public GameObject Rect_HeadInfo;
		public GameObject Rect_State;

        public GameObject Rect_Effect;
        public Image Image_IconBg;
		public Image Image_IconFrame;
		public Image Image_BtnBg;
		public TextMeshProUGUI Text_Time;
    

        /// <summary>
        /// Instance of the quest's button effect, parented under Rect_Effect. It stays non-null
        /// once created, so later UpdateView calls do not create another.
        /// </summary>
        private GameObject m_ButtonEffect;
        #region ui属性
        /// <summary>
        /// Asset unload table released by OnDisable and OnDestroy and shared with the quest info in
        /// UpdateView.
        /// </summary>
        RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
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

		private void OnDisable()
		{
			// Releases the tracked assets but keeps the table, so the entry can record assets
			// again after it is re-enabled.
			ReplaceAssetManager.UnloadAll(_needUnload);
		}

		private void OnDestroy()
		{
			ReplaceAssetManager.UnloadAll(_needUnload);
			// After destruction the table is released and dropped.
			_needUnload = null;
		}

		protected override void Update()
		{
			base.Update();

			if (Time.frameCount % 10 != 0)//每10帧执行
				return;

			if (HotSingleton<QuestMapModel>.Instance.CurQuestMapState != QuestMapState.QuestMap)
				return;

			SetEndTime();
		}

		protected override void UpdateView()
		{
			base.UpdateView();
			if (m_QuestInfo != null)
			{
				// Gives the quest info this script's unload table, the same one OnDisable and
				// OnDestroy release.
				m_QuestInfo.m_needUnload = _needUnload;
				transform.localPosition = m_QuestInfo.Pos;
				Image_Icon.sprite = m_QuestInfo.IconSprite;
				Image_IconBg.gameObject.SetActive(m_QuestInfo.IconBgSprite != null);
				Image_IconBg.sprite = m_QuestInfo.IconBgSprite;
				// When QuestVersionState is true, the state area, header and effect are hidden and
				// the version tip is shown. The completed badge also stays off in that case.
				Rect_State.SetActive(!QuestVersionState(m_QuestInfo));
				Rect_HeadInfo.SetActive(!QuestVersionState(m_QuestInfo));
				RectVersionTip.SetActive(QuestVersionState(m_QuestInfo));
				Rect_Effect.SetActive(!QuestVersionState(m_QuestInfo));
				Image_IconFrame.sprite = m_QuestInfo.IconFrameSprite;
				Image_BtnBg.sprite = m_QuestInfo.BtnBgSprite;
				Rect_New.SetActive(m_QuestInfo.IsNew);
				Rect_Completed.SetActive((m_QuestInfo.IsCompleted()) && !QuestVersionState(m_QuestInfo));
				// The effect is created only when the quest names an effect and none exists yet. A
				// missing prefab leaves m_ButtonEffect null, so loading is tried again on the next
				// UpdateView.
				if (!string.IsNullOrEmpty(m_QuestInfo.ButtonEffect) && m_ButtonEffect == null)
				{
					var prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetEffectForBattlePath(m_QuestInfo.ButtonEffect));
					if (prefab != null)
					{
						m_ButtonEffect = GameObject.Instantiate(prefab);
						m_ButtonEffect.transform.SetParent(Rect_Effect.transform);
						m_ButtonEffect.transform.localPosition = Vector3.zero;
						// Level 7 entries get a button effect widened to 1.2 on the x axis; all
						// other levels keep unit scale.
						if (m_QuestInfo != null && m_QuestInfo.Level == 7)
						{
							m_ButtonEffect.transform.localScale = new Vector3(1.2f, 1, 1);
						}
						else
						{
							m_ButtonEffect.transform.localScale = Vector3.one;
						}
					}
				}

			}
			SetName();
			SetQuality();
			SetEndTime();
		}

		private void SetName()
		{
			if (m_QuestInfo != null)
			{
				Text_Name.text = m_QuestInfo.Name.ToUpper();
			}
		}

		private void SetQuality()
		{
			if (m_QuestInfo != null)
			{
				string qualityLang = string.Empty;
				// Levels 1 through 7 each map to a fixed language key. Any other level leaves the
				// key unset.
				if (m_QuestInfo.Level == 1)
					qualityLang = "hero_quality_common_txt";
				else if (m_QuestInfo.Level == 2)
					qualityLang = "hero_quality_uncommon_txt";
				else if (m_QuestInfo.Level == 3)
					qualityLang = "hero_quality_rare_txt";
				else if (m_QuestInfo.Level == 4)
					qualityLang = "quest_type_talent";
				else if (m_QuestInfo.Level == 5)
					qualityLang = "quest_mission_seasonal_txt_001";
				else if (m_QuestInfo.Level == 6)
					qualityLang = "quest_mission_name_rank_summon_type";
				else if (m_QuestInfo.Level == 7)
					qualityLang = "quest_mission_class_txt_001";
				Text_Level.text = LanguageManager.Instance.GetLanguageText(qualityLang);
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
		/// 动画过程中，每帧都会被调用
		/// </summary>
		public override void CrossFadeAlpha(float value, bool play = false, float duration = 0.2f)
		{
			base.CrossFadeAlpha(value, play, duration);
			if (m_ButtonEffect != null)
			{
				// The effect is shown only at full alpha (exactly 1), so it stays hidden through a
				// fade and returns when the fade ends.
				m_ButtonEffect.SetActive(value == 1);
			}
		}

        /// <summary>
        /// 设置剩余时间
        /// </summary>
        private void SetEndTime()
		{
			if (m_QuestInfo != null)
			{
				int serverTime = PlayerInfoModel.Instance.CurrentTimestamp;
				// Remaining seconds are computed as EndTime divided by 1000, minus the current
				// timestamp. For example, an EndTime of 90000 with a timestamp of 60 leaves 30.
				int endTime = (int)(m_QuestInfo.EndTime / 1000) - serverTime;
				// The timer text is shown only while time remains. At zero or below it is hidden
				// and the whole entry is hidden as well.
				Text_Time.gameObject.SetActive(endTime > 0);
				if (endTime > 0)
				{
					Text_Time.text = TimeHelper.ToTimeText4(endTime);
				}
				else
				{
					Hide();
				}
			}
			else
			{
				Hide();
			}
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

		public QuestMapNewbieItemScript()
		{
		}

		public QuestMapNewbieItemScript(GameObject go)
		{
			var tmpMonoSkin = go.GetComponent<MonoSkin>();
			if (tmpMonoSkin != null)
			{
				SetMonoSkin(tmpMonoSkin);
			}
		}

		public QuestMapNewbieItemScript(MonoSkin monoSkin)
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
			Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
			Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
			Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
			Rect_New = monoSkin.GetGameObject("Rect_New");
			RectVersionTip = monoSkin.GetGameObject("RectVersionTip");
			Rect_Completed = monoSkin.GetGameObject("Rect_Completed");
			Rect_HeadInfo = monoSkin.GetGameObject("Rect_HeadInfo");
			Rect_State = monoSkin.GetGameObject("Rect_State");
			Rect_Effect = monoSkin.GetGameObject("Rect_Effect");
			Image_IconBg = monoSkin.GetComponentInMonoSkin<Image>("Image_IconBg");
			Image_IconFrame = monoSkin.GetComponentInMonoSkin<Image>("Image_IconFrame");
			Image_BtnBg = monoSkin.GetComponentInMonoSkin<Image>("Image_BtnBg");
			Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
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
		public static implicit operator bool(QuestMapNewbieItemScript value)
		{
			// True only for a non-null instance whose monoSkin itself evaluates to true.
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// 增加脚本并设置UI预设体
		/// 或者取已存在的脚本
		/// </summary>
		public static QuestMapNewbieItemScript GetByComponent(GameObject go)
		{
			// Reuses the script already bound to this MonoSkin. Otherwise a new instance is built,
			// and it binds itself through SetMonoSkin.
			var tmpMonoSkin = go.GetComponent<MonoSkin>();
			if (tmpMonoSkin != null && tmpMonoSkin.bindData is QuestMapNewbieItemScript)
			{
				return tmpMonoSkin.bindData as QuestMapNewbieItemScript;
			}
			return new QuestMapNewbieItemScript(tmpMonoSkin);
		}

		#endregion
	}
}
