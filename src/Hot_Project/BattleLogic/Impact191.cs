/*
 * Logic for impact 191. It uses the first ADD_HOLY_RESIST_ON_DEBUFF resist buff on the cast unit.
 * When that buff's data2 is 0, data1 is an impact id added to the unit as a level-1 buff. When
 * data2 is 1, data1 is a percent of max HP healed. The chosen step's animation result is returned.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact191 : ImpactFuncInterface
    {
        private static Impact191 instance;
        public static Impact191 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact191();
            }
            return instance;
        }
        public object Execute(AbstractBattleUnit cast)
        {
            List<BattleBuff> resistbuffs = cast.getResistBuffs();
            BattleBuff resistBuff = null;
            // Stops at the first match, so only one such resist buff takes effect.
            for (int i = 0; i < resistbuffs.Count; i++)
            {
                if (resistbuffs[i].getType() == (int)ImpactType.ADD_HOLY_RESIST_ON_DEBUFF)
                {
                    resistBuff = resistbuffs[i];
                    break;
                }
            }

            object animParamBase = null;
            
            if (resistBuff != null)
            {
                if (resistBuff.getConf().data2 == 0)
                {
                    ConfImpact buffConf = ConfImpact.Get(resistBuff.getConf().data1);
                    if (buffConf != null)
                    {
                        BattleBuff copyBuff = new BattleBuff(buffConf, 1);
                        animParamBase = cast.AddBuffLogic(copyBuff);
                    }
                }
                else if (resistBuff.getConf().data2 == 1)
                {
                    // Healing is data1 percent of max HP, truncated. With max HP 1000 and data1
                    // 15, 150 is recovered.
                    int recoverHp = (int)(cast.getMaxHp() * resistBuff.getConf().data1 / 100f);
                    var animParamBase2 = ImpactRecover.getInstance().Execute(cast, recoverHp, resistBuff.getConf());
                    if (animParamBase2 != null)
                    {
                        animParamBase = animParamBase2;
                    }
                }
            }

            // Null when no matching resist buff exists, when data2 is neither 0 nor 1, when the
            // buff config is missing, or when recovery returns null.
            return animParamBase;
        }
    }
}
