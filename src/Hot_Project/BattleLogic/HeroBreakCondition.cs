/*
 * Hero break-through conditions, each built from a ConfBreakThroughCondition whose data1 to data6
 * fields mean something different in each class. Each constructor stores the config and seeds task
 * state. This state is either a single Param struct on the model, replaced on every construction,
 * or a dictionary entry on the model or hero, added only when its key is absent so the first one
 * wins. Check(model, hero) reads that state and returns a flag, a threshold test, or Match with a
 * MatchRuleType cast from a data field. The constructor must run before Check; apart from
 * RecordKillCountOnRoundBase, no code here advances any counter or flag.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic {
    public class AddAndTransDemonMinionTask : HeroBreakConditionBase {
        public struct Param {
            public int curCount;

            public int heroSn;

            public bool isOpenTask;
        }

        /// <summary>
        /// A new Param replaces the model's earlier value, so building this condition again resets
        /// curCount to 0 for the whole battle model.
        /// </summary>
        public AddAndTransDemonMinionTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.addAndTransDemonMinionTask = new Param() {
                curCount = 0,
                heroSn = this.confCondition.data1,
                isOpenTask = true
            };

        }

        /// <summary>
        /// Passes only for a hero whose conf id equals data1 and only once curCount reaches data2.
        /// Example: with data2 = 3, a count of 2 fails and 3 passes; any other hero always fails.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.addAndTransDemonMinionTask.heroSn == hero.getConfId()) {
                result = model.addAndTransDemonMinionTask.curCount >= this.confCondition.data2;
            }
            return result;
        }
    }

    public class AnneTask : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int limitCount;
            public int achieveCount;

            public bool isOpenTask;
        }

        /// <summary>
        /// Like other single-struct tasks, this overwrites model.anneTask, so achieveCount restarts
        /// at 0.
        /// </summary>
        public AnneTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.anneTask = new Param() {
                heroConfId = confCondition.data1,
                limitCount = confCondition.data2,
                achieveCount = 0,
                isOpenTask = true
            };
        }

        /// <summary>
        /// Passes while achieveCount is at or below the limit, so with a non-negative data2 it
        /// starts out true and only fails after the count exceeds data2. The hero argument is
        /// ignored.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.anneTask.isOpenTask) {
                result = model.anneTask.achieveCount <= model.anneTask.limitCount;
            }
            return result;
        }
    }

    public class BattleIsWin : HeroBreakConditionBase {

        public BattleIsWin(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
        }

        /// <summary>
        /// Depends only on the battle result; the hero argument is ignored.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            if (model.battleResult.isWin()) {
                return true;
            }
            return false;
        }
    }

    public class BattleItemUsed : HeroBreakConditionBase {

        public BattleItemUsed(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
        }

        /// <summary>
        /// Passes only while no item has been used in the battle.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            return !model.isUsedItem;
        }
    }

    public class BossConfusion : HeroBreakConditionBase {
        public struct Param {
            public string TargetName;
            public int ConfusionTargetCount;
            public int TargetReleaseSkillsCount;
            public int task_ConfusionTargetCount;
            public int task_TargetReleaseSkillsCount;
            public bool IsSuccess;
        }

        /// <summary>
        /// Only heroes whose conf id is data1 or data4 get an entry, keyed by heroId; an existing
        /// entry is kept, so its counters are not reset. data2 and data3 become the target counts.
        /// </summary>
        public BossConfusion(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            if (!model.task_BossConfusion.ContainsKey(hero.heroId)) {
                if (hero.getConfId() == confCondition.data1 || hero.getConfId() == confCondition.data4) {
                    Param param = new Param() {
                        TargetName = null,
                        ConfusionTargetCount = 0,
                        TargetReleaseSkillsCount = 0,
                        task_ConfusionTargetCount = confCondition.data2,
                        task_TargetReleaseSkillsCount = confCondition.data3,
                        IsSuccess = false,
                    };
                    model.task_BossConfusion.Add(hero.heroId, param);
                }
            }
        }

        /// <summary>
        /// Returns the stored IsSuccess flag, which starts false; heroes without an entry always
        /// fail.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.task_BossConfusion.TryGetValue(hero.heroId, out var param)) {
                result = param.IsSuccess;
            }
            return result;
        }
    }

    public class ControlBossPower : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;
            public int impactType;
            public int limitValue;
            public int newHeroConfId;
            public bool IsSuccess;
        }

        /// <summary>
        /// data4 is not read here; data5 becomes newHeroConfId. IsSuccess starts true, so Check
        /// passes until something sets it to false.
        /// </summary>
        public ControlBossPower(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.controlBossPowerParam = new Param() {
                heroConfId = confCondition.data1,
                impactType = confCondition.data2,
                limitValue = confCondition.data3,
                newHeroConfId = confCondition.data5,
                IsSuccess = true
            };
        }

        /// <summary>
        /// Reads one model-wide flag, so it gives the same answer for every hero.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            return model.controlBossPowerParam.IsSuccess;
        }
    }

    public class CyrusTheGreat : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int achieveDamage;
            public int taskTotalDamage;

            public int curRound;
            public bool isOpenTask;
        }

        public CyrusTheGreat(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.cyrusTheGreat = new Param() {
                heroConfId = confCondition.data1,
                achieveDamage = 0,
                taskTotalDamage = confCondition.data2,
                curRound = 0,
                isOpenTask = true
            };
        }

        /// <summary>
        /// Passes once achieveDamage reaches the total from data2; with data2 at 0 or below, it
        /// passes at once. curRound and heroConfId are not read here.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.cyrusTheGreat.isOpenTask) {
                result = model.cyrusTheGreat.achieveDamage >= model.cyrusTheGreat.taskTotalDamage;
            }
            return result;
        }
    }

    public class EnemyBuffRoundCountTask : HeroBreakConditionBase {
        public struct Param {
            public int curRound;

            public bool isOpenTask;
        }

        public EnemyBuffRoundCountTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.buffRoundCountTask = new Param() {
                curRound = 0,
                isOpenTask = true
            };

        }

        /// <summary>
        /// Compares the model's curRound with data2 using the rule in data3; data1 is not read.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = model.buffRoundCountTask.curRound;
            MatchRuleType matchRuleType = (MatchRuleType)confCondition.data3;
            return Match(matchRuleType, count, confCondition.data2);
        }
    }

    public class GaneshaBreakTask : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public List<int> minionIdList;

            public bool isSuccess;
        }

        /// <summary>
        /// isSuccess is not set in the initializer, so it starts false. minionIdList always gets
        /// three entries, even when some data values are zero or repeated.
        /// </summary>
        public GaneshaBreakTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.ganeshaBreakTask = new Param {
                heroConfId = confCondition.data1,
                minionIdList = new List<int> {
                    confCondition.data2,
                    confCondition.data3,
                    confCondition.data4
                }
            };
        }

        /// <summary>
        /// Only a hero whose conf id matches data1 can pass; every other hero gets false.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.ganeshaBreakTask.heroConfId == hero.getConfId()) {
                result = model.ganeshaBreakTask.isSuccess;
            }
            return result;
        }
    }

    public class HeroDebuffLastRoundMax : HeroBreakConditionBase {
        public HeroDebuffLastRoundMax(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
        }

        /// <summary>
        /// Seeds no state; it compares model.heroDebuffLastRoundMax with data2 under the rule in
        /// data1.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            var matchRuleType = (MatchRuleType)confCondition.data1;
            return Match(matchRuleType, model.heroDebuffLastRoundMax, confCondition.data2);
        }
    }

    public class HimikoBreakTask : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;
            public int limitValue;

            public int minAchieveCount;
            public int achieveCount;

            public bool isOpenTask;
        }

        public HimikoBreakTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.himikoBreakTask = new Param() {
                heroConfId = confCondition.data1,
                limitValue = confCondition.data2,
                minAchieveCount = confCondition.data3,
                achieveCount = 0,
                isOpenTask = true
            };
        }

        /// <summary>
        /// Needs the task to be open and the hero to match data1, and then passes once achieveCount
        /// reaches data3. limitValue (data2) is not read here.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.himikoBreakTask.isOpenTask && model.himikoBreakTask.heroConfId == hero.getConfId()) {
                result = model.himikoBreakTask.achieveCount >= model.himikoBreakTask.minAchieveCount;
            }
            return result;
        }
    }

    public class ImmediateHurtCountTask : HeroBreakConditionBase {
        public struct Param {
            public int curCount;

            public int heroSn;

            public bool isOpenTask;
        }

        public ImmediateHurtCountTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.immediateHurtCountTask = new Param() {
                curCount = 0,
                heroSn = this.confCondition.data1,
                isOpenTask = true
            };

        }

        /// <summary>
        /// Same rule as AddAndTransDemonMinionTask: it passes only for the hero matching data1 once
        /// curCount reaches data2.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.immediateHurtCountTask.heroSn == hero.getConfId()) {
                result = model.immediateHurtCountTask.curCount >= confCondition.data2;
            }
            return result;
        }
    }

    public class ImmediateHurtCountWholeBattleTask : HeroBreakConditionBase {
        public struct Param {
            public int curCount;

            public int heroSn;

            public bool isOpenTask;
        }

        public ImmediateHurtCountWholeBattleTask(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            // Writes a model field separate from immediateHurtCountTask, so the two tasks keep
            // their own counts even though their Check logic is the same.
            model.immediateHurtCountWholeBattleaTask = new Param() {
                curCount = 0,
                heroSn = this.confCondition.data1,
                isOpenTask = true
            };

        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.immediateHurtCountWholeBattleaTask.heroSn == hero.getConfId()) {
                result = model.immediateHurtCountWholeBattleaTask.curCount >= confCondition.data2;
            }
            return result;
        }
    }

    public class ImpactTotalAmount4Hero : HeroBreakConditionBase {
        /// <summary>
        /// Builds a two-level tally keyed first by a hero sn (data3, plus data5 when it is not 0)
        /// and then by an effect type (data4, plus data6 when it is positive), with each count
        /// starting at 0. Keys that already exist are left alone, so conditions sharing keys share
        /// one count instead of resetting it.
        /// </summary>
        public ImpactTotalAmount4Hero(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            if (!model.task_impactTotalAmount4Hero.ContainsKey(confCondition.data3)) {
                var dic = new Dictionary<int, int>();
                dic.Add(confCondition.data4, 0);
                if (confCondition.data6 > 0) {
                    dic.Add(confCondition.data6, 0);
                }
                model.task_impactTotalAmount4Hero.Add(confCondition.data3, dic);
            }

            else {
                if (!model.task_impactTotalAmount4Hero[confCondition.data3].ContainsKey(confCondition.data4)) {
                    model.task_impactTotalAmount4Hero[confCondition.data3].Add(confCondition.data4, 0);
                }
                if (!model.task_impactTotalAmount4Hero[confCondition.data3].ContainsKey(confCondition.data6) && confCondition.data6 > 0) {
                    model.task_impactTotalAmount4Hero[confCondition.data3].Add(confCondition.data6, 0);
                }
            }

            // A data5 of 0 means there is no second hero sn, so no second tally is created.
            if (confCondition.data5 != 0) {
                if (!model.task_impactTotalAmount4Hero.ContainsKey(confCondition.data5)) {
                    var dic = new Dictionary<int, int>();
                    dic.Add(confCondition.data4, 0);
                    if (confCondition.data6 > 0) {
                        dic.Add(confCondition.data6, 0);
                    }
                    model.task_impactTotalAmount4Hero.Add(confCondition.data5, dic);
                }
                else {
                    if (!model.task_impactTotalAmount4Hero[confCondition.data5].ContainsKey(confCondition.data4)) {
                        model.task_impactTotalAmount4Hero[confCondition.data5].Add(confCondition.data4, 0);
                    }
                    if (!model.task_impactTotalAmount4Hero[confCondition.data5].ContainsKey(confCondition.data6) && confCondition.data6 > 0) {
                        model.task_impactTotalAmount4Hero[confCondition.data5].Add(confCondition.data6, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the data4 and data6 counts under data3 and, when data5 is set, under data5, then
        /// compares the total with data2 using the rule in data1. Example: A:{T:2,U:1} and
        /// B:{T:4,U:0} give 7.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = 0;
            if (model.task_impactTotalAmount4Hero.ContainsKey(confCondition.data3) && model.task_impactTotalAmount4Hero[confCondition.data3].TryGetValue(confCondition.data4, out var count1)) {
                count += count1;
                // The data6 count is only read after the data4 count is found; when data6 is not
                // positive no entry was added for it here, so this usually adds nothing.
                if (model.task_impactTotalAmount4Hero[confCondition.data3].TryGetValue(confCondition.data6, out var count22)) {
                    count += count22;
                }
            }
            else {
                // When the data3 tally or its data4 entry is missing, the error is logged and that
                // part adds 0, but the check still goes on.
                HotLog.Error("英雄突破条件的sn:{0}配置的效果类型:{1}没有记录次数，data3英雄sn:{2}", confCondition.sn, confCondition.data4, confCondition.data3);
            }

            if (confCondition.data5 != 0) {
                if (model.task_impactTotalAmount4Hero.ContainsKey(confCondition.data5) && model.task_impactTotalAmount4Hero[confCondition.data5].TryGetValue(confCondition.data4, out var count2)) {
                    count += count2;
                    if (model.task_impactTotalAmount4Hero[confCondition.data5].TryGetValue(confCondition.data6, out var count22)) {
                        count += count22;
                    }
                }
                else {
                    HotLog.Error("英雄突破条件的sn:{0}配置的效果类型:{1}没有记录次数，data5英雄sn:{2}", confCondition.sn, confCondition.data4, confCondition.data5);
                }
            }

            var matchRuleType = (MatchRuleType)confCondition.data1;
            return Match(matchRuleType, count, confCondition.data2);
        }
    }

    public class ImpactUsedTimesLimit : HeroBreakConditionBase {
        /// <summary>
        /// data1 is cast to SideType to choose the monster or hero use-count table; the effect type
        /// in data2 is seeded at 0 only if absent. Any other side is only logged, and nothing is
        /// seeded.
        /// </summary>
        public ImpactUsedTimesLimit(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            var sideType = (SideType)confCondition.data1;
            switch (sideType) {
                case SideType.Monster:
                    if (!model.task_impactUseCount4monster.ContainsKey(confCondition.data2)) {
                        model.task_impactUseCount4monster.Add(confCondition.data2, 0);
                    }
                    break;
                case SideType.Hero:
                    if (!model.task_impactUseCount4hero.ContainsKey(confCondition.data2)) {
                        model.task_impactUseCount4hero.Add(confCondition.data2, 0);
                    }
                    break;
                default:
                    HotLog.Error("英雄突破条件的sn:{0}配置的立场错误:{1}", confCondition.sn, sideType);
                    break;
            }
        }

        /// <summary>
        /// Compares the recorded use count with data4 under the rule in data3; the hero argument is
        /// not used.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = 0;
            var sideType = (SideType)confCondition.data1;
            switch (sideType) {
                case SideType.Monster:
                    // TryGetValue sets count to 0 when the key is missing, so a missing entry is
                    // logged and checked as 0.
                    if (!model.task_impactUseCount4monster.TryGetValue(confCondition.data2, out count)) {
                        HotLog.Error("英雄突破条件的sn:{0}配置的效果类型:{1}没有记录次数", confCondition.sn, confCondition.data2);
                    }
                    break;
                case SideType.Hero:
                    if (!model.task_impactUseCount4hero.TryGetValue(confCondition.data2, out count)) {
                        HotLog.Error("英雄突破条件的sn:{0}配置的效果类型:{1}没有记录次数", confCondition.sn, confCondition.data2);
                    }
                    break;
                default:
                    HotLog.Error("英雄突破条件的sn:{0}配置的立场错误:{1}", confCondition.sn, sideType);
                    break;
            }

            // With an invalid side, count stays 0 and is still passed to Match.
            int checkCount = count;
            int checkValue = confCondition.data4;
            var matchRuleType = (MatchRuleType)confCondition.data3;
            return Match(matchRuleType, checkCount, checkValue);
        }
    }

    public class JimmyBreakTask : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int taskSkillHurtTimes;
            public int taskHpPerValue;

            public int skillHurtTimes;
        }

        /// <summary>
        /// Every hero gets its own entry keyed by heroId, whatever its conf id; the conf id filter
        /// is applied in Check instead.
        /// </summary>
        public JimmyBreakTask(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            if (!model.task_JimmyBreakTask.ContainsKey(hero.heroId)) {
                var param = new Param() {
                    heroConfId = confCondition.data1,
                    taskSkillHurtTimes = confCondition.data2,
                    taskHpPerValue = confCondition.data3,
                    skillHurtTimes = 0
                };
                model.task_JimmyBreakTask.Add(hero.heroId, param);

            }
        }

        /// <summary>
        /// All three tests must pass: conf id equals data1, skillHurtTimes reaches data2, and then
        /// the hero's current HpPercent is at least data3. The HP test runs only after the count
        /// test passes.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            // Param is a struct, so TryGetValue returns a copy; changing it here would not update
            // the dictionary.
            if (model.task_JimmyBreakTask.TryGetValue(hero.heroId, out var param)) {
                if (param.heroConfId == hero.getConfId()) {
                    if (param.skillHurtTimes >= param.taskSkillHurtTimes) {
                        result = BattleLogicUtils.GetPropertyByType(hero, BattleUnitPropertyType.HpPercent) >= param.taskHpPerValue;
                    }
                }
            }

            return result;
        }
    }

    public class MinionAttact : HeroBreakConditionBase {
        public struct Param {
            public int FinishAttack;

            public bool IsSuccess;
        }

        public MinionAttact(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            // The entry is keyed by heroId and created only for a hero whose conf id is data1;
            // other heroes never get one, so they always fail Check.
            if (!model.task_MinionAttact.ContainsKey(hero.heroId)) {
                if (hero.getConfId() == confCondition.data1) {
                    Param param = new Param() {
                        FinishAttack = confCondition.data2, //攻击次数
                        IsSuccess = false,
                    };
                    model.task_MinionAttact.Add(hero.heroId, param);
                }
            }
        }

        /// <summary>
        /// Returns the stored IsSuccess flag, which starts false.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.task_MinionAttact.TryGetValue(hero.heroId, out var param)) {
                result = param.IsSuccess;
            }
            return result;
        }
    }

    public class MinionRecoverHp : HeroBreakConditionBase {
        public struct Param {
            public int NeedHp;
            public int FinishTimes;

            public bool IsSuccess;
        }

        public MinionRecoverHp(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            // Unlike the other per-hero tasks, this one is keyed by conf id, so units with the
            // same conf id share one entry and only the first one seeds it.
            if (!model.task_MinionRecoverHp.ContainsKey(hero.getConfId())) {
                if (hero.getConfId() == confCondition.data1) {
                    Param param = new Param {
                        NeedHp = confCondition.data2,
                        FinishTimes = 0,
                        IsSuccess = false,
                    };
                    model.task_MinionRecoverHp.Add(hero.getConfId(), param);
                }
            }
        }

        /// <summary>
        /// Looks up by conf id to match the constructor; units without an entry fail.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.task_MinionRecoverHp.TryGetValue(hero.getConfId(), out var param)) {
                result = param.IsSuccess;
            }
            return result;
        }
    }

    class MinionTriggerSkillCount : HeroBreakConditionBase {
        /// <summary>
        /// Keeps its count on the hero instead of the model: it creates the dictionary if needed
        /// and seeds data1 at 0 without resetting an existing count.
        /// </summary>
        public MinionTriggerSkillCount(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            if (hero.minionTriggerSkillCount == null) {
                hero.minionTriggerSkillCount = new Dictionary<int, int>();
            }
            if (!hero.minionTriggerSkillCount.ContainsKey(confCondition.data1)) {
                hero.minionTriggerSkillCount.Add(confCondition.data1, 0);
            }
        }

        /// <summary>
        /// Compares the hero's count for data1 with data3 using the rule in data2; a missing key
        /// gives 0.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = 0;
            hero.minionTriggerSkillCount.TryGetValue(confCondition.data1, out count);
            var checkValue = confCondition.data3;
            var matchRuleType = (MatchRuleType)confCondition.data2;
            return Match(matchRuleType, count, checkValue);
        }

    }

    public class RecordBattleValueWithLimit : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int assignType;
            public int limitValue;

            public int minAchieveCount;
            public int achieveCount;

            public RecordBattleValueType recordBattleValueType;
        }

        /// <summary>
        /// data5 holds the record type. Types 3 and 7 key the entry by heroId, and type 3 always
        /// stores assignType 0. Every other type keys by data1, and also by data6 when that is not
        /// 0.
        /// </summary>
        public RecordBattleValueWithLimit(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;


            if (confCondition.data5 == 3) {
                // 加hero，data4是一个数字
                if (!model.task_recordBattleValueWithLimitDic.ContainsKey(hero.heroId)) {
                    RecordBattleValueWithLimit.Param param = new RecordBattleValueWithLimit.Param() {
                        heroConfId = confCondition.data1,
                        assignType = 0,
                        limitValue = confCondition.data3,
                        minAchieveCount = confCondition.data4,
                        recordBattleValueType = (RecordBattleValueType)confCondition.data5
                    };
                    model.task_recordBattleValueWithLimitDic.Add(hero.heroId, param);
                }
            }
            else if (confCondition.data5 == 7) {
                if (!model.task_recordBattleValueWithLimitDic.ContainsKey(hero.heroId)) {
                    RecordBattleValueWithLimit.Param param = new RecordBattleValueWithLimit.Param() {
                        heroConfId = confCondition.data1,
                        assignType = confCondition.data2,
                        limitValue = confCondition.data3,
                        minAchieveCount = confCondition.data4,
                        recordBattleValueType = (RecordBattleValueType)confCondition.data5
                    };
                    model.task_recordBattleValueWithLimitDic.Add(hero.heroId, param);
                }
            }
            else {

                if (!model.task_recordBattleValueWithLimitDic.ContainsKey(confCondition.data1)) {
                    RecordBattleValueWithLimit.Param param = new RecordBattleValueWithLimit.Param() {
                        heroConfId = confCondition.data1,
                        assignType = confCondition.data2,
                        limitValue = confCondition.data3,
                        minAchieveCount = confCondition.data4,
                        recordBattleValueType = (RecordBattleValueType)confCondition.data5
                    };
                    model.task_recordBattleValueWithLimitDic.Add(confCondition.data1, param);
                    // Param is a struct, so the data6 entry is a separate copy: later changes to
                    // one entry's achieveCount do not show up in the other.
                    if (confCondition.data6 != 0) {
                        if (!model.task_recordBattleValueWithLimitDic.ContainsKey(confCondition.data6)) {
                            model.task_recordBattleValueWithLimitDic.Add(confCondition.data6, param);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First looks up an entry keyed by heroId. If one is found, only the two record types
        /// below can pass, and the lookup does not fall back to data1. Otherwise it checks the
        /// entry keyed by data1.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.task_recordBattleValueWithLimitDic.TryGetValue(hero.heroId, out var param)) {
                if (param.recordBattleValueType == RecordBattleValueType.RecordDamageOnSpecifiedSkill) {
                    result = param.achieveCount >= param.minAchieveCount;
                }
                else if (param.recordBattleValueType == RecordBattleValueType.RecordStealMana) {
                    result = param.achieveCount >= param.minAchieveCount;
                }
            }
            else {
                if (model.task_recordBattleValueWithLimitDic.TryGetValue(confCondition.data1, out var param2)) {
                    int count = param2.achieveCount;
                    // The data6 count is added only when data6 is set, differs from data1, and the
                    // record type's value is 0. Example: counts 2 and 3 with a minimum of 4 give
                    // 5, which passes.
                    if (confCondition.data6 != 0) {
                        if (confCondition.data1 != confCondition.data6) {
                            if ((int)param2.recordBattleValueType == 0) {
                                // A missing data6 entry leaves param3 at its default, so it adds
                                // 0.
                                model.task_recordBattleValueWithLimitDic.TryGetValue(confCondition.data6, out var param3);
                                count += param3.achieveCount;
                            }
                        }

                    }
                    result = count >= param2.minAchieveCount;
                }
            }

            return result;
        }
    }

    public class RecordHero5217Impact110DotKillCount : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int impactType;
            public int achieveCount;
            public int limitCount;

            public bool isOpenTask;
        }

        public RecordHero5217Impact110DotKillCount(ConfBreakThroughCondition confCondition, BattleLogicModel model) {
            this.confCondition = confCondition;
            model.hero5217Task = new Param() {
                heroConfId = confCondition.data1,
                impactType = confCondition.data2,
                limitCount = confCondition.data3,
                achieveCount = 0,
                isOpenTask = true
            };
        }

        /// <summary>
        /// Compares achieveCount with limitCount (data3) under the rule in data4; neither the hero
        /// nor isOpenTask is checked.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = model.hero5217Task.achieveCount;
            MatchRuleType matchRuleType = (MatchRuleType)confCondition.data4;
            return Match(matchRuleType, count, model.hero5217Task.limitCount);
        }
    }

    public class RecordImpactSuccess4Hero : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int impactType;
            public int heroConfId2;

            public bool IsSuccess;
        }

        public RecordImpactSuccess4Hero(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            // Every hero gets its own entry keyed by heroId, whatever its conf id; data5 is stored
            // as a second conf id, and IsSuccess starts false.
            if (!model.task_recordImpactSuccess4HeroDic.ContainsKey(hero.heroId)) {
                Param param = new Param {
                    heroConfId = confCondition.data1,
                    impactType = confCondition.data2,
                    heroConfId2 = confCondition.data5,
                    IsSuccess = false,
                };
                model.task_recordImpactSuccess4HeroDic.Add(hero.heroId, param);
            }
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            bool result = false;
            if (model.task_recordImpactSuccess4HeroDic.TryGetValue(hero.heroId, out var param)) {
                result = param.IsSuccess;
            }
            return result;
        }
    }

    public class RecordImpactValidTimes4Hero : HeroBreakConditionBase {
        public struct Param {
            public int heroConfId;

            public int impactType;
            public int validTimes;

            public List<int> recordedHeroIds;
        }

        /// <summary>
        /// Keyed by heroId. data3 and data4 give the conf id and effect type to watch.
        /// recordedHeroIds is a list, so copies of the struct share that one list.
        /// </summary>
        public RecordImpactValidTimes4Hero(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero) {
            this.confCondition = confCondition;
            if (!model.task_recordImpactValidTimes4HeroDic.ContainsKey(hero.heroId)) {
                Param param = new Param() {
                    heroConfId = confCondition.data3,
                    impactType = confCondition.data4,
                    validTimes = 0,
                    recordedHeroIds = new List<int>()
                };
                model.task_recordImpactValidTimes4HeroDic.Add(hero.heroId, param);
            }
        }

        /// <summary>
        /// Compares validTimes with data2 under the rule in data1; a hero with no entry is checked
        /// as 0.
        /// </summary>
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero) {
            int count = 0;
            if (model.task_recordImpactValidTimes4HeroDic.TryGetValue(hero.heroId, out var param)) {
                count = param.validTimes;
            }
            MatchRuleType matchRuleType = (MatchRuleType)confCondition.data1;
            return Match(matchRuleType, count, confCondition.data2);
        }
    }

    /// <summary>
    /// Each subclass decides through CheckDead which deaths count. The per-round and best counts
    /// belong to each instance, while model.maxKillCount holds the highest count across all
    /// instances.
    /// </summary>
    public abstract class RecordKillCountOnRoundBase : HeroBreakConditionBase {
        protected int curRound;
        protected int curKillCount;
        protected int maxKillCount;

        public abstract bool CheckDead(AbstractBattleUnit monsterDead);

        /// <summary>
        /// A new round resets the per-round count even when the death does not qualify. Example: 2
        /// kills in round 1 give a max of 2; then 3 kills in round 2 raise both the instance max
        /// and the model max to 3.
        /// </summary>
        public void RecordKillCountOnRound(BattleLogicModel model, AbstractBattleUnit monsterDead, int round) {
            if (curRound != round) {
                curRound = round;
                curKillCount = 0;
            }

            if (CheckDead(monsterDead)) {
                HotLog.Info("#任务# 死亡特征验证通过,记录人头数");
                curKillCount++;
                if (maxKillCount < curKillCount) {
                    maxKillCount = curKillCount;
                    if (model.maxKillCount < maxKillCount) {
                        model.maxKillCount = maxKillCount;
                    }
                }
            }
        }
    }
}
