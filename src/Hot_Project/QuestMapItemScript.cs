/*
 * Holds the shared base for quest-map nodes and a node for the mine-war entrance.
 * QuestMapItemScript stores the QuestInfo from SetData, runs the subclass's UpdateView and shows
 * the node. It registers a language-change listener once a MonoSkin is bound, removes it on
 * destroy, and fades child graphics for CrossFadeAlpha. QuestMapMineWarItemScript reads unlock,
 * castle-level and activity state from MineBattleModel: SetMineWarData positions and styles the
 * node from config rows, and OnOpen and OnClose pair the guide and update registrations. Clicks
 * either request mine data or explain why entry is blocked, and Update refreshes the activity
 * countdown every tenth frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class QuestMapMineWarItemScript : QuestMapItemScript
    {
        /// <summary>
        /// Both flags start true, so a click before SetMineWarData has run takes the unlocked path;
        /// SetMineWarData replaces them from MineBattleModel.
        /// </summary>
        private bool isUnlock=true;
        private bool castleReachLevel=true;
        public GameObject Rect_Effect;
public GameObject Rect_Open;
public Image Image_Sign;
public GameObject Rect_Time;
public TextMeshProUGUI Text_Time;
public Image Image_Frame;
public Image Image_Bg;
        protected override void Awake()
        {
            base.Awake();
            // Routes this node's clicks to the unlock-aware handler once base setup has finished.
            OnClick=OnClickThis;
        }
        protected override void AddListener()
        {
            base.AddListener();
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
        }
        public QuestMapMineWarItemScript()
        {
        }

        public QuestMapMineWarItemScript(GameObject go)
        {
            var monoSkin=go.GetComponent<MonoSkin>();
            if(monoSkin!=null)
                SetMonoSkin(monoSkin);
        }

        public QuestMapMineWarItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        { 
            // Links skin and wrapper both ways through bindData and looks up each widget by child
            // name; AfterSetMonoSkin must come last so SetBaseMonoSkin sees a fully bound node.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
                        this.Image_Icon = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Icon");
            this.Text_Name = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Name");
            this.Text_Level = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Level");
            this.Rect_New = monoSkin.GetGameObject("Rect_New");
            this.RectVersionTip = monoSkin.GetGameObject("RectVersionTip");
            this.Rect_Completed = monoSkin.GetGameObject("Rect_Completed");
            this.Rect_Effect = monoSkin.GetGameObject("Rect_Effect");
            this.Rect_Open = monoSkin.GetGameObject("Rect_Open");
            this.Image_Sign = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Sign");
            this.Rect_Time = monoSkin.GetGameObject("Rect_Time");
            this.Text_Time = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Time");
            this.Image_Frame = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Frame");
            this.Image_Bg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Bg");
            AfterSetMonoSkin();
        }
        public MonoSkin monoSkin; public GameObject gameObject;public Transform transform;



        #region 用户自定义

        public void AfterSetMonoSkin()
        {
            SetBaseMonoSkin(monoSkin);
        }
        public static implicit operator bool(QuestMapMineWarItemScript value)
        {
            // False when the wrapper is null or its skin has been destroyed, following Unity's
            // object truthiness.
            return value != null && value.monoSkin;
        }

        public static QuestMapMineWarItemScript GetByComponent(GameObject go)
        {
            // Reuses the wrapper already bound to the skin; otherwise binds a new one.
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData  is QuestMapMineWarItemScript)
            {
                return monoSkin.bindData as QuestMapMineWarItemScript;
            }

            return new QuestMapMineWarItemScript(monoSkin);
        }

        public void OnOpen() 
        {
            // Registers the node's RectTransform with the guide under two ids and subscribes
            // SetMineWarData to mine-activity updates; OnClose removes exactly these three
            // registrations, so the two must stay paired.
            Singleton<GuideManager>.Instance.Add(1110002, transform.GetComponent<RectTransform>(), null);
            Singleton<GuideManager>.Instance.Add(1120002, transform.GetComponent<RectTransform>(), null);
            NotificationManager.Instance.Add("ApplicationCMD_MINE_ACTIVE_UPDATE", SetMineWarData);

        }

        public void OnClose()
        {
            Singleton<GuideManager>.Instance.Remove(1110002);
            Singleton<GuideManager>.Instance.Remove(1120002);
            NotificationManager.Instance.Remove("ApplicationCMD_MINE_ACTIVE_UPDATE", SetMineWarData);
        }

        void OnClickThis(GameObject obj)
        {
            // Unlocked: requests mine info for the current list page unless the mine war is
            // closed. Locked but castle level reached: a confirm dialog whose accept calls
            // HomeModel.SkipToConvertFoge. Locked and below level: only an error tip.
            if (isUnlock) {
                if (!Singleton<MineBattleModel>.Instance.IsMineWarClose())
                    Singleton<MineBattleModel>.Instance.RequestMineInfo(Singleton<MineBattleModel>.Instance.mineListCurPage, true, true);
            }
            else
            {
                if (castleReachLevel)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                    {
                        CancelAc = () => {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        },
                        NotarizeAc = () => {
                            Singleton<HomeModel>.Instance.SkipToConvertFoge();
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title"),
                        InfoID = LanguageManager.Instance.GetLanguageText("minewar_guide_no_furnace_002"),
                        CancelID = "UI_TwiceTokenConfirmForConstrust_04",
                        NotarizeID = "insufficient_gems_panel_btn_001",
                        OpenType = OpenTwiceNotarizeType.Sell
                    });
                }
                else
                {
                    TipManager.Instance.ShowErrorTip("UI_Windows_Minewar_entrance_building_msg");
                }
            }
        }

        public void SetMineWarData()
        {
            // Position comes from coordinate row 10; if the row is missing the node keeps its
            // current position.
            ConfActiveCoordinate conf = ConfActiveCoordinate.Get(10);
            if (conf != null)
            {
                transform.localPosition = new Vector3(conf.posX, conf.posY);
            }
            //判断是否解锁
            isUnlock = Singleton<MineBattleModel>.Instance.IsUnlock;
            castleReachLevel = Singleton<MineBattleModel>.Instance.CastleReachLevel;
            SetName();
            // Below castle level, time and sign are hidden and the version-gate widgets are not
            // touched.
            if (!castleReachLevel)
            {
                Rect_Time.gameObject.SetActive(false);
                Image_Sign.gameObject.SetActive(false);
            }
            else {

                // Without an activity the idle look from show-config row 1 is used, with no timer
                // or sign.
                if (Singleton<MineBattleModel>.Instance.mineActivity == null)
                {
                    Rect_Time.gameObject.SetActive(false);
                    Image_Sign.gameObject.SetActive(false);
                    ConfMineActiveShow confMineActiveShow = ConfMineActiveShow.Get(1);
                    if (confMineActiveShow != null)
                    {
                        Image_Frame.color = CommonUtil.GetColorFromHtml(confMineActiveShow.frameColor);
                        string nameLanguage = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title").ToUpper();
                        // Inside this branch castleReachLevel is true, so the name always takes
                        // FFF1A5.
                        Text_Name.text = string.Format("<color=#{0}>{1}</color>", !castleReachLevel ? "F1F1F1" : "FFF1A5", nameLanguage);
                        Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.BuildingActive, confMineActiveShow.bgImage);
                        Image_Bg.color = CommonUtil.GetColorFromHtml(confMineActiveShow.bgColor);
                        Rect_Effect.GetComponent<Image>().color = CommonUtil.GetColorFromHtml("#3F9EE6");
                    }
                }
                else
                {
                    Rect_Time.gameObject.SetActive(true);
                    Image_Sign.gameObject.SetActive(true);
                    if (Singleton<MineBattleModel>.Instance.mineActivity != null)
                    {
                        ConfMineActiveShow confMineActiveShow = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
                        if (confMineActiveShow != null)
                        {
                            Image_Sign.sprite = ReplaceAssetManager.LoadSprite(IconType.BuildingActive, confMineActiveShow.buffIcon);
                            Image_Frame.color = CommonUtil.GetColorFromHtml(confMineActiveShow.frameColor);
                            Rect_Effect.GetComponent<Image>().color = CommonUtil.GetColorFromHtml(confMineActiveShow.frameColor);
                            Text_Name.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title").ToUpper();
                            Text_Name.color = CommonUtil.GetColorFromHtml(confMineActiveShow.nameColor);
                            Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.BuildingActive, confMineActiveShow.bgImage);
                            Image_Bg.color = CommonUtil.GetColorFromHtml(confMineActiveShow.bgColor);
                            // Fills the countdown at once instead of waiting for the next tenth
                            // frame.
                            UpdateTime();
                        }
                    }

                }
                // Recomputed after both branches, so the sign is hidden when the activity's config
                // row is missing or the version gate passes, overriding the SetActive(true) above.
                Image_Sign.gameObject.SetActive(SignActive());
                RectVersionTip.SetActive(QuestVersionState(m_QuestInfo));
                Rect_Effect.SetActive(!QuestVersionState(m_QuestInfo));
            }
            // Runs in every case: Rect_Open is grayed below castle level and drawn normally
            // otherwise.
            ShaderManager.SetEffect(Rect_Open.transform, castleReachLevel ? ShaderType.NORMAL : ShaderType.GRAY);
            // Has the final say on Rect_Effect, following castleReachLevel alone and replacing the
            // version-gate value set just above.
            Rect_Effect.SetActive(castleReachLevel);
        }

        public bool SignActive() {
            // True only with an activity, a show-config row for its activeId and a version gate
            // that does not pass.
            if (Singleton<MineBattleModel>.Instance.mineActivity != null && ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId) != null && !QuestVersionState(m_QuestInfo))
            {
                return true;
            }
            
            return false;
        }

        protected override void Update()
        {
            base.Update();
            // Refreshes every tenth frame, only in the QuestMap state and only once the castle
            // level is reached.
            if (Time.frameCount % 10 != 0)
                return;
            if (HotSingleton<QuestMapModel>.Instance.CurQuestMapState != QuestMapState.QuestMap)
                return;
            if (!Singleton<MineBattleModel>.Instance.CastleReachLevel)
                return;
            UpdateTime();
        }

        public void UpdateTime() 
        {  //计算矿战活动时间
            if (Singleton<MineBattleModel>.Instance.mineActivity != null)
            {
                // triggerTime is in milliseconds: triggerTime 120,000 with a timestamp of 100
                // gives 20 seconds, and a negative result is clamped to 0.
                int countdown = (int)(Singleton<MineBattleModel>.Instance.mineActivity.triggerTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (countdown <= 0) countdown = 0;
                // Status 1 prefixes the start label and status 2 the end label; any other status
                // leaves the previous text.
                if (Singleton<MineBattleModel>.Instance.mineActivity.status == 1)
                {
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("start_in_txt") + TimeHelper.ToTimeText4(countdown);
                }
                else if (Singleton<MineBattleModel>.Instance.mineActivity.status == 2)
                {
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("advert_end_time_txt") + TimeHelper.ToTimeText4(countdown);
                }
            }
        }

        private void SetName()
        {
            // Repeats the naming rules of SetMineWarData so a language change re-localises the
            // name; with an activity but no config row the name is left unchanged.
            if (!castleReachLevel)
            {
                string nameLanguage = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title").ToUpper();
                // Here castleReachLevel is false, so the colour is always F1F1F1.
                Text_Name.text = string.Format("<color=#{0}>{1}</color>", !castleReachLevel ? "F1F1F1" : "FFF1A5", nameLanguage);
            }
            else {
                if (Singleton<MineBattleModel>.Instance.mineActivity == null)
                {
                    string nameLanguage = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title").ToUpper();
                    Text_Name.text = string.Format("<color=#{0}>{1}</color>", !castleReachLevel ? "F1F1F1" : "FFF1A5", nameLanguage);
                }
                else
                {
                    ConfMineActiveShow confMineActiveShow = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
                    if (confMineActiveShow != null)
                    {
                        Text_Name.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_entrance_title").ToUpper();
                        Text_Name.color = CommonUtil.GetColorFromHtml(confMineActiveShow.nameColor);
                    }
                }
            }
        }

        protected override void OnSettingLanguageChange()
        {
            base.OnSettingLanguageChange();
            SetName();
        }

        public bool QuestVersionState(QuestInfo questInfo)    {
            // A null quest counts as not gated; otherwise the version model's comparison on
            // VersionOpen decides.
            if (questInfo != null) {
                return Singleton<VersionCompatibilityModel>.Instance.VersionCompare(questInfo.VersionOpen);
            }
            else {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Base for map nodes; subclasses supply the display in UpdateView and re-localisation in
    /// OnSettingLanguageChange.
    /// </summary>
    public class QuestMapItemScript : QuestScreenElement
    {
        public Image Image_Icon;
public TextMeshProUGUI Text_Name;
public TextMeshProUGUI Text_Level;
public GameObject Rect_New;
public GameObject RectVersionTip;
public GameObject Rect_Completed;
        /// <summary>
        /// Child graphics captured in Awake; CrossFadeAlpha collects them again on every call, so
        /// graphics added after Awake are faded too.
        /// </summary>
        private Graphic[] m_Graphics;
        
        /// <summary>
        /// Set only by SetData and read by subclasses in UpdateView; it may be null.
        /// </summary>
        protected QuestInfo m_QuestInfo;
        #region MonoSkin
        protected override void SetBaseMonoSkin(MonoSkin monoSkin) {
            base.SetBaseMonoSkin(monoSkin);
            // Binding a skin is what subscribes to language changes; OnDestroy unsubscribes
            // through RemoveListener.
            AddListener();
        }
        #endregion

        #region Unite
        protected override void Awake()
        {
            base.Awake();
            
            m_Graphics = transform.GetComponentsInChildren<Graphic>();
        }

        protected override void Update()
        {
            base.Update();
        }

        void OnDestroy()
        {
            RemoveListener();
        }
        #endregion

        protected virtual void AddListener()
        {
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        protected virtual void RemoveListener()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        public void SetData(QuestInfo questInfo)
        {
            // Stores the quest before refreshing so UpdateView reads the new data; the node is
            // shown afterwards, so a subclass's Hide inside UpdateView is overridden by Show here.
            m_QuestInfo = questInfo;
            UpdateView();
            Show();
        }

        public virtual void SetClick(Action callback)
        {
            // Adapts a parameterless callback to the click event; the clicked object is dropped.
            SetClickEvent(obj => { callback.Invoke(); });
        }

        public virtual void CrossFadeAlpha(float value, bool play = false, float duration = 0.2f)
        {
            m_Graphics = transform.GetComponentsInChildren<Graphic>();
            // With play false the duration is ignored and alpha jumps at once through a
            // zero-length fade; the final true makes fades ignore Time.timeScale, so they still
            // run when the game is paused with a scale of 0.
            if (play)
            {
                foreach (var graphic in m_Graphics)
                {
                    graphic.CrossFadeAlpha(value, duration, true);
                }
            }
            else
            {
                foreach (var graphic in m_Graphics)
                {
                    graphic.CrossFadeAlpha(value, 0, true);
                }
            }
        }

        protected virtual void UpdateView()
        {

        }

        protected virtual void OnSettingLanguageChange()
        {
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
