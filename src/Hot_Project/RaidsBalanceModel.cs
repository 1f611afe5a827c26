/*
 * Client-side model for a ranked balance match mode: it turns server messages into cached state,
 * red-dot values, popups and UI notifications, and sends the matching requests. The first init
 * message becomes the stored state, and later init and update messages copy only their specified
 * fields onto it. The match result resets a five-slot hero cache, which the team-power calculation
 * then fills by position. The box-reward helpers compare a player score against the ordered
 * ConfBalanceBonus thresholds and the list of boxes already taken. Team-membership checks read
 * team data from EditTeamNewModel, using the two fixed team IDs.
 */
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project
{
    public class RaidsBalanceModel : HotSingleton<RaidsBalanceModel>
    {
        /// <summary>
        /// Fixed team ID for the defence team. The empty setter discards any assignment, so the
        /// value stays 1201.
        /// </summary>
        public int BanDefTeamID { get { return 1201; } private set { } }
        /// <summary>
        /// Fixed team ID for the attack team, also unchangeable through its empty setter.
        /// </summary>
        public int BanAtkTeamID { get { return 1301; } private set { } }
        public int rebattleAmount { get; set; }

        /// <summary>
        /// Hero data for the matched team, one slot per position. SCRaceBalanceMatchResult sizes it
        /// to five null slots, and GetBalanceMatchInfoTeamPower writes into those slots.
        /// </summary>
        List<HeroData> _teamHeroBalanceData = new List<HeroData>();
        /// <summary>
        /// Sn values of bonus boxes already claimed. The bonus helpers below read it, and
        /// SCBalanceTakeBox appends to it.
        /// </summary>
        public List<int> _BalanceTakeBoxs = new List<int>();
        public HotMsg.DMatchInfo dMatchInfo { get; private set; }
        public HotMsg.SCRaceBalanceInit mSCRaceBalanceInit { get; private set; }
        public SCRaceBalanceUpdate mSCRaceBalanceUpdate { get; private set; }
        public SCRaceBalanceLogUpdate mSCRaceBalanceLogUpdate { get; private set; }
        public SCRaceBalanceMatchResult mSCRaceBalanceMatchResult { get; private set; }
        public SCRaceBalanceBattle mSCRaceBalanceBattle { get; private set; }
        public SCRaceBalanceGainRankReward mSCRaceBalanceGainRankReward { get; private set; }
        public SCRaceBalanceRanking mSCRaceBalanceRanking { get; private set; }

        #region 匹配
        #region 报名
        /// <summary>
        /// Builds a HeroData for each hero in the match info and stores it at slot position-1, so
        /// SCRaceBalanceMatchResult must have created the five slots first, and positions must lie
        /// in 1..5. It returns the sum of each hero's FightNum, plus its carried troop's TeamPower
        /// when a troop exists and troopSn is above 5, plus its artifact's Power when one is
        /// carried. Example: FightNum 1000, troopSn 7 with TeamPower 200, and artifact Power 50
        /// gives 1250 for that hero.
        /// </summary>
        public int GetBalanceMatchInfoTeamPower(HotMsg.DMatchInfo info)
        {
            int teamPower = 0;
            foreach(HotMsg.DMatchHero data in info.heros)
            {
                var heroData = new HeroData();
                heroData.InitData(
                    MsgUtil.ConvertToMain<msg.DHero>(data.hero),
                    data.troopSn,
                    data.troopLevel,
                    data.troopGrade,
                    data.equipmentSn,
                    data.equipmentLevel,
                    data.equipmentRank
                );
                _teamHeroBalanceData[(int)data.position-1] = heroData;
                teamPower = teamPower+ heroData.FightNum;
                if (heroData.carryTroop != null && data.troopSn > 5)
                {
                    teamPower = teamPower + heroData.carryTroop.TeamPower;
                }
                if(heroData.carryArtifact != null)
                {
                    teamPower = teamPower + heroData.carryArtifact.Power;
                }
            }
            return teamPower;
        }


        /// <summary>
        /// On the first call the whole message is stored and a ranking request is sent. On later
        /// calls only sn and the fields flagged as specified are copied onto the stored state, so
        /// omitted fields keep their earlier values.
        /// </summary>
        public void SCRaceBalanceInit(HotMsg.SCRaceBalanceInit data)
        {
            if(mSCRaceBalanceInit != null)
            {
                mSCRaceBalanceInit.sn = data.sn;
                if (data.raceBalance.raceBalanceStatusSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.raceBalanceStatus = data.raceBalance.raceBalanceStatus;
                }
                if (data.raceBalance.scoreSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.score = data.raceBalance.score;
                }
                if (data.raceBalance.energySpecified)
                {
                    mSCRaceBalanceInit.raceBalance.energy = data.raceBalance.energy;
                }
                if (data.raceBalance.attackNumSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.attackNum = data.raceBalance.attackNum;
                }
                if (data.raceBalance.failureSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.failure = data.raceBalance.failure;
                }
                if (data.raceBalance.buyFailureNumSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.buyFailureNum = data.raceBalance.buyFailureNum;
                }
                if (data.raceBalance.rewardFlagSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.rewardFlag = data.raceBalance.rewardFlag;
                }
                if (data.raceBalance.lastTimeSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.lastTime = data.raceBalance.lastTime;
                }
                if (data.raceBalance.signUpSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.signUp = data.raceBalance.signUp;
                }
                if (data.raceBalance.rankRatioSpecified)
                {
                    mSCRaceBalanceInit.raceBalance.rankRatio = data.raceBalance.rankRatio;
                }
            }
            else
            {
                mSCRaceBalanceInit = data;
                CSRaceBalanceRanking();
            }

            // takeBoxs is not merged above, so after the first message this reads the stored list.
            // The assignment shares that list, so boxes added later in SCBalanceTakeBox also
            // appear in the stored init data.
            _BalanceTakeBoxs = mSCRaceBalanceInit.raceBalance.takeBoxs;
            // Red dots are recomputed after every merge, because status, signUp and energy may
            // have changed.
            SetRedNodeState();
            NotificationManager.Instance.Notify("ApplicationCMD_RAIDS_NEW_BALANCE_UPDATE");
        }

        /// <summary>
        /// Merges a partial update into the init state using the same specified-field rule as
        /// SCRaceBalanceInit. It dereferences mSCRaceBalanceInit, so an init message must have
        /// arrived first. takeBoxs is not touched here.
        /// </summary>
        public void SCRaceBalanceUpdate(SCRaceBalanceUpdate data)
        {
            mSCRaceBalanceUpdate = data;
            if (mSCRaceBalanceUpdate.raceBalance.raceBalanceStatusSpecified)
            {
                mSCRaceBalanceInit.raceBalance.raceBalanceStatus = mSCRaceBalanceUpdate.raceBalance.raceBalanceStatus;
            }
            if (mSCRaceBalanceUpdate.raceBalance.scoreSpecified)
            {
                mSCRaceBalanceInit.raceBalance.score = mSCRaceBalanceUpdate.raceBalance.score;
            }
            if (mSCRaceBalanceUpdate.raceBalance.energySpecified)
            {
                mSCRaceBalanceInit.raceBalance.energy = mSCRaceBalanceUpdate.raceBalance.energy;
            }
            if (mSCRaceBalanceUpdate.raceBalance.attackNumSpecified)
            {
                mSCRaceBalanceInit.raceBalance.attackNum = mSCRaceBalanceUpdate.raceBalance.attackNum;
            }
            if (mSCRaceBalanceUpdate.raceBalance.failureSpecified)
            {
                mSCRaceBalanceInit.raceBalance.failure = mSCRaceBalanceUpdate.raceBalance.failure;
            }
            if (mSCRaceBalanceUpdate.raceBalance.buyFailureNumSpecified)
            {
                mSCRaceBalanceInit.raceBalance.buyFailureNum = mSCRaceBalanceUpdate.raceBalance.buyFailureNum;
            }
            if (mSCRaceBalanceUpdate.raceBalance.rewardFlagSpecified)
            {
                mSCRaceBalanceInit.raceBalance.rewardFlag = mSCRaceBalanceUpdate.raceBalance.rewardFlag;
            }
            if (mSCRaceBalanceUpdate.raceBalance.lastTimeSpecified)
            {
                mSCRaceBalanceInit.raceBalance.lastTime = mSCRaceBalanceUpdate.raceBalance.lastTime;
            }
            if (mSCRaceBalanceUpdate.raceBalance.signUpSpecified)
            {
                mSCRaceBalanceInit.raceBalance.signUp = mSCRaceBalanceUpdate.raceBalance.signUp;
            }
            if (mSCRaceBalanceUpdate.raceBalance.rankRatioSpecified)
            {
                mSCRaceBalanceInit.raceBalance.rankRatio = mSCRaceBalanceUpdate.raceBalance.rankRatio;
            }

            SetRedNodeState();
            NotificationManager.Instance.Notify("ApplicationCMD_RAIDS_NEW_BALANCE_UPDATE");
        }

        /// <summary>
        /// The first log message is stored as is. Later ones update defenseRatio if it is specified
        /// and append each battle log whose id is not already present, so repeated ids are ignored.
        /// Example: the stored ids are {1,2} and the incoming ids are {2,3,3}, which gives {1,2,3},
        /// because a log appended earlier in the same batch is then found by the id search.
        /// </summary>
        public void SCRaceBalanceLogUpdate(SCRaceBalanceLogUpdate data)
        {
            if(mSCRaceBalanceLogUpdate != null)
            {
                if (data.defenseRatioSpecified)
                {
                    mSCRaceBalanceLogUpdate.defenseRatio = data.defenseRatio;
                }
                for (int i=0;i< data.battleLog.Count;i++)
                {
                    DRaceBalanceBattleLog battleLog = data.battleLog[i];
                    // When the stored list is null or empty, the whole incoming batch is copied in
                    // and the loop stops, so duplicates within that batch are kept as they are.
                    if(mSCRaceBalanceLogUpdate.battleLog != null && mSCRaceBalanceLogUpdate.battleLog.Count > 0)
                    {
                        int battleIndex = -1;
                        for(int j = 0; j < mSCRaceBalanceLogUpdate.battleLog.Count;j++)
                        {
                            if(mSCRaceBalanceLogUpdate.battleLog[j].id == battleLog.id)
                            {
                                battleIndex = j;
                            }
                        }
                        if(battleIndex == -1)
                        {
                           mSCRaceBalanceLogUpdate.battleLog.Add(battleLog);
                        }
                    }
                    else
                    {
                        mSCRaceBalanceLogUpdate.battleLog = new List<DRaceBalanceBattleLog>();
                        mSCRaceBalanceLogUpdate.battleLog.AddRange(data.battleLog);
                        break;
                    }
                }
            }
            else
            {
                mSCRaceBalanceLogUpdate = data; 
            }
            NotificationManager.Instance.Notify("ApplicationCMD_RAIDS_NEW_BALANCE_UPDATE");
        }

        public void CSRaceBalanceSignUp()
        {
            HotNet.Send(new CSRaceBalanceSignUp(),true);
        }

        /// <summary>
        /// Only a success result shows anything: a one-button dialog that fills the time left until
        /// the match begins into a localized message. Any other result is ignored here.
        /// </summary>
        public void SCRaceBalanceSignUpResult(SCRaceBalanceSignUpResult data)
        {
            if(data.ret == (int)SceneRetEnum.SCENE_RET_SUCCESS)
            {
                string beginTimesInfo = GetBeginTimesInfo();
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("raids_balance_match_registration_registered_title"),
                    InfoID = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_registration_ongoing_message"), beginTimesInfo),
                    OpenType = OpenTwiceNotarizeType.OneButton,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    }
                });
            }
        }

        public void CSRaceBalanceMatch()
        {
            HotNet.Send(new CSRaceBalanceMatch(),true);
        }

        /// <summary>
        /// Caches the match result and resets the hero cache to exactly five null slots, one per
        /// team position. GetBalanceMatchInfoTeamPower relies on this before it indexes by
        /// position.
        /// </summary>
        public void SCRaceBalanceMatchResult(SCRaceBalanceMatchResult data)
        {
            mSCRaceBalanceMatchResult = data;
            _teamHeroBalanceData.Clear();
            _teamHeroBalanceData.Add(null);
            _teamHeroBalanceData.Add(null);
            _teamHeroBalanceData.Add(null);
            _teamHeroBalanceData.Add(null);
            _teamHeroBalanceData.Add(null);
            NotificationManager.Instance.Notify("ApplicationCMD_BalanceMatch");
        }


        #endregion
        #endregion

        #region 战斗
        /// <summary>
        /// The ident comes from BattleServerModel's GetGuid, and the request is sent with the same
        /// true flag as the other requests in this class.
        /// </summary>
        public void CSRaceBalanceBattle(int teamId, long targetId)
        {
            var msg = new CSRaceBalanceBattle
            {
                ident = HotSingleton<BattleServerModel>.Instance.GetGuid(),
                teamId = teamId,
                targetId = targetId
            };
            HotNet.Send(msg,true);
        }

        /// <summary>
        /// Keeps the battle result locally and passes the same message to BattleServerModel, which
        /// handles the battle itself.
        /// </summary>
        public void SCRaceBalanceBattle(SCRaceBalanceBattle data)
        {
            mSCRaceBalanceBattle = data;
            HotSingleton<BattleServerModel>.Instance.SCRaceBalanceBattle(data);            
        }
        #endregion
        #region　购买失败次数
        /// <summary>
        /// The gem balance is checked locally before any request. With enough gems, the purchase is
        /// sent only when the player confirms the token dialog. Otherwise the not-enough-gems
        /// prompt opens instead.
        /// </summary>
        public void CSRaceBalanceBuyFailure(int needNum)
        {
            if(PlayerModel.Instance.Gem >= needNum)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param()
                {
                    Action_Confirm = () =>
                    {
                        HotNet.Send(new CSRaceBalanceBuyFailure(), true);
                    },
                    NeedGemNum = needNum
                });
            }
            else
            {
                GemNotEnoughTip();
            }          
        }

        /// <summary>
        /// Its OK button opens the shop on its gem page, and closing that shop then opens the
        /// general settings window.
        /// </summary>
        private void GemNotEnoughTip()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param { OpenShopType = OpenShopType.Gem, CloseCallBack = () => { WindowManager.ShowWindow(WindowID.WindowID_GeneralSettings); } });
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.OneButton,
                OKID = "insufficient_gems_panel_btn_001",
            });
        }

        public void SCRaceBalanceBuyFailure(SCRaceBalanceBuyFailure data)
        {
            _ = data.ret;
        }
        #endregion


        #region 领取奖励
        /// <summary>
        /// On success it shows the reward window right away if the raids window is open or active.
        /// Otherwise it queues the message in MessageQueueManager, so the reward can be shown
        /// later. Failure results are ignored.
        /// </summary>
        public void SCRaceBalanceGainRankReward(SCRaceBalanceGainRankReward data)
        {
            if(data.ret == (int)SceneRetEnum.SCENE_RET_SUCCESS)
            {
                mSCRaceBalanceGainRankReward = data;
                if (WindowManager.IsOpen(WindowID.WindowID_Window_Raids) || WindowManager.IsActive(WindowID.WindowID_Window_Raids))
                {
                    WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCEREWARD, new Window_BalanceBoxGetReward.Param()
                    {
                        Score = data.score,
                        RankRatio = data.rankRatio,
                        DDropInfo = data.dropInfo
                    });
                }
                else
                {
                    Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MSG_CLIENT_BALANCE_REWARD, true, data);
                }
            }
        }
        #endregion

        #region 排名
        public void CSRaceBalanceRanking()
        {
            HotNet.Send(new CSRaceBalanceRanking(), true);
        }
        #endregion

        #region 数据更新
        public void CSRaceBalanceData()
        {
            HotNet.Send(new CSRaceBalanceData(),true);
        }
        #endregion

        #region 响应
        public void SCRaceBalanceRanking(SCRaceBalanceRanking data)
        {
            mSCRaceBalanceRanking = data;
        }
        #endregion

        #region 领取宝箱奖励
        /// <summary>
        /// A reward popup and a box-refresh notification appear only when the drop list has at
        /// least one bonus. On any success the box id is recorded once, so a repeated success for
        /// the same box leaves the list unchanged.
        /// </summary>
        public void SCBalanceTakeBox(SCBalanceTakeBox data)
        {
            if (data.result)
            {
                if (data.dropInfo != null && data.dropInfo.bonus.Count > 0)
                {
                    WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCElITTLEBOXGETREWARD, new Window_BalanceLittleBoxGetReward.Param()
                    {
                        DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo)
                    });
                    NotificationManager.Instance.Notify("ApplicationCMD_BalanceRefreshRewardBox");
                }
                if (!_BalanceTakeBoxs.Contains(data.boxId))
                {
                    _BalanceTakeBoxs.Add(data.boxId);
                }
            }
            else
            {
                // On failure only the server error code is logged, and the taken-box list is left
                // as it was.
                LogUtil.LogError($"平横战领取宝箱错误,errorCode = {data.code}");
            }
        }
        #endregion


        #region 红点
        /// <summary>
        /// Chooses the red-dot value from the stored init state, so SCRaceBalanceInit must have run
        /// first. Active and not signed up gives 1. Active and signed up gives 0 only when the
        /// defence team exists and is full, otherwise 1. Signed up, in the DoingTask state and with
        /// energy above 0 gives 2. Every other case gives 0.
        /// </summary>
        public void SetRedNodeState()
        {
            if(mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.BeingActive && !mSCRaceBalanceInit.raceBalance.signUp)
            {
                SetRedNode(1);
            }
            else if(mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.BeingActive && mSCRaceBalanceInit.raceBalance.signUp)
            {
                TeamData banDefTeam = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(BanDefTeamID);
                int redValue = banDefTeam != null && banDefTeam.TeamHeroIsFull() ? 0 : 1;
                SetRedNode(redValue);
            }
            else if(mSCRaceBalanceInit.raceBalance.signUp && mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.DoingTask && mSCRaceBalanceInit.raceBalance.energy > 0)
            {
                SetRedNode(2);
            }
            else
            {
                SetRedNode(0);
            }

        }
        /// <summary>
        /// Writes the same value to all three balance red-dot points, so they always show the same
        /// state.
        /// </summary>
        public void SetRedNode(int value)
        {
            Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.RaidsBalance, value);
            Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.RaidsBalanceMainUI, value);
            Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BalanceIconMainUI, value);
        }
        #endregion

        #region 其他功能
        /// <summary>
        /// Checks only the defence team, unlike the troop and artifact checks, which also look at
        /// the attack team.
        /// </summary>
        public bool HeroInBalanceTeam(int heroID)
        {
            if (Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanDefTeamID).heroDict.ContainsValue(heroID))
                return true;
            return false;
        }

        /// <summary>
        /// True if the troop is assigned in either the defence team or the attack team.
        /// </summary>
        public bool TroopInBalanceTeam(int troopID)
        {
            var balanceTeam = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanDefTeamID);
            var normalTeam = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanAtkTeamID);
            if (balanceTeam.troopDict.ContainsValue(troopID) || normalTeam.troopDict.ContainsValue(troopID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True if the artifact is assigned in either the defence team or the attack team.
        /// </summary>
        public bool ArtifactInBalanceTeam(int artifactID)
        {
            var balanceTeam = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanDefTeamID);
            var normalTeam = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanAtkTeamID);
            if (balanceTeam.artifactDict.ContainsValue(artifactID) || normalTeam.artifactDict.ContainsValue(artifactID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the defence team ID when that team contains the hero, otherwise 0.
        /// </summary>
        public int GetBalanceTeamID(int heroID)
        {
            if (Singleton<EditTeamNewModel>.Instance.GetShowTeamData(BanDefTeamID).heroDict.ContainsValue(heroID))
            {
                return BanDefTeamID;
            }
            return 0;
        }

        /// <summary>
        /// Walks the bonus thresholds in order and stops at the first one above the score, so the
        /// early break assumes the values are ascending. It returns the sn of the first threshold
        /// that is reached but not yet taken, or -1 if there is none. Example: values 100/200/300,
        /// score 250, and the 100 box taken gives the sn of the 200 box.
        /// </summary>
        public int GetBalanceBonusID(int PlayerScore)
        {
            int bonusID = -1;
            for (int i = 0; i < ConfBalanceBonus.array.Count; i++)
            {
                if (PlayerScore < ConfBalanceBonus.array[i].value)
                {
                    break;
                }
                if (_BalanceTakeBoxs == null || !_BalanceTakeBoxs.Contains(ConfBalanceBonus.array[i].sn))
                {
                    bonusID = ConfBalanceBonus.array[i].sn;
                    return bonusID;
                }
            }
            return bonusID;
        }


        /// <summary>
        /// Returns the first threshold at or above the score, or the last threshold if the score is
        /// above all of them. Example: values 100/200/300 give 200 for a score of 150 or 200, and
        /// 300 for a score of 350.
        /// </summary>
        public int GetBalanceCurSlider(int PlayerScore)
        {
            int count = ConfBalanceBonus.array.Count;
            for (int i = 0; i < ConfBalanceBonus.array.Count; i++)
            {
                if (PlayerScore <= ConfBalanceBonus.array[i].value)
                {
                    return ConfBalanceBonus.array[i].value;
                }
            }
            return ConfBalanceBonus.array[count - 1].value;
        }


        /// <summary>
        /// Counts thresholds the score has reached whose boxes are not yet taken. Example: values
        /// 100/200/300, score 250, and the 100 box taken gives 1.
        /// </summary>
        public int GetBalanceCanGetBoxNum(int PlayerScore)
        {
            int boxCount = 0;
            for (int i = 0; i < ConfBalanceBonus.array.Count; i++)
            {
                if (PlayerScore >= ConfBalanceBonus.array[i].value && !_BalanceTakeBoxs.Contains(ConfBalanceBonus.array[i].sn))
                {
                    boxCount++;
                }
            }
            return boxCount;
        }

        /// <summary>
        /// Returns the value of the first reached threshold whose box is not taken, or 0 if none
        /// qualifies. Example: values 100/200/300, score 250 and no box taken gives 100.
        /// </summary>
        public int GetBalanceCurRankScore(int PlayerScore)
        {
            int curRankScore = 0;
            for (int i = 0; i < ConfBalanceBonus.array.Count; i++)
            {
                if (PlayerScore >= ConfBalanceBonus.array[i].value && !_BalanceTakeBoxs.Contains(ConfBalanceBonus.array[i].sn))
                {
                    curRankScore = ConfBalanceBonus.array[i].value;
                    break;
                }
            }
            return curRankScore;
        }

        /// <summary>
        /// Time left until the match begins. This is the configured start time of the current
        /// activity, plus the prepare-time constant, minus the current timestamp, then formatted as
        /// text. Example: a start timestamp T, a prepare time of 600 and a current time of T+100
        /// gives 500.
        /// </summary>
        private string GetBeginTimesInfo()
        {
            ConfBalanceActive confBalanceActive = ConfBalanceActive.Get(mSCRaceBalanceInit.sn);
            int prepareTime = int.Parse(ConfConstants.Get("BALANCE_MATCH_PREPARE_TIME").value);
            int beginTime = (int)(TimeHelper.StringDataTimeToTimestamp(confBalanceActive.startTime) + prepareTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            string beginTimesInfo = TimeHelper.ToTimeText4(beginTime);
            return beginTimesInfo;
        }

        #endregion
    }
}
