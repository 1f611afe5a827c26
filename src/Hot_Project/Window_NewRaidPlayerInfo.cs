/*
 * Shows another player's profile and their three raid teams, opened with a Param that identifies
 * the target. OnData stores the Param and shows the loading panel. OnOpen subscribes to the
 * ApplicationCMD_NewGetOtherPlayerInfo notification and sends CSGetPlayerInfo. When that
 * notification arrives, GetOtherPlayerInfo fills the view from the shared NewOtherPlayerModel
 * singleton, then schedules a timer that swaps the loading panel for the player panel.
 * InitPlayerInfo also overwrites RaidsModel.MatchTeamDic with the three teams, which is shared
 * state outside this window, and OnClose drops the subscription.
 */
using System.Collections.Generic;
using msg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewRaidPlayerInfo : UIWindow
    {
        /// <summary>
        /// Passed in as the window's Data. Its teamId is sent to the server only when
        /// OpenRaidPlayerInfoType is FromeTournamentAttack.
        /// </summary>
        public struct Param
        {
            public long targetId;
            public int teamId;
            public bool isRobot;
            public OpenRaidPlayerInfoType OpenRaidPlayerInfoType;
        }

        //事件变量
        public List<int> OtherTeamPower = new List<int>();

        //start 窗体布局变量-----------------------------------------------------------
        private Param param;

        private DMatchInfo playerData;

        //战队编辑信息面板
        private NewRaidPlayerTeamScrollListSet scrollSet;

        public TextMeshProUGUI Text_TeamInfo;

        /// <summary>
        /// A one-based team index from 1 to 3. OtherTeamPower is read at currentTeamNumber - 1, so
        /// a value outside 1 to 3 throws when the list is indexed.
        /// </summary>
        public int currentTeamNumber;

        public TeamData currentTeamData;

        //关闭按钮
        GameButton GameButton_Close;

        //关闭按钮
        GameButton GameButton_Ok;

        // GameButton_TeamPower
        GameButton GameButton_TeamPower;

        // GameButton_TeamCost
        GameButton GameButton_TeamCost;

        // defense_team
        TextMeshProUGUI teamTitleText;

        // team_power_num
        TextMeshProUGUI teamPowerText;

        // team_empty
        GameObject teamEmpty;

        // 全球排名
        TextMeshProUGUI gbRankText;

        // box_tip
        TextMeshProUGUI boxTipText;

        // 玩家姓名text
        TextMeshProUGUI playerNameText;

        // 玩家联盟名text
        TextMeshProUGUI playerAllianceText;

        // 玩家杯数text
        TextMeshProUGUI playerCupText;

        // 支援cost数量
        TextMeshProUGUI costText;

        // 图标选中背景
        GameObject imageNow;

        // 玩家icon绑定脚本
        AvatarItem avatarItem;

        //加载面板
        GameObject loadingObj;

        //玩家面板
        GameObject playerObj;

        // player_alliance_panel/empty
        GameObject empty;

        // player_alliance_panel/Rect_AllianceInfo
        GameObject Rect_AllianceInfo;

        // player_alliance_panel/Rect_AllianceInfo/Image_AllianceIcon
        Image Image_AllianceIcon;

        // player_alliance_panel/Rect_AllianceInfo/Image_AllianceIcon/Image_Alliance
        Image Image_Alliance;

        // player_alliance_panel/Rect_AllianceInfo/gameButton_View
        GameButton gameButton_View;

        // player_alliance_panel/Rect_AllianceInfo/Text_AllianceName
        TextMeshProUGUI Text_AllianceName;

        // player_alliance_panel/Rect_AllianceInfo/Text_AllianceRank
        TextMeshProUGUI Text_AllianceRank;

        // player_alliance_panel/Rect_AllianceInfo/Text_Joined
        TextMeshProUGUI Text_Joined;

        // player_alliance_panel/Rect_AllianceInfo/Rect_Button
        GameObject Rect_Button;

        //奖杯数字自适应
        MedalNumAutoSize medalNumAutoSize;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            // scrollSet is built once here and reused across opens; InitPlayerInfo opens it on the
            // current team each time data arrives.
            scrollSet = new NewRaidPlayerTeamScrollListSet(this, FindChildComponent<LoopListView2>("GameButton_BlackBg/Rect_Player/player_list_bg/ScrollView"));
            InitUIWidget();
            teamEmpty.SetActive(false);
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            gameButton_View.onEnableClick.AddListener(onHandleClickView);
        }

        protected override void OnData()
        {
            base.OnData();
            // Data is unboxed to Param, so any other type in Data, or null, throws here before the
            // loading panel is shown.
            param = (Param)Data;
            SetLoadingState(true);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The listener is added before the request is sent, so the reply cannot arrive before
            // something is listening. OnClose removes the same delegate.
            NotificationManager.Instance.Add("ApplicationCMD_NewGetOtherPlayerInfo", GetOtherPlayerInfo);

            sendCSGetPlayerInfo();
        }

        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_NewGetOtherPlayerInfo", GetOtherPlayerInfo);
        }

        private void InitUIWidget()
        {
            loadingObj = FindChild("GameButton_BlackBg/Rect_Loading");
            playerObj = FindChild("GameButton_BlackBg/Rect_Player");
            GameButton_TeamPower = FindChildComponent<GameButton>("GameButton_TeamPower", playerObj);
            GameButton_TeamCost = FindChildComponent<GameButton>("GameButton_TeamCost", playerObj);
            teamTitleText = FindChildComponent<TextMeshProUGUI>("defense_team", playerObj);
            teamPowerText = FindChildComponent<TextMeshProUGUI>("team_power_num", GameButton_TeamPower.gameObject);
            teamEmpty = FindChild("team_empty", playerObj);
            costText = FindChildComponent<TextMeshProUGUI>("team_cost_num", GameButton_TeamCost.gameObject);
            GameButton_Close = FindChildComponent<GameButton>("GameButton_BlackBg/Rect_Top/gameButton_Close");
            GameButton_Ok = FindChildComponent<GameButton>("gameButton_Ok", playerObj);
            gbRankText = FindChildComponent<TextMeshProUGUI>("IconPanel/global_rank_num", playerObj);
            playerNameText = FindChildComponent<TextMeshProUGUI>("Name", playerObj);
            playerAllianceText = FindChildComponent<TextMeshProUGUI>("Alliance", playerObj);
            playerCupText = FindChildComponent<TextMeshProUGUI>("IconPanel/medal_panel/cup_num", playerObj);
            avatarItem = FindChildComponent<AvatarItem>("IconPanel/AvatarItem", playerObj);
            empty = FindChild("player_alliance_panel/empty", playerObj);
            Rect_AllianceInfo = FindChild("player_alliance_panel/Rect_AllianceInfo", playerObj);
            Image_AllianceIcon = FindChildComponent<Image>("Image_AllianceIcon", Rect_AllianceInfo);
            Image_Alliance = FindChildComponent<Image>("Image_Alliance", Image_AllianceIcon.gameObject);
            gameButton_View = FindChildComponent<GameButton>("gameButton_View", Rect_AllianceInfo);
            Rect_Button = FindChild("Rect_Button", Rect_AllianceInfo);
            Text_AllianceName = FindChildComponent<TextMeshProUGUI>("Text_AllianceName", Rect_AllianceInfo);
            Text_AllianceRank = FindChildComponent<TextMeshProUGUI>("Text_AllianceRank", Rect_AllianceInfo);
            Text_Joined = FindChildComponent<TextMeshProUGUI>("Text_Joined", Rect_AllianceInfo);
            FindChildComponent<TextMeshProUGUI>("IconPanel/medal_panel/cup_sign", playerObj).color = UIColor.blue1;

             medalNumAutoSize = FindChildComponent<MedalNumAutoSize>("IconPanel/medal_panel", playerObj);

            Text_TeamInfo = FindChildComponent<TextMeshProUGUI>("GameButton_BlackBg/Rect_Player/Rect_TeamInfo/Text_TeamInfo");
        }

        //界面初始化
        private void InitPlayerInfo()
        {
            // Exactly one of the empty placeholder and the alliance panel is active, chosen by
            // leagueId, where zero means the player has no alliance.
            empty.SetActive(HotSingleton<NewOtherPlayerModel>.Instance.leagueId == 0);
            Rect_AllianceInfo.SetActive(HotSingleton<NewOtherPlayerModel>.Instance.leagueId != 0);
            gbRankText.text = CommonUtil.SetGlobalRankFormat(HotSingleton<NewOtherPlayerModel>.Instance.globalRank);
            // Both tournament entry types use the same defense title key; every other entry type
            // falls back to UI_Window_EditTeamScript_04.
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournament)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_team_defense");
            }
            else if(param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournamentAttack)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_team_defense");
            }
            else
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_04");
            }
            playerCupText.text = HotSingleton<NewOtherPlayerModel>.Instance.medal.ToString();
            // ReSize runs after the cup text is assigned, so it measures the new number.
            medalNumAutoSize.ReSize();
            playerNameText.text = HotSingleton<NewOtherPlayerModel>.Instance.Name;
            avatarItem.SetItemData(new AvatarItem.Param() { AvatarInfo = HotSingleton<NewOtherPlayerModel>.Instance.avatarInfo
                                                            , ImageId = HotSingleton<NewOtherPlayerModel>.Instance.imageId
                                                            , MedalLevel = CommonUtil.CalculateMedalLv(HotSingleton<NewOtherPlayerModel>.Instance.medal)
                                                            , PlayerLevel = HotSingleton<NewOtherPlayerModel>.Instance.level});
            // lastActiveTime chooses the line under the name. A value of -1 hides the line, and 0
            // appends player_info_panel_desc_007 to the desc_001 prefix. Any other value appends
            // that time, converted by JavaLongTimeToDateTime and formatted by GetDateText3.
            if (HotSingleton<NewOtherPlayerModel>.Instance.lastActiveTime == -1)
            {
                playerAllianceText.gameObject.SetActive(false);
            }
            else if (HotSingleton<NewOtherPlayerModel>.Instance.lastActiveTime == 0)
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + LanguageManager.Instance.GetLanguageText("player_info_panel_desc_007");
            }
            else
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(HotSingleton<NewOtherPlayerModel>.Instance.lastActiveTime));
            }

            // Each fill restarts on team 1. Both collections are cleared first, so OtherTeamPower
            // holds exactly three powers at indexes 0 to 2 and MatchTeamDic holds the three hero
            // sets under keys 0, 1 and 2, matching currentTeamNumber - 1. For example, team 2
            // reads OtherTeamPower[1], which is teamPower_2.
            currentTeamNumber = 1;
            OtherTeamPower.Clear();
            OtherTeamPower.Add(HotSingleton<NewOtherPlayerModel>.Instance.teamPower_1);
            OtherTeamPower.Add(HotSingleton<NewOtherPlayerModel>.Instance.teamPower_2);
            OtherTeamPower.Add(HotSingleton<NewOtherPlayerModel>.Instance.teamPower_3);
            HotSingleton<RaidsModel>.Instance.MatchTeamDic.Clear();
            HotSingleton<RaidsModel>.Instance.MatchTeamDic.Add(0, HotSingleton<NewOtherPlayerModel>.Instance.teamHeros_1);
            HotSingleton<RaidsModel>.Instance.MatchTeamDic.Add(1, HotSingleton<NewOtherPlayerModel>.Instance.teamHeros_2);
            HotSingleton<RaidsModel>.Instance.MatchTeamDic.Add(2, HotSingleton<NewOtherPlayerModel>.Instance.teamHeros_3);
            teamPowerText.text = OtherTeamPower[currentTeamNumber - 1].ToString();
            scrollSet.OnOpen(currentTeamNumber);
            // Alliance details load only when leagueId is nonzero, since initAllianceInfo looks up
            // the flags and rank from the model.
            if (HotSingleton<NewOtherPlayerModel>.Instance.leagueId != 0)
            {
                initAllianceInfo();
            }
        }

        // 联盟
        private void initAllianceInfo()
        {
            // The background icon comes from the bannerBack flag, and the foreground from the
            // banner flag.
            Image_AllianceIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Outside, ConfAllianceFlag.Get(HotSingleton<NewOtherPlayerModel>.Instance.bannerBack).image);
            ConfAllianceFlag confAllianceFlag = ConfAllianceFlag.Get(HotSingleton<NewOtherPlayerModel>.Instance.banner);
            // The foreground is hidden when the flag's value is 1, though its sprite is still
            // assigned below.
            Image_Alliance.gameObject.SetActive(confAllianceFlag.value != 1);
            Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Outside, confAllianceFlag.image);
            // If no outside icon loads for the image name, the same name is tried as a hero icon.
            if (Image_Alliance.sprite == null)
            {
                Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.IconType_Hero, confAllianceFlag.image);
            }
            Text_AllianceName.text = HotSingleton<NewOtherPlayerModel>.Instance.LeagueName;
            Text_AllianceRank.text = LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(HotSingleton<NewOtherPlayerModel>.Instance.rank).name);
            Text_Joined.text = LanguageManager.Instance.GetLanguageText("player_info_alliance_join_desc_001", TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(HotSingleton<NewOtherPlayerModel>.Instance.joinTime)));
            Rect_Button.gameObject.SetActive(false);
        }

        //加载面板转换界面
        private void SetLoadingState(bool show)
        {
            if (!show)
            {
                // Hiding the loading panel is deferred: a TimerManager timer calls
                // OnCompleteTimer_HideLoading, which shows the player panel and hides the loading
                // one. Showing the loading panel happens immediately.
                TimerManager.Add(9, 0.3f, 0.3f, 1, 1000).OnComplete += this.OnCompleteTimer_HideLoading;
            }
            else
            {
                loadingObj.SetActive(true);
                playerObj.SetActive(false);
            }
        }

        /// <summary>
        /// Refreshes the power text and the team list for currentTeamNumber, so that field must be
        /// set to a value from 1 to 3 before this is called.
        /// </summary>
        public void SetWindowInfo()
        {
            teamPowerText.text = OtherTeamPower[currentTeamNumber - 1].ToString();
            scrollSet.SetWindowInfo();
        }

        //自增加定时器回调
        private void OnCompleteTimer_HideLoading()
        {
            playerObj.SetActive(true);
            loadingObj.SetActive(false);
        }

        /// <summary>
        /// The view is filled before the loading swap is scheduled, so the player panel appears
        /// already populated.
        /// </summary>
        private void GetOtherPlayerInfo()
        {
            InitPlayerInfo();
            SetLoadingState(false);
        }

        private void sendCSGetPlayerInfo()
        {
            CSGetPlayerInfo csGetPlayerInfo = new CSGetPlayerInfo();
            csGetPlayerInfo.humanId = param.targetId;
            csGetPlayerInfo.isRobot = param.isRobot;
            // teamId is set only for a tournament attack; for every other entry type the message
            // keeps its default teamId.
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournamentAttack)
            {
                csGetPlayerInfo.teamId = param.teamId;
            }
            Functions.Net.Send(csGetPlayerInfo, false);
        }

        //事件方法
        private void closeUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_NewRaidPlayerInfo);
        }

        private void onHandleTeamPower()
        {
            // The two tips share the same y position (227) and sit on either side horizontally, at
            // x offsets of -213 and 216.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 227f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 227f));
        }

        private void onHandleClickView()
        {
            // Opens the alliance window for this player's leagueId with AllianceInfoType.None,
            // passing this window's ID and its current Data alongside.
            WindowMemoryManager.ShowWindow(WindowID.WindowID_NewRaidPlayerInfo, Data, WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param() { AllianceId = HotSingleton<NewOtherPlayerModel>.Instance.leagueId, AllianceInfoType = AllianceInfoType.None });
        }
    }
}
