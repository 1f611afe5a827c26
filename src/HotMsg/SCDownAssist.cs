/*
 * Message 6222 carries resultCode as an always-written field 1 and an optional heroId as field 2,
 * whose assigned state is tracked by a private flag. Encode omits heroId when it is 0, and Decode
 * clears both the value and the flag before reading.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCDownAssist : MessageBase
    {
        private bool has__pbn__heroId;
        private int __pbn__heroId;

        public override int MessageID
        {
            get
            {
                return  6222;
            }
        }

        public int resultCode  { get; set; }
        public int heroId 
        {
        get 
        {
            return __pbn__heroId;
        }
        set 
        {
            has__pbn__heroId= true;
            __pbn__heroId= value;
        }
        }

        public bool heroIdSpecified
        {
            get
            {
                return has__pbn__heroId;
            }
        }

        /// <summary>
        /// Clears only the assigned flag and keeps the stored value, which is why Decode also
        /// zeroes __pbn__heroId directly.
        /// </summary>
        public void ResetheroId()
        {
            has__pbn__heroId= false;
        }

        public override void Encode(CodedOutputStream writer)
            {

                writer.WriteTag(8);
                writer.WriteInt32 (resultCode);
            // The test is on the value, so a heroId explicitly set to 0 is not sent, and a
            // receiver decoding with this class sees it as unspecified.
            if(heroId != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (heroId);
            }
    }

        public override void Decode(CodedInputStream reader)
        {
            // heroId is reset and stays unspecified when tag 16 is absent.
            resultCode = default(int);
            __pbn__heroId = default(int);
            ResetheroId();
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
                        // Assigning through the property setter marks heroId specified.
                        heroId= reader.ReadInt32();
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
