/*
 * Runs the mine-war team editing window. OnData works out which team to show, and OnOpen runs the
 * model's invalid hero and troop check over the whole mine-war team range before loading that
 * team. SetWindowInfo fills in the team's cost, power and name. When the team is occupying a mine,
 * it also shows the mine's name, icon, collected amount and an elapsed-time bar, which a per-frame
 * hook refreshes every 15 frames. Hero, troop and artifact slot clicks open change windows, but an
 * occupying team cannot be edited. Listeners and the update hook are added in OnOpen and removed
 * in OnClose.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Hot_Project
{
    public class Window_EditTeamMineWar : UIWindow
    {
        /// <summary>
        /// Open data for this window. The slot handlers also pass it as Data to the change windows
        /// they open, after setting teamId to the current team.
        /// </summary>
        public struct MineWarParam
        {
            public int teamId;
        }

        private EditTeamMineWarScrollList scrollSet;
        private GameButton GameButton_Close;
        private TMPro.TextMeshProUGUI Text_TeamInfo;
        private TMPro.TextMeshProUGUI Text_TeamPower;
        private TMPro.TextMeshProUGUI Text_TeamCost;
        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;

        private GameButton GameButton_MineEnergy;
        private Text mineEnergyText;
        private GameObject activateObj;
        private TMPro.TextMeshProUGUI Text_LevelInfo;
        private TMPro.TextMeshProUGUI Text_Collected;
        private Image Image_Icon;
        private Image Image_Countdown;
        private TMPro.TextMeshProUGUI Text_Countdown;

        private GameObject inactivateObj;
        private GameButton GameButton_Apply;
        private GameButton GameButton_CallBack;

        /// <summary>
        /// OnData resolves this, and OnOpen copies its teamId into currentTeamId.
        /// </summary>
        private MineWarParam _mineWarParam;

        /// <summary>
        /// The team every handler acts on. It is set once in OnOpen from the resolved param.
        /// </summary>
        public int currentTeamId;

        public TeamData currentTeamData;


        /// <summary>
        /// Re-read from MineBattleModel on each SetWindowInfo call. It is null when the model has
        /// no record for the team. SetOccupyMineInfo and the call-back confirmation read this
        /// cached copy.
        /// </summary>
        private DMineTeamInfo mineTeamInfo;
        /// <summary>
        /// True only when a mine record exists and its status is 1. It decides which bottom group
        /// shows and whether the counters update.
        /// </summary>
        public bool isOccupy;
        public override bool IsAutoClose => false;
        /// <summary>
        /// Back goes through OnClickClose, so pending edits trigger the same confirm-or-save flow
        /// as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            OnClickClose();
        }
        
        protected override void OnInit()
        {
            base.OnInit();
            scrollSet= new EditTeamMineWarScrollList(this,FindChildComponent<LoopListView2>("ScrollView"));
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            
            
            GameButton_MineEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
            mineEnergyText = FindChild("Rect_Top/Rect_RaidEnergy/Num").GetComponent<Text>();
            Text_TeamInfo = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_TeamInfo/Text_TeamInfo");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            // Found under the power button's own object, so the path is relative to that button
            // rather than to the window root.
            Text_TeamPower = FindChildComponent<TMPro.TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TMPro.TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            activateObj = FindChild("Image_Bottom/ActivateGroup");
            Text_LevelInfo = FindChildComponent<TMPro.TextMeshProUGUI>("Image_Bottom/ActivateGroup/Text_LevelInfo");
            Text_Collected = FindChildComponent<TMPro.TextMeshProUGUI>("Image_Bottom/ActivateGroup/Text_Collected");
            Image_Icon = FindChildComponent<Image>("Image_Bottom/ActivateGroup/Image_Icon");
            Image_Countdown = FindChildComponent<Image>("Image_Bottom/ActivateGroup/Countdown/Fore");
            Text_Countdown = FindChildComponent<TMPro.TextMeshProUGUI>("Image_Bottom/ActivateGroup/Countdown/CoolTime");

            inactivateObj = FindChild("Image_Bottom/InactivateGroup");
            // Found by bare name rather than under Image_Bottom, unlike the other bottom-group
            // lookups.
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_CallBack = FindChildComponent<GameButton>("GameButton_CallBack");
            

            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_Apply.onEnableClick.AddListener(onHandleClickApply);
            
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_MineEnergy.onEnableClick.AddListener(onHandleRaidEnergyTips);

            GameButton_CallBack.onEnableClick.AddListener(onHandleClickCallBack);
        }

        /// <summary>
        /// Three cases pick the team. An EditTeamParamMineWar supplies its teamId, and any other
        /// non-null Data is unboxed as a MineWarParam. Null gives a default param with teamId 0.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            
            if (Data is EditTeamParamMineWar editTeam)
            {
                _mineWarParam = new MineWarParam() { teamId = editTeam.teamId };
            }
            else if (Data != null)
            {
                _mineWarParam= (MineWarParam)Data;
            }
            else
            {
                _mineWarParam= new MineWarParam();
            }

            // Any id outside the model's mine-war list falls back to the first mine-war team. For
            // example, a null Data gives id 0, which ends up on MineWarFirstTeamId unless the list
            // contains 0.
            if (!Singleton<EditTeamNewModel>.Instance.mineWarTeamList.Contains(_mineWarParam.teamId))
            {
                _mineWarParam.teamId = EditTeamMineWarScrollList.MineWarFirstTeamId;
            }
        }


        protected override void OnOpen()
        {
            base.OnOpen();
            // The close-UI listener is not added here. The save paths add it, and OnClose removes
            // it together with these three.
            NotificationManager.Instance.Add("ApplicationCMD_EDITOE_TEAM_DISCARD", onHandleDisCard);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_MINE_ENERGY", OnUpdateMineEnergy);
            NotificationManager.Instance.Add("ApplicationCMD_CALL_TEAM_SUCCESS", CallTeamSuccess);
            var totalCount = EditTeamMineWarScrollList.TeamCount;
            // With first id F and count N, this visits ids F through F+N-1. The id the window
            // opens on does not limit it.
            for (var i = 0; i < totalCount; i++)
            {
                var teamId = EditTeamMineWarScrollList.MineWarFirstTeamId + i;
                Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(teamId);
            }

            // Pending edit operations are cancelled before GetShowTeamData reads the team, so the
            // display starts from the model's current state.
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            currentTeamId = _mineWarParam.teamId;
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId);
            scrollSet.OnOpen(currentTeamId);
            SetWindowInfo();
            // Must be paired with the unsubscription in OnClose, or the callback keeps running
            // after the window hides.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        #region UI事件

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                // The helper is added only the first time and reused on later opens.
                DriftScreenBottomHelper dsbh = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (dsbh == null)
                {
                    dsbh = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }

                dsbh.UpdateDrift();
            }
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            // This removes the close listener that OnClickClose or onHandleClickApply added before
            // saving. The removal also runs when no save happened.
            NotificationManager.Instance.Remove("ApplicationCMD_EDITTEAM_CLOSE_UI",CloseWindow);
            NotificationManager.Instance.Remove("ApplicationCMD_EDITOE_TEAM_DISCARD",onHandleDisCard);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_MINE_ENERGY", OnUpdateMineEnergy);
            NotificationManager.Instance.Remove("ApplicationCMD_CALL_TEAM_SUCCESS", CallTeamSuccess);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            OnCloseClearRes();
        }

        /// <summary>
        /// Runs when a call-back succeeds. It re-reads the mine record, so isOccupy and the bottom
        /// groups switch over.
        /// </summary>
        public void CallTeamSuccess()
        {
            SetWindowInfo();
        }
        private void onHandleDisCard()
        {
            CloseWindow();
        }

        /// <summary>
        /// Rebuilds every displayed value from the models. OnOpen and the call-team-success
        /// notification run it, and it also refreshes the scroll list and energy text.
        /// </summary>
        public void SetWindowInfo()
        {
            var totallPower = 0;
            var totallCost = 0;
            currentTeamData.GetTeamCostAndPower(out totallCost, out totallPower);
            
            
            // Shown as used cost over the cap from the player-level config, e.g. "40/60" for a
            // team costing 40 under a cap of 60.
            Text_TeamCost.text = $"{totallCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}"; 
            Text_TeamPower.text = totallPower.ToString();
            Text_TeamInfo.text = currentTeamData.TeamName;

            mineTeamInfo = Singleton<MineBattleModel>.Instance.GetDMineTeamInfo(currentTeamId);
            isOccupy = mineTeamInfo != null && mineTeamInfo.status == 1;
            
            activateObj.SetActive(isOccupy);
            inactivateObj.SetActive(!isOccupy);
            if (isOccupy)
            {
                var mineTemplate = ConfMineTemplate.Get(mineTeamInfo.mineSn);
                if (mineTemplate != null)
                {
                    Text_LevelInfo.text = LanguageManager.Instance.GetLanguageText(
                        "minewar_mining_area_name",
                        mineTemplate.level) + "  " + LanguageManager.Instance.GetLanguageText(mineTemplate.name);
                    Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.MineIcon, mineTemplate.icon);
                    // Registers the MineIcon sprite type in m_needUnload, the list OnCloseClearRes
                    // is passed through on close.
                    ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.MineIcon);
                }
                SetOccupyMineInfo();
                // While occupying, the call-back button shows only when IsMineWarCallBackSwitch is
                // false. It is always hidden when not occupying.
                if(Singleton<MineBattleModel>.Instance.IsMineWarCallBackSwitch){
                    GameButton_CallBack.gameObject.SetActive(false);
                }else{
                    GameButton_CallBack.gameObject.SetActive(true);
                }
            }
            else
            {
                GameButton_CallBack.gameObject.SetActive(false);
            }
            
            scrollSet.SetWindowInfo();
            
            OnUpdateMineEnergy();
        }

        private void OnUpdateMineEnergy()
        {
            // Fills the localized pattern with the team's current energy and the
            // MINEWAR_ENERGY_MAX_COUNT constant.
            mineEnergyText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_002",
                Singleton<MineBattleModel>.Instance.GetEnergyByTeamId(currentTeamId),
                ConfConstants.Get("MINEWAR_ENERGY_MAX_COUNT").value);
        }
        
        private void OnUpdate()
        {
            // Throttles the mine counters to every 15th frame, for example four refreshes a second
            // at 60 fps.
            if (Time.frameCount % 15 == 0)
            {
                SetOccupyMineInfo();
            }
        }

        private void SetOccupyMineInfo()
        {
            if (isOccupy && mineTeamInfo != null)
            {
                // Adds the stored amount to the amount mined since storeNumTime, at speed units
                // per minute, truncated to an int. For example, storeNum 100, 90000 ms elapsed and
                // speed 10 give 100 + (int)(1.5 × 10) = 115.
                int collected = mineTeamInfo.storeNum +
                                (int)((Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond -
                                       mineTeamInfo.storeNumTime) / 60000d *
                                      mineTeamInfo.speed);
                Text_Collected.text = $"{LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_myteam_status_collected")}{collected}";
                // Elapsed milliseconds since the mine run started. The text shows it as whole
                // seconds, truncated by the int cast.
                var elapsedTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond - mineTeamInfo.startTime;
                Text_Countdown.text =
                    TimeHelper.ToTimeText4((int)(elapsedTime * 0.001));
                // The fill is the share of the run's total span that has passed. For example, 30
                // minutes into a 60-minute run gives 0.5.
                Image_Countdown.fillAmount = (float)elapsedTime /
                                             (float)(mineTeamInfo.endTime -
                                                     mineTeamInfo.startTime);
            }
        }
        #region 英雄调整

        /// <summary>
        /// Blocked for an occupying team. Otherwise it opens the hero change window for this slot,
        /// with this window's Id and the param.
        /// </summary>
        public void OnClickHero(int position)
        {
            if (CheckTeamIsInTheMineWar(currentTeamId))
            {
                return;
            }
            // The param is updated to the shown team before being passed on, since OnData may have
            // resolved a different id.
            _mineWarParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam,
                new Window_ChangeHeroForEditTeam_New.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = _mineWarParam
                });
        }

        #endregion

        #region 部队调整

        public void OnClickTeamTroop(int position)
        {
            if (CheckTeamIsInTheMineWar(currentTeamId))
            {
                return;
            }
            _mineWarParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New,
                new Window_ChangeTroopForEditTeam_New.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = _mineWarParam
                });
        }

        #endregion

        #region 神器调整

        public void OnClickTeamArtifact(int position)
        {
            if (CheckTeamIsInTheMineWar(currentTeamId))
            {
                return;
            }
            _mineWarParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam,
                new Window_ChangeArtifactForEditTeam.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = _mineWarParam
                });
        }

        #endregion

        /// <summary>
        /// Returns true and shows the cannot-edit tip when the team's record has status 1. This is
        /// the same occupancy test SetWindowInfo uses.
        /// </summary>
        private bool CheckTeamIsInTheMineWar(int teamId)
        {
            // This local hides the field and asks the model again, so the check does not depend on
            // the cached record.
            var mineTeamInfo = Singleton<MineBattleModel>.Instance.GetDMineTeamInfo(teamId);
            if (mineTeamInfo != null&&mineTeamInfo.status==1)
            {
                TipManager.Instance.ShowErrorTip("UI_Windows_Minewar_msghint_cannot_edit_team",0.0f,true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// With pending edits, a confirm dialog opens. Cancel closes and discards the edits, while
        /// confirm saves and closes only when the close-UI notification arrives. With no pending
        /// edits, it closes at once.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        CancelAc = () => { CloseWindow(); },
                        NotarizeAc = () =>
                        {
                            // The listener is registered before CSSaveTeam is sent, so the close
                            // notification cannot arrive before anything is listening for it.
                            NotificationManager.Instance.Add("ApplicationCMD_EDITTEAM_CLOSE_UI", (NotificationManager.MsgCallbackForVoid)CloseWindow);
                            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                        InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                        CancelID = "UI_Window_TwiceNotarize_08",
                        NotarizeID = "UI_Window_TwiceNotarize_09",
                        OpenType = OpenTwiceNotarizeType.NONE,
                    });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Saves pending edits without a prompt, using the same register-then-save order as the
        /// close confirmation. With nothing pending, it closes at once.
        /// </summary>
        private void onHandleClickApply()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                NotificationManager.Instance.Add("ApplicationCMD_EDITTEAM_CLOSE_UI", (NotificationManager.MsgCallbackForVoid)CloseWindow);
                Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
            }
            else
            {
                CloseWindow();
            }
        }

        private void onHandleClickCallBack()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },
                    NotarizeAc = () =>
                    {
                        // Uses the cached mineTeamInfo. The call-back button only shows while
                        // isOccupy is true, and that requires a non-null record. The window
                        // refreshes later, when the call-team-success notification runs
                        // SetWindowInfo.
                        HotNet.Send(new HotMsg.CSCallTeamBack() { mineId = mineTeamInfo.mineId },true);
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        NotificationManager.Instance.Notify("ApplicationCMD_REFRESH_EDIT_TEAM");
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_team_back_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_team_back_desc"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Windows_Minewar_team_back_title",
                    OpenType = OpenTwiceNotarizeType.NONE,
                });
        }
        
        /// <summary>
        /// Hides any open confirm dialog, hides the window registered under 1222 in
        /// WindowMemoryManager, and then deletes the model's edit data. Pending edits that were not
        /// saved are dropped here.
        /// </summary>
        private void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(1222);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        private void onHandleTeamPower()
        {
            // The power and cost tips use fixed screen positions, left and right of centre at the
            // same height.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower",
                new Vector2(-213, 729));
        }
        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }

        private void onHandleRaidEnergyTips()
        {
            // The energy tip is placed at a fixed offset from the energy button's world position,
            // so it follows the button's layout.
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_energy_title"),
                LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_energy_content"),
                new Vector2(GameButton_MineEnergy.transform.position.x + 0.4f,
                    GameButton_MineEnergy.transform.position.y - 0.8f), 0.5f);
        }

        #endregion
    }
}
