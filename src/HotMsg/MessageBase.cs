/*
 * Base of the messages here: subclasses implement Encode and Decode, and MessageID defaults to 0.
 */
namespace HotMsg
{
	public abstract class MessageBase
	{
		public abstract void Encode(Google.Protobuf.CodedOutputStream writer);
		public abstract void Decode(Google.Protobuf.CodedInputStream reader);
		
		public virtual int MessageID
		{
			get{ return 0;}
		}
	}

}
