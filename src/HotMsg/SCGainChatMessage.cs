/*
 * Carries a chat room, a list of chat messages and an optional unsigned return value, laid out as
 * fields 1 to 3. The room and each message are nested messages written by their own Encode
 * methods, and the return value is a varint. Decode clears only the message list before reading.
 * The room object and ret are replaced only when their tags appear, and otherwise keep their
 * earlier contents.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCGainChatMessage : MessageBase
    {
        public override int MessageID { get { return 2202; } }

        public DChatRoomInfo chatRoom { get; set; }
        public List<DChatMessageInfo> chatMessage { get; set; } = new List<DChatMessageInfo>();
        private bool has__pbn__ret;
        private uint __pbn__ret;
        /// <summary>
        /// The setter marks ret as specified, but Encode looks only at the value. So a ret set to 0
        /// is not sent, and Resetret does not stop a nonzero value from being sent.
        /// </summary>
        public uint ret
        {
            get { return __pbn__ret; }
            set
            {
                has__pbn__ret = true;
                __pbn__ret = value;
            }
        }
        public bool retSpecified
        {
            get { return has__pbn__ret; }
        }
        public void Resetret()
        {
            has__pbn__ret = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // The room is left out when it is null. The callback checks for null again before
            // encoding.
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
            // One tag 18 and one nested body are written per entry, in list order. A null entry
            // still produces the tag, with an empty body.
            for (int i = 0; i < this.chatMessage.Count; i++)
            {
                writer.WriteTag(18);
                DChatMessageInfo itor;
                itor = this.chatMessage[i];
                writer.WriteMessage((msrw) =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // Tag 24 is field 3, varint (3 << 3 | 0).
            if (ret != default(uint))
            {
                writer.WriteTag(24);
                writer.WriteUInt32(ret);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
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
                            // The new DChatMessageInfo is built inside the callback, and whatever
                            // o holds after ReadMessage returns is appended.
                            DChatMessageInfo o = null;
                            reader.ReadMessage((msgr) =>
                            {
                                o = new DChatMessageInfo();
                                o.Decode(msgr);
                            });
                            chatMessage.Add(o);
                            break;
                        }
                    case 24:
                        {
                            ret = reader.ReadUInt32();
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
