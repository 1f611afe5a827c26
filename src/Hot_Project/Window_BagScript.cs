/*
 * Runs a full-screen bag window with four top pages. Advance (troops and artifacts), Materials and
 * General each have two sub-tabs, and Battle Items is a single list. Each tab handler filters
 * ItemModel, TroopModel or ArtifactModel data into a list, sorts it and feeds it to one recycled
 * ScrollViewLoop, whose update callback fills each cell by index. OnInit binds the child objects
 * once. OnData registers red dots, model events and notifications and then opens a page. OnClose
 * undoes those registrations in the matching order and clears the new-item state. Red dot counts
 * are worked out from the models in setRedPoint and published to RedDotManager under numeric ids
 * that are shared with other windows.
 */
namespace Hot_Project
{
    using msg;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The window's UI references are found once in bindingData, and every handler below assumes
    /// they are set. The list contents and the page state are rebuilt every time the window opens.
    /// </summary>
    public class Window_BagScript : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Toggle Toggle_Advance;
        private Toggle Toggle_Troops;
        private Toggle Toggle_Artifacts;
        private Toggle Toggle_BattleItems;
        private Toggle Toggle_Materials;
        private Toggle Toggle_Ascension;
        private Toggle Toggle_Crafting;
        private Toggle Toggle_General;
        private Toggle Toggle_Utility;
        private Toggle Toggle_Emblems;
        private ScrollViewLoop Rect_Item;
        private TextMeshProUGUI Text_Null;
        private TextMeshProUGUI Text_NullTroop;
        private TextMeshProUGUI Text_NullArtifact;
        private GameButton GameButton_Equip;
        private GameButton GameButton_Craft;
        private GameButton GameButton_GetMore;
        private GameObject Toggle_Group_Advance;
        private GameObject Toggle_Group_Materials;
        private GameObject Toggle_Group_General;
        private GameObject Rect_Bottom;
        private GameObject Image_Black1;
        private GameObject Image_Black2;
        private GameObject Image_Black3;
        private GameObject Image_Black4;
        /// <summary>
        /// Top page currently shown. refreshItem, refreshTroop and onHandleClickGetMore read it to
        /// decide what the current cells hold.
        /// </summary>
        private BagPage bagPage;
        /// <summary>
        /// The sub-tab last chosen on each page. When the parent page is selected again, it reopens
        /// on this sub-tab instead of a fixed one.
        /// </summary>
        private AdvanceType advanceType;
        private MaterialsType materialsType;
        private GeneralType generalType;
        /// <summary>
        /// Only assigned in initData, when the window is opened with a Param.
        /// </summary>
        private Param param;
        private TroopsItemForBagScript troopsItemForBagScript;
        private ItemForBagScript itemForBagScript;
        private RectTransform Rect_ItemTra;
        private RectTransform Rect_ItemContentTra;
        private ArtifactItemForBagScript artifactItemForBagScript;
        /// <summary>
        /// Backing lists for the scroll view. The update callbacks index into whichever list the
        /// last init call set up, so the list must not be replaced without rebuilding the view.
        /// </summary>
        private List<ItemData> itemDatas = new List<ItemData>();
        private List<TroopData> troopDatas = new List<TroopData>();
        private List<ArtifactData> artifactDatas = new List<ArtifactData>();
        private RedDot AdvanceRedDot;
        private RedDot TroopRedDot;
        private RedDot ArtifactsRedDot;
        private RedDot BattleItemRedDot;
        private RedDot MaterialasRedDot;
        private RedDot AscensionRedDot;
        private RedDot CraftingRedDot;
        private RedDot GeneralRedDot;
        private RedDot UtilityRedDot;
        private RedDot EmblemsRedDot;
        /// <summary>
        /// Per-tab counts of new entries, rebuilt from zero on every setRedPoint call. The parent
        /// counts are the sums of their two sub-tab counts.
        /// </summary>
        private int advanceRedDot;
        private int troopRedDot;
        private int artifactRedDot;
        private int battleItemRedDot;
        private int materialasRedDot;
        private int ascensionRedDot;
        private int craftingRedDot;
        private int generalRedDot;
        private int utilityRedDot;
        private int emblemsRedDot;
        /// <summary>
        /// Re-entry guard for OnItemBeyondEndTime.
        /// </summary>
        private bool isExecuteRefreshBagItem;

        protected override bool IsFullScreen=>true;

