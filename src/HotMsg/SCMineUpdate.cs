/*
 * Update message built from the same parts as SCMineInit. It holds separate lists for added and
 * modified team entries and battle logs, a list of int ids to delete, and optional scalar and
 * nested values. Encode writes the four message lists as fields 1–4, the delete list packed as
 * field 5, then fields 6–12 only when each is nonzero, true or non-null. Decode clears only the
 * five lists; every other field keeps its previous value unless the input carries it, so a reused
 * instance mixes old and new state.
 */
using Google.Protobuf;
using System.Collections.Generic;
namespace HotMsg
{
    public class SCMineUpdate : MessageBase
    {
        public override int MessageID { get { return 6002; } }
        /// <summary>
        /// Unlike in SCMineInit, sortType is optional here: the setter raises a has flag, and
        /// Encode leaves the field out when it is 0.
        /// </summary>
        public int sortType
        {
            get { return __pbn__sortType; }
            set
            {
                has__pbn__sortType = true;
                __pbn__sortType = value;
            }
        }
        private bool has__pbn__sortType;
        private int __pbn__sortType;
        public bool sortTypeSpecified { get { return has__pbn__sortType; } }
        public void ResetsortType()
        {
            has__pbn__sortType = false;
        }
        public DMineCarInfo carInfo { get; set; }
        public int activeLevel
        {
            get { return __pbn__activeLevel; }
            set
            {
                has__pbn__activeLevel = true;
                __pbn__activeLevel = value;
            }
        }
        private bool has__pbn__activeLevel;
        private int __pbn__activeLevel;
        public bool activeLevelSpecified { get { return has__pbn__activeLevel; } }
        public void ResetactiveLevel()
        {
            has__pbn__activeLevel = false;
        }
        public int maxLevel
        {
            get { return __pbn__maxLevel; }
            set
            {
                has__pbn__maxLevel = true;
                __pbn__maxLevel = value;
            }
        }
        private bool has__pbn__maxLevel;
        private int __pbn__maxLevel;
        public bool maxLevelSpecified { get { return has__pbn__maxLevel; } }
        public void ResetmaxLevel()
        {
            has__pbn__maxLevel = false;
        }
        public int newLogAmount
        {
            get { return __pbn__newLogAmount; }
            set
            {
                has__pbn__newLogAmount = true;
                __pbn__newLogAmount = value;
            }
        }
        private bool has__pbn__newLogAmount;
        private int __pbn__newLogAmount;
        public bool newLogAmountSpecified { get { return has__pbn__newLogAmount; } }
        public void ResetnewLogAmount()
        {
            has__pbn__newLogAmount = false;
        }
        /// <summary>
        /// Three states: -1 unset, 0 false, 1 true; activityUpdate reads true only at 1 and is
        /// encoded only then.
        /// </summary>
        private int __pbn__activityUpdate = -1;
        public bool activityUpdate
        {
            get { return __pbn__activityUpdate == 1; }
            set { __pbn__activityUpdate = value ? 1 : 0; }
        }
        public bool activityUpdateSpecified { get { return __pbn__activityUpdate != -1; } }
        public void ResetactivityUpdate()
        {
            __pbn__activityUpdate = -1;
        }
        public DMineActivity activity { get; set; }

        public List<DMineTeamInfo> warInfoAdd { get; set; } = new List<DMineTeamInfo>();

        public List<DMineTeamInfo> warInfoMod { get; set; } = new List<DMineTeamInfo>();

        public List<DMineBattleLog> logAdd { get; set; } = new List<DMineBattleLog>();

        public List<DMineBattleLog> logMod { get; set; } = new List<DMineBattleLog>();

        /// <summary>
        /// Plain int32 entries, not nested messages; Encode and Decode handle the packed and
        /// unpacked wire forms.
        /// </summary>
        public List<int> logDel { get; set; } = new List<int>();

