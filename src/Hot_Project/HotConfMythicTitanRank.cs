/*
 * Loads the MythicTitanRank table from binary files into static lookups of read-only rows. Each
 * row mixes ints and strings with one string array and one int array. Init calls LoadRes, which
 * requests the current segment file from ConfigUtil and registers OnLoadFile as the callback.
 * OnLoadFile validates the file, then calls Add_Item for each row. Add_Item decodes the
 * variable-length arrays and stores the row in both the sn dictionary and the ordered array.
 * resLoaded and _loadedFileIndex track progress across callbacks, and Clear resets them so the
 * table can be loaded again.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfMythicTitanRank
    {
		//config file load success flag
		public static bool resLoaded = false;
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfMythicTitanRank> array = new System.Collections.Generic.List<HotConfMythicTitanRank>();
		/// <summary>
		/// Only a "HotMythicTitanRank" entry here would send OnLoadFile on to a further segment;
		/// the list as set here lacks it.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号  
		public readonly int type;//类型(0:First;1:Top1%;2:"Top"X%;3:No Tier)
		public readonly int rate;//相对于前一个level的分数百分比
		public readonly int rankMax;//排名上限
		public readonly int rankMin;//排名下限
		public readonly string rankAlliance;//每日工会排行榜的排名
		public readonly string name;//境界名字，弹窗主标题
		public readonly string boxImage;//左侧角标图标
		public readonly string[] tipsTitle;//右侧副标题
		public readonly string tipsDesc1;//弹窗描述1
		public readonly string tipsDesc2;//弹窗描述2
		public readonly string tipsDesc3;//弹窗描述3
		public readonly int[] rewardId;//奖品ID
		public readonly int rewardShownum;//奖品样式1为显示奖品效果，2显示奖品数量（最多6个，没有的自动屏蔽）

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// Used by the field search as its empty result, with null arrays and strings and zero
		/// ints.
		/// </summary>
		public HotConfMythicTitanRank()
		{
		}

		public HotConfMythicTitanRank(int sn, int type, int rate, int rankMax, int rankMin, string rankAlliance, string name, string boxImage, string[] tipsTitle, string tipsDesc1, string tipsDesc2, string tipsDesc3, int[] rewardId, int rewardShownum)
		{
			this.sn = sn;
			this.type = type;
			this.rate = rate;
			this.rankMax = rankMax;
			this.rankMin = rankMin;
			this.rankAlliance = rankAlliance;
			this.name = name;
			this.boxImage = boxImage;
			this.tipsTitle = tipsTitle;
			this.tipsDesc1 = tipsDesc1;
			this.tipsDesc2 = tipsDesc2;
			this.tipsDesc3 = tipsDesc3;
			this.rewardId = rewardId;
			this.rewardShownum = rewardShownum;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			// With the index at 0 only "MythicTitanRank.bytes" is accepted; a different name is
			// warned about and ignored.
			string expectName = string.Format("MythicTitanRank{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// Null data ends loading and marks the table loaded, keeping any rows already read. A
			// 404 code passes silently, while any other code logs an error.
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
			string expectingFlag = string.Format("MythicTitanRank{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			// On a flag or column mismatch the method returns without marking the table loaded or
			// releasing the asset.
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			// Fourteen counts each array field as one column, matching the fourteen constructor
			// arguments.
			int expictingColCnt = 14;
			if(colCnt != expictingColCnt)
			{
				ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + expictingColCnt);
				return;
			}
			
			int rowcnt = reader.ReadInt();
			for(int row = 0;row < rowcnt;++row)
			{
				Add_Item(reader);
			}

			//next file
			//判断是否需要加载下一个数据段文件（如果之前有分文件保存数据，依次调用加载）
			if(segmentList.Contains("HotMythicTitanRank"))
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
		/// Each array is stored as a short count followed by that many elements. A tipsTitle count
		/// of 2 reads two strings; a count of 0 gives an empty array, not null. The read order must
		/// match the file column by column. When an sn repeats, the new row is dropped and the
		/// first one kept.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			int type = rs.ReadInt();
			int rate = rs.ReadInt();
			int rankMax = rs.ReadInt();
			int rankMin = rs.ReadInt();
			string rankAlliance = rs.ReadString(true);
			string name = rs.ReadString(true);
			string boxImage = rs.ReadString(true);
			int tipsTitle_count = rs.ReadShort();
			string[] tipsTitle = new string[tipsTitle_count];
			for(int titleIndex = 0;titleIndex < tipsTitle_count;++titleIndex)
			{
				tipsTitle[titleIndex] = rs.ReadString(true);
			}
			string tipsDesc1 = rs.ReadString(true);
			string tipsDesc2 = rs.ReadString(true);
			string tipsDesc3 = rs.ReadString(true);
			// The rewardId count is read only after the three description strings, because the
			// file stores it there.
			int rewardId_count = rs.ReadShort();
			int[] rewardId = new int[rewardId_count];
			for(int rewardIndex = 0;rewardIndex < rewardId_count;++rewardIndex)
			{
				rewardId[rewardIndex] = rs.ReadInt();
			}
			int rewardShownum = rs.ReadInt();
			HotConfMythicTitanRank item = new HotConfMythicTitanRank(sn, type, rate, rankMax, rankMin, rankAlliance, name, boxImage, tipsTitle, tipsDesc1, tipsDesc2, tipsDesc3, rewardId, rewardShownum);
			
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
			// Skipped once resLoaded is set, so a later Init cannot reload until Clear runs.
			ConfigUtil.LoadRes(string.Format("MythicTitanRank{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfMythicTitanRank by id	
		private static System.Collections.Generic.Dictionary<int, HotConfMythicTitanRank> dic = new System.Collections.Generic.Dictionary<int, HotConfMythicTitanRank>();
		/// <summary>
		/// Both id lookups miss for every id until a file has been loaded.
		/// </summary>
		public static bool GetConfig(int id, out HotConfMythicTitanRank config)
		{
			return dic.TryGetValue(id, out config);
		}

        /// <summary>
        /// Returns null where the bool overload returns false.
        /// </summary>
        public static HotConfMythicTitanRank Get(int id)
        {
            HotConfMythicTitanRank ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfMythicTitanRank by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfMythicTitanRank config)
		{
			// fieldName must exactly match a public instance field such as "rankMax", or the
			// method returns false. fieldValue must not be null.
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfMythicTitanRank).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				fieldValue = System.Convert.ChangeType(fieldValue, fieldInfo.FieldType);
			}
			
			if (fieldInfo != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					// Array fields compare by reference, so a search on tipsTitle or rewardId
					// matches only the very array stored in a row, never a copy with the same
					// contents.
					if(fieldInfo.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			// A miss returns a default instance rather than null.
			config = new HotConfMythicTitanRank();

			return false;
		}
		#endregion
		
		/// <summary>
		/// Empties both lookups and resets the flag and index.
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
