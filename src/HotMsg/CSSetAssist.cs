/*
 * Sends assistId, pos and heroId as protobuf fields 1, 2 and 3 under message number 6219, in the
 * same layout as DAssistHero. Encode writes all three even when they are 0, and Decode zeroes them
 * before reading, so absent tags leave 0.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSSetAssist : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6219;
            }
        }

        public int assistId  { get; set; }
        public int pos  { get; set; }
        public int heroId  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {
                // Tags 8, 16 and 24 are fields 1 to 3 with the varint wire type (the field number
                // shifted left by three). Decode must match these exact values.
                writer.WriteTag(8);
                writer.WriteInt32(assistId);
                writer.WriteTag(16);
                writer.WriteInt32(pos);
                writer.WriteTag(24);
                writer.WriteInt32(heroId);
        }

        public override void Decode(CodedInputStream reader)
        {
            assistId = default(int);
            pos = default(int);
            heroId = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                    {
                        assistId = reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        pos = reader.ReadInt32();
                        break;
                    }

                    case 24:
                    {
                        heroId = reader.ReadInt32();
                        break;
                    }

                    // Other tags are skipped, which consumes their data.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
