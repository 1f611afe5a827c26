/*
 * Wraps one row of a break-through task list. SetItemData writes a numbered description and shows
 * one of the reached and unreached icons. It then forces an immediate layout rebuild of the row so
 * its size matches the new text.
 */
using UnityEngine;
using Hot_Project.BattleLogic;

using TMPro;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BreakTaskShowItem
    {
        public Image reachicon;
        public Image unreachicon;
        public TextMeshProUGUI desc;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BreakTaskShowItem()
        {
        }

        public BreakTaskShowItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BreakTaskShowItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            reachicon = monoSkin.GetComponentInMonoSkin<Image>("reachicon");
            desc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("desc");
            unreachicon = monoSkin.GetComponentInMonoSkin<Image>("unreachicon");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(BreakTaskShowItem value)
        {
            return value != null && value.monoSkin != null;
        }

        /// <summary>
        /// Returns the wrapper already bound to the skin, or binds a new one.
        /// </summary>
        public static BreakTaskShowItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BreakTaskShowItem)
            {
                return skin.bindData as BreakTaskShowItem;
            }
            return new BreakTaskShowItem(skin);
        }

        /// <summary>
        /// iconstate true shows the reached icon, false the unreached one.
        /// </summary>
        public void SetItemData(int index, string descstr, bool iconstate)
        {
            // Example: index 2 with "Win" gives "2、Win".
            desc.text = $"{index}、{descstr}";
            reachicon.gameObject.SetActive(iconstate);
            unreachicon.gameObject.SetActive(!iconstate);
            // The rebuild happens now rather than at the next layout pass, so code reading the
            // row's size right after this call sees the new text height.
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject.GetComponent<RectTransform>());
        }
    }
}
