// Stand-in for the main client's network managers: each request builds its protocol message and
// hands it to the network layer; the answers come back through the message handlers.
using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using msg;

// Writes a request's fields and hands the bytes, under the request's message id, to the network.
public static partial class NetRequest
{
    public static void Send(int id, Action<CodedOutputStream> write)
    {
        using (var stream = new MemoryStream())
        {
            var output = new CodedOutputStream(stream);
            write(output);
            output.Flush();
            Net.Send(id, stream.ToArray());
        }
    }

    public static void WriteInt(CodedOutputStream output, int tag, long value)
    {
        output.WriteTag((uint)tag);
        output.WriteInt64(value);
    }
}

public partial class NetManager : Singleton<NetManager>
{
    /// <summary>Connected while the host has a sender registered.</summary>
    public bool IsConnected { get { return Net.Sender != null || Functions.Net.Sender != null; } }
}

public partial class NewChatNetManager : Singleton<NewChatNetManager>
{
    public bool IsConnected;
    public bool _connecting;
}

public partial class NetConnectManager : Singleton<NetConnectManager>
{
    public int UnConnectTipCount, KickCount;

    public void UnConnectTip() { UnConnectTipCount++; }
    public void KickPlayer() { KickCount++; }
}

public partial class ShopNetManager : Singleton<ShopNetManager>
{
    /// <summary>Asks the server for an order id for the store item.</summary>
    public void RequestRechargeOrder(int sn)
    {
        NetRequest.Send(2501, o => NetRequest.WriteInt(o, 16, sn));
    }
}

public partial class RankNetManager : Singleton<RankNetManager>
{
    /// <summary>Ranking kinds as the server numbers them.</summary>
    public const int GlobalRank = 1, LocalRank = 2, AllianceRank = 3;

    public void RequestGlobalRankData() { Request(GlobalRank); }
    public void RequestLocalRankData() { Request(LocalRank); }
    public void RequestAllianceRankData() { Request(AllianceRank); }

    public void RequestAllRankData()
    {
        RequestGlobalRankData();
        RequestLocalRankData();
        RequestAllianceRankData();
    }

    public void RequestMineRankData() { NetRequest.Send(6021, o => { }); }

    void Request(int type) { NetRequest.Send(1901, o => NetRequest.WriteInt(o, 8, type)); }
}

public partial class ChatNetManager : Singleton<ChatNetManager>
{
    /// <summary>Asks for the messages of the room the chat model shows.</summary>
    public void RequestChatMsg()
    {
        NetRequest.Send(2201, o => NetRequest.WriteInt(o, 8, (int)NewChatModel.Instance.roomType));
    }
}

public partial class AdNetManager : Singleton<AdNetManager>
{
    public AdType CurrentAdType;

    public void WatchAdverRewardStart(AdType type)
    {
        CurrentAdType = type;
        NetRequest.Send(185, o => NetRequest.WriteInt(o, 8, (int)type));
    }

    public void GetAdReward()
    {
        NetRequest.Send(187, o => NetRequest.WriteInt(o, 8, (int)CurrentAdType));
    }
}

// Offline guide data: answers the guide's requests from messages kept by key, with no network.
public partial class GuideOfflineManager : Singleton<GuideOfflineManager>
{
    public static bool UseLocalData;
    public static Dictionary<int, SCSummonHero> SummonHeroes = new Dictionary<int, SCSummonHero>();
    public static Dictionary<KeyValuePair<int, int>, SCBuildingTimer> BuildingTimers = new Dictionary<KeyValuePair<int, int>, SCBuildingTimer>();
    public Dictionary<int, SCStageLevelBattle> StageLevelBattles = new Dictionary<int, SCStageLevelBattle>();
    public Dictionary<int, SCBattleResult> BattleResults = new Dictionary<int, SCBattleResult>();

    public static bool IsUseLocalData() { return UseLocalData; }

    public static SCSummonHero GetSCSummonHero(int guideId)
    {
        SummonHeroes.TryGetValue(guideId, out var msg);
        return msg;
    }

    public static SCBuildingTimer GetSCBuildingTimer(int buildingId, int trainId)
    {
        BuildingTimers.TryGetValue(new KeyValuePair<int, int>(buildingId, trainId), out var msg);
        return msg;
    }

    /// <summary>The stage battle kept for the level.</summary>
    public SCStageLevelBattle GetSCStageLevelBattle(int kind, int levelId)
    {
        StageLevelBattles.TryGetValue(levelId, out var msg);
        return msg;
    }

    public SCBattleResult GetSCBattleResult(int levelId)
    {
        BattleResults.TryGetValue(levelId, out var msg);
        return msg;
    }
}
