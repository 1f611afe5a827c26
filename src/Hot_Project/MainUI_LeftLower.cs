/*
 * Drives the lower-left cluster of the main screen: the map, town, raids and quests buttons, a
 * layout button list, an alliance titan boss button and several red-dot badges. The constructor
 * finds every child by a fixed hierarchy path, wires click callbacks, reads two new-player
 * thresholds from the constants config and registers red dots with RedDotManager according to
 * feature switches. Show and Hide pair up to add and remove guide anchors and to forward to the
 * button list. The Go and Enter methods switch which of the map or town buttons is visible and
 * play UTweenPosition tweens forward or backward. CheckFunctionBtnOpen recomputes enable state,
 * grayscale and badge counts for quests and raids, while OnUpdate polls the button list and the
 * map effect every 30th frame.
 */
#region

using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

#endregion

namespace Hot_Project
{
    /// <summary>
    /// A plain class rather than a component, so it only updates when its owner calls OnUpdate, and
    /// it needs the root object handed in through the constructor.
    /// </summary>
    public class MainUI_LeftLower
    {
        /// <summary>
        /// The three callbacks go to the enable-click events. Clicks on a disabled quests or raids
        /// button go to private handlers in this class instead.
        /// </summary>
        public MainUI_LeftLower(GameObject gameObject, UnityAction clickMap, UnityAction clickTown,
            UnityAction clickQuests)
        {
            mGameObject = gameObject;
            // The button list gets both its own child and the root's parent transform.
            buttonList = new MainUI_LeftLowerButtonList(GameObjectUtil.FindChild(mGameObject, "Anim/LayoutButtonList"), mGameObject.transform.parent);
            GameButton_Map = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Map/GameButton_Map");
            GameButton_Town = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Town/GameButton_Town");
            GameButton_Raids = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Raids/GameButton_Raids");
            GameButton_Quests = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/LayoutButtonList/Rect_Quests/GameButton_Quests");
            // The red dots are searched under the button objects found above, so these lookups
            // depend on the button lookups succeeding first.
            QuestsRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Quests.gameObject, "RedDotItem");
            RaidsRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Raids.gameObject, "RedDotItem");
            RaidsBalanceRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Raids.gameObject, "BalanceRedDotItem");
            BattlePassGiftRedDot = GameObjectUtil.FindChildComponent<RedDot>(mGameObject, "Anim/LayoutButtonList/Rect_BattlePassGift/RedDotItem");
            BattlePassTwoGiftRedDot = GameObjectUtil.FindChildComponent<RedDot>(mGameObject, "Anim/LayoutButtonList/Rect_BattlePassTwoGift/RedDotItem");
            // Each of these three containers must carry a UTweenPosition, because the tween fields
            // below are read straight from them.
            var mapUi = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Map");
            var townUi = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Town");
            var teskUi = GameObjectUtil.FindChild(mGameObject, "Anim/LayoutButtonList");
            uTweenPositionMap = mapUi.GetComponent<UTweenPosition>();
            uTweenPositionTown = townUi.GetComponent<UTweenPosition>();
            uTweenPositionLayoutButton = teskUi.GetComponent<UTweenPosition>();
            mapEffectGo = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Map/effect_UI_worldmap_1");
            gameButtonQuestScript = new GameButtonQuestScript(GameButton_Quests.gameObject);
            Rect_AllianceTitanBoss = GameObjectUtil.FindChildComponent<AllianceTitanBossItemButtonScript>(mGameObject, "Anim/Rect_Titan");
            var animUi = GameObjectUtil.FindChild(mGameObject, "Anim");
            uTweenPositionLeftLower = animUi.GetComponent<UTweenPosition>();
            GameButton_Map.onEnableClick.AddListener(clickMap);
            GameButton_Town.onEnableClick.AddListener(clickTown);
            GameButton_Quests.onEnableClick.AddListener(clickQuests);
            GameButton_Quests.onUnEnableClick.AddListener(onUnableQuests);
            GameButton_Raids.onEnableClick.AddListener(onRaids);
            GameButton_Raids.onUnEnableClick.AddListener(onUnableRaids);
            ///////////////deal with titan boss start///////////////
            Rect_AllianceTitanBoss.OpenData();
            ConfConstants needLevelConfig;
            // When the key is missing, the field keeps its initial 0. When the value does not
            // parse, TryParse writes 0. With a threshold of 0, the check CurLevelId < 0 in
            // SetCheckMapEffect cannot hold for a non-negative level id, so the map effect stays
            // off.
            if (ConfConstants.GetConfig("NEW_PLAYER_MAP_NEED_LEVEL", out needLevelConfig))
            {
                int.TryParse(needLevelConfig.value, out NEW_PLAYER_MAP_NEED_LEVEL);
            }
            ConfConstants needTimeConfig;
            if (ConfConstants.GetConfig("NEW_PLAYER_MAP_NEED_TIME", out needTimeConfig))
            {
                int.TryParse(needTimeConfig.value, out NEW_PLAYER_MAP_NEED_TIME);
            }
            // Recomputes checkMapEffect one second later, so it reads the current screen at that
            // moment rather than during construction.
            TimeUtil.SetTimeOut(1f, SetCheckMapEffect);
            int gameFunctionOpenNeedLevel = ConfGameFunction.Get("quests").needLevel;
            // The quests dot is registered only if the player already meets the quests level when
            // this object is built. Reaching that level later does not register it through this
            // constructor.
            if (PlayerModel.Instance.Level >= gameFunctionOpenNeedLevel)
            {
                Singleton<RedDotManager>.Instance.AddPoint(801, QuestsRedDot);
            }
            // The tournament and balance dots are tagged with their type through SetData before
            // registration. Each happens only while its feature switch is on.
            if (Singleton<ApplicationModel>.Instance.TournamentSwitch)
            {
                RaidsRedDot.SetData(HotRedDotType.RaidsTournamentMainUI);
                Singleton<RedDotManager>.Instance.AddPoint(HotRedDotType.RaidsTournamentMainUI, RaidsRedDot);
            }

            if (HotSingleton<HotApplicationModel>.Instance.BalanceSwitch)
            {
                RaidsBalanceRedDot.SetData(HotRedDotType.RaidsBalanceMainUI);
                Singleton<RedDotManager>.Instance.AddPoint(HotRedDotType.RaidsBalanceMainUI, RaidsBalanceRedDot);
            }
            
            // The remove-then-add pair re-registers the battle pass gift dot from a cleared state.
            // The second battle pass dot gets the same treatment only when its switch is on.
            Singleton<RedDotManager>.Instance.RemovePoint(901, BattlePassGiftRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(901, BattlePassGiftRedDot);
            if (HotSingleton<HotApplicationModel>.Instance.BattlePassTwoSwitch)
            {
                Singleton<RedDotManager>.Instance.RemovePoint(HotRedDotType.BattlePassTwo, BattlePassTwoGiftRedDot);
                Singleton<RedDotManager>.Instance.AddPoint(HotRedDotType.BattlePassTwo, BattlePassTwoGiftRedDot);
            }
        }
        

        

        /// <summary>
        /// Fades the titan boss button to full or zero alpha over 0.25 seconds instead of toggling
        /// its active state.
        /// </summary>
        public void SetGameButtonTitan(bool show)
        {
            if (show)
            {
                Rect_AllianceTitanBoss.CrossFadeAlpha(1f, true, 0.25f);
            }
            else
            {
                Rect_AllianceTitanBoss.CrossFadeAlpha(0f, true, 0.25f);
            }
        }


        /// <summary>
        /// Registers guide anchors that Hide later removes by the same IDs, so the two should be
        /// called in pairs.
        /// </summary>
        public void Show()
        {
            buttonList.Show();
            Transform GameButton_Map_Transform = GameButton_Map.transform.parent;
            Singleton<GuideManager>.Instance.Add(220012, GameButton_Map_Transform.GetComponent<RectTransform>());
            // During a forced guide, the raids container is hidden. The map container stays
            // visible unless the guide is forced and its Id is 220006 or lower. For example, a
            // forced guide at Id 220005 hides the map, and one at 220007 shows it.
            GameButton_Raids.transform.parent.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
            GameButton_Map_Transform.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide || Singleton<GuideManager>.Instance.Id > 220006);
            Transform GameButton_Quests_Transform = GameButton_Quests.transform.parent;
            Singleton<GuideManager>.Instance.Add(1110001, GameButton_Quests_Transform.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1120001, GameButton_Quests_Transform.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(2000001, GameButton_Raids.transform.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(2000011, GameButton_Quests.transform.GetComponent<RectTransform>());

            // All three badges start hidden on each Show. Only the quests badge is made visible
            // again through SetActive later, in CheckFunctionBtnOpen.
            QuestsRedDot.gameObject.SetActive(false);
            RaidsRedDot.gameObject.SetActive(false);
            RaidsBalanceRedDot.gameObject.SetActive(false);

            // The titan button is only faded in while the WorldMap screen is active.
            SetGameButtonTitan(ScreenManager.IsActive(ScreenID.WorldMap));

            // The order matters here. The flag is recomputed first, then the effect is hidden and
            // mapEffectIsActive is cleared, so CheckMapEffectActive can turn it back on at once if
            // the time condition is already met.
            SetCheckMapEffect();
            mapEffectGo.SetActive(mapEffectIsActive = false);
            CheckMapEffectActive();
        }

        /// <summary>
        /// Removes the five guide anchors that Show adds and drops two raids red-dot registrations.
        /// </summary>
        public void Hide()
        {
            buttonList.Hide();
            Singleton<GuideManager>.Instance.Remove(220012);
            Singleton<GuideManager>.Instance.Remove(1110001);
            Singleton<GuideManager>.Instance.Remove(1120001);
            Singleton<GuideManager>.Instance.Remove(2000011);
            Singleton<GuideManager>.Instance.Remove(2000001);
            Singleton<RedDotManager>.Instance.RemovePoint(HotRedDotType.RaidsTournament, RaidsRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(HotRedDotType.RaidsBalance, RaidsBalanceRedDot);
        }

        /// <summary>
        /// Showing plays the tween backward, so the forward direction of the root tween is the one
        /// that moves the cluster away.
        /// </summary>
        public void PlayTween(bool show)
        {
            if (show) uTweenPositionLeftLower.PlayBackward();
            else uTweenPositionLeftLower.PlayForward();
        }

        public void ResetPosition(bool isFrom)
        {
            uTweenPositionLeftLower.ResetPosition(isFrom);
        }

        /// <summary>
        /// After activation, the map tween snaps to its from position, so the button does not
        /// reappear partway through a previous tween.
        /// </summary>
        public void SetButtonMapActive(bool show)
        {
            GameButton_Map.gameObject.SetActive(show);
            if (show) uTweenPositionMap.ResetPosition(true);
        }

        public void SetButtonTownActive(bool show)
        {
            GameButton_Town.gameObject.SetActive(show);
            if (show) uTweenPositionTown.ResetPosition(true);
        }

        /// <summary>
        /// Even when show is true, the layout list stays inactive during a forced guide. Its tween
        /// is reset to the from end when showing and to the other end when hiding.
        /// </summary>
        public void SetButtonMapQuests(bool show)
        {
            uTweenPositionLayoutButton.gameObject.SetActive(show && !Singleton<GuideManager>.Instance.IsForceGuide); //新手引导2020101修改 强制引导时不显示地下室按钮
            uTweenPositionLayoutButton.ResetPosition(show);
        }

        /// <summary>
        /// Activates the map button and layout list before playing their forward tweens, since a
        /// tween on an inactive object would not be seen.
        /// </summary>
        public void GoMap()
        {
            GameButton_Map.gameObject.SetActive(true);
            uTweenPositionMap.PlayForward();
            uTweenPositionLayoutButton.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide); //新手引导2020101修改 强制引导时不显示地下室按钮
            uTweenPositionLayoutButton.PlayForward();
        }

        /// <summary>
        /// Only the town button moves. The map and layout list are left as they are.
        /// </summary>
        public void GoTown()
        {
            GameButton_Town.gameObject.SetActive(true);
            uTweenPositionTown.PlayForward();
        }

        /// <summary>
        /// Unlike GoMap, this activates the layout list without checking for a forced guide.
        /// </summary>
        public void GoQuests()
        {
            uTweenPositionLayoutButton.gameObject.SetActive(true);
            uTweenPositionLayoutButton.PlayForward();
            GameButton_Map.gameObject.SetActive(true);
            uTweenPositionMap.PlayForward();
        }

        /// <summary>
        ///     Use for Town or itemUI enable
        /// </summary>
        public void EnterMapOrQuestsBtnTween()
        {
            // Swaps visibility so that town shows and map hides. The town tween is played backward
            // only when PreviousScreen equals 3. Coming from any other screen, the button appears
            // at whatever position its tween last left it.
            GameButton_Town.gameObject.SetActive(true);
            GameButton_Map.gameObject.SetActive(false);
            if (ScreenManager.PreviousScreen == 3)
            {
                uTweenPositionTown.PlayBackward();
            }
        }

        /// <summary>
        /// Mirrors GoMap with backward tweens: town hides, map shows, and the layout list returns
        /// unless a forced guide is running.
        /// </summary>
        public void EnterHomeBtnTween()
        {
            GameButton_Town.gameObject.SetActive(false);
            GameButton_Map.gameObject.SetActive(true);
            uTweenPositionMap.PlayBackward();
            uTweenPositionLayoutButton.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide); //新手引导2020101修改 强制引导时不显示地下室按钮
            uTweenPositionLayoutButton.PlayBackward();
        }
        #region Event

        /// <summary>
        /// Advances a running chapter mission guide step before opening the raids window, so the
        /// guide moves on as the window opens.
        /// </summary>
        private void onRaids()
        {
            if (Singleton<GuideManager>.Instance.IsChapterMissionGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }

            WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
        }

        /// <summary>
        /// Runs on a click while raids is disabled. After any guide step, it shows the
        /// function-open tip window 1130, whose button action jumps to game function 1002.
        /// </summary>
        private void onUnableRaids()
        {
            if (Singleton<GuideManager>.Instance.IsChapterMissionGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
            Action action = () =>
            {
                Singleton<JumpManager>.Instance.Jump(eJumpType.gameFunction, 1002, false);
            };
            Window_FunctionOpenTip.Param param = new Window_FunctionOpenTip.Param
            {
                TitleID = "outpost_unlock_title_002",
                InfoID = "outpost_unlock_desc_002",
                BtnID = "insufficient_gems_panel_btn_001",
                IconType = IconType.IconSpriteAtlas,
                Icon = "Ui_main_face_btn_raid",
                action = action,
            };
            WindowManager.ShowWindow(
                1130,
                param
                );
        }

        /// <summary>
        /// Decides which locked-quests tip to show. A current world level above NEWQUEST_OPEN
        /// counts as hard mode. For example, with NEWQUEST_OPEN at 20 and level 15, and with
        /// OpenNewbieQuest on, the newbie quest tip shows and the method returns. Otherwise, the
        /// tip shows the quests level requirement.
        /// </summary>
        private void onUnableQuests()
        {
            var currentLevel = Singleton<WorldMapModel>.Instance.CurLevelId;
            // int.Parse throws if the NEWQUEST_OPEN value is not a valid integer in the given
            // style and culture, so a bad config value stops this handler.
            int newQuest = int.Parse(ConfConstants.Get("NEWQUEST_OPEN").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            bool IsHardMode = currentLevel > newQuest;
            if (Singleton<GuideManager>.Instance.IsChapterMissionGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
            if (!IsHardMode && Singleton<ApplicationModel>.Instance.OpenNewbieQuest)
            {
                WindowManager.ShowWindow(
                    1130, 
                    new Window_FunctionOpenTip.Param
                    {
                        TitleID = "event_quest_title_001", 
                        InfoID = string.Format(LanguageManager.Instance.GetLanguageText("new_quest_UI_1")),
                        IconType = IconType.IconSpriteAtlas,
                        Icon = "Ui_main_face_btn_events",
                    }
                );
                return;
            }
            int gameFunctionOpenNeedLevel = ConfGameFunction.Get("quests").needLevel;
            // This fallback passes the required quests level into the language text, so the tip
            // can show the number to reach.
            WindowManager.ShowWindow(
                1130, 
                new Window_FunctionOpenTip.Param
                {
                    TitleID = "event_quest_title_001",
                    InfoID = string.Format(LanguageManager.Instance.GetLanguageText("quest_mission_unlock_desc_001", gameFunctionOpenNeedLevel)),
                    IconType = IconType.IconSpriteAtlas,
                    Icon = "Ui_main_face_btn_events",
                }
                );
        }

        /// <summary>
        /// Recomputes quests and raids button state from the current models. It is public so
        /// callers can run it whenever the level, quests or raid contest data change.
        /// </summary>
        public void CheckFunctionBtnOpen()
        {
            int currentLevel = Singleton<WorldMapModel>.Instance.CurLevelId;
            int newQuest = int.Parse(ConfConstants.Get("NEWQUEST_OPEN").value, GlobalConstants.styleF, GlobalConstants.cultureF);
            int gameFunctionOpenNeedLevel = ConfGameFunction.Get("quests").needLevel; 
            bool isUnlockMainQuest = PlayerModel.Instance.Level >= gameFunctionOpenNeedLevel;
            // The newbie quest path unlocks only past NEWQUEST_OPEN, and only when both the quest
            // model and the application flag allow it.
            bool isUnlockNoobQuest = currentLevel > newQuest && HotSingleton<QuestMapModel>.Instance.IsNewbieQuestOpen() && Singleton<ApplicationModel>.Instance.OpenNewbieQuest;
            bool anyNewbieCanFight = HotSingleton<QuestMapModel>.Instance.AnyNewbieQuestCanFight();
            // When a newbie quest can be fought, the badge shows main quest points plus one, or
            // just 1 if main quests are locked. If ID 801 then reports a positive count with main
            // quests unlocked, the block below overwrites this. For example, 3 points gives 4
            // here, then 3 below. With 0 points, the 1 remains.
            if (anyNewbieCanFight)
            {
                int questPoint = Singleton<RedDotManager>.Instance.GetPoint(801);
                if (isUnlockMainQuest)
                {
                    QuestsRedDot.RefreshPoint(questPoint + 1);
                }
                else
                {
                    QuestsRedDot.RefreshPoint(1);
                }
                LogUtil.LogInfo(questPoint.ToString());
            }
            bool isActive = isUnlockMainQuest || isUnlockNoobQuest;
            GameButton_Quests.SetButtonEnable(isActive);
            // Locked quests are both disabled and rendered in grayscale, and unlocked quests go
            // back to the default shader.
            ShaderManager.SetEffect(GameButton_Quests.transform, isActive ? ShaderType.Default : ShaderType.GrayScaleEffect);
            
            // Badge visibility and count are only touched when ID 801 has points. With zero
            // points, the badge keeps whatever state Show or the newbie branch above left it in.
            if (Singleton<RedDotManager>.Instance.GetPoint(801) > 0)
            {
                //新手関卡v1.5修正bug-回归新手關卡红点没消失
                QuestsRedDot.gameObject.SetActive(isActive);
                // In newbie-only mode, the count is 1 or 0 depending on whether a newbie quest can
                // be fought, and main quest points are ignored.
                if (isUnlockNoobQuest && !isUnlockMainQuest)
                {
                    if (anyNewbieCanFight)
                    {
                        QuestsRedDot.RefreshPoint(1);
                    }
                    else
                    {
                        QuestsRedDot.RefreshPoint(0);
                    }
                }
                else if(isActive)
                {
                    QuestsRedDot.RefreshPoint(Singleton<RedDotManager>.Instance.GetPoint(801));
                }
                else
                {
                    QuestsRedDot.RefreshPoint(0);
                }
            }

            // Raids is enabled purely by watchtower validity. Its badge is recomputed only when
            // the tournament switch is also on.
            GameButton_Raids.SetButtonEnable(Singleton<WatchtowerModel>.Instance.WatchtowerValid);
            if (Singleton<ApplicationModel>.Instance.TournamentSwitch && Singleton<WatchtowerModel>.Instance.WatchtowerValid)
            {
                // Badge rules for the contest are as follows. Active and not signed up gives 1.
                // Active and signed up gives Unvisited if the defense setup is full, otherwise
                // Small. Doing tasks while signed up with energy left gives 2. Every other case,
                // including null contest data, gives 0.
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null &&
                    HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.BeingActive &&
                    HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp == false)
                {
                    RaidsRedDot.RefreshPoint(1);
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null &&
                         HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.BeingActive &&
                         HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
                {
                    // Contest model 3 uses three defense teams, and all three must exist and be
                    // full for the Unvisited state. Any missing or partial team gives Small.
                    if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
                    {
                        TeamData defTeam1 = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_1);
                        TeamData defTeam2 = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_2);
                        TeamData defTeam3 = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_3);
                        var redVaule = (defTeam1 != null && defTeam2 != null && defTeam3 != null && defTeam1.TeamHeroIsFull() && defTeam2.TeamHeroIsFull() && defTeam3.TeamHeroIsFull()) ? (int) RedDotDataState.Unvisited : (int) RedDotDataState.Small;
                        RaidsRedDot.RefreshPoint(redVaule);
                    }
                    else
                    {
                        TeamData defTeam = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsModel>.Instance.DefTeamID);
                        var redVaule = (defTeam != null && defTeam.TeamHeroIsFull()) ? (int) RedDotDataState.Unvisited : (int) RedDotDataState.Small;
                        RaidsRedDot.RefreshPoint(redVaule);
                    }

                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null &&
                         HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.DoingTask &&
                         HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp &&
                         HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy>0)
                {
                    RaidsRedDot.RefreshPoint(2);

                }
                else
                {
                    RaidsRedDot.RefreshPoint(0);
                }
            }
            // This block uses the same state rules for the balance contest, with early returns in
            // place of else branches. It ends the method, so the returns only skip the remaining
            // balance checks.
            if (HotSingleton<HotApplicationModel>.Instance.BalanceSwitch && Singleton<WatchtowerModel>.Instance.WatchtowerValid)
            {
                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
                    HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.BeingActive &&
                    HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp == false)
                {
                    RaidsBalanceRedDot.RefreshPoint(1);
                    return;
                }

                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
                         HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.BeingActive &&
                         HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
                    {
                        // The balance contest checks a single ban defense team rather than the
                        // contest's defense team IDs.
                        TeamData defTeam = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID);
                        var redVaule = (defTeam != null && defTeam.TeamHeroIsFull()) ? (int) RedDotDataState.Unvisited : (int) RedDotDataState.Small;
                        RaidsBalanceRedDot.RefreshPoint(redVaule);
                        return;
                    }

                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
                         HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == MileagesActivityState.DoingTask &&
                         HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp &&
                         HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy>0)
                {
                    RaidsBalanceRedDot.RefreshPoint(2);
                    return;
                }
                RaidsBalanceRedDot.RefreshPoint(0);
            }
        }

        #endregion

        #region Private Mathod

        /// <summary>
        /// The map effect is allowed only below the new-player level, on the Home screen, and with
        /// the world-enter effect switch on. For example, with a threshold of 10, level 5 on Home
        /// with the switch on gives true, while level 10 gives false.
        /// </summary>
        private void SetCheckMapEffect()
        {
            checkMapEffect = Singleton<WorldMapModel>.Instance.CurLevelId < NEW_PLAYER_MAP_NEED_LEVEL && ScreenManager.CurrentScreen == ScreenID.Home && Singleton<ApplicationModel>.Instance.WorldEnterEffectSwitch;
        }

        /// <summary>
        /// Turns the effect on at most once per Show, because mapEffectIsActive stays true until
        /// Show clears it. The time condition is delegated to MainUIModel with the configured
        /// duration.
        /// </summary>
        private void CheckMapEffectActive()
        {
            if (checkMapEffect && !mapEffectIsActive
                && Singleton<MainUIModel>.Instance.IsMapEffectOverTime(NEW_PLAYER_MAP_NEED_TIME))
            {
                mapEffectGo.SetActive(mapEffectIsActive = true);
            }
        }

        /// <summary>
        /// Polls on every 30th frame to spread out the cost. At 60 frames per second, this runs
        /// twice a second.
        /// </summary>
        public void OnUpdate()
        {
            //Update RedDot Status
            if (Time.frameCount % 30 == 0)
            {
                buttonList.OnUpdate();

                CheckMapEffectActive();
            }
        }

        #endregion

        #region Field

        /// <summary>
        /// Both thresholds default to 0 and are overwritten only by the constructor's config reads.
        /// </summary>
        private int NEW_PLAYER_MAP_NEED_LEVEL = 0;
        private int NEW_PLAYER_MAP_NEED_TIME = 0;
        private GameObject mGameObject;
        private GameButton GameButton_Map;

        private GameButton GameButton_Town;

        private GameButton GameButton_Raids;
        private UTweenPosition uTweenPositionLeftLower;

        private GameButton GameButton_Quests;

        private UTweenPosition uTweenPositionMap;

        private UTweenPosition uTweenPositionTown;

        private UTweenPosition uTweenPositionLayoutButton;

        private GameObject mapEffectGo;
        /// <summary>
        /// Built in the constructor from the quests button object.
        /// </summary>
        private GameButtonQuestScript gameButtonQuestScript; //,UI/Anim/LayoutButtonList/Rect_Quests/GameButton_Quests

        private AllianceTitanBossItemButtonScript Rect_AllianceTitanBoss; //UI/Anim/Rect_Titan

        private MainUI_LeftLowerButtonList buttonList; //UI/LayoutButtonList
        private RedDot QuestsRedDot;
        private RedDot BattlePassGiftRedDot;
        private RedDot BattlePassTwoGiftRedDot;
        private RedDot RaidsRedDot;
        private RedDot RaidsBalanceRedDot;
        /// <summary>
        /// Set by SetCheckMapEffect and read by CheckMapEffectActive. mapEffectIsActive mirrors the
        /// effect object's active state so it is not re-enabled every poll.
        /// </summary>
        private bool checkMapEffect = false;
        private bool mapEffectIsActive = false;

        #endregion


        /// <summary>
        /// Only clears the button list reference. The other fields, listeners and registrations are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            buttonList = null;
        }
    }
}
