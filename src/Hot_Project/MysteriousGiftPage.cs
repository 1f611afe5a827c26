/*
 * Drives one page tab of a gift window. The constructor caches the page's background image, inner
 * image, label and button, and wires the button to the owning window. A click asks the window to
 * select this page index, and if the window accepts, it refreshes the gift data. The window
 * restyles pages through SelectPage. SetPageText shows a countdown built from a millisecond open
 * time.
 */
using Hot_Project;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MysteriousGiftPage
    {
        private Window_MysteriousGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        private int pageIndex;

        public MysteriousGiftPage(Window_MysteriousGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;

            pageBg = pageGo.FindChildComponent<Image>("Background");
            frontTf = pageGo.FindChild("Background/Image").transform;

            GameButton btn = pageGo.FindChildComponent<GameButton>("Background");
            text = pageGo.FindChildComponent<TextMeshProUGUI>("Label");

            btn.onEnableClick.AddListener(OnClickButton);
        }

        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                // openTime is in milliseconds and the current timestamp is in seconds, so the
                // value is divided by 1000 first; e.g. 90,000 ms at timestamp 30 gives 60 seconds.
                int time = (int)(openTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(time);
            }
            else
            {
                text.text = string.Empty;
            }
        }

        private void OnClickButton()
        {
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        public void SelectPage(int selectPage, int activetePage)
        {
            // Pages after the active index show the countdown label and hide the front image;
            // pages up to and including it do the reverse. E.g. with active 2, page 3 shows the
            // label and page 2 shows the image.
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);

            string framName = pageIndex > activetePage ? "Ui_Sell_frame_227" : "Ui_Sell_frame_226";
            pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Ui, framName);

            // Only the selected page gets the full-size front image and the taller 133 background;
            // every other page gets 0.8 scale and 120.
            float scale = selectPage == pageIndex ? 1.0f : 0.8f;
            frontTf.localScale = Vector3.one * scale;

            var size = pageBg.rectTransform.sizeDelta;
            size.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = size;

            // The window's single selection effect is reparented and centred onto the selected
            // page, so it moves away from the previously selected page.
            if (selectPage == pageIndex)
            {
                window.selectEffectTf.transform.parent = pageGo.transform;
                window.selectEffectTf.transform.localPosition = Vector3.zero;
            }
        }
    }
}
