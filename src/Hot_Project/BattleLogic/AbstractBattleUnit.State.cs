/*
 * Holds the battle state of one unit: its buff lists, HP and max-HP values, minions and observers,
 * equipment bonuses and power stacks. Active buffs live in two places. The `buffs` list is scanned
 * in order by the control checks and by getSkillId, and `battleBuffsDic` groups buffs by impact
 * type for getBuffWithType; clearBuffAction removes a buff from both. InitResistBuff and
 * InitEquipmentAdditionalSkill fill `buffsResist` from a skill's friend impacts and may also set
 * dedicated resist fields. Every HP write goes through the Hp setter, which applies a minimum-HP
 * buff, tracks threshold crossings for active skill type 2 and calls RecordDead at zero or below;
 * revive resets the per-life flags afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
    public abstract partial class AbstractBattleUnit
    {
        /// <summary>
        /// 产生的所有临时结束，回合结束即消失
        /// </summary>
        protected Dictionary<int, int> reducedDefDic = new Dictionary<int, int>();

        /// <summary>
        /// 魔力叠加层数,一少女有一个
        /// </summary>
        public int manaStack = 1;
        /// <summary>
        /// buff隐藏 有些buff表现是隐藏的
        /// </summary>
        protected List<BattleBuff> buffsHide = new List<BattleBuff>();
        /// <summary>
        /// 免疫的buff类型 初始化的时候就有的
        /// </summary>
        protected List<BattleBuff> buffsResist = new List<BattleBuff>();
        /// <summary>
        /// Gets the skill id once for each POWER or LAST_POWER impact, so a skill with two such
        /// impacts is listed twice.
        /// </summary>
        public List<int> isbuffsResistAddPower = new List<int>();
        /// <summary>
        /// 免疫类的buff 在主动释放技能或者被攻击以后才释放出来
        /// </summary>
        protected List<BattleBuff> buffsScreenCatch = new List<BattleBuff>();

        /// <summary>
        /// 真正在生效的buff
        /// </summary>
        protected List<BattleBuff> buffs = new List<BattleBuff>();
        public List<AbstractBattleUnit> hitNightmareTargets = new List<AbstractBattleUnit>();
        public List<AbstractBattleUnit> hitIncubusTargets = new List<AbstractBattleUnit>();
      

        /* 不为空时，当触发攻击增减益时（普攻、施法、治疗），初次触发会换成额外附加的t64增减益（对于普攻而言，会取t64对应的ConfSkill配置），
        当攻击和被攻击后会恢复原普攻的增减益Id。
        受t118影响的技能，会同步*/
        public Dictionary<BuffAtkAddEnum, List<BattleBuff>> buffLayerChgDic = new Dictionary<BuffAtkAddEnum, List<BattleBuff>>();

        /// <summary>
        /// 角色天赋列表 存放所有的角色天赋信息
        /// </summary>
        public Dictionary<TalentStateType, int/*top value*/> talentsAddDictionary = new Dictionary<TalentStateType, int>();
        /// <summary>
        /// 角色的召唤怪物列表
        /// </summary>
        private List<BattleMinion> minionList = new List<BattleMinion>();

        /// <summary>
        /// 观察者列表
        /// </summary>
        public List<BattleObserver> observerDataList = new List<BattleObserver>();


        /// <summary>
        /// 召怪天赋
        /// </summary>
        public List<int> deadMinionRecordList = new List<int>();
        /// <summary>
        /// 死亡的观察者列表
        /// </summary>
        public List<int> deadObserverRecordList = new List<int>();


        /// <summary>
        /// Maps an impact type, cast to ushort, to the round stored by SetBuffTriggerRound;
        /// GetBuffTriggerRound returns -1 for a type that has never been set.
        /// </summary>
        private Dictionary<int, int> _buffEffectCount = new Dictionary<int, int>();

        /// <summary>
        /// 被动技能快照
        /// </summary>
        public PassiveSkillSnapshot PassiveSkillSnapshot = new PassiveSkillSnapshot();

        /// <summary>
        /// 70-0 天赋触发次数
        /// </summary>
        private int talent_70_comboNum = -1;

        /// <summary>
        /// 当前攻击列表 每回合初始化
        /// </summary>
        public List<AbstractBattleUnit> curAttackList = new List<AbstractBattleUnit>();

        /// <summary>
        /// 去除某种类型的debuff次数
        /// </summary>
        protected Dictionary<int, List<BattleBuff>> battleBuffsDic = new Dictionary<int, List<BattleBuff>>();
        public Dictionary<int/*type*/, int/*skillUseRoundCount*/> heroCleanBuffDict = new Dictionary<int, int>();

        /// <summary>
        /// 当前角色身上的BUFF列表,添加容器
        /// </summary>
        public Dictionary<int, BattleBuff> buffsDic = new Dictionary<int, BattleBuff>();
        protected List<BattleBuff> buffsType1List = new List<BattleBuff>();
        /// <summary>
        /// Starts at 1 and is raised only by addUseSkillTime, for the unit's own skill when its
        /// skillType is 1.
        /// </summary>
        private int skillUseTime = 1;

        /// <summary>
        /// 记录召唤师召唤触发技能的召唤物次数。
        /// </summary>
        public Dictionary<int, int> minionTriggerSkillCount = new Dictionary<int, int>();

        /// <summary>
        /// 获取自己所有叠加层数增加的buff列表 也就是获取自己身上所有叠加的buff列表
        /// </summary>
        /// <returns></returns>
        public List<BattleBuff> getDotBuff()
        {
            // A new list is built on every call, so the caller can change it without touching
            // `buffs`.
            List<BattleBuff> buffList = new List<BattleBuff>();
            //将所有叠加的buff放到列表中
            for (int i = 0; i < buffs.Count; i++)
            {
                var buffImpact = buffs[i];
                if (buffImpact.isDot())
                {
                    buffList.Add(buffImpact);
                }
            }
            return buffList;
        }

        /// <summary>
        /// A curMaxHp of 0 means no override, so the configured maxHp is used; this gives the same
        /// result as getMaxHp.
        /// </summary>
        public int getCurMaxHp()
        {
            if (curMaxHp == 0)
            {
                return maxHp;
            }
            return curMaxHp;
        }

        /// <summary>
        /// 设置 强行设置最大血量 只有召唤物会用到
        /// </summary>
        public void setCurMaxHp(int value)
        {
            curMaxHp = value;
        }
        /// <summary>
        /// The long is narrowed to int before it is stored.
        /// </summary>
        public void setMaxHp(long value)
        {
            maxHp = (int)value;
        }
        public void setCurHp(int value)
        {
            this.Hp = value;
        }
        /// <summary>
        /// 获取角色最大血量
        /// </summary>
        /// <returns>返回角色血量</returns>
        public int getMaxHp()
        {
            if (curMaxHp != 0)
            {
                return curMaxHp;
            }
            return this.maxHp;
        }

        /// <summary>
        /// Returns the larger of the override and the configured value. For example, maxHp 1000
        /// with curMaxHp 800 gives 1000 here but 800 from getMaxHp; with curMaxHp 1500 both return
        /// 1500.
        /// </summary>
        public int getRealMaxHp()
        {
            if (curMaxHp > maxHp)
            {
                return curMaxHp;
            }
            return this.maxHp;
        }

        /// <summary>
        /// 获取当前的基础最大血量，与当前最大血量不同，它是基于配表设定的最大血量。相当于配表里最大血量 - 设计师策划这么叫的
        /// </summary>
        /// <returns>返回角色血量</returns>
        public int getConfMaxHp()
        {
            return this.maxHp;
        }

        /// <summary>
        /// 获取最后一次受击伤害
        /// </summary>
        /// <returns></returns>
        public int getLastHurtDamge()
        {
            return lastHurtDamge;
        }

        /// <summary>
        /// The value is capped at getMaxHp and written through the Hp setter, so the minimum-HP
        /// buff and the threshold flags apply to it; an hp of 0 or less still calls RecordDead.
        /// </summary>
        public void revive(int hp)
        {
            if (hp > getMaxHp())
            {
                hp = getMaxHp();
            }
            this.Hp = hp;
            setDead(false);
            // These resets come after the Hp write, so a threshold flag the setter has just raised
            // is cleared again, and the revived unit starts with no pending type-2 triggers.
            silence = sleep = dizziness = false;
            isCloneCommonAtk = false;
            isAttcked = false;
            m_isNormalAttcked = false;
            // This only drops the references; unlike minionClear, the minions are not marked dead
            // or recorded.
            minionList.Clear();
            curAttackList.Clear();
            lastHurtDamge = 0;
            roundHitReflectNum = 0;
            this.dead_logic = false;
            reducedDefDic.Clear();
            m_isTriggerActiveSkill2 = false;
            m_isTriggerActiveSkill2Clear = false;
            m_isTriggerActiveSkill3 = false; //重置为false 要不会重复触发。
            oldHp = 0;
        }

        /// <summary>
        /// 转换英雄被动技能
        /// </summary>
        /// <param name="skillIdValue"></param>
        /// <param name="level"></param>
        protected void InitResistBuff(int skillIdValue, int level = 1)
        {
            // An unknown skill id returns before MInitResistBuffAnimParam is touched, so the
            // previous animation param stays; id 0 leaves it null.
            var skill = ConfSkill.Get(skillIdValue);
            if (skill == null)
            {
                return;
            }
            MInitResistBuffAnimParam = null;
            if (skillIdValue == 0)
            {
                return;
            }
            // Each friend impact adds one snapshot entry here, and impacts of type 468 add a
            // second, hurt-effect entry.
            MInitResistBuffAnimParam = new AnimParam4QueueShow();


            for (int i = 0; i < skill.impactFriend.Length; i++)
            {
                var impact = ConfImpact.Get(skill.impactFriend[i]);
                if (impact == null)
                {
                    HotLog.Error("impact表不存在sn:" + skill.impactFriend[i]);
                    continue;
                }
                // The unit is passed as both arguments after level; a missing impact is logged and
                // skipped without stopping the loop.
                var buff = new BattleBuff(impact, level, this, this);
                buffsResist.Add(buff);
                // Registers the buff for the buffLayerChgDic swap described on that field.
                CheckBuff4BuffLayerChgDic(buff);
                var param = new BattleUnitAddResistBuffAnimParam()
                {
                    target = BattleUnitSnapshot.Allocate(this)
                };
                // The snapshot is filled after the buff has been added, so it already includes
                // this buff.
                param.target.SetResistBuff(this);
                MInitResistBuffAnimParam.Add(param);
                if (impact.type == (int)ImpactType.Impact468_TroppTalentSkill6)
                {
                    AnimParam4HurtEffect parameter = new AnimParam4HurtEffect()
                    {
                        target = BattleUnitPos.Allocate(this),
                        confImpact = impact
                    };
                    MInitResistBuffAnimParam.Add(parameter);
                }


                // 光系，14级天赋 - 守护元素 ，每次退场 会获得一层双防+15%的增益效果，最多可提升至150%。
                if (impact.type == (int)ImpactType.Impact388_GuardianEnergyResist)
                {
                    GuardianEnergyResist = buff;
                }
                // 火系，14级天赋 抗魔防御 - 魔力結界：你或你的召唤物受到任何来自敌方技能的效果时，永久提升你一定数值的抗性，上限50%
                else if (impact.type == (int)ImpactType.Impact390_SpellResist)
                {
                    SetSpellResist();
                }
                // 冰系
                else if (impact.type == (int)ImpactType.Impact396_ManaDemonResist)
                {
                    ManaDemonResist = buff;
                }
                // 暗系
                else if (impact.type == (int)ImpactType.Impact402_ResistWithRevive)
                {
                    SetReviveResist();
                }
                // 风系，17级天赋 - 疾病传播
                else if (impact.type == (int)ImpactType.Impact405_ResistWithAddDot)
                {
                    AddDotResist = buff;
                }


                // isbuffsResistRoundSkill is overwritten on each pass through this chain, so the
                // last matching impact decides its value. A final non-troop impact with
                // buffPerSkillID 0 leaves it at 0 and skips initBuffSkillData.
                if (impact.type == (int)ImpactType.POWER ||
                    impact.type == (int)ImpactType.LAST_POWER)
                {
                    isbuffsResistAddPower.Add(skillIdValue);
                }
                else if (impact.type == (int)ImpactType.SUMMON_MINION_RESIST ||
                    impact.type == (int)ImpactType.Impact_214_Minion_Recover)
                {
                    isbuffsResistRoundSkill = skillIdValue;
                    // Summon and minion-recover impacts bind the buff to the skill itself, using
                    // data1 as the parameter.
                    buff.initBuffSkillData(skillIdValue, impact.data1);
                }
                else if (!GameConstants.TROOP_TALENT_SKILL.Contains(impact.type))
                {
                    isbuffsResistRoundSkill = impact.buffPerSkillID;      //随机效果的技能代替成免疫效果的技能
                    if (isbuffsResistRoundSkill > 0)
                    {
                        buff.initBuffSkillData(impact.buffPerSkillID, impact.buffPerSkill);
                    }
                }
            }
        }

        /// <summary>
        /// 转换英雄被动技能
        /// </summary>
        /// <param name="skillIdValue"></param>
        /// <param name="level"></param>
        protected void InitEquipmentAdditionalSkill(int skillIdValue, int level = 1)
        {
            // Builds resist buffs the same way as InitResistBuff but creates no animation params
            // and leaves MInitResistBuffAnimParam untouched.
            var skill = ConfSkill.Get(skillIdValue);
            if (skill == null)
            {
                return;
            }
            if (skillIdValue == 0)
            {
                return;
            }

            for (int i = 0; i < skill.impactFriend.Length; i++)
            {
                var impact = ConfImpact.Get(skill.impactFriend[i]);
                if (impact == null)
                {
                    HotLog.Error("impact表不存在sn:" + skill.impactFriend[i]);
                    continue;
                }

                // Equipment buffs go into the same buffsResist list as skill buffs, so later
                // lookups treat both alike.
                var buff = new BattleBuff(impact, level, this, this);
                buffsResist.Add(buff);
                CheckBuff4BuffLayerChgDic(buff);
                // 光系，14级天赋 - 守护元素 ，每次退场 会获得一层双防+15%的增益效果，最多可提升至150%。
                if (impact.type == (int)ImpactType.Impact388_GuardianEnergyResist)
                {
                    GuardianEnergyResist = buff;
                }
                // 火系，14级天赋 抗魔防御 - 魔力結界：你或你的召唤物受到任何来自敌方技能的效果时，永久提升你一定数值的抗性，上限50%
                else if (impact.type == (int)ImpactType.Impact390_SpellResist)
                {
                    SetSpellResist();
                }
                // 冰系
                else if (impact.type == (int)ImpactType.Impact396_ManaDemonResist)
                {
                    ManaDemonResist = buff;
                }
                // 暗系
                else if (impact.type == (int)ImpactType.Impact402_ResistWithRevive)
                {
                    SetReviveResist();
                }
                // 风系，17级天赋 - 疾病传播
                else if (impact.type == (int)ImpactType.Impact405_ResistWithAddDot)
                {
                    AddDotResist = buff;
                }


                // The same branching as in InitResistBuff: a power impact lists the skill id, and
                // other impacts overwrite isbuffsResistRoundSkill.
                if (impact.type == (int)ImpactType.POWER ||
                    impact.type == (int)ImpactType.LAST_POWER)
                {
                    isbuffsResistAddPower.Add(skillIdValue);
                }
                else if (impact.type == (int)ImpactType.SUMMON_MINION_RESIST ||
                    impact.type == (int)ImpactType.Impact_214_Minion_Recover)
                {
                    isbuffsResistRoundSkill = skillIdValue;
                    buff.initBuffSkillData(skillIdValue, impact.data1);
                }
                else if (!GameConstants.TROOP_TALENT_SKILL.Contains(impact.type))
                {
                    isbuffsResistRoundSkill = impact.buffPerSkillID;      //随机效果的技能代替成免疫效果的技能
                    if (isbuffsResistRoundSkill > 0)
                    {
                        buff.initBuffSkillData(impact.buffPerSkillID, impact.buffPerSkill);
                    }
                }
            }
        }

        /// <summary>
        /// Returns TalentSuccess, which setGhostSkill sets and playGhostToNormalSkill clears.
        /// </summary>
        public bool isTalent75()
        {
            return TalentSuccess;
        }
        public int getRealSkillId()
        {
            return this.skillId;
        }

        /// <summary>
        /// 禁止技能
        /// </summary>
        /// <returns></returns>
        public bool isDisruptionSkill()
        {
            // True as soon as one disruption buff is found; stacks are not counted.
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getType() == (int)ImpactType.Impact456_DisruptionBuff)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///混乱技能
        /// </summary>
        public bool isConfusionSkill()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getType() == (int)ImpactType.CONFUSION_BUFF)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 魅惑技能
        /// </summary>
        public bool isEnchantSkill()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                // The literal 337 is the same type that getSkillId handles in its third branch.
                if (buffs[i].getType() == 337)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 逆反技能
        /// </summary>
        public bool isReversalSkill()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getType() == (int)ImpactType.Impact392_ReversalBuff)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike isReversalSkill, this is true only when a reversal buff's data1 equals the given
        /// skill sn.
        /// </summary>
        public bool isUseReversalSkill(int skillSn)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff.getType() == (int)ImpactType.Impact392_ReversalBuff && skillSn == buff.conf.data1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///获取技能 禁止>逆发>魅惑>混乱
        /// </summary>
        public int getSkillId()
        {
            // Priority is kept with flags, not by sort order. Disruption always wins, reversal is
            // blocked only by disruption, and so on. Within one type the last buff in the list
            // wins. Confusion sets no flag, so a later enchant or reversal replaces it. Example:
            // [confusion data1=A, reversal data1=B] gives B, and [disruption data1=C, reversal
            // data1=B] gives C.
            bool isDisruption = false, isReversal = false, isEnchant = false;
            int skillIdValue = this.skillId;
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff.getType() == (int)ImpactType.Impact456_DisruptionBuff)
                {
                    skillIdValue = buff.getConf().data1;
                    isDisruption = true;
                }
                else if (buff.getType() == (int)ImpactType.Impact392_ReversalBuff)
                {
                    if (!isDisruption)
                    {
                        skillIdValue = buff.getConf().data1;
                        isReversal = true;
                    }
                }
                else if (buff.getType() == 337)
                {
                    if (!isDisruption && !isReversal)
                    {
                        skillIdValue = buff.getConf().data1;
                        isEnchant = true;
                    }
                }
                else if (buff.getType() == (int)ImpactType.CONFUSION_BUFF)
                {
                    if (!isDisruption && !isReversal && !isEnchant)
                    {
                        skillIdValue = buff.getConf().data1;
                    }

                }
            }


            return skillIdValue;
        }
        public int getTroopSkillId()
        {
            return troopSkillId;
        }

        /// <summary>
        /// 清除召唤物
        /// </summary>
        /// <param name="clearType">0=友方,1=敌人,2=全部</param>
        public void minionClear(ClearType clearType = ClearType.All)
        {
            // Friend and Enemy take the lists from the two getters. All copies minionList so the
            // loop runs over a fixed set, and none leaves the list empty. Nothing is removed from
            // minionList here.
            List<BattleMinion> list = new List<BattleMinion>();
            switch (clearType)
            {
                case ClearType.Friend:
                    list = getFriendMinionList();
                    break;
                case ClearType.Enemy:
                    list = GetDemonMinionList();
                    break;
                case ClearType.All:
                    list.AddRange(minionList);
                    break;
                case ClearType.none:
                    break;
            }
            for (int i = 0; i < list.Count; i++)
            {
                BattleMinion tempMinion = list[i];
                // Goes through the Hp setter, so RecordDead runs for each cleared minion.
                tempMinion.Hp = 0;
                tempMinion.SetMinionClear();
                // The id is recorded only once, even when the same minion is cleared again.
                if (!deadMinionRecordList.Contains(tempMinion.id))
                {
                    deadMinionRecordList.Add(tempMinion.id);
                }
                if (model.pushLog)
                {
                    // Log code 21 carries the minion config id, its HP after the clear, 1 for a
                    // monster or 2 otherwise, and the owner's config id and position.
                    model.detailLogs.Add(new BattleServerDetailLog(21, new int[] { tempMinion.getConfId(), tempMinion.Hp, tempMinion.isMonster() ? 1 : 2, tempMinion.getGodFather().getConfId(), tempMinion.getGodFather().getPosition() }));

                }
            }

        }


        /// <summary>
        /// 移除召唤物sn
        /// </summary>
        public void minionClearWithId(int snId)
        {
            // Runs backwards so that removeMinion(i) does not shift minions that are still to be
            // checked. Every minion with that config id is removed, and unlike minionClear none of
            // them is added to deadMinionRecordList.
            for (int i = minionList.Count - 1; i >= 0; i--)
            {
                BattleMinion tempMinion = minionList[i];
                if (tempMinion.getConfId() == snId)
                {
                    tempMinion.Hp = 0;
                    tempMinion.ClearMinion();
                    tempMinion.BattleUnitDead();

                    if (model.pushLog)
                    {
                        model.detailLogs.Add(new BattleServerDetailLog(21, new int[] { tempMinion.getConfId(), tempMinion.Hp, tempMinion.isMonster() ? 1 : 2, tempMinion.getGodFather().getConfId(), tempMinion.getGodFather().getPosition() }));
                    }
                    removeMinion(i);
                }
            }

        }
        /// <summary>
        /// 是否冰封
        /// </summary>
        /// <returns></returns>
        public bool IsConfusion()
        {
            // Checks the same CONFUSION_BUFF type as isConfusionSkill and gives the same result.
            bool isHave = false;
            for (int i = 0; i < this.buffs.Count; i++)
            {
                if (this.buffs[i].getType() == (int)ImpactType.CONFUSION_BUFF)
                {
                    isHave = true;
                    break;
                }
            }
            return isHave;
        }

        public void ClearLastMinion()
        {
            // The param is replaced before the empty check, so with no minions callers get a fresh
            // param with no dead snapshot.
            MClearLastMinionAnimParam = new ClearLastMinionAnimParam();

            int index = minionList.Count - 1;
            if (index < 0 || index >= minionList.Count)
                return;
            BattleMinion tempMinion = minionList[index];
            tempMinion.Hp = 0;
            tempMinion.ClearMinion();
            tempMinion.BattleUnitDead();
            removeMinion(index);
            // Read after BattleUnitDead, which fills the minion's dead animation param.
            MClearLastMinionAnimParam.DeadBattleMinionSnapshot = tempMinion.MBattleUnitDeadAnimParam;
        }

        //添加装备属性
        public void addEquipmentData()
        {
            if (!isHaveEquipment())
            {
                return;
            }

            // Adds to the current values, so each call stacks the bonus again.
            this.atk += equipmentSData.getAtkEquipment();
            this.def += equipmentSData.getDefEquipment();
            this.maxHp += equipmentSData.getHpEquipment();
            // These three use integer division by 10. For example, critValue 155 adds 15 and 9
            // adds 0.
            this.reviceAdd += equipmentSData.treatmentValue / 10;
            this.critAdd += equipmentSData.critValue / 10;
            this.powerAdd += equipmentSData.magicRecoverValue / 10;
            skillLevel += equipmentSData.specialSkillAddLevel;
          
        }

        //是否带有装备
        public bool isHaveEquipment()
        {
            return equipmentSData != null;
        }

        public EquipmentSData getEquipmentSData()
        {
            return equipmentSData;
        }


        public int getElementDamage(int targetRelation)
        {
            if (isHaveEquipment())
            {
                // targetRelation is 1-based: relation 1 reads entry 0, so callers must pass 1 or
                // more.
                return equipmentSData.elementalDamage[targetRelation - 1];
            }
            return 0;
        }
        /// <summary>
        /// 装备普通技能增伤
        /// </summary>
        /// <returns></returns>
        public int getEquipmentSkillDamageValue()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.skillDamageValue;
            }
            return 0;
        }
        /// <summary>
        ///装备普通攻击增伤
        /// </summary>
        /// <returns></returns>
        public int getEquipmentAttackDamageValue()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.attackDamageValue;
            }
            return 0;
        }

        /// <summary>
        /// 装备特殊技能
        /// </summary>
        /// <returns></returns>
        public int getEquipmentSkillPerId()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.skillPer;
            }
            return 0;
        }

        public int getEquipmentSkillResistId()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.skillResisit;
            }
            return 0;
        }

        public int getEquipmentSkillTalentId()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.skillTalent;
            }
            return 0;
        }

        public ConfImpact getEquipmentSkillTalentImpact()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.skillConfImpact;
            }
            return null;
        }
        /// <summary>
        /// 装备附加技能
        /// </summary>
        /// <returns></returns>
        public int getEquipmentAdditionalSkill()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.additionalSkill;
            }
            return 0;
        }

        /// <summary>
        /// 装备暴击
        /// </summary>
        /// <returns></returns>
        public int getEquipmentCritDamageValue()
        {
            if (isHaveEquipment())
            {
                return equipmentSData.critDamageValue;
            }
            return 0;
        }

        public void setNormalAttacked(bool value)
        {
            m_isNormalAttcked = value;
        }




        /// <summary>
        /// 根据类型获取buff列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<BattleBuff> getBuffWithType(int type)
        {
            // Returns null, not an empty list, when the type has no entry; hasBuff relies on that.
            List<BattleBuff> buffList;
            battleBuffsDic.TryGetValue(type, out buffList);
            return buffList;
        }
        /// <summary>
        /// 根据类型获取buff列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<BattleBuff> GetAllBuffWithType(ImpactType type)
        {
            // Works on a copy, so inserting the resist buff at index 0 leaves battleBuffsDic
            // unchanged; the result is never null.
            List<BattleBuff> buffList;
            battleBuffsDic.TryGetValue((ushort)type, out buffList);
            if (buffList == null)
                buffList = new List<BattleBuff>();
            else
                buffList = new List<BattleBuff>(buffList);
            var resistBuff = GetResistBuff((ushort)type);
            if (resistBuff != null)
                buffList.Insert(0, resistBuff);
            return buffList;
        }
        /// <summary>
        /// 根据类型 与 下标 查找buff
        /// </summary>
        /// <param name="type"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public BattleBuff getBuffWithType(int type, int index, bool getResist = false)
        {
            // The getResist argument is not read. A missing type or an index outside 0..Count-1
            // gives null.
            List<BattleBuff> buffList;
            if (battleBuffsDic.TryGetValue(type, out buffList))
            {
                if (index < 0)
                {
                    return null;
                }
                if (index >= buffList.Count)
                {
                    return null;
                }
                return buffList[index];
            }
            return null;
        }

        /// <summary>
        /// 设置强制特殊技能 -1无  0无敌  1文艺复兴
        /// </summary>
        public void setGhost(int value)
        {
            ghost = value;
        }
        /// <summary>
        /// 获取强制特殊技能 -1无  0无敌  1文艺复兴
        /// </summary>
        public int getGhost()
        {
            return ghost;
        }
        /// <summary>
        /// 设置7.5调整技能使用情况
        /// </summary>
        public void setTalent75RoundUse(bool value)
        {
            isRoundTalent_75 = value;
        }
        /// <summary>
        /// 获取7.5调整技能使用情况
        /// </summary>
        public bool getTalent75RoundUse()
        {
            return isRoundTalent_75;
        }

        /// <summary>
        /// 清除产生的BUFF
        /// </summary>
        public void clearBuffAction(BattleBuff buff)
        {
            // Removes the buff from both the ordered list and the type index so the two stay in
            // step.
            buffs.Remove(buff);
            BattleBuffsDicRemove(buff);
        }
        /// <summary>
        /// 添加使用技能次数
        /// </summary>
        /// <param name="confSkill"></param>
        public void addUseSkillTime(ConfSkill confSkill)
        {
            // Only the unit's own base skill is counted: skillType 1 raises skillUseTime and any
            // other type raises SkillUseCount.
            if (confSkill.sn == getRealSkillId())
            {
                if (confSkill.skillType == 1)
                {
                    skillUseTime++;
                }
                else
                {
                    SkillUseCount++;
                }
            }
        }

        public int getUseSkillTime()
        {
            return skillUseTime;
        }

        public int getConfStar()
        {
            return confStar;
        }
        /// <summary>
        /// 绝招
        /// </summary>
        public void skillGhost()
        {
            isGhostSkill = true;
        }
        /// <summary>
        /// 设置绝招变普通效果逻辑 用于方法<see cref="CalculateManager.useNormalSkillInner">方法引用
        /// </summary>
        private void setGhostSkill()
        {
            // Sets both flags together so that playGhostToNormalSkill can tell this path apart
            // from other ways TalentSuccess gets set.
            TalentSuccess = true;
            isGhostSkillLogic = true;
        }

        /// <summary>
        /// 绝招播放完后调用 将绝招变普通逻辑干掉 用于方法<see cref="CalculateManager.useNormalSkillInner">方法引用
        /// </summary>
        public void playGhostToNormalSkill()
        {
            // TalentSuccess is cleared only when isGhostSkillLogic was set, so a TalentSuccess set
            // by other code is left alone.
            if (isGhostSkillLogic)
            {
                TalentSuccess = false;
                isGhostSkillLogic = false;
            }
        }


        /// <summary>
        /// 绝招变普逻辑
        /// </summary>
        /// <returns></returns>
        public bool getIsGhostSkillLogic()
        {
            return isGhostSkillLogic;
        }

        /// <summary>
        /// 自己是否反弹debuff
        /// </summary>
        public bool isReflectDebuf()
        {
            // Either of the two reflect types is enough.
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff.getType() == (int)ImpactType.REFLECT_DEBUFF)
                {
                    return true;
                }
                if (buff.getType() == (int)ImpactType.Reflect_Debuff_To_Random_Target_217)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 自己是否反弹controll
        /// </summary>
        public bool isHaveReboundBuff()
        {
            // Index 0 is enough: any rebound buff of this type makes this true.
            return getBuffWithType((int)ImpactType.Impact356_Rebound, 0, false) != null;
        }




