/*
 * Carries one battle's outcome as a protobuf message. Encode writes it to a Google.Protobuf
 * CodedOutputStream and Decode rebuilds it from a CodedInputStream, using the same numeric tags.
 * Fields 1 to 5 are always written. The four lists of nested DBattleResultWave, DBattleResultHero,
 * DBattleResultItem and DBattleResultLog messages are written one tag per entry. Every other
 * scalar is written only when it is non-zero. Most optional scalars pair a value field with a
 * has-flag that the property setter raises and the Reset method lowers, so callers can tell a
 * field that was set or decoded from one never touched. Decode clears only fields 1 to 5 and the
 * lists before reading, so other values from earlier use of the same instance survive unless the
 * stream carries them again.
 */
using System.Collections.Generic;

namespace HotMsg
{
  public class DBattleResult : MessageBase
  {
    /// <summary>
    /// Each has__pbn__ flag records whether its paired value was assigned through the property. The
    /// value field is kept separately, so lowering a flag leaves the last value in place.
    /// </summary>
    private bool has__pbn__seed;
    private int __pbn__seed;
    private bool has__pbn__serverSeed;
    private int __pbn__serverSeed;
    private bool has__pbn__levelId;
    private int __pbn__levelId;
    private bool has__pbn__itemAmount;
    private int __pbn__itemAmount;
    private bool has__pbn__item1Amount;
    private int __pbn__item1Amount;
    private bool has__pbn__item2Amount;
    private int __pbn__item2Amount;
    private bool has__pbn__heroAmount;
    private int __pbn__heroAmount;
    private bool has__pbn__foodReward;
    private int __pbn__foodReward;
    private bool has__pbn__ironReward;
    private int __pbn__ironReward;
    private bool has__pbn__recruitReward;
    private int __pbn__recruitReward;
    private bool has__pbn__diamondReward;
    private int __pbn__diamondReward;
    private bool has__pbn__expReward;
    private int __pbn__expReward;
    private bool has__pbn__pvpBattleType;
    private int __pbn__pvpBattleType;
    private bool has__pbn__pvpBattleParam;
    private long __pbn__pvpBattleParam;
    private bool has__pbn__troopAmount;
    private int __pbn__troopAmount;
    private bool has__pbn__bossDamage;
    private int __pbn__bossDamage;
    private bool has__pbn__bossTime;
    private long __pbn__bossTime;
    private bool has__pbn__bossId;
    private int __pbn__bossId;
    private bool has__pbn__bossStartHp;
    private long __pbn__bossStartHp;
    private bool has__pbn__bossEndHp;
    private long __pbn__bossEndHp;
    private bool has__pbn__highestCombo;
    private int __pbn__highestCombo;
    private bool has__pbn__activitySn;
    private int __pbn__activitySn;
    private bool has__pbn__totalUseTime;
    private int __pbn__totalUseTime;
    private bool has__pbn__difficulty;
    private int __pbn__difficulty;
    private bool has__pbn__enemySkillRate;
    private double __pbn__enemySkillRate;
    /// <summary>
    /// These first five properties have no presence flag. Encode writes them even when they are
    /// zero or false, and Decode resets them to defaults before reading.
    /// </summary>
    public int battleType { get; set; }
    public string token { get; set; }
    public bool isComplete { get; set; }
    public bool isWin { get; set; }
    public int useTime { get; set; }
    /// <summary>
    /// The lists start empty and Decode clears them, so a decoded instance holds exactly the
    /// entries found in the stream. Encode reads Count on each list, so none may be set to null.
    /// </summary>
    public List<DBattleResultWave> waves { get; set; } = new List<DBattleResultWave>();
    public List<DBattleResultHero> heros { get; set; } = new List<DBattleResultHero>();
    public List<DBattleResultItem> items { get; set; } = new List<DBattleResultItem>();
    /// <summary>
    /// Setting seed marks it specified even when the value is 0. Encode still skips a zero value,
    /// so seedSpecified can be true for a field that produces no bytes.
    /// </summary>
    public int seed { get { return __pbn__seed; } set { this.has__pbn__seed = true; this.__pbn__seed = value; } }
    public bool seedSpecified { get { return this.has__pbn__seed; } }
    /// <summary>
    /// Only the flag is lowered here. The seed getter still returns the old value, and Encode,
    /// which tests the value rather than the flag, still writes it if it is non-zero.
    /// </summary>
    public void Resetseed()
    {
      this.has__pbn__seed = false;
    }

