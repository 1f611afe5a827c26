/*
 * Edits one alliance-war team and, for an enemy target during the fight stage, launches the
 * attack. OnData accepts either an EditTeamParamAllianceWar or an AllianceWarParam and stores both
 * as _allianceWarParam. OnOpen reads the team from EditTeamNewModel and the war stage, then
 * redraws view state, cost and power, tokens and the five hero slots. The fight button runs a
 * chain of checks before calling OnSendFight; a BATTLE_READY notification then starts resource
 * preloading, whose success fires OnBeforeBattle. Closing an edited defence team asks to save, and
 * a save waits for EDITTEAM_CLOSE_UI before closing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Google.Protobuf;
using ProtoBuf;
namespace Hot_Project
{
	public class Window_EditTeamAllianceWar : UIWindow
    {
        /// <summary>
        /// Working parameters of the window. A playerId above zero marks an enemy target, as
        /// SetViewState uses it, and clearTeam empties an attack team once on open.
        /// </summary>
        public struct AllianceWarParam
        {
            public long playerId;
            public int teamId;
            public bool clearTeam;
            public Action<TeamData> OnSendFight;
            public Action OnBeforeBattle;
            public Action OnCloseWindow;
        }
        /// <summary>
        /// Token cost shown on the fight button. RefreshTokenInfo compares the owned count against
        /// it to choose the text color.
        /// </summary>
        public const int NeedToken = 1;

        #region UI Variable

        private GameButton GameButton_BeforBattleBG;

        private GameButton GameButton_Close;
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;

        private TextMeshProUGUI Text_TeamName;
        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;
        public Transform HeroTroopGroup;

        private GameButton GameButton_AutoFill;
        private GameButton GameButton_Fight;
        private Image Image_FightTok;
        private GameButton GameButton_Apply;

        private GameObject Text_Prepare;
        private GameButton GameButton_Back;
        private GameButton GameButton_EnemyInfo;
        private GameObject Rect_NoUt;
        private GameObject Rect_Ut;
        private TextMeshProUGUI Text_NeedFightTok;

        private WindowDownloadTip downloadTip;

        private EditTeamAllianceWarEnemy enemyInfo;

        #endregion Initialize
        AllianceWarParam _allianceWarParam;
        TeamType currentTeamType;
        TeamData currentTeamData;
        /// <summary>
        /// Refreshed on open and on every ApplicationCMD_AllianceWarUpdate notification. It decides
        /// which controls SetViewState shows and whether a fight may be sent.
        /// </summary>
        AllianceWarStage allianceWarStage = AllianceWarStage.WarStageNone;
        /// <summary>
        /// Real time at which OnSendFight was last called, zero until then. OnBack and the fight
        /// button both ignore presses within 15 seconds of it.
        /// </summary>
        float sendFightTime;
        /// <summary>
        /// Energy of the player's own alliance war. It is 0 when any link in the null-conditional
        /// chain is missing.
        /// </summary>
        int HaveTokenNum
		{
			get
			{
                return Singleton<AllianceModel>.Instance.MyAllianceData?.AllinaceWarData?.AllianceWarInfo?.CurEnergy ?? 0;
			}
		}

		#region Engine main line

		protected override void OnInit()
        {
            base.OnInit();
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
			GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);

            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;

            GameButton_AutoFill = FindChildComponent<GameButton>("GameButton_AutoFill");
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Image_FightTok = FindChildComponent<Image>("GameButton_Fight/Rect_NoUt/Image_FightTok");
            Text_Prepare = FindChild("Text_Prepare");
            GameButton_Back = FindChildComponent<GameButton>("GameButton_Back");
            GameButton_EnemyInfo = FindChildComponent<GameButton>("GameButton_EnemyInfo");
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            enemyInfo = FindChildComponent<EditTeamAllianceWarEnemy>("Rect_EnemyInfo/EnemyInfo");

            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_AutoFill.onEnableClick.AddListener(onHandleAutoFill);
            GameButton_Apply.onEnableClick.AddListener(onHandleClickApply);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Back.onEnableClick.AddListener(OnClickClose);
            GameButton_EnemyInfo.onEnableClick.AddListener(onHandleClickEnemyInfo);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            
        }

        protected override void OnData()
        {
            base.OnData();

            // An EditTeamParamAllianceWar is copied field by field. Any other Data must be an
            // AllianceWarParam, or the unboxing cast throws.
            if(Data is EditTeamParamAllianceWar)
            {
                var param = (EditTeamParamAllianceWar)Data;
                _allianceWarParam = new AllianceWarParam()
                {
                    playerId = param.playerId,
                    teamId = param.teamId,
                    clearTeam = param.clearTeam,
                    OnSendFight = param.OnSendFight,
                    OnBeforeBattle = param.OnBeforeBattle,
                    OnCloseWindow = param.OnCloseWindow,
                };
            }
            else
            {
                _allianceWarParam = (AllianceWarParam)Data;
            }
        }

        protected override bool IsFullScreen
		{
			get { return true; }
		}

		public override bool IsAutoClose
		{
			get { return false; }
		}

		protected override void OnLaterOpen()
		{
			base.OnLaterOpen();
			#region 刘海屏适配
			// On drift-screen devices a DriftScreenBottomHelper is added to the view root the
			// first time and reused on later opens.
			if (SDKManager.Instance.IsDriftScreen)
			{
				DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
				if (helper == null)
				{
					helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
				}
				helper.UpdateDrift();
			}
			#endregion
		}

		protected override void OnOpen()
        {
            base.OnOpen();
            // These listeners are removed in OnClose. The EDITTEAM_CLOSE_UI listener is different:
            // it is added only when a save request is sent.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, RefreshTokenInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BATTLE_READY, OnBattleReady);
            NotificationManager.Instance.Add("ApplicationCMD_AllianceWarUpdate", OnAllianceWarUpdate);
            // Each open starts with the fight button showing its token cost and the pre-battle
            // overlay hidden.
            stopUtRotation();

            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            // Both model calls run before GetShowTeamData, so the team read next reflects them.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_allianceWarParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_allianceWarParam.teamId);
            // The team id doubles as the TeamType value.
            currentTeamType = (TeamType)_allianceWarParam.teamId;

            // The flag is switched off after the team is emptied, so the clear happens once for
            // the param value held in _allianceWarParam.
            if (currentTeamType == TeamType.AttackTeamWarFence && _allianceWarParam.clearTeam)
            {
                _allianceWarParam.clearTeam = false;
                currentTeamData.Clear();
            }

            // With no war info the stage becomes WarStageNone. An attack team then hides the fight
            // controls and shows the preparation controls only when playerId <= 0.
            if (Singleton<AllianceModel>.Instance.MyAllianceData != null && Singleton<AllianceModel>.Instance.MyAllianceData.AllinaceWarData != null && Singleton<AllianceModel>.Instance.MyAllianceData.AllinaceWarData.AllianceWarInfo != null)
            {
                allianceWarStage = Singleton<AllianceModel>.Instance.MyAllianceData.AllinaceWarData.AllianceWarInfo.WarStage;
            }
            else
            {
                allianceWarStage = AllianceWarStage.WarStageNone;
            }
            SetViewState();
            SetTeamCostAndPower();
            RefreshTokenInfo();
            SetHeroTroopInfo();
            // Reset so the 15-second guards start clear for this open.
            sendFightTime = 0;
            enemyInfo.Open(_allianceWarParam.playerId);
        }

        void SetViewState()
        {
            // The two flags can never both be true: isEnemy needs playerId > 0 and the Fight or
            // Finish stage, while isMy needs the Prepare stage or playerId <= 0. For example, an
            // attack team with playerId 5 in Prepare gives isMy only. A defence team gives neither
            // and shows Apply instead.
            bool isEnemy = currentTeamType == TeamType.AttackTeamWarFence && _allianceWarParam.playerId > 0 && (allianceWarStage == AllianceWarStage.WarStageFight || allianceWarStage == AllianceWarStage.WarStageFinish);
            bool isMy = currentTeamType == TeamType.AttackTeamWarFence && (allianceWarStage == AllianceWarStage.WarStagePrepare || _allianceWarParam.playerId <= 0);

            GameButton_Apply.gameObject.SetActive(currentTeamType == TeamType.DefenceTeamWarFence);
            Text_Prepare.SetActive(isMy);
            GameButton_Back.gameObject.SetActive(isMy);
            GameButton_Fight.gameObject.SetActive(isEnemy);
            GameButton_EnemyInfo.gameObject.SetActive(isEnemy);

            // An empty team disables the fight button and switches its token icon to the gray
            // material. Otherwise the material is cleared.
            if (isEnemy)
            {
                bool empty = currentTeamData.TeamHeroIsEmpty();
                GameButton_Fight.SetButtonEnable(!empty);
                Image_FightTok.material = empty ? AssetItemManager_FirstLoad.Instance.GrayMaterial : null;
            }

            Rect_Tok.SetActive(currentTeamType == TeamType.AttackTeamWarFence);
            Text_TeamName.text = Singleton<EditTeamNewModel>.Instance.GetAllianceWarTeamName(currentTeamType);
        }

        /// <summary>设置 编队消耗和战斗力 信息</summary>
        void SetTeamCostAndPower()
        {
            int totalCost = 0;
            int totalPower = 0;
            currentTeamData.GetTeamCostAndPower(out totalCost, out totalPower);
            // Cost is shown against the team-cost limit for the player's current level in
            // ConfHuman, for example "12/40".
            Text_TeamCost.text = string.Format("{0}/{1}", totalCost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            Text_TeamPower.text = totalPower.ToString();
        }

        /// <summary>格子信息</summary>
        void SetHeroTroopInfo()
        {
            // Slots are rebuilt from scratch on every call. Positions run from 1 to 5, and each
            // item passes its position to the hero, troop and artifact click callbacks.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            
            for (int i = 1; i <= 5; i++)
            {
                HeroAndSoldierItem_New item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                item.gameObject.SetActive(true);
                HeroData hData = currentTeamData.GetHeroData(i);
                TroopData tData = currentTeamData.GetTroopData(i);
                ArtifactData artifactData = currentTeamData.GetArtifactData(i);

                item.initUI(hData, tData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i);
            }
        }

        /// <summary>刷新信物/精力信息</summary>
        void RefreshTokenInfo()
        {
            Text_TokNum.text = HaveTokenNum.ToString();
			Text_NeedFightTok.text = string.Format("{0}", NeedToken);
			// The color switches on whether the owned count reaches NeedToken. With NeedToken 1,
			// owning 1 picks the first color and owning 0 picks the second.
			Text_NeedFightTok.color = HaveTokenNum >= NeedToken ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
        }

		protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BATTLE_READY, OnBattleReady);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, RefreshTokenInfo);
            // The close listener is removed here too, because it is added only on a save request
            // and may still be registered.
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_EDITTEAM_CLOSE_UI, CloseWindow);
            NotificationManager.Instance.Remove("ApplicationCMD_AllianceWarUpdate", OnAllianceWarUpdate);
        }
        void OnAllianceWarUpdate(object value)
        {
            // Missing war info gives the enum's zero value.
            allianceWarStage = Singleton<AllianceModel>.Instance.MyAllianceData?.AllinaceWarData?.AllianceWarInfo?.WarStage ?? 0;
        }

        public override void OnBack()
        {
            base.OnBack();
            // Back is ignored while the pre-battle overlay is shown and for 15 seconds after a
            // fight is sent. For example, after a send at 100 s, a press at 110 s is dropped and
            // one at 116 s closes.
            if (GameButton_BeforBattleBG.gameObject.activeSelf) return;
            if(Time.realtimeSinceStartup - sendFightTime < 15f)
                return;
            OnClickClose();
        }
        #endregion

        private void OnClickHero(int position)
        {
            // The picker receives the team id, the clicked slot, this window's id and the whole
            // param. The troop and artifact handlers below pass the same fields.
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param() { TeamID = _allianceWarParam.teamId, OperatePosition = position, EditTeamWindow = Id, Data = _allianceWarParam });
        }

        private void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param() { TeamID = _allianceWarParam.teamId, OperatePosition = position, EditTeamWindow = Id , Data = _allianceWarParam });
        }

        private void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param() { TeamID = _allianceWarParam.teamId, OperatePosition = position, EditTeamWindow = Id , Data = _allianceWarParam});
        }

        private void OnClickClose()
        {
            // Only a defence team with unsaved edits asks first. Confirming saves only if every
            // hero slot is filled, and the window then closes on EDITTEAM_CLOSE_UI. Cancelling
            // closes without saving.
            if (currentTeamType == TeamType.DefenceTeamWarFence && Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    CancelAc = CloseWindow,
                    NotarizeAc = () =>
                    {
                        if (!CheckDefendTeamIsFull())
                            return;
                        NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_EDITTEAM_CLOSE_UI, CloseWindow);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.NOTARIZE_CANCEL,
                }, null);
                return;
            }
            CloseWindow();
        }

        void CloseWindow()
        {
            // Hides the confirmation popup and the PvP window and drops the edit-team data. This
            // method does not hide this window itself; it hands off through OnCloseWindow.
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(WindowID.Window_Pvp);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
            EventHelper.Instance.Do(_allianceWarParam.OnCloseWindow);
        }

        void onHandleAutoFill()
        {
            // currentTeamData is replaced with the model's result, so cost, slots and view state
            // are all redrawn. SetViewState must rerun because fight-button enablement depends on
            // whether the team is empty.
            currentTeamData = Singleton<EditTeamNewModel>.Instance.AutoFillHeroAndTroop(_allianceWarParam.teamId);
            SetTeamCostAndPower();
            SetHeroTroopInfo();
            SetViewState();
        }

        private void onHandleClickApply()
        {
            // Attack teams close at once. A defence team must be full, and if it was edited it is
            // saved and the window waits for EDITTEAM_CLOSE_UI before closing.
            if(currentTeamType == TeamType.DefenceTeamWarFence)
            {
                if (!CheckDefendTeamIsFull())
                    return;
                if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
                {
                    NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_EDITTEAM_CLOSE_UI, CloseWindow);
                    Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                    return;
                }
            }
            CloseWindow();
        }

        void onHandleClickEnemyInfo()
        {
            enemyInfo.PlayTween(true);
        }

        /// <summary>
        /// 队伍是否满员
        /// </summary>
        /// <returns>true则正常</returns>
        bool CheckDefendTeamIsFull()
        {
            // Any open confirmation is hidden first so the warning replaces it, for example when
            // this check runs from the save confirmation's accept action.
            if (!Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_allianceWarParam.teamId).TeamHeroIsFull())
            {
                WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    OK = null,
                    TitleID = LanguageManager.Instance.GetLanguageText("alliance_war_team_not_allowed_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("alliance_war_team_not_allowed_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OK,
                }, null);
                return false;
            }
            return true;
        }

        void onHandleClickFight()
		{
            // The checks run in order, and each failure returns, most with a tip: relogin update,
            // war closed, a 15-second repeat guard, the Fight stage, at least one token, a
            // non-empty team, and finally the target's state in the live war info.
            if (HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                return;
            }

            if (Singleton<AllianceModel>.Instance.WarCloseTip())
                return;

            // A sendFightTime of 0 means no fight has been sent yet, so the guard applies only
            // after the first send.
            if (sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15f)
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            if (allianceWarStage != AllianceWarStage.WarStageFight)
            {
                TipManager.Instance.ShowErrorTip("alliance_war_finish_tips", 0, true);
                return;
            }
            if (HaveTokenNum < 1)
            {
                TipManager.Instance.ShowErrorTip("alliance_war_attack_error_002", 0, true);
                return;
            }
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OK,
                }, null);
                return;
            }
            // Missing war info skips the target checks and goes straight to OnFight.
            var warInfo = Singleton<AllianceModel>.Instance.MyAllianceData?.AllinaceWarData?.AllianceWarInfo;
            if (warInfo != null)
            {
                if (warInfo.WarStage == AllianceWarStage.WarStageFight)
                {
                    if (!warInfo.IsEndTime)
                    {
                        // The target is looked up in the enemy member list. A target that is not
                        // found passes the checks.
                        WarMemberInfo other = warInfo.EnemyWarButtleInfo?.GetWarMemberInfo(_allianceWarParam.playerId);
                        if (other != null)
                        {
                            // Death or status 3 gives error 005 and status 1 gives error 001.
                            // Status 2 passes only when its TargetId matches no member of the
                            // player's own alliance or matches the local player.
                            if (other.IsDeath || other.Status == 3)
                            {
                                TipManager.Instance.ShowErrorTip("alliance_war_attack_error_005", 0, true);
                                return;
                            }
                            if (other.Status == 1)
                            {
                                TipManager.Instance.ShowErrorTip("alliance_war_attack_error_001", 0, true);
                                return;
                            }
                            if (other.Status == 2)
                            {
                                var myinfo = warInfo.MyWarButtleInfo?.GetWarMemberInfo(other.TargetId);
                                if (myinfo != null)
                                {
                                    if (!myinfo.IsMySelf())
                                    {
                                        TipManager.Instance.ShowErrorTip("alliance_war_attack_error_001", 0, true);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        TipManager.Instance.ShowErrorTip("alliance_war_finish_tips", 0, true);
                        return;
                    }
                }
                else
                {
                    TipManager.Instance.ShowErrorTip("alliance_war_finish_tips", 0, true);
                    return;
                }
            }
            OnFight();
        }

        void OnFight()
        {
            // The battle screen and world map are hidden before the fight callback runs.
            // sendFightTime is set afterwards, which starts the 15-second guard.
            ScreenManager.HideScreen(ScreenID.Battle);
            if (WindowManager.IsActive(WindowID.WindowID_WorldMap))
            {
                WindowManager.HideWindow(WindowID.WindowID_WorldMap);
            }
            EventHelper.Instance.Do(_allianceWarParam.OnSendFight, currentTeamData);
            sendFightTime = Time.realtimeSinceStartup;
        }

        void onHandleTeamPower()
        {
            // Both tips use fixed screen positions, one on each side, matching their buttons.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }

        void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }

		void onHandleClickToken()
		{
            // The token tip is placed 1.1 units below the token panel in world y.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("alliance_war_energy_title"), LanguageManager.Instance.GetLanguageText("alliance_war_energy_desc"),
                new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 1.1f), 0.5f);
		}

        /// <summary>
        /// Preload start callback. Any failure count aborts the load; otherwise the fight button
        /// switches to its loading look and the pre-battle overlay is shown.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
            }
            else
            {
                Rect_Ut.SetActive(true);
                Rect_NoUt.SetActive(false);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
            }
        }
        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Progress is ignored when sumCount is 0. The first report with 0 loaded also starts the
        /// download tip: for example, 0/8 starts it and 3/8 only updates it.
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

        /// <summary>
        /// Preloading uses the team id and the match info converted from AllianceModel.MatchInfo.
        /// The overlay shown here also blocks OnBack until it is hidden.
        /// </summary>
        void OnBattleReady()
        {
            HotMsg.DMatchInfo matchData = HotMsg.MsgUtil.ConvertToHot<HotMsg.DMatchInfo>(Singleton<AllianceModel>.Instance.MatchInfo);
            BattlePreLoadRes.preLoadRes4Pvp(_allianceWarParam.teamId, matchData, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
			GameButton_BeforBattleBG.gameObject.SetActive(true);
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
                // After a successful load, garbage is collected. Then, through SetFrameOut with
                // argument 2, the face UI is hidden and OnBeforeBattle is fired.
                System.GC.Collect();
                UnityUtil.SetFrameOut(2, () => 
                {
                    UIFaceManager.Hide();
                    EventHelper.Instance.Do(_allianceWarParam.OnBeforeBattle);
                });
            }
        }

        /// <summary>
        /// Shared failure path for both preload callbacks. It stops loading, restores the fight
        /// button and hides the overlay, then shows the connection tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }
    }
}
