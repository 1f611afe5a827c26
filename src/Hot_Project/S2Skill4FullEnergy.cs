/*
 * Binds a UI view to a MonoSkin, looks up its named child components and drives a skill energy
 * bar. SetMonoSkin must run first, through a constructor or GetByComponent, because Init,
 * UpdatePower and ClearPower use the fields it fills. Init shows the skill's text and icon and
 * resets the bar. Each UpdatePower sets the back bar's width at once and tweens the front bar to
 * it over one second; a tween ending at full width snaps both bars to maxVec and plays the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;

namespace Hot_Project
{
    public class S2Skill4FullEnergy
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


        const float maxPowerWidth = 216;

        Vector2 maxVec = new Vector2(285, 74);
        public S2Skill4FullEnergy() { }
        public S2Skill4FullEnergy(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public S2Skill4FullEnergy(MonoSkin monoSkin) => SetMonoSkin(monoSkin);

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this view in bindData lets GetByComponent return this same instance later
            // instead of building a new one.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            SliderValueBlackImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueBlackImg");
            SliderValueImg = monoSkin.GetComponentInMonoSkin<RectTransform>("SliderValueImg");
            AllianceSkillIconImage = monoSkin.GetComponentInMonoSkin<Image>("AllianceSkillIconImage");
            SliderValueImgAnim = monoSkin.GetComponentInMonoSkin<Animation>("SliderValueImgAnim");
            SliderValueImg2 = monoSkin.GetComponentInMonoSkin<Image>("SliderValueImg2");
            AllianceBattleSliderTipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AllianceBattleSliderTipText");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {

        }

        /// <summary>
        /// The view counts as true only when it exists and its MonoSkin passes Unity's object
        /// check, so a destroyed MonoSkin reads as false.
        /// </summary>
        public static implicit operator bool(S2Skill4FullEnergy value) => value != null && value.monoSkin;

        public static S2Skill4FullEnergy GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is S2Skill4FullEnergy)
            {
                return monoSkin.bindData as S2Skill4FullEnergy;
            }
            // Reached when bindData holds no S2Skill4FullEnergy; the new view binds itself to the
            // MonoSkin through SetMonoSkin.
            return new S2Skill4FullEnergy(monoSkin);
        }

        public void Init(int skillId)
        {
            var config = ConfSkill.Get(skillId);
            if (config != null)
            {
                gameObject.SetActive(true);
                AllianceBattleSliderTipText.text = LanguageManager.Instance.GetLanguageText(config.des);
                AllianceSkillIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.AllianceSkill, config.icon);
                ClearPower();
            }
            else
            {
                LogUtil.LogError("表Skill中没有对应的技能id:" + skillId);
                gameObject.SetActive(false);
            }
        }

        public void UpdatePower(int curPower, int maxPower) 
        {
            // The ratio scales to maxPowerWidth, for example curPower 54 and maxPower 108 give 0.5
            // * 216 = 108.
            float width = (float)curPower / (float)maxPower * maxPowerWidth;
            // Once the back bar has reached 216, further updates are ignored until ClearPower sets
            // it back to zero.
            if (SliderValueBlackImg.sizeDelta.x >= maxPowerWidth) return;
            SliderValueBlackImg.sizeDelta = new Vector2(width, 74);
            SliderValueImg.DOSizeDelta(SliderValueBlackImg.sizeDelta, 1, false).OnComplete(SizeUpdateCom);
        }

        private void SizeUpdateCom()
        {
            // Full is judged from the back bar, which already holds the target width, not from the
            // tweened bar.
            if(SliderValueBlackImg.sizeDelta.x >= maxPowerWidth)
            {
                SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = maxVec;
                SliderValueImgAnim.Play();
            }
        }

        public void ClearPower() 
        {
            // Stopping the animation and zeroing both bars makes the next fill start from empty.
            SliderValueImgAnim.Stop();
            SliderValueBlackImg.sizeDelta = SliderValueImg.sizeDelta = Vector2.zero;
            SliderValueImg2.color = Color.white;
        }
    }
}
