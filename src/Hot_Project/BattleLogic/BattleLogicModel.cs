/*
 * Holds the whole state of one match-3 battle and runs its rules: the heroes grouped by colour,
 * the enemies of the current wave, the board, a seeded BattleRandom, per-battle counters and
 * statistics. Init builds all of this from a BattleInitInfo and calls beginRound, which spawns the
 * first wave and casts start, family and scene skills. A player match enters commonActtack, whose
 * chain runs the grid hits and hero minions, then goes through BattleLogicManager into
 * enemyAttack, enemy minions, controlled heroes and afterEnemyAttack. Each step stores an
 * animation-parameter object in a field that the caller reads at once and links into its parent,
 * so call order matters.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// One instance serves one battle, from Init to Dispose. Dispose sets most collections and
    /// references to null, so any method that walks heros, enemies, items or the board throws if it
    /// is called on the instance afterwards.
    /// </summary>
    public class BattleLogicModel
    {
        // 第几波
        public int waveAmount;
        /// <summary>
        /// Wave number that counts as the last one; isBattleEnd compares waveAmount with it. Init
        /// replaces this default: for the battle types whose enemy HP is summed there it becomes
        /// the number of pveRounds, for every other type it becomes 1. waveAmount starts at 0 and
        /// nextWave raises it before refreshEnemy reads pveRounds[waveAmount - 1], so wave 1 uses
        /// the first round entry.
        /// </summary>
        public int waveAmountTotal = 3;
        /// <summary>
        /// Handed to the second special gem skill's Trigger in initSpecialGemSkill; nothing in this
        /// class advances it.
        /// </summary>
        public int roundTimes;
        /// <summary>
        /// Round number passed unchanged to every kill recorder by RecordKillCountOnRound. Nothing
        /// in this class writes it, so it has to be set from outside before kills are recorded or
        /// recorders receive 0.
        /// </summary>
        public int roundTimesInput;
        /// <summary>
        /// Count of enemies with HP above 0 at the moment a wave spawns. Only setNewWaveEnemyCount
        /// writes it, and beginRound calls that right after refreshEnemy, so it does not go down as
        /// enemies die during the wave.
        /// </summary>
        public int newWaveEnemyCount;
        public int skillRateIndex;
        /// <summary>
        /// Kill recorders, created lazily by AddRecordKillCountList. While it is still null
        /// RecordKillCountOnRound returns at once, so a battle without recorders does no work per
        /// death.
        /// </summary>
        private List<RecordKillCountOnRoundBase> recordKillCountOnRoundList;
        /// <summary>
        /// Appends without a duplicate check: registering the same recorder twice makes it receive
        /// every kill twice. Creating the list here is what turns RecordKillCountOnRound from a
        /// no-op into a fan-out.
        /// </summary>
        public void AddRecordKillCountList(RecordKillCountOnRoundBase item)
        {
            if (this.recordKillCountOnRoundList == null)
            {
                this.recordKillCountOnRoundList = new List<RecordKillCountOnRoundBase>();
            }
            this.recordKillCountOnRoundList.Add(item);
        }

        /// <summary>
        /// Fans one death out to each recorder in the order they were registered, giving each one
        /// this model, the dead unit and roundTimesInput.
        /// </summary>
        public void RecordKillCountOnRound(AbstractBattleUnit dead)
        {
            if (this.recordKillCountOnRoundList == null)
            {
                return;
            }
            for (int i = 0; i < this.recordKillCountOnRoundList.Count; i++)
            {
                this.recordKillCountOnRoundList[i].RecordKillCountOnRound(this,dead, this.roundTimesInput);
            }
        }
        /// <summary>
        /// Base round cap copied from initInfo.roundLimit in Init. GetRoundLimit treats 0
        /// specially: it stays 0 and ExtraRoundLimit is not added.
        /// </summary>
        private int _roundLimit;

        /// <summary>
        /// Extra rounds added to a nonzero _roundLimit the first time GetRoundLimit runs. Because
        /// that result is cached, a value written after the first call is ignored.
        /// </summary>
        public int ExtraRoundLimit = 0;

        /// <summary>
        /// Cache for GetRoundLimit; -1 means not computed yet. Any value other than -1 is returned
        /// as-is from then on.
        /// </summary>
        private int _roundLimitSummary = -1;

        /// <summary>
		/// 回合上限,判断最大回合数
		/// </summary>
		/// <returns>The round limit.</returns>
		public int GetRoundLimit()
        {
            // Computes once and caches the result. A base of 0 gives 0 whatever ExtraRoundLimit
            // holds; otherwise the result is base plus extra, for example 20 + 5 = 25. Later calls
            // return the cached 25 even if _roundLimit or ExtraRoundLimit change afterwards.
            if (_roundLimitSummary != -1)
            {
                return _roundLimitSummary;
            }
            if (_roundLimit == 0)
            {
                _roundLimitSummary = 0;
            }
            else
            {
                _roundLimitSummary = _roundLimit + ExtraRoundLimit;
            }

            return _roundLimitSummary;
        }

        /// <summary>
        /// Written through setBattleFinish and cleared by reviveAllHero, so a battle that is
        /// revived reads as not finished again.
        /// </summary>
        private bool battleFinish;

        /// <summary>
        /// Column lookup of enemies: commonActtack asks it for the living enemies standing in a
        /// matched grid's orderX. refreshEnemy clears it and adds each newly built monster, so it
        /// only holds the current wave.
        /// </summary>
        public BattleMap enemyMap;

        // 玩家英雄
        public List<BattleHero> heros = new List<BattleHero>(5);

        /// <summary>
        /// Heroes grouped by getRelation, the same colour value carried by board grids. initHero
        /// builds it and setNewHeros rebuilds it; getHerosByRelation hands out these very list
        /// objects, not copies.
        /// </summary>
        public Dictionary<int, List<BattleHero>> relationHeros = new Dictionary<int, List<BattleHero>>();

        // 所有Enemy
        public List<BattleMonster> enemies = new List<BattleMonster>(5);
        // 所有物品
        public List<BattleItem> items = new List<BattleItem>();
        /// <summary>
        /// Board state. Init creates it and initialises it with this model only after items and
        /// heroes exist, and before the first wave is spawned.
        /// </summary>
        private BattleGridsModel gridsModel;
        /// <summary>
        /// Seeded from initInfo.seed in Init so the same seed replays the same rolls. Every hit,
        /// crit, dodge and mana roll in this class draws from it, and the local guide battle
        /// reseeds it after the board is built.
        /// </summary>
        public BattleRandom rand;
        /// <summary>
        /// Integer code copied from initInfo. It decides how waves and enemy HP totals are read in
        /// Init, which scene skills are prepared, which enemy layout refreshEnemy builds and which
        /// start skills fire per wave.
        /// </summary>
        private int battleType;

        public int TournamentModel;

        // 战斗结果
        private bool win;
        /// <summary>
        /// Percentage read by getPvpExtraDamage and passed into both the grid damage and the grid
        /// receive formulas; the default 100 becomes 1.0.
        /// </summary>
        public int pvpIncreaseDmg = 100;
        /// <summary>
        /// beginRound has a parameter with the same name, which hides this field inside that
        /// method; the round setup reads only the parameter.
        /// </summary>
        public bool isUseMatchItem = false;
        /// <summary>
        /// 是否道具使用后的第一个消除
        /// </summary>
        public bool isFirstMatchAfterUse = false;
        // 服务器计算战斗时间
        private int serverUseTime;
        public int matchNeedTime;
        public int skillNeedTime;
        public int enemyUseTime;

        
        /// <summary>
        /// 回合操作标志
        /// </summary>
        public bool roundType = false;

        public string failedReason = "";
        /// <summary>
        /// Battle statistics. Init sets hero total HP and, for some battle types, enemy total and
        /// remaining HP; refreshEnemy subtracts each spawned wave's max HP from remaining;
        /// commonActtack records the combo; reviveAllHero adds a failure; addServerUseTime writes
        /// the time.
        /// </summary>
        public BattleCountResult battleResult = new BattleCountResult();

        public List<BattleServerDetailLog> detailLogs = new List<BattleServerDetailLog>();
        bool talentVersion;
        /// <summary>
        /// Copied from initInfo.HasFamily. While false, UpdateHeroFamily and updateEnemyFamily
        /// clear their family maps and parameter lists and cast no family skills.
        /// </summary>
        bool hasFamily;
        // 使用鱼叉数量
        private int useHarpoonNum = 0;
        // 消除宝石时是否消除了技能宝石
        public bool hasClearedSpecialCell = false;
        /// <summary>
        /// Formation array of the current wave, stored by refreshEnemy and reused by setNewEnemies
        /// when it rebuilds enemy neighbour links.
        /// </summary>
        protected HotConfArray curConfArray = null;
        /// <summary>
        /// 联盟技能数据
        /// </summary>
        public AllianceSkillData allianceSkillData = new AllianceSkillData();
        /// <summary>
        /// 特殊祝福技能数据
        /// </summary>
        public List<SpecialZhuFuSkillData> specialZhuFuList = new List<SpecialZhuFuSkillData>();
        /// <summary>
        /// 无限爬塔副技能数据
        /// </summary>
        public Dictionary<BattleHero, List<InfiniteLevelSkillData>> infiniteLevelDict = new Dictionary<BattleHero, List<InfiniteLevelSkillData>>();
        public long param = 0;
        
        /// <summary>
        /// Set in Init: off when the application switch client_push_log_close reads "1", on in
        /// every other case.
        /// </summary>
        public bool pushLog = true;
        
        public Dictionary<int, List<BattleBuff>> buffDic = new Dictionary<int, List<BattleBuff>>();
        public Dictionary<int, List<BattleBuff>> buffDic167 = new Dictionary<int, List<BattleBuff>>();
        public Dictionary<int, List<BattleBuff>> buffDic298 = new Dictionary<int, List<BattleBuff>>();
        public List<AbstractBattleUnit> enemyList = new List<AbstractBattleUnit>();
        public Dictionary<AbstractBattleUnit, int> totalKillNum = new Dictionary<AbstractBattleUnit, int>();
        /// <summary>
        /// Hero id to use count, built only for battle type 11 from initInfo.heroUseCount; for
        /// other types it stays null. If the same hero id appears twice, its last count wins.
        /// </summary>
        public Dictionary<int, int> useHeros;

        public int difficultGrade;

        public int totalWorldBossDamage;

        public Dictionary<AbstractBattleUnit, Impact197Class> map197 = new Dictionary<AbstractBattleUnit, Impact197Class>();

        #region 变换
        private int realMSkillHpRate = 0;
        /// <summary>
        /// Cache behind RealMSkillHpRate; 0 means the constant has not been read yet.
        /// </summary>
        private int _realMSkillHpRate;
        /// <summary>
        /// Parses the REALM_LOW_HEALTH_TRIGGER constant on first use and keeps it. A configured 0
        /// cannot be told apart from not loaded, so it is parsed again on every access, and a
        /// non-numeric value makes int.Parse throw. isInRealMHpBuff compares a unit's HP percentage
        /// against this value.
        /// </summary>
        public int RealMSkillHpRate { get {
                if (_realMSkillHpRate == 0)
                {
                     _realMSkillHpRate = int.Parse(ConfConstants.Get("REALM_LOW_HEALTH_TRIGGER").value);
                }
                return _realMSkillHpRate; } }

        /// <summary>
        /// 变幻人数种类数量-对应的技能level
        /// </summary>
        public Dictionary<int, int> realmConfDic = new Dictionary<int, int>() { { 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 3 }, { 5, 3 } };
        /// <summary>
        /// Realm id to the distinct conf ids of heroes that have that realm, alive or dead; rebuilt
        /// by updateHeroRealm. The list length is the realm team size that ActiveSkillAttack turns
        /// into a skill level.
        /// </summary>
        public Dictionary<int, List<int>> realmTeamHeroDic = new Dictionary<int, List<int>>();
        /// <summary>
        /// Enemy counterpart of realmTeamHeroDic, rebuilt by updateEnemyRealm whenever a wave
        /// spawns.
        /// </summary>
        public Dictionary<int, List<int>> realmTeamEnemyDic = new Dictionary<int, List<int>>();
        public List<AbstractBattleUnit> spellResistHeroList;
        public List<AbstractBattleUnit> spellResistEnemyList;
        public List<AbstractBattleUnit> reviveResistHumanList;
        #endregion
        /// <summary>
        /// Kept after Init because refreshEnemy reads each wave's monsters, PvP opponents, boss
        /// info and scene skill ids from it.
        /// </summary>
        public BattleInitInfo initInfo;

        public double enemySkillRate;
        public bool isForceRefreshBuffs;
        public bool isCheckAddBuffMinion;

        /// <summary>
        /// Created only for battle type 4 levels whose active info has both piece values above 0.
        /// generatePowerPoint then adds one power to it for every resolved grid whose colour
        /// differs from its target colour.
        /// </summary>
        public QuestLevelSkillData questLevelSkillData;
        /// <summary>
        /// Created by initSpecialGemSkill for active main type 10. AddGemLevelMana charges it after
        /// boss skills and at round updates and casts its skill when full; clearing a skill gem
        /// resets it.
        /// </summary>
        public GemLevelSkillData gemLevelSkillData;
        public DragonGemLevelSkillData dragonGemLevelSkillData;
        /// <summary>
        /// Added to manaMax when initSpecialGemSkill builds gemLevelSkillData, so it has to be set
        /// before Init to take effect.
        /// </summary>
        public int ExtraGemLevelMaxMana;

        // 拼合动画参数
        public BeginRoundAnimParam beginRoundParam;
        #region  任务统计
        public Dictionary<int, Dictionary<int, bool>> herobreaktask4UI = new Dictionary<int, Dictionary<int, bool>>();//hero获得的任务数据 外层key heroid 里面是key taskconfigid value 作否完成的结果
        /// <summary>
        /// Hero id to the sn of that hero's break-task config, written by ChkHeroBreak4UI next to
        /// herobreaktask4UI so the UI can match results to a task.
        /// </summary>
        public Dictionary<int, int> heroidbreaktask4UI = new Dictionary<int, int>();
        /// <summary>
        /// Impact type to number of uses this round by heroes. clearRoundData resets every type
        /// listed in GameConstants.IMPACT_TAKE_EFFECT to 0 on both this and the monster map.
        /// </summary>
        public Dictionary<int, int> impactUseCount4hero = new Dictionary<int, int>();
        public Dictionary<int, int> impactUseCount4monster = new Dictionary<int, int>();

        /// <summary>
        /// 使用道具统计
        /// </summary>
        public bool isUsedItem;
        /// <summary>
        /// 复活统计
        /// </summary>
        public bool isBuyRevive;
        /// <summary>
        /// dot中最大的触发
        /// </summary>
        public int monsterDebuffLastRoundMax;
        public int heroDebuffLastRoundMax;

        public Dictionary<int, int> task_impactUseCount4hero = new Dictionary<int, int>();
        public Dictionary<int, int> task_impactUseCount4monster = new Dictionary<int, int>();

        /// <summary>
        /// 释放技能数量
        /// </summary>
        public int skillUseCount4Hero;
        public int skillUseCount4Monster;

        public int maxKillCount;
        public int maxDotTriggerCount;

        public Dictionary<int, Dictionary<int, int>> task_impactTotalAmount4Hero = new Dictionary<int, Dictionary<int, int>>();//itemIndex heroConfid(-2代表所有英雄)  累计的效果总数值

        public List<int> task_recordHeroIdList = new List<int>();
        public Dictionary<int, RecordRoundFullOfMana4Hero.Param> task_recordRoundFullOfMana4Hero = new Dictionary<int, RecordRoundFullOfMana4Hero.Param>();

        public RecordUseImpact4Hero.Param task_recordUseImpact4HeroParam;
        public Dictionary<int, int> task_AssignHeroReleaseSkill = new Dictionary<int, int>();
        public Dictionary<int, SingleSkillRecoverHp.Param> task_SingleSkillRecoverHp = new Dictionary<int, SingleSkillRecoverHp.Param>();

        public Dictionary<int, BossConfusion.Param> task_BossConfusion = new Dictionary<int, BossConfusion.Param>();
        public Dictionary<int, RecordImpactSuccess4Hero.Param> task_recordImpactSuccess4HeroDic = new Dictionary<int, RecordImpactSuccess4Hero.Param>();

        public ControlBossPower.Param controlBossPowerParam;

        public Dictionary<int, RecordLossblood.Param> task_RecordLossblood = new Dictionary<int, RecordLossblood.Param>();
        public Dictionary<int, ReduceEnemyAttact.Param> task_ReduceEnemyAttact = new Dictionary<int, ReduceEnemyAttact.Param>();
        public Dictionary<int, RecordTransferBuffKill.Param> task_recordTransferBuffKillCountDic = new Dictionary<int, RecordTransferBuffKill.Param>();

        public Dictionary<int, MinionAttact.Param> task_MinionAttact = new Dictionary<int, MinionAttact.Param>();

        public Dictionary<int, RecordImpactValidTimes4Hero.Param> task_recordImpactValidTimes4HeroDic = new Dictionary<int, RecordImpactValidTimes4Hero.Param>();//itemIndex heroConfid(-2代表所有英雄)
        public Dictionary<int, SkillDamage.Param> task_SkillDamage = new Dictionary<int, SkillDamage.Param>();

        /// <summary>
        /// 未保底的单次触发数据收集
        /// </summary>
        public Dictionary<int, RecordBattleValueWithLimit.Param> task_recordBattleValueWithLimitDic = new Dictionary<int, RecordBattleValueWithLimit.Param>();

        public Dictionary<int, MinionRecoverHp.Param> task_MinionRecoverHp = new Dictionary<int, MinionRecoverHp.Param>();

        public Dictionary<int, SkillToKillAllEnemy.Param> task_SkillToKillAllEnemy = new Dictionary<int, SkillToKillAllEnemy.Param>();
        public HimikoBreakTask.Param himikoBreakTask;
        public GaneshaBreakTask.Param ganeshaBreakTask;
        public Dictionary<int, JimmyBreakTask.Param> task_JimmyBreakTask = new Dictionary<int, JimmyBreakTask.Param>();
        public ScheherazadeBreakTask.Param scheherazadeBreakTask;
        public CyrusTheGreat.Param cyrusTheGreat;
        public AnneTask.Param anneTask;
        public RecordHero5217Impact110DotKillCount.Param hero5217Task;
        public UlupiBreakTask.Param ulupiTask;
        public Dictionary<int,SkillRecoverHpOnce.Param> totalRecoverOnce=new Dictionary<int, SkillRecoverHpOnce.Param>();

        public EnemyBuffRoundCountTask.Param buffRoundCountTask;

        public AddAndTransDemonMinionTask.Param addAndTransDemonMinionTask;
        public ImmediateHurtCountTask.Param immediateHurtCountTask;
        public ImmediateHurtCountWholeBattleTask.Param immediateHurtCountWholeBattleaTask;
        public TotalDamageDuringSpellBuffTask.Param totalDamageDuringSpellBuffTask;
        #endregion
        public Dictionary<int, int> heroCleanBuffDict = new Dictionary<int, int>();

        /// <summary>
        /// 攻击战斗场景参数
        /// </summary>
        public CommonAttackAnimParam commonActtackParam;

        /// <summary>
        /// Rebuilt by checkHunmanKill during each commonActtack and queued right after the attack
        /// parameters.
        /// </summary>
        public CheckHumanKillAnimParam checkHunmanKillParam;

        /// <summary>
        /// Rebuilt by afterCommonAttack; when the match turn ends it also carries the hero minion
        /// chain and everything that chain starts.
        /// </summary>
        public AfterCommonAttackParam afterCommonAttackParam;

        public HeroMinionAttackAnimParam heroMinionAttackParam;
        public HeroConfusionAttackAnimaParam heroConfusionAttackParam;
        public HeroAttackNextAnimParam heroAttackNextParam;
        public AfterEnemyAttackAnimParam afterEnemyAttackParam;
        /// <summary>
        /// Buff-added parameters gathered from each hero in initHero and attached to the Init round
        /// parameter.
        /// </summary>
        public List<BattleUnitAddBuffAnimParam> addBuff4WorldBoss;
        /// <summary>
        /// Initial resist-buff parameters of heroes gathered by initHero and attached to the Init
        /// round parameter.
        /// </summary>
        public List<AnimParam4QueueShow> resistBuffList;

        #region 动画参数
        //clearRealmBuffReveiveHpParam, useSkillHurtHpParam, checkRealMSkill2Param, checkRealMSkill2ClearBuffParam 变幻相关
        BattleSkillDoEffectAnimParam useSkillHurtHpParam;
        /// <summary>
        /// Created once with the model. clearRealmBuffReveiveHp appends buff snapshots to it, and
        /// checkRealMSkill2ClearBuff adds this same object to its own group once per realm that
        /// cleared.
        /// </summary>
        public AnimParam4SameTimeShow clearRealmBuffReveiveHpParam = new AnimParam4SameTimeShow();
        /// <summary>
        /// Set to null at the start of checkRealMSkill2 and created there only when at least one
        /// realm skill fires.
        /// </summary>
        public AnimParam4SameTimeShow checkRealMSkill2Param;
        public AnimParam4SameTimeShow checkRealMSkill2ClearBuffParam = new AnimParam4SameTimeShow();
        #endregion

        #region S2技能
        private int startSkillId;
        private int roundSkillId;
        private int s2MaxPower;
        /// <summary>
        /// Countdown for the round scene skill. initS2Skill and resetS2RoundSkill fill it to
        /// s2MaxPower, useS2RoundSkill lowers it once per ordinary round and casts the round skill
        /// when it reaches 1.
        /// </summary>
        private int s2CurPower;
        private int startSkillId2;
        private int startSkillId3;
        /// <summary>
        /// Prepares the skill that fires when its own energy fills. For a skillId of 0 or less
        /// nothing is created and s2SkillData4FullEnergy stays null, which every user of that field
        /// checks. Init calls this only for non-guide battle type 1.
        /// </summary>
        private void InitS2Skill4PowerFull(int skillId, int powerPer,int powerMax)
        {
            if (skillId > 0)
            {
                s2SkillData4FullEnergy = new S2SkillData();
                s2SkillData4FullEnergy.SkillId = skillId;
                s2SkillData4FullEnergy.powerPer = powerPer;
                s2SkillData4FullEnergy.maxPower = powerMax;
                s2SkillData4FullEnergy.TriggerSkillType = S2SkillData.TriggerType.SkillFull;

            }
        }

        /// <summary>
        /// Energy-full scene skill; charged in heroMinionAttackCallBack and fired from enemyAttack
        /// or enemyAttackNext when IsCanSkill is set.
        /// </summary>
        private S2SkillData s2SkillData4FullEnergy;
        #endregion

        /// <summary>
        /// Scene and blessing skill results shown at round begin. initZhufuSkill clears it only
        /// when it is given a non-null skill list; initSpecialGemSkill appends to it without
        /// clearing.
        /// </summary>
        public List<UseZhufuSkillParam> useZhufuSkillParamList = new List<UseZhufuSkillParam>();
        public InfiniteLevelSkillParam infiniteLevelSkillParam;

        public UseS2StartSkillParam useS2StartSkillParam;
        public UseS2RoundSkillAnimParam useS2RoundSkillParam;
        public ResetS2RoundSkillAnimParam resetS2RoundSkillParam;
        #region 派系

        /// <summary>
        /// Family id to the heroes in it, rebuilt by UpdateHeroFamily; checkHeroFamilyNum returns
        /// these list lengths, which ignore double membership.
        /// </summary>
        public Dictionary<int, List<AbstractBattleUnit>> familyTeamHeroDic = new Dictionary<int, List<AbstractBattleUnit>>();
        public Dictionary<int, List<AbstractBattleUnit>> familyTeamEnemyDic = new Dictionary<int, List<AbstractBattleUnit>>();

        /// <summary>
        /// Family id to weighted member count, where IncFamilyCount counts a double-family member
        /// as 2. The weighted count, not the list length, sets family skill level and whether a
        /// family activates.
        /// </summary>
        public Dictionary<int, int> _memberHeroCount = new Dictionary<int, int>();
        public Dictionary<int, int> _memberEnemyCount = new Dictionary<int, int>();

        /// <summary>
        /// Family 12 heroes grouped by relation; TriggerSuperElementResist(false) walks it to
        /// generate resonance gems on the hero side.
        /// </summary>
        public Dictionary<int, List<AbstractBattleUnit>> superElementRelationHeroDic = new Dictionary<int, List<AbstractBattleUnit>>();
        public Dictionary<int, List<AbstractBattleUnit>> superElementRelationEnemyDic = new Dictionary<int, List<AbstractBattleUnit>>();

        /// <summary>
        /// Init stores this same list object in the round parameter, so UpdateHeroFamily clears and
        /// refills it in place rather than replacing it, which keeps that stored reference valid.
        /// </summary>
        private List<BattleAlllianceSkillDoEffectAnimParam> useFamilyForheroParam = new List<BattleAlllianceSkillDoEffectAnimParam>();
        private List<BattleAlllianceSkillDoEffectAnimParam> useFamilyForEnemyParam = new List<BattleAlllianceSkillDoEffectAnimParam>();
        /// <summary>
        /// Result of the latest useFamilySkill call, null when the family has no skill; the family
        /// update loops copy it out immediately after each call.
        /// </summary>
        BattleAlllianceSkillDoEffectAnimParam useFamilySkillparam;
        #endregion
        #region SpecialGemSkill
        public bool specialGemSkillSuccess = false;
        public BattleSkillDoEffectAnimParam specialGemSkillAnimParam;
        public AnimParam4SameTimeShow sameTimeShow4SuperElementResist;
        #endregion

        #region EnemyRoundBegin

        public UpdateEnemyWeakPointAnimParam updateEnemyWeakPointParam;
        public RefreshEnemyAnimParam refreshEnemyParam;
        public  List<AnimParam4QueueShow> resistBuffList4Monster;
        #endregion

        #region MonsterSkillEffect
        public EnemyMinionAttackAnimParam enemyMinionAttackParam;
        public HeroMinionAttackCallBackAnimParam heroMinionAttackCallBackParam;
        public BattleSkillDoEffectAnimParam minionSkillAttackParam;
        /// <summary>
        /// Reused queue of enemies that act this enemy turn, filled by getAttackEnemies.
        /// enemyAttackNext takes entries from its front with RemoveAt, so the queue is consumed as
        /// the chain runs and refreshAttackEnemies can add to it mid-chain.
        /// </summary>
        List<BattleMonster> curAtkEnemys = new List<BattleMonster>();
        /// <summary>
        /// Subset of the queue allowed to cast an active skill. enemyAttackNext checks membership
        /// here; other queued enemies only use their common skill.
        /// </summary>
        List<BattleMonster> curAtkEnemysSkill = new List<BattleMonster>();
        public EnemyAttackAnimParam enemyAttackParam;


        /// <summary>
        /// Boss HP at battle start, set in Init for battle type 3. getBossDamage subtracts the
        /// first enemy's current HP from it, for example 10000 − 7500 = 2500.
        /// </summary>
        public int startHp;
        public AllianceSkillAttackAnimParam allianceSkillAttackParam;
        public AllianceSkillCallBackAnimParam allianceSkillCallBackParam;
        public AllianceSkillCallBackAnimParam s2SkillCallBackParam;
        #endregion

        public BattleSkillDoEffectAnimParam ActiveSkillAttackDoEffectParam;
        public BattleSkillDoEffectAnimParam DeadBuffSkillAttackDoEffectParam;

        /// <summary>
        /// Builds the battle in a fixed order. Items and heroes come first, because the board is
        /// initialised with this model and the round parameter needs hero lists. Wave HP totals and
        /// the per-type scene skills follow. beginRound(true, true) then spawns wave 1 into the
        /// same round parameter; infinite-tower skills come after it because they target the
        /// spawned enemies; the map-init output event goes out last.
        /// </summary>
        public void Init(BattleInitInfo initInfoParam)
        {
            Logger.Log("BattleLogicModel Init start");
            // Created first because beginRound with isInit true reuses this object instead of
            // making a new one, so everything attached below stays on the parameter that the final
            // event carries.
            beginRoundParam = new BeginRoundAnimParam();
            // The switch is compared as text; any value other than "1", including a missing
            // switch, leaves logging on.
            if (Singleton<ApplicationModel>.Instance.GetSwitch("client_push_log_close") == "1")
            {
                pushLog = false;
            }
            else
            {
                pushLog = true;
            }
            initInfo = initInfoParam;
            gridsModel = new BattleGridsModel();
            // Seeded before any hero, board or enemy setup, so every roll made during Init,
            // including hero init and the first wave, comes from initInfo.seed.
            rand = new BattleRandom(initInfoParam.seed);
            enemyMap = new BattleMap();
            enemySkillRate = initInfoParam.enemySkillRate;
            hasFamily = initInfoParam.HasFamily;
            battleType = initInfoParam.battleType;
            TournamentModel = initInfoParam.TournamentModel;
            _roundLimit = initInfoParam.roundLimit;
            allianceSkillData.AllianceSkillId = initInfo.allianceSkillId;
            difficultGrade = initInfo.difficultGrade;
            if (battleType == 11)
            {
                useHeros = new Dictionary<int, int>();
                if (initInfoParam.heroUseCount != null)
                {
                    for (int i = 0; i < initInfoParam.heroUseCount.Count; i++)
                    {
                        HeroUseCount useCount = initInfoParam.heroUseCount[i];
                        useHeros[useCount.heroId] = useCount.count;
                    }
                }
            }
            // initHero must run before the three assignments below: it creates addBuff4WorldBoss
            // and resistBuffList, and its UpdateHeroFamily call fills useFamilyForheroParam.
            initItem(initInfoParam.battleItems);
            initHero(initInfoParam.battleHeros);
            beginRoundParam.useFamilyForheroParam = useFamilyForheroParam;
            beginRoundParam.addBuff4WorldBoss = addBuff4WorldBoss;
            beginRoundParam.resistBuffList4hero = resistBuffList;
            // Initialised only after heroes exist, and while initInfo.seed is still in effect.
            gridsModel.init(this);
            Logger.Log("After map init:" + gridsModel.ToString());
            // The guide battle switches to a fixed seed only after the board is built, so the
            // opening board still comes from initInfo.seed and every later roll follows the fixed
            // seed.
            if (initInfoParam.isLocalGuideBattle)
            {
                rand.SetSeed(40001);
            }
            // For these types enemy HP is tracked across waves. The total is the summed getHp of
            // every monster in every round, for example rounds of 100 + 200 and 300 give 600;
            // remaining starts equal to it and refreshEnemy subtracts each wave's max HP as that
            // wave spawns.
            if (battleType == 1 || battleType == 4 || battleType == 5 || battleType == 8 || battleType == 9 || battleType == 12 || battleType == 14 || battleType == 15 || battleType == 16)
            {
                int totalHp = 0;
                waveAmountTotal = initInfoParam.enemyStartInfo.pveRounds.Count;
                for (int i = 0; i < initInfoParam.enemyStartInfo.pveRounds.Count; i++)
                {
                    BattleInitRound round = initInfoParam.enemyStartInfo.pveRounds[i];
                    for (int j = 0; j < round.monsters.Count; j++)
                    {
                        BattleInitMonster monster = round.monsters[j];
                        totalHp += monster.getHp();
                    }
                }
                battleResult.setEnemyTotalHp(totalHp);
                battleResult.setEnemyRemainHp(totalHp);
            }
            else
            {
                // Every other type fights a single wave, so isBattleEnd turns true as soon as wave
                // 1 has spawned.
                waveAmountTotal = 1;
            }
            if (battleType == 3)
            {
                startHp = initInfoParam.enemyStartInfo.alliacneBossInfo.hp;
            }
            if (battleType == 4)
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(initInfoParam.levelID);
                // A level that sets both piece values uses the quest-level skill only. Otherwise
                // blessing skills are cast now and, for active main type 10, the special gem skill
                // is prepared.
                if (activeInfo.levelConvertPiece > 0 && activeInfo.levelSameColorPiece > 0)
                {
                    initQuestLevelSkill(activeInfo.battleSkill, activeInfo.manaMax, activeInfo.levelConvertPiece, activeInfo.levelSameColorPiece);
                }
                else
                {
                    initZhufuSkill(initInfoParam.zhufuSkillIds, initInfoParam.zhufuSkillLevels);
                    beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
                    if (activeInfo != null && activeInfo.activeMainType == 10)
                    {
                        initSpecialGemSkill(activeInfo.battleSkill, activeInfo.battleSkill2, activeInfo.battleSkill3, activeInfo.manaMax);
                    }
                }
            }
            if (battleType == 16)
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(initInfoParam.levelID);
                if (activeInfo != null && activeInfo.activeMainType == 12)
                {
                    InitDragonGemSkill(activeInfo.battleSkill, activeInfo.manaMax, activeInfo.manaCast);
                }
            }
            if (battleType == 9)
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(initInfoParam.levelID);
                // The four-argument initS2Skill casts the start skill at once, before any enemy
                // has spawned, so its result is ready to attach to the round parameter here.
                initS2Skill(activeInfo.battleSkill, activeInfo.battleSkill2, activeInfo.manaMax, activeInfo.manaCast);
                initZhufuSkill(initInfoParam.zhufuSkillIds, initInfoParam.zhufuSkillLevels);
                beginRoundParam.useS2StartSkillParam = useS2StartSkillParam;
                beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
            }
            if (battleType == 8 || battleType == 14 || battleType == 15)
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(initInfoParam.levelID);
                // isUseSkillQuickly is false: the start skills are not cast now but from
                // refreshEnemy on every wave, once that wave's enemies exist.
                initS2Skill(activeInfo.battleSkill, activeInfo.battleSkill2, activeInfo.manaMax, activeInfo.manaCast, activeInfo.battleSkill3, activeInfo.battleSkill4, false);
                initZhufuSkill(initInfoParam.zhufuSkillIds, initInfoParam.zhufuSkillLevels);
                beginRoundParam.useS2StartSkillParam = useS2StartSkillParam;
                beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
            }
            if (battleType == 5)
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(initInfoParam.levelID);
                // As with types 8, 14 and 15 the start skills wait for refreshEnemy; this type
                // casts no blessing skills of its own, so the attached list holds only what
                // earlier setup put there.
                initS2Skill(activeInfo.battleSkill, activeInfo.battleSkill2, activeInfo.manaMax, activeInfo.manaCast, activeInfo.battleSkill3, activeInfo.battleSkill4, false);
                beginRoundParam.useS2StartSkillParam = useS2StartSkillParam;
                beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
            }
            if (battleType == 12)
            {
                initZhufuSkill(initInfoParam.zhufuSkillIds, initInfoParam.zhufuSkillLevels);
                beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
            }
            if (battleType == 1 && !initInfoParam.isLocalGuideBattle)
            {
                ConfLevelInfo levelInfo = ConfLevelInfo.Get(initInfoParam.levelID);
                // Type 1 reads its scene skills from ConfLevelInfo instead of ConfActiveInfo and
                // also prepares the energy-full skill; the guide battle skips all of it.
                initS2Skill(levelInfo.battleSkill, levelInfo.battleSkill2, levelInfo.manaMax, levelInfo.manaCast);
                InitS2Skill4PowerFull(levelInfo.battleSkill4EnergyFull, levelInfo.energyPer, levelInfo.energyMax);
                beginRoundParam.useS2StartSkillParam = useS2StartSkillParam;
                beginRoundParam.useZhufuSkillParamList = useZhufuSkillParamList;
            }
            // newWave true spawns wave 1 through refreshEnemy; isInit true keeps beginRoundParam
            // rather than replacing it; the last false lets hero super element gems be generated.
            beginRound(true, true, false);
            if (battleType == 15)
            {
                // Runs after beginRound so that assist skills cast here already have wave 1's
                // enemies as targets.
                initInfiniteLevelSkill(initInfoParam.battleHeros);
                beginRoundParam.infiniteLevelSkillParam = infiniteLevelSkillParam;
            }
            Logger.Log("BattleLogicModel Init  end");
            // Sent last so listeners get the round parameter with start, family, blessing, scene
            // and infinite-tower results all attached.
            BattleOutputEventDispacther.SendEvent(new BattleMapInitOutputEvent(this, beginRoundParam));
        }

        public int getBattleType()
        {
            return battleType;
        }

        public List<BattleHero> getAllHeros()
        {
            return heros;
        }

        /// <summary>
        /// Only battle types 3 and 11 act here; every enemy still alive and above 0 HP ends its
        /// weak-point attack state.
        /// </summary>
        public void resetBossWeak()
        {
            if (battleType != 3 && battleType != 11)
            {
                return;
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (!enemy.isDead() && enemy.Hp > 0)
                {
                    enemy.weakPointAttackEnd();
                }
            }
        }

        /// <summary>
        /// True only when no enemy has HP above 0 and the current wave is the last one;
        /// commonActtack uses it to end the player's turn early.
        /// </summary>
        public bool isBattleEndQuickly()
        {
            return isAllEnemiesDead() && isBattleEnd();
        }

        public BattleGridsModel getGridsModel()
        {
            return gridsModel;
        }

        /// <summary>
        /// Appends to the caller's lists without clearing them, monsters first; both lists must be
        /// non-null. syncBuff is passed through to each snapshot.
        /// </summary>
        public void SnapShotAllUnit(List<BattleUnitSnapshot> monsterList, List<BattleUnitSnapshot> heroList, bool syncBuff = false)
        {
            if (enemies != null)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    monsterList.Add(BattleUnitSnapshot.Allocate(enemies[i], syncBuff));
                }
            }
            if (heros != null)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    heroList.Add(BattleUnitSnapshot.Allocate(heros[i], syncBuff));
                }
            }
        }

        /// <summary>
        /// Resolves one player match. Grids are sorted, then each becomes an attack on the living
        /// enemies in its column or, with no target, a larger power gain for same-colour heroes.
        /// Deaths are checked, the turn end is decided, and three parameters are queued in order:
        /// attack, kill check, after-attack. afterCommonAttack may start the hero minion chain and
        /// through it the whole enemy turn, so everything up to the next player input can run
        /// inside this call.
        /// </summary>
        public void commonActtack(List<BattleSolderGrid> grids, bool isEnd, int comboNum)
        {
            Logger.Log("BattleLogicModel commonActtack");
            commonActtackParam = new CommonAttackAnimParam();
            commonActtackParam.comboNum = comboNum;
            List<VanishGridFightData> fightDataList = new List<VanishGridFightData>();
            // Clears each living enemy's talent 70 state before any grid of this match hits it.
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp > 0)
                {
                    enemy.clearTalent70State();
                }
            }
            // Row-major order, orderY first then orderX, so grids resolve, and draw from rand, in
            // the same sequence for the same board.
            grids.Sort(sortFun);
            List<Action> attackActions = new List<Action>();
            for (int i = 0; i < grids.Count; i++)
            {
                BattleSolderGrid grid = grids[i];
                // Looked up while the actions are still being built, before any of them runs, so a
                // unit killed by an earlier grid in this match is still in a later grid's list and
                // is passed to gridAttack as it is.
                List<BattleMonster> enemys = enemyMap.getAliveEnemys(grid.orderX);
                attackActions.Add(() =>
                {
                    VanishGridFightData fightData = new VanishGridFightData();
                    fightData.x = grid.orderX;
                    fightData.y = grid.orderY;
                    fightDataList.Add(fightData);
                    // Each enemy in the column is hit by all heroes whose relation equals the
                    // grid's type; fightData.enemys stores each target as getIndex() − 1.
                    if (enemys != null && enemys.Count > 0)
                    {
                        List<BattleHero> relationHeroList = getHerosByRelation(grid.type);
                        for (int j = 0; j < enemys.Count; j++)
                        {
                            BattleMonster enemy = enemys[j];
                            List<VanishGridFightData.ActionData> actionDatas = new List<VanishGridFightData.ActionData>();
                            gridAttack(enemy, grid, relationHeroList, comboNum, actionDatas);
                            fightData.actions.Add(actionDatas);
                            fightData.enemys.Add(enemy.getIndex() - 1);
                        }
                        generatePowerPoint(grid.type, false, grid.addData, fightData);
                        fightData.notarget = false;
                        fightData.relation = grid.type;
                        return;
                    }
                    // No enemy in this column: the grid gives same-colour heroes doubled power
                    // instead of attacking.
                    generatePowerPoint(grid.type, true, grid.addData, fightData);
                    fightData.notarget = true;
                    fightData.relation = grid.type;
                });
            }
            for (int i = 0; i < attackActions.Count; i++)
            {
                attackActions[i]();
            }
            // Kill checks run only after every grid has resolved, so units that fell to 0 HP
            // mid-match are marked dead here, together.
            commonActtackParam.SetFinnalData(heros);
            checkHunmanKill();
            // Clearing the last wave ends the turn even when the caller passed false.
            if (isBattleEndQuickly())
            {
                isEnd = true;
            }
            commonActtackParam.isEnd = isEnd;
            commonActtackParam.fightDatas = fightDataList;
            // The three parameters are queued in this order and played in it; afterCommonAttack
            // runs between the second and third enqueue so its result is complete when queued.
            ManagerBase<BattleLogicManager>.inst().match3ResultParam.paramQueue.Enqueue(commonActtackParam);
            ManagerBase<BattleLogicManager>.inst().match3ResultParam.paramQueue.Enqueue(checkHunmanKillParam);
            // Runs after the kill check, so weak-point actions and Impact102 only see enemies
            // still above 0 HP.
            afterCommonAttack(isEnd);
            ManagerBase<BattleLogicManager>.inst().match3ResultParam.paramQueue.Enqueue(afterCommonAttackParam);
            battleResult.setMaxCombo(comboNum);
        }

        /// <summary>
        /// Returns the stored group itself, so changes to it change relationHeros; a colour with no
        /// heroes gets a new empty list, never null.
        /// </summary>
        public List<BattleHero> getHerosByRelation(int relation)
        {
            List<BattleHero> list = null;
            relationHeros.TryGetValue(relation, out list);
            if (list == null)
            {
                return new List<BattleHero>();
            }
            return list;
        }

        /// <summary>
        /// Living members of t's own side, chosen by t.isMonster(); t itself is included when its
        /// HP is above 0. A new list is built on each call.
        /// </summary>
        public List<AbstractBattleUnit> getAliveFriend(AbstractBattleUnit t)
        {
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            if (!t.isMonster())
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        list.Add(hero);
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        list.Add(enemy);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Living members of the side opposite t, with the same null and HP checks as
        /// getAliveFriend.
        /// </summary>
        public List<AbstractBattleUnit> getAliveOpponent(AbstractBattleUnit t)
        {
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            if (t.isMonster())
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        list.Add(hero);
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        list.Add(enemy);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the same selection as getAliveFriend.
        /// </summary>
        public List<AbstractBattleUnit> GetAliveFriend(AbstractBattleUnit t)
        {
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            if (!t.isMonster())
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        list.Add(hero);
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        list.Add(enemy);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the same selection as getAliveOpponent.
        /// </summary>
        public List<AbstractBattleUnit> GetAliveOpponent(AbstractBattleUnit t)
        {
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            if (t.isMonster())
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        list.Add(hero);
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        list.Add(enemy);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Resolves one grid hitting one enemy be. The heros parameter hides the field of that
        /// name, so here it holds only heroes of the grid's colour. With none present the enemy
        /// takes a flat 1 unless it dodges. Otherwise the method rolls hit and dodge, builds damage
        /// from attack, relation, crit, combo and talents, applies counter, reflect, rebound, share
        /// and splash, deals the hits and runs after-hit impacts. Every visible step is appended to
        /// actions for playback.
        /// </summary>
        private void gridAttack(BattleMonster be, BattleSolderGrid grid, List<BattleHero> heros, int curComboNum, List<VanishGridFightData.ActionData> actions)
        {
            Logger.Log("BattleLogicModel gridAttack");
            // An observer standing on the grid's column takes the hit in be's place when one
            // exists.
            BattleObserver observer = getObserver(be, grid);
            int impact76Value = 0;
            // Each living hero tries Impact76, then 76_epm, then 76_troop only if it has a ranger
            // bonus; the first returning something other than -1 ends that hero's chain.
            // impact76Value keeps the last hero's value: 5 then 8 gives 8, 5 then -1 keeps 5.
            // Protection, counter, defence and rebound lookups below all receive it.
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.isDead() || hero.Hp == 0)
                {
                    continue;
                }
                int value;
                object anim76 = Impact76.getInstance().Execute(-1, false, be, null, 1, hero, this, out value);
                if (value != -1)
                {
                    actions.Add(VanishGridFightData.ShowImpact("76", anim76 as Impact76AnimParam));
                }
                if (value == -1)
                {
                    object anim76Epm = Impact76Epm.getInstance().Execute(-1, false, be, null, 1, hero, this, out value);
                    if (value != -1)
                    {
                        actions.Add(VanishGridFightData.ShowImpact("76_epm", anim76Epm as Impact76EpmAnimParam));
                    }
                }
                if (value == -1 && hero.getRangerDamageAdd() > 0)
                {
                    object anim76Troop = Impact76Troop.getInstance().Execute(-1, false, hero.getRangerDamageAdd(), hero, be, null, this, out value);
                    if (value != -1)
                    {
                        actions.Add(VanishGridFightData.ShowImpact("76_troop", anim76Troop as Impact76TroopAnimParam));
                    }
                }
                if (value != -1)
                {
                    impact76Value = value;
                }
            }
            int weakMultiple = 1;
            bool isProtected = BattleLogicUtils.isElementProtectBuff(be, grid.type, impact76Value);
            // −1 means the target does not counter; any other value is the percentage of damage
            // sent back to the heroes further down.
            int counterRate = BattleLogicUtils.getElementCounterNum(be, grid.type, impact76Value);
            // No hero of this colour in the team: the grid still hits for 1, and a weak point can
            // still be struck when the target neither protects nor counters.
            if (heros.Count == 0)
            {
                if (!isProtected && counterRate == -1)
                {
                    if (observer == null)
                    {
                        weakMultiple = be.addHitWeakPoint(grid.orderX);
                    }
                    else
                    {
                        weakMultiple = be.isHitWeakPoint(grid.orderX);
                    }
                }
                int realDamage = 1;
                int playDamage = 1;
                if (!BattleLogicUtils.isDodgedNewNormal(this, be))
                {
                    if (observer != null)
                    {
                        observer.CommonHurt(1, out realDamage, out playDamage);
                        be.removeAllDeadObserver();
                        actions.Add(VanishGridFightData.ShowHurt(observer.MBattleUnitHurtAnimParam));
                    }
                    else
                    {
                        be.CommonHurt(1, out realDamage, out playDamage);
                        actions.Add(VanishGridFightData.ShowHurt(be.MBattleUnitHurtAnimParam));
                    }
                    actions.Add(VanishGridFightData.commonHurtMovie(be, observer, realDamage, 1, "battle_text_nohero", DamageUI.weakSkin));
                }
                else
                {
                    actions.Add(VanishGridFightData.showHurtText(be, "battle_text_dodge", DamageUI.missSkin, false));
                }
            }
            else
            {
                int aliveCount = 0;
                int totalHit = 0;
                List<int> troopImpactIds = new List<int>();
                List<BattleHero> troopHeros = new List<BattleHero>();
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero.Hp > 0)
                    {
                        aliveCount++;
                        totalHit += BattleLogicUtils.getHit(hero, be);
                        if (hero.getTroopSkillId() > 0)
                        {
                            ConfSkill troopSkill = ConfSkill.Get(hero.getTroopSkillId());
                            if (troopSkill != null)
                            {
                                troopImpactIds.Add(troopSkill.impactEnemy[0]);
                                troopHeros.Add(hero);
                            }
                        }
                    }
                }
                bool isHit = true;
                // With every hero of the group at 0 HP the hit roll is skipped and the grid counts
                // as hitting.
                if (aliveCount > 0)
                {
                    isHit = BattleLogicUtils.isHit(this, totalHit, aliveCount, rand, BattleRandomType.IS_HIT_GRID, new object[] { grid.type, grid.orderX, grid.orderY, be.getConfId(), be.getIndex(), totalHit, aliveCount });
                }
                bool isDodged = false;
                if (isHit)
                {
                    isDodged = BattleLogicUtils.isDodgedNewNormal(this, be);
                }
                else
                {
                    // On a miss, each Impact336 buff on the target's side counts the attack and
                    // restarts its duration, and the target's buff state is recorded.
                    List<AbstractBattleUnit> friends = be.getFriends();
                    for (int i = 0; i < friends.Count; i++)
                    {
                        BattleBuff missBuff = friends[i].getBuffWithType((int)ImpactType.Impact336_AddSkillHurtByHit, 0, false);
                        if (missBuff != null)
                        {
                            missBuff.addAttackedNum();
                            missBuff.resetRound();
                            AnimParam4Buffs buffsParam = new AnimParam4Buffs();
                            buffsParam.Allocate(be, true, false);
                            AnimParamBase showParam = buffsParam;
                            if (showParam != null)
                            {
                                actions.Add(VanishGridFightData.ShowSameTimeParam(showParam));
                            }
                        }
                    }
                }
                if (isHit && !isDodged)
                {
                    // Weak points are only struck when the target neither protects against this
                    // colour nor counters.
                    if (!isProtected && counterRate == -1)
                    {
                        if (observer == null)
                        {
                            weakMultiple = be.addHitWeakPoint(grid.orderX);
                        }
                        else
                        {
                            weakMultiple = be.isHitWeakPoint(grid.orderX);
                        }
                    }
                    int damage = 0;
                    float reboundRate = BattleLogicUtils.getReboundHurt(be, impact76Value);
                    // Relations are 1-based, hence the −1 index into the grid colour's row. A rate
                    // above 0 marks the target as restrained by this colour, which turns on the
                    // 373 resist bonuses below.
                    float relationRate = ConfRelation.Get(grid.type).relationData[be.getRelation() - 1];
                    bool isRestrained = relationRate > 0f;
                    float relationFactor = 1f + relationRate;
                    // Against a unit with Impact155 a disadvantaged matchup has its rate replaced
                    // by 1.
                    if (relationFactor < 1f && be.isHaveImpact155())
                    {
                        relationRate = 1f;
                    }
                    int magicTalentValue = 0;
                    int totalAtk = 0;
                    int strongAtk = 0;
                    int matchFactBuff = 0;
                    // Per hero: attack, plus the 373 resist bonus when restrained. Enhance type 1
                    // adds a percentage of the running total, types 2 and 3 of this hero's own
                    // attack. Two heroes with 100 attack and enhanceAtk 20: type 1 gives 120, then
                    // (120 + 100) × 1.2 = 264; types 2 and 3 give 120, then 240. The total is kept
                    // at 0 or above.
                    for (int i = 0; i < heros.Count; i++)
                    {
                        BattleHero hero = heros[i];
                        int atk = BattleLogicUtils.getAtk(hero, false, true, be);
                        if (isRestrained)
                        {
                            BattleBuff resistBuff = hero.GetResistBuff(373);
                            if (resistBuff != null)
                            {
                                atk += (int)(atk * resistBuff.conf.data1 / 100f);
                            }
                        }
                        totalAtk += atk;
                        if (grid.addData != null)
                        {
                            if (grid.addData.enhanceType == 1)
                            {
                                totalAtk += totalAtk * grid.addData.enhanceAtk / 100;
                            }
                            else if (grid.addData.enhanceType == 2 || grid.addData.enhanceType == 3)
                            {
                                totalAtk += atk * grid.addData.enhanceAtk / 100;
                            }
                        }
                        totalAtk = Math.Max(0, totalAtk);
                        // Attack of heroes without Impact155 in an advantaged matchup, used to
                        // blend the relation rate below.
                        if (relationFactor > 1f && !hero.isHaveImpact155())
                        {
                            strongAtk += atk;
                            if (grid.addData != null && (grid.addData.enhanceType == 2 || grid.addData.enhanceType == 3))
                            {
                                strongAtk += atk * grid.addData.enhanceAtk / 100;
                                if (strongAtk < 0)
                                {
                                    strongAtk = 0;
                                }
                            }
                        }
                        int value78;
                        Impact78AnimParam anim78 = Impact78.getInstance().Execute(-1, false, be, null, 1, hero, this, out value78) as Impact78AnimParam;
                        if (anim78 != null)
                        {
                            actions.Add(VanishGridFightData.ShowImpact("78", anim78));
                        }
                        if (value78 != -1)
                        {
                            magicTalentValue = value78;
                        }
                        matchFactBuff += BattleLogicUtils.getMatchFactBuff(hero);
                    }
                    // Blends the advantage by attack share: strong heroes count 1, the rest −0.5.
                    // With 150 of 200 attack strong the ratio is 0.75 and the rate 0.75 − 0.125 =
                    // 0.625.
                    if (relationFactor > 1f)
                    {
                        float strongRatio = (float)strongAtk / (float)totalAtk;
                        relationRate = strongRatio * 1f + (1f - strongRatio) * -0.5f;
                    }
                    int def = BattleLogicUtils.GetDef(be, false, impact76Value, heros);
                    bool isCrit = BattleLogicUtils.isCrit<BattleHero>(this, heros, rand, BattleRandomType.IS_HIT_GRID, be, new object[] { grid.type, grid.orderX, grid.orderY, be.getConfId(), be.getIndex(), totalHit, aliveCount });
                    float equipElementDamage = BattleLogicUtils.getEquipmentElementDamage<BattleHero>(heros, be.getRelation());
                    // Element damage is read for the first hero's colour; only a negative value is
                    // kept, and it is scaled by 1/1000 below.
                    int elementDamage = be.getElementDamage(heros[0].getRelation());
                    if (elementDamage > 0)
                    {
                        elementDamage = 0;
                    }
                    // Final damage factor: 1 + relation rate + equipment element damage + element
                    // damage / 1000, plus 1 + equipment crit damage on a crit. With 0.5, 0.1, −100
                    // and 0.5 that is 1.5 normally and 3.0 on a crit.
                    if (isCrit)
                    {
                        relationRate = 1f + relationRate + equipElementDamage + elementDamage / 1000f + (1f + BattleLogicUtils.getEquipmenCritDamage<BattleHero>(heros));
                        HotLog.Info("#暴击# 暴击时,暴击伤害比例{0}", relationRate);
                    }
                    else
                    {
                        relationRate = 1f + relationRate + equipElementDamage + elementDamage / 1000f;
                        HotLog.Info("#暴击# 非暴击时,暴击伤害比例{0}", relationRate);
                    }
                    // A summed match buff of 20 adds 0.2 to the factor.
                    if (matchFactBuff > 0)
                    {
                        float matchFactRate = matchFactBuff / 100f;
                        relationRate += matchFactRate;
                    }
                    int elementDef = BattleLogicUtils.getElementDef(be, grid.type, impact76Value);
                    damage = BattleLogicUtils.countCommonHurt(this, heros[0], be, totalAtk, def, relationRate, heros.Count, elementDef, curComboNum, getPvpExtraDamage(), BattleLogicUtils.getEquipmentAttackDamage<BattleHero>(heros), be.getEquipmentAttackDamageValue(), rand, BattleRandomType.GRID_ATTACK, new object[] { grid.type, grid.orderX, grid.orderY, be.getConfId(), be.getIndex(), 0, 0, totalAtk, def });
                    damage = Impact408_TitanSpecialResist.getInstance().Execute(TitanSpecialResistType.AttackUpSkillDown, this, true, damage, null, 0, null);
                    // A restrained target that holds resist 373 takes data2 percent more.
                    if (isRestrained)
                    {
                        BattleBuff enemyResistBuff = be.GetResistBuff(373);
                        if (enemyResistBuff != null)
                        {
                            damage += (int)(damage * enemyResistBuff.conf.data2 / 100f);
                        }
                    }
                    // Only the first hero with a combo buff counts, and only from the second combo
                    // on: 1000 with data1 25 becomes 1250.
                    for (int i = 0; i < heros.Count; i++)
                    {
                        BattleBuff comboBuff = heros[i].GetResistBuffWithType((int)ImpactType.Impact517_AddComboDamage);
                        if (comboBuff != null && curComboNum > 1)
                        {
                            damage = (int)(damage * (100 + comboBuff.getConf().data1) / 100f);
                            break;
                        }
                    }
                    // A weak-point hit multiplies the damage by the multiple returned when the
                    // point was struck.
                    damage *= weakMultiple;
                    // A talent value of 10 turns 1250 into 1375.
                    if (magicTalentValue > 0)
                    {
                        damage = (100 + magicTalentValue) * damage / 100;
                        HotLog.Info("#棋子# 天赋-魔法师伤害计算之后的伤害值:{0}", damage);
                    }
                    if (isProtected)
                    {
                        damage = 0;
                    }
                    // A counter hurts each hero of the group with HP not 0 by counterRate percent
                    // of the damage, capped at the target's HP and rounded down; the target then
                    // takes nothing.
                    int counterDamage = 0;
                    if (counterRate > -1)
                    {
                        counterDamage = (int)Math.Floor(Math.Min(damage, be.Hp) * counterRate / 100f);
                        for (int i = 0; i < heros.Count; i++)
                        {
                            BattleHero hero = heros[i];
                            if (hero.Hp != 0)
                            {
                                HurtParam hurtParam = new HurtParam() { damage = counterDamage, realDamage = 0, playAnimDamage = 0 };
                                hero.Hurt(hurtParam);
                                int realDamage = hurtParam.realDamage;
                                counterDamage = hurtParam.playAnimDamage;
                                actions.Add(VanishGridFightData.ShowHurt(hero.MBattleUnitHurtAnimParam));
                                actions.Add(VanishGridFightData.showHurtText(be, "battle_text_counterAtk", DamageUI.missSkin, false));
                                actions.Add(VanishGridFightData.showDamageUI(hero, realDamage, counterDamage, null, "icon_buff_counterAtk"));
                                actions.Add(VanishGridFightData.HurtMovie(hero, null));
                            }
                        }
                        damage = 0;
                    }
                    // Reflect is read after counter and protection, so once either has zeroed the
                    // damage the reflected amount is 0 too; afterwards the target again takes
                    // nothing.
                    int reflectRate = BattleLogicUtils.getReflectBuffSkillDamage(be, impact76Value, counterRate, isProtected, -1);
                    if (reflectRate > -1)
                    {
                        counterDamage = (int)Math.Floor(damage * reflectRate / 100f);
                        for (int i = 0; i < heros.Count; i++)
                        {
                            BattleHero hero = heros[i];
                            if (!hero.isDead() && hero.Hp != 0)
                            {
                                HurtParam hurtParam = new HurtParam() { damage = counterDamage, realDamage = 0, playAnimDamage = 0 };
                                hero.Hurt(hurtParam);
                                int realDamage = hurtParam.realDamage;
                                counterDamage = hurtParam.playAnimDamage;
                                actions.Add(VanishGridFightData.ShowHurt(hero.MBattleUnitHurtAnimParam));
                                actions.Add(VanishGridFightData.showHurtText(be, "battle_text_counterAtk", DamageUI.missSkin, false));
                                actions.Add(VanishGridFightData.showDamageUI(hero, realDamage, counterDamage, null, "icon_buff_counterAtk"));
                                actions.Add(VanishGridFightData.HurtMovie(hero, null));
                            }
                        }
                        damage = 0;
                    }
                    // When the 76 value gave no rebound, the target's own rebound percentage is
                    // used, for example 30 becomes 0.3.
                    if (reboundRate <= 0f)
                    {
                        reboundRate = BattleLogicUtils.isBeboundNew(this, be) / 100f;
                    }
                    if (reboundRate > 0f)
                    {
                        BattleLogicUtils.IsHaveBuffReflectGetMana(be);
                    }
                    // Rebound uses the damage left after counter and reflect, capped at the
                    // target's HP and split among living heroes: 900 against 600 HP at 0.3 with 3
                    // heroes gives 600 × 0.3 / 3 = 60 each. Each hero is checked for death at
                    // once.
                    if (reboundRate > 0f && aliveCount > 0)
                    {
                        int reboundDamage = (int)(Math.Min(damage, be.Hp) * reboundRate / aliveCount);
                        for (int i = 0; i < heros.Count; i++)
                        {
                            BattleHero hero = heros[i];
                            if (hero.Hp > 0)
                            {
                                HurtParam hurtParam = new HurtParam() { damage = reboundDamage, realDamage = 0, playAnimDamage = 0 };
                                hero.Hurt(hurtParam);
                                int realDamage = hurtParam.realDamage;
                                reboundDamage = hurtParam.playAnimDamage;
                                hero.BattleUnitDead(true);
                                actions.Add(VanishGridFightData.ShowHurt(hero.MBattleUnitHurtAnimParam));
                                actions.Add(VanishGridFightData.showHurtText(be, "battle_text_counterAtk", DamageUI.missSkin, false));
                                actions.Add(VanishGridFightData.showDamageUI(hero, realDamage, reboundDamage, null, "icon_buff_counterAtk"));
                                actions.Add(VanishGridFightData.HurtMovie(hero, null));
                                actions.Add(VanishGridFightData.ShowDead(hero.MBattleUnitDeadAnimParam));
                            }
                        }
                    }
                    // Damage is divided across all units holding a share buff; the other holders
                    // are hurt here and be takes its part below, for example 900 over 3 holders is
                    // 300 each.
                    if (BattleLogicUtils.hasShareBuff(be, impact76Value))
                    {
                        List<BattleMonster> shareUnits = BattleLogicUtils.getHumanHaveShareBuff<BattleMonster>(enemies, impact76Value);
                        if (shareUnits.Count != 0)
                        {
                            damage /= shareUnits.Count;
                            for (int i = 0; i < shareUnits.Count; i++)
                            {
                                BattleMonster shareUnit = shareUnits[i];
                                if (shareUnit != be)
                                {
                                    HurtParam hurtParam = new HurtParam() { damage = damage, realDamage = 0, playAnimDamage = 0 };
                                    shareUnit.Hurt(hurtParam);
                                    int realDamage = hurtParam.realDamage;
                                    damage = hurtParam.playAnimDamage;
                                    actions.Add(VanishGridFightData.ShowHurt(shareUnit.MBattleUnitHurtAnimParam));
                                    actions.Add(VanishGridFightData.showDamageUI(shareUnit, realDamage, damage, null, null));
                                }
                            }
                        }
                    }
                    // Neighbours of the target take data1 percent of the damage left after
                    // sharing.
                    BattleBuff splashBuff = be.getBuffWithType((int)ImpactType.Impact473_HurtDiffusion, 0, false);
                    if (splashBuff != null)
                    {
                        ConfImpact splashConf = splashBuff.getConf();
                        if (splashConf != null)
                        {
                            List<AbstractBattleUnit> nearTargets = be.getNearTarget(false);
                            if (nearTargets != null && nearTargets.Count > 0)
                            {
                                for (int i = 0; i < nearTargets.Count; i++)
                                {
                                    AbstractBattleUnit near = nearTargets[i];
                                    if (near.Hp > 0 && !near.isDead())
                                    {
                                        int splashDamage = (int)(damage * splashConf.data1 / 100f);
                                        HurtParam hurtParam = new HurtParam() { damage = splashDamage, realDamage = 0, playAnimDamage = 0 };
                                        near.Hurt(hurtParam);
                                        int realDamage = hurtParam.realDamage;
                                        int playDamage = hurtParam.playAnimDamage;
                                        actions.Add(VanishGridFightData.ShowHurt(near.MBattleUnitHurtAnimParam));
                                        actions.Add(VanishGridFightData.showDamageUI(near, realDamage, playDamage, null, splashConf.buffIcon));
                                    }
                                }
                            }
                        }
                    }
                    // Enhance type 3 splits the hit in two, the odd remainder going to the second:
                    // 101 becomes 50 and 51.
                    if (damage > 0)
                    {
                        int hitTimes;
                        bool hasRemainder = false;
                        if (grid.addData != null && grid.addData.enhanceType == 3)
                        {
                            hitTimes = 2;
                            if (damage % 2 != 0)
                            {
                                hasRemainder = true;
                            }
                        }
                        else
                        {
                            hitTimes = 1;
                        }
                        int hitDamage = damage / hitTimes;
                        int realDamage = damage / hitTimes;
                        for (int i = 0; i < hitTimes; i++)
                        {
                            if (i == hitTimes - 1 && hasRemainder)
                            {
                                hitDamage++;
                                realDamage++;
                            }
                            if (observer != null)
                            {
                                observer.CommonHurt(hitDamage, out realDamage, out hitDamage);
                                be.removeAllDeadObserver();
                                actions.Add(VanishGridFightData.ShowHurt(observer.MBattleUnitHurtAnimParam));
                            }
                            else
                            {
                                be.CommonHurt(hitDamage, out realDamage, out hitDamage);
                                actions.Add(VanishGridFightData.ShowHurt(be.MBattleUnitHurtAnimParam));
                            }
                            // Float text priority: weak point first, then crit, then a strong or
                            // weak relation factor, else plain.
                            if (weakMultiple > 1)
                            {
                                actions.Add(VanishGridFightData.commonHurtMovePos(be, observer, realDamage, hitDamage, null, be.getIndex(), "battle_text_critical", DamageUI.strickSkin));
                            }
                            else if (relationRate > 1f)
                            {
                                if (isCrit)
                                {
                                    actions.Add(VanishGridFightData.commonHurtMovie(be, observer, realDamage, hitDamage, "battle_text_critical", DamageUI.strickSkin));
                                }
                                else
                                {
                                    actions.Add(VanishGridFightData.commonHurtMovie(be, observer, realDamage, hitDamage, "battle_text_strong", DamageUI.strengthSkin));
                                }
                            }
                            else if (relationRate < 1f)
                            {
                                actions.Add(VanishGridFightData.commonHurtMovie(be, observer, realDamage, hitDamage, "battle_text_weak", DamageUI.weakSkin));
                            }
                            else
                            {
                                actions.Add(VanishGridFightData.commonHurtMovie(be, observer, realDamage, hitDamage, null, null));
                            }
                        }
                        // Each hero may recover HP from this hit, multiplied by the weak-point
                        // multiple.
                        for (int i = 0; i < heros.Count; i++)
                        {
                            BattleHero hero = heros[i];
                            int receive = BattleLogicUtils.getGridHitAttackReceive(this, hero, be, relationRate, elementDef, curComboNum, getPvpExtraDamage(), impact76Value, rand, BattleRandomType.GRID_ATTACK, new object[] { grid.type, grid.orderX, grid.orderY, be.getConfId(), be.getIndex(), 0, 0, totalAtk, def });
                            if (receive > 0)
                            {
                                receive *= weakMultiple;
                                hero.Recover(receive, RecoverType.RecoverSkill);
                                AbstractBattleUnit recoverUnit = hero;
                                if (recoverUnit != null)
                                {
                                    BattleUnitRecoverAnimParam recoverParam = recoverUnit.MBattleUnitRecoverAnimParam;
                                    actions.Add(VanishGridFightData.recover(hero, recoverParam.RealRecover));
                                    actions.Add(VanishGridFightData.ShowRecover(hero, recoverParam));
                                }
                            }
                        }
                        // Each living hero runs Impact70 and its epm variant and adds the target
                        // to its attack list.
                        for (int i = 0; i < heros.Count; i++)
                        {
                            BattleHero hero = heros[i];
                            if (!hero.isDead() && hero.Hp != 0)
                            {
                                object anim70 = Impact70.getInstance().Execute(counterRate, isProtected, be, null, 0, hero, this);
                                object anim70Epm = Impact70Epm.getInstance().Execute(counterRate, isProtected, be, null, 0, hero, this);
                                hero.addAttackList(be);
                                Impact70AnimParam impact70Param = anim70 as Impact70AnimParam;
                                if (impact70Param != null && impact70Param.ShowSkill)
                                {
                                    actions.Add(VanishGridFightData.ShowImpact("70", impact70Param));
                                }
                                Impact70EpmAnimParam impact70EpmParam = anim70Epm as Impact70EpmAnimParam;
                                if (impact70EpmParam != null)
                                {
                                    actions.Add(VanishGridFightData.ShowImpact("70_epm", impact70EpmParam));
                                }
                            }
                        }
                        // Impact103 gets the damage split evenly over living heroes and rounded
                        // down: 1000 over 3 is 333.
                        if (aliveCount > 0)
                        {
                            int avgDamage = (int)Math.Floor((float)damage / (float)aliveCount);
                            for (int i = 0; i < heros.Count; i++)
                            {
                                BattleHero hero = heros[i];
                                if (!hero.isDead() && hero.Hp != 0)
                                {
                                    Impact103AnimParam anim103 = Impact103.getInstance().Execute(be, hero, avgDamage, this) as Impact103AnimParam;
                                    if (anim103 != null)
                                    {
                                        actions.Add(VanishGridFightData.ShowImpact("103", anim103));
                                    }
                                }
                            }
                        }
                        // A rebounding target may heal through Impact268 and counts one more
                        // reflected hit this round.
                        if (reboundRate > 0f)
                        {
                            int reflectHeal;
                            object anim268 = Impact268_ReflectAddHealth.getInstance().Execute(be, out reflectHeal);
                            be.RoundHitReflectNum++;
                            ImpactRecoverAnimParam recoverAnim = anim268 as ImpactRecoverAnimParam;
                            if (recoverAnim != null)
                            {
                                actions.Add(VanishGridFightData.ShowImpact("Impact268_ReflectAddHealth", recoverAnim));
                            }
                        }
                    }
                    else if (counterRate > -1)
                    {
                        actions.Add(VanishGridFightData.commonHurtMovie(be, observer, damage, damage, "battle_text_counterAtk", DamageUI.missSkin));
                    }
                    else if (isProtected)
                    {
                        actions.Add(VanishGridFightData.commonHurtMovie(be, observer, damage, damage, "battle_text_protect", DamageUI.missSkin));
                    }
                    // Troop skills fire for every hero collected above once the grid landed, even
                    // when all damage was absorbed.
                    for (int i = 0; i < troopImpactIds.Count; i++)
                    {
                        BattleHero troopHero = troopHeros[i];
                        int evolveLevel = 0;
                        if (troopHero.getTroopEvolveData() != null)
                        {
                            evolveLevel = troopHero.getTroopEvolveData().evolveLevel;
                        }
                        object anim470 = Impact470_FiveStarsTroppSkill.getInstance().Execute(troopHero, be, this, troopImpactIds[i], evolveLevel);
                        if (anim470 != null)
                        {
                            actions.Add(VanishGridFightData.ShowImpact("470", anim470 as Impact470AnimParam));
                        }
                    }
                }
                else if (isDodged)
                {
                    actions.Add(VanishGridFightData.showHurtText(be, observer, "battle_text_dodge", DamageUI.missSkin, false));
                }
                else
                {
                    actions.Add(VanishGridFightData.showHurtText(be, observer, "battle_text_miss", DamageUI.missSkin, true));
                }
            }
            // An enemy still alive and not struck on a weak point gains power, whether it was hit,
            // missed or dodged: 75, raised by manaAdd4Monster percent (40 gives 105), then by its
            // own power modifiers.
            if (be.Hp > 0 && weakMultiple == 1)
            {
                int power = 75;
                object cellBuffAnim;
                if (grid.addData != null)
                {
                    HotLog.Info("#棋子# 撞击给敌人加能量,原加:{0},加成比例{1}%", power, grid.addData.manaAdd4Monster);
                    power = (int)(power * (1f + grid.addData.manaAdd4Monster / 100f));
                    HotLog.Info("#棋子# 撞击给敌人加能量,现加:{0}", power);
                    cellBuffAnim = be.AddCellAtkBuffNum(grid.addData.buffSnlist4Monster);
                }
                else
                {
                    cellBuffAnim = be.AddCellAtkBuffNum(null);
                }
                power = BattleLogicUtils.getAddPower(be, power, this);
                be.addPowerNoCheckBuff(power);
                AnimParamBase cellBuffParam = cellBuffAnim as AnimParamBase;
                if (cellBuffParam != null)
                {
                    actions.Add(VanishGridFightData.ShowCellAddBufflayer(cellBuffParam));
                }
                actions.Add(VanishGridFightData.ShowAddPower(be.MBattleUnitAddPowerAnimParam));
            }
        }

        /// <summary>
        /// Counts board cells per colour and returns the most common one. On a tie the colour met
        /// first while enumerating the counts wins, and an empty board returns 0.
        /// </summary>
        public int GetLargestCellColor()
        {
            Dictionary<int, int> colorCount = new Dictionary<int, int>();
            List<BattleGridItem> cells = gridsModel.cellArr;
            for (int i = 0; i < cells.Count; i++)
            {
                BattleGridItem cell = cells[i];
                if (colorCount.ContainsKey(cell.type))
                {
                    colorCount[cell.type]++;
                }
                else
                {
                    colorCount[cell.type] = 1;
                }
            }
            int maxCount = 0;
            int color = 0;
            foreach (KeyValuePair<int, int> pair in colorCount)
            {
                if (maxCount < pair.Value)
                {
                    maxCount = pair.Value;
                    color = pair.Key;
                }
            }
            return color;
        }

        /// <summary>
        /// Adds every successful break-task result to battleResult; a second call adds the same
        /// successes again.
        /// </summary>
        public void ChkHeroBreak()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.task != null)
                {
                    HeroBreakTaskResult result = hero.task.Check(this, hero);
                    if (result != null && result.isSuccess)
                    {
                        battleResult.breakTaskResults.Add(result);
                    }
                }
            }
        }

        /// <summary>
        /// Stores per-hero display results for the task ids listed in the config, replacing results
        /// from earlier calls; heroes without a task or without display ids are skipped.
        /// </summary>
        public void ChkHeroBreak4UI()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.task == null)
                {
                    continue;
                }
                ConfBreakThroughTask conf = hero.task.getConf();
                if (conf.taskDisplay.Length == 0)
                {
                    continue;
                }
                List<int> displayIds = new List<int>();
                for (int j = 0; j < conf.taskDisplay.Length; j++)
                {
                    displayIds.Add(conf.taskDisplay[j]);
                }
                Dictionary<int, bool> checkResult = hero.task.Check4UI(this, hero, displayIds);
                if (herobreaktask4UI.ContainsKey(hero.heroId))
                {
                    herobreaktask4UI[hero.heroId] = checkResult;
                }
                else
                {
                    herobreaktask4UI.Add(hero.heroId, checkResult);
                }
                if (heroidbreaktask4UI.ContainsKey(hero.heroId))
                {
                    heroidbreaktask4UI[hero.heroId] = conf.sn;
                }
                else
                {
                    heroidbreaktask4UI.Add(hero.heroId, conf.sn);
                }
            }
        }

        /// <summary>
        /// Per living, not-yet-full hero of the grid's colour: 100 power, doubled to 200 when the
        /// grid had no target (no cell buff is added then), raised by manaAdd4Hero percent (200
        /// with 50 gives 300), then adjusted by the hero's buffs.
        /// </summary>
        private void generatePowerPoint(int relation, bool notarget, BattleGridItemAddData powerAdd, VanishGridFightData fightData)
        {
            fightData.generatePowerData = VanishGridFightData.GeneratePowerData.Allocate();
            Logger.Log("BattleLogicModel generatePowerPoint");
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.Hp > 0 && !hero.isFullPowerMax() && hero.getRelation() == relation)
                {
                    int power = 100;
                    object buffAnim = null;
                    if (notarget)
                    {
                        power *= 2;
                    }
                    else if (powerAdd != null)
                    {
                        buffAnim = hero.AddCellAtkBuffNum(powerAdd.buffSnList4Hero);
                    }
                    else
                    {
                        buffAnim = hero.AddCellAtkBuffNum(null);
                    }
                    HotLog.Info("#能量# 棋子光点回蓝,没有计算加成时:{0}", power);
                    if (powerAdd != null)
                    {
                        power = (int)(power * (1f + powerAdd.manaAdd4Hero / 100f));
                        HotLog.Info("#能量# 棋子光点回蓝,棋子有能量增幅,增幅后:{0}", power);
                    }
                    power = BattleLogicUtils.getAddPower(hero, power, this);
                    HotLog.Info("#能量# 棋子光点回蓝,玩家身上各种回蓝buff加成后:{0}", power);
                    hero.addPowerNoCheckBuff(power);
                    fightData.generatePowerData.AddHero(hero, power, buffAnim as AnimParamBase);
                }
            }
            // Counts a vanish or attack for every living hero of the colour, including heroes
            // already at full power.
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.Hp > 0 && hero.getRelation() == relation)
                {
                    hero.AddVanishOrAtkBuffNum();
                }
            }
            // The quest-level skill charges by one from grids that are not its target colour.
            if (questLevelSkillData != null && questLevelSkillData.TargetColor != relation)
            {
                questLevelSkillData.AddSkillPower(1);
                if (questLevelSkillData.questLevelSkillCurPower != null)
                {
                    fightData.sameTimeActions.Add(VanishGridFightData.ShowSameTimeParam(questLevelSkillData.questLevelSkillCurPower));
                }
            }
        }

        /// <summary>
        /// Runs BattleUnitDead on every hero and enemy, alive or not, and records each unit's dead
        /// parameter.
        /// </summary>
        public void checkHunmanKill()
        {
            checkHunmanKillParam = new CheckHumanKillAnimParam();
            checkHunmanKillParam.deadEnemys = new List<BattleUnitDeadAnimParam>();
            checkHunmanKillParam.deadHeros = new List<BattleUnitDeadAnimParam>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                hero.BattleUnitDead(true);
                checkHunmanKillParam.deadHeros.Add(hero.MBattleUnitDeadAnimParam);
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                enemy.BattleUnitDead(true);
                checkHunmanKillParam.deadEnemys.Add(enemy.MBattleUnitDeadAnimParam);
            }
        }

        /// <summary>
        /// Returns the last living observer on the grid's column, or null when there is none.
        /// </summary>
        private BattleObserver getObserver(BattleMonster t, BattleSolderGrid g)
        {
            BattleObserver result = null;
            List<BattleObserver> observers = t.getObserverList();
            for (int i = 0; i < observers.Count; i++)
            {
                BattleObserver observer = observers[i];
                if (observer != null && !observer.isDead() && observer.GridX == g.orderX)
                {
                    result = observer;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs weak-point logic for each living enemy; weakPointData keeps the last one weakened.
        /// When the turn ends, weak-point attacks stop and the hero minion chain starts.
        /// </summary>
        private void afterCommonAttack(bool isEnd)
        {
            Logger.Log("BattleLogicModel afterCommonAttack");
            afterCommonAttackParam = new AfterCommonAttackParam();
            afterCommonAttackParam.Impact102AnimParamList = new List<Impact102AnimParam>();
            AfterCommonAttackParam attackParam = afterCommonAttackParam;
            attackParam.isEnd = isEnd;
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp > 0)
                {
                    enemy.weakPointAction();
                    if (enemy.weaked)
                    {
                        attackParam.weakPointData = new WeakPointData() { pos = enemy.getPosition() };
                    }
                    if (isEnd)
                    {
                        enemy.weakPointAttackEnd();
                    }
                    if (enemy.IsNormalAttcked)
                    {
                        Impact102AnimParam anim102 = Impact102.getInstance().Execute(-1, -1, false, enemy, null, 1, this) as Impact102AnimParam;
                        if (anim102 != null)
                        {
                            attackParam.Impact102AnimParamList.Add(anim102);
                        }
                    }
                }
            }
            if (isEnd)
            {
                heroMinionAttack();
                attackParam.heroMinionAttackAnimParam = heroMinionAttackParam;
            }
        }

        public void heroMinionAttack()
        {
            // Minions act in this order; minionsAttack consumes this list.
            List<BattleMinion> minions = getHeroMinions();
            heroMinionAttackParam = new HeroMinionAttackAnimParam();
            heroMinionAttackParam.minionsAttackAnimParam = new MinionsAttackAnimParam();
            minionsAttack(minions, false, heroMinionAttackParam.minionsAttackAnimParam);
        }

        /// <summary>
        /// Minions with a common skill from living heroes; dead minions are included here and
        /// skipped inside minionsAttack.
        /// </summary>
        private List<BattleMinion> getHeroMinions()
        {
            List<BattleMinion> result = new List<BattleMinion>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.Hp > 0)
                {
                    List<BattleMinion> minions = hero.getMinionList();
                    for (int j = 0; j < minions.Count; j++)
                    {
                        BattleMinion minion = minions[j];
                        if (minion.commonSkillId > 0)
                        {
                            result.Add(minion);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Handles one minion per call and recurses with a child parameter for the rest, so depth
        /// equals minion count. The chain stops at an empty list or when all enemies or all heroes
        /// are dead, and the deepest call runs finishMinionsAttack. A living minion casts
        /// GetSkillCount times; a dead one leaves its entry empty with minionID −1.
        /// </summary>
        private void minionsAttack(List<BattleMinion> minionList, bool enemyAttack, MinionsAttackAnimParam param)
        {
            param.enemyAttack = enemyAttack;
            param.heroMinions = new List<int>();
            if (minionList.Count == 0)
            {
                param.hasNoMinion = true;
                finishMinionsAttack(enemyAttack, param);
                return;
            }
            bool allEnemiesDead = isAllEnemiesDead();
            param.allEnemiesDead = allEnemiesDead;
            if (allEnemiesDead)
            {
                finishMinionsAttack(enemyAttack, param);
                return;
            }
            bool allHeroDead = isAllHeroDead();
            param.allHeroDead = allHeroDead;
            if (allHeroDead)
            {
                finishMinionsAttack(enemyAttack, param);
                return;
            }
            BattleMinion minion = minionList[0];
            minionList.RemoveAt(0);
            if (!minion.isDead())
            {
                int skillCount = minion.GetSkillCount();
                for (int i = 0; i < skillCount; i++)
                {
                    BattleSkill skill = new BattleSkill(this, ConfSkill.Get(minion.commonSkillId), minion, minion.GetSkillLevel(), true, 0, 0);
                    if (minion.isMonster())
                    {
                        skill.SetTarget<BattleHero, BattleMonster>(minion, getAllHeros(), getEnemies(), true);
                    }
                    else
                    {
                        skill.SetTarget<BattleMonster, BattleHero>(minion, getEnemies(), getAllHeros(), false);
                    }
                    skill.DoEffect(null);
                    param.doEffectAnimParam.Add(skill.doEffectParam);
                    param.minionID = minion.id;
                }
            }
            else
            {
                param.doEffectAnimParam.Clear();
                param.minionID = -1;
            }
            MinionsAttackAnimParam subParam = new MinionsAttackAnimParam();
            param.subAnimParam = subParam;
            minionsAttack(minionList, enemyAttack, subParam);
        }

        /// <summary>
        /// Enemy minions lead on into controlled hero attacks, hero minions into the round-end
        /// callback.
        /// </summary>
        private void finishMinionsAttack(bool enemyAttack, MinionsAttackAnimParam param)
        {
            if (enemyAttack)
            {
                heroConfusionAttack();
                param.heroConfusionAttackAnimaParam = heroConfusionAttackParam;
                return;
            }
            heroMinionAttackCallBack();
            param.heroMinionAttackCallBackAnimParam = heroMinionAttackCallBackParam;
        }

        /// <summary>
        /// Controlled heroes with full power act first; with none of them the enemy turn ends at
        /// once.
        /// </summary>
        public void heroConfusionAttack()
        {
            heroConfusionAttackParam = new HeroConfusionAttackAnimaParam();
            HeroConfusionAttackAnimaParam attackParam = heroConfusionAttackParam;
            List<BattleHero> confusionHeros = getFullPowerHero_Confusion();
            if (confusionHeros != null)
            {
                heroAttackNext(confusionHeros, 0);
                attackParam.confusionHeros = new List<int>();
                attackParam.heroAttackNextAnimParam = heroAttackNextParam;
                return;
            }
            afterEnemyAttack();
            attackParam.afterEnemyAttackAnimParam = afterEnemyAttackParam;
        }

        /// <summary>
        /// Order of action: duel heroes first, charmed next, other controlled states last.
        /// Inserting at 0 and at duelCount reverses encounter order within the first two groups: A
        /// duel, B charm, C duel, D charm, E confused gives C, A, D, B, E. Returns null when no
        /// hero qualifies.
        /// </summary>
        public List<BattleHero> getFullPowerHero_Confusion()
        {
            List<BattleHero> result = null;
            int duelCount = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero == null || hero.Hp <= 0 || !hero.isFullPower() || hero.Silence || hero.Sleep || hero.Dizziness)
                {
                    continue;
                }
                if (hero.IsDuel)
                {
                    if (result == null)
                    {
                        result = new List<BattleHero>();
                    }
                    result.Insert(0, hero);
                    duelCount++;
                }
                else if (hero.IsCharmed)
                {
                    if (result == null)
                    {
                        result = new List<BattleHero>();
                    }
                    result.Insert(duelCount, hero);
                }
                else if (hero.isReversalSkill() || hero.isEnchantSkill() || hero.isConfusionSkill() || hero.isDisruptionSkill())
                {
                    if (result == null)
                    {
                        result = new List<BattleHero>();
                    }
                    result.Add(hero);
                }
            }
            return result;
        }

        /// <summary>
        /// Handles one controlled hero per call, nested as a child parameter in the manager. Stops
        /// when the queue is empty, no hero is alive or the wave is over. After a successful cast
        /// the queue is rebuilt, since the skill may change powers or states; otherwise the
        /// remaining queue continues. Each call returns through backToParentAnimParam exactly once.
        /// Step 0 means cast, 1 cast failed, 2 skipped.
        /// </summary>
        private void heroAttackNext(List<BattleHero> enemys, int num)
        {
            HeroAttackNextAnimParam nextParam = new HeroAttackNextAnimParam();
            nextParam.enemyAllDead1 = false;
            nextParam.heroAllDead = false;
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(nextParam, InFunPos.SetChild);
            if (enemys == null || enemys.Count == 0)
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("所有混乱影响出手完毕。。开始 afterEnemyAttack");
                }
                afterEnemyAttack();
                nextParam.enemyAllDead1 = true;
                nextParam.afterEnemyAttackAnimParam = afterEnemyAttackParam;
                backToParentAnimParam();
                return;
            }
            if (!isHaveAliveHero())
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("英雄死没了。。开始 afterEnemyAttack");
                }
                afterEnemyAttack();
                nextParam.heroAllDead = true;
                nextParam.afterEnemyAttackAnimParam = afterEnemyAttackParam;
                backToParentAnimParam();
                return;
            }
            if (isRoundOver())
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("怪物死没了。。开始 afterEnemyAttack");
                }
                afterEnemyAttack();
                nextParam.isRoundOver = true;
                nextParam.afterEnemyAttackAnimParam = afterEnemyAttackParam;
                backToParentAnimParam();
                return;
            }
            BattleHero hero = enemys[0];
            enemys.RemoveAt(0);
            bool hasTarget = isAliveHerosHumanForSelectTarget();
            // The hero is checked again because earlier casts in the chain may have changed its
            // state or power.
            if (hero.isFullPower() && !hero.Silence && !hero.Sleep && !hero.Dizziness && hero.getRealSkillId() > 0 && ConfSkill.Get(hero.getRealSkillId()) != null && hasTarget)
            {
                int skillId = hero.getSkillId();
                hero.clearPower();
                BattleSkill skill = new BattleSkill(this, ConfSkill.Get(skillId), hero, hero.getSkillLevel(), false, 0, 0);
                skill.SetTarget<BattleMonster, BattleHero>(hero, getEnemies(), getAllHeros(), false);
                bool success = skill.DoEffect(null);
                hero.OnActiveSkills();
                if (success)
                {
                    nextParam.heroAttackNextStep = 0;
                    nextParam.skillDoEffect = skill.doEffectParam;
                    if (hero.TriggerSkillAnimParam != null)
                    {
                        if (hero.TriggerSkillAnimParam.IsClearAccumulate)
                        {
                            nextParam.skillDoEffect.origin = BattleUnitSnapshot.Allocate(hero, true);
                        }
                        if (hero.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams != null)
                        {
                            for (int i = 0; i < hero.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams.Count; i++)
                            {
                                nextParam.skillDoEffect.sameShowParam.Add(hero.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams[i]);
                            }
                        }
                        nextParam.triggerSkillAnimParam = hero.TriggerSkillAnimParam;
                    }
                    if (Loggers.battleLogger.isDebugEnabled())
                    {
                        Loggers.battleLogger.debug("英雄混乱技能释放完毕。。。 enemys.Count: " + enemys.Count.ToString());
                    }
                    enemys = getFullPowerHero_Confusion();
                    heroAttackNext(enemys, num);
                }
                else
                {
                    nextParam.heroAttackNextStep = 1;
                    heroAttackNext(enemys, num);
                }
            }
            else
            {
                nextParam.heroAttackNextStep = 2;
                heroAttackNext(enemys, num);
            }
            backToParentAnimParam();
        }

        /// <summary>
        /// Reads the manager's current queue (null if it is not this type) into
        /// heroAttackNextParam, then steps back to the parent; the value left after the chain is
        /// the one read by the outermost call.
        /// </summary>
        private void backToParentAnimParam()
        {
            heroAttackNextParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as HeroAttackNextAnimParam;
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
            HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
        }

        /// <summary>
        /// Runs the manager's enemy round end and wraps its parameter.
        /// </summary>
        private void afterEnemyAttack()
        {
            ManagerBase<BattleLogicManager>.inst().enemyRoundEnd(this);
            afterEnemyAttackParam = new AfterEnemyAttackAnimParam();
            afterEnemyAttackParam.BMEnemyRoundEndAnimParam = ManagerBase<BattleLogicManager>.inst().enemyRoundEndParam;
        }

        public float getPvpExtraDamage()
        {
            return pvpIncreaseDmg / 100f;
        }

        public BattleCountResult getBattleResult()
        {
            return battleResult;
        }

        /// <summary>
        /// True when no enemy has HP above 0, including an empty list.
        /// </summary>
        public bool isAllEnemiesDead()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].Hp > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts enemies with HP above 0 at the moment of the call.
        /// </summary>
        public void setNewWaveEnemyCount()
        {
            newWaveEnemyCount = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].Hp > 0)
                {
                    newWaveEnemyCount++;
                }
            }
        }

        public int getBattleTypeEnum()
        {
            return battleType;
        }

        public BattleRandom getRand()
        {
            return rand;
        }

        /// <summary>
        /// A null list yields no items; existing items are cleared first.
        /// </summary>
        private void initItem(List<BattleItemInitInfo> itemInitInfos)
        {
            int count = itemInitInfos == null ? 0 : itemInitInfos.Count;
            Logger.Log(string.Format("[BattleLogicModel][initItem] count:{0}", count));
            items.Clear();
            for (int i = 0; i < count; i++)
            {
                items.Add(new BattleItem(itemInitInfos[i]));
            }
        }

        /// <summary>
        /// Heroes are built first, each with its index, then grouped by colour and added; near
        /// links come only after the full list exists. Family, realm and resist updates read heros,
        /// so they run last.
        /// </summary>
        private void initHero(List<BattleHeroInitInfo> heroInitInfos)
        {
            List<BattleHero> newHeros = new List<BattleHero>(heroInitInfos.Count);
            addBuff4WorldBoss = new List<BattleUnitAddBuffAnimParam>();
            resistBuffList = new List<AnimParam4QueueShow>();
            for (int i = 0; i < heroInitInfos.Count; i++)
            {
                BattleHero hero = new BattleHero();
                hero.init(heroInitInfos[i], this, i);
                if (hero.addBuff4WorldBoss != null)
                {
                    addBuff4WorldBoss.AddRange(hero.addBuff4WorldBoss);
                }
                if (hero.MInitResistBuffAnimParam != null)
                {
                    resistBuffList.Add(hero.MInitResistBuffAnimParam);
                }
                newHeros.Add(hero);
            }
            int totalHp = 0;
            for (int i = 0; i < newHeros.Count; i++)
            {
                BattleHero hero = newHeros[i];
                List<BattleHero> relationList = null;
                relationHeros.TryGetValue(hero.getRelation(), out relationList);
                if (relationList == null)
                {
                    relationList = new List<BattleHero>();
                    relationHeros.Add(hero.getRelation(), relationList);
                }
                relationList.Add(hero);
                heros.Add(hero);
                totalHp += hero.getMaxHp();
            }
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null)
                {
                    hero.initNear(i, heros);
                }
            }
            battleResult.setHeroTotalHp(totalHp);
            UpdateHeroFamily();
            updateHeroRealm();
            updateHeroResist();
        }

        /// <summary>
        /// Distinct conf ids per realm: conf ids 101, 101 and 205 in realm 3 give a count of 2.
        /// </summary>
        public void updateHeroRealm()
        {
            realmTeamHeroDic.Clear();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.getRealMId() > 0)
                {
                    if (realmTeamHeroDic.ContainsKey(hero.getRealMId()))
                    {
                        List<int> confIds = realmTeamHeroDic[hero.getRealMId()];
                        if (!confIds.Contains(hero.getConfId()))
                        {
                            confIds.Add(hero.getConfId());
                        }
                    }
                    else
                    {
                        List<int> confIds = new List<int>();
                        confIds.Add(hero.getConfId());
                        realmTeamHeroDic.Add(hero.getRealMId(), confIds);
                    }
                }
            }
        }

        /// <summary>
        /// Enemy counterpart of updateHeroRealm, skipping null entries.
        /// </summary>
        public void updateEnemyRealm()
        {
            realmTeamEnemyDic.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy == null)
                {
                    continue;
                }
                int realmId = enemy.getRealMId();
                if (realmId > 0)
                {
                    if (realmTeamEnemyDic.ContainsKey(realmId))
                    {
                        List<int> confIds = realmTeamEnemyDic[realmId];
                        if (!confIds.Contains(enemy.getConfId()))
                        {
                            confIds.Add(enemy.getConfId());
                        }
                    }
                    else
                    {
                        List<int> confIds = new List<int>();
                        confIds.Add(enemy.getConfId());
                        realmTeamEnemyDic.Add(realmId, confIds);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first hero with a guardian resist applies it to its friends.
        /// </summary>
        public void updateHeroResist()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.GuardianEnergyResist != null)
                {
                    hero.SetGuardianEnergyResistToFriend(hero.GuardianEnergyResist);
                    return;
                }
            }
        }

        /// <summary>
        /// Only the first enemy with a guardian resist applies it to its friends.
        /// </summary>
        public void updateEnemyResist()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null && enemy.GuardianEnergyResist != null)
                {
                    enemy.SetGuardianEnergyResistToFriend(enemy.GuardianEnergyResist);
                    return;
                }
            }
        }

        /// <summary>
        /// Realm team size, 0 when the realm has no entry.
        /// </summary>
        public int checkHeroRealmNum(int type)
        {
            List<int> list;
            if (!realmTeamHeroDic.TryGetValue(type, out list) || list == null)
            {
                return 0;
            }
            return list.Count;
        }

        public int checkEnemyRealmNum(int type)
        {
            List<int> list;
            if (!realmTeamEnemyDic.TryGetValue(type, out list) || list == null)
            {
                return 0;
            }
            return list.Count;
        }

        /// <summary>
        /// Casts the realm active skill once per trigger flag, which it clears; useSkillHurtHpParam
        /// is null when the unit is dead, has no active skill or the flag is off.
        /// </summary>
        public void useSkillHurtHp(AbstractBattleUnit heroData)
        {
            useSkillHurtHpParam = null;
            if (heroData.Hp <= 0)
            {
                return;
            }
            if (heroData.getActiveSkillId() <= 0)
            {
                return;
            }
            if (!heroData.isTriggerActiveSkill2())
            {
                return;
            }
            heroData.setTriggerActiveSkill2(false);
            ActiveSkillAttack(heroData);
            useSkillHurtHpParam = ActiveSkillAttackDoEffectParam;
        }

        /// <summary>
        /// True when HP percent is below RealMSkillHpRate: 250 of 1000 is 25, below 30.
        /// </summary>
        public bool isInRealMHpBuff(AbstractBattleUnit human)
        {
            return (float)human.Hp / (float)human.getMaxHp() * 100f < RealMSkillHpRate;
        }

        /// <summary>
        /// Clears the flag, then, when no other living ally is below the threshold, removes this
        /// active skill's buffs from every living unit and records snapshots.
        /// </summary>
        public bool clearRealmBuffReveiveHp(AbstractBattleUnit heroData)
        {
            if (heroData.Hp <= 0)
            {
                return false;
            }
            if (heroData.getActiveSkillId() <= 0)
            {
                return false;
            }
            if (!heroData.isTriggerActiveSkill2Clear())
            {
                return false;
            }
            heroData.setTriggerActiveSkill2Clear(false);
            bool canClear = checkRealmClearBuff(heroData);
            if (canClear)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        hero.clearBuffWithSkillId(heroData.getActiveSkillId());
                        AnimParam4Buffs buffsParam = new AnimParam4Buffs();
                        buffsParam.Allocate(hero, false, false);
                        clearRealmBuffReveiveHpParam.Add(buffsParam);
                        if (hero.clearBuffEffectAnimParam != null)
                        {
                            clearRealmBuffReveiveHpParam.Add(hero.clearBuffEffectAnimParam);
                            hero.clearBuffEffectAnimParam = null;
                        }
                    }
                }
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        enemy.clearBuffWithSkillId(heroData.getActiveSkillId());
                        AnimParam4Buffs buffsParam = new AnimParam4Buffs();
                        buffsParam.Allocate(enemy, false, false);
                        clearRealmBuffReveiveHpParam.Add(buffsParam);
                        if (enemy.clearBuffEffectAnimParam != null)
                        {
                            clearRealmBuffReveiveHpParam.Add(enemy.clearBuffEffectAnimParam);
                            enemy.clearBuffEffectAnimParam = null;
                        }
                    }
                }
            }
            return canClear;
        }

        /// <summary>
        /// Same clear for a dead unit, without a flag check and without animation records.
        /// </summary>
        public bool clearRealmBuffDead(AbstractBattleUnit heroData)
        {
            if (heroData.Hp > 0)
            {
                return false;
            }
            if (heroData.getActiveSkillId() <= 0)
            {
                return false;
            }
            bool canClear = checkRealmClearBuff(heroData);
            if (canClear)
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero.Hp > 0)
                    {
                        hero.clearBuffWithSkillId(heroData.getActiveSkillId());
                    }
                }
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy.Hp > 0)
                    {
                        enemy.clearBuffWithSkillId(heroData.getActiveSkillId());
                    }
                }
            }
            return canClear;
        }

        /// <summary>
        /// False as soon as any other living member of the unit's side is in the low-HP state.
        /// </summary>
        public bool checkRealmClearBuff(AbstractBattleUnit humanData)
        {
            bool canClear = true;
            if (!humanData.isMonster())
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (hero != null && hero != humanData && hero.Hp > 0 && isInRealMHpBuff(hero))
                    {
                        canClear = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (enemy != null && enemy != humanData && enemy.Hp > 0 && isInRealMHpBuff(enemy))
                    {
                        canClear = false;
                        break;
                    }
                }
            }
            return canClear;
        }

        /// <summary>
        /// Heroes first, then enemies; usedRealms is shared by both sides, so once a realm id fires
        /// no other unit of that id on either side fires this call.
        /// </summary>
        public void checkRealMSkill2()
        {
            checkRealMSkill2Param = null;
            Dictionary<int, BattleSkill> usedRealms = new Dictionary<int, BattleSkill>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0 && !usedRealms.ContainsKey(hero.getRealMId()))
                {
                    useSkillHurtHp(hero);
                    if (useSkillHurtHpParam != null)
                    {
                        usedRealms.Add(hero.getRealMId(), null);
                        if (checkRealMSkill2Param == null)
                        {
                            checkRealMSkill2Param = new AnimParam4SameTimeShow();
                        }
                        checkRealMSkill2Param.Add(useSkillHurtHpParam);
                    }
                }
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null && enemy.Hp > 0 && !usedRealms.ContainsKey(enemy.getRealMId()))
                {
                    useSkillHurtHp(enemy);
                    if (useSkillHurtHpParam != null)
                    {
                        usedRealms.Add(enemy.getRealMId(), null);
                        if (checkRealMSkill2Param == null)
                        {
                            checkRealMSkill2Param = new AnimParam4SameTimeShow();
                        }
                        checkRealMSkill2Param.Add(useSkillHurtHpParam);
                    }
                }
            }
        }

        /// <summary>
        /// Same one-per-realm-id rule for the buff clear.
        /// </summary>
        public void checkRealMSkill2ClearBuff()
        {
            Dictionary<int, bool> clearedRealms = new Dictionary<int, bool>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0 && !clearedRealms.ContainsKey(hero.getRealMId()))
                {
                    bool cleared = clearRealmBuffReveiveHp(hero);
                    if (cleared)
                    {
                        clearedRealms.Add(hero.getRealMId(), cleared);
                        checkRealMSkill2ClearBuffParam.Add(clearRealmBuffReveiveHpParam);
                    }
                }
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null && enemy.Hp > 0 && !clearedRealms.ContainsKey(enemy.getRealMId()))
                {
                    bool cleared = clearRealmBuffReveiveHp(enemy);
                    if (cleared)
                    {
                        clearedRealms.Add(enemy.getRealMId(), cleared);
                        checkRealMSkill2ClearBuffParam.Add(clearRealmBuffReveiveHpParam);
                    }
                }
            }
        }

        /// <summary>
        /// Counts enemies alive and above 0 HP.
        /// </summary>
        public int getAliveEnemyNum()
        {
            int count = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (!enemy.isDead() && enemy.Hp > 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// A null list leaves everything untouched. For each skill: a first friend impact of type
        /// 253 is stored in specialZhuFuList with its level (default 1) and not cast; all others
        /// are cast at once at zhufuSkillLevel[i], so the level list must be as long as the skill
        /// list.
        /// </summary>
        public void initZhufuSkill(List<int> zhufuSkill, List<int> zhufuSkillLevel)
        {
            if (zhufuSkill == null)
            {
                return;
            }
            useZhufuSkillParamList.Clear();
            for (int i = 0; i < zhufuSkill.Count; i++)
            {
                HotLog.Info("#祝福# 场景祝福技能触发,技能id:{0}", zhufuSkill[i]);
                ConfSkill skillConf = ConfSkill.Get(zhufuSkill[i]);
                if (skillConf == null)
                {
                    HotLog.Error("祝福技能id:{0}在表skill中不存在", zhufuSkill[i]);
                    continue;
                }
                int impactId;
                if (skillConf.impactFriend != null && skillConf.impactFriend.Length != 0 && Utils.TryGetValue<int>(skillConf.impactFriend, 0, out impactId))
                {
                    if (impactId > 0)
                    {
                        ConfImpact impactConf = ConfImpact.Get(impactId);
                        if (impactConf != null)
                        {
                            if (impactConf.type == (int)ImpactType.Impact253_ZhufuSpecial)
                            {
                                SpecialZhuFuSkillData specialData = new SpecialZhuFuSkillData() { skillId = impactConf.buffPerSkillID, Per = impactConf.buffPerSkill, level = 1 };
                                int level;
                                if (Utils.TryGetValue<int>(zhufuSkillLevel, i, out level))
                                {
                                    specialData.level = level;
                                }
                                specialZhuFuList.Add(specialData);
                                continue;
                            }
                        }
                        else
                        {
                            HotLog.Error("impact表不存在sn:" + impactId.ToString());
                        }
                    }
                    else
                    {
                        HotLog.Error("祝福技能id:{0}配置的impactFriend值:{1}不合法", zhufuSkill[i], impactId);
                    }
                }
                AllianceBattleSkill skill = new AllianceBattleSkill(this, skillConf, null, zhufuSkillLevel[i], 0);
                skill.setTarget<BattleMonster, BattleHero>(null, getEnemies(), getAllHeros(), false);
                skill.doEffect(null);
                UseZhufuSkillParam zhufuParam = new UseZhufuSkillParam();
                zhufuParam.skillEffectParam = skill.doEffectParam;
                useZhufuSkillParamList.Add(zhufuParam);
            }
        }

        /// <summary>
        /// Per hero assist skill: an impact with buffPerSkillID is stored as chance data for the
        /// hero, and one with buffPerSkill 0 is cast by the hero at level 1 right away; both can
        /// apply.
        /// </summary>
        public void initInfiniteLevelSkill(List<BattleHeroInitInfo> heroInitInfos)
        {
            infiniteLevelDict.Clear();
            infiniteLevelSkillParam = new InfiniteLevelSkillParam();
            foreach (BattleHero hero in heros)
            {
                List<int> assistSkills = hero.assistSkills;
                if (assistSkills == null || assistSkills.Count <= 0)
                {
                    continue;
                }
                List<InfiniteLevelSkillData> skillDatas = new List<InfiniteLevelSkillData>();
                for (int i = 0; i < assistSkills.Count; i++)
                {
                    ConfSkill skillConf = ConfSkill.Get(assistSkills[i]);
                    if (skillConf == null)
                    {
                        HotLog.Error("无限爬塔技能id:{0}在表skill中不存在", assistSkills[i]);
                        continue;
                    }
                    int impactId;
                    if (skillConf.impactFriend != null && skillConf.impactFriend.Length != 0 && Utils.TryGetValue<int>(skillConf.impactFriend, 0, out impactId))
                    {
                        if (impactId > 0)
                        {
                            ConfImpact impactConf = ConfImpact.Get(impactId);
                            if (impactConf != null)
                            {
                                if (impactConf.buffPerSkillID != 0)
                                {
                                    InfiniteLevelSkillData skillData = new InfiniteLevelSkillData() { skillId = impactConf.buffPerSkillID, Per = impactConf.buffPerSkill, level = 1 };
                                    skillDatas.Add(skillData);
                                }
                                if (impactConf.buffPerSkill == 0)
                                {
                                    AbstractBattleUnit caster = hero;
                                    if (caster != null)
                                    {
                                        BattleSkill skill = new BattleSkill(this, skillConf, caster, 1, false, 0, 0);
                                        skill.SetTarget<BattleMonster, BattleHero>(caster, getEnemies(), getAllHeros(), false);
                                        skill.DoEffect(null);
                                        infiniteLevelSkillParam.skillEffectParam.Add(skill.doEffectParam);
                                    }
                                }
                            }
                            else
                            {
                                HotLog.Error("impact表不存在sn:" + impactId.ToString());
                            }
                        }
                        else
                        {
                            HotLog.Error("无限爬塔技能id:{0}配置的impactFriend值:{1}不合法", assistSkills[i], impactId);
                        }
                    }
                }
                if (skillDatas.Count > 0)
                {
                    infiniteLevelDict.Add(hero, skillDatas);
                }
            }
        }

        /// <summary>
        /// Casts the start skill immediately.
        /// </summary>
        public void initS2Skill(int startSkillId, int roundSkillId, int manaMax, int manaCast)
        {
            initS2Skill(startSkillId, roundSkillId, manaMax, manaCast, 0, 0, true);
        }

        /// <summary>
        /// Fills the round countdown to full; only when isUseSkillQuickly is true are the start
        /// skills cast now.
        /// </summary>
        public void initS2Skill(int startSkillId, int roundSkillId, int manaMax, int manaCast, int startSkillid2, int startSkillid3, bool isUseSkillQuickly = true)
        {
            this.startSkillId = startSkillId;
            startSkillId2 = startSkillid2;
            startSkillId3 = startSkillid3;
            this.roundSkillId = roundSkillId;
            s2MaxPower = manaMax;
            s2CurPower = s2MaxPower;
            if (isUseSkillQuickly)
            {
                useS2StartSkill();
            }
        }

        /// <summary>
        /// Casts up to three start skills, each id checked for above 0, with no caster and the
        /// heroes passed first, as enemy casts in this class do.
        /// </summary>
        private void useS2StartSkill()
        {
            useS2StartSkillParam = new UseS2StartSkillParam();
            if (startSkillId > 0)
            {
                AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(startSkillId), null, 1, 0);
                skill.setTarget<BattleHero, BattleMonster>(null, getAllHeros(), getEnemies(), true);
                skill.doEffect(null);
                useS2StartSkillParam.skillEffectParam.Add(skill.doEffectParam);
            }
            if (startSkillId2 > 0)
            {
                AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(startSkillId2), null, 1, 0);
                skill.setTarget<BattleHero, BattleMonster>(null, getAllHeros(), getEnemies(), true);
                skill.doEffect(null);
                useS2StartSkillParam.skillEffectParam.Add(skill.doEffectParam);
            }
            if (startSkillId3 > 0)
            {
                AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(startSkillId3), null, 1, 0);
                skill.setTarget<BattleHero, BattleMonster>(null, getAllHeros(), getEnemies(), true);
                skill.doEffect(null);
                useS2StartSkillParam.skillEffectParam.Add(skill.doEffectParam);
            }
        }

        /// <summary>
        /// Counts down once per call while above 0 and casts at 1. From a max of 4: 3, 2, then 1
        /// casts, then 0, where it stays until reset.
        /// </summary>
        private void useS2RoundSkill()
        {
            if (roundSkillId <= 0)
            {
                return;
            }
            if (s2CurPower > 0)
            {
                s2CurPower--;
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("s2战斗场景技能能量降低 cur:{0},add:{1}", s2CurPower, s2MaxPower);
                }
                if (s2CurPower == 1)
                {
                    AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(roundSkillId), null, 1, 0);
                    skill.setTarget<BattleHero, BattleMonster>(null, getAllHeros(), getEnemies(), true);
                    skill.doEffect(null);
                }
            }
            useS2RoundSkillParam = new UseS2RoundSkillAnimParam();
            useS2RoundSkillParam.s2CurPower = s2CurPower;
            useS2RoundSkillParam.s2MaxPower = s2MaxPower;
        }

        /// <summary>
        /// Only for waves after the first. If the countdown reached 1 or lower, the round skill's
        /// buff types are cleared from every hero before refilling.
        /// </summary>
        public void resetS2RoundSkill()
        {
            resetS2RoundSkillParam = null;
            if (roundSkillId <= 0)
            {
                return;
            }
            if (waveAmount <= 1)
            {
                return;
            }
            if (s2CurPower <= 1)
            {
                ConfSkill skillConf = ConfSkill.Get(roundSkillId);
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    for (int j = 0; j < skillConf.impactFriend.Length; j++)
                    {
                        ConfImpact impactConf = ConfImpact.Get(skillConf.impactFriend[j]);
                        hero.clearBuffWithType(impactConf.type, false);
                    }
                    for (int j = 0; j < skillConf.impactEnemy.Length; j++)
                    {
                        ConfImpact impactConf = ConfImpact.Get(skillConf.impactEnemy[j]);
                        hero.clearBuffWithType(impactConf.type, false);
                    }
                }
            }
            s2CurPower = s2MaxPower;
            resetS2RoundSkillParam = new ResetS2RoundSkillAnimParam();
            resetS2RoundSkillParam.s2CurPower = s2CurPower;
        }

        /// <summary>
        /// Stores the quest-level skill data; generatePowerPoint charges it.
        /// </summary>
        public void initQuestLevelSkill(int startSkillId, int manaMax, int targetCount, int matchColor)
        {
            questLevelSkillData = new QuestLevelSkillData(startSkillId, manaMax, targetCount, matchColor);
        }

        /// <summary>
        /// Extra max mana is added here; a nonzero second skill is triggered once now and its
        /// result joins the blessing list.
        /// </summary>
        public void initSpecialGemSkill(int startSkillId, int startSkillId2, int startSkillId3, int manaMax)
        {
            gemLevelSkillData = new GemLevelSkillData(startSkillId, startSkillId2, startSkillId3, manaMax + ExtraGemLevelMaxMana);
            if (gemLevelSkillData != null && gemLevelSkillData.SkillId2 != 0)
            {
                SpecialGemSkillData gemSkillData = new SpecialGemSkillData();
                gemSkillData.skillId = gemLevelSkillData.SkillId2;
                gemSkillData.level = 1;
                gemSkillData.Trigger(this, roundTimes);
                if (gemSkillData.doEffectParam != null)
                {
                    UseZhufuSkillParam zhufuParam = new UseZhufuSkillParam();
                    zhufuParam.skillEffectParam = gemSkillData.doEffectParam;
                    useZhufuSkillParamList.Add(zhufuParam);
                }
            }
        }

        /// <summary>
        /// Stores the dragon gem skill data.
        /// </summary>
        public void InitDragonGemSkill(int startSkillId, int manaMax, int comboMax)
        {
            dragonGemLevelSkillData = new DragonGemLevelSkillData(startSkillId, manaMax, comboMax);
        }

        /// <summary>
        /// Family skills: family 12 casts for each member at a level equal to the number of heroes
        /// sharing its colour; other families need a weighted count above 1, except 13, 14 and 15.
        /// A double member and a normal one give 3, cast at level 2 by useFamilySkill.
        /// </summary>
        public void UpdateHeroFamily()
        {
            useFamilyForheroParam.Clear();
            familyTeamHeroDic.Clear();
            superElementRelationHeroDic.Clear();
            if (!hasFamily)
            {
                return;
            }
            Dictionary<int, int> relationCount = new Dictionary<int, int>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero == null)
                {
                    continue;
                }
                ConfHero conf = hero.getConf();
                int relation = conf.relation;
                if (!relationCount.ContainsKey(relation))
                {
                    relationCount.Add(relation, 1);
                }
                else
                {
                    relationCount[relation]++;
                }
                if (conf.family > 0)
                {
                    List<AbstractBattleUnit> familyList;
                    if (!familyTeamHeroDic.TryGetValue(conf.family, out familyList))
                    {
                        familyList = new List<AbstractBattleUnit>();
                        familyList.Add(hero);
                        familyTeamHeroDic.Add(conf.family, familyList);
                    }
                    else
                    {
                        familyList.Add(hero);
                    }
                    IncFamilyCount(_memberHeroCount, conf.family, hero);
                    if (conf.family == 12)
                    {
                        List<AbstractBattleUnit> relationList = null;
                        superElementRelationHeroDic.TryGetValue(relation, out relationList);
                        if (relationList != null)
                        {
                            relationList.Add(hero);
                        }
                        else
                        {
                            relationList = new List<AbstractBattleUnit>();
                            relationList.Add(hero);
                            superElementRelationHeroDic.Add(relation, relationList);
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, List<AbstractBattleUnit>> pair in familyTeamHeroDic)
            {
                if (pair.Key == 12)
                {
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        AbstractBattleUnit unit = pair.Value[i];
                        int skillLv = 1;
                        if (relationCount.ContainsKey(unit.getRelation()))
                        {
                            skillLv = relationCount[unit.getRelation()];
                        }
                        useFamilySkill(pair.Key, unit, skillLv);
                        useFamilyForheroParam.Add(useFamilySkillparam);
                    }
                }
                else
                {
                    int memberCount;
                    if (_memberHeroCount.TryGetValue(pair.Key, out memberCount))
                    {
                        if (memberCount > 1 || pair.Key == 13 || pair.Key == 14 || pair.Key == 15)
                        {
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                useFamilySkill(pair.Key, pair.Value[i], memberCount);
                                useFamilyForheroParam.Add(useFamilySkillparam);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enemy version; a monster without a hero conf takes family and relation from its monster
        /// conf.
        /// </summary>
        public void updateEnemyFamily()
        {
            useFamilyForEnemyParam.Clear();
            updateEnemyRealm();
            familyTeamEnemyDic.Clear();
            _memberEnemyCount.Clear();
            superElementRelationEnemyDic.Clear();
            if (!hasFamily)
            {
                return;
            }
            Dictionary<int, int> relationCount = new Dictionary<int, int>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy == null)
                {
                    continue;
                }
                int family = 0;
                int relation = 0;
                if (enemy.getConfHero() == null)
                {
                    family = enemy.getConfMonster().family;
                    relation = enemy.getConfMonster().relation;
                }
                else
                {
                    family = enemy.getConfHero().family;
                    relation = enemy.getConfHero().relation;
                }
                if (!relationCount.ContainsKey(relation))
                {
                    relationCount.Add(relation, 1);
                }
                else
                {
                    relationCount[relation]++;
                }
                if (family > 0)
                {
                    if (familyTeamEnemyDic.ContainsKey(family))
                    {
                        familyTeamEnemyDic[family].Add(enemy);
                    }
                    else
                    {
                        List<AbstractBattleUnit> familyList = new List<AbstractBattleUnit>();
                        familyTeamEnemyDic.Add(family, familyList);
                        familyList.Add(enemy);
                    }
                    IncFamilyCount(_memberEnemyCount, family, enemy);
                    if (family == 12)
                    {
                        List<AbstractBattleUnit> relationList = null;
                        superElementRelationEnemyDic.TryGetValue(relation, out relationList);
                        if (relationList != null)
                        {
                            relationList.Add(enemy);
                        }
                        else
                        {
                            relationList = new List<AbstractBattleUnit>();
                            relationList.Add(enemy);
                            superElementRelationEnemyDic.Add(relation, relationList);
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, List<AbstractBattleUnit>> pair in familyTeamEnemyDic)
            {
                if (pair.Key == 12)
                {
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        AbstractBattleUnit unit = pair.Value[i];
                        int skillLv = 1;
                        if (relationCount.ContainsKey(unit.getRelation()))
                        {
                            skillLv = relationCount[unit.getRelation()];
                        }
                        useFamilySkill(pair.Key, unit, skillLv);
                        useFamilyForEnemyParam.Add(useFamilySkillparam);
                    }
                }
                else
                {
                    int memberCount;
                    if (_memberEnemyCount.TryGetValue(pair.Key, out memberCount))
                    {
                        if (memberCount > 1 || pair.Key == 13 || pair.Key == 14 || pair.Key == 15)
                        {
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                useFamilySkill(pair.Key, pair.Value[i], memberCount);
                                useFamilyForEnemyParam.Add(useFamilySkillparam);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double members add 2: one normal and one double gives 3.
        /// </summary>
        private void IncFamilyCount(Dictionary<int, int> list, int family, AbstractBattleUnit battleUnit)
        {
            if (list.ContainsKey(family))
            {
                if (battleUnit.IsDoubleFamilyMember())
                {
                    list[family] += 2;
                    return;
                }
                list[family]++;
                return;
            }
            if (battleUnit.IsDoubleFamilyMember())
            {
                list[family] = 2;
                return;
            }
            list[family] = 1;
        }

        /// <summary>
        /// Hero family size by list length, 0 when absent.
        /// </summary>
        public int checkHeroFamilyNum(int type)
        {
            List<AbstractBattleUnit> list;
            if (!familyTeamHeroDic.TryGetValue(type, out list) || list == null)
            {
                return 0;
            }
            return list.Count;
        }

        /// <summary>
        /// Enemy family size by list length, 0 when absent.
        /// </summary>
        public int checkEnemyFamilyNum(int type)
        {
            List<AbstractBattleUnit> list;
            if (!familyTeamEnemyDic.TryGetValue(type, out list) || list == null)
            {
                return 0;
            }
            return list.Count;
        }

        /// <summary>
        /// Casts the family's passive skill, passing skillLv − 1 as level, for the target's side;
        /// returns with a null result for an id of 0 or less or a missing config.
        /// </summary>
        private void useFamilySkill(int familyId, AbstractBattleUnit target, int skillLv)
        {
            useFamilySkillparam = null;
            if (familyId <= 0)
            {
                return;
            }
            ConfFamily familyConf = ConfFamily.Get(familyId);
            if (familyConf == null)
            {
                return;
            }
            AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(familyConf.passiveSkillId1), null, skillLv - 1, familyConf.passiveSkillType);
            if (target.isMonster())
            {
                skill.setTarget<BattleHero, BattleMonster>(null, getAllHeros(), getEnemies(), true);
            }
            else
            {
                skill.setTarget<BattleMonster, BattleHero>(null, getEnemies(), getAllHeros(), false);
            }
            skill.doEffect(target);
            useFamilySkillparam = skill.doEffectParam;
        }

        public void clearEnemyMap()
        {
            enemyMap.clearMap();
        }

        public void addEnemyToMap(BattleMonster e)
        {
            enemyMap.addEnemy(e);
        }

        /// <summary>
        /// Copy of heros without null entries.
        /// </summary>
        public List<BattleHero> getAllHerosDataNotNull()
        {
            List<BattleHero> result = new List<BattleHero>(5);
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null)
                {
                    result.Add(hero);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears finish, revives all heroes to max HP, starts a round (a new wave if asked) and
        /// counts one more failure.
        /// </summary>
        public void reviveAllHero(bool newWave = false)
        {
            battleFinish = false;
            revive();
            beginRound(newWave, false, false);
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("执行====》revive 钻石复活所有英雄");
            }
            battleResult.setFailAmount(battleResult.getFailAmount() + 1);
            isBuyRevive = true;
        }

        private void revive()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                hero.revive(hero.getMaxHp());
            }
        }

        /// <summary>
        /// New wave: advance, spawn, count, add start time for waves after the first or run the
        /// first board death check, reset the round scene skill. Otherwise refresh weak points and
        /// count down. Unless a match item began the round, hero super element gems are generated.
        /// </summary>
        public void beginRound(bool newWave, bool isInit = false, bool isUseMatchItem = false)
        {
            BeginRoundAnimParam roundParam;
            if (isInit)
            {
                roundParam = beginRoundParam;
            }
            else
            {
                beginRoundParam = new BeginRoundAnimParam();
                roundParam = beginRoundParam;
            }
            roundParam.newWave = newWave;
            roundParam.IsInitWave = isInit;
            if (newWave)
            {
                nextWave();
                refreshEnemy();
                roundParam.refreshEnemyAnimParam = refreshEnemyParam;
                setNewWaveEnemyCount();
                if (waveAmount != 1)
                {
                    serverUseTime += BattleValidateTimeConst.START_TIME;
                }
                else
                {
                    ManagerBase<CalculateManager>.inst().checkDie2(gridsModel, true);
                    ManagerBase<CalculateManager>.inst().doCheckDieCallBack(gridsModel);
                }
                resetS2RoundSkill();
                roundParam.restS2RoundSkillAnimParam = resetS2RoundSkillParam;
            }
            else
            {
                updateEnemyWeakPoint();
                roundParam.updateEnemyWeakPointAnimparam = updateEnemyWeakPointParam;
                useS2RoundSkill();
                roundParam.useS2RoundSkillAnimParam = useS2RoundSkillParam;
            }
            if (!isUseMatchItem)
            {
                TriggerSuperElementResist(false);
                if (sameTimeShow4SuperElementResist != null)
                {
                    if (roundParam.sameTimeShow == null)
                    {
                        roundParam.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    roundParam.sameTimeShow.Add(sameTimeShow4SuperElementResist);
                }
            }
            roundType = false;
            hasClearedSpecialCell = false;
        }

        /// <summary>
        /// Clears gem mana and the scene's full-energy display when a gem skill exists.
        /// </summary>
        public void OnResurrectBattle()
        {
            if (gemLevelSkillData != null && gemLevelSkillData.SkillId > 0)
            {
                hasClearedSpecialCell = false;
                gemLevelSkillData.ClearMana();
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.ClearSpecialGemSkillFullEnergy();
            }
        }

        /// <summary>
        /// Sets the flag so the next UpdateGemLevelSkillData skips one gain.
        /// </summary>
        public void OnClearSpecialGem()
        {
            if (gemLevelSkillData == null || gemLevelSkillData.SkillId == 0)
            {
                return;
            }
            hasClearedSpecialCell = true;
            gemLevelSkillData.ClearMana();
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("消除了技能宝石, 进度清空");
            }
        }

        /// <summary>
        /// Resets display results, then gains mana unless a skill gem was just cleared.
        /// </summary>
        public void UpdateGemLevelSkillData()
        {
            if (gemLevelSkillData == null || gemLevelSkillData.SkillId == 0)
            {
                return;
            }
            specialGemSkillSuccess = false;
            specialGemSkillAnimParam = null;
            gemLevelSkillData.questLevelSkillCurPower = null;
            if (hasClearedSpecialCell)
            {
                hasClearedSpecialCell = false;
                return;
            }
            AddGemLevelMana();
        }

        /// <summary>
        /// Gains mana; when full, clears it and the first living enemy casts the gem skill. With no
        /// living enemy the charge is lost.
        /// </summary>
        private void AddGemLevelMana()
        {
            if (gemLevelSkillData == null || gemLevelSkillData.SkillId == 0)
            {
                return;
            }
            specialGemSkillSuccess = false;
            specialGemSkillAnimParam = null;
            gemLevelSkillData.questLevelSkillCurPower = null;
            if (!gemLevelSkillData.AddAndCheckTrigger())
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug(string.Format("当前进度{0}/{1}", gemLevelSkillData.CurrentMana, gemLevelSkillData.MaxMana));
                }
                return;
            }
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("触发宝石关卡技能");
            }
            gemLevelSkillData.ClearMana();
            List<AbstractBattleUnit> aliveEnemies = getAliveEnemiesHuman();
            if (aliveEnemies.Count == 0)
            {
                return;
            }
            AbstractBattleUnit caster = aliveEnemies[0];
            BattleSkill skill = new BattleSkill(this, ConfSkill.Get(gemLevelSkillData.SkillId), caster, 1, false, 0, 0);
            skill.SetTarget<BattleHero, BattleMonster>(caster, getAllHeros(), getEnemies(), true);
            skill.DoEffect(null);
            specialGemSkillSuccess = true;
            specialGemSkillAnimParam = skill.doEffectParam;
        }

        /// <summary>
        /// Per colour group, the first living unit with the resist generates up to its level in
        /// gems, capped at data2 total: level 3, 4 existing, max 6 gives 2. The loop then moves to
        /// the next colour either way.
        /// </summary>
        public void TriggerSuperElementResist(bool isEnemy)
        {
            sameTimeShow4SuperElementResist = null;
            Dictionary<int, List<AbstractBattleUnit>> relationDic = null;
            if (isEnemy)
            {
                relationDic = superElementRelationEnemyDic;
            }
            else
            {
                relationDic = superElementRelationHeroDic;
            }
            if (relationDic.Count <= 0)
            {
                return;
            }
            foreach (KeyValuePair<int, List<AbstractBattleUnit>> pair in relationDic)
            {
                List<AbstractBattleUnit> units = pair.Value;
                for (int i = 0; i < units.Count; i++)
                {
                    AbstractBattleUnit unit = units[i];
                    if (unit.Hp > 0 && unit.SuperElementResist != null)
                    {
                        ConfImpact impactConf = unit.SuperElementResist.conf;
                        int maxCount = impactConf.data2;
                        int gemCount = BattleLogicUtils.GetResonanceGemCount(unit, this, unit.getRelation());
                        int generateCount = unit.SuperElementResist.level;
                        if (generateCount + gemCount > maxCount)
                        {
                            generateCount = maxCount - gemCount;
                        }
                        if (generateCount <= 0)
                        {
                            break;
                        }
                        for (int j = 0; j < generateCount; j++)
                        {
                            object anim372 = Impact372_GenerateResonanceGem.getInstance().Execute(unit, this, impactConf);
                            if (anim372 != null)
                            {
                                if (sameTimeShow4SuperElementResist == null)
                                {
                                    sameTimeShow4SuperElementResist = new AnimParam4SameTimeShow();
                                }
                                sameTimeShow4SuperElementResist.Add(anim372 as Impact372AnimParam);
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Parallel lists: position and weak-point column per enemy.
        /// </summary>
        private void updateEnemyWeakPoint()
        {
            updateEnemyWeakPointParam = new UpdateEnemyWeakPointAnimParam();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                enemy.updateWeakPoint(this);
                updateEnemyWeakPointParam.pos.Add(enemy.getPosition());
                updateEnemyWeakPointParam.weakPointPos.Add(enemy.curWeakPointX);
            }
        }

        /// <summary>
        /// Advances the wave counter; refreshEnemy reads it.
        /// </summary>
        public void nextWave()
        {
            waveAmount++;
        }

        /// <summary>
        /// Spawns the current wave according to battle type, rebuilds family, realm and resist
        /// data, fires scene and start skills and records weak points. Hero start skills run only
        /// on wave 1, enemy start skills on every wave.
        /// </summary>
        public void refreshEnemy()
        {
            refreshEnemyParam = new RefreshEnemyAnimParam();
            RefreshEnemyAnimParam param = refreshEnemyParam;
            resistBuffList4Monster = new List<AnimParam4QueueShow>();
            enemyMap.clearMap();
            enemies.Clear();
            if (battleType == 1 || battleType == 4 || battleType == 5 || battleType == 8 || battleType == 14 || battleType == 15 || battleType == 9 || battleType == 11 || battleType == 12 || battleType == 16)
            {
                int waveHp = 0;
                // Enemies are placed by a 1-based index into the formation array.
                BattleInitRound round = initInfo.enemyStartInfo.pveRounds[waveAmount - 1];
                HotConfArray array = HotConfArray.Get(round.array);
                curConfArray = array;
                int index = 1;
                for (int i = 0; i < round.monsters.Count; i++)
                {
                    BattleInitMonster monsterInfo = round.monsters[i];
                    Logger.Log("[BattleLogicModel][refreshEnemy] i:" + index.ToString() + monsterInfo.ToString());
                    BattleMonster monster = new BattleMonster(talentVersion);
                    monster.init(this, monsterInfo, BattleLogicUtils.getArrayPosX(array, index - 1), BattleLogicUtils.getArrayPosY(array, index - 1), index, array.atkPool);
                    if (monster.MInitResistBuffAnimParam != null)
                    {
                        resistBuffList4Monster.Add(monster.MInitResistBuffAnimParam);
                    }
                    enemyMap.addEnemy(monster);
                    enemies.Add(monster);
                    index++;
                    waveHp += monster.getMaxHp();
                }
                initNear(array);
                // Remaining HP drops by this wave's max HP.
                battleResult.setEnemyRemainHp(battleResult.getEnemyRemainHp() - waveHp);
            }
            else if (battleType == 2)
            {
                HotConfArray array = HotConfArray.Get(201);
                curConfArray = array;
                List<BattleInitMonster> monsterInfos = initInfo.enemyStartInfo.pvpMonsterHeros;
                int count = monsterInfos == null ? 0 : monsterInfos.Count;
                for (int i = 0; i < count; i++)
                {
                    BattleInitMonster monsterInfo = monsterInfos[i];
                    BattleMonster monster = new BattleMonster(talentVersion);
                    // PvP positions come from the info itself, 1-based.
                    monster.init(this, monsterInfo, BattleLogicUtils.getArrayPosX(array, monsterInfo.GetPosition() - 1), BattleLogicUtils.getArrayPosY(array, monsterInfo.GetPosition() - 1), monsterInfo.GetPosition(), array.atkPool, array.atkFrist[monsterInfo.GetPosition() - 1]);
                    if (monster.MInitResistBuffAnimParam != null)
                    {
                        resistBuffList4Monster.Add(monster.MInitResistBuffAnimParam);
                    }
                    enemyMap.addEnemy(monster);
                    enemies.Add(monster);
                }
                initNear(array);
            }
            else if (battleType == 3)
            {
                BattleInitMonster bossInfo = initInfo.enemyStartInfo.alliacneBossInfo;
                ConfLevelData levelData = ConfLevelData.Get(ConfAllianceBoss.Get(bossInfo.getSn()).LevelDataId);
                HotConfArray array = HotConfArray.Get(levelData.endArray);
                curConfArray = array;
                BattleInitMonster monsterInfo = new BattleInitMonster();
                monsterInfo.init(levelData.boss1, 1, BattleUnitType.ALLIANCE_BOSS, bossInfo.getHp());
                BattleMonster monster = new BattleMonster(talentVersion);
                monster.init(this, monsterInfo, BattleLogicUtils.getArrayPosX(array, 0), BattleLogicUtils.getArrayPosY(array, 0), 1, array.atkPool);
                if (monster.MInitResistBuffAnimParam != null)
                {
                    resistBuffList4Monster.Add(monster.MInitResistBuffAnimParam);
                }
                enemyMap.addEnemy(monster);
                enemies.Add(monster);
            }
            else if (battleType == 6)
            {
                HotConfArray array = HotConfArray.Get(201);
                curConfArray = array;
                List<BattleInitMonster> monsterInfos = initInfo.enemyStartInfo.pvpMonsterHeros;
                int count = monsterInfos == null ? 0 : monsterInfos.Count;
                for (int i = 0; i < count; i++)
                {
                    BattleMonster monster = new BattleMonster(talentVersion);
                    BattleInitMonster monsterInfo = monsterInfos[i];
                    monster.init(this, monsterInfo, BattleLogicUtils.getArrayPosX(array, monsterInfo.GetPosition() - 1), BattleLogicUtils.getArrayPosY(array, monsterInfo.GetPosition() - 1), monsterInfo.GetPosition(), array.atkPool, array.atkFrist[monsterInfo.GetPosition() - 1]);
                    if (monster.MInitResistBuffAnimParam != null)
                    {
                        resistBuffList4Monster.Add(monster.MInitResistBuffAnimParam);
                    }
                    // Carries over HP; a 0 marks the unit dead.
                    monster.Hp = monsterInfo.matchHero.hp;
                    if (monster.Hp == 0)
                    {
                        monster.setDead(true);
                        monster.SetDeadLogic(true);
                    }
                    enemyMap.addEnemy(monster);
                    enemies.Add(monster);
                }
                initNear(array);
            }
            else if (battleType == 7 || battleType == 10 || battleType == 13)
            {
                HotConfArray array = HotConfArray.Get(201);
                curConfArray = array;
                List<BattleInitMonster> monsterInfos = initInfo.enemyStartInfo.pvpMonsterHeros;
                int count = monsterInfos == null ? 0 : monsterInfos.Count;
                for (int i = 0; i < count; i++)
                {
                    BattleInitMonster monsterInfo = monsterInfos[i];
                    BattleMonster monster = new BattleMonster(talentVersion);
                    monster.init(this, monsterInfo, BattleLogicUtils.getArrayPosX(array, monsterInfo.GetPosition() - 1), BattleLogicUtils.getArrayPosY(array, monsterInfo.GetPosition() - 1), monsterInfo.GetPosition(), array.atkPool, array.atkFrist[monsterInfo.GetPosition() - 1]);
                    if (monster.MInitResistBuffAnimParam != null)
                    {
                        resistBuffList4Monster.Add(monster.MInitResistBuffAnimParam);
                    }
                    enemyMap.addEnemy(monster);
                    enemies.Add(monster);
                }
                initNear(array);
            }
            param.resistBuffList4monster = resistBuffList4Monster;
            updateEnemyFamily();
            param.useFamilyForEnemyParam = useFamilyForEnemyParam;
            updateEnemyRealm();
            updateEnemyResist();
            // Scene start skills by type; 8, 14, 15 and 5 recast theirs every wave.
            if (battleType == 7)
            {
                initS2Skill(initInfo.MineBattleSkillId, 0, 0, 0);
                param.useS2StartSkillParam = useS2StartSkillParam;
            }
            else if (battleType == 8 || battleType == 14 || battleType == 15)
            {
                useS2StartSkill();
                param.useS2StartSkillParam = useS2StartSkillParam;
            }
            else if (battleType == 5)
            {
                useS2StartSkill();
                param.useS2StartSkillParam = useS2StartSkillParam;
            }
            else if (battleType == 10)
            {
                initS2Skill(initInfo.s2SkillId, 0, 0, 0);
                param.useS2StartSkillParam = useS2StartSkillParam;
            }
            else if (battleType == 13)
            {
                initS2Skill(initInfo.s2SkillId, 0, 0, 0);
                param.useS2StartSkillParam = useS2StartSkillParam;
            }
            if (battleType == 11)
            {
                ManagerBase<BattleLogicManager>.inst().worldBossInitLogic(this);
            }
            // Hero start skills and, for type 6, the battle-start alliance skill run only on wave
            // 1.
            if (waveAmount == 1)
            {
                BattleStartSkill_Hero(param);
                if (battleType == 6 && allianceSkillData != null)
                {
                    allianceSkillData.TriggerSkill(AllianceSkillData.TriggerType.OnlyBattleStart, () =>
                    {
                        param.allianceSkillAttackAnimParam = allianceSkillData.allianceSkillAttackParam;
                    }, this);
                }
            }
            BattleStartSkill_Enemy(param);
            updateEnemyWeakPoint();
            param.BMWorldBossInitLogicAnimParam = ManagerBase<BattleLogicManager>.inst().worldBossInitLogicParam;
            param.updateEnemyWeakPointAnimparam = updateEnemyWeakPointParam;
        }

        /// <summary>
        /// Each enemy's near links from the full enemy list and formation.
        /// </summary>
        public void initNear(HotConfArray array)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].initNear(enemies, array);
            }
        }

        /// <summary>
        /// Row, then column.
        /// </summary>
        private int sortFun(BattleSolderGrid a, BattleSolderGrid b)
        {
            if (a.orderY < b.orderY)
            {
                return -1;
            }
            if (a.orderY > b.orderY)
            {
                return 1;
            }
            if (a.orderX < b.orderX)
            {
                return -1;
            }
            if (a.orderX > b.orderX)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Enemy minions attack; the chain continues into controlled hero attacks.
        /// </summary>
        public void enemyMinionAttack()
        {
            List<BattleMinion> minions = getEnemyMinions();
            enemyMinionAttackParam = new EnemyMinionAttackAnimParam();
            enemyMinionAttackParam.minionsAttackAnimParam = new MinionsAttackAnimParam();
            minionsAttack(minions, true, enemyMinionAttackParam.minionsAttackAnimParam);
        }

        /// <summary>
        /// Charges alliance and energy-full skills, then ends the human round and starts the enemy
        /// round inside this call.
        /// </summary>
        private void heroMinionAttackCallBack()
        {
            Logger.Log("BattleLogicModel heroMinionAttackCallBack");
            allianceSkillData.AddAllianceSkillPower(this);
            if (s2SkillData4FullEnergy != null)
            {
                s2SkillData4FullEnergy.AddSkillPower(this);
            }
            heroMinionAttackCallBackParam = new HeroMinionAttackCallBackAnimParam();
            HeroMinionAttackCallBackAnimParam callBackParam = heroMinionAttackCallBackParam;
            callBackParam.addAllianceSkillPowerParam = allianceSkillData.addAllianceSkillPowerParam;
            if (s2SkillData4FullEnergy != null)
            {
                callBackParam.s2SkillCurPowerParam = s2SkillData4FullEnergy.s2SkillCurPower;
            }
            ManagerBase<BattleLogicManager>.inst().humanRoundEnd(this);
            callBackParam.bmHumanRoundEndParam = ManagerBase<BattleLogicManager>.inst().humanRoundEndParam;
            ManagerBase<BattleLogicManager>.inst().enemyRound(this);
            callBackParam.bmEnemyRoundParam = ManagerBase<BattleLogicManager>.inst().enemyRoundParam;
        }

        /// <summary>
        /// Living enemies' minions with a common skill, dead minions excluded.
        /// </summary>
        private List<BattleMinion> getEnemyMinions()
        {
            List<BattleMinion> result = new List<BattleMinion>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp > 0)
                {
                    List<BattleMinion> minions = enemy.getMinionList();
                    for (int j = 0; j < minions.Count; j++)
                    {
                        BattleMinion minion = minions[j];
                        if (minion.commonSkillId > 0 && !minion.isDead())
                        {
                            result.Add(minion);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Casts the minion's real skill at level 1 and stores the result.
        /// </summary>
        public void MinionSkillAttack(BattleMinion minionData)
        {
            BattleSkill skill = new BattleSkill(this, ConfSkill.Get(minionData.getRealSkillId()), minionData, 1, false, 0, 0);
            if (minionData.isMonster())
            {
                skill.SetTarget<BattleHero, BattleMonster>(minionData, getAllHeros(), getEnemies(), true);
            }
            else
            {
                skill.SetTarget<BattleMonster, BattleHero>(minionData, getEnemies(), getAllHeros(), false);
            }
            skill.DoEffect(null);
            minionSkillAttackParam = skill.doEffectParam;
        }

        /// <summary>
        /// Queue attackers first; without any, an alliance skill, then an energy-full skill, else
        /// an empty chain that goes straight to enemy minions. endStep 0 queue, 1 scene skill, 2
        /// empty.
        /// </summary>
        public void enemyAttack()
        {
            Logger.Log("BattleLogicModel enemyAttack");
            enemyAttackParam = new EnemyAttackAnimParam();
            EnemyAttackAnimParam param = enemyAttackParam;
            getAttackEnemies();
            if (curAtkEnemys.Count != 0)
            {
                param.endStep = 0;
                param.curAtkEnemyNotZero = true;
                param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
                enemyAttackNext(curAtkEnemys, param.enemyAttackNextAnimaParam);
                return;
            }
            if (allianceSkillData.IsCanAllianceSkill)
            {
                param.endStep = 1;
                param.isCanAllianceSkill = true;
                allianceSkillData.IsCanAllianceSkill = false;
                allianceSkillAttack(allianceSkillData.AllianceSkillId, () =>
                {
                    param.allianceSkillAttackAnimParam = allianceSkillAttackParam;
                    allianceSkillCallBack(curAtkEnemys);
                    param.allianceSkillCallBackAnimParam = allianceSkillCallBackParam;
                }, this);
                return;
            }
            if (s2SkillData4FullEnergy != null && s2SkillData4FullEnergy.IsCanSkill)
            {
                param.endStep = 1;
                s2SkillData4FullEnergy.TriggerSkill(S2SkillData.TriggerType.SkillFull, () =>
                {
                    param.s2SkillEffectParam = s2SkillData4FullEnergy.skillEffectParam;
                    param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
                    S2Skill4FullEnergyCallBack(curAtkEnemys);
                    param.s2SkillCallBackAnimParam = s2SkillCallBackParam;
                }, this);
                return;
            }
            param.endStep = 2;
            param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
            enemyAttackNext(curAtkEnemys, param.enemyAttackNextAnimaParam);
        }

        /// <summary>
        /// Full power with stack 1 queues a skill. Stack 3 rolls 50%: at 50% HP or below it needs
        /// stack 1 or 2, above it 2 or 3. At 40% HP with stack 1 a successful roll needs 2, so the
        /// enemy is not queued at all. Others act on their round unless asleep, stunned or lured.
        /// </summary>
        public List<BattleMonster> getAttackEnemies()
        {
            curAtkEnemys.Clear();
            curAtkEnemysSkill.Clear();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp <= 0)
                {
                    continue;
                }
                if (enemy.isFullPower() && !enemy.Silence && !enemy.Sleep && !enemy.Dizziness)
                {
                    if (enemy.manaStack == 1)
                    {
                        curAtkEnemys.Add(enemy);
                        curAtkEnemysSkill.Add(enemy);
                    }
                    else if (enemy.manaStack == 3)
                    {
                        float hpPercent = enemy.GetCurPerHp();
                        int stackLevel = enemy.getStackLevel();
                        bool useSkill = false;
                        if (hpPercent <= 0.5f)
                        {
                            int needLevel = 1;
                            if (BattleLogicUtils.isSuccess(this, 50, rand, BattleRandomType.RANDOM_USE_MANASKILL, new object[] { enemy.getConfId() }))
                            {
                                needLevel = 2;
                            }
                            if (stackLevel >= needLevel)
                            {
                                useSkill = true;
                            }
                        }
                        else
                        {
                            int needLevel = 2;
                            if (BattleLogicUtils.isSuccess(this, 50, rand, BattleRandomType.RANDOM_USE_MANASKILL, new object[] { enemy.getConfId() }))
                            {
                                needLevel = 3;
                            }
                            if (stackLevel >= needLevel)
                            {
                                useSkill = true;
                            }
                        }
                        if (useSkill)
                        {
                            curAtkEnemys.Add(enemy);
                            curAtkEnemysSkill.Add(enemy);
                        }
                    }
                }
                else if (enemy.isOnRound() && !enemy.Sleep && !enemy.Dizziness && !enemy.Lure)
                {
                    curAtkEnemys.Add(enemy);
                }
            }
            curAtkEnemys.Sort(BattleLogicUtils.ATTACKER_SORTER);
            return curAtkEnemys;
        }

        /// <summary>
        /// Drops dead ones and adds newly full enemies with a higher index not already queued;
        /// re-sorts only if any enemy is full.
        /// </summary>
        public void refreshAttackEnemies(List<BattleMonster> enemies, int pos)
        {
            int count = enemies == null ? 0 : enemies.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                if (enemies[i].Hp <= 0)
                {
                    enemies.RemoveAt(i);
                }
            }
            bool hasFullPower = false;
            for (int i = 0; i < this.enemies.Count; i++)
            {
                BattleMonster enemy = this.enemies[i];
                if (!enemy.isDead() && enemy.Hp != 0 && enemy.isFullPower() && !enemy.Silence && !enemy.Sleep && !enemy.Dizziness)
                {
                    hasFullPower = true;
                    if (!enemies.Contains(enemy) && enemy.getIndex() > pos)
                    {
                        enemies.Add(enemy);
                    }
                }
            }
            if (hasFullPower)
            {
                enemies.Sort(BattleLogicUtils.ATTACKER_SORTER);
            }
        }

        /// <summary>
        /// Handles one enemy per call, recursing through a child parameter. An empty queue goes to
        /// enemy minions (step 0), dead heroes end the turn (1). A weakened enemy ends the chain
        /// and remaining attackers do not act (2). Queued skill users cast (3 success, 4 fail);
        /// boss casts charge the gem skill. Otherwise a ready alliance skill goes first with the
        /// enemy put back (6), an energy-full skill (7), or a common attack if a hero is targetable
        /// (5).
        /// </summary>
        private void enemyAttackNext(List<BattleMonster> enemys, EnemyAttackNextAnimaParam param)
        {
            Logger.Log("BattleLogicModel enemyAttackNext");
            if (enemys.Count == 0)
            {
                enemyMinionAttack();
                param.endStep = 0;
                param.enemyMinionAttackAnimParam = enemyMinionAttackParam;
                return;
            }
            if (isAllHeroDead())
            {
                afterEnemyAttack();
                param.endStep = 1;
                param.afterEnemyAttackAnimParam = afterEnemyAttackParam;
                return;
            }
            BattleMonster enemy = enemys[0];
            enemys.RemoveAt(0);
            param.enemySnapshot = BattleUnitPos.Allocate(enemy);
            if (enemy.isWeaked())
            {
                Loggers.battleLogger.debug("boss眩晕状态");
                enemyMinionAttack();
                param.endStep = 2;
                param.enemyMinionAttackAnimParam = enemyMinionAttackParam;
                return;
            }
            bool hasTarget = isAliveHerosHumanForSelectTarget();
            if (curAtkEnemysSkill.Contains(enemy) && enemy.getRealSkillId() > 0 && ConfSkill.Get(enemy.getRealSkillId()) != null && hasTarget)
            {
                int skillId = enemy.getSkillId();
                enemy.clearPower();
                BattleSkill skill = new BattleSkill(this, ConfSkill.Get(skillId), enemy, enemy.getSkillLevel(), false, 0, 0);
                skill.SetTarget<BattleHero, BattleMonster>(enemy, getAllHeros(), getEnemies(), true);
                bool success = skill.DoEffect(null);
                enemy.OnActiveSkills();
                param.battleSkillDoEffectAnimParam = skill.doEffectParam;
                if (enemy.TriggerSkillAnimParam != null)
                {
                    if (enemy.TriggerSkillAnimParam.IsClearAccumulate)
                    {
                        param.battleSkillDoEffectAnimParam.origin = BattleUnitSnapshot.Allocate(enemy, true);
                    }
                    if (enemy.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams != null)
                    {
                        for (int i = 0; i < enemy.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams.Count; i++)
                        {
                            param.battleSkillDoEffectAnimParam.sameShowParam.Add(enemy.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams[i]);
                        }
                    }
                    param.triggerSkillAnimParam = enemy.TriggerSkillAnimParam;
                }
                ConfMonster monsterConf = enemy.getConfMonster();
                if (monsterConf != null && monsterConf.boss != 0)
                {
                    AddGemLevelMana();
                    if (gemLevelSkillData != null && gemLevelSkillData.questLevelSkillCurPower != null)
                    {
                        param.specialGemSkillPowerUpdate = gemLevelSkillData.questLevelSkillCurPower;
                    }
                    param.specialGemSkillSuccess = specialGemSkillSuccess;
                    if (specialGemSkillSuccess)
                    {
                        param.specialGemSkillAnimParam = specialGemSkillAnimParam;
                    }
                }
                if (success)
                {
                    enemy.skillRound = true;
                    refreshAttackEnemies(enemys, enemy.getIndex());
                    param.endStep = 3;
                    param.skillID = skillId;
                    param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
                    enemyAttackNext(enemys, param.enemyAttackNextAnimaParam);
                    return;
                }
                param.endStep = 4;
                param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
                enemyAttackNext(enemys, param.enemyAttackNextAnimaParam);
                return;
            }
            if (allianceSkillData.IsCanAllianceSkill)
            {
                allianceSkillData.IsCanAllianceSkill = false;
                // The flag was cleared first, so when the chain resumes with this enemy at the
                // front it does not loop.
                enemys.Insert(0, enemy);
                allianceSkillAttack(allianceSkillData.AllianceSkillId, () =>
                {
                    param.allianceSkillAttackAnimParam = allianceSkillAttackParam;
                    param.canUseSkill = true;
                    param.endStep = 6;
                    allianceSkillCallBack(enemys);
                    param.allianceSkillCallBackAnimParam = allianceSkillCallBackParam;
                }, this);
                return;
            }
            if (s2SkillData4FullEnergy != null && s2SkillData4FullEnergy.IsCanSkill)
            {
                param.endStep = 7;
                s2SkillData4FullEnergy.TriggerSkill(S2SkillData.TriggerType.SkillFull, () =>
                {
                    param.s2SkillEffectParam = s2SkillData4FullEnergy.skillEffectParam;
                    S2Skill4FullEnergyCallBack(curAtkEnemys);
                    param.s2SkillCallBackAnimParam = s2SkillCallBackParam;
                }, this);
                return;
            }
            if (hasTarget)
            {
                BattleSkill commonSkill = new BattleSkill(this, ConfSkill.Get(enemy.getCommonSkillId()), enemy, 1, true, 0, 0);
                commonSkill.SetTarget<BattleHero, BattleMonster>(enemy, getAllHeros(), getEnemies(), true);
                commonSkill.DoEffect(null);
                param.battleSkillDoEffectAnimParam = commonSkill.doEffectParam;
                param.skillID = enemy.getCommonSkillId();
                Logger.Log("BattleLogicModel skill doEffect");
            }
            param.endStep = 5;
            param.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
            enemyAttackNext(enemys, param.enemyAttackNextAnimaParam);
        }

        /// <summary>
        /// True when no enemy is alive and above 0 HP.
        /// </summary>
        public bool isRoundOver()
        {
            bool over = true;
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (!enemy.isDead() && enemy.Hp > 0)
                {
                    over = false;
                    break;
                }
            }
            return over;
        }

        /// <summary>
        /// An empty team counts as dead.
        /// </summary>
        public bool isAllHeroDead()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                if (heros[i].Hp > 0)
                {
                    return false;
                }
            }
            return true;
        }

        public BattleHero getHeroByPos(int pos)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.getPosition() == pos)
                {
                    return hero;
                }
            }
            return null;
        }

        public BattleHero getHeroByIndex(int index)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero.getIndex() == index)
                {
                    return hero;
                }
            }
            return null;
        }

        public List<BattleMonster> getEnemies()
        {
            return enemies;
        }

        public BattleMonster getMonsterByPos(int pos)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.getPosition() == pos)
                {
                    return enemy;
                }
            }
            return null;
        }

        public BattleItem getItemBySn(int sn)
        {
            int count = items == null ? 0 : items.Count;
            for (int i = 0; i < count; i++)
            {
                BattleItem item = items[i];
                if (item.getSn() == sn)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// True once the last wave has spawned.
        /// </summary>
        public bool isBattleEnd()
        {
            return waveAmount == waveAmountTotal;
        }

        public bool isBattleFinish()
        {
            return battleFinish;
        }

        public void setBattleFinish(bool battleFinish)
        {
            this.battleFinish = battleFinish;
        }

        public int getWave()
        {
            return waveAmount;
        }

        public bool isWin()
        {
            return win;
        }

        public void setWin(bool win)
        {
            this.win = win;
        }

        /// <summary>
        /// Needs at least one enemy.
        /// </summary>
        public int getBossDamage()
        {
            return startHp - enemies[0].Hp;
        }

        /// <summary>
        /// Also writes the total into battleResult.
        /// </summary>
        public void addServerUseTime(int addTime)
        {
            serverUseTime += addTime;
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("增加服务器时间; addTime:{0}, serverUseTime:{1}", addTime, serverUseTime);
            }
            battleResult.setUseTime(serverUseTime);
        }

        public int getServerUseTime()
        {
            return serverUseTime;
        }

        public int getCurrentEnemyTotalHp()
        {
            int total = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                total += enemies[i].Hp;
            }
            return total;
        }

        /// <summary>
        /// Add throws on a repeated index, so indices must be unique.
        /// </summary>
        public Dictionary<int, int> getRemainHp()
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                result.Add(enemy.getIndex(), enemy.Hp);
            }
            return result;
        }

        public int getCurrentHeroTotalHp()
        {
            int total = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                total += heros[i].Hp;
            }
            return total;
        }

        /// <summary>
        /// Callback runs synchronously either way; an id of 0 or less casts nothing and keeps the
        /// power.
        /// </summary>
        public void allianceSkillAttack(int skillId, Action callBack, BattleLogicModel model)
        {
            allianceSkillAttackParam = new AllianceSkillAttackAnimParam();
            AllianceSkillAttackAnimParam attackParam = allianceSkillAttackParam;
            attackParam.skillId = skillId;
            if (skillId > 0)
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("联盟技能释放");
                }
                HotLog.Info("#联盟战# 联盟技能释放:{0}", skillId);
                allianceSkillData.ClearAllianceSkillPower();
                AllianceBattleSkill skill = new AllianceBattleSkill(this, ConfSkill.Get(skillId), null, 1, 0);
                skill.setTarget<BattleHero, BattleMonster>(null, model.getAllHeros(), model.getEnemies(), true);
                skill.doEffect(null);
                attackParam.skillEffectParam = skill.doEffectParam;
                callBack();
                return;
            }
            callBack();
        }

        /// <summary>
        /// Resumes the enemy chain after the alliance skill.
        /// </summary>
        private void allianceSkillCallBack(List<BattleMonster> enemys)
        {
            allianceSkillCallBackParam = new AllianceSkillCallBackAnimParam();
            allianceSkillCallBackParam.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
            enemyAttackNext(enemys, allianceSkillCallBackParam.enemyAttackNextAnimaParam);
        }

        /// <summary>
        /// Resumes the enemy chain after the energy-full skill.
        /// </summary>
        private void S2Skill4FullEnergyCallBack(List<BattleMonster> enemys)
        {
            s2SkillCallBackParam = new AllianceSkillCallBackAnimParam();
            s2SkillCallBackParam.enemyAttackNextAnimaParam = new EnemyAttackNextAnimaParam();
            enemyAttackNext(enemys, s2SkillCallBackParam.enemyAttackNextAnimaParam);
        }

        /// <summary>
        /// Resets per-round reflect and talent 75 flags and impact use counters.
        /// </summary>
        public void clearRoundData()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null)
                {
                    hero.RoundHitReflectNum = 0;
                    hero.setTalent75RoundUse(false);
                }
            }
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null)
                {
                    enemy.RoundHitReflectNum = 0;
                    enemy.setTalent75RoundUse(false);
                }
            }
            for (int i = 0; i < GameConstants.IMPACT_TAKE_EFFECT.Count; i++)
            {
                int impactType = GameConstants.IMPACT_TAKE_EFFECT[i];
                impactUseCount4hero[impactType] = 0;
                impactUseCount4monster[impactType] = 0;
            }
        }

        /// <summary>
        /// Level from realm team size via realmConfDic: 1→1, 2→2, 3 to 5→3. The lookup needs a size
        /// from 1 to 5.
        /// </summary>
        public void ActiveSkillAttack(AbstractBattleUnit humanData)
        {
            ActiveSkillAttackDoEffectParam = null;
            int level = 0;
            if (humanData.isMonster())
            {
                level = checkEnemyRealmNum(humanData.getRealMId());
            }
            else
            {
                level = checkHeroRealmNum(humanData.getRealMId());
            }
            level = realmConfDic[level];
            BattleSkill skill = new BattleSkill(this, ConfSkill.Get(humanData.getActiveSkillId()), humanData, level, false, 0, 0);
            if (humanData.isMonster())
            {
                skill.SetTarget<BattleHero, BattleMonster>(humanData, getAllHeros(), getEnemies(), humanData.isMonster());
            }
            else
            {
                skill.SetTarget<BattleMonster, BattleHero>(humanData, getEnemies(), getAllHeros(), humanData.isMonster());
            }
            skill.DoEffect(null);
            ActiveSkillAttackDoEffectParam = skill.doEffectParam;
        }

        /// <summary>
        /// DEAD_USE_SKILL casts data1 from the dead unit at level 1. Type 274 needs a living
        /// starter on the other side; data1 1 casts data2 from the starter at buff level, else from
        /// the dead unit. Other types log an error and leave the result null.
        /// </summary>
        public void DeadBuffSkillAttack(AbstractBattleUnit humanData, BattleBuff deadTriggerSkill)
        {
            DeadBuffSkillAttackDoEffectParam = null;
            int skillId;
            BattleSkill skill;
            if (deadTriggerSkill.conf.type == (int)ImpactType.DEAD_USE_SKILL)
            {
                skillId = deadTriggerSkill.conf.data1;
                skill = new BattleSkill(this, ConfSkill.Get(skillId), humanData, 1, false, 0, 0);
                if (humanData.isMonster())
                {
                    skill.SetTarget<BattleHero, BattleMonster>(humanData, getAllHeros(), getEnemies(), humanData.isMonster());
                }
                else
                {
                    skill.SetTarget<BattleMonster, BattleHero>(humanData, getEnemies(), getAllHeros(), humanData.isMonster());
                }
                skill.DoEffect(null);
                DeadBuffSkillAttackDoEffectParam = skill.doEffectParam;
                return;
            }
            if (deadTriggerSkill.conf.type == (int)ImpactType.Impact274_DAMAGE_MODIFYAndDeadTriggerSkill)
            {
                if (deadTriggerSkill.startHuman.Hp <= 0 || deadTriggerSkill.startHuman.isMonster() == humanData.isMonster())
                {
                    DeadBuffSkillAttackDoEffectParam = null;
                    return;
                }
                skillId = deadTriggerSkill.conf.data2;
                if (deadTriggerSkill.conf.data1 == 1)
                {
                    AbstractBattleUnit starter = deadTriggerSkill.startHuman;
                    skill = new BattleSkill(this, ConfSkill.Get(skillId), starter, deadTriggerSkill.level, false, 0, 0);
                    if (starter.isMonster())
                    {
                        skill.SetTarget<BattleHero, BattleMonster>(starter, getAllHeros(), getEnemies(), starter.isMonster());
                    }
                    else
                    {
                        skill.SetTarget<BattleMonster, BattleHero>(starter, getEnemies(), getAllHeros(), starter.isMonster());
                    }
                    skill.DoEffect(null);
                }
                else
                {
                    skill = new BattleSkill(this, ConfSkill.Get(skillId), humanData, deadTriggerSkill.level, false, 0, 0);
                    if (humanData.isMonster())
                    {
                        skill.SetTarget<BattleHero, BattleMonster>(humanData, getAllHeros(), getEnemies(), humanData.isMonster());
                    }
                    else
                    {
                        skill.SetTarget<BattleMonster, BattleHero>(humanData, getEnemies(), getAllHeros(), humanData.isMonster());
                    }
                    skill.DoEffect(null);
                }
                DeadBuffSkillAttackDoEffectParam = skill.doEffectParam;
                return;
            }
            HotLog.Error("buff类型:{0}没有写对应的死亡触发技能逻辑", deadTriggerSkill.conf.type);
        }

        /// <summary>
        /// True when any non-null hero has HP above 0.
        /// </summary>
        public bool isHaveAliveHero()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any enemy is alive and above 0 HP.
        /// </summary>
        public bool isHaveAliveEnemies()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null && !enemy.isDead() && enemy.Hp > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public int getCurAliveHeroCount()
        {
            int count = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0)
                {
                    count++;
                }
            }
            return count;
        }

        public int getCurAliveEnemyCount()
        {
            int count = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].Hp > 0)
                {
                    count++;
                }
            }
            return count;
        }

        public List<AbstractBattleUnit> getAliveHerosHuman()
        {
            List<AbstractBattleUnit> result = new List<AbstractBattleUnit>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0)
                {
                    result.Add(hero);
                }
            }
            return result;
        }

        public List<AbstractBattleUnit> getAliveEnemiesHuman()
        {
            List<AbstractBattleUnit> result = new List<AbstractBattleUnit>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp > 0)
                {
                    result.Add(enemy);
                }
            }
            return result;
        }

        /// <summary>
        /// HP 0 or below, or marked dead.
        /// </summary>
        public List<AbstractBattleUnit> getDeadHerosHuman()
        {
            List<AbstractBattleUnit> result = new List<AbstractBattleUnit>();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && (hero.Hp <= 0 || hero.isDead()))
                {
                    result.Add(hero);
                }
            }
            return result;
        }

        public List<AbstractBattleUnit> getDeadEnemiesHuman()
        {
            List<AbstractBattleUnit> result = new List<AbstractBattleUnit>();
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy.Hp <= 0 || enemy.isDead())
                {
                    result.Add(enemy);
                }
            }
            return result;
        }

        /// <summary>
        /// Total friend minions across heroes; null lists count 0.
        /// </summary>
        public int getHeroFriendMinionCount()
        {
            int count = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                List<BattleMinion> minions = heros[i].getFriendMinionList();
                if (minions != null)
                {
                    count += minions.Count;
                }
            }
            return count;
        }

        public int getEnemyFriendMinionCount()
        {
            int count = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                List<BattleMinion> minions = enemies[i].getFriendMinionList();
                if (minions != null)
                {
                    count += minions.Count;
                }
            }
            return count;
        }

        public int getHeroDemonMinionCount()
        {
            int count = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                count += heros[i].GetDemonMinionCount();
            }
            return count;
        }

        public int getEnemyDemonMinionCount()
        {
            int count = 0;
            for (int i = 0; i < enemies.Count; i++)
            {
                count += enemies[i].GetDemonMinionCount();
            }
            return count;
        }

        /// <summary>
        /// Each living hero with an equipment skill casts it at level 1.
        /// </summary>
        public void equipmentRoundSkillHero(BMHumanRoundEndParam param)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && !hero.isDead() && hero.Hp > 0)
                {
                    int skillId = hero.getEquipmentSkillPerId();
                    if (skillId != 0)
                    {
                        BattleSkill skill = new BattleSkill(this, ConfSkill.Get(skillId), hero, 1, false, 0, 0);
                        skill.SetTarget<BattleMonster, BattleHero>(hero, getEnemies(), getAllHeros(), hero.isMonster());
                        skill.DoEffect(null);
                        param.doskillList.Add(skill.doEffectParam);
                    }
                }
            }
        }

        /// <summary>
        /// Each living enemy with an equipment skill casts it at level 1.
        /// </summary>
        public void equipmentRoundSkillEnemy(BMEnemyRoundEndAnimParam param)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy != null && !enemy.isDead() && enemy.Hp > 0)
                {
                    int skillId = enemy.getEquipmentSkillPerId();
                    if (skillId != 0)
                    {
                        BattleSkill skill = new BattleSkill(this, ConfSkill.Get(skillId), enemy, 1, false, 0, 0);
                        skill.SetTarget<BattleHero, BattleMonster>(enemy, getAllHeros(), getEnemies(), enemy.isMonster());
                        skill.DoEffect(null);
                        param.doskillList.Add(skill.doEffectParam);
                    }
                }
            }
        }

        public int getUseHarpoonNum()
        {
            return useHarpoonNum;
        }

        public void setUseHarpoonNum(int useHarpoonNum)
        {
            this.useHarpoonNum = useHarpoonNum;
        }

        public void addUseHarpoonNum()
        {
            useHarpoonNum++;
        }

        /// <summary>
        /// Wave 1 only. Passive skill uses skillLvl4Break, others level 1.
        /// </summary>
        public void BattleStartSkill_Hero(RefreshEnemyAnimParam animParam)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero == null || hero.isbuffsResistAddPower.Count <= 0)
                {
                    continue;
                }
                int count = hero.isbuffsResistAddPower.Count;
                for (int j = 0; j < count; j++)
                {
                    int skillId = hero.isbuffsResistAddPower[j];
                    ConfSkill skillConf = ConfSkill.Get(skillId);
                    int level;
                    if (skillId == hero.getConf().passiveSkill)
                    {
                        level = hero.skillLvl4Break;
                    }
                    else
                    {
                        level = 1;
                    }
                    BattleSkill skill = new BattleSkill(this, skillConf, hero, level, false, 0, 0);
                    skill.SetTarget<BattleMonster, BattleHero>(hero, getEnemies(), getAllHeros(), false);
                    skill.DoEffect(null);
                    if (animParam.HeroStartSkill == null)
                    {
                        animParam.HeroStartSkill = new List<BattleSkillDoEffectAnimParam>();
                    }
                    animParam.HeroStartSkill.Add(skill.doEffectParam);
                }
            }
        }

        /// <summary>
        /// Every wave. Passive level only when the enemy has a hero conf.
        /// </summary>
        public void BattleStartSkill_Enemy(RefreshEnemyAnimParam animParam)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                BattleMonster enemy = enemies[i];
                if (enemy == null || enemy.isbuffsResistAddPower.Count <= 0)
                {
                    continue;
                }
                int count = enemy.isbuffsResistAddPower.Count;
                for (int j = 0; j < count; j++)
                {
                    int skillId = enemy.isbuffsResistAddPower[j];
                    ConfSkill skillConf = ConfSkill.Get(skillId);
                    int level;
                    if (enemy.getConfHero() != null && skillId == enemy.getConfHero().passiveSkill)
                    {
                        level = enemy.skillLvl4Break;
                    }
                    else
                    {
                        level = 1;
                    }
                    BattleSkill skill = new BattleSkill(this, skillConf, enemy, level, false, 0, 0);
                    skill.SetTarget<BattleHero, BattleMonster>(enemy, getAllHeros(), getEnemies(), true);
                    skill.DoEffect(null);
                    if (animParam.EnemyStartSkill == null)
                    {
                        animParam.EnemyStartSkill = new List<BattleSkillDoEffectAnimParam>();
                    }
                    animParam.EnemyStartSkill.Add(skill.doEffectParam);
                }
            }
        }

        /// <summary>
        /// Ghost-state heroes can't be targeted.
        /// </summary>
        public bool isAliveHerosHumanForSelectTarget()
        {
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null && hero.Hp > 0 && !hero.getIsGhostSkillLogic())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Entries must be BattleMonster; a different type throws on the cast.
        /// </summary>
        public void setNewEnemies(List<AbstractBattleUnit> list)
        {
            enemies.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                enemies.Add((BattleMonster)list[i]);
            }
            initNear(curConfArray);
        }

        /// <summary>
        /// Rebuilds near links and colour groups.
        /// </summary>
        public void setNewHeros(List<AbstractBattleUnit> list)
        {
            heros.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                heros.Add((BattleHero)list[i]);
            }
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                if (hero != null)
                {
                    hero.initNear(i, heros);
                }
            }
            relationHeros.Clear();
            for (int i = 0; i < heros.Count; i++)
            {
                BattleHero hero = heros[i];
                List<BattleHero> relationList = null;
                relationHeros.TryGetValue(hero.getRelation(), out relationList);
                if (relationList == null)
                {
                    relationList = new List<BattleHero>();
                    relationHeros.Add(hero.getRelation(), relationList);
                }
                relationList.Add(hero);
            }
        }

        /// <summary>
        /// First friend in list order holding the buff.
        /// </summary>
        public BattleBuff GetResistBuff(ImpactType type, AbstractBattleUnit target)
        {
            List<AbstractBattleUnit> friends = target.getFriends();
            BattleBuff buff = null;
            for (int i = 0; i < friends.Count; i++)
            {
                buff = friends[i].GetResistBuff((ushort)type);
                if (buff != null)
                {
                    break;
                }
            }
            return buff;
        }

        /// <summary>
        /// Counts by conf id, alive or dead.
        /// </summary>
        public int GetDragonCount(bool isMonster)
        {
            int count = 0;
            if (isMonster)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    if (GameConstants.DRAGON_FAMILY_LIST.Contains(enemies[i].getConfId()))
                    {
                        count++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    if (GameConstants.DRAGON_FAMILY_LIST.Contains(heros[i].getConfId()))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        public List<AbstractBattleUnit> GetDragonUnits(bool isMonster)
        {
            List<AbstractBattleUnit> result = new List<AbstractBattleUnit>();
            if (isMonster)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    BattleMonster enemy = enemies[i];
                    if (GameConstants.DRAGON_FAMILY_LIST.Contains(enemy.getConfId()))
                    {
                        result.Add(enemy);
                    }
                }
            }
            else
            {
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (GameConstants.DRAGON_FAMILY_LIST.Contains(hero.getConfId()))
                    {
                        result.Add(hero);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when a living target holds any buff whose sn is in GEM_BLESS.
        /// </summary>
        public bool TargetHasGemBless(AbstractBattleUnit target)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return false;
            }
            List<BattleBuff> buffs = target.getBuffs();
            if (buffs == null || buffs.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff != null)
                {
                    ConfImpact conf = buff.getConf();
                    if (conf != null && GameConstants.GEM_BLESS.Contains(conf.sn))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// After this most references are null.
        /// </summary>
        public void Dispose()
        {
            specialZhuFuList.Clear();
            buffDic.Clear();
            buffDic167.Clear();
            enemyList.Clear();
            totalKillNum.Clear();
            map197.Clear();
            realmConfDic.Clear();
            realmTeamHeroDic.Clear();
            realmTeamEnemyDic.Clear();
            enemyMap = null;
            heros = null;
            relationHeros = null;
            enemies = null;
            items = null;
            gridsModel = null;
            rand = null;
            failedReason = null;
            battleResult = null;
            detailLogs = null;
            curConfArray = null;
            allianceSkillData = null;
            s2SkillData4FullEnergy = null;
            specialZhuFuList = null;
            buffDic = null;
            buffDic167 = null;
            enemyList = null;
            totalKillNum = null;
            useHeros = null;
            map197 = null;
            realmTeamHeroDic = null;
            realmTeamEnemyDic = null;
            initInfo = null;
            beginRoundParam = null;
            commonActtackParam = null;
            ActiveSkillAttackDoEffectParam = null;
            DeadBuffSkillAttackDoEffectParam = null;
            allianceSkillCallBackParam = null;
            allianceSkillAttackParam = null;
            minionSkillAttackParam = null;
            curAtkEnemys = null;
            curAtkEnemysSkill = null;
            enemyAttackParam = null;
            enemyMinionAttackParam = null;
            heroMinionAttackCallBackParam = null;
        }
    }

}
