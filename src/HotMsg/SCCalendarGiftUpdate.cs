/*
 * Carries a list of DDailyGrid messages and two optional int32 values, activitySn and
 * activityType, under MessageID 2702, as fields 1 to 3. Encode writes each grid as its own tag-10
 * sub-message through the grid's Encode, then writes each optional int only when it is non-zero.
 * Decode clears grids, appends a newly decoded DDailyGrid for every tag 10, and sets the two ints
 * through their properties, which marks them specified.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCCalendarGiftUpdate : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2702;
            }
        }
        public List<DDailyGrid> grids { get; set; } = new List<DDailyGrid>();
        /// <summary>
        /// Backing flag for activitySnSpecified: the setter raises it, and only ResetactivitySn
        /// lowers it, leaving the stored value as it was.
        /// </summary>
        bool has__pbn__activitySn;
        int __pbn__activitySn;
        public int activitySn
        {
            get
            {
                return __pbn__activitySn;
            }
            set
            {
                has__pbn__activitySn = true;
                __pbn__activitySn = value;
            }
        }
        public bool activitySnSpecified
        {
            get
            {
                return this.has__pbn__activitySn;
            }
        }
        public void ResetactivitySn()
        {
            has__pbn__activitySn = false;
        }

        /// <summary>
        /// activityType follows the same flag pattern as activitySn, with its own flag and
        /// ResetactivityType.
        /// </summary>
        bool has__pbn__activityType;
        int __pbn__activityType;
        public int activityType
        {
            get
            {
                return __pbn__activityType;
            }
            set
            {
                has__pbn__activityType = true;
                __pbn__activityType = value;
            }
        }
        public bool activityTypeSpecified
        {
            get
            {
                return this.has__pbn__activityType;
            }
        }
        public void ResetactivityType()
        {
            has__pbn__activityType = false;
        }    
        public override void Encode(CodedOutputStream writer)
        {
            for (int i = 0; i < grids.Count; ++i)
            {
                // One tag per grid: three grids give three tag-10 records, and no grids give no
                // tag 10. A null grid still gets its tag, with nothing encoded inside.
                writer.WriteTag(10);
                
                var mi__ = grids[i];
                writer.WriteMessage(msrw =>
                {
                    if (mi__ != null)
                    {
                        mi__.Encode(msrw);
                    }
                });
            }
            // The value, not activitySnSpecified, decides whether tag 16 is written, so 0 is never
            // sent.
            if (activitySn != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(activitySn);
            }
            if (activityType != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(activityType);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only grids is reset; activitySn and activityType keep earlier values unless tags 16
            // and 24 appear in this input.
            grids.Clear();
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 10:
					{                    
                        DDailyGrid mo__ = null;                        
                        reader.ReadMessage(msgr =>
                        {                            
                            mo__ = new DDailyGrid();
                            mo__.Decode(msgr);
                        });
                        this.grids.Add(mo__);
                    }
                    break;
                    case 16:
                    {
                        this.activitySn = reader.ReadInt32();
                    }
                    break;
                    case 24:
                    {
                        this.activityType = reader.ReadInt32();
                    }
                    break;
                    default:
                    {
                        reader.SkipLastField();
                    }
                    break;
                }
            }
        }
    }
}
