/*
 * Drives one floor entry of the tower level list: a plain class bound to a MonoSkin, which
 * supplies the child widgets by name and forwards its destroy event. SetMonoSkin fills the widget
 * fields and then calls Start, which wires the buttons, the language notice and a two-second loop
 * on the skin. SetData then takes the quest and floor data, reads the floor's lock state and best
 * score from BabylonTowerModel, and lays out the locked, unlocked or passed look, the skill icons,
 * the bless box and the enemy portraits. Sprites loaded along the way are recorded in _needUnload
 * and released together.
 */
using System.Collections;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Not a MonoBehaviour, so Start and OnDestroy are not called by Unity on their own:
    /// AfterSetMonoSkin calls Start and subscribes OnDestroy to the skin's destroy event.
    /// </summary>
    public class BabylonTowerLevelItemScript2
    {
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
        private System.Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        private QuestLevelInfo m_QuestLevelInfo;
        private QuestLevelState m_QuestLevelState;
        /// <summary>
        /// Best recorded score for this floor; it stays 0 when the model has no pass score for it.
        /// </summary>
        private int m_TopScore;
        /// <summary>
        /// True while the "play now" badge is shown in place of the score. Loop flips it for
        /// unlocked floors that already have a score.
        /// </summary>
        private bool m_IsPlayNow;
        public GameObject EffectObj;
        public GameObject EnemyItem;
        public GameObject EnemyBossItem;
        public GameObject Rect_EnemyContent;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Collects the icon types whose sprites this item loaded, so that
        /// ReplaceAssetManager.UnloadAll can release them in one call.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// Enemy and boss portraits in use for the current floor. It is cleared and refilled on
        /// each SetEnemyItems pass, while the two cache lists further down keep every portrait ever
        /// created.
        /// </summary>
        private List<LevelEnemyItemScript> m_LevelEnemyItemList = new List<LevelEnemyItemScript>();

        private void Start()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            // Listeners are removed before assets are released. Setting the table to null marks
            // the item as torn down, and SetData makes a new table if the item is used again.
            RemoveListener();
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        private void AddListener()
        {
            // Each button uses onEnableClick, and AddListener subscribes exactly the handlers that
            // RemoveListener later unsubscribes.
            this.GameButton_Item.onEnableClick.AddListener(OnItemClick);
            this.GameButton_Label.onEnableClick.AddListener(OnLabelClick);
            this.GameButton_Skill.onEnableClick.AddListener(OnSkillClick);
            this.GameButton_Skill2.onEnableClick.AddListener(OnSkill2Click);
            this.GameButton_Skill3.onEnableClick.AddListener(OnSkill3Click);
            this.GameButton_BlessBox.onEnableClick.AddListener(OnBlessBoxClick);
            
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
            // The coroutine runs on the skin's MonoBehaviour, so it stops with that component. The
            // handle is kept so RemoveListener can stop it by reference.
            m_onBabylonTowerCoroutine = monoSkin.StartCoroutine(Loop());
        }

        private Coroutine m_onBabylonTowerCoroutine;
        /// <summary>
        /// Loops until stopped. OnMonthRace runs once at start and then every 2 seconds, so an
        /// unlocked floor with a score switches between its score and the play-now badge.
        /// </summary>
        IEnumerator Loop()
        {
            while (true)
            {
                OnMonthRace();
                yield return new WaitForSeconds(2);
            }
        }
        
        private void RemoveListener()
        {
            this.GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            this.GameButton_Label.onEnableClick.RemoveListener(OnLabelClick);
            this.GameButton_Skill.onEnableClick.RemoveListener(OnSkillClick);
            this.GameButton_Skill2.onEnableClick.RemoveListener(OnSkill2Click);
            this.GameButton_Skill3.onEnableClick.RemoveListener(OnSkill3Click);
            this.GameButton_BlessBox.onEnableClick.RemoveListener(OnBlessBoxClick);

            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
            // Stops only the loop started in AddListener, using the stored handle.
            monoSkin.StopCoroutine(m_onBabylonTowerCoroutine);
        }

        public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, System.Action callback = null, int index = 0)
        {
            // OnDestroy nulls the table, so it is rebuilt here before any sprite is recorded.
            if (_needUnload == null)
                _needUnload=new RecordUnloadAssetsTable();
            m_TopScore = 0;
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;
            // The state must be read before UpdateView, because SetState and SetBlessBox both
            // branch on it.
            m_QuestLevelState = HotSingleton<BabylonTowerModel>.Instance.GetLevelState(m_QuestLevelInfo);
            
            MonthLevelPassScore score = HotSingleton<BabylonTowerModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
            if (score != null)
                m_TopScore = score.CurScore;
            // A floor counts as not yet played when there is no recorded score or the score is 0
            // or below. For example, a missing score gives m_TopScore 0 and m_IsPlayNow true, so
            // an unlocked floor shows the play-now badge.
            m_IsPlayNow = m_TopScore <= 0;
            m_ItemClick = callback;
            UpdateView();
            Show();

            // The three skill slots map to battleSkill, battleSkill3 and battleSkill4 in that
            // order, matching the fields read by OnSkillClick, OnSkill2Click and OnSkill3Click.
            SetSkill(this.Image_Skill, m_QuestLevelInfo.ConfActiveInfo.battleSkill);
            SetSkill(this.Image_Skill2, m_QuestLevelInfo.ConfActiveInfo.battleSkill3);
            SetSkill(this.Image_Skill3, m_QuestLevelInfo.ConfActiveInfo.battleSkill4);
            SetBlessBox();
        }

        private void UpdateView()
        {
            // The index is written on its own, for example Index 7 gives "7".
            Text_Index.text = string.Format("{0}", m_QuestLevelInfo.Index);

            if (m_QuestLevelInfo.LabelSprite != null)
            {
                Image_Label.sprite = m_QuestLevelInfo.LabelSprite;
                Image_Label.gameObject.SetActive(true);

                // The label sprite comes from the level info, but its icon type is still recorded
                // so the item's unload also covers the BtIcon sprites.
                _needUnload.AddUnloadSprite(IconType.BtIcon);
            }
            else
            {
                Image_Label.gameObject.SetActive(false);
            }

            // N0 rounds to a whole number and adds group separators for the current culture, for
            // example 12345 gives "12,345" under an English culture.
            Text_Score.text = m_TopScore.ToString("N0");

            SetState();
        }

        private void SetState()
        {
            // Looked up by path on each call. This image is dimmed to half alpha for passed floors
            // and set back to full alpha for unlocked ones; the Lock case leaves it as it was.
            var working_img = transform.Find("Rect_Pass/Image").GetComponent<Image>();
            switch (m_QuestLevelState)
            {
                // Locked: only the lock and cost panels show, and there is no score or play-now
                // badge.
                case QuestLevelState.Lock:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(false);

                    Rect_Lock.SetActive(true);
                    Rect_Score.SetActive(false);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);

                    break;
                // Unlocked: the working panel shows, with either the score or the play-now badge
                // depending on m_IsPlayNow. Only this state fills in the enemy portraits.
                case QuestLevelState.Unlock:
                    Rect_Working.SetActive(true);
                    Rect_Pass.SetActive(false);

                    Rect_Lock.SetActive(false);
                    Rect_Score.SetActive(!m_IsPlayNow);
                    Rect_PlayNow.SetActive(m_IsPlayNow);
                    Rect_Consume.SetActive(true);
                    working_img.color = new Color(1, 1, 1, 1);

                    SetEnemyItems();
                    break;
                // Passed: the pass panel and the score show.
                case QuestLevelState.Pass:
                    Rect_Working.SetActive(false);
                    Rect_Pass.SetActive(true);

                    Rect_Lock.SetActive(false);
                    Rect_Score.SetActive(true);
                    Rect_PlayNow.SetActive(false);
                    Rect_Consume.SetActive(true);
                    working_img.color = new Color(1, 1, 1, .5f);
                    break;
            }

            // Runs on AppEngine, not on the skin. SetData calls this before Show, and that host
            // lets the coroutine start even while this item's object is still inactive.
            AppEngine.Instance.StartCoroutine(SetEffect());
        }
        
        /// <summary>
        /// Waits until the end of the frame, after the SetActive changes above, and then gives the
        /// lock panel the blackish shader. Only the Lock state changes anything here.
        /// </summary>
        IEnumerator SetEffect()
        {
            yield return new WaitForEndOfFrame();
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    ShaderManager.SetEffect(Rect_Lock.transform, ShaderType.ShadderBlackish);
                    break;
                case QuestLevelState.Unlock:
                    break;
                case QuestLevelState.Pass:
                    break;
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

        private void OnItemClick()
        {
            // A click is passed to the caller's callback only for unlocked or passed floors.
            // Locked floors ignore it, and so does a null callback.
            if (m_QuestLevelState == QuestLevelState.Unlock || m_QuestLevelState == QuestLevelState.Pass)
            {
                if (m_ItemClick != null)
                    m_ItemClick();
            }
        }

        private void OnLabelClick()
        {
            // The tip is placed just right of and below the label button in world space (+0.2 x,
            // −0.8 y). The skill and bless-box tips are placed above their buttons instead (+0.6
            // y).
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("elemental_barrier_title_txt"),
                LanguageManager.Instance.GetLanguageText("elemental_barrier_desc_txt"),
                new UnityEngine.Vector2(GameButton_Label.transform.position.x + 0.2f, GameButton_Label.transform.position.y - 0.8f));
        }
        
        private void OnSkillClick()
        {
            // Each skill tip uses the same title and asks the model for the text of the skill id
            // shown in that slot.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(this.m_QuestLevelInfo.ConfActiveInfo.battleSkill),
                new UnityEngine.Vector2(this.GameButton_Skill.transform.position.x + 0.2f, GameButton_Skill.transform.position.y + 0.6f));
        }
        
        private void OnSkill2Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(this.m_QuestLevelInfo.ConfActiveInfo.battleSkill3),
                new UnityEngine.Vector2(this.GameButton_Skill2.transform.position.x + 0.2f, GameButton_Skill2.transform.position.y + 0.6f));
        }
        
        private void OnSkill3Click()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("season2_special_stage_txt") + "\n",
                HotSingleton<BabylonTowerModel>.Instance.GetSkillTip(this.m_QuestLevelInfo.ConfActiveInfo.battleSkill4),
                new UnityEngine.Vector2(this.GameButton_Skill3.transform.position.x + 0.2f, GameButton_Skill3.transform.position.y + 0.6f));
        }

        private void OnUpdateBlessBox()
        {
            // Hides the bless box and its effect once the model lists this floor among its opened
            // boxes.
            if (m_QuestLevelInfo != null && HotSingleton<BabylonTowerModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
            {
                this.Image_BlessBox.gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }
        }
        
        private void OnSettingLanguageChange()
        {
        }

        private void OnMonthRace()
        {
            // Only unlocked floors with a positive score alternate. Locked, passed and unplayed
            // floors keep the layout SetState gave them.
            if (m_QuestLevelState == QuestLevelState.Unlock && m_TopScore > 0)
            {
                m_IsPlayNow = !m_IsPlayNow;
                Rect_Score.SetActive(!m_IsPlayNow);
                Rect_PlayNow.SetActive(m_IsPlayNow);
            }
        }

        public void SetSkill(Image skillImage, int skillId)
        {
            // An id of 0 or below hides the slot. A positive id shows the slot even when ConfSkill
            // has no entry for it; in that case the sprite is not changed.
            if (skillId > 0)
            {
                skillImage.gameObject.SetActive(true);
            }
            else
            {
                skillImage.gameObject.SetActive(false);
                return;
            }
            
            ConfSkill conf = ConfSkill.Get(skillId);
            if (conf != null)
            {
                // The sprite is loaded by the config's icon name, and SkillIcon is recorded so the
                // unload releases it.
                skillImage.sprite = ReplaceAssetManager.LoadSprite(IconType.SkillIcon, conf.icon);
                _needUnload.AddUnloadSprite(IconType.SkillIcon);
            }
        }

        /// <summary>
        /// 设置选择buff的宝箱信息
        /// </summary>
        public void SetBlessBox()
        {
            // A box shows only when the floor config lists blessings to choose from and the box
            // has not been opened yet. It is bright with its effect on a passed floor and half
            // transparent without the effect otherwise.
            if (m_QuestLevelInfo != null && m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0)
            {
                if (HotSingleton<BabylonTowerModel>.Instance.openedBoxList.Contains(m_QuestLevelInfo.Id))
                {
                    this.Image_BlessBox.gameObject.SetActive(false);
                    EffectObj.SetActive(false);
                }
                else
                {
                    this.Image_BlessBox.gameObject.SetActive(true);
                    if (m_QuestLevelState == QuestLevelState.Pass)
                    {
                        this.Image_BlessBox.color = new Color(1f, 1f, 1f, 1f);
                        EffectObj.SetActive(true);
                    }
                    else
                    {
                        this.Image_BlessBox.color = new Color(1f, 1f, 1f, .5f);
                        EffectObj.SetActive(false);
                    }
                }
            }
            else
            {
                this.Image_BlessBox.gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }
        }
        
        private void OnBlessBoxClick()
        {
            // Only a passed floor opens the choose-blessing window. It passes the floor's blessing
            // list, the quest id as the activity and the floor id. Other states show an
            // explanatory tip.
            if (m_QuestLevelState == QuestLevelState.Pass)
            {
                var param = new Window_BabylonChooseBlessScript.Param();
                param.BlessList = this.m_QuestLevelInfo.ConfActiveInfo.choseBuff;
                param.activitySN = m_QuestInfo.Id;
                param.floorId = m_QuestLevelInfo.Id;
                WindowManager.ShowWindow(WindowID.WindowID_BabylonChooseBlessScript, param);
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("new_blessing_tips_title") + "\n",
                    LanguageManager.Instance.GetLanguageText("new_blessing_tips_desc"),
                    new UnityEngine.Vector2(GameButton_BlessBox.transform.position.x + 0.2f, GameButton_BlessBox.transform.position.y + 0.6f));
            }
        }

        
        
        /// <summary>
        /// 怪物头像
        /// </summary>
        private void SetEnemyItems()
        {
            // Every cached portrait is hidden first, and then the first N of each pool are shown
            // again. For example, with 3 cached enemy portraits and a 2-entry enemyList, portraits
            // 0 and 1 are reused and portrait 2 stays hidden.
            ClearEnemyItems();

            foreach (var item in _cacheEnemyItems)
            {
                item.gameObject.SetActive(false);
            }
            foreach (var item in _cacheBossEnemyItems)
            {
                item.gameObject.SetActive(false);
            }
            
            if (m_QuestLevelInfo.ConfActiveInfo == null)
            {
                return;
            }
            
            int[] enemyList = m_QuestLevelInfo.ConfActiveInfo.enemyList;
            if (enemyList != null)
            {
                // When the list is longer than the cache, a new portrait is made from the
                // EnemyItem template under Rect_EnemyContent and kept in the cache for later
                // calls.
                for (int i = 0; i < enemyList.Length; i++)
                {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheEnemyItems.Count)
                    {
                        var go = UGUIHelper.AddChild(Rect_EnemyContent, this.EnemyItem, true);
                        itemScript = go.GetComponent<LevelEnemyItemScript>();
                        _cacheEnemyItems.Add(itemScript);
                    }
                    else
                    {
                        itemScript = _cacheEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    
                    ConfMonster conf_monster = ConfMonster.Get(enemyList[i]);
                    // itemScript and conf_monster are declared inside the loop, so each click
                    // lambda captures its own portrait and monster. An unknown monster id is
                    // logged, and its portrait stays visible with whatever data it had before.
                    if (conf_monster != null)
                        itemScript.SetData(conf_monster, false, () =>
                        {
                            OnEnemyItem(itemScript, conf_monster, false);
                        });
                    else
                        LogUtil.LogError(string.Format("conf monster is null , sn = {0}", enemyList[i]));
                    
                    m_LevelEnemyItemList.Add(itemScript);
                }
            }

            int[] bossList = m_QuestLevelInfo.ConfActiveInfo.bossList;
            if (bossList != null)
            {
                // Bosses use a separate pool built from the EnemyBossItem template, indexed from 0
                // independently of the normal enemies.
                for (int i = 0; i < bossList.Length; i++)
                {
                    LevelEnemyItemScript itemScript = null;
                    if (i >= _cacheBossEnemyItems.Count)
                    {
                        var go = UGUIHelper.AddChild(Rect_EnemyContent, EnemyBossItem, true);
                        itemScript = go.GetComponent<LevelEnemyItemScript>();
                        _cacheBossEnemyItems.Add(itemScript);
                    }
                    else
                    {
                        itemScript = _cacheBossEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }
                    
                    ConfMonster conf_monster = ConfMonster.Get(bossList[i]);
                    if (conf_monster != null)
                        itemScript.SetData(conf_monster, true, () =>
                        {
                            OnEnemyItem(itemScript, conf_monster, true);
                        });
                    else
                        LogUtil.LogError(string.Format("confmonster is null , sn = {0}", bossList[i]));
                    
                    m_LevelEnemyItemList.Add(itemScript);
                }
            }
        }

        /// <summary>
        /// Pools that only grow: portraits are created once and then hidden or reused, never
        /// destroyed here.
        /// </summary>
        private List<LevelEnemyItemScript> _cacheEnemyItems = new List<LevelEnemyItemScript>();
        private List<LevelEnemyItemScript> _cacheBossEnemyItems = new List<LevelEnemyItemScript>();
        private void OnEnemyItem(LevelEnemyItemScript itemScript, ConfMonster confMonster, bool isBoss)
        {
            if (confMonster == null)
                return;
            
            // A monster with a special skill gets the large skill tip. Its effect list is the
            // skill's impactEnemy entries followed by its impactFriend entries. If the skill id
            // has no config entry, no tip is shown.
            if (confMonster.specialSkill > 0)
            {
                var conf_skill = ConfSkill.Get(confMonster.specialSkill);
                if (conf_skill != null)
                {
                    List<int> impact_list = new List<int>();
                    for (int i = 0; i < conf_skill.impactEnemy.Length; i++)
                    {
                        impact_list.Add(conf_skill.impactEnemy[i]);
                    }

                    for (int i = 0; i < conf_skill.impactFriend.Length; i++)
                    {
                        impact_list.Add(conf_skill.impactFriend[i]);
                    }
                    
                    // Vertical offsets above the portrait differ by tip type: the skill tip uses
                    // 1.2 for bosses and 1.0 for normal enemies, and the name tip uses 1.2 and
                    // 1.3.
                    float adjustY = isBoss ? 1.2f : 1.0f;
                    TipManager.Instance.ShowMonsterBigSkillTip(confMonster.name, conf_skill.name, impact_list, confMonster.skillLv,
                        new UnityEngine.Vector2(itemScript.transform.position.x, itemScript.transform.position.y + adjustY), confMonster.atk);
                }
            }
            else
            {
                float adjustY = isBoss ? 1.2f : 1.3f;

                // Without a special skill, only the localized monster name is shown, with no body
                // text.
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confMonster.name),null,
                    new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + adjustY));
            }
        }
        
        private void ClearEnemyItems()
        {
            m_LevelEnemyItemList.Clear();
        }

        public void SetGudieObj()
        {
            if (GameButton_Item != null)
            {
                // Registers the item button's RectTransform with the guide manager under a fixed
                // step id.
                Singleton<GuideManager>.Instance.Add(1160001, GameButton_Item.transform.GetComponent<RectTransform>());
            }
        }

        public BabylonTowerLevelItemScript2()
        {
        }

        /// <summary>
        /// Binds only if the object carries a MonoSkin. Otherwise the instance stays unbound, its
        /// widget fields are null, and the bool conversion reports false.
        /// </summary>
        public BabylonTowerLevelItemScript2(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public BabylonTowerLevelItemScript2(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this as bindData lets GetByComponent return this same instance for the
            // object. All widget fields must be filled before AfterSetMonoSkin, because Start
            // subscribes to the buttons at once.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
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
            Image_BlessBox = monoSkin.GetComponentInMonoSkin<Image>("Image_BlessBox");
            GameButton_BlessBox = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");
            EffectObj = monoSkin.GetGameObject("EffectObj");
            this.EnemyItem = monoSkin.GetGameObject("EnemyItem");
            EnemyBossItem = monoSkin.GetGameObject("EnemyBossItem");
            Rect_EnemyContent = monoSkin.GetGameObject("Rect_EnemyContent");
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Must run after the widgets and monoSkin are set, since AddListener uses the buttons and
        /// starts the loop on monoSkin.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// Lets callers write if (item): it is true only for a non-null wrapper that is bound to a
        /// skin.
        /// </summary>
        public static implicit operator bool(BabylonTowerLevelItemScript2 value)
        {
            return value != null && value.monoSkin != null;
        }

        public static BabylonTowerLevelItemScript2 GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BabylonTowerLevelItemScript2)
                return skin.bindData as BabylonTowerLevelItemScript2;
            // With no cached binding, this wraps the skin; with no skin it returns an unbound
            // instance.
            return new BabylonTowerLevelItemScript2(go);
        }
    }
}
