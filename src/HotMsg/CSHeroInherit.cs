/*
 * Sends two hero ids as varint fields 1 and 2 (tags 8 and 16), and both are written even when
 * zero. Decode zeroes them first, so an input lacking either tag leaves that id at 0. If a tag
 * appears twice, the last value read wins.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // heroId = 1, subHeroId = 2
    
    public class CSHeroInherit: MessageBase{
        
        public override int MessageID { get { return 1535;} }
        
        public int heroId{get;set;}
        
        public int subHeroId{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(heroId);

            writer.WriteTag(16);
            writer.WriteInt32(subHeroId);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            heroId = default(int);

            subHeroId = default(int);


            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    // Tags with any other number or wire type are skipped rather than rejected, so
                    // extra fields in the input are ignored.
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        heroId = reader.ReadInt32();
                        break;}
                    case 16:
                    {
                        subHeroId = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