        /// <summary>
        /// bindingData has to run before OnData, because every subscription and toggle handler
        /// there dereferences the fields it fills.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            bindingData();
        }

        /// <summary>
        /// The registrations below are all undone in OnClose, so each open adds exactly one
        /// listener per event. initData comes last so that the toggles it switches on already have
        /// their handlers attached.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            itemDatas.Clear();
            // Each RedDot is registered under the same id that setRedPoint later writes its count
            // to, and OnClose removes the same id and RedDot pair.
            Singleton<RedDotManager>.Instance.AddPoint(211, AdvanceRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(202, TroopRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(212, ArtifactsRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(203, BattleItemRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(204, MaterialasRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(2041, AscensionRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(2042, CraftingRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(205, GeneralRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(206, UtilityRedDot);
            Singleton<RedDotManager>.Instance.AddPoint(207, EmblemsRedDot);
            TroopModel.Instance.OnUpdate += refreshTroop;
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Equip.onEnableClick.AddListener(showEditteam);
            GameButton_GetMore.onEnableClick.AddListener(onHandleClickGetMore);
            ItemModel.Instance.OnUpdate += refreshItem;
            NotificationManager.Instance.Add("ApplicationCMD_SCItemChange", OnSCItemChange);
            NotificationManager.Instance.Add("ApplicationCMD_SCUseItemResChange", OnUseItemResChange);
            NotificationManager.Instance.Add("ApplicationCMD_BagItemRefresh", RefreshBagItem);
            NotificationManager.Instance.Add("ApplicationCMD_OnSCEquipmentUpdate", OnSCEquipmentUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_BagItemByondEndTime", OnItemBeyondEndTime);

            // onValueChanged fires for both on and off, so each lambda acts only on the on
            // transition. Turning a tab off runs no code.
            Toggle_Advance.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Advance();
            });
            Toggle_Troops.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Troops();
            });
            Toggle_Artifacts.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Artifacts();
            });
            Toggle_BattleItems.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_BattleItems();
            });
            Toggle_Materials.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Materials();
            });
            Toggle_Ascension.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Ascension();
            });
            Toggle_Crafting.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Crafting();
            });
            Toggle_General.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_General();
            });
            Toggle_Utility.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Utility();
            });
            Toggle_Emblems.onValueChanged.AddListener(isOn =>
            {
                if (isOn) onHandleToggle_Emblems();
            });

            initData();
        }

        /// <summary>
        /// The title is localized and uppercased on every open, so a language change is picked up
        /// the next time the window opens.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            this.Text_Title.text = LanguageManager.Instance.GetLanguageText("UI_Windows_MainUIScript_11").ToUpper();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On drift-screen devices, the helper component is added to ViewRoot the first time
            // and reused after that, then updated on each open.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = this.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = this.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }

                helper.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // clearRedPoint runs first, so the new-item state the player has just seen is cleared
            // before the red dot ids are unregistered below.
            clearRedPoint();
            // The toggle listeners are removed before the isOn resets below. Otherwise each reset
            // would run its tab handler and rebuild lists while the window closes.
            Toggle_Advance.onValueChanged.RemoveAllListeners();
            Toggle_Troops.onValueChanged.RemoveAllListeners();
            Toggle_Artifacts.onValueChanged.RemoveAllListeners();
            Toggle_Materials.onValueChanged.RemoveAllListeners();
            Toggle_BattleItems.onValueChanged.RemoveAllListeners();
            Toggle_Ascension.onValueChanged.RemoveAllListeners();
            Toggle_Crafting.onValueChanged.RemoveAllListeners();
            Toggle_General.onValueChanged.RemoveAllListeners();
            Toggle_Utility.onValueChanged.RemoveAllListeners();
            Toggle_Emblems.onValueChanged.RemoveAllListeners();

            this.GameButton_Equip.onEnableClick.RemoveListener(showEditteam);
            this.GameButton_GetMore.onEnableClick.RemoveListener(onHandleClickGetMore);
            ItemModel.Instance.OnUpdate -= refreshItem;
            NotificationManager.Instance.Remove("ApplicationCMD_SCItemChange", OnSCItemChange);
            NotificationManager.Instance.Remove("ApplicationCMD_SCUseItemResChange", OnUseItemResChange);
            NotificationManager.Instance.Remove("ApplicationCMD_BagItemRefresh", RefreshBagItem);
            NotificationManager.Instance.Remove("ApplicationCMD_OnSCEquipmentUpdate", OnSCEquipmentUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_BagItemByondEndTime", OnItemBeyondEndTime);

            // Leaving these toggles off means the next open's isOn = true is a real change from
            // false. That makes Unity raise onValueChanged and build the page.
            Toggle_Advance.isOn = false;
            Toggle_Troops.isOn = false;
            Toggle_Artifacts.isOn = false;
            Toggle_Materials.isOn = false;
            Toggle_BattleItems.isOn = false;
            Toggle_Ascension.isOn = false;
            Toggle_Crafting.isOn = false;
            Toggle_General.isOn = false;
            // The close button's listener is added in OnData, so it is removed here. The Craft
            // button's listener is added in bindingData during OnInit and stays for the window's
            // lifetime.
            GameButton_Close.onEnableClick.RemoveListener(closeUI);

            Singleton<RedDotManager>.Instance.RemovePoint(211, AdvanceRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(202, TroopRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(212, ArtifactsRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(203, BattleItemRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(204, MaterialasRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(2041, AscensionRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(2042, CraftingRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(205, GeneralRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(206, UtilityRedDot);
            Singleton<RedDotManager>.Instance.RemovePoint(207, EmblemsRedDot);

            TroopModel.Instance.OnUpdate -= refreshTroop;
        }

        private void closeUI()
        {
            // 1201 is the same id that showThis and the shop callback use to reopen this window
            // with a Window_BagScript.Param.
            WindowManager.HideWindow(1201);
        }

        /// <summary>
        /// Resolves every child by path under the window root. Each RedDot is looked up under its
        /// own toggle's object, and the three empty-state texts are looked up under Rect_Item.
        /// </summary>
        private void bindingData()
        {
            GameButton_Close = this.FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_Title = this.FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            Toggle_Advance = this.FindChildComponent<Toggle>("Rect_Top/Toggle_Group_Top/Viewport/Content/Toggle_Advance");
            AdvanceRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Advance.gameObject);
            Toggle_Troops = this.FindChildComponent<Toggle>("Toggle_Group_Advance/Toggle_Troops");
            TroopRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Troops.gameObject);
            Toggle_Artifacts = this.FindChildComponent<Toggle>("Toggle_Group_Advance/Toggle_Artifacts");
            ArtifactsRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Artifacts.gameObject);
            Toggle_BattleItems = this.FindChildComponent<Toggle>("Rect_Top/Toggle_Group_Top/Viewport/Content/Toggle_BattleItems");
            BattleItemRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_BattleItems.gameObject);
            Toggle_Materials = this.FindChildComponent<Toggle>("Rect_Top/Toggle_Group_Top/Viewport/Content/Toggle_Materials");
            MaterialasRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Materials.gameObject);
            Toggle_Ascension = this.FindChildComponent<Toggle>("Toggle_Group_Materials/Toggle_Ascension");
            AscensionRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Ascension.gameObject);
            Toggle_Crafting = this.FindChildComponent<Toggle>("Toggle_Group_Materials/Toggle_Crafting");
            CraftingRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Crafting.gameObject);
            Toggle_General = this.FindChildComponent<Toggle>("Rect_Top/Toggle_Group_Top/Viewport/Content/Toggle_General");
            GeneralRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_General.gameObject);
            Toggle_Utility = this.FindChildComponent<Toggle>("Toggle_Group_General/Toggle_Utility");
            UtilityRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Utility.gameObject);
            Toggle_Emblems = this.FindChildComponent<Toggle>("Toggle_Group_General/Toggle_Emblems");
            EmblemsRedDot = this.FindChildComponent<RedDot>("RedDotItem", Toggle_Emblems.gameObject);
            Rect_Item = this.FindChildComponent<ScrollViewLoop>("Rect_Item");
            GameButton_Equip = this.FindChildComponent<GameButton>("Rect_Bottom/GameButton_Equip");
            GameButton_Craft = this.FindChildComponent<GameButton>("Rect_Bottom/GameButton_Craft");
            GameButton_GetMore = this.FindChildComponent<GameButton>("Rect_Bottom/GameButton_GetMore");
            Toggle_Group_Advance = this.FindChild("Toggle_Group_Advance");
            Toggle_Group_Materials = this.FindChild("Toggle_Group_Materials");
            Toggle_Group_General = this.FindChild("Toggle_Group_General");
            Rect_Bottom = this.FindChild("Rect_Bottom");
            Text_Null = this.FindChildComponent<TextMeshProUGUI>("Text_Null", Rect_Item.gameObject);
            Text_NullTroop = this.FindChildComponent<TextMeshProUGUI>("Text_NullTroop", Rect_Item.gameObject);
            Text_NullArtifact = this.FindChildComponent<TextMeshProUGUI>("Text_NullArtifact", Rect_Item.gameObject);
            Rect_ItemTra = Rect_Item.GetComponent<RectTransform>();
            // The content RectTransform is kept because initItemList forces a layout rebuild on it
            // while it creates cells.
            Rect_ItemContentTra = Rect_Item.content.GetComponent<RectTransform>();

            Image_Black1 = this.FindChild("Image_Black1");
            Image_Black2 = this.FindChild("Image_Black2");
            Image_Black3 = this.FindChild("Image_Black3");
            Image_Black4 = this.FindChild("Image_Black4");
            this.GameButton_Craft.onEnableClick.AddListener(OnClickCraft);
        }

        private void OnClickCraft()
        {
            // Opens the Workshop building through JumpManager. The Craft button is only shown on
            // the Battle Items page.
            Singleton<JumpManager>.Instance.Jump(eJumpType.Building, new object[] { eBuildingType.Workshop });
        }

        #region Toggle
        /// <summary>
        /// Both sub-toggles are turned off before one is turned back on. Unity's Toggle only raises
        /// onValueChanged when isOn actually changes, so if Troops were still on, setting it on
        /// again would not rebuild the troop list.
        /// </summary>
        private void onHandleToggle_Advance()
        {
            Toggle_Troops.isOn = false;
            Toggle_Artifacts.isOn = false;
            // Pages that show a sub-tab group use a top offset of -415. Battle Items has no
            // sub-group and uses -293. A bottom offset of 187 goes with pages that keep
            // Rect_Bottom visible, and 0 goes with those that hide it.
            Rect_ItemTra.offsetMax = new Vector2(Rect_ItemTra.offsetMax.x, -415f);
            Rect_ItemTra.offsetMin = new Vector2(Rect_ItemTra.offsetMin.x, 187f);

            Toggle_Group_Advance.gameObject.SetActive(true);
            Toggle_Group_Materials.gameObject.SetActive(false);
            Toggle_Group_General.gameObject.SetActive(false);
            bagPage = BagPage.Advance;
            // Reopens the sub-tab recorded in advanceType. Setting its isOn runs
            // onHandleToggle_Troops or onHandleToggle_Artifacts, which build the list.
            if (advanceType == AdvanceType.Troop)
            {
                Toggle_Troops.isOn = true;
            }
            else
            {
                Toggle_Artifacts.isOn = true;
            }

            Rect_Bottom.SetActive(true);
            GameButton_Equip.gameObject.SetActive(true);
            GameButton_GetMore.gameObject.SetActive(true);
            GameButton_Craft.gameObject.SetActive(false);

            // The troop and artifact lists never go through initItemList, so this page sets the
            // dark overlays itself. With bagPage Advance, overlays 1 and 3 are off and overlays 2
            // and 4 are on.
            Image_Black1.SetActive(bagPage == BagPage.BattleItems);
            Image_Black2.SetActive(bagPage == BagPage.Advance || bagPage == BagPage.Materials || bagPage == BagPage.General);
            Image_Black3.SetActive(bagPage != BagPage.Advance && bagPage != BagPage.Materials && bagPage != BagPage.General);
            Image_Black4.SetActive(bagPage == BagPage.Advance || bagPage == BagPage.Materials || bagPage == BagPage.General);
        }

        private void onHandleToggle_Troops()
        {
            // itemDatas is cleared even though the troop list uses troopDatas. This leaves no
            // stale item data behind when the view switches cell types.
            itemDatas.Clear();
            advanceType = AdvanceType.Troop;

            // Troops come from troopDatas, which was filled and sorted in initData. This handler
            // does not re-read TroopModel.
            initTroopList();
        }

        private void onHandleToggle_Artifacts()
        {
            itemDatas.Clear();

            advanceType = AdvanceType.Artifact;


            initArtifactList();
        }

        /// <summary>
        /// Battle Items is a flat page: all three sub-tab groups are hidden. The list holds every
        /// item whose config type is 1.
        /// </summary>
        private void onHandleToggle_BattleItems()
        {
            Rect_ItemTra.offsetMax = new Vector2(Rect_ItemTra.offsetMax.x, -293f);
            Rect_ItemTra.offsetMin = new Vector2(Rect_ItemTra.offsetMin.x, 187f);
            itemDatas.Clear();
            Toggle_Group_Advance.gameObject.SetActive(false);
            Toggle_Group_Materials.gameObject.SetActive(false);
            Toggle_Group_General.gameObject.SetActive(false);
            bagPage = BagPage.BattleItems;

            var item = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i].ConfItem.type == 1)
                {
                    itemDatas.Add(item[i]);
                }
            }

            initItemList();

            // On this page the bottom bar offers Get More and Craft, not Equip.
            Rect_Bottom.SetActive(true);
            GameButton_Equip.gameObject.SetActive(false);
            GameButton_GetMore.gameObject.SetActive(true);
            GameButton_Craft.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sub-toggles are reset first for the same reason as on the Advance page: materialsType
        /// then picks which one is switched back on, and that switch triggers the list build.
        /// </summary>
        private void onHandleToggle_Materials()
        {
            Toggle_Ascension.isOn = false;
            Toggle_Crafting.isOn = false;
            Rect_ItemTra.offsetMax = new Vector2(Rect_ItemTra.offsetMax.x, -415f);
            Rect_ItemTra.offsetMin = new Vector2(Rect_ItemTra.offsetMin.x, 0f);
            itemDatas.Clear();
            Toggle_Group_Advance.gameObject.SetActive(false);
            Toggle_Group_Materials.gameObject.SetActive(true);
            Toggle_Group_General.gameObject.SetActive(false);
            bagPage = BagPage.Materials;

            if (materialsType == MaterialsType.Ascension)
            {
                Toggle_Ascension.isOn = true;
            }
            else
            {
                Toggle_Crafting.isOn = true;
            }

            // Neither Materials sub-tab uses the bottom buttons, so the whole bar is hidden,
            // matching the bottom offset of 0 above.
            Rect_Bottom.SetActive(false);
        }

        /// <summary>
        /// Lists items of config type 3. initItemList sorts them and resets the scroll view.
        /// </summary>
        private void onHandleToggle_Ascension()
        {
            itemDatas.Clear();
            materialsType = MaterialsType.Ascension;
            var item = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i].ConfItem.type == 3)
                {
                    itemDatas.Add(item[i]);
                }
            }

            initItemList();
        }

        /// <summary>
        /// Lists items of config type 2 and remembers Crafting as the Materials sub-tab.
        /// </summary>
        private void onHandleToggle_Crafting()
        {

            itemDatas.Clear();
            materialsType = MaterialsType.Crafting;
            var item = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i].ConfItem.type == 2)
                {
                    itemDatas.Add(item[i]);
                }
            }

            initItemList();
        }

        /// <summary>
        /// Same pattern as the Materials page, with generalType choosing between Utility and
        /// Emblems.
        /// </summary>
        private void onHandleToggle_General()
        {
            Toggle_Utility.isOn = false;
            Toggle_Emblems.isOn = false;
            Rect_ItemTra.offsetMax = new Vector2(Rect_ItemTra.offsetMax.x, -415f);
            Rect_ItemTra.offsetMin = new Vector2(Rect_ItemTra.offsetMin.x, 0f);
            itemDatas.Clear();
            Toggle_Group_Advance.gameObject.SetActive(false);
            Toggle_Group_Materials.gameObject.SetActive(false);
            Toggle_Group_General.gameObject.SetActive(true);
            bagPage = BagPage.General;

            if (generalType == GeneralType.Utility)
            {
                Toggle_Utility.isOn = true;
            }
            else
            {
                Toggle_Emblems.isOn = true;
            }

            Rect_Bottom.SetActive(false);
        }

        /// <summary>
        /// Utility collects six config types: 4, 5, 9, 10, 12 and 13.
        /// </summary>
        private void onHandleToggle_Utility()
        {
            itemDatas.Clear();
            generalType = GeneralType.Utility;
            var item = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < item.Length; i++)
            {
                // Only this tab drops items that ItemModel reports as past their end time. Such
                // items stay out of the list even if they are still held.
                if (ItemModel.Instance.IsItemBeyondEndTime(item[i].ConfItem.sn))
                    continue;
                
                if (item[i].ConfItem.type == 4 || item[i].ConfItem.type == 5 || item[i].ConfItem.type == 9 || item[i].ConfItem.type == 10 || item[i].ConfItem.type == 12 || item[i].ConfItem.type == 13)
                {
                    itemDatas.Add(item[i]);
                }
            }

            initItemList();
        }

        /// <summary>
        /// Emblems lists items of config type 8.
        /// </summary>
        private void onHandleToggle_Emblems()
        {
            itemDatas.Clear();
            generalType = GeneralType.Emblems;
            var item = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i].ConfItem.type == 8)
                {
                    itemDatas.Add(item[i]);
                }
            }

            initItemList();
        }
        #endregion

        #region Data
        /// <summary>
        /// setRedPoint must run first, because it refills troopDatas from TroopModel. The sort then
        /// orders that fresh list: star descending, then level descending, then relation
        /// descending, then sn ascending. For example, two 5-star troops at level 30 are ordered by
        /// relation, and only a tie there falls back to the lower sn first.
        /// </summary>
        private void initData()
        {
            setRedPoint();
            troopDatas = troopDatas.OrderByDescending(item => item.Star).ThenByDescending(item => item.Level)
                .ThenByDescending(item => item.ConfTroops.relation).ThenBy(item => item.ConfTroops.sn).ToList();


            // With a Param, the page it names is opened through setPage. Without one, the window
            // defaults to Advance. Switching a toggle on here runs its page handler straight away,
            // through the listeners added in OnData.
            if (Data != null)
            {
                param = (Param) Data;
                bagPage = param.type;
                setPage(bagPage);
            }
            else
            {
                Toggle_Advance.isOn = true;
            }

            // These assignments run after the page has been opened above. They set the sub-tab
            // that the Advance and Materials pages will reopen on the next time they are selected.
            advanceType = AdvanceType.Troop;
            materialsType = MaterialsType.Ascension;
        }

        /// <summary>
        /// Selecting a page is done only by switching its toggle on, so the page's handler does all
        /// of the work. Any BagPage value without a case leaves every toggle as it is.
        /// </summary>
        private void setPage(BagPage type)
        {
            switch (type)
            {
                case BagPage.BattleItems:
                    Toggle_BattleItems.isOn = true;
                    break;
                case BagPage.General:
                    Toggle_General.isOn = true;
                    break;
                case BagPage.Materials:
                    Toggle_Materials.isOn = true;
                    break;
                case BagPage.Advance:
                    Toggle_Advance.isOn = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The layout below is shared by all three list builders: rows of 3 cells, each 328 by 521,
        /// spaced 5 apart. MaxCount is the full data length, while at most 15 cell objects are
        /// created. For example, 40 troops give MaxCount 40 and 15 cells, and 7 troops give 7
        /// cells.
        /// </summary>
        private void initTroopList()
        {
            setNullText(false);
            // Only the troop empty text can show here; the other two empty texts are hidden so
            // that texts from an earlier tab do not remain.
            setNullTroopText(troopDatas.Count == 0);
            setNullArtifact(false);

            UnityUtil.ClearChildrenImmediate(Rect_Item.content);

            Rect_Item.LoopState = true;
            Rect_Item.GroupSize = 3;
            Rect_Item.MaxCount = troopDatas.Count;
            Rect_Item.Spacing = 5f;
            Rect_Item.ChildSize = new Vector2(328f, 521f);
            var length = troopDatas.Count > 15 ? 15 : troopDatas.Count;
            for (int i = 0; i < length; i++)
            {
                GameObject item;
                // A new cell is created only when index i is past the content's current child
                // count; otherwise the existing child is kept.
                if (i >= Rect_Item.content.childCount)
                {
                    troopsItemForBagScript = TroopsItemForBagScript.GetTroopsItemForBag(Rect_Item.content.gameObject);
                    troopsItemForBagScript.gameObject.SetActive(true);
                }
                else
                {
                    item = Rect_Item.content.GetChild(i).gameObject;
                }
            }

            // The callback is set before InitScrollView so that the first fill uses the troop
            // updater. Troop lists always start at index 0.
            Rect_Item.OnUpdateItem = UpdateTroopsItemForBag;
            Rect_Item.InitScrollView(0, true, false);
        }

        /// <summary>
        /// The view can ask for indices past the data, such as the empty slots of a last row. For
        /// example, 7 troops in rows of 3 leave indices 7 and 8 hidden. A cell is shown again as
        /// soon as its index holds data.
        /// </summary>
        private void UpdateTroopsItemForBag(int index, GameObject item)
        {
            if (index >= troopDatas.Count)
            {
                item.SetActive(false);

                return;
            }

            item.SetActive(true);
            
            item.transform.GetComponent<TroopsItemForBagScript>().InitUI(troopDatas[index]);
        }

        /// <summary>
        /// The list is re-read from ArtifactModel each time and sorted in place. The order is star
        /// descending, then Rank descending, then Level descending, then sn descending, so among
        /// equal star, rank and level the higher sn comes first.
        /// </summary>
        private void initArtifactList()
        {
            setNullText(false);
            setNullTroopText(false);
            
            artifactDatas = Singleton<ArtifactModel>.Instance.GetArtifactDatas();
            artifactDatas.Sort((a, b) => a.ConfArtifacts.star != b.ConfArtifacts.star ? b.ConfArtifacts.star.CompareTo(a.ConfArtifacts.star) : a.Rank != b.Rank ? b.Rank.CompareTo(a.Rank) : a.Level != b.Level ? b.Level.CompareTo(a.Level) : b.ConfArtifacts.sn.CompareTo(a.ConfArtifacts.sn));

            // The empty text is set after the fetch because it depends on the artifact count.
            // Rows, cell size and the 15-cell cap are the same as for the troop list.
            setNullArtifact(artifactDatas.Count <= 0);

            UnityUtil.ClearChildrenImmediate(Rect_Item.content);
            
            Rect_Item.LoopState = true;
            Rect_Item.GroupSize = 3;
            Rect_Item.MaxCount = artifactDatas.Count;
            Rect_Item.Spacing = 5f;
            Rect_Item.ChildSize = new Vector2(328f, 521f);
            var length = artifactDatas.Count > 15 ? 15 : artifactDatas.Count;
            for (int i = 0; i < length; i++)
            {
                GameObject item;
                if (i >= Rect_Item.content.childCount)
                {
                    artifactItemForBagScript = ArtifactItemForBagScript.GetArtifactItemForBag(Rect_Item.content.gameObject);
                    artifactItemForBagScript.gameObject.SetActive(true);
                }
                else
                {
                    item = Rect_Item.content.GetChild(i).gameObject;
                }
            }

            Rect_Item.OnUpdateItem = UpdateArtifactItemForBag;
            Rect_Item.InitScrollView(0, true, false);
        }

        /// <summary>
        /// The click callback reads artifactDatas[id] when it runs, not when it is bound. It opens
        /// the artifact info window in its Bag mode with the lock shown.
        /// </summary>
        private void UpdateArtifactItemForBag(int index, GameObject item)
        {
            if (index >= artifactDatas.Count)
            {
                item.SetActive(false);
                return;
            }

            item.SetActive(true);
            int id = index;
            item.transform.GetComponent<ArtifactItemForBagScript>().SetData(artifactDatas[index], () =>
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param
                {
                    ArtifactInfoType = ArtifactInfoType.Bag,
                    ArtifactData = artifactDatas[id],
                    IsShowLock = true
                });
            });
        }

        /// <summary>
        /// Shared by the Battle Items, Ascension, Crafting, Utility and Emblems sub-tabs. The
        /// caller fills itemDatas first, and this method sorts it, lays out the cells and hands the
        /// view UpdateItemForBag.
        /// </summary>
        private void initItemList()
        {
            // On Battle Items, overlays 1 and 3 are shown. On Materials and General, overlays 2
            // and 4 are shown.
            Image_Black1.SetActive(bagPage == BagPage.BattleItems);
            Image_Black2.SetActive(bagPage == BagPage.Advance || bagPage == BagPage.Materials || bagPage == BagPage.General);
            Image_Black3.SetActive(bagPage != BagPage.Advance && bagPage != BagPage.Materials && bagPage != BagPage.General);
            Image_Black4.SetActive(bagPage == BagPage.Advance || bagPage == BagPage.Materials || bagPage == BagPage.General);

            setNullTroopText(false);
            setNullArtifact(false);
            setNullText(itemDatas.Count == 0);

            UnityUtil.ClearChildrenImmediate(Rect_Item.content);
            
            // Items are sorted by config star descending, then config order descending. The sort
            // comes before MaxCount is set, so the indices the view requests match the sorted
            // list.
            itemDatas = itemDatas.OrderByDescending(item => item.ConfItem.star).ThenByDescending(item => item.ConfItem.order).ToList();
            Rect_Item.LoopState = true;
            Rect_Item.GroupSize = 3;
            Rect_Item.MaxCount = itemDatas.Count;
            Rect_Item.Spacing = 5f;
            Rect_Item.ChildSize = new Vector2(328f, 521f);
            var length = itemDatas.Count > 15 ? 15 : itemDatas.Count;
            for (int i = 0; i < length; i++)
            {
                GameObject item;
                if (i >= Rect_Item.content.childCount)
                {
                    itemForBagScript = ItemForBagScript.GetItemForBag(Rect_Item.content.gameObject);
                    itemForBagScript.gameObject.SetActive(true);
                }
                else
                {
                    item = Rect_Item.content.GetChild(i).gameObject;
                }

                // The content layout is rebuilt on every loop pass, so each new cell has its size
                // before the scroll view is initialised.
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_Item.content);
            }
            Rect_Item.OnUpdateItem = UpdateItemForBag;
            // Unlike the troop and artifact lists, item lists restart from UpIndex times GroupSize
            // rather than 0. For example, UpIndex 4 with rows of 3 starts at index 12.
            Rect_Item.InitScrollView(Rect_Item.UpIndex * Rect_Item.GroupSize, true, false);
        }

        /// <summary>
        /// The same bounds rule as the troop updater applies: indices past itemDatas hide the cell,
        /// and valid indices show it again and refill it from the sorted list.
        /// </summary>
        private void UpdateItemForBag(int index, GameObject item)
        {
            if (index >= itemDatas.Count)
            {
                item.SetActive(false);
                return;
            }

            item.SetActive(true);

            ItemForBagScript.GetByComponent(item).InitUI(itemDatas[index]);
        }
        #endregion

        #region Click
        /// <summary>
        /// Passes this window's Id and Data to WindowMemoryManager together with the team editor
        /// parameters. The team opened is the model's last PvE attack team, with edit type 2 and
        /// isFillItem set.
        /// </summary>
        private void showEditteam()
        {
            WindowMemoryManager.ShowWindow(Id, Data, WindowID.WindowID_EditTeam, new EditTeamParamMain()
            {
                OpenEditTeamType = 2,
                teamId = Singleton<EditTeamNewModel>.Instance.LastPveAttackTeamId,
                isFillItem = true
            });
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Cells are updated in place by ID, so an item change does not rebuild the list or move
        /// the scroll position. The Advance page is skipped because its cells hold troop or
        /// artifact components, not ItemForBagScript. Only cells that currently exist are checked,
        /// so items outside the created cells show their new data when they are next filled.
        /// </summary>
        private void refreshItem(ItemData data)
        {
            if (bagPage != BagPage.Advance)
            {
                for (int i = 0; i < Rect_Item.content.childCount; i++)
                {
                    if (ItemForBagScript.GetByComponent(Rect_Item.content.GetChild(i).gameObject).ID == data.ID)
                    {
                        ItemForBagScript.GetByComponent(Rect_Item.content.GetChild(i).gameObject).InitUI(data);
                    }
                }
            }
        }

        private void refreshTroop(TroopData data)
        {
            // This runs only on the Troops sub-tab of the Advance page, where the cells hold troop
            // components. On other pages and sub-tabs those components would not be there.
            if (bagPage == BagPage.Advance && Toggle_Troops.isOn)
            {
                // Every created cell is checked, and each one whose troop ID matches is refilled
                // with the new data.
                for (int i = 0; i < Rect_Item.content.childCount; i++)
                {
                    if (Rect_Item.content.GetChild(i).GetComponent<TroopsItemForBagScript>().ID == data.ID)
                    {
                        Rect_Item.content.GetChild(i).GetComponent<TroopsItemForBagScript>().InitUI(data);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// These three helpers each toggle one empty-state text. Every list builder sets all three,
        /// so at most the one matching the current tab stays visible.
        /// </summary>
        private void setNullText(bool value)
        {
            Text_Null.gameObject.SetActive(value);
        }

        private void setNullTroopText(bool value)
        {
            Text_NullTroop.gameObject.SetActive(value);
        }

        private void setNullArtifact(bool value)
        {
            Text_NullArtifact.gameObject.SetActive(value);
        }

        #region RedDot
        /// <summary>
        /// Runs on close, so that items, troops and artifacts seen in this window no longer count
        /// as new. It also zeroes every id this window registered, plus 201.
        /// </summary>
        private void clearRedPoint()
        {
            CommonUtil.ClearRedPoint(1);
            TroopModel.Instance.ClearNewState();
            ItemModel.Instance.ClearNewState();
            CommonUtil.ClearRedPoint(4);
            Singleton<ArtifactModel>.Instance.ClearNewState();
            Singleton<RedDotManager>.Instance.SetPoint(201, 0);
            Singleton<RedDotManager>.Instance.SetPoint(211, 0);
            Singleton<RedDotManager>.Instance.SetPoint(202, 0);
            Singleton<RedDotManager>.Instance.SetPoint(212, 0);
            Singleton<RedDotManager>.Instance.SetPoint(203, 0);
            Singleton<RedDotManager>.Instance.SetPoint(204, 0);
            Singleton<RedDotManager>.Instance.SetPoint(2041, 0);
            Singleton<RedDotManager>.Instance.SetPoint(2042, 0);
            Singleton<RedDotManager>.Instance.SetPoint(205, 0);
            Singleton<RedDotManager>.Instance.SetPoint(206, 0);
            Singleton<RedDotManager>.Instance.SetPoint(207, 0);
        }

        /// <summary>
        /// Besides the counts, this refills troopDatas from TroopModel in model order, which
        /// initData relies on before it sorts the list.
        /// </summary>
        private void setRedPoint()
        {
            troopDatas.Clear();
            advanceRedDot = 0;
            troopRedDot = 0;
            artifactRedDot = 0;
            battleItemRedDot = 0;
            ascensionRedDot = 0;
            craftingRedDot = 0;
            generalRedDot = 0;
            materialasRedDot = 0;
            utilityRedDot = 0;
            emblemsRedDot = 0;
            var troops = TroopModel.Instance.GetAllValues();
            for (int i = 0; i < troops.Length; i++)
            {
                troopDatas.Add(troops[i]);
                if (troops[i].IsNew)
                {
                    troopRedDot += 1;
                }
            }

            var items = ItemModel.Instance.GetAllValues();
            // Each item counts once toward its tab when it has a non-zero NewAmount or is flagged
            // new, whatever the amount. Config types 4, 5, 9, 12 and 13 all add to the Utility
            // count.
            foreach (var item in items)
            {
                if (item.ConfItem.type == 1)
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        battleItemRedDot += 1;
                }
                else if (item.ConfItem.type == 2)
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        craftingRedDot += 1;
                }
                else if (item.ConfItem.type == 3)
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        ascensionRedDot += 1;
                }
                else if (item.ConfItem.type == 4 || item.ConfItem.type == 5 || item.ConfItem.type == 9 || item.ConfItem.type == 12 )
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        utilityRedDot += 1;
                }
                else if (item.ConfItem.type == 8)
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        emblemsRedDot += 1;
                }
                else if (item.ConfItem.type == 13)
                {
                    if (item.NewAmount != 0 || item.IsNew)
                        utilityRedDot += 1;
                }
            }
            var artifacts = Singleton<ArtifactModel>.Instance.GetArtifactDatas();
            foreach (var item in artifacts)
            {
                if (item.IsNew)
                {
                    artifactRedDot += 1;
                }
            }
            // Parent pages show the sum of their sub-tabs. For example, 2 new troops and 1 new
            // artifact give Advance a count of 3.
            advanceRedDot = troopRedDot + artifactRedDot;
            materialasRedDot = ascensionRedDot + craftingRedDot;
            generalRedDot = utilityRedDot + emblemsRedDot;

            // Each count is published under the same id its RedDot was registered with in OnData.
            Singleton<RedDotManager>.Instance.SetPoint(211, advanceRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(202, troopRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(212, artifactRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(203, battleItemRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(204, materialasRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(2041, ascensionRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(2042, craftingRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(205, generalRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(206, utilityRedDot);
            Singleton<RedDotManager>.Instance.SetPoint(207, emblemsRedDot);

            CommonUtil.ClearRedPoint(3);
        }

        #endregion

        #region SummonRefresh
        /// <summary>
        /// The Get More button is only shown on the Advance and Battle Items pages, so those are
        /// the only two cases handled. Each target window is given a way to reopen this window on
        /// the same page when it closes.
        /// </summary>
        private void onHandleClickGetMore()
        {
            if (bagPage == BagPage.Advance)
            {
                // The summon window is told whether the current screen is screen 3. Its close
                // action is showThis, which brings the bag back on Advance.
                WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param()
                {
                    CloseAc = showThis,
                    IsHomeScreenEnter = ScreenManager.CurrentScreen == 3
                });
            }
            else if (bagPage == BagPage.BattleItems)
            {
                WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                {
                    OpenShopType = OpenShopType.BattleItems,
                    CloseCallBack = () =>
                    {
                        WindowManager.ShowWindow(1201, new Window_BagScript.Param()
                        {
                            type = BagPage.BattleItems
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Opens window 1201 again with a Param, so initData goes through setPage and lands on
        /// Advance.
        /// </summary>
        private void showThis()
        {
            WindowManager.ShowWindow(1201, new Window_BagScript.Param()
            {
                type = BagPage.Advance
            });
        }

        /// <summary>
        /// Rebuilds the list only while the General page is on its Utility sub-tab. In every other
        /// state the notification is ignored, and the payload is never read.
        /// </summary>
        private void OnSCItemChange(object value)
        {
            if (Toggle_General.isOn && Toggle_Utility.isOn)
            {
                onHandleToggle_Utility();
            }
        }

        /// <summary>
        /// The flag makes a nested call return at once if this notification arrives again while the
        /// Utility list is being rebuilt. The flag is cleared after the rebuild.
        /// </summary>
        private void OnItemBeyondEndTime(object value)
        {
            if (isExecuteRefreshBagItem)
                return;

            isExecuteRefreshBagItem = true;
            OnSCItemChange(value);
            isExecuteRefreshBagItem = false;
        }

        /// <summary>
        /// Shows a tip with a fixed icon and localized text, then recounts every red dot. The
        /// recount also refills troopDatas.
        /// </summary>
        private void RefreshBagItem()
        {
            string info = LanguageManager.Instance.GetLanguageText("promote_item_tianfubaozhu_des5");
            TipManager.Instance.ShowUseItemTip("icon_talent_orb", info);
            setRedPoint();
        }

        /// <summary>
        /// Payloads that are not SCUseItemResChange are ignored. Resource type 2 and 3 pick their
        /// own icons; any other type keeps the empty icon name.
        /// </summary>
        private void OnUseItemResChange(object value)
        {
            SCUseItemResChange useItemResChange = value as SCUseItemResChange;
            if (useItemResChange == null)
            {
                return;
            }

            string icon = "";
            if (useItemResChange.resType == 2)
                icon = "icon_resource_food";
            else if (useItemResChange.resType == 3)
                icon = "icon_resource_iron";

            // The amount is converted to int and prefixed with a plus sign. For example, resNum
            // 1500 shows as "+" followed by NumHelper's text for 1500.
            string amountText = string.Format("+{0}", NumHelper.ToNumberString((int)useItemResChange.resNum));
            TipManager.Instance.ShowUseItemTip(icon, amountText);
        }
        #endregion

        /// <summary>
        /// Equipment changes rebuild the artifact list only while the Advance page is on its
        /// Artifacts sub-tab.
        /// </summary>
        private void OnSCEquipmentUpdate(object value)
        {
            if (Toggle_Advance.isOn && Toggle_Artifacts.isOn)
            {
                onHandleToggle_Artifacts();
            }
        }

        /// <summary>
        /// Passed as window Data. initData casts Data to this struct, and type selects the page the
        /// window opens on.
        /// </summary>
        public struct Param
        {
            public BagPage type;
        }
    }
}
