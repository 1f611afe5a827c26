/*
 * Returns a list of DNewBattlepassInfo entries as repeated field 1. Encode writes one tag 10 and
 * one embedded message for each list element. Decode clears the list, decodes each tag 10 into a
 * fresh DNewBattlepassInfo and appends it, and skips other tags.
 */
namespace HotMsg
{
    public class SCNewBattlepassInfos : MessageBase
    {
        public override int MessageID => 2776;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            for (int i=0,_len = newBattlepassInfo.Count;i<_len;i=i+1)
            {
                writer.WriteTag(10);
                {
                    // A loop-local copy gives each callback its own element. A null element still
                    // gets tag 10, but its callback encodes no fields.
                    var itor = newBattlepassInfo[i];
                    writer.WriteMessage((msrw)=>{if (itor != null) { itor.Encode(msrw); }});
                }
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            newBattlepassInfo.Clear();
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 10:
                    {
                        DNewBattlepassInfo __pbn__value = null;
                        reader.ReadMessage((msgr)=>{__pbn__value = new DNewBattlepassInfo();__pbn__value.Decode(msgr);});
                        this.newBattlepassInfo.Add(__pbn__value);
                    }
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }

        public System.Collections.Generic.List<DNewBattlepassInfo> newBattlepassInfo { get; set; } = new System.Collections.Generic.List<DNewBattlepassInfo>();

    }
}
