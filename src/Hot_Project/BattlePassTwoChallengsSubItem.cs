/*
 * Shows one battle-pass quest row with its name, icon, clamped progress, description and
 * experience reward, plus a claim button, a completed marker or a watch-ad button depending on
 * quest state. SetMonoSkin binds the wrapper to its skin and resolves controls by name. It then
 * subscribes Update and OnDestroy to skin events and wires the complete, watch and help-4 buttons.
 * SetData stores the ad manager, quest and completion callback, resets the watch cooldown and
 * redraws. For objective type 13, Update polls rewarded-video readiness to toggle a loading
 * rotator. OnDestroy detaches the buttons and unloads the icon sprite sets recorded while drawing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BattlePassTwoChallengsSubItem
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public TextMeshProUGUI Text_Name;
        public Image Image_Icon;
        public GameObject Rect_None;
        public TextMeshProUGUI Text_Progress;
        public UIImageSlider UIImageSlider_Progress;
        public TextMeshProUGUI Text_Desc;

        public TextMeshProUGUI Text_Exp;
        public GameObject Rect_Watch;
        public GameButton GameButton_Watch;
        public GameObject Rect_WatchRotator;
        
        public GameButton GameButton_Complete;
        public GameObject Rect_Complete;

        public GameButton GameButton_Help1;
        public GameButton GameButton_Help2;
        public GameButton GameButton_Help3;
        public GameButton GameButton_Help4;
        /// <summary>
        /// The quest currently shown; while it is null the row keeps its reset state, and Update
        /// and the help tip do nothing.
        /// </summary>
        BattlepassQuestInfo m_BattlepassQuestInfo;
        /// <summary>
        /// Invoked by the complete button; when it is null, a click only logs.
        /// </summary>
        Action m_Complete;
        /// <summary>
        /// When this is null, the readiness checks in Update and OnWatchClick are skipped, and
        /// OnWatchClick still starts the ad.
        /// </summary>
        AdManager m_AdManager;
        
        /// <summary>
        /// Records which icon sprite types were requested while drawing so they can be released
        /// later; OnDestroy sets it to null.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        
        #region Init
        public BattlePassTwoChallengsSubItem()
        {
        }

        public BattlePassTwoChallengsSubItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public BattlePassTwoChallengsSubItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Binding this before anything else lets GetByComponent return this same wrapper
            // later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
            Rect_None = monoSkin.GetGameObject("Rect_None");
            Text_Progress = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Progress");
            UIImageSlider_Progress = monoSkin.GetComponentInMonoSkin<UIImageSlider>("UIImageSlider_Progress");
            Text_Desc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Desc");
            Text_Exp = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Exp");
            Rect_Watch = monoSkin.GetGameObject("Rect_Watch");
            GameButton_Watch = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Watch");
            Rect_WatchRotator = monoSkin.GetGameObject("Rect_WatchRotator");
            GameButton_Complete = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Complete");
            Rect_Complete = monoSkin.GetGameObject("Rect_Complete");
            GameButton_Help1 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help1");
            GameButton_Help2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help2");
            GameButton_Help3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help3");
            GameButton_Help4 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help4");
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Awake is run here and Update on every skin update; OnDisable and Start are never
        /// called from the code shown.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            Awake();
            monoSkin.OnUpdateEvent += Update;
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// True only for a non-null wrapper whose MonoSkin still exists by Unity's object check.
        /// </summary>
        public static implicit operator bool(BattlePassTwoChallengsSubItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the wrapper bound to the object's MonoSkin, or creates one, which binds itself
        /// and subscribes its events.
        /// </summary>
        public static BattlePassTwoChallengsSubItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is BattlePassTwoChallengsSubItem scp)
            {
                return scp;
            }

            return new BattlePassTwoChallengsSubItem(monoSkin);
        }

        private void Awake()
        {
            AddListener();
        }

        private void Start()
        {
            
        }

        private void Update()
        {
            // Throttles the ad check to frames whose frameCount is a multiple of 30, such as 30,
            // 60 and 90, which is about twice a second at 60 fps.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            
            if (m_BattlepassQuestInfo != null && m_BattlepassQuestInfo.ObjectiveType == 13)
            {
                if (m_AdManager != null)
                {
                    // A ready video hides the rotator, and an unready one shows it; the
                    // activeInHierarchy checks avoid redundant SetActive calls.
                    if (m_AdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.VIDEO_2)))
                    {
                        if (Rect_WatchRotator.activeInHierarchy)
                        {
                            Rect_WatchRotator.SetActive(false);
                        }
                    }
                    else
                    {
                        // activeInHierarchy is also false under an inactive parent, so in that
                        // case SetActive(true) is repeated on every check.
                        if (!Rect_WatchRotator.activeInHierarchy)
                        {
                            Rect_WatchRotator.SetActive(true);
                        }
                    }
                }
            }
        }
        
        private void OnDestroy()
        {
            RemoveListener();
            if (_needUnload != null)
            {
                // 清理内存
                var unload = _needUnload;
                // Nulling the field before unloading makes a second OnDestroy skip the unload.
                _needUnload = null;

                unload.UnloadAll();
            }
        }
        
        private void OnDisable()
        {
            // Unlike OnDestroy, this unloads but keeps the table for further use.
            if (_needUnload != null)
                _needUnload.UnloadAll();
        }

        private void AddListener()
        {
            // Each listener added here is removed in RemoveListener, which OnDestroy runs.
            GameButton_Complete.onEnableClick.AddListener(OnCompleteClick);
            GameButton_Watch.onEnableClick.AddListener(OnWatchClick);
            GameButton_Help4.onEnableClick.AddListener(OnHelp4Click);
        }

        private void RemoveListener()
        {
            GameButton_Complete.onEnableClick.RemoveListener(OnCompleteClick);
            GameButton_Watch.onEnableClick.RemoveListener(OnWatchClick);
            GameButton_Help4.onEnableClick.RemoveListener(OnHelp4Click);
        }
        #endregion

        public void SetData(AdManager adManager, BattlepassQuestInfo battlepassQuestInfo, Action onComplete)
        {
            m_AdManager = adManager;
            m_BattlepassQuestInfo = battlepassQuestInfo;
            m_Complete = onComplete;
            // Resetting the timestamp lets the watch button work at once for a newly assigned
            // quest.
            clickWatchTime = 0;
            UpdateView();
        }

        public Vector3 GetExpIconPos()
        {
            return Text_Exp.transform.position;
        }

        private void UpdateView()
        {
            // Every toggled element goes back to a default first, so a reused row does not keep
            // the previous quest's buttons or markers.
            Rect_None.SetActive(true);
            Rect_Watch.SetActive(false);
            // The rotator starts visible until Update finds a video ready.
            Rect_WatchRotator.gameObject.SetActive(true);
            Rect_Complete.SetActive(false);
            GameButton_Complete.gameObject.SetActive(false);
            
            if (m_BattlepassQuestInfo != null)
            {
                Text_Name.text = LanguageManager.Instance.GetLanguageText(m_BattlepassQuestInfo.Name);
                // The battlepass icon set is tried first and the memory-photo set only when that
                // yields no sprite; each set used is recorded for unloading.
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.battlepass, m_BattlepassQuestInfo.Icon);
                _needUnload.AddUnloadSprite(IconType.battlepass);
                if (Image_Icon.sprite == null)
                {
                    Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.item_memory_photo, m_BattlepassQuestInfo.Icon);
                    _needUnload.AddUnloadSprite(IconType.item_memory_photo);
                }

                // Clamps the shown progress: Process 12 with ObjectiveValue 10 gives "10/10" and a
                // slider value of 1.0, and Process 4 gives "4/10" and 0.4.
                int process = m_BattlepassQuestInfo.Process >= m_BattlepassQuestInfo.ObjectiveValue
                    ? m_BattlepassQuestInfo.ObjectiveValue
                    : m_BattlepassQuestInfo.Process;
                    
                    
                Text_Progress.text = $"{process}/{m_BattlepassQuestInfo.ObjectiveValue}";
                UIImageSlider_Progress.SetData((float)process/m_BattlepassQuestInfo.ObjectiveValue);
                Text_Desc.text = LanguageManager.Instance.GetLanguageText(m_BattlepassQuestInfo.Description);
                // This test uses the unclamped Process, so overshooting the objective still counts
                // as complete.
                if (m_BattlepassQuestInfo.Process >= m_BattlepassQuestInfo.ObjectiveValue)
                {
                    // Flag 0 shows the claim button; any other Flag hides it, shows the completed
                    // marker and replaces the progress text with a localized label.
                    if (m_BattlepassQuestInfo.Flag == 0)
                    {
                        // 有领取
                        GameButton_Complete.gameObject.SetActive(true);
                        Text_Desc.gameObject.SetActive(false);
                        GameButton_Watch.gameObject.SetActive(false);
                    }
                    else
                    {
                        // 已领取
                        GameButton_Complete.gameObject.SetActive(false);
                        Text_Desc.gameObject.SetActive(true);
                        GameButton_Watch.gameObject.SetActive(false);
                        
                        Rect_Complete.SetActive(true);
                        Text_Progress.text = LanguageManager.Instance.GetLanguageText("ui_battlepass_challenges_task_completed");
                    }
                }
                else
                {
                    Text_Desc.gameObject.SetActive(true);
                    // Incomplete quests show the description together with the watch button.
                    GameButton_Watch.gameObject.SetActive(true);
                }
                Text_Exp.text = m_BattlepassQuestInfo.RewardExpCount.ToString();
                // For objective type 13 the watch panel is always shown, and Rect_None stays
                // visible only when Flag is exactly 1.
                if (m_BattlepassQuestInfo.ObjectiveType == 13)
                {
                    Rect_None.SetActive(m_BattlepassQuestInfo.Flag == 1);
                    Rect_Watch.SetActive(true);
                }
            }
        }

        public void Show()
        {
            
        }

        public void Hide()
        {
            
        }

        #region OnClick

        void OnCompleteClick()
        {
            LogUtil.LogInfo("ssssssssssssssssssssss");
            // The null-conditional call lets a row without a callback ignore the click.
            m_Complete?.Invoke();
        }

        /// <summary>
        /// Real time in seconds of the last accepted ad start; 0 means none since the last SetData.
        /// </summary>
        float clickWatchTime = 0;
        
         void OnWatchClick()
        {
            // Drops clicks within 10 seconds of the last ad start: with a start at 100.0, a click
            // at 107.5 is ignored and one at 110.0 passes; realtimeSinceStartup ignores timeScale.
            if (clickWatchTime > 0 && Time.realtimeSinceStartup - clickWatchTime < 10)
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            
            if (m_AdManager != null)
            {
                // With a manager present and no video ready, an error tip is shown and the method
                // returns without setting the timestamp, so the player can retry at once.
                if (!m_AdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.VIDEO_2)))
                {
                    var languageText =
                        LanguageManager.Instance.GetLanguageText("video_lose_notice_desc_001");
                    TipManager.Instance.ShowErrorTip(
                        languageText);
                    return;
                }
            }

            // 到这再播放广告防止延迟问题
            Singleton<AdNetManager>.Instance.WatchAdverRewardStart(AdType.VIDEO_2);
            SoundManager.Instance.PlaySound(2002);
            // The timestamp is set only after the ad start call, so only accepted clicks begin the
            // cooldown.
            clickWatchTime = Time.realtimeSinceStartup;
        }

        void OnHelp1Click()
        {
            
        }

        void OnHelp2Click()
        {
            
        }

        void OnHelp3Click()
        {
            
        }

        void OnHelp4Click()
        {
            if (m_BattlepassQuestInfo != null)
            {
                string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_points_title");
                // The quest's reward experience count fills the placeholder in the localized
                // format string.
                string desc = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_task_desc"), m_BattlepassQuestInfo.RewardExpCount);
                // The tip is anchored at the button's world x and y, one unit higher on y; the z
                // coordinate is dropped.
                TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Help4.transform.position.x, GameButton_Help4.transform.position.y+1));
            }
        }
        #endregion
    }
}
