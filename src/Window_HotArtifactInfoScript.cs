/*
 * Shows a detail panel for one artifact: type icon and colours, name, stars, attack, defence and
 * HP scaled by level, an experience bar, rank, a skill list and particle effects, plus action
 * buttons chosen by where the panel was opened from. OnInit resolves child references and sets up
 * the skill list once. OnData copies the caller's Param into fields and derives config and skill
 * ids. OnOpen registers button and server-notification handlers and then paints. OnClose clears
 * the effect mask and unregisters. Server replies for lock, level-up and upgrade repaint in place,
 * and level-up and evolve hand the same artifact to other windows.
 */
using Hot_Project;
using msg;
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides itself through WindowID_Window_ArtifactInfo and reads its input as
/// Window_ArtifactInfoScript.Param, so its callers use that id and that parameter type.
/// </summary>
public class Window_HotArtifactInfoScript : UIWindow
{
    GameButton GameButton_Lock = null;
    GameButton GameButton_UnLock = null;
    Image Image_Type = null;
    Image Image_TypeBg = null;
    TextMeshProUGUI Text_Name = null;
    GameButton GameButton_Close = null;
    Image Image_Power = null;
    TextMeshProUGUI Text_Power = null;
    GameButton GameButton_Power = null;
    GameObject Rect_XP = null;
    Image Image_Icon = null;
    public GameObject Rect_EffectObj = null;
    UIMask Mask_Effect = null;
    /// <summary>
    /// Holds five star objects. SetStars turns on the first `star` of them.
    /// </summary>
    GameObject[] Rect_Stars = null;
    GameButton GameButton_Stars = null;
    GameButton GameButton_Level = null;
    TextMeshProUGUI Text_Level = null;
    TextMeshProUGUI Text_Attack = null;
    GameButton GameButton_Attack = null;
    TextMeshProUGUI Text_Defence = null;
    GameButton GameButton_Defence = null;
    TextMeshProUGUI Text_Hp = null;
    GameButton GameButton_Hp = null;
    Slider Slider_Exp = null;
    TextMeshProUGUI Text_Exp = null;
    GameObject Rect_Rank = null;
    TextMeshProUGUI Text_Rank = null;
    GameButton GameButton_Rank = null;
    GameObject Rect_Skill = null;
    LoopListView2 LoopListView2_Skill = null;
    GameObject Rect_SkillTitle = null;
    GameObject Rect_SkillDesc = null;

    GameButton GameButton_LevelUp = null;
    GameButton GameButton_Evolve = null;
    GameButton GameButton_OK = null;
    GameButton GameButton_OK_All = null;

    /// <summary>
    /// These four fields are filled from the Param in OpenData and UpdateData. They are replaced
    /// whenever a level-up or upgrade reply arrives.
    /// </summary>
    ArtifactInfoType m_ArtifactInfoType = ArtifactInfoType.None;
    ArtifactData m_ArtifactData = null;
    ConfArtifacts m_ConfArtifacts = null;
    ConfArtifactsUpLevel m_ConfArtifactsUpLevel = null;
    private GameButton GameButton_BalanceTip = null;
    private Image Image_Balance = null;
    private TextMeshProUGUI Text_BalanceTitle = null;

    /// <summary>
    /// m_IsShowLock decides whether the lock buttons appear at all. m_IsLock is the lock state
    /// expected after the last click, and OnSCEquipmentLock applies it only when the server reports
    /// success.
    /// </summary>
    bool m_IsShowLock = false;
    bool m_IsLock = false;
    /// <summary>
    /// Both callbacks come from the caller and may be null. A null m_OKClickAll also hides the
    /// OK_All button in OpenView.
    /// </summary>
    Action m_OKClick;
    Action m_OKClickAll;

    //英雄type的进程特效对象
    private GameObject ItemEffect;
    /// <summary>
    /// A second effect, parented to Image_Icon rather than Rect_EffectObj. LoadEffect destroys and
    /// rebuilds both effects on every repaint.
    /// </summary>
    private GameObject ItemEffect1;

