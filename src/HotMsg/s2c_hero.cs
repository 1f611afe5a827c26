/*
 * Describes a hero record with its team placements, plus a team's item list, each converting to
 * and from protobuf wire format through the Encode and Decode overrides of MessageBase. DHero
 * embeds one length-delimited DHeroTeamInfo per placement and writes its int lists packed. Its
 * Decode clears those lists, then accepts both packed and unpacked forms and appends in stream
 * order. Optional ints use a flag plus a value, optional bools use a tri-state int, and each is
 * written only when nonzero or true. Every Decode loops until ReadTag returns 0 and skips unknown
 * tags.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class DHero : MessageBase
    {
        /// <summary>
        /// Each has__pbn__ flag records whether the matching optional int was assigned. The setter
        /// raises it, and the Reset method clears it without touching the stored value.
        /// </summary>
        private bool has__pbn__grade;
        private int __pbn__grade;
        private bool has__pbn__breakCount;
        private int __pbn__breakCount;
        private bool has__pbn__breakHeroLevel;
        private int __pbn__breakHeroLevel;
        private bool has__pbn__passiveSkillLv;
        private int __pbn__passiveSkillLv;
        /// <summary>
        /// id through skillLevel are fields 1 to 6 and are always written, including when they are
        /// 0.
        /// </summary>
        public int id { get; set; }
        public int confId { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public int rank { get; set; }
        public int skillLevel { get; set; }
        /// <summary>
        /// The list properties start as empty lists. Encode reads Count on each and Decode calls
        /// Clear, so none of them may be set to null.
        /// </summary>
        public List<DHeroTeamInfo> teamInfos { get; set; } = new List<DHeroTeamInfo>();
        public bool locked { get; set; }
        /// <summary>
        /// Tri-state presence: -1 means unset, 0 means false, 1 means true. The getter returns
        /// false for both -1 and 0, so only isNewSpecified tells them apart.
        /// </summary>
        private int __pbn__isNew = -1;
        public bool isNew
        {
            get => __pbn__isNew == 1;
            set => __pbn__isNew = value ? 1 : 0;
        }

        public bool isNewSpecified
        {
            get => __pbn__isNew != -1;
        }
        public void ResetisNew() { __pbn__isNew = -1; }
        public List<int> talents { get; set; } = new List<int>();
        public int grade
        {
            get => __pbn__grade;
            set { has__pbn__grade = true; __pbn__grade = value; }
        }

        public bool gradeSpecified
        {
            get => has__pbn__grade;
        }
        public void Resetgrade() { has__pbn__grade = false; }
        public int breakCount
        {
            get => __pbn__breakCount;
            set { has__pbn__breakCount = true; __pbn__breakCount = value; }
        }

        public bool breakCountSpecified
        {
            get => has__pbn__breakCount;
        }
        public void ResetbreakCount() { has__pbn__breakCount = false; }
        public int breakHeroLevel
        {
            get => __pbn__breakHeroLevel;
            set { has__pbn__breakHeroLevel = true; __pbn__breakHeroLevel = value; }
        }

        public bool breakHeroLevelSpecified
        {
            get => has__pbn__breakHeroLevel;
        }
        public void ResetbreakHeroLevel() { has__pbn__breakHeroLevel = false; }
        public int passiveSkillLv
        {
            get => __pbn__passiveSkillLv;
            set { has__pbn__passiveSkillLv = true; __pbn__passiveSkillLv = value; }
        }

        public bool passiveSkillLvSpecified
        {
            get => has__pbn__passiveSkillLv;
        }
        public void ResetpassiveSkillLv() { has__pbn__passiveSkillLv = false; }
        /// <summary>
        /// Uses the same tri-state scheme as isNew: it stays -1 until the setter or Decode assigns
        /// it.
        /// </summary>
        private int __pbn__breakTask = -1;
        public bool breakTask
        {
            get => __pbn__breakTask == 1;
            set => __pbn__breakTask = value ? 1 : 0;
        }

        public bool breakTaskSpecified
        {
            get => __pbn__breakTask != -1;
        }
        public void ResetbreakTask() { __pbn__breakTask = -1; }
        public List<int> comBreakTasks { get; set; } = new List<int>();
        public List<int> orbTalents { get; set; } = new List<int>();
        /// <summary>
        /// Field numbers follow from the tags: 8 to 48 are fields 1 to 6 as varints, 58 is field 7
        /// length-delimited, and 72 onward are fields 9 to 18.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(id);
            writer.WriteTag(16);
            writer.WriteInt32(confId);
            writer.WriteTag(24);
            writer.WriteInt32(level);
            writer.WriteTag(32);
            writer.WriteInt32(exp);
            writer.WriteTag(40);
            writer.WriteInt32(rank);
            writer.WriteTag(48);
            writer.WriteInt32(skillLevel);
            // Each team placement gets its own tag 58 followed by a nested message body. A null
            // entry still writes the tag, but nothing is encoded inside its body.
            for (int n = 0; n < teamInfos.Count; n++)
            {
                writer.WriteTag(58);
                var itor = teamInfos[n];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            writer.WriteTag(72);
            writer.WriteBool(locked);
            // Only true is written. False and unset both leave field 10 off the wire, so a decoder
            // sees isNewSpecified as false in either case.
            if (isNew)
            {
                writer.WriteTag(80);
                writer.WriteBool(isNew);
            }
            // The packed tag 90 (field 11, wire type 2) is written even when talents is empty, and
            // the element loop runs inside the WriteRepeated callback.
            writer.WriteTag(90);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < talents.Count; m++)
                {
                    var itor = talents[m];
                    listw.WriteInt32(itor);
                }
            });
            // grade through passiveSkillLv (fields 12 to 15) are written only when nonzero,
            // whatever their Specified flags say.
            if (grade != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32(grade);
            }
            if (breakCount != 0)
            {
                writer.WriteTag(104);
                writer.WriteInt32(breakCount);
            }
            if (breakHeroLevel != 0)
            {
                writer.WriteTag(112);
                writer.WriteInt32(breakHeroLevel);
            }
            if (passiveSkillLv != 0)
            {
                writer.WriteTag(120);
                writer.WriteInt32(passiveSkillLv);
            }
            // Tag 128 is field 16 as a varint. Its key needs two varint bytes because it exceeds
            // 127, and it is written only when breakTask is true.
            if (breakTask)
            {
                writer.WriteTag(128);
                writer.WriteBool(breakTask);
            }
            // comBreakTasks (field 17, tag 138) and orbTalents (field 18, tag 146) use the same
            // always-written packed form as talents.
            writer.WriteTag(138);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < comBreakTasks.Count; m++)
                {
                    var itor = comBreakTasks[m];
                    listw.WriteInt32(itor);
                }
            });
            writer.WriteTag(146);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < orbTalents.Count; m++)
                {
                    var itor = orbTalents[m];
                    listw.WriteInt32(itor);
                }
            });
        }
        /// <summary>
        /// Resets the plain scalars and clears the lists so repeated fields do not pile up across
        /// decodes. The optional ints and the isNew and breakTask states are not reset, so on a
        /// reused instance they keep earlier values when absent from the stream.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            id = (int)default;
            confId = (int)default;
            level = (int)default;
            exp = (int)default;
            rank = (int)default;
            skillLevel = (int)default;
            teamInfos.Clear();
            locked = (bool)default;
            talents.Clear();
            comBreakTasks.Clear();
            orbTalents.Clear();
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            id = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            confId = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            level = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            exp = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            rank = reader.ReadInt32();
                            break;
                        }
                    case 48:
                        {
                            skillLevel = reader.ReadInt32();
                            break;
                        }
                    // __itor__ stays null unless the ReadMessage callback runs. The callback
                    // builds a fresh DHeroTeamInfo for each occurrence, and each one is appended,
                    // so several tag-58 entries yield several placements in stream order.
                    case 58:
                        {
                            DHeroTeamInfo __itor__ = null;
                            reader.ReadMessage(msgr =>
                            {
                                __itor__ = new DHeroTeamInfo();
                                __itor__.Decode(msgr);
                            });
                            teamInfos.Add(__itor__);
                            break;
                        }
                    case 72:
                        {
                            locked = reader.ReadBool();
                            break;
                        }
                    case 80:
                        {
                            // The setter stores 1 or 0, so once tag 80 is read, isNewSpecified is
                            // true even if the value is false.
                            isNew = reader.ReadBool();
                            break;
                        }
                    // Tags 88 and 90 both belong to field 11: 88 is the unpacked varint form and
                    // 90 the packed length-delimited form. Both append to talents, so a stream
                    // with one 88 value of 3 followed by a packed run of 4 and 5 yields [3, 4, 5].
                    case 88:
                        {
                            reader.ReadRepeatedUnPacked(88, listr =>
                            {
                                var itor = listr.ReadInt32();
                                talents.Add(itor);
                            });
                            break;
                        }
                    case 90:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                talents.Add(itor);
                            });
                            break;
                        }
                    case 96:
                        {
                            // Assigning through the setter marks grade as specified.
                            grade = reader.ReadInt32();
                            break;
                        }
                    case 104:
                        {
                            breakCount = reader.ReadInt32();
                            break;
                        }
                    case 112:
                        {
                            breakHeroLevel = reader.ReadInt32();
                            break;
                        }
                    case 120:
                        {
                            passiveSkillLv = reader.ReadInt32();
                            break;
                        }
                    case 128:
                        {
                            // Reading tag 128 sets breakTask to 1 or 0, moving it out of the unset
                            // state -1.
                            breakTask = reader.ReadBool();
                            break;
                        }
                    // 136 and 138 are the unpacked and packed forms of field 17, and both append
                    // to comBreakTasks.
                    case 136:
                        {
                            reader.ReadRepeatedUnPacked(136, listr =>
                            {
                                var itor = listr.ReadInt32();
                                comBreakTasks.Add(itor);
                            });
                            break;
                        }
                    case 138:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                comBreakTasks.Add(itor);
                            });
                            break;
                        }
                    // 144 and 146 are the unpacked and packed forms of field 18, and both append
                    // to orbTalents.
                    case 144:
                        {
                            reader.ReadRepeatedUnPacked(144, listr =>
                            {
                                var itor = listr.ReadInt32();
                                orbTalents.Add(itor);
                            });
                            break;
                        }
                    case 146:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                orbTalents.Add(itor);
                            });
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Places a hero in a team. teamId and positionId are always present, while troopId and
    /// equipmentId are optional ints with presence flags.
    /// </summary>
    public class DHeroTeamInfo : MessageBase
    {
        private bool has__pbn__troopId;
        private int __pbn__troopId;
        private bool has__pbn__equipmentId;
        private int __pbn__equipmentId;
        public int teamId { get; set; }
        public int positionId { get; set; }
        public int troopId
        {
            get => __pbn__troopId;
            set { has__pbn__troopId = true; __pbn__troopId = value; }
        }

        public bool troopIdSpecified
        {
            get => has__pbn__troopId;
        }
        public void ResettroopId() { has__pbn__troopId = false; }
        public int equipmentId
        {
            get => __pbn__equipmentId;
            set { has__pbn__equipmentId = true; __pbn__equipmentId = value; }
        }

        public bool equipmentIdSpecified
        {
            get => has__pbn__equipmentId;
        }
        public void ResetequipmentId() { has__pbn__equipmentId = false; }
        /// <summary>
        /// troopId (tag 24) and equipmentId (tag 32) are omitted when 0. Assigning 0 explicitly
        /// sets the flag locally, but the field reads back as unspecified after a round trip.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(teamId);
            writer.WriteTag(16);
            writer.WriteInt32(positionId);
            if (troopId != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(troopId);
            }
            if (equipmentId != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(equipmentId);
            }
        }
        /// <summary>
        /// Only teamId and positionId are reset, so on a reused instance troopId and equipmentId
        /// keep earlier values and flags when tags 24 and 32 are absent. DHero creates a new
        /// instance per entry, so its placements start clean.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            teamId = (int)default;
            positionId = (int)default;
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            teamId = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            positionId = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            troopId = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            equipmentId = reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Pairs a team id with a list of item ids. The list is always written in packed form under tag
    /// 18 and is read in either form.
    /// </summary>
    public class DTeamItemInfo : MessageBase
    {
        public int teamId { get; set; }
        public List<int> itemIds { get; set; } = new List<int>();
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(teamId);
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < itemIds.Count; m++)
                {
                    var itor = itemIds[m];
                    listw.WriteInt32(itor);
                }
            });
        }
        public override void Decode(CodedInputStream reader)
        {
            teamId = (int)default;
            // Clearing first stops values from a previous decode from being appended to. Tag 16
            // carries single unpacked values and tag 18 a packed run, and both are added in stream
            // order.
            itemIds.Clear();
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            teamId = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            reader.ReadRepeatedUnPacked(16, listr =>
                            {
                                var itor = listr.ReadInt32();
                                itemIds.Add(itor);
                            });
                            break;
                        }
                    case 18:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                itemIds.Add(itor);
                            });
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
