/*
 * Reads the Minion table from binary config files into read-only rows of sixteen int and string
 * columns, indexed by sn. Init starts LoadRes, which requests the file for the current segment
 * index from ConfigUtil, with OnLoadFile as the callback. OnLoadFile validates the name, embedded
 * flag and column count, then passes each row to Add_Item. Rows go into a private dictionary for
 * id lookups and into the public array, which keeps file order for field-value searches. Only
 * Clear or the end of loading resets resLoaded and _loadedFileIndex, which these methods share.
 */
using UnityEngine;
namespace Hot_Project
{
	public class HotConfMinion
    {
		//config file load success flag
		public static bool resLoaded = false;
		private static int _loadedFileIndex = 0;
		//config item array for quick search
		public static System.Collections.Generic.List<HotConfMinion> array = new System.Collections.Generic.List<HotConfMinion>();
		/// <summary>
		/// Continuing to another segment depends on "HotMinion" being in this list; it is absent
		/// from the entries set here, so only "Minion.bytes" is read unless other code adds the
		/// name.
		/// </summary>
		public static System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>() { "Impact", "Monster", "LevelInfo", "LevelData", "Key" };

		//config item readonly field define
		public readonly int sn;//编号
		public readonly string icon;//弹出信息的Icon
		public readonly int inherit;//是否继承主怪的技能效果（燃烧/隐身/冰冻）1=继承 0=不继承
		public readonly int atk;//弹出的信息：加攻
		public readonly int hp;//弹出的信息：加血
		public readonly int specialSkill;//主宠的额外技能效果0=无
		public readonly int skillID;//技能ID(只触发一次的技能效果）0=无
		public readonly int per1Turn;//每隔X回合（X>0，不存在回合的技能=0）
		public readonly int turnNum;//X回合回合内消除X个【改属性】效果（只加攻不加血）
		public readonly int turnSkill;//X回合之后的技能效果
		public readonly int minionSpecialEffect;//继承主怪（如快速技能，爆星怪等）1=开启这个效果
		public readonly int data1;
		public readonly int data2;
		public readonly int data3;
		public readonly string minionIconatk;//atk的icon   
		public readonly string minionIconhp;//hp的icon

        #region init
		public static void Init()
        {
            LoadRes();
        }

		/// <summary>
		/// All fields stay at their defaults; GetConfig by field returns such an instance when
		/// nothing matches.
		/// </summary>
		public HotConfMinion()
		{
		}

		public HotConfMinion(int sn, string icon, int inherit, int atk, int hp, int specialSkill, int skillID, int per1Turn, int turnNum, int turnSkill, int minionSpecialEffect, int data1, int data2, int data3, string minionIconatk, string minionIconhp)
		{
			this.sn = sn;
			this.icon = icon;
			this.inherit = inherit;
			this.atk = atk;
			this.hp = hp;
			this.specialSkill = specialSkill;
			this.skillID = skillID;
			this.per1Turn = per1Turn;
			this.turnNum = turnNum;
			this.turnSkill = turnSkill;
			this.minionSpecialEffect = minionSpecialEffect;
			this.data1 = data1;
			this.data2 = data2;
			this.data3 = data3;
			this.minionIconatk = minionIconatk;
			this.minionIconhp = minionIconhp;
		}
        
