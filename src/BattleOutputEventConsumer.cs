/*
 * Holds battle output events in a thread-safe queue that EnqueueEvent fills and that DequeueFirst
 * removes from or CheckFirst peeks at. Wait and WaitItor both poll the queue until it has at least
 * one event or the timeout passes. Wait loops on the calling thread without pausing. WaitItor is a
 * coroutine that checks once per frame and logs bridge state on timeout. ClearEvents swaps in a
 * fresh queue.
 */
using System.Collections.Concurrent;

using UnityEngine;
using System.Collections;
using Hot_Project;
using Hot_Project.BattleLogic;

public class BattleOutputEventConsumer
{
    private float m_timer = 0;
    public void Wait(string flag, float timeOut = 10)
    {
        var start = System.DateTime.Now;
        while (true)
        {
            if (battleEvents.Count > 0)
            {
                break;
            }
            var now = System.DateTime.Now;
            var du = now - start;
            if (du.TotalSeconds >= timeOut)
            {
                LogUtil.LogError("[BattleLogic] Time out while waiting For Data");
                break;
            }
        }
    }

    public void ClearEvents()
    {
        // Any events still in the old queue are dropped with it.
        battleEvents = new ConcurrentQueue<BattleOutputEvent>();
    }

    public IEnumerator WaitItor(string flag, float timeOut = 10)
    {
        // Real time since startup is not scaled by Time.timeScale, so the timeout counts actual
        // seconds even when the game is paused or slowed.
        var start = UnityEngine.Time.realtimeSinceStartup;
        while (true)
        {
            if (battleEvents.Count > 0)
            {
                break;
            }

            var du = UnityEngine.Time.realtimeSinceStartup - start;
            if (du >= timeOut)
            {
                HotLog.Error("[BattleLogic] 超时还没从子线程获得数据 数据的标志:" + flag + "|已等待时间:" + du + "\n" + GetBridgeInfo());
                break;
            }
            // Yielding null resumes the check on the next frame.
            yield return null;
        }
    }

    private string GetBridgeInfo()
    {
        return HotSingleton<BattleRenderBridge>.Instance.GetBridgeInfo();
    }

    public BattleOutputEvent DequeueFirst()
    {
        // Another thread can empty the queue between the Count check and TryDequeue; then
        // TryDequeue fails and null is returned.
        if (battleEvents.Count == 0)
            return null;
        BattleOutputEvent battleEvent = null;
        battleEvents.TryDequeue(out battleEvent);
        return battleEvent;
    }

    public BattleOutputEvent CheckFirst()
    {
        if (battleEvents.Count == 0)
            return null;
        BattleOutputEvent battleEvent = null;
        // The peek is retried while the queue still reports items, and null is returned if it
        // empties meanwhile.
        while (battleEvents.Count > 0)
        {
            if (battleEvents.TryPeek(out battleEvent))
            {
                return battleEvent;
            }
        }
        return null;
    }

    public void EnqueueEvent(BattleOutputEvent battleEvent)
    {
        battleEvents.Enqueue(battleEvent);
    }

    public ConcurrentQueue<BattleOutputEvent> battleEvents = new ConcurrentQueue<BattleOutputEvent>();
}
