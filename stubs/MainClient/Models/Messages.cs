// Stand-in for the main client's protocol classes that its models keep:
// protobuf-net contracts with the field numbers of their HotMsg namesakes.
using System.Collections.Generic;
using ProtoBuf;
using Utils;

namespace msg
{
    [ProtoContract]
    public partial class SCBuildingTimer : msg_base
    {
        [ProtoMember(1)] public long id { get; set; }
        [ProtoMember(2)] public long leftTime { get; set; }
        [ProtoMember(3)] public int type { get; set; }
        [ProtoMember(4)] public int buildId { get; set; }
    }

    [ProtoContract]
    public partial class DSevenDailyInfo : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int droppId { get; set; }
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public long param { get; set; }
    }

    [ProtoContract]
    public partial class DZChatRoomInfo : msg_base
    {
        [ProtoMember(1)] public string roomId { get; set; }
        [ProtoMember(2)] public uint roomType { get; set; }
        [ProtoMember(3)] public uint roomSubType { get; set; }
    }

    [ProtoContract]
    public partial class DChapterTaskInfo : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public long currentValue { get; set; }
        [ProtoMember(3)] public bool isAward { get; set; }
        [ProtoMember(4)] public bool canAward { get; set; }
    }

    [ProtoContract]
    public partial class SCSyncChapterInfo : msg_base
    {
        [ProtoMember(1)] public int chapterId { get; set; }
        [ProtoMember(2)] public bool isAward { get; set; }
        [ProtoMember(3)] public List<DChapterTaskInfo> chapterTaskInfos { get; set; } = new List<DChapterTaskInfo>();
        [ProtoMember(4)] public DDropInfo reward { get; set; }
    }
}
