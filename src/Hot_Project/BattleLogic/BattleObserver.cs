/*
 * Models an observer unit tied to a host unit and shown on one grid column: it takes hp from its
 * difficulty config and relation from the host, with zero attack, defence and power. Each Hurt
 * runs the base damage path, checks for death at once, and fills the hurt animation. The first
 * death records the observer's id on the host and drains host power by the config's manaDeduction
 * percent, capped at the host's current power.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleObserver : AbstractBattleUnit
    {
        //初始化数据
		public HotConfTitanDifficulties Config;
        public int GridX;
        public int ReducePowerRemain;
        public int Relation ;//阵营
        private AbstractBattleUnit _father;

		public override BattleUnitClassType BattleUnitClassType {
			get {
				return BattleUnitClassType.Observer;
			}
		}

		/// <summary>
		/// Init reads Config and the host, so both are assigned before it runs; atkInitValue is
		/// therefore 0.
		/// </summary>
		public BattleObserver(HotConfTitanDifficulties config, AbstractBattleUnit father, int gridX,BattleLogicModel model)
        {
            id = IDGenerator.GenerateID();
            this.model = model;
            observer = true;
            Config = config;
            _father = father;
            GridX = gridX;
            Init();

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("增加观察者; monser:{0}, hp:{1}, pos:{2}, confId:{3}, gridX:{4}", enemy, Hp, father.getPosition(), father.getConfId(), gridX);
            }

            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(25, new int[] { config.sn, Hp, enemy ? 1 : 2, father.getConfId(), father.getPosition() }));
            }
            atkInitValue = atk;
        }

        public void CommonHurt(int damage, out int playDamage, out int playAnimDamage)
        {
            IsNormalAttcked = true;
            HurtParam hp = new HurtParam
            {
                damage = damage,
                realDamage = 0,
                playAnimDamage = 0
            };
            Hurt(hp);
            playDamage = hp.realDamage;
            playAnimDamage = hp.playAnimDamage;
        }
        
        /// <summary>
        /// Death is checked right after base damage, so isDead in the animation reflects this hit.
        /// </summary>
        public override void Hurt(HurtParam hurtParam)
        {
            base.Hurt(hurtParam);

            BattleUnitDead();


            //伤害显示
            //播放表现数据
            MBattleUnitHurtAnimParam.isObserver = true;
            MBattleUnitHurtAnimParam.skillHurt = new AnimParam4ShowSkillHurt
            {
                target = BattleObserverSnapshot.Allocate(this),
                damage = hurtParam.damage,
                realDamage = hurtParam.realDamage,
                isDead = Hp <= 0,
            }; 
        }
       

        public override void BattleUnitDead(bool realDead = true)
        {
            MBattleUnitDeadAnimParam = null;
            if (Hp > 0)
            {
                return;
            }


            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("观察者死亡表现; monser:{0}, hp:{1}, maxHp:{2}, godFatherPos:{3}, godFatherSn:{4}", 
                    enemy, Hp, maxHp, GridX, _father.getConfId());
            }

			// Records each observer's death on the host and drains its power only once.
			if (!isDead()) {
				_father.deadObserverRecordList.Add (id);
				ReducePowerRemain = GetReducePower();
				_father.reducePower(ReducePowerRemain);
			}

            setDead(true);
        }

        /// <summary>
        /// For example, host max power 100, manaDeduction 30 and current power 20 give min(30, 20)
        /// = 20; the float product is truncated toward zero.
        /// </summary>
        private int GetReducePower()
        {
            return Math.Min((int)(_father.getMaxPower() * (Config.manaDeduction / 100f)), _father.getPower());
        }

        /// <summary>
        /// Called on the oldest observer: it removes the host list's first entry and appends the
        /// replacement, so the list size is unchanged and the newcomer is last.
        /// </summary>
        public void BeReplace(BattleObserver battleObserverData)
        {
            List<BattleObserver> list = _father.getObserverList();
            list.RemoveAt(0);
            list.Add(battleObserverData);
        }

        private void Init()
        {
            Hp = Config.watcherHP;
            atk = 0;
            def = 0;
            maxHp = Hp;
            Power = 0;
            maxPower = 0;
            Relation = _father.getRelation();
        }

		public override AbstractBattleUnit getGodFather(){
			return _father;
		}

		public override AbstractBattleUnit getFather(){
			return _father;
		}

		public override int getRelation(){
			return this.Relation;
		}
		public override void setPower(int powerValue){
			Power = powerValue;
		}
		public int getSkillLevel() {
			if (_father == null) {
				return 1;
			}
			return _father.getSkillLevel ();
		}
		public override int getLevel(){
			return 0;
		}

		public override int getConfId(){
			return Config.sn;
		}

		/// <summary>
		/// Observers have no neighbours, so both getNearTarget overloads return a new empty list.
		/// </summary>
		public List<T> getNearTarget<T>(bool onlyDead) where T:AbstractBattleUnit {
			List<T> list = new List<T> ();
			return list;
		}

        public override void addPowerNoCheckBuff(int powerValue)
        {

        }

        public override int getPosition(){
			return GridX;
		}

		public override bool isMonster(){
			return enemy;
		}

		public override void addAttackRound(int num){
		}

		public int getEquipmentSkillPerId(){
			return 0;
		}

		public int getEquipmentSkillResistId(){
			return 0;
		}

		public int getEquipmentSkillTalentId(){
			return 0;
		}

		public ConfImpact getEquipmentSkillTalentImpact(){
			return null;
		}

		public override void resetMaxPowerConf(){
		}

        public override List<AbstractBattleUnit> getNearTarget(bool onlyDead)
        {
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            return list;
        }

        public override void setPosition(int index)
        {

        }

        /// <summary>
        /// Side follows the host unit.
        /// </summary>
        public override bool isEnemy() {
			return this._father.isEnemy ();
        }
    }
}
