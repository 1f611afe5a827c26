/*
 * Lists inventory items whose config type is material and whose use type is NORMAL, in a recycling
 * grid scroll view three cells per row. OnInit must run first, because OnData uses the close
 * button and scroll view it looks up. OnData stores the Param, rebuilds the list and subscribes to
 * the close click and to per-item model updates. OnOpen sets the title and subscribes to two
 * server notifications, and OnClose removes every subscription made by OnData and OnOpen. A full
 * item-change notification rebuilds the whole list, while a single item update only redraws the
 * matching on-screen cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Hot_Project
{
    public class Window_ResourceUsage : UIWindow
    {
        GameButton GameButton_Close;
        TextMeshProUGUI Text_Title;
        ScrollViewLoop Rect_Item;
        TextMeshProUGUI Text_Null;
        TextMeshProUGUI Text_NullTroop;
        TextMeshProUGUI Text_NullArtifact;
        GameObject Rect_Bottom;
        List<ItemData> itemDatas = new List<ItemData>();
        List<TroopData> troopDatas = new List<TroopData>();
        List<ArtifactData> artifactDatas = new List<ArtifactData>();

        GeneralType generalType;

        public struct Param
        {
            public int ItemType;
            public int UseType;
        }

        Param param;

        protected override bool IsFullScreen => true;

        TroopsItemForBagScript troopsItemForBagScript;
        ItemForBagScript itemForBagScript;
        RectTransform Rect_ItemTra;
        RectTransform Rect_ItemContentTra;
        ArtifactItemForBagScript artifactItemForBagScript;
        int advanceRedDot;
        int troopRedDot;
        int artifactRedDot;
        int battleItemRedDot;
        int materialasRedDot;
        int ascensionRedDot;
        int craftingRedDot;
        int generalRedDot;
        int utilityRedDot;
        int emblemsRedDot;
        protected override void OnInit()
        {
            base.OnInit();
            IniteUI();
        }
        void IniteUI()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Top/Text_Title");
            Rect_Item = FindChildComponent<ScrollViewLoop>("Rect_Item");
            Rect_Bottom = FindChild("Rect_Bottom");
            // The three empty-state labels are looked up under the scroll view object rather than
            // the window root.
            Text_Null = FindChildComponent<TextMeshProUGUI>("Text_Null", Rect_Item.gameObject);
            Text_NullTroop = FindChildComponent<TextMeshProUGUI>("Text_NullTroop", Rect_Item.gameObject);
            Text_NullArtifact = FindChildComponent<TextMeshProUGUI>("Text_NullArtifact", Rect_Item.gameObject);

            Rect_ItemTra = Rect_Item.GetComponent<RectTransform>();
            Rect_ItemContentTra = Rect_Item.content.GetComponent<RectTransform>();
        }

        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                param = (Param)Data;
                itemDatas.Clear();
                ItemDataUtility();
            }
            // Added on each OnData call and removed once in OnClose, so the close button's
            // listener count depends on how many times data is pushed between open and close.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            ItemModel.Instance.OnUpdate += refreshItem;
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            Text_Title.text = LanguageManager.Instance.GetLanguageText("UI_Windows_MainUIScript_11").ToUpper();
            //监听消息
            NotificationManager.Instance.Add("ApplicationCMD_SCUseItemResChange", OnUseItemResChange);
            NotificationManager.Instance.Add("ApplicationCMD_SCItemChange", OnSCItemChange);
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();

            // The helper component is added only once and reused on later opens, then told to
            // recompute its layout.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenBottomHelper.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // These removals must match the OnData and OnOpen subscriptions; otherwise the
            // singleton model and notification manager keep calling into a closed window.
            ItemModel.Instance.OnUpdate -= refreshItem;
            NotificationManager.Instance.Remove("ApplicationCMD_SCUseItemResChange", OnUseItemResChange);
            NotificationManager.Instance.Remove("ApplicationCMD_SCItemChange", OnSCItemChange);
            GameButton_Close.onEnableClick.RemoveListener(CloseUI);
        }

        void CloseUI()
        {
            WindowManager.HideWindow(7201);
        }

        /// <summary>
        /// Filters the whole item model from scratch on each call, so stale entries never survive a
        /// rebuild; an empty model gives an empty list and a scroll view with MaxCount 0.
        /// </summary>
        void ItemDataUtility()
        {
            itemDatas.Clear();
            generalType = GeneralType.NONE;
            ItemData[] items = ItemModel.Instance.GetAllValues();
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].ConfItem.type == (int)ItemType.material && items[i].ConfItem.useType == (int)ItemEnum.UseConsumablesType.NORMAL)
                {
                    itemDatas.Add(items[i]);
                }
            }
            initItemList();
        }

        void initItemList()
        {
            Rect_Item.content.ClearChildrenImmediate();
            // Sorted by star, highest first, then by order, highest first; for example (star 5,
            // order 2), (5, 7), (4, 9) becomes (5, 7), (5, 2), (4, 9).
            itemDatas = itemDatas.OrderByDescending(item => item.ConfItem.star).ThenByDescending(item => item.ConfItem.order).ToList();
            Rect_Item.LoopState = true;
            Rect_Item.GroupSize = 3;
            Rect_Item.MaxCount = itemDatas.Count;
            Rect_Item.Spacing = 5;
            Rect_Item.ChildSize = new Vector2(328, 521);


            GameObject childItem;
            // At most 15 cells are created, whatever the list length: 40 items give 15 cells, 4
            // items give 4.
            int endIndex = 15 > itemDatas.Count ? itemDatas.Count : 15;
            for (int i = 0; i < endIndex; i++)
            {
                //创建新物体
                if (i >= Rect_Item.content.childCount)
                {
                    itemForBagScript = ItemForBagScript.GetItemForBag(Rect_Item.content.gameObject);
                    itemForBagScript.gameObject.SetActive(true);
                }
                else
                {
                    childItem = Rect_Item.content.GetChild(i).gameObject;
                }
                //刷新Content.Size
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_Item.content);
            }
            Rect_Item.OnUpdateItem = UpdateItemForBag;
            // Starts at the first item of the row held in UpIndex; for example, UpIndex 2 with
            // GroupSize 3 starts at item index 6.
            Rect_Item.InitScrollView(Rect_Item.UpIndex * Rect_Item.GroupSize);
        }


        /// <summary>
        /// Called by the scroll view whenever a pooled cell is bound to an index. Indexes past the
        /// end, such as empty slots in a partial last row, hide the cell instead of reading outside
        /// the list.
        /// </summary>
        void UpdateItemForBag(int index, GameObject item)
        {
            if (index >= itemDatas.Count)
            {
                item.SetActive(false);
                return;
            }
            item.SetActive(true);
            item.transform.GetComponent<ItemForBagScript>().InitUI(itemDatas[index]);
        }


        void showEditteam()
        {
            WindowMemoryManager.ShowWindow(Id, Data, WindowID.WindowID_EditTeam, new EditTeamParamMain()
            {
                OpenEditTeamType = (int)Window_EditTeam.OpenEditTeamType.FromBag,
                teamId = EditTeamNewModel.Instance.LastPveAttackTeamId,
                isFillItem = true
            });
        }

        /// <summary>
        /// Only cells currently under the content are scanned, so an item that is off-screen is
        /// redrawn from itemDatas when it is next bound. Every cell whose ID matches is redrawn.
        /// </summary>
        private void refreshItem(ItemData data)
        {
            for (int i = 0; i < Rect_Item.content.transform.childCount; i++)
            {
                ItemForBagScript bagScript = Rect_Item.content.transform.GetChild(i).GetComponent<ItemForBagScript>();

                if (bagScript.ID == data.ID)
                {
                    Rect_Item.content.transform.GetChild(i).GetComponent<ItemForBagScript>().InitUI(data);
                }
            }
        }

        private void OnSCItemChange(object value)
        {
            ItemDataUtility();
        }

        /// <summary>
        /// The notification payload is cast with as, so any other payload type is ignored without a
        /// tip.
        /// </summary>
        void OnUseItemResChange(object value)
        {
            SCUseItemResChange cmd = value as SCUseItemResChange;
            if (cmd != null)
            {
                string icon = "";
                if (cmd.resType == (int)ResourceType.FOOD)
                {
                    icon = "icon_resource_food";
                }
                else if (cmd.resType == (int)ResourceType.IRON)
                {
                    icon = "icon_resource_iron";
                }

                // The amount is truncated to int before formatting; for example, 1500.0 becomes
                // "+" followed by NumHelper's formatting of 1500.
                string addNumStr = $"+{NumHelper.ToNumberString((int)cmd.resNum)}";
                TipManager.Instance.ShowUseItemTip(icon, addNumStr);
            }
        }

    }
}
