/*
 * Drives one level entry in the infinite tower list: index text, an optional label,
 * lock/working/pass panels, up to three battle-skill icons and an assist box. SetMonoSkin resolves
 * the named children and binds the instance to the skin. AfterSetMonoSkin then calls Start to
 * attach six button handlers and ties OnDestroy to the skin's destroy event. SetData asks
 * InfiniteTowerModel for the level state, stores the click callbacks and redraws the entry. Sprite
 * types loaded for the entry are recorded in _needUnload and released through
 * ReplaceAssetManager.UnloadAll. OnDestroy also drops that table, and SetData recreates it, so a
 * reused entry can be filled again.
 */
using System;
using System.Collections.Generic;
using msg;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project
{
	public class InfiniteTowerLevelItemScript
	{
		/// <summary>
		/// Records the icon types of sprites shown by this entry so they can be released together.
		/// </summary>
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

		/// <summary>
		/// Fires on an entry click, only for unlocked or passed levels.
		/// </summary>
		private Action m_ItemClick = null;
		/// <summary>
		/// Receives the level index when the assist box of a passed level is pressed.
		/// </summary>
		private Action<int> m_OnAssistIconClick= null;
		private QuestLevelInfo m_QuestLevelInfo = null;
		private QuestLevelState m_QuestLevelState = QuestLevelState.None;
		/// <summary>
		/// Chooses between the score and play-now panels in the Unlock state; SetData always resets
		/// it to false.
		/// </summary>
		private bool m_IsPlayNow = false;
		private void Start()
		{
			AddListener();
		}

		/// <summary>
		/// After this, _needUnload stays null until the next SetData call.
		/// </summary>
		private void OnDestroy()
		{
			RemoveListener();
			ReplaceAssetManager.UnloadAll(_needUnload);
			_needUnload = null;
		}

		/// <summary>
		/// Releases the recorded assets but keeps the table, so later loads can still be recorded.
		/// </summary>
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
		}

		private void RemoveListener()
		{
			GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
			GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
			GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
			GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
			GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
			GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);
		}

		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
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
		public GameButton GameButton_BlessBox;
		public Image passImg;
		public Image bgImg;
		
		public InfiniteTowerLevelItemScript()
		{}
		
		public InfiniteTowerLevelItemScript(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				SetMonoSkin(skin);
			}
		}
		
		public InfiniteTowerLevelItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData=this;
			this.monoSkin=monoSkin;
			this.gameObject=monoSkin.gameObject;
			transform=monoSkin.transform;
			GameButton_Item=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
			Rect_Working=monoSkin.GetGameObject("Rect_Working");
			Rect_Pass=monoSkin.GetGameObject("Rect_Pass");
			Rect_Label=monoSkin.GetGameObject("Rect_Label");
			Image_Label=monoSkin.GetComponentInMonoSkin<Image>("Image_Label");
			GameButton_Label=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
			Rect_Score=monoSkin.GetGameObject("Rect_Score");
			Text_Score=monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
			Rect_PlayNow=monoSkin.GetGameObject("Rect_PlayNow");
			Rect_Lock=monoSkin.GetGameObject("Rect_Lock");
			Text_Index=monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
			Rect_Consume=monoSkin.GetGameObject("Rect_Consume");
			GameButton_Skill=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill");
			GameButton_Skill2=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill2");
			GameButton_Skill3=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
			Image_Skill=monoSkin.GetComponentInMonoSkin<Image>("Image_Skill");
			Image_Skill2=monoSkin.GetComponentInMonoSkin<Image>("Image_Skill2");
			Image_Skill3=monoSkin.GetComponentInMonoSkin<Image>("Image_Skill3");
			GameButton_BlessBox=monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");
			passImg=monoSkin.GetComponentInMonoSkin<Image>("passImg");
			bgImg=monoSkin.GetComponentInMonoSkin<Image>("bgImg");
			
			AfterSetMonoSkin();
		}
		
		//用于额外添加初始化
		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		public void SetData( QuestLevelInfo questLevelInfo, Action callback = null, Action<int> onAssistIconClick = null, int index = 0)
		{
			// The table is recreated here because OnDestroy sets it to null.
			if(_needUnload == null)
			{
				_needUnload = new RecordUnloadAssetsTable();
			}
			this.m_QuestLevelInfo = questLevelInfo;
			// The state is fetched from the model on every call. Callbacks not passed become null,
			// replacing any earlier ones.
			this.m_QuestLevelState = HotSingleton<InfiniteTowerModel>.Instance.GetLevelState(this.m_QuestLevelInfo);
			this.m_IsPlayNow = false;
			this.m_ItemClick = callback;
			this.m_OnAssistIconClick = onAssistIconClick;
			UpdateView();

			Show();
			// Slots 1 and 2 show battleSkill and battleSkill3. Slot 3 is passed id 0, so
			// Image_Skill3 is hidden on each SetData.
			SetSkill(Image_Skill, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
			SetSkill(Image_Skill2, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
			SetSkill(Image_Skill3,0);
		}


		private void UpdateView()
		{
			// For example, Index 7 shows "7".
			Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);

			if (m_QuestLevelInfo.LabelSprite != null)
			{
				Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
				Image_Label.gameObject.SetActive(true);
				// The label sprite comes already loaded in the level info; only its IndexAcronym
				// icon type is recorded for unloading.
				_needUnload.AddUnloadSprite(IconType.IndexAcronym);
			}
			else
			{
				Image_Label.gameObject.SetActive(false);

			}
			// Example: AssistID 5 on a passed floor whose assists are full hides the box. The same
			// floor not yet passed, or not full, shows it. AssistID 0 always hides it.
			GameButton_BlessBox.gameObject.SetActive(m_QuestLevelInfo.AssistID > 0 && (m_QuestLevelState != QuestLevelState.Pass || !HotSingleton<InfiniteTowerModel>.Instance.IsFloorAssistFull(m_QuestLevelInfo.Index)));
			Text_Score.text = LanguageManager.Instance.GetLanguageText("quest_mission_cleared_txt_001");
			SetState();
		}

		private void SetState()
		{
			// Each state sets all six panels, and None matches no case, leaving them as they were.
			// Pass dims passImg and bgImg to alpha 0.34 and Unlock restores full alpha. Lock
			// leaves both colours at whatever an earlier state set.
			switch (this.m_QuestLevelState)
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
                    passImg.color = new Color(1f, 1f, 1f, 1f);
					bgImg.color = new Color(1f, 1f, 1f, 1f);
					break;
				case QuestLevelState.Pass:
					Rect_Working.SetActive(false);
					Rect_Pass.SetActive(true);
					Rect_Lock.SetActive(false);
					Rect_Score.SetActive(true);
					Rect_PlayNow.SetActive(false);
					Rect_Consume.SetActive(true);
					passImg.color = new Color(1f, 1f, 1f, 0.34f);
					bgImg.color = new Color(1f, 1f, 1f, 0.34f);
					break;
			}
			// The effect runs as a coroutine on AppEngine because this class is not a
			// MonoBehaviour and cannot start coroutines itself.
			AppEngine.Instance.StartCoroutine(SetEffect());
		}

		private System.Collections.IEnumerator SetEffect()
		{
			// WaitForEndOfFrame defers the shader change until after this frame renders, once the
			// SetActive calls above have applied. Only the Lock state applies an effect.
			yield return new WaitForEndOfFrame();
			switch (this.m_QuestLevelState)
			{
				case QuestLevelState.Lock:
					ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.Bright);
					break;
				case QuestLevelState.Unlock:
					break;
				case QuestLevelState.Pass:
					break;
			}
		}
		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}
		private void OnItemClick()
		{
			// Lock and None states ignore the click.
			if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
			{
				m_ItemClick?.Invoke();
			}
		}
		#region 标签点击
		private void OnLabelClick()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"),
				LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"), new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f));
		}
		
		private void OnSkillClick()
		{
			// The tip text comes from BabylonTowerNewModel for battleSkill. The three skill
			// handlers differ only in the skill field used (battleSkill, battleSkill3,
			// battleSkill4) and the button the tip is anchored to.
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",  HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill), new Vector2(GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f));
		}
		
		private void OnSkill2Click()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",  HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3), new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f));
		}
		
		private void OnSkill3Click()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt")  + "\n",  HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill4), new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f));
		}

		public void SetSkill(Image skillImage, int skillId)
        {
			// Ids of zero or below hide the icon. A positive id whose config is missing leaves the
			// icon visible with its previous sprite.
			if(skillId <= 0)
            {
				skillImage.gameObject.SetActive(false);
				return;
			}
            else
            {
				skillImage.gameObject.SetActive(true);
			}
			ConfSkill skillConfig = ConfSkill.Get(skillId);
			if (skillConfig != null )
			{
				var skillSprite = ReplaceAssetManager.LoadSprite( IconType.SkillIcon,skillConfig.icon);
				skillImage.sprite = skillSprite;
				_needUnload.AddUnloadSprite(IconType.SkillIcon);
			}
		}
		private void OnBlessBoxClick()
		{
			// A passed level hands its index to the assist callback; any other state shows an
			// explanatory tip near the box.
			if (m_QuestLevelState == QuestLevelState.Pass)
			{
				m_OnAssistIconClick?.Invoke(m_QuestLevelInfo.Index);
			}
			else
			{
				TipManager.Instance.ShowCommonTip( LanguageManager.Instance.GetLanguageText("infinite_tower_level_assist_title"), LanguageManager.Instance.GetLanguageText("infinite_tower_level_assist_desc"), new Vector2(GameButton_BlessBox.transform.position.x - 0.8f, GameButton_BlessBox.transform.position.y - 0.7f));
			}

			//新手对话
			if (Singleton<GuideManager>.Instance.IsAccwiz)
			{
				Singleton<GuideManager>.Instance.Next();
			}
		}
		#endregion
		
        /// <summary>
        /// Registers the assist box's RectTransform under guideId. The null check skips the call
        /// when the skin lookup left the button unset.
        /// </summary>
        public void SetGudieObj(int guideId)
        {
            if (GameButton_BlessBox != null)
            {
                Singleton<GuideManager>.Instance.Add(guideId, GameButton_BlessBox.transform.GetComponent<RectTransform>());
            }
        }
		
		/// <summary>
		/// Uses Unity's object truthiness on monoSkin, so a destroyed skin makes the wrapper false.
		/// </summary>
		public static implicit operator bool(InfiniteTowerLevelItemScript value)
		{
			return value!=null && value.monoSkin;
		}
		
		public static InfiniteTowerLevelItemScript GetByComponent(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				if(skin.bindData is InfiniteTowerLevelItemScript)
				{
					return skin.bindData as InfiniteTowerLevelItemScript;
				}
			}
			return new InfiniteTowerLevelItemScript(skin);
		}
	}
}
