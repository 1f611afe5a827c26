/*
 * Supports a damage bonus that grows with the number of dragon slayer gems. GetGemNum counts board
 * gems whose owner is on the same side as the given unit, capped at data1. GetAddRate turns a
 * unit's 257 buff into a percent bonus: the configured rate plus num for each gem held on the
 * buff. Execute does nothing and returns null.
 */
using System;
using Hot_Project;
using Hot_Project.BattleLogic;
using UnityEngine;
using ProtoBuf;
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 造成额外伤害rate公式 , rate = +1%*n
    /// </summary>
    public class Impact257_EXTRA_DAMAGE_BY_GEM_COUNT : ImpactFuncInterface
    {
        private static Impact257_EXTRA_DAMAGE_BY_GEM_COUNT instance;

        public object Execute(BattleLogicModel model)
        {
            return null;
        }

        public static Impact257_EXTRA_DAMAGE_BY_GEM_COUNT getInstance()
        {
            if (instance == null)
            {
                instance = new Impact257_EXTRA_DAMAGE_BY_GEM_COUNT();
            }
            return instance;        
        }

        /// <summary>
        /// Returns 0 for a null config or one of another impact type.
        /// </summary>
        public int GetGemNum(BattleLogicModel model, AbstractBattleUnit mine, ConfImpact confImpact)
        {
            if (confImpact == null)
            {
                return 0;
            }
            if (confImpact.type != (int)ImpactType.Impact257_EXTRA_DAMAGE_BY_GEM_COUNT)
            {
                return 0;
            }            
            int gemNum = 0;
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem gem = model.getGridsModel().cellArr[i];
                // Side is decided by comparing the gem owner's isMonster with the given unit's.
                if (gem.isDragonGem() && gem.getMiData().getFather().isMonster() == mine.isMonster())
                {
                    gemNum++;
                }
                // The count stops at data1. With data1 = 3 and five matching gems, the count
                // reaches 4, is set back to 3 and the loop ends.
                if(gemNum > confImpact.data1)
                {
                    gemNum = confImpact.data1;
                    break;
                }
            }
            if (gemNum > confImpact.data1)
            {
                gemNum = confImpact.data1;
            }
            return gemNum;
        }

        public int GetAddRate(AbstractBattleUnit mine)
        {
            int addRate = 0;
            BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact257_EXTRA_DAMAGE_BY_GEM_COUNT, 0, false);
            if(buff != null)
            {
                int tempRate;
                Utils.TryGetValue(buff.getConf().rate, buff.getLevel() - 1, out tempRate);
                int tempNum;
                Utils.TryGetValue(buff.getConf().num, buff.getLevel() - 1, out tempNum);
                // The gem count comes from matchItemCount on the buff rather than a fresh board
                // count. Example: rate 10, num 2 and 4 gems give 10 + 8 = 18.
                int tempNumAdd = tempNum * buff.matchItemCount;
                addRate = tempRate + tempNumAdd;
                HotLog.Info(String.Format("#T# 257 造成的伤害加成为{0},加buff时屠龙宝石数为{1}", addRate, buff.matchItemCount));
            }
            return addRate;
        }
    }

}
