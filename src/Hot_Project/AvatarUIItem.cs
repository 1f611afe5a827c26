/*
 * Builds one reward tile for an avatar. FillData looks up no config: it always uses the fixed item
 * icon "icon_item_avatar" and a fixed name key, and puts the count into a language template.
 * Clicking shows a head item tip for the stored avatar id just above the tile.
 */
using Hot_Project;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class AvatarUIItem : UIItem
    {
        private int AvatarId;
        private int Num;
        UnityEngine.UI.Image Image_Icon;

        TMPro.TextMeshProUGUI Text_Num;

        TMPro.TextMeshProUGUI Text_Name;

        GameButton GameButton_Bg;

        public void Init(GameObject parent, GameObject prefab)
        {
            base.Init(parent, prefab);
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
            Text_Num = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Num", Go);
            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
        }


        public void FillData(int avatarId, int num, bool showEffect = true)
        {
            if (showEffect)
            {
                base.FillData();
            }
            this.AvatarId = avatarId;
            Num = num;

            // The tile is always shown, because no lookup here can fail.
            Go.SetActive(true);
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, "icon_item_avatar");
            m_needUnload.AddUnloadSprite(IconType.ItemIcon);
            // num is passed as the argument to the count template key.
            Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);
            // The name comes from a fixed key, so every avatar tile shows the same upper-cased
            // label.
            Text_Name.text = LanguageManager.Instance.GetLanguageText("avater_type_avatar_001").ToUpper();

        }


        private void OnClickButtonBg(object obj)
        {
            // The tip is placed 0.4 world units above the tile's position.
            TipManager.Instance.HeadItemTips(AvatarId, new Vector2(Go.transform.position.x, Go.transform.position.y + 0.4f));
        }
    }

}
