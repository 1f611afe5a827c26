/*
 * Runs a full-screen team setup screen shown before a quest-level fight. It lists the team's five
 * hero/troop/artifact slots and four item slots, the level's buff icons, the special-attack class
 * conditions and the PVE energy cost, and then sends the fight. The caller passes a Param through
 * Data, which OnData stores and OnOpen reads, so Data must be set before the window opens.
 * Pressing fight saves the team and calls OnSendFight. When the battle-ready notification arrives,
 * OnBattleReady preloads the battle assets, and after a successful load OnBeforeBattle is called.
 * OnOpen registers the notification callbacks and OnClose removes them.
 */
using DG.Tweening;
using HotMsg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Hot_Project
{
    public class Window_EditTeamByBuff : UIWindow
    {
        private GameObject Rect_Tok;
        private GameButton GameButton_Tok;
        private TextMeshProUGUI Text_TokNum;
        private Image Image_Tok;
        private GameButton GameButton_Close;
        private GameButton GameButton_TeamPower;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamTitle;
        private TextMeshProUGUI Text_TeamName;
        private GameButton GameButton_TeamCost;
        private TextMeshProUGUI Text_TeamCost;
        public Transform HeroTroopGroup;
        public GameButton GameButton_Desc;
        private TextMeshProUGUI Text_ItemText1;
        private Image Image_Item1;
        private TextMeshProUGUI Text_ItemText2;
        private Image Image_Item2;
        private GameObject GameObject_Item0;
        private GameObject GameObject_Item1;
        private GameObject GameObject_Item2;
        private GameObject GameObject_Item3;
        private GameObject GameObject_Empty;
        private GameObject ItemEmptyObj;
        private GameObject RectItemObj;
        private Transform BttleItemGroup;
        private GameObject FillTokObj;
        private GameButton GameButton_Fight;
        private GameObject Rect_NoUt;
        private TextMeshProUGUI Text_NeedFightTok;
        private GameObject Rect_Ut;
        private GameButton GameButton_Apply;
        private GameButton GameButton_BeforBattleBG;
        /// <summary>
        /// Download progress display for battle assets. downloadProgress starts it, and OnOpen and
        /// OnClose stop it.
        /// </summary>
        private WindowDownloadTip downloadTip;
        /// <summary>
        /// Set in OnData from Data. Param is a struct, so this is an unboxed copy: clearing
        /// isFillItem in OnOpen changes only this field, not the value still held in Data.
        /// </summary>
        private Window_EditTeamByBuff.Param _byBuffParam;
        /// <summary>
        /// The five condition icons under Item3, in order Image1..Image5, so a par2 value n maps to
        /// index n - 1.
        /// </summary>
        private List<Image> Image_Items = new List<Image>();
        /// <summary>
        /// The two buff icons under Item0. Index i shows BuffList[i].
        /// </summary>
        private List<Image> Image_Buffs = new List<Image>();
        private TeamData currentTeamData;
        private ConfSpecialAttack confSpecialAttack;
        /// <summary>
        /// Set to Time.realtimeSinceStartup when a fight is sent, and reset to 0 in OnOpen. OnBack
        /// and onHandleClickFight use it to ignore input for 15 seconds after a send.
        /// </summary>
        private float sendFightTime;
        /// <summary>
        /// Set true by OnFight and cleared by OnBattleReady and OnOpen. OnFight's 15-second timeout
        /// restores the idle fight button only while this is still true, meaning no battle-ready
        /// notification has arrived.
        /// </summary>
        public bool ScBattleReturn;
        /// <summary>
		/// On the initialize event, which is called when Initialize the UIWindow done.
		/// </summary>
		protected override void OnInit()
        {
            // Looks up every widget once by hierarchy path and attaches the click handlers. Paths
            // given with a second argument are relative to that object, for example the token text
            // under Rect_Tok.
            base.OnInit();
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
            Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
            Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
            Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
            Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");
            GameObject_Item0 = FindChild("Rect_Condition/Items/Item0");
            GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
            GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");
            GameObject_Item3 = FindChild("Rect_Condition/Items/Item3");
            GameObject_Empty = FindChild("Rect_Condition/Text_Empty");
            Image_Items.Clear();
            // Item3 holds children Image1..Image5, added at indices 0..4.
            for (int i = 0; i < 5; i++)
            {
                Image_Items.Add(FindChildComponent<Image>(string.Format("Rect_Condition/Items/Item3/Imgs/Image{0}", i + 1)));
            }
            // Item0 holds two buff images, Image1 and Image2.
            for (int i = 0; i < 2; i++)
            {
                Image_Buffs.Add(FindChildComponent<Image>(string.Format("Rect_Condition/Items/Item0/Imgs/Image{0}", i + 1)));
            }
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            FillTokObj = FindChild("FillTok");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
            GameButton_Tok.onEnableClick.AddListener(new UnityAction(this.onHandleClickToken));
            GameButton_Close.onEnableClick.AddListener(new UnityAction(this.OnClickClose));
            GameButton_TeamPower.onEnableClick.AddListener(new UnityAction(this.onHandleTeamPower));
            GameButton_TeamCost.onEnableClick.AddListener(new UnityAction(this.onHandleTeamCost));
            GameButton_Desc.onEnableClick.AddListener(new UnityAction(this.onHandleClickDesc));
            // Each buff image carries its own GameButton. The handlers read BuffList by fixed
            // index when clicked.
            Image_Buffs[0].GetComponent<GameButton>().onEnableClick.AddListener(new UnityAction(OnBuff1Tip));
            Image_Buffs[1].GetComponent<GameButton>().onEnableClick.AddListener(new UnityAction(OnBuff2Tip));
            GameButton_Fight.onEnableClick.AddListener(new UnityAction(this.onHandleClickFight));
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxes Data, so Data must hold a Window_EditTeamByBuff.Param or the cast throws.
            _byBuffParam = (Window_EditTeamByBuff.Param)Data;
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Reverses what OnOpen started: the download check and the two notification callbacks
            // registered there.
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_BATTLE_READY", new NotificationManager.MsgCallbackForVoid(OnBattleReady));
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(RefreshTokenInfo));
        }

        /// <summary>
        /// If is full screen.
        /// </summary>
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }
        public override bool IsAutoClose => false;
        /// <summary>
        /// Back closes the window only when the pre-battle blocking background is hidden and no
        /// fight was sent recently. Otherwise the key is ignored.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            // The background is active while the fight is in progress or assets are loading, so
            // backing out then is blocked.
            if (GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }

            // Example: a fight sent at 100 s and back pressed at 110 s gives 10, which is under
            // 15, so the key is ignored. sendFightTime is 0 after OnOpen, so the check then
            // compares against total running time.
            if (Time.realtimeSinceStartup - sendFightTime < 15f) // 防止返回键导致的还没进战斗就掉线
            {
                return;
            }

            OnClickClose();
        }

        /// <summary>
        /// Rebuilds the whole screen from the current team model each time the window opens. It
        /// also runs after returning from the hero, troop, artifact and item windows, which is how
        /// their changes show up.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(RefreshTokenInfo));
            NotificationManager.Instance.Add("ApplicationCMD_BATTLE_READY", new NotificationManager.MsgCallbackForVoid(this.OnBattleReady));
            // Resets the fight button to its idle state and hides the loading overlay in case the
            // window was left mid-load.
            stopUtRotation();
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            // Removes invalid heroes and troops and cancels pending edit operations before reading
            // the team, so the display reflects the saved team.
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_byBuffParam.teamId);
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            // Auto-fill runs once per stored Param. Clearing the flag on the field stops later
            // OnOpen calls with the same Param from filling again.
            if(_byBuffParam.isFillItem)
            {
                //填充道具
                _byBuffParam.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(_byBuffParam.teamId, int.MaxValue);
            }
            // costTotal and powerTotal are both output values from the team data.
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_byBuffParam.teamId);
            int costTotal = 0;
            int powerTotal = 0;
            currentTeamData.GetTeamCostAndPower(out costTotal, out powerTotal);
            Text_TeamPower.text = powerTotal.ToString();
            Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
            // When the current NewPVE quest info exists, the name comes from its ConfMonthShow
            // only for MainType NewPVE with a non-null ConfMonthShow. Any other case leaves the
            // previous text as it was. With no quest info, a fixed language key is used.
            QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurNewPveInfo;
            if (questInfo != null)
            {
                switch (questInfo.MainType)
                {
                    case QuestMainType.NewPVE:
                        if (questInfo.ConfMonthShow != null)
                        {
                            Text_TeamName.text = LanguageManager.Instance.GetLanguageText(questInfo.ConfMonthShow.name);
                        }
                        break;
                }
            }
            else
            {
               Text_TeamName.text = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_title");
            }
            // Shown as used cost over the team cost limit for the player's level, for example
            // "35/50".
            Text_TeamCost.text = string.Format("{0}/{1}", costTotal, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);

            GameButton_Apply.gameObject.SetActive(false);
            RefreshTokenInfo();
            // The old slot objects are destroyed immediately and five new ones are built for
            // positions 1..5. Each gets click callbacks that receive its position.
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            for (int i = 1; i <= 5; i++)
            {
                HeroAndSoldierItem_New previewItems = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                previewItems.gameObject.SetActive(true);
                HeroData heroData = currentTeamData.GetHeroData(i);
                TroopData troopData = currentTeamData.GetTroopData(i);
                ArtifactData artifactData =currentTeamData.GetArtifactData(i);
                previewItems.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i);
            }
            // Shows at most Image_Buffs.Count (2) buff icons. With 3 buffs, only the first two
            // appear. With 1 buff, the second icon stays hidden. With no buffs, the whole Item0
            // row is hidden.
            var QuestBuffList = _byBuffParam.QuestLevelInfo.BuffList;
            if (QuestBuffList.Count > 0)
            {
                GameObject_Item0.SetActive(true);
                foreach (var item in Image_Buffs)
                {
                    item.gameObject.SetActive(false);
                }
                for (int i = 0; i < QuestBuffList.Count; i++)
                {
                    if (i < Image_Buffs.Count)
                    {
                        Image_Buffs[i].gameObject.SetActive(true);
                        Image_Buffs[i].sprite = ReplaceAssetManager.LoadSprite(IconType.Buff, QuestBuffList[i].icon);
                    }
                }
            }
            else
            {
                GameObject_Item0.SetActive(false);
            }
            // par1 lists up to two class ids for the Item1 and Item2 rows. Each row is hidden when
            // ConfClass.Get returns null. Any other par1 length hides both rows. With no
            // ConfSpecialAttack for the sn, all three condition rows are hidden.
            var confSpecialAttack = ConfSpecialAttack.Get(_byBuffParam.specialAttackSn);
            if (confSpecialAttack != null)
            {
                var par1 = confSpecialAttack.par1;
                if(par1.Length == 2)
                {
                    var conf = ConfClass.Get(par1[0]);
                    if (conf != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(conf.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_Class, conf.icon);
                    }
                    else
                    {
                        GameObject_Item1.SetActive(false);
                    }

                    var conf1 = ConfClass.Get(par1[1]);
                    if (conf1 != null)
                    {
                        GameObject_Item2.SetActive(true);
                        Text_ItemText2.text = LanguageManager.Instance.GetLanguageText(conf1.description);
                        Image_Item2.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_Class, conf1.icon);
                    }
                    else
                    {
                        GameObject_Item2.SetActive(false);
                    }
                }
                else if (par1.Length == 1)
                {
                    var conf = ConfClass.Get(par1[0]);
                    if (conf != null)
                    {
                        GameObject_Item1.SetActive(true);
                        Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(conf.description);
                        Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_Class, conf.icon);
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

                // par2 holds 1-based icon numbers. For example, {2, 5} hides all five icons and
                // then shows Image_Items[1] and Image_Items[4].
                var par2 = confSpecialAttack.par2;
                if (par2.Length != 0)
                {
                    GameObject_Item3.SetActive(true);
                    foreach (var item in Image_Items)
                    {
                        item.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < par2.Length; i++)
                    {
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
            // The description tip is clickable only when a class-condition row is shown.
            // RemoveAllListeners before AddListener keeps a single handler even though OnInit
            // already added one. The empty text appears only when the buff row is also hidden.
            if (GameObject_Item1.activeInHierarchy || GameObject_Item2.activeInHierarchy || GameObject_Item3.activeInHierarchy)
            {
                GameObject_Empty.SetActive(false);
                GameButton_Desc.onEnableClick.RemoveAllListeners();
                GameButton_Desc.onEnableClick.AddListener(new UnityAction(this.onHandleClickDesc));
            }
            else
            {
                if (GameObject_Item0.activeInHierarchy)
                {
                    GameObject_Empty.SetActive(false);
                }
                else
                {
                    GameObject_Empty.SetActive(true);
                }
                GameButton_Desc.onEnableClick.RemoveAllListeners();
            }

            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);
            // Four item slots are always built. Slot i gets itemList[i] while i < itemCount,
            // otherwise null. For example, 2 items fill slots 0 and 1 and leave slots 2 and 3
            // empty.
            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            int itemCount = currentTeamData.itemList.Count;
            for (int i = 0; i < 4; i++)
            {
                ItemForEditTeam_New itemUIObjScriptNew = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                itemUIObjScriptNew.gameObject.SetActive(true);
                ItemData itemData = null;
                if (i < itemCount)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }
                itemUIObjScriptNew.InitUI(i, itemData, OnClickItem);
            }
            // Clears the repeat-click guard and the pending-battle flag so a reopened window
            // accepts a new fight.
            this.sendFightTime = 0f;
            this.ScBattleReturn = false;
        }
        /// <summary>
        /// Returns the fight button to its idle look: the energy cost panel is shown, and the
        /// loading panel and blocking background are hidden.
        /// </summary>
        void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shows current and maximum PVE energy, plus the required token in green when energy
        /// covers it and red when it does not. It also runs on the refresh-token notification.
        /// </summary>
        private void RefreshTokenInfo()
        {
            Text_TokNum.text = string.Format("{0}/{1}", PlayerModel.Instance.PveEnergy, PlayerModel.Instance.Max_PveEnergy);
            FillTokObj.SetActive(false);
            Text_NeedFightTok.text = string.Format("{0}", _byBuffParam.needToken);
            Text_NeedFightTok.color = (PlayerModel.Instance.PveEnergy >= _byBuffParam.needToken) ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
            // 体袣不足时，显示批量补充按钮
            int tokenItemNum = 0;
            // The fill button appears only when energy is short and the player holds the item
            // keyed 4001 with a count above zero. For example, energy 3, need 6 and count 2 gives
            // red text and a visible button.
            if (PlayerModel.Instance.PveEnergy < _byBuffParam.needToken)
            {
                ItemData tokenItemData = ItemModel.Instance.GetDataByKey(4001);
                if (tokenItemData != null)
                {
                    tokenItemNum = tokenItemData.Num;
                }
                FillTokObj.SetActive(tokenItemNum > 0);
            }
        }
        /// <summary>
        /// Opens the hero swap window for this position. It passes this window's Id and the
        /// original Data so that window can reopen this one.
        /// </summary>
        private void OnClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param()
            {
                TeamID = _byBuffParam.teamId,
                specialAttackSn = _byBuffParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            }, null);
        }
        private void OnClickTeamTroop(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param()
            {
                TeamID = _byBuffParam.teamId,
                specialAttackSn = _byBuffParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = Data
            }, null);
        }
        /// <summary>
        /// Unlike the hero and troop handlers, this passes the stored Param copy rather than Data,
        /// so its isFillItem reflects the value after OnOpen cleared it.
        /// </summary>
        private void OnClickTeamArtifact(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param()
            {
                TeamID = _byBuffParam.teamId,
                specialAttackSn = _byBuffParam.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = Id,
                Data = _byBuffParam
            }, null);
        }
        /// <summary>
        /// Opens the item window through WindowMemoryManager under 7003 with the stored Param.
        /// CloseWindow hides the same 7003 entry.
        /// </summary>
        private void OnClickItem()
        {
            WindowMemoryManager.ShowWindow(7003, _byBuffParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param()
            {
                TeamID = _byBuffParam.teamId,
                specialAttackSn = _byBuffParam.specialAttackSn,
            });
        }


        /// <summary>
        /// Runs on the battle-ready notification. Clearing ScBattleReturn stops OnFight's timeout
        /// from resetting the display while assets load. The three callbacks report loading state,
        /// download progress and completion.
        /// </summary>
        private void OnBattleReady()
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(_byBuffParam.teamId, _byBuffParam.CombatLevelsID, this.startUtRotation, this.downloadProgress, this.handleOnLoadAssetFinished);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }
        /// <summary>
        /// A failCount above 0 aborts the whole load through LoadFailHandle. Otherwise it switches
        /// the fight button to the loading panel.
        /// </summary>
        private void startUtRotation(float value, int failCount)
        {
            if(failCount > 0)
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
        /// Shared failure path for startUtRotation and handleOnLoadAssetFinished. It stops the
        /// preload, restores the idle button and shows the connection tip.
        /// </summary>
        private void LoadFailHandle()
        {
            BattlePreLoadRes.StopLoad();
            stopUtRotation();
            Singleton<NetConnectManager>.Instance.UnConnectTip();
        }
        /// <summary>
        /// Does nothing when sumCount is 0. The report with loadedCount 0 starts the tip before
        /// setting progress. For example, (0, 12) starts it and shows 0/12, and (5, 12) only
        /// updates the progress.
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
        /// On success, runs a garbage collection and then defers hiding the UI face and calling
        /// OnBeforeBattle through UnityUtil.SetFrameOut(2, ...).
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            if (isSucceed == false)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
                return;
            }
            GC.Collect();
            UnityUtil.SetFrameOut(2, () =>
            {
                UIFaceManager.Hide();
                _byBuffParam.OnBeforeBattle();
            });
        }
        /// <summary>
        /// The tip is placed 0.7 units below the token widget.
        /// </summary>
        private void onHandleClickToken()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), 0.5f);
        }

        #region private void UIEventHandle
        /// <summary>
        /// With unsaved edits, asks first. Cancel closes without saving, because CloseWindow
        /// deletes the edit data. Confirm hides the dialog, saves with CSSaveTeam and then closes.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    CancelAc = () =>
                    {
                        // 放弃编辑
                        CloseWindow();
                    },
                    NotarizeAc = () =>
                    {
                        // 保存编辑
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
                        CloseWindow();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.NormalTip
                });
            }
            else
            {
                CloseWindow();
            }
        }
        /// <summary>
        /// Reopens window 7001 for every quest of MainType NewPVE, with tempIndex set to this
        /// level's StageSE. It then hides the 7003 entry and discards the edit team data.
        /// </summary>
        private void CloseWindow()
        {
            List<QuestInfo> infos = HotSingleton<QuestMapModel>.Instance.GetQuestInfos();
            foreach (var item in infos)
            {
                if (item.MainType == QuestMainType.NewPVE)
                {
                    item.tempIndex = _byBuffParam.QuestLevelInfo.StageSE;
                    WindowManager.ShowWindow(7001, item);
                }
            }
            WindowMemoryManager.HideWindow(7003);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }

        /// <summary>
        /// Fixed screen positions are used for the power and cost tips, not the button positions.
        /// </summary>
        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }

        /// <summary>
        /// Attached only by OnOpen when a class-condition row is visible. The tip appears 1.5 units
        /// above the condition area.
        /// </summary>
        private void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("UI_singleseasonal_desc_002"),
                LanguageManager.Instance.GetLanguageText("special_team_class_elements_txt"),
                new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f);
        }

        /// <summary>
        /// Guards on the list count because the icon exists even when the level has no buffs.
        /// </summary>
        private void OnBuff1Tip()
        {
            var QuestBuffList = _byBuffParam.QuestLevelInfo.BuffList;
            if (QuestBuffList.Count > 0)
            {
                TipManager.Instance.ShowCommonTip(QuestBuffList[0].name,
                     QuestBuffList[0].des,
                     new Vector2(Image_Buffs[0].transform.position.x + 1.2f, Image_Buffs[0].transform.position.y - 0.3f), 0.5f);
            }

        }
        private void OnBuff2Tip()
        {
            var QuestBuffList = _byBuffParam.QuestLevelInfo.BuffList;
            // Needs at least two buffs, since it reads BuffList[1].
            if (QuestBuffList.Count > 1)
            {
                TipManager.Instance.ShowCommonTip(QuestBuffList[1].name,
                     QuestBuffList[1].des,
                     new Vector2(Image_Buffs[1].transform.position.x + 1.2f, Image_Buffs[1].transform.position.y - 0.3f), 0.5f);
            }

        }

        /// <summary>
        /// Checks run in this order: the repeat guard or a pending relogin update, then energy,
        /// then an empty hero lineup, then a full hero bag. Only when all pass does it fight
        /// directly.
        /// </summary>
        private void onHandleClickFight()
        {
            // sendFightTime > 0 separates "never sent" from a recent send. For example, a send at
            // 200 s blocks clicks until 215 s.
            if ((sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f)|| HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            if (PlayerModel.Instance.PveEnergy < _byBuffParam.needToken)
            {
                // Passes this window's Id and Data so the energy window can return here.
                WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param()
                {
                    energyType = EnergyType.Pve,
                    goBackWindow = Id,
                    Data = Data
                });
                return;
            }
            // 英雄为空，显示次级弹窗：阵容布置请至少1名英雄上场
            if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.NotarizeTip
                });
                return;
            }
            // When the hero bag is full, the dialog's cancel action still fights (OnFight) and its
            // confirm action buys more bag space.
            if(HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum )
            {
                // True once every ConfHeroBag purchase is used, so the dialog offers the hero list
                // instead.
                bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                // Caps the next purchase at the table size. With 10 entries: 3 bought gives 4, 9
                // bought gives 10, and 10 bought stays at 10. The shown gem cost comes from that
                // entry.
                int nextBuyCount = (PlayerModel.Instance.BuyHeroBagAmount + 1) >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : (PlayerModel.Instance.BuyHeroBagAmount + 1);
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(nextBuyCount).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHeroList,
                    ShopAc = OpenShop
                });
                return;
            }
            OnFight();
        }
        /// <summary>
        /// Sends the purchase request. No reply handling is part of this window.
        /// </summary>
        private void BuyHeroBagNum()
        {
            HotNet.Send(new CSBuyHeroBag(), true);
        }

        /// <summary>
        /// Opens the gem shop. Its close callback reopens window 7003 with the stored Param.
        /// </summary>
        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(7003, _byBuffParam);
                }
            });
        }
        /// <summary>
        /// Shows the loading state and arms a 15-second timeout that restores the idle button if no
        /// battle-ready notification has cleared ScBattleReturn. It then fills items, saves the
        /// team and sends the fight.
        /// </summary>
        private void OnFight()
        {
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            this.ScBattleReturn = true;
            SetTimeout(() =>
            {
                if (ScBattleReturn)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15f);
            Singleton<EditTeamNewModel>.Instance.FillItem(_byBuffParam.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
            ScreenManager.HideScreen(2);

            // OnFight is also the bag-full dialog's cancel action, so that dialog is closed if it
            // is still showing.
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }

            _byBuffParam.OnSendFight();
            // Recorded after the send so the 15-second guards in OnBack and onHandleClickFight
            // start from this moment.
            sendFightTime = Time.realtimeSinceStartup;
        }
        #endregion


        /// <summary>
        /// Filled in by the caller before opening the window and stored by OnData.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// Passed with teamId to BattlePreLoadRes.preLoadRes.
            /// </summary>
            public int CombatLevelsID;
            public int teamId;
            public int specialAttackSn;
            /// <summary>
            /// Compared against PlayerModel.Instance.PveEnergy for the text color, the fill button
            /// and the fight check.
            /// </summary>
            public int needToken;
            /// <summary>
            /// When true, OnOpen fills the team's items once and then clears the flag.
            /// </summary>
            public bool isFillItem;
            /// <summary>
            /// Called by OnFight after the team is saved.
            /// </summary>
            public System.Action OnSendFight;
            /// <summary>
            /// Called after battle assets load successfully, in the deferred step of
            /// handleOnLoadAssetFinished.
            /// </summary>
            public System.Action OnBeforeBattle;

            public QuestInfo QuestInfo;
            /// <summary>
            /// Supplies BuffList for the buff icons and tips, and StageSE for CloseWindow.
            /// </summary>
            public QuestLevelInfo QuestLevelInfo;
        }
    }
}
