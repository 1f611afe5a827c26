// Stand-in for the main client's own item views and small UI components that hot windows find
// on their prefabs and fill; they keep what is set on them.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class AdaptiveCostButton1 : MonoBehaviour { }
public partial class AlchemyLabCraftFirstItemScript : MonoBehaviour { }
public partial class AlchemyLabCraftItemScript : MonoBehaviour { }
public partial class AllianceTitanBossItemButtonScript : MonoBehaviour { }
public partial class AnniversaryGiftItem : MonoBehaviour { }
public partial class ArtifactFeatureCard : MonoBehaviour { }
public partial class ArtifactItem1Script : MonoBehaviour { }
public partial class ArtifactItemForBagScript : MonoBehaviour { }
public partial class EditTeamAllianceWarEnemy : MonoBehaviour { }
public partial class HangoverScript : MonoBehaviour { }
public partial class HeadItemScript : MonoBehaviour { }
public partial class HeroBreakUpItem : MonoBehaviour { }
public partial class HeroDisplayHandle : MonoBehaviour { }
public partial class HeroOrTroopForBattleResult : MonoBehaviour { }
public partial class ItemBoxScript : MonoBehaviour { }
public partial class ItemForBattleResultScript : MonoBehaviour { }
public partial class ItemForDefeatBattleResultScript : MonoBehaviour { }
public partial class ItemForMineBattleResultScript : MonoBehaviour { }
public partial class LemuriaFeatureCard : MonoBehaviour { }
public partial class LevelEnemyItemScript : MonoBehaviour { }
public partial class MedalNumAutoSize : MonoBehaviour { }
public partial class PageView : MonoBehaviour { }
public partial class PlayerEnergyScript : MonoBehaviour { }
public partial class PvpBattleLogItemScript : MonoBehaviour { }
public partial class SliderProgress : MonoBehaviour { }
public partial class SliderProgressScript : MonoBehaviour { }
public partial class SpriteHolder : MonoBehaviour { }
public partial class SummonAirtfactColorControl : MonoBehaviour { }
public partial class SummonHeroColorControl : MonoBehaviour { }
public partial class SummonHeroItemScript : MonoBehaviour { }
public partial class SummonItemColorControl : MonoBehaviour { }
public partial class SummonTroopColorControl : MonoBehaviour { }
public partial class TokenForBattleResult : MonoBehaviour { }
public partial class TokenForPvpBattleResult : MonoBehaviour { }
public partial class TournamentBoxRewardItemScript : MonoBehaviour { }
public partial class TournamentRuleItem : MonoBehaviour { }
public partial class TrainGiftHeroItem : MonoBehaviour { }
public partial class TrainGiftPropItem : MonoBehaviour { }
public partial class TroopsItemForBagScript : MonoBehaviour { }
public partial class UIImageSlider : MonoBehaviour { }
public partial class ValidateInput : MonoBehaviour { }
public partial class AdManager : MonoBehaviour { }
public partial class TweenPosition : UTweener { }
