// Stand-in for the main client's battle constants and enums; members as the code names them.

public enum BreakTaskType
{
    BreakTaskType_CyrusTask = 1,
    BreakTaskType_DivinityReliesOnHeaven = 2,
    BreakTaskType_ElementalDamageAssignHeroAtkPercent = 3,
    BreakTaskType_EnemyDebuffRound = 4,
    BreakTaskType_HeroDebuffRound = 5,
    BreakTaskType_JimmyBreakTask = 6,
    BreakTaskType_LossBlood = 7,
    BreakTaskType_MinionRecoverHp = 8,
    BreakTaskType_ParalyzeTotalCount = 9,
    BreakTaskType_RecordBattleValueWithLimitCount = 10,
    BreakTaskType_RecordImpactTotalAmount = 11,
    BreakTaskType_RecordImpactValidTimes = 12,
    BreakTaskType_RecoverHpOnce = 13,
    BreakTaskType_ReduceEnemyAttact = 14,
    BreakTaskType_ReleaseSkill = 15,
    BreakTaskType_TheNominalHarm = 16,
    BreakTaskType_TotalKillEnemyCount = 17,
    BreakTaskType_UlupiTask = 18,
    BreakTaskType_addAndTransDemonMinion = 19,
    BreakTaskType_enemyRoundBuffCount = 20,
    BreakTaskType_immediateHurtCount = 21,
    BreakTaskType_immediateHurtCountWholeBattle = 22,
    BreakTaskType_totalDamageDuringSpellBuff = 23,
    BreakTaskType_LaneTash5217 = 5217,
}

// Battle types of the result window: 4, 9, 12 and 15 are the quest kinds whose next button it
// shows, 15 the infinite tower.
public enum eBattleType
{
    PVE = 1,
    Quest = 4,
    Quest_WorldQuest = 9,
    QuestSE = 12,
    InfinityTower = 15,
}

// Impact types, numbered clear of the project's ImpactType.
public enum EnumImpactType
{
    EnumImpactType_BanBuff = 9001,
    EnumImpactType_ReduceDotBuffResist = 9002,
    EnumImpactType_ResistCutCurMaxHpWhenClearGoodBuff = 9003,
    EnumImpactType_ResistDebuff = 9004,
    EnumImpactType_Siezed = 9005,
    EnumImpactType_TransportSameBuff = 9006,
    ImpactType_Random_Make_Dcicition = 9007,
    ImpactType_Timing_Make_Decition = 9008,
}

// ConfActiveInfo.activeMainType kinds, numbered as the project's QuestMainType (MonthRace 2,
// NewPVE 7, SuperElement 9, SpecialGem 10); the last two clear of it.
public enum CfgActiveType
{
    wave = 2,
    Adventure = 7,
    LevelCfgActive = 9,
    SpecialGemActive = 10,
    BreakTreasure = 14,
    PvpChallenge = 15,
}

// Buff types, numbered clear of the project's ImpactType.
public enum BuffTypeEnum
{
    ACTION_DELAY = 9001,
    ATKSTATE = 9002,
    ATKSTATE_DAMAGE = 9003,
    RISEDAMAGEByCount = 9004,
    SHIELD_REGENERATION = 9005,
    SUBDAMAGESELF = 9006,
}

// Replay kinds numbered after the sixteen battle types, so none is taken for one of them.
public enum BattlePlayType
{
    ENDLESS = 17,
    GLASSENDLESS = 18,
}

// Detail log kinds: the project's BattleDetailLogType kinds that take the same log arguments.
public enum BattleReportStatus
{
    DEBUFF_CLEAR = 7,
    MINION_DEAD = 21,
}

public enum UnitType
{
    Demon = 1,
    Hero = 2,
}

// Result codes; 0 is success.
public enum SceneRetEnum
{
    SCENE_RET_SUCCESS = 0,
}

public enum EnumEffectType
{
    PARTICAL = 1,
    Spine = 2,
}

// Raid contest model; 3 is the three-team model.
public enum BattleModeType
{
    New = 3,
}

// Buff types, numbered clear of the project's ImpactType.
public static partial class BATTLE_BUFF_TYPE
{
    public const int FG = 9001;
    public const int IMMUNE_REAL_HP_DECREASE = 9002;
}

public enum EnumImpactBuffClearType
{
    TriggerRandomSkillBasedOnCountByClear = 1,
}

public enum EnumImpactBanBuffType
{
    EnumImpactBanBuffType_Summon = 1,
}

// Buff types, numbered clear of the project's ImpactType.
public enum BuffEnum
{
    StealHealth = 9001,
}

// Buff types, numbered clear of the project's ImpactType.
public enum BattleBuffEnum
{
    DIFFUSION = 9001,
}
