/*
 * Drives the skill-energy panel: a combo progress bar with its label, and a mana counter. Init
 * loads the skill's name and description from the skill config, then resets the combo to zero and
 * the mana to full. UpdateCombo snaps a back bar straight to the new width and tweens the front
 * bar after it. When the combo reaches the maximum, the label shows the skill name in green and an
 * animation plays once the tween ends. UpdateMana clamps the value and prints it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{

    public class DragonGemSkillFullEnergy
    {
        #region field
        /// <summary>
        /// Size of a full bar; the width scales with the combo ratio while the height stays fixed.
        /// </summary>
        private const float max_slider_sizedelta_width = 290f;
        private const float max_slider_sizedelta_height = 42f;

        public string desc = string.Empty;
        public string skillName = string.Empty;

        /// <summary>
        /// Kept clamped by UpdateCombo, and read again when the bar tween completes.
        /// </summary>
        private int m_currentCombo;
        private int m_maxCombo;

        private int m_currentMana;
        private int m_maxMana;

        public TextMeshProUGUI Text2;

        public RectTransform sliderBlackImg;
        public Image sliderValueBlackImg;
        public RectTransform sliderImg;
        public Animation sliderValueAnim;
        public Image sliderValueImg;
        public TextMeshProUGUI Text_Value;
        public TextMeshProUGUI Text_Round;
        public ParticleSystem skillFullEnergyEffect;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        #endregion

        #region constructor

        public DragonGemSkillFullEnergy()
        {
        }

        public DragonGemSkillFullEnergy(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public DragonGemSkillFullEnergy(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Text2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text2");
            sliderBlackImg = monoSkin.GetComponentInMonoSkin<RectTransform>("sliderBlackImg");
            sliderValueBlackImg = monoSkin.GetComponentInMonoSkin<Image>("sliderValueBlackImg");
            sliderImg = monoSkin.GetComponentInMonoSkin<RectTransform>("sliderImg");
            sliderValueAnim = monoSkin.GetComponentInMonoSkin<Animation>("sliderValueAnim");
            Text_Value = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Value");
            Text_Round = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Round");
            skillFullEnergyEffect = monoSkin.GetComponentInMonoSkin<ParticleSystem>("skillFullEnergyEffect");
            sliderValueImg = monoSkin.GetComponentInMonoSkin<Image>("sliderValueImg");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(DragonGemSkillFullEnergy value)
        {
            return value != null && value.monoSkin;
        }

        public static DragonGemSkillFullEnergy GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is DragonGemSkillFullEnergy)
            {
                return skin.bindData as DragonGemSkillFullEnergy;
            }

            return new DragonGemSkillFullEnergy(skin);
        }

        #endregion

        #region api method

        /// <summary>
        /// Init sets skillName before it calls UpdateCombo, so a bar that starts full already shows
        /// the name.
        /// </summary>
        public void Init(int skillId, string desc, int maxMana, int maxCombo)
        {
            var skillCfg = ConfSkill.Get(skillId);
            if (skillCfg != null)
            {
                Text2.text = LanguageManager.Instance.GetLanguageText(skillCfg.des);
                skillName = LanguageManager.Instance.GetLanguageText(skillCfg.name);
                UpdateCombo(0, maxCombo);
                UpdateMana(maxMana, maxMana);
                this.desc = desc;
            }
            else
            {
                // An unknown skill id is logged and the whole panel is hidden instead of showing
                // empty values.
                LogUtil.LogError("表Skill中没有对应的技能id:" + skillId);
                gameObject.SetActive(false);
            }
        }

        public void UpdateCombo(int currentCombo, int maxCombo)
        {
            m_currentCombo = currentCombo;
            m_maxCombo = maxCombo;

            // Combo at or over the maximum is clamped to it, and the label switches from the
            // localized "current/max" text to the skill name.
            if (m_currentCombo >= m_maxCombo)
            {
                m_currentCombo = m_maxCombo;
                Text_Value.text = skillName;
                Text_Value.color = Color.green;
            }
            else
            {
                Text_Value.text = LanguageManager.Instance.GetLanguageText("UI_Window__wilderness_quest_01", m_currentCombo, m_maxCombo);
                Text_Value.color = Color.white;
            }

            // A combo of 3 out of 5 gives 3 / 5 × 290 = 174 wide and 42 high.
            float width = m_currentCombo / (float)m_maxCombo * max_slider_sizedelta_width;
            sliderBlackImg.sizeDelta = Vector2.right * width + Vector2.up * max_slider_sizedelta_height;
            // The back bar jumps at once while the front bar catches up over one second. The
            // completion check reads the fields when it fires, so a later call made during the
            // tween decides the outcome.
            sliderImg.DOSizeDelta(sliderBlackImg.sizeDelta, 1f).OnComplete(() =>
            {
                if (m_currentCombo >= m_maxCombo)
                {
                    // Both bars are forced to the exact full size before the full-energy animation
                    // plays.
                    sliderBlackImg.sizeDelta = sliderImg.sizeDelta = Vector2.right * max_slider_sizedelta_width + Vector2.up * max_slider_sizedelta_height;
                    sliderValueAnim.Play();
                }
            });
        }

        /// <summary>
        /// Clamps mana to the range from 0 to max: 7 of 5 shows 5, and -2 shows 0.
        /// </summary>
        public void UpdateMana(int currentMana, int maxMana)
        {
            m_currentMana = currentMana;
            m_maxMana = maxMana;

            if (m_currentMana > m_maxMana)
            {
                m_currentMana = m_maxMana;
            }

            if (m_currentMana < 0)
            {
                m_currentMana = 0;
            }

            Text_Round.text = m_currentMana.ToString();
        }
        #endregion
    }
}
