/*
 * Carries one integer, heroId, as protobuf field 1 under message number 6221. Encode always writes
 * it, even when 0, and Decode restores it from tag 8 while skipping any other field.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSDownAssist : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6221;
            }
        }

        public int heroId  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {

                // Tag 8 is field 1 with the varint wire type, and it is the only tag Decode reads
                // back.
                writer.WriteTag(8);
                writer.WriteInt32 (heroId);
    }

        public override void Decode(CodedInputStream reader)
        {
            heroId = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        heroId = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
