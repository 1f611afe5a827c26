/*
 * Drives an energy bar for one special skill. Init reads the skill config for the tip text and
 * name and resets the bar, UpdatePower adds energy and animates the fill, and ClearPower empties
 * the bar again. The bar uses two rects: SliderValueBlackImg jumps to the new width at once, and
 * SliderValueImg tweens to match it over one second. When the energy reaches the maximum, the
 * value text switches to the skill name in green and a particle plays. When the tween then
 * completes, both rects snap to full size and an animation plays. IsCanSkill is the test for a
 * full bar.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Hot_Project.BattleLogic;
using DG.Tweening;

namespace Hot_Project
{
    public class SpecialGemSkillFullEnergy
    {
        /// <summary>
        /// Pixel width of a full bar; the fill width is energy divided by the maximum, times this
        /// value.
        /// </summary>
        const float maxPowerWidth = 219.0f;
        /// <summary>
        /// Full bar size that both rects are set to when the bar fills. Its height matches the 42
        /// used in UpdatePower.
        /// </summary>
        Vector2 maxVec = new Vector2(219f, 42f);
        #region properties
        public int curPower;
        public int maxPower;
        public int configMaxPower;
        public string descKey = string.Empty;
        string skillName = string.Empty;

        [HideInInspector]
        public MonoSkin monoSkin;
        [HideInInspector]
        public GameObject gameObject;
        [HideInInspector]
        public Transform transform;
        public RectTransform SliderValueBlackImg;
        public RectTransform SliderValueImg;
        public UnityEngine.UI.Image AllianceSkillIconImage;
        public Animation SliderValueImgAnim;
        public UnityEngine.UI.Image SliderValueImg2;
        public TextMeshProUGUI AllianceBattleSliderTipText;
        public TextMeshProUGUI Text_Value;
        public ParticleSystem Effect_Skill;
        #endregion

        public void Init(int skillId, string descKey, int maxPower)
        {
            ConfSkill confSkill = ConfSkill.Get(skillId);
            if (confSkill != null)
            {
                AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(confSkill.des);
                this.descKey = descKey;
                this.maxPower = maxPower;
                skillName = LanguageManager.Instance.GetLanguageText(confSkill.name);
                ClearPower();
            }
            else
            {
                // With an unknown skill id the whole widget is hidden and no other field is
                // changed.
                LogUtil.LogError("表Skill中没有对应的技能id:" + skillId.ToString());
                gameObject.SetActive(false);
            }
        }

        public void UpdatePower(int addPower, int maxPower)
        {
            // Energy is clamped to the maxPower argument, not to the stored field, which is only
            // updated further down.
            curPower += addPower;
            if (curPower >= maxPower)
            {
                curPower = maxPower;
                Text_Value.text = skillName;
                Text_Value.color = Color.green;
				Effect_Skill.Play();
            }
            else
            {
                Text_Value.text = string.Format("{0}/{1}", curPower, maxPower);
                Text_Value.color = Color.white;
            }
            this.maxPower = maxPower;
            // For 30 of 120 energy the fill is 30 / 120 * 219 = 54.75 pixels.
            float updateValue = (float)curPower / (float)maxPower * maxPowerWidth;

            // Once the bar is already full and still usable, further updates leave the sizes
            // alone, so the fill tween and the full-bar animation are not restarted.
            if (SliderValueBlackImg.sizeDelta.x >= maxPowerWidth && IsCanSkill())
            {
                return;
            }

            SliderValueBlackImg.sizeDelta = new Vector2(updateValue,42);
            // The completion callback runs only if the tween finishes; ClearPower kills the tween
            // first.
            SliderValueImg.DOSizeDelta(SliderValueBlackImg.sizeDelta, 1f).OnComplete(SizeUpdateCom);
        }

        void SizeUpdateCom()
        {
            if(IsCanSkill())
            {
                //满能量
                SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = maxVec;
                SliderValueImgAnim.Play();
            }
        }
        public bool IsCanSkill()
        {
            // Requires positive energy, so a bar with a maximum of 0 and no energy does not count
            // as full.
            return curPower > 0 && curPower >= maxPower ;
        }

        public void ClearPower()
        {
            curPower = 0;

            SliderValueImgAnim.Stop();
            // Killing the tween stops a pending SizeUpdateCom from snapping the bar back to full
            // after the reset.
            SliderValueImg.DOKill();
            SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = Vector2.zero;
            SliderValueImg2.color = Color.white;
            // Shows 0 over the maximum stored by the last Init or UpdatePower.
            Text_Value.text = string.Format("{0}/{1}", curPower, maxPower);
            Text_Value.color = Color.white;
        }

        public SpecialGemSkillFullEnergy()
        {

        }

        public SpecialGemSkillFullEnergy(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public SpecialGemSkillFullEnergy(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.SliderValueBlackImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueBlackImg");
            this.SliderValueImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueImg");
            this.AllianceSkillIconImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("AllianceSkillIconImage");
            this.SliderValueImgAnim = monoSkin.GetComponentInMonoSkin<Animation>("SliderValueImgAnim");
            this.SliderValueImg2 = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("SliderValueImg2");
            this.AllianceBattleSliderTipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AllianceBattleSliderTipText");
            this.Text_Value = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Value");
            this.Effect_Skill = monoSkin.GetComponentInMonoSkin<ParticleSystem>("Effect_Skill");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(SpecialGemSkillFullEnergy value)
        {
            return null != value && value.monoSkin;
        }

        public static SpecialGemSkillFullEnergy GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && (monoSkin.bindData is SpecialGemSkillFullEnergy))
            {
                return monoSkin.bindData as SpecialGemSkillFullEnergy;
            }
            return new SpecialGemSkillFullEnergy(monoSkin);
        }
    }
}
