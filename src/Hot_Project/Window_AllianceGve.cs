/*
 * Runs a full-screen alliance event window whose data comes from the AllianceGveModel singleton.
 * It shows PvE energy and gems, an activity countdown, the player's current task, alliance score
 * toward stage rewards, personal and alliance rankings, a rank-reward list, help text and an
 * end-of-event reward panel. OpenData caches task config and time strings. UpdateMainView and
 * UpdateAllianceStatusView then pick the panels for the player's eligibility and the activity
 * status. Notifications registered in AddListener re-run the matching refresh, and OnUpdate ticks
 * countdowns and re-requests data when a status period runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using TMPro;
using HotMsg;
using SuperScrollView;

namespace Hot_Project
{
    /// <summary>
    /// 联盟远征
    /// </summary>
    public class Window_AllianceGve : UIWindow
    {
        #region clear
        /// <summary>
        /// Every reference in this region is filled once by Init from a child path under the window
        /// root, and none is reassigned later. A path that no longer matches the prefab leaves its
        /// field without a target.
        /// </summary>
        private GameButton GameButton_Close = null;
        private GameObject Rect_PveEnergy = null;
        private GameButton GameButton_PveEnergy = null;
        private TextMeshProUGUI Text_PveEnergy = null;
        private GameButton GameButton_Gem = null;
        private GameButton GameButton_GemAdd = null;
        private TextMeshProUGUI Text_Gem = null;//星石数量
        private Image Image_Bg = null;
        private GameObject Rect_Time = null;
        private TextMeshProUGUI Text_Time = null;
        private Image Image_Time = null;
        private TextMeshProUGUI Text_Title = null;
        private Image Image_Title = null;

        /// <summary>
        /// The rank sub-menu object is activated only while menu 2 is selected. Its two toggles
        /// switch between the personal and alliance boards through UpdateRankState, and each
        /// toggle's clickable part is the GameButton on its child named Background.
        /// </summary>
        private GameObject Toggle_RankMenu = null;
        private Toggle Toggle_PlayerRank = null;
        private GameButton GameButton_PlayerRank = null;
        private Toggle Toggle_AllianceRank = null;
        private GameButton GameButton_AllianceRank = null;

        /// <summary>
        /// Four main menu tabs, each driven through the GameButton on its Background child.
        /// SetMenuState sets isOn on all four from m_MenuIndex, so only the chosen tab stays on
        /// whichever path selected it.
        /// </summary>
        private Toggle Toggle_MenuItem1 = null;
        private GameButton GameButton_MenuItem1 = null;
        private Toggle Toggle_MenuItem2 = null;
        private GameButton GameButton_MenuItem2 = null;
        private Toggle Toggle_MenuItem3 = null;
        private GameButton GameButton_MenuItem3 = null;
        private Toggle Toggle_MenuItem4 = null;
        private GameButton GameButton_MenuItem4 = null;

       
        /// <summary>
        /// UpdateMainView fills the three titles from fixed language keys. It fills the three
        /// values with alliance name, GveLevelName and member count, or with "-" in all three when
        /// the alliance name is empty.
        /// </summary>
        private TextMeshProUGUI Text_TitleAllianceName = null;//占领联盟/所属联盟  
        private TextMeshProUGUI Text_TitleAllianceGveLevel = null;//积分/远征等级    
        private TextMeshProUGUI Text_TitleAlliancePeopleNum = null;//排名/人数
        private TextMeshProUGUI Text_AllianceName = null;//占领联盟名称
        private TextMeshProUGUI Text_AllianceGveLevel = null;//积分
        private TextMeshProUGUI Text_AlliancePeopleNum = null;//排名

        /// <summary>
        /// SetAllianceScore sets this bar directly from the current score.
        /// UpdateAllianceScoreSlider instead animates it through SliderProgress_AllianceScore
        /// across any stages crossed since m_CurStageLevel.
        /// </summary>
        private SliderProgress SliderProgress_AllianceScore;//联盟积分进度宝箱
        private Image Image_AllianceScoreIcon;//进度宝箱
        private Slider Slider_AllianceScore = null;//进度宝箱进度
        private TextMeshProUGUI Text_TitleAllianceScore = null;//本期可获得进度值
        private TextMeshProUGUI Text_AllianceScore = null;//本期可获得进度值
        private TextMeshProUGUI Text_TaskStageLevel = null;//进度宝箱当前阶数
          
        /// <summary>
        /// Rect_Idle and Rect_Received are shown exclusively by SetTaskView. Rect_Idle and its
        /// placeholder texts appear when no task is held, and Rect_Received, the score block, the
        /// timer and the icon appear when one is.
        /// </summary>
        private GameObject Rect_Received = null;//领取任务
        private GameObject Rect_Idle = null;//待领取
        private GameObject Rect_TaskScore = null;//任务积分
        private GameObject Rect_TaskTime = null;//任务倒计时
        private TextMeshProUGUI Text_IdleTaskTitle = null;//任务名
        private TextMeshProUGUI Text_IdleTaskDesc = null;//任务描述
        private Image Image_ReceivedTaskIcon = null;//任务图标
        private TextMeshProUGUI Text_ReceivedTaskDesc = null;//任务名
        public TextMeshProUGUI Text_ReceivedTaskProgress = null;//任务进度数值
        public HotUIImageSlider UIImageSlider_Progress;//任务进度条

        /// <summary>
        /// Once the task count reaches its target, SetTaskView hides Go, Delete and the timer and
        /// shows Submit. Below the target it shows the reverse.
        /// </summary>
        private GameButton GameButton_DeleteReceivedTask = null;//放弃任务
        private GameButton GameButton_GoReceivedTask = null;//去完成任务
        private GameButton GameButton_SubmitReceivedTask;//提交任务
        private GameButton GameButton_QuestionReceivedTask = null;//任务问号
        private TextMeshProUGUI Text_ReceivedTaskScore = null;//任务分数
        private TextMeshProUGUI Text_TaskRefreshTime = null;//任务倒计时

        SliderProgress sliderProgress;
        /// <summary>
        /// The glow effect and multiplier label on the score box are set by SetPlayerScoreBox. The
        /// Effect_EndScoreBox pair gets the same rule from UpdateEndTaskData on the end-of-event
        /// panel.
        /// </summary>
        private GameObject Effect_ScoreBox;
        private TextMeshProUGUI Text_ScoreBoxCanGetNum;
        private GameObject Effect_EndScoreBox;
        private TextMeshProUGUI Text_EndScoreBoxCanGetNum;
        private GameButton GameButton_StageBox;
        private GameButton GameButton_ScoreBox;
        private TextMeshProUGUI Text_TitlePlayerScore;
        private TextMeshProUGUI Text_PlayerScore;

        /// <summary>
        /// These footer fields under the personal board are written only by UpdateMyRank, and only
        /// after the player's own row is found in the league rank list.
        /// </summary>
        private TextMeshProUGUI Text_Ranking = null;//个人当前排名
        private TextMeshProUGUI Text_MyRank = null;//我的排名
        private TextMeshProUGUI Text_MyRankScore = null;//我的积分
        private TextMeshProUGUI Text_MyRankTaskCount = null;//我的完成任务数
        private TextMeshProUGUI Text_MyRankName = null;//我的名字

        private AvatarItem MyRankAvatar;//我的头像

        /// <summary>
        /// This alliance-board footer is written by UpdateMyAllianceRank. That method also resizes
        /// the rank, name and leader fonts by text length.
        /// </summary>
        private TextMeshProUGUI Text_AllianceRank = null;//联盟当前排名
        private TextMeshProUGUI Text_AllianceRankName;
        private TextMeshProUGUI Text_AllianceRankLeader;
        private GameButton GameButton_ViewAlliance;

        private Image Image_AllianceRankIconBg;
        private Image Image_AllianceRankIcon;
        

        /// <summary>
        /// Five stage slots, each with an image, a fixed name text and a "current" label.
        /// UpdateEndTaskData marks one from lastGveLevel, with slot order running opposite to
        /// level, so level 1 marks slot Five.
        /// </summary>
        private GameObject Rect_EndReward = null;
        private TextMeshProUGUI Text_EndScoreBoxDesc;
        private GameButton GameButton_EndScoreBox;
        private Image Image_EndStageLevelOne;
        private Image Image_EndStageLevelTwo;
        private Image Image_EndStageLevelThree;
        private Image Image_EndStageLevelFour;
        private Image Image_EndStageLevelFive;
        private TextMeshProUGUI Text_EndStageLevelOne;
        private TextMeshProUGUI Text_EndStageLevelTwo;
        private TextMeshProUGUI Text_EndStageLevelThree;
        private TextMeshProUGUI Text_EndStageLevelFour;
        private TextMeshProUGUI Text_EndStageLevelFive;
        
        private TextMeshProUGUI Text_EndCurLevelOne;
        private TextMeshProUGUI Text_EndCurLevelTwo;
        private TextMeshProUGUI Text_EndCurLevelThree;
        private TextMeshProUGUI Text_EndCurLevelFour;
        private TextMeshProUGUI Text_EndCurLevelFive;

        private GameButton GameButton_EndStageBoxTake;
        private TextMeshProUGUI Text_EndStageBoxTake;

        /// <summary>
        /// The red dot is registered with RedDotManager under key 606 in AddListener and removed
        /// under the same key in RemoveListener.
        /// </summary>
        private RedDot AllianceGveRedDot;

        /// <summary>
        /// This panel replaces menus 1 to 3 when the player fails one of the eligibility checks
        /// repeated throughout this class.
        /// </summary>
        private GameObject Rect_NoJoinTips = null;//没加入联盟提示
        private TextMeshProUGUI Text_NoJoinTips = null;
        private GameObject Rect_Tasks = null;//任务
        /// <summary>
        /// Each row of this list holds up to three tasks, so its item count is LineItemCount rows,
        /// not the task count.
        /// </summary>
        private LoopListView2 LoopListView_Tasks = null;//任务列表

        private GameObject Rect_PlayerRank = null;//个人排行榜
        private LoopListView2 LoopListView_PlayerRank = null;
        private GameObject Rect_PlayerRankLoading = null;
        private GameObject Rect_AllianceRank = null;//联盟排行榜
        private LoopListView2 LoopListView_AllianceRank = null;
        private GameObject Rect_AllianceRankLoading = null;
        private GameObject Rect_Awards = null;//排名领奖
        private LoopListView2 LoopListView_Awards = null;
        private GameObject Rect_Help = null;//规则说明
        private TextMeshProUGUI Text_Help;
        #endregion

        /// <summary>
        /// Treated as a closed activity: SetGveActivityEndTime hides the window when this code is
        /// set, and OpenData writes no countdown text for it.
        /// </summary>
        private const int ActivityClosedErrorCode = -2;
        /// <summary>
        /// Set back to 1 by OnData on each showing. SetMenuState is the only other writer.
        /// </summary>
        private int m_MenuIndex = 1;    // 1对应显示任务界面、2排行榜界面、3积分界面、4说明界面
        /// <summary>
        /// Written only by UpdateRankState. SetMenuState reads it to decide whether the alliance
        /// board goes on screen beside the rank menu.
        /// </summary>
        private int m_RnakState = 1; // 1个人、2联盟
        /// <summary>
        /// Holds the language string picked by OpenData for the current status.
        /// SetGveActivityEndTime reuses it every tick, as a format with one slot for timed statuses
        /// and as plain text for settlement.
        /// </summary>
        private string _timeDesc = "";
        private string _endStageLevelImageColor = "";
        /// <summary>
        /// Localised expedition level name, set only by OpenData while the player has an alliance
        /// and shown by UpdateMainView. It keeps its last value otherwise.
        /// </summary>
        private string GveLevelName = "";
        /// <summary>
        /// 当前Pve体力上限
        /// </summary>
        public int MaxEnergy = 0;
        /// <summary>
        /// Row count for the task list, equal to the ceiling of tasks divided by 3.
        /// OnTasksItemByIndex rejects any row index at or past it.
        /// </summary>
        private int LineItemCount;
        /// <summary>
        /// These are the ConfTaskScore entries sharing the current task's taskType, sorted by star
        /// ascending. Their score values become the format arguments of the task's help tip.
        /// </summary>
        List<ConfTaskScore> confTaskScoreList = new(); // 当前任务推荐积分
        /// <summary>
        /// SetTaskView sets this true only when the task count has reached its target. While it is
        /// true, OnUpdate stops ticking the task countdown.
        /// </summary>
        bool IsCanSubmitTask = false;
        /// <summary>
        /// UpdateAllianceStatusView sets this true only for an eligible player while the activity
        /// is in progress. It gates the task countdown in OnUpdate.
        /// </summary>
        bool IsUpdateMyTaskTime = false;
        /// <summary>
        /// SetTransVisiable writes this x into localPosition to hide a panel and 0 to show it,
        /// keeping y. A panel at (0, 120) is hidden at (-2000, 120).
        /// </summary>
        float unVisiablePosx = -2000f;// 当迁掉它个窗口后的x坐标
        /// <summary>
        /// UpdateTaskData replaces this list with the model's mGveLeagueTasks whenever
        /// _allianceGveInfo exists. The task row callback indexes into it three entries per row.
        /// </summary>
        List<DGveActivityInfo> m_DGveActivityInfos = new List<DGveActivityInfo>(); // 当前联盟任务列表
        /// <summary>
        /// OnSubmitReceivedTaskClick sets this. UpdateAllianceScoreSlider consumes it, plays the
        /// flight effect once and clears it again.
        /// </summary>
        bool m_IsScorePlay = false; //是否播放积分动画
        /// <summary>
        /// Taken from the task's taskPoint at submit time. It is passed to SliderProgress.Play only
        /// when no stage boundary was crossed.
        /// </summary>
        int m_SubmitTaskScore = 0; //当前提交任务积分
        /// <summary>
        /// Stage count last shown on the alliance bar. OpenData sets it from
        /// CurGveStageRewardAchievedCount, and UpdateAllianceScoreSlider advances it after each
        /// animation, so the next call animates only newly crossed stages.
        /// </summary>
        private int m_CurStageLevel = 0;
        private int m_CurMyRanking = 0; // 当前个人排名
        private int m_CurMyAllianceRanking = 0;// 当前联盟排名
        /// <summary>
        /// Copied from the model by OpenData and UpdatePlayerTask. OpenData leaves the old value
        /// when _allianceGveInfo is null, and every task button and the countdown read the task sn
        /// and end time from here.
        /// </summary>
        private DGveActivityInfo m_PlayerTaskInfo; // 玩家任务信息
        /// <summary>
        /// Keeps its previous value when a new rank list no longer contains the player, so the
        /// footer then shows stale data.
        /// </summary>
        private DGveLeagueRankInfo m_PlayerRankInfo; // 玩家排名信息
        private DGveGlobalRankInfo m_MyAllianceRankInfo; // 联盟排名信息
        
        /// <summary>
        /// Looked up from the current task's taskSn. It is not cleared when the player has no task,
        /// and SetTaskView reads it only after checking m_PlayerTaskInfo.
        /// </summary>
        private ConfAllianceActivitiesTask confAllianceActivitiesTask = null;
        /// <summary>
        /// Filled once in OnInit from the config array. The award list's item count and rows come
        /// straight from it.
        /// </summary>
        private List<ConfAllianceActivitiesRank> ListconfAllianceActivitiesRank;
        
        /// <summary>
        /// Both masks are disabled while a rank row is built and then re-enabled with RefreshRange.
        /// OnClose clears their range.
        /// </summary>
        private UIMask uiPlayerRankMask;
        private UIMask uiAllianceRankMask;
        private Color32 _color32One;
        /// <summary>
        /// These are four Material instances copied from the loaded font materials in Init. Ranks 1
        /// to 3 each get their own, and every lower rank shares the fourth.
        /// </summary>
        private Material firstMaterial;//前三名
        private Material secondMaterial;
        private Material thirdMaterial;
        private Material fourthMaterial;//后几名
        #region UI窗体的生命周期
        /// <summary>
        /// 窗体初始化
        /// </summary>
        protected override void OnInit()
        {
            // m_needUnload is created here only if the base left it null. SetTaskView and
            // UpdateMyAllianceRank record in it the icon types this window pulls sprites from.
            base.OnInit();
            if (this.m_needUnload == null)
            {
                this.m_needUnload = new RecordUnloadAssetsTable();
            }
            ListconfAllianceActivitiesRank = ConfAllianceActivitiesRank.array;
            // Init must run before InitData, because InitData calls InitListView on the list views
            // that Init looks up.
            Init();
            InitData();
        }
        /// <summary>
        /// 显示数据
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // Every showing starts on the task menu, whatever tab was open when the window last
            // closed.
            m_MenuIndex = 1;
            // MaxEnergy is recomputed only when activity info exists, and otherwise keeps its last
            // value, 0 at first. It is the denominator in the energy text, the rank task count
            // text and the award rows.
            if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null)
            {
                MaxEnergy = HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy((int)HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.GveLevel);
            }
            OpenData();
        }

        /// <summary>
        /// 窗体打开
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners go in before the first refresh so that notifications arriving during it
            // already reach this window. UpdateAllianceStatusView ends in UpdateMenuState, which
            // loads the data for the current tab.
            AddListener();  // 添加事件
            UpdateMainView();
            UpdateAllianceStatusView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On devices flagged IsDriftScreen, a DriftScreenBottomHelper is added to the root the
            // first time and reused on later opens before UpdateDrift runs.
            if (SDKManager.Instance.IsDriftScreen)
            {
                var helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                helper.UpdateDrift();
            }
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            uiPlayerRankMask.ClearRange();
            uiAllianceRankMask.ClearRange();
            if (LoopListView_Tasks != null)
            {
                // Empties the task list when the window closes. UpdateTaskData sets the real row
                // count again the next time menu 1 is shown during the activity.
                LoopListView_Tasks.SetListItemCount(0, true);
            }
            // RemoveListener has to mirror AddListener handler for handler. Any subscription left
            // behind would keep calling into this window after it closes.
            RemoveListener();   // 移除事件
        }

        /// <summary>
        /// 初始化控件和变量
        /// </summary>
        void Init()
        {
            // All paths are relative to the window root. Each menu and rank button is found under
            // its toggle's Background child, so each toggle must be resolved before its button.
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            // 体力
            Rect_PveEnergy = FindChild("Rect_Top/Rect_PveEnergy");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");

            Image_Bg = FindChildComponent<Image>("Rect_Top/Image_Bg");  // 背景
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");  // 联盟活动倒计时
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");  // 联盟活动倒计时
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");    // 标题

            Image_Title = FindChildComponent<Image>("Rect_Top/Title");  // 标题

            Text_TitleAllianceName = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/AllianceName/Title");
            Text_TitleAllianceGveLevel = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Title");
            Text_TitleAlliancePeopleNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Title");

            Text_AllianceName = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/AllianceName/Value");
            Text_AllianceGveLevel = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value");
            Text_AlliancePeopleNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value");

            SliderProgress_AllianceScore = FindChildComponent<SliderProgress>("Rect_Tasks/Rect_ScoreLevel");
            Image_AllianceScoreIcon = FindChildComponent<Image>("Rect_Tasks/Rect_ScoreLevel/Image_Icon");
            Slider_AllianceScore = FindChildComponent<Slider>("Rect_Tasks/Rect_ScoreLevel/Slider_Exp");
            Text_TitleAllianceScore = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_ScoreLevel/Text_Title");
            Text_AllianceScore = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_ScoreLevel/Text_AllianceScore");
            Text_TaskStageLevel = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_ScoreLevel/Image_Icon/Text_StageLevel");
           
            // 菜单
            Toggle_RankMenu = FindChild("Rect_Top/Toggle_RankMenu");
            Toggle_PlayerRank = FindChildComponent<Toggle>("Rect_Top/Toggle_RankMenu/Content/Item1");
            GameButton_PlayerRank = FindChildComponent<GameButton>("Background", Toggle_PlayerRank.gameObject);
            Toggle_AllianceRank = FindChildComponent<Toggle>("Rect_Top/Toggle_RankMenu/Content/Item2");
            GameButton_AllianceRank = FindChildComponent<GameButton>("Background", Toggle_AllianceRank.gameObject);
            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            GameButton_MenuItem1 = FindChildComponent<GameButton>("Background", Toggle_MenuItem1.gameObject);
            Toggle_MenuItem2 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item2");
            GameButton_MenuItem2 = FindChildComponent<GameButton>("Background", Toggle_MenuItem2.gameObject);
            Toggle_MenuItem3 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item3");
            GameButton_MenuItem3 = FindChildComponent<GameButton>("Background", Toggle_MenuItem3.gameObject);
            Toggle_MenuItem4 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item4");
            GameButton_MenuItem4 = FindChildComponent<GameButton>("Background", Toggle_MenuItem4.gameObject);

            // 领取任务
            Rect_Received = FindChild("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Received");
            Rect_Idle = FindChild("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Idle");
            Rect_TaskScore = FindChild("Rect_Tasks/Rect_MyTask/Rect_TaskScore");
            Rect_TaskTime = FindChild("Rect_Tasks/Rect_MyTask/Rect_Icon/Rect_Time");
            Text_IdleTaskTitle = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_Icon/Text_Idle");
            Text_IdleTaskDesc = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Idle/Text_Desc");
            Image_ReceivedTaskIcon = FindChildComponent<Image>("Rect_Tasks/Rect_MyTask/Rect_Icon/Image_Icon");
            Text_ReceivedTaskDesc = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Received/Text_Desc");
            Text_ReceivedTaskProgress = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Received/Image_Bg/Text_Progress");
            var sliderRoot = FindChild("Rect_Tasks/Rect_MyTask/Rect_Progress/Rect_Received/Image_Bg/Image_Progress");
            // The progress bar is a HotUIImageSlider wrapped around the Image_Progress node.
            // SetTaskView gives it values from 0 to 1.
            this.UIImageSlider_Progress = HotUIImageSlider.GetByComponent(sliderRoot.gameObject);

            GameButton_DeleteReceivedTask = FindChildComponent<GameButton>("Rect_Tasks/Rect_MyTask/Rect_Icon/GameButton_Delete");
            GameButton_GoReceivedTask = FindChildComponent<GameButton>("Rect_Tasks/Rect_MyTask/Rect_TaskScore/GameButton_Go");
            GameButton_SubmitReceivedTask = FindChildComponent<GameButton>("Rect_Tasks/Rect_MyTask/Rect_TaskScore/GameButton_Submit");
            GameButton_QuestionReceivedTask = FindChildComponent<GameButton>("Rect_Tasks/Rect_MyTask/Rect_Icon/GameButton_Question");
            Text_ReceivedTaskScore = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_TaskScore/Rect_Value/Text_TaskScore");
            Text_TaskRefreshTime = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_MyTask/Rect_Icon/Rect_Time/Image_Bg/Layout_Time/Text");

            Effect_ScoreBox = FindChild("Rect_Tasks/Rect_PlayerScoreBox/box_effect_reward_light");
            Text_ScoreBoxCanGetNum = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_PlayerScoreBox/GameButton_ScoreBox/Text_Desc");

            Effect_EndScoreBox = FindChild("Rect_EndReward/box_effect_reward_light");
            Text_EndScoreBoxCanGetNum = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Image_ScoreBox/Text_Desc");

            GameButton_StageBox = FindChildComponent<GameButton>("Rect_Tasks/Rect_ScoreLevel/GameButton_StageBox");
            GameButton_ScoreBox = FindChildComponent<GameButton>("Rect_Tasks/Rect_PlayerScoreBox/GameButton_ScoreBox");
            Text_TitlePlayerScore = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_PlayerScoreBox/Rect_PlayerScore/Text_Desc");
            Text_PlayerScore = FindChildComponent<TextMeshProUGUI>("Rect_Tasks/Rect_PlayerScoreBox/Rect_PlayerScore/Rect_Value/Text_PlayerScore");

            // 排行榜
            Text_MyRank = FindChildComponent<TextMeshProUGUI>("Rect_Rank/bottom/rank_panel/Image_Rank/Text_Rank");
            Text_MyRankScore = FindChildComponent<TextMeshProUGUI>("Rect_Rank/bottom/rank_panel/Rect_Score/Text_Score");
            Text_MyRankTaskCount = FindChildComponent<TextMeshProUGUI>("Rect_Rank/bottom/rank_panel/Rect_Task/Text_Task");
            MyRankAvatar = FindChildComponent<AvatarItem>("Rect_Rank/bottom/rank_panel/AvatarItem");
            Text_MyRankName = FindChildComponent<TextMeshProUGUI>("Rect_Rank/bottom/rank_panel/Text_Name");

            // 联盟排行榜
            Text_AllianceRank = FindChildComponent<TextMeshProUGUI>("Rect_AllianceRank/bottom/alliance_panel/your_rank");
            Text_AllianceRankName = FindChildComponent<TextMeshProUGUI>("Rect_AllianceRank/bottom/alliance_panel/name");
            Text_AllianceRankLeader = FindChildComponent<TextMeshProUGUI>("Rect_AllianceRank/bottom/alliance_panel/alliance");
            GameButton_ViewAlliance= FindChildComponent<GameButton>("Rect_AllianceRank/bottom/alliance_panel/view");
            Image_AllianceRankIconBg = FindChildComponent<Image>("Rect_AllianceRank/bottom/alliance_panel/icon_bg");
            Image_AllianceRankIcon = FindChildComponent<Image>("Rect_AllianceRank/bottom/alliance_panel/icon");

            Rect_Tasks = FindChild("Rect_Tasks");
            LoopListView_Tasks = FindChildComponent<LoopListView2>("Rect_Tasks/LoopListView");

            Rect_PlayerRank = FindChild("Rect_Rank");
            // The rank list views sit on the same nodes as their panels, Rect_Rank and
            // Rect_AllianceRank. Moving a panel off-screen therefore also moves its list.
            LoopListView_PlayerRank = FindChildComponent<LoopListView2>("Rect_Rank");
            Rect_PlayerRankLoading = FindChild("Rect_Rank/Rect_RankLoading");
            Rect_AllianceRank = FindChild("Rect_AllianceRank");
            LoopListView_AllianceRank = FindChildComponent<LoopListView2>("Rect_AllianceRank");
            Rect_AllianceRankLoading = FindChild("Rect_AllianceRank/Rect_RankLoading");
            Rect_Awards = FindChild("Rect_Awards");
            LoopListView_Awards = FindChildComponent<LoopListView2>("Rect_Awards");
            Rect_Help = FindChild("Rect_Help");
            Text_Help = FindChildComponent<TextMeshProUGUI>("Rect_Help/Scroll View/Viewport/Content/Text");

            Rect_EndReward = FindChild("Rect_EndReward");
            Text_EndScoreBoxDesc = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Text_Desc");
            GameButton_EndScoreBox = FindChildComponent<GameButton>("Rect_EndReward/Image_ScoreBox");
            Image_EndStageLevelOne = FindChildComponent<Image>("Rect_EndReward/Rect_StageLeve/Image_LevelOne");
            Image_EndStageLevelTwo = FindChildComponent<Image>("Rect_EndReward/Rect_StageLeve/Image_LevelTwo");
            Image_EndStageLevelThree = FindChildComponent<Image>("Rect_EndReward/Rect_StageLeve/Image_LevelThree");
            Image_EndStageLevelFour = FindChildComponent<Image>("Rect_EndReward/Rect_StageLeve/Image_LevelFour");
            Image_EndStageLevelFive = FindChildComponent<Image>("Rect_EndReward/Rect_StageLeve/Image_LevelFive");
            Text_EndStageLevelOne = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelOne/Text_Desc");
            Text_EndStageLevelTwo = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelTwo/Text_Desc");
            Text_EndStageLevelThree = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelThree/Text_Desc");
            Text_EndStageLevelFour = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelFour/Text_Desc");
            Text_EndStageLevelFive = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelFive/Text_Desc");

            Text_EndCurLevelOne = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelOne/Text_CurLevel");
            Text_EndCurLevelTwo = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelTwo/Text_CurLevel");
            Text_EndCurLevelThree = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelThree/Text_CurLevel");
            Text_EndCurLevelFour = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelFour/Text_CurLevel");
            Text_EndCurLevelFive = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/Rect_StageLeve/Image_LevelFive/Text_CurLevel");

            GameButton_EndStageBoxTake = FindChildComponent<GameButton>("Rect_EndReward/GameButton_Take");
            Text_EndStageBoxTake = FindChildComponent<TextMeshProUGUI>("Rect_EndReward/GameButton_Take/Text");

            AllianceGveRedDot = FindChildComponent<RedDot>("Rect_EndReward/Image_StageBoxIcon/RedDotItem");

            Rect_NoJoinTips = FindChild("Rect_NoJoinTips");
            Text_NoJoinTips = FindChildComponent<TextMeshProUGUI>("Rect_NoJoinTips/Text_Desc");

            uiPlayerRankMask = FindChildComponent<UIMask>("Rect_Rank/Viewport");
            uiAllianceRankMask = FindChildComponent<UIMask>("Rect_AllianceRank/Viewport");

            // This is opaque white, used for the end-level slots that are not the current one.
            _color32One = new Color32(255, 255, 255, 255);
            // Each call copies a loaded font material, so changes to these copies stay out of the
            // shared loaded assets. The copies are handed to every rank row by tier.
            firstMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            secondMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            thirdMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            fourthMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            // List views are set up once for every player. The item callbacks check eligibility,
            // since they can run later.
            {
                // One parameter object with these recycle and spawn distances and an 800 default
                // item size is shared by all four lists.
                LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
                initParam.mDistanceForRecycle0 = 500;
                initParam.mDistanceForNew0 = 400;
                initParam.mDistanceForRecycle1 = 5600;
                initParam.mDistanceForNew1 = 5500;
                initParam.mItemDefaultWithPaddingSize = 800;
                // Every list starts with item count -1. The Update*Data methods set the real
                // counts later with SetListItemCount.
                LoopListView_Tasks.InitListView(-1, OnTasksItemByIndex, initParam);

                LoopListView_PlayerRank.InitListView(-1, OnPlayerRankItemByIndex, initParam);
                LoopListView_AllianceRank.InitListView(-1, OnAllianceRankItemByIndex, initParam);
                LoopListView_Awards.InitListView(-1, OnAwardItemByIndex, initParam);
            }
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        void AddListener()
        {
            // OnUpdate runs on RunTimer's update event while the window is open. It throttles
            // itself to every 30th frame.
            RunTimer.Instance.OnUpdate += this.OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_PlayerRank.onEnableClick.AddListener(OnPlayerRankClick);
            GameButton_AllianceRank.onEnableClick.AddListener(OnAllianceRankClick);

            GameButton_MenuItem1.onEnableClick.AddListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.AddListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.AddListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.AddListener(OnMenuItemClick4);

            GameButton_StageBox.onEnableClick.AddListener(OnStageBoxClick);
            GameButton_ScoreBox.onEnableClick.AddListener(OnScoreBoxClick);
            // The end-of-event panel reuses the task panel's handlers: its box opens the same
            // reward window as the score box, and its take button opens the stage reward window.
            GameButton_EndScoreBox.onEnableClick.AddListener(OnScoreBoxClick);
            GameButton_EndStageBoxTake.onEnableClick.AddListener(OnStageBoxClick);

            GameButton_DeleteReceivedTask.onEnableClick.AddListener(OnDeleteReceivedTaskClick);
            GameButton_SubmitReceivedTask.onEnableClick.AddListener(OnSubmitReceivedTaskClick);
            GameButton_QuestionReceivedTask.onEnableClick.AddListener(OnQuestionReceivedTaskClick);
            GameButton_GoReceivedTask.onEnableClick.AddListener(OnGoReceivedTaskClick);

            // Each notification name maps to one refresh method. For example, RefreshAllianceGve
            // re-runs OpenData and both view updates, and RefreshAllianceGveTaskView rebuilds only
            // the player's task.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGveTaskView", UpdatePlayerTask);
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGveTaskList", UpdateTaskData);
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGveAllianceScoreSlider", UpdateAllianceScoreSlider);
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGve", UpdateWindowView);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateMainView", UpdateMainView);
            NotificationManager.Instance.Add("ApplicationCMD_SetPlayerScoreBox", SetPlayerScoreBox);

            NotificationManager.Instance.Add("ApplicationCMD_UpdateEndTaskData", UpdateEndTaskData);

            NotificationManager.Instance.Add("ApplicationCMD_UpdateRankData", UpdateRankData);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateAlliacneRankData", UpdateAlliacneRankData);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateMyRankData", UpdateMyRank);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateMyAlliacneRankData", UpdateMyAllianceRank);

            // Called directly as well as registered, so the alliance footer shows whatever global
            // rank info the model already holds as soon as the window opens.
            UpdateMyAllianceRank();
            NotificationManager.Instance.Add("ApplicationCMD_UpdateAwardData", UpdateAwardData);
            Singleton<RedDotManager>.Instance.AddPoint(606, AllianceGveRedDot);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= this.OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_PlayerRank.onEnableClick.RemoveListener(OnPlayerRankClick);
            GameButton_AllianceRank.onEnableClick.RemoveListener(OnAllianceRankClick);
            
            GameButton_MenuItem1.onEnableClick.RemoveListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.RemoveListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.RemoveListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.RemoveListener(OnMenuItemClick4);

            GameButton_StageBox.onEnableClick.RemoveListener(OnStageBoxClick);
            GameButton_ScoreBox.onEnableClick.RemoveListener(OnScoreBoxClick);
            GameButton_EndScoreBox.onEnableClick.RemoveListener(OnScoreBoxClick);
            GameButton_EndStageBoxTake.onEnableClick.RemoveListener(OnStageBoxClick);
            
            GameButton_DeleteReceivedTask.onEnableClick.RemoveListener(OnDeleteReceivedTaskClick);
            GameButton_SubmitReceivedTask.onEnableClick.RemoveListener(OnSubmitReceivedTaskClick);
            GameButton_QuestionReceivedTask.onEnableClick.RemoveListener(OnQuestionReceivedTaskClick);
            GameButton_GoReceivedTask.onEnableClick.RemoveListener(OnGoReceivedTaskClick);


            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGveTaskView", UpdatePlayerTask);
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGveTaskList", UpdateTaskData);
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGveAllianceScoreSlider", UpdateAllianceScoreSlider);
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGve", UpdateWindowView);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateMainView", UpdateMainView);
            NotificationManager.Instance.Remove("ApplicationCMD_SetPlayerScoreBox", SetPlayerScoreBox);

            NotificationManager.Instance.Remove("ApplicationCMD_UpdateEndTaskData", UpdateEndTaskData);

            NotificationManager.Instance.Remove("ApplicationCMD_UpdateRankData", UpdateRankData);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateAlliacneRankData", UpdateAlliacneRankData);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateMyRankData", UpdateMyRank);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateMyAlliacneRankData", UpdateMyAllianceRank);
            
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateAwardData", UpdateAwardData);
            Singleton<RedDotManager>.Instance.RemovePoint(606, AllianceGveRedDot);
        }

        /// <summary>
        /// 数据统一加载
        /// </summary>
        void OpenData()
        {
            // Activity info is re-requested only while the event is not marked ended, and at most
            // once per 10 timestamp units. With timeStamp 100, an open at 105 sends nothing and an
            // open at 111 sends and stores 111.
            if (HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd != true)
            {
                if(Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStamp > 10)
                {
                    HotSingleton<AllianceGveModel>.Instance.timeStamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                }
            }

            if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null)
            {
                // The task is taken from the cached model state. Any reply to the request above
                // arrives later through a notification.
                m_PlayerTaskInfo = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask;
            }
            
            // The score list is rebuilt for the current task type and sorted by star. Entries with
            // stars 3, 1 and 2 end up ordered 1, 2, 3 for the help tip's format arguments.
            confTaskScoreList.Clear();
            if (m_PlayerTaskInfo != null)
            {
                confAllianceActivitiesTask = ConfAllianceActivitiesTask.Get(m_PlayerTaskInfo.taskSn);
                
                if (confAllianceActivitiesTask != null)
                {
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
            // Baseline for the stage animation: stages achieved at load time count as already
            // shown.
            m_CurStageLevel = HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount;
            // Only three statuses get countdown text, and only when info exists and the activity
            // is not closed. For any other case Text_Time keeps its last text.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != ActivityClosedErrorCode && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.InGveProcess)
            {
                _timeDesc = LanguageManager.Instance.GetLanguageText("alliance_activities_end_time");
                // statusEndTime is divided by 1000 to match CurrentTimestamp's scale. End 500000
                // with now 410 gives 500 - 410 = 90 seconds.
                int seconds = (int)(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.statusEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                Text_Time.text = "";
                Text_Time.text = string.Format(_timeDesc, TimeHelper.ToTimeText4(seconds));
            }
            else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != ActivityClosedErrorCode && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending)
            {
                _timeDesc = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
                Text_Time.text = "";
                Text_Time.text = _timeDesc;
            }
            else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != ActivityClosedErrorCode && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
            {
                _timeDesc = LanguageManager.Instance.GetLanguageText("alliance_activities_award_time");
                int seconds = (int)(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.statusEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                Text_Time.text = "";
                Text_Time.text = string.Format(_timeDesc, TimeHelper.ToTimeText4(seconds));
            }
            //联盟信息
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)//玩家已经加入联盟
            {
                // GveLevelName reads _allianceGveInfo whenever the player has an alliance, so this
                // code expects activity info to be loaded by then.
                GveLevelName = GetGveLevelName((int)HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.GveLevel);
            }
            
        }

        /// <summary>
        /// 定时器
        /// </summary>
        void OnUpdate()
        {
            // Work runs on one frame in 30. At 60 frames per second, the countdowns and expiry
            // checks update about twice a second.
            if (Time.frameCount % 30 != 0) return;
            SetGveActivityEndTime();

            // The task timer ticks only during the activity, while a task is held and not yet
            // ready to submit. A finished task keeps its hidden timer frozen.
            if (IsUpdateMyTaskTime && m_PlayerTaskInfo != null && !IsCanSubmitTask)
            {
                SetPlayerTaskEndTime();
            }
        }
        void SetGveActivityEndTime()
        {
            // While the activity is open and its current status end has not passed, this only
            // rewrites the countdown. Settlement shows the plain status text instead of a
            // formatted time.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != ActivityClosedErrorCode)
            {
                long exp = HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.statusEndTime / 1000;
                int CountDownSec = (int)(exp - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                if (CountDownSec >= 0)
                {
                    if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending)
                    {
                        Text_Time.text = _timeDesc;
                    }
                    else
                    {
                        Text_Time.text = string.Format(_timeDesc, TimeHelper.ToTimeText4(CountDownSec));
                    }
                }
                else
                {
                    // Once the end time has passed, nothing happens unless AllianceGveSwitch is
                    // on. In that case the text keeps its last value.
                    if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                    {
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.InGveProcess)
                        {
                            // When the in-progress period expires, fresh activity info is
                            // requested at most once per 50 timestamp units. With the last change
                            // at 1000, a tick at 1030 waits and one at 1051 sends.
                            if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStatusChangeStamp > 50)
                            {
                                HotSingleton<AllianceGveModel>.Instance.timeStatusChangeStamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                            }
                            return;
                        }
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending)
                        {
                            if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStatusChangeStamp > 50)
                            {
                                HotSingleton<AllianceGveModel>.Instance.timeStatusChangeStamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                            }
                            return;
                        }
                        // When the award period expires, the event is marked ended, which also
                        // stops OpenData's requests, and the window is hidden.
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
                        {
                            HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd = true;
                            WindowMemoryManager.HideWindow(HotWindowType.Window_AllianceGve);
                            return;
                        }
                    }
                }
            }
            else
            {
                // Missing activity info or the closed error code ends the event at once and hides
                // the window.
                HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd = true;
                WindowMemoryManager.HideWindow(HotWindowType.Window_AllianceGve);
            }
        }

        void UpdateWindowView()
        {
            // OpenData must run first because UpdateMainView shows the GveLevelName and the timers
            // use the _timeDesc that it refreshes.
            OpenData();
            UpdateMainView();
            UpdateAllianceStatusView();
        }

        void UpdateAllianceStatusView()
        {
            // Ineligible players get only the no-join tip: too low a level, outside activity time,
            // an alliance without its master, or no alliance (Id 0). This same four-way test gates
            // every list row and request in the class.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                IsUpdateMyTaskTime = false;
                SetTransVisiable(Rect_Tasks, false);
                SetTransVisiable(Rect_PlayerRank, false);
                SetTransVisiable(Rect_AllianceRank, false);
                SetTransVisiable(Rect_Awards, false);
                SetTransVisiable(Rect_EndReward, false);
                SetTransVisiable(Rect_NoJoinTips, true);
                string noJoinTip = "";
                // The first matching condition picks the tip. The two time and level codes and the
                // no-alliance case share eligible1, and the master case uses eligible2.
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel)
                {
                    noJoinTip = LanguageManager.Instance.GetLanguageText("alliance_activities_not_eligible1");
                }
                else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime)
                {
                    noJoinTip = LanguageManager.Instance.GetLanguageText("alliance_activities_not_eligible1");
                }
                else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster)
                {
                    noJoinTip = LanguageManager.Instance.GetLanguageText("alliance_activities_not_eligible2");
                }
                else if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
                {
                    noJoinTip = LanguageManager.Instance.GetLanguageText("alliance_activities_not_eligible1");
                }
                Text_NoJoinTips.text = noJoinTip;
            }
            else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.InGveProcess)
            {
                // During the activity the countdown and task panel are enabled. UpdateView fills
                // scores, the task and the score box before UpdateMenuState places the panels.
                IsUpdateMyTaskTime = true;
                SetTransVisiable(Rect_EndReward, false);
                SetTransVisiable(Rect_NoJoinTips, false);
                UpdateView();
            }
            else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending || HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
            {
                // In settlement or award stage the task panel is pushed away. UpdateMenuState then
                // shows the end reward panel on menu 1.
                IsUpdateMyTaskTime = false;
                SetTransVisiable(Rect_Tasks, false);
                SetTransVisiable(Rect_NoJoinTips, false);
            }

            UpdateMenuState();
        }


        void UpdatePlayerTask()
        {
            // This repeats OpenData's task lookup without OpenData's null check on
            // _allianceGveInfo, then refreshes the header and the task area.
            m_PlayerTaskInfo = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask;
            confTaskScoreList.Clear();
            if (m_PlayerTaskInfo != null)
            {
                confAllianceActivitiesTask = ConfAllianceActivitiesTask.Get(m_PlayerTaskInfo.taskSn);

                if (confAllianceActivitiesTask != null)
                {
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
            UpdateMainView();
            UpdateView();
        }

        void UpdateMainView()
        {
            // The gem count is refreshed on every main view update, in addition to its own token
            // notification.
            InitTokenUI();
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                Rect_PveEnergy.gameObject.SetActive(false);
            }
            else
            {
                Rect_PveEnergy.gameObject.SetActive(true);
                // Shows current energy over MaxEnergy, for example "12/30". The object is hidden
                // entirely for ineligible players.
                Text_PveEnergy.text = string.Format("{0}/{1}", HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanEnergy, MaxEnergy);
            }

            Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_name");

            Text_TitleAllianceName.text = LanguageManager.Instance.GetLanguageText("alliance_creat_panel_desc_003");
            Text_TitleAllianceGveLevel.text = LanguageManager.Instance.GetLanguageText("alliance_activities_rank");
            Text_TitleAlliancePeopleNum.text = LanguageManager.Instance.GetLanguageText("alliance_activities_people");

            // Alliance name, level and member count fall back to "-" together whenever the
            // alliance name is empty.
            if (string.IsNullOrEmpty(Singleton<AllianceModel>.Instance.MyAllianceInfo.Name))
            {
                Text_AllianceName.text = "-";
                Text_AllianceGveLevel.text = "-";
                Text_AlliancePeopleNum.text = "-";
            }
            else
            {
                Text_AllianceName.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                Text_AllianceGveLevel.text = GveLevelName;
                Text_AlliancePeopleNum.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.CurMemberNum.ToString();
            }
        }


        void UpdateView()
        {
           
            // This method expects _allianceGveInfo to be set. It is reached only from the
            // in-progress branch and from UpdatePlayerTask.
            Text_TitlePlayerScore.text = LanguageManager.Instance.GetLanguageText("alliance_activities_my_point");
            Text_PlayerScore.text = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanScore.ToString();
            SetAllianceScore();

            SetTaskView();
            SetPlayerScoreBox();
        }

        void SetPlayerScoreBox()
        {
            if(HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null)
            {
                var playerScore = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanScore;
                // boxNum is how many score boxes the player's score can claim. 0 hides the glow, 1
                // shows the glow with no label, and 3 shows the glow with "x3".
                var boxNum = HotSingleton<AllianceGveModel>.Instance.GetGveCanGetBoxNum(playerScore);
                Effect_ScoreBox.SetActive(boxNum > 0);
                if(boxNum > 1)
                {
                    Text_ScoreBoxCanGetNum.text = string.Format("x{0}", boxNum);
                }
                else
                {
                    Text_ScoreBoxCanGetNum.text = "";
                }
            }
            else
            {
                Effect_ScoreBox.SetActive(false);
                Text_ScoreBoxCanGetNum.text = "";
            }
        }
        void SetTaskView()
        {
            // With no task held, only the idle placeholder and its texts are shown.
            // IsCanSubmitTask is cleared so a stale completed state cannot stop the countdown
            // logic.
            if (m_PlayerTaskInfo == null)
            {
                IsCanSubmitTask = false;
                Rect_Received.gameObject.SetActive(false);
                Rect_TaskScore.gameObject.SetActive(false);
                Rect_TaskTime.gameObject.SetActive(false);
                Image_ReceivedTaskIcon.gameObject.SetActive(false);
                GameButton_DeleteReceivedTask.gameObject.SetActive(false);
                GameButton_QuestionReceivedTask.gameObject.SetActive(false);

                Rect_Idle.gameObject.SetActive(true);
                Text_IdleTaskTitle.gameObject.SetActive(true);
                Text_IdleTaskTitle.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_null");
                Text_IdleTaskDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_idle");
                return;
            }
            Rect_Idle.gameObject.SetActive(false);
            Text_IdleTaskTitle.gameObject.SetActive(false);
            Rect_Received.gameObject.SetActive(true);
            Rect_TaskScore.gameObject.SetActive(true);
            Rect_TaskTime.gameObject.SetActive(true);
            Image_ReceivedTaskIcon.gameObject.SetActive(true);
            GameButton_DeleteReceivedTask.gameObject.SetActive(true);
            GameButton_QuestionReceivedTask.gameObject.SetActive(true);

            Text_ReceivedTaskScore.text = confAllianceActivitiesTask.taskPoint.ToString();
            // If the mission icon is missing, a head icon with the same name is tried and an error
            // is logged. Both icon types are recorded in m_needUnload.
            Image_ReceivedTaskIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Act_Mission, confAllianceActivitiesTask.taskIcon, null);
            m_needUnload.AddUnloadSprite(IconType.Act_Mission);
            if (Image_ReceivedTaskIcon.sprite == null)
            {
                Image_ReceivedTaskIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeadIcon, confAllianceActivitiesTask.taskIcon, null);
                m_needUnload.AddUnloadSprite(IconType.HeadIcon);
                LogUtil.LogError(string.Format("<color=#ff0000>{0}</color>", "任务图标为空，IconName: " + confAllianceActivitiesTask.taskIcon));
            }

            // taskParam2 of 0 formats the description with the count alone. Otherwise taskParam2
            // is an item sn whose name is the first argument and the count the second; an unknown
            // item falls back to the count alone plus an error log.
            if (confAllianceActivitiesTask.taskParam2 == 0)
            {
                Text_ReceivedTaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc), confAllianceActivitiesTask.taskParam1);
            }
            else
            { 
                var confItem = ConfItem.Get(confAllianceActivitiesTask.taskParam2);
                if (confItem != null)
                {
                    var itemName = LanguageManager.Instance.GetLanguageText(confItem.name);
                    Text_ReceivedTaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc), itemName, confAllianceActivitiesTask.taskParam1);
                }
                else
                {
                    Text_ReceivedTaskDesc.text = string.Format(LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.taskDesc), confAllianceActivitiesTask.taskParam1);
                    LogUtil.LogError(string.Format("<color=#ff0000>{0}</color>", "制造任务，道具不存在，ItemSn: " + confAllianceActivitiesTask.taskParam2));
                }

            }

            var resultCount = m_PlayerTaskInfo.taskCount;
            // Integer division makes this true exactly when taskCount reaches taskParam1. With a
            // target of 5, a count of 7 gives 7/5 = 1 and counts as complete, while a count of 3
            // gives 0.
            if (resultCount / confAllianceActivitiesTask.taskParam1 >= 1)
            {
                // A count past the target is capped in the text, so 7 of 5 reads "5/5" with a full
                // bar.
                Text_ReceivedTaskProgress.text = string.Format("{0}/{1}", confAllianceActivitiesTask.taskParam1, confAllianceActivitiesTask.taskParam1);
                UIImageSlider_Progress.SetData(1f);
                IsCanSubmitTask = true;


                Rect_TaskTime.gameObject.SetActive(false);
                GameButton_DeleteReceivedTask.gameObject.SetActive(false);
                GameButton_GoReceivedTask.gameObject.SetActive(false);
                GameButton_SubmitReceivedTask.gameObject.SetActive(true);
            }
            else
            {
                Text_ReceivedTaskProgress.text = string.Format("{0}/{1}", resultCount, confAllianceActivitiesTask.taskParam1);
                // Partial progress shows the raw count and its ratio. A count of 3 out of 5 reads
                // "3/5" with the bar at 0.6.
                UIImageSlider_Progress.SetData((float)resultCount / (float)confAllianceActivitiesTask.taskParam1);
                IsCanSubmitTask = false;
                GameButton_SubmitReceivedTask.gameObject.SetActive(false);
                Rect_TaskTime.gameObject.SetActive(true);
                GameButton_DeleteReceivedTask.gameObject.SetActive(true);
                GameButton_GoReceivedTask.gameObject.SetActive(true);
            }

            
        }


        /// <summary>
        /// 更新星石显示
        /// </summary>
        void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        void SetAllianceScore()
        {
            Text_TitleAllianceScore.text = LanguageManager.Instance.GetLanguageText("alliance_tips_title_001");
            Text_TaskStageLevel.text = HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount.ToString();
            // The bar shows score over the next stage's threshold, for example 300/500 = 0.6. A
            // score above the threshold pins it at 1, and Stop halts any running animation.
            var score = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.AllianceScore;
            var maxScore = HotSingleton<AllianceGveModel>.Instance.GetNextStageLevelScore();
            Text_AllianceScore.text = string.Format("{0}/{1}", score, maxScore);
            if (score > maxScore)
            {
                Slider_AllianceScore.value = 1;
            }
            else
            {
                Slider_AllianceScore.value = (float)score / (float)maxScore;
            }
            SliderProgress_AllianceScore.Stop();
            
        }

        void UpdateAllianceScoreSlider()
        {
            // The point-flight effect from the submit button to the score icon plays once per
            // submit, since the flag is cleared right after.
            if (this.m_IsScorePlay == true)
            {
                SubmitScorePlay(GameButton_SubmitReceivedTask.transform.position, Image_AllianceScoreIcon.transform.position);
                this.m_IsScorePlay = false;
            }
    

            var score = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.AllianceScore;
            var maxScore = HotSingleton<AllianceGveModel>.Instance.GetNextStageLevelScore();

            // At or below the next threshold, the bar animates through the stages crossed since
            // m_CurStageLevel. Above it, the bar is set straight to full in the else branch.
            if (score <= maxScore)
            {
                // level is how many stages were achieved since the last animation. If
                // m_CurStageLevel is 2 and 4 are now achieved, level is 2.
                int level = HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount - m_CurStageLevel;
                List<int> NumList = new();
                List<int> MaxNumList = new();
                List<int> StartNumList = new();
                ConfAllianceActivitiesStage curStage = HotSingleton<AllianceGveModel>.Instance.GetNextStageLevelInfo(m_CurStageLevel + 1);
                
                if(curStage != null)
                {
                    // The first segment fills stage m_CurStageLevel+1. Its end is that stage's
                    // alliancePoint if it was crossed, or else the current score.
                    if(level > 0)
                    {
                        MaxNumList.Add(curStage.alliancePoint);
                    }
                    else
                    {
                        MaxNumList.Add(score);
                    }
                    StartNumList.Add(curStage.alliancePoint);
                } 

                // Each crossed stage adds one segment, and only the last ends at the live score.
                // From 2 to 4 achieved with score 900, stages 4 and 5 are looked up, giving ends
                // [p3, p4, 900], starts [p3, p4, p5] and stage numbers [3, 4].
                for (int i = 0; i < level; i++)
                {
                    int nextStageIndex = m_CurStageLevel + 1 + (i + 1);
                    
                    var stageInfo = HotSingleton<AllianceGveModel>.Instance.GetNextStageLevelInfo(nextStageIndex);
                    if (stageInfo != null)
                    {
                        if(i == level - 1)
                        {
                            MaxNumList.Add(score);
                        }
                        else
                        {
                            MaxNumList.Add(stageInfo.alliancePoint);
                        }
                        StartNumList.Add(stageInfo.alliancePoint);
                        var index = nextStageIndex - 1;
                        NumList.Add(index);
                    }
                }
                // Submitted points are passed to Play only when no stage was crossed. A crossing
                // run passes 0 instead.
                if(NumList.Count > 0)
                {
                    SliderProgress_AllianceScore.Play(MaxNumList, StartNumList, NumList, 0);
                }
                else
                {
                    SliderProgress_AllianceScore.Play(MaxNumList, StartNumList, NumList, m_SubmitTaskScore);
                }
                
                // The baseline moves to the current count, so repeated notifications without new
                // stages replay only the current segment.
                m_CurStageLevel = HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount;
            }
            else
            {
                Text_TaskStageLevel.text = HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount.ToString();
                Text_AllianceScore.text = string.Format("{0}/{1}", score, maxScore);
                Slider_AllianceScore.value = 1;
                SliderProgress_AllianceScore.Stop();
            }
        }

        void SubmitScorePlay(Vector3 startValue, Vector3 endValue)
        {
            // Plays the resource harvest effect between two world positions with a fixed icon and
            // a count of 10. Both callbacks are empty.
            Singleton<ResourceHarvestManager>.Instance.Play(startValue, endValue, IconType.Result, "Ui_mobilization_frame_008", 10, () => { }, () => { });
        }

        /// <summary>
        /// 更新菜单状态
        /// </summary>
        void UpdateMenuState()
        {
            SetMenuState(m_MenuIndex);
        }

        /// <summary>
        /// Shows or hides a panel by moving its RectTransform x between 0 and unVisiablePosx. The
        /// GameObject stays active. Objects without a RectTransform, or a null object, are ignored.
        /// </summary>
        public void SetTransVisiable(GameObject obj, bool isVisable)
        {
            if (obj != null)
            {
                var targetRect = obj.GetComponent<RectTransform>();
                if (targetRect != null)
                {
                    if (isVisable)
                    {
                        targetRect.localPosition = new Vector3(0, targetRect.localPosition.y, 0);
                    }
                    else
                    {
                        targetRect.localPosition = new Vector3(unVisiablePosx, targetRect.localPosition.y, 0);
                    }
                }
            }
        }

        void SetMenuState(int menuIndex)
        {
            m_MenuIndex = menuIndex;
            Toggle_MenuItem1.isOn = (m_MenuIndex == 1);
            Toggle_MenuItem2.isOn = (m_MenuIndex == 2);
            Toggle_MenuItem3.isOn = (m_MenuIndex == 3);
            Toggle_MenuItem4.isOn = (m_MenuIndex == 4);

            // Help shows on tab 4 in every state and needs no data load.
            SetTransVisiable(Rect_Help, m_MenuIndex == 4);

            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                // Ineligible players see the no-join tip on tabs 1 to 3 and nothing else. No data
                // is loaded for them.
                SetTransVisiable(Rect_NoJoinTips, m_MenuIndex == 1 || m_MenuIndex == 2 || m_MenuIndex == 3);
            }
            else
            {
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.InGveProcess)
                {
                    // During the activity, tab 1 shows tasks, tab 2 the personal board with the
                    // rank menu, and tab 3 awards. The alliance board joins tab 2 only when
                    // m_RnakState is 2.
                    SetTransVisiable(Rect_Tasks, m_MenuIndex == 1);
                    SetTransVisiable(Rect_PlayerRank, m_MenuIndex == 2);
                    Toggle_RankMenu.SetActive(m_MenuIndex == 2);

                    SetTransVisiable(Rect_AllianceRank, m_MenuIndex == 2 && m_RnakState == 2);
                    
                    
                    SetTransVisiable(Rect_Awards, m_MenuIndex == 3);
                    // Tab content is loaded only after its panel is positioned. Statuses outside
                    // these two branches show no content panel.
                    UpdateShowData();
                }
                else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending || HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
                {
                    // After the activity, tab 1 shows the end reward panel instead of tasks. The
                    // other tabs keep the same layout.
                    SetTransVisiable(Rect_EndReward, m_MenuIndex == 1);
                    SetTransVisiable(Rect_PlayerRank, m_MenuIndex == 2);
                    Toggle_RankMenu.SetActive(m_MenuIndex == 2);
                    SetTransVisiable(Rect_AllianceRank, m_MenuIndex == 2 && m_RnakState == 2);
                    SetTransVisiable(Rect_Awards, m_MenuIndex == 3);
                    UpdateShowData();
                }
            }
        }
        void UpdateRankState(int state)
        {
            m_RnakState = state;
            Toggle_PlayerRank.isOn = (m_RnakState == 1);
            Toggle_AllianceRank.isOn = (m_RnakState == 2);
        
            // State 1 shows the personal board and its footer, and state 2 the alliance board and
            // its footer. Each state reloads its list and footer from cached model data.
            if (m_RnakState == 1)
            {
                SetTransVisiable(Rect_PlayerRank, true);
                SetTransVisiable(Rect_AllianceRank, false);
                UpdateRankData();
                UpdateMyRank();
            }
            else if (m_RnakState == 2)
            {
                SetTransVisiable(Rect_PlayerRank, false);
                SetTransVisiable(Rect_AllianceRank, true);
                UpdateAlliacneRankData();
                UpdateMyAllianceRank();
            }
        }
        /// <summary>
        /// 根据菜单索引显示不同的数据
        /// </summary>
        void UpdateShowData()
        {
            // Tab 4 loads nothing. Tab 2 requests fresh rankings and then always resets to the
            // personal board through UpdateRankState(1), whatever m_RnakState held before.
            switch (m_MenuIndex)
            {
                case 1:
                    if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.InGveProcess)
                    {
                        UpdateTaskData();
                    }
                    else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending || HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
                    {
                        UpdateEndTaskData();
                    }
                    break;
                case 2:
                    {
                        ReQuestRanking();
                        UpdateRankState(1);
                    }
                    break;
                case 3:
                    { 
                        // Reward ranking is requested, then the award list redraws from config,
                        // which does not wait for the reply.
                        ReQuestRewardRanking();
                        UpdateAwardData();
                    }
                    break;
            }
        }

        void UpdateMyRank()
        {
            if(HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo != null)
            {
                // The linear scan keeps the last row whose humanId matches the player. The rank is
                // its 1-based position, so the fourth row gives rank 4.
                for (int i = 0; i< HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos.Count; i++)
                {
                    if(HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos[i].humanId == PlayerModel.Instance.ID)
                    {
                        m_PlayerRankInfo = HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos[i];
                        m_CurMyRanking = i+1;
                    }
                }
            }

            if (m_PlayerRankInfo != null)
            {
                Text_MyRank.text = string.Format("{0}", m_CurMyRanking);
           
                MyRankAvatar.SetItemData(new AvatarItem.Param
                {
                    AvatarInfo = m_PlayerRankInfo.avatarInfo,
                    ImageId = m_PlayerRankInfo.imageId,
                    MedalLevel = CommonUtil.CalculateMedalLv(m_PlayerRankInfo.medal),
                    PlayerLevel = m_PlayerRankInfo.level
                });

                Text_MyRankName.text = CommonUtil.FilterFontSizeTag(m_PlayerRankInfo.name, true);
                Text_MyRankScore.text = string.Format("{0}", m_PlayerRankInfo.score.ToString("N0"));
                // Task count is shown over MaxEnergy, for example "8/30", matching the denominator
                // used in the rank rows.
                Text_MyRankTaskCount.text = string.Format("{0}/{1}", m_PlayerRankInfo.taskCount, MaxEnergy);
            }
        }

        void UpdateMyAllianceRank()
        {

            if (HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo != null)
            {
                // The alliance's own row and rank come from the global rank reply. A missing reply
                // keeps the previous values.
                m_MyAllianceRankInfo = HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.myLeagueRankInfo;
                m_CurMyAllianceRanking = (int)HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.myLeagueRank;
            }

            if (m_MyAllianceRankInfo != null)
            {
                // Negative ranks are shown as 0.
                if(m_CurMyAllianceRanking < 0)
                {
                    m_CurMyAllianceRanking = 0;
                }
                Text_AllianceRank.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("alliance_activities_alliance_ranking"), m_CurMyAllianceRanking);

                // Three-digit ranks shrink the font, so 99 renders at 80 and 100 at 60.
                if(m_CurMyAllianceRanking >= 100)
                {
                    Text_AllianceRank.fontSize = 60;
                }
                else
                {
                    Text_AllianceRank.fontSize = 80;
                }
                Text_AllianceRankName.text = CommonUtil.FilterFontSizeTag(m_MyAllianceRankInfo.leagueName, false);
                // Name length picks the font: over 20 characters gives 30, 16 to 20 gives 40, and
                // 15 or fewer gives 45.
                if(m_MyAllianceRankInfo.leagueName.Length > 20)
                {
                    Text_AllianceRankName.fontSize = 30;
                }
                else if (m_MyAllianceRankInfo.leagueName.Length > 15)
                {
                    Text_AllianceRankName.fontSize = 40;
                }
                else
                {
                    Text_AllianceRankName.fontSize = 45;
                }
                // Sizing uses the formatted leader line: over 24 characters gives 25, 21 to 24
                // gives 30, and 20 or fewer gives 35.
                string leaderText = LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(m_MyAllianceRankInfo.masterName, true));
                if (leaderText.Length > 24)
                {
                    Text_AllianceRankLeader.fontSize = 25;
                }
                else if (leaderText.Length > 20)
                {
                    Text_AllianceRankLeader.fontSize = 30;
                }
                else
                {
                    Text_AllianceRankLeader.fontSize = 35;
                }
                Text_AllianceRankLeader.text = LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(m_MyAllianceRankInfo.masterName, true));

                // Listeners are cleared first because this method runs on every notification, and
                // the button would otherwise open the info window once per past call. The lambda
                // reads m_MyAllianceRankInfo at click time.
                GameButton_ViewAlliance.onEnableClick.RemoveAllListeners();
                GameButton_ViewAlliance.onEnableClick.AddListener(() =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param()
                    {
                        AllianceId = m_MyAllianceRankInfo.leagueId,
                        AllianceInfoType = AllianceInfoType.None
                    });
                });
                // The banner and background icons are applied, and their icon types are recorded
                // in m_needUnload.
                var iconType = CommonUtil.SetAllianceIcon(Image_AllianceRankIcon, m_MyAllianceRankInfo.banner);
                CommonUtil.SetAllianceIconBg(Image_AllianceRankIconBg, m_MyAllianceRankInfo.bannerBackgroud);
                m_needUnload.AddUnloadSprite(iconType);
                m_needUnload.AddUnloadSprite(IconType.BlackBGItem);
            }
        }

        void SetPlayerTaskEndTime()
        {
            // End time is divided by 1000 to match the timestamp scale. An end of 700000 with now
            // 640 leaves 60 seconds.
            int CountDownSec = (int)(m_PlayerTaskInfo.taskEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
            if (CountDownSec >= 0)
            {
                Text_TaskRefreshTime.text = TimeHelper.ToTimeText4(CountDownSec);
            }
            else
            {
                //刷新任务
                HotSingleton<AllianceGveModel>.Instance.ClearPlayerTaskData();
            }
        }

        void UpdateEndTaskData()
        {
            if(HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null)
            {
                var playerScore = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanScore;
                // The same box-count rule as SetPlayerScoreBox drives the end panel's glow and
                // "xN" label.
                var boxNum = HotSingleton<AllianceGveModel>.Instance.GetGveCanGetBoxNum(playerScore);
                Effect_EndScoreBox.SetActive(boxNum > 0);
                if (boxNum > 1)
                {
                    Text_EndScoreBoxCanGetNum.text = string.Format("x{0}", boxNum);
                }
                else
                {
                    Text_EndScoreBoxCanGetNum.text = "";
                }
            }
            else
            {
                Effect_EndScoreBox.SetActive(false);
                Text_EndScoreBoxCanGetNum.text = "";
            }

            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null)
            {
                // The take button is disabled with a processing label during settlement. It is
                // enabled in the award stage.
                if(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveSettlementPending)
                {
                    GameButton_EndStageBoxTake.SetButtonEnable(false);
                    Text_EndStageBoxTake.text = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
                }
                else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == (int)GveStatus.GveAwardStage)
                {
                    GameButton_EndStageBoxTake.SetButtonEnable(true);
                    Text_EndStageBoxTake.text = LanguageManager.Instance.GetLanguageText("ui_battlepass_challenges_task_complete_btn");
                }
            }

            Text_EndScoreBoxDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_titile1");

            // All five slots are reset to hidden labels and the white colour before one is marked,
            // so a previously marked slot never stays marked.
            Text_EndCurLevelOne.gameObject.SetActive(false);
            Text_EndCurLevelTwo.gameObject.SetActive(false);
            Text_EndCurLevelThree.gameObject.SetActive(false);
            Text_EndCurLevelFour.gameObject.SetActive(false);
            Text_EndCurLevelFive.gameObject.SetActive(false);
            Image_EndStageLevelOne.color = _color32One;
            Image_EndStageLevelTwo.color = _color32One;
            Image_EndStageLevelThree.color = _color32One;
            Image_EndStageLevelFour.color = _color32One;
            Image_EndStageLevelFive.color = _color32One;
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null)
            {
                // lastGveLevel maps in reverse, 1 to slot Five through 5 to slot One, matching
                // GetGveLevelName. Level 5 thus marks the slot labelled rank_name1 and tints it
                // with the fixed colour. Other values mark nothing.
                switch (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.lastGveLevel)
                {
                    case 1:
                        Text_EndCurLevelFive.gameObject.SetActive(true);
                        Text_EndCurLevelFive.text = LanguageManager.Instance.GetLanguageText("alliance_activities_current");
                        Image_EndStageLevelFive.color = new Color32(206,136,26,255);
                        break;
                    case 2:
                        Text_EndCurLevelFour.gameObject.SetActive(true);
                        Text_EndCurLevelFour.text = LanguageManager.Instance.GetLanguageText("alliance_activities_current");
                        Image_EndStageLevelFour.color = new Color32(206, 136, 26, 255);
                        break;
                    case 3:
                        Text_EndCurLevelThree.gameObject.SetActive(true);
                        Text_EndCurLevelThree.text = LanguageManager.Instance.GetLanguageText("alliance_activities_current");
                        Image_EndStageLevelThree.color = new Color32(206, 136, 26, 255);
                        break;
                    case 4:
                        Text_EndCurLevelTwo.gameObject.SetActive(true);
                        Text_EndCurLevelTwo.text = LanguageManager.Instance.GetLanguageText("alliance_activities_current");
                        Image_EndStageLevelTwo.color = new Color32(206, 136, 26, 255);
                        break;
                    case 5:
                        Text_EndCurLevelOne.gameObject.SetActive(true);
                        Text_EndCurLevelOne.text = LanguageManager.Instance.GetLanguageText("alliance_activities_current");
                        Image_EndStageLevelOne.color = new Color32(206, 136, 26, 255);
                        break;
                }
            }
            Text_EndStageLevelOne.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name1");
            Text_EndStageLevelTwo.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name2");
            Text_EndStageLevelThree.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name3");
            Text_EndStageLevelFour.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name4");
            Text_EndStageLevelFive.text = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name5");
        }

        void UpdateTaskData(object isMovePanel = null)
        {
            // The task list is taken from the model when activity info exists. Otherwise the
            // previous list is kept.
            if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null)
            {
                m_DGveActivityInfos = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mGveLeagueTasks;
            }


            if (m_DGveActivityInfos != null)
            {
                LineItemCount = 0;
                // Rows are the ceiling of tasks divided by 3. 7 tasks give 7/3 + 1 = 3 rows, and 6
                // tasks give exactly 2.
                if(m_DGveActivityInfos.Count%3 == 0)
                {
                    LineItemCount = m_DGveActivityInfos.Count / 3;
                }
                else
                {
                    LineItemCount = m_DGveActivityInfos.Count / 3 + 1;
                }

                // The count is set and then the shown rows are refreshed, so rows whose index did
                // not change still redraw with the new task data.
                LoopListView_Tasks.SetListItemCount(LineItemCount, true);
                LoopListView_Tasks.RefreshAllShownItem();
                
            }
        }

        LoopListViewItem2 OnTasksItemByIndex(LoopListView2 listView, int index)
        {
      
            if (index < 0 || m_DGveActivityInfos == null || index >= LineItemCount)
            {
                return null;
            }
            // The eligibility test runs here, not in InitData. A player who loses
            // eligibility while the list is still set up gets no rows, because the task data no
            // longer applies to them.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                return null;
            }

            LoopListViewItem2 item = null;

            // Each row comes from the "TaskPosItem" prefab, and its AllianceGveTaskPosItem holds
            // three task slots.
            item = listView.NewListViewItem("TaskPosItem");
            var taskPosItem = AllianceGveTaskPosItem.GetByComponent(item.gameObject);

            // Row r covers tasks r*3 to r*3+2. With 7 tasks, row 2 covers 6, 7 and 8, showing slot
            // 0 and hiding slots 1 and 2.
            for (int i = 0; i < 3; i++)
            {
                int curIndex = index * 3 + i;
                if (curIndex >= m_DGveActivityInfos.Count)
                {
                    taskPosItem.TaskItems[i].gameObject.SetActive(false);
                    continue;
                }
                var taskPosLast = taskPosItem.TaskItems[i];
                taskPosLast.gameObject.SetActive(true);
                var data = m_DGveActivityInfos[curIndex];
                taskPosLast.SetData(data, curIndex);
                taskPosItem.TaskItems[i].gameObject.SetActive(true);
            }

            return item;
        }
        void UpdateRankData()
        {
            if (HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo != null)
            {
                int count = HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos.Count;
                // With an unchanged count only the visible rows redraw. A changed count resets the
                // list size, and in both cases the view scrolls back to the first row.
                if (LoopListView_PlayerRank.ItemTotalCount == count)
                {
                    LoopListView_PlayerRank.RefreshAllShownItem();
                }
                else
                {
                    LoopListView_PlayerRank.SetListItemCount(count, true);
                }
                LoopListView_PlayerRank.MovePanelToItemIndex(0, 0);
            }
        }

        LoopListViewItem2 OnPlayerRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo == null || index >= HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos.Count)
            {
                return null;
            }
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                return null;
            }
            // The viewport mask is off while a row is built and turned back on with a range
            // refresh after the row is filled.
            uiPlayerRankMask.enabled = false;

            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var param = AllianceGvePlayerRankItem.GetByComponent(item.gameObject);
            Material materil = null;
            // The rank is the 1-based index. Ranks 1, 2 and 3 get their own materials, and rank 4
            // and below share fourthMaterial.
            int rank = index + 1;
            if (rank == 1)
            {
                materil = firstMaterial;
            }
            else if (rank == 2)
            {
                materil = secondMaterial;
            }
            else if (rank == 3)
            {
                materil = thirdMaterial;
            }
            else
            {
                materil = fourthMaterial;
            }

            
            var rankInfo = HotSingleton<AllianceGveModel>.Instance.mSCGevLeagueRankInfo.rankInfos[index];
            // Each row's click opens the player info window for that row's humanId as a non-robot.
            param.SetData(rank, rankInfo, materil, MaxEnergy, () => {
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo,
                    new Window_RaidPlayerInfo.Param()
                    {
                        targetId = rankInfo.humanId,
                        isRobot = false,
                    });
            });

            uiPlayerRankMask.enabled = true;
            uiPlayerRankMask.RefreshRange();
            return item;
        }

        void UpdateAlliacneRankData()
        {
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo != null)
            {
                int count = HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.rankInfos.Count;
                // This follows the same rule as the personal board: redraw in place when the count
                // is unchanged, resize otherwise, then scroll to the top.
                if (LoopListView_AllianceRank.ItemTotalCount == count)
                {
                    LoopListView_AllianceRank.RefreshAllShownItem();
                }
                else
                {
                    LoopListView_AllianceRank.SetListItemCount(HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.rankInfos.Count, true);
                }

                LoopListView_AllianceRank.MovePanelToItemIndex(0, 0);
            }
        }

        LoopListViewItem2 OnAllianceRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo == null || index >= HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.rankInfos.Count)
            {
                return null;
            }
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                return null;
            }

            uiAllianceRankMask.enabled = false;

            LoopListViewItem2 item = listView.NewListViewItem("Item");
            // Alliance rows get the same rank and material rule as player rows. Their SetData
            // takes the info first and no energy value.
            var param = AllianceGveAllianceRankItemScript.GetByComponent(item.gameObject);
            Material materil = null;
            int rank = index + 1;
            if (rank == 1)
            {
                materil = firstMaterial;
            }
            else if (rank == 2)
            {
                materil = secondMaterial;
            }
            else if (rank == 3)
            {
                materil = thirdMaterial;
            }
            else
            {
                materil = fourthMaterial;
            }

            var rankInfo = HotSingleton<AllianceGveModel>.Instance.mSCGveGlobalRankInfo.rankInfos[index];
            param.SetData(rankInfo, rank, materil);

            uiAllianceRankMask.enabled = true;
            uiAllianceRankMask.RefreshRange();
            return item;
        }

        void ReQuestRanking()
        {
            // Ranking requests need the feature switch on and an eligible player. Both league and
            // global ranks are then re-requested at most once per 10 timestamp units through
            // timeStampGetRank.
            if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true
                && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.NotEnoughLevel &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.NotInActivityTime &&
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.AllianceNotIncludeMaster &&
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
            {
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStampGetRank > 10)
                {
                    HotSingleton<AllianceGveModel>.Instance.timeStampGetRank = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    HotSingleton<AllianceGveModel>.Instance.CSGveLeagueRankInfo();
                    HotSingleton<AllianceGveModel>.Instance.CSGveGlobalRankInfo();
                }
            }
        }

        void ReQuestRewardRanking()
        {
            if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true
                && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.NotEnoughLevel &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.NotInActivityTime &&
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != (int)CondCheckResultType.AllianceNotIncludeMaster &&
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
            {
                // The reward-rank request uses its own timestamp, so it is throttled separately
                // from the ranking requests.
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStampGetRewardRank > 10)
                {
                   
                    HotSingleton<AllianceGveModel>.Instance.timeStampGetRewardRank = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    HotSingleton<AllianceGveModel>.Instance.CSGveGetReward();
                }
            }
        }

        /// <summary>
        /// 更新是否领取排名奖励
        /// </summary>
        void UpdateAwardData()
        {
            // The award list comes from config alone. An unchanged count redraws in place, and
            // otherwise the count is set.
            if(ListconfAllianceActivitiesRank != null)
            {
                if (LoopListView_Awards.ItemTotalCount == ListconfAllianceActivitiesRank.Count)
                {
                    LoopListView_Awards.RefreshAllShownItem();
                    return;
                }

                LoopListView_Awards.SetListItemCount(ListconfAllianceActivitiesRank.Count, true);
            }
        }

        LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || ListconfAllianceActivitiesRank == null || index >= ListconfAllianceActivitiesRank.Count)
            {
                return null;
            }
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotEnoughLevel ||
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.NotInActivityTime ||
                 HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == (int)CondCheckResultType.AllianceNotIncludeMaster ||
                Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var param = AllianceGveAwardItemScript.GetByComponent(item.gameObject);
            var data = ListconfAllianceActivitiesRank[index];
            // Award rows get a 1-based rank and MaxEnergy. Config entry 0 is rank 1.
            param.SetData(data, (index+1), MaxEnergy);
            return item;
        }

        private string GetGveLevelName(int gveLevel)
        {
            // The level maps in reverse onto the rank name keys, 1 to rank_name5 through 5 to
            // rank_name1. Any other level gives an empty string.
            switch (gveLevel)
            {
                case 1:
                    return LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name5");
                case 2:
                    return LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name4");
                case 3:
                    return LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name3");
                case 4:
                    return LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name2");
                case 5:
                    return LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name1");
            }
            return "";
        }

        private void HideWindow()
        {
            WindowMemoryManager.HideWindow(HotWindowType.Window_AllianceGve);
        }

        

        #region 按钮事件
        void OnCloseClick()
        {
            HideWindow();
        }

        void OnPveEnergyClick()
        {
            // The tip sits 0.7 below the energy button in world units.
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("alliance_activities_physical"),
                LanguageManager.Instance.GetLanguageText("alliance_activities_physical_desc"),
                new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f),
                0.5f);
        }

        void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f),
                0.5f);
        }
        void OnGemAddClick()
        {
            // The gem shop opens through WindowMemoryManager with this window's Data, unlike the
            // reward box, which uses WindowManager directly.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_AllianceGve, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem
            });
        }
        void OnPlayerRankClick()
        {
            // The rank state switches only when the toggle is not already on, so clicking the
            // active board does not reload it.
            if (!Toggle_PlayerRank.isOn)
            {
                UpdateRankState(1);
            }
        }
        void OnAllianceRankClick()
        {
            if (!Toggle_AllianceRank.isOn)
            {
                UpdateRankState(2);
            }
        }
        void OnMenuItemClick1()
        {
            // Each menu handler ignores clicks on the already selected tab. Only a change re-runs
            // SetMenuState and its data load.
            if (!Toggle_MenuItem1.isOn)
            {
                SetMenuState(1);
            }
        }
        void OnMenuItemClick2()
        {
            if (!Toggle_MenuItem2.isOn)
            {
                SetMenuState(2);
            }
        }
        void OnMenuItemClick3()
        {
            if (!Toggle_MenuItem3.isOn)
            {
                SetMenuState(3);
            }
        }
        void OnMenuItemClick4()
        {
            if (!Toggle_MenuItem4.isOn)
            {
                SetMenuState(4);
            }
        }

        void OnStageBoxClick()
        {
            // Stage rewards open only for alliance members with the feature switch on.
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
            {
                WindowMemoryManager.ShowWindow(HotWindowType.Window_AllianceGve, Data, WindowID.WindowID_AllianceGveStageReward, null);
            }
        }

        void OnScoreBoxClick()
        {
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
            {
                WindowManager.ShowWindow(WindowID.Window_AllianceGveReward, null);
            }
        }

        void OnDeleteReceivedTaskClick()
        {
            // Abandoning needs an alliance, a task in the model and the feature switch. The delete
            // message is sent only from the confirm action, and this handler does not update the
            // view itself.
            if(Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask != null)
            {
                if(HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                    {
                        CancelAc = () => { WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize); },
                        NotarizeAc = () =>
                        {
                            var cs = new HotMsg.CSGevDeleteHumanTask
                            {
                                taskSn = m_PlayerTaskInfo.taskSn
                            };
                            HotNet.Send(cs, true);
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("use_item_desc_error_title"),
                        InfoID = LanguageManager.Instance.GetLanguageText("alliance_activities_delete1"),
                        CancelID = "block_player_panel_btn_001",
                        NotarizeID = "block_player_panel_btn_002",
                        OpenType = OpenTwiceNotarizeType.ParamOne,

                    });
                }
               
            }
        }

        void OnSubmitReceivedTaskClick()
        {
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask != null)
            {
                if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                {
                    // The score and animation flag are set before sending, so
                    // UpdateAllianceScoreSlider can use them when its notification arrives.
                    m_SubmitTaskScore = confAllianceActivitiesTask.taskPoint;
                    m_IsScorePlay = true;
                    var cs = new HotMsg.CSGevCommmitHumanTask
                    {
                        taskSn = m_PlayerTaskInfo.taskSn
                    };
                    HotNet.Send(cs, true);
                }
               
            }
        }

        void OnGoReceivedTaskClick()
        {
            if(Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.mPlayerTask != null)
            {
                // Task types 1, 2, 3, 5, 7, 10, 11 and 12 just go home. Windows are closed if
                // already on the home screen, and otherwise JumpManager enters it. Types not
                // listed in any branch do nothing.
                if(confAllianceActivitiesTask.taskType == 1 || confAllianceActivitiesTask.taskType == 2|| confAllianceActivitiesTask.taskType == 3|| confAllianceActivitiesTask.taskType == 5|| confAllianceActivitiesTask.taskType == 7|| confAllianceActivitiesTask.taskType == 10|| confAllianceActivitiesTask.taskType == 11|| confAllianceActivitiesTask.taskType == 12)
                {
                    if(ScreenManager.CurrentScreen == ScreenID.Home)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(true, true);
                    }
                }
                else if(confAllianceActivitiesTask.taskType == 4 || confAllianceActivitiesTask.taskType == 9)
                {
                    WindowManager.HideAllWindow();
                    WindowManager.ShowWindow(WindowID.WindowID_Alliance, new Window_AllianceScript.Param
                    {
                        MenuType = Window_AllianceScript.MenuType.Titans
                    });
                }else if(confAllianceActivitiesTask.taskType == 6)
                {
                    if(ScreenManager.CurrentScreen == ScreenID.Home)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(true, true);
                    }
                    WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param
                    {
                        IsHomeScreenEnter = true
                    });
                }else if(confAllianceActivitiesTask.taskType == 8)
                {
                    WindowManager.HideAllWindow();
                    Singleton<JumpManager>.Instance.EnterMapScreen(true, 0, false);
                }
            }
        }

        void OnQuestionReceivedTaskClick()
        {
            int count = 0;
            if(confTaskScoreList!= null)
            {
                count = confTaskScoreList.Count;
            }
            // With matching score entries, their scores fill the explain text's format slots in
            // star order. Three entries scored 10, 20 and 30 become arguments 0, 1 and 2.
            if(count > 0)
            {
                object[] valueFont = new object[count];
                for (int i = 0; i < count; i++)
                {
                    valueFont[i] = confTaskScoreList[i].score;
                }

                string title = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explainTitle);
                string desc = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explain, valueFont);
                TipManager.Instance.ShowAllianceTip(
                    title,
                    desc,
                    new Vector2(GameButton_QuestionReceivedTask.transform.position.x, GameButton_QuestionReceivedTask.transform.position.y + 0.85f));
            }
            else
            {
                // Without score entries the explain text is shown unformatted. The tip sits 0.85
                // above the question button in world units.
                string title = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explainTitle);
                string desc = LanguageManager.Instance.GetLanguageText(confAllianceActivitiesTask.explain);
                TipManager.Instance.ShowAllianceTip(
                    title,
                    desc,
                    new Vector2(GameButton_QuestionReceivedTask.transform.position.x, GameButton_QuestionReceivedTask.transform.position.y + 0.85f));
            }
        }

        #endregion
        #endregion
    }
}
