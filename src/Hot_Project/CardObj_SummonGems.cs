/*
 * Drives the summon-gems entry card, which shows a countdown to the mode's end, points progress
 * toward the limit, and a localized title and description. A click on the card opens the info
 * window. SetData fills the text and progress, then subscribes UpdateUI to the progress
 * notification and OnUpdate to RunTimer's update event. It removes each subscription before adding
 * it, so repeated SetData calls still leave one subscription of each. All values come from
 * SummonGemsModel, and the card's highlight frame, scale tweens and effect are switched on only
 * when the progress reaches its limit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// 界面右侧召唤卡结点
    /// </summary>
    public class CardObj_SummonGems
    {
        /// <summary>
        /// 皮肤信息
        /// </summary>
        public MonoSkin monoSkin = null;

        /// <summary>
        /// 游戏物体
        /// </summary>
        public GameObject gameObject = null;
        /// <summary>
        /// 控件
        /// </summary>
        public Transform transform = null;

        /// <summary>
        /// The widgets below are filled once in SetMonoSkin and kept for the card's lifetime.
        /// </summary>
        private GameButton GameButton_CardObj;
        private TextMeshProUGUI Text_Time;
        private Slider Slider_SummonProgress;
        private TextMeshProUGUI Text_SummonProgress;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Desc;
        private Image Image_Bg;
        private RectTransform Effect_SummonProgress;
        private UTweenScale UTweenScale_SummonProgress;
        private UTweenScale UTweenScale_Title;
        

        //------------Common--------------
        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        /// <summary>
        /// 构造函数
        /// </summary>
        public CardObj_SummonGems(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// 设置皮肤
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Stores this wrapper on the skin, so that GetByComponent reuses it and the click
            // listener below is added only once per wrapper.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            this.Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
            this.GameButton_CardObj = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_CardObj");
            // The click listener is added at bind time, not in SetData, so repeated SetData calls
            // don't stack clicks.
            this.GameButton_CardObj.onEnableClick.AddListener(OnClick);
            this.Effect_SummonProgress = monoSkin.GetComponentInMonoSkin<RectTransform>("Effect_SummonProgress");
            this.Slider_SummonProgress = monoSkin.GetComponentInMonoSkin<Slider>("Slider_SummonProgress");
            this.Text_SummonProgress = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_SummonProgress");
            // The tween is taken from the same child as Text_SummonProgress, so it scales the
            // progress text itself. UTweenScale_Title below does the same for the title.
            this.UTweenScale_SummonProgress = monoSkin.GetComponentInMonoSkin<UTweenScale>("Text_SummonProgress");
            this.Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            this.UTweenScale_Title = monoSkin.GetComponentInMonoSkin<UTweenScale>("Text_Title");
            this.Text_Desc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Desc");
            this.Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
        }

        /// <summary>
        /// 根据组件获得
        /// </summary>
        public static CardObj_SummonGems GetByComponent(GameObject go)
        {
            // Reuses the wrapper already bound to the skin, and creates a new wrapper only when
            // bindData holds none of this type.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (null != monoSkin && monoSkin.bindData is CardObj_SummonGems)
            {
                return monoSkin.bindData as CardObj_SummonGems;
            }
            return new CardObj_SummonGems(monoSkin);
        }

        /// <summary>
        /// May be called more than once. The text and progress are refilled each time, and the
        /// removals keep the subscriptions single.
        /// </summary>
        public void SetData()
        {
            SetText();
            SetSummonProgress();
            // Removing before adding means a second SetData does not make UpdateUI run twice per
            // notification.
            NotificationManager.Instance.Remove("ApplicationCMD_UPDATE_SUMMON_GEMS_PROGRESS_DATA", UpdateUI);
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_SUMMON_GEMS_PROGRESS_DATA", UpdateUI);
            // The same remove-then-add pattern keeps one OnUpdate handler on the timer.
            RunTimer.Instance.OnUpdate -= OnUpdate;
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        private void OnClick()
        {
            WindowManager.ShowWindow(HotWindowType.Window_SummonGemsInfo);
        }

        /// <summary>
        /// Runs on each timer update, so the countdown text refreshes continuously.
        /// </summary>
        private void OnUpdate()
        {
            SetTime();
        }

        private void SetTime()
        {
            // The time left is the end time minus the current timestamp. For example, an end of
            // 1000 and a now of 940 gives 60, which is passed to ToTimeText9. At zero or below,
            // the text is left at its last value.
            long leftTime = HotSingleton<SummonGemsModel>.Instance.GetEndTime() - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (leftTime <= 0)
            {
                return;
            }
            Text_Time.text = TimeHelper.ToTimeText9(leftTime);
        }

        private void UpdateUI()
        {
            SetSummonProgress();
        }

        /// <summary>
        /// Has two states: all awards taken, or progress toward the limit. The full-bar visuals are
        /// chosen from the slider's value after it has been set.
        /// </summary>
        private void SetSummonProgress()
        {
            // When nothing selectable remains, the bar is shown full with the all-done text, and
            // the tweens and effect are reset and switched off. The method returns before reading
            // any points.
            if (!HotSingleton<SummonGemsModel>.Instance.HasAnySelectableAwardItem())
            {
                Slider_SummonProgress.value = 1;
                Text_SummonProgress.text = LanguageManager.Instance.GetLanguageText("summon_gems_enter_all_done");
                Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.TexUi, "Ui_gem_frame_001");
                UTweenScale_SummonProgress.ResetToBeginning();
                UTweenScale_SummonProgress.enabled = false;
                UTweenScale_Title.ResetToBeginning();
                UTweenScale_Title.enabled = false;
                Effect_SummonProgress.gameObject.SetActive(false);
                return;
            }
            int currentPointProgress = HotSingleton<SummonGemsModel>.Instance.GetCurrentPointProgress();
            int currentPointProgressUpperLimit = HotSingleton<SummonGemsModel>.Instance.GetPointProgressUpperLimit();
            // The multiplication by 1.0f forces float division; for example, 30 points of 50 gives
            // 0.6, whereas integer division would give 0.
            Slider_SummonProgress.value = currentPointProgress * 1.0f / currentPointProgressUpperLimit;
            Text_SummonProgress.text = string.Format("{0}/{1}", currentPointProgress, currentPointProgressUpperLimit);
            // The check uses the value read back from the slider. For example, 50 of 50 gives 1,
            // which switches on the highlight frame, both tweens and the effect.
            if (Slider_SummonProgress.value >= 1)
            {
                Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.TexUi, "Ui_gem_frame_002");
                UTweenScale_SummonProgress.enabled = true;
                UTweenScale_SummonProgress.Play();
                UTweenScale_Title.enabled = true;
                UTweenScale_Title.Play();
                Effect_SummonProgress.gameObject.SetActive(true);
            }
            else
            {
                // Resetting before disabling puts the tweens back at their start, so the next time
                // the limit is reached they replay from the beginning.
                Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.TexUi, "Ui_gem_frame_001");
                UTweenScale_SummonProgress.ResetToBeginning();
                UTweenScale_SummonProgress.enabled = false;
                UTweenScale_Title.ResetToBeginning();
                UTweenScale_Title.enabled = false;
                Effect_SummonProgress.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Title and description are fixed language keys and don't depend on the model state.
        /// </summary>
        private void SetText()
        {
            Text_Title.text = LanguageManager.Instance.GetLanguageText("summon_gems_enter_title");
            Text_Desc.text = LanguageManager.Instance.GetLanguageText("summon_gems_enter_desc");
        }
    }
}
