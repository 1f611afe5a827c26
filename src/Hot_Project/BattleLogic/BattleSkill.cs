/*
 * Resolves one skill cast. SetTarget splits units into living Targets, Friends and DeadFriends,
 * then DoEffect runs the cast and fills doEffectParam with animation data. DoEffect handles skill
 * failure and misses, picks this cast's target and impact arrays, and calls runImpacts, which
 * walks the enemy and friend impact lists in AttackEnemies and AttackFriend. Each enemy impact
 * goes through target selection, hit and dodge rolls and CheckSkillEffectEnemySuccess, and then
 * ImmediateHurtSkill deals damage or ExecuteImpact applies other effects. Per-cast counters and
 * hit and dodge caches live in fields, so follow-up casts such as chase attacks use fresh
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic {
/// <summary>
/// An instance is built for one cast. SetTarget must run before DoEffect, because DoEffect reads
/// Targets, Friends and DeadFriends and never creates them. Nested casts (chase attacks, revive
/// extras, freeze triggers, kill extras) each build their own BattleSkill and call SetTarget and
/// DoEffect on it, then read its doEffectParam to embed the animation in this cast's records.
/// </summary>
public class BattleSkill
{
    /// <summary>
    /// Opponents that were alive and not in ghost-skill state when SetTarget ran. Nothing removes
    /// units from this list during the cast, so later impacts and counters such as
    /// initBattleImpact133 still see units that died to earlier impacts.
    /// </summary>
    protected List<AbstractBattleUnit> Targets;
    /// <summary>
    /// Living units on the caster's side. The revive paths in skillEffectEnemy, skillEffectFriend
    /// and ImmediateHurtSkill append revived units here, so later friend impacts of the same cast
    /// can select them.
    /// </summary>
    protected List<AbstractBattleUnit> Friends;
    /// <summary>
    /// Caster-side units whose Hp is at or below zero or that are in martyr state. Revive impacts
    /// pick from this list, and its Count scales ADD_ATK_DEAD_FRIEND damage. Revived units are
    /// added to Friends, but this code does not remove them from DeadFriends.
    /// </summary>
    protected List<AbstractBattleUnit> DeadFriends;
    protected BattleLogicModel Model;
    /// <summary>
    /// Skill configuration. It supplies the target and impact arrays, the skill type used to choose
    /// between them, bulletTime for cast timing and the sn used in logs and random-roll keys.
    /// </summary>
    protected ConfSkill confSkill;
    /// <summary>
    /// Skill level. Rate and num tables are read at index level - 1, so level 1 reads the first row
    /// and level 0 would index out of range.
    /// </summary>
    public int level;
    public int skillSn;
    public AbstractBattleUnit Mine;
    /// <summary>
    /// True for a normal attack. Many branches below, such as the special-skill hit rate, the extra
    /// dodge layers, the task counters and most post-cast triggers, only run when this is false.
    /// </summary>
    public bool commonAttack;

    /// <summary>
    /// Lifesteal impact taken from the friend impact list when the caster can recover HP. While it
    /// is set, each hit's receivable amount is added to damageList, and rebound damage is queued in
    /// reboundHurtRateList instead of being applied to the caster at once.
    /// </summary>
    protected ConfImpact damageReceiveImpact;
    /// <summary>
    /// Receivable amounts gathered by ImmediateHurtSkill during the cast. ExecuteImpact hands this
    /// list to Impact150 when a DAMAGE_RECEIVE or DAMAGE_RECEIVE_NEW impact runs, so that impact
    /// must come after the damage impacts in the configured order.
    /// </summary>
    protected List<int> damageList = new List<int>();
    /// <summary>
    /// Rebound damage amounts held back while damageReceiveImpact is set. Impact150 receives them
    /// together with damageList.
    /// </summary>
    protected List<int> reboundHurtRateList = new List<int>();
    /// <summary>
    /// Hit result per unit for the current AttackEnemies run. A unit struck by several impacts
    /// keeps its first roll, so one skill cannot hit a unit with one impact and miss it with the
    /// next.
    /// </summary>
    protected Dictionary<AbstractBattleUnit, bool> hitList = new Dictionary<AbstractBattleUnit, bool>();
    /// <summary>
    /// Hit result per position index. It is used instead of hitList for the random-N target types,
    /// where the same unit can appear at several positions and each position gets its own roll.
    /// </summary>
    private Dictionary<int, bool> hitIndexList = new Dictionary<int, bool>();
    /// <summary>
    /// Units already handled on a miss. It makes the Impact336 reaction in skillEffectEnemy run
    /// once per unit per cast, even when several impacts miss the same unit.
    /// </summary>
    protected Dictionary<AbstractBattleUnit, bool> hitRecordDic = new Dictionary<AbstractBattleUnit, bool>();

    /// <summary>
    /// Result of the latest hit roll. AttackEnemies sets it for each target just before calling
    /// skillEffectEnemy, which reads it for that target.
    /// </summary>
    protected bool isHit;
    /// <summary>
    /// Dodge result per unit. It is never cleared, so each unit's dodge is rolled once for the
    /// lifetime of this instance and reused by every later impact.
    /// </summary>
    private Dictionary<AbstractBattleUnit, bool> dodgeList = new Dictionary<AbstractBattleUnit, bool>();
    /// <summary>
    /// Units whose dodge animation and dodge-buff reaction have already been produced, so repeated
    /// dodges by the same unit add the animation only once.
    /// </summary>
    private Dictionary<AbstractBattleUnit, bool> dodgeActionList = new Dictionary<AbstractBattleUnit, bool>();

    /// <summary>
    /// Set when the enemy impacts include Impact88. CLEAR_BUFF_DEBUFF in ExecuteImpact then adds
    /// each cleared target's buff and debuff count into clearBuffNum.
    /// </summary>
    private bool isHaveImpact88;
    /// <summary>
    /// Set when the enemy impacts include Impact168. In that case AttackEnemies seeds clearBuffNum
    /// with the debuff count of the caster's living side.
    /// </summary>
    public bool isHaveImpact168;
    /// <summary>
    /// Buff count that CLEAR_BUFF_HURT and CLEAR_DEBUFF_DAMAGE use to scale their damage rate.
    /// AttackEnemies seeds it from the caster's side, and ExecuteImpact can add to it while the
    /// impacts run.
    /// </summary>
    private int clearBuffNum;

    /// <summary>
    /// Number of Targets taken by initBattleImpact133 before any damage. Impact133 compares it with
    /// the later state to count kills.
    /// </summary>
    private int killHumanNum;
    /// <summary>
    /// Friendly minion count of each target, taken before damage by initBattleImpact133 for the
    /// same before-and-after comparison.
    /// </summary>
    private Dictionary<AbstractBattleUnit, int> killMinionNum = new Dictionary<AbstractBattleUnit, int>();

    /// <summary>
    /// Enemy minion count taken before the impacts, only when the skill has an Impact92 entry.
    /// ADD_POWER_KILL compares the current count against it.
    /// </summary>
    private int oldMinionNum;
    /// <summary>
    /// Enemy fighter count taken before the impacts when the skill has an Impact171 entry. It is
    /// passed to Impact171 for ADD_BUFF_KILL.
    /// </summary>
    private int oldFighterNum;

    /// <summary>
    /// Impact92 entry of the skill, or null. It decides whether oldMinionNum is captured.
    /// </summary>
    private ConfImpact confImpact92;
    /// <summary>
    /// Impact171 entry of the skill, or null. It decides whether oldFighterNum is captured.
    /// </summary>
    private ConfImpact confImpact171;
    /// <summary>
    /// Set by ImmediateHurtSkill when the caster's 465 resist buff raised damage. DoEffect shows it
    /// once for special skills and then clears it.
    /// </summary>
    private ConfImpact confImpact465;

    /// <summary>
    /// Current primary target. DoEffect sets it from the caller, and AttackEnemies replaces it with
    /// the first unit of each selection. The taunt checks, Impact259 and CheckChaseAttack read it.
    /// </summary>
    public AbstractBattleUnit SelectedTarget;
    /// <summary>
    /// Target of the latest damage-type impact. A 534 chase compares against it, and it is passed
    /// to the buff impacts that spread or transfer effects.
    /// </summary>
    public AbstractBattleUnit selectedTarget4Hurt;
    /// <summary>
    /// Cached selection for the select-once target types. It makes every such impact of the cast
    /// hit the same units. Buff, spread and transfer impacts also receive it.
    /// </summary>
    public List<AbstractBattleUnit> oldSelectTargetList;
    /// <summary>
    /// Follow-up cast chosen by CheckChaseAttack on the last target of a damage impact. When it is
    /// non-null after both impact loops, runImpacts casts it.
    /// </summary>
    public SkillChaseAttackData skillChaseAttackData;

    /// <summary>
    /// 是否是敌方张
    /// </summary>
    protected bool IsEnemy;

    /// <summary>
    /// Longest impact delay seen on the enemy side. DoEffect adds bulletTime to it and compares it
    /// with maxFriendTime to get the cast time.
    /// </summary>
    private int maxTargetTime = 0;
    /// <summary>
    /// Longest delay among the friend impacts that reached the per-target branch of AttackFriend.
    /// </summary>
    private int maxFriendTime = 0;
    private int extraParam;//在BattleSkillAction使用技能的时候传过来。目前使用了怪物释放大招使用的是怪物的等级（只针对sn=705）

    /// <summary>
    /// Holds when this skill's sn equals the caster's real skill id. Most post-cast effects and the
    /// special-skill task counters are gated on it.
    /// </summary>
    private bool IsSpecialSkill;//是否是当前角色怪物释放技能

    /// <summary>
    /// 技能是否能被闪避
    /// </summary>
    private bool IsCanSkillInvalid;

    /// <summary>
    /// Buff触发技能释放类型
    /// 381代表由反击伤害触发技能类型
    /// </summary>
    private int BuffTriggerSkillType;

    /// <summary>
    /// Impact259 entry of the skill. When it is set, killing SelectedTarget makes
    /// ImmediateHurtSkill repeat the same hit on that unit's neighbours.
    /// </summary>
    private ConfImpact impact259;
    private int clearDebuffCount; // 清除负面buff次数
    private int clearBuffCount; // 清除正面buff次数
    /// <summary>
    /// Passed by ref to Impact357, which counts the debuffs it removed into this field.
    /// </summary>
    private int Impact357clearBuffCount;
    private int clearMinionCount; // 清除魔灵次数

    /// <summary>
    /// Incremented for each HIT_RANDOM_ADDBUFF hit after the first. A stage task in
    /// ImmediateHurtSkill checks whether it has reached 2.
    /// </summary>
    private int consecutiveHitCount; // 连击次数

    /// <summary>
    /// Passed by ref to Impact305, which sets it when its reset succeeds.
    /// </summary>
    private bool isResetSuccessByImpact305; // 效果305重置成功
    /// <summary>
    /// Passed by ref to Impact386, which sets it when its clear runs.
    /// </summary>
    private bool isTriggeredClearByImpact386; // 触发了386的清除buff效果
    /// <summary>
    /// Once set, the Impact66 random revive in ImmediateHurtSkill and skillEffectFriend is skipped
    /// for the rest of this instance, so each cast revives at most one unit that way.
    /// </summary>
    private bool isTriggeredReviveByImapct66; // 触发了66的复活效果
    /// <summary>
    /// Shared by AttackEnemies and AttackFriend, so only the first ADD_ATK_DEAD_FRIEND impact with
    /// data6 == 2 launches its extra skill in a cast.
    /// </summary>
    private bool isTriggeredExtraSkillByImpact66; // 触发了66的额外技能

    /// <summary>
    /// Passed by ref to Impact348, which accumulates its kill count here across the targets of the
    /// impact.
    /// </summary>
    private int killTargetCountByImpact348; // 击杀目标数
    /// <summary>
    /// Rate points that ImmediateHurtSkill subtracts from the impact rate, with a floor of zero. It
    /// is set through SetChaseAttackByAtkRateReduce.
    /// </summary>
    private int chaseAttackByAtkRateReduce; // 如果存在追击，降低追击的攻击伤害万分比
    /// <summary>
    /// Set when a RANDOM_HIT ADD_ATTACK_PROP impact with data6 == 1 kills any target. It is
    /// reported to Impact48 at the last hit and then reset.
    /// </summary>
    private bool isKillAnyTargetByImpact48; // 造成了引爆伤害，杀死目标

    /// <summary>
    /// Passed to Impact403 at the end of runImpacts when a non-common special skill runs.
    /// </summary>
    public int impact403ChaseCount;
    /// <summary>
    /// Number of Impact487 triggers in this cast. Impact487 is told whether one has already
    /// happened.
    /// </summary>
    private int impact487TriggerCount;

    /// <summary>
    /// A value of -1 or less means nothing is recorded. A chase instance uses the value once as the
    /// damage of its HURT impact and then resets it to -1.
    /// </summary>
    private int impact525RecordDamage = -1; // 记录525的攻击伤害
    /// <summary>
    /// Primary target recorded for a 534 chase. TryGetImpact534ChaseAttackRate compares the chase
    /// target against it.
    /// </summary>
    private AbstractBattleUnit impact534FirstTarget; // 主目标
    /// <summary>
    /// Rate used when the chase target differs from the first target. -1 means unset.
    /// </summary>
    private int impact534SecondRate1 = -1;
    /// <summary>
    /// Rate used when the chase target is the same unit as the first target. -1 means unset.
    /// </summary>
    private int impact534SecondRate2 = -1;

    /// <summary>
    /// Resist types passed to Impact408 when ImmediateHurtSkill scales skill damage.
    /// </summary>
    public List<TitanSpecialResistType> TitanSpecialResistList = new List<TitanSpecialResistType>() {
        TitanSpecialResistType.AttackUpSkillDown,
        TitanSpecialResistType.MinionUpSkillDown,
        TitanSpecialResistType.BuffUpDeBuffDown,
        TitanSpecialResistType.DemonUp,
        TitanSpecialResistType.FirstDmgUp
    };

    /// <summary>
    /// Root animation record for the cast. It stays null when DoEffect exits on the empty-target
    /// check, and callers of nested casts check for that before using it.
    /// </summary>
    public BattleSkillDoEffectAnimParam doEffectParam;
    /// <summary>
    /// Animation record for the impact loops. runImpacts creates it fresh each call, and DoEffect
    /// attaches it to doEffectParam.
    /// </summary>
    private BattleSkillRunImpactsAnimParam runImpactsParam; // 技能函数runImpact
    /// <summary>
    /// Result record of the latest success check. skillEffectEnemy and skillEffectFriend copy it
    /// into their parameter right after the check.
    /// </summary>
    private CheckSkillEffectSuccessAnimParam _checkSkillEffectSuccessAnimParam;
    // 瞬间伤害效果
    private ImmediateHurtSkillAnimParam ImmediateHurtSkillAnimParam;
    
    /// <summary>
    /// Parameter for the latest enemy target. skillEffectEnemy replaces it on every call, so
    /// AttackEnemies collects it immediately after each call.
    /// </summary>
    private BattleSkillSkillEffectEnemyAnimParam skillEffectEnemyParam;
    /// <summary>
    /// Buff-refresh animation from the 338 chase check. CheckChaseAttack resets it each call, and
    /// skillEffectEnemy adds it when it is set.
    /// </summary>
    private AnimParam4Buffs paramChaseAttack4Buffs; // 追击导致buff的刷新
    /// <summary>
    /// Parameter for the latest friend target. It is replaced on every skillEffectFriend call and
    /// collected by AttackFriend after each call.
    /// </summary>
    public BattleSkillSkillEffectFriendAnimParam skillEffectFrientParam;

    /// <summary>
    /// Result of the success checks. It says whether the impact lands and carries the talent and
    /// element values that ImmediateHurtSkill and ExecuteImpact need for counters and reflections.
    /// A value of -1 means that value is not present.
    /// </summary>
    private class CheckSkillSuccess {
        public bool IsSuccess;
        public int Talent76GroupType;
        public bool IsProtect;
        public int ElementPCount;
        public int ElementSkillThornsBuff;
        public int ElementReflectBuff;
    }

    // 技能效果逻辑类
    public BattleSkill(BattleLogicModel model, ConfSkill confSkill, AbstractBattleUnit mine, int level, bool commonAttack, int extraParam = 0, int buffTriggerSkillType = 0) {
        // confSkill.sn is read for skillSn below before the null tests in the next lines, so
        // confSkill must not be null here.
        Model = model;
        this.confSkill = confSkill;
        Mine = mine;
        this.level = level;
        skillSn = confSkill.sn;
        this.commonAttack = commonAttack;
        this.extraParam = extraParam;
        // This skill counts as special when its sn is the caster's real skill id, whatever
        // commonAttack says.
        IsSpecialSkill = confSkill != null && mine != null && confSkill.sn == mine.getRealSkillId();
        // skillFailure == 1 marks a skill that the Impact301 failure buff and the Impact550 miss
        // can stop.
        IsCanSkillInvalid = confSkill != null && mine != null && confSkill.skillFailure == 1;
        // A value of 381 makes damage impacts run Impact382 instead of Impact381 after the hit.
        BuffTriggerSkillType = buffTriggerSkillType;
    }

    // 设置敌人和友军
    public void SetTarget<T1, T2>(AbstractBattleUnit mine, List<T1> targets, List<T2> friends, bool isEnemy) where T1 : AbstractBattleUnit where T2 : AbstractBattleUnit {
        // Replaces the caster given to the constructor, so chase and trigger casts can act for
        // another unit.
        Mine = mine;

        // A null targets list counts as empty. friends is read without a null check and must be
        // non-null.
        int length = targets == null ? 0 : targets.Count;
        Targets = new List<AbstractBattleUnit>(length);
        for (int i = 0; i < length; i++) {
            var item = targets[i];
            // Only living units that are not in ghost-skill state become targets. Units that die
            // later in the cast stay in the list.
            if (null != item && item.Hp > 0 && !item.getIsGhostSkillLogic()) {
                Targets.Add(item);
            }
        }

        Friends = new List<AbstractBattleUnit>();
        DeadFriends = new List<AbstractBattleUnit>();
        for (int j = 0; j < friends.Count; j++) {
            T2 u = friends[j];
            // Units in martyr state go to DeadFriends even with positive Hp, so revive impacts can
            // target them.
            if (u.Hp <= 0 || u.IsMartyrState()) {
                DeadFriends.Add(u);
            }
            else {
                Friends.Add(u);
            }
        }

        // Stored for subclasses. DoEffect itself reads the side from Mine.isEnemy() and
        // Mine.isMonster().
        IsEnemy = isEnemy;
    }

    /// <summary>
    /// Runs the cast against selectedTarget, which may be null for triggered casts. The result is
    /// always true, including on the early exits for empty targets, skill failure and miss.
    /// </summary>
    public bool DoEffect(AbstractBattleUnit selectedTarget) {
        SelectedTarget = selectedTarget;

        // Resets the per-cast hit caches so the instance starts each DoEffect fresh. dodgeList and
        // dodgeActionList keep their entries.
        hitList.Clear();
        hitIndexList.Clear();
        hitRecordDic.Clear();
        // With no living targets the cast does nothing and returns before doEffectParam is built,
        // unless the caster is a minion allowed to use this skill every round. That minion carries
        // on, so its friend-side impacts still run.
        if (Targets.Count == 0) {
            bool canUsse = true;
            if (Mine.isMinion()) {
                BattleMinion minion = (BattleMinion)Mine;
                if (minion.isCanUseSkillEveryRound(confSkill.sn)) canUsse = false;
            }
            if (canUsse) return true;
        }

        doEffectParam = new BattleSkillDoEffectAnimParam();
        var effectParam = doEffectParam;

        effectParam.IsEnemy = Mine.isEnemy();
        // Snapshot of the caster before any effect. The closing part of DoEffect refreshes its
        // buffs after the impacts.
        effectParam.origin = BattleUnitSnapshot.Allocate(Mine);
        
        //判断技能发动次数
        if (!Mine.isMinion()) {
            // The log record differs for a unit and a minion. The minion record also carries its
            // godfather's id and position.
            if (Model.pushLog) {
                Model.detailLogs.Add(new BattleServerDetailLog(18, new int[] { Mine.getConfId(), Mine.getPosition(), Mine.isMonster() ? 1 : 2, confSkill.sn, level }));
            }
        }
        else {
            if (Model.pushLog) {
                Model.detailLogs.Add(new BattleServerDetailLog(19, new int[] { Mine.getConfId(), Mine.getGodFather().getConfId(), Mine.getGodFather().getPosition(), Mine.isMonster() ? 1 : 2, confSkill.sn, level }));
            }
        }

        //技能造成效果
        if (!commonAttack && IsCanSkillInvalid) {
            BattleBuff badBuff = null;
            // Picks the Impact301 buff to roll. It takes the first one with data1 == 1, or, when
            // none has it, the last one in the list, because the loop leaves badBuff on the final
            // element.
            List<BattleBuff> badBuffs = Mine.getBuffWithType((int)ImpactType.Impact301_SkillInvalidation); // 技能失败
            if (badBuffs != null) {
                for (int i = 0; i < badBuffs.Count; i++) {
                    badBuff = badBuffs[i];
                    if (badBuff.getConf().data1 == 1) {
                        break;
                    }
                }
            }

            if (badBuff != null) {
                // The chance comes from the buff's rate table at its level, so level 1 reads
                // rate[0].
                int rate = badBuff.getConf().rate[badBuff.getLevel() - 1];
                if (BattleLogicUtils.isHit(Model, rate, Model.rand, BattleRandomType.IS_SKILL_INVALID,
                        Mine.getConfId(), Mine.getPosition(), confSkill.sn, 0, 0, 0,
                        Mine.isMonster(), rate)) {
                    if (Model.pushLog) {
                        Model.detailLogs.Add(new BattleServerDetailLog(29, new int[] { Mine.getConfId(), Mine.getPosition(), Mine.isMonster() ? 1 : 2, confSkill.sn, level }));
                    }

                    // && binds tighter than ||, so this reads (not a minion and real skill) or
                    // common skill. A minion casting its common skill also adds time. Example:
                    // bulletTime 300 with both times still 0 gives a cast time of 300.
                    if (!Mine.isMinion() && Mine.getSkillId() == confSkill.sn || Mine.getCommonSkillId() == confSkill.sn) {
                        maxTargetTime = maxTargetTime + confSkill.bulletTime;
                        int maxAllTime = System.Math.Max(maxTargetTime, maxFriendTime);
                        // Enemy cast times add up in enemyUseTime. Hero casts only raise
                        // skillNeedTime to the longest value seen.
                        if (Mine.isMonster()) {
                            Model.enemyUseTime += maxAllTime;
                        }
                        else if (maxAllTime > Model.skillNeedTime) {
                            Model.skillNeedTime = maxAllTime;
                        }
                    }

                    effectParam.confSkill = confSkill;
                    effectParam.CommonAttack = commonAttack;
                    effectParam.SkillLevel = level;
                    var ans = new AnimParam4SkillInvalid() {
                        target = BattleUnitPos.Allocate(Mine)
                    };
                    effectParam.sameShowParam.Add(ans);

                    // The unit that applied the failure buff gains power from its 302 resist buff
                    // when it is still alive and the bonus is positive.
                    if (badBuff.startHuman != null && badBuff.startHuman.Hp > 0) {
                        BattleBuff resistBuff = badBuff.startHuman.GetResistBuff(302); // 技能失败回蓝
                        if (resistBuff != null) {
                            int proBonus = resistBuff.conf.data1;
                            if (proBonus > 0) {
                                badBuff.startHuman.AddPower(proBonus);
                                effectParam.addPowerDataAnimParam = new AddPowerDataAnimParam() {
                                    power = proBonus,
                                    confImpact = resistBuff.getConf(),
                                    target = BattleUnitSnapshot.Allocate(badBuff.startHuman),
                                    BattleUnitAddPowerAnimParam = badBuff.startHuman.MBattleUnitAddPowerAnimParam
                                };
                            }
                        }
                    }

                    // data1 == 1 makes the failure buff one-shot. It is removed after it fires,
                    // and the caster's buff display is refreshed.
                    if (badBuff.getConf().data1 == 1) {
                        Mine.clearBuffWithImpactSn(badBuff.getConf().sn);
                        var an = new AnimParam4Buffs();
                        an.Allocate(Mine, true, false);
                        effectParam.sameShowParam.Add(an);
                    }

                    // A failed cast ends here. No impacts run and no attack counters are added,
                    // but the failure animation and the cast time are recorded.
                    return true;
                }
            }

            // 技能打偏
            var missParam = Impact550_SkillPunishDebuff.getInstance().Execute(Mine, Model, out var isMiss);
            if (missParam != null) {
                effectParam.sameShowParam.Add(missParam);
            }

            // A miss ends the cast the same way as a failure: the same log, the same time
            // accounting and the same invalid-skill animation.
            if (isMiss) {
                if (Model.pushLog) {
                    Model.detailLogs.Add(new BattleServerDetailLog(29, new int[] { Mine.getConfId(), Mine.getPosition(), Mine.isMonster() ? 1 : 2, confSkill.sn, level }));
                }

                if (!Mine.isMinion() && Mine.getSkillId() == confSkill.sn || Mine.getCommonSkillId() == confSkill.sn) {
                    maxTargetTime = maxTargetTime + confSkill.bulletTime;
                    int maxAllTime = System.Math.Max(maxTargetTime, maxFriendTime);
                    if (Mine.isMonster()) {
                        Model.enemyUseTime += maxAllTime;
                    }
                    else if (maxAllTime > Model.skillNeedTime) {
                        Model.skillNeedTime = maxAllTime;
                    }
                }

                effectParam.confSkill = confSkill;
                effectParam.CommonAttack = commonAttack;
                effectParam.SkillLevel = level;

                var ans = new AnimParam4SkillInvalid() {
                    target = BattleUnitPos.Allocate(Mine)
                };
                effectParam.sameShowParam.Add(ans);

                return true;
            }
        }

        #region 前置逻辑

        // Attack counters rise only after the failure and miss checks have passed.
        Mine.addAtkNum(confSkill.sn);
        Mine.addAttkBuffNum();
        if (commonAttack) {
            Mine.AddVanishOrAtkBuffNum();
        }

        // A fixed chance of 100 for the opening roll. AttackEnemies replaces isHit with a
        // per-target roll before any target is processed.
        var hit = 100;
        isHit = BattleLogicUtils.isHit(Model, hit, Model.rand, BattleRandomType.IS_HIT_SKILL_EFFECT_ENEMY, Mine.getConfId(), Mine.getPosition(), confSkill.sn, 0, 0, 0, Mine.isMonster(), hit);

        // These snapshots are taken before the impacts run, so kill-based impacts can compare
        // pre-cast and post-cast counts.
        confImpact92 = BattleLogicUtils.getImpact92(confSkill);
        confImpact171 = BattleLogicUtils.getImpact171(confSkill);
        impact259 = BattleLogicUtils.GetEnemyImpact(confSkill, ImpactType.Impact259_DamageNearOnKill);
        oldMinionNum = 0;
        if (confImpact92 != null) {
            oldMinionNum = Impact92.getInstance().GetTargetMinionNum(Targets);
        }

        if (confImpact171 != null) {
            oldFighterNum = Impact171.getInstance().GetTargetNum(Targets);
        }

        if (confSkill.sn == Mine.getSkillId()) {
            // Only casts of the real skill id count here. Enemy casts also update the
            // boss-confusion tasks through IsConfusion.
            if (Mine.isEnemy()) {
                //判断目标是否存在被混乱效果
                IsConfusion();

                Model.skillUseCount4Monster += 1;
            }
            else {
                Model.skillUseCount4Hero += 1;
            }
        }

        if (IsSpecialSkill) {
            Mine.RewardFamilyMacroMechanismCheck(RewardFamilyTriggerType.SkillCount);


            // A pending Impact320 animation is shown before the impacts of a special cast.
            if (Mine.Impact320AnimParam != null) {
                effectParam.sameShowParamBeforeImpact.Add(Mine.Impact320AnimParam);
            }
        }

        int[] targetEnemy = null;
        int[] targetFriend = null;
        int[] impactEnemy = null;
        int[] impactFriend = null;
        int randomIndex = 0;
        // Chooses this cast's target and impact arrays. A true result means a 321 buff overrode
        // the enemy targets, and that buff is removed below.
        var isOverwriteTargetGroup = GetSkillTargetGroupImpactGroup(ref targetEnemy, ref targetFriend, ref impactEnemy, ref impactFriend, ref randomIndex);

        // Which of the configured sets was used. It comes from the random roll for skillType 2 and
        // from the 303 parity for skillType 6.
        effectParam.randomSkillIndex = randomIndex;

        // Counts taken before the impacts and compared after them to detect kills. They stay 0
        // unless IsSpecialSkill.
        int oldHumen4Hurt = 0, oldFrien4Hurt = 0, oldMinion4Hurt = 0;

        Impact296_SpellBuff.getInstance().SkillTrigger();

        if (IsSpecialSkill) {
            // The alive-enemy count is used only by the stage-level tasks at the end.
            if (Model.getBattleType() == BattleType.STAGE_LEVEL) {
                oldHumen4Hurt = Model.getCurAliveEnemyCount();
            }

            oldFrien4Hurt = Mine.getCurEmemyCount();
            oldMinion4Hurt = Mine.getCurEnemyMinionCount();

            // The forced target from a 321 buff lasts for one special cast, so the buff is cleared
            // here and the buff display is refreshed.
            if (isOverwriteTargetGroup) {
                // 移除大招强制目标
                Mine.clearBuffWithType((int)ImpactType.Impact321_ForceChangeSkillTarget, false);
                var ans = new AnimParam4Buffs();
                ans.Allocate(Mine, true, false);
                effectParam.sameShowParamBeforeImpact.Add(ans);
            }

            // 下一回合超时消失
            if (Mine.getBuffWithType((int)ImpactType.Impact387_DevourBuff, 0, false) != null) {
                Mine.clearBuffWithType((int)ImpactType.Impact387_DevourBuff, false);
                var ans = new AnimParam4Buffs();
                ans.Allocate(Mine, true, false);
                effectParam.sameShowParamBeforeImpact.Add(ans);
            }

            // 296 buffs with data2 == 7 count special casts through attackedNum.
            List<BattleBuff> buffs296 = Mine.getBuffWithType((int)ImpactType.Impact296_SpellBuff);  // 蓄力攻击
            if (buffs296 != null) {
                for (int i = 0; i < buffs296.Count; ++i) {
                    BattleBuff buff = buffs296[i];
                    if (buff.getConf().data2 == 7) {     // 减少指定筹码BUFF使用计数以便发动
                        buff.attackedNum++;
                    }
                }
            }
        }

        // Impact296 additional effects apply only to a unit's own non-common special cast, not to
        // minions.
        if (!commonAttack && IsSpecialSkill && !Mine.isMinion()) {
            var minionParam = Impact296_AdditionalEffects9.getInstance().Execute(Model, Mine, skillSn);
            if (minionParam != null) {
                effectParam.sameShowParam.Add(minionParam);
            }
        }

        // Every non-common cast by a non-minion may raise the power cap of minions on the field.
        if (!commonAttack && !Mine.isMinion()) {
            // 场上所有老大宠物能量上限增加X
            var power = ImpactChangePowerMaxMinion.getInstance().Execute(Mine, Model);
            if (power != null) {
                effectParam.sameShowParam.Add(power);
            }
        }

        #endregion

        #region 逻辑处理 runImpacts

        // 生成导致技能效果成功的 Impact
        runImpacts(targetEnemy, impactEnemy, targetFriend, impactFriend, hit, confSkill.skillType == 5, confSkill.skillEffect);
        // Use time is raised after the impacts. GetSkillTargetGroupImpactGroup above therefore
        // read the count from before this cast. runImpacts just above runs friend impacts first
        // when skillType is 5 and marks friend-first display when skillEffect is 1.
        Mine.addUseSkillTime(confSkill);

        #endregion

        #region 效果逻辑收尾

        // After a special cast, each 269 buff launches its random skill against the original
        // target, and all 269 buffs are then cleared.
        if (IsSpecialSkill) {
            List<BattleBuff> list = Mine.getBuffWithType((int)ImpactType.Impact269_TriggerRandomSkill);
            if (list != null) {
                foreach (var item in list) {
                    var r = Impact269_TriggerRandomSkill.getInstance().Execute(Model, item, Mine, selectedTarget);
                    effectParam.randomSkillParams.Add(r);
                }
            }

            Mine.clearBuffWithType269(269, false);

            if (effectParam.origin == null) {
                effectParam.origin = BattleUnitSnapshot.Allocate(Mine, true);
            }
            else {
                effectParam.origin.UpdateBuffs(Mine);
            }

            var curse = Impact344_CurseBuff.getInstance().Execute(Mine, Model);
            if (curse != null) {
                effectParam.sameShowParam.Add(curse);
            }

            // A 303 resist buff with data1 == 1 counts special casts through attackedNum. The same
            // counter drives the skillType 6 parity in GetSkillTargetGroupImpactGroup.
            var resist = Mine.GetResistBuff(303); // 目标是否有霸体
            if (resist != null && resist.conf.data1 == 1) {
                resist.attackedNum++;
                var an = new AnimParam4Buffs();
                an.Allocate(Mine, true, false);
                effectParam.sameShowParam.Add(an);
            }

            var gem422 = Impact422_RandomGenSpecialGem.getInstance().Execute(Mine, Model);
            if (gem422 != null) {
                effectParam.sameShowParam.Add(gem422);
            }

            var gem450 = Impact450_UniverseCoreExtraSkillTrigger.getInstance().Execute(Mine, Model);
            if (gem450 != null) {
                effectParam.sameShowParam.Add(gem450);
            }

            // Shows the damage bonus that ImmediateHurtSkill recorded from the caster's 465 buff,
            // then clears it so it shows once per cast.
            if (confImpact465 != null) {
                var anim465 = new AnimParam4HurtEffect {
                    target = BattleUnitPos.Allocate(Mine),
                    confImpact = confImpact465,
                };
                effectParam.sameShowParam.Add(anim465);
                confImpact465 = null;
            }

            var buff516 = Impact516_DrangonGemFamily.getInstance().Execute(Mine, Model);
            if (buff516 != null) {
                effectParam.sameShowParam.Add(buff516);
            }
        }

        // Resist effects tied to a reversal skill run only when this cast uses it.
        if (Mine.isReversalSkill() && Mine.isUseReversalSkill(skillSn)) {
            var list442 = Impact442ReversalResist.Execute(Model);
            if (list442 != null) {
                for (int i = 0; i < list442.Count; ++i) {
                    effectParam.sameShowParam.Add(list442[i]);
                }
            }
        }

        effectParam.battleSkillRunImpactsAnimParam = runImpactsParam;
        // The kill check fills checkHunmanKillParam, which is read further down for KillEnemies
        // and KillHeroes.
        ManagerBase<BattleLogicManager>.inst().checkHunmanKill(Model);

        // A kill means the caster's count of living enemies fell during this non-common special
        // cast by a non-minion. Example: 4 before and 3 after counts as a kill.
        bool isKillEnemy = !commonAttack && IsSpecialSkill && !Mine.isMinion() && (oldFrien4Hurt - Mine.getCurEmemyCount() > 0);
        // oldMinion4Hurt stays 0 unless IsSpecialSkill, so the difference can only be positive for
        // special casts.
        bool isKillEnemyMinion = !commonAttack && !Mine.isMinion() && (oldMinion4Hurt - Mine.getCurEnemyMinionCount() > 0);

        if (IsSpecialSkill) {
            // 263 damage-add buffs last for one special cast. The origin snapshot is refreshed
            // after removing them.
            Mine.clearBuffWithType((int)ImpactType.Impact263_DamageAdd); // 消除所有Buff刷新
            if (effectParam.origin == null) {
                effectParam.origin = BattleUnitSnapshot.Allocate(Mine, true);
            }
            else {
                effectParam.origin.UpdateBuffs(Mine);
            }

            var list = Mine.getBuffWithType((int)ImpactType.Impact296_SpellBuff); // 蓄力攻击
            if (list != null) {
                for (int idx = 0; idx < list.Count; idx++) {
                    BattleBuff buff = list[idx];
                    if (buff.getConf().data2 == 5 && isKillEnemy) {     // 减少击杀筹码BUFF使用计数以便发动
                        buff.attackedNum++;
                    }
                }
            }
        }

        // Kill-based effects run in a fixed order: Impact416, then Impact485, then the 495 and 504
        // resists further down.
        if (IsSpecialSkill && isKillEnemy) {
            var anim = Impact416.getInstance().Execute(Mine, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        if (!commonAttack && isKillEnemy) {
            var anim485 = Impact485_ImprovePowerSpeedLevelAfterKill.getInstance().Execute(Mine, Model);
            if (anim485 != null) {
                effectParam.sameShowParam.Add(anim485);
            }
        }

        // Each non-common cast after a triggered 490 critical uses one charge, and the buff is
        // removed at zero. The trigger flag is reset so the next charge needs a new trigger.
        var buff490 = Mine.getBuffWithType((int)ImpactType.Impact490_CriticalDamageTimes, 0, false);
        if (!commonAttack && buff490 != null && buff490.leftCountNum > 0 && Mine.IsTrigger490CriticalDamage) {
            buff490.leftCountNum--;
            Mine.IsTrigger490CriticalDamage = false;
            if (buff490.leftCountNum <= 0) {
                Mine.clearBuffWithImpactSnSafety(buff490.getConf().sn);
            }
            var an = new AnimParam4Buffs();
            an.Allocate(Mine, true, false);
            effectParam.sameShowParam.Add(an);
        }

        // A 495 resist runs Impact49 with the buff's own conf and level when this cast killed
        // enemy minions.
        var buff495 = Mine.GetResistBuff(495);
        if (buff495 != null && !commonAttack && isKillEnemyMinion) {
            var anim = Impact49.getInstance().Execute(Mine, buff495.conf, buff495.level, Mine, false, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        // A 504 resist does the same as the 495 one, but on a kill of an enemy fighter.
        var buff504 = Mine.GetResistBuff(504);
        if (buff504 != null && !commonAttack && isKillEnemy) {
            var anim = Impact49.getInstance().Execute(Mine, buff504.conf, buff504.level, Mine, false, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        // A 528 resist triggers its buff skill on each special cast, including common special
        // ones.
        var resist528 = Mine.GetResistBuffWithType((int)ImpactType.Impact528_TriggleBuffSkillWhenDoSkill);
        if (resist528 != null && IsSpecialSkill) {
            var anim = Impact528_TriggleBuffSkillWhenDoSkill.getInstance().Execute(Mine, Model, resist528);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        // These four post-cast effects (Impact544, Impact552, Impact555, Impact559) run only for
        // non-common special casts and add their animations in that order.
        if (!commonAttack && IsSpecialSkill) {
            var anim = Impact544_SuckBloodDebuff.getInstance().ClearDebuff(Mine, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        if (!commonAttack && IsSpecialSkill) {
            var anim = Impact552_AddPowerWhenSkillByAtk.getInstance().Execute(Mine, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        if (!commonAttack && IsSpecialSkill) {
            var anim = Impact555_AddDemonMinionAfterDoSkill.getInstance().Execute(Mine, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        if (!commonAttack && IsSpecialSkill) {
            var anim = Impact559_AddPowerWhenHitCursedCoin.getInstance().Execute(Mine, Model);
            if (anim != null) {
                effectParam.sameShowParam.Add(anim);
            }
        }

        // Kill lists come from the checkHunmanKill call made above.
        effectParam.KillEnemies = Model.checkHunmanKillParam.deadEnemys;
        effectParam.KillHeroes = Model.checkHunmanKillParam.deadHeros;

        Logger.Log($"判断王国技能,SkillId:{Mine.getSkillId()},CommonSkillId:{Mine.getCommonSkillId()},Sn:{confSkill.sn}");
        // The realm check runs for the real or common skill id, for minions as well.
        if (Mine.getSkillId() == confSkill.sn || Mine.getCommonSkillId() == confSkill.sn) {
            var mng = ManagerBase<BattleLogicManager>.inst();
            mng.CheckRealmSkill(Model);
            effectParam.MCheckRealMSkillAnimParam = mng.checkRealmSkillParam;
        }

        // When the cast is not the unit's realm skill, gem generation (Impact200, and Impact234
        // with the kill flag) and Impact266 run. Impact265 is added only on a kill.
        if (Mine.getRealMId() != confSkill.sn) {
            var anim200 = (Impact200CreateDragonSlayerGem.getInstance().GenerateGEM(-1, -1, false,
                Mine, null, null, -1, confSkill, Model) as Impact200GenerateGemAnimParam);
            var anim234 =
            (Impact234_Generate_N_GemOnKillEnemy.getInstance().Execute(Mine, null, confSkill, level, isKillEnemy, Model) as
                AnimParamBase);
            var anim266 = Impact266_FriendSkillTriger.getInstance().Execute(Model, Mine);
            if (isKillEnemy) {
                var anim265 = Impact265_KillTrigger.getInstance().Execute(Model, Mine);
                effectParam.sameShowParam.Add(anim265);
            }

            effectParam.sameShowParam.Add(anim234);
            effectParam.sameShowParam.Add(anim200);
            effectParam.sameShowParam.Add(anim266);
        }

        // Marks the cast as the unit's active skill for the animation.
        effectParam.isRealm = Mine.getActiveSkillId() == confSkill.sn;
        // This block runs after the impacts, so both maxima now include the impact delays, and
        // bulletTime is added on top. Example: enemy delays 900, friend delays 1200 and bulletTime
        // 300 give max(1200, 1200) = 1200.
        if (!Mine.isMinion() && Mine.getSkillId() == confSkill.sn || Mine.getCommonSkillId() == confSkill.sn) {
            maxTargetTime = maxTargetTime + confSkill.bulletTime;
            int maxAllTime = System.Math.Max(maxTargetTime, maxFriendTime);
            if (Mine.isMonster()) {
                Model.enemyUseTime += maxAllTime;
            }
            else if (maxAllTime > Model.skillNeedTime) {
                Model.skillNeedTime = maxAllTime;
            }
        }

        // Records whichever unit ended up as SelectedTarget after the impact loops, not the one
        // passed in.
        effectParam.selectTarget = BattleUnitPos.Allocate(SelectedTarget);
        effectParam.confSkill = confSkill;
        effectParam.CommonAttack = commonAttack;
        effectParam.SkillLevel = level;

        // Any condition-select impact on either side suppresses the main animation. The enemy scan
        // is skipped once the friend scan has found one.
        if (impactFriend != null) {
            for (int i = 0; i < impactFriend.Length; ++i) {
                var confImpact = ConfImpact.Get(impactFriend[i]);
                if (confImpact != null) {
                    if (confImpact.type == (int)ImpactType.CONDITION_SELECT || confImpact.type == (int)ImpactType.Impact241_ConditionSelectSkillNew) {
                        effectParam.NotShowAnim = true;
                        break;
                    }
                }
            }
        }

        if (!effectParam.NotShowAnim && impactEnemy != null) {
            for (int i = 0; i < impactEnemy.Length; ++i) {
                var confImpact = ConfImpact.Get(impactEnemy[i]);
                if (confImpact != null) {
                    if (confImpact.type == (int)ImpactType.CONDITION_SELECT || confImpact.type == (int)ImpactType.Impact241_ConditionSelectSkillNew) {
                        effectParam.NotShowAnim = true;
                        break;
                    }
                }
            }
        }

        // A 342 debuff makes the caster apply to itself the impact named by its data1 after a
        // special cast. It does not apply when the caster resists that group or passes the
        // Impact452 chance, and a resisted case shows the resist animation.
        if (!commonAttack && IsSpecialSkill) {
            var b342 = Mine.getBuffWithType((int)ImpactType.Impact342_Debuff, 0, false);
            if (b342 != null) {
                var conf = ConfImpact.Get(b342.conf.data1);
                bool isResist = Mine.IsResistDebuff(conf.resistGroup);
                if (!isResist) {
                    // 不是抵抗
                    isResist = Impact452_ResistDebuffWithPossibility.getInstance().Execute(Mine, Model, conf);
                }

                if (!isResist) {
                    var anim = ImpactAddBuff.getInstance().Execute(-1, -1, false, Mine,
                            conf,
                            b342.level, Mine, Model, 0, 0, null, null);
                    if (anim != null) {
                        effectParam.sameShowParam.Add(anim);
                    }
                }
                else if (effectParam != null) {
                    effectParam.sameShowParam.Add(new AnimParam4Resist() {
                        target = BattleUnitPos.Allocate(Mine)
                    });
                }
            }
        }

        // Three kinds of infinite effects run after a special cast. Impact430 runs twice, once for
        // subtype two and once for subtype five.
        if (!commonAttack && IsSpecialSkill) {
            var infiniteAttackTwoAnim = Impact430_InfiniteSpecialAttack.getInstance().Execute(Mine, Model, InfiniteSubType.EFFECT_TWO);
            if (infiniteAttackTwoAnim != null) {
                effectParam.sameShowParam.Add(infiniteAttackTwoAnim);
            }

            var infiniteAttackFiveAnim = Impact430_InfiniteSpecialAttack.getInstance().Execute(Mine, Model, InfiniteSubType.EFFECT_FIVE);
            if (infiniteAttackFiveAnim != null) {
                effectParam.sameShowParam.Add(infiniteAttackFiveAnim);
            }

            var infiniteEnergyAnim = Impact431_InfiniteSpecialEnergy.getInstance().Execute(Mine, Model, InfiniteSubType.EFFECT_TWO);
            if (infiniteEnergyAnim != null) {
                effectParam.sameShowParam.Add(infiniteEnergyAnim);
            }

            var infiniteHpAnim = Impact432_InfiniteSpecialHp.getInstance().Execute(Mine, Model, InfiniteSubType.EFFECT_TWO);
            if (infiniteHpAnim != null) {
                effectParam.sameShowParam.Add(infiniteHpAnim);
            }
        }

        // A monster's common attack lets Impact445 react to its target being hurt.
        if (commonAttack && Mine.isMonster() && !Mine.isMinion()) {
            var anim445 = Impact445_DaftnessBuff.getInstance().ExecuteEnemyGetHurt(Mine, Model);
            if (anim445 != null) {
                effectParam.sameShowParam.Add(anim445);
            }
        }

        // Impact543 runs on every cast, so gems generated during this cast can trigger skills.
        var list543 = Impact543_TriggerSkillWhenGenerateSpecialGem.getInstance().Execute(Model);
        if (list543 != null) {
            effectParam.sameShowParam.Add(list543);
        }

        // The stage-level tasks run only on the stage battle type. Most of them need a non-common
        // special cast by a non-minion.
        if (Model.getBattleType() == BattleType.STAGE_LEVEL) {
            if (!commonAttack && IsSpecialSkill && !Mine.isMinion()) {
                // Only heroes already registered in the task map are counted. Missing keys are not
                // added.
                if (Model.task_AssignHeroReleaseSkill.ContainsKey(Mine.getConfId())) {
                    Model.task_AssignHeroReleaseSkill[Mine.getConfId()] += 1;
                }

                BattleLogicUtils.RecordBattleValueWithLimit(Model, Mine.getConfId(), 0, 1, -1, null, null);

                HeroBreakThroughManager.AnneTask(Model, Mine, 1); // 安奈：一个英雄在一场战斗中共计使用3次手神技

                // oldHumen4Hurt becomes the number of enemies killed by this cast. Example: 5
                // alive before and 2 after gives 3.
                oldHumen4Hurt -= Model.getCurAliveEnemyCount();
                if (Model.task_SkillToKillAllEnemy.TryGetValue(Mine.getConfId(), out var taskSkillToKillAllEnemy)) {
                    // The kill-all task succeeds when this cast killed the whole new wave on the
                    // task's specified wave and every enemy is dead.
                    if (Model.newWaveEnemyCount == oldHumen4Hurt && taskSkillToKillAllEnemy.SpecifiedWave == Model.waveAmount) {
                        if (Model.isAllEnemiesDead()) {
                            taskSkillToKillAllEnemy.IsSuccess = true;
                            Model.task_SkillToKillAllEnemy[Mine.getConfId()] = taskSkillToKillAllEnemy;
                        }
                    }
                }
                
                if (oldHumen4Hurt > 0) {
                    BattleLogicUtils.HimikoBreakTask(Model, Mine, oldHumen4Hurt); // 卑弥呼  通关时有20%英雄死亡
                }
            }

            // This counts a monster's non-common, non-special cast while it carries the buff type
            // the task watches.
            if (!commonAttack && !IsSpecialSkill && !Mine.isMinion() && Mine.isMonster() && Mine.getBuffWithType(Model.ulupiTask.taskImpactType, 0, false) != null) {
                HeroBreakThroughManager.UlupiTask(Model, 1); // 武侠少女：施放普通攻击且触发金平糖
            }
        }

        #endregion

        return true;
    }

    /// <summary>
    /// Updates the boss-confusion tasks when an enemy casts its skill on a stage level. A confused
    /// boss caster advances each entry's release count; going over the limit fails every entry, and
    /// reaching it together with the required count of confused targets marks success. A caster
    /// that is not confused advances the counts and clears success. Each entry is read, changed and
    /// written back into the map.
    /// </summary>
    private void IsConfusion() {
        if (Mine.isMonster() && Model.getBattleType() == BattleType.STAGE_LEVEL) {
            // The keys are copied into a list so entries can be written back while iterating.
            List<int> TargetList = Model.task_BossConfusion.Keys.ToList();
            if (Mine.IsConfusion()) {
                bool isConfusion = false;
                for (int i = 0; i < TargetList.Count; i++) {
                    //任务一称为混乱的目标
                    if (Mine is BattleMonster boss && boss.getConfMonster().boss != 0) {
                        BossConfusion.Param param = Model.task_BossConfusion[TargetList[i]];
                        param.TargetReleaseSkillsCount++;
                        //效果二:释放技能超过上限则验证失败
                        if (param.TargetReleaseSkillsCount > param.task_TargetReleaseSkillsCount) {
                            isConfusion = true;
                            break;
                        }
                        //效果一: boss上场时，场上所有目标均受到debuff【混乱】效果时，
                        //触发验证该目标释放技能超过3个回合时，模拟所有程序返回目标将要释放的技能。
                        //满足4个目标进入该程序，默认为第5个；累计次数等于3时，验证成功
                        if (param.ConfusionTargetCount == param.task_ConfusionTargetCount &&
                            param.TargetReleaseSkillsCount == param.task_TargetReleaseSkillsCount)
                            param.IsSuccess = true;
                        else param.IsSuccess = false;
                        Model.task_BossConfusion[TargetList[i]] = param;
                    }
                }

                //有一个释放技能超过3个则全部验证失败
                if (isConfusion) {
                    for (int i = 0; i < TargetList.Count; i++) {
                        BossConfusion.Param param = Model.task_BossConfusion[TargetList[i]];
                        param.IsSuccess = false;
                        Model.task_BossConfusion[TargetList[i]] = param;
                    }

                    return;
                }
            }
            else {
                // A release by a caster that is not confused still counts toward the limit and
                // clears any earlier success.
                for (int i = 0; i < TargetList.Count; i++) {
                    BossConfusion.Param param = Model.task_BossConfusion[TargetList[i]];
                    param.TargetReleaseSkillsCount++;
                    param.IsSuccess = false;
                    Model.task_BossConfusion[TargetList[i]] = param;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the target and impact arrays for this cast. Special skills pick one of three
    /// configured sets by skillType: by use count, by the 303 parity, at random, by power level or
    /// by HP threshold. Any array left null falls back to the base set, and force-target effects
    /// may then replace the target types. The result tells whether a 321 buff overrode the enemy
    /// targets.
    /// </summary>
    private bool GetSkillTargetGroupImpactGroup(ref int[] targetEnemy,
        ref int[] targetFriend,
        ref int[] impactEnemy,
        ref int[] impactFriend,
        ref int randomIndex) {
        bool isOverwriteTargetGroup = false;
        if (IsSpecialSkill) {
            if (confSkill.skillType == 0 || confSkill.skillType == 1) {
                // The use count is read before DoEffect raises it. Counts of 3 and more keep using
                // the third set, and a count of 0 falls back to the base set.
                if (Mine.getUseSkillTime() == 1) {
                    targetEnemy = confSkill.targetEnemy;
                    targetFriend = confSkill.targetFriend;
                    impactEnemy = confSkill.impactEnemy;
                    impactFriend = confSkill.impactFriend;
                }
                else if (Mine.getUseSkillTime() == 2) {
                    targetEnemy = confSkill.targetEnemy2;
                    targetFriend = confSkill.targetFriend2;
                    impactEnemy = confSkill.impactEnemy2;
                    impactFriend = confSkill.impactFriend2;
                }
                else if (Mine.getUseSkillTime() >= 3) {
                    targetEnemy = confSkill.targetEnemy3;
                    targetFriend = confSkill.targetFriend3;
                    impactEnemy = confSkill.impactEnemy3;
                    impactFriend = confSkill.impactFriend3;
                }
            }
            else if (confSkill.skillType == 6) {
                // skillType 6 keeps the base arrays and only reports an index from the 303
                // counter. Example: attackedNum 3 gives index 1 and attackedNum 4 gives index 0.
                targetEnemy = confSkill.targetEnemy;
                targetFriend = confSkill.targetFriend;
                impactEnemy = confSkill.impactEnemy;
                impactFriend = confSkill.impactFriend;

                var resist = Mine.GetResistBuff(303);
                if (resist != null) {
                    randomIndex = resist.getAttackedNum() % 2 == 0 ? 0 : 1;
                }
            }
            else if (confSkill.skillType == 2) {
                // 随机技能
                randomIndex = Model.rand.nextInt(Model, 3, BattleRandomType.SKILL_RANDOM_IMPACT);
                switch (randomIndex) {
                    case 0:
                        targetEnemy = confSkill.targetEnemy;
                        targetFriend = confSkill.targetFriend;
                        impactEnemy = confSkill.impactEnemy;
                        impactFriend = confSkill.impactFriend;
                        break;
                    case 1:
                        targetEnemy = confSkill.targetEnemy2;
                        targetFriend = confSkill.targetFriend2;
                        impactEnemy = confSkill.impactEnemy2;
                        impactFriend = confSkill.impactFriend2;
                        break;
                    case 2:
                        targetEnemy = confSkill.targetEnemy3;
                        targetFriend = confSkill.targetFriend3;
                        impactEnemy = confSkill.impactEnemy3;
                        impactFriend = confSkill.impactFriend3;
                        break;
                }
            }
            else if (confSkill.skillType == 3) {
                // Power levels 1 to 3 pick a set. Any other level leaves the arrays null, and they
                // fall back to the base set below.
                switch (Mine.getPowerLevel()) {
                    case 1:
                        targetEnemy = confSkill.targetEnemy;
                        targetFriend = confSkill.targetFriend;
                        impactEnemy = confSkill.impactEnemy;
                        impactFriend = confSkill.impactFriend;
                        break;
                    case 2:
                        targetEnemy = confSkill.targetEnemy2;
                        targetFriend = confSkill.targetFriend2;
                        impactEnemy = confSkill.impactEnemy2;
                        impactFriend = confSkill.impactFriend2;
                        break;
                    case 3:
                        targetEnemy = confSkill.targetEnemy3;
                        targetFriend = confSkill.targetFriend3;
                        impactEnemy = confSkill.impactEnemy3;
                        impactFriend = confSkill.impactFriend3;
                        break;
                }
            }
            else if (confSkill.skillType == 4) {
                // 血线技能
                var rootImpact = ConfImpact.Get(confSkill.impactFriend[0]);
                // The first friend impact is the root. Its data1 chooses the comparison (1 means
                // at or above, anything else at or below), and data3 and then data2 are the
                // HP-percent thresholds tested in that order. Compare is only called after
                // rootImpact is checked for null.
                bool Compare(float x, float y) {
                    return rootImpact.data1 == 1 ? x >= y : x <= y;
                }

                if (rootImpact != null && rootImpact.type == (int)ImpactType.USE_NEW_SKILL) {
                    // Example: with data1 1, data3 70 and data2 40, an HP of 80% selects the third
                    // set, 50% the second and 30% the base set.
                    var percent = Mine.GetCurPerHp() * 100f;
                    if (Compare(percent, rootImpact.data3)) {
                        targetEnemy = confSkill.targetEnemy3;
                        targetFriend = confSkill.targetFriend3;
                        impactEnemy = confSkill.impactEnemy3;
                        impactFriend = confSkill.impactFriend3;
                    }
                    else if (Compare(percent, rootImpact.data2)) {
                        targetEnemy = confSkill.targetEnemy2;
                        targetFriend = confSkill.targetFriend2;
                        impactEnemy = confSkill.impactEnemy2;
                        impactFriend = confSkill.impactFriend2;
                    }
                    else {
                        targetEnemy = confSkill.targetEnemy;
                        targetFriend = confSkill.targetFriend;
                        impactEnemy = confSkill.impactEnemy;
                        impactFriend = confSkill.impactFriend;
                    }
                }
            }
        }

        // Any array still null, because no special-skill branch matched or the caster is not
        // special, falls back to the base configuration.
        if (targetEnemy == null) {
            targetEnemy = confSkill.targetEnemy;
        }

        if (targetFriend == null) {
            targetFriend = confSkill.targetFriend;
        }

        if (impactEnemy == null) {
            impactEnemy = confSkill.impactEnemy;
        }

        if (impactFriend == null) {
            impactFriend = confSkill.impactFriend;
        }

        // 大招强制攻击目标效果
        if (IsSpecialSkill) {
            // A positive Impact288 target type replaces every entry of both target arrays. The
            // lengths stay the same, so each impact still has a target type.
            var overwriteTarget = Impact288_ChangeSkillTarget.GetSkillTarget(Mine, confSkill);
            if (overwriteTarget > 0) {
                var newTargetEnemy = new int[targetEnemy.Length];
                var length = targetEnemy.Length;
                for (int i = 0; i < length; i++) {
                    newTargetEnemy[i] = overwriteTarget;
                }

                var newTargetFriend = new int[targetFriend.Length];
                length = targetFriend.Length;
                for (int i = 0; i < length; i++) {
                    newTargetFriend[i] = overwriteTarget;
                }

                targetEnemy = newTargetEnemy;
                targetFriend = newTargetFriend;
            }

            // A 321 buff then replaces only the enemy target types. Returning true tells DoEffect
            // to remove that buff after this cast.
            var buff321 = Mine.getBuffWithType((int)ImpactType.Impact321_ForceChangeSkillTarget, 0, false);
            if (buff321 != null) {
                overwriteTarget = buff321.conf.data1;
                if (overwriteTarget > 0) {
                    var newTargetEnemy = new int[targetEnemy.Length];
                    var length = targetEnemy.Length;
                    for (int i = 0; i < length; i++) {
                        newTargetEnemy[i] = overwriteTarget;
                    }

                    targetEnemy = newTargetEnemy;
                    isOverwriteTargetGroup = true;
                }
            }
        }

        return isOverwriteTargetGroup;
    }

    /// <summary>
    /// Runs the enemy and friend impact lists in the order the skill asks for, then the chase
    /// attack chosen by CheckChaseAttack, then Impact403 for special casts. All results go into a
    /// fresh runImpactsParam.
    /// </summary>
    private void runImpacts(int[] targetEnemy, int[] impactEnemy, int[] targetFriend, int[] impactFriend,
        int hit, bool descending, int showFriendFirst = 0) {
        runImpactsParam = new BattleSkillRunImpactsAnimParam {
            hit = hit,
            isShowFriendFirst = showFriendFirst == 1,
        };

        // Friends go first when descending is set, so buffs and heals land before the damage
        // impacts are computed.
        if (descending) {
            AttackFriend(targetFriend, impactFriend);
            AttackEnemies(targetEnemy, impactEnemy, impactFriend, hit);
        }
        else {
            AttackEnemies(targetEnemy, impactEnemy, impactFriend, hit);
            AttackFriend(targetFriend, impactFriend);
        }

        // The chase runs only after both sides are done, so it sees the final state of the main
        // cast.
        if (skillChaseAttackData != null) {
            runSkillChaseAttack();
        }

        if (IsSpecialSkill && !commonAttack) {
            var anim = Impact403_ChaseAttackByBuff.getInstance().Execute(Mine, Model, impact403ChaseCount) as Impact403AnimParam;
            if (anim != null) {
                runImpactsParam.impact403AnimParam = anim;
            }
        }
    }

    /// <summary>
    /// Casts the follow-up skill chosen by CheckChaseAttack as a new non-common BattleSkill at this
    /// cast's level, against the chosen target. It stores the chase animation and the
    /// confImpact.data2 delay in runImpactsParam. Nothing happens when the stored conf is null.
    /// </summary>
    public void runSkillChaseAttack() {
        if (skillChaseAttackData.confImpact != null) {
            var confImpact = skillChaseAttackData.confImpact;
            var skillId = skillChaseAttackData.skillId;
            var target = skillChaseAttackData.selectedTarget4Chase;

            var skill = new BattleSkill(Model, ConfSkill.Get(skillId),
                Mine,
                level, false);
            if (Mine.isMonster()) {
                // Monsters fight heroes and heroes fight enemies, and the caster's own side
                // becomes the friend list.
                skill.SetTarget(Mine, Model.getAllHeros(), Model.getEnemies(), true);
            }
            else {
                skill.SetTarget(Mine, Model.getEnemies(), Model.getAllHeros(), false);
            }

            // A 525 chase receives the damage recorded from the main hit. A 534 chase receives the
            // main hurt target with data1 and data3 as the different-target and same-target rates.
            if (confImpact.type == (int)ImpactType.Impact525_ChaseAttackByTargetHp && impact525RecordDamage > 0) {
                skill.SetImpact525RecordDamage(impact525RecordDamage);
            }
            else if (confImpact.type == (int)ImpactType.Impact534_ChaseAttackBySameTarget) {
                skill.SetImpact534RecordData(selectedTarget4Hurt, confImpact.data1, confImpact.data3);
            }
            // The chase's DoEffect runs to completion here, including any chase of its own.
            skill.DoEffect(target);

            runImpactsParam.skillChaseAttackAnimParam = skill.doEffectParam;
            runImpactsParam.skillDelayTime = confImpact.data2;
        }
    }

    /// <summary>
    /// Applies each friend impact in order. It checks the use limit, lets Impact518 swap the
    /// impact, runs match-item impacts on the caster, or selects friends (dead ones for revive
    /// types) and calls skillEffectFriend for each. It then handles the REVIVE extra skill and the
    /// 66 extra skill.
    /// </summary>
    private void AttackFriend(int[] targetFriend, int[] impactFriend) {
        if (targetFriend != null && targetFriend.Length != 0) {
            for (int index = 0; index < targetFriend.Length; index++) {
                SelectTargetType t = (SelectTargetType)(short)targetFriend[index];
                // impactFriend is indexed in step with targetFriend, so it must be at least as
                // long.
                var impactant = impactFriend[index];
                if (!CheckImpactUseLimit(impactant)) {
                    continue;
                }

                ConfImpact confImpact = ConfImpact.Get(impactant);
                if (confImpact != null
                    && confImpact.type != (ushort)ImpactType.IMPACT_NO_EFFECT
                    && confImpact.type != (ushort)ImpactType.Impact273_GetRandomTimes) {
                    // Impact518 may swap in another impact. The swapped sn is what
                    // skillEffectFriend receives.
                    var growthParam = Impact518_GrowthMechanism.getInstance().ExecuteMechanismType1(Mine, confImpact, out var isSwitch, out var switchConf);
                    if (isSwitch) {
                        confImpact = switchConf;
                        impactant = switchConf.sn;
                    }
                    if (growthParam != null) {
                        if (runImpactsParam.sameTimeShowRefreshBuff == null) {
                            runImpactsParam.sameTimeShowRefreshBuff = new AnimParam4SameTimeShow();
                        }
                        runImpactsParam.sameTimeShowRefreshBuff.Add(growthParam);
                    }

                    TaskImpactUseCount(confImpact.type);
                    // Match-item impact types act on the caster and the board, not on selected
                    // units.
                    if (confImpact.type == (int)ImpactType.ENHANCE_MATCH_ITEM) {
                        var param = Impact172.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                        if (param != null) {
                            runImpactsParam.Impact222AnimParamList.Add(param);
                        }
                    }
                    else if (confImpact.type == (int)ImpactType.Enhance_Match_Item_New_222) {
                        var param = Impact222_Enhance_Match_Item_New.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                        if (param != null) {
                            runImpactsParam.Impact222AnimParamList.Add(param);
                        }
                    }
                    else if (confImpact.type == (int)ImpactType.Impact244_CellPowerAdd) {
                        var param = Impact244_CellPowerAdd.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                        if (param != null) {
                            runImpactsParam.Impact222AnimParamList.Add(param);
                        }
                    }
                    else if (confImpact.type == (int)ImpactType.Impact280_CellBuffAdd) {
                        var param = Impact280_CellBuffAdd.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                        if (param != null) {
                            runImpactsParam.Impact222AnimParamList.Add(param);
                        }
                    }
                    else {
                        // Only impacts that reach this per-target branch add their delay to
                        // maxFriendTime.
                        int delayTime = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
                        if (delayTime > maxFriendTime) {
                            maxFriendTime = delayTime;
                        }
                        // Revive types select from DeadFriends and every other type from living
                        // Friends.
                        bool useDeadFriend = confImpact.type == (int)ImpactType.REVIVE || confImpact.type == (int)ImpactType.Impact371_ReviveByProbability || confImpact.type == (int)ImpactType.Impact549_ReviveByDeadFriendNum;
                        List<AbstractBattleUnit> friends = useDeadFriend ? DeadFriends : Friends;
                        // A minion's friend selection is anchored on its godfather instead of
                        // itself.
                        List<AbstractBattleUnit> selectTargets = BattleLogicUtils.selectFriends(Model, friends, Mine.isMinion() ? Mine.getGodFather() : Mine, SelectedTarget, t, useDeadFriend, Model.rand);

                        int length = selectTargets.Count;
                        var checkExtraSkillSuccess = false;

                        // CurRecover is zeroed before the targets, so MaxRecover below records the
                        // largest total healed by a single friend impact.
                        if (Model.totalRecoverOnce.TryGetValue(Mine.getConfId(), out var value)) {
                            value.CurRecover = 0;
                            Model.totalRecoverOnce[Mine.getConfId()] = value;
                        }

                        var oldCount = Mine.getCurEmemyCount();
                        for (int i = 0; i < length; i++) {
                            AbstractBattleUnit friendTarget = selectTargets[i];

                            bool isLastTarget = i == length - 1;
                            bool alreadyRevive = false;
                            skillEffectFriend(friendTarget, confSkill, impactant, t, level, i, isLastTarget, out alreadyRevive);

                            if (alreadyRevive) {
                                checkExtraSkillSuccess = alreadyRevive;
                            }

                            if (runImpactsParam.BattleSkillSkillEffectFriends == null) {
                                runImpactsParam.BattleSkillSkillEffectFriends = new List<BattleSkillSkillEffectFriendAnimParam>();
                            }
                            // skillEffectFriend leaves its result in skillEffectFrientParam, which
                            // is collected here after each target.
                            runImpactsParam.BattleSkillSkillEffectFriends.Add(skillEffectFrientParam);
                        }

                        if (Model.totalRecoverOnce.TryGetValue(Mine.getConfId(), out value) && value.CurRecover > value.MaxRecover) {
                            value.MaxRecover = value.CurRecover;
                            Model.totalRecoverOnce[Mine.getConfId()] = value;
                        }


                        // A REVIVE that brought back at least one unit casts the extra skill named
                        // by data1, at the caster's skill level, against the other side.
                        if (confImpact.type == (int)ImpactType.REVIVE && checkExtraSkillSuccess) {
                            ConfSkill extraHurtSkill = ConfSkill.Get(confImpact.data1);
                            if (extraHurtSkill != null) {
                                BattleSkill skill = new BattleSkill(Model, extraHurtSkill, Mine, Mine.getSkillLevel(), false);
                                if (Mine.isMonster()) {
                                    skill.SetTarget(Mine, Model.getAllHeros(), Model.getEnemies(), Mine.isMonster());
                                }
                                else {
                                    skill.SetTarget(Mine, Model.getEnemies(), Model.getAllHeros(), Mine.isMonster());
                                }

                                skill.DoEffect(null);
                                runImpactsParam.impact18SkillAnimParam = skill.doEffectParam;
                            }
                        }

                        // The kill is measured across this friend impact only, by the drop in the
                        // caster's count of living enemies.
                        bool isKillEnemy = !commonAttack && IsSpecialSkill && !Mine.isMinion()
                                                         && (oldCount - Mine.getCurEmemyCount() > 0);
                        // data6 == 2 casts one extra skill per instance: data4 when this impact's
                        // targets included a kill, otherwise data3. The flag is shared with
                        // AttackEnemies, so only the first such impact fires.
                        if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_FRIEND && confImpact.data6 == 2 && !isTriggeredExtraSkillByImpact66) {
                            isTriggeredExtraSkillByImpact66 = true;
                            var skillId = isKillEnemy ? confImpact.data4 : confImpact.data3;
                            var extraSkillHurt = ConfSkill.Get(skillId);
                            if (extraSkillHurt != null) {
                                var skill = new BattleSkill(Model, extraSkillHurt, Mine, level, false);
                                if (Mine.isMonster()) {
                                    skill.SetTarget(Mine, Model.getAllHeros(), Model.getEnemies(), Mine.isMonster());
                                }
                                else {
                                    skill.SetTarget(Mine, Model.getEnemies(), Model.getAllHeros(), Mine.isMonster());
                                }

                                skill.DoEffect(null);
                                if (skill.doEffectParam != null) {
                                    runImpactsParam.sameTimeShowSkillHurt.Add(skill.doEffectParam);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies each enemy impact in order. It prepares the lifesteal and buff-count state, selects
    /// targets per impact with caching and taunt rules, rolls hit and dodge per unit, and calls
    /// skillEffectEnemy for each unit. It also runs the 66 extra skill and the hurt-count tasks.
    /// </summary>
    private void AttackEnemies(int[] targetEnemy, int[] impactEnemy, int[] impactFriend, int hit) {
        if (targetEnemy != null && targetEnemy.Length != 0) {
            // The lifesteal impact is looked up in the friend impact list, and only when the
            // caster can recover HP.
            if (Mine.isCanRecoverHp()) {
                damageReceiveImpact = BattleLogicUtils.getXixueImpact(impactFriend);
            }

            // clearBuffNum counts buffs and debuffs across the caster's living side for Impact88,
            // or only debuffs for Impact168. When both are present the 168 count wins, because it
            // runs second.
            isHaveImpact88 = BattleLogicUtils.getImpact88(impactEnemy);
            if (isHaveImpact88) {
                clearBuffNum = 0;
                for (int i = 0; i < Friends.Count; i++) {
                    AbstractBattleUnit attackedUnit = Friends[i];
                    clearBuffNum += attackedUnit.getBuffAndDebuffCount();
                }
            }

            isHaveImpact168 = BattleLogicUtils.getImpact168(impactEnemy);
            if (isHaveImpact168) {
                clearBuffNum = 0;
                for (int i = 0; i < Friends.Count; i++) {
                    AbstractBattleUnit attackedUnit = Friends[i];
                    clearBuffNum += attackedUnit.getDeBuffCount();
                }
            }

            // Takes the pre-damage target and minion counts when the list has Impact133.
            initBattleImpact133(impactFriend);

            var dodged = false;
            var hitTo = false;
            hitList.Clear();
            hitIndexList.Clear();
            hitRecordDic.Clear(); // 单个技能对同一个目标只计算一半，优先触发miss

            int length = targetEnemy.Length;
            var isLastImpact = false;
            var needAddAnimAfterBossSkillEnd = false;

            // length equals targetEnemy.Length, so isLastImpact marks the final configured impact
            // even when it is skipped.
            for (int loop = 0; loop < targetEnemy.Length; loop++) {
                isLastImpact = loop == length - 1;

                var impactant = impactEnemy[loop];
                if (!CheckImpactUseLimit(impactant)) {
                    continue;
                }

                ConfImpact confImpact;
                confImpact = ConfImpact.Get(impactant);
                // A missing impact row is logged and skipped rather than stopping the cast.
                if (confImpact == null) {
                    HotLog.Error("impact表没有sn:{0}", impactant);
                    continue;
                }

                var growthParam = Impact518_GrowthMechanism.getInstance().ExecuteMechanismType1(Mine, confImpact, out var isSwitch, out var switchConf);
                if (isSwitch) {
                    confImpact = switchConf;
                    impactant = switchConf.sn;
                }

                if (growthParam != null) {
                    if (runImpactsParam.sameTimeShowRefreshBuff == null) {
                        runImpactsParam.sameTimeShowRefreshBuff = new AnimParam4SameTimeShow();
                    }
                    runImpactsParam.sameTimeShowRefreshBuff.Add(growthParam);
                }

                // Enemy delays are counted before the no-effect skip, so placeholder impacts still
                // stretch the cast time.
                int delayTime = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
                if (delayTime > maxTargetTime) {
                    maxTargetTime = delayTime;
                }

                if (confImpact.type == (ushort)ImpactType.IMPACT_NO_EFFECT
                    || confImpact.type == (ushort)ImpactType.Impact273_GetRandomTimes) {
                    continue;
                }
                TaskImpactUseCount(confImpact.type);

                if (confImpact.type == (int)ImpactType.ENHANCE_MATCH_ITEM) {
                    var param = Impact172.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                    if (param != null) {
                        runImpactsParam.Impact222AnimParamList.Add(param);
                    }
                }
                else if (confImpact.type == (int)ImpactType.Enhance_Match_Item_New_222) {
                    var param = Impact222_Enhance_Match_Item_New.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                    if (param != null) {
                        runImpactsParam.Impact222AnimParamList.Add(param);
                    }
                }
                else if (confImpact.type == (int)ImpactType.Impact244_CellPowerAdd) {
                    var param = Impact244_CellPowerAdd.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                    if (param != null) {
                        runImpactsParam.Impact222AnimParamList.Add(param);
                    }
                }
                else if (confImpact.type == (int)ImpactType.Impact280_CellBuffAdd) {
                    var param = Impact280_CellBuffAdd.getInstance().Execute(Mine, confImpact, Model) as Impact222AnimParam;
                    if (param != null) {
                        runImpactsParam.Impact222AnimParamList.Add(param);
                    }
                }
                else {
                    // The configured value goes through short before becoming the target type.
                    SelectTargetType t = (SelectTargetType)(short)targetEnemy[loop];

                    // 找出目标
                    List<AbstractBattleUnit> selectTargets;
                    // Duel or charm forces the single bound unit as the target of non-common
                    // skills unless the impact ignores taunt.
                    if (Mine.IsDuel && !commonAttack && t != SelectTargetType.IgnoreTaunt) {
                        selectTargets = new List<AbstractBattleUnit> {
                            Mine.Duel
                        };
                    }
                    else if (Mine.IsCharmed && !commonAttack && t != SelectTargetType.IgnoreTaunt) {
                        selectTargets = new List<AbstractBattleUnit> {
                            Mine.Charmer
                        };
                    }
                    else if (t == SelectTargetType.SELECT_ENEMY_ONENew) {
                        // This type selects from Friends, the caster's own side, with no preferred
                        // target.
                        SelectedTarget = null;
                        selectTargets = BattleLogicUtils.selectTargets(Model, Friends, SelectedTarget, t, Model.rand, confImpact, confSkill, Mine, false, level);
                    }
                    else if (t == SelectTargetType.RANDOM_HIT_ADDBUFF
                             || t == SelectTargetType.RANDOM_HIT_HAVE_MINION
                             || t == SelectTargetType.RANDOM_SELECT_FIVE
                             || t == SelectTargetType.RANDOM_SELECT_Four
                             || t == SelectTargetType.RANDOM_SELECT_Three
                             || t == SelectTargetType.RANDOM_SELECT_Two
                             || t == SelectTargetType.SELECT_HP_HIGH
                             || t == SelectTargetType.SELECT_DEF_HIGHEST
                             || t == SelectTargetType.SELECT_POWADD_FAST
                             || t == SelectTargetType.SELECT_PowerPercent_HIGHEST
                             || t == SelectTargetType.RANDOM_HIT_ByMineAddbuff
                             || t == SelectTargetType.RANDOM_HIT_ByTargetHpValue
                             || t == SelectTargetType.SELECT_ENEMY_NEAR_NO_SELECT_DISABLE
                             || t == SelectTargetType.RANDOM_SELECT_N_ByImpact
                             || t == SelectTargetType.RANDOM_HIT_ByClearBuffCount
                             || t == SelectTargetType.RANDOM_HIT_ByTargetDemonMinion
                             || t == SelectTargetType.RANDOM_HIT_ByTargetDebuff
                             || t == SelectTargetType.SELECT_ENEMY_NEAR_DISABLE
                             || t == SelectTargetType.RANDOM_HIT_ByFriendAtk
                             || GameConstants.DisableSelectTarget.Contains((int)t)) { // （随机选取，固定敌方）几个目标，效果作用于这几个人，仅做一次选择
                        // These types select once per cast. The first impact's selection is cached
                        // in oldSelectTargetList and reused by every later impact that takes this
                        // or another caching branch.
                        if (oldSelectTargetList != null) {
                            selectTargets = oldSelectTargetList;
                        }
                        else {
                            if (!commonAttack) {
                                // A non-common skill may be redirected to a taunting unit. hitTo
                                // records that taunt is active.
                                SelectedTarget = Impact108.getInstance().GetSelectTarget(SelectedTarget, Mine.isMonster(), Model);
                                hitTo = Impact108.getInstance().IsHaveTaunt(SelectedTarget);
                            }

                            selectTargets = BattleLogicUtils.selectTargets(Model, Targets, SelectedTarget, t, Model.rand, confImpact, confSkill, Mine, hitTo, level);
                            oldSelectTargetList = selectTargets;
                        }
                    }
                    else if (t == SelectTargetType.RANDOM_HIT_BySpecifiedEffect || t == SelectTargetType.NEAR_HIT_BySpecifiedEffect) {
                        // Specified-effect types select only when an earlier impact of this cast
                        // cleared buffs (clearBuffCount > 0). Otherwise the list stays empty and
                        // the impact does nothing.
                        selectTargets = new List<AbstractBattleUnit>();
                        if (clearBuffCount > 0) {
                            if (oldSelectTargetList != null) {
                                selectTargets = oldSelectTargetList;
                            }
                            else {
                                if (!commonAttack) {
                                    SelectedTarget = Impact108.getInstance().GetSelectTarget(SelectedTarget, Mine.isMonster(), Model);
                                    hitTo = Impact108.getInstance().IsHaveTaunt(SelectedTarget);
                                }

                                // The near variant selects as SELECT_ENEMY_NEAR_ONE.
                                if (t == SelectTargetType.NEAR_HIT_BySpecifiedEffect) {
                                    t = SelectTargetType.SELECT_ENEMY_NEAR_ONE;
                                }

                                selectTargets = BattleLogicUtils.selectTargets(Model, Targets, SelectedTarget,
                                    t, Model.rand,
                                    confImpact, confSkill, Mine, hitTo, level);
                                oldSelectTargetList = selectTargets;
                            }
                        }
                    }
                    else if (t == SelectTargetType.IgnoreTaunt || t == SelectTargetType.SELECT_MINION_GODFATHER_IGNORE_TAUNT) // 无视嘲讽
                    {
                        // Ignore-taunt types also cache their selection, and they never call the
                        // taunt redirect.
                        if (oldSelectTargetList != null) {
                            selectTargets = oldSelectTargetList;
                        }
                        else {
                            selectTargets = BattleLogicUtils.selectTargets(Model, Targets, SelectedTarget, t, Model.rand, confImpact, confSkill, Mine, hitTo, level);
                            oldSelectTargetList = selectTargets;
                        }
                    }
                    else {
                        // Other types select again for every impact, with the taunt redirect for
                        // non-common skills.
                        if (!commonAttack) {
                            SelectedTarget = Impact108.getInstance().GetSelectTarget(SelectedTarget, Mine.isMonster(), Model);
                            hitTo = Impact108.getInstance().IsHaveTaunt(SelectedTarget);
                        }

                        selectTargets = BattleLogicUtils.selectTargets(Model, Targets, SelectedTarget, t, Model.rand, confImpact, confSkill, Mine, hitTo, level);
                    }

                    if (selectTargets.Count != 0) {
                        // The first selected unit becomes the new SelectedTarget for later impacts
                        // and the chase checks.
                        SelectedTarget = selectTargets[0];
                    }

                    if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
                        selectedTarget4Hurt = SelectedTarget;
                    }

                    // A second taunt check covers non-common skills that did not redirect earlier,
                    // except for ignore-taunt, duel and charm.
                    if (!hitTo && !commonAttack && t != SelectTargetType.IgnoreTaunt && t != SelectTargetType.SELECT_MINION_GODFATHER_IGNORE_TAUNT && !Mine.IsDuel && !Mine.IsCharmed) {
                        var newTarget = Impact108.getInstance().GetHaveTauntTarget(SelectedTarget, Mine.isMonster(), Model);
                        hitTo = Impact108.getInstance().IsHaveTaunt2(newTarget);
                    }

                    // When taunt applies, units without taunt are removed and shown as protected,
                    // and taunting ones show the taunt mark. The list is edited in place, so a
                    // cached oldSelectTargetList is pruned for later impacts too.
                    if (hitTo) {
                        for (int targetIndex = selectTargets.Count - 1; targetIndex >= 0; targetIndex--) {
                            var tt = selectTargets[targetIndex];
                            if (!Impact108.getInstance().IsHaveTaunt(tt)) {
                                selectTargets.RemoveAt(targetIndex);
                                if (runImpactsParam.CanAddSkillHurtAndAdd(tt, typeof(AnimParam4Protect))) {
                                    runImpactsParam.sameTimeShowSkillHurt.Add(new AnimParam4Protect() {
                                        target = BattleUnitPos.Allocate(tt)
                                    });
                                }
                            }
                            else {
                                if (runImpactsParam.CanAddSkillHurtAndAdd(tt, typeof(AnimParam4Taunt))) {
                                    runImpactsParam.sameTimeShowSkillHurt.Add(new AnimParam4Taunt() {
                                        target = BattleUnitPos.Allocate(tt)
                                    });
                                }
                            }
                        }
                    }

                    int oldCountEnemy = 0;
                    int targetCount = selectTargets.Count;
                    int skillNoHit = 0;
                    // Living-enemy count before this impact, compared after the targets to detect
                    // a kill for the 66 extra skill.
                    int oldCount = Mine.getCurEmemyCount();
                    for (int sn = 0; sn < targetCount; sn++) {
                        var item = selectTargets[sn];
                        var skipHitCheck = false;
                        // A unit already rolled keeps its hit result. For random-N types a
                        // repeated unit at a new position rolls again, because those hits are
                        // tracked by position.
                        if (hitList.ContainsKey(item)) {
                            if (t == SelectTargetType.RANDOM_SELECT_FIVE
                                || t == SelectTargetType.RANDOM_SELECT_Four
                                || t == SelectTargetType.RANDOM_SELECT_Three
                                || t == SelectTargetType.RANDOM_SELECT_Two
                                || t == SelectTargetType.RANDOM_SELECT_N
                                || t == SelectTargetType.RANDOM_SELECT_N_ByImpact
                                || t == SelectTargetType.RANDOM_SELECT_N_ByDEAD) {
                                skipHitCheck = hitIndexList.ContainsKey(sn);
                            }
                            else {
                                skipHitCheck = true;
                            }
                        }

                        if (!skipHitCheck) {
                            // COMMONATTACK_MISS rolls with data1 as the chance instead of the
                            // units' hit values.
                            if (confImpact.type == (int)ImpactType.COMMONATTACK_MISS) // 吸血效果
                            {
                                isHit = BattleLogicUtils.isHit(Model, confImpact.data1, Model.rand, BattleRandomType.IS_HIT_SKILL_EFFECT_ENEMY,
                                    Mine.getConfId(), Mine.getPosition(), confSkill.sn, 0, 0, 0, Mine.isMonster(), hit);
                            }
                            else {
                                // Common attacks use the normal hit value and skills use the
                                // special-skill hit value, both computed for this attacker and
                                // target.
                                if (commonAttack) {
                                    hit = BattleLogicUtils.getHit(Mine, item);
                                }
                                else {
                                    hit = BattleLogicUtils.getSpecialSkillHit(Mine, item);
                                }

                                isHit = BattleLogicUtils.isHit(Model, hit, Model.rand, BattleRandomType.IS_HIT_SKILL_EFFECT_ENEMY, Mine.getConfId(), Mine.getPosition(), confSkill.sn, 0, 0, 0,
                                    Mine.isMonster(), hit);

                                // ADD_ATK_DEAD_ENEMY needs a second roll with data2 after a normal
                                // hit.
                                if (isHit && confImpact.type == (int)ImpactType.ADD_ATK_DEAD_ENEMY) // 队伍中有死疫回收角色时命中+x%
                                {
                                    isHit = BattleLogicUtils.isHit(Model, confImpact.data2, Model.rand,
                                        BattleRandomType.IS_HIT_SKILL_EFFECT_ENEMY, Mine.getConfId(),
                                        Mine.getPosition(), confSkill.sn, 0, 0, 0, Mine.isMonster(),
                                        confImpact.data2);
                                }
                            }

                            hitList[item] = isHit;
                            hitIndexList[sn] = isHit;
                        }

                        // Dodge is decided once per unit and cached. Common attacks skip the first
                        // dodge rule and use only the newer one.
                        if (!dodgeList.ContainsKey(item)) {
                            if (!commonAttack) {
                                dodged = BattleLogicUtils.isDodged(Model, item, Mine, confSkill.sn);
                            }
                            else {
                                dodged = false;
                            }

                            if (!dodged) {
                                dodged = BattleLogicUtils.isDodgedNew(Model, item, Mine, confSkill.sn);
                            }

                            // Impact480 clears dodge, but only when this unit's dodge is first
                            // computed, since later impacts read the cached result.
                            if (confImpact.type == (ushort)ImpactType.Impact480_GuaranteedHit) {
                                dodged = false;
                            }

                            dodgeList[item] = dodged;
                        }

                        // Random-N types read the roll for this position, and every other type
                        // reads the roll for this unit.
                        if (t == SelectTargetType.RANDOM_SELECT_FIVE
                            || t == SelectTargetType.RANDOM_SELECT_Four
                            || t == SelectTargetType.RANDOM_SELECT_Three
                            || t == SelectTargetType.RANDOM_SELECT_Two
                            || t == SelectTargetType.RANDOM_SELECT_N
                            || t == SelectTargetType.RANDOM_SELECT_N_ByImpact
                            || t == SelectTargetType.RANDOM_SELECT_N_ByDEAD) {
                            isHit = hitIndexList[sn];
                        }
                        else {
                            isHit = hitList[item];
                        }

                        // Condition-select and guaranteed-hit impacts always count as hits.
                        if (confImpact.type == (int)ImpactType.CONDITION_SELECT
                            || confImpact.type == (int)ImpactType.Impact241_ConditionSelectSkillNew
                            || confImpact.type == (ushort)ImpactType.Impact480_GuaranteedHit) {
                            isHit = true;
                        }

                        // For a monster's special cast with the add-buff-minion check on, it notes
                        // whether the target has that special minion before the hit.
                        var isBossSoloCheck = false;
                        if (Model.isCheckAddBuffMinion
                            && Mine.isMonster()
                            && !commonAttack
                            && IsSpecialSkill) {
                            isBossSoloCheck = item.GetMinionBySpecialType(BattleMinionSpecialType.AddBuffByMinion) != null;
                        }

                        dodged = dodgeList[item];
                        var isLastTarget = sn == targetCount - 1;
                        // Misses and dodges are both counted. The hurt tasks below count effective
                        // hits as targets minus these.
                        if (!isHit || dodged) {
                            skillNoHit += 1;
                        }

                        // The position passed equals the loop index. The total is the count after
                        // taunt pruning.
                        skillEffectEnemy(item, confSkill, impactant, t, level, oldCountEnemy, selectTargets.Count, dodged, isLastTarget);
                        oldCountEnemy += 1;

                        if (Model.isCheckAddBuffMinion && isBossSoloCheck) {
                            // Marks the case where the hit removed the target's add-buff minion.
                            // On the last impact the target's buffs are refreshed in the
                            // animation.
                            needAddAnimAfterBossSkillEnd = item.GetMinionBySpecialType(BattleMinionSpecialType.AddBuffByMinion) == null;
                        }

                        if (isLastImpact && needAddAnimAfterBossSkillEnd) {
                            if (runImpactsParam.sameTimeShowRefreshBuff == null) {
                                runImpactsParam.sameTimeShowRefreshBuff = new AnimParam4SameTimeShow();
                            }
                            var an = new AnimParam4Buffs();
                            an.Allocate(item, true, true);
                            runImpactsParam.sameTimeShowRefreshBuff.Add(an);
                        }

                        if (runImpactsParam.battleSkillSkillEffectEnemys == null) {
                            runImpactsParam.battleSkillSkillEffectEnemys = new List<BattleSkillSkillEffectEnemyAnimParam>();
                        }

                        // skillEffectEnemy leaves its result in skillEffectEnemyParam, which is
                        // collected here after each target.
                        runImpactsParam.battleSkillSkillEffectEnemys.Add(skillEffectEnemyParam);
                    }

                    var checkExtraSkillSuccess = !commonAttack && IsSpecialSkill && !Mine.isMinion()
                                                               && (oldCount - Mine.getCurEmemyCount()) > 0;
                    // Same single extra-skill rule as in AttackFriend, with the kill measured
                    // across this enemy impact.
                    if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_FRIEND && confImpact.data6 == 2 && !isTriggeredExtraSkillByImpact66) {
                        isTriggeredExtraSkillByImpact66 = true;
                        var skillId = checkExtraSkillSuccess ? confImpact.data4 : confImpact.data3;
                        var extraSkillHurt = ConfSkill.Get(skillId);
                        if (extraSkillHurt != null) {
                            var skill = new BattleSkill(Model, extraSkillHurt, Mine, level, false);
                            if (Mine.isMonster()) {
                                skill.SetTarget(Mine, Model.getAllHeros(), Model.getEnemies(), Mine.isMonster());
                            }
                            else {
                                skill.SetTarget(Mine, Model.getEnemies(), Model.getAllHeros(), Mine.isMonster());
                            }

                            skill.DoEffect(null);
                            if (skill.doEffectParam != null) {
                                runImpactsParam.sameTimeShowSkillHurt.Add(skill.doEffectParam);
                            }
                        }
                    }

                    // 广义上的伤害链接
                    if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
                        // Effective hits are the selected targets minus misses and dodges.
                        // Example: 5 targets with 2 misses count 3.
                        HeroBreakThroughManager.ImmediateHurtCountTask(Model, Mine, confImpact, targetCount - skillNoHit); // 通矢:指定的伤害效果的生效次数
                        HeroBreakThroughManager.ImmediateHurtCountWholeBattleTask(Model, Mine, confImpact, targetCount - skillNoHit); // 玉藻前:指定的伤害效果的生效次数
                    }
                }
            }
        }
    }

    /// <summary>
    /// For impact sns listed in IMPACT_TAKE_EFFECT, allows one use per side across the battle
    /// model. The counter rises on every call, so the first call sees 1 and passes, and any later
    /// call sees 2 or more and is refused. Every other sn passes.
    /// </summary>
    private bool CheckImpactUseLimit(int impactSn) {
        if (GameConstants.IMPACT_TAKE_EFFECT.Contains(impactSn)) {
            if (Mine.isEnemy()) {
                if (Model.impactUseCount4monster.ContainsKey(impactSn)) {
                    Model.impactUseCount4monster[impactSn] += 1;
                }
                else {
                    Model.impactUseCount4monster[impactSn] = 1;
                }

                if (Model.impactUseCount4monster[impactSn] > 1) {
                    HotLog.Info("#impact# impact:{0}触发次数超上限", impactSn);
                    return false;
                }
            }
            else {
                if (Model.impactUseCount4hero.ContainsKey(impactSn)) {
                    Model.impactUseCount4hero[impactSn] += 1;
                }
                else {
                    Model.impactUseCount4hero[impactSn] = 1;
                }

                if (Model.impactUseCount4hero[impactSn] > 1) {
                    HotLog.Info("#impact# impact:{0}触发次数超上限", impactSn);
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Counts uses of an impact type only for types the task maps already hold a key for.
    /// </summary>
    private void TaskImpactUseCount(int impactType) {
        if (Mine.isEnemy()) {
            if (Model.task_impactUseCount4monster.ContainsKey(impactType)) {
                Model.task_impactUseCount4monster[impactType] += 1;
            }
        }
        else {
            if (Model.task_impactUseCount4hero.ContainsKey(impactType)) {
                Model.task_impactUseCount4hero[impactType] += 1;
            }
        }
    }

    /// <summary>
    /// When the enemy impacts include Impact133, records the target count and each target's
    /// friendly minion count before any damage, for Impact133 to compare later.
    /// </summary>
    public void initBattleImpact133(int[] impactEnemy) {
        if (BattleLogicUtils.getImpact133(impactEnemy)) {
            killHumanNum = Targets.Count;
            killMinionNum.Clear();
            for (int i = 0; i < Targets.Count; i++) {
                var t = Targets[i];
                int count = t.getFriendMinionList().Count;
                killMinionNum.Add(t, count);
            }
        }
    }

    /// <summary>
    /// Stores the main hit's recorded damage on a chase instance. The chase's next HURT impact
    /// deals exactly this amount.
    /// </summary>
    public void SetImpact525RecordDamage(int impact525RecordDamage) {
        this.impact525RecordDamage = impact525RecordDamage;
    }

    /// <summary>
    /// Sets rate points subtracted from each damage impact's rate in ImmediateHurtSkill.
    /// </summary>
    public void SetChaseAttackByAtkRateReduce(int chaseAttackByAtkRateReduce) {
        this.chaseAttackByAtkRateReduce = chaseAttackByAtkRateReduce;
    }

    /// <summary>
    /// Stores the main hurt target and the two 534 rates on a chase instance for
    /// TryGetImpact534ChaseAttackRate.
    /// </summary>
    public void SetImpact534RecordData(AbstractBattleUnit selectTarget, int rate1, int rate2) {
        impact534FirstTarget = selectTarget;
        impact534SecondRate1 = rate1;
        impact534SecondRate2 = rate2;
    }

    /// <summary>
    /// Returns the 534 rate for the chase target: the same-target rate when it is the recorded
    /// first target, the other rate otherwise. The record is used once and cleared. Example: rate1
    /// 120 and rate2 200 give 200 for the same target and 120 otherwise. Zero rates return false.
    /// </summary>
    private bool TryGetImpact534ChaseAttackRate(AbstractBattleUnit chaseAttackTarget, out int impact534ChaseAttackRate, out bool impact534SameTarget) {
        impact534ChaseAttackRate = 0;
        impact534SameTarget = false;

        if (chaseAttackTarget == null || impact534FirstTarget == null) {
            return false;
        }
        // A chase built without SetImpact534RecordData keeps -1 rates and gets no override.
        if (impact534SecondRate1 == -1 || impact534SecondRate2 == -1) {
            return false;
        }

        impact534SameTarget = chaseAttackTarget == impact534FirstTarget;
        impact534ChaseAttackRate = impact534SameTarget ? impact534SecondRate2 : impact534SecondRate1;
        impact534FirstTarget = null;
        impact534SecondRate1 = -1;
        impact534SecondRate2 = -1;

        return impact534ChaseAttackRate > 0;
    }

    /// <summary>
    /// Decides whether an enemy impact lands on t. It rolls the base success rate, finds the talent
    /// group and element counter, protect and reflect values, and runs a chain of resist, immunity
    /// and dodge checks that can each force failure and add an animation. On a failed last target
    /// it runs the finish step of the multi-target buff impacts.
    /// </summary>
    private CheckSkillSuccess CheckSkillEffectEnemySuccess(ConfImpact confImpact,
        AbstractBattleUnit t,
        int impactEnemy,
        int targetEnemy,
        int position,
        bool isDodge,
        bool isEnemy,
        bool isLastTarget) {
        // The animation record is kept in a field so skillEffectEnemy can attach it after this
        // call.
        _checkSkillEffectSuccessAnimParam = new CheckSkillEffectSuccessAnimParam();
        var result = _checkSkillEffectSuccessAnimParam;

        ///判断impact属性
        int Talent76GroupType = -1;
        // The element values start at -1 (absent) and are filled below from the target's buffs
        // against the caster's relation.
        bool isProtect = false;
        int elementPCount = -1;
        int elementSkillThornsBuff = -1;
        int elementReflectBuff = -1;
        // The base roll uses the impact's successRate together with the skill, impact, target type
        // and position keys.
        bool isSuccess = BattleLogicUtils.isSuccess(Model, confImpact.successRate, Model.rand, BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY, Mine.getConfId(), Mine.getPosition(), confSkill.sn, impactEnemy, targetEnemy, position,
            Mine.isMonster());

        object anim76 = Impact76.getInstance().Execute(-1, false, t, confImpact, level, Mine, Model, out Talent76GroupType);
        result.sameTimeShow.Add(anim76 as Impact76AnimParam);
        // The three talent sources are tried in order, each only while no group was found (-1).
        // Minions use only the first.
        if (!Mine.isMinion() && Talent76GroupType == -1) {
            object param = Impact76Epm.getInstance().Execute(-1, false, t, confImpact, level, Mine, Model, out Talent76GroupType);
            result.sameTimeShow.Add(param as Impact76EpmAnimParam);
        }

        if (!Mine.isMinion() && Talent76GroupType == -1) {
            object param = Impact76Troop.getInstance().Execute(-1, false, Mine.getRangerDamageAdd(), Mine, t, confImpact, Model, out Talent76GroupType);
            result.sameTimeShow.Add(param as Impact76TroopAnimParam);
        }

        // These values depend on the talent group found above. They are also returned, so
        // ImmediateHurtSkill can apply counters and reflections.
        elementPCount = BattleLogicUtils.getElementCounterNum(t, Mine.getRelation(), Talent76GroupType);
        isProtect = BattleLogicUtils.isElementProtectBuff(t, Mine.getRelation(), Talent76GroupType);
        elementReflectBuff = BattleLogicUtils.getReflectBuffSkill(t, Mine.getRelation(), Talent76GroupType, elementPCount, isProtect, commonAttack);
        elementSkillThornsBuff = BattleLogicUtils.GetSkillThorns(t, Mine.getRelation(), Talent76GroupType, elementPCount, isProtect, commonAttack);

        //判断是否抵抗impact
        object anim95 = Impact95.getInstance().Execute(elementReflectBuff, elementPCount, isProtect,
            Talent76GroupType, t, confImpact,
            out var isResist95,
            Model);
        // Impact95 runs even after the base roll failed, so its resist animation shows when it
        // applies.
        if (isResist95) {
            result.sameTimeShow.Add(anim95 as Impact95AnimParam);
            isSuccess = false;
        }

        // Impact99 runs only while still successful. Its flag replaces isSuccess directly.
        if (isSuccess) {
            var impact99 = Impact99.getInstance().Execute(elementReflectBuff, elementPCount, isProtect,
                Talent76GroupType, t, confImpact, out var result99);
            isSuccess = !result99;
            Impact99AnimParam imp99Param = impact99 as Impact99AnimParam;
            if (imp99Param != null) {
                result.sameTimeShow.Add(imp99Param);
            }
        }

        object animated375 = Impact375_ImmuneBleeding.getInstance().Execute(elementReflectBuff, elementPCount, isProtect,
            t, confImpact,
            out var result375);
        // Impact375, Impact71, Impact74 and Impact77 run even after an earlier failure, and each
        // one that fires forces failure and adds its animation.
        if (result375) {
            result.sameTimeShow.Add(animated375 as Impact375AnimParam);
            isSuccess = false;
        }

        // Impact71 applies only to skills.
        if (!commonAttack) {
            object param71 = Impact71.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model, out var result71);
            if (result71) {
                result.sameTimeShow.Add(param71 as Impact71AnimParam);
                isSuccess = false;
            }
        }

        object anim74 = Impact74.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model, out var result74);
        if (result74) {
            result.sameTimeShow.Add(anim74 as Impact74AnimParam);
            isSuccess = false;
        }

        // Impact77 applies to skill damage impacts, and guaranteed-hit impacts ignore it.
        if (!commonAttack && GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
            var anim77 = Impact77.getInstance().Execute(elementPCount, isProtect, t, confImpact, level,
                Mine, Model, out var result77);
            if (confImpact.type == (ushort)ImpactType.Impact480_GuaranteedHit) {
                result77 = false;
            }

            if (result77) {
                result.sameTimeShow.Add(anim77 as Impact77AnimParam);
                isSuccess = false;
            }
        }

        // A cached dodge always fails the impact. The dodge animation and the dodge-buff reaction
        // are produced only the first time for each unit.
        if (isDodge) {
            isSuccess = false;
            if (!dodgeActionList.ContainsKey(t)) {
                var buff = BattleLogicUtils.getDodgeBuff(t);
                if (buff != null) {
                    var conf = buff.getConf();
                    // The dodge buff's data1 chooses the reaction: 1 summons through Impact49, 2
                    // hurts the attacker by data2, 3 sets the target's power to a percentage of
                    // max, and 4 triggers the skill named by data2.
                    if (conf != null && conf.data1 == 1) {
                        object param = Impact49.getInstance().Execute(t, buff.getConf(), buff.getLevel(), t, true, Model);
                        result.sameTimeShow.Add(param as BaseBattleImpactAnimParam);
                    }
                    else if (conf != null && conf.data1 == 2 && conf.type == (int)ImpactType.DODGE_BUFF) {
                        HurtParam hurtParam = new HurtParam {
                            damage = conf.data2,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = !commonAttack    // 特殊攻击
                        };
                        Mine.Hurt(hurtParam);
                        result.hurtDataAnim4Impact67 = new HurtDataAnimParam() {
                            damage = hurtParam.playAnimDamage,
                            playDamage = hurtParam.realDamage,
                            confImpact = conf,
                            hurtTarget = BattleUnitSnapshot.Allocate(Mine),
                            BattleUnitHurtAnimParam = Mine.MBattleUnitHurtAnimParam
                        };
                    }
                    else if (conf != null && conf.data1 == 3 && conf.type == (int)ImpactType.DODGE_BUFF) {
                        // Example: data2 30 with a max power of 200 sets power to 60.
                        if (t.getMaxPower() > 0 && conf.data2 > 0) {
                            var power = (int)(conf.data2 * t.getMaxPower() / 100f);
                            var anim = ImpactSetPower.getInstance().Execute(t, power, Model, conf);
                            if (anim != null) {
                                result.sameTimeShow.Add(anim);
                            }
                        }
                    }
                    else if (conf != null && conf.data1 == 4 && conf.type == (int)ImpactType.DODGE_BUFF) {
                        var anim = ImpactSkillTrigger.getInstance().Execute(t, null, Model, conf.data2);
                        if (anim != null) {
                            result.sameTimeShow.Add(anim);
                        }
                    }
                }

                AnimParam4Dodge dodgeParam = new AnimParam4Dodge();
                dodgeParam.target = BattleUnitPos.Allocate(t);
                result.sameTimeShow.Add(dodgeParam);
                dodgeActionList[t] = true;
            }

            // The dodger gains power on every dodged impact, not only the first.
            BattleLogicUtils.AddPowerWhenDodge(t, commonAttack, Model);
            if (BattleLogicUtils.MAddPowerWhenDodgeAnimParam != null) {
                result.sameTimeShow.Add(BattleLogicUtils.MAddPowerWhenDodgeAnimParam);
            }
        }

        // Damage impacts from skills meet two more dodge layers while still successful.
        // Guaranteed-hit impacts skip the first one.
        if (!commonAttack & isSuccess && GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
            bool dodged = BattleLogicUtils.isDodgedNewNew(Model, t, Mine, confSkill.sn);
            if (confImpact.type == (ushort)ImpactType.Impact480_GuaranteedHit) {
                dodged = false;
            }

            if (dodged) {
                isSuccess = false;
                BattleLogicUtils.AddPowerWhenDodge(t, false, Model);
                if (BattleLogicUtils.MAddPowerWhenDodgeAnimParam != null) {
                    result.sameTimeShow.Add(BattleLogicUtils.MAddPowerWhenDodgeAnimParam);
                }

                AnimParam4Dodge dodgeParam = new AnimParam4Dodge();
                dodgeParam.target = BattleUnitPos.Allocate(t);
                result.sameTimeShow.Add(dodgeParam);
            }

            // A hit-countable dodge also fails the impact and adds both of its animations without
            // null checks.
            if (isSuccess && BattleLogicUtils.DodgeSkillHitCountable(t, confImpact)) {
                isSuccess = false;
                BattleLogicUtils.AddPowerWhenDodge(t, false, Model);
                result.sameTimeShow.Add(BattleLogicUtils.MDodgeSkillHitCountableAnimParam);
                result.sameTimeShow.Add(BattleLogicUtils.MAddPowerWhenDodgeAnimParam);
            }
        }

        // Minion attackers also face the Impact109 resist.
        if (isSuccess && Mine.isMinion()) {
            object param109 = Impact109.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, level, Model, out var result109AddMinion);
            if (result109AddMinion) {
                if (param109 != null) {
                    result.sameTimeShow.Add(param109 as Impact109AnimParam);
                }

                isSuccess = false;
            }
        }

        // The remaining checks run only while still successful, so at most one of them fires.
        if (isSuccess) {
            // 处理施加buff逻辑
            object param87 = Impact87.getInstance().Execute(elementPCount, isProtect,
                t, confImpact, Model, out var result87);
            if (result87) {
                result.sameTimeShow.Add(param87 as Impact87AnimParam);
                isSuccess = false;
            }
        }

        if (isSuccess) {
            var anim488 = Impact488_AddPowerResistance.getInstance().Execute(elementPCount, isProtect, t, confImpact, Model, out var isExecute488);
            if (isExecute488) {
                if (anim488 != null) {
                    result.sameTimeShow.Add(anim488);
                }

                isSuccess = false;
            }
        }

        if (isSuccess) {
            var anim452 = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t, Model, confImpact, out var isExecute452);
            if (isExecute452) {
                if (anim452 != null) {
                    result.sameTimeShow.Add(anim452);
                }

                isSuccess = false;
            }
        }

        if (isSuccess) {
            var anim101AddBuff = Impact101.GetInstance().Execute(elementReflectBuff, elementPCount,
                isProtect,
                Talent76GroupType,
                t, confImpact,
                level, Mine, Model, out var anim101Result);
            if (anim101Result) {
                result.sameTimeShow.Add(anim101AddBuff);
                isSuccess = false;
            }
        }

        if (!commonAttack & isSuccess) {
            var anim71epm = Impact71Epm.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model, out var anim71epmResult);
            if (anim71epmResult) {
                result.sameTimeShow.Add(anim71epm);
                isSuccess = false;
            }
        }

        if (isSuccess) {
            object anim74epm = Impact74Epm.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model, out var anim74epmResult);
            if (anim74epmResult) {
                result.sameTimeShow.Add(anim74epm as Impact74EpmAnimParam);
                isSuccess = false;
            }
        }

        // The last dodge layer, Impact77Epm, applies only to skill damage and gives the dodger
        // power.
        if (!commonAttack & isSuccess && GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
            var anim77Epm = Impact77Epm.getInstance().Execute(elementPCount, isProtect, t, Model, out var anim77EpmResult);
            if (confImpact.type == (ushort)ImpactType.Impact480_GuaranteedHit) {
                anim77EpmResult = false;
            }

            if (anim77EpmResult) {
                BattleLogicUtils.AddPowerWhenDodge(t, false, Model);
                if (BattleLogicUtils.MAddPowerWhenDodgeAnimParam != null) {
                    result.sameTimeShow.Add(BattleLogicUtils.MAddPowerWhenDodgeAnimParam);
                }

                result.sameTimeShow.Add(anim77Epm as Impact77EpmAnimParam);
                isSuccess = false;
            }
        }

        // Targets in ghost-skill state never take effects.
        if (isSuccess && t.getIsGhostSkillLogic()) {
            isSuccess = false;
        }
        
        if (isSuccess == false) {
            // GET_TARGET_BUFFS and Impact532 still need their finish step when the final target
            // fails, so the collected result is applied.
            if (confImpact.type == (ushort)ImpactType.GET_TARGET_BUFFS && isLastTarget) {
                var anim97 = Impact97.getInstance().LastExecute(Mine, elementReflectBuff, elementPCount,
                    isProtect, t,
                    confImpact, isLastTarget, Model
                );
                if (anim97 != null) {
                    _checkSkillEffectSuccessAnimParam.sameTimeShow.Add(anim97 as Impact97AnimParam);
                }
            }

            if (confImpact.type == (ushort)ImpactType.Impact532_TransferDebuffWithSelectTarget && isLastTarget) {
                var anim = Impact532_TransferDebuffWithSelectTarget.getInstance().ExecuteLast(Mine);
                if (anim != null) {
                    _checkSkillEffectSuccessAnimParam.sameTimeShow.Add(anim);
                }
            }
        }

        // Target, caster, impact and side are recorded for the animation whether or not the impact
        // landed.
        result.Target = BattleUnitPos.Allocate(t);
        result.MineSnapshot = BattleUnitPos.Allocate(Mine);
        result.ConfImpact = confImpact;
        result.IsEnemy = isEnemy;

        return new CheckSkillSuccess {
            IsSuccess = isSuccess,
            Talent76GroupType = Talent76GroupType,
            IsProtect = isProtect,
            ElementPCount = elementPCount,
            ElementSkillThornsBuff = elementSkillThornsBuff,
            ElementReflectBuff = elementReflectBuff,
        };
    }

    /// <summary>
    /// Friend-side version of the success check. It runs a shorter chain (Impact95, Impact99,
    /// Impact87, Impact452, Impact101 and Impact375) with element and talent values passed as
    /// absent, and returns only the success flag.
    /// </summary>
    private CheckSkillSuccess CheckSkillEffectFriendSuccess(ConfImpact confImpact,
        AbstractBattleUnit t,
        int impactFriend,
        int targetFriend,
        int position,
        bool isEnemy) {
        _checkSkillEffectSuccessAnimParam = new CheckSkillEffectSuccessAnimParam();
        var result = _checkSkillEffectSuccessAnimParam;

        var isSuccess = BattleLogicUtils.isSuccess(Model, confImpact.successRate, Model.rand, BattleRandomType.IS_SUCCESS_SKILL_EFFECT_FRIEND, Mine.getConfId(), Mine.getPosition(), confSkill.sn,
            impactFriend, targetFriend, position,
            Mine.isMonster());

        // Element arguments are -1 and false, because friend effects carry no element counter or
        // reflection.
        object anim95 = Impact95.getInstance().Execute(-1, -1, false, -1, t, confImpact, out var isResist95, Model);
        if (isResist95) {
            result.sameTimeShow.Add(anim95 as Impact95AnimParam);
            isSuccess = false;
        }

        if (isSuccess) {
            var anim99 = Impact99.getInstance().Execute(-1, -1, false, -1, t, confImpact, out var isResult99);
            isSuccess = !isResult99;
            Impact99AnimParam imp99Param = anim99 as Impact99AnimParam;
            if (imp99Param != null) {
                result.sameTimeShow.Add(imp99Param);
            }
        }

        if (isSuccess) {
            object anim87 = Impact87.getInstance().Execute(-1, false, t, confImpact, Model, out var result87);
            if (result87) {
                result.sameTimeShow.Add(anim87 as Impact87AnimParam);
                isSuccess = false;
            }
        }

        if (isSuccess) {
            object anim452 = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t, Model, confImpact, out var result452);
            if (result452) {
                if (anim452 != null) {
                    result.sameTimeShow.Add(anim452);
                }

                isSuccess = false;
            }
        }

        if (isSuccess) {
            var anim101AddBuff = Impact101.GetInstance().Execute(-1, -1, false, -1,
                t, confImpact,
                level, Mine, Model, out var anim101Result);
            if (anim101Result) {
                result.sameTimeShow.Add(anim101AddBuff);
                isSuccess = false;
            }
        }

        // Impact375 runs even after an earlier failure, as on the enemy side.
        object anim375 = Impact375_ImmuneBleeding.getInstance().Execute(-1, -1, false, t, confImpact, out var result375);
        if (result375) {
            result.sameTimeShow.Add(anim375 as Impact375AnimParam);
            isSuccess = false;
        }

        result.Target = BattleUnitPos.Allocate(t);
        result.MineSnapshot = BattleUnitPos.Allocate(Mine);
        result.ConfImpact = confImpact;
        result.IsEnemy = isEnemy;

        return new CheckSkillSuccess {
            IsSuccess = isSuccess,
        };
    }

    /// <summary>
    /// Builds the bullet animation for an impact. It returns null when there is no impact or it has
    /// no bullet ids. For chained hit types each later position is delayed by a fixed step, and the
    /// last position adds extra cast time.
    /// </summary>
    private BulletAnimParam GetBulletAnimParam(ConfImpact confImpact, SelectTargetType targetEnemy, int position, int totalHurtCount) {
        if (confImpact == null) {
            return null;
        }

        if (confImpact.bulletID.Length == 0) {
            return null;
        }

        var bulletAnimParam = new BulletAnimParam() { ConfImpact = confImpact };
        // Half-damage target types enter only at position 0, and none of the branches below
        // matches them, so they get no per-position delay.
        if ((targetEnemy != SelectTargetType.SELECT_ENEMY_NEAR_HALF
             && targetEnemy != SelectTargetType.SELECT_ENEMY_ALL_Half)
            || position == 0)
        {
            // RANDOM_HIT spaces later hits by data3. Example: data3 150 at position 2 gives a 300
            // delay.
            if (targetEnemy == SelectTargetType.RANDOM_HIT && position != 0) {
                bulletAnimParam.DelayHitTime = confImpact.data3 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ADDBUFF) {
                // Example: data1 200 with 4 hits, at the last position 3, gives a delay of 600 and
                // an extra time of 1600.
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByMineAddbuff) {
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetHpValue) {
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_HAVE_MINION) {
                // This delay comes from the param's own SkillExtroAddTime, which this method does
                // not set.
                bulletAnimParam.delayHitTime = (bulletAnimParam.SkillExtroAddTime) - 1000;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_OTHER_TARGET) {
                // RANDOM_OTHER_TARGET uses one fixed delay of data1 and extra time data1 + 1000.
                bulletAnimParam.SkillExtroAddTime = confImpact.data1 + 1000;
                bulletAnimParam.delayHitTime = confImpact.data1;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByClearBuffCount) {
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetDemonMinion) {
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
            else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetDebuff) {
                if (position == totalHurtCount - 1) {
                    bulletAnimParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                }

                bulletAnimParam.DelayHitTime = confImpact.data1 * position;
            }
        }

        return bulletAnimParam;
    }

    /// <summary>
    /// Deals one damage impact from Mine to t. It computes the raw damage from the attack type,
    /// impact rate and many modifiers; applies counters, reflections, sharing and diffusion; hurts
    /// the target, or heals it under charm; then runs kill, revive, countdown and task effects. The
    /// result is recorded in an animation node opened at the start and closed at the end.
    /// </summary>
    private void ImmediateHurtSkill(AbstractBattleUnit t,
        ConfImpact confImpact,
        SelectTargetType targetEnemy,
        int impactEnemy,
        int position,
        int talent76GroupType,
        int elementPCount,
        bool isProtect,
        int elementSkillThornsBuff,
        int elementReflectBuff,
        int totalHurtCount) {
        var originImpact = confImpact;
        // Impact276 wraps another impact. data1 names the impact whose numbers are used, while the
        // original is kept for the accumulation multiplier below.
        if (confImpact.type == (int)ImpactType.Impact276) {
            confImpact = ConfImpact.Get(confImpact.data1);
        }
        var immediateHurtSkillAnimParam = new ImmediateHurtSkillAnimParam();
        immediateHurtSkillAnimParam.CommonAttack = commonAttack;
        immediateHurtSkillAnimParam.ConfImpact = confImpact;
        immediateHurtSkillAnimParam.HurtAnimParamList = new List<BattleUnitHurtAnimParam>();

        // Opens a child animation node. The BackParent call at the end closes it, so nested calls
        // such as the Impact259 splash nest their records under this one.
        HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(immediateHurtSkillAnimParam, InFunPos.SetChild);


        if (!commonAttack) {
            // Being hit by a skill may clear resist buffs on the target, and the buff display is
            // refreshed when it does.
            t.BeAttackedBySpecialSkill(out var clearResistBuffCount);
            if (clearResistBuffCount > 0) {
                var param = new AnimParam4Buffs();
                param.Allocate(t, true, false);
                immediateHurtSkillAnimParam.sameTimeShow.Add(param);
            }
        }

        // 半伤
        float fact = 1f;
        // Half-damage types and RANDOM_HIT deal full damage at position 0 and half at every later
        // position. Common attacks are reset to full below.
        switch (targetEnemy) {
            case SelectTargetType.SELECT_ENEMY_NEAR_HALF:
            case SelectTargetType.SELECT_ENEMY_ALL_Half:
            case SelectTargetType.SELECT_ENEMY_ALL_HALF_BLUE:
            case SelectTargetType.SELECT_ENEMY_ALL_HALF_PURPLE: {
                if (position != 0) {
                    fact = 0.5f;
                }

                break;
            }
        }

        if (targetEnemy == SelectTargetType.RANDOM_HIT && position != 0) {
            fact = 0.5f;
        }

        HotLog.Info("#伤害# 半伤判别后fact:{0},目标类型{1}", fact, targetEnemy);

        int powerPercent = BattleLogicUtils.getPowerPercent(t, confImpact);
        int hpPercent = BattleLogicUtils.getHpPercent(Mine, confImpact);
        int hpPercent2 = BattleLogicUtils.getHpPercent2(t, confImpact);
        bool isFireDragonAttack = false;
        int playAnimDamage = 0;
        int receiveDamage = 0;

        // A common attack uses the normal attack formula and also computes the amount the attacker
        // can recover from the hit.
        if (commonAttack) {
            fact = 1f;

            playAnimDamage = BattleLogicUtils.countCommonSkillHurt(Model, Mine, t,
                BattleLogicUtils.getAtk(Mine, false, true, t),
                BattleLogicUtils.getDef(t, false, talent76GroupType, Mine), fact,
                BattleLogicUtils.getElementDef(t, Mine.getRelation(), talent76GroupType),
                Model.getPvpExtraDamage(),
                Mine.getEquipmentAttackDamageValue(), t.getEquipmentAttackDamageValue(),
                Model.rand, BattleRandomType.COMMON_SKILL_HURT_FRIEND,
                Mine.getConfId(),
                Mine.getPosition(), confSkill.sn, impactEnemy,
                targetEnemy, position);

            receiveDamage = BattleLogicUtils.getNormalAttackReceive(Model, Mine, t,
                Model.getPvpExtraDamage(),
                fact, talent76GroupType, Model.rand,
                BattleRandomType.COMMON_SKILL_HURT_FRIEND,
                Mine.getConfId(),
                Mine.getPosition(), confSkill.sn, impactEnemy, targetEnemy, position);

            // A clone common attack doubles both amounts here. The hurt below is then split into
            // two halves, one per hit.
            if (Mine.IsCloneCommonAtk) {
                playAnimDamage *= 2;
                receiveDamage *= 2;
            }
        }
        else if (confImpact.type == (int)ImpactType.DAMAGE_PERCENT) { // 穿刺生命类伤害
            // DAMAGE_PERCENT is computed from the target's current Hp and the impact rate, without
            // the attack formula.
            playAnimDamage = BattleLogicUtils.rateSkillHurt(t.Hp,
                confImpact.rate[level - 1]);
        }
        else {
            // Skill damage starts from the rate at this level. The type branches below adjust or
            // replace it.
            var impactData = confImpact.rate[level - 1];

            if (confImpact.type == (int)ImpactType.HURT) // 百分比特殊伤害
            {
                // 追击和本体是同一个目标
                if (TryGetImpact534ChaseAttackRate(t, out var impact534ChaseAttackRate, out var impact534SameTarget)) {
                    // On a 534 chase the recorded rate replaces the configured one.
                    impactData = impact534ChaseAttackRate;
                    // 消耗属性
                    if (impact534SameTarget) {
                        // Example: a 535 buff with data1 20 and a max power of 150 gives the
                        // caster 30 power when the chase hits the same target.
                        var buff535 = Mine.GetResistBuffWithType((int)ImpactType.Impact535_AddPowerWhenChaseAttackSameTarget);
                        if (buff535 != null) {
                            var power535 = (int)(Mine.getMaxPower() * buff535.conf.data1 / 100f);
                            var anim535 = ImpactSetPower.getInstance().Execute(Mine, power535, Model, buff535.conf);
                            if (anim535 != null) {
                                immediateHurtSkillAnimParam.sameTimeShow.Add(anim535);
                            }
                        }
                    }
                }
            }
            else if (confImpact.type == (int)ImpactType.BEHEAD_KILL) // 能量剥夺
            {
                impactData = BattleLogicUtils.beheadRate(t, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_FRIEND) // 系统攻击
            {
                // The rate scales with the number of dead units on the caster's side.
                impactData = BattleLogicUtils.addAtkWithDeadfriend(DeadFriends.Count, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.CLEAR_BUFF_HURT) // 按照strValue4清除buff数
            {
                // The rate scales with clearBuffNum, which AttackEnemies seeded and Impact88 can
                // raise.
                impactData = BattleLogicUtils.addAtkWithBuffNum(clearBuffNum, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.BEHEAD_KILL_EXTRA) // 抽取能量烙印
            {
                impactData = BattleLogicUtils.beheadRate_extra(t, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_ENEMY) // 按照死亡敌人数目增加伤害
            {
                impactData = BattleLogicUtils.addAtkWithDeadEnemy(Mine.isMonster(), Model, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF_DAMAGE) // 按照buff数量造成追加伤害
            {
                impactData = BattleLogicUtils.addAtkWithBuffNum(clearBuffNum, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact232_Gem_AddDamnage) {
                impactData += Impact232_Gem_AddDamnage.getInstance().Execute(Mine, confImpact, Model);
            }
            else if (confImpact.type == (int)ImpactType.Impact237_MinionAddDamage) {
                impactData += Impact237_MinionAddDamage.getInstance().Execute(t, confImpact, Model);
            }
            else if (confImpact.type == (int)ImpactType.Impact294_AdditionalAttackByEffect) { // 清除负面状态，造成伤害
                // The fixed data1 rate applies only when an earlier impact of this cast cleared
                // buffs. Otherwise the level rate stays.
                if (clearBuffCount > 0) {
                    impactData = confImpact.data1;
                }
            }
            else if (confImpact.type == (int)ImpactType.Impact306_GetSkillRateByEnemyRelation) // 根据与目标关系导致的技能强度增减
            {
                impactData = BattleLogicUtils.getSkillRateByEnemyRelation(Mine, impactData, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact309_HitRandomTargetByHpValue) // 对敌人随机造成伤害
            {
                // Each later position adds data2. Example: base 100, data2 20 at position 3 gives
                // 160. The same rule applies to Impact482 and Impact541.
                impactData += confImpact.data2 * position;
            }
            else if (confImpact.type == (int)ImpactType.Impact482_HitRandomTargetByDemonMinion) // 对敌人随机造成伤害
            {
                impactData += confImpact.data2 * position;
            }
            else if (confImpact.type == (int)ImpactType.Impact541_HitRandomTargetByDebuff) // 对敌人随机造成伤害
            {
                impactData += confImpact.data2 * position;
            }
            else if (confImpact.type == (int)ImpactType.Impact324_DirectDamage) // 根据失去的HP伤害倍率
            {
                impactData += BattleLogicUtils.addAtkWithLoseHp(Mine, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact332_GetSkillDamageByMinionCount) // 追伤，额外伤害，按照友方存活角色数目增伤
            {
                impactData += BattleLogicUtils.addAtkWithMinionCount(Mine, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact347_ClearMinionAddDamage) {
                impactData += BattleLogicUtils.addAtkWithClearMinionCount(confImpact, clearMinionCount);
            }
            else if (confImpact.type == (int)ImpactType.Impact379_IncreaseHurtRateByHpPer) { // 根据当前对象血量百分比提升伤害倍率
                impactData += BattleLogicUtils.IncreaseHurtRateByHpPercent(t, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact391_AddSkillRateByEnemySpeed) {
                impactData += BattleLogicUtils.addSkillRateByEnemySpeed(t, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact400_GetSkillRateByEnemyDebuff) {
                // Example: 4 debuffs with data1 50 give 200, which is capped at a data2 of 150.
                int addDamage = t.getAllDeBuffCount() * confImpact.data1;
                if (addDamage > confImpact.data2) {
                    addDamage = confImpact.data2;
                }
                impactData += addDamage;
            }
            else if (confImpact.type == (int)ImpactType.Impact407_HurtByHeroCount) // 可切换倍率值
            {
                // Impact407 swaps in the rate at the model's skillRateIndex when that index is
                // within the table.
                if (Model.skillRateIndex < confImpact.rate.Length) {
                    impactData = confImpact.rate[Model.skillRateIndex];
                }
            }
            else if (confImpact.type == (int)ImpactType.Impact438_HurtByMinion) // 根据敌方存活魔灵数量增加伤害
            {
                impactData += BattleLogicUtils.addSkillRateByMinionCount(t, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact545_IncreaseHurtRateByOwnHpPer) // 根据己方当前血量值增加伤害
            {
                impactData += BattleLogicUtils.IncreaseHurtRateByHpPercent(Mine, confImpact);
            }
            else if (confImpact.type == (int)ImpactType.Impact547_IncreaseHurtRateByGoodBuffNum) // 自己身上的增益buff数量达到一定值，本排技能伤害值提升倍率
            {
                impactData += BattleLogicUtils.IncreaseHurtRateByGoodBuffNum(Mine, confImpact);
            }

            // CLEAR_BUFF_HURT reads attack with its own flag set to false. Every other type passes
            // true.
            var newClearBuffNum = true;
            if (confImpact.type == (int)ImpactType.CLEAR_BUFF_HURT) {
                newClearBuffNum = false;
            }

            int baseAtk;
            if (Mine.isMinion()) {
                var minion = Mine as BattleMinion;
                if (minion != null && minion.MinionSpecialType == BattleMinionSpecialType.FireDragonMinion) {
                    ///火龙走兄弟的属性
                    isFireDragonAttack = true;
                    // A fire-dragon minion uses its father's attack and is marked for the
                    // Impact355 follow-up after the hit.
                    baseAtk = BattleLogicUtils.getAtk(minion.father, true, newClearBuffNum, t);
                }
                else {
                    ///怪的非ai是走自己的属性
                    baseAtk = BattleLogicUtils.getAtk(Mine, true, newClearBuffNum, t);
                }
            }
            else {
                ///英雄是走自己的属性
                baseAtk = BattleLogicUtils.getAtk(Mine, true, newClearBuffNum, t);
            }

            // Impact104 reports an extra element percentage. A value of -1 forces the damage to 0
            // further down.
            var impact104Anim = Impact104.getInstance().Execute(t, confImpact, out var elementExtraDamagePercent);
            immediateHurtSkillAnimParam.sameTimeShow.Add(impact104Anim);

            int elementExtraDamage = 0;
            // A 525 impact gains one element-extra point against targets whose relation equals
            // data1.
            if (confImpact.type == (int)ImpactType.Impact525_ChaseAttackByTargetHp && t.getRelation() == confImpact.data1) {
                elementExtraDamage = 1;
            }

            // Power and HP percentages are added first, then a target-HP percentage rescales the
            // sum. Example: a rate of 200 with hpPercent2 150 gives 300.
            impactData = impactData + powerPercent + hpPercent;
            if (hpPercent2 > 0) {
                impactData = (int)(impactData * hpPercent2 * 0.01f);
            }

            // A chase-rate reduction lowers the rate but never below 0.
            if (chaseAttackByAtkRateReduce > 0) {
                impactData -= chaseAttackByAtkRateReduce;
                if (impactData < 0) {
                    impactData = 0;
                }
            }

            var minionPercent = BattleLogicUtils.getMinionPercent(Mine, confImpact);
            impactData += minionPercent;
            impactData = Impact197.getInstance().getHurterMarkPercent(Mine, t, impactData, confImpact, Model);
            impactData = BattleLogicUtils.AddDamageByBuff(impactData, t, confImpact, Mine, IsSpecialSkill, clearDebuffCount);
            impactData = BattleLogicUtils.AddSpecialGemDamageRate(impactData, t, confImpact, Mine);
            var martyrPercent = BattleLogicUtils.AddSkillRateByMartyrCount(Mine);
            impactData += martyrPercent;

            // 特殊成长伤害效果
            var param =
                Impact518_GrowthMechanism.getInstance()
                    .ExecuteMechanismType2(Mine, confImpact, position == totalHurtCount - 1, out var growthMechanism,
                        out var growthValue);
            // The growth value is added only when the growth mechanism applies. It is told whether
            // this is the last position.
            if (growthMechanism) {
                impactData += growthValue;
                if (param != null) {
                    immediateHurtSkillAnimParam.sameTimeShow.Add(param);
                }
            }

            talent76GroupType = BattleLogicUtils.getRangerDamage(confImpact, talent76GroupType, Mine, t, Model);
            // Final skill damage from attack, defence, impact num and rate, the half-damage
            // factor, element values, the PvP bonus and equipment values.
            playAnimDamage = BattleLogicUtils.countSkillHurt(Model, Mine, t, baseAtk,
                BattleLogicUtils.getDef(t, true, talent76GroupType, Mine), confImpact.num[level - 1],
                impactData, fact,
                BattleLogicUtils.getElementDef(t, Mine.getRelation(), talent76GroupType),
                elementExtraDamagePercent + BattleLogicUtils.getElementExtraDamage(confImpact.type, t.getRelation()) + elementExtraDamage,
                Model.getPvpExtraDamage(),
                Mine.getEquipmentSkillDamageValue(),
                t.getEquipmentSkillDamageValue(), Model.rand,
                BattleRandomType.SKILL_HURT_TARGET,
                Mine.getConfId(),
                Mine.getPosition(), confSkill.sn, impactEnemy,
                targetEnemy, position, Mine.isMonster());


            playAnimDamage = BattleLogicUtils.AddSpecialGemDamageValue(playAnimDamage, t, confImpact, Mine);
            playAnimDamage = Impact408_TitanSpecialResist.getInstance().Execute(TitanSpecialResistType.None, Model, false, playAnimDamage, Mine, 0, TitanSpecialResistList);

            // Chained hits grow by data2 percent per position, with the multiplier floored at 0.
            // Example: 1000 at position 2 with data2 25 gives 1500.
            if (confImpact.type == (int)ImpactType.HIT_RANDOM_ADDBUFF) {
                playAnimDamage *= System.Math.Max((100 + position * confImpact.data2), 0);
                playAnimDamage /= 100;
                if (position > 0) {
                    consecutiveHitCount++;
                }
            }

            // Layer-add damage replaces the computed value with a dot-like amount that uses the
            // extra parameter given at construction.
            if (confImpact.type == (int)ImpactType.SKILL_HURT_LAYER_ADD) {
                playAnimDamage =
                    BattleLogicUtils.getDamageDotLike(t, Mine, confImpact, level, extraParam);
            }

            if (originImpact.type == (int)ImpactType.Impact276) {
                // The original Impact276 multiplies the damage by 1 plus its accumulated fraction.
                playAnimDamage = (int)(playAnimDamage * (1 + Impact276_AccumulateHurt.Execute(Mine, originImpact)));
            }

            if (confImpact.type == (int)ImpactType.Impact339_TrueDamage) {
                // True damage ignores the formula and uses the impact's num at this level.
                playAnimDamage = confImpact.num[level - 1];
            }

            var buff203 = Mine.GetResistBuff(203);
            // While the caster's special casts stay within data1, a 203 buff adds data2 percent,
            // rounded up. Example: 1000 with data2 15 adds 150.
            if (buff203 != null && IsSpecialSkill && Mine.SpecialSkillCastCount <= buff203.getConf().data1) {
                playAnimDamage += (int)(Math.Ceiling(playAnimDamage * buff203.getConf().data2 / 100f));
                var conf = buff203.getConf();
                if (conf.hitEffect.Length != 0) {
                    var normalSkillEffect = new NormalSkillEffect {
                        t = BattleUnitSnapshot.Allocate(Mine),
                        effectId = conf.hitEffect[0],
                        delayTime = conf.delayEffect2,
                        startHuman = BattleUnitSnapshot.Allocate(Mine)
                    };
                    Mine.PassiveSkillSnapshot.normalSkillEffects.Add(normalSkillEffect);
                }
            }

            var buff205 = t.GetResistBuff(205);
            // A 205 buff on the target adds damage the same way while the target's special-skill
            // hit count stays within data1.
            if (buff205 != null && IsSpecialSkill && t.SpecialSkillAttackedCount <= buff205.getConf().data1) {
                playAnimDamage += (int)(Math.Ceiling(playAnimDamage * (buff205.getConf().data2 / 100f)));
                var conf = buff205.getConf();
                if (conf.hitEffect.Length != 0) {
                    var normalSkillEffect = new NormalSkillEffect {
                        t = BattleUnitSnapshot.Allocate(t),
                        effectId = conf.hitEffect[0],
                        delayTime = conf.delayEffect2,
                        startHuman = BattleUnitSnapshot.Allocate(t)
                    };
                    t.PassiveSkillSnapshot.normalSkillEffects.Add(normalSkillEffect);
                }
            }

            // An element result of -1 from Impact104 cancels the damage completely.
            if (elementExtraDamagePercent == -1) {
                playAnimDamage = 0;
            }

            var buff367 = t.getBuffWithType((int)ImpactType.Impact367_Damage, 0, false);
            if (buff367 != null) {
                var anim367 = Impact367_Damage.getInstance().Execute(Mine, t, baseAtk, buff367.getConf());
                if (anim367 != null) {
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim367);
                }
            }

            // The first friend with a skill-damage task entry is checked, and the loop stops at
            // that entry whether or not it completes.
            if (Model.getBattleType() == BattleType.STAGE_LEVEL && !commonAttack && !Mine.isMinion()) {
                List<AbstractBattleUnit> friends = Mine.getFriends();
                for (int i = 0; i < friends.Count; i++) {
                    var friend = friends[i];
                    if (Model.task_SkillDamage.ContainsKey(friend.getConfId())) {
                        var taskValue = Model.task_SkillDamage[friend.getConfId()];
                        if (taskValue.IsSuccess || playAnimDamage < taskValue.NeedDamage) {
                            break;
                        }

                        taskValue.FinishTimes += 1;
                        taskValue.IsSuccess = true;
                        Model.task_SkillDamage[friend.getConfId()] = taskValue;
                        break;
                    }
                }
            }
        }

        // Impact78 may add a percentage. Example: 1000 with a percent of 20 gives 1200.
        var anim78 = Impact78.getInstance().Execute(-1, false, t, null, 1, Mine, Model, out var percent);
        immediateHurtSkillAnimParam.sameTimeShow.Add(anim78 as Impact78AnimParam);
        if (percent > 0) {
            playAnimDamage = (100 + percent) * playAnimDamage / 100;
        }

        if (!commonAttack) {
            string iconPath = "";
            // Impact427 may change the damage through the ref argument and reports whether to show
            // a buff icon.
            var isShowBuffIcon = Impact427.getInstance().Execute(Mine, t, Model, IsSpecialSkill, ref playAnimDamage, ref iconPath);
            if (isShowBuffIcon) {
                immediateHurtSkillAnimParam.isShowBuffImgUseSubImpact = isShowBuffIcon;
                immediateHurtSkillAnimParam.subImpactBuffIcon = iconPath;
            }
        }

        if (!commonAttack) {
            playAnimDamage = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(Mine, playAnimDamage, out var progressResult);
        }

        if (!commonAttack) {
            // A caster's 465 buff with data2 0 raises damage by data1 percent and is shown later
            // by DoEffect. A target's 465 buff with data2 1 lowers it. Example: 1000 with data1 20
            // gives 1200 or 800.
            var buff465 = Mine.GetResistBuff(465);
            if (buff465 != null) {
                var buff465Conf = buff465.getConf();
                if (buff465Conf.data2 == 0) {
                    playAnimDamage = (int)(playAnimDamage * (100 + buff465Conf.data1) / 100f);
                    confImpact465 = buff465Conf;
                }
            }

            var buff465Target = t.GetResistBuff(465);
            if (buff465Target != null) {
                var buff465Conf = buff465Target.getConf();
                if (buff465Conf.data2 == 1) {
                    playAnimDamage = (int)(playAnimDamage * (100 - buff465Conf.data1) / 100f);
                    confImpact465 = buff465Conf;
                    var anim = new AnimParam4HurtEffect {
                        target = BattleUnitPos.Allocate(t),
                        confImpact = confImpact465,
                    };
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                    confImpact465 = null;
                }
            }
        }

        if (!commonAttack) {
            var buff471 = Impact471_CurseOfDragon.getInstance().Execute(t, Model, ref playAnimDamage, out var curseBuffIcon);
            if (buff471 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(buff471);
            }

            // The curse icon is shown whenever Impact471 returned a non-empty path.
            if (curseBuffIcon != string.Empty) {
                immediateHurtSkillAnimParam.isShowCurseOfDragonBuffIcon = true;
                immediateHurtSkillAnimParam.curseOfDragonBuffIcon = curseBuffIcon;
            }
        }

        if (!commonAttack) {
            var buff436 = Impact436_RedDot.getInstance().Execute2(t, Mine);
            if (buff436 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(buff436);
            }
        }

        if (commonAttack) {
            var outCumbo = Impact518_GrowthMechanism.getInstance().ExecuteView(Mine, Impact518_GrowthType.MaxCombo);
            if (outCumbo != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(outCumbo);
            }
            
            var inCumbo = Impact518_GrowthMechanism.getInstance().ExecuteView(Mine, Impact518_GrowthType.AddCombo);
            if (inCumbo != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(inCumbo);
            }
        }
        
        // A chase with recorded 525 damage deals exactly that amount on its HURT impact, and the
        // record is then cleared so it applies once.
        if (confImpact.type == (int)ImpactType.HURT && impact525RecordDamage > 0) {
            playAnimDamage = impact525RecordDamage;
            impact525RecordDamage = -1;
        }

        if (!commonAttack && confImpact.type == (int)ImpactType.Impact423) {
            var buff423 = Impact17.getInstance().ExecuteExpend1(t, Model);
            if (buff423 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(buff423);
            }
        }

        int counterNum = 0, realCounterNum = 0;
        // Thorns send a percentage of the damage back to the caster without reducing the damage
        // the target takes.
        int elementThornsBuffDamage = BattleLogicUtils.GetSkillThornsBuff_Damage(t, talent76GroupType, elementPCount, isProtect, elementSkillThornsBuff);
        if (elementThornsBuffDamage > -1) {
            counterNum = (int)Math.Floor(playAnimDamage * elementThornsBuffDamage / 100f);
            HurtParam param = new HurtParam {
                damage = counterNum,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = !commonAttack
            };
            Mine.Hurt(param);
            immediateHurtSkillAnimParam.HurtAnimParamList.Add(Mine.MBattleUnitHurtAnimParam);
        }

        // An element reflect buff returns a percentage of the damage to the caster and cancels the
        // hit. It also clears the element counter and reflect values, so the next two blocks are
        // skipped.
        int elementReflectBuffDamage = BattleLogicUtils.getReflectBuffSkillDamage(t, talent76GroupType, elementPCount, isProtect, elementReflectBuff);
        if (elementReflectBuffDamage > -1) {
            counterNum = (int)Math.Floor(playAnimDamage * elementReflectBuffDamage / 100f);
            HurtParam param = new HurtParam {
                damage = counterNum,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = !commonAttack
            };
            Mine.Hurt(param);

            realCounterNum = param.realDamage;
            counterNum = param.playAnimDamage;
            playAnimDamage = 0;
            elementPCount = -1;
            elementReflectBuff = -1;
            
            immediateHurtSkillAnimParam.HurtAnimParamList.Add(Mine.MBattleUnitHurtAnimParam);
        }

        // An element counter hurts the caster by a percentage of the damage, capped at the
        // target's Hp, and cancels the hit. Example: 1500 damage against 1000 Hp at 20 sends 200
        // back.
        if (elementPCount > -1) {
            counterNum = (int)(Math.Floor(Math.Min(playAnimDamage, t.Hp) * elementPCount / 100f));
            HurtParam param = new HurtParam {
                damage = counterNum,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = !commonAttack
            };
            Mine.Hurt(param);

            realCounterNum = param.realDamage;
            counterNum = param.playAnimDamage;
            playAnimDamage = 0;
            immediateHurtSkillAnimParam.HurtAnimParamList.Add(Mine.MBattleUnitHurtAnimParam);
        }

        // A reflect buff does the same. The newer rule leaves out the cap at the target's Hp.
        if (elementReflectBuff > -1) {
            if (BattleLogicUtils.getReflectBuffSkill_New(t, Mine.getRelation())) {
                counterNum = (int)Math.Floor(playAnimDamage * elementReflectBuff / 100f);
            }
            else {
                counterNum = (int)Math.Floor(Math.Min(playAnimDamage, t.Hp) * elementReflectBuff / 100f);
            }

            HurtParam param = new HurtParam {
                damage = counterNum,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = !commonAttack
            };
            Mine.Hurt(param);

            realCounterNum = param.realDamage;
            counterNum = param.playAnimDamage;
            playAnimDamage = 0;
            immediateHurtSkillAnimParam.HurtAnimParamList.Add(Mine.MBattleUnitHurtAnimParam);
            
            // A monster killed by a hero's reflect buff on a stage level completes the impact task
            // of the buff's owner and of other heroes with the same task type.
            if (Model.getBattleType() == BattleType.STAGE_LEVEL && !commonAttack && Mine.Hp <= 0 && Mine.isMonster()) {
                var getBuff123 = t.getBuffWithType((int)ImpactType.REFLECT_BUFF_SKILL_NEW, 0, false);
                var startHuman123 = getBuff123?.startHuman;
                if (getBuff123 != null && startHuman123 != null && Model.task_recordImpactSuccess4HeroDic.TryGetValue(startHuman123.heroId, out var casterTaskRecord) && !casterTaskRecord.IsSuccess) {
                    if (casterTaskRecord.heroConfId == startHuman123.getConfId() || casterTaskRecord.heroConfId2 == startHuman123.getConfId()) {
                        if (casterTaskRecord.impactType == getBuff123.getType()) {
                            casterTaskRecord.IsSuccess = true;
                            Model.task_recordImpactSuccess4HeroDic[startHuman123.heroId] = casterTaskRecord;
                            var allHeros = Model.getAllHeros();
                            for (int i = 0; i < allHeros.Count; i++) {
                                var hero = allHeros[i];
                                if (hero != startHuman123 && Model.task_recordImpactSuccess4HeroDic.TryGetValue(hero.heroId, out var heroTaskRecord) && !heroTaskRecord.IsSuccess) {
                                    if (heroTaskRecord.heroConfId == hero.getConfId() || heroTaskRecord.heroConfId2 == hero.getConfId()) {
                                        if (heroTaskRecord.impactType == getBuff123.getType()) {
                                            heroTaskRecord.IsSuccess = true;
                                            Model.task_recordImpactSuccess4HeroDic[hero.heroId] = heroTaskRecord;
                                        }
                                    }

                                }

                            }

                        }

                    }

                }

            }


        }

        // An element protect cancels the damage after the counters have been computed from it.
        if (isProtect) {
            playAnimDamage = 0;
        }

        // The lifesteal amount is computed from the damage as it stands at this point and is
        // queued for DAMAGE_RECEIVE.
        if (damageReceiveImpact != null) {
            int damageRecive = BattleLogicUtils.getDamageRecive(playAnimDamage, damageReceiveImpact, level);
            if (damageRecive > 0) {
                damageList.Add(damageRecive);
            }
        }

        var isHypnotistAttack = BattleLogicUtils.IsHypnotist(Mine);
        bool shareBuff = BattleLogicUtils.hasShareBuff(t, talent76GroupType);
        if (shareBuff) {
            HotLog.Info("#伤害# 目标身上有impact13分摊伤害处理");
            List<AbstractBattleUnit> list = null;
            if (t.isMonster()) {
                list = Model.getAliveEnemiesHuman();
            }
            else {
                list = Model.getAliveHerosHuman();
            }

            List<AbstractBattleUnit> haveShareBuffUnits = BattleLogicUtils.getHumanHaveShareBuff(list, talent76GroupType);
            if (haveShareBuffUnits.Count != 0) {
                HotLog.Info("#伤害# 分摊伤害处理,分摊前伤害值:{0}", playAnimDamage);
                // Shared damage is split evenly with integer division. Example: 900 among 3 units
                // gives 300 each. The target takes its part through the main hurt below, and the
                // others take theirs here.
                playAnimDamage /= haveShareBuffUnits.Count;
                int sharedDamage = playAnimDamage;
                HotLog.Info("#伤害# 分摊伤害处理,分摊后伤害值:{0},一共{1}个人分摊", playAnimDamage, haveShareBuffUnits.Count);
                var isMinionAttack = Mine.isMinion();
                int nextShareRealDamage;
                for (int i = 0; i < haveShareBuffUnits.Count; i++) {
                    AbstractBattleUnit nextShareUnit = haveShareBuffUnits[i];
                    if (nextShareUnit != t) {
                        HurtParam param = new HurtParam {
                            damage = playAnimDamage,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = !commonAttack,    // 特殊攻击
                            isMinionAttack = isMinionAttack,   // 怪攻击
                            isHypnotistAttack = isHypnotistAttack && !commonAttack  // 催眠术师特殊攻击
                        };
                        nextShareUnit.Hurt(param);
                        nextShareRealDamage = param.realDamage;
                        playAnimDamage = sharedDamage;
                        immediateHurtSkillAnimParam.HurtAnimParamList.Add(nextShareUnit.MBattleUnitHurtAnimParam);
                        immediateHurtSkillAnimParam.shareBuff = shareBuff;
                        if (immediateHurtSkillAnimParam.SharedDamages == null) {
                            immediateHurtSkillAnimParam.SharedDamages = new List<int>();
                            immediateHurtSkillAnimParam.SharedDamageUnits = new List<BattleUnitPos>();
                        }

                        immediateHurtSkillAnimParam.SharedDamages.Add(nextShareRealDamage);
                        immediateHurtSkillAnimParam.SharedDamageUnits.Add(BattleUnitPos.Allocate(nextShareUnit));
                    }
                }
            }
        }
        /////////处理扩散BUFF
        var impact473 = t.getBuffWithType((int)ImpactType.Impact473_HurtDiffusion, 0, false);
        // Diffusion hurts each living neighbour by data1 percent of the damage after sharing.
        // Example: 800 at 25 gives 200. Impact423 with data6 1 passes the full amount.
        if (impact473 != null) {
            var diffusionDebuf = impact473.getConf();
            if (diffusionDebuf != null) {
                var aroundUnits = t.getNearTarget(false);
                if (aroundUnits != null && aroundUnits.Count > 0) {
                    var isMinionAttack = Mine.isMinion();
                    for (int n = 0; n < aroundUnits.Count; n++) {
                        var aroundUnit = aroundUnits[n];
                        if (aroundUnit.Hp > 0 && !aroundUnit.isDead()) {
                            var currentRate = diffusionDebuf.data1;
                            var diffusionHurt = (int)(playAnimDamage * currentRate / 100f);
                            if (confImpact.type == (int)ImpactType.Impact423 && diffusionDebuf.data6 == 1) {
                                diffusionHurt = playAnimDamage;
                            }

                            HurtParam param = new HurtParam() {
                                damage = diffusionHurt,
                                realDamage = 0,
                                playAnimDamage = 0,
                                isSpecialSkill = !commonAttack,    // 特殊攻击
                                isMinionAttack = isMinionAttack,   // 怪攻击
                                isHypnotistAttack = isHypnotistAttack && !commonAttack  // 催眠术师特殊攻击
                            };
                            aroundUnit.Hurt(param);
                            var diffusionRealHurt = param.realDamage;
                            var diffusionHurtToAnim = param.playAnimDamage;
                            immediateHurtSkillAnimParam.HurtAnimParamList.Add(aroundUnit.MBattleUnitHurtAnimParam);
                            immediateHurtSkillAnimParam.diffusionBuff = diffusionDebuf;
                            if (immediateHurtSkillAnimParam.DiffusionDamages == null) {
                                immediateHurtSkillAnimParam.DiffusionDamages = new List<int>();
                                immediateHurtSkillAnimParam.DiffusionPlayAnimDamages = new List<int>();
                                immediateHurtSkillAnimParam.DiffusionDamageUnits = new List<BattleUnitSnapshot>();
                            }

                            immediateHurtSkillAnimParam.DiffusionDamages.Add(diffusionRealHurt);
                            immediateHurtSkillAnimParam.DiffusionPlayAnimDamages.Add(diffusionHurtToAnim);
                            immediateHurtSkillAnimParam.DiffusionDamageUnits.Add(BattleUnitSnapshot.Allocate(aroundUnit));
                        }
                    }
                }
            }
        }


        // Only common attacks set receiveDamage, so only they recover the attacker, and only when
        // the hit deals damage.
        if (playAnimDamage > 0 && receiveDamage > 0) {
            Mine.Recover(receiveDamage, RecoverType.RecoverSkill);
            immediateHurtSkillAnimParam.BattleUnitRecoverAnimParam.Add(Mine.MBattleUnitRecoverAnimParam);
        }

        var reboundHurtRate = BattleLogicUtils.getReboundHurt(t, talent76GroupType);
        int reboundHurt = 0, realReboundHurt = 0;
        var isManaBuffAdd = false;
        // When the target's own rebound rate is zero, the newer rebound rule supplies a
        // percentage, which is divided by 100.
        if (Math.Abs(reboundHurtRate) < 0.0001f) {
            reboundHurtRate = BattleLogicUtils.isBeboundNew(Model, t) / 100f;
        }

        // 反伤
        if (reboundHurtRate > 0f) {
            // Rebound is a fraction of the damage, capped at the target's Hp. Example: 1200 damage
            // against 800 Hp at 0.25 gives 200.
            reboundHurt = (int)(Math.Min(playAnimDamage, t.Hp) * reboundHurtRate);
            // Without a lifesteal impact the rebound hurts the caster at once and its death is
            // checked. With one, the amount is queued for Impact150.
            if (damageReceiveImpact == null) {
                HurtParam param = new HurtParam() {
                    damage = reboundHurt,
                    realDamage = realReboundHurt,
                    playAnimDamage = reboundHurt,
                    isSpecialSkill = !commonAttack,    // 特殊攻击
                };
                Mine.Hurt(param);
                realReboundHurt = param.realDamage;
                reboundHurt = param.playAnimDamage;
                Mine.BattleUnitDead(true);
                
                immediateHurtSkillAnimParam.HurtAnimParamList.Add(Mine.MBattleUnitHurtAnimParam);
                immediateHurtSkillAnimParam.mineDead = Mine.MBattleUnitDeadAnimParam;
            }
            else {
                reboundHurtRateList.Add(reboundHurt);
            }

            isManaBuffAdd = BattleLogicUtils.IsHaveBuffReflectGetMana(t);
            immediateHurtSkillAnimParam.CommonSkillImpact105AnimParam = t.MBattleUnitAddPowerAnimParam;

            // Impact14 may react to the rebound, and it reports whether that reaction recurses.
            var impact14 = Impact14.getInstance().Execute(Model, t, Mine, out var isRecursion);
            if (impact14 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(impact14 as Impact14AnimParam);
                immediateHurtSkillAnimParam.IsRecursion = isRecursion;
            }
        }

        if (!commonAttack) {
            var buff515 = Impact515_BrightMemoryBuff.getInstance().Execute(t, Mine, Model, playAnimDamage);
            if (buff515 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(buff515);
            }
        }

        // The last RANDOM_HIT position triggers Impact48 with the total hit count.
        if (targetEnemy == SelectTargetType.RANDOM_HIT && position == (totalHurtCount - 1)) {
            var anim = Impact48.getInstance().Execute(-1, false, Mine, confImpact, 1, Mine, Model, totalHurtCount);
            immediateHurtSkillAnimParam.sameTimeShow.Add(anim as Impact48AnimParam);
        }

        // 使用moveSkillHurt伤害，处理吸血，反弹，免伤效果
        var ignoreMinionShield = BattleLogicUtils.IgnoreMinionShield(confImpact);

        // A clone common attack sends two hurts of half the doubled amount each, so each equals
        // the single-hit value.
        var hurtParam = new HurtParam() {
            damage = commonAttack && Mine.IsCloneCommonAtk ? playAnimDamage / 2 : playAnimDamage,
            enableMinionShield = !ignoreMinionShield,
            isSpecialSkill = !commonAttack,    // 特殊攻击
            isMinionAttack = Mine.isMinion(),   // 怪攻击
            isHypnotistAttack = isHypnotistAttack && !commonAttack  // 催眠术师特殊攻击
        };

        HurtParam cloneHurtParam = null;

        if (commonAttack && Mine.IsCloneCommonAtk) {
            cloneHurtParam = new HurtParam() {
                damage = playAnimDamage / 2,
                enableMinionShield = !ignoreMinionShield,
                isSpecialSkill = !commonAttack,    // 特殊攻击
                isMinionAttack = Mine.isMinion(),   // 怪攻击
                isHypnotistAttack = isHypnotistAttack && !commonAttack  // 催眠术师特殊攻击   
            };
        }

        // A charmed caster that is not in a duel heals its target with the damage instead of
        // hurting it.
        if (Mine.IsCharmed && !Mine.IsDuel && !commonAttack) {
            t.Recover(playAnimDamage, RecoverType.RecoverSkill);
            var anim = new AnimParam4Recover {
                confImpact = confImpact,
                target = BattleUnitSnapshot.Allocate(t),
                param = t.MBattleUnitRecoverAnimParam
            };
            immediateHurtSkillAnimParam.BattleUnitRecoverAnimParam.Add(anim);
        }
        else {
            t.Hurt(hurtParam);

            immediateHurtSkillAnimParam.HurtAnimParamList.Add(t.MBattleUnitHurtAnimParam);
            if (t.MBattleUnitHurtAnimParam != null)
                immediateHurtSkillAnimParam.IsRecoverMinion = t.MBattleUnitHurtAnimParam.IsRecoverMinion;
            if (cloneHurtParam != null) {
                t.Hurt(cloneHurtParam);
                immediateHurtSkillAnimParam.HurtAnimParamList.Add(t.MBattleUnitHurtAnimParam);
            }

            if (!commonAttack && !Mine.isMinion()) {
                // Impact318, Impact510, Impact559 and Impact558 react to a skill hit by a
                // non-minion after the target was hurt.
                var anim = Impact318_SpecialBuff.getInstance().LogicFun(t, hurtParam, Model);
                if (anim != null) {
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                }
            }

            if (!commonAttack && !Mine.isMinion()) {
                var buff510 = t.getBuffWithType((int)ImpactType.Impact510_YinSymbolBuff, 0, false);
                if (buff510 != null) {
                    var anim = Impact510_YinSymbolBuff.getInstance().Execute(Model, buff510, t);
                    if (anim != null) {
                        immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                    }
                }
            }

            if (!commonAttack && !Mine.isMinion()) {
                Impact559_AddPowerWhenHitCursedCoin.getInstance().Calculate(t, Mine, Model);
                var anim = Impact558_CursedCoinBuff.getInstance().Execute(t, Mine, Model, playAnimDamage);
                if (anim != null) {
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                }
            }

            ///召唤魔灵释放技能，是怪的普通攻击，有特性大于0.
            if (commonAttack && Mine.isMonster() && Mine.getTroopSkillId() > 0) {
                //需要拿到技能配置，技能配置里面才是特性标记
                var troopSkill = ConfSkill.Get(Mine.getTroopSkillId());
                // A monster's troop minion passes the troop skill's first enemy impact and the
                // troop's evolve level, 0 when it has none, to Impact470.
                if (troopSkill != null) {
                    //默认配置0
                    int Impact470EvolveLevel = 0;
                    //如果不是0的话，拿到召唤魔灵统领怪身上的进化数据
                    if (Mine.getTroopEvolveData() != null) {
                        Impact470EvolveLevel = Mine.getTroopEvolveData().evolveLevel;
                    }
                    var anim = Impact470_FiveStarsTroppSkill.getInstance().Execute(Mine, t,
                        Model, troopSkill.impactEnemy[0],
                        Impact470EvolveLevel);
                    if (anim != null) {
                        immediateHurtSkillAnimParam.sameTimeShow.Add(anim as Impact470AnimParam);
                    }
                }
            }

            // Only a fire-dragon minion's hit applies its follow-up damage over time.
            if (isFireDragonAttack) {
                var anim = Impact355_FireDragonDot.getInstance().Execute(t, Model);
                if (anim != null) {
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim as Impact355AnimParam);
                }
            }
        }

        // Every hit that met a rebound rate counts toward the target's reflect total for the
        // round.
        if (reboundHurtRate > 0) {
            var anim = Impact268_ReflectAddHealth.getInstance().Execute(t, out var amount);
            t.RoundHitReflectNum += 1;
            if (anim != null) {
                immediateHurtSkillAnimParam.addHpOnReflect = amount;
            }
        }

        // From here on playAnimDamage is the amount the target actually took after the hurt
        // handling, plus the clone hit.
        playAnimDamage = hurtParam.playAnimDamage;
        int realDamage = hurtParam.realDamage;

        if (cloneHurtParam != null) {
            playAnimDamage += cloneHurtParam.playAnimDamage;
            realDamage += cloneHurtParam.realDamage;
        }

        // A hit that dealt damage records the attacker, marks the target as attacked and runs the
        // on-hit reactions.
        if (playAnimDamage > 0) {
            Mine.addAttackList(t);
            if (commonAttack) {
                var anim70 = Impact70.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model);
                var anim70Epm = Impact70Epm.getInstance().Execute(elementPCount, isProtect, t, confImpact, level, Mine, Model);
                immediateHurtSkillAnimParam.sameTimeShow.Add(anim70 as Impact70AnimParam);
                immediateHurtSkillAnimParam.sameTimeShow.Add(anim70Epm as Impact70EpmAnimParam);
            }

            var anim103 = Impact103.getInstance().Execute(t, Mine, playAnimDamage, Model);
            t.setNormalAttacked(true);

            var anim102 = Impact102.getInstance().Execute(-1, -1, false, t, null, 1, Model);
            if (anim102 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(anim102);
            }

            if (anim103 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(anim103);
            }
        }

        AbstractBattleUnit nearTarget;
        // Killing SelectedTarget with an Impact259 skill repeats this hit on each neighbour with
        // the same values. Neighbours are never SelectedTarget, so the splash does not chain
        // further.
        if (impact259 != null && t == SelectedTarget) {
            if (t.Hp <= 0) {
                var aroundTargets = t.getNearTarget(false);
                for (int i = 0; i < aroundTargets.Count; i++) {
                    nearTarget = aroundTargets[i];
                    if (nearTarget != t) {
                        ImmediateHurtSkill(nearTarget, confImpact, targetEnemy, impactEnemy, position, talent76GroupType,
                            elementPCount, isProtect, elementSkillThornsBuff, elementReflectBuff, totalHurtCount);
                    }
                }
            }
        }

        // A kill may transfer buffs through Impact179 and marks the Impact48 kill for the final
        // RANDOM_HIT report.
        if (t.isDead() || t.Hp <= 0) {
            // 杀死目标，buff转移
            var buff179 = Impact179.getInstance().CheckKill(t, Mine, Model);
            if (buff179 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(buff179);
            }

            if (targetEnemy == SelectTargetType.RANDOM_HIT && (confImpact.type == (ushort)ImpactType.ADD_ATTACK_PROP && confImpact.data6 == 1)) {
                isKillAnyTargetByImpact48 = true;
            }
        }

        // On the last RANDOM_HIT position the Impact48 extra effect receives the hit count and
        // whether any hit killed, and the kill flag is reset.
        if (targetEnemy == SelectTargetType.RANDOM_HIT && (confImpact.type == (ushort)ImpactType.ADD_ATTACK_PROP && confImpact.data6 == 1) && position == (totalHurtCount - 1)) {
            var anim = Impact48.getInstance().ExecuteExpend1(Mine, confImpact, Model, new object[] { totalHurtCount, isKillAnyTargetByImpact48 });
            immediateHurtSkillAnimParam.sameTimeShow.Add(anim as Impact48AnimParam);
            isKillAnyTargetByImpact48 = false;
        }

        // 66 系统攻击，随机复活其它角色
        if (confImpact.type == (ushort)ImpactType.ADD_ATK_DEAD_FRIEND && confImpact.data6 == 1 && t.Hp <= 0 && !isTriggeredReviveByImapct66 && DeadFriends != null && DeadFriends.Count > 0) {
            // The flag is set before the revive check, so a unit that cannot be revived still uses
            // up the one 66 revive of this instance.
            isTriggeredReviveByImapct66 = true;
            var randomAlliance = Model.rand.nextInt(Model, DeadFriends.Count, BattleRandomType.SELECT_TARGET);
            var revUnit = DeadFriends[randomAlliance];
            if (BattleLogicUtils.isCanRevive(revUnit)) {
                // The revived unit gets data2 percent of its max HP. Example: 4000 at 25 gives
                // 1000.
                var currentReviveHp = (int)(revUnit.getMaxHp() * confImpact.data2 / 100f);
                revUnit.revive(currentReviveHp);
                Friends.Add(revUnit);

                var reviveDataAnimParam = new ReviveDataAnimParam() {
                    reviveHp = currentReviveHp,
                    target = BattleUnitSnapshot.Allocate(revUnit),
                    canCanRevive = true,
                    confImpact = confImpact
                };
                var param4Revive = new AnimParam4Revive();
                param4Revive.AddReviveAnim(reviveDataAnimParam);
                immediateHurtSkillAnimParam.sameTimeShow.Add(param4Revive as AnimParamBase);

                var anim = Impact402_ResistWithRevive.getInstance().Execute(Model);
                if (anim != null) {
                    if (immediateHurtSkillAnimParam.sameTimeShow == null) {
                        immediateHurtSkillAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                }

                //敌人复活，触发技能
                var skillTrigger = Impact529_TriggerSkillWhenEnemyRevive.getInstance()
                    .Execute(revUnit, Model);
                if (skillTrigger != null) {
                    if (immediateHurtSkillAnimParam.sameTimeShow == null) {
                        immediateHurtSkillAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    immediateHurtSkillAnimParam.sameTimeShow.Add(skillTrigger);
                }
            }
        }
        
        // 根据伤害结果、触发效果
        if (playAnimDamage > 0 && t.Hp > 0 && !t.isDead() && !commonAttack) {
            // After a skill hit that left the target alive, each EXTRA_LASTHURT_2_PLUS debuff with
            // data6 2 loses one charge. At zero it deals real damage to the target and half of it
            // to each neighbour.
            List<BattleBuff> unitBuffs = t.getBuffs();
            if (unitBuffs != null && unitBuffs.Count > 0) {
                List<BattleBuff> waitRemoveBuffTypeList = new List<BattleBuff>();
                for (int i = 0; i < unitBuffs.Count; i++) {
                    BattleBuff debuff = unitBuffs[i];
                    if (debuff.getType() == (int)ImpactType.EXTRA_LASTHURT_2_PLUS) {
                        var confIm = debuff.getConf();
                        if (confIm.data6 == 2 && debuff.leftCountNum > 0) {
                            debuff.leftCountNum--;
                            if (debuff.leftCountNum <= 0) {
                                var baseHuter = -confIm.num[debuff.getLevel() - 1];
                                var elementHurter = BattleLogicUtils.getElementExtraLastHurtPlus(confIm, t.getRelation());
                                if (confIm.rate[debuff.getLevel() - 1] > 0) {
                                    // Base damage is minus the level num plus rate × starting
                                    // attack / 1000. Example: num 50, rate 500, attack 2000 gives
                                    // 950, before the element, modify, stack and round
                                    // multipliers.
                                    baseHuter += (int)(confIm.rate[debuff.getLevel() - 1] * debuff.getStartAtk() / 1000f);
                                }

                                if (elementHurter > 0) {
                                    baseHuter = (baseHuter * (1000 + elementHurter)) / 1000;
                                }

                                baseHuter = BattleLogicUtils.getDamageModifyValue(t, baseHuter, debuff.getStartHuman(), true, false, true);
                                if (confIm.buffAdd == 8) {
                                    baseHuter *= debuff.AddNumber;
                                }

                                baseHuter *= debuff.getRound();
                                var targetHurtAnim = ImpactRealHurt.getInstance().Execute(t, confIm, baseHuter, true, HurtSource.HurtSkill, "");
                                if (targetHurtAnim != null) {
                                    immediateHurtSkillAnimParam.sameTimeShow.Add(targetHurtAnim);
                                }

                                var aroundUnits = t.getNearTarget(false);
                                if (aroundUnits != null && aroundUnits.Count > 0) {
                                    for (int j = 0; j < aroundUnits.Count; j++) {
                                        var item = aroundUnits[j];
                                        var nearHurtAnim = ImpactRealHurt.getInstance().Execute(item, confIm, baseHuter / 2, true, HurtSource.HurtSkill, "");
                                        if (nearHurtAnim != null) {
                                            immediateHurtSkillAnimParam.sameTimeShow.Add(nearHurtAnim);
                                        }
                                    }
                                }

                                // Expired debuffs are collected and removed after the loop, so the
                                // buff list is not changed while it is being walked.
                                waitRemoveBuffTypeList.Add(debuff);
                            }
                        }
                    }
                }

                if (waitRemoveBuffTypeList != null && waitRemoveBuffTypeList.Count > 0) {
                    for (int i = 0; i < waitRemoveBuffTypeList.Count; i++) {
                        var item = waitRemoveBuffTypeList[i];
                        if (item != null) {
                            var conf = item.getConf();
                            if (conf != null) {
                                t.clearBuffWithImpactSnSafety(conf.sn);
                                if (t.clearBuffEffectAnimParam != null) {
                                    immediateHurtSkillAnimParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                                    t.clearBuffEffectAnimParam = null;
                                }
                            }
                        }
                    }
                    var param = new AnimParam4Buffs();
                    param.Allocate(t, true);
                    immediateHurtSkillAnimParam.sameTimeShow.Add(param);
                }
            }
        }

        // 记录525攻击的伤害
        if (confImpact.type == (int)ImpactType.Impact525_ChaseAttackByTargetHp) {
            // The 525 record holds half the damage when the target's HP percent is above data4 and
            // at most data3, and the full damage when it is at or below data4. Example: data3 50
            // and data4 20 give half at 35%, full at 15% and nothing at 60%.
            impact525RecordDamage = -1;
            var hpPercent525 = (int)(t.GetCurPerHp() * 100f);
            if (hpPercent525 > confImpact.data4 && hpPercent525 <= confImpact.data3) {
                impact525RecordDamage = (int)(playAnimDamage / 2f);
            }
            else if (hpPercent525 <= confImpact.data4) {
                impact525RecordDamage = playAnimDamage;
            }
        }

        // A DEF_BUFF with data6 2 loses one charge per damaging special hit and is removed at
        // zero.
        if (playAnimDamage > 0 && t.Hp > 0 && !t.isDead() && IsSpecialSkill) {
            var impact8 = t.getBuffWithType((int)ImpactType.DEF_BUFF, 0, false);
            if (impact8 != null) {
                var conf = impact8.getConf();
                if (conf.data6 == 2) {
                    impact8.leftCountNum--;
                    if (impact8.leftCountNum <= 0) {
                        t.clearBuffWithImpactSnSafety(conf.sn);
                        if (t.clearBuffEffectAnimParam != null) {
                            immediateHurtSkillAnimParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                            t.clearBuffEffectAnimParam = null;
                        }
                    }

                    var anim = new AnimParam4Buffs();
                    anim.Allocate(t, true);
                    immediateHurtSkillAnimParam.sameTimeShow ??= new AnimParam4SameTimeShow();
                    immediateHurtSkillAnimParam.sameTimeShow.Add(anim);
                }
            }
        }

        if (Mine != null) {
            // ADD_ATTACK_PROP impacts with a positive data4 are left out of the impact damage
            // totals. Every other impact records its damage.
            if (confImpact.type != (int)ImpactType.ADD_ATTACK_PROP || (confImpact.type == (int)ImpactType.ADD_ATTACK_PROP && confImpact.data4 <= 0)) {
                BattleLogicUtils.RecordImpactTotalAmount4Hero(Model, Mine.getConfId(), confImpact.type, playAnimDamage);
            }

            if (Model.getBattleType() == BattleType.STAGE_LEVEL) {
                if (Mine.isMinion() && commonAttack && t.isMonster()) {
                    HeroBreakThroughManager.CyrusTheGreat(Model, playAnimDamage); // 居鲁士大帝：一个已上场的大帝对同一场战斗中出现的敌人造成总计4800伤害
                }

                if (t.Hp <= 0 && t.isMonster()) {
                    BattleLogicUtils.RecordBattleValueWithLimit(Model, Mine.getConfId(), confImpact.type, 1, -1, Mine, t);
                }
            }

            BattleLogicUtils.RecordBattleValueWithLimit(Model, Mine.getConfId(), -1, playAnimDamage, Mine.heroId, null, null);
        }

        // The combo task completes once two or more chained hits have landed, fewer enemies are
        // alive than were targeted, and the task's impact type matches.
        if (Model.getBattleType() == BattleType.STAGE_LEVEL && consecutiveHitCount >= 2 && Model.task_recordImpactSuccess4HeroDic.TryGetValue(Mine.heroId, out var heroDic)) {
            var aliveEnemies = Model.getAliveEnemiesHuman();
            if (aliveEnemies != null && aliveEnemies.Count < Targets.Count && !heroDic.IsSuccess) {
                if (heroDic.heroConfId == Mine.getConfId() || heroDic.heroConfId2 == Mine.getConfId()) {
                    if (heroDic.impactType == confImpact.type) {
                        heroDic.IsSuccess = true;
                        Model.task_recordImpactSuccess4HeroDic[Mine.heroId] = heroDic;
                    }
                }
            }
        }

        HeroBreakThroughManager.RecordTransferBuffKillCount(Model, Mine, t, BuffTriggerSkillType);
        
        if (IsSpecialSkill && !commonAttack) {
            HeroBreakThroughManager.JimmyBreakTask(Model, Mine, t);
        }

        if (!commonAttack) {
            var impact429 = Impact429.getInstance().Execute(Mine, t, Model, IsSpecialSkill);
            if (impact429 != null) {
                immediateHurtSkillAnimParam.sameTimeShow.Add(impact429);
            }
        }

        immediateHurtSkillAnimParam.t = BattleUnit4Attribute.Allocate(t);
        immediateHurtSkillAnimParam.mine = BattleUnit4Attribute.Allocate(Mine);
        immediateHurtSkillAnimParam.damage = playAnimDamage;
        immediateHurtSkillAnimParam.realDamage = realDamage;
        immediateHurtSkillAnimParam.isCloneCommonAtk = commonAttack && Mine.IsCloneCommonAtk;
        immediateHurtSkillAnimParam.isProtect = isProtect;
        immediateHurtSkillAnimParam.elementPCount = elementPCount;
        immediateHurtSkillAnimParam.elementReflectBuff = elementReflectBuff;
        
        immediateHurtSkillAnimParam.elementReflectBuffDamage = elementReflectBuffDamage;
        immediateHurtSkillAnimParam.realCounterNum = realCounterNum;
        immediateHurtSkillAnimParam.counterNum = counterNum;
        
        immediateHurtSkillAnimParam.reboundHurtRate = reboundHurtRate;
        immediateHurtSkillAnimParam.reboundHurt = reboundHurt;
        immediateHurtSkillAnimParam.realReboundHurt = realReboundHurt;
        
        immediateHurtSkillAnimParam.isManaBuffAdd = isManaBuffAdd;
        immediateHurtSkillAnimParam.shareBuff = shareBuff;

        immediateHurtSkillAnimParam.receiveBuffNum = receiveDamage;
        immediateHurtSkillAnimParam.realRecover = 0;
        immediateHurtSkillAnimParam.elementThornsBuffDamage = elementThornsBuffDamage;

        // The node is captured before BackParent closes it, so skillEffectEnemy can attach it to
        // the target's parameter.
        this.ImmediateHurtSkillAnimParam =
            HotSingleton<AddAnimParamManager>.Instance.CurQueue as ImmediateHurtSkillAnimParam;

        HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
        HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
    }

    /// <summary>
    /// Applies one enemy impact to one target. A miss triggers the Impact336 reaction once per
    /// target; otherwise the success check runs, and then the damage path, recovery, revive or the
    /// ExecuteImpact dispatch. The last target runs the chase check and the clear-debuff power
    /// bonus, and the boss-confusion and power-limit tasks are updated.
    /// </summary>
    private void skillEffectEnemy(AbstractBattleUnit t,
        ConfSkill confSkill,
        int impactEnemy,
        SelectTargetType targetEnemy,
        int level,
        int position,
        int totalHurtCount,
        bool isDodge,
        bool isLastTarget) {
        skillEffectEnemyParam = new BattleSkillSkillEffectEnemyAnimParam();
        var param = skillEffectEnemyParam;
        param.t = BattleUnitPos.Allocate(t);
        param.impactEnemy = impactEnemy;
        param.hit = isHit;
        param.ShowSkillImpactAnimDict = new Dictionary<int, AnimParamBase>();

        // A missing impact row leaves the parameter with only the target and hit flag set.
        var confImpact = ConfImpact.Get(impactEnemy);
        if (confImpact == null) {
            return;
        }

        // The largest delay across targets becomes the cast's maxDelayTime. It is raised before
        // the hit and success checks.
        if (doEffectParam != null) {
            int delayTime = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
            if (delayTime > doEffectParam.maxDelayTime) {
                doEffectParam.maxDelayTime = delayTime;
            }
        }

        param.BulletAnimParam = GetBulletAnimParam(confImpact, targetEnemy, position, totalHurtCount);

        param.impactAnimParam = new ImpactAnimParam();
        var impactAnimParam = param.impactAnimParam;

        // 未命中
        if (!isHit) {
            // On a miss, friends of the target holding an Impact336 buff add an attacked count and
            // reset their rounds, once per target per cast.
            if (!hitRecordDic.ContainsKey(t)) {
                hitRecordDic[t] = true;
                var friends = t.getFriends();
                for (int i = 0; i < friends.Count; i++) {
                    var item = friends[i];
                    var buff = item.getBuffWithType((int)ImpactType.Impact336_AddSkillHurtByHit, 0, false);
                    if (buff != null) {
                        buff.addAttackedNum();
                        buff.resetRound();
                        var anim = new AnimParam4Buffs();
                        anim.Allocate(t, true, false);
                        param.sameShowParam.Add(anim);
                    }
                }
            }

            return;
        }

        var type = (ImpactType)(ushort)confImpact.type;
        object paramObject = null;

        // 技能产生的效果，根据不同的效果类型，走不同的处理分支
        var successResult = CheckSkillEffectEnemySuccess(confImpact, t, impactEnemy,
            (short)targetEnemy, position, isDodge,
            true, isLastTarget);
        // The talent and element values from the check are carried into the damage and buff
        // handlers below.
        var isSuccess = successResult.IsSuccess;
        var Talent76GroupType = successResult.Talent76GroupType;
        var elementPCount = successResult.ElementPCount;
        var isProtect = successResult.IsProtect;
        var elementSkillThornsBuff = successResult.ElementSkillThornsBuff;
        var elementReflectBuff = successResult.ElementReflectBuff;

        param.CheckSkillEffectSuccessAnimParam = _checkSkillEffectSuccessAnimParam;
        param.success = isSuccess;
        // A failed impact still gives the target its dodge power.
        if (!isSuccess) // 未成功
        {
            BattleLogicUtils.AddPowerWhenDodge(t, commonAttack, Model);
            param.MAddPowerWhenDodgeAnimParam = BattleLogicUtils.MAddPowerWhenDodgeAnimParam;
            return;
        }

        if (doEffectParam != null) {
            //给doEffectParam赋值
            if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
                // On the last position of a chained damage impact the cast gets extra time of step
                // × position + 1000, using the same steps as GetBulletAnimParam.
                if (targetEnemy == SelectTargetType.RANDOM_HIT_ADDBUFF) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByMineAddbuff) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetHpValue) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_OTHER_TARGET) {
                    doEffectParam.SkillExtroAddTime = confImpact.data1 + 1000;
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data3 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_HAVE_MINION) {
                    if (confImpact.type == (ushort)ImpactType.HIT_RANDOM_HAVE_MINION && position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByClearBuffCount) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetDemonMinion) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
                else if (targetEnemy == SelectTargetType.RANDOM_HIT_ByTargetDebuff) {
                    if (position == (totalHurtCount - 1)) {
                        doEffectParam.SkillExtroAddTime = confImpact.data1 * position + 1000;
                    }
                }
            }
        }

        if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
            // The minion-death flag is cleared before the hit, so Impact443 can tell whether this
            // hit killed a minion of a target that had one.
            t.IsAnyMinionDead = false;
            var attackedTargetHasMinion = t.getFriendMinionList().Count > 0;

            ImmediateHurtSkill(t, confImpact,
                targetEnemy,
                impactEnemy,
                position,
                Talent76GroupType,
                elementPCount,
                isProtect,
                elementSkillThornsBuff,
                elementReflectBuff,
                totalHurtCount);
            param.ImmediateHurtSkillAnimParam = ImmediateHurtSkillAnimParam;

            if (confImpact.type == (ushort)ImpactType.Impact443_AttackKillMinion && attackedTargetHasMinion) {
                var anim443 = Impact443KillMinion.ExecuteRealDamage(Model, Mine, confImpact, t, t.IsAnyMinionDead);
                param.sameTimeShowAfterHurt.Add(anim443);
            }
            
            var impaAnimParam300 = Impact300_MinionAtkAdditionalEffect.getInstance().Execute(Mine, t, Model);
            if (impaAnimParam300 != null) {
                param.sameTimeShowAfterHurt.Add(impaAnimParam300);
            }

            var animParam486 = ImpactDemonMinionStealBuff.getInstance().Execute(Mine, t, Model);
            if (animParam486 != null) {
                param.sameTimeShowAfterHurt.Add(animParam486);
            }

            var animParam514 = ImpactVampireDemonMinion.getInstance().Execute(Mine, t, Model);
            if (animParam514 != null) {
                param.sameTimeShowAfterHurt.Add(animParam514);
            }

            if (!commonAttack) {
                var animParam337 = Impact337_EnchantBuff.getInstance().Execute(Mine, t, Model);
                if (animParam337 != null) {
                    param.sameTimeShowAfterHurt.Add(animParam337);
                }
            }

            if (!commonAttack) {
                // A cast triggered by counter damage (381) runs the recovery version, so counter
                // damage does not trigger another counter.
                if (BuffTriggerSkillType == 381) {
                    var anim382 = Impact382_RecoverByReboundSkillHurt.getInstance().Execute(Mine, t, Model);
                    if (anim382 != null) {
                        param.sameTimeShowAfterHurt.Add(anim382);
                    }

                }
                else {
                    var anim381 = Impact381_ReboundSkillHurt.getInstance().Execute(Mine, t, Model);
                    if (anim381 != null) {
                        param.sameTimeShowAfterHurt.Add(anim381);
                    }
                }
            }

            if (!commonAttack) {
                // An Impact458 freeze loses one charge per skill hit. At zero it is marked -1 and
                // the target casts the skill named by data1 at level 1.
                var buff458 = t.getBuffWithType((int)ImpactType.Impact458_FreezeDot, 0, false);
                if (buff458 != null && buff458.leftCountNum > 0) {
                    buff458.leftCountNum--;
                    if (buff458.leftCountNum == 0) {
                        buff458.leftCountNum = -1;

                        ConfSkill defenderSkill = ConfSkill.Get(buff458.conf.data1);
                        if (defenderSkill != null) {
                            BattleSkill skill = new BattleSkill(Model, defenderSkill, t, 1, false);

                            if (t.isMonster()) {
                                skill.SetTarget(t, Model.getAllHeros(), Model.getEnemies(), true);
                            }
                            else {
                                skill.SetTarget(t, Model.getEnemies(), Model.getAllHeros(), false);
                            }

                            skill.DoEffect(null);
                            if (skill.doEffectParam != null) {
                                param.sameTimeShowAfterHurt.Add(skill.doEffectParam);
                            }
                        }
                    }
                }
            }

            if (!commonAttack) {
                var param487 = Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage.getInstance().Execute(t, Model);
                if (param487 != null) {
                    param.sameTimeShowAfterHurt.Add(param487);
                }
            }

            if (!commonAttack) {
                // Impact487 is told whether it has already triggered in this cast.
                var buff487 = Impact487_FireShield.getInstance().Execute(t, Model, impact487TriggerCount > 0, out var trigger487);
                if (trigger487) {
                    impact487TriggerCount++;
                }

                if (buff487 != null) {
                    param.sameTimeShowAfterHurt.Add(buff487);
                }
            }

            if (isLastTarget) {
                // The chase check runs once per damage impact, on its last target.
                CheckChaseAttack(confImpact);
                if (paramChaseAttack4Buffs != null) {
                    param.sameTimeShowAfterHurt.Add(paramChaseAttack4Buffs);
                }
            }
        }
        else if (type == ImpactType.RECOVER || type == ImpactType.Impact424) {
            //恢复生命值效果impact
            if (t.Hp > 0) {
                // Impact424 also consumes a charge through Impact17 before healing.
                if (confImpact.type == (int)ImpactType.Impact424) {
                    var an = Impact17.getInstance().ExecuteExpend1(t, Model);
                    if (impactAnimParam.sameTimeShow == null)
                        impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    if (an != null) {
                        impactAnimParam.sameTimeShow.Add(an);
                    }
                }

                var buff = new BattleBuff(confImpact, this.level);
                var curHp = BattleLogicUtils.getCureMax(t, buff);
                if (confImpact.data1 == 1) // 按照魔灵数目恢复
                {
                    // data1 1 adds data2 percent of max HP per demon minion. Example: 2 minions,
                    // 5000 max HP and data2 10 add 1000.
                    curHp += (int)(t.GetDemonMinionCount() * t.getMaxHp() * confImpact.data2 / 100f);
                }

                curHp = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(Mine, curHp, out var cureProgressResult);
                t.Recover(curHp, RecoverType.RecoverSkill);
                impactAnimParam.BattleUnitRecoverAnimParam = t.MBattleUnitRecoverAnimParam;
                impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                if (cureProgressResult && impactAnimParam.BattleUnitRecoverAnimParam != null) {
                    impactAnimParam.BattleUnitRecoverAnimParam.IsSuccessResetByImpact450 = true;
                }
            }
        }
        else if (type == ImpactType.REVIVE) //复活
        {
            // The enemy-side revive gives num plus rate percent of max HP. Example: num 100, max
            // 5000 and rate 30 give 1600.
            int reviveHp = confImpact.num[level - 1] + t.getMaxHp() *
                confImpact.rate[level - 1] / 100;
            t.revive(reviveHp);
            Friends.Add(t);

            impactAnimParam.reviveHp = reviveHp;
            impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            impactAnimParam.canCanRevive = true;

            var anim = Impact402_ResistWithRevive.getInstance().Execute(Model);
            if (anim != null) {
                if (impactAnimParam.sameTimeShow == null)
                    impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                impactAnimParam.sameTimeShow.Add(anim);
            }

            //敌人复活，触发技能
            var skillTrigger = Impact529_TriggerSkillWhenEnemyRevive.getInstance()
                .Execute(t, Model);
            if (skillTrigger != null) {
                if (impactAnimParam.sameTimeShow == null)
                    impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                impactAnimParam.sameTimeShow.Add(skillTrigger);
            }
        }
        else {
            // Impact436 adds its mark before the generic dispatch also runs for it.
            if (type == ImpactType.Impact436_RedDot) {
                var anim = Impact436_RedDot.getInstance().Execute(t, confImpact);
                if (anim != null) {
                    if (impactAnimParam.sameTimeShow == null)
                        impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    impactAnimParam.sameTimeShow.Add(anim);
                }
            }

            paramObject = ExecuteImpact(t, confSkill, level, confImpact, elementReflectBuff,
                elementPCount,
                isProtect, position, totalHurtCount);
        }

        // Chained random hits and pursuit impacts play one after another instead of at the same
        // time.
        param.QueuePlay = confImpact.type == (ushort)ImpactType.HIT_RANDOM_ADDBUFF || (confImpact.type == (ushort)ImpactType.Impact291_HitRandomTargetByMineBuffCount || confImpact.type == (ushort)ImpactType.Impact309_HitRandomTargetByHpValue
            || confImpact.type == (ushort)ImpactType.Impact482_HitRandomTargetByDemonMinion || confImpact.type == (ushort)ImpactType.Impact541_HitRandomTargetByDebuff || confImpact.Pursuit == (ushort)ImpactSpecialEffect.SPECIAL);

        // After the last target, a caster's 270 buff with data3 1 grants data1 power per cleared
        // debuff, capped at data2. Example: 3 cleared with data1 10 and a cap of 25 gives 25.
        if (isLastTarget) {
            if (confImpact.type == (ushort)ImpactType.CLEAR_DEBUFF || confImpact.type == (ushort)ImpactType.TALENTS_Resist_74) {
                if (clearDebuffCount > 0) {
                    var buffs = Mine.GetAllBuffWithType(ImpactType.Impact270_ADD_DAMAGE_By_ClearDebuffCount);
                    if (buffs != null && buffs.Count > 0) {
                        var buff = buffs[0];
                        var conf = buff.getConf();
                        if (buff != null && conf.data3 == 1) {
                            int value = conf.data1 * clearDebuffCount;
                            if (value > conf.data2) {
                                value = conf.data2;
                            }

                            if (value > 0) {
                                Mine.AddPower(value);
                                impactAnimParam.MBattleUnitAddPowerAnimParam = Mine.MBattleUnitAddPowerAnimParam;
                                impactAnimParam.power = value;
                                impactAnimParam.mine = BattleUnitSnapshot.Allocate(Mine);
                            }
                        }
                    }
                }
            }
        }

        EnemyAnimParamAssignment(param, paramObject, confImpact.type);

        // Boss出场混乱烙印验证
        if (Model.getBattleType() == BattleType.STAGE_LEVEL && confImpact.type == (ushort)ImpactType.CONFUSION_BUFF && t.isMonster()) {
            // A confusion applied to a monster on a stage level updates the confusion task. A boss
            // target raises the caster's count by one, and any other target sets the count one
            // past the required value.
            List<int> TargetList = Model.task_BossConfusion.Keys.ToList();
            if (Model.task_BossConfusion.ContainsKey(Mine.heroId)) {
                BossConfusion.Param casterConfusion = Model.task_BossConfusion[Mine.heroId];
                if (t is BattleMonster boss && boss.getConfMonster().boss != 0) {
                    casterConfusion.ConfusionTargetCount += 1;
                }
                else {
                    //其他角色释放的混乱算完成一次
                    casterConfusion.ConfusionTargetCount = casterConfusion.task_ConfusionTargetCount + 1;
                }

                casterConfusion.IsSuccess = false;
                Model.task_BossConfusion[Mine.heroId] = casterConfusion;
                // Entries of other heroes that have not succeeded are reset to zero confused
                // targets.
                for (int i = 0; i < TargetList.Count; i++) {
                    BossConfusion.Param heroConfusion = Model.task_BossConfusion[TargetList[i]];
                    if (heroConfusion.IsSuccess == false && TargetList[i] != Mine.heroId) {
                        heroConfusion.ConfusionTargetCount = 0;
                        Model.task_BossConfusion[TargetList[i]] = heroConfusion;
                    }
                }
            }
            else {
                for (int i = 0; i < TargetList.Count; i++) {
                    BossConfusion.Param heroConfusion = Model.task_BossConfusion[TargetList[i]];
                    if (heroConfusion.IsSuccess == false) {
                        heroConfusion.ConfusionTargetCount = 0;
                        Model.task_BossConfusion[TargetList[i]] = heroConfusion;
                    }
                }
            }
        }

        // The power-limit task checks a monster that has not cast its special skill yet: it
        // succeeds when the monster has no power and fails otherwise. It also clears the same task
        // for the other heroes.
        if (t.isMonster()) {
            if (Model.task_recordImpactSuccess4HeroDic.ContainsKey(Mine.heroId)) {
                var dic = Model.task_recordImpactSuccess4HeroDic[Mine.heroId];
                if (!dic.IsSuccess) {
                    if (dic.heroConfId == Mine.getConfId() || dic.heroConfId2 == Mine.getConfId()) {
                        if (dic.impactType == (int)ImpactType.LIMIT_POWER) {
                            if (t.SpecialSkillCastCount == 0) {
                                if (t.getPower() > 0) {
                                    dic.IsSuccess = false;
                                }
                                else {
                                    dic.IsSuccess = true;
                                }
                                Model.task_recordImpactSuccess4HeroDic[Mine.heroId] = dic;

                                var heros = Model.getAllHeros();
                                for (int i = 0; i < heros.Count; i++) {
                                    var item = heros[i];
                                    if (item != Mine && Model.task_recordImpactSuccess4HeroDic.TryGetValue(item.heroId, out var heroTaskRecord)) {
                                        if (heroTaskRecord.heroConfId == item.getConfId() || heroTaskRecord.heroConfId2 == item.getConfId()) {
                                            if (dic.impactType == confImpact.type) {
                                                heroTaskRecord.IsSuccess = false;
                                                Model.task_recordImpactSuccess4HeroDic[item.heroId] = heroTaskRecord;
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses a follow-up chase skill from a damage impact's chase type and stores it in
    /// skillChaseAttackData for runImpacts. Only paramChaseAttack4Buffs is reset here, and
    /// skillChaseAttackData keeps any value set earlier in the cast.
    /// </summary>
    public void CheckChaseAttack(ConfImpact confImpact) {
        paramChaseAttack4Buffs = null;

        switch (confImpact.type) {
            case (int)ImpactType.Impact326_ChaseAttackByMineHp: {
                // 血高追击
                if (SelectedTarget == null || SelectedTarget.Hp < Mine.Hp) {
                    // Chases with the data1 skill when the target's Hp is at least the caster's
                    // Hp.
                    break;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data1,
                };
                break;
            }
            case (int)ImpactType.Impact338_ChaseAttackByRandom: {
                // 连携追击
                var buffs313 = Mine.getBuffWithType((int)ImpactType.Impact313_EmptyBuff);
                // Needs a 313 buff with data1 3. The chance is the level rate plus attackedNum ×
                // data3. Example: 20 + 2 × 10 = 40.
                BattleBuff buff313 = null;
                if (buffs313 != null) {
                    for (int i = 0; i < buffs313.Count; i++) {
                        if (buffs313[i].conf.data1 == 3) {
                            buff313 = buffs313[i];
                            break;
                        }
                    }
                }

                if (buff313 == null) {
                    break;
                }

                ConfImpact confImpact313 = buff313.conf;
                int chaseProbability = confImpact313.rate[buff313.getLevel() - 1] + buff313.getAttackedNum() * confImpact313.data3;
                if (BattleLogicUtils.isSuccess(Model, chaseProbability,
                        Model.rand, BattleRandomType.ImpactRandomSuccess,
                        confImpact.sn
                    )) {
                    skillChaseAttackData = new SkillChaseAttackData() {
                        selectedTarget4Chase = null,
                        confImpact = confImpact,
                        skillId = confImpact.data1
                    };
                }

                // The counter rises and the buff display refreshes whether or not the chase fires,
                // so each failure raises the next chance.
                buff313.addAttackedNum();
                paramChaseAttack4Buffs = new AnimParam4Buffs();
                paramChaseAttack4Buffs.Allocate(Mine, true, false);
                break;
            }
            case (int)ImpactType.Impact345_ChaseAttackByDeath: {
                // 指定场位追击
                if (SelectedTarget == null) {
                    // Chases with data1 when the target survived and with data3 when it died.
                    break;
                }

                int skillId = 0;
                if (SelectedTarget.Hp > 0) // 目标存活
                {
                    skillId = confImpact.data1;
                }
                else if (SelectedTarget.Hp <= 0) {
                    skillId = confImpact.data3;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = skillId
                };
                break;
            }
            case (int)ImpactType.Impact377_ChaseAttackByTargetColor: {
                // 根据阵营追击
                if (SelectedTarget == null) {
                    // Chases with data1 when the target's relation equals data4 and with data3
                    // otherwise.
                    break;
                }

                int skillId = 0;
                if (SelectedTarget.getRelation() == confImpact.data4) // 己方人
                {
                    skillId = confImpact.data1;
                }
                else if (SelectedTarget.getRelation() != confImpact.data4) {
                    skillId = confImpact.data3;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = skillId
                };
                break;
            }
            case (int)ImpactType.Impact477_ChaseAttackByTargetColor: {
                if (SelectedTarget == null) {
                    break;
                }

                // Chases with data3 only when the target's relation equals data1.
                if (SelectedTarget.getRelation() != confImpact.data1) {
                    break;
                }

                var skillId = confImpact.data3;
                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = skillId
                };
                break;
            }
            case (int)ImpactType.Impact489_ChaseAttackBySpecialGem: {
                // Chases with data1 only when the caster holds a buff whose sn is in GEM_BLESS.
                bool containsBless = false;
                List<BattleBuff> list489 = Mine.getBuffs();
                for (int i = 0; i < list489.Count; i++) {
                    BattleBuff buff = list489[i];
                    if (buff != null) {
                        ConfImpact confBuff = buff.getConf();
                        if (confBuff != null && GameConstants.GEM_BLESS.Contains(confBuff.sn)) {
                            containsBless = true;
                            break;
                        }
                    }
                }

                if (!containsBless) {
                    break;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data1
                };
                break;
            }
            case (int)ImpactType.Impact496_ChaseAttackByGoodBuff: {
                // Chases with data1 when the target holds any debuff and with data3 otherwise.
                bool result496 = false;
                var list496 = SelectedTarget.getBuffs();
                for (int i = 0; i < list496.Count; i++) {
                    BattleBuff buff = list496[i];
                    if (buff != null) {
                        ConfImpact confBuff = buff.getConf();
                        if (confBuff != null) {
                            if (confBuff.buffType == (int)BuffType2.Debuff
                                || confBuff.buffType2 == (int)BuffType2.Debuff) {
                                result496 = true;
                                break;
                            }
                        }
                    }
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = result496 ? confImpact.data1 : confImpact.data3
                };
                break;
            }
            case (int)ImpactType.Impact500_ChaseAttackByDragonSlayerGemCount: {
                // Counts dragon gems on the board owned by the caster's side, and chases with
                // data1 only when that count exceeds data3.
                int count = 0;
                foreach (var grid in Model.getGridsModel().cellArr) {
                    if (grid.isDragonGem() && grid.getMiData().getFather().isMonster() == Mine.isMonster()) {
                        count++;
                    }
                }

                if (count <= confImpact.data3) {
                    break;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data1
                };
                break;
            }
            case (int)ImpactType.Impact519_ChaseAttackByNoCondition: {
                // Always chases with data1.
                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data1
                };
                break;
            }
            case (int)ImpactType.Impact525_ChaseAttackByTargetHp: {
                // Chases with data5 only when the main hit recorded positive 525 damage.
                if (impact525RecordDamage <= 0) {
                    break;
                }

                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data5
                };
                break;
            }
            case (int)ImpactType.Impact534_ChaseAttackBySameTarget: {
                // Always chases with data5. The chase instance receives the main hurt target and
                // the two rates in runSkillChaseAttack.
                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data5
                };
                break;
            }
            case (int)ImpactType.Impact551_ChaseAttackByFriendAtk: {
                skillChaseAttackData = new SkillChaseAttackData() {
                    selectedTarget4Chase = SelectedTarget,
                    confImpact = confImpact,
                    skillId = confImpact.data1
                };
                break;
            }
        }
    }

    /// <summary>
    /// What runSkillChaseAttack needs: the chase target (null lets the chase select its own), the
    /// impact that chose it, and the skill to cast.
    /// </summary>
    public class SkillChaseAttackData {
        public AbstractBattleUnit selectedTarget4Chase;
        public ConfImpact confImpact;
        public int skillId;
    }

    private void EnemyAnimParamAssignment(BattleSkillSkillEffectEnemyAnimParam param, object objectParam,
        int confImpactType) {
        // Animations are keyed by impact type, so a later impact of the same type on this target
        // replaces the earlier one.
        if (objectParam is AnimParamBase impactAnimParamBase) {
            param.ShowSkillImpactAnimDict[confImpactType] = impactAnimParamBase;
        }
    }

    private void FriendAnimParamAssignment(BattleSkillSkillEffectFriendAnimParam param, object objectParam,
        int confImpactType) {
        // Same keyed store as the enemy version, with null checks for the parameter and the
        // object.
        if (param == null) {
            return;
        }
        
        if (objectParam == null) {
            return;
        }
        
        if (objectParam is AnimParamBase impactAnimParamBase) {
            param.ShowSkillImpactAnimDict[confImpactType] = impactAnimParamBase;
        }
    }

    /// <summary>
    /// Applies one friend impact to one target. It runs the friend success check, then a reduced
    /// damage path for damage types, healing, single and probabilistic revive, 549 revive, board
    /// reset, the power-percent buff, or the generic dispatch. alreadyRevive reports a successful
    /// REVIVE to AttackFriend.
    /// </summary>
    private void skillEffectFriend(AbstractBattleUnit t,
        ConfSkill confSkill,
        int impactFriend,
        SelectTargetType targetFriend,
        int level,
        int position,
        bool isLastTarget,
        out bool alreadyRevive) {
        skillEffectFrientParam = new BattleSkillSkillEffectFriendAnimParam();
        var param = skillEffectFrientParam;

        param.t = BattleUnitSnapshot.Allocate(t);
        param.mine = BattleUnitPos.Allocate(Mine);
        param.commonAttack = commonAttack;

        param.impactFriend = impactFriend;

        alreadyRevive = false;

        var confImpact = ConfImpact.Get(impactFriend);
        if (confImpact == null) {
            return;
        }
        
        var successResult = CheckSkillEffectFriendSuccess(confImpact, t, impactFriend,
            (short)targetFriend, position, false);
        var isSuccess = successResult.IsSuccess;


        // Unlike the enemy side, the delay is counted after the success check has run.
        if (doEffectParam != null) {
            int delayTime = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
            if (delayTime > doEffectParam.maxDelayTime) {
                doEffectParam.maxDelayTime = delayTime;
            }
        }

        param.CheckSkillEffectSuccessAnimParam = _checkSkillEffectSuccessAnimParam;
        param.success = isSuccess;
        if (!isSuccess) {
            return;
        }

        var type = (ImpactType)(ushort)confImpact.type;
        object paramObject = null;

        param.impactAnimParam = new ImpactAnimParam();
        var impactAnimParam = param.impactAnimParam;
        impactAnimParam.type = confImpact.type;

        if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
            // Damage on a friend uses the same half-damage rules as on enemies, without talent,
            // element counters or reflections.
            float fact = 1f;
            switch (targetFriend) {
                case SelectTargetType.SELECT_ENEMY_NEAR_HALF:
                case SelectTargetType.SELECT_ENEMY_ALL_Half:
                case SelectTargetType.SELECT_ENEMY_ALL_HALF_BLUE:
                case SelectTargetType.SELECT_ENEMY_ALL_HALF_PURPLE: {
                    if (position != 0) {
                        fact = 0.5f;
                    }

                    break;
                }
            }

            if (targetFriend == SelectTargetType.RANDOM_HIT && position != 0) {
                fact = 0.5f;
            }

            HotLog.Info("#伤害# 半伤判别后fact:{0},目标类型{1}", fact, targetFriend);

            int powerPercent = BattleLogicUtils.getPowerPercent(t, confImpact);
            int playAnimDamage = 0;

            if (commonAttack) {
                fact = 1f;

                playAnimDamage = BattleLogicUtils.countCommonSkillHurt(Model, Mine, t,
                    BattleLogicUtils.getAtk(Mine, false, true, t),
                    BattleLogicUtils.getDef(t, false, -1, Mine), fact,
                    BattleLogicUtils.getElementDef(t, Mine.getRelation(), -1),
                    Model.getPvpExtraDamage(),
                    Mine.getEquipmentAttackDamageValue(),
                    t.getEquipmentAttackDamageValue(), Model.rand,
                    BattleRandomType.COMMON_SKILL_HURT_FRIEND, Mine.getConfId(),
                    Mine.getPosition(), confSkill.sn,
                    impactFriend, targetFriend, position
                );

                BattleLogicUtils.getNormalAttackReceive(Model, Mine, t,
                    Model.getPvpExtraDamage(), fact, -1,
                    Model.rand,
                    BattleRandomType.COMMON_SKILL_HURT_FRIEND, Mine.getConfId(),
                    Mine.getPosition(), confSkill.sn, impactFriend, targetFriend, position);
            }
            else if (confImpact.type == (int)ImpactType.DAMAGE_PERCENT) {
                // 穿刺生命类伤害
                playAnimDamage = BattleLogicUtils.rateSkillHurt(t.Hp,
                    confImpact.rate[level - 1]);
            }
            else {
                // A shorter list of rate modifiers than on the enemy side. Growth here uses
                // isLastTarget as its last-position flag.
                var impactData = confImpact.rate[level - 1];

                if (confImpact.type == (int)ImpactType.BEHEAD_KILL) {
                    impactData = BattleLogicUtils.beheadRate(t, impactData, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_FRIEND) {
                    impactData = BattleLogicUtils.addAtkWithDeadfriend(DeadFriends.Count, impactData,
                        confImpact);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF_HURT) {
                    impactData = BattleLogicUtils.addAtkWithBuffNum(clearBuffNum, impactData,
                        confImpact);
                }
                else if (confImpact.type == (int)ImpactType.BEHEAD_KILL_EXTRA) {
                    impactData = BattleLogicUtils.beheadRate_extra(t, impactData, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_ENEMY) {
                    impactData = BattleLogicUtils.addAtkWithDeadEnemy(Mine.isMonster(), Model,
                        impactData, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF_DAMAGE) {
                    impactData = BattleLogicUtils.addAtkWithBuffNum(clearBuffNum, impactData,
                        confImpact);
                }
                else if (confImpact.type == (int)ImpactType.Impact232_Gem_AddDamnage) {
                    impactData += Impact232_Gem_AddDamnage.getInstance().Execute(Mine, confImpact,
                        Model);
                }
                else if (confImpact.type == (int)ImpactType.Impact237_MinionAddDamage) {
                    impactData += Impact237_MinionAddDamage.getInstance().Execute(t, confImpact,
                        Model);
                }
                else if (confImpact.type == (int)ImpactType.Impact306_GetSkillRateByEnemyRelation) {
                    // 根据与目标关系导致的技能强度增减
                    impactData = BattleLogicUtils.getSkillRateByEnemyRelation(Mine, impactData, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.Impact309_HitRandomTargetByHpValue) // 对敌人随机造成伤害
                {
                    impactData += confImpact.data2 * position;
                }
                else if (confImpact.type == (int)ImpactType.Impact482_HitRandomTargetByDemonMinion) {
                    impactData += confImpact.data2 * position;
                }
                else if (confImpact.type == (int)ImpactType.Impact541_HitRandomTargetByDebuff) {
                    impactData += confImpact.data2 * position;
                }
                else if (confImpact.type == (int)ImpactType.Impact324_DirectDamage) {
                    impactData += BattleLogicUtils.addAtkWithLoseHp(Mine, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.Impact332_GetSkillDamageByMinionCount) {
                    impactData += BattleLogicUtils.addAtkWithMinionCount(Mine, confImpact);
                }
                else if (confImpact.type == (int)ImpactType.Impact400_GetSkillRateByEnemyDebuff) {
                    int addDamage = t.getAllDeBuffCount() * confImpact.data1;
                    if (addDamage > confImpact.data2) {
                        addDamage = confImpact.data2;
                    }
                    impactData += addDamage;
                }

                impactData =
                    Impact197.getInstance().getHurterMarkPercent(Mine, t, impactData, confImpact, Model);
                impactData = BattleLogicUtils.AddDamageByBuff(impactData, t, confImpact, Mine, IsSpecialSkill, clearDebuffCount);

                var param518 =
                    Impact518_GrowthMechanism.getInstance()
                        .ExecuteMechanismType2(Mine, confImpact, isLastTarget,
                            out var growthMechanism, out var growthValue);
                if (growthMechanism) {
                    impactData += growthValue;
                    if (param518 != null) {
                        param.sameTimeShow.Add(param518);
                    }
                }

                int baseAtk;
                if (confImpact.type == (int)ImpactType.CLEAR_BUFF_HURT) {
                    baseAtk = BattleLogicUtils.getAtk(Mine, true, false, t);
                }
                else {
                    baseAtk = BattleLogicUtils.getAtk(Mine, true, true, t);
                }

                int elementExtraDamagePercent = 0;
                playAnimDamage = BattleLogicUtils.countSkillHurt(Model, Mine, t, baseAtk,
                    BattleLogicUtils.getDef(t, true, -1, Mine),
                    confImpact.num[level - 1],
                    impactData + powerPercent, fact,
                    BattleLogicUtils.getElementDef(t, Mine.getRelation(), -1),
                    elementExtraDamagePercent +
                    BattleLogicUtils.getElementExtraDamage(confImpact.type,
                        t.getRelation()),
                    Model.getPvpExtraDamage(),
                    Mine.getEquipmentSkillDamageValue(),
                    t.getEquipmentSkillDamageValue(), Model.rand,
                    BattleRandomType.SKILL_HURT_TARGET,
                    Mine.getConfId(),
                    Mine.getPosition(), confSkill.sn,
                    impactFriend, targetFriend, position,
                    Mine.isMonster()
                );

                if (confImpact.type == (int)ImpactType.HIT_RANDOM_ADDBUFF) {
                    playAnimDamage *= System.Math.Max((100 + position * confImpact.data2), 0);
                    playAnimDamage /= 100;
                }

                if (confImpact.type == (int)ImpactType.SKILL_HURT_LAYER_ADD) {
                    playAnimDamage =
                        BattleLogicUtils.getDamageDotLike(t, Mine, confImpact, level,
                            extraParam);
                }

                if (confImpact.type == (int)ImpactType.Impact339_TrueDamage) {
                    playAnimDamage = confImpact.num[level - 1];
                }

                if (elementExtraDamagePercent == -1) {
                    playAnimDamage = 0;
                }
            }

            // Impact450 progress scaling applies to every friend damage type, including common
            // attacks.
            playAnimDamage = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(Mine, playAnimDamage, out var progressResult);

            var ignoreMinionShield = BattleLogicUtils.IgnoreMinionShield(confImpact);
            var hurtParam = new HurtParam() {
                damage = playAnimDamage,
                enableMinionShield = !ignoreMinionShield,
                isSpecialSkill = !commonAttack,    // 特殊攻击
                isMinionAttack = Mine.isMinion(),   // 怪攻击
                isHypnotistAttack = BattleLogicUtils.IsHypnotist(Mine) && !commonAttack // 催眠术师特殊攻击
            };
            t.Hurt(hurtParam);

            playAnimDamage = hurtParam.playAnimDamage;
            int realDamage = hurtParam.realDamage;

            param.t = BattleUnitSnapshot.Allocate(t);
            param.mine = BattleUnitPos.Allocate(Mine);
            param.commonAttack = commonAttack;
            impactAnimParam.t = param.t;
            impactAnimParam.mine = BattleUnitSnapshot.Allocate(Mine);
            impactAnimParam.type = 1;
            impactAnimParam.damage = playAnimDamage;
            impactAnimParam.realDamage = realDamage;


            // 护盾回滚后打 护盾造成的动画效果需调整
            if (t.MBattleUnitHurtAnimParam != null && t.MBattleUnitHurtAnimParam.MinionHurtAnimParam != null) {
                param.sameTimeShow.Add(t.MBattleUnitHurtAnimParam.MinionHurtAnimParam);
            }

            if (!commonAttack) {
                var anim337 = Impact337_EnchantBuff.getInstance().Execute(Mine, t, Model);
                if (anim337 != null) {
                    param.sameTimeShow.Add(anim337);
                }
            }

            if (confImpact.type == (int)ImpactType.ADD_ATK_DEAD_FRIEND && confImpact.data6 == 1 && t.Hp <= 0 && !isTriggeredReviveByImapct66
                && DeadFriends != null && DeadFriends.Count > 0) {
                // The 66 random revive uses the same once-per-instance flag as in
                // ImmediateHurtSkill.
                isTriggeredReviveByImapct66 = true;
                var randomAlliance = Model.rand.nextInt(Model, DeadFriends.Count, BattleRandomType.SELECT_TARGET);
                var revUnit = DeadFriends[randomAlliance];
                if (BattleLogicUtils.isCanRevive(revUnit)) {
                    var currentReviveHp = (int)(revUnit.getMaxHp() * confImpact.data2 / 100f);
                    revUnit.revive(currentReviveHp);
                    Friends.Add(revUnit);

                    var reviveDataAnimParam = new ReviveDataAnimParam() {
                        reviveHp = currentReviveHp,
                        target = BattleUnitSnapshot.Allocate(revUnit),
                        canCanRevive = true,
                        confImpact = confImpact
                    };
                    var param4Revive = new AnimParam4Revive();
                    param4Revive.AddReviveAnim(reviveDataAnimParam);
                    impactAnimParam.sameTimeShow.Add(param4Revive as AnimParamBase);

                    var anim = Impact402_ResistWithRevive.getInstance().Execute(Model);
                    if (anim != null) {
                        if (impactAnimParam.sameTimeShow == null) {
                            impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        impactAnimParam.sameTimeShow.Add(anim);
                    }

                    //敌人复活，触发技能
                    var skillTrigger = Impact529_TriggerSkillWhenEnemyRevive.getInstance()
                        .Execute(t, Model);
                    if (skillTrigger != null) {
                        if (impactAnimParam.sameTimeShow == null) {
                            impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        impactAnimParam.sameTimeShow.Add(skillTrigger);
                    }
                }
            }
        }
        else if (type == ImpactType.RECOVER || type == ImpactType.Impact424) //恢复生命值效果impact
        {
            if (t.Hp > 0) {
                var buff = new BattleBuff(confImpact, this.level);
                var curHp = BattleLogicUtils.getCureMax(t, buff);

                curHp = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(Mine, curHp, out var cureProgressResult);

                // data1 4 also raises the power cap of a target holding a gem blessing, using the
                // impact named by data2.
                if (confImpact.data1 == 4 && Model.TargetHasGemBless(t)) {
                    var conf = ConfImpact.Get(confImpact.data2);
                    if (conf != null) {
                        var anim = Impact235_ChangePowerMax.getInstance().Execute(Mine, t, conf, Model);
                        if (impactAnimParam.sameTimeShow == null) {
                            impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        impactAnimParam.sameTimeShow.Add(anim);
                    }
                }

                if (confImpact.type == (int)ImpactType.Impact424) {
                    var an = Impact17.getInstance().ExecuteExpend1(t, Model);
                    if (impactAnimParam.sameTimeShow == null)
                        impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    if (an != null) {
                        impactAnimParam.sameTimeShow.Add(an);
                    }
                }

                // data1 2 heals and turns any overflow into a shield. The earlier HP and whether
                // the target was full are passed to the converter.
                if (confImpact.data1 == 2) // 溢出转血盾
                {
                    var isOriginFull = t.getMaxHp() == t.Hp;
                    var originHp = t.Hp;
                    t.Recover(curHp, RecoverType.RecoverSkill);
                    var anim = ImpactOverFlowConvert.getInstance().Execute(t, Model, confImpact, curHp,
                        isOriginFull, originHp);
                    if (anim != null) {
                        impactAnimParam.OverFlowConvertAnimParam = (anim as ImpactOverFlowConvertAnimParam);
                    }
                }
                else {
                    if (confImpact.data1 == 1) {
                        ///按照魔灵数目恢复
                        curHp += ((int)(t.GetDemonMinionCount() * t.getMaxHp() * confImpact.data2 / 100f));
                    }

                    t.Recover(curHp, RecoverType.RecoverSkill);
                }

                impactAnimParam.BattleUnitRecoverAnimParam = t.MBattleUnitRecoverAnimParam;
                if (cureProgressResult && impactAnimParam.BattleUnitRecoverAnimParam != null) {
                    impactAnimParam.BattleUnitRecoverAnimParam.IsSuccessResetByImpact450 = true;
                }
            }
        }
        else if (type == ImpactType.REVIVE) //复活
        {
            // A unit that cannot be revived still gets an animation record with canCanRevive
            // false.
            bool canRevive = BattleLogicUtils.isCanRevive(t);
            if (BattleLogicUtils.isCanRevive(t)) {
                // A martyr revives from its configured max HP. Example: num 100, max 5000 and rate
                // 30 give 1600.
                int reviveHp = confImpact.num[level - 1] + (t.IsMartyrState() ? t.getConfMaxHp() : t.getMaxHp()) *
                    confImpact.rate[level - 1] / 100;
                t.revive(reviveHp);
                Friends.Add(t);
                alreadyRevive = true;

                impactAnimParam.reviveHp = reviveHp;
            }

            impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            impactAnimParam.canCanRevive = canRevive;

            if (canRevive) {
                var anim = Impact402_ResistWithRevive.getInstance().Execute(Model);
                if (anim != null) {
                    if (impactAnimParam.sameTimeShow == null) {
                        impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    impactAnimParam.sameTimeShow.Add(anim);
                }


                var martyrBuff = t.getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0, false);
                if (martyrBuff != null) {
                    var martyrExitAnim = (Impact507_MartyrBuff.getInstance().ExitMartyrState(t, Model, martyrBuff));
                    if (martyrExitAnim != null) {
                        if (impactAnimParam.sameTimeShow == null) {
                            impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }

                        impactAnimParam.sameTimeShow.Add(martyrExitAnim);
                    }
                }


                //敌人复活，触发技能
                var skillTrigger = Impact529_TriggerSkillWhenEnemyRevive.getInstance()
                    .Execute(t, Model);
                if (skillTrigger != null) {
                    if (impactAnimParam.sameTimeShow == null) {
                        impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                    }
                    impactAnimParam.sameTimeShow.Add(skillTrigger);
                }
            }
        }
        else if (type == ImpactType.Impact371_ReviveByProbability) {
            // Impact371 first revives the dead friend with the highest attack, then rolls for each
            // other dead friend.
            if (DeadFriends != null && DeadFriends.Count > 0) {
                impactAnimParam.animParam4Revive = new AnimParam4Revive();
                List<AbstractBattleUnit> reviveTargetFriends = new List<AbstractBattleUnit>();
                reviveTargetFriends.AddRange(DeadFriends);
                AbstractBattleUnit confImpactTarget = BattleLogicUtils.GetMaxAtk4Revive(reviveTargetFriends);
                if (confImpactTarget != null) {
                    reviveTargetFriends.Remove(confImpactTarget);
                    if (BattleLogicUtils.isCanRevive(confImpactTarget)) {
                        int reviveHp = (confImpactTarget.IsMartyrState() ? confImpactTarget.getConfMaxHp() : confImpactTarget.getMaxHp()) * confImpact.data1 / 100;
                        confImpactTarget.revive(reviveHp);
                        Friends.Add(confImpactTarget);

                        var reviveDataAnimParam = new ReviveDataAnimParam() {
                            target = BattleUnitSnapshot.Allocate(confImpactTarget),
                            canCanRevive = true,
                            confImpact = confImpact,
                            reviveHp = reviveHp
                        };
                        impactAnimParam.animParam4Revive.AddReviveAnim(reviveDataAnimParam);

                        var anim = Impact402_ResistWithRevive.getInstance().Execute(Model);
                        if (anim != null) {
                            if (impactAnimParam.sameTimeShow == null) {
                                impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                            }
                            impactAnimParam.sameTimeShow.Add(anim);
                        }


                        var martyrBuff = confImpactTarget.getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0, false);
                        if (martyrBuff != null) {
                            var martyrExitAnim = (Impact507_MartyrBuff.getInstance().ExitMartyrState(confImpactTarget, Model, martyrBuff));
                            if (martyrExitAnim != null) {
                                if (impactAnimParam.sameTimeShow == null) {
                                    impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                                }

                                impactAnimParam.sameTimeShow.Add(martyrExitAnim);
                            }
                        }

                        //敌人复活，触发技能
                        var skillTrigger = Impact529_TriggerSkillWhenEnemyRevive.getInstance()
                            .Execute(t, Model);
                        if (skillTrigger != null) {
                            if (impactAnimParam.sameTimeShow == null) {
                                impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                            }
                            impactAnimParam.sameTimeShow.Add(skillTrigger);
                        }
                    }
                }

                var matchCount = BattleLogicUtils.getMatchItemCountByType(Model, confImpact.data2);
                // The chance per other friend is the level rate plus matches × data3, capped at
                // data4. Example: 20 + 3 × 10 = 50, capped at 40.
                var currentProRate = confImpact.rate[level - 1] + matchCount * confImpact.data3;
                if (currentProRate > confImpact.data4) {
                    currentProRate = confImpact.data4;
                }

                for (int i = 0; i < reviveTargetFriends.Count; i++) {
                    if (BattleLogicUtils.isSuccess(Model, currentProRate,
                            Model.rand, BattleRandomType.ImpactRandomSuccess,
                            confImpact.sn
                        )) {
                        var revUnit = reviveTargetFriends[i];
                        if (revUnit != null
                            && BattleLogicUtils.isCanRevive(revUnit)) {
                            var currentReviveHp = revUnit.getMaxHp() * confImpact.data1 / 100;
                            revUnit.revive(currentReviveHp);
                            Friends.Add(revUnit);
                            var reviveDataAnimParam = new ReviveDataAnimParam() {
                                target = BattleUnitSnapshot.Allocate(revUnit),
                                canCanRevive = true,
                                confImpact = confImpact,
                                reviveHp = currentReviveHp
                            };
                            impactAnimParam.animParam4Revive.AddReviveAnim(reviveDataAnimParam);
                        }
                    }
                }
            }
        }
        else if (confImpact.type == (ushort)ImpactType.Impact549_ReviveByDeadFriendNum) {
            // Impact549 may add revived units to Friends through the ref argument.
            var paramTmp = Impact549_ReviveByDeadFriendNum.getInstance()
                .Execute(Mine, DeadFriends, Model, confImpact, level, ref Friends);
            if (paramTmp != null) {
                if (impactAnimParam.sameTimeShow == null)
                    impactAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                impactAnimParam.sameTimeShow.Add(paramTmp);
            }
        }
        else if (confImpact.type == (ushort)ImpactType.RESET_MATCH) {
            // Resets the match-3 board and keeps its animation.
            ManagerBase<CalculateManager>.inst().resetMatch3(Model, Model.getGridsModel());
            param.resetMatch3AnimParam = ManagerBase<CalculateManager>.inst().resetMatch3Param;
        }
        else if (confImpact.type == (ushort)ImpactType.POWER_PERCENT && confImpact.data6 == 2) {
            // Adds the buff, then raises its attack count by the debuffs cleared in this cast,
            // capped at data5. Example: 5 cleared with data5 3 adds 3.
            var sametime = new AnimParam4SameTimeShow();
            var anim = ImpactAddBuff.getInstance().Execute(-1, -1, false, t, confImpact, level, Mine, Model,
                confSkill.sn, 0, selectedTarget4Hurt, oldSelectTargetList);
            if (anim != null) {
                sametime.Add(anim);
            }

            var buff = t.getBuffWithSn(confImpact.sn);
            if (buff != null) {
                var addAttackedNum = Math.Min(confImpact.data5, clearDebuffCount);
                buff.attackNum += addAttackedNum;
                var buffsParam = new AnimParam4Buffs();
                buffsParam.Allocate(t, true, false);
                sametime.Add(buffsParam);
                paramObject = sametime;
            }
        }
        else {
            // Other friend effects use the generic dispatch with no element values.
            paramObject =
                ExecuteImpact(t, confSkill, level, confImpact, -1, -1,
                    false, position, -1);
        }

        if (isLastTarget) {
            // Same 270 power bonus on the last target as on the enemy side.
            if (confImpact.type == (ushort)ImpactType.CLEAR_DEBUFF || confImpact.type == (ushort)ImpactType.TALENTS_Resist_74) {
                if (clearDebuffCount > 0) {
                    var buffs = Mine.GetAllBuffWithType(ImpactType.Impact270_ADD_DAMAGE_By_ClearDebuffCount);
                    if (buffs != null && buffs.Count > 0) {
                        var buff = buffs[0];
                        var conf = buff.getConf();
                        if (buff != null && conf.data3 == 1) {
                            int value = conf.data1 * clearDebuffCount;
                            if (value > conf.data2) {
                                value = conf.data2;
                            }

                            if (value > 0) {
                                Mine.AddPower(value);
                                impactAnimParam.MBattleUnitAddPowerAnimParam = Mine.MBattleUnitAddPowerAnimParam;
                                impactAnimParam.power = value;
                                impactAnimParam.mine = BattleUnitSnapshot.Allocate(Mine);
                            }
                        }
                    }
                }
            }
        }

        FriendAnimParamAssignment(param, paramObject, confImpact.type);
    }

// 导致技能效果成功后者的 Impact
    protected virtual object ExecuteImpact(AbstractBattleUnit t, ConfSkill confSkillParam,
        int levelParam,
        ConfImpact confImpact, int elementReflectBuff, int elementPCount, bool isProtect,
        int position, int totalHurtCount) {
        // Dispatches a non-damage impact by type to its handler and returns the animation object,
        // or null. Several handlers update this instance's counters through ref arguments
        // (clearBuffCount, clearDebuffCount, clearMinionCount and others), which later impacts of
        // the cast read. Buff-group types without a case are added as buffs.
        object o = null;
        switch (confImpact.type) {
            case (ushort)ImpactType.DAMAGE_RECEIVE:
            case (ushort)ImpactType.DAMAGE_RECEIVE_NEW:
            {
                // Uses the lifesteal and rebound amounts gathered by earlier damage impacts of
                // this cast.
                o = Impact150.getInstance().Execute(Model, Mine, t, damageList, confImpact, reboundHurtRateList);
                break;
            }
            case (ushort)ImpactType.POWER:
            {
                o = ImpactPower.getInstance().LogicFun(elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Model, Mine);
                break;
            }
            case (ushort)ImpactType.CLEAR_BUFF:
            {
                // The cleared count feeds the specified-effect target types and Impact294. The
                // handler is told whether this is the last target.
                o = ImpactClearBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Model, Mine, ref clearBuffCount, position == totalHurtCount - 1);
                break;
            }
            case (ushort)ImpactType.CLEAR_DEBUFF:
            {
                // The cleared debuff count feeds the 270 power bonus, the POWER_PERCENT attack
                // count and AddDamageByBuff.
                o = ImpactClearDebuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Model, Mine, ref clearDebuffCount);
                break;
            }
            case (ushort)ImpactType.CLEAR_MINION_SN:
            {
                o = Impact153.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.CLEAR_ALL_MINION: // 清除目标敌人全体魔灵
            {
                // The cleared minion count raises Impact347 damage later in the cast.
                o = Impact178.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, ref clearMinionCount);
                break;
            }
            case (ushort)ImpactType.ADD_BUFF_KILL: {
                // Compares the enemy count against the pre-cast snapshot oldFighterNum.
                o = Impact171.getInstance().Execute(Model, Targets, Mine, t, oldFighterNum,
                    elementReflectBuff, elementPCount, isProtect, confImpact, levelParam, selectedTarget4Hurt, oldSelectTargetList);
                break;
            }
            case (ushort)ImpactType.CLEAR_ALL_DEBUFF:
            {
                o = ImpactClearDebuffAll.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Mine, Model);
                break;
            }
            case (ushort)ImpactType.CLEAR_All_GOOD_BUFF:
            {
                o = ImpactClearBuffAll.getInstance().Execute(Model, elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam);
                break;
            }
            case (ushort)ImpactType.CLEAR_BUFF_WITH_GROUP:
            {
                o = ImpactClearBuffGroup.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact);
                break;
            }
            case (ushort)ImpactType.SECOND_BUFF_KILL:
            {
                o = Impact179.getInstance()
                    .Execute(Model, elementReflectBuff, elementPCount, false, t, confImpact, levelParam, Mine, selectedTarget4Hurt, oldSelectTargetList);
                break;
            }
            case (ushort)ImpactType.CHANGE_MAX_HP:
            {
                o = Impact160.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.STEAL_MINION:
            {
                o = Impact186.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Mine, Model);
                break;
            }
            case (ushort)ImpactType.ADD_MINION_ATK_RATE:
            {
                o = Impact189.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.TRIGGER_ONE_DOT:
            {
                o = Impact192.getInstance().Execute(confImpact, t, Model);
                break;
            }
            case (ushort)ImpactType.SUPER_MANA_COW:
            {
                o = Impact195.getInstance().Execute(Mine, t, confImpact);
                break;
            }
            case (ushort)ImpactType.CONDITION_SELECT:
            {
                // Condition-select impacts receive this instance so they can run more of the cast.
                o = Impact194.getInstance().Execute(this, Mine, t, confSkillParam, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.ADD_HP_KILL_196:
            {
                o = Impact196.getInstance().Execute(Mine, t, confImpact);
                break;
            }
            case (ushort)ImpactType.HURTER_MARK_197:
            {
                o = Impact197.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, Mine, t, confImpact, levelParam, confSkillParam, Model);
                break;
            }
            case (ushort)ImpactType.ADDDEBUFFROUND_199:
            {
                o = Impact199.getInstance().excute(elementReflectBuff, elementPCount, isProtect, Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Add_Minion_To_Enemy_207:
            {
                o = Impact207_AddMinionOnTarget.Execute(elementReflectBuff, elementPCount, isProtect, Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Copy_Minion_To_Max_208: // 自身随机召唤怪物
            {
                o = Impact208_CopyMinionToMax.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Swap_Position_With_The_Center_Gay_211:
            {
                o = Impact98.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Model, false);
                break;
            }
            case (ushort)ImpactType.Assigned_Colors_220:
            {
                o = Impact220_Assigned_Colors.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Impact_218_Pumpkin_Bomb:
            {
                o = Impact218_Pumpkin_Bomb.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Change_Dot_To_Hot_219:
            {
                // 将场上随机另种灵珠转为另一种灵珠
                o = Impact219_Change_Dot_To_Hot.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Generate_N_Gem_228: {
                o = Impact228_CreateDragonSlayerGem_Spell.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Trigger_Gem_Damage_226: {
                o = Impact226_Trigger_Gem_Damage.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Gem_Cure_225: {
                o = Impact225_Gem_Num_Cure.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Infect_Debuff_227:
            {
                o = Impact227_Infect_Debuff.getInstance().Execute(Mine, t, confImpact, levelParam, Model, selectedTarget4Hurt, oldSelectTargetList);
                break;
            }
            case (ushort)ImpactType.Rise_Max_HP_221: {
                o = Impact221_Inc_CurMaxHP.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.SUMMON_MINION:
            case (ushort)ImpactType.TALENTS_Companion_72: {
                // Summons use the field level instead of levelParam.
                o = Impact49.getInstance().Execute(t, confImpact, level, Mine, false, Model);
                break;
            }
            case (ushort)ImpactType.TALENTS_Resist_74: {
                o = ImpactClearDebuff.getInstance().Execute(elementReflectBuff, elementPCount, false, t, confImpact, Model, Mine, ref clearDebuffCount);
                break;
            }
            case (ushort)ImpactType.CLEAR_BUFF_DEBUFF:
            {
                // Without element interference, the target's buffs and debuffs are added to
                // clearBuffNum before they are cleared, for Impact88 damage.
                if (isHaveImpact88 && elementPCount == -1 && isProtect == false && elementReflectBuff == -1) {
                    clearBuffNum += t.getBuffAndDebuffCount();
                }

                o = ImpactClearBuffDebuff.getInstance().Execute(elementReflectBuff, elementPCount, false, t, confImpact, Mine, Model);
                break;
            }
            case (ushort)ImpactType.ADD_POWER_KILL:
            {
                // Compares enemy minions against the pre-cast snapshot oldMinionNum.
                o = Impact92.getInstance().Execute(Targets, oldMinionNum, confImpact, Mine, Model);
                break;
            }
            case (ushort)ImpactType.ADD_MINION:
            {
                o = Impact113.getInstance().Execute(t, confImpact, level, Mine, false, Model);
                break;
            }
            case (ushort)ImpactType.SKILL_CONSUME_HP:
            {
                o = Impact130.getInstance().Execute(elementReflectBuff, elementPCount, false, t, confImpact, level, Mine, Model);
                break;
            }
            case (ushort)ImpactType.KILL_UNIT_GET_MANA:
            {
                // Compares against the pre-damage snapshots taken by initBattleImpact133.
                o = Impact133.getInstance().Execute(Targets, killHumanNum, killMinionNum, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.RECOVER_PRO:
            {
                o = Impact135.getInstance().Execute(Model, Mine, t, confImpact, level, 0);
                break;
            }
            case (ushort)ImpactType.SUMMON_MINION_RATE:
            {
                o = Impact148.getInstance().Execute(t, confImpact, level, Mine, false, Model);
                break;
            }
            case (ushort)ImpactType.ADD_ATTACK_ROUND:
            {
                o = ImpactAddAttackRound.getInstance().Execute(elementPCount, isProtect, t, confImpact, level);
                break;
            }
            case (ushort)ImpactType.GET_TARGET_BUFFS:
            {
                o = Impact97.getInstance().Execute(Mine, elementReflectBuff, elementPCount, isProtect, t, confImpact, position == totalHurtCount - 1, Model);
                break;
            }
            case (ushort)ImpactType.HIT_RANDOM_HAVE_MINION:
            {
                o = Impact100.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, level);
                break;
            }
            case (ushort)ImpactType.RANDOM_ENEMY_POS:
            {
                o = Impact98.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Model, true);
                break;
            }
            case (ushort)ImpactType.CLEAR_RANDOM_BUFF:
            {
                o = ImpactClearRandomBuff151.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Model, Mine);
                break;
            }
            case (ushort)ImpactType.STEAL_RANDOM_BUFF:
            {
                o = Impact158.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Mine, Model);
                break;
            }
            case (ushort)ImpactType.CLEAR_RANDOM_MINION:
            {
                o = Impact159.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, level, Model);
                break;
            }
            case (ushort)ImpactType.GIVE_ENEMY_DEBUFF:
            {
                o = Impact167.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, position == totalHurtCount - 1, Model, out _);
                break;
            }
            case (ushort)ImpactType.Impact_235_ChangePowerMax: // 击杀目标改变能量上限
            {
                o = Impact235_ChangePowerMax.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact236_STEAL_MANA: // 钢铁强袭
            {
                o = Impact236_STEAL_MANA.getInstance().Execute(Mine, t, confImpact, level, Model);
                break;
            }
            case (ushort)ImpactType.Impact238_TriggleBuffSkill: // 触发B技能
            {
                o = Impact238_TriggleBuffSkill.getInstance().Execute(t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact241_ConditionSelectSkillNew: {
                o = Impact241_ConditionSelectSkillNew.getInstance().Execute(this, Mine, t, confSkillParam,
                    confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact243_CellCure:
            {
                o = Impact243_CellCure.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Impact255_RecoverAllMinAdd:
            {
                o = Impact255_RecoverAllMinAdd.getInstance().Execute(t, confImpact, level, Model);
                break;
            }
            case (ushort)ImpactType.Impact261_GEM_COUNTTriggerSkill:
            {
                o = Impact261_GEM_COUNTTriggerSkill.getInstance().Execute(Model, Mine, t, confImpact, SelectedTarget);
                break;
            }
            case (ushort)ImpactType.Impact264_Steal_Atk: {
                o = Impact264_Steal_Atk.getInstance().Execute(Model, Mine, t, confImpact, level);
                break;
            }
            case (ushort)ImpactType.Impact277: // 单角色累积治疗
            {
                o = Impact277_AccumulateRecover.getInstance().Execute(Model, Mine, t, confImpact, level);
                break;
            }
            case (ushort)ImpactType.Impact278: // 单体角色累积施加状态后触发指定状态
            {
                o = Impact278_AccumulateAddBuff.getInstance().Execute(Model, elementReflectBuff, elementPCount, isProtect, t, confImpact, level, Mine);
                break;
            }
            case (ushort)ImpactType.Impact279_CreateDreamCell:
            {
                o = Impact279_CreateDreamCell.getInstance().Execute(Model, Mine, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact281_AddRoundLimit:
            {
                o = Impact281.getInstance().Execute(Mine, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact282_StrengthenMatchItemOnSkill:
            {
                o = Impact282.getInstance().Execute(Mine, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact287_GenerateBuffByCount: {
                o = Impact287_GenerateBuffByCount.getInstance().Execute(Model, elementReflectBuff, elementPCount, isProtect, t,
                    confImpact, levelParam, Mine, selectedTarget4Hurt, oldSelectTargetList, this, position);
                break;
            }
            case (ushort)ImpactType.Impact293_ReplaceMinion: {
                o = Impact293_ReplaceMinion.getInstance().Execute(t, confImpact, level, Mine, Model, false);
                break;
            }
            case (ushort)ImpactType.Impact295_MacroMechanism: {
                o = Impact295_MacroMechanism.getInstance().Execute(Model, elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Mine, selectedTarget4Hurt, oldSelectTargetList);
                break;
            }
            case (ushort)ImpactType.Impact298_TransferAllBuffAndDoEffect: {
                o = Impact298_TransferAllBuffAndDoEffect.getInstance().Execute(Mine, elementReflectBuff, elementPCount, isProtect, t,
                    confImpact, position == totalHurtCount - 1, Model);
                break;
            }
            case (ushort)ImpactType.Impact304_TriggerBySkillRotation: {
                o = Impact304_TriggerBySkillRotation.getInstance().Execute(Mine, t, confImpact, level, Model);
                break;
            }
            case (ushort)ImpactType.Impact305_ResetBuffEffect: // 重置指定状态结束效果
            {
                o = Impact305_ResetBuffEffect.getInstance().Execute(Mine, t, confImpact, Model, position == totalHurtCount - 1, ref isResetSuccessByImpact305);
                break;
            }
            case (ushort)ImpactType.Impact307_BeheadingMechanism: // 击杀目标触发技能
            {
                o = Impact307_BeheadingMechanism.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact308_GreateDragonGemsByRuneRelation: // 按火水灵血脉比例生成对应灵珠
            {
                o = Impact308_GreateDragonGemsByRuneRelation.getInstance().Execute(Mine, t, confImpact, levelParam, Model);
                break;
            }
            case (ushort)ImpactType.Impact315_DiffusiondebufftoEnemy: {
                o = Impact315_DiffusiondebufftoEnemy.getInstance().Execute(this, position, elementReflectBuff, elementPCount, false, t, confImpact, Mine, Model, selectedTarget4Hurt, oldSelectTargetList);
                break;
            }
            case (ushort)ImpactType.Impact323_LengthenBUFF_TYPE_BUFFRemainRound: // 对我方buff_type中X类buff，延长Y回合
            {
                o = Impact323_LengthenBUFF_TYPE_BUFFRemainRound.getInstance().Excute(confImpact, t);
                break;
            }
            case (ushort)ImpactType.Impact327_EnhanceDragonSlayer:
            {
                o = Impact327_EnhanceDragonSlayer.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact329_EnhanceDemonMinion:
            {
                o = Impact329_EnhanceDemonMinion.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact333_TransferDebuffAddDamage:
            {
                o = Impact333_TransferDebuffAddDamage.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, position == totalHurtCount - 1, Model);
                break;
            }
            case (ushort)ImpactType.Impact341_SummonMinion: {
                o = Impact341_SummonMinion.getInstance().Execute(confImpact, level, Mine, Model);
                break;
            }
            case (ushort)ImpactType.Impact348_MinionSuckBlood:
            {
                o = Impact348_MinionSuckBlood.getInstance().Execute(Mine, t, confImpact, Model, position == totalHurtCount - 1, ref killTargetCountByImpact348);
                break;
            }
            case (ushort)ImpactType.Impact357_DisperseDebuffAddHp:
            {
                o = Impact357_DisperseDebuffAddHp.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, Mine, ref Impact357clearBuffCount);
                break;
            }
            case (ushort)ImpactType.Impact366_ClearMinionRecoverHpAndPower: // 清除目标的桔灵，累积回血，回能
            {
                o = Impact366_ClearMinionRecoverHpAndPower.getInstance().Execute(Mine, elementReflectBuff, elementPCount, isProtect, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact376_TriggerAllDotHurt:
            {
                o = Impact376_TriggerAllDotHurt.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact383_TriggerHurtByBuffCount: {
                o = Impact383_TriggerHurtByBuffCount.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact386_ReplaceMinionWithDamage: {
                o = Impact386_ReplaceMinionWithDamage.getInstance().Execute(Mine, t, Model, confImpact, ref isTriggeredClearByImpact386);
                break;
            }
            case (ushort)ImpactType.Impact394_NewRecoverHp:
            {
                o = Impact394_NewRecoverHp.getInstance().Execute(t, confImpact, level);
                break;
            }
            case (ushort)ImpactType.Impact399_TransferDemonMinion:
            {
                o = Impact399_TransferDemonMinion.getInstance().Execute(Mine, t, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact404_HurtWithDotCount: {
                o = Impact404_HurtWithDotCount.getInstance().Execute(Mine, t, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact409_ReduceEnergyRepeat: {
                o = Impact409_ReduceEnergyRepeat.getInstance().Execute(Targets, Mine, t, confImpact, Model, level);
                break;
            }
            case (ushort)ImpactType.Impact415: {
                o = Impact415.getInstance().Execute(Mine, t, Model, confImpact, Targets);
                break;
            }
            case (ushort)ImpactType.Impact418: {
                o = ImpactCreateSpecialGem.getInstance().GenerateImpact418SpecialGem(Mine, t, confImpact, Model, false);
                break;
            }
            case (ushort)ImpactType.Impact421_AddGemLevelMaxMana: {
                o = Impact421_AddGemLevelMaxMana.getInstance().Execute(t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact425: {
                o = Impact425.getInstance().LogicFun(elementReflectBuff, elementPCount, isProtect, t, confImpact, levelParam, Model, Mine);
                break;
            }
            case (ushort)ImpactType.Impact426: {
                o = ImpactCreateSpecialGem.getInstance().GenerateLevelInitSpecialGem(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact444_TriggerSkillByColor:
            {
                o = Impact444TriggerSkillByColor.Execute(Mine, SelectedTarget, Model, confImpact, levelParam);
                break;
            }
            case (ushort)ImpactType.Impact448_EnhanceSpecialGem: {
                o = Impact448_EnhanceSpecialGem.getInstance().Execute(Mine, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact451_AddDebuffRoundByCount:
            {
                o = Impact451_AddDebuffRoundByCount.getInstance().Execute(Mine, t, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact453_AddDemonMinionAtkAndHp:
            {
                o = Impact453_AddDemonMinionAtkAndHp.getInstance().Execute(t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact462_ClearMinionAndReduceMaxHp:
            {
                o = Impact462.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, ref clearMinionCount);
                break;
            }
            case (ushort)ImpactType.Impact472_ChaseAttackByAtk: {
                o = Impact472_ChaseAttackByAtk.getInstance().Execute(Mine, t, confImpact, Model, level);
                break;
            }
            case (ushort)ImpactType.Impact476_TriggerSkillByPosition: {
                o = Impact476_TriggerSkillByPosition.getInstance().Execute(Mine, t, confImpact, Model, level);
                break;
            }
            case (ushort)ImpactType.Impact479_ProtectBuffFromClear: {
                o = Impact479_ProtectBuffFromClear.getInstance().Execute(t, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact481_TransBuffAndRecover: {
                o = Impact481_TransBuffAndRecover.getInstance().Execute_TransAllBuff(t, Mine, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact483_TriggerSkillByTeamColorHero: {
                o = Impact483_TriggerSkillByTeamColorHero.getInstance().Execute(t, Mine, Model, confImpact,
                    level);
                break;
            }
            case (ushort)ImpactType.Impact492_BeheadingMechanismNew:
            {
                o = Impact492_BeheadingMechanismNew.getInstance().Execute(Mine, t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact497_AddBuffByTargetColor: {
                o = Impact497_AddBuffByTargetColor.getInstance().Execute(Mine, t, Model, confImpact);
                break;
            }
            case (ushort)ImpactType.Impact503_ChaseAttackByMinionCount: {
                o = Impact503_ChaseAttackByMinionCount.getInstance().Execute(Mine, SelectedTarget, confImpact, Model,
                    level);
                break;
            }
            case (ushort)ImpactType.Impact506_ClearRandomDebuff: {
                o = Impact506_ClearRandomDebuff.getInstance().Execute(t, confImpact, Model);
                break;
            }
            case (ushort)ImpactType.Impact514_CopyOneDemonMinionToEnemy:
            {
                o = Impact514_CopyOneDemonMinionToEnemy.getInstance().Execute(Mine, t, Model);
                break;
            }
            case (ushort)ImpactType.Impact527_BloodSuckingAndRecover:
            {
                o = Impact527_BloodSuckingAndRecover.getInstance().Execute(Mine, t, Model, confImpact, level);
                break;
            }
            case (ushort)ImpactType.Impact532_TransferDebuffWithSelectTarget: {
                o = Impact532_TransferDebuffWithSelectTarget.getInstance().Execute(Mine, t, Model, confImpact, position == totalHurtCount - 1);
                break;
            }
            case (ushort)ImpactType.Impact538_ResetDotRound:
            {
                o = Impact538_ResetDotRound.getInstance().Execute(t, Model);
                break;
            }
            case (ushort)ImpactType.Impact539_AccumulateReducePower: {
                o = Impact539_AccumulateReducePower.getInstance().Execute(Mine, t, Model, confImpact,
                    level);
                break;
            }
            case (ushort)ImpactType.Impact548_ReduceBaseDef:
            {
                o = Impact548_ReduceBaseDef.getInstance().Execute(t, Model, confImpact, level);
                break;
            }
            case (ushort)ImpactType.Impact553_DestoryDemonMinonAndTriggerSkill:
            {
                o = Impact553_DestoryDemonMinonAndTriggerSkill.getInstance().Execute(t, Mine, Model, confImpact);
                break;
            }
            default:
            {
                // Types without a case are added as buffs when their buff group is a buff type.
                // Otherwise a warning is logged and nothing happens.
                if (BattleLogicUtils.isBuffType(confImpact.buffGroup)) {
                    o = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, false, t, confImpact, level, Mine, Model, confSkill.sn, 0, selectedTarget4Hurt, oldSelectTargetList);
                }
                else {
                    HotLog.Warn("<color=#FF60a3>不好,impact的sn:{0}配置的类型:{1}没有逻辑处理</color>", confImpact.sn, (ImpactType)(ushort)confImpact.type);
                }
                break;
            }
        }

        return o;
    }
}
}
