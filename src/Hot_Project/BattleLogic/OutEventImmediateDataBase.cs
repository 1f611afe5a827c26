/*
 * Queues data objects from any thread and runs each one later, on the thread that calls OnUpdate,
 * against the BattleModel passed there. Add and OnUpdate share a lock on datas4Delay. OnUpdate
 * moves everything queued into datas4Excute under that lock, then runs each item outside the lock
 * in the order it was added.
 */
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 立即执行输出事件数据基类
    /// </summary>
    public abstract class OutEventImmediateDataBase
    {
        /// <summary>
        /// 执行数据对应的逻辑
        /// </summary>
        public abstract void Excute(BattleModel model);

        /// <summary>
        /// 释放数据
        /// </summary>
        public abstract void Dispose();
    }
    /// <summary>
    /// 立即执行输出事件管理模块
    /// </summary>
    public class OutEventImmediateManager : HotSingleton<OutEventImmediateManager>
    {
        List<OutEventImmediateDataBase> datas4Delay = new List<OutEventImmediateDataBase>();
        List<OutEventImmediateDataBase> datas4Excute = new List<OutEventImmediateDataBase>();
        /// <summary>
        /// 每帧更新
        /// </summary>
        public void OnUpdate(BattleModel model)
        {
            lock (datas4Delay)
            {
                if (datas4Delay.Count > 0)
                {
                    // The swap happens under the lock, but Excute runs outside it. An Add made
                    // from inside Excute therefore lands in datas4Delay and runs on the next
                    // OnUpdate instead of changing the list being walked.
                    datas4Excute.AddRange(datas4Delay);
                    datas4Delay.Clear();
                }
            }

            if (datas4Excute.Count > 0)
            {
                for (int i = 0; i < datas4Excute.Count; i++)
                {
                    datas4Excute[i].Excute(model);
                }
                datas4Excute.Clear();
            }
        }
        /// <summary>
        /// 添加输出事件数据
        /// </summary>
        public void Add(OutEventImmediateDataBase data)
        {
            lock (datas4Delay)
            {
                datas4Delay.Add(data);
            }
        }
    }
}
