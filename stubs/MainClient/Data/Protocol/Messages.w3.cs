// Stand-in for the main client's protocol classes of artifacts (equipment) and item use, with the
// field numbers of their HotMsg namesakes.
using System.Collections.Generic;
using ProtoBuf;
using Utils;

namespace msg
{
    [ProtoContract]
    public class DEquipment : msg_base
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int confId { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int exp { get; set; }
        [ProtoMember(5)] public bool locked { get; set; }
        [ProtoMember(6)] public int rank { get; set; }
    }

    [ProtoContract]
    public class CSEquipmentUpgrade : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public List<int> useIds { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class SCEquipmentUpgrade : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public DEquipment upgradeEquip { get; set; }
    }

    [ProtoContract]
    public class SCEquipmentLevelUp : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public DEquipment upgradeEquip { get; set; }
    }

    [ProtoContract]
    public class CSEquipmentLock : msg_base
    {
        [ProtoMember(1)] public int targetId { get; set; }
        [ProtoMember(2)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class SCEquipmentLock : msg_base
    {
        [ProtoMember(1)] public bool result { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int targetId { get; set; }
        [ProtoMember(4)] public bool locked { get; set; }
    }

    [ProtoContract]
    public class SCUseItemResChange : msg_base
    {
        [ProtoMember(1)] public int sn { get; set; }
        [ProtoMember(2)] public int resType { get; set; }
        [ProtoMember(3)] public long resNum { get; set; }
    }
}
