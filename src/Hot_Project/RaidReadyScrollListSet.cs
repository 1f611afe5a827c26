/*
 * Drives a horizontally paged list of the player's normal teams, with one item per entry in
 * EditTeamNewModel.normalTeamList, and keeps a page indicator in step with it. Up to five teams
 * show a dot marker, and more teams switch to a slider whose pointer-down and drag events jump the
 * list. Drag release and slider input both set a snap target. Whenever the nearest item changes,
 * the 1-based team id is written back to the window and the window's UpdatePlayerTeamPosInfo runs.
 * OnOpen turns snapping off until the next drag begins.
 */
using UnityEngine;
using SuperScrollView;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Hot_Project
{
    public class RaidReadyScrollListSet
    {
        /// <summary>
        /// Read live from the model, so the item count and the indicator mode follow the current
        /// team list.
        /// </summary>
        public static int TeamCount => EditTeamNewModel.normalTeamList.Count;

        /// <summary>
        /// Up to five teams use the dot marker; above five the slider is used instead.
        /// </summary>
        public static bool IsTeamShowPoint => TeamCount <= 5;

        private Window_RaidReadyToBattleScript window;
        LoopListView2 mLoopListView;

        float dragStartPosX;

        GameObject pointGroup;
        GameObject Image_Now;
        GameObject sliderGroup;
        Slider slider_Now;
        /// <summary>
        /// Real time of the last slider-driven move, checked by UpdatePlayerTeamPosInfo so it does
        /// not move the handle during a drag.
        /// </summary>
        float dragSliderTime;
        /// <summary>
        /// Last slider index acted on; starting at -1 makes the first touch act, and repeats of the
        /// same index are ignored.
        /// </summary>
        int dragSliderIndex = -1;

        public RaidReadyScrollListSet(Window_RaidReadyToBattleScript window)
        {
            this.window = window;
            mLoopListView = window.ViewRoot.FindChildComponent<LoopListView2>("Rect_Player/ScrollView");
            pointGroup = window.ViewRoot.FindChild("Rect_Player/PointGroup");
            Image_Now = window.ViewRoot.FindChild("Rect_Player/PointGroup/Image_Now");
            sliderGroup = window.ViewRoot.FindChild("Rect_Player/SliderGroup");
            slider_Now = window.ViewRoot.FindChildComponent<Slider>("Rect_Player/SliderGroup/Slider");
            initLoopTeamHero();

            AddEvent();
        }

        private void AddEvent()
        {
            // Pointer-down and drag on the slider both go to OnSliderValue, so a tap jumps as well
            // as a drag.
            var trigger = slider_Now.gameObject.AddComponent<EventTrigger>();
            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener(OnSliderValue);
            trigger.triggers.Add(entry);
            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;
            entry.callback.AddListener(OnSliderValue);
            trigger.triggers.Add(entry);
        }

        public void OnSliderValue(BaseEventData baseEventData)
        {
            // Rounds up: with eight teams a value of 0.5 gives 3.5, so index 4 (team 5), and only
            // exactly 0 gives index 0.
            int index = Mathf.CeilToInt(slider_Now.value * (TeamCount - 1));
            int currentIndex = mLoopListView.CurSnapNearestItemIndex;
            if (dragSliderIndex == index)
                return;
            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = index;
            // Jumps of more than one item first move the panel instantly next to the target, so
            // the snap below animates a single step.
            if (index > currentIndex)
            {
                mLoopListView.MovePanelToItemIndex(index - 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            else if (index < currentIndex)
            {
                mLoopListView.MovePanelToItemIndex(index + 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            mLoopListView.SetSnapTargetItemIndex(index);
        }

        /// <summary>
        /// 编成窗口打开的时候，把列表停靠到队伍界面
        /// </summary>
        public void OnOpen(int currentTeamId)
        {
            mLoopListView.ItemSnapEnable = false;
            mLoopListView.SetListItemCount(TeamCount);
            // currentTeamId is 1-based, so team 1 is item 0; with snapping off, this direct move
            // stays put until OnBeginDrag turns snapping on.
            mLoopListView.MovePanelToItemIndex(currentTeamId - 1, 0);
        }

        public void UpdatePlayerTeamPosInfo()
        {
            //窗口队伍信息
            var isTeamShowPoint = IsTeamShowPoint;
            pointGroup.SetActive(isTeamShowPoint);
            sliderGroup.SetActive(!isTeamShowPoint);
            if (isTeamShowPoint)
            {
                // The marker starts at -100 and steps 50 per team: team 1 at -100, team 5 at 100.
                Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 + (window.currentSelectTeamId - 1) * 50, 0);
            }
            else
            {
                // This branch runs only with more than five teams, so TeamCount - 1 is at least 5;
                // the 0.5 s wait keeps it from overwriting the handle during a slider drag.
                if (Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                    slider_Now.value = ((float)(window.currentSelectTeamId - 1)) / (TeamCount - 1);
            }
        }

        private void initLoopTeamHero()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            //HeroListItemHubUI
            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }

        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // List indices are 0-based and team ids 1-based, so item 0 is team 1.
            window.currentSelectTeamId = listView.CurSnapNearestItemIndex + 1;
            window.UpdatePlayerTeamPosInfo();
        }

        private LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            //小于0或者大于现有总数量的时候返回null，那么此index的现有item的状态将不会发生改变
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }


            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");

            // Pooled items already hold their five hero boxes, so they are created only for a
            // fresh item.
            if (item.transform.childCount <= 0)
            {
                //生成初始英雄
                for (int i = 0; i < 5; i++)
                {
                    //生成小英雄
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem",1f);
                }
            }
            // The item index maps straight to the team id; the item is named after it and its team
            // data is fetched by it.
            int teamId = index + 1;
            item.name = teamId.ToString();
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(teamId);

            for (int k = 0; k < 5; k++)
            {
                // Hero positions are 1-based, so child k shows the hero at position k + 1.
                int postion = k + 1;
                //设置是否显示
                GameObject heroGameObj = item.transform.GetChild(k).gameObject;
                heroGameObj.SetActive(true);
                RaidsHeroItemInfoScript.GetByComponent(heroGameObj).IniUI(teamData.GetHeroData(postion), OpenHeroInfoType.NewRaidEditTeam, OpenHeroInfoFrom.FromNone,window.ShowEditTeam, null, 0, 0);
            }

            return item;
        }

        void OnBeginDrag()
        {
            dragStartPosX = UnityUtil.GetInputPos().x;
            mLoopListView.ItemSnapEnable = true;
        }

        void OnEndDrag()
        {
            dragStartPosX -= UnityUtil.GetInputPos().x;
            float speed = mLoopListView.ScrollRect.velocity.x;

            int index = mLoopListView.CurSnapNearestItemIndex;
            var nearestItem = mLoopListView.GetShownItemByItemIndex(index);
            // With the nearest item off screen there is nothing to snap to, so pending snap data
            // is cleared.
            if (nearestItem == null)
            {
                mLoopListView.ClearSnapData();
                return;
            }
            // Slow releases, under 100 in either direction, settle on the nearest item.
            if (Mathf.Abs(speed) < 100)
            {
                mLoopListView.SetSnapTargetItemIndex(index);
                return;
            }

            // For a flick, the nearest item's left edge in the viewport decides the target: e.g.
            // at x = 30, speed 400 goes back one item and speed -400 stays.
            Vector3 curNearestItemPos = mLoopListView.GetItemCornerPosInViewPort(nearestItem, ItemCornerEnum.LeftTop);
            if (curNearestItemPos.x > 0)
            {
                if (speed > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
            }
            else if (curNearestItemPos.x < 0)
            {
                if (speed > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
            else
            {
                if (speed > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
        }
    }
}
