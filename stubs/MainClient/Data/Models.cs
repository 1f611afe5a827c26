// Stand-in for the main client's models and managers, reached through Singleton<T>.Instance
// or X.Instance: plain state the code reads and sets.
using System.Collections.Generic;

public partial class HeroModel : Singleton<HeroModel>
{
}

public partial class PlayerModel : Singleton<PlayerModel>
{
}

public partial class ItemModel : Singleton<ItemModel>
{
}

public partial class AllianceModel : Singleton<AllianceModel>
{
}

public partial class MineBattleModel : Singleton<MineBattleModel>
{
}

public partial class ArtifactModel : Singleton<ArtifactModel>
{
}

public partial class PlayerInfoModel : Singleton<PlayerInfoModel>
{
}

public partial class OtherPlayerInfoModel : Singleton<OtherPlayerInfoModel>
{
}

public partial class ApplicationModel : Singleton<ApplicationModel>
{
}

public partial class DataCollectionManager : Singleton<DataCollectionManager>
{
}

public partial class MessageQueueManager : Singleton<MessageQueueManager>
{
}

public partial class GuideManager : Singleton<GuideManager>
{
}

public partial class JumpManager : Singleton<JumpManager>
{
}

public partial class SDKManager : Singleton<SDKManager>
{
}

public partial class BattleLogModel : Singleton<BattleLogModel>
{
}

public partial class PvpBoxModel : Singleton<PvpBoxModel>
{
}

public partial class WorldMapModel : Singleton<WorldMapModel>
{
}
