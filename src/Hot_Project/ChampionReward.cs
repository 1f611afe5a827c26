/*
 * Shows one reward cell inside a MonoSkin-built prefab and opens a matching tip or window when the
 * cell is tapped. A cell can be a resource, item, hero, avatar, equipment or experience reward.
 * SetMonoSkin caches the named child components and binds the wrapper to the skin, so
 * GetByComponent can return the same wrapper later. SetData parks the content off-screen, stores
 * the type, id and count, then calls a per-type setter. That setter optionally tweens the cell in,
 * loads the icon, records the sprite name and kind, writes the count and moves the content back.
 * OnItemClick reads the stored type and id, so SetData must run before the button is tapped.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class ChampionReward
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameButton GameButton_Item;
        public RectTransform Rect_Content;
        public RectTransform Rect_RectItem;
        public CanvasGroup Canvas_ItemCanvasGroup;
        public Image Image_ItemBg;
        public Image Image_ItemIcon;
        public TextMeshProUGUI Text_ItemNum;

        /// <summary>
        /// m_Type holds a RootType value cast to int; SetHeroItemEvent and OnItemClick both switch
        /// on it.
        /// </summary>
        private int m_Type;
        private int m_ItemId;
        private int m_ItemNum;
        private string m_sprite;
        private IconType m_spriteType;
        /// <summary>
        /// Only the per-type setters write these, so after a TROOP or unknown type, or a missing
        /// config, they still describe the previous reward.
        /// </summary>
        public string mSpriteName => m_sprite;
        public Vector3 mSpritePos => GameButton_Item.transform.position;
        public IconType mSpriteType => m_spriteType;
        /// <summary>
        /// sizeDelta takes a Vector2, so z is dropped: heroes get the taller 154.69 x 218.44 box
        /// and every other type gets 151.47 x 146.5.
        /// </summary>
        public Vector3 itemIconSize = new Vector3(151.47f, 146.5f);
        public Vector3 heroIconSize = new Vector3(154.69f, 218.44f);

        public ChampionReward()
        {
        }

        /// <summary>
        /// If the object has no MonoSkin, nothing is bound and every component field stays null.
        /// </summary>
        public ChampionReward(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public ChampionReward(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Registers this wrapper as the skin's bindData, then resolves each child through
        /// GetComponentInMonoSkin by the name it was registered under.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            this.Rect_Content = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_Content");
            this.Rect_RectItem = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_RectItem");
            this.Canvas_ItemCanvasGroup = monoSkin.GetComponentInMonoSkin<CanvasGroup>("Canvas_ItemCanvasGroup");
            this.Image_ItemBg = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemBg");
            this.Image_ItemIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon");
            this.Text_ItemNum = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ItemNum");
            // Removing before adding leaves a single OnItemClick registration even when
            // SetMonoSkin runs again on the same skin.
            this.GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            this.GameButton_Item.onEnableClick.AddListener(OnItemClick);
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin, so repeated lookups share
        /// one instance with its stored type and id; otherwise a new wrapper is created and bound.
        /// </summary>
        public static ChampionReward GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is ChampionReward)
            {
                return monoSkin.bindData as ChampionReward;
            }
            return new ChampionReward(monoSkin);
        }

        private void Start()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Scales the whole cell uniformly; for example, 0.8 gives localScale (0.8, 0.8, 0.8).
        /// SetItemNodeScale below scales only Rect_RectItem.
        /// </summary>
        public void SetItemScale(float scale)
        {
            transform.localScale = Vector3.one * scale;
        }

        public void SetItemNodeScale(float scale)
        {
            Rect_RectItem.transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// Moves only the count label vertically; x is pinned to the fixed constant and z becomes
        /// 0.
        /// </summary>
        public void SetItemNumY(float y)
        {
            Text_ItemNum.transform.localPosition = new Vector3(2.9802e-08f, y);
        }

        /// <summary>
        /// Only hero cells change their button's enabled state; for other types the call does
        /// nothing.
        /// </summary>
        public void SetHeroItemEvent(bool IsEnable)
        {
            if (m_Type == (int)RootType.HERO)
            {
                GameButton_Item.SetButtonEnable(IsEnable);
            }
        }

        public void SetItemBg(bool isShow)
        {
            Image_ItemBg.enabled = isShow;
        }

        /// <summary>
        /// Hide runs first, and each setter ends with Show. A cell whose config lookup returns
        /// null, or whose type is TROOP or unknown, therefore stays parked off-screen.
        /// </summary>
        public void SetData(int type, int id, int num, bool isAlpha = false, bool isScale = false)
        {
            Hide();
            m_Type = type;
            m_ItemId = id;
            m_ItemNum = num;
            switch ((RootType)type)
            {
                case RootType.RESOURCE:
                    ConfGameResource confGameResource = ConfGameResource.Get(id);
                    if (confGameResource != null)
                    {
                        SetTokenItem(confGameResource, num, isAlpha, isScale);
                    }

                    break;
                case RootType.ITEM:
                    ConfItem confItem = ConfItem.Get(id);
                    if (confItem != null)
                    {
                        SetMatetialItem(confItem, num, isAlpha, isScale);
                    }

                    break;
                case RootType.HERO:
                    ConfHero confHero = ConfHero.Get(id);
                    if (confHero != null)
                    {
                        SetHeadItem(confHero, num, true, isAlpha, isScale);
                    }

                    break;
                case RootType.AVATAR:
                    // Avatar rewards ignore id and num: they use a fixed icon and pass a count of
                    // 0, which disables the number label.
                    SetAvatarItem(0, isAlpha, isScale);
                    break;
                case RootType.EQUIPMENT:
                    ConfArtifacts confArtifacts = ConfArtifacts.Get(id);
                    if (confArtifacts != null)
                    {
                        SetArtifactItem(confArtifacts, num, true, isAlpha, isScale);
                    }

                    break;
                case RootType.EXP:
                    SetExpItem(num, true, isAlpha, isScale);
                    break;
                case RootType.TROOP:
                    break;
                default:
                    break;
            }

            // The icon size is applied after the switch for every type, even when nothing was
            // shown; type HERO gets 154.69 x 218.44.
            if (type != (int)RootType.HERO)
            {
                Image_ItemIcon.rectTransform.sizeDelta = itemIconSize;
            }
            else
            {
                Image_ItemIcon.rectTransform.sizeDelta = heroIconSize;
            }
        }

        /// <summary>
        /// Resource icons are loaded from the IconResource set by resIcon; the background sprite is
        /// left as it was.
        /// </summary>
        private void SetTokenItem(ConfGameResource confGameResource, int num, bool isAlpha = false,
            bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            this.Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconResource, confGameResource.resIcon);
            m_sprite = confGameResource.resIcon;
            m_spriteType = IconType.IconResource;

            SetItemNum(num, false);
            Show();
        }

        /**
         * 材料
         */
        private void SetMatetialItem(ConfItem confItem, int num, bool isAlpha = false, bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconItem, confItem.icon);
            m_sprite = confItem.icon;
            m_spriteType = IconType.IconItem;

            SetItemNum(num);
            Show();
        }

        /// <summary>
        /// 英雄
        /// </summary>
        private void SetHeadItem(ConfHero confHero, int num, bool showStar, bool isAlpha = false, bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconHeroHead, confHero.icon);
            ConfRelation confRelation = ConfRelation.Get(confHero.relation);
            if (confRelation != null)
            {
                Image_ItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.IconHeroHead, confRelation.avatarBg);
            }
            m_sprite = confHero.icon;
            m_spriteType = IconType.IconHeroHead;

            SetItemNum(num);
            Show();
        }

        private void SetAvatarItem(int num, bool isAlpha = false, bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconItem, "icon_item_avatar");
            m_sprite= "icon_item_avatar";
            m_spriteType = IconType.IconItem;

            SetItemNum(num);
            Show();
        }

        /// <summary>
        /// 文物
        /// </summary>
        private void SetArtifactItem(ConfArtifacts confArtifacts, int num, bool showStar, bool isAlpha = false,
            bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconArtifact, confArtifacts.itemIcon);
            ConfRelation confRelation = ConfRelation.Get(confArtifacts.relation);
            if (confRelation != null)
            {
                this.Image_ItemBg.sprite =
                    ReplaceAssetManager.LoadSprite(IconType.IconArtifact, confRelation.artifactBgImage);
            }

            SetItemNum(num);
            Show();
            m_sprite = confArtifacts.itemIcon;
            m_spriteType = IconType.IconArtifact;

        }

        /// <summary>
        /// Experience uses a fixed icon name, and num is shown as the amount.
        /// </summary>
        private void SetExpItem(int num, bool showStar, bool isAlpha = false, bool isScale = false)
        {
            PlayItemAnim(isAlpha, isScale);
            this.Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IconResource, "icon_resource_exp");
            SetItemNum(num);
            Show();
            m_sprite = "icon_resource_exp";
            m_spriteType = IconType.IconResource;

        }

        /// <summary>
        /// The label is disabled for zero or negative counts, but its text is still rebuilt. The
        /// text is "X" joined to NumHelper's formatting of num, and the result is passed to
        /// GetLanguageText.
        /// </summary>
        private void SetItemNum(int num, bool isSpecialToken = false)
        {
            Text_ItemNum.enabled = num > 0;
            Text_ItemNum.text = LanguageManager.Instance.GetLanguageText("X" + NumHelper.ToNumberString(num));
        }
        
        /// <summary>
        /// 播放物品滑入动画
        /// </summary>
        /// <param name="isAlpha">是否播放透明度动画</param>
        /// <param name="isScale">是否播放缩放动画</param>
        private void PlayItemAnim(bool isAlpha, bool isScale)
        {
            if (isAlpha)
            {
                // The zero-duration fades snap the icon and group to invisible before the group
                // fades in over half a second. The icon's own alpha fades back to one alongside it.
                Image_ItemIcon.DOFade(0, 0);
                Canvas_ItemCanvasGroup.DOFade(0, 0);
                Image_ItemIcon.DOFade(1, 0.5f);
                // The count label is only faded up and is never first set to zero, so its alpha
                // ends at one whatever it was before.
                Text_ItemNum.DOFade(1, 0.5f);
                Canvas_ItemCanvasGroup.DOFade(1, 0.5f);
            }

            if (isScale)
            {
                // The scale snaps to zero and then grows back to one over 0.5 s; this branch and
                // the fade branch are independent and can play together.
                Rect_Content.transform.DOScale(0, 0);
                Rect_Content.transform.DOScale(1, 0.5f);
            }
        }

        /// <summary>
        /// Visibility is switched by position only: Show puts the content 18.22 units up and Hide
        /// puts it 9999 units up. The GameObject and button stay active in both cases.
        /// </summary>
        private void Show()
        {
           
                Rect_Content.localPosition = Vector2.up * 18.22f;

        }

        private void Hide()
        {
                Rect_Content.localPosition = Vector2.up * 9999;

        }

        /// <summary>
        /// Picks the tap response from the type and id stored by the last SetData; most tips are
        /// anchored 0.7 world units below the cell.
        /// </summary>
        private void OnItemClick()
        {
            switch ((RootType)m_Type)
            {
                case RootType.RESOURCE:
                    // The resource config's tipsId selects a help entry whose title and content
                    // are language keys.
                    ConfUiHelp confUItips = ConfUiHelp.Get(ConfGameResource.Get(m_ItemId).tipsId);
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUItips.title),
                        LanguageManager.Instance.GetLanguageText(confUItips.content), 
                        new Vector2(transform.position.x, transform.position.y-0.7f));
                    break;
                case RootType.ITEM:
                    ItemData itemData = new ItemData();
                    itemData.InitDataBySn(m_ItemId, m_ItemNum);
                    TipManager.Instance.ShowItemTip(itemData, new Vector2(transform.position.x, transform.position.y-0.7f));
                    break;
                // Closes the recruit window, then opens hero info in IdleView mode with HeroData
                // freshly built from the stored id.
                case RootType.HERO:
                    ConfHero confHero = ConfHero.Get(m_ItemId);
                    HeroData heroData = new HeroData();
                    heroData.InitDataBySn(m_ItemId, 1);
                    WindowManager.HideWindow(WindowID.WindowID_RecruitHero);
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo,
                        new Window_HeroInfoScript.Param() {HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.IdleView});
                    break;
                case RootType.AVATAR:
                    // The avatar tip is anchored at the cell itself, without the 0.7 offset.
                    TipManager.Instance.HeadItemTips(m_ItemId,new Vector2(transform.position.x,transform.position.y));
                    break;
                case RootType.EQUIPMENT:
                    // Opens the artifact info window in Normal mode with the lock hidden, using
                    // ArtifactData built from the stored id.
                    ArtifactData artifactData = new ArtifactData();
                    artifactData.SetArtifactDataBySn(m_ItemId, 0);
                    WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo,
                        new Window_ArtifactInfoScript.Param()
                        {
                            ArtifactInfoType = ArtifactInfoType.Normal, ArtifactData = artifactData, IsShowLock = false
                        });
                    break;
                case RootType.EXP:
                    // Experience tips use fixed language keys rather than config data.
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Experience"),
                        LanguageManager.Instance.GetLanguageText("ui_tips_content_Experience"),
                        new Vector2(transform.position.x, transform.position.y-0.7f));
                    break;
                default:
                    break;
            }
        }
    }
}
