/*
 * Drives the combo counter pop-up: play writes the combo count and a damage multiplier into paired
 * text fields, then runs one of two frame-timed coroutines on the bound MonoSkin, and playStopAnim
 * fades the panel out and hides it. The private firstPlay flag links the calls. It starts true,
 * play switches to the entrance animation PlayAnim1 only while it is true and then clears it,
 * later calls use the growing PlayAnim2, and playStopAnim sets it back so the next combo enters
 * fresh. SetMonoSkin must run first, because every method reads the text and rect fields it fills.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
namespace Hot_Project
{
    public class ComboUI
    {
        /// <summary>
        /// Counts below 2 leave the panel untouched. The multiplier is 0.9 plus 0.1 per combo, so a
        /// count of 3 shows 1.2.
        /// </summary>
        public void play(int comboNum)
        {
            if (comboNum < 2)
            {
                return;
            }
            float multiplier = 0.9f + (float)comboNum * 0.1f;
            this.ComboNumText.text = comboNum.ToString();
            this.ComboNumTextW.text = comboNum.ToString();
            // If the float prints as a single character (a whole value such as 2), ".0" is
            // appended so the text reads 2.0 rather than 2.
            if (multiplier.ToString().Length == 1)
            {
                this.AttackNumText.text = string.Format("{0}.0", multiplier);
                this.AttackNumTextW.text = string.Format("{0}.0", multiplier);
            }
            else
            {
                this.AttackNumText.text = multiplier.ToString();
                this.AttackNumTextW.text = multiplier.ToString();
            }
            // This stops every coroutine on the MonoSkin, including any half-run PlayAnim1 or
            // PlayAnim2, so two animations never drive the same transforms at once.
            this.monoSkin.StopAllCoroutines();
            if (!this.firstPlay)
            {
                this.gameObject.SetActive(true);
                this.monoSkin.StartCoroutine(this.PlayAnim2());
                return;
            }
            this.gameObject.SetActive(true);
            this.firstPlay = false;
            this.monoSkin.StartCoroutine(this.PlayAnim1());
        }
        /// <summary>
        /// Entrance animation: all texts are reset to full alpha and the attack row starts at x =
        /// -100. After two frames the combo group jumps to 1.4 scale while the attack row slides to
        /// x = 10 over 0.33 s. After 19 more frames the group eases back to 1.0 over 3 s.
        /// </summary>
        private IEnumerator PlayAnim1()
        {
            // Killing earlier tweens first keeps an unfinished stop or grow tween from fighting
            // the values set below.
            this.CombRectTransform.DOKill(false);
            this.AttackRectTransform.DOKill(false);
            this.ComboText.alpha = (this.ComboNumText.alpha = 1f);
            this.AttackNumText.alpha = (this.AttTxtG.alpha = 1f);
            this.ComboTextW.alpha = 1f;
            this.ComboNumTextW.alpha = 1f;
            this.AttNumTxtGW.alpha = 1f;
            this.AttackNumTextW.alpha = 1f;
            this.AttackRectTransform.localScale = new Vector3(1f, 1f, 1f);
            this.AttackRectTransform.anchoredPosition = new Vector2(-100f, -35f);
            ColorUtility.TryParseHtmlString("#FF9B00FF", out var color);
            ColorUtility.TryParseHtmlString("#FFE59EFF", out var textColor);
            color.a = 1f;
            textColor.a = 1f;
            int i = 0;
            this.CombRectTransform.localScale = new Vector3(1f, 1f, 1f);
            for (i = 2; i > 0; i--)
            {
                yield return null;
            }

            this.CombRectTransform.localScale = new Vector3(1.4f, 1.4f, 1f);
            // The tween's target equals the scale just set, so it does not visibly resize
            // anything. It acts as a 0.33 s timer whose OnUpdate fades the W text copies by 0.05
            // per update.
            this.CombRectTransform.DOScale(new Vector3(1.4f, 1.4f, 1f), 0.33f).OnUpdate(delegate
            {
                this.ComboTextW.alpha = (this.ComboNumTextW.alpha = this.ComboTextW.alpha - 0.05f);
                this.AttackNumTextW.alpha = (this.AttNumTxtGW.alpha = this.AttNumTxtGW.alpha - 0.05f);
            }).SetEase(Ease.Linear).Play();

            this.AttackRectTransform.DOAnchorPos(new Vector2(10f, -35f), 0.33f);
            for (i = 19; i > 0; i--)
            {
                yield return null;
            }

            this.CombRectTransform.DOScale(new Vector3(1f, 1f, 1f), 3f);
        }

        /// <summary>
        /// Repeat animation for a panel already on screen: the attack row stays at x = 10, and both
        /// groups are enlarged by an extra amount that grows with SysModel.ComboNum rather than the
        /// argument passed to play.
        /// </summary>
        private IEnumerator PlayAnim2()
        {
            this.CombRectTransform.DOKill(false);
            this.AttackRectTransform.DOKill(false);
            this.ComboTextW.alpha = (this.ComboNumTextW.alpha = 1f);
            this.AttackNumTextW.alpha = (this.AttNumTxtGW.alpha = 1f);
            int i = 20;
            // The extra scale is 0.07 per combo above 2, capped at 0.56 from ComboNum 10 upward.
            // For example, ComboNum 6 gives 0.28, so the group pulses to 1.68 and settles at 1.28.
            float extraScale = (float)(SysModel.ComboNum - 2) * 0.07f;
            if (extraScale > 0.56f)
            {
                extraScale = 0.56f;
            }
            this.AttackRectTransform.localScale = new Vector3(1f + extraScale, 1f + extraScale, 1f);
            this.AttackRectTransform.anchoredPosition = new Vector2(10f, -35f);
            this.CombRectTransform.localScale = new Vector3(1f + extraScale, 1f + extraScale, 1f);
            for (i = 2; i > 0; i--)
            {
                yield return null;
            }

            this.CombRectTransform.localScale = new Vector3(1.4f + extraScale, 1.4f + extraScale, 1f);
            // Same no-op scale tween used as a fade timer as in PlayAnim1. The W copies are reset
            // to alpha 1 at the start, so each repeat flashes them again.
            this.CombRectTransform.DOScale(new Vector3(1.4f + extraScale, 1.4f + extraScale, 1f), 0.33f).OnUpdate(delegate
            {
                this.ComboTextW.alpha = (this.ComboNumTextW.alpha = this.ComboTextW.alpha - 0.05f);
                this.AttackNumTextW.alpha = (this.AttNumTxtGW.alpha = this.AttNumTxtGW.alpha - 0.05f);
            });
            for (i = 19; i > 0; i--)
            {
                yield return null;
            }

            this.CombRectTransform.DOScale(new Vector3(1f + extraScale, 1f + extraScale, 1f), 3f);
        }

        /// <summary>
        /// Returns at once if the panel is not currently shown, so repeated stops or a stop before
        /// any play do nothing.
        /// </summary>
        public void playStopAnim()
        {
            if (this.firstPlay)
            {
                return;
            }
            this.ComboTextW.alpha = (this.ComboNumTextW.alpha = 0f);
            this.AttackNumTextW.alpha = (this.AttNumTxtGW.alpha = 0f);
            // The scale tween again only times the OnUpdate fade of the main texts, while the
            // attack row slides right to x = 130.
            this.CombRectTransform.DOScale(this.CombRectTransform.localScale, 0.33f).OnUpdate(delegate
            {
                this.ComboText.alpha = (this.ComboNumText.alpha = this.ComboNumText.alpha - 0.05f);
                this.AttackNumText.alpha = (this.AttTxtG.alpha = this.AttTxtG.alpha - 0.05f);
            }).Play();
            this.AttackRectTransform.DOAnchorPos(new Vector2(130f, -35f), 0.33f).OnComplete(delegate
            {
                // The Unity object check skips deactivation if the GameObject was destroyed during
                // the 0.33 s slide.
                if (this.gameObject)
                {
                    this.gameObject.SetActive(false);
                }
            });

            // Resetting the flag here makes the next play use the full entrance animation.
            this.firstPlay = true;
        }

        public ComboUI()
        {
        }

        /// <summary>
        /// When the GameObject has no MonoSkin, nothing is bound and every field stays null.
        /// </summary>
        public ComboUI(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null)
            {
                this.SetMonoSkin(component);
            }
        }

        public ComboUI(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Registers this wrapper as the skin's bindData so GetByComponent returns this same
        /// instance later. It then resolves each UI part by its string key in the skin.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.ComboText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ComboText");
            this.ComboTextW = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ComboTextW");
            this.ComboNumText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ComboNumText");
            this.ComboNumTextW = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("ComboNumTextW");
            this.AttackNumText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AttackNumText");
            this.AttackNumTextW = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AttackNumTextW");
            this.AttackRectTransform = monoSkin.GetComponentInMonoSkin<RectTransform>("AttackRectTransform");
            this.CombRectTransform = monoSkin.GetComponentInMonoSkin<RectTransform>("CombRectTransform");
            this.AttTxtG = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AttTxtG");
            this.AttNumTxtGW = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("AttNumTxtGW");
            this.AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
        }
        /// <summary>
        /// True only when the wrapper exists and its MonoSkin has not been destroyed, using Unity's
        /// object truth test.
        /// </summary>
        public static implicit operator bool(ComboUI value)
        {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Reuses the wrapper already bound to the skin when there is one. Otherwise it builds a
        /// new one, which binds itself through SetMonoSkin.
        /// </summary>
        public static ComboUI GetByComponent(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null && component.bindData is ComboUI)
            {
                return component.bindData as ComboUI;
            }
            return new ComboUI(component);
        }

        private bool firstPlay = true;
        public TextMeshProUGUI ComboText;
        public TextMeshProUGUI ComboTextW;
        public TextMeshProUGUI ComboNumText;
        public TextMeshProUGUI ComboNumTextW;
        public TextMeshProUGUI AttackNumText;
        public TextMeshProUGUI AttackNumTextW;
        public RectTransform AttackRectTransform;
        public RectTransform CombRectTransform;
        public TextMeshProUGUI AttTxtG;
        public TextMeshProUGUI AttNumTxtGW;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
    }
}
