/*
 * Returns result, teamId and the item id list under identifier 1407, as fields 1, 2 and 3. It
 * holds the same teamId and itemIds as CSTeamItemEdit, but each is shifted by one field number
 * because result comes first. The two classes' tags therefore do not match.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCTeamItemEdit : MessageBase
    {
        public override int MessageID { get { return 1407; } }

        public bool result { get; set; }

        public int teamId { get; set; }

        public List<int> itemIds { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);

            writer.WriteTag(16);
            writer.WriteInt32(this.teamId);

            // Tag 26 is (3 << 3) | 2, which is field 3 packed; in CSTeamItemEdit the same list
            // uses tag 18.
            writer.WriteTag(26);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in itemIds)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            this.teamId = 0;
            // Cleared in place before reading, so entries do not carry over from an earlier
            // decode.
            itemIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.result = reader.ReadBool();
                        break;
                    case 16:
                        this.teamId = reader.ReadInt32();
                        break;
                    // Tag 24 is the unpacked varint form of field 3, and both forms append to
                    // itemIds.
                    case 24:
                        reader.ReadRepeatedUnPacked(24, listr =>
                        {
                            var key = listr.ReadInt32();
                            itemIds.Add(key);
                        });
                        break;
                    case 26:
                        reader.ReadRepeated(listr =>
                        {
                            var key = listr.ReadInt32();
                            itemIds.Add(key);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
