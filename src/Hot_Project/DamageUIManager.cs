/*
 * Queues damage-display callbacks and releases at most one per OnUpdate call, once more than 0.06
 * seconds have passed since the last release. Each released callback goes to EventHelper with the
 * current disappear delay. OnUpdate must run repeatedly to drain the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project
{
    public class DamageUIManager : HotSingleton<DamageUIManager>
    {
        private List<Action<float>> callBackList = new List<Action<float>>();
        private float delayTime = 0.06f;
        private float disappearDelayTime = 1.3f;
        public static float DamageUITime = 0f;
        public void AddDamageUI(Action<float> callBack)
        {
            callBackList.Add(callBack);
            // At the 16th queued callback the delay drops to 0 for every later release, until an
            // add finds 15 or fewer.
            if (callBackList.Count > 15)
            {
                disappearDelayTime = 0f;
            }
            else
            {
                disappearDelayTime = 1.30f;
            }
        }
        public void Clear()
        {
            callBackList.Clear();
        }
        public void OnUpdate()
        {
            // Zero means no release time has been recorded yet, so the first call starts the
            // interval from now.
            if (DamageUITime == 0f)
            {
                DamageUITime = Time.time;
            }
            if (callBackList.Count > 0)
            {
                if ((Time.time - DamageUITime) > delayTime)
                {
                    DamageUITime = Time.time;
                    // Removing index 0 releases callbacks in the order they were added.
                    Action<float> callBack = callBackList[0];
                    callBackList.RemoveAt(0);
                    EventHelper.Instance.Do(callBack, disappearDelayTime);
                }
            }
        }
    }
}