        public override void Encode(CodedOutputStream writer)
        {
            // Each list is written element by element, each with its own tag; a null element is
            // still sent as an empty nested block, which Decode turns into a new non-null object.
            for (int i = 0; i < this.warInfoAdd.Count; i++)
            {
                writer.WriteTag(10);
                // Copying into a local on each pass gives each callback its own element to encode.
                var itor = this.warInfoAdd[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }

            for (int i = 0; i < this.warInfoMod.Count; i++)
            {
                writer.WriteTag(18);
                var itor = this.warInfoMod[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }

            for (int i = 0; i < this.logAdd.Count; i++)
            {
                writer.WriteTag(26);
                var itor = this.logAdd[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }

            for (int i = 0; i < this.logMod.Count; i++)
            {
                writer.WriteTag(34);
                var itor = this.logMod[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }
            // logDel is always written as one packed field-5 entry under tag 42, computed as (5 <<
            // 3) | 2, even when the list is empty; each id goes into the block as a varint.
            writer.WriteTag(42);
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < this.logDel.Count; i++)
                {
                    var item = this.logDel[i];
                    listw.WriteInt32(item);
                }
            });
            // Fields 6–12 are written only when nonzero, true or non-null, so a value set to 0 or
            // false is not sent, whatever its Specified flag says.
            if (sortType != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt32(sortType);
            }
            if (carInfo != null)
            {
                writer.WriteTag(58);
                writer.WriteMessage((msrw) => { if (this.carInfo != null) { this.carInfo.Encode(msrw); } });
            }
            if (this.activeLevel != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32(this.activeLevel);
            }
            if (this.maxLevel != 0)
            {
                writer.WriteTag(72);
                writer.WriteInt32(this.maxLevel);
            }
            if (newLogAmount != 0)
            {
                writer.WriteTag(80);
                writer.WriteInt32(newLogAmount);
            }
            if (activityUpdate != false)
            {
                writer.WriteTag(88);
                writer.WriteBool(activityUpdate);
            }
            if (activity != null)
            {
                writer.WriteTag(98);
                // Tag 98 is (12 << 3) | 2; the nested block holds the three fields of activity.
                writer.WriteMessage((msrw) => { if (activity != null) { this.activity.Encode(msrw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only the lists are cleared. sortType, carInfo, the levels, newLogAmount,
            // activityUpdate and activity are not reset, so a field absent from this message
            // leaves the earlier value and its Specified flag in place.
            this.warInfoAdd.Clear();
            this.warInfoMod.Clear();
            this.logAdd.Clear();
            this.logMod.Clear();
            this.logDel.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        DMineTeamInfo vol = null;
                        reader.ReadMessage((msgr) => { vol = new DMineTeamInfo(); vol.Decode(msgr); });
                        this.warInfoAdd.Add(vol);
                        break;
                    case 18:
                        DMineTeamInfo itor = null;
                        reader.ReadMessage((msgr) => { itor = new DMineTeamInfo(); itor.Decode(msgr); });
                        this.warInfoMod.Add(itor);
                        break;
                    case 26:
                        DMineBattleLog dloor = null;
                        reader.ReadMessage((msgr) => { dloor = new DMineBattleLog(); dloor.Decode(msgr); });
                        this.logAdd.Add(dloor);
                        break;
                    case 34:
                        DMineBattleLog ctvor = null;
                        reader.ReadMessage((msgr) => { ctvor = new DMineBattleLog(); ctvor.Decode(msgr); });
                        this.logMod.Add(ctvor);
                        break;
                    // Field 5 may arrive in either form: tag 40 is the unpacked form with wire
                    // type 0, one varint per tag, and tag 42 is the packed length-delimited form.
                    // Both append to logDel in the order read, so entries split across several
                    // tags add up.
                    case 40:
                        reader.ReadRepeatedUnPacked(40, (listr) =>
                        {
                            int item = listr.ReadInt32();
                            this.logDel.Add(item);
                        });
                        break;
                    case 42:
                        reader.ReadRepeated((listr) =>
                        {
                            int item = listr.ReadInt32();
                            this.logDel.Add(item);
                        });
                        break;
                    case 48:
                        this.sortType = reader.ReadInt32();
                        break;
                    // A new DMineCarInfo replaces any earlier carInfo; a message without tag 58
                    // leaves the old one in place.
                    case 58:
                        reader.ReadMessage((msgr) =>
                        {
                            this.carInfo = new DMineCarInfo();
                            this.carInfo.Decode(msgr);
                        });
                        break;
                    case 64:
                        this.activeLevel = reader.ReadInt32();
                        break;
                    case 72:
                        this.maxLevel = reader.ReadInt32();
                        break;
                    case 80:
                        newLogAmount = reader.ReadInt32();
                        break;
                    case 88:
                        // Assigning through the property moves the backing store from -1 to 0 or
                        // 1, so activityUpdateSpecified becomes true even when the value read is
                        // false.
                        activityUpdate = reader.ReadBool();
                        break;
                    case 98:
                        reader.ReadMessage((msgr) =>
                        {
                            this.activity = new DMineActivity();
                            this.activity.Decode(msgr);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
