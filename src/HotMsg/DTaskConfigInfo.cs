/*
 * Describes an offered task: a 64-bit taskId, the int values taskSn and giftType, and four int
 * lists, carried as protobuf fields 1 to 7. Its layout follows DDispatchTaskInfo without
 * finishTime and heroId, but from taskType on its field numbers are two lower (taskType is 3 here
 * and 5 there), so tags cannot be copied between the two classes. SCHeroDispatch embeds a list of
 * these. Encode writes every field in number order, and Decode accepts each list packed or
 * unpacked.
 */
namespace HotMsg
{
    using System.Collections.Generic;

    using Google.Protobuf;
    
    // taskId = 1, taskSn = 2, taskType = 3, value = 4, giftType = 5, itemSn = 6, itemCnt = 7
    public class DTaskConfigInfo: MessageBase{
        
        public long taskId{get;set;}
        
        public int taskSn{get;set;}
        
        public List<int> taskType{get;set;} = new List<int>();
        
        public List<int> value{get;set;} = new List<int>();
        
        public int giftType{get;set;}
        
        public List<int> itemSn{get;set;} = new List<int>();
        
        /// <summary>
        /// itemSn and itemCnt are filled independently, and Decode does not check that their
        /// lengths match.
        /// </summary>
        public List<int> itemCnt{get;set;} = new List<int>();
        
        
        public override void Encode(CodedOutputStream writer)
        {
            // taskId is a 64-bit varint, while taskSn and giftType are 32-bit. All three are
            // written even when zero.
            writer.WriteTag(8);
            writer.WriteInt64(taskId);

            writer.WriteTag(16);
            writer.WriteInt32(taskSn);
            

            // Tag 26 is field 3 with wire type 2, a packed block. value, itemSn and itemCnt repeat
            // the pattern with tags 34, 50 and 58, and each block is written even for an empty
            // list.
            writer.WriteTag(26);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < taskType.Count; index++)
                {
                    int itor =taskType[index];
                listw.WriteInt32(itor);
                }
                
            });
            

            writer.WriteTag(34);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < value.Count; index++)
                {
                    int itor =value[index];
                listw.WriteInt32(itor);
                }
                
            });


            // giftType is field 5, written with varint tag 40 between the list blocks.
            writer.WriteTag(40);
            writer.WriteInt32(giftType);
            

            writer.WriteTag(50);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < itemSn.Count; index++)
                {
                    int itor =itemSn[index];
                listw.WriteInt32(itor);
                }
                
            });
            

            writer.WriteTag(58);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < itemCnt.Count; index++)
                {
                    int itor =itemCnt[index];
                listw.WriteInt32(itor);
                }
                
            });
        }
        
        public override void Decode(CodedInputStream reader)
        {
            // All seven members are reset first, with lists cleared in place. An instance reused
            // across Decode calls therefore holds only the latest message's values.
            taskId = default(long);

            taskSn = default(int);

            taskType.Clear();

            value.Clear();

            giftType = default(int);

            itemSn.Clear();

            itemCnt.Clear();


            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    // Unlisted tags, such as field 1 arriving with a non-varint wire type, are
                    // skipped rather than read.
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        taskId = reader.ReadInt64();
                        break;}
                    case 16:
                    {
                        taskSn = reader.ReadInt32();
                        break;}
                    // Tag 24 carries one unpacked taskType value per tag, and tag 26 carries a
                    // packed run. Both append, so values from mixed encodings land in arrival
                    // order: packed 1, 2 followed by an unpacked 3 gives 1, 2, 3.
                    case 24:
                    {
                        reader.ReadRepeatedUnPacked(24,listr =>
                        {
                            int itor =listr.ReadInt32();
                            taskType.Add(itor);
                        });
                        break;
                    }
                    case 26:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            taskType.Add(itor);
                        });
                        break;
                    }
                    case 32:
                    {
                        reader.ReadRepeatedUnPacked(32,listr =>
                        {
                            int itor =listr.ReadInt32();
                            value.Add(itor);
                        });
                        break;
                    }
                    case 34:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            value.Add(itor);
                        });
                        break;
                    }
                    // A repeated tag 40 overwrites giftType, so only the last occurrence survives.
                    case 40:
                    {
                        giftType = reader.ReadInt32();
                        break;}
                    case 48:
                    {
                        reader.ReadRepeatedUnPacked(48,listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemSn.Add(itor);
                        });
                        break;
                    }
                    case 50:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemSn.Add(itor);
                        });
                        break;
                    }
                    case 56:
                    {
                        reader.ReadRepeatedUnPacked(56,listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemCnt.Add(itor);
                        });
                        break;
                    }
                    case 58:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemCnt.Add(itor);
                        });
                        break;}
                }
            }
        }
    }
}
