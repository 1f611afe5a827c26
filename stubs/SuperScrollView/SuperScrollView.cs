// Stand-in for SuperScrollView: a looping list view with no layout. It shows a run of items from
// a first index, asks its item getter for each of them and keeps what the getter returns; moving
// or snapping to an item completes at once, and the item snapped is the one at the viewport's
// centre. Dragging comes from the player and never happens here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView {
    public enum ItemCornerEnum { LeftTop }

    public partial class LoopListViewInitParam {
        public float mDistanceForRecycle0, mDistanceForNew0, mDistanceForRecycle1, mDistanceForNew1;
        public float mItemDefaultWithPaddingSize, mSnapVecThreshold;
        public static LoopListViewInitParam CopyDefaultInitParam() { return new LoopListViewInitParam(); }
    }

    public partial class LoopListViewItem2 : MonoBehaviour {
        public bool IsInitHandlerCalled { get; set; }
        public int ItemIndex { get; set; }
        // Without layout every shown item sits on the snap centre.
        public float DistanceWithViewPortSnapCenter { get { return 0; } }
    }

    public partial class LoopListView2 : MonoBehaviour {
        // How many items a view shows at most: there is no viewport to measure.
        const int ShownMax = 20;

        Func<LoopListView2, int, LoopListViewItem2> getItem;
        readonly List<LoopListViewItem2> shown = new List<LoopListViewItem2>();
        int first;

        // The viewport's width in items, as the list's prefab sets it: a move to an item puts it at
        // the viewport's start, and the item at the centre is the one snapped.
        public int ViewportItemCount = 1;

        public Action<LoopListView2, LoopListViewItem2> mOnSnapNearestChanged, mOnSnapItemFinished;
        public Action mOnBeginDragAction, mOnDragingAction, mOnEndDragAction;

        public bool isListViewInited { get; private set; }
        // A negative count is an endless list: items are asked for until the getter gives null.
        public int ItemTotalCount { get; private set; }
        public int ShownItemCount { get { return shown.Count; } }
        public int CurSnapNearestItemIndex { get; private set; } = -1;
        public bool ItemSnapEnable { get; set; }
        public ScrollRect ScrollRect { get { return GetComponent<ScrollRect>() ?? gameObject.AddComponent<ScrollRect>(); } }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null) {
            getItem = onGetItemByIndex;
            ItemTotalCount = itemTotalCount;
            isListViewInited = true;
            first = 0;
            CurSnapNearestItemIndex = -1;
            Show();
        }

        // A new item object made from the named item prefab, whose art is absent.
        public LoopListViewItem2 NewListViewItem(string itemPrefabName) {
            var go = new GameObject(itemPrefabName) { placeholder = true };
            go.transform.SetParent(transform, false);
            return go.AddComponent<LoopListViewItem2>();
        }

        public void SetListItemCount(int itemCount, bool resetPos = true) {
            ItemTotalCount = itemCount;
            // A reset position forgets the snapped item: the next move calls back anew.
            if (resetPos) { first = 0; CurSnapNearestItemIndex = -1; }
            Show();
        }

        public void RefreshAllShownItem() { Show(); }
        public void ResetListView(bool resetPos = true) { SetListItemCount(ItemTotalCount, resetPos); }

        public void MovePanelToItemIndex(int itemIndex, float offset = 0) { MoveTo(itemIndex, true); }

        // The snap finishes at once: the target becomes the nearest item.
        public void SetSnapTargetItemIndex(int itemIndex) {
            var item = MoveTo(itemIndex, false);
            if (item != null) mOnSnapItemFinished?.Invoke(this, item);
        }

        public void FinishSnapImmediately() { }
        public void ClearSnapData() { }
        public void UpdateAllShownItemSnapData() { }

        public LoopListViewItem2 GetShownItemByIndex(int index) {
            return index >= 0 && index < shown.Count ? shown[index] : null;
        }
        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex) {
            return GetShownItemByIndex(itemIndex - first);
        }
        public Vector3 GetItemCornerPosInViewPort(LoopListViewItem2 item, ItemCornerEnum corner = ItemCornerEnum.LeftTop) { return Vector3.zero; }

        // Drops the items shown and asks the getter again for those from the first index on.
        void Show() {
            foreach (var item in shown) if (item) Destroy(item.gameObject);
            shown.Clear();
            if (getItem == null) return;
            if (ItemTotalCount >= 0) first = Math.Min(first, Math.Max(0, ItemTotalCount - ViewportItemCount));
            for (int i = first; shown.Count < ShownMax && (ItemTotalCount < 0 || i < ItemTotalCount); i++) {
                var item = getItem(this, i);
                if (item == null) break;
                item.ItemIndex = i;
                shown.Add(item);
            }
        }

        // Shows the item (from it on, if it is not shown yet, never past the list's end) and makes
        // the nearest one the item at the viewport's centre after a move, or the target of a snap.
        LoopListViewItem2 MoveTo(int itemIndex, bool toFirst) {
            if (toFirst || GetShownItemByItemIndex(itemIndex) == null) {
                first = Math.Max(0, itemIndex);
                Show();
            }
            int snapped = toFirst && GetShownItemByItemIndex(itemIndex) != null ? first + ViewportItemCount / 2 : itemIndex;
            var item = GetShownItemByItemIndex(snapped);
            if (item != null && CurSnapNearestItemIndex != snapped) {
                CurSnapNearestItemIndex = snapped;
                mOnSnapNearestChanged?.Invoke(this, item);
            }
            return item;
        }
    }
}
