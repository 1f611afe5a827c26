/*
 * Runs a full-screen window for editing a tournament team and starting a fight with it. OnData
 * stores a TournamentParam, either as given or converted from an EditTeamParamTournament. OnOpen
 * then reads the team from EditTeamNewModel and draws five hero/troop/artifact slots, the
 * special-attack star and relation limits, and the cost, power and token counts. Closing or
 * applying either saves, warns, or returns to a caller chosen by TournamentEditTeamType, depending
 * on the team id and whether the team is full. The fight path checks energy, team and bag, saves,
 * calls OnSendFight, and on the ApplicationCMD_QUEST_BATTLE notification preloads battle assets
 * before calling OnBeforeBattle.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// OnOpen reads _tournamentParam, so the data must be set through OnData before the window
    /// opens; the click listeners are bound once in OnInit and stay attached across open and close
    /// cycles.
    /// </summary>
    public class Window_EditTeamTournament : UIWindow
    {
        /// <summary>
        /// The active state of this object works as a busy flag. OnBack does nothing while it is
        /// shown. OnFight, startUtRotation and OnBattleReady show it, while stopUtRotation and the
        /// 15-second timeout in OnFight hide it.
        /// </summary>
        GameButton GameButton_BeforBattleBG;
        GameButton GameButton_Close;
        /// <summary>
        /// Container of the token display; its world position anchors the token tooltip in
        /// onHandleClickToken.
        /// </summary>
        GameObject Rect_Tok;
        GameButton GameButton_Tok;
        Image Image_Tok;
        TextMeshProUGUI Text_TokNum;
        TextMeshProUGUI Text_TeamTitle;
        TextMeshProUGUI Text_TeamName;
        GameButton GameButton_TeamPower;
        GameButton GameButton_TeamCost;
        TextMeshProUGUI Text_TeamPower;
        TextMeshProUGUI Text_TeamCost;
        public Transform HeroTroopGroup;
        public GameButton GameButton_Desc;
        TextMeshProUGUI Text_ItemText1;
        TextMeshProUGUI Text_ItemTitle1;
        Image Image_Item1;
        TextMeshProUGUI Text_ItemText2;
        TextMeshProUGUI Text_ItemTitle2;
        Image Image_Item2;
        GameObject GameObject_Item1;
        GameObject GameObject_Item2;
        GameObject GameObject_Item3;
        GameObject GameObject_Empty;
        GameObject Rect_HeroStarsInfo;
        GameObject Rect_TroopsStarsInfo;
        List<Image> Image_Items = new List<Image>();
        /// <summary>
        /// Keys 1 to 5 map to the objects Image1 to Image5 under Item3; OnOpen shows a key only
        /// when the config's par3 lists it, or shows all five when par3 is empty.
        /// </summary>
        Dictionary<int, GameObject> _dicRelationInfo = new Dictionary<int, GameObject>();
        /// <summary>
        /// Index 0 to 4 maps to the objects Image0 to Image4 under the hero stars row; OnOpen shows
        /// the first par1[0] of them.
        /// </summary>
        List<GameObject> _listHerosStars = new List<GameObject>();
        List<GameObject> _listTroopsStars = new List<GameObject>();

        Transform BttleItemGroup;
        GameObject RectItemObj;
        GameObject ItemEmptyObj;
        GameButton GameButton_Fight;
        GameButton GameButton_Apply;
        GameObject Rect_NoUt;
        GameObject Rect_Ut;
        TextMeshProUGUI Text_NeedFightTok;
        GameObject FillTokObj;
        /// <summary>
        /// Item key looked up in ItemModel; a non-zero count of this item turns on the refill
        /// marker, changes the energy dialog's button label and lets that button open the add
        /// window with this id.
        /// </summary>
        int BTEnergyItemId = 4005;

        /// <summary>
        /// Fed by downloadProgress while battle assets load; StopCheck is called on both open and
        /// close so no check carries over between openings.
        /// </summary>
        private WindowDownloadTip downloadTip;

        /// <summary>
        /// A struct, so each assignment copies it: clearing isFillItem in OnOpen changes only this
        /// window's copy, and passing it as Data boxes a separate copy.
        /// </summary>
        TournamentParam _tournamentParam;
        /// <summary>
        /// Taken in OnOpen after the model's cleanup calls; the apply, close and fight checks all
        /// read this same object.
        /// </summary>
        TeamData currentTeamData;
        ConfSpecialAttack confSpecialAttack;
        /// <summary>
        /// Value of Time.realtimeSinceStartup when the last fight request went out; 0 means none
        /// since opening. Example: a send at 100.0 blocks another fight click or a back press until
        /// 115.0.
        /// </summary>
        float sendFightTime;
        /// <summary>
        /// Set true by OnFight and false by OnBattleReady and OnOpen; the 15-second timeout in
        /// OnFight restores the idle fight button only while it is still true, that is, when no
        /// battle-ready notification has arrived.
        /// </summary>
        public bool ScBattleReturn;

        protected override void OnInit()
        {
            base.OnInit();
            // With a null parent the path is resolved from the window root; with a parent object
            // it is resolved under that object, as for the token and fight button children below.
            this.GameButton_BeforBattleBG = this.FindChildComponent<GameButton>("GameButton_BeforBattleBG", null);
            this.GameButton_Close = this.FindChildComponent<GameButton>("Rect_Top/GameButton_Close", null);
            this.Rect_Tok = FindChild("Rect_Top/Rect_Tok", null);
            // The token container itself carries the button, so the whole area opens the token
            // tooltip.
            this.GameButton_Tok = this.Rect_Tok.GetComponent<GameButton>();
            this.Image_Tok = this.FindChildComponent<Image>("Image_Tok", this.Rect_Tok);
            this.Text_TokNum = this.FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", this.Rect_Tok);
            this.Text_TeamTitle = this.FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle", null);
            this.Text_TeamName = this.FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName", null);
            this.GameButton_TeamPower = this.FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg", null);
            // Looked up under the power button's object, so that button must be found first; the
            // cost text below depends on its button the same way.
            this.Text_TeamPower = this.FindChildComponent<TextMeshProUGUI>("Text_TeamPower", this.GameButton_TeamPower.gameObject);
            this.GameButton_TeamCost = this.FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg", null);
            this.Text_TeamCost = this.FindChildComponent<TextMeshProUGUI>("Text_TeamCost", this.GameButton_TeamCost.gameObject);

            this.GameButton_Desc = this.FindChildComponent<GameButton>("Rect_Condition", null);
            this.Text_ItemText1 = this.FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip", null);
            this.Text_ItemTitle1 = this.FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Title", null);
            this.Image_Item1 = this.FindChildComponent<Image>("Rect_Condition/Items/Item1/Image", null);
            this.Rect_HeroStarsInfo = this.FindChild("Rect_Condition/Items/Item1/Rect_HeroStars", null);
            
            this.Rect_TroopsStarsInfo = this.FindChild("Rect_Condition/Items/Item2/Rect_TroopsStars", null);
            this.Text_ItemText2 = this.FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip", null);
            this.Text_ItemTitle2 = this.FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Title", null);
            this.Image_Item2 = this.FindChildComponent<Image>("Rect_Condition/Items/Item2/Image", null);
            this.GameObject_Item1 = this.FindChild("Rect_Condition/Items/Item1", null);
            this.GameObject_Item2 = this.FindChild("Rect_Condition/Items/Item2", null);
            this.GameObject_Item3 = this.FindChild("Rect_Condition/Items/Item3", null);
            this.GameObject_Empty = this.FindChild("Rect_Condition/Text_Empty", null);
            Image_Items.Clear();
            // Keys are 1-based and match the object names: i = 0 adds key 1 for Image1.
            // Dictionary.Add throws on a duplicate key, so this loop can only run once per
            // instance.
            for (int i = 0; i < 5; i++)
            {
                _dicRelationInfo.Add(i+1, FindChildComponent<Image>("Rect_Condition/Items/Item3/Imgs/Image" + (i+1), null).gameObject);
            }
            this.HeroTroopGroup = this.FindChild("Rect_HeroTroop/HeroTroopGroup", null).transform;
            this.BttleItemGroup = this.FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup", null).transform;
            this.RectItemObj = this.FindChild("Rect_TeamItem/Rect_Item", null);
            this.ItemEmptyObj = this.FindChild("Rect_TeamItem/Empty", null);
            this.GameButton_Apply = this.FindChildComponent<GameButton>("GameButton_Apply", null);
            this.GameButton_Fight = this.FindChildComponent<GameButton>("GameButton_Fight", null);
            // Two states under the fight button that are always toggled as a pair: Rect_Ut for the
            // busy look, Rect_NoUt for the idle look that also holds the token cost text.
            this.Rect_NoUt = this.FindChild("Rect_NoUt", this.GameButton_Fight.gameObject);
            this.Rect_Ut = this.FindChild("Rect_Ut", this.GameButton_Fight.gameObject);
            this.Text_NeedFightTok = this.FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", this.Rect_NoUt);
            this.FillTokObj = this.FindChild("FillTok", null);
            this.downloadTip = this.FindChildComponent<WindowDownloadTip>("DownloadTip", null);
            // Star objects are named from Image0, unlike the relation images above, which start at
            // Image1.
            for (int i = 0; i < 5; i++)
            {
                _listHerosStars.Add(FindChild(string.Format("Image{0}", i), Rect_HeroStarsInfo));
            }

            for (int i = 0; i < 5; i++)
            {
                _listTroopsStars.Add(FindChild(string.Format("Image{0}",i), Rect_TroopsStarsInfo));
            }

            this.GameButton_Close.onEnableClick.AddListener(OnClickClose);
            this.GameButton_TeamPower.onEnableClick.AddListener(this.onHandleTeamPower);
            this.GameButton_TeamCost.onEnableClick.AddListener(this.onHandleTeamCost);
            this.GameButton_Tok.onEnableClick.AddListener(this.onHandleClickToken);
            this.GameButton_Desc.onEnableClick.AddListener(this.onHandleClickDesc);
            this.GameButton_Apply.onEnableClick.AddListener(OnHandleClickApply);

        }

        /// <summary>
        /// Accepts either parameter type. An EditTeamParamTournament is copied field by field, with
        /// its TournamentEditTeamType cast to the enum. Any other object makes the unboxing cast
        /// below throw InvalidCastException, and null Data throws NullReferenceException.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            if (Data is EditTeamParamTournament)
            {
                var editTeamParam = (EditTeamParamTournament)Data;
                _tournamentParam = new TournamentParam
                {
                    CombatLevelsID = editTeamParam.CombatLevelsID,
                    teamId = editTeamParam.teamId,
                    specialAttackSn = editTeamParam.specialAttackSn,
                    OnSendFight = editTeamParam.OnSendFight,
                    OnBeforeBattle = editTeamParam.OnBeforeBattle,
                    TournamentEditTeamType = (OpenTournamentEditTeamType) editTeamParam.TournamentEditTeamType,
                    needToken = editTeamParam.needToken,
                    isFillItem = editTeamParam.isFillItem,
                    EnemyPowerNum = editTeamParam.EnemyPowerNum
                };
            }
            else
            {
                _tournamentParam = (TournamentParam)Data;
            }
        }

        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        public override bool IsAutoClose
        {
            get
            {
                return false;
            }
        }


        protected override void OnOpen()
        {
            base.OnOpen();
            // Each of these three registrations is removed in OnClose with the same name and
            // handler, so adding another here needs a matching removal there.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Add("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
            

            // Resets the fight button to idle and hides the busy blocker, so a reopening after an
            // unfinished battle start does not leave the window locked.
            stopUtRotation();
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            // Invalid members are checked and pending edit operations cancelled before
            // GetShowTeamData below, so the slots show the team after this cleanup.
            EditTeamNewModel.Instance.CheckTeamInvalidHeroAndTroop(_tournamentParam.teamId);
            EditTeamNewModel.Instance.CancelEditTeamOperate();
            this.Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
            this.Text_TeamName.text = LanguageManager.Instance.GetLanguageText("raids_tab_tournament");
            // The flag is cleared on this window's copy before filling, so a later OnOpen without
            // fresh data does not fill again.
            if (_tournamentParam.isFillItem)
            {
                _tournamentParam.isFillItem = false;
                EditTeamNewModel.Instance.FillItem(_tournamentParam.teamId, Int32.MaxValue);
            }
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(_tournamentParam.teamId);

            // When no config exists for specialAttackSn, all three condition rows are hidden;
            // otherwise par1, par2 and par3 drive the stars and relation images.
            ConfSpecialAttack confSpecialAttack =  ConfSpecialAttack.Get(_tournamentParam.specialAttackSn);
            if (confSpecialAttack != null)
            {
                GameObject_Item1.SetActive(true);
                GameObject_Item2.SetActive(true);
                GameObject_Item3.SetActive(true);
                // par1 must hold at least one element; its first value is the count of hero stars
                // shown. Example: par1[0] = 3 shows Image0 to Image2 and hides Image3 and Image4;
                // 0 or less hides all, 5 or more shows all.
                for (int i = 0; i < 5; i++)
                {
                    if (i >= confSpecialAttack.par1[0])
                    {
                        _listHerosStars[i].SetActive(false);
                    }
                    else
                    {
                        _listHerosStars[i].SetActive(true);
                    }
                }
                
                // Same rule for troop stars using par2[0]: par2[0] = 2 shows Image0 and Image1
                // only.
                for (int i = 0; i < 5; i++)
                {
                    if (i >= confSpecialAttack.par2[0])
                    {
                        _listTroopsStars[i].SetActive(false);
                    }
                    else
                    {
                        _listTroopsStars[i].SetActive(true);
                    }
                    
                }
                
                // Example: par3 = {2, 5} shows relation images 2 and 5 and hides 1, 3 and 4;
                // values outside 1 to 5 match no key and have no effect.
                foreach (var KP in _dicRelationInfo)
                {
                    if (confSpecialAttack.par3.Length != 0)
                    {
                        bool isEnableBg = false;
                        int[] parArr = confSpecialAttack.par3;
                        for (int j = 0; j < parArr.Length; j++)
                        {
                            int parama = parArr[j];
                            if (parama.Equals(KP.Key))
                            {
                                isEnableBg = true;
                                break;
                            }
                        }

                        KP.Value.SetActive(isEnableBg);
                    }
                    else
                    {
                        KP.Value.SetActive(true);
                    }
                }

                // Both rows use the same tip text key; only their titles differ.
                this.Text_ItemText1.text = LanguageManager.Instance.GetLanguageText("special_team_condition_004");
                this.Text_ItemTitle1.text = LanguageManager.Instance.GetLanguageText("special_team_condition_001");
                this.Text_ItemText2.text = LanguageManager.Instance.GetLanguageText("special_team_condition_004");
                this.Text_ItemTitle2.text = LanguageManager.Instance.GetLanguageText("special_team_condition_002");

            }
            else
            {
                GameObject_Item1.SetActive(false);
                GameObject_Item2.SetActive(false);
                GameObject_Item3.SetActive(false);
            }

            // Cost is shown against the teamCost of the player's current level row, e.g. a cost of
            // 42 with teamCost 60 reads "42/60"; ConfHuman.Get must return a row for that level.
            int cost = 0;
            int power = 0;
            currentTeamData.GetTeamCostAndPower(out cost, out power);
            Text_TeamCost.text = string.Format("{0}/{1}", cost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            Text_TeamPower.text = power.ToString();

            RefreshTokenInfo();
            // Old slot items are removed immediately before new ones are created, so they never
            // sit beside the new items in the group. Positions run 1 to 5 and are passed both to
            // the team data getters and to initUI, whose click callbacks hand the same position
            // back to OnClickHero, OnClickTeamTroop and OnClickTeamArtifact.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            for (int i = 1; i <= 5; i++)
            {
                var heroItem = HeroAndSoldierItem_New.CreateItem(this.HeroTroopGroup.gameObject);
                heroItem.gameObject.SetActive(true);
                {
                    var heroData = currentTeamData.GetHeroData(i);
                    var troopData = currentTeamData.GetTroopData(i);
                    var artifactData = currentTeamData.GetArtifactData(i);
                    heroItem.initUI(heroData, troopData,artifactData, this.OnClickHero, this.OnClickTeamTroop,OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i);
                }
            }
            this.RectItemObj.SetActive(true);

            this.ItemEmptyObj.SetActive(false);

            // Clearing both values means a fresh opening has no resend lockout in
            // onHandleClickFight and no pending timeout that can still change the fight button.
            sendFightTime = 0;

            ScBattleReturn = false;
        }

        /// <summary>
        /// The cap is INIT_3V3_TOURNAMENT when the contest model is 3, else INIT_TOKEN_TOURNAMENT,
        /// parsed with int.Parse, which throws on a non-integer value. The count shown comes from
        /// the contest's energy, while the cost checks use PlayerModel.BTEnergy.
        /// </summary>
        void RefreshTokenInfo()
        {

            int heroMaxEnergy = 0;
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                heroMaxEnergy = int.Parse(ConfConstants.Get("INIT_3V3_TOURNAMENT").value);
            }
            else
            {
                heroMaxEnergy = int.Parse(ConfConstants.Get("INIT_TOKEN_TOURNAMENT").value);
            }

            Text_TokNum.text = string.Format("{0}/{1}", HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy, heroMaxEnergy);

            // Hidden first, then shown only when energy is short and the refill item is held.
            // Example: needToken 5, BTEnergy 3, item count 2 shows it; the same with count 0
            // leaves it hidden.
            FillTokObj.SetActive(false);

            Text_NeedFightTok.text = string.Format("{0}", _tournamentParam.needToken);
            // The first color is used when BTEnergy covers needToken, the second when it falls
            // short.
            Text_NeedFightTok.color = PlayerModel.Instance.BTEnergy >= _tournamentParam.needToken ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
            int ItemNum = 0;
            if (PlayerModel.Instance.BTEnergy < _tournamentParam.needToken)
            {
                ItemData item = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
                if (item != null)
                {
                    ItemNum = item.Num;
                }
                FillTokObj.SetActive(ItemNum > 0);
            }
        }
        /// <summary>
        /// Without edits, the window just closes. With edits, the team is saved when it is full or
        /// its id matches any attack team id in RaidsModel. A defence team id that is not full gets
        /// the TeamUnFull dialog and the window stays open; any other id closes and discards the
        /// edits. The save branch does not call CloseWindow itself.
        /// </summary>
        void OnHandleClickApply()
        {
            if (EditTeamNewModel.Instance.IsEditTeam())
            {
                if (currentTeamData.TeamHeroIsFull() || _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.ATTTeamID ||
                    _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1 ||
                            _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2 ||
                            _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3)
                {
                    EditTeamNewModel.Instance.CSSaveTeam();
                }
                else
                {
                    if(_tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.DefTeamID ||
                    _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_1 ||
                            _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_2 ||
                            _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_3)
                    {
                        TeamUnFull();
                    }
                    else
                    {
                        CloseWindow();
                    }
                }
            }
            else
            {
                CloseWindow();
            }
        }
        
        /// <summary>
        /// Removes the handlers added in OnOpen; a name or handler that differs from the one added
        /// would leave it attached after the window closes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            this.downloadTip.StopCheck();

            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
        }

        /// <summary>
        /// Back does nothing while the busy blocker is shown or within 15 seconds of the last fight
        /// send. Example: a send at 200.0 ignores back until 215.0; otherwise it behaves like the
        /// close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();

            if (this.GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }
            if (Time.realtimeSinceStartup - sendFightTime < 15)
            {
                return;
            }
            OnClickClose();
        }
        /// <summary>
        /// Passes the original Data object, not the converted TournamentParam, along with this
        /// window's Id and the 1-based slot position.
        /// </summary>
        void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam,
                new Window_ChangeHeroForEditTeam_New.Param()
                {
                    TeamID = _tournamentParam.teamId,
                    specialAttackSn = this._tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = Data
                }, AlignType.Default);
        }

        void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New,
                new Window_ChangeTroopForEditTeam_New.Param()
                {
                    TeamID = _tournamentParam.teamId,
                    specialAttackSn = this._tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = this.Id,
                    Data = Data
                }, AlignType.Default);
        }

        /// <summary>
        /// Unlike the hero and troop handlers, this passes the boxed TournamentParam copy, with
        /// isFillItem already cleared by OnOpen when it was set.
        /// </summary>
        void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam,
                new Window_ChangeArtifactForEditTeam.Param()
                {
                    TeamID = _tournamentParam.teamId,
                    specialAttackSn = this._tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = this.Id,
                    Data = _tournamentParam
                }, AlignType.Default);
        }

        /// <summary>
        /// Opens the item change window through WindowMemoryManager, giving the Restrick window id
        /// and this window's parameter as the first pair of arguments.
        /// </summary>
        void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(WindowID.WindowID_Hot_Project_Window_Restrick,
                this._tournamentParam,
                WindowID.WindowID_EditTeamNew_ChangeItem,
                new Window_ChangeItemForEditTeam_New.Param()
                {
                    TeamID = _tournamentParam.teamId,
                    specialAttackSn = this._tournamentParam.specialAttackSn
                });
        }
        
        /// <summary>
        /// With edits, a confirmation dialog appears. Cancel runs CloseWindow, which deletes the
        /// edit data, so the changes are dropped. Confirm repeats the apply rules from
        /// OnHandleClickApply, except that the dialog is hidden after saving in the save branch and
        /// before the checks in the other branch.
        /// </summary>
        void OnClickClose()
        {
            if (EditTeamNewModel.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        CancelAc = CloseWindow,
                        NotarizeAc = () =>
                        {
                            if (currentTeamData.TeamHeroIsFull() || _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.ATTTeamID ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_1 ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2 ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3)
                            {
                                EditTeamNewModel.Instance.CSSaveTeam();
                                WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            }
                            else
                            {
                                WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                                if (_tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.DefTeamID ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_1 ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_2 ||
                                _tournamentParam.teamId == HotSingleton<RaidsModel>.Instance.NewDefTeamID_3)
                                {
                                    TeamUnFull();
                                }
                                else
                                {
                                    CloseWindow();
                                }
                            }
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                        InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                        CancelID = "UI_Window_TwiceNotarize_08",
                        NotarizeID = "UI_Window_TwiceNotarize_09",
                        OpenType = OpenTwiceNotarizeType.TwiceNotarize,
                    });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// The message text is picked by raidContestStatus; statuses 1 and 2 use the same key, and
        /// any other status leaves the text empty. The single button only hides the dialog, so this
        /// window stays open with its edits.
        /// </summary>
        void TeamUnFull()
        {
            string content = string.Empty;
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1)
            {
                content = LanguageManager.Instance.GetLanguageText("raids_tournament_cannot_edit_team_not_full_description");
            }
            else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2)
            {
                content = LanguageManager.Instance.GetLanguageText("raids_tournament_cannot_edit_team_not_full_description");
            }

            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("raids_tournament_cannot_edit_team_not_full_title"),
                        InfoID = content,
                        OpenType = OpenTwiceNotarizeType.OneInfo,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        }
                    });
        }

        /// <summary>
        /// Returns to the caller recorded in TournamentEditTeamType: the raids main window or one
        /// of the two ready-to-battle windows; any other value opens nothing. It then hides any
        /// confirmation dialog and this window, and deletes the edit data, so unsaved changes are
        /// lost. It is also the handler for the ApplicationCMD_EDITTEAM_CLOSE_UI notification.
        /// </summary>
        void CloseWindow()
        {
            if (_tournamentParam.TournamentEditTeamType == OpenTournamentEditTeamType.FromRaids)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HotLandersMain, null, AlignType.Default);
            }
            else if (_tournamentParam.TournamentEditTeamType == OpenTournamentEditTeamType.FromTournamentReadyToBattle)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREADYTOBATTLE, new Window_TournamentReadyToBattle.Param()
                {
                    OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                }, AlignType.Default);
            }
            else if(_tournamentParam.TournamentEditTeamType == OpenTournamentEditTeamType.FromNewTournamentReadyToBattle)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_NEWTOURNAMENTREADYTOBATTLE, new Window_NewTournamentReadyToBattle.Param()
                {
                    OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                }, AlignType.Default);
            }


            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(WindowID.WindowID_EditTeamNew);
            EditTeamNewModel.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// The checks run in order and each stops at its dialog: resend guard, energy, empty team,
        /// full hero bag. Because &amp;&amp; binds tighter than ||, the first condition is (a send
        /// within 15 seconds) or a pending relogin update; with sendFightTime 0 only the relogin
        /// check can block.
        /// </summary>
        void onHandleClickFight()
        {
            if (sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15 || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            if (PlayerModel.Instance.BTEnergy < _tournamentParam.needToken)
            {
                string Title = LanguageManager.Instance.GetLanguageText("out_of_tower_energy_title");
                string Desc = LanguageManager.Instance.GetLanguageText("out_of_tower_energy_desc");
                string MiddleText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                
                // The middle button reads as a use action only when refill items are held; its
                // click checks the count again and opens the add window only if items remain.
                if (GetBTEnergyItemNum() > 0)
                {
                    MiddleText = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
                }
                
                WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript,
                    new Window_MineOutOfEnergyScript.Param()
                    {
                        TitleText = Title,
                        DescText = Desc,
                        Type = MineTwiceNotarizeType.OneType,
                        MiddleText = MiddleText,
                        energyType = EnergyType.EnergyType_BT,
                        OnMiddleClick = () =>
                        {
                            if (GetBTEnergyItemNum() > 0)
                            {
                                WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, (new Window_AddVitScript.Param()
                                {
                                    itemId = BTEnergyItemId
                                }));
                                return;
                            }
                        }
                    });
                return;
            }

            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                        OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.OneInfo,
                    });
                return;
            }

            // When the bag is full, cancel still fights through OnFight, confirm buys space and
            // the shop button opens the gem shop. The next purchase index is clamped to the table
            // size. Example: a table of 10 and 4 bought gives 5; 9 bought gives 10; 10 bought
            // gives 10 and sets isGoHeroList.
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int nextBuyHeroBagAmount = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : PlayerModel.Instance.BuyHeroBagAmount + 1;
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(nextBuyHeroBagAmount).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHeroList,
                    ShopAc = OpenShop,
                });
                return;
            }
            OnFight();
        }

        /// <summary>
        /// Puts the button into its busy look and arms a 15-second timeout that restores it unless
        /// OnBattleReady has cleared ScBattleReturn first. The team is filled and saved before
        /// OnSendFight is invoked; OnSendFight must be non-null. sendFightTime is recorded last, so
        /// the resend guard counts from after the send.
        /// </summary>
        void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);

            this.GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            SetTimeout(delegate() { 
                if(ScBattleReturn){
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    this.GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
                return ; 
            }, 15f);
            EditTeamNewModel.Instance.FillItem(_tournamentParam.teamId, Int32.MaxValue);
            EditTeamNewModel.Instance.CSSaveTeam(true);
            ScreenManager.HideScreen(2);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }
            _tournamentParam.OnSendFight();
            sendFightTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Only sends the purchase request; the bag-full dialog is not checked again here.
        /// </summary>
        void BuyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag(), true);
        }

        /// <summary>
        /// Opens the gem shop; when it closes, the callback shows the Restrick window again with
        /// this window's parameter.
        /// </summary>
        void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Hot_Project_Window_Restrick, _tournamentParam, AlignType.Default);
                }
            });
        }

        /// <summary>
        /// The power and cost tips use fixed screen positions, unlike the token and condition tips,
        /// which follow their buttons.
        /// </summary>
        void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }

        void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }

        /// <summary>
        /// The tip is placed at a fixed offset from the token area's world position, so moving that
        /// area moves the tip with it.
        /// </summary>
        void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("resources_name_pvpeventenergy"), LanguageManager.Instance.GetLanguageText("resources_description_pvpeventenergy"), new Vector2(this.Rect_Tok.transform.position.x + 0.4f, this.Rect_Tok.transform.position.y - 0.8f));
        }

        void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("raids_tournament_team_edit_requirements"), LanguageManager.Instance.GetLanguageText("raids_tournament_team_edit_requirements_tooltip"), new Vector2(this.GameButton_Desc.transform.position.x, this.GameButton_Desc.transform.position.y + 1.5f));
        }

        /// <summary>
        /// Called when the battle preload starts. Any failCount above 0 logs an error and goes to
        /// LoadFailHandle instead of showing the busy state.
        /// </summary>
        void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
                return;
            }

            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);

            this.GameButton_BeforBattleBG.gameObject.SetActive(true);
        }
        void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);

            this.GameButton_BeforBattleBG.gameObject.SetActive(false);
        }
        /// <summary>
        /// Progress with sumCount 0 is ignored. The first report with loadedCount 0 starts the tip
        /// before setting progress, e.g. (0, 8) starts it at 0/8, and a later (3, 8) only updates
        /// it to 3/8.
        /// </summary>
        void downloadProgress(int loadedCount, int sumCount)
        {
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {
                    this.downloadTip.StartDownload();                    
                    this.downloadTip.SetProgress(loadedCount, sumCount);
                    return;
                }
                this.downloadTip.SetProgress(loadedCount, sumCount);
            }
        }

        /// <summary>
        /// Clearing ScBattleReturn stops the OnFight timeout from restoring the idle button. The
        /// preload is then started for this team and level, with start, progress and finish
        /// callbacks.
        /// </summary>
        void OnBattleReady(object value)
        {
            this.ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_tournamentParam.teamId, _tournamentParam.CombatLevelsID, this.startUtRotation, this.downloadProgress, this.handleOnLoadAssetFinished, true);
            this.GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// A failed load goes to LoadFailHandle. A successful one runs a garbage collection and
        /// then, two frames later, hides the face UI and invokes OnBeforeBattle, which must be
        /// non-null.
        /// </summary>
        void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, delegate {
                                                UIFaceManager.Hide(); _tournamentParam.OnBeforeBattle(); });
        }
        /// <summary>
        /// Shared by startUtRotation and handleOnLoadAssetFinished when loading fails: it stops the
        /// preload, puts the fight button back to idle, hides the blocker, and shows the connection
        /// tip.
        /// </summary>
        void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            NetConnectManager.Instance.UnConnectTip();
        }

        /// <summary>
        /// Returns 0 when ItemModel has no entry for the refill item; this is the same lookup
        /// RefreshTokenInfo does inline.
        /// </summary>
        int GetBTEnergyItemNum()
        {
            int ItemNum = 0;
            ItemData item = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
            if (item != null)
            {
                ItemNum = item.Num;
            }
            return ItemNum;
        }

        /// <summary>
        /// A value type built in OnData or passed in directly. OnSendFight and OnBeforeBattle are
        /// invoked without null checks during the fight and load steps, and needToken is compared
        /// with PlayerModel.BTEnergy.
        /// </summary>
        public struct TournamentParam
        {
            public int CombatLevelsID; //关卡ID
            public int teamId;
            public int specialAttackSn;
            public OpenTournamentEditTeamType TournamentEditTeamType;
            public int needToken;
            public bool isFillItem;
            public Action OnSendFight;
            public Action OnBeforeBattle;
            public int EnemyPowerNum;
        }
    }
}
