/*
 * Shows up to three break-through task icons in fixed slots. Binding wraps the Icon_1, Icon_2 and
 * Icon_3 children as BreakTaskItem objects. SetTaskList walks taskIds alongside heroSns and fills
 * the next free slot for each task whose hero open time has passed and whose task config exists,
 * then hides the slots left over.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    public class BreakTaskIconList
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameObject Icon_1;
        public GameObject Icon_2;
        public GameObject Icon_3;

        /// <summary>
        /// Slot wrappers in Icon_1, Icon_2, Icon_3 order; SetTaskList fills them from index 0
        /// upward.
        /// </summary>
        private List<BreakTaskItem> items;

        public BreakTaskIconList()
        {
        }

        public BreakTaskIconList(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BreakTaskIconList(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Icon_1 = monoSkin.GetGameObject("Icon_1");
            Icon_2 = monoSkin.GetGameObject("Icon_2");
            Icon_3 = monoSkin.GetGameObject("Icon_3");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        public static implicit operator bool(BreakTaskIconList value)
        {
            return value != null && value.monoSkin != null;
        }

        public static BreakTaskIconList GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BreakTaskIconList)
            {
                return skin.bindData as BreakTaskIconList;
            }
            return new BreakTaskIconList(skin);
        }

        // 进来的时候，先把子物体做绑定
        private void Awake()
        {
            items = new List<BreakTaskItem>();
            items.Add(BreakTaskItem.GetByComponent(Icon_1));
            items.Add(BreakTaskItem.GetByComponent(Icon_2));
            items.Add(BreakTaskItem.GetByComponent(Icon_3));
        }

        /// <summary>
        /// heroSns is read with the same index as taskIds, so it must be at least as long. A null
        /// or empty task list hides the whole object, and the non-empty path does not reactivate
        /// it.
        /// </summary>
        public void SetTaskList(int[] taskIds, int[] heroSns)
        {
            if (taskIds == null || taskIds.Length == 0)
            {
                gameObject.SetActive(false);
                return;
            }


            // Counts accepted tasks, which is also the next slot to fill.
            int nx = 0;
            // taskids
            for (int i = 0; i < taskIds.Length; i++)
            {
                ConfHeroBreakOpen confHeroBreakOpen = ConfHeroBreakOpen.Get(heroSns[i]);
                // With no ConfHeroBreakOpen entry the interval stays 0, so the task is skipped
                // without a log. Example: current 1000 and open 900 give 100, so the task is
                // shown; equal times give 0, so it is skipped.
                var interval = 0;
                if (confHeroBreakOpen != null)
                {
                    interval = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - (int)TimeHelper.StringDataTimeToTimestamp(confHeroBreakOpen.openTime);
                }
                var id = taskIds[i];
                var confData = ConfBreakThroughTask.Get(id);
                if (confData != null && interval > 0)
                {
                    // A fourth accepted task logs an error. nx still increases, so it stays at or
                    // above Count and the hiding loop below does nothing.
                    if (nx < items.Count)
                    {
                        items[nx].gameObject.SetActive(true);
                        items[nx].SetItemData(confData);
                    }
                    else
                    {
                        HotLog.Error("策划配置的突破任务超出数组上限了");
                    }
                    nx++;
                }
                else if (confData == null)
                {
                    // Only a missing task config is logged; a task whose hero is not yet open is
                    // skipped silently.
                    HotLog.Error("策划配置的突破任务id:{0}在突破任务表中找不到", id);
                }

            }
            // Slots from nx on are hidden; filled slots are activated when filled above.
            for (int i = nx; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }
}
