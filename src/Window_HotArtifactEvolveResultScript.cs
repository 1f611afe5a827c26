/*
 * Shows the result of an artifact evolution: the icon, the new power with its gain, up to four
 * skill rows and two particle effects. OnInit finds the child widgets. OnData reads the Param into
 * the old and current artifact data and the artifact config. OnOpen hooks up the OK button and
 * draws everything, and OnClose clears the effect mask and unhooks the button. OK hides this
 * window and opens either the maxed artifact info view or the evolve window again.
 */
using Hot_Project;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_HotArtifactEvolveResultScript : UIWindow
{
    private Image Image_Icon;
    private GameObject Rect_EffectObj;
    private UIMask Mask_Effect;
    private RectTransform Rect_Power;
    private TMPro.TextMeshProUGUI Text_Power;
    private TMPro.TextMeshProUGUI Text_AddPower;
    private ArtifactEvolveSkillItem2Script[] ArtifactEvolveSkillItem2s;
    private GameButton GameButton_OK;

    private Window_ArtifactEvolveResultScript.Param m_Param;

    private ArtifactData m_OldArtifactData;
    private ArtifactData m_CurArtifactData;
    private ConfArtifacts m_ConfArtifacts;

    private GameObject ItemEffect;
    private GameObject ItemEffect1;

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
        Mask_Effect.ClearRange();
        RemoveListener();
    }

    private void Init()
    {
        Image_Icon = FindChildComponent<Image>("Image_ArtifactIcon");
        Rect_EffectObj = FindChild("Rect_Effect");
        Mask_Effect = FindChildComponent<UIMask>("Rect_Effect");
        Rect_Power = FindChildComponent<RectTransform>("Rect_Content/Rect_Info/Rect_Power/Image_Bg");
        Text_Power = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Content/Rect_Info/Rect_Power/Image_Bg/Text_Power");
        Text_AddPower = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Content/Rect_Info/Rect_Power/Image_Bg/Text_AddPower");
        // Only four skill rows exist, and SetSkills indexes them by skill position, so an artifact
        // must have at most four skill ids.
        ArtifactEvolveSkillItem2s = new ArtifactEvolveSkillItem2Script[4];
        for (int i = 0; i < ArtifactEvolveSkillItem2s.Length; ++i)
        {
            ArtifactEvolveSkillItem2s[i] = FindChildComponent<ArtifactEvolveSkillItem2Script>(string.Format("Rect_Content/Rect_Info/Rect_Skills/Item{0}", (i + 1)));
        }
        GameButton_OK = FindChildComponent<GameButton>("Rect_Content/GameButton_OK");
    }

    private void InitData()
    {
    }

    private void AddListener()
    {
        GameButton_OK.onEnableClick.AddListener(OnOKClick);
    }

    private void RemoveListener()
    {
        GameButton_OK.onEnableClick.RemoveListener(OnOKClick);
    }

    private void OpenData()
    {
        m_Param = (Window_ArtifactEvolveResultScript.Param)Data;
        m_OldArtifactData = m_Param.OldArtifactData;
        m_CurArtifactData = m_Param.CurArtifactData;
        UpdateData();
    }

    private void OpenView()
    {
    }

    private void UpdateData()
    {
        // The config is refreshed only when current data exists, and it is read from the old
        // artifact's data, so m_OldArtifactData must be non-null here.
        if (m_CurArtifactData != null)
        {
            m_ConfArtifacts = m_OldArtifactData.ConfArtifacts;
        }
    }

    private void UpdateView()
    {
        LoadEffect();
        // The small sprite is shown at once. LoadAssetCallback replaces it with the full
        // IconSprite after the async load of the config icon finishes.
        Image_Icon.sprite = m_CurArtifactData.SmallIconSprite;
        AssetItemManager_ArtifactSpine.Instance.LoadOneAssetItemAsync(m_ConfArtifacts.icon, LoadAssetCallback);
        if (m_OldArtifactData != null && m_CurArtifactData != null)
        {
            Text_Power.text = m_CurArtifactData.Power.ToString();
            // For example, current power 1500 and old power 1200 give 300, and the gain text is
            // shown. A gain of zero or less still sets the text but hides it.
            int nDlt = m_CurArtifactData.Power - m_OldArtifactData.Power;
            Text_AddPower.gameObject.SetActive(nDlt > 0);
            Text_AddPower.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", nDlt);
        }
        SetSkills();
    }

    private void LoadEffect()
    {
        // The previous effect is destroyed so that reopening the window does not stack copies.
        if (ItemEffect != null)
        {
            GameObject.Destroy(ItemEffect);
        }
        // The mask is off while the new effect is created and parented, then turned back on and
        // refreshed so its range takes in the new renderers.
        Mask_Effect.enabled = false;
        ItemEffect = GameObject.Instantiate(AssetItemManager_ParticleForUI.Instance.GetAssetItem(Singleton<ArtifactModel>.Instance.GetEffectName(m_ConfArtifacts.relation)));
        ItemEffect.transform.SetParent(Rect_EffectObj.transform, false);
        ItemEffect.transform.localPosition = new Vector3(0f, 328f, 0f);
        ItemEffect.transform.localScale = new Vector3(200f, 200f, 200f);
        // This offset of 28 is below the icon effect's 30. A renderer with order 5 becomes 33 here
        // but 35 on the icon effect, so the icon effect draws on top.
        SetParticleSystemSortingLayerByActor(28, ItemEffect);
        Mask_Effect.enabled = true;
        Mask_Effect.RefreshRange();

        if (ItemEffect1 != null)
        {
            GameObject.Destroy(ItemEffect1);
        }
        // The second effect is optional. It is skipped when the config names none or the asset is
        // not found.
        if (!string.IsNullOrEmpty(m_ConfArtifacts.artifactImageEffect))
        {
            GameObject gameObject = AssetItemManager_ParticleForUI.Instance.GetAssetItem(m_ConfArtifacts.artifactImageEffect);
            if (gameObject != null)
            {
                ItemEffect1 = GameObject.Instantiate(gameObject);
                ItemEffect1.transform.SetParent(Image_Icon.transform, false);
                ItemEffect1.transform.localPosition = Vector3.zero;
                ItemEffect1.transform.localScale = Vector3.one;
                SetParticleSystemSortingLayerByActor(30, ItemEffect1);
            }
        }
    }

    private void SetParticleSystemSortingLayerByActor(int Order, GameObject game)
    {
        // Passing true includes inactive children. The offset is added to each renderer's existing
        // order rather than replacing it.
        var render = game.GetComponentsInChildren<Renderer>(true);
        foreach (var comp in render)
        {
            comp.sortingOrder += Order;
        }
    }

    private void LoadAssetCallback(LoadAssetItem assetItem)
    {
        if (assetItem != null)
        {
            Image_Icon.sprite = m_CurArtifactData.IconSprite;
        }
    }

    private void SetSkills()
    {
        // All rows are hidden first, so rows beyond the current skill count stay hidden.
        for (int i = 0; i < ArtifactEvolveSkillItem2s.Length; ++i)
        {
            ArtifactEvolveSkillItem2s[i].gameObject.SetActive(false);
        }

        if (m_CurArtifactData != null)
        {
            for (int i = 0; i < m_CurArtifactData.SkillIds.Count; ++i)
            {
                var skillId = m_CurArtifactData.SkillIds[i];
                // The row number is passed 1-based.
                HotBattleUtils.UpdateArtifactSkillDescView(ArtifactEvolveSkillItem2s[i], i + 1, 2, m_CurArtifactData, m_ConfArtifacts, HotConfArtifactSkill.Get(skillId), true);
            }
        }
    }

    private void HideWindow()
    {
        WindowManager.HideWindow(3221);
    }

    private void OnOKClick()
    {
        HideWindow();
        if (m_CurArtifactData != null)
        {
            // With Rank 4 and four skills the artifact counts as maxed and the info view opens.
            // With Rank 2 the evolve window opens for the next step.
            if (m_CurArtifactData.Rank >= m_CurArtifactData.SkillIds.Count)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param()
                {
                    ArtifactInfoType = ArtifactInfoType.ArtifactMax,
                    ArtifactData = m_CurArtifactData,
                    IsShowLock = true
                },null,-1,AlignType.Center);
            }
            else
            {
                WindowManager.ShowWindow(3220, new Window_ArtifactEvolveScript.Param()
                {
                    ArtifactData = m_CurArtifactData
                }, null, -1, AlignType.Center);
            }
        }
    }
}
