/*
 * Tracks one model-wide Ulupi task. The constructor resets model.ulupiTask from data1 and data2,
 * with zero progress and the task open, and Check compares the achieved skill times with the
 * limit.
 */
namespace Hot_Project.BattleLogic
{
    public class UlupiBreakTask : HeroBreakConditionBase
    {
        /// <summary>
        /// taskImpactType只能是1,2,3,4,5或者-1
        ///	-1：代表随机生成任务
        ///	1：加HP角色或组合数量大于等于4组对应的绝技；
        ///	2：加ATK角色或组合数量大于等于4组对应的绝技；
        ///	3：加CRT角色或组合数量大于等于4组对应的绝技；
        ///	4：加RES角色或组合数量大于等于4组对应的绝技；
        ///	5：加SPD角色或组合数量大于等于4组对应的绝技；
        /// </summary>
        public struct Param
        {
            public int taskImpactType;      //任务特性    根据taskImpactType将符合特质的任务塞到符合任务类型的绝技发动方法里。
            public int taskSkillTimeLimit;  //任务回合上限
            public int achieveSkillTimes;   //达成次数
            public int curRound;
            public bool isOpenTask;
        }

        public UlupiBreakTask(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
            model.ulupiTask = new Param()
            {
                taskImpactType = this.confCondition.data1,
                taskSkillTimeLimit = confCondition.data2,
                achieveSkillTimes = 0,
                curRound = 0,
                isOpenTask = true,
            };
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            int left = model.ulupiTask.achieveSkillTimes;
            var matchRuleType = (MatchRuleType)confCondition.data3;
            // data3 gives the rule. For example, rule 3 (GreaterOrEqual) with 4 achieved and a
            // limit of 4 passes. Neither isOpenTask nor the hero is consulted here.
            return Match(matchRuleType, left, model.ulupiTask.taskSkillTimeLimit); // taskSkillTimeLimit回合上限
        }
    }
}
