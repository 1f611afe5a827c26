/*
 * Loads the TitanDifficulties binary table and serves lookups by sn or by any public field. Init
 * calls LoadRes, which requests "TitanDifficulties.bytes" from ConfigUtil with OnLoadFile as the
 * callback. OnLoadFile validates the file name, table name and an 18-column header, then Add_Item
 * parses each row in column order into a read-only instance stored in both dic and array. All
 * state is static: resLoaded blocks repeat requests after a finished load, and Clear resets it so
 * Init loads again.
 */
using System.Collections.Generic;
using System.Reflection;
using System;


namespace Hot_Project{
	/// <summary>
	/// 巨神王组配置
	/// </summary>
	public class HotConfTitanDifficulties
	{
		public static bool resLoaded = false;
		public static List<HotConfTitanDifficulties> array = new List<HotConfTitanDifficulties>();
		public static List<string> segmentList = new List<string>{
			"Impact",
			"Monster",
			"LevelInfo",
			"LevelData",
			"Key"
		};
		/// <summary>
		/// Numeric suffix of the file being loaded: 0 gives "TitanDifficulties.bytes" and 2 gives
		/// "TitanDifficulties2.bytes". LoadRes and OnLoadFile must see the same value for the name
		/// check to pass.
		/// </summary>
		private static int _loadedFileIndex = 0;

		public readonly int sn;
		/// <summary>
		/// 难度
		/// </summary>
		public readonly int difficulty;
		/// <summary>
		/// 按键名称
		/// </summary>
		public readonly int btnName;
		/// <summary>
		/// 巨神王
		/// </summary>
		public readonly int titan;
		/// <summary>
		/// 巨神王依赖英雄ID
		/// </summary>
		public readonly int heros;
		/// <summary>
		/// icon
		/// </summary>
		public readonly string icon;
		/// <summary>
		/// 守卫者HP
		/// </summary>
		public readonly int watcherHP;
		/// <summary>
		/// 第几回合初始化
		/// </summary>
		public readonly int watcherInit;
		/// <summary>
		/// 俩守卫者出生位置
		/// </summary>
		public readonly int[] watcherPosition;
		/// <summary>
		/// 出生回合
		/// </summary>
		public readonly int watcherRound;
		/// <summary>
		/// 出生数量
		/// </summary>
		public readonly int watcherNum;
		/// <summary>
		/// 模型
		/// </summary>
		public readonly string watcherModel;
		/// <summary>
		/// 类型
		/// </summary>
		public readonly string watcherPic;
		/// <summary>
		/// 大小
		/// </summary>
		public readonly float watcherScale;
		/// <summary>
		/// 回合结束扣除法力值
		/// </summary>
		public readonly int manaDeduction;
		/// <summary>
		/// 箭塔CD
		/// </summary>
		public readonly int itemCd;
		/// <summary>
		/// 箭塔生存时间
		/// </summary>
		public readonly int itemDuration;
		/// <summary>
		/// 箭塔怪物ID
		/// </summary>
		public readonly int monsterId;

		/// <summary>
		/// Keyed by sn for direct lookup, while array holds the same items in file order for the
		/// field search.
		/// </summary>
		static Dictionary<int, HotConfTitanDifficulties> dic = new Dictionary<int, HotConfTitanDifficulties>();

		/// <summary>
		/// 巨神王组配置
		/// </summary>
		public HotConfTitanDifficulties()
		{
		}

		public static void Init()
        {
			LoadRes();
        }

		public HotConfTitanDifficulties(
			int sn,
			int difficulty,
			int btnName,
			int titan,
			int heros,
			string icon,
			int watcherHP,
			int watcherInit,
			int[] watcherPosition,
			int watcherRound,
			int watcherNum,
			string watcherModel,
			string watcherPic,
			float watcherScale,
			int manaDeduction,
			int itemCd,
			int itemDuration,
			int monsterId
		)

		{
			this.sn = sn;
			this.difficulty = difficulty;
			this.btnName = btnName;
			this.titan = titan;
			this.heros = heros;
			this.icon = icon;
			this.watcherHP = watcherHP;
			this.watcherInit = watcherInit;
			this.watcherPosition = watcherPosition;
			this.watcherRound = watcherRound;
			this.watcherNum = watcherNum;
			this.watcherModel = watcherModel;
			this.watcherPic = watcherPic;
			this.watcherScale = watcherScale;
			this.manaDeduction = manaDeduction;
			this.itemCd = itemCd;
			this.itemDuration = itemDuration;
			this.monsterId = monsterId;
		}

