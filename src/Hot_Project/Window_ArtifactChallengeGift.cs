/*
 * Restyles the challenge gift window for artifact gifts using fields of the base
 * Window_ChallengeGift. OnData rebuilds a table of five tab sprite pairs, and OnOpen writes the
 * pair chosen by m_ConfSell.value3 into every page before the base open runs. UpdateView adds
 * frame, background and label colours after the base update, and SetAwardItems builds the reward
 * list from the sell row's dropId.
 */
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 神器挑战礼包
    /// </summary>
    public class Window_ArtifactChallengeGift : Window_ChallengeGift
    {
        
        private Image imgFrameOuter;
        private Image imgFrameInner;
        private Image imgBackground;
        private Image imgLeftUpper;
        private Image imgLeftLower;
        private Image imgRightUpper;
        private Image imgRightLower;
        private Image imgBGGrid;

        private AwardItemScript1 ItemPrefab;
        private Transform tranRewardParent;

        /// <summary>
        /// icon1 and icon2 are two sprite names loaded from the same icon atlas type.
        /// </summary>
        private struct Icon
        {
            public IconType iconType;
            public string icon1;
            public string icon2;

            public Icon(IconType type, string icon1, string icon2)
            {
                iconType = type;
                this.icon1 = icon1;
                this.icon2 = icon2;
            }
        }

        private Dictionary<int, Icon> tabs = new Dictionary<int, Icon>();
        
        protected override void OnData()
        {
            base.OnData();
            
            // Cleared first because Dictionary.Add throws on a duplicate key, which a repeated
            // OnData would otherwise hit.
            tabs.Clear();
            tabs.Add(1,new Icon(IconType.Ui_Sell_frame , "Ui_Sell_frame_226", "Ui_Sell_frame_227"));
            tabs.Add(2,new Icon(IconType.Ui_Sell_frame , "Ui_Sell_frame_115", "Ui_Sell_frame_114"));
            tabs.Add(3,new Icon(IconType.Ui_Sell_frame , "Ui_Sell_frame_197", "Ui_Sell_frame_198"));
            tabs.Add(4,new Icon(IconType.Ui_shop_frame, "Ui_shop_frame_11", "Ui_shop_frame_10"));
            tabs.Add(5, new Icon(IconType.Ui_Sell_frame , "Ui_Sell_frame_228" , "Ui_Sell_frame_229"));
        }
        
        protected override void OnInit()
        {
            base.OnInit();

            imgFrameOuter = FindChildComponent<Image>("Rect_Bg/Image1");
            imgFrameInner = FindChildComponent<Image>("Rect_Bg/Image2");
            imgBackground = FindChildComponent<Image>("Image_Background");
            imgLeftUpper = FindChildComponent<Image>("cornerImage/img_decode1");
            imgLeftLower = FindChildComponent<Image>("cornerImage/img_decode2");
            imgRightLower = FindChildComponent<Image>("cornerImage/img_decode3");
            imgRightUpper = FindChildComponent<Image>("cornerImage/img_decode4");
            imgBGGrid = FindChildComponent<Image>("Image_BGGrid");

            ItemPrefab = FindChildComponent<AwardItemScript1>("Rect_Reward/Item1");
            tranRewardParent = FindChildComponent<Transform>("Rect_Reward/Items");
        }

        protected override void OnOpen()
        {
            if(m_ConfSell != null)
            {
                // Example: value3 "3" gives key 3 and the Ui_Sell_frame_197 and 198 pair. A key
                // outside 1 to 5 leaves the page sprites unchanged.
                int key = GameUtility.ParseInt(m_ConfSell.value3) ;
                if(tabs.TryGetValue(key , out Icon icon))
                {
                    for(int i = 0 ; i < pageList.Count ; ++i)
                    {
                        ChallengeGiftPage page = pageList[i];
                        // icon2 goes to slot 0 and icon1 to slot 1. This is all done before
                        // base.OnOpen runs.
                        page.sprites.sprites[0] = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(icon.iconType, icon.icon2);
                        page.sprites.sprites[1]  = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(icon.iconType, icon.icon1);
                    }
                }
            }
            
            base.OnOpen();
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            base.Dispose();
        }

        protected override void UpdateView()
        {
            base.UpdateView();

            if(m_ConfSell != null)
            {
                ExtendUtils.SetSprite(imgFrameOuter, IconType.Ui_Sell_frame, m_ConfSell.bgImageFrame);
                ExtendUtils.SetSprite(imgFrameInner, IconType.Ui_Sell_frame, m_ConfSell.bgImageFrame2);
                // The background image is disabled when no name is configured.
                imgBackground.enabled = !string.IsNullOrEmpty(m_ConfSell.bgImage);
                ExtendUtils.SetSprite(imgBackground, IconType.Ui_Sell_frame, m_ConfSell.bgImage);

                imgFrameInner.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageFrameColor2);
                imgBGGrid.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);

                foreach(var page in pageList)
                {
                    // Each page's "Label" text takes the colour just assigned to the grid image.
                    GameObjectUtil.FindChildComponent<TextMeshProUGUI>(page.sprites.gameObject, "Label").color = imgBGGrid.color;
                }
            }
        }
        

        protected override void SetAwardItems()
        {
           
            if (m_ConfSell != null)
            {
                // Rebuilds the rewards under tranRewardParent using Item1's object as the
                // template. Nothing is built when m_ConfSell is null.
                AwardItemHelper.UpdateAwardList(m_ConfSell.dropId, tranRewardParent,
                    ItemPrefab.gameObject, 8);
            }
        }

    }

}
