/*
 * An observer unit summoned beside an enemy, its Father, with hp from config watcherHP and no
 * attack, defence or power of its own. The constructor instantiates the ObserverObj prefab into
 * the battle scene's observer group at gridX, places it just below posY and logs the summon to the
 * battle result log. SyncWithLogicObserverData overwrites hp and the power drain from the logic
 * side. kill drains part of Father's power, plays the death, and 30 frames later asks Father to
 * remove dead observers.
 */
using System;
using Hot_Project.BattleLogic;
using UnityEngine;
namespace Hot_Project
{
    public class BattleObserverData : BattleHuman
    {
        private ObserverObj UI;          //ui逻辑
        private BattleEnemy Father;      //父亲index
        public HotConfTitanDifficulties Config;
        /// <summary>
        /// Power taken from Father on death; PlayDeadMovie shows the power-off popup only when it
        /// is above 0.
        /// </summary>
        private int reducePowerRemain;   //剩余减能量值
        private int lastHurtDamage;

        public bool IsBeDispersed = false;
        public int gridX = -1;

        public BattleObserverData(int unitIdValue,
            HotConfTitanDifficulties config, BattleEnemy father, int gridX, float posY)
        {
            HotLog.Info("#T# 创建世界boss的小弟,位置:" + gridX);
            this.unitId = unitIdValue;
            this.id = unitIdValue;
            IsObserver = true;
            IsEnemy = father.IsEnemy;
            Config = config;
            Father = father;
            this.gridX = gridX;

            // The column index also serves as the unit's position.
            this.position = gridX;
            init();

            GameObject go = GameObject.Instantiate(ReplaceAssetManager.LoadGameUiPrefab("Battle/ObserverObj"),
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.ObserverItemGroup[gridX], false);
            UI = ObserverObj.GetByComponent(go);
            UI.Init(this);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Keeps the x from the group slot, sets the world y 0.2 below posY and sets z to 0.
            go.transform.position =
                new Vector3(go.transform.position.x, posY - 0.2f, 0f);

            Log.Info($"增加观察者; monser:{IsEnemy}, hp:{hp}, pos:{father.GetPosition}, confId:{father.GetConfSn}");
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.Add_Observer, Config.sn, (int)hp, IsEnemy ? 1 : 2,
                father.GetConfSn, father.GetPosition);
            hasPlayedDead = false;

            confSn = Config.sn;     //临时交换读取
        }

        public void SyncWithLogicObserverData(BattleObserverSnapshot snapshot)
        {
            this.hp = snapshot.hp;
            this.reducePowerRemain = snapshot.reducePowerRemain;
            snapshot.ClearData();
        }

        /// <summary>
        /// Returns a deferred action, so nothing happens until it is invoked. hp is checked at that
        /// moment, so a death shown with the hurt text depends on hp already being updated.
        /// </summary>
        public Action commonHurtMovie(int realDamage, int damage, CommonAttackContext callback, string damageText = null, string damageSkin = null)
        {
            Action result = () =>
            {
                if (string.IsNullOrEmpty(damageSkin))
                {
                    damageSkin = DamageUI.commonSkin;
                }
                if (callback != null)
                {
                    callback.doCallBack();
                }
                if (UI)
                {
                    UI.commonHurt(realDamage, damage, null, damageText, damageSkin);
                }
                if (this.hp <= 0)
                {
                    PlayDeadMovie();
                }
            };
            return result;
        }

        /// <summary>
        /// 每帧引擎心跳
        /// </summary>
        public void tick()
        {
            if (dead)
            {
                return;
            }
            if (UI)
            {
                UI.tick();
            }
        }

        public void AddMinionMovie()
        {
            if (UI)
            {
                UI.gameObject.SetActive(true);
            }
        }

        public override IBattleUnit GetUI()
        {
            return UI;
        }

        public override void ChangeLayer(bool isChange)
        {
        }

        private void init()
        {
            this.hp = this.Config.watcherHP;
            this.atk = 0;
            this.def = 0;
            this.maxHp = hp;
            this.power = 0;
            this.maxPower = 0;
            this.relation = Father.relation;
        }

        public override void AddAttackRound(int num)
        { }

