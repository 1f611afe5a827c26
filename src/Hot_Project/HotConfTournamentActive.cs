/*
 * Loads the TournamentActive binary table of skill, time and colour settings, and serves lookups
 * by sn or by any public field. Init triggers LoadRes, which requests "TournamentActive.bytes"
 * with OnLoadFile as the callback. OnLoadFile validates the name, table name and a 12-column
 * header, then passes each row to Add_Item, which stores it in both dic and array. All state is
 * static, and Clear returns it to the unloaded state so Init can load again.
 */
using System.Collections.Generic;
using System.Reflection;
using System;


namespace Hot_Project{
	/// <summary>
	/// 锦标赛活动
	/// </summary>
	public class HotConfTournamentActive
	{
		public static bool resLoaded = false;
		public static List<HotConfTournamentActive> array = new List<HotConfTournamentActive>();
		public static List<string> segmentList = new List<string>{
			"Impact",
			"Monster",
			"LevelInfo",
			"LevelData",
			"Key"
		};
		/// <summary>
		/// Suffix used to build both the requested and the expected file name: 0 means none, and 1
		/// means "TournamentActive1.bytes".
		/// </summary>
		private static int _loadedFileIndex = 0;

		/// <summary>
		/// key
		/// </summary>
		public readonly int sn;
		/// <summary>
		/// 技能名称
		/// </summary>
		public readonly string skillName;
		/// <summary>
		/// 技能规则
		/// </summary>
		public readonly string skillRule;
		/// <summary>
		/// 技能图标
		/// </summary>
		public readonly string skillIcon;
		/// <summary>
		/// 技能描述
		/// </summary>
		public readonly string skillDesc;
		/// <summary>
		/// 英雄限制
		/// </summary>
		public readonly int heroRestrictions;
		/// <summary>
		/// 开始时间
		/// </summary>
		public readonly string startTime;
		/// <summary>
		/// 结束时间
		/// </summary>
		public readonly string endTime;
		/// <summary>
		/// tips
		/// </summary>
		public readonly string tipsTitle;
		/// <summary>
		/// tips
		/// </summary>
		public readonly string tipsSkill;
		/// <summary>
		/// 边框颜色
		/// </summary>
		public readonly string frameColor;
		/// <summary>
		/// 角色颜色
		/// </summary>
		public readonly string[] charColor;

		/// <summary>
		/// Holds the same items as array, keyed by sn; Add_Item adds to both or to neither.
		/// </summary>
		static Dictionary<int, HotConfTournamentActive> dic = new Dictionary<int, HotConfTournamentActive>();

		/// <summary>
		/// 锦标赛活动
		/// </summary>
		public HotConfTournamentActive()
		{
		}

		public static void Init()
        {
			LoadRes();
        }

		public HotConfTournamentActive(
			int sn,
			string skillName,
			string skillRule,
			string skillIcon,
			string skillDesc,
			int heroRestrictions,
			string startTime,
			string endTime,
			string tipsTitle,
			string tipsSkill,
			string frameColor,
			string[] charColor
		)

		{
			this.sn = sn;
			this.skillName = skillName;
			this.skillRule = skillRule;
			this.skillIcon = skillIcon;
			this.skillDesc = skillDesc;
			this.heroRestrictions = heroRestrictions;
			this.startTime = startTime;
			this.endTime = endTime;
			this.tipsTitle = tipsTitle;
			this.tipsSkill = tipsSkill;
			this.frameColor = frameColor;
			this.charColor = charColor;
		}

