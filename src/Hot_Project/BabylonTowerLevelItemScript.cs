/*
 * Binds a plain C# object to a MonoSkin and draws one quest level in the tower list: its index, an
 * optional label sprite, the top score, the lock, unlock or pass state, up to three skill icons
 * and a bless box. SetMonoSkin must run first, from a constructor or GetByComponent. It resolves
 * the child widgets by name, then AfterSetMonoSkin registers the click and notification listeners
 * and hooks OnDestroy to the skin's destroy event. SetData then stores the level, asks
 * BabylonTowerModel for the state and the score, and redraws. Sprite icon types are recorded in
 * _needUnload so they can be unloaded later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
	public class BabylonTowerLevelItemScript
	{
		public GameButton GameButton_Item;
		public GameObject Rect_Working;
		public GameObject Rect_Pass;
		public GameObject Rect_Label;
		public Image Image_Label;
		public GameButton GameButton_Label;
		public GameObject Rect_Score;
		public TextMeshProUGUI Text_Score;
		public GameObject Rect_PlayNow;
		public GameObject Rect_Lock;
		public TextMeshProUGUI Text_Index;
		public GameObject Rect_Consume;
		public GameButton GameButton_Skill;
		public GameButton GameButton_Skill2;
		public GameButton GameButton_Skill3;
		public Image Image_Skill;
		public Image Image_Skill2;
		public Image Image_Skill3;
		public Image Image_BlessBox;
		public GameButton GameButton_BlessBox;
		public Image passImg;
		public Image bgImg;

		/// <summary>
		/// Callback given to SetData; OnItemClick runs it only while the level is in the Unlock or
		/// Pass state.
		/// </summary>
		private Action m_ItemClick;

		private QuestInfo m_QuestInfo;
		private QuestLevelInfo m_QuestLevelInfo;
		private QuestLevelState m_QuestLevelState;
		/// <summary>
		/// Best score taken from the model's pass-score record, or 0 when the level has no record;
		/// it decides m_IsPlayNow.
		/// </summary>
		private int m_TopScore = 0;
		/// <summary>
		/// True when the top score is 0 or less. In the Unlock state this shows Rect_PlayNow
		/// instead of Rect_Score.
		/// </summary>
		private bool m_IsPlayNow = false;
		public GameObject EffectObj;
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		/// <summary>
		/// Icon types to unload when the item is destroyed. OnDestroy sets it to null and SetData
		/// recreates it, so a reused item can still record loads.
		/// </summary>
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

		public BabylonTowerLevelItemScript()
		{
		}

		/// <summary>
		/// Binds only when the GameObject carries a MonoSkin; otherwise every widget field stays
		/// null and the instance converts to false.
		/// </summary>
		public BabylonTowerLevelItemScript(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null)
			{
				SetMonoSkin(skin);
			}
		}

		public BabylonTowerLevelItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// bindData is set first so that GetByComponent later returns this same instance instead of
		/// binding a new one. Widgets are found by child name, so renaming a child in the prefab
		/// leaves its field unresolved.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
			Rect_Working = monoSkin.GetGameObject("Rect_Working");
			Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
			Rect_Label = monoSkin.GetGameObject("Rect_Label");
			Image_Label = monoSkin.GetComponentInMonoSkin<Image>("Image_Label");
			GameButton_Label = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
			Rect_Score = monoSkin.GetGameObject("Rect_Score");
			Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
			Rect_PlayNow = monoSkin.GetGameObject("Rect_PlayNow");
			Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
			Text_Index = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
			Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
			GameButton_Skill = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill");
			GameButton_Skill2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill2");
			GameButton_Skill3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
			Image_Skill = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill");
			Image_Skill2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill2");
			Image_Skill3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill3");
			Image_BlessBox = monoSkin.GetComponentInMonoSkin<Image>("Image_BlessBox");
			GameButton_BlessBox = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");
			passImg = monoSkin.GetComponentInMonoSkin<Image>("passImg");
			bgImg = monoSkin.GetComponentInMonoSkin<Image>("bgImg");
			EffectObj = monoSkin.GetGameObject("EffectObj");
			AfterSetMonoSkin();
		}

		/// <summary>
		/// Listeners are added once per binding, and the destroy event removes them again through
		/// OnDestroy.
		/// </summary>
		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		/// <summary>
		/// Lets callers write if (item). It is false for a null reference and for a monoSkin that
		/// is null or already destroyed, through Unity's own bool conversion.
		/// </summary>
		public static implicit operator bool(BabylonTowerLevelItemScript value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Returns the script already bound to the GameObject's MonoSkin if there is one; otherwise
		/// it binds a new instance to that skin.
		/// </summary>
		public static BabylonTowerLevelItemScript GetByComponent(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null && skin.bindData is BabylonTowerLevelItemScript)
			{
				return skin.bindData as BabylonTowerLevelItemScript;
			}
			return new BabylonTowerLevelItemScript(skin);
		}

		private void Start()
		{
			AddListener();
		}

		/// <summary>
		/// Unloads the recorded sprites and clears the table, which tells a later SetData to create
		/// a new one.
		/// </summary>
		private void OnDestroy()
		{
			RemoveListener();
			ReplaceAssetManager.UnloadAll(_needUnload);
			_needUnload = null;
		}

		private void OnDisable()
		{
			ReplaceAssetManager.UnloadAll(_needUnload);
		}

		private void AddListener()
		{
			GameButton_Item.onEnableClick.AddListener(OnItemClick);
			GameButton_Label.onEnableClick.AddListener(OnLabelClick);
			GameButton_Skill.onEnableClick.AddListener(OnSkillClick);
			GameButton_Skill2.onEnableClick.AddListener(OnSkill2Click);
			GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);
			GameButton_BlessBox.onEnableClick.AddListener(OnBlessBoxClick);
			// Every bound item listens for this notification, so each can hide its own box once
			// the model lists its level as opened.
			NotificationManager.Instance.Add("ApplicationCMD_UpdateBTBlessBox",OnUpdateBlessBox);
		}

		private void RemoveListener()
		{
			GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
			GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
			GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
			GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
			GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
			GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);
			NotificationManager.Instance.Remove("ApplicationCMD_UpdateBTBlessBox",OnUpdateBlessBox);
		}

		/// <summary>
		/// m_TopScore is reset before the lookup so that a reused item does not keep the previous
		/// level's score. The state and score must be set before UpdateView, SetState and
		/// SetBlessBox read them. Example: CurScore 1200 gives m_TopScore 1200 and m_IsPlayNow
		/// false; with no record it is 0 and true.
		/// </summary>
		public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, Action callback = null, int index = 0)
		{
			if (_needUnload == null)
			{
				_needUnload = new RecordUnloadAssetsTable();
			}

			m_TopScore = 0;
			m_QuestInfo = questInfo;
			m_QuestLevelInfo = questLevelInfo;
			m_QuestLevelState = HotSingleton<BabylonTowerModel>.Instance.GetLevelState(m_QuestLevelInfo);
			var monthLevelPassScore = HotSingleton<BabylonTowerModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
			if (monthLevelPassScore != null)
			{
				m_TopScore = monthLevelPassScore.CurScore;
			}
			m_IsPlayNow = m_TopScore <= 0;
			m_ItemClick = callback;

			UpdateView();
			Show();
			
			// battleSkill, battleSkill3 and battleSkill4 fill slots one to three, matching the
			// three skill click handlers; an id of 0 or less hides its slot.
			SetSkill(Image_Skill,m_QuestLevelInfo.ConfActiveInfo.battleSkill);
			SetSkill(Image_Skill2,m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
			SetSkill(Image_Skill3,m_QuestLevelInfo.ConfActiveInfo.battleSkill4);
			SetBlessBox();
		}

		void UpdateView()
		{
			Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);

			if (m_QuestLevelInfo.LabelSprite != null)
			{
				Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
				Image_Label.gameObject.SetActive(true);
				// Records the Month icon type for unloading, even though the sprite itself comes
				// from the level info.
				_needUnload.AddUnloadSprite(IconType.Month);
			}
			else
			{
				Image_Label.gameObject.SetActive(false);
			}

			// "N0" adds group separators and drops decimals, for example 12345 becomes "12,345" in
			// a culture that groups with commas.
			Text_Score.text = m_TopScore.ToString("N0");

			SetState();
		}

		/// <summary>
		/// Lock shows only the lock and consume parts. Unlock shows either the score or play-now,
		/// depending on m_IsPlayNow. Pass always shows the score and dims passImg and bgImg to
		/// alpha 0.34.
		/// </summary>
		void SetState()
		{
			switch (m_QuestLevelState)
			{
				case QuestLevelState.Lock:
					Rect_Working.SetActive(false);
					Rect_Pass.SetActive(false);
					Rect_Lock.SetActive(true);
					Rect_Score.SetActive(false);
					Rect_PlayNow.SetActive(false);
					Rect_Consume.SetActive(true);
					break;
				case QuestLevelState.Unlock:
					Rect_Working.SetActive(true);
					Rect_Pass.SetActive(false);
					Rect_Lock.SetActive(false);
					Rect_Score.SetActive(!m_IsPlayNow);
					Rect_PlayNow.SetActive(m_IsPlayNow);
					Rect_Consume.SetActive(true);
					passImg.color = new Color(1,1,1,1);
					bgImg.color = new Color(1,1,1,1);
					break;
				case QuestLevelState.Pass:
					Rect_Working.SetActive(false);
					Rect_Pass.SetActive(true);
					Rect_Lock.SetActive(false);
					Rect_Score.SetActive(true);
					Rect_PlayNow.SetActive(false);
					Rect_Consume.SetActive(true);
					passImg.color = new Color(1,1,1,0.34f);
					bgImg.color = new Color(1, 1, 1, 0.34f);
					break;
			}

			// The coroutine runs on AppEngine because this class is not a MonoBehaviour and cannot
			// start one itself.
			AppEngine.Instance.StartCoroutine(SetEffect());
		}

		/// <summary>
		/// The state is read after the end-of-frame wait, so the latest SetData of that frame
		/// decides the effect. Only Lock grays Rect_Lock; Unlock and Pass apply nothing.
		/// </summary>
		IEnumerator SetEffect()
		{
			yield return new WaitForEndOfFrame();
			
			switch (m_QuestLevelState)
			{
				case QuestLevelState.Lock:
					ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.UI_Gray);
					break;
				case QuestLevelState.Unlock:
					break;
				case QuestLevelState.Pass:
					break;
			}
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Clicks on a locked level are ignored, and a missing callback is skipped.
		/// </summary>
		void OnItemClick()
		{
			if (m_QuestLevelState != QuestLevelState.Unlock && m_QuestLevelState != QuestLevelState.Pass)
			{
				return;
			}

			if (m_ItemClick != null)
			{
				m_ItemClick();
			}
		}

		/// <summary>
		/// The tip sits slightly right of the label button and below it, while the skill and bless
		/// tips are placed above their buttons (+0.6).
		/// </summary>
		void OnLabelClick()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"), 
				LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"),
				new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f), 0.5f,
				false);
		}

		void OnSkillClick()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt")+"\n", 
				HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill),
				new Vector2(GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f), 0.5f,
				false);
		}

		void OnSkill2Click()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
				HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3),
				new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f), 0.5f,
				false);
		}

		void OnSkill3Click()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
				HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill4),
				new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f), 0.5f,
				false);
		}

		/// <summary>
		/// Only ever hides the box and effect; the box becomes visible again only when SetBlessBox
		/// runs through SetData.
		/// </summary>
		private void OnUpdateBlessBox()
		{
			if (m_QuestLevelInfo != null)
			{
				if (HotSingleton<BabylonTowerModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
				{
					Image_BlessBox.gameObject.SetActive(false);
					EffectObj.SetActive(false);
				}
			}
		}

		void OnMonthRace()
		{
			if (m_QuestLevelState == QuestLevelState.Unlock && m_TopScore > 0)
			{
				m_IsPlayNow = !m_IsPlayNow;
				Rect_Score.SetActive(!m_IsPlayNow);
				Rect_PlayNow.SetActive(m_IsPlayNow);
			}
		}

		public void SetSkill(Image skillImage,int skillId)
		{
			if (skillId <= 0)
			{
				skillImage.gameObject.SetActive(false);
				return;
			}

			skillImage.gameObject.SetActive(true);
			ConfSkill conf = ConfSkill.Get(skillId);
			if (conf != null)
			{
				skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Battle, conf.icon);
				_needUnload.AddUnloadSprite(IconType.Battle);
			}
		}

		/// <summary>
		/// Three outcomes. With no buffs configured, or a level already in openedBoxList, the box
		/// and effect are hidden. A passed level shows the box at full opacity with the effect. Any
		/// other level shows it at half alpha with no effect.
		/// </summary>
		public void SetBlessBox()
		{
			if (m_QuestLevelInfo == null || m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length <= 0)
			{
				Image_BlessBox.gameObject.SetActive(false);
				EffectObj.SetActive(false);
				return;
			}
			
			if (HotSingleton<BabylonTowerModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
			{
				Image_BlessBox.gameObject.SetActive(false);
				EffectObj.SetActive(false);
				return;
			}
			
			Image_BlessBox.gameObject.SetActive(true);
			if (m_QuestLevelState == QuestLevelState.Pass)
			{
				Image_BlessBox.color = new Color(1, 1, 1, 1);
				EffectObj.SetActive(true);
			}
			else
			{
				Image_BlessBox.color = new Color(1, 1, 1, 0.5f);
				EffectObj.SetActive(false);
			}
		}

		/// <summary>
		/// Only a passed level opens the bless choice window, with the buff list, the quest id as
		/// activitySN and the level id as floorId; any other state shows an explanatory tip.
		/// </summary>
		void OnBlessBoxClick()
		{
			if (m_QuestLevelState == QuestLevelState.Pass)
			{
				WindowManager.ShowWindow(WindowID.WindowID_BabylonChooseBlessScript,new Window_BabylonChooseBlessScript.Param()
				{
					BlessList = m_QuestLevelInfo.ConfActiveInfo.choseBuff,
					activitySN= m_QuestInfo.Id,
					floorId = m_QuestLevelInfo.Id
				});
			}
			else
			{
				TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("new_blessing_tips_title") + "\n", 
					LanguageManager.Instance.GetLanguageText("new_blessing_tips_desc"),
					new Vector2(GameButton_BlessBox.transform.position.x + 0.2f, GameButton_BlessBox.transform.position.y + 0.6f), 0.5f,
					false);
			}

		}
		
		/// <summary>
		/// Registers the bless button's RectTransform with GuideManager under the fixed guide id
		/// given in the call, and skips this when the button is missing.
		/// </summary>
		public void SetGudieObj()
		{
			if (GameButton_BlessBox != null)
			{
				Singleton<GuideManager>.Instance.Add(1160002, GameButton_BlessBox.transform.GetComponent<RectTransform>());
			}
		}

		/// <summary>
		/// Uses the same configured-buff test that SetBlessBox applies before its opened check, so
		/// it can be true for a box already opened.
		/// </summary>
		public bool isContainBless()
		{
			bool value = false;
			if (m_QuestLevelInfo != null && m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0)
			{
				value = true;
			}

			return value;
		}
	}
}
