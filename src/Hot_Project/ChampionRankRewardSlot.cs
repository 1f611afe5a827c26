/*
 * Drives one reward slot in a prefab. SetMonoSkin binds the wrapper to its MonoSkin and pulls out
 * the named child widgets. SetData then takes a reward type, id and count, looks up the matching
 * config and hands it to one type-specific builder. That builder loads the icon, sets the count
 * text, lights the star images and moves the content back on screen. Because SetData hides the
 * content first, a failed lookup or an unhandled type leaves the slot empty. The type, id and
 * count stored by SetData are read again by OnItemClick, which opens a tip or info window that
 * matches the type.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
	public class ChampionRankReward
	{
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameButton GameButton_Item;
        public RectTransform Rect_Content;
        public RectTransform Rect_RectItem;
        public CanvasGroup Canvas_ItemCanvasGroup;
        public Image Image_ItemBg;
        public Image Image_StarBg;
        public Image Image_ItemMask;
        public Image Image_ItemIcon;
        public Image Image_Star1;
        public Image Image_Star2;
        public Image Image_Star3;
        public Image Image_Star4;
        public Image Image_Star5;
        public RectTransform Rect_RectStar;
        public TextMeshProUGUI Text_ItemNum;
        /// <summary>
        /// Star images in display order, filled by SetMonoSkin; SetItemStars turns on a leading run
        /// of this array and turns off the rest.
        /// </summary>
        private Image[] _Stars;

        /// <summary>
        /// Reward type stored as an int and compared against RootType; set by SetData and read
        /// later by SetHeroItemEvent and OnItemClick.
        /// </summary>
        private int m_Type;
        private int m_ItemId;
        private int m_ItemNum;
        
        /// <summary>
        /// Name and icon category of the last sprite a builder loaded. SetData does not clear them,
        /// so a slot whose lookup fails keeps the values from its previous data.
        /// </summary>
        private string m_sprite;
        private IconType m_spriteType;
        
        public string mSpriteName => m_sprite;
        /// <summary>
        /// Computed on each read from the item button's current world position, not stored.
        /// </summary>
        public Vector3 mSpritePos => GameButton_Item.transform.position;
        public IconType mSpriteType => m_spriteType;

		#region 特殊资源图标大小
		/// <summary>
		/// Icon sizes applied at the end of SetData. Only the x and y parts reach sizeDelta, which
		/// is a Vector2. Hero rewards get the taller size and every other type gets the square one.
		/// </summary>
		public Vector3 itemIconSize = new Vector3(150, 150);
		public Vector3 heroIconSize = new Vector3(154.69f, 218.44f);
		#endregion
		
        void Start()
        {
        }
        void OnDestroy()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
		}

		#region 初始化
		public ChampionRankReward() { }
        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise the wrapper stays unbound and
        /// all widget fields stay null.
        /// </summary>
        public ChampionRankReward(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null)
            {
                SetMonoSkin(_monoSkin);
            }
        }
        public ChampionRankReward(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Writing this wrapper into bindData lets GetByComponent hand back this same instance
            // later instead of building a new one.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            Rect_Content = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_Content");
            Rect_RectItem = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_RectItem");
            Canvas_ItemCanvasGroup = monoSkin.GetComponentInMonoSkin<CanvasGroup>("Canvas_ItemCanvasGroup");
            Image_ItemBg = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemBg");
            Image_StarBg = monoSkin.GetComponentInMonoSkin<Image>("Image_StarBg");
            Image_ItemMask = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemMask");
            Image_ItemIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon");
            Image_Star1 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star1");
            Image_Star2 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star2");
            Image_Star3 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star3");
            Image_Star4 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star4");
            Image_Star5 = monoSkin.GetComponentInMonoSkin<Image>("Image_Star5");
            Rect_RectStar = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_RectStar");
            Text_ItemNum = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ItemNum");
            _Stars = new Image[] { Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5 };
            // Removing before adding keeps a single OnItemClick registration if SetMonoSkin runs
            // again on the same wrapper.
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
        }
        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin; otherwise it creates a new
        /// one, which binds itself through SetMonoSkin.
        /// </summary>
        public static ChampionRankReward GetByComponent(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null && _monoSkin.bindData is ChampionRankReward)
            {
                return _monoSkin.bindData as ChampionRankReward;
            }
            return new ChampionRankReward(_monoSkin);
        }
		#endregion 

		#region 基础方法

		public void SetItemScale(float scale)
		{
			// Scales the whole slot uniformly, so 0.6 gives (0.6, 0.6, 0.6). SetItemNodeScale
			// scales only the inner item node.
			transform.localScale = Vector3.one * scale;
		}

		public void SetItemNodeScale(float scale)
		{
			Rect_RectItem.transform.localScale = Vector3.one * scale;
		}

		/// <summary>
		/// 设置标签下方文本Y坐标
		/// </summary>
		/// <param name="y"></param>
		public void SetItemNumY(float y)
		{
			// Only y varies; x is held at a fixed value and z becomes 0.
			Text_ItemNum.transform.localPosition = new Vector3(2.9802e-08f, y);
		}

		public void SetHeroItemEvent(bool IsEnable)
		{
			// Depends on m_Type from the latest SetData. For non-hero rewards, or before any
			// SetData, the button state is left unchanged.
			if (m_Type == (int)RootType.HERO)
			{
				GameButton_Item.SetButtonEnable(IsEnable);
			}
		}

		/// <summary>
		/// 设置自定义道具框
		/// </summary>
		/// <param name="isShow"></param>
		public void SetItemBg(bool isShow)
		{
			// Toggles only the frame, mask and star background Image components; their GameObjects
			// stay active.
			Image_ItemBg.enabled = isShow;
			Image_ItemMask.enabled = isShow;
			Image_StarBg.enabled = isShow;
		}
		#endregion

		#region 私有方法

		#region 设置参数
		/// <summary>
		/// 设置参数
		/// </summary>
		/// <param name="type">类型</param>
		/// <param name="id">ID</param>
		/// <param name="num">数量</param>
		public void SetData(int type, int id, int num, bool isAlpha = false, bool isScale = false)
		{
			// Hiding first means the content returns to view only when a builder reaches its Show
			// call. A missing config or the TROOP type leaves it parked off screen.
			Hide();
			m_Type = type;
			m_ItemId = id;
			m_ItemNum = num;
			// The star row position chosen here is set again by SetItemStars whenever a builder
			// runs, so it only stands when no builder runs.
			SetState((RootType)type);

			switch ((RootType)type)
			{
				case RootType.RESOURCE:
					ConfGameResource confGameResource = ConfGameResource.Get(id);
					if (confGameResource != null) { SetTokenItem(confGameResource, num, isAlpha, isScale); }
					break;
				case RootType.ITEM:
					ConfItem confItem = ConfItem.Get(id);
					if (confItem != null) { SetMatetialItem(confItem, num, isAlpha, isScale); }
					break;
				case RootType.HERO:
					ConfHero confHero = ConfHero.Get(id);
					if (confHero != null) { SetHeadItem(confHero, num, true, isAlpha, isScale); }
					break;
				case RootType.AVATAR:
					// The avatar builder ignores id and num and passes a count of 0, so the count
					// text is disabled.
					SetAvatarItem(0, isAlpha, isScale);
					break;
				case RootType.EQUIPMENT:
					ConfArtifacts confArtifacts = ConfArtifacts.Get(id);
					if (confArtifacts != null) { SetArtifactItem(confArtifacts, num, true, isAlpha, isScale); }
					break;
				case RootType.EXP:
					SetExpItem(num, false, isAlpha, isScale);
					break;
				case RootType.TROOP:
					break;
			}

			// Runs after the switch, so the icon size is applied even when the lookup failed and
			// the content stays hidden.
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
		/// 生成钻石道具
		/// </summary>
		/// <param name="confGameResource"></param>
		/// <param name="num"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetTokenItem(ConfGameResource confGameResource, int num, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.ItemIcon, confGameResource.resIcon);
			m_sprite = confGameResource.resIcon;
			m_spriteType = IconType.ItemIcon;
			SetItemNum(num);
			SetItemStars(0);
			Show();
		}

		/// <summary>
		/// 生成材料物品
		/// </summary>
		/// <param name="confItem"></param>
		/// <param name="num"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetMatetialItem(ConfItem confItem, int num, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.MaterialIcon, confItem.icon);
			m_sprite = confItem.icon;
			m_spriteType = IconType.MaterialIcon;
			SetItemNum(num);
			SetItemStars(confItem.star);
			Show();
		}

		/// <summary>
		/// 生成角色碎片物品
		/// </summary>
		/// <param name="confHero"></param>
		/// <param name="num"></param>
		/// <param name="showStar"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetHeadItem(ConfHero confHero, int num, bool showStar, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroListIcon, confHero.icon);
			ConfRelation confRelation = ConfRelation.Get(confHero.relation);
			if (confRelation != null)
			{
				// The background is swapped only when the relation is found. Otherwise the frame
				// keeps whatever sprite it already had, which may come from an earlier SetData.
				Image_ItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroListIcon, confRelation.avatarBg);
			}
			m_sprite = confHero.icon;
			m_spriteType = IconType.HeroListIcon;
			SetItemNum(num);
			// SetData always passes showStar as true, so the hero's configured star count is
			// shown.
			SetItemStars(showStar ? confHero.star : 0);
			Show();
		}

		/// <summary>
		/// 生成头像框
		/// </summary>
		/// <param name="num"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetAvatarItem(int num, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.MaterialIcon, "icon_item_avatar");
			m_sprite = "icon_item_avatar";
			m_spriteType = IconType.MaterialIcon;
			SetItemNum(num);
			SetItemStars(0);
			Show();
		}

		/// <summary>
		/// 生成神器物品
		/// </summary>
		/// <param name="confArtifacts"></param>
		/// <param name="num"></param>
		/// <param name="showStar"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetArtifactItem(ConfArtifacts confArtifacts, int num, bool showStar, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.ArtifactIcon, confArtifacts.itemIcon);
			ConfRelation confRelation = ConfRelation.Get(confArtifacts.relation);
			if (confRelation != null)
			{
				Image_ItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.ArtifactIcon, confRelation.artifactBgImage);
			}
			SetItemNum(num);
			SetItemStars(showStar ? confArtifacts.star : 0);
			Show();
			// The sprite name and type are recorded after Show. Show only moves the content, so
			// this order does not change what is displayed.
			m_sprite = confArtifacts.itemIcon;
			m_spriteType = IconType.ArtifactIcon;
		}
		/// <summary>
		/// 生成经验道具
		/// </summary>
		/// <param name="num"></param>
		/// <param name="showStar"></param>
		/// <param name="isAlpha"></param>
		/// <param name="isScale"></param>
		private void SetExpItem(int num, bool showStar, bool isAlpha = false, bool isScale = false)
		{
			PlayItemAnim(isAlpha, isScale);
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.ItemIcon, "icon_resource_exp");
			SetItemNum(num);
			SetItemStars(0);
			Show();
			m_sprite = "icon_resource_exp";
			m_spriteType = IconType.ItemIcon;
		}

		private void SetState(RootType type)
		{
			switch (type)
			{
				case RootType.RESOURCE:
				case RootType.AVATAR:
				case RootType.EXP:
					SetRectStar(false);
					break;
				default:
					SetRectStar(true);
					break;
			}
			// Objects whose name contains this text get the star row hidden at this step, whatever
			// the reward type.
			if (transform.name.Contains("QianDao_RewardItem"))
			{
				SetRectStar(false);
			}
		}
		#endregion

		#region 设置奖励视图

		private void SetItemStars(int star)
		{
			// The row is shown for any nonzero star count. For example, star 3 activates indices 0
			// to 2 (i + 1 <= 3) and deactivates 3 and 4. A star of 0 or below deactivates all
			// five, and anything above 5 activates all five.
			SetRectStar(star != 0);
			for (int i = 0; i < _Stars.Length; i++)
			{
				_Stars[i].gameObject.SetActive(i + 1 <= star);
			}
		}

		private void SetItemNum(int num, bool isSpecialToken = false)
		{
			// A zero or negative count disables the text component, although the text is still
			// written below.
			Text_ItemNum.enabled = num > 0;
			if (isSpecialToken)
			{
				Text_ItemNum.text = LanguageManager.Instance.GetLanguageText("shop_recharge_gems_number_001", NumHelper.ToNumberString(num));
				return;
			}
			// The x prefix is wrapped in a TextMeshPro color tag, and the number after it is
			// formatted by NumHelper.
			Text_ItemNum.text = string.Format("<color=#A1CAEC>x</color>{0}", NumHelper.ToNumberString(num));
		}

		private void PlayItemAnim(bool isAlpha, bool isScale)
		{
			if (isAlpha)
			{
				// A zero-duration fade to 0 followed by a 0.5 s fade to 1 makes the count text and
				// the item group fade in from transparent.
				Text_ItemNum.DOFade(0f, 0f);
				Canvas_ItemCanvasGroup.DOFade(0f, 0f);
				Text_ItemNum.DOFade(1f, 0.5f);
				Canvas_ItemCanvasGroup.DOFade(1f, 0.5f);
			}
			if (isScale)
			{
				// Same pattern for scale: the content grows from 0 to 1 over 0.5 s.
				Rect_Content.transform.DOScale(0f, 0f);
				Rect_Content.transform.DOScale(1f, 0.5f);
			}
		}

		private void SetRectStar(bool isShow = false)
		{
			if (isShow)
			{
				// A shown row sits at local y -59.00002. A hidden row is parked at y 9999 instead
				// of being deactivated, and x is reset to 0 in both cases.
				Rect_RectStar.localPosition = Vector2.up * -59.00002f;
				return;
			}
			Rect_RectStar.localPosition = Vector2.up * 9999f;
		}

		private void Show()
		{
			// Show and Hide move the content between local y 18.22 and 9999 rather than toggling
			// its active state.
			Rect_Content.localPosition = Vector2.up * 18.22f;
		}

		private void Hide()
		{
			Rect_Content.localPosition = Vector2.up * 9999f;
		}
		#endregion

		#region 点击事件
		private void OnItemClick()
		{
			// Uses m_Type, m_ItemId and m_ItemNum from the last SetData. Tips are placed 0.7 world
			// units below the slot, except the avatar tip, which uses the slot position unchanged.
			switch (m_Type)
			{
				case (int)RootType.RESOURCE:
					// Reaches the help entry through the resource config's tipsId, then shows its
					// localized title and content.
					ConfUiHelp confUiHelp = ConfUiHelp.Get(ConfGameResource.Get(m_ItemId).tipsId);
					TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title), LanguageManager.Instance.GetLanguageText(confUiHelp.content), new Vector2(transform.position.x, transform.position.y - 0.7f), 0.5f, false);
					break;
				case (int)RootType.ITEM:
					ItemData itemData = new ItemData();
					// Builds a fresh ItemData from the stored id and count only for this tip.
					itemData.InitDataBySn(m_ItemId, m_ItemNum);
                    TipManager.Instance.ShowItemTip(itemData, new Vector2(transform.position.x, transform.position.y - 0.7f), 0, false, PageTipType.None);
					break;
				case (int)RootType.HERO:
                    ConfHero _confHero = ConfHero.Get(m_ItemId);
					HeroData heroData = new HeroData();
					// The hero data is built from the stored id, with fixed values for the
					// remaining arguments.
					heroData.InitDataBySn(m_ItemId, 1, 1, 0, 1);
                    // Window 3104 is hidden before the hero info window opens aligned to the
                    // right.
                    WindowManager.HideWindow(3104, true);
					WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param{HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.ROLESTORE}, null, -1, AlignType.Right);
					break;
				case (int)RootType.AVATAR:						
					TipManager.Instance.HeadItemTips(m_ItemId, new Vector2(transform.position.x, transform.position.y), 0);
					break;
				case (int)RootType.EQUIPMENT:
					ArtifactData artifactData = new ArtifactData();
					// Artifact info opens in MERGE mode with the lock hidden.
					artifactData.SetArtifactDataBySn(m_ItemId, 0);
					WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param
					{
						ArtifactInfoType = ArtifactInfoType.MERGE,
						ArtifactData = artifactData,
						IsShowLock = false
					}, null, -1, AlignType.Right);
					break;
				case (int)RootType.EXP:
					TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Experience"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Experience"), new Vector2(transform.position.x, transform.position.y - 0.7f), 0.5f, false);
					break;
				case (int)RootType.TROOP:
					break;
			}
		}
        #endregion

        #endregion
    }
}
