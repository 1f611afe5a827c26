/*
 * Uniformly scales a RectTransform so its height fits the gap between two anchor rects, measured
 * in a root transform's local space. Init must run first to parse the min and max scale; before
 * that both are 0. Reset then compares the gap with the current scaled height and sets the new
 * scale.
 */
using System;
using UnityEngine;

namespace Hot_Project
{
    public class TransformAnchor
    {
        private GameObject mGameObject;
        private Transform root;
        private RectTransform upAnchor;
        private RectTransform downAnchor;
        private float upOffset;
        private float downOffset;
        private RectTransform rectTran;
        private float maxScale;
        private float minScale;

        public TransformAnchor(GameObject gameObject, Transform rootRect, RectTransform upRect, RectTransform downRect)
        {
            this.mGameObject = gameObject;
            rectTran = mGameObject.GetComponent<RectTransform>();
            this.upAnchor = upRect;
            this.downAnchor = downRect;
            this.root = rootRect;
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// 根据上下锚点之间的距离调整缩放
        /// </summary>
        public void Reset()
        { 
            if (!rectTran)
            {
                return;
            }

            float cur = rectTran.transform.localScale.x;
            Vector3 upOffsetPos = root.InverseTransformPoint(upAnchor.position);
            Vector3 downOffsetPos = root.InverseTransformPoint(downAnchor.position);
            // The gap is the distance between the anchor positions in root space minus half of
            // each anchor's height, i.e. the free space between their facing edges.
            float anchorDis = upOffsetPos.y - downOffsetPos.y - upAnchor.rect.size.y / 2 - downAnchor.rect.size.y / 2;
            float selfHei = rectTran.rect.size.y * cur;
            // A height already within 0.001 of the gap leaves the scale unchanged.
            if (Math.Abs(anchorDis - selfHei) < 0.001f)
            {
                return;
            }

            if (anchorDis > selfHei)
            {
                // Any spare room jumps straight to maxScale instead of growing in proportion.
                rectTran.transform.localScale = Vector3.one * maxScale;
            }
            else
            {
                // Shrinks in proportion, floored at minScale: with scale 1, height 200 and gap 150
                // this gives 0.75, and with minScale 0.8 it gives 0.8.
                float newScale = anchorDis / selfHei;
                float testScale = Mathf.Max(minScale, newScale * cur);
                rectTran.transform.localScale = Vector3.one * testScale;
            }
        }

        public void Init(string confString)
        {
            // "0.6,1" yields min 0.6 and max 1; fewer than two values throws.
            string[] confs = confString.Split(',');
            minScale = float.Parse(confs[0], GlobalConstants.styleF, GlobalConstants.cultureF);
            maxScale = float.Parse(confs[1], GlobalConstants.styleF, GlobalConstants.cultureF);
        }
    }
}
