/*
 * Redirects a caster's target when the unit t carries an Impact356 buff. A replacement is drawn
 * through the battle's random source from either the caster's friends or its enemies. Without the
 * buff, the caster itself is returned unchanged.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 随机目标
    /// </summary>
    public class Impact356_Rebound : ImpactFuncInterface
    {
        private static Impact356_Rebound instance;

        /// <summary>
        /// Returns null when caster is null, or when the chosen side's list is null or empty.
        /// Example: with three units in the pool, the random value indexes one of
        /// targetList[0]..targetList[2].
        /// </summary>
        public AbstractBattleUnit randomTarget(AbstractBattleUnit caster, AbstractBattleUnit t, BattleLogicModel model)
        {
            if (caster == null)
            {
                return null;
            }

            AbstractBattleUnit target = caster;
            BattleBuff battleBuff = t.getBuffWithType((int)ImpactType.Impact356_Rebound, 0);
            if (battleBuff != null)
            {
                List<AbstractBattleUnit> targetList;
                // Caster and t on opposite sides sends the pick to the caster's own friends.
                // Caster and t on the same side sends it to the caster's enemies.
                if (caster.isMonster() != t.isMonster())
                {
                    targetList = caster.getFriends();
                }
                else
                {
                    targetList = caster.getEnemies();
                }

                if (targetList != null && targetList.Count > 0)
                {
                    int expectedRandomNum = targetList.Count;
                    int randomTargetIndex = model.rand.nextInt(model, expectedRandomNum, BattleRandomType.SELECT_TARGET, -1, expectedRandomNum, false);
                    target = targetList[randomTargetIndex];
                }
                else
                {
                    return null;
                }
            }

            return target;
        }
        
        public static Impact356_Rebound getInstance()
        {
            if (instance == null)
            {
                instance = new Impact356_Rebound();
            }
            return instance;
        }
    }
}
