/*
 * Gives every board cell of one type a power bonus for each side, then returns an
 * Impact222AnimParam that lists those cells. The side of unit t decides the signs: t's side gets
 * +data2, and the other side gets −data3. The cell type is data1, or the board's most common cell
 * color when data6 is 1. data4 becomes the effect delay. The roll uses RANDOM_Enhance_Item, not
 * the impact-success stream used elsewhere here.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact244_CellPowerAdd : ImpactFuncInterface
    {
        private static Impact244_CellPowerAdd instance;

        public Object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.RANDOM_Enhance_Item, confImpact.sn);
            }

            if (!isSuccess)
            {
                return null;
            }

            Int32 enhanceValue4Hero = 0;
            Int32 enhanceValue4Minion = 0;
            // For example, with data2 = 20 and data3 = 10, a monster t gives monsters +20 and
            // heroes −10. A hero t gives heroes +20 and monsters −10.
            if (t.isMonster())
            {
                enhanceValue4Hero = -confImpact.data3;
                enhanceValue4Minion = confImpact.data2;
            }
            else
            {
                enhanceValue4Hero = confImpact.data2;
                enhanceValue4Minion = -confImpact.data3;
            }

            Int32 impactDataType = 0;
            //根据棋盘上某种元素的数量最多的种类决定效果
            if (confImpact.data6 == 1)
            {
                impactDataType = model.GetLargestCellColor();

            }
            else
            {
                impactDataType = confImpact.data1;
            }


            List<BattleGridItem> matchItemList = EnhanceMatchItemByType(model, impactDataType, enhanceValue4Hero, enhanceValue4Minion);
            Impact222AnimParam result = new Impact222AnimParam
            {
                cellType = impactDataType,
                effectDelay = confImpact.data4,
            };
            for (Int32 i = 0; i < matchItemList.Count; i++)
            {
                BattleGridItem matchItem = matchItemList[i];
                result.matchItemUnidList.Add(matchItem.unitId);
            }

            // addData is cleared before the two values are written, so it carries only this call's
            // bonuses.
            result.addData.Clear();
            result.addData.manaAdd4Hero = enhanceValue4Hero;
            result.addData.manaAdd4Monster = enhanceValue4Minion;
            return result;
        }

        /// <summary>
        /// Calls SetEnhancePower on each matching cell in board order and returns those same cells
        /// for the animation list. An unmatched type returns an empty list and changes nothing.
        /// </summary>
        private List<BattleGridItem> EnhanceMatchItemByType(BattleLogicModel model, Int32 type, Int32 add4Hero, Int32 add4monster)
        {
            HotLog.Info("#棋子# 改变颜色为{0}棋子的能量增强,对玩家方加成比例为{1}%,对怪物方的加成{2}%", type, add4Hero, add4monster);

            List<BattleGridItem> matchItemList = new List<BattleGridItem>();
            List<BattleGridItem> cellArr = model.getGridsModel().cellArr;
            for (Int32 i = 0; i < cellArr.Count; i++)
            {
                BattleGridItem cellItem = cellArr[i];
                if (cellItem.type == type)
                {
                    cellItem.SetEnhancePower(add4Hero, add4monster);
                    matchItemList.Add(cellItem);
                }
            }

            return matchItemList;
        }

        public static Impact244_CellPowerAdd getInstance()
        {
            if (instance == null)
            {
                instance = new Impact244_CellPowerAdd();
            }

            return instance;
        }
    }
}
