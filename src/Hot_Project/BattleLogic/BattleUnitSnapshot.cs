/*
 * Records a per-round picture of one battle unit for the battle report: kind, id, formation
 * position, combat stats, status flags, a passive-skill copy and, for heroes and enemies, nested
 * snapshots of buffs, minions and observers. Allocate numbers each snapshot from IndexGenerator
 * and obtains it from the shared snapshot pool, which either builds it through the constructor or
 * reuses one; both routes run InitData. The nested buff, minion and observer snapshots come from
 * the same pool, so they share the round window after which the pool reinitializes them.
 */
using System;
using System.Collections.Generic;


namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 战报里的缓存对象之一，用于缓存战斗中单位的数据快照；
    /// 包括属性、被动技能、buff、随从和监视者等
    /// </summary>
    public class BattleUnitSnapshot
    {
        /// <summary>
        /// Static counter for the index field: GetIndex returns 0, 1, 2 and so on across all
        /// snapshots until Reset sets it back to 0.
        /// </summary>
        public class IndexGenerator
        {
            private static int index;
            public static int GetIndex()
            {
                return index++;
            }

            public static void Reset()
            {
                index = 0;
            }
        }

       
        /// <summary>
        /// Byte-backed kind that decides which fields InitData copies; Hero is the default value 0.
        /// </summary>
        public enum Type : byte
        {
            Hero,
            Enemy,
            Minion,
            Observer,
        }
        
        public int index;
        public bool syncBuff;
        
        
        public Type type;
        public int id;  // 固定id，如英雄id，怪物id
        public int position; // 布阵位置
        public int shieldHp;
        public int hp;
        public int maxHp;
        public int curMaxHp;
        public int atk;
        public int def;
        public int power;
        public int maxPower;
        public int power2;
        public int power3;
        public int powerLevel;
        public int critAdd;
        public int reviceAdd;
        public int powerAdd;
        
        public int rangerDamage;
        public int remainRound; // 怪物剩余回合数
        
        public int useSkillTime;
        
        //技能
        public bool Silence;  // 技能沉默
        public bool Sleep;  //技能沉睡
        public bool Dizziness;  //技能眩晕
        public bool Lure;  //吸引属性

        public PassiveSkillSnapshot PassiveSkillSnapshot;
        /// <summary>
        /// These lists stay null until a first element is added, so readers must handle null as
        /// well as empty.
        /// </summary>
        public List<BattleBuffSnapshot> buffs = null;
        public List<BattleBuffSnapshot> hideBuffs = null;
        public List<BattleBuffSnapshot> resistBuffs = null;
        public List<BattleMinionSnapshot> battleMinions = null;
        public List<int> deadMinions = null;
        public List<BattleObserverSnapshot> battleObservers = null;
        public List<int> deadObservers = null;
        
        /// <summary>
        /// Counts constructor calls only; reuses from the pool do not change it.
        /// </summary>
        public static int debugCount;

        /// <summary>
        /// Both indices are taken from the attribute-record and buff-refresh generators on every
        /// InitData, so each initialization consumes one value from each sequence.
        /// </summary>
        public int index4Attribute;
        public int index4BuffsRefresh;
        
        /// <summary>
        /// 用于生产bSn对象BattleUnitSnapshot的
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static BattleUnitSnapshot Allocate(AbstractBattleUnit unit)
        {
            return Allocate(unit, false);
        }

        /// <summary>
        /// Null units give null; otherwise a new index is drawn before the pool is asked, so even a
        /// reused snapshot receives a fresh index. With the one-argument overload syncBuff is false
        /// and no buffs are captured.
        /// </summary>
        public static BattleUnitSnapshot Allocate(AbstractBattleUnit unit, bool syncBuff=false)
        {
            if (unit == null)
            {
                return null;
            }
            
            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheBattleUnitSnapshot(IndexGenerator.GetIndex(), unit,syncBuff);
            
        }
        
        // 消耗法力值的层数（基础为1）
        public int manaStack = 1; 
        
        /// <summary>
        /// 创建用于缓存本回合的战报数据的对象
        /// </summary>
        /// <param name="newIndex">快照的索引</param> 
        /// <param name="unit">生成快照的战斗单位</param>
        public BattleUnitSnapshot(int newIndex, AbstractBattleUnit unit, bool syncBuff)
        {
            debugCount++;
            
            this.InitData(newIndex, unit, syncBuff);
        }

        /// <summary>
        /// 根据战斗单位的类型写入类型、id、布阵位置和属性等数据
        /// </summary>
        /// <param name="newIndex">指定新建的对象，用于给战报数据列表里做：增删查改的标识索引</param>
        /// <param name="unit">用战报服务的布阵对象和数据生成的战报对象</param>
        /// <param name="syncBuffValue">是否同时更新Buff数据</param>
        public void InitData(int newIndex, AbstractBattleUnit unit, bool syncBuffValue)
        {
            // The index comes from the argument, not from a generator, so UpdateBuffs can keep the
            // current value while the two secondary indices still advance.
            this.syncBuff = syncBuffValue;
            this.index = newIndex;
            this.index4Attribute = BattleUnit4Attribute.IndexGenerator.GetIndex();
            this.index4BuffsRefresh = AnimParam4Buffs.IndexGenerator.GetIndex();
            
            this.id = unit.id;  // 服务对象的数据记录起来

            var hero = unit as BattleHero; // 用来区分怪物和英雄对象
            var monster = unit as BattleMonster;

            // A hero records its formation position, and a monster records its position and
            // remaining rounds. Other kinds leave both fields as they were.
            if (hero != null)
            {
                type = Type.Hero;
                position = hero.getPosition();
            }
            else if (monster != null)
            {
                type = Type.Enemy;
                position = monster.getPosition();
                remainRound = monster.getRoundRemain();
            }
            else if (unit is BattleMinion)
            {
                type = Type.Minion;
            }
            else if (unit is BattleObserver)
            {
                type = Type.Minion;
            }

            switch (type) // 规定英雄和怪物才能有被动技能；并且战斗记录内的buff数据
            {
                // Heroes and enemies copy the full stat set, and each initialization builds a new
                // PassiveSkillSnapshot from the unit's current one.
                case Type.Hero:
                case Type.Enemy:
                    shieldHp = unit.getShieldHp();
                    hp = unit.Hp;
                    maxHp = unit.getRealMaxHp();
                    curMaxHp = unit.getCurMaxHp();
                    power = unit.getPower();
                    power2 = unit.power2;
                    power3 = unit.power3;
                    powerLevel = unit.powerLevel;           
                    manaStack = unit.manaStack;           
                    maxPower = unit.getMaxPower();
                    atk = unit.Atk;
                    def = unit.getDef();
                    useSkillTime = unit.getUseSkillTime();
                    Silence = unit.Silence;
                    Sleep = unit.Sleep;
                    Dizziness = unit.Dizziness;
                    Lure = unit.Lure;
                    PassiveSkillSnapshot = new PassiveSkillSnapshot(unit.PassiveSkillSnapshot);

                    // Buff capture is opt-in. Each of the three buff lists is walked and every
                    // buff becomes a pool-allocated snapshot; a null or empty source adds nothing
                    // and does not create the target list.
                    if (syncBuff)
                    {
                        var buffs = unit.getBuffs();
                        int count = buffs == null ? 0 : buffs.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (this.buffs == null)
                            {
                                this.buffs = new List<BattleBuffSnapshot>();
                            }

                            this.buffs.Add(BattleBuffSnapshot.Allocate(buffs[i]));
                        }

                        buffs = unit.getBuffsHide();
                        count = buffs == null ? 0 : buffs.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (this.hideBuffs == null)
                            {
                                this.hideBuffs = new List<BattleBuffSnapshot>();
                            }

                            this.hideBuffs.Add(BattleBuffSnapshot.Allocate(buffs[i]));
                        }

                        buffs = unit.getResistBuffs();
                        count = buffs == null ? 0 : buffs.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (this.resistBuffs == null)
                            {
                                this.resistBuffs = new List<BattleBuffSnapshot>();
                            }

                            this.resistBuffs.Add(BattleBuffSnapshot.Allocate(buffs[i]));
                        }
                    }

                    // Minions and observers are captured regardless of syncBuff, each as a
                    // pool-allocated snapshot in source order.
                    var minions = unit.getMinionList();
                    for (int i = 0, imax = minions == null ? 0 : minions.Count; i < imax; i++)
                    {
                        if (battleMinions == null)
                        {
                            battleMinions = new List<BattleMinionSnapshot>();
                        }

                        battleMinions.Add(BattleMinionSnapshot.Allocate(minions[i]));
                    }

                    // Dead-record ids are copied into a new list only when there is at least one,
                    // so the snapshot does not share the unit's list; a unit with none leaves the
                    // field as it was.
                    if (unit.deadMinionRecordList.Count > 0)
                    {
                        deadMinions = new List<int>(unit.deadMinionRecordList);
                    }

                    var observers = unit.observerDataList;
                    for (int i = 0, imax = observers == null ? 0 : observers.Count; i < imax; i++)
                    {
                        if (battleObservers == null)
                        {
                            battleObservers = new List<BattleObserverSnapshot>();
                        }

                        battleObservers.Add(BattleObserverSnapshot.Allocate(observers[i]));
                    }

                    if (unit.deadObserverRecordList.Count > 0)
                    {
                        deadObservers = new List<int>(unit.deadObserverRecordList);
                    }

                    break;
                case Type.Minion: //随从做缓存
                    // Minion-kind snapshots keep only the health values and null every nested list
                    // and the passive-skill copy, so no references from a previous use remain.
                    hp = unit.Hp;
                    maxHp = unit.getRealMaxHp();
                    curMaxHp = unit.getCurMaxHp();
                    PassiveSkillSnapshot = null;
                    buffs = null;
                    hideBuffs = null;
                    resistBuffs = null;
                    battleMinions = null;
                    deadMinions = null;
                    battleObservers = null;
                    deadObservers = null;
                    break;
                case Type.Observer: //监视者做缓存
                    hp = unit.Hp;
                    maxHp = unit.getRealMaxHp();
                    curMaxHp = unit.getCurMaxHp();
                    PassiveSkillSnapshot = null;
                    buffs = null;
                    hideBuffs = null;
                    resistBuffs = null;
                    battleMinions = null;
                    deadMinions = null;
                    battleObservers = null;
                    deadObservers = null;
                    break;
                // Any other kind throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 把单位的抵抗buff加入快照
        /// </summary>
        /// <param name="unit"></param> 
        public void SetResistBuff(AbstractBattleUnit unit)
        {
            // Appends to any resist buffs already captured rather than replacing them; the list is
            // created only when the unit has at least one.
            var buffs = unit.getResistBuffs();
            int count = buffs == null ? 0 : buffs.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.resistBuffs == null)
                {
                    this.resistBuffs = new List<BattleBuffSnapshot>();
                }

                this.resistBuffs.Add(BattleBuffSnapshot.Allocate(buffs[i]));
            }
        }


        /// <summary>
        /// Re-runs the whole initialization with buff capture on and the current index, so stats,
        /// minions and observers are recaptured too and new secondary indices are drawn.
        /// </summary>
        public void UpdateBuffs(AbstractBattleUnit unit)
        {
            InitData(this.index, unit, true);
        }

        /// <summary>
        /// Zeroes the index, position, remaining rounds and sync flag, and empties each nested list
        /// in place while keeping the list objects. Stats and type are left for InitData to
        /// overwrite.
        /// </summary>
        public void ClearData()
        {
            index = 0;
            position = 0;
            remainRound = 0;
            syncBuff = false;
            buffs?.Clear();
            hideBuffs?.Clear();
            resistBuffs?.Clear();
            battleMinions?.Clear();
            battleObservers?.Clear();
            deadMinions?.Clear();
            deadObservers?.Clear();
        }

        /// <summary>
        /// Empties the nested lists in place without resetting scalar fields; the pooled snapshots
        /// they held are not returned to the pool here.
        /// </summary>
        public void Dispose()
        {
            buffs?.Clear();
            hideBuffs?.Clear();
            resistBuffs?.Clear();
            battleMinions?.Clear();
            battleObservers?.Clear();
            deadMinions?.Clear();
            deadObservers?.Clear();
        }

        /// <summary>
        /// With manaStack 1 only the first power value counts; any other value sums all three, e.g.
        /// power 30, power2 20 and power3 10 with manaStack 2 gives 60.
        /// </summary>
        public int GetTotalPower()
        {
            if (this.manaStack == 1)
            {
                return this.power;
            }

            return this.power + this.power2 + this.power3;
        }
    }
}
