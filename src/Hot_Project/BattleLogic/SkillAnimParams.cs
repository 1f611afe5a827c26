/*
 * Replay records for one skill cast, with BattleSkillDoEffectAnimParam as the entry point. Its
 * ExecuteAnim finds the matching HeroBattleSkill and runs that skill's animation with the record.
 * The record links to a BattleSkillRunImpactsAnimParam that holds the per-target enemy and friend
 * effects. That record also keeps a per-unit set of impact types, so each type's hurt display
 * plays once per unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Hot_Project.BattleLogic
{
    //技能的动作播放参数也需要定制一些结构体
    public class BattleSkillRunImpactsAnimParam : BaseAnimParam
    {
        //表现不同敌方impact的动作
        public List<BattleSkillSkillEffectEnemyAnimParam> battleSkillSkillEffectEnemys;
        
        //英雄表演伤害
        public List<BattleSkillSkillEffectFriendAnimParam> BattleSkillSkillEffectFriends;
        public BattleSkillDoEffectAnimParam skillChaseAttackAnimParam;
        public BattleSkillDoEffectAnimParam impact18SkillAnimParam;
        
        public int skillDelayTime;
        public Impact403AnimParam impact403AnimParam;

        public int hit;
        public bool isShowFriendFirst;//isShowFriend先还是isEnemy先发

        public AnimParam4SameTimeShow Impact222AnimParamList = new AnimParam4SameTimeShow(); //塔罗牌只播放一次，因为效果有统计的

        /// <summary>
        /// Keyed by unit reference; each set holds the impact types already shown for that unit.
        /// </summary>
        public Dictionary<AbstractBattleUnit, HashSet<Type>> onlyOnceForSkillHurt = new Dictionary<AbstractBattleUnit, HashSet<Type>>();   //免死类的伤害只播放一次

        //尝试加伤，如果当前bu已经播放过伤害，返回false，同时不会将impact加入统计中，否则返回true,并且将impact加入统计中
        public bool CanAddSkillHurtAndAdd(AbstractBattleUnit bu, Type type)
        {
            // Checks and records in one call: for unit A, (A, T) first returns true and stores T,
            // (A, T) again returns false, and (A, U) returns true; a null bu throws, since
            // Dictionary rejects null keys.
            if (onlyOnceForSkillHurt.TryGetValue(bu, out HashSet<Type> types))
            {
                //已经统计过，失败
                if (types.Contains(type))
                {
                    return false;
                }

                types.Add(type);
            }
            else
            {
                // The first type recorded for a unit creates that unit's set.
                onlyOnceForSkillHurt.Add(bu,new HashSet<Type>{type});
            }

            return true;
        }
        
        
        public AnimParam4SameTimeShow sameTimeShowSkillHurt = new AnimParam4SameTimeShow(); //受击
        public AnimParam4SameTimeShow sameTimeShowRefreshBuff;
    }

    //替不同的impact计算播放的表演事件参数
    public class BattleSkillSkillEffectEnemyAnimParam : BaseAnimParam
    {
        public BattleUnitPos t;//受击目标
        public BulletAnimParam BulletAnimParam;
        public int impactEnemy;

        //如果有impact, 否则为null
        public ImpactAnimParam impactAnimParam;

        //如果不包含impact, 会包含此动画数据
        public BaseBattleImpactAnimParam batlleImpactAnimParam;
        
        //直接伤害技能的参数
        public ImmediateHurtSkillAnimParam ImmediateHurtSkillAnimParam;
        
        public bool hit;
        public bool success;
        
        public bool QueuePlay;
        public CheckSkillEffectSuccessAnimParam CheckSkillEffectSuccessAnimParam;//添加额外判定逻辑
        public AnimParam4SameTimeShow sameTimeShowAfterHurt = new AnimParam4SameTimeShow();
        public AddPowerWhenDodgeAnimParam MAddPowerWhenDodgeAnimParam; //未命中返还
        public AnimParam4SameTimeShow sameShowParam = new AnimParam4SameTimeShow();

        /// <summary>
        /// Created empty, keyed by int with any AnimParamBase as the value.
        /// </summary>
        public Dictionary<int, AnimParamBase> ShowSkillImpactAnimDict = new Dictionary<int, AnimParamBase>();
    }

    //子弹演示计划
    public class BulletAnimParam
    {
        public ConfImpact ConfImpact;
        /// <summary>
        /// DelayHitTime and delayHitTime are distinct fields that differ only in case.
        /// </summary>
        public int DelayHitTime;
        public int delayHitTime;
        public int SkillExtroAddTime;
    }
    
    //英雄主动技能的释放时机和其他时机不太一样，需要特殊处理
    public class TriggerSkillAnimParam
    {
        /// <summary>
        /// TriggerSkillAnimParam does not derive from BaseAnimParam, so creating it writes no log
        /// line; all its fields start null, false or zero.
        /// </summary>
        public bool IsClearAccumulate;
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParams;
        public List<Impact279AnimParam> Impact279AnimParams;
        
        public BattleUnitSnapshot t;//英雄的作用对象一定要包括一下，不然怪物受逻辑的时候不知道英雄的技能会对哪个怪物造成作用
        public ConfImpact conf;
        public int damage;
        public int playDamage;
        public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;        
        public AnimParam4SameTimeShow SameTimeShow;
    }

    //不同技能的不同表演计划
    public class BattleSkillDoEffectAnimParam : AnimParamBase
    {
        public BattleUnitSnapshot origin;//技能释放者就是施法者
        public BattleUnitPos selectTarget;//这个是选择的对象 对于有extral impact的技能 选择只根据这个表演 extral的逻辑回去impact里面实现

        public bool isRealm;//是不是域技能
        public ConfSkill confSkill;//技能原始ID
        public int SkillLevel;//技能表数据的等级
        public bool CommonAttack;//是不是普通攻击
        public bool IsEnemy;

        public bool NotShowAnim;//不用播放攻击技能表现
        
        public int randomSkillIndex;//表演指定对象的技能 0-1 后面可以用矩阵来表示
        public int maxDelayTime;//这个人技能播放用了多久
        public int SkillExtroAddTime; //这个技能播放时间添加时长
        
        public BattleSkillRunImpactsAnimParam battleSkillRunImpactsAnimParam; //播放技能impact过程
        public CheckRealMSkillAnimParam MCheckRealMSkillAnimParam;//播放可能的真伪技能播放

        /// <summary>
        /// Both kill lists and the three show groups start empty with each record.
        /// </summary>
        public List<BattleUnitDeadAnimParam> KillHeroes = new List<BattleUnitDeadAnimParam>();
        public List<BattleUnitDeadAnimParam> KillEnemies = new List<BattleUnitDeadAnimParam>();

        public AddPowerDataAnimParam addPowerDataAnimParam;
        
        public AnimParam4SameTimeShow sameShowParam = new AnimParam4SameTimeShow();
        /// <summary>
        /// Declared internal, so only code in the same assembly can reach it.
        /// </summary>
        internal AnimParam4SameTimeShow randomSkillParams = new AnimParam4SameTimeShow();
        public AnimParam4SameTimeShow sameShowParamBeforeImpact = new AnimParam4SameTimeShow();//EXP的矩阵转化之前

        public override IEnumerator ExecuteAnim()
        {
            // The type is named through its namespace because the local variable shares its name;
            // a null result ends the coroutine with nothing played.
            HeroBattleSkill HeroBattleSkill = Hot_Project.HeroBattleSkill.GetOneHeroBattleSkill(this);
            if (HeroBattleSkill != null)
            {
                // Yields the IEnumerator from DoEffectAnim, so when this runs as a Unity
                // coroutine, the skill's animation is stepped through before this one finishes.
                yield return HeroBattleSkill.DoEffectAnim(this);
            }
        }
    }
}
