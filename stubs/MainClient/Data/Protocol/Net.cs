// Stand-in for the main client's network layer: the game server is not here, so sending hands
// the message to whatever sender the host registered.
using System;
using Utils;

public static class Net
{
    /// <summary>The host's sender: message id, body bytes, whether to wait for the answer.</summary>
    public static Action<int, byte[], bool> Sender;

    public static void Send(int id, byte[] bytes, bool wait = true)
    {
        if (Sender != null)
            Sender(id, bytes, wait);
    }

    public static void Send(msg_base msg, bool wait = true)
    {
        Functions.Net.Send(msg, wait);
    }
}

namespace Functions
{
    public static class Net
    {
        /// <summary>The host's sender of main-client messages: the message, its bytes, wait.</summary>
        public static Action<msg_base, byte[], bool> Sender;

        public static void Send(msg_base msg, bool wait = true)
        {
            if (Sender == null)
                return;
            using (var stream = new System.IO.MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, msg);
                Sender(msg, stream.ToArray(), wait);
            }
        }
    }
}
