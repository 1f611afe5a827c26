/*
 * Renders one level row of a two-track reward list. AwardItem_1 shows the level's BattlePass*
 * reward and AwardItem_2 its FreePass* reward. SetData stores the pass data, the row's level info,
 * the level just received, a claim and a buy callback, and a luck-effect switch; UpdateView then
 * rebuilds every lock, claim, received and effect state from them. The claim button invokes the
 * claim callback, and the two received buttons show a claimed tip beside themselves. SetMonoSkin
 * looks up all parts by name before AfterSetMonoSkin runs Awake, which wires the buttons, and the
 * skin's destroy event runs OnDestroy, which unwires them.
 */
using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using DG.Tweening;
using DG.Tweening;

namespace Hot_Project {
    public class BattlePassTwoRewardsItem2 {

        //Auto generated code
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public AwardItemScript1 AwardItem_1;
        public GameObject Rect_Lock1;
        public GameObject Rect_Received1;
        public GameButton GameButton_Received1;
        public GameObject Rect_AwardItemEffect1;
        public Animator Animator_Received1;
        public GameObject Rect_Frame;
        public GameObject Rect_Claim;
        public GameButton GameButton_Claim;
        public AwardItemScript1 AwardItem_2;
        public GameObject Rect_Received2;
        public GameButton GameButton_Received2;
        public GameObject Rect_AwardItemEffect2;
        public Animator Animator_Received2;
        public TextMeshProUGUI Text_Level;
        public GameObject Rect_LevelEffect;
        public GameObject Rect_Progress;
        public GameObject Rect_Bottom;
        public Animator Animator_Bottom;
        public GameObject Rect_BottomUnlockEffect;
        public GameObject Rect_BottomLuckEffect;
        public GameObject Rect_BottoEffect;

        private BattlePassTwoData m_BattlePassTwoData;
        private BattlepassLevelInfo m_BattlepassLevelInfo;
        private Action m_ClaimClick;
        private Action m_BuyClick;
        /// <summary>
        /// When true, the row at the player's level plays bottom state 2 instead of showing a plain
        /// marker.
        /// </summary>
        private bool m_IsLuckEffect;
        /// <summary>
        /// The level whose received animators are enabled on redraw; every other row keeps them
        /// disabled.
        /// </summary>
        private int m_ReceivedLevel;

