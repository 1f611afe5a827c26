/*
 * Loads the Bullet table, ten values per row, from a binary asset. Each row is kept in a
 * dictionary keyed by sn and in a list in file order. Init calls LoadRes, which hands OnLoadFile
 * to ConfigUtil as the callback; OnLoadFile validates the asset and runs Add_Item once per row.
 * resLoaded marks completion for HotConfFact, and Clear resets everything before a reload.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Hot_Project
{
    public class HotConfBullet
    {
        public static bool resLoaded = false;
        public static List<HotConfBullet> array = new List<HotConfBullet>();
        /// <summary>
        /// Only an entry named "HotBullet" makes OnLoadFile go on to request Bullet1.bytes,
        /// Bullet2.bytes and so on. Without it, a single file is loaded.
        /// </summary>
        public static List<string> segmentList =
        new List<string>{"Impact","Monster","LevelInfo","LevelData","Key",};
        /// <summary>
        /// 0 selects Bullet.bytes, and any n &gt; 0 selects Bullet{n}.bytes.
        /// </summary>
        private static int _loadedFileIndex = 0;

        public readonly int sn;
        public readonly string note;
        public readonly int type;
        public readonly int effect;
        public readonly int speed;
        public readonly int linkTime;
        public readonly int posX;
        public readonly int posY;
        public readonly int fixPosX;
        public readonly int fixPosY;

        /// <summary>
        /// Add_Item fills dic and array together, so both hold the same rows.
        /// </summary>
        private static Dictionary<int, HotConfBullet> dic = new Dictionary<int, HotConfBullet>();

        public HotConfBullet(){}

        public static void Init()
        {
            LoadRes();
        }

        public HotConfBullet(
        int sn,
        string note,
        int type,
        int effect,
        int speed,
        int linkTime,
        int posX,
        int posY,
        int fixPosX,
        int fixPosY
        )
        {
            this.sn = sn;
            this.note = note;
            this.type = type;
            this.effect = effect;
            this.speed = speed;
            this.linkTime = linkTime;
            this.posX = posX;
            this.posY = posY;
            this.fixPosX = fixPosX;
            this.fixPosY = fixPosY;
        }

        /// <summary>
        /// A validation failure only logs a warning and returns. resLoaded stays false and
        /// RemoveAsset is not reached.
        /// </summary>
        private static void OnLoadFile(string name, byte[] data, long retCode)
        {
            string fileName = $"Bullet{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes";
            if (name != fileName)
            {
                ConfigUtil.LogWarning("invalid file: " + name + ", need: " + fileName);
                return;
            }
            // A 404 quietly ends the numbered sequence, while any other null result logs an error.
            // Both cases mark the table loaded, so HotConfFact.ResLoaded can become true.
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
            string flag = $"Bullet{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}";
            Utils.ReadStream rs = new Utils.ReadStream(data);
            int _len = rs.ReadInt();
            string flagName = rs.ReadString(true);
            if (flagName != flag)
            {
                ConfigUtil.LogWarning("invalid file flag" + flagName);
                return;
            }
            int colCnt = rs.ReadShort();
            // Ten columns match the ten reads in Add_Item.
            if (colCnt != 10)
            {
                ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + 10);
                return;
            }
            int cnt = rs.ReadInt();
            // Rows must be read in sequence, because each Add_Item call consumes exactly one
            // record from the shared stream.
            for(int i_1 = 0; i_1 < cnt; ++i_1)
            {
                Add_Item(rs);
            }
            if (segmentList.Contains("HotBullet"))
            {
                _loadedFileIndex++;
                LoadRes();
            }
            else
            {
                _loadedFileIndex = 0;
                resLoaded = true;
            }
            ConfigUtil.RemoveAsset(name);
        }

        /// <summary>
        /// Reads sn, note and eight ints in the constructor's order; note is the only string.
        /// </summary>
        private static void Add_Item(Utils.ReadStream rs)
        {
            int sn_2 = rs.ReadInt();
            string note_3 = rs.ReadString(true);
            int type_4 = rs.ReadInt();
            int effect_5 = rs.ReadInt();
            int speed_6 = rs.ReadInt();
            int linkTime_7 = rs.ReadInt();
            int posX_8 = rs.ReadInt();
            int posY_9 = rs.ReadInt();
            int fixPosX_10 = rs.ReadInt();
            int fixPosY_11 = rs.ReadInt();

            HotConfBullet config = new HotConfBullet(
            sn_2,
            note_3,
            type_4,
            effect_5,
            speed_6,
            linkTime_7,
            posX_8,
            posY_9,
            fixPosX_10,
            fixPosY_11
            );

            // A repeated sn keeps the earlier row. The record has already been read in full, so
            // the next one starts at the right position.
            if (dic.ContainsKey(sn_2))
            {
                ConfigUtil.LogWarning("duplicate key: " + sn_2);
                return;
            }
            dic.Add(sn_2, config);
            array.Add(config);
        }

        /// <summary>
        /// Does nothing once loading has completed, so repeated Init calls have no effect until
        /// Clear.
        /// </summary>
        private static void LoadRes()
        {
            if (resLoaded)
            {
                return;
            }

            ConfigUtil.LoadRes($"Bullet{(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)}.bytes", OnLoadFile);
        }

        /// <summary>
        /// Returns false, with config null, when the sn is absent.
        /// </summary>
        public static bool GetConfig(int id, out HotConfBullet config)
        {
            if (dic.TryGetValue(id, out config))
            {
                return true;
            }

            return false;
        }

        public static HotConfBullet Get(int id)
        {
            if (dic.TryGetValue(id, out HotConfBullet val))
            {
                return val;
            }

            return null;
        }

        /// <summary>
        /// Scans array with reflection and returns the first match. For example, fieldName "speed"
        /// with a long 300 is converted to int 300 before the Equals comparison.
        /// </summary>
        public static bool GetConfig(string fieldName, object fieldValue, out HotConfBullet config)
        {
            FieldInfo field = typeof(HotConfBullet).GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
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

            // A miss gives a default-filled instance rather than null.
            config = new HotConfBullet();
            return false;
        }

        /// <summary>
        /// segmentList is untouched, so any entries added to it still apply on the next load.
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