        //实体文件加载序列化
		static void OnLoadFile(string name, byte[] data, long retCode)
		{
			// Rejects a callback for any file other than the one for the current index; with the
			// index at 2 only "Minion2.bytes" is accepted.
			string expectName = string.Format("Minion{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			if(name != expectName)
			{
				ConfigUtil.LogWarning("invalid file: " + name + ", need: " + expectName);
				return;
			}
			// Null data finishes loading with whatever rows are already held. A 404 code is taken
			// without a log; any other code is logged as an error.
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
			string expectingFlag = string.Format("Minion{0}",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
			//con trol file stream
			Utils.ReadStream reader = new Utils.ReadStream(data);
			
			//ignore size info
			reader.ReadInt();
			
			//check flag
			string fileFalg = reader.ReadString(true);
			if(fileFalg != expectingFlag)
			{
				ConfigUtil.LogWarning("invalid file flag" + fileFalg);
				return;
			}
			
			int colCnt = reader.ReadShort();
			// Sixteen equals the number of values Add_Item reads per row. Changing a column means
			// updating this count, Add_Item's read order and the constructor together.
			int expictingColCnt = 16;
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
			if(segmentList.Contains("HotMinion"))
			{
				// The index is raised before LoadRes, so after the first file the request becomes
				// "Minion1.bytes".
				++_loadedFileIndex;
				LoadRes();
			}
			else
			{
				_loadedFileIndex = 0;	
				resLoaded = true;
				data = null;
			}
			// Releases the asset on both the continue and the finish path, but not after the
			// earlier returns.
			ConfigUtil.RemoveAsset(name);
		}
		
		/// <summary>
		/// Reads sn, icon, twelve ints and the two icon strings last, in that order. When an sn
		/// repeats, the later row is built, then discarded with a warning.
		/// </summary>
		static void Add_Item(Utils.ReadStream rs)
		{
			int sn = rs.ReadInt();
			string icon = rs.ReadString(true);
			int inherit = rs.ReadInt();
			int atk = rs.ReadInt();
			int hp = rs.ReadInt();
			int specialSkill = rs.ReadInt();
			int skillID = rs.ReadInt();
			int per1Turn = rs.ReadInt();
			int turnNum = rs.ReadInt();
			int turnSkill = rs.ReadInt();
			int minionSpecialEffect = rs.ReadInt();
			int data1 = rs.ReadInt();
			int data2 = rs.ReadInt();
			int data3 = rs.ReadInt();
			string minionIconatk = rs.ReadString(true);
			string minionIconhp = rs.ReadString(true);
			HotConfMinion item = new HotConfMinion(sn, icon, inherit, atk, hp, specialSkill, skillID, per1Turn, turnNum, turnSkill, minionSpecialEffect, data1, data2, data3, minionIconatk, minionIconhp);
			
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
			// Returns at once after a full load, so repeated Init calls send no new request.
			ConfigUtil.LoadRes(string.Format("Minion{0}.bytes",(_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)),OnLoadFile);
		}
        #endregion

		#region get config

		//get HotConfMinion by id	
		private static System.Collections.Generic.Dictionary<int, HotConfMinion> dic = new System.Collections.Generic.Dictionary<int, HotConfMinion>();
		/// <summary>
		/// Both id lookups read the dictionary filled by Add_Item; before loading or after Clear,
		/// every id misses.
		/// </summary>
		public static bool GetConfig(int id, out HotConfMinion config)
		{
			return dic.TryGetValue(id, out config);
		}

        /// <summary>
        /// Returns null where the bool overload returns false.
        /// </summary>
        public static HotConfMinion Get(int id)
        {
            HotConfMinion ret;
            return dic.TryGetValue(id, out ret)?ret:null;
		}

		//get first HotConfMinion by value
		public static bool GetConfig(string fieldName, object fieldValue, out HotConfMinion config)
		{
			System.Reflection.FieldInfo fieldInfo = typeof(HotConfMinion).GetField(fieldName,System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.Instance);
			
			//make sure type consistent
			if(fieldInfo != null && fieldInfo.FieldType != fieldValue.GetType())
			{
				// Converts a value of another type first, so a long 5 matches an int field holding
				// 5; a value Convert cannot turn into the field type throws.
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
			// A miss yields a default-filled instance, not null, so callers must check the result.
			config = new HotConfMinion();

			return false;
		}
		#endregion
		
		/// <summary>
		/// Empties both lookups and resets the flag and index, so the next Init starts again from
		/// "Minion.bytes".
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
