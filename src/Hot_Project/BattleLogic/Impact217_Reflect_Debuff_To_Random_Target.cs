/*
 * Bounces a debuff aimed at a unit carrying the type 217 buff onto a random unit, and removes the
 * buff after a configured number of bounces. randomTarget picks the unit to receive the debuff,
 * and applyReflect counts each use and clears the buff when data1 is reached.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// debuff反弹到随机的敌方目标
    /// </summary>
    public class Impact217_Reflect_Debuff_To_Random_Target : ImpactFuncInterface
    {
        private static Impact217_Reflect_Debuff_To_Random_Target instance;
        /// <summary>
        /// Without the 217 buff on t, the debuff stays on its usual path and caster is returned.
        /// </summary>
        public AbstractBattleUnit randomTarget(AbstractBattleUnit caster, AbstractBattleUnit t, BattleLogicModel model)
        {
            if (caster == null)
            {
                return null;
            }
            AbstractBattleUnit target = caster;
            var reflectBuff = t.getBuffWithType((int)ImpactType.Reflect_Debuff_To_Random_Target_217);
            if (reflectBuff != null)
            {
                List<AbstractBattleUnit> aliveList;
                // When caster and t are on opposite sides, the debuff lands on a random unit of
                // the caster's own side; otherwise it lands on one of the caster's enemies. An
                // empty list returns null.
                if (caster.isMonster() != t.isMonster())
                {
                    aliveList = caster.getFriends();
                }
                else
                {
                    aliveList = caster.getEnemies();
                }
                if (aliveList != null && aliveList.Count > 0)
                {
                    int selectSize = aliveList.Count;
                    int random = model.rand.nextInt(model, selectSize, BattleRandomType.SELECT_TARGET, -1, selectSize,
                        false);
                    target = aliveList[random];
                }
                else
                {
                    return null;
                }

            }
            return target;

        }

        /// <summary>
        /// Each call adds one to the buff's ReflectNum. When the count reaches data1 it is reset
        /// and the buff is cleared; for example, with data1 2 the second call clears it and returns
        /// the buff animation parameter. Earlier calls return null.
        /// </summary>
        public object applyReflect(AbstractBattleUnit battleHuman, AbstractBattleUnit mine)
        {
            BattleBuff buff = battleHuman.getBuffWithType((int)ImpactType.Reflect_Debuff_To_Random_Target_217, 0);
            if (buff != null)
            {
                buff.ReflectNum++;
                if (buff.ReflectNum >= buff.getConf().data1)
                {
                    buff.ReflectNum = 0;
                    battleHuman.clearBuffWithType((int)ImpactType.Reflect_Debuff_To_Random_Target_217);
                    var param = new AnimParam4Buffs();
                    param.Allocate(battleHuman, false);
                    return param;
                }
            }


            return null;
        }

        public static Impact217_Reflect_Debuff_To_Random_Target getInstance()
        {
            if (instance == null)
            {
                instance = new Impact217_Reflect_Debuff_To_Random_Target();
            }
            return instance;
        }
    }
}
