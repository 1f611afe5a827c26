/*
 * Response message with ID 127 holding one bool, result, as field 1 (tag 8). result uses a -1/0/1
 * tri-state, and Encode writes the field only when it is true.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class SCChangeAvatar : MessageBase
	{

		public override int MessageID {get{return 127;}}

		public bool result {
			get{return __pbn__result == 1;}
			set{__pbn__result = value ? 1 : 0;}
		}
		public bool resultSpecified {
			get{return !(__pbn__result == -1);}
		}
		public void Resetresult()
		{
			__pbn__result = -1;
		}
		public override void Encode(CodedOutputStream writer)
		{
          
            if (result) {
                writer.WriteTag(8);
                writer.WriteBool(result);
            }
          
		}
		public override void Decode(CodedInputStream reader)
		{

            // Resetting first means that a message without tag 8, which is how a false result
            // arrives, ends with resultSpecified false and result reading false.
            Resetresult();
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {

                switch (tag) {
                    case 8: {
                            result = reader.ReadBool();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
        }
        private int __pbn__result = -1;
    }
}