    /// <summary>
    /// Kept after OpenData because UpdateView reads CurteamID on every repaint, including repaints
    /// triggered by server replies.
    /// </summary>
    private Window_ArtifactInfoScript.Param param;

    protected override void OnInit()
    {
        base.OnInit();
        // Init must run before InitData, because InitData uses LoopListView2_Skill, which Init
        // looks up.
        Init();
        InitData();
    }

    protected override void OnData()
    {
        base.OnData();

        // OpenView and UpdateView read the fields that OpenData sets, so this has to run before
        // the window is painted.
        OpenData();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Handlers are added before the first paint and removed in OnClose, so notifications reach
        // the window only while it is open.
        AddListener();

        OpenView();
        UpdateView();
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Releases the mask range that LoadEffect set up through RefreshRange.
        Mask_Effect.ClearRange();

        RemoveListener();
    }

    /// <summary>
    /// Looks up every widget by its path under the window root. Text_SummonNote, declared in the
    /// region at the bottom, is also resolved here.
    /// </summary>
    private void Init()
    {
        GameButton_Lock = FindChildComponent<GameButton>("Rect_Top/GameButton_Lock");
        GameButton_UnLock = FindChildComponent<GameButton>("Rect_Top/GameButton_UnLock");
        Image_Type = FindChildComponent<Image>("Rect_Top/Rect_Type/Image_Type");
        Image_TypeBg = FindChildComponent<Image>("Rect_Top/Rect_Type/Image_Bg");
        Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Name/Text");
        GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
        Image_Power = FindChildComponent<Image>("Rect_Content/Rect_Power/Item/Image_Bg");
        Text_Power = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Power/Text");
        GameButton_Power = FindChildComponent<GameButton>("Rect_Content/Rect_Power");
        Rect_XP = FindChild("Rect_Content/Image_XP");
        Image_Icon = FindChildComponent<Image>("Rect_Content/Rect_Item/Image_Icon");
        Rect_EffectObj = FindChild("Rect_Content/Rect_Item/Rect_Effect");
        Mask_Effect = FindChildComponent<UIMask>("Rect_Content/Rect_Item/Rect_Effect");

        Rect_Stars = new GameObject[5];
        for (int i = 0; i < Rect_Stars.Length; ++i)
        {
            // Star objects are named from Image_Star1 to Image_Star5, so the zero-based loop index
            // is shifted by one.
            Rect_Stars[i] = FindChild(string.Format("Rect_Content/Rect_Stars/Item_Stars/Image_Star{0}", i + 1));
        }
        GameButton_Stars = FindChildComponent<GameButton>("Rect_Content/Rect_Stars/GameButton_Stars");
        GameButton_Level = FindChildComponent<GameButton>("Rect_Content/Rect_Property/Rect_Level");
        Text_Level = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Rect_Level/Text");
        Text_Attack = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Rect_Attack/Text");
        GameButton_Attack = FindChildComponent<GameButton>("Rect_Content/Rect_Property/Rect_Attack");
        Text_Defence = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Rect_Defence/Text");
        GameButton_Defence = FindChildComponent<GameButton>("Rect_Content/Rect_Property/Rect_Defence");
        Text_Hp = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Rect_Hp/Text");
        GameButton_Hp = FindChildComponent<GameButton>("Rect_Content/Rect_Property/Rect_Hp");
        Slider_Exp = FindChildComponent<Slider>("Rect_Content/Rect_Property/Slider_Exp");
        Text_Exp = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Slider_Exp/Text_Exp");
        Rect_Rank = FindChild("Rect_Content/Rect_Property/Rect_Rank");
        Text_Rank = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Property/Rect_Rank/Text");
        GameButton_Rank = FindChildComponent<GameButton>("Rect_Content/Rect_Property/Rect_Rank");
        Rect_Skill = FindChild("Rect_Content/Rect_Skill/Rect_Skills");
        LoopListView2_Skill = FindChildComponent<LoopListView2>("Rect_Content/Rect_Skill/Rect_Skills/LoopListView");
        Rect_SkillTitle = FindChild("Rect_Content/Rect_Skill/Text_Talent");
        Rect_SkillDesc = FindChild("Rect_Content/Rect_Skill/Text_Desc");

        GameButton_LevelUp = FindChildComponent<GameButton>("GameButton_Buttons/GameButton_LevelUp");
        GameButton_Evolve = FindChildComponent<GameButton>("GameButton_Buttons/GameButton_Evolve");
        GameButton_OK = FindChildComponent<GameButton>("GameButton_Buttons/Rect_GameButtons2/GameButton_OK");
        GameButton_OK_All = FindChildComponent<GameButton>("GameButton_Buttons/Rect_GameButtons2/GameButton_OK_All");

        Text_SummonNote = FindChildComponent<TextMeshProUGUI>("Rect_Content/SummonInfoObj/NoteText"); 

        GameButton_BalanceTip = FindChildComponent<GameButton>("Rect_Content/Image_BalanceIcon");
        Image_Balance = FindChildComponent<Image>("Rect_Content/Image_BalanceIcon");
        Text_BalanceTitle = FindChildComponent<TextMeshProUGUI>("Rect_Content/Image_BalanceIcon/Text_Desc");
    }

