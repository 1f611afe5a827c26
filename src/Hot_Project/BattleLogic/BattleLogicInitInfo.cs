/*
 * Holds the data a battle starts from and turns parts of it into per-battle state. BattleInitInfo
 * gathers the seed, level, battle type, enemy setup, player heroes and items, and round-trips
 * through JSON with LitJson. Init has to run after the hero and enemy lists are filled, because
 * only the entries present at that point receive a unit id. BattleHeroInitInfo is built from
 * either of two DBattleHero message types and can then be copied into a BattleHeroEntityCell.
 * BattleInitMonster keeps its DMatchHero as encoded bytes and decodes them on demand, and
 * EnemyRandom splits the total posNum of a list of formations between two enemy ids.
 */
using System.Collections.Generic;
using System;
using HotMsg;
using LitJson;
using Google.Protobuf.Collections;
using Google.Protobuf;


namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Battle-side view of one hero, filled once from a BattleHeroInitInfo and afterwards read and
    /// changed through the get/set pairs.
    /// </summary>
    class BattleHeroEntityCell
    {

        protected int heroId;
        protected int confId;
        protected int rank;
        protected int level;
        protected int positionId;
        protected int troopSn;
        protected int troopLevel;
        protected int troopGrade;
        protected int skillLevel;
        protected List<int> talents;
        protected int equipmentSn;
        protected int equipmentLevel;
        protected int equipmentRank;

        protected int troopId;
        protected int equipmentId;

        protected int grade;

        public int count;

        public int breakCount;
        public int breakHeroLevel;
        public int passiveSkillLv;
        public bool breakTask = false;
        public List<int> comBreakTasks;

        public List<int> assistSkills;

        /// <summary>
        /// Copies each field that has a counterpart here; assistAtk, assistDef, assistHp and UnitId
        /// have none and are not carried over.
        /// </summary>
        public BattleHeroEntityCell(BattleHeroInitInfo initInfo)
        {
            heroId = initInfo.heroId;
            confId = initInfo.confId;
            rank = initInfo.rank;
            level = initInfo.level;
            positionId = initInfo.positionId;

            troopSn = initInfo.troopSn;
            troopLevel = initInfo.troopLevel;
            troopGrade = initInfo.troopGrade;
            skillLevel = initInfo.skillLevel;

            // talents, and below comBreakTasks and assistSkills, end up as the same list instances
            // as in initInfo, so an edit made through either object is seen by both.
            talents = initInfo.talents;

            equipmentSn = initInfo.equipmentSn;
            equipmentLevel = initInfo.equipmentLevel;
            equipmentRank = initInfo.equipmentRank;

            troopId = initInfo.troopId;
            equipmentId = initInfo.equipmentId;
            grade = initInfo.grade;
            count = initInfo.count;

            breakCount = initInfo.breakCount;
            breakHeroLevel = initInfo.breakHeroLevel;
            passiveSkillLv = initInfo.passiveSkillLv;
            // breakTaskIndex uses -1 for no break task, so any other value, including 0, sets
            // breakTask to true; e.g. index 2 gives true and -1 gives false.
            breakTask = !(initInfo.breakTaskIndex == -1);
            comBreakTasks = initInfo.comBreakTasks;
            assistSkills = initInfo.assistSkills;
        }

        public int getHeroId()
        {
            return heroId;
        }

        public void setHeroId(int heroId)
        {
            this.heroId = heroId;
        }

        public int getConfId()
        {
            return confId;
        }

        public void setConfId(int confId)
        {
            this.confId = confId;
        }

        public int getRank()
        {
            return rank;
        }

        public void setRank(int rank)
        {
            this.rank = rank;
        }

        public int getLevel()
        {
            return level;
        }

        public void setLevel(int level)
        {
            this.level = level;
        }

        public int getPositionId()
        {
            return positionId;
        }

        public void setPositionId(int positionId)
        {
            this.positionId = positionId;
        }

        public int getTroopSn()
        {
            return troopSn;
        }

        public void setTroopSn(int troopSn)
        {
            this.troopSn = troopSn;
        }

        public int getTroopLevel()
        {
            return troopLevel;
        }

        public void setTroopLevel(int troopLevel)
        {
            this.troopLevel = troopLevel;
        }

        public int getTroopGrade()
        {
            return troopGrade;
        }

        public void setTroopGrade(int troopGrade)
        {
            this.troopGrade = troopGrade;
        }

        public int getSkillLevel()
        {
            return skillLevel;
        }

        public void setSkillLevel(int skillLevel)
        {
            this.skillLevel = skillLevel;
        }

        public List<int> getTalents()
        {
            return talents;
        }

        public void setTalents(List<int> talents)
        {
            this.talents = talents;
        }

        public int getEquipmentSn()
        {
            return equipmentSn;
        }

        public void setEquipmentSn(int equipmentSn)
        {
            this.equipmentSn = equipmentSn;
        }

        public int getEquipmentLevel()
        {
            return equipmentLevel;
        }

        public void setEquipmentLevel(int equipmentLevel)
        {
            this.equipmentLevel = equipmentLevel;
        }

        public int getEquipmentRank()
        {
            return equipmentRank;
        }

        public void setEquipmentRank(int equipmentRank)
        {
            this.equipmentRank = equipmentRank;
        }

        public int getTroopId()
        {
            return troopId;
        }

        public void setTroopId(int troopId)
        {
            this.troopId = troopId;
        }

        public int getEquipmentId()
        {
            return equipmentId;
        }

        public void setEquipmentId(int equipmentId)
        {
            this.equipmentId = equipmentId;
        }

        public int getGrade()
        {
            return grade;
        }

        public void setGrade(int grade)
        {
            this.grade = grade;
        }
    }
    /// <summary>
    /// Pairs a hero id with a count, as kept in BattleInitInfo.heroUseCount.
    /// </summary>
    public class HeroUseCount
    {
        public int heroId;
        public int count;
    }
    /// <summary>
    /// Full starting description of one battle, serialised as a whole with LitJson, so its public
    /// fields and those of the nested types are what travels in the JSON.
    /// </summary>
    public class BattleInitInfo
    {

        /// <summary>
        /// These defaults survive ToObject when the JSON lacks the key, since LitJson creates the
        /// object first and then sets only the keys it finds.
        /// </summary>
        public double enemySkillRate = 1;
        public bool isCanSpecialElement = true;
        public string ToJson()
        {
            return JsonMapper.ToJson(this);
        }

        /// <summary>
        /// LitJson creates each nested object through its parameterless constructor, such as the
        /// empty one on BattleHeroInitInfo.
        /// </summary>
        public static BattleInitInfo ToObject(string json)
        {
            return JsonMapper.ToObject<BattleInitInfo>(json);
        }

        /// <summary>
        /// Gives a unit id to each enemy and hero present. IDGenerator.Reset is called before any
        /// id is drawn, and the loops then run in a fixed order: PvE monsters round by round, PvP
        /// monster heroes, the alliance boss, then player heroes; changing that order changes which
        /// unit receives which id. A null enemyStartInfo or any null list is skipped.
        /// </summary>
        public void Init()
        {
            IDGenerator.Reset();

            if (enemyStartInfo != null)
            {
                if (enemyStartInfo.pveRounds != null)
                {
                    var pveRounds = enemyStartInfo.pveRounds;
                    for (int i = 0; i < pveRounds.Count; ++i)
                    {
                        var round = pveRounds[i];
                        if (round.monsters != null)
                        {
                            for (int j = 0; j < round.monsters.Count; ++j)
                            {
                                round.monsters[j].UnitId = IDGenerator.GenerateID();
                            }
                        }
                    }
                }

                if (enemyStartInfo.pvpMonsterHeros != null)
                {
                    for (int i = 0; i < enemyStartInfo.pvpMonsterHeros.Count; ++i)
                    {
                        enemyStartInfo.pvpMonsterHeros[i].UnitId = IDGenerator.GenerateID();
                    }
                }

                if (enemyStartInfo.alliacneBossInfo != null)
                {
                    enemyStartInfo.alliacneBossInfo.UnitId = IDGenerator.GenerateID();
                }
            }

            if (battleHeros != null)
            {
                for (int i = 0; i < battleHeros.Count; ++i)
                {
                    battleHeros[i].UnitId = IDGenerator.GenerateID();
                }
            }
        }

        /// <summary>
        /// Only battleType 1 takes a limit, from the level's Step_limit; every other type sets
        /// roundLimit to 0. For type 1 with a levelId that Get does not find, roundLimit keeps its
        /// previous value. Example: type 1 on a level whose Step_limit is 30 gives 30, and type 2
        /// gives 0.
        /// </summary>
        public void SetRoundLimitByLevelId(int levelId, int battleType)
        {
            if (battleType == 1)
            {
                ConfLevelInfo conf = ConfLevelInfo.Get(levelId);
                if (conf != null)
                {
                    roundLimit = conf.Step_limit;
                }
            }
            else
            {
                roundLimit = 0;
            }
        }

        public int seed;
        public int levelID;
        public int battleType;

        public BattleEnemyInitInfo enemyStartInfo;

        public List<BattleHeroInitInfo> battleHeros;

        public List<BattleItemInitInfo> battleItems;

        public int allianceSkillId;

        public int s2SkillId;

        //助战技能
        public List<int> zhufuSkillIds;
        public List<int> zhufuSkillLevels;

        public int difficultGrade;

        public List<HeroUseCount> heroUseCount;

        public bool isLocalGuideBattle;
        public int guideLevelId;
        public int MineBattleSkillId;
        public bool HasFamily;
        public int TournamentModel;
        public int roundLimit;
    }

    /// <summary>
    /// Enemy side of a battle: PvE waves, PvP opposing heroes and an optional alliance boss, all
    /// three given unit ids by BattleInitInfo.Init.
    /// </summary>
    public class BattleEnemyInitInfo
    {
        public List<BattleInitRound> pveRounds;
        public List<BattleInitMonster> pvpMonsterHeros;
        public BattleInitMonster alliacneBossInfo;

        /// <summary>
        /// Returns false for every battleType and waveIndex; each case only breaks.
        /// </summary>
        [Obsolete]
        public bool HasNextWave(int battleType, int waveIndex)
        {
            switch (battleType)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                default:
                    break;
            }
            return false;
        }

        public void GetEnemy(int waveIndex)
        {
           
        }
    }

    /// <summary>
    /// An item entry by sn with its amount.
    /// </summary>
    public class BattleItemInitInfo
    {
        public int sn;
        public int amount;
    }

    /// <summary>
    /// Serialisable hero setup built from a DBattleHero of either message namespace; both
    /// constructors map the same fields in the same way.
    /// </summary>
    public class BattleHeroInitInfo
    {
        public int heroId;
        public int confId;
        public int rank;
        public int level;
        public int positionId;
        public int troopSn;
        public int troopLevel;
        public int troopGrade;
        public int skillLevel;
        public List<int> talents;
        public int equipmentSn;
        public int equipmentLevel;
        public int equipmentRank;

        public int troopId;
        public int equipmentId;
        public int grade;

        private int _unitId;

        public int count;

        public int breakCount;
        public int breakHeroLevel;
        public int passiveSkillLv;
        public List<int> comBreakTasks;

        /// <summary>
        /// Starts as an empty list, but both message constructors replace it with the message's own
        /// list.
        /// </summary>
        public List<int> assistSkills = new List<int>();

        public int assistAtk;
        public int assistDef;
        public int assistHp;

        /// <summary>
        /// -1 means no break task; otherwise the constructors set it to breakCount, e.g. breakTask
        /// true with breakCount 3 gives 3.
        /// </summary>
        public int breakTaskIndex = -1;

        /// <summary>
        /// LitJson's ToObject needs this parameterless constructor to create instances.
        /// </summary>
        public BattleHeroInitInfo() { }

        /// <summary>
        /// equipmentId is filled from equipmentSn, so both hold the same value; troopId and UnitId
        /// stay at 0.
        /// </summary>
        public BattleHeroInitInfo(HotMsg.DBattleHero battleHero)
        {
            this.heroId = battleHero.id;
            this.confId = battleHero.sn;
            this.rank = battleHero.rank;
            this.level = battleHero.level;
            this.positionId = battleHero.position;
            this.troopSn = battleHero.soldierSn;
            this.troopLevel = battleHero.soldierLevel;
            this.troopGrade = battleHero.soldierGrade;
            this.skillLevel = battleHero.skillLevel;
            this.talents = battleHero.talentsList;
            this.equipmentSn = battleHero.equipmentSn;
            this.equipmentLevel = battleHero.equipmentLevel;
            this.equipmentRank = battleHero.equipmentRank;
            this.equipmentId = battleHero.equipmentSn;
            this.grade = battleHero.grade;
            this.breakCount = battleHero.breakCount;
            this.breakHeroLevel = battleHero.breakHeroLevel;
            this.count = battleHero.count;
            this.passiveSkillLv = battleHero.passiveSkillLv;
            this.comBreakTasks = battleHero.comBreakTasks;

            if (battleHero.breakTask)
            {
                breakTaskIndex = battleHero.breakCount;
            }
            else
            {
                breakTaskIndex = -1;
            }

            this.assistAtk = battleHero.assistAtk;
            this.assistDef = battleHero.assistDef;
            this.assistHp = battleHero.assistHp;
            this.assistSkills = battleHero.assistSkills;
        }

        /// <summary>
        /// Same mapping as the HotMsg overload for the msg.DBattleHero type; the assignment order
        /// differs but the resulting fields do not.
        /// </summary>
        public BattleHeroInitInfo(msg.DBattleHero battleHero)
        {
            this.heroId = battleHero.id;
            this.confId = battleHero.sn;
            this.rank = battleHero.rank;
            this.level = battleHero.level;
            this.positionId = battleHero.position;
            this.troopSn = battleHero.soldierSn;
            this.troopLevel = battleHero.soldierLevel;
            this.troopGrade = battleHero.soldierGrade;
            this.skillLevel = battleHero.skillLevel;
            this.talents = battleHero.talentsList;
            this.equipmentSn = battleHero.equipmentSn;
            this.equipmentLevel = battleHero.equipmentLevel;
            this.equipmentRank = battleHero.equipmentRank;
            this.equipmentId = battleHero.equipmentSn;
            this.grade = battleHero.grade;
            this.breakCount = battleHero.breakCount;
            this.breakHeroLevel = battleHero.breakHeroLevel;
            this.count = battleHero.count;
            this.passiveSkillLv = battleHero.passiveSkillLv;
            this.assistSkills = battleHero.assistSkills;
            if (battleHero.breakTask)
            {
                breakTaskIndex = battleHero.breakCount;
            }
            else
            {
                breakTaskIndex = -1;
            }
            this.comBreakTasks = battleHero.comBreakTasks;

            this.assistAtk = battleHero.assistAtk;
            this.assistDef = battleHero.assistDef;
            this.assistHp = battleHero.assistHp;
        }

        /// <summary>
        /// Set by BattleInitInfo.Init and 0 until then.
        /// </summary>
        public int UnitId
        {
            get
            {
                return _unitId;
            }

            set
            {
                _unitId = value;
            }
        }
    }

    /// <summary>
    /// One enemy unit's starting data. The DMatchHero is stored as protobuf-encoded bytes in
    /// matchHeroBytes, and the decoded object is kept as a private cache.
    /// </summary>
    public class BattleInitMonster
    {
        private DMatchHero _matchHero;// 内部使用序列化后的变量
        private int _unitId;

        public int sn;
        public int roundRemain;
        public int unitType;
        public int hp;
        public byte[] matchHeroBytes;


        /// <summary>
        /// The getter decodes matchHeroBytes only on a read while the cache is empty, so edits to
        /// matchHeroBytes after the first decode are not picked up. It returns null when both the
        /// cache and the bytes are null.
        /// </summary>
        public DMatchHero matchHero
        {
            get
            {
                if (_matchHero == null && matchHeroBytes != null)
                {
                    var stream = new CodedInputStream(matchHeroBytes);
                    _matchHero = new DMatchHero();
                    _matchHero.Decode(stream);
                }

                return _matchHero;
            }
            // Setting a hero copies its hp into hp and re-encodes it into matchHeroBytes; setting
            // null clears the bytes but leaves hp as it was.
            set
            {
                _matchHero = value;
                if (_matchHero != null)
                {
                    hp = _matchHero.hp;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        var output = new CodedOutputStream(stream);

                        _matchHero.Encode(output);
                        // Flush pushes the CodedOutputStream's buffered bytes into the
                        // MemoryStream, without which ToArray could miss the end of the encoding.
                        output.Flush();

                        matchHeroBytes = stream.ToArray();
                    }

                }
                else matchHeroBytes = null;
            }
        }

        public int UnitId
        {
            get
            {
                return _unitId;
            }

            set
            {
                _unitId = value;
            }
        }

        /// <summary>
        /// Takes hp from the monster config; unitType is BOSS when the config's boss flag is
        /// non-zero, otherwise MONSTER. sn must exist in ConfMonster, since the looked-up entry is
        /// read directly.
        /// </summary>
        public void init(int sn, int roundRemain)
        {
            this.sn = sn;
            this.roundRemain = roundRemain;
            ConfMonster monster = ConfMonster.Get(sn);
            this.unitType = monster.boss == 0 ? BattleUnitType.MONSTER : BattleUnitType.BOSS;
            this.hp = monster.hp;
        }

        /// <summary>
        /// Same as the two-argument form, except that hp comes from the caller instead of the
        /// config.
        /// </summary>
        public void init(int sn, int roundRemain, int hp)
        {
            this.sn = sn;
            this.roundRemain = roundRemain;
            ConfMonster monster = ConfMonster.Get(sn);
            this.unitType = monster.boss == 0 ? BattleUnitType.MONSTER : BattleUnitType.BOSS;
            this.hp = hp;
        }

        /// <summary>
        /// unitType and hp both come from the caller, so the config's boss flag is not consulted
        /// here.
        /// </summary>
        public void init(int sn, int roundRemain, int unitType, int hp)
        {
            this.sn = sn;
            this.roundRemain = roundRemain;
            ConfMonster monster = ConfMonster.Get(sn);
            this.unitType = unitType;
            this.hp = hp;
        }

        public override string ToString()
        {
            return string.Format("BattleInitMonster sn:{0} roundRemain:{1} unitType:{2} hp:{3}", sn, roundRemain, unitType, hp);
        }

        /// <summary>
        /// Reads position from the decoded DMatchHero, so matchHero or matchHeroBytes must be set
        /// first.
        /// </summary>
        public int GetPosition()
        {
            return matchHero.position;
        }

        public int getRoundRemain()
        {
            return roundRemain;
        }

        public int getSn()
        {
            return sn;
        }

        public int getUnitType()
        {
            return unitType;
        }

        public int getHp()
        {
            return hp;
        }
    }

    /// <summary>
    /// One PvE wave; monsters starts as an empty list rather than null.
    /// </summary>
    public class BattleInitRound
    {
        public int wave;
        public int array;
        public List<BattleInitMonster> monsters = new List<BattleInitMonster>();
    }

    /// <summary>
    /// enemy1 and enemy2 are two enemy ids, where 0 means that enemy is absent; the amount to share
    /// out is the sum of posNum over arrays.
    /// </summary>
    public class EnemyRandom
    {
        private int enemy1;
        private int enemy2;

        private int randomAmount1;
        private int randomAmount2;

        private List<HotConfArray> arrays;
        private List<int> monsters;

        private System.Random rand;

        public EnemyRandom(int enemy1, int enemy2, List<HotConfArray> arrays, Random rand)
        {
            this.enemy1 = enemy1;
            this.enemy2 = enemy2;
            this.arrays = arrays;
            this.rand = rand;
        }

        /// <summary>
        /// Returns false when both enemies are 0 or the posNum total is below 1. A total of 1 goes
        /// to enemy1 if present, else to enemy2. A total of 2 goes wholly to the only present
        /// enemy, otherwise 1 each. Above 2, a lone enemy takes everything; with both present,
        /// enemy1 gets 1 + rand.Next(total - 2), that is 1 to total - 2, and enemy2 the rest, so
        /// enemy2 gets at least 2. Example: total 5 and Next(3) returning 1 give 2 and 3.
        /// </summary>
        public bool random()
        {
            if (enemy1 == 0 && enemy2 == 0)
            {
                return false;
            }

            int totalReplaceAmount = 0;

            for (int i = 0, count = arrays.Count; i < count; i++)
            {
                HotConfArray array = arrays[i];

                totalReplaceAmount += array.posNum;
            }

            if (totalReplaceAmount < 1)
            {
                return false;
            }

            if (totalReplaceAmount == 1)
            {
                if (enemy1 != 0)
                {
                    randomAmount1 = 1;
                }
                else
                {
                    randomAmount2 = 1;
                }
            }
            else if (totalReplaceAmount == 2)
            {
                if (enemy1 == 0)
                {
                    randomAmount2 = 2;
                }
                else if (enemy2 == 0)
                {
                    randomAmount1 = 2;
                }
                else
                {
                    randomAmount1 = 1;
                    randomAmount2 = 1;
                }
            }
            else
            {
                if (enemy1 == 0)
                {
                    randomAmount2 = totalReplaceAmount;
                }
                else if (enemy2 == 0)
                {
                    randomAmount1 = totalReplaceAmount;
                }
                else
                {
                    // With a total of 3, Next(1) can only return 0, so the split is always 1 and
                    // 2.
                    randomAmount1 = 1 + rand.Next(totalReplaceAmount - 2);
                    randomAmount2 = totalReplaceAmount - randomAmount1;
                }
            }

            // monsters lists enemy1 randomAmount1 times followed by enemy2 randomAmount2 times,
            // e.g. amounts 2 and 3 give [enemy1, enemy1, enemy2, enemy2, enemy2].
            monsters = new List<int>();
            for (int i = 0; i < randomAmount1; i++)
            {
                monsters.Add(enemy1);
            }
            for (int i = 0; i < randomAmount2; i++)
            {
                monsters.Add(enemy2);
            }

            return true;
        }

        /// <summary>
        /// Returns a new zero-filled array sized to formation i's posNum; the ids chosen by random
        /// are not written into it.
        /// </summary>
        public int[] get(int i)
        {
            return new int[getArray(i).posNum];
        }
        public int[] this[int key]
        {
            get
            {
                return get(key);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when i is outside 0 to getTotal() - 1.
        /// </summary>
        public HotConfArray getArray(int i)
        {
            return arrays[i];
        }

        /// <summary>
        /// Number of formations, which bounds the index accepted by get and getArray.
        /// </summary>
        public int getTotal()
        {
            return arrays.Count;
        }
    }
}
