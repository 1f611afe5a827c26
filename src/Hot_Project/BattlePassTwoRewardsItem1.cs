/*
 * Drives a reward row whose only dynamic part is a bottom marker. SetData stores the data and a
 * buy callback, then UpdateView hides both marker effects, sets the outline colours of the two
 * texts, and shows the marker only when the data's Level is 0. PlayBottom plays marker state 1 or
 * 2, briefly turning on the matching effect, and pushes the row to the end of its sibling list.
 * SetMonoSkin looks up the parts by name, then AfterSetMonoSkin runs Awake and subscribes
 * OnDestroy to the skin's destroy event.
 */
using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using DG.Tweening;
using DG.Tweening;


namespace Hot_Project {
    public class BattlePassTwoRewardsItem1 {

        //Auto generated code
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public TextMeshProUGUI Text_Item1;
        public TextMeshProUGUI Text_Item2;
        public GameObject Rect_Bottom;
        public Animator Animator_Bottom;
        public GameObject Rect_BottomUnlockEffect;
        public GameObject Rect_BottomLuckEffect;

        private BattlePassTwoData m_BattlePassTwoData;
        private Action m_BuyClick;

        /// <summary>
        /// Leaves every field null, so SetMonoSkin must run before any other member is used.
        /// </summary>
        public BattlePassTwoRewardsItem1() {

        }
        /// <summary>
        /// If go has no MonoSkin, the wrapper stays unbound and its fields stay null.
        /// </summary>
        public BattlePassTwoRewardsItem1(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                this.SetMonoSkin(ms);
            }
        }
        public BattlePassTwoRewardsItem1(MonoSkin monoSkin) {
            this.SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Sets bindData so GetByComponent finds this instance again. AfterSetMonoSkin runs last
        /// because Awake may use the fields looked up above.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Text_Item1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Item1");
            this.Text_Item2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Item2");
            this.Rect_Bottom = monoSkin.GetGameObject("Rect_Bottom");
            this.Animator_Bottom = monoSkin.GetComponentInMonoSkin<Animator>("Animator_Bottom");
            this.Rect_BottomUnlockEffect = monoSkin.GetGameObject("Rect_BottomUnlockEffect");
            this.Rect_BottomLuckEffect = monoSkin.GetGameObject("Rect_BottomLuckEffect");
            this.AfterSetMonoSkin();
        }
        /// <summary>
        /// Only Awake runs here; Start is not called for this wrapper.
        /// </summary>
        public void AfterSetMonoSkin() {
            this.Awake();
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        /// <summary>
        /// True only while the wrapper exists and its MonoSkin has not been destroyed, following
        /// UnityEngine.Object's bool conversion.
        /// </summary>
        public static implicit operator bool(BattlePassTwoRewardsItem1 value) {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin; otherwise it creates one,
        /// which binds itself.
        /// </summary>
        public static BattlePassTwoRewardsItem1 GetByComponent(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is BattlePassTwoRewardsItem1) {
                return ms.bindData as BattlePassTwoRewardsItem1;
            }
            else {
                return new BattlePassTwoRewardsItem1(ms);
            }
        }

        //自定义代码写在这里
        private void Awake()
        {
            this.AddListener();
        }
        private void Start()
        {
        }
        private void OnDestroy()
        {
            this.RemoveListener();
        }
        private void AddListener()
        {
        }

        private void RemoveListener()
        {
        }

        /// <summary>
        /// Replaces the stored data and callback and redraws at once. Null battlePassData leaves
        /// the bottom marker hidden.
        /// </summary>
        public void SetData(BattlePassTwoData battlePassData, Action buyClick)
        {
            this.m_BattlePassTwoData = battlePassData;
            this.m_BuyClick = buyClick;
            this.UpdateView();
        }

        /// <summary>
        /// Does nothing when the object has no RectTransform.
        /// </summary>
        public void SetSizeDelta(Vector2 sizeDelta)
        {
            RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
            if(rectTransform != null)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
        }

        /// <summary>
        /// State 1 makes the marker fully opaque and restarts the unlock effect. State 2 makes it
        /// transparent and restarts the luck effect. Any other value skips both effects but still
        /// shows the marker and passes the value to the animator's "state" parameter. Rect_Bottom
        /// needs a CanvasGroup for the alpha writes.
        /// </summary>
        public void PlayBottom(int state)
        {
            if (state == 1)
            {
                this.Rect_Bottom.GetComponent<CanvasGroup>().alpha = 1f;
                // Turning the effect off before turning it on makes it go through a fresh enable
                // even when it was already active.
                this.Rect_BottomUnlockEffect.SetActive(false);
                this.Rect_BottomUnlockEffect.SetActive(true);
                this.Rect_BottomLuckEffect.SetActive(false);

                // The callback handed to UnityUtil.SetTimeOut with 0.5f turns the unlock effect
                // off again.
                UnityUtil.SetTimeOut(0.5f, () =>
                {
                    this.Rect_BottomUnlockEffect.SetActive(false);
                });
            }
            else if(state == 2)
            {
                this.Rect_Bottom.GetComponent<CanvasGroup>().alpha = 0f;
                this.Rect_BottomLuckEffect.SetActive(false);
                this.Rect_BottomLuckEffect.SetActive(true);
                this.Rect_BottomUnlockEffect.SetActive(false);

                // Mirrors state 1: the callback turns the luck effect off again.
                UnityUtil.SetTimeOut(0.5f, () =>
                {
                    this.Rect_BottomLuckEffect.SetActive(false);
                });
            }

            // SetAsLastSibling moves the row to the end of its parent's children, so Unity UI
            // draws it over its siblings.
            this.transform.SetAsLastSibling();
            this.Rect_Bottom.SetActive(true);
            this.Animator_Bottom.SetInteger("state", state);
        }
        private void UpdateView()
        {
            // Both effects and the marker are reset before deciding, so a redraw never keeps a
            // marker left over from an earlier SetData.
            this.Rect_BottomLuckEffect.SetActive(false);
            this.Rect_BottomUnlockEffect.SetActive(false);

            this.Text_Item1.outlineColor = CommonUtil.GetColorFromHtml("#FFF1BA60");
            this.Text_Item2.outlineColor = CommonUtil.GetColorFromHtml("#FFFFFF60");
            this.Rect_Bottom.SetActive(false);

            if (this.m_BattlePassTwoData != null)
            {
                // Only Level 0 shows the marker; any other level leaves it hidden.
                if (this.m_BattlePassTwoData.Level == 0)
                {
                    this.Rect_Bottom.SetActive(true);
                    this.transform.SetAsLastSibling();
                }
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

        /// <summary>
        /// Invokes the buy callback from SetData; the ?. makes a null callback a no-op.
        /// </summary>
        private void OnBuyClick()
        {
            this.m_BuyClick?.Invoke();
        }
    }
}