    private void InitData()
    {
        // Starts with no fixed count; UpdateSkillData sets the real item count later through
        // SetListItemCount. OnSkillItemByIndex builds each row.
        LoopListView2_Skill.InitListView(-1, OnSkillItemByIndex, CommonUtil.GetSuperListViewInitParam(300));
    }

    private void AddListener()
    {
        GameButton_Lock.onEnableClick.AddListener(OnLockClick);
        GameButton_UnLock.onEnableClick.AddListener(OnUnLockClick);
        GameButton_Close.onEnableClick.AddListener(OnCloseClick);
        GameButton_Power.onEnableClick.AddListener(OnPowerClick);
        GameButton_Stars.onEnableClick.AddListener(OnStarsClick);
        GameButton_Level.onEnableClick.AddListener(OnLevelClick);
        GameButton_Attack.onEnableClick.AddListener(OnAttackClick);
        GameButton_Defence.onEnableClick.AddListener(OnDefenceClick);
        GameButton_Hp.onEnableClick.AddListener(OnHpClick);
        GameButton_Rank.onEnableClick.AddListener(OnRankClick);
        GameButton_LevelUp.onEnableClick.AddListener(OnLevelUpClick);
        GameButton_Evolve.onEnableClick.AddListener(OnEvolveClick);
        GameButton_OK.onEnableClick.AddListener(OnOKClick);
        GameButton_OK_All.onEnableClick.AddListener(OnOKClickAll);

        GameButton_BalanceTip.onEnableClick.AddListener(onHandleBalanceTip);

        // These three server notifications drive the lock-button state and the in-place repaints
        // after a level-up or upgrade.
        NotificationManager.Instance.Add("ApplicationCMD_SCEquipmentLock", OnSCEquipmentLock);
        NotificationManager.Instance.Add("ApplicationCMD_SCEquipmentLevelUp", OnSCEquipmentLevelUp);
        NotificationManager.Instance.Add("ApplicationCMD_SCEquipmentUpgrade", OnSCEquipmentUpgrade);
    }

