/*
 * Drives the horizontal team carousel on the mine battle preparation window. It finds the scroll
 * list, the dot indicators and the slider under the window's view root, and fills each list item
 * with five hero slots for one team. It also keeps the window's currentSelectTeamId in step with
 * the item snapped nearest. Two team ranges share the same list. When the selected id is at or
 * above EditTeamMineWarScrollList.MineWarFirstTeamId, item indexes are offset from that id and
 * bounded by the mine-war team count; otherwise they start from team id 1 and use
 * EditTeamScrollListSet.TeamCount. The constructor wires the list callbacks before OnOpen sets the
 * count and position. Snap changes write the new team id back to the window and ask it to refresh,
 * while slider input moves the list directly.
 */
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MineReadyScrollListSet
    {
        /// <summary>
        /// Owning window; its currentSelectTeamId decides which team range every method here uses,
        /// and OnSnapNearestChanged rewrites it.
        /// </summary>
        private Window_MineReadyToBattleScript window;
        private LoopListView2 mLoopListView;
        private GridLayoutGroup mineWarPointGroup;
        /// <summary>
        /// Mine-war dots keyed 1 to 3, filled in the constructor; a key is a team's 1-based
        /// position counted from the first mine-war team id.
        /// </summary>
        private Dictionary<int, GameObject> mineWarPointDict;
        /// <summary>
        /// One shared marker that UpdatePlayerTeamPosInfo reparents under whichever mine-war dot
        /// matches the current team.
        /// </summary>
        private GameObject mineWarImage_Now;

        private GameObject pointGroup;
        /// <summary>
        /// Marker for normal teams; unlike the mine-war marker it is moved by anchored position
        /// rather than reparented.
        /// </summary>
        private GameObject Image_Now;

        /// <summary>
        /// Shown instead of the point group for normal teams when
        /// EditTeamScrollListSet.IsTeamShowPoint is false.
        /// </summary>
        private GameObject sliderGroup;
        private Slider slider_Now;

        /// <summary>
        /// True when the window's selected team id is in the mine-war range, false when the window
        /// is null. Every index and team id conversion here branches on it, so it must agree with
        /// the team being shown.
        /// </summary>
        private bool IsMineWarTeam {
            get {
                return window != null && window.currentSelectTeamId >= EditTeamMineWarScrollList.MineWarFirstTeamId;
            }
        }

        public MineReadyScrollListSet(Window_MineReadyToBattleScript window)
        {
            this.window = window;
            mLoopListView = GameObjectUtil.FindChildComponent<LoopListView2>(window.ViewRoot, "Rect_Player/ScrollView");
            mineWarPointGroup = GameObjectUtil.FindChildComponent<GridLayoutGroup>(window.ViewRoot, "Rect_Player/MineWarPointGroup");
            mineWarImage_Now = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/MineWarPointGroup/Image1/Image_Now");
            mineWarPointDict = new Dictionary<int, GameObject>();
            // Only three mine-war dots are looked up; UpdatePlayerTeamPosInfo hides any whose key
            // exceeds the mine-war team count.
            for (int i = 1; i <= 3; i++)
            {
                GameObject dot = GameObjectUtil.FindChild(window.ViewRoot, string.Format("Rect_Player/MineWarPointGroup/Image{0}", i));
                mineWarPointDict[i] = dot;
            }
            pointGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup");
            Image_Now = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup/Image_Now");
            sliderGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/SliderGroup");
            slider_Now = GameObjectUtil.FindChildComponent<Slider>(window.ViewRoot, "Rect_Player/SliderGroup/Slider");
            // Runs after every lookup above, since the handlers being attached read these fields.
            AddEvent();
            initLoopTeamHero();
        }

        private void AddEvent()
        {
            // An EventTrigger is added so that both dragging the slider and a plain click on it
            // reach OnSliderValue; the entry variable is reused for the second trigger after the
            // first is added.
            EventTrigger showPMInfo = slider_Now.gameObject.AddComponent<EventTrigger>();
            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;
            entry.callback.AddListener(OnSliderValue);
            showPMInfo.triggers.Add(entry);

            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(OnSliderValue);
            showPMInfo.triggers.Add(entry);
        }

        /// <summary>
        /// Time of the last slider-driven move. dragSliderIndex is the last index the slider
        /// targeted; -1 means none, and OnBeginDrag resets it on every list drag.
        /// </summary>
        private float dragSliderTime = 0;
        private int dragSliderIndex = -1;
        public void OnSliderValue(BaseEventData baseEventData)
        {
            int count = IsMineWarTeam ? EditTeamMineWarScrollList.TeamCount : EditTeamScrollListSet.TeamCount;
            // Maps the slider's 0..1 value to an item index, rounding up: with 5 teams, a value of
            // 0.6 gives ceil(0.6 * 4) = ceil(2.4) = 3.
            int removeIndex = Mathf.CeilToInt(slider_Now.value * (count - 1));

            int nearestIndex = mLoopListView.CurSnapNearestItemIndex;
            // Repeated drag events that land on the same index do nothing, so the list is only
            // retargeted when the index changes.
            if (dragSliderIndex == removeIndex)
            {
                return;
            }

            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = removeIndex;
            // For a target away from the nearest item, the panel first jumps to the neighbour one
            // step short of it and finishes that snap at once. The final snap therefore starts one
            // item away instead of crossing every item in between. An equal index skips the jump.
            if (removeIndex > nearestIndex)
            {
                mLoopListView.MovePanelToItemIndex(removeIndex - 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            else if (removeIndex < nearestIndex)
            {
                mLoopListView.MovePanelToItemIndex(removeIndex + 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            mLoopListView.SetSnapTargetItemIndex(removeIndex);
        }

        /// <summary>
        /// IsMineWarTeam is read from the window, not from currentTeamId, so the window's selected
        /// id must already be in the same range. For example, mine-war team MineWarFirstTeamId + 1
        /// opens at index 1, and normal team 3 at index 2.
        /// </summary>
        public void OnOpen(int currentTeamId)
        {
            int index = 0;
            int count = 0;
            if (IsMineWarTeam)
            {
                index = currentTeamId - EditTeamMineWarScrollList.MineWarFirstTeamId;
                count = EditTeamMineWarScrollList.TeamCount;

                // With a single mine-war team, horizontal scrolling is turned off so the lone item
                // can't be dragged.
                mLoopListView.ScrollRect.horizontal = EditTeamMineWarScrollList.TeamCount > 1;
            }
            else
            {
                index = currentTeamId - 1;
                count = EditTeamScrollListSet.TeamCount;

                mLoopListView.ScrollRect.horizontal = true;
            }
            // Snapping stays off while the panel is placed directly; OnBeginDrag turns it back on
            // when the user first drags.
            mLoopListView.ItemSnapEnable = false;
            mLoopListView.SetListItemCount(count, true);
            mLoopListView.MovePanelToItemIndex(index, 0);
        }

        public void UpdatePlayerTeamPosInfo(int currentTeamId)
        {
            if (IsMineWarTeam)
            {
                mineWarPointGroup.gameObject.SetActive(true);
                pointGroup.SetActive(false);
                sliderGroup.SetActive(false);
                // Each dot's visibility is refreshed on every call, so a change in mine-war team
                // count is picked up here.
                foreach (var pair in mineWarPointDict)
                {
                    pair.Value.SetActive(pair.Key <= EditTeamMineWarScrollList.TeamCount);
                    // The matching key is the offset from the first mine-war id plus one, so the
                    // first mine-war team lands on dot 1. The marker is moved under that dot and
                    // centred on it.
                    if (pair.Key == currentTeamId - EditTeamMineWarScrollList.MineWarFirstTeamId + 1) {
                        mineWarImage_Now.SetActive(true);
                        mineWarImage_Now.transform.SetParent(pair.Value.transform);
                        mineWarImage_Now.transform.localPosition = Vector3.zero;
                    }
                }
                // Forces the grid to lay out again after dots were shown or hidden.
                mineWarPointGroup.SetLayoutHorizontal();
            }
            else
            {
                mineWarPointGroup.gameObject.SetActive(false);
                bool isShowPoint = EditTeamScrollListSet.IsTeamShowPoint;
                pointGroup.SetActive(isShowPoint);
                sliderGroup.SetActive(!isShowPoint);
                if (isShowPoint)
                {
                    // Spaces teams 50 units apart starting at x = -100: team 1 sits at -100, team
                    // 3 at 0 and team 5 at 100.
                    Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 + (currentTeamId - 1) * 50,0);
                }
                else
                {
                    // Skipped for half a second after a slider move, so snap changes don't pull
                    // the handle back while the user is still using it.
                    if (Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                    {
                        // Inverse of the mapping in OnSliderValue: with 5 teams, team 4 gives 3 /
                        // 4 = 0.75.
                        slider_Now.value = (float)(currentTeamId - 1) / (EditTeamScrollListSet.TeamCount - 1);
                    }
                }
            }
        }

        void initLoopTeamHero()
        {
            LoopListViewInitParam listViewInitParam = LoopListViewInitParam.CopyDefaultInitParam();
            listViewInitParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            // The list is created with count -1 here; OnOpen later sets the real item count.
            mLoopListView.InitListView(-1, OnGetItem, listViewInitParam);
        }

        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // Converts the nearest item back to a team id with the same offset OnGetItem uses,
            // then has the window refresh.
            window.currentSelectTeamId = listView.CurSnapNearestItemIndex + (IsMineWarTeam ? EditTeamMineWarScrollList.MineWarFirstTeamId : 1);
            window.UpdatePlayerTeamPosInfo();
        }

        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            // Indexes outside 0..count-1 of the active range return null, which bounds the list at
            // both ends.
            if (index < 0)
            {
                return null;
            }
            if (IsMineWarTeam)
            {
                if (index >= EditTeamMineWarScrollList.TeamCount)
                {
                    return null;
                }
            }
            else if (index >= EditTeamScrollListSet.TeamCount)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            // Only an item with no children gets its five hero slots created, so children 0 to 4
            // are read below as positions 1 to 5.
            if (item.transform.childCount <= 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Hot/Window_Raids/HeroItem");
                }
            }
            int teamIndex = index + (IsMineWarTeam ? EditTeamMineWarScrollList.MineWarFirstTeamId : 1);
            // The item object is named after its team id.
            item.name = teamIndex.ToString();
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(teamIndex);
            for (int i = 0; i < 5; i++)
            {
                int position = i + 1;
                var heroObj = item.transform.GetChild(i).gameObject;
                heroObj.SetActive(true);
                // Each slot shows the hero at its 1-based position in the team;
                // window.ShowEditTeam is handed to the slot as its callback.
                RaidsHeroItemInfoScript.GetByComponent(heroObj).IniUI(teamData.GetHeroData(position), OpenHeroInfoType.battle, OpenHeroInfoFrom.hero_edit_team_view, window.ShowEditTeam);
            }
            return item;
        }

        private void OnBeginDrag()
        {
            // A list drag clears the slider's remembered index, so the next slider event always
            // retargets. It also re-enables the snapping that OnOpen turned off.
            dragSliderIndex = -1;
            mLoopListView.ItemSnapEnable = true;
        }

        private void OnEndDrag()
        {
            // The snap target is chosen from the horizontal release velocity and from where the
            // nearest item's left-top corner sits in the viewport.
            float velocity = mLoopListView.ScrollRect.velocity.x;
            int nearestIndex = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(nearestIndex);
            // If the nearest item isn't currently shown, pending snap data is cleared and no
            // target is set.
            if(item==null)
            {
                mLoopListView.ClearSnapData();
                return;
            }
            // Below 100 units of speed the list settles on the nearest item.
            if(Mathf.Abs(velocity)<100)
            {
                mLoopListView.SetSnapTargetItemIndex(nearestIndex);
            }
            else
            {
                Vector3 pos=mLoopListView.GetItemCornerPosInViewPort(item,ItemCornerEnum.LeftTop);
                // A fast fling moves at most one item. With the corner right of the viewport
                // origin, positive velocity goes back one and negative velocity stays. With the
                // corner left of it, positive velocity stays and negative velocity goes forward
                // one. At exactly 0 the sign alone decides. For example, nearest 3, corner x 20
                // and velocity 500 give target 2.
                if(pos.x>0)
                {
                    if(velocity>0)
                    {
                        mLoopListView.SetSnapTargetItemIndex(nearestIndex - 1);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(nearestIndex);
                    }
                }
                else if(pos.x < 0)
                {
                    if (velocity > 0)
                    {
                       mLoopListView.SetSnapTargetItemIndex(nearestIndex);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(nearestIndex + 1);
                    }
                }
                else
                {
                    if (velocity > 0)
                    {
                        mLoopListView.SetSnapTargetItemIndex(nearestIndex - 1);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(nearestIndex + 1);
                    }
                }
            }
        }
    }
}
