/*
 * Runs a full-screen team-edit screen used before a tower battle. It shows the chosen team's
 * heroes, troops, artifacts and battle items, the class and slot conditions from a special-attack
 * config, the player's energy and any blessing, and it gates the fight request. OnData copies the
 * open parameters into _babylonTowerParam, which every later handler reads; OnInit resolves child
 * references and listeners, and OnOpen rebuilds all content on each show. A fight tap must pass
 * debounce, energy, empty-team and hero-bag checks before OnFight saves the team and calls
 * OnSendFight. The QUEST_BATTLE notification then triggers OnBattleReady, which preloads assets
 * and, on success, hides the UI and calls OnBeforeBattle; any load failure restores the idle
 * buttons.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
namespace Hot_Project
{
    public class Window_EditTeamBabylonTower : UIWindow
    {
        /// <summary>
        /// Working copy of the open parameters. OnData fills it field by field from an
        /// EditTeamParamBabylonTower, or by casting Data directly, and OnOpen clears isFillItem
        /// once it has been acted on.
        /// </summary>
        public struct BabylonTowerParam
        {
            public int CombatLevelsID;
            public int teamId;
            public int specialAttackSn;
            public int needToken;
            /// <summary>
            /// When true, OnOpen fills the team's item slots before drawing them and then resets
            /// this flag.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Invoked by OnFight after the team has been filled and saved; it is called without a
            /// null check, so it must be set.
            /// </summary>
            public Action OnSendFight;
            /// <summary>
            /// Invoked from handleOnLoadAssetFinished after a successful preload, also without a
            /// null check.
            /// </summary>
            public Action OnBeforeBattle;
            public int EnemyPowerNum;
        }
        #region prop
        private GameButton GameButton_BeforBattleBG;
        private GameButton GameButton_Close;
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;

        private TextMeshProUGUI Text_TeamTitle;
        private TextMeshProUGUI Text_TeamName;
        private GameButton GameButton_TeamPower;
        private GameButton GameButton_TeamCost;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;
        
        //Team Troop
        public Transform HeroTroopGroup;

        //Desc
        public GameButton GameButton_Desc;
        private TextMeshProUGUI Text_ItemText1;
        private Image Image_Item1;

        private TextMeshProUGUI Text_ItemText2;
        private Image Image_Item2;
        /// <summary>
        /// The five class-slot icons under Item3, Image1..Image5 stored at indexes 0..4; OnOpen
        /// shows them by 1-based slot number.
        /// </summary>
        private List<Image> Image_Items = new List<Image>();
        private GameObject GameObject_Item1;
        private GameObject GameObject_Item2;
        private GameObject GameObject_Item3;
        private GameObject GameObject_Empty;

        #region 祝福
        public GameButton GameButton_Bless;
        #endregion


        //Battle Item
        private Transform BttleItemGroup;
        /// <summary>
        /// OnOpen always shows this group and hides ItemEmptyObj.
        /// </summary>
        private GameObject RectItemObj;
        private GameObject ItemEmptyObj;

        //Button
        private GameButton GameButton_Fight;
        private GameButton GameButton_Apply;
        /// <summary>
        /// Rect_NoUt is the idle face of the fight button, showing the energy cost, and Rect_Ut is
        /// the waiting face; stopUtRotation, startUtRotation and OnFight always toggle the two
        /// together.
        /// </summary>
        private GameObject Rect_NoUt;
        private GameObject Rect_Ut;

        private TextMeshProUGUI Text_NeedFightTok;
        /// <summary>
        /// Shown only when energy is below needToken and at least one energy item is held.
        /// </summary>
        private GameObject FillTokObj;
        /// <summary>
        /// Progress widget driven by downloadProgress; OnOpen and OnClose both stop it.
        /// </summary>
        private WindowDownloadTip downloadTip;
        private BabylonTowerParam _babylonTowerParam;
        private TeamData currentTeamData;
        /// <summary>
        /// The energy item id, passed to the add-energy window and read by GetBTEnergyItemNum.
        /// </summary>
        private int BTEnergyItemId = 4005;
        /// <summary>
        /// Set true by OnFight and false by OnBattleReady and OnOpen. The 15-second timeout in
        /// OnFight restores the idle button only while this is still true, that is, when no battle
        /// notification has arrived.
        /// </summary>
        public bool ScBattleReturn;
        #endregion

        
        /// <summary>
        /// Resolves every child reference by path and attaches the click listeners. OnOpen uses
        /// these fields without null checks, and it later replaces or removes GameButton_Desc's
        /// listener.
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

            //Team Banner
            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            //Desc Item
            GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
            this.Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
            this.Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
            this.Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
            this.Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");
            GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
            GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");
            GameObject_Item3 = FindChild("Rect_Condition/Items/Item3");
            GameObject_Empty = FindChild("Rect_Condition/Text_Empty");

            //Bless
            GameButton_Bless = FindChildComponent<GameButton>("Rect_Condition/Bless_Button");

            Image_Items.Clear();
            // Five icons are looked up as Image1..Image5; the slot numbers in the config's par2
            // must stay within this count.
            for (var i = 0; i < 5; i++)
            {
                Image_Items.Add(FindChildComponent<Image>("Rect_Condition/Items/Item3/Imgs/Image" + (i+1)));
            }
            
            //Team Troop
            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;

            //Battle Item
            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            //Button
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            FillTokObj = FindChild("FillTok");
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
            // add listener
            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            GameButton_Bless.onEnableClick.AddListener(onHandleClickBless);
        }

        /// <summary>
        /// Data must be either an EditTeamParamBabylonTower or a boxed BabylonTowerParam; any other
        /// type makes the cast in the else branch throw.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data is EditTeamParamBabylonTower )
            {
                EditTeamParamBabylonTower editTeamParamBabylonTower = (EditTeamParamBabylonTower) Data;
                _babylonTowerParam = new BabylonTowerParam();
                _babylonTowerParam.CombatLevelsID = editTeamParamBabylonTower.CombatLevelsID;
                _babylonTowerParam.teamId = editTeamParamBabylonTower.teamId;
                _babylonTowerParam.specialAttackSn = editTeamParamBabylonTower.specialAttackSn;
                _babylonTowerParam.OnSendFight = editTeamParamBabylonTower.OnSendFight;
                _babylonTowerParam.OnBeforeBattle = editTeamParamBabylonTower.OnBeforeBattle;
                _babylonTowerParam.needToken = editTeamParamBabylonTower.needToken;
                _babylonTowerParam.isFillItem = editTeamParamBabylonTower.isFillItem;
                _babylonTowerParam.EnemyPowerNum = editTeamParamBabylonTower.EnemyPowerNum;
            }
            else
            {
                // Unboxing gives this window its own struct copy, so later changes such as
                // clearing isFillItem do not write back into Data.
                _babylonTowerParam = (BabylonTowerParam) Data;
            }
        }
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }
        public override bool IsAutoClose { get { return false; } }
        /// <summary>
        /// Rebuilds the whole window from _babylonTowerParam and the team model each time it is
        /// shown. The two notifications registered here are removed in OnClose, which keeps a
        /// single handler per open.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            //刷新Token Ticket数量变化
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);

            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            // Starts from the idle state: normal fight button and no blocking background, which
            // OnBack checks.
            stopUtRotation();
            
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            
            // The invalid-entry check and the cancelled edit run before GetShowTeamData below, so
            // the drawn team reflects both.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_babylonTowerParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            
            //初始化Team banner UI
            Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
            Text_TeamName.text = LanguageManager.Instance.GetLanguageText("babylon_tower_enter_name");
            

            //Desc UI
            if(_babylonTowerParam.isFillItem)
            {
                // Cleared before filling, so a later OnOpen on the same stored parameters does not
                // fill again.
                _babylonTowerParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(_babylonTowerParam.teamId, int.MaxValue);
            }
            // The fight checks in onHandleClickFight read currentTeamData, so it must be refreshed
            // here before any tap.
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_babylonTowerParam.teamId);
            var config = ConfSpecialAttack.Get(_babylonTowerParam.specialAttackSn);
            if (config != null)
            {
                // par1 holds class ids. Two ids show both condition rows, one id shows only the
                // first, and any other length hides both. A class id with no config hides only its
                // own row.
                var classIds = config.par1;
                if (classIds.Length == 2)
                {
                    var confClass = ConfClass.Get(classIds[0]);
                    if (confClass != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(confClass.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.special_attack, confClass.icon);
                    }
                    else
                    {
                        GameObject_Item1.SetActive(false);
                    }
                    var secondClass = ConfClass.Get(classIds[1]);
                    if (secondClass != null)
                    {
                        GameObject_Item2.SetActive(true);
                        Text_ItemText2.text = LanguageManager.Instance.GetLanguageText(secondClass .description);
                        Image_Item2.sprite = ReplaceAssetManager.LoadSprite(IconType.special_attack, secondClass.icon);
                    }
                    else
                    {
                        GameObject_Item2.SetActive(false);
                    }
                }
                else if (classIds.Length == 1)
                {
                    var confClass = ConfClass.Get(classIds[0]);
                    if (confClass != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(confClass.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.special_attack, confClass.icon);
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

                // par2 lists 1-based slot numbers. For example, {1,3} hides all five icons and
                // then shows Image1 and Image3. The values must be 1..5 to index into Image_Items.
                var heros = config.par2;
                if (heros.Length != 0)
                {
                    GameObject_Item3.SetActive(true);
                    foreach (var image in Image_Items)
                    {
                        image.gameObject.SetActive(false);
                    }
                    for (var i = 0; i < heros.Length; i++)
                    {
                        Image_Items[heros[i] - 1].gameObject.SetActive(true);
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

            // Any visible condition row hides the empty text and leaves exactly one description
            // listener on the panel. With nothing shown, the panel has no listener and a tap does
            // nothing.
            if (GameObject_Item1.activeInHierarchy || GameObject_Item2.activeInHierarchy || GameObject_Item3.activeInHierarchy)
            {
                GameObject_Empty.SetActive(false);
                this.GameButton_Desc.onEnableClick.RemoveAllListeners();
                this.GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            }
            else
            {
                GameObject_Empty.SetActive(true);
                this.GameButton_Desc.onEnableClick.RemoveAllListeners();
            }

            //Team Info
            int TeamCost = 0;
            int TeamPower = 0;
            // Cost is shown against the cap for the player's level from ConfHuman; a cost of 12 at
            // a level whose teamCost is 30 reads "12/30".
            currentTeamData.GetTeamCostAndPower(out TeamCost, out TeamPower);
            Text_TeamCost.text = string.Format("{0}/{1}", TeamCost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            Text_TeamPower.text = TeamPower.ToString();
            GameButton_Apply.gameObject.SetActive(false);
            RefreshTokenInfo();
            // Removes the previous open's slot views first; without this, each reopen would add
            // five more.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            //Hero Troop Item
            for (var i = 1; i <= 5; i++)
            {
                var item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                item.gameObject.SetActive(true);
                HeroData heroData = currentTeamData.GetHeroData(i);
                TroopData troopData = currentTeamData.GetTroopData(i);
                ArtifactData artifactData = currentTeamData.GetArtifactData(i);
                item.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i, 0);
            }

            //Item
            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);

            // Always builds four item slots, 0..3. Slots at or beyond itemList.Count get null
            // data, so with two items, slots 2 and 3 are drawn empty.
            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            int ItemCount = currentTeamData.itemList.Count;
            for (var i = 0; i < 4; i++)
            {
                var item = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                item.gameObject.SetActive(true);
                ItemData itemData = null;
                if (i < ItemCount)
                {
                    itemData = ItemModel.Instance.GetDataByKey( currentTeamData.itemList[i]);
                }
                item.InitUI(i, itemData, OnClickItem);
            }

            // A zero sendFightTime lets the first fight tap after opening pass the debounce in
            // onHandleClickFight.
            sendFightTime = 0;
            ScBattleReturn = false;
            // The bless button appears only when the tower model holds at least one current buff.
            if (HotSingleton<BabylonTowerModel>.Instance.curBuffList.Count > 0)
            {
                GameButton_Bless.gameObject.SetActive(true);
            }
            else
            {
                GameButton_Bless.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Redraws the energy counter as current/max and the cost on the fight button; it also runs
        /// on each REFRESH_TOKEN notification.
        /// </summary>
        void RefreshTokenInfo()
        {
            Text_TokNum.text = string.Format("{0}/{1}", PlayerModel.Instance.BTEnergy, CommonUtil.GetMaxBTEnergy());
            FillTokObj.SetActive(false);

            Text_NeedFightTok.text = string.Format("{0}",_babylonTowerParam.needToken);
            // One color when current energy covers needToken, the other when it falls short.
            Text_NeedFightTok.color = PlayerModel.Instance.BTEnergy >= _babylonTowerParam.needToken ? new Color32(173,255,49,255) : new Color32(246,83,86,255);
            int itemNum = 0;
            // The refill shortcut is considered only when short. It reads item 4005, the same id
            // as BTEnergyItemId, and shows only with a positive count.
            if (PlayerModel.Instance.BTEnergy < _babylonTowerParam.needToken)
            {
                var item = ItemModel.Instance.GetDataByKey(4005);
                if (item != null)
                {
                    itemNum = item.Num;
                }

                FillTokObj.SetActive(itemNum > 0);
            }
        }
        /// <summary>
        /// Removes exactly the two notifications OnOpen added.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
        }

        /// <summary>
        /// Back is ignored while the blocking background is shown or within 15 seconds of the last
        /// sendFightTime; otherwise it takes the same path as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (GameButton_BeforBattleBG.gameObject.activeSelf) return;
            if (Time.realtimeSinceStartup - sendFightTime < 15f) return;
            OnClickClose();
        }

        /// <summary>
        /// Opens the hero picker for one slot, passing this window's Id and the original Data along
        /// with the team and position.
        /// </summary>
        private void OnClickHero(int position)
        {
            Window_ChangeHeroForEditTeam_New.Param param = new Window_ChangeHeroForEditTeam_New.Param()
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn =_babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            };
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, param);
        }

        private void OnClickTeamTroop(int position)
        {
            Window_ChangeTroopForEditTeam_New.Param param = new Window_ChangeTroopForEditTeam_New.Param()
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            };
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, param);
        }

        /// <summary>
        /// Unlike the hero and troop pickers, this passes the _babylonTowerParam struct as Data,
        /// which the cast branch of OnData accepts.
        /// </summary>
        private void OnClickTeamArtifact(int position)
        {
            Window_ChangeArtifactForEditTeam.Param param = new Window_ChangeArtifactForEditTeam.Param()
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _babylonTowerParam
            };
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, param);
        }

        /// <summary>
        /// Opens the item picker through WindowMemoryManager under 1225 with the stored parameters;
        /// CloseWindow hides that same id.
        /// </summary>
        private void OnClickItem()
        { 
            Window_ChangeItemForEditTeam_New.Param param = new Window_ChangeItemForEditTeam_New.Param()
            {
                TeamID = _babylonTowerParam.teamId,
                specialAttackSn = _babylonTowerParam.specialAttackSn
            };
            WindowMemoryManager.ShowWindow(1225, _babylonTowerParam, WindowID.WindowID_ChangeItemForEditTeam, param);
        }

        /// <summary>
        /// With unsaved edits, a confirmation opens. Confirm saves and then closes, while cancel
        /// closes without saving. Both end in CloseWindow, which deletes the edit data.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param();
                param.CancelAc = CloseWindow;
                param.NotarizeAc = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true);
                    CloseWindow();
                };
                param.TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06");
                param.InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07");
                param.CancelID = "UI_Window_TwiceNotarize_08";
                param.NotarizeID = "UI_Window_TwiceNotarize_09";
                param.OpenType = OpenTwiceNotarizeType.Exit;
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);

            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Hides any confirmation dialog and this window, then deletes the edit data, so an unsaved
        /// edit is dropped.
        /// </summary>
        private void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(1225);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Checks run in order, and each blocking one returns: debounce or relogin, energy, empty
        /// team, then a full hero bag. Only a tap that passes all of them reaches OnFight directly.
        /// </summary>
        private void onHandleClickFight()
        {
            // With sendFightTime at zero after OnOpen, the first tap passes; a second tap within
            // 15 seconds of a send is ignored.
            if ((sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15f)
                || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            if (PlayerModel.Instance.BTEnergy < _babylonTowerParam.needToken)
            {
                string titleText = LanguageManager.Instance.GetLanguageText("out_of_tower_energy_title");
                var descText = LanguageManager.Instance.GetLanguageText("out_of_tower_energy_desc");
                var middleBtnText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                // The middle button changes to the use-item text only when the player holds at
                // least one energy item.
                if (GetBTEnergyItemNum() > 0)
                {
                    middleBtnText = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
                }
                WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript, new Window_MineOutOfEnergyScript.Param()
                {
                    TitleText = titleText,
                    DescText = descText,
                    Type = MineTwiceNotarizeType.OneButton,
                    MiddleText = middleBtnText,
                    energyType = EnergyType.BTEnergy,
                    OnMiddleClick = () =>
                    {
                        // Re-reads the count at click time, so the add-energy window opens only if
                        // items are still held.
                        if (GetBTEnergyItemNum() > 0)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, new Window_AddVitScript.Param { itemId = BTEnergyItemId });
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
                    OpenType = OpenTwiceNotarizeType.Ok
                });
                return;
            }

            if(HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                // With 10 bag tiers: after 3 purchases, nextBuyNum is 4 and the gem cost comes
                // from tier 4. After 9 or more purchases, it clamps to 10, and once 10 are bought,
                // isGoHero is true.
                bool isGoHero = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int nextBuyNum = (PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : (PlayerModel.Instance.BuyHeroBagAmount + 1));
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(nextBuyNum).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHero,
                    ShopAc = OpenShop
                });
                return;
            }

            OnFight();
        }

        /// <summary>
        /// Switches to the waiting state, fills and saves the team, triggers the send callback, and
        /// records sendFightTime last for the debounce.
        /// </summary>
        void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            // If no QUEST_BATTLE notification clears ScBattleReturn within 15 seconds, the fight
            // button and background return to idle.
            this.SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15f);
            //send fight 
            Singleton<EditTeamNewModel>.Instance.FillItem(_babylonTowerParam.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true);
            ScreenManager.HideScreen(2);
            // The full-bag dialog may still be open when OnFight runs as its cancel action, so it
            // is hidden here.
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }

            _babylonTowerParam.OnSendFight.Invoke();
            sendFightTime = Time.realtimeSinceStartup;
        }
        
        /// <summary>
        /// Sends one hero-bag purchase request; nothing in this window waits for or reads the
        /// reply.
        /// </summary>
        void BuyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag(), true);
        }
        void OpenShop()
        {
            // When the shop closes, window 1225 is shown again with the stored parameters, which
            // OnData takes through its cast branch.
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem, CloseCallBack = () => {  WindowManager.ShowWindow(1225, _babylonTowerParam);} });
        }
        #region 详情按钮回调
        private void onHandleTeamPower()
        {
            // Both team tips use fixed screen positions, left for power and right for cost.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213 - 0, 729 - 0));
        }
        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216 - 0, 729 - 0));
        }
        private void onHandleClickToken()
        {
            // The tip is placed just below the energy widget's world position.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4005"), LanguageManager.Instance.GetLanguageText("tower_energy_tips_desc"), new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), pivot: 0.5f, isClose: false);
        }
        private void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("special_team_desc_003"), LanguageManager.Instance.GetLanguageText("special_team_class_elements_txt"), new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y+1.5f), pivot: 0.5f, isClose: false);
        }
        private void onHandleClickBless()
        {
            // With buffs present, shows the blessing list tip; otherwise shows a plain description
            // tip under the button.
            if (HotSingleton<BabylonTowerModel>.Instance.curBuffList.Count > 0)
            {
                TipManager.Instance.ShowBTBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"), new Vector2(0, GameButton_Bless.transform.position.y), pivot: 0.5f);
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"), LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"), new Vector2(GameButton_Bless.transform.position.x, GameButton_Bless.transform.position.y - 0.7f), pivot: 0.5f, isClose: false);
            }

        }
        #endregion
        #region 预加载资源逻辑
        private float sendFightTime;
        /// <summary>
        /// 下载准备完成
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
        /// 全部资源加载完成IN model
        /// </summary>
        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }
        /// <summary>
        /// 加载进度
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
        /// 接受服务器通知，准备战斗
        /// </summary>
        private void OnBattleReady(object value)
        {
            ScBattleReturn = false;
            // 请求ui资源
            BattlePreLoadRes.preLoadRes(_babylonTowerParam.teamId, _babylonTowerParam.CombatLevelsID, startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);

            // Shows the blocking background, so OnBack is ignored during the preload.
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }
        /// <summary>
        /// On failure, shares LoadFailHandle with startUtRotation. On success, it collects garbage
        /// and then defers hiding the UI and calling OnBeforeBattle through SetFrameOut with 2.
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
                _babylonTowerParam.OnBeforeBattle.Invoke();
            });
        }
        /// <summary>
        /// 下载失败，所有按钮正常运作
        /// </summary>
        private void LoadFailHandle()
        {
            // Stopping the load also hides the overlay and restores the fight button, so OnBack
            // works again.
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            // Shows the network failure tip after the buttons are restored.
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }
        #endregion
        
        /// <summary>
        /// Returns the held count of BTEnergyItemId, or 0 when the item model has no entry for it.
        /// </summary>
        private int GetBTEnergyItemNum()
        {
            int itemNum = 0;
            var item = ItemModel.Instance.GetDataByKey(BTEnergyItemId);
            if (item != null)
            {
                itemNum = item.Num;
            }

            return itemNum;
        }
    }
}
