/*
 * Shows and edits one team for an infinite tower battle, then starts that battle. OnData turns the
 * window's Data into an InfiniteTowerParam, and OnOpen uses it to build the screen from
 * EditTeamNewModel's team data, the special attack config and the player's energy. A fight click
 * passes a repeat-click guard and checks for energy, an empty team and a full hero bag. OnFight
 * then saves the team and calls OnSendFight. A later "ApplicationCMD_QUEST_BATTLE" notification
 * triggers OnBattleReady, which preloads resources and, on success, calls OnBeforeBattle.
 * sendFightTime, ScBattleReturn and the before-battle blocker's active state are shared by these
 * steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using HotMsg;

namespace Hot_Project
{
    // 无尽之塔编辑英雄队伍窗口
    public class Window_EditTeamInfiniteTower : UIWindow
    {
        /// <summary>
        /// The window's own copy of its launch values. OnClickItem, OpenShop and the artifact
        /// window pass a boxed copy back as Data when this window reopens, which is why OnData also
        /// accepts this type directly.
        /// </summary>
        public struct InfiniteTowerParam
        {
            public int CombatLevelsID; // 战役关卡id
            public int teamId;
            public int specialAttackSn; // 无尽神力sn
            /// <summary>
            /// Compared with InfiniteTowerModel.energy in RefreshTokenInfo, for the text color and
            /// FillTok, and in onHandleClickFight, which blocks the fight when energy is below it.
            /// </summary>
            public int needToken; // 需求结晶数量
            /// <summary>
            /// Read once by OnOpen, which clears it on the window's copy before filling items.
            /// Copies handed out after that carry false.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Called by OnFight after the team save request, so it must be non-null whenever a
            /// fight can be reached.
            /// </summary>
            public Action OnSendFight;
            /// <summary>
            /// Called only after preloading succeeds, deferred through UnityUtil.SetFrameOut.
            /// </summary>
            public Action OnBeforeBattle;
            public int EnemyPowerNum; // 敌方战力
        }

        /// <summary>
        /// Its active state doubles as a busy flag. OnFight, startUtRotation and OnBattleReady show
        /// it, stopUtRotation hides it, and OnBack ignores back presses while it is shown.
        /// </summary>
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


        public Transform HeroTroopGroup;
        public GameButton GameButton_Desc;
        private TextMeshProUGUI Text_ItemText1;
        private Image Image_Item1;
        private TextMeshProUGUI Text_ItemText2;
        private Image Image_Item2;

        /// <summary>
        /// The five class images Image1..Image5 under Item3/Imgs, kept at list indexes 0..4 and
        /// filled by OnInit.
        /// </summary>
        private List<Image> Image_Items = new List<Image>();
        private GameObject GameObject_Item1;
        private GameObject GameObject_Item2;
        private GameObject GameObject_Item3;
        private GameObject GameObject_Empty;

        private Transform BttleItemGroup;
        private GameObject RectItemObj;
        private GameObject ItemEmptyObj;

        private GameButton GameButton_Fight;
        private GameButton GameButton_Apply;

        private GameObject Rect_NoUt;
        private GameObject Rect_Ut;
        private TextMeshProUGUI Text_NeedFightTok;
        private GameObject FillTokObj;
        private WindowDownloadTip downloadTip;

        private InfiniteTowerParam _infiniteTowerParam;
        /// <summary>
        /// The stock of this item decides whether FillTok shows, which label the out-of-energy
        /// dialog's button gets, and whether that button opens the add window.
        /// </summary>
        private int InfiniteEnergyItemId = 4011;
        private TeamData currentTeamData;
        /// <summary>
        /// Realtime of the last fight send. 0 means nothing has been sent since OnOpen, and the
        /// click guard treats 0 as no send.
        /// </summary>
        private float sendFightTime = 0f;

        /// <summary>
        /// Set true by OnFight and cleared by OnBattleReady. OnFight's 15 second timeout restores
        /// the idle fight button only while this is still true, that is, when the battle
        /// notification never arrived.
        /// </summary>
        public bool ScBattleReturn = false;

        protected override void OnInit()
        {
            base.OnInit();

            this.GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            this.GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            this.Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            this.GameButton_Tok = this.Rect_Tok.GetComponent<GameButton>();
            this.Image_Tok = FindChildComponent<Image>("Image_Tok",this.Rect_Tok);
            this.Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum",this.Rect_Tok);

            this.Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            this.Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            this.GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            this.Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", this.GameButton_TeamPower.gameObject);
            this.GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            this.Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", this.GameButton_TeamCost.gameObject);

            this.GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
            this.Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
            this.Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
            this.Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
            this.Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");

            this.GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
            this.GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");
            this.GameObject_Item3 = FindChild("Rect_Condition/Items/Item3");
            this.GameObject_Empty = FindChild("Rect_Condition/Text_Empty");
            // Cleared before refilling so that running OnInit again cannot append a second set of
            // five images.
            this.Image_Items.Clear();
            for (int i = 0; i < 5; i++)
            {
                this.Image_Items.Add(FindChildComponent<Image>("Rect_Condition/Items/Item3/Imgs/Image" + (i + 1).ToString()));
            }

            this.HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            this.BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            this.RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            this.ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            this.GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            this.GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            this.Rect_NoUt = FindChild("Rect_NoUt", this.GameButton_Fight.gameObject);
            this.Rect_Ut = FindChild("Rect_Ut", this.GameButton_Fight.gameObject);
            this.Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", this.Rect_NoUt);
            this.FillTokObj = FindChild("FillTok");
            this.downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            this.GameButton_Close.onEnableClick.AddListener(OnClickClose);
            this.GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            this.GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            this.GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            this.GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            // The Desc listener is also removed and re-added by OnOpen, depending on whether any
            // condition slot is shown.
            this.GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
        }

        protected override void OnData()
        {
            base.OnData();

            // Two Data shapes are accepted. This message type is copied field by field into a new
            // InfiniteTowerParam.
            if(this.Data is EditTeamParamInfiniteTower)
            {
                EditTeamParamInfiniteTower param_justMsg = (EditTeamParamInfiniteTower)this.Data;

                _infiniteTowerParam = new InfiniteTowerParam
                {
                    CombatLevelsID = param_justMsg.CombatLevelsID,
                    teamId = param_justMsg.teamId,
                    specialAttackSn = param_justMsg.specialAttackSn,
                    OnSendFight = param_justMsg.OnSendFight,
                    OnBeforeBattle = param_justMsg.OnBeforeBattle,
                    needToken = param_justMsg.needToken,
                    isFillItem = param_justMsg.isFillItem,
                    EnemyPowerNum = param_justMsg.EnemyPowerNum
                };
            }
            else
            {
                // Any other Data must be a boxed InfiniteTowerParam. Another type makes this cast
                // throw.
                _infiniteTowerParam = (InfiniteTowerParam)Data;
            }
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        public override bool IsAutoClose { get => false; }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Each subscription here has a matching Remove in OnClose, so callbacks only arrive
            // while the window is open.
            NotificationManager.Instance.Add("ApplicationCMD_InfiniteTowerEnergyUpdate", OnInfiniteTowerEnergyUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);

            // Puts the fight button back in its idle state and hides the blocker, in case a
            // previous open ended during a fight send.
            stopUtRotation();
            this.downloadTip.StopCheck();

            GameButton_BeforBattleBG.gameObject.SetActive(false);

            // 检查队伍里面英雄问题
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_infiniteTowerParam.teamId);
            // Team checks and cancelling pending edit operations happen before GetShowTeamData, so
            // the team read below reflects them.
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();

            Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
            Text_TeamName.text = LanguageManager.Instance.GetLanguageText("infinite_tower_enter_name");

            // Items are filled before the team data is read, so the item slots built at the end of
            // OnOpen include them.
            if(_infiniteTowerParam.isFillItem)
            {
                _infiniteTowerParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(_infiniteTowerParam.teamId, int.MaxValue);
            }

            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_infiniteTowerParam.teamId);

            ConfSpecialAttack specialAttackConfig = ConfSpecialAttack.Get(_infiniteTowerParam.specialAttackSn);
            if (specialAttackConfig != null)
            {
                // par1 holds up to two class ids. Two ids drive Item1 and Item2, one id drives
                // only Item1, and any other length hides both. An id with no ConfClass entry hides
                // its own slot.
                if(specialAttackConfig.par1.Length == 2)
                {
                    ConfClass confClass1 = ConfClass.Get(specialAttackConfig.par1[0]);
                    if(confClass1 != null)
                    {
                        this.GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(confClass1.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.ClassIcon, confClass1.icon);
                    }
                    else
                    {
                        this.GameObject_Item1.SetActive(false);
                    }
                    ConfClass confClass2 = ConfClass.Get(specialAttackConfig.par1[1]);
                    if (confClass2 != null)
                    {
                        this.GameObject_Item2.SetActive(true);
                        Text_ItemText2.text = LanguageManager.Instance.GetLanguageText(confClass2.description);
                        Image_Item2.sprite = ReplaceAssetManager.LoadSprite(IconType.ClassIcon, confClass2.icon);
                    }
                    else
                    {
                        this.GameObject_Item2.SetActive(false);
                    }
                }
                else if(specialAttackConfig.par1.Length == 1)
                {
                    ConfClass confClass1 = ConfClass.Get(specialAttackConfig.par1[0]);
                    if (confClass1 != null)
                    {
                        this.GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(confClass1.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.ClassIcon, confClass1.icon);
                    }
                    else
                    {
                        this.GameObject_Item1.SetActive(false);
                    }
                    this.GameObject_Item2.SetActive(false);
                }
                else
                {
                    this.GameObject_Item1.SetActive(false);
                    this.GameObject_Item2.SetActive(false);
                }

                // par2 lists image positions counted from 1. For example, par2 = {2, 5} hides all
                // five images and then shows Image2 and Image5. Values outside 1 to 5 index past
                // Image_Items and throw.
                if (specialAttackConfig.par2.Length > 0)
                {
                    this.GameObject_Item3.SetActive(true);
                    foreach (var image in Image_Items)
                    {
                        image.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < specialAttackConfig.par2.Length; i++)
                    {
                        Image_Items[specialAttackConfig.par2[i] - 1].gameObject.SetActive(true);
                    }
                }
                else
                {
                    this.GameObject_Item3.SetActive(false);
                }
            }
            else
            {
                this.GameObject_Item1.SetActive(false);
                this.GameObject_Item2.SetActive(false);
                this.GameObject_Item3.SetActive(false);
            }

            // If any condition slot is visible, Desc is rebound to show the condition tip.
            // Otherwise the empty text shows and Desc gets no listener. Removing before adding
            // keeps exactly one listener across repeated opens.
            if(this.GameObject_Item1.activeInHierarchy || this.GameObject_Item2.activeInHierarchy || this.GameObject_Item3.activeInHierarchy)
            {
                this.GameObject_Empty.SetActive(false);
                GameButton_Desc.onEnableClick.RemoveAllListeners();
                GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            }
            else
            {
                this.GameObject_Empty.SetActive(true);
                GameButton_Desc.onEnableClick.RemoveAllListeners();
            }

            int cost;
            int power;

            cost = 0;
            power = 0;
            this.currentTeamData.GetTeamCostAndPower(out cost, out power);

            // Cost is shown against the teamCost of the player's current level in ConfHuman. For
            // example, cost 35 with a level limit of 60 shows "35/60".
            this.Text_TeamCost.text = string.Format("{0}/{1}", cost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            this.Text_TeamPower.text = power.ToString();

            this.GameButton_Apply.gameObject.SetActive(false);

            RefreshTokenInfo();

            // 判断是否被使用过无尽挑战队伍
            bool isHaveFightHero = false;
            // Checks positions 1 to 5. If HeroInInfiniteTowerAssist is true for any hero, the
            // whole team is cleared, not just that slot, before the slots below are built.
            for(int i = 1; i <= 5; ++i)
            {
                HeroData heroData = currentTeamData.GetHeroData(i);
                if(heroData != null && HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(heroData.ID))
                {
                    isHaveFightHero = true;
                    break;
                }
            }
            if(isHaveFightHero)
            {
                currentTeamData.Clear();
            }

            // Old slots are removed first so repeated opens do not stack slot objects. Five hero
            // slots are then created, one per position, and their callbacks receive that position.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            for (int i = 1; i <= 5; i++)
            {
                HeroAndSoldierItem_New heroAndSoldierItem = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                heroAndSoldierItem.gameObject.SetActive(true);

                HeroData heroData = currentTeamData.GetHeroData(i);
                TroopData troopData = currentTeamData.GetTroopData(i);
                ArtifactData artifactData = currentTeamData.GetArtifactData(i);

                heroAndSoldierItem.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.BothWithAssist, i);
            }

            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);

            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            int itemIdCount = currentTeamData.itemList.Count;
            // Always builds four item slots. The first itemList.Count slots get item data and the
            // rest get null. For example, two items fill slots 0 and 1 and leave 2 and 3 empty.
            // Entries past the fourth are not shown.
            for (int i = 0; i < 4; i++)
            {
                ItemForEditTeam_New itemForEdit = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                itemForEdit.gameObject.SetActive(true);
                ItemData itemData = null;
                if (i < itemIdCount)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }
                itemForEdit.InitUI(i, itemData, OnClickItem);
            }

            // Resets both fight guards for this open, so the repeat-click and back guards start
            // clear.
            this.sendFightTime = 0f;
            this.ScBattleReturn = false;
        }

        private void OnInfiniteTowerEnergyUpdate(object value)
        {
            RefreshTokenInfo();
        }

        private void RefreshTokenInfo()
        {
            int nowNum = HotSingleton<InfiniteTowerModel>.Instance.energy;
            int maxNum = HotCommonUtil.GetMaxInfiniteEnergy();
            // The display is clamped while the checks use the raw value. With energy 120 and a max
            // of 100, the text shows "100/100".
            this.Text_TokNum.text = string.Format("{0}/{1}", Math.Min(nowNum, maxNum), maxNum);

            FillTokObj.SetActive(false);
            this.Text_NeedFightTok.text = string.Format("{0}", _infiniteTowerParam.needToken);
            // The first color is used when energy covers needToken and the second when it does
            // not.
            this.Text_NeedFightTok.color = nowNum >= _infiniteTowerParam.needToken ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
            int itemNum = 0;
            // FillTok shows only when energy is short and at least one energy item is held. In
            // every other case it stays hidden from the line above.
            if(nowNum < _infiniteTowerParam.needToken)
            {
                ItemData data = ItemModel.Instance.GetDataByKey(InfiniteEnergyItemId);
                if(data != null)
                {
                    itemNum = data.Num;
                }
                FillTokObj.SetActive(itemNum > 0);
            }
        }



        protected override void OnClose()
        {
            base.OnClose();

            // Stops the download tip and drops both notification subscriptions made in OnOpen.
            this.downloadTip.StopCheck();

            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_InfiniteTowerEnergyUpdate", OnInfiniteTowerEnergyUpdate);
        }

        public override void OnBack()
        {
            base.OnBack();

            // Back is ignored while the before-battle blocker is shown, since a fight send or
            // resource load is in progress.
            if(this.GameButton_BeforBattleBG.gameObject.activeSelf == true)
            {
                return;
            }

            // Back is also ignored within 15 seconds of sendFightTime, matching the window used by
            // the fight click guard and OnFight's timeout.
            if(Time.realtimeSinceStartup - this.sendFightTime < 15f)
            {
                return;
            }

            OnClickClose();
        }

        private void OnClickHero(int position)
        {
            // Each change window gets the team id, special attack sn, the clicked position, this
            // window's Id and Data, which are used to reopen this window.
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param { TeamID = _infiniteTowerParam.teamId, specialAttackSn = _infiniteTowerParam.specialAttackSn, OperatePosition = position, EditTeamWindow = this.Id, Data = this.Data });
        }

        private void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param { TeamID = _infiniteTowerParam.teamId, specialAttackSn = _infiniteTowerParam.specialAttackSn, OperatePosition = position, EditTeamWindow = this.Id, Data = this.Data });
        }

        private void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param { TeamID = _infiniteTowerParam.teamId, specialAttackSn = _infiniteTowerParam.specialAttackSn, OperatePosition = position, EditTeamWindow = this.Id, Data = _infiniteTowerParam });
        }

        /// <summary>
        /// Opens the item change window through WindowMemoryManager, which is also given this
        /// window's type and current InfiniteTowerParam.
        /// </summary>
        private void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(HotWindowType.Window_EditTeamInfiniteTower, _infiniteTowerParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param { TeamID = _infiniteTowerParam.teamId, specialAttackSn = _infiniteTowerParam.specialAttackSn });
        }

        private void OnClickClose()
        {
            // If EditTeamNewModel reports an edit, a confirmation is shown first. Cancel closes
            // without saving, and confirm sends CSSaveTeam and then closes.
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.Normal,
                    CancelAc = CloseWindow,
                    NotarizeAc = delegate ()
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
                        CloseWindow();
                    }
                });
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Hides any open confirmation and this window, then deletes the model's edit data. The
        /// confirm path saves before this runs.
        /// </summary>
        private void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(HotWindowType.Window_EditTeamInfiniteTower);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        private void onHandleClickFight()
        {
            // && binds tighter than ||, so this blocks when a send happened under 15 seconds ago,
            // or whenever BattleReloginModel.CheckReloginUpdate returns true. With sendFightTime
            // at 0, only the second check can block.
            if (sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }

            // Energy is below needToken. The button label depends on the item count now, and the
            // count is checked again on click because it may change while the dialog is open.
            if (HotSingleton<InfiniteTowerModel>.Instance.energy < _infiniteTowerParam.needToken)
            {
                string titleText = LanguageManager.Instance.GetLanguageText("out_of_infinite_tower_energy_title");
                string descText = LanguageManager.Instance.GetLanguageText("out_of_infinite_tower_energy_desc");
                string btnText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                if (GetInfiniteEnergyItemNum() > 0)
                {
                    btnText = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
                }
                WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript, new Window_MineOutOfEnergyScript.Param()
                {
                    TitleText = titleText,
                    DescText = descText,
                    Type = MineTwiceNotarizeType.OnlySure,
                    MiddleText = btnText,
                    energyType = EnergyType.DestroyEnergy,
                    OnMiddleClick = delegate ()
                    {
                        if (GetInfiniteEnergyItemNum() > 0)
                        {
                            WindowManager.ShowWindow(HotWindowType.Window_HotAddVit, new Window_HotAddVitScript.Param { itemId = InfiniteEnergyItemId });
                        }
                    }
                });
                return;
            }

            // A team with no heroes is refused with an OK-only notice and no save.
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param() { TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"), InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"), OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"), OpenType = OpenTwiceNotarizeType.OnlyOK });
                return;
            }

            // The hero bag is full. The gem cost comes from the next ConfHeroBag entry, capped at
            // array.Count. For example, with 3 bought and 5 entries, nowAmount is 4 and
            // IsGoHeroList is false. With 4 or more bought, nowAmount is 5, and IsGoHeroList is
            // true once 5 have been bought. Cancel still goes on to OnFight.
            if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                bool isGoHeroListEnable = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                int nowAmount = PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : PlayerModel.Instance.BuyHeroBagAmount + 1;
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(nowAmount).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHeroListEnable,
                    ShopAc = OpenShop
                });
                return;
            }

            OnFight();
        }

        /// <summary>
        /// Switches the button to its busy state and shows the blocker before anything is sent, so
        /// repeated clicks and back presses hit the guards.
        /// </summary>
        private void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);

            ScBattleReturn = true;
            // Fallback. If no battle notification has cleared ScBattleReturn within 15 seconds,
            // the idle button is restored and the blocker hidden.
            SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15.0f);

            // Items are filled before the save, so the saved team carries them.
            Singleton<EditTeamNewModel>.Instance.FillItem(_infiniteTowerParam.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
            ScreenManager.HideScreen(2);

            // Closes the hero bag dialog when OnFight was reached through its cancel button.
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }

            _infiniteTowerParam.OnSendFight();

            // Stamped last, after the send, and read by the click guard and OnBack.
            this.sendFightTime = Time.realtimeSinceStartup;
        }

        private void BuyHeroBagNum()
        {
            // Only sends the purchase request. The response is not handled in this window.
            HotNet.Send(new CSBuyHeroBag(), true);
        }

        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () => { WindowManager.ShowWindow(HotWindowType.Window_EditTeamInfiniteTower, _infiniteTowerParam); }
            });
        }

        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 729f));
        }

        private void onHandleClickToken()
        {
            // The tip title uses the language key for the same item id as InfiniteEnergyItemId and
            // is placed 0.7 units below the token icon.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4011"), LanguageManager.Instance.GetLanguageText("infinite_tower_energy_tips_desc"), new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), 0.5f);
        }

        private void onHandleClickDesc()
        {
            // The condition tip is placed 1.5 units above the condition area. It is only reachable
            // while OnOpen has left this listener bound.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("special_team_desc_003"), LanguageManager.Instance.GetLanguageText("special_team_class_elements_txt"), new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f);
        }

        /// <summary>
        /// Preload start callback. A positive failCount goes to the shared failure handling, and
        /// otherwise the busy button and blocker are shown.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
            }
            else
            {
                Rect_Ut.SetActive(true);
                Rect_NoUt.SetActive(false);
                GameButton_BeforBattleBG.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Returns to the idle state. It is used on open and after a load failure.
        /// </summary>
        private void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignored when sumCount is 0. The first report with nothing loaded starts the tip, and
        /// every report updates its progress.
        /// </summary>
        private void downloadProgress(int loadedCount, int sumCount)
        {
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {
                    this.downloadTip.StartDownload();
                    this.downloadTip.SetProgress(loadedCount, sumCount);
                }
                else
                {
                    this.downloadTip.SetProgress(loadedCount, sumCount);
                }
            }
        }

        /// <summary>
        /// Clearing ScBattleReturn stops OnFight's 15 second fallback from resetting the button
        /// while resources load. Preloading uses the team and combat level ids and the three
        /// callbacks below.
        /// </summary>
        private void OnBattleReady(object value)
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_infiniteTowerParam.teamId, _infiniteTowerParam.CombatLevelsID, startUtRotation, this.downloadProgress, this.handleOnLoadAssetFinished);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// On failure the shared failure handling runs. On success a collection is forced, then UI
        /// faces are hidden and OnBeforeBattle is called through the deferred callback.
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
            }
            else
            {
                GC.Collect();
                UnityUtil.SetFrameOut(2, delegate ()
                {
                    UIFaceManager.Hide();
                    _infiniteTowerParam.OnBeforeBattle();
                });
            }
        }

        /// <summary>
        /// Stops preloading, restores the idle button and hides the blocker, then shows the
        /// connection tip. A later fight click is still subject to the 15 second guard.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }

        /// <summary>
        /// Same lookup as in RefreshTokenInfo. It returns 0 when ItemModel has no entry for the
        /// item.
        /// </summary>
        private int GetInfiniteEnergyItemNum()
        {
            int itemNum = 0;
            ItemData data = ItemModel.Instance.GetDataByKey(InfiniteEnergyItemId);
            if (data != null)
            {
                itemNum = data.Num;
            }
            return itemNum;
        }
    }
}
