/*
 * Replies as message 1524 with a result flag, an optional error code and an embedded DDropInfo.
 * The error code uses a setter that raises a private flag, which errorCodeSpecified reads and
 * ReseterrorCode lowers.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // result = 1, errorCode = 2, dropInfo = 3
    
    public class SCResetHeroTalent: MessageBase{
        
        public override int MessageID { get { return 1524;} }
        
        public bool result{get;set;}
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

        public DDropInfo dropInfo{get;set;}
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);

            // errorCode is written only when non-zero, whatever the flag says. A zero code leaves
            // tag 16 out, so a fresh instance decoding the message reads errorCode 0 with
            // errorCodeSpecified false.
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            
            // dropInfo is field 3, a length-delimited embedded message that is written only when
            // present.
            if(dropInfo != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage(msrw => { if (dropInfo != null) { dropInfo.Encode(msrw); } });
            }
        }
        
        public override void Decode(CodedInputStream reader)
        {
            // Decode resets only result, so errorCode and dropInfo keep values from earlier use
            // when their tags are missing. Whenever tag 26 arrives, dropInfo is replaced by a new
            // DDropInfo.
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
                        errorCode = reader.ReadInt32();
                        break;}
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
                        break;
                    }
                }
            }
        }
    }
}
