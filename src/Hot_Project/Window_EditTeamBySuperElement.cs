/*
 * Runs a full-screen team editor shown before a super-element battle, reading and editing one team
 * through the EditTeamNewModel singleton. OnOpen rebuilds the screen from the team data: five
 * hero, troop and artifact slots, four item slots, team cost and power, and the token counter.
 * Slot clicks open change windows that carry this window's Id and Data so they can return here.
 * The fight button runs a chain of checks before OnFight saves the team and calls the caller's
 * OnSendFight. A later QUEST_BATTLE notification starts asset preloading; success calls
 * OnBeforeBattle and failure resets the button. sendFightTime and ScBattleReturn are shared
 * between these handlers, and a 15-second window limits repeated sends.
 */
using HotMsg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_EditTeamBySuperElement : UIWindow
    {

        /// <summary>
        /// Passed in as the window Data and copied into m_Param by OnData. OnFight invokes
        /// OnSendFight and a successful preload invokes OnBeforeBattle, both directly, so callers
        /// must set both delegates.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// Passed with teamId to BattlePreLoadRes.preLoadRes when the battle-ready notification
            /// arrives.
            /// </summary>
            public int CombatLevelsID;
            public int teamId;
            public int specialAttackSn;
            /// <summary>
            /// Compared against PlayerModel.PveEnergy to choose the cost text colour and to block
            /// OnFight when energy is short.
            /// </summary>
            public int needToken;
            /// <summary>
            /// Read once in OnOpen and then cleared only in the m_Param copy; this.Data still holds
            /// the original value.
            /// </summary>
            public bool isFillItem;
            public System.Action OnSendFight;
            public System.Action OnBeforeBattle;
            public int EnemyPowerNum;
            /// <summary>
            /// Builds the PuzzleIcon sprite name "{color}_1", so a value of 3 loads "3_1". It is
            /// also forwarded to the hero change window.
            /// </summary>
            public int SuperElementLimitColor;
        }

        #region UIObject
        #region 资源UI
        /// <summary>
        /// Its active state acts as a "battle starting" flag: OnBack ignores the back key while it
        /// is shown.
        /// </summary>
        private GameButton GameButton_BeforBattleBG;  // 战前BG加载按钮
        private GameButton GameButton_Close;//关闭按钮
        private GameObject Rect_Tok;//Token显示
        private GameButton GameButton_Tok;//Token按钮
        private Image Image_Tok;//Tok图标
        private TextMeshProUGUI Text_TokNum;//Tok数量
        #endregion
        private TextMeshProUGUI Text_TeamTitle;//队伍强度 标题
        private TextMeshProUGUI Text_TeamName;//队伍名
        private GameButton GameButton_TeamPower;//队伍战力数值按钮
        private GameButton GameButton_TeamCost;//队伍强度数值按钮
        private TextMeshProUGUI Text_TeamPower;//队伍战力
        private TextMeshProUGUI Text_TeamCost;//队伍强度
        public Transform HeroTroopGroup;//英雄父对象
        public GameButton GameButton_Desc;//描述按钮
        private TextMeshProUGUI Text_DescText;//描述文本
        private Transform BttleItemGroup;//道具父对象
        private GameObject RectItemObj;//RectItem对象
        private GameObject ItemEmptyObj;//Item空对象

        private GameButton GameButton_Fight;//出战按钮
        private GameButton GameButton_Apply;//申请入盟按钮

        /// <summary>
        /// Idle state of the fight button, which holds the token cost text; Rect_Ut is the waiting
        /// state. The code switches them together.
        /// </summary>
        private GameObject Rect_NoUt;
        private GameObject Rect_Ut;

        private TextMeshProUGUI Text_NeedFightTok;
        /// <summary>
        /// Shown only when energy is below needToken and the player holds at least one item with
        /// key 4001.
        /// </summary>
        private GameObject FillTokObj;

        private Image Image_Color;

        private WindowDownloadTip downloadTip;//下载进度
        #endregion

        /// <summary>
        /// 当前编辑队伍数据
        /// </summary>
        private Param m_Param;
        private TeamData currentTeamData;
        /// <summary>
        /// Value of Time.realtimeSinceStartup when OnFight last ran; 0 means no send since OnOpen.
        /// With a send at 100.0, a click at 110.0 is blocked (10 &lt; 15) and a click at 116.0
        /// passes.
        /// </summary>
        private float sendFightTime;

        /// <summary>
        /// Set true by OnFight and cleared by OnBattleReady and OnOpen. The 15-unit timeout in
        /// OnFight restores the idle button only while it is still true, meaning no battle-ready
        /// notification arrived.
        /// </summary>
        public bool ScBattleReturn = false;

        #region UI方法

        /// <summary>
        /// Child paths are relative to the window root unless a parent object is passed.
        /// Text_TeamPower and Text_TeamCost are looked up under their buttons, so those buttons
        /// must be resolved first. Listeners are added here once, not on every open.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            #region 资源UI
            GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Tok = FindChild("Rect_Top/Rect_Tok");
            GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
            Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);
            #endregion

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
            Text_DescText = FindChildComponent<TextMeshProUGUI>("Rect_Condition/content");

            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
            RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
            ItemEmptyObj = FindChild("Rect_TeamItem/Empty");

            GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");

            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
            Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);
            Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
            FillTokObj = FindChild("FillTok");

            Image_Color = FindChildComponent<Image>("Rect_Condition/Image_Color");

            downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");

            #region 按钮监听

            GameButton_Close.onEnableClick.AddListener(OnClickClose);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
            GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
            GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
            #endregion
        }
        /// <summary>
        /// Data must be a boxed Param. Any other type makes the cast throw, and unboxing copies the
        /// struct, so later changes to m_Param never reach this.Data.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            m_Param = (Param)this.Data;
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

        /// <summary>
        /// base.OnBack runs before either check. Because sendFightTime is reset to 0 on open, the
        /// difference is the full time since startup, so back only works once the app has run 15
        /// seconds.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (GameButton_BeforBattleBG.gameObject.activeSelf)
            {
                return;
            }
            //15秒内不能再发，不管什么情况
            if (Time.realtimeSinceStartup - sendFightTime < 15)
            {
                return;
            }
            this.OnClickClose();
        }

        /// <summary>
        /// The two notifications added here are removed in OnClose. Dead heroes and troops are
        /// checked, pending edits cancelled and items optionally filled before GetShowTeamData, so
        /// the rendered team reflects those changes.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
            NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            //关闭显示旋转
            {
                stopUtRotation();
            }
            downloadTip.StopCheck();
            GameButton_BeforBattleBG.gameObject.SetActive(false);
            //更新处理死员
            Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(m_Param.teamId);
            //取消编辑队伍操作
            Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
            //一键加满装备
            if (m_Param.isFillItem)
            {
                m_Param.isFillItem = false;
                Singleton<EditTeamNewModel>.Instance.FillItem(m_Param.teamId, int.MaxValue);
            }
            // Fetched after the validation and fill above. Every later section of OnOpen reads
            // from this snapshot.
            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(m_Param.teamId);

            Text_DescText.text = LanguageManager.Instance.GetLanguageText("team_func_superElement_rank_txt", m_Param.EnemyPowerNum);
            Text_TeamName.text = LanguageManager.Instance.GetLanguageText("alliance_war_attack_team_btn");
            Image_Color.sprite = ReplaceAssetManager.LoadSprite(IconType.PuzzleIcon, $"{m_Param.SuperElementLimitColor}_1");

            //队伍战力和价值
            int teamCost = 0;
            int teamPower = 0;
            currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
            // Shows current cost over the level cap from ConfHuman, for example "38/50" for a team
            // costing 38 at a level whose teamCost is 50.
            Text_TeamCost.text = $"{teamCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}";
            Text_TeamPower.text = teamPower.ToString();
            GameButton_Apply.gameObject.SetActive(false);

            //刷新代币数
            RefreshTokenInfo();

            //英雄
            UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
            // Slot positions are 1 to 5 inclusive. The same index goes to initUI and comes back as
            // the position argument of OnClickHero, OnClickTeamTroop and OnClickTeamArtifact.
            for (int i = 1; i <= 5; i++)
            {
                var heroItem = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                heroItem.gameObject.SetActive(true);
                // 英雄数据
                HeroData hd = currentTeamData.GetHeroData(i);
                TroopData td = currentTeamData.GetTroopData(i);
                ArtifactData ad = currentTeamData.GetArtifactData(i);
                heroItem.initUI(hd, td, ad, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i, m_Param.teamId);
            }
            //道具
            RectItemObj.SetActive(true);
            ItemEmptyObj.SetActive(false);
            UnityUtil.ClearChildrenImmediate(BttleItemGroup);
            var itemLength = currentTeamData.itemList.Count;
            // Four item slots are always created. With two entries in itemList, slots 0 and 1 get
            // data and slots 2 and 3 get null, which shows as empty. Entries past index 3 are not
            // shown.
            for (var i = 0; i < 4; i++)
            {
                var itemForEdit = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
                itemForEdit.gameObject.SetActive(true);
                ItemData itemData;
                if (i < itemLength)
                {
                    itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
                }
                else
                {
                    itemData = null;
                }
                itemForEdit.InitUI(i, itemData, OnClickItem);
            }

            // Resetting to 0 makes the "sendFightTime > 0" term in onHandleClickFight false, so
            // the first fight click after opening is not throttled.
            this.sendFightTime = 0;
            this.ScBattleReturn = false;

            Singleton<GuideManager>.Instance.SetAccwiz(1240002);
        }

        /// <summary>
        /// 刷新代币信息
        /// </summary>
        void RefreshTokenInfo()
        {
            // Also runs from the ApplicationCMD_REFRESH_TOKEN notification, so it rewrites the
            // whole token area each time.
            Text_TokNum.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";

            FillTokObj.SetActive(false);
            Text_NeedFightTok.text = $"{m_Param.needToken}";
            // Green when energy covers needToken, red otherwise. The same comparison decides the
            // block below.
            Text_NeedFightTok.color = PlayerModel.Instance.PveEnergy >= m_Param.needToken ? new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
            // FillTokObj is hidden first and only re-shown here, so the hint disappears once
            // energy is enough again.
            if (PlayerModel.Instance.PveEnergy < m_Param.needToken)
            {
                int tokNum = 0;
                ItemData itemData = ItemModel.Instance.GetDataByKey(4001);
                if (itemData != null)
                {
                    tokNum = itemData.Num;
                }
                FillTokObj.SetActive(tokNum > 0);
            }
        }
        /// <summary>
        /// Removes the same two handlers OnOpen added, so reopening does not register them twice.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            downloadTip.StopCheck();
            NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
        }

        #region 编队的回调
        //发送英雄更换申请
        void OnClickHero(int position)
        {
            // Passes this.Id and this.Data so the change window can come back to this window. It
            // also forwards SuperElementLimitColor, which the troop and artifact windows do not
            // receive.
            Window_ChangeHeroForEditTeam_New.Param param = new Window_ChangeHeroForEditTeam_New.Param();
            param.TeamID = m_Param.teamId;
            param.specialAttackSn = m_Param.specialAttackSn;
            param.OperatePosition = position;
            param.EditTeamWindow = this.Id;
            param.Data = this.Data;
            param.SuperElementLimitColor = m_Param.SuperElementLimitColor;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, param, null, -1, AlignType.Center);
        }

        //发送兵种更换申请
        void OnClickTeamTroop(int position)
        {
            Window_ChangeTroopForEditTeam_New.Param param = new Window_ChangeTroopForEditTeam_New.Param();
            param.TeamID = m_Param.teamId;
            param.specialAttackSn = m_Param.specialAttackSn;
            param.OperatePosition = position;
            param.EditTeamWindow = this.Id;
            param.Data = this.Data;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, param, null, -1, AlignType.Center);
        }

        void OnClickTeamArtifact(int position)
        {
            Window_ChangeArtifactForEditTeam.Param param = new Window_ChangeArtifactForEditTeam.Param();
            param.TeamID = m_Param.teamId;
            param.specialAttackSn = m_Param.specialAttackSn;
            param.OperatePosition = position;
            param.EditTeamWindow = this.Id;
            // Sends the m_Param copy rather than this.Data. That copy has isFillItem already
            // cleared and carries the Param type directly.
            param.Data = m_Param;
            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, param, null, -1, AlignType.Center);
        }

        void OnClickItem()
        {
            // Unlike the slot callbacks, it opens through WindowMemoryManager, which records this
            // window type and m_Param with the item window.
            Window_ChangeItemForEditTeam_New.Param param = new Window_ChangeItemForEditTeam_New.Param();
            param.TeamID = m_Param.teamId;
            param.specialAttackSn = m_Param.specialAttackSn;
            WindowMemoryManager.ShowWindow(HotWindowType.Window_EditTeamBySuperElement, m_Param, WindowID.WindowID_ChangeItemForEditTeam, param);
        }

        #endregion

        /// <summary>
        /// With unsaved edits, a confirm dialog appears: cancel closes and discards them, confirm
        /// saves with CSSaveTeam(true, 0) and then closes. With no edits it closes at once.
        /// </summary>
        void OnClickClose()
        {
            if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
            {
                Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                {
                    CancelAc = new System.Action(this.CloseWindow),
                    NotarizeAc = delegate
                    {
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                        Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true,0);
                        this.CloseWindow();
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeID = "UI_Window_TwiceNotarize_09",
                    OpenType = OpenTwiceNotarizeType.See
                };
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                return;
            }
            this.CloseWindow();
        }

        /// <summary>
        /// Hides any open confirm dialog, then this window, then deletes the model's edit copy. The
        /// delete runs last so nothing is read after the data is gone.
        /// </summary>
        private void CloseWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            WindowMemoryManager.HideWindow(HotWindowType.Window_EditTeamBySuperElement);
            Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
        }
        /// <summary>
        /// The guard groups as (sent within 15 and sendFightTime &gt; 0) OR a relogin update in
        /// progress. After it, only the first failing check acts: short energy, then empty team,
        /// then full hero bag; otherwise OnFight runs.
        /// </summary>
        private void onHandleClickFight()
        {
            //增加保护
            if (Time.realtimeSinceStartup - sendFightTime < 15 && sendFightTime > 0
                //判断是否正在进行战斗回溯更新
                || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
            {
                LogUtil.LogInfo("防止连点");
                return;
            }
            //判断代币是否足够
            if (PlayerModel.Instance.PveEnergy < m_Param.needToken)
            {
                // goBackWindow and Data let the energy window return to this window with the same
                // parameters.
                Window_OutOfPveEnergyScript.Param param = new Window_OutOfPveEnergyScript.Param
                {
                    energyType = EnergyType.Tok,
                    goBackWindow = this.Id,
                    Data = this.Data
                };
                WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, param);
            }
            else if (currentTeamData.TeamHeroIsEmpty())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
                    OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                    OpenType = OpenTwiceNotarizeType.OnlyOne
                });
            }
            else if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
            {
                // isGoHeroList becomes true once every ConfHeroBag tier has been bought.
                bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
                // Next tier to price, capped at the table size. With 10 tiers and 3 bought, index
                // is 4; with 10 bought, index stays 10.
                int index = (PlayerModel.Instance.BuyHeroBagAmount + 1) >= ConfHeroBag.array.Count ? ConfHeroBag.array.Count : (PlayerModel.Instance.BuyHeroBagAmount + 1);
                // The dialog's cancel button is wired to OnFight, so declining to expand the bag
                // still starts the battle.
                WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param()
                {
                    CancelAc = OnFight,
                    TitleID = "hero_full_title_001",
                    InfoID = "hero_full_desc_001",
                    CancelID = "hero_full_btn_001",
                    NotarizeID = "hero_full_btn_002",
                    TokenIcon = "icon_resource_gem",
                    TokenNum = ConfHeroBag.Get(index).costGem,
                    NotarizeAc = BuyHeroBagNum,
                    IsGoHeroList = isGoHeroList,
                    ShopAc = OpenShop,
                });
            }
            else
            {
                OnFight();
            }
        }
        //发送战斗申请
        private void OnFight()
        {
            // Switches to the waiting state at once; OnBattleReady or the timeout below decides
            // what follows.
            Rect_Ut.SetActive(true);
            Rect_NoUt.SetActive(false);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
            ScBattleReturn = true;
            // Fallback in case the battle-ready notification never arrives: after 15 units it
            // restores the idle button only while ScBattleReturn is still true.
            SetTimeout(() =>
            {
                if (ScBattleReturn == true)
                {
                    Rect_Ut.SetActive(false);
                    Rect_NoUt.SetActive(true);
                    GameButton_BeforBattleBG.gameObject.SetActive(false);
                }
            }, 15);
            // Items are refilled and the team saved before the caller's send, so the request goes
            // out with the saved lineup.
            Singleton<EditTeamNewModel>.Instance.FillItem(m_Param.teamId, int.MaxValue);
            Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true,0);
            ScreenManager.HideScreen(2);
            if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
            {
                WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
            }
            m_Param.OnSendFight();
            // Recorded last, after OnSendFight returns; both the fight guard and OnBack measure
            // their 15 seconds from here.
            sendFightTime = Time.realtimeSinceStartup;
        }

        private void BuyHeroBagNum()
        {
            // Only sends the purchase request and does not restart the fight flow.
            HotNet.Send(new CSBuyHeroBag(), true);
        }
        private void OpenShop()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    // Closing the shop reopens this window with the current m_Param, so OnData and
                    // OnOpen rebuild everything.
                    WindowManager.ShowWindow(HotWindowType.Window_EditTeamBySuperElement, m_Param);
                },
            });
        }
        #region Tips提示
        //查看战力说明
        private void onHandleTeamPower()
        {
            // Both team tips use fixed screen positions: power on the left at -213, cost on the
            // right at 216.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }
        //查看强度说明
        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }

        //查看代币说明
        private void onHandleClickToken()
        {
            // Anchored to the token rect's world position, moved down 0.7; the description tip
            // below is moved up 1.5.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7F), 0.5F);
        }
        //查看描述
        private void onHandleClickDesc()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("UI_superElement_title_04"), LanguageManager.Instance.GetLanguageText("UI_superElement_desc_03"),
                new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5F), 0.5F);
        }
        #endregion

        #region Load资源
        /// <summary>
        /// Step callback from preLoadRes. A failCount above zero goes to LoadFailHandle; otherwise
        /// the waiting state is shown.
        /// </summary>
        void startUtRotation(float value, int failCount)
        {
            if (failCount > 0)
            {
                LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
                LoadFailHandle();
            }
            else
            {
                {
                    Rect_Ut.SetActive(true);
                    Rect_NoUt.SetActive(false);
                    GameButton_BeforBattleBG.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Resets the fight button to idle. It is used on open and on load failure.
        /// </summary>
        void stopUtRotation()
        {
            Rect_Ut.SetActive(false);
            Rect_NoUt.SetActive(true);
            GameButton_BeforBattleBG.gameObject.SetActive(false);
        }
        /// <summary>
        /// Does nothing when sumCount is 0. A call with loadedCount 0 starts the tip, so 0/12
        /// starts it and 5/12 only updates progress.
        /// </summary>
        void downloadProgress(int loadedCount, int sumCount)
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
        /// 打开战前Load界面
        /// </summary>
        void OnBattleReady(object value)
        {
            ScBattleReturn = false;
            BattlePreLoadRes.preLoadRes(m_Param.teamId, m_Param.CombatLevelsID, startUtRotation, downloadProgress, handleOnLoadAssetFinished);
            GameButton_BeforBattleBG.gameObject.SetActive(true);
        }
        /// <summary>
        /// Asset加载完成回调
        /// </summary>
        private void handleOnLoadAssetFinished(bool isSucceed)
        {
            // 战前准备资源加载失败
            if (!isSucceed)
            {
                LogUtil.LogError("handleOnLoadAssetFinished, load fail");
                LoadFailHandle();
            }
            else
            {
                System.GC.Collect();
                UnityUtil.SetFrameOut(2, delegate
                {
                    //设置战前信息
                    UIFaceManager.Hide();
                    m_Param.OnBeforeBattle();
                });
            }
        }

        /// <summary>
        /// Shared failure path for startUtRotation and handleOnLoadAssetFinished: stop the preload,
        /// restore the idle button, then show the connection tip.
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
