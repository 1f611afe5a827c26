/*
 * Shows and hides two popup tip panels stored in TipManager.uiMap under keys 105 and 107, creating
 * each panel through TipManager.addUIElement the first time it is shown. Each Show call activates
 * the panel, may move its vertical pivot, passes the data to the panel's script, and then makes
 * sure the shared backdrop TipManager.TipBack exists and is active. Hide calls clear the panel's
 * items before deactivating it, and do nothing if the panel was never created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
    public class HotTipManager
    {
        /// <summary>
        /// Builds the backdrop only while TipManager.TipBack is null and reuses it afterwards;
        /// SetAsFirstSibling moves it first among its siblings so it draws behind the tips in the
        /// popup layer.
        /// </summary>
        private void ShowTipsPostEvent()
        {
            if(null == TipManager.TipBack)
            {
                string path = ResourcePath.GetUIPrefabPath("Tips/TipsPostEvent");
                TipManager.TipBack = GameObject.Instantiate(AssetResourceManager.SyncLoadPrefab(path));
                LayerManager.AddToLayer(LayerType.POPUP, TipManager.TipBack, false);
            }
            
            TipManager.TipBack.SetActive(true);
            TipManager.TipBack.transform.SetAsFirstSibling();
        }

        public void ShowBTNewBlessTip(string title, Vector2 position, float Pivot =0.5f)
        {
            if (!TipManager.uiMap.ContainsKey(105))
                TipManager.addUIElement(105, "Tips/BTNewBlessTips", LayerType.POPUP);


            GameObject ui = TipManager.uiMap[105];
            ui.SetActive(true);
            // With the default 0.5 the pivot is not touched, so because the panel object is
            // reused, a pivot set by an earlier call stays in effect.
            if(Pivot!= 0.5f)
            {
                ui.GetComponent<RectTransform>().pivot = new Vector2(0.5f, Pivot);
            }
            BTNewBlessTipsScript.GetByComponent(ui).InitBTBlessTipUI(title, position);
            ShowTipsPostEvent();
        }

        public void HideBTNewBlessTip()
        {
            if (TipManager.uiMap.ContainsKey(105))
            {
                GameObject ui = TipManager.uiMap[105];
                // The items are cleared before deactivation so the next Show starts from an empty
                // panel.
                BTNewBlessTipsScript.GetByComponent(ui).ClearItem();
                ui.SetActive(false);
            }
        }

        public void ShowBreakTaskTip(string title, List<string> descList, List<bool> iconstateList, Vector2 position, float Pivot = 0.5f)
        {
            if (!TipManager.uiMap.ContainsKey(107))
                TipManager.addUIElement(107, "Tips/BreakTaskTips", LayerType.POPUP);


            GameObject ui = TipManager.uiMap[107];
            ui.SetActive(true);
            if (Pivot != 0.5f)
            {
                ui.GetComponent<RectTransform>().pivot = new Vector2(0.5f, Pivot);
            }
            BreakTaskTips.GetByComponent(ui).InitBreakTaskTipUI(title, descList, iconstateList, position);
            ShowTipsPostEvent();
        }

        public void HideBreakTaskTip()
        {
            if (TipManager.uiMap.ContainsKey(107))
            {
                GameObject ui = TipManager.uiMap[107];
                BreakTaskTips.GetByComponent(ui).ClearItem();
                ui.SetActive(false);
            }
        }

        public static HotTipManager Instance = new HotTipManager();
    }
}
