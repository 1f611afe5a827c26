/*
 * Wraps one break-through task icon button. SetItemData stores the task config and sets its icon,
 * and a click shows a tip titled from the language table. Tasks with countDisplay entries first
 * pass BattleRenderBridge.CheckCanAddInput, then request hero break-task data from BattleManager
 * and show the tip only in its callback, with the explain text formatted from one value per
 * condition. Other tasks show the plain explain text at once.
 */
using Hot_Project.BattleLogic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BreakTaskItem
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameButton btn;
        public Image icon;

        /// <summary>
        /// OnClick reads this, so SetItemData must run before the button can be clicked.
        /// </summary>
        private ConfBreakThroughTask task;

        public BreakTaskItem()
        {
        }

        public BreakTaskItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BreakTaskItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            btn = monoSkin.GetComponentInMonoSkin<GameButton>("btn");
            icon = monoSkin.GetComponentInMonoSkin<Image>("icon");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        public static implicit operator bool(BreakTaskItem value)
        {
            return value != null && value.monoSkin != null;
        }

        public static BreakTaskItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BreakTaskItem)
            {
                return skin.bindData as BreakTaskItem;
            }
            return new BreakTaskItem(skin);
        }

        private void Awake()
        {
            // If the skin has no btn child, no click handler is attached.
            if (btn != null)
            {
                btn.onEnableClick.AddListener(OnClick);
            }
        }

        private void OnClick()
        {
            // A non-empty countDisplay means the explain text takes format arguments computed from
            // live battle data.
            if (task.countDisplay.Length > 0)
            {
                if (!BattleRenderBridge.CheckCanAddInput())
                {
                    return;
                }
                // 有东西，等消息数据回包返回，然后再显示这个tips面板
                BattleManager.Instance.syncHeroBreakTaskData((data) =>
                {
                    // Null data shows no tip at all.
                    if (data != null)
                    {
                        var result = (HeroBreakTaskAnimParam)data;
                        object[] formatParams = new object[task.countDisplay.Length];
                        for (var i = 0; i < task.countDisplay.Length; i++)
                        {
                            // Each argument defaults to 0, so an unknown condition id still fills
                            // its position. Example: countDisplay [a, b] with b missing from the
                            // table gives [value of a, 0].
                            formatParams[i] = 0;
                            var countConfig = ConfBreakThroughCondition.Get(task.countDisplay[i]);
                            if (countConfig != null)
                            {
                                formatParams[i] = HotBattleUtils.GetTaskAnimData(countConfig, result);
                            }
                        }
                        var taskText = LanguageManager.Instance.GetLanguageText(task.explain, formatParams);
                        // The tip is offset 1.6 units left of and 0.9 units below the button.
                        TipManager.Instance.ShowSummonTip(
                            LanguageManager.Instance.GetLanguageText("hero_break_task_title"),
                            taskText,
                            "",
                            "",
                            "",
                            "",
                            new UnityEngine.Vector2(btn.transform.position.x - 1.6f, btn.transform.position.y - 0.9f),
                            0.5f
                         );
                    }
                });
                return;
            }
            TipManager.Instance.ShowSummonTip(
                LanguageManager.Instance.GetLanguageText("hero_break_task_title"),
                LanguageManager.Instance.GetLanguageText(task.explain),
                "", "", "", "",
                new UnityEngine.Vector2(btn.transform.position.x - 1.6f, btn.transform.position.y - 0.9f)
            , 0.5f);
        }

        public void SetItemData(ConfBreakThroughTask task)
        {
            this.task = task;
            if (icon != null)
            {
                CommonUtil.SetHeroBreakThroughIcon(icon, task.breakTaskicon);
            }
        }
    }
}
