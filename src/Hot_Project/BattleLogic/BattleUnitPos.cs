/*
 * Lightweight unit records handed out by the snapshot pool. BattleUnitPos stores a unit's kind and
 * id, and BattleUnit4Attribute extends it with a copy of combat attributes and a sequence index.
 * Both are obtained through Allocate, which returns null for a null unit and otherwise lets the
 * pool reuse or create the object and run InitData.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class BattleUnitPos
    {
        public static int debugCount;
        public BattleUnitSnapshot.Type type;
        public int id;
        public static BattleUnitPos Allocate(AbstractBattleUnit unit)
        {
            if (unit == null)
            {
                return null;
            }
            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheBattleUnitPos(unit);
        }
        /// <summary>
        /// The kind is set by three separate type checks, and the last one that matches wins. A
        /// unit that matches none leaves type unchanged: on a reused object that is the previous
        /// unit's kind, and on a new one it is Hero, the enum's value 0.
        /// </summary>
        public virtual void InitData(AbstractBattleUnit unit)
        {
            if (unit is BattleHero)
            {
                type = BattleUnitSnapshot.Type.Hero;
            }

            if (unit is BattleMonster)
            {
                type = BattleUnitSnapshot.Type.Enemy;
            }

            if (unit is BattleMinion)
            {
                type = BattleUnitSnapshot.Type.Minion;
            }


            id = unit.id;
        }
    }

    public class BattleUnit4Attribute : BattleUnitPos
    {
        /// <summary>
        /// Process-wide counter shared by all attribute records: GetIndex returns 0, 1, 2 and so
        /// on, and Reset starts the sequence at 0 again.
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
        
        public int index;
        public int position;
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
        /// <summary>
        /// Starts at 1 and is overwritten only in the hero and enemy branch of InitData.
        /// </summary>
        public int manaStack = 1;
        public int critAdd;
        public int reviceAdd;
        public int powerAdd;
        
        public int rangerDamage;
        public int remainRound;
        
        public int useSkillTime;
        
        //技能
        public bool Silence;  // 技能沉默
        public bool Sleep;  //技能沉睡
        public bool Dizziness;  //技能眩晕
        public bool Lure;  //吸引属性
        
        public static BattleUnit4Attribute Allocate(AbstractBattleUnit unit)
        {
            if (unit == null)
            {
                return null;
            }
            return HotSingleton<BattleSnapshotPoolManager>.Instance.GetCacheBattleUnit4Attribute(unit);
        }
        /// <summary>
        /// Runs the base to set kind and id, then takes the next index from IndexGenerator, then
        /// copies fields by kind. Heroes and enemies get the full stat set and status flags,
        /// minions and observers get only the three health values, and any other kind throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override void InitData(AbstractBattleUnit unit)
        {
            base.InitData(unit);
            index = IndexGenerator.GetIndex();
            switch (type)
            {
                case BattleUnitSnapshot.Type.Hero:
                case BattleUnitSnapshot.Type.Enemy:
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
                    break;
                case BattleUnitSnapshot.Type.Minion:
                    hp = unit.Hp;
                    maxHp = unit.getRealMaxHp();
                    curMaxHp = unit.getCurMaxHp();
                    break;
                case BattleUnitSnapshot.Type.Observer:
                    hp = unit.Hp;
                    maxHp = unit.getRealMaxHp();
                    curMaxHp = unit.getCurMaxHp();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        } 
    }
}
