/*
 * Carries activitySn (field 1) and allReward (field 4, a bool), both always written, plus an
 * optional level (field 2) and payStatus (field 3). Each optional field has a flag that its setter
 * sets and its Reset method clears. Encode emits the two optional fields only when their values
 * are nonzero. Decode zeroes the two plain fields, then assigns whichever tags arrive.
 */
namespace HotMsg
{
    public class CSNewBattlepassReward : MessageBase
    {
        public override int MessageID => 2779;

        public int activitySn { get; set; }

        /// <summary>
        /// This flag backs levelSpecified. It becomes true after any assignment to level, including
        /// one made by Decode.
        /// </summary>
        private bool has__pbn__level; 
        private int __pbn__level;

        public int level
        {
            get { return __pbn__level; }
            set{ has__pbn__level = true; __pbn__level= value; }
        }

        public bool levelSpecified { get { return has__pbn__level; } }

        public void Resetlevel() { has__pbn__level = false; }

        private bool has__pbn__payStatus; 
        private int __pbn__payStatus;

        public int payStatus
        {
            get { return __pbn__payStatus; }
            set{ has__pbn__payStatus = true; __pbn__payStatus= value; }
        }

        public bool payStatusSpecified { get { return has__pbn__payStatus; } }

        public void ResetpayStatus() { has__pbn__payStatus = false; }

        public bool allReward { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySn);
            // The test is on the value, not on the flag, so level = 0 is omitted even when set
            // explicitly. A receiver that decodes into a fresh instance then sees levelSpecified
            // false.
            if (level !=0 )
            {
                writer.WriteTag(16);
                writer.WriteInt32(level);
            }
            if (payStatus !=0 )
            {
                writer.WriteTag(24);
                writer.WriteInt32(payStatus);
            }
            // Tag 32 is field 4 with wire type 0 (varint), which is how WriteBool encodes a bool.
            writer.WriteTag(32);
            writer.WriteBool(allReward);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            activitySn= 0;
            allReward= false;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    activitySn=reader.ReadInt32();
                    break;
                    case 16:
                    level=reader.ReadInt32();
                    break;
                    case 24:
                    payStatus=reader.ReadInt32();
                    break;
                    case 32:
                    allReward=reader.ReadBool();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
