/*
 * Defines protobuf battle messages, each deriving from MessageBase: DBattleQuestInfo,
 * DBattleInfiniteTowerInfo, SCBattleValidateResult with its nested DBattleDeadMonster and
 * DBattleEnemyHero entries, CSBattleLogMsg and CSBattleReport. Encode writes each field as a tag
 * followed by its value into a Google.Protobuf CodedOutputStream. Decode loops over ReadTag until
 * it returns 0 and switches on the full tag value. A nested message is written through a
 * WriteMessage callback and read back by creating a fresh instance inside the ReadMessage callback
 * and calling its Decode. Optional scalars keep a private set-flag beside their value, while plain
 * properties are written unconditionally.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
/// <summary>
/// Holds a list of round records, plain levelId and activitySN, optional seed, serverSeed and
/// difficulty, and two int lists. Tags follow the protobuf rule (field &lt;&lt; 3) | wire type, so
/// the field numbers here run from 1 to 8.
/// </summary>
public class DBattleQuestInfo : MessageBase
{
    /// <summary>
    /// Each entry is written as its own length-delimited field 3 (tag 26). Decode clears the list
    /// first, so decoding twice into one instance does not pile up entries.
    /// </summary>
    public List<DBattleRoundInfo> roundInfo { get; set; } = new List<DBattleRoundInfo>();

    public int levelId { get; set; }

    public int activitySN { get; set; }

    /// <summary>
    /// Set-flag for seed: the setter raises it, Resetseed lowers it and seedSpecified reports it.
    /// Resetseed leaves __pbn__seed untouched, so the getter still returns the old number
    /// afterwards.
    /// </summary>
    private bool has__pbn__seed;
    private int __pbn__seed;
    public int seed
    {
        get { return __pbn__seed; }
        set
        {
            has__pbn__seed = true;
            __pbn__seed = value;
        }
    }

    public bool seedSpecified => has__pbn__seed;

    public void Resetseed()
    {
        has__pbn__seed = false;
    }

    private bool has__pbn__serverSeed;
    private int __pbn__serverSeed;
    public int serverSeed
    {
        get { return __pbn__serverSeed; }
        set
        {
            has__pbn__serverSeed = true;
            __pbn__serverSeed = value;
        }
    }

    public bool serverSeedSpecified => has__pbn__serverSeed;

    public void ResetserverSeed()
    {
        has__pbn__serverSeed = false;
    }

    /// <summary>
    /// Written packed under tag 50, which is field 6 with length-delimited wire type. Decode also
    /// accepts the unpacked form, tag 48, and appends values from both forms to this same list.
    /// </summary>
    public List<int> zhufuSkills { get; set; } = new List<int>();

    public List<int> zhufuSkillLevels { get; set; } = new List<int>();

    private bool has__pbn__difficulty;
    private int __pbn__difficulty;
    public int difficulty
    {
        get { return __pbn__difficulty; }
        set
        {
            has__pbn__difficulty = true;
            __pbn__difficulty = value;
        }
    }

    public bool difficultySpecified => has__pbn__difficulty;

    public void Resetdifficulty()
    {
        has__pbn__difficulty = false;
    }

    /// <summary>
    /// Fields go out in field-number order. levelId and activitySN are written even when 0. seed,
    /// serverSeed and difficulty are written only when their value is nonzero, whatever their
    /// set-flag says.
    /// </summary>
    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(levelId);
        writer.WriteTag(16);
        writer.WriteInt32(activitySN);
        for (int i = 0; i < roundInfo.Count; i++)
        {
            // The tag comes before every element, so three rounds produce three separate field-3
            // entries rather than one block.
            writer.WriteTag(26);
            // The element is read into a local before the callback is built, so the callback does
            // not read roundInfo[i] through the shared loop counter.
            var itor = roundInfo[i];
            writer.WriteMessage((msrw) =>
            {
                // A null entry still gets its tag, and the callback then encodes no fields for it.
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        // A seed assigned 0 is skipped here, so a freshly constructed instance that decodes these
        // bytes reports seedSpecified as false. A negative seed goes out as a ten-byte varint,
        // because WriteInt32 sign-extends negatives.
        if (seed != 0)
        {
            writer.WriteTag(32);
            writer.WriteInt32(seed);
        }

        if (serverSeed != 0)
        {
            writer.WriteTag(40);
            writer.WriteInt32(serverSeed);
        }

        // Both list tags, 50 and 58, are written without checking the list count, so an empty list
        // still emits its tag.
        writer.WriteTag(50);
        writer.WriteRepeated((listw) =>
        {
            for (int i = 0; i < zhufuSkills.Count; i++)
            {
                int val = zhufuSkills[i];
                listw.WriteInt32(val);
            }
        });
        writer.WriteTag(58);
        writer.WriteRepeated((listw) =>
        {
            for (int i = 0; i < zhufuSkillLevels.Count; i++)
            {
                int val = zhufuSkillLevels[i];
                listw.WriteInt32(val);
            }
        });
        if (difficulty != 0)
        {
            writer.WriteTag(64);
            writer.WriteInt32(difficulty);
        }
    }

    /// <summary>
    /// Only levelId, activitySN and the three lists are reset before reading. seed, serverSeed and
    /// difficulty keep whatever they held if their tags are absent. ReadTag returns 0 at the end of
    /// the input or of the enclosing message's limit, which ends the loop. A repeated scalar tag
    /// overwrites the earlier value, and a repeated list tag appends.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        levelId = 0;
        activitySN = 0;
        roundInfo.Clear();
        zhufuSkills.Clear();
        zhufuSkillLevels.Clear();
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    levelId = reader.ReadInt32();
                    break;
                case 16:
                    activitySN = reader.ReadInt32();
                    break;
                case 26:
                    {
                        // o is assigned only inside the callback, and whatever o holds after
                        // ReadMessage returns is added to roundInfo.
                        DBattleRoundInfo o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DBattleRoundInfo();
                            o.Decode(msgr);
                        });
                        roundInfo.Add(o);
                        break;
                    }

                case 32:
                    // Assigning through the property raises the set-flag, so an explicit 0 on the
                    // wire still makes seedSpecified true.
                    seed = reader.ReadInt32();
                    break;
                case 40:
                    serverSeed = reader.ReadInt32();
                    break;
                // Tag 48 is field 6 with varint wire type, one value per tag. Tag 50 below is the
                // packed form of the same field. Values from either form are added in the order
                // they arrive.
                case 48:
                    reader.ReadRepeatedUnPacked(48, (listr) =>
                    {
                        int val = listr.ReadInt32();
                        zhufuSkills.Add(val);
                    });
                    break;
                case 50:
                    reader.ReadRepeated((listr) =>
                    {
                        int val = listr.ReadInt32();
                        zhufuSkills.Add(val);
                    });
                    break;
                // The same pair for field 7: 56 is unpacked, 58 is packed, and both feed
                // zhufuSkillLevels.
                case 56:
                    reader.ReadRepeatedUnPacked(56, (listr) =>
                    {
                        int val = listr.ReadInt32();
                        zhufuSkillLevels.Add(val);
                    });
                    break;
                case 58:
                    reader.ReadRepeated((listr) =>
                    {
                        int val = listr.ReadInt32();
                        zhufuSkillLevels.Add(val);
                    });
                    break;
                case 64:
                    difficulty = reader.ReadInt32();
                    break;

                // Any tag not listed is passed to SkipLastField, which consumes the value
                // according to the wire type in that tag, so decoding carries on with the next
                // field.
                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }

}

/// <summary>
/// Same shape as DBattleQuestInfo without activitySN, the two lists and difficulty, so the field
/// numbers shift: rounds are field 2 (tag 18), seed is field 3 (tag 24) and serverSeed is field 4
/// (tag 32). Bytes of one class decode into the wrong fields of the other; for example, a quest
/// seed at tag 32 lands in this class's serverSeed.
/// </summary>
public class DBattleInfiniteTowerInfo : MessageBase
{
    public List<DBattleRoundInfo> roundInfo { get; set; } = new List<DBattleRoundInfo>();

    public int levelId { get; set; }

    private bool has__pbn__seed;
    private int __pbn__seed;
    public int seed
    {
        get { return __pbn__seed; }
        set
        {
            has__pbn__seed = true;
            __pbn__seed = value;
        }
    }

    public bool seedSpecified => has__pbn__seed;

    public void Resetseed()
    {
        has__pbn__seed = false;
    }

    private bool has__pbn__serverSeed;
    private int __pbn__serverSeed;
    public int serverSeed
    {
        get { return __pbn__serverSeed; }
        set
        {
            has__pbn__serverSeed = true;
            __pbn__serverSeed = value;
        }
    }

    public bool serverSeedSpecified => has__pbn__serverSeed;

    public void ResetserverSeed()
    {
        has__pbn__serverSeed = false;
    }

    /// <summary>
    /// As in DBattleQuestInfo, levelId is always written, and each seed is written only when its
    /// value is nonzero.
    /// </summary>
    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(levelId);
        for (int i = 0; i < roundInfo.Count; i++)
        {
            // Field 2 with wire type 2: (2 << 3) | 2 = 18, one tag per round entry.
            writer.WriteTag(18);
            var itor = roundInfo[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        if (seed != 0)
        {
            writer.WriteTag(24);
            writer.WriteInt32(seed);
        }

        if (serverSeed != 0)
        {
            writer.WriteTag(32);
            writer.WriteInt32(serverSeed);
        }
    }

    /// <summary>
    /// Only levelId and roundInfo are reset; seed and serverSeed keep their earlier values when
    /// their tags are missing.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        levelId = 0;
        roundInfo.Clear();
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    levelId = reader.ReadInt32();
                    break;
                case 18:
                    {
                        DBattleRoundInfo o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DBattleRoundInfo();
                            o.Decode(msgr);
                        });
                        roundInfo.Add(o);
                        break;
                    }

                case 24:
                    seed = reader.ReadInt32();
                    break;
                case 32:
                    serverSeed = reader.ReadInt32();
                    break;

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}

/// <summary>
/// Carries a bool result that is always written, about twenty optional scalars, and five lists of
/// nested messages. Every scalar other than result is written only when nonzero or true. Fields 16
/// and above take two-byte tags, such as 128 for failReviveAmount.
/// </summary>
public class SCBattleValidateResult : MessageBase
{
    /// <summary>
    /// Returned as given. None of the D-prefixed classes in this file override MessageID.
    /// </summary>
    public override int MessageID => 1681;

    public bool result { get; set; }

    /// <summary>
    /// Assigning 0 marks errorCode as specified, but Encode skips zero, so the flag does not
    /// survive encoding and decoding.
    /// </summary>
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    public int errorCode
    {
        get { return __pbn__errorCode; }
        set
        {
            has__pbn__errorCode = true;
            __pbn__errorCode = value;
        }
    }

    public bool errorCodeSpecified => has__pbn__errorCode;

    public void ReseterrorCode()
    {
        has__pbn__errorCode = false;
    }

    /// <summary>
    /// Tri-state store: -1 means unset, 0 means false and 1 means true. The getter returns true
    /// only for 1, so unset reads as false, and validateResultSpecified is the only way to tell
    /// unset from an explicit false.
    /// </summary>
    private int __pbn__validateResult = -1;
    public bool validateResult
    {
        get { return __pbn__validateResult == 1; }
        // Any assignment, including false, moves the store off -1.
        set { __pbn__validateResult = value ? 1 : 0; }
    }

    public bool validateResultSpecified => __pbn__validateResult != -1;

    public void ResetvalidateResult()
    {
        __pbn__validateResult = -1;
    }

    /// <summary>
    /// Uses the same -1/0/1 scheme as validateResult.
    /// </summary>
    private int __pbn__win = -1;
    public bool win
    {
        get { return __pbn__win == 1; }
        set { __pbn__win = value ? 1 : 0; }
    }

    public bool winSpecified => __pbn__win != -1;

    public void Resetwin()
    {
        __pbn__win = -1;
    }

    public List<DItemInfo> useItems { get; set; } = new List<DItemInfo>();

    public List<DBattleDeadMonster> deadMonster { get; set; } = new List<DBattleDeadMonster>();

    private bool has__pbn__useTime;
    private int __pbn__useTime;
    public int useTime
    {
        get { return __pbn__useTime; }
        set
        {
            has__pbn__useTime = true;
            __pbn__useTime = value;
        }
    }

    public bool useTimeSpecified => has__pbn__useTime;

    public void ResetuseTime()
    {
        has__pbn__useTime = false;
    }

    private bool has__pbn__highestCombo;
    private int __pbn__highestCombo;
    public int highestCombo
    {
        get { return __pbn__highestCombo; }
        set
        {
            has__pbn__highestCombo = true;
            __pbn__highestCombo = value;
        }
    }

    public bool highestComboSpecified => has__pbn__highestCombo;

    public void ResethighestCombo()
    {
        has__pbn__highestCombo = false;
    }

    private bool has__pbn__enemyRemainHp;
    private int __pbn__enemyRemainHp;
    public int enemyRemainHp
    {
        get { return __pbn__enemyRemainHp; }
        set
        {
            has__pbn__enemyRemainHp = true;
            __pbn__enemyRemainHp = value;
        }
    }

    public bool enemyRemainHpSpecified => has__pbn__enemyRemainHp;

    public void ResetenemyRemainHp()
    {
        has__pbn__enemyRemainHp = false;
    }

    private bool has__pbn__enemyTotalHp;
    private int __pbn__enemyTotalHp;
    public int enemyTotalHp
    {
        get { return __pbn__enemyTotalHp; }
        set
        {
            has__pbn__enemyTotalHp = true;
            __pbn__enemyTotalHp = value;
        }
    }

    public bool enemyTotalHpSpecified => has__pbn__enemyTotalHp;

    public void ResetenemyTotalHp()
    {
        has__pbn__enemyTotalHp = false;
    }

    private bool has__pbn__heroTotalHp;
    private int __pbn__heroTotalHp;
    public int heroTotalHp
    {
        get { return __pbn__heroTotalHp; }
        set
        {
            has__pbn__heroTotalHp = true;
            __pbn__heroTotalHp = value;
        }
    }

    public bool heroTotalHpSpecified => has__pbn__heroTotalHp;

    public void ResetheroTotalHp()
    {
        has__pbn__heroTotalHp = false;
    }

    private bool has__pbn__heroRemainHp;
    private int __pbn__heroRemainHp;
    public int heroRemainHp
    {
        get { return __pbn__heroRemainHp; }
        set
        {
            has__pbn__heroRemainHp = true;
            __pbn__heroRemainHp = value;
        }
    }

    public bool heroRemainHpSpecified => has__pbn__heroRemainHp;

    public void ResetheroRemainHp()
    {
        has__pbn__heroRemainHp = false;
    }

    /// <summary>
    /// Entries are DBattleEnemyHero, each with a pos and an optional remainHp, written as field 13
    /// (tag 106).
    /// </summary>
    public List<DBattleEnemyHero> hpRemains { get; set; } = new List<DBattleEnemyHero>();

    private bool has__pbn__damage;
    private int __pbn__damage;
    public int damage
    {
        get { return __pbn__damage; }
        set
        {
            has__pbn__damage = true;
            __pbn__damage = value;
        }
    }

    public bool damageSpecified => has__pbn__damage;

    public void Resetdamage()
    {
        has__pbn__damage = false;
    }

    private bool has__pbn__useHarpoonNum;
    private int __pbn__useHarpoonNum;
    public int useHarpoonNum
    {
        get { return __pbn__useHarpoonNum; }
        set
        {
            has__pbn__useHarpoonNum = true;
            __pbn__useHarpoonNum = value;
        }
    }

    public bool useHarpoonNumSpecified => has__pbn__useHarpoonNum;

    public void ResetuseHarpoonNum()
    {
        has__pbn__useHarpoonNum = false;
    }

    private bool has__pbn__failReviveAmount;
    private int __pbn__failReviveAmount;
    public int failReviveAmount
    {
        get { return __pbn__failReviveAmount; }
        set
        {
            has__pbn__failReviveAmount = true;
            __pbn__failReviveAmount = value;
        }
    }

    public bool failReviveAmountSpecified => has__pbn__failReviveAmount;

    public void ResetfailReviveAmount()
    {
        has__pbn__failReviveAmount = false;
    }

    private bool has__pbn__clientUseTime;
    private int __pbn__clientUseTime;
    public int clientUseTime
    {
        get { return __pbn__clientUseTime; }
        set
        {
            has__pbn__clientUseTime = true;
            __pbn__clientUseTime = value;
        }
    }

    public bool clientUseTimeSpecified => has__pbn__clientUseTime;

    public void ResetclientUseTime()
    {
        has__pbn__clientUseTime = false;
    }

    public List<DBattleResultLog> battleLog { get; set; } = new List<DBattleResultLog>();

    private bool has__pbn__failReason;
    private int __pbn__failReason;
    public int failReason
    {
        get { return __pbn__failReason; }
        set
        {
            has__pbn__failReason = true;
            __pbn__failReason = value;
        }
    }

    public bool failReasonSpecified => has__pbn__failReason;

    public void ResetfailReason()
    {
        has__pbn__failReason = false;
    }

    private bool has__pbn__round;
    private int __pbn__round;
    public int round
    {
        get { return __pbn__round; }
        set
        {
            has__pbn__round = true;
            __pbn__round = value;
        }
    }

    public bool roundSpecified => has__pbn__round;

    public void Resetround()
    {
        has__pbn__round = false;
    }

    private bool has__pbn__maxRound;
    private int __pbn__maxRound;
    public int maxRound
    {
        get { return __pbn__maxRound; }
        set
        {
            has__pbn__maxRound = true;
            __pbn__maxRound = value;
        }
    }

    public bool maxRoundSpecified => has__pbn__maxRound;

    public void ResetmaxRound()
    {
        has__pbn__maxRound = false;
    }

    public List<DHeroBreakTaskInfo> breakTasks { get; set; } = new List<DHeroBreakTaskInfo>();

    /// <summary>
    /// Fields go out in number order from 1 to 22. A false validateResult or win is not written, so
    /// a fresh decoder leaves its store at -1 and reports it as unspecified rather than as an
    /// explicit false.
    /// </summary>
    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteBool(result);
        if (errorCode != 0)
        {
            writer.WriteTag(16);
            writer.WriteInt32(errorCode);
        }

        if (validateResult)
        {
            writer.WriteTag(24);
            writer.WriteBool(validateResult);
        }

        if (win)
        {
            writer.WriteTag(32);
            writer.WriteBool(win);
        }

        // Each list element gets its own tag and nested message, so an empty list writes nothing
        // at all.
        for (int i = 0; i < useItems.Count; i++)
        {
            writer.WriteTag(42);
            var itor = useItems[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        for (int i = 0; i < deadMonster.Count; i++)
        {
            writer.WriteTag(50);
            var itor = deadMonster[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        if (useTime != 0)
        {
            writer.WriteTag(56);
            writer.WriteInt32(useTime);
        }

        if (highestCombo != 0)
        {
            writer.WriteTag(64);
            writer.WriteInt32(highestCombo);
        }

        if (enemyRemainHp != 0)
        {
            writer.WriteTag(72);
            writer.WriteInt32(enemyRemainHp);
        }

        if (enemyTotalHp != 0)
        {
            writer.WriteTag(80);
            writer.WriteInt32(enemyTotalHp);
        }

        if (heroTotalHp != 0)
        {
            writer.WriteTag(88);
            writer.WriteInt32(heroTotalHp);
        }

        if (heroRemainHp != 0)
        {
            writer.WriteTag(96);
            writer.WriteInt32(heroRemainHp);
        }

        for (int i = 0; i < hpRemains.Count; i++)
        {
            writer.WriteTag(106);
            var itor = hpRemains[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        if (damage != 0)
        {
            writer.WriteTag(112);
            writer.WriteInt32(damage);
        }

        if (useHarpoonNum != 0)
        {
            writer.WriteTag(120);
            writer.WriteInt32(useHarpoonNum);
        }

        if (failReviveAmount != 0)
        {
            // Tag 128 is (16 << 3) | 0, the first value here that needs two varint bytes. WriteTag
            // and ReadTag handle the longer tag with no change to this code.
            writer.WriteTag(128);
            writer.WriteInt32(failReviveAmount);
        }

        if (clientUseTime != 0)
        {
            writer.WriteTag(136);
            writer.WriteInt32(clientUseTime);
        }

        for (int i = 0; i < battleLog.Count; i++)
        {
            // 146 is (18 << 3) | 2. Later, breakTasks uses 178, which is (22 << 3) | 2.
            writer.WriteTag(146);
            var itor = battleLog[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }

        if (failReason != 0)
        {
            writer.WriteTag(152);
            writer.WriteInt32(failReason);
        }

        if (round != 0)
        {
            writer.WriteTag(160);
            writer.WriteInt32(round);
        }

        if (maxRound != 0)
        {
            writer.WriteTag(168);
            writer.WriteInt32(maxRound);
        }

        for (int i = 0; i < breakTasks.Count; i++)
        {
            writer.WriteTag(178);
            var itor = breakTasks[i];
            writer.WriteMessage((msrw) =>
            {
                if (itor != null)
                {
                    itor.Encode(msrw);
                }
            });
        }
    }

    /// <summary>
    /// Only result and the five lists are reset. Every optional scalar, including the tri-state
    /// validateResult and win, keeps its earlier value when its tag is absent.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        result = false;
        useItems.Clear();
        deadMonster.Clear();
        hpRemains.Clear();
        battleLog.Clear();
        breakTasks.Clear();
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    result = reader.ReadBool();
                    break;
                case 16:
                    errorCode = reader.ReadInt32();
                    break;
                case 24:
                    // Reading false still moves the store from -1 to 0, so validateResultSpecified
                    // becomes true, although Encode never emits a false.
                    validateResult = reader.ReadBool();
                    break;
                case 32:
                    win = reader.ReadBool();
                    break;
                case 42:
                    {
                        DItemInfo o = null;
                        // As in the other list cases, o is set only inside the callback, and its
                        // value after ReadMessage is what gets appended.
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DItemInfo();
                            o.Decode(msgr);
                        });
                        useItems.Add(o);
                        break;
                    }

                case 50:
                    {
                        DBattleDeadMonster o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DBattleDeadMonster();
                            o.Decode(msgr);
                        });
                        deadMonster.Add(o);
                        break;
                    }

                case 56:
                    useTime = reader.ReadInt32();
                    break;
                case 64:
                    highestCombo = reader.ReadInt32();
                    break;
                case 72:
                    enemyRemainHp = reader.ReadInt32();
                    break;
                case 80:
                    enemyTotalHp = reader.ReadInt32();
                    break;
                case 88:
                    heroTotalHp = reader.ReadInt32();
                    break;
                case 96:
                    heroRemainHp = reader.ReadInt32();
                    break;
                case 106:
                    {
                        DBattleEnemyHero o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DBattleEnemyHero();
                            o.Decode(msgr);
                        });
                        hpRemains.Add(o);
                        break;
                    }

                case 112:
                    damage = reader.ReadInt32();
                    break;
                case 120:
                    useHarpoonNum = reader.ReadInt32();
                    break;
                case 128:
                    failReviveAmount = reader.ReadInt32();
                    break;
                case 136:
                    clientUseTime = reader.ReadInt32();
                    break;
                case 146:
                    {
                        DBattleResultLog o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DBattleResultLog();
                            o.Decode(msgr);
                        });
                        battleLog.Add(o);
                        break;
                    }

                case 152:
                    failReason = reader.ReadInt32();
                    break;
                case 160:
                    round = reader.ReadInt32();
                    break;
                case 168:
                    maxRound = reader.ReadInt32();
                    break;
                case 178:
                    {
                        DHeroBreakTaskInfo o = null;
                        reader.ReadMessage((msgr) =>
                        {
                            o = new DHeroBreakTaskInfo();
                            o.Decode(msgr);
                        });
                        breakTasks.Add(o);
                        break;
                    }

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}

/// <summary>
/// Used for SCBattleValidateResult.deadMonster. sn is field 1 and always written; amount is field 2
/// and written only when nonzero.
/// </summary>
public class DBattleDeadMonster : MessageBase
{
    public int sn { get; set; }

    private bool has__pbn__amount;
    private int __pbn__amount;
    public int amount
    {
        get { return __pbn__amount; }
        set
        {
            has__pbn__amount = true;
            __pbn__amount = value;
        }
    }

    public bool amountSpecified => has__pbn__amount;

    public void Resetamount()
    {
        has__pbn__amount = false;
    }

    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(sn);
        if (amount != 0)
        {
            writer.WriteTag(16);
            writer.WriteInt32(amount);
        }
    }

    /// <summary>
    /// Only sn is reset. SCBattleValidateResult.Decode builds a new instance for each entry, so a
    /// stale amount can remain only when Decode is called on a reused object.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        sn = 0;
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    sn = reader.ReadInt32();
                    break;
                case 16:
                    amount = reader.ReadInt32();
                    break;

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}

/// <summary>
/// Used for SCBattleValidateResult.hpRemains. pos is always written, even as 0, and remainHp only
/// when nonzero; a hero with remainHp set to 0 decodes with remainHpSpecified false.
/// </summary>
public class DBattleEnemyHero : MessageBase
{
    public int pos { get; set; }

    private bool has__pbn__remainHp;
    private int __pbn__remainHp;
    public int remainHp
    {
        get { return __pbn__remainHp; }
        set
        {
            has__pbn__remainHp = true;
            __pbn__remainHp = value;
        }
    }

    public bool remainHpSpecified => has__pbn__remainHp;

    public void ResetremainHp()
    {
        has__pbn__remainHp = false;
    }

    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(pos);
        if (remainHp != 0)
        {
            writer.WriteTag(16);
            writer.WriteInt32(remainHp);
        }
    }

    /// <summary>
    /// Only pos is reset; remainHp keeps an earlier value when tag 16 is absent.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        pos = 0;
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    pos = reader.ReadInt32();
                    break;
                case 16:
                    remainHp = reader.ReadInt32();
                    break;

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}


/// <summary>
/// battleType, token and battleLog are always written, and enemySkillRate only when nonzero.
/// </summary>
public class CSBattleLogMsg : MessageBase
{
    public override int MessageID => 1683;
    public int battleType { get; set; }

    public string token { get; set; }

    public string battleLog { get; set; }

    /// <summary>
    /// A double, so its tag uses wire type 1 (fixed 64 bits): 33 is (4 &lt;&lt; 3) | 1, and the
    /// value always takes eight bytes.
    /// </summary>
    private bool has__pbn__enemySkillRate;
    private double __pbn__enemySkillRate;
    public double enemySkillRate
    {
        get { return __pbn__enemySkillRate; }
        set
        {
            has__pbn__enemySkillRate = true;
            __pbn__enemySkillRate = value;
        }
    }

    public bool enemySkillRateSpecified => has__pbn__enemySkillRate;

    public void ResetenemySkillRate()
    {
        has__pbn__enemySkillRate = false;
    }

    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(battleType);
        writer.WriteTag(18);
        // A null string is sent as an empty one, so the receiver cannot tell null from empty.
        writer.WriteString(token ?? "");
        writer.WriteTag(26);
        writer.WriteString(battleLog ?? "");
        // -0.0 compares equal to 0 and is skipped. NaN compares unequal to 0 and is written.
        if (enemySkillRate != 0)
        {
            writer.WriteTag(33);
            writer.WriteDouble(enemySkillRate);
        }
    }

    /// <summary>
    /// Strings are reset to "" rather than null. enemySkillRate is not reset and keeps its old
    /// value when tag 33 is absent.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        battleType = 0;
        token = "";
        battleLog = "";
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    battleType = reader.ReadInt32();
                    break;
                case 18:
                    token = reader.ReadString();
                    break;
                case 26:
                    battleLog = reader.ReadString();
                    break;
                case 33:
                    enemySkillRate = reader.ReadDouble();
                    break;

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}

/// <summary>
/// Shares several names with CSBattleLogMsg, but under other field numbers. token is field 4 (tag
/// 34) here against field 2 there, enemySkillRate is field 5 (tag 41) against 4, and battleLog is
/// field 6 (tag 50) against 3.
/// </summary>
public class CSBattleReport : MessageBase
{
    public override int MessageID => 1684;
    public int reportType { get; set; }

    /// <summary>
    /// The getter turns a null store into "", so callers never see null. Encode writes message only
    /// when it is non-empty, so assigning "" sets messageSpecified but nothing goes on the wire.
    /// </summary>
    private bool has__pbn__message;
    private string __pbn__message;
    public string message
    {
        get { return __pbn__message ?? ""; }
        set
        {
            has__pbn__message = true;
            __pbn__message = value;
        }
    }

    public bool messageSpecified => has__pbn__message;

    public void Resetmessage()
    {
        has__pbn__message = false;
    }

    public int battleType { get; set; }

    public string token { get; set; }

    private bool has__pbn__enemySkillRate;
    private double __pbn__enemySkillRate;
    public double enemySkillRate
    {
        get { return __pbn__enemySkillRate; }
        set
        {
            has__pbn__enemySkillRate = true;
            __pbn__enemySkillRate = value;
        }
    }

    public bool enemySkillRateSpecified => has__pbn__enemySkillRate;

    public void ResetenemySkillRate()
    {
        has__pbn__enemySkillRate = false;
    }

    public string battleLog { get; set; }

    public int levelId { get; set; }

    public override void Encode(CodedOutputStream writer)
    {
        writer.WriteTag(8);
        writer.WriteInt32(reportType);
        // The getter already maps null to "", so this one comparison skips both a null and an
        // empty message.
        if (message != "")
        {
            writer.WriteTag(18);
            writer.WriteString(message ?? "");
        }

        // battleType, token, battleLog and levelId are written even when zero or empty, which
        // keeps their tags present for the receiver.
        writer.WriteTag(24);
        writer.WriteInt32(battleType);
        writer.WriteTag(34);
        writer.WriteString(token ?? "");
        if (enemySkillRate != 0)
        {
            writer.WriteTag(41);
            writer.WriteDouble(enemySkillRate);
        }

        writer.WriteTag(50);
        writer.WriteString(battleLog ?? "");
        writer.WriteTag(56);
        writer.WriteInt32(levelId);
    }

    /// <summary>
    /// message and enemySkillRate are the only fields not reset. Without tag 18 in the input,
    /// message and messageSpecified keep what they held before.
    /// </summary>
    public override void Decode(CodedInputStream reader)
    {
        reportType = 0;
        battleType = 0;
        token = "";
        battleLog = "";
        levelId = 0;
        uint tag;
        while ((tag = reader.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    reportType = reader.ReadInt32();
                    break;
                case 18:
                    message = reader.ReadString();
                    break;
                case 24:
                    battleType = reader.ReadInt32();
                    break;
                case 34:
                    token = reader.ReadString();
                    break;
                case 41:
                    enemySkillRate = reader.ReadDouble();
                    break;
                case 50:
                    battleLog = reader.ReadString();
                    break;
                case 56:
                    levelId = reader.ReadInt32();
                    break;

                default:
                    reader.SkipLastField();
                    break;
            }
        }
    }
}
}