    /// <summary>
    /// serverSeed and each flagged scalar after it follow the same pattern as seed. The setter
    /// raises the flag, the Specified getter reports it, and Reset lowers only the flag.
    /// </summary>
    public int serverSeed { get { return __pbn__serverSeed; } set { this.has__pbn__serverSeed = true; this.__pbn__serverSeed = value; } }
    public bool serverSeedSpecified { get { return this.has__pbn__serverSeed; } }
    public void ResetserverSeed()
    {
      this.has__pbn__serverSeed = false;
    }

    public int levelId { get { return __pbn__levelId; } set { this.has__pbn__levelId = true; this.__pbn__levelId = value; } }
    public bool levelIdSpecified { get { return this.has__pbn__levelId; } }
    public void ResetlevelId()
    {
      this.has__pbn__levelId = false;
    }

    public int itemAmount { get { return __pbn__itemAmount; } set { this.has__pbn__itemAmount = true; this.__pbn__itemAmount = value; } }
    public bool itemAmountSpecified { get { return this.has__pbn__itemAmount; } }
    public void ResetitemAmount()
    {
      this.has__pbn__itemAmount = false;
    }

    public int item1Amount { get { return __pbn__item1Amount; } set { this.has__pbn__item1Amount = true; this.__pbn__item1Amount = value; } }
    public bool item1AmountSpecified { get { return this.has__pbn__item1Amount; } }
    public void Resetitem1Amount()
    {
      this.has__pbn__item1Amount = false;
    }

    public int item2Amount { get { return __pbn__item2Amount; } set { this.has__pbn__item2Amount = true; this.__pbn__item2Amount = value; } }
    public bool item2AmountSpecified { get { return this.has__pbn__item2Amount; } }
    public void Resetitem2Amount()
    {
      this.has__pbn__item2Amount = false;
    }

    public int heroAmount { get { return __pbn__heroAmount; } set { this.has__pbn__heroAmount = true; this.__pbn__heroAmount = value; } }
    public bool heroAmountSpecified { get { return this.has__pbn__heroAmount; } }
    public void ResetheroAmount()
    {
      this.has__pbn__heroAmount = false;
    }

    public int foodReward { get { return __pbn__foodReward; } set { this.has__pbn__foodReward = true; this.__pbn__foodReward = value; } }
    public bool foodRewardSpecified { get { return this.has__pbn__foodReward; } }
    public void ResetfoodReward()
    {
      this.has__pbn__foodReward = false;
    }

    public int ironReward { get { return __pbn__ironReward; } set { this.has__pbn__ironReward = true; this.__pbn__ironReward = value; } }
    public bool ironRewardSpecified { get { return this.has__pbn__ironReward; } }
    public void ResetironReward()
    {
      this.has__pbn__ironReward = false;
    }

    public int recruitReward { get { return __pbn__recruitReward; } set { this.has__pbn__recruitReward = true; this.__pbn__recruitReward = value; } }
    public bool recruitRewardSpecified { get { return this.has__pbn__recruitReward; } }
    public void ResetrecruitReward()
    {
      this.has__pbn__recruitReward = false;
    }

    public int diamondReward { get { return __pbn__diamondReward; } set { this.has__pbn__diamondReward = true; this.__pbn__diamondReward = value; } }
    public bool diamondRewardSpecified { get { return this.has__pbn__diamondReward; } }
    public void ResetdiamondReward()
    {
      this.has__pbn__diamondReward = false;
    }

    public int expReward { get { return __pbn__expReward; } set { this.has__pbn__expReward = true; this.__pbn__expReward = value; } }
    public bool expRewardSpecified { get { return this.has__pbn__expReward; } }
    public void ResetexpReward()
    {
      this.has__pbn__expReward = false;
    }

