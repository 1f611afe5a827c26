/*
 * Message 6220 carries resultCode as an always-written field 1, and optional assistId, pos and
 * heroId as fields 2, 3 and 4, each with an assigned flag that its setter sets. The field numbers
 * are one higher than in CSSetAssist and DAssistHero, where the same names are fields 1 to 3, so
 * the tags here are 16, 24 and 32. Encode omits an optional field when its value is 0, and Decode
 * clears values and flags before reading.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCSetAssist : MessageBase
    {
        /// <summary>
        /// Each has-flag backs the matching Specified property. The Reset methods clear the flag
        /// and keep the stored value.
        /// </summary>
        private bool has__pbn__assistId;
        private int __pbn__assistId;
        private bool has__pbn__pos;
        private int __pbn__pos;
        private bool has__pbn__heroId;
        private int __pbn__heroId;

        public override int MessageID
        {
            get
            {
                return  6220;
            }
        }

        public int resultCode  { get; set; }
        public int assistId 
        {
        get 
        {
            return __pbn__assistId;
        }
        set 
        {
            has__pbn__assistId= true;
            __pbn__assistId= value;
        }
        }

        public bool assistIdSpecified
        {
            get
            {
                return has__pbn__assistId;
            }
        }

        public void ResetassistId()
        {
            has__pbn__assistId= false;
        }
        public int pos 
        {
        get 
        {
            return __pbn__pos;
        }
        set 
        {
            has__pbn__pos= true;
            __pbn__pos= value;
        }
        }

        public bool posSpecified
        {
            get
            {
                return has__pbn__pos;
            }
        }

        public void Resetpos()
        {
            has__pbn__pos= false;
        }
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

        public void ResetheroId()
        {
            has__pbn__heroId= false;
        }

        public override void Encode(CodedOutputStream writer)
            {

                writer.WriteTag(8);
                writer.WriteInt32 (resultCode);
            // The check is on the value, not on assistIdSpecified. For example, assistId = 0 sets
            // the flag, yet nothing is written, and a receiver decoding with this class reports
            // assistIdSpecified as false.
            if(assistId != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (assistId);
            }
            if(pos != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32 (pos);
            }
            if(heroId != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32 (heroId);
            }
    }

        public override void Decode(CodedInputStream reader)
        {
            // All fields are reset, so assistId, pos and heroId read back as 0 when
            // their tags are absent.
            resultCode = default(int);
            // The backing fields are written directly rather than through the setters, because the
            // setters would set the flags to true.
            __pbn__assistId = default(int);
            has__pbn__assistId = false;
            __pbn__pos = default(int);
            has__pbn__pos = false;
            __pbn__heroId = default(int);
            has__pbn__heroId = false;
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
                        // Assignment goes through the setter, so a flag becomes true only for tags
                        // present in the body. A body carrying just tag 8 leaves all three flags
                        // false.
                        assistId= reader.ReadInt32();
                        break;
                    }

                    case 24:
                    {
                        pos= reader.ReadInt32();
                        break;
                    }

                    case 32:
                    {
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
