/*
 * Moves a dropped box or material icon along a quadratic Bézier curve toward a collection point,
 * then returns it to the pool. Init stores the three control points and picks the icon.
 * StartCollect waits a random short delay and then runs a 0.8-second DOTween whose update callback
 * advances the curve parameter. Writing the factor property moves the RectTransform. When the
 * tween completes, the item is hidden and released through BattlePreLoadRes.
 */
using DG.Tweening;
using System;
using UnityEngine;
namespace Hot_Project
{
    public class DropItem
    {
        /// <summary>
        /// The icon shows the box image only when Init's state equals this string; any other state
        /// shows the material image.
        /// </summary>
        private string boxState = "box";

        public GameObject BoxImage;
        public GameObject MaterialImage;
        public RectTransform rectTransform;

        /// <summary>
        /// Start, control and end points of the curve; only the end point's z is used.
        /// </summary>
        private Vector2 p0;
        private Vector2 p1;
        private Vector3 p2;
        private float xx;
        private float yy;

        private Vector3 factorPos;
        private float _factor;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public DropItem()
        {
        }

        public DropItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public DropItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            BoxImage = monoSkin.GetGameObject("BoxImage");
            MaterialImage = monoSkin.GetGameObject("MaterialImage");
            rectTransform = monoSkin.GetComponentInMonoSkin<RectTransform>("rectTransform");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(DropItem value)
        {
            return value != null && value.monoSkin;
        }

        public static DropItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is DropItem)
            {
                return skin.bindData as DropItem;
            }

            return new DropItem(skin);
        }

        /// <summary>
        /// Resets factorPos, so no coordinate from an earlier use of a pooled item carries over.
        /// </summary>
        public void Init(Vector2 _p0, Vector2 _p1, Vector3 _p2, string state)
        {
            p0 = _p0;
            p1 = _p1;
            p2 = _p2;
            BoxImage.SetActive(state == boxState);
            MaterialImage.SetActive(state != boxState);
            factorPos = Vector3.zero;
        }

        public float factor
        {
            get
            {
                return 0;
            }

            // Applies B(t) = (1−t)²·p0 + 2t(1−t)·p1 + t²·p2 to each axis; at t = 0.5 this is
            // 0.25·p0 + 0.5·p1 + 0.25·p2.
            set
            {
                xx = (1 - value) * (1 - value) * p0.x + 2 * value * (1 - value) * p1.x + value * value * p2.x;
                yy = (1 - value) * (1 - value) * p0.y + 2 * value * (1 - value) * p1.y + value * value * p2.y;
                factorPos.x = xx;
                factorPos.y = yy;
                // The depth is taken from the end point for the whole flight.
                factorPos.z = p2.z;
                rectTransform.position = factorPos;

            }
        }

        public void StartCollect()
        {
            _factor = 0;
            // Random.Range with integers excludes the upper bound, so the delay is 200–499 ms,
            // later divided by 1000 to get seconds.
            float ran = 200 + UnityEngine.Random.Range(0, 300);
            if (gameObject.activeInHierarchy)
            {
                UnityUtil.DelayTimeCall(ran / 1000, monoSkin, () =>
                {
                    // Checked again after the delay because the item may have been hidden or
                    // destroyed while it waited.
                    if (rectTransform && gameObject && gameObject.activeInHierarchy)
                    {
                        // The scale tween serves as a 0.8-second clock; the curve parameter grows
                        // by frame time, not by tween progress.
                        rectTransform.DOScale(Vector3.one, 0.8f).OnUpdate(() =>
                        {
                            _factor += Time.deltaTime / 0.8f;
                            factor = _factor;
                        }).OnComplete(() =>
                        {
                            // Hidden before release so the pool receives an inactive item.
                            if (gameObject)
                            {
                                UGUIHelper.SetGameActive(gameObject, false);
                                BattlePreLoadRes.ReleaseDropItem(this);
                            }
                        });
                    }
                });
            }
        }
    }
}
