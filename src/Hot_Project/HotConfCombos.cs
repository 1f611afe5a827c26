/*
 * Holds the Combos table: for each sn, a CombobonusRate and seven ComboBRtype int values, read
 * from a binary asset. Loading runs Init, then LoadRes, then OnLoadFile as the ConfigUtil
 * callback, then Add_Item once per row. Each row is stored in both a dictionary keyed by sn and a
 * list kept in file order. HotConfFact polls resLoaded, and its ReloadConfig calls Clear to undo
 * all load state before calling Init again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Hot_Project
{
    public class HotConfCombos
    {
        public static bool resLoaded = false;
        public static List<HotConfCombos> array = new List<HotConfCombos>();
        /// <summary>
        /// OnLoadFile looks here for "HotCombos" to decide whether to request Combos1.bytes next.
        /// The initial entries do not include it.
        /// </summary>
        public static List<string> segmentList =
        new List<string>{"Impact","Monster","LevelInfo","LevelData","Key",};
        /// <summary>
        /// 0 maps to Combos.bytes, and 1 maps to Combos1.bytes.
        /// </summary>
        private static int _loadedFileIndex = 0;

        /// <summary>
        /// The file gives no names per value, so the order here, in the constructor and in Add_Item
        /// must stay the same.
        /// </summary>
        public readonly int sn;
        public readonly int CombobonusRate;
        public readonly int ComboBRtype2;
        public readonly int ComboBRtype3;
        public readonly int ComboBRtype4;
        public readonly int ComboBRtype5;
        public readonly int ComboBRtype6;
        public readonly int ComboBRtype11;
        public readonly int ComboBRtype12;

        /// <summary>
        /// Serves the by-sn lookups; array holds the same rows for ordered scans.
        /// </summary>
        private static Dictionary<int, HotConfCombos> dic = new Dictionary<int, HotConfCombos>();

        /// <summary>
        /// Fields keep their defaults; GetConfig by field returns this on a miss.
        /// </summary>
        public HotConfCombos(){}

        public static void Init()
        {
            LoadRes();
        }

        public HotConfCombos(
        int sn,
        int CombobonusRate,
        int ComboBRtype2,
        int ComboBRtype3,
        int ComboBRtype4,
        int ComboBRtype5,
        int ComboBRtype6,
        int ComboBRtype11,
        int ComboBRtype12
        )
        {
            this.sn = sn;
            this.CombobonusRate = CombobonusRate;
            this.ComboBRtype2 = ComboBRtype2;
            this.ComboBRtype3 = ComboBRtype3;
            this.ComboBRtype4 = ComboBRtype4;
            this.ComboBRtype5 = ComboBRtype5;
            this.ComboBRtype6 = ComboBRtype6;
            this.ComboBRtype11 = ComboBRtype11;
            this.ComboBRtype12 = ComboBRtype12;
        }

        /// <summary>
        /// Only an accepted file with a matching flag and 9 columns reaches the row loop. The
        /// earlier returns leave resLoaded false.
        /// </summary>
        private static void OnLoadFile(string name, byte[] data, long retCode)
        {
            string fileName = $"Combos{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes";
            if (name != fileName)
            {
                ConfigUtil.LogWarning("invalid file: " + name + ", need: " + fileName);
                return;
            }
            // Missing data still finishes the load, so the rows from earlier files stay usable;
            // only a result other than 404 is logged as an error.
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
            string flag = $"Combos{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}";
            Utils.ReadStream rs = new Utils.ReadStream(data);
            int _len = rs.ReadInt();
            string flagName = rs.ReadString(true);
            // The flag tracks the index, so Combos2.bytes must start with Combos2.
            if (flagName != flag)
            {
                ConfigUtil.LogWarning("invalid file flag" + flagName);
                return;
            }
            int colCnt = rs.ReadShort();
            // Nine ints per row: sn plus the eight values read in Add_Item.
            if (colCnt != 9)
            {
                ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + 9);
                return;
            }
            int cnt = rs.ReadInt();
            for(int i_1 = 0; i_1 < cnt; ++i_1)
            {
                Add_Item(rs);
            }
            // Chaining needs "HotCombos" in segmentList; otherwise the index resets and the table
            // is marked loaded.
            if (segmentList.Contains("HotCombos"))
            {
                _loadedFileIndex++;
                LoadRes();
            }
            else
            {
                _loadedFileIndex = 0;
                resLoaded = true;
            }
            // Called only on the success path, after the rows are stored.
            ConfigUtil.RemoveAsset(name);
        }

        /// <summary>
        /// Every column is a four-byte-style ReadInt call, so one record is nine consecutive
        /// ReadInt reads.
        /// </summary>
        private static void Add_Item(Utils.ReadStream rs)
        {
            int sn_2 = rs.ReadInt();
            int CombobonusRate_3 = rs.ReadInt();
            int ComboBRtype2_4 = rs.ReadInt();
            int ComboBRtype3_5 = rs.ReadInt();
            int ComboBRtype4_6 = rs.ReadInt();
            int ComboBRtype5_7 = rs.ReadInt();
            int ComboBRtype6_8 = rs.ReadInt();
            int ComboBRtype11_9 = rs.ReadInt();
            int ComboBRtype12_10 = rs.ReadInt();

            HotConfCombos config = new HotConfCombos(
            sn_2,
            CombobonusRate_3,
            ComboBRtype2_4,
            ComboBRtype3_5,
            ComboBRtype4_6,
            ComboBRtype5_7,
            ComboBRtype6_8,
            ComboBRtype11_9,
            ComboBRtype12_10
            );

            // A later row with the same sn is dropped with a warning. It has already been read, so
            // the next record is still aligned.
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
            // resLoaded stops further requests until Clear resets it.
            if (resLoaded)
            {
                return;
            }

            ConfigUtil.LoadRes($"Combos{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes", OnLoadFile);
        }

        /// <summary>
        /// On a miss, config is null and the result is false.
        /// </summary>
        public static bool GetConfig(int id, out HotConfCombos config)
        {
            if (dic.TryGetValue(id, out config))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for an unknown sn, so callers must check before use.
        /// </summary>
        public static HotConfCombos Get(int id)
        {
            if (dic.TryGetValue(id, out HotConfCombos val))
            {
                return val;
            }

            return null;
        }

        /// <summary>
        /// Returns the first row in file order whose named public field equals fieldValue. For
        /// example, "ComboBRtype11" with the string "4" is converted by Convert.ChangeType to int 4
        /// before comparing. An unknown field name returns false without scanning.
        /// </summary>
        public static bool GetConfig(string fieldName, object fieldValue, out HotConfCombos config)
        {
            FieldInfo field = typeof(HotConfCombos).GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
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

            // A miss returns a fresh default instance, so its sn of 0 is not a real row.
            config = new HotConfCombos();
            return false;
        }

        /// <summary>
        /// Empties both collections and resets the flag and the index, so the next Init loads from
        /// Combos.bytes.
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
