/*
 * Encodes one ranking row (rank, name, score) as protobuf fields 1 to 3 of a nested message with
 * no message ID. Encode always writes all three and substitutes an empty string for a null name.
 * Decode resets all three to their defaults, then reads tags until the end of input.
 */
using Google.Protobuf;

namespace HotMsg
{
    //极域擂台赛排行信息
    public class DRaceBalanceRankingInfo : MessageBase
    {

        public int rank
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int score
        {
            get;
            set;
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(rank);
            // Tag 18 is field 2 with length-delimited wire type, the form protobuf uses for
            // strings.
            writer.WriteTag(18u);
            writer.WriteString(name ?? "");
            writer.WriteTag(24u);
            writer.WriteInt32(score);
        }

        public override void Decode(CodedInputStream reader)
        {
            rank = 0;
            name = "";
            score = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            rank = reader.ReadInt32();
                            continue;
                        }
                    case 18u:
                        {
                            name = reader.ReadString();
                            continue;
                        }
                    case 24u:
                        {
                            score = reader.ReadInt32();
                            continue;
                        }
                }
                // Unknown tags are skipped, so extra fields in the input do not stop decoding.
                reader.SkipLastField();
            }
        }
    }
}
