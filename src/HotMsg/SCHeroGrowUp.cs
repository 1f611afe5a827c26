/*
 * Replies as message 1534 with a result flag, an optional error code, an embedded DHero and two
 * optional int values. errorCode, headPhotoSn and headEffectSn each pair a backing value with a
 * flag. The setter raises the flag, a Reset method lowers it, and the matching Specified property
 * reports it. Encode always writes result, but writes the other four only when they are non-zero
 * or non-null.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // result = 1, errorCode = 2, hero = 3, headPhotoSn = 4, headEffectSn = 5
    
    public class SCHeroGrowUp: MessageBase{
        
        public override int MessageID { get { return 1534;} }
        
        public bool result{get;set;}
        /// <summary>
        /// This flag is raised by the errorCode setter, including when Decode assigns a received
        /// value, and cleared only by ReseterrorCode. Clearing it does not change the stored value.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public int errorCode{
            get{ return __pbn__errorCode;}
            set{
                has__pbn__errorCode=true;
                __pbn__errorCode = value;
            }
        }
        ///<summary>
        /// Check if errorCode has a value
        ///</summary>
        public bool errorCodeSpecified { get { return has__pbn__errorCode;}}
        ///<summary>
        /// Reset errorCode
        ///</summary>
        public void ReseterrorCode(){has__pbn__errorCode=false;}

        public DHero hero{get;set;}
        private bool has__pbn__headPhotoSn;
        private int __pbn__headPhotoSn;
        public int headPhotoSn{
            get{ return __pbn__headPhotoSn;}
            set{
                has__pbn__headPhotoSn=true;
                __pbn__headPhotoSn = value;
            }
        }
        ///<summary>
        /// Check if headPhotoSn has a value
        ///</summary>
        public bool headPhotoSnSpecified { get { return has__pbn__headPhotoSn;}}
        ///<summary>
        /// Reset headPhotoSn
        ///</summary>
        public void ResetheadPhotoSn(){has__pbn__headPhotoSn=false;}

        private bool has__pbn__headEffectSn;
        private int __pbn__headEffectSn;
        public int headEffectSn{
            get{ return __pbn__headEffectSn;}
            set{
                has__pbn__headEffectSn=true;
                __pbn__headEffectSn = value;
            }
        }
        ///<summary>
        /// Check if headEffectSn has a value
        ///</summary>
        public bool headEffectSnSpecified { get { return has__pbn__headEffectSn;}}
        ///<summary>
        /// Reset headEffectSn
        ///</summary>
        public void ResetheadEffectSn(){has__pbn__headEffectSn=false;}
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);

            // The test is on the value, not on errorCodeSpecified. A code explicitly set to 0 is
            // therefore not sent, and after ReseterrorCode a non-zero stored value still is.
            // headPhotoSn and headEffectSn below follow the same rule.
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            
            // hero goes out as field 3, a length-delimited embedded message, only when it is
            // present, and its contents come from DHero.Encode.
            if(hero != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage(msrw => { if (hero != null) { hero.Encode(msrw); } });
            }
            
            if (headPhotoSn != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(headPhotoSn);
            }
            
            if (headEffectSn != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32(headEffectSn);
            }
        }
        
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset here. errorCode, hero, headPhotoSn and headEffectSn keep their
            // earlier values and flags when their tags are absent, so a reused instance can carry
            // them over from a previous message.
            result = default(bool);

            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        result = reader.ReadBool();
                        break;}
                    case 16:
                    {
                        // Assigning through the property raises has__pbn__errorCode, so
                        // errorCodeSpecified becomes true whenever tag 16 is present, even with
                        // the value 0.
                        errorCode = reader.ReadInt32();
                        break;}
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            hero = new DHero();
                            hero.Decode(msgr);
                        });
                        break;
                    }
                    case 32:
                    {
                        headPhotoSn = reader.ReadInt32();
                        break;}
                    case 40:
                    {
                        headEffectSn = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
