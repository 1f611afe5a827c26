/*
 * Loads the BoxTask table from a binary asset and serves lookups over it. Init reaches LoadRes,
 * which asks ConfigUtil for the file and passes OnLoadFile as the callback. OnLoadFile checks the
 * name, the header flag and the column count, then hands each record to Add_Item, which fills both
 * the id dictionary and the ordered list. The static state (resLoaded, _loadedFileIndex, dic,
 * array) is shared by every member. HotConfFact calls Init, polls resLoaded, and calls Clear
 * before reloading. Rows are found by sn through Get or GetConfig, or by any public field through
 * a reflective linear scan.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Hot_Project
{
    public class HotConfBoxTask
    {
        public static bool resLoaded = false;
        public static List<HotConfBoxTask> array = new List<HotConfBoxTask>();
        /// <summary>
        /// OnLoadFile moves on to a numbered follow-up file only when this list holds "HotBoxTask".
        /// As initialised it does not, so one file is read unless a caller adds that entry.
        /// </summary>
        public static List<string> segmentList =
        new List<string>{"Impact","Monster","LevelInfo","LevelData","Key",};
        /// <summary>
        /// Suffix of the file being read: 0 means BoxTask.bytes and 2 means BoxTask2.bytes. It goes
        /// back to 0 when loading ends or on Clear.
        /// </summary>
        private static int _loadedFileIndex = 0;

        /// <summary>
        /// Fields are readonly and are set only by the full constructor, in the same order that
        /// Add_Item reads them from the stream.
        /// </summary>
        public readonly int sn;
        public readonly int group;
        public readonly int time;
        public readonly int rate;
        public readonly int addRate;
        public readonly string boxBgBar;
        public readonly string boxUiName;
        public readonly string icon;
        public readonly int rare;
        public readonly int taskType;
        public readonly int taskPara1;
        public readonly int[] taskPara2;
        public readonly int[] taskPara3;
        public readonly int targetNum;
        public readonly string boxTitle;
        public readonly string rewardsTitle;
        public readonly int[] rewardsList;
        public readonly int[] rewardsList2;
        public readonly int[] dropID;
        public readonly int skipCost;

        /// <summary>
        /// Keyed by sn, and it holds the same rows as array, because Add_Item adds to both or to
        /// neither.
        /// </summary>
        private static Dictionary<int, HotConfBoxTask> dic = new Dictionary<int, HotConfBoxTask>();

        /// <summary>
        /// Leaves every field at its default (0 or null); the field-based GetConfig returns this as
        /// its not-found result.
        /// </summary>
        public HotConfBoxTask(){}

        public static void Init()
        {
            LoadRes();
        }

        public HotConfBoxTask(
        int sn,
        int group,
        int time,
        int rate,
        int addRate,
        string boxBgBar,
        string boxUiName,
        string icon,
        int rare,
        int taskType,
        int taskPara1,
        int[] taskPara2,
        int[] taskPara3,
        int targetNum,
        string boxTitle,
        string rewardsTitle,
        int[] rewardsList,
        int[] rewardsList2,
        int[] dropID,
        int skipCost
        )
        {
            this.sn = sn;
            this.group = group;
            this.time = time;
            this.rate = rate;
            this.addRate = addRate;
            this.boxBgBar = boxBgBar;
            this.boxUiName = boxUiName;
            this.icon = icon;
            this.rare = rare;
            this.taskType = taskType;
            this.taskPara1 = taskPara1;
            this.taskPara2 = taskPara2;
            this.taskPara3 = taskPara3;
            this.targetNum = targetNum;
            this.boxTitle = boxTitle;
            this.rewardsTitle = rewardsTitle;
            this.rewardsList = rewardsList;
            this.rewardsList2 = rewardsList2;
            this.dropID = dropID;
            this.skipCost = skipCost;
        }

        /// <summary>
        /// If the name, the flag or the column count is wrong, the method returns early and
        /// resLoaded stays false, so HotConfFact.ResLoaded keeps reporting the load as unfinished.
        /// </summary>
        private static void OnLoadFile(string name, byte[] data, long retCode)
        {
            // Rebuilds the expected name from the current index, so a callback for a different
            // asset is rejected.
            string fileName = $"BoxTask{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes";
            if (name != fileName)
            {
                ConfigUtil.LogWarning("invalid file: " + name + ", need: " + fileName);
                return;
            }
            // Null data ends the chain and the table counts as loaded with whatever rows came
            // before. A 404 is taken as the normal end of the numbered files and is not logged as
            // an error.
            if (data == null)
            {
                _loadedFileIndex = 0;
                resLoaded = true;
                if (retCode != 404)
                {
                    ConfigUtil.LogError("text asset is null");
                }
                return;
            }
            string flag = $"BoxTask{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}";
            Utils.ReadStream rs = new Utils.ReadStream(data);
            int _len = rs.ReadInt();
            string flagName = rs.ReadString(true);
            // The header string must equal the file stem, e.g. BoxTask1 for BoxTask1.bytes.
            if (flagName != flag)
            {
                ConfigUtil.LogWarning("invalid file flag" + flagName);
                return;
            }
            int colCnt = rs.ReadShort();
            // 20 is the number of values Add_Item reads per record. Any other count means the
            // layout differs and every later read would be misaligned.
            if (colCnt != 20)
            {
                ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + 20);
                return;
            }
            int cnt = rs.ReadInt();
            for(int i_1 = 0; i_1 < cnt; ++i_1)
            {
                Add_Item(rs);
            }
            // With segmentList as initialised, this always takes the else branch.
            if (segmentList.Contains("HotBoxTask"))
            {
                _loadedFileIndex++;
                LoadRes();
            }
            else
            {
                _loadedFileIndex = 0;
                resLoaded = true;
            }
            // Runs only after every row has been copied into dic and array.
            ConfigUtil.RemoveAsset(name);
        }

        /// <summary>
        /// Reads one record. Each array is prefixed by a short count, and a count of 0 gives an
        /// empty array rather than null.
        /// </summary>
        private static void Add_Item(Utils.ReadStream rs)
        {
            int sn_2 = rs.ReadInt();
            int group_3 = rs.ReadInt();
            int time_4 = rs.ReadInt();
            int rate_5 = rs.ReadInt();
            int addRate_6 = rs.ReadInt();
            string boxBgBar_7 = rs.ReadString(true);
            string boxUiName_8 = rs.ReadString(true);
            string icon_9 = rs.ReadString(true);
            int rare_10 = rs.ReadInt();
            int taskType_11 = rs.ReadInt();
            int taskPara1_12 = rs.ReadInt();
            int cnt_13 = rs.ReadShort();
            int[] taskPara2_14 = new int[cnt_13];
            for (int i_15 = 0; i_15 < cnt_13; ++i_15)
            {
                taskPara2_14[i_15] = rs.ReadInt();
            }
            int cnt_16 = rs.ReadShort();
            int[] taskPara3_17 = new int[cnt_16];
            for (int i_18 = 0; i_18 < cnt_16; ++i_18)
            {
                taskPara3_17[i_18] = rs.ReadInt();
            }
            int targetNum_19 = rs.ReadInt();
            string boxTitle_20 = rs.ReadString(true);
            string rewardsTitle_21 = rs.ReadString(true);
            int cnt_22 = rs.ReadShort();
            int[] rewardsList_23 = new int[cnt_22];
            for (int i_24 = 0; i_24 < cnt_22; ++i_24)
            {
                rewardsList_23[i_24] = rs.ReadInt();
            }
            int cnt_25 = rs.ReadShort();
            int[] rewardsList2_26 = new int[cnt_25];
            for (int i_27 = 0; i_27 < cnt_25; ++i_27)
            {
                rewardsList2_26[i_27] = rs.ReadInt();
            }
            int cnt_28 = rs.ReadShort();
            int[] dropID_29 = new int[cnt_28];
            for (int i_30 = 0; i_30 < cnt_28; ++i_30)
            {
                dropID_29[i_30] = rs.ReadInt();
            }
            int skipCost_31 = rs.ReadInt();

            HotConfBoxTask config = new HotConfBoxTask(
            sn_2,
            group_3,
            time_4,
            rate_5,
            addRate_6,
            boxBgBar_7,
            boxUiName_8,
            icon_9,
            rare_10,
            taskType_11,
            taskPara1_12,
            taskPara2_14,
            taskPara3_17,
            targetNum_19,
            boxTitle_20,
            rewardsTitle_21,
            rewardsList_23,
            rewardsList2_26,
            dropID_29,
            skipCost_31
            );

            // The check comes after the whole record is read, so the stream stays positioned at
            // the next record. On a duplicate sn the first row wins and later ones are dropped.
            if (dic.ContainsKey(sn_2))
            {
                ConfigUtil.LogWarning("duplicate key: " + sn_2);
                return;
            }
            dic.Add(sn_2, config);
            array.Add(config);
        }

        private static void LoadRes()
        {
            // Stops a second request once loading has finished; Clear resets this flag so a reload
            // can run.
            if (resLoaded)
            {
                return;
            }

            ConfigUtil.LoadRes($"BoxTask{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes", OnLoadFile);
        }

        /// <summary>
        /// On a miss, config is null because TryGetValue sets the default.
        /// </summary>
        public static bool GetConfig(int id, out HotConfBoxTask config)
        {
            if (dic.TryGetValue(id, out config))
            {
                return true;
            }

            return false;
        }

        public static HotConfBoxTask Get(int id)
        {
            if (dic.TryGetValue(id, out HotConfBoxTask val))
            {
                return val;
            }

            return null;
        }

        /// <summary>
        /// Returns the first row, in file order, whose public instance field named fieldName equals
        /// fieldValue. A value of another type is converted first, so a long 5 becomes int 5 for sn
        /// and the boxed Equals compares like types. Array fields compare by reference. An unknown
        /// name returns false; a null fieldValue with a known name throws at GetType.
        /// </summary>
        public static bool GetConfig(string fieldName, object fieldValue, out HotConfBoxTask config)
        {
            FieldInfo field = typeof(HotConfBoxTask).GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
            if (field != null && field.FieldType != fieldValue.GetType())
            {
                fieldValue = Convert.ChangeType(fieldValue, field.FieldType);
            }

            if (field != null)
            {
                for (int i = 0; i < array.Count; ++i)
                {
                    if (field.GetValue(array[i]).Equals(fieldValue))
                    {
                        config = array[i];
                        return true;
                    }
                }
            }

            // Unlike the id overloads, a miss yields an empty instance, not null.
            config = new HotConfBoxTask();
            return false;
        }

        /// <summary>
        /// Resets all load state so the next Init reads from index 0 again; segmentList is left as
        /// it is.
        /// </summary>
        public static void Clear()
        {
            dic.Clear();
            array.Clear();
            resLoaded = false;
            _loadedFileIndex = 0;
        }
    }
}
