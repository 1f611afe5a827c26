/*
 * Wraps a single rule-text row bound through MonoSkin. SetData writes the content into its text
 * field and then runs an optional callback; sizeDeltaY is not touched in this code.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// Class generate by MonoSkin Plugin's GameBindBinder ClassGenTemplate。
    /// </summary>
    public class BalanceRuleItem
    {
        public TextMeshProUGUI Text_ContentText;
        public float sizeDeltaY = 0f;
        #region Data from MonoSkin
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BalanceRuleItem()
        {
        }

        public BalanceRuleItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public BalanceRuleItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Stores this wrapper as the skin's bindData so that GetByComponent finds it again, and
        /// binds the content text by its child name.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Text_ContentText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ContentText");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(BalanceRuleItem value)
        {
            return value != null && value.monoSkin != null;
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin, or creates and binds a new
        /// one.
        /// </summary>
        public static BalanceRuleItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BalanceRuleItem)
                return skin.bindData as BalanceRuleItem;
            return new BalanceRuleItem(skin);
        }
        #endregion

        /// <summary>
        /// The callback runs synchronously, right after the text is assigned; a null callback is
        /// skipped.
        /// </summary>
        public void SetData(string content, Action callback)
        {
            Text_ContentText.text = content;

            if (callback != null)
                callback();
        }
    }
}
