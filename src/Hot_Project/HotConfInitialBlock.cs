/*
 * Loads the InitialBlock table from binary files into static lookups of read-only rows, each
 * holding an sn and two integer rates. Init calls LoadRes, which asks ConfigUtil to load the file
 * for the current segment index and passes OnLoadFile as the callback. OnLoadFile checks the file
 * name, the embedded flag and the column count, then hands each row to Add_Item. Add_Item fills
 * both the sn dictionary and the ordered array. resLoaded blocks further loads until Clear resets
 * it along with the index and both collections.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfInitialBlock
    {
		//config file load success flag
		public static bool resLoaded = false;
		/// <summary>
		/// Segment number of the file being loaded: 0 maps to "InitialBlock.bytes", 1 to
		/// "InitialBlock1.bytes", and so on; it returns to 0 when loading ends.
		/// </summary>
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfInitialBlock> array = new System.Collections.Generic.List<HotConfInitialBlock>();
		/// <summary>
		/// OnLoadFile moves on to a next segment only if this list holds "HotInitialBlock"; as
		/// initialized here it does not, so one file is read.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号   
		public readonly int InitialBlockRate;//炸弹出现概率
		public readonly int InitialBlockRateAW;//终极炸弹出现概率

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// Leaves every field at its default; the field-value lookup returns such an instance on a
		/// miss.
		/// </summary>
		public HotConfInitialBlock()
		{
		}

		public HotConfInitialBlock(int sn, int InitialBlockRate, int InitialBlockRateAW)
		{
			this.sn = sn;
			this.InitialBlockRate = InitialBlockRate;
			this.InitialBlockRateAW = InitialBlockRateAW;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			string expectName = string.Format("InitialBlock{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// A null payload ends loading and marks the table loaded, keeping any rows already
			// read; a 404 code passes silently, any other code logs an error.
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
			string expectingFlag = string.Format("InitialBlock{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			// A wrong flag or column count returns with resLoaded still false and the asset not
			// removed, so a later Init requests the same file again.
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			int expictingColCnt = 3;
			if(colCnt != expictingColCnt)
			{
				ConfigUtil.LogWarning("col cnt invalid" + colCnt + " : " + expictingColCnt);
				return;
			}
			
			// Rows are read back to back from one reader, so Add_Item must consume exactly one
			// row's bytes or every later row is misread.
			int rowcnt = reader.ReadInt();
			for(int row = 0;row < rowcnt;++row)
			{
				Add_Item(reader);
			}

			//next file
			//判断是否需要加载下一个数据段文件（如果之前有分文件保存数据，依次调用加载）
			if(segmentList.Contains("HotInitialBlock"))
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
		/// Reads sn and both rates in stored column order; on a repeated sn the new row is dropped
		/// with a warning, so the first row wins and array and dic stay in step.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			int InitialBlockRate = rs.ReadInt();
			int InitialBlockRateAW = rs.ReadInt();
			HotConfInitialBlock item = new HotConfInitialBlock(sn, InitialBlockRate, InitialBlockRateAW);
			
			if(dic.ContainsKey(sn))
			{
				ConfigUtil.LogWarning("duplicate key: " + sn);
				return;
			}
			dic.Add(sn, item);
			array.Add(item);
		}
		
		/// <summary>
		/// Builds the name the same way OnLoadFile builds its expected name; the two must agree or
		/// the callback rejects the file.
		/// </summary>
		private static void LoadRes()
		{
			if(resLoaded)
				return;
			ConfigUtil.LoadRes(string.Format("InitialBlock{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfInitialBlock by id	
		private static System.Collections.Generic.Dictionary<int, HotConfInitialBlock> dic = new System.Collections.Generic.Dictionary<int, HotConfInitialBlock>();
		public static bool GetConfig(int id, out HotConfInitialBlock config)
		{
			return dic.TryGetValue(id, out config);
		}

        public static HotConfInitialBlock Get(int id)
        {
            HotConfInitialBlock ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfInitialBlock by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfInitialBlock config)
		{
			// fieldName must match a public instance field exactly, such as "InitialBlockRate"; an
			// unknown name gives false. fieldValue must not be null, since its type is read first.
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfInitialBlock).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				fieldValue = System.Convert.ChangeType(fieldValue, fieldInfo.FieldType);
			}
			
			if (fieldInfo != null)
			{
				// Linear scan in load order; the first equal row is returned.
				for (int i = 0; i < array.Count; i++)
				{
					if(fieldInfo.GetValue(array[i]).Equals(fieldValue))
					{
						config = array[i];
						return true;
					}
				}
			}
			config = new HotConfInitialBlock();

			return false;
		}
		#endregion
		
		/// <summary>
		/// After this every id misses until the next Init reloads from the first file.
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
