/*
 * Plain data classes derived from BaseAnimParam that carry the parameters of battle presentation
 * steps: buff effects, per-round buff ticks, alliance skill hits and hero break-task progress.
 * They contain no logic. Whatever fills them decides which fields are set, and the code that plays
 * them reads them later. The classes nest inside one another; for example,
 * BattleCountBuffEffectAnimParam holds a list of BattleBuffEffectAnimParam. Several of them carry
 * an AnimParam4SameTimeShow for steps that are shown together.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// One buff effect on a unit. Its reference fields, including each nested param, stay null
    /// unless the producer assigns them.
    /// </summary>
    public class BattleBuffEffectAnimParam:BaseAnimParam
    {
        
        public int playDamage;
        public int v;
        public int targetAtk;
        public int targetDef;
        public ConfImpact conf;
        public BattleUnitSnapshot t;
        public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
        
        public Impact49AnimParam  Impact49AnimParam;
        
        public Impact148AnimParam Impact148AnimParam;
        
        public Impact214AnimParam Impact214AnimParam;
        
        public BattleUnitRecoverAnimParam BattleUnitRecoverAnimParam;
        public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;
        
        public BaseBattleImpactAnimParam BaseBattleImpactAnimParam;
        
        public Impact343AnimParam Impact343AnimParam;
        public BattleSkillDoEffectAnimParam doSkillEffect;
        
        /// <summary>
        /// Starts null, as in BattleMinionBuffEffectAnimParam and
        /// BattleBuffEfffectCheckDeadAnimParam, so readers must check it. The count-buff and
        /// alliance classes create theirs with the object instead.
        /// </summary>
        public AnimParam4SameTimeShow sametimeShow=null;
        
        
        
        
    }

    public class ClearLastMinionAnimParam : BaseAnimParam
    {
        
        public BattleUnitDeadAnimParam DeadBattleMinionSnapshot;
    }
    
    /// <summary>
    /// Groups several BattleBuffEffectAnimParam items with one hurt step, one buff-list step, one
    /// dead-check step and one minion step shown alongside them.
    /// </summary>
    public class BattleCountBuffEffectAnimParam : BaseAnimParam
    {
        public BattleUnitPos enemy;
        public List<BattleBuffEffectAnimParam> buffEffectAnimParams;
        public HurtDataAnimParam hurtDataAnimParam;
        public AnimParam4Buffs param4Buffs;
        public BattleBuffEfffectCheckDeadAnimParam battleBuffEfffectCheckDeadAnimParam;
        public BattleMinionBuffEffectAnimParam battleMinionBuffEffectAnimParam;
    }

    public class BattleMinionBuffEffectAnimParam : BaseAnimParam
    {
        public List<BattleSkillDoEffectAnimParam> minionAttackParams;
        public AnimParam4SameTimeShow sameTimeShow;
        
        
    }
    
    /// <summary>
    /// 检测buff是否死亡
    /// </summary>
    public class BattleBuffEfffectCheckDeadAnimParam : BaseAnimParam
    {
        public bool isHurtBuff;
        public BattleUnitDeadAnimParam MBattleUnitDeadAnimParam;
        public BattleSkillDoEffectAnimParam doEffectParam;
        public AnimParam4SameTimeShow sameTimeShow;
    }

    /// <summary>
    /// 单位技能回合buff表现数据
    /// </summary>
    public class BattleUnitCountBuffAnimParam : BaseAnimParam
    {
        /// <summary>
        /// skillEffectList and sameTimeShow are created with the object, so they can be appended to
        /// at once. BuffEffectParamList, expiredBuffs and impact296AnimParams stay null until
        /// assigned.
        /// </summary>
        public List<BattleSkillDoEffectAnimParam> skillEffectList = new List<BattleSkillDoEffectAnimParam>();
        public bool atkHuman;
        public BattleUnitSnapshot t;
        public List<BattleBuffEffectAnimParam> BuffEffectParamList;
        public List<BattleBuffSnapshot> expiredBuffs;   // 失效的buff列表（比如技能中断的）
        // buff触发技能表现
        public BattleSkillDoEffectAnimParam spellBuffTriggerSkillEffect; 
        public AnimParam4SameTimeShow sameTimeShow= new AnimParam4SameTimeShow();
        public List<Impact296AnimParam> impact296AnimParams;
    }
    
    /// <summary>
    /// 联合技能效果表现数据
    /// </summary>
    public class BattleAlllianceSkillDoEffectAnimParam : BaseAnimParam
    {
        public List<BattleAllianceSkillEffectEnemyAnimParam> battleAllianceSkillEffectEnemys;
        public List<BattleAllianceSkillEffectFriendAnimParam> battleAllianceSkillEffectFriends;
        public CheckHumanKillAnimParam checkHumanKillAnimParam;
        public CheckRealMSkillAnimParam checkRealMSkillAnimParam;
        public int skillId;
    }
    
    /// <summary>
    /// Result of an alliance skill on one enemy: hit flags, damage numbers, share and diffusion
    /// data for other units, and nested recover and impact params.
    /// </summary>
    public class BattleAllianceSkillEffectEnemyAnimParam : BaseAnimParam
	{
		public int impactEnemy;

		public bool isHaveBullet;

		public int position;

		public bool success;

		public int Damage;

		public int TargetPlayDamage;
		public bool ShareBuff;

		public List<int> ShareDamagePlay;
		public ConfImpact DiffusionBuff;

		public List<int> DiffusionPlayDamage;

		public List<int> DiffusionRealDamage;

		public List<BattleUnitSnapshot> DiffusionHurtTargets;
		public BattleUnitSnapshot t;

		public ImpactAnimParam impactAnimParam;

		public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;

		public bool IsGhostSkillLogic;

		public BaseBattleImpactAnimParam Impact102AnimParam;

		public BaseBattleImpactAnimParam ImpactAddBuffAnimParam;

		public AnimParam4SameTimeShow sameTimeShow=new AnimParam4SameTimeShow();
	}
	
	/// <summary>
	/// Friend-side counterpart of the enemy class above: the impact, the friendly position and its
	/// recover step, with a sameTimeShow that is never null at construction.
	/// </summary>
	public class BattleAllianceSkillEffectFriendAnimParam : BaseAnimParam
	{
		
		public int impactFriend;
		public BattleUnitPos t;

		public ImpactAnimParam impactAnimParam;

		public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;

		public AnimParam4SameTimeShow sameTimeShow=new AnimParam4SameTimeShow();
	}





	/// <summary>
	/// Break-task progress for the UI: int-keyed nested dictionaries, round maxima, kill and dot
	/// counts, and one Param object or int-keyed Param dictionary per task kind.
	/// </summary>
	public class HeroBreakTaskAnimParam : BaseAnimParam
	{
		public Dictionary<int, Dictionary<int,bool>> herobreaktask4UI;
		public Dictionary<int,int> heroidbreaktask4UI;
		public Dictionary<int, Dictionary<int, int>> impactTotalAmount4HeroDic;

		
		public int monsterDebuffLastRoundMax;
		public int heroDebuffLastRoundMax;

		
		/// <summary>
		/// These counters start at zero. Every dictionary and Param field below stays null until
		/// filled.
		/// </summary>
		public int maxKillCount=0;
		public int maxDotCount=0;

		
		public Dictionary<int, int> task_AssignHeroReleaseSkill;
		public Dictionary<int, RecordLossblood.Param> task_RecordLossblood;
		public Dictionary<int, ReduceEnemyAttact.Param> task_ReduceEnemyAttact;
		public Dictionary<int, RecordImpactValidTimes4Hero.Param> task_recordImpactValidTimes4HeroDic;
		public Dictionary<int, SkillDamage.Param> task_SkillDamage;
        public Dictionary<int, RecordBattleValueWithLimit.Param> task_recordBattleValueWithLimitDic;
        public Dictionary<int, MinionRecoverHp.Param> task_MinionRecoverHp; 
        public HimikoBreakTask.Param himikoBreakTask;
        public Dictionary<int, JimmyBreakTask.Param> task_JimmyBreakTask;
        public CyrusTheGreat.Param cyrusTheGreat;
        public AnneTask.Param anneTask;
        public RecordHero5217Impact110DotKillCount.Param hero5217Task;
        public UlupiBreakTask.Param ulupiTask;
        public Dictionary<int, SkillRecoverHpOnce.Param> totalRecoverHpOnce;
        public EnemyBuffRoundCountTask.Param enemyRoundBuffCountTask;
        public AddAndTransDemonMinionTask.Param addAndTransDemonMinionTask;
        public ImmediateHurtCountTask.Param immediateHurtCountTask;
        public ImmediateHurtCountWholeBattleTask.Param  immediateHurtCountWholeBattleTask;
        public TotalDamageDuringSpellBuffTask.Param totalDamageDuringSpellBuffTask;

		
	}
}
