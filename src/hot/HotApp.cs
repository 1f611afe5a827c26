/*
 * Gives the host static lifecycle hooks. Init turns Unity logging on, initializes the hot window
 * and screen controllers, and reloads configuration. When MainBattleReplayManager.Open is set, it
 * also starts saving the battle's initial state. Message manager setup and teardown are separate
 * calls, and ReleaseAll only tears messages down.
 */
using System.Collections.Generic;
using Hot_Inject;
using Hot_Project;
using UnityEngine;

namespace hot {
    class hotApp {
        
        #region 生命周期

        static void Init() {
            Debug.unityLogger.logEnabled = true;
          
            Hot_Project.HotWindowController.InitController();
            Hot_Project.HotScreenController.InitController();
            Hot_Project.HotConfFact.ReloadConfig();
            

            //打开录像保存重生端
            if (MainBattleReplayManager.Open) {
                Hot_Project.BattleReplayManager.OpenSaveBattleInitState();
            }
        }
        /// <summary>
        /// 初始化协议管理器
        /// </summary>
        static void InitMessageManager() {
            HotMsg.HotMessageManger.Init();
        }

        /// <summary>
        /// 反初始化协议管理器
        /// </summary>
        static void DisposeMessageManager() {
            HotMsg.HotMessageManger.Dispose();
        }

        #endregion

        static List<string> GetTypeNeedFixed() {
            // Returns the shared HotTypes.hotList, which its static constructor fills on first
            // read.
            return Hot_Inject.HotTypes.hotList;
        }

        /// <summary>
        /// PreWarm预热接口
        /// </summary>
        /// <returns></returns>
        static List<string> GetPreWarmType() {
            return new List<string>();
        }

        static void ReleaseAll() {
            DisposeMessageManager();
        }
    }
}
