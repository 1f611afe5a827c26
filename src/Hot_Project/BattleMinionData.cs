/*
 * A summoned minion modelled as a BattleHuman and built from a HotConfMinion entry, a father whose
 * stats it inherits and a godfather under whose UI it hangs. Construction derives hp and atk from
 * config percentages, takes a pooled UI object, parents it hidden under the godfather's minion
 * group, logs the summon to the battle result log and resets the round countdown. During battle
 * SyncWithLogicMinionData overwrites hp and counters from the logic side, and AddMinionMovie
 * reveals the UI. kill removes the minion from its godfather and may clear debuffs it left there.
 * Power overrides do nothing, since maxPower stays 0.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleMinionData : BattleHuman
    {
        public HotConfMinion Config;
        /// <summary>
        /// Static registry shared by all minions and filled only through SetID; in this class
        /// entries are only added or replaced.
        /// </summary>
        static Dictionary<int, BattleMinionData> m_AllMinions = new Dictionary<int, BattleMinionData>();
        private MinionObj UI;

        private BattleHuman Father;
        private BattleHuman Godfather;
        /// <summary>
        /// Countdown of rounds; IsCanUseSkill needs it at 0 or below.
        /// </summary>
        private int remainRound;
        private System.Action OnBorn;
        public int passRound;    //通过多少回合
        public int countNum;    //计时
        public ConfImpact ConfImpact207 { get; set; }    //魔王特效,临时

        public BattleMinionData(HotConfMinion config, BattleHuman father, BattleHuman godfather)
        {
            InitBattleMinionData(config, father, godfather);
        }

        private void InitBattleMinionData(HotConfMinion config, BattleHuman father, BattleHuman godfather)
        {
            IsMinion = true;
            // The minion takes its side from the father passed in.
            IsEnemy = father.IsEnemy;
            Config = config;

            Father = father;
            Godfather = godfather;

            // init reads Inherit. The first constructor leaves Inherit at 0, so the father's stats
            // are used; the second sets Inherit before calling in.
            init();
            // The pooled object stays inactive until the first AddMinionMovie call.
            GameObject poolGo = BattlePreLoadRes.getFreeMinionItem();
            UI = MinionObj.GetByComponent(poolGo);
            UI.Init(this);

            poolGo.SetActive(false);
            poolGo.transform.localScale = Vector3.one;
            poolGo.transform.localPosition = Vector3.zero;
            // Passing false keeps the local scale and position set above relative to the new
            // parent. SetAsFirstSibling puts the minion first in the group, so later siblings draw
            // over it.
            poolGo.transform.SetParent(godfather.GetUI().GetMinionGroup(), false);
            poolGo.transform.SetAsFirstSibling();

            Log.Info($"增加傀儡; monser:{IsEnemy}, hp:{hp}, pos:{godfather.GetPosition}, confId:{godfather.GetConfSn}");
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.AddMinion,
                    Config.sn, (int)hp, IsEnemy ? 1 : 2,
                    godfather.GetConfSn, godfather.GetPosition);

            // Sets remainRound to Config.turnNum, replacing the 0 that init leaves when turnSkill
            // is not positive.
            ResetRound();

            hasPlayedDead = false;

            confSn = Config.sn;     //临时交换读取

            AddBuffToGodFather();

        }

        /// <summary>
        /// The father is mine's godfather when isMineFather is true and mine itself otherwise; t
        /// becomes the godfather. An inherit above 0 overrides the config's inherit.
        /// </summary>
        public BattleMinionData(int unitIdValue, bool isMineFather, BattleHuman mine, BattleHuman t,
            int confMinionSn , int inherit =0)
        {
            var conf = HotConfMinion.Get(confMinionSn);

            BattleHuman godfather = null;
            if (mine!=null)
            {
                godfather = isMineFather ? mine.GetGodFather() : mine;
            }

            this.unitId = unitIdValue;
            this.id = unitIdValue;
            if (inherit > 0)
            {
                this.Inherit = inherit;
            }
            else
            {
                this.Inherit = conf.inherit;
            }
            InitBattleMinionData(conf, godfather, t);
        }

        /// <summary>
        /// Copies the logic-side values and then calls ClearData on the snapshot.
        /// </summary>
        public void SyncWithLogicMinionData(BattleMinionSnapshot snapshot)
        {
            this.hp = snapshot.hp;
            this.curMaxHp = snapshot.maxHp;
            this.remainRound = snapshot.remainRound;
            this.passRound = snapshot.passRound;
            this.countNum = snapshot.countNum;
            snapshot.ClearData();
        }

        public void SetMinionSpecialType(BattleMinionSpecialType minionSpecialType)
        {
            this.MinionSpecialType = minionSpecialType;
        }

        public int Inherit { get; private set; }     // 继承类型  0默认  1-父亲继承  2-`爷爷继承 `   3-百分比继承
        public BattleMinionSpecialType MinionSpecialType { get; private set; }
        
        private void AddBuffToGodFather()
        {
            if (this.IsDemon == false)
            {
                return;
            }
            if (this.Config != null)
            {
                var godfather = Godfather;
            }
        }

        /// <summary>
        /// 是否是恶魔
        /// </summary>
        public bool IsDemon
        {
            // A demon is a minion whose config inherit is 3 or whose godfather is on the other
            // side; this reads Config.inherit, not an Inherit override passed to the constructor.
            get { return Config.inherit == 3 || Godfather.IsEnemy != this.IsEnemy; }
        }


        /// <summary>
        /// Registers this minion under id, replacing any earlier minion with the same id.
        /// </summary>
        public void SetID(int id)
        {
            m_AllMinions[id] = this;
        }
        
        public static BattleMinionData GetByID(int id)
        {
            BattleMinionData m = null;
            m_AllMinions.TryGetValue(id, out m);
            return m;
        }

        /// <summary>
        /// Counts down only for timed minions (turnNum above 0), with no floor, so isExpired also
        /// holds once the value goes negative.
        /// </summary>
        public void reduceRound()
        {
            if (Config.turnNum > 0)
            {
                remainRound--;
            }
        }

        public bool isExpired()
        {
            return remainRound <= 0;
        }

        /// <summary>
        /// Clamps to turnNum: with turnNum 3 and remainRound 5 it returns 3.
        /// </summary>
        public int GetRound()
        {
            if (remainRound > Config.turnNum) {
                return Config.turnNum;
            }
            return remainRound;
        }
        
        public void SetRound(int value)
        {
            this.remainRound = value;
        }

        public void ResetRound()
        {
            remainRound = Config.turnNum;
        }

        /// <summary>
        /// Example: data1 5 and passRound 2 return 3.
        /// </summary>
        public int GetPassRound()
        {
            return Config.data1 - passRound;
        }

        public int GetCountNum()
        {
            return countNum;
        }

        public void PlayLastMinionRemove()
        {
        }

        public void tick()
        {
            if (dead)
            {
                return;
            }
            if (UI != null)
            {
                UI.tick();
            }
        }

        public void AddMinionMovie(BattleSkillDoEffectAnimParam skillEffect)
        {
            // Only the first reveal fires OnBorn; the effect animation runs as a coroutine on the
            // battle scene view cast to UIView.
            if (UI && UI.gameObject.activeSelf == false)
            {
                UI.gameObject.SetActive(true);
                OnBorn?.Invoke();
            }
            if (skillEffect!=null)
            {
                (HotSingleton<BattleManager>.Instance.battleInfo.battleScene as UIView).StartCoroutine(skillEffect.ExecuteAnim());
            }
        }

        public override IBattleUnit GetUI()
        {
            return UI;
        }

        public override void ChangeLayer(bool isChange)
        {
        }

        /// <summary>
        /// Inherit 3 scales Father's max hp and atk; Inherit 2 uses Godfather; otherwise Father is
        /// used. Example: parent max hp 2000 and Config.hp 30 give hp 600. A unit with turnSkill
        /// above 0 casts turnSkill on a turnNum countdown; otherwise skillId is per1Turn.
        /// </summary>
        private void init()
        {
            BattleHuman realFather=Father;
            if (Inherit == 3)
            {
                this.hp = (int)(Father.getMaxHp() * Config.hp * 0.01f);
                this.atk = (int)(Father.getAtk() * Config.atk * 0.01f);
            }
            else
            {
                if (Inherit == 1)
                {
                    realFather = Father;
                }
                else if (Inherit == 2)
                {
                    realFather = Godfather;
                }
                var fHp = realFather.getMaxHp() * Config.hp * 0.01f;//继承的父亲的百分比
                this.hp = (int) fHp;
                var fAtk = realFather.getAtk() * Config.atk * 0.01f;//继承的父亲的百分比
                this.atk = (int) fAtk;
                this.def = 0;

                Log.Error("realFather: "+realFather.GetConfSn, realFather.getMaxHp().ToString(),
                    Config.hp.ToString(), hp.ToString());
            }

          
           
           

            // Max hp starts equal to the derived hp. Crit bonus and relation come from the
            // godfather, not from the inheritance parent.
            this.maxHp = hp;
            this.def = 0;

            this.CritAdd = Godfather.GetCritAdd();
            this.power = 0;
            this.maxPower = 0;

            this.relation = Godfather.relation;
            commonSkillId = Config.skillID;
            skillId = Config.per1Turn;
            remainRound = 0;
            if (Config.turnSkill > 0)
            {
                remainRound = Config.turnNum;
                skillId = Config.turnSkill;
            }
        }

        /// <summary>
        /// 判断能否释放技能
        /// </summary>
        /// <returns></returns>
        public bool IsCanUseSkill()
        {
            // True only when the minion is alive, has a skill and its countdown has reached 0 or
            // below.
            if (this.getHp() > 0 && skillId > 0 && this.isExpired())
                return true;
            return false;
        }

        /// <summary>
        /// 判断这个技能是不是每回合召唤
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public bool IsCanUseSkillEveryRound(int skillId)
        {
            // An every-round summon is a timed turnSkill whose skill config has no enemy impacts.
            if (skillId == Config.turnSkill && Config.turnSkill > 0 && Config.turnNum > 0 && ConfSkill.Get(Config.turnSkill).impactEnemy.Length == 0)
            {
                return true;
            }
            return false;
        }

        public override void AddAttackRound(int num)
        {
        }

        public override void addPower(int power)
        {
        }

        public override void addPowerMovie(
            int addPower = 0)
        {
        }

        public override void reducePower(int power)
        {
        }

        public override void reducePowerMovie(
            int reducePower)
        {
        }

        public override Transform GetTransform()
        {
            return UI?.transform;
        }

        public override void itemChoose()
        {
        }

        public override void clearItemChoose()
        {
        }

        public override void skillAttackMovie(System.Action callBack)
        {
            callBack?.Invoke();
        }

        public override void kill(CallBackContext context = null)
        {
            // Returns while hp is above 0, so the minion dies only after its hp has already
            // dropped.
            if (this.getHp() > 0)
                return;
            Godfather?.RemoveMinionWithId(id);

            PlayDeadMovie();
            // The dead check runs before dead is set, so demon debuffs are cleared only on the
            // first kill.
            if (dead == false)
            {
                ClearDemonDebuff();
            }
            dead = true;
        }

        public void ClearDemonDebuff()
        {
            if (this.IsDemon == false)
            {
                return;
            }
            // Godfather debuffs started by this minion are cleared only when the godfather has no
            // minion left with this config id; kill removes this minion first.
            if (Godfather.GetMinionCountWithId(confSn) == 0)
            {
                Godfather.ClearBuffWithStartHuman(this);
                //直接刷新buff UI
                Godfather.refreshBuffUI();
                Log.Info($"恶魔傀儡{GetConfSn}死亡,清理附带debuff , 清理目标:{Godfather.Name()}");
            }
        }

        public void PlayDeadMovie()
        {
            // PlayDeadMovie and PlayDeadMovieQuickly share hasPlayedDead, so only the first of the
            // two to run takes effect.
            if (hasPlayedDead)
            {
                return;
            }
            hasPlayedDead = true;
            if (UI != null)
            {
                UI.SetDead();
            }
        }

        public void PlayDeadMovieQuickly()
        {
            if (hasPlayedDead)
            {
                return;
            }
            hasPlayedDead = true;
            if (UI != null)
            {
                UI.DeadAnimEnd();
            }
        }

        public override void reviveMovie(int hp)
        {
        }

        public override bool isDead()
        {
            return dead;
        }

        public override List<BattleHuman> getNearTarget(bool onlyDead = true)
        {
            return new List<BattleHuman>();
        }

        public override int getRelation()
        {
            return relation;
        }

        public override int getAtk()
        {
            int atk = this.atk;
            // Example: atk 200 and rate 50 give 200 * 150 * 0.01 = 300; a rate of 0 or less leaves
            // atk unchanged.
            var rate = GetSpecialSkillAtk_Rate();
            if (rate > 0)
            {
                atk = (int) (atk * (100 + rate) * 0.01f);
            }
            return atk;
        }

        public override int getDef()
        {
            return def;
        }


        private Vector3 skillStartPoint = Vector3.zero;
        private Vector3 skillEndPoint = Vector3.zero;
        private Vector3 skillBottomPoint = Vector3.zero;

        /// <summary>
        /// Cached at the first call that has a UI, with z forced to 10; a zero vector means not
        /// computed yet. ClearOldImagePoint resets all three caches so they are read again from the
        /// transform.
        /// </summary>
        public override Vector3 getSkillStartPoint()
        {
            if (this.UI == null)
            {
                return skillStartPoint;
            }
            if (skillStartPoint.Equals(Vector3.zero))
            {
                Transform t = this.UI.transform;
                if (t != null)
                {
                    skillStartPoint = new Vector3(t.position.x, t.position.y, 10f);
                }
            }
            return skillStartPoint;
        }

        public override Vector3 getSkillEndPoint()
        {
            if (UI && skillEndPoint.Equals(Vector3.zero))
            {
                var t = this.UI.transform;
                skillEndPoint = new Vector3(t.position.x, t.position.y, 10f);
            }
            return skillEndPoint;
        }

        public override Vector3 getSkillBottomPoint()
        {
            if (UI && skillBottomPoint.Equals(Vector3.zero))
            {
                skillBottomPoint = this.UI.transform.position;
            }
            return skillBottomPoint;
        }

        public override void refreshBuffUI()
        {
        }

        public override int getSkillLevel()
        {
            // Skill level follows the father, or is 1 when there is none.
            if (Father == null)
            {
                return 1;
            }
            return Father.getSkillLevel();
        }

        public override ConfBuffUp GetTroopBuffData()
        {
            return confBuffUp;
        }

        public override ConfTroopsEvolve GetTroopEvolveData()
        {
            return confTroopsEvolve;
        }

        public override void ShowSilenceUI(bool isSilence, bool isRevive = false)
        {
        }

        /// <summary>
        /// 免疫子弹技能,召唤单位沉默的时候免疫minion
        /// </summary>
        public override void DodgeDamage()
        {
        }


        public void AttackAction(System.Action callBack)
        {
            if (UI)
            {
                UI.AttackAction(callBack);
            }
        }

        public void AttackEndAction(System.Action callBack)
        {
            if (UI)
            {
                UI.AttackEndAction(callBack);
            }
        }

        public BattleHuman GetFather()
        {
            return Father;
        }

        public override BattleHuman GetGodFather()
        {
            return Godfather;
        }

        public override int GetElementDamage(int targetRelation)
        {
            // Element and equipment damage come from the godfather, so a minion hits with its
            // owner's bonuses.
            return Godfather.GetElementDamage(targetRelation);
        }

        public override int GetEquipmentSkillDamageValue()
        {
            return Godfather.GetEquipmentSkillDamageValue();
        }

        public override int GetEquipmentAttackDamageValue()
        {
            return Godfather.GetEquipmentAttackDamageValue();
        }

        public override int GetEquipmentSkillPerId()
        {
            return 0;
        }

        public override int GetEquipmentSkillResistId()
        {
            return 0;
        }

        public override int GetEquipmentSkillTalentId()
        {
            return 0;
        }

        public override ConfImpact GetEquipmentSkillTalentImpact()
        {
            return null;
        }

        public override string GetEquipmentSkillTalentEffect()
        {
            return "";
        }

        public void ClearOldImagePoint()
        {
            skillStartPoint = Vector3.zero;
            skillBottomPoint = Vector3.zero;
            skillEndPoint = Vector3.zero;
        }

        /// <summary>
        /// 小精灵增加攻击力
        /// </summary>
        /// <returns></returns>
        public int GetSpecialSkillAtk_Rate()
        {
            var rate = 0;
            for (int i = 0; i < Godfather.GetMinionList().Count; i++)
            {
                BattleMinionData item = Godfather.GetMinionList()[i];
                if (item != this)
                {
                    if (item.Config.specialSkill != 0)
                    {
                        var ss = ConfSkill.Get(item.Config.specialSkill);
                        for (int j = 0; j < ss.impactFriend.Length; j++)
                        {
                            var impact = ConfImpact.Get(ss.impactFriend[j]);
                            if (impact.type == (int)ImpactType.ADD_MINION_ATK)
                            {
                                rate += impact.rate[0];
                            }

                            if (impact.type == (int)ImpactType.ADD_MINION_ATK_RATE)
                            {
                                rate += impact.data1;
                            }
                        }
                    }
                }
            }
            return rate;
        }
    }
}
