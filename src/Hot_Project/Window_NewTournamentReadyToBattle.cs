/*
 * Runs the screen shown before a tournament raid battle. It shows the player's three attack teams
 * next to a matched opponent's three defence teams, asks the server for a match, and starts the
 * battle. OnInit finds the widgets and wires the buttons once. OnData caches the three teams and,
 * when the window is opened from raids, sends a match request that repeats every 11 seconds until
 * PvpMatchResult stops it. PvpMatchResult fills the opponent panel through InitOtherPlayerInfo,
 * which ends by clearing the loading state. Attack sends the battle request; a later notification
 * preloads battle assets, then loads resourceList prefabs one at a time before switching to the
 * battle screen. All match and contest state is read from the RaidsModel singleton, and every
 * notification that OnOpen registers must be removed in OnClose.
 */
using System.Collections.Generic;
using DG.Tweening;
using Hot_Project;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using msg;
namespace Hot_Project
{
    public class Window_NewTournamentReadyToBattle : UIWindow
    {
        public struct Param
        {
            /// <summary>
            /// Only FromRaids makes OnData start matchmaking. ShowEditTeam sets FromEditTeam on the
            /// window's own copy.
            /// </summary>
            public OpenTournamentReadyToBattleType OpenRaidReadyToBattleType;

            public int logId;
        }

        /// <summary>
        /// This is an unboxed copy of base.Data taken in OnData, so when ShowEditTeam writes to it,
        /// base.Data does not change.
        /// </summary>
        private Param param;

        /// <summary>
        /// Created in OnInit with a reference to this window, and told about each open in OnOpen.
        /// </summary>
        private NewTournamentReadyScrollListSet scrollSet;

        /// <summary>
        /// Backdrop that is visible while pre-battle assets load. It is shown by
        /// loadjAssetBeforeBattle and startUtRotation, and hidden on open, in stopUtRotation and in
        /// StartPvpMatch.
        /// </summary>
        private GameButton GameButton_BeforBattleBG;

        private GameButton GameButton_Close;

        private GameButton GameButton_Food;

        private GameButton GameButton_RaidEnergy;

        private GameButton GameButton_EditTeam_1;

        private GameButton GameButton_EditTeam_2;

        private GameButton GameButton_EditTeam_3;

        /// <summary>
        /// Its "num" child (foodCostNum) shows the food cost of a reroll for the player's medal
        /// level.
        /// </summary>
        private GameButton GameButton_Reroll;

        private GameButton GameButton_Attack;

        private TextMeshProUGUI foodCostNum;

        private TextMeshProUGUI energyCostNum;

        /// <summary>
        /// Child of the attack button that holds the energy cost text. It is swapped with Rect_Ut
        /// by startUtRotation and stopUtRotation.
        /// </summary>
        private GameObject Rect_NoUt;

        private GameObject Rect_Ut;

        /// <summary>
        /// Warning shown while contest energy is below 1. It is also hidden by closeUI.
        /// </summary>
        private GameObject warnObj;

        private GameObject Rect_DefeatsDetail;

        /// <summary>
        /// Shows download progress for the battle preload. Its check is stopped on both open and
        /// close.
        /// </summary>
        private WindowDownloadTip downloadTip;

        private TextMeshProUGUI teamPowerText_1;

        private TextMeshProUGUI teamPowerText_2;

        private TextMeshProUGUI teamPowerText_3;

        private TextMeshProUGUI gbRankText;

        private TextMeshProUGUI boxTipText;

        private TextMeshProUGUI teamNumText_1;

        private TextMeshProUGUI teamNumText_2;

        private TextMeshProUGUI teamNumText_3;

        private TextMeshProUGUI playerNameText;

        private TextMeshProUGUI playerAllianceText;

        private TextMeshProUGUI playerCupText;

        private AvatarItem avatarItemPlayer;

        /// <summary>
        /// Each content node is emptied and rebuilt with five hero items, one per defence slot.
        /// </summary>
        private ScrollViewLoop otherScrollViewLoop_HeroLoopList_1;

        private ScrollViewLoop otherScrollViewLoop_HeroLoopList_2;

        private ScrollViewLoop otherScrollViewLoop_HeroLoopList_3;

        private TextMeshProUGUI otherTeamPowerText_1;

        private TextMeshProUGUI otherTeamPowerText_2;

        private TextMeshProUGUI otherTeamPowerText_3;

        private TextMeshProUGUI otherGbRankText;

        private TextMeshProUGUI otherTeamNumText_1;

        private TextMeshProUGUI otherTeamNumText_2;

        private TextMeshProUGUI otherTeamNumText_3;

        private TextMeshProUGUI otherPlayerNameText;

