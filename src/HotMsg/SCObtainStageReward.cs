/*
 * Message 6218 carries resultCode as an always-written field 1, an optional rewardId with an
 * assigned flag as field 2, and an optional nested DDropInfo as field 3. Encode omits rewardId
 * when it is 0 and dropInfo when it is null. Decode resets only resultCode and builds a new
 * DDropInfo for each tag 26.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCObtainStageReward : MessageBase
    {
        /// <summary>
        /// Set by the rewardId setter and cleared only by ResetrewardId, which leaves
        /// __pbn__rewardId unchanged.
        /// </summary>
        private bool has__pbn__rewardId;
        private int __pbn__rewardId;

        public override int MessageID
        {
            get
            {
                return  6218;
            }
        }

        public int resultCode  { get; set; }
        public int rewardId 
        {
        get 
        {
            return __pbn__rewardId;
        }
        set 
        {
            has__pbn__rewardId= true;
            __pbn__rewardId= value;
        }
        }

        public bool rewardIdSpecified
        {
            get
            {
                return has__pbn__rewardId;
            }
        }

        public void ResetrewardId()
        {
            has__pbn__rewardId= false;
        }
        public DDropInfo dropInfo  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {

                writer.WriteTag(8);
                writer.WriteInt32 (resultCode);
            // The test is on the value, so a rewardId explicitly set to 0 is not written.
            if(rewardId != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (rewardId);
            }

            if(dropInfo!=null)
            {
                 // Tag 26 is field 3 with the length-delimited wire type; the callback encodes the
                 // DDropInfo body.
                 writer.WriteTag(26);
                writer.WriteMessage(msrw =>
                {

                    if(dropInfo != null)
                    {
                        dropInfo.Encode(msrw);
                    }
                });
            }
    }

        public override void Decode(CodedInputStream reader)
        {
            // rewardId and dropInfo are not cleared here, so on a reused instance they keep their
            // earlier values when tags 16 or 26 are absent.
            resultCode = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        resultCode = reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        // The setter marks rewardId specified.
                        rewardId= reader.ReadInt32();
                        break;
                    }

                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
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