    private void RemoveListener()
    {
        GameButton_Lock.onEnableClick.RemoveListener(OnLockClick);
        GameButton_UnLock.onEnableClick.RemoveListener(OnUnLockClick);
        GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
        GameButton_Power.onEnableClick.RemoveListener(OnPowerClick);
        GameButton_Stars.onEnableClick.RemoveListener(OnStarsClick);
        GameButton_Level.onEnableClick.RemoveListener(OnLevelClick);
        GameButton_Attack.onEnableClick.RemoveListener(OnAttackClick);
        GameButton_Defence.onEnableClick.RemoveListener(OnDefenceClick);
        GameButton_Hp.onEnableClick.RemoveListener(OnHpClick);
        GameButton_Rank.onEnableClick.RemoveListener(OnRankClick);
        GameButton_LevelUp.onEnableClick.RemoveListener(OnLevelUpClick);
        GameButton_Evolve.onEnableClick.RemoveListener(OnEvolveClick);
        GameButton_OK.onEnableClick.RemoveListener(OnOKClick);
        GameButton_OK_All.onEnableClick.RemoveListener(OnOKClickAll);
        GameButton_BalanceTip.onEnableClick.RemoveListener(onHandleBalanceTip);

        // Each removal passes the same method group that AddListener used. Without a matching
        // removal, handlers would pile up each time the window reopens.
        NotificationManager.Instance.Remove("ApplicationCMD_SCEquipmentLock", OnSCEquipmentLock);
        NotificationManager.Instance.Remove("ApplicationCMD_SCEquipmentLevelUp", OnSCEquipmentLevelUp);
        NotificationManager.Instance.Remove("ApplicationCMD_SCEquipmentUpgrade", OnSCEquipmentUpgrade);
    }

    private void OpenData()
    {
        // A direct cast, so a Data object of another type throws InvalidCastException. A null Data
        // leaves param null, and the next line then throws.
        param = (Window_ArtifactInfoScript.Param)Data;
        m_ArtifactInfoType = param.ArtifactInfoType;
        m_ArtifactData = param.ArtifactData;
        m_IsShowLock = param.IsShowLock;
        m_OKClick = param.OKClick;
        m_OKClickAll = param.OKAllClick;

        // Derives the config and skill ids before the summon flag and any painting use them.
        UpdateData();

        Text_SummonNote.gameObject.SetActive(param.IsFromSummon);

        // UpdateView reads this flag to hide both lock buttons after the lock state has been
        // applied.
        IsFromSummon = param.IsFromSummon;
    }

    private void OpenView()
    {
        // The OK_All button exists only when the caller supplied a callback for it.
        GameButton_OK_All.gameObject.SetActive(m_OKClickAll != null);
    }

    private void UpdateData()
    {
        if (m_ArtifactData != null)
        {
            m_ConfArtifacts = m_ArtifactData.ConfArtifacts;
            m_ConfArtifactsUpLevel = m_ArtifactData.ConfArtifactsUpLevel;
            m_IsLock = m_ArtifactData.Locked;
            // Runs after m_ConfArtifacts is assigned, because the skill ids come from its skill1
            // to skill4 fields.
            UpdateSkillData();
        }
    }

