/*
 * Loads the TimesBuff binary table into memory and answers lookups on it. Init calls LoadRes,
 * which asks ConfigUtil for "TimesBuff.bytes" with OnLoadFile as the callback. OnLoadFile checks
 * the file name, table name and column count, then hands each row to Add_Item, which fills both
 * the sn-keyed dictionary and the ordered list. All state is static and shared: resLoaded stops
 * further requests once a load finishes, and Clear resets everything so the next Init starts again
 * from the first file.
 */
using System.Collections.Generic;
using System.Reflection;
using System;


namespace Hot_Project{
	/// <summary>
	/// 叠加开局IDTID挂钩BUFF
	/// </summary>
	public class HotConfTimesBuff
	{
		public static bool resLoaded = false;
		public static List<HotConfTimesBuff> array = new List<HotConfTimesBuff>();
		public static List<string> segmentList = new List<string>{
			"Impact",
			"Monster",
			"LevelInfo",
			"LevelData",
			"Key"
		};
		/// <summary>
		/// Suffix of the file being loaded. 0 means no suffix ("TimesBuff.bytes") and 1 means
		/// "TimesBuff1.bytes". LoadRes and OnLoadFile both build the name from it, so it must not
		/// change between a request and its callback.
		/// </summary>
		private static int _loadedFileIndex = 0;

		public readonly int sn;
		/// <summary>
		/// 总攻击次数
		/// </summary>
		public readonly int attackTimes;
		/// <summary>
		/// 攻击额外加成
		/// </summary>
		public readonly int attackBonus;
		/// <summary>
		/// 法力充能加速
		/// </summary>
		public readonly int manaBonus;

		static Dictionary<int, HotConfTimesBuff> dic = new Dictionary<int, HotConfTimesBuff>();

		/// <summary>
		/// 叠加开局IDTID挂钩BUFF
		/// </summary>
		public HotConfTimesBuff()
		{
		}

		public static void Init()
        {
			LoadRes();
        }

		public HotConfTimesBuff(
			int sn,
			int attackTimes,
			int attackBonus,
			int manaBonus
		)

		{
			this.sn = sn;
			this.attackTimes = attackTimes;
			this.attackBonus = attackBonus;
			this.manaBonus = manaBonus;
		}

		/// <summary>
		/// Callback for each requested file. A name mismatch, wrong table name or wrong column
		/// count returns early, leaving resLoaded false and the asset not removed.
		/// </summary>
		private static void OnLoadFile(string name, byte[] data, long retCode)
		{
			string loadPath = string.Format(@"TimesBuff{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			if (name != loadPath)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + loadPath);
				return;
			}

			// Null data ends loading and keeps whatever rows were already read. A 404 code is
			// treated as an expected absence, so only other codes log an error.
			if(null == data)
			{
				_loadedFileIndex = 0;
				resLoaded = true;
				data = null;
				if (retCode != 404)
					ConfigUtil.LogError("text asset is null");
				return;
			}

			string TABLE_NAME = string.Format(@"TimesBuff{0}", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			Utils.ReadStream rs = new Utils.ReadStream(data);
			// Read only to step past the version field; its value is not checked.
			int version = rs.ReadInt(); // 文件版本
			string tableName = rs.ReadString(true);
			if (tableName != TABLE_NAME)
			{
				ConfigUtil.LogWarning("invalid file flag" + tableName);
				return;
			}


			short cols = rs.ReadShort();
			// The header must declare exactly the four columns Add_Item reads per row, or every
			// row after the first would be read misaligned.
			if (cols != 4)
			{
				ConfigUtil.LogWarning("col cnt invalid" + cols + " : " + 4);
				return;
			}

			int rowCnt = rs.ReadInt();
			for (int i = 0; i < rowCnt; ++i)
			{
				Add_Item(rs);
			}

			// With segmentList as initialized this name is absent, so loading ends after one file.
			// If the name is added, the index advances and the next numbered file is requested,
			// until a missing file arrives with null data.
			if (segmentList.Contains("HotTimesBuff"))
			{
				_loadedFileIndex++;
				LoadRes();
			}
			else
			{
				_loadedFileIndex = 0;
				resLoaded = true;
				data = null;
			}
			ConfigUtil.RemoveAsset(name);
		}

		private static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			int attackTimes = rs.ReadInt();
			int attackBonus = rs.ReadInt();
			int manaBonus = rs.ReadInt();

			HotConfTimesBuff item = new HotConfTimesBuff(
				sn,
				attackTimes,
				attackBonus,
				manaBonus
			);

			// The item is built before this check, so a duplicate row's bytes are still consumed.
			// The first row with a given sn is kept and later ones are dropped, which keeps dic
			// and array in step.
			if (dic.ContainsKey(sn))
			{
				ConfigUtil.LogWarning("duplicate key: " + sn);
				return;
			}
			dic.Add(sn, item);
			array.Add(item);
		}

		private static void LoadRes()
		{
			if (resLoaded)
            {
				return;
            }

			ConfigUtil.LoadRes(string.Format(@"TimesBuff{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty), OnLoadFile);
		}

		public static bool GetConfig(int id, out HotConfTimesBuff config)
		{
			if (dic.TryGetValue(id, out config))
			{
				return true;
			}
			return false;
		}

		public static HotConfTimesBuff Get(int id)
		{
			HotConfTimesBuff item;
			if (dic.TryGetValue(id, out item))
			{
				return item;
			}
			return null;
		}

		/// <summary>
		/// Searches array in load order and returns the first item whose named public instance
		/// field equals fieldValue. A value of another type is converted first, e.g. "attackTimes"
		/// with 3L becomes int 3. An unknown field or no match returns false with a new empty
		/// instance rather than null. fieldValue must not be null when the field exists, because
		/// its type is read.
		/// </summary>
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfTimesBuff config)
		{
			FieldInfo field =  typeof(HotConfTimesBuff).GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
			if (field != null && field.FieldType != fieldValue.GetType())
			{
				fieldValue = Convert.ChangeType(fieldValue, field.FieldType);
			}

			if (field != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (field.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			config = new HotConfTimesBuff();
			return false;
		}

		/// <summary>
		/// Resets the file index and resLoaded along with both collections, so the next Init
		/// reloads from the unsuffixed file.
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
