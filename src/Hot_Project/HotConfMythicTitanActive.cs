/*
 * Loads the MythicTitanActive table, whose rows hold two image names and three float layout
 * values, from binary files into static lookups keyed by sn. Init calls LoadRes, which builds the
 * file name from the segment index and hands OnLoadFile to ConfigUtil. The callback checks the
 * name, flag and six columns, then calls Add_Item once per row. Add_Item fills a dictionary for id
 * lookups and the array used by field searches. Clear empties both and resets resLoaded and the
 * index so a later Init loads again.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfMythicTitanActive
    {
		//config file load success flag
		public static bool resLoaded = false;
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfMythicTitanActive> array = new System.Collections.Generic.List<HotConfMythicTitanActive>();
		/// <summary>
		/// OnLoadFile looks here for "HotMythicTitanActive" to decide whether a further segment
		/// file exists; that name is not among these entries.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号
		public readonly string mainBackPic;//泰坦主界面背景大图
		public readonly string mainBackPicAdd;//泰坦主界面背后特效图
		public readonly float titanMainX;//泰坦主界面位置x
		public readonly float titanMainY;//泰坦主界面位置y
		public readonly float titanMainSize;//泰坦主界面大小

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// Gives a row with null strings and zero floats, used as the failed result of the field
		/// search.
		/// </summary>
		public HotConfMythicTitanActive()
		{
		}

		public HotConfMythicTitanActive(int sn, string mainBackPic, string mainBackPicAdd, float titanMainX, float titanMainY, float titanMainSize)
		{
			this.sn = sn;
			this.mainBackPic = mainBackPic;
			this.mainBackPicAdd = mainBackPicAdd;
			this.titanMainX = titanMainX;
			this.titanMainY = titanMainY;
			this.titanMainSize = titanMainSize;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			// A callback for a different file only logs a warning and leaves all state unchanged.
			string expectName = string.Format("MythicTitanActive{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// Null data sets resLoaded and returns, keeping any rows already read. A 404 code is
			// not logged; any other code is logged as an error.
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
			string expectingFlag = string.Format("MythicTitanActive{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			// The flag must equal the file name without ".bytes", such as "MythicTitanActive" for
			// segment 0. On a mismatch nothing is marked loaded.
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			// Six matches the sn, two strings and three floats Add_Item reads per row.
			int expictingColCnt = 6;
			if(colCnt != expictingColCnt)
			{
				ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + expictingColCnt);
				return;
			}
			
			// Each pass must read exactly one row, since all rows share the reader's position.
			int rowcnt = reader.ReadInt();
			for(int row = 0;row < rowcnt;++row)
			{
				Add_Item(reader);
			}

			//next file
			//判断是否需要加载下一个数据段文件（如果之前有分文件保存数据，依次调用加载）
			if(segmentList.Contains("HotMythicTitanActive"))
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
		/// Reads the three floats with ReadFloat after the two strings. A duplicate sn is warned
		/// about and skipped, so only the first row with that sn is stored.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			string mainBackPic = rs.ReadString(true);
			string mainBackPicAdd = rs.ReadString(true);
			float titanMainX = rs.ReadFloat();
			float titanMainY = rs.ReadFloat();
			float titanMainSize = rs.ReadFloat();
			HotConfMythicTitanActive item = new HotConfMythicTitanActive(sn, mainBackPic, mainBackPicAdd, titanMainX, titanMainY, titanMainSize);
			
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
			// Index 0 gives "MythicTitanActive.bytes" and index 1 gives
			// "MythicTitanActive1.bytes".
			ConfigUtil.LoadRes(string.Format("MythicTitanActive{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfMythicTitanActive by id	
		private static System.Collections.Generic.Dictionary<int, HotConfMythicTitanActive> dic = new System.Collections.Generic.Dictionary<int, HotConfMythicTitanActive>();
		/// <summary>
		/// Reads only the dictionary, so results depend on loading having run.
		/// </summary>
		public static bool GetConfig(int id, out HotConfMythicTitanActive config)
		{
			return dic.TryGetValue(id, out config);
		}

        /// <summary>
        /// Returns null when the id is missing.
        /// </summary>
        public static HotConfMythicTitanActive Get(int id)
        {
            HotConfMythicTitanActive ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfMythicTitanActive by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfMythicTitanActive config)
		{
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfMythicTitanActive).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				// A double 0.5 passed for titanMainX is converted to the float 0.5 before
				// comparing. Float fields then match only on exact equality.
				fieldValue = System.Convert.ChangeType(fieldValue, fieldInfo.FieldType);
			}
			
			if (fieldInfo != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					// Boxed values compare by value for numbers and by content for strings.
					if(fieldInfo.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			config = new HotConfMythicTitanActive();

			return false;
		}
		#endregion
		
		/// <summary>
		/// After this Init loads from the first file again.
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
