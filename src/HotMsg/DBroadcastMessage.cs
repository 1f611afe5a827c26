/*
 * Carries a broadcast made of three parts: a type number (field 1), an opaque byte payload (field
 * 2) and a list of unsigned 64-bit user ids (field 3). Encode writes all three unconditionally,
 * with the id list in packed form under tag 26. Decode first resets each field, so anything absent
 * from the input comes back as 0, null or an empty list. It then fills the fields from the stream.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DBroadcastMessage : MessageBase
    {
        public uint broadcastType { get; set; }
        public byte[] content { get; set; }
        public List<ulong> targetUids { get; set; } = new List<ulong>();
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteUInt32(broadcastType);
            writer.WriteTag(18);
            // CopyFrom copies the array into the ByteString, so changing content after this call
            // does not change what was written.
            writer.WriteBytes(ByteString.CopyFrom(content));
            writer.WriteTag(26);
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < targetUids.Count; i++)
                {
                    ulong itor = targetUids[i];
                    listw.WriteUInt64(itor);
                }
            });
        }
        public override void Decode(CodedInputStream reader)
        {
            broadcastType = default(uint);
            content = null;
            targetUids.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            broadcastType = reader.ReadUInt32();
                            break;
                        }
                    case 18:
                        {
                            // ToByteArray returns a fresh array, so content does not share storage
                            // with the reader's buffer.
                            content = reader.ReadBytes().ToByteArray();
                            break;
                        }
                    // Tag 24 is field 3 in unpacked varint form (3 << 3 | 0), and tag 26 is the
                    // packed form (3 << 3 | 2). Both append to targetUids, so a sender may use
                    // either form or mix them.
                    case 24:
                        {
                            reader.ReadRepeatedUnPacked(24, (listr) =>
                            {
                                ulong o = listr.ReadUInt64();
                                targetUids.Add(o);
                            });
                            break;
                        }
                    case 26:
                        {
                            reader.ReadRepeated((listr) =>
                            {
                                ulong itor;
                                itor = listr.ReadUInt64();
                                targetUids.Add(itor);
                            });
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
