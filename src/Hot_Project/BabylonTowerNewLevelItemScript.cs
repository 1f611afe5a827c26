/*
 * Drives one level entry in a tower level list. SetData stores the quest and level, then asks
 * BabylonTowerNewModel for the level state and top score. From these it refreshes the index,
 * label, state panels, skill icons and bless box. The click handlers and the bless-box
 * notification read those stored fields, so they act on whatever SetData last set. Start
 * subscribes to the buttons and the notification, and OnDestroy unsubscribes and releases the
 * sprites recorded in _needUnload. An item click reaches the caller's callback only for unlocked
 * or passed levels. The bless box opens a choose-bless window for passed levels and shows a tip
 * otherwise.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

namespace Hot_Project
{
    public partial class BabylonTowerNewLevelItemScript
    {
        #region Widget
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
        public GameButton GameButton_Skill;
        public GameButton GameButton_Skill2;
        public GameButton GameButton_Skill3;
        public Image Image_Skill;
        public Image Image_Skill2;
        public Image Image_Skill3;
        public Image Image_BlessBox;
        public GameButton GameButton_BlessBox;
        public Image passImg;
        public Image bgImg;
        #endregion

        /// <summary>
        /// Callback passed to SetData; it may be null, and OnItemClick checks for that.
        /// </summary>
        private Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        private QuestLevelInfo m_QuestLevelInfo;
        private QuestLevelState m_QuestLevelState;
        /// <summary>
        /// Current score from the model's pass-score record, or 0 when the model returns no record.
        /// </summary>
        private int m_TopScore;
        /// <summary>
        /// True when there is no positive score, so the play-now panel is shown instead of the
        /// score panel.
        /// </summary>
        private bool m_IsPlayNow;

        public GameObject EffectObj;

        /// <summary>
        /// Records the icon types loaded for this item so ReplaceAssetManager can unload them;
        /// OnDestroy sets it to null and SetData creates it again.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        // Use this for initialization
        void Start()
        {
            AddListener();
        }

        void OnDestroy()
        {
            RemoveListener();

            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        void OnDisable()
        {
            // Releases the recorded sprites but keeps the table, unlike OnDestroy.
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            GameButton_Label.onEnableClick.AddListener(OnLabelClick);
            GameButton_Skill.onEnableClick.AddListener(OnSkillClick);
            GameButton_Skill2.onEnableClick.AddListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.AddListener(OnBlessBoxClick);
            // The handler only hides the bless box once the model lists this level's box as
            // opened.
            NotificationManager.Instance.Add("ApplicationCMD_UpdateNewBTBlessBox", OnUpdateBlessBox);          
        }

        /// <summary>
        /// Must remove exactly the handlers AddListener added, or a destroyed item would keep
        /// receiving clicks and notifications.
        /// </summary>
        void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
            GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
            GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateNewBTBlessBox", OnUpdateBlessBox);
          
        }

        /// <summary>
        /// Example: if GetBTLevelPassScore returns null, m_TopScore stays 0, m_IsPlayNow is true,
        /// and an unlocked level shows play-now; with CurScore 1200 the score panel shows 1,200 (N0
        /// under an en-US culture).
        /// </summary>
        public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, Action callback = null, int index = 0)
        {
            // Recreated here because OnDestroy leaves it null.
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }

            m_TopScore = 0;
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;
            // The state has to be stored before UpdateView, since SetState and SetEffect switch on
            // it.
            m_QuestLevelState = HotSingleton<BabylonTowerNewModel>.Instance.GetLevelState(m_QuestLevelInfo);
            MonthLevelPassScore monthLevelPassScore = HotSingleton<BabylonTowerNewModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
            if (monthLevelPassScore != null)
            {
                m_TopScore = monthLevelPassScore.CurScore;
            }
            m_IsPlayNow = m_TopScore <= 0;

            m_ItemClick = callback;
            UpdateView();

            Show();
            // Each icon maps to a different config field: Image_Skill to battleSkill, Image_Skill2
            // to battleSkill3, and Image_Skill3 to battleSkill4; the click tips use the same
            // mapping.
            SetSkill(Image_Skill, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
            SetSkill(Image_Skill2, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
            SetSkill(Image_Skill3, m_QuestLevelInfo.ConfActiveInfo.battleSkill4);

            SetBlessBox();
        }

        private void UpdateView()
        {
            Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);

            if (m_QuestLevelInfo.LabelSprite != null)
            {
                Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
                Image_Label.gameObject.SetActive(true);
                // Records the Season icon type for unloading whenever a label sprite is shown.
                _needUnload.AddUnloadSprite(IconType.Season);
            }
            else
            {
                Image_Label.gameObject.SetActive(false);
            }
            Text_Score.text = m_TopScore.ToString("N0");

            SetState();
        }

        /// <summary>
        /// Lock hides score and play-now; Unlock picks between them by m_IsPlayNow; Pass always
        /// shows the score and dims the pass and background images to alpha 0.34. Lock sets no
        /// colors, so a reused item keeps the colors from its previous state.
        /// </summary>
        private void SetState()
        {
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(true);
                        Rect_Score.SetActive(false);
                        Rect_PlayNow.SetActive(false);
                        Rect_Consume.SetActive(true);
                        break;
                    }
                case QuestLevelState.Unlock:
                    {
                        Rect_Working.SetActive(true);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(false);
                        Rect_Score.SetActive(!m_IsPlayNow);
                        Rect_PlayNow.SetActive(m_IsPlayNow);
                        Rect_Consume.SetActive(true);
                        passImg.color = new Color(1, 1, 1, 1);
                        bgImg.color = new Color(1, 1, 1, 1);
                        break;
                    }
                case QuestLevelState.Pass:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(true);
                        Rect_Lock.SetActive(false);
                        Rect_Score.SetActive(true);
                        Rect_PlayNow.SetActive(false);
                        Rect_Consume.SetActive(true);
                        passImg.color = new Color(1, 1, 1, 0.34f);
                        bgImg.color = new Color(1, 1, 1, 0.34f);
                        break;
                    }
            }
            // Started on AppEngine.Instance, so the effect is applied after this frame rather than
            // right away.
            AppEngine.Instance.StartCoroutine(SetEffect());


        }

        private IEnumerator SetEffect()
        {
            // m_QuestLevelState is read after the wait, so if SetData runs again within the same
            // frame, the newer state decides. Only the Lock case applies anything: a gray shader
            // on Rect_Lock.
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    {
                        ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.Gray);

                        break;
                    }
                case QuestLevelState.Unlock:
                    {
                    
                        break;
                    }
                case QuestLevelState.Pass:
                    {

                       
                        break;
                    }
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnItemClick()
        {
            // Clicks on locked levels are ignored.
            if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
            {
                if (m_ItemClick != null)
                {
                    m_ItemClick.Invoke();
                }
            }
        }


        private void OnLabelClick()
        {
            // Anchored 0.2 to the right of and 0.8 below the label button; the skill and bless
            // tips sit 0.6 above their buttons instead.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"),
                LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"),
                new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f), 0.5f, false);
        }

        private void OnSkillClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill),
                new Vector2(GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f), 0.5f, false);
        }
        private void OnSkill2Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3),
                new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f), 0.5f, false);
        }
        private void OnSkill3Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill4),
                new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f), 0.5f, false);
        }

        private void OnUpdateBlessBox()
        {
            // Guards against the notification arriving before SetData; the box is only ever hidden
            // here, never shown again.
            if (m_QuestLevelInfo!=null)
            {
                if (HotSingleton<BabylonTowerNewModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
                {
                    Image_BlessBox.gameObject.SetActive(false);
                    EffectObj.SetActive(false);
                }
            }
        }

        private void OnMonthRace()
        {
            // Toggles between the score and play-now panels, only for an unlocked level that has a
            // positive score.
            if (m_QuestLevelState == QuestLevelState.Unlock && m_TopScore > 0)
            {
                m_IsPlayNow = !m_IsPlayNow;
                Rect_Score.SetActive(!m_IsPlayNow);
                Rect_PlayNow.SetActive(m_IsPlayNow);
            }
        }

        public void SetSkill(Image skillImage,int skillId)
        {
            //未开启祈祷的隐藏
            if (skillId <= 0)
            {
                skillImage.gameObject.SetActive(false);
                return;
            }
            else
            {
                skillImage.gameObject.SetActive(true);
            }

            // If no config entry is found, the icon stays visible with whatever sprite it already
            // had.
            var confSkill = ConfSkill.Get(skillId);
            if (confSkill != null)
            {
                skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill, confSkill.icon);
                // Records the Skill icon type so the loaded sprite is released on disable or
                // destroy.
                _needUnload.AddUnloadSprite(IconType.Skill);
            }
        }

        /// <summary>
        /// Hidden when the level has no choseBuff entries or the model lists its box as opened.
        /// Otherwise it is fully opaque with the effect on a passed level, and half transparent
        /// without the effect on other levels. choseBuff is read through Length, so it must not be
        /// null.
        /// </summary>
        public void SetBlessBox()
        {
            if (m_QuestLevelInfo != null&& m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length>0)
            {
                if (HotSingleton<BabylonTowerNewModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
                {
                    Image_BlessBox.gameObject.SetActive(false);
                    EffectObj.SetActive(false);
                }
                else
                {
                    Image_BlessBox.gameObject.SetActive(true);
                    if (m_QuestLevelState == QuestLevelState.Pass)
                    {
                        Image_BlessBox.color = new Color(1, 1, 1, 1);
                        EffectObj.SetActive(true);
                    }
                    else
                    {
                        Image_BlessBox.color = new Color(1, 1, 1, 0.5f);
                        EffectObj.SetActive(false);
                    }
                }
            }
            else
            {
                Image_BlessBox.gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }
        }

        private void OnBlessBoxClick()
        {
            if (m_QuestLevelState == QuestLevelState.Pass)
            {
                // The window receives the level's bless list, the quest id as activitySN, and the
                // level id as floorId.
                WindowManager.ShowWindow(HotWindowType.Window_BabylonNewChooseBless, new Window_BabylonNewChooseBlessScript.Param()
                {
                    BlessList = m_QuestLevelInfo.ConfActiveInfo.choseBuff,
                    activitySN = m_QuestInfo.Id,
                    floorId = m_QuestLevelInfo.Id
                });
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("new_blessing_tips_title") + "\n",
                                LanguageManager.Instance.GetLanguageText("new_blessing_tips_desc"),
                                new Vector2(GameButton_BlessBox.transform.position.x + 0.2f, GameButton_BlessBox.transform.position.y + 0.6f), 0.5f, false);
            }

        }

        public void SetGudieObj()
        {
            // Skipped when the bless button lookup found nothing.
            if (GameButton_BlessBox != null)
            {
                Singleton<GuideManager>.Instance.Add(1160002, GameButton_BlessBox.transform.GetComponent<RectTransform>(), null);
            }
        }

        //关卡是否有祈祷
        public bool isContainBless()
        {
            // Uses the same condition as the outer check in SetBlessBox, so it is true exactly
            // when that method can show a box.
            bool rec = false;
            if (m_QuestLevelInfo != null &&  m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0)
            {
                rec = true;
            }
            return rec;
        }
    }

}
