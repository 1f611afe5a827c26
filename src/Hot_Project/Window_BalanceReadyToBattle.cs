/*
 * Shows the screen before a balance-race battle: the player's own team, rank, trophies and defeats
 * on one side, and a matched opponent on the other. The opponent comes from
 * RaidsBalanceModel.CSRaceBalanceMatch. The request is sent again every 11 seconds until the
 * ApplicationCMD_BalanceMatch notification reaches PvpMatchResult, which stops the loop and fills
 * in the opponent panel. Pressing attack sends the battle request. A later
 * ApplicationCMD_BeforePvpBattleUt notification starts battle preloading, then a chain of five
 * prefab loads, then the switch to the battle screen. Data is read from the RaidsBalanceModel,
 * PlayerModel and EditTeamNewModel singletons, and the handlers registered in OnOpen must be
 * removed in OnClose.
 */
#region 模块
using System;
using System.Collections.Generic;
using HotMsg;
using msg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DMatchHero = HotMsg.DMatchHero;
#endregion


namespace Hot_Project
{
    /// <summary>
    /// Window shared by the match request loop, the opponent display and the preload-then-battle
    /// sequence; its state lives in the control fields below and in RaidsBalanceModel.
    /// </summary>
    public class Window_BalanceReadyToBattle : UIWindow
    {
        #region 结构

        /// <summary>
        /// Open argument unpacked from Data in OnData; the open type decides whether a match
        /// request starts at once.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// FromRaids makes OnData start the match request loop; ShowEditTeam overwrites it with
            /// FromEditTeam.
            /// </summary>
            public OpenTournamentReadyToBattleType OpenRaidReadyToBattleType;

            public int logId;
        }

        #endregion


        #region 成员变量

        #region UI变量

        /// <summary>
        /// Copy of the open argument, kept so ShowEditTeam can change its open type.
        /// </summary>
        private Param param;

        /// <summary>
        /// Helper built in OnInit with this window; it receives the selected team id in OnOpen and
        /// refreshes player slots in UpdatePlayerTeamPosInfo.
        /// </summary>
        BalanceReadyScrollListSet scrollSet;

        /// <summary>
        /// Shown while battle assets load (startUtRotation, loadjAssetBeforeBattle) and hidden by
        /// stopUtRotation, OnOpen and StartPvpMatch.
        /// </summary>
        private GameButton GameButton_BeforBattleBG;

        // 关闭按钮
        private GameButton GameButton_Close;

        // 食物按钮、资源
        private GameButton GameButton_Food;
        // 推荐能量
        private GameButton GameButton_BalanceEnergy;
        /// <summary>
        /// Disabled while the opponent panel is loading and enabled again when the delayed hide
        /// runs.
        /// </summary>
        private GameButton GameButton_EditTeam;

        // 跳过按钮
        private GameButton GameButton_Reroll;

        // 进攻按钮
        private GameButton GameButton_Attack;

        // 免除加载UI
        private GameObject Rect_NoUt;

        // 加载UI
        private GameObject Rect_Ut;

        // 刷新费用
        private TextMeshProUGUI foodCostNum;

        /// <summary>
        /// Energy cost label on the attack button; OnUpdatePvpEnergy colors it red when energy is
        /// below 1.
        /// </summary>
        private TextMeshProUGUI energyCostNum;
        // 能量耗尽警告
        private GameObject warnObj;

        // 失败数信息界面
        private GameObject Rect_DefeatsDetail;
        /// <summary>
        /// One cross marker per defeat slot, four in all, filled in InitUIWidget from Image_bg0 to
        /// Image_bg3.
        /// </summary>
        private List<GameObject> _listDefeats = new List<GameObject>();

        // 下载提示界面
        private WindowDownloadTip downloadTip;

        // 自己的战力
        private TextMeshProUGUI teamPowerText;

        // 自己的排名/全球
        private TextMeshProUGUI gbRankText;

        // 自己的木桩数量
        private TextMeshProUGUI teamNumText;

        // 自己的名字
        private TextMeshProUGUI playerNameText;

        // 自己的联盟
        private TextMeshProUGUI playerAllianceText;
        // 自己的奖杯
        private TextMeshProUGUI playerCupText;

        // 自己的头像Item
        private AvatarItem avatarItemPlayer;

