/*
 * Builds reward tiles from a prefab and fills them from config tables. UIItem instantiates the
 * prefab under a parent, caches the icon and two effect children, and keeps a per-tile fade
 * sequence. Each subclass adds its own child lookups, fills the tile from one config entry and, on
 * click, opens a preview window or tip for the id it last stored. The subclass Init must run
 * before any FillData, because every cached reference and the button listener are set up there.
 * Troop, hero, material and token tiles hide their GameObject when the config lookup returns null.
 * RewardUIItem is a separate, smaller tile that chooses its table from a numeric type code instead
 * of a subclass.
 */
using System;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Base of the typed tiles: owns the instantiated GameObject and the fade sequence, and takes
/// FindChild, FindChildComponent, m_needUnload and the close path from UIWindow.
/// </summary>
public class UIItem : UIWindow
{
    /// <summary>
    /// Shared by every UIItem subclass; Init appends each initialized tile, so it mixes tiles of
    /// all kinds in creation order.
    /// </summary>
    public static List<UIItem> s_ls = new List<UIItem>();
    
    /// <summary>
    /// Instance created from the prefab in Init; all subclass child lookups search under it, and
    /// FillData toggles it to show or hide the tile.
    /// </summary>
    public GameObject Go;

    /// <summary>
    /// Created once per tile in Init; SetAutoKill(false) keeps the sequence alive after it
    /// completes, so later FillData calls can keep appending to it.
    /// </summary>
    private DG.Tweening.Sequence mScoreSequence;

    private Image Image_ItemIcon1;

    private Animation Animation;

    private UTweenAlpha UTweenAlpha;
    /// <summary>
    /// Must run first, since the cached references and the sequence stay null until here. The
    /// lookups rely on the prefab having children named Image_ItemIcon1, Rect_Efeect1 with an
    /// Animation and Rect_Efeect2 with a UTweenAlpha.
    /// </summary>
    public void Init(GameObject parent, GameObject prefab)
    {
        Go = UGUIHelper.AddChild(parent, prefab);
        Go.SetActive(true);
        Image_ItemIcon1 = FindChildComponent<Image>($"Image_ItemIcon1", Go);
        Animation = FindChild($"Rect_Efeect1", Go).GetComponent<Animation>();
        UTweenAlpha = FindChild($"Rect_Efeect2", Go).GetComponent<UTweenAlpha>();
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
        s_ls.Add(this);
    }

    /// <summary>
    /// Public entry to teardown; it goes through OnClose so the inherited close handling runs
    /// before Dispose.
    /// </summary>
    public void DestroySelf()
    {
        OnClose();
    }

    /// <summary>
    /// base.OnClose runs before Dispose so the UIWindow close steps happen while the tile still
    /// exists.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        Dispose();
    }

    /// <summary>
    /// Appends a one-second tween driving the icon alpha from 1 to 0; each call adds another tween
    /// to the end of the same sequence instead of replacing it. RGB is forced to white on every
    /// step, so at value 0.5 the colour is (1, 1, 1, 0.5) and any tint is lost. Typed FillData
    /// overloads call this when showEffect is true.
    /// </summary>
    public void FillData()
    {
        mScoreSequence.Append(DOTween.To(value => {
            Image_ItemIcon1.color = new Color(1f, 1f, 1f, value);
        }, 1, 0, 1));
    }
    /// <summary>
    /// Re-enables both effect components and calls Play on the alpha tween; StopAnimation only
    /// disables them, so this is the way back after a stop.
    /// </summary>
    public void StartAnimation()
    {
        Animation.enabled = true;
        UTweenAlpha.enabled = true;
        UTweenAlpha.Play();
    }

    public void StopAnimation()
    {
        Animation.enabled = false;
        UTweenAlpha.enabled = false;
    }
}

/// <summary>
/// Tile for a troop card: card art, up to five stars, localized name and count, opening the troop
/// preview on click.
/// </summary>
public class TroopUIItem : UIItem
{
    /// <summary>
    /// Set by FillData and read by OnClickButtonBg, so a click opens the troop last filled in.
    /// </summary>
    private int TroopId;

    private Image Image_Icon;

    /// <summary>
    /// Five fixed slots, matching children Image_Star1 to Image_Star5 found in Init.
    /// </summary>
    private Image[] Image_Stars = new Image[5];

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    private TextMeshProUGUI Text_Num;

