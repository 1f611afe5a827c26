/*
 * Sends a hero id and two lists of DHeroGrowUpItem: field 1 as a varint, and fields 2 and 3 as
 * embedded messages written under one tag per item. Decode rebuilds both lists in arrival order
 * and hands each entry's contents to DHeroGrowUpItem.Decode, as Encode hands them to
 * DHeroGrowUpItem.Encode.
 */
namespace HotMsg
{
    using System.Collections.Generic;

    using Google.Protobuf;
    
    // heroId = 1, mainItem = 2, subItem = 3
    
    public class CSHeroGrowUp: MessageBase{
        
        public override int MessageID { get { return 1533;} }
        
        public int heroId{get;set;}
        
        public List<DHeroGrowUpItem> mainItem{get;set;} = new List<DHeroGrowUpItem>();
        
        public List<DHeroGrowUpItem> subItem{get;set;} = new List<DHeroGrowUpItem>();
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(heroId);

            // Unlike the packed int lists elsewhere, each item repeats tag 18 followed by its own
            // length-delimited body. A null entry writes no inner fields because the callback
            // checks for null.
            for(int index= 0;index < mainItem.Count;index++)
            {
                writer.WriteTag(18);
                DHeroGrowUpItem itor=mainItem[index];
                writer.WriteMessage(msrw => { if (itor != null) { itor.Encode(msrw); } });
            }
            
            for(int index= 0;index < subItem.Count;index++)
            {
                writer.WriteTag(26);
                DHeroGrowUpItem itor=subItem[index];
                writer.WriteMessage(msrw => { if (itor != null) { itor.Encode(msrw); } });
            }
        }
        
        public override void Decode(CodedInputStream reader)
        {
            heroId = default(int);

            mainItem.Clear();

            subItem.Clear();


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
                        heroId = reader.ReadInt32();
                        break;}
                    case 18:
                    {
                        // itor is assigned only inside the ReadMessage callback, which decodes the
                        // item within that nested message's bounds. Whatever it holds afterwards
                        // is appended, so two tag-18 bodies become mainItem[0] and mainItem[1] in
                        // wire order, even if tag-26 bodies arrive between them.
                        DHeroGrowUpItem itor=null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DHeroGrowUpItem();
                            itor.Decode(msgr);
                        });
                        mainItem.Add(itor);
                        break;
                    }
                    case 26:
                    {
                        DHeroGrowUpItem itor=null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DHeroGrowUpItem();
                            itor.Decode(msgr);
                        });
                        subItem.Add(itor);
                        break;
                    }
                }
            }
        }
    }
}
