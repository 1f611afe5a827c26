/*
 * Loads the Effect table from a binary asset into two shared collections: a dictionary keyed by sn
 * for direct lookups, and a list in file order for field scans. Init calls LoadRes, which asks
 * ConfigUtil for the file with OnLoadFile as the callback. OnLoadFile checks the name, the header
 * flag and the 15-column layout, then calls Add_Item per row. When loading ends, resLoaded is set,
 * which HotConfFact polls; Clear undoes this so a reload can start over.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Hot_Project
{
    public class HotConfEffect
    {
        public static bool resLoaded = false;
        public static List<HotConfEffect> array = new List<HotConfEffect>();
        /// <summary>
        /// Chaining to numbered follow-up files happens only if "HotEffect" is in this list. As
        /// initialised it is not, so only Effect.bytes is read.
        /// </summary>
        public static List<string> segmentList =
        new List<string>{"Impact","Monster","LevelInfo","LevelData","Key",};
        /// <summary>
        /// Index of the numbered file: 0 maps to Effect.bytes, and 3 maps to Effect3.bytes.
        /// </summary>
        private static int _loadedFileIndex = 0;

        /// <summary>
        /// Four of these fields (note, effectStart, effectLoop, effectEend) are strings and the
        /// rest are ints. Add_Item reads them in exactly this order.
        /// </summary>
        public readonly int sn;
        public readonly string note;
        public readonly int effectType;
        public readonly string effectStart;
        public readonly int totemPos;
        public readonly int effectPos;
        public readonly int angle;
        public readonly int audioId;
        public readonly int effectHeight;
        public readonly int effectWidth;
        public readonly int effectX;
        public readonly int effectY;
        public readonly string effectLoop;
        public readonly string effectEend;
        public readonly int loopTime;

        /// <summary>
        /// Filled alongside array by Add_Item, and only for the first row with each sn.
        /// </summary>
        private static Dictionary<int, HotConfEffect> dic = new Dictionary<int, HotConfEffect>();

        /// <summary>
        /// Produces an instance with 0 and null fields; GetConfig by field returns it on a miss.
        /// </summary>
        public HotConfEffect(){}

        public static void Init()
        {
            LoadRes();
        }

        public HotConfEffect(
        int sn,
        string note,
        int effectType,
        string effectStart,
        int totemPos,
        int effectPos,
        int angle,
        int audioId,
        int effectHeight,
        int effectWidth,
        int effectX,
        int effectY,
        string effectLoop,
        string effectEend,
        int loopTime
        )
        {
            this.sn = sn;
            this.note = note;
            this.effectType = effectType;
            this.effectStart = effectStart;
            this.totemPos = totemPos;
            this.effectPos = effectPos;
            this.angle = angle;
            this.audioId = audioId;
            this.effectHeight = effectHeight;
            this.effectWidth = effectWidth;
            this.effectX = effectX;
            this.effectY = effectY;
            this.effectLoop = effectLoop;
            this.effectEend = effectEend;
            this.loopTime = loopTime;
        }

        /// <summary>
        /// Each check below returns early on failure. resLoaded then stays false and the asset is
        /// not removed, so HotConfFact.ResLoaded keeps returning false.
        /// </summary>
        private static void OnLoadFile(string name, byte[] data, long retCode)
        {
            // The expected name must match the current index exactly; a callback for another file
            // is only logged.
            string fileName = $"Effect{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes";
            if (name != fileName)
            {
                ConfigUtil.LogWarning("invalid file: " + name + ", need: " + fileName);
                return;
            }
            // Null data finishes the load with the rows gathered so far. A 404 ends the numbered
            // sequence silently, and any other code logs an error.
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
            string flag = $"Effect{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}";
            Utils.ReadStream rs = new Utils.ReadStream(data);
            int _len = rs.ReadInt();
            string flagName = rs.ReadString(true);
            // For Effect3.bytes the header must read Effect3.
            if (flagName != flag)
            {
                ConfigUtil.LogWarning("invalid file flag" + flagName);
                return;
            }
            int colCnt = rs.ReadShort();
            // 15 matches the fifteen values Add_Item reads per row. A different count means
            // another layout, and reading on would misalign every field.
            if (colCnt != 15)
            {
                ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + 15);
                return;
            }
            int cnt = rs.ReadInt();
            for(int i_1 = 0; i_1 < cnt; ++i_1)
            {
                Add_Item(rs);
            }
            // If "HotEffect" were in segmentList, a good Effect.bytes would raise the index to 1
            // and request Effect1.bytes, and so on until a null result ends the chain.
            if (segmentList.Contains("HotEffect"))
            {
                _loadedFileIndex++;
                LoadRes();
            }
            else
            {
                _loadedFileIndex = 0;
                resLoaded = true;
            }
            // Reached after the rows are stored, on both the chaining and finishing paths.
            ConfigUtil.RemoveAsset(name);
        }

        /// <summary>
        /// Reads one row in column order: sn, note, effectType, effectStart, eight ints,
        /// effectLoop, effectEend, loopTime.
        /// </summary>
        private static void Add_Item(Utils.ReadStream rs)
        {
            int sn_2 = rs.ReadInt();
            string note_3 = rs.ReadString(true);
            int effectType_4 = rs.ReadInt();
            string effectStart_5 = rs.ReadString(true);
            int totemPos_6 = rs.ReadInt();
            int effectPos_7 = rs.ReadInt();
            int angle_8 = rs.ReadInt();
            int audioId_9 = rs.ReadInt();
            int effectHeight_10 = rs.ReadInt();
            int effectWidth_11 = rs.ReadInt();
            int effectX_12 = rs.ReadInt();
            int effectY_13 = rs.ReadInt();
            string effectLoop_14 = rs.ReadString(true);
            string effectEend_15 = rs.ReadString(true);
            int loopTime_16 = rs.ReadInt();

            HotConfEffect config = new HotConfEffect(
            sn_2,
            note_3,
            effectType_4,
            effectStart_5,
            totemPos_6,
            effectPos_7,
            angle_8,
            audioId_9,
            effectHeight_10,
            effectWidth_11,
            effectX_12,
            effectY_13,
            effectLoop_14,
            effectEend_15,
            loopTime_16
            );

            // Checked only after the row is read, so the stream stays aligned. A duplicate sn
            // keeps the first row and drops this one with a warning.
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
            // Once loaded, further Init calls do nothing until Clear resets the flag.
            if (resLoaded)
            {
                return;
            }

            ConfigUtil.LoadRes($"Effect{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes", OnLoadFile);
        }

        /// <summary>
        /// Returns false and sets config to null when the sn is not present.
        /// </summary>
        public static bool GetConfig(int id, out HotConfEffect config)
        {
            if (dic.TryGetValue(id, out config))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same lookup as GetConfig, but it returns null on a miss.
        /// </summary>
        public static HotConfEffect Get(int id)
        {
            if (dic.TryGetValue(id, out HotConfEffect val))
            {
                return val;
            }

            return null;
        }

        /// <summary>
        /// Linear scan in file order for the first row whose named public field equals fieldValue.
        /// The value is converted to the field's type first, so an int 90 given for "loopTime"
        /// needs no conversion, while a long 90 becomes int 90. A null fieldValue with a known
        /// field throws at GetType.
        /// </summary>
        public static bool GetConfig(string fieldName, object fieldValue, out HotConfEffect config)
        {
            FieldInfo field = typeof(HotConfEffect).GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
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

            // A miss returns a default instance instead of null.
            config = new HotConfEffect();
            return false;
        }

        /// <summary>
        /// Empties both collections and resets the flag and the index, so the next Init starts
        /// again from Effect.bytes; segmentList is not reset.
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