    /// <summary>
    /// Hides UIItem.Init instead of overriding it, so it runs only when called through a
    /// TroopUIItem reference; the base call comes first so Go exists before the child lookups.
    /// </summary>
    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Icon = FindChildComponent<Image>($"Image_Icon", Go);
        // i + 1 builds the names Image_Star1 through Image_Star5.
        for (int i = 0; i < Image_Stars.Length; i++) {
            Image_Stars[i] = FindChildComponent<Image>($"Image_Star" + (i + 1).ToString(), Go);
        }
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        Text_Num = FindChildComponent<TextMeshProUGUI>($"Text_Num", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    /// <summary>
    /// Fills the tile for one troop id; with showEffect false no fade tween is appended.
    /// </summary>
    public void FillData(int troopId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        TroopId = troopId;
        ConfTroops cfg = ConfTroops.Get(TroopId);
        if (cfg != null)
        {
            Go.SetActive(true);
            // Loads the sprite named by cfg.card from the IconTroop_Card set and then records that
            // set in m_needUnload.
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTroop_Card, cfg.card);
            m_needUnload.AddUnloadSprite(IconType.IconTroop_Card);
            // Shows the first cfg.star stars and hides the rest: star 3 shows Image_Star1 to
            // Image_Star3, star 0 hides all, and any value above 5 shows all five.
            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i].gameObject.SetActive(i < cfg.star);
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText(cfg.name);
            // Count is written only above 1 and formatted with NumHelper.ToNumberString; for 1 or
            // less Text_Num keeps whatever text it already had.
            if (num > 1)
            {
                Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
            }
        }
        else
        {
            Go.SetActive(false);
        }
    }
    /// <summary>
    /// Builds a fresh TroopData from the stored id with 1 as the second argument and opens the
    /// troop info window in preview mode, centered.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        TroopData troopData = new TroopData();
        troopData.InitDataByListID(TroopId, 1);
        WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param()
        {
            TroopData = troopData,
            OpenTroopInfoType = OpenTroopInfoType.TroopPreview
        }, null, -1, AlignType.Center);
    }
}

/// <summary>
/// Tile for a hero: head icon, relation frame, stars, name and count, opening the hero preview on
/// click.
/// </summary>
public class HeroUIItem : UIItem
{
    private int HeroId;

    private Image Image_Head;

    private Image Image_Relation;

    private Image[] Image_Stars = new Image[5];

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    /// <summary>
    /// Star row under Rect_Efeect2; Init captures its anchored position in vector so FillData can
    /// change y alone.
    /// </summary>
    private GameObject starContent;
    private Vector3 vector = Vector3.zero;
    private TextMeshProUGUI Text_Num;

    /// <summary>
    /// Same hiding pattern as TroopUIItem.Init; additionally needs Rect_Efeect2/StarContent
    /// carrying a RectTransform.
    /// </summary>
    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Head = FindChildComponent<Image>($"Image_Head", Go);
        Image_Relation = FindChildComponent<Image>($"Image_Relation", Go);
        for (int i = 0; i < Image_Stars.Length; i++)
        {
            Image_Stars[i] = FindChildComponent<Image>($"Image_Star" + (i + 1).ToString(), Go);
        }
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        Text_Num = FindChildComponent<TextMeshProUGUI>($"Text_Num", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        starContent = FindChild($"Rect_Efeect2/StarContent", Go);
        vector = starContent.GetComponent<RectTransform>().anchoredPosition3D;
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    public void FillData(int heroId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        HeroId = heroId;
        ConfHero cfg = ConfHero.Get(HeroId);
        if (cfg != null)
        {
            Go.SetActive(true);
            Image_Head.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconHero, cfg.icon);
            m_needUnload.AddUnloadSprite(IconType.IconHero);
            // The relation frame is set only when the hero's relation id resolves; otherwise
            // Image_Relation keeps its previous sprite.
            ConfRelation relationCfg = ConfRelation.Get(cfg.relation);
            if (relationCfg != null)
            {
                Image_Relation.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconHero_CardFrame, relationCfg.cardFrameImage);
                m_needUnload.AddUnloadSprite(IconType.IconHero_CardFrame);
            }
            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i].gameObject.SetActive(i < cfg.star);
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText(cfg.name);
            if (num > 1)
            {
                // Unlike the troop tile, the count goes to the language text as the raw int,
                // without NumHelper formatting.
                Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);
            }
            else
            {
                // For a count of 1 or less the star row moves to y = -34 while keeping the x and z
                // captured in Init; vector keeps this y from then on.
                vector.y = -34;
                starContent.GetComponent<RectTransform>().anchoredPosition3D = vector;
            }
        }
        else
        {
            Go.SetActive(false);
        }
    }
    /// <summary>
    /// Builds a preview HeroData from the stored id with fixed arguments 1, 1, 0, 1 and opens the
    /// hero info window centered.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        HeroData heroData = new HeroData();
        heroData.InitDataBySn(HeroId, 1, 1, 0, 1);
        WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
        {
            HeroData = heroData,
            OpenHeroInfoType = OpenHeroInfoType.HeroPreview
        }, null, -1, AlignType.Center);
    }
}

