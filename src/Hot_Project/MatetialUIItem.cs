/*
 * Builds one reward tile for an item. FillData reads the item config and sets the icon, stars,
 * count text and name, and shows an extra effect for items of three stars or more. An unknown id
 * hides the tile. Clicking shows an item tip built from the stored id and count, just below the
 * tile.
 */
using Hot_Project;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MatetialUIItem : UIItem
    {
        private int ItemId;
        private int Num;

        /// <summary>
        /// Five star slots, Image_Star1 to Image_Star5; FillData shows the first item.star of them.
        /// </summary>
        UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
        UnityEngine.UI.Image Image_Icon;

        TMPro.TextMeshProUGUI Text_Num;

        TMPro.TextMeshProUGUI Text_Name;

        GameButton GameButton_Bg;

        GameObject Rect_Effect;

        public void Init(GameObject parent, GameObject prefab)
        {
            base.Init(parent, prefab);
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);

            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1).ToString(), Go);
            }

            Text_Num = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Num", Go);
            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
            // Looked up directly under Go and toggled by FillData according to the item's star
            // count.
            Rect_Effect = FindChild("Rect_Effect", Go);
        }


        public void FillData(int itemId, int num, bool showEffect = true)
        {

            if (showEffect)
            {
                base.FillData();
            }
            ItemId = itemId;
            Num = num;

            ConfItem item = ConfItem.Get(ItemId);
            if (item != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, item.icon);
                m_needUnload.AddUnloadSprite(IconType.ItemIcon);
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i].gameObject.SetActive(i < item.star);
                }
                // Unlike the hero and troop tiles, the count text is written for any num,
                // including 1.
                Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);
                Text_Name.text = LanguageManager.Instance.GetLanguageText(item.name);

                // Stars 3, 4 and 5 turn the effect on; 0 to 2 turn it off.
                if (item.star >= 3)
                {
                    Rect_Effect.SetActive(true);
                    RectTransform ef = Rect_Effect.GetComponent<RectTransform>();
                    ef.anchoredPosition.Scale(new Vector2(1, 1));
                    if (item.star == 3)
                    {
                        ef.anchoredPosition.Scale(new Vector2(0.8f, 0.8f));
                    }
                    else if (item.star > 3)
                    {
                        ef.anchoredPosition.Scale(new Vector2(0.9f, 0.9f));
                    }

                }
                else
                {
                    Rect_Effect.SetActive(false);
                }

            }
            else
            {
                // An unknown item id hides the whole tile.
                Go.SetActive(false);
            }
        }


        private void OnClickButtonBg(object obj)
        {
            ItemData itemData = new ItemData();
            // The tip's item data carries the count stored by FillData. The tip is placed 0.4
            // world units below the tile.
            itemData.InitDataBySn(ItemId, Num);
            Vector3 pos = Go.transform.position;
            pos.y -= 0.4f;
            TipManager.Instance.ShowItemTip(itemData, new Vector2(pos.x, pos.y));
        }
    }
}