    /// <summary>
    /// opponentInfo has no flag: null means absent. Encode writes it only when it is non-null.
    /// </summary>
    public DMatchInfo opponentInfo { get; set; }
    public int pvpBattleType { get { return __pbn__pvpBattleType; } set { this.has__pbn__pvpBattleType = true; this.__pbn__pvpBattleType = value; } }
    public bool pvpBattleTypeSpecified { get { return this.has__pbn__pvpBattleType; } }
    public void ResetpvpBattleType()
    {
      this.has__pbn__pvpBattleType = false;
    }

    /// <summary>
    /// pvpBattleParam is 64-bit, so Encode writes it with WriteInt64 and Decode reads it with
    /// ReadInt64.
    /// </summary>
    public long pvpBattleParam { get { return __pbn__pvpBattleParam; } set { this.has__pbn__pvpBattleParam = true; this.__pbn__pvpBattleParam = value; } }
    public bool pvpBattleParamSpecified { get { return this.has__pbn__pvpBattleParam; } }
    public void ResetpvpBattleParam()
    {
      this.has__pbn__pvpBattleParam = false;
    }

    public int troopAmount { get { return __pbn__troopAmount; } set { this.has__pbn__troopAmount = true; this.__pbn__troopAmount = value; } }
    public bool troopAmountSpecified { get { return this.has__pbn__troopAmount; } }
    public void ResettroopAmount()
    {
      this.has__pbn__troopAmount = false;
    }

    public int bossDamage { get { return __pbn__bossDamage; } set { this.has__pbn__bossDamage = true; this.__pbn__bossDamage = value; } }
    public bool bossDamageSpecified { get { return this.has__pbn__bossDamage; } }
    public void ResetbossDamage()
    {
      this.has__pbn__bossDamage = false;
    }

    /// <summary>
    /// bossTime, bossStartHp and bossEndHp are also long and use the 64-bit read and write calls.
    /// </summary>
    public long bossTime { get { return __pbn__bossTime; } set { this.has__pbn__bossTime = true; this.__pbn__bossTime = value; } }
    public bool bossTimeSpecified { get { return this.has__pbn__bossTime; } }
    public void ResetbossTime()
    {
      this.has__pbn__bossTime = false;
    }

    public int bossId { get { return __pbn__bossId; } set { this.has__pbn__bossId = true; this.__pbn__bossId = value; } }
    public bool bossIdSpecified { get { return this.has__pbn__bossId; } }
    public void ResetbossId()
    {
      this.has__pbn__bossId = false;
    }

    public long bossStartHp { get { return __pbn__bossStartHp; } set { this.has__pbn__bossStartHp = true; this.__pbn__bossStartHp = value; } }
    public bool bossStartHpSpecified { get { return this.has__pbn__bossStartHp; } }
    public void ResetbossStartHp()
    {
      this.has__pbn__bossStartHp = false;
    }

    public long bossEndHp { get { return __pbn__bossEndHp; } set { this.has__pbn__bossEndHp = true; this.__pbn__bossEndHp = value; } }
    public bool bossEndHpSpecified { get { return this.has__pbn__bossEndHp; } }
    public void ResetbossEndHp()
    {
      this.has__pbn__bossEndHp = false;
    }

    public int highestCombo { get { return __pbn__highestCombo; } set { this.has__pbn__highestCombo = true; this.__pbn__highestCombo = value; } }
    public bool highestComboSpecified { get { return this.has__pbn__highestCombo; } }
    public void ResethighestCombo()
    {
      this.has__pbn__highestCombo = false;
    }

    public int activitySn { get { return __pbn__activitySn; } set { this.has__pbn__activitySn = true; this.__pbn__activitySn = value; } }
    public bool activitySnSpecified { get { return this.has__pbn__activitySn; } }
    public void ResetactivitySn()
    {
      this.has__pbn__activitySn = false;
    }

    public int totalUseTime { get { return __pbn__totalUseTime; } set { this.has__pbn__totalUseTime = true; this.__pbn__totalUseTime = value; } }
    public bool totalUseTimeSpecified { get { return this.has__pbn__totalUseTime; } }
    public void ResettotalUseTime()
    {
      this.has__pbn__totalUseTime = false;
    }

