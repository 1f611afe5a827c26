/*
 * Converts messages between the MessageBase type, written with Google.Protobuf coded streams, and
 * msg_base types handled by protobuf-net. It writes the message to bytes with one library and
 * reads those bytes back with the other.
 */
using Utils;
using System.IO;
using Google.Protobuf;
using ProtoBuf;

namespace HotMsg
{
    public class MsgUtil
    {
        public static T ConvertToMain<T>(MessageBase msg)  where T : Utils.msg_base
        {
            T main = default;
            if (null == msg)
                return main;
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                CodedOutputStream stream = new CodedOutputStream(ms);
                msg.Encode(stream);
                // CodedOutputStream buffers its writes, so without Flush the MemoryStream could be
                // short and ToArray would return a truncated message.
                stream.Flush();
                bytes = ms.ToArray();
                main = Serializer.Deserialize<T>(new MemoryStream(bytes, 0, bytes.Length));
            }
            return main;
        }

        public static T ConvertToHot<T>(msg_base msg) where T : MessageBase, new()
        {
            T main = new T();
            // A null input yields a new, empty T here, whereas ConvertToMain returns default for
            // null.
            if (null == msg)
                return main;
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize<msg_base>(ms, msg);
                bytes = ms.ToArray();
            }
            CodedInputStream input = new CodedInputStream(bytes);
            main.Decode(input);
            return main;
        }

    }
}