/// <summary>
/// Tile for a material item: icon, stars, count, name, and a highlight effect for items of three
/// stars or more.
/// </summary>
public class MatetialUIItem : UIItem
{
    private int ItemId;

    /// <summary>
    /// Stored so the click tip is built with the same count the tile shows.
    /// </summary>
    private int Num;

    private Image Image_Icon;

    private Image[] Image_Stars = new Image[5];

    private TextMeshProUGUI Text_Num;

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    private GameObject Rect_Effect;

    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Icon = FindChildComponent<Image>($"Image_Icon", Go);
        for (int i = 0; i < Image_Stars.Length; i++)
        {
            Image_Stars[i] = FindChildComponent<Image>($"Image_Star" + (i + 1).ToString(), Go);
        }
        Text_Num = FindChildComponent<TextMeshProUGUI>($"Text_Num", Go);
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
        // Rect_Effect is a child separate from the base class's Rect_Efeect children.
        Rect_Effect = FindChild($"Rect_Effect", Go);
    }

    public void FillData(int itemId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        ItemId = itemId;
        Num = num;
        ConfItem cfg = ConfItem.Get(ItemId);
        if (cfg != null)
        {
            Go.SetActive(true);
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconMaterial, cfg.icon);
            m_needUnload.AddUnloadSprite(IconType.IconMaterial);
            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i].gameObject.SetActive(i < cfg.star);
            }
            // Unlike the troop and hero tiles, the count is written for every num, including 1 and
            // 0.
            Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);
            Text_Name.text = LanguageManager.Instance.GetLanguageText(cfg.name);
            // The effect object is active for star 3 and above and inactive below, so a reused
            // tile updates it on every fill.
            if (cfg.star >= 3)
            {
                Rect_Effect.SetActive(true);
                RectTransform rectTransform = Rect_Effect.GetComponent<RectTransform>();
                rectTransform.anchoredPosition.Scale(new Vector2(1, 1));
                if (cfg.star == 3)
                {
                    rectTransform.anchoredPosition.Scale(new Vector2(0.8f, 0.8f));
                }
                else if (cfg.star > 3)
                {
                    rectTransform.anchoredPosition.Scale(new Vector2(0.9f, 0.9f));
                }
            }
            else
            {
                Rect_Effect.SetActive(false);
            }
        }
        else
        {
            Go.SetActive(false);
        }
    }
    /// <summary>
    /// Tip for the stored id and count, anchored 0.4 world units below the tile's position.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        ItemData itemData = new ItemData();
        itemData.InitDataBySn(ItemId, Num);
        Vector3 pos= Go.transform.position;
        pos.y = pos.y - 0.4f;

       TipManager.Instance.ShowItemTip(itemData, pos, 0, false, PageTipType.PageTip_WithGladrTipsAndBtn);
    }
}

/// <summary>
/// Tile for a game resource token: icon, formatted count and name; clicking shows the resource's
/// help text.
/// </summary>
public class TokenUIItem : UIItem
{
    private int TokenId;

    private int Num;

    private Image Image_Icon;

    private TextMeshProUGUI Text_Num;

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Icon = FindChildComponent<Image>($"Image_Icon", Go);
        Text_Num = FindChildComponent<TextMeshProUGUI>($"Text_Num", Go);
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    /// <summary>
    /// Count is always written, formatted with NumHelper.ToNumberString.
    /// </summary>
    public void FillData(int tokenId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        TokenId = tokenId;
        Num = num;
        ConfGameResource cfg = ConfGameResource.Get(TokenId);
        if (cfg != null)
        {
            Go.SetActive(true);
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconToken, cfg.resIcon);
            m_needUnload.AddUnloadSprite(IconType.IconToken);
            Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
            Text_Name.text = LanguageManager.Instance.GetLanguageText(cfg.name);
        }
        else
        {
            Go.SetActive(false);
        }
    }
    void OnClickButtonBg(object obj)
    {
        // A tile without a token config does nothing; assumes the help entry still exists in
        // config, a missing one throws here.
        ConfGameResource cfg = ConfGameResource.Get(TokenId);
        if (cfg == null)
        {
            return;
        }
        ConfUiHelp help = ConfUiHelp.Get(cfg.tipsId);
        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(help.title), LanguageManager.Instance.GetLanguageText(help.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f));
    }

    /// <summary>
    /// Overload for callers that already hold a sprite: no config lookup and no fade, the tile is
    /// always shown, and name is used as a language key. TokenId is left unchanged, so a click uses
    /// whatever id was last filled.
    /// </summary>
    public void FillData(Sprite sprite, int num,string name)
    {
        Go.SetActive(true);
        Image_Icon.sprite = sprite;
        m_needUnload.AddUnloadSprite(IconType.IconToken);
        Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
        Text_Name.text = LanguageManager.Instance.GetLanguageText(name);
    }
}

