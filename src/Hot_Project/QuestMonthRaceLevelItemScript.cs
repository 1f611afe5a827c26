/*
 * Drives one level tile in a monthly race level list. SetData reads the level's state and the
 * player's top score; UpdateView and SetState then switch the lock, working, pass, score and
 * play-now children and color the energy cost. SetMonoSkin caches the controls, registers click
 * and language listeners, and starts a coroutine on the MonoSkin that every 2 seconds flips an
 * unlocked tile that already has a score between its score view and its play-now view. OnDestroy,
 * raised by the skin, removes the listeners and stops that coroutine. A tile click is passed to
 * the callback only for unlocked or passed levels; the other buttons open tips.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
    public class QuestMonthRaceLevelItemScript {
        /// <summary>
        /// 挂在节点上的monoskin
        /// </summary>
        public MonoSkin monoSkin;
        /// <summary>
        /// 绑定的游戏物体
        /// </summary>
        public GameObject gameObject;
        /// <summary>
        /// gameobject的transform，即节点自身的位置
        /// </summary>
        public Transform transform;
        public GameButton GameButton_Item;
        public GameObject Rect_Working;
        public GameObject Rect_Pass;
        public GameObject Rect_Label;
        public Image Image_Label;
        public GameButton GameButton_Label;
        public GameObject Rect_Score;
        public TMPro.TextMeshProUGUI Text_Score;
        public GameObject Rect_PlayNow;
        public GameObject Rect_Lock;
        public TMPro.TextMeshProUGUI Text_Index;
        public GameObject Rect_Consume;
        public GameButton GameButton_ConsumeItem;
        public GameButton Image_ConsumeItemIcon;
        public TMPro.TextMeshProUGUI Text_ConsumeItemNum;
        public GameButton GameButton_Skill1;
        public GameButton GameButton_Skill2;
        public GameButton GameButton_Skill3;
        public Image Image_Skill1;
        public Image Image_Skill3;
        /// <summary>
        /// Records the icon types whose sprites SetSkill has loaded.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        /// <summary>
        /// Callback stored by SetData and invoked by OnItemClick.
        /// </summary>
        private System.Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        private QuestLevelInfo m_QuestLevelInfo;
        private QuestLevelState m_QuestLevelState;
        private int m_TopScore;
        /// <summary>
        /// Whether the play-now view shows instead of the score. SetData sets it to true only when
        /// the level has no top score, and OnMonthRace later toggles it.
        /// </summary>
        private bool m_IsPlayNow;
        /// <summary>
        /// Handle of the 2-second toggle coroutine, kept so that RemoveListener can stop it.
        /// </summary>
        private Coroutine m_onMonthRaceCoroutine;

        public QuestMonthRaceLevelItemScript() {
        }
        public QuestMonthRaceLevelItemScript(GameObject go) {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
                SetMonoSkin(monoSkin);
        }
        public QuestMonthRaceLevelItemScript(MonoSkin monoSkin) {
            SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Returns the instance already bound to the object's MonoSkin, so listeners and the toggle
        /// coroutine are not started twice for one skin; otherwise it creates and binds a new
        /// instance.
        /// </summary>
        public static QuestMonthRaceLevelItemScript GetByComponent(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is QuestMonthRaceLevelItemScript)
                return skin.bindData as QuestMonthRaceLevelItemScript;
            return new QuestMonthRaceLevelItemScript(skin);
        }
        /// <summary>
        /// Must run before SetData. It sets the bindData back-reference, caches the controls
        /// SetData writes to, and through AfterSetMonoSkin starts the listeners and the toggle
        /// coroutine.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            // 将自身绑定到monoskin中，方便下次用
            monoSkin.bindData = this;
            // 记录数据
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            // 获取控件
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            Rect_Working = monoSkin.GetGameObject("Rect_Working");
            Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            Rect_Label = monoSkin.GetGameObject("Rect_Label");
            Image_Label = monoSkin.GetComponentInMonoSkin<Image>("Image_Label");
            GameButton_Label = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
            Rect_Score = monoSkin.GetGameObject("Rect_Score");
            Text_Score = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Score");
            Rect_PlayNow = monoSkin.GetGameObject("Rect_PlayNow");
            Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
            Text_Index = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Index");
            Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
            GameButton_ConsumeItem = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_ConsumeItem");
            Image_ConsumeItemIcon = monoSkin.GetComponentInMonoSkin<GameButton>("Image_ConsumeItemIcon");
            Text_ConsumeItemNum = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_ConsumeItemNum");
            GameButton_Skill1 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill1");
            GameButton_Skill3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
            Image_Skill1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill1");
            Image_Skill3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill3");

            // 后续处理
            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin() {
            Start();

            // 添加节点删除后的事件
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// The result is false for a null reference and, through UnityEngine.Object's bool
        /// conversion, also false once the bound MonoSkin has been destroyed.
        /// </summary>
        public static implicit operator bool(QuestMonthRaceLevelItemScript value) {
            return value != null && value.monoSkin;
        }

        private void Start() {
            AddListener();
        }

        private void OnDestroy() {
            RemoveListener();
        }
        private void AddListener() {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            GameButton_Label.onEnableClick.AddListener(OnLabelClick);
            GameButton_ConsumeItem.onEnableClick.AddListener(OnConsumeItemClick);
            GameButton_Skill1.onEnableClick.AddListener(OnSkill1Click);
            GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);

            // 监听语言改变
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
            // Started at bind time and independent of SetData; OnMonthRace acts only after SetData
            // has stored an unlocked state and a positive score.
            m_onMonthRaceCoroutine = monoSkin.StartCoroutine(OnMonthRaceCoroutine());
        }
        private void RemoveListener() {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
            GameButton_ConsumeItem.onEnableClick.RemoveListener(OnConsumeItemClick);
            GameButton_Skill1.onEnableClick.RemoveListener(OnSkill1Click);
            GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);

            // 监听语言改变
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
            // Stops the coroutine started in AddListener, keeping the start and stop paired across
            // the bind and destroy cycle.
            monoSkin.StopCoroutine(m_onMonthRaceCoroutine);
        }


        /// <summary>
        /// Calls OnMonthRace at once and then every 2 seconds, reusing one WaitForSeconds for every
        /// wait. The loop ends only when the coroutine is stopped.
        /// </summary>
        private IEnumerator OnMonthRaceCoroutine() {
            WaitForSeconds waitor = new WaitForSeconds(2.0f);
            while (true) {
                OnMonthRace();
                yield return waitor;
            }
        }

        /// <summary>
        /// questLevelInfo must not be null, because it and its ConfActiveInfo are dereferenced. A
        /// top score of 0 or less starts the tile in play-now; a score of 1200 starts it showing
        /// the score.
        /// </summary>
        public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, System.Action callback = null) {
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;
            m_QuestLevelState = m_QuestLevelInfo.GetLevelState(m_QuestInfo);
            m_TopScore = m_QuestInfo.GetMonthLevelTopScore(m_QuestLevelInfo.Id);
            m_IsPlayNow = m_TopScore <= 0;
            m_ItemClick = callback;
            UpdateView();
            Show();
            // The skill icons are set after Show; each icon hides itself when its skill id is 0 or
            // less.
            SetSkill(Image_Skill1, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
            SetSkill(Image_Skill3, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
        }

        private void UpdateView() {
            Text_Index.text = $"{m_QuestLevelInfo.Index}";
            Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
            // N0 formats the score with group separators and no decimals; for example, 12345
            // becomes 12,345 under an English culture.
            Text_Score.text = m_TopScore.ToString("N0");
            // Locked levels show the energy cost in one fixed color. Other levels choose a color
            // by whether PveEnergy covers the cost; for example, 5 energy against a cost of 6 uses
            // the shortage color.
            if (m_QuestLevelState == QuestLevelState.Lock) {
                Text_ConsumeItemNum.text = string.Format("<color={0}>{1}</color>", "#F1F1F1", m_QuestLevelInfo.Energy);
            } else {
                bool isEnough = PlayerModel.Instance.PveEnergy >= m_QuestLevelInfo.Energy;
                Text_ConsumeItemNum.text = isEnough ? string.Format("<color={0}>{1}</color>", "#ADFF31", m_QuestLevelInfo.Energy) :
                    string.Format("<color={0}>{1}</color>", "#F65356", m_QuestLevelInfo.Energy);
            }
            // 根据关卡状态设置动画
            SetState();
        }
        /// <summary>
        /// Each state sets all seven children. For Unlock, the score and play-now children are
        /// exclusive according to m_IsPlayNow, which OnMonthRace flips later. Any other state value
        /// leaves the children as they were.
        /// </summary>
        private void SetState() {
            switch (m_QuestLevelState) {
                case QuestLevelState.Lock:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(false);
                    Rect_Lock.SetActive(true);
                    Rect_Label.SetActive(false);
                    Rect_Score.SetActive(false);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);
                    break;
                case QuestLevelState.Unlock:
                    Rect_Working.SetActive(true);
                    Rect_Pass.SetActive(false);
                    Rect_Lock.SetActive(false);
                    Rect_Label.SetActive(true);
                    Rect_Score.SetActive(!m_IsPlayNow);
                    Rect_PlayNow.SetActive(m_IsPlayNow);
                    Rect_Consume.SetActive(true);
                    break;
                case QuestLevelState.Pass:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(true);
                    Rect_Lock.SetActive(false);
                    Rect_Label.SetActive(true);
                    Rect_Score.SetActive(true);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);
                    break;
            }

            // Shader effects are applied later through AppEngine's coroutine runner, not inside
            // this call.
            AppEngine.Instance.StartCoroutine(SetEffect());
        }

        /// <summary>
        /// A skillId of 0 or less hides the icon and returns. If ConfSkill has no entry for the id,
        /// the icon stays visible with its current sprite.
        /// </summary>
        public void SetSkill(Image skillImage, int skillId) {
            if (skillId > 0) {
                skillImage.gameObject.SetActive(true);
            } else {
                skillImage.gameObject.SetActive(false);
                return;
            }
            var hero = ConfSkill.Get(skillId);
            if (hero != null) {
                skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Skill, hero.icon);
                _needUnload.AddUnloadSprite(IconType.IconType_Skill);
            }
        }

        /// <summary>
        /// Waits until the end of the frame and only then reads m_QuestLevelState, so a later
        /// SetData in the same frame decides the effect. Locked tiles apply ReadOnlyReadOnly to
        /// both the lock and cost areas; the other states apply ReadOnly to the cost area only.
        /// </summary>
        private IEnumerator SetEffect() {
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState) {
                case QuestLevelState.Lock:
                    ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.ReadOnlyReadOnly);
                    ShaderManager.SetEffect(Rect_Consume.transform, ShaderType.ReadOnlyReadOnly);
                    break;
                case QuestLevelState.Unlock:
                    ShaderManager.SetEffect(Rect_Consume.transform, ShaderType.ReadOnly);
                    break;
                case QuestLevelState.Pass:
                    ShaderManager.SetEffect(Rect_Consume.transform, ShaderType.ReadOnly);
                    break;
            }
        }

        public void Show() {
            gameObject.SetActive(true);
        }
        public void Hide() {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Clicks on locked levels are ignored, and the callback may be null.
        /// </summary>
        private void OnItemClick() {
            if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass) {
                m_ItemClick?.Invoke();
            }
        }

        /// <summary>
        /// The tip is placed 0.2 right of and 0.8 below the label button's world position.
        /// </summary>
        private void OnLabelClick() {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"),
                LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"),
                    new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f));
        }

        /// <summary>
        /// The tip body comes from BabylonTowerModel for the level's battleSkill and is placed 0.2
        /// right of and 0.6 above the button.
        /// </summary>
        private void OnSkill1Click() {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill),
                new Vector2(GameButton_Skill1.transform.position.x + 0.2f, GameButton_Skill1.transform.position.y + 0.6f));
        }

        private void OnSkill2Click() {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill2),
                new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f));
        }

        /// <summary>
        /// Same as OnSkill1Click, but for battleSkill3 and its own button.
        /// </summary>
        private void OnSkill3Click() {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3),
                new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f));
        }

        /// <summary>
        /// Energy-cost tip, placed at the same offset as the skill tips.
        /// </summary>
        private void OnConsumeItemClick() {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                    new Vector2(GameButton_ConsumeItem.transform.position.x + 0.2f, GameButton_ConsumeItem.transform.position.y + 0.6f));
        }

        private void OnSettingLanguageChange() {
        }

        /// <summary>
        /// Only unlocked levels with a positive top score alternate; with a score of 1200, the tile
        /// switches between the score and play-now every 2 seconds. Passed levels keep the score
        /// view that SetState set, and locked levels show neither view.
        /// </summary>
        private void OnMonthRace() {
            if (m_QuestLevelState == QuestLevelState.Unlock && m_TopScore > 0) {
                m_IsPlayNow = !m_IsPlayNow;
                Rect_Score.SetActive(!m_IsPlayNow);
                Rect_PlayNow.SetActive(m_IsPlayNow);
            }
        }
    }
}
