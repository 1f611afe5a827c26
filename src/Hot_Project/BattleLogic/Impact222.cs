/*
 * Enhances match-grid cells of one colour. Execute rolls the impact's success rate and picks the
 * colour and enhance type from data6. It then lets BattleLogicUtils.enhanceMatchItemByType change
 * the cells and records their unit IDs and the attack change in an Impact222AnimParam. Its
 * ExecuteAnim applies the recorded values, delayed by data4, to each view item that still has that
 * colour.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact222_Enhance_Match_Item_New : ImpactFuncInterface
    {
        private static Impact222_Enhance_Match_Item_New instance;

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            // A failed roll returns null and changes nothing.
            if (!BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand,
                    BattleRandomType.RANDOM_Enhance_Item, confImpact.sn))
            {
                return null;
            }

            int enhanceAtk = 0;
            // Monster units get data3 negated and heroes get data2 as is; data3 = 15 gives -15 for
            // a monster.
            if (t.isMonster())
            {
                enhanceAtk = -confImpact.data3;
            }
            else
            {
                enhanceAtk = confImpact.data2;
            }

            int cellColor;
            int enhanceType;
            // data6 = 1 uses the model's largest cell colour with type 2, data6 = 2 uses data1
            // with type 3, and any other value uses data1 with type 2.
            if (confImpact.data6 == 1)
            {
                cellColor = model.GetLargestCellColor();
                enhanceType = 2;
            }
            else if (confImpact.data6 == 2)
            {
                cellColor = confImpact.data1;
                enhanceType = 3;
            } else {
                cellColor = confImpact.data1;
                enhanceType = 2;
            }
            List<BattleGridItem> enhancedItems = BattleLogicUtils.enhanceMatchItemByType(model, cellColor, enhanceAtk, enhanceType);
            Impact222AnimParam impact222AnimParam = new Impact222AnimParam
            {
                cellType = cellColor,
                effectDelay = confImpact.data4
            };
            for (int i = 0; i < enhancedItems.Count; i++)
            {
                BattleGridItem battleGridItem = enhancedItems[i];
                impact222AnimParam.matchItemUnidList.Add(battleGridItem.unitId);
            }

            // addData is reset through Clear before the enhance type and attack are written.
            impact222AnimParam.addData.Clear();
            impact222AnimParam.addData.enhanceType = enhanceType;
            impact222AnimParam.addData.enhanceAtk = enhanceAtk;
            return impact222AnimParam;
        }

        public static Impact222_Enhance_Match_Item_New getInstance()
        {
            if (instance == null)
            {
                instance = new Impact222_Enhance_Match_Item_New();
            }

            return instance;
        }
    }

    public class Impact222AnimParam : BaseBattleImpactAnimParam
    {
        public int cellType;

        public int effectDelay;

        public List<int> matchItemUnidList = new List<int>();

        public BattleGridItemAddData addData = new BattleGridItemAddData();

        public override IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < matchItemUnidList.Count; i++)
            {
                int itemUnid = matchItemUnidList[i];
                MatchItem item = HotSingleton<SysModel>.Instance.getItem(itemUnid);
                // Items gone from the view, or whose colour differs from the recorded one, are
                // skipped.
                if (item == null || item._Type != cellType)
                {
                    continue;
                }

                item.SetEnhanceAtk(addData.enhanceAtk, effectDelay, addData.enhanceType);
                item.SetEnhancePowerAdd(addData.manaAdd4Hero, effectDelay);
                // Copies of the buff lists are passed, so the view item does not hold addData's
                // own lists.
                item.SetEnhanceBuffAddLayer(new List<int>(addData.buffSnList4Hero),
                    new List<int>(addData.buffSnlist4Monster), effectDelay);
            }

            yield return null;
        }
    }
}
