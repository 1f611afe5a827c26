/*
 * Shows a popup that lists break task entries, each with a state icon, placed near a screen point
 * and sized to its content. InitBreakTaskTipUI is the entry point. It plays a short scale-in, sets
 * the title, fills the list from a pool of BreakTaskShowItem rows and clamps the panel
 * horizontally. It then starts ResetY, which resizes the panel over the following frames. Rows are
 * kept in _cacheShowItems and reused across calls, and ClearItem empties that pool and destroys
 * the rows.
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
    public class BreakTaskTips
    {
        /// <summary>
        /// Grows to the size of the largest list shown so far. Rows beyond the current list are
        /// hidden rather than destroyed.
        /// </summary>
        List<BreakTaskShowItem> _cacheShowItems = new List<BreakTaskShowItem>();

        #region properties
        public TextMeshProUGUI Text_Name;//名称id
        public GameObject BreakTaskShowItemObj;
        public GameObject Rect_Content;//内容
        public RectTransform rectTransform;
        public RectTransform subRect;
        [HideInInspector]
        public MonoSkin monoSkin;
        [HideInInspector]
        public GameObject gameObject;
        [HideInInspector]
        public Transform transform;
        #endregion

        #region Object Lookup
        void setEffect()
        {
            // Starts at 85% and tweens to full size over 0.2 seconds each time the tip is opened.
            rectTransform.transform.localScale = new Vector2(0.85f, 0.85f);
            rectTransform.transform.DOScale(1f, 0.2f).SetEase(Ease.InOutBack);
        }

        public void InitBreakTaskTipUI(string titleID, List<string> descList, List<bool> iconstateList, Vector2 position)
        {
            setEffect();
            // The title is shown as given, without a language lookup.
            Text_Name.text = titleID;

            SetShowItems(descList, iconstateList);

            setPos(position);

            // Stops any ResetY still pending from an earlier call, so it cannot resize the panel
            // for old content after the new content is set.
            monoSkin.StopAllCoroutines();
            monoSkin.StartCoroutine(ResetY());
        }

        void SetShowItems(List<string> descList, List<bool> iconstateList)
        {
            // Hides every pooled row first; the loop below reactivates only as many rows as there
            // are descriptions. For example, 5 pooled rows and 3 descriptions leave rows 4 and 5
            // hidden.
            for (int i = 0; i < _cacheShowItems.Count; i++)
            {
                _cacheShowItems[i].gameObject.SetActive(false);
            }
            // iconstateList is indexed with the same i, so it needs at least as many entries as
            // descList.
            for (int i = 0; i < descList.Count; i++)
            {
                BreakTaskShowItem showItem = null;
                if (i >= _cacheShowItems.Count)
                {
                    showItem = BreakTaskShowItem.GetByComponent(UGUIHelper.AddChild(Rect_Content, BreakTaskShowItemObj,true));
                    showItem.gameObject.SetActive(true);
                    _cacheShowItems.Add(showItem);
                }
                else
                {
                    showItem = _cacheShowItems[i];
                    showItem.gameObject.SetActive(true);
                }
                // The row numbers passed on start at 1.
                showItem.SetItemData(i + 1, descList[i], iconstateList[i]);
            }
        }

        void setPos(Vector2 position)
        {
            // The world position is applied first, then read back as anchoredPosition so that the
            // clamp works in the parent's local space.
            rectTransform.position = new Vector3(position.x, position.y, 0);
            float lastPosX = rectTransform.anchoredPosition.x;
            float lastPosY = rectTransform.anchoredPosition.y;
            // Keeps x within half the panel's own width on either side. With a width of 600, an x
            // of -450 becomes -300; y is left where it lands.
            if (lastPosX < -rectTransform.sizeDelta.x / 2)
            {
                lastPosX = -rectTransform.sizeDelta.x / 2;
            }
            if (lastPosX > rectTransform.sizeDelta.x / 2)
            {
                lastPosX = rectTransform.sizeDelta.x / 2;
            }
            rectTransform.anchoredPosition = new Vector3(lastPosX, lastPosY, 0);
        }

        void ResetHeight()
        {
            RectTransform contentRect = Rect_Content.GetComponent<RectTransform>();
            // Uses the same sizing as ResetY, but applies it immediately and adds 200 rather than
            // 112 to the outer rect's height.
            subRect.sizeDelta = new Vector2(
                subRect.sizeDelta.x, contentRect.sizeDelta.y + 50);
            LayoutRebuilder.ForceRebuildLayoutImmediate(subRect);

            rectTransform.sizeDelta = new Vector2(
                rectTransform.sizeDelta.x, contentRect.sizeDelta.y + 50 + 200);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

        IEnumerator ResetY()
        {
            // Each wait lets a frame finish, so the content's size is read and applied after later
            // layout updates rather than in the frame the rows were activated.
            yield return new WaitForEndOfFrame();
            RectTransform contentRect = Rect_Content.GetComponent<RectTransform>();

            yield return new WaitForEndOfFrame();
            subRect.sizeDelta = new Vector2(
                subRect.sizeDelta.x, contentRect.sizeDelta.y + 50);
            LayoutRebuilder.ForceRebuildLayoutImmediate(subRect);

            yield return new WaitForEndOfFrame();
            // The outer rect gets the content height plus 50 plus 112. For content 300 tall,
            // subRect becomes 350 and the panel 462.
            rectTransform.sizeDelta = new Vector2(
                rectTransform.sizeDelta.x, contentRect.sizeDelta.y + 50 + 112);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        }

        public void ClearItem()
        {
            // After this, the next SetShowItems builds every row again from the template.
            _cacheShowItems.Clear();
            UnityUtil.DestoryAllChild(Rect_Content.transform);
        }
        #endregion

        #region Constructor
        public BreakTaskTips()
        {

        }

        public BreakTaskTips(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public BreakTaskTips(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            this.BreakTaskShowItemObj = monoSkin.GetGameObject("BreakTaskShowItem");
            this.Rect_Content = monoSkin.GetGameObject("Rect_Content");
            this.rectTransform = monoSkin.GetComponentInMonoSkin<RectTransform>("rectTransform");
            this.subRect = monoSkin.GetComponentInMonoSkin<RectTransform>("subRect");

            #region Try Get Property
            #endregion

            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        #endregion

        #region Interface
        public static implicit operator bool(BreakTaskTips value)
        {
            return null != value && value.monoSkin;
        }

        public static BreakTaskTips GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && (monoSkin.bindData is BreakTaskTips))
            {
                return monoSkin.bindData as BreakTaskTips;
            }
            return new BreakTaskTips(monoSkin);
        }

        #endregion

    }
}
