/*
 * Drives a horizontally paged hero-team list of three teams and keeps it in step with a page
 * marker or slider. The constructor finds the indicator objects, sets up the list with drag and
 * snap callbacks, then hooks the slider's pointer-down and drag events. OnEndDrag picks a snap
 * target from release speed and item position, and OnSliderValue picks one from the slider value.
 * Whenever the nearest item changes, the 1-based team number goes back to the window. OnOpen
 * leaves snapping off until a drag or a slider touch turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperScrollView;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Hot_Project
{
    public class NewRaidPlayerTeamScrollListSet
    {
        /// <summary>
        /// Fixed at three, so IsTeamShowPoint is true and the dot marker, not the slider, is shown.
        /// </summary>
        public static int TeamCount => 3;

        public static bool IsTeamShowPoint => TeamCount <= 5;
        const bool testAddTeam = false;
        private static int testCount = -1;

        private Window_NewRaidPlayerInfo window;
        LoopListView2 mLoopListView;

        float dragStartPosX;

        GameObject pointGroup;
        GameObject Image_Now;
        GameObject sliderGroup;
        Slider slider_Now;
        /// <summary>
        /// Real time of the last slider-driven move; SetWindowInfo leaves the slider alone for 0.5
        /// s after it so the handle is not pulled back mid-drag.
        /// </summary>
        float dragSliderTime;
        /// <summary>
        /// Scratch value written by OnGetItem and used only to name the item it is building.
        /// </summary>
        private int TeamId;
        /// <summary>
        /// Last index requested from the slider; starting at -1 makes the first touch act, and
        /// repeat events for the same index are ignored.
        /// </summary>
        int dragSliderIndex = -1;

        public NewRaidPlayerTeamScrollListSet(Window_NewRaidPlayerInfo window,LoopListView2 mLoopListView)
        {
            this.window = window;
            this.mLoopListView = mLoopListView;
            pointGroup = window.ViewRoot.FindChild("GameButton_BlackBg/Rect_Player/Rect_TeamInfo/PointGroup");
            Image_Now = window.ViewRoot.FindChild("GameButton_BlackBg/Rect_Player/Rect_TeamInfo/PointGroup/Image_Now");
            sliderGroup = window.ViewRoot.FindChild("GameButton_BlackBg/Rect_Player/Rect_TeamInfo/SliderGroup");
            slider_Now = window.ViewRoot.FindChildComponent<Slider>("GameButton_BlackBg/Rect_Player/Rect_TeamInfo/SliderGroup/Slider");
            initLoopTeamHero();

            AddEvent();
        }

        private void AddEvent()
        {
            // An EventTrigger added at runtime routes both pointer-down and drag to OnSliderValue,
            // so a tap and a drag both move the list.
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
            // OnOpen turns snapping off, so it is turned back on before any snap target is set.
            mLoopListView.ItemSnapEnable = true;
            // Maps the 0..1 slider value to an item index, rounding up: with three teams a value
            // of 0.3 gives 0.6 and so index 1, and only exactly 0 gives index 0.
            int index = Mathf.CeilToInt(slider_Now.value * (TeamCount - 1));
            int currentIndex = mLoopListView.CurSnapNearestItemIndex;
            if (dragSliderIndex == index)
                return;
            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = index;
            // For a jump of more than one item, the panel first moves instantly next to the target
            // (from 0 towards 2 it jumps to 1), so the snap that follows animates a single step.
            if (index > currentIndex)
            {
                mLoopListView.MovePanelToItemIndex(index - 1,0);
                mLoopListView.FinishSnapImmediately();
            }
            else if (index < currentIndex)
            {
                mLoopListView.MovePanelToItemIndex(index + 1,0);
                mLoopListView.FinishSnapImmediately();
            }
            // When index equals the current one, this simply re-snaps onto it.
            mLoopListView.SetSnapTargetItemIndex(index);
        }

        /// <summary>
        /// 编成窗口打开的时候，把列表停靠到队伍界面
        /// </summary>
        public void OnOpen(int currentTeamNumber)
        {
            window.Text_TeamInfo.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", currentTeamNumber);
            // The marker steps 50 per team from -50: team 1 at -50, team 2 at 0, team 3 at 50.
            Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50 + (window.currentTeamNumber - 1) * 50, 0);
            // Snap stays off so the direct move below is not pulled elsewhere; OnBeginDrag and
            // OnSliderValue turn it on again.
            mLoopListView.ItemSnapEnable = false;
            int index = currentTeamNumber - 1;
            // The list starts with count -1 in initLoopTeamHero; the real count is set here.
            mLoopListView.SetListItemCount(TeamCount);
            mLoopListView.MovePanelToItemIndex(index, 0);
        }

        public void SetWindowInfo()
        {
            window.Text_TeamInfo.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", window.currentTeamNumber);
            var isTeamShowPoint = IsTeamShowPoint;
            pointGroup.SetActive(isTeamShowPoint);
            sliderGroup.SetActive(!isTeamShowPoint);
            if (isTeamShowPoint)
            {
                Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50 + (window.currentTeamNumber - 1) * 50, 0);
            }
            else
            {
                // Within 0.5 s of a slider move the handle is left as the user holds it; otherwise
                // team n sits at (n-1)/(TeamCount-1).
                if (Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                    slider_Now.value = ((float)(window.currentTeamNumber - 1)) / (TeamCount - 1);
            }
        }

        public void initLoopTeamHero()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mSnapVecThreshold = 99999;
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            // Within this class, OnSnapNearestChanged is the only place scrolling changes the
            // window's team number.
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
            //HeroListItemHubUI
            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }

        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // List indices are 0-based and team numbers 1-based, so item 0 is team 1.
            window.currentTeamNumber = listView.CurSnapNearestItemIndex + 1;
            window.SetWindowInfo();
        }

        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            //小于0或者大于现有总数量的时候返回null，那么此index的现有item的状态将不会发生改变
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }


            // Items come from a pool by prefab name, so a reused item already holds its five hero
            // boxes and the creation loop runs only for a fresh one.
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");

            if (item.transform.childCount <= 0)
            {
                //生成初始英雄
                for (int i = 0; i < 5; i++)
                {
                    //生成小英雄
                    RaidHeroTroopInfoScript.GetListItemBox(item.gameObject);
                }
            }
            if (index == 0)
            {
                TeamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1;
            }
            else if(index == 1)
            {
                TeamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_2;
            }
            else if(index == 2)
            {
                TeamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_3;
            }
            item.name = TeamId.ToString();
            // MatchTeamDic is keyed by the 0-based item index, not the team id, and each list must
            // hold at least five heroes because slots 0..4 index it directly.
            if (HotSingleton<RaidsModel>.Instance.MatchTeamDic.TryGetValue(index, out List<HeroData> heroDataList))
            {
                for (int k = 0; k < 5; k++)
                {
                    //设置是否显示
                    GameObject heroGameObj = item.transform.GetChild(k).gameObject;
                    heroGameObj.SetActive(true);
                    heroGameObj.GetComponent<RaidHeroTroopInfoScript>().initUI(k, heroDataList[k],
                        () =>
                        {

                        },
                        (relation) => {

                        },
                        0);
                }
            }

            return item;
        }

        void OnBeginDrag()
        {
            // Enabling snap at drag start undoes the off state left by OnOpen.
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
            
            // For a flick, the nearest item's left edge in the viewport decides the target: x > 0
            // means it sits to the right of the viewport edge, x < 0 to the left.
            Vector3 curNearestItemPos = mLoopListView.GetItemCornerPosInViewPort(nearestItem, ItemCornerEnum.LeftTop);
            // Example: nearest index 1 with its left edge at x = 30; speed 400 targets index 0,
            // while speed -400 keeps index 1.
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
