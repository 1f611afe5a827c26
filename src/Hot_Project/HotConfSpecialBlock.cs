/*
 * Loads the SpecialBlock table, whose rows hold an sn and one integer rate, from binary files into
 * static lookups. Init calls LoadRes, which asks ConfigUtil for the current segment's file with
 * OnLoadFile as the callback. OnLoadFile checks the file, then reads each row through Add_Item
 * into the dictionary and the ordered array. resLoaded stops further requests until Clear resets
 * it with the index and collections.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfSpecialBlock
    {
		//config file load success flag
		public static bool resLoaded = false;
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfSpecialBlock> array = new System.Collections.Generic.List<HotConfSpecialBlock>();
		/// <summary>
		/// OnLoadFile reads a further segment only when "HotSpecialBlock" appears here, which it
		/// does not with these entries.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号   
		public readonly int SpecialBlockRate;//炸弹出现概率

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// Gives sn 0 and rate 0; the field search returns this on a miss.
		/// </summary>
		public HotConfSpecialBlock()
		{
		}

		public HotConfSpecialBlock(int sn, int SpecialBlockRate)
		{
			this.sn = sn;
			this.SpecialBlockRate = SpecialBlockRate;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			// Index 0 expects "SpecialBlock.bytes"; a callback for any other name is warned about
			// and ignored.
			string expectName = string.Format("SpecialBlock{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// Null data ends loading and keeps any rows already read. Only a code other than 404
			// is logged as an error.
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
			string expectingFlag = string.Format("SpecialBlock{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			// A wrong flag or column count returns with resLoaded still false, so a later Init
			// requests the file again.
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			// Two matches the two ints Add_Item reads per row.
			int expictingColCnt = 2;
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
			if(segmentList.Contains("HotSpecialBlock"))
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
		/// Reads sn and the rate in order. A repeated sn is warned about and dropped, so the first
		/// row wins.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			int SpecialBlockRate = rs.ReadInt();
			HotConfSpecialBlock item = new HotConfSpecialBlock(sn, SpecialBlockRate);
			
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
			// The name here must equal the one OnLoadFile expects, or the callback rejects the
			// file.
			ConfigUtil.LoadRes(string.Format("SpecialBlock{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfSpecialBlock by id	
		private static System.Collections.Generic.Dictionary<int, HotConfSpecialBlock> dic = new System.Collections.Generic.Dictionary<int, HotConfSpecialBlock>();
		/// <summary>
		/// Misses for every id until loading has filled the dictionary.
		/// </summary>
		public static bool GetConfig(int id, out HotConfSpecialBlock config)
		{
			return dic.TryGetValue(id, out config);
		}

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public static HotConfSpecialBlock Get(int id)
        {
            HotConfSpecialBlock ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfSpecialBlock by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfSpecialBlock config)
		{
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfSpecialBlock).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				// Converts a value of another type, so a long 50 matches the int rate 50.
				fieldValue = System.Convert.ChangeType(fieldValue, fieldInfo.FieldType);
			}
			
			if (fieldInfo != null)
			{
				// Scans in load order and returns the first row whose field equals the value.
				for (int i = 0; i < array.Count; i++)
				{
					if(fieldInfo.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			// A miss gives a default instance, not null.
			config = new HotConfSpecialBlock();

			return false;
		}
		#endregion
		
		/// <summary>
		/// Resets everything, so the next Init reloads from "SpecialBlock.bytes".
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