        public override void addPower(int power)
        { }
        public override void addPowerMovie(int addPower = 0)
        { }
        public override void reducePower(int power)
        { }
        public override void reducePowerMovie(int reducePower)
        { }
        public override Transform GetTransform()
        {
            return this.UI.transform;
        }

        public override void itemChoose()
        { }
        public override void clearItemChoose()
        { }

        public override void kill(CallBackContext context = null)
        {
            Log.Info($"观察者死亡表现; monser:{IsEnemy}, hp:{hp}, maxHp:{maxHp}, godFatherPos:{gridX}, godFatherSn:{Father.GetConfSn}");
            // The drain is computed before PlayDeadMovie, which reads it to decide whether to show
            // the power-off popup.
            reducePowerRemain = GetReducePower();
            Father.reducePower(this.reducePowerRemain);
            dead = true;
            PlayDeadMovie();
            // Father removes dead observers only after 30 frames, which leaves time for the death
            // animation.
            UnityUtil.SetFrameOut(30, () =>
            {
                Father.RemoveAllDeadObserver();
            });
        }

        private int GetReducePower()
        {
            // Example: Father max 1000 and manaDeduction 25 give 250; if Father holds only 100,
            // the drain is 100.
            return Mathf.Min((int)(Father.getMaxPower() * (Config.manaDeduction / 100.0f)), Father.getPower());
        }

        /// <summary>
        /// 如果还有其他的观察者则合并进去
        /// </summary>
        /// <param name="battleObserverData"></param>
        public void BeReplace(BattleObserverData battleObserverData)
        {
            // Only slot 0 of Father's observer list is replaced; this observer's UI jumps to the
            // end of its death animation.
            Father.ObserverDataList[0] = battleObserverData;
            if (UI)
            {
                UI.DeadAnimEnd();
            }
        }

        public void PlayDeadMovie()
        {
            // The hasPlayedDead guard makes the Father power movie, the popup and the effect run
            // once per observer.
            if (hasPlayedDead)
            {
                return;
            }
            hasPlayedDead = true;
            Father.reducePowerMovie(0);
            if (reducePowerRemain > 0)
            {
                HotSingleton<ObserverDamageUI>.Instance.ShowPowerOff(Father);
            }
            Father.ShowObserverBornEffect();
            if (UI)
            {
                UI.SetDead();
            }
        }

        public override void reviveMovie(int hp)
        { }
        public override bool isDead()
        {
            return dead;
        }

        public override System.Collections.Generic.List<BattleHuman> getNearTarget(bool onlyDead = true)
        {
            return new System.Collections.Generic.List<BattleHuman>();
        }

        public override int getRelation()
        {
            return this.relation;
        }

        public override int getAtk()
        {
            return this.atk;
        }

        public override int getDef()
        {
            return this.def;
        }

        public override Vector3 getSkillStartPoint()
        {
            // Read straight from the transform on each call, with no cache.
            return UI.transform.position;
        }

        public override Vector3 getSkillEndPoint()
        {
            return UI.transform.position;
        }

        public override Vector3 getSkillBottomPoint()
        {
            return UI.transform.position;
        }

        public override void refreshBuffUI()
        { }

        public override int getSkillLevel()
        {
            if (this.Father == null)
            {
                return 1;
            }
            return Father.getSkillLevel();
        }

        public override ConfBuffUp GetTroopBuffData()
        {
            return this.confBuffUp;
        }

        public override ConfTroopsEvolve GetTroopEvolveData()
        {
            return this.confTroopsEvolve;
        }

        public override void ShowSilenceUI(bool isSilence, bool isRevive = false)
        { }

        /// <summary>
        /// 免疫子弹技能,召唤单位沉默的时候免疫minion
        /// </summary>
        public override void DodgeDamage()
        { }

        public override BattleHuman GetGodFather()
        {
            return Father;
        }

        public override int GetElementDamage(int targetRelation)
        {
            return 0;
        }

        public override int GetEquipmentSkillDamageValue()
        {
            return 0;
        }

        public override int GetEquipmentAttackDamageValue()
        {
            return 0;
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

        public override void skillAttackMovie(System.Action callback)
        {
            callback?.Invoke();
        }


    }
}
