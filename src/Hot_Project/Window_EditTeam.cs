/*
 * Runs a full-screen team editing window whose visible controls depend on the OpenEditTeamType it
 * was opened with. OnData turns the opening data into a WindowEditTeamParam. OnOpen checks the
 * teams held by the EditTeamNewModel singleton, then SetWindowInfo, initTokInfo and initUIForType
 * fill in the labels and decide which buttons show. Hero, troop, artifact and item changes happen
 * in child windows that get a copy of the parameter; Apply and Close save through CSSaveTeam and
 * close once the close notification arrives. Fighting saves the team and sends a battle request
 * chosen by entry type, and later battle notifications preload assets and switch to the Battle
 * screen; ScBattleReturn and sendFightTime guard the 15-second wait in between.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SuperScrollView;

namespace Hot_Project
{
    public class Window_EditTeam : UIWindow
    {
        /// <summary>
        /// Entry point of the window. initUIForType, SetWindowInfo, initTokInfo, OnFight and the
        /// anniversary-quest checks all branch on this value. Five members (FromAllianceTitan,
        /// FromQuestInfo, FromBattleBefore, FromBattleResult, FromNewbieQuest) get the fight button
        /// and token display; every other member gets the Apply button instead.
        /// </summary>
        public enum OpenEditTeamType
        {
            FromBattleBefore,
            FromHeroList,
            FromBag,
            FromBattleResult,
            FromRaids,
            FromRaidsReadyToBattle,
            FromAllianceTitan,
            FromQuestInfo,
            FromNewbieQuest
        }

        /// <summary>
        /// Opening parameter. It is a struct, so every time it is handed to a child window, a shop
        /// callback or a notarize window as Data it is boxed as a copy, and later changes to the
        /// field here do not reach those copies.
        /// </summary>
        public struct WindowEditTeamParam
        {
            public OpenEditTeamType OpenEditTeamType;
            public int CombatLevelsID;
            public int teamId;
            /// <summary>
            /// Only read by OnOpen to fill every team's items once; OnOpen clears it straight
            /// afterwards so copies handed to child windows do not fill again.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Extra payload for the entry type. For FromQuestInfo and FromNewbieQuest the code
            /// casts it to QuestInfo.
            /// </summary>
            public object Data;
        }
        
        /// <summary>
        /// Owns the scrolling team list; it is given the current team id in OnOpen and refreshed at
        /// the end of SetWindowInfo.
        /// </summary>
        private EditTeamScrollListSet scrollSet;
        private EditTeamChangeName changName;
        private GameButton GameButton_BeforBattleBG;
        /// <summary>
        /// Exactly one of Rect_NoUt and Rect_NoUtFree is active when ShowOneFightButton runs, and
        /// both are hidden while Rect_Ut is shown during battle loading.
        /// </summary>
        private GameObject Rect_NoUt;//非UT模式
        private GameObject Rect_NoUtFree;//新手期显示免费
        private GameObject Rect_Ut;//UT模式
        private GameButton GameButton_Close;
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;
        private TextMeshProUGUI Text_TeamInfo;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;
        private Image Image_DefenceIcon;
        private Transform Rect_BttleItems;
        private TextMeshProUGUI Text_TeamInfo1;
        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;
        private GameObject Image_Bottom;
        private GameObject Rect_PuzzleTip;

        private Image Image_FightTok;
        private TextMeshProUGUI Text_NeedFightTok;
        private TextMeshProUGUI Text_LootTicketsNum;
        private GameButton GameButton_Apply;
        private TextMeshProUGUI Text_Fight;
        private GameButton GameButton_Fight;
        private GameButton GameButton_AutoFight;
        private GameButton GameButton_DefenseTeam;
        private WindowDownloadTip downloadTip;
 
        /// <summary>
        /// Working copy of the opening parameter, set in OnData and changed in OnOpen (teamId
        /// clamped, isFillItem cleared) and before each child window opens (teamId).
        /// </summary>
        private WindowEditTeamParam _windowEditTeamParam;
        /// <summary>
        /// Player level read from the "autowin" game function; initUIForType shows auto fight and
        /// the loot ticket count only at or above it.
        /// </summary>
        private int openPlayerLevel;
        private GameObject mItemObj;
        private TextMeshProUGUI mEmptyText;

        public int currentTeamId;
        /// <summary>
        /// Defense team the player has picked but not saved yet. onHandleClickDefTeam changes it,
        /// CSSaveTeam sends it, and comparing it with EditTeamNewModel.DefendTeamId tells whether
        /// closing must ask to save.
        /// </summary>
        private int tempDefTeamId = 1;
        public TeamData currentTeamData;
        /// <summary>
        /// Energy cost shown on the fight button, set only by SetWindowInfo; onHandleClickFight
        /// checks PveEnergy against it for every entry type except FromAllianceTitan.
        /// </summary>
        private int needToken;
        /// <summary>
        /// True from OnFight until a battle notification handler clears it. The 15-second timeout
        /// in OnFight restores the fight button only while it is still true, so a late timeout
        /// cannot undo a load that has already begun.
        /// </summary>
        public bool ScBattleReturn;
        private RectTransform _GameButton_Fight_rect;
        /// <summary>
        /// Level id taken from the quest and newbie battle notifications so their load-finished
        /// callbacks can open the Battle screen for that level.
        /// </summary>
        private int m_QuestBattleLevelId;
        protected override bool IsFullScreen
        {
            get { return true; }
        }

        public override bool IsAutoClose => false;

        /// <summary>
        /// By use in this class, c1 colors an amount that is enough, c2 an energy shortfall, and c3
        /// a ticket count of zero.
        /// </summary>
        private Color c1 = new Color32(173, 255, 49, 255);
        private Color c2 = new Color32(246, 83, 86, 255);
        private Color c3 = new Color32(155, 155, 155, 255);
        /// <summary>
        /// Item whose count GetBossEnergyItemNum reads and which the titan energy dialog offers to
        /// use through the AddVit window.
        /// </summary>
        private int BossEnergyItemId = 4003;

        public override void OnBack()
        {
            base.OnBack();
            //战斗开始过程中返回键无效果
            if (GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }
            // Also ignored for 15 seconds after OnFight sets sendFightTime, matching the click
            // guard in onHandleClickFight and the OnFight timeout.
            if (Time.realtimeSinceStartup - sendFightTime < 15)
            {
                return;
            }
            OnClickClose();
        }

		protected override void OnInit()
        {
            LogUtil.LogInfo("Window_EditTeam  onInit");
            base.OnInit();
            // Created once and kept; InitToken registers its sprites here, and OnClose ends with
            // OnCloseClearRes.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            scrollSet = new EditTeamScrollListSet(this, FindChildComponent<LoopListView2>("ScrollView"));
            changName = new EditTeamChangeName(FindChild("Rect_TeamInfo/EditNameGroup"));
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);
            Text_TeamInfo = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamInfo");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            // Looked up under the power button's object, so GameButton_TeamPower must already be
            // found; the cost text at the next lookup but one depends on its button the same way.
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            Image_DefenceIcon = FindChildComponent<Image>("GameButton_DefenseTeam/Image_DefenceIcon");
            Rect_BttleItems = FindChild("Image_Bottom/item_rect/Rect_BttleItems").transform;
            Text_TeamInfo1 = FindChildComponent<TextMeshProUGUI>("Image_Bottom/item_rect/Text_TeamInfo1");
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            Text_Fight = FindChildComponent<TextMeshProUGUI>("Text_Fight");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Rect_PuzzleTip = FindChild("GameButton_Fight/Image_PuzzleFrame");
            
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_NoUtFree = FindChild("Rect_NoUt_Free", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);

            // These two lookups search below Rect_NoUt, so they have to follow the Rect_NoUt
            // assignment above.
            Image_FightTok = FindChildComponent<Image>("Image_FightTok", Rect_NoUt);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);

            Text_LootTicketsNum = FindChildComponent<TextMeshProUGUI>("Text_LootTicketsNum");
            GameButton_AutoFight = FindChildComponent<GameButton>("GameButton_AutoFight");
            GameButton_DefenseTeam = FindChildComponent<GameButton>("GameButton_DefenseTeam");

            mItemObj = FindChild("Image_Bottom/item_rect");
            mEmptyText = FindChildComponent<TextMeshProUGUI>("Image_Bottom/empty");

            Image_Bottom = FindChild("Image_Bottom");

            downloadTip =FindChildComponent<WindowDownloadTip>("DownloadTip");
            // Every button listener is attached here in OnInit; the notification listeners are
            // instead added in OnOpen and removed in OnClose.
            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_Apply.onEnableClick.AddListener(onHandleClickApply);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_AutoFight.onEnableClick.AddListener(onHandleClickAutoFight);
            GameButton_DefenseTeam.onEnableClick.AddListener(onHandleClickDefTeam);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);

            openPlayerLevel = ConfGameFunction.Get("autowin").needLevel;
            _GameButton_Fight_rect = GameButton_Fight.GetComponent<RectTransform>();
        }

        protected override void OnData()
        {
            base.OnData();
            // Accepts two shapes of Data: an EditTeamParamMain, whose int entry type is cast to
            // the enum field by field, or an already boxed WindowEditTeamParam such as the copies
            // this window hands to child windows and the shop callback. Anything else fails the
            // unboxing cast (InvalidCastException, or NullReferenceException for null).
            if (this.Data is EditTeamParamMain)
            {
                var editTeamParamMain = Data as EditTeamParamMain;
                this._windowEditTeamParam = new WindowEditTeamParam()
                {
                    OpenEditTeamType = (OpenEditTeamType)editTeamParamMain.OpenEditTeamType,
                    CombatLevelsID = editTeamParamMain.CombatLevelsID,
                    teamId = editTeamParamMain.teamId,
                    isFillItem = editTeamParamMain.isFillItem,
                    Data = editTeamParamMain.Data
                };
            }
            else
            {
                this._windowEditTeamParam = (WindowEditTeamParam)Data;
            }
            
            Image_Bottom.SetActive(true);

        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Each notification added here has a matching Remove in OnClose. The battle
            // notifications are what move the window from OnFight's waiting state into asset
            // loading.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", initTokInfo);
            NotificationManager.Instance.Add("ApplicationCMD_BEFORE_BATTLEUT", loadjAssetBeforeBattle);
            NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_BOSS_BATTLE",OnLoadAssetBossBattle);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE",OnQuestBattle);
            NotificationManager.Instance.Add("ApplicationCMD_NEWBIE_BATTLE",OnNewbieQuestBattle);
            NotificationManager.Instance.Add("ApplicationCMD_EDITOE_TEAM_DISCARD",onHandleDisCard);
            //周年庆quest自动战斗界面会发生变化
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_SWEEP_UPDATE",initAutoFightButtonForAnniversaryQuest);
            
            
            // A TempDefendTeamId of zero or less (OnClickClose's cancel sets -1) means no pending
            // choice, so the saved DefendTeamId is used. For example, -1 with DefendTeamId 2 gives
            // tempDefTeamId 2.
            tempDefTeamId =  Singleton<EditTeamNewModel>.Instance.TempDefendTeamId;
            tempDefTeamId = tempDefTeamId <= 0 ? Singleton<EditTeamNewModel>.Instance.DefendTeamId : tempDefTeamId;

            // Keeps the requested team inside 1..TeamCount: a teamId of 0 opens team 1, and one
            // above TeamCount opens the last team.
            _windowEditTeamParam.teamId = Mathf.Clamp(_windowEditTeamParam.teamId, 1, EditTeamScrollListSet.TeamCount);
            currentTeamId = _windowEditTeamParam.teamId;

            var teamCount = EditTeamScrollListSet.TeamCount;
            // Checks every team, not only the shown one, and when isFillItem is set fills each
            // team's items, passing int.MaxValue as the limit.
            for (int teamId = 1; teamId <= teamCount; teamId++)
            {
                Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(teamId);
                if (_windowEditTeamParam.isFillItem)
                    Singleton<EditTeamNewModel>.Instance.FillItem(teamId, int.MaxValue);
            }
            // Runs after the per-team checks and fills and before the team is read at the next
            // step, so the data shown here starts with no edit operation pending.
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            _windowEditTeamParam.isFillItem = false;
            stopUtRotation();
            downloadTip.StopCheck();
            
            // Read only after the loop above so the shown data includes any hero, troop or item
            // changes it made.
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId);
            
            // scrollSet.OnOpen runs before SetWindowInfo because SetWindowInfo ends by calling
            // scrollSet.SetWindowInfo.
            scrollSet.OnOpen(currentTeamId);
            changName.OnOpen(ChangeTeamName, Text_TeamInfo);
            SetWindowInfo();
            InitToken();
            
            initTokInfo();
            initUIForType();
            
            // Has to come after initUIForType, which hides auto fight for FromQuestInfo; this call
            // shows it again for a passed anniversary quest level.
            initAutoFightButtonForAnniversaryQuest();
            
            Rect_Ut.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            // Registers the fight button's RectTransform with the guide under each of these ids;
            // OnClose removes them so the guide holds no reference to a closed window.
            Singleton<GuideManager>.Instance.Add(290006, _GameButton_Fight_rect);
            Singleton<GuideManager>.Instance.Add(330004, _GameButton_Fight_rect);
            Singleton<GuideManager>.Instance.Add(370004, _GameButton_Fight_rect);

            Singleton<GuideManager>.Instance.Add(1020004, _GameButton_Fight_rect);
            Singleton<GuideManager>.Instance.Add(1052005, _GameButton_Fight_rect);
            // Resetting to 0 makes the > 0 test in onHandleClickFight let the first click after
            // opening through.
            sendFightTime = 0;
            ScBattleReturn = false;
        }

        protected override void OnLaterOpen ()
        {
            base.OnLaterOpen ();

            if (SDKManager.Instance.IsDriftScreen)
            {
                // On a drift screen the helper is added the first time and reused after that, then
                // told to recompute.
                DriftScreenBottomHelper bottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();

                if (bottomHelper == null)
                {
                    bottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }

                bottomHelper.UpdateDrift();
            }
        }

        /// <summary>
        /// Picks the token icon for both the header counter and the fight button: alliance boss
        /// energy for FromAllianceTitan, PVE energy for every other type.
        /// </summary>
        private void InitToken()
        {
            if (this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromAllianceTitan)
            {
                var etoken = ReplaceAssetManager.LoadSprite(IconType.Sprite_MainResource, "icon_token_pve");
                Image_Tok.sprite = etoken;
                var etoken2 = ReplaceAssetManager.LoadSprite(IconType.Sprite_MainResource, "icon_token_pve");
                Image_FightTok.sprite = etoken2;
            
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Sprite_MainResource);
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Sprite_MainResource);
            }
            else
            {
                var etoken = ReplaceAssetManager.LoadSprite(IconType.Sprite_MainResource, "icon_token_alliance_boss");
                Image_Tok.sprite = etoken;
                var etoken2 = ReplaceAssetManager.LoadSprite(IconType.Sprite_MainResource, "icon_token_alliance_boss");
                Image_FightTok.sprite = etoken2;
            
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Sprite_MainResource);
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Sprite_MainResource);
            }
        }
		
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            changName.OnClose();
            
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", initTokInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_BEFORE_BATTLEUT", loadjAssetBeforeBattle);
            NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_BOSS_BATTLE",OnLoadAssetBossBattle);
            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnQuestBattle);
            NotificationManager.Instance.Remove("ApplicationCMD_NEWBIE_BATTLE", OnNewbieQuestBattle);
            // The close notification listener is only added by Apply or by the save choice in
            // OnClickClose; removing it here covers the case where the window closes by another
            // route.
            NotificationManager.Instance.Remove("ApplicationCMD_EDITTEAM_CLOSE_UI",CloseWindow);
            NotificationManager.Instance.Remove("ApplicationCMD_EDITOE_TEAM_DISCARD",onHandleDisCard);
            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_SWEEP_UPDATE",initAutoFightButtonForAnniversaryQuest);
            //移除教学回调，避免窗口被销毁后引用非法
            Singleton<GuideManager>.Instance.Remove(290003);
            Singleton<GuideManager>.Instance.Remove(290006);
            Singleton<GuideManager>.Instance.Remove(330004);
            Singleton<GuideManager>.Instance.Remove(370004);
            Singleton<GuideManager>.Instance.Remove(1020001);
            Singleton<GuideManager>.Instance.Remove(1020004);
            Singleton<GuideManager>.Instance.Remove(1052001);
            Singleton<GuideManager>.Instance.Remove(1052005);
            
            Rect_PuzzleTip.SetActive(false);
            
            OnCloseClearRes();
        }

        /// <summary>
        /// Reached through the discard notification; it shares CloseWindow, so any unsaved edits
        /// are dropped.
        /// </summary>
        private void onHandleDisCard()
        {
            CloseWindow();
        }
        
        /// <summary>
        /// Fills the cost and power labels, team names, defense icon and item slots, and for the
        /// five fight entry types works out needToken and colors it by whether the matching energy
        /// is enough.
        /// </summary>
        public void SetWindowInfo()
        {
            Text_Fight.gameObject.SetActive(false);
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo || 
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest)
            {
                // Starts at 1 and, for FromAllianceTitan, stays 1; it is checked against
                // BossEnergy.
                needToken = 1;
                bool bNeedTokenEnough = true;

                if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan)
                {
                    bNeedTokenEnough = PlayerModel.Instance.BossEnergy >= needToken;
                    if (!bNeedTokenEnough)
                    {
                        var itemNum = GetBossEnergyItemNum();
                        // Shows the extra hint when boss energy is short but the player still owns
                        // boss energy items.
                        Text_Fight.gameObject.SetActive(itemNum > 0);
                    }
                }
                else if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo ||
                         this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest)
                {
                    var confInfo = ConfActiveInfo.Get(_windowEditTeamParam.CombatLevelsID);
                    if (confInfo != null)
                    {
                        // Quest and newbie quest levels take their cost from ConfActiveInfo; if
                        // there is no row, needToken stays 1 and counts as enough.
                        needToken = confInfo.energy;
                        
                        var confLevel = ConfLevelInfo.Get(_windowEditTeamParam.CombatLevelsID);
                        if (confLevel != null && this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore)
                        {
                            if (HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(confLevel.isFormal))
                            {
                                var confConst = ConfConstants.Get("VALHALLAGIFT_ENERGY");
                                if (confConst != null)
                                {
                                    int val = 0;
                                    int.TryParse(confConst.value,out val);
                                    needToken -= val;
                                }
                            }
                        }
                        
                        bNeedTokenEnough = PlayerModel.Instance.PveEnergy >= needToken;
                    }
                }
                else
                {
                    // FromBattleBefore and FromBattleResult take their cost from ConfLevelInfo;
                    // when the exemption activity matches the level's isFormal, the
                    // VALHALLAGIFT_ENERGY constant is subtracted. For example, energy 6 and a
                    // constant of "2" give 4; text that will not parse leaves val at 0, so nothing
                    // is subtracted.
                    var info = ConfLevelInfo.Get(_windowEditTeamParam.CombatLevelsID);
                    if (info != null)
                    {
                        needToken = info.energy;
                        
                        if (HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(info.isFormal))
                        {
                            var confConst = ConfConstants.Get("VALHALLAGIFT_ENERGY");
                            if (confConst != null)
                            {
                                int val = 0;
                                int.TryParse(confConst.value,out val);
                                needToken -= val;
                            }
                        }
                        
                        bNeedTokenEnough = PlayerModel.Instance.PveEnergy >= needToken;
                    }
                }

                Text_NeedFightTok.text = $"{needToken}";
                Text_NeedFightTok.color = (bNeedTokenEnough ? c1 : c2);
            }
            else
            {
                // Non-fight entry types only show Apply here and leave needToken as it was.
                GameButton_Apply.gameObject.SetActive(true);
            }

            ShowItemEmpty();
            GameButton_DefenseTeam.gameObject.SetActive(true);
            int teamCost = 0;
            int teamPower = 0;
            // Reads both totals from the team data. The cost label shows "cost/limit" with the
            // limit from ConfHuman for the player's level, e.g. "35/60", and is left untouched
            // when that level has no row.
            currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
            var confHuman = ConfHuman.Get(PlayerModel.Instance.Level);
            if (confHuman != null)
            {
                confHuman = ConfHuman.Get(PlayerModel.Instance.Level);
                Text_TeamCost.text = $"{teamCost}/{confHuman.teamCost}";
            }
            Text_TeamPower.text = teamPower.ToString();
            Text_TeamInfo.text = currentTeamData.TeamName;
            Text_TeamInfo1.text = currentTeamData.TeamName;
            // The defense icon marks the shown team only when it is the pending defense team, not
            // only the saved one.
            Image_DefenceIcon.gameObject.SetActive(currentTeamId == tempDefTeamId);//防守队伍显示初始化
            initItemUI(); //item
            CheckReplaceArmyAccwize();
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromRaidsReadyToBattle)
            {
                // For the raid ready-to-battle entry, the raids model is told which team is shown
                // each time the info refreshes.
                HotSingleton<RaidsModel>.Instance.readyTeamId = currentTeamId;
            }
            scrollSet.SetWindowInfo();
        }

        private void CheckReplaceArmyAccwize()
        {
            // Only outside an active guide, and only when this window and the world map are both
            // on level 10203.
            if (!Singleton<GuideManager>.Instance.IsGuide && _windowEditTeamParam.CombatLevelsID == 10203 &&
                Singleton<WorldMapModel>.Instance.CurLevelId == 10203)
            {
                bool has22002 = false;
                // Goes through troop positions 1 to 5. Finding 22101 clears the flag and stops the
                // loop, so a team that holds 22101 in any slot never qualifies. For example,
                // [22002, 22101] gives false and [22002, other] gives true.
                for (int i = 1; i <= 5; i++)
                {
                    TroopData troopData = this.currentTeamData.GetTroopData(i);
                    if (troopData != null)
                    {
                        if (troopData.ConfTroops.sn == 22002)
                        {
                            has22002 = true;
                        }
                        else if (troopData.ConfTroops.sn == 22101)
                        {
                            has22002 = false;
                            break;
                        }
                    }
                }

                // The hint fires only if the team uses troop 22002 and the player also owns
                // troop 22101.
                if (has22002 && TroopModel.Instance.HasTroopData(22101))
                {
                    Singleton<GuideManager>.Instance.SetAccwiz(1052001);
                }
            }
        }

        /// <summary>
        /// Raid entries hide the item row and show the no-battle-item text; every other entry shows
        /// the row and hides the text.
        /// </summary>
        private void ShowItemEmpty()
        {
            //劫掠的逻辑加在这里
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromRaids || this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromRaidsReadyToBattle)
            {
                mItemObj.SetActive(false);
                mEmptyText.gameObject.SetActive(true);
                mEmptyText.text = LanguageManager.Instance.GetLanguageText("special_team_no_battle_item_desc_001");
                
                return;
            }
            mItemObj.SetActive(true);
            mEmptyText.gameObject.SetActive(false);
            mEmptyText.text = LanguageManager.Instance.GetLanguageText("special_team_no_battle_item_desc_001");
        }

        /// <summary>
        /// Refreshes the energy counter and loot tickets. Besides OnOpen, it runs on every
        /// REFRESH_TOKEN notification, so energy changes while the window is open are picked up.
        /// </summary>
        private void initTokInfo()
        {
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan)
            {
                Text_TokNum.text = $"{PlayerModel.Instance.BossEnergy}/{PlayerModel.Instance.Max_BossEnergy}";
            }
            else
            {
                Text_TokNum.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";
            }

            int ticketsNum;
            // The ticket count is the number of item 5005 held, or 0 when the player has no entry
            // for it.
            if (ItemModel.Instance.ContainsKey(5005))
                ticketsNum = ItemModel.Instance.GetDataByKey(5005).Num;
            else
                ticketsNum = 0;
            Text_LootTicketsNum.text = ticketsNum.ToString();
            if (ticketsNum > 0)
            {
                Text_LootTicketsNum.text = ticketsNum.ToString();
                Text_LootTicketsNum.color = c1;
            }
            else
            {
                Text_LootTicketsNum.color = c3;
            }

            // The final label text is the localized string with the count filled in.
            Text_LootTicketsNum.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_14", ticketsNum);

            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult ||
                this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest)
            {
                // Repeats the cost calculation with locals, so a token refresh recolors the button
                // but leaves the needToken field used by the fight check unchanged.
                int localTokenNeed = 1;
                bool localCurrentTokenEnough = true;
                Text_Fight.gameObject.SetActive(false);
                if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan)
                {
                    localCurrentTokenEnough = PlayerModel.Instance.BossEnergy >= localTokenNeed;
                    if (!localCurrentTokenEnough)
                    {
                        var itemNum = GetBossEnergyItemNum();
                        Text_Fight.gameObject.SetActive(itemNum > 0);
                    }
                }
                else if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo ||
                         this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest)
                {
                    localTokenNeed = ConfActiveInfo.Get(_windowEditTeamParam.CombatLevelsID).energy;
                    localCurrentTokenEnough = PlayerModel.Instance.PveEnergy >= localTokenNeed;
                }
                else
                {
                    localTokenNeed = ConfLevelInfo.Get(_windowEditTeamParam.CombatLevelsID).energy;
                    
                    var confLevel = ConfLevelInfo.Get(_windowEditTeamParam.CombatLevelsID);
                    if (confLevel != null && HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(confLevel.isFormal))
                    {
                        var confConst = ConfConstants.Get("VALHALLAGIFT_ENERGY");
                        if (confConst != null)
                        {
                            int val = 0;
                            int.TryParse(confConst.value,out val);
                            localTokenNeed -= val;
                        }
                    }
                    localCurrentTokenEnough = PlayerModel.Instance.PveEnergy >= localTokenNeed;
                }

                // The puzzle frame on the fight button follows the same exemption activity check
                // that lowers the cost.
                var confLevelInfo = ConfLevelInfo.Get(_windowEditTeamParam.CombatLevelsID);
                if (confLevelInfo != null)
                {
                    Rect_PuzzleTip.SetActive(HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(confLevelInfo.isFormal));
                }

                Text_NeedFightTok.text = $"{localTokenNeed}";
                Text_NeedFightTok.color = (localCurrentTokenEnough ? c1 : c2);
            }
            else
            {
                GameButton_Apply.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Entry-type visibility rules: loot tickets and auto fight need a battle-before or
        /// battle-result entry, a passed level and openPlayerLevel. Fight and the token counter
        /// show for the five fight types, and Apply shows for exactly the other types.
        /// </summary>
        private void initUIForType()
        {
            Text_LootTicketsNum.gameObject.SetActive((this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore || this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult)
                                                         && Singleton<WorldMapModel>.Instance.IsPassLevel(_windowEditTeamParam.CombatLevelsID)
                                                         && PlayerModel.Instance.Level >= openPlayerLevel);
            GameButton_AutoFight.gameObject.SetActive((this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore || this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult) 
                                                          && Singleton<WorldMapModel>.Instance.IsPassLevel(_windowEditTeamParam.CombatLevelsID) 
                                                          && PlayerModel.Instance.Level >= openPlayerLevel);
            GameButton_Fight.gameObject.SetActive(this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan || 
                                                  this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo || 
                                                  this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore || 
                                                  this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult || 
                                                  this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest);
            GameButton_Apply.gameObject.SetActive(this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromAllianceTitan && 
                                                      this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromQuestInfo && 
                                                      this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromBattleBefore && 
                                                      this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromBattleResult &&
                                                      this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromNewbieQuest);
            Rect_Tok.gameObject.SetActive(this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan || 
                                    this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo || 
                                    this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleBefore || 
                                    this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromBattleResult ||
                                    this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest);
        }
        
        /// <summary>
        /// Runs on open and on QUEST_SWEEP_UPDATE. For an anniversary quest whose level is already
        /// passed, it shows auto fight and the ticket count, and grays the button when
        /// CheckBuyAnniversaryQuestAutoFightGift returns false. Every other case returns early and
        /// leaves the visibility initUIForType set.
        /// </summary>
        private void initAutoFightButtonForAnniversaryQuest()
        {
            if (this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromQuestInfo)
            {
                return;
            }
            
            QuestInfo info = _windowEditTeamParam.Data as QuestInfo;
            if (info == null || info.MainType != QuestMainType.AnniversaryQuest)
            {
                return; 
            }

            var confActiveInfo = ConfActiveInfo.Get(_windowEditTeamParam.CombatLevelsID);
            if (confActiveInfo == null)
            {
                return;
            }

            // Checks against the ConfActiveInfo sn, not CombatLevelsID itself.
            if (!info.IsPassLevel(confActiveInfo.sn))
            {
                return;
            }

            Image buttonImage = GameButton_AutoFight.GetComponent<Image>();
            if (buttonImage == null)
            {
                return;
            }
            GameButton_AutoFight.gameObject.SetActive(true);
            Text_LootTicketsNum.gameObject.SetActive(true);
            
            if (!CheckBuyAnniversaryQuestAutoFightGift())
            {
                ShaderManager.SetEffect(buttonImage.transform, ShaderType.GRAY_SCALE);
            }
            else
            {
                ShaderManager.SetEffect(buttonImage.transform, ShaderType.NORMAL);
            }
        }

        /// <summary>
        /// Clears the slot container and rebuilds four slots. Slot i gets the item data for the
        /// team's i-th item id, or null past the end of the list; for example, two items fill slots
        /// 0 and 1 and leave slots 2 and 3 empty.
        /// </summary>
        private void initItemUI()
        {
            UnityUtil.ClearChildrenImmediate(Rect_BttleItems);
            // Runs before the slots are built because it may clear the team's items and reload
            // currentTeamData.
            CheckItemAccwize();
            int maxCount = 4;
            int itemCount = currentTeamData.itemList.Count;
            ItemData itemData = null;
            for (int i = 0; i < maxCount; i++)
            {
                if (itemCount > i)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }
                else
                {
                    itemData = null;
                }
                ItemForEditTeam_New item = ItemForEditTeam_New.GetItemForEdit(Rect_BttleItems.gameObject);
                item.InitUI(i, itemData, onClickItem);
                item.gameObject.SetActive(true);
            }
        }

        private void CheckItemAccwize()
        {
            if (!Singleton<GuideManager>.Instance.IsGuide && _windowEditTeamParam.CombatLevelsID == 10201 &&
                Singleton<WorldMapModel>.Instance.CurLevelId == 10201)
            {
                // When the guide step is newly added, the current team's items are cleared and the
                // shown data is re-read, so the slots built next come out empty.
                var add = Singleton<GuideManager>.Instance.SetAccwiz(1020001);
                if (add)
                {
                    Singleton<EditTeamNewModel>.Instance.SetTeamItemInfo(currentTeamId, null);
                    currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId);
                }
            }
        }

        /// <summary>
        /// Saves the current team into the parameter before opening the hero picker, so the boxed
        /// copy it passes back in as Data points at the team being edited. An active guide moves on
        /// one step.
        /// </summary>
        public void OnClickHero(int position)
        {
            _windowEditTeamParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam,
                new Window_ChangeHeroForEditTeam_New.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = _windowEditTeamParam
                },
                null, -1, AlignType.Screen);
            if (Singleton<GuideManager>.Instance.IsGuide)
                Singleton<GuideManager>.Instance.Next();
        }

        /// <summary>
        /// Same pattern as OnClickHero, for the troop picker.
        /// </summary>
        public void OnClickTeamTroop(int position)
        {
            _windowEditTeamParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New,
                new Window_ChangeTroopForEditTeam_New.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
	                Data = _windowEditTeamParam
                },
                null, -1, AlignType.Screen);
            if (Singleton<GuideManager>.Instance.IsGuide)
                Singleton<GuideManager>.Instance.Next();
        }

        /// <summary>
        /// Same pattern for artifacts, except that it does not move the guide forward.
        /// </summary>
        public void OnClickTeamArtifact(int position)
        {
            _windowEditTeamParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam,
                new Window_ChangeArtifactForEditTeam.Param()
                {
                    TeamID = currentTeamId,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = _windowEditTeamParam
                },
                null, -1, AlignType.Screen);
        }
        
        /// <summary>
        /// Unlike the pickers above, this goes through WindowMemoryManager and passes this window's
        /// id and parameter next to the item window's own Param.
        /// </summary>
        private void onClickItem()
        {
            _windowEditTeamParam.teamId = currentTeamId;
            WindowMemoryManager.ShowWindow(WindowID.WindowID_EditTeam, _windowEditTeamParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param()
            {
                TeamID = currentTeamId,
            });
        }
        /// <summary>
        /// With unsaved edits or a changed defense team, it waits for the close notification after
        /// CSSaveTeam instead of closing at once. An empty defense team stops the save and shows a
        /// notice.
        /// </summary>
        private void onHandleClickApply()
        {
            if (CheckDefendTeamIsEmpty()) return;
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam() || tempDefTeamId != Singleton<EditTeamNewModel>.Instance.DefendTeamId)
            {
                NotificationManager.Instance.Add(
                    "ApplicationCMD_EDITTEAM_CLOSE_UI",
                    CloseWindow
                   );
                Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false, tempDefTeamId);
            }
            else
            {
                CloseWindow();
            }
        }
        
        /// <summary>
        /// With pending changes, a confirm window either discards them (clearing TempDefendTeamId
        /// so the next open uses the saved defense team) or saves the same way as Apply. Without
        /// changes, it closes straight away.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam() || tempDefTeamId != Singleton<EditTeamNewModel>.Instance.DefendTeamId)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = () =>
                    {
                        Singleton<EditTeamNewModel>.Instance.TempDefendTeamId = -1;
                        CloseWindow();
                    },
                    NotarizeAc = () =>
                    {
                        if (CheckDefendTeamIsEmpty()) return;
                        NotificationManager.Instance.Add(
                            "ApplicationCMD_EDITTEAM_CLOSE_UI",
                            CloseWindow
                        );
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false, tempDefTeamId);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.OP_CLOSE
                });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Also hides any open confirm window and deletes the model's edit data, so whatever was
        /// not saved is lost.
        /// </summary>
        void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(WindowID.WindowID_EditTeam);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Auto fight gate. An anniversary quest without the sweep item opens the gift window, when
        /// its constant parses to a nonzero gift, and stops there. A full hero bag offers to buy
        /// space first. Otherwise it goes on to the loot ticket window.
        /// </summary>
        void onHandleClickAutoFight()
        {
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo)
            {
                QuestInfo info = _windowEditTeamParam.Data as QuestInfo;
                if (info != null)
                {
                    //周年庆quest所需要的礼包购买判定
                    if (info.MainType == QuestMainType.AnniversaryQuest)
                    {
                        if ( !CheckBuyAnniversaryQuestAutoFightGift() )
                        {
                            if (ConfConstants.Get("AUSPICIOUS_DRAGON_CELEBRATION_GIFT_ID") != null )
                            {
                                int giftSn = 0;
                                giftSn = int.TryParse(ConfConstants.Get("AUSPICIOUS_DRAGON_CELEBRATION_GIFT_ID").value,out int numInTxt) ? numInTxt : 0; 
                                if (giftSn != 0)
                                {
                                    WindowManager.ShowWindow(
                                        HotWindowType.Window_OneStepNewGift,
                                        new Window_OneStepNewGift.Param()
                                        {
                                            giftSn = giftSn,
                                        },
                                        null,
                                        -1, 
                                        AlignType.Screen);
                                }
                                else
                                {
                                    TipManager.Instance.ShowErrorTip("周年庆Quest 打开礼包界面失败");
                                }
                            }
                            
                            return;
                        }
                    }
                }
            }
            // The bag counts as full once the hero count reaches MaxHeroBagNum. The next purchase
            // tier is BuyHeroBagAmount + 1, capped at the table size: with 5 tiers, 2 bought gives
            // tier 3 and 4 bought gives tier 5. isMax is true once all tiers are bought.
            if (HeroModel.Instance.GetAllKeys().Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                //判断是否是最大值
                bool isMax = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int index =
                    ((PlayerModel.Instance.BuyHeroBagAmount + 1) >= ConfHeroBag.array.Count)
                        ? ConfHeroBag.array.Count
                        : (PlayerModel.Instance.BuyHeroBagAmount + 1);
                
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize,
                    new Window_TokTwiceNotarizeScript.Param()
                    {
                        CancelAc = WindowUseLootTickets,
                        TitleID = "hero_full_title_001",
                        InfoID = "hero_full_desc_001",
                        CancelID = "hero_full_btn_001",
                        NotarizeID = "hero_full_btn_002",
                        TokenIcon = "icon_resource_gem",
                        TokenNum = ConfHeroBag.Get(index).costGem,
                        NotarizeAc = buyHeroBagNum,
                        IsGoHeroList = isMax,
                        ShopAc = backAc,
                    }, null, -1, AlignType.Screen);
                return;
            }

            WindowUseLootTickets();
        }

        /// <summary>
        /// Passes the level and the whole parameter to the loot ticket window.
        /// </summary>
        private void WindowUseLootTickets()
        {
            WindowManager.ShowWindow(WindowID.WindowID_UseLootTicketsScript,
                new Window_UseLootTicketsScript.Param()
                {
                    MissonID = _windowEditTeamParam.CombatLevelsID,
                    Obj = _windowEditTeamParam,
                }, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Only marks the shown team as the pending defense team. Nothing is sent until Apply, the
        /// save choice on close, or a fight saves it.
        /// </summary>
        private void onHandleClickDefTeam()
        {
            Singleton<EditTeamNewModel>.Instance.TempDefendTeamId = currentTeamId;
            tempDefTeamId = currentTeamId;
            // Both sides now hold currentTeamId, so the icon is always shown here.
            Image_DefenceIcon.gameObject.SetActive(currentTeamId == tempDefTeamId);
        }

        private float sendFightTime = 0.0f;
        /// <summary>
        /// Fight click checks, in order: the 15-second repeat guard or a relogin update, then the
        /// guide path, titan energy, PVE energy against needToken, an empty attacking team and a
        /// full hero bag. Each check that fails opens its own dialog and stops.
        /// </summary>
        private  void onHandleClickFight()
        {
            if ((sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                // During a guide, the energy, empty-team and hero bag checks are all skipped.
                if (Singleton<GuideManager>.Instance.Id == 1020004)
                {
                    Singleton<GuideManager>.Instance.Next();
                }
                OnFight();
                return;
            }
            
            // Titan fights cost boss energy. The dialog's middle button reads "use" and opens the
            // AddVit window only when boss energy items are held.
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan && PlayerModel.Instance.BossEnergy < 1)
            {
                string titleText = LanguageManager.Instance.GetLanguageText("energy_out_panel_title_titan_energy");
                string desText = LanguageManager.Instance.GetLanguageText("energy_out_panel_desc_titan_energy_001");
                string middleText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                var itemNum = GetBossEnergyItemNum();
                if (itemNum > 0)
                {
                    middleText = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
                }
                WindowManager.ShowWindow(WindowID.WindowID_AllianceTwiceNotarize1, new Window_AllianceTwiceNotarize1Script.Param()
                {
                    TitleText = titleText,
                    DescText = desText,
                    Type = TwiceNotarizeType.TN_MIDDLE,
                    MiddleText = middleText,
                    OnMiddleClick = () =>
                    {
                        if (GetBossEnergyItemNum() > 0)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, new Window_AddVitScript.Param()
                            {
                                itemId = BossEnergyItemId,
                            });
                        }
                    }
                }, null, -1, AlignType.Screen);
                return;
            }

            if (this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromAllianceTitan && PlayerModel.Instance.PveEnergy < needToken)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy,
                    new Window_OutOfPveEnergyScript.Param()
                    {
                        energyType = EnergyType.PVE,
                        goBackWindow = Id,
                        Data = Data,
                    }, null, -1, AlignType.Screen);
                return;
            }

            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OP_OK
                }, null, -1, AlignType.Screen);
                return;
            }

            if (HeroModel.Instance.GetAllKeys().Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                //判断是否是最大值
                bool isMax = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int index =
                    ((PlayerModel.Instance.BuyHeroBagAmount + 1) >= ConfHeroBag.array.Count)
                        ? ConfHeroBag.array.Count
                        : (PlayerModel.Instance.BuyHeroBagAmount + 1);
                // On a full hero bag, the cancel choice still fights, while the confirm choice
                // buys bag space.
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize,
                    new Window_TokTwiceNotarizeScript.Param()
                    {
                        CancelAc = OnFight,
                        TitleID = "hero_full_title_001",
                        InfoID = "hero_full_desc_001",
                        CancelID = "hero_full_btn_001",
                        NotarizeID = "hero_full_btn_002",
                        TokenIcon = "icon_resource_gem",
                        TokenNum = ConfHeroBag.Get(index).costGem,
                        NotarizeAc = buyHeroBagNum,
                        IsGoHeroList = isMax,
                        ShopAc = backAc,
                    }, null, -1, AlignType.Screen);
                return;
            }

            OnFight();
        }

        /// <summary>
        /// Returns 0 when the player has no entry for BossEnergyItemId.
        /// </summary>
        private int GetBossEnergyItemNum()
        {
            int itemNum = 0;
            ItemData itemData = ItemModel.Instance.GetDataByKey(BossEnergyItemId);
            if (itemData != null)
            {
                itemNum = itemData.Num;
            }
            return itemNum;
        }

        /// <summary>
        /// Opens the gem shop; when the shop closes, this window is shown again with a boxed copy
        /// of the current parameter.
        /// </summary>
        void backAc()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop,
                new Window_ShopScript.Param()
                {
                    OpenShopType = OpenShopType.Gem,
                    CloseCallBack = () =>
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_EditTeam, _windowEditTeamParam);
                    }
                });
        }

        void buyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag());
        }

        /// <summary>
        /// Shows the loading state, fills and saves the team (true as the first argument, the
        /// pending defense team as the second), then sends the battle request that matches the
        /// entry type. If ScBattleReturn is still true after 15 seconds, meaning no battle
        /// notification has arrived, the fight button is restored.
        /// </summary>
        void OnFight()
        {
            if (CheckDefendTeamIsEmpty()) return;
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            Rect_NoUtFree.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    ShowOneFightButton();
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15f);
            // Items are filled and the team saved before the battle request, so the server has the
            // team the request names.
            Singleton<EditTeamNewModel>.Instance.FillItem(currentTeamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, tempDefTeamId);
            ScreenManager.HideScreen(ScreenID.Battle);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }
            if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromAllianceTitan)
            {
                var allianceData = Singleton<AllianceModel>.Instance.MyAllianceData;
                CSLeagueBossBattleNew msg = new CSLeagueBossBattleNew();
                msg.teamId = currentTeamId;
                // Each request carries a new ident from BattleServerModel.GetGuid.
                msg.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();;
                msg.leagueId = allianceData.AllianceInfo.Id;
                LogUtil.LogFormat("CSLeagueBossBattleNew: {0}", LitJson.JsonMapper.ToJson(msg));
                HotNet.Send(msg);
            }
            else if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromQuestInfo)
            {
                var msg = new CSStageLevelActivityBattle();
                msg.teamId = currentTeamId;
                msg.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                QuestInfo info = _windowEditTeamParam.Data as QuestInfo;
                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(info);
                msg.activitySN = info.Id;
                msg.difficultType = info.DifficultType;
                msg.levelSN = _windowEditTeamParam.CombatLevelsID;
                LogUtil.LogFormat("{0}",LitJson.JsonMapper.ToJson(msg));
                HotNet.Send(msg);
                // Only anniversary quests record their level as the last fought anniversary level.
                if (info != null && info.MainType == QuestMainType.AnniversaryQuest)
                {
                    HotSingleton<QuestMapModel>.Instance.lastAnniversaryQuestFightLevel = _windowEditTeamParam.CombatLevelsID;
                }
            }
            else if (this._windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest)
            {
                QuestInfo info = _windowEditTeamParam.Data as QuestInfo;
                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(info);
                var questParam = new CSBeginnerQuestBattle();
                questParam.sn = _windowEditTeamParam.CombatLevelsID;
                questParam.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                // Beginner quests send the current team id, the same team that was filled and
                // saved above.
                questParam.teamId = currentTeamId;
                LogUtil.LogFormat("CSBeginnerQuestBattle  {0}",LitJson.JsonMapper.ToJson(questParam));
                HotNet.Send(questParam);
            }
            else
            {
                Singleton<HeroBreakThroughModel>.Instance.ClearHeroBreakTaskData();
                // With local guide data, the stage battle response is built by GuideOfflineManager
                // and handed straight to BattleServerModel, so no request is sent; a null result
                // does nothing.
                if (GuideOfflineManager.IsUseLocalData())
                {
                    var msg = Singleton<GuideOfflineManager>.Instance.GetSCStageLevelBattle(1, this._windowEditTeamParam.CombatLevelsID);
                    if (msg != null)
                        HotSingleton<BattleServerModel>.Instance.SCStageLevelBattle(MsgUtil.ConvertToHot<SCStageLevelBattle>(msg));
                }
                else
                {
                    var msg = new CSStageLevelBattleNew();
                    msg.teamId = currentTeamId;
                    msg.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                    if (GameConfigManager.Instance.IsFightingMsgLog)
                    {
                        msg.levelId = this._windowEditTeamParam.CombatLevelsID;
                    }else
                    {
                        msg.levelId = this._windowEditTeamParam.CombatLevelsID;
                    }
                    
                    HotNet.Send(msg);
                }
            }

            // Stamped after the request so the click guard and OnBack block repeats for 15
            // seconds.
            sendFightTime = Time.realtimeSinceStartup;
        }

        //判断防守队伍是否为空
        private bool CheckDefendTeamIsEmpty()
        {
            // Checks the pending defense team, not the attacking one. It closes any open confirm
            // window before showing the notice, and returning true makes the caller stop.
            if (Singleton<EditTeamNewModel>.Instance.GetShowTeamData(tempDefTeamId).TeamHeroIsEmpty())
            {
                WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    OK = null,
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_002"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OP_OK
                }, null, -1, AlignType.Screen);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True only for a FromQuestInfo entry whose QuestInfo is an anniversary quest while
        /// ItemModel returns a sweep item. Every other case returns false.
        /// </summary>
        private bool CheckBuyAnniversaryQuestAutoFightGift()
        {
            if ( this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromQuestInfo)
            {
                return false;
            }
            
            QuestInfo info = _windowEditTeamParam.Data as QuestInfo;
            if (info == null || info.MainType != QuestMainType.AnniversaryQuest)
            {
                return false;
            }

            var confItem = ItemModel.Instance.GetQuestSweepItem();
            if (confItem == null)
            {
                return false;
            }
            
            return true;
        }


        private void onHandleTeamPower()
        {
            // Both team tips use fixed screen positions, one on each side.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729f));
        }

        void onHandleClickToken()
        {
            if (this._windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromAllianceTitan)
            {
                // The tip is placed 0.7 units below the token counter's world position, with title
                // and text chosen by whether the entry is FromAllianceTitan.
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                    new Vector2(Rect_Tok.transform.position.x,Rect_Tok.transform.position.y-0.7f));
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_TitanEnergy"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_TitanEnergy"),
                    new Vector2(Rect_Tok.transform.position.x,Rect_Tok.transform.position.y-0.7f));
            }
        }

        /// <summary>
        /// Start callback for BattlePreLoadRes.preLoadRes. A nonzero failCount goes to
        /// LoadFailHandle; otherwise the loading state is shown.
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
            Rect_NoUtFree.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            ShowOneFightButton();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// The two conditions are exact opposites, so exactly one fight label is shown: the free
        /// one during a guide or for a newbie quest, the costed one otherwise.
        /// </summary>
        private void ShowOneFightButton()
        {
            Rect_NoUt.SetActive(!Singleton<GuideManager>.Instance.IsGuide && (_windowEditTeamParam.OpenEditTeamType != OpenEditTeamType.FromNewbieQuest));
            Rect_NoUtFree.SetActive(Singleton<GuideManager>.Instance.IsGuide || (_windowEditTeamParam.OpenEditTeamType == OpenEditTeamType.FromNewbieQuest));
        }

        /// <summary>
        /// Progress callback for preloading. A report with loadedCount 0 starts the download tip,
        /// later reports only update it, and a sumCount of 0 changes nothing.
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
        /// Handler for the stage battle notification. Clearing ScBattleReturn stops OnFight's
        /// timeout from restoring the button while assets load for the level BattleServerModel
        /// reports. When FightPveTest is on, it opens the performance test window instead.
        /// </summary>
        private void loadjAssetBeforeBattle()
        {
            if (GameConfigManager.Instance.FightPveTest)
            {
                WindowManager.ShowWindow(WindowID.WindowID_PvePerformanceTestCentre);
                return;
            }
            ScBattleReturn = false;
            GameButton_BeforBattleBG.gameObject.SetActive(true);

            BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.levelId, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
        }

        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }
            
            // After a successful load, a collection is forced and the Battle screen is opened
            // inside the callback given to UnityUtil.SetFrameOut with 2. A failed load goes
            // through LoadFailHandle.
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                ScreenManager.ShowScreen(ScreenID.Battle,
                    ToolFuncs.HashMap("Data", HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.levelId, "battleType", (int)BattleLogic.BattleType.STAGE_LEVEL));
                if (Singleton<GuideManager>.Instance.IsGuide)
                {                    
                    Singleton<GuideManager>.Instance.Next();
                }
            });
        }
        
        /// <summary>
        /// Titan counterpart of loadjAssetBeforeBattle. It uses the last titan attacking team and
        /// the titan level, and opens an ALLIANCE_TITAN battle.
        /// </summary>
        private void OnLoadAssetBossBattle(object value)
        {
            BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastTitanAttackTeamId,
                HotSingleton<BattleServerModel>.Instance.TitanLevelId, startUtRotation, downloadProgress, OnLoadAssetBossBattleFinished, true);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = false;
        }

        private void OnLoadAssetBossBattleFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LoadFailHandle();
                return;
            }
            
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", HotSingleton<BattleServerModel>.Instance.TitanLevelId,
                    "battleType", (int) BattleLogic.BattleType.ALLIANCE_TITAN));
            });
        }

        /// <summary>
        /// A value that is not a DBattleResult is ignored. Otherwise its level id is stored for
        /// OnLoadAssetQuestBattleFinished to read.
        /// </summary>
        private void OnQuestBattle(object value)
        {
            var param = value as DBattleResult;
            if(param != null)
            {
                m_QuestBattleLevelId = param.levelId;
                BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, m_QuestBattleLevelId, 
                    startUtRotation, downloadProgress, OnLoadAssetQuestBattleFinished, true);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
                ScBattleReturn = false;
            }
        }

        /// <summary>
        /// Same as OnQuestBattle, but it finishes through the newbie loader and opens a
        /// NEWBIE_BATTLE.
        /// </summary>
        private void OnNewbieQuestBattle(object value)
        {
            var param = value as DBattleResult;
            if (param != null)
            {
                m_QuestBattleLevelId = param.levelId;
                BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, 
                    m_QuestBattleLevelId, 
                    startUtRotation, 
                    downloadProgress, 
                    OnLoadAssetNewbieQuestBattleFinished, true);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
                ScBattleReturn = false;
            }
        }

        private void OnLoadAssetNewbieQuestBattleFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LoadFailHandle();
                return;
            }
            
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                ScreenManager.ShowScreen(ScreenID.Battle,
                    ToolFuncs.HashMap("Data", m_QuestBattleLevelId, 
                        "battleType", (int)BattleLogic.BattleType.NEWBIE_BATTLE));
            });
        }

        private void OnLoadAssetQuestBattleFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LoadFailHandle();
                return;
            }
            
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                ScreenManager.ShowScreen(ScreenID.Battle,
                    ToolFuncs.HashMap("Data", m_QuestBattleLevelId, 
                        "battleType", (int)BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL));
            });
        }

        /// <summary>
        /// This is shared by failed preloads and by startUtRotation reporting failures. It stops
        /// any further loading, restores the fight button and shows the connection error tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }


        /// <summary>
        /// Rename callback from EditTeamChangeName. It stores the name in the model under the shown
        /// team's id and updates both name labels; it does nothing while currentTeamData is null.
        /// </summary>
        private void ChangeTeamName(string value)
        {
            if (currentTeamData != null)
            {
                Singleton<EditTeamNewModel>.Instance.SetTeamName(currentTeamData.teamId, value);
                Text_TeamInfo.text = value;
                Text_TeamInfo1.text = value;
            }
        }
    }
}
