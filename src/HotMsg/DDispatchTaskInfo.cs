/*
 * Describes one task under way: two 64-bit values, two int scalars and five int lists, carried as
 * protobuf fields 1 to 9. It has no MessageID override, and SCDispatchHeroForTask and
 * SCHeroDispatch embed it. Encode writes every field in field-number order, with scalars as
 * varints and lists as packed blocks. Decode clears every member, then accepts each list in packed
 * or unpacked form.
 */
namespace HotMsg
{
    using System.Collections.Generic;

    using Google.Protobuf;
    
    // finishTime = 1, taskId = 2, taskSn = 3, heroId = 4, taskType = 5, value = 6, giftType = 7, itemSn = 8, itemCnt = 9
    public class DDispatchTaskInfo: MessageBase{
        
        public long finishTime{get;set;}
        
        public long taskId{get;set;}
        
        public int taskSn{get;set;}
        
        /// <summary>
        /// The five lists start empty and are never replaced by Decode; Decode only clears and
        /// refills them.
        /// </summary>
        public List<int> heroId{get;set;} = new List<int>();
        
        public List<int> taskType{get;set;} = new List<int>();
        
        public List<int> value{get;set;} = new List<int>();
        
        public int giftType{get;set;}
        
        public List<int> itemSn{get;set;} = new List<int>();
        
        public List<int> itemCnt{get;set;} = new List<int>();
        
        
        public override void Encode(CodedOutputStream writer)
        {
            // Scalars are written unconditionally, so a zero finishTime still costs a tag byte and
            // a value byte on the wire.
            writer.WriteTag(8);
            writer.WriteInt64(finishTime);

            writer.WriteTag(16);
            writer.WriteInt64(taskId);

            writer.WriteTag(24);
            writer.WriteInt32(taskSn);
            

            // Tag 34 is field 4 shifted left by 3 and ORed with wire type 2. Each list below
            // follows the same pattern, with tags 42, 50, 66 and 74 for fields 5, 6, 8 and 9, and
            // each block is written even when its list is empty.
            writer.WriteTag(34);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < heroId.Count; index++)
                {
                    int itor =heroId[index];
                listw.WriteInt32(itor);
                }
                
            });
            

            writer.WriteTag(42);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < taskType.Count; index++)
                {
                    int itor =taskType[index];
                listw.WriteInt32(itor);
                }
                
            });
            

            writer.WriteTag(50);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < value.Count; index++)
                {
                    int itor =value[index];
                listw.WriteInt32(itor);
                }
                
            });


            // giftType sits between the lists as field 7 with varint tag 56, which keeps the
            // output in field-number order.
            writer.WriteTag(56);
            writer.WriteInt32(giftType);
            

            // itemSn and itemCnt are written and read independently, and nothing here checks that
            // their lengths agree.
            writer.WriteTag(66);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < itemSn.Count; index++)
                {
                    int itor =itemSn[index];
                listw.WriteInt32(itor);
                }
                
            });
            

            writer.WriteTag(74);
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
            // Every member is reset before the loop, so a reused instance starts clean. Lists are
            // cleared in place rather than replaced, so any reference to them held elsewhere sees
            // the new contents.
            finishTime = default(long);

            taskId = default(long);

            taskSn = default(int);

            heroId.Clear();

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
                    // Tags not listed below, including a known field number arriving with a
                    // different wire type, fall here and are skipped.
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        finishTime = reader.ReadInt64();
                        break;}
                    case 16:
                    {
                        taskId = reader.ReadInt64();
                        break;}
                    case 24:
                    {
                        taskSn = reader.ReadInt32();
                        break;}
                    // Each list has two cases: the varint tag (32 = 4 << 3) for unpacked values
                    // and the length-delimited tag (34) for a packed run. Both append, so heroId
                    // sent packed as 5, 7 followed by an unpacked 9 ends as 5, 7, 9.
                    case 32:
                    {
                        reader.ReadRepeatedUnPacked(32,listr =>
                        {
                            int itor =listr.ReadInt32();
                            heroId.Add(itor);
                        });
                        break;
                    }
                    case 34:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            heroId.Add(itor);
                        });
                        break;
                    }
                    case 40:
                    {
                        reader.ReadRepeatedUnPacked(40,listr =>
                        {
                            int itor =listr.ReadInt32();
                            taskType.Add(itor);
                        });
                        break;
                    }
                    case 42:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            taskType.Add(itor);
                        });
                        break;
                    }
                    case 48:
                    {
                        reader.ReadRepeatedUnPacked(48,listr =>
                        {
                            int itor =listr.ReadInt32();
                            value.Add(itor);
                        });
                        break;
                    }
                    case 50:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            value.Add(itor);
                        });
                        break;
                    }
                    // Field 7 is a plain scalar, so a repeated tag 56 overwrites the earlier value
                    // instead of appending.
                    case 56:
                    {
                        giftType = reader.ReadInt32();
                        break;}
                    case 64:
                    {
                        reader.ReadRepeatedUnPacked(64,listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemSn.Add(itor);
                        });
                        break;
                    }
                    case 66:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemSn.Add(itor);
                        });
                        break;
                    }
                    case 72:
                    {
                        reader.ReadRepeatedUnPacked(72,listr =>
                        {
                            int itor =listr.ReadInt32();
                            itemCnt.Add(itor);
                        });
                        break;
                    }
                    case 74:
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
