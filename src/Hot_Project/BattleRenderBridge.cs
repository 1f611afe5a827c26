/*
 * Connects the render side to the battle logic. StartBattle builds and initializes a
 * BattleLogicModel, and input events queued by AddInput are drained by CheckInput. CheckInput
 * passes each event to BattleLogicManager and then copies the model's detail logs into
 * BattleServerModel. Draining is driven from a LateUpdate hook; StartBattle sets main-thread mode,
 * and the worker-thread branch runs only when that flag is false. EndBattle disposes the model,
 * clears the event center, resets the queue and removes the hook, so every StartBattle needs a
 * matching EndBattle.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    //战斗渲染桥梁
    public class BattleRenderBridge : HotSingleton<BattleRenderBridge>
    {
        /// <summary>
        /// RunBattle and EndBattle replace this queue with a new one, which drops any inputs still
        /// pending.
        /// </summary>
        private ConcurrentQueue<BattleInputEvent> m_inputQueue = new ConcurrentQueue<BattleInputEvent>();

        private bool m_runBattle;

        /// <summary>
        /// 配置是否已经传递到逻辑层
        /// </summary>
        private bool m_isTransferConfig;
        /// <summary>
        /// When true, OnLateUpdate drains the queue on the main thread. StartBattle sets it, and it
        /// is also set as a fallback when the worker cannot start or stops making progress.
        /// </summary>
        private bool _dontUseSubThread;

        /// <summary>
        /// Prevents OnLateUpdate from being subscribed twice when StartBattle is called again
        /// before EndBattle.
        /// </summary>
        private bool m_hasAddUpdateListener;

        /// <summary>
        /// 事件等待超时统计计时器
        /// </summary>
        private float m_eventWaitTimer;

        /// <summary>
        /// 战斗记录文件流
        /// </summary>
        private System.IO.StreamWriter logStream;

        /// <summary>
        /// 工作线程.
        /// </summary>
        private Thread workThread;

        //守护线程
        Thread protectThread;

        /// <summary>
        /// 最近发送输入事件时间
        /// </summary>
        static float _addInputEventTime = 0f;

        /// <summary>
        /// 可以发送输入事件时间
        /// </summary>
        const float AddInputEventDuration = 0.25f;

        /// <summary>
        /// 开始战斗.
        /// </summary>
        public void StartBattle(BattleInitInfo initInfo)
        {
            if (BattleReplayManager.SaveBattleInitState)
            {
                BattleLogReport.OnBattleStartReadyLogger(HotSingleton<BattleReplayManager>.Instance.LocaleReplayPath);
                BattleLogic.Logger.inst().logCallback = BattleLogReport.LoggerCallBack;
            }

            // A battle that is already running is only logged; execution continues, and the old
            // model is replaced.
            if (m_runBattle)
            {
                HotLogUtil.LogError("[BattleLogic] The Battle is Running!!");
            }

            //启动战斗事件中心
            BattleEventCenter.Instance.Start();
            // Forces main-thread draining for this battle, so the worker-thread path in
            // OnLateUpdate is skipped.
            _dontUseSubThread = true;
            RunBattle(initInfo);

            if (!m_hasAddUpdateListener)
            {
                RunTimer.Instance.OnLateUpdate += OnLateUpdate;
                m_hasAddUpdateListener = true;
            }
        }

        private void OnLateUpdate()
        {
            // Resetting the timer when nothing is pending means the stall timer only counts time
            // during which input is actually waiting.
            if (m_inputQueue.Count == 0)
            {
                m_eventWaitTimer = 0;
                return;
            }

            if (_dontUseSubThread)
            {
                CheckInput();
                return;
            }

            // The timer grows only while inputs are pending, and CheckInput resets it whenever it
            // dequeues an event. Pending input with no progress for more than 2 seconds therefore
            // switches draining back to the main thread.
            m_eventWaitTimer += Time.deltaTime;

            // A worker is started when there is none or when its state is neither Running nor
            // WaitSleepJoin. The worker loops forever, draining the queue every 25 ms.
            if (workThread == null ||
                workThread.ThreadState != System.Threading.ThreadState.Running &&
                workThread.ThreadState != System.Threading.ThreadState.WaitSleepJoin)
            {
                //启动线程
                try
                {
                    workThread = new Thread(() =>
                    {
                        while (true)
                        {
                            CheckInput();
                            Thread.Sleep(25);
                        }
                    });

                    workThread.Start();
                }
                catch (Exception e)
                {
                    // If the thread cannot be created or started, the bridge falls back to
                    // main-thread mode and drains the queue immediately, so no input is left
                    // waiting.
                    _dontUseSubThread = true;
                    CheckInput();
                    HotLog.Error(e.Message + "\n" + e.StackTrace);
                }
            }
            else if (m_eventWaitTimer > 2f)
            {
                HotLog.Error("子线程超过2s没有处理完数据,认为线程已经不存在了.改为主线程运行 threadState:" + workThread.ThreadState.ToString());
                _dontUseSubThread = true;
            }
        }

        /// <summary>
        /// 外部调用，检查是否可以添加输入事件
        /// </summary>
        public static bool CheckCanAddInput()
        {
            // Example: with the last input at 10.0 s, a call at 10.2 s returns false and a call at
            // 10.3 s returns true. The timestamp is static, so it is shared across all instances.
            return Time.realtimeSinceStartup - _addInputEventTime > AddInputEventDuration;
        }

        /// <summary>
        /// 外部添加输入事件
        /// </summary>
        public void AddInput(BattleInputEvent inputEvent)
        {
            // The timestamp is taken before the enqueue so that CheckCanAddInput starts throttling
            // from this call.
            _addInputEventTime = Time.realtimeSinceStartup;

            lock (m_inputQueue)
            {
                m_inputQueue.Enqueue(inputEvent);
            }
        }

        /// <summary>
        /// 释放战斗逻辑层
        /// </summary>
        public void EndBattle()
        {
            // EndBattle requires a prior StartBattle, because m_model is dereferenced directly.
            m_model.Dispose();
            m_model = null;
            BattleEventCenter.Instance.Clear();
            m_runBattle = false;
            m_inputQueue = new ConcurrentQueue<BattleInputEvent>();

            if (m_hasAddUpdateListener)
            {
                RunTimer.Instance.OnLateUpdate -= OnLateUpdate;
                m_hasAddUpdateListener = false;
            }
        }

        public BattleLogicModel GetBattleLogicModel()
        {
            return m_model;
        }

        /// <summary>
        /// 运行战斗
        /// </summary>
        void RunBattle(BattleInitInfo initInfo)
        {
            // A fresh queue ensures that inputs from before this battle are never applied to it.
            m_inputQueue = new ConcurrentQueue<BattleInputEvent>();

            BattleLogicManager.inst().Init();

            // Resetting both index generators before the model is created makes snapshot and
            // attribute indices start again for each battle.
            BattleUnitSnapshot.IndexGenerator.Reset();
            BattleUnit4Attribute.IndexGenerator.Reset();
            BattleLogicModel model = new BattleLogicModel();
            m_model = model;
            model.Init(initInfo);

            LogUtil.LogInfo("RunBattle after init");

            // Drains any input that was queued while initialization ran.
            CheckInput();
        }
        BattleLogicModel m_model;

        //检查输入
        void CheckInput()
        {
            // The loop runs until the queue is empty; a failed or null dequeue is skipped without
            // stopping the loop.
            while (m_inputQueue.Count > 0)
            {
                BattleInputEvent inputEvent = null;
                m_inputQueue.TryDequeue(out inputEvent);
                if (inputEvent != null)
                {
                    m_eventWaitTimer = 0f;
                    // Any dequeued event counts as progress for the 2-second stall check, so the
                    // wait timer restarts here.
                    BattleLogicManager.inst().CheckInput(inputEvent, m_model);

                    //设置战斗逻辑模块的日志
                    HotSingleton<BattleServerModel>.Instance.SetBattleLogicDetailLogs(m_model.detailLogs);
                    HotLog.Info("#快照# <color=#ff6000>BattleBuffPos 创建计数:{0}</color>", BattleUnitPos.debugCount);
                }
            }
        }

        /// <summary>
        /// Builds a one-line diagnostic of the worker state, the pending input count (only when
        /// nonzero) and the main-thread flag.
        /// </summary>
        public string GetBridgeInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (workThread != null)
            {
                stringBuilder.Append(" WorkThreadState:" + workThread.ThreadState.ToString());
            }
            else
            {
                stringBuilder.Append(" WorkThread is Null !");
            }
            if (m_inputQueue.Count > 0)
            {
                stringBuilder.Append("InputQueue Count:" + m_inputQueue.Count.ToString());
            }
            stringBuilder.Append(" Dont Use SubThread:" + _dontUseSubThread.ToString());
            return stringBuilder.ToString();
        }
    }
}
