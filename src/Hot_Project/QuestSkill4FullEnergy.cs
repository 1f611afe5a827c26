/*
 * Drives a skill energy bar. Init loads the skill config, shows its description, stores the
 * configured maximum and resets the bar. UpdatePower adds energy and labels the bar: a green ready
 * text when full, "cur/max" otherwise. It sets the dark bar's width at once and tweens the bright
 * bar to match over 1 s. When the tween ends full, SizeUpdateCom snaps both bars to full size and
 * plays the ready animation. skillAttack fires the level skill only when battle input is open.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hot_Project
{
	public class QuestSkill4FullEnergy
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public RectTransform SliderValueBlackImg;
		public RectTransform SliderValueImg;
		public Image AllianceSkillIconImage;
		public Animation SliderValueImgAnim;
		public Image SliderValueImg2;
		public TextMeshProUGUI AllianceBattleSliderTipText;
		public TextMeshProUGUI Text_Value;
		public GameObject Effect_Skill;
		private const float maxPowerWidth = 219f;
        public int curPower;
        public int maxPower;
        public int configMaxPower;
		private ConfSkill confSkill;
		/// <summary>
		/// Full bar size; the widths below use the same 219 and height 42.
		/// </summary>
		private Vector2 maxVec = new Vector2(219f, 42f);
		
		/// <summary>
		/// An unknown skill id logs an error and hides the bar without resetting power.
		/// </summary>
		public void Init(int skillId, int maxPower)
		{
			confSkill = ConfSkill.Get(skillId);
			if (confSkill != null)
			{
				gameObject.SetActive(true);
				AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(confSkill.des);
				configMaxPower = maxPower;
				ClearPower();
			}
			else
			{
				LogUtil.LogError("表Skill中没有对应的技能id:" + skillId);
				gameObject.SetActive(false);
			}
		}
		
		public ConfSkill GetConfSkill()
		{
			return confSkill;
		}

        public QuestSkill4FullEnergy()
        {
        }

        public QuestSkill4FullEnergy(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public QuestSkill4FullEnergy(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            SliderValueBlackImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueBlackImg");
            SliderValueImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueImg");
            AllianceSkillIconImage = monoSkin.GetComponentInMonoSkin<Image>("AllianceSkillIconImage");
            SliderValueImgAnim = monoSkin.GetComponentInMonoSkin<Animation>("SliderValueImgAnim");
            SliderValueImg2 = monoSkin.GetComponentInMonoSkin<Image>("SliderValueImg2");
            AllianceBattleSliderTipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AllianceBattleSliderTipText");
            Text_Value = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Value");
            Effect_Skill = monoSkin.GetGameObject("Effect_Skill");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            
        }

        public static implicit operator bool(QuestSkill4FullEnergy value)
        {
            return value != null && value.monoSkin;
        }

        public static QuestSkill4FullEnergy GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is QuestSkill4FullEnergy)
            {
                return monoSkin.bindData as QuestSkill4FullEnergy;
            }
            return new QuestSkill4FullEnergy(monoSkin);
        }

        /// <summary>
        /// Checks input state only; whether the bar is full is left to IsCanSkill.
        /// </summary>
        public void skillAttack()
		{
			if (!Match3Manager.isAutoBattle && !Match3Manager.isLocked && !SysModel.Instance.isMoving && BattleRenderBridge.CheckCanAddInput())
			{
				BattleManager.Instance.levelSkillAttack();
			}
		}

		/// <summary>
		/// Example: curPower 30, addPower 20, maxPower 100 gives 50, label "50/100" and width 50 /
		/// 100 × 219 = 109.5. Power is clamped to maxPower, and maxPower is stored before the width
		/// check.
		/// </summary>
		public void UpdatePower(int addPower, int maxPower)
		{
            curPower += addPower;
            if (curPower >= maxPower)
			{
				curPower = maxPower;
				Text_Value.text = LanguageManager.Instance.GetLanguageText("skill_note_active");
				Text_Value.color = Color.green;
				Effect_Skill.gameObject.SetActive(true);
			}
			else
			{
				Text_Value.text = string.Format("{0}/{1}", curPower, maxPower);
				Text_Value.color = Color.white;
				Effect_Skill.gameObject.SetActive(false);
			}
            this.maxPower = maxPower;
			float barWidth = (float)curPower / (float)maxPower * 219f;
			// Once the bar is already full and ready, later calls keep it as is rather than
			// restarting the tween and animation.
			if (SliderValueBlackImg.sizeDelta.x >= 219f && IsCanSkill())
			{
				return;
			}
			SliderValueBlackImg.sizeDelta = new Vector2(barWidth, 42f);
			SliderValueImg.DOSizeDelta(SliderValueBlackImg.sizeDelta, 1f).OnComplete(SizeUpdateCom);
		}

		private void SizeUpdateCom()
		{
			if (IsCanSkill())
			{
				SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = maxVec;
				SliderValueImgAnim.Play();
			}
		}

		/// <summary>
		/// Requires positive power, so a maximum of 0 with 0 power is not ready.
		/// </summary>
		public bool IsCanSkill()
		{
            return curPower > 0 && curPower >= maxPower;
        }

		/// <summary>
		/// maxPower goes back to the value from Init. DOKill(false) stops the tween without
		/// completing it, so SizeUpdateCom can't refill the cleared bar.
		/// </summary>
		public void ClearPower()
		{
            curPower = 0;
            //重置的时候修改为配置的怒气条长度
            maxPower = configMaxPower;
            SliderValueImgAnim.Stop();
			SliderValueImg.DOKill(false);
			SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = Vector2.zero;
			SliderValueImg2.color = Color.white;
			Text_Value.text = string.Format("{0}/{1}", curPower, maxPower);
			Text_Value.color = Color.white;
			Effect_Skill.gameObject.SetActive(false);
		}
	}
}