        private TextMeshProUGUI otherPlayerAllianceText;

        private TextMeshProUGUI otherPlayerCupText;

        private AvatarItem avatarItemOther;

        /// <summary>
        /// Toggled opposite to otherContent by SetLoadingState and OnCompleteTimer_HideLoading, so
        /// the spinner and the opponent panel never show together.
        /// </summary>
        private GameObject loading;

        private GameObject otherContent;

        private TextMeshProUGUI otherFoodNum;

        private TextMeshProUGUI otherIronNum;

        private TextMeshProUGUI otherCupNum;

        private GameButton GameButton_CupTip;

        private GameButton GameButton_PlayerInfo;

        /// <summary>
        /// Can be null if the window has no such component under Rect_Top, so every use is
        /// null-checked.
        /// </summary>
        private PlayerEnergyScript mPlayerEnergyScript;

        /// <summary>
        /// Handle of the pending 11-second retry timer. Each DelayCall method replaces it, so
        /// StopCallPvpMatchCoroutine cancels only the most recent one.
        /// </summary>
        private Coroutine _delayMatchCoroutine;

        /// <summary>
        /// Four defeat marks, filled in InitUIWidget. Mark i is shown when i is less than the
        /// contest failure count.
        /// </summary>
        private List<GameObject> _listDefeats = new List<GameObject>();

        /// <summary>
        /// Hero restriction value from the active tournament config. It is passed to the edit-team
        /// window as specialAttackSn.
        /// </summary>
        private int specialAttackSnRremain;

        /// <summary>
        /// Value of Time.realtimeSinceStartup when the last battle request was sent, or 0 if no
        /// request is pending. It blocks repeat attacks for 15 seconds.
        /// </summary>
        private float sendFightTime;

        /// <summary>
        /// Cached in OnData. OnCompleteTimer_HideLoading enables Attack only if none of the three
        /// teams is empty.
        /// </summary>
        private TeamData tournamentTeamData_1;

        private TeamData tournamentTeamData_2;

        private TeamData tournamentTeamData_3;

        /// <summary>
        /// UI prefabs loaded in this order by handleOnLoadAssetFinished after the pvp preload
        /// succeeds and before the battle screen opens.
        /// </summary>
        private List<string> resourceList = new List<string>
        {
            "Battle/Screen_Battle",
            "Battle/BattleHero",
            "Battle/CommonAttackItem",
            "Battle/DamageUI",
            "Battle/EnemyItem"
        };

        /// <summary>
        /// Next position in resourceList. StartLoad advances it after each prefab finishes loading.
        /// </summary>
        private int index;

