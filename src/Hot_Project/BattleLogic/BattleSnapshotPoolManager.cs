/*
 * Recycles battle snapshot objects across rounds for six kinds: unit snapshots, minion, observer
 * and buff snapshots, unit position records and unit attribute records. Each kind has a free list
 * (cache*), a list that collects everything handed out in the current round (mark*), and a queue
 * of recent rounds' mark lists. The Get* methods take a free object and reinitialize it, or
 * construct one when the free list is empty, and then add it to the current mark list.
 * IncrementRound starts a new round and returns the oldest round's objects to the free lists once
 * the queue holds more rounds than roundLimit. Snapshots therefore must not be held beyond that
 * window, because a later Get* call will overwrite them.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleSnapshotPoolManager : HotSingleton<BattleSnapshotPoolManager>
    {
        /// <summary>
        /// Per-kind queues of mark lists, with the oldest round at the head; all six kinds are
        /// handled the same way.
        /// </summary>
        private Queue<List<BattleUnitSnapshot>> markQueue = new Queue<List<BattleUnitSnapshot>>();
        private Queue<List<BattleMinionSnapshot>> markMinionQueue = new Queue<List<BattleMinionSnapshot>>();
        private Queue<List<BattleObserverSnapshot>> markObQueue = new Queue<List<BattleObserverSnapshot>>();
        private Queue<List<BattleBuffSnapshot>> markBuffQueue = new Queue<List<BattleBuffSnapshot>>();
        private Queue<List<BattleUnitPos>> markPosQueue = new Queue<List<BattleUnitPos>>();
        private Queue<List<BattleUnit4Attribute>> markAttrQueue = new Queue<List<BattleUnit4Attribute>>();

        /// <summary>
        /// Free lists: objects here belong to no round and may be reinitialized by the next Get*
        /// call.
        /// </summary>
        private List<BattleUnitSnapshot> cacheList = new List<BattleUnitSnapshot>();
        private List<BattleMinionSnapshot> cacheMinionList = new List<BattleMinionSnapshot>();
        private List<BattleObserverSnapshot> cacheObList = new List<BattleObserverSnapshot>();
        private List<BattleBuffSnapshot> cacheBuffList = new List<BattleBuffSnapshot>();
        private List<BattleUnitPos> cachePosList = new List<BattleUnitPos>();
        private List<BattleUnit4Attribute> cacheAttrList = new List<BattleUnit4Attribute>();

        /// <summary>
        /// Lists for the round in progress; once IncrementRound has run, each is the newest entry
        /// of its queue.
        /// </summary>
        private List<BattleUnitSnapshot> markList = new List<BattleUnitSnapshot>();
        private List<BattleMinionSnapshot> markMinionList = new List<BattleMinionSnapshot>();
        private List<BattleObserverSnapshot> markObList = new List<BattleObserverSnapshot>();
        private List<BattleBuffSnapshot> markBuffList = new List<BattleBuffSnapshot>();
        private List<BattleUnitPos> markPosList = new List<BattleUnitPos>();
        private List<BattleUnit4Attribute> markAttrList = new List<BattleUnit4Attribute>();

        /// <summary>
        /// With a limit of 5 the queue keeps six rounds, because the oldest list is recycled only
        /// when the count is already 6.
        /// </summary>
        private int roundLimit = 5;  // 回合缓存上限

        /// <summary>
        /// Must be called once per round, before that round's snapshots are taken. Trace for units:
        /// calls 1 to 6 find 0 to 5 lists queued, so each creates and enqueues a new list. Call 7
        /// finds 6, dequeues round 1's list, moves its snapshots to cacheList, empties it and
        /// reuses it as round 7's list, so the queue stays at six.
        /// </summary>
        public void IncrementRound()
        {
            // Any queue found null is recreated here so the rotation below cannot fail on it.
            if (markQueue == null)
            {
                markQueue = new Queue<List<BattleUnitSnapshot>>();
            }

            if (markMinionQueue == null)
            {
                markMinionQueue = new Queue<List<BattleMinionSnapshot>>();
            }

            if (markObQueue == null)
            {
                markObQueue = new Queue<List<BattleObserverSnapshot>>();
            }

            if (markBuffQueue == null)
            {
                markBuffQueue = new Queue<List<BattleBuffSnapshot>>();
            }

            if (markPosQueue == null)
            {
                markPosQueue = new Queue<List<BattleUnitPos>>();
            }

            if (markAttrQueue == null)
            {
                markAttrQueue = new Queue<List<BattleUnit4Attribute>>();
            }


            // 队列超过回合上限时，回收最早一回合的列表
            if (markQueue.Count > roundLimit)
            {
                markList = markQueue.Dequeue(); // 最久之前的回合战报列表；dequeue是获取并移除
                cacheList.AddRange(markList);   // 将战报对象放回缓存中
                markList.Clear(); // 然后清空这个列表
            }
            else  // 当回合不足一定数量时，说明该回合的战报列表还没创建，本次补充创建
            {
                markList = new List<BattleUnitSnapshot>();
            }
            markQueue.Enqueue(markList); // 将创建的战报列表放回队列尾部

            // 下面的markMin和markOb逻辑同markList
            if (markMinionQueue.Count > roundLimit)
            {
                markMinionList = markMinionQueue.Dequeue();
                cacheMinionList.AddRange(markMinionList);
                markMinionList.Clear();
            }
            else
            {
                markMinionList = new List<BattleMinionSnapshot>();
            }

            markMinionQueue.Enqueue(markMinionList);

            if (markObQueue.Count > roundLimit)
            {
                markObList = markObQueue.Dequeue();
                cacheObList.AddRange(markObList);
                markObList.Clear();
            }
            else
            {
                markObList = new List<BattleObserverSnapshot>();
            }

            markObQueue.Enqueue(markObList);

            if (markBuffQueue.Count > roundLimit)
            {
                markBuffList = markBuffQueue.Dequeue();
                cacheBuffList.AddRange(markBuffList);
                markBuffList.Clear();
            }
            else
            {
                markBuffList = new List<BattleBuffSnapshot>();
            }

            markBuffQueue.Enqueue(markBuffList);

            if (markPosQueue.Count > roundLimit)
            {
                markPosList = markPosQueue.Dequeue();
                cachePosList.AddRange(markPosList);
                markPosList.Clear();
            }
            else
            {
                markPosList = new List<BattleUnitPos>();
            }

            markPosQueue.Enqueue(markPosList);

            if (markAttrQueue.Count > roundLimit)
            {
                markAttrList = markAttrQueue.Dequeue();
                cacheAttrList.AddRange(markAttrList);
                markAttrList.Clear();
            }
            else
            {
                markAttrList = new List<BattleUnit4Attribute>();
            }

            markAttrQueue.Enqueue(markAttrList);
        }

        /// <summary>
        /// 用于生产战报对象
        /// </summary>
        /// <param name="index"></param>
        /// <param name="abstractBattleUnit"></param>
        /// <param name="syncBuff"></param>
        /// <returns></returns>
        public BattleUnitSnapshot GetCacheBattleUnitSnapshot(int index, AbstractBattleUnit abstractBattleUnit, bool syncBuff)
        {
            int count = cacheList.Count; // 拿到缓存队列的数量

            // Unit snapshots are taken from the end of the free list, which avoids shifting
            // elements; the other Get* methods take from the front.
            if (count > 0)
            {
                /*取出缓存中的最后一个战报，重新初始化它的值并加入本回合的战报列表*/
                BattleUnitSnapshot snapshot = cacheList[count - 1];
                cacheList.RemoveAt(count - 1);
                snapshot.InitData(index, abstractBattleUnit, syncBuff);
                markList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleUnitSnapshot snapshot = new BattleUnitSnapshot(index, abstractBattleUnit, syncBuff);
                markList.Add(snapshot);
                return snapshot;
            }
        }

        /// <summary>
        /// Takes the first free entry, so RemoveAt(0) shifts the rest of the list. The construction
        /// path needs no separate InitData call because the constructor runs it.
        /// </summary>
        public BattleMinionSnapshot GetCacheMinionSnapshot(BattleMinion minion)
        {
            if (cacheMinionList.Count > 0)
            {
                BattleMinionSnapshot snapshot = cacheMinionList[0];
                cacheMinionList.RemoveAt(0);
                snapshot.InitData(minion);
                markMinionList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleMinionSnapshot snapshot = new BattleMinionSnapshot(minion);
                markMinionList.Add(snapshot);
                return snapshot;
            }
        }

        public BattleObserverSnapshot GetCacheBattleObserverSnapshot(BattleObserver observer)
        {
            if (cacheObList.Count > 0)
            {
                BattleObserverSnapshot snapshot = cacheObList[0];
                cacheObList.RemoveAt(0);
                snapshot.InitData(observer);
                markObList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleObserverSnapshot snapshot = new BattleObserverSnapshot(observer);
                markObList.Add(snapshot);
                return snapshot;
            }
        }


        /// <summary>
        /// Initializing a buff snapshot, reused or new, also allocates two position records through
        /// InitData, and these land in the current position list.
        /// </summary>
        public BattleBuffSnapshot GetCacheBattleBuffSnapshot(BattleBuff buff)
        {
            if (cacheBuffList.Count > 0)
            {
                BattleBuffSnapshot snapshot = cacheBuffList[0];
                cacheBuffList.RemoveAt(0);
                snapshot.InitData(buff);
                markBuffList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleBuffSnapshot snapshot = new BattleBuffSnapshot(buff);
                markBuffList.Add(snapshot);
                return snapshot;
            }
        }


        /// <summary>
        /// BattleUnitPos has only a parameterless constructor, so both paths call InitData
        /// explicitly.
        /// </summary>
        public BattleUnitPos GetCacheBattleUnitPos(AbstractBattleUnit abstractBattleUnit)
        {
            if (cachePosList.Count > 0)
            {
                BattleUnitPos snapshot = cachePosList[0];
                cachePosList.RemoveAt(0);
                snapshot.InitData(abstractBattleUnit);
                markPosList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleUnitPos snapshot = new BattleUnitPos();
                snapshot.InitData(abstractBattleUnit);
                markPosList.Add(snapshot);
                return snapshot;
            }
        }

        /// <summary>
        /// Same pattern for attribute records; InitData also draws a new attribute index each time,
        /// for reused and new objects alike.
        /// </summary>
        public BattleUnit4Attribute GetCacheBattleUnit4Attribute(AbstractBattleUnit abstractBattleUnit)
        {
            if (cacheAttrList.Count > 0)
            {
                BattleUnit4Attribute snapshot = cacheAttrList[0];
                cacheAttrList.RemoveAt(0);
                snapshot.InitData(abstractBattleUnit);
                markAttrList.Add(snapshot);
                return snapshot;
            }
            else
            {
                BattleUnit4Attribute snapshot = new BattleUnit4Attribute();
                snapshot.InitData(abstractBattleUnit);
                markAttrList.Add(snapshot);
                return snapshot;
            }
        }

        /// <summary>
        /// Empties every queue, free list and current list. Objects in the queued lists are dropped
        /// rather than moved to the free lists, so the next Get* calls construct new ones, and the
        /// next IncrementRound starts the round window from an empty queue.
        /// </summary>
        public void Dispose()
        {
            this.DisposeQueue(this.markQueue);
            this.DisposeQueue(this.markMinionQueue);
            this.DisposeQueue(this.markObQueue);
            this.DisposeQueue(this.markBuffQueue);
            this.DisposeQueue(this.markPosQueue);
            this.DisposeQueue(this.markAttrQueue);

            this.cacheList.Clear();
            this.cacheMinionList.Clear();
            this.cacheObList.Clear();
            this.cacheBuffList.Clear();
            this.cachePosList.Clear();
            this.cacheAttrList.Clear();

            this.markList.Clear();
            this.markMinionList.Clear();
            this.markObList.Clear();
            this.markBuffList.Clear();
            this.markPosList.Clear();
            this.markAttrList.Clear();
        }

        /// <summary>
        /// Dequeues each round list and clears it in place, so anything still holding one of those
        /// lists sees it empty; a null queue is ignored.
        /// </summary>
        private void DisposeQueue<T>(Queue<List<T>> markQueue)
        {
            if (markQueue == null)
            {
                return;
            }

            while (markQueue.Count>0)
            {
                markQueue.Dequeue().Clear();
            }
        }
    }
}
