/*
 * Counts the board cells that hold a dragon gem owned by a unit on the caster's side, where side
 * means monster or not. It caps that count at data2 and returns data1 bonus damage per counted
 * gem. A caster that is logically dead gets 0, and one lazily created instance serves every call.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact232_Gem_AddDamnage : ImpactFuncInterface
    {
        private static Impact232_Gem_AddDamnage instance;

        /// <summary>
        /// 战斗逻辑
        /// </summary>
        /// <param name="mine"></param>
        /// <param name="confImpact"></param>
        /// <param name="model"></param>
        /// <returns>实际应该加的伤害值</returns>
        public Int32 Execute(AbstractBattleUnit mine, ConfImpact confImpact, BattleLogicModel model)
        {
            if (mine.isLogicDead())
            {
                return 0;
            }

            Int32 giveDmgCount = 0;
            for (Int32 j = 0; j < model.getGridsModel().cellArr.Count; j++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[j];
                if (battleGridItem.isDragonGem() && battleGridItem.getMiData().getFather().isMonster() == mine.isMonster())
                {
                    giveDmgCount++;
                    // The cap is data2. With data2 = 3 and five matching gems, the loop stops at
                    // the third, so data1 = 20 gives 60. If data2 is 0 or less, the first match
                    // already meets the cap, so the count becomes that value.
                    if (giveDmgCount >= confImpact.data2)
                    {
                        //不管你有多少个,最多只算到最大个数
                        giveDmgCount = confImpact.data2;
                        break;
                    }
                }
            }

            return confImpact.data1 * giveDmgCount;
        }

        public static Impact232_Gem_AddDamnage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact232_Gem_AddDamnage();
            }

            return instance;
        }
    }
}