        protected override void OnInit()
        {
            // Assigned only when nothing is there yet, and before base.OnInit, so the table exists
            // by the time base initialization runs.
            if (base.m_needUnload == null)
            {
                base.m_needUnload = new RecordUnloadAssetsTable();
            }
            base.OnInit();
            scrollSet = new NewTournamentReadyScrollListSet(this);
            // Must run before InitUIWidgetEvent, because the listeners attach to buttons found
            // here.
            InitUIWidget();
            InitUIWidgetEvent();
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxing throws InvalidCastException if Data is not a Param.
            param = (Param)base.Data;
            tournamentTeamData_1 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1);
            tournamentTeamData_2 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2);
            tournamentTeamData_3 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3);
            // Reads the sn from the contest init message, so that message must already be in
            // RaidsModel when the window gets its data.
            HotConfTournamentActive hotConfTournamentActive = HotConfTournamentActive.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn);
            specialAttackSnRremain = hotConfTournamentActive.heroRestrictions;
            InitPlayerInfo();
            // Other open types skip matching and leave the opponent panel as it was.
            if (param.OpenRaidReadyToBattleType == OpenTournamentReadyToBattleType.FromRaids)
            {
                // Sends the first request right away. The timer armed next repeats it every 11
                // seconds until a match result arrives or the window closes.
                SendPvpMatch();
                _delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpMatch);
                SetLoadingState(true);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Clears the double-tap guard so a request from an earlier visit does not block
            // Attack.
            sendFightTime = 0f;
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            downloadTip.StopCheck();
            // Recomputes the three team powers from the current team data every time the window
            // opens.
            UpdatePlayerTeamPosInfo();
            scrollSet.OnOpen();
            // Both the pvp match and the tournament match notifications go to the same handler.
            // Each Add here has a matching Remove in OnClose.
            NotificationManager.Instance.Add("ApplicationCMD_PvpMatch", PvpMatchResult);
            NotificationManager.Instance.Add("ApplicationCMD_TournamentMatch", PvpMatchResult);
            NotificationManager.Instance.Add("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
            // The re-roll notification starts a new one-shot match request through StartPvpMatch.
            NotificationManager.Instance.Add("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
            // A same-alliance match notification only clears the attack guard, which lets Attack
            // be used again at once.
            NotificationManager.Instance.Add("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
            UpdateEnergy();
        }

        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_PvpMatch", PvpMatchResult);
            NotificationManager.Instance.Remove("ApplicationCMD_TournamentMatch", PvpMatchResult);
            NotificationManager.Instance.Remove("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
            NotificationManager.Instance.Remove("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
            NotificationManager.Instance.Remove("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
            // Stops the retry loop so match requests are not sent after the window is gone.
            StopCallPvpMatchCoroutine();
            // Puts the attack button back to its no-loading state and hides the backdrop.
            stopUtRotation();
            // Removes the opponent hero items so the next open starts with empty lists.
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_1.content);
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_2.content);
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_3.content);
            OnCloseClearRes();
        }

        private void InitUIWidget()
        {
            // Every widget is found by path under the window. If a node is renamed in the prefab,
            // the lookup gives null and later uses throw.
            mPlayerEnergyScript = FindChildComponent<PlayerEnergyScript>("Rect_Top");
            if (mPlayerEnergyScript != null)
            {
                mPlayerEnergyScript.Init();
            }
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
            GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
            GameButton_RaidEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
            GameButton_EditTeam_1 = FindChildComponent<GameButton>("Rect_Player/AttackEditTeam_1/edit_team_btn");
            GameButton_EditTeam_2 = FindChildComponent<GameButton>("Rect_Player/AttackEditTeam_2/edit_team_btn");
            GameButton_EditTeam_3 = FindChildComponent<GameButton>("Rect_Player/AttackEditTeam_3/edit_team_btn");
            GameButton_Reroll = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Reroll");
            GameButton_Attack = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Attack");
            // Searched under the attack button, not under the window root.
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Attack.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Attack.gameObject);
            foodCostNum = FindChildComponent<TextMeshProUGUI>("num", GameButton_Reroll.gameObject);
            energyCostNum = FindChildComponent<TextMeshProUGUI>("Rect_NoUt/Text_NeedFightTok", GameButton_Attack.gameObject);
            warnObj = FindChild("Rect_Bottom/warn");
            foodCostNum.color = UIColor.green1;
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
            Rect_DefeatsDetail = FindChild("Rect_Bottom/Rect_DefeatsInfo/Rect_DefeatsDetail");
            teamPowerText_1 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_1/team_power");
            teamPowerText_2 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_2/team_power");
            teamPowerText_3 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_3/team_power");
            gbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/global_rank_num");
            teamNumText_1 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_1/Text_TeamNumber");
            teamNumText_2 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_2/Text_TeamNumber");
            teamNumText_3 = FindChildComponent<TextMeshProUGUI>("Rect_Player/AttackEditTeam_3/Text_TeamNumber");
            playerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/Name");
            playerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/Alliance");
            playerCupText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_num");
            avatarItemPlayer = FindChildComponent<AvatarItem>("Rect_Player/IconPanel/AvatarItem");
            teamPowerText_1.color = UIColor.blue1;
            teamPowerText_2.color = UIColor.blue1;
            teamPowerText_3.color = UIColor.blue1;
            teamNumText_1.color = UIColor.blue2;
            teamNumText_2.color = UIColor.blue2;
            teamNumText_3.color = UIColor.blue2;
            playerAllianceText.color = UIColor.blue1;
            FindChildComponent<TextMeshProUGUI>("Rect_Player/defense_team").color = UIColor.blue1;
            FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;
            otherScrollViewLoop_HeroLoopList_1 = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/AttackEditTeam_1/scrollViewLoop_HeroLoopList");
            otherScrollViewLoop_HeroLoopList_2 = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/AttackEditTeam_2/scrollViewLoop_HeroLoopList");
            otherScrollViewLoop_HeroLoopList_3 = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/AttackEditTeam_3/scrollViewLoop_HeroLoopList");
            otherTeamPowerText_1 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_1/team_power");
            otherTeamPowerText_2 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_2/team_power");
            otherTeamPowerText_3 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_3/team_power");
            otherGbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/global_rank_num");
            otherTeamNumText_1 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_1/Text_TeamNumber");
            otherTeamNumText_2 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_2/Text_TeamNumber");
            otherTeamNumText_3 = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/AttackEditTeam_3/Text_TeamNumber");
            otherPlayerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/Name");
            otherPlayerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/Alliance");
            otherPlayerCupText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_num");
            avatarItemOther = FindChildComponent<AvatarItem>("Rect_Other/Other/IconPanel/AvatarItem");
            loading = FindChild("Rect_Other/loading");
            otherContent = FindChild("Rect_Other/Other");
            otherFoodNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Food/num");
            otherIronNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Iron/num");
            otherCupNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Cup/num");
            GameButton_CupTip = FindChildComponent<GameButton>("Rect_Other/Other/tower_bg/Rect_Cup");
            GameButton_PlayerInfo = FindChildComponent<GameButton>("Rect_Other/Other/info_btn");
            otherPlayerAllianceText.color = UIColor.red2;
            otherTeamPowerText_1.color = UIColor.red2;
            otherTeamPowerText_2.color = UIColor.red2;
            otherTeamPowerText_3.color = UIColor.red2;
            FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/reward_tip").color = UIColor.red2;
            FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;
            // Collects Image_bg0 to Image_bg3, one Image_X mark from each, in index order, to
            // match the failure count check.
            for (int i = 0; i < 4; i++)
            {
                _listDefeats.Add(FindChild(string.Format("Image_bg{0}/Image_X", i), Rect_DefeatsDetail));
            }
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            // The lambdas read NewAtkTeamID at click time, so a team ID changed after this setup
            // is still used.
            GameButton_EditTeam_1.onEnableClick.AddListener(delegate
            {
                ShowEditTeam(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1);
            });
            GameButton_EditTeam_2.onEnableClick.AddListener(delegate
            {
                ShowEditTeam(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2);
            });
            GameButton_EditTeam_3.onEnableClick.AddListener(delegate
            {
                ShowEditTeam(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3);
            });
            GameButton_Reroll.onEnableClick.AddListener(onReRoll);
            GameButton_Attack.onEnableClick.AddListener(onAttack);
            GameButton_PlayerInfo.onEnableClick.AddListener(onPlayerInfoClick);
            GameButton_CupTip.onEnableClick.AddListener(onCupTipClick);
        }

        private void InitPlayerInfo()
        {
            // A rank is shown only when the ranking message and myRank exist and ranking is
            // positive. Anything else shows "-".
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank.ranking > 0)
            {
                gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank.ranking);
            }
            else
            {
                gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", "-");
            }
            // Fixed labels 1 to 3 for both the player's and the opponent's teams.
            teamNumText_1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 1);
            teamNumText_2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 2);
            teamNumText_3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 3);
            otherTeamNumText_1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 1);
            otherTeamNumText_2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 2);
            otherTeamNumText_3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 3);
            teamPowerText_1.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1));
            teamPowerText_2.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2));
            teamPowerText_3.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3));
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
            {
                // Example: with failure = 2, marks 0 and 1 are shown and marks 2 and 3 are hidden.
                // With four or more failures, all marks are shown.
                for (int i = 0; i < _listDefeats.Count; i++)
                {
                    if (i < HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.failure)
                    {
                        _listDefeats[i].SetActive(true);
                    }
                    else
                    {
                        _listDefeats[i].SetActive(false);
                    }
                }
            }
            playerCupText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score.ToString();
            // Resizes the medal panel after its number text changes.
            playerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
            avatarItemPlayer.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = 1,
                PlayerLevel = PlayerModel.Instance.Level
            });
            playerNameText.text = PlayerModel.Instance.Name;
            // Same config lookup that onReRoll uses, so the shown cost matches the cost that is
            // checked.
            foodCostNum.text = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost.ToString();
            // The alliance label is hidden when the player has no alliance.
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                playerAllianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                playerAllianceText.gameObject.SetActive(true);
            }
            else
            {
                playerAllianceText.gameObject.SetActive(false);
            }
        }

        public void UpdatePlayerTeamPosInfo()
        {
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1);
            TeamData teamData2 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2);
            TeamData teamData3 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3);
            // Only power is used; the team cost output is discarded. This gives the same result as
            // calling calculateTeamPower for each team.
            teamData.GetTeamCostAndPower(out var _, out var power);
            teamData2.GetTeamCostAndPower(out var _, out var power2);
            teamData3.GetTeamCostAndPower(out var _, out var power3);
            teamPowerText_1.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power);
            teamPowerText_2.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power2);
            teamPowerText_3.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power3);
        }

        private void SetLoadingState(bool show)
        {
            // Hiding is not done here. A TimerManager entry is added, and its OnComplete runs
            // OnCompleteTimer_HideLoading, which restores the widgets.
            if (!show)
            {
                TimerManager.Add(9, 0.3f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
                return;
            }
            // Reached only when show is true: the spinner turns on, the edit buttons are disabled,
            // and the opponent panel and attack button are hidden.
            loading.SetActive(show);
            GameButton_EditTeam_1.SetButtonEnable(!show);
            GameButton_EditTeam_2.SetButtonEnable(!show);
            GameButton_EditTeam_3.SetButtonEnable(!show);
            otherContent.SetActive(!show);
            GameButton_Attack.gameObject.SetActive(!show);
        }

        private void OnCompleteTimer_HideLoading()
        {
            GameButton_EditTeam_1.SetButtonEnable(true);
            GameButton_EditTeam_2.SetButtonEnable(true);
            GameButton_EditTeam_3.SetButtonEnable(true);
            GameButton_Attack.gameObject.SetActive(true);
            // Attack is enabled only when all three attack teams have heroes and contest energy is
            // above 0. For example, with energy 0 the button is visible but disabled.
            GameButton_Attack.SetButtonEnable(!tournamentTeamData_1.TeamHeroIsEmpty() && !tournamentTeamData_2.TeamHeroIsEmpty() && !tournamentTeamData_3.TeamHeroIsEmpty() && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy > 0);
            loading.SetActive(value: false);
            otherContent.SetActive(value: true);
            // Also refreshes the energy cost colour and the warning, because the attack button has
            // just appeared.
            OnUpdatePvpEnergy();
        }

        /// <summary>
        /// Fills the opponent panel from opponentInfo in the latest match result, which must
        /// already be stored in RaidsModel.
        /// </summary>
        private void InitOtherPlayerInfo()
        {
            // A rank of 0 or less shows "--" instead of a number.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.globalRank > 0)
            {
                otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.globalRank);
            }
            else
            {
                otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", "--");
            }
            HotSingleton<RaidsModel>.Instance.GetTournamentMatchInfoTeamPower(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo, out var power, out var power2, out var power3);
            otherTeamPowerText_1.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power);
            otherTeamPowerText_2.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power2);
            otherTeamPowerText_3.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power3);
            avatarItemOther.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.avatarInfo,
                ImageId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.imageId,
                MedalLevel = 1,
                PlayerLevel = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.level
            });
            otherPlayerCupText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.medal.ToString();
            otherPlayerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
            otherPlayerNameText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.Name;
            otherFoodNum.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.foodReward.ToString();
            otherIronNum.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.ironReward.ToString();
            otherCupNum.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.winMedal.ToString();
            // The alliance label is shown only when the opponent has a league name.
            if (!string.IsNullOrEmpty(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.leagueName))
            {
                otherPlayerAllianceText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.leagueName;
                otherPlayerAllianceText.gameObject.SetActive(true);
            }
            else
            {
                otherPlayerAllianceText.gameObject.SetActive(false);
            }
            InitOtherPlayerHeroList();
            // Clears the loading state only after the whole panel, including the hero lists, has
            // been built.
            SetLoadingState(false);
        }

        private void InitOtherPlayerHeroList()
        {
            // Each team starts with five null slots, so empty positions still produce an item and
            // keep the layout at five.
            List<HeroData> teamHeroes1 = new List<HeroData>();
            List<HeroData> teamHeroes2 = new List<HeroData>();
            List<HeroData> teamHeroes3 = new List<HeroData>();
            for (int i = 0; i < 5; i++)
            {
                teamHeroes1.Add(null);
                teamHeroes2.Add(null);
                teamHeroes3.Add(null);
            }
            List<HotMsg.DMatchHero> matchHeroes1 = new List<HotMsg.DMatchHero>();
            List<HotMsg.DMatchHero> matchHeroes2 = new List<HotMsg.DMatchHero>();
            List<HotMsg.DMatchHero> matchHeroes3 = new List<HotMsg.DMatchHero>();
            // Sorts opponent heroes into teams by matching teamId against the three defence team
            // IDs, checked in order. A hero that matches none is skipped.
            for (int j = 0; j < HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros.Count; j++)
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j].teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_1)
                {
                    matchHeroes1.Add(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j]);
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j].teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_2)
                {
                    matchHeroes2.Add(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j]);
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j].teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_3)
                {
                    matchHeroes3.Add(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros[j]);
                }
            }
            // position is 1-based: position 3 goes into index 2. A value outside 1 to 5 throws,
            // and a repeated position replaces the earlier hero.
            for (int k = 0; k < matchHeroes1.Count; k++)
            {
                HotMsg.DMatchHero dMatchHero = matchHeroes1[k];
                HeroData heroData = new HeroData();
                // Converts the hot message hero into the main msg.DHero type and adds the troop
                // and equipment fields.
                heroData.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(dMatchHero.hero), dMatchHero.troopSn, dMatchHero.troopLevel, dMatchHero.troopGrade, dMatchHero.equipmentSn, dMatchHero.equipmentLevel, dMatchHero.equipmentRank);
                teamHeroes1[dMatchHero.position - 1] = heroData;
            }
            for (int l = 0; l < matchHeroes2.Count; l++)
            {
                HotMsg.DMatchHero dMatchHero = matchHeroes2[l];
                HeroData heroData = new HeroData();
                heroData.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(dMatchHero.hero), dMatchHero.troopSn, dMatchHero.troopLevel, dMatchHero.troopGrade, dMatchHero.equipmentSn, dMatchHero.equipmentLevel, dMatchHero.equipmentRank);
                teamHeroes2[dMatchHero.position - 1] = heroData;
            }
            for (int m = 0; m < matchHeroes3.Count; m++)
            {
                HotMsg.DMatchHero dMatchHero = matchHeroes3[m];
                HeroData heroData = new HeroData();
                heroData.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(dMatchHero.hero), dMatchHero.troopSn, dMatchHero.troopLevel, dMatchHero.troopGrade, dMatchHero.equipmentSn, dMatchHero.equipmentLevel, dMatchHero.equipmentRank);
                teamHeroes3[dMatchHero.position - 1] = heroData;
            }
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(teamHeroes1);
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(teamHeroes2);
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(teamHeroes3);
            // Clears the items from the last match before building new ones, so rerolls don't add
            // to the old lists.
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_1.content);
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_2.content);
            UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList_3.content);
            // Builds one item per slot in slot order for each team, null slots included.
            for (int n = 0; n < 5; n++)
            {
                RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList_1.content.gameObject, "Hot/Window_Raids/HeroItem", 0.55f).IniUI(teamHeroes1[n], OpenHeroInfoType.NewTournamentBeforeReadyToBattle, OpenHeroInfoFrom.NewTournamentBeforeReadyToBattle);
                RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList_2.content.gameObject, "Hot/Window_Raids/HeroItem", 0.55f).IniUI(teamHeroes2[n], OpenHeroInfoType.NewTournamentBeforeReadyToBattle, OpenHeroInfoFrom.NewTournamentBeforeReadyToBattle);
                RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList_3.content.gameObject, "Hot/Window_Raids/HeroItem", 0.55f).IniUI(teamHeroes3[n], OpenHeroInfoType.NewTournamentBeforeReadyToBattle, OpenHeroInfoFrom.NewTournamentBeforeReadyToBattle);
            }
        }

        private int calculateTeamPower(int id)
        {
            // Gets the team's power from EditTeamNewModel; the cost output is discarded.
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(id);
            teamData.GetTeamCostAndPower(out var _, out var power);
            return power;
        }

        private int calculateEnemyTeamPower()
        {
            int enemyPower = 0;
            foreach (HeroData item in HotSingleton<RaidsModel>.Instance.teamHeroData)
            {
                if (item != null)
                {
                    enemyPower += item.FightNum;
                }
            }
            return enemyPower;
        }

        /// <summary>
        /// The back action returns to the same place as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            closeUI();
        }

        private void closeUI()
        {
            // The window to return to depends on pvpBattleType. Any other type opens nothing, and
            // this window is hidden in every case.
            if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
            {
                WindowManager.ShowWindow(WindowID.WindowID_StagePvp, new Window_StagePvpScript.Param
                {
                    StagePvpFrom = StagePvpFrom.FormDifData
                }, null, -1, AlignType.Center);
            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.Raids)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
            {
                WindowManager.ShowWindow(1907);
            }
            WindowManager.HideWindow(HotWindowType.WINDOW_NEWTOURNAMENTREADYTOBATTLE);
            if (warnObj != null)
            {
                warnObj.SetActive(value: false);
            }
        }

        private void OnUpdatePvpEnergy()
        {
            // Energy below 1 turns the cost text red and shows the warning. Otherwise the text is
            // green and the warning is hidden.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy < 1)
            {
                energyCostNum.color = UIColor.red3;
                warnObj.SetActive(value: true);
            }
            else
            {
                energyCostNum.color = UIColor.green1;
                warnObj.SetActive(value: false);
            }
            UpdateEnergy();
        }

        public void UpdateEnergy()
        {
            if (mPlayerEnergyScript != null)
            {
                mPlayerEnergyScript.UpdateEnergy();
            }
        }

        private void onReRoll()
        {
            // Cost comes from ConfRaidRerollCost for the player's medal level.
            int rerollCost = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost;
            if (PlayerModel.Instance.Food < rerollCost)
            {
                // The shortfall is the cost minus GetTokForString("Food"). For example, a cost of
                // 500 with 320 available gives a shortfall of 180, and GetLackTokForGem turns that
                // into a gem amount.
                int tokForString = PlayerModel.Instance.GetLackTokForGem(rerollCost - PlayerModel.Instance.GetTokForString("Food"), PlayerModel.Instance.TableFood);
                WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                {
                    Callback = delegate (List<msg.DItemUse> useitems)
                    {
                        // Converts each chosen main-message item into its HotMsg form, keeping the
                        // order, before handing the list on.
                        List<HotMsg.DItemUse> list = new List<HotMsg.DItemUse>();
                        for (int i = 0; i < useitems.Count; i++)
                        {
                            list.Add(HotMsg.MsgUtil.ConvertToHot<HotMsg.DItemUse>(useitems[i]));
                        }
                        buyTokForFood(list);
                    },
                    ConfGameResourceSn = ConfGameResource.Get(2).sn,
                    LackTokenNum = rerollCost - PlayerModel.Instance.GetTokForString("Food"),
                    NeedGemNum = tokForString
                });
            }
            else
            {
                // With enough food, matching starts again directly, with the retry loop.
                StartPvpRematch();
            }
        }

        private void buyTokForFood(List<HotMsg.DItemUse> list)
        {
            List<long> list2 = new List<long>();
            list2.Add((long)HotSingleton<RaidsModel>.Instance.pvpBattleType);
            list2.Add(HotSingleton<RaidsModel>.Instance.pvpBattleParam);
        }

        public void CSExchangeFunc(int functype, List<long> param)
        {
            // Copies each param in order into @params and sends the message through HotNet.
            HotMsg.CSExchangeFunc cSExchangeFunc = new HotMsg.CSExchangeFunc();
            cSExchangeFunc.funcType = functype;
            for (int i = 0; i < param.Count; i++)
            {
                cSExchangeFunc.@params.Add(param[i]);
            }
            HotNet.Send(cSExchangeFunc, true);
        }

        private void StartPvpRematch()
        {
            // Shows loading first. DelayCallPvpReMatch then sends a request at once and re-arms
            // itself every 11 seconds.
            SetLoadingState(show: true);
            DelayCallPvpReMatch();
        }

        private void StartPvpMatch()
        {
            // Unlike StartPvpRematch, this sends one request with no retry timer, and it clears
            // the attack guard and backdrop.
            sendFightTime = 0f;
            SetLoadingState(show: true);
            SendPlayerProtectPvpMatch();
            GameButton_BeforBattleBG.gameObject.SetActive(value: false);
        }

        private void onAttack()
        {
            // Ignores the tap when the last battle request was sent less than 15 seconds ago, or
            // when the relogin check returns true. For example, a request sent at 100.0 blocks a
            // tap at 110.0 and allows one at 116.0.
            if ((sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            ScreenManager.HideScreen(2);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }
            // Sends the battle with the first attack team ID and the opponent's id. The timestamp
            // is set after sending, which arms the guard.
            HotSingleton<RaidsModel>.Instance.CSRaidContestBattle(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id);
            sendFightTime = Time.realtimeSinceStartup;
        }

        private void startUtRotation(float value, int failCount)
        {
            // Preload callback. Any failure count stops the load and shows the connection tip
            // instead of the loading visuals.
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
                return;
            }
            // Switches the attack button to its loading child and shows the backdrop.
            Rect_Ut.SetActive(value: true);
            Rect_NoUt.SetActive(value: false);
            GameButton_BeforBattleBG.gameObject.SetActive(value: true);
        }

        private void stopUtRotation()
        {
            Rect_Ut.SetActive(value: false);
            Rect_NoUt.SetActive(value: true);
            GameButton_BeforBattleBG.gameObject.SetActive(value: false);
        }

        private void loadjAssetBeforeBattle()
        {
            GameButton_BeforBattleBG.gameObject.SetActive(value: true);
            // Runs when the before-battle notification arrives. The three callbacks report start,
            // progress and completion.
            BattlePreLoadRes.preLoadRes4Pvp(HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo, startUtRotation, downloadProgress, handleOnLoadAssetFinished, false);
        }

        private void downloadProgress(int loadedCount, int sumCount)
        {
            // A sumCount of 0 means there is nothing to download, so the tip stays hidden. For
            // example, (0, 12) starts the tip at 0 of 12 and (5, 12) only updates it.
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {
                    downloadTip.StartDownload();
                    downloadTip.SetProgress(loadedCount, sumCount);
                }
                else
                {
                    downloadTip.SetProgress(loadedCount, sumCount);
                }
            }
        }

        public void ResetClickTime()
        {
            // Clearing the timestamp lets onAttack send again without the 15-second wait.
            sendFightTime = 0f;
        }

        private void LoadFailHandle()
        {
            // Stops the pvp preload first, then shows the connection tip.
            BattlePreLoadRes.StopLoad();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            // A failure at any step stops the chain, whether it is the first call from the preload
            // or a later one from StartLoad.
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
            }
            else if (index < resourceList.Count)
            {
                StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]), handleOnLoadAssetFinished);
            }
            else
            {
                System.GC.Collect();
                int levelId = 0;
                // levelId stays 0 unless the battle type is PvpStage.
                if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
                {
                    levelId = Singleton<WorldMapModel>.Instance.CurLevelId;
                }
                // Waits two frames, then hides the face UI and all windows and opens the battle
                // screen with the level and battle type.
                UnityUtil.SetFrameOut(2, delegate
                {
                    UIFaceManager.Hide();
                    WindowManager.HideAllWindow();
                    ScreenManager.ShowScreen(2, ToolFuncs.HashMap("Data", levelId, "battleType", 10));
                });
            }
        }

        private void StartLoad(string path, System.Action<bool> callBack)
        {
            ReplaceAssetManager.AsyncLoadPrefab(path, delegate
            {
                // index is advanced before the callback, so the handler that runs next picks the
                // following entry. The callback passes true.
                index++;
                callBack(obj: true);
            });
        }

        private void onPlayerInfoClick()
        {
            // Sets the flag before opening the info window for the opponent's id and first defence
            // team.
            HotSingleton<RaidsModel>.Instance.IsTournamentReadyCheckPlayerInfo = true;
            WindowManager.ShowWindow(WindowID.WindowID_NewRaidPlayerInfo, new Window_NewRaidPlayerInfo.Param
            {
                targetId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id,
                teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,
                isRobot = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.isRobort
            });
        }

        private void onCupTipClick()
        {
            string tipTitle = LanguageManager.Instance.GetLanguageText("raids_tournament_available_bounty") + "\n";
            // The tip is placed 0.4 right of and 0.8 above the cup button.
            TipManager.Instance.ShowCommonTip(tipTitle, LanguageManager.Instance.GetLanguageText("resources_description_pvpeventbounty"), new Vector2(GameButton_CupTip.transform.position.x + 0.4f, GameButton_CupTip.transform.position.y + 0.8f));
        }

        public void ShowEditTeam(int teamId = 0)
        {
            // Sets the open type on the local param copy, then opens the editor for the chosen
            // team with the hero restriction.
            param.OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam;
            WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam
            {
                teamId = teamId,
                specialAttackSn = specialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromNewTournamentReadyToBattle
            });
        }

        private void onHandleRaidEnergyTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("resources_name_pvpeventenergy"), LanguageManager.Instance.GetLanguageText("resources_description_pvpeventenergy"), new Vector2(GameButton_RaidEnergy.transform.position.x, GameButton_RaidEnergy.transform.position.y - 0.7f));
        }

        private void onHandleFoodTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Food"), new Vector2(GameButton_Food.transform.position.x, GameButton_Food.transform.position.y - 0.7f));
        }

        private void PvpMatchResult(object value)
        {
            // Stops the retry loop first, so any result, success or not, ends the automatic
            // repeats.
            StopCallPvpMatchCoroutine();
            // ret 0 means a match was found; any other value opens the no-opponent dialog.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.ret == 0)
            {
                InitOtherPlayerInfo();
                return;
            }
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = delegate
                {
                    // OK sends one more match request, except for BattleLog battles, and then
                    // closes the dialog.
                    if (HotSingleton<RaidsModel>.Instance.pvpBattleType != PvpBattleType.BattleLog)
                    {
                        SendPlayerProtectPvpMatch();
                    }
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                CloseAc = delegate
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_title_001"),
                InfoID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_desc_001"),
                OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                OpenType = OpenTwiceNotarizeType.NoButtonType
            });
            LogUtil.LogInfo("match failed" + HotSingleton<RaidsModel>.Instance.errorCode.ToString());
        }

        private void SendPvpMatch()
        {
            // Sends the contest match request through RaidsModel. SendPlayerProtectPvpMatch and
            // SendPvpRematch send the same request.
            HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
        }

        private void DelayCallPvpMatch()
        {
            // Sends a request, then schedules itself again and stores the new handle so
            // StopCallPvpMatchCoroutine can cancel it.
            SendPvpMatch();
            _delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpMatch);
        }

        private void StopCallPvpMatchCoroutine()
        {
            // Stops the timer stored in _delayMatchCoroutine, whether that is the match loop or
            // the rematch loop.
            UnityUtil.StopCoroution(_delayMatchCoroutine);
        }

        private void DelayCallPvpReMatch()
        {
            // Same self-repeating pattern as DelayCallPvpMatch, sharing the same handle field.
            SendPvpRematch();
            _delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpReMatch);
        }

        private void SendPlayerProtectPvpMatch()
        {
            HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
        }

        private void SendPvpRematch()
        {
            HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
        }
    }
}
