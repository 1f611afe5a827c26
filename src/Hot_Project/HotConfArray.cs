/*
 * Loads the binary array table into memory and answers lookups on it. Init calls LoadRes, which
 * asks ConfigUtil for "Array.bytes". The callback OnLoadFile checks the file name, the table name
 * and the column count, then reads each row through Add_Item into a dictionary keyed by sn and
 * into a list in file order. A segment list decides whether a numbered next file follows,
 * resLoaded blocks further requests once loading ends, and Clear resets the static state so the
 * table can be loaded again.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project
{
/// <summary>
/// File: 数组
/// TableName: conf_array
/// </summary>
public class HotConfArray
{
    /// <summary>
    /// Set true when the load chain ends, either through a null payload or after the last file is
    /// read; while it is true, LoadRes returns without making a request.
    /// </summary>
    static public bool resLoaded = false;
    
    static public List<HotConfArray> array = new List<HotConfArray>();

    readonly public int sn;
    readonly public string name;
    readonly public string note;
    readonly public int difficult;
    readonly public int posNum;
    readonly public int[] posBoss;
    readonly public int[] ringSize;
    readonly public int posAdjust;
    readonly public int totalHigh;
    readonly public int[] posRow;
    readonly public int[] pos1;
    readonly public int[] pos2;
    readonly public int[] pos3;
    readonly public int[] pos4;
    readonly public int[] pos5;
    readonly public int[] near1;
    readonly public int[] near2;
    readonly public int[] near3;
    readonly public int[] near4;
    readonly public int[] near5;
    readonly public int[] atkFrist;
    readonly public int[] atkFrist2;
    readonly public int[] atkFrist3;
    readonly public int[] atkFrist4;
    readonly public int atkPool;

    
    /// <summary>
    /// OnLoadFile continues to a numbered next file only if this list contains "HotArray". The
    /// entries as listed do not contain it, so loading stops after "Array.bytes".
    /// </summary>
    static public List<string> segmentList = new List<string>
    {"Impact", "Monster", "LevelInfo", "LevelData", "Key"};
    
    public static void Init()
    {
        LoadRes();
	}

    public HotConfArray(){}
    
    public HotConfArray(int sn, string name, string note, int difficult, int posNum, int[] posBoss, int[] ringSize, int posAdjust, int totalHigh, int[] posRow, int[] pos1, int[] pos2, int[] pos3, int[] pos4, int[] pos5, int[] near1, int[] near2, int[] near3, int[] near4, int[] near5, int[] atkFrist, int[] atkFrist2, int[] atkFrist3, int[] atkFrist4, int atkPool)
    {
        this.sn = sn;
        this.name = name;
        this.note = note;
        this.difficult = difficult;
        this.posNum = posNum;
        this.posBoss = posBoss;
        this.ringSize = ringSize;
        this.posAdjust = posAdjust;
        this.totalHigh = totalHigh;
        this.posRow = posRow;
        this.pos1 = pos1;
        this.pos2 = pos2;
        this.pos3 = pos3;
        this.pos4 = pos4;
        this.pos5 = pos5;
        this.near1 = near1;
        this.near2 = near2;
        this.near3 = near3;
        this.near4 = near4;
        this.near5 = near5;
        this.atkFrist = atkFrist;
        this.atkFrist2 = atkFrist2;
        this.atkFrist3 = atkFrist3;
        this.atkFrist4 = atkFrist4;
        this.atkPool = atkPool;
    }

    /// <summary>
    /// Suffix of the file being loaded: 0 gives "Array.bytes" and table name "Array", and 1 gives
    /// "Array1.bytes" and "Array1". It is reset to 0 when the chain ends and on Clear.
    /// </summary>
    static int _loadedFileIndex = 0;

    static void OnLoadFile(string name, byte[] data, long retCode)
    {
        string file_name_flag = string.Format("Array{0}.bytes", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
        if(name != file_name_flag)
        {
            ConfigUtil.LogWarning("invalid file: " + name + ", need: " + file_name_flag);
            return;
        }

        // A null payload ends the chain and sets resLoaded, so later Init calls do nothing. The
        // error is logged only when retCode is not 404, which makes a missing numbered file the
        // quiet end of the chain.
        if (data == null)
        {
            _loadedFileIndex = 0;
            resLoaded = true;
            data = null;
            if(retCode != 404){
                ConfigUtil.LogError("text asset is null");
            }
            return;
        }

        string data_name = string.Format("Array{0}", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));

        var stream = new Utils.ReadStream(data);
        int lent = stream.ReadInt();
        string tb = stream.ReadString(true);
        // The stream starts with an int and then the table name. A mismatch here, like the column
        // check below, returns without setting resLoaded or removing the asset, so a later Init
        // requests the same file again.
        if (tb != data_name)
        {
            ConfigUtil.LogWarning("invalid file flag" + tb);
            return;
        }

        int column = (int)stream.ReadShort();
        // 25 is the number of fields Add_Item reads per row, from sn through atkPool, so a new
        // column means changing this count, the reader and the constructor together.
        int coutc = 25;
        if (column != coutc)
        {
            ConfigUtil.LogWarning("col cnt invalid" + column.ToString() + " : " + coutc.ToString());
            return;
        }

        int line = (int)stream.ReadInt();
        for (int i = 0; i < line; ++i)
        {
            Add_Item(stream);
        }

        // On continuation the index rises first, so the next request is for "Array1.bytes", then
        // "Array2.bytes", until a file comes back null.
        if (segmentList.Contains("HotArray")) {
           _loadedFileIndex += 1;
           LoadRes();
        } else {
           _loadedFileIndex = 0;
           resLoaded = true;
           data = null;
        }

        ConfigUtil.RemoveAsset(name);
    }
    
	/// <summary>
	/// Reads one row in the exact column order of the file. Each int[] column is a short count
	/// followed by that many ints, so a posBoss of length 2 consumes a short and two ints before
	/// ringSize begins.
	/// </summary>
	static void Add_Item(Utils.ReadStream rs)
	{
		int _sn = rs.ReadInt();
		string _name = rs.ReadString(true);
		string _note = rs.ReadString(true);
		int _difficult = rs.ReadInt();
		int _posNum = rs.ReadInt();
    int len_posBoss = rs.ReadShort();
    var _posBoss = new int[len_posBoss];
    for (int i = 0; i < len_posBoss; ++i) {
      _posBoss[i] = rs.ReadInt();
    }
		int len1_ringSize = rs.ReadShort();
		int[] _ringSize = new int[len1_ringSize];
		for(int i = 0; i < len1_ringSize; ++i){
			_ringSize[i] = rs.ReadInt();
		}
		int _posAdjust = rs.ReadInt();
		int _totalHigh = rs.ReadInt();
    int len_posRow = rs.ReadShort();
    var _posRow = new int[len_posRow];
    for (int i = 0; i < len_posRow; ++i) {
      _posRow[i] = rs.ReadInt();
    }
    int len_pos1 = rs.ReadShort();
    var _pos1 = new int[len_pos1];
    for (int i = 0; i < len_pos1; ++i) {
      _pos1[i] = rs.ReadInt();
    }
    int len_pos2 = rs.ReadShort();
    var _pos2 = new int[len_pos2];
    for (int i = 0; i < len_pos2; ++i) {
      _pos2[i] = rs.ReadInt();
    }
    int len_pos3 = rs.ReadShort();
    var _pos3 = new int[len_pos3];
    for (int i = 0; i < len_pos3; ++i) {
      _pos3[i] = rs.ReadInt();
    }
    int len_pos4 = rs.ReadShort();
    var _pos4 = new int[len_pos4];
    for (int i = 0; i < len_pos4; ++i) {
      _pos4[i] = rs.ReadInt();
    }
    int len_pos5 = rs.ReadShort();
    var _pos5 = new int[len_pos5];
    for (int i = 0; i < len_pos5; ++i) {
      _pos5[i] = rs.ReadInt();
    }
    int len_near1 = rs.ReadShort();
    var _near1 = new int[len_near1];
    for (int i = 0; i < len_near1; ++i) {
      _near1[i] = rs.ReadInt();
    }
    int len_near2 = rs.ReadShort();
    var _near2 = new int[len_near2];
    for (int i = 0; i < len_near2; ++i) {
      _near2[i] = rs.ReadInt();
    }
    int len_near3 = rs.ReadShort();
    var _near3 = new int[len_near3];
    for (int i = 0; i < len_near3; ++i) {
      _near3[i] = rs.ReadInt();
    }
    int len_near4 = rs.ReadShort();
    var _near4 = new int[len_near4];
    for (int i = 0; i < len_near4; ++i) {
      _near4[i] = rs.ReadInt();
    }
    int len_near5 = rs.ReadShort();
    var _near5 = new int[len_near5];
    for (int i = 0; i < len_near5; ++i) {
      _near5[i] = rs.ReadInt();
    }
    int len_atkFrist = rs.ReadShort();
    var _atkFrist = new int[len_atkFrist];
    for (int i = 0; i < len_atkFrist; ++i) {
      _atkFrist[i] = rs.ReadInt();
    }
    int len_atkFrist2 = rs.ReadShort();
    var _atkFrist2 = new int[len_atkFrist2];
    for (int i = 0; i < len_atkFrist2; ++i) {
      _atkFrist2[i] = rs.ReadInt();
    }
    int len_atkFrist3 = rs.ReadShort();
    var _atkFrist3 = new int[len_atkFrist3];
    for (int i = 0; i < len_atkFrist3; ++i) {
      _atkFrist3[i] = rs.ReadInt();
    }
    int len_atkFrist4 = rs.ReadShort();
    var _atkFrist4 = new int[len_atkFrist4];
    for (int i = 0; i < len_atkFrist4; ++i) {
      _atkFrist4[i] = rs.ReadInt();
    }
		int _atkPool = rs.ReadInt();
		
		var item = new HotConfArray(_sn, _name, _note, _difficult, _posNum, _posBoss, _ringSize, _posAdjust, _totalHigh, _posRow, _pos1, _pos2, _pos3, _pos4, _pos5, _near1, _near2, _near3, _near4, _near5, _atkFrist, _atkFrist2, _atkFrist3, _atkFrist4, _atkPool);
		// The duplicate check comes only after the whole row is read, so the stream stays aligned
		// for the next row; the first row with a given sn is kept and the later one is dropped.
		if (dic.ContainsKey(_sn))
        {
            ConfigUtil.LogWarning("duplicate key: " + _sn.ToString());
            return;    
        }
		dic.Add(_sn, item);
		array.Add(item);
	}

    static void LoadRes()
    {
        if (resLoaded) return;
        ConfigUtil.LoadRes(string.Format("Array{0}.bytes", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)), (xname, xobj, xretCode) => { OnLoadFile(xname, xobj, xretCode); });
    }

    static Dictionary<int, HotConfArray> dic = new Dictionary<int, HotConfArray>();
  	
    /// <summary>
    /// On a miss, config is left as the dictionary default, null, and false is returned.
    /// </summary>
    public static bool GetConfig(int id,out HotConfArray config){
        if(dic.TryGetValue(id,out config)){
            return true;
        }
        return false;
    }
    public static HotConfArray Get(int id)
    {
        HotConfArray res = null;
        if (dic.TryGetValue(id, out res))
            return res;
        return null;
    }
    /// <summary>
    /// Finds the first row in file order whose public field matches. A value of another type is
    /// converted first, so the string "7" for the int field sn compares as 7. With no such field or
    /// no match, config is a new empty instance rather than null, so callers must check the return
    /// value; int[] fields compare by reference, not by contents.
    /// </summary>
    public static bool GetConfig(string fieldName, object fieldValue, out HotConfArray config)
    {
        System.Reflection.FieldInfo field = typeof(HotConfArray).GetField(fieldName, System.Reflection.BindingFlags.Instance| System.Reflection.BindingFlags.Public);
        if (field != null && field.FieldType != fieldValue.GetType())
            fieldValue = Convert.ChangeType(fieldValue, field.FieldType);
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
        config = new HotConfArray();
        return false;
    }

    /// <summary>
    /// Empties both collections and resets the flag and the index, so the next Init starts again
    /// from "Array.bytes".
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
