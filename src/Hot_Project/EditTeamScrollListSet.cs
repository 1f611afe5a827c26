/*
 * Drives the horizontal team carousel of the team-edit window: a LoopListView2 shows one page per
 * entry in EditTeamNewModel.normalTeamList, and each page holds five hero/troop slots. The
 * carousel position is mirrored by a row of dots when there are five or fewer teams, and by a
 * slider when there are more; dragging or clicking the slider moves the list toward the chosen
 * team. When the snapped item changes, the window's currentTeamId (list index + 1) and its team
 * data are updated and the window redraws. The constructor must run first, because it finds the
 * indicator objects, initialises the list with its callbacks and hooks up the slider events.
 */
using DG.Tweening;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project {
    public class EditTeamScrollListSet
    {
        private const bool testAddTeam = false;
        private static int testCount = -1;

        private Window_EditTeam window;
        private LoopListView2 mLoopListView;
        
        private float dragStartPosX;

        private GameObject pointGroup;
        private GameObject Image_Now;
        private GameObject sliderGroup;
        private Slider slider_Now;
        /// <summary>
        /// Last team index the slider jumped to. It starts at -1 so that the first slider event is
        /// never skipped as a repeat.
        /// </summary>
        private int dragSliderIndex = -1;
        /// <summary>
        /// Real time of the last slider jump. SetWindowInfo waits 0.5 s after it before moving the
        /// slider from code, so a drag in progress is not overwritten.
        /// </summary>
        private float dragSliderTime;
        
        
        public static int TeamCount
        {
            get
            {
                var count = EditTeamNewModel.normalTeamList.Count;
                return count;
            }
        }

        /// <summary>
        /// The dot indicator is used for up to five teams and the slider otherwise. SetWindowInfo
        /// places the dot marker from -100 to 100 in steps of 50, which fits five dots.
        /// </summary>
        public static bool IsTeamShowPoint
        {
            get
            {
                return TeamCount <= 5;
            }
        }

        public EditTeamScrollListSet(Window_EditTeam window, LoopListView2 mLoopListView)
        {
            this.window = window;
            this.mLoopListView = mLoopListView;
            
            pointGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_TeamInfo/PointGroup");
            Image_Now = GameObjectUtil.FindChild(window.ViewRoot, "Rect_TeamInfo/PointGroup/Image_Now");
            
            sliderGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_TeamInfo/SliderGroup");
            slider_Now = GameObjectUtil.FindChildComponent<Slider>(window.ViewRoot, "Rect_TeamInfo/SliderGroup/Slider");

            initLoopTeamHero();

            AddEvent();
        }

        private void AddEvent()
        {
            // Both Drag and PointerClick go to OnSliderValue, because the slider value can change
            // through either event.
            var eventTrigger = slider_Now.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;

            entry.callback.AddListener(OnSliderValue);
            eventTrigger.triggers.Add(entry);
            
            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
                
            entry.callback.AddListener(OnSliderValue);
            eventTrigger.triggers.Add(entry);
        }

        public void OnSliderValue(BaseEventData baseEventData)
        {
            // Snapping is turned on here so that the SetSnapTargetItemIndex call at the end takes
            // effect.
            mLoopListView.ItemSnapEnable = true;
            
            // Maps the 0..1 slider value to a team index, rounding up. For example, with 8 teams a
            // value of 0.5 gives ceil(3.5) = 4.
            var curIndex = Mathf.CeilToInt(slider_Now.value * (TeamCount-1));
            var selectIndex = mLoopListView.CurSnapNearestItemIndex;
            // Repeated events for the same index are ignored, so a drag does not restart the jump
            // on every frame.
            if (dragSliderIndex == curIndex)
            {
                return;
            }
            
            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = curIndex;
            
            // The panel is placed at once on the neighbour of the target, on the side it comes
            // from, so that only the final one-item step animates. For example, going from 1 to 5
            // places the panel at 4 and then snaps to 5.
            if (curIndex > selectIndex)
            {
                mLoopListView.MovePanelToItemIndex(curIndex - 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            else if(curIndex < selectIndex)
            {
                mLoopListView.MovePanelToItemIndex(curIndex + 1, 0);
                mLoopListView.FinishSnapImmediately();
            }

            mLoopListView.SetSnapTargetItemIndex(curIndex);
        }
            
        public void OnOpen(int currentTeamId)
        {
            // Snapping is off while opening, so MovePanelToItemIndex places the page directly.
            // OnBeginDrag and OnSliderValue turn it back on.
            mLoopListView.ItemSnapEnable = false;
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = currentTeamId;
            // Team ids start at 1 and list indices at 0.
            var index = currentTeamId - 1;

            mLoopListView.SetListItemCount(TeamCount);
            mLoopListView.MovePanelToItemIndex(index, 0);
            
            // Horizontal swiping is disabled while the guide is running.
            mLoopListView.ScrollRect.horizontal = !Singleton<GuideManager>.Instance.IsGuide;
        }

        public void SetWindowInfo()
        {
            var isShowPoint = IsTeamShowPoint;
            pointGroup.SetActive(isShowPoint);
            sliderGroup.SetActive(!isShowPoint);

            if (isShowPoint)
            {
                // For example, team 1 puts the marker at -100 and team 3 puts it at 0.
                Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 + (window.currentTeamId - 1) * 50, 0);
            }
            else
            {
                // The slider is set to (id - 1) / (TeamCount - 1), for example team 4 of 7 gives
                // 0.5. This branch runs only when TeamCount is above five, so the divisor is never
                // zero.
                if (Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                {
                    slider_Now.value = (float) (window.currentTeamId - 1) / (TeamCount - 1);
                }
                
            }
        }



        /// <summary>
        /// 初始化队伍英雄列表.
        /// </summary>
        private void initLoopTeamHero()
        {
            // The snap velocity threshold is set very large; OnEndDrag picks the snap target with
            // its own velocity rule.
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            // The list starts with a count of -1; OnOpen sets the real count with
            // SetListItemCount.
            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }

        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // Converts the 0-based snapped index into the 1-based team id that the model and
            // window use.
            window.currentTeamId = listView.CurSnapNearestItemIndex + 1;
            
            Singleton<EditTeamNewModel>.Instance.curMineWarSelectId = window.currentTeamId;
            window.currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(window.currentTeamId);
            window.SetWindowInfo();
        }


        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            // Returning null for an out-of-range index means the list gets no item at that
            // position.
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }
            
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            
            // A list item instance can be reused. Its five slot children are created only the
            // first time, and every later call refreshes the existing children below.
            if (item.transform.childCount <= 0)
            {
                for (var i = 0; i < 5; i++)
                {
                    HeroAndSoldierItem_New.CreateItem(item.gameObject);
                }
            }

            var teamEnum = index + 1;
            item.name = teamEnum.ToString();

            var teamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(teamEnum);
            for (int i = 0; i < 5; i++)
            {
                
                var pos = i + 1;
                var heroAndSoldierItem = item.transform.GetChild(i).gameObject;
                heroAndSoldierItem.SetActive(true);

                teamData.heroDict.TryGetValue(pos, out var heroIndex);
                teamData.troopDict.TryGetValue(pos, out var troopIndex);
                var itemLogic = HeroAndSoldierItem_New.GetByComponent(heroAndSoldierItem);
                // Slots are numbered 1 to 5, and each one gets its hero, troop and artifact data
                // along with the window's click handlers.
                itemLogic.initUI(teamData.GetHeroData(pos), teamData.GetTroopData(pos), teamData.GetArtifactData(pos), window.OnClickHero, window.OnClickTeamTroop,
                    window.OnClickTeamArtifact, ShowHeroAndSoldierType.Both, pos, 0);
            }
            return item;
        }

        void OnBeginDrag()
        {
            // 记录拖拽起始位置
            dragStartPosX = UnityUtil.GetInputPos().x;

            // Turns snapping back on at the start of a drag, since OnOpen leaves it off.
            mLoopListView.ItemSnapEnable = true;
        }

        void OnEndDrag()
        {
            // 计算最近停留在哪个位置
            dragStartPosX -= UnityUtil.GetInputPos().x;
            
            
            // The horizontal scroll velocity at release decides whether to snap where the item
            // sits or to move on to a neighbour.
            var v = mLoopListView.ScrollRect.velocity.x;
            int nItemIndex = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 nearestItem = mLoopListView.GetShownItemByItemIndex(nItemIndex);
            // If the nearest item is not on screen, the snap data is cleared and no target is
            // chosen.
            if (nearestItem == null)
            {
                mLoopListView.ClearSnapData();
                return;
            }

            //速度太小了 按照放下来位置设定key
            if (Mathf.Abs(v) < 100)
            {
                mLoopListView.SetSnapTargetItemIndex(nItemIndex);
                return;
            }

            // The left-top corner of the nearest item shows which way it has been pulled. When it
            // lies right of the origin, a positive velocity goes on to the previous item and a
            // negative one settles back on it. When it lies left, a negative velocity goes on to
            // the next item. When it sits exactly at the origin, the velocity sign alone picks the
            // neighbour.
            Vector3 corner = mLoopListView.GetItemCornerPosInViewPort(nearestItem, ItemCornerEnum.LeftTop);
            if (corner.x > 0)
            {
                if (v > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex);
                }
            }
            else if (corner.x < 0)
            {
                if (v > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex + 1);
                }
            }
            else
            {
                if (v > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(nItemIndex + 1);
                }
            }
        }


    }
}
