/*
 * Replay records for using an item or a level skill during battle: the skill's effects on enemies
 * and friends, kill and CheckRealMSkill checks, grid resets and slot recolors, and links to the
 * human, enemy and end-of-round steps that follow. As in the other battle records, data nests by
 * reference and playback walks the links. Lists created with a record start empty, and the rest
 * start null.
 */
using System.Collections.Generic;


namespace Hot_Project.BattleLogic
{
    //使用道具的回合表演逻辑
    public class BMItemSkillAttackAnimParam : BaseAnimParam
    {
        public BattleItemSkillDoEffectAnimParam doEffectAnimParam; //技能释放效果
        
        public BMEndRoundAnimParam BMEndRoundAnimParam;//结束回合
        public BMHumanRoundEndParam BMHumanRoundEndParam;//结束回合
        public BMEnemyRoundEndAnimParam BmEnemyRoundEndAnimParam;//结束回合
        
        /// <summary>
        /// canUse, result and the two death flags are plain outcomes for playback to branch on, and
        /// all of them default to false.
        /// </summary>
        public bool canUse;
        public bool result;
        public bool allHeroDead;
        public bool allEnemyDead;
    }
    
    //使用道具的回合表演逻辑
    public class BMLevelSkillAttackAnimParam : BaseAnimParam
    {
        /// <summary>
        /// Same shape as BMItemSkillAttackAnimParam, plus the level skill's config and a slot
        /// recolor record, and without the result flag.
        /// </summary>
        public BattleItemSkillDoEffectAnimParam doEffectAnimParam; //技能释放效果
        public ConfSkill confSkill;
        public BattleRandomMatchItemColorAnimParam randomMatchItemColorParam4LevelSkill;
        
        public BMEndRoundAnimParam BMEndRoundAnimParam;//结束回合
        public BMHumanRoundEndParam BMHumanRoundEndParam;//结束回合
        public BMEnemyRoundEndAnimParam BmEnemyRoundEndAnimParam;//结束回合
        
        public bool canUse;
        public bool allHeroDead;
        public bool allEnemyDead;
    }

    //技能的动作播放参数也需要定制一些结构体
    public class BattleItemSkillDoEffectAnimParam : BaseAnimParam
    {
        //技能对敌人的表现
        public List<BattleItemSkillEffectEnemyAnimParam> battleItemSkillEffectEnemys;
        
        //技能对英雄的表现
        public List<BattleItemSkillEffectFriendAnimParam> battleItemSkillEffectFriends;
        public CheckHumanKillAnimParam checkHumanKillAnimParam;     //但凡有道具造成的伤害必须md 有检查怪物是否死亡！

        public CheckRealMSkillAnimParam checkRealMSkillAnimParam;//播放可能的真伪技能播放
        public bool haveDeadEnemy;
        /// <summary>
        /// Null until assigned, like the two effect lists above.
        /// </summary>
        public List<BattleUnitSnapshot> deadUnitSnapshot;//死亡的敌人
    }
    
    //可能的真伪技能播放的表演参数
    public class CheckRealMSkillAnimParam : BaseAnimParam
    {
        public RoundRealmDeadSkillParam MRoundRealmDeadSkillParam;
        public AnimParam4SameTimeShow checkRealMSkill2Param;
        public AnimParam4SameTimeShow checkRealMSkill2ClearBuffParam;
    }
    
    //替不同的impact计算播放的表演事件参数
    public class BattleItemSkillEffectEnemyAnimParam : BaseAnimParam
    {
        public bool success;
        public int confSkillSn;
        public int impactEnemy;
        public int targetEnemy;
        public int level;
        public int position;
        /// <summary>
        /// Held as a BattleUnitSnapshot here, while the friend record's t is a BattleUnitPos.
        /// </summary>
        public BattleUnitSnapshot t;            //受击目标

        //如果有impact, 否则为null
        public ImpactAnimParam impactAnimParam;
        
        //直接伤害技能的参数
        public List<BattleUnitHurtAnimParam> HurtAnimParamList = new List<BattleUnitHurtAnimParam>();
        
        public BaseBattleImpactAnimParam Impact102AnimParam;
        public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;//治疗蓝动回

        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        /// <summary>
        /// A separate field from sameTimeShow above that differs only in letter case; both are
        /// created with the record.
        /// </summary>
        public AnimParam4SameTimeShow sametimeShow = new AnimParam4SameTimeShow();//曼珠沙华的血瓶效果需要 sametime
    }
    
#region 计算道具的表示逻辑

    //替不同的impact计算播放的表演事件参数
    public class BattleItemSkillEffectFriendAnimParam : BaseAnimParam
    {
        public int confSkillSn;
        public bool success;
        public int impactFriend;
        public int targetFriend;
        public int level;
        public int position;
        public BattleUnitPos t;      //受击目标
        public ImpactAnimParam impactAnimParam; //如果有impact, 否则为null
        public BattleItemResetMatch3AnimParam resetMatch3AnimParam; //需要对其增幅
        public BattleRandomMatchItemColorAnimParam randomMatchItemColorAnimParam;
        public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;//治疗蓝动回
        public BaseBattleImpactAnimParam Impact87AnimParam;
        
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
    }

    //重新消除
    public class BattleItemResetMatch3AnimParam : BaseAnimParam
    {
        /// <summary>
        /// preList and lastList start null and must be assigned before items are added.
        /// </summary>
        public List<int> preList;
        public List<int> lastList;
        
        public AutoCheckAnimParam autoCheckParam;
    }
    
    //队列随机出宝具槽
    public class BattleRandomMatchItemColorAnimParam : BaseAnimParam
    {
        public int type;
        /// <summary>
        /// Created empty, unlike the reset record's lists above.
        /// </summary>
        public List<int> randomList = new List<int>();
        public AutoCheckAnimParam autoCheckParam;
    }
    
#endregion
}
