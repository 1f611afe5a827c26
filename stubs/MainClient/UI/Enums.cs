// Stand-in for the main client's UI enums: open modes of its windows, tip and ad kinds, red-dot
// points and asset kinds, with the members the code names.

// Buttons and mode of the confirm window.
public enum OpenTwiceNotarizeType {
    AlliancActivityDeleteTask, AssistDown, BalanceHeroTroopFullClose, BothOK, ButtonList, BuyDiamant, BuyVipClose, CONFIRM_CANCEL,
    CancelOrNotarize, ConfirmInfo, Content_AU_BU, EditTeamOneWindow, EventEndRemind, Exit, FormBackBtn,
    FromMatchFailed, Gem, GemAmount, GemConfirm, GemDiffent, GlobalTipsNotOpen, GoTo, GotoGemShop,
    HERO_EVOLVE_NEEDTOKEN, HaveNotarizeAndCancel, HeroBreak, JustHint, NONE, NOTARIZE_CANCEL, NoButtonType,
    Normal, NormalTip, NotEnoughFund, NotEnoughGem, NotarizeByBaseTip, NotarizeTip, OK, OP_CLOSE, OP_OK,
    OT_Gem, Ok, OkOnly, One, OneBtn, OneButton, OneInfo, OneOKButton, OnlyConfirmBtn, OnlyOK, OnlyOk, OnlyOne,
    OnlyShowOk, OpenNormalTwiceNotarize, OpenTwiceNotarizeOneOKAction, OpenTwiceNotarizeType_5,
    OpenTwiceNotarizeType_TipOnly, OpenTwiceOneButton, OpenType_OnlyOK, ParamOne, PolarCover, RECHARGE,
    RechargeGem, ReconfigureQuest, SaveDefenseTeam, SecondEnter_1, See, Sell, ShowCancel, Single,
    SingleNotarize, SweepFinishTime, TheHumanResourcesTeamIsEmpty, TipOnly, TokenMissing, TwiceNotarize,
    TwiceNotorize_Type1, TwiceNotorize_Type3, TwoBtn, TypeToken, Type_Hero_Evolution, WINDOW_REFRESH,
    _openType_without_cancle, cancel, jump, onlyOK
}
// Buttons of the alliance confirm window.
public enum OpenAllianceTwiceNotarizeType {
    BlueOKandRedCancel, CustomerText, OneOKButton, OnlyBlueOK, OnlyOK
}
// What a click on a hero does in the hero list.
public enum OnClickHeroType {
    ClickHero, OnClickAscension, OnClickHeroUseItem, OnlyClickToCheckAttr, OnlyClickToLevelUp,
    UseHeroAscendedItem, UseHeroLvItem
}
// Where the mine-war ready window was opened from.
public enum OpenMineWarReadyType {
    FromMineBattleLog, Task
}
// Where the stage PvP window was opened from.
public enum StagePvpFrom {
    FormDifData, FromTournamentReady, Select, WindowBalanceReadyToBattle
}
// Mode of the troop info window.
public enum OpenTroopInfoType {
    BalanceReward, FromRewardPreview, Male, Normal, OP_CONFIRM_TROOP_INFO, OpenInfoType_Change,
    OpenInfoType_LookInfo, Opentype_Summon, Preview, ROLE_PREVIEW, Summon, SummonTroopInfo, TroopDetail,
    TroopPreview, ViewTroop
}
// Kinds of energy a window tops up.
public enum EnergyType {
    BTEnergy, BTNewToken, DestroyEnergy, EnergyType_BT, EnergyType_Pve, MineEnergy, PVE, Pve, PveEnergy,
    Raidenergy, Tavern, Tok, Token
}
// Look of a rank row.
public enum RankItemType {
    Balance, BalanceRankingList, GroupLootCheck, GroupNormal, Loot, Normal
}
// Pages of the bag.
public enum BagPage {
    Advance, BattleItems, General, Materials
}
// What an item box shows as its text.
public enum ShowTextType {
    PACK_NUM_LIMIT
}
// Rewarded-video placements.
public enum AdType {
    AdType_rw_video_pve_speed_up, AdType_rw_video_reward, BP_Level_READ, BattleEndVideo, Tarot, VIDEO_2,
    WatchAdCount
}
// Kinds of loaded assets.
public enum AssetType {
    ArtifactIcon, Audio, Bytes, EHero, Effect, GameUiPrefab, IconAtlasBegin, IconType_LevelBG, Spine, Texture
}
// Red-dot points by feature.
public enum RedDotType {
    BATTLE_PASS_SIGN_UP, SetNewMainUI
}
// Red-dot points of actions.
public enum ActionPoint {
    ActionPoint_501
}
// Red-dot point ids of the alliance GvE entry.
public static partial class RedDotPointDefines {
    public const int AllianceGve_Main_Entry = 9001, AllianceGve_Main_Entry_BtnReward = 9002;
}
// Colours the windows give their texts.
public static partial class UIColor {
    public static readonly UnityEngine.Color
        blue1 = CommonUtil.GetColorFromHtml("#4DA6FF"), blue2 = CommonUtil.GetColorFromHtml("#4DA6FF"),
        green1 = CommonUtil.GetColorFromHtml("#5BE35B"), red1 = CommonUtil.GetColorFromHtml("#FF4D4D"),
        red2 = CommonUtil.GetColorFromHtml("#FF4D4D"), red3 = CommonUtil.GetColorFromHtml("#FF4D4D"),
        white1 = CommonUtil.GetColorFromHtml("#FFFFFF"), yellow1 = CommonUtil.GetColorFromHtml("#FFE14D");
}
