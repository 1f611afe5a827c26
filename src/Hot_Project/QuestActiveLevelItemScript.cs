/*
 * Drives one level row in a quest level list, bound to a MonoSkin prefab whose named children it
 * looks up once. SetMonoSkin fills the fields, then AfterSetMonoSkin builds the point and award
 * arrays and subscribes the click handlers, the language notification and a per-frame RunTimer
 * tick. SetData stores the quest, the level and the level's computed state, and UpdateView redraws
 * every panel from them. The click handlers, the countdown, SetSizeDelta and SetPoint all read
 * that stored state, so SetData must run before them. The skin's destroy event removes the
 * subscriptions.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// A plain class, not a MonoBehaviour: its Start and OnDestroy are called by this class itself,
    /// from AfterSetMonoSkin and from the skin's OnDestoryEvent.
    /// </summary>
    public class QuestActiveLevelItemScript
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public GameObject Rect_Item;
        public GameButton GameButton_Item;

        public GameObject Rect_Content;
        public GameObject Rect_Points;
        /// <summary>
        /// Built in AfterSetMonoSkin from Point1 to Point5 in that order, so index i is point i+1.
        /// SetPoint shows a prefix of this array.
        /// </summary>
        public Image[] Image_Points;
        public GameObject Rect_Working;
        public TextMeshProUGUI Text_Level;
        public GameObject Rect_Pass;
        /// <summary>
        /// Private and filled lazily by FindComponent from the Rect_Left/Image child of Rect_Pass.
        /// SetIconFrame skips it while it is null.
        /// </summary>
        Image Image_Pass_Frame;
        public GameObject Rect_Lock;
        Image Image_Lock_Frame;

        public GameObject Rect_Consume;
        public GameButton GameButton_Item1;
        public Image Image_ItemIcon1;
        public TextMeshProUGUI Text_ItemNum1;
        public GameButton GameButton_Item2;
        public Image Image_ItemIcon2;
        public TextMeshProUGUI Text_ItemNum2;
        public GameButton GameButton_SpecialGem;
        public GameButton GameButton_Anniversary;
        public TextMeshProUGUI Text_AnniversaryRate;
        public GameObject Rect_Awards;
        /// <summary>
        /// Three slots built from Item1 to Item3. Slot i shows the level's i-th reward.
        /// </summary>
        public AwardItemScript1[] AwardItemScripts;
        public GameObject Rect_Difficulty;
        public TextMeshProUGUI Text_Difficulty;
        public GameObject Rect_Time;
        public TextMeshProUGUI Text_Time;

        public GameObject Rect_Skill;
        public Image Image_Skill;

        public GameObject EnemyBossItem;
        public GameObject Rect_EnemyContent;

        /// <summary>
        /// Pool of boss rows cloned under Rect_EnemyContent. It only grows and is reused on every
        /// refresh; rows beyond the current boss count stay hidden.
        /// </summary>
        private List<LevelEnemyItemScript> _cacheBossEnemyItems = new List<LevelEnemyItemScript>();
        /// <summary>
        /// Rows used by the latest SetEnemyItems pass; cleared at the start of each pass.
        /// </summary>
        private List<LevelEnemyItemScript> m_LevelEnemyItemList = new List<LevelEnemyItemScript>();


        QuestInfo m_QuestInfo;
        QuestLevelInfo m_QuestLevelInfo;
        /// <summary>
        /// Computed once in SetData and not recomputed when the countdown ends, so SetTime's call
        /// to SetState redraws the same state.
        /// </summary>
        QuestLevelState m_QuestLevelState;
        bool m_IsLast;
        bool m_IsEffect;
        /// <summary>
        /// Invoked by OnItemClick only in the clickable states; it may be null, which the handler
        /// checks.
        /// </summary>
        private Action m_ItemClick;
        UnityEngine.UI.Graphic[] m_Graphics;
        public Image Point1;
        public Image Point2;
        public Image Point3;
        public Image Point4;
        public Image Point5;
        public AwardItemScript1 Item1;
        public AwardItemScript1 Item2;
        public AwardItemScript1 Item3;
        public TextMeshProUGUI Text_Tip;
        /// <summary>
        /// Passed to every tip as its pivot. A value of exactly 1 also zeroes the vertical offset
        /// in OnEnemyItem.
        /// </summary>
        float m_Pivot = 0.5f;
        bool m_autoAdjust = false;

        /// <summary>
        /// Binds nothing; SetMonoSkin must be called before any other member is used.
        /// </summary>
        public QuestActiveLevelItemScript()
        {

        }

        public QuestActiveLevelItemScript(GameObject go)
        {
            // When the object has no MonoSkin, the instance stays unbound and every field is null.
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null)
            {
                SetMonoSkin(mono);
            }
        }

        public QuestActiveLevelItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Links skin and wrapper both ways through bindData, then resolves each child by its name.
        /// Each call ends in AfterSetMonoSkin, which subscribes all handlers again, so call it once
        /// per skin; a second call would subscribe every handler twice.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;

            
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            this.Rect_Item = monoSkin.GetGameObject("Rect_Item");
            this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");

            this.Rect_Content = monoSkin.GetGameObject("Rect_Content");
            this.Rect_Points = monoSkin.GetGameObject("Rect_Points");
            this.Point1 = monoSkin.GetComponentInMonoSkin<Image>("Point1");
            this.Point2 = monoSkin.GetComponentInMonoSkin<Image>("Point2");
            this.Point3 = monoSkin.GetComponentInMonoSkin<Image>("Point3");
            this.Rect_Working = monoSkin.GetGameObject("Rect_Working");
            this.Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
            this.Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            this.Rect_Lock = monoSkin.GetGameObject("Rect_Lock");

            this.Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
            this.GameButton_Item1 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item1");
            this.Image_ItemIcon1 = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon1");
            this.Text_ItemNum1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ItemNum1");
            this.GameButton_Item2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item2");
            this.Image_ItemIcon2 = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon2");
            this.Text_ItemNum2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ItemNum2");
            this.GameButton_SpecialGem = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_SpecialGem");
            this.GameButton_Anniversary = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Anniversary");
            this.Text_AnniversaryRate = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_AnniversaryRate");

            this.Rect_Awards = monoSkin.GetGameObject("Rect_Awards");
            this.Item1 = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("Item1");
            this.Item2 = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("Item2");
            this.Item3 = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("Item3");
            this.Rect_Difficulty = monoSkin.GetGameObject("Rect_Difficulty");
            this.Text_Difficulty = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Difficulty");

            this.Rect_Time = monoSkin.GetGameObject("Rect_Time");
            this.Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");

            this.Rect_Skill = monoSkin.GetGameObject("Rect_Skill");
            this.Image_Skill = monoSkin.GetComponentInMonoSkin<Image>("Image_Skill");

            Text_Tip = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Tip");

            this.Rect_EnemyContent = monoSkin.GetGameObject("Rect_EnemyContent");
            this.EnemyBossItem = monoSkin.GetGameObject("EnemyBossItem");
            this.Point4 = monoSkin.GetComponentInMonoSkin<Image>("Point4");
            this.Point5 = monoSkin.GetComponentInMonoSkin<Image>("Point5");
            // Must come after the lookups, because it copies Point1 to Point5 and Item1 to Item3
            // into the arrays.
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            this.Image_Points = new Image[]
            {
                this.Point1, this.Point2, this.Point3, this.Point4, this.Point5
            };

            this.AwardItemScripts = new AwardItemScript1[]
            {
                this.Item1, this.Item2, this.Item3
            };

            // Ties cleanup to the skin: when it is destroyed, the button listeners, the
            // notification and the tick are removed.
            monoSkin.OnDestoryEvent += OnDestroy;
            Start();
        }

        void Start()
        {
            AddListener();
            // The tick is active from binding onward, even before SetData has supplied a level.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        void FindComponent()
        {
            // The ?? keeps the first lookup, so each frame image is searched only once per
            // instance. Both frames sit at Rect_Left/Image inside their panels.
            Image_Pass_Frame = Image_Pass_Frame ?? Rect_Pass.transform.Find("Rect_Left/Image").GetComponent<Image>();
            Image_Lock_Frame = Image_Lock_Frame ?? Rect_Lock.transform.Find("Rect_Left/Image").GetComponent<Image>();
        }

        void OnDestroy()
        {
            RemoveListener();
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            GameButton_Item1.onEnableClick.AddListener(OnConsumeItem1Click);
            GameButton_Item2.onEnableClick.AddListener(OnConsumeItem2Click);
            GameButton_SpecialGem.onEnableClick.AddListener(OnSpecialGemBtnClick);
            GameButton_Anniversary.onEnableClick.AddListener(OnAnniversaryBtnClick);
            // A language switch re-reads the level's Name into the difficulty text. The other
            // texts are not refreshed here.
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Item1.onEnableClick.RemoveListener(OnConsumeItem1Click);
            GameButton_Item2.onEnableClick.RemoveListener(OnConsumeItem2Click);
            GameButton_SpecialGem.onEnableClick.RemoveListener(OnSpecialGemBtnClick);
            GameButton_Anniversary.onEnableClick.RemoveListener(OnAnniversaryBtnClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        void Update()
        {
        }

        /// <summary>
        /// FindComponent runs first because SetIconFrame, reached through UpdateView, needs the
        /// frame images. The state is derived from the level against its quest. The -= then +=
        /// leaves exactly one tick subscription, whether the tick was still attached or had been
        /// dropped by SetTime when a countdown ended.
        /// </summary>
        public void SetData(QuestInfo questInfo, QuestLevelInfo questLevelInfo, bool isLast, bool play = false, Action callback = null)
        {
            FindComponent();
            m_QuestInfo = questInfo;
            m_QuestLevelInfo = questLevelInfo;
            m_QuestLevelState = m_QuestLevelInfo.GetLevelState(m_QuestInfo);
            m_IsLast = isLast;
            m_IsEffect = play;
            m_ItemClick = callback;

            RunTimer.Instance.OnUpdate -= OnUpdate;
            RunTimer.Instance.OnUpdate += OnUpdate;

            UpdateView();
        }

        /// <summary>
        /// Grows only the outer row for the three special quest types. For example, (300,200)
        /// becomes (300,350) when Unlock, (300,250) when Pass, and stays (300,200) when Lock. A
        /// type of 1 puts the content at the origin; any other value moves it 140 units down.
        /// SetData must run first, because the type and state are read here.
        /// </summary>
        public void SetSizeDelta(Vector2 sizeDelta, int type = 1)
        {
            RectTransform rect = Rect_Item.GetComponent<RectTransform>();
            if (rect != null)
            {
                if (m_QuestInfo.MainType == QuestMainType.SuperElement || m_QuestInfo.MainType == QuestMainType.SpecialGem || m_QuestInfo.MainType == QuestMainType.AnniversaryQuest)
                {
                    if (m_QuestLevelState == QuestLevelState.Unlock)
                    {
                        rect.sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y + 150);
                    }
                    else if (m_QuestLevelState == QuestLevelState.Pass)
                    {
                        rect.sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y + 50);
                    }
                    else
                    {
                        rect.sizeDelta = sizeDelta;
                    }
                }
                else
                {
                    rect.sizeDelta = sizeDelta;
                }
            }

            RectTransform rectContent = Rect_Content.GetComponent<RectTransform>();
            if (rectContent != null)
            {
                if (type == 1)
                {
                    rectContent.anchoredPosition = Vector2.zero;
                }
                else
                {
                    rectContent.anchoredPosition = new Vector2(0, -140);
                }
            }
        }

        /// <summary>
        /// Shows the first num points and hides the rest. With five points and num=2, indices 0 and
        /// 1 are shown and 2 to 4 hidden; num of 0 or less hides all, and 5 or more shows all. For
        /// the three special types in the Unlock state, num is forced to 4 whatever is passed.
        /// </summary>
        public void SetPoint(int num)
        {
            if (m_QuestInfo.MainType == QuestMainType.SuperElement || m_QuestInfo.MainType == QuestMainType.SpecialGem || m_QuestInfo.MainType == QuestMainType.AnniversaryQuest) //超时空 、特殊宝石
            {
                if (m_QuestLevelState == QuestLevelState.Unlock)
                {
                    num = 4;
                }
            }

            for (int i = 0; i < Image_Points.Length; i++)
            {
                Image_Points[i].gameObject.SetActive((i + 1) <= num);
            }
        }

        public void SetPivot(float pivot)
        {
            m_Pivot = pivot;
        }

        public void SetAutoAdjust(bool autoAdjust)
        {
            m_autoAdjust = autoAdjust;
        }

        /// <summary>
        /// SetPoints and SetState run first and may rebuild the enemy rows; the texts, awards, tip,
        /// rate, timer, skill and buttons follow.
        /// </summary>
        void UpdateView()
        {
            SetPoints();
            SetState();
            Text_Level.text = string.Format("{0}", m_QuestLevelInfo.Index);
            // The cost turns red when the player lacks energy: with PveEnergy 5 and Energy 8, "8"
            // is shown in red. The cost button is hidden when the level costs 0.
            bool energyEnough = PlayerModel.Instance.PveEnergy >= m_QuestLevelInfo.Energy;
            Text_ItemNum1.text = energyEnough ? string.Format("<color=#FFFFFF>{0}</color>", m_QuestLevelInfo.Energy) : string.Format("<color=#F65356>{0}</color>", m_QuestLevelInfo.Energy);
            GameButton_Item1.gameObject.SetActive(m_QuestLevelInfo.Energy > 0);
            Text_ItemNum2.text = string.Format("{0}", m_QuestLevelInfo.Power);
            Text_Difficulty.text = m_QuestLevelInfo.Name;
            SetAwardItems();

            #region 新人关卡等级不满足时提示文本
            if(Text_Tip != null)
            {
                // Shown only for a locked level that fails the talent-class condition. If no
                // ConfActiveInfo exists for the level id, the tip is still shown but its text is
                // left unchanged.
                if (m_QuestLevelState == QuestLevelState.Lock && !m_QuestLevelInfo.isTalentClassQuestLevelCondition(this.m_QuestInfo))
                {
                    Text_Tip.gameObject.SetActive(true);
                    var confactive = ConfActiveInfo.Get(m_QuestLevelInfo.Id);
                    if(confactive != null)
                    {
                        Text_Tip.text = LanguageManager.Instance.GetLanguageText("quest_mission_need_level_txt_001", confactive.needLevel);
                    }
                }
                else
                {
                    Text_Tip.gameObject.SetActive(false);
                }
            }
            #endregion

            #region 限时任务 百分比
            if(this.Text_AnniversaryRate != null)
            {
                if(m_QuestInfo.MainType == QuestMainType.AnniversaryQuest)
                {
                    Text_AnniversaryRate.gameObject.SetActive(true);
                    var conflevel = ConfLevelData.Get(m_QuestLevelInfo.Id);
                    if(conflevel != null)
                    {
                        // The weight is stored in tenths of a percent: 125 is shown as "12.5%". A
                        // missing config shows "0%".
                        Text_AnniversaryRate.text = string.Format("{0}%", (float)conflevel.specialMonsterWeight / 10.0f);
                    }
                    else
                    {
                        Text_AnniversaryRate.text = string.Format("{0}%", 0);
                    }
                }
                else
                {
                    Text_AnniversaryRate.gameObject.SetActive(false);
                }
            }
            #endregion

            #region Time
            if (Rect_Time != null)
            {
                // Visible only when ActiveTime is positive and still ahead of the player's current
                // timestamp. SetTime then writes the countdown, or hides the panel again if no
                // time remains.
                bool isactive = m_QuestLevelInfo.ActiveTime > PlayerInfoModel.Instance.CurrentTimestamp;
                Rect_Time.gameObject.SetActive(m_QuestLevelInfo.ActiveTime > 0 && isactive);
                SetTime();
            }
            #endregion

            #region Rect_Skill
            if (Rect_Skill != null)
            {
                // The skill panel is hidden for the three special types. Otherwise it appears only
                // when the level's battle skill has a config, and its icon is loaded from that
                // config.
                if (m_QuestInfo.MainType == QuestMainType.SuperElement || m_QuestInfo.MainType == QuestMainType.SpecialGem || m_QuestInfo.MainType == QuestMainType.AnniversaryQuest)
                {
                    Rect_Skill.gameObject.SetActive(false);
                }
                else
                {
                    var confSkill = ConfSkill.Get(m_QuestLevelInfo.BattleSkill);
                    Rect_Skill.gameObject.SetActive(confSkill != null);
                    if (confSkill != null)
                    {
                        Image_Skill.sprite = ReplaceAssetManager.LoadSprite(IconType.SkillIcon, confSkill.icon);
                    }
                }
            }
            #endregion

            // At most one of these two buttons is visible, chosen by the quest's main type.
            GameButton_SpecialGem.gameObject.SetActive(m_QuestInfo.MainType == QuestMainType.SpecialGem);
            GameButton_Anniversary.gameObject.SetActive(m_QuestInfo.MainType == QuestMainType.AnniversaryQuest);
            SetIconFrame();
        }

        /// <summary>
        /// Hides every pooled row, then shows one row per boss id, reusing pooled rows by index and
        /// cloning EnemyBossItem only when the pool is short. With 3 pooled rows and 2 bosses, rows
        /// 0 and 1 are shown and row 2 stays hidden. With 1 pooled row and 2 bosses, row 0 is
        /// reused and a second row is cloned. A level without ConfActiveInfo ends with all rows
        /// hidden.
        /// </summary>
        private void SetEnemyItems()
        {
            // 清除原先Item关系
            ClearEnemyItems();
            foreach (var subitem in this._cacheBossEnemyItems)
            {
                subitem.gameObject.SetActive(false);
            }

            if (m_QuestLevelInfo.ConfActiveInfo == null)
            {
                return;
            }

            var boss = m_QuestLevelInfo.ConfActiveInfo.bossList;

            if (boss != null)
            {
                for (int i = 0; i < boss.Length; ++i)
                {
                    LevelEnemyItemScript itemScript = null;

                    if (i >= _cacheBossEnemyItems.Count)
                    {
                        GameObject bossGo = UGUIHelper.AddChild(Rect_EnemyContent, EnemyBossItem);
                        itemScript = bossGo.GetComponent<LevelEnemyItemScript>();
                        _cacheBossEnemyItems.Add(itemScript);
                    }
                    else
                    {
                        itemScript = _cacheBossEnemyItems[i];
                        itemScript.gameObject.SetActive(true);
                    }

                    ConfMonster confMonster = ConfMonster.Get(boss[i]);
                    if (confMonster != null)
                    {
                        // itemScript and confMonster are declared inside the loop, so each row's
                        // click captures its own pair.
                        itemScript.SetData(confMonster, true, () =>
                        {
                            OnEnemyItem(itemScript, confMonster, true);
                        });
                    }
                    else
                    {
                        // The row is still shown and listed even without fresh data.
                        LogUtil.LogError(string.Format("confmonster is null , sn = {0}", boss[i]));
                    }
                    m_LevelEnemyItemList.Add(itemScript);
                }
            }
        }

        void ClearEnemyItems()
        {
            m_LevelEnemyItemList.Clear();
        }

        /// <summary>
        /// Applies only to newbie quests. A non-empty IconFrame is read at index 0 for the pass
        /// frame and at index 1 for the lock frame; an empty one falls back to the two default
        /// sprites.
        /// </summary>
        private void SetIconFrame()
        {
            if (!IsNewbieQuest)
            {
                return;
            }

            if (m_QuestLevelInfo.IconFrame.Length > 0)
            {
                if (Image_Lock_Frame != null)
                {
                    this.Image_Lock_Frame.SetSprite(IconType.Mission2, m_QuestLevelInfo.IconFrame[1]);
                }

                if (Image_Pass_Frame != null)
                {
                    this.Image_Pass_Frame.SetSprite(IconType.Mission2, m_QuestLevelInfo.IconFrame[0]);
                }
            }
            else
            {
                if (Image_Lock_Frame != null)
                {
                    this.Image_Lock_Frame.SetSprite(IconType.Mission2, "UI_mission_normal_unlock");
                }

                if (Image_Pass_Frame != null)
                {
                    this.Image_Pass_Frame.SetSprite(IconType.Mission2, "UI_mission_normal_success");
                }
            }
        }

        /// <summary>
        /// A monster with a special skill gets the big skill tip, listing the skill's enemy impact
        /// ids followed by its friend impact ids; any other monster gets a plain tip with its name.
        /// SetEnemyItems always passes isBoss as true.
        /// </summary>
        private void OnEnemyItem(LevelEnemyItemScript itemScript, ConfMonster confMonster, bool isBoss)
        {
            if (confMonster == null)
            {
                return;
            }

            if (confMonster.specialSkill > 0)
            {
                var skillData = ConfSkill.Get(confMonster.specialSkill);
                if (skillData != null)
                {
                    List<int> impactid = new List<int>();

                    for (int i = 0; i < skillData.impactEnemy.Length; i++)
                    {
                        impactid.Add(skillData.impactEnemy[i]);
                    }
                    for (int i = 0; i < skillData.impactFriend.Length; i++)
                    {
                        impactid.Add(skillData.impactFriend[i]);
                    }

                    // Lifts the tip 1.2 units above a boss row, or 1.0 above other rows. A pivot
                    // of 1 anchors the tip at the row itself, with no offset.
                    float y = isBoss ? 1.2f : 1.0f;
                    y = (m_Pivot == 1) ? 0 : y;
                    TipManager.Instance.ShowMonsterBigSkillTip(confMonster.name, skillData.name, impactid, confMonster.skillLv,
                                                               new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + y),
                                                               confMonster.atk, m_Pivot, m_autoAdjust);
                }
            }
            else
            {
                // Plain tips sit 1.3 units above non-boss rows, and again use no offset when the
                // pivot is 1.
                float y = isBoss ? 1.2f : 1.3f;
                y = (m_Pivot == 1f) ? 0f : y;
                TipManager.Instance.ShowCommonTip(
                    LanguageManager.Instance.GetLanguageText(confMonster.name),
                    null,
                    new Vector2(itemScript.transform.position.x, itemScript.transform.position.y + y), m_Pivot, m_autoAdjust);
            }
        }

        /// <summary>
        /// All five points share one sprite per state: Lock and Unlock use one sprite and Pass uses
        /// another. The whole point strip is hidden when the row is flagged as the last one.
        /// </summary>
        void SetPoints()
        {
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                case QuestLevelState.Unlock:
                    foreach (Image point in Image_Points)
                    {
                        point.sprite = ReplaceAssetManager.LoadSprite(IconType.Mission2, "UI_mission_004");
                    }
                    break;
                case QuestLevelState.Pass:
                    foreach (Image point in Image_Points)
                    {
                        point.sprite = ReplaceAssetManager.LoadSprite(IconType.Mission2, "UI_mission_005");
                    }
                    break;
            }

            Rect_Points.SetActive(!m_IsLast);
        }

        /// <summary>
        /// Each case sets every state panel explicitly, so switching from any previous state leaves
        /// no panel stale.
        /// </summary>
        void SetState()
        {
            bool isNewbie = IsNewbieQuest;
            switch (m_QuestLevelState)
            {
                case QuestLevelState.Lock:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(true);
                        Rect_Consume.SetActive(true);
                        Rect_Awards.SetActive(true);
                        Rect_Difficulty.SetActive(true);
                        Rect_EnemyContent.gameObject.SetActive(false);

                        // For newbie quests, the lock panel is grayed while the level's ActiveTime
                        // is still in the future and drawn normally once it has passed.
                        if (isNewbie)
                        {
                            var isactive = m_QuestLevelInfo.ActiveTime > PlayerInfoModel.Instance.CurrentTimestamp;
                            ShaderManager.SetEffect(Rect_Lock.transform, isactive ? ShaderType.Gray : ShaderType.Normal);
                        }
                        break;
                    }
                case QuestLevelState.Unlock:
                    {
                        Rect_Working.SetActive(true);
                        Rect_Pass.SetActive(false);
                        Rect_Lock.SetActive(false);
                        Rect_Consume.SetActive(true);
                        Rect_Awards.SetActive(true);
                        Rect_Difficulty.SetActive(true);
                        // Enemy rows are listed only for the three special types while the level
                        // is unlocked.
                        if (m_QuestInfo.MainType == QuestMainType.SuperElement || m_QuestInfo.MainType == QuestMainType.SpecialGem || m_QuestInfo.MainType == QuestMainType.AnniversaryQuest)
                        {
                            Rect_EnemyContent.gameObject.SetActive(true);
                            SetEnemyItems();
                        }
                        else
                        {
                            Rect_EnemyContent.gameObject.SetActive(false);
                        }
                        break;
                    }
                case QuestLevelState.Pass:
                    {
                        Rect_Working.SetActive(false);
                        Rect_Pass.SetActive(true);
                        Rect_Lock.SetActive(false);
                        Rect_Consume.SetActive(false);
                        Rect_Awards.SetActive(false);
                        Rect_Difficulty.SetActive(false);
                        Rect_EnemyContent.gameObject.SetActive(false);

                        // A passed anniversary level keeps the unlocked look, with working marker,
                        // cost and difficulty shown but awards hidden. This matches OnItemClick,
                        // which keeps it clickable.
                        if(m_QuestInfo.MainType == QuestMainType.AnniversaryQuest)
                        {
                            Rect_Working.SetActive(true);
                            Rect_Pass.SetActive(false);
                            Rect_Lock.SetActive(false);
                            Rect_Consume.SetActive(true);
                            Rect_Awards.SetActive(false);
                            Rect_Difficulty.SetActive(true);
                        }
                       
                        break;
                    }
            }
        }

        /// <summary>
        /// Every slot is hidden first and refilled only when its item type is above 0. Reward lists
        /// shorter than three default to 0 for the missing indices: with two item types, slot 2
        /// stays hidden. BossNormal activity levels pass an extra argument of 10.
        /// </summary>
        void SetAwardItems()
        {
            for (int i = 0; i < AwardItemScripts.Length; i++)
            {
                if(m_QuestInfo.MainType == QuestMainType.AnniversaryQuest && m_QuestLevelState == QuestLevelState.Pass)
                {
                    AwardItemScripts[i].Hide();
                }
                else
                {
                    var itemId = (m_QuestLevelInfo.ItemIds.Count > i) ? m_QuestLevelInfo.ItemIds[i] : 0;
                    var itemType = (m_QuestLevelInfo.ItemTypes.Count > i) ? m_QuestLevelInfo.ItemTypes[i] : 0;
                    var itemNum = (m_QuestLevelInfo.ItemNums.Count > i) ? m_QuestLevelInfo.ItemNums[i] : 0;
                    AwardItemScripts[i].Hide();
                    if (itemType > 0)
                    {
                        if (m_QuestInfo.MainType == QuestMainType.ActiveLevel && m_QuestInfo.SubType == (int)ActivitySubType.BossNormal)
                        {
                            AwardItemScripts[i].SetData(itemType, itemId, itemNum, 1000, 0.45f, 10);
                        }
                        else
                        {
                            AwardItemScripts[i].SetData(itemType, itemId, itemNum, 1000, 0.45f);
                        }
                    }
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

        /// <summary>
        /// The callback fires for unlocked levels, for locked levels that fail the talent-class
        /// condition, and for passed anniversary levels. In any other case, a newbie quest shows
        /// the remaining wait time if its ActiveTime is still ahead.
        /// </summary>
        void OnItemClick()
        {
            if (m_QuestLevelState == QuestLevelState.Unlock
                || (m_QuestLevelState == QuestLevelState.Lock && !m_QuestLevelInfo.isTalentClassQuestLevelCondition(this.m_QuestInfo))
                || (m_QuestLevelState == QuestLevelState.Pass && m_QuestInfo.MainType == QuestMainType.AnniversaryQuest))
            {
                if (m_ItemClick != null)
                {
                    m_ItemClick();
                }
            }
            else
            {
                if (m_QuestInfo.IsNewbieQuest)
                {
                    // The difference uses the same units as CurrentTimestamp, and only positive
                    // values produce the tip.
                    long time = m_QuestLevelInfo.ActiveTime - PlayerInfoModel.Instance.CurrentTimestamp;
                    if (time > 0)
                    {
                        TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("new_quest_UI_2", TimeHelper.ToTimeText4((int)time)), 0);
                    }
                }
            }
        }

        void OnConsumeItem1Click()
        {
            // Places the tip 0.2 units right of and 0.9 units above the energy button, with a
            // fixed pivot of 0.5.
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                new Vector2(GameButton_Item1.transform.position.x + 0.2f, GameButton_Item1.transform.position.y + 0.9f), 0.5f, false);
        }

        void OnConsumeItem2Click()
        {
            // Uses the same offset and pivot as the energy tip, anchored to the power button
            // instead.
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("quest_team_power_tips_title_001"),
                LanguageManager.Instance.GetLanguageText("quest_team_power_tips_desc_001"),
                new Vector2(GameButton_Item2.transform.position.x + 0.2f, GameButton_Item2.transform.position.y + 0.9f), 0.5f, false);
        }

        void OnSpecialGemBtnClick()
        {
            // Without a ConfActiveInfo for the level, the click does nothing. Otherwise its
            // basicIcon field is used as the language key for the tip body.
            ConfActiveInfo csInfo = ConfActiveInfo.Get(m_QuestLevelInfo.Id);
            if (csInfo == null)
            {
                return;
            }
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("UI_singleseasonal_desc_001"),
                LanguageManager.Instance.GetLanguageText(csInfo.basicIcon),
                new Vector2(GameButton_SpecialGem.transform.position.x - 0.8f, GameButton_SpecialGem.transform.position.y - 0.8f), 0.5f, true);
        }

        void OnAnniversaryBtnClick()
        {
            var conflevel = ConfLevelData.Get(m_QuestLevelInfo.Id);
            if(conflevel == null)
            {
                return;
            }

            // Uses the same tenths-of-a-percent conversion as the rate text in UpdateView, so 125
            // becomes 12.5.
            float nPercent = (float)conflevel.specialMonsterWeight / 10.0f;
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("ui_tips_title_AuspiciousDragon_probability"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_AuspiciousDragon_probability", nPercent),
                new Vector2(GameButton_Anniversary.transform.position.x - 0.8f, GameButton_Anniversary.transform.position.y - 0.2f), this.m_Pivot, true);
        }

        void OnSettingLanguageChange()
        {
            // An empty Name leaves the previous text in place.
            if (m_QuestLevelInfo != null && !string.IsNullOrEmpty(m_QuestLevelInfo.Name))
            {
                Text_Difficulty.text = m_QuestLevelInfo.Name;
            }
        }

        void OnUpdate()
        {
            // Throttles the countdown to one update every 30 frames, which is about twice a second
            // at 60 fps.
            if (Time.frameCount % 30 != 0)
            {

                return;
            }

            SetTime();
        }

        /// <summary>
        /// When time remains, the text shows the countdown. Otherwise the text reads "0", the panel
        /// is hidden, the panels are redrawn for the stored state, and the tick is removed.
        /// </summary>
        void SetTime()
        {
            if (Text_Time == null)
            {
                return;
            }
            var time = m_QuestLevelInfo.ActiveTime - PlayerInfoModel.Instance.CurrentTimestamp;

            if (time > 0)
            {
                Text_Time.text = TimeHelper.ToTimeText4((int)time);
            }
            else
            {
                Text_Time.text = "0";
                Rect_Time.gameObject.SetActive(false);
                SetState();

                // The tick is removed once the time runs out. The next SetData subscribes it
                // again.
                RunTimer.Instance.OnUpdate -= OnUpdate;
            }
        }

        /// <summary>
        /// Checks the quest's SubType directly; OnItemClick uses the quest's own IsNewbieQuest
        /// property instead.
        /// </summary>
        bool IsNewbieQuest
        {
            get { return m_QuestInfo.SubType == (int)ActivitySubType.NewBie; }
        }
    }
}
