/*
 * Lists closeActivitySn as a packed repeated int field 1 and carries an optional DDropInfo as
 * field 2. Encode writes the list under tag 10 (field 1, wire type 2), and it adds tag 18 only
 * when dDropInfo is non-null. Decode clears the list and accepts it both unpacked (tag 8) and
 * packed (tag 10), appending values in arrival order.
 */
namespace HotMsg
{
    public class SCNewBattlepassEndReward : MessageBase
    {
        public override int MessageID => 2781;

        public System.Collections.Generic.List<int> closeActivitySn { get; set; } = new System.Collections.Generic.List<int>();

        public DDropInfo dDropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(10);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.closeActivitySn.Count;itor<_len;itor=itor+1){var item = closeActivitySn[itor];listw.WriteInt32(item);}});
            if (dDropInfo != null)
            {
                writer.WriteTag(18);
                writer.WriteMessage((msrw)=>{if (dDropInfo != null) { dDropInfo.Encode(msrw); }});
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // The list is cleared instead of replaced, so a held reference to it sees the newly
            // decoded values.
            closeActivitySn.Clear();
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    reader.ReadRepeatedUnPacked(8,(listr)=>{int __pbn__value = listr.ReadInt32();this.closeActivitySn.Add(__pbn__value);});
                    break;
                    case 10:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.closeActivitySn.Add(__pbn__value);});
                    break;
                    case 18:
                    // A new DDropInfo is built for each tag 18, so repeated occurrences leave only
                    // the last one.
                    reader.ReadMessage((msgr)=>{dDropInfo = new DDropInfo();dDropInfo.Decode(msgr);});
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