    /// <summary>
    /// battleLog is field 33. Encode places it between totalUseTime (32) and difficulty (34), so
    /// output stays in ascending field order.
    /// </summary>
    public List<DBattleResultLog> battleLog { get; set; } = new List<DBattleResultLog>();
    public int difficulty { get { return __pbn__difficulty; } set { this.has__pbn__difficulty = true; this.__pbn__difficulty = value; } }
    public bool difficultySpecified { get { return this.has__pbn__difficulty; } }
    public void Resetdifficulty()
    {
      this.has__pbn__difficulty = false;
    }

    /// <summary>
    /// enemySkillRate is the only double. It travels as a fixed 8-byte value, not as a varint.
    /// </summary>
    public double enemySkillRate { get { return __pbn__enemySkillRate; } set { this.has__pbn__enemySkillRate = true; this.__pbn__enemySkillRate = value; } }
    public bool enemySkillRateSpecified { get { return this.has__pbn__enemySkillRate; } }
    public void ResetenemySkillRate()
    {
      this.has__pbn__enemySkillRate = false;
    }

    /// <summary>
    /// reConnect keeps presence and value in one int: -1 means unset, 0 means false and 1 means
    /// true. Assigning false stores 0, so reConnectSpecified becomes true even though Encode emits
    /// nothing for false.
    /// </summary>
    private int __pbn__reConnect = -1;
    public bool reConnect { get { return __pbn__reConnect == 1; } set { __pbn__reConnect = value ? 1 : 0; } }
    public bool reConnectSpecified { get { return __pbn__reConnect != -1; } }
    /// <summary>
    /// Going back to -1 makes both reConnect and reConnectSpecified report false.
    /// </summary>
    public void ResetreConnect()
    {
      __pbn__reConnect = -1;
    }

