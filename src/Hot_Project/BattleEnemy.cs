/*
 * Represents an enemy in battle, either a configured monster or an opposing hero, and pairs the
 * combat state kept in BattleHuman with an EnemyItem view that draws HP, power, buffs and
 * animations. After the constructor, one of the two init overloads must run: it binds the view,
 * copies skill, realm and family ids from the config row, and sets max HP, resist buffs and the
 * mana stack. Hurt, power, death and revive calls update the state held in the base class and then
 * pass the visible effect to the EnemyItem. Buff icons are redrawn at most once per late update
 * through a queued listener. A weak-point feature moves a target column every few refreshes and
 * counts hits on it to stun the boss.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Hot_Project.BattleLogic;
using Hot_Project.Script.Hot_Project.Game.Common.Util;

namespace Hot_Project
{
    public class BattleEnemy : BattleHuman
    {
        /// <summary>
        /// Assigned by either init overload. Most members use it without a null check, so they need
        /// init to have run first.
        /// </summary>
        public EnemyItem enemyItem;
        /// <summary>
        /// Filled lazily by EnemyRect. Unity's overloaded bool test also treats a destroyed object
        /// as missing, so the cached value is fetched again after it has been destroyed.
        /// </summary>
        private RectTransform _enemyRect;
        public RectTransform EnemyRect
        {
            get
            {
                if (!_enemyRect)
                {
                    _enemyRect = enemyItem.rectTransform;
                }
                return _enemyRect;
            }
        }

        public List<int> positionX;
        public int positionY;
        public int x;
        public int y;
        /// <summary>
        /// Countdown used by reduceRound: when it reaches 0 it wraps back to recycleRound, and
        /// isOnRound is true while it equals 1. OldRound keeps the value given to init.
        /// </summary>
        public int round;
        public int recycleRound;
        public int OldRound;
        public Vector2 globalPoint;
        private CallBackContext refreshFinishCallBack;
        public string npcImage;
        public bool boss;
        public bool skillRound;
        public int boxAmount;
        public int MaterialAmount;
        public ConfMonster confMonster;
        public ConfHero confHero;
        
        /// <summary>
        /// Non-null only for hero-type enemies, set by the hero init overload. HeroID, GetGrade and
        /// the equipment and troop getters use it to tell a hero from a monster.
        /// </summary>
        private BattleSHero heroData;
        
        //=============================弱点===============================
        //是否有弱点
        private bool _IsHaveWeakPoint;
        //弱点位置
        private Vector3 WeakPos;
        //刷新弱点倒计时
        private int CurWeakAmount;
        /// <summary>
        /// Serves two purposes. It is the number of UpdateWeakPoint calls between weak-point moves,
        /// and it is the number of hits WeakPointAction needs before stunning. For example, after a
        /// move the counter is 3, the next two calls only count it down to 2 and then 1, and the
        /// third call moves the point again.
        /// </summary>
        private const int MaxWeakAmount = 3;
        //当前弱点位置
        public int CurWeakPointX;
        //击中弱点次数
        private int HitWeakPointAmount;
        //是否弱点击晕
        private bool _IsWeaked;

        /// <summary>
        /// Set only by the monster init, and only when the row's weekPiont is positive. Every
        /// weak-point method returns early while this is false.
        /// </summary>
        public bool IsHaveWeakPoint
        {
            get
            {
                return _IsHaveWeakPoint;
            }
        }
        //=============================弱点===============================

        public int HeroID
        {
            // Returns -1 for monsters, because heroData is null for them.
            get
            {
                if (null != heroData)
                {
                    return heroData.Dhero.id;
                }
                return -1;
            }
        }

        public BattleSHero DheroData { get { return heroData; } }

        public bool IsWeaked { get { return _IsWeaked; } }

        public void tick()
        {
            // The guard allows tick to be called before init has bound a view.
            if (enemyItem)
            {
                enemyItem.tick();
            }
        }

        /// <summary>
        /// Each stat argument uses -1 to mean "not given". A missing hp falls back to 800 for both
        /// hp and maxHp, a missing atk to 50, and a missing def to 10, while maxPower keeps its
        /// inherited value. curHp applies only when hp is also given: hp=1000 with curHp=400 gives
        /// maxHp 1000 and hp 400.
        /// </summary>
        public BattleEnemy(int unitIdValue,
                                    string npcImage,
                                    int relation,
                                    int hp = -1, 
                                    int atk = -1, 
                                    int def = -1, 
                                    int power = -1,
                                    int curHp = -1)
        {
            this.unitId = unitIdValue;
            // IsEnemy is one of the conditions HurtObserver checks before adding damage to the
            // boss totals.
            this.IsEnemy = true;
            this.IsMinion = false;
            if (hp > -1)
            {
                this.hp = hp;
                this.maxHp = hp;
                if (curHp > -1)
                {
                    this.hp = curHp;
                }
            }
            else
            {
                this.hp = 800;
                this.maxHp = 800;
            }
            this.npcImage = npcImage;
            this.relation = relation;
            if (atk > -1)
            {
                this.atk = atk;
            }
            else
            {
                this.atk = 50;
            }
            if (def > -1)
            {
                this.def = def;
            }
            else
            {
                this.def = 10;
            }
            if (power > -1)
            {
                this.maxPower = power;
            }
            // In alliance titan and world boss battles, current HP is overwritten with
            // BattleServerModel's boss HP whatever the arguments were.
            if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleType.ALLIANCE_TITAN)
            {
                this.hp = HotSingleton<BattleServerModel>.Instance.GetBossCurHp();
            }
            if(HotSingleton<BattleManager>.Instance.currentBattleType == BattleType.WORLDBOSS_BATTLE)
            {
                this.hp = HotSingleton<BattleServerModel>.Instance.GetBossCurHp();
            }
        }

        //副本怪
        public void init(EnemyItem enemyItem, List<int> positionX, int positionY, int round, int recycleRound, ConfMonster cf)
        {
            // The view is bound before round, recycleRound and confMonster are assigned here, so
            // SetEnemyData receives the config row as an argument rather than through this object.
            this.enemyItem = enemyItem;
            this.positionX = positionX;
            this.positionY = positionY;
            enemyItem.SetEnemyData(this, cf);
            this.round = round;
            this.recycleRound = recycleRound;
            this.OldRound = round;
            confMonster = cf;

            confSn = confMonster.sn;
            confStar = this.confMonster.star;
            commonSkillId = confMonster.atkSkill;
            skillId = confMonster.specialSkill;
            RealMId = confMonster.realm;
            FamilyId = confMonster.family;
            // A realm id of 0 or below leaves the active skill type and id at their existing
            // values.
            if (RealMId > 0)
            {
                ConfRealm conf = ConfRealm.Get(RealMId);
                _activeSkillType = conf.active;
                _activeSkillId = conf.activeSkill;
            }
            // Only maxHp comes from the monster row. hp is left at whatever the constructor set.
            maxHp = confMonster.hp;
            if (confMonster.defSkill > 0)
            {
                // Only these five defSkill ids show an icon on both HP bars, using the buffIcon of
                // the skill's first friendly impact. Any other positive id goes through
                // InitResistBuff instead.
                if (confMonster.defSkill == 7100 || confMonster.defSkill == 7200 || confMonster.defSkill == 7300 || confMonster.defSkill == 7400 || confMonster.defSkill == 7500)
                {
                    //boss条上显示免疫属性克制图标(不显示文本说明)
                    ConfSkill cfSkill = ConfSkill.Get(confMonster.defSkill);
                    ConfImpact cfImpact = ConfImpact.Get(cfSkill.impactFriend[0]);
                    enemyItem.hpLabel.SetElementCounterBuff(cfImpact.buffIcon);
                    enemyItem.mainBossHp.SetElementCounterBuff(cfImpact.buffIcon);
                }
                else
                {
                    InitResistBuff(confMonster.defSkill);
                }
            }
            // Shows the resist skill's name, description and icon on the main boss bar. A skill id
            // with no config row is skipped.
            if (confMonster.resistSkill > 0)
            {
                ConfSkill cfSkill = ConfSkill.Get(confMonster.resistSkill);
                if (cfSkill != null)
                {
                    ConfImpact cfImpact = ConfImpact.Get(cfSkill.impactFriend[0]);
                    enemyItem.mainBossHp.SetResistSpecialBuff(cfSkill.name, cfSkill.des, cfImpact.buffIcon);
                }
            }
            if (confMonster.weekPiont > 0)
            {
                // Both counters start at 0. Because CurWeakAmount is not above 1, the first
                // UpdateWeakPoint call moves the weak point straight away.
                _IsHaveWeakPoint = true;
                CurWeakAmount = 0;
                HitWeakPointAmount = 0;
            }
            TalentsSkillId = confMonster.talentSkill;
            TalentsSkillLv = confMonster.talentLv;
            // Must run after confMonster is assigned, because InitSkillLevel reads the monster
            // row's skillLv when heroData is null.
            InitSkillLevel();
            SetManaStack(confMonster.manaStack);
        }

        //英雄
        public void init(EnemyItem enemyItem, List<int> positionX, int positionY, int round, int recycleRound, ConfHero cf, BattleSHero hd)
        {
            // heroData is set first because InitSkillLevel, AddEquipmentData, the talent lookup
            // and AddAssistData all read it. The view gets null in place of a monster row.
            this.heroData = hd;
            this.enemyItem = enemyItem;
            this.positionX = positionX;
            this.positionY = positionY;
            enemyItem.SetEnemyData(this, null);
            this.round = round;
            this.OldRound = round;
            this.recycleRound = recycleRound;
            this.confHero = cf;
            confSn = confHero.sn;
            confStar = this.confHero.star;
            commonSkillId = confHero.atkSkill;
            skillId = confHero.specialSkill;
            RealMId = confHero.realm;
            if (RealMId > 0)
            {
                ConfRealm conf = ConfRealm.Get(RealMId);
                _activeSkillType = conf.active;
                _activeSkillId = conf.activeSkill;
            }
            FamilyId = confHero.family;
            InitSkillLevel();
            AddEquipmentData(heroData);
            // GetTalentAddition fills TalentsSkillId and TalentsSkillLv through ref and returns
            // the addition dictionary, which AddTalentsBonus then applies.
            TalentsAddDictionary = Singleton<TalentModel>.Instance.GetTalentAddition(heroData.TalentsList, ref TalentsSkillId, ref TalentsSkillLv);
            AddTalentsBonus(heroData);
            
            AddTroopBuff();
            // This check reads battleInfo.battleType, whereas the other checks in this class read
            // currentBattleType.
            if (HotSingleton<BattleManager>.Instance.battleInfo.battleType == BattleType.ALLIANCE_BATTLE)
            {
                AddAssistData(heroData);
            }
            // Sets hp only after equipment, talent, troop and assist bonuses have raised maxHp, so
            // the hero starts at full health. In alliance titan battles the HP from the
            // constructor is kept.
            if (HotSingleton<BattleManager>.Instance.currentBattleType != BattleType.ALLIANCE_TITAN)
            {
                this.hp = maxHp;
            }
            InitResistBuff(confHero.resist);
            SetManaStack(confHero.manaStack);
        }

        /// <summary>
        /// After the base reset, maxPower is replaced with manaPool from the monster row or,
        /// failing that, the hero row.
        /// </summary>
        protected override void ResetMaxPowerConf()
        {
            base.ResetMaxPowerConf();
            if (confMonster != null)
            {
                maxPower = confMonster.manaPool;
            }
            else if (confHero != null)
            {
                maxPower = confHero.manaPool;
            }
        }

        /// <summary>
        /// Heroes always report 1. A result of 3 switches several layouts in this class: the buff
        /// group on the world boss label, the attack height taken from the weak point, and the
        /// wider weak-point range.
        /// </summary>
        public int Boss()
        {
            if (confMonster != null)
            {
                return confMonster.boss;
            }
            return 1;
        }

        /// <summary>
        /// Falls back to confHero when there is no monster row, so it needs one of the init
        /// overloads to have run.
        /// </summary>
        public int Sn
        {
            get
            {
                if (confMonster != null)
                {
                    return confMonster.sn;
                }
                //如果是英雄
                return confHero.sn;     //如果是英雄  sn没有问题   npcTag没有什么用
            }
        }

        /// <summary>
        /// Heroes report a fixed 100.
        /// </summary>
        public int HitPoint()
        {
            if (confMonster != null)
            {
                return confMonster.hitPoint;
            }
            return 100;
        }

        public override IBattleUnit GetUI()
        {
            return enemyItem;
        }

        /// <summary>
        /// When Boss() is 3, attacks aim 0.3 above the weak point's Y rather than at the item's own
        /// transform.
        /// </summary>
        public float getAttackY()
        {
            if (enemyItem.enemyData.Boss() == 3) //显示在血条处 BattleEnemyShowLocation.REGION_GARRISON
            {
                return enemyItem.GetWeakPointY() + .3f;
            }
            return enemyItem.transform.position.y;
        }

        /// <summary>
        /// Stores the logical x and moves only the horizontal anchored position, keeping the
        /// current vertical one.
        /// </summary>
        public void setX(int x)
        {
            this.x = x;
            EnemyRect.anchoredPosition = new Vector2(x, EnemyRect.anchoredPosition.y);
        }

        /// <summary>
        /// Adds half the rect height to y. For example, y=100 with a sizeDelta height of 200 gives
        /// an anchored y of 200.
        /// </summary>
        public void setY(int y)
        {
            this.y = y;
            EnemyRect.anchoredPosition = new Vector2(EnemyRect.anchoredPosition.x, y + EnemyRect.sizeDelta.y / 2);
        }

        public override bool isDead()
        {
            return this.dead;
        }

        public void attackAction(Action callBack)
        {
            enemyItem.attackAction(callBack);
        }

        public void attackEndAction(Action callBack)
        {
            enemyItem.attackEndAction(callBack);
        }

        /// <summary>
        /// 掉血
        /// </summary>
        /// <param name="realDamage"></param>
        /// <param name="damage"></param>
        public System.Action commonHurtMovie(int realDamage,int damage, CommonAttackContext callback, string damageText = null, string damageSkin = null)
        {
            return () =>
            {
                //如果传入的string为空就赋值为默认伤害皮肤
                if (string.IsNullOrEmpty(damageSkin))
                {
                    damageSkin = DamageUI.commonSkin;
                }
                //播放无生命个体死亡表现
                if(damage > 0)
                {
                    PlayDeadMinion();
                }
                //传入回调CB
                if (callback != null)
                {
                    callback.doCallBack();
                }
                HotSingleton<BattleTask>.Instance.Schedule(() =>
                {
                    enemyItem.commonHurt(realDamage, damage, null, damageText, damageSkin);
                });
                //掉血
                HotSingleton<BattleTask>.Instance.Schedule(() =>
                {
                    HurtObserver(realDamage, damage, damageText, damageSkin);
                });
                //闪白和受击表现
                HotSingleton<BattleTask>.Instance.Schedule(() =>
                {
                    PlayImpact107Action();
                });
            };
        }

        /// <summary>
        /// Follows the same steps as commonHurtMovie but runs them all synchronously inside the
        /// closure and passes pos on to commonHurt.
        /// </summary>
        public System.Action commonHurtMoviePos(int realDamage, int damage, CommonAttackContext callback,Vector3 pos, string damageText = null, string damageSkin = null)
        {
            return () =>
            {
                //如果传入的string为空就赋值为默认伤害皮肤
                if (string.IsNullOrEmpty(damageSkin))
                {
                    damageSkin = DamageUI.commonSkin;
                }
                //播放无生命个体死亡表现
                if (damage > 0)
                {
                    PlayDeadMinion();
                }
                //传入回调CB
                if (callback != null)
                {
                    callback.doCallBack();
                }
                enemyItem.commonHurt(realDamage, damage, null, damageText, damageSkin ,pos);
                //掉血
                HurtObserver(realDamage, damage, damageText, damageSkin);
                //闪白和受击表现
                PlayImpact107Action();
            };
        }

        /// <summary>
        /// Adds realDamage rather than damage to the running world boss or alliance titan total,
        /// then notifies listeners. Units flagged IsObserver add nothing.
        /// </summary>
        private void HurtObserver(int realDamage, int damage, string damageText, string damageSkin)
        {
            if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleType.WORLDBOSS_BATTLE && IsEnemy && !IsObserver)
            {
                HotSingleton<BattleManager>.Instance.WorldBossTotalDamage += realDamage;
                NotificationManager.Instance.Notify("ApplicationCMD_WORLD_BOSS_TOTAL_DAMAGE");
            }
            if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleType.ALLIANCE_TITAN && IsEnemy && !IsObserver)
            {
                HotSingleton<BattleManager>.Instance.AllianceTitanTotalDamage += realDamage;
                NotificationManager.Instance.Notify("ApplicationCMD_ALLIANCE_TITAN_TOTAL_DAMAGE");
            }
        }

        /// <summary>
        /// Returns if already dead. Otherwise it waits 5 frames and checks HP again, so if HP is
        /// above 0 by then the kill is dropped. context is passed only to playDead. In the ghost
        /// branch taken when IsTriggerActiveSkill3 is set, context is not used.
        /// </summary>
        public override void kill(CallBackContext context = null)
        {
            if (dead)
            {
                return;
            }

            UnityUtil.SetFrameOut(5, delegate
            {
                if (getHp() > 0)
                {
                    return;
                }
                //清除buff
                base.kill(null);
                HotLog.Info("杀死npc，表现执行");
                hasPlayedDead = true;
                dead = true;
                // Buffs are cleared before refreshBuffUI is queued, so the next redraw resets
                // every regular buff slot.
                buffs.Clear();
                refreshBuffUI();

                //具备技能2时改变死亡做法
                if (IsTriggerActiveSkill3)
                {
                    enemyItem.DeadGhost();
                    return;
                }
                enemyItem.playDead(context);
            });
        }

        /// <summary>
        /// 直接死亡 不放动画
        /// </summary>
        public void KillQuickly()
        {
            // Unlike kill, there is no frame delay, no HP recheck, no call to base.kill and no
            // clearing of buffs.
            hasPlayedDead = true;
            dead = true;
            enemyItem.PlayDeadQuickly();
        }

        /// <summary>
        /// The view is revived with getHp() rather than the hp argument, after the silence display
        /// has been hidden with its revive flag set.
        /// </summary>
        public override void reviveMovie(int hp)
        {
            //清除沉默buff
            ShowSilenceUI(false, true);
            hasPlayedDead = false;
            GetUI().RefreshMana();
            enemyItem.revive((int)getHp());
		}

        /// <summary>
        /// True on the last step of the countdown before reduceRound wraps it.
        /// </summary>
        public bool isOnRound()
        {
            return this.round == 1;
        }

        /// <summary>
        /// A pending skillRound absorbs one call without moving the countdown. For example, with
        /// round 2 and recycleRound 3, successive calls give 1 (isOnRound becomes true), then 0,
        /// which wraps to 3.
        /// </summary>
        public void reduceRound()
        {
            if (skillRound)
            {
                skillRound = false;
                return;
            }
            this.round--;
            if (this.round == 0)
            {
                this.round = recycleRound;
            }
        }
		/// <summary>
		/// Pushes the countdown later by num steps.
		/// </summary>
		public override void AddAttackRound(int num)
		{
			this.round += num;
		}

        public void refreshRound()
        {
            // Redraws the round display and then the power bar from the current power.
            enemyItem.refreshRound();
            enemyItem.setPower(this.power);
        }

        public Vector2 getGlobalPoint()
        {
            // The rect's world position. Converting to Vector2 drops z.
            return EnemyRect.position;
        }

        public void cancelSelect()
        {
            enemyItem.cancelSelect();
        }

        public void select()
        {
            enemyItem.select();
        }

        public void SetAsLastSibling()
        {
            enemyItem.transform.SetAsLastSibling();
        }

        public void SetAsFirstSibling()
        {
            enemyItem.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Filled by initNear and filtered on each getNearTarget call.
        /// </summary>
        public List<BattleEnemy> nearTargets = new List<BattleEnemy>();

        /// <summary>
        /// A neighbour counts as dead if isDead() is true or its HP is 0. With onlyDead set, only
        /// those are returned; otherwise only living neighbours are. Order and any duplicates in
        /// nearTargets are kept.
        /// </summary>
        public override List<BattleHuman> getNearTarget(bool onlyDead = false)
        {
            List<BattleHuman> list = new List<BattleHuman>();
            for (int i = 0, count = nearTargets.Count; i < count; i++)
            {
                BattleEnemy target = nearTargets[i];
                if (target.isDead() || target.getHp() == 0)
                {
                    if (onlyDead)
                    {
                        list.Add(target);
                    }
                }
                else
                {
                    if (!onlyDead)
                    {
                        list.Add(target);
                    }
                }
            }
            return list;
        }

        public void initNear(int pos, List<BattleEnemy> es, HotConfArray array)
        {
            // Reads the int[] config field named "near" followed by this unit's position. A
            // missing or empty array leaves nearTargets unchanged.
            int[] nears = HotConfigUtil.GetFieldValue<int[]>(array, "near" + this.GetPosition.ToString());
            if (nears == null || nears.Length == 0)
            {
                return;
            }
            // For each listed position, the first enemy in es at that position is appended, and
            // positions with no enemy are skipped. For example, near3 = [2,4] with enemies at
            // positions 2 and 5 adds only the enemy at 2. The list is appended to, so calling this
            // again adds entries again.
            for (int i = 0; i < nears.Length; i++)
            {
                int at = nears[i];
                BattleEnemy enemy = null;
                for (int j = 0; j < es.Count; j++)
                {
                    if (es[j].GetPosition == at)
                    {
                        enemy = es[j];
                        break;
                    }
                }
                if (enemy != null)
                {
                    nearTargets.Add(enemy);
                }
            }
        }

        public float npcScale = 1;
        public float npcCircleScale = 1;

        public override int getRelation()
        {
            return this.relation;
        }

        public override int getAtk()
        {
            return atk;
        }

        public int GetGrade()
        {
            // Monsters report grade 0.
            if (heroData != null)
            {
                return heroData.getGrade();
            }
            //怪物暂时为0
            return 0;
        }

        public override int getDef()
        {
            return def;
        }

        /// <summary>
        /// Vector3.zero means "not computed yet". A point that really lies at zero is therefore
        /// recomputed on every call. ClearOldImagePoint resets all three cached points.
        /// </summary>
        private Vector3 skillStartPoint = Vector3.zero;
        public override Vector3 getSkillStartPoint()
        {
            // Start and end points both use the parent of the NPC image with z forced to 10. The
            // bottom point uses the image itself.
            if (skillStartPoint.Equals(Vector3.zero))
            {
                Transform npcParentTransform = enemyItem.npcImage.transform.parent;
                skillStartPoint = new Vector3(npcParentTransform.position.x,npcParentTransform.position.y, 10);
            }
            return skillStartPoint;
        }

        private Vector3 skillEndPoint = Vector3.zero;
        public override Vector3 getSkillEndPoint()
        {
            if (skillEndPoint.Equals(Vector3.zero))
            {
                Transform npcParentTransform = enemyItem.npcImage.transform.parent;
                skillEndPoint = new Vector3(npcParentTransform.position.x,npcParentTransform.position.y, 10);
            }
            return skillEndPoint;
        }

        private Vector3 skillBottomPoint = Vector3.zero;
        public override Vector3 getSkillBottomPoint()
        {
            if (skillBottomPoint.Equals(Vector3.zero))
            {
                Transform npcParentTransform = enemyItem.npcImage.transform;
                skillBottomPoint = new Vector3(npcParentTransform.position.x,npcParentTransform.position.y, 10);
            }
            return skillBottomPoint;
        }

        /// <summary>
        /// Enemies play no skill-attack animation here. The callback, if given, runs at once.
        /// </summary>
        public override void skillAttackMovie(Action callBack)
        {
            if (callBack != null)
            {
                callBack();
            }
        }

        public void AddPowerNoCheckBuff(int power)
        {
            // Calls the base implementation directly, so no override of addPower below this class
            // is reached.
            base.addPower(power);
        }

        public override void addPower(int power)
        {
            base.addPower(power);
        }

        /// <summary>
        /// The value -44444 skips only the base animation. The bar and the full-power effect are
        /// still refreshed. A maxPower of 0 shows nothing.
        /// </summary>
        public override void addPowerMovie(int addPower = 0)
        {
            if (addPower != -44444)
            {
                base.addPowerMovie(addPower);
            }
            if (this.maxPower == 0)
            {
                return;
            }
            if (BattleHumanEx.IsFullPowerMax(this))
            {
                enemyItem.fullPower();
            }
            else
            {
                enemyItem.setPower(this.power);
            }
            this.FullPowerEffect();
        }
        /// <summary>
        /// Skips the base animation entirely and runs only the display update in AddPowerM.
        /// </summary>
        public override void addPowerMovieNoBuff(int addPower = 0)
        {
            AddPowerM(addPower);
        }

        /// <summary>
        /// Shows the full state when IsFullPowerMax holds, otherwise the current power, and then
        /// applies FullPowerEffect.
        /// </summary>
        private void AddPowerM(int addPower)
        {
            if (this.maxPower == 0)
            {
                return;
            }
            if (BattleHumanEx.IsFullPowerMax(this))
            {
                enemyItem.fullPower();
            }
            else
            {
                enemyItem.setPower(this.power);
            }
            this.FullPowerEffect();
        }

        /// <summary>
        /// Keeps the full-power display while the unit is alive and still full. With ManaStack 1 it
        /// compares power against max; with ManaStack 3 it compares power3. Otherwise the effect is
        /// cleared and the bar is redrawn from power.
        /// </summary>
        public override void reducePowerMovie(int reducePower)
        {
            if (getPower() >= getMaxPower() && getHp() > 0 && ManaStack == 1 ||
                power3 >= getMaxPower() && getHp() > 0 && ManaStack == 3)
            {
                return;
            }
            enemyItem.clearPowerFullEffect();
            enemyItem.setPower(this.power);
        }

        public override void clearPower()
        {
            // Clears the logical power first, then the view.
            base.clearPower();
            enemyItem.clearPower();
        }

        public override Transform GetTransform()
        {
            return enemyItem.transform;
        }

        public override void itemChoose()
        {
            enemyItem.itemChoose();
        }

        public override void clearItemChoose()
        {
            enemyItem.clearItemChoose();
        }
        public void showZhuangjiEffect()
        {
            // Plays the effect at the cached skill bottom point.
            MatchEffectManager.showBingzhongzhuangji(getSkillBottomPoint());
        }

        /// <summary>
        /// Together these batch redraws. refreshBuffUI marks the state dirty and subscribes once,
        /// and the next LateUpdate unsubscribes and redraws once, so many refresh requests in one
        /// frame cost a single redraw.
        /// </summary>
        private bool needRefreshBuffUI = false;
        private bool hasBuffRefreshAddListener = false;

        private void DelayRefreshBuffUI()
        {
            // Unsubscribes before anything else so that each request is served by only one
            // LateUpdate call.
            if (hasBuffRefreshAddListener)
            {
                RunTimer.Instance.OnLateUpdate -= DelayRefreshBuffUI;
                hasBuffRefreshAddListener = false;
            }
            if (needRefreshBuffUI == false)
            {
                return;
            }
            needRefreshBuffUI = false;
            // Uses Unity's null test, which also covers a view that has been destroyed.
            if (enemyItem == null)
            {
                return;
            }

            // Reset to 0 and counted again in the loop, once for each shown buff that
            // IsGrayPowerShowBuff accepts. ShowSilenceUI later reads IsSiliceUI.
            SiliceUiNum = 0;
            // Boss type 3 draws its buffs in the world boss HP label's group instead of the
            // enemy's own group.
            GameObject buffNode = Boss() == 3 ? enemyItem.hpWorldBossLabel.tranBuffGroup.gameObject : enemyItem.buffGroup;
            if (this.buffs == null)
            {
                // With no buff list, every existing slot is reset.
                for (int i = 0; i < buffNode.transform.childCount; i++)
                {
                    BuffImage ui = BuffImage.GetByComponent(buffNode.transform.GetChild(i).gameObject);
                    if (ui != null)
                    {
                        ui.Reset();
                    }
                }
            }
            else
            {
                // Existing child slots are reused by index, and a new slot is cloned from the
                // battle screen's BuffImage once slotCount passes the child count. Slots left over
                // are reset at the end. For example, 5 children with 3 shown buffs fills children
                // 0 to 2 and resets 3 and 4.
                bool hasLock = false;
                int slotCount = 0;
                for (int i = 0; i < this.buffs.Count; i++)
                {
                    BattleBuff bb = this.buffs[i];
                    ConfImpact confImpact = bb.getConf();
                    string icon = bb.getIcon();
                    // Hidden impacts, buffType 4 and buffs without an icon get no slot. slotCount counts
                    // the slots used so far.
                    if (confImpact != null && !string.IsNullOrEmpty(icon) && confImpact.hide != 1 && confImpact.buffType != 4 && MatchEffectManager.screenBattle.BuffImage)
                    {
                        if (IsGrayPowerShowBuff(bb))
                        {
                            AddSiliceBuffUINum();
                        }
                        // A shown buff with buffType 108 keeps the taunt animation, which is
                        // cancelled further down when none is found.
                        if (confImpact.buffType == 108)
                        {
                            hasLock = true;
                        }
                        GameObject buffNodeGo;
                        BuffImage ui;
                        if (slotCount >= buffNode.transform.childCount)
                        {
                            buffNodeGo = UnityEngine.GameObject.Instantiate(MatchEffectManager.screenBattle.BuffImage.gameObject, buffNode.transform, false);
                            ui = BuffImage.GetByComponent(buffNodeGo);
                        }
                        else
                        {
                            buffNodeGo = buffNode.transform.GetChild(slotCount).gameObject;
                            ui = BuffImage.GetByComponent(buffNodeGo);
                            if (ui == null)
                            {
                                HotLog.Error("对象{0}身上没有挂载BuffImage组件", buffNodeGo.name);
                            }
                        }
                        if (buffNodeGo != null)
                        {
                            slotCount++;
                            ui.LoadSprite(icon);
                            ui.SetNumText(bb);
                            var img = ui.Image_BuffImage;
                            img.SetNativeSize();
                            img.raycastTarget = false;
                            buffNodeGo.transform.SetParent(buffNode.transform, false);
                            //新增buff 置灰显
                            if (AddbuffId == confImpact.sn)
                            {
                                this.AddbuffId = 0;
                                ShaderManager.SetEffect(img.transform, ShaderType.GrayWhite);
                                float colorNum = 1;
                                img.DOColor(Color.white, 0.5f).OnUpdate(() =>
                                {
                                    if (colorNum < 0)
                                    {
                                        colorNum = 0;
                                    }
                                    if (img && img.material)
                                    {
                                        img.material.SetFloat("_FillPhase", colorNum);
                                    }
                                    colorNum = colorNum - 0.034f;                                 
                                }).OnComplete(delegate
                                {
                                    if (img && img.material)
                                    {
                                        img.material.SetFloat("_FillPhase", 0);                                      
                                    }
                                }).Play();

                            }
                            UGUIHelper.SetGameActive(buffNodeGo, true);
                        }
                    }
                }
                //添加伤害血量上限Buff
                List<BattleBuff> attackMaxHpBuff = new List<BattleBuff>();
                BattleBuff attackBuff = GetResistBuff(288);
                attackMaxHpBuff.Add(attackBuff);
                BattleBuff attackPowerBuff = GetResistBuff(303);
                attackMaxHpBuff.Add(attackPowerBuff);
                BattleBuff debuffBuff = GetResistBuff(344);
                attackMaxHpBuff.Add(debuffBuff);
                //秒杀debuff
                BattleBuff killBuff = GetResistBuff(518);
                attackMaxHpBuff.Add(killBuff);
                for (int i = 0; i < attackMaxHpBuff.Count; i++)
                {
                    BattleBuff bb = attackMaxHpBuff[i];
                    if (null != bb && hp > 0)
                    {
                        ConfImpact confImpact = bb.getConf();
                        string icon = bb.getIcon();
                        if (confImpact != null && !string.IsNullOrEmpty(icon) && MatchEffectManager.screenBattle.BuffImage != null)
                        {
                            GameObject buffNodeGo;
                            BuffImage ui;
                            if (slotCount >= buffNode.transform.childCount)
                            {
                                buffNodeGo = UnityEngine.GameObject.Instantiate(MatchEffectManager.screenBattle.BuffImage.gameObject, buffNode.transform, false);
                                ui = BuffImage.GetByComponent(buffNodeGo);
                            }
                            else
                            {
                                buffNodeGo = buffNode.transform.GetChild(slotCount).gameObject;
                                ui = BuffImage.GetByComponent(buffNodeGo);
                                if (ui == null)
                                {
                                    HotLog.Error("对象{0}身上没有挂载BuffImage组件", buffNodeGo.name);
                                }
                            }
                            if (buffNodeGo != null)
                            {
                                slotCount++;
                                ui.LoadSprite(icon);
                                ui.SetNumText(bb);
                                var img = ui.Image_BuffImage;
                                img.SetNativeSize();
                                img.raycastTarget = false;
                                buffNodeGo.transform.SetParent(buffNode.transform, false);
                                UGUIHelper.SetGameActive(buffNodeGo, true);
                            }
                        }
                    }
                }
                //移除成
                if (slotCount < buffNode.transform.childCount)
                {
                    for (int i = slotCount; i < buffNode.transform.childCount; i++)
                    {
                        BuffImage ui = BuffImage.GetByComponent(buffNode.transform.GetChild(i).gameObject);
                        if (ui != null)
                        {
                            ui.Reset();
                        }
                    }
                }
                //去除锁标记
                if (!hasLock)
                {
                    CancelTauntAnim();
                }
                ShowSilenceUI(IsSiliceUI);
                bool isFullPowerMax = BattleHumanEx.IsFullPowerMax(this);
                // Only the full-power effect is hidden. The power value itself is unchanged, so
                // the effect comes back on a later redraw once these states end.
                if (silence || sleep || dizziness)
                {
                    //强制将怪物的怪物能量状态清掉，防止怪物在眩晕等状态下还是能量满的状态
                    if (isFullPowerMax)
                    {
                        enemyItem.clearPowerFullEffect();
                    }
                }
                else
                {
                    if (isFullPowerMax)
                    {
                        enemyItem.setPowerFullEffect();
                    }
                }
            }
        }

        /// <summary>
        /// Defers the redraw to the next LateUpdate, and subscribes at most once however many times
        /// it is called.
        /// </summary>
        public override void refreshBuffUI()
        {
            needRefreshBuffUI = true;
            if (hasBuffRefreshAddListener == false)
            {
                RunTimer.Instance.OnLateUpdate += DelayRefreshBuffUI;
                hasBuffRefreshAddListener = true;
            }
        }

        /// <summary>
        /// Heroes always take their level from hero data. Monsters take the row's skillLv only when
        /// SkillLevel is still 0, so a level set earlier is kept.
        /// </summary>
        private void InitSkillLevel()
        {
            //英雄 技能等级取英雄数据
            if (heroData != null)
            {
                SkillLevel = heroData.Dhero.skillLevel;
            }
            //怪物技能等级取怪物表数据
            else
            {
                if (SkillLevel == 0)
                {
                    SkillLevel = confMonster.skillLv;
                }
            }
        }

        public bool IsAddEquipmentSkillLevel()
        {
            // True only for a hero with equipment whose SpecialSkillAddLevel is positive.
            if (null != heroData && heroData.IsHaveEquipment() && heroData.equipmentSData.SpecialSkillAddLevel > 0)
            {
                return true;
            }
            return false;
        }

        public EquipmentSData GetEquipmentSData()
        {
            // Reads heroData without a null check, so it is meant only for hero-type enemies. The
            // same applies to GetTroopData and GetTroopLevel.
            if (heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData;
            }
            return null;
        }
        /// <summary>
        /// 获取兵种数据
        /// </summary>
        public ConfTroops GetTroopData()
        {
            return heroData.ConfTroopData;
        }
        /// <summary>
        /// 获取兵种等级
        /// </summary>
        public int GetTroopLevel()
        {
            return heroData.getTroopLevel();
        }

        /// <summary>
        /// Enemies make no layer change.
        /// </summary>
        public override void ChangeLayer(bool isChange)
        {
        }

        public void ShowSkillName(string skillName)
        {
            enemyItem.ShowSkillName(skillName);
        }
        /// <summary>
        /// Monsters always return null. For heroes, the first value taken from hero data is cached
        /// in confBuffUp and returned from then on. GetTroopEvolveData caches confTroopsEvolve the
        /// same way.
        /// </summary>
        public override ConfBuffUp GetTroopBuffData()
        {
            //怪物 则不走此逻辑
            if (confMonster != null) { return null; }
            if (confBuffUp == null)
            {
                confBuffUp = heroData.GetTroopBuffUp();
            }
            return confBuffUp;
        }
        public override ConfTroopsEvolve GetTroopEvolveData()
        {
            //怪物 则不走此逻辑
            if (confMonster != null) { return null; }
            if (confTroopsEvolve == null)
            {
                confTroopsEvolve = heroData.GetTroopEvolve();
            }
            return confTroopsEvolve;
        }
        /// <summary>
        /// 显示沉默
        /// </summary>
        public override void ShowSilenceUI(bool isSilence, bool isRevive = false)
        {
            enemyItem.ShowSilenceUI(isSilence, isRevive);
        }

        /// <summary>
        /// Sets the weak column directly without touching the countdown or the hit count. The
        /// marker is placed at the X of grid item (newX, 0), and WeakPos is raised 0.8 above the
        /// view's weak point.
        /// </summary>
        public void SyncWeakPointWithLogic(int newX)
        {
            if (!IsHaveWeakPoint)
                return;
            CurWeakPointX = newX;
            MatchItem matchItem = HotSingleton<SysModel>.Instance.getItem(CurWeakPointX, 0);
            enemyItem.UpdateWeakPoint(matchItem.transform.position.x);
            WeakPos = enemyItem.GetWeakPointPos() + new Vector3(0f, 0.8f, 0f);
        }
        //==========================================
        public void WeakPointActionAnim()
        {
            // Same display as the stun branch of WeakPointAction, but without the HP, weak-point
            // or hit-count checks.
            enemyItem.SetBossCenterText(LanguageManager.Instance.GetLanguageText("titan_battle_weak_desc_002", new object[0]));
            enemyItem.WeakAnim(true);
            enemyItem.SetYujingState(false);
            _IsWeaked = true;
            HotLog.Info("boss击晕; hitWeakPointAmount: " + HitWeakPointAmount);
        }

        /// <summary>
        /// Undoes the stun display unconditionally. HitWeakPointAmount is left unchanged.
        /// </summary>
        public void WeakPointAttackEndAnim()
        {
            enemyItem.SetBossCenterText("");
            enemyItem.WeakAnim(false);
            enemyItem.SetYujingState(true);
            _IsWeaked = false;
            HotLog.Info("boss眩晕恢复; hitWeakPointAmount: " + HitWeakPointAmount);
        }
        //==========================================
        /// <summary>
        /// 刷新弱点刷新
        /// </summary>
        public void UpdateWeakPoint()
        {
            //死亡 则不刷新
            if (this.getHp() <= 0)
            {
                return;
            }

            if (!IsHaveWeakPoint)
                return;
            // Counts down while above 1. Only when it reaches 1 (or on the first call at 0) does
            // the weak point move and the countdown restart at MaxWeakAmount.
            if(CurWeakAmount > 1)
            {
                CurWeakAmount -= 1;
                return;
            }

            CurWeakAmount = MaxWeakAmount;
            // Normally draws the column from RandomBattle with bounds 1 and 6. Boss type 3 uses
            // bounds 0 and 7.
            int heroTeamLength = 1, monterTeamLength = 6;
            if (Boss() == 3)
            {
                heroTeamLength = 0;
                monterTeamLength = 7;
            }
            int newWeakPoint = RandomBattle.GetRandomValue(heroTeamLength, monterTeamLength);
            // Draws again until the result differs from the current column, so every refresh
            // really moves the point. Before the first move the current column is 0.
            while (newWeakPoint == CurWeakPointX)
            {
                newWeakPoint = RandomBattle.GetRandomValue(heroTeamLength, monterTeamLength);
            }
            HotLog.Info("刷新怪物弱点;" + CurWeakAmount + "=>" + newWeakPoint);
            CurWeakPointX = newWeakPoint;
            MatchItem matchItem = HotSingleton<SysModel>.Instance.getItem(CurWeakPointX, 0);
            enemyItem.UpdateWeakPoint(matchItem.transform.position.x);
            WeakPos = enemyItem.GetWeakPointPos() + new Vector3(0f, 0.8f, 0f);
        }

        /// <summary>
        /// 攻击弱点增加击中弱点的积累
        /// </summary>
        public int AddHitWeakPoint(int hitX)
        {
            //死亡 则不刷新
            if (this.getHp() <= 0)
            {
                return 1;
            }

            if (!IsHaveWeakPoint)
                return 1;
            // Returns 2 and adds one to the hit count when hitX matches the weak column. It
            // returns 1 otherwise, and also when the unit is dead or has no weak point. For
            // example, with the weak column at 4, hitX 4 returns 2 and the count goes from 0 to 1.
            int hitWeakPoint = 1;
            if (hitX == CurWeakPointX)
            {
                HitWeakPointAmount += 1;
                HotLog.Info("弱点攻击; hitX:" + hitX + ", curWeakPointX:" + CurWeakPointX);
                //boss显示击晕
                hitWeakPoint = 2;
            }

            return hitWeakPoint;
            
        }
		//避免在出手过程中boss突然被击晕，
		public int IsHitWeakPoint(int hitX)
		{
            //死亡 则不刷新
            if (this.getHp() <= 0)
            {
                return 1;
            }
            
            if (!IsHaveWeakPoint)
				return 1;
			// Gives the same result as AddHitWeakPoint but leaves HitWeakPointAmount unchanged, so
			// it can be queried during an attack without moving the boss toward a stun.
			int hitWeakPoint = 1;
			if (hitX == CurWeakPointX)
			{
				hitWeakPoint = 2;
			}

			return hitWeakPoint;
		}
        /// <summary>
        /// boss位置显示击晕
        /// </summary>
        public void WeakPointAction()
        {
            //死亡 则不刷新
            if (this.getHp() <= 0)
            {
                return;
            }

            if (!IsHaveWeakPoint)
                return;
            // Stuns once at least MaxWeakAmount hits have built up and the boss is not already
            // stunned. For example, three matching AddHitWeakPoint calls give a count of 3 and
            // trigger the stun.
            if (HitWeakPointAmount >= MaxWeakAmount && !_IsWeaked)
            {
                enemyItem.SetBossCenterText(LanguageManager.Instance.GetLanguageText("titan_battle_weak_desc_002", new object[0]));
                enemyItem.WeakAnim(true);
                enemyItem.SetYujingState(false);
                _IsWeaked = true;
                HotLog.Info("boss击晕; hitWeakPointAmount: " + HitWeakPointAmount);
            }
        }
        /// <summary>
        /// boss位置击晕结束后，等攻击结束后的恢复
        /// </summary>
        public void WeakPointAttackEnd()
        {
            //死亡 则不刷新
            if (this.getHp() <= 0)
            {
                return;
            }

            if (!IsHaveWeakPoint)
                return;
            //表现过击昏
            if (HitWeakPointAmount < MaxWeakAmount)
            {
                enemyItem.SetBossCenterText("");
                enemyItem.WeakAnim(false);
                enemyItem.SetYujingState(true);
                _IsWeaked = false;
                HotLog.Info("boss眩晕恢复; hitWeakPointAmount: " + HitWeakPointAmount);
            }
            HitWeakPointAmount = 0;
        }

        public void UpdateFamilyIconText()
        {
            if(null == enemyItem || this.getHp() <= 0)
            {
                return;
            }
            // Only family 14 shows a percentage. It is taken from resist buff 449 as attacked
            // count over the impact's data1, truncated and capped at 100. For example, 2 of 3
            // gives "66%" and 5 of 3 gives "100%". A data1 of 0 returns before dividing.
            if(FamilyId == 14)//战士类型专属刷新
            {
                //=============战士类型 CurSelfHurtValue/AddHurtStack
                BattleBuff familyBuff = GetResistBuff(449);
                if (null == familyBuff) { return; }
                ConfImpact confImpact = familyBuff.getConf();
                if (null == confImpact) { return; }
                int maxAddNum = confImpact.data1;
                if(maxAddNum == 0) { return; }
                int iconNum = (int)(100f * familyBuff.GetAttackedNum() / maxAddNum);
                if (iconNum > 100) { iconNum = 100; }
                string percentText = String.Format("{0}%", iconNum);
                enemyItem.SetFamilyIconText(percentText);
                //=============战士类型
            }
        }

        /// <summary>
        /// The position last set by UpdateWeakPoint or SyncWeakPointWithLogic, or Vector3.zero
        /// before either has run.
        /// </summary>
        public Vector3 GetBossWeakPos()
        {
            return WeakPos;
        }

        public override void DodgeDamage()
        {
            enemyItem.DodgeDamage();
        }

        public override void DisposeSelf()
        {
            // Frees the view's resources, unloads the assets listed in _needUnload, and drops the
            // list.
            enemyItem.DestroyResource();
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        public override void DeadGhost()
        {
            // Each ghost transition updates the base state first and then the view.
            base.DeadGhost();
            enemyItem.DeadGhost();
        }

        public override void SkillGhost()
        {
            base.SkillGhost();
            enemyItem.SkillGhost();
        }

        protected override void GhostToNormal()
        {
            base.GhostToNormal();
            enemyItem.GhostToNormal();
        }
        public override void SetMinionGroup(bool bb)
        {
            enemyItem.SetMinionGroup(bb);
        }
        public override int GetElementDamage(int targetRelation)
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                // Indexed by relation minus 1, so relation 1 reads element 0. Monsters and heroes
                // without equipment return 0.
                return heroData.equipmentSData.ElementalDamage[targetRelation - 1];
            }
            return 0;
        }
        public override int GetEquipmentSkillDamageValue()
        {
            // Like the other equipment getters below, it falls back to a neutral value (0, null or
            // empty text) when there is no hero equipment.
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillDamageValue;
            }
            return 0;
        }
        public override int GetEquipmentAttackDamageValue()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.AttackDamageValue;
            }
            return 0;
        }
        public override int GetEquipmentSkillPerId()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillPer;
            }
            return 0;
        }
        public override int GetEquipmentSkillResistId()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillResisit;
            }
            return 0;
        }
        public override int GetEquipmentSkillTalentId()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillTalent;
            }
            return 0;
        }
        public override ConfImpact GetEquipmentSkillTalentImpact()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillConfImpact;
            }
            return null;
        }
        public override string GetEquipmentSkillTalentEffect()
        {
            if (heroData != null && heroData.IsHaveEquipment())
            {
                return heroData.equipmentSData.SkillTalentEffect;
            }
            return "";
        }
        public void ClearOldImagePoint()
        {
            // Zeroing the cached points makes the next getter call recompute each one from the
            // current image transform.
            skillStartPoint = Vector3.zero;
            skillBottomPoint = Vector3.zero;
            skillEndPoint = Vector3.zero;
        }
        public override void ShowTauntAnim()
        {
            enemyItem.AddTauntMovie();
        }
        public override void CancelTauntAnim()
        {
            enemyItem.RemoveTauntMovie();
        }

        /// <summary>
        /// 添加观察者
        /// </summary>
        /// <param name="difficulties"></param>
        public void AddObserver(HotConfTitanDifficulties difficulties, int posX, int battleObserverId)
        {
            //基础高度
            float baseHight = enemyItem.GetWeakPointY();
            // Holds at most 7 observers. When full, the new observer takes the first entry's gridX
            // and is passed to that entry's BeReplace instead of being added to the list.
            // Otherwise posX is used, or 0 when it is negative. The birth effect plays in both
            // cases.
            if (ObserverDataList.Count >= 7)
            {
                BattleObserverData oldData = ObserverDataList[0];
                BattleObserverData newData = new BattleObserverData(battleObserverId, difficulties, this, oldData.gridX, baseHight);
                oldData.BeReplace(newData);
            }
            else
            {
                int tempPosX = 0;
                if (posX > -1)
                {
                    tempPosX = posX;
                }
                BattleObserverData observerData = new BattleObserverData(battleObserverId, difficulties, this, tempPosX, baseHight);
                ObserverDataList.Add(observerData);
            }
            ShowObserverBornEffect();
        }

        /// <summary>
        /// 获取一个空位的网格坐标
        /// </summary>
        /// <returns></returns>
        private int GetFreeWatcherGridX()
        {
            // freeTile refers to the same list as fullTile. Occupied columns are removed, the rest
            // are shuffled with the battle RNG, and the first is taken. For example, observers at
            // 0 and 2 leave a random pick among 1, 3, 4, 5 and 6, and 0 is returned when every
            // column is taken.
            List<int> fullTile = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
            List<int> freeTile = fullTile;

            for(int i = 0; i < ObserverDataList.Count; i++)
            {
                BattleObserverData battleObserver = ObserverDataList[i];
                freeTile.Remove(battleObserver.gridX);
            }

            //乱序
            List<int> freeTileRandomList = HotMathUtil.RandomizeByRandomBattle(freeTile);

            if (freeTileRandomList.Count > 0)
            {
                return freeTileRandomList[0];
            }
            return 0;
        }

        /// <summary>
        /// 观察者出生表现
        /// </summary>
        public void ShowObserverBornEffect()
        {
            // A parsed value of 0 falls back to a 500 flash duration.
            int hitTime = GameUtility.ParseInt("MYTH_TITAN_APPEAR");
            if (hitTime == 0)
            {
                hitTime = 500;
            }
            enemyItem.ShowWhiteColor(hitTime);
            MatchEffectManager.ShowObserverBornEffect("effect_impact_mythic_titan", enemyItem.transform.position);
        }

        public override void AddAtkNum(int confSkillSn)
        {
            // Only the unit's own special skill, from whichever config row is set, is counted.
            if (confMonster != null && confMonster.specialSkill == confSkillSn)
            {
                base.AddAtkNum(confSkillSn);
            }
            else if (confHero != null && confHero.specialSkill == confSkillSn)
            {
                base.AddAtkNum(confSkillSn);
            }
        }
    }
}
