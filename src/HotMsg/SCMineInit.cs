/*
 * Response carrying the full initial state: two repeated nested lists (team war infos and battle
 * logs), a sort type, a nested car record, two levels, two optional counters and an optional
 * nested activity. Encode writes in field-number order, not in declaration order: the lists come
 * first as fields 1 and 2, then fields 3–9. Decode clears the lists, resets the plain fields and
 * carInfo, then builds each nested object from its own length-delimited block. lastCurLv,
 * newLogAmount and activity are not reset; they follow the has-flag and null-check rules noted
 * below.
 */
using Google.Protobuf;
using System.Collections.Generic;
namespace HotMsg
{
    public class SCMineInit : MessageBase
    {
        public override int MessageID { get { return 6001; } }
        public int sortType { get; set; }
        public DMineCarInfo carInfo { get; set; }
        public int activeLevel { get; set; }
        public int maxLevel { get; set; }
        /// <summary>
        /// The setter raises the has flag for any value, and ResetlastCurLv lowers only the flag,
        /// leaving the value that the getter returns.
        /// </summary>
        public int lastCurLv
        {
            get { return __pbn__lastCurLv; }
            set
            {
                has__pbn__lastCurLv = true;
                __pbn__lastCurLv = value;
            }
        }
        private bool has__pbn__lastCurLv;
        private int __pbn__lastCurLv;
        public bool lastCurLvSpecified { get { return has__pbn__lastCurLv; } }
        public void ResetlastCurLv()
        {
            has__pbn__lastCurLv = false;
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
        public DMineActivity activity { get; set; }

        /// <summary>
        /// Both lists start empty and must stay non-null, since Encode reads Count and Decode calls
        /// Clear on them without a check.
        /// </summary>
        public List<DMineTeamInfo> warInfos { get; set; } = new List<DMineTeamInfo>();

        public List<DMineBattleLog> logs { get; set; } = new List<DMineBattleLog>();

        public override void Encode(CodedOutputStream writer)
        {
            for (int i = 0; i < this.warInfos.Count; i++)
            {
                // Tag 10 is field 1 with wire type 2; each team entry gets its own tag and nested
                // block, and a null entry is sent as an empty block.
                writer.WriteTag(10);
                var itor = this.warInfos[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }

            for (int i = 0; i < this.logs.Count; i++)
            {
                writer.WriteTag(18);
                var itor = this.logs[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }

            writer.WriteTag(24);
            writer.WriteInt32(this.sortType);
            // carInfo is always written under tag 34 (field 4), even when it is null; a null
            // carInfo goes out as an empty nested block, which Decode turns into a new
            // DMineCarInfo with all four values 0.
            writer.WriteTag(34);
            writer.WriteMessage((msrw) =>
            {
                if (this.carInfo != null)
                {
                    this.carInfo.Encode(msrw);
                }
            });
            writer.WriteTag(40);
            writer.WriteInt32(this.activeLevel);
            writer.WriteTag(48);
            writer.WriteInt32(this.maxLevel);
            // The optional counters are sent only when nonzero, so an explicit 0 arrives as
            // unspecified.
            if (lastCurLv != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt32(lastCurLv);
            }
            if (newLogAmount != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32(newLogAmount);
            }
            // Unlike carInfo, activity is left out entirely when it is null.
            if (activity != null)
            {
                writer.WriteTag(74);
                writer.WriteMessage((msrw) => { if (this.activity != null) { this.activity.Encode(msrw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.warInfos.Clear();
            this.logs.Clear();
            this.sortType = 0;
            // Clearing carInfo means a message without field 4 decodes to a null carInfo;
            // activity, lastCurLv and newLogAmount are not reset and keep their earlier values on
            // a reused instance.
            this.carInfo = null;
            this.activeLevel = 0;
            this.maxLevel = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        // Each entry gets a new DMineTeamInfo, filled by its own Decode from the
                        // nested block, and is appended in the order it appears on the wire.
                        DMineTeamInfo vol = null;
                        reader.ReadMessage((msgr) => { vol = new DMineTeamInfo(); vol.Decode(msgr); });
                        this.warInfos.Add(vol);
                        break;
                    case 18:
                        DMineBattleLog itor = null;
                        reader.ReadMessage((msgr) => { itor = new DMineBattleLog(); itor.Decode(msgr); });
                        this.logs.Add(itor);
                        break;
                    case 24:
                        this.sortType = reader.ReadInt32();
                        break;
                    case 34:
                        reader.ReadMessage((msgr) =>
                        {
                            this.carInfo = new DMineCarInfo();
                            this.carInfo.Decode(msgr);
                        });
                        break;
                    case 40:
                        this.activeLevel = reader.ReadInt32();
                        break;
                    case 48:
                        this.maxLevel = reader.ReadInt32();
                        break;
                    case 56:
                        lastCurLv = reader.ReadInt32();
                        break;
                    case 64:
                        newLogAmount = reader.ReadInt32();
                        break;
                    case 74:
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
