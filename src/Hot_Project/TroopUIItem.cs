/*
 * Builds one reward tile for a troop. FillData reads the troop config and sets the card icon,
 * stars and name, and writes the count only when num is above 1. An unknown id hides the tile.
 * Clicking opens the troop info window in ViewTroop mode for troop data built from the stored id.
 */
using Hot_Project;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TroopUIItem : UIItem
    {
        private int TroopId;

        /// <summary>
        /// Five star slots, Image_Star1 to Image_Star5; FillData shows the first troops.star of
        /// them.
        /// </summary>
        UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
        UnityEngine.UI.Image Image_Icon;

        TMPro.TextMeshProUGUI Text_Name;
        GameButton GameButton_Bg;
        TMPro.TextMeshProUGUI Text_Num;


        public void Init(GameObject parent, GameObject prefab)
        {
            base.Init(parent, prefab);

            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);

            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1).ToString(), Go);
            }

            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            Text_Num = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Num", Go);

            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
        }


        public void FillData(int troopId, int num, bool showEffect = true)
        {
            if (showEffect)
            {
                base.FillData();
            }

            TroopId = troopId;

            ConfTroops troops = ConfTroops.Get(TroopId);
            if (troops != null)
            {
                Go.SetActive(true);
                // The icon comes from the troop config's card field, taken from the TroopIcon set.
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TroopIcon, troops.card);

                m_needUnload.AddUnloadSprite(IconType.TroopIcon);

                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i].gameObject.SetActive(i < troops.star);
                }

                Text_Name.text = LanguageManager.Instance.GetLanguageText(troops.name);


                // Text_Num is written only for 2 or more; for 0 or 1 it is left as it was.
                if (num > 1)
                {
                    Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
                }
            }
            else
            {
                // An unknown troop id hides the whole tile.
                Go.SetActive(false);
            }


        }


        private void OnClickButtonBg(object obj)
        {
            TroopData troopdata = new TroopData();
            // The troop data is built with InitDataByListID from the stored id and 1.
            troopdata.InitDataByListID(TroopId, 1);
            Window_TroopInfoScript.Param param = new Window_TroopInfoScript.Param()
            {
                TroopData = troopdata,

                OpenTroopInfoType = OpenTroopInfoType.ViewTroop,
            };

            WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, param, null);
        }
    }
}
