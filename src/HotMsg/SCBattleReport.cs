/*
 * Message 1685 has no fields: Encode writes nothing, and Decode skips every tag until ReadTag
 * returns 0, so any payload is consumed and ignored.
 */
using Google.Protobuf;
using HotMsg;

namespace HotMsg
{
	public class SCBattleReport : MessageBase
	{
		public override int MessageID {
		  get { return 1685; }
	    }

        public override void Encode(CodedOutputStream writer)
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
				default:
				  reader.SkipLastField();
				  break;
			  }
			}
		}
    }
}
