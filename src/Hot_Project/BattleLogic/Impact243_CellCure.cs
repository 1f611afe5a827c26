/*
 * Heals the target by data2 for each board cell whose type equals data1, capped at data3. This
 * happens after an optional success roll and only while both caster and target are alive. The
 * capped amount goes through BattleLogicUtils.getCureMax with a temporary buff built from the
 * impact and level, and Recover applies the result. The returned Impact225AnimParam carries the
 * target's recover animation.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact243_CellCure : ImpactFuncInterface
    {
        private static Impact243_CellCure instance;

        /// <summary>
        /// 战斗逻辑
        /// </summary>
        /// <param name="mine"></param>
        /// <param name="confImpact"></param>
        /// <param name="model"></param>
        public Object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            Int32 level, BattleLogicModel model)
        {
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn);
            }

            if (!isSuccess)
            {
                return null;
            }

            if (mine.isLogicDead())
            {
                return null;
            }
            if (target.isLogicDead())
            {
                return null;
            }

            //计算目标类型格子数量
            Int32 typeCellCount = 0;
            for (Int32 i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                if (model.getGridsModel().cellArr[i].type == confImpact.data1)
                {
                    typeCellCount++;
                }
            }

            // For example, data2 = 40 with 7 matching cells gives 280, and data3 = 200 cuts it to
            // 200. No matching cells gives 0. The cap is applied before getCureMax sees the value.
            Int32 currCureValue = confImpact.data2 * typeCellCount;
            if (currCureValue > confImpact.data3)
            {
                currCureValue = confImpact.data3;
            }

            // The BattleBuff here is not stored. It only passes the impact and level into
            // getCureMax.
            Int32 heal = BattleLogicUtils.getCureMax(target, new BattleBuff(confImpact, level), currCureValue);

            target.Recover(heal, RecoverType.RecoverSkill);


            // target.MBattleUnitRecoverAnimParam is read after Recover, so this return must stay
            // after that call.
            return new Impact225AnimParam
            {
                t = BattleUnitSnapshot.Allocate(target),
                confImpact = confImpact,
                MBattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam
            };
        }

        public static Impact243_CellCure getInstance()
        {
            if (instance == null)
            {
                instance = new Impact243_CellCure();
            }

            return instance;
        }
    }
}
