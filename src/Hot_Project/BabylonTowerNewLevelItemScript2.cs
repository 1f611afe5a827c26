/*
 * Shows one floor of the tower on a MonoSkin prefab: its index, an optional label, the top score,
 * panels for the floor state, up to three skill icons, a bless box, and pooled cells for enemies
 * and bosses. SetMonoSkin binds the named children, and AfterSetMonoSkin calls Start, which adds
 * the button and language listeners and starts a loop on the MonoSkin that runs every 2 seconds;
 * OnDestroy, hooked to the MonoSkin's destroy event, undoes these. SetData must come after
 * binding: it reads the floor's state and pass score from BabylonTowerNewModel, then fills the
 * view, the skills and the bless box. Each sprite type that is loaded is recorded in _needUnload,
 * which OnDisable and OnDestroy hand to ReplaceAssetManager.UnloadAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project {
    /// <summary>
    /// Not a component itself: it wraps a MonoSkin and stores itself in that MonoSkin's bindData,
    /// so GetByComponent can find the same instance again.
    /// </summary>
    public class BabylonTowerNewLevelItemScript2
    {
        #region MonoSkin UI Code===Frame:Framework=====
        /// <summary>
        /// Host object for this item; the score loop runs on it, and the implicit bool operator
        /// tests it.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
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
        public Image Image_BlessBox;
        public GameButton GameButton_BlessBox;
        /// <summary>
        /// m_ItemClick
        /// </summary>
        private Action m_ItemClick;
        /// <summary>
        /// m_QuestInfo
        /// </summary>
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// m_QuestLevelInfo
        /// </summary>
        private QuestLevelInfo m_QuestLevelInfo;
        /// <summary>
        /// m_QuestLevelState
        /// </summary>
        private QuestLevelState m_QuestLevelState;
        /// <summary>
        /// m_TopScore
        /// </summary>
        private int m_TopScore;
        /// <summary>
        /// m_IsPlayNow
        /// </summary>
        private bool m_IsPlayNow;
        /// <summary>
        /// m_LevelEnemyItemList
        /// </summary>
        private List<LevelEnemyItemScript> m_LevelEnemyItemList = new List<LevelEnemyItemScript>();
        /// <summary>
        /// m_NeedUnload
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// Pool of normal enemy cells, grown on demand and never shrunk; slot i of a floor's
        /// enemyList always reuses cell i.
        /// </summary>
        private List<LevelEnemyItemScript> _cacheEnemyItems = new List<LevelEnemyItemScript>();
        /// <summary>
        /// Pool for boss cells, kept apart from the normal pool so the two lists use separate
        /// indices under the same parent.
        /// </summary>
        private List<LevelEnemyItemScript> _cacheBossEnemyItems = new List<LevelEnemyItemScript>();

        /// <summary>
        /// Effect shown with the bless box only while the box is unopened and the floor is passed.
        /// </summary>
        public GameObject EffectObj;
        /// <summary>
        /// Template cloned under Rect_EnemyContent when the normal pool runs short; EnemyBossItem
        /// plays the same role for bosses.
        /// </summary>
        public GameObject EnemyItem;
        public GameObject EnemyBossItem;
        public GameObject Rect_EnemyContent;
        /// <summary>
        /// Handle kept so RemoveListener can stop the score loop.
        /// </summary>
        Coroutine m_onNewBabylonTowerCoroutine;
        private void Start()
        {
            // Runs only when AfterSetMonoSkin calls it, since this class gets no Unity messages of
            // its own.
            AddListener();
        }

        void OnDestroy()
        {
            RemoveListener();
            ReplaceAssetManager.UnloadAll(_needUnload);

            // SetData makes a new table if the item is filled again after this.
            _needUnload = null;
        }

        void OnDisable()
        {
            // Releases the recorded sprites but keeps the table, so later loads can still be
            // recorded.
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        #region Add Or Remove Listener
        /// <summary>
        /// AddListener
        /// </summary>
        private void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            GameButton_Label.onEnableClick.AddListener(OnLabelClick);

            GameButton_Skill.onEnableClick.AddListener(OnSkillClick);

            GameButton_Skill2.onEnableClick.AddListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.AddListener(OnBlessBoxClick);
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);

            // The loop runs on monoSkin rather than on this plain class, and its handle is stored
            // for RemoveListener.
            m_onNewBabylonTowerCoroutine = monoSkin.StartCoroutine(Loop());
        }

        private IEnumerator Loop()
        {
            // Never ends by itself: it calls OnMonthRace right away, then again every 2 seconds,
            // until RemoveListener stops it.
            while (true)   // 死循环
            {
                OnMonthRace();
                yield return new WaitForSeconds(2f);
            }
        }

        /// <summary>
        /// RemoveListener
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);

            GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
            GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
            GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
            GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
            monoSkin.StopCoroutine(m_onNewBabylonTowerCoroutine);
        }

        #endregion
        /// <summary>
        /// SetData
        /// </summary>
        public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, Action callback = null, int index = 0)
        {
            // OnDestroy sets the table to null, so reusing the item after that needs a fresh table
            // before any sprite is recorded.
            if (_needUnload == null) {
                _needUnload = new RecordUnloadAssetsTable();
            }
            // 初始化变量
            m_TopScore = 0;

            // 子弹塔任务
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;

            // 获取状态
            m_QuestLevelState = HotSingleton<BabylonTowerNewModel>.Instance.GetLevelState(m_QuestLevelInfo);

            // 获取进度
            MonthLevelPassScore passScore = HotSingleton<BabylonTowerNewModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
            if (passScore != null) {
                // A floor without a pass record keeps 0 here.
                m_TopScore = passScore.CurScore;
            }

            // No positive score means the play-now panel is shown: CurScore 0 gives true, while
            // 1500 gives false and the score panel, which the loop then alternates.
            m_IsPlayNow = (m_TopScore <= 0);

            // May be null; OnItemClick checks for that before invoking.
            m_ItemClick = callback;


            // UpdateView reads the fields set above, so it must run after them.
            UpdateView();
            Show();

            // Icon slots map to config fields as Image_Skill to battleSkill, Image_Skill2 to
            // battleSkill3 and Image_Skill3 to battleSkill4, the same pairs that the click
            // handlers use.
            SetSkill(Image_Skill, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
            SetSkill(Image_Skill2, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
            SetSkill(Image_Skill3, m_QuestLevelInfo.ConfActiveInfo.battleSkill4);
            // Must follow the state lookup, because the box's alpha and effect depend on
            // m_QuestLevelState.
            SetBlessBox();
        }

        /// <summary>
        /// UpdateView
        /// </summary>
        private void UpdateView()
        {

            // 子弹塔难度文字 这里策划为了省事是不读表的  Text_Index
            Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);
            
            
            // 子弹塔难度标签
            if (m_QuestLevelInfo.LabelSprite != null)
            {
                // The label sprite comes from the level info itself; the Elite icon type is
                // recorded so that UnloadAll releases it later.
                Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
                Image_Label.gameObject.SetActive(true);
                _needUnload.AddUnloadSprite(IconType.Elite);
            }
            else
            {
                Image_Label.gameObject.SetActive(false);
            }

            // 分数
            Text_Score.text = m_TopScore.ToString("N0");
            // 关卡状态
            SetState();
        }

        /// <summary>
        /// SetState
        /// </summary>
        private void SetState()
        {
            // Found by path on every call, so renaming Rect_Pass or its Image child breaks this
            // lookup; only the Unlock and Pass branches change its alpha.
            Image mask = this.transform.Find("Rect_Pass/Image").GetComponent<Image>();
            switch (m_QuestLevelState)
            {

                // Locked floor: only the lock and consume panels stay visible, and no enemy cells
                // are shown.
                case QuestLevelState.Lock:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(true);
                        Rect_Score.SetActive(false);
                        Rect_PlayNow.SetActive(false);
                        Rect_Consume.SetActive(true);
                        HideEnemyItems();
                    }
                    break;

                case QuestLevelState.Unlock:
                    {
                        Rect_Working.SetActive(true);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(false);
                        // Score and play-now are mutually exclusive, chosen by m_IsPlayNow; the
                        // loop flips them later if a score exists.
                        Rect_Score.SetActive(!m_IsPlayNow);
                        Rect_PlayNow.SetActive(m_IsPlayNow);
                        Rect_Consume.SetActive(true);
                        mask.color = new Color(1F, 1F, 1F, 1F);
                        // Enemy and boss cells are filled only for unlocked floors. Locked and
                        // passed floors hide the pooled cells.
                        SetEnemyItems();
                    }
                    break;

                // Passed floor: the score is always shown and the pass image is drawn at half
                // alpha.
                case QuestLevelState.Pass:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(true);
                        Rect_Lock.SetActive(false);
                        Rect_Score.SetActive(true);
                        Rect_PlayNow.SetActive(false);
                        Rect_Consume.SetActive(true);
                        mask.color = new Color(1F, 1F, 1F, 0.5F);
                        HideEnemyItems();
                    }
                    break;
            }
            // Runs on AppEngine's coroutine runner, once per SetState call.
            AppEngine.Instance.StartCoroutine(SetEffect());
        }
        private IEnumerator SetEffect() {
            // Waits until the end of the current frame, then reads m_QuestLevelState at that
            // moment, so the state from the last SetData in a frame is the one applied.
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState)
            {


                case QuestLevelState.Lock:
                    {
                        // Only a locked floor gets the GreyAndBright shader on its lock panel; the
                        // other two states do nothing here.
                        ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.GreyAndBright);
                    }
                    break;

                case QuestLevelState.Unlock:
                    break;

                case QuestLevelState.Pass:
                    break;
            }
        }

        /// <summary>
        /// Show
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hide
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// OnItem
        /// </summary>
        private void OnItemClick()
        {
            // Clicks on locked floors are ignored, and a null callback does nothing.
            if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
            {
                m_ItemClick?.Invoke();
            }
        }

        #region Button Listener
        /// <summary>
        /// OnLabel
        /// </summary>
        private void OnLabelClick()
        {

            // The tip is anchored at the label button's world position, moved 0.2 right and 0.8
            // down; the title and body come from language keys.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"), LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"), new Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f), 0.5f);
          
        }

        private void OnSkillClick() {
            // The tip is placed 0.6 above the button; the title is a localized string plus a
            // newline, and the body is the model's tip for battleSkill.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n", HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill), new Vector2(GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f), 0.5f);


        }

        private void OnSkill2Click() {
            // Same tip as OnSkillClick, built for battleSkill3 and placed from GameButton_Skill2.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n", HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill3), new Vector2(GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f), 0.5f);


        }

        private void OnSkill3Click() {
            // Same tip again, built for battleSkill4 and placed from GameButton_Skill3.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n", HotSingleton<BabylonTowerNewModel>.Instance.GetSkillTip(m_QuestLevelInfo.ConfActiveInfo.battleSkill4), new Vector2(GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f), 0.5f);


        }

        /// <summary>
        /// Hides the box and its effect once this floor's Id is in openedBoxList; it never shows
        /// them again.
        /// </summary>
        private void OnUpdateBlessBox() {
            if (m_QuestLevelInfo != null && HotSingleton<BabylonTowerNewModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id)) {

                Image_BlessBox.gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }
        }

        private void OnSettingLanguageChange()
        {
        }

        #endregion
        #region Set Data

        /// <summary>
        /// OnMonthRace
        /// </summary>
        private void OnMonthRace()
        {
            // 设置状态
            if (m_QuestLevelState == QuestLevelState.Unlock)
            {
                // Only unlocked floors with a recorded score alternate; with score 1500 the panel
                // switches between score and play-now every 2 seconds.
                if (m_TopScore > 0)
                {
                    m_IsPlayNow = !m_IsPlayNow;

                    Rect_Score.SetActive(!m_IsPlayNow);
                    Rect_PlayNow.SetActive(m_IsPlayNow);
                }
            }
        }

        /// <summary>
        /// A skillId of 0 or less hides the icon and stops; a positive id shows the icon even if no
        /// ConfSkill exists, and in that case the current sprite is left in place.
        /// </summary>
        public void SetSkill(Image skillImage, int skillId) {
            if (skillId > 0) {
                skillImage.gameObject.SetActive(true);
            } else {
                skillImage.gameObject.SetActive(false);
                return;
            }
            ConfSkill conf = ConfSkill.Get(skillId);
            if (conf != null) {
                skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.SkillIcon, conf.icon);
                // Records the icon type so UnloadAll releases the loaded skill icon.
                _needUnload.AddUnloadSprite(IconType.SkillIcon);
            }

        }
        /// <summary>
        /// The box is hidden when there is no level info, no choseBuff entries, or the box is
        /// already opened; otherwise it is shown at full alpha with its effect on a passed floor,
        /// and at half alpha without the effect on any other floor.
        /// </summary>
        public void SetBlessBox() {
            if (m_QuestLevelInfo != null) {
                if (m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0) {
                    if (HotSingleton<BabylonTowerNewModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id)) {
                        Image_BlessBox.gameObject.SetActive(false);
                        EffectObj.SetActive(false);
                    } else {
                        Image_BlessBox.gameObject.SetActive(true);
                        if (m_QuestLevelState == QuestLevelState.Pass) {
                            Image_BlessBox.color = new Color(1F, 1F, 1F, 1F);
                            EffectObj.SetActive(true);

                        } else {
                            Image_BlessBox.color = new Color(1F, 1F, 1F, 0.5F);
                            EffectObj.SetActive(false);

                        }
                    }
                } else {
                    Image_BlessBox.gameObject.SetActive(false);
                    EffectObj.SetActive(false);
                }
            } else {
                Image_BlessBox.gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }

        }

        private void OnBlessBoxClick() {
            // A passed floor opens the choose window with the buff list, the quest Id as the
            // activity and the level Id as the floor; any other state only shows a tip above the
            // box.
            if (m_QuestLevelState == QuestLevelState.Pass) {
                WindowManager.ShowWindow(HotWindowType.Window_BabylonNewChooseBless, new Window_BabylonNewChooseBlessScript.Param() {
                    BlessList = m_QuestLevelInfo.ConfActiveInfo.choseBuff,
                    activitySN = m_QuestInfo.Id,
                    floorId = m_QuestLevelInfo.Id
                });
            } else {

                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("new_blessing_tips_title") + "\n", LanguageManager.Instance.GetLanguageText("new_blessing_tips_desc"), new Vector2(GameButton_BlessBox.transform.position.x + 0.2f, GameButton_BlessBox.transform.position.y + 0.6f), 0.5f);

            }
        }

        /// <summary>
        /// The cells are reused by index: a floor with 3 enemies creates cells 0 to 2, and a later
        /// floor with 2 enemies reuses cells 0 and 1 while cell 2 stays hidden.
        /// </summary>
        private void SetEnemyItems()
        {
            // Clears only the tracking list. The pooled cells are hidden here and shown again by
            // index as needed.
            HideEnemyItems();
            // Without active config all cells stay hidden.
            if (m_QuestLevelInfo.ConfActiveInfo == null) {
                return;
            }
            int[] enemyItems = m_QuestLevelInfo.ConfActiveInfo.enemyList;
            if (enemyItems != null) {
                for (int i = 0; i < enemyItems.Length; i++) {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheEnemyItems.Count) {
                        GameObject go = UGUIHelper.AddChild(Rect_EnemyContent, EnemyItem, true);
                        itemScript = go.GetComponent<LevelEnemyItemScript>();
                        _cacheEnemyItems.Add(itemScript);
                    } else {
                        itemScript = _cacheEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    ConfMonster conf = ConfMonster.Get(enemyItems[i]);
                    if (conf != null) {
                        // itemScript and conf are declared inside the loop, so each cell's click
                        // closure captures its own monster.
                        itemScript.SetData(conf, false, () => { OnEnemyItem(itemScript, conf, false); });
                    } else {
                        // The cell is still shown and still added to the tracking list.
                        LogUtil.LogError(string.Format("conf monster is null , sn = {0}", enemyItems[i]));
                    }

                    m_LevelEnemyItemList.Add(itemScript);
                }
            }

            // Boss cells are filled by the same steps from their own pool, with isBoss true.
            int[] bossItems = m_QuestLevelInfo.ConfActiveInfo.bossList;
            if (bossItems != null) {
                for (int i = 0; i < bossItems.Length; i++) {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheBossEnemyItems.Count) {
                        GameObject go = UGUIHelper.AddChild(Rect_EnemyContent, EnemyBossItem, true);
                        itemScript = go.GetComponent<LevelEnemyItemScript>();
                        _cacheBossEnemyItems.Add(itemScript);
                    } else {
                        itemScript = _cacheBossEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    ConfMonster conf = ConfMonster.Get(bossItems[i]);
                    if (conf != null) {
                        itemScript.SetData(conf, true, () => { OnEnemyItem(itemScript, conf, true); });
                    } else {
                        LogUtil.LogError(string.Format("confmonster is null , sn = {0}", bossItems[i]));
                    }

                    m_LevelEnemyItemList.Add(itemScript);
                }
            }

        }

        /// <summary>
        /// OnEnemyItem
        /// </summary>
        private void OnEnemyItem(LevelEnemyItemScript itemScript, ConfMonster confMonster, bool isBoss)
        {
            if (confMonster == null)
            {
                return;
            }
            // A monster with a special skill gets the big skill tip, and its impact types are the
            // enemy list followed by the friend list, so impactEnemy {3,5} and impactFriend {7}
            // give [3,5,7].
            if (confMonster.specialSkill > 0) {
                ConfSkill confSkill = ConfSkill.Get(confMonster.specialSkill);
                if (confSkill != null) {
                    List<int> impactTypeList = new List<int>();
                    for (int i = 0; i < confSkill.impactEnemy.Length; ++i) {
                        impactTypeList.Add(confSkill.impactEnemy[i]);
                    }
                    for (int i = 0; i < confSkill.impactFriend.Length; ++i) {
                        impactTypeList.Add(confSkill.impactFriend[i]);
                    }
                    // The vertical offset above the cell is 1.2 for a boss and 1 for a normal
                    // enemy.
                    float height = isBoss ? 1.2f : 1f;
                    TipManager.Instance.ShowMonsterBigSkillTip(confMonster.name, confSkill.name, impactTypeList, confMonster.skillLv, new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + height), confMonster.atk);


                }
            } else {
                // Without a special skill a plain name tip is shown, 1.2 above a boss cell or 1.3
                // above a normal one.
                float height = isBoss ? 1.2f : 1.3f;
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confMonster.name), null, new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + height));
            }

        }

        /// <summary>
        /// ClearEnemyItems
        /// </summary>
        private void ClearEnemyItems()
        {
            m_LevelEnemyItemList.Clear();
        }

        /// <summary>
        /// Deactivates every pooled cell of both kinds and empties the tracking list; the cells
        /// themselves are not destroyed.
        /// </summary>
        private void HideEnemyItems()
        {
            ClearEnemyItems();
            foreach (LevelEnemyItemScript cell in _cacheEnemyItems) {
                cell.gameObject.SetActive(false);
            }
            foreach (LevelEnemyItemScript cell in _cacheBossEnemyItems) {
                cell.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Registers the item button's RectTransform with GuideManager under a fixed id; nothing
        /// happens if the button was not bound.
        /// </summary>
        public void SetGudieObj() {
            if (GameButton_Item != null) {
                GuideManager.Instance.Add(1160001, GameButton_Item.transform.GetComponent<RectTransform>(), null);
            }
        }

        #endregion
        #endregion


        #region MonoSkin UI Code===Frame:Framework=====
        /// <summary>
        /// bindData is set first so GetByComponent can find this instance; every lookup is by child
        /// name, so the names must match the prefab.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            this.Rect_Working = monoSkin.GetGameObject("Rect_Working");
            this.Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            this.Rect_Label = monoSkin.GetGameObject("Rect_Label");
            this.Image_Label = monoSkin.GetComponentInMonoSkin<Image>("Image_Label");
            this.GameButton_Label = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
            this.Rect_Score = monoSkin.GetGameObject("Rect_Score");
            this.Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            this.Rect_PlayNow = monoSkin.GetGameObject("Rect_PlayNow");
            this.Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
            this.Text_Index = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Index");
            this.Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
            this.GameButton_Skill = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill");
            this.GameButton_Skill2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill2");
            this.GameButton_Skill3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
            this.Image_Skill = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill");
            this.Image_Skill2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill2");
            this.Image_Skill3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill3");
            this.Image_BlessBox = monoSkin.GetComponentInMonoSkin<Image>("Image_BlessBox");
            this.GameButton_BlessBox = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");





            this.EffectObj = monoSkin.GetGameObject("EffectObj");


             this.EnemyItem = monoSkin.GetGameObject("EnemyItem");
            this.EnemyBossItem = monoSkin.GetGameObject("EnemyBossItem");
            this.Rect_EnemyContent = monoSkin.GetGameObject("Rect_EnemyContent");






            AfterSetMonoSkin();
        }

        /// <summary>
        /// Adds the listeners and starts the loop through Start, then links OnDestroy to the
        /// MonoSkin's OnDestoryEvent.
        /// </summary>
        public void AfterSetMonoSkin()
        {

            this.Start();
            this.monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        /// <summary>
        /// Leaves everything unbound; SetMonoSkin must run before SetData or any listener setup.
        /// </summary>
        public BabylonTowerNewLevelItemScript2()
        {
        }

        /// <summary>
        /// Binds only when the object has a MonoSkin; otherwise the instance stays unbound.
        /// </summary>
        public BabylonTowerNewLevelItemScript2(GameObject go)
        {
            var refer = go.GetComponent<MonoSkin>();
            if (refer != null)
            {
                this.SetMonoSkin(refer);
            }
        }

        public BabylonTowerNewLevelItemScript2(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// True only for a non-null wrapper whose monoSkin still passes Unity's object check, so it
        /// turns false once that object is destroyed.
        /// </summary>
        public static implicit operator bool (BabylonTowerNewLevelItemScript2 value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the instance already stored in bindData, or binds a new one to the MonoSkin.
        /// </summary>
        public static BabylonTowerNewLevelItemScript2 GetByComponent(GameObject go)
        {
            var refer = go.GetComponent<MonoSkin>();
            if (refer != null && refer.bindData is BabylonTowerNewLevelItemScript2)
            {
                return (refer.bindData) as BabylonTowerNewLevelItemScript2;
            }
            return new BabylonTowerNewLevelItemScript2(refer);
        }
        #endregion
    }
}
