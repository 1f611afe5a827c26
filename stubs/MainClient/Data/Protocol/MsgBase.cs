// Stand-in for the main client's protocol base: msg_base, the protobuf-net message every msg.*
// class derives from. Serializing through msg_base writes the fields of the message's own type,
// as if it had been serialized as that type.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Serializers;

namespace Utils
{
    [ProtoContract(Serializer = typeof(MsgBaseSerializer), IgnoreUnknownSubTypes = true)]
    public class msg_base
    {
    }

    public sealed class MsgBaseSerializer : ISerializer<msg_base>
    {
        private delegate void Writer(ref ProtoWriter.State state, msg_base value);

        private static readonly ConcurrentDictionary<Type, Writer> writers = new ConcurrentDictionary<Type, Writer>();

        public SerializerFeatures Features
        {
            get { return SerializerFeatures.CategoryMessage | SerializerFeatures.WireTypeString; }
        }

        public msg_base Read(ref ProtoReader.State state, msg_base value)
        {
            throw new NotSupportedException("read a message as its own msg.* type");
        }

        public void Write(ref ProtoWriter.State state, msg_base value)
        {
            writers.GetOrAdd(value.GetType(), type => (Writer)typeof(MsgBaseSerializer)
                .GetMethod(nameof(WriteAs), BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(type).CreateDelegate(typeof(Writer)))(ref state, value);
        }

        private static void WriteAs<T>(ref ProtoWriter.State state, msg_base value) where T : msg_base
        {
            state.GetSerializer<T>().Write(ref state, (T)value);
        }
    }
}
