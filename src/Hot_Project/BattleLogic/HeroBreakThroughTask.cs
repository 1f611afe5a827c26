/*
 * Builds one hero's breakthrough task from configuration and evaluates it. The constructor creates
 * one condition object per configured condition id. Ids missing from the condition table are
 * logged and skipped, and a null result from Create is dropped silently. Check needs every
 * condition to pass and stops at the first failure. Check4UI evaluates only listed conditions and
 * returns results per condition id.
 */
using System;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class HeroBreakThroughTask
    {
        private ConfBreakThroughTask conf;
        private int heroId;
        private List<HeroBreakConditionBase> conditions = new List<HeroBreakConditionBase>();

        public HeroBreakThroughTask(ConfBreakThroughTask conf, int heroId, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.conf = conf;
            this.heroId = heroId;

            for (int i = 0; i < conf.conditions.Length; i++)
            {
                int conditionId = conf.conditions[i];
                ConfBreakThroughCondition confCondition = ConfBreakThroughCondition.Get(conditionId);
                if (confCondition != null)
                {
                    HeroBreakConditionBase condition = HeroBreakConditionBase.Create(confCondition, model, hero);
                    if (condition != null)
                    {
                        conditions.Add(condition);
                    }
                }
                else
                {
                    HotLog.Error("突破任务sn:{0}中配置的条件:{1}在突破条件表中找不着", conf.sn, conditionId);
                }
            }
        }

        /// <summary>
        /// Conditions run in configured order. A task with no usable conditions reports success.
        /// </summary>
        public HeroBreakTaskResult Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            HeroBreakTaskResult result = new HeroBreakTaskResult { heroId = heroId, taskId = conf.sn };
            for (int i = 0; i < conditions.Count; i++)
            {
                HeroBreakConditionBase condition = conditions[i];
                HotLog.Info("#任务# 任务检查{0}", condition.GetType());
                if (!condition.Check(model, hero))
                {
                    HotLog.Info("#任务# 任务失败,原因:{0}未通过", condition.GetType());
                    result.isSuccess = false;
                    return result;
                }
            }

            HotLog.Info("#任务# 任务成功");
            result.isSuccess = true;
            return result;
        }

        /// <summary>
        /// Listed conditions of types 5 and 6 are ANDed into one result, stored under the sn of the
        /// last such condition. For example, sn 101 passing and sn 102 failing give {102: false}.
        /// Every other listed condition gets its own entry, and for a repeated sn the first result
        /// is kept. Unlisted conditions are not evaluated.
        /// </summary>
        public Dictionary<int, bool> Check4UI(BattleLogicModel model, AbstractBattleUnit hero, List<int> displayList)
        {
            Dictionary<int, bool> resultDic = new Dictionary<int, bool>();

            bool r = true;
            int conditionId = 0;
            for (int i = 0; i < conditions.Count; i++)
            {
                HeroBreakConditionBase condition = conditions[i];

                ConfBreakThroughCondition controlConf = condition.getConf();
                if (controlConf.type == 5 || controlConf.type == 6)
                {
                    if (displayList.Contains(controlConf.sn))
                    {
                        bool curResult = condition.Check(model, hero);
                        r = r && curResult;
                        conditionId = controlConf.sn;
                    }
                }
                else
                {
                    if (displayList.Contains(controlConf.sn))
                    {
                        bool curResult = condition.Check(model, hero);
                        if (curResult)
                        {
                            if (!resultDic.ContainsKey(controlConf.sn))
                            {
                                resultDic.Add(controlConf.sn, true);
                            }
                        }
                        else
                        {
                            if (!resultDic.ContainsKey(controlConf.sn))
                            {
                                resultDic.Add(controlConf.sn, false);
                            }
                        }
                    }
                }
            }

            if (conditionId != 0 && !resultDic.ContainsKey(conditionId))
            {
                resultDic.Add(conditionId, r);
            }

            return resultDic;
        }

        public ConfBreakThroughTask getConf()
        {
            return conf;
        }
    }
}
