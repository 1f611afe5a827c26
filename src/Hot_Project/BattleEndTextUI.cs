/*
 * Wraps a MonoSkin-bound end-of-battle caption. SetMonoSkin caches an Animation and two text
 * fields, SetText fills both texts with one localized string, and PlayAnim plays the animation.
 * The skin must be bound before SetText or PlayAnim, since both use the cached fields.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class BattleEndTextUI
    {
        public Animation anim;
        public TextMeshProUGUI text;
        public TextMeshProUGUI textW;

        #region MonoSkin 支持
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BattleEndTextUI()
        {
        }

        public BattleEndTextUI(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if(monoSkin != null)
                this.SetMonoSkin(monoSkin);
        }

        public BattleEndTextUI(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Binding first lets GetByComponent hand back this instance for the same GameObject.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            anim = monoSkin.GetComponentInMonoSkin<Animation>("anim");
            text = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("text");
            textW = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("textW");
            this.AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(BattleEndTextUI value)
        {
            // Uses UnityEngine.Object's bool conversion on monoSkin, so a destroyed skin reads as
            // false.
            return value != null && value.monoSkin;
        }

        public static BattleEndTextUI GetByComponent(GameObject go)
        {
            var monoSKin = go.GetComponent<MonoSkin>();
            if (monoSKin != null && monoSKin.bindData is BattleEndTextUI)
                return monoSKin.bindData as BattleEndTextUI;
            return new BattleEndTextUI(monoSKin);
        }
        #endregion
        
        public void SetText(string keyId)
        {
            text.text = LanguageManager.Instance.GetLanguageText(keyId);
            // textW gets the same localized string as text, so both show the same words after each
            // call.
            textW.text = LanguageManager.Instance.GetLanguageText(keyId);
        }

        public void PlayAnim()
        {
            // PlayMode.StopAll stops any other clip on this Animation component before playing its
            // default clip.
            anim.Play(PlayMode.StopAll);
        }
    }
}
