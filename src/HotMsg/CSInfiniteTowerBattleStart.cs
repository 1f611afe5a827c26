/*
 * Carries an optional integer ident as protobuf field 1 under message number 6223, with a private
 * flag recording whether it was ever assigned. Encode writes it only when it is nonzero, and
 * Decode assigns it from tag 8, which also marks it specified.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSInfiniteTowerBattleStart : MessageBase
    {
        /// <summary>
        /// Set by the ident setter and cleared only by Resetident; the stored value itself is left
        /// unchanged by Resetident.
        /// </summary>
        private bool has__pbn__ident;
        private int __pbn__ident;

        public override int MessageID
        {
            get
            {
                return  6223;
            }
        }

        public int ident 
        {
        get 
        {
            return __pbn__ident;
        }
        set 
        {
            has__pbn__ident= true;
            __pbn__ident= value;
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
            has__pbn__ident= false;
        }

        public override void Encode(CodedOutputStream writer)
            {
            // The test is on the value, not the flag, so an ident explicitly set to 0 is not
            // written.
            if(ident != default(int))
            {
                writer.WriteTag(8);
                writer.WriteInt32 (ident);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        ident= reader.ReadInt32();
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