    /// <summary>
    /// Each tag is the field number shifted left three bits, ORed with the wire type. For example,
    /// 8 is field 1 as a varint, 18 is field 2 length-delimited, and 281 is field 35 as a fixed
    /// 64-bit value (35 &lt;&lt; 3 | 1).
    /// </summary>
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
    {
      // Fields 1 to 5 are written unconditionally, so the output always contains battleType,
      // token, isComplete, isWin and useTime, including zero values.
      writer.WriteTag(8);
      writer.WriteInt32(battleType);
      writer.WriteTag(18);
      // A null token is sent as the empty string, which is also Decode's reset value, so null does
      // not survive a round trip.
      writer.WriteString(token == null ? "" : token);
      writer.WriteTag(24);
      writer.WriteBool(isComplete);
      writer.WriteTag(32);
      writer.WriteBool(isWin);
      writer.WriteTag(40);
      writer.WriteInt32(useTime);
      // Each wave gets its own tag 50 (field 6, length-delimited) followed by its nested encoding.
      // A null entry writes nothing inside the callback and goes out with no content.
      for (int i = 0; i < waves.Count; i++)
      {
        writer.WriteTag(50);
        // itor is a fresh local on each pass, so the callback captures this entry rather than the
        // loop index.
        var itor = waves[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
      for (int i = 0; i < heros.Count; i++)
      {
        writer.WriteTag(58);
        var itor = heros[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
      for (int i = 0; i < items.Count; i++)
      {
        writer.WriteTag(66);
        var itor = items[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
      // From field 9 on, scalars are written only when non-zero, so a value of 0 and an unset
      // field produce the same bytes.
      if (seed != 0)
      {
        writer.WriteTag(72);
        writer.WriteInt32(seed);
      }
      if (serverSeed != 0)
      {
        writer.WriteTag(80);
        writer.WriteInt32(serverSeed);
      }
      if (levelId != 0)
      {
        writer.WriteTag(88);
        writer.WriteInt32(levelId);
      }
      if (itemAmount != 0)
      {
        writer.WriteTag(96);
        writer.WriteInt32(itemAmount);
      }
      if (item1Amount != 0)
      {
        writer.WriteTag(104);
        writer.WriteInt32(item1Amount);
      }
      if (item2Amount != 0)
      {
        writer.WriteTag(112);
        writer.WriteInt32(item2Amount);
      }
      if (heroAmount != 0)
      {
        writer.WriteTag(120);
        writer.WriteInt32(heroAmount);
      }
      // Field 16 gives tag 128 (16 << 3). This is the first tag that needs two varint bytes, and
      // every tag after it is two bytes long too.
      if (foodReward != 0)
      {
        writer.WriteTag(128);
        writer.WriteInt32(foodReward);
      }
      if (ironReward != 0)
      {
        writer.WriteTag(136);
        writer.WriteInt32(ironReward);
      }
      if (recruitReward != 0)
      {
        writer.WriteTag(144);
        writer.WriteInt32(recruitReward);
      }
      if (diamondReward != 0)
      {
        writer.WriteTag(152);
        writer.WriteInt32(diamondReward);
      }
      if (expReward != 0)
      {
        writer.WriteTag(160);
        writer.WriteInt32(expReward);
      }
      // Field 21 goes out under tag 170 (21 << 3 | 2) only when a DMatchInfo is attached.
      if (opponentInfo != null)
      {
        writer.WriteTag(170);
        writer.WriteMessage(msrw =>
        {
          if (opponentInfo != null)
          { opponentInfo.Encode(msrw); }
        });
      }
      if (pvpBattleType != 0)
      {
        writer.WriteTag(176);
        writer.WriteInt32(pvpBattleType);
      }
      // The zero test is on the long value, so any non-zero 64-bit parameter is written, whatever
      // its sign.
      if (pvpBattleParam != 0)
      {
        writer.WriteTag(184);
        writer.WriteInt64(pvpBattleParam);
      }
      if (troopAmount != 0)
      {
        writer.WriteTag(192);
        writer.WriteInt32(troopAmount);
      }
      if (bossDamage != 0)
      {
        writer.WriteTag(200);
        writer.WriteInt32(bossDamage);
      }
      if (bossTime != 0)
      {
        writer.WriteTag(208);
        writer.WriteInt64(bossTime);
      }
      if (bossId != 0)
      {
        writer.WriteTag(216);
        writer.WriteInt32(bossId);
      }
      if (bossStartHp != 0)
      {
        writer.WriteTag(224);
        writer.WriteInt64(bossStartHp);
      }
      if (bossEndHp != 0)
      {
        writer.WriteTag(232);
        writer.WriteInt64(bossEndHp);
      }
      if (highestCombo != 0)
      {
        writer.WriteTag(240);
        writer.WriteInt32(highestCombo);
      }
      if (activitySn != 0)
      {
        writer.WriteTag(248);
        writer.WriteInt32(activitySn);
      }
      if (totalUseTime != 0)
      {
        writer.WriteTag(256);
        writer.WriteInt32(totalUseTime);
      }
      // battleLog entries use tag 266 (33 << 3 | 2). Each entry is written as its own nested
      // message, the same way as waves, heros and items.
      for (int i = 0; i < battleLog.Count; i++)
      {
        writer.WriteTag(266);
        var itor = battleLog[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
      if (difficulty != 0)
      {
        writer.WriteTag(272);
        writer.WriteInt32(difficulty);
      }
      // The comparison is between doubles. Negative zero equals 0.0 and is skipped, while NaN
      // equals nothing and so is written.
      if (enemySkillRate != 0.0)
      {
        writer.WriteTag(281);
        writer.WriteDouble(enemySkillRate);
      }
      // Only true is written, under tag 288 (field 36). False and unset both produce no bytes.
      if (reConnect)
      {
        writer.WriteTag(288);
        writer.WriteBool(reConnect);
      }
    }


    /// <summary>
    /// Only fields 1 to 5 and the four lists are reset here. Flagged scalars, their flags,
    /// opponentInfo and reConnect keep earlier values unless the stream sets them again.
    /// </summary>
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.battleType = 0;
      this.token = "";
      this.isComplete = false;
      this.isWin = false;
      this.useTime = 0;
      this.waves.Clear();
      this.heros.Clear();
      this.items.Clear();
      this.battleLog.Clear();
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Fields may arrive in any
      // order, and a later repeat of a scalar overwrites the earlier value.
      while ((tag = reader.ReadTag()) != 0)
      {
        switch (tag)
        {
          case 8:
            this.battleType = reader.ReadInt32();
            break;
          case 18:
            this.token = reader.ReadString();
            break;
          case 24:
            this.isComplete = reader.ReadBool();
            break;
          case 32:
            this.isWin = reader.ReadBool();
            break;
          case 40:
            this.useTime = reader.ReadInt32();
            break;
          // Each tag-50 occurrence appends one wave, so the list keeps stream order. Tags 58 and
          // 66 do the same for heros and items.
          case 50:
          {
            DBattleResultWave itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultWave();
              itor.Decode(msgr);
            }
            );
            this.waves.Add(itor);
            break;
          }
          case 58:
          {
            DBattleResultHero itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultHero();
              itor.Decode(msgr);
            }
            );
            this.heros.Add(itor);
            break;
          }
          case 66:
          {
            DBattleResultItem itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultItem();
              itor.Decode(msgr);
            }
            );
            this.items.Add(itor);
            break;
          }
          // Assigning through the property raises the has-flag, so any flagged field present in
          // the stream becomes Specified, even when its value is 0.
          case 72:
            this.seed = reader.ReadInt32();
            break;
          case 80:
            this.serverSeed = reader.ReadInt32();
            break;
          case 88:
            this.levelId = reader.ReadInt32();
            break;
          case 96:
            this.itemAmount = reader.ReadInt32();
            break;
          case 104:
            this.item1Amount = reader.ReadInt32();
            break;
          case 112:
            this.item2Amount = reader.ReadInt32();
            break;
          case 120:
            this.heroAmount = reader.ReadInt32();
            break;
          case 128:
            this.foodReward = reader.ReadInt32();
            break;
          case 136:
            this.ironReward = reader.ReadInt32();
            break;
          case 144:
            this.recruitReward = reader.ReadInt32();
            break;
          case 152:
            this.diamondReward = reader.ReadInt32();
            break;
          case 160:
            this.expReward = reader.ReadInt32();
            break;
          // Each occurrence of field 21 builds a new DMatchInfo and replaces the previous one
          // instead of merging into it.
          case 170:
            reader.ReadMessage(msgr =>
            {
              this.opponentInfo = new DMatchInfo();
              this.opponentInfo.Decode(msgr);
            }
            );
            break;
          case 176:
            this.pvpBattleType = reader.ReadInt32();
            break;
          case 184:
            this.pvpBattleParam = reader.ReadInt64();
            break;
          case 192:
            this.troopAmount = reader.ReadInt32();
            break;
          case 200:
            this.bossDamage = reader.ReadInt32();
            break;
          case 208:
            this.bossTime = reader.ReadInt64();
            break;
          case 216:
            this.bossId = reader.ReadInt32();
            break;
          case 224:
            this.bossStartHp = reader.ReadInt64();
            break;
          case 232:
            this.bossEndHp = reader.ReadInt64();
            break;
          case 240:
            this.highestCombo = reader.ReadInt32();
            break;
          case 248:
            this.activitySn = reader.ReadInt32();
            break;
          case 256:
            this.totalUseTime = reader.ReadInt32();
            break;
          case 266:
          {
            DBattleResultLog itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultLog();
              itor.Decode(msgr);
            }
            );
            this.battleLog.Add(itor);
            break;
          }
          case 272:
            this.difficulty = reader.ReadInt32();
            break;
          // Tag 281 must be read with ReadDouble because its wire type is fixed 64-bit. Reading it
          // as a varint would misalign every later field.
          case 281:
            this.enemySkillRate = reader.ReadDouble();
            break;
          // Decoding false stores 0, so reConnectSpecified becomes true even though reConnect is
          // false.
          case 288:
            this.reConnect = reader.ReadBool();
            break;
          // Any other tag is skipped with SkipLastField, and decoding carries on. This covers
          // unlisted field numbers and known numbers arriving with a different wire type, such as
          // 48 for field 6 as a varint.
          default:
            reader.SkipLastField();
            break;
        }

      }
    }


  }

}
