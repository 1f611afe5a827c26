/*
 * Builds one reward tile for an artifact. Init creates the tile from the prefab through the base
 * class and caches its images, name text and button. FillData looks up the artifact config, then
 * sets the icon, background, frame, star row and name, and records each icon type it loads on
 * m_needUnload. Clicking opens the artifact info window for the id that FillData stored. Init must
 * run before FillData, because FillData writes to the cached children and to Go.
 */
using Hot_Project;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class ArtifactUIItem : UIItem
    {
        /// <summary>
        /// Set by FillData and read back by the click handler to build the data passed to the info
        /// window.
        /// </summary>
        private int ArtifactId;
        private int Num;
        /// <summary>
        /// Five star slots, found by the child names Image_Star1 to Image_Star5; FillData shows the
        /// first artifacts.star of them.
        /// </summary>
        UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
        UnityEngine.UI.Image Image_Bg;
        UnityEngine.UI.Image Image_Icon;
        UnityEngine.UI.Image Image_Frame;
        UnityEngine.UI.Image Image_FrameSign;

        TMPro.TextMeshProUGUI Text_Name;
        GameButton GameButton_Bg;

        public void Init(GameObject parent, GameObject prefab)
        {
            // The base Init creates Go from the prefab, so it must run before the lookups below
            // that search under Go.
            base.Init(parent, prefab);

            Image_Bg = FindChildComponent<UnityEngine.UI.Image>("Image_Bg", Go);
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
            Image_Frame = FindChildComponent<UnityEngine.UI.Image>("Image_Frame", Go);
            Image_FrameSign = FindChildComponent<UnityEngine.UI.Image>("Image_FrameSign", Go);

            for (int i = 0; i < Image_Stars.Length; i++)
            {
                // The i + 1 makes the names 1-based: index 0 finds Image_Star1 and index 4 finds
                // Image_Star5.
                Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1).ToString(), Go);
            }

            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
        }


        public void FillData(int artifactId, int num, bool showEffect = true)
        {
            // With showEffect false the base fade tween on Image_ItemIcon1 is skipped, but the
            // tile is still filled the same way.
            if (showEffect)
            {
                base.FillData();
            }
            ArtifactId = artifactId;
            Num = num;

            ConfArtifacts artifacts = ConfArtifacts.Get(ArtifactId);
            // Hidden first, so a tile refilled with a lower-star artifact does not keep the sign
            // from an earlier fill.
            Image_FrameSign.gameObject.SetActive(false);
            // For an id with no config, nothing below runs and Go is not deactivated, so the
            // tile's sprites and text stay as they were.
            if (artifacts != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ArtifactIcon, artifacts.itemIcon);

                // Each loaded sprite records its icon type, so the same type can be added more
                // than once in one fill.
                m_needUnload.AddUnloadSprite(IconType.ArtifactIcon);

                ConfRelation relation = ConfRelation.Get(artifacts.relation);
                if (relation != null)
                {
                    Image_Bg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ArtifactIcon, relation.artifactBgImage);
                    Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TroopIcon, relation.troopFrameImage);

                    m_needUnload.AddUnloadSprite(IconType.ArtifactIcon);
                    m_needUnload.AddUnloadSprite(IconType.TroopIcon);
                    // Only five-star artifacts get the frame sign. Its sprite comes from the
                    // relation row, so with no relation the sign stays hidden even at five stars.
                    if (artifacts.star == 5)
                    {
                        Image_FrameSign.gameObject.SetActive(true);
                        Image_FrameSign.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ArtifactIcon, relation.artifactFrameImage);

                        m_needUnload.AddUnloadSprite(IconType.ArtifactIcon);
                    }
                }
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    // For example, star 3 shows slots 0, 1 and 2 and hides 3 and 4, while any star
                    // of 5 or more shows all five.
                    Image_Stars[i].gameObject.SetActive(i < artifacts.star);
                }


                // artifacts.name is a language key; the translated text is shown in upper case.
                Text_Name.text = LanguageManager.Instance.GetLanguageText(artifacts.name).ToUpper();
            }

        }


        private void OnClickButtonBg(object obj)
        {
            ArtifactData artifactData = new ArtifactData();
            // The artifact data is built from the stored id alone, with 0 as the second argument,
            // and is shown as IN_ArtifactReward with IsShowLock false.
            artifactData.SetArtifactDataBySn(ArtifactId, 0);
            Window_ArtifactInfoScript.Param param = new Window_ArtifactInfoScript.Param()
            {
                ArtifactInfoType = ArtifactInfoType.IN_ArtifactReward,

                ArtifactData = artifactData,
                IsShowLock = false
            };
            WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, param, null);
        }
    }
}
