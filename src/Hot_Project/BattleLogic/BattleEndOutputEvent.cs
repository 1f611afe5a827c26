/*
 * Builds the end-of-battle output event by reading a BattleLogicModel once, in the constructor.
 * IsWin is always set, and model.getBattleType() decides which other fields get filled. Any field
 * that a battle type doesn't touch keeps its default (0, false or null). eventType is fixed to
 * BattleEnd.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic {
    public class BattleEndOutputEvent : BattleOutputEvent {
        public int Damage;

        public bool IsWin;

        public int TitanCurrentHp;

        public List<int> BattleUnitIds;

        public List<int> BattleUnitHp;

        public HeroBreakTaskAnimParam BreakTaskAnimParam;

        public override BattleOutputEventType eventType {
            get { return BattleOutputEventType.BattleEnd; }
        }

        public BattleEndOutputEvent(BattleLogicModel model) {
            IsWin = model.isWin();
            switch (model.getBattleType()) {
                // Battle type 3 reads the Hp of enemies[0] only, so the model must hold at least
                // one enemy here.
                case 3:
                    TitanCurrentHp = model.enemies[0].Hp;
                    break;
                case 11:
                    // Negative totals are clamped to 0: a totalWorldBossDamage of -40 gives Damage
                    // 0, while 1500 stays 1500.
                    Damage = System.Math.Max(model.totalWorldBossDamage, 0);
                    break;
                // Types 5 and 16 run the same loop. BattleUnitIds[i] and BattleUnitHp[i] describe
                // the same hero, in getAllHeros order. With no heroes, both lists exist but are
                // empty, whereas for other types they stay null.
                case 5:
                    List<BattleHero> Hero = model.getAllHeros();
                    BattleUnitIds = new List<int>();
                    BattleUnitHp = new List<int>();
                    for (int i = 0; i < Hero.Count; i++) {
                        BattleHero singleHero = Hero[i];
                        BattleUnitIds.Add(singleHero.id);
                        BattleUnitHp.Add(singleHero.Hp);
                    }
                    break;
                case 16:
                    List<BattleHero> hero1 = model.getAllHeros();
                    BattleUnitIds = new List<int>();
                    BattleUnitHp = new List<int>();
                    for (int i = 0; i < hero1.Count; i++) {
                        BattleHero singleHero = hero1[i];
                        BattleUnitIds.Add(singleHero.id);
                        BattleUnitHp.Add(singleHero.Hp);
                    }
                    break;
                case 1:
                    // ChkHeroBreak4UI runs before the check below, so the check sees
                    // herobreaktask4UI as that call leaves it.
                    model.ChkHeroBreak4UI();
                    // BreakTaskAnimParam is created only when herobreaktask4UI is non-null and has
                    // entries; otherwise it stays null, so readers must handle null even for type
                    // 1.
                    if (model.herobreaktask4UI != null && model.herobreaktask4UI.Count > 0) {
                        // Each field is taken straight from the matching model field, with some
                        // renamed on the way: maxDotTriggerCount becomes maxDotCount and
                        // buffRoundCountTask becomes enemyRoundBuffCountTask.
                        BreakTaskAnimParam = new HeroBreakTaskAnimParam() {
                            herobreaktask4UI = model.herobreaktask4UI,
                            heroidbreaktask4UI = model.heroidbreaktask4UI,
                            impactTotalAmount4HeroDic = model.task_impactTotalAmount4Hero,
                            monsterDebuffLastRoundMax = model.monsterDebuffLastRoundMax,
                            heroDebuffLastRoundMax = model.heroDebuffLastRoundMax,
                            maxKillCount = model.maxKillCount,
                            task_AssignHeroReleaseSkill = model.task_AssignHeroReleaseSkill,
                            task_RecordLossblood = model.task_RecordLossblood,
                            task_ReduceEnemyAttact = model.task_ReduceEnemyAttact,
                            task_recordImpactValidTimes4HeroDic = model.task_recordImpactValidTimes4HeroDic,
                            maxDotCount = model.maxDotTriggerCount,
                            task_SkillDamage = model.task_SkillDamage,
                            task_recordBattleValueWithLimitDic = model.task_recordBattleValueWithLimitDic,
                            task_MinionRecoverHp = model.task_MinionRecoverHp,
                            himikoBreakTask = model.himikoBreakTask,
                            task_JimmyBreakTask = model.task_JimmyBreakTask,
                            cyrusTheGreat = model.cyrusTheGreat,
                            anneTask = model.anneTask,
                            hero5217Task = model.hero5217Task,
                            ulupiTask = model.ulupiTask,
                            totalRecoverHpOnce = model.totalRecoverOnce,
                            enemyRoundBuffCountTask = model.buffRoundCountTask,
                            addAndTransDemonMinionTask = model.addAndTransDemonMinionTask,
                            immediateHurtCountTask = model.immediateHurtCountTask,
                            immediateHurtCountWholeBattleTask = model.immediateHurtCountWholeBattleaTask,
                            totalDamageDuringSpellBuffTask = model.totalDamageDuringSpellBuffTask,


                        };
                    }
                    break;
            }
        }
    }
}
