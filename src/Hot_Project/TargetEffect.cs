/*
 * Wraps a target marker that has two alternative child visuals, certain and random, and switches
 * which one is visible. SetMonoSkin binds the wrapper to its MonoSkin and looks up both children
 * by name. PlayCertain and PlayRandom each turn one child on and the other off, and SetDisactive
 * turns both off. GetByComponent returns the wrapper already bound to an object, so callers share
 * one instance per marker.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Hot_Project.BattleLogic;
using DG.Tweening;

namespace Hot_Project
{
    public class TargetEffect
    {
        #region properties
        [HideInInspector]
        public MonoSkin monoSkin;
        [HideInInspector]
        public GameObject gameObject;
        [HideInInspector]
        public Transform transform;
        public GameObject certain;
        public GameObject random;
        #endregion

        #region Object Lookup
        #endregion


        #region Constructor
        public TargetEffect()
        {

        }

        public TargetEffect(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public TargetEffect(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.certain = monoSkin.GetGameObject("certain");
            this.random = monoSkin.GetGameObject("random");

            #region Try Get Property
            #endregion

            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        #endregion

        #region Interface
        /// <summary>
        /// False for a null wrapper or, through Unity's object test, for a missing or destroyed
        /// MonoSkin.
        /// </summary>
        public static implicit operator bool(TargetEffect value)
        {
            return null != value && value.monoSkin;
        }

        public static TargetEffect GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && (monoSkin.bindData is TargetEffect))
            {
                return monoSkin.bindData as TargetEffect;
            }
            return new TargetEffect(monoSkin);
        }

        #endregion

        /// <summary>
        /// Hides both visuals, while each Play method below shows one and hides the other.
        /// </summary>
        public void SetDisactive()
        {
            certain.SetActive(false);
            random.SetActive(false);
        }

        public void PlayCertain()
        {
            certain.SetActive(true);
            random.SetActive(false);
        }

        public void PlayRandom()
        {
            certain.SetActive(false);
            random.SetActive(true);
        }
    }
}
