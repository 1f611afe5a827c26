/*
 * Holds the request with message ID 3308, which carries a team id, a target id and an optional
 * ident, and writes and reads it as protobuf wire fields. Encode always writes teamId and targetId
 * but writes ident only when it is non-zero. Decode resets the two required values, then reads
 * tags until the stream ends and skips any tag it does not know.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class CSRaidContestBattle : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3308;
            }
        }
        public int teamId
        {
            get;
            set;
        }
        public long targetId
        {
            get;
            set;
        }
        bool has__pbn__ident;
        int __pbn__ident;
        public int ident
        {
            get
            {
                return __pbn__ident;
            }

            set
            {
                has__pbn__ident = true;
                __pbn__ident = value;
            }
        }
        public bool identSpecified
        {
            get
            {
                return has__pbn__ident;
            }
        }
        public void Resetident()
        {
            has__pbn__ident = false;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			// Each tag is the field number shifted left three bits plus wire type 0. So 8 is field
			// 1, 40 is field 5 and 16 is field 2.
			writer.WriteTag(8);
			writer.WriteInt32(teamId);
			writer.WriteTag(40);
			writer.WriteInt64(targetId);
			if (ident != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(ident);
			}
        }
        public override void Decode(CodedInputStream reader)
        { 
			teamId = 0;
			targetId = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					teamId = reader.ReadInt32();
					break;
				case 40:
					targetId = reader.ReadInt64();
					break;
				case 16:
					// Assigning through the property also sets identSpecified, so a present tag
					// counts as given even when its value is 0.
					ident = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
