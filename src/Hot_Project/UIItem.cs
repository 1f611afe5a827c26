/*
 * Base for the reward tiles. Init creates the tile from the prefab under a parent, caches the icon
 * image and two effect objects, and builds one paused DOTween sequence that is reused. Every tile
 * is also added to the static list s_ls. FillData appends a fade to that sequence and plays it,
 * StartAnimation and StopAnimation switch the two effects on and off, and DestroySelf closes and
 * disposes the tile.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class UIItem : UIWindow
    {
        /// <summary>
        /// Init adds every tile here; this class never removes any.
        /// </summary>
        public static List<UIItem> s_ls = new List<UIItem>();
        public GameObject Go;

        private UnityEngine.UI.Image Image_ItemIcon1;

        private Animation Animation;
        private UTweenAlpha UTweenAlpha;

        private Sequence mScoreSequence;

        public void Init(GameObject parent, GameObject prefab)
        {
            Go = UGUIHelper.AddChild(parent, prefab);
            Go.SetActive(true);

            Image_ItemIcon1 = FindChildComponent<UnityEngine.UI.Image>("Image_ItemIcon1", Go);

            // Both effect objects must exist under the prefab, with an Animation on Rect_Efeect1
            // and a UTweenAlpha on Rect_Efeect2.
            Animation = FindChild("Rect_Efeect1", Go).GetComponent<Animation>();
            UTweenAlpha = FindChild("Rect_Efeect2", Go).GetComponent<UTweenAlpha>();

            mScoreSequence = DOTween.Sequence();
            // With auto-kill off, the sequence survives after it finishes, so later FillData calls
            // can append to it and play it again.
            mScoreSequence.SetAutoKill(false);
            mScoreSequence.Pause();

            s_ls.Add(this);
        }

        public void DestroySelf()
        {
            // Goes through OnClose, which runs the base close and then Dispose.
            OnClose();

        }

        protected override void OnClose()
        {
            base.OnClose();

            Dispose();


        }


        public void FillData()
        {
            // Fades Image_ItemIcon1's alpha from 1 to 0 over one second and forces the RGB to
            // white. Each call appends another tween to the same sequence.
            mScoreSequence.Append(DOTween.To(value => Image_ItemIcon1.color = new Color(1, 1, 1, value), 1, 0, 1.0f));
            mScoreSequence.Play();
        }

        public void StartAnimation()
        {
            Animation.enabled = true;
            UTweenAlpha.enabled = true;
            // Both components are re-enabled, and the alpha tween is restarted with Play.
            UTweenAlpha.Play();
        }

        public void StopAnimation()
        {
            Animation.enabled = false;
            UTweenAlpha.enabled = false;
        }


    }
}
