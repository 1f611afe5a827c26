/*
 * Shows the team-editing screen for a tower battle and runs the steps from opening the screen to
 * launching the fight. OnInit binds the child widgets and click listeners once. OnData turns the
 * incoming data into a BabylonTowerParam copy. OnOpen resets the team-editing model, fills the
 * conditions panel from the ConfSpecialAttack entry, builds the hero and item slots and shows the
 * energy count. When Fight is clicked, the checks pass into OnFight, which saves the team, sends
 * the fight request and starts a 15-second timeout. The battle notification then triggers
 * OnBattleReady, whose preload callbacks either run OnBeforeBattle or fall back to LoadFailHandle;
 * sendFightTime and ScBattleReturn link these steps.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class Window_EditTeamBabylonTowerNew : UIWindow
    {
        #region 模板方法
        /// <summary>
        /// Looks up every child widget by path and wires click listeners; when a second argument is
        /// given, the lookup searches under that object instead of the window root.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            #region 界面组件
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            // The token button is the component on the Rect_Tok object itself, so no child path is
            // needed.
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);
            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
            Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
            Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
            Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
            Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");
            GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
            GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");
            GameObject_Item3 = FindChild("Rect_Condition/Items/Item3");
            GameObject_Empty = FindChild("Rect_Condition/Text_Empty");
            GameButton_Bless = FindChildComponent<GameButton>("Rect_Condition/Bless_Button");         
            // Cleared first so that a repeated init cannot append duplicates, which keeps indexes
            // 0 to 4 matching Image1 to Image5.
            Image_Items.Clear();
            for (int i = 0; i < 5; i++)
            {
                // Child names are 1-based: index 0 binds Image1 and index 4 binds Image5.
                Image_Items.Add(FindChildComponent<Image>("Rect_Condition/Items/Item3/Imgs/Image" + (i + 1)));
            }
            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");           
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            // Rect_NoUt and Rect_Ut are the two faces of the fight button: NoUt shows the token
            // cost, and Ut is shown while a fight request or battle preload is pending (see
            // OnFight, startUtRotation, stopUtRotation).
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            FillTokObj = FindChild("FillTok");

            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
            #endregion

            #region 按钮事件
            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);            
            // OnOpen removes and re-adds this listener depending on whether any condition row is
            // shown.
            GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            GameButton_Bless.onEnableClick.AddListener(onHandleClickBless);


            #endregion
        }

        /// <summary>
        /// Accepts either an EditTeamParamBabylonTower, copied field by field, or a boxed
        /// BabylonTowerParam; any other type fails the cast on the else branch.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data is EditTeamParamBabylonTower)
            {
                var param = (EditTeamParamBabylonTower)Data;

                // BabylonTowerParam is a struct, so the window keeps its own copy, and later
                // changes such as clearing isFillItem do not reach the caller's object.
                _babylonTowerParam = new BabylonTowerParam()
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
               // This is an unboxing cast to a value type, so a null Data throws
               // NullReferenceException and a different type throws InvalidCastException.
               _babylonTowerParam = (BabylonTowerParam)Data;
            }          
        }
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The window is not closed automatically; closing goes through OnClickClose or
        /// CloseWindow.
        /// </summary>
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
            // Both subscriptions are matched by removals in OnClose, so each open and close pair
            // leaves no handler behind.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            // Resets the fight button to its idle face and hides the blocking background, in case
            // an earlier fight attempt left them in the waiting state.
            stopUtRotation();
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            // Invalid heroes and troops are cleared and pending edits are cancelled before
            // GetShowTeamData reads the team below, so the displayed team reflects both steps.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_babylonTowerParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();

            Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");//队伍
            Text_TeamName.text = LanguageManager.Instance.GetLanguageText("new_babylon_tower_enter_name");//试炼之塔           
            
            // The flag is consumed once on this window's copy, so any later open that receives
            // this copy back does not fill items again.
            if (_babylonTowerParam.isFillItem)
            {
                _babylonTowerParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(_babylonTowerParam.teamId, Int32.MaxValue);
            }
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_babylonTowerParam.teamId);

            // par1 holds up to two ConfClass ids for condition rows Item1 and Item2, and par2
            // holds slot numbers for the images in row Item3.
            var cSpecialAttack = ConfSpecialAttack.Get(_babylonTowerParam.specialAttackSn);

            if (cSpecialAttack != null)
            {
                int[] par1 = cSpecialAttack.par1;
                // A length of 2 fills both rows, a length of 1 fills only Item1, and any other
                // length, including 0 or more than 2, hides both; a row whose ConfClass id has no
                // config is hidden.
                if (par1.Length == 2)
                {
                    var config1 = ConfClass.Get(par1[0]);
                    if (config1 != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(config1.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.CircularIcon, config1.icon);
                    }
                    else
                    {
                        GameObject_Item1.SetActive(false);
                    }
                    var config2 = ConfClass.Get(par1[1]);
                    if (config2 != null)
                    {
                        GameObject_Item2.SetActive(true);
                        Text_ItemText2.text = LanguageManager.Instance.GetLanguageText(config2.description);
                        Image_Item2.sprite = ReplaceAssetManager.LoadSprite(IconType.CircularIcon, config2.icon);
                    }
                    else
                    {
                        GameObject_Item2.SetActive(false);
                    }
                }
                else if (par1.Length == 1)
                {
                    var config1 = ConfClass.Get(par1[0]);
                    if (config1 != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(config1.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.CircularIcon, config1.icon);
                    }
                    else
                    {
                        GameObject_Item1.SetActive(false);
                    }
                    GameObject_Item2.SetActive(false);
                }
                else
                {
                    GameObject_Item1.SetActive(false);
                    GameObject_Item2.SetActive(false);
                }
                int[] par2 = cSpecialAttack.par2;
                if (par2.Length >0)
                {
                    GameObject_Item3.SetActive(true);
                    // All five images are hidden first, so only the slots listed in par2 end up
                    // visible.
                    foreach (var image in Image_Items)
                    {
                        image.gameObject.SetActive(false);
                    }
                    
                    for (int i = 0; i < par2.Length; i++)
                    {
                        // par2 entries are 1-based slot numbers in the range 1 to 5: par2 {2, 4}
                        // shows Image2 and Image4 through indexes 1 and 3.
                        Image_Items[par2[i] - 1].gameObject.SetActive(true);
                    }
                }
                else
                {
                    GameObject_Item3.SetActive(false);
                }
            }
            else
            {
                GameObject_Item1.SetActive(false);
                GameObject_Item2.SetActive(false);
                GameObject_Item3.SetActive(false);
            }
            // Reads activeInHierarchy, so the result also depends on the rows' parent objects
            // being active.
            if (GameObject_Item1.activeInHierarchy == true || GameObject_Item2.activeInHierarchy == true || GameObject_Item3.activeInHierarchy == true)
            {
                GameObject_Empty.SetActive(false);
                // Removing all listeners before adding one keeps exactly one description listener
                // across repeated opens; in the empty case the condition area does nothing when
                // clicked.
                GameButton_Desc.onEnableClick.RemoveAllListeners();
                GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            }
            else
            {
                GameObject_Empty.SetActive(true);
                GameButton_Desc.onEnableClick.RemoveAllListeners();
            }


            // team
            int cost = 0;
            int power = 0;
            // Cost is shown against the team cost cap for the player's level: a cost of 35 with a
            // cap of 50 shows "35/50".
            currentTeamData.GetTeamCostAndPower(out cost, out power);
            Text_TeamCost.text = string.Format("{0}/{1}", cost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            Text_TeamPower.text = power.ToString();
            GameButton_Apply.gameObject.SetActive(false);
            RefreshTokenInfo();
            // Old slots are destroyed immediately before five new hero and troop slots are created
            // for positions 1 to 5, and each slot gets the hero, troop and artifact click handlers
            // with its position.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            for (int position = 1; position <= 5; position++)
            {
                var item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                item.gameObject.SetActive(true);

                var heroData = currentTeamData.GetHeroData(position);
                var troopData = currentTeamData.GetTroopData(position);
                var artifactData = currentTeamData.GetArtifactData(position);
                item.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, position);
            }

            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);
            //item

            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            int itemNum = currentTeamData.itemList.Count;
            // Always builds four item slots and fills the first itemList.Count of them; with 2
            // items, slots 0 and 1 get data and slots 2 and 3 get null. Entries beyond the fourth
            // are not shown.
            for (int i = 0; i < 4; i++)
            {
                var item = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                item.gameObject.SetActive(true);
                ItemData itemData = null;
                if (i < itemNum)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }
                item.InitUI(i, itemData, OnClickItem);
            }
            // Resets the fight state so the repeated-click check in onHandleClickFight does not
            // block a freshly opened window.
            sendFightTime = 0f;
            ScBattleReturn = false;

            // The bless button is shown only while the tower model holds at least one current
            // buff.
            if (HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Count>0)
            {
                GameButton_Bless.gameObject.SetActive(true);
            }
            else
            {
                GameButton_Bless.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Also runs as the handler for the token-refresh notification. It shows energy as
        /// "current/max" and colours the needed cost with the first colour when energy is enough
        /// and the second when it is short. FillTokObj appears only when energy is short and the
        /// player holds the BTEnergyItemId item: with energy 2, a need of 3 and 1 item held, the
        /// cost is red and FillTok is shown.
        /// </summary>
        private void RefreshTokenInfo()
        {
            Text_TokNum.text = string.Format("{0}/{1}", PlayerModel.Instance.BTNewEnergy, CommonUtil.GetMaxBTEnergy());
            FillTokObj.SetActive(false);

            Text_NeedFightTok.text = string.Format("{0}", _babylonTowerParam.needToken);
            if (PlayerModel.Instance.BTNewEnergy >= _babylonTowerParam.needToken)
            {
                Text_NeedFightTok.color = new Color32(173, 255, 49, 255);
            }
            else
            {
                Text_NeedFightTok.color = new Color32(246, 83, 86, 255);
                var cItemData = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
                int tokNum = 0;
                if (cItemData != null)
                {
                    tokNum = cItemData.Num;
                }
                FillTokObj.SetActive(tokNum>0);
            }
        }

        /// <summary>
        /// Stops the download check and removes both notification handlers added in OnOpen.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
        }

        /// <summary>
        /// A back press is ignored while the battle-preparation background is shown or within 15
        /// seconds of sending a fight request; otherwise it follows the close button path,
        /// including the save prompt.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (GameButton_BeforBattleBG.gameObject.activeSelf == true)
            {
                //战斗准备界面正在显示
                return;
            }
            if (Time.realtimeSinceStartup - sendFightTime < 15f)
            {   //在等待跨服协议返回
                return;
            }
            OnClickClose();
        }
        #endregion

        #region button listener

        /// <summary>
        /// Each slot handler opens its change window with the team id, special attack sn, slot
        /// position and this window's Id, so the change applies to the right slot of this team.
        /// </summary>
        void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            });
        }

        void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param
            {
                TeamID = _babylonTowerParam.teamId, 
                specialAttackSn = _babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            });
        }

        void OnClickTeamArtifact(int position)
        {
            // Unlike the hero and troop handlers, this one passes the converted struct as Data
            // rather than the raw Data object.
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _babylonTowerParam
            });
        }

        void OnClickItem()
        {
            // Opens the item-change window through WindowMemoryManager, registering this window
            // type together with its current param.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_EditTeamBabylonTowerNew, _babylonTowerParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param()
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn,
            });
        }

        /// <summary>
        /// If the model reports unsaved edits, a confirmation dialog appears: cancel closes without
        /// saving, and confirm saves the team and then closes. Both choices end in CloseWindow.
        /// </summary>
        void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                //提示是否保存
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = () =>
                    {
                        CloseWindow();
                    },
                    NotarizeAc = () =>
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
                        CloseWindow();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType =  OpenTwiceNotarizeType.PolarCover
                });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Hides any open confirmation dialog, hides this window through WindowMemoryManager, and
        /// drops the model's editing data for the team.
        /// </summary>
        void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(HotWindowType.Window_EditTeamBabylonTowerNew);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Shared by the repeated-click check and the wait timeout in OnFight.
        /// </summary>
        const float TIME_FIGHT = 15.0f;
        void onHandleClickFight()
        {
            // Blocks clicks for 15 seconds after a fight request, and also while a relogin update
            // is pending. The sendFightTime > 0 test skips the reset value: a request sent at
            // 100.0 blocks a click at 110.0 (10 < 15) and allows one at 116.0.
            if ((sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < TIME_FIGHT) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            // The checks run in order: energy, empty team, then full hero bag. Each one shows its
            // own dialog and returns, and OnFight runs directly only when all three pass.
            if (PlayerModel.Instance.BTNewEnergy < _babylonTowerParam.needToken)
            {
                var titleText = LanguageManager.Instance.GetLanguageText("new_out_of_tower_energy_title");
                var desText = LanguageManager.Instance.GetLanguageText("out_of_tower_energy_desc");
                var buttonText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                // The middle button says "use" only when the energy item is held, and
                // OnMiddleClick checks the count again at click time before opening the add
                // window.
                if (GetBTEnergyItemNum() > 0)
                {
                    buttonText = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
                }
                WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript, new Window_MineOutOfEnergyScript.Param()
                {
                    TitleText = titleText,
                    DescText = desText,
                    Type = MineTwiceNotarizeType.Tower,
                    MiddleText = buttonText,
                    energyType = EnergyType.BTNewToken,
                    OnMiddleClick = () =>
                    {
                        if (GetBTEnergyItemNum() > 0)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, new Window_AddVitScript.Param()
                            {
                                itemId = BTEnergyItemId,
                            });
                        }
                    }
                });
                return;
            }
             
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OkOnly,
                });
                return;
            }
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                // isGoHeroList is true once every bag purchase has been bought. nextIndex is the
                // next purchase, capped at the array count: with 10 entries and 3 bought it is 4,
                // and with 9 or 10 bought it is 10.
                bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                var nextIndex = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : PlayerModel.Instance.BuyHeroBagAmount + 1;
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(nextIndex).costGem,  //显示下次解锁的钻石消耗
                    NotarizeAc = () =>
                    {
                        BuyHeroBagNum();
                    },
                    IsGoHeroList = isGoHeroList,
                    ShopAc = () =>
                    {
                        OpenShop();
                    }
                });
                return;
            }
            OnFight();
        }

        /// <summary>
        /// Switches the button to its waiting face and sets ScBattleReturn. The timeout restores
        /// the idle face after 15 seconds only if OnBattleReady has not already cleared the flag.
        /// </summary>
        void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            SetTimeout(() =>
            {
                if (ScBattleReturn) // 超时跨服没有返回
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, TIME_FIGHT);
            // Fills items and saves the team before the request is sent, so the fight uses the
            // saved lineup.
            Singleton<EditTeamNewModel>.Instance.FillItem(_babylonTowerParam.teamId, Int32.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
            ScreenManager.HideScreen(2);
            // Closes the hero-bag-full dialog when the fight was started from its cancel button.
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }
            _babylonTowerParam.OnSendFight();       //发送跨服匹配协议
            // Recorded after the request is sent; this time feeds both the repeated-click check
            // and OnBack.
            sendFightTime = Time.realtimeSinceStartup;
        }

        private void BuyHeroBagNum()
        {
            // Only sends the purchase request; nothing on the screen is updated here.
            HotNet.Send(new HotMsg.CSBuyHeroBag(), true);
        }

        void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    // When the shop closes, this window is shown again with the current param
                    // copy.
                    WindowManager.ShowWindow(HotWindowType.Window_EditTeamBabylonTowerNew, _babylonTowerParam);
                }
            });
        }

        void onHandleTeamPower()
        {
            // The team power and team cost tips open at fixed screen positions on the left and the
            // right.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
        }
        void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 729f));
        }

        void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4009"),
                 LanguageManager.Instance.GetLanguageText("new_tower_energy_tips_desc"),
                 new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), 0.5f, false);
        }
#endregion
       
        void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("special_team_desc_003"),
                LanguageManager.Instance.GetLanguageText("special_team_class_elements_txt"),
                new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f, false);
        }

        void onHandleClickBless()
        {
            // With current buffs present, the bless tip lists them; otherwise a plain tip explains
            // blessings.
            if ( HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Count>0)
            {
                HotTipManager.Instance.ShowBTNewBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"),
                   new Vector2(0, GameButton_Bless.transform.position.y), 0.5f);
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"),
                                LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"),
                                new Vector2(GameButton_Bless.transform.position.x, GameButton_Bless.transform.position.y - 0.7f), 0.5f, false);
            }      
        }

        /// <summary>
        /// This is the start callback for the battle preload: a positive failCount goes to the
        /// failure path, and otherwise the button shows its waiting face and the blocking
        /// background.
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
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// Restores the idle face of the fight button and removes the blocking background, the
        /// reverse of startUtRotation.
        /// </summary>
        void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Acts only when there is something to download. The first call, with loadedCount 0, opens
        /// the download tip before setting progress: (0, 8) starts it at 0/8, and (3, 8) then
        /// updates it. A sumCount of 0 does nothing.
        /// </summary>
        void downloadProgress(int loadedCount, int sumCount)
        {
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {
                    downloadTip.StartDownload();
                    downloadTip.SetProgress(loadedCount, sumCount);
                    return;
                }
                downloadTip.SetProgress(loadedCount, sumCount);
            }
        }

        /// <summary>
        /// Handles the battle notification. Clearing ScBattleReturn stops the OnFight timeout from
        /// reverting the button, and then preloading starts for this team and combat level with the
        /// start, progress and finish callbacks.
        /// </summary>
        void OnBattleReady(object value)
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_babylonTowerParam.teamId, _babylonTowerParam.CombatLevelsID, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// On failure it takes the shared failure path. On success it collects garbage and, two
        /// frames later, hides the face UI and runs OnBeforeBattle.
        /// </summary>
        void handleOnLoadAssetFinished(bool isSucceed)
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
                _babylonTowerParam.OnBeforeBattle();
            });
        }

        /// <summary>
        /// Stops the preload, returns the fight button to idle and shows the connection-failure
        /// tip.
        /// </summary>
        void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        /// <summary>
        /// Returns 0 when the player has no data for the energy item.
        /// </summary>
        private int GetBTEnergyItemNum()
        {
            int itemNum = 0;
            var cItemData = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
            if (cItemData != null)
            {
                itemNum = cItemData.Num;
            }
            return itemNum;
        }
        #region UI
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

        public GameButton GameButton_Desc;
        TextMeshProUGUI Text_ItemText1;
        Image Image_Item1;
        TextMeshProUGUI Text_ItemText2;
        Image Image_Item2;
        GameObject GameObject_Item1;
        GameObject GameObject_Item2;
        GameObject GameObject_Item3;
        GameObject GameObject_Empty;

        public GameButton GameButton_Bless;

        List<Image> Image_Items = new List<Image>();
       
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
        /// Item id used by RefreshTokenInfo, GetBTEnergyItemNum and the add-energy window.
        /// </summary>
        int BTEnergyItemId = 4009;
        WindowDownloadTip downloadTip;
        #endregion
        #region data
        BabylonTowerParam _babylonTowerParam;
        TeamData currentTeamData;

        /// <summary>
        /// Real time of the last fight request, reset to 0 on open; 0 means no request since then.
        /// </summary>
        float sendFightTime;

        /// <summary>
        /// True from OnFight until OnBattleReady; the 15-second timeout reads it to decide whether
        /// to restore the idle button.
        /// </summary>
        public bool ScBattleReturn = false;
        /// <summary>
        /// A value type, so each assignment or argument passes a copy and not a shared instance.
        /// </summary>
        public struct BabylonTowerParam
        {
            public int CombatLevelsID;
            public int teamId;
            public int specialAttackSn;
            public int needToken;
            public bool isFillItem;
            /// <summary>
            /// OnSendFight is invoked by OnFight to send the request, and OnBeforeBattle runs after
            /// a successful preload.
            /// </summary>
            public Action OnSendFight;
            public Action OnBeforeBattle;
            public int EnemyPowerNum;
        }
        #endregion
    }
}