/// <summary>
/// Tile for an avatar reward; it looks up no per-avatar config and shows a fixed icon and label.
/// </summary>
public class AvatarUIItem : UIItem
{
    private int AvatarId;

    private int Num;

    private Image Image_Icon;

    private TextMeshProUGUI Text_Num;

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Icon = FindChildComponent<Image>($"Image_Icon", Go);
        Text_Num = FindChildComponent<TextMeshProUGUI>($"Text_Num", Go);
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    /// <summary>
    /// Always shows the tile since nothing can fail to resolve; the id is stored only for the click
    /// tip.
    /// </summary>
    public void FillData(int avatarId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        AvatarId = avatarId;
        Num = num;
        Go.SetActive(true);
        Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconMaterial, "icon_item_avatar");
        m_needUnload.AddUnloadSprite(IconType.IconMaterial);
        Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);
        // Same upper-cased localized label for every avatar id.
        Text_Name.text = LanguageManager.Instance.GetLanguageText("avater_type_avatar_001").ToUpper();
    }

    /// <summary>
    /// Head item tip for the stored avatar id, 0.4 world units above the tile.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        TipManager.Instance.HeadItemTips(AvatarId,new Vector2(Go.transform.position.x, Go.transform.position.y + 0.4f));
    }
}

/// <summary>
/// Tile for an artifact: background, frame, an extra frame sign at five stars, stars and an
/// upper-cased name.
/// </summary>
public class ArtifactUIItem : UIItem
{
    private int ArtifactId;

    private int Num;

    private Image Image_Bg;

    private Image Image_Icon;

    private Image Image_Frame;

    private Image Image_FrameSign;

    private Image[] Image_Stars = new Image[5];

    private TextMeshProUGUI Text_Name;

    private GameButton GameButton_Bg;

    public void Init(GameObject parent, GameObject prefab)
    {
        base.Init(parent, prefab);
        Image_Bg = FindChildComponent<Image>($"Image_Bg", Go);
        Image_Icon = FindChildComponent<Image>($"Image_Icon", Go);
        Image_Frame = FindChildComponent<Image>($"Image_Frame", Go);
        Image_FrameSign = FindChildComponent<Image>($"Image_FrameSign", Go);
        for (int i = 0; i < Image_Stars.Length; i++)
        {
            Image_Stars[i] = FindChildComponent<Image>($"Image_Star" + (i + 1).ToString(), Go);
        }
        Text_Name = FindChildComponent<TextMeshProUGUI>($"Text_Name", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"GameButton_Bg", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    public void FillData(int artifactId, int num, bool showEffect = true)
    {
        if (showEffect)
        {
            FillData();
        }
        ArtifactId = artifactId;
        Num = num;
        ConfArtifacts cfg = ConfArtifacts.Get(ArtifactId);
        // The frame sign is reset to hidden first, so a tile reused for a lower-star artifact
        // drops it.
        Image_FrameSign.gameObject.SetActive(false);
        if (cfg != null)
        {
            Go.SetActive(true);
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconArtifact, cfg.itemIcon);
            m_needUnload.AddUnloadSprite(IconType.IconArtifact);
            ConfRelation relationCfg = ConfRelation.Get(cfg.relation);
            // Background and frame come from the artifact's relation; the frame sign needs both a
            // resolved relation and exactly five stars.
            if (relationCfg != null)
            {
                Image_Bg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconArtifact, relationCfg.artifactBgImage);
                // The frame sprite is taken from the IconTroop_Card set, so that set is recorded
                // alongside IconArtifact.
                Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTroop_Card, relationCfg.troopFrameImage);
                m_needUnload.AddUnloadSprite(IconType.IconArtifact);
                m_needUnload.AddUnloadSprite(IconType.IconTroop_Card);
                if (cfg.star == 5)
                {
                    Image_FrameSign.gameObject.SetActive(true);
                    Image_FrameSign.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconArtifact, relationCfg.artifactFrameImage);
                    m_needUnload.AddUnloadSprite(IconType.IconArtifact);
                }
            }
            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i].gameObject.SetActive(i < cfg.star);
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText(cfg.name).ToUpper();
        }
    }
    /// <summary>
    /// Opens the artifact info window in preview mode with the lock hidden, built from the stored
    /// id.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        ArtifactData artifactData = new ArtifactData();
        artifactData.SetArtifactDataBySn(ArtifactId);
        WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param()
        {
            ArtifactInfoType = ArtifactInfoType.ArtifactPreview,
            ArtifactData = artifactData,
            IsShowLock = false
        }, null, -1, AlignType.Center);
    }
}

