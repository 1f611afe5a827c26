/*
 * Holds one grow-up entry as two varint fields, type under tag 8 and itemId under tag 16, both
 * always written. It has no MessageID of its own. CSHeroGrowUp embeds it and calls Decode on a
 * nested stream, and ReadTag returns 0 at that nested message's end, which ends this loop.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // type = 1, itemId = 2
    public class DHeroGrowUpItem: MessageBase{
        
        public int type{get;set;}
        
        public int itemId{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(type);

            writer.WriteTag(16);
            writer.WriteInt32(itemId);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            type = default(int);

            itemId = default(int);


            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        type = reader.ReadInt32();
                        break;}
                    case 16:
                    {
                        itemId = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
