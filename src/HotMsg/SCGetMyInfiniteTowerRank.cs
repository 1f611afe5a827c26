/*
 * Message 6226 carries one integer, rank, as field 1. Encode writes it even when it is 0, and
 * Decode resets it to 0 before reading, so a body without tag 8 yields 0. Other tags are skipped.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCGetMyInfiniteTowerRank : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6226;
            }
        }

        public int rank  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {

                // Tag 8 is field 1 with the varint wire type.
                writer.WriteTag(8);
                writer.WriteInt32 (rank);
    }

        public override void Decode(CodedInputStream reader)
        {
            rank = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        rank = reader.ReadInt32();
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
