/*
 * Fills one line of a blessing tip list. SetItemData looks up the skill config and writes the tip
 * text and icon from BabylonTowerNewModel. It then forces a layout rebuild so the item's height
 * follows its text. The icon and desc references are bound by name in SetMonoSkin. Unlike the
 * choose entry, this item records no sprites for unloading.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonNewTipBlessItemScript  
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public UnityEngine.UI.Image icon;
        public TMPro.TextMeshProUGUI desc;
        public BabylonNewTipBlessItemScript() { }
        public BabylonNewTipBlessItemScript(GameObject go) 
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null) { SetMonoSkin(temp); }
        }
        public BabylonNewTipBlessItemScript(MonoSkin monoSkin) 
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // bindData points back to this wrapper so GetByComponent can return it later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            icon = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("icon");
            desc = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("desc");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        /// <summary>
        /// True only when the wrapper exists and its monoSkin reference tests true.
        /// </summary>
        public static implicit operator bool(BabylonNewTipBlessItemScript value) { return value != null && value.monoSkin; }
        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin, or builds a new one.
        /// </summary>
        public static BabylonNewTipBlessItemScript GetByComponent(GameObject go)
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null && temp.bindData is BabylonNewTipBlessItemScript) 
            {
                return temp.bindData as BabylonNewTipBlessItemScript;
            }
            return new BabylonNewTipBlessItemScript(temp);
        }

        /// <summary>
        /// When the skill id has no config, the text, icon and layout are left unchanged.
        /// </summary>
        public void SetItemData(int itemIndex, int skillId)
        {
            var confskill = ConfSkill.Get(skillId);
           
            if (confskill != null)
            {
                Sprite tempSp = null;
                // Uses GetSkillBuffTip, not the GetSelectSkillBuffTip used by the choose entry.
                // The sprite comes back through the out parameter.
                desc.text = HotSingleton<BabylonTowerNewModel>.Instance.GetSkillBuffTip(skillId, HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkillCountForTip(skillId),out tempSp);
                if (tempSp != null)
                {
                    icon.sprite = tempSp;
                }
                else
                {
                    // Falls back to the common buff icon when the model supplies no sprite.
                    icon.sprite = ReplaceAssetManager.LoadSprite(IconType.Ui_Random_Challenge, "Buff_common");
                }
                //更改高度适配内容
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.gameObject.GetComponent<RectTransform>());
            }
        }
    }
}
