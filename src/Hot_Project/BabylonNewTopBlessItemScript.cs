/*
 * Shows one blessing icon in a top strip. SetItemData stores the item index, sets the icon through
 * SetSkillImg and routes button clicks to an optional callback. The icon comes from
 * BabylonTowerNewModel, with a common buff sprite as the fallback. SetMonoSkin binds the image and
 * button by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonNewTopBlessItemScript 
    {
        public UnityEngine.UI.Image blessImage;
        public GameButton blessBtn;

        /// <summary>
        /// Holds -1 until SetItemData stores an index.
        /// </summary>
        private int mItemDataIndex = -1;

        private Action clickAction;

        public void SetItemData(int blessId, int itemIndex, System.Action click = null)
        {
            mItemDataIndex = itemIndex;

            SetSkillImg(blessId);

            // The callback is stored before the listener is attached, and the lambda reads the
            // field at click time. A null callback makes clicks do nothing.
            clickAction = click;
            // Clearing first keeps exactly one handler on the button across repeated SetItemData
            // calls.
            blessBtn.onEnableClick.RemoveAllListeners();
            blessBtn.onEnableClick.AddListener(() =>
            {
                clickAction?.Invoke();
            });
        }

        public void SetSkillImg(int skillId)
        {
            Sprite tempSp = null;
            // Only the out sprite is used; the returned tip text is discarded.
            HotSingleton<BabylonTowerNewModel>.Instance.GetSkillBuffTip(skillId, HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkillCountForTip(skillId), out tempSp);
            if (tempSp != null)
            {
                blessImage.sprite = tempSp;
            }
            else
            {
                // Fallback sprite. This class keeps no unload record for it.
                blessImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Ui_Random_Challenge, "Buff_common");
            }
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public BabylonNewTopBlessItemScript() { }
        public BabylonNewTopBlessItemScript(GameObject go) 
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null) { SetMonoSkin(temp); }
        }
        public BabylonNewTopBlessItemScript(MonoSkin monoSkin) 
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Linking bindData lets GetByComponent return this same wrapper later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            blessImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("blessImage");
            blessBtn = monoSkin.GetComponentInMonoSkin<GameButton>("blessBtn");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        /// <summary>
        /// True only when the wrapper exists and its monoSkin reference tests true.
        /// </summary>
        public static implicit operator bool(BabylonNewTopBlessItemScript value) { return value != null && value.monoSkin; }
        /// <summary>
        /// Returns the already bound wrapper if there is one; otherwise it constructs and binds a
        /// new one.
        /// </summary>
        public static BabylonNewTopBlessItemScript GetByComponent(GameObject go)
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null && temp.bindData is BabylonNewTopBlessItemScript) 
            {
                return temp.bindData as BabylonNewTopBlessItemScript;
            }
            return new BabylonNewTopBlessItemScript(temp);
        }
    }
}