        // 对手的英雄数据
        private ScrollViewLoop otherScrollViewLoop_HeroLoopList;

        // 对手的战力
        private TextMeshProUGUI otherTeamPowerText;

        // 对手的排名/全球
        private TextMeshProUGUI otherGbRankText;

        // 对手的名字
        private TextMeshProUGUI otherPlayerNameText;

        // 对手的联盟
        private TextMeshProUGUI otherPlayerAllianceText;

        // 对手的奖杯
        private TextMeshProUGUI otherPlayerCupText;

        // 对手的头像
        private AvatarItem avatarItemOther;

        // 对手的展示界面
        private GameObject loading;

        /// <summary>
        /// Opponent details root, hidden while the loading indicator is visible and shown again
        /// after the delayed hide.
        /// </summary>
        private GameObject otherContent;

        // 对手预计获得的食物、铁、奖杯
        private TextMeshProUGUI otherFoodNum;
        /// <summary>
        /// Food, iron and trophy values shown here come straight from the opponent info in the
        /// match result.
        /// </summary>
        private TextMeshProUGUI otherIronNum;
        private TextMeshProUGUI otherCupNum;

        /// <summary>
        /// Opens a tip about the trophy reward, placed relative to this button's world position.
        /// </summary>
        private GameButton GameButton_CupTip;
        /// <summary>
        /// Opens the opponent's player info window with the opponent id and defence team id.
        /// </summary>
        private GameButton GameButton_PlayerInfo;

        /// <summary>
        /// Energy display in the top bar; it can be missing, so every use checks it for null.
        /// </summary>
        private PlayerEnergyScript mPlayerEnergyScript;

        #endregion

        #region 控制变量

        /// <summary>
        /// Attacking team id; OnData overwrites the default of 1 with
        /// RaidsBalanceModel.BanAtkTeamID.
        /// </summary>
        public int currentSelectTeamId = 1;

        /// <summary>
        /// Hero restriction value from the ConfBalanceActive entry of the current race, passed on
        /// to the team editor.
        /// </summary>
        private int specialAttackSnRremain;

        /// <summary>
        /// Handle of the current 11-second retry timer; StopCallPvpMatchCoroutine ends it when a
        /// result arrives, a re-roll starts or the window closes.
        /// </summary>
        private Coroutine _delayMatchCoroutine;

        /// <summary>
        /// Realtime timestamp of the last battle request; 0 means none is pending, and onAttack
        /// ignores clicks within 15 seconds of it.
        /// </summary>
        private float sendFightTime = 0;

        /// <summary>
        /// Team data for BanAtkTeamID, used to disable attack when the team has no heroes.
        /// </summary>
        private TeamData balanceTeamData;

        #endregion

        #endregion

        #region UIWindow生命周期函数

        /// <summary>
        /// The unload table has to exist before base.OnInit runs, and the widgets must be found
        /// before their events are bound.
        /// </summary>
        protected override void OnInit()
        {
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            base.OnInit();

            scrollSet = new BalanceReadyScrollListSet(this);

            InitUIWidget();
            InitUIWidgetEvent();
        }

        /// <summary>
        /// Reads the open argument and the race state from RaidsBalanceModel. When opened
        /// FromRaids, it sends one match request at once and then starts a timer. TicksPerSecond *
        /// 11 / TicksPerSecond cancels to 11 seconds, and DelayCallPvpMatch keeps re-sending every
        /// 11 seconds until a result stops the loop.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            param = (Param)Data;
            this.currentSelectTeamId = HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID;

            balanceTeamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID);
            // Looks up the race config by the sn of the init message; mSCRaceBalanceInit must
            // already be set.
            ConfBalanceActive balanceActiveConf = ConfBalanceActive.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn);
            specialAttackSnRremain = balanceActiveConf.heroRestrictions;
            // Fills the player's own panel before any match result exists.
            InitPlayerInfo();
            if (param.OpenRaidReadyToBattleType == OpenTournamentReadyToBattleType.FromRaids)
            {
                SendPvpMatch();
                _delayMatchCoroutine = UnityUtil.SetTimeOut(TimeSpan.TicksPerSecond * 11f / TimeSpan.TicksPerSecond,
                    DelayCallPvpMatch);
                // Hides the opponent panel and attack button until PvpMatchResult fills them in.
                SetLoadingState(true);
            }
        }

        /// <summary>
        /// Resets the attack debounce and the preload state, then subscribes the five notification
        /// handlers that OnClose removes again. Without that removal, reopening the window would
        /// add each callback a second time.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            sendFightTime = 0;
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            downloadTip.StopCheck();
            UpdatePlayerTeamPosInfo();
            scrollSet.OnOpen(currentSelectTeamId);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BalanceMatch, new NotificationManager.MsgCallback(PvpMatchResult));
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BeforePvpBattleUt, new NotificationManager.MsgCallbackForVoid(loadjAssetBeforeBattle));
            // A re-roll notification starts a new match through StartPvpMatch, which also clears
            // the debounce.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_PVP_RE_ROLL, new NotificationManager.MsgCallbackForVoid(StartPvpMatch));
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, new NotificationManager.MsgCallbackForVoid(OnUpdatePvpEnergy));
            // The same-alliance match notification only clears the attack debounce so the player
            // can attack again at once.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_PvpMatchSameAlliance, new NotificationManager.MsgCallbackForVoid(this.ResetClickTime));
            this.UpdateEnergy();
        }

        /// <summary>
        /// Reverses OnOpen: unsubscribes the same handlers, stops the retry timer and loading
        /// visuals, and destroys the opponent hero items before clearing loaded resources.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BalanceMatch, PvpMatchResult);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BeforePvpBattleUt, loadjAssetBeforeBattle);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_PVP_RE_ROLL, StartPvpMatch);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, OnUpdatePvpEnergy);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_PvpMatchSameAlliance, this.ResetClickTime);
            StopCallPvpMatchCoroutine();
            stopUtRotation();
            UnityUtil.DestoryAllChild(this.otherScrollViewLoop_HeroLoopList.content);
            base.OnCloseClearRes();
        }

        #region 初始化

        /// <summary>
        /// Looks up every widget by hierarchy path under the window; the paths must match the
        /// prefab, or the later color and text assignments fail on a missing component.
        /// </summary>
        private void InitUIWidget()
        {
            mPlayerEnergyScript = FindChildComponent<PlayerEnergyScript>("Rect_Top");
            if (mPlayerEnergyScript != null)
            {
                mPlayerEnergyScript.Init();
            }

            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
            GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
            GameButton_BalanceEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_BalanceEnergy");
            GameButton_EditTeam = FindChildComponent<GameButton>("Rect_Player/edit_team_btn");
            GameButton_Reroll = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Reroll");
            GameButton_Attack = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Attack");
            // Both loading states live under the attack button and are switched by startUtRotation
            // and stopUtRotation.
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Attack.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Attack.gameObject);
            foodCostNum = FindChildComponent<TextMeshProUGUI>("num", GameButton_Reroll.gameObject);
            energyCostNum = FindChildComponent<TextMeshProUGUI>("Rect_NoUt/Text_NeedFightTok",
                GameButton_Attack.gameObject);
            this.warnObj = FindChild("Rect_Bottom/warn");
            foodCostNum.color = UIColor.green1;

            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            Rect_DefeatsDetail = FindChild("Rect_Bottom/Rect_DefeatsInfo/Rect_DefeatsDetail");

            teamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_power");
            gbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/global_rank_num");
            teamNumText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_num");
            playerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Name");
            playerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Alliance");
            playerCupText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_num");
            avatarItemPlayer = FindChildComponent<AvatarItem>("Rect_Player/IconPanel/AvatarItem");

            teamPowerText.color = UIColor.blue1;
            teamNumText.color = UIColor.blue2;
            playerAllianceText.color = UIColor.blue1;
            FindChildComponent<TextMeshProUGUI>("Rect_Player/defense_team").color = UIColor.blue1;
            FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;

            // Other
            otherScrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/scrollViewLoop_HeroLoopList");
            otherTeamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/team_power");
            otherGbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/global_rank_num");
            otherPlayerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Name");
            otherPlayerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Alliance");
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
            otherTeamPowerText.color = UIColor.red2;
            this.FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/reward_tip").color = UIColor.red2;

            FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_sign").color =
                UIColor.blue1;

            // Collects the four defeat markers in slot order, so index i matches defeat i + 1.
            for (int i = 0; i < 4; i++)
            {
                _listDefeats.Add(FindChild(string.Format("Image_bg{0}/Image_X", i), Rect_DefeatsDetail));
            }
        }

        /// <summary>
        /// UI组件的事件绑定
        /// </summary>
        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_EditTeam.onEnableClick.AddListener(ShowEditTeam);
            GameButton_Reroll.onEnableClick.AddListener(onReRoll);
            GameButton_Attack.onEnableClick.AddListener(onAttack);
            GameButton_PlayerInfo.onEnableClick.AddListener(this.onPlayerInfoClick);
            this.GameButton_CupTip.onEnableClick.AddListener(this.onCupTipClick);
        }

        /// <summary>
        /// Fills the player's side from RaidsBalanceModel, PlayerModel and AllianceModel. A rank of
        /// 0 or less, or no ranking data, shows "-". The defeat markers show the failure count:
        /// with failure = 2, markers 0 and 1 are shown and 2 and 3 hidden, and any count of 4 or
        /// more shows all four.
        /// </summary>
        private void InitPlayerInfo()
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null &&
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank != null &&
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank.ranking > 0)
            {
                gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_rank_current",
                    HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank.ranking);
            }
            else
            {
                gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_rank_current",
                    "-");
            }

            // calculateTeamPower(1) reads team 1's regular power; UpdatePlayerTeamPosInfo writes
            // the same label from the balance values of the selected team.
            teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005",
                calculateTeamPower(1));

            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                for (int i = 0; i < _listDefeats.Count; i++)
                {
                    if (i < HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.failure)
                    {
                        _listDefeats[i].SetActive(true);
                    }
                    else
                    {
                        _listDefeats[i].SetActive(false);
                    }
                }
            }

            // Reads raceBalance without a null check, so mSCRaceBalanceInit must be set by this
            // point.
            playerCupText.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.score
                .ToString();
            // The trophy panel is resized after the number changes so wider numbers fit.
            playerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();

            avatarItemPlayer.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = 1,
                PlayerLevel = PlayerModel.Instance.Level
            });


            playerNameText.text = PlayerModel.Instance.Name;

            // The re-roll price depends on the player's medal level, the same lookup onReRoll uses
            // when checking food.
            foodCostNum.text = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost.ToString();

            // With an alliance, the name moves up to y 306 to leave room for the alliance line;
            // without one it sits at y 285.
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                // 联盟不为空
                playerAllianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                playerAllianceText.gameObject.SetActive(true);
                playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 306, 0);
            }
            else
            {
                playerAllianceText.gameObject.SetActive(false);
                playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 285, 0);
            }
        }

        /// <summary>
        /// Recomputes power for currentSelectTeamId with the balance cost and power rules and
        /// refreshes the slot list, so the label follows the team now selected.
        /// </summary>
        public void UpdatePlayerTeamPosInfo()
        {
            int power;
            int cost;
            Singleton<EditTeamNewModel>.Instance.GetTeamData(currentSelectTeamId)
                .GetBalanceTeamCostAndPower(out cost, out power);
            teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power);
            scrollSet.UpdatePlayerTeamPosInfo();
        }

        /// <summary>
        /// Showing is immediate: loading on, edit team disabled, opponent details and attack
        /// hidden. Hiding is delayed through a TimerManager entry with 0.3-second values, and
        /// OnCompleteTimer_HideLoading reverses the state.
        /// </summary>
        private void SetLoadingState(bool show)
        {
            if (!show)
            {
                TimerManager.Add(WindowTimerType.balanceLoading, 0.3f, 0.3f, 1).OnComplete += this.OnCompleteTimer_HideLoading;
                return;
            }

            loading.SetActive(show);
            GameButton_EditTeam.SetButtonEnable(!show);
            otherContent.SetActive(!show);
            GameButton_Attack.gameObject.SetActive(!show);
        }

        /// <summary>
        /// Ends the loading state. Attack is enabled only when the attacking team has at least one
        /// hero and race energy is above 0; with energy 0, the button shows but stays disabled.
        /// </summary>
        private void OnCompleteTimer_HideLoading()
        {
            GameButton_EditTeam.SetButtonEnable(true);
            GameButton_Attack.gameObject.SetActive(true);
            GameButton_Attack.SetButtonEnable(!this.balanceTeamData.TeamHeroIsEmpty() && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy > 0);
            loading.SetActive(false);
            otherContent.SetActive(true);
            OnUpdatePvpEnergy();
        }

        /// <summary>
        /// Fills the opponent panel from mSCRaceBalanceMatchResult.opponentInfo, so it must run
        /// only after a successful match (ret 0). A global rank of 0 or less shows "--". The
        /// loading state is cleared last, through the delayed hide.
        /// </summary>
        private void InitOtherPlayerInfo()
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.globalRank > 0)
            {
                otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_rank_current",
                    HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.globalRank);
            }
            else
            {
                otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_rank_current",
                    "--");
            }
            // The power shown is computed by RaidsBalanceModel from the whole opponent info rather
            // than read from a single field.
            otherTeamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005",
                        HotSingleton<RaidsBalanceModel>.Instance.GetBalanceMatchInfoTeamPower(
                            HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo));

            avatarItemOther.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo
                    .avatarInfo,
                ImageId = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.imageId,
                MedalLevel = 1,
                PlayerLevel = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.level
            });

            otherPlayerCupText.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.medal.ToString();
            otherPlayerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();

            otherPlayerNameText.text =
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.Name;
            otherFoodNum.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.foodReward
                .ToString();
            otherIronNum.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.ironReward
                .ToString();
            otherCupNum.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.winMedal
                .ToString();

            if (!string.IsNullOrEmpty(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.leagueName))
            {
                otherPlayerAllianceText.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.leagueName;
                otherPlayerAllianceText.gameObject.SetActive(true);
                // An opponent alliance name moves the player name up to y 315; without one it
                // stays at y 285.
                otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 315, 0);
            }
            else
            {
                otherPlayerAllianceText.gameObject.SetActive(false);
                otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 285, 0);
            }

            InitOtherPlayerHeroList();

            // 加载面板
            SetLoadingState(false);
        }

        /// <summary>
        /// Builds a five-slot team from the opponent's heroes. Each DMatchHero's position is
        /// 1-based, so position 3 goes to index 2. Slots with no hero stay null, and a position
        /// outside 1 to 5 would throw. Five items are always created, with empty slots passed as
        /// null.
        /// </summary>
        private void InitOtherPlayerHeroList()
        {
            //初始化五支队伍数据，以验证佣兵id
            List<HeroData> selectedHeroDatalist = new List<HeroData>();
            selectedHeroDatalist.Add(null);
            selectedHeroDatalist.Add(null);
            selectedHeroDatalist.Add(null);
            selectedHeroDatalist.Add(null);
            selectedHeroDatalist.Add(null);
            //创建一个数组，以获得对方队伍信息
            List<DMatchHero> otherMatchHeroList = new List<DMatchHero>();
            for (int i = 0; i < HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.heros.Count; i++)
            {
                otherMatchHeroList.Add(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.heros[i]);
            }

            foreach (var data in otherMatchHeroList)
            {
                HeroData opponentHero = new HeroData();
                // Converts the hot message hero to the main DHero type and attaches its troop and
                // equipment values.
                opponentHero.InitData(MsgUtil.ConvertToMain<msg.DHero>(data.hero),
                    data.troopSn,
                    data.troopLevel,
                    data.troopGrade,
                    data.equipmentSn,
                    data.equipmentLevel,
                    data.equipmentRank);

                selectedHeroDatalist[data.position - 1] = opponentHero;
            }

            // The filled five-slot list is handed to EditTeamNewModel.GetTeamFamiy before the
            // items are drawn.
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(selectedHeroDatalist);
            // Old items are removed first so repeated matches do not stack hero rows.
            UnityUtil.DestoryAllChild(this.otherScrollViewLoop_HeroLoopList.content);


            for (int i = 0; i < 5; i++)
            {
                RaidsHeroItemInfoScript.GetHeroItem(this.otherScrollViewLoop_HeroLoopList.content.gameObject,
                    "Hot/Window_Raids/HeroItem").
                    IniUI(selectedHeroDatalist[i], OpenHeroInfoType.OtherPlayerHeroInfo, OpenHeroInfoFrom.BalanceReadyToBattle, null, null, 0
                        , HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID);
            }
        }

        /// <summary>
        /// Returns the power from the second out value of GetTeamCostAndPower; the first is
        /// discarded.
        /// </summary>
        private int calculateTeamPower(int id)
        {
            int type1;
            int balancePower;

            var teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(id);
            teamData.GetTeamCostAndPower(out type1, out balancePower);
            return balancePower;
        }

        #endregion

        #region 回调函数

        public override void OnBack()
        {
            base.OnBack();
            closeUI();
        }

        /// <summary>
        /// Returns to the window the match flow came from, chosen by RaidsModel.pvpBattleType:
        /// stage PvP, tournament, or the tournament ready window for battle logs. Any other type
        /// opens nothing but still hides this window.
        /// </summary>
        private void closeUI()
        {
            // 打开匹配前的界面
            if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
            {
                WindowManager.ShowWindow(WindowID.WindowID_StagePvp, new Window_StagePvpScript.Param
                {
                    StagePvpFrom = StagePvpFrom.WindowBalanceReadyToBattle
                });
            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.Raids)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Tournament);
            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREADYTOBATTLE, new Window_TournamentReadyToBattle.Param
                {
                    OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                });
            }

            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREADYTOBATTLE);
            // The warning is reset so it does not show stale state the next time the window opens.
            if (warnObj != null)
            {
                warnObj.SetActive(false);
            }
        }

        /// <summary>
        /// Energy below 1 turns the cost red and shows the warning; any other value shows green and
        /// hides it.
        /// </summary>
        private void OnUpdatePvpEnergy()
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy < 1)
            {
                energyCostNum.color = UIColor.red3;
                warnObj.SetActive(true);
            }
            else
            {
                energyCostNum.color = UIColor.green1;
                warnObj.SetActive(false);
            }

            this.UpdateEnergy();
        }

        public void UpdateEnergy()
        {
            if (this.mPlayerEnergyScript != null)
            {
                this.mPlayerEnergyScript.UpdateEnergy();
            }
        }

        /// <summary>
        /// Checks food against the re-roll price for the medal level. When food is short, a confirm
        /// window offers the shortfall in exchange for gems: with a price of 500 and 300 food,
        /// LackTokenNum is 200. Its callback converts each chosen msg.DItemUse to the hot type and
        /// passes the list to buyTokForFood. With enough food, a new match starts at once.
        /// </summary>
        private void onReRoll()
        {
            int repairResourceCount = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost;
            if (PlayerModel.Instance.Food < repairResourceCount)
            {
                int needGemNum = (int)PlayerModel.Instance.GetLackTokForGem((long)(repairResourceCount - PlayerModel.Instance.GetTokForString("Food")), PlayerModel.Instance.TableFood);

                WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                {
                    Callback = (List<msg.DItemUse> useitems) =>
                    {
                        List<HotMsg.DItemUse> hotDitems = new List<HotMsg.DItemUse>();
                        for (int i = 0; i < useitems.Count; i++)
                        {
                            hotDitems.Add(MsgUtil.ConvertToHot<HotMsg.DItemUse>(useitems[i]));
                        }

                        buyTokForFood(hotDitems);
                    },
                    ConfGameResourceSn = ConfGameResource.Get(2).sn,
                    LackTokenNum = repairResourceCount - PlayerModel.Instance.GetTokForString("Food"),
                    NeedGemNum = needGemNum,
                });
            }
            else
            {
                StartPvpRematch();
            }
        }

        private void buyTokForFood(List<HotMsg.DItemUse> list)
        {
            List<long> funcList = new List<long>();
            funcList.Add((long)(int)HotSingleton<RaidsModel>.Instance.pvpBattleType);
            funcList.Add(HotSingleton<RaidsModel>.Instance.pvpBattleParam);
        }

        /// <summary>
        /// Builds a CSExchangeFunc message with the function type and every param in order, then
        /// sends it through HotNet.
        /// </summary>
        public void CSExchangeFunc(int functype, List<long> param)
        {
            HotMsg.CSExchangeFunc cmd = new HotMsg.CSExchangeFunc();
            cmd.funcType = functype;

            for (int i = 0; i < param.Count; i++)
            {
                cmd.@params.Add(param[i]);
            }

            HotNet.Send(cmd);
        }

        public void ResetClickTime()
        {
            this.sendFightTime = 0;
        }

        /// <summary>
        /// The old retry timer is stopped first so only one match loop runs, then loading is shown
        /// and a new 11-second loop starts.
        /// </summary>
        private void StartPvpRematch()
        {
            StopCallPvpMatchCoroutine();
            SetLoadingState(true);
            DelayCallPvpReMatch();
        }

        /// <summary>
        /// Clears the debounce, shows loading and sends one match request without starting the
        /// retry loop.
        /// </summary>
        private void StartPvpMatch()
        {
            sendFightTime = 0;
            SetLoadingState(true);
            SendPlayerProtectPvpMatch();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignores a click within 15 seconds of the last battle request: sent at 100.0 s, a click
        /// at 110.0 s is dropped, one at 116.0 s goes through. It also refuses while a battle
        /// relogin update is in progress. Otherwise it hides the battle screen and any download
        /// tip, sends CSRaceBalanceBattle with the attack team and opponent id, and stores the
        /// time.
        /// </summary>
        private void onAttack()
        {
            if (this.sendFightTime > 0 && (Time.realtimeSinceStartup - this.sendFightTime) < 15.0f)
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            if (HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate() == true)
            {
                //正在重连的过程中，不能再进入战斗
                LogUtil.LogInfo("防止连点");
                return;
            }

            //同步数据和请求战役匹配
            ScreenManager.HideScreen(ScreenID.Battle);
            if (WindowManager.IsActive(WindowID.WindowID_DownloadTip))
            {
                WindowManager.HideWindow(WindowID.WindowID_DownloadTip);
            }

            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceBattle(HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID,
                HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.id);
            this.sendFightTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Callback from the preloader: any failure count above 0 stops loading and shows the
        /// reconnect prompt; otherwise the button switches to its loading look and the background
        /// blocker is shown.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
                return;
            }

            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts preloading battle resources for the attack team against the current opponent,
        /// with the callbacks below for start, progress and finish.
        /// </summary>
        private void loadjAssetBeforeBattle()
        {
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            BattlePreLoadRes.preLoadRes4Pvp(HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID, HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo, startUtRotation, downloadProgress, handleOnLoadAssetFinished, false);
        }

        /// <summary>
        /// A total of 0 shows nothing; the first report with 0 loaded also starts the download tip
        /// before setting the progress.
        /// </summary>
        private void downloadProgress(int loadedCount, int sumCount)
        {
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

        // 加载失败的处理
        private void LoadFailHandle()
        {
            // Stops the preloader before showing the reconnect prompt, so no further loads run
            // behind it.
            BattlePreLoadRes.StopLoad();
            // 弹出连接失败提示框:重连 还是退出
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        /// <summary>
        /// Loads the prefabs in resourceList one at a time. Each StartLoad raises index and calls
        /// back with true, so five calls pass index 0 to 4. When index reaches 5, it collects
        /// garbage and waits two frames, then hides all UI and opens the battle screen. A failure
        /// at any step goes to LoadFailHandle instead.
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }

            if (index < this.resourceList.Count)
            {
                StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]), handleOnLoadAssetFinished);
            }
            else
            {
                System.GC.Collect();

                // Only stage PvP passes the current world map level; every other type sends 0.
                int levelId = 0;
                if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
                {
                    levelId = Singleton<WorldMapModel>.Instance.CurLevelId;
                }

                UnityUtil.SetFrameOut(2, () =>
                {
                    UIFaceManager.Hide();
                    WindowManager.HideAllWindow();
                    ScreenManager.ShowScreen(ScreenID.Battle,
                        ToolFuncs.HashMap("Data", levelId, "battleType", BattleLogic.BattleType.BALANCE_BATTLE));
                });
            }
        }

        /// <summary>
        /// Position in resourceList for the chained loads; handleOnLoadAssetFinished reads it and
        /// StartLoad's callback raises it.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Prefabs loaded in this order before entering battle; their count sets when the chain
        /// ends.
        /// </summary>
        List<string> resourceList = new List<string> { "Battle/Screen_Battle", "Battle/BattleHero", "Battle/CommonAttackItem", "Battle/DamageUI", "Battle/EnemyItem" };

        /// <summary>
        /// Loads a prefab asynchronously; the callback always reports success and does not look at
        /// the loaded object.
        /// </summary>
        private void StartLoad(string path, Action<bool> callBack)
        {
            ReplaceAssetManager.AsyncLoadPrefab(path, (objj) =>
            {
                index++;
                callBack(true);
            });
        }

        private void onPlayerInfoClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
            {
                targetId = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.id,
                teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
                OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBalanceAttack,
                isRobot = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.isRobort
            });
        }

        /// <summary>
        /// Shows the bounty tip a little up and to the right of the cup button, with a 0.5 value
        /// passed to the tip manager.
        /// </summary>
        private void onCupTipClick()
        {
            string tip = LanguageManager.Instance.GetLanguageText("raids_balance_match_available_bounty") +
                         "\n";
            TipManager.Instance.ShowCommonTip(tip,
                LanguageManager.Instance.GetLanguageText("resources_description_pvpeventbounty"),
                new Vector2(GameButton_CupTip.transform.position.x + 0.4f,
                    GameButton_CupTip.transform.position.y + 0.8f), 0.5f);
        }

        /// <summary>
        /// Records that the window was left for team editing, then opens the balance editor for the
        /// selected team with the hero restriction from the race config.
        /// </summary>
        public void ShowEditTeam()
        {
            param.OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam;
            WindowManager.ShowWindow(WindowID.WindowID_Balance_EditTeam,
                new Window_EditTeamBalance.TournamentParam
                {
                    teamId = currentSelectTeamId,
                    specialAttackSn = specialAttackSnRremain,
                    TournamentEditTeamType = OpenTournamentEditTeamType.FromBalanceReadyToBattle
                }
            );
        }

        /// <summary>
        /// Shows the energy tip 0.7 units below the energy button.
        /// </summary>
        private void onHandleRaidEnergyTips()
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("resources_name_pvpeventenergy"),
                LanguageManager.Instance.GetLanguageText("resources_description_pvpeventenergy"),
                new Vector2(GameButton_BalanceEnergy.transform.position.x,
                    GameButton_BalanceEnergy.transform.position.y - 0.7f), 0.5f);
        }

        private void onHandleFoodTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Food"),
                new Vector2(GameButton_Food.transform.position.x, GameButton_Food.transform.position.y - 0.7f), 0.5f);
        }

        #endregion

        #region 匹配请求

        /// <summary>
        /// Handles the match notification. The retry timer stops first, whatever the result. Ret 0
        /// fills in the opponent. Any other value shows a no-opponent dialog with only an OK
        /// button. OK sends one new match request except for battle logs, and closing just hides
        /// the dialog.
        /// </summary>
        private void PvpMatchResult(object value)
        {
            StopCallPvpMatchCoroutine();
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.ret == 0)
            {
                InitOtherPlayerInfo();
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    OK = () =>
                    {
                        if (HotSingleton<RaidsModel>.Instance.pvpBattleType != PvpBattleType.BattleLog)
                        {
                            SendPlayerProtectPvpMatch();
                        }

                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },
                    CloseAc = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },

                    TitleID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_desc_001"),
                    OKID =
                        LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType._openType_without_cancle,
                });
                LogUtil.LogInfo("match failed" + HotSingleton<RaidsModel>.Instance.errorCode);
            }
        }

        /// <summary>
        /// Single match request; DelayCallPvpMatch repeats it.
        /// </summary>
        private void SendPvpMatch()
        {
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceMatch();
        }

        /// <summary>
        /// 调用Pvp匹配延时，防止请求太频繁的时候后台形成队列
        /// </summary>
        private void DelayCallPvpMatch()
        {
            SendPvpMatch();
            _delayMatchCoroutine = UnityUtil.SetTimeOut(TimeSpan.TicksPerSecond * 11f / TimeSpan.TicksPerSecond,
                DelayCallPvpMatch);
        }

        private void StopCallPvpMatchCoroutine()
        {
            UnityUtil.StopCoroution(_delayMatchCoroutine);
        }

        /// <summary>
        /// Same 11-second self-rescheduling loop as DelayCallPvpMatch, started from a re-roll.
        /// </summary>
        private void DelayCallPvpReMatch()
        {
            SendPvpRematch();
            _delayMatchCoroutine =
                UnityUtil.SetTimeOut(TimeSpan.TicksPerSecond * 11f / TimeSpan.TicksPerSecond, DelayCallPvpReMatch);
        }

        /// <summary>
        /// Sends the same CSRaceBalanceMatch request as SendPvpMatch, once, without scheduling a
        /// retry.
        /// </summary>
        private void SendPlayerProtectPvpMatch()
        {
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceMatch();
        }

        private void SendPvpRematch()
        {
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceMatch();
        }

        #endregion

        #endregion
    }
}
