/*
 * Logic for impact 192. It runs the effect of every unexpired buff on target now. Each triggering
 * is counted toward the maximum dot trigger count. Each buff's effect animation is collected with
 * a final snapshot of the target.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact192 : ImpactFuncInterface
    {
        private static Impact192 instance;
        public static Impact192 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact192();
            }
            return instance;
        }

        public object Execute(ConfImpact confImpact, AbstractBattleUnit target, BattleLogicModel model)
        {
            Impact192AnimParam animParam = new Impact192AnimParam();
            List<BattleBuff> ls = target.getBuffs();
            for (int i = 0; i < ls.Count; i++)
            {
                BattleBuff buff = ls[i];
                if (!buff.isExpired())
                {
                    // countBuffEffect_1 leaves its animation in CountBuffEffectParam, which is
                    // read right after each call.
                    target.countBuffEffect_1(buff, true);
                    buff.RecordMaxDotTriggerCount(model, target.isMonster(), true);
                    if (animParam.CountBuffEffectParamList == null)
                    {
                        // Created lazily, so the list stays null when target has no unexpired
                        // buffs.
                        animParam.CountBuffEffectParamList = new List<BattleCountBuffEffectAnimParam>();
                    }
                    animParam.CountBuffEffectParamList.Add(target.CountBuffEffectParam);
                }
            }

            // The snapshot is taken after all buff effects have run.
            animParam.t = BattleUnitSnapshot.Allocate(target);
            return animParam;
        }
    }
}
