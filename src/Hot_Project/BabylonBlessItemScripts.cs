/*
 * Binds a pooled blessing-choice row to its MonoSkin widgets and fills it from BabylonTowerModel.
 * SetMonoSkin looks up the child widgets by name and stores the wrapper in the skin's bindData, so
 * GetByComponent can find it again. SetItemData fetches the owned and maximum counts before it
 * draws the icon and text; a row that has reached its cap is disabled and greyed. Sprites loaded
 * for the icon are recorded in a RecordUnloadAssetsTable and released when the skin raises its
 * destroy event. BabylonTipBlessItemScript is a stateless helper that fills a tip row of the
 * global item type in the same way, without tracking unloads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;
using UnityEngine.Events;

namespace Hot_Project
{
    public class BabylonChooseBlessItemScript
    {
        /// <summary>
        /// Records Skill-type sprite loads so ReplaceAssetManager.UnloadAll can release them;
        /// OnDestroy sets it to null and SetSkillImg recreates it on the next call.
        /// </summary>
        RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        public Image bgImg;
        public Image smallBgImg;
        public TextMeshProUGUI mNameText;
        public GameButton mSelectBtn;
        public Image blessImage;
        public Toggle toggle;
        public TextMeshProUGUI mCountText;

        /// <summary>
        /// Cached by SetItemData and read by SetSkillImg's count text and by canSelected; both stay
        /// 0 until SetItemData runs.
        /// </summary>
        int curBlessCount;
        int maxBlessCount;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// The counts must be fetched before SetSkillImg, because SetSkillImg writes the count text
        /// from these fields. For example, 3 owned of a max of 3 gives a disabled grey row, and 2
        /// of 3 gives an enabled normal one.
        /// </summary>
        public void SetItemData(int blessId)
        {
            // Clears handlers left from an earlier binding so a reused row does not fire old
            // callbacks; callers add their own listener after this call.
            mSelectBtn.onEnableClick.RemoveAllListeners();
            curBlessCount = HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkillCount(blessId);
            maxBlessCount = HotSingleton<BabylonTowerModel>.Instance.GetTowerBuffMax(blessId);

            SetSkillImg(blessId);
            // Uses >= so a count above the configured max is treated as full as well.
            if (curBlessCount >= maxBlessCount)
            {
                mSelectBtn.SetButtonEnable(false);
                toggle.interactable = false;
                ShaderManager.SetEffect(bgImg.transform, ShaderType.UIGray);
                ShaderManager.SetEffect(smallBgImg.transform, ShaderType.UIGray);
            }
            else
            {
                mSelectBtn.SetButtonEnable(true);
                toggle.interactable = true;
                ShaderManager.SetEffect(bgImg.transform, ShaderType.Normal);
                ShaderManager.SetEffect(smallBgImg.transform, ShaderType.Normal);
            }
        }
        /// <summary>
        /// Also callable on its own; the count text then shows whatever curBlessCount and
        /// maxBlessCount were last set to.
        /// </summary>
        public void SetSkillImg(int skillId)
        {
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }
            ConfSkill conf = ConfSkill.Get(skillId);
            if (conf != null)
            {
                Sprite iconsprite;
                // The model builds the name text from the skill id and its tip count, and returns
                // the icon through iconsprite, which may be null.
                mNameText.text = HotSingleton<BabylonTowerModel>.Instance.GetSelectSkillBuffTip(skillId, HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkillCountForTip(skillId), out iconsprite);
                if (iconsprite != null)
                {
                    blessImage.sprite = iconsprite;
                    _needUnload.AddUnloadSprite(IconType.Skill);
                }
                else
                {
                    // Falls back to the shared "Buff_common" skill sprite when the model gives no
                    // icon; both branches record a Skill unload.
                    blessImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill,"Buff_common");
                    _needUnload.AddUnloadSprite(IconType.Skill);
                }
                mCountText.text = LanguageManager.Instance.GetLanguageText("choose_blessing_panel_have_num", curBlessCount, maxBlessCount);
            }
            else
            {
                LogUtil.LogError("技能表不存在sn:" + skillId);
            }
        }
        /// <summary>
        /// True only while owned is below max: 2 of 3 gives true, 3 of 3 gives false.
        /// </summary>
        public bool canSelected()
        {
            return curBlessCount < maxBlessCount;
        }
        public void SetItemSelected()
        {
            toggle.isOn = true;
        }
        public bool isToggleSelected()
        {
            return toggle.isOn;
        }
        /// <summary>
        /// Registers the select button's RectTransform with GuideManager so a guide step can point
        /// at it; nothing happens if the button was not bound.
        /// </summary>
        public void SetGudieObj()
        {
            if (mSelectBtn != null)
            {
                Singleton<GuideManager>.Instance.Add(1170001, mSelectBtn.transform.GetComponent<RectTransform>(), null);
            }
        }

        /// <summary>
        /// Reached through the monoSkin.OnDestoryEvent subscription in AfterSetMonoSkin; it
        /// releases the recorded sprites and drops the table.
        /// </summary>
        private void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        public BabylonChooseBlessItemScript() { }
        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise every widget field stays null.
        /// </summary>
        public BabylonChooseBlessItemScript(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null) SetMonoSkin(skin);
        }
        public BabylonChooseBlessItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Setting bindData first ties this wrapper to the skin. The widget names must match the
        /// child names inside the skin, or the fields come back null.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.bgImg = monoSkin.GetComponentInMonoSkin<Image>("bgImg");
            this.smallBgImg = monoSkin.GetComponentInMonoSkin<Image>("smallBgImg");
            this.mNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mNameText");
            this.mSelectBtn = monoSkin.GetComponentInMonoSkin<GameButton>("mSelectBtn");
            this.blessImage = monoSkin.GetComponentInMonoSkin<Image>("blessImage");
            this.toggle = monoSkin.GetComponentInMonoSkin<Toggle>("toggle");
            this.mCountText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mCountText");

            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// Lets callers write if (item); it is false for a null wrapper or when monoSkin fails
        /// Unity's object truth test, as a destroyed component does.
        /// </summary>
        public static implicit operator bool(BabylonChooseBlessItemScript value)
        {
            return !object.ReferenceEquals(value, null) && value.monoSkin;
        }
        /// <summary>
        /// Reuses the wrapper already stored on the skin, so repeated lookups share one instance
        /// and its cached counts; otherwise it creates and binds a new one.
        /// </summary>
        public static BabylonChooseBlessItemScript GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is BabylonChooseBlessItemScript)
            {
                return monoSkin.bindData as BabylonChooseBlessItemScript;
            }
            return new BabylonChooseBlessItemScript(monoSkin);
        }
    }
    public class BabylonTipBlessItemScript
    {
        /// <summary>
        /// Fills the tip row's text and icon. If the skill config is missing, the row is left
        /// unchanged.
        /// </summary>
        public static void SetItemData(global::BabylonTipBlessItemScript item, int itemIndex, int skillId)
        {
            ConfSkill conf = ConfSkill.Get(skillId);
            if (conf != null)
            {
                Sprite iconsprite;
                // Uses GetSkillBuffTip, not the choose-row variant, with the same tip count.
                item.desc.text = HotSingleton<BabylonTowerModel>.Instance.GetSkillBuffTip(skillId, HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkillCountForTip(skillId), out iconsprite);
                if (iconsprite != null)
                {
                    item.blessImage.sprite = iconsprite;
                }
                else
                {
                    item.blessImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Skill,"Buff_common");
                }
                // Rebuilds the row's layout at once so its size fits the new description in this
                // frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(item.GetComponent<RectTransform>());
            }
        }
    }
}
