/*
 * Lets the player choose artifacts to consume in evolving one target artifact, shows the ore cost,
 * and sends the evolve request to the server. OnInit looks up the child widgets. OnData reads the
 * target from the window parameter and builds a sorted candidate list. OnOpen subscribes to
 * buttons and notifications and draws the panel from that prepared state. Choices are kept in
 * m_ArtifactDataDict, keyed by artifact Id; each tap in the looped list toggles an entry, and
 * SetProperty then recomputes the count, cost colour and button state. A successful upgrade
 * response plays an animation, opens a result window and hides this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hot_Project;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_HotArtifactEvolveScript : UIWindow
{
    /// <summary>
    /// Cost text colour used when the held ore covers a non-zero cost.
    /// </summary>
    private Color32 green = new Color32(173, 255, 49, 255);

    private Color32 white = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Selection cap; the default of 10 applies only until SetProperty replaces it with the evolve
    /// config's artifactsCost.
    /// </summary>
    private int m_MaxSelectedNum = 10;

    /// <summary>
    /// Candidate artifacts shown in the scroll list, in the order set by UpdateData.
    /// </summary>
    private List<ArtifactData> m_AllArtifactDatas = new List<ArtifactData>();

    private Image Image_Token;

    private TextMeshProUGUI Text_TokenNum;

    private Slider Slider_Token;

    private GameButton GameButton_Token;

    private GameButton GameButton_Close;

    private ArtifactItem1Script ArtifactItem1;

    private ArtifactEvolveSkillItem2Script[] ArtifactEvolveSkillItem2s;

    private TextMeshProUGUI Text_Selected;

    private Image Image_CostToken;

    private Text Text_CostToken;

    private GameButton GameButton_Evolve;

    private TextMeshProUGUI Text_SortList;

    private ScrollViewLoop ScrollViewLoop_List;

    private ArtifactData m_OldArtifactData;

    private ArtifactData m_CurArtifactData;

    private ConfArtifacts m_ConfArtifacts;

    private ConfArtifactsEvolve m_ConfArtifactsEvolve;

    /// <summary>
    /// Artifacts currently chosen as evolve material, keyed by artifact Id so a second tap on the
    /// same item finds and removes it.
    /// </summary>
    private Dictionary<int, ArtifactData> m_ArtifactDataDict = new Dictionary<int, ArtifactData>();

    /// <summary>
    /// Ore snapshot compared against the cost; it is set only in OpenData.
    /// </summary>
    private long m_HaveToken;

    /// <summary>
    /// True when at least one chosen artifact has Rank 1 or higher; it drives the first
    /// confirmation in SendEquipmentUpgrade.
    /// </summary>
    private bool m_IsHaveInhale;

    private bool m_IsMaxRank;

    private ArtifactSortType m_ArtifactSortType;

    /// <summary>
    /// The three check flags are all set by OnEvolveClick and cleared one by one as
    /// SendEquipmentUpgrade passes each confirmation, so a confirmed dialog is not shown again when
    /// its Yes action re-enters the method.
    /// </summary>
    private bool checkHaveInhale;

    private bool checkInAllianceWarDefTeam;

    private bool checkInMineWarTeam;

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
        OpenView();
        UpdateView();
    }

    protected override void OnClose()
    {
        base.OnClose();
        RemoveListener();
    }

    private void Init()
    {
        Image_Token = FindChildComponent<Image>("Rect_Top/Rect_Token/Image_Token");
        Text_TokenNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Token/Image_TokenBg/Text_TokenNum");
        Slider_Token = FindChildComponent<Slider>("Rect_Top/Rect_Token/Image_TokenBg/Slider_Token");
        GameButton_Token = FindChildComponent<GameButton>("Rect_Top/Rect_Token");
        GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
        ArtifactItem1 = FindChildComponent<ArtifactItem1Script>("Rect_Artifact/Rect_Content/Rect_Item/ArtifactItem1");
        // Four fixed skill slots, Item1 to Item4; SetSkills fills them by index, so the artifact
        // is expected to have at most four skill ids.
        ArtifactEvolveSkillItem2s = new ArtifactEvolveSkillItem2Script[4];
        for (int i = 0; i < ArtifactEvolveSkillItem2s.Length; i++)
        {
            ArtifactEvolveSkillItem2s[i] = FindChildComponent<ArtifactEvolveSkillItem2Script>($"Rect_Artifact/Rect_Content/Rect_Skill/Rect_Skills/Item{i + 1}");
        }

        Text_Selected = FindChildComponent<TextMeshProUGUI>("Rect_Artifact/Rect_Content/Rect_Selected/Text_Selected");
        Image_CostToken = FindChildComponent<Image>("Rect_Artifact/Rect_Content/Rect_Token/Image_Icon");
        Text_CostToken = FindChildComponent<Text>("Rect_Artifact/Rect_Content/Rect_Token/Text_CostNums");
        GameButton_Evolve = FindChildComponent<GameButton>("Rect_Artifact/Rect_Content/GameButton_Evolve");
        Text_SortList = FindChildComponent<TextMeshProUGUI>("Rect_Artifact/Rect_SortList/Text");
        ScrollViewLoop_List = FindChildComponent<ScrollViewLoop>("ScrollViewLoop_List");
    }

    /// <summary>
    /// Nothing to prepare here; the per-open state is built in OpenData.
    /// </summary>
    private void InitData()
    {
    }

    /// <summary>
    /// Every subscription here is undone in RemoveListener, called from OnClose, so reopening the
    /// window does not stack duplicate handlers.
    /// </summary>
    private void AddListener()
    {
        GameButton_Token.onEnableClick.AddListener(OnTokenClick);
        GameButton_Close.onEnableClick.AddListener(OnCloseClick);
        GameButton_Evolve.onEnableClick.AddListener(OnEvolveClick);
        NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
        NotificationManager.Instance.Add("ApplicationCMD_OnSCEquipmentUpdate", OnSCEquipmentUpdate);
        NotificationManager.Instance.Add("ApplicationCMD_SCEquipmentUpgrade", OnSCEquipmentUpgrade);
        NotificationManager.Instance.Add("ApplicationCMD_SCEquipmentLock", OnSCEquipmentLock);
    }

    private void RemoveListener()
    {
        GameButton_Token.onEnableClick.RemoveListener(OnTokenClick);
        GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
        GameButton_Evolve.onEnableClick.RemoveListener(OnEvolveClick);
        NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
        NotificationManager.Instance.Remove("ApplicationCMD_OnSCEquipmentUpdate", OnSCEquipmentUpdate);
        NotificationManager.Instance.Remove("ApplicationCMD_SCEquipmentUpgrade", OnSCEquipmentUpgrade);
        NotificationManager.Instance.Remove("ApplicationCMD_SCEquipmentLock", OnSCEquipmentLock);
    }

    /// <summary>
    /// The window data must be a Window_ArtifactEvolveScript.Param; the cast throws for any other
    /// type. The selection is cleared on each open, so nothing chosen in an earlier session carries
    /// over.
    /// </summary>
    private void OpenData()
    {
        Window_ArtifactEvolveScript.Param param = (Window_ArtifactEvolveScript.Param)Data;
        m_CurArtifactData = param.ArtifactData;
        m_ArtifactDataDict.Clear();
        m_HaveToken = PlayerModel.Instance.Ore;
        UpdateData();
    }

    private void OpenView()
    {
        Image_Token.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, "icon_resource_ore");
        Image_CostToken.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, "icon_resource_ore");
    }

    /// <summary>
    /// Returns early when there is no target, which leaves the config fields and candidate list as
    /// they were.
    /// </summary>
    private void UpdateData()
    {
        if (m_CurArtifactData == null)
        {
            return;
        }

        m_ConfArtifacts = m_CurArtifactData.ConfArtifacts;
        m_ConfArtifactsEvolve = m_CurArtifactData.ConfArtifactsEvolve;
        m_AllArtifactDatas = Singleton<ArtifactModel>.Instance.GetArtifactDatas(m_CurArtifactData.Id);

        // Candidates whose sn equals the target's sn go first. Other sns follow in descending
        // order. Within one sn, items sort by ascending Rank, then ascending Level, then unlocked
        // before locked. Example with target sn 7: sns 5, 7 and 9 order as 7, 9, 5. Two sn 7 items
        // of Rank 2 and Rank 1 put the Rank 1 item first.
        m_AllArtifactDatas.Sort((ArtifactData a, ArtifactData b) =>
        {
            if (a.ConfArtifacts.sn != b.ConfArtifacts.sn)
            {
                if (b.ConfArtifacts.sn == m_ConfArtifacts.sn || a.ConfArtifacts.sn == m_ConfArtifacts.sn)
                {
                    // bool.CompareTo ranks true above false, so b-matches compared with a-matches
                    // gives -1 when only a matches, placing a first.
                    return (b.ConfArtifacts.sn == m_ConfArtifacts.sn).CompareTo(a.ConfArtifacts.sn == m_ConfArtifacts.sn);
                }

                return b.ConfArtifacts.sn.CompareTo(a.ConfArtifacts.sn);
            }

            if (a.Rank != b.Rank)
                return a.Rank.CompareTo(b.Rank);

            if (a.Level != b.Level)
                return a.Level.CompareTo(b.Level);

            if (a.Locked != b.Locked)
                return a.Locked.CompareTo(b.Locked);

            // Both sns are equal at this point, so this returns 0 and the tie stays unresolved.
            return b.ConfArtifacts.sn.CompareTo(a.ConfArtifacts.sn);
        });
    }

    /// <summary>
    /// Returns the target's sn when the given artifact has the same sn, and int.MaxValue otherwise,
    /// including when no target config is loaded.
    /// </summary>
    private int GetEqualSn(ArtifactData artifactData)
    {
        int sn = int.MaxValue;
        if (m_ConfArtifacts != null)
        {
            if (m_ConfArtifacts.sn == artifactData.ConfArtifacts.sn)
            {
                sn = m_ConfArtifacts.sn;
            }
        }

        return sn;
    }

    /// <summary>
    /// The five steps are independent; SetProperty must run before the list is drawn for the evolve
    /// button and counters to match the current selection.
    /// </summary>
    private void UpdateView()
    {
        SetToken();
        ArtifactItem1.SetData(m_CurArtifactData);
        SetSkills();
        SetProperty();
        UpdateScrollView();
    }

    private void SetToken()
    {
        Text_TokenNum.text = PlayerModel.Instance.GetTokText("Ore");
        // Resets the slider to zero; only the ore text reflects the current amount.
        Slider_Token.value = 0;
    }

    private void SetSkills()
    {
        // All slots are hidden first, so slots beyond the artifact's skill count stay hidden, and
        // all of them stay hidden when there is no target.
        ArtifactEvolveSkillItem2Script[] skillItems = ArtifactEvolveSkillItem2s;
        for (int i = 0; i < skillItems.Length; i++)
        {
            skillItems[i].gameObject.SetActive(false);
        }

        if (m_CurArtifactData == null)
        {
            return;
        }

        for (int j = 0; j < m_CurArtifactData.SkillIds.Count; j++)
        {
            int id = m_CurArtifactData.SkillIds[j];
            // Slot j shows skill j, numbered from 1 for display.
            HotBattleUtils.UpdateArtifactSkillDescView(ArtifactEvolveSkillItem2s[j], j + 1, 1, m_CurArtifactData, m_ConfArtifacts, HotConfArtifactSkill.Get(id), true);
        }
    }

    /// <summary>
    /// Recomputes all selection-dependent UI. It runs after every toggle, lock removal and redraw.
    /// If any config is missing, the labels and button keep their last values, as does m_IsMaxRank.
    /// </summary>
    private void SetProperty()
    {
        m_IsHaveInhale = false;
        if (m_CurArtifactData != null && m_ConfArtifacts != null && m_ConfArtifactsEvolve != null)
        {
            foreach (ArtifactData artifactData in m_ArtifactDataDict.Values)
            {
                // A single qualifying artifact is enough; the loop keeps going but the result
                // cannot change back to false.
                if (artifactData.Rank >= 1)
                {
                    m_IsHaveInhale = true;
                }
            }

            // A target at Rank 4 or above refuses new selections in the item tap handler.
            m_IsMaxRank = m_CurArtifactData.Rank >= 4;
            m_MaxSelectedNum = m_ConfArtifactsEvolve.artifactsCost;
            Text_Selected.text = $"{m_ArtifactDataDict.Count}/{m_MaxSelectedNum}";
            Text_SortList.text = string.Format(LanguageManager.Instance.GetLanguageText("Artifact_Evolve_Panel_title_2"), m_ArtifactDataDict.Count, m_ConfArtifactsEvolve.artifactsCost);
            // Cost scales with the number chosen. Example: needAetherOres 500 with 3 picks gives
            // 1500. With 1200 ore held the text turns red; with 2000 it turns green. A zero cost
            // stays white.
            long costToken = m_ConfArtifactsEvolve.needAetherOres * m_ArtifactDataDict.Count;
            Text_CostToken.text = $"{costToken}";
            Text_CostToken.color = white;
            if (costToken > 0)
            {
                if (m_HaveToken < costToken)
                {
                    Text_CostToken.color = new Color32(208, 112, 109, 255);
                }
                else if (m_HaveToken >= costToken)
                {
                    Text_CostToken.color = green;
                }
            }

            // Evolve is enabled only once the selection reaches the configured count; the tap
            // handler prevents going above it.
            GameButton_Evolve.SetButtonEnable(m_ArtifactDataDict.Count >= m_MaxSelectedNum);
        }
    }

    private void UpdateScrollView()
    {
        ScrollViewLoop_List.LoopState = true;
        ScrollViewLoop_List.GroupSize = 5;
        // Rows of five items; MaxCount is the total number of data entries the loop can bind.
        ScrollViewLoop_List.MaxCount = m_AllArtifactDatas.Count;
        ScrollViewLoop_List.Spacing = 2.3f;
        ScrollViewLoop_List.ChildSize = new Vector2(218, 268);
        // At most 35 pooled cells, seven rows of five, are created; missing cells are instantiated
        // under the content, and existing children are left in place.
        int cellCount = 35 > m_AllArtifactDatas.Count ? m_AllArtifactDatas.Count : 35;
        for (int i = 0; i < cellCount; i++)
        {
            if (i >= ScrollViewLoop_List.content.childCount)
            {
                ArtifactItem2Script.GetArtifactItem2(ScrollViewLoop_List.content.gameObject).gameObject.SetActive(value: true);
            }
            else
            {
                _ = ScrollViewLoop_List.content.GetChild(i).gameObject;
            }
        }

        ScrollViewLoop_List.OnUpdateItem = UpdateScrollViewItem;
        // The first index to bind is the first item of row UpIndex.
        int index = ScrollViewLoop_List.UpIndex * ScrollViewLoop_List.GroupSize;
        ScrollViewLoop_List.InitScrollView(index);
    }

    private void UpdateScrollViewItem(int index, GameObject item)
    {
        // Cells past the end of the candidate list are hidden rather than bound.
        if (m_AllArtifactDatas.Count <= index)
        {
            item.SetActive(value: false);
            return;
        }

        item.SetActive(value: true);
        ArtifactItem2Script component = ArtifactItem2Script.GetByComponent(item);
        if (!(component != null))
        {
            return;
        }

        ArtifactData data = m_AllArtifactDatas[index];
        // The highlight flag marks items sharing the target's sn. The tap callback toggles this
        // item's Id. An already chosen item is always removable. Adding is refused while the
        // target is at max rank, and it is refused with a count tip once the cap is reached. Every
        // branch ends in SetProperty, so the counters follow each tap.
        component.SetData(data, ArtifactState.AS_Evolve, m_ConfArtifacts.sn == data.Sn, true, 0, delegate (ArtifactData ad)
        {
            if (m_ArtifactDataDict.ContainsKey(data.Id))
            {
                m_ArtifactDataDict.Remove(data.Id);
                component.SetLightActive(false);
            }
            else if (m_IsMaxRank)
            {
                TipManager.Instance.ShowErrorTip("UI_Window_HeroLevelUp_15", 0f, true);
            }
            else if (m_ArtifactDataDict.Count < m_MaxSelectedNum)
            {
                m_ArtifactDataDict.Add(data.Id, data);
                component.SetLightActive(true);
            }
            else
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("artifact_evolve_total_select_txt", m_MaxSelectedNum)), 0f, false);
            }

            SetProperty();
        });
        // Cells are recycled, so the highlight is reapplied from the selection each time a cell is
        // bound to an item that is already chosen.
        if (m_ArtifactDataDict.ContainsKey(data.Id))
        {
            component.SetLightActive(true);
        }
    }

    private void HideWindow()
    {
        WindowManager.HideWindow(3220);
    }

    private void OnTokenClick()
    {
        // Shows the ore tip slightly below the ore button's world position.
        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Ores"), LanguageManager.Instance.GetLanguageText("ui_tips_content_tips_ore"), new Vector2(GameButton_Token.transform.position.x, GameButton_Token.transform.position.y - 0.7f));
    }

    private void OnCloseClick()
    {
        HideWindow();
    }

    /// <summary>
    /// Arms all three confirmation checks for this click before running the send chain.
    /// </summary>
    private void OnEvolveClick()
    {
        checkHaveInhale = true;
        checkInAllianceWarDefTeam = true;
        checkInMineWarTeam = true;
        SendEquipmentUpgrade();
    }

    /// <summary>
    /// Runs the checks in a fixed order. An artifact of Rank 1 or higher among the picks comes
    /// first, then any pick in the alliance war defence team, then any pick in the mine war team.
    /// Each check that triggers shows a confirmation whose Yes re-enters this method with that flag
    /// already cleared, so the chain continues with the next check. Cancelling leaves the later
    /// flags set until the next click rearms all of them.
    /// </summary>
    private void SendEquipmentUpgrade()
    {
        if (checkHaveInhale)
        {
            checkHaveInhale = false;
            if (m_IsHaveInhale)
            {
                WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                {
                    YesAc = SendEquipmentUpgrade,
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolve_btn"),
                    InfoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_artifact_desc_002"),
                    YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                    NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                });
                return;
            }
        }

        if (checkInAllianceWarDefTeam)
        {
            checkInAllianceWarDefTeam = false;
            // The first matching artifact is enough to show one dialog for the whole selection.
            foreach (int artifactId in m_ArtifactDataDict.Keys)
            {
                if (Singleton<EditTeamNewModel>.Instance.IsArtifactInAllianceWarDefTeam(artifactId, isMultipleSelect: false))
                {
                    WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                    {
                        YesAc = SendEquipmentUpgrade,
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolve_btn"),
                        InfoID = LanguageManager.Instance.GetLanguageText("alliance_war_chosen_war_artifact_txt"),
                        YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                        NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                    });
                    return;
                }
            }
        }

        if (checkInMineWarTeam)
        {
            checkInMineWarTeam = false;
            foreach (int artifactId2 in m_ArtifactDataDict.Keys)
            {
                if (Singleton<EditTeamNewModel>.Instance.IsArtifactInMineWarTeam(artifactId2))
                {
                    WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                    {
                        YesAc = SendEquipmentUpgrade,
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolve_btn"),
                        InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_Minewar_artifact_in_miner_war"),
                        YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                        NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                    });
                    return;
                }
            }
        }

        if (m_CurArtifactData != null && m_ArtifactDataDict != null && m_ConfArtifactsEvolve != null)
        {
            // A copy of the target is taken before the request, so the result window can compare
            // the state before and after evolving.
            ArtifactData oldArtifactData = new ArtifactData();
            oldArtifactData.SetArtifactData(m_CurArtifactData);
            m_OldArtifactData = oldArtifactData;
            long cost = m_ConfArtifactsEvolve.needAetherOres * m_ArtifactDataDict.Count;
            // With too little ore, nothing is sent; instead a go-to dialog is offered.
            if (m_HaveToken < cost)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    OK = delegate
                    {
                        // The jump goes ahead only when the player's level meets the "quests"
                        // function's needLevel; otherwise an unlock tip is shown with that level.
                        // Either way the dialog is closed afterwards.
                        int needLevel = ConfGameFunction.Get("quests").needLevel;
                        if (PlayerModel.Instance.Level >= needLevel)
                        {
                            LogUtil.LogFormat("#zero# 跳转到矿战");
                            Singleton<QuestMapModel>.Instance.SetMineWarQuestPoint();
                            Singleton<JumpManager>.Instance.EnterQuestScreen();
                        }
                        else
                        {
                            WindowManager.ShowWindow(1130, new Window_FunctionOpenTip.Param
                            {
                                TitleID = "event_quest_title_001",
                                InfoID = string.Format(LanguageManager.Instance.GetLanguageText("quest_mission_unlock_desc_001", needLevel)),
                                IconType = IconType.WindowIcon,
                                Icon = "Ui_main_face_btn_events"
                            });
                        }

                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("insufficient_resources_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("insufficient_artifact_resources_desc_001"),
                    OpenType = OpenTwiceNotarizeType.GoTo,
                    OKID = "insufficient_gems_panel_btn_001"
                });
            }
            else
            {
                // The request names the target by Id and lists the Ids of all chosen materials.
                Functions.Net.Send(new CSEquipmentUpgrade
                {
                    targetId = m_CurArtifactData.Id,
                    useIds = m_ArtifactDataDict.Keys.ToList()
                });
            }
        }
    }

    /// <summary>
    /// Only the displayed ore text is refreshed; the amount used for cost checks stays as read in
    /// OpenData.
    /// </summary>
    private void OnRefreshToken()
    {
        SetToken();
    }

    /// <summary>
    /// Rebuilds and resorts the candidate list from the model. The selection dictionary is kept, so
    /// chosen Ids stay highlighted if they are still listed.
    /// </summary>
    private void OnSCEquipmentUpdate(object value)
    {
        UpdateData();
        UpdateScrollView();
    }

    /// <summary>
    /// Does nothing on a failed result, which leaves the selection intact for another try.
    /// </summary>
    private void OnSCEquipmentUpgrade(object obj)
    {
        SCEquipmentUpgrade sCEquipmentQualityUp = obj as SCEquipmentUpgrade;
        if (sCEquipmentQualityUp.result)
        {
            ArtifactData artifactData = new ArtifactData();
            artifactData.SetArtifactData(sCEquipmentQualityUp.upgradeEquip);
            m_CurArtifactData = artifactData;
            // Copies the selection before it is cleared below, because the result callback runs
            // later and needs the consumed set. The ToList for the animation likewise takes its
            // snapshot before the Clear.
            Dictionary<int, ArtifactData> usedArtifactDataDict = new Dictionary<int, ArtifactData>(m_ArtifactDataDict);
            WindowManager.ShowWindow(3211, new Window_ArtifactAnimationScript.Param
            {
                ArtifactData = artifactData,
                ArtifactDatas = m_ArtifactDataDict.Values.ToList(),
                CallBack = delegate
                {
                    WindowManager.ShowWindow(3221, new Window_ArtifactEvolveResultScript.Param
                    {
                        OldArtifactData = m_OldArtifactData,
                        CurArtifactData = m_CurArtifactData,
                        ArtifactDataDict = usedArtifactDataDict
                    });
                }
            });
            m_ArtifactDataDict.Clear();
            HideWindow();
        }
    }

    /// <summary>
    /// A chosen artifact that becomes locked is dropped from the selection and the counters are
    /// recomputed. Unlocking or failed results change nothing.
    /// </summary>
    private void OnSCEquipmentLock(object value)
    {
        SCEquipmentLock sCEquipmentLock = value as SCEquipmentLock;
        if (sCEquipmentLock.result && sCEquipmentLock.locked && m_ArtifactDataDict.ContainsKey(sCEquipmentLock.targetId))
        {
            m_ArtifactDataDict.Remove(sCEquipmentLock.targetId);
            SetProperty();
        }
    }
}