    private void UpdateView()
    {
        // Resets the toggled widgets first, so a repaint without artifact data does not keep
        // widgets from an earlier artifact.
        GameButton_Lock.gameObject.SetActive(false);
        GameButton_UnLock.gameObject.SetActive(false);
        Rect_XP.SetActive(false);
        Rect_SkillDesc.SetActive(false);

        if (m_ArtifactData != null)
        {
            m_ConfArtifacts = m_ArtifactData.ConfArtifacts;
            if(m_ConfArtifacts!=null)
            {
                // Picks the type icon by the key "<relation>_1" and then colours the frame and the
                // power background from that relation's config.
                Image_Type.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ArtifactType, string.Format("{0}_1", m_ConfArtifacts.relation));
                ConfRelation confRelation = ConfRelation.Get(m_ConfArtifacts.relation);
                if (confRelation != null)
                {
                    Color color;
                    ColorUtility.TryParseHtmlString(confRelation.cardFrameColor, out color);
                    Image_TypeBg.color = color;
                    ColorUtility.TryParseHtmlString(confRelation.heroCardTeamCostBgColor, out color);
                    Image_Power.color = color;
                }
                Text_Name.text = LanguageManager.Instance.GetLanguageText(m_ConfArtifacts.name);
                Image_Icon.sprite = m_ArtifactData.SmallIconSprite;
                // Shows the small icon at once. The async load's callback then swaps in the full
                // IconSprite.
                AssetItemManager_ArtifactSpine.Instance.LoadOneAssetItemAsync(m_ConfArtifacts.icon, LoadAssetCallback, AssetLoadedEvents.None);
                SetStars(m_ConfArtifacts.star);

                // A config exp of 1 switches the layout: it shows the XP image and the skill
                // description and hides the skill title and rank.
                Rect_XP.SetActive(m_ConfArtifacts.exp == 1);
                Rect_SkillDesc.SetActive(m_ConfArtifacts.exp == 1);
                Rect_SkillTitle.SetActive(m_ConfArtifacts.exp != 1);
                Rect_Rank.SetActive(m_ConfArtifacts.exp != 1);

                // Only levels above the config base level add stats, clamped to [0, maxLevel]. For
                // example, Level 15 with base 5 and max 20 gives 10, so atk 100 with atkUpLv 2.5
                // shows 100 + (int)25.0 = 125. Level 3 with base 5 clamps to 0 and shows the base
                // stats.
                int level = m_ArtifactData.Level - m_ConfArtifacts.level;
                level = level <= 0 ? 0 : level;
                level = level >= m_ConfArtifacts.maxLevel ? m_ConfArtifacts.maxLevel : level;
                // The cast truncates the whole product, not each level's step. For example, 3
                // levels × 1.5 = 4.5 adds 4.
                Text_Attack.text = string.Format("{0}", m_ConfArtifacts.atk + (int)(level * m_ConfArtifacts.atkUpLv));
                Text_Defence.text = string.Format("{0}", m_ConfArtifacts.defence + (int)(level * m_ConfArtifacts.defUpLv));
                Text_Hp.text = string.Format("{0}", m_ConfArtifacts.hp + (int)(level * m_ConfArtifacts.hpUpLv));

                if (m_ConfArtifactsUpLevel != null)
                {
                    // Compares the raw Level with maxLevel, not the offset level used for stats,
                    // and shows a full bar with the max-level text.
                    if (m_ArtifactData.Level >= m_ConfArtifacts.maxLevel)
                    {
                        Slider_Exp.value = 1f;
                        Text_Exp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                    }
                    else
                    {
                        int needExp = m_ConfArtifactsUpLevel.upgradeExp;
                        // Float division gives a fill ratio. For example, Exp 30 with upgradeExp
                        // 120 gives 0.25 and "30/120". A zero upgradeExp does not throw here,
                        // because the division is in floating point.
                        Slider_Exp.value = (float)m_ArtifactData.Exp / needExp;
                        Text_Exp.text = string.Format("{0}/{1}", m_ArtifactData.Exp, needExp);
                    }
                }
            }

            // Power, level and rank texts and the effects are set even when the config lookup
            // returned null.
            Text_Power.text = m_ArtifactData.Power.ToString();
            Text_Level.text = m_ArtifactData.Level.ToString();
            Text_Rank.text = m_ArtifactData.Rank.ToString();
            LoadEffect();
        }
        // All three action buttons start hidden. Only Team shows OK, only Bag shows LevelUp and
        // Evolve, and every other type shows none.
        GameButton_LevelUp.gameObject.SetActive(false);
        GameButton_Evolve.gameObject.SetActive(false);
        GameButton_OK.gameObject.SetActive(false);
        switch (m_ArtifactInfoType)
        {
            case ArtifactInfoType.Team:
                GameButton_OK.gameObject.SetActive(true);
                break;
            case ArtifactInfoType.Bag:
                GameButton_LevelUp.gameObject.SetActive(true);
                // LevelUp is enabled while Level is below maxLevel. Evolve is enabled while Rank
                // is below the number of SkillIds, so Rank 2 with 4 ids stays enabled.
                GameButton_LevelUp.SetButtonEnable(m_ArtifactData.Level < m_ConfArtifacts.maxLevel);
                GameButton_Evolve.gameObject.SetActive(true);
                GameButton_Evolve.SetButtonEnable(m_ArtifactData.Rank < m_ArtifactData.SkillIds.Count);
                break;
        }

