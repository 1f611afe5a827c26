/*
 * Builds the match-three board view from the battle logic's map-init event and turns touches on
 * the board into swap requests for SysModel. Init clears the container, starts the battle, takes
 * the MapInit event, and fills SysModel.Instance.cellList with one positioned MatchItem per grid
 * cell before it attaches the touch handlers. Touch state lives in static fields shared by
 * touchcBegin, OnUpdate/SwitchDirection and touchEnd. A press selects an item. Per-frame updates
 * turn a drag past a threshold into a one-step swap with a neighbour. A release that did not
 * become a swipe is handled as a tap. OnDestroy detaches the handlers and stops the supporter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Hot_Project
{
    using UnityEngine;
    using LitJson;
    using System;
    using System.Reflection;
    using Hot_Project.BattleLogic;


    public class Match3Manager
    {
        public static Supporter supporter;
        private static GameObject cellCan;
        private static Transform cellCanTran;
        public static Camera UiCamera;
        public static ConfLevelInfo ConfLevelInfo;
        public static BattleMapInitOutputEvent InitEvent;
        /// <summary>
        /// While true, touchcBegin, touchEnd and OnUpdate all ignore input.
        /// </summary>
        public static bool isAutoBattle = false;
        /// <summary>
        /// Blocks touchcBegin and OnUpdate, but not touchEnd.
        /// </summary>
        public static bool isLocked = false;
        public static int guideLevelId = 1;
        /// <summary>
        /// Both dictionaries use the same key i; the use count is the number of the next "lineN"
        /// field that GetRoundType reads.
        /// </summary>
        public static Dictionary<int, ConfElement> CurElementDic = new Dictionary<int, ConfElement>();
        public static Dictionary<int, int> CurElementUseDic = new Dictionary<int, int>();
        /// <summary>
        /// Set at the end of Init and cleared first thing in OnDestroy.
        /// </summary>
        public static bool InitFinish;
        public static int matchStep = 0;

        public static void Init(GameObject _parent, int curTeam)
        {
            UiCamera = UnityUtil.GetCamera("UICamera");

            isAutoBattle = false;
            isLocked = false;
            SysModel.Instance.curLv = 1;
            cellCan = _parent;
            cellCanTran = cellCan.transform;
            UnityUtil.ClearChildrenImmediate(cellCanTran);
            // The consumer is fetched before StartBattle runs, and Wait is called before
            // DequeueFirst; the as cast gives null for any other event type, and the evt.mapCells
            // read below would then throw.
            BattleOutputEventConsumer mapInitEventConsumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.MapInit);
            //触发地图初始化
            HotSingleton<BattleRenderBridge>.Instance.StartBattle(ScreenBattle.battleInitInfo);
            //消费事件
            mapInitEventConsumer.Wait("Match3Manager.Init", 10);
            BattleMapInitOutputEvent evt = mapInitEventConsumer.DequeueFirst() as BattleMapInitOutputEvent;
            InitEvent = evt;

            #region 拿Logic的地图数据画地图
            // Both grids are indexed [k, j], with k running over XLEN and j over YLEN, and give
            // each cell's bit id and unit id.
            int[,] mapCells = evt.mapCells;
            int[,] unitIdCells = evt.unitIdCells;
            // One horizontal-row offset per k, symmetric around index 3; k is used to index this
            // list, so an XLEN above 7 would throw.
            List<int> Xarray = new List<int>();
            Xarray.Add(180);
            Xarray.Add(120);
            Xarray.Add(60);
            Xarray.Add(0);
            Xarray.Add(60);
            Xarray.Add(120);
            Xarray.Add(180);

            MatchItem cell = null;
            int counter = SysModel.Instance.XLEN * SysModel.Instance.YLEN;
            // cellList is padded with XLEN*YLEN nulls so every slot exists before items are saved
            // into it.
            SysModel.Instance.cellList.Clear();
            for (int i = 0; i < counter; i++)
            {
                SysModel.Instance.cellList.Add(null);
            }
            SysModel.Instance.hotProxy.InitCellList();
            for (int k = 0; k < SysModel.Instance.XLEN; k++)
            {
                for (int j = 0; j < SysModel.Instance.YLEN; j++)
                {
                    cell = SysModel.Instance.getItem(k, j);
                    int bitId = mapCells[k, j];
                    int unitId = unitIdCells[k, j];
                    if (cell == null)
                    {
                        #region 初始化棋子
                        GameObject prefab = GameObject.Instantiate<GameObject>(ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/MatchItem")));
                        // The touch handlers accept only hit objects whose name contains
                        // "MatchItem".
                        prefab.name = "MatchItem";
                        cell = MatchItem.GetByComponent(prefab);
                        cell.OrderX = k;
                        cell.OrderY = j;
                        SysModel.Instance.saveItem(cell);
                        SysModel.Instance.AddItem(cell);
                        cell.transform.SetParent(cellCan.transform);
                        #endregion
                    }
                    else
                    {
                        cell.transform.SetParent(cellCan.transform);
                        cell.refreshBit(BattleLogic.BattleRandomTypeInfo.INIT_JEWEL, k, j);
                    }
                    cell.Level = 1;
                    cell.initBit(bitId, unitId);
                    //计算出每个cell所在的列应该有的垂直方向的坐标偏移
                    int tHeightox = (j) * 100;
                    // x is the vertical coordinate and z the horizontal one (see the Vector3
                    // below); for k=0, j=0 this gives x = 216-0-500-180-0 = -464 and z = -315, and
                    // each step in j lowers x by RectWH+100.
                    int x = 216 - ((j) * SysModel.Instance.RectWH) - 500 - Xarray[k];
                    x -= tHeightox;
                    int z = (k) * SysModel.Instance.RectWH - 315;
                    cell._rectTransform.anchoredPosition3D = new Vector3(z, x, 0);
                }
            }
            #endregion

            HotSingleton<Calculate4>.Instance.updateLv();
            supporter = new Supporter();
            // The supporter is always created, but it is started only outside guide levels 101,
            // 102, 103 and 10101, or on 10101 when BEGINNER_GUIDE_SPECIAL_CONTROL is set.
            if (guideLevelId != 101 && guideLevelId != 102 && guideLevelId != 103 && guideLevelId != 10101)
            {
                supporter.Start();
            }
            if (guideLevelId == 10101 && ApplicationModel.Instance.BEGINNER_GUIDE_SPECIAL_CONTROL)
            {
                supporter.Start();
            }

            // touchMove is empty, so drag direction is tracked in OnUpdate instead.
            UIEventListener lis = UIEventListener.Get(cellCan);
            lis.onDown = touchcBegin;
            lis.onUp = touchEnd;
            lis.onMove = touchMove;


            InitFinish = true;
        }

        /// <summary>
        /// 返回该关卡的随机类型
        /// </summary>
        public static int GetRoundType(int i, BattleLogic.BattleRandomClass randomType, params object[] msgParam)
        {
            // In a local guide battle this reads the scripted fields line0 through line29 of
            // CurElementDic[i] in order and advances the counter (for example, a count of 2 reads
            // "line2" and leaves 3). A zero value, or an exhausted counter, falls back to
            // LevelModel.getRandomNum. A missing key i throws from the indexer.
            int retVal = 0;
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
            {
                if (CurElementDic[i] != null && CurElementUseDic[i] < 30)
                {
                    retVal = ConfigUtil.GetFieldValue<int>(CurElementDic[i], string.Format("line{0}", CurElementUseDic[i]++));
                }
                if (retVal == 0)
                    retVal = LevelModel.getRandomNum(randomType, msgParam);
            }
            else
            {
                retVal = LevelModel.getRandomNum(randomType, msgParam);
            }
            return retVal;
        }

        public static void OnDestroy()
        {
            InitFinish = false;
            // The handlers are detached only if Init set a container.
            if (cellCan != null)
            {
                UIEventListener lis = UIEventListener.Get(cellCan);
                lis.onDown = null;
                lis.onUp = null;
                lis.onMove = null;

            }
            if (supporter != null)
            {
                supporter.Stop();
            }
            supporter = null;
            SysModel.Instance.OnDestroy();
        }

        static GameObject JewelTouchChecker(Vector3 mouseposition)
        {
            // Uses Camera.main rather than UiCamera, and returns the object of the 2D collider at
            // that point, or null when there is none.
            Vector3 touchPoint = Camera.main.ScreenToWorldPoint(mouseposition);

            Vector2 pos = new Vector2(touchPoint.x, touchPoint.y);

            if (Physics2D.OverlapPoint(pos))
            {
                return Physics2D.OverlapPoint(pos).gameObject;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// curSelected is the pressed item and mousePos its world press point; deltaPos is the
        /// press point minus the current point. switchDirection stays zero until a drag direction
        /// is chosen, and dragThis is true from a press on an item until release or a finished
        /// swipe.
        /// </summary>
        private static MatchItem curSelected;
        private static MatchItem Pointer;
        private static Vector3 deltaPos;
        private static Vector3 mousePos;
        private static Vector3 switchDirection = Vector3.zero;
        private static bool dragThis = false;

        static void touchcBegin(GameObject obj)
        {
            Log.Info("Match3Manager.isAutoBattle ：" + isAutoBattle + "  SysModel.Instance.isMoving：" + SysModel.Instance.isMoving + "  Match3Manager.isLocked：" + isLocked);
            if (HotSingleton<BattleManager>.Instance.BattleTimeOut)
                return;
            if (isAutoBattle)
                return;
            if (SysModel.Instance.isMoving)
                return;
            if (isLocked)
                return;
            if (dragThis)
                return;
            GameObject thisOne;
            thisOne = JewelTouchChecker(UnityUtil.GetInputPos());
            if (thisOne != null && thisOne.name.Contains("MatchItem"))
            {

                // These notifications are sent for any press on an item, before the guide check
                // can reject it.
                NotificationManager.Instance.Notify("StopSupporter", null);
                NotificationManager.Instance.Notify("RefreshTime", null);
                curSelected = MatchItem.GetByComponent(thisOne);
                // While the guide restricts operations, a true IsCanMove for the pressed cell
                // cancels the selection.
                if (Singleton<GuideManager>.Instance.IsMatchOperate())
                {
                    if (Singleton<GuideManager>.Instance.IsCanMove(curSelected.OrderX, curSelected.OrderY))
                    {
                        curSelected = null;
                        return;
                    }
                }
                dragThis = true;
                mousePos = GetMousePosition();
                deltaPos = Vector3.zero;
            }
            else
            {
                // A press off any item clears the drag state.
                dragThis = false;
                switchDirection = Vector3.zero;
            }
        }

        static void touchEnd(GameObject obj)
        {
            if (!dragThis)
                return;
            dragThis = false;
            switchDirection = Vector3.zero;
            if (isAutoBattle)
                return;
            // curSelected is null here when SwitchDirection already handled a swipe, so that
            // release does nothing more.
            if (!curSelected)
            {
                return;
            }
            GameObject thisOne = JewelTouchChecker(UnityUtil.GetInputPos());
            if (thisOne != null && thisOne.name.Contains("MatchItem") && thisOne.name.Contains("MatchItem"))
            {
                MatchItem _cell = MatchItem.GetByComponent(thisOne);

                // 选中的还是自己触发提示
                if (_cell == curSelected)
                {
                    curSelected = null;
                    SysModel.Instance.checkOperate(_cell);
                    return;
                }
                // 距离合法，交换，否则重置上一次选中的
                if (SysModel.Instance.DistanceChecker(curSelected, _cell))
                {
                    SysModel.Instance.checkOperate(_cell);
                }
                else
                {
                    SysModel.Instance.resetSel();
                    SysModel.Instance.checkOperate(_cell);
                }
            }
        }

        static void touchMove(GameObject obj)
        {
        }

        public static void OnUpdate()
        {

            if (SysModel.Instance.isMoving)
                return;
            if (isLocked)
                return;
            if (isAutoBattle)
                return;
            if (dragThis)
            {
                // The delta is recomputed every frame until a direction has been chosen.
                deltaPos = mousePos - GetMousePosition();

                if (switchDirection == Vector3.zero)
                    SwitchDirection(deltaPos);
            }
        }

        public static Vector3 GetMousePosition()
        {
            return Camera.main.ScreenToWorldPoint(UnityUtil.GetInputPos());
        }

        public static void SwitchDirection(Vector3 delta)
        {
            deltaPos = delta;

            // For example, a delta of (0.3, -0.1) has |x| greater than |y| and a positive x, so
            // switchDirection.x becomes 1 and the left neighbour is taken; because the delta is
            // press minus current, a positive x means the finger moved left. Equal |x| and |y| set
            // no direction, which leaves targetItem null and ends the drag.
            if (Vector3.Magnitude(deltaPos) > 0.1f)
            {
                MatchItem targetItem = null;

                if (Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y) && deltaPos.x > 0f)
                    switchDirection.x = 1f;
                else if (Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y) && deltaPos.x < 0f)
                    switchDirection.x = -1f;
                else if (Mathf.Abs(deltaPos.x) < Mathf.Abs(deltaPos.y) && deltaPos.y > 0f)
                    switchDirection.y = 1f;
                else if (Mathf.Abs(deltaPos.x) < Mathf.Abs(deltaPos.y) && deltaPos.y < 0f)
                    switchDirection.y = -1f;

                if (switchDirection.x > 0f)
                {
                    targetItem = curSelected.GetLeftOne();
                }
                else if (switchDirection.x < 0f)
                {
                    targetItem = curSelected.GetRightOne();
                }
                else if (switchDirection.y > 0f)
                {
                    targetItem = curSelected.GetBotOne();
                }
                else if (switchDirection.y < 0f)
                {
                    targetItem = curSelected.GetTopOne();
                }

                if (targetItem != null)
                {
                    // Under guide control the swap goes ahead only if IsCanMove is false for both
                    // cells.
                    if (Singleton<GuideManager>.Instance.IsMatchOperate())
                    {
                        bool curIsLock = Singleton<GuideManager>.Instance.IsCanMove(curSelected.OrderX, curSelected.OrderY);
                        bool targetIsLock = Singleton<GuideManager>.Instance.IsCanMove(targetItem.OrderX, targetItem.OrderY);
                        if (!curIsLock && !targetIsLock)
                        {
                            // LastSelItem is set before checkOperate so that the pressed item is
                            // paired with the target.
                            SysModel.Instance.LastSelItem = curSelected;
                            SysModel.Instance.checkOperate(targetItem);
                        }
                    }
                    else
                    {
                        SysModel.Instance.LastSelItem = curSelected;
                        SysModel.Instance.checkOperate(targetItem);
                    }
                }
                else
                {
                    dragThis = false;
                    switchDirection = Vector3.zero;
                }

                // The selection is dropped after every swipe past the threshold, whether or not a
                // swap was requested.
                curSelected = null;
            }
        }
    }
}