/// <summary>
/// Compact tile deriving directly from UIWindow rather than UIItem: no fade, no effects and no
/// entry in s_ls; one child named item supplies both the icon and the button.
/// </summary>
public class RewardUIItem : UIWindow
{
    /// <summary>
    /// Type code selecting the table: 1 game resource, 2 item, 3 hero, 4 troop; AmountType is the
    /// id within that table.
    /// </summary>
    private int Type;

    private int AmountType;

    private Image Image_Icon;

    private GameButton GameButton_Bg;

    private GameObject Go;

    public void Init(GameObject parent, GameObject prefab)
    {
        Go = UGUIHelper.AddChild(parent, prefab);
        Go.SetActive(true);
        Image_Icon = FindChildComponent<Image>($"item", Go);
        GameButton_Bg = FindChildComponent<GameButton>($"item", Go);
        GameButton_Bg.AddListener(OnClickButtonBg);
    }

    /// <summary>
    /// Any other type code leaves the tile untouched. Type 1 hides the tile when its lookup fails,
    /// while for types 2 to 4 a missing config leaves Go as it was.
    /// </summary>
    public void FillData(int type, int amountType)
    {
        Type = type;
        AmountType = amountType;
        if (Type == 1)
        {
            ConfGameResource cfg = ConfGameResource.Get(AmountType);
            if (cfg != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconToken, cfg.resIcon);
                m_needUnload.AddUnloadSprite(IconType.IconToken);
            }
            else
            {
                Go.SetActive(false);
            }
        }
        else if (Type == 2)
        {
            ConfItem cfg = ConfItem.Get(AmountType);
            if (cfg != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconMaterial, cfg.icon);
                m_needUnload.AddUnloadSprite(IconType.IconMaterial);
            }
        }
        else if (Type == 3)
        {
            ConfHero cfg = ConfHero.Get(AmountType);
            if (cfg != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconHero, cfg.icon);
                m_needUnload.AddUnloadSprite(IconType.IconHero);
            }
        }
        else if (Type == 4)
        {
            ConfTroops cfg = ConfTroops.Get(AmountType);
            if (cfg != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconTroop_Card, cfg.card);
                m_needUnload.AddUnloadSprite(IconType.IconTroop_Card);
            }
        }
    }
    /// <summary>
    /// Mirrors FillData's type codes: 1 shows the help tip 0.2 right of and 0.9 above the tile, 2
    /// shows an item tip 0.1 below with count 1, and 3 and 4 open the hero and troop previews.
    /// </summary>
    void OnClickButtonBg(object obj)
    {
        if (Type == 1)
        {
            ConfGameResource cfg = ConfGameResource.Get(AmountType);
            ConfUiHelp help = ConfUiHelp.Get(cfg.tipsId);
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(help.title), LanguageManager.Instance.GetLanguageText(help.content), new Vector2(Go.transform.position.x+0.2f, Go.transform.position.y + 0.9f));
        }
        else if (Type == 2)
        {
            ItemData itemData = new ItemData();
            itemData.InitDataBySn(AmountType, 1);
            TipManager.Instance.ShowItemTip(itemData, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.1f), 0,false,PageTipType.PageTip_WithGladrTips);
        }
        else if (Type == 3)
        {
            HeroData heroData = new HeroData();
            heroData.InitDataBySn(AmountType, 1, 1, 0, 1);
            WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
            {
                HeroData = heroData,
                OpenHeroInfoType = OpenHeroInfoType.HeroPreview
            }, null, -1, AlignType.Center);
        }
        else if (Type == 4)
        {
            TroopData troopData = new TroopData();
            troopData.InitDataByListID(AmountType, 1);
            WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param()
            {
                TroopData = troopData,
                OpenTroopInfoType = OpenTroopInfoType.TroopPreview
            }, null, -1, AlignType.Center);
        }
    }
}
