/*
 * Runs the swipeable team strip of the tournament ready window: a LoopListView2 of team cards with
 * snapping, plus a dot marker or a slider that shows and picks the current team. The constructor
 * finds the widgets, sets up the list and hooks the slider, and OnOpen then sets the item count.
 * Drag callbacks and slider events choose a snap target, and each nearest-item change calls the
 * window's UpdatePlayerTeamPosInfo. TeamCount is 1, so IsTeamShowPoint is true and the slider
 * group is hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SuperScrollView;
using HotMsg;
using TMPro;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TournamentReadyScrollListSet
    {
        Window_TournamentReadyToBattle window;
        LoopListView2 mLoopListView;

        float dragStartPosX;
        GameObject pointGroup;
        GameObject Image_Now;
        GameObject sliderGroup;
        Slider slider_Now;
        /// <summary>
        /// -1 matches no index, so the first slider event always moves the list.
        /// </summary>
        int dragSliderIndex = -1;
        /// <summary>
        /// Time of the last slider move. UpdatePlayerTeamPosInfo leaves the slider alone for half a
        /// second after it, so the handle is not pulled back in the middle of a drag.
        /// </summary>
        float dragSliderTime;

        int teamIdRemain;

        public static int TeamCount => 1;

        /// <summary>
        /// Five or fewer teams use the dot marker and more use the slider. With TeamCount 1 this is
        /// true.
        /// </summary>
        public static bool IsTeamShowPoint => TeamCount <= 5;

        public TournamentReadyScrollListSet(Window_TournamentReadyToBattle window)
        {

            this.window = window;


            this.mLoopListView = GameObjectUtil.FindChildComponent<LoopListView2>(window.ViewRoot, "Rect_Player/ScrollView");
            this.pointGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup");
            this.Image_Now = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup/Image_Now");

            this.sliderGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/SliderGroup");
            this.slider_Now = GameObjectUtil.FindChildComponent<Slider>(window.ViewRoot, "Rect_Player/SliderGroup/Slider");


            initLoopTeamHero();

            AddEvent();
        }

        void AddEvent()
        {
            // The same handler answers both dragging and clicking the slider, so a tap on the
            // track moves the list too.
            EventTrigger trigger = slider_Now.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;
            UnityEngine.Events.UnityAction<BaseEventData> action = (eventData) => OnSliderValue(eventData);
            entry.callback.AddListener(action);
            trigger.triggers.Add(entry);

            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(action);
            trigger.triggers.Add(entry);
        }

        public void OnSliderValue(BaseEventData baseEventData)
        {
            // Maps the 0..1 slider value onto an item index by rounding up. With 5 teams, a value
            // of 0.3 gives 0.3*4 = 1.2, so index 2. With one team the product is always 0.
            var value = Mathf.CeilToInt(slider_Now.value * (TeamCount - 1));
            var curIndex = mLoopListView.CurSnapNearestItemIndex;
            if (dragSliderIndex == value)
                return;

            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = value;

            // For a jump, the panel is first placed on the neighbour just before the target and
            // the snap is finished at once. SetSnapTargetItemIndex then animates only the last
            // step.
            if (value > curIndex)
            {
                //移动到下一个滑块，可能只移动一个滑块
                mLoopListView.MovePanelToItemIndex(value - 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            else if (value < curIndex)
            {
                //移动到上一个滑块，一次只移动一个
                mLoopListView.MovePanelToItemIndex(value + 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            // This also runs when the value equals the current index, which re-snaps to the
            // current item.
            mLoopListView.SetSnapTargetItemIndex(value);
        }

        public void OnOpen(int currentTeamId)
        {
            this.teamIdRemain = currentTeamId;
            // Snapping stays off until the user starts dragging, and OnBeginDrag turns it on.
            mLoopListView.ItemSnapEnable = false;
            mLoopListView.SetListItemCount(TeamCount, true);
            mLoopListView.MovePanelToItemIndex(0, 0);
        }


        public void UpdatePlayerTeamPosInfo()
        {
            var showPoint = IsTeamShowPoint;
            sliderGroup.SetActive(!showPoint);

            if (showPoint)
            {
                // The dot marker steps 50 units from -100: team 1 sits at -100, team 3 at 0 and
                // team 5 at 100.
                Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 + (window.currentSelectTeamId - 1) * 50, 0);
            }
            else
            {
                // Within 0.5 s of a slider move this is skipped so the user's drag wins. Otherwise
                // the handle goes to (id-1)/(TeamCount-1), e.g. team 3 of 5 gives 0.5.
                if (Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                    slider_Now.value = (float)(window.currentSelectTeamId - 1) / (TeamCount - 1);
            }
        }

        void initLoopTeamHero()
        {
            LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
            param.mSnapVecThreshold = 99999f;
            // The three callbacks are attached before InitListView, and OnOpen later supplies the
            // real item count.
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            mLoopListView.InitListView(-1, OnGetItem, param);
        }

        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            window.UpdatePlayerTeamPosInfo();
        }

        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {            
            // Indexes outside 0..TeamCount-1 get no item, which keeps the list bounded to the team
            // count.
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            // Five hero slots are created only the first time a pooled item is used. A recycled
            // item already has them and reuses them.
            if (item.transform.childCount <= 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    global::RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem", 1f);
                }
            }

            // Every card shows the team with ATTTeamID, whatever its index.
            item.name = HotSingleton<RaidsModel>.Instance.ATTTeamID.ToString();
            var teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.ATTTeamID);
            int heroPos;
            for (int i = 0; i < 5; i++)
            {
                // Hero positions are 1-based, so child 0 shows position 1 and child 4 shows
                // position 5.
                heroPos = i + 1;
                var go = item.transform.GetChild(i).gameObject;
                go.SetActive(true);
                // Tapping any hero slot opens the window's team editor.
                go.GetComponent<global::RaidsHeroItemInfoScript>().IniUI(teamData.GetHeroData(heroPos), OpenHeroInfoType.Battle, OpenHeroInfoFrom.Tavern,
                    () => { window.ShowEditTeam(); });
            }
            return item;
        }

        void OnBeginDrag()
        {
            // Snapping is switched on at the first drag and stays on.
            dragStartPosX = UnityUtil.GetInputPos().x;
            mLoopListView.ItemSnapEnable = true;
        }

        void OnEndDrag()
        {
            // After this line, dragStartPosX holds the start x minus the end x of the drag.
            dragStartPosX -= UnityUtil.GetInputPos().x;
            float moveSpeed = mLoopListView.ScrollRect.velocity.x;
            int curIndex = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 curItem = mLoopListView.GetShownItemByItemIndex(curIndex);
            // With no shown item at the nearest index there is nothing to snap to, so pending snap
            // data is cleared.
            if (curItem == null)
            {
                mLoopListView.ClearSnapData();
                return;
            }
            // A slow release, under 100 units per second on x, snaps back to the nearest item.
            if (Mathf.Abs(moveSpeed) < 100)
            {
                mLoopListView.SetSnapTargetItemIndex(curIndex);
            }
            else
            {
                // A fast release uses the nearest item's left-top corner in the viewport together
                // with the velocity sign. A corner right of 0 with positive velocity goes to the
                // previous item, and a corner left of 0 with negative velocity goes to the next
                // item. The opposite pairs stay on the current item. A corner exactly at 0 goes
                // back for positive velocity and forward otherwise.
                Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(curItem, ItemCornerEnum.LeftTop);
                if (pos.x > 0)
                {
                    if (moveSpeed > 0)
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex - 1);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex);
                    }
                }
                else if (pos.x < 0)
                {
                    if (moveSpeed > 0)
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex + 1);
                    }
                }
                else
                {
                    if (moveSpeed > 0)
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex - 1);
                    }
                    else
                    {
                        mLoopListView.SetSnapTargetItemIndex(curIndex + 1);
                    }
                }
            }
        }

    }
}