        if (m_IsShowLock)
        {
            SetLockState(m_ArtifactData.Locked);
        }

        // The balance tip button is shown only for these two team ids.
        if (param.CurteamID == 1201 || param.CurteamID == 1301)
        {
            GameButton_BalanceTip.gameObject.SetActive(true);
        }
        else
        {
            GameButton_BalanceTip.gameObject.SetActive(false);
        }

        // Runs after SetLockState, so a panel opened from summon hides both lock buttons even when
        // m_IsShowLock is set.
        if (this.IsFromSummon)
        {
            GameButton_Lock.gameObject.SetActive(false);
            GameButton_UnLock.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Checks only that the load returned something, then reads IconSprite from whatever artifact
    /// is current when the callback fires.
    /// </summary>
    private void LoadAssetCallback(LoadAssetItem assetItem)
    {
        if (assetItem != null)
        {
            Image_Icon.sprite = m_ArtifactData.IconSprite;
        }
    }

    /// <summary>
    /// Exactly one lock button is visible. Lock shows while locked, and clicking the visible button
    /// asks for the opposite state.
    /// </summary>
    private void SetLockState(bool isLock)
    {
        GameButton_Lock.gameObject.SetActive(isLock);
        GameButton_UnLock.gameObject.SetActive(!isLock);
    }

    /// <summary>
    /// A star value above 5 shows all five stars, and zero or a negative value shows none.
    /// </summary>
    private void SetStars(int star)
    {
        for (int i = 0; i < Rect_Stars.Length; ++i)
        {
            Rect_Stars[i].SetActive(i < star);
        }
    }

    /// <summary>
    /// Reused across updates. Only positive ids from skill1 to skill4 are kept, in that order, so
    /// gaps close up: skill1 = 10, skill2 = 0, skill3 = 12 gives [10, 12].
    /// </summary>
    readonly List<int> m_SkillIds = new List<int>();
    private void UpdateSkillData()
    {
        m_SkillIds.Clear();
        if (m_ConfArtifacts.skill1 > 0)
        {
            m_SkillIds.Add(m_ConfArtifacts.skill1);
        }
        if (m_ConfArtifacts.skill2 > 0)
        {
            m_SkillIds.Add(m_ConfArtifacts.skill2);
        }
        if (m_ConfArtifacts.skill3 > 0)
        {
            m_SkillIds.Add(m_ConfArtifacts.skill3);
        }
        if (m_ConfArtifacts.skill4 > 0)
        {
            m_SkillIds.Add(m_ConfArtifacts.skill4);
        }

        // Setting the count and refreshing the visible rows makes existing rows show the new
        // artifact's skills after a level-up or upgrade.
        LoopListView2_Skill.SetListItemCount(m_SkillIds.Count, false);
        LoopListView2_Skill.RefreshAllShownItem();
    }

    private LoopListViewItem2 OnSkillItemByIndex(LoopListView2 listView, int index)
    {
        // Returning null for an out-of-range index tells the list view there is no row at that
        // position.
        if (index < 0 || index >= m_SkillIds.Count)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("Item");
        ArtifactEvolveSkillItem1Script ss = item.GetComponent<ArtifactEvolveSkillItem1Script>();

        // Rows need no one-time setup; the flag is only marked. The row is refilled below on every
        // call.
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Passes index + 1 as a one-based position within the compacted skill list, so in the
        // example above skill 12 gets position 2.
        HotBattleUtils.UpdateArtifactSkillDescView(ss, index + 1, m_ArtifactData, m_ConfArtifacts, HotConfArtifactSkill.Get(m_SkillIds[index]), true);
        return item;
    }

    /// <summary>
    /// Destroys the previous effect before creating a new one, so repeated repaints don't stack
    /// effects. The mask stays off while the effect is built and is then refreshed so it covers the
    /// new renderers.
    /// </summary>
    private void LoadEffect()
    {
        if (ItemEffect != null)
            GameObject.Destroy(ItemEffect);
        Mask_Effect.enabled = false;
        // The effect asset is chosen by the config's relation, the same key that picks the type
        // icon.
        string particalString = HeroModel.Instance.GetEffectName(m_ConfArtifacts.relation);

        ItemEffect = GameObject.Instantiate(AssetItemManager_ParticleForUI.Instance.GetAssetItem(particalString));
        ItemEffect.transform.SetParent(Rect_EffectObj.transform, false);
        ItemEffect.transform.localPosition = new Vector3(0f, 320f, 0f);
        ItemEffect.transform.localScale = new Vector3(280, 280, 280);
        // Lifts the new effect's renderers by 31 in sorting order.
        SetParticleSystemSortingLayerByActor(31, ItemEffect);

        Mask_Effect.enabled = true;
        Mask_Effect.RefreshRange();

        // After Destroy, Unity's overloaded equality makes the old reference compare equal to
        // null. A skipped rebuild therefore leaves nothing stale to destroy next time.
        if (ItemEffect1 != null)
            GameObject.Destroy(ItemEffect1);
        // The icon overlay effect is optional. It is built only when the config names one and the
        // asset manager returns it.
        if (!string.IsNullOrEmpty(m_ConfArtifacts.artifactImageEffect))
        {
            GameObject assetItem = AssetItemManager_ParticleForUI.Instance.GetAssetItem(m_ConfArtifacts.artifactImageEffect);
            if (assetItem != null)
            {
                ItemEffect1 = GameObject.Instantiate(assetItem);
                ItemEffect1.transform.SetParent(Image_Icon.transform, false);
                ItemEffect1.transform.localPosition = Vector3.zero;
                ItemEffect1.transform.localScale = Vector3.one;
                SetParticleSystemSortingLayerByActor(31, ItemEffect1);
            }
        }

    }

    private void SetParticleSystemSortingLayerByActor(int Order, GameObject game)

    {

        // Passing true includes renderers on inactive children.
        Renderer[] renderers = game.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)

        {
            // Adds to each renderer's current order instead of setting it, so calling it twice on
            // one object would raise the order twice. LoadEffect calls it once per fresh instance.
            renderer.sortingOrder += Order;
        }

    }

