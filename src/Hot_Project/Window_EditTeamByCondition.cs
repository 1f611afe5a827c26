/*
 * Lets the player edit one team for a special-attack stage with conditions, then starts that
 * battle. OnData turns the window's Data into a ConditionParam. OnOpen reads the ConfSpecialAttack
 * entry for that param and rebuilds the widgets: five hero/troop/artifact slots, one row per
 * condition and four item slots. The fight button runs a chain of checks and then OnFight, which
 * saves the team and waits for the battle-ready notification. That notification triggers the
 * resource preload, and a successful preload hands control to OnBeforeBattle. sendFightTime,
 * ScBattleReturn and the blocking layer together hold the "fight pending" state that OnBack and
 * the fight button check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Hot_Project;
using TMPro;
using HotMsg;

/// <summary>
/// 编辑队伍
/// </summary>

namespace Hot_Project
{
    /// <summary>
    /// Full-screen window that stays open until closed explicitly; nearly all its state is rebuilt
    /// in OnOpen from _conditionParam.
    /// </summary>
    public class Window_EditTeamByCondition : UIWindow
    {
        /// <summary>
        /// Blocking layer shown while a fight request or preload is in progress; while it is active
        /// OnBack does nothing.
        /// </summary>
        GameButton GameButton_BeforBattleBG; // 点击阻挡层

        GameButton GameButton_Close; // 关闭
        /// <summary>
        /// Root of the token display; the token button is on this object itself and the image and
        /// count text are found under it.
        /// </summary>
        GameObject Rect_Tok; // Token奖励接口
        GameButton GameButton_Tok;
        Image Image_Tok;
        TextMeshProUGUI Text_TokNum;

        TextMeshProUGUI Text_TeamTitle;
        TextMeshProUGUI Text_TeamName;

        GameButton GameButton_TeamPower;
        TextMeshProUGUI Text_TeamPower;
        GameButton GameButton_TeamCost;
        TextMeshProUGUI Text_TeamCost;

        /// <summary>
        /// Rebuilt in every OnOpen with exactly five hero/troop/artifact slots.
        /// </summary>
        public Transform HeroTroopGroup;
        Transform ConditionGroup;
        /// <summary>
        /// Rebuilt in every OnOpen with exactly four battle item slots.
        /// </summary>
        Transform BttleItemGroup;
        GameObject RectItemObj;

        GameObject ItemEmptyObj;

        GameButton GameButton_Fight; // 出战
        GameButton GameButton_Apply; // 应用

        /// <summary>
        /// Rect_NoUt and Rect_Ut are the idle and busy faces of the fight button; every state
        /// change sets them as a pair together with the blocking layer.
        /// </summary>
        GameObject Rect_NoUt; // 疲劳接口
        GameObject Rect_Ut;
        TextMeshProUGUI Text_NeedFightTok;

        /// <summary>
        /// Shown only when energy is below needToken and the inventory holds a positive count of
        /// item key 4001.
        /// </summary>
        GameObject FillTokObj;

        WindowDownloadTip downloadTip;//战斗预加载下载进度UI
        // 进入参数
        public struct ConditionParam
        {
            /// <summary>
            /// Stage id; passed to the preload together with teamId.
            /// </summary>
            public int CombatLevelsID;  //关卡ID
            /// <summary>
            /// Team being edited; every model call and every child window uses this id.
            /// </summary>
            public int teamId;   //编组
            public int specialAttackSn;

            /// <summary>
            /// Compared against PlayerModel.PveEnergy, both for the red/green cost colour and for
            /// blocking the fight.
            /// </summary>
            public int needToken;   //需要的token数量
            /// <summary>
            /// One-shot flag, cleared in OnOpen after the fill, so later OnOpen calls on the same
            /// param do not fill again.
            /// </summary>
            public bool isFillItem; //填入战斗道具
            /// <summary>
            /// Invoked by OnFight right after the team is saved.
            /// </summary>
            public Action OnSendFight;
            /// <summary>
            /// Invoked two frames after a successful preload.
            /// </summary>
            public Action OnBeforeBattle;

        }

        /// <summary>
        /// Held as a struct copy. It is handed to the item window, the artifact window and the shop
        /// close callback, so those can reopen this window with the same settings.
        /// </summary>
        ConditionParam _conditionParam;

        TeamData currentTeamData; // 当前操作的队伍数据

        ConfSpecialAttack confSpecialAttack;
        /// <summary>
        /// Zero until a fight is sent after open; afterwards it holds the realtime second of the
        /// send, which drives the 15-second guards.
        /// </summary>
        float sendFightTime;    //发送了战斗准备协议的时间
        /// <summary>
        /// True from OnFight until OnBattleReady; the timeout callback restores the idle button
        /// only while it is still true.
        /// </summary>
        public bool ScBattleReturn; //是否在等待战斗准备协议


        /// <summary>
        /// Caches widget references by path. The token, team power, team cost and fight-button
        /// children are looked up relative to their parent objects rather than the window root.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");


            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");

            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);

            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            ConditionGroup = FindChild("Rect_Condition/ConditionGroup").transform;

            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");

            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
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
        }

        /// <summary>
        /// Data must be either an EditTeamParamByCondition or a boxed ConditionParam; the unboxing
        /// cast throws for anything else, null included.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data is EditTeamParamByCondition)
            {
                EditTeamParamByCondition id = (EditTeamParamByCondition)Data;
                _conditionParam = new ConditionParam()
                {
                    CombatLevelsID = id.CombatLevelsID,
                    teamId = id.teamId,
                    specialAttackSn = id.specialAttackSn,
                    OnSendFight = id.OnSendFight,
                    OnBeforeBattle = id.OnBeforeBattle,
                    needToken = id.needToken,
                    isFillItem = id.isFillItem,
                };
            }
            else
            {
                // This branch is taken when a child window or the shop callback reopens the window
                // with the stored _conditionParam.
                _conditionParam = (ConditionParam)Data;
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
            get { return false; }
        }

        /// <summary>
        /// Registers the two notifications, resets the fight state and prepares the team in the
        /// model before building any widget. GetShowTeamData is read only after the optional fill
        /// so that the filled items show.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_BATTLE_READY", OnBattleReady);


            // Starts in the idle state, because a window reopened after a fight attempt may still
            // show the busy button and blocking layer.
            stopUtRotation();
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);

            // Invalid heroes and troops are cleaned out, and any pending edit operation is
            // cancelled, before the team data is read.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_conditionParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            confSpecialAttack = ConfSpecialAttack.Get(_conditionParam.specialAttackSn);

            // Returns before any widget is filled; the notifications stay registered until
            // OnClose.
            if (confSpecialAttack == null)
            {
                LogUtil.LogWarning("编队界面，confSpecialAttack is null ");
                return;
            }

            if (_conditionParam.isFillItem)
            {
                _conditionParam.isFillItem = false;
                // The fill uses the first value of par3 from the config.
                Singleton<EditTeamNewModel>.Instance.FillItem(_conditionParam.teamId, confSpecialAttack.par3[0]);
            }

            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_conditionParam.teamId);

            this.Text_TeamTitle.SetText(LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle));
            this.Text_TeamName.SetText(LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName));

            int teamCost = 0;
            int teamPower = 0;
            currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
            // Shows used cost against the cap for the player's current level, e.g. 12 used with a
            // cap of 20 reads "12/20".
            this.Text_TeamCost.SetText(string.Format("{0}/{1}", teamCost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost));
            this.Text_TeamPower.SetText(teamPower.ToString());

            GameButton_Apply.gameObject.SetActive(false);
            RefreshTokenInfo();


            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            // Positions are one-based, 1 to 5, and the same index goes to the click callbacks as
            // the operate position.
            for (int index = 1; index <= 5; index++)
            {
                HeroAndSoldierItem_New item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                item.gameObject.SetActive(true);

                HeroData heroData = currentTeamData.GetHeroData(index);
                TroopData troopData = currentTeamData.GetTroopData(index);
                ArtifactData artifactData = currentTeamData.GetArtifactData(index);

                item.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, index, 0);
            }

            UnityUtil.ClearChildrenImmediate(ConditionGroup);
            // Keyed by condition type, so a type that appears in two config slots yields one row
            // with the later slot's first value. For example, type1=3,par1[0]=5 and
            // type3=3,par3[0]=8 give the single row (3, 8). Types of 0 or less are skipped.
            Dictionary<int, int> counditionDic = new Dictionary<int, int>();
            int param_1 = confSpecialAttack.type1;
            if (param_1 > 0)
            {
                counditionDic[param_1] = confSpecialAttack.par1[0];
            }
            param_1 = confSpecialAttack.type2;
            if (param_1 > 0)
            {
                counditionDic[param_1] = confSpecialAttack.par2[0];
            }
            param_1 = confSpecialAttack.type3;
            if (param_1 > 0)
            {
                counditionDic[param_1] = confSpecialAttack.par3[0];
            }
            param_1 = confSpecialAttack.type4;
            if (param_1 > 0)
            {
                counditionDic[param_1] = confSpecialAttack.par4[0];
            }

            foreach (var kv in counditionDic)
            {
                EditTeamConditionItem item = EditTeamConditionItem.CreateItem(ConditionGroup.gameObject);
                item.gameObject.SetActive(true);

                item.SetInfo(kv.Key, kv.Value);
            }


            // The item area is always shown here and the empty placeholder hidden, even when the
            // team has no items.
            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);

            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            int count = currentTeamData.itemList.Count;
            // Always four slots. Slots at or past itemList.Count get null data, so 2 items fill
            // slots 0 and 1 and leave 2 and 3 empty; items past the fourth are not shown.
            for (int index = 0; index < 4; index++)
            {
                ItemForEditTeam_New item = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                item.gameObject.SetActive(true);

                ItemData itemData = null;
                if (index < count)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[index]);
                }

                item.InitUI(index, itemData, OnClickItem);
            }

            // Clears the pending-fight state so that the first fight click after opening is never
            // debounced.
            sendFightTime = 0;
            ScBattleReturn = false;
        }



        /// <summary>
        /// Token的显示
        /// </summary>
        void RefreshTokenInfo()
        {
            // Shows current energy over max energy, e.g. "30/60". The method is also the handler
            // for the token-refresh notification.
            Text_TokNum.SetText(string.Format("{0}/{1}", PlayerModel.Instance.PveEnergy, PlayerModel.Instance.Max_PveEnergy));

            FillTokObj.SetActive(false);

            Text_NeedFightTok.SetText(string.Format("{0}", _conditionParam.needToken));
            // Green when energy covers needToken, red otherwise.
            Text_NeedFightTok.color = (PlayerModel.Instance.PveEnergy >= _conditionParam.needToken) ? new Color32(0xad, 0xff, 0x31, 255) : new Color32(0xf6, 0x53, 0x56, 255);

            int count = 0;
            if (PlayerModel.Instance.PveEnergy < _conditionParam.needToken)
            {
                ItemData itemData = ItemModel.Instance.GetDataByKey(4001);
                if (itemData != null)
                    count = itemData.Num;

                FillTokObj.SetActive(count > 0);
            }
        }



        /// <summary>
        /// Removes exactly the two notifications that OnOpen added.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_BATTLE_READY", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
        }

        // 关闭
        public override void OnBack()
        {
            // Back is ignored while the blocking layer is up or within 15 realtime seconds of
            // sendFightTime; otherwise it follows the same path as the close button.
            base.OnBack();
            if (GameButton_BeforBattleBG.gameObject.activeSelf)
                return;

            if (Time.realtimeSinceStartup - sendFightTime < 15)
                return;

            OnClickClose();
        }

        #region 委托监听

        /// <summary>
        /// Passes this window's Id and Data so the hero picker can return here with the same
        /// parameters.
        /// </summary>
        private void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param()
            {
                TeamID = _conditionParam.teamId,
                specialAttackSn = _conditionParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            });
        }

        private void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param()
            {
                TeamID = _conditionParam.teamId,
                specialAttackSn = _conditionParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            });
        }

        /// <summary>
        /// Passes the current _conditionParam, with isFillItem already cleared, instead of the
        /// original Data, so returning here does not refill items.
        /// </summary>
        void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param()
            {
                TeamID = _conditionParam.teamId,
                specialAttackSn = _conditionParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _conditionParam,
            });
        }

        /// <summary>
        /// Opens the item picker through WindowMemoryManager under key 1220, the same key
        /// CloseWindow hides, and passes _conditionParam along.
        /// </summary>
        private void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(1220, _conditionParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param()
            {
                TeamID = _conditionParam.teamId,
                specialAttackSn = _conditionParam.specialAttackSn
            });
        }

        /// <summary>
        /// With unsaved edits this shows a two-button dialog: cancel closes without saving, and
        /// confirm hides the dialog, saves the team and then closes. Without edits it closes at
        /// once.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())  //编队时点击叉号
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = CloseWindow,
                    NotarizeAc = delegate ()
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);

                        CloseWindow();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.TwoBtn//两按钮确认窗口
                });
            }
            else
            {
                CloseWindow();
            }
        }


        /// <summary>
        /// Hides key 1220 and then discards the model's edit copy of the team.
        /// </summary>
        void CloseWindow()
        {
            WindowMemoryManager.HideWindow(1220);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Checks in order: debounce, relogin update, energy, empty team, full hero bag. The first
        /// check that fails shows its window or logs and stops. Only when all pass does it call
        /// OnFight.
        /// </summary>
        private void onHandleClickFight()
        {
            // The sendFightTime > 0 test makes the 15-second debounce apply only after a fight was
            // actually sent.
            if (sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15f) //防止连点
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            if (HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                //断线重连时请求模式更新中...
                LogUtil.LogInfo("防止连点");
                return;
            }
            if (PlayerModel.Instance.PveEnergy < _conditionParam.needToken)
            {
                // token不足，请补充
                WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param()
                {
                    energyType = EnergyType.Token,
                    goBackWindow = Id,
                    Data = Data
                });
                return;
            }

            if (currentTeamData.TeamHeroIsEmpty())
            {
                // 你还没有前锋，去添加一个前锋吧
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),//你还没有战斗角色
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),//请为队伍添加必要数量的战斗角色
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OneBtn//单按钮确认窗口
                });
                return;
            }

            // A full hero bag does not block the battle. The dialog's cancel action still calls
            // OnFight, and its confirm buys more bag space.
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                // canBuy is true once purchases have reached the number of ConfHeroBag rows.
                bool canBuy = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                // Next purchase level, capped at the row count. With 5 rows: 2 purchases give
                // level 3, 4 give 5, and 7 also give 5.
                int level = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : PlayerModel.Instance.BuyHeroBagAmount + 1;
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(level).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = canBuy,
                    ShopAc = OpenShop,
                });
                return;
            }

            OnFight();
        }


        /// <summary>
        /// Enters the busy state and arms a timeout of 15 that restores the idle button if the
        /// battle-ready notification has not arrived. It then fills items, saves the team, hides
        /// screen 2 and any open bag dialog, and notifies the caller.
        /// </summary>
        private void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);

            ScBattleReturn = true;
            //超时15s
            this.SetTimeout(delegate ()
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15);

            // Fills items from par3[0] again just before saving, so the saved team carries them
            // whatever isFillItem was.
            Singleton<EditTeamNewModel>.Instance.FillItem(_conditionParam.teamId, confSpecialAttack.par3[0]);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);

            ScreenManager.HideScreen(2);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);

            _conditionParam.OnSendFight();
            // Stamped after the callback; from here on OnBack and the fight button are blocked for
            // 15 seconds.
            sendFightTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Only sends the purchase request; this window does not handle the reply.
        /// </summary>
        private void BuyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag(), true);
        }

        /// <summary>
        /// When the shop closes, its callback reopens this window with _conditionParam, which goes
        /// through OnData's ConditionParam branch.
        /// </summary>
        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () => { WindowManager.ShowWindow(1220, _conditionParam); }
            });
        }

        /// <summary>
        /// Opens the team power tip at a fixed screen offset on the left; the cost tip below uses
        /// the matching offset on the right.
        /// </summary>
        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 729f));
        }

        /// <summary>
        /// Places the energy tip 0.7 world units below the token display.
        /// </summary>
        private void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                   new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), 0.5f, false);
        }




        #region 加载战斗预加载

        /// <summary>
        /// Start callback of the preload. Any failure count leads to the failure handling;
        /// otherwise the fight button switches to its busy state.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                this.LoadFailHandle();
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
        /// Does nothing when there is nothing to download. The call with loadedCount 0 starts the
        /// tip, and every call updates the progress, e.g. 3 of 10.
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
        /// Clearing ScBattleReturn first stops the 15-second timeout from resetting the button
        /// while the preload runs.
        /// </summary>
        private void OnBattleReady()
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_conditionParam.teamId, _conditionParam.CombatLevelsID, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// On failure, hands over to LoadFailHandle. On success it forces a collection and waits
        /// two frames before hiding the face UI and calling OnBeforeBattle.
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                this.LoadFailHandle();
                return;
            }
            GC.Collect();

            UnityUtil.SetFrameOut(2, delegate
            {
                UIFaceManager.Hide();
                _conditionParam.OnBeforeBattle();
            });
        }

        /// <summary>
        /// Stops the preload and shows the connection-lost tip. The blocking layer is hidden
        /// here so the window can be closed or the fight retried.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }
        #endregion
        #endregion
    }
}
