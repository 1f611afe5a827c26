/*
 * Drives the team strip of the battle-ready window: a LoopListView2 with one page per team,
 * snapping handled by custom code, and a position marker shown either as dots or as a slider. The
 * constructor finds the views under the window's root, sets up the list callbacks and hooks the
 * slider events. OnOpen sets the item count and scrolls back to the first page. Snap changes tell
 * the window to refresh, and UpdatePlayerTeamPosInfo moves the marker to the window's
 * currentSelectTeamId.
 */
using SuperScrollView;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Hot_Project
{
    [GameBindBinder(typeof(BalanceReadyScrollListSet))]
    public class BalanceReadyScrollListSet
    {
        Window_BalanceReadyToBattle window;
        SuperScrollView.LoopListView2 mLoopListView;
        float dragStartPosX;
        GameObject pointGroup;
        GameObject Image_Now;
        GameObject sliderGroup;
        Slider slider_Now;

        int dragSliderIndex = -1;
        float dragSliderTime = 0;
        public static int TeamCount
        {
            get
            {
                return 1;       // 对战地图，双方各上阵一支队伍
            }
        }
        
        /// <summary>
        /// With TeamCount fixed at 1, this is true, so the dot marker is used and the slider group
        /// stays hidden.
        /// </summary>
        public static bool IsTeamShowPoint
        {
            get { return TeamCount <= 5;}
        }
        public BalanceReadyScrollListSet(Window_BalanceReadyToBattle window)
        {
            this.window = window;
            mLoopListView =  GameObjectUtil.FindChildComponent<LoopListView2>(window.ViewRoot, "Rect_Player/ScrollView");
            pointGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup");
            Image_Now = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/PointGroup/Image_Now");

            sliderGroup = GameObjectUtil.FindChild(window.ViewRoot, "Rect_Player/SliderGroup");
            slider_Now = GameObjectUtil.FindChildComponent<Slider>(window.ViewRoot, "Rect_Player/SliderGroup/Slider");

            //初始队伍英雄
            initLoopTeamHero();
            AddEvent();
        }

        void AddEvent()
        {
            // Adds a new EventTrigger on each call, so this should run only once, from the
            // constructor. Drag and click share one callback.
            EventTrigger trigger = slider_Now.gameObject.AddComponent<EventTrigger>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;
            var callback = new UnityEngine.Events.UnityAction<BaseEventData>(OnSliderValue);
            entry.callback.AddListener(callback);
            trigger.triggers.Add(entry);

            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(callback);
            trigger.triggers.Add(entry);
        }

        public void OnSliderValue(BaseEventData baseEventData)
        {
            // Maps the slider's 0–1 value to a team index by rounding up. With the current
            // TeamCount of 1 the factor is 0, so the index is always 0.
            int sliderIndex = Mathf.CeilToInt(slider_Now.value * (TeamCount - 1));
            int snapIndex = mLoopListView.CurSnapNearestItemIndex;
            // Repeated events that land on the same index are ignored. The timestamp lets
            // UpdatePlayerTeamPosInfo avoid overwriting the slider for 0.5 s after the user moves
            // it.
            if (dragSliderIndex == sliderIndex)
                return;

            dragSliderTime = Time.realtimeSinceStartup;
            dragSliderIndex = sliderIndex;
            // Jumps the panel to the neighbour of the target first, so the snap that follows
            // animates only one step instead of scrolling across every page in between.
            if (sliderIndex > snapIndex)
            {
                mLoopListView.MovePanelToItemIndex(sliderIndex - 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            else if (sliderIndex < snapIndex)
            {
                mLoopListView.MovePanelToItemIndex(sliderIndex + 1, 0);
                mLoopListView.FinishSnapImmediately();
            }
            mLoopListView.SetSnapTargetItemIndex(sliderIndex);
        }

        int teamIdRemain = 0;
        public void OnOpen(int currentTeamId)
        {
            teamIdRemain = currentTeamId;

            // Snapping stays off until a drag starts; OnBeginDrag turns it on.
            mLoopListView.ItemSnapEnable = false;
            mLoopListView.SetListItemCount(TeamCount, true);
            mLoopListView.MovePanelToItemIndex(0, 0);
        }

        public void UpdatePlayerTeamPosInfo()
        {
            bool showPoint = IsTeamShowPoint;
            sliderGroup.SetActive(showPoint == false);
            if (showPoint)
            {
                // The dot moves 50 units per team from x = −100. Team 1 sits at −100 and team 3 at
                // 0.
                Image_Now.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 + (window.currentSelectTeamId - 1) * 50,0);
            }
            else
            {
                //用户拖动滑动条的时候不设置值，因为这种情况拖动停下来的时候不可能当前选择team和当前滑动条值的team编号吻合的，之前尝试过用这种
                //纠正回弹。结果拖动过程中不能拖YY
                if(Time.realtimeSinceStartup - dragSliderTime > 0.5f)
                    slider_Now.value = (float)(window.currentSelectTeamId - 1) / (float)(TeamCount - 1);
            }
        }

        void initLoopTeamHero()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mSnapVecThreshold = 99999;//设置一个很大的值，禁止列表直接跳转到最近项目
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;

            mLoopListView.InitListView(-1, OnGetItem, initParam);
        }
        
        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            this.window.UpdatePlayerTeamPosInfo();
        }

        /// <summary>
        /// Indexes outside 0 to TeamCount−1 get no item. Every page that is served shows the
        /// model's BanAtkTeamID team, whatever its index.
        /// </summary>
        LoopListViewItem2 OnGetItem(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= TeamCount)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("HeroListItemHubUI");
            // A recycled list item keeps its five hero children, so they are built only for a
            // fresh item.
            if (item.transform.childCount <= 0)
            {
                for (int i = 0; i < 5; ++i)
                {
                    RaidsHeroItemInfoScript.GetHeroItem(item.gameObject, "Window_Raids/HeroItem");
                }
            }
            item.name = HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID.ToString();

            TeamData tdata = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID);

            for (int j = 0; j < 5; j++)
            {
                // Team slots are numbered from 1, while child indexes start at 0.
                int position = j + 1;
                GameObject heroObj = item.transform.GetChild(j).gameObject;
                heroObj.SetActive(true);
                RaidsHeroItemInfoScript heroInfoScript = RaidsHeroItemInfoScript.GetByComponent(heroObj);
                heroInfoScript.IniUI(tdata.GetBalanceHeroData(position), OpenHeroInfoType.BalanceTeam, OpenHeroInfoFrom.None, window.ShowEditTeam, null, 0, HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID);
            }

            return item;
        }

        void OnBeginDrag()
        {
            // Records where the drag started and turns snapping on for the release.
            dragStartPosX = UnityUtil.GetInputPos().x;
            mLoopListView.ItemSnapEnable = true;
        }

        void OnEndDrag()
        {
            dragStartPosX -= UnityUtil.GetInputPos().x;

            float vec = mLoopListView.ScrollRect.velocity.x;
            int nearestIndex = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(nearestIndex);
            if (item == null)//最近的项目未生成
            {
                mLoopListView.ClearSnapData();//使用默认吸附逻辑
                return;
            }
            // Below 100 units of horizontal velocity, the list settles back on the nearest item.
            if (Mathf.Abs(vec) < 100)//速度不够，不能滑到下一项
            {
                mLoopListView.SetSnapTargetItemIndex(nearestIndex);
                return;
            }
            Vector3 itemLocalVec = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);//获取左上角坐标
            // If the nearest item's left-top corner lies right of the viewport origin, positive
            // velocity targets the previous index and negative velocity keeps the nearest one.
            if (itemLocalVec.x > 0)
            {
                if (vec > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(nearestIndex - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(nearestIndex);
                }
            }
            else if (itemLocalVec.x < 0)
            {
                if (vec > 0)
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
                if (vec > 0)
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
