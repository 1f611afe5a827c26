/*
 * Runs the quest map screen: a pannable, zoomable map with one clickable item per quest, plus
 * mine-war and newbie entries. OnInit finds the child objects and builds a ScreenMoveCtl for
 * Rect_MapRoot, OnData reads the passed parameters and the quest list, and OnOpen subscribes to
 * notifications, rebuilds the items and moves the map into the requested state. The three states
 * are the free map, a zoomed quest-level view and a zoomed mine-battle view, and the Enter*
 * methods switch between them. Each one scales and moves Rect_MapRoot, fades the items, locks or
 * unlocks panning, stores the state locally and in QuestMapModel, and notifies other UI. The pan
 * point is saved to QuestMapModel when the map state is left and restored when it is entered
 * again.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project {
    /// <summary>
    /// Works as a state machine over m_QuestMapState, and many handlers check that field before
    /// acting, so every state change should go through SetQuestMapState.
    /// </summary>
    public class Screen_QuestMapScript : UIScreen {

        // 任务地图 根节点
        private RectTransform Rect_MapRoot;

        // 任务地图图片
        private GameObject Rect_MapImage;
        // 任务地图列表
        private GameObject Rect_MapList;

        // 活动关卡项
        private QuestMapActiveLevelItemScript ActiveLevelItem;
        // 经理路线 章节项
        private QuestMapMonthRaceItemScript MonthRaceItem;
        /// <summary>
        /// Template wrapping Item3, cloned for NewPVE quests; like the other item templates, it is
        /// hidden in SetQuestItems and only its clones are shown.
        /// </summary>
        private QuestMapMonthRaceItemScript SingleMonthRaceItem;
        // 矿战项
        private QuestMapMineWarItemScript MineWarItem;
        // 新手指引
        private QuestMapNewbieItemScript NewbieItem;
        // 家族任务
        private QuestMapMonthRaceItemScript FamilyQuestItem;
        // 矿战
        private RedDot QuestMineRedDot;

        // 显示View
        private GameObject Rect_View;
        // 记录此界面所处状态（地图状态or任务信息状态or矿战配置界面 以及 返回按钮调用
        private QuestMapState m_QuestMapState;
        // 屏幕移动控制类
        private ScreenMoveCtl m_ScreenMoveCtl;

        // 外部传参
        private int m_QusetId;
        /// <summary>
        /// Looked up in ConfActiveInfo to get the difficulty used when opening straight into the
        /// quest-level view; 0 is used when no config entry exists.
        /// </summary>
        private int m_LevelId;
        /// <summary>
        /// Passed as the play flag to the Enter* methods, so false snaps scale, position and alpha
        /// and true tweens them.
        /// </summary>
        private bool m_IsEffect;
        /// <summary>
        /// Only read in the mine-battle state: 1 opens the mine-war reminder window, and any other
        /// value opens the mine list directly.
        /// </summary>
        private int m_pageId = 1;

        // 动态任务对象列表
        private List<QuestInfo> m_QuestInfos = new List<QuestInfo>();
        // 动态任务项字典
        private Dictionary<int, QuestMapItemScript> m_QuestMapItemScriptDict = new Dictionary<int, QuestMapItemScript>();

        // 数据参数
        public struct Param {
            /// <summary>
            /// Selects which of the three views UpdateWorldMapState enters when the screen opens.
            /// </summary>
            public QuestMapState QuestMapState;
            public int QuestId;
            public int LevelId;
            public bool IsEffect;
            /// <summary>
            /// Carries the same meaning as m_pageId, into which OpenData copies it.
            /// </summary>
            public int pageId;
        }

        /// <summary>
        /// Init must run first, because InitData hands Rect_MapRoot to the ScreenMoveCtl
        /// constructor.
        /// </summary>
        protected override void OnInit() {
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData() {
            base.OnData();
            OpenData();
        }

        /// <summary>
        /// UpdateView reads m_QuestInfos and m_QuestMapState, so it depends on OpenData having
        /// already filled them.
        /// </summary>
        protected override void OnOpen() {
            base.OnOpen();
            if (m_ScreenMoveCtl != null) {
                m_ScreenMoveCtl.OnOpen();
                // Publishes the live controller through GlobalConstants; OnDispose clears it
                // again.
                GlobalConstants.ScreenMoveCtl = m_ScreenMoveCtl;
            }
            AddListener();
            Rect_MapRoot.gameObject.SetActive(true);
            Rect_View.SetActive(true);
            UpdateView();

            SoundManager.Instance.PlayMusic(2001);
            MineWarItem.OnOpen();
            // The mine red dot is hidden before it is registered with RedDotManager under the
            // QUESTMAPMINE node.
            QuestMineRedDot.gameObject.SetActive(false);
            RedDotManager.Instance.AddPoint((int)RedDotNode.QUESTMAPMINE, QuestMineRedDot);
        }

        /// <summary>
        /// Goes to the home screen only from the free map state; in the zoomed states only the base
        /// back behaviour runs.
        /// </summary>
        public override void OnBack() {
            base.OnBack();
            if (m_QuestMapState == QuestMapState.QuestMap) {
                JumpManager.Instance.EnterHomeScreen();
            }
        }

        /// <summary>
        /// RecordScreenPoint saves the pan point only if the screen is still in the map state at
        /// close, so a close from a zoomed view keeps the point saved when that view was entered.
        /// </summary>
        protected override void OnClose() {
            base.OnClose();
            if (m_ScreenMoveCtl != null) {
                m_ScreenMoveCtl.OnClose();
            }
            ClearData();
            RemoveListener();
            RecordScreenPoint();
            MineWarItem.OnClose();
            CustomizedGiftPackageMessageQueue.Instance.CheckMessageQueue();
        }

        /// <summary>
        /// The global reference is cleared only when this screen owned a controller, which keeps
        /// GlobalConstants.ScreenMoveCtl from pointing at a disposed one.
        /// </summary>
        protected override void OnDispose() {
            base.OnDispose();
            if (m_ScreenMoveCtl != null) {
                m_ScreenMoveCtl.Dispose();
                m_ScreenMoveCtl = null;
                GlobalConstants.ScreenMoveCtl = null;
            }
        }

        

        /// <summary>
        /// Each item script wraps a template object under Rect_MapRoot; AddQuestItem clones the
        /// template's gameObject into Rect_MapList for every quest of the matching type.
        /// </summary>
        private void Init() {
            Rect_MapRoot = FindChildComponent<RectTransform>("Rect_MapRoot");
            Rect_MapImage = FindChild("Rect_MapRoot/Image_Map");
            Rect_MapList = FindChild("Rect_MapRoot/Rect_MapList");

            ActiveLevelItem = new QuestMapActiveLevelItemScript(FindChild("Rect_MapRoot/Item1"));
            MonthRaceItem = new QuestMapMonthRaceItemScript(FindChild("Rect_MapRoot/Item2"));
            SingleMonthRaceItem = new QuestMapMonthRaceItemScript(FindChild("Rect_MapRoot/Item3"));
            NewbieItem = new QuestMapNewbieItemScript(FindChild("Rect_MapRoot/NewbieItem"));
            MineWarItem = new QuestMapMineWarItemScript(FindChild("Rect_MapRoot/MineWarItem"));
            FamilyQuestItem = new QuestMapMonthRaceItemScript(FindChild("Rect_MapRoot/Item2"));
            QuestMineRedDot = FindChildComponent<RedDot>("Rect_MapRoot/MineWarItem/RedDotItem");
            Rect_View = FindChild("Rect_View");
        }

        private void InitData() {
            // Builds the pan/zoom controller over Rect_MapRoot; the lines below start it at scale
            // 1 with its point at the origin and apply that without animation.
            m_ScreenMoveCtl = new ScreenMoveCtl(Rect_MapRoot, new Vector2(1f, 1.5f), new Vector2(-260f, 260f), new Vector2(-120f, 140f), 2f);
            m_ScreenMoveCtl.moveParam.springbackMoveMinSpeed = 6.0f;
            m_ScreenMoveCtl.moveParam.springbackMoveMinSpeed = 10.0f;
            m_ScreenMoveCtl.SetScale(1f);
            m_ScreenMoveCtl.Point = Vector2.zero;
            m_ScreenMoveCtl.UpdatePosition(false, false);
        }

        /// <summary>
        /// Every subscription here has a matching Remove with the same handler in RemoveListener,
        /// which OnClose calls, so the two lists must be kept in step.
        /// </summary>
        private void AddListener() {
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SET_SCREEN_ACTIVE, OnScreenActive);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_JumpQuestInfoToQuestMap, OnEnterQuestInfoToQuestMap);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_JumpToQuestInfo, OnEnterQuestInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_JumpToMineList, OnEnterMineList);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_JumpMineListToQuestMap, OnEnterMineListToQuestMap);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_QUEST_UPDATE, OnQuestUpdate);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_QUEST_ADD, OnQuestAdd);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_QUEST_DEL, OnQuestDel);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_OpenMineListEvent, OpenMineListEvent);
        }

        private void RemoveListener() {
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SET_SCREEN_ACTIVE, OnScreenActive);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JumpQuestInfoToQuestMap, OnEnterQuestInfoToQuestMap);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JumpToQuestInfo, OnEnterQuestInfo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JumpToMineList, OnEnterMineList);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JumpMineListToQuestMap, OnEnterMineListToQuestMap);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_QUEST_UPDATE, OnQuestUpdate);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_QUEST_ADD, OnQuestAdd);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_QUEST_DEL, OnQuestDel);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_OpenMineListEvent, OpenMineListEvent);
        }

        /// <summary>
        /// Data may be either a QuestMapParam, whose QuestMapState field is cast to the enum, or
        /// this screen's own Param struct. Any other type, or null, makes the unboxing cast throw.
        /// </summary>
        private void OpenData() {
            Param param;
            if (Data is QuestMapParam) {
                QuestMapParam questMapParam = (QuestMapParam)Data;

                param = new Param();
                param.QuestMapState = (QuestMapState)questMapParam.QuestMapState;
                param.QuestId = questMapParam.QuestId;
                param.LevelId = questMapParam.LevelId;
                param.IsEffect = questMapParam.IsEffect;
                param.pageId = questMapParam.pageId;
            } else {
                param = (Param)Data;
            }
            m_QuestMapState = param.QuestMapState;
            m_QusetId = param.QuestId;
            m_LevelId = param.LevelId;
            m_IsEffect = param.IsEffect;
            m_pageId = param.pageId;
            UpdateData();

            // Clears the quest red-dot count and zeroes the MAINLAND node; if MineBattleModel has
            // a pending log value other than -1, the node is set to that value instead.
            HotSingleton<QuestMapModel>.Instance.questRedDot = 0;
            Singleton<RedDotManager>.Instance.SetPoint((int)RedDotNode.MAINLAND, 0, 0);
            if (Singleton<MineBattleModel>.Instance.newAddLog != -1) {
                Singleton<RedDotManager>.Instance.SetPoint((int)RedDotNode.MAINLAND, Singleton<MineBattleModel>.Instance.newAddLog, 0);
            }
        }

        private void UpdateData() {
            // Replaces the whole list reference with the model's current quest list; no items are
            // rebuilt here.
            m_QuestInfos = HotSingleton<QuestMapModel>.Instance.GetQuestInfos();
        }

        /// <summary>
        /// Asks QuestMapModel to clear the activity new-status flags; every item click path calls
        /// this after its window opens.
        /// </summary>
        private void ClearData() {
            HotSingleton<QuestMapModel>.Instance.CSClearAllActivityNewStatus();
        }

        /// <summary>
        /// Items are built before the map state is applied, so the SetChapterAlpha call inside the
        /// Enter* methods fades the freshly created items.
        /// </summary>
        private void UpdateView() {
            SetQuestItems();
            UpdateWorldMapState();
        }

        // 设置任务项
        private void SetQuestItems() {
            // Hides every template and drops the old item scripts. It then clears Rect_MapList's
            // children and re-adds one item per quest, so the dictionary and the visible clones
            // match.
            SetMineWarStatus();
            MineWarItem.SetMineWarData();
            ActiveLevelItem.Hide();
            MonthRaceItem.Hide();
            SingleMonthRaceItem.Hide();
            FamilyQuestItem.Hide();
            NewbieItem.Hide();
            m_QuestMapItemScriptDict.Clear();

            UnityUtil.ClearChildrenImmediate(Rect_MapList.transform);
            // 任务项
            for (int i = 0; i < m_QuestInfos.Count; i++) {
                QuestInfo questInfo = m_QuestInfos[i];
                AddQuestItem(questInfo);
            }
        }

        /// <summary>
        /// When IsMineWarSwitch is true the mine-war item is hidden. Otherwise it is shown once the
        /// player's level reaches the "quests" needLevel, and below that level its active state is
        /// left unchanged.
        /// </summary>
        public void SetMineWarStatus() {
            // 矿战开关关闭
            if (Singleton<MineBattleModel>.Instance.IsMineWarSwitch) {
                MineWarItem.gameObject.SetActive(false);
            } else {
                int needLevel = ConfGameFunction.Get("quests").needLevel;
                if (PlayerModel.Instance.Level >= needLevel) {
                    MineWarItem.gameObject.SetActive(true);
                }
            }
           
        }

        /// <summary>
        /// An id already in the dictionary only gets its data refreshed. Otherwise an item is built
        /// for the quest's MainType, provided the player's level reaches the "quests" needLevel.
        /// For example, at level 10 with a needLevel of 15, an ActiveLevel quest returns early and
        /// gets no item, while a Season quest whose SubType is 100 is still built. Types not listed
        /// in the switch leave itemScript null and add nothing.
        /// </summary>
        private void AddQuestItem(QuestInfo questInfo) {
            QuestMapItemScript itemScript = null;
            if (m_QuestMapItemScriptDict.ContainsKey(questInfo.Id)) {
                itemScript = m_QuestMapItemScriptDict[questInfo.Id];
            } else {
                int needLevel = ConfGameFunction.Get("quests").needLevel;
                bool isOpen = PlayerModel.Instance.Level >= needLevel;

                QuestMainType type = questInfo.MainType;
                switch (type) {
                    case QuestMainType.ActiveLevel:
                        if (!isOpen) { return; }

                        // Clones the active-level template under Rect_MapList and takes the script
                        // from the clone.
                        GameObject obj_4 = UGUIHelper.AddChild(Rect_MapList, ActiveLevelItem.gameObject);
                        itemScript = QuestMapActiveLevelItemScript.GetByComponent(obj_4.gameObject);
                        // Clicks act only on the free map. SubType 52 also checks its own switch,
                        // where "1" shows the closed-function dialog. The level is entered only
                        // when the activity_stage switch is "0"; any other value shows the dialog.
                        itemScript.SetClick(() => {
                            if (m_QuestMapState == QuestMapState.QuestMap) {
                                if (questInfo.SubType == 52) {
                                    if (ApplicationModel.Instance.GetSwitch("quest_legend_exp_function_close") == "1") {
                                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                            TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                            InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                            OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                            OKID = "UI_Window_HeroLevelUpResult_04"
                                        });
                                        return;
                                    }
                                }
                                if (ApplicationModel.Instance.GetSwitch("activity_stage_function_close") == "0") {
                                    // After the start plot finishes, zooms into the quest with
                                    // difficulty 0 and animation on, then clears new-status flags.
                                    questInfo.PlayStartPlot(() => {
                                        EnterQuestInfo(questInfo, 0, true);
                                        ClearData();
                                    });
                                } else {
                                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                        TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                        InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                        OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                        OKID = "UI_Window_HeroLevelUpResult_04"
                                    });
                                }
                                
                            }
                        });
                        break;
                    case QuestMainType.MonthRace:
                        if (!isOpen) { return; }

                        GameObject obj_3 = UGUIHelper.AddChild(Rect_MapList, MonthRaceItem.gameObject);
                        itemScript = QuestMapMonthRaceItemScript.GetByComponent(obj_3.gameObject);
                        // Unlike ActiveLevel, this click does not check the map state; it opens
                        // Window_Manager with the QuestInfo when month_quest_close is "0".
                        itemScript.SetClick(() => {
                            if (ApplicationModel.Instance.GetSwitch("month_quest_close") == "0") {
                                questInfo.PlayStartPlot(() => {
                                    WindowManager.ShowWindow(WindowID.Window_Manager, questInfo);
                                    ClearData();
                                });
                            } else {
                                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                    TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                    InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                    OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                    OKID = "UI_Window_HeroLevelUpResult_04"
                                });
                            }
                        });
                        break;
                    case QuestMainType.FamilyQuest:
                        if (!isOpen) { return; }
                        GameObject obj_6 = UGUIHelper.AddChild(Rect_MapList, FamilyQuestItem.gameObject);
                        itemScript = QuestMapMonthRaceItemScript.GetByComponent(obj_6.gameObject);
                        // Reuses the month-race item script type on a clone of FamilyQuestItem,
                        // and opens the family quest window when alliance_quest_close is "0".
                        itemScript.SetClick(() => {
                            if (ApplicationModel.Instance.GetSwitch("alliance_quest_close") == "0") {
                                questInfo.PlayStartPlot(() => {
                                    WindowManager.ShowWindow(WindowID.Window_Home_FamilyQuest, questInfo);
                                    ClearData();
                                });

                                
                            } else {
                                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                    TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                    InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                    OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                    OKID = "UI_Window_HeroLevelUpResult_04"
                                });
                            }
                        });
                        break;
                    case QuestMainType.Season:
                        // Season quests whose SubType is 100 get an item even below the unlock
                        // level.
                        if (!isOpen && questInfo.SubType != 100) {
                            return;
                        }
                        Action callback3 = null;
                        // The third menu option, which enters at difficulty 3, exists only when
                        // DifficultType is above 2; otherwise a null callback is passed, so the
                        // menu has no third choice.
                        if (questInfo.DifficultType > 2) {
                            callback3 = () => {
                                TipManager.Instance.HideQuestMenuTips();
                                questInfo.PlayStartPlot(() => {
                                    EnterQuestInfo(questInfo, 3, true);
                                    ClearData();
                                });
                            };
                        }
                        GameObject obj = UGUIHelper.AddChild(Rect_MapList, ActiveLevelItem.gameObject);
                        itemScript = QuestMapActiveLevelItemScript.GetByComponent(obj.gameObject);
                        itemScript.SetClick(() => {
                            // Shows a difficulty menu just right of the item. The first two
                            // callbacks enter the quest-level view at difficulties 1 and 2 after
                            // the start plot, and each one hides the menu first.
                            TipManager.Instance.ShowQuestMenuTips(new Vector2(itemScript.transform.position.x + 0.2f, itemScript.transform.position.y),
                                () => {
                                    TipManager.Instance.HideQuestMenuTips();
                                    questInfo.PlayStartPlot(() => {
                                        EnterQuestInfo(questInfo, 1, true);
                                        ClearData();
                                    });
                                },
                                () => {
                                    TipManager.Instance.HideQuestMenuTips();
                                    questInfo.PlayStartPlot(() => {
                                        EnterQuestInfo(questInfo, 2, true);
                                        ClearData();
                                    });
                                },
                            callback3, 1);
                        });
                        break;
                    case QuestMainType.NewPVE:
                        if (!isOpen) { return; }

                        // Clones the SingleMonthRaceItem (Item3) template rather than Item2.
                        GameObject obj_7 = UGUIHelper.AddChild(Rect_MapList, SingleMonthRaceItem.gameObject);
                        itemScript = QuestMapMonthRaceItemScript.GetByComponent(obj_7);
                        itemScript.SetClick(() => {
                            if (ApplicationModel.Instance.GetSwitch("new_pve_function_close") == "0") {
                                questInfo.PlayStartPlot(() => {
                                    // Resets tempIndex to -1 before handing the QuestInfo to the
                                    // window.
                                    questInfo.tempIndex = -1;
                                    WindowManager.ShowWindow(WindowID.Window_OnePieceQuestInfoScript, questInfo);
                                    ClearData();
                                });
                            } else {
                                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                    TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                    InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                    OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                    OKID = "UI_Window_HeroLevelUpResult_04"
                                });
                            }
                        });
                        break;
                    case QuestMainType.SuperElement:
                        if (!isOpen) { return; }

                        GameObject obj_5 = UGUIHelper.AddChild(Rect_MapList, ActiveLevelItem.gameObject);
                        itemScript = QuestMapActiveLevelItemScript.GetByComponent(obj_5.gameObject);
                        // Same flow as ActiveLevel without the SubType check, gated by the
                        // quest_super_element_function_close switch.
                        itemScript.SetClick(() => {
                            if (m_QuestMapState == QuestMapState.QuestMap) {
                                if (ApplicationModel.Instance.GetSwitch("quest_super_element_function_close") == "0") {
                                    questInfo.PlayStartPlot(() => {
                                        EnterQuestInfo(questInfo, 0, true);
                                        ClearData();
                                    });
                                } else {
                                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                        TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                        InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                        OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                        OKID = "UI_Window_HeroLevelUpResult_04"
                                    });
                                }
                                
                            }
                        });
                        break;
                    case QuestMainType.SpecialGem:
                        if (!isOpen) { return; }

                        GameObject obj_8 = UGUIHelper.AddChild(Rect_MapList, ActiveLevelItem.gameObject);
                        itemScript = QuestMapActiveLevelItemScript.GetByComponent(obj_8.gameObject);
                        // Same flow again, gated by the quest_special_gem_function_close switch.
                        itemScript.SetClick(() => {
                            if (m_QuestMapState == QuestMapState.QuestMap) {
                                if (ApplicationModel.Instance.GetSwitch("quest_special_gem_function_close") == "0") {
                                    questInfo.PlayStartPlot(() => {
                                        EnterQuestInfo(questInfo, 0, true);
                                        ClearData();
                                    });
                                } else {
                                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                        TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                        InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                        OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                        OKID = "UI_Window_HeroLevelUpResult_04"
                                    });
                                }
                               
                            }
                        });
                        break;
                    case QuestMainType.AnniversaryQuest:
                        if (!isOpen) { return; }
                        GameObject obj_9 = UGUIHelper.AddChild(Rect_MapList, ActiveLevelItem.gameObject);
                        itemScript = QuestMapActiveLevelItemScript.GetByComponent(obj_9.gameObject);
                        itemScript.SetClick(() => {
                            if (m_QuestMapState == QuestMapState.QuestMap) {
                                if (ApplicationModel.Instance.GetSwitch("anniversary_quest_close") == "0") {
                                    // Offers two choices only (null third callback). Each one
                                    // opens the anniversary info window with Difficulty 1 or 2
                                    // instead of zooming the map.
                                    TipManager.Instance.ShowQuestMenuTips(new Vector2(itemScript.transform.position.x + 0.2f, itemScript.transform.position.y),
                                    () => {
                                        TipManager.Instance.HideQuestMenuTips();
                                        questInfo.PlayStartPlot(() => {
                                            questInfo.tempIndex = -1;
                                            WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, new Window_AnniversaryQuestInfoScript.Param() { QuestInfo = questInfo, Difficulty = 1 });
                                            ClearData();
                                        });
                                    },
                                    () => {
                                        TipManager.Instance.HideQuestMenuTips();
                                        questInfo.PlayStartPlot(() => {
                                            questInfo.tempIndex = -1;
                                            WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, new Window_AnniversaryQuestInfoScript.Param() { QuestInfo = questInfo, Difficulty = 2 });
                                            ClearData();
                                        });
                                    },
                                    null, 2);
                                } else {
                                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param {
                                        TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                                        InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
                                        OpenType = OpenTwiceNotarizeType.GlobalTipsNotOpen,
                                        OKID = "UI_Window_HeroLevelUpResult_04"
                                    });
                                }
                            }
                        });
                        break;
                    default:
                        break;
                }
            }

            // Common finish for new and reused items. Items added while the level view is open are
            // faded to alpha 0 at once, so they don't appear over it. The ContainsKey check keeps
            // a reused item from being added twice.
            if (itemScript != null) {
                itemScript.SetData(questInfo);
                //如果是关卡界面的刷新进来 直接隐藏其他活动
                if (m_QuestMapState == QuestMapState.QuestLevel) {
                    itemScript.CrossFadeAlpha(0, false, 0.2f);
                }
                if (!m_QuestMapItemScriptDict.ContainsKey(questInfo.Id)) {
                    m_QuestMapItemScriptDict.Add(questInfo.Id, itemScript);
                }
            }
            
        }

        // 更新世界地图状态
        private void UpdateWorldMapState() {
            // Applies the stored state without animation for the free map; the zoomed states use
            // m_IsEffect.
            UIFaceManager.Show();
            switch (m_QuestMapState) {
                case QuestMapState.QuestMap:
                    EnterQuestMap(false);
                    break;
                case QuestMapState.QuestLevel:
                    // Difficulty comes from the level's config entry and falls back to 0 when
                    // m_LevelId has none.
                    int difficulty = 0;
                    ConfActiveInfo levevlInfo = ConfActiveInfo.Get(m_LevelId);
                    if (levevlInfo != null) {
                        difficulty = (int)levevlInfo.difficult;
                    }
                    EnterQuestInfo(m_QusetId, difficulty, m_IsEffect);
                    break;
                case QuestMapState.QuestMineBattle:
                    EnterMineBattleList(0, m_IsEffect, m_pageId);
                    break;
                default:
                    break;
            }
            //存在新任务则调整位置
            if (m_QuestInfos.Find(q => { return q.IsNewbieQuest; }) != null) {
                SetMapPoint(new Vector2(-312, 72), false, 0.5f);
            }
            
        }

        /// <summary>
        /// Restores the zoom-1 map at the pan point saved in QuestMapModel. The point is passed
        /// through the controller and the value it reports back is used, so the map lands where the
        /// controller would place it. Items fade back in, panning is unlocked and the main UI is
        /// told to show again.
        /// </summary>
        private void EnterQuestMap(bool isEffect = false) {
            float scaleTo = 1.0f;
            SetMapScale(scaleTo, isEffect, 0.5f);

            Vector2 pointTo = HotSingleton<QuestMapModel>.Instance.CurQuestPoint;
            SetScreenPoint(pointTo, out pointTo);
            SetMapPoint(pointTo, isEffect, 0.5f);

            SetChapterAlpha(1.0f, isEffect, 0.2f);
            SetScreenMove(true);
            SetQuestMapState(QuestMapState.QuestMap);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_ShowQuestLevelInfo_HideMainUI, false, isEffect);
        }

        /// <summary>
        /// Falls back to the free map when QuestMapModel has no quest with this id.
        /// </summary>
        private void EnterQuestInfo(int questId, int difficulty, bool isEffect = false) {
            QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(questId);
            if (questInfo != null) {
                EnterQuestInfo(questInfo, difficulty, isEffect);
            } else {
                EnterQuestMap(isEffect);
            }
        }

        /// <summary>
        /// RecordScreenPoint runs before the state changes, so the current pan point is saved while
        /// the state is still QuestMap. The map then zooms to 2 centred on the quest's ScalePos,
        /// items fade out, panning locks and the quest info window opens.
        /// </summary>
        private void EnterQuestInfo(QuestInfo questInfo, int difficulty, bool isEffect = false) {
            RecordScreenPoint();

            float scaleTo = 2.0f;
            SetMapScale(scaleTo, isEffect, 0.5f);
            SetMapPoint(questInfo.ScalePos, isEffect, 0.5f);

            SetChapterAlpha(0.0f, isEffect, 0.2f);
            SetScreenMove(false);
            SetQuestMapState(QuestMapState.QuestLevel);
            WindowManager.ShowWindow(WindowID.Window_QuestInfo, new Window_QuestInfoScript.Param {
                QuestInfo = questInfo,
                Difficulty = difficulty,
                IsEffect = isEffect
            });
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_ShowQuestLevelInfo_HideMainUI, true, isEffect);
        }

        /// <summary>
        /// Same steps as EnterQuestMap, except that it notifies with the mine-list hide-main-UI
        /// command so the mine list's listeners are the ones told to restore.
        /// </summary>
        private void EnterQuestMapFromMineList(bool isEffect = false) {
            float scaleTo = 1.0f;
            SetMapScale(scaleTo, isEffect, 0.5f);

            Vector2 pointTo = HotSingleton<QuestMapModel>.Instance.CurQuestPoint;
            SetScreenPoint(pointTo, out pointTo);
            SetMapPoint(pointTo, isEffect, 0.5f);

            SetChapterAlpha(1.0f, isEffect, 0.2f);
            SetScreenMove(true);
            SetQuestMapState(QuestMapState.QuestMap);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_ShowMineList_HideMainUI, false, isEffect);
        }

        /// <summary>
        /// Saves the pan point, zooms to 2 centred at the origin, hides items and locks panning.
        /// pageId 1 opens the mine-war reminder window, and any other value opens the mine list
        /// without its own effect.
        /// </summary>
        private void EnterMineBattleList(int difficulty, bool isEffect = false, int pageId = 1) {
            RecordScreenPoint();

            float scaleTo = 2.0f;
            SetMapScale(scaleTo, isEffect, 0.5f);
            SetMapPoint(Vector2.zero, isEffect, 0.5f);

            SetChapterAlpha(0.0f, isEffect, 0.2f);
            SetScreenMove(false);
            SetQuestMapState(QuestMapState.QuestMineBattle);
            if (pageId == 1) {
                WindowManager.ShowWindow(WindowID.Window_MineWarReminder, new Window_MineWarReadyScript.Param { OpenMineWarReadyType = OpenMineWarReadyType.Task });
            } else {
                WindowManager.ShowWindow(WindowID.Window_MineList, new Window_MineListScript.Param { IsEffect = false });
            }
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_ShowMineList_HideMainUI, true, isEffect);
        }

        /// <summary>
        /// Opens the mine view animated at page 1, then advances the guide by one step if the
        /// IsAccwiz guide is running.
        /// </summary>
        private void OpenMineListEvent() {
            EnterMineBattleList(0, true);
            if (Singleton<GuideManager>.Instance.IsAccwiz) {
                Singleton<GuideManager>.Instance.Next();
            }
            
        }

        /// <summary>
        /// Keeps the local field and QuestMapModel in step, since both are read later.
        /// </summary>
        private void SetQuestMapState(QuestMapState questMapState) {
            m_QuestMapState = questMapState;
            HotSingleton<QuestMapModel>.Instance.SetCurQuestMapState(questMapState);
        }

        // 设置屏幕可操作性
        private void SetScreenMove(bool value) {
            // Scaling and panning are switched together, so the zoomed views can be neither
            // dragged nor pinched.
            if (m_ScreenMoveCtl != null) {
                m_ScreenMoveCtl.IsScale = value;
                m_ScreenMoveCtl.IsCanMove = value;
            }
        }

        // 设置屏幕位置
        private void SetScreenPoint(Vector2 oldPoint, out Vector2 newPoint) {
            newPoint = oldPoint;
            if (m_ScreenMoveCtl != null) {
                m_ScreenMoveCtl.Point = oldPoint;
                m_ScreenMoveCtl.UpdatePosition(false, true);
                newPoint = m_ScreenMoveCtl.Point;
            }
        }

        // 记录屏幕位置
        private void RecordScreenPoint() {
            // Saves only from the free map, because in zoomed views Rect_MapRoot sits at a quest
            // or at the origin rather than at the player's pan point.
            if (m_QuestMapState == QuestMapState.QuestMap) {
                Vector2 oldPoint = Rect_MapRoot.anchoredPosition;
                Vector2 newPoint;
                SetScreenPoint(oldPoint, out newPoint);
                HotSingleton<QuestMapModel>.Instance.CurQuestPoint = newPoint;
            }
        }

        // 设置地图比例
        private void SetQuestMapScale(float oldScale, out float newScale) {
            // Returns the controller's current scale when a controller exists, otherwise the input
            // scale.
            newScale = oldScale;
            if (m_ScreenMoveCtl != null) {
                newScale = m_ScreenMoveCtl.CurrentScale;
            }
        }

        // 设置地图比例
        private void SetMapScale(float value, bool play = false, float duration = 0.5f) {
            // With play, tweens Rect_MapRoot's scale over duration with OutSine easing; without
            // it, sets the scale at once.
            Vector3 scaleTo = new Vector3(value, value, value);
            if (play) {
                Tweener tween = Rect_MapRoot.DOScale(scaleTo, duration);
                tween.SetEase(Ease.OutSine);
                tween.Play();
            } else {
                Rect_MapRoot.localScale = scaleTo;
            }
        }

        private void SetMapPoint(Vector2 point, bool play = false, float duration = 0.5f) {
            // With play, tweens the anchored position with OutSine easing; without it, sets
            // localPosition directly.
            if (play) {
                Tweener tween = Rect_MapRoot.DOAnchorPos(point, duration);
                tween.SetEase(Ease.OutSine);
                tween.Play();
            } else {
                Rect_MapRoot.localPosition = point;
            }
        }

        // 设置章节透明度
        private void SetChapterAlpha(float value, bool play = false, float duration = 0.2f) {
            // Fades every tracked quest item and the mine-war item to the same alpha. A value of
            // exactly 1, meaning back on the map, re-sets the QUESTMAPMINE node to its own current
            // value.
            foreach (QuestMapItemScript itemScript in m_QuestMapItemScriptDict.Values) {
                itemScript.CrossFadeAlpha(value, play, duration);
            }
            if (value == 1) {// 重新触发红点刷新
                RedDotManager.Instance.SetPoint((int)RedDotNode.QUESTMAPMINE, RedDotManager.Instance.GetPoint((int)RedDotNode.QUESTMAPMINE));
            }
            MineWarItem.CrossFadeAlpha(value, play, duration);

        }

        private void OnScreenActive(object value) {
            // A null payload counts as active. On reactivation in a zoomed state the items are
            // snapped to alpha 0, so they stay hidden behind the open level or mine view.
            bool active = value == null || (bool)value;
            Rect_MapRoot.gameObject.SetActive(active);
            Rect_View.SetActive(active);
            if (m_QuestMapState == QuestMapState.QuestLevel || m_QuestMapState == QuestMapState.QuestMineBattle) {
                if (active) {
                    SetChapterAlpha(0.0f);
                }
            }
        }

        private void OnEnterMineListToQuestMap(object value) {
            EnterQuestMapFromMineList(true);
        }

        private void OnEnterMineList(object value) {
            // Expects an object array of map id, level id and animation flag; a different shape
            // throws on the casts. The mine view is entered at page 1 with the given flag.
            object[] paramObjs = (object[])value;
            int mapId = (int)paramObjs[0];
            int levelId = (int)paramObjs[1];
            bool isEffect = (bool)paramObjs[2];

            int difficulty = 0;
            ConfActiveInfo levevlInfo = ConfActiveInfo.Get(levelId);
            if (levevlInfo != null) {
                difficulty = (int)levevlInfo.difficult;
            }
            EnterMineBattleList(0, isEffect);
        }

        private void OnEnterQuestInfoToQuestMap(object value) {
            EnterQuestMap(true);
        }

        private void OnEnterQuestInfo(object value) {
            // Expects an object array of quest id, level id and animation flag. The difficulty
            // comes from the level's config entry, or 0 if it has none.
            object[] parObjs = (object[])value;
            int questId = (int)parObjs[0];
            int levelId = (int)parObjs[1];
            bool isEffect = (bool)parObjs[2];

            int difficulty = 0;
            ConfActiveInfo levevlInfo = ConfActiveInfo.Get(levelId);
            if (levevlInfo != null) {
                difficulty = (int)levevlInfo.difficult;
            }
            EnterQuestInfo(questId, difficulty, isEffect);
        }

        private void OnQuestUpdate(object value) {
            // Refreshes only an item that already exists; an update for a quest without an item
            // does nothing beyond reloading the list.
            UpdateData();

            QuestInfo questInfo = value as QuestInfo;
            if (questInfo != null && m_QuestMapItemScriptDict.ContainsKey(questInfo.Id)) {
                m_QuestMapItemScriptDict[questInfo.Id].SetData(questInfo);
            }
        }

        private void OnQuestAdd(object value) {
            UpdateData();

            QuestInfo questInfo = value as QuestInfo;
            // AddQuestItem reuses an existing item for the same id, so a repeated add only
            // refreshes its data.
            if (questInfo != null) {
                AddQuestItem(questInfo);
            }
        }

        private void OnQuestDel(object value) {
            UpdateData();

            // The payload must be a boxed int. The item is hidden but stays in the dictionary
            // until the next SetQuestItems rebuilds everything.
            int questId = (int)value;
            if (m_QuestMapItemScriptDict.ContainsKey(questId)) {
                m_QuestMapItemScriptDict[questId].Hide();
            }
        }
    }

}
