/*
 * Wraps one hero card prefab instance for the hero exchange screen, binding its images and two
 * buttons through a MonoSkin and storing itself in the skin's bindData so later lookups reuse the
 * same wrapper. GetHeroItem instantiates the statically cached prefab under a parent, and
 * GetByComponent returns the wrapper already bound to an object or makes a new one. SetData then
 * fills the stars, frame, background and icon from the hero and relation configs, and reads
 * HeroExchangeModel to decide the highlight and the grayed state. Clicking the card writes the
 * chosen hero sn into HeroExchangeModel and then fires the caller's callback, while the question
 * button opens the hero info window.
 */
using System;
using HotMsg;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class HeroItem_HeroExchange
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        private Image Image_AvatarBg;
        private Image Image_HeroIcon;
        private Image Image_Frame;
        private Image Image_Effect;
        private GameButton GameButton_Question;
        private GameObject Rect_Stars;
        private GameButton GameButton_HeroItem;
        /// <summary>
        /// Set by SetData and read by both click handlers; while it is null, clicks do nothing.
        /// </summary>
        private ConfHero confHero;
        private Action clickAction;
        /// <summary>
        /// Shared by all instances and loaded only on the first GetHeroItem call.
        /// </summary>
        private static GameObject prefab;
        /// <summary>
        /// Gray material is applied when the hero is not selectable; material_original stays null,
        /// which makes Unity Images fall back to their default material.
        /// </summary>
        private Material material_gray;
        private Material material_original;
        public RecordUnloadAssetsTable m_unloadTable = new RecordUnloadAssetsTable();

        public HeroItem_HeroExchange(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this wrapper in bindData is what lets GetByComponent return the existing
            // wrapper instead of building a second one for the same object.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Image_AvatarBg = monoSkin.GetComponentInMonoSkin<Image>("Image_AvatarBg");
            Image_HeroIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_HeroIcon");
            Image_Frame = monoSkin.GetComponentInMonoSkin<Image>("Image_Frame");
            Image_Effect = monoSkin.GetComponentInMonoSkin<Image>("Image_Effect");
            GameButton_Question = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Question");
            GameButton_HeroItem = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_HeroItem");
            Rect_Stars = monoSkin.GetGameObject("Rect_Stars");

            // Listeners are cleared before adding, so rebinding the same skin leaves one handler
            // per button instead of stacking calls.
            GameButton_Question.onEnableClick.RemoveAllListeners();
            GameButton_Question.onEnableClick.AddListener(ShowHeroInfo);
            GameButton_HeroItem.onEnableClick.RemoveAllListeners();
            GameButton_HeroItem.onEnableClick.AddListener(OnClickHero);
 
        }

        public static HeroItem_HeroExchange GetHeroItem(GameObject parent)
        {
            // The prefab is loaded once into the static field, so later cards only instantiate it.
            if (prefab == null)
            {
                prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_Summon/HeroItem"));
            }
            return GetByComponent(UGUIHelper.AddChild(parent,prefab, true));
        }

        public static HeroItem_HeroExchange GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            // A skin already bound to this type returns its existing wrapper; otherwise a new
            // wrapper is created, and its constructor binds itself to the skin.
            if (monoSkin != null && monoSkin.bindData is HeroItem_HeroExchange)
            {
                return monoSkin.bindData as HeroItem_HeroExchange;
            }
            else
            {
                return new HeroItem_HeroExchange(monoSkin);
            }
        }

        private void ShowHeroInfo()
        {
            // The info window is suppressed while the guide is running.
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                return;
            }
            if (confHero != null)
            {
                // Builds a fresh HeroData from the config sn with fixed init arguments, so the
                // window shows the configured hero rather than any stored hero record.
                var heroData = new HeroData();
                heroData.InitDataBySn(confHero.sn, 1, 1, 0, 1);
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo,
                    new Window_HeroInfoScript.Param()
                    {
                        HeroData = heroData,
                        OpenHeroInfoType = OpenHeroInfoType.HeroExchangeReward
                    }, null, -1, AlignType.Screen);
            }
        }

        public void SetData(ConfHero confHero, Action clickAction = null)
        {
            // Both fields are stored before the null checks, so passing null makes both click
            // handlers do nothing, while the visuals keep whatever the previous call set.
            this.confHero = confHero;
            this.clickAction = clickAction;
            if (confHero == null)
            {
                return;
            }
            // Frame and background art come from the hero's relation config; without one, the card
            // keeps its previous visuals.
            ConfRelation confRelation = ConfRelation.Get(confHero.relation);
            if (confRelation == null)
            {
                return;
            }

            // Five star slots are shown up to the hero's star count. With star 3, children 0 to 2
            // turn on because 1, 2 and 3 are <= 3, and children 3 and 4 turn off.
            for (int i = 0; i < 5; i++)
            {
                Transform star = Rect_Stars.transform.GetChild(i);
                if (star == null)
                {
                    break;
                }
                star.gameObject.SetActive(i + 1 <= confHero.star);
            }
            
            // Each sprite load is followed by AddUnloadSprite on m_unloadTable with the same
            // IconType.
            Image_Frame.sprite = ReplaceAssetManager.LoadSprite(IconType.first_icon, confRelation.cardFrameImage);
            m_unloadTable.AddUnloadSprite(IconType.first_icon);
            
            Image_AvatarBg.sprite = ReplaceAssetManager.LoadSprite(IconType.first_icon, confRelation.avatarBg);
            m_unloadTable.AddUnloadSprite(IconType.first_icon);
            Image_HeroIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Hero, confHero.icon);
            m_unloadTable.AddUnloadSprite(IconType.Hero);
            if (Image_HeroIcon == null)
            {
                return;
            }
            material_gray = AssetItemManager_FirstLoad.Instance.GrayMaterial;
            material_original = null;
            // The selection glow needs both conditions: this hero must be the sn stored in the
            // model, and exchange progress must be enough. A stored sn alone does not light it.
            bool isSelect = confHero.sn == HotSingleton<HeroExchangeModel>.Instance.CurrentSelectHeroSn &&
                            HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough();
            // Selectability is decided separately, so a card is grayed out and disabled
            // independently of whether it is highlighted.
            bool isSelectable = HotSingleton<HeroExchangeModel>.Instance.IsHeroSelectable(confHero.sn);
            SetSelectEffectActive(isSelect);
            SetSelectableEffectActive(isSelectable);
        }

        private void SetSelectEffectActive(bool active)
        {
            Image_Effect.gameObject.SetActive(active);
        }

        private void SetSelectableEffectActive(bool active)
        {
            // Selectable cards get material_original, which is null, so the images render with
            // their default material; other cards get the shared gray material. The button's
            // enabled state follows the same flag.
            Material material = active ? material_original : material_gray;
            Image_Frame.material = material;
            Image_AvatarBg.material = material;
            Image_HeroIcon.material = material;
            GameButton_HeroItem.SetButtonEnable(active);
        }

        private void OnClickHero()
        {
            if (confHero == null)
            {
                return;
            }

            // Without enough progress, the selection is refused with a tip, the model is left
            // unchanged and the callback is not run.
            if (!HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough())
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("exchange_hero_progress_not_enough_tip")), 200f, false);
                return;
            }
            
            // The model is updated before the callback runs, so a callback that redraws cards
            // through SetData sees this hero as the current selection.
            HotSingleton<HeroExchangeModel>.Instance.CurrentSelectHeroSn = confHero.sn;
            
            EventHelper.Instance.Do(clickAction);
            return;
        }
    }
}
