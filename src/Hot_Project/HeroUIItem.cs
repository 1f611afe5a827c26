/*
 * Builds one reward tile for a hero. Init caches the tile's parts and saves the star row's
 * starting anchored position. FillData reads the hero config and sets the head, relation frame,
 * stars and name; it then either writes the count text or moves the star row down when there is no
 * count to show. Clicking opens the hero info window for a temporary hero built from the stored
 * id.
 */
using Hot_Project;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class HeroUIItem : UIItem
    {
        private int HeroId;

        UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
        UnityEngine.UI.Image Image_Head;

        UnityEngine.UI.Image Image_Relation;

        TMPro.TextMeshProUGUI Text_Name;
        GameButton GameButton_Bg;

        GameObject starContent;
        TMPro.TextMeshProUGUI Text_Num;

        /// <summary>
        /// A copy of StarContent's anchored position, captured in Init; FillData changes only its y
        /// before writing it back.
        /// </summary>
        Vector3 vector = Vector3.zero;

        public void Init(GameObject parent, GameObject prefab)
        {
            base.Init(parent, prefab);

            Image_Head = FindChildComponent<UnityEngine.UI.Image>("Image_Head", Go);

            Image_Relation = FindChildComponent<UnityEngine.UI.Image>("Image_Relation", Go);

            for (int i = 0; i < Image_Stars.Length; i++)
            {
                Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1).ToString(), Go);
            }

            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            Text_Num = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Num", Go);

            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);

            // The path uses the hierarchy's own spelling "Rect_Efeect2", the same name the base
            // Init looks up.
            starContent = FindChild("Rect_Efeect2/StarContent", Go);
            vector = starContent.GetComponent<RectTransform>().anchoredPosition3D;

            GameButton_Bg.AddListener(OnClickButtonBg);
        }


        public void FillData(int heroId, int num, bool showEffect = true)
        {
            if (showEffect)
            {
                base.FillData();
            }

            HeroId = heroId;

            ConfHero hero = ConfHero.Get(HeroId);
            if (hero != null)
            {
                Go.SetActive(true);
                Image_Head.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroIcon, hero.icon);

                m_needUnload.AddUnloadSprite(IconType.HeroIcon);

                ConfRelation relation = ConfRelation.Get(hero.relation);
                if (relation != null)
                {
                    Image_Relation.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SkinBackground, relation.cardFrameImage);
                    m_needUnload.AddUnloadSprite(IconType.SkinBackground);
                }
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i].gameObject.SetActive(i < hero.star);
                }

                Text_Name.text = LanguageManager.Instance.GetLanguageText(hero.name);
                // The count is written only for 2 or more.
                if (num > 1)
                {
                    Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", num);

                }
                else
                {
                    // For num 0 or 1, y is set to -34, while x and z keep the values captured in
                    // Init.
                    vector.y = -34;
                    starContent.GetComponent<RectTransform>().anchoredPosition3D = vector;

                }
            }
            else
            {
                // An unknown hero id hides the whole tile.
                Go.SetActive(false);
            }


        }


        private void OnClickButtonBg(object obj)
        {

            HeroData heroData = new HeroData();
            // The hero data is built from the stored id with the fixed arguments 1, 1, 0, 1, and
            // the window opens it as TemporaryHeroType.
            heroData.InitDataBySn(HeroId, 1, 1, 0,1);

            Window_HeroInfoScript.Param param = new Window_HeroInfoScript.Param()
            {

                HeroData = heroData,

                OpenHeroInfoType = OpenHeroInfoType.TemporaryHeroType,

            };
            WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, param, null);
        }
    }
}
