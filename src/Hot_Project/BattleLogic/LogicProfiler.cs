/*
 * Measures wall-clock time between a Begin and an End that share a label, logging at both points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = System.Diagnostics.Debug;
using Type = System.Type;

namespace Hot_Project.BattleLogic
{
    class LogicProfiler
    {
        public static Dictionary<string, DateTime> timeMap = new Dictionary<string, DateTime>();
        public static void Begin(string label)
        {
            DateTime startTime = DateTime.Now;
            timeMap[label] = startTime;
            Logger.Log("[Profiler]" + label + " start");
        }
 
        public static void End(string label)
        {
            // End needs an earlier Begin for the same label, or the lookup throws. The entry is
            // not removed, so a second End measures from the same start.
            DateTime startTime = timeMap[label];
            var usedTime = DateTime.Now - startTime;
            Logger.Log("[Profiler]" + label + " used time:" + usedTime.TotalSeconds + "s");
        }
    }
}
