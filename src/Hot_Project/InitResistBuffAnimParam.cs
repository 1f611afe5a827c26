/*
 * Plays the queued animations in order by yielding to queueShow; the class is marked Obsolete.
 */
using System;
using System.Collections;

namespace Hot_Project
{
    [Obsolete("已经被取代了")]
    public class InitResistBuffAnimParam : AnimParamBase
    {
        public AnimParam4QueueShow queueShow = new AnimParam4QueueShow();

        public override IEnumerator ExecuteAnim()
        {
            yield return queueShow.ExecuteAnim();
        }
    }
}
