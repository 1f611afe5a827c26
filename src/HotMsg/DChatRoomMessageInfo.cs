/*
 * Bundles one chat room description with a list of chat messages, all carried as nested protobuf
 * messages. Encode writes the room under tag 10 only when it is set, then writes each message
 * under its own tag 18, handing the body to that object's Encode. Decode reverses this: it creates
 * a new object for each nested message and calls its Decode.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DChatRoomMessageInfo : MessageBase
    {
        public DChatRoomInfo chatRoom { get; set; }
        public List<DChatMessageInfo> chatMessage { get; set; } = new List<DChatMessageInfo>();
        public override void Encode(CodedOutputStream writer)
        {
            if (chatRoom != null)
            {
                writer.WriteTag(10);
                writer.WriteMessage((msrw) =>
                {
                    if (chatRoom != null)
                    {
                        chatRoom.Encode(msrw);
                    }
                });
            }
            // Each list entry gets its own tag and nested body, so the order in the list is the
            // order on the wire.
            for (int i = 0; i < this.chatMessage.Count; i++)
            {
                writer.WriteTag(18);
                DChatMessageInfo itor;
                itor = this.chatMessage[i];
                writer.WriteMessage((msrw) =>
                {
                    // A null entry still gets tag 18 and a WriteMessage call, but its body writes
                    // nothing.
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only chatMessage is cleared. chatRoom keeps its previous object unless tag 10
            // appears in this input.
            chatMessage.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            reader.ReadMessage((msgr) =>
                            {
                                chatRoom = new DChatRoomInfo();
                                chatRoom.Decode(msgr);
                            });
                            break;
                        }
                    case 18:
                        {
                            // o is created inside the callback, and the list receives whatever o
                            // holds after ReadMessage returns.
                            DChatMessageInfo o = null;
                            reader.ReadMessage((msgr) =>
                            {
                                o = new DChatMessageInfo();
                                o.Decode(msgr);
                            });
                            chatMessage.Add(o);
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