    /// <summary>
    /// Closing, OK and both hand-off buttons all go through this one hide call.
    /// </summary>
    private void HideWindow()
    {
        WindowMemoryManager.HideWindow(WindowID.WindowID_Window_ArtifactInfo);
    }

    private void OnLockClick()
    {
        // Flips the expected state before sending, and the visible button changes only in
        // OnSCEquipmentLock. With no artifact data the flag still flips but no request goes out.
        m_IsLock = !m_IsLock;
        if (m_ArtifactData != null)
        {
            Functions.Net.Send(new CSEquipmentLock() { targetId = m_ArtifactData.Id, locked = false }, true);
        }
    }

    private void OnUnLockClick()
    {
        m_IsLock = !m_IsLock;
        if (m_ArtifactData != null)
        {
            Functions.Net.Send(new CSEquipmentLock() { targetId = m_ArtifactData.Id, locked = true }, true);
        }
    }

    private void OnCloseClick()
    {
        HideWindow();
    }

    /// <summary>
    /// Each tip handler from here to OnRankClick shows localized text just below its own button.
    /// The offset subtracted from y is in world units.
    /// </summary>
    private void OnPowerClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Power");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_artifact_content_Power");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Power.transform.position.x, GameButton_Power.transform.position.y - 0.8f), 0.5f, false);
    }

    private void OnStarsClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Rarity");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_artifact_content_Rarity");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Stars.transform.position.x, GameButton_Stars.transform.position.y - 0.7f), 0.5f, false);
    }

    private void OnLevelClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("UI_Window_HeroInfoScript_01");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_artifact_Level");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Level.transform.position.x, GameButton_Level.transform.position.y - 0.5f), 0.5f, false);
    }

    private void OnAttackClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Attack");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Attack");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Attack.transform.position.x, GameButton_Attack.transform.position.y - 0.5f), 0.5f, false);
    }

    private void OnDefenceClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Defense");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Defense");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Defence.transform.position.x, GameButton_Defence.transform.position.y - 0.5f), 0.5f, false);
    }

    private void OnHpClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Health");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Health");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Hp.transform.position.x, GameButton_Hp.transform.position.y - 0.5f), 0.5f, false);
    }

    private void OnRankClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolution_txt");
        string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_artifact_Ascension");
        TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Rank.transform.position.x, GameButton_Rank.transform.position.y - 0.6f), 0.5f, false);
    }

    private void OnLevelUpClick()
    {
        // Both hand-off buttons are gated by ArtifactModel.IsOpen. When it is closed they show an
        // error tip and leave this window open.
        if (Singleton<ArtifactModel>.Instance.IsOpen)
        {

            // Hides this panel first, then opens the level-up window with the same ArtifactData.
            HideWindow();
            Window_ArtifactLevelUpScript.Param param = new Window_ArtifactLevelUpScript.Param();
            param.ArtifactData = m_ArtifactData;
            WindowManager.ShowWindow(3210, param, null, -1, AlignType.Center);
        }
        else
        {
            TipManager.Instance.ShowErrorTip("bag_Artifact_Unlock_txt");
        }
    }

    private void OnEvolveClick()
    {
        if (Singleton<ArtifactModel>.Instance.IsOpen)
        {
            HideWindow();
            Window_ArtifactEvolveScript.Param param = new Window_ArtifactEvolveScript.Param();
            param.ArtifactData = m_ArtifactData;
            WindowManager.ShowWindow(3220, param, null, -1, AlignType.Center);
        }
        else
        {
            TipManager.Instance.ShowErrorTip("bag_Artifact_Unlock_txt");
        }
    }

    private void OnOKClick()
    {

        // The caller's callback runs before the window hides, and a null callback just closes.
        if (m_OKClick != null)
        {
            m_OKClick();
        }
        HideWindow();

    }

    private void OnOKClickAll()
    {
        if (m_OKClickAll != null)
        {
            m_OKClickAll();
        }
        HideWindow();
    }

    private void onHandleBalanceTip()
    {
        string title = LanguageManager.Instance.GetLanguageText("raids_balance_match_popup");
        string content = LanguageManager.Instance.GetLanguageText("raids_balance_match_popup_explain");
        // Unlike the other tips, this one sits at a fixed screen position rather than next to its
        // button.
        TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(-229, 63));
    }

    private void OnSCEquipmentLock(object value)
    {
        // `as` yields null when the notification carries some other type.
        SCEquipmentLock msg = value as SCEquipmentLock;
        if (msg.result)
        {
            SetLockState(m_IsLock);
        }
    }

    private void OnSCEquipmentLevelUp(object value)
    {
        SCEquipmentLevelUp msg = value as SCEquipmentLevelUp;
        if (msg.result)
        {
            // Builds a fresh ArtifactData from the reply rather than changing the old one.
            // UpdateData and UpdateView then repaint everything, including effects and skill rows.
            ArtifactData artifactData = new ArtifactData();
            artifactData.SetArtifactData(msg.upgradeEquip);
            m_ArtifactData = artifactData;
            UpdateData();
            UpdateView();
        }
    }

    private void OnSCEquipmentUpgrade(object value)
    {
        SCEquipmentUpgrade msg = value as SCEquipmentUpgrade;
        if (msg.result)
        {
            // Handled the same way as a level-up reply: a fresh ArtifactData is built from
            // upgradeEquip and the whole panel is repainted.
            ArtifactData artifactData = new ArtifactData();
            artifactData.SetArtifactData(msg.upgradeEquip);
            m_ArtifactData = artifactData;
            UpdateData();
            UpdateView();
        }
    }

    #region type fix work mana

    /// <summary>
    /// Shown only when the panel was opened from summon, and then the lock buttons are hidden too.
    /// </summary>
    private TextMeshProUGUI Text_SummonNote = null;

    private bool IsFromSummon = false;
    #endregion
}
