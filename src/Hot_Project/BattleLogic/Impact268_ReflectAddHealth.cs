/*
 * Heals a living unit according to how often reflect hit this round. Each 268 buff adds data1 plus
 * data2 per reflect hit. Positive amounts are summed into addHPTotal, which is also passed back to
 * the caller, and the total is healed through ImpactRecover.
 */
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 一回合反弹效果回血
    /// </summary>
    public class Impact268_ReflectAddHealth:ImpactFuncInterface
    {
        private static Impact268_ReflectAddHealth instance;

        public object Execute(AbstractBattleUnit target,out int addHPTotal)
        {
            addHPTotal = 0;
            if(target == null)
            {
                return null;
            }
            if (target.isDead())
            {                
                return null;
            }
            List<BattleBuff> buffs = target.GetAllBuffWithType(ImpactType.Impact268_ReflectAddHealth);

            for(int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff != null)
                {
                    // Example: data1 10, data2 5 and 3 reflect hits give 25. A buff whose sum is
                    // zero or negative adds nothing.
                    int add = buff.getConf().data1 + target.RoundHitReflectNum * buff.getConf().data2;
                    if (add > 0)
                    {
                        addHPTotal = addHPTotal + add;
                    }
                }
            }

            // With no positive total nothing is healed, null is returned and addHPTotal stays 0.
            if (addHPTotal > 0)
            {
                HotLog.Info("#回血# 恢复血量:{0}", addHPTotal);
                return ImpactRecover.getInstance().Execute(target, addHPTotal, null, true, false);
            }
            return null;
            
        }

        public static Impact268_ReflectAddHealth getInstance()
        {
            if (instance == null)
            {
                instance = new Impact268_ReflectAddHealth();
            }
            return instance;
        }

    }
}
