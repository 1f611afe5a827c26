/*
 * Sends the dispatch state as message 1526: a 64-bit reset time, a list of offered tasks as
 * DTaskConfigInfo, a list of tasks under way as DDispatchTaskInfo, and the current level and
 * experience. Nested entries are written one per tag and decoded by their own classes, while the
 * scalars are plain varints. Decode empties both lists and zeroes the scalars first, then fills
 * them in whatever order the tags arrive.
 */
namespace HotMsg
{
    using System.Collections.Generic;

    using Google.Protobuf;
    
    // taskResetTime = 1, canTakeTask = 2, doingTaskInfo = 3, currLevel = 4, currExp = 5
    
    public class SCHeroDispatch: MessageBase{
        
        public override int MessageID { get { return 1526;} }
        
        public long taskResetTime{get;set;}
        
        public List<DTaskConfigInfo> canTakeTask{get;set;} = new List<DTaskConfigInfo>();
        
        public List<DDispatchTaskInfo> doingTaskInfo{get;set;} = new List<DDispatchTaskInfo>();
        
        public int currLevel{get;set;}
        
        public int currExp{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(taskResetTime);

            // Each offered task gets its own tag 18 and length-delimited body, so the list's index
            // order is its order on the wire. A null entry writes no inner fields.
            for(int index= 0;index < canTakeTask.Count;index++)
            {
                writer.WriteTag(18);
                DTaskConfigInfo itor=canTakeTask[index];
                writer.WriteMessage(msrw => { if (itor != null) { itor.Encode(msrw); } });
            }
            
            for(int index= 0;index < doingTaskInfo.Count;index++)
            {
                writer.WriteTag(26);
                DDispatchTaskInfo itor=doingTaskInfo[index];
                writer.WriteMessage(msrw => { if (itor != null) { itor.Encode(msrw); } });
            }
            
            // Level and experience are fields 4 and 5, the same numbers SCChangeDispatchLevel uses
            // for them.
            writer.WriteTag(32);
            writer.WriteInt32(currLevel);

            writer.WriteTag(40);
            writer.WriteInt32(currExp);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            taskResetTime = default(long);

            canTakeTask.Clear();

            doingTaskInfo.Clear();

            currLevel = default(int);

            currExp = default(int);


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
                        taskResetTime = reader.ReadInt64();
                        break;}
                    case 18:
                    {
                        // itor starts as null and is assigned only inside the ReadMessage
                        // callback, and its final value is appended. Two tag-18 bodies therefore
                        // become canTakeTask[0] and canTakeTask[1] in arrival order, even if
                        // tag-26 bodies for doingTaskInfo arrive between them.
                        DTaskConfigInfo itor=null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DTaskConfigInfo();
                            itor.Decode(msgr);
                        });
                        canTakeTask.Add(itor);
                        break;
                    }
                    case 26:
                    {
                        DDispatchTaskInfo itor=null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DDispatchTaskInfo();
                            itor.Decode(msgr);
                        });
                        doingTaskInfo.Add(itor);
                        break;
                    }
                    case 32:
                    {
                        currLevel = reader.ReadInt32();
                        break;
                    }
                    case 40:
                    {
                        currExp = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
