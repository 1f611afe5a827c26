/*
 * Shows one quest's difficulty levels in a recycled vertical list, along with the quest name, a
 * countdown and info buttons that depend on the quest type, and sends a level click to the
 * matching team-edit window. OnInit finds the children and sets up the list. OnData reads the
 * Param, fetches the levels for the chosen difficulty, sizes the list and starts the reveal, so it
 * relies on the references found in OnInit. OnOpen registers guides, buttons and the frame update,
 * and OnClose removes them. m_QuestLevelInfos, m_DelayShow and m_LevelIndex are shared by list
 * sizing, the delayed reveal in OnCompleteTimer and item building in OnIndexByLevelItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using TMPro;
using LitJson;

namespace Hot_Project
{
    public class Window_QuestInfoScript : UIWindow
    {
        /// <summary>
        /// Levels for the current difficulty. OpenData sets this to null when the dictionary has no
        /// entry for that difficulty, and then UpdateData does nothing.
        /// </summary>
        private List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();
        private GameObject Rect_Top;
        private TextMeshProUGUI Text_Time;
        private Image Image_Name;
        private TextMeshProUGUI Text_Name;

        private RectTransform Rect_LoopListView;
        private LoopListView2 LoopListView2_Level;

        private GameButton GameButton_BackMap;

        private GameObject Desc_Obj;
        private GameButton GameButton_Desc;

        private GameObject Rect_SuperElementDesc;
        private GameButton GameButton_SuperElementDesc;
        private GameButton GameButton_SuperElementLevel;

        private GameObject Rect_SpecialGemDesc;
        private GameButton GameButton_SpecialGemLevel;

        /// <summary>
        /// Count thresholds with their item sizes. Up to m_MinCount levels use the tall 880x240
        /// items; more than m_MaxCount switches the list to scrolling.
        /// </summary>
        private int m_MinCount = 3; 
        private float m_MinWidth = 880; 
        private float m_MinHeight = 200;

        private int m_MaxCount = 6;
        private float m_MaxWidth = 880; 
        private float m_MaxHeight = 240;

        /// <summary>
        /// The caller's open argument. OnClickQuestItem hands it on to WindowMemoryManager with
        /// IsEffect cleared.
        /// </summary>
        public struct Param
        {
            public QuestInfo QuestInfo;
            public int Difficulty;
            public bool IsEffect;
        }
        private Param m_Param;
        private bool m_IsEffect;
        /// <summary>
        /// While true, OnIndexByLevelItem builds no items. OnCompleteTimer clears it when the
        /// delayed reveal ends.
        /// </summary>
        private bool m_DelayShow;
        /// <summary>
        /// Filled by GetQuestLevelInfoDict. OnCompleteTimer uses it to choose the scroll start.
        /// </summary>
        private int m_LevelIndex;
        private QuestInfo m_QuestInfo;
        private int m_Difficulty;

        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            UpdateView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On drift-screen devices, this reuses or attaches a DriftScreenBottomHelper on
            // ViewRoot and updates it each time the window opens.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
            Clear();
        }

        private void Init()
        {
            Rect_Top = FindChild("Rect_Top");

            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Time/Text");
            Image_Name = FindChildComponent<Image>("Rect_Top/Image_Name");
            Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Name");

            Rect_LoopListView = FindChildComponent<RectTransform>("Rect_Levels/Scroll View");
            LoopListView2_Level = FindChildComponent<LoopListView2>("Rect_Levels/Scroll View");
            GameButton_BackMap = FindChildComponent<GameButton>("GameButton_BackMap");

            Desc_Obj = FindChild("Rect_Top/Image_Desc");
            GameButton_Desc = FindChildComponent<GameButton>("Rect_Top/Image_Desc/info_btn");

            Rect_SuperElementDesc = FindChild("Rect_Top/Rect_SuperElementDesc");
            GameButton_SuperElementDesc = FindChildComponent<GameButton>("Rect_Top/Rect_SuperElementDesc/GameButton_Info");
            GameButton_SuperElementLevel = FindChildComponent<GameButton>("Rect_Top/Rect_SuperElementDesc/GameButton_Level");

            Rect_SpecialGemDesc = FindChild("Rect_Top/Rect_SpecialGemDesc");
            GameButton_SpecialGemLevel = FindChildComponent<GameButton>("Rect_Top/Rect_SpecialGemDesc/GameButton_Level");
        }

        private void InitData()
        {
            // Sets the list's recycle and creation distances for both directions. The initial
            // count of -1 is replaced by SetListItemCount in OnCompleteTimer.
            LoopListViewInitParam initParam = new LoopListViewInitParam();
            initParam.mDistanceForRecycle0 = 800;
            initParam.mDistanceForNew0 = 700;
            initParam.mDistanceForRecycle1 = 800;
            initParam.mDistanceForNew1 = 700;
            initParam.mItemDefaultWithPaddingSize = 30;
            LoopListView2_Level.InitListView(-1, OnIndexByLevelItem, initParam);
        }

        private void AddListener()
        {
            // Each guide id is bound to the button that UpdateView later activates for it: 1130001
            // to the plain description, 1240001 to the super element level button and 1250001 to
            // the special gem level button.
            Singleton<GuideManager>.Instance.Add(1130001, GameButton_Desc.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1240001, GameButton_SuperElementLevel.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1250001, GameButton_SpecialGemLevel.GetComponent<RectTransform>());

            // The hide notification goes through the same path as the back button, so an external
            // request also returns to the map.
            NotificationManager.Instance.Add("ApplicationCMD_HIDE_QUEST_INFO", OnBackMapClick);
            GameButton_BackMap.onEnableClick.AddListener(OnBackMapClick);
            GameButton_Desc.onEnableClick.AddListener(OnDescClick);
            GameButton_SuperElementDesc.onEnableClick.AddListener(OnSuperElementDescClick);
            GameButton_SuperElementLevel.onEnableClick.AddListener(OnSuperElementLevelClick);
            GameButton_SpecialGemLevel.onEnableClick.AddListener(OnSpecialGemLevelClick);
            // OnUpdate runs every frame until RemoveListener unsubscribes it in OnClose.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        private void RemoveListener()
        {
            Singleton<GuideManager>.Instance.Remove(1130001);
            Singleton<GuideManager>.Instance.Remove(1240001);
            Singleton<GuideManager>.Instance.Remove(1250001);

            NotificationManager.Instance.Remove("ApplicationCMD_HIDE_QUEST_INFO", OnBackMapClick);
            GameButton_BackMap.onEnableClick.RemoveListener(OnBackMapClick);
            GameButton_Desc.onEnableClick.RemoveListener(OnDescClick);
            GameButton_SuperElementDesc.onEnableClick.RemoveListener(OnSuperElementDescClick);
            GameButton_SuperElementLevel.onEnableClick.RemoveListener(OnSuperElementLevelClick);
            GameButton_SpecialGemLevel.onEnableClick.RemoveListener(OnSpecialGemLevelClick);
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        private void OpenData()
        {
            // Data must hold a boxed Param; any other value makes the unboxing cast throw.
            m_Param = (Param)Data;
            m_QuestInfo = m_Param.QuestInfo;
            m_Difficulty = m_Param.Difficulty;
            m_IsEffect = m_Param.IsEffect;
            // Only an effect open delays the list reveal.
            m_DelayShow = m_IsEffect;

            // Besides the dictionary, this outputs the level index that OnCompleteTimer scrolls
            // toward.
            Dictionary<int, List<QuestLevelInfo>> questLevelInfoDict = m_QuestInfo.GetQuestLevelInfoDict(out m_LevelIndex, m_Difficulty);
            questLevelInfoDict.TryGetValue(m_Difficulty, out m_QuestLevelInfos);
            UpdateData();
        }

        private void UpdateData()
        {
            if (m_QuestLevelInfos != null)
            {
                // 难度个数小于等于6
                if (m_QuestLevelInfos.Count <= m_MaxCount)
                {
                    // With six or fewer levels, scrolling is turned off and the list is sized to
                    // fit its items.
                    LoopListView2_Level.GetComponent<ScrollRect>().enabled = false;
                    LoopListView2_Level.GetComponent<ScrollRect>().horizontal = false;
                    LoopListView2_Level.GetComponent<ScrollRect>().vertical = false;

                    float height = 1240;
                    float displayHeight = height;
                    if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
                    {
                        displayHeight = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution.y - 1920 + height;
                        if (SDKManager.Instance.IsDriftScreen)
                        {
                            string[] arr = SDKManager.Instance.SafeArea().Split('&');
                            displayHeight -= Convert.ToInt32(arr[0]);
                        }
                    }

                    // Three or fewer levels use the 240-tall items, so 2 levels give 480. Larger
                    // counts use 200 per item capped at 1240, so 5 levels give 1000.
                    if (m_QuestLevelInfos.Count <= m_MinCount)
                    {
                        displayHeight = m_QuestLevelInfos.Count * m_MaxHeight;
                    }
                    else
                    {
                        displayHeight = m_QuestLevelInfos.Count * m_MinHeight >= height ? height : m_QuestLevelInfos.Count * m_MinHeight;
                    }

                    LoopListView2_Level.enabled = false;
                    // The list is shifted down by half the unused space to center it in the 1240
                    // band. For example, a height of 1000 gives y = -120.
                    Rect_LoopListView.anchoredPosition = new Vector2(Rect_LoopListView.anchoredPosition.x, -(height - displayHeight) * 0.5f);
                    Rect_LoopListView.sizeDelta = new Vector2(Rect_LoopListView.sizeDelta.x, displayHeight);
                }
                // 难度个数大于6
                else
                {
                    // With more than six levels, vertical scrolling is enabled and the list fills
                    // the taller area.
                    LoopListView2_Level.GetComponent<ScrollRect>().enabled = true;
                    LoopListView2_Level.GetComponent<ScrollRect>().horizontal = false;
                    LoopListView2_Level.GetComponent<ScrollRect>().vertical = true;

                    float height = 1480;
                    float displayHeight = height;
                    if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
                    {
                        // The area grows or shrinks with the canvas reference height relative to
                        // 1920. For example, a reference height of 2340 gives 1480 + 420 = 1900.
                        displayHeight = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution.y - 1920 + height;
                        if (SDKManager.Instance.IsDriftScreen)
                        {
                            // The first '&'-separated field of SafeArea is subtracted. The string
                            // must start with an integer, or Convert.ToInt32 throws.
                            string[] arr = SDKManager.Instance.SafeArea().Split('&');
                            displayHeight -= Convert.ToInt32(arr[0]);
                        }
                    }
                    LoopListView2_Level.enabled = true;
                    // A scrolling list is anchored at y 0, with none of the centering offset from
                    // the short layout.
                    Rect_LoopListView.anchoredPosition = new Vector2(Rect_LoopListView.anchoredPosition.x, 0);
                    Rect_LoopListView.sizeDelta = new Vector2(Rect_LoopListView.sizeDelta.x, displayHeight);
                }

                SetEffect();
            }
        }

        private void SetEffect()
        {
            // During an effect open, the list is hidden and filled only when the timer completes.
            // Otherwise it is filled at once.
            if (m_DelayShow)
            {
                LoopListView2_Level.gameObject.SetActive(false);
                var timer = TimerManager.Add(7, 0.43f, .43f, 1, 1000);
                timer.OnComplete += OnCompleteTimer;
            }
            else
            {
                OnCompleteTimer();
            }
        }

        void OnCompleteTimer()
        {
            m_DelayShow = false;
            LoopListView2_Level.gameObject.SetActive(true);
            // The item count is set only here, after m_DelayShow is false, so the list's callbacks
            // build real items instead of returning null.
            LoopListView2_Level.SetListItemCount(m_QuestLevelInfos.Count);
            LoopListView2_Level.RefreshAllShownItem();

            // The list starts four items before the saved level, clamped at 0. For example, index
            // 9 starts at 5, and index 4 or lower starts at 0.
            m_LevelIndex = m_LevelIndex > 4 ? m_LevelIndex - 4 : 0;
            LoopListView2_Level.MovePanelToItemIndex(m_LevelIndex, 0);
        }

        #region View
        private void UpdateView()
        {
            Text_Name.text = m_QuestInfo.Name;
            Image_Name.color = m_QuestInfo.TitleBackColor;

        // Super element and special gem quests each show their own panel and guide step. Level 6
        // quests show the plain description; all others hide all three panels.
        if (m_QuestInfo.MainType == QuestMainType.SuperElement)
        {
            Rect_SuperElementDesc.gameObject.SetActive(true);
            Rect_SpecialGemDesc.SetActive(false);
            Desc_Obj.SetActive(false);
            Singleton<GuideManager>.Instance.SetAccwiz(1240001);
        }
        else if (m_QuestInfo.MainType == QuestMainType.SpecialGem)
        {
            Rect_SuperElementDesc.gameObject.SetActive(false);
            Rect_SpecialGemDesc.SetActive(true);
            Desc_Obj.SetActive(false);
            Singleton<GuideManager>.Instance.SetAccwiz(1250001);
        }
        else if (m_QuestInfo.Level == 6)
        {
            Rect_SuperElementDesc.gameObject.SetActive(false);
            Rect_SpecialGemDesc.SetActive(false);
            Desc_Obj.SetActive(true);
            Singleton<GuideManager>.Instance.SetAccwiz(1130001);
        }
        else
        {
            Rect_SuperElementDesc.gameObject.SetActive(false);
            Rect_SpecialGemDesc.SetActive(false);
            Desc_Obj.SetActive(false);
        }

        SetEndTime();
    }

        private void OnUpdate()
        {
            // The countdown is refreshed once every ten frames.
            if (Time.frameCount % 10 != 0) return;

            SetEndTime();
        }

        private void Clear()
        {
            LoopListView2_Level.ClearSnapData();
        }

        private void SetEndTime()
        {
            // EndTime is divided by 1000 to match CurrentTimestamp. Negative or zero time left
            // shows ToTimeText4(0) instead of a negative value.
            int endTime = (int)(m_QuestInfo.EndTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
            if (endTime > 0)
            {
                Text_Time.text = TimeHelper.ToTimeText4(endTime);
            }
            else
            {
                Text_Time.text = TimeHelper.ToTimeText4(0);
            }
        }
        #endregion

        #region 难度列表
        private LoopListViewItem2 OnIndexByLevelItem(LoopListView2 listView, int index)
        {
            // Returning null while the delayed reveal is pending keeps items from being built for
            // a hidden list.
            if (m_DelayShow)
            {
                return null;
            }

            if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
            {
                return null;
            }

            // The list pools item objects. A recycled object keeps its QuestActiveLevelItemScript
            // in MonoSkin.bindData, and a fresh object gets a new script.
            LoopListViewItem2 item = listView.NewListViewItem("Rect_Item");
            MonoSkin monoSkin = item.GetComponent<MonoSkin>();

            QuestActiveLevelItemScript itemScript = null;
            if (monoSkin != null && monoSkin.bindData is QuestActiveLevelItemScript)
            {
                itemScript = monoSkin.bindData as QuestActiveLevelItemScript;
            }
            else
            {
                itemScript = new QuestActiveLevelItemScript(item.gameObject);
            }

            var questLevelInfo = m_QuestLevelInfos[index];
            // The last level is flagged. The click closure captures this row's level info, so a
            // recycled item always battles the level it was last bound to.
            itemScript.SetData(m_QuestInfo, questLevelInfo, index == m_QuestLevelInfos.Count - 1, m_IsEffect, () =>
            // Battle
            {
                OnClickQuestItem(questLevelInfo);                    
            });

            // 难度个数小于等于3
            if (m_QuestLevelInfos.Count <= m_MinCount)
            {
                // With three or fewer levels, every item is 880x240 and uses point 2.
                itemScript.SetSizeDelta(new Vector2(m_MaxWidth, m_MaxHeight));
                itemScript.SetPoint(2);
            }
            // 难度个数大于3
            else
            {
                float height = m_MinHeight;
                int point = 1;
                // With more than six levels, the first item is 340 tall with point 2 and the last
                // is 380 tall with point 1. The rest stay 200 tall.
                if (m_QuestLevelInfos.Count > m_MaxCount)
                {
                    if (index == 0)
                    {
                        point = 2;
                        height = m_MaxHeight + 100;
                    }
                    else if (index == m_QuestLevelInfos.Count - 1)
                    {
                        point = 1;
                        height = m_MaxHeight + 140;
                    }
                }
                itemScript.SetSizeDelta(new Vector2(m_MinWidth, height), point);
                itemScript.SetPoint(1);
            }

            return item;
        }
        #endregion

        public void OnClickQuestItem(QuestLevelInfo questLevelInfo)
        {
            // Expiry is checked again at click time, because the window can stay open past
            // EndTime.
            if ((int)(m_QuestInfo.EndTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp > 0)
            {
                // The forwarded param carries IsEffect false. If it comes back through OpenData,
                // the list appears without the delay.
                m_Param.IsEffect = false;
                if (m_QuestInfo.MainType == QuestMainType.SuperElement)
                {
                    // If the config row for this level is missing, this branch, like the level 6
                    // and level 7 branches, opens nothing.
                    ConfActiveInfo activeInfo = ConfActiveInfo.Get(questLevelInfo.Id);
                    if (activeInfo != null)
                    {
                        int levelSn = activeInfo.sn;
                        int TeamId = activeInfo.teamId;
                        int specialConfId = activeInfo.specialAttackId;
                        int needToken = activeInfo.energy;         // 精力消耗
                        int enemyPower = activeInfo.enemyPower;    // 敌人总数
                        WindowMemoryManager.ShowWindow(Id, m_Param, HotWindowType.Window_EditTeamBySuperElement, new Window_EditTeamBySuperElement.Param
                        {
                            CombatLevelsID = questLevelInfo.Id,
                            teamId = TeamId,
                            isFillItem = true,
                            specialAttackSn = specialConfId,
                            needToken = needToken,
                            EnemyPowerNum = enemyPower,
                            SuperElementLimitColor = activeInfo.levelSameColorPiece,
                            OnSendFight = () =>
                            {
                                // The battle request is built only when the team window fires
                                // OnSendFight. The current quest is stored in QuestMapModel before
                                // sending.
                                msg.CSStageLevelActivityBattle request = new msg.CSStageLevelActivityBattle();
                                request.teamId = TeamId;
                                request.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(m_QuestInfo);

                                request.activitySN = m_QuestInfo.Id;
                                request.difficultType = m_QuestInfo.DifficultType;
                                request.levelSN = questLevelInfo.Id;

                                LogUtil.LogFormat("{0}", JsonMapper.ToJson(request));
                                Functions.Net.Send(request);
                            },
                            OnBeforeBattle = () =>
                            {
                                // The battle screen receives the config sn, which here matches the
                                // level id sent in the request.
                                ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelSn, "battleType", BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL));
                            }
                        });
                        return;
                    }
                }
                else if (m_QuestInfo.Level == 6)
                {
                    ConfActiveInfo activeInfo = ConfActiveInfo.Get(questLevelInfo.Id);
                    if (activeInfo != null)
                    {
                        int levelSn = activeInfo.sn;
                        int TeamId = activeInfo.teamId;
                        int specialConfId = activeInfo.specialAttackId;
                        int needToken = activeInfo.energy;         // 精力消耗
                        int enemyPower = activeInfo.enemyPower;    // 敌人总数
                        WindowMemoryManager.ShowWindow(Id, m_Param, WindowID.UI_EditTeamByChampion, new EditTeamParamByChampion
                        {
                            CombatLevelsID = questLevelInfo.Id,
                            teamId = TeamId,
                            isFillItem = true,
                            specialAttackSn = specialConfId,
                            needToken = needToken,
                            EnemyPowerNum = enemyPower,
                            OnSendFight = () =>
                            {
                                msg.CSStageLevelActivityBattle request = new msg.CSStageLevelActivityBattle();
                                request.teamId = TeamId;
                                request.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
                                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(m_QuestInfo);

                                request.activitySN = m_QuestInfo.Id;
                                request.difficultType = m_QuestInfo.DifficultType;
                                request.levelSN = questLevelInfo.Id;

                                LogUtil.LogFormat("{0}", JsonMapper.ToJson(request));
                                Functions.Net.Send(request);
                            },
                            OnBeforeBattle = () =>
                            {
                                ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelSn, "battleType", BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL));
                            }
                        });
                        return;
                    }
                }
                else if (m_QuestInfo.Level == 7)
                {
                    ConfActiveInfo activeInfo = ConfActiveInfo.Get(questLevelInfo.Id);
                    if (activeInfo != null)
                    {
                        // Talent class levels check their unlock condition first. A failed check
                        // shows the required level from the config and opens nothing.
                        if (!questLevelInfo.isTalentClassQuestLevelCondition(m_QuestInfo))
                        {
                            TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("quest_classquest_unlock", activeInfo.needLevel));
                            return;
                        }

                        // This branch uses the config's battleData as the combat level for both
                        // the team window and the battle screen. The request still sends the
                        // config sn as levelSN.
                        int levelSn = activeInfo.battleData;
                        int TeamId = activeInfo.teamId;
                        int specialConfId = activeInfo.specialAttackId;
                        int needToken = activeInfo.energy;         // 精力消耗
                        int enemyPower = activeInfo.enemyPower;    // 敌人总数
                        WindowMemoryManager.ShowWindow(Id, m_Param, WindowID.UI_EditTeamByTalentItem, new EditTeamParamByTalentItem
                        {
                            CombatLevelsID = levelSn,
                            teamId = TeamId,
                            isFillItem = true,
                            specialAttackSn = specialConfId,
                            needToken = needToken,
                            EnemyPowerNum = enemyPower,
                            OnSendFight = () =>
                            {
                                msg.CSStageLevelActivityBattle request = new msg.CSStageLevelActivityBattle();
                                request.teamId = TeamId;
                                HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(m_QuestInfo);
                                request.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();

                                request.activitySN = m_QuestInfo.Id;
                                request.difficultType = m_QuestInfo.DifficultType;
                                request.levelSN = activeInfo.sn;

                                LogUtil.LogFormat("{0}", JsonMapper.ToJson(request));
                                Functions.Net.Send(request);
                            },
                            OnBeforeBattle = () =>
                            {
                                ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelSn, "battleType", BattleLogic.BattleType.QUEST_ACTIVITY_LEVEL));
                            }
                        });

                        return;
                    }
                }
                else
                {
                    // 新手
                    if (m_QuestInfo.IsNewbieQuest)
                    {
                        // Newbie quests open the main team editor with the newbie open type. Other
                        // quests use the quest-info type. Both start from the last PvE attack
                        // team.
                        WindowMemoryManager.ShowWindow(Id, m_Param, WindowID.UI_EditTeamMain, new EditTeamParamMain
                        {
                            OpenEditTeamType = (int)Window_EditTeam.OpenEditTeamType.FromNewbieQuest,
                            CombatLevelsID = questLevelInfo.Id,
                            teamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId,
                            isFillItem = true,
                            Data = m_QuestInfo
                        });

                        return;
                    }

                    WindowMemoryManager.ShowWindow(Id, m_Param, WindowID.UI_EditTeamMain, new EditTeamParamMain
                    {
                        OpenEditTeamType = (int)Window_EditTeam.OpenEditTeamType.FromQuestInfo,
                        CombatLevelsID = questLevelInfo.Id,
                        teamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId,
                        isFillItem = true,
                        Data = m_QuestInfo
                    });

                    return;
                }
            }
            else
            {
                // An expired quest shows an OK-only confirmation whose button closes it and
                // returns to the map.
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
               new Window_TwiceNotarizeScript.Param
               {
                   TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                   InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                   OpenType = OpenTwiceNotarizeType.OK,
                   OKID = "UI_Window_HeroLevelUpResult_04",
                   OK = () =>
                   {
                       WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                       OnBackMapClick();
                   }
               });
            }
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.Window_QuestInfo);
        }

        public override void OnBack()
        {
            base.OnBack();
            OnBackMapClick();
        }

        private void OnBackMapClick()
        {
            // Hides this window and any error tip, then notifies listeners to jump back to the
            // quest map.
            HideWindow();
            TipManager.Instance.HideErrorTip();
            NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap");
        }

        public void OnDescClick()
        {
            if (m_QuestInfo != null)
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("quest_mission_summon_func_title"),
                   LanguageManager.Instance.GetLanguageText("quest_mission_summon_func_desc"),
                   new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y - 1.1f), 0.5f);
            }
            // Clicks on the three guide-bound buttons advance an active guide. The super element
            // info button does not.
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        public void OnSuperElementDescClick()
        {
            if (m_QuestInfo != null)
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("UI_superElement_title_001"),
                   LanguageManager.Instance.GetLanguageText("UI_superElement_desc_01"),
                   new Vector2(GameButton_SuperElementDesc.transform.position.x, GameButton_SuperElementDesc.transform.position.y - 0.5f), 0.5f);
            }
        }

        public void OnSuperElementLevelClick()
        {
            if (m_QuestInfo != null)
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("UI_superElement_title_03"),
                   LanguageManager.Instance.GetLanguageText("UI_superElement_desc_02"),
                   new Vector2(GameButton_SuperElementLevel.transform.position.x, GameButton_SuperElementLevel.transform.position.y - 0.5f), 0.5f);
            }
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        public void OnSpecialGemLevelClick()
        {
            if (m_QuestInfo != null)
            {
                // Opens the special gem effects window without data, and only while quest info is
                // loaded.
                WindowManager.ShowWindow(WindowID.GEM_LEVEL_SPECIAL_EFFECTS, null);
            }
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }
    }
}
