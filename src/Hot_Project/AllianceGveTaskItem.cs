/*
 * Shows one alliance GVE task card, either as an active task or as a countdown until a new task
 * arrives. SetData stores the activity info and index, looks up the task config, and collects the
 * task-score rows of the same task type, sorted by star. UpdateView then picks which view to show.
 * The take and delete buttons send requests through HotNet or show hints and windows, and the
 * question button formats the collected scores into the explanation text. OnUpdate, hooked to the
 * skin's update event, redraws the countdown every 30 frames in refresh state and asks the model
 * to reload activity info once time runs out. Sprites loaded for the card are recorded in
 * _needUnload and released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 联盟Gve任务Item
    /// </summary>
    public class AllianceGveTaskItem
    {
        /// <summary>
        /// 任务名称
        /// </summary>
        public TextMeshProUGUI Text_TaskName;
        /// <summary>
        /// 图标
        /// </summary>
        public Image Image_TaskIcon;
        /// <summary>
        /// 描述
        /// </summary>
        public TextMeshProUGUI Text_TaskDesc;
        /// <summary>
        /// 分数
        /// </summary>
        public TextMeshProUGUI Text_TaskScore;
        /// <summary>
        /// 分数图标
        /// </summary>
        public Image Image_ScoreIcon;
        /// <summary>
        /// 任务接受按钮
        /// </summary>
        public GameButton GameButton_TaskTake;
        /// <summary>
        /// 任务删除
        /// </summary>
        public GameButton GameButton_TaskDelete;
        /// <summary>
        /// 难度说明按钮
        /// </summary>
        public GameButton GameButton_Question;
        /// <summary>
        /// 刷新标题
        /// </summary>
        public TextMeshProUGUI Text_TaskRefreshDesc;
        /// <summary>
        /// 刷新时间
        /// </summary>
        public TextMeshProUGUI Text_TaskRefreshTime;
        /// <summary>
        /// 任务框背景
        /// </summary>
        public Image Image_FrameBg;
        /// <summary>
        /// 任务
        /// </summary>
        public GameObject Rect_Task;
        /// <summary>
        /// 刷新
        /// </summary>
        public GameObject Rect_Refresh;

        /// <summary>
        /// 资源卸载
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// 联盟Gve活动信息
        /// </summary>
        private DGveActivityInfo m_DGveActivityInfo;
        /// <summary>
        /// 任务下标
        /// </summary>
        private int TaskIndex;
        /// <summary>
        /// 请求时间戳
        /// </summary>
        private int timeStamp;
        /// <summary>
        /// 联盟Gve任务配置数据
        /// </summary>
        private ConfAllianceActivitiesTask confAllianceActivitiesTask;
        /// <summary>
        /// 联盟Gve的任务分数
        /// </summary>
        private List<ConfTaskScore> confTaskScoreList;
        /// <summary>
        /// 当前任务是否为刷新状态
        /// </summary>
        private bool IsRefreshTaskState;

        private void Awake()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
            // Setting the table to null after UnloadAll keeps a second OnDestroy from unloading
            // again.
            if (_needUnload != null)
            {
                _needUnload.UnloadAll();
                _needUnload = null;
            }
        }

        private void AddListener()
        {
            GameButton_TaskTake.onEnableClick.AddListener(OnTaskTakeClick);
            GameButton_TaskDelete.onEnableClick.AddListener(OnTaskDeleteClick);
            GameButton_Question.onEnableClick.AddListener(OnTaskQuestionClick);
        }

        private void RemoveListener()
        {
            GameButton_TaskTake.onEnableClick.RemoveListener(OnTaskTakeClick);
            GameButton_TaskDelete.onEnableClick.RemoveListener(OnTaskDeleteClick);
            GameButton_Question.onEnableClick.RemoveListener(OnTaskQuestionClick);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="dGveActivityInfo">联盟Gve活动信息</param>
        /// <param name="taskIndex">任务下标</param>
        public void SetData(DGveActivityInfo dGveActivityInfo, int taskIndex)
        {
            m_DGveActivityInfo = dGveActivityInfo;
            TaskIndex = taskIndex;
            // UpdateView runs even when the info is null and then reads refreshTime, so callers
            // must pass non-null info. If the config lookup fails, the config and score list keep
            // their values from an earlier SetData call.
            if (m_DGveActivityInfo != null)
            {
                confAllianceActivitiesTask = ConfAllianceActivitiesTask.Get(m_DGveActivityInfo.taskSn);
                if (confAllianceActivitiesTask != null)
                {
                    confTaskScoreList = new List<ConfTaskScore>();
                    // All ConfTaskScore rows are scanned. Matching rows with stars 3, 1, 2 end up
                    // ordered 1, 2, 3, which is the order their scores fill the explanation
                    // placeholders.
                    for (int i = 0; i < ConfTaskScore.array.Count; i++)
                    {
                        var confTaskScore = ConfTaskScore.array[i];
                        if (confAllianceActivitiesTask.taskType == confTaskScore.taskType)
                        {
                            confTaskScoreList.Add(confTaskScore);
                        }
                    }
                    ListUtil.Sort(confTaskScoreList, (a, b) => a.star.CompareTo(b.star));
                }
            }
            UpdateView();
        }

        private void UpdateView()
        {
            // A nonzero refreshTime means the slot is waiting for a new task, so the countdown
            // view is shown. The flag set here starts OnUpdate ticking; only SetEndTime clears it.
            if (m_DGveActivityInfo.refreshTime != 0)
            {
                Rect_Refresh.gameObject.SetActive(true);
                Rect_Task.gameObject.SetActive(false);
                IsRefreshTaskState = true;
                Image_FrameBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AlliancePicRes, "Ui_battlepass_frame_031");
                // Every sprite load is paired with an AddUnloadSprite of the same IconType, so
                // OnDestroy can release it.
                _needUnload.AddUnloadSprite(IconType.AlliancePicRes);
            }
            else
            {
                Rect_Refresh.gameObject.SetActive(false);
                Rect_Task.gameObject.SetActive(true);
                if (Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo != null)
                {
                    // The delete button is visible only to a leader or co-leader; a missing
                    // self-info hides it too.
                    if (Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo.IsLeader() || Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo.IsCoLeader())
                    {
                        GameButton_TaskDelete.gameObject.SetActive(true);
                    }
                    else
                    {
                        GameButton_TaskDelete.gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameButton_TaskDelete.gameObject.SetActive(false);
                }
                
                Image_FrameBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AlliancePicRes, confAllianceActivitiesTask.taskSide);
                _needUnload.AddUnloadSprite(IconType.AlliancePicRes);
                // If the configured frame sprite isn't found, the fixed refresh-frame sprite is
                // used instead and the missing name is logged.
                if (Image_FrameBg.sprite == null)
                {
                    Image_FrameBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AlliancePicRes, "Ui_battlepass_frame_031");
                    _needUnload.AddUnloadSprite(IconType.AlliancePicRes);
                    LogUtil.LogError($"<color=#ff0000>{"任务背景框为空，IconName: " + confAllianceActivitiesTask.taskSide}</color>");
                }
                Text_TaskName.text = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskName);
                Text_TaskScore.text = confAllianceActivitiesTask.taskPoint.ToString();
                // When taskParam2 is 0, the description gets only taskParam1 as {0}. Otherwise
                // taskParam2 is an item sn whose localized name fills {0} and taskParam1 fills
                // {1}. For example, taskParam2 0 and taskParam1 10 put 10 into {0}.
                if (confAllianceActivitiesTask.taskParam2 == 0)
                {
                    Text_TaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc),
                        confAllianceActivitiesTask.taskParam1);
                }
                else
                {
                    ConfItem confItem = ConfItem.Get(confAllianceActivitiesTask.taskParam2);
                    if (confItem != null)
                    {
                        string itemName = LanguageManager.Instance.GetLanguageText(confItem.name);
                        Text_TaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc),
                            itemName, confAllianceActivitiesTask.taskParam1);
                    }
                    else
                    {
                        // If the item sn isn't found, the one-argument format is used so the text
                        // still shows, and the sn is logged.
                        Text_TaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc),
                            confAllianceActivitiesTask.taskParam1);
                        LogUtil.LogError($"<color=#ff0000>{ "制造任务，道具不存在，ItemSn: " + confAllianceActivitiesTask.taskParam2}</color>");
                    }
                }
                Image_TaskIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TaskIcon, confAllianceActivitiesTask.taskIcon);
                _needUnload.AddUnloadSprite(IconType.TaskIcon);
                // If the icon isn't found, the same icon name is tried in the ActivityIcon set.
                if (Image_TaskIcon.sprite == null)
                {
                    Image_TaskIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ActivityIcon, confAllianceActivitiesTask.taskIcon);
                    _needUnload.AddUnloadSprite(IconType.ActivityIcon);
                    LogUtil.LogError($"<color=#ff0000>{"任务图标为空，IconName: " + confAllianceActivitiesTask.taskIcon}</color>");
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

        private void OnTaskTakeClick()
        {
            // The player must be in an alliance, meaning the info is present and its Id is
            // nonzero. A take request is sent only when the player holds no task and has energy
            // above 0. A player who already holds a task sees the hint even with no energy left;
            // with no task and no energy, the stamina window opens.
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo != null && Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
            {
                if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask == null && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanEnergy > 0)
                {
                    HotNet.Send(new CSGveGetTask{taskIndex = TaskIndex, taskSn = m_DGveActivityInfo.taskSn});
                }
                else if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask != null)
                {
                    TipManager.Instance.ShowErrorTip("alliance_activities_accept_hint");
                }
                else if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanEnergy <= 0)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_AllianceGveStamina);
                }   
            }
        }

        private void OnTaskDeleteClick()
        {
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo != null)
            {
                // The role is checked again here, at click time, so deleting still needs a leader
                // or co-leader role even if it changed after UpdateView.
                if (Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo.IsLeader() || Singleton<AllianceModel>.Instance.MyAllianceData.AllianceSelfInfo.IsCoLeader())
                {
                    // Nothing is sent until the confirm action runs; cancel only closes the
                    // dialog.
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                    {
                        CancelAc = ()=>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        },
                        NotarizeAc = ()=>
                        {
                            // TaskIndex and taskSn are read from the fields when the user
                            // confirms, so a SetData call between opening and confirming changes
                            // which task is deleted.
                            HotNet.Send(new CSGveDeleteLeagueTask{taskIndex = TaskIndex, taskSn = m_DGveActivityInfo.taskSn});
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("use_item_desc_error_title"),
                        InfoID = LanguageManager.Instance.GetLanguageText("alliance_activities_delete2"),
                        CancelID = "block_player_panel_btn_001",
                        NotarizeID = "block_player_panel_btn_002",
                        OpenType = OpenTwiceNotarizeType.AlliancActivityDeleteTask
                    });
                }
            }
        }

        /// <summary>
        /// 难度说明
        /// </summary>
        private void OnTaskQuestionClick()
        {
            int count = 0;
            if (confTaskScoreList != null)
                count = confTaskScoreList.Count;
           
            // Each collected row's score fills one placeholder in star order; for example, scores
            // 100, 200, 300 fill {0}, {1}, {2}. With no rows, the explanation text is used
            // unformatted.
            if (count > 0)
            {
                object[] arr = new object[count];
                for (int i = 0; i < count; i++)
                {
                    arr[i] = confTaskScoreList[i].score;
                }
                string title = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explainTitle);
                string info = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explain, arr);
                // The tip is anchored 1.1 world units below the question button.
                TipManager.Instance.ShowAllianceTip(title, info, new Vector2(GameButton_Question.transform.position.x, GameButton_Question.transform.position.y - 1.1f));   
            }
            else
            {
                string title = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explainTitle);
                string info = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explain);
                TipManager.Instance.ShowAllianceTip(title, info, new Vector2(GameButton_Question.transform.position.x, GameButton_Question.transform.position.y - 1.1f));   
            }
        }

        private void OnUpdate()
        {
            // Work happens only on every 30th frame; at 60 fps the countdown redraws twice a
            // second.
            if(Time.frameCount % 30 != 0) return;
            if (IsRefreshTaskState)
            {
                SetEndTime();
            }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        private void SetEndTime()
        {
            if (m_DGveActivityInfo != null && m_DGveActivityInfo.refreshTime != 0)
            {
                // refreshTime is scaled by 0.001 and rounded up to match CurrentTimestamp. For
                // example, refreshTime 90500 with the current time at 30 gives ceil(90.5) = 91,
                // and 91 − 30 = 61 seconds left.
                var count = (int)(Math.Ceiling(m_DGveActivityInfo.refreshTime * 0.001) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (count >= 0)
                {
                    Text_TaskRefreshTime.text = (count).ToTimeText4();   
                }
                else
                {
                    // Once the time has passed, the countdown stops ticking. The reload request
                    // waits until more than 100 has passed since the last one; timeStamp starts at
                    // 0, so the first expiry sends.
                    IsRefreshTaskState = false;
                    if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - timeStamp > 100)
                    {
                        timeStamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                    }
                }
            }
        }

        #region 代码生成

        public AllianceGveTaskItem(){}

        public AllianceGveTaskItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null) SetMonoSkin(monoSkin);
        }

        public AllianceGveTaskItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Text_TaskName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TaskName");
            Image_TaskIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_TaskIcon");
            Text_TaskDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TaskDesc");
            Text_TaskScore = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TaskScore");
            Image_ScoreIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ScoreIcon");
            GameButton_TaskTake = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_TaskTake");
            GameButton_TaskDelete = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_TaskDelete");
            Text_TaskRefreshDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TaskRefreshDesc");
            Text_TaskRefreshTime = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TaskRefreshTime");
            Rect_Task = monoSkin.GetGameObject("Rect_Task");
            Rect_Refresh = monoSkin.GetGameObject("Rect_Refresh");
            Image_FrameBg = monoSkin.GetComponentInMonoSkin<Image>("Image_FrameBg");
            GameButton_Question = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Question");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
            // The update hook drives the countdown, and the destroy hook removes button listeners
            // and unloads sprites.
            monoSkin.OnUpdateEvent += OnUpdate;
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(AllianceGveTaskItem value)
        {
            return value != null && value.monoSkin;
        }

        public static AllianceGveTaskItem GetByComponent(GameObject go)
        {
            // The object passed in must carry a MonoSkin, because the fallback hands it to a
            // constructor that dereferences it.
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is AllianceGveTaskItem)
                return monoSkin.bindData as AllianceGveTaskItem;
            return new AllianceGveTaskItem(monoSkin);
        }

        #endregion
    }
}
