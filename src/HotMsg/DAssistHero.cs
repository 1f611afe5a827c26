/*
 * Holds assistId, pos and heroId as protobuf fields 1 to 3 and overrides no MessageID.
 * SCGetInfiniteTowerInfoInit and SCGetInfiniteTowerInfoUpdate embed it as nested entries through
 * WriteMessage and ReadMessage. Encode writes all three fields even when they are 0.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class DAssistHero : MessageBase
    {
        public int assistId  { get; set; }
        public int pos  { get; set; }
        public int heroId  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {
                writer.WriteTag(8);
                writer.WriteInt32(assistId);
                writer.WriteTag(16);
                writer.WriteInt32(pos);
                writer.WriteTag(24);
                writer.WriteInt32(heroId);
        }

        /// <summary>
        /// Zeroing every field first means a reused instance does not keep an earlier value for a
        /// tag that is absent from this body.
        /// </summary>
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

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
