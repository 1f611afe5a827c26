/*
 * Messages derive from this: decode from a protobuf stream, encode to one, and report an id.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public abstract class MessageBase
    {
        protected MessageBase()
        {
        }

        public abstract void Decode(CodedInputStream reader);
        public abstract void Encode(CodedOutputStream writer);

        public abstract int MessageID { get; }
    }
}
