/*
 * Queues actions and runs them later on `RunTimer`'s update callback, spreading the work over
 * several frames. The first `Schedule` call subscribes the handler. Each update then dequeues and
 * runs actions until about 5 ms of real time has passed, and leaves the rest for the next update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
    public class BattleTask : HotSingleton<BattleTask>
    {
        private bool _hasInit;
        private readonly Queue<Action> _mQueue = new Queue<Action>();
        private const float DurationTime = 0.02f;

        /// <summary>
        /// The `_hasInit` guard keeps `OnUpdate` subscribed only once, however often `Init` is
        /// reached.
        /// </summary>
        void Init()
        {
            if (_hasInit)
            {
                return;
            }

            _hasInit = true;
            
            RunTimer.Instance.OnUpdate += OnUpdate;
        }
        
        /// <summary>
        /// Unsubscribes but keeps any queued actions. A later `Schedule` re-subscribes, and the
        /// leftover actions then run.
        /// </summary>
        public void Dispose()
        {
            _hasInit = false;
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }
        

        public void Schedule(Action action)
        {
            if (_hasInit == false)
            {
                Init();
            }
            
            if (action != null)
                _mQueue.Enqueue(action);
        }

        private void OnUpdate()
        {
            if (_mQueue.Count == 0)
            {
                return;
            }

            // Elapsed time is checked only after each action, so every update runs at least one
            // action. A single slow action can also overrun the 5 ms slice.
            var startTimeEnd = Time.realtimeSinceStartup;
            while (_mQueue.Count > 0)
            {
                var action = _mQueue.Dequeue();
                action?.Invoke();
                //超过该帧限制间隔，继续下一帧执行
                if (Time.realtimeSinceStartup - startTimeEnd >= 0.005f)
                {
                    break;
                }
            }
        }
    }
}
