/*
 * Nested record of player statistics and ad and reward counters; it does not override MessageID
 * and is carried as field 1 of SCHumanRecordInit and SCHumanRecordUpdate. Most scalars pair a
 * backing value with a has-flag set by the setter, two bools use -1/0/1 tri-state ints, and three
 * lists hold ints and nested DBuyAvatar and DAvatarEffect messages. Encode walks fields 1 to 22 in
 * order, dropping zero scalars and false bools but always emitting the packed guideRecords field.
 * Decode dispatches on each tag and clears the three lists first, while scalars keep any value the
 * input does not contain.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
public class DHumanRecord : MessageBase
{

    /// <summary>
    /// The Specified flag only records that the setter ran, including from Decode. Encode ignores
    /// the flag and tests the value against 0, so a value set to 0 is specified locally but never
    /// sent. The same pattern repeats for each int and long field below.
    /// </summary>
    private bool has__pbn__normalMissionId;
    private int __pbn__normalMissionId;
public int normalMissionId {
get{return __pbn__normalMissionId;}
set{has__pbn__normalMissionId = true;
__pbn__normalMissionId=value;}
}
public bool normalMissionIdSpecified {
get{return has__pbn__normalMissionId;}
}
public void ResetnormalMissionId(){
has__pbn__normalMissionId = false;
}
    /// <summary>
    /// hardMissionId is field 2, tag 16 (2 &lt;&lt; 3 | 0), written only when nonzero.
    /// </summary>
    private bool has__pbn__hardMissionId;
    private int __pbn__hardMissionId;
public int hardMissionId {
get{return __pbn__hardMissionId;}
set{has__pbn__hardMissionId = true;
__pbn__hardMissionId=value;}
}
public bool hardMissionIdSpecified {
get{return has__pbn__hardMissionId;}
}
public void ResethardMissionId(){
has__pbn__hardMissionId = false;
}
    private bool has__pbn__highestTrophies;
    private int __pbn__highestTrophies;
public int highestTrophies {
get{return __pbn__highestTrophies;}
set{has__pbn__highestTrophies = true;
__pbn__highestTrophies=value;}
}
public bool highestTrophiesSpecified {
get{return has__pbn__highestTrophies;}
}
public void ResethighestTrophies(){
has__pbn__highestTrophies = false;
}
    private bool has__pbn__mostPowerfulHero;
    private int __pbn__mostPowerfulHero;
public int mostPowerfulHero {
get{return __pbn__mostPowerfulHero;}
set{has__pbn__mostPowerfulHero = true;
__pbn__mostPowerfulHero=value;}
}
public bool mostPowerfulHeroSpecified {
get{return has__pbn__mostPowerfulHero;}
}
public void ResetmostPowerfulHero(){
has__pbn__mostPowerfulHero = false;
}
    private bool has__pbn__highestCombo;
    private int __pbn__highestCombo;
public int highestCombo {
get{return __pbn__highestCombo;}
set{has__pbn__highestCombo = true;
__pbn__highestCombo=value;}
}
public bool highestComboSpecified {
get{return has__pbn__highestCombo;}
}
public void ResethighestCombo(){
has__pbn__highestCombo = false;
}
    /// <summary>
    /// raidWins, field 6, follows the same has-flag pattern; its tag is 48 = 6 &lt;&lt; 3.
    /// </summary>
    private bool has__pbn__raidWins;
    private int __pbn__raidWins;
public int raidWins {
get{return __pbn__raidWins;}
set{has__pbn__raidWins = true;
__pbn__raidWins=value;}
}
public bool raidWinsSpecified {
get{return has__pbn__raidWins;}
}
public void ResetraidWins(){
has__pbn__raidWins = false;
}
    private bool has__pbn__titansDefeated;
    private int __pbn__titansDefeated;
public int titansDefeated {
get{return __pbn__titansDefeated;}
set{has__pbn__titansDefeated = true;
__pbn__titansDefeated=value;}
}
public bool titansDefeatedSpecified {
get{return has__pbn__titansDefeated;}
}
public void ResettitansDefeated(){
has__pbn__titansDefeated = false;
}
    private bool has__pbn__strongestTitansDefeated;
    private int __pbn__strongestTitansDefeated;
public int strongestTitansDefeated {
get{return __pbn__strongestTitansDefeated;}
set{has__pbn__strongestTitansDefeated = true;
__pbn__strongestTitansDefeated=value;}
}
public bool strongestTitansDefeatedSpecified {
get{return has__pbn__strongestTitansDefeated;}
}
public void ResetstrongestTitansDefeated(){
has__pbn__strongestTitansDefeated = false;
}
    private bool has__pbn__highestTitanDamage;
    private int __pbn__highestTitanDamage;
public int highestTitanDamage {
get{return __pbn__highestTitanDamage;}
set{has__pbn__highestTitanDamage = true;
__pbn__highestTitanDamage=value;}
}
public bool highestTitanDamageSpecified {
get{return has__pbn__highestTitanDamage;}
}
public void ResethighestTitanDamage(){
has__pbn__highestTitanDamage = false;
}
    private bool has__pbn__finishingTitanStrikes;
    private int __pbn__finishingTitanStrikes;
public int finishingTitanStrikes {
get{return __pbn__finishingTitanStrikes;}
set{has__pbn__finishingTitanStrikes = true;
__pbn__finishingTitanStrikes=value;}
}
public bool finishingTitanStrikesSpecified {
get{return has__pbn__finishingTitanStrikes;}
}
public void ResetfinishingTitanStrikes(){
has__pbn__finishingTitanStrikes = false;
}
    private bool has__pbn__longestRaidWinStreak;
    private int __pbn__longestRaidWinStreak;
public int longestRaidWinStreak {
get{return __pbn__longestRaidWinStreak;}
set{has__pbn__longestRaidWinStreak = true;
__pbn__longestRaidWinStreak=value;}
}
public bool longestRaidWinStreakSpecified {
get{return has__pbn__longestRaidWinStreak;}
}
public void ResetlongestRaidWinStreak(){
has__pbn__longestRaidWinStreak = false;
}
/// <summary>
/// guideRecords is field 12. Encode always writes it in packed form (tag 98), while Decode accepts
/// both the packed and unpacked encodings.
/// </summary>
public List<int> guideRecords {
get;set;
} = new List<int>();
/// <summary>
/// facebookReward reads its tri-state int as true only when the stored value is 1, so both unset
/// (-1) and false (0) read as false.
/// </summary>
public bool facebookReward {
get{return __pbn__facebookReward == 1;}
set{__pbn__facebookReward = value ? 1 : 0;}
}
public bool facebookRewardSpecified {
get{return !(__pbn__facebookReward == -1);}
}
public void ResetfacebookReward()
{
__pbn__facebookReward = -1;
}
    /// <summary>
    /// lastVideoAdverTime is the one long scalar, field 14, read and written as int64 rather than
    /// int32.
    /// </summary>
    private bool has__pbn__lastVideoAdverTime;
    private long __pbn__lastVideoAdverTime;
public long lastVideoAdverTime {
get{return __pbn__lastVideoAdverTime;}
set{has__pbn__lastVideoAdverTime = true;
__pbn__lastVideoAdverTime=value;}
}
public bool lastVideoAdverTimeSpecified {
get{return has__pbn__lastVideoAdverTime;}
}
public void ResetlastVideoAdverTime(){
has__pbn__lastVideoAdverTime = false;
}
/// <summary>
/// Entries are encoded as one nested message per element under field 15, and the list is cleared at
/// the start of Decode.
/// </summary>
public List<DBuyAvatar> buyAvatar {
get;set;
} = new List<DBuyAvatar>();
    private bool has__pbn__videoAdverBoxIndex;
    private int __pbn__videoAdverBoxIndex;
public int videoAdverBoxIndex {
get{return __pbn__videoAdverBoxIndex;}
set{has__pbn__videoAdverBoxIndex = true;
__pbn__videoAdverBoxIndex=value;}
}
public bool videoAdverBoxIndexSpecified {
get{return has__pbn__videoAdverBoxIndex;}
}
public void ResetvideoAdverBoxIndex(){
has__pbn__videoAdverBoxIndex = false;
}
    private bool has__pbn__videoAdverBoxDay;
    private int __pbn__videoAdverBoxDay;
public int videoAdverBoxDay {
get{return __pbn__videoAdverBoxDay;}
set{has__pbn__videoAdverBoxDay = true;
__pbn__videoAdverBoxDay=value;}
}
public bool videoAdverBoxDaySpecified {
get{return has__pbn__videoAdverBoxDay;}
}
public void ResetvideoAdverBoxDay(){
has__pbn__videoAdverBoxDay = false;
}
/// <summary>
/// Uses the same tri-state scheme as facebookReward, backed by __pbn__finishOfflineGuide, and is
/// sent as field 18 only when true.
/// </summary>
public bool finishOfflineGuide {
get{return __pbn__finishOfflineGuide == 1;}
set{__pbn__finishOfflineGuide = value ? 1 : 0;}
}
public bool finishOfflineGuideSpecified {
get{return !(__pbn__finishOfflineGuide == -1);}
}
public void ResetfinishOfflineGuide()
{
__pbn__finishOfflineGuide = -1;
}
    /// <summary>
    /// Fields 19 to 21 (tags 152, 160 and 168) use the same has-flag pattern. A value of 0 is never
    /// sent, so the receiver sees these fields as unspecified.
    /// </summary>
    private bool has__pbn__rewardVideoDailyLimit;
    private int __pbn__rewardVideoDailyLimit;
public int rewardVideoDailyLimit {
get{return __pbn__rewardVideoDailyLimit;}
set{has__pbn__rewardVideoDailyLimit = true;
__pbn__rewardVideoDailyLimit=value;}
}
public bool rewardVideoDailyLimitSpecified {
get{return has__pbn__rewardVideoDailyLimit;}
}
public void ResetrewardVideoDailyLimit(){
has__pbn__rewardVideoDailyLimit = false;
}
    private bool has__pbn__rewardVideoIntervalTime;
    private int __pbn__rewardVideoIntervalTime;
public int rewardVideoIntervalTime {
get{return __pbn__rewardVideoIntervalTime;}
set{has__pbn__rewardVideoIntervalTime = true;
__pbn__rewardVideoIntervalTime=value;}
}
public bool rewardVideoIntervalTimeSpecified {
get{return has__pbn__rewardVideoIntervalTime;}
}
public void ResetrewardVideoIntervalTime(){
has__pbn__rewardVideoIntervalTime = false;
}
    private bool has__pbn__rewardVideoNumDay;
    private int __pbn__rewardVideoNumDay;
public int rewardVideoNumDay {
get{return __pbn__rewardVideoNumDay;}
set{has__pbn__rewardVideoNumDay = true;
__pbn__rewardVideoNumDay=value;}
}
public bool rewardVideoNumDaySpecified {
get{return has__pbn__rewardVideoNumDay;}
}
public void ResetrewardVideoNumDay(){
has__pbn__rewardVideoNumDay = false;
}
/// <summary>
/// Field 22, tag 178 (22 &lt;&lt; 3 | 2), carries one nested DAvatarEffect per element.
/// </summary>
public List<DAvatarEffect> avatarEffects {
get;set;
} = new List<DAvatarEffect>();
/// <summary>
/// Fields are written in ascending field-number order. Each int field uses wire type 0, so its tag
/// is the field number times 8; for example, highestTrophies is field 3 and gets tag 24.
/// </summary>
public override void Encode(CodedOutputStream writer)
{

// A zero value is omitted, which matches the protobuf default of 0 for int32, so the decoder sees
// no tag and leaves normalMissionId and its flag untouched.
if(normalMissionId != 0) {
    writer.WriteTag(8);
    writer.WriteInt32(normalMissionId);
}
if(hardMissionId != 0) {
    writer.WriteTag(16);
    writer.WriteInt32(hardMissionId);
}
if(highestTrophies != 0) {
    writer.WriteTag(24);
    writer.WriteInt32(highestTrophies);
}
if(mostPowerfulHero != 0) {
    writer.WriteTag(32);
    writer.WriteInt32(mostPowerfulHero);
}
if(highestCombo != 0) {
    writer.WriteTag(40);
    writer.WriteInt32(highestCombo);
}
if(raidWins != 0) {
    writer.WriteTag(48);
    writer.WriteInt32(raidWins);
}
if(titansDefeated != 0) {
    writer.WriteTag(56);
    writer.WriteInt32(titansDefeated);
}
if(strongestTitansDefeated != 0) {
    writer.WriteTag(64);
    writer.WriteInt32(strongestTitansDefeated);
}
if(highestTitanDamage != 0) {
    writer.WriteTag(72);
    writer.WriteInt32(highestTitanDamage);
}
if(finishingTitanStrikes != 0) {
    writer.WriteTag(80);
    writer.WriteInt32(finishingTitanStrikes);
}
// longestRaidWinStreak is field 11, the last of the leading int fields (88 = 11 << 3).
if(longestRaidWinStreak != 0) {
    writer.WriteTag(88);
    writer.WriteInt32(longestRaidWinStreak);
}
            // Tag 98 is field 12 with wire type 2. WriteRepeated gets a callback that writes every
            // guideRecords value as an int32, and the tag is written even when the list is empty.
            writer.WriteTag(98);
            writer.WriteRepeated(
                listw =>
                {
                    for (int itori = 0; itori < guideRecords.Count; itori++)
                    {
                        var itor = guideRecords[itori];
                        listw.WriteInt32(itor);
                    }
                });
            // Only true is written; a false or unset facebookReward is left out of the output.
            if (facebookReward) {
                writer.WriteTag(104);
                writer.WriteBool(facebookReward);
            }
// Tag 112 is field 14, varint; the long is written as int64 only when nonzero.
if(lastVideoAdverTime != 0) {
    writer.WriteTag(112);
    writer.WriteInt64(lastVideoAdverTime);
}
            // Each element gets its own tag 122 (field 15, length-delimited) followed by a nested
            // message. A null entry still emits the tag, and the callback writes nothing inside
            // it.
            for (int itori = 0; itori < buyAvatar.Count; itori++) {
                writer.WriteTag(122); 
                var itor = buyAvatar[itori];
                 writer.WriteMessage(msrw =>
                {
                    if (itor != null) {
                        itor.Encode(msrw);
                    }
                }
                 );
            }
// From field 16 on, tags exceed 127, so the tag varint takes two bytes: 16 << 3 = 128.
if(videoAdverBoxIndex != 0) {
    writer.WriteTag(128);
    writer.WriteInt32(videoAdverBoxIndex);
}
if(videoAdverBoxDay != 0) {
    writer.WriteTag(136);
    writer.WriteInt32(videoAdverBoxDay);
}
            // finishOfflineGuide is field 18 (144 = 18 << 3) and is written only when true.
            if (finishOfflineGuide) {
                writer.WriteTag(144);
                writer.WriteBool(finishOfflineGuide);
            }
if(rewardVideoDailyLimit != 0) {
    writer.WriteTag(152);
    writer.WriteInt32(rewardVideoDailyLimit);
}
if(rewardVideoIntervalTime != 0) {
    writer.WriteTag(160);
    writer.WriteInt32(rewardVideoIntervalTime);
}
if(rewardVideoNumDay != 0) {
    writer.WriteTag(168);
    writer.WriteInt32(rewardVideoNumDay);
}
            // Follows the same per-element pattern as buyAvatar, using tag 178 for field 22.
            for (int itori = 0; itori < avatarEffects.Count; itori++) {
                writer.WriteTag(178); 
                var itor = avatarEffects[itori];
                 writer.WriteMessage(msrw =>
                {
                    if (itor != null) {
                        itor.Encode(msrw);
                    }
                }
                 );
            }
}
/// <summary>
/// Lists are emptied before reading so repeated fields do not accumulate across Decode calls.
/// Scalar and bool fields are not reset and keep their prior values when absent from the input.
/// </summary>
public override void Decode(CodedInputStream reader)
{
guideRecords.Clear();
buyAvatar.Clear();
avatarEffects.Clear();
            uint tag;
            // ReadTag returning 0 marks the end of input. Every recognized case continues the
            // loop, so SkipLastField runs only for tags not listed.
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 8:
                        {
                            // Assigning through the property also sets normalMissionIdSpecified;
                            // the same holds for each scalar case below.
                            normalMissionId = reader.ReadInt32();
                            continue;
                        }
                        case 16:
                        {
                            hardMissionId = reader.ReadInt32();
                            continue;
                        }
                        case 24:
                        {
                            highestTrophies = reader.ReadInt32();
                            continue;
                        }
                        case 32:
                        {
                            mostPowerfulHero = reader.ReadInt32();
                            continue;
                        }
                        case 40:
                        {
                            highestCombo = reader.ReadInt32();
                            continue;
                        }
                        case 48:
                        {
                            raidWins = reader.ReadInt32();
                            continue;
                        }
                        case 56:
                        {
                            titansDefeated = reader.ReadInt32();
                            continue;
                        }
                        case 64:
                        {
                            strongestTitansDefeated = reader.ReadInt32();
                            continue;
                        }
                        case 72:
                        {
                            highestTitanDamage = reader.ReadInt32();
                            continue;
                        }
                        case 80:
                        {
                            finishingTitanStrikes = reader.ReadInt32();
                            continue;
                        }
                        case 88:
                        {
                            longestRaidWinStreak = reader.ReadInt32();
                            continue;
                        }
                        // Tag 96 is field 12 with the varint wire type, the unpacked form in which
                        // each element carries its own tag. ReadRepeatedUnPacked is given 96 and a
                        // callback that appends each value to guideRecords.
                        case 96:
                        {
                                reader.ReadRepeatedUnPacked(96, (listr) =>
                                {
                                    int itor =listr.ReadInt32();
                                    guideRecords.Add(itor);
                                }
                            );
                            continue;
                        }
                        // Tag 98 is the packed form of the same field. Values are appended, so
                        // packed and unpacked runs in one input combine into a single list.
                        case 98:
                        {
                                reader.ReadRepeated(
                                    (listr) =>
                                    {
                                        int itor =listr.ReadInt32();
                                        guideRecords.Add(itor);
                                    }
                                    );
                            continue;
                        }
                        case 104:
                        {
                            // ReadBool stores 1 or 0 in the tri-state, which makes
                            // facebookRewardSpecified true.
                            facebookReward = reader.ReadBool();
                            continue;
                        }
                        case 112:
                        {
                            lastVideoAdverTime = reader.ReadInt64();
                            continue;
                        }
                        // itor starts null and is only assigned inside the ReadMessage callback,
                        // which builds a fresh DBuyAvatar and decodes the nested bytes into it
                        // before it is added.
                        case 122:
                        {
                            DBuyAvatar itor = null; 
                            reader.ReadMessage((msgr) =>{
                                itor = new DBuyAvatar();
                                itor.Decode(msgr);
                                });
                            // The add runs after ReadMessage returns, so the list order follows
                            // the order of the tag 122 entries in the input.
                            buyAvatar.Add(itor);
                            continue;
                        }
                        case 128:
                        {
                            videoAdverBoxIndex = reader.ReadInt32();
                            continue;
                        }
                        case 136:
                        {
                            videoAdverBoxDay = reader.ReadInt32();
                            continue;
                        }
                        case 144:
                        {
                            finishOfflineGuide = reader.ReadBool();
                            continue;
                        }
                        case 152:
                        {
                            rewardVideoDailyLimit = reader.ReadInt32();
                            continue;
                        }
                        case 160:
                        {
                            rewardVideoIntervalTime = reader.ReadInt32();
                            continue;
                        }
                        case 168:
                        {
                            rewardVideoNumDay = reader.ReadInt32();
                            continue;
                        }
                        // Field 22 mirrors the buyAvatar case but decodes into a new
                        // DAvatarEffect.
                        case 178:
                        {
                            DAvatarEffect itor = null; 
                            reader.ReadMessage((msgr) =>{
                                itor = new DAvatarEffect();
                                itor.Decode(msgr);
                                });
                            avatarEffects.Add(itor);
                            continue;
                        }
                }

                // Unknown fields are skipped rather than rejected, so input with extra fields
                // still decodes.
                reader.SkipLastField();
            }
    }
    /// <summary>
    /// Both bool tri-states start at -1, so facebookRewardSpecified and finishOfflineGuideSpecified
    /// are false on a new instance.
    /// </summary>
    private int __pbn__facebookReward = -1;
    private int __pbn__finishOfflineGuide = -1;
}
}
