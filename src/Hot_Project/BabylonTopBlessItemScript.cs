/*
 * Wraps a MonoSkin-based bless entry. SetMonoSkin binds the wrapper to the skin and caches its
 * named image and button; SetItemData then shows the icon for a bless id and routes button clicks
 * to a caller-supplied action. GetByComponent returns the wrapper already bound to a GameObject's
 * MonoSkin, or builds a new one.
 */
using HotMsg;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonTopBlessItemScript
    {
		public Image blessImage;
		public GameButton blessBtn;
		private System.Action clickAction;
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		private int mItemDataIndex = -1;

		public void SetItemData(int blessId, int itemIndex, System.Action click = null)
		{
			this.mItemDataIndex = itemIndex;
			this.SetSkillImg(blessId);
			this.clickAction = click;
			// Clearing old listeners first stops repeated SetItemData calls on a reused entry from
			// stacking handlers. The lambda reads clickAction when the button is clicked, so the
			// latest stored action is the one that runs.
			this.blessBtn.onEnableClick.RemoveAllListeners();
			this.blessBtn.onEnableClick.AddListener(()=>
			{
				this.clickAction();
			});

		}

		public void SetSkillImg(int skillId)
		{
			Sprite sprite = null;
			// The tip lookup takes the id plus the count returned for that same id, and returns
			// the sprite through the out parameter. A null sprite falls back to the shared
			// "Buff_common" battle icon.
			HotSingleton<BabylonTowerModel>.Instance.GetSkillBuffTip(skillId, HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkillCountForTip(skillId), out sprite);
			if (sprite != null)
			{
				blessImage.sprite = sprite;
			}
			else
			{
				blessImage.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Icon_Battle, "Buff_common");
			}
		}

        public BabylonTopBlessItemScript()
        {
            
        }
            
        public BabylonTopBlessItemScript(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if(ms != null)
            {
                SetMonoSkin(ms);
            }
        }
            
        public BabylonTopBlessItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this wrapper on the skin is what lets GetByComponent hand back the same
            // instance later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.blessImage = monoSkin.GetComponentInMonoSkin<Image>("blessImage");
            this.blessBtn = monoSkin.GetComponentInMonoSkin<GameButton>("blessBtn");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

		/// <summary>
		/// True only when the wrapper exists and its MonoSkin still passes Unity's object check, so
		/// a destroyed skin reads as false.
		/// </summary>
		public static implicit operator bool(BabylonTopBlessItemScript value)
        {
            return value != null && value.monoSkin;
        }
        public static BabylonTopBlessItemScript GetByComponent(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is BabylonTopBlessItemScript)
            {
                return ms.bindData as BabylonTopBlessItemScript;
            }
            else
            {
                return new BabylonTopBlessItemScript(ms);
            }
        }
    }
}
