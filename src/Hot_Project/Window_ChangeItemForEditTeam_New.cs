/*
 * Lets the player pick up to four items for one team's slots from a scrolling grid of owned items.
 * OnData reads the Param and derives a star cap from the special attack's par3, and OnOpen then
 * loads the candidate items under that cap, so OnData must run first. OnOpen also copies the
 * team's item list into teamItemDict. ShowInfo rebuilds both the slot row and the grid from that
 * dictionary after every change. Clicking a grid item fills the first empty slot, and clicking a
 * slot empties it. OnClose writes the dictionary back to EditTeamNewModel.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ChangeItemForEditTeam_New : UIWindow
    {
        public struct Param
        {
            public int TeamID;
            public int specialAttackSn;
        }

        private GameObject Image_Bottom;
        private GameObject Rect_Item;

        private GameButton GameButton_CloseItem;
        private TextMeshProUGUI Text_ItemTitle; //标题
        private TextMeshProUGUI Text_SelectItemDesc;
        private Transform Rect_TeamItemPos;//队伍布阵道具
        private ScrollViewLoop ScrollView_Item;

        private TeamData currentTeamData;
        private Param param;

        private List<ItemData> allItemList = new List<ItemData>();
        /// <summary>
        /// Maps slot position 1 to 4 to an item ID, where 0 marks a slot that has been emptied.
        /// </summary>
        private Dictionary<int, int> teamItemDict = new Dictionary<int, int>();

        /// <summary>
        /// int.MaxValue means no star cap unless the special attack supplies one.
        /// </summary>
        private int limitStar;

        protected override void OnInit()
        {
            Image_Bottom = FindChild("Image_Bottom");
            Rect_Item = FindChild("Rect_Item");
            GameButton_CloseItem = FindChildComponent<GameButton>("Rect_TopItem/GameButton_CloseItem");
            Text_ItemTitle = FindChildComponent<TextMeshProUGUI>("Rect_TopItem/Text_ItemTitle");
            Text_SelectItemDesc = FindChildComponent<TextMeshProUGUI>("GameButton_Line/Text");
            Rect_TeamItemPos = FindChild("Rect_TeamItemPos").transform;
            ScrollView_Item = FindChildComponent<ScrollViewLoop>("ScrollView_Item");

            Text_ItemTitle.text = LanguageManager.Instance.GetLanguageText("UI_Windows_MainUIScript_11").ToUpper();
            GameButton_CloseItem.onEnableClick.AddListener(closeItemEdit);
        }

        protected override void OnData()
        {
            param = (Param)Data;

            // Reset on every OnData so a cap from an earlier opening does not carry over.
            limitStar = int.MaxValue;
            ConfSpecialAttack specialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            if (specialAttack != null)
            {
                // For example, par3 = {3} gives limitStar 3 and the orange restricted hint, while
                // an empty par3 keeps the cap off and shows the normal hint.
                if (specialAttack.par3.Length > 0)
                {
                    limitStar = specialAttack.par3[0];
                    Text_SelectItemDesc.text = string.Format("<color=#F76E18>{0}</color>", LanguageManager.Instance.GetLanguageText("special_team_item_title_001"));
                }
                else
                {
                    Text_SelectItemDesc.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_08");
                }
            }
            else
            {
                Text_SelectItemDesc.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_08");
            }
        }

        protected override void OnOpen()
        {
            // Fetched here rather than in OnInit because it depends on the limitStar set in
            // OnData.
            allItemList = ItemModel.Instance.GetItemForTypeAndStar(1, limitStar);

            currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(param.TeamID);

            // Cleared so that reopening for another team keeps no old slots. For example, itemList
            // {101, 0, 205} becomes {1:101, 2:0, 3:205}.
            teamItemDict.Clear();
            int infoCount = currentTeamData.itemList.Count;
            for (int i = 0; i < infoCount; i++)
            {
                teamItemDict[i + 1] = currentTeamData.itemList[i];
            }

            ShowInfo();

            GuideManager.Instance.Add(1020003, GameButton_CloseItem.GetComponent<RectTransform>(), null);
        }

        public void ShowInfo()
        {
            SetTeamItemInfo();
            SetItemList();
        }

        protected override void OnClose()
        {
            // Saves the edited slots, including emptied ones stored as 0.
            Singleton<EditTeamNewModel>.Instance.SetTeamItemInfo(param.TeamID, teamItemDict);

            GuideManager.Instance.Remove(1020002);
            GuideManager.Instance.Remove(1020003);
            base.Dispose();
        }

        private void SetTeamItemInfo()
        {
            // Old slot views are removed at once so repeated ShowInfo calls do not stack
            // duplicates.
            UnityUtil.ClearChildrenImmediate(Rect_TeamItemPos);

            int itemID = 0;
            for(int i = 1; i <= 4; ++i)
            {
                // A missing key leaves itemID at 0, and the slot view gets whatever GetDataByKey
                // returns for that ID.
                teamItemDict.TryGetValue(i, out itemID);
                var itemData = ItemModel.Instance.GetDataByKey(itemID);
                var item = ItemForEditTeamTop_New.GetItemForEdit(Rect_TeamItemPos.gameObject);
                item.InitUI(itemData, i, OnClickDown);
                item.gameObject.SetActive(true);
            }
        }

        public void OnClickDown(int position)
        {
            // Stores 0 instead of removing the key. IsFull and OnClickListItem then decide
            // emptiness by whether GetDataByKey finds data.
            teamItemDict[position] = 0;
            ShowInfo();
        }
                
        private void SetItemList()
        {
            // Three cells per row, looping, with a fixed cell size of 318 by 445.
            ScrollView_Item.GroupSize = 3;
            ScrollView_Item.LoopState = true;
            ScrollView_Item.MaxCount = allItemList.Count;
            ScrollView_Item.Spacing = 0;
            ScrollView_Item.ChildSize = new Vector2(318, 445);

            // At most 12 pooled cells are created, and existing children are reused instead of
            // being added again.
            var showCount = 12 > allItemList.Count ? allItemList.Count : 12;

            for (int itemIndex = 0; itemIndex < showCount; ++itemIndex)
            {
                if (itemIndex >= ScrollView_Item.content.childCount)
                {
                    var itemChild = ItemForEditTeamListItem_New.GetItemForBag(ScrollView_Item.content.gameObject);
                    itemChild.gameObject.SetActive(true);
                }
            }

            ScrollView_Item.OnUpdateItem = UpdateItemListInfo;
            // Restarts from the current top row, so UpIndex 2 with GroupSize 3 starts at item
            // index 6.
            ScrollView_Item.InitScrollView(ScrollView_Item.UpIndex * ScrollView_Item.GroupSize);
        }

        private void UpdateItemListInfo(int index, GameObject item)
        {
            // Recycled cells past the end of the list are hidden.
            if (index >= allItemList.Count)
            {
                item.SetActive(false);
                return;
            }
            item.SetActive(true);
            // The second argument marks items that already sit in a slot.
            item.GetComponent<ItemForEditTeamListItem_New>().InitUI(allItemList[index], teamItemDict.Values.Contains(allItemList[index].ID), OnClickListItem);
        }

        private void OnClickListItem(ItemData itemData)
        {
            // One item cannot occupy two slots.
            if (teamItemDict.Values.Contains(itemData.ID))
            {
                TipManager.Instance.ShowErrorTip("UI_Window_EditTeamScript_18");
                return;
            }

            if(IsFull())
            {
                TipManager.Instance.ShowErrorTip("UI_Window_EditTeamScript_19");
                return;
            }

            int itemID = 0;
            // Fills the lowest slot with no item data. For example, {1:101, 2:0} puts the new ID
            // in slot 2, and a missing key also counts as empty.
            for (int i = 1; i <= 4; ++i)
            {
                teamItemDict.TryGetValue(i, out itemID);
                if (ItemModel.Instance.GetDataByKey(itemID) == null)
                {
                    teamItemDict[i] = itemData.ID;
                    break;
                }
            }

            // During the tutorial, equipping an item advances the guide step.
            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }

            ShowInfo();
        }

        private bool IsFull()
        {
            // Fewer than four keys means some slot was never set, so the team is not full. With
            // four or more keys, it is full only if every entry resolves to item data.
            if (teamItemDict.Count < 4)
            {
                return false;
            }

            foreach (KeyValuePair<int, int> item in teamItemDict)
            {
                if (ItemModel.Instance.GetDataByKey(item.Value) == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override void OnBack()
        {
            base.OnBack();
            // The back action goes through the same hide path as the close button.
            closeItemEdit();
        }

        private void closeItemEdit()
        {
            TipManager.Instance.HideErrorTip();
            WindowMemoryManager.HideWindow(WindowID.WindowID_ChangeItemForEditTeam);

            // Closing during the tutorial also advances the guide.
            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }

    }
}
