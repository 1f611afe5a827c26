/*
 * Holds one combat unit's hp, shield, energy bars, stat bonuses and buff lists, and keeps them in
 * step with snapshots from a separate battle-logic layer. Logic-side calls such as addBuff,
 * AddPowerNoMovie, reducePower, revive and the clear methods change state directly and write
 * battle result log entries. Presentation-side calls such as the SyncWithLogic overloads,
 * SyncBuffs and SyncResistBuff overwrite fields from snapshots that are not older than what was
 * last applied. The coroutines CountBuffAnim, BuffEffectAnim and BattleUnitHurtAnim replay
 * recorded animation parameters. SiliceUiNum counts active control effects so the silence overlay
 * stays up until the last one ends, and minions and observers keep separate dead lists so their
 * death animations play after a sync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// Shared base for combat units; the code casts to BattleEnemy and BattleHeroData for
    /// unit-specific calls. Subclasses supply targeting, stat getters, skill anchor points, UI
    /// access and the movie methods, while this class owns hp, energy, buff bookkeeping and
    /// snapshot syncing.
    /// </summary>
    public abstract class BattleHuman : SkillPoint
    {
        public int id;
        public bool skillAction = false;
        public int unitId;
        /// <summary>
        /// Number of energy bars. A value of 1 uses only power, and 3 also fills power2 and power3.
        /// SetManaStack turns any level of 1 or less into 1, and snapshots overwrite the value
        /// directly.
        /// </summary>
        public int ManaStack = 1;
        /// <summary>
        /// Written here only by snapshot syncs and read through getShieldHp.
        /// </summary>
        protected int shieldHp = 0;
        /// <summary>
        /// Current hp. HurtOnly floors it at 0, revive caps it at getMaxHp, and SetCurHp and the
        /// syncs assign it without checks.
        /// </summary>
        protected long hp;
        protected long maxHp;
        /// <summary>
        /// Override for the maximum. getMaxHp returns it whenever it is non-zero, so 0 means no
        /// override and maxHp applies.
        /// </summary>
        protected long curMaxHp;
        private int _power;
        protected int power
        {
            get { return _power; }
            set { _power = value; }
        }
        /// <summary>
        /// Capacity of each energy bar. A value of 0 means the unit has no energy: AddPowerNoMovie
        /// returns at once, isFullPower is false, and energy-speed buffs are refused in addBuff.
        /// </summary>
        protected int maxPower;
        /// <summary>
        /// Second and third bars, used only when ManaStack is 3. AddPowerStack3 and reducePower
        /// keep each one between 0 and maxPower.
        /// </summary>
        public int power2 = 0;
        public int power3 = 0;
        /// <summary>
        /// Set by clearPower from BattleHumanEx.GetStackLevel before the bars are zeroed, and by
        /// snapshot syncs.
        /// </summary>
        public int powerLevel = 0;
        /// <summary>
        /// Main buff list. addBuff appends to it, the clear methods remove from it, and
        /// SyncWithLogic and SyncBuffs reconcile it against snapshots by UnitId.
        /// </summary>
        protected List<BattleBuff> buffs = new List<BattleBuff>();
        /// <summary>
        /// Hidden and resist buffs are filled only from snapshots. GetResistBuff searches
        /// buffsResist by config type for the stacking rules in IncBuffCount.
        /// </summary>
        protected List<BattleBuff> buffsHide = new List<BattleBuff>();
        protected List<BattleBuff> buffsResist = new List<BattleBuff>();
        /// <summary>
        /// Only entries are removed here, by starting minion, by config type or by skill id, one
        /// entry per call.
        /// </summary>
        protected List<BattleBuff> buffsScreenCatch = new List<BattleBuff>();
        /// <summary>
        /// dead blocks energy gain in AddPowerNoMovie. revive clears both flags.
        /// </summary>
        protected bool dead = false;
        protected bool dead_logic = false;
        protected int atk = 0;
        protected int def = 0;
        /// <summary>
        /// Base percentage for the troop multipliers in AddTroopBuff; a rate of 100 leaves a stat
        /// unchanged.
        /// </summary>
        protected int FULL_PERCENT = 100;
        /// <summary>
        /// Written only by snapshot syncs and returned by GetUseSkillTime.
        /// </summary>
        private int _skillUseTime = 1;
        /// <summary>
        /// Released by DisposeSelf and then set to null without being recreated, so DisposeSelf has
        /// to be the unit's last call.
        /// </summary>
        protected RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        public int relation;
        /// <summary>
        /// Bonus accumulators. AddTalentsBonus, AddTroopBuff and AddEquipmentData add to them, and
        /// snapshot syncs replace them outright.
        /// </summary>
        protected int CritAdd = 0;
        protected int ReviceAdd = 0;
        protected int PowerAdd = 0;
        protected int Ranger_Damage = 0;
        protected int SkillLevel = 0;
        /// <summary>
        /// InitResistBuff sets each of these to the skill id whose friendly impacts qualify, or to
        /// 0.
        /// </summary>
        public int IsbuffsResistAddPower;
        public int IsbuffsResistRoundSkill;
        /// <summary>
        /// References to the active BAN_ADD_BUFF and UNCLEAR_BUFF_EFFECT buffs. A non-null BanBuff
        /// makes IsCanSkillBuff false, and a non-null UnClearBuffEffect protects buffs in the clear
        /// methods. ClearBuffEffect resets each one to null when its buff is removed.
        /// </summary>
        protected BattleBuff BanBuff;
        protected BattleBuff UnClearBuffEffect;
        public Dictionary<TalentModel.StatType, int> TalentsAddDictionary = new Dictionary<TalentModel.StatType, int>();
        protected ConfBuffUp confBuffUp;
        protected ConfTroopsEvolve confTroopsEvolve;
        /// <summary>
        /// MinionList may also hold demon minions; GetMinionList filters those out.
        /// </summary>
        public List<BattleMinionData> MinionList = new List<BattleMinionData>();
        public List<BattleObserverData> ObserverDataList = new List<BattleObserverData>();
        public List<BattleObserverData> DeadObserverDataList = new List<BattleObserverData>();
        /// <summary>
        /// Queues filled by SyncWithLogic and drained by PlayDeadMinion, so each death or hit is
        /// shown once per sync.
        /// </summary>
        protected List<BattleMinionData> _deadMinionList = new List<BattleMinionData>();
        protected List<BattleMinionData> _hurtMinionList = new List<BattleMinionData>();
        /// <summary>
        /// addBuff resets this to 0 on entry and sets it to the impact sn only once the buff passes
        /// the group and energy checks.
        /// </summary>
        protected int AddbuffId;
        protected int position;
        protected int confSn;
        protected int confStar;
        public bool hasPlayedDead;
        protected Transform Transform;
        protected int skillId;
        public int commonSkillId;
        /// <summary>
        /// A value of 2 makes HurtOnly ask battleInfo whether the hp-threshold active skill can
        /// trigger.
        /// </summary>
        protected int _activeSkillType;
        protected int _activeSkillId;
        public int RealMId;
        public int FamilyId;
        /// <summary>
        /// Pre-damage hp and the active-skill trigger latches. revive resets all four, and the
        /// public properties near the end of the class expose the flags.
        /// </summary>
        private int _oldHp;
        private bool _IsTriggerActiveSkill2;
        private bool _IsTriggerActiveSkill2_Clear;
        private bool _IsTriggerActiveSkill3;
        public bool IsEnemy;
        public bool SetSkillGhost;
        /// <summary>
        /// Count of active control effects shown through the silence overlay. IsSiliceUI is true
        /// while it is positive.
        /// </summary>
        public int SiliceUiNum = 0;
        public bool IsMinion;
        public bool IsObserver = false;
        public int TalentsSkillId;
        public int TalentsSkillLv;
        /// <summary>
        /// Dropped to null by kill.
        /// </summary>
        private HeroBattleSkill ActiveSkillAction;
        private HeroBattleSkill DeadBuffSkillAction;
        /// <summary>
        /// The abstract members below are implemented per subclass: targeting, stat getters, skill
        /// start, end and bottom points, UI refresh, equipment values and the attack movie.
        /// </summary>
        public abstract List<BattleHuman> getNearTarget(bool containDead = false);
        public abstract int getRelation();
        public abstract int getAtk();
        public abstract int getDef();
        public abstract Vector3 getSkillStartPoint();
        public abstract Vector3 getSkillEndPoint();
        public abstract Vector3 getSkillBottomPoint();
        public abstract void refreshBuffUI();
        public abstract void ChangeLayer(bool isChange);
        public abstract bool isDead();
        public abstract ConfBuffUp GetTroopBuffData();
        public abstract ConfTroopsEvolve GetTroopEvolveData();
        public abstract IBattleUnit GetUI();
        /// <summary>
        /// 展示能量减少动画
        /// </summary>
        public abstract void reducePowerMovie(int reducePower);
        /// <summary>
        /// 展示复活的ui动画
        /// </summary>
        public abstract void reviveMovie(int hp);
        public abstract Transform GetTransform();
        public abstract void itemChoose();
        public abstract void clearItemChoose();
        public abstract void AddAttackRound(int num);
        public abstract void ShowSilenceUI(bool isSilence, bool isRevive = false);
        public abstract void DodgeDamage();
        public abstract int GetElementDamage(int targetRelation);
        public abstract int GetEquipmentSkillDamageValue();
        public abstract int GetEquipmentAttackDamageValue();
        public abstract int GetEquipmentSkillPerId();
        public abstract int GetEquipmentSkillResistId();
        public abstract int GetEquipmentSkillTalentId();
        public abstract ConfImpact GetEquipmentSkillTalentImpact();
        public abstract string GetEquipmentSkillTalentEffect();
        public abstract void skillAttackMovie(Action callback);

        /// <summary>
        /// Only revive writes it here, resetting it to 0.
        /// </summary>
        public int RoundHitReflectNum { get; private set; }
        /// <summary>
        /// Incremented by the base AddAtkNum.
        /// </summary>
        public int SpecialSkillCastCount { get; set; }

        /// <summary>
        /// Running counts of buffs (buffType 1) and debuffs (buffType 2) that IncBuffCount compares
        /// with the resist buff's data1 cap.
        /// </summary>
        public int CurrentBuffIncCount { get; set; }
        public int CurrentDebuffIncCount { get; set; }

        /// <summary>
        /// Write-only access to atk, used by the Impact317 branch of BuffEffectAnim to apply the
        /// target's attack value after a sync.
        /// </summary>
        public virtual int Atk
        {
            set { atk = value; }
        }
        /// <summary>
        /// revive resets it to 0, and LastHurtDamage reads it.
        /// </summary>
        private int _lastHurtDamge;
        /// <summary>
        /// Talent ghost snapshot. A non-null value with TalentSuccess set counts as ghost state in
        /// IsGhostState; PlayGhost plays and resets it, and the ghost-to-normal methods drop it.
        /// </summary>
        public TalentSnapshot TalentSnapshot;
        /// <summary>
        /// SyncWithLogic replaces it when the snapshot carries a different Id. PlayImpact107Action
        /// plays and resets it.
        /// </summary>
        public Hot_Project.BattleLogic.PassiveSkillSnapshot PassiveSkillSnapshot;

        /// <summary>
        /// Ratio of getHp to getMaxHp as a float, so it honours the curMaxHp override. For example,
        /// hp 250 with curMaxHp 0 and maxHp 1000 gives 0.25. With a maximum of 0 the float division
        /// gives NaN or infinity rather than throwing.
        /// </summary>
        public float GetCurPerHp()
        {
            return (float)getHp() / (float)getMaxHp();
        }

        public virtual void DisposeSelf()
        {
            // Unloads every asset recorded in the table and then drops it.
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        public string Name()
        {
            // Always returns an empty string.
            return "";
        }

        /// <summary>
        /// Control flags. addBuff sets them, ClearBuffEffect and revive clear them, and every
        /// attribute sync overwrites them. AddBuffEffect passes them to ShowSilenceUI, so a false
        /// flag shows the overlay as hidden.
        /// </summary>
        private bool _silence;
        public bool silence
        {
            get { return _silence; }
            set { _silence = value; }
        }

        private bool _sleep;
        public bool sleep
        {
            get { return _sleep; }
            set { _sleep = value; }
        }

        private bool _dizziness;
        public bool dizziness
        {
            get { return _dizziness; }
            set { _dizziness = value; }
        }

        private bool _lure;
        public bool lure
        {
            get { return _lure; }
            set { _lure = value; }
        }

        public int LastHurtDamage
        {
            get
            {
                return _lastHurtDamge;
            }
        }

        public bool IsSiliceUI
        {
            // True while at least one control effect is still counted, which keeps the overlay up
            // when several overlap.
            get { return SiliceUiNum > 0; }
        }

        public void AddSiliceBuffUINum()
        {
            SiliceUiNum++;
        }

        public void RemoveSiliceBuffUINum()
        {
            // The count never goes below 0, so an extra release of an uncounted effect leaves it
            // at 0.
            if (SiliceUiNum > 0)
            {
                SiliceUiNum--;
            }
        }

        /// <summary>
        /// Despite its name this is a read-write property over the unit's position, which is also
        /// written into battle log entries.
        /// </summary>
        public int GetPosition
        {
            get { return position; }
            set { position = value; }
        }

        public int GetConfSn
        {
            get { return confSn; }
        }

        public int GetConfStar
        {
            get { return confStar; }
        }

        public int GetCritAdd()
        {
            return CritAdd;
        }


        // 驱散并清理所有召唤物
        public void ObserverClear()
        {
            // Walks backwards and, for each observer, zeroes hp, marks it dispersed, kills it,
            // adds it to the dead list so PlayDeadObserver can animate it, and logs its removal.
            // The live list is emptied once after the loop.
            for (int i = ObserverDataList.Count - 1; i >= 0; i--)
            {
                BattleObserverData observer = ObserverDataList[i];
                observer.hp = 0;
                observer.IsBeDispersed = true;
                observer.kill();
                DeadObserverDataList.Add(observer);
                // hp has already been zeroed, so the logged hp is always 0. The last field is the
                // owning unit's config sn.
                HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.Remove_Observer, observer.Config.sn, (int)observer.hp, observer.gridX, observer.GetGodFather().GetConfSn);
            }
            ObserverDataList.Clear();
        }


        /// <summary>
        /// 只是伤害
        /// </summary>
        /// <param name="damage"></param>
        private void HurtOnly(int damage)
        {
            // The pre-damage hp is kept as an int so IsCanUseRealMHpSkill can compare the values
            // before and after the hit. hp then floors at 0; for example, hp 300 hit for 500 ends
            // at 0.
            _oldHp = (int)hp;
            hp -= damage;
            if (hp < 0)
            {
                hp = 0;
            }

            // Checked only while the active skill type is 2. Once this latch turns true it stays
            // true until revive or the public setter resets it.
            if (!_IsTriggerActiveSkill2 && _activeSkillType == 2)
            {
                _IsTriggerActiveSkill2 = HotSingleton<BattleManager>.Instance.battleInfo.IsCanUseRealMHpSkill(this, _oldHp);
            }

            //累加世界等级Boss混战模式的造成的伤害
            if (IsEnemy && IsObserver == false)
            {
                if (HotSingleton<BattleManager>.Instance.battleInfo.battleType == BattleLogic.BattleType.WORLDBOSS_BATTLE)
                {
                    HotSingleton<WorldBossModel>.Instance.totalWorldBossDamage += damage;
                }
            }
        }

        #region 召唤物相关

        /// <summary>
        /// 移除所有死亡的召唤物并继续游戏逻辑
        /// </summary>
        public void RemoveAllDeadObserver()
        {
            // Copies every observer flagged dead into DeadObserverDataList, then removes those
            // same observers from the live list in one RemoveAll pass.
            for (int i = 0; i < ObserverDataList.Count; i++)
            {
                BattleObserverData observer = ObserverDataList[i];
                if (observer.dead)
                {
                    DeadObserverDataList.Add(observer);
                }
            }

            ObserverDataList.RemoveAll(a => a.dead == true);
        }

        #endregion

        /// <summary>
        /// With one bar this is power alone; otherwise the three bars are summed. For example,
        /// ManaStack 3 with bars 100, 100 and 40 gives 240.
        /// </summary>
        public int GetTotalPower()
        {
            if (ManaStack == 1)
            {
                return power;
            }
            else
            {
                return power + power2 + power3;
            }
        }

        public int getPower()
        {
            return power;
        }
        public int getMaxPower()
        {
            return maxPower;
        }

        protected void SetManaStack(int level)
        {
            // Levels of 1 or less become 1, and larger levels are stored unchanged.
            if (level > 1)
            {
                ManaStack = level;
            }
            else
            {
                ManaStack = 1;
            }
        }


        /// <summary>
        /// Virtual entry point for energy gain. Hiding units gain nothing; otherwise the amount is
        /// passed on unchanged to AddPowerNoMovie, which applies it without any animation.
        /// </summary>
        public virtual void addPower(int power)
        {
            if (IsHiding)
            {
                return;
            }
            int realAddPower = power;
            AddPowerNoMovie(realAddPower);
        }

        /// <summary>
        /// 无表现增加能量的逻辑
        /// </summary>
        /// <param name="power"></param>
        public void AddPowerNoMovie(int power)
        {
            // Dead, zero-hp and hiding units gain nothing, and no log entry is written for them.
            if (dead || hp == 0 || IsHiding)
            {
                return;
            }

            // A unit without an energy bar returns before logging.
            if (maxPower == 0)
            {
                return;
            }

            // A full single bar returns without logging; otherwise AddPowerStack1 adds and clamps.
            if (ManaStack == 1)
            {
                if (this.power == maxPower)
                {
                    return;
                }
                AddPowerStack1(power);
            }
            else if (ManaStack == 3)
            {
                if (power3 == maxPower)
                {
                    return;
                }
                AddPowerStack3(power);
            }
            // The log records the side (1 for BattleEnemy, 2 otherwise), the requested amount and
            // the resulting first-bar power.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.AddPower, this is BattleEnemy ? 1 : 2, GetConfSn, position, power, this.power);
            Log.Info($"获得能量; monser:{this is BattleEnemy}, addPower:{power}, power:{this.power}, powerMax:{maxPower}, confId:{confSn}");
        }


        /// <summary>
        /// Adds to the single bar and clamps at maxPower. For example, maxPower 100, power 80 and a
        /// gain of 50 end at 100.
        /// </summary>
        private void AddPowerStack1(int power)
        {
            if (IsHiding)
            {
                return;
            }
            this.power += power;
            if (this.power >= maxPower)
            {
                this.power = maxPower;
            }
        }

        private void AddPowerStack3(int power)
        {
            if (IsHiding)
            {
                return;
            }
            int remainder = 0;
            int fullBars = 0;

            // The gain always lands on the first bar. Only when that overflows is the whole pool
            // redistributed, so a gain that still fits below maxPower leaves power2 and power3
            // untouched.
            this.power += power;
            if (this.power > maxPower)
            {
                int getPower = this.power + power2 + power3;
                fullBars = getPower / maxPower;
                remainder = getPower % maxPower;
                // Stack-three overflow: the whole pool, power plus power2 plus power3, is split
                // into full bars and a remainder, and the first bar is then pinned at maxPower.
                // With maxPower 100, power 90, power2 0, power3 0 and 50 added: power becomes 140,
                // the pool is 140, fullBars is 1 and the remainder is 40, so power2 gets 40, power3
                // gets 0 and power ends at 100. With power 100, power2 90 and 120 added: the pool
                // is 310 and fullBars is 3, so power2 and power3 are both 100.
                power2 = (Mathf.Clamp(fullBars - 1, 0, 1) * maxPower) + (fullBars == 1 ? remainder : 0);
                power3 = Mathf.Max(fullBars - 2, 0) * maxPower + (fullBars == 2 ? remainder : 0);
                this.power = maxPower;
            }

            // These clamps cap each bar at maxPower. With pools of four bars or more the formulas
            // above can exceed it: a pool of 450 with maxPower 100 gives fullBars 4 and power3 of
            // 200, which is cut to 100 here.
            if (this.power >= maxPower)
            {
                this.power = maxPower;
            }


            if (power2 >= maxPower)
            {
                power2 = maxPower;
            }
            if (power3 >= maxPower)
            {
                power3 = maxPower;
            }
        }

        /// <summary>
        /// Virtual energy drain. When the first bar is already empty nothing changes and nothing is
        /// logged.
        /// </summary>
        public virtual void reducePower(int power)
        {
            var battleHuman = this;
            if (battleHuman.power == 0)
            {
                return;
            }
            if (ManaStack == 1)
            {
                // Single bar: subtract and floor at 0. For example, power 30 reduced by 50 ends at
                // 0.
                battleHuman.power -= power;
                if (battleHuman.power < 0)
                {
                    battleHuman.power = 0;
                }
            }
            else if (ManaStack == 3)
            {
                // Three bars: the drain comes out of power3 first. For example, power3 at 70
                // reduced by 30 ends at 40, with no rebuild and power and power2 untouched.
                power3 -= power;
                if (power3 < 0)
                {
                    // power3 is negative here, so adding it takes the shortfall out of the other
                    // two bars.
                    int totalPower = this.power + power2 + power3;

                    int remainder = 0;
                    int fullBars = 0;

                    fullBars = totalPower / maxPower;
                    remainder = totalPower % maxPower;
                    power2 = (Mathf.Clamp(fullBars - 1, 0, 1) * maxPower) + (fullBars == 1 ? remainder : 0);
                    // Stack-three drain: the reduction is taken from power3 first. Only when
                    // power3 goes negative is the pool rebuilt from power plus power2 plus the
                    // negative power3. With maxPower 100, power 100, power2 50, power3 0 and 30
                    // removed: the pool is 120, fullBars is 1 and the remainder is 20, so power stays
                    // 100, power2 becomes 20 and power3 becomes 0. With power 100, power2 0,
                    // power3 0 and 40 removed: fullBars is 0, so power becomes the remainder, 60.
                    this.power = fullBars * maxPower + (fullBars == 0 ? remainder : 0);
                    power3 = 0;
                }

                // These floors matter when the drain exceeds the whole pool. For example, power 50
                // with empty upper bars reduced by 80 gives a pool of -30; integer division gives
                // fullBars 0 and remainder -30, so power would be -30 and is raised to 0 here.
                if (battleHuman.power < 0)
                {
                    battleHuman.power = 0;
                }
                if (battleHuman.power2 < 0)
                {
                    battleHuman.power2 = 0;
                }
                if (battleHuman.power3 < 0)
                {
                    battleHuman.power3 = 0;
                }
            }
            // The log records the requested reduction, not the amount actually removed, together
            // with the resulting first-bar power.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.ReducePower, this is BattleEnemy ? 1 : 2, GetConfSn, position, power, this.power);
            Log.Info($"减少能量; monser:{this is BattleEnemy}, addPower:{power}, power:{this.power}, confId:{confSn}");
        }

        public void revive(long hp)
        {
            var battleHuman = this;
            // The revive hp is capped at getMaxHp, which honours curMaxHp. For example, reviving
            // with 1500 against a maximum of 1000 sets hp to 1000.
            if (hp > battleHuman.getMaxHp())
            {
                hp = battleHuman.getMaxHp();
            }
            this.hp = hp;

            // Resets death, control flags, minion lists, counters and the active-skill latches. It
            // does not touch energy, buffs, the dead observer list or hasPlayedDead.
            dead = false;
            silence = false;
            sleep = false;
            dizziness = false;
            lure = false;
            MinionList.Clear();
            _deadMinionList.Clear();
            _hurtMinionList.Clear();
            _lastHurtDamge = 0;
            SiliceUiNum = 0;
            RoundHitReflectNum = 0;
            dead_logic = false;

            _IsTriggerActiveSkill2 = false;
            _IsTriggerActiveSkill2_Clear = false;
            _IsTriggerActiveSkill3 = false;
            _oldHp = 0;
        }


        #region Buff
        /// <summary>
        /// Logic-side buff application. A hiding unit shows its hiding text and rejects the buff.
        /// Otherwise the steps run in order: group replacement, energy-speed checks, status flags,
        /// appending to the list, type-specific hooks, and finally the buff and debuff counters.
        /// </summary>
        public virtual void addBuff(BattleBuff b)
        {
            if (IsHiding)
            {
                HidingComponent.ShowHidingText();
                return;
            }
            AddbuffId = 0;
            ConfImpact confImpact = b.getConf();
            // Buffs sharing a non-zero buffGroup replace each other. An existing member with a
            // higher UnitId wins and the new buff is dropped; otherwise the existing one is
            // removed and logged. For example, an existing UnitId 7 against a new 5 rejects the
            // new buff, while equal ids let the new buff replace the old.
            if (confImpact.buffGroup != 0)
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    BattleBuff buffItem = buffs[i];

                    ConfImpact confItemImpact = buffItem.getConf();

                    if (confItemImpact.buffGroup == confImpact.buffGroup)
                    {
                        if (buffItem.UnitId > b.UnitId)
                        {
                            return;
                        }
                        // Only the overlay counter is released for the replaced buff; its control
                        // flag stays set, and the new buff of the same type sets it again below.
                        ClearSilenceBuffCount(buffItem);
                        buffs.RemoveAt(i);
                        // Stepping the index back keeps the scan from skipping the element that
                        // shifted into the removed slot.
                        i--;

                        HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.RemoveBuff, (this is BattleEnemy) ? 1 : 2, GetConfSn, position, buffItem.getConf().sn,
                            buffItem.getLevel(), buffItem.GetStartAtk(), buffItem.GetAttackedNum());
                        Log.Info(
                            $"重复添加，移除buff; buff:{buffItem.getConf().sn}, level:{buffItem.getLevel()}, startAtk:{buffItem.GetStartAtk()}, attackNum:{buffItem.GetAttackNum()}, attackedNum:{buffItem.GetAttackedNum()}, target:{this}");
                    }
                }
            }
          
            // MANA_FAST replaces the bar capacity with the impact's data1. A unit without energy
            // refuses the buff entirely, so it is never listed and AddbuffId stays 0.
            if (b.getType() == (int)BattleLogic.ImpactType.MANA_FAST)
            {
                if (getMaxPower() > 0)
                {
                    maxPower = b.getConf().data1;
                    GetUI().RefreshMana();
                }
                else
                {
                    return;
                }
            }


            // Same capacity swap as MANA_FAST, with the max-power state on the UI also refreshed.
            if (b.getType() == (int)BattleLogic.ImpactType.Impact316_InfluencePowerSpeed)
            {
                if (getMaxPower() > 0)
                {
                    maxPower = b.getConf().data1;
                    GetUI().RefreshMaxPowerState();
                    GetUI().RefreshMana();                    
                }
                else
                {
                    return;
                }
            }

            // The two speed-level impacts leave maxPower as it is and only refresh the UI; units
            // without energy refuse them.
            if (b.getType() == (int)BattleLogic.ImpactType.Impact475_InfluencePowerSpeedLevel )
            {
                if (getMaxPower() > 0)
                {
                    GetUI().RefreshMaxPowerState();
                    GetUI().RefreshMana();
                }
                else
                {
                    return;
                }
            }

            if (b.getType() == (int)BattleLogic.ImpactType.Impact484_ChangePowerSpeedLevel)
            {
                if (getMaxPower() > 0)
                {
                    GetUI().RefreshMaxPowerState();
                    GetUI().RefreshMana();
                }
                else
                {
                    return;
                }
            }



            // Set only after every refusal path above has been passed.
            AddbuffId = confImpact.sn;
            if (b.getType() == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                silence = true;
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.Impact310_Sleeping || b.getType() == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                sleep = true;
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                dizziness = true;
                BattleEnemy enemy = this as BattleEnemy;
                if (enemy != null)
                {
                    enemy.clearPower();
                }
                else
                {
                    BattleHeroData hero = this as BattleHeroData;
                    if (hero != null)
                    {
                        hero.clearPower();
                    }
                }
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.Hide_State_212)
            {
                // Entering hiding strips buffs, debuffs and good buffs before the hiding buff
                // itself is appended, so these clear passes cannot remove it.
                clearBuff();
                clearAllDebuff();
                ClearAllGoodBuff();
                HidingComponent.EnterHidingState(b);
            }

            buffs.Add(b);
            // UNHURT_HP_1 needs nothing extra here. Taunt asks battleInfo to clear targets for
            // this unit.
            if (b.getType() == (int)BattleLogic.ImpactType.UNHURT_HP_1 || b.getType() == (int)BattleLogic.ImpactType.TAUNT_BUFF)
            {
                if (b.getType() == (int)BattleLogic.ImpactType.TAUNT_BUFF)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.clearTarget_Taunt(this);
                }
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.GHOST_BUFF)
            {
                // A ghost buff only prepares the skill-ghost state; PlayGhost shows it later.
                SetGhost_Skill();
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.UNCLEAR_BUFF_EFFECT)
            {
                UnClearBuffEffect = b;
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.BAN_ADD_BUFF)
            {
                BanBuff = b;
            }
            else if (b.getType() == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                lure = true;
            }
            // Runs last, so a resist buff can lengthen or shorten the new buff's rounds after it
            // is already in the list.
            IncBuffCount(b);
        }

        private void IncBuffCount(BattleBuff battleBuff)
        {
            // Each good buff (buffType 1) raises the buff count. While the count is within the
            // data1 cap of a resist buff of type 204, the new buff gains data2 rounds and that
            // resist's hit effect plays. For example, with data1 2 and data2 1, the first two
            // buffs gain a round and the third does not.
            if (battleBuff.getConf().buffType == 1)
            {
                CurrentBuffIncCount++;
                BattleBuff buff = GetResistBuff(204);
                if (buff != null)
                {
                    if (CurrentBuffIncCount <= buff.getConf().data1)
                    {
                        battleBuff.AddRound(buff.getConf().data2);
                        ConfImpact confImpact = buff.getConf();
                        if (confImpact.hitEffect.Length != 0)
                        {
                            MatchEffectManager.showSKillEffect(this, confImpact.hitEffect[0]
                               , confImpact.delayEffect2, this);
                        }
                    }
                }
            }
            else if (battleBuff.getConf().buffType == 2)
            {
                // Debuffs (buffType 2) work the same way against a resist buff of type 206, but
                // lose data2 rounds instead.
                CurrentDebuffIncCount++;
                BattleBuff buff = GetResistBuff(206);
                if (buff != null)
                {
                    if (CurrentDebuffIncCount <= buff.getConf().data1)
                    {
                        battleBuff.reduceRound(buff.getConf().data2);
                        ConfImpact confImpact = buff.getConf();
                        if (confImpact.hitEffect.Length != 0)
                        {
                            MatchEffectManager.showSKillEffect(this, confImpact.hitEffect[0]
                               , confImpact.delayEffect2, this);
                        }
                    }
                }

                // Every new debuff also lets each current buff try to reset its round under the
                // BeDebuff condition.
                TryToResetBuffRound(ResetBuffRoundConditionType.BeDebuff);
            }
        }


        /// <summary>
        /// 是否可以清除buff
        /// </summary>
        /// <returns></returns>
        public bool IsCanClearBuff()
        {
            // False while an UNCLEAR_BUFF_EFFECT buff is active.
            if (UnClearBuffEffect != null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 是否可以释放技能
        /// </summary>
        /// <returns></returns>
        public bool IsCanSkillBuff()
        {
            // False while a BAN_ADD_BUFF buff is active.
            if (BanBuff != null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 重新设置MaxPower
        /// </summary>
        protected virtual void ResetMaxPowerConf()
        {
        }

        public void AddBuffEffect(BattleBuff buff)
        {
            // Presentation-side counterpart of addBuff for one buff. Each control type adds one to
            // the overlay counter and updates the overlay, and a null buff is only logged.
            if (buff == null)
            {
                LogUtil.LogError("buff表现为null............");
                return;
            }
            if (buff.getType() == (int)BattleLogic.ImpactType.LIMIT_POWER)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(true);
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                AddSiliceBuffUINum();
                // Silence, sleep, dizziness and lure pass their own flag, so if the flag is false
                // the overlay is told to hide even though the counter went up.
                ShowSilenceUI(silence);
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact310_Sleeping || buff.getType() == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(sleep);
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(dizziness);
                BattleEnemy enemy = this as BattleEnemy;
                if (enemy != null)
                {
                    enemy.clearPower();
                }
                else
                {
                    BattleHeroData hero = this as BattleHeroData;
                    if (hero != null)
                    {
                        hero.clearPower();
                    }
                }
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL)
            {
                // The full-power damage buff is counted only when the unit is at full energy;
                // ClearBuffEffect uses the same test before releasing it.
                if (isFullPower())
                {
                    AddSiliceBuffUINum();
                    ShowSilenceUI(true);
                }
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact445_DaftnessBuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(true);
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(lure);
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact507_MartyrBuff && (buff.GetLeftCountNum() != 0))
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(lure);
            }
            Log.Info("cur silenceNum: " + SiliceUiNum);
        }

        /// <summary>
        /// 判断是否需要置灰显示
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        public bool IsGrayPowerShowBuff(BattleBuff buff)
        {
            // Same set of types and conditions that AddBuffEffect counts, so the energy display
            // greys out exactly for buffs that raise the overlay counter. Null gives false.
            if (buff == null)
            {
                return false;
            }
            if (buff.getType() == (int)BattleLogic.ImpactType.LIMIT_POWER)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact310_Sleeping || buff.getType() == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact445_DaftnessBuff)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                return true;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact507_MartyrBuff && (buff.GetLeftCountNum() != 0))
            {
                return true;
            }
            return false;
        }

        private void ClearBuffEffect(BattleBuff buff)
        {
            // Releases what AddBuffEffect and addBuff set up for a removed buff: it clears the
            // flag, lowers the counter, and hides the overlay only when the counter reaches 0. For
            // example, with silence and sleep both active the count is 2; removing silence leaves
            // 1, so the overlay stays.
            if (buff.getType() == (int)BattleLogic.ImpactType.LIMIT_POWER)
            {
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(false);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                silence = false;
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(silence);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact310_Sleeping || buff.getType() == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                sleep = false;
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(sleep);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                dizziness = false;
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(dizziness);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL)
            {
                // The release happens only at full energy, matching the condition used when the
                // effect was counted. On enemies the mana and hp widgets are then refreshed.
                if (isFullPower())
                {
                    RemoveSiliceBuffUINum();
                }
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(false);
                }
                EnemyItem enemyItem = GetUI() as EnemyItem;
                if (enemyItem != null)
                {
                    enemyItem.RefreshMana();
                    enemyItem.mainBossHp.tick(false);
                    enemyItem.hpLabel.tick(false);
                }
            }

            // This second chain runs whatever the first matched. It ends ghost, protection and
            // hiding states and releases the counter for the daftness, lure and martyr buffs.
            if (buff.getType() == (int)BattleLogic.ImpactType.GHOST_BUFF)
            {
                PlayGhostToNormal_skill();
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.UNCLEAR_BUFF_EFFECT)
            {
                UnClearBuffEffect = null;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.BAN_ADD_BUFF)
            {
                BanBuff = null;
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Hide_State_212)
            {
                HidingComponent.ExitHidingState();
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact445_DaftnessBuff)
            {
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(false);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                lure = false;
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(lure);
                }

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact507_MartyrBuff && (buff.GetLeftCountNum() != 0))
            {
                RemoveSiliceBuffUINum();
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(false);
                }
            }
        }

        private void ClearSilenceBuffCount(BattleBuff buff)
        {
            // Counter-only release used when addBuff replaces a group member. Flags and the
            // overlay are left alone, except for the full-power damage buff, which may hide the
            // overlay once the counter reaches 0.
            if (buff.getType() == (int)BattleLogic.ImpactType.LIMIT_POWER)
            {
                RemoveSiliceBuffUINum();

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                RemoveSiliceBuffUINum();

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact310_Sleeping || buff.getType() == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                RemoveSiliceBuffUINum();
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                RemoveSiliceBuffUINum();
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL)
            {
                if (isFullPower())
                {
                    RemoveSiliceBuffUINum();
                }
                if (!IsSiliceUI)
                {
                    ShowSilenceUI(false);
                }
            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact445_DaftnessBuff)
            {
                RemoveSiliceBuffUINum();

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                RemoveSiliceBuffUINum();

            }
            else if (buff.getType() == (int)BattleLogic.ImpactType.Impact507_MartyrBuff && (buff.GetLeftCountNum() != 0))
            {
                RemoveSiliceBuffUINum();
            }
        }

        public void clearBuff()
        {
            var battleHuman = this;
            // Removes every good buff (buffType 1), but nothing at all while an
            // UNCLEAR_BUFF_EFFECT buff is active. Each removal runs ClearBuffEffect and is logged;
            // taunt animation is cancelled except for STEAL_MANA.
            for (int i = 0; i < battleHuman.buffs.Count; i++)
            {
                BattleBuff buffItem = battleHuman.buffs[i];
                if (buffItem.getConf().buffType == 1 && UnClearBuffEffect == null)
                {
                    battleHuman.buffs.RemoveAt(i);
                    i--;

                    if(buffItem.getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                    {
                        CancelTauntAnim();
                    }
                    ClearBuffEffect(buffItem);
                    HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.RemoveBuff, (this is BattleEnemy) ? 1 : 2, GetConfSn, position, buffItem.getConf().sn,
                        buffItem.getLevel(), buffItem.GetStartAtk(), buffItem.GetAttackedNum());
                }
            }
        }

        public void clearDebuff()
        {
            var battleHuman = this;
            // Removes every debuff whose primary buffType is 2. Unlike clearBuff, the
            // UNCLEAR_BUFF_EFFECT protection does not apply here.
            for (int i = 0; i < battleHuman.buffs.Count; i++)
            {
                BattleBuff buffItem = battleHuman.buffs[i];
                ConfImpact confImpact = buffItem.getConf();
                if (confImpact.buffType == 2)
                {
                    battleHuman.buffs.RemoveAt(i);
                    i--;

                    if(buffItem.getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                    {
                        CancelTauntAnim();
                    }
                    ClearBuffEffect(buffItem);
                    HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.RemoveBuff, (this is BattleEnemy) ? 1 : 2, GetConfSn, position, buffItem.getConf().sn,
                        buffItem.getLevel(), buffItem.GetStartAtk(), buffItem.GetAttackedNum());

                    Log.Info(
                        $"清理debuff; buff:{buffItem.getConf().sn}, level:{buffItem.getLevel()}, startAtk:{buffItem.GetStartAtk()}, attackNum:{buffItem.GetAttackNum()}, attackedNum:{buffItem.GetAttackedNum()}, target:{this}");
                }
            }
        }

        public void clearAllDebuff()
        {
            var battleHuman = this;
            for (int i = 0; i < battleHuman.buffs.Count; i++)
            {
                BattleBuff buffItem = battleHuman.buffs[i];
                ConfImpact confImpact = buffItem.getConf();
                // Also removes buffs whose secondary type buffType2 is 2. While protection is
                // active only those whose primary type is not 2 go. For example, buffType 1 with
                // buffType2 2 is removed, while buffType 2 is kept.
                if (confImpact.buffType == 2 || confImpact.buffType2 == 2)
                {
                    if (UnClearBuffEffect == null || confImpact.buffType != 2)
                    {
                        battleHuman.buffs.RemoveAt(i);
                        i--;

                        if (buffItem.getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                        {
                            CancelTauntAnim();
                        }
                        ClearBuffEffect(buffItem);
                        HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.RemoveBuff, (this is BattleEnemy) ? 1 : 2, GetConfSn, position, buffItem.getConf().sn,
                            buffItem.getLevel(), buffItem.GetStartAtk(), buffItem.GetAttackedNum());

                        Log.Info(
                            $"清理debuff; buff:{buffItem.getConf().sn}, level:{buffItem.getLevel()}, startAtk:{buffItem.GetStartAtk()}, attackNum:{buffItem.GetAttackNum()}, attackedNum:{buffItem.GetAttackedNum()}, target:{this}");
                    }
                }
            }
        }

        public void ClearAllGoodBuff()
        {
            var battleHuman = this;
            for (int i = 0; i < battleHuman.buffs.Count; i++)
            {
                BattleBuff buffItem = battleHuman.buffs[i];
                ConfImpact confImpact = buffItem.getConf();
                // Types 3, 4 and 6 are never removed here, even when buffType2 is 1. The rest go
                // when buffType or buffType2 is 1 and no protection is active, and taunt animation
                // is cancelled for every removal.
                if (confImpact.buffType == 6 || confImpact.buffType == 4 || confImpact.buffType == 3)
                {
                    continue;
                }
                if (confImpact.buffType == 1 || confImpact.buffType2 == 1)
                {
                    if (UnClearBuffEffect == null)
                    {
                        battleHuman.buffs.RemoveAt(i);
                        i--;

                        CancelTauntAnim();
                        ClearBuffEffect(buffItem);
                        HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.RemoveBuff, (this is BattleEnemy) ? 1 : 2, GetConfSn, position, buffItem.getConf().sn,
                            buffItem.getLevel(), buffItem.GetStartAtk(), buffItem.GetAttackedNum());

                        Log.Info(
                            $"清理goodBuff; buff:{buffItem.getConf().sn}, level:{buffItem.getLevel()}, startAtk:{buffItem.GetStartAtk()}, attackNum:{buffItem.GetAttackNum()}, attackedNum:{buffItem.GetAttackedNum()}, target:{this}");
                    }
                }
            }
        }

        public void ClearBuffWithStartHuman(BattleMinionData battleMinionData)
        {
            List<BattleBuff> removeList = new List<BattleBuff>();
            // Looks up the minion's special skill and its first enemy impact. It removes buffs on
            // this unit that came from the minion's owner, have that impact's type and sn, and
            // have impactType 2.
            ConfSkill minionSkill = ConfSkill.Get(battleMinionData.Config.specialSkill);
            if (minionSkill != null)
            {
                ConfImpact confI = ConfImpact.Get(minionSkill.impactEnemy[0]);
                int i = confI.type;

                for (int j = 0; j < buffs.Count; j++)
                {
                    if (buffs[j].TargetHuman == battleMinionData.GetGodFather())
                    {

                        // Taunt animation is cancelled for every buff from that owner, including
                        // ones that are not removed.
                        if (buffs[j].getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                        {
                            CancelTauntAnim();
                        }

                        if (buffs[j].getType() == i)
                        {
                            if (buffs[j].getConf().impactType == 2 && buffs[j].getConf().sn == confI.sn)
                            {
                                ClearBuffEffect(buffs[j]);
                                removeList.Add(buffs[j]);
                            }
                        }
                    }
                }
            }

            // Removing after the scan keeps the indices used above valid.
            for (int m = 0; m < removeList.Count; m++)
            {
                buffs.Remove(removeList[m]);
            }

            // Removes only the first screen-catch buff started by this minion. This runs even when
            // the minion has no special skill config.
            for (int l = 0; l < buffsScreenCatch.Count; l++)
            {
                if (buffsScreenCatch[l].StartHuman == battleMinionData)
                {
                    buffsScreenCatch.RemoveAt(l);
                    return;
                }
            }
        }

        public int GetMinionCountWithId(int minionSn)
        {
            // Counts by config sn over the full list, demon minions included; a null list gives 0.
            if (MinionList == null)
                return 0;
            int count = 0;
            for (int i = 0; i < MinionList.Count; i++)
            {
                if (MinionList[i].Config.sn == minionSn)
                    count++;
            }
            return count;
        }

        public void ClearBuffWithType(int type)
        {
            // Removes only the first buff whose config type matches, and only the first matching
            // screen-catch entry, without writing any log.
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buffItem = buffs[i];
                if (buffItem.getConf().type == type)
                {
                    if (buffItem.getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                    {
                        CancelTauntAnim();
                    }

                    ClearBuffEffect(buffItem);
                    buffs.RemoveAt(i);
                    break;
                }
            }

            for (int i = 0; i < buffsScreenCatch.Count; i++)
            {
                if (buffsScreenCatch[i].getConf().type == type)
                {
                    buffsScreenCatch.RemoveAt(i);
                    return;
                }
            }
        }

        public void ClearBuffWithSkillId(int skillId)
        {
            // Same single-removal rule as ClearBuffWithType, matched by skill id.
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buffItem = buffs[i];
                if (buffItem.GetSkillId() == skillId)
                {
                    if (buffItem.getType() != (int)BattleLogic.ImpactType.STEAL_MANA)
                    {
                        CancelTauntAnim();
                    }

                    ClearBuffEffect(buffItem);
                    buffs.RemoveAt(i);

                    break;
                }
            }

            for (int i = 0; i < buffsScreenCatch.Count; i++)
            {
                if (buffsScreenCatch[i].GetSkillId() == skillId)
                {
                    buffsScreenCatch.RemoveAt(i);
                    return;
                }
            }
        }

        public bool HaveGoodBuff()
        {
            // Uses the same type filter as ClearAllGoodBuff but ignores the UNCLEAR_BUFF_EFFECT
            // protection.
            for (int i = 0; i < buffs.Count; i++)
            {
                ConfImpact confImpact = buffs[i].getConf();
                if (confImpact.buffType == 6 || confImpact.buffType == 4 || confImpact.buffType == 3)
                {
                    continue;
                }

                if (confImpact.buffType == 1 || confImpact.buffType2 == 1)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        public void SetCurHp(long value)
        {
            // Assigns hp without any clamp or death check.
            hp = value;
        }

        public long getMaxHp()
        {
            var battleHuman = this;
            // For example, curMaxHp 0 with maxHp 800 returns 800, and curMaxHp 1200 returns 1200.
            if (battleHuman.curMaxHp != 0)
            {
                return battleHuman.curMaxHp;
            }

            return battleHuman.maxHp;
        }

        public long GetRealMaxHp()
        {
            // Base maximum, ignoring the curMaxHp override.
            return maxHp;
        }


        // 这是实际的角色血量
        // 前端UI的逻辑在DamageUI中
        public long getHp()
        {
            return hp;
        }

        public int getShieldHp()
        {
            return shieldHp;
        }

        public virtual bool isLogicDead()
        {
            // Judged from hp alone, regardless of the dead flag.
            return hp <= 0;
        }
        public List<BattleBuff> getBuffs()
        {
            // Returns the live list itself, so callers that change it change this unit's buffs.
            return buffs;
        }
        public List<BattleBuff> getBuffsHide()
        {
            return buffsHide;
        }
        public List<BattleBuff> GetResistBuffs()
        {
            return buffsResist;
        }
        public BattleBuff GetResistBuff(int buffType)
        {
            // First resist buff whose config type matches, or null.
            return buffsResist.Find(b =>
            {
                return (b.getConf().type == buffType);
            });
        }
        public bool isFullPower()
        {
            var battleHuman = this;
            // Looks only at the first bar. A unit with maxPower 0 is never full, and power 100
            // against maxPower 100 is full.
            return battleHuman.getMaxPower() > 0 && !(battleHuman.getPower() < battleHuman.getMaxPower());
        }
        public virtual void kill(CallBackContext context = null)
        {
            // Refuses while hp is positive and logs an error. Otherwise it clears minion data and
            // the minion UI children, drops the pending skill actions and empties the buff list;
            // the dead flag is not set here.
            if (getHp() > 0)
            {
                LogUtil.LogError(string.Format("kill fail , hp is {0}", getHp()));
                return;
            }
            MinionList?.Clear();
            ClearAllMinion();
            if (ActiveSkillAction != null)
            {
                ActiveSkillAction = null;
            }
            if (DeadBuffSkillAction != null)
            {
                DeadBuffSkillAction = null;
            }
            buffs?.Clear();
        }
        private void ClearAllMinion()
        {
            // Destroys every child under the UI's minion group transform.
            UnityUtil.ClearChildren(GetUI().GetMinionGroup());
        }

        private int GetDeadSkillImpact()
        {
            // data1 of the first DEAD_USE_SKILL buff, or 0 when there is none.
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getType() == (int)BattleLogic.ImpactType.DEAD_USE_SKILL) return buffs[i].getConf().data1;

            }
            return 0;
        }

        #region 复活特效
        public void Effect1Action(int addPower)
        {
            // Plays the revive effect at the skill end point, then the energy-gain movie.
            MatchEffectManager.ShowReviveHeroEffect(getSkillEndPoint());
            addPowerMovie(addPower);
        }


        #endregion

        #region 逻辑数据/表现分离的行为

        #region 召唤物
        public List<BattleMinionData> GetMinionFullList()
        {
            // Full list including demon minions; GetMinionList filters out entries with IsDemon
            // set.
            return MinionList;
        }

        public List<BattleMinionData> GetMinionList()
        {
            return ListUtil.FindAll(MinionList, (m) => { return !m.IsDemon; });
        }

        public void RemoveMinionWithId(int removeId)
        {
            // Removes only the first minion with the given id; the minion UI is left as it is.
            if (MinionList != null)
            {
                for (int i = 0; i < MinionList.Count; i++)
                {
                    var minion = MinionList[i];
                    if (minion != null && minion.id == removeId)
                    {
                        RemoveMinion(i);

                        return;
                    }
                }
            }
        }

        private void RemoveMinion(int key)
        {
            MinionList.RemoveAt(key);
        }

        /// <summary>
        /// 根据选择的召唤物位置进行替换
        /// </summary>
        /// <param name="addIndexList"></param>
        /// <param name="replaceIndexList"></param>
        public void RefreshReplaceMinionList(List<int> addIndexList, List<int> replaceIndexList)
        {
            // Processes the index pairs from last to first, skipping equal pairs and targets at or
            // beyond the UI child count. The data entries are swapped, but SetSiblingIndex moves
            // child k to position j and shifts the children between them rather than swapping two
            // children.
            int minionCount = GetUI().GetMinionGroup().childCount;
            for (int i = addIndexList.Count - 1; i >= 0; i--)
            {
                int j = replaceIndexList[i];
                int k = addIndexList[i];
                if (k == j)
                {
                    continue;
                }
                if (j >= minionCount)
                {
                    continue;
                }
                //数据换个位置
                BattleMinionData temp = MinionList[k];
                // For example, with addIndexList [0], replaceIndexList [2] and three minions A, B
                // and C, the data becomes C, B, A while the UI order becomes B, C, A.
                MinionList[k] = MinionList[j];
                MinionList[j] = temp;
                //人物已经生成的召唤物界面改变位置
                GetUI().GetMinionGroup().GetChild(k).SetSiblingIndex(j);
            }
        }
        #endregion

        /// <summary>
        /// minion找到对应的gf数据
        /// </summary>
        /// <returns></returns>
        public virtual BattleHuman GetGodFather()
        {
            // Returns null here; it is virtual.
            return null;
        }

        #region 小怪死亡表现
        /// <summary>
        /// 逻辑数据层召唤怪死亡，表现层刷新、播放死亡的动画
        /// </summary>
        public void PlayDeadMinion()
        {
            // Calls RefreshHp(0) on each entry's MinionObj. It first refreshes every minion in
            // MinionList, then plays queued death movies and refreshes queued hurt minions,
            // emptying both queues.
            void RefreshMinionUI(BattleMinionData minionData)
            {
                if (minionData != null)
                {
                    var minion = minionData.GetUI() as MinionObj;
                    if (minion)
                    {
                        minion.RefreshHp(0);
                    }
                }
            }
            //先承载的Minion UI刷新（主要血量的）
            if (MinionList != null)
            {
                for (int i = MinionList.Count - 1; i >= 0; i--)
                {
                    var item = MinionList[i];
                    RefreshMinionUI(item);
                }
            }
            //先承载的死亡列表进行播放死亡动画
            if(_deadMinionList != null)
            {
                for (int i = _deadMinionList.Count - 1; i >= 0; i--)
                {
                    _deadMinionList[i]?.PlayDeadMovie();
                }
                _deadMinionList.Clear();
            }
            if (_hurtMinionList != null)
            {
                for (int i = _hurtMinionList.Count - 1; i >= 0; i--)
                {
                    RefreshMinionUI(_hurtMinionList[i]);
                }
                _hurtMinionList.Clear();
            }
        }

        public virtual void CheckMinionGroup()
        {
            // Caps the shown minions at three. When both the data list and the UI have more than
            // three, UI children from index 3 onward are destroyed and the matching data entries
            // are removed.
            var minionTrans = GetUI().GetMinionGroup();
            int uiCount = minionTrans.childCount;
            if (MinionList.Count > 3 && uiCount > 3)
            {
                List<BattleMinionData> exceptMinions = new List<BattleMinionData>(MinionList.Count - 3);
                for (int i = 3; i < uiCount; i++)
                {
                    var minionChild = minionTrans.GetChild(i);
                    if (minionChild != null)
                    {
                        // Object.Destroy takes effect after the current frame, so childCount and
                        // GetChild indices stay stable during this loop. For example, five minions
                        // and five children end with three data entries and children 3 and 4
                        // marked for destruction.
                        UnityEngine.Object.Destroy(minionChild.gameObject);
                    }
                    if(i < MinionList.Count && MinionList[i] != null)
                    {
                        exceptMinions.Add(MinionList[i]);
                    }
                }

                // Data entries are collected first and removed afterwards so removal does not
                // shift the indices being read.
                for (int i = 0; i < exceptMinions.Count; i++)
                {
                    var minion = exceptMinions[i];
                    if (minion != null && MinionList.Contains(minion))
                    {
                        MinionList.Remove(minion);
                    }
                }
            }
        }

        /// <summary>
        /// 逻辑数据层观察者死亡，表现层刷新、播放死亡的动画
        /// </summary>
        public void PlayDeadObserver()
        {
            // The count is taken once before the loop, and a death movie plays for each non-null
            // entry that reports dead. Entries are not removed from the list here.
            for (int i = DeadObserverDataList.Count, j = 0; j < i; j++)
            {
                var item = DeadObserverDataList[j];
                if (item != null && item.isDead())
                {
                    item.PlayDeadMovie();
                }
            }
        }
        #endregion

        /// <summary>
        /// 播放受伤的表现
        /// </summary>
        /// <param name="hpZeroAction"></param>
        /// <param name="hpZeroOneAction"></param>
        /// <param name="hpZeroLoopAction"></param>
        /// <param name="callBackAction"></param>
        public void HurtMovie(Action hpZeroAction, Action hpZeroOneAction = null, Action hpZeroLoopAction = null, Action callBackAction = null)
        {
            //死亡的召唤物播放死亡动画
            PlayDeadMinion();
            //前端的ui数值是根据单方面的受击播放先表现出来，逻辑数据结束后前后端同步后面播放
            if (getHp() <= 0)
            {
                // After queued minion deaths have played, a unit at zero hp runs hpZeroOneAction
                // and kill only on the first call, guarded by hasPlayedDead; later calls run
                // hpZeroLoopAction instead. hpZeroAction and callBackAction run in both cases,
                // then the passive-skill animations play.
                if (hasPlayedDead)
                {
                    EventHelper.Instance.Do(hpZeroLoopAction);
                }
                else
                {
                    EventHelper.Instance.Do(hpZeroOneAction);
                    hasPlayedDead = true;
                    kill();
                }
                EventHelper.Instance.Do(hpZeroAction);
            }
            EventHelper.Instance.Do(callBackAction);
            PlayImpact107Action();
        }

        #endregion

        #region 天赋彩蛋

        protected void AddTalentsBonus(BattleSHero data)
        {
            // Totals the talent entries. Flat values are added raw, and percentage values are
            // divided by 100 onto a base of 100. For example, ATKPer 1500 gives atkPer 115.
            int atkAdd = 0;
            int atkPer = 100;
            int hpAdd = 0;
            int hpPer = 100;
            int defAdd = 0;
            int defPer = 100;
            int Ranger_DamageAdd = 0;
            int PowerAddAdd = 0;
            int CritAddAdd = 0;
            foreach (var item in TalentsAddDictionary)
            {
                if (item.Key == TalentModel.StatType.StatType_ATKAdd)
                {
                    atkAdd += item.Value;
                }
                else if (item.Key == TalentModel.StatType.StatType_HPAdd)
                {
                    hpAdd += item.Value;
                }
                else if (item.Key == TalentModel.StatType.StatType_DEFAdd)
                {
                    defAdd += item.Value;
                }
                else if (item.Key == TalentModel.StatType.StatType_ATKPer)
                {
                    // Integer division drops the remainder, so a value of 150 adds 1 point.
                    atkPer += item.Value / 100;
                }
                else if (item.Key == TalentModel.StatType.StatType_HPPer)
                {
                    hpPer += item.Value / 100;
                }
                else if (item.Key == TalentModel.StatType.StatType_DEFPer)
                {
                    defPer += item.Value / 100;
                }
                else if (item.Key == TalentModel.StatType.StatType_Ranger_DamageAdd)
                {
                    Ranger_DamageAdd += item.Value / 100;
                }
                // The power and crit checks stand apart from the else-if chain; dictionary keys
                // are unique, so each stat is still counted once.
                if (item.Key == TalentModel.StatType.StatType_PowerAdd)
                {
                    PowerAddAdd += item.Value / 100;
                }
                if (item.Key == TalentModel.StatType.StatType_CritAdd)
                {
                    CritAddAdd += item.Value / 100;
                }
            }

            // The evolve rates join the talent rate before scaling, and the flat addition is not
            // scaled. For example, atk 1000, ATKAdd 50, ATKPer 1500 and an evolve rate of 10 give
            // 50 + 1000 × 125 / 100 = 1300.
            AddEvolveData(data, out int atkExtraRate, out int hpExtraRate, out int defExtraRate, out int powerExtraRate);
            atk = atkAdd + (atk * (atkPer + atkExtraRate) / 100);
            maxHp = hpAdd + (maxHp * (hpPer + hpExtraRate) / 100);
            def = defAdd + (def * (defPer + defExtraRate) / 100);
            //暂定的系数 先天赋添加吧，再到buff，读取策划数值
            ReviceAdd += Ranger_DamageAdd;
            // The ranger damage total goes into ReviceAdd, and the evolve power rate is added to
            // PowerAdd.
            PowerAdd += PowerAddAdd + powerExtraRate;
            CritAdd += CritAddAdd;
        }

        public void AddTroopBuff()
        {
            var battleHumanData = this;
            int atkRate = FULL_PERCENT;


            // Without troop buff data nothing changes. Rates are percentage points on top of 100;
            // for example, atk 2000 with buff1 10, atkUP 5 and no talent part gives 2000 × 115 /
            // 100 = 2300.
            ConfBuffUp confBuffUp = battleHumanData.GetTroopBuffData();
            if (confBuffUp != null)
            {
                int talentAtkUp = 0;
                int talentDefUp = 0;
                int talentHpUp = 0;
                if (IsTroopTalentBuffUp())
                {
                    talentAtkUp = confBuffUp.buff8;
                    talentDefUp = confBuffUp.buff9;
                    talentHpUp = confBuffUp.buff10;
                }

                // The evolve config, when present, adds its own rates and flat bonuses; otherwise
                // only the troop buff values apply. atkRate is reused for defence and hp.
                ConfTroopsEvolve confTroopsEvolve = battleHumanData.GetTroopEvolveData();
                if (confTroopsEvolve != null)
                {
                    atkRate = atkRate + confBuffUp.buff1 + confTroopsEvolve.atkUP + talentAtkUp;
                    atk = atk * atkRate / 100;
                    atkRate = FULL_PERCENT + confBuffUp.buff2 + confTroopsEvolve.defUP + talentDefUp;
                    def = def * atkRate / 100;
                    atkRate = FULL_PERCENT + confBuffUp.buff3 + confTroopsEvolve.hpUP + talentHpUp;
                    maxHp = maxHp * atkRate / 100;
                    ReviceAdd += (confBuffUp.buff4 + confTroopsEvolve.healthUP);
                    CritAdd += (confBuffUp.buff5 + confTroopsEvolve.critUP);
                    PowerAdd += (confBuffUp.buff6 + confTroopsEvolve.manaUP);
                    Ranger_Damage += (confBuffUp.buff7 + confTroopsEvolve.penetrateUP);
                }
                else
                {
                    atkRate = atkRate + confBuffUp.buff1 + talentAtkUp;
                    atk = atk * atkRate / 100;
                    atkRate = FULL_PERCENT + confBuffUp.buff2 + talentDefUp;
                    def = def * atkRate / 100;
                    atkRate = FULL_PERCENT + confBuffUp.buff3 + talentHpUp;
                    maxHp = maxHp * atkRate / 100;
                    ReviceAdd += (confBuffUp.buff4);
                    CritAdd += (confBuffUp.buff5);
                    PowerAdd += (confBuffUp.buff6);
                    Ranger_Damage += (confBuffUp.buff7);
                }

            }

        }

        private bool IsTroopTalentBuffUp()
        {
            ConfHero confHero = null;
            ConfTroops confTroops = null;

            // Only heroes and enemies qualify. Both configs must exist, the troop must be at least
            // 5 stars, and the hero class must match the troop's main or minor class.
            BattleHeroData battleHeroData = this as BattleHeroData;
            if(battleHeroData != null)
            {
                confHero = battleHeroData.confHero;
                confTroops = battleHeroData.GetTroopData();
            }
            else
            {
                BattleEnemy battleEnemy = this as BattleEnemy;
                if(battleEnemy != null)
                {
                    confHero = battleEnemy.confHero;
                    confTroops = battleEnemy.GetTroopData();
                }
                else
                {
                    return false;
                }
            }
            
            if(confHero == null || confTroops == null)
            {
                return false;
            }
            if (confTroops.star < 5)
            {
                return false;
            }

            if (confHero.heroClass != confTroops.mainHeroClass && confHero.heroClass != confTroops.minorHeroClass)
            {
                return false;
            }
            return true;
        }


        public void AddEquipmentData(BattleSHero data)
        {
            // Units without equipment are skipped. Otherwise flat atk, def and hp are added, three
            // rates are divided by 10 with integer division, and the special skill level is
            // raised. For example, a CritValue of 2505 adds 250.
            if (!data.IsHaveEquipment())
            {
                return;
            }

            atk += data.equipmentSData.GetAtkEquipment();
            def += data.equipmentSData.GetDefEquipment();
            maxHp += data.equipmentSData.GetHpEquipment();


            ReviceAdd += (data.equipmentSData.TreatmentValue / 10); //治疗效果加成	vigour (0 - 99999999999) / 10000 * 100 % 显示作为增加的百分比
            CritAdd += (data.equipmentSData.CritValue / 10);   //暴击加成  critHit(0 - 99999999999) / 10000 * 100 % 显示作为增加的百分比
            PowerAdd += (data.equipmentSData.MagicRecoverValue / 10);   //能量回复加成	magic (0 - 99999999999) / 10000 * 100 % 显示作为增加的百分比
            SkillLevel += data.equipmentSData.SpecialSkillAddLevel;
        }

        /// <summary>
        /// 添加进化系数
        /// </summary>
        private void AddEvolveData(BattleSHero data, out int atkExtraRate, out int hpExtraRate, out int defExtraRate, out int powerExtraRate)
        {
            // All four rates stay 0 when the data or its config is missing, when hero evolution is
            // switched off, or when no evolve row exists. A missing row is logged only for grades
            // above 0.
            atkExtraRate = 0;
            hpExtraRate = 0;
            defExtraRate = 0;
            powerExtraRate = 0;
            //读表，查找表behavior_calculate，得到对应英雄的不同进阶等级的系数
            if (data == null)
                return;
            if (data.ConfHeroData == null)
                return;
            if (!Singleton<ApplicationModel>.Instance.HeroEvolutionSwitch)
                return;
            var grade = data.getGrade();
            ConfHeroEvolve confHeroEvolve = CommonUtil.GetConfHeroEvolve(data.ConfHeroData.relation, data.ConfHeroData.star, grade);
            if (confHeroEvolve == null)
            {
                if (grade > 0)
                {
                    LogUtil.LogError("confHeroEvolve is null grade=" + grade + "heroConfSn=" + data.ConfHeroData.sn);
                }
                return;
            }

            // The table columns map as buff1 to atk, buff3 to hp, buff2 to def and buff4 to power.
            atkExtraRate = atkExtraRate + confHeroEvolve.buff1;
            hpExtraRate = hpExtraRate + confHeroEvolve.buff3;
            defExtraRate = defExtraRate + confHeroEvolve.buff2;
            powerExtraRate = powerExtraRate + confHeroEvolve.buff4;
        }

        public void AddAssistData(BattleSHero heroData)
        {
            // Adds the assist values as flat bonuses, only when Dhero is present.
            if (null == heroData.Dhero)
            {
                return;
            }

            atk += heroData.Dhero.assistAtk;
            def += heroData.Dhero.assistDef;
            maxHp += heroData.Dhero.assistHp;
        }
        #endregion

        #region 天赋添加的幽灵态

        public virtual void DeadGhost()
        {
            // Talent ghost state; PlayGhostToNormal reverses it.
            IsGhost = true;
        }

        protected virtual void GhostToNormal()
        {

        }

        public void PlayGhostToNormal()
        {
            // Only a talent ghost is restored. The snapshot and skill-ghost marker are dropped,
            // the subclass hook runs, and the current hp is shown as recovery text.
            if (IsGhost)
            {
                TalentSnapshot = null;
                SetSkillGhost = false;
                IsGhost = false;
                GhostToNormal();
                GetUI().showHurtText(hp.ToString(), DamageUI.recoverSkin, false);
            }
        }

        public void PlayGhost(TalentSnapshot TalentSnapshot)
        {
            // Skipped while already in either ghost form, or when the given snapshot is missing or
            // unsuccessful. The parameter hides the field of the same name, so the snapshot passed
            // in is the one played and reset.
            if (IsGhost || IsGhost_Skill || TalentSnapshot == null || (!TalentSnapshot.TalentSuccess))
            {
                return;
            }
            // A ghost buff added earlier through SetGhost_Skill turns the skill-ghost visuals on
            // first.
            if (SetSkillGhost)
            {
                SkillGhost();
            }

            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(TalentSnapshot.sameTimeShow.ExecuteAnim());
            TalentSnapshot.Reset();
        }

        public virtual void SkillGhost()
        {
            IsGhost_Skill = true;
        }

        private void SetGhost_Skill()
        {
            // Called when a GHOST_BUFF is added. It creates a talent snapshot if none exists and
            // marks the logic-side skill ghost.
            SetSkillGhost = true;
            if (null == TalentSnapshot)
            {
                TalentSnapshot = new TalentSnapshot();
            }
            IsGhost_Skill_logic = true;
        }


        /// <summary>
        /// 先把Skill的ghost设置为正常
        /// </summary>
        public void PlayGhostToNormal_skill()
        {
            // The logic flag is always cleared, but the visuals are reset only when the
            // skill-ghost state had actually been shown.
            IsGhost_Skill_logic = false;
            if (IsGhost_Skill)
            {
                TalentSnapshot = null;
                SetSkillGhost = false;
                IsGhost_Skill = false;
                GhostToNormal();
            }
        }

        /// <summary>
        /// IsGhost is the talent ghost and IsGhost_Skill the shown skill ghost. IsGhost_Skill_logic
        /// tracks the buff-driven state before it is displayed.
        /// </summary>
        private bool IsGhost;
        private bool IsGhost_Skill;

        public bool IsGhost_Skill_logic;

        public bool GetIsGhost_Skill_logic()
        {
            return IsGhost_Skill_logic;
        }

        #endregion


        #region 不可释放技能

        /***设置方阵不可选中***/
        public virtual void SetMinionGroup(bool bb) { }


        protected void InitResistBuff(int skillId)
        {
            // Resets both markers and the resist list, then, for a non-zero skill, records the
            // skill id when any friendly impact matches. Skill id 0 only resets.
            IsbuffsResistAddPower = 0;
            IsbuffsResistRoundSkill = 0;
            buffsResist.Clear();
            if (skillId == 0)
            {
                return;
            }

            ConfSkill skill = ConfSkill.Get(skillId);
            for (int i = 0; i < skill.impactFriend.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(skill.impactFriend[i]);
                if (confImpact.type == (int)BattleLogic.ImpactType.POWER || confImpact.type == (int)BattleLogic.ImpactType.LAST_POWER)
                {
                    //boom抵抗主动回复满BUFF(110,61,54,128)
                    IsbuffsResistAddPower = skillId;
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.SUMMON_MINION_RESIST || confImpact.type == (int)BattleLogic.ImpactType.Impact_214_Minion_Recover)
                {
                    // 抵抗回合技能
                    IsbuffsResistRoundSkill = skillId;
                }
            }
        }
        #endregion

        #region 重置BUFF表现
        private void TryToResetBuffRound(ResetBuffRoundConditionType type)
        {
            // Asks every current buff to reset its round for the given condition.
            for (int i = 0; i < buffs.Count; i++)
            {
                buffs[i].TryToResetRound(type);
            }
        }
        #endregion
        #region 施法者替换

        public int GetSkillId()
        {
            bool replace1 = false;
            bool replace2 = false;
            bool replace3 = false;
            int skillid = skillId;

            // The buff that replaces the skill is picked by type priority, not list order: 456,
            // then 392, then type 337, then CONFUSION. For example, buffs CONFUSION (data1 11)
            // then 392 (data1 22) give 22, and 392 (22) then 456 (33) give 33. With no such buff
            // the base skill id is returned.
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getType() == (int)BattleLogic.ImpactType.Impact456_DisruptionBuff)
                {
                    skillid = buffs[i].getConf().data1;
                    replace1 = true;
                }
                else if (buffs[i].getType() == (int)BattleLogic.ImpactType.Impact392_ReversalBuff)
                {
                    if (!replace1)
                    {
                        skillid = buffs[i].getConf().data1;
                        replace2 = true;
                    }
                }
                else if (buffs[i].getType() == 337)
                {
                    if (!replace1 && !replace2)
                    {
                        skillid = buffs[i].getConf().data1;
                        replace3 = true;
                    }
                }
                else if (buffs[i].getType() == (int)BattleLogic.ImpactType.CONFUSION_BUFF)
                {
                    if (!replace1 && !replace2 && !replace3)
                    {
                        skillid = buffs[i].getConf().data1;
                    }
                }
            }

            return skillid;
        }

        public int RealSkillId
        {
            // Base skill id without any buff replacement.
            get { return skillId; }
            set { skillId = value; }
        }
        #endregion

        #region 天赋替换技能 重写释放技能
        public int ActiveSkillId
        {
            get { return _activeSkillId; }
            set { _activeSkillId = value; }
        }
        #endregion

        #region 获得能量
        /// <summary>
        /// 获取能量并增加能量，不增加Buff
        /// </summary>
        /// <param name="addPower"></param>
        public virtual void addPowerMovieNoBuff(int addPower = 0)
        {

        }
        /// <summary>
        /// 获取能量并增加能量
        /// </summary>
        /// <param name="addPower"></param>
        public virtual void addPowerMovie(int addPower = 0)
        {

        }
        /// <summary>
        /// 清空能量
        /// </summary>
        public virtual void clearPower()
        {
            // Records the stack level through BattleHumanEx before zeroing all three bars. Nothing
            // is logged and the UI is not refreshed here.
            powerLevel = BattleHumanEx.GetStackLevel(this);
            power = 0;
            power2 = 0;
            power3 = 0;
        }
        #endregion

        #region 灵器Buff
        public virtual int getSkillLevel()
        {
            // A CHANGE_SKILL_LEVEL buff adds its num entry for its level on top of the equipment
            // skill level. For example, level 2 with num {1, 3} adds 3.
            var BattleBuffAddLevel = GetBuffWithType((int)BattleLogic.ImpactType.CHANGE_SKILL_LEVEL);
            if (BattleBuffAddLevel != null)
            {
                return BattleBuffAddLevel.getConf().num[BattleBuffAddLevel.getLevel() - 1] + SkillLevel;
            }
            return SkillLevel;
        }

        /// <summary>
        /// 播放回血的动画
        /// </summary>
        public void PlayRecoverMovie(ConfImpact confImpact,int realAddHp, Action showWhiteColor)
        {
            // A null impact is only logged. Otherwise the first hit effect plays and the recover
            // number appears, using the first cutTime entry or 0.
            if (confImpact == null)
            {
                LogUtil.LogError("PlayRecoverMovie 播放回血动画时confImpact == null");
                return;
            }
            MatchEffectManager.showSKillEffect(this, confImpact.hitEffect[0], confImpact.delayEffect2, null, showWhiteColor);
            float cutTime = 0f;
            if (confImpact.cutTime.Length != 0)
            {
                cutTime = confImpact.cutTime[0];
            }
            GetUI().skillRecover(realAddHp, confImpact.delayTime, null, "", cutTime);
        }
        #endregion

        public virtual void AddAtkNum(int confSkillSn)
        {
            // The base version ignores the skill sn and only counts casts.
            SpecialSkillCastCount++;
        }

        #region 隐藏
        public HidingComponent HidingComponent
        {
            // Created on first access and kept for the unit's lifetime.
            get
            {
                if (_hidingComponent == null)
                {
                    _hidingComponent = new HidingComponent(this);
                }
                return _hidingComponent;
            }
        }
        public bool IsHiding
        {
            get
            {
                return HidingComponent.IsHiding;
            }
        }
        #endregion

        public bool IsDoubleFamilyMember()
        {
            // True when a resist buff of type 215 is present.
            return GetResistBuff(215) != null;
        }

        #region 战报

        public BattleBuff GetBuffWithType(int type)
        {
            // First active buff whose config type matches, or null.
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getConf().type == type)
                {
                    return buff;
                };
            }
            return null;
        }
        #endregion

        #region 屠龙刃

        /// <summary>
        /// 获取增加屠龙刀技能伤害区域图片
        /// </summary>
        /// <returns></returns>
        public string GetEnhanceDragonSlayerIconName()
        {
            // Icon of the first Impact328 buff, or an empty string.
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getConf().type == (int)BattleLogic.ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    return buff.getConf().buffIcon2;
                };
            }
            return "";
        }

        #endregion


        public BattleBuff GetBattleBuffById(int id)
        {
            // Matches on the buff's UnitId, the same key the sync methods use.
            if (buffs == null)
                return null;

            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                if (battleBuff.UnitId == id)
                {
                    return battleBuff;
                }
            }

            return null;
        }

        public void FullPowerEffect()
        {
            // Shows the overlay for a full-power damage buff only when the unit is full and
            // nothing is counted yet, so it never adds a second count on top of another control
            // effect.
            if (isFullPower())
            {
                for (int i = 0; i < getBuffs().Count; i++)
                {
                    if (getBuffs()[i].getType() == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL && !IsSiliceUI)
                    {
                        AddSiliceBuffUINum();
                        ShowSilenceUI(true);
                        return;
                    }
                }
            }
        }

        public void RefreshMaxPower(int maxPower)
        {
            // Changes only the capacity; the current bars are not clamped here.
            this.maxPower = maxPower;
            GetUI().RefreshMaxPowerState();
            GetUI().RefreshMana();
        }

        public void PlayImpact107Action()
        {
            // Starts the recorded passive animations as parallel coroutines without waiting for
            // them, then resets the snapshot so each one plays once.
            if (PassiveSkillSnapshot != null)
            {
                if (PassiveSkillSnapshot.Impact107AnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(PassiveSkillSnapshot.Impact107AnimParam.ExecuteAnim());
                }
                if (PassiveSkillSnapshot.normalSkillEffects != null)
                {
                    for (int i = 0; i < PassiveSkillSnapshot.normalSkillEffects.Count; i++)
                    {
                        var param = PassiveSkillSnapshot.normalSkillEffects[i];
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                    }
                }

                PassiveSkillSnapshot.Reset();
            }
        }

        /// <summary>
        /// Empty hooks for subclasses; the clear methods call CancelTauntAnim for removed buffs.
        /// </summary>
        public virtual void ShowTauntAnim()
        {

        }

        public virtual void CancelTauntAnim()
        {

        }

        #region 敌人怒气
        public int GetUseSkillTime()
        {
            return _skillUseTime;
        }
        #endregion

        #region 幽灵状态
        public bool IsGhostState()
        {
            // Ghost state depends only on a successful talent snapshot being held.
            return (TalentSnapshot != null && TalentSnapshot.TalentSuccess);
        }
        #endregion




        public bool IsTriggerActiveSkill2
        {
            get { return _IsTriggerActiveSkill2; }
            set { _IsTriggerActiveSkill2 = value; }
        }
        public bool IsTriggerActiveSkill2Clear
        {
            get { return _IsTriggerActiveSkill2_Clear; }
            set { _IsTriggerActiveSkill2_Clear = value; }
        }
        public bool IsTriggerActiveSkill3
        {
            get { return _IsTriggerActiveSkill3; }
            set { _IsTriggerActiveSkill3 = value; }
        }

        private HidingComponent _hidingComponent;


        #region 逻辑/表现分离
        //将logic数据的后端表现数据替换到前端的组件上
        //目前使用的有BattleUnitSnapshot4Attribute属性的快照对象即人物（BattleHeroData/BattleEnemy）/观察者（BattleObserverData）/小怪（BattleMinionData）
        public int snapshotIndex = -1;
        //BattleUnit4Attribute类中的每次后端的数据世界都有所不同，所以index也不同，但对于属性同步中只需要属性，不需要一致
        public int index4Attribute = -1;
        /// <summary>
        /// Highest buff-refresh index applied so far; the main buff list only syncs from a strictly
        /// newer one.
        /// </summary>
        public int index4BuffsRefresh = -1;
        /// <summary>
        /// Applies a full logic snapshot. An older snapshot index is cleared and skipped; otherwise
        /// the attributes, passive snapshot, buff lists, minions and observers are brought in line,
        /// and the snapshot is cleared at the end.
        /// </summary>
        public void SyncWithLogic(Hot_Project.BattleLogic.BattleUnitSnapshot snapshot)
        {
            if (snapshot == null)
            {
                LogUtil.LogError("传入的参数为空");
                return;
            }
            //快照的时间世界在前面说明是同一个逻辑行为的消息，直接跳过开始缓存下一个
            if (this.snapshotIndex > snapshot.index)
            {
                snapshot.ClearData();
                return;
            }
            this.snapshotIndex = snapshot.index;
            // Equal attribute indices are accepted, so repeated snapshots from the same step still
            // refresh the values.
            if (this.index4Attribute <= snapshot.index4Attribute)
            {
                this.index4Attribute = snapshot.index4Attribute;
                this.shieldHp = snapshot.shieldHp;
                this.hp = snapshot.hp;
                this.maxHp = snapshot.maxHp;
                this.curMaxHp = snapshot.curMaxHp;
                this.power = snapshot.power;
                this.maxPower = snapshot.maxPower;
                this.power2 = snapshot.power2;
                this.power3 = snapshot.power3;
                this.powerLevel = snapshot.powerLevel;
                this.atk = snapshot.atk;
                this.def = snapshot.def;
                this.CritAdd = snapshot.critAdd;
                this.ReviceAdd = snapshot.reviceAdd;
                this.PowerAdd = snapshot.powerAdd;
                this.Ranger_Damage = snapshot.rangerDamage;
                this.ManaStack = snapshot.manaStack;
                this._skillUseTime = snapshot.useSkillTime;

                this.silence = snapshot.Silence;
                this.sleep = snapshot.Sleep;
                this.dizziness = snapshot.Dizziness;
                this.lure = snapshot.Lure;
                if (this is BattleEnemy)
                {
                    (this as BattleEnemy).round = snapshot.remainRound;
                }
            }

            // The same Id keeps the existing passive snapshot object, along with whatever it has
            // already played.
            if(PassiveSkillSnapshot == null || PassiveSkillSnapshot.Id != snapshot.PassiveSkillSnapshot.Id)
            {
                PassiveSkillSnapshot = snapshot.PassiveSkillSnapshot;
            }

            
            // Buff lists change only when the snapshot asks for it. The main list additionally
            // needs a newer refresh index, while the resist and hide lists sync on every such
            // snapshot.
            if (snapshot.syncBuff)
            {
                if (this.index4BuffsRefresh < snapshot.index4BuffsRefresh)
                {
                    this.index4BuffsRefresh = snapshot.index4BuffsRefresh;
                    //buffs的同步
                    if (snapshot.buffs != null)
                    {
                        //前后端的buff数据要一致（item一致）
                        //同步使用
                        if (buffs == null)
                        {
                            buffs = new List<BattleBuff>();
                        }
                        // Existing buffs are updated in place by UnitId, but buffs missing on this
                        // side are not created here; that is only possible through SyncBuffs with
                        // isAddSyncBuff.
                        for (int i = 0; i < snapshot.buffs.Count; i++)
                        {
                            var snapshotBuff = snapshot.buffs[i];
                            bool isFound = false;
                            for (int j = 0; j < buffs.Count; j++)
                            {
                                var battleBuffData = buffs[j];
                                if (snapshotBuff.id == battleBuffData.UnitId)
                                {
                                    //order和disstroyOrder比较的问题
                                    battleBuffData.SyncWithLogic(snapshotBuff);
                                    isFound = true;
                                    break;
                                }
                            }
                        }
                        //不同步使用：
                        //移除消失的对应的buff
                        for (int i = buffs.Count - 1; i >= 0; i--)
                        {
                            // Any buff absent from the snapshot is dropped, scanning backwards so
                            // removal does not shift unread entries.
                            var buffItem = buffs[i];
                            bool isFound = false;
                            for (int j = 0; j < snapshot.buffs.Count; j++)
                            {
                                if (snapshot.buffs[j].id == buffItem.UnitId)
                                {
                                    isFound = true;
                                    break;
                                }
                            }
                            if (!isFound)
                            {
                                buffs.RemoveAt(i);
                            }
                        }
                    }
                    else
                    {
                        //不同步的使用：
                        //因为logic数据层的buff需要提早消失，这边做个规避
                        buffs.Clear();
                    }
                }


                //resistBuffs的同步
                if (snapshot.resistBuffs != null)
                {
                    //前后端的buff数据要一致（item一致）
                    if (buffsResist == null)
                    {
                        buffsResist = new List<BattleBuff>();
                    }
                    // Resist buffs are updated in place or created from the snapshot entry, then
                    // any absent from the snapshot are removed, so the list ends up matching the
                    // snapshot by id.
                    for (int i = 0; i < snapshot.resistBuffs.Count; i++)
                    {
                        var snapshotBuff = snapshot.resistBuffs[i];
                        bool isFound = false;
                        for (int j = 0; j < buffsResist.Count; j++)
                        {
                            var buffItem = buffsResist[j];
                            if (snapshotBuff.id == buffItem.UnitId)
                            {
                                //order和disstroyOrder比较的问题
                                buffItem.SyncWithLogic(snapshotBuff);
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            BattleBuff buff = new BattleBuff(snapshot.resistBuffs[i]);
                            buffsResist.Add(buff);
                        }
                    }

                    //移除消失的对应的buff
                    for (int i = buffsResist.Count - 1; i >= 0; i--)
                    {
                        var buffItem = buffsResist[i];
                        bool isFound = false;
                        for (int j = 0; j < snapshot.resistBuffs.Count; j++)
                        {
                            if (snapshot.resistBuffs[j].id == buffItem.UnitId)
                            {
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            buffsResist.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    //因为logic数据层的buff需要提早消失，这边做个规避
                    buffsResist.Clear();
                }


                //hidebuff的同步
                if (snapshot.hideBuffs != null)
                {
                    //前后端的buff数据要一致（item一致）
                    if (buffsHide == null)
                    {
                        buffsHide = new List<BattleBuff>();
                    }
                    // Hidden buffs follow the same update, create and remove pattern as resist
                    // buffs.
                    for (int i = 0; i < snapshot.hideBuffs.Count; i++)
                    {
                        var snapshotBuff = snapshot.hideBuffs[i];
                        bool isFound = false;
                        for (int j = 0; j < buffsHide.Count; j++)
                        {
                            var buffItem = buffsHide[j];
                            if (snapshotBuff.id == buffItem.UnitId)
                            {
                                //order和disstroyOrder比较的问题
                                buffItem.SyncWithLogic(snapshotBuff);
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            BattleBuff buff = new BattleBuff(snapshot.hideBuffs[i]);
                            buffsHide.Add(buff);
                        }
                    }

                    //移除消失的对应的buff
                    for (int i = buffsHide.Count - 1; i >= 0; i--)
                    {
                        var buffItem = buffsHide[i];
                        bool isFound = false;
                        for (int j = 0; j < snapshot.hideBuffs.Count; j++)
                        {
                            if (snapshot.hideBuffs[j].id == buffItem.UnitId)
                            {
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            buffsHide.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    //因为logic数据层的buff需要提早消失，这边做个规避
                    buffsHide.Clear();
                }

            }



            //小怪同步
            List<BattleMinionData> minions = GetMinionList();
            // For each non-demon minion, an id in deadMinions zeroes its hp and queues its death
            // once. A living copy whose hp changed but is still positive is queued as hurt before
            // its data is copied; for example, 500 to 320 is queued, while 500 to 0 is not.
            for (int i = 0; i < minions.Count; i++)
            {
                BattleMinionData minionItem = minions[i];
                int count;
                count = snapshot.deadMinions == null ? 0 : snapshot.deadMinions.Count;
                for (int j = 0; j < count; j++)
                {
                    if (minionItem.id == snapshot.deadMinions[j])
                    {
                        if (!_deadMinionList.Contains(minionItem))
                        {
                            minions[i].hp = 0;
                            _deadMinionList.Add(minionItem);
                        }
                        break;
                    }
                }
                count = snapshot.battleMinions == null ? 0 : snapshot.battleMinions.Count;
                for (int j = 0; j < count; j++)
                {
                    BattleLogic.BattleMinionSnapshot battleMinion = snapshot.battleMinions[j];
                    if (minionItem.id == battleMinion.id)
                    {
                        //扣血了则Minion需要播放受击动画
                        if(minionItem.hp != battleMinion.hp && battleMinion.hp > 0)
                        {
                            _hurtMinionList.Add(minionItem);
                        }
                        minionItem.SyncWithLogicMinionData(battleMinion);
                        break;
                    }
                }
            }

            //死亡的逻辑数据从要表现的
            for (int i = 0; i < _deadMinionList.Count; i++)
            {
                // Dead minions are taken out of the local list returned by GetMinionList.
                minions.Remove(_deadMinionList[i]);
            }

            //观察者同步
            var observers = ObserverDataList;
            // Observers listed as dead get hp 0 and the dead flag and join the dead list once;
            // living copies take the snapshot data. The death movies then play.
            for (int i = 0; i < observers.Count; i++)
            {
                BattleObserverData observerDataItem = observers[i];
                int count;
                count = snapshot.deadObservers == null ? 0 : snapshot.deadObservers.Count;
                for (int j = 0; j < count; j++)
                {
                    if (observerDataItem.id == snapshot.deadObservers[j])
                    {
                        if (!DeadObserverDataList.Contains(observerDataItem))
                        {
                            observerDataItem.hp = 0;
                            observerDataItem.dead = true;
                            DeadObserverDataList.Add(observerDataItem);
                        }

                        break;
                    }
                }
                count = snapshot.battleObservers == null ? 0 : snapshot.battleObservers.Count;
                for (int j = 0; j < count; j++)
                {
                    BattleLogic.BattleObserverSnapshot battleObserver = snapshot.battleObservers[j];
                    if (observerDataItem.id == battleObserver.id)
                    {
                        observerDataItem.SyncWithLogicObserverData(battleObserver);
                    }
                }
            }
            PlayDeadObserver();
            // Called on every path that received a non-null snapshot.
            snapshot.ClearData();
        }

        /// <summary>
        /// 主要展示属性的使用，同步时index时序判断
        /// </summary>
        /// <param name="snapshot"></param>
        public void SyncWithLogic(Hot_Project.BattleLogic.BattleUnit4Attribute snapshot)
        {
            // Attribute-only sync. An equal index is accepted and an older one ignored.
            if (this.index4Attribute > snapshot.index)
            {
                return;
            }
            this.index4Attribute = snapshot.index;
            this.shieldHp = snapshot.shieldHp;
            this.hp = snapshot.hp;
            this.maxHp = snapshot.maxHp;
            this.curMaxHp = snapshot.curMaxHp;
            this.power = snapshot.power;
            this.maxPower = snapshot.maxPower;
            this.power2 = snapshot.power2;
            this.power3 = snapshot.power3;
            this.powerLevel = snapshot.powerLevel;
            this.atk = snapshot.atk;
            this.def = snapshot.def;
            this.CritAdd = snapshot.critAdd;
            this.ReviceAdd = snapshot.reviceAdd;
            this.PowerAdd = snapshot.powerAdd;
            this.Ranger_Damage = snapshot.rangerDamage;
            this.ManaStack = snapshot.manaStack;
            this._skillUseTime = snapshot.useSkillTime;

            this.silence = snapshot.Silence;
            this.sleep = snapshot.Sleep;
            this.dizziness = snapshot.Dizziness;
            this.lure = snapshot.Lure;
            if (this is BattleEnemy)
            {
                (this as BattleEnemy).round = snapshot.remainRound;
            }
        }

        public void SyncWithLogicNoIndex(Hot_Project.BattleLogic.BattleUnit4Attribute snapshot)
        {
            // Copies the attributes with no ordering check and leaves index4Attribute unchanged,
            // so later indexed syncs are still judged against the last indexed one.
            this.shieldHp = snapshot.shieldHp;
            this.hp = snapshot.hp;
            this.maxHp = snapshot.maxHp;
            this.curMaxHp = snapshot.curMaxHp;
            this.power = snapshot.power;
            this.maxPower = snapshot.maxPower;
            this.power2 = snapshot.power2;
            this.power3 = snapshot.power3;
            this.powerLevel = snapshot.powerLevel;
            this.atk = snapshot.atk;
            this.def = snapshot.def;
            this.CritAdd = snapshot.critAdd;
            this.ReviceAdd = snapshot.reviceAdd;
            this.PowerAdd = snapshot.powerAdd;
            this.Ranger_Damage = snapshot.rangerDamage;
            this.ManaStack = snapshot.manaStack;
            this._skillUseTime = snapshot.useSkillTime;

            this.silence = snapshot.Silence;
            this.sleep = snapshot.Sleep;
            this.dizziness = snapshot.Dizziness;
            this.lure = snapshot.Lure;
            if (this is BattleEnemy)
            {
                (this as BattleEnemy).round = snapshot.remainRound;
            }
        }

        public void SyncResistBuff(Hot_Project.BattleLogic.BattleUnitSnapshot snapshot)
        {
            // Runs only the resist-buff part of the full sync, with no index checks.
            if (snapshot == null)
            {
                LogUtil.LogError("传入的参数为空");
                return;
            }
            //resistBuffs的同步
            if (snapshot.resistBuffs != null)
            {
                //前后端的buff数据要一致（item一致）
                if (buffsResist == null)
                {
                    buffsResist = new List<BattleBuff>();
                }
                for (int i = 0; i < snapshot.resistBuffs.Count; i++)
                {
                    var snapshotBuff = snapshot.resistBuffs[i];
                    bool isFound = false;
                    for (int j = 0; j < buffsResist.Count; j++)
                    {
                        var buffItem = buffsResist[j];
                        if (snapshotBuff.id == buffItem.UnitId)
                        {
                            //order和disstroyOrder比较的问题
                            buffItem.SyncWithLogic(snapshotBuff);
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        BattleBuff buff = new BattleBuff(snapshot.resistBuffs[i]);
                        buffsResist.Add(buff);
                    }
                }

                //移除消失的对应的buff
                for (int i = buffsResist.Count - 1; i >= 0; i--)
                {
                    var buffItem = buffsResist[i];
                    bool isFound = false;
                    for (int j = 0; j < snapshot.resistBuffs.Count; j++)
                    {
                        if (snapshot.resistBuffs[j].id == buffItem.UnitId)
                        {
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        buffsResist.RemoveAt(i);
                    }
                }
            }
            else
            {
                //因为logic数据层的buff需要提早消失，这边做个规避
                buffsResist.Clear();
            }
        }

        /// <summary>
        /// The parameter hides the field, which is reached through this.buffs. Matching buffs are
        /// updated by UnitId, missing ones are created only when isAddSyncBuff is true, and buffs
        /// absent from the list are removed; a null list empties the unit's buffs.
        /// </summary>
        public void SyncBuffs(List<Hot_Project.BattleLogic.BattleBuffSnapshot> buffs, bool isAddSyncBuff = false)
        {
            //buffs的同步
            if (buffs != null)
            {
                //前后端的buff数据要一致（item一致）
                //同步使用
                if (this.buffs == null)
                {
                    this.buffs = new List<BattleBuff>();
                }
                for (int i = 0; i < buffs.Count; i++)
                {
                    var snapshotBuff = buffs[i];
                    bool isFound = false;
                    for (int j = 0; j < this.buffs.Count; j++)
                    {
                        var battleBuffData = this.buffs[j];
                        if (snapshotBuff.id == battleBuffData.UnitId)
                        {
                            //order和disstroyOrder比较的问题
                            battleBuffData.SyncWithLogic(snapshotBuff);
                            isFound = true;
                            break;
                        }
                    }

                    if (isAddSyncBuff && !isFound)
                    {
                        BattleBuff buff = new BattleBuff(snapshotBuff);
                        this.buffs.Add(buff);
                    }
                }

                //不同步使用：
                //移除消失的对应的buff
                for (int i = this.buffs.Count - 1; i >= 0; i--)
                {
                    var buffItem = this.buffs[i];
                    bool isFound = false;
                    for (int j = 0; j < buffs.Count; j++)
                    {
                        if (buffs[j].id == buffItem.UnitId)
                        {
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        this.buffs.RemoveAt(i);
                    }
                }
            }
            else
            {
                //不同步的使用：
                //因为logic数据层的buff需要提早消失，这边做个规避
                this.buffs.Clear();
            }
        }

        /// <summary>
        /// Type-only version of AddBuffEffect for replayed effects. Without a BattleBuff there is
        /// no left-use count, so the martyr buff is not counted here.
        /// </summary>
        public void AddBuffEffect(int buffType, List<AnimParam4ShowSkillEffect> animParam4ShowSkillEffects)
        {
            #region 被动特殊前端表现的
            if (buffType == (int)BattleLogic.ImpactType.LIMIT_POWER)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(true);
            }
            else if (buffType == (int)BattleLogic.ImpactType.SILENCE_BUFF)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(silence);
            }
            else if (buffType == (int)BattleLogic.ImpactType.Impact310_Sleeping || buffType == (int)BattleLogic.ImpactType.Impact311_DeepSleeping)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(sleep);
            }
            else if (buffType == (int)BattleLogic.ImpactType.Impact351_DizzinessBuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(dizziness);
                BattleEnemy enemy = this as BattleEnemy;
                if (enemy != null)
                {
                    enemy.clearPower();
                }
                else
                {
                    BattleHeroData hero = this as BattleHeroData;
                    if (hero != null)
                    {
                        hero.clearPower();
                    }
                }
            }
            else if (buffType == (int)BattleLogic.ImpactType.DAMAGE_POWER_FULL)
            {
                if (isFullPower())
                {
                    AddSiliceBuffUINum();
                    ShowSilenceUI(true);
                }
            }
            else if (buffType == (int)BattleLogic.ImpactType.Impact445_DaftnessBuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(true);
            }
            else if (buffType == (int)BattleLogic.ImpactType.Impact494_LureDebuff)
            {
                AddSiliceBuffUINum();
                ShowSilenceUI(lure);
            }
            HotLogUtil.Log("cur silenceNum: " + SiliceUiNum);
            #endregion
            #region 受影响的技能表现
            // The recorded skill effects start as parallel coroutines and are not awaited.
            if (animParam4ShowSkillEffects != null && animParam4ShowSkillEffects.Count > 0)
            {
                for (int i = 0; i < animParam4ShowSkillEffects.Count; i++)
                {
                    var param = animParam4ShowSkillEffects[i];
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            #endregion
        }

        public IEnumerator MinionBuffEffectAnim(BattleLogic.BattleMinionBuffEffectAnimParam param)
        {
            // Runs each minion attack to completion in order, then the same-time show.
            List<BattleLogic.BattleSkillDoEffectAnimParam> minionAttackParams = param.minionAttackParams;
            if (minionAttackParams != null)
            {
                for (int i = 0; i < minionAttackParams.Count; i++)
                {
                    BattleLogic.BattleSkillDoEffectAnimParam minionAttackParam = minionAttackParams[i];
                    if (minionAttackParam != null)
                    {
                        yield return minionAttackParam.ExecuteAnim();
                    }
                }
            }
            if (param.sameTimeShow != null)
            {
                yield return param.sameTimeShow.ExecuteAnim();
            }
        }

        /// <summary>
        /// Runs in a fixed order: minion buff effects, each buff effect in turn, the hurt number,
        /// the logic death animation started in parallel, and finally the awaited death check.
        /// </summary>
        public IEnumerator CountBuffEffectAnim(BattleLogic.BattleCountBuffEffectAnimParam param)
        {
            //1.小怪的Buff效果表现
            if (param.battleMinionBuffEffectAnimParam != null)
            {
                yield return MinionBuffEffectAnim(param.battleMinionBuffEffectAnimParam);
            }
            //2.特效表现
            if (param.buffEffectAnimParams != null)
            {
                for (int i = 0; i < param.buffEffectAnimParams.Count; i++)
                {
                    BattleLogic.BattleBuffEffectAnimParam buffEffectParam = param.buffEffectAnimParams[i];
                    yield return BuffEffectAnim(buffEffectParam);
                }
            }
            //3.ui表现
            if (param.hurtDataAnimParam != null)
            {
                int damage = param.hurtDataAnimParam.damage;
                int playDamage = param.hurtDataAnimParam.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.hurtDataAnimParam.hurtTarget;
                // Attributes are synced first, and the hurt number appears 0.16 seconds later,
                // delayed further by the first cutTime entry or 0.
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (param.hurtDataAnimParam.confImpact.cutTime.Length != 0)
                {
                    delayeshow = param.hurtDataAnimParam.confImpact.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, param.hurtDataAnimParam.confImpact.buffIcon, delayeshow);
                //表现的参数也可以使用
                if (param.hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                {
                    yield return BattleUnitHurtAnim(param.hurtDataAnimParam.BattleUnitHurtAnimParam, param.hurtDataAnimParam.confImpact);
                }
            }
            //逻辑死亡表现
            if (param.param4Buffs != null)
            {
                HotSingleton<BattleManager>.Instance.BattleScene.StartCoroutine(param.param4Buffs.ExecuteAnim());
            }
            //死亡表现
            if (param.battleBuffEfffectCheckDeadAnimParam != null)
            {
                yield return BuffEffectCheckDeadAnim(param.battleBuffEfffectCheckDeadAnimParam);
            }
        }

        public IEnumerator BuffEffectCheckDeadAnim(BattleLogic.BattleBuffEfffectCheckDeadAnimParam param)
        {
            // The unit death animation starts without being awaited, while the effect and the
            // same-time show are awaited in turn.
            if (param.MBattleUnitDeadAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitDeadAnimParam.ExecuteAnim());
            }
            if (param.doEffectParam != null)
            {
                yield return param.doEffectParam.ExecuteAnim();
            }
            if (param.sameTimeShow != null)
            {
                yield return param.sameTimeShow.ExecuteAnim();
            }
        }

        public IEnumerator BuffEffectAnim(Hot_Project.BattleLogic.BattleBuffEffectAnimParam param)
        {
            ConfImpact conf = param.conf;
            // One branch per impact type. Most damage branches sync, wait 0.16 seconds and show
            // the hurt number. Despite the swapped local names, every one of them passes
            // param.playDamage first and param.v second to buffHurt.
            if (conf.type == (int)BattleLogic.ImpactType.LAST_HURT)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_HURT_PLUS || BattleLogic.BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(conf.type))
            {
                int playDamage = param.v;
                int damage = param.playDamage;
                BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(damage, playDamage, null, conf.buffIcon, delayeshow);
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_POWER)
            {
                int v = param.v;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                // A positive value plays the energy-gain movie; otherwise reducePowerMovie gets
                // the magnitude, so -20 gives 20 and 0 gives 0.
                if (v > 0)
                {
                    addPowerMovie();
                }
                else
                {
                    reducePowerMovie(Mathf.Abs(v));
                }
                if (param.MBattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                }
                if (param.BattleUnitRecoverAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.BattleUnitRecoverAnimParam.ExecuteAnim());
                }
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_RECOVER)
            {
                // Handled only when a snapshot is attached. The recover number shows only while
                // the unit is alive after the sync, with a fixed delay of 20.
                if (param.t != null)
                {
                    //在damageUI.clearANimAction中已经加过了，但表面上还加一次，需要等到clearanimaction表现完毕才对？
                    Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                    SyncWithLogic(battleUnitSnapshot);
                    if (param.BattleUnitRecoverAnimParam != null)
                    {
                        // 回血表现者优化
                        if (getHp() > 0)
                        {
                            int realAddHp = param.BattleUnitRecoverAnimParam.RealRecover;
                            GetUI().skillRecover(realAddHp, 20, null, conf.buffIcon);
                        }
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_HURT_ADD)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
            }
            else if (conf.type == (int)BattleLogic.ImpactType.TALENTS_Wound_70)
            {
                int playDamage = param.v;
                int damage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(damage, playDamage, null, conf.buffIcon, delayeshow);
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_HURT_ADD_RATE)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
            }
            else if (conf.type == (int)BattleLogic.ImpactType.LAST_HURT_LAYER)
            {
                int playDamage = param.v;
                int damage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(damage, playDamage, null, conf.buffIcon, delayeshow);
            }
            else if (BattleLogic.BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(conf.type))
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
            }
            else if (BattleLogic.BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(conf.type))
            {
                int playDamage = param.v;
                int damage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(damage, playDamage, null, conf.buffIcon, delayeshow);
            }
            else if ((int)BattleLogic.ImpactType.DAMAGE_PERCENT_MAX == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                // The DoT-style branches also refresh hp and call HurtMovie, which plays minion
                // deaths and runs kill the first time hp is at zero.
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.SUMMON_MINION_FOUR == conf.type)
            {
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);

                // Follow-up animations are handed to EventHelper.Do rather than started
                // immediately.
                if (param.Impact49AnimParam != null)
                {
                    EventHelper.Instance.Do(() =>
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact49AnimParam.ExecuteAnim());
                    });
                }
                if (param.Impact148AnimParam != null)
                {
                    EventHelper.Instance.Do(() =>
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact148AnimParam.ExecuteAnim());
                    });
                }
                if (param.Impact214AnimParam != null)
                {
                    EventHelper.Instance.Do(() =>
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact214AnimParam.ExecuteAnim());
                    });
                }
                if (param.doSkillEffect != null)
                {
                    param.doSkillEffect.ExecuteAnim();
                }
            }
            else if ((int)BattleLogic.ImpactType.Impact317_DotWithAdditionalEffect == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                int realAtk = param.targetAtk;
                // The target's attack value from the parameter is written after the sync, so it
                // takes the place of the synced atk.
                Atk = realAtk;
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.Impact330_DotWithPowerPercent == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.Impact334_DotDiffusion == conf.type)
            {
                int v = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, v, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
                if (param.BaseBattleImpactAnimParam != null)
                {
                    EventHelper.Instance.Do(() =>
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.BaseBattleImpactAnimParam.ExecuteAnim());
                    });
                }
            }
            else if ((int)BattleLogic.ImpactType.Impact343_SpecialDot == conf.type)
            {
                int playDamage = param.v;
                int damage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(damage, playDamage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);

                if (param.Impact343AnimParam != null)
                {
                    EventHelper.Instance.Do(() =>
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact343AnimParam.ExecuteAnim());
                    });
                }
            }
            else if ((int)BattleLogic.ImpactType.Impact355_FireDragonDot == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.Impact360_DirectInjuryDot == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.Impact362_StrongAbsorb == conf.type)
            {
                // Runs only when a positive defence value is supplied: after the sync, def takes
                // that value. Otherwise the branch does nothing at all.
                if (param.targetDef > 0)
                {
                    Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                    SyncWithLogic(battleUnitSnapshot);
                    def = param.targetDef;
                    yield return new WaitForSeconds(0.16f);
                }
            }
            else if ((int)BattleLogic.ImpactType.Impact365_DotWithReduceDef == conf.type)
            {

                int damage = param.v;
                int playDamage = param.playDamage;
                if (param.targetDef > 0)
                {
                    def = param.targetDef;
                }
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }
            else if ((int)BattleLogic.ImpactType.Impact387_DevourBuff == conf.type)
            {
                int v = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, v, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);

            }
            else if (510 == conf.type)
            {
                int damage = param.v;
                int playDamage = param.playDamage;
                Hot_Project.BattleLogic.BattleUnitSnapshot battleUnitSnapshot = param.t;
                SyncWithLogic(battleUnitSnapshot);
                yield return new WaitForSeconds(0.16f);
                int delayeshow = 0;
                if (conf.cutTime.Length != 0)
                {
                    delayeshow = conf.cutTime[0];
                }
                GetUI().buffHurt(playDamage, damage, null, conf.buffIcon, delayeshow);
                GetUI().RefreshHp();
                HurtMovie(null);
            }

            // After any branch, the hurt animation and the same-time show are awaited in turn.
            if (param.BattleUnitHurtAnimParam != null)
            {
                yield return BattleUnitHurtAnim(param.BattleUnitHurtAnimParam, conf);
            }
            if (param.sametimeShow != null)
            {
                yield return param.sametimeShow.ExecuteAnim();
            }
        }

        public IEnumerator CountBuffAnim(BattleLogic.BattleUnitCountBuffAnimParam param)
        {
            if (null == this)
                yield break;
            // Attributes are synced first, then each buff effect plays in turn before the
            // same-time show starts in parallel.
            SyncWithLogic(param.t);
            if (param.BuffEffectParamList != null)
            {
                for (int i = 0; i < param.BuffEffectParamList.Count; i++)
                {
                    var BuffEffectParam = param.BuffEffectParamList[i];
                    yield return BuffEffectAnim(BuffEffectParam);
                }
            }
            if (null == this)
                yield break;
            //显示的，但是sync应该是正常表现的倒影尽量，表现和逻辑状态到时候同步，有些状态没有被同步的
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());

            //移除过期的Buff，Sync面板数据中已经移除Buff了。 
            if (param.expiredBuffs != null && param.expiredBuffs.Count > 0)
            {
                // Expired buffs are already gone from the synced list, so a temporary BattleBuff
                // is built for each one so that ClearBuffEffect can still reset flags, the overlay
                // counter and the protection references.
                for (int i = 0; i < param.expiredBuffs.Count; i++)
                {
                    BattleBuff buff = new BattleBuff(param.expiredBuffs[i]);
                    ClearBuffEffect(buff);
                }
            }

            // The buff icons are redrawn after the expired effects have been released.
            refreshBuffUI();


            // The trigger effect is awaited, one more frame passes, and the parameter is cleared
            // so it cannot play again.
            if (param.spellBuffTriggerSkillEffect != null)
            {
                yield return param.spellBuffTriggerSkillEffect.ExecuteAnim();
                yield return null;
                param.spellBuffTriggerSkillEffect = null;
            }

            // Impact296 animations start in parallel and the list is emptied afterwards.
            if (param.impact296AnimParams != null && param.impact296AnimParams.Count > 0)
            {
                for (var i = 0; i < param.impact296AnimParams.Count; i++)
                {
                    var Impact296AnimParam = param.impact296AnimParams[i];
                    if (Impact296AnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(Impact296AnimParam.ExecuteAnim());
                    }
                }
                param.impact296AnimParams.Clear();
            }

            //被动技能召唤怪播放入场动画
            if (param.skillEffectList != null && param.skillEffectList.Count > 0)
            {
                // Summoned minion entrances play one after another, with a frame between each, and
                // the list is emptied afterwards.
                for (var i = 0; i < param.skillEffectList.Count; i++)
                {
                    var skillEffectParam = param.skillEffectList[i];
                    if (skillEffectParam != null)
                    {
                        yield return skillEffectParam.ExecuteAnim();
                    }
                    yield return null;
                }
                param.skillEffectList.Clear();
            }
        }

        #region 小怪表现
        /// <summary>
        /// 清除怪物最后一个小怪动画
        /// </summary>
        /// <returns></returns>
        public void ClearLastMinionAnim(BattleLogic.ClearLastMinionAnimParam param)
        {
            // A null parameter or a missing dead-minion snapshot does nothing.
            if (param == null)
            {
                return;
            }

            if (param.DeadBattleMinionSnapshot != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.DeadBattleMinionSnapshot.ExecuteAnim());
            }
        }
        #endregion



        /// <summary>
        /// Empty static hook.
        /// </summary>
        public static void BattleUnitAddPowerAnim(BattleUnitAddPowerAnimParam param)
        {
        }

        public static IEnumerator BattleUnitHurtAnim(BattleUnitHurtAnimParam param, ConfImpact confImpact = null)
        {
            // Chained hurt parameters play first, depth first, each ending with its own same-time
            // show. This unit's observer hurt, talent animation, energy change and parallel
            // animations follow.
            if (param == null)
            {
                yield break;
            }

            // Each chained parameter reuses the same impact config.
            var NextBattleUnitHurtAnimParamList = param.NextBattleUnitHurtAnimParamList;
            if (NextBattleUnitHurtAnimParamList != null)
            {
                for (var i = 0; i < NextBattleUnitHurtAnimParamList.Count; i++)
                {
                    yield return BattleUnitHurtAnim(NextBattleUnitHurtAnimParamList[i], confImpact);
                }
            }

            if (param.isObserver)
            {
                param.skillHurt.confImpact = confImpact;
                yield return param.skillHurt.ExecuteAnim();
            }

            //目标的天赋
            if (param.talentSnapshot != null)
            {
                // Observer hits get the impact config before their hurt animation is awaited.
                param.talentSnapshot.ExcuteAnim();
            }

            //目标的能量变化，是装着得状态，要取得时候完成的能量值，需要播放能量动画之前播放回血状态这些
            if (param.addPowerDataAnimParam != null && param.addPowerDataAnimParam.target != null)
            {
                // The energy target is looked up through BattleManager and synced before its
                // animation, so the bars show the completed value. The gain movie plays only for
                // positive power, and a white flash follows the hit effect after the first cutTime
                // entry.
                BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(param.addPowerDataAnimParam.target);
                target?.SyncWithLogic(param.addPowerDataAnimParam.target);

                int power = param.addPowerDataAnimParam.power;
                if (param.addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
                }
                if (power > 0)
                {
                    target?.addPowerMovie();
                }

                ConfImpact conf = param.addPowerDataAnimParam.confImpact;
                MatchEffectManager.showSKillEffect(target, conf.hitEffect[0],
                    conf.delayEffect2, null, () =>
                    {
                        float delayeshow = 0;
                        if (conf.cutTime.Length != 0)
                        {
                            delayeshow = conf.cutTime[0];
                        }
                        target?.GetUI().ShowWhiteColor(delayeshow);
                    });
            }

            //293048技能需要自己的血差值
            if (param.impact325Param != null)
            {
                // These animations start in parallel and are not awaited.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.impact325Param.ExecuteAnim());
            }



            if (param.param4Buffs != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.param4Buffs.ExecuteAnim());
            }

            if (param.MBattleUnitDeadAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitDeadAnimParam.ExecuteAnim());
            }

            if (param.MinionHurtAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MinionHurtAnimParam.ExecuteAnim());
            }



            //本身的表现
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
        }
        #endregion
    }
}