		/// <summary>
		/// Runs once per requested file. Early returns on a wrong name, table name or column count
		/// leave resLoaded false and skip RemoveAsset, so a later Init requests the same file
		/// again.
		/// </summary>
		private static void OnLoadFile(string name, byte[] data, long retCode)
		{
			string loadPath = string.Format(@"TitanDifficulties{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			if (name != loadPath)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + loadPath);
				return;
			}

			// Null data closes the load, and the table counts as loaded with whatever rows were
			// read before. A 404 code is treated as an expected absence, so only other codes log
			// an error.
			if(null == data)
			{
				_loadedFileIndex = 0;
				resLoaded = true;
				data = null;
				if (retCode != 404)
					ConfigUtil.LogError("text asset is null");
				return;
			}

			string TABLE_NAME = string.Format(@"TitanDifficulties{0}", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			Utils.ReadStream rs = new Utils.ReadStream(data);
			// Read to step past the version field; the value is not used.
			int version = rs.ReadInt(); // 文件版本
			string tableName = rs.ReadString(true);
			if (tableName != TABLE_NAME)
			{
				ConfigUtil.LogWarning("invalid file flag" + tableName);
				return;
			}


			short cols = rs.ReadShort();
			// The eighteen columns match the eighteen values Add_Item reads, with the
			// watcherPosition list counting as one column.
			if (cols != 18)
			{
				ConfigUtil.LogWarning("col cnt invalid" + cols + " : " + 18);
				return;
			}

			int rowCnt = rs.ReadInt();
			for (int i = 0; i < rowCnt; ++i)
			{
				Add_Item(rs);
			}

			// segmentList as initialized lacks this name, so loading stops after one file. If the
			// name is added, each successful file advances the index and requests the next, until
			// a null-data callback ends the chain.
			if (segmentList.Contains("HotTitanDifficulties"))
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
			int difficulty = rs.ReadInt();
			int btnName = rs.ReadInt();
			int titan = rs.ReadInt();
			int heros = rs.ReadInt();
			string icon = rs.ReadString(true);
			int watcherHP = rs.ReadInt();
			int watcherInit = rs.ReadInt();
			// 读取 watcherPosition:
			int watcherPositionCount = rs.ReadShort();
			// The list is stored as a 16-bit count followed by that many ints. A count of 2
			// followed by two ints yields a length-2 array, and a count of 0 yields an empty array
			// rather than null.
			int[] watcherPosition = new int[watcherPositionCount];
			for (int i2 = 0; i2 < watcherPositionCount; ++i2)
			{
				int watcherPositionItem;
				watcherPositionItem = rs.ReadInt();
				watcherPosition[i2] = watcherPositionItem;
			}
			int watcherRound = rs.ReadInt();
			int watcherNum = rs.ReadInt();
			string watcherModel = rs.ReadString(true);
			string watcherPic = rs.ReadString(true);
			// watcherScale is the only float column; reading it with ReadFloat keeps the stream
			// aligned for the four ints after it.
			float watcherScale = rs.ReadFloat();
			int manaDeduction = rs.ReadInt();
			int itemCd = rs.ReadInt();
			int itemDuration = rs.ReadInt();
			int monsterId = rs.ReadInt();

			HotConfTitanDifficulties item = new HotConfTitanDifficulties(
				sn,
				difficulty,
				btnName,
				titan,
				heros,
				icon,
				watcherHP,
				watcherInit,
				watcherPosition,
				watcherRound,
				watcherNum,
				watcherModel,
				watcherPic,
				watcherScale,
				manaDeduction,
				itemCd,
				itemDuration,
				monsterId
			);

			// The instance is built before this check, so the duplicate row's bytes have already
			// been consumed and the next row starts correctly. The first row for an sn wins.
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

			ConfigUtil.LoadRes(string.Format(@"TitanDifficulties{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty), OnLoadFile);
		}

		/// <summary>
		/// On a miss TryGetValue leaves config null, and the method returns false.
		/// </summary>
		public static bool GetConfig(int id, out HotConfTitanDifficulties config)
		{
			if (dic.TryGetValue(id, out config))
			{
				return true;
			}
			return false;
		}

		public static HotConfTitanDifficulties Get(int id)
		{
			HotConfTitanDifficulties item;
			if (dic.TryGetValue(id, out item))
			{
				return item;
			}
			return null;
		}

		/// <summary>
		/// Scans array in load order for the first item whose named public instance field equals
		/// fieldValue. fieldValue is converted first when its type differs, e.g. 5L for
		/// "difficulty" becomes int 5. For watcherPosition, Equals compares array references, so
		/// only the stored array instance matches. Unknown names and misses return false with a new
		/// empty instance.
		/// </summary>
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfTitanDifficulties config)
		{
			FieldInfo field =  typeof(HotConfTitanDifficulties).GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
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
			config = new HotConfTitanDifficulties();
			return false;
		}

		/// <summary>
		/// Also resets the file index and resLoaded, so the next Init reloads from the first file.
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
