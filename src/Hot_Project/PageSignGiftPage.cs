/*
 * Drives one page tab of a sign-in gift window. The constructor caches child UI parts by path and
 * hooks the tab's button. A click asks the owning window to select this page and refreshes gift
 * data only if it agrees. The window then pushes back countdown text and the styling for selected
 * or locked pages.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class PageSignGiftPage
    {
        private Window_PageSignGift window;
        public GameObject pageGo;
        public Image pageBg;
        public Image pageIcon;
        Transform frontTf;
        TextMeshProUGUI text;

        public RectTransform RectTrans_Text;
        public int pageIndex;

        public PageSignGiftPage(Window_PageSignGift window,GameObject pageGo,int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            pageIcon = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background/Image");
            frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            text = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(pageGo, "Label");
            RectTrans_Text = GameObjectUtil.FindChildComponent<RectTransform>(pageGo, "Label");
            GameButton btnClick = GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background");
            btnClick.onEnableClick.AddListener(OnClickButton);
        }

        public void SetPageText(long openTime)
        {
            if (openTime > 0)
            {
                // openTime is divided by 1000 before subtracting the current timestamp, so e.g.
                // 5,000,000 and 4,000 give 1,000 remaining.
                int dis = ((int)(openTime / 1000)) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                text.text = TimeHelper.ToTimeText10(dis);
            }
            else
            {
                // Zero or negative open times clear the label.
                text.text = string.Empty;
            }
        }

        void OnClickButton()
        {
            if (window.SelectPage(pageIndex))
            {
                window.UpdateGiftData();
            }
        }

        public void SelectPage(int selectPage, int activetePage, ConfSell confSell)
        {
            if (confSell != null)
            {
                pageIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, confSell.dalyExImage);
                // Pages beyond the active one use the open image and show the countdown label; the
                // active page and earlier ones show the icon instead.
                string bgName = pageIndex > activetePage ? confSell.dalyOpenImage : confSell.dalyNormalImage;
                pageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Image, bgName);
            }
            text.gameObject.SetActive(pageIndex > activetePage);
            frontTf.gameObject.SetActive(pageIndex <= activetePage);
            // The selected page gets a full-size icon and a 133-high background; other pages get
            // 0.8 scale and 120.
            var scale = selectPage == pageIndex ? 1f : 0.8f;
            frontTf.localScale = Vector3.one * scale;

            Vector2 sizeDelta = pageBg.rectTransform.sizeDelta;
            sizeDelta.y = selectPage == pageIndex ? 133 : 120;
            pageBg.rectTransform.sizeDelta = sizeDelta;
            if(selectPage == pageIndex)
            {
                // Passing false keeps the effect's local layout, so it moves onto the selected
                // page.
                window.selectEffectTf.transform.SetParent(pageGo.transform, false);
            }
        }
    }
}
