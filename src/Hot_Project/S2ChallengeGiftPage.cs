/*
 * Drives one numbered tab of the gift window. The constructor finds the tab's background, front
 * image and label under the given object and hooks the background button's click. A click asks the
 * owning window to select this tab's number and, only if that is accepted, to reload its gift
 * data. The window restyles every tab through SelectPage and fills countdowns on gift-less tabs
 * through SetPageText.
 */
namespace Hot_Project
{
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class S2ChallengeGiftPage
    {
        private Window_S2ChallengeGift window;
        private GameObject pageGo;
        private Image pageBg;
        private Transform frontTf;
        private TextMeshProUGUI text;
        /// <summary>
        /// One-based tab number, from 1 to 5, compared with the selected page and the gift count.
        /// </summary>
        private int pageIndex;

        public S2ChallengeGiftPage(Window_S2ChallengeGift window, GameObject pageGo, int pageIndex)
        {
            this.window = window;
            this.pageGo = pageGo;
            this.pageIndex = pageIndex;
            this.pageBg = GameObjectUtil.FindChildComponent<Image>(pageGo, "Background");
            this.frontTf = GameObjectUtil.FindChild(pageGo, "Background/Image").transform;
            this.text = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(pageGo, "Label");
            GameButton component = GameObjectUtil.FindChildComponent<GameButton>(pageGo, "Background");
            component.onEnableClick.AddListener(new UnityAction(this.OnClickButton));
        }

        private void OnClickButton()
        {
            if (this.window.SelectPage(this.pageIndex))
            {
                this.window.UpdateGiftData();
            }
        }

        /// <summary>
        /// Tabs numbered up to activetePage count as holding a gift: their front image shows and
        /// the label hides, while higher tabs show only the countdown label. The selected tab gets
        /// a full-scale front image instead of 0.8, a background 133 tall instead of 120, and takes
        /// the window's shared selection effect as its child.
        /// </summary>
        public void SelectPage(int selectPage, int activetePage)
        {
            this.text.gameObject.SetActive(this.pageIndex > activetePage);
            this.frontTf.gameObject.SetActive(this.pageIndex <= activetePage);
            string iconName = (this.pageIndex <= activetePage) ? "Ui_Sell_frame_115" : "Ui_Sell_frame_114";
            this.pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.PIECHART, iconName, null);
            float d = (selectPage == this.pageIndex) ? 1f : 0.8f;
            this.frontTf.localScale = Vector3.one * d;
            Vector2 sizeDelta = this.pageBg.rectTransform.sizeDelta;
            sizeDelta.y = (selectPage == this.pageIndex) ? 0x85 : 120;
            this.pageBg.rectTransform.sizeDelta = sizeDelta;
            if (selectPage == this.pageIndex)
            {
                this.window.selectEffectTf.transform.SetParent(this.pageGo.transform, false);
            }
        }

        /// <summary>
        /// openTime is divided by 1000 before the player's current timestamp is subtracted from it.
        /// Zero or less clears the label, so a tab with no upcoming gift shows nothing.
        /// </summary>
        public void SetPageText(long openTime)
        {
            if (openTime > 0L)
            {
                int secondsLeft = ((int) (openTime / 0x3e8L)) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                this.text.text = TimeHelper.ToTimeText10(secondsLeft);
            }
            else
            {
                this.text.text = string.Empty;
            }
        }
    }
}