#region 云顶技能数据

        public int getActiveSkillId()
        {
            return activeSkillId;
        }

        public void setActiveSkillId(int activeSkillId)
        {
            this.activeSkillId = activeSkillId;

        }

        #endregion

        protected List<BattleBuff> GetDeadSkillBuff()
        {
            // The two type checks cannot both match one buff, so each buff is added at most once,
            // in list order.
            List<BattleBuff> deadSkillBuffs = new List<BattleBuff>();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff.getType() == (int)ImpactType.DEAD_USE_SKILL)
                {
                    deadSkillBuffs.Add(buff);
                }
                if (buff.getType() == (int)ImpactType.Impact274_DAMAGE_MODIFYAndDeadTriggerSkill)
                {
                    deadSkillBuffs.Add(buff);
                }
            }
            return deadSkillBuffs;
        }

        /// <summary>
        /// MonsterUnit的真实id 用于客户端 召唤物的假mId是   mId+index(index为召唤物的下标) 他并没有真实的对应的顺序 所以会导致部分数据的找不到问题
        /// </summary>
        public int getRealMId()
        {
            return realMId;
        }
        /// <summary>
        /// 给怪物设置真实的mId
        /// </summary>
        /// <param name="realMId"></param>
        public void setRealMId(int realMId)
        {
            this.realMId = realMId;
        }

        public int getOldHp()
        {
            return oldHp;
        }

        public void setOldHp(int oldHp)
        {
            this.oldHp = oldHp;
        }

        public bool isTriggerActiveSkill2()
        {
            return m_isTriggerActiveSkill2;
        }

        public void setTriggerActiveSkill2(bool isTriggerActiveSkill2)
        {
            this.m_isTriggerActiveSkill2 = isTriggerActiveSkill2;
        }


        public bool isTriggerActiveSkill2Clear()
        {
            return m_isTriggerActiveSkill2Clear;
        }

        public void setTriggerActiveSkill2Clear(bool isTriggerActiveSkill2Clear)
        {
            this.m_isTriggerActiveSkill2Clear = isTriggerActiveSkill2Clear;
        }

        public bool isTriggerActiveSkill3()
        {
            return m_isTriggerActiveSkill3;
        }

        public void setTriggerActiveSkill3(bool isTriggerActiveSkill3)
        {
            this.m_isTriggerActiveSkill3 = isTriggerActiveSkill3;
        }

        public BattleLogicModel getModel()
        {
            return model;
        }

        public bool isHaveImpact155()
        {
            // Also checks Count, so an entry with an empty list counts as absent.
            var list = this.getBuffWithType((int)ImpactType.CHANGE_RELATION_FACT);
            if (list != null && list.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool IsMartyrState()
        {
            // Only the first martyr buff is checked; any nonzero leftCountNum counts as active.
            var buff = getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0, false);
            if (buff != null && buff.leftCountNum != 0)
            {
                return true;
            }
            return false;
        }

        public BattleBuff getBuffWithSn(int sn)
        {
            BattleBuff value = null;
            this.buffsDic.TryGetValue(sn, out value); ;
            return value;
        }
        public int getPower2()
        {
            return this.power2;
        }
        public int getPower3()
        {
            return this.power3;
        }
        /// <summary>
        /// This is a greater-or-equal test, so with getMaxPower 0 a non-negative power2 already
        /// counts as full.
        /// </summary>
        public bool isFullPower2()
        {
            return power2 >= getMaxPower();
        }
        public bool isFullPower3()
        {
            return power3 >= getMaxPower();
        }
        /// <summary>
        /// The higher stack is checked first, so a full third stack reports 3 whatever power2
        /// holds.
        /// </summary>
        public int getStackLevel()
        {
            if (isFullPower3())
                return 3;
            if (isFullPower2())
                return 2;
            return 1;
        }
        /// <summary>
        /// Needs a positive max and an exact match. manaStack 1 compares power and manaStack 3
        /// compares power3, so power3 above max or a manaStack of 2 gives false.
        /// </summary>
        public bool isFullPowerMax()
        {
            if (getMaxPower() > 0)
            {
                if ((getPower() == getMaxPower() && manaStack == 1) || (getPower3() == getMaxPower() && manaStack == 3))
                {
                    return true;
                }
            }
            return false;
        }
        public int getSkillLevel()
        {
            var buff1Bit = getBuffWithType((int)ImpactType.CHANGE_SKILL_LEVEL, 0, false);
            if (buff1Bit != null)
            {
                int flooredLevel = 0;
                // The value at the buff's level minus 1 is added to skillLevel and floored at 0.
                // For example, num entry -3 with skillLevel 2 gives 0, and 2 gives 4. Without the
                // buff, skillLevel is returned as is.
                var tempLevel = buff1Bit.getConf().num[buff1Bit.getLevel() - 1] + skillLevel;
                if (flooredLevel < tempLevel)
                {
                    flooredLevel = tempLevel;
                }
                return flooredLevel;
            }
            return skillLevel;
        }

        public virtual int Atk
        {
            get
            {
                return atk;
            }
            set
            {
                this.atk = value;
            }
        }

        public virtual int getDef()
        {
            return def;
        }
        public void SetDef(int defValue)
        {
            def = defValue;
        }
        /// <summary>
        /// Returns null while the animation is running. Otherwise it hands the param over and
        /// clears the field, so each param is returned only once.
        /// </summary>
        public BattleUnitDeadAnimParam GetBattleUnitDeadAnimParam()
        {
            if(MBattleUnitDeadAnimParam != null && MBattleUnitDeadAnimParam.IsRunning)
                return null;
            var result = MBattleUnitDeadAnimParam;
            MBattleUnitDeadAnimParam = null;
            return result;
        }
        /// <summary>
        /// 是否是观察者
        /// </summary>
        /// <returns></returns>
        public bool isObserver()
        {
            return observer;
        }
        /// <summary>
        /// 获取观察者列表
        /// </summary>
        /// <returns></returns>
        public List<BattleObserver> getObserverList()
        {
            return observerDataList;
        }
        /// <summary>
        /// 所有观察者消失
        /// </summary>
        public void observerClear()
        {
            // Each observer is killed, recorded without a duplicate check and logged with code 26
            // (sn, HP, column, owner config id); the list is emptied only after the loop.
            for (int i = observerDataList.Count - 1; i >= 0; i--)
            {
                BattleObserver observer = observerDataList[i];
                observer.Hp = 0;
                observer.BattleUnitDead();
                deadObserverRecordList.Add(observer.id);
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(26, new int[] { observer.Config.sn, observer.Hp, observer.GridX, observer.getGodFather().getConfId() }));
                }
            }
            observerDataList.Clear();
        }

        public void removeRandomObserver()
        {
            // The shuffle uses the model's random source, and the first entry is the one removed;
            // with no observers nothing changes.
            List<BattleObserver> randomList = ManagerBase<CalculateManager>.inst().randomize(model, model.getRand(), observerDataList);
            if (randomList.Count == 0)
                return;
            BattleObserver observer = randomList[0];
            observer.Hp = 0;
            observer.BattleUnitDead();
            deadObserverRecordList.Add(observer.id);
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(26, new int[] { observer.Config.sn, observer.Hp, observer.GridX, observer.getGodFather().getConfId() }));
            }
            observerDataList.Remove(observer);
        }

        /// <summary>
        /// 移除所有死亡的观察者
        /// </summary>
        public void removeAllDeadObserver()
        {
            // Runs backwards so that RemoveAt does not skip entries; the debug listing runs only
            // when debug logging is on.
            for (int i = observerDataList.Count - 1; i >= 0; i--)
            {
                if (observerDataList[i].isDead())
                {
                    observerDataList.RemoveAt(i);
                }
            }
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("目前剩余{0}个观察者,分别为:", observerDataList.Count);
                for (int i = 0; i < observerDataList.Count; i++)
                {
                    BattleObserver tempObserver = observerDataList[i];
                    Loggers.battleLogger.debug("观察者所在列{0}", tempObserver.GridX);
                }
            }
        }

       //是否存在某个类型的buff
        public bool hasBuff(int buffType)
        {
            return getBuffWithType(buffType) != null;
        }
  
        /// <summary>
        /// 用于判断颜色的接口  0有能量 1能量半满 3能量全满 
        /// </summary>
        /// <returns></returns>
        public int getPowerCurStackLevel()
        {
            // Returns the power of the highest stack that has been started. For example, with max
            // 100, power 100, power2 40 and power3 0 it returns 40; with power2 0 it returns 100.
            // Below a full first stack it returns 0.
            if (this.isFullPower3())
            {
                return this.getPower3();
            }
            else if (this.isFullPower2())
            {
                if (this.getPower3() > 0)
                {
                    return this.getPower3();
                }
                else
                {
                    return this.getPower2();
                }
            }
            else if (isFullPower())
            {
                if (this.getPower2() > 0)
                {
                    return this.getPower2();
                }
                return this.getPower();
            }
            return 0;
        }
        /// <summary>
        /// 用于判断颜色的接口  0有能量 1能量半满 3能量全满 魔女专用
        /// </summary>
        /// <returns></returns>
        public int getPowerCurStackLevel2()
        {
            // Like getPowerCurStackLevel but with greater-or-equal tests, so an empty next stack
            // returns 0. For example, a full power2 of 100 with power3 0 gives 0 here and 100
            // there.
            if (this.isFullPower3())
            {
                return this.getPower3();
            }
            else if (this.isFullPower2())
            {
                if (this.getPower3() >= 0)
                {
                    return this.getPower3();
                }
                else
                {
                    return this.getPower2();
                }
            }
            else if (isFullPower())
            {
                if (this.getPower2() >= 0)
                {
                    return this.getPower2();
                }
                return this.getPower();
            }
            return 0;
        }

        public virtual void addAtkNum(int confSkillSn)
        {
            // The skill sn is not used here; overrides may use it.
            SpecialSkillCastCount++;
        }

        public void BeAttackedBySpecialSkill(out int resetBuffSuccess)
        {
            // The count is raised before the reset attempt, so the reset code sees the new total;
            // the reset result goes back through resetBuffSuccess.
            SpecialSkillAttackedCount++;
            resetBuffSuccess = this.TryToResetBuffRound(ResetBuffRoundConditionType.BeSpecialSkillAttacked);
        }

        public int SpecialSkillCastCount
        {
            get { return specialSkillCastCount; }
            set { specialSkillCastCount = value; }
        }
        public int SpecialSkillAttackedCount
        {
            get { return specialSkillAttackedCount; }
            set { specialSkillAttackedCount = value; }
        }
        public int CreateDreamCellCount
        {
            get { return createDreamCellCount; }
            set { createDreamCellCount = value; }
        }


        /// <summary>
        /// 血量
        /// </summary>
        public int Hp
        {
            get { return hp; }
            set
            {
                // With a minimum-HP buff, a value below data1 is raised to data1 and the setter
                // returns early. For example, data1 1 and value -50 store 1, and both the
                // threshold tracking and the death check are skipped.
                BattleBuff buff1 = getBuffWithType((int)ImpactType.Impact239_SetMinHp, 0, false);
                if (buff1 != null)
                {
                    if (value < buff1.getConf().data1)
                    {
                        hp = buff1.getConf().data1;
                        return;
                    }
                }
                //血量阈值特殊处理，
                if (!m_isTriggerActiveSkill2 && activeSkillType == 2)
                {
                    float newHp = ((float)value / (float)maxHp) * 100;
                    float curHp = (float)hp / (float)maxHp * 100;
                    if (newHp < model.RealMSkillHpRate && curHp >= model.RealMSkillHpRate)
                    {
                        m_isTriggerActiveSkill2 = true;
                    }
                    else
                    {
                        m_isTriggerActiveSkill2 = false;
                    }
                }
                //血量阈值特殊处理，
                if (activeSkillType == 2 && !m_isTriggerActiveSkill2Clear)
                {
                    float newHp = ((float)value / (float)maxHp) * 100;
                    float curHp = (float)hp / (float)maxHp * 100;
                    if (newHp >= model.RealMSkillHpRate && curHp < model.RealMSkillHpRate)
                    {
                        m_isTriggerActiveSkill2Clear = true;
                    }
                    else
                    {
                        m_isTriggerActiveSkill2Clear = false;
                    }
                }

                hp = value;
                // RecordDead runs on every write of 0 or less, including repeated zero writes to a
                // unit that is already dead.
                if (hp <= 0)
                {
                    RecordDead();
                }
            }
        }

        /// <summary>
        /// 记录回合死亡人数。临时调用版本，入侵了基础逻辑，不好处理。
        /// </summary>
        protected virtual void RecordDead()
        {
        }

        public int SkillUseCount
        {
            get { return skillUseCount; }
            set { skillUseCount = value; }
        }
        public int AtkInitValue
        {
            get { return atkInitValue; }
        }

        public void setReducedDef(int type, int reducedDef)
        {
            if (reducedDefDic.ContainsKey(type))
            {
                // Values for the same type add up. For example, 10 then 5 gives 15 until revive
                // clears the dictionary.
                reducedDefDic[type] += reducedDef;
            }
            else
            {
                reducedDefDic.Add(type, reducedDef);
            }
        }

        public int getReducedDef(int type)
        {
            int res = 0;
            if (reducedDefDic.TryGetValue(type, out res))
            {
                return res;
            }
            return 0;
        }

        public bool isLogicDead()
        {
            // This depends on HP alone, not on the dead flag that setDead controls.
            return Hp <= 0;
        }
        /// <summary>
        /// 获取敌人列表  //只获取剩余的  
        /// </summary>
        /// <returns></returns>
        public List<AbstractBattleUnit> getEnemies()
        {
            // The side is picked by isMonster: monsters get the living heroes and all other units
            // get the living enemies.
            if (isMonster())
            {
                return model.getAliveHerosHuman();
            }
            return model.getAliveEnemiesHuman();
        }
        /// <summary>
        /// 获取友方列表
        /// </summary>
        /// <returns></returns>
        public List<AbstractBattleUnit> getFriends()
        {
            if (isMonster())
            {
                return model.getAliveEnemiesHuman();
            }
            return model.getAliveHerosHuman();
        }

        /// <summary>
        /// 获取友方死人列表
        /// </summary>
        public List<AbstractBattleUnit> getAllDeadFriends()
        {
            if (isMonster())
            {
                return model.getDeadEnemiesHuman();
            }
            return model.getDeadHerosHuman();
        }

        /// <summary>
        /// 获取敌人数量
        /// </summary>
        /// <returns></returns>
        public int getCurEmemyCount()
        {
            if (isMonster())
            {
                return model.getCurAliveHeroCount();
            }
            return model.getCurAliveEnemyCount();
        }
        /// <summary>
        /// 获取敌方的随从和召唤物数量（佩特罗那利的伤害buff是是随从或召唤物+是敌方+都算）
        /// </summary>
        /// <returns></returns>
        public int getCurEnemyMinionCount()
        {
            if (isMonster())
            {
                // Adds the two model counts that match this unit's side; a monster and a
                // non-monster read different pairs.
                return model.getEnemyDemonMinionCount() + model.getHeroFriendMinionCount();
            }

            return model.getHeroDemonMinionCount() + model.getEnemyFriendMinionCount();
        }

        /// <summary>
        /// 只包含存活的友方
        /// </summary>
        /// <returns></returns>
        public int getCurFriendCount()
        {
            if (isMonster())
            {
                return model.getCurAliveEnemyCount();
            }
            return model.getCurAliveHeroCount();
        }
       
        /// <summary>
        /// 是否双子成员
        /// </summary>
        public bool IsDoubleFamilyMember()
        {
            // Only the presence of a resist buff of type 215 is checked.
            var buff = this.GetResistBuff(215);
            if (buff == null) return false;
            return true;
        }
        /// <summary>
        /// 设置特殊buff的发动回合
        /// </summary>
        public void SetBuffTriggerRound(ImpactType impactType, int round)
        {
            // A later call for the same type overwrites the stored round.
            int imTypeNo = (ushort)impactType;
            if (!this._buffEffectCount.ContainsKey(imTypeNo))
            {
                this._buffEffectCount.Add(imTypeNo, round);
            }
            else
            {
                this._buffEffectCount[imTypeNo] = round;
            }
        }
        /// <summary>
        /// 获取buff的发动回合
        /// </summary>
        public int GetBuffTriggerRound(ImpactType impactType)
        {
            int round = 0;
            // Returns -1 rather than 0 when nothing is stored, so a stored round 0 can be told
            // apart from no entry.
            if (!this._buffEffectCount.TryGetValue((ushort)impactType, out round))
            {
                return -1;
            }
            else
            {
                return round;
            }
        }
    }
}
