/*
 * Wraps one reward cell of the summon-gems award list, so a maintainer can fill and style the cell
 * without reaching into the prefab directly. GetAwardItem loads the cell prefab once into a static
 * field and creates a copy under a parent. GetByComponent hands back the wrapper already stored in
 * the skin's bindData, so a reused cell keeps a single wrapper. SetData picks the item branch or
 * the hero branch by the goods type, and fills the name, icon, stars, quantity and a click
 * handler. Each branch then calls SetMaterial, which grays the cell when SummonGemsModel reports
 * the goods as not selectable. Each sprite type used is recorded in m_unloadTable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// 奖励物品结点
    /// </summary>
    public class AwardItem_SummonGems
    {
        /// <summary>
        /// 皮肤信息
        /// </summary>
        public MonoSkin monoSkin = null;

        /// <summary>
        /// 游戏物体
        /// </summary>
        public GameObject gameObject = null;
        /// <summary>
        /// 控件
        /// </summary>
        public Transform transform = null;

        /// <summary>
        /// Shared by every instance; it is loaded on the first GetAwardItem call and kept for all
        /// later calls.
        /// </summary>
        private static GameObject prefab = null;

        private Image Image_BG;
        private RectTransform Hero_Prefab;
        private Image Image_HeroAvatarBg;
        private Image Image_HeroIcon;
        private Image Image_HeroFrame;
        private GameButton GameButton_HeroInfo;
        private RectTransform Item_Prefab;
        private Image Image_ItemIcon;
        private GameButton GameButton_ItemInfo;
        private TextMeshProUGUI Text_Name;
        private TextMeshProUGUI Text_Nums;
        private RectTransform Rect_Stars;
        //--------data---------------
        private ConfSummonGemsGoods _confSummonGemsGoodsUnit = null;

        //------------Common--------------
        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        /// <summary>
        /// Both materials are refreshed on every SetData call: the gray one from
        /// AssetItemManager_FirstLoad, and the original one as null. Selectable goods therefore get
        /// a null material.
        /// </summary>
        private Material material_gray;
        private Material material_original;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AwardItem_SummonGems(MonoSkin monoSkin)
        {
            // All binding happens in SetMonoSkin, which dereferences monoSkin at once, so a
            // GameObject without a MonoSkin can't be wrapped.
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// 设置皮肤
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing the wrapper on the skin lets GetByComponent return this same object for this
            // GameObject later, instead of building a second wrapper that would bind its widgets
            // again.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Image_BG = monoSkin.GetComponentInMonoSkin<Image>("Image_BG");
            this.Hero_Prefab = monoSkin.GetComponentInMonoSkin<RectTransform>("Hero_Prefab");
            this.Image_HeroAvatarBg = monoSkin.GetComponentInMonoSkin<Image>("Image_HeroAvatarBg");
            this.Image_HeroIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_HeroIcon");
            this.Image_HeroFrame = monoSkin.GetComponentInMonoSkin<Image>("Image_HeroFrame");
            this.GameButton_HeroInfo = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_HeroInfo");
            this.Item_Prefab = monoSkin.GetComponentInMonoSkin<RectTransform>("Item_Prefab");
            this.Image_ItemIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon");
            this.GameButton_ItemInfo = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_ItemInfo");
            this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            this.Text_Nums = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Nums");
            this.Rect_Stars = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_Stars");
        }

        /// <summary>
        /// Creates a new cell under parent, and wraps it through GetByComponent so the new wrapper
        /// is bound to the fresh skin.
        /// </summary>
        public static AwardItem_SummonGems GetAwardItem(GameObject parent)
        {
            if (null == prefab)
            {
                // Only the first call pays for the load, because later calls find the static
                // prefab already set.
                prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_SummonGems/ItemForSummonGems"));
            }
            return GetByComponent(UGUIHelper.AddChild(parent, prefab, true));
        }

        /// <summary>
        /// 根据组件获得
        /// </summary>
        public static AwardItem_SummonGems GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            // Falls through to the constructor when bindData is empty or holds another type. For
            // example, a freshly created cell gets a new wrapper, and later lookups on that cell
            // return the same wrapper.
            if (null != monoSkin && monoSkin.bindData is AwardItem_SummonGems)
            {
                return monoSkin.bindData as AwardItem_SummonGems;
            }
            return new AwardItem_SummonGems(monoSkin);
        }

        /// <summary>
        /// Null goods are ignored, so the cell keeps whatever the previous call put in it.
        /// </summary>
        public void SetData(ConfSummonGemsGoods confSummonGemsGoodsUnit)
        {
            if(null == confSummonGemsGoodsUnit)
            {
                return;
            }
            _confSummonGemsGoodsUnit = confSummonGemsGoodsUnit;
            // Only type 2 shows the item widgets and only type 3 shows the hero widgets. Any other
            // type hides both, and neither fill branch runs below.
            this.Item_Prefab.gameObject.SetActive(_confSummonGemsGoodsUnit.type == 2);
            this.Hero_Prefab.gameObject.SetActive(_confSummonGemsGoodsUnit.type == 3);
            // Set before either branch runs, because SetMaterial at the end of both branches
            // chooses between these two fields.
            material_gray = AssetItemManager_FirstLoad.Instance.GrayMaterial;
            material_original = null;
            if (_confSummonGemsGoodsUnit.type == 2)
            {
                SetItemData();
            }
            else if(_confSummonGemsGoodsUnit.type == 3)
            {
                SetHeroData();
            }
        }

        private void SetHeroData()
        {
            // The hero is looked up by the goods' item id. If there is no hero row, the method
            // returns before the name, icon, stars, quantity or click handler are set, so these
            // keep their previous values.
            ConfHero confHero = ConfHero.Get(_confSummonGemsGoodsUnit.item);
            if(null == confHero)
            {
                return;
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText(confHero.name);
            CommonUtil.SetHeroIcon(this.Image_HeroIcon, confHero.icon);
            // Records the sprite type in the unload table so that the asset can be released later.
            m_unloadTable.AddUnloadSprite(IconType.HeroIcon);
            // The relation row supplies both the avatar background and the card frame sprites.
            // Without the row, both images keep their old sprites.
            ConfRelation confRelation = ConfRelation.Get(confHero.relation);
            if(null != confRelation)
            {
                if(null != this.Image_HeroAvatarBg)
                {
                    this.Image_HeroAvatarBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroHeadFrameIcon, confRelation.avatarBg, null);
                    m_unloadTable.AddUnloadSprite(IconType.HeroHeadFrameIcon);
                }
                this.Image_HeroFrame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroHeadFrameIcon, confRelation.cardFrameImage, null);
                m_unloadTable.AddUnloadSprite(IconType.HeroHeadFrameIcon);
            }
            // Stars come from the hero row, not from the goods row.
            SetStars(confHero.star);
            Text_Nums.text = _confSummonGemsGoodsUnit.quantity.ToString();
            // Cells are rebound as the list scrolls. Clearing the listeners first keeps exactly
            // one handler per button; without it, every SetData call would add another handler.
            GameButton_HeroInfo.onEnableClick.RemoveAllListeners();
            GameButton_HeroInfo.onEnableClick.AddListener(() =>
            {
                HeroData heroData = new HeroData();
                // The lambda captures confHero, so a click opens the hero that was bound by the
                // latest SetData, built fresh from its sn and fixed arguments.
                heroData.InitDataBySn(confHero.sn, 1, 1, 0, 1);
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.SummonGems});
            });
            // Runs last, so that the material matches the sn of the goods set above.
            SetMaterial();
        }

        private void SetItemData()
        {
            // Item branch; it mirrors the hero branch but reads the name, icon and stars from
            // ConfItem.
            ConfItem confItem = ConfItem.Get(_confSummonGemsGoodsUnit.item);
            if(null == confItem)
            {
                return;
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText(confItem.name);
            Image_ItemIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, confItem.icon);
            m_unloadTable.AddUnloadSprite(IconType.ItemIcon);
            SetStars(confItem.star);
            Text_Nums.text = _confSummonGemsGoodsUnit.quantity.ToString();
            GameButton_ItemInfo.onEnableClick.RemoveAllListeners();
            GameButton_ItemInfo.onEnableClick.AddListener(() =>
            {
                ItemData itemData = new ItemData();
                // The quantity is read from the field at click time, so it matches the goods bound
                // most recently.
                itemData.InitDataBySn(confItem.sn, _confSummonGemsGoodsUnit.quantity);
                // The tip is anchored at the button, 0.4 world units below its position.
                TipManager.Instance.ShowItemTip(itemData, new Vector2(GameButton_ItemInfo.gameObject.transform.position.x, GameButton_ItemInfo.gameObject.transform.position.y - 0.4f));
            });
            SetMaterial();
        }

        /// <summary>
        /// Turns on the first star children and turns off the rest, out of five. For example, star
        /// 3 activates children 0, 1 and 2 and hides 3 and 4. A value of 0 or less hides all five,
        /// and a value above 5 shows all five.
        /// </summary>
        private void SetStars(int star)
        {
            for(int i = 0;i < 5; ++i)
            {
                Transform stars = Rect_Stars.transform.GetChild(i);
                if(null == stars)
                {
                    break;
                }
                stars.gameObject.SetActive((i + 1) <= star);
            }
        }

        /// <summary>
        /// Applies one material to every image of the cell, whether it belongs to the item layout
        /// or the hero layout, and whichever of them is visible. It uses the original material when
        /// the model lists the goods' sn as selectable, and the gray material otherwise.
        /// </summary>
        private void SetMaterial()
        {
            Material material = HotSingleton<SummonGemsModel>.Instance.IsThisAwardItemSelectable(_confSummonGemsGoodsUnit.sn) ? material_original : material_gray;
            this.Image_BG.material = material;
            this.Image_ItemIcon.material = material;
            this.Image_HeroAvatarBg.material = material;
            this.Image_HeroIcon.material = material;
            this.Image_HeroFrame.material = material;
            this.Image_ItemIcon.material = material;
            for (int i = 0; i < 5; ++i)
            {
                Transform stars = Rect_Stars.transform.GetChild(i);
                if (null == stars)
                {
                    break;
                }
                // The loop stops at the first star that has no Image, so the stars after it keep
                // their old material.
                Image image = stars.GetComponent<Image>();
                if (null == image)
                {
                    break;
                }
                image.material = material;
            }
            // The image on the hero info button is included, so the hero card grays out as one
            // unit.
            Image baImage = this.GameButton_HeroInfo.GetComponent<Image>();
            if(null != baImage)
            {
                baImage.material = material;
            }
        }
    }
}
