/*
 * Loads the artifact skill table from "ArtifactSkill.bytes" into static storage and serves lookups
 * on it. Init starts LoadRes, whose ConfigUtil callback OnLoadFile checks the file name, the table
 * name and a column count of 19. It then builds one object per row in Add_Item and stores it both
 * in dic by sn and in array in file order. The resLoaded flag and _loadedFileIndex carry state
 * between the load calls, and Clear resets them so the table can be reloaded.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project
{
/// <summary>
/// File: 神器技能
/// TableName: conf_artifactSkill
/// </summary>
public class HotConfArtifactSkill
{
    /// <summary>
    /// Becomes true when loading ends; LoadRes then makes no further request until Clear resets it.
    /// </summary>
    static public bool resLoaded = false;
    
    static public List<HotConfArtifactSkill> array = new List<HotConfArtifactSkill>();

    readonly public int sn;
    readonly public string skillDesc;
    readonly public string buffIcon;
    readonly public string buffDes;
    readonly public int skillValue;
    readonly public int specialSkillAddLevel;
    readonly public int elementalDamage;
    readonly public int elementalDamageValue;
    readonly public int skillDamageValue;
    readonly public int attackDameageValue;
    readonly public int magicRecoveryValue;
    readonly public int critValue;
    readonly public int treatmentValue;
    readonly public int critDamage;
    readonly public int skillPer;
    readonly public int skillResist;
    readonly public int skillTalent;
    readonly public string skillTalentEffect;
    readonly public int additionalSkill;

    
    /// <summary>
    /// Only a "HotArtifactSkill" entry would make OnLoadFile load "ArtifactSkill1.bytes" next. The
    /// listed entries do not include it, so one file is read.
    /// </summary>
    static public List<string> segmentList = new List<string>
    {"Impact", "Monster", "LevelInfo", "LevelData", "Key"};
    
    public static void Init()
    {
        LoadRes();
	}

    public HotConfArtifactSkill(){}
    
    public HotConfArtifactSkill(int sn, string skillDesc, string buffIcon, string buffDes, int skillValue, int specialSkillAddLevel, int elementalDamage, int elementalDamageValue, int skillDamageValue, int attackDameageValue, int magicRecoveryValue, int critValue, int treatmentValue, int critDamage, int skillPer, int skillResist, int skillTalent, string skillTalentEffect, int additionalSkill)
    {
        this.sn = sn;
        this.skillDesc = skillDesc;
        this.buffIcon = buffIcon;
        this.buffDes = buffDes;
        this.skillValue = skillValue;
        this.specialSkillAddLevel = specialSkillAddLevel;
        this.elementalDamage = elementalDamage;
        this.elementalDamageValue = elementalDamageValue;
        this.skillDamageValue = skillDamageValue;
        this.attackDameageValue = attackDameageValue;
        this.magicRecoveryValue = magicRecoveryValue;
        this.critValue = critValue;
        this.treatmentValue = treatmentValue;
        this.critDamage = critDamage;
        this.skillPer = skillPer;
        this.skillResist = skillResist;
        this.skillTalent = skillTalent;
        this.skillTalentEffect = skillTalentEffect;
        this.additionalSkill = additionalSkill;
    }

    /// <summary>
    /// Index 0 maps to "ArtifactSkill.bytes" with table name "ArtifactSkill", and index 2 maps to
    /// "ArtifactSkill2.bytes" and "ArtifactSkill2".
    /// </summary>
    static int _loadedFileIndex = 0;

    static void OnLoadFile(string name, byte[] data, long retCode)
    {
        string file_name_flag = string.Format("ArtifactSkill{0}.bytes", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));
        // A wrong file name is logged as an error, unlike the table and column checks; all three
        // return without setting resLoaded.
        if(name != file_name_flag)
        {
            ConfigUtil.LogError("invalid file: " + name + ", need: " + file_name_flag);
            return;
        }

        if (data == null)
        {
            _loadedFileIndex = 0;
            resLoaded = true;
            data = null;
            // A 404 return code is taken as the normal end of a numbered chain and is not logged.
            if(retCode != 404){
                ConfigUtil.LogError("text asset is null");
            }
            return;
        }

        string data_name = string.Format("ArtifactSkill{0}", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty));

        var stream = new Utils.ReadStream(data);
        int lent = stream.ReadInt();
        string tb = stream.ReadString(true);
        if (tb != data_name)
        {
            ConfigUtil.LogWarning("invalid file flag" + tb);
            return;
        }

        int column = (int)stream.ReadShort();
        // 19 matches the number of values Add_Item reads per row, from sn to additionalSkill.
        int coutc = 19;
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

        if (segmentList.Contains("HotArtifactSkill")) {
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
	/// Reads sn, three strings, thirteen ints, the string skillTalentEffect and the int
	/// additionalSkill, in that order; reordering any read shifts every later value.
	/// </summary>
	static void Add_Item(Utils.ReadStream rs)
	{
		int _sn = rs.ReadInt();
		string _skillDesc = rs.ReadString(true);
		string _buffIcon = rs.ReadString(true);
		string _buffDes = rs.ReadString(true);
		int _skillValue = rs.ReadInt();
		int _specialSkillAddLevel = rs.ReadInt();
		int _elementalDamage = rs.ReadInt();
		int _elementalDamageValue = rs.ReadInt();
		int _skillDamageValue = rs.ReadInt();
		int _attackDameageValue = rs.ReadInt();
		int _magicRecoveryValue = rs.ReadInt();
		int _critValue = rs.ReadInt();
		int _treatmentValue = rs.ReadInt();
		int _critDamage = rs.ReadInt();
		int _skillPer = rs.ReadInt();
		int _skillResist = rs.ReadInt();
		int _skillTalent = rs.ReadInt();
		string _skillTalentEffect = rs.ReadString(true);
		int _additionalSkill = rs.ReadInt();
		
		var item = new HotConfArtifactSkill(_sn, _skillDesc, _buffIcon, _buffDes, _skillValue, _specialSkillAddLevel, _elementalDamage, _elementalDamageValue, _skillDamageValue, _attackDameageValue, _magicRecoveryValue, _critValue, _treatmentValue, _critDamage, _skillPer, _skillResist, _skillTalent, _skillTalentEffect, _additionalSkill);
		// The duplicate check follows the full read, so a repeated sn costs only that row, and the
		// first occurrence stays in both dic and array.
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
        ConfigUtil.LoadRes(string.Format("ArtifactSkill{0}.bytes", (_loadedFileIndex > 0 ? _loadedFileIndex.ToString() : string.Empty)), (xname, xobj, xretCode) => { OnLoadFile(xname, xobj, xretCode); });
    }

    static Dictionary<int, HotConfArtifactSkill> dic = new Dictionary<int, HotConfArtifactSkill>();
  	
    public static bool GetConfig(int id,out HotConfArtifactSkill config){
        if(dic.TryGetValue(id,out config)){
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns null for an unknown sn, the same value GetConfig(int) leaves in its out parameter.
    /// </summary>
    public static HotConfArtifactSkill Get(int id)
    {
        HotConfArtifactSkill res = null;
        if (dic.TryGetValue(id, out res))
            return res;
        return null;
    }
    /// <summary>
    /// Converts fieldValue to the field's type when the two differ, so the long 5 matches a
    /// skillValue of 5. It then scans array in file order and returns the first match; with no
    /// match or no such field it hands back a new empty instance and false.
    /// </summary>
    public static bool GetConfig(string fieldName, object fieldValue, out HotConfArtifactSkill config)
    {
        System.Reflection.FieldInfo field = typeof(HotConfArtifactSkill).GetField(fieldName, System.Reflection.BindingFlags.Instance| System.Reflection.BindingFlags.Public);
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
        config = new HotConfArtifactSkill();
        return false;
    }

    /// <summary>
    /// After Clear, the index is back to 0, so Init reloads from "ArtifactSkill.bytes".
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
