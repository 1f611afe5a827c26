/*
 * Runs the pre-battle team screen for a champion fight. OnData turns the incoming data into a
 * ChampionParam. OnOpen rebuilds five hero/troop/artifact rows and four item slots from the team
 * model. The fight button passes through a chain of checks before OnFight saves the team and calls
 * the caller's send callback. When the "ApplicationCMD_QUEST_BATTLE" notification arrives,
 * OnBattleReady preloads battle resources: on success OnBeforeBattle runs two frames later, and on
 * failure the load stops and the fight button is restored. sendFightTime and ScBattleReturn share
 * a 15-second guard used by the back key, the fight button and the loading timeout.
 */
using HotMsg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class Window_EditTeamByChampion : UIWindow
	{
        /// <summary>
        /// Settings for one fight, supplied by the caller. A boxed ChampionParam is also accepted
        /// directly as window data, and _championParam is passed as data when the item picker or
        /// shop path shows this window again.
        /// </summary>
        public struct ChampionParam
        {
            public int CombatLevelsID;
            public int teamId;
            /// <summary>
            /// Never read here; it is only forwarded to the hero, troop, artifact and item pickers.
            /// </summary>
            public int specialAttackSn;
            /// <summary>
            /// PVE energy cost, compared against PlayerModel.PveEnergy in both RefreshTokenInfo and
            /// onHandleClickFight.
            /// </summary>
            public int needToken;
            /// <summary>
            /// When true, OnOpen fills the team's items and then clears the flag on this window's
            /// copy of the struct.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Called at the end of OnFight, after the team has been filled and saved.
            /// </summary>
            public Action OnSendFight;
            /// <summary>
            /// Called two frames after the battle resources report a successful load.
            /// </summary>
            public Action OnBeforeBattle;
            /// <summary>
            /// Formatted into the condition text in OnOpen.
            /// </summary>
            public int EnemyPowerNum;
        }

        /// <summary>
        /// While this background is active, OnBack ignores the back key; it is shown during fight
        /// preparation and hidden by stopUtRotation.
        /// </summary>
        private GameButton GameButton_BeforBattleBG;
        private GameButton GameButton_Close;

        //体力
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;

        //信息
        private TextMeshProUGUI Text_TeamTitle;
        private TextMeshProUGUI Text_TeamName;
        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;

        //英雄
        public Transform HeroTroopGroup;

        //限制
        public GameButton GameButton_Desc;
        private TextMeshProUGUI Text_DescText;

        //道具
        private Transform BttleItemGroup;
        private GameObject RectItemObj;
        private GameObject ItemEmptyObj;

        //底部
        private GameButton GameButton_Fight;
        private GameButton GameButton_Apply;
        private GameObject Rect_NoUt;
        private GameObject Rect_Ut;
        private TextMeshProUGUI Text_NeedFightTok;
        private GameObject FillTokObj;

        /// <summary>
        /// Held as a struct, so changes such as clearing isFillItem affect only this field and not
        /// the object passed as Data.
        /// </summary>
        ChampionParam _championParam;
        private WindowDownloadTip downloadTip;

        /// <summary>
        /// Team read in OnOpen; drives the slot rows and the empty-team check in
        /// onHandleClickFight.
        /// </summary>
        TeamData currentTeamData;
        /// <summary>
        /// Set to realtimeSinceStartup when OnFight finishes and reset to 0 in OnOpen; 0 means no
        /// fight has been sent since the window opened.
        /// </summary>
        float sendFightTime;

        /// <summary>
        /// Set to true by OnFight and false by OnBattleReady; if it is still true when OnFight's
        /// 15-second timeout fires, the idle button is restored.
        /// </summary>
        public bool ScBattleReturn;

        /// <summary>
        /// Finds child objects by their paths in the window hierarchy and wires the button
        /// listeners; GameButton_Apply and the background get no listener.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            GameButton_BeforBattleBG = FindChildComponent<GameButton>($"GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>($"Rect_Top/GameButton_Close");

            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>(); ;
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>($"Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>($"Rect_TeamInfo/Text_TeamName");
            GameButton_TeamPower = FindChildComponent<GameButton>($"Rect_TeamInfo/Image_LeftBg");
            // Power and cost texts are searched under their buttons' objects, so those buttons
            // must be found first.
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>($"Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>($"Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>($"Text_TeamCost", GameButton_TeamCost.gameObject);

			GameButton_Desc = FindChildComponent<GameButton>($"Rect_Condition");
			Text_DescText = FindChildComponent<TextMeshProUGUI>($"Rect_Condition/content");

			HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            GameButton_Apply = FindChildComponent<GameButton>($"GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>($"GameButton_Fight");
            // Both states sit under the fight button: Rect_NoUt holds the energy cost and Rect_Ut
            // is the loading state that OnFight switches on.
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            FillTokObj = FindChild("FillTok");
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
        }

        /// <summary>
        /// The unbox in the else branch throws for any data that is neither type; null data fails
        /// there as well.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            if (Data is EditTeamParamByChampion)
            {
                var param = (EditTeamParamByChampion)Data;
                _championParam = new ChampionParam
                {
                    CombatLevelsID = param.CombatLevelsID,
                    teamId = param.teamId,
                    specialAttackSn = param.specialAttackSn,

                    OnSendFight = param.OnSendFight,
                    OnBeforeBattle = param.OnBeforeBattle,
                    needToken = param.needToken,
                    isFillItem = param.isFillItem,
                    EnemyPowerNum = param.EnemyPowerNum,
                };


            }
            else
            {
                // This branch handles the data passed when OpenShop's close callback shows this
                // window again with _championParam.
                _championParam = (ChampionParam)Data;
            }
        }

        protected override bool IsFullScreen => true;

        public override bool IsAutoClose => false;

        protected override void OnOpen()
        {
            base.OnOpen();

            // Both handlers are removed in OnClose, so they run only while the window is open.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);

            // Puts the fight button back to idle and hides the blocking background, since OnFight
            // may have left them active before a reopen.
            stopUtRotation();
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);

            // These model updates run before GetShowTeamData, so the team that is displayed
            // already reflects them.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_championParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            if (_championParam.isFillItem)
            {
                _championParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(_championParam.teamId, int.MaxValue);
            }

            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_championParam.teamId);

            Text_DescText.text = LanguageManager.Instance.GetLanguageText("team_func_summon_rank_txt", _championParam.EnemyPowerNum);
            Text_TeamName.text = LanguageManager.Instance.GetLanguageText("alliance_war_attack_team_btn");

            int teamCost = 0, teamPower = 0;
            currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
            // Shows team cost against the cap for the player's level, for example a cost of 12
            // with a cap of 20 gives "12/20".
            Text_TeamCost.text = $"{teamCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}";
            Text_TeamPower.text = teamPower.ToString();
            GameButton_Apply.gameObject.SetActive(false);

            RefreshTokenInfo();

            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            // Positions are 1-based (1 to 5). Each row gets the hero, troop and artifact at that
            // position, and every click callback receives the position.
            for (int i = 1; i <= 5; i++)
            {
                var go = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                go.gameObject.SetActive(true);

                HeroData h = currentTeamData.GetHeroData(i);
                TroopData t = currentTeamData.GetTroopData(i);
                ArtifactData a = currentTeamData.GetArtifactData(i);

                go.initUI(h, t, a,
                    (position) => OnClickHero(position),
                    (position) => OnClickTeamTroop(position),
                    (position) => OnClickTeamArtifact(position),
                    ShowHeroAndSoldierType.Both, i);
            }

            //已装备
            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);
            UnityUtil.ClearChildrenImmediate(BttleItemGroup);

            var itemCount = currentTeamData.itemList.Count;
            // There are always four slots. Slots at index itemList.Count or above get null data;
            // with two items, slots 0 and 1 get data and slots 2 and 3 get null.
            for (int i = 0; i < 4; i++)
            {
                var go = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                go.gameObject.SetActive(true);

                ItemData data = null;
                if (i < itemCount)
                {
                    data = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }

                go.InitUI(i, data, () => OnClickItem());
            }

            // Clears the 15-second guard and the pending-return flag for a fresh open.
            sendFightTime = 0;
            ScBattleReturn = false;

            //日志战斗引导-打开战斗准备
            Singleton<GuideManager>.Instance.SetAccwiz(1140001, null);
        }

        /// <summary>
        /// Also runs on "ApplicationCMD_REFRESH_TOKEN". Shows current/max energy and picks one of
        /// two colors for the cost, depending on whether the current energy covers it.
        /// </summary>
        private void RefreshTokenInfo()
        {
            Text_TokNum.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";

            FillTokObj.SetActive(false);
            Text_NeedFightTok.text = $"{_championParam.needToken}";
            Text_NeedFightTok.color = PlayerModel.Instance.PveEnergy >= _championParam.needToken ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);

            // The fill hint appears only when energy is short and the player holds at least one
            // item 4001; when energy is enough it stays hidden because it was deactivated above.
            int counrt = 0;
            if (PlayerModel.Instance.PveEnergy < _championParam.needToken)
            {
                var item = ItemModel.Instance.GetDataByKey(4001);
                if (item != null)
                {
                    counrt = item.Num;
                }
                FillTokObj.SetActive(counrt > 0);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();

            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
        }

        /// <summary>
        /// The back key does nothing while the pre-battle background is showing or within 15
        /// seconds of sendFightTime; otherwise it takes the same path as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();

            if (GameButton_BeforBattleBG.gameObject.activeSelf)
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
        /// The hero, troop and artifact pickers each receive the team, the tapped position and this
        /// window's Id.
        /// </summary>
        void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param
            {
                TeamID = _championParam.teamId,
                specialAttackSn = _championParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data,
            });
        }

        void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param
            {
                TeamID = _championParam.teamId,
                specialAttackSn = _championParam.specialAttackSn,

                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            });
        }

        void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param
            {
                TeamID = _championParam.teamId,
                specialAttackSn = _championParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _championParam
            });
        }

        /// <summary>
        /// Opens the item picker through WindowMemoryManager, passing this window's ID and
        /// _championParam along with the picker's own parameters.
        /// </summary>
        void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(WindowID.UI_EditTeamByChampion, _championParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param
            {
                TeamID = _championParam.teamId,
                specialAttackSn = _championParam.specialAttackSn
            });
        }

        /// <summary>
        /// If there are unsaved edits, asks for confirmation: cancel closes without saving, and
        /// confirm saves and then closes. Otherwise it closes directly.
        /// </summary>
        void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    CancelAc = CloseWindow,
                    NotarizeAc = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true);
                        CloseWindow();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.EditTeamOneWindow
                });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Hides any confirm dialog, then this window, and discards the model's edit data.
        /// </summary>
        void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(WindowID.UI_EditTeamByChampion);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Checks run in this order: repeat-tap or relogin guard, energy, empty team, full hero
        /// bag. OnFight runs directly only if every check passes.
        /// </summary>
        void onHandleClickFight()
        {
            // The sendFightTime > 0 test skips the guard before the first fight. For example, with
            // a fight sent at 100 s, a tap at 110 s is ignored and a tap at 116 s goes through.
            if ((sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo($"防止连点");
                return;
            }

            //检查体力
            if (PlayerModel.Instance.PveEnergy < _championParam.needToken) //检查体力
            {
                // Passes this window's Id and data to the energy window, then stops the fight
                // attempt.
                WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param
                {
                    energyType = EnergyType.PveEnergy,
                    goBackWindow = Id,
                    Data = Data
                });
                return;
            }

            //检查空阵容
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.ReconfigureQuest
                });
                return;
            }

            //英雄检查
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                // isGoHeroList is true once every row of ConfHeroBag has been bought. useNum is
                // the next purchase, capped at the table size: with 5 rows and 2 bought it is 3,
                // and with 4 or more bought it stays 5.
                bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int useNum = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ?
                    ConfHeroBag.array.Count : PlayerModel.Instance.BuyHeroBagAmount + 1;

                // Cancel still starts the fight through OnFight, confirm buys a bag slot, and
                // ShopAc opens the gem shop.
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(useNum).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHeroList,
                    ShopAc = OpenShop,
                });
                return;
            }

            OnFight();
        }

        /// <summary>
        /// Shows the loading state and arms a 15-second timeout. It then fills and saves the team,
        /// hides the screen and any bag dialog, calls OnSendFight and stamps sendFightTime.
        /// </summary>
        void OnFight()
        {
            //loading相关
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            // If OnBattleReady has already cleared ScBattleReturn, this timeout leaves the UI as
            // it is.
            SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15f);

            Singleton<EditTeamNewModel>.Instance.FillItem(_championParam.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true); //防止缺省data

            
            ScreenManager.HideScreen(2);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }

            // sendFightTime is stamped only after this call, so the 15-second guards in
            // onHandleClickFight and OnBack count from this point.
            _championParam.OnSendFight();

            sendFightTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Only sends the purchase request; no response is handled in this window.
        /// </summary>
        private void BuyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag(), true);
        }

        /// <summary>
        /// When the shop closes, this window is shown again with _championParam as data, which uses
        /// the ChampionParam branch of OnData.
        /// </summary>
        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(WindowID.UI_EditTeamByChampion, _championParam);
                }, 
            });
        }

        void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower",
                "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }

        void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost",
                "ui_tips_content_TeamCost", new Vector2(216, 729));
        }
        void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy")
                ,
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy")
                ,
                new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f),
                0.5f, false);
        }

        void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("quest_mission_summon_func_title"),
                    LanguageManager.Instance.GetLanguageText("quest_mission_summon_func_desc"), new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f, false);
        }

        /// <summary>
        /// Start callback from preLoadRes. Any failCount above zero goes down the same failure path
        /// as a failed load; otherwise it shows the loading state.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat($"startUtRotation, failCount={failCount} ");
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
        /// Does nothing when sumCount is 0. A call with loadedCount 0 starts the tip and later
        /// calls only update it, for example (0,10) starts at 0/10 and then (3,10) follows.
        /// </summary>
        private void downloadProgress(int loadedCount, int sumCount)
        {
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {//开始
                    downloadTip.StartDownload();
                    downloadTip.SetProgress(loadedCount, sumCount);
                }
                else
                {//进行
                    downloadTip.SetProgress(loadedCount, sumCount);
                }
            }

        }

        /// <summary>
        /// Clears ScBattleReturn so OnFight's timeout leaves the UI alone, then preloads resources
        /// for this team and combat level with the start, progress and finish callbacks.
        /// </summary>
        private void OnBattleReady(System.Object value)
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_championParam.teamId, _championParam.CombatLevelsID, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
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
                GC.Collect(); //GC很重要，否则最后一击的加载可能会导致OOM

                // Hides the UI face and calls OnBeforeBattle two frames later rather than right
                // away.
                UnityUtil.SetFrameOut(2, () =>
                {
                    UIFaceManager.Hide();
                    _championParam.OnBeforeBattle();
                });
            }
        }

        /// <summary>
        /// Shared by startUtRotation and the load-finished callback: it stops the preload, puts the
        /// fight button back to idle and shows the connection tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }
    }
}
