/*
 * Enhances match-grid items of one type after a success roll and reports the result through an
 * Impact222AnimParam. The roll uses confImpact.successRate on the model's generator under
 * RANDOM_Enhance_Item, keyed by the impact's sn.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact172 : ImpactFuncInterface
    {
        private static Impact172 instance;


        public  object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (!BattleLogicUtils.isSuccess(model,confImpact.successRate, model.rand, BattleRandomType.RANDOM_Enhance_Item, confImpact.sn))
            {
                return null;
            }
            // A monster target applies minus data3 and any other target data2; e.g. data3 20 on a
            // monster gives -20. data1 is the cell type, and 1 is passed as the last argument of
            // the grid call and set as the param's enhance type.
            int atk = 0;
            if (t.isMonster())
            {
                atk = -confImpact.data3;
            }
            else
            {
                atk = confImpact.data2;
            }
            List<BattleGridItem> spItemList = BattleLogicUtils.enhanceMatchItemByType(model, confImpact.data1, atk, 1);
            Impact222AnimParam impact222AnimParam = new Impact222AnimParam()
            {
                cellType = confImpact.data1,
                effectDelay = confImpact.data4
            };
            for (int i = 0; i < spItemList.Count; i++)
            {
                BattleGridItem tempCell = (BattleGridItem)spItemList[i];
                impact222AnimParam.matchItemUnidList.Add(tempCell.unitId);
            }
            // addData is cleared before it is filled, so only enhanceType and enhanceAtk are set
            // on it.
            impact222AnimParam.addData.Clear();
            impact222AnimParam.addData.enhanceType=1;
            impact222AnimParam.addData.enhanceAtk = atk;

            return impact222AnimParam;

        }

        public static Impact172 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact172();
            }
            return instance;
        }
    }

}
