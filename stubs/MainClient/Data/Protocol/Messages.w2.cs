// Stand-in for the main client's protocol classes sent by the hero, raid and pve windows:
// protobuf-net contracts whose field numbers are those of their HotMsg namesakes.
using System.Collections.Generic;
using ProtoBuf;
using Utils;

namespace msg
{
    [ProtoContract]
    public class CSItemUse : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int count { get; set; }
    }

    [ProtoContract]
    public class CSHeroBreakUpgrade : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public List<int> useIds { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class CSResolveHero : msg_base
    {
        [ProtoMember(1)] public List<int> heroId { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class CSHeroLock : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class CSNewPveTakeBox : msg_base
    {
        [ProtoMember(1)] public int activitySN { get; set; }
        [ProtoMember(2)] public int boxId { get; set; }
    }

    [ProtoContract]
    public class CSGetPlayerInfo : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
        [ProtoMember(2)] public bool isRobot { get; set; }
        [ProtoMember(3)] public int teamId { get; set; }
    }

    [ProtoContract]
    public class CSMineDetailView : msg_base
    {
        [ProtoMember(1)] public int pvpBattleType { get; set; }
        [ProtoMember(2)] public long battleParam { get; set; }
    }

    [ProtoContract]
    public class CSGetBabelRankHumanInfo : msg_base
    {
        [ProtoMember(1)] public long humanId { get; set; }
    }
}
