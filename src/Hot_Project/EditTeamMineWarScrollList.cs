/*
 * Drives a horizontally paged list of mine-war teams, one team per page, built from the shared
 * model's team data. A row of up to three point images marks the team in view. Team ids map to
 * list indices by subtracting MineWarFirstTeamId. The constructor wires the list and its
 * callbacks, and OnOpen must then set the item count and jump to a team. When a drag ends,
 * OnEndDrag picks the page to snap to, and the snapped page writes its id into both the model and
 * the window before the window redraws.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Hot_Project;
using TMPro;
using DG.Tweening;

namespace Hot_Project
{
    public class EditTeamMineWarScrollList
    {
        Window_EditTeamMineWar window;
        LoopListView2 mLoopListView;
        GridLayoutGroup mineWarPointGroup;
        /// <summary>
        /// Point images keyed 1 to 3, matching Image1..Image3 under the point group; key k stands
        /// for the team at list index k - 1.
        /// </summary>
        private Dictionary<int, GameObject> mineWarPointDict;
        /// <summary>
        /// Marker that is moved under whichever point image stands for the window's current team.
        /// </summary>
        GameObject Image_Now;

        public static int MineWarFirstTeamId
        {
            get
            {
                return 301;
            }
        }

        public static int CurSnapTeamId
        {
            get
            {
                return Singleton<EditTeamNewModel>.Instance.curMineWarSelectId;
            }
        }

        public static int TeamCount
        {
            get
            {
                if (Singleton<EditTeamNewModel>.Instance.mineWarTeamList != null)
                {
                    return Singleton<EditTeamNewModel>.Instance.mineWarTeamList.Count;
                }
                return 0; 
            }
        }

        public EditTeamMineWarScrollList(Window_EditTeamMineWar window, LoopListView2 mLoopListView)
        {
            this.window = window;
            this.mLoopListView = mLoopListView;
            mineWarPointGroup = window.ViewRoot.FindChildComponent<GridLayoutGroup>("Rect_TeamInfo/MineWarPointGroup");
            Image_Now = window.ViewRoot.FindChild("Rect_TeamInfo/MineWarPointGroup/Image1/Image_Now");
            mineWarPointDict = new Dictionary<int, GameObject>();
            // Only three points are looked up, so a fourth team or later has no point image.
            for (int i = 1; i <= 3; i++)
            {
                GameObject pointgo = window.ViewRoot.FindChild(string.Format("Rect_TeamInfo/MineWarPointGroup/Image{0}",i));
                mineWarPointDict[i] = pointgo;
            }
            initLoopTeamHero();
        }

        /// <summary>
        /// 集结战：玩家的队伍从currentTeamId开始显示，其他界面从301开始。
        /// </summary>
        public void OnOpen(int currentTeamId)
        {
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = currentTeamId;
            // Page to show; for example team 302 gives 302 - 301 = 1, the second page.
            int index = currentTeamId - MineWarFirstTeamId;
            mLoopListView.SetListItemCount(TeamCount);
            // Snapping stays off for this jump so the list rests on the requested page;
            // OnBeginDrag turns it on for the first user drag.
            mLoopListView.ItemSnapEnable = false;
            mLoopListView.MovePanelToItemIndex(index, 0);
            // With a single team, horizontal scrolling is turned off because there is nothing to
            // page to.
            mLoopListView.ScrollRect.horizontal = TeamCount > 1;
        }


        public void SetWindowInfo()
        {
            foreach (var kvPair in mineWarPointDict)
            {
                // A point is shown only when a team exists for it; with two teams, Image3 is
                // hidden.
                kvPair.Value.SetActive(kvPair.Key <= TeamCount);
                // Team 303 gives 303 - 301 + 1 = 3, so the marker moves under Image3; if no key
                // matches, the marker keeps its old parent.
                if (kvPair.Key == window.currentTeamId - MineWarFirstTeamId + 1)
                {
                    Image_Now.SetActive(true);
                    var trans = Image_Now.transform;
                    trans.SetParent(kvPair.Value.transform);
                    trans.localPosition = Vector3.zero;
                }
            }

            // Layout is recomputed after points are shown or hidden so the visible ones are
            // re-spaced.
            mineWarPointGroup.SetLayoutHorizontal();
        }

        private void initLoopTeamHero()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            // A very high speed limit means snapping is not held back by how fast the list is
            // still moving.
            initParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            // The count passed here is not the real one; OnOpen supplies it with SetListItemCount.
            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }

        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // Page index back to team id, e.g. index 2 becomes 303; the model and the window are
            // set to the same id before the window redraws.
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = listView.CurSnapNearestItemIndex + MineWarFirstTeamId;
            window.currentTeamId = listView.CurSnapNearestItemIndex + MineWarFirstTeamId;
            window.currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(window.currentTeamId);

            window.SetWindowInfo();
        }

        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            // A pooled item that was built before keeps its five slots; only a fresh one gets them
            // created.
            if (item.transform.childCount <= 0)
            {
                for (int i = 0; i < 5; ++i)
                {
                    HeroAndSoldierItem_New.CreateItem(item.gameObject);
                }
            }
            int teamId = index + MineWarFirstTeamId;

            item.name = teamId.ToString();
            TeamData for_show_teamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(teamId);
            // Child i is the slot for team position i + 1, so positions run 1 to 5.
            for (int i = 0; i < 5; ++i)
            {
                int position = i + 1;
                GameObject heroAndSoldierItem = item.transform.GetChild(i).gameObject;
                heroAndSoldierItem.SetActive(true);

                int heroId;
                for_show_teamData.heroDict.TryGetValue(position, out heroId);
                int troopId;
                for_show_teamData.troopDict.TryGetValue(position, out troopId);
                HeroAndSoldierItem_New.GetByComponent(heroAndSoldierItem).initUI(
                    for_show_teamData.GetHeroData(position),
                    for_show_teamData.GetTroopData(position),
                    for_show_teamData.GetArtifactData(position),
                    window.OnClickHero,
                    window.OnClickTeamTroop,
                    window.OnClickTeamArtifact,
                    ShowHeroAndSoldierType.Both,
                    position
                    );
            }
            return item;
        }

        void OnBeginDrag()
        {
            // Re-enables the snapping that OnOpen turned off.
            mLoopListView.ItemSnapEnable = true;
        }

        void OnEndDrag()
        {
            float vec = mLoopListView.ScrollRect.velocity.x;
            int itemIndex = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(itemIndex);
            if (item == null)
            {
                // When the nearest item is not on screen there is nothing to measure, so pending
                // snap data is dropped.
                mLoopListView.ClearSnapData();
                return;
            }
            // A slow release, under 100 on x, settles back on the nearest page.
            if (Mathf.Abs(vec) < 100)
            {
                mLoopListView.SetSnapTargetItemIndex(itemIndex);
                return;
            }
            Vector3 viewpos = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            // A left-top corner right of the viewport's left edge means the previous page is
            // partly in view: a rightward fling goes to it and a leftward one stays. Example: vec
            // 250, x 40, nearest 2 gives target 1.
            if (viewpos.x > 0)
            {
                if (vec > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex);
                }
            }
            else if (viewpos.x < 0)
            {
                // A corner left of the edge means the next page is partly in view, so a leftward
                // fling moves to it and a rightward one stays.
                if (vec > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex + 1);
                }
            }
            else
            {
                // When the page is exactly aligned, any fast fling moves one page in its
                // direction.
                if (vec > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(itemIndex + 1);
                }
            }
        }
    }
}
