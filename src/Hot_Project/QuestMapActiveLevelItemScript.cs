/*
 * Drives one quest-map node for a time-limited quest. After SetData hands it a QuestInfo,
 * UpdateView copies the quest's position, sprites and flags onto the bound widgets. It then loads
 * an optional button effect under Rect_Effect and fills in the name, rank label and remaining
 * time. SetMonoSkin wires the widgets from a MonoSkin and must run before any view update; it ends
 * in SetBaseMonoSkin, which registers the language-change listener. Every 30th frame, while the
 * map is in the QuestMap state, the countdown is refreshed, and the node hides itself once the end
 * time has passed. The unload table shared with the quest is released in one call on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class QuestMapActiveLevelItemScript : QuestMapItemScript
    {
        /// <summary>
        /// Head info, state and effect areas switch together: all are shown normally and hidden
        /// when the quest's version gate passes.
        /// </summary>
        public GameObject Rect_HeadInfo;
public GameObject Rect_State;
public GameObject Rect_Effect;
public Image Image_IconBg;
public Image Image_IconFrame;
public Image Image_BtnBg;
public TextMeshProUGUI Text_Time;
        /// <summary>
        /// Instance of the quest's button effect, created at most once; the null check in
        /// UpdateView keeps repeated updates from stacking copies, and CrossFadeAlpha toggles it.
        /// </summary>
        private GameObject m_ButtonEffect;
        public MonoSkin monoSkin; public GameObject gameObject;public Transform transform;
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void AddListener()
        {
            base.AddListener();
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
        }
        private void OnDisable()
        {
        }
        private void OnDestroy()
        {
            // Releases every asset recorded in the table that UpdateView handed to the QuestInfo.
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        protected override void Update()
        {
            base.Update();
            // Throttles the countdown to one refresh per 30 frames, e.g. about twice a second at
            // 60 fps.
            if (Time.frameCount % 30 != 0)
                return;
            // Outside the QuestMap state nothing is refreshed, so expired nodes are not hidden
            // until the map returns to that state.
            if (HotSingleton<QuestMapModel>.Instance.CurQuestMapState != QuestMapState.QuestMap)
                return;
            SetEndTime();
        }

        protected override void UpdateView()
        {
            base.UpdateView();

            if (m_QuestInfo != null)
            {
                // Hands this node's unload table to the quest; whatever is recorded in it is
                // released by OnDestroy.
                m_QuestInfo.m_needUnload = _needUnload;
                transform.localPosition = m_QuestInfo.Pos;
                Image_Icon.sprite = m_QuestInfo.IconSprite;
                // The background object is shown only when a background sprite exists, but the
                // sprite is assigned even when null.
                Image_IconBg.gameObject.SetActive(m_QuestInfo.IconBgSprite != null);
                Image_IconBg.sprite = m_QuestInfo.IconBgSprite;

                // When the version gate passes, only the version tip shows; the completed badge
                // further down also requires the gate to fail.
                Rect_State.SetActive(!QuestVersionState(m_QuestInfo));
                Rect_HeadInfo.SetActive(!QuestVersionState(m_QuestInfo));
                RectVersionTip.SetActive(QuestVersionState(m_QuestInfo));
                Rect_Effect.SetActive(!QuestVersionState(m_QuestInfo));
                Image_IconFrame.sprite = m_QuestInfo.IconFrameSprite;
                Image_BtnBg.sprite = m_QuestInfo.BtnBgSprite;
                Rect_New.SetActive(m_QuestInfo.IsNew);
                Rect_Completed.SetActive(m_QuestInfo.IsCompleted(QuestState.QUEST_TAKE_REWARD) && !QuestVersionState(m_QuestInfo));
                
                // The effect is created only on the first update that sees a non-empty effect
                // name; later updates keep the existing instance even if the name changes.
                if (!string.IsNullOrEmpty(m_QuestInfo.ButtonEffect) && m_ButtonEffect == null)
                {
                    var prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetEffectForBattlePath(m_QuestInfo.ButtonEffect));
                    if (prefab != null)
                    {
                        m_ButtonEffect = UnityEngine.Object.Instantiate(prefab);
                        m_ButtonEffect.transform.SetParent(Rect_Effect.transform);
                        m_ButtonEffect.transform.localPosition = Vector3.zero;
                        // Level 7 nodes get the effect stretched to 1.2 horizontally; every other
                        // level uses unit scale.
                        if (m_QuestInfo != null && m_QuestInfo.Level == 7)
                        {
                            m_ButtonEffect.transform.localScale = new Vector3(1.2f, 1, 1);
                        }
                        else
                        {
                            m_ButtonEffect.transform.localScale = Vector3.one;
                        }
                    }
                }
            }

            // These run even without a quest, in which case SetEndTime hides the node.
            SetName();
            SetQuality();
            SetEndTime();
        }

        private void SetName()
        {
            if (m_QuestInfo != null)
            {
                // Upper-cases the quest name; without a quest the previous text stays.
                Text_Name.text = m_QuestInfo.Name.ToUpper();
            }
        }

        private void SetQuality()
        {
            if (m_QuestInfo != null)
            {
                // Picks a key for Level 1 to 7, then MainType SuperElement or SpecialGem overrides
                // it; e.g. Level 3 with SuperElement ends on the super-element key. A level
                // outside 1–7 with another main type leaves the key empty, and that empty key is
                // passed to the lookup unchanged.
                string strkey = string.Empty;
                if (m_QuestInfo.Level == 1)
                {
                    strkey = "hero_quality_common_txt";
                }
                else if (m_QuestInfo.Level == 2)
                {
                    strkey = "hero_quality_uncommon_txt";
                }
                else if (m_QuestInfo.Level == 3)
                {
                    strkey = "hero_quality_rare_txt";
                }
                else if (m_QuestInfo.Level == 4)
                {
                    strkey = "quest_type_talent";
                }
                else if (m_QuestInfo.Level == 5)
                {
                    strkey = "quest_mission_seasonal_txt_001";
                }
                else if (m_QuestInfo.Level == 6)
                {
                    strkey = "quest_mission_name_rank_summon_type";
                }
                else if (m_QuestInfo.Level == 7)
                {
                    strkey = "quest_mission_class_txt_001";
                }

                if (m_QuestInfo.MainType == QuestMainType.SuperElement)
                {
                    strkey = "quest_superElement_name_rank_type";
                }
                else if (m_QuestInfo.MainType == QuestMainType.SpecialGem)
                {
                    strkey = "quest_gemVein_name_rank_type";
                }

                Text_Level.text = LanguageManager.Instance.GetLanguageText(strkey);
            }
        }
        protected override void OnSettingLanguageChange()
        {
            // Re-localises the name and rank after a language switch; the countdown text is left
            // to Update.
            base.OnSettingLanguageChange();
            SetName();
            SetQuality();
        }

        public override void CrossFadeAlpha(float value, bool play = false, float duration = 0.2f)
        {
            base.CrossFadeAlpha(value, play, duration);
            if (m_ButtonEffect != null)
            {
                // The effect object is toggled rather than faded: shown only for an alpha of
                // exactly 1, hidden for any other value, including 0.99.
                m_ButtonEffect.SetActive(value == 1);
            }
        }

        private void SetEndTime()
        {
            if (m_QuestInfo != null)
            {
                // EndTime is in milliseconds and the player timestamp in seconds: EndTime 90,000
                // with timestamp 30 gives 60 seconds, which is shown; zero or less hides both the
                // time text and the whole node.
                var lastTime = (int)(m_QuestInfo.EndTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                Text_Time.gameObject.SetActive(lastTime > 0);
                if (lastTime > 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(lastTime);
                }
                else
                {
                    Hide();
                }
            }
            else
            {
                Hide();
            }
        }

        public bool QuestVersionState(QuestInfo questInfo)
        {
            // A null quest counts as not gated; otherwise the version model's comparison on
            // VersionOpen decides.
            return questInfo != null && Singleton<VersionCompatibilityModel>.Instance.VersionCompare(questInfo.VersionOpen);
        }
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        public QuestMapActiveLevelItemScript()
        {
        }

        public QuestMapActiveLevelItemScript(GameObject go)
        {
            // Binds only when the object carries a MonoSkin; otherwise every widget field stays
            // unassigned.
            var monoSkin=go.GetComponent<MonoSkin>();
            if(monoSkin!=null)
                SetMonoSkin(monoSkin);
        }

        public QuestMapActiveLevelItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Links skin and wrapper both ways through bindData, then looks up each widget by its
            // child name; AfterSetMonoSkin runs last so listeners are registered only after all
            // fields are set.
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
            this.Rect_HeadInfo = monoSkin.GetGameObject("Rect_HeadInfo");
            this.Rect_State = monoSkin.GetGameObject("Rect_State");
            this.Rect_Effect = monoSkin.GetGameObject("Rect_Effect");
            this.Image_IconBg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_IconBg");
            this.Image_IconFrame = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_IconFrame");
            this.Image_BtnBg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_BtnBg");
            this.Text_Time = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Time");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            SetBaseMonoSkin(monoSkin);
        }

        public static implicit operator bool(QuestMapActiveLevelItemScript value)
        {
            // Truthiness follows Unity's destroyed-object check on the skin, so a wrapper whose
            // skin was destroyed tests false.
            return value != null && value.monoSkin;
        }

        public static QuestMapActiveLevelItemScript GetByComponent(GameObject go)
        {
            // Returns the wrapper already bound to the object's skin, so repeated calls reuse one
            // instance; otherwise a new one is bound.
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is QuestMapActiveLevelItemScript)
            {
                return monoSkin.bindData as QuestMapActiveLevelItemScript;
            }

            return new QuestMapActiveLevelItemScript(monoSkin);
        }
    }
}
