/*
 * A UI row for one hero breakthrough task on a result screen. It binds to a MonoSkin, then
 * SetItemData loads the task config, shows the reached or unreached mark and the icon, resolves
 * the condition configs, and drops zero ids from the display lists. Clicking the task button opens
 * a tooltip. For tasks with display ids it lists one line of text and one check state per
 * condition language key, plus a fixed hero-battle line. Other tasks get a summary tip. The row
 * must be bound before SetItemData is called, and SetItemData must run before a click does
 * anything.
 */
using Hot_Project.BattleLogic;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Hot_Project
{
    public class BreakTaskResultItem
    {
        /// <summary>
        /// Resolved condition configs in task.conditions order. Any sn with no config is logged and
        /// left out.
        /// </summary>
        private List<ConfBreakThroughCondition> confConditionList = new List<ConfBreakThroughCondition>();
        /// <summary>
        /// Keyed by the condition's conditionTask language key, with the resolved text as the
        /// value. Conditions that share a key collapse into one tooltip line.
        /// </summary>
        private Dictionary<string, string> languageKeyDic = new Dictionary<string, string>();
        public Image Image_TaskIcon;//任务图标
        public GameButton GameButton_Task;//任务按钮
        public Image Image_Reach;//达成
        public Image Image_UnReach;//未达成
        private ConfBreakThroughTask task;//表格配置一条任务
        //数据
        private int heroId;//英雄ID
        /// <summary>
        /// Uses the same keys as languageKeyDic. OnClick indexes this dictionary with every
        /// languageKeyDic key, so both must be built from the same condition list.
        /// </summary>
        private Dictionary<string, bool> iconStateDic = new Dictionary<string, bool>();//建筑种类对应的勾选状态
        private List<int> taskDisplayList = new List<int>();//条件显示列表
        private List<int> countDisplayList = new List<int>();//条件带参数列表
        /// <summary>
        /// Stays null when SetItemData gets no animation data, and OnClick then does nothing.
        /// </summary>
        private HeroBreakTaskAnimParam taskAnimParam;//动画播放数据参数

        /// <summary>
        /// Leaves monoSkin null, so the implicit bool conversion yields false until SetMonoSkin is
        /// called.
        /// </summary>
        public BreakTaskResultItem()
        { }

         /// <summary>
         /// If the object has no MonoSkin, the item stays unbound and no click listener is
         /// attached.
         /// </summary>
         public BreakTaskResultItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
                SetMonoSkin(monoSkin);
        }

        public BreakTaskResultItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this instance in bindData lets GetByComponent return the same wrapper later
            // instead of building a second one.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            // Children are found by name. SetItemData uses Image_Reach, Image_UnReach and
            // Image_TaskIcon without null checks, so those children must exist.
            this.Image_TaskIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_TaskIcon");
            this.GameButton_Task = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Task");
            this.Image_Reach = monoSkin.GetComponentInMonoSkin<Image>("Image_Reach");
            this.Image_UnReach = monoSkin.GetComponentInMonoSkin<Image>("Image_UnReach");

            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            Awake();
        }
        /// <summary>
        /// True only for a non-null instance whose monoSkin passes Unity's object test, so a
        /// destroyed skin counts as false.
        /// </summary>
        public static implicit operator bool(BreakTaskResultItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the wrapper already bound to the MonoSkin. Otherwise it wraps the MonoSkin in a
        /// new instance, which binds it.
        /// </summary>
        public static BreakTaskResultItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            return monoSkin != null && monoSkin.bindData is BreakTaskResultItem ? monoSkin.bindData as BreakTaskResultItem : new BreakTaskResultItem(monoSkin);
        }
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        private void Awake()
        {
            if (GameButton_Task != null)
            {
                GameButton_Task.onEnableClick.AddListener(OnClick);
            }
        }

        /// <summary>
        /// isSuccess chooses which of the two marks is visible.
        /// </summary>
        public void SetItemData(int heroid,ConfBreakThroughTask confbreaktask, HeroBreakTaskAnimParam breakTaskAnimParam, bool isSuccess)
        {
            //初始化数据
            task = confbreaktask;
            heroId = heroid;
            Image_Reach.gameObject.SetActive(isSuccess);
            Image_UnReach.gameObject.SetActive(!isSuccess);

            //图标
            CommonUtil.SetHeroBreakThroughIcon(Image_TaskIcon, confbreaktask.breakTaskicon);

            //条件列表
            confConditionList.Clear();
            // An sn with no config is logged and skipped, so confConditionList can be shorter than
            // task.conditions.
            for (int i = 0; i < task.conditions.Length; i++)
            {
                //条件
                int sn = task.conditions[i];
                ConfBreakThroughCondition breakCondition = ConfBreakThroughCondition.Get(sn);
                if (breakCondition != null)
                {
                    confConditionList.Add(breakCondition);
                }
                else
                {
                    LogUtil.LogError("英雄突破任务UI层，条件表ConfBreakThroughCondition为空，sn:" + task.conditions[i]);
                }
            }
            //显示id
            taskDisplayList.Clear();
            // A zero entry means an empty slot and is not kept.
            for (int i = 0; i < task.taskDisplay.Length; i++)
            {
                if (task.taskDisplay[i] != 0)
                {
                    taskDisplayList.Add(task.taskDisplay[i]);
                }
            }
            //带参数的id
            countDisplayList.Clear();
            for (int i = 0; i < task.countDisplay.Length; i++)
            {
                if (task.countDisplay[i] != 0)
                {
                    countDisplayList.Add(task.countDisplay[i]);
                }
            }
            // Clearing both caches forces the next click to rebuild them from the new task.
            languageKeyDic.Clear();
            iconStateDic.Clear();

            // Reset first so that a null argument disables clicks instead of keeping the previous
            // task's data.
            taskAnimParam = null;
            if (breakTaskAnimParam != null)
            {
                taskAnimParam = breakTaskAnimParam;
            }
            else
            {
                LogUtil.LogError("结算界面，英雄突破任务显示数据为空，任务sn : " + confbreaktask.sn);
            }
        }

        //点击突破条件
        void OnClick()
        {
            if (taskAnimParam == null)
            {
                return;
            }

            // Tests the raw array, zeros included, not the filtered taskDisplayList.
            if (task.taskDisplay.Length > 0)
            {
                //是否带参数
                bool haveArgs = task.countDisplay.Length > 0;
                //初始化字典
                if (languageKeyDic.Count>0&&iconStateDic.Count>0&&languageKeyDic.Count== iconStateDic.Count)
                {
                    UpdateLanguageKeyDic(haveArgs);
                    UpdateIconStateDic();
                }
                else
                {
                    InitLanguageKeyDic(haveArgs);
                    InitIconStateDic();
                }
                List<string> taskLanguageKeyList = new List<string>();
                List<bool> iconList = new List<bool>();
                // Both lists are filled in the same loop, so text i and check state i always
                // belong to the same key.
                foreach (var item in languageKeyDic)
                {
                    taskLanguageKeyList.Add(item.Value);
                    iconList.Add(iconStateDic[item.Key]);
                }
                // This fixed final line is always shown as checked.
                taskLanguageKeyList.Add(LanguageManager.Instance.GetLanguageText("hero_break_task_hero_battle"));
                iconList.Add(true);
                // The tip is placed 2 units right of and 0.2 below the button's world position, at
                // half scale.
                Vector2 pos = new Vector2(GameButton_Task.transform.position.x + 2f, GameButton_Task.transform.position.y - 0.2f);
                HotTipManager.Instance.ShowBreakTaskTip(LanguageManager.Instance.GetLanguageText("hero_break_task_title"), taskLanguageKeyList, iconList, pos, 0.5f);
            }
            else
            {
                //显示摘要
                string des = LanguageManager.Instance.GetLanguageText(task.explain);
                // Shows the task's explain text through the same offset as the condition tooltip.
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText("hero_break_task_title"), des, "", "", "", "", new Vector2(GameButton_Task.transform.position.x + 2f, GameButton_Task.transform.position.y - 0.2f), scale: 0.5f);
            }
        }
        /// <summary>
        /// Conditions listed in countDisplayList get text formatted with a count from
        /// HotBattleUtils.GetTaskAnimData. The others get plain text. When several conditions share
        /// a key, the first one wins.
        /// </summary>
        private void InitLanguageKeyDic(bool haveArgs = false)
        {
            languageKeyDic.Clear();
            if (haveArgs)
            {
                for (int i = 0; i < confConditionList.Count; i++)
                {
                    ConfBreakThroughCondition breakCondition = confConditionList[i];
                    int sn = breakCondition.sn;
                    if (countDisplayList.Contains(sn))
                    {
                        int count = HotBattleUtils.GetTaskAnimData(breakCondition, taskAnimParam, heroId);
                        if (!languageKeyDic.ContainsKey(breakCondition.conditionTask))
                        {
                            languageKeyDic.Add(breakCondition.conditionTask, LanguageManager.Instance.GetLanguageText(breakCondition.conditionTask, count));
                        }
                    }
                    else if (!languageKeyDic.ContainsKey(breakCondition.conditionTask))
                    {
                        languageKeyDic.Add(breakCondition.conditionTask, LanguageManager.Instance.GetLanguageText(breakCondition.conditionTask));
                    }
                }
            }
            else
            {
                for (int i = 0; i < confConditionList.Count; i++)
                {
                    ConfBreakThroughCondition breakCondition = confConditionList[i];
                    if (!languageKeyDic.ContainsKey(breakCondition.conditionTask))
                    {
                        languageKeyDic.Add(breakCondition.conditionTask, LanguageManager.Instance.GetLanguageText(breakCondition.conditionTask));
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes counts by looking each countDisplayList id up again in config. It overwrites
        /// only keys that already exist. Without arguments nothing changes, because the plain texts
        /// do not vary.
        /// </summary>
        private void UpdateLanguageKeyDic(bool haveArgs = false)
        {
            if (haveArgs)
            {
                for (int i = 0; i < countDisplayList.Count; i++)
                {
                    ConfBreakThroughCondition breakCondition = ConfBreakThroughCondition.Get(countDisplayList[i]);
                    if (breakCondition != null)
                    {
                        int count = HotBattleUtils.GetTaskAnimData(breakCondition, taskAnimParam, heroId);
                        if (languageKeyDic.ContainsKey(breakCondition.conditionTask))
                        {
                            languageKeyDic[breakCondition.conditionTask] = LanguageManager.Instance.GetLanguageText(breakCondition.conditionTask, count);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A key is checked when any condition sharing it is in taskDisplayList and
        /// herobreaktask4UI[heroId][sn] is true. For example, conditions A (false) and B (true) on
        /// key K add K as false, then set it to true. In the reverse order, the true entry from B
        /// is not overwritten by A.
        /// </summary>
        private void InitIconStateDic()
        {
            iconStateDic.Clear();
            for (int i = 0; i < confConditionList.Count; i++)
            {
                ConfBreakThroughCondition breakCondition = confConditionList[i];
                int conditionId = breakCondition.sn;
                if (taskDisplayList.Contains(conditionId))
                {
                    //判断突破条件每日首次动画播放情况
                    if (taskAnimParam.herobreaktask4UI != null && taskAnimParam.herobreaktask4UI.ContainsKey(heroId) && taskAnimParam.herobreaktask4UI[heroId].ContainsKey(conditionId) && taskAnimParam.herobreaktask4UI[heroId][conditionId] == true)
                    {
                        if (!iconStateDic.ContainsKey(breakCondition.conditionTask))
                        {
                            iconStateDic.Add(breakCondition.conditionTask, true);
                        }
                        else
                        {
                            iconStateDic[breakCondition.conditionTask] = true;
                        }
                    }
                    else if (!iconStateDic.ContainsKey(breakCondition.conditionTask))
                    {
                        iconStateDic.Add(breakCondition.conditionTask, false);
                    }
                }
                else if (!iconStateDic.ContainsKey(breakCondition.conditionTask))
                {
                    iconStateDic.Add(breakCondition.conditionTask, false);
                }
            }
        }
        /// <summary>
        /// Can only turn checks on, never back off, so a state that became true stays true until
        /// SetItemData clears the cache.
        /// </summary>
        private void UpdateIconStateDic()
        {
            for (int i = 0; i < taskDisplayList.Count; i++)
            {
                ConfBreakThroughCondition breakCondition = ConfBreakThroughCondition.Get(taskDisplayList[i]);
                if (breakCondition != null)
                {
                    int conditionId = breakCondition.sn;
                    if (taskAnimParam.herobreaktask4UI != null && taskAnimParam.herobreaktask4UI.ContainsKey(heroId) && taskAnimParam.herobreaktask4UI[heroId].ContainsKey(conditionId) && taskAnimParam.herobreaktask4UI[heroId][conditionId] == true)
                    {
                        if (iconStateDic.ContainsKey(breakCondition.conditionTask))
                            iconStateDic[breakCondition.conditionTask] = true;
                    }
                }
            }
        }
    }
}
