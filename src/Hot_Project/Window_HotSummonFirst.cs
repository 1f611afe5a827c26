/*
 * Shows a one-off promotional card for a featured summon group and sends the player on to the
 * summon window. OnInit looks up every child widget by hierarchy path once and wires the Close and
 * OK buttons. OnOpen gets the group from SummonModel, hides every themed layer, and then uses the
 * group's mutex value to switch on the frame, background and star row for that theme, filling them
 * with sprites loaded asynchronously. The hero or artifact config picked along the way supplies a
 * relation value that sets the card tints, the relation badge and which title text and gradient
 * appear. Loaded icon groups and textures are recorded in m_needUnload, and OnClose destroys the
 * spine display and disposes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using DG.Tweening;

namespace Hot_Project
{
    /// <summary>
    /// UIWindow subclass whose widget fields are filled only by OnInit, so OnOpen and both button
    /// handlers depend on OnInit having run first. Most themed layers come as a background image, a
    /// frame image and a star object; OnOpen hides them all and then turns on only the ones its
    /// mutex branch names.
    /// </summary>
    public class Window_HotSummonFirst :UIWindow
    {
        /// <summary>
        /// These four card layers are tinted from the relation's colors in OnOpen. Image_Bg2 and
        /// Image_Bg22 take cardFrameColor, and Image_Bg1 and Image_Bg12 take cardBgColor. The 22
        /// and 12 layers use the same RGB at a lower alpha.
        /// </summary>
        public UnityEngine.UI.Image Image_Bg22;
        public UnityEngine.UI.Image Image_Bg1;
        public UnityEngine.UI.Image Image_Bg12;
        public UnityEngine.UI.Image Image_Bg2;
        /// <summary>
        /// Parent of the spine hero display. OnOpen scales it by the hero's cardSize and moves it
        /// to PosX/PosY. Its own parent (GPos) is hidden when mutex 6 shows the static artifact
        /// image instead.
        /// </summary>
        Transform HeroBodyPos;
        /// <summary>
        /// Default frame, filled from recommendFrame for mutex 6, mutex 19 and any mutex that has
        /// no branch of its own; StarObj is shown with it.
        /// </summary>
        Image BgKuangImage;
        /// <summary>
        /// Relation badge whose sprite name is built from the relation, as in "{relation}_1". It is
        /// hidden only for mutex 19.
        /// </summary>
        Image RalutionImage;
        /// <summary>
        /// Frame used only by mutex 5, together with StarAtlanObj; that branch turns on no themed
        /// background.
        /// </summary>
        Image BgKuangAtlanImage;
        
        /// <summary>
        /// Static image directly under HeroBodyMask. For mutex 6 it first shows the artifact's
        /// small icon, and LoadAssetCallback can later replace it with the artifact texture. Its
        /// parent is HeroBodyMask, so hiding that parent (mutex 19) hides the whole hero area,
        /// spine included.
        /// </summary>
        Image Image_body;
        //按钮
        GameButton GameButton_Close;
        /// <summary>
        /// Both buttons hide this window; only OK goes on to open the summon window.
        /// </summary>
        GameButton GameButton_Ok;

        GameObject StarObj;
        GameObject StarAtlanObj;
        
        /// <summary>
        /// Lower title variants: one for each relation from 1 to 5, plus TitleDiHarvestText for
        /// mutex 18. OnOpen hides all six and then shows at most one.
        /// </summary>
        private TextMeshProUGUI TitleDi5Text;
        private TextMeshProUGUI TitleDi1Text;
        private TextMeshProUGUI TitleDi2Text;
        private TextMeshProUGUI TitleDi3Text;
        private TextMeshProUGUI TitleDi4Text;
        private TextMeshProUGUI TitleDiHarvestText;
        /// <summary>
        /// Upper title; every path through OnOpen sets it to recommendTitle, and its gradient
        /// depends on mutex or relation.
        /// </summary>
        private TextMeshProUGUI TitleUpText;
        private TextMeshProUGUI NameText;
        /// <summary>
        /// Hidden together with NameText only for mutex 19; every other open shows both.
        /// </summary>
        private Image NameTextBg;
        private TextMeshProUGUI DescText;

        /// <summary>
        /// If this holds an object when OnOpen reaches the display step, it is returned to the pool
        /// and re-parented under PoolManager before the new display is set up.
        /// </summary>
        private GameObject heroBodyObj;
        
        /// <summary>
        /// Spine display driver fetched in OnInit and given the hero config in OnOpen. OnClose
        /// destroys its spine and drops the reference.
        /// </summary>
        private HeroDisplayHandlePool heroDisplayHandlePool;
        
        /// <summary>
        /// Holds the Default child of Image_BlackFrame. Mutex 18 hides it and shows the Harvest
        /// sibling held in Image_BlackFrame_Harvest.
        /// </summary>
        private GameObject Image_BlackFrame;
        /// <summary>
        /// Side caption area, cleared and hidden on every open and filled only by mutex 18 from
        /// recommendDescCaption.
        /// </summary>
        private GameObject Image_SideDesBg;
        private TextMeshProUGUI Text_SideDes;
        
        /// <summary>
        /// Themed sets are keyed by mutex: Tavern 7 (its background is also used by 19), Lemuria 8,
        /// Babylon 9, Dream 13, SpecialGem 16, BlackFriday 17, Harvest 18, Wilderness 21 and
        /// Anniversary 22.
        /// </summary>
        private UnityEngine.UI.Image Image_TavernBg;
        private UnityEngine.UI.Image BgKuangTavernImage;
        GameObject StarTavernObj;
        [Header("Lemuria")]
        private UnityEngine.UI.Image Image_LemuriaBg;
        private UnityEngine.UI.Image BgKuangLemuriaImage;
        GameObject StarLemuriaObj;
        [Header("babylonTower")]
        private UnityEngine.UI.Image Image_BabylonBg;
        private UnityEngine.UI.Image BgKuangBabylonImage;
        GameObject StarBabylonObj;
        private UnityEngine.UI.Image Image_DreamBg;
        private UnityEngine.UI.Image BgKuangDreamImage;
        GameObject StarDreamObj;
        private UnityEngine.UI.Image Image_SpecialGemBg;
        private UnityEngine.UI.Image BgKuangSpecialGemImage;
        GameObject StarSpecialGemObj;
        private UnityEngine.UI.Image Image_BlackFridayBg;
        private UnityEngine.UI.Image BgKuangBlackFridayImage;
        GameObject StartBlackFridayObj;
        private UnityEngine.UI.Image Image_HarvestBg;
        private UnityEngine.UI.Image BgKuangHarvestImage;
        GameObject StartHarvestObj;
        GameObject Image_BlackFrame_Harvest;
        
        private UnityEngine.UI.Image Image_WildernessBg;
        private UnityEngine.UI.Image BgKuangWildernessImage;
        GameObject StarWildernessObj;
        
        private UnityEngine.UI.Image Image_AnniversaryBg;
        private UnityEngine.UI.Image BgKuangAnniversaryImage;
        GameObject StarAnniversaryObj;

        /// <summary>
        /// Icon group and sprite name split from recommendBg and recommendFrame. They are fields
        /// rather than locals because the async load callbacks read them after OnOpen returns. They
        /// are overwritten only when the config string holds a separator past its first character;
        /// otherwise they keep their earlier values.
        /// </summary>
        private string mImageBgIconType = "";
        private string mImageFrameIconType = "";
        private string mImageBgName = "";
        private string mImageFrameName = "";
        
        /// <summary>
        /// Troop emblem shown only for mutex 19. It is resized to its sprite's native size once the
        /// sprite arrives.
        /// </summary>
        private  Image Image_FiveStarTroopIcon;
        /// <summary>
        /// Name of the artifact spine asset requested for mutex 6. LoadAssetCallback ignores any
        /// result whose FileName differs, which drops late replies to an earlier request.
        /// </summary>
        private string loadResName;
        /// <summary>
        /// Scratch color. It first holds the parsed cardFrameColor and is then overwritten with
        /// cardBgColor.
        /// </summary>
        private Color colorCardFrame;
        /// <summary>
        /// Runs per window instance to resolve widgets by hierarchy path and attach the button
        /// handlers. OnOpen uses nearly all of these fields without null checks, so each path here
        /// must exist in the prefab.
        /// </summary>
        protected override void OnInit()
        {
            // Created only when absent, so an existing table is kept. OnOpen and LoadAssetCallback
            // add to it without checking it for null.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            base.OnInit();
            
            // Paths are relative to the window root; the four card color layers sit under
            // EffectObj.
            Image_Bg22 = FindChildComponent<Image>("EffectObj/Image_Bg22");
            Image_Bg1 = FindChildComponent<Image>("EffectObj/Image_Bg1");
            Image_Bg12 = FindChildComponent<Image>("EffectObj/Image_Bg12");
            Image_Bg2 = FindChildComponent<Image>("EffectObj/Image_Bg2");
            
            
            // HeroBodyPos sits two levels below HeroBodyMask, under GPos, while Image_body is a
            // direct child of HeroBodyMask. OnOpen relies on this layout: toggling
            // HeroBodyPos.parent affects only the spine area, and toggling Image_body's parent
            // affects both.
            HeroBodyPos = FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");
            Image_FiveStarTroopIcon = FindChildComponent<Image>("Image_Icon");
            Image_body = FindChildComponent<Image>("HeroBodyMask/Image_Icon");
            // The spine driver sits on Image_Body under HeroBodyPos, so the scale and position
            // OnOpen applies to HeroBodyPos carry over to the spine.
            heroDisplayHandlePool = FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");
            
            BgKuangImage = FindChildComponent<Image>("BgKuangImage");
            RalutionImage = FindChildComponent<Image>("RalutionImage");
            BgKuangAtlanImage = FindChildComponent<Image>("BgKuangAtlanImage");

            // The handlers below run on clicks; each only hides or opens windows and reads no card
            // state.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Ok = FindChildComponent<GameButton>("GameButton_Ok");
            StarObj= FindChild("StarObj");
            StarAtlanObj = FindChild("StarAtlanObj");

            // The five numbered lower titles match relation values 1 to 5 in the title switch at
            // the end of OnOpen.
            TitleDi5Text = FindChildComponent<TextMeshProUGUI>("TitleDi5Text");
            TitleDi1Text = FindChildComponent<TextMeshProUGUI>("TitleDi1Text");
            TitleDi2Text = FindChildComponent<TextMeshProUGUI>("TitleDi2Text");
            TitleDi3Text = FindChildComponent<TextMeshProUGUI>("TitleDi3Text");
            TitleDi4Text = FindChildComponent<TextMeshProUGUI>("TitleDi4Text");
            TitleDiHarvestText = FindChildComponent<TextMeshProUGUI>("TitleDiHarvestText");
            TitleUpText = FindChildComponent<TextMeshProUGUI>("TitleUpText");
            NameText = FindChildComponent<TextMeshProUGUI>("NameText");
            NameTextBg = FindChildComponent<Image>("NameTextBg");
            
            DescText = FindChildComponent<TextMeshProUGUI>("DescText");
            
            Image_TavernBg = FindChildComponent<Image>("Image_TavernBg");
            BgKuangTavernImage = FindChildComponent<Image>("BgKuangTavernImage");
            StarTavernObj = FindChild("StarTavernObj");
            
            // Only the Default child is stored here; the Harvest sibling is fetched further down,
            // and mutex 18 swaps the two.
            Image_BlackFrame = FindChild("Image_BlackFrame/Default");
            Image_SideDesBg = FindChild("Image_SideDesBg");
            Text_SideDes = FindChildComponent<TextMeshProUGUI>("Image_SideDesBg/Text_SideDes");
            
            Image_LemuriaBg = FindChildComponent<Image>("Image_LemuriaBg");
            BgKuangLemuriaImage = FindChildComponent<Image>("BgKuangLemuriaImage");
            StarLemuriaObj = FindChild("StarLemuriaObj");
            
            Image_BabylonBg = FindChildComponent<Image>("Image_BabylonBg");
            BgKuangBabylonImage = FindChildComponent<Image>("BgKuangBabylonImage");
            StarBabylonObj = FindChild("StarBabylonObj");
            Image_DreamBg = FindChildComponent<Image>("Image_DreamBg");
            BgKuangDreamImage = FindChildComponent<Image>("BgKuangDreamImage");
            StarDreamObj = FindChild("StarDreamObj");
            
            Image_SpecialGemBg = FindChildComponent<Image>("Image_SpecialGemBg");
            BgKuangSpecialGemImage = FindChildComponent<Image>("BgKuangSpecialGemImage");
            StarSpecialGemObj = FindChild("StarSpecialGemObj");
            Image_BlackFridayBg = FindChildComponent<Image>("Image_BlackFridayBg");
            BgKuangBlackFridayImage = FindChildComponent<Image>("BgKuangBlackFridayImage");
            StartBlackFridayObj = FindChild("StartBlackFridayObj");
            Image_HarvestBg = FindChildComponent<Image>("Image_HarvestBg");
            BgKuangHarvestImage = FindChildComponent<Image>("BgKuangHarvestImage");
            // The hierarchy node is StarHarvestObj while the field is StartHarvestObj, so search
            // the prefab by the node name.
            StartHarvestObj = FindChild("StarHarvestObj");

            Image_BlackFrame_Harvest = FindChild("Image_BlackFrame/Harvest");
            Image_WildernessBg = FindChildComponent<Image>("Image_WildernessBg");
            BgKuangWildernessImage = FindChildComponent<Image>("BgKuangWildernessImage");
            StarWildernessObj = FindChild("StarWildernessObj");
            
            Image_AnniversaryBg = FindChildComponent<Image>("Image_AnniversaryBg");
            BgKuangAnniversaryImage = FindChildComponent<Image>("BgKuangAnniversaryImage");
            StarAnniversaryObj = FindChild("StarAnniversaryObj");
            
            GameButton_Close.AddListener((obj) =>
            {
                WindowManager.HideWindow(WindowID.Window_HotSummonFirst);
            });
            // OK hides this window first and then opens the summon window with IsHomeScreenEnter
            // set to true.
            GameButton_Ok.AddListener((obj) =>
            {
                WindowManager.HideWindow(WindowID.Window_HotSummonFirst);
                Window_Summon.Param param = new Window_Summon.Param();
                param.IsHomeScreenEnter = true;
                
                WindowManager.ShowWindow(WindowID.WindowID_Summon, param);
            });
            this.Effect = new ScaleBackEffect();
        }
        
        /// <summary>
        /// Rebuilds the whole card on every open from the group SummonModel returns. The steps run
        /// in a fixed order: parse the sprite keys, look up configs, reset every themed layer,
        /// apply the mutex branch, derive the relation, apply tints and badge, start the hero or
        /// artifact display, then set the titles. The title step returns early for mutex 17, 18, 19
        /// and 21, so code added after it runs only for the other mutexes.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            ConfSummonGroups summonGroups;
            // Without data there is nothing to show, so the window hides itself and returns before
            // any widget is touched.
            if (!global::SummonModel.Instance.TryGetSummonFirstData(out  summonGroups))
            {
                this.Hide();           
                return;
            }

            // recommendBg holds "group|sprite"; for example "Summon|bg_a" gives group Summon and
            // sprite bg_a. IndexOf must be above zero, so a string with no separator, or one that
            // starts with it, leaves both fields unchanged. Parts after the second are ignored.
            if (!string.IsNullOrEmpty(summonGroups.recommendBg))
            {
                if (summonGroups.recommendBg.IndexOf("|") > 0)
                {
                    string[] arrImg = summonGroups.recommendBg.Split('|');
                    mImageBgIconType = arrImg[0];
                    mImageBgName = arrImg[1];
                }
            }

            // Same format and rules as recommendBg, filling the frame fields.
            if (!string.IsNullOrEmpty(summonGroups.recommendFrame))
            {
                if (summonGroups.recommendFrame.IndexOf("|") > 0)
                {
                    string[] arrImg = summonGroups.recommendFrame.Split('|');
                    mImageFrameIconType = arrImg[0];
                    mImageFrameName = arrImg[1];
                }
            }
            
            
            // Both lookups use recommendHero, and which result is read later depends on mutex.
            // Mutex 18 and the fallback branch replace confHero with the first featureHeroId.
            ConfHero confHero;
            confHero = ConfHero.Get(summonGroups.recommendHero);
            
            ConfArtifacts confArtifacts;
            confArtifacts= ConfArtifacts.Get(summonGroups.recommendHero);
            
            // Reset block that puts every layer any branch can enable back to a known state, so
            // each branch only has to switch on what it uses. The hero area and relation badge
            // start visible. Themed frames, backgrounds, star rows, the troop emblem and the side
            // caption start hidden.
            Image_body.gameObject.transform.parent.gameObject.SetActive(true);
            Image_body.gameObject.SetActive(false);
            HeroBodyPos.parent.gameObject.SetActive(true);
            // The side caption is cleared as well as hidden, so only mutex 18 ever shows text
            // there.
            Image_SideDesBg.gameObject.SetActive(false);
            Text_SideDes.text = "";
            
            BgKuangImage.gameObject.SetActive(false);
            StarObj.SetActive(false);
            BgKuangAtlanImage.gameObject.SetActive(false);
            StarAtlanObj.SetActive(false);
            
            Image_TavernBg.gameObject.SetActive(false);
            BgKuangTavernImage.gameObject.SetActive(false);
            StarTavernObj.SetActive(false);
            
            Image_LemuriaBg.gameObject.SetActive(false);
            BgKuangLemuriaImage.gameObject.SetActive(false);
            StarLemuriaObj.SetActive(false);
            
            Image_BabylonBg.gameObject.SetActive(false);
            BgKuangBabylonImage.gameObject.SetActive(false);
            StarBabylonObj.SetActive(false);
            Image_DreamBg.gameObject.SetActive(false);
            BgKuangDreamImage.gameObject.SetActive(false);
            StarDreamObj.SetActive(false);
            
            Image_SpecialGemBg.gameObject.SetActive(false);
            BgKuangSpecialGemImage.gameObject.SetActive(false);
            StarSpecialGemObj.SetActive(false);
            
            Image_BlackFridayBg.gameObject.SetActive(false);
            BgKuangBlackFridayImage.gameObject.SetActive(false);
            StartBlackFridayObj.gameObject.SetActive(false);
            
            Image_HarvestBg.gameObject.SetActive(false);
            BgKuangHarvestImage.gameObject.SetActive(false);
            StartHarvestObj.gameObject.SetActive(false);
            
            Image_WildernessBg.gameObject.SetActive(false);
            BgKuangWildernessImage.gameObject.SetActive(false);
            StarWildernessObj.gameObject.SetActive(false);
            
            Image_AnniversaryBg.gameObject.SetActive(false);
            BgKuangAnniversaryImage.gameObject.SetActive(false);
            StarAnniversaryObj.gameObject.SetActive(false);
            
            // Badge and troop emblem start in opposite states; only mutex 19 flips both.
            RalutionImage.gameObject.SetActive(true);
            Image_FiveStarTroopIcon.gameObject.SetActive(false);
            
             // mutex picks the theme. Each branch turns its layers on at once and, when both keys
             // of a pair are non-empty, starts an async load of that icon group. The callback
             // assigns the sprite only if the group loaded and the named sprite exists, so a
             // failed load leaves the image's earlier sprite in place.
             if (summonGroups.mutex==5)
            {
                BgKuangAtlanImage.gameObject.SetActive(true);
                // The frame sprite is requested only when both its group and its name were parsed;
                // otherwise the frame keeps the sprite it already has.
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    // The callback reads the fields rather than copies of them, so it uses
                    // whatever keys the fields hold when it runs.
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangAtlanImage.sprite =iconSprite;
                                }

                                // The group is recorded for unloading only after a successful
                                // load. A group used for both frame and background is recorded
                                // once per callback, so it may be added twice.
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                // The star row is shown straight away, whether or not the frame sprite ever loads.
                StarAtlanObj.SetActive(true);
            }else if (summonGroups.mutex==7)
            {
                // Tavern branch (mutex 7): its own frame, star row and background, each loaded
                // from its own key pair.
                BgKuangTavernImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangTavernImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarTavernObj.SetActive(true);
                
                // The background is turned on before its sprite arrives, so it shows its previous
                // sprite until the callback replaces it.
                Image_TavernBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_TavernBg.sprite = iconSprite;

                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }else if (summonGroups.mutex==6)
             {
                 // Artifact branch (mutex 6). It fetches the artifact config again with the same
                 // id used above and fills the default frame.
                 confArtifacts = ConfArtifacts.Get(summonGroups.recommendHero);
                 if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                 {
                     AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                         (assetItem) =>
                         {
                             if (assetItem.Obj != null)
                             {
                                 Sprite iconSprite =
                                     AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType, mImageFrameName);
                                 if (iconSprite != null)
                                 {
                                     BgKuangImage.sprite = iconSprite;
                                 }
                                 m_needUnload.AddUnloadSprite(mImageFrameIconType);
                             }
                         });
                 }
                 BgKuangImage.gameObject.SetActive(true);
                 StarObj.SetActive(true);
                 // The static image replaces the spine area: GPos (HeroBodyPos.parent) is hidden
                 // while HeroBodyMask stays visible, so Image_body shows.
                 Image_body.gameObject.SetActive(true);
                 HeroBodyPos.parent.gameObject.SetActive(false);
             }else if (summonGroups.mutex==8)
            {
                // Lemuria branch (mutex 8): its own frame, star row and background, handled the
                // same way as the tavern set.
                BgKuangLemuriaImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangLemuriaImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarLemuriaObj.SetActive(true);
                
                Image_LemuriaBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_LemuriaBg.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }else if (summonGroups.mutex==9)
            {
                // Babylon branch (mutex 9) requests the background before the frame. The order
                // does not change the result, because each callback writes only its own image.
                Image_BabylonBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_BabylonBg.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
                BgKuangBabylonImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangBabylonImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarBabylonObj.SetActive(true);
            }else if (summonGroups.mutex==13)
             {
                 // Dream branch (mutex 13): frame and star row, then background, from the two
                 // parsed key pairs.
                 BgKuangDreamImage.gameObject.SetActive(true);
                 if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                 {
                     AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                         (assetItem) =>
                         {
                             if (assetItem.Obj != null)
                             {
                                 Sprite iconSprite =
                                     AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                         mImageFrameName);
                                 if (iconSprite != null)
                                 {
                                     BgKuangDreamImage.sprite = iconSprite;
                                 }
                                 m_needUnload.AddUnloadSprite(mImageFrameIconType);
                             }
                         });
                 }
                 StarDreamObj.SetActive(true);
                
                 Image_DreamBg.gameObject.SetActive(true);
                 if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                 {
                     AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                         (assetItem) =>
                         {
                             if (assetItem.Obj != null)
                             {
                                 Sprite iconSprite =
                                     AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                         mImageBgName);
                                 if (iconSprite != null)
                                 {
                                     Image_DreamBg.sprite = iconSprite;
                                 }
                                 m_needUnload.AddUnloadSprite(mImageBgIconType);
                             }
                         });
                 }
             }else if (summonGroups.mutex==16)
            {
                // SpecialGem branch (mutex 16), following the same frame, star row and background
                // pattern.
                BgKuangSpecialGemImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangSpecialGemImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarSpecialGemObj.SetActive(true);
                
                Image_SpecialGemBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_SpecialGemBg.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }else if (summonGroups.mutex==17)
            {
                // BlackFriday branch (mutex 17). Its title step further down reuses the relation 1
                // title colors.
                BgKuangBlackFridayImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangBlackFridayImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StartBlackFridayObj.SetActive(true);
                
                Image_BlackFridayBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_BlackFridayBg.sprite = iconSprite;
                                }
                                 m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }else if (summonGroups.mutex==18)
             {
                 // Harvest branch (mutex 18) replaces confHero with the first featureHeroId, so
                 // featureHeroId needs at least one entry. Relation, name and the spine display
                 // all come from that hero.
                 confHero = ConfHero.Get(summonGroups.featureHeroId[0]);

                 BgKuangHarvestImage.gameObject.SetActive(true);
                 if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                 {
                     AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                         (assetItem) =>
                         {
                             if (assetItem.Obj != null)
                             {
                                 Sprite iconSprite =
                                     AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,mImageFrameName);
                                 if (iconSprite != null)
                                 {
                                     BgKuangHarvestImage.sprite =iconSprite;
                                 }

                                 m_needUnload.AddUnloadSprite(mImageFrameIconType);
                             }
                         });
                 }
                 StartHarvestObj.SetActive(true);
                
                 Image_HarvestBg.gameObject.SetActive(true);
                 if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                 {
                     AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                         (assetItem) =>
                         {
                             if (assetItem.Obj != null)
                             {
                                 Sprite iconSprite =
                                     AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                         mImageBgName);
                                 if (iconSprite != null)
                                 {
                                     Image_HarvestBg.sprite = iconSprite;
                                 }
                                 m_needUnload.AddUnloadSprite(mImageBgIconType);
                             }
                         });
                 }
                 
                 // Harvest swaps the default black frame for its own and shows the side caption
                 // localized from recommendDescCaption.
                 Image_BlackFrame.gameObject.SetActive(false);
                 Image_BlackFrame_Harvest.gameObject.SetActive(true);
                 Text_SideDes.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendDescCaption);
                 Image_SideDesBg.gameObject.SetActive(true);
             }else if (summonGroups.mutex==19)
            {
                // Troop branch (mutex 19). It reuses the tavern background, hides the relation
                // badge, fills the default frame with its star row, and shows the troop emblem
                // instead of any hero.
                Image_TavernBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType, (assetItem) =>
                    {
                        if (assetItem.Obj != null)
                        {
                            Sprite iconSprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType, mImageBgName);
                            if (iconSprite != null)
                            {
                                Image_TavernBg.sprite = iconSprite;
                            }

                            m_needUnload.AddUnloadSprite(mImageBgIconType);
                        }
                    });
                }
                
                RalutionImage.gameObject.SetActive(false);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                BgKuangImage.gameObject.SetActive(true);
                
                StarObj.SetActive(true);
                Image_FiveStarTroopIcon.gameObject.SetActive(true);
                // Hiding HeroBodyMask removes both the spine area and Image_body for this branch.
                Image_body.gameObject.transform.parent.gameObject.SetActive(false);
            }else if (summonGroups.mutex==21)
            {
                // Wilderness branch (mutex 21). Its title step reuses relation 2's lower title and
                // both gradients.
                BgKuangWildernessImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangWildernessImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarWildernessObj.SetActive(true);
                
                Image_WildernessBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_WildernessBg.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }else if (summonGroups.mutex==22)
            {
                // Anniversary branch (mutex 22). It has no special title step, so its titles
                // follow the hero's relation.
                BgKuangAnniversaryImage.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangAnniversaryImage.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }
                StarAnniversaryObj.SetActive(true);
                
                Image_AnniversaryBg.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(mImageBgIconType) && !string.IsNullOrEmpty(mImageBgName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageBgIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageBgIconType,
                                        mImageBgName);
                                if (iconSprite != null)
                                {
                                    Image_AnniversaryBg.sprite = iconSprite;
                                }
                                m_needUnload.AddUnloadSprite(mImageBgIconType);
                            }
                        });
                }
            }
            else
            {
                // Fallback for every mutex not listed above, including unknown values. It uses the
                // default frame and star row, with the hero taken from the first featureHeroId,
                // which must not be empty.
                confHero = ConfHero.Get(summonGroups.featureHeroId[0]);
                
                if (!string.IsNullOrEmpty(mImageFrameIconType) && !string.IsNullOrEmpty(mImageFrameName))
                {
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(mImageFrameIconType,
                        (assetItem) =>
                        {
                            if (assetItem.Obj != null)
                            {
                                Sprite iconSprite =
                                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(mImageFrameIconType,
                                        mImageFrameName);
                                if (iconSprite != null)
                                {
                                    BgKuangImage.sprite = iconSprite;
                                }

                                m_needUnload.AddUnloadSprite(mImageFrameIconType);
                            }
                        });
                }

                BgKuangImage.gameObject.SetActive(true);
                StarObj.SetActive(true);
            }

             // The name widgets are shown for all mutexes and hidden again below only for mutex
             // 19.
             NameText.gameObject.SetActive(true);
             NameTextBg.gameObject.SetActive(true);
             
            // relation drives the tints, the badge and the titles. It comes from the artifact for
            // mutex 6, is fixed at 5 for mutex 19, and otherwise comes from confHero, so confHero
            // must resolve for every other mutex.
            int relation = 0;
            if (summonGroups.mutex == 6)
            {
                relation = confArtifacts.relation;
                NameText.text = LanguageManager.Instance.GetLanguageText(confArtifacts.name);
            }
            else if (summonGroups.mutex==19)
            {
                relation = 5;
                NameText.gameObject.SetActive(false);
                NameTextBg.gameObject.SetActive(false);
            }
            else
            {
                relation = confHero.relation;
                NameText.text = LanguageManager.Instance.GetLanguageText(confHero.name);
            }

            // The card is tinted from parsed HTML color strings. For example, a cardFrameColor of
            // "#ff0000" gives Image_Bg2 opaque red and Image_Bg22 the same red at alpha 80/255,
            // about 0.31. ConfRelation must have an entry for the relation, including 5 for mutex
            // 19.
            ColorUtility.TryParseHtmlString(ConfRelation.Get(relation).cardFrameColor, out colorCardFrame);
            //Image_Bg2
            Image_Bg2.color = colorCardFrame;  
           //Image_Bg22
            Image_Bg22.color = new Color(colorCardFrame.r,colorCardFrame.g,colorCardFrame.b ,80f/255);
            // cardBgColor reuses the same field. Image_Bg1 gets it at full strength and Image_Bg12
            // at alpha 100/255, about 0.39.
            ColorUtility.TryParseHtmlString(ConfRelation.Get(relation).cardBgColor, out colorCardFrame);
            //Image_Bg1
            Image_Bg1.color = colorCardFrame; 
            //Image_Bg12
            Image_Bg12.color = new Color(colorCardFrame.r,colorCardFrame.g,colorCardFrame.b ,100f/255);
            
            // The badge sprite is read synchronously by name, so relation 3 asks for "3_1"; unlike
            // the themed sprites, no load call comes before it.
            RalutionImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AscensionImage, $"{relation}_1");
            m_needUnload.AddUnloadSprite(IconType.AscensionImage);

            
            // A previous hero object, if one is held, goes back to the pool, is parented under
            // PoolManager without keeping its world position, and is set active there.
            if (heroBodyObj)
            {
                PoolInstantiater.UnSpawn(true, heroBodyObj);
                heroBodyObj.transform.SetParent(PoolManager.SingleTon().transform, false);
                heroBodyObj.SetActive(true);
            }
            
            // Mutex 6 shows the artifact's small icon at once, then requests the spine asset named
            // by confArtifacts.icon. LoadAssetCallback replaces the icon with that texture if the
            // name still matches when the reply arrives.
            if (summonGroups.mutex == 6)
            {
                Image_body.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TreasureIcon, confArtifacts.smallIcon);
                m_needUnload.AddUnloadSprite(IconType.TreasureIcon);
                 loadResName = confArtifacts.icon;
                 
                 AssetItemManager_ArtifactSpine.Instance.LoadOneAssetItemAsync(loadResName, LoadAssetCallback);
                 // recommendDesc is a format string whose {0} becomes the localized artifact name.
                 DescText.text = string.Format(LanguageManager.Instance.GetLanguageText(summonGroups.recommendDesc), LanguageManager.Instance.GetLanguageText(confArtifacts.name));
            }
            
            // Mutex 19 shows no hero. Every other mutex, 6 included, takes the else branch and
            // builds the spine display from confHero.
            if (summonGroups.mutex == 19)
            {
                // The sprite name is held in a local that the callback captures, so the callback
                // uses the value read during this open.
                string recommendTroop = summonGroups.atlantisTitleBg;
                // This loads the Summon icon group, but the sprite is read from the Atlantis icon
                // type and Atlantis is the type recorded for unloading.
                AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync("Summon",
                    (assetItem) =>
                    {
                        if (assetItem.Obj != null)
                        {
                            Sprite iconSprite =
                                AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Atlantis, recommendTroop);
                            if (iconSprite != null)
                            {
                                Image_FiveStarTroopIcon.sprite =iconSprite;
                                // SetNativeSize makes the emblem's rect match the sprite's own
                                // pixel size.
                                Image_FiveStarTroopIcon.SetNativeSize();
                            }
                            m_needUnload.AddUnloadSprite(IconType.Atlantis);
                        }
                    });
                // string.Format with no arguments still parses braces, so this text must not
                // contain placeholders such as {0}; doubled braces come out as single ones.
                DescText.text = string.Format(LanguageManager.Instance.GetLanguageText(summonGroups.recommendDesc));
            }
            else
            {
                // The callback sets the skeleton's freeze flag to false, which lets the spine
                // animate.
                heroDisplayHandlePool.SetData(confHero, () =>
                {
                    heroDisplayHandlePool.skeletonGraphic.freeze = false;
                });
                RectTransform ImageBeanTemp = HeroBodyPos.GetComponent<RectTransform>();
                // Per-hero layout with a uniform scale by cardSize and a position from PosX/PosY.
                // For example, a cardSize of 1.2 draws the body 20% larger at the configured
                // offset.
                ImageBeanTemp.localScale = new Vector3(confHero.cardSize, confHero.cardSize, confHero.cardSize);
                ImageBeanTemp.anchoredPosition = new Vector2(confHero.PosX, confHero.PosY);
                // recommendDesc receives the localized hero name as {0}.
                DescText.text = string.Format(LanguageManager.Instance.GetLanguageText(summonGroups.recommendDesc),LanguageManager.Instance.GetLanguageText(confHero.name));
            }
            
            // Title step. Mutexes 17, 18, 19 and 21 have fixed title styles and return early;
            // every other mutex falls through to the relation switch. Each fixed style first hides
            // all six lower titles and then shows one, or none.
            if (summonGroups.mutex==17)
            {
                TitleUpText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                TitleDi1Text.gameObject.SetActive(false);
                TitleDi2Text.gameObject.SetActive(false);
                TitleDi3Text.gameObject.SetActive(false);
                TitleDi4Text.gameObject.SetActive(false);
                TitleDi5Text.gameObject.SetActive(false);
                TitleDiHarvestText.gameObject.SetActive(false);
                
                UnityEngine.Color colorFrom = Color.white;
                UnityEngine.Color colorTo = Color.white;

                // Mutex 17 uses the same lower title and both gradient pairs as relation 1 below.
                TitleDi1Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                ColorUtility.TryParseHtmlString("#fec0c0", out colorFrom);
                ColorUtility.TryParseHtmlString( "#912424", out colorTo);
                // VertexGradient takes top-left, top-right, bottom-left and bottom-right colors,
                // so this gives a vertical gradient from colorFrom at the top to colorTo at the
                // bottom.
                TitleDi1Text.colorGradient =
                    new VertexGradient(colorFrom, colorFrom,
                        colorTo, colorTo);
                TitleDi1Text.gameObject.SetActive(true);
                
                Color colorFrom2 = Color.white;
                Color colorTo2 = Color.white;
                ColorUtility.TryParseHtmlString("#ff6b6b", out colorFrom2);
                ColorUtility.TryParseHtmlString( "#f43131", out colorTo2);
                TitleUpText.colorGradient =
                new VertexGradient(colorFrom2, colorFrom2,
                    colorTo2, colorTo2);
                
                // Returning here skips the relation switch, so the hero's relation has no effect
                // on the titles for mutex 17.
                return;
            }
            
            // Harvest uses its own lower title with the same color at top and bottom, so that
            // gradient is flat; the upper title gets a pair of its own.
            if (summonGroups.mutex==18)
            {
                TitleUpText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                TitleDi1Text.gameObject.SetActive(false);
                TitleDi2Text.gameObject.SetActive(false);
                TitleDi3Text.gameObject.SetActive(false);
                TitleDi4Text.gameObject.SetActive(false);
                TitleDi5Text.gameObject.SetActive(false);
                TitleDiHarvestText.gameObject.SetActive(false);
                
                UnityEngine.Color colorFrom = Color.white;
                UnityEngine.Color colorTo = Color.white;

                TitleDiHarvestText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                ColorUtility.TryParseHtmlString("#565986", out colorFrom);
                ColorUtility.TryParseHtmlString( "#565986", out colorTo);
                TitleDiHarvestText.colorGradient =
                    new VertexGradient(colorFrom, colorFrom,
                        colorTo, colorTo);
                TitleDiHarvestText.gameObject.SetActive(true);
                
                Color colorFrom2 = Color.white;
                Color colorTo2 = Color.white;
                ColorUtility.TryParseHtmlString("#95ddff", out colorFrom2);
                ColorUtility.TryParseHtmlString("#ffffff", out colorTo2);
                TitleUpText.colorGradient =
                    new VertexGradient(colorFrom2, colorFrom2,
                        colorTo2, colorTo2);
                
                return;
            }
            
            // For mutex 19 the upper gradient is set before the lower title, and both color pairs
            // match relation 5 below, since hex parsing ignores letter case.
            if (summonGroups.mutex==19)
            {
                TitleUpText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                TitleDi1Text.gameObject.SetActive(false);
                TitleDi2Text.gameObject.SetActive(false);
                TitleDi3Text.gameObject.SetActive(false);
                TitleDi4Text.gameObject.SetActive(false);
                TitleDi5Text.gameObject.SetActive(false);
                TitleDiHarvestText.gameObject.SetActive(false);

                Color colorFrom = Color.white;
                Color colorTo = Color.white;
                ColorUtility.TryParseHtmlString("#f4da28", out colorFrom);
                ColorUtility.TryParseHtmlString( "#f1b22b", out colorTo);
                TitleUpText.colorGradient =
                    new VertexGradient(colorFrom, colorFrom,
                        colorTo, colorTo);

                Color colorFrom2 = Color.white;
                Color colorTo2 = Color.white;

                TitleDi5Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                ColorUtility.TryParseHtmlString("#FFFEB6", out colorFrom2);
                ColorUtility.TryParseHtmlString("#FFE688", out colorTo2);
                TitleDi5Text.colorGradient = new VertexGradient(colorFrom2, colorFrom2,
                    colorTo2, colorTo2);
                TitleDi5Text.gameObject.SetActive(true);
                
                return;
            }
            
            // Mutex 21 reuses relation 2's lower title and both gradient pairs.
            if (summonGroups.mutex==21)
            {
                TitleUpText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                TitleDi1Text.gameObject.SetActive(false);
                TitleDi2Text.gameObject.SetActive(false);
                TitleDi3Text.gameObject.SetActive(false);
                TitleDi4Text.gameObject.SetActive(false);
                TitleDi5Text.gameObject.SetActive(false);
                TitleDiHarvestText.gameObject.SetActive(false);
                UnityEngine.Color colorFrom = Color.white;
                UnityEngine.Color colorTo = Color.white;

                TitleDi2Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                ColorUtility.TryParseHtmlString("#d8ffb6", out colorFrom);
                ColorUtility.TryParseHtmlString( "#1d5208", out colorTo);
                TitleDi2Text.colorGradient =
                    new VertexGradient(colorFrom, colorFrom,
                        colorTo, colorTo);
                TitleDi2Text.gameObject.SetActive(true);
                
                Color colorFrom2 = Color.white;
                Color colorTo2 = Color.white;
                ColorUtility.TryParseHtmlString("#65ff47", out colorFrom2);
                ColorUtility.TryParseHtmlString( "#3fb017", out colorTo2);
                TitleUpText.colorGradient =
                    new VertexGradient(colorFrom2, colorFrom2,
                        colorTo2, colorTo2);
                return;
            }

            // Relation path. The upper title gets recommendTitle, the first switch picks one of
            // five lower titles, and the second switch sets the upper gradient.
            TitleUpText.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
            
            TitleDi1Text.gameObject.SetActive(false);
            TitleDi2Text.gameObject.SetActive(false);
            TitleDi3Text.gameObject.SetActive(false);
            TitleDi4Text.gameObject.SetActive(false);
            TitleDi5Text.gameObject.SetActive(false);
            TitleDiHarvestText.gameObject.SetActive(false);
            
            // Colors start white, so a relation outside 1 to 5 matches no case, leaves every lower
            // title hidden, and gives the upper title a plain white gradient.
            UnityEngine.Color color1 = Color.white;
            UnityEngine.Color color2=Color.white;
            // For example, relation 3 shows TitleDi3Text with its gradient, and the second switch
            // then gives TitleUpText the relation 3 pair.
            switch (relation)
            {
                case 1:
                    TitleDi1Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                    ColorUtility.TryParseHtmlString("#fec0c0", out color1);
                    ColorUtility.TryParseHtmlString( "#912424", out color2);
                    TitleDi1Text.colorGradient =
                        new VertexGradient(color1, color1,
                            color2, color2);
                    TitleDi1Text.gameObject.SetActive(true);
                    break;
                case 2:
                    TitleDi2Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                    ColorUtility.TryParseHtmlString("#d8ffb6", out color1);
                    ColorUtility.TryParseHtmlString( "#1d5208", out color2);
                    TitleDi2Text.colorGradient =
                        new VertexGradient(color1, color1,
                            color2, color2);
                    TitleDi2Text.gameObject.SetActive(true);
                    break;
                case 3:
                    TitleDi3Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                    ColorUtility.TryParseHtmlString("#b6f0ff", out color1);
                    ColorUtility.TryParseHtmlString( "#113e91", out color2);
                    TitleDi3Text.colorGradient =
                        new VertexGradient(color1, color1,
                            color2, color2);
                    TitleDi3Text.gameObject.SetActive(true);
                    break;
                case 4:
                    TitleDi4Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                    ColorUtility.TryParseHtmlString("#f8a9ff", out color1);
                    ColorUtility.TryParseHtmlString( "#7a1191", out color2);
                    TitleDi4Text.colorGradient =
                        new VertexGradient(color1, color1,
                            color2, color2);
                    TitleDi4Text.gameObject.SetActive(true);
                    break;
                case 5:
                    TitleDi5Text.text = LanguageManager.Instance.GetLanguageText(summonGroups.recommendTitle);
                    ColorUtility.TryParseHtmlString("#FFFEB6", out color1);
                    ColorUtility.TryParseHtmlString( "#FFE688", out color2);
                    TitleDi5Text.colorGradient =
                        new VertexGradient(color1, color1,
                            color2, color2);
                    TitleDi5Text.gameObject.SetActive(true);
                    break;
            }
            // Upper title colors are chosen separately from the lower ones but by the same
            // relation, so both always describe one relation.
            UnityEngine.Color startColor = Color.white;
            UnityEngine.Color endColor = Color.white;
            switch (relation)
            {
                case 1:                    
                    ColorUtility.TryParseHtmlString( "#ff6b6b", out startColor);
                    ColorUtility.TryParseHtmlString( "#f43131", out endColor);
                    break;
                case 2:
                    ColorUtility.TryParseHtmlString("#65ff47", out startColor);
                    ColorUtility.TryParseHtmlString( "#3fb017", out endColor);
                    break;
                case 3:
                    ColorUtility.TryParseHtmlString("#42a8ff", out startColor);
                    ColorUtility.TryParseHtmlString( "#1f6dee", out endColor);
                    break;
                case 4:
                    ColorUtility.TryParseHtmlString("#ea5eff", out startColor);
                    ColorUtility.TryParseHtmlString( "#b924ff", out endColor);
                    break;
                case 5:
                    ColorUtility.TryParseHtmlString("#F4DA28", out startColor);
                    ColorUtility.TryParseHtmlString( "#F1B22B", out endColor);
                    break;
            }
            TitleUpText.colorGradient =
                new VertexGradient(startColor, startColor,
                    endColor, endColor);

        }

        /// <summary>
        /// Finishes the mutex 6 artifact load. It acts only on a loaded item whose FileName equals
        /// the current loadResName, so a reply to an older request is ignored. It raises the item's
        /// reference count, fetches the Texture2D stored under AssetType.IconAtlasBegin with the
        /// same name, turns it into a sprite for Image_body, and records the texture for unloading.
        /// </summary>
        private void LoadAssetCallback(LoadAssetItem assetItem)
        {
            if (assetItem != null && assetItem.Obj != null && loadResName == assetItem.FileName)
            {
                ItemBase itemBase =  assetItem.Item;
                itemBase.increaseReferenceCount();
                Texture2D tex_atlas =
                    AssetManager.Instance.GetAssetItem<Texture2D>(AssetType.IconAtlasBegin, loadResName);
                Image_body.sprite = UnityUtil.Texture2DToSprite(tex_atlas);
                m_needUnload.AddUnloadAssetItem(tex_atlas);
            }
        }
        /// <summary>
        /// Runs the base teardown, asks MessageQueueManager to check its queue for this window's
        /// Id, destroys the spine display and disposes the window. The pool reference is nulled
        /// after DestroySpine, so a second call skips the destroy.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            if(heroDisplayHandlePool!=null)
            {
                heroDisplayHandlePool.DestroySpine();
                heroDisplayHandlePool=null;
            }
            this.Dispose();
        }
    }
}
