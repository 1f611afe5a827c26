/*
 * Message 6209 carries ret as an always-written field 1, optional flag and level as fields 2 and 4
 * with per-field assigned flags, and an optional nested DDropInfo as field 3. Encode writes the
 * fields in tag order and omits flag and level when they are 0, and dropInfo when it is null.
 * Decode builds a new DDropInfo each time tag 26 appears.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCBattlepassTwoGainLevelReward : MessageBase
    {
        /// <summary>
        /// has__pbn__flag and has__pbn__level record whether the matching setter ran. Resetflag and
        /// Resetlevel clear only these flags, not the stored values.
        /// </summary>
        private bool has__pbn__flag;
        private int __pbn__flag;
        private bool has__pbn__level;
        private int __pbn__level;

        public override int MessageID
        {
            get
            {
                return  6209;
            }
        }

        public int ret  { get; set; }
        public int flag 
        {
        get 
        {
            return __pbn__flag;
        }
        set 
        {
            has__pbn__flag= true;
            __pbn__flag= value;
        }
        }

        public bool flagSpecified
        {
            get
            {
                return has__pbn__flag;
            }
        }

        public void Resetflag()
        {
            has__pbn__flag= false;
        }
        public DDropInfo dropInfo  { get; set; }
        public int level 
        {
        get 
        {
            return __pbn__level;
        }
        set 
        {
            has__pbn__level= true;
            __pbn__level= value;
        }
        }

        public bool levelSpecified
        {
            get
            {
                return has__pbn__level;
            }
        }

        public void Resetlevel()
        {
            has__pbn__level= false;
        }

        public override void Encode(CodedOutputStream writer)
            {

                writer.WriteTag(8);
                writer.WriteInt32 (ret);
            // The check uses the value, not flagSpecified, so a flag explicitly set to 0 is left
            // out of the output.
            if(flag != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (flag);
            }

            if(dropInfo!=null)
            {
                 // Tag 26 is field 3 with the length-delimited wire type; it carries the nested
                 // DDropInfo body written by the callback.
                 writer.WriteTag(26);
                writer.WriteMessage(msrw =>
                {

                    if(dropInfo != null)
                    {
                        dropInfo.Encode(msrw);
                    }
                });
            }
            if(level != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32 (level);
            }

    }

        public override void Decode(CodedInputStream reader)
        {
            // Only ret is reset here. On a reused instance, flag, level and dropInfo keep their
            // previous contents when their tags are absent from the body.
            ret = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        ret = reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        flag= reader.ReadInt32();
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

                    // Tag 32 is field 4 with the varint wire type; the setter marks level
                    // specified.
                    case 32:
                    {
                        level= reader.ReadInt32();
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
