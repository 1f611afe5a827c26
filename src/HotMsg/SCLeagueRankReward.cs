/*
 * Wraps one optional DDropInfo as field 1 (tag 10, length-delimited). Encode writes nothing when
 * it is null. Decode builds a new DDropInfo for each tag 10 it reads, so the last occurrence wins,
 * and it skips other tags.
 */
namespace HotMsg
{
    public class SCLeagueRankReward : MessageBase
    {
        public override int MessageID => 2768;

        public DDropInfo dropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            if (dropInfo != null)
            {
                writer.WriteTag(10);
                writer.WriteMessage((msrw)=>{if (dropInfo != null) { dropInfo.Encode(msrw); }});
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 10:
                    reader.ReadMessage((msgr)=>{dropInfo = new DDropInfo();dropInfo.Decode(msgr);});
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
