/*
 * Describes one summon class as a protobuf message with eighteen fields. The string summonClass
 * (field 1) and the bool canFree (field 2) are always encoded. optionInfoList (field 10) is a
 * repeated list of nested DSummonOptionalInfo entries. The other fifteen fields are optional
 * numbers, each backed by a private value plus a has-flag. SCSummonInfoNew in this document
 * carries a list of these objects and encodes and decodes each one through the Encode and Decode
 * here.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    public class DSummonClassInfo : MessageBase
    {
        /// <summary>
        /// Each has__pbn__ flag pairs with the value field declared after it. The matching property
        /// setter sets it, the Specified property reads it, and the Reset method clears it. Encode
        /// never reads any of these flags.
        /// </summary>
        bool has__pbn__nextFreeSummonTime;
        long __pbn__nextFreeSummonTime;
        bool has__pbn__leftFreeTimes;
        int __pbn__leftFreeTimes;
        bool has__pbn__leftTime;
        long __pbn__leftTime;
        bool has__pbn__signBoxTimes;
        int __pbn__signBoxTimes;
        bool has__pbn__epicBoxCdTime;
        long __pbn__epicBoxCdTime;
        bool has__pbn__leftAtlasBoxs;
        int __pbn__leftAtlasBoxs;
        bool has__pbn__leftLemuriaBoxs;
        int __pbn__leftLemuriaBoxs;
        bool has__pbn__leftDragoniaBoxs;
        int __pbn__leftDragoniaBoxs;
        bool has__pbn__leftDreamBoxs;
        int __pbn__leftDreamBoxs;
        bool has__pbn__leftGemBoxs;
        int __pbn__leftGemBoxs;
        bool has__pbn__leftFridayBoxs;
        int __pbn__leftFridayBoxs;
        bool has__pbn__leftSlotMachineBoxs;
        int __pbn__leftSlotMachineBoxs;
        bool has__pbn__leftFiveStarTroopBoxs;
        int __pbn__leftFiveStarTroopBoxs;
        bool has__pbn__leftWildernessBoxs;
        int __pbn__leftWildernessBoxs;
        bool has__pbn__leftAnniversaryBoxs;
        int __pbn__leftAnniversaryBoxs;
        /// <summary>
        /// Encode turns null into an empty string, and Decode starts from an empty string before
        /// reading tag 10.
        /// </summary>
        public string summonClass
        {
            get;
            set;
        }

        /// <summary>
        /// Always written as field 2, including when it is false.
        /// </summary>
        public bool canFree
        {
            get;
            set;
        }

        /// <summary>
        /// Optional long field 3, written and read with Int64 varint calls. Assigning it marks it
        /// specified.
        /// </summary>
        public long nextFreeSummonTime
        {
            get
            {
                return __pbn__nextFreeSummonTime;
            }
            set
            {
                has__pbn__nextFreeSummonTime = true;
                __pbn__nextFreeSummonTime = value;
            }
        }
        public bool nextFreeSummonTimeSpecified
        {
            get
            {
                return this.has__pbn__nextFreeSummonTime;
            }
        }
        /// <summary>
        /// Clears only the flag. The getter keeps returning the stored value, and Encode still
        /// writes it if nonzero.
        /// </summary>
        public void ResetnextFreeSummonTime()
        {
            this.has__pbn__nextFreeSummonTime = false;
        }
        /// <summary>
        /// Optional int field 4. It follows the same setter, Specified and Reset pattern as the
        /// other optional fields.
        /// </summary>
        public int leftFreeTimes
        {
            get
            {
                return __pbn__leftFreeTimes;
            }
            set
            {
                has__pbn__leftFreeTimes = true;
                __pbn__leftFreeTimes = value;
            }
        }
        public bool leftFreeTimesSpecified
        {
            get
            {
                return this.has__pbn__leftFreeTimes;
            }
        }
        public void ResetleftFreeTimes()
        {
            this.has__pbn__leftFreeTimes = false;
        }
        /// <summary>
        /// Optional long field 5 (tag 40).
        /// </summary>
        public long leftTime
        {
            get
            {
                return __pbn__leftTime;
            }
            set
            {
                has__pbn__leftTime = true;
                __pbn__leftTime = value;
            }
        }
        public bool leftTimeSpecified
        {
            get
            {
                return this.has__pbn__leftTime;
            }
        }
        public void ResetleftTime()
        {
            this.has__pbn__leftTime = false;
        }
        /// <summary>
        /// Encode reads Count and Decode calls Clear with no null check, so this list must stay
        /// non-null. It starts as an empty list.
        /// </summary>
        public List<DSummonOptionalInfo> optionInfoList { get; set; } = new List<DSummonOptionalInfo>();

        /// <summary>
        /// Optional int field 6 (tag 48).
        /// </summary>
        public int signBoxTimes
        {
            get
            {
                return __pbn__signBoxTimes;
            }
            set
            {
                has__pbn__signBoxTimes = true;
                __pbn__signBoxTimes = value;
            }
        }
        public bool signBoxTimesSpecified
        {
            get
            {
                return this.has__pbn__signBoxTimes;
            }
        }
        public void ResetsignBoxTimes()
        {
            this.has__pbn__signBoxTimes = false;
        }
        /// <summary>
        /// Optional long field 7 (tag 56). Fields 3, 5 and 7 are the only ones that use the Int64
        /// calls.
        /// </summary>
        public long epicBoxCdTime
        {
            get
            {
                return __pbn__epicBoxCdTime;
            }
            set
            {
                has__pbn__epicBoxCdTime = true;
                __pbn__epicBoxCdTime = value;
            }
        }
        public bool epicBoxCdTimeSpecified
        {
            get
            {
                return this.has__pbn__epicBoxCdTime;
            }
        }
        public void ResetepicBoxCdTime()
        {
            this.has__pbn__epicBoxCdTime = false;
        }

        /// <summary>
        /// Optional int field 8 (tag 64). Like every int counter after it, its setter sets the
        /// flag, Specified reads the flag, and Reset clears only the flag.
        /// </summary>
        public int leftAtlasBoxs
        {
            get
            {
                return __pbn__leftAtlasBoxs;
            }
            set
            {
                has__pbn__leftAtlasBoxs = true;
                __pbn__leftAtlasBoxs = value;
            }
        }
        public bool leftAtlasBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftAtlasBoxs;
            }
        }
        public void ResetleftAtlasBoxs()
        {
            this.has__pbn__leftAtlasBoxs = false;
        }
        /// <summary>
        /// Optional int field 9 (tag 72). It is the last field encoded before the repeated
        /// optionInfoList.
        /// </summary>
        public int leftLemuriaBoxs
        {
            get
            {
                return __pbn__leftLemuriaBoxs;
            }
            set
            {
                has__pbn__leftLemuriaBoxs = true;
                __pbn__leftLemuriaBoxs = value;
            }
        }
        public bool leftLemuriaBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftLemuriaBoxs;
            }
        }
        public void ResetleftLemuriaBoxs()
        {
            this.has__pbn__leftLemuriaBoxs = false;
        }

        /// <summary>
        /// Optional int field 11 (tag 88). Field 10 is used by optionInfoList.
        /// </summary>
        public int leftDragoniaBoxs
        {
            get
            {
                return __pbn__leftDragoniaBoxs;
            }
            set
            {
                has__pbn__leftDragoniaBoxs = true;
                __pbn__leftDragoniaBoxs = value;
            }
        }
        public bool leftDragoniaBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftDragoniaBoxs;
            }
        }
        public void ResetleftDragoniaBoxs()
        {
            this.has__pbn__leftDragoniaBoxs = false;
        }

        /// <summary>
        /// Optional int field 12 (tag 96).
        /// </summary>
        public int leftDreamBoxs
        {
            get
            {
                return __pbn__leftDreamBoxs;
            }
            set
            {
                has__pbn__leftDreamBoxs = true;
                __pbn__leftDreamBoxs = value;
            }
        }
        public bool leftDreamBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftDreamBoxs;
            }
        }
        public void ResetleftDreamBoxs()
        {
            this.has__pbn__leftDreamBoxs = false;
        }
        /// <summary>
        /// Optional int field 13 (tag 104).
        /// </summary>
        public int leftGemBoxs
        {
            get
            {
                return __pbn__leftGemBoxs;
            }
            set
            {
                has__pbn__leftGemBoxs = true;
                __pbn__leftGemBoxs = value;
            }
        }
        public bool leftGemBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftGemBoxs;
            }
        }
        public void ResetleftGemBoxs()
        {
            this.has__pbn__leftGemBoxs = false;
        }
        /// <summary>
        /// Optional int field 14 (tag 112).
        /// </summary>
        public int leftFridayBoxs
        {
            get
            {
                return __pbn__leftFridayBoxs;
            }
            set
            {
                has__pbn__leftFridayBoxs = true;
                __pbn__leftFridayBoxs = value;
            }
        }
        public bool leftFridayBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftFridayBoxs;
            }
        }
        public void ResetleftFridayBoxs()
        {
            this.has__pbn__leftFridayBoxs = false;
        }

        /// <summary>
        /// Optional int field 15 (tag 120). This is the highest field whose tag still fits in one
        /// varint byte.
        /// </summary>
        public int leftSlotMachineBoxs
        {
            get
            {
                return __pbn__leftSlotMachineBoxs;
            }
            set
            {
                has__pbn__leftSlotMachineBoxs = true;
                __pbn__leftSlotMachineBoxs = value;
            }
        }
        public bool leftSlotMachineBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftSlotMachineBoxs;
            }
        }
        public void ResetleftSlotMachineBoxs()
        {
            this.has__pbn__leftSlotMachineBoxs = false;
        }

        /// <summary>
        /// Optional int field 16. Its tag, 128, is the first that needs two varint bytes, 0x80
        /// 0x01.
        /// </summary>
        public int leftFiveStarTroopBoxs
        {
            get
            {
                return __pbn__leftFiveStarTroopBoxs;
            }
            set
            {
                has__pbn__leftFiveStarTroopBoxs = true;
                __pbn__leftFiveStarTroopBoxs = value;
            }
        }
        public bool leftFiveStarTroopBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftFiveStarTroopBoxs;
            }
        }
        public void ResetleftFiveStarTroopBoxs()
        {
            this.has__pbn__leftFiveStarTroopBoxs = false;
        }

        /// <summary>
        /// Optional int field 17 (tag 136).
        /// </summary>
        public int leftWildernessBoxs
        {
            get
            {
                return __pbn__leftWildernessBoxs;
            }
            set
            {
                has__pbn__leftWildernessBoxs = true;
                __pbn__leftWildernessBoxs = value;
            }
        }
        public bool leftWildernessBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftWildernessBoxs;
            }
        }
        public void ResetleftWildernessBoxs()
        {
            this.has__pbn__leftWildernessBoxs = false;
        }
        /// <summary>
        /// Optional int field 18 (tag 144). It is the highest field number in this message and is
        /// handled last in both Encode and Decode.
        /// </summary>
        public int leftAnniversaryBoxs
        {
            get
            {
                return __pbn__leftAnniversaryBoxs;
            }
            set
            {
                has__pbn__leftAnniversaryBoxs = true;
                __pbn__leftAnniversaryBoxs = value;
            }
        }
        public bool leftAnniversaryBoxsSpecified
        {
            get
            {
                return this.has__pbn__leftAnniversaryBoxs;
            }
        }
        public void ResetleftAnniversaryBoxs()
        {
            this.has__pbn__leftAnniversaryBoxs = false;
        }
        /// <summary>
        /// Writes the fields in ascending field-number order, which puts the repeated field 10
        /// between fields 9 and 11. Every optional number is skipped when it is 0, whatever its
        /// flag says. For example, setting leftGemBoxs = 0 makes leftGemBoxsSpecified true, but no
        /// tag 104 is written. A fresh instance decoding these bytes reports it as unspecified.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 10 is field 1 with wire type 2 (length-delimited), as strings require.
            writer.WriteTag(10);
            writer.WriteString(this.summonClass ?? "");
            // Tag 16 is field 2 as a varint. It is written even for false, so the receiver always
            // gets this field.
            writer.WriteTag(16);
            writer.WriteBool(this.canFree);
            // Tag 24 = 3 << 3 | 0. The same formula gives 32, 40, 48 and so on for the following
            // fields.
            if (this.nextFreeSummonTime != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt64(this.nextFreeSummonTime);
            }
            if (this.leftFreeTimes != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.leftFreeTimes);
            }
            if (this.leftTime != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt64(this.leftTime);
            }
            if (this.signBoxTimes != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt32(this.signBoxTimes);
            }
            if (this.epicBoxCdTime != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt64(this.epicBoxCdTime);
            }
            if (this.leftAtlasBoxs != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32(this.leftAtlasBoxs);
            }
            if (this.leftLemuriaBoxs != 0)
            {
                writer.WriteTag(72);
                writer.WriteInt32(this.leftLemuriaBoxs);
            }
            // Each element gets its own tag 82 (10 << 3 | 2) and its own nested message. An empty
            // list writes nothing for field 10. A null element still writes the tag, with no inner
            // fields.
            for (int i = 0; i < this.optionInfoList.Count; ++i)
            {
                writer.WriteTag(82);
                // Copied into a local so the delegate captures this element rather than the shared
                // loop variable i.
                DSummonOptionalInfo itor = this.optionInfoList[i];
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }
            // Field 11 onward resumes the optional counters after the repeated block. The same
            // zero test applies.
            if (this.leftDragoniaBoxs != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt32(this.leftDragoniaBoxs);
            }
            if (this.leftDreamBoxs != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32(this.leftDreamBoxs);
            }
            if (this.leftGemBoxs != 0)
            {
                writer.WriteTag(104);
                writer.WriteInt32(this.leftGemBoxs);
            }
            if (this.leftFridayBoxs != 0)
            {
                writer.WriteTag(112);
                writer.WriteInt32(this.leftFridayBoxs);
            }
            if (this.leftSlotMachineBoxs != 0)
            {
                writer.WriteTag(120);
                writer.WriteInt32(this.leftSlotMachineBoxs);
            }
            // From here the tags exceed 127, so each one occupies two bytes on the wire.
            if (this.leftFiveStarTroopBoxs != 0)
            {
                writer.WriteTag(128);
                writer.WriteInt32(this.leftFiveStarTroopBoxs);
            }
            if (this.leftWildernessBoxs != 0)
            {
                writer.WriteTag(136);
                writer.WriteInt32(this.leftWildernessBoxs);
            }
            if (this.leftAnniversaryBoxs != 0)
            {
                writer.WriteTag(144);
                writer.WriteInt32(this.leftAnniversaryBoxs);
            }
        }
        /// <summary>
        /// Resets only summonClass, canFree and the list before reading. The loop then runs until
        /// ReadTag returns 0. Tags are accepted in any order, and a tag this class does not list is
        /// skipped with SkipLastField.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            this.summonClass = "";
            this.canFree = false;
            // Clear keeps the same list instance, so any other reference to optionInfoList sees
            // the newly decoded contents.
            this.optionInfoList.Clear();
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 10:
                        {
                            this.summonClass = reader.ReadString();
                            break;
                        }
                    case 16:
                        {
                            this.canFree = reader.ReadBool();
                            break;
                        }
                    case 24:
                        {
                            // Assigning through the property also sets the has-flag. A field
                            // present on the wire therefore reads as specified, even if its value
                            // is 0.
                            this.nextFreeSummonTime = reader.ReadInt64();
                            break;
                        }
                    case 32:
                        {
                            this.leftFreeTimes = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            this.leftTime = reader.ReadInt64();
                            break;
                        }
                    case 48:
                        {
                            this.signBoxTimes = reader.ReadInt32();
                            break;
                        }
                    case 56:
                        {
                            this.epicBoxCdTime = reader.ReadInt64();
                            break;
                        }
                    case 64:
                        {
                            this.leftAtlasBoxs = reader.ReadInt32();
                            break;
                        }
                    case 72:
                        {
                            this.leftLemuriaBoxs = reader.ReadInt32();
                            break;
                        }
                    // Tag 82 is field 10, length-delimited. Each occurrence adds one element, so
                    // elements keep their wire order.
                    case 82:
                        {
                            {
                                // item is filled inside the delegate and appended after
                                // ReadMessage returns.
                                DSummonOptionalInfo item = null;
                                reader.ReadMessage(delegate (CodedInputStream msgr)
                                {
                                    item = new DSummonOptionalInfo();
                                    item.Decode(msgr);
                                });
                                this.optionInfoList.Add(item);
                                break;
                            }
                        }
                    case 88:
                        {
                            this.leftDragoniaBoxs = reader.ReadInt32();
                            break;
                        }
                    case 96:
                        {
                            this.leftDreamBoxs = reader.ReadInt32();
                            break;
                        }
                    case 104:
                        {
                            this.leftGemBoxs = reader.ReadInt32();
                            break;
                        }
                    case 112:
                        {
                            this.leftFridayBoxs = reader.ReadInt32();
                            break;
                        }
                    case 120:
                        {
                            this.leftSlotMachineBoxs = reader.ReadInt32();
                            break;
                        }
                    // Two-byte tag 128 (field 16) arrives here as the single uint value 128, so
                    // the switch needs no special handling.
                    case 128:
                        {
                            this.leftFiveStarTroopBoxs = reader.ReadInt32();
                            break;
                        }
                    case 136:
                        {
                            this.leftWildernessBoxs = reader.ReadInt32();
                            break;
                        }
                    case 144:
                        {
                            this.leftAnniversaryBoxs = reader.ReadInt32();
                            break;
                        }
                }
            }
        }
    }
}
