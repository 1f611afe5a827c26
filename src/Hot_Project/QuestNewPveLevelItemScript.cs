/*
 * Drives one level tile in a quest's level list. SetData takes the quest and a level summary and
 * derives from them the level state, the month top score and the total score. It then redraws the
 * index and a "top/total" score line, and switches between the passed, in-progress and locked
 * panels. A gray or normal shader effect is applied to the panels one frame later through a
 * coroutine run on AppEngine. Clicks reach the caller's callback only in the Unlock and Pass
 * states. Binding through MonoSkin resolves children by name, registers listeners and removes them
 * when the skin is destroyed.
 */
using HotMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{

    public class QuestNewPveLevelItemScript
    {
        /// <summary>
        /// 文字 索引
        /// </summary>
        public TextMeshProUGUI Text_Index;
        /// <summary>
        /// 当前分数
        /// </summary>
        public GameObject Rect_Score;
        public TextMeshProUGUI Text_Score;
        /// <summary>
        /// 游戏内按钮 点击开始 进入战斗
        /// </summary>
        public GameButton GameButton_Item;
        /// <summary>
        /// 已通关样式
        /// </summary>
        public GameObject Rect_Pass;
        /// <summary>
        /// 进行中样式
        /// </summary>
        public GameObject Rect_Working;
        /// <summary>
        /// 未开始样式
        /// </summary>
        public GameObject Rect_Lock;

        //my code start here
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// Set only in SetData; both the panel switching and the click gate read m_QuestLevelState,
        /// so clicks follow the state from the last SetData call.
        /// </summary>
        private QuestSummaryLevelInfo m_QuestLevelInfo;
        private QuestLevelState m_QuestLevelState;
        //点击执行
        private Action m_ItemClick;
        //最高分数
        private int m_TopScore;
        //总分数
        private int m_TotalScore;
        //my code end here
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        //my code start here
        public void SetData(QuestInfo questInfo, QuestSummaryLevelInfo questLevelInfo, Action callback = null)
        {     
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;
            // The state must be derived before UpdateView, because SetState switches on it.
            m_QuestLevelState = m_QuestLevelInfo.GetLevelState(m_QuestInfo);
            m_ItemClick = callback;
            m_TopScore = m_QuestLevelInfo.GetMonthLevelTopScore(m_QuestInfo);
            m_TotalScore = m_QuestLevelInfo.GetMonthLevelTotalScore(m_QuestInfo);
            UpdateView();
            Show();
        }
        /// <summary>
        /// 界面更新
        /// </summary>
        void UpdateView()
        {
            Text_Index.text = string.Format("{0}",m_QuestLevelInfo.Index);
            // For example, a top score of 80 and a total of 120 display as "80/120".
            Text_Score.text = string.Format("{0}/{1}",m_TopScore,m_TotalScore);

            SetState();
        }

        /// <summary>
        /// Each case sets all five objects explicitly, so a tile reused for another level keeps no
        /// panel from its previous state. A state outside the three cases leaves them unchanged,
        /// but the effect coroutine still starts.
        /// </summary>
        private void SetState()
        {
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Pass:
                    // In Pass and Unlock the button is shown. In Lock it is hidden, so taps cannot
                    // reach OnItemClick for locked levels.
                    GameButton_Item.gameObject.SetActive(true);
                    Rect_Pass.SetActive(true);
                    Rect_Working.SetActive(false);
                    Rect_Lock.SetActive(false);
                    // Only Pass hides the score panel; Unlock and Lock keep it visible.
                    Rect_Score.SetActive(false);
                    break;
                case QuestLevelState.Unlock:
                    GameButton_Item.gameObject.SetActive(true);
                    Rect_Pass.SetActive(false);
                    Rect_Working.SetActive(true);
                    Rect_Lock.SetActive(false);
                    Rect_Score.SetActive(true);
                    break;
                case QuestLevelState.Lock:
                    GameButton_Item.gameObject.SetActive(false);
                    Rect_Pass.SetActive(false);
                    Rect_Working.SetActive(false);
                    Rect_Lock.SetActive(true);
                    Rect_Score.SetActive(true);
                    break;
            }
            // The class is not a MonoBehaviour, so the coroutine runs on AppEngine.Instance.
            AppEngine.Instance.StartCoroutine(SetEffect());
        }
        /// <summary>
        /// Lock grays both the lock and score panels. Unlock and Pass reset only the score panel to
        /// normal, because the lock panel is hidden in those states.
        /// </summary>
        IEnumerator SetEffect()
        {
            // The state is read after the wait. If SetData runs twice in one frame, both
            // coroutines apply the newest state.
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.Gray);
                    ShaderManager.SetEffect(Rect_Score.transform, ShaderType.Gray);
                    break;
                case QuestLevelState.Unlock:
                    ShaderManager.SetEffect(Rect_Score.transform, ShaderType.Normal);
                    break;
                case QuestLevelState.Pass:
                    ShaderManager.SetEffect(Rect_Score.transform, ShaderType.Normal);
                    break;
            }
        }
        //my code end here
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Called from AfterSetMonoSkin, not by Unity.
        /// </summary>
        void Start()
        {
            AddListener();
        }
        void OnDestroy()
        {
            RemoveListener();
        }
        void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        void OnItemClick()
        {
            // The state is checked here as well as through the button's visibility, so a click in
            // Lock never reaches the callback. A null callback is also skipped.
            if(m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
            {
                if (m_ItemClick != null)
                {
                    m_ItemClick();
                }
            }
        }
        void OnSettingLanguageChange()
        {

        }
        //my code start here

        public QuestNewPveLevelItemScript() {

        }

        /// <summary>
        /// Binds only when the object has a MonoSkin; otherwise the fields stay null.
        /// </summary>
        public QuestNewPveLevelItemScript(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null) {
                SetMonoSkin(skin);
            }
        }

        public QuestNewPveLevelItemScript(MonoSkin monoSkin) {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// bindData is set first so GetByComponent can find this wrapper. Children are resolved by
        /// name before AfterSetMonoSkin registers the listeners.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Text_Index = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
            Rect_Score = monoSkin.GetGameObject("Rect_Score");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            Rect_Working = monoSkin.GetGameObject("Rect_Working");
            Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Listeners are added now and removed through the skin's destroy event, so their lifetime
        /// follows the skin.
        /// </summary>
        public void AfterSetMonoSkin() {
            Start();
            monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        /// <summary>
        /// True only when the wrapper exists and its skin passes Unity's object check, which turns
        /// false once the skin's object is destroyed.
        /// </summary>
        public static implicit operator bool(QuestNewPveLevelItemScript value) {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the wrapper already stored in bindData; otherwise creates one, which binds the
        /// skin.
        /// </summary>
        public static QuestNewPveLevelItemScript GetByComponent(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is QuestNewPveLevelItemScript) {
                return skin.bindData as QuestNewPveLevelItemScript;
            }            
            return new QuestNewPveLevelItemScript(skin);
        }
    }
}
