/*
 * Holds list helpers that take a comparison or predicate delegate, and HotUIImageSlider, a plain
 * class that sets a bar's width through the RectTransform of a bound MonoSkin. The slider is not a
 * MonoBehaviour, so binding through a constructor or SetMonoSkin does the setup: it stores the
 * skin, points the skin's bindData back at the slider, then runs Awake to capture the starting
 * size. SetData works only after that binding.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Spine.Unity;
using System;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project
{
    internal static class ListUtil
    {
        /// <summary>
        /// In-place exchange sort. Each slot i is compared with every later slot and swapped
        /// whenever sortFunc is positive, which costs about n squared calls, and a null list is
        /// left alone. With (a,b)=&gt;a-b, [3,1,2] becomes [1,3,2] after i=0 and [1,2,3] after i=1.
        /// Equal items may change order.
        /// </summary>
        public static void Sort<T>(List<T> list, Func<T, T, int> sortFunc)
        {
            int count = list?.Count != null ? (int)list?.Count : 0;
            for (int i = 0; i < count; i++)
            {
                for (int j = i; j < count; j++)
                {
                    if (sortFunc(list[i], list[j]) > 0)
                    {
                        T temp = list[i];
                        list[i] = list[j];
                        list[j] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list of the matching items in their original order; a null list yields an
        /// empty list, not null.
        /// </summary>
        public static List<T> FindAll<T>(List<T> list, Func<T, bool > findFunc)
        {
            List<T> tempList = new List<T>();
            int count = list?.Count != null ? (int)list?.Count : 0;
            for (int i = 0; i < count; i++)
            {
                if (findFunc(list[i]))
                {
                    tempList.Add(list[i]);
                }
            }

            return tempList;
        }

        /// <summary>
        /// Returns the first match, or default(T) when nothing matches or list is null.
        /// </summary>
        public static T Find<T>(List<T> list, Func<T, bool> findFunc)
        {
            List<T> tempList = new List<T>();
            int count = list?.Count != null ? (int)list?.Count : 0;
            for (int i = 0; i < count; i++)
            {
                if (findFunc(list[i]))
                {
                    return list[i];
                }
            }

            return default(T);
        }

        /// <summary>
        /// list must be non-null because it is copied first. A null toRemove removes nothing. Every
        /// copy of a matching item is removed, so duplicates in list go too.
        /// </summary>
        public static List<T> Except<T>(List<T> list, List<T> toRemove)
        {
            List<T> tempList = new List<T>(list);
            int count = tempList?.Count != null ? (int)tempList?.Count : 0;
            for (int i = count - 1; i >= 0; i--)
            {
                if (toRemove != null && toRemove.Contains(tempList[i]))
                {
                    tempList.RemoveAt(i);
                }
            }

            return tempList;
        }
    }

    public class HotUIImageSlider
    {


        /// <summary>
        /// Awake overwrites MaxWidth with the initial width, so a value set before binding does not
        /// survive.
        /// </summary>
        public float MinWidth;
        public float MaxWidth;
        private RectTransform m_RectTransform;

        Vector2 sizeDelta = Vector2.zero;

        private void Awake()
        {
            m_RectTransform = gameObject.GetComponent<RectTransform>();
            this.sizeDelta = (Vector2)m_RectTransform.sizeDelta;
            this.MaxWidth = this.sizeDelta.x;
        }

        public void SetData(float value)
        {
            // With MaxWidth 200 and MinWidth 10, value 0.5 gives 100, 0.02 gives 4 raised to 10,
            // and 1.5 gives 300 cut to 200. The height stays as captured in Awake.
            var width = MaxWidth*value;
            width = width <= MinWidth ? MinWidth : width;
            width = width >= MaxWidth ? MaxWidth : width;
            m_RectTransform.sizeDelta = new Vector2(width, this.sizeDelta.y);
        }



        public MonoSkin monoSkin;

        public GameObject gameObject;
        public Transform transform;

        public HotUIImageSlider()
        {

        }
        public HotUIImageSlider(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if ((null != skin))
            {
                this.SetMonoSkin(skin);
            }
        }

        public HotUIImageSlider(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            this.AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        public static implicit operator bool(HotUIImageSlider value)
        {
            return value != null && (bool)value.monoSkin;
        }

        /// <summary>
        /// Reuses the slider already held in the skin's bindData, or else builds and binds a new
        /// one; returns null when go has no MonoSkin.
        /// </summary>
        public static HotUIImageSlider GetByComponent(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if ((null != skin) && (skin.bindData is HotUIImageSlider))
            {
                return skin.bindData as HotUIImageSlider;
            }

            return null != skin ? new HotUIImageSlider(skin) : null;
        }
    }
}
