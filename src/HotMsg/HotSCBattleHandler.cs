/*
 * Routes server-to-client battle messages to game models and result windows. Register binds each
 * message id to a private handler through MsgHandler.RegIL, and UnRigester removes the same pairs.
 * Most handlers cast the payload, throw InvalidCastException on a mismatch, and pass it to a
 * singleton model. The main path is the battle result: OnSCBattleResult hands the message to
 * SCBattleResultSucceed. That method first records progress and analytics through
 * SetBattleResultData, then, only while the Battle screen is current, picks a result window or
 * screen jump by battle type or error code. Sweep handlers open the same result window without a
 * battle.
 */
using Hot_Project;
using msg;
using System;
using UnityEngine;
using Utils;

namespace HotMsg
{
    using BabylonTowerModel = Hot_Project.BabylonTowerModel;
    using BattleType = Hot_Project.BattleLogic.BattleType;
    using BattleManager = Hot_Project.BattleManager;
    using BattleServerModel = Hot_Project.BattleServerModel;
    using QuestMapModel = Hot_Project.QuestMapModel;
    using RaidsModel = Hot_Project.RaidsModel;
    /// <summary>
    /// Holds no fields of its own, so every handler reads and writes state only through singletons
    /// such as BattleServerModel, WorldMapModel, QuestMapModel and EditTeamNewModel, and through
    /// static WindowManager and ScreenManager calls.
    /// </summary>
    public class HotSCBattleHandler : IMessageHandler
    {
        /// <summary>
        /// Each RegIL here has a matching UnRegIL in UnRigester with the same id and method group,
        /// so the two lists pair one-to-one. A new message needs a line in each method.
        /// </summary>
        public void Register()
        {
            // PvP match and battle flow: start, match, match result, rematch and rebattle.
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_PVP_BATTLE, OnSCPvpBattle);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_PVP_MATCH, OnSCPvpMatch);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_PVP_MATCH_RESULT, OnSCPvpMatchResult);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_PVP_REMATCH, OnSCPvpRematch);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_PVP_REBATTLE, OnSCPvpRebattle);

            // Stage battles, sweeps and the shared battle result message that drives
            // SCBattleResultSucceed.
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_STAGE_LEVEL_BATTLE, OnSCStageLevelBattle);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_SWEEP_STAGE_LEVEL, OnSCSweepStageLevel);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_BATTLE_RESULT, OnSCBattleResult);

            // Resurrect requests and battle log traffic, handled by BattleServerModel and
            // BattleLogModel.
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_RESURRECT_BATTLE, OnSCResurrectBattle);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_BATTLE_LOG_UPDATE, OnSCBattleLogUpdate);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_GET_BATTLE_LOG, OnSCGetBattleLog);

            MsgHandler.RegIL((int)MessageConstants.MSG_SC_OPEN_PVP_BATTLE_BOX, OnSCOpenPvpBattleBox);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_LASTBATTLE_TEAM, OnSCLastbattleTeam);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_LEAGUE_BOSS_BATTLE, OnSCLeagueBossBattle);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_USE_BATTLE_ENERGY, OnSCUseBattleEnergy);

            //扫荡活动关卡
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_SWEEP_ACTIVITY_STAGE_LEVEL, OnSCSweepActivityStageLevel);

            //战斗校验
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_BATTLE_VALIDATE, OnSCBattleValidate);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_BATTLE_VALIDATE_RESULT, OnSCBattleValidateResult);
            MsgHandler.RegIL((int)MessageConstants.MSG_SC_BATTLE_REPORT, OnSCBattleReport);
        }

        /// <summary>
        /// Mirrors Register entry for entry. The same method group is passed for each id, and C#
        /// delegates built from the same instance method compare equal, so each removal matches the
        /// delegate registered earlier.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_PVP_BATTLE, OnSCPvpBattle);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_PVP_MATCH, OnSCPvpMatch);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_PVP_MATCH_RESULT, OnSCPvpMatchResult);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_PVP_REMATCH, OnSCPvpRematch);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_PVP_REBATTLE, OnSCPvpRebattle);

            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_STAGE_LEVEL_BATTLE, OnSCStageLevelBattle);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_SWEEP_STAGE_LEVEL, OnSCSweepStageLevel);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_BATTLE_RESULT, OnSCBattleResult);

            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_RESURRECT_BATTLE, OnSCResurrectBattle);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_BATTLE_LOG_UPDATE, OnSCBattleLogUpdate);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_GET_BATTLE_LOG, OnSCGetBattleLog);

            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_OPEN_PVP_BATTLE_BOX, OnSCOpenPvpBattleBox);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_LASTBATTLE_TEAM, OnSCLastbattleTeam);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_LEAGUE_BOSS_BATTLE, OnSCLeagueBossBattle);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_USE_BATTLE_ENERGY, OnSCUseBattleEnergy);
            //扫荡活动关卡
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_SWEEP_ACTIVITY_STAGE_LEVEL, OnSCSweepActivityStageLevel);
            //战斗校验
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_BATTLE_VALIDATE, OnSCBattleValidate);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_BATTLE_VALIDATE_RESULT, OnSCBattleValidateResult);
            MsgHandler.UnRegIL((int)MessageConstants.MSG_SC_BATTLE_REPORT, OnSCBattleReport);
        }

        /// <summary>
        /// The as cast gives null for a payload of any other type or a null payload, so the handler
        /// throws instead of passing null into BattleServerModel.SCPvpBattle.
        /// </summary>
        private void OnSCPvpBattle(object obj)
        {
            var msg = obj as SCPvpBattle;
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            HotSingleton<BattleServerModel>.Instance.SCPvpBattle(msg);
        }
        private void OnSCPvpBattleResult(object obj)
        {
        }

        /// <summary>
        /// Only logs the result flag. No model state changes on a match reply.
        /// </summary>
        private void OnSCPvpMatch(object obj)
        {
            SCPvpMatch msg = obj as SCPvpMatch;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            LogUtil.LogInfo("OnSCPvpMatch match-------------- " + msg.result.ToString());
        }

        /// <summary>
        /// Logs the result and forwards to RaidsModel rather than BattleServerModel, so match
        /// results feed the raid and contest state.
        /// </summary>
        private void OnSCPvpMatchResult(object obj)
        {
            SCPvpMatchResult msg = obj as SCPvpMatchResult;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            LogUtil.LogInfo("OnSCPvpMatchResult result -------------" + msg.result.ToString());
            HotSingleton<RaidsModel>.Instance.SCPvpMatchResult(msg);
        }

        /// <summary>
        /// Only logs the result flag, as the match handler does.
        /// </summary>
        private void OnSCPvpRematch(object obj)
        {
            SCPvpRematch msg = obj as SCPvpRematch;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            LogUtil.LogInfo("OnSCPvpRematch result -------------" + msg.result.ToString());
        }

        /// <summary>
        /// Only a failed rebattle is acted on, by logging its error code. A successful one does
        /// nothing here.
        /// </summary>
        private void OnSCPvpRebattle(object obj)
        {
            SCPvpRebattle msg = obj as SCPvpRebattle;
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            if (!msg.result)
            {
                LogUtil.LogInfo("SCPvpRebattle errorCode -------------" + msg.errorCode.ToString());
            }
        }

        //关卡活动初始化
        private void OnSCStageLevelInfoInit(object obj)
        {
            SCStageLevelInfoInit msg = obj as SCStageLevelInfoInit;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            Singleton<WorldMapModel>.Instance.SCStageLevelInfoInit(MsgUtil.ConvertToMain<msg.SCStageLevelInfoInit>(msg));
        }
        /// <summary>
        /// Stage battle starts go to BattleServerModel, the same model that handles PvP and league
        /// boss battle starts.
        /// </summary>
        private void OnSCStageLevelBattle(object obj)
        {
            SCStageLevelBattle msg = obj as SCStageLevelBattle;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            HotSingleton<BattleServerModel>.Instance.SCStageLevelBattle(msg);
        }
        private void OnSCStageLevelBattleResult(object obj)
        {
        }
        private void OnSCObtainChapterBoxReward(object obj)
        {
            SCObtainChapterBoxReward msg = obj as SCObtainChapterBoxReward;
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            Singleton<WorldMapModel>.Instance.SCObtainChapterBoxReward(MsgUtil.ConvertToMain<msg.SCObtainChapterBoxReward>(msg));
        }

        /// <summary>
        /// Unlike the other handlers, a failed cast does not throw. It sends the player to the home
        /// screen first and then logs an error, so a bad payload still leaves the battle instead of
        /// stopping dispatch.
        /// </summary>
        private void OnSCBattleResult(object obj)
        {
            SCBattleResult msg = obj as SCBattleResult;
            if (msg == null)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                LogUtil.LogError("OnSCBattleResult msg is null");
                return;
            }

            SCBattleResultSucceed(msg);
        }


        /// <summary>
        /// Public and static so it can be called with a message from outside this handler. Despite
        /// the name, it runs for failed results too: msg.result picks between the per-battle-type
        /// display branch and the error-code branch. A null msg throws at the msg.result check,
        /// because SetBattleResultData skips null silently and does not stop the method.
        /// </summary>
        public static void SCBattleResultSucceed(SCBattleResult msg)
        {
            // Runs before any early return below, so it happens for every result, including
            // failures and results that arrive off the Battle screen.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultBool();
            // Progress and analytics updates run before the Battle-screen check, so they apply
            // even when the player has already left the battle. The method also does nothing for
            // failed results.
            SetBattleResultData(msg);

            // A failed result is only logged here. Navigation for failures happens further down,
            // and only if the Battle screen is still current.
            if (!msg.result)
            {
                LogUtil.LogErrorFormat("OnSCBattleResult errorCode : {0}", msg.errorCode);
            }
            //上传详细的战斗日志
            if (msg.needPushDetailLogSpecified && msg.needPushDetailLog == true)
            {
                // Passes BattleServerModel.SendBattleDetailLogReport to EventHelper.Instance.Do.
                // Both the Specified flag and a true value are required, so a field the server did
                // not send counts as false.
                EventHelper.Instance.Do(HotSingleton<BattleServerModel>.Instance.SendBattleDetailLogReport);
            }
            //pvp派对赛逃跑，无需展示战斗面板,直接弹结算面板看奖励
            if (msg.battleType == BattleType.PVP && HotSingleton<BattleManager>.Instance.isFledBattle)
            {
                // For a fled PvP battle, the result window is built here, ahead of the
                // Battle-screen check, so the rewards appear even if another screen is now
                // current. pvpBattleType arrives as an int and is cast to PvpBattleType.
                Window_PvpBattleResultScript.Param param = new Window_PvpBattleResultScript.Param();
                param.dDropInfo = msg.dropInfo;
                param.isWin = msg.win;
                param.targetId = (int)msg.targetId;
                param.medalChange = msg.medalChange;
                param.battleType = msg.battleType;
                param.pvpBattleType = (PvpBattleType)msg.pvpBattleType;
                param.pvpBattleParam = msg.pvpBattleParam;
                param.IsShowEffect = true;

                // If the PvP result window is already open, the same param goes out as an
                // ApplicationCMD_UPDATE_PVP_RESULT notification instead of a second ShowWindow
                // call.
                if (WindowManager.IsOpen(WindowID.WindowID_Pvp_BattleResult))
                {
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_PVP_RESULT, param);
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Pvp_BattleResult, param);
                }
            }

            // Everything below drives the battle UI. If the player is on any other screen, the
            // result has already been stored above and nothing else happens, including the
            // error-code navigation.
            if (ScreenManager.CurrentScreen != ScreenID.Battle)
                return;

            // A true result branches on battle type and finishes with the win-flag check. A false
            // result branches on errorCode instead.
            if (msg.result)
            {
                // With IsFightingMsgLog set, the result goes to BattleServerModel.SCBattleResult
                // and no per-type window opens. The win-flag check at the end still runs.
                if (GameConfigManager.Instance.IsFightingMsgLog)
                {
                    HotSingleton<BattleServerModel>.Instance.SCBattleResult(msg);
                }
                //这里才是战斗面板
                else if (msg.battleType == BattleType.STAGE_LEVEL)
                {
                    //如果是战斗中切回来的则不显示
                    if (HotSingleton<BattleManager>.Instance.isFledBattle)
                    {
                        // A fled stage battle shows no result window. The level id in targetId is
                        // looked up in WorldMapModel to find its chapter, and the player jumps to
                        // that chapter map. The return also skips hiding the view root, the guide
                        // step and the win-flag check.
                        int missonId = (int)msg.targetId;

                        int chapterId = Singleton<WorldMapModel>.Instance.GetLevelInfo(missonId).ChapterId;

                        Singleton<JumpManager>.Instance.JumpMapChapter(new object[] { chapterId });
                        return;
                    }

                    if (msg.win)
                    {
                        // The story resource check runs only on a win, matching the first-clear
                        // bookkeeping done in SetBattleResultData.
                        Singleton<WorldMapModel>.Instance.CheckStoryResDownload();
                    }

                    // Defaults to false when the optional field was not sent, so an absent flag
                    // never grants the video reward.
                    bool watchVideoReward = false;
                    if (msg.watchVideoRewardSpecified)
                    {
                        watchVideoReward = msg.watchVideoReward;
                    }
                    // During a local guide battle no result window opens, but the battle view is
                    // still hidden and the guide still advances below.
                    if (!Singleton<GuideManager>.Instance.IsLocalGuideBattle)
                    {
                        Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                        param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                        param.IsWin = msg.win;
                        // failReason, round and maxRound are passed through so the window can
                        // explain a defeat. failReason is cast to BattleDefeatReason.
                        param.reason = (BattleDefeatReason)msg.failReason;
                        param.roundTime = msg.round;
                        param.roundTimeLimit = msg.maxRound;
                        param.MissonID = (int)msg.targetId;
                        param.BattleType = msg.battleType;
                        param.IsShowEffect = true;
                        param.watchVideoReward = watchVideoReward;
                        WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);
                    }

                    // Hides the current screen's view root behind the result window.
                    // OnSCResurrectBattle sets it active again when a resurrect succeeds.
                    ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);

                    // The guide advances only after the result window has been requested and the
                    // battle view hidden.
                    if (Singleton<GuideManager>.Instance.IsGuide)
                        Singleton<GuideManager>.Instance.Next();
                }
                else if (msg.battleType == BattleType.PVP)
                {
                    // Same PvpStage win condition that SetBattleResultData uses to mark the stage
                    // level passed.
                    if (msg.win && msg.pvpBattleType == (int)PvpBattleType.PvpStage)
                    {
                        Singleton<WorldMapModel>.Instance.CheckStoryResDownload();
                    }

                    // Passes false as the second argument, unlike the mine battle branch, which
                    // uses the default.
                    ScreenManager.HideScreen(ScreenID.Battle, false);

                    // Built the same way as the fled-battle param above.
                    Window_PvpBattleResultScript.Param param = new Window_PvpBattleResultScript.Param();
                    param.dDropInfo = msg.dropInfo;
                    param.isWin = msg.win;
                    param.targetId = (int)msg.targetId;
                    param.medalChange = msg.medalChange;
                    param.battleType = msg.battleType;
                    param.pvpBattleType = (PvpBattleType)msg.pvpBattleType;
                    param.pvpBattleParam = msg.pvpBattleParam;
                    param.IsShowEffect = true;

                    // If the fled-battle path above already opened this window, this branch sends
                    // the update notification instead of opening a second one.
                    if (WindowManager.IsOpen(WindowID.WindowID_Pvp_BattleResult))
                    {
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_PVP_RESULT, param);
                    }
                    else
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Pvp_BattleResult, param);
                    }

                }
                else if (msg.battleType == BattleType.MINE_BATTLE)
                {
                    // Mine battles reuse the PvP fields: pvpBattleType is stored on
                    // MineBattleModel and cast to MineBattleType, and pvpBattleParam becomes
                    // mineBattleParam.
                    Singleton<MineBattleModel>.Instance.mineBattleType = (int)msg.pvpBattleType;

                    ScreenManager.HideScreen(ScreenID.Battle);

                    Window_MineBattleResultScript.Param param = new Window_MineBattleResultScript.Param();
                    param.dDropInfo = msg.dropInfo;
                    param.isWin = msg.win;
                    param.targetId = (int)msg.targetId;
                    param.medalChange = msg.medalChange;
                    param.battleType = msg.battleType;
                    param.mineBattleType = (MineBattleType)msg.pvpBattleType;
                    param.mineBattleParam = msg.pvpBattleParam;
                    param.IsShowEffect = true;
                    // canWatchVideo is passed only for mine battles.
                    param.canWatchVideo = msg.canWatchVideo;


                    // Unlike the PvP branches, this always calls ShowWindow and never checks
                    // whether the window is already open.
                    WindowManager.ShowWindow(WindowID.WindowID_Mine_BattleResult, param);
                }
                else if (msg.battleType == BattleType.ALLIANCE_TITAN)
                {
                    // The titan result is recorded only for a battle that was not fled and only
                    // while the player has a league. The message is converted with
                    // MsgUtil.ConvertToMain before it reaches the titan data.
                    if (!HotSingleton<BattleManager>.Instance.isFledBattle && Singleton<AllianceModel>.Instance.HasLeague)
                    {
                        Singleton<AllianceModel>.Instance.MyAllianceData.AllianceTitanData.SetAllianceTitanBattleResult(MsgUtil.ConvertToMain<msg.SCBattleResult>(msg));
                        Singleton<AllianceNotificationModel>.Instance.ShowAllianceTitanHuntResult(1813);
                    }

                    // Navigation runs whether or not the result was recorded. TitanBackScreenId
                    // WorldMap goes to EnterMapS1Screen, and Home or any other screen goes to the
                    // home screen.
                    if (Singleton<AllianceModel>.Instance.TitanBackScreenId == ScreenID.Home)
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, false);
                    }
                    else if (Singleton<AllianceModel>.Instance.TitanBackScreenId == ScreenID.WorldMap)
                    {
                        Singleton<JumpManager>.Instance.EnterMapS1Screen(false);
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, false);
                    }
                }
                else if (msg.battleType == BattleType.ALLIANCE_BATTLE)
                {
                    // Without a league, the player goes home. With one, the war map reopens with
                    // the stored WarBackScreenId and IsBattle set.
                    if (Singleton<AllianceModel>.Instance.HasLeague)
                    {
                        Screen_AllianceWarMap.Param screenParam = new Screen_AllianceWarMap.Param();
                        screenParam.ScreenId = Singleton<AllianceModel>.Instance.WarBackScreenId;
                        screenParam.IsBattle = true;
                        ScreenManager.ShowScreen(ScreenID.AllianceWarMap, screenParam);
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.QUEST_ACTIVITY_LEVEL)
                {
                    // activitySn picks the quest and targetId picks the level within it.
                    int ActivitySn = msg.activitySn;
                    int missonId = (int)msg.targetId;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    // Accepts five quest main types. A null quest info or any other type sends the
                    // player home.
                    if (info != null && (info.MainType == QuestMainType.ActiveLevel || info.MainType == QuestMainType.Season || info.MainType == QuestMainType.SuperElement || info.MainType == QuestMainType.SpecialGem || info.MainType == QuestMainType.AnniversaryQuest))
                    {
                        // A fled battle shows no result window and returns, which also skips the
                        // win-flag check.
                        if (HotSingleton<BattleManager>.Instance.isFledBattle)
                        {
                            // For AnniversaryQuest, if the level info exists, any battle result
                            // window is hidden, the quest screen is entered and the anniversary
                            // info window reopens at that level's difficulty. Otherwise it uses
                            // the same Quest jump as the other types.
                            if (info.MainType == QuestMainType.AnniversaryQuest)
                            {
                                QuestLevelInfo levelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(missonId);
                                if (levelInfo != null)
                                {
                                    WindowManager.HideWindow(WindowID.WindowID_Battle_Result);

                                    Singleton<JumpManager>.Instance.EnterQuestScreen();

                                    Window_AnniversaryQuestInfoScript.Param param = new Window_AnniversaryQuestInfoScript.Param();
                                    param.QuestInfo = info;
                                    param.Difficulty = levelInfo.Difficult;
                                    WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, param);
                                    return;
                                }
                                else
                                {
                                    // The Quest jump takes the activity sn, the level id and
                                    // false, in that order.
                                    Singleton<JumpManager>.Instance.Jump(eJumpType.Quest, new object[] { ActivitySn, missonId, false });
                                    return;
                                }
                            }
                            Singleton<JumpManager>.Instance.Jump(eJumpType.Quest, new object[] { ActivitySn, missonId, false });
                            return;
                        }
                        else
                        {
                            // Not fled: the standard result window, with Id set to the activity sn
                            // and MissonID set to the level, then the battle view is hidden.
                            Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                            param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                            param.IsWin = msg.win;
                            param.Id = ActivitySn;
                            param.MissonID = missonId;
                            param.BattleType = msg.battleType;
                            param.IsShowEffect = true;
                            WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);

                            ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.NEWBIE_BATTLE)
                {
                    // The quest id comes from QuestMapModel.NewbieQuestId, not from the message.
                    // targetId carries the newbie level id.
                    int missonId = Hot_Project.HotSingleton<QuestMapModel>.Instance.NewbieQuestId;
                    int newbieBattleLevelId = (int)msg.targetId;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(missonId);
                    // Newbie battles accept fewer quest main types than QUEST_ACTIVITY_LEVEL. Any other
                    // type goes to the home screen.
                    if (info != null && (info.MainType == QuestMainType.ActiveLevel || info.MainType == QuestMainType.Season))
                    {
                        if (HotSingleton<BattleManager>.Instance.isFledBattle)
                        {
                            // A fled newbie battle jumps back to the quest with the newbie quest
                            // id and level id, and returns before the win-flag check.
                            Singleton<JumpManager>.Instance.Jump(eJumpType.Quest, new object[] { missonId, newbieBattleLevelId, false });
                            return;
                        }
                        else
                        {
                            // Same window as the activity branch, with Id set to the newbie quest
                            // id.
                            Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                            param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                            param.IsWin = msg.win;
                            param.Id = missonId;
                            param.MissonID = newbieBattleLevelId;
                            param.BattleType = msg.battleType;
                            param.IsShowEffect = true;
                            WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);

                            ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.QUEST_MONTH_RACE)
                {
                    // Month race results need quest info whose main type is MonthRace. Anything
                    // else sends the player home.
                    int ActivitySn = msg.activitySn;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (info != null && info.MainType == QuestMainType.MonthRace)
                    {
                        // Month race reuses the family quest result window. The score parts go in
                        // unsummed, and IsFree takes the fled flag because this branch has no
                        // separate fled path.
                        WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestResult, new Window_FamilyQuestResultScript.Param
                        {
                            QuestInfo = info,
                            LevelId = (int)msg.targetId,
                            DropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo),
                            enemyDefeated = msg.enemyDefeated,
                            timeBonus = msg.timeBonus,
                            matchBonus = msg.matchBonus,
                            healthBonus = msg.healthBonus,
                            ContinuePenalty = msg.ContinuePenalty,
                            IsEffect = true,
                            IsWin = msg.win,
                            IsFree = HotSingleton<BattleManager>.Instance.isFledBattle
                        });
                        // Hidden after ShowWindow, as in the other result branches.
                        ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.FAMILY_QUEST)
                {
                    // Same as the month race branch except that it requires the FamilyQuest main
                    // type.
                    int ActivitySn = msg.activitySn;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (info != null && info.MainType == QuestMainType.FamilyQuest)
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestResult, new Window_FamilyQuestResultScript.Param
                        {
                            QuestInfo = info,
                            LevelId = (int)msg.targetId,
                            DropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo),
                            enemyDefeated = msg.enemyDefeated,
                            timeBonus = msg.timeBonus,
                            matchBonus = msg.matchBonus,
                            healthBonus = msg.healthBonus,
                            ContinuePenalty = msg.ContinuePenalty,
                            IsEffect = true,
                            IsWin = msg.win,
                            IsFree = HotSingleton<BattleManager>.Instance.isFledBattle
                        });
                        ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.NEW_PVE_BATTLE)
                {
                    // New PVE results need quest info with main type NewPVE. Anything else sends
                    // the player home.
                    int ActivitySn = msg.activitySn;
                    int missonId = (int)msg.targetId;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (info != null && info.MainType == QuestMainType.NewPVE)
                    {
                        if (HotSingleton<BattleManager>.Instance.isFledBattle)
                        {
                            // A fled battle enters the quest screen and opens the NewRuins window
                            // with the quest info. tempIndex is updated from the level's stageSE
                            // only when its config row exists; otherwise the earlier value stays.
                            Singleton<JumpManager>.Instance.EnterQuestScreen();
                            
                            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(missonId);
                            if (confActiveInfo != null)
                            {
                                info.tempIndex = confActiveInfo.stageSE;
                            }
                            WindowManager.ShowWindow(WindowID.WindowID_NewRuins, info);
                            // Returning here skips the win-flag check, as in the other fled
                            // branches.
                            return;
                        }
                        else
                        {
                            // Video reward is fixed to false for this battle type.
                            Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                            param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                            param.IsWin = msg.win;
                            param.MissonID = (int)msg.targetId;
                            param.BattleType = msg.battleType;
                            param.IsShowEffect = true;
                            param.watchVideoReward = false;
                            WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);

                            ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.QUEST_BABYLONTOWER)
                {
                    // The Babylon tower window gets the score parts but no win flag and no
                    // ContinuePenalty.
                    int ActivitySn = msg.activitySn;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    // Both QUEST_BABYLONTOWER and QUEST_BABYLONTOWER_NEW accept either Babylon tower main
                    // type. They differ only in the result window they open.
                    if (info != null)
                    {
                        if (info.MainType == QuestMainType.BabylonTower || info.MainType == QuestMainType.BabylonTowerNew)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_BabylonTowerResultScript, new Window_BabylonTowerResultScript.Param
                            {
                                QuestInfo = info,
                                LevelId = (int)msg.targetId,
                                DropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo),
                                enemyDefeated = msg.enemyDefeated,
                                timeBonus = msg.timeBonus,
                                matchBonus = msg.matchBonus,
                                healthBonus = msg.healthBonus,
                                IsEffect = true
                            });
                            ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                        }
                        else
                        {
                            Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                        }
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                {
                    // Opens the new Babylon tower result window with the same params as the branch
                    // above.
                    int ActivitySn = msg.activitySn;

                    QuestInfo info = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (info != null)
                    {
                        if (info.MainType == QuestMainType.BabylonTower || info.MainType == QuestMainType.BabylonTowerNew)
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_BabylonTowerNewResult, new Window_BabylonTowerNewResultScript.Param
                            {
                                QuestInfo = info,
                                LevelId = (int)msg.targetId,
                                DropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo),
                                enemyDefeated = msg.enemyDefeated,
                                timeBonus = msg.timeBonus,
                                matchBonus = msg.matchBonus,
                                healthBonus = msg.healthBonus,
                                IsEffect = true
                            });
                            ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                        }
                        else
                        {
                            Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                        }
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.QUEST_INFINITE_TOWER)
                {
                    // The level is looked up in InfiniteTowerModel by targetId. The message's
                    // activitySn is not read here.
                    int missonId = (int)msg.targetId;

                    QuestLevelInfo infiniteTowerInfo = HotSingleton<InfiniteTowerModel>.Instance.GetLevelInfo(missonId);
                    if (infiniteTowerInfo != null)
                    {
                        Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                        param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                        param.IsWin = msg.win;
                        param.MissonID = (int)msg.targetId;
                        param.BattleType = msg.battleType;
                        param.IsShowEffect = true;
                        param.watchVideoReward = false;
                        WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);

                        ScreenManager.GetScreen((int)ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(false);
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else if (msg.battleType == BattleType.TOURNAMENT_BATTLE)
                {
                    // EnemyScore is derived as battleCount minus winCount. For example, 3 battles
                    // with 2 wins give SelfScore 2 and EnemyScore 1.
                    Window_TournamentBattleResult.Param param = new Window_TournamentBattleResult.Param();
                    param.dDropInfo = msg.dropInfo;
                    param.isWin = msg.win;
                    param.targetId = (int)msg.targetId;
                    param.medalChange = msg.medalChange;
                    param.battleType = msg.battleType;
                    param.pvpBattleType = (PvpBattleType)msg.pvpBattleType;
                    param.pvpBattleParam = msg.pvpBattleParam;
                    param.IsShowEffect = true;
                    param.ScoreNum = msg.heroScore;
                    param.DifficultyScoreNum = msg.difficultyScore;
                    param.DefeatsNum = msg.failureNum;
                    param.EnemyScore = msg.battleCount - msg.winCount;
                    param.SelfScore = msg.winCount;

                    // When another battle follows, the next attack team is picked by battleCount:
                    // 1 gives NewAtkTeamID_2 and 2 gives NewAtkTeamID_3.
                    if (msg.battleType == BattleType.TOURNAMENT_BATTLE && msg.nextBattle)
                    {
                        int nextTeamId = 0;
                        switch (msg.battleCount)
                        {
                            case 1:
                                nextTeamId = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2;
                                break;
                            case 2:
                                nextTeamId = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3;
                                break;
                        }
                        // Any other battleCount, or a team id of 0, leaves nextTeamId at 0. In
                        // that case neither the transition window nor the result window opens.
                        if (nextTeamId != 0)
                        {
                            Window_NewTournamentBattleTransition.Param windowParam = new Window_NewTournamentBattleTransition.Param
                            {
                                isWin = msg.win,
                                TeamID = nextTeamId,
                                FromBattleResultType = FromBattleResultType.Normal
                            };

                            WindowManager.ShowWindow(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION, windowParam);
                        }
                    }
                    else
                    {
                        // On the last battle, an open result window is updated through the
                        // notification and a closed one is shown.
                        if (WindowManager.IsOpen(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT))
                        {
                            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_PVP_RESULT, param);
                        }
                        else
                        {
                            WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT, param);
                        }
                    }
                }
                else if (msg.battleType == BattleType.BALANCE_BATTLE)
                {
                    // Fills the same score fields as the tournament, with no next-battle step.
                    Window_BalanceBattleResult.Param param = new Window_BalanceBattleResult.Param();
                    param.dDropInfo = msg.dropInfo;
                    param.isWin = msg.win;
                    param.targetId = (int)msg.targetId;
                    param.medalChange = msg.medalChange;
                    param.battleType = msg.battleType;
                    param.pvpBattleType = (PvpBattleType)msg.pvpBattleType;
                    param.pvpBattleParam = msg.pvpBattleParam;
                    param.IsShowEffect = true;
                    param.ScoreNum = msg.heroScore;
                    param.DifficultyScoreNum = msg.difficultyScore;
                    param.DefeatsNum = msg.failureNum;
                    param.EnemyScore = msg.battleCount - msg.winCount;
                    param.SelfScore = msg.winCount;

                    if (WindowManager.IsOpen(HotWindowType.WINDOW_BALANCEBATTLERESULT))
                    {
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_PVP_RESULT, param);
                    }
                    else
                    {
                        WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCEBATTLERESULT, param);
                    }
                }

                // Compares the server's win flag with BattleServerModel.IsWin(). A mismatch is
                // reported to BattleReloginModel. This runs after every result branch that does
                // not return, including battle types with no branch above.
                if (msg.win != HotSingleton<BattleServerModel>.Instance.IsWin())
                {
                    HotSingleton<BattleReloginModel>.Instance.BattleVerificationFailed();
                }
            }
            else
            {
                // Failure path: ERR_NO_FOOD and ERR_UNKNOW send the player home.
                if (msg.errorCode == (int)ErrorCode.ERR_NO_FOOD || msg.errorCode == (int)ErrorCode.ERR_UNKNOW)
                {
                    Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                }
                else if (msg.errorCode == (int)ErrorCode.ERR_BATTLE_FAILED)
                {
                    // ERR_BATTLE_FAILED in a tournament is handled in place only when RaidsModel
                    // holds contest init data whose model field is 3. Every other case goes home.
                    if (msg.battleType == BattleType.TOURNAMENT_BATTLE &&
                        HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null &&
                        HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
                    {
                        // The transition window is updated only if it is both open and active.
                        // Otherwise it is shown fresh with isWin false, TeamID 0 and
                        // EndBattleError.
                        if (WindowManager.IsOpen(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION) && WindowManager.IsActive(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION))
                        {
                            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateViewNewTournamentBattleTransition, FromBattleResultType.EndBattleError);
                        }
                        else
                        {
                            Window_NewTournamentBattleTransition.Param windowParam = new Window_NewTournamentBattleTransition.Param
                            {
                                isWin = false,
                                TeamID = 0,
                                FromBattleResultType = FromBattleResultType.EndBattleError
                            };
                            WindowManager.ShowWindow(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION, windowParam);
                        }
                        // The contest battle info request runs after either the update or the
                        // show.
                        HotSingleton<RaidsModel>.Instance.CSRaidContestBattleInfo();
                    }
                    else
                    {
                        Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                    }
                }
                else
                {
                    // Any other error code sends the player home.
                    Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                }
            }
        }

        /// <summary>
        /// Applies a successful result to progress models and analytics only, with no UI. It does
        /// nothing for null or failed results, and battle types not listed here, such as mine,
        /// alliance, tournament and balance battles, also do nothing.
        /// </summary>
        public static void SetBattleResultData(SCBattleResult battleResult)
        {
            if (battleResult != null && battleResult.result)
            {
                int battleType = battleResult.battleType;
                if (battleType == BattleType.STAGE_LEVEL)
                {
                    if (battleResult.win)
                    {
                        int levelId = (int)battleResult.targetId;
                        // The first-clear check runs before SetPassLevel at the end. Reversing
                        // that order would make every win look already passed and skip this
                        // collection.
                        if (!Singleton<WorldMapModel>.Instance.IsPassLevel(levelId))
                        {
                            ConfLevelInfo levelInfo = ConfLevelInfo.Get(levelId);
                            if (levelInfo != null)
                            {
                                Singleton<DataCollectionManager>.Instance.WinMissionDataCollection(levelInfo.winMissionData, HotSingleton<BattleManager>.Instance.IsGemRevive, levelId);
                            }
                        }
                        // The season completion event fires on any win of the five
                        // CompleteS*LevelId levels, whether or not the level was passed before.
                        if (levelId == Singleton<WorldMapModel>.Instance.CompleteS1LevelId ||
                            levelId == Singleton<WorldMapModel>.Instance.CompleteS2LevelId ||
                            levelId == Singleton<WorldMapModel>.Instance.CompleteS3LevelId ||
                            levelId == Singleton<WorldMapModel>.Instance.CompleteS4LevelId ||
                            levelId == Singleton<WorldMapModel>.Instance.CompleteS5LevelId)
                        {
                            SDKManager.Instance.SubmitData(SDKConstants.EVENT_COMPLETE_SEASON, "", "", "", "", "");
                        }
                        // Marked passed last, after the first-clear check above has read the old
                        // state.
                        Singleton<WorldMapModel>.Instance.SetPassLevel(levelId);
                    }
                }
                else if (battleType == BattleType.PVP)
                {
                    if (battleResult.win && battleResult.pvpBattleType == (int)PvpBattleType.PvpStage)
                    {
                        // For PvP stage wins, the level comes from pvpBattleParam, not targetId.
                        // There is no first-clear check, so collection runs on every such win that
                        // has a config row.
                        int levelId = (int)battleResult.pvpBattleParam;
                        ConfLevelInfo levelInfo = ConfLevelInfo.Get(levelId);
                        if (levelInfo != null)
                        {
                            Singleton<DataCollectionManager>.Instance.WinMissionDataCollection(levelInfo.winMissionData, HotSingleton<BattleManager>.Instance.IsGemRevive, levelId);
                        }
                        Singleton<WorldMapModel>.Instance.SetPassLevel(levelId);
                    }
                }
                else if (battleType == BattleType.QUEST_ACTIVITY_LEVEL)
                {
                    if (battleResult.win)
                    {
                        int ActivitySn = battleResult.activitySn;
                        int missonId = (int)battleResult.targetId;

                        // A missing config row skips the analytics only. SetQuestInfo still
                        // records the level.
                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (con != null)
                        {
                            int winQuestData = con.winQuestData;//-通关奖励表
                            Singleton<DataCollectionManager>.Instance.WinQuestDataCollection(winQuestData, HotSingleton<BattleManager>.Instance.IsGemRevive, missonId);
                        }
                        // Quest progress for this activity is recorded only on a win.
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.QUEST_MONTH_RACE)
                {
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;
                    QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (questInfo != null)
                    {
                        // score = enemyDefeated + timeBonus + matchBonus + healthBonus -
                        // ContinuePenalty. For example, 500 + 200 + 100 + 50 - 150 = 700. It is
                        // stored before topScore is read, so the read sees this attempt's stored
                        // score.
                        int score = battleResult.enemyDefeated + battleResult.timeBonus + battleResult.matchBonus + battleResult.healthBonus - battleResult.ContinuePenalty;
                        questInfo.SetMonthLevelPassScore(missonId, score);
                        int topScore = questInfo.GetMonthLevelTopScore(missonId);

                        // Wins send both the win and victory collections, and losses send the
                        // failed collection. Each gets the gem revive flag, this score and the top
                        // score.
                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (battleResult.win)
                        {
                            int winQuestData = con.winQuestData;//-胜利奖励表
                            Singleton<DataCollectionManager>.Instance.WinEQuestDataCollection(winQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);

                            int victoryQuestData = con.victoryQuestData;
                            Singleton<DataCollectionManager>.Instance.VictoryEQuestDataCollection(victoryQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);
                        }
                        else
                        {
                            int failedQuestData = con.failedQuestData;
                            Singleton<DataCollectionManager>.Instance.FailedEQuestDataCollection(failedQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);
                        }
                    }
                    // Progress is saved on a win even when the quest info lookup returned null,
                    // because this check sits outside that block.
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.FAMILY_QUEST)
                {
                    // Same scoring and collection as the month race branch.
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;
                    QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (questInfo != null)
                    {
                        int score = battleResult.enemyDefeated + battleResult.timeBonus + battleResult.matchBonus + battleResult.healthBonus - battleResult.ContinuePenalty;
                        questInfo.SetMonthLevelPassScore(missonId, score);
                        int topScore = questInfo.GetMonthLevelTopScore(missonId);

                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (battleResult.win)
                        {
                            int winQuestData = con.winQuestData;//-胜利奖励表
                            Singleton<DataCollectionManager>.Instance.WinEQuestDataCollection(winQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);

                            int victoryQuestData = con.victoryQuestData;
                            Singleton<DataCollectionManager>.Instance.VictoryEQuestDataCollection(victoryQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);
                        }
                        else
                        {
                            int failedQuestData = con.failedQuestData;
                            Singleton<DataCollectionManager>.Instance.FailedEQuestDataCollection(failedQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, score, topScore);
                        }
                    }
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.NEW_PVE_BATTLE)
                {
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;
                    QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(ActivitySn);
                    if (questInfo != null)
                    {
                        // New PVE has no message score. The config score is passed as both the
                        // score and the top score.
                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (battleResult.win)
                        {
                            int winQuestData = con.winQuestData;//-胜利奖励表
                            Singleton<DataCollectionManager>.Instance.WinEQuestDataCollection(winQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, con.score, con.score);

                            int victoryQuestData = con.victoryQuestData;
                            Singleton<DataCollectionManager>.Instance.VictoryEQuestDataCollection(victoryQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, con.score, con.score);
                        }
                        else
                        {
                            int failedQuestData = con.failedQuestData;
                            Singleton<DataCollectionManager>.Instance.FailedEQuestDataCollection(failedQuestData, missonId, HotSingleton<BattleManager>.Instance.IsGemRevive, con.score, con.score);
                        }
                    }
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.QUEST_BABYLONTOWER)
                {
                    // Babylon tower has no quest info check. The summed score is stored in
                    // BabylonTowerModel, and the collection calls use the non-E variants with 0
                    // and the level id.
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;
                    {
                        int score = battleResult.enemyDefeated + battleResult.timeBonus + battleResult.matchBonus + battleResult.healthBonus - battleResult.ContinuePenalty;
                        HotSingleton<BabylonTowerModel>.Instance.SetBTLevelPassScore(missonId, score);
                        int topScore = HotSingleton<BabylonTowerModel>.Instance.GetBTLevelTopScore(missonId);

                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (battleResult.win)
                        {
                            int winQuestData = con.winQuestData;//-胜利奖励表
                            Singleton<DataCollectionManager>.Instance.WinQuestDataCollection(winQuestData, 0, missonId);

                            int victoryQuestData = con.victoryQuestData;
                            Singleton<DataCollectionManager>.Instance.VictoryQuestDataCollection(victoryQuestData, 0, missonId);
                        }
                        else
                        {
                            int failedQuestData = con.failedQuestData;
                            Singleton<DataCollectionManager>.Instance.FailedQuestDataCollection(failedQuestData, 0, missonId);
                        }
                    }
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                {
                    // Same as the Babylon tower branch, but the score goes to
                    // BabylonTowerNewModel.
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;
                    {
                        int score = battleResult.enemyDefeated + battleResult.timeBonus + battleResult.matchBonus + battleResult.healthBonus - battleResult.ContinuePenalty;
                        HotSingleton<BabylonTowerNewModel>.Instance.SetBTLevelPassScore(missonId, score);
                        int topScore = HotSingleton<BabylonTowerNewModel>.Instance.GetBTLevelTopScore(missonId);

                        ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                        if (battleResult.win)
                        {
                            int winQuestData = con.winQuestData;//-胜利奖励表
                            Singleton<DataCollectionManager>.Instance.WinQuestDataCollection(winQuestData, 0, missonId);

                            int victoryQuestData = con.victoryQuestData;
                            Singleton<DataCollectionManager>.Instance.VictoryQuestDataCollection(victoryQuestData, 0, missonId);
                        }
                        else
                        {
                            int failedQuestData = con.failedQuestData;
                            Singleton<DataCollectionManager>.Instance.FailedQuestDataCollection(failedQuestData, 0, missonId);
                        }
                    }
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.QUEST_INFINITE_TOWER)
                {
                    // Infinite tower records no score. It only runs collection by win or loss and
                    // marks progress on a win.
                    int ActivitySn = battleResult.activitySn;
                    int missonId = (int)battleResult.targetId;

                    ConfActiveInfo con = ConfActiveInfo.Get(missonId);
                    if (battleResult.win)
                    {
                        int winQuestData = con.winQuestData;//-胜利奖励表
                        Singleton<DataCollectionManager>.Instance.WinQuestDataCollection(winQuestData, 0, missonId);

                        int victoryQuestData = con.victoryQuestData;
                        Singleton<DataCollectionManager>.Instance.VictoryQuestDataCollection(victoryQuestData, 0, missonId);
                    }
                    else
                    {
                        int failedQuestData = con.failedQuestData;
                        Singleton<DataCollectionManager>.Instance.FailedQuestDataCollection(failedQuestData, 0, missonId);
                    }
                    if (battleResult.win)
                    {
                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(ActivitySn, missonId);
                    }
                }
                else if (battleType == BattleType.NEWBIE_BATTLE)
                {
                    if (battleResult.win)
                    {
                        // The quest id again comes from NewbieQuestId, and targetId is the level,
                        // matching the display branch.
                        int missonId = HotSingleton<QuestMapModel>.Instance.NewbieQuestId;
                        int newbieBattleLevelId = (int)battleResult.targetId;

                        HotSingleton<QuestMapModel>.Instance.SetQuestInfo(missonId, newbieBattleLevelId);
                    }
                }
            }
        }
        /// <summary>
        /// Only a successful sweep acts. It clears hero break task data, resets TempDefendTeamId to
        /// -1 and hides the battle option window, then shows the standard result window flagged as
        /// a STAGE_LEVEL sweep of levelId. A failed sweep does nothing.
        /// </summary>
        private void OnSCSweepStageLevel(object obj)
        {
            SCSweepStageLevel msg = obj as SCSweepStageLevel;
            if (msg.result)
            {
                Singleton<HeroBreakThroughModel>.Instance.ClearHeroBreakTaskData();
                Singleton<EditTeamNewModel>.Instance.TempDefendTeamId = -1;

                WindowManager.HideWindow(WindowID.WindowID_Battle_Option);

                Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                param.Id = 0;
                param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                // Inside this branch msg.result is true, so the window always shows a win.
                param.IsWin = msg.result;
                param.BattleType = BattleType.STAGE_LEVEL;
                param.MissonID = msg.levelId;
                param.IsShowEffect = true;
                param.IsSweepStageLevel = true;
                WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);
            }
        }
        private void OnSCBattleLogInit(object obj)
        {
            SCBattleLogInit msg = obj as SCBattleLogInit;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            Singleton<BattleLogModel>.Instance.OnSCBattleLogInit(MsgUtil.ConvertToMain<msg.SCBattleLogInit>(msg));
        }

        /// <summary>
        /// A failed resurrect is logged and ends here. On success, the battle token goes to
        /// BattleServerModel, the view root hidden by the result path is activated again, result
        /// windows close and all heroes revive, in that order.
        /// </summary>
        private void OnSCResurrectBattle(object obj)
        {
            SCResurrectBattle msg = obj as SCResurrectBattle;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            if (!msg.result)
            {
                LogUtil.LogInfo("SCResurrectBattle----errorCode----" + msg.errorCode.ToString());
                return;
            }

            HotSingleton<BattleServerModel>.Instance.OnSCResurrectBattle(msg.battleToken);
            ScreenManager.GetScreen(ScreenManager.CurrentScreen).ViewRoot.gameObject.SetActive(true);
            WindowManager.HideWindow(WindowID.WindowID_Battle_Result);

            // Closing the family quest window also covers month race, which uses the same window.
            if (WindowManager.IsOpen(HotWindowType.Window_FamilyQuestResult))
            {
                WindowManager.HideWindow(HotWindowType.Window_FamilyQuestResult);
            }
            HotSingleton<BattleManager>.Instance.ReviveAllHero();
        }
        /// <summary>
        /// The message is converted with MsgUtil.ConvertToMain to the msg type that BattleLogModel
        /// takes.
        /// </summary>
        private void OnSCBattleLogUpdate(object obj)
        {
            SCBattleLogUpdate msg = obj as SCBattleLogUpdate;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            Singleton<BattleLogModel>.Instance.OnSCBattleLogUpdate(MsgUtil.ConvertToMain<msg.SCBattleLogUpdate>(msg));
        }
        /// <summary>
        /// Converted the same way as the log update before it goes to BattleLogModel.
        /// </summary>
        private void OnSCGetBattleLog(object obj)
        {
            SCGetBattleLog msg = obj as SCGetBattleLog;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            Singleton<BattleLogModel>.Instance.OnSCGetBattleLog(MsgUtil.ConvertToMain<msg.SCGetBattleLog>(msg));
        }

        private void OnSCPvpBattleBoxUpdate(object obj)
        {
            SCPvpBattleBoxUpdate msg = obj as SCPvpBattleBoxUpdate;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            Singleton<PvpBoxModel>.Instance.SCPvpBattleBoxUpdate(MsgUtil.ConvertToMain<msg.SCPvpBattleBoxUpdate>(msg));
        }

        /// <summary>
        /// The reward window opens only when the message carries drop info. FromType.PvpBox tells
        /// the shared chapter box window where the reward came from.
        /// </summary>
        private void OnSCOpenPvpBattleBox(object obj)
        {
            SCOpenPvpBattleBox msg = obj as SCOpenPvpBattleBox;
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            if (msg.dropInfo != null)
            {
                Window_ChapterBoxGetRewardScript.Param param = new Window_ChapterBoxGetRewardScript.Param();
                param.FromType = FromType.PvpBox;
                param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, param);
            }
        }

        /// <summary>
        /// Copies the three last-used team ids into EditTeamNewModel: the stage team as the PvE
        /// team, the PvP team, and the boss team as the titan team.
        /// </summary>
        private void OnSCLastbattleTeam(object obj)
        {
            SCLastbattleTeam msg = obj as SCLastbattleTeam;
            Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId = msg.lastStageBattleTeam;
            Singleton<EditTeamNewModel>.Instance.LastPvpAttackTeamId = msg.lastPvpBattleTeam;
            Singleton<EditTeamNewModel>.Instance.LastTitanAttackTeamId = msg.lastBossBattleTeam;
        }

        /// <summary>
        /// 军团BOSS
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCLeagueBossBattle(object obj)
        {
            // Forwarded to BattleServerModel like the other battle-start messages.
            var msg = obj as SCLeagueBossBattle;
            if (msg == null)
            {
                throw new InvalidCastException();
            }

            HotSingleton<BattleServerModel>.Instance.SCLeagueBossBattle(msg);
        }

        private void OnSCUseBattleEnergy(object obj)
        {
        }

        private void OnSCBattleValidate(object obj)
        {
        }
        private void OnSCBattleValidateResult(object obj)
        {
        }
        private void OnSCBattleReport(object obj)
        {
        }

        /// <summary>
        /// Only a successful sweep opens a window. A failed one logs its error code.
        /// </summary>
        private void OnSCSweepActivityStageLevel(object obj)
        {
            SCSweepActivityStageLevel msg = obj as SCSweepActivityStageLevel;
            if (msg == null)
            {
                throw new InvalidCastException();
            }
            if (msg.result)
            {
                // The level config is looked up by levelSN. If no row exists, the handler logs and
                // returns without opening a window.
                ConfActiveInfo info = ConfActiveInfo.Get(msg.levelSN);
                if (info == null)
                {
                    LogUtil.LogError("SCSweepActivityStageLevel activitySN not found");
                    return;
                }

                // MonthRace sweeps and other activity sweeps fill the result window the same way,
                // as a QUEST_ACTIVITY_LEVEL sweep of levelSN under activitySN.
                if (info.activeMainType == (int)QuestMainType.MonthRace)
                {
                    // Same preparation as the stage sweep: clears hero break task data, resets the
                    // temporary defend team and hides the battle option window.
                    Singleton<HeroBreakThroughModel>.Instance.ClearHeroBreakTaskData();
                    Singleton<EditTeamNewModel>.Instance.TempDefendTeamId = -1;

                    WindowManager.HideWindow(WindowID.WindowID_Battle_Option);

                    Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                    param.Id = msg.activitySN;
                    param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                    param.IsWin = msg.result;
                    param.BattleType = BattleType.QUEST_ACTIVITY_LEVEL;
                    param.MissonID = msg.levelSN;
                    param.IsShowEffect = true;
                    param.IsSweepStageLevel = true;
                    WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);
                }
                else
                {
                    Singleton<HeroBreakThroughModel>.Instance.ClearHeroBreakTaskData();
                    Singleton<EditTeamNewModel>.Instance.TempDefendTeamId = -1;

                    WindowManager.HideWindow(WindowID.WindowID_Battle_Option);

                    Window_BattleResultScript.Param param = new Window_BattleResultScript.Param();
                    param.Id = msg.activitySN;
                    param.DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(msg.dropInfo);
                    param.IsWin = msg.result;
                    param.BattleType = BattleType.QUEST_ACTIVITY_LEVEL;
                    param.MissonID = msg.levelSN;
                    param.IsShowEffect = true;
                    param.IsSweepStageLevel = true;
                    WindowManager.ShowWindow(WindowID.WindowID_Battle_Result, param);
                }
            }
            else
            {
                // Failure only logs the server error code and shows nothing to the player.
                LogUtil.LogErrorFormat("【OnSCSweepActivityStageLevel】返回错误码{0}", msg.errorCode);
            }
        }
    }
}
