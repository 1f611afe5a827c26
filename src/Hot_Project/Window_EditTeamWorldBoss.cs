/*
 * Drives the team-editing screen shown before a world boss (titan) fight. It shows the team's cost
 * and power, the chosen difficulty's buff text, the battle item slots, boss energy and loot
 * tickets, and it starts the fight. OnInit looks up the widgets and wires the buttons once. OnData
 * turns the incoming Data into a WorldBossParam, and OnOpen subscribes to notifications, checks
 * and loads the team, and fills the UI. The fight button saves the team and sends a battle-start
 * request; a later notification preloads battle assets, and on success the battle screen opens.
 * sendFightTime and ScBattleReturn guard against repeated requests, and OnClose removes every
 * listener OnOpen added.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Hot_Project;
using UnityEngine.EventSystems;
using msg;

namespace Hot_Project
{
    /// <summary>
    /// 编辑阵容
    /// </summary>
    public class Window_EditTeamWorldBoss : UIWindow
    {
        #region Get/Set 属性 

    
        /// <summary>
        /// Carries the team id, the difficulty and an opaque Data payload. A copy is handed as Data
        /// to the hero, troop and artifact change windows. The shop's close callback reopens this
        /// window with it.
        /// </summary>
        public struct WorldBossParam
        {
            public int teamId;
            /// <summary>
            /// Read once in OnOpen and then reset to false, so struct copies handed out after
            /// opening carry false.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Values 1 and 2 pick their own title and buff text; any other value gets the
            /// extreme-battle text. Only keys 1 to 3 have a difficulty image.
            /// </summary>
            public int difficulty;
            public object Data;
        }

        #endregion 

        #region 系统函数
        
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        public override bool IsAutoClose
        {
            get { return false; }
        }

        /// <summary>
        /// Back is ignored while the loading cover is up, or within 15 seconds of a fight request.
        /// For example, with a request at 100.0 s, a back press at 110.0 s gives 10 &lt; 15 and
        /// does nothing. OnOpen resets sendFightTime to 0, so the 15-second block only applies to a
        /// real request.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }

            if (Time.realtimeSinceStartup - sendFightTime < 15f)
            {
                return;
            }
            
            OnClickClose();
        }

        protected override void OnInit()
        {
            // The unload table is created before base.OnInit runs, and only when it does not exist
            // yet.
            if (null == m_needUnload)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            base.OnInit();
            // The scroll list gets this window as its owner, so it can reach the window's public
            // handlers and team data.
            scrollSet = new EditTeamWorldBossScrollList(this, FindChildComponent<SuperScrollView.LoopListView2>("ScrollView"));
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            
            //游戏功能按钮
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            // The Rect_Tok object is itself the token button; its icon and texts are looked up
            // with Rect_Tok as parent.
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);
            Text_WorldBossEnergyTime = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_WorldBossEnergyTime", Rect_Tok);
            
            //阵容名称
            Text_TeamInfo = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamInfo");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            // Power and cost labels sit inside their buttons, so each lookup is scoped to the
            // button's GameObject.
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            Image_DefenceIcon = FindChildComponent<Image>("GameButton_DefenseTeam/Image_DefenceIcon");
            Rect_BttleItems = FindChild("Image_Bottom/item_rect/Rect_BttleItems").transform;
            Text_TeamInfo1 = FindChildComponent<TextMeshProUGUI>("Image_Bottom/item_rect/Text_TeamInfo1");

            Text_Fight = FindChildComponent<TextMeshProUGUI>("Text_Fight");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");

            // The fight button holds alternative child states: no-ut, no-ut-free and ut. Rect_Ut
            // is the one toggled as the loading indicator.
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_NoUtFree = FindChild("Rect_NoUt_Free", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Image_FightTok = FindChildComponent<Image>("Image_FightTok", Rect_NoUt);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            Text_LootTicketsNum = FindChildComponent<TextMeshProUGUI>("Text_LootTicketsNum");

            //勇气增幅
            Text_Title = FindChildComponent<TextMeshProUGUI>("Image_DificultyGrade/item_rect/Text_Title");
            Text_Desc = FindChildComponent<TextMeshProUGUI>("Image_DificultyGrade/item_rect/Text_Desc");
            mItemObj = FindChild("Image_Bottom/item_rect");
            mEmptyText = FindChildComponent<TextMeshProUGUI>("Image_Bottom/empty");

            Image_Bottom = FindChild("Image_Bottom");
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            Rect_DificultyGrade = FindChild("Image_DificultyGrade");
            // Fills dicDifficult with Image_1, Image_2 and Image_3 under the difficulty panel. The
            // keys match the difficulty values initItemUI looks up. The ContainsKey guard keeps
            // existing entries if OnInit runs again on the same instance.
            int i = 1;
            int iMax = 4;
            while (i < iMax)
            {
                if (!dicDifficult.ContainsKey(i))
                {
                    dicDifficult[i] = FindChild(string.Format("Image_{0}",i), Rect_DificultyGrade);
                }
                ++i;
            }

            //enable开关
            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            // All handlers hang off onEnableClick of the GameButtons.
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            openPlayerLevel = ConfGameFunction.Get("autowin").needLevel;
            _GameButton_Fight_rect = GameButton_Fight.GetComponent<RectTransform>();

        }
        
        protected override void OnData()
        {
            base.OnData();
            // Records the timestamp of midnight on the current server day. RefreshEnergyTime
            // counts down from it.
            stampDay = CheckServerTime();
            // An EditTeamParamWorldBoss is copied field by field into the struct. Anything else is
            // unboxed as a WorldBossParam directly. A null Data throws NullReferenceException
            // there, and another type throws InvalidCastException.
            if (Data is EditTeamParamWorldBoss)
            {
                EditTeamParamWorldBoss param = (EditTeamParamWorldBoss)Data;
                _worldBossParam = new WorldBossParam
                {
                    teamId = param.teamId,
                    difficulty = param.difficulty,
                    isFillItem = param.isFillItem,
                    Data = param.Data
                };
            }
            else
            {
                _worldBossParam = (WorldBossParam)Data;
            }
            
            // The bottom panel is turned back on every time new data arrives.
            Image_Bottom.SetActive(true);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Subscribed here and removed in OnClose, so the countdown only runs while the window
            // is open.
            RunTimer.Instance.OnUpdate += OnUpdate;
            //注册，触发器
            NotificationManager.Instance.Add("ApplicationCMD_WORLD_BOSS_REFRESH_ENERGY", initTokInfo);
            // Energy-refresh and token-refresh notifications both redraw the energy and ticket
            // display.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", initTokInfo);
            NotificationManager.Instance.Add("ApplicationCMD_BEFORE_BATTLEUT", loadjAssetBeforeBattle);//战斗资源加载开始
            // The world boss battle notification starts asset preloading after the start request
            // has gone out.
            NotificationManager.Instance.Add("ApplicationCMD_WORLD_BOSS_BATTLE", OnLoadAssetWorldBossBattle);
            
            //删除队伍
            NotificationManager.Instance.Add("ApplicationCMD_EDITOE_TEAM_DISCARD", onHandleDisCard);

            currentTeamId = _worldBossParam.teamId;
            //检查队伍数据的有效性
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(currentTeamId);
            if (_worldBossParam.isFillItem)
            {
                // Items are filled first, and then CancelEditTeamOperate runs. Filling on open
                // therefore does not count as an edit that OnClickClose would ask to save.
                Singleton<EditTeamNewModel>.Instance.FillItem(currentTeamId, Int32.MaxValue);
            }

            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            // Cleared so that reopening from a child window with this struct does not refill
            // items.
            _worldBossParam.isFillItem = false;
            
            // Hides the loading cover and Rect_Ut, so a window reopened after a fight attempt
            // starts idle.
            stopUtRotation();
            downloadTip.StopCheck(); // 防止窗体重新打开，又进入之前的显示状态

            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId);
            // GetHeroUseMaxState reads currentTeamData, so it runs once the current team is loaded.
            if(GetHeroUseMaxState())
            {
                Singleton<GuideManager>.Instance.SetAccwiz(1190004);
            }
            // The scroll list is opened only after currentTeamData is loaded, and SetWindowInfo
            // below also reads it.
            scrollSet.OnOpen(currentTeamId);
            
            SetWindowInfo();
            initTokInfo();

            Rect_Ut.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(false);

            // Both guards are reset. A fresh open allows a fight press at once, and the timeout
            // from an earlier OnFight sees ScBattleReturn false and does nothing.
            sendFightTime = 0f;
            ScBattleReturn = false;

            // If a battle is already running, this window's GameObject is found by its scene path
            // and deactivated, and the world boss battle window is hidden.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                GameObject window = GameObject.Find("Canvas/UIRoot/WindowLayer/Window_EditTeamWorldBoss(Clone)");
                if(window != null && window.activeInHierarchy)
                {
                    window.SetActive(false);
                }
                
                WindowManager.HideWindow(WindowID.WindowID_DuplicateWorldBossBattle);
            }
        }
        void OnUpdate()
        {
            // Runs the refresh on one frame in fifteen, about four times a second at 60 fps.
            if (Time.frameCount % 15 != 0)
            {
                return;
            }
            RefreshTime();
        }

        /// <summary>
        /// Computes the seconds left until the next day boundary from stampDay. If stampDay lies
        /// ahead, the result is the plain difference. Otherwise one day minus the time already
        /// passed: with now = stampDay + 3600 this gives 86400 - 3600 = 82800, about 23 hours.
        /// </summary>
        private void RefreshEnergyTime()
        {
            int surTimes = 0; 
            if (stampDay > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp)
            {
                surTimes = stampDay - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            }
            else
            {
                surTimes = daySeconds - (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - stampDay);
            }
            Text_WorldBossEnergyTime.text = TimeHelper.ToTimeText4(surTimes);
            // The energy label is refreshed only while the remaining time is not negative.
            if (surTimes >= 0)
            {
                Text_TokNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy.ToString();
            
                // When the countdown hits exactly 0, the configured INIT_TOKEN_MYTHIC_TITAN amount
                // is added to the local energy. stampDay is then moved to the new server day.
                // int.Parse throws if that config value is not an integer.
                if (surTimes == 0)
                {
                    int time = int.Parse(ConfConstants.Get("INIT_TOKEN_MYTHIC_TITAN").value);
                    HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy += time;
                    stampDay = CheckServerTime();
                }
            }
                
        }
        private void RefreshTime()
        {
            // Does nothing while no world boss info is loaded.
            if (null != HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo)
            {
                // EndTime is in milliseconds, so it is divided by 1000 before subtracting the
                // second-based current timestamp.
                int leftTime = (int) (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.EndTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // The energy countdown shows only with no energy left and at least a full day of
                // the event remaining. For example, 90000 s left gives 90000 >= 86400, so the
                // countdown shows. With 80000 s left the label is cleared.
                if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy <=0 && leftTime>= daySeconds)
                {
                    RefreshEnergyTime();
                    return;
                }

                Text_WorldBossEnergyTime.text = string.Empty;
            }
        }
        
        public int CheckServerTime()
        {
            // Only year, month and day are kept, so the result is midnight of the server date. It
            // is converted through its string form by TimeHelper.
            DateTime nextTime = new DateTime(Singleton<PlayerInfoModel>.Instance.ServerTime.Year, Singleton<PlayerInfoModel>.Instance.ServerTime.Month, Singleton<PlayerInfoModel>.Instance.ServerTime.Day);

            return (int)TimeHelper.StringDataTimeToTimestamp(nextTime.ToString());
        }


        public bool GetHeroUseMaxState()
        {
            // If the config value does not parse, TryParse leaves maxTimes at 0. The threshold
            // becomes -1, and any hero in the team then matches.
            int maxTimes = 0;
            int.TryParse(ConfConstants.Get("MYTHIC_TITAN_HERO_FATIGUE_GUIDE").value, out maxTimes);
            if (null != currentTeamData)
            {
                // Checks team positions 1 to 5 and returns true at the first hero whose use count
                // reaches maxTimes - 1. With maxTimes = 5, a hero used 4 times triggers it.
                for (int i = 1; i < 6; ++i)
                {
                    HeroData hero = currentTeamData.GetHeroData(i);
                    if (null != hero)
                    {
                       var times = HotSingleton<WorldBossModel>.Instance.GetHeroUseTimes(hero.ID);
                       if (times >= (maxTimes - 1))
                       {
                           return true;
                       }
                    }
                }
            }

            return false;
        }
        
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                // The drift-screen helper is added to the view root only if missing, then asked to
                // update.
                var helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null) helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                helper.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            RunTimer.Instance.OnUpdate -= OnUpdate;

            // Stopping the check here keeps the download tip from staying in an update state after
            // the window is hidden.
            downloadTip.StopCheck();    // 主动通知停止检查资源，预防窗体隐藏后，不再进入更新状态

            //解除注册，触发器
            NotificationManager.Instance.Remove("ApplicationCMD_WORLD_BOSS_REFRESH_ENERGY", initTokInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", initTokInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_BEFORE_BATTLEUT", loadjAssetBeforeBattle);//战斗资源加载开始
            // Also drops the close listener that the save-confirm path of OnClickClose may have
            // added. A pending save result therefore cannot close the window later.
            NotificationManager.Instance.Remove("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
            //删除队伍
            NotificationManager.Instance.Remove("ApplicationCMD_EDITOE_TEAM_DISCARD", onHandleDisCard);
            NotificationManager.Instance.Remove("ApplicationCMD_WORLD_BOSS_BATTLE", OnLoadAssetWorldBossBattle);
            
            // Notifies listeners with false on the screen-active channel before the window's
            // resources are cleared.
            NotificationManager.Instance.Notify("ApplicationCMD_SET_SCREEN_ACTIVE",false);
            base.OnCloseClearRes();
        }

        private void onHandleDisCard()
        {
            // A discarded team closes the window along the same path as the close button.
            CloseWindow();
        }

        #endregion

        #region 用户事件

        /// <summary>
        /// 初始化所有界面
        /// </summary>
        public void SetWindowInfo()
        {
            // needToken is fixed at 1, and isEnough is true here, so the cost text starts in the
            // green color. initTokInfo, called after this in OnOpen, recolors it from the real
            // energy.
            Text_Fight.gameObject.SetActive(false);
            needToken = 1;
            bool isEnough = true;
            Text_NeedFightTok.text = string.Format("{0}", needToken);
            Text_NeedFightTok.color = isEnough ? c1 : c2;

            ShowItemEmpty();
            
            int cost = 0;
            int power = 0;
            // Cost and power come out of the team data through out parameters. Both stay 0 if the
            // call does not set them.
            currentTeamData.GetTeamCostAndPower(out cost,out power);
            ConfHuman hum = ConfHuman.Get(PlayerModel.Instance.Level);
            // If the player's level has no ConfHuman entry, the cost label keeps its previous text
            // while power is still updated.
            if (null != hum)
            {
                hum = ConfHuman.Get(PlayerModel.Instance.Level);
                Text_TeamCost.text = string.Format("{0}/{1}", cost, hum.teamCost);
            }
            Text_TeamPower.text = power.ToString();

            // Text_TeamInfo gets the localized mode title, and Text_TeamInfo1 in the bottom panel
            // gets the team's own name.
            Text_TeamInfo.text =
                LanguageManager.Instance.GetLanguageText("mythic_titan_team_name");
            Text_TeamInfo1.text = currentTeamData.TeamName;

            initItemUI();
            // Item and difficulty widgets are rebuilt first, then the scroll list refreshes its
            // own rows.
            scrollSet.SetWindowInfo();
        }

        private void ShowItemEmpty()
        {
            // The item block is shown and the empty text hidden. The empty text still receives its
            // localized string.
            mItemObj.SetActive(true);
            mEmptyText.gameObject.SetActive(false);
            mEmptyText.text =
                LanguageManager.Instance.GetLanguageText("special_team_no_battle_item_desc_001");
        }

        /// <summary>
        /// 初始化体力信息
        /// </summary>
        void initTokInfo()
        {
            // Energy comes from the world boss main info. A missing loot-ticket entry in ItemModel
            // counts as 0 tickets.
            Text_TokNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy.ToString();
            int token;
            if (ItemModel.Instance.ContainsKey(AppConst.LootTickets))
            {
                token = ItemModel.Instance.GetDataByKey(AppConst.LootTickets).Num;
            }
            else
            {
                token = 0;
            }
            Text_LootTicketsNum.text = token.ToString();
            // More than 0 tickets shows the count in green (c1); 0 shows it in grey (c3).
            if (token > 0)
            {
                Text_LootTicketsNum.text = token.ToString();
                Text_LootTicketsNum.color = c1;
            }
            else
            {
                Text_LootTicketsNum.color = c3;
            }
           
            // The plain number set above is replaced by the localized string formatted with the
            // ticket count. Only the color chosen above carries over.
            Text_LootTicketsNum.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_14", token);

            int fightToken = 1;
            // One energy is needed per fight. With energy 0 the cost text turns red (c2), and with
            // 1 or more it is green.
            bool isEnough = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy >=
                             fightToken;
            Text_Fight.gameObject.SetActive(false);
            Text_NeedFightTok.text = string.Format("{0}", fightToken);
            Text_NeedFightTok.color = isEnough ? c1 : c2;
        }

       
        void initItemUI()
        {
            // Old slot objects are destroyed right away, so rebuilding on each SetWindowInfo does
            // not stack duplicate slots.
            UnityUtil.ClearChildrenImmediate(Rect_BttleItems);
            // Every difficulty image is hidden first. Then only the one for the current difficulty
            // is shown, if its key exists.
            foreach (var v in dicDifficult)
            {
                v.Value.SetActive(false);
            }

            if (dicDifficult.ContainsKey(_worldBossParam.difficulty))
            {
                dicDifficult[_worldBossParam.difficulty].SetActive(true);
            }

            string t = string.Empty;
            if (_worldBossParam.difficulty == 1)
            {
                t = LanguageManager.Instance.GetLanguageText("mythic_titan_cautious_battle");
            }
            else if (_worldBossParam.difficulty == 2)
            {
                t = LanguageManager.Instance.GetLanguageText("mythic_titan_brave_battle");
            }
            else
            {
                t = LanguageManager.Instance.GetLanguageText("mythic_titan_extreme_battle");
            }

            Text_Title.text = t;

           // If the difficulty data is not loaded, Text_Desc keeps whatever text it had before.
           var diff = HotSingleton<WorldBossModel>.Instance.TitanDifficultie;
            if (null !=diff)
            {
                switch (_worldBossParam.difficulty)
                {
                    // Difficulty 1 uses a fixed hero-buff line plus the titan buff with
                    // diff.titan.
                    case 1:
                        Text_Desc.text =
                            LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_01") + "\n" +
                            string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"),
                                string.Format("{0}", diff.titan));
                        break;
                    // Difficulty 2 shows "+heros" in the hero-buff line and keeps the titan buff
                    // with diff.titan.
                    case 2:
                        Text_Desc.text = string.Format(
                                             LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"),
                                             string.Format("+{0}", diff.heros)) + "\n" +
                                         string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_buff_01"),
                                             string.Format("{0}", diff.titan));
                        break;
                    // Any other difficulty shows "+heros" with a fixed second line and no titan
                    // value.
                    default:
                        Text_Desc.text = string.Format(
                                             LanguageManager.Instance.GetLanguageText("mythic_titan_hero_buff_02"),
                                             string.Format("+{0}", diff.heros)) + "\n" +
                                         LanguageManager.Instance.GetLanguageText("mythic_titan_buff_02");
                        break;
                }
            }
            
            // Builds one slot per team tag. Slots past the end of the team's item list get null
            // data and show as empty. With two items, slots 0 and 1 get data and later slots get
            // null.
            int len = HotConstValue.TEAM_TAG_COUNT;
            int listCount = currentTeamData.itemList.Count;
            for (int i = 0; i < len; i++)
            {
                ItemData itemData;
                if (listCount > i)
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

        public void OnClickHero(int position)
        {
            // teamId is synced first, so the struct copy sent as Data names the team being edited.
            _worldBossParam.teamId = currentTeamId;
            
            // EditTeamWindow = Id tells the change window which edit window opened it.
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param
            {
                TeamID = currentTeamId,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _worldBossParam
            });
        }

        public void OnClickTeamTroop(int position)
        {
            _worldBossParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param
            {
                TeamID = currentTeamId,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _worldBossParam
            });
            // An active guide is moved forward after the troop window opens.
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
            
        }

        public void OnClickTeamArtifact(int position)
        {
            _worldBossParam.teamId = currentTeamId;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param
            {
                TeamID = currentTeamId,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _worldBossParam
            });
        }
        

        private void onClickItem()
        {
            _worldBossParam.teamId = currentTeamId;

            // The item-change window opens through WindowMemoryManager. The world boss battle
            // window id and the current parameter go along with it.
            WindowMemoryManager.ShowWindow(WindowID.WindowID_DuplicateWorldBossBattle, _worldBossParam,
                                                      WindowID.WindowID_EditTeamChange_Item, new Window_ChangeItemForEditTeam_New.Param()
                                                      {
                                                          TeamID = currentTeamId,
                                                      }
                                                      );
        }

        private void OnClickClose()
        {
            // Without pending edits the window just closes. With edits, a dialog offers to discard
            // or save.
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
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
                        // Saving an empty team is refused. CheckDefendTeamIsEmpty shows its own
                        // dialog in that case.
                        if (CheckDefendTeamIsEmpty())
                        {
                            return;
                        }
                        // The window closes only when the save result raises
                        // ApplicationCMD_EDITTEAM_CLOSE_UI. The listener is added before the save
                        // request so that notification is not missed.
                        NotificationManager.Instance.Add("ApplicationCMD_EDITTEAM_CLOSE_UI", CloseWindow);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.SaveDefenseTeam
                });
            }
            else
            {
                CloseWindow();
            }
        }

        void FightHideWindow()
        {
            // Unlike CloseWindow, this does not show the duplicate window, because the battle
            // screen opens right after.
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowManager.HideWindow(WindowID.WindowID_DuplicateWorldBossBattle);
            
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        private void CloseWindow()
        {
            // Hides the dialog and the world boss battle window, returns to the duplicate window
            // and deletes the temporary edit data.
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowManager.HideWindow(WindowID.WindowID_DuplicateWorldBossBattle);
            WindowManager.ShowWindow(WindowID.WindowID_Duplicate);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        void onHandleClickFight()
        {
            // Blocks a new request within 15 seconds of the last one, or while a relogin update is
            // pending. sendFightTime > 0 lets the first press after opening through. With a
            // request at 200.0 s, a press at 210.0 s is ignored and one at 215.1 s goes on.
            if ((sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            
            // Without energy the ticket window opens instead of a fight.
            if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy < 1)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TitanTicketApplicationForm);
                return;
            }
            
            // An empty team gets the empty-team dialog. Otherwise OnFight runs its own checks.
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID =
                            LanguageManager.Instance.GetLanguageText(
                                "team_empty_panel_title_001"),
                        InfoID =
                            LanguageManager.Instance.GetLanguageText(
                                "team_empty_panel_desc_001"),
                        OKID =
                            LanguageManager.Instance.GetLanguageText(
                                "UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.TheHumanResourcesTeamIsEmpty
                    });
            }
            else
            {
                {
                    OnFight();
                }
            }
        }
        
        private int GetBossEnergyItemNum()
        {
            // Returns how many of the energy item the player holds, or 0 when ItemModel has no
            // entry.
            int itemNum = 0;
            
            var itemdata =  ItemModel.Instance.GetDataByKey(BossEnergyItemId);
            if(itemdata != null)
            {
                itemNum = itemdata.Num;
            }
            
            return itemNum;
        }
        
        private void backAc()
        {
            // Opens the gem shop. Its close callback reopens this window with the current
            // parameter.
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_EditTeamWorldBoss, _worldBossParam);
                }
            });
        }

        void buyHeroBagNum()
        {
            HotNet.Send(new HotMsg.CSBuyHeroBag());
        }
        
        void OnFight()
        {
            // The relogin check is repeated because OnFight can also be reached without
            // onHandleClickFight.
            if (HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                return;
            }
            // Stops on an empty team or when the boss is not open. Only the closed-boss case shows
            // the error tip here; the empty case has already shown a dialog.
            if (CheckDefendTeamIsEmpty() || (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.CurWorldBossState != WorldBossState.Open))
            {
                if ((HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.CurWorldBossState != WorldBossState.Open))
                {
                    TipManager.Instance.ShowErrorTip("titan_active_open_txt");
                }

                return;
            }
            
            // The loading indicator and cover stay up while the server handles the start request.
            Rect_Ut.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            // ScBattleReturn stays true until a load notification clears it. If no notification
            // arrives before the timeout of 15, the timeout takes the cover down again.
            ScBattleReturn = true;
            
            SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    ShowOneFightButton();
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15);
            
            // Items are filled and the team saved before the start request, so the server fights
            // with the saved team.
            Singleton<EditTeamNewModel>.Instance.FillItem(currentTeamId, Int32.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(false);
            ScreenManager.HideScreen(2);

            if (WindowManager.IsActive(WindowID.WindowID_Duplicate_WorldBossTitan))
            {
                WindowManager.HideWindow(WindowID.WindowID_Duplicate_WorldBossTitan);
            }
            
            // The start request carries the chosen difficulty. sendFightTime is stamped only after
            // sending, which starts the 15-second block.
            HotSingleton<WorldBossModel>.Instance.CSWorldBossBattleStart(_worldBossParam.difficulty);
            sendFightTime = Time.realtimeSinceStartup;
        }

        private bool CheckDefendTeamIsEmpty()
        {
            // Reads the team again from the model instead of using currentTeamData.
            if (Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId).TeamHeroIsEmpty())
            {
                // Any open confirm dialog is hidden first, so the empty-team dialog replaces it.
                WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
                    new Window_TwiceNotarizeScript.Param()
                    {
                        OK = null,
                        TitleID =
                            LanguageManager.Instance.GetLanguageText(
                                "team_empty_panel_title_001"),
                        InfoID =
                            LanguageManager.Instance.GetLanguageText(
                                "team_empty_panel_desc_001"),
                        OKID =
                            LanguageManager.Instance.GetLanguageText(
                                "UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.TheHumanResourcesTeamIsEmpty
                    });
                return true;
            }
            return false;
        }
        #endregion


        #region 其他函数
        
        
        void onHandleTeamPower()
        {
            // Shows a tip explaining team power at a fixed position above the power label.
            TipManager.Instance.ShowBigCommonTip(
                "ui_tips_title_TeamPower",
                "ui_tips_content_TeamPower",
                new Vector2(-213f, 729f));
        }

        void onHandleTeamCost()
        {
            // Shows the team-cost tip at its own fixed position above the cost label.
            TipManager.Instance.ShowBigCommonTip(
                "ui_tips_title_TeamCost",
                "ui_tips_content_TeamCost",
                new Vector2(216f, 729f));
        }

        void onHandleClickToken()
        {
        }

        
        /// <summary>
        /// 请求资源中
        /// </summary>
        void startUtRotation(float value, int failCount)
        {
            // Progress callback from BattlePreLoadRes. Any failure count sends it to
            // LoadFailHandle; otherwise the loading indicator and cover are kept visible. value is
            // not read.
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
            }
            else
            {
                Rect_Ut.SetActive(true);            
                GameButton_BeforBattleBG.gameObject.SetActive(true);
            }
        }
        
        private void stopUtRotation()
        {
            // Takes the loading indicator and cover down. OnOpen, LoadFailHandle and the failure
            // path share it.
            Rect_Ut.SetActive(false);
            ShowOneFightButton();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示按钮
        /// </summary>
        private void ShowOneFightButton()
        {
        }

        void downloadProgress(int loadedCount, int sumCount)
        {
            // A total of 0 means nothing to download, so no tip appears. At 0 of 12 the tip
            // starts; at 5 of 12 only the progress updates.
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
        /// 战斗资源加载开始
        /// </summary>
        void loadjAssetBeforeBattle()
        {
            // A test flag opens the PVE test window instead of loading.
            if (GameConfigManager.Instance.FightPveTest)
            {
                WindowManager.ShowWindow(WindowID.WindowID_FightPveTest);
            }
            else
            {
                // Clearing ScBattleReturn keeps the OnFight timeout from removing the cover during
                // loading. Assets load for the last PVE attack team and the stage level from the
                // battle server model.
                ScBattleReturn = false;
                GameButton_BeforBattleBG.gameObject.SetActive(true);
                BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, 
                    HotSingleton<BattleServerModel>.Instance.dStageLevelBattle.levelId,
                    startUtRotation, downloadProgress, handleOnLoadAssetFinished);
            }
        }

        /// <summary>
        /// 战斗资源加载结束
        /// </summary>
        /// <param name="isSucceed"></param>
        void handleOnLoadAssetFinished(bool isSucceed)
        {
            // On failure, loading stops and the fail handler runs; no screen change happens.
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }
            
            // Collects garbage, then waits two frames before hiding the UI face and opening the
            // battle screen as a stage-level battle. An active guide moves on afterwards.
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
        
        private void OnLoadAssetWorldBossBattle(object value)
        {
            // Nothing happens when there is no active world boss info.
            var actInfo = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh();
            if(actInfo!=null)
            {
                var diff = HotSingleton<WorldBossModel>.Instance.TitanDifficultie;
                if (diff != null)
                {
                    // The difficulty's watcher model is added as an extra resource, so it is
                    // loaded with the battle assets.
                    List<string> res = new List<string>();
                    res.Add(diff.watcherModel);
                    BattlePreLoadRes.AttachedRes(res);
                }

                // Loads assets for the active info's team and battle data. The cover is shown, and
                // ScBattleReturn is cleared so the OnFight timeout leaves it alone.
                BattlePreLoadRes.preLoadRes(HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh().teamId,actInfo.battleData, startUtRotation, downloadProgress, OnLoadAssetWorldBossBattleFinished);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
                ScBattleReturn = false;
            }
        }
        
        private void OnLoadAssetWorldBossBattleFinished(bool isSucceed)
        {
            // A failed load takes the cover down and shows the connection tip, leaving the window
            // open.
            if (!isSucceed)
            {
                LoadFailHandle();
                return;
            }
            
            System.GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                // The edit dialogs are hidden and the edit data deleted before the battle screen
                // opens with the titan level id as a world boss battle.
                FightHideWindow();
                ScreenManager.ShowScreen(ScreenID.Battle,
                                         ToolFuncs.HashMap("Data", HotSingleton<BattleServerModel>.Instance.WorldBossTitanLevelId,
                                                           "battleType", (int)BattleLogic.BattleType.WORLDBOSS_BATTLE));
            });
        }
        
        private void OnQuestBattle(object value)
        {
            HotMsg.DBattleResult args = value as HotMsg.DBattleResult;
            if (null != args)
            {
                // The level id is kept in a field, because the finish callback receives only a
                // success flag.
                m_QuestBattleLevelId = args.levelId;
                
                BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, 
                    m_QuestBattleLevelId,
                    startUtRotation, downloadProgress, OnLoadAssetQuestBattleFinished);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
                ScBattleReturn = false;
            }
        }
        
        /// <summary>
        /// 新手关卡加载结束
        /// </summary>
        private void OnNewbieQuestBattle(object value)
        {
            // Same flow as OnQuestBattle, but it finishes into a newbie battle.
            HotMsg.DBattleResult args = value as HotMsg.DBattleResult;
            if (null != args)
            {
                m_QuestBattleLevelId = args.levelId;
                
                BattlePreLoadRes.preLoadRes(Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId, 
                    m_QuestBattleLevelId,
                    startUtRotation, downloadProgress, OnLoadAssetNewbieQuestBattleFinished);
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
                
                // The battle screen opens with the stored level id as a newbie battle.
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
                // The stored level id opens the battle screen as a quest activity level.
                ScreenManager.ShowScreen(ScreenID.Battle,
                    ToolFuncs.HashMap("Data", m_QuestBattleLevelId,
                        "battleType", (int)BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL));
            });
        }

        /// <summary>
        /// 加载战斗界面失败的处理
        /// </summary>
        private void LoadFailHandle()
        {
            // Any load failure stops loading, takes the loading cover down and shows the
            // connection tip.
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        //更改队伍名字
        void ChangeTeamName(string value)
        {
            // Without loaded team data nothing changes. Otherwise the model and both name labels
            // update together.
            if (currentTeamData != null)
            {
                Singleton<EditTeamNewModel>.Instance.SetTeamName(currentTeamData.teamId, value);
                Text_TeamInfo.text = value;
                Text_TeamInfo1.text = value;
            }
        }
        
        #endregion
        #region 字段
        
        private EditTeamWorldBossScrollList scrollSet;
        private GameButton GameButton_BeforBattleBG;
        private GameObject Rect_NoUt;
        private GameObject Rect_NoUtFree;
        private GameObject Rect_Ut;
        
        private GameObject Rect_DificultyGrade;
        
        private GameButton GameButton_Close;
        
        //游戏功能按钮
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;
        private TextMeshProUGUI Text_WorldBossEnergyTime;
        
        private TextMeshProUGUI Text_TeamInfo;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;

        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Desc;

        private Image Image_DefenceIcon;

        private Transform Rect_BttleItems;

        private TextMeshProUGUI Text_TeamInfo1;

        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;

        private GameObject Image_Bottom;

        //Bottom
        private Image Image_FightTok;
        private TextMeshProUGUI Text_NeedFightTok;
        private TextMeshProUGUI Text_LootTicketsNum;
        private TextMeshProUGUI Text_Fight;
        private GameButton GameButton_Fight;

        private WindowDownloadTip downloadTip;

        /// <summary>
        /// Updated by OnData and synced with currentTeamId before each child window opens.
        /// </summary>
        private WorldBossParam _worldBossParam;

        //解锁等级
        int openPlayerLevel;

        //道具
        private GameObject mItemObj;

        private TextMeshProUGUI mEmptyText;

        public int currentTeamId;

        /// <summary>
        /// Set in OnOpen from the model's show data. SetWindowInfo, initItemUI and
        /// onHandleClickFight read it without a null check.
        /// </summary>
        public TeamData currentTeamData;

        private int needToken;

        /// <summary>
        /// Keys 1 to 3 map difficulty values to their image objects under the difficulty panel.
        /// </summary>
        private Dictionary<int, GameObject> dicDifficult = new Dictionary<int, GameObject>();
        
        /// <summary>
        /// 86400 seconds, the length of one day used by both countdown checks.
        /// </summary>
        private int daySeconds = 24 * 60 * 60;
        
        /// <summary>
        /// realtimeSinceStartup when the last start request was sent. 0 means no request since the
        /// window opened.
        /// </summary>
        private float sendFightTime;
        
        /// <summary>
        /// True from sending the start request until a load notification arrives. The OnFight
        /// timeout reads it to decide whether to drop the cover.
        /// </summary>
        public bool ScBattleReturn;

        /// <summary>
        /// Server-day midnight timestamp, set in OnData and moved forward when the energy countdown
        /// hits 0.
        /// </summary>
        private int stampDay;

        //颜色
        private Color c1 = new Color32(173, 255, 49, 255);
        /// <summary>
        /// Red, used when energy is below the fight cost.
        /// </summary>
        private Color c2 = new Color32(246, 83, 86, 255);
        /// <summary>
        /// Grey, used for a loot-ticket count of 0.
        /// </summary>
        private Color c3 = new Color32(155, 155, 155, 255);
        private RectTransform _GameButton_Fight_rect;

        //体力药水道具Id
        private int BossEnergyItemId = 4003;
        
        /// <summary>
        /// Level id shared between the quest and newbie load starts and their finish callbacks.
        /// </summary>
        private int m_QuestBattleLevelId;

        #endregion

    }
}
