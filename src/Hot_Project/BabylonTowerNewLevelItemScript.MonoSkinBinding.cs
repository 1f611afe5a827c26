/*
 * Binds a plain C# item object to a MonoSkin component on a scene object. The skin's bindData is
 * pointed back at the item, and each widget field is filled by a name lookup on the skin. Both
 * non-default constructors go through SetMonoSkin, which fills the fields, then runs Start and
 * hooks OnDestroy to the skin's destroy event, so the widgets exist before any listener is added.
 * GetByComponent reuses the item already bound to a skin and otherwise builds a new one.
 */
using System;
using UnityEngine;

namespace Hot_Project
{
    public partial class BabylonTowerNewLevelItemScript
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BabylonTowerNewLevelItemScript()
        {

        }

        /// <summary>
        /// When the object has no MonoSkin, nothing is bound: the fields stay unset and no
        /// listeners are added.
        /// </summary>
        public BabylonTowerNewLevelItemScript(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null)
            {
                SetMonoSkin(_monoSkin);
            }
        }

        public BabylonTowerNewLevelItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Setting bindData first is what lets GetByComponent later return this same instance
            // instead of creating a second one.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            this.Rect_Working = monoSkin.GetGameObject("Rect_Working");
            this.Rect_Pass = monoSkin.GetGameObject("Rect_Pass");
            this.Rect_Label = monoSkin.GetGameObject("Rect_Label");
            this.Image_Label = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Label");
            this.GameButton_Label = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Label");
            this.Rect_Score = monoSkin.GetGameObject("Rect_Score");
            this.Text_Score = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Score");
            this.Rect_PlayNow = monoSkin.GetGameObject("Rect_PlayNow");
            this.Rect_Lock = monoSkin.GetGameObject("Rect_Lock");
            this.Text_Index = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Index");
            this.Rect_Consume = monoSkin.GetGameObject("Rect_Consume");
            this.GameButton_Skill = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill");
            this.GameButton_Skill2 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill2");
            this.GameButton_Skill3 = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Skill3");
            this.Image_Skill = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Skill");
            this.Image_Skill2 = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Skill2");
            this.Image_Skill3 = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Skill3");
            this.Image_BlessBox = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_BlessBox");
            this.GameButton_BlessBox = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_BlessBox");
            this.passImg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("passImg");
            this.bgImg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("bgImg");
            this.EffectObj = monoSkin.GetGameObject("EffectObj");
            // Must stay after the lookups, because Start adds listeners to the buttons resolved
            // above.
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            this.Start();
            monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        public static implicit operator bool(BabylonTowerNewLevelItemScript value)
        {
            // True only when the reference is non-null and its skin is still a live Unity object;
            // Unity's bool check on the cast skin is false once it has been destroyed.
            return value != null && (UnityEngine.Object)value.monoSkin;
        }
        public static BabylonTowerNewLevelItemScript GetByComponent(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null && _monoSkin.bindData is BabylonTowerNewLevelItemScript)
            {
                return (_monoSkin.bindData as BabylonTowerNewLevelItemScript);
            }
            // When the skin holds no binding, or a binding of another type, a new instance is
            // built and its SetMonoSkin overwrites bindData.
            return new BabylonTowerNewLevelItemScript(_monoSkin);
        }
    }
}
