/*
 * Runs the screen shown between rounds of a raid contest battle. OnData unpacks the Param, and
 * OnOpen registers the button and notification listeners before choosing a panel. The Normal panel
 * starts the next battle through RaidsModel after a timeout, and the two error panels offer retry
 * or give up. The "ApplicationCMD_BeforePvpBattleUt" notification starts the PvP asset preload,
 * then loads the prefabs in resourceList one by one, and finally opens the battle screen as a
 * tournament battle. OnClose removes the listeners and stops the download tip and the spinner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace Hot_Project
{
    public class Window_NewTournamentBattleTransition : UIWindow
    {
        /// <summary>
        /// Window data unpacked in OnData. TeamID goes into every contest battle request, and
        /// FromBattleResultType picks the panel UpdateView shows.
        /// </summary>
        public struct Param
        {
            public bool isWin;
            public int TeamID;
            public FromBattleResultType FromBattleResultType;
        }

        private TextMeshProUGUI titleText;
        private GameObject Rect_Ut;
        private TextMeshProUGUI Text_NextBattleTip;
        private TextMeshProUGUI Text_ReStartBattleTip;
        private TextMeshProUGUI Text_ContinueNextBattle;
        private TextMeshProUGUI Text_GiveUpBattle;
        private GameButton GameButton_ContinueNextBattle;
        private GameButton GameButton_GiveUpBattle;
        private WindowDownloadTip downloadTip;
        private Param param;
        /// <summary>
        /// Prefabs loaded in list order after the PvP preload succeeds. index is the next entry to
        /// load and rises by one after each completed load.
        /// </summary>
        private List<string> resourceList;
        private int index;

        public Window_NewTournamentBattleTransition()
        {
            List<string> list = new List<string>();
            list.Add("Battle/Screen_Battle");
            list.Add("Battle/BattleHero");
            list.Add("Battle/CommonAttackItem");
            list.Add("Battle/DamageUI");
            list.Add("Battle/EnemyItem");
            resourceList = list;
        }

        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
        }

        protected override void OnData()
        {
            // Data must hold a boxed Param, or this unboxing cast throws.
            param = (Param)this.Data;
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Listeners are added on each open and removed in OnClose, so the two sets must stay
            // matched. The Remove calls build new delegates, which equal the added ones because
            // delegate equality compares target and method.
            AddListener();
            // After this reset, a Continue click sends no request until other code sets the flag
            // true again.
            HotSingleton<RaidsModel>.Instance.isReSendRaidContestBattle = false;
            UpdateView(param.FromBattleResultType);
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
            downloadTip.StopCheck();
            stopUtRotation();
            OnCloseClearRes();
        }

        /// <summary>
        /// Only TeamID is copied from the notification payload, so isWin and FromBattleResultType
        /// keep their OnData values. A null payload leaves param unchanged.
        /// </summary>
        void UpdateData(object data = null)
        {
            if (data != null)
            {
                Param _param = (Param)data;
                param.TeamID = _param.TeamID;
            }
        }

        /// <summary>
        /// Takes object so it can serve as a NotificationManager.MsgCallback, and the payload must
        /// be a boxed FromBattleResultType. Normal hides the buttons and schedules StartAttack.
        /// Both error types hide the battle screen and the spinner and show the same retry and
        /// give-up panel. Any other value changes nothing.
        /// </summary>
        void UpdateView(object fromBattleResultType)
        {
            if ((FromBattleResultType)fromBattleResultType == FromBattleResultType.Normal)
            {
                titleText.gameObject.SetActive(true);
                Text_NextBattleTip.gameObject.SetActive(true);

                Text_ReStartBattleTip.gameObject.SetActive(false);
                GameButton_ContinueNextBattle.gameObject.SetActive(false);
                GameButton_GiveUpBattle.gameObject.SetActive(false);
                // The title is checked in order: isWin first, then the BattleManager fled flag,
                // otherwise the default loss text.
                if(param.isWin){
                    titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_004");
                }else if(HotSingleton<BattleManager>.Instance.isFledBattle)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_005");
                }else{
                    titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_001");
                };
                Text_NextBattleTip.text = LanguageManager.Instance.GetLanguageText("3v3battleEndTip");
                downloadTip.StopCheck();
                // The next battle request is sent without user input once the 2.0 timeout passes.
                UnityUtil.SetTimeOut(2.0f, StartAttack);
            }
            else if ((FromBattleResultType)fromBattleResultType == FromBattleResultType.StartBattleError)
            {
                ScreenManager.HideScreen(ScreenID.Battle);
                titleText.gameObject.SetActive(false);
                Text_NextBattleTip.gameObject.SetActive(false);
                stopUtRotation();

                Text_ReStartBattleTip.gameObject.SetActive(true);
                GameButton_ContinueNextBattle.gameObject.SetActive(true);
                GameButton_GiveUpBattle.gameObject.SetActive(true);
                Text_ContinueNextBattle.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_button2");
                Text_GiveUpBattle.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_button1");
                Text_ReStartBattleTip.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_tips1");
            }
            else if ((FromBattleResultType)fromBattleResultType == FromBattleResultType.EndBattleError)
            {
                ScreenManager.HideScreen(ScreenID.Battle);
                titleText.gameObject.SetActive(false);
                Text_NextBattleTip.gameObject.SetActive(false);
                stopUtRotation();

                Text_ReStartBattleTip.gameObject.SetActive(true);
                GameButton_ContinueNextBattle.gameObject.SetActive(true);
                GameButton_GiveUpBattle.gameObject.SetActive(true);
                Text_ContinueNextBattle.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_button2");
                Text_GiveUpBattle.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_button1");
                Text_ReStartBattleTip.text = LanguageManager.Instance.GetLanguageText("3v3RaidNetworkFail_tips1");
            }
        }

        void AddListener()
        {
            GameButton_ContinueNextBattle.onEnableClick.AddListener(OnContinueNextBattleClick);
            GameButton_GiveUpBattle.onEnableClick.AddListener(OnGiveUpBattleClick);
            NotificationManager.Instance.Add("ApplicationCMD_BeforePvpBattleUt", new NotificationManager.MsgCallbackForVoid(loadjAssetBeforeBattle));
            NotificationManager.Instance.Add("ApplicationCMD_UpdateViewNewTournamentBattleTransition", new NotificationManager.MsgCallback(UpdateView));
            NotificationManager.Instance.Add("ApplicationCMD_UpdateDataNewTournamentBattleTransition", new NotificationManager.MsgCallback(UpdateData));
        }

        void RemoveListener()
        {
            GameButton_ContinueNextBattle.onEnableClick.RemoveListener(OnContinueNextBattleClick);
            GameButton_GiveUpBattle.onEnableClick.RemoveListener(OnGiveUpBattleClick);
            NotificationManager.Instance.Remove("ApplicationCMD_BeforePvpBattleUt", new NotificationManager.MsgCallbackForVoid(loadjAssetBeforeBattle));
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateViewNewTournamentBattleTransition", new NotificationManager.MsgCallback(UpdateView));
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateDataNewTournamentBattleTransition", new NotificationManager.MsgCallback(UpdateData));
        }

        void OnContinueNextBattleClick()
        {
            // The gap is measured in CurrentTimestamp units. With the last send at 96 and now at
            // 100, the gap is 4 and the click does nothing. At 102 the gap is 6, so the check
            // passes.
            bool intervalPassed = (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<RaidsModel>.Instance.timeStampSendRaidContestBattle) > 5;
            if(intervalPassed)
            {
                // The stamp is updated before the resend check, so a click that passes the
                // interval but fails the check still starts a new wait.
                HotSingleton<RaidsModel>.Instance.timeStampSendRaidContestBattle= Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // A request is resent only when the flag is set, no battle is running and the team
                // ID is nonzero. The target is the opponent from the latest match result.
                if(HotSingleton<RaidsModel>.Instance.isReSendRaidContestBattle && !HotSingleton<BattleManager>.Instance.IsInBattle && param.TeamID != 0)
                {
                    var msg = new HotMsg.CSRaidContestBattle();
                    msg.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                    msg.teamId = param.TeamID;
                    msg.targetId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id;
                    HotNet.Send(msg, true);
                }
            }
        }

        void OnGiveUpBattleClick()
        {
            // Tells the server the contest is abandoned, returns to the home screen, and hides
            // this window by its Window_BattleTransition ID.
            HotNet.Send(new HotMsg.CSRaidContestBattleGiveUp(), true);
            Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
            WindowManager.HideWindow(WindowID.Window_BattleTransition);
        }

        void InitUIWidget()
        {
            // Paths are relative to the window root. The Yes button is continue and the No button
            // is give up.
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/title");
            Text_NextBattleTip = FindChildComponent<TextMeshProUGUI>("Text_NextBattleTip");
            Rect_Ut = FindChild("Rect_Ut");
            Text_ReStartBattleTip = FindChildComponent<TextMeshProUGUI>("Text_ReStartBattleTip");
            GameButton_ContinueNextBattle = FindChildComponent<GameButton>("GameButton_Yes");
            GameButton_GiveUpBattle = FindChildComponent<GameButton>("GameButton_No");
            Text_ContinueNextBattle = FindChildComponent<TextMeshProUGUI>("GameButton_Yes/Text_Yes");
            Text_GiveUpBattle = FindChildComponent<TextMeshProUGUI>("GameButton_No/Text_No");
        }

        void StartAttack()
        {
            ScreenManager.HideScreen(ScreenID.Battle);
            if(WindowManager.IsActive(WindowID.WindowCompetitiveNewWindow))
            {
                WindowManager.HideWindow(WindowID.WindowCompetitiveNewWindow);
            }
            // Uses the stored TeamID and the opponent ID held by RaidsModel from the last match
            // result.
            HotSingleton<RaidsModel>.Instance.CSRaidContestBattle(param.TeamID, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id);
        }

        /// <summary>
        /// Shared failure path for asset loading: it stops BattlePreLoadRes and shows the
        /// connection tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        private void loadjAssetBeforeBattle()
        {
            // Passes three callbacks: startUtRotation when loading begins, downloadProgress while
            // downloading, and handleOnLoadAssetFinished at the end. The last one also drives the
            // follow-up prefab chain.
            BattlePreLoadRes.preLoadRes4Pvp(param.TeamID, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo
                , startUtRotation, downloadProgress, handleOnLoadAssetFinished, false);
        }

        private void startUtRotation(float value,int failCount)
        {
            // A nonzero fail count aborts the preload through LoadFailHandle, and otherwise the
            // spinner is shown.
            if(failCount > 0)
            {
                 LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                 LoadFailHandle();
            }
            else
            {
                Rect_Ut.SetActive(true);
            }
        }

        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
        }

        private void downloadProgress(int loadedCount, int sumCount) 
        {
            // A sumCount of 0 means nothing needs downloading, so the tip stays untouched. The
            // first report, with loadedCount 0, opens the download display, and later reports such
            // as 3 of 10 only update the numbers.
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

        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
            }
            else
            {
                // Each StartLoad completion raises index and calls this method again with true.
                // With five entries, indexes 0 to 4 are loaded, and on the sixth call index is 5,
                // which equals Count, so the battle starts.
                if (index < resourceList.Count)
                    StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]), handleOnLoadAssetFinished);
                else
                {
                    //进入战斗
                    System.GC.Collect();
                    // levelId stays 0 unless the battle type is PvpStage, in which case it takes
                    // the current world map level.
                    int levelId = 0;
                    if(HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
                    {
                        levelId = Singleton<WorldMapModel>.Instance.CurLevelId;
                    }
                    // SetFrameOut with a count of 2 runs the window cleanup and the screen switch
                    // later, rather than inside this load callback.
                    UnityUtil.SetFrameOut(2, () => {
                        UIFaceManager.Hide();
                        WindowManager.HideAllWindow();
                        ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelId, "battleType", BattleLogic.BattleType.TOURNAMENT_BATTLE));
                    });
                }
            }
        }

        private void StartLoad(string path, Action<bool> callBack)
        {
            // The callback ignores obj and reports success every time. index is raised before the
            // callback, so the next call sees the next entry.
            ReplaceAssetManager.AsyncLoadPrefab(path, obj => {
                index++;
                callBack(true);
            });
        }
    }
}
