// Stand-in for the main client's game data: heroes, troops, teams, items, artifacts, shop
// and alliance entries, with the members the code reads.
using System.Collections.Generic;

public partial class HeroData
{
}

public partial class TroopData
{
}

public partial class TeamData
{
}

public partial class ItemData
{
}

public partial class ArtifactData
{
}

public partial class ShopGemsItem
{
}

public partial class AllianceInfo
{
}

public partial class AllianceMemberInfo
{
}

public partial class RewardData
{
}

public partial class SpecialSkillInfo
{
}

public partial class ReqBaseData
{
}

public partial class TalentModel
{
}
