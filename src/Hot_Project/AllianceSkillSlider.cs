/*
 * Wraps a MonoSkin-bound UI prefab as a power bar for an alliance war skill. SetMonoSkin binds the
 * skin and caches the named child components that every other method uses, so it has to run before
 * Init, UpdatePower or ClearPower. Init reads the skill config and either shows the bar, emptied,
 * or hides the whole object. UpdatePower snaps a dark back bar to the new width and tweens the
 * front bar after it. When the bar fills, SizeUpdateCom locks both bars at full size and plays the
 * fill animation until ClearPower resets them.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class AllianceSkillSlider
    {
        public RectTransform SliderValueBlackImg;
        public RectTransform SliderValueImg;
        public Image AllianceSkillIconImage;
        public Animation SliderValueImgAnim;
        public Image SliderValueImg2;
        public TextMeshProUGUI AllianceBattleSliderTipText;

        /// <summary>
        /// Back-bar width that counts as full; once reached, UpdatePower ignores further calls
        /// until ClearPower.
        /// </summary>
        const float maxPowerWidth = 216f;
        /// <summary>
        /// Size both bars snap to once full; its height of 74 matches the height UpdatePower sets.
        /// </summary>
        Vector2 maxVec = new Vector2(285f, 74);

        #region MonoSkin 支持
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public AllianceSkillSlider()
        {
        }

        public AllianceSkillSlider(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if(monoSkin != null)
                this.SetMonoSkin(monoSkin);
        }

        public AllianceSkillSlider(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this wrapper on the skin lets GetByComponent hand back the same instance
            // later instead of building a new one.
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
            this.AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(AllianceSkillSlider value)
        {
            // monoSkin is tested through UnityEngine.Object's bool conversion, so a wrapper whose
            // skin was destroyed also counts as false.
            return value != null && value.monoSkin;
        }

        public static AllianceSkillSlider GetByComponent(GameObject go)
        {
            var monoSKin = go.GetComponent<MonoSkin>();
            if (monoSKin != null && monoSKin.bindData is AllianceSkillSlider)
                return monoSKin.bindData as AllianceSkillSlider;
            // Reached with a null monoSKin when the component is missing. The GameObject
            // constructor then leaves every field null.
            return new AllianceSkillSlider(go);
        }

        #endregion
        /// <summary>
        /// Only trigger type 0 shows the bar, with its localized tip, its icon and an emptied bar;
        /// any other type, or an id missing from the config, hides the object.
        /// </summary>
        public void Init(int skillId)
        {
            var triggerSkill = ConfAllianceWarSkill.Get(skillId);
            if (triggerSkill != null)
            {
                //指挥官
                if (triggerSkill.triggertype == 0)
                {
                    gameObject.SetActive(true);
                    AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(triggerSkill.ruleDesc2);
                    AllianceSkillIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.AllianceIconProfile, triggerSkill.skillImage);
                    ClearPower();
                    return;
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                LogUtil.LogError("表AllianceWarSkill中没有对应的技能id:" + skillId);
                gameObject.SetActive(false);
            }
        }

        public void UpdatePower(int curPower, int maxPower)
        {
            // Share of the full width: 50 of 100 gives 0.5 * 216 = 108. A curPower above maxPower
            // gives more than 216, for example 324 for 150 of 100, and SizeUpdateCom then snaps
            // the bars to full.
            float width = (float)curPower / maxPower * maxPowerWidth;

            // A full bar stays full, because SizeUpdateCom set it to 285 wide.
            if (SliderValueBlackImg.sizeDelta.x >= maxPowerWidth)
            {
                return;
            }
            SliderValueBlackImg.sizeDelta = new Vector2(width, 74);

            // The back bar jumps at once while the front bar catches up over one second. The tween
            // target is a copy of the size, since Vector2 is a struct.
            SliderValueImg.DOSizeDelta(SliderValueBlackImg.sizeDelta, 1f).OnComplete(SizeUpdateCom);
        }

        private void SizeUpdateCom() 
        {
            if(SliderValueBlackImg.sizeDelta.x >= maxPowerWidth)
            {
                SliderValueImg.sizeDelta = SliderValueBlackImg.sizeDelta = maxVec;
                SliderValueImgAnim.Play();
            }
        }

        public void ClearPower()
        {
            SliderValueImgAnim.Stop();
            // Killing the tween first keeps a running one from finishing later and calling
            // SizeUpdateCom on the emptied bar.
            SliderValueImg.DOKill();
            SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = Vector2.zero;
            SliderValueImg2.color = Color.white;
        }
    }
}
