/*
 * Wraps one troop card prefab. The wrapper binds the card's child widgets by name through a
 * MonoSkin, fills them from a TroopData, and reacts to taps on the card or on its info button. It
 * stores itself in the skin's bindData, so GetByComponent returns the same wrapper for a reused
 * object. InitUI can run many times on one card; each call first releases the sprites recorded by
 * the previous call, then loads and records new ones. The open type given to InitUI decides
 * whether a tap calls back the owner, opens the troop info window, or does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.ComponentModel;

namespace Hot_Project
{
    public class EditTeamTroopsItem
    {
        /// <summary>
        /// Callback given to InitUI; it is invoked with the troop only when the card was opened as
        /// OpenType_Point.
        /// </summary>
        private Action<TroopData> action;

        public GameObject Image_NoTouch;
        [AutoWired]
        public GameButton GameButton_Bg;
        [AutoWired]
        public Image Image_TroopsIcon;
        [AutoWired]
        public Image Image_Fram;
        [AutoWired]
        public RectTransform Image_Star1;
        [AutoWired]
        public RectTransform Image_Star2;
        [AutoWired]
        public RectTransform Image_Star3;
        [AutoWired]
        public RectTransform Image_Star4;
        [AutoWired]
        public RectTransform Image_Star5;
        [AutoWired]
        public TextMeshProUGUI Text_Level;
        [AutoWired]
        public Image troopBgImg;
        [AutoWired]
        public Image Image_Professional;
        [AutoWired]
        public GameObject Rect_Light;
        [AutoWired]
        public GameButton GameButton_Info;
        [AutoWired]
        public Image Image_BalanceIcon; // 兵种克制

        [AutoWired]
        public Image Image_Evolution;

        [AutoWired]
        public TextMeshProUGUI Text_EvolutionLevel;

        [AutoWired]
        public Image Image_MainClass;

        [AutoWired]
        public Image Image_MinorClass;



        public TroopData troopData;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Mode from the last InitUI call; both click handlers read it to decide what a tap does.
        /// </summary>
        private OpenTroopItemType openTroopItemType;
        public int troopID;

        public Transform[] Rect_Stars;
        /// <summary>
        /// Each InitUI call releases what this table recorded and then replaces it with a fresh
        /// one.
        /// </summary>
        public RecordUnloadAssetsTable m_needUnload = new RecordUnloadAssetsTable(); // 需要回收的记录表
        /// <summary>
        /// Team id from InitUI; it is passed on to the troop info window and decides whether the
        /// balance icon shows.
        /// </summary>
        private int CurteamID;

        /// <summary>
        /// Leaves every widget unset, so SetMonoSkin must run before InitUI or the click handlers
        /// are used.
        /// </summary>
        public EditTeamTroopsItem()
        {
        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise the wrapper stays unbound.
        /// </summary>
        public EditTeamTroopsItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public EditTeamTroopsItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing the wrapper on the skin is what lets GetByComponent find it again later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Image_NoTouch = monoSkin.GetGameObject("Image_NoTouch");
            GameButton_Bg = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Bg");
            Image_TroopsIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_TroopsIcon");
            Image_Fram = monoSkin.GetComponentInMonoSkin<Image>("Image_Fram");

            Image_Star1 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star1");
            Image_Star2 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star2");
            Image_Star3 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star3");
            Image_Star4 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star4");
            Image_Star5 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star5");

            Text_Level = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Level");
            Image_Professional = monoSkin.GetComponentInMonoSkin<Image>("Image_Professional");
            Rect_Light = monoSkin.GetGameObject("Rect_Light");

            GameButton_Info = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Info");

            Image_BalanceIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_BalanceIcon");

            Image_Evolution = monoSkin.GetComponentInMonoSkin<Image>("Image_Evolution");
            Text_EvolutionLevel = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_EvolutionLevel");
            Image_MainClass = monoSkin.GetComponentInMonoSkin<Image>("Image_MainClass");
            Image_MinorClass = monoSkin.GetComponentInMonoSkin<Image>("Image_MinorClass");
            // Runs after every widget is looked up, because it reads the star images and both
            // buttons.
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Rect_Stars = new Transform[] { Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5 };
            // Background taps go through onHandleClick, which depends on the open type; the info
            // button goes straight to showInfo.
            GameButton_Bg.onEnableClick.AddListener(onHandleClick);
            GameButton_Info.onEnableClick.AddListener(showInfo);
        }

        public static EditTeamTroopsItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            // Reuses the wrapper already bound to this skin; any other bindData, or none, leads to
            // a new wrapper that binds and replaces it.
            if (monoSkin != null && monoSkin.bindData is EditTeamTroopsItem)
            {
                return (monoSkin.bindData as EditTeamTroopsItem);
            }
            else
            {
                return new EditTeamTroopsItem(monoSkin);
            }
        }

        public static EditTeamTroopsItem GetEditTeamTroopsItem(GameObject parent, string prefabName = "Window_EditTeam/EditTeamTroopsItem")
        {
            // Loads the prefab by its UI path, adds an instance under parent and binds a new
            // wrapper to it; by default this is the edit-team troop card.
            var res = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath(prefabName));
            return new EditTeamTroopsItem(UGUIHelper.AddChild(parent, res, true));
        }
        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(m_needUnload);
        }
        private void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(m_needUnload);
            m_needUnload = null;
        }
        [Description("兵种框")]
        public void InitUI(TroopData data, OpenTroopItemType type, int position = 0, Action<TroopData> action = null, int CurteamID = 0)
        {
            // Sprites from the previous binding of this reused card are released before new ones load.
            ReplaceAssetManager.UnloadAll(m_needUnload);
            m_needUnload = new RecordUnloadAssetsTable();
            openTroopItemType = type;
            troopID = data.ID;
            troopData = data;
            this.action = action;
            this.CurteamID = CurteamID;
            // The highlight needs both point mode and a position equal to the model's
            // OperatePosition; e.g. position 3 lights only while OperatePosition is 3.
            SetItemBright(type == OpenTroopItemType.OpenType_Point && position == Singleton<EditTeamNewModel>.Instance.OperatePosition);
            // Cards opened with OpenType_None show the blocking overlay, and onHandleClick ignores
            // their taps.
            Image_NoTouch.SetActive(type == OpenTroopItemType.OpenType_None);
            GameButton_Info.gameObject.SetActive(true);

            Image_TroopsIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.troopsIcon, data.ConfTroops.card);
            // The frame comes from the troop's relation config, so troops with the same relation
            // get the same frame.
            Image_Fram.sprite = ReplaceAssetManager.LoadSprite(IconType.troopsIcon, ConfRelation.Get(data.ConfTroops.relation).troopFrameImage);
            Image_Professional.sprite = ReplaceAssetManager.LoadSprite(IconType.propertyIcon, data.ConfTroops.typeIcon);
            Text_Level.text = data.Level.ToString();

            // 进化
            if (troopData.ConfTroops.star >= 5)
            {
                // Evolution level and class icons show only for troops of five stars or more;
                // below that all three are hidden.
                Image_Evolution.gameObject.SetActive(true);
                Text_EvolutionLevel.text = troopData.GradeLevel.ToString();

                // 职业
                var mainConf = ConfClass.Get(troopData.ConfTroops.mainHeroClass);
                if (mainConf != null)
                {
                    // Class icons come from a different icon manager and are not recorded in
                    // m_needUnload.
                    Image_MainClass.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ClassIcon, mainConf.icon);
                    Image_MainClass.gameObject.SetActive(true);
                }

                var minorConf = ConfClass.Get(troopData.ConfTroops.minorHeroClass);
                if (minorConf != null)
                {
                    Image_MinorClass.gameObject.SetActive(true);
                    Image_MinorClass.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ClassIcon, minorConf.icon);
                }
            }
            else
            {
                Image_Evolution.gameObject.SetActive(false);
                Image_MainClass.gameObject.SetActive(false);
                Image_MinorClass.gameObject.SetActive(false);
            }

            // One record for each sprite loaded above: two troop icons, for the card and the
            // frame, and one property icon.
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.troopsIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.troopsIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.propertyIcon);
            // Star i shows when the star count exceeds i, so a three-star troop shows Star1 to
            // Star3 and hides the rest.
            for (int i = 0; i < Rect_Stars.Length; i++)
            {
                Rect_Stars[i].gameObject.SetActive(data.ConfTroops.star > i);
            }
            if (troopData.ConfTroops.sn == 22101)
            {
                // For this one troop config the card is registered with the guide manager, so a
                // guide step can point at it.
                Singleton<GuideManager>.Instance.Add(1052002, gameObject.GetComponent<RectTransform>());
            }

            // The balance icon is touched only when the skin provides one.
            if (Image_BalanceIcon != null)
            {
                if (CurteamID == 1201 || CurteamID == 1301)  // 演武阵容显示克制图标
                {
                    Image_BalanceIcon.gameObject.SetActive(true);
                }
                else
                {
                    Image_BalanceIcon.gameObject.SetActive(false);
                }
            }
        }

        void onHandleClick()
        {
            // Only point and info modes react; a tap in any other mode does nothing.
            if (openTroopItemType == OpenTroopItemType.OpenType_Point)
            {
                // Dispatches through EventHelper with the troop bound by the most recent InitUI
                // call.
                EventHelper.Instance.Do<TroopData>(action, troopData);
            }
            else if (openTroopItemType == OpenTroopItemType.OpenType_Info)
            {
                showInfo();
            }

        }

        void showInfo()
        {
            // Info stays closed while a guide runs, both for the info button and for taps in info
            // mode.
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                return;
            }

            // Info mode opens the read-only view; any other mode, point mode included, opens the
            // change view.
            OpenTroopInfoType openInfoType = openTroopItemType == OpenTroopItemType.OpenType_Info ? OpenTroopInfoType.OpenInfoType_LookInfo : OpenTroopInfoType.OpenInfoType_Change;
            WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param { TroopData = troopData, OpenTroopInfoType = openInfoType, CurteamID = CurteamID });
        }

        public void SetItemBright(bool isShow)
        {
            // Used by InitUI and by outside callers to light or clear the selection glow.
            Rect_Light.SetActive(isShow);
        }
    }
}