		/// <summary>
		/// Only the file matching the current suffix is accepted. Rejected files, bad table names
		/// and bad column counts return without marking the table loaded or removing the asset.
		/// </summary>
		private static void OnLoadFile(string name, byte[] data, long retCode)
		{
			string loadPath = string.Format(@"TournamentActive{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			if (name != loadPath)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + loadPath);
				return;
			}

			// Null data finishes loading with the rows gathered so far. An error is logged only
			// when retCode is not 404.
			if(null == data)
			{
				_loadedFileIndex = 0;
				resLoaded = true;
				data = null;
				if (retCode != 404)
					ConfigUtil.LogError("text asset is null");
				return;
			}

			string TABLE_NAME = string.Format(@"TournamentActive{0}", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty);
			Utils.ReadStream rs = new Utils.ReadStream(data);
			int version = rs.ReadInt(); // 文件版本
			string tableName = rs.ReadString(true);
			if (tableName != TABLE_NAME)
			{
				ConfigUtil.LogWarning("invalid file flag" + tableName);
				return;
			}


			short cols = rs.ReadShort();
			// Twelve columns correspond to the twelve values Add_Item reads, with the charColor
			// list counted as one.
			if (cols != 12)
			{
				ConfigUtil.LogWarning("col cnt invalid" + cols + " : " + 12);
				return;
			}

			int rowCnt = rs.ReadInt();
			for (int i = 0; i < rowCnt; ++i)
			{
				Add_Item(rs);
			}

			// With segmentList as initialized this name is absent, so one file is read. If it is
			// added, the index increments and the next numbered file is requested, until one
			// arrives with null data.
			if (segmentList.Contains("HotTournamentActive"))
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
			string skillName = rs.ReadString(true);
			string skillRule = rs.ReadString(true);
			string skillIcon = rs.ReadString(true);
			string skillDesc = rs.ReadString(true);
			int heroRestrictions = rs.ReadInt();
			// Start and end times are kept as the raw strings from the file; nothing here parses
			// or compares them.
			string startTime = rs.ReadString(true);
			string endTime = rs.ReadString(true);
			string tipsTitle = rs.ReadString(true);
			string tipsSkill = rs.ReadString(true);
			string frameColor = rs.ReadString(true);
			// charColor is a 16-bit count followed by that many strings. A count of 3 gives a
			// three-element array, and 0 gives an empty array.
			int charColorCount = rs.ReadShort();
			string[] charColor = new string[charColorCount];
			for (int i2 = 0; i2 < charColorCount; ++i2)
			{
				string charColorItem;
				charColorItem = rs.ReadString(true);
				charColor[i2] = charColorItem;
			}

			HotConfTournamentActive item = new HotConfTournamentActive(
				sn,
				skillName,
				skillRule,
				skillIcon,
				skillDesc,
				heroRestrictions,
				startTime,
				endTime,
				tipsTitle,
				tipsSkill,
				frameColor,
				charColor
			);

			// The whole row has already been read, so skipping a duplicate does not misalign the
			// stream. The first row per sn is kept.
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

			ConfigUtil.LoadRes(string.Format(@"TournamentActive{0}.bytes", _loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty), OnLoadFile);
		}

		public static bool GetConfig(int id, out HotConfTournamentActive config)
		{
			if (dic.TryGetValue(id, out config))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null on a miss, unlike GetConfig, which reports the miss through its bool
		/// result.
		/// </summary>
		public static HotConfTournamentActive Get(int id)
		{
			HotConfTournamentActive item;
			if (dic.TryGetValue(id, out item))
			{
				return item;
			}
			return null;
		}

		/// <summary>
		/// Finds the first item in load order whose named public instance field equals fieldValue,
		/// after Convert.ChangeType when the types differ. String fields compare by value, but
		/// charColor compares array references, so only the stored instance matches. A miss or
		/// unknown name returns false with a new empty instance; fieldValue must be non-null when
		/// the field exists.
		/// </summary>
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfTournamentActive config)
		{
			FieldInfo field =  typeof(HotConfTournamentActive).GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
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
			config = new HotConfTournamentActive();
			return false;
		}

		/// <summary>
		/// Clears both lookups and resets the load flags, so the next Init reloads from the
		/// unsuffixed file.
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