        public BattlePassTwoRewardsItem2() {

        }
        /// <summary>
        /// If go has no MonoSkin, the wrapper stays unbound and its fields stay null.
        /// </summary>
        public BattlePassTwoRewardsItem2(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                this.SetMonoSkin(ms);
            }
        }
        public BattlePassTwoRewardsItem2(MonoSkin monoSkin) {
            this.SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Sets bindData so GetByComponent finds this instance again. AfterSetMonoSkin runs last
        /// because Awake's AddListener uses the GameButton fields looked up here.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.AwardItem_1 = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("AwardItem_1");
            this.Rect_Lock1 = monoSkin.GetGameObject("Rect_Lock1");
            this.Rect_Received1 = monoSkin.GetGameObject("Rect_Received1");
            this.GameButton_Received1 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Received1");
            this.Rect_AwardItemEffect1 = monoSkin.GetGameObject("Rect_AwardItemEffect1");
            this.Animator_Received1 = monoSkin.GetComponentInMonoSkin<Animator>("Animator_Received1");
            this.Rect_Frame = monoSkin.GetGameObject("Rect_Frame");
            this.Rect_Claim = monoSkin.GetGameObject("Rect_Claim");
            this.GameButton_Claim = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Claim");
            this.AwardItem_2 = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("AwardItem_2");
            this.Rect_Received2 = monoSkin.GetGameObject("Rect_Received2");
            this.GameButton_Received2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Received2");
            this.Rect_AwardItemEffect2 = monoSkin.GetGameObject("Rect_AwardItemEffect2");
            this.Animator_Received2 = monoSkin.GetComponentInMonoSkin<Animator>("Animator_Received2");
            this.Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
            this.Rect_LevelEffect = monoSkin.GetGameObject("Rect_LevelEffect");
            this.Rect_Progress = monoSkin.GetGameObject("Rect_Progress");
            this.Rect_Bottom = monoSkin.GetGameObject("Rect_Bottom");
            this.Animator_Bottom = monoSkin.GetComponentInMonoSkin<Animator>("Animator_Bottom");
            this.Rect_BottomUnlockEffect = monoSkin.GetGameObject("Rect_BottomUnlockEffect");
            this.Rect_BottomLuckEffect = monoSkin.GetGameObject("Rect_BottomLuckEffect");
            this.Rect_BottoEffect = monoSkin.GetGameObject("Rect_BottoEffect");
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
        public static implicit operator bool(BattlePassTwoRewardsItem2 value) {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin; otherwise it creates one,
        /// which binds itself.
        /// </summary>
        public static BattlePassTwoRewardsItem2 GetByComponent(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is BattlePassTwoRewardsItem2) {
                return ms.bindData as BattlePassTwoRewardsItem2;
            }
            else {
                return new BattlePassTwoRewardsItem2(ms);
            }
        }

        /// <summary>
        /// Null until SetData is called.
        /// </summary>
        public BattlepassLevelInfo BattlepassLevelInfo
        {
            get
            {
                return m_BattlepassLevelInfo;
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
            // The three onEnableClick listeners added here are removed in RemoveListener when the
            // skin's destroy event calls OnDestroy.
            this.GameButton_Claim.onEnableClick.AddListener(this.OnClaimClick);
            this.GameButton_Received1.onEnableClick.AddListener(this.OnReceived1Click);
            this.GameButton_Received2.onEnableClick.AddListener(this.OnReceived2Click);
        }

        private void RemoveListener()
        {
            this.GameButton_Claim.onEnableClick.RemoveListener(this.OnClaimClick);
            this.GameButton_Received1.onEnableClick.RemoveListener(this.OnReceived1Click);
            this.GameButton_Received2.onEnableClick.RemoveListener(this.OnReceived2Click);
        }

        /// <summary>
        /// Every argument replaces the previous one, and UpdateView runs immediately.
        /// </summary>
        public void SetData(BattlePassTwoData battlePassTwoData, BattlepassLevelInfo battlepassLevelInfo, int receivedLevel, Action claimClick, Action buyClick, bool isLuckEffect)
        {
            this.m_BattlePassTwoData = battlePassTwoData;
            this.m_BattlepassLevelInfo = battlepassLevelInfo;
            this.m_ReceivedLevel = receivedLevel;
            this.m_ClaimClick = claimClick;
            this.m_BuyClick = buyClick;
            this.m_IsLuckEffect = isLuckEffect;
            this.UpdateView();
        }

        public void SetSizeDelta(Vector2 sizeDelta)
        {
            RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
            if(rectTransform != null)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
        }

        /// <summary>
        /// State 1 makes the marker opaque and restarts the unlock effect. State 2 makes it
        /// transparent and restarts the luck effect. In both cases the callback handed to
        /// UnityUtil.SetTimeOut with 0.5f turns that effect off again. Any other value skips the
        /// effects but still shows the marker and sets the animator's "state" parameter.
        /// Rect_Bottom needs a CanvasGroup.
        /// </summary>
        public void PlayBottom(int state)
        {
            if (state == 1)
            {
                this.Rect_Bottom.GetComponent<CanvasGroup>().alpha = 1f;
                this.Rect_BottomUnlockEffect.SetActive(false);
                this.Rect_BottomUnlockEffect.SetActive(true);
                this.Rect_BottomLuckEffect.SetActive(false);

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

                UnityUtil.SetTimeOut(0.5f, () =>
                {
                    this.Rect_BottomLuckEffect.SetActive(false);
                });
            }

            this.transform.SetAsLastSibling();
            // Unlike UpdateView's defaults, the progress part is switched on together with the
            // marker.
            this.Rect_Progress.SetActive(true);
            this.Rect_Bottom.SetActive(true);
            this.Animator_Bottom.SetInteger("state", state);
        }
        private void UpdateView()
        {
            // Effects are cleared and the marker made opaque even when data is missing. Everything
            // else is set only when both the pass data and the level info are non-null; otherwise
            // the row keeps its previous look.
            this.Rect_BottomLuckEffect.SetActive(false);
            this.Rect_BottomUnlockEffect.SetActive(false);

            this.Rect_Bottom.GetComponent<CanvasGroup>().alpha = 1f;
            if (m_BattlePassTwoData != null && m_BattlepassLevelInfo != null)
            {
                this.AwardItem_1.SetData(this.m_BattlepassLevelInfo.BattlePassRewardType, this.m_BattlepassLevelInfo.BattlePassRewardId, this.m_BattlepassLevelInfo.BattlePassRewardCount);
                this.AwardItem_2.SetData(this.m_BattlepassLevelInfo.FreePassRewardType, this.m_BattlepassLevelInfo.FreePassRewardId, this.m_BattlepassLevelInfo.FreePassRewardCount);
                this.Text_Level.text = this.m_BattlepassLevelInfo.Level.ToString();

                // Received animators start disabled on every redraw. They are enabled below only
                // on the row whose Level equals m_ReceivedLevel, so only the freshly received row
                // animates.
                this.Animator_Received1.enabled = false;
                this.Animator_Received2.enabled = false;

                // A UI flag of exactly 1 shows the highlight effect; any other value hides it.
                this.Rect_AwardItemEffect1.SetActive(this.m_BattlepassLevelInfo.BattlePassUIFlag == 1);
                this.Rect_AwardItemEffect2.SetActive(this.m_BattlepassLevelInfo.FreePassUIFlag == 1);

                // The default look is an unreached row: the first reward is locked, nothing is
                // received or claimable, and the frame is shown.
                this.Rect_Lock1.SetActive(true);
                this.Rect_Received1.SetActive(false);
                this.Rect_Received2.SetActive(false);
                this.Rect_Claim.SetActive(false);
                this.Rect_Progress.SetActive(false);
                this.Rect_LevelEffect.SetActive(false);
                this.Rect_Bottom.SetActive(false);
                this.Rect_Frame.SetActive(true);

                // A PayFlag of 1 unlocks the AwardItem_1 side at every level, reached or not.
                if (m_BattlePassTwoData.PayFlag == 1)
                {
                    this.Rect_Lock1.SetActive(false);
                }

                // For reached rows, Flag picks what is shown. Going branch by branch, 1 marks the
                // AwardItem_2 side received, 2 the AwardItem_1 side, 3 both, and 0 neither. A Flag
                // outside 0 to 3 leaves the claim hidden. After the branch, the progress and level
                // effect are shown and the frame is hidden.
                if (m_BattlePassTwoData.Level >= this.m_BattlepassLevelInfo.Level)
                {
                    if (this.m_BattlepassLevelInfo.Flag == 0)
                    {
                        // When FreePassRewardType is 0, the claim shows only when PayFlag is 1.
                        // Example: PayFlag 0 with type 0 hides the claim, while PayFlag 0 with
                        // type 3 shows it.
                        if (this.m_BattlepassLevelInfo.FreePassRewardType == 0)
                        {
                            this.Rect_Claim.SetActive(m_BattlePassTwoData.PayFlag == 1);
                        }
                        else
                        {
                            this.Rect_Claim.SetActive(true);
                        }
                    }
                    else if (this.m_BattlepassLevelInfo.Flag == 1)
                    {
                        // Example: PayFlag 0 with FreePassRewardType 5 hides the claim, shows
                        // Received2 and leaves Lock1 on.
                        this.Rect_Claim.SetActive(m_BattlePassTwoData.PayFlag == 1);
                        this.Rect_Received2.SetActive(this.m_BattlepassLevelInfo.FreePassRewardType != 0);

                        if (this.m_BattlepassLevelInfo.Level == m_ReceivedLevel)
                        {
                            if (this.m_BattlepassLevelInfo.FreePassRewardType != 0)
                            {
                                this.Animator_Received2.enabled = true;
                            }
                        }
                    }
                    else if (this.m_BattlepassLevelInfo.Flag == 2)
                    {
                        // Flag 2 and Flag 3 hide Lock1 even when PayFlag is not 1.
                        this.Rect_Claim.SetActive(false);
                        this.Rect_Lock1.SetActive(false);
                        this.Rect_Received1.SetActive(true);

                        if (this.m_BattlepassLevelInfo.Level == m_ReceivedLevel)
                        {
                            this.Animator_Received1.enabled = true;
                        }
                    }
                    else if (this.m_BattlepassLevelInfo.Flag == 3)
                    {
                        this.Rect_Claim.SetActive(false);
                        this.Rect_Lock1.SetActive(false);
                        this.Rect_Received1.SetActive(true);
                        this.Rect_Received2.SetActive(this.m_BattlepassLevelInfo.FreePassRewardType != 0);
                        if (this.m_BattlepassLevelInfo.Level == m_ReceivedLevel)
                        {
                            this.Animator_Received1.enabled = true;
                            if (this.m_BattlepassLevelInfo.FreePassRewardType != 0)
                            {
                                this.Animator_Received2.enabled = true;
                            }
                        }
                    }

                    this.Rect_Progress.SetActive(true);
                    this.Rect_LevelEffect.SetActive(true);
                    this.Rect_Frame.SetActive(false);
                }
                // The marker goes only on the row equal to the player's level, and only when the
                // info for the next level has a non-zero ReqExp. Because && short-circuits,
                // GetBattlepassLevelInfo is not called on any other row.
                if (m_BattlePassTwoData.Level == this.m_BattlepassLevelInfo.Level && m_BattlePassTwoData.GetBattlepassLevelInfo(this.m_BattlepassLevelInfo.Level + 1).ReqExp != 0)
                {
                    // With the luck switch on, the marker plays state 2 (transparent, luck
                    // effect). Otherwise it is only shown and moved to the end of its siblings,
                    // with no animator state set.
                    if (m_IsLuckEffect)
                    {
                        this.PlayBottom(2);
                    }
                    else
                    {
                        this.Rect_Bottom.SetActive(true);
                        this.transform.SetAsLastSibling();
                    }
                }

                // Every fifth level shows this effect: levels 5 and 10 do, 7 does not. Level 0
                // would too, since 0 % 5 is 0.
                this.Rect_BottoEffect.SetActive(m_BattlepassLevelInfo.Level % 5 == 0);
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
        /// Invokes the claim callback from SetData; the ?. makes a null callback a no-op.
        /// </summary>
        private void OnClaimClick()
        {
            this.m_ClaimClick?.Invoke();
        }

        /// <summary>
        /// Both received buttons show the same localized claimed tip at the button's world x and y.
        /// The Vector2 drops z.
        /// </summary>
        private void OnReceived1Click()
        {
            var title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_reward_claimed_title");
            var desc = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_reward_claimed_desc");
            TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Received1.transform.position.x, GameButton_Received1.transform.position.y), 0.5f);
        }
        private void OnReceived2Click()
        {
            var title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_reward_claimed_title");
            var desc = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_reward_claimed_desc");
            TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Received2.transform.position.x, GameButton_Received2.transform.position.y), 0.5f);
        }

        /// <summary>
        /// Invokes the buy callback from SetData; a null callback does nothing.
        /// </summary>
        private void OnBuyClick()
        {
            this.m_BuyClick?.Invoke();
        }
    }
}
