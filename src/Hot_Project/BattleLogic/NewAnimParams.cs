/*
 * Replay records for the flow of a match-3 battle round: hero skill attacks, match attacks, the
 * human and enemy round-end steps, enemy attack chains, round begin and wave refresh, and S2 skill
 * use. Playback follows references between records, so one round forms a tree. BMEndRoundAnimParam
 * links to BeginRoundAnimParam and to BMNextWaveAnimParam, EnemyAttackNextAnimaParam and
 * MinionsAttackAnimParam each point to another record of their own type, and a null link ends a
 * branch. Some collections are created with their record and others stay null until assigned, so
 * readers must check them.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;


namespace Hot_Project.BattleLogic
{
    #region 英雄和怪物的攻击逻辑表演参数
    //英雄技能攻击的动画参数
    public class BMHeroSkillAttackAnimParam : BaseAnimParam
    {
        //伤害表演参数 英雄攻击
        public BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam;    
        //检查英雄死亡 英雄攻击的死亡检查在这里
        public BMHumanRoundEndParam bMHumanRoundEndParam;       
        //检查怪物死亡 这个时候直接完成怪物攻击英雄等创新buff了
        public BMEnemyRoundEndAnimParam BMEnemyRoundEndAnimParam;

        //敌人死亡
        public BMEndRoundAnimParam bMEndRoundAnimParam;
        
        //主动技事件
        public TriggerSkillAnimParam  triggerSkillAnimParam;
    }

    //副消表演参数
    public class CommonAttackAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Five fixed slots filled by SetFinnalData, which needs at most five heroes, since a sixth
        /// index would throw IndexOutOfRangeException; unused slots stay null.
        /// </summary>
        public BattleUnitSnapshot[] finnalHeroPowerMap = new BattleUnitSnapshot[5];
        public List<VanishGridFightData> fightDatas;
        /// <summary>
        /// deadHero and deadEnemy start empty and are filled by AddDeadHero and AddDeadEnemy, which
        /// store indices with different offsets.
        /// </summary>
        public List<int> deadHero = new List<int>();
        public List<int> deadEnemy = new List<int>();
        /// <summary>
        /// Typed as object, so readers must cast both this and roundEndInfo to whatever type the
        /// writer stored.
        /// </summary>
        public object MinionData = null;
        public object roundEndInfo = null;
        public bool isEnd = false;
    
        public int comboNum;
        public bool allDead = false;
    
        // 消除子卡数量
        public int num;
        
        /// <summary>
        /// Stores the hero's index unchanged, unlike AddDeadEnemy.
        /// </summary>
        public void AddDeadHero(BattleHero hero)
        {
            deadHero.Add(hero.getIndex());
        }

        /// <summary>
        /// Stores the monster's index minus one, so a monster whose getIndex returns 3 is recorded
        /// as 2.
        /// </summary>
        public void AddDeadEnemy(BattleMonster monster)
        {
            deadEnemy.Add(monster.getIndex() - 1);
        }

        /// <summary>
        /// Snapshots heroes[i] into slot i; a null list counts as zero heroes, and slots past the
        /// count keep whatever an earlier call left there.
        /// </summary>
        public void SetFinnalData(List<BattleHero> heros)
        {
            // 更新英雄的当前能量数据
            int heroCount = heros == null ? 0 : heros.Count;
            for (int i = 0; i < heroCount; i++)
            {
                BattleHero hero = heros[i];
                finnalHeroPowerMap[i] = BattleUnitSnapshot.Allocate(hero);
            }
        }
    }

    //消结束了轮次结束的表演逻辑
    public class BMMatch3ResultAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Records come out in the order they were enqueued, and ConcurrentQueue also allows
        /// enqueuing from several threads.
        /// </summary>
        public ConcurrentQueue<BaseAnimParam> paramQueue = new ConcurrentQueue<BaseAnimParam>();
    }
    
    public class CheckHumanKillAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Both lists start empty on each instance.
        /// </summary>
        public List<BattleUnitDeadAnimParam> deadEnemys = new List<BattleUnitDeadAnimParam>();
        public List<BattleUnitDeadAnimParam> deadHeros = new List<BattleUnitDeadAnimParam>();
    }
    #endregion

    #region 战斗
    /// <summary>
    /// A plain holder rather than a BaseAnimParam, so creating it writes no log line; it repeats
    /// the end, death and weak point fields of AfterCommonAttackParam and can also hold one.
    /// </summary>
    public class AnimaData
    {
        public bool hasWeakData;
        public bool isEnd;
        public bool allDead;
        public WeakPointData weakPointData;
        public bool allDeadByHeroMinionAttack;
        public AfterCommonAttackParam afterCommonAttackParam;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<int> deadEnemys;      
    }
    //消结束了轮次逻辑处理的表演逻辑
    public class AfterCommonAttackParam : BaseAnimParam
    {
        /// <summary>
        /// Every field takes its default value: false for the flags and null for the links and
        /// lists.
        /// </summary>
        public bool isEnd;
        public bool allDead;
        public List<int> deadEnemys;
        public HeroMinionAttackAnimParam heroMinionAttackAnimParam;
        public WeakPointData weakPointData;
        public List<Impact102AnimParam> Impact102AnimParamList; //回合结束后生命溢出会变成护盾
        public bool flag1;
        public bool flag2;
        public bool flag3;
        public bool flag4;
        public bool flag5;
        public bool flag6;
        public bool flag7;
    }

    public class WeakPointData
    {
        public int pos;
    }

    public class HeroMinionAttackAnimParam : BaseAnimParam
    {
        public MinionsAttackAnimParam minionsAttackAnimParam;//随从表演计划
    }
    
    //随从的表现计划
    public class MinionsAttackAnimParam : BaseAnimParam
    {
        public bool enemyAttack;
        public HeroConfusionAttackAnimaParam heroConfusionAttackAnimaParam;//英雄怪物混乱攻击
        public HeroMinionAttackCallBackAnimParam heroMinionAttackCallBackAnimParam;
        
        /// <summary>
        /// Created empty, while subAnimParam and the other record links start null.
        /// </summary>
        public List<int> heroMinions = new List<int>();//怪物的随从
        public List<BattleSkillDoEffectAnimParam> doEffectAnimParam = new List<BattleSkillDoEffectAnimParam>();
        //随机随从的表演计划
        public MinionsAttackAnimParam subAnimParam;
        public int minionID;

        //这个随从是不是打死了阵营
        public bool allEnemiesDead;
        public bool allHeroDead;

        //代表这个paramm下面是没有随机的
        public bool hasNoMinion;
        
    }
    
    //伤害之后英雄随从回合的逻辑合辑
    public class HeroMinionAttackCallBackAnimParam : BaseAnimParam
    {
        /// <summary>
        /// All four links start null.
        /// </summary>
        public AddAllianceSkillPowerParam addAllianceSkillPowerParam;
        public AnimParam4S2SkillCurPower s2SkillCurPowerParam; //表现S2计数变化

        public BMHumanRoundEndParam bmHumanRoundEndParam;
        public BMEnemyRoundParam bmEnemyRoundParam;
    }
    
    //英雄技能触发的时候给S2累加能量
    public class AddAllianceSkillPowerParam : BaseAnimParam
    {
        public int curAllianceSkillPower;
    }
    
    //表现给S2增加点数
    public class AllianceSkillAttackAnimParam : BaseAnimParam
    {
        public BattleAlllianceSkillDoEffectAnimParam skillEffectParam; //技能攻击
        public int skillId;
    }
    
    //回合结束后衔接的技能不会表演啥攻击动作，但是buff有效果需要的倒计时
    public class RoundRealmDeadSkillParam : BaseAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList;
    }

    //英雄消结束了轮次逻辑处理的表演逻辑
    public class BMHumanRoundEndParam : BaseAnimParam
    {
        public BMRefreshHumanBuffAnimParam refreshHumanBuffAnimParam;   //英雄buff刷新
        public CellCountRound4Pumpkin pumpkin;  //糖果动态刷新
        public CellCountRound4Special specialGem;  //糖果动态刷新
        /// <summary>
        /// Created with the record, while the two check params below start null.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public AnimParam4SameTimeShow checkRealMSkill2Param;
        public AnimParam4SameTimeShow checkRealMSkill2ClearBuffParam;
        
        /// <summary>
        /// countBufflaterParam, doskillList and HeroSnapshotList start empty; the lists from
        /// BattleSkillDoEffectAnimParams on start null.
        /// </summary>
        public List<BattleUnitCountBuffAnimParam> countBufflaterParam = new List<BattleUnitCountBuffAnimParam>();
        
        public List<BattleSkillDoEffectAnimParam> doskillList = new List<BattleSkillDoEffectAnimParam>();
        public bool allHeroDead;
            
        public BMEndRoundAnimParam BMEndRoundAnimParam;//结束回合
        public List<BattleUnitPos> HeroSnapshotList = new List<BattleUnitPos>();
        
        
        public RoundRealmDeadSkillParam MRoundRealmDeadSkillParam;
        public Impact200TryCastGemSkillAnimParam impact200TryCastGemSkillAnimParam;     //尝试触发南瓜豆子
        public Impact372TryCastGemSkillAnimParam impact372TryCastGemSkillAnimParam;     //尝试触发魔术糖

        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParams;
        public List<Impact279AnimParam> Impact279AnimParams;
        public List<BaseBattleImpactAnimParam> ImpactAddBuffAnimParams;
        public List<BattleCountBuffEffectAnimParam> countBuffEffectAnimParams;
    }

  
    //敌人消结束了轮次逻辑处理逻辑
    public class BMEnemyRoundParam : BaseAnimParam
    {
        /// <summary>
        /// Every field of this record starts false or null.
        /// </summary>
        public bool isAllEnemyDead;
        
        public BMEndRoundAnimParam BMEndRoundAnimParam; //敌方消掉回合结束后伤害
        
        public bool isUseMatchItem;//遭遇战打死敌人道具也要走回合beginroundparam
        public BeginRoundAnimParam beginRoundAnimParam;//进入一回合参数
        
        public bool specialGemSkillSuccess;
        public BattleSkillDoEffectAnimParam specialGemSkillAnimParam; //技能攻击
        public AnimParamSpecialGemCurPower specialGemSkillPowerUpdate;//C技能计数变化
            
        public EnemyAttackAnimParam enemyAttackAnimParam;   //敌人攻击动画
        public AnimParam4SameTimeShow sameTimeShow;
    }

    //敌人攻击的表演
    public class EnemyAttackAnimParam : BaseAnimParam
    {
        public int endStep = -1;//-1的时候代表是整个流程表演
        
        public bool isCanAllianceSkill; //敌人攻击后，S2计数是不是满足了释放条件
        public bool curAtkEnemyNotZero;//敌人h还没打死
        /// <summary>
        /// Head of the chain of EnemyAttackNextAnimaParam records that follow this attack.
        /// </summary>
        public EnemyAttackNextAnimaParam enemyAttackNextAnimaParam; //给后形成链式的表演参数
        public AllianceSkillAttackAnimParam allianceSkillAttackAnimParam;   //敌人自己触发的释放S2技能
        public AllianceSkillCallBackAnimParam allianceSkillCallBackAnimParam;//敌人触发S2技能结束后的逻辑处理
        
        //C技能对应的级联动作表演参数
        public BattleSkillDoEffectAnimParam s2SkillEffectParam; //技能攻击
        public AllianceSkillCallBackAnimParam s2SkillCallBackAnimParam;
    }
    
    public class BeginRoundAnimParam : BaseAnimParam
    {
        /// <summary>
        /// newWave and IsInitWave are separate flags, and both start false.
        /// </summary>
        public bool newWave;
        public bool IsInitWave;
        public UpdateEnemyWeakPointAnimParam updateEnemyWeakPointAnimparam;//刷新弱点状态
        public RefreshEnemyAnimParam refreshEnemyAnimParam;   //刷新敌人
        public UseS2RoundSkillAnimParam useS2RoundSkillAnimParam; //回合开始之前释放的S2技能
        public ResetS2RoundSkillAnimParam restS2RoundSkillAnimParam;
        public UseS2StartSkillParam useS2StartSkillParam; //战斗开始发动的S2
        public List<UseZhufuSkillParam> useZhufuSkillParamList;//遗物附魔技能
        public InfiniteLevelSkillParam infiniteLevelSkillParam;//无限层数的战斗
        public List<BattleAlllianceSkillDoEffectAnimParam> useFamilyForheroParam;//宝具亲族给英雄增幅
        public List<BattleUnitAddBuffAnimParam> addBuff4WorldBoss;//世界boss添加的buff
        /// <summary>
        /// Null until assigned, as is every link and list in this record.
        /// </summary>
        public List<AnimParam4QueueShow> resistBuffList4hero; 

        public AnimParam4SameTimeShow sameTimeShow;
    }

    //刷新敌方参数
    public class RefreshEnemyAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Both start-skill lists are created empty; the other fields start null.
        /// </summary>
        public List<BattleSkillDoEffectAnimParam> HeroStartSkill = new List<BattleSkillDoEffectAnimParam>();
        public List<BattleSkillDoEffectAnimParam> EnemyStartSkill = new List<BattleSkillDoEffectAnimParam>();

        public UpdateEnemyWeakPointAnimParam updateEnemyWeakPointAnimparam;
        
        public BMBattleWorldBossInitLogicAnimParam BMWorldBossInitLogicAnimParam;

        public UseS2StartSkillParam useS2StartSkillParam;//战斗开始前释放s2

        public List<BattleAlllianceSkillDoEffectAnimParam> useFamilyForEnemyParam;//宝具亲族的技能释放

        public AllianceSkillAttackAnimParam allianceSkillAttackAnimParam;//紧急救助

        public List<AnimParam4QueueShow> resistBuffList4monster;
    }

    //敌人弱点计算
    public class UpdateEnemyWeakPointAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Both lists start empty on each instance.
        /// </summary>
        public List<int> pos = new List<int>();
        public List<int> weakPointPos = new List<int>();
    }

    public class UseS2RoundSkillAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Current and maximum S2 power, stored as plain numbers alongside the skill to play.
        /// </summary>
        public int s2CurPower;
        public int s2MaxPower;
        public BattleAlllianceSkillDoEffectAnimParam skillEffectParam; //技能攻击
    }

    public class UseS2StartSkillParam : BaseAnimParam
    {
        /// <summary>
        /// Created empty, so several start skills can be appended in order.
        /// </summary>
        public List<BattleAlllianceSkillDoEffectAnimParam> skillEffectParam = new List<BattleAlllianceSkillDoEffectAnimParam>();
    }

    public class InfiniteLevelSkillParam : BaseAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> skillEffectParam = new List<BattleSkillDoEffectAnimParam>();
    }

    public class UseZhufuSkillParam : BaseAnimParam
    {
        public BattleAlllianceSkillDoEffectAnimParam skillEffectParam;
    }
    
    public class ResetS2RoundSkillAnimParam : BaseAnimParam
    {
        public int s2CurPower;
    }

    public class AllianceSkillCallBackAnimParam : BaseAnimParam
    {
        //这个时候要清空一下移动和交换回合的判断
        public EnemyAttackNextAnimaParam enemyAttackNextAnimaParam;
    }

    //结束回合逻辑处理逻辑
    public class BMEndRoundAnimParam : BaseAnimParam
    {
        public bool useItem;
        public bool allEnemiesDead;
        public bool allHeroDead;
        public bool isAllHeroDeadAfterSkill;
        public bool isAllEnemyDeadAfterSkill;
        public bool roundTransfinite;///异常日志上传
        public bool isBattleEnd;
        /// <summary>
        /// BMNextWaveAnimParam carries its own BeginRoundAnimParam, so a round's begin data can sit
        /// at either link.
        /// </summary>
        public BeginRoundAnimParam beginRoundAnimParam;
        public BMNextWaveAnimParam BMNextWaveAnimParam;
        
        /// <summary>
        /// Null until assigned, as is AddPowerAnimParamList; the next three lists and
        /// beforeBattleSkillEffect are created with the record.
        /// </summary>
        public List<BattleUnitSnapshot> enemySnapshotList ;

        public List<BattleUnitAddPowerAnimParam> AddPowerAnimParamList;//清空敌方血量
        public List<BattleUnitCountBuffAnimParam> countBufflaterParamList = new List<BattleUnitCountBuffAnimParam>();
        public List<BattleAlllianceSkillDoEffectAnimParam> skillEffectList = new List<BattleAlllianceSkillDoEffectAnimParam>();
        public List<BattleSkillDoEffectAnimParam> battleSkillEffectList = new List<BattleSkillDoEffectAnimParam>();
        public AnimParam4SameTimeShow beforeBattleSkillEffect = new AnimParam4SameTimeShow();
        
        public int roundTimes;

    }

    //结束回合逻辑处理逻辑
    public class BMEnemyRoundEndAnimParam : BaseAnimParam
    {
        public BMRefreshHumanBuffAnimParam refreshHumanBuffAnimParam;
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        
        /// <summary>
        /// doskillList and sameTimeShow are created with the record; the other lists and links
        /// start null.
        /// </summary>
        public List<BattleSkillDoEffectAnimParam> doskillList = new List<BattleSkillDoEffectAnimParam>();
        public List<BattleCountBuffEffectAnimParam> monsterEffectList;
        
        public BMBattleWorldBossRoundBeginLogicAnimParam BMWorldBossRoundBeginLoigcAnimParam;
        
        public BMEndRoundAnimParam BMEndRoundAnimParam;//结束回合
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParams;
        public List<Impact279AnimParam> Impact279AnimParams;
        public List<BaseBattleImpactAnimParam> ImpactAddBuffAnimParams;

    }
    
    
    //下一波
    public class BMNextWaveAnimParam : BaseAnimParam
    {
        public BeginRoundAnimParam beginRoundAnimParam;//进入一回合参数

    }

    //敌人攻击的表演
    public class EnemyAttackNextAnimaParam : BaseAnimParam
    {
        /// <summary>
        /// Filled by the constructor from the battle server model.
        /// </summary>
        public string battleToken;
        public int skillID;
        public bool canUseSkill;//敌人是不是使用技能
        public EnemyMinionAttackAnimParam enemyMinionAttackAnimParam;//敌方随从表演
        public AfterEnemyAttackAnimParam afterEnemyAttackAnimParam;//敌人攻击之后的计算集合表演
        /// <summary>
        /// Points to the next record of this type; a null value ends the chain, so playback can
        /// walk attacks one after another.
        /// </summary>
        public EnemyAttackNextAnimaParam enemyAttackNextAnimaParam; //给后形成链式的表演参数
        
        public BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam;
        public TriggerSkillAnimParam triggerSkillAnimParam;

        //C技能对应的级联动作表演参数
        public bool specialGemSkillSuccess;
        public BattleSkillDoEffectAnimParam specialGemSkillAnimParam; //技能攻击
        public AnimParamSpecialGemCurPower specialGemSkillPowerUpdate;//C技能计数变化

        public AllianceSkillAttackAnimParam allianceSkillAttackAnimParam; //S2攻击时候表演
        public AllianceSkillCallBackAnimParam allianceSkillCallBackAnimParam;//敌人触发满足回合攻击结束后的逻辑处理

        public AnimParam4SameTimeShow sameTimeShow;
        
        public BattleUnitPos enemySnapshot;
        
        //S2技能对应的级联动作表演的参数
        public BattleUnitSnapshot a;
        public BattleSkillDoEffectAnimParam s2SkillEffectParam; //技能攻击
        public AllianceSkillCallBackAnimParam s2SkillCallBackAnimParam;
        
        public int endStep = -1;//-1的时候代表是整个流程表演
        /// <summary>
        /// Copies the BattleServerModel singleton's token when the record is built, after the base
        /// constructor's log line, so each record keeps the token that was current then and a later
        /// change on the model does not reach it.
        /// </summary>
        public EnemyAttackNextAnimaParam()
        {
            battleToken = HotSingleton<BattleServerModel>.Instance.battleToken;
        }
    }

    public class EnemyMinionAttackAnimParam : BaseAnimParam
    {
        public MinionsAttackAnimParam minionsAttackAnimParam;//随从表演计划

    }
    #endregion
}
