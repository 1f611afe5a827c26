/*
 * Holds client state for a timed event tied to one designated map: the server's boon info, the
 * collected puzzle pieces and a per-battle random wave count. OnSCValhallaBoonInfo stores the info
 * and the map id that DesignateMapID, maxNum and EndTime read. OnSCValhallaBoonUpdate and
 * OnSCValhallaPuzzleReward then change that same info object, so they expect it to be set first.
 * In battle, GetRandomWaveAmount rolls a wave once per armed state, the two GetRandomIndex methods
 * pick a random non-boss slot, and CanChangeName compares the rolled RemainWave with the battle's
 * current wave. A PlayerPrefs key per player id records the last boon sn whose first-show popup
 * was handled.
 */
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Hot_Project
{
    /// <summary>
    /// 新的特权免战数据类
    /// </summary>
    public class HotPowerExemptionModel : HotSingleton<HotPowerExemptionModel>
    {
        /// <summary>
        /// 布娃娃的数量
        /// </summary>
        public int puzzleNewCount = 0;
        /// <summary>
        /// 剩余波数
        /// </summary>
        public int RemainWave = 0;           // 领取的剩余波数
        /// <summary>
        /// 特权免战信息
        /// </summary>
        public SCValhallaBoonInfo mSCValhallaBoonInfo = null;
        /// <summary>
        /// 第一次进界面过渡
        /// </summary>
        public bool ModelChangeState = false;

        /// <summary>
        /// 保存地图ID
        /// </summary>
        int designateMap = Constants.PowerExemptionMaps.seaMap;
        /// <summary>
        /// 配置中首冲礼包对应的地图ID
        /// </summary>
        public int DesignateMapID
        {
            get {
                // The stored map id is exposed only while the application-wide switch is on.
                // Otherwise -1 is returned, so map comparisons in IsPowerExemptionActivity and
                // GetRandomWaveAmount see no designated map.
                if (Singleton<ApplicationModel>.Instance.PowerExemptionSwitch)
                {
                    return designateMap;
                }
                return -1;
            }
            set
            {
                designateMap = value;
            }
        }

        /// <summary>
        /// 地图最大数量
        /// </summary>
        public int maxNum
        {
            get
            {
                int pieceCount = 0;
                // Reads the raw field, not DesignateMapID, so the count does not depend on the
                // switch. Any map id other than the three listed yields 0, and EffectCanShow
                // compares that value with the collected piece count.
                switch (designateMap)
                {
                    case Constants.PowerExemptionMaps.seaMap:
                        pieceCount = 24;
                        break;
                    case Constants.PowerExemptionMaps.snowMap:
                        pieceCount = 30;
                        break;
                    case Constants.PowerExemptionMaps.flameMap:
                        pieceCount = 42;
                        break;

                }
                return pieceCount;
            }

        }

        /// <summary>
        /// Set from outside this class; CanChangeName compares its position with the slot being
        /// asked about.
        /// </summary>
        public BattleEnemy enemyData;

        /// <summary>
        /// Scratch list shared by both random index methods. It is cleared at the start of each
        /// call, so its content only means something inside a call.
        /// </summary>
        List<int> listRemain = new List<int>();
        /// <summary>
        /// 结束时间
        /// </summary>
        public int EndTime
        {
            get
            {
                if (mSCValhallaBoonInfo != null)
                {
                    // The server time is in milliseconds and is truncated to whole seconds to
                    // match PlayerInfoModel's CurrentTimestamp, e.g. 90500 gives 90.
                    return ((int)(mSCValhallaBoonInfo.endTime / 1000));
                } 
                return -1;
            }
            set
            {
                designateMap = value;
            }
        }
        /// <summary>
        /// 随机战场波数
        /// </summary>
        /// <param name="levelId"> 当前关卡Id</param>
        /// <param name="range">波动范围</param>
        /// <returns></returns>
        public int GetRandomWaveAmount(int levelId, int range)
        {
            // Rolls only when three things hold: no wave has been rolled since the last
            // GetClearRemain, the level's isFormal equals the designated map (which is -1 when the
            // switch is off), and ModelChangeState is armed. Random.Range with int arguments
            // excludes the upper bound, so range 5 yields 1 to 4. The roll also sets RemainWave
            // and disarms ModelChangeState.
            ConfLevelInfo lineInfo2 = ConfLevelInfo.Get(levelId);
            if (randomWaveAmount <= 0 && lineInfo2 != null && lineInfo2.isFormal == DesignateMapID && ModelChangeState)
            {
                randomWaveAmount = UnityEngine.Random.Range(1, range);
                RemainWave = randomWaveAmount;
                ModelChangeState = false;
            }
            else
            {
                // Any call that does not roll stores and returns -1. This includes a second call
                // after a successful roll, because randomWaveAmount is then positive. As a result,
                // callers get a positive wave count from only one call per cycle.
                randomWaveAmount = -1;
            }
            return randomWaveAmount;
        }

        /// <summary>
        /// 获取随机索引
        /// </summary>
        /// <param name="enemies">战场怪物Sn数据</param>
        /// <returns>由于value值和索引都是从0开始，所以选择对应被替换怪物时需要索引+1</returns>
        public int GetRandomIndexBySn(List<int> enemies)
        {
            // Collects the indices, not the sn values, of every entry whose ConfMonster row exists
            // and is not marked as a boss. Entries without a config row are skipped.
            listRemain.Clear();
            // 先寻找出所有普通怪
            for (int i = 0; i < enemies.Count; i++)
            {
                ConfMonster monsterSn = ConfMonster.Get(enemies[i]);
                if (monsterSn != null && monsterSn.boss != Constants.BattleConstant.IDENTIFY_BOSS)
                {
                    listRemain.Add(i);
                }
            }
            // 对列表随机取值
            int value = UnityEngine.Random.Range(0, listRemain.Count);
            // With no eligible entries, Random.Range(0, 0) gives 0, which fails this check, so the
            // method returns index 0. Example: entries boss, normal, normal give listRemain {1, 2}
            // and a result of 1 or 2.
            if (value < listRemain.Count)
            {
                return listRemain[value];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取随机索引，但是接口参数是不一样的，
        /// </summary>
        /// <param name="enemies"></param>
        /// <returns></returns> 
        public int GetRandomIndexByDBattle(List<HotMsg.DBattleMonster> enemies)
        {
            // Same selection as GetRandomIndexBySn, but each monster's sn is read from the battle
            // message entries.
            listRemain.Clear();
            // 先寻找出所有普通怪
            for (int i = 0; i < enemies.Count; i++)
            {
                ConfMonster monsterSn = ConfMonster.Get(enemies[i].sn);
                if (monsterSn != null && monsterSn.boss != Constants.BattleConstant.IDENTIFY_BOSS)
                {
                    listRemain.Add(i);
                }
            }
            // 对列表随机取值
            int value = UnityEngine.Random.Range(0, listRemain.Count);
            if (value < listRemain.Count)
            {
                return listRemain[value];
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 战斗结束,清空战斗波动数
        /// </summary>
        public void GetClearRemain()
        {
            // Resetting to 0 lets GetRandomWaveAmount roll again; ModelChangeState must still be
            // armed for that to happen.
            randomWaveAmount = 0;
        }

        /// <summary>
        /// 0 or -1 means no active roll; a positive value is the wave count rolled for the current
        /// battle.
        /// </summary>
        int randomWaveAmount;

        #region 接收数据处理
        public void OnSCValhallaBoonInfo(SCValhallaBoonInfo data)
        {
            mSCValhallaBoonInfo = data;
            // The server's formal field becomes the designated map, replacing the default sea map.
            designateMap = data.formal;
            // Queues the gift message whenever the sn stored in PlayerPrefs differs from the boon
            // sn. This handler does not write the key, so the message is queued on each info reply
            // until FirstShowAnim records the sn.
            if (mSCValhallaBoonInfo != null && PlayerPrefs.GetInt($"Puzzle_Gift_{PlayerModel.Instance.ID}", 0) != mSCValhallaBoonInfo.sn)
            {
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.Puzzle_GIft, false, null);
            }
        }
        /// <summary>
        /// 更新碎片值
        /// </summary>
        /// <param name="data"></param>
        public void OnSCValhallaBoonUpdate(SCValhallaBoonUpdate data)
        {
            // Expects mSCValhallaBoonInfo to have been set by OnSCValhallaBoonInfo, since its info
            // is written without a null check.
            if (data.rewardChapterSpecified)
            {
                mSCValhallaBoonInfo.info.rewardChapter = data.rewardChapter;
            }
            // Only the last two digits of puzzle are stored as the piece id, e.g. 305 becomes 5.
            // An id already in the list is not added again and does not count toward
            // puzzleNewCount.
            if (data.puzzle > 0 && data.puzzle > 0)
            {
                int puzzleIndex = -1;
                for (int i = 0; i < mSCValhallaBoonInfo.info.puzzles.Count; i++)
                {
                    //判断是否重复
                    if (mSCValhallaBoonInfo.info.puzzles[i] == data.puzzle % 100)
                    {
                        puzzleIndex = i;
                        break;
                    }
                }
                // Both branches add the piece when it is missing. The empty-list branch is reached
                // with puzzleIndex still -1, so the outcome is the same.
                if (mSCValhallaBoonInfo.info.puzzles.Count > 0)
                {
                    if (mSCValhallaBoonInfo.info.puzzles.Count > 0 && puzzleIndex == -1)
                    {
                        //直接发送的Puzzle枚举
                        mSCValhallaBoonInfo.info.puzzles.Add((int)(data.puzzle % 100));
                        puzzleNewCount++;
                    }
                }
                else
                {
                    mSCValhallaBoonInfo.info.puzzles.Add((int)(data.puzzle % 100));
                    puzzleNewCount++;
                }


            }
            // puzzleReward is taken from every update, even one without a new piece, and both
            // listeners are then told to refresh.
            mSCValhallaBoonInfo.info.puzzleReward = data.puzzleReward;
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_FULL_UPDATE);
          
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_DATA_UPDATE);
        }
        /// <summary>
        /// 领取红利相关奖励
        /// </summary>
        public void OnSCValhallaPuzzleReward(SCValhallaPuzzleReward data)
        {
            mSCValhallaBoonInfo.info.puzzleReward = data.puzzleReward;
            // Shows the reward window, with the drop converted from the HotMsg type to the msg
            // type that window takes.
            WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param { FromType = FromType.PUZZLE_BACK, DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo) });
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_DATA_UPDATE);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PUZZLE_FULL_UPDATE);

        }

        /// <summary>
        /// Sends the claim request; the server's answer arrives in OnSCValhallaPuzzleReward.
        /// </summary>
        public void OnCSValhallaPuzzleReward()
        {
            Net.Send(new msg.CSValhallaPuzzleReward());
        }
        /// <summary>
        /// ⑹ 同时满足两个条件则有权利享受特殊免战条件：
        ///a.存在在活动地图中，
        ///b.活动还在进行中。
        /// </summary>
        /// <param name="mapID"></param>
        /// <returns></returns>
        public bool IsPowerExemptionActivity(int mapID)
        {
            //a.存在在活动地图中
            //b.活动进行时间
            if (DesignateMapID == mapID && EndTime > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 布娃娃的按钮显示
        /// </summary>
        /// <returns></returns>
        public bool PuzzleButtonState()
        {
            // Unlike IsPowerExemptionActivity, this ignores the map. It only needs the event end
            // time to be after now and the switch to be on.
            if (EndTime > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp && Singleton<ApplicationModel>.Instance.PowerExemptionSwitch)
            {
                return true;
            }
            return false;

        }
        #endregion

        #region 脱战功能中新增的

        public bool CanChangeName(int pos)
        {

            // True only for the slot holding enemyData, and only on the wave whose number equals
            // the rolled RemainWave. For example, RemainWave 3 matches when the battle's
            // waveAmount is 3.
            return enemyData != null && pos == enemyData.GetPosition && RemainWave == HotSingleton<BattleManager>.Instance.battleInfo.waveAmount;
        }
        /// <summary>
        /// 第一次通行确认，进场景播放弹窗
        /// </summary>
        public void FirstShowAnim() 
        {
            if (mSCValhallaBoonInfo != null && PlayerPrefs.GetInt($"Puzzle_Gift_{PlayerModel.Instance.ID}", 0) != mSCValhallaBoonInfo.sn )
            {
                // The sn is written before the delayed popup is scheduled, so later calls for the
                // same boon and player skip the popup.
                PlayerPrefs.SetInt($"Puzzle_Gift_{PlayerModel.Instance.ID}", mSCValhallaBoonInfo.sn);
                // The window opens after a half-second delay.
                UnityUtil.SetTimeOut(0.5f, () =>
                {
                    WindowManager.ShowWindow(WindowID.Window_PUZZLE_FIRST);
                });
            }
        }

        public bool EffectCanShow()
        {
            // Requires every piece of the current map to be collected, meaning the count equals
            // maxNum (e.g. 24 on the sea map). It also requires puzzleReward to differ from the
            // marbleLock constant.
            return  mSCValhallaBoonInfo != null &&   mSCValhallaBoonInfo.info.puzzles.Count == maxNum && mSCValhallaBoonInfo.info.puzzleReward != Constants.PowerExemptionMaps.marbleLock;
        }
        #endregion
    }
}
