/*
 * Runs a ten-second countdown on a text label. It pulses the number once per second and hides
 * itself when the count runs out or the battle ends. SetEnable(true) resets the count and starts
 * the StartScale coroutine on the MonoSkin, which calls Scale every second, and SetEnable(false)
 * stops it. _isStart keeps a second enable from starting another coroutine while one is running.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using DG.Tweening;

namespace Hot_Project
{
    public class TenCdUI
    {
        /// <summary>
        /// The next number to show; it is shown, then decremented, on each tick.
        /// </summary>
        private int times = 10;
        private Vector3 normalFont = Vector3.one;
        private Vector3 bigFont = new Vector3(1.8f, 1.8f, 1.8f);
        private float scaleTime = 0.3f;
        private float intervalTime = 0.4f;

        #region properties
        public TextMeshProUGUI cdText;

        bool _isStart = false;

        [HideInInspector]
        public MonoSkin monoSkin;
        [HideInInspector]
        public GameObject gameObject;
        [HideInInspector]
        public Transform transform;
        #endregion

        #region Object Lookup
        /// <summary>
        /// The first tick runs at once and later ticks one second apart, until Scale stops the
        /// coroutines or the object is hidden.
        /// </summary>
        IEnumerator StartScale()
        {
            while (true)
            {
                Scale();
                yield return new WaitForSeconds(1);
            }
        }

        void Scale()
        {
            if (!BattleManager.Instance.isBattleFinish())
            {
                // Earlier tweens are killed and the scale is then set directly, so each pulse
                // starts from 1 or 1.8 regardless of where the previous one stopped.
                cdText.transform.DOKill();
                float scale = 0;
                cdText.text = times.ToString();
                var seq = DOTween.Sequence();
                // For the last three numbers the text sits at 1.8 and pulses to 3; otherwise it
                // pulses from 1 to 1.5. Each pulse lasts 0.3 + 0.4 + 0.3 = 1 second, the same as
                // the tick interval.
                if (times<=3)
                {
                    cdText.transform.localScale = bigFont;

                    scale = 3f;

                    seq.Append(cdText.transform.DOScale(new Vector3(scale, scale, 1), scaleTime));
                    seq.AppendInterval(intervalTime);
                    seq.Append(cdText.transform.DOScale(bigFont, scaleTime));
                }
                else
                {
                    cdText.transform.localScale = Vector3.one;

                    scale = 1.5f;

                    seq.Append(cdText.transform.DOScale(new Vector3(scale, scale, 1), scaleTime));
                    seq.AppendInterval(intervalTime);
                    seq.Append(cdText.transform.DOScale(normalFont, scaleTime));
                }

                times--;
                // The count shows 10 down to 0, which is eleven ticks. After 0 is shown, times
                // becomes -1 and the countdown stops and hides.
                if(times<0)
                {
                    this._isStart = false;
                    monoSkin.StopAllCoroutines();
                    gameObject.SetActive(false);
                }
                // The sound plays on every tick that runs while the battle is still going,
                // including the last one.
                SoundManager.Instance.PlaySound(2019);
            }
            else
            {
                this._isStart = false;
                // Hiding the object also ends the coroutine, since Unity stops coroutines on a
                // deactivated object.
                gameObject.SetActive(false);
            }
        }
        
        public void SetEnable(bool enable)
        {
            if (enable)
            {
                // The object must already be active. A countdown that hid itself must be
                // reactivated before it can start again.
                if (gameObject.activeSelf && !_isStart)
                {
                    times = 10;
                    this._isStart = true;
                    monoSkin.StartCoroutine(StartScale());
                }
            }
            else
            {
                this._isStart = false;
                // Stops without hiding; times is reset on the next start.
                monoSkin.StopAllCoroutines();
            }
        }
        #endregion

        #region Constructor
        public TenCdUI()
        {

        }

        public TenCdUI(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public TenCdUI(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.cdText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("cdText");

            #region Try Get Property
            #endregion

            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        #endregion

        #region Interface
        public static implicit operator bool(TenCdUI value)
        {
            return null != value && value.monoSkin;
        }

        public static TenCdUI GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && (monoSkin.bindData is TenCdUI))
            {
                return monoSkin.bindData as TenCdUI;
            }
            return new TenCdUI(monoSkin);
        }

        #endregion

    }
}
