/*
 * Sends one integer, rewardId, as protobuf field 1 under message number 6217. Encode writes it
 * unconditionally, and Decode first resets it to 0, so a body without tag 8 yields 0.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSObtainStageReward : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6217;
            }
        }

        public int rewardId  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {

                writer.WriteTag(8);
                writer.WriteInt32 (rewardId);
    }

        public override void Decode(CodedInputStream reader)
        {
            rewardId = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        rewardId = reader.ReadInt32();
                        break;
                    }

                    default:
                        // Any tag other than 8 is skipped, so unrecognised fields are consumed
                        // without error.
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
