
/*
 * Base for screen elements that tell taps, long presses and drags apart on one object.
 * SetBaseMonoSkin stores the skin's object, runs Awake to hook press, release and drag events on
 * operateObj, and ties Update to the skin's update event. A press records its time and position;
 * Update then fires OnLongPress once if the press lasts over 1.2 s without a drag. A release fires
 * OnClick if no long press fired, the press lasted at most 1.5 s, and there was no drag or the
 * pointer moved under 10 units. The release click is skipped when a raycast on the person layer
 * claims the tap.
 */
using System;
using UnityEngine;

using UnityEngine.EventSystems;

namespace Hot_Project{
    public class QuestScreenElement
    {
        //my code start here
        public Transform transform;
        public GameObject gameObject;

        /// <summary>
        /// The 1.5 s click window only matters when no long-press handler is set. With OnLongPress
        /// null, a release at 1.4 s still clicks. With it set, Update fires at 1.2 s and the later
        /// release skips OnClick.
        /// </summary>
        private const float CheckClickTime = 1.5f; //点击事件的判断时间
        private const float CheckLongPressTime = 1.2f; //长按事件的判断时间

        protected Action<GameObject> OnClick;
        protected Action<GameObject> OnLongPress;

        /// <summary>
        /// 是否拖拽
        /// </summary>
        private bool isDrag;
        /// <summary>
        /// 是否点击了
        /// </summary>
        private bool isDown;
        /// <summary>
        /// 点击时间
        /// </summary>
        private float downTime;
        /// <summary>
        /// 是否长按
        /// </summary>
        private bool isLongPress;
        /// <summary>
        /// 记录点击位置
        /// </summary>
        private Vector2 downPos;

        /// <summary>
        /// gameObject must be assigned before Awake, because operateObj falls back to it.
        /// </summary>
        protected virtual void SetBaseMonoSkin(MonoSkin skin)
        {
            this.gameObject = skin.gameObject;
            this.transform = skin.transform;
            Awake();
            skin.OnUpdateEvent += this.Update;
        }
        /// <summary>
        /// 是否用操作组件 不指定的话 默认使用 gameObject 操作
        /// </summary>
        protected GameObject operateObj { get; set; }

        /// <summary>
        /// An operateObj set before this runs is kept, so input can come from another object;
        /// otherwise gameObject is used.
        /// </summary>
        protected virtual void Awake()
        {
            if (operateObj == null)
            {
                operateObj = gameObject;
            }
            //按下 和松开  用操作组件进行处理
            UIEventListener.Get(operateObj).onDownEvent = onDownEvent;  
            UIEventListener.Get(operateObj).onUpEvent = onUpEvent;
            UIEventListener.Get(operateObj).onBeginDrag = OnBeginDrag;
            UIEventListener.Get(operateObj).onDrag = OnDrag;
        }

        /// <summary>
        /// Subclasses override these: the first turns on the person-layer raycast on release, and
        /// the second controls whether a press sends the screen-down notification.
        /// </summary>
        protected virtual bool IsCheckClickPerson { get { return false; } }
        protected virtual bool IsDownEvent { get { return true; } }


        public void SetClickEvent(Action<GameObject> OnClick)
        {
            this.OnClick = OnClick;
        }
        protected virtual void Update()
        {
            if (isDown && !isDrag && !isLongPress &&
                OnLongPress != null &&
                Time.realtimeSinceStartup - downTime > CheckLongPressTime)
            {
                // isLongPress stops the handler from repeating each frame, and it also blocks the
                // click on release.
                isLongPress = true;
                ScreenMoveCtl.isElementOperate = false;
                OnLongPress(operateObj);
            }
        }

        private void onDownEvent(GameObject go, PointerEventData eventData)
        {
            isDown = true;
            downPos = eventData.position;
            ScreenMoveCtl.isElementOperate = true;
            downTime = Time.realtimeSinceStartup;
            // The window is hidden on press only while no guide is running.
            if (WindowManager.IsOpen(1501) && !Singleton<GuideManager>.Instance.IsGuide)
            {
                WindowManager.HideWindow(1501);
            }
            if (IsDownEvent)
            {
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_SCREEN_DOWN_EVENT");
            }
        }

        private void onUpEvent(GameObject go, PointerEventData eventData)
        {
            if (isDown && !isLongPress && OnClick != null)
            {
                float moveDistance = Vector2.Distance(downPos,eventData.position);
                // A drag still counts as a tap if the pointer ended under 10 units from the press
                // point. For example, a 6-unit move clicks, while a 15-unit drag does not.
                if (!isDrag || moveDistance < 10)
                {
                    if (Time.realtimeSinceStartup - downTime <= CheckClickTime)
                    {
                        ScreenMoveCtl.isClickElement = true;
                        if (!CheckClickPerson(eventData))
                        {
                            OnClick(operateObj);
                        }
                    }
                }
            }
            // All flags reset on every release, whether or not a click fired.
            isDown = false;
            isLongPress = false;
            isDrag = false;
        }

        private bool CheckClickPerson(PointerEventData eventData)
        {
            if (IsCheckClickPerson)
            {
                RaycastHit hit;
                Vector3 pos = Input.mousePosition;
                // Positions outside the screen's width or height skip the raycast.
                if (pos.x < Screen.width && pos.y < Screen.height)
                {
                    // Casts from the UI camera through the mouse position, up to 50 units, against
                    // the person layer. A hit receives the click and true is returned so OnClick
                    // is skipped.
                    if (Physics.Raycast(GlobalConstants.UICamera.ScreenPointToRay(pos), out hit, 50, LayerMask.GetMask("person")))
                    {
                        UIEventListener.Get(hit.transform.gameObject).OnPointerClick(eventData);
                        return true;
                    }
                }
            }
            return false;
        }

        protected virtual void OnBeginDrag(GameObject go)
        {
            isDrag = true;
        }

        private void OnDrag(GameObject go, PointerEventData eventData)
        {
            // The move notification starts only after a drag has begun and the pointer is more
            // than 2 units from the press point.
            if (isDown && isDrag && Vector2.Distance(downPos,eventData.position) > 2)
            {
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_HOME_SCREEN_MOVE");
            }
        }
    }
	//my code end here
}
