// Stand-in for the open parameters of the main client's own windows that hot code opens or reads.
using System;
using System.Collections.Generic;

public partial class Window_TwiceNotarizeScript : UIWindow { public partial class Param : UnitySetParamBase { public Action OK; public string TitleID; public string InfoID; public OpenTwiceNotarizeType OpenType; public string OKID; public Action CancelAc; public Action NotarizeAc; public string CancelID; public string NotarizeID; public Action CloseAc; } }
public partial class Window_VoucherPayScript : UIWindow { public partial class Param : UnitySetParamBase { public ShopGemsItem ShopGemsItem; public int BackWindowType; public Action NotEnoughTip; public object WindowData; } }
public partial class Window_ShopScript : UIWindow { public partial class Param : UnitySetParamBase { public OpenShopType OpenShopType; public Action CloseCallBack; } }
public partial class Window_HeroInfoScript : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; public OpenHeroInfoType OpenHeroInfoType; public int CurteamID; public Action OK; public Action OK_All; } }
public partial class Window_RedTwiceNotarizeScript : UIWindow { public partial class Param : UnitySetParamBase { public Action YesAc; public string TitleID; public string InfoID; public string YesID; public string NoID; public Action NoAc; } }
public partial class Window_TwiceTokenConfirmScript : UIWindow { public partial class Param : UnitySetParamBase { public Action Action_Confirm; public int NeedGemNum; public Action Action_Close; } }
public partial class Window_Summon : UIWindow { public partial class Param : UnitySetParamBase { public bool IsHomeScreenEnter; public bool NoRequest; public Action CloseAc; } }
public partial class Window_TwiceTokenConfirmForConstrustScript : UIWindow { public partial class Param : UnitySetParamBase { public Action<List<msg.DItemUse>> Callback; public Action ac2; public int ConfGameResourceSn; public int NeedGemNum; public int LackTokenNum; public int NeedTokenNum; } }
public partial class Window_TroopInfoScript : UIWindow { public partial class Param : UnitySetParamBase { public TroopData TroopData; public OpenTroopInfoType OpenTroopInfoType; public int CurteamID; } }
public partial class Window_ChapterBoxGetRewardScript : UIWindow { public partial class Param : UnitySetParamBase { public FromType FromType; public msg.DDropInfo DDropInfo; public string TitleText; public string SubTitleText; public Action Ok; public int reason; public int roundTime; public int roundTimeLimit; public string MissonID; public int BattleType; public int watchVideoReward; public int mineBattleType; public int mineBattleParam; public int canWatchVideo; public int QuestInfo; public int Difficulty; public int Id; public int ScoreNum; public int DifficultyScoreNum; public int DefeatsNum; public int EnemyScore; public int SelfScore; public bool IsSweepStageLevel; } }
public partial class Window_ArtifactInfoScript : UIWindow { public partial class Param : UnitySetParamBase { public ArtifactInfoType ArtifactInfoType; public ArtifactData ArtifactData; public bool IsFromSummon; public bool IsShowLock; public int CurteamID; public Action OKClick; public Action OKAllClick; } }
public partial class Window_TokTwiceNotarizeScript : UIWindow { public partial class Param : UnitySetParamBase { public Action CancelAc; public string TitleID; public string InfoID; public string CancelID; public string NotarizeID; public string TokenIcon; public int TokenNum; public Action NotarizeAc; public bool IsGoHeroList; public Action ShopAc; public Action CloseAc; } }
public partial class Window_PlayerLevelUpScript : UIWindow { public partial class Param : UnitySetParamBase { public Action DoNext; } }
public partial class Window_AddVitScript : UIWindow { public partial class Param : UnitySetParamBase { public int itemId; public int mineTeamId; } }
public partial class Window_OutOfPveEnergyScript : UIWindow { public partial class Param : UnitySetParamBase { public EnergyType energyType; public int goBackWindow; public object Data; } }
public partial class Window_FunctionOpenTip : UIWindow { public partial class Param : UnitySetParamBase { public string TitleID; public string InfoID; public IconType IconType; public string Icon; public string BtnID; public Action action; } }
public partial class Window_AllianceTwiceNotarizeScript : UIWindow { public partial class Param : UnitySetParamBase { public string TitleID; public string InfoID; public string OKID; public OpenAllianceTwiceNotarizeType OpenType; public string NotarizeID; public string CancelID; public Action NotarizeAc; public string BlueID; public Action BlueAc; } }
public partial class Window_MineOutOfEnergyScript : UIWindow { public partial class Param : UnitySetParamBase { public string TitleText; public string DescText; public int Type; public string MiddleText; public EnergyType energyType; public Action OnMiddleClick; } }
public partial class Window_HeroListScript : UIWindow { public partial class Param : UnitySetParamBase { public OnClickHeroType clickHeroType; public ItemData ItemData; } }
public partial class Window_ArtifactEvolveScript : UIWindow { public partial class Param : UnitySetParamBase { public ArtifactData ArtifactData; public ArtifactInfoType ArtifactInfoType; public bool IsShowLock; public Action OKClick; public Action OKAllClick; public bool IsFromSummon; public int CurteamID; } }
public partial class Window_StagePvpScript : UIWindow { public partial class Param : UnitySetParamBase { public StagePvpFrom StagePvpFrom; } }
public partial class Window_HeroLevelUpScript : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; public OpenHeroInfoType OpenHeroInfoType; } }
public partial class Window_ArtifactEvolveResultScript : UIWindow { public partial class Param : UnitySetParamBase { public ArtifactData OldArtifactData; public ArtifactData CurArtifactData; public Dictionary<int, ArtifactData> ArtifactDataDict; } }
public partial class Window_NewbieGift : UIWindow { public partial class Param : UnitySetParamBase { public int giftId; } }
public partial class Window_HeroEvolutionScript : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; public OpenHeroInfoType OpenHeroInfoType; } }
public partial class Window_HeroBreakLevelUp : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; public OpenHeroInfoType OpenHeroInfoType; } }
public partial class Window_Diamond1Gift : UIWindow { public partial class Param : UnitySetParamBase { public int giftId; } }
public partial class Window_TwiceNotarize2Script : UIWindow { public partial class Param : UnitySetParamBase { public Action NotarizeAc; public string TitleID; public string InfoID; public string CancelID; public string NotarizeID; public Action CancelAc; public bool IsCancelEnable; } }
public partial class Window_Talent : UIWindow { public partial class Param : UnitySetParamBase { public HeroData heroData; } }
public partial class Window_MineWarReadyScript : UIWindow { public partial class Param : UnitySetParamBase { public OpenMineWarReadyType OpenMineWarReadyType; } }
public partial class Window_MilitaryExpGift : UIWindow { public partial class Param : UnitySetParamBase { public int giftId; } }
public partial class Window_Friend : UIWindow { public partial class Param : UnitySetParamBase { public int type; } }
public partial class Window_EmailScript : UIWindow { public partial class Param : UnitySetParamBase { public int type; } }
public partial class Window_BuildTrainConsume : UIWindow { public partial class Param : UnitySetParamBase { public ConsumeType ConsumeType; public msg.SCBuildingTrain SCBuildingTrain; public ConfTrainningFormula ConfTrainningFormula; } }
public partial class Window_BattlePassOpenScript : UIWindow { public partial class Param : UnitySetParamBase { public string TitleText; public string DescText; } }
public partial class Window_BagUseItem1Script : UIWindow { public partial class Param : UnitySetParamBase { public int itemId; } }
public partial class Window_ArtifactLevelUpScript : UIWindow { public partial class Param : UnitySetParamBase { public ArtifactInfoType ArtifactInfoType; public ArtifactData ArtifactData; public bool IsShowLock; public Action OKClick; public Action OKAllClick; public bool IsFromSummon; public int CurteamID; } }
public partial class Window_AlchemyLabScript : UIWindow { public partial class Param : UnitySetParamBase { public int BuildingID; public int BuildingLevel; public bool NeedJump; } }
public partial class Window_VoucherGetDiamondScript : UIWindow { public partial class Param : UnitySetParamBase { public int DiamondCount; } }
public partial class Window_TwiceTokenConfirm1Script : UIWindow { public partial class Param : UnitySetParamBase { public string TitleText; public string DescText; public int NeedGemNum; public Action Action_Confirm; } }
public partial class Window_SetHeadScript : UIWindow { public partial class Param : UnitySetParamBase { public Action<int> ac; public Action ac2; } }
public partial class Window_PveGiveUpAd : UIWindow { public partial class Param : UnitySetParamBase { public int Id; } }
public partial class Window_MineListScript : UIWindow { public partial class Param : UnitySetParamBase { public bool IsEffect; } }
public partial class Window_LevelUpUseItem : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; } }
public partial class Window_HeroLevelUpByItem : UIWindow { public partial class Param : UnitySetParamBase { public bool IsFromHeroList; public HeroData HeroData; public ItemData ItemData; public int UseItemId; } }
public partial class Window_HeroInheritanceShow : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; public OpenHeroInfoType OpenHeroInfoType; } }
public partial class Window_HeroBreakThrough : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; } }
public partial class Window_HeroAscendedScript : UIWindow { public partial class Param : UnitySetParamBase { public HeroData HeroData; } }
public partial class Window_HeroAscendedByItem : UIWindow { public partial class Param : UnitySetParamBase { public bool IsFromHeroList; public HeroData HeroData; public ItemData ItemData; } }
public partial class Window_GetVoucherScript : UIWindow { public partial class Param : UnitySetParamBase { public int VoucherCount; } }
public partial class Window_ChangeNameScript : UIWindow { public partial class Param : UnitySetParamBase { public string Name; } }
public partial class Window_BattlePassTwiceNotarizeScript : UIWindow { public partial class Param : UnitySetParamBase { public string TitleText; public string DecsText; public int Exp; public Action OnNotarize; } }
public partial class Window_BattlePassScript : UIWindow { public partial class Param : UnitySetParamBase { public MenuType MenuType; public bool IsMovePanel; } }
public partial class Window_BagUseItem3Script : UIWindow { public partial class Param : UnitySetParamBase { public int itemId; } }
public partial class Window_ArtifactAnimationScript : UIWindow { public partial class Param : UnitySetParamBase { public ArtifactData ArtifactData; public List<ArtifactData> ArtifactDatas; public Action CallBack; } }
public partial class Window_AllianceTwiceNotarize1Script : UIWindow { public partial class Param : UnitySetParamBase { public string TitleText; public string DescText; public int Type; public string MiddleText; public Action OnMiddleClick; } }
public partial class Window_AddItemScript : UIWindow { public partial class Param : UnitySetParamBase { public int itemId; } }
public partial class Window_MineReadyToBattleScript : UIWindow { public partial class Param : UnitySetParamBase { public int OpenMineReadyToBattleType; public long logId; public int pvpBattleType; } }
