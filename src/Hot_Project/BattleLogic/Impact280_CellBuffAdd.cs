/*
 * Attaches buff SN lists to every board cell of one color, split into buffs for the player's side
 * and buffs for the monster's side. Which configured array feeds which side depends on whether the
 * struck target is a monster. Execute rolls successRate, builds the two lists, picks the color,
 * marks the cells through EnhanceMatchItemByType and returns an Impact222AnimParam listing the
 * marked cells and both lists for playback.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 撞击后玩家方或怪物方对应颜色棋子附加buff
    ///配置：[敌方]280[撞击后玩家方或怪物方对应颜色棋子附加buff]撞击后怪颜色棋子附加专注buff
    ///rate:目标为怪物时附加给玩家方棋子的buff，否则附加给怪物方
    ///num:目标为怪物时附加给怪物方棋子的buff，否则附加给玩家方
    ///data1:属性颜色
    ///data4:特效延时
    ///data6:是否取颜色最多的球
    /// </summary>
    public class Impact280_CellBuffAdd : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance, created on the first getInstance call.
        /// </summary>
        private static Impact280_CellBuffAdd instance;

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            bool isSuccess = true;
            // The roll happens only when successRate is below 100; 100 or more always succeeds.
            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.RANDOM_Enhance_Item, confImpact.sn);
            }
            if (!isSuccess)
            {
                return null;
            }

            List<int> add4Hero = new List<int>();
            List<int> add4Monster = new List<int>();

            // A monster target sends the rate entries to the hero list and the num entries to the
            // monster list; a hero target swaps them. Entries of 0 or less are skipped. For
            // example, a monster target with rate [101, 0] and num [0, 205] gives hero [101] and
            // monster [205].
            if (t.isMonster())
            {
                for (int i = 0; i < confImpact.rate.Length; i++)
                {
                    int item = confImpact.rate[i];
                    if (item > 0)
                    {
                        add4Hero.Add(item);
                    }
                }
                for (int i = 0; i < confImpact.num.Length; i++)
                {
                    int item = confImpact.num[i];
                    if (item > 0)
                    {
                        add4Monster.Add(item);
                    }
                }
            }
            else
            {
                for (int i = 0; i < confImpact.rate.Length; i++)
                {
                    int item = confImpact.rate[i];
                    if (item > 0)
                    {
                        add4Monster.Add(item);
                    }
                }
                for (int i = 0; i < confImpact.num.Length; i++)
                {
                    int item = confImpact.num[i];
                    if (item > 0)
                    {
                        add4Hero.Add(item);
                    }
                }
            }

            // When both lists are empty, null is returned before any cell is touched.
            if (add4Hero.Count == 0 && add4Monster.Count == 0)
            {
                return null;
            }

            int type;
            // A data6 of 1 uses the color the model reports as most common on the board; any other
            // value uses the fixed color in data1.
            if (confImpact.data6 == 1)
            {
                type = model.GetLargestCellColor();
            }
            else
            {
                type = confImpact.data1;
            }

            var gridItemList = EnhanceMatchItemByType(model, type, add4Hero, add4Monster);

            // Playback reuses Impact222AnimParam, with data4 as the effect delay.
            var animParam = new Impact222AnimParam()
            {
                cellType = type,
                effectDelay = confImpact.data4
            };

            for (int ix = 0; ix < gridItemList.Count; ix++)
            {
                BattleGridItem item = gridItemList[ix];
                animParam.matchItemUnidList.Add(item.unitId);
            }
            // addData is cleared before both lists are copied in.
            animParam.addData.Clear();
            animParam.addData.buffSnList4Hero.AddRange(add4Hero);
            animParam.addData.buffSnlist4Monster.AddRange(add4Monster);
            return animParam;
        }

        /// <summary>
        /// Every cell whose type equals the color receives the same two lists through
        /// SetEnhanceBuffAdd. The marked cells are returned in board order and may be none.
        /// </summary>
        private List<BattleGridItem> EnhanceMatchItemByType(BattleLogicModel model, int type, List<int> add4Hero, List<int> add4monster)
        {
            HotLog.Info("#棋子# 改变颜色为{0}棋子的撞击buff叠加,对玩家方指定buff数量{1},对怪物方指定buff数量{2}%", type, add4Hero.Count, add4monster.Count);
            List<BattleGridItem> gridItemList = new List<BattleGridItem>();
            List<BattleGridItem> itemList = model.getGridsModel().cellArr;
            for (int i = 0; i < itemList.Count; i++)
            {
                BattleGridItem item = itemList[i];
                if (item.type == type)
                {
                    item.SetEnhanceBuffAdd(add4Hero, add4monster);
                    gridItemList.Add(item);
                }
            }
            return gridItemList;
        }

        public static Impact280_CellBuffAdd getInstance()
        {
            if (instance == null)
            {
                instance = new Impact280_CellBuffAdd();
            }

            return instance;
        }
    }
}
