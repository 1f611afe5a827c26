/*
 * Runs the balance-match team editor, a full-screen window that shows one team's five hero, troop
 * and artifact slots, its cost and power, the special-attack conditions and the token count.
 * OnData stores the opener's parameters as a TournamentParam, and OnOpen uses them to reload the
 * team from EditTeamNewModel and rebuild every widget. Slot clicks open change windows, while
 * Apply, Close and Back lead to saving or to CloseWindow, which reopens the window given by
 * TournamentEditTeamType and drops the edit data. A fight goes out through OnFight, and the
 * battle-ready notification then preloads assets and hands control to OnBeforeBattle. Notification
 * handlers are added in OnOpen and removed in OnClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class Window_EditTeamBalance : UIWindow
    {
        /// <summary>
        /// Launch settings for this window. OnData builds it from an EditTeamParamTournament or
        /// takes it directly from Data. It is a value type, so changes made here, such as clearing
        /// isFillItem, touch only this window's copy and the copies made after that change.
        /// </summary>
        public struct TournamentParam
        {
            public int CombatLevelsID;
            public int teamId;
            public int specialAttackSn;
            public OpenTournamentEditTeamType TournamentEditTeamType;

            public int needToken;
            public bool isFillItem;
            public Action OnSendFight;
            public Action OnBeforeBattle;
            public int EnemyPowerNum;
        }


        GameButton GameButton_BeforBattleBG;

        GameButton GameButton_Close;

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
        List<Image> Image_Items = new List<Image>();

        public GameButton GameButton_Desc;

        TextMeshProUGUI Text_ItemText1;
        TextMeshProUGUI Text_ItemTitle1;
        Image Image_Item1;
        /// <summary>
        /// Relation icons keyed 1 to 5, mapped to Imgs/Image1 through Image5. OnOpen shows or hides
        /// them from par3 of the special attack.
        /// </summary>
        Dictionary<int, GameObject> _dicRelationInfo = new Dictionary<int, GameObject>();
        /// <summary>
        /// Five hero star images (Image0 to Image4). OnOpen shows the first par1[0] of them.
        /// </summary>
        List<GameObject> _listHerosStars = new List<GameObject>();
        /// <summary>
        /// Five troop star images. OnOpen shows the first par2[0] of them, as with the hero stars.
        /// </summary>
        List<GameObject> _listTroopsStars = new List<GameObject>();
        TextMeshProUGUI Text_ItemText2;
        TextMeshProUGUI Text_ItemTitle2;
        Image Image_Item2;
        GameObject GameObject_Item1;
        GameObject GameObject_Item2;
        GameObject GameObject_Item3;
        GameObject GameObject_Empty;

        GameObject Rect_HeroStarsInfo;
        GameObject Rect_TroopsStarsInfo;

        Transform BttleItemGroup;
        GameObject RectItemObj;
        GameObject ItemEmptyObj;



        GameButton GameButton_Fight;
        GameButton GameButton_Apply;
        GameObject Rect_NoUt;
        GameObject Rect_Ut;
        TextMeshProUGUI Text_NeedFightTok;

        GameObject FillTokObj;

        WindowDownloadTip downloadTip;


        Window_EditTeamBalance.TournamentParam _tournamentParam;
        TeamData currentTeamData;
        ConfSpecialAttack confSpecialAttack;



        /// <summary>
        /// Item id used to count the player's energy items and passed to the add-energy window.
        /// </summary>
        private int BTEnergyItemId = 4005;




        /// <summary>
        /// Real time of the last fight request. OnOpen resets it to 0, and OnBack and
        /// onHandleClickFight compare it against a 15-second window.
        /// </summary>
        float sendFightTime;
        /// <summary>
        /// True while a fight request waits for the battle-ready notification. OnFight's timeout
        /// restores the idle visuals only if it is still true, and OnBattleReady clears it so the
        /// loading state stays up.
        /// </summary>
        public bool ScBattleReturn;

        /// <summary>
        /// Looks up every child widget by path once and wires the button listeners. The star lists
        /// are filled after Rect_HeroStarsInfo and Rect_TroopsStarsInfo are found, because their
        /// lookups search under those objects.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", this.Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", this.Rect_Tok);

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");

            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);

            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");

            Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
            Text_ItemTitle1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Title");
            Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
            Rect_HeroStarsInfo = FindChild("Rect_Condition/Items/Item1/Rect_HeroStars");
            Rect_TroopsStarsInfo = FindChild("Rect_Condition/Items/Item2/Rect_TroopsStars");
            Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
            Text_ItemTitle2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Title");
            Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");
            GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
            GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");
            GameObject_Item3 = FindChild("Rect_Condition/Items/Item3");
            GameObject_Empty = FindChild("Rect_Condition/Text_Empty");

            Image_Items.Clear();

            // Keys start at 1 to match the ids held in ConfSpecialAttack.par3, so key n holds the
            // object named Image n.
            for (int index = 0; index < 5; ++index)
            {
                _dicRelationInfo.Add(index + 1,
                    FindChildComponent<Image>("Rect_Condition/Items/Item3/Imgs/Image" + (index + 1)).gameObject);
            }

            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;

            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;

            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Rect_NoUt = FindChild("Rect_NoUt", this.GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", this.GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", this.Rect_NoUt);
            FillTokObj = FindChild("FillTok");

            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            for (int i = 0; i < 5; i++)
            {
                _listHerosStars.Add(FindChild(string.Format("Image{0}", i), this.Rect_HeroStarsInfo));
            }

            for (int i = 0; i < 5; i++)
            {
                _listTroopsStars.Add(FindChild(string.Format("Image{0}", i), this.Rect_TroopsStarsInfo));
            }

            this.GameButton_Close.onEnableClick.AddListener(this.OnClickClose);
            this.GameButton_TeamPower.onEnableClick.AddListener(this.onHandleTeamPower);
            this.GameButton_TeamCost.onEnableClick.AddListener(this.onHandleTeamCost);
            this.GameButton_Tok.onEnableClick.AddListener(this.onHandleClickToken);


            this.GameButton_Desc.onEnableClick.AddListener(this.onHandleClickDesc);

            this.GameButton_Apply.onEnableClick.AddListener(this.OnHandleClickApply);
        }

        /// <summary>
        /// Data may be an EditTeamParamTournament, which is copied field by field with the edit
        /// type cast to OpenTournamentEditTeamType, or an already boxed TournamentParam. Any other
        /// non-null type fails the unboxing cast with an InvalidCastException.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            if (this.Data is EditTeamParamTournament == true)
            {
                EditTeamParamTournament param = (EditTeamParamTournament)Data;

                this._tournamentParam = new TournamentParam()
                {
                    CombatLevelsID = param.CombatLevelsID,
                    teamId = param.teamId,
                    specialAttackSn = param.specialAttackSn,
                    OnSendFight = param.OnSendFight,
                    OnBeforeBattle = param.OnBeforeBattle,
                    TournamentEditTeamType = (OpenTournamentEditTeamType)param.TournamentEditTeamType,
                    needToken = param.needToken,
                    isFillItem = param.isFillItem,
                    EnemyPowerNum = param.EnemyPowerNum
                };
                return;
            }

            this._tournamentParam = (Window_EditTeamBalance.TournamentParam)this.Data;
        }

        /// <summary>
        /// Always reports the window as full screen.
        /// </summary>
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always false, so the window manager does not close this window by itself.
        /// </summary>
        public override bool IsAutoClose
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the whole view from model state on every open. The order matters: invalid
        /// heroes and troops are checked and any pending edit is cancelled before items are filled
        /// and before GetShowTeamData reads the team, so the view shows the cleaned-up team.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();



            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);

            NotificationManager.Instance.Add("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
            // Resets the fight button and the before-battle overlay to idle in case an earlier
            // fight left them in the loading state.
            stopUtRotation();


            downloadTip.StopCheck();

            this.GameButton_BeforBattleBG.gameObject.SetActive(false);
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(this._tournamentParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();

            this.Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
            this.Text_TeamName.text = LanguageManager.Instance.GetLanguageText("raids_tab_balance_match");

            // The fill runs once per TournamentParam value. The flag is cleared first, so copies
            // of _tournamentParam passed on later (for example by OnClickTeamArtifact) carry false
            // and do not fill again.
            if (this._tournamentParam.isFillItem == true)
            {
                this._tournamentParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(this._tournamentParam.teamId, int.MaxValue);
            }

            this.currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(this._tournamentParam.teamId);

            // This local hides the field of the same name, so the condition panel reads only the
            // config fetched here. A null result hides all three condition items.
            ConfSpecialAttack confSpecialAttack =
                ConfSpecialAttack.Get(this._tournamentParam.specialAttackSn);
            if (confSpecialAttack != null)
            {
                GameObject_Item1.SetActive(true);
                GameObject_Item2.SetActive(true);
                GameObject_Item3.SetActive(true);
                // Shows the first par1[0] stars. For example, with par1[0] = 3, indices 0 to 2 are
                // shown and 3 to 4 are hidden. A value of 0 or less hides all five, and 5 or more
                // shows all five.
                for (int index = 0; index < 5; index++)
                {
                    if (index >= confSpecialAttack.par1[0])
                    {
                        this._listHerosStars[index].SetActive(false);
                    }
                    else
                    {
                        this._listHerosStars[index].SetActive(true);
                    }
                }

                for (int index = 0; index < 5; index++)
                {
                    if (index >= confSpecialAttack.par2[0])
                    {
                        this._listTroopsStars[index].SetActive(false);
                    }
                    else
                    {
                        this._listTroopsStars[index].SetActive(true);
                    }
                }

                // An empty par3 shows all five relation icons. Otherwise only keys listed in par3
                // are shown. For example, par3 = {2, 4} shows Image2 and Image4 and hides the
                // rest.
                foreach (KeyValuePair<int, GameObject> valuePair in _dicRelationInfo)
                {
                    if (confSpecialAttack.par3.Length != 0)
                    {
                        bool active = false;
                        foreach (int i in confSpecialAttack.par3)
                        {
                            if (i.Equals(valuePair.Key))
                            {
                                active = true;
                                break;
                            }
                        }

                        valuePair.Value.SetActive(active);
                    }
                    else
                    {
                        valuePair.Value.SetActive(true);
                    }
                }

                this.Text_ItemText1.text =
                    LanguageManager.Instance.GetLanguageText("special_team_condition_004");
                this.Text_ItemTitle1.text =
                    LanguageManager.Instance.GetLanguageText("special_team_condition_001");
                this.Text_ItemText2.text =
                    LanguageManager.Instance.GetLanguageText("special_team_condition_004");
                this.Text_ItemTitle2.text =
                    LanguageManager.Instance.GetLanguageText("special_team_condition_002");
            }
            else
            {
                GameObject_Item1.SetActive(false);
                GameObject_Item2.SetActive(false);
                GameObject_Item3.SetActive(false);
            }

            int teamCost = 0;
            int teamPower = 0;
            // Cost is shown as "cost/limit", with the limit taken as raw text from the
            // BALANCE_MATCH_LEADERSHIP constant. For example, cost 42 with a constant of "60"
            // shows "42/60".
            this.currentTeamData.GetBalanceTeamCostAndPower(out teamCost, out teamPower);
            this.Text_TeamCost.text = string.Format("{0}/{1}", teamCost,
                ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value);

            this.Text_TeamPower.text = teamPower.ToString();

            this.RefreshTokenInfo();

            // Old slot items are destroyed before five new ones are made for positions 1 to 5, so
            // reopening the window does not add duplicate slots.
            UnityUtil.ClearChildrenImmediate(this.HeroTroopGroup);
            for (int i = 1; i <= 5; i++)
            {
                HeroAndSoldierItem_New heroItem = HeroAndSoldierItem_New.CreateItem(this.HeroTroopGroup.gameObject);
                heroItem.gameObject.SetActive(true);

                var heroData = currentTeamData.GetBalanceHeroData(i);
                var troopData = currentTeamData.GetBalanceTroopData(i);
                var artitactData = currentTeamData.GetBalanceArtifactData(i);

                heroItem.initUI(heroData, troopData, artitactData,
                    this.OnClickHero, this.OnClickTeamTroop, this.OnClickTeamArtifact,
                    ShowHeroAndSoldierType.Both, i, this.currentTeamData.teamId);
            }

            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);

            // Clears fight-throttle state so OnBack and the fight guard start fresh for this
            // opening.
            sendFightTime = 0f;
            this.ScBattleReturn = false;
        }

        /// <summary>
        /// Shows the race-balance energy against the INIT_TOKEN_BALANCE_MATCH constant, and the
        /// tokens a fight needs. The need text gets one color when PlayerModel.BTEnergy covers
        /// needToken and another when it does not. int.Parse throws a FormatException if the
        /// constant is not an integer. Also runs as the REFRESH_TOKEN notification handler.
        /// </summary>
        private void RefreshTokenInfo()
        {
            var time = 0;
            time = int.Parse(ConfConstants.Get("INIT_TOKEN_BALANCE_MATCH").value);

            this.Text_TokNum.text =
                string.Format("{0}/{1}", HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy, time);
            this.FillTokObj.SetActive(false);


            this.Text_NeedFightTok.text =
                string.Format("{0}", (object)this._tournamentParam.needToken);
            this.Text_NeedFightTok.color =
                PlayerModel.Instance.BTEnergy >= this._tournamentParam.needToken ? new Color32(173, 255, 49, byte.MaxValue) : new Color32(246, 83, 86, byte.MaxValue);
        }

        /// <summary>
        /// With no pending edit, the window simply closes. With an edit, a full team is saved only
        /// when it is one of the two ban teams, and the window stays open after that save request.
        /// Any other team closes, which drops the edit. A ban team that is not full gets the
        /// not-full notice instead of a save.
        /// </summary>
        private void OnHandleClickApply()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam() == true)
            {
                if (this.currentTeamData.TeamHeroIsFull())
                {
                    if (_tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID ||
                        _tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID)
                    {
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                    }
                    else
                    {
                        this.CloseWindow();
                    }
                    return;
                }

                if (_tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID ||
                    _tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
                {
                    TeamUnFull();
                }
                else
                {
                    this.CloseWindow();
                }
            }
            else
            {
                this.CloseWindow();
            }
        }

        /// <summary>
        /// Removes exactly the three handlers added in OnOpen, using the same delegates, so a
        /// closed window no longer reacts to token, battle or close notifications.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();

            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);

            NotificationManager.Instance.Remove("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
        }

        /// <summary>
        /// Back is ignored while the before-battle overlay is up, and for 15 seconds after a fight
        /// request. For example, a fight sent at 100.0 s blocks Back until 115.0 s. After that,
        /// Back goes through the same confirm path as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();

            if (this.GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }

            if (Time.realtimeSinceStartup - sendFightTime < 15f)
            {
                return;
            }
            this.OnClickClose();
        }

        /// <summary>
        /// Opens the hero picker for one slot. It passes this window's id and the original Data so
        /// the picker can refer back to this editor.
        /// </summary>
        private void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam,
                new Window_ChangeHeroForEditTeam_New.Param()
                {
                    TeamID = this._tournamentParam.teamId,
                    specialAttackSn = _tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = Data,
                });
        }
        /// <summary>
        /// Opens the troop picker for one slot with the same team, special attack, window id and
        /// original Data as the hero picker.
        /// </summary>
        private void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New,
                new Window_ChangeTroopForEditTeam_New.Param()
                {
                    TeamID = this._tournamentParam.teamId,
                    specialAttackSn = _tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = Data,
                });
        }
        /// <summary>
        /// Unlike the hero and troop pickers, this passes the current _tournamentParam copy rather
        /// than the original Data, so isFillItem is already false in what it receives.
        /// </summary>
        private void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam,
                new Window_ChangeArtifactForEditTeam.Param()
                {
                    TeamID = this._tournamentParam.teamId,
                    specialAttackSn = _tournamentParam.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = Id,
                    Data = this._tournamentParam
                });
        }

        /// <summary>
        /// Opens the item picker through WindowMemoryManager, handing over the current parameters
        /// together with the team id and special attack.
        /// </summary>
        private void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(1225, _tournamentParam,
                WindowID.WindowID_ChangeItemForEditTeam,
                new Window_ChangeItemForEditTeam_New.Param()
                {
                    TeamID = this._tournamentParam.teamId,
                    specialAttackSn = _tournamentParam.specialAttackSn
                });
        }


        /// <summary>
        /// With a pending edit, a confirm dialog appears. Cancel closes and discards the edit.
        /// Confirm saves when the team is full or is the attack ban team. Otherwise it closes the
        /// dialog and either shows the not-full notice for the defence ban team or closes this
        /// window. Without an edit, the window closes at once.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = CloseWindow,
                    NotarizeAc = () =>
                    {
                        if (this.currentTeamData.TeamHeroIsFull() ||
                            _tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
                        {
                            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        }
                        else
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            if (_tournamentParam.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID)
                            {
                                TeamUnFull();
                            }
                            else
                            {
                                this.CloseWindow();
                            }
                        }
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID =
                        "UI_Window_TwiceNotarize_08",
                    NotarizeID =
                        "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.BalanceHeroTroopFullClose,
                });
            }
            else
            {
                this.CloseWindow();
            }
        }

        /// <summary>
        /// Shows a notice-only dialog saying the team is not full. The description is filled only
        /// in the WaitEditTeam and ReadyToBattle race states, and both use the same text key. In
        /// any other state the info text stays empty.
        /// </summary>
        private void TeamUnFull()
        {
            string desc = string.Empty;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus ==
                (int)Race_Balance_State.WaitEditTeam)
            {
                desc = LanguageManager.Instance.GetLanguageText("raids_balance_match_cannot_edit_team_not_full_description");
            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus ==
                     (int)Race_Balance_State.ReadyToBattle)
            {
                desc = LanguageManager.Instance.GetLanguageText("raids_balance_match_cannot_edit_team_not_full_description");
            }

            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("raids_balance_match_cannot_edit_team_not_full_title"),
                    InfoID = desc,
                    OpenType = OpenTwiceNotarizeType.ConfirmInfo,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK = () => { WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize); },
                });

        }

        /// <summary>
        /// Returns to the screen given by TournamentEditTeamType. An unlisted type shows nothing
        /// before the rest runs. It then hides any confirm dialog, hides this window and deletes
        /// the edit data, so unsaved changes are gone after every call.
        /// </summary>
        private void CloseWindow()
        {
            if (this._tournamentParam.TournamentEditTeamType == OpenTournamentEditTeamType.FromRaids)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
            }
            else if (this._tournamentParam.TournamentEditTeamType ==
                     OpenTournamentEditTeamType.FromTournamentReadyToBattle)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREADYTOBATTLE,
                    new Window_TournamentReadyToBattle.Param()
                    {
                        OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                    });
            }
            else if (this._tournamentParam.TournamentEditTeamType ==
                     OpenTournamentEditTeamType.FromNewTournamentReadyToBattle)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_NEWTOURNAMENTREADYTOBATTLE,
                    new Window_NewTournamentReadyToBattle.Param()
                    {
                        OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                    });
            }
            else if (this._tournamentParam.TournamentEditTeamType ==
                     OpenTournamentEditTeamType.FromBalanceReadyToBattle)
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCEREADYTOBATTLE,
                    new Window_BalanceReadyToBattle.Param()
                    {
                        OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                    });
            }

            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(HotWindowType.Window_EditTeamBalance);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Runs the checks in order: throttle, energy, empty team, then hero bag, and only then
        /// calls OnFight. Each failed check shows its own dialog and stops.
        /// </summary>
        private void onHandleClickFight()
        {
            // Grouped as (a recent send within 15 s) OR (relogin update pending). A pending
            // relogin blocks the fight even when no fight has been sent yet.
            if ((this.sendFightTime > 0f) &&
                (Time.realtimeSinceStartup - this.sendFightTime < 15f) ||
                HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                // 防止连点
                LogUtil.LogInfo("防止连点");
                return;
            }

            if (PlayerModel.Instance.BTEnergy < this._tournamentParam.needToken)
            {
                var titleID =
                    LanguageManager.Instance.GetLanguageText("out_of_tower_energy_title");
                var descID =
                    LanguageManager.Instance.GetLanguageText("out_of_tower_energy_desc");
                var button1ID =
                    LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");

                // The single button reads "use" only when the player holds energy items. Its click
                // opens the add-energy window only if items are still present at click time.
                if (GetBTEnergyItemNum() > 0)
                {
                    button1ID = LanguageManager.Instance.GetLanguageText(
                        "energy_out_panel_btn_use");
                }

                WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript, new Window_MineOutOfEnergyScript.Param()
                {
                    TitleText = titleID,
                    DescText = descID,
                    Type = MineTwiceNotarizeType.Type_Middle,
                    MiddleText = button1ID,
                    energyType = EnergyType.BTEnergy,
                    OnMiddleClick = () =>
                    {
                        if (GetBTEnergyItemNum() > 0)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_AddVitScript,
                                new Window_AddVitScript.Param()
                                {
                                    itemId = this.BTEnergyItemId
                                });
                        }
                    },
                });

                // 提示体力不足
                return;
            }

            if (this.currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                        OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.ConfirmInfo
                    });
                return;
            }

            // Runs when the hero bag is full. The gem price uses tier min(BuyHeroBagAmount + 1,
            // tier count). For example, with 5 tiers, 2 purchases price tier 3 and 4 purchases
            // price tier 5. IsGoHeroList is true once all tiers are bought. The cancel button
            // still starts the fight through OnFight.
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                bool ishrero = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int i = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count
                    ? ConfHeroBag.array.Count
                    : PlayerModel.Instance.BuyHeroBagAmount + 1;
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize,
                    new Window_TokTwiceNotarizeScript.Param()
                    {
                        CancelAc = OnFight,
                        TitleID = "hero_full_title_001",
                        InfoID = "hero_full_desc_001",
                        CancelID = "hero_full_btn_001",
                        NotarizeID = "hero_full_btn_002",
                        TokenIcon = "icon_resource_gem",
                        TokenNum = ConfHeroBag.Get(i).costGem,
                        NotarizeAc = this.BuyHeroBagNum,
                        IsGoHeroList = ishrero,
                        ShopAc = OpenShop,
                    });

                return;
            }

            OnFight();
        }

        /// <summary>
        /// Switches to the waiting visuals and marks a reply as pending. After 15 s, the timeout
        /// restores the idle visuals unless OnBattleReady has cleared ScBattleReturn. It fills
        /// items and saves with true before calling OnSendFight. OnSendFight is called without a
        /// null check, so the opener must supply it.
        /// </summary>
        private void OnFight()
        {
            this.Rect_Ut.SetActive(true);
            this.Rect_NoUt.SetActive(false);
            this.GameButton_BeforBattleBG.gameObject.SetActive(true);
            this.ScBattleReturn = true;
            SetTimeout(() =>
            {
                if (this.ScBattleReturn)
                {
                    this.Rect_Ut.SetActive(false);
                    this.Rect_NoUt.SetActive(true);
                    this.GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15.0f);
            Singleton<EditTeamNewModel>.Instance.FillItem(this._tournamentParam.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true);
            ScreenManager.HideScreen(2);

            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }

            _tournamentParam.OnSendFight();

            // Set last, so a fight sent at time t blocks further fights and Back until t + 15 s.
            sendFightTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Only sends the buy request. No local count changes here.
        /// </summary>
        private void BuyHeroBagNum()
        {
            HotMsg.CSBuyHeroBag val = new HotMsg.CSBuyHeroBag();
            HotNet.Send(val);
        }

        /// <summary>
        /// Opens the gem shop. Its close callback reopens window 1225 with the parameters as they
        /// are at that moment.
        /// </summary>
        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                    WindowManager.ShowWindow(1225, this._tournamentParam),
            });
        }

        /// <summary>
        /// Shows the team power tip at a fixed screen offset. The cost tip below does the same at a
        /// mirrored x offset.
        /// </summary>
        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower",
                new Vector2(-213f, 729f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost",
                new Vector2(216.0f, 729f));
        }

        /// <summary>
        /// Places the token tip relative to the world position of the token area, slightly right of
        /// it and below it.
        /// </summary>
        private void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("resources_name_pvpeventenergy"),
                LanguageManager.Instance.GetLanguageText("resources_description_pvpeventenergy"),
                new Vector2(Rect_Tok.transform.position.x + 0.4f, Rect_Tok.transform.position.y - 0.8f), 0.5f, false);
        }

        /// <summary>
        /// Places the requirements tip above the condition panel, offset from its world position.
        /// </summary>
        private void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("raids_balance_match_team_edit_requirements"),
                LanguageManager.Instance.GetLanguageText("raids_balance_match_team_edit_requirements_tooltip"),
                new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f,
                false);
        }

        /// <summary>
        /// Start callback from BattlePreLoadRes.preLoadRes. Any failures mean the preload is
        /// abandoned through LoadFailHandle. Otherwise the waiting visuals and overlay are shown.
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

        /// <summary>
        /// Puts the fight button back in its idle state and hides the overlay, which lets Back work
        /// again.
        /// </summary>
        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Progress callback from the preload. A total of 0 leaves the tip alone. A count of 0
        /// starts the tip before showing progress. For example, 0/12 starts it and 5/12 only
        /// updates it.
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
        /// Handler for the QUEST_BATTLE notification. Clearing ScBattleReturn first stops OnFight's
        /// timeout from hiding the loading visuals while assets preload for this team and level.
        /// </summary>
        private void OnBattleReady(object value)
        {
            this.ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_tournamentParam.teamId, _tournamentParam.CombatLevelsID, this.startUtRotation,
                this.downloadProgress, this.handleOnLoadAssetFinished);
            this.GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// Final preload callback. On failure it resets like a start failure. On success it forces
        /// a garbage collection, then defers hiding UIFaceManager and calling OnBeforeBattle
        /// through UnityUtil.SetFrameOut.
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }

            GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                this._tournamentParam.OnBeforeBattle();
            });
        }

        /// <summary>
        /// Shared failure path: stops the preload, returns the button and overlay to idle, and
        /// shows the network connection tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        /// <summary>
        /// Returns the held count of the energy item, or 0 when ItemModel has no entry for it.
        /// </summary>
        private int GetBTEnergyItemNum()
        {
            int itemNum = 0;
            ItemData data = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
            if (data != null)
            {
                itemNum = data.Num;
            }
            return itemNum;
        }
    }
}
