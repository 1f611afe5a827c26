/*
 * Drives one level entry in a tower level list through a MonoSkin-bound view, since the class is a
 * plain object and not a MonoBehaviour. SetMonoSkin looks up every widget by name.
 * AfterSetMonoSkin then calls Start to attach the button listeners and subscribes OnDestroy to the
 * skin's destroy event. SetData stores the level info, reads its state from InfiniteTowerModel,
 * and refreshes the view. The refresh switches the lock, working and pass panels and, for unlocked
 * levels, fills pooled enemy and boss icons. Sprites loaded on the way are recorded in _needUnload
 * and released through ReplaceAssetManager.UnloadAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// Start, OnDestroy and OnDisable are ordinary methods here: Start runs from AfterSetMonoSkin
    /// and OnDestroy from the MonoSkin destroy event.
    /// </summary>
    public class InfiniteTowerLevelItemScript2
    {
        /// <summary>
        /// Every public widget field below is filled by SetMonoSkin from a child of the same name,
        /// so each must be bound before SetData or any click runs.
        /// </summary>
        public GameButton GameButton_Item;
        public GameObject Rect_Working;
        public GameObject Rect_Pass;
        public GameObject Rect_Label;
        public Image Image_Label;
        public GameButton GameButton_Label;
        public GameObject Rect_Score;
        public TextMeshProUGUI Text_Score;
        public GameObject Rect_PlayNow;
        public GameObject Rect_Lock;
        public TextMeshProUGUI Text_Index;
        public GameObject Rect_Consume;
        public GameButton GameButton_Skill;
        public GameButton GameButton_Skill2;
        public GameButton GameButton_Skill3;
        public Image Image_Skill;
        public Image Image_Skill2;
        public Image Image_Skill3;
        public GameButton GameButton_BlessBox;
        /// <summary>
        /// Set by SetData and invoked only from OnItemClick, and only when the level is Unlock or
        /// Pass.
        /// </summary>
        private Action m_ItemClick;
        /// <summary>
        /// Receives the level Index when the bless box is clicked on a passed level.
        /// </summary>
        private Action<int> m_OnAssistIconClick;
        private QuestLevelInfo m_QuestLevelInfo;
        /// <summary>
        /// Holds the icons filled by the latest SetEnemyItems call; it is cleared at the start of
        /// each call, so it never carries icons from an earlier level.
        /// </summary>
        private List<LevelEnemyItemScript> m_LevelEnemyItemList = new List<LevelEnemyItemScript>();
        private QuestLevelState m_QuestLevelState;
        /// <summary>
        /// SetData always sets this to true before UpdateView, so an unlocked level shows the
        /// PlayNow panel and hides the score panel.
        /// </summary>
        private bool m_IsPlayNow = false;

        public GameObject EnemyItem;
        public GameObject EnemyBossItem;
        public GameObject Rect_EnemyContent;
        /// <summary>
        /// Records the icon types of loaded sprites for later release; OnDestroy nulls it and
        /// SetData recreates it, so an instance reused after destroy still has a table.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        #region Mono
        void Start()
        {
            AddListener();
        }

        /// <summary>
        /// Removes the listeners before releasing the recorded sprites, then drops the table so
        /// SetData knows to build a new one.
        /// </summary>
        void OnDestroy()
        {
            RemoveListener();
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        /// <summary>
        /// Releases the recorded sprites but keeps the table, so a later SetData can keep recording
        /// into it.
        /// </summary>
        void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        #region AddListener
        /// <summary>
        /// RemoveListener passes the same method groups; delegates made from the same method on the
        /// same target compare equal, so each handler added here can be removed there.
        /// </summary>
        private void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            GameButton_Label.onEnableClick.AddListener(OnLabelClick);
            GameButton_Skill.onEnableClick.AddListener(OnSkillClick);
            GameButton_Skill2.onEnableClick.AddListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.AddListener(OnBlessBoxClick);
        }

        private void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
            GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
            GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);
        }
        #endregion

        #endregion

        #region set data & update view
        /// <summary>
        /// The level state must be read before UpdateView, because SetState switches on it. Both
        /// callbacks may be null and are null-checked when invoked.
        /// </summary>
        public void SetData(QuestLevelInfo questLevelInfo, Action callback = null, Action<int> onAssistIconClick = null, int index = 0)
        {
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }
            m_QuestLevelInfo = questLevelInfo;
            m_QuestLevelState = HotSingleton<InfiniteTowerModel>.Instance.GetLevelState(m_QuestLevelInfo);
            m_IsPlayNow = true;
            m_ItemClick = callback;
            m_OnAssistIconClick = onAssistIconClick;
            UpdateView();
            Show();
            //技能
            SetSkill(Image_Skill, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
            SetSkill(Image_Skill2, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
            // A skill id of 0 makes SetSkill hide the image, so the third skill slot is always
            // hidden after SetData.
            SetSkill(Image_Skill3, 0);
        }

        private void UpdateView()
        {
            Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);
            // With no label sprite the label image is hidden and nothing is recorded for release.
            if (m_QuestLevelInfo.LabelSprite != null)
            {
                Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
                Image_Label.gameObject.SetActive(true);
                // The sprite comes from the level info, but the V3 icon type is still recorded so
                // it is released with this item.
                _needUnload.AddUnloadSprite(IconType.V3);//不能使用全局的
            }
            else
            {
                Image_Label.gameObject.SetActive(false);
            }
            // The bless box appears only for a positive AssistID; 0 or negative hides it.
            GameButton_BlessBox.gameObject.SetActive(m_QuestLevelInfo.AssistID > 0);
            Text_Score.text = LanguageManager.Instance.GetLanguageText("quest_mission_cleared_txt_001");
            SetState();
        }

        /// <summary>
        /// Looks up the pass image by path on every call. If "Rect_Pass/Image" is absent, Find
        /// returns null and the GetComponent call throws.
        /// </summary>
        private void SetState()
        {
            Image image = transform.Find("Rect_Pass/Image").GetComponent<Image>();
            // Each state sets all six panels explicitly, so the result does not depend on the
            // previous state. Only Unlock fills enemy icons, and Lock leaves the pass image colour
            // as it was.
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(false);
                    Rect_Lock.SetActive(true);
                    Rect_Score.SetActive(false);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);
                    break;
                case QuestLevelState.Unlock:
                    Rect_Working.SetActive(true);
                    Rect_Pass.SetActive(false);
                    Rect_Lock.SetActive(false);
                    Rect_Score.SetActive(!m_IsPlayNow);
                    Rect_PlayNow.SetActive(m_IsPlayNow);
                    Rect_Consume.SetActive(true);
                    // Full opacity for the working level; the Pass branch below halves the alpha
                    // to dim the same image.
                    image.color = new Color(1, 1, 1, 1);
                    SetEnemyItems();
                    break;
                case QuestLevelState.Pass:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(true);
                    Rect_Lock.SetActive(false);
                    Rect_Score.SetActive(true);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);
                    image.color = new Color(1, 1, 1, 0.5f);
                    break;
            }
            // The coroutine is hosted on AppEngine.Instance because this class does not derive
            // from MonoBehaviour and cannot start coroutines itself.
            AppEngine.Instance.StartCoroutine(SetEffect());
        }

        /// <summary>
        /// Waits for the end of the frame, after the SetActive changes from SetState, then grays
        /// the lock panel. Unlock and Pass apply no effect.
        /// </summary>
        IEnumerator SetEffect()
        {
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.Gray);
                    break;
                case QuestLevelState.Unlock:
                    break;
                case QuestLevelState.Pass:
                    break;
            }
        }
        #endregion

        #region Show Or Hide
        /// <summary>
        /// Show and Hide toggle the bound GameObject; SetData calls Show after the view is filled.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region button click
        /// <summary>
        /// Clicks on a locked level are ignored; Unlock and Pass forward to the SetData callback if
        /// one was given.
        /// </summary>
        private void OnItemClick()
        {
            if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
            {
                m_ItemClick?.Invoke();
            }
        }

        /// <summary>
        /// The tip is placed relative to the label button's world position, 0.2 to the right and
        /// 0.8 below it.
        /// </summary>
        private void OnLabelClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"),
                                              LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"),
                                              new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f));
        }

        /// <summary>
        /// Skill tips sit 0.6 above their button, unlike the label tip, which sits below it.
        /// </summary>
        private void OnSkillClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                                              HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill),
                                              new Vector2(GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f));
        }
        private void OnSkill2Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                                              HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3),
                                              new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f));
        }
         /// <summary>
         /// Reads battleSkill4, while SetData always hides the third skill image by passing 0.
         /// </summary>
         private void OnSkill3Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                                              HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill4),
                                              new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f));
        }

        /// <summary>
        /// An id of 0 or less hides the image and returns. An unknown id leaves the image active
        /// with whatever sprite it already had.
        /// </summary>
        public void SetSkill(Image skillImage, int skillId)
        {
            if (skillId > 0)
            {
                skillImage.gameObject.SetActive(true);
            }
            else
            {
                skillImage.gameObject.SetActive(false);
                return;
            }
            ConfSkill confSkill = ConfSkill.Get(skillId);
            if (confSkill != null)
            {
                skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill, confSkill.icon);
                // Records the Skill icon type so the loaded sprite is released with this item.
                _needUnload.AddUnloadSprite(IconType.Skill);
            }
        }

        /// <summary>
        /// On a passed level the click forwards the level Index to the assist callback and returns;
        /// in every other state it shows an assist tip 0.8 to the left of and 0.7 below the button.
        /// </summary>
        private void OnBlessBoxClick()
        {
            if (m_QuestLevelState == QuestLevelState.Pass)
            {
                m_OnAssistIconClick?.Invoke(m_QuestLevelInfo.Index);
                return;
            }
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("infinite_tower_level_assist_title"),
                                              LanguageManager.Instance.GetLanguageText("infinite_tower_level_assist_desc"),
                                              new Vector2(GameButton_BlessBox.transform.position.x - 0.8f, GameButton_BlessBox.transform.position.y - 0.7f));
        }
        #endregion

        #region enemy icons
        /// <summary>
        /// Pools that only grow; entries are reused by position across calls, and extra ones stay
        /// hidden.
        /// </summary>
        private List<LevelEnemyItemScript> _cacheEnemyItems = new List<LevelEnemyItemScript>();
        private List<LevelEnemyItemScript> _cacheBossEnemyItems = new List<LevelEnemyItemScript>();
        /// <summary>
        /// Hides every pooled icon, then activates or creates one per list entry. For example, with
        /// 3 pooled enemy icons and an enemyList of 2, icons 0 and 1 are reused and icon 2 stays
        /// hidden; with a list of 5, two new icons are created.
        /// </summary>
        private void SetEnemyItems()
        {
            ClearEnemyItems();
            foreach (var item in _cacheEnemyItems)
            {
                item.gameObject.SetActive(false);
            }
            foreach (var item in _cacheBossEnemyItems)
            {
                item.gameObject.SetActive(false);
            }
            // With no active config every icon stays hidden and the list stays empty.
            if (m_QuestLevelInfo.ConfActiveInfo == null)
            {
                return;
            }
            int[] arrayEnemy = m_QuestLevelInfo.ConfActiveInfo.enemyList;
            if (arrayEnemy != null)
            {
                for (int i = 0; i < arrayEnemy.Length; i++)
                {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheEnemyItems.Count)
                    {
                        GameObject enemyItemObj = UGUIHelper.AddChild(Rect_EnemyContent, EnemyItem, true);
                        itemScript = enemyItemObj.GetComponent<LevelEnemyItemScript>();
                        _cacheEnemyItems.Add(itemScript);
                    }
                    else
                    {
                        itemScript = _cacheEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    // An unknown monster id logs an error, but the icon stays active and is still
                    // added to m_LevelEnemyItemList.
                    ConfMonster confMonster = ConfMonster.Get(arrayEnemy[i]);
                    if (confMonster != null)
                    {
                        // itemScript and confMonster are declared inside the loop, so each closure
                        // captures its own icon and monster.
                        itemScript.SetData(confMonster, false, () =>
                        {
                            OnEnemyItem(itemScript, confMonster, false);
                        });
                    }
                    else
                    {
                        LogUtil.LogError(string.Format("conf monster is null , sn = {0}", arrayEnemy[i]));
                    }
                    m_LevelEnemyItemList.Add(itemScript);
                }
            }
            // Bosses use their own pool and prefab but the same reuse-by-index rule, and their
            // icons are added to the same content parent.
            int[] arrayBossEnemy = m_QuestLevelInfo.ConfActiveInfo.bossList;
            if (arrayBossEnemy != null)
            {
                for (int i = 0; i < arrayBossEnemy.Length; i++)
                {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheBossEnemyItems.Count)
                    {
                        GameObject enemyItemObj = UGUIHelper.AddChild(Rect_EnemyContent, EnemyBossItem, true);
                        itemScript = enemyItemObj.GetComponent<LevelEnemyItemScript>();
                        _cacheBossEnemyItems.Add(itemScript);
                    }
                    else
                    {
                        itemScript = _cacheBossEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    ConfMonster confMonster = ConfMonster.Get(arrayBossEnemy[i]);
                    if (confMonster != null)
                    {
                        itemScript.SetData(confMonster, true, () =>
                        {
                            OnEnemyItem(itemScript, confMonster, true);
                        });
                    }
                    else
                    {
                        LogUtil.LogError(string.Format("confmonster is null , sn = {0}", arrayBossEnemy[i]));
                    }
                    m_LevelEnemyItemList.Add(itemScript);
                }
            }
        }

        /// <summary>
        /// Monsters with a special skill get a big skill tip; others get a plain name tip. If the
        /// skill config is missing, no tip is shown at all.
        /// </summary>
        private void OnEnemyItem(LevelEnemyItemScript itemScript, ConfMonster confMonster, bool isBoss)
        {
            if (confMonster == null)
            {
                return;
            }
            if (confMonster.specialSkill > 0)
            {
                ConfSkill skill = ConfSkill.Get(confMonster.specialSkill);
                if (skill != null)
                {
                    // Enemy impacts come first, then friend impacts, so the tip receives them in
                    // that order.
                    List<int> impactList = new List<int>();
                    for (int i = 0; i < skill.impactEnemy.Length; i++)
                    {
                        impactList.Add(skill.impactEnemy[i]);
                    }
                    for (int i = 0; i < skill.impactFriend.Length; i++)
                    {
                        impactList.Add(skill.impactFriend[i]);
                    }
                    float offset;
                    // Bosses get a larger vertical offset, 1.2 against 1.0, so the tip is placed
                    // higher above the boss icon.
                    if (isBoss)
                    {
                        offset = 1.2f;
                    }
                    else
                    {
                        offset = 1.0f;
                    }
                    TipManager.Instance.ShowMonsterBigSkillTip(confMonster.name, skill.name, impactList, confMonster.skillLv,
                                                               new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + offset),
                                                               confMonster.atk);
                }
            }
            else
            {
                // For the plain tip the offsets are 1.2 for a boss and 1.3 for a normal enemy.
                float offsetY;
                if (isBoss)
                {
                    offsetY = 1.2f;
                }
                else
                {
                    offsetY = 1.3f;
                }
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confMonster.name),
                                                  null,
                                                  new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + offsetY));
            }
        }

        /// <summary>
        /// Only empties the tracking list; the icons are neither hidden nor destroyed here.
        /// </summary>
        private void ClearEnemyItems()
        {
            m_LevelEnemyItemList.Clear();
        }
        #endregion
        /// <summary>
        /// Registers the item button's RectTransform with GuideManager under guideId, and does
        /// nothing when the button is not bound.
        /// </summary>
        public void SetGudieObj(int guideId)
        {
            if (GameButton_Item != null)
            {
                GuideManager.Instance.Add(guideId, GameButton_Item.transform.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// Set together by SetMonoSkin; they stay null for an instance made with the parameterless
        /// constructor.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public InfiniteTowerLevelItemScript2(){}
        /// <summary>
        /// When go has no MonoSkin, nothing is bound and the widget fields stay null.
        /// </summary>
        public InfiniteTowerLevelItemScript2(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                SetMonoSkin(ms);
            }
        }

        public InfiniteTowerLevelItemScript2(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Widgets must be resolved before AfterSetMonoSkin, because the Start call it makes
        /// attaches listeners to them. Setting bindData lets GetByComponent return this instance
        /// later.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            Rect_Working = monoSkin.GetGameObject("Rect_Working");
            Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            Rect_Label = monoSkin.GetGameObject("Rect_Label");
            Image_Label = monoSkin.GetComponentInMonoSkin<Image>("Image_Label");
            GameButton_Label = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
            Rect_Score = monoSkin.GetGameObject("Rect_Score");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Rect_PlayNow = monoSkin.GetGameObject("Rect_PlayNow");
            Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
            Text_Index = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
            Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
            GameButton_Skill = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill");
            GameButton_Skill2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill2");
            GameButton_Skill3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
            Image_Skill = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill");
            Image_Skill2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill2");
            Image_Skill3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill3");
            GameButton_BlessBox = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");
            EnemyItem = monoSkin.GetGameObject("EnemyItem");
            EnemyBossItem = monoSkin.GetGameObject("EnemyBossItem");
            Rect_EnemyContent = monoSkin.GetGameObject("Rect_EnemyContent");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// Uses the Unity object check on monoSkin, so the wrapper counts as false once its skin is
        /// destroyed, even though the wrapper is not null.
        /// </summary>
        public static implicit operator bool(InfiniteTowerLevelItemScript2 value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the instance already bound to the MonoSkin, or binds a new one. The GameObject
        /// is expected to carry a MonoSkin, because the fallback passes the lookup result straight
        /// to SetMonoSkin.
        /// </summary>
        public static InfiniteTowerLevelItemScript2 GetByComponent(GameObject go)
        {
            var first = go.GetComponent<MonoSkin>();
            if (first != null && first.bindData is InfiniteTowerLevelItemScript2)
            {
                return first.bindData as InfiniteTowerLevelItemScript2;
            }
            else
            {
                return new InfiniteTowerLevelItemScript2(first);
            }
        }
    }
}
