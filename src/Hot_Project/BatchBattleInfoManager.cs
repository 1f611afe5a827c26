/*
 * Replays a list of recorded battle folders one after another. Init stores the folder list, hooks
 * the battle-end and battle-error callbacks, and starts the first replay when the list is not
 * empty. Each replay loads the init info and the recorded result from its folder and runs them. A
 * battle ends in one of three ways: the end callback, the error callback, or a timed check once
 * the replay event stack has drained. EndOneBattle advances the shared index and schedules the
 * next folder after a short real-time delay, until the list runs out. A failing replay has its
 * three data files copied into a per-index folder under the project's Data directory.
 */
using Hot_Project.BattleLogic;
using HotMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project
{
    public static class BatchBattleInfoManager
    {
        /// <summary>
        /// _isRunning stays true for the whole batch, while _isBattle is true only while one replay
        /// is active; together they make late or repeated end and error calls return without
        /// effect.
        /// </summary>
        static bool _isRunning = false;
        static bool _isBattle = false;
        static List<string> _dictFiles;
        /// <summary>
        /// Position in _dictFiles of the current replay; it only grows, and delayed coroutines
        /// capture it to check whether their battle is still the current one.
        /// </summary>
        static int _replayIndex = 0;

        public static void Init(List<string> list)
        {
            _dictFiles = list;
            _replayIndex = 0;
            if (_dictFiles != null && _dictFiles.Count > 0)
            {
                StartBattleReplay();
            }
            // The callbacks are set even for an empty or null list; _isRunning then stays false,
            // so both handlers return at once.
            BattleManager.BattleEndAction = EndOneBattle;
            ReportBattleDataUtils.OneBattleErrorAction = OneBattleError;
        }

        #region 战场开始、结束以及打回放失败的相关处理方式逻辑

        /// <summary>
        /// 开始回放战场
        /// </summary>
        public static void StartBattleReplay()
        {
            _isRunning = true;
            StartOneBattle();
        }

        /// <summary>
        /// 开始一个场次的战场
        /// </summary>
        public static void StartOneBattle()
        {
            _isBattle = true;
            // Callers reach this only with _replayIndex below the list count, guaranteed by the
            // Count check in Init or by CheckAllReplayEnd.
            string folder = _dictFiles[_replayIndex];
            BattleInitInfo initInfo = BattleReplayManager.LoadInitInfo(folder);
            CSBattleResult original = BattleReplayManager.LoadBattleResultLocale(folder);
            LogUtil.LogWarning("<color=red>开始一个场次的回放:" + folder + "</color>");
            BattleReplayManager.StartReplay(initInfo, original.result.waves, () =>
            {
                // Once the replay's input has been fed, this gives it three real seconds; if the
                // event stack is empty by then, the battle is forced to end in case no end
                // callback arrives.
                RunTimer.Instance.StartCoroutine(CheckEndIEnumerator());
            });
        }

        static IEnumerator CheckEndIEnumerator()
        {
            yield return new WaitForSecondsRealtime(3f);
            if (HotSingleton<BattleReplayManager>.Instance.eventsStack.Count <= 0)
            {
                InputFinish();
            }
        }

        /// <summary>
        /// 结束当前场次的战场
        /// </summary>
        public static void EndOneBattle()
        {
            if (_isRunning==false|| _isBattle == false)
            {
                return;
            }
            // Cleared before anything else so that further end, error or forced-finish calls for
            // this battle stop at the guard.
            _isBattle = false;
            ScreenManager.HideScreen(ScreenID.Battle);
            var jumpManager = Singleton<JumpManager>.Instance;
            jumpManager.EnterHomeScreen(false);

            // With 3 folders, finishing the third battle raises the index to 3, CheckAllReplayEnd
            // returns true and the batch stops.
            _replayIndex++;
            if(CheckAllReplayEnd())
            {
                EndBattleReplay();
                return;
            }
            RunTimer.Instance.StartCoroutine(ExecuteIEnumerator());
        }

        static IEnumerator ExecuteIEnumerator()
        {
            // The next battle starts 0.75 real seconds later rather than inside the end callback,
            // using unscaled time so the game's time scale has no effect.
            yield return new WaitForSecondsRealtime(0.75f);
            StartOneBattle();
        }

        /// <summary>
        /// 对局异常，需要手动调用战斗结束
        /// </summary>
        public static void InputFinish()
        {
            if (_isRunning == false || _isBattle == false)
            {
                return;
            }
            // The current index is passed in so that the delayed end applies only to the battle
            // that was running now.
            RunTimer.Instance.StartCoroutine(InputFinishIEnumerator(_replayIndex));
        }

        static IEnumerator InputFinishIEnumerator(int index)
        {
            yield return new WaitForSecondsRealtime(2.5f);
            // If the battle ended normally during the wait, the index has moved on (say captured
            // 4, now 5) and nothing happens; if it is unchanged but already ended, EndOneBattle's
            // guard stops it.
            if (_replayIndex.Equals(index))
            {
                EndOneBattle();
            }
        }

        public static void OneBattleError()
        {
            if (_isRunning == false || _isBattle == false)
            {
                return;
            }
            // The copy must come before EndOneBattle, which increments _replayIndex and would
            // point at the next folder.
            CopyDirectoryTo(_dictFiles[_replayIndex],_replayIndex);
            EndOneBattle();
        }

        private static void CopyDirectoryTo(string path, int index)
        {
            string initPath = System.IO.Path.Combine(path, "BattleInitInfo.data");
            string resultPath = System.IO.Path.Combine(path, "battleResultMsg.data");
            string battleLogPath = System.IO.Path.Combine(path, "BattleLogic.Log");

            // All three files are read before anything is written, so a missing source file throws
            // before the error folder gets a partial copy.
            string initInfo = System.IO.File.ReadAllText(initPath);
            byte[] battleResult = System.IO.File.ReadAllBytes(resultPath);
            string battleLog = System.IO.File.ReadAllText(battleLogPath);

            string desPath = UnityEngine.Application.dataPath;
            // In the editor dataPath ends in "/Assets"; dropping those 7 characters turns
            // "C:/Proj/Assets" into "C:/Proj", so the output lands in
            // "C:/Proj/Data/ErrorBattleReplayInfo/[index]".
            desPath = desPath.Substring(0, desPath.Length - 7).Replace('\\', '/');
            desPath = System.IO.Path.Combine(desPath, "Data");
            desPath = System.IO.Path.Combine(desPath, "ErrorBattleReplayInfo");
            desPath = System.IO.Path.Combine(desPath, $"[{index}]");
            if(System.IO.Directory.Exists(desPath)==false)
            {
                System.IO.Directory.CreateDirectory(desPath);
            }

            string initDesPath = System.IO.Path.Combine(desPath, "BattleInitInfo.data");
            string resultDesPath = System.IO.Path.Combine(desPath, "battleResultMsg.data");
            string battleLogDesPath = System.IO.Path.Combine(desPath, "BattleLogic.Log");

            // The WriteAll calls overwrite files already present, so a later failure at the same
            // index replaces the earlier copy.
            System.IO.File.WriteAllText(initDesPath, initInfo);
            System.IO.File.WriteAllBytes(resultDesPath, battleResult);
            System.IO.File.WriteAllText(battleLogDesPath, battleLog);
        }
        #endregion
        

        /// <summary>
        /// 检查是否所有的回放都结束
        /// </summary>
        /// <returns>true为所有回放都结束，false为未回放结束</returns>
        static bool CheckAllReplayEnd()
        {
            if (_replayIndex >= _dictFiles.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 结束回放战场
        /// </summary>
        public static void EndBattleReplay()
        {
            _isRunning = false;
            LogUtil.LogWarning("<color=red>[批量回放结束]</color>");
        }
    }

}
