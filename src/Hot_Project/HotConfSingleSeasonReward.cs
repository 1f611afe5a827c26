/*
 * Loads the SingleSeasonReward table from binary files into static lookups of read-only reward
 * rows keyed by sn. Init triggers LoadRes, which asks ConfigUtil for the file of the current
 * segment index and passes OnLoadFile as the callback. OnLoadFile checks the name, flag and six
 * columns, then reads each row through Add_Item. Add_Item adds each new sn to a dictionary and to
 * the array, which keeps load order. Clear undoes both and resets the load state shared by these
 * methods.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfSingleSeasonReward
    {
		//config file load success flag
		public static bool resLoaded = false;
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfSingleSeasonReward> array = new System.Collections.Generic.List<HotConfSingleSeasonReward>();
		/// <summary>
		/// Continuing to a next segment needs "HotSingleSeasonReward" in this list, which the
		/// entries here do not include.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号
		public readonly int rewardGroup;//奖励组，同一个组是同一个page
		public readonly string icon;//奖励图片
		public readonly int score;//奖励全局排位
		public readonly int dropId;//奖励
		public readonly string tips;//提示

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// Yields a row with every field at its default; the field search returns one on a miss.
		/// </summary>
		public HotConfSingleSeasonReward()
		{
		}

		public HotConfSingleSeasonReward(int sn, int rewardGroup, string icon, int score, int dropId, string tips)
		{
			this.sn = sn;
			this.rewardGroup = rewardGroup;
			this.icon = icon;
			this.score = score;
			this.dropId = dropId;
			this.tips = tips;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			string expectName = string.Format("SingleSeasonReward{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// Null data marks loading done, keeping any rows already read. A 404 code is silent,
			// and any other code is logged as an error.
			if(data == null)
			{			
				_loadedFileIndex = 0;		
				resLoaded = true;
				data = null;
				if(retCode != 404L)
				{
					ConfigUtil.LogError("text asset is null");
				}
				return;
			}
			string expectingFlag = string.Format("SingleSeasonReward{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			// The flag must equal the file name without ".bytes"; if it or the column count
			// differs, the rows are not read and resLoaded stays false.
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			int expictingColCnt = 6;
			if(colCnt != expictingColCnt)
			{
				ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + expictingColCnt);
				return;
			}
			
			// Rows share one reader, so each Add_Item call must read exactly one row.
			int rowcnt = reader.ReadInt();
			for(int row = 0;row < rowcnt;++row)
			{
				Add_Item(reader);
			}

			//next file
			//判断是否需要加载下一个数据段文件（如果之前有分文件保存数据，依次调用加载）
			if(segmentList.Contains("HotSingleSeasonReward"))
			{
				++_loadedFileIndex;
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
		
		/// <summary>
		/// Reads sn, rewardGroup, icon, score, dropId and tips in file order. On a repeated sn the
		/// later row is warned about and discarded, so dic and array hold the same rows.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			int rewardGroup = rs.ReadInt();
			string icon = rs.ReadString(true);
			int score = rs.ReadInt();
			int dropId = rs.ReadInt();
			string tips = rs.ReadString(true);
			HotConfSingleSeasonReward item = new HotConfSingleSeasonReward(sn, rewardGroup, icon, score, dropId, tips);
			
			if(dic.ContainsKey(sn))
			{
				ConfigUtil.LogWarning("duplicate key: " + sn);
				return;
			}
			dic.Add(sn, item);
			array.Add(item);
		}
		
		private static void LoadRes()
		{
			if(resLoaded)
				return;
			// Index 0 requests "SingleSeasonReward.bytes" and index 1 requests
			// "SingleSeasonReward1.bytes".
			ConfigUtil.LoadRes(string.Format("SingleSeasonReward{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfSingleSeasonReward by id	
		private static System.Collections.Generic.Dictionary<int, HotConfSingleSeasonReward> dic = new System.Collections.Generic.Dictionary<int, HotConfSingleSeasonReward>();
		/// <summary>
		/// Both id lookups use the dictionary, so they miss until loading has added the row.
		/// </summary>
		public static bool GetConfig(int id, out HotConfSingleSeasonReward config)
		{
			return dic.TryGetValue(id, out config);
		}

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public static HotConfSingleSeasonReward Get(int id)
        {
            HotConfSingleSeasonReward ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfSingleSeasonReward by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfSingleSeasonReward config)
		{
			// The search returns only the first match, so GetConfig("rewardGroup", 3, out c)
			// yields the earliest-loaded row of group 3; to get every row of a group, scan array
			// instead.
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfSingleSeasonReward).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				// Converts a value of a different type, so a string "3" matches the int 3, while
				// text that does not parse throws.
				fieldValue = System.Convert.ChangeType(fieldValue, fieldInfo.FieldType);
			}
			
			if (fieldInfo != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if(fieldInfo.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			// A miss gives an empty instance, not null.
			config = new HotConfSingleSeasonReward();

			return false;
		}
		#endregion
		
		/// <summary>
		/// Lets a later Init load the table again from the first file.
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
