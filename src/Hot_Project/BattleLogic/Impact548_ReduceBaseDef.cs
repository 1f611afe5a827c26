/*
 * Lowers a unit's defense by a configured amount while keeping the total reduction from one config
 * type under the cap data1. The running total is read with getReducedDef, and the new amount is
 * stored with setReducedDef under confImpact.type. Impact548AnimParam then syncs the view to a
 * snapshot of the unit.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 减防御基础值
    /// </summary>
    public class Impact548_ReduceBaseDef : ImpactFuncInterface
    {
        private static Impact548_ReduceBaseDef instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, int level)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;

            if (model == null)
                return null;

            if (confImpact == null)
                return null;

            int reduceValue = target.getReducedDef(confImpact.type);
            if (reduceValue >= confImpact.data1)        // 该状态初次达到上限的回合
                return null;

            // Flat num plus rate times current defense, both taken at the 1-based level. A result
            // of zero or less changes nothing.
            var subDef = confImpact.num[level-1] + confImpact.rate[level-1] * target.getDef();
            if (subDef <= 0)
                return null;

            Impact548AnimParam animParam = new Impact548AnimParam();
            if (reduceValue + subDef > confImpact.data1)       // 超过上限
            {
                // Clips the amount to what is left under the cap: a cap of 100, 80 already taken
                // and 50 computed give 20.
                subDef = confImpact.data1 - reduceValue;
            }
            target.SetDef(target.getDef() - subDef);    // 防御力< 0 无影响
            target.setReducedDef(confImpact.type, subDef);      // 配置id做key
            animParam.target = BattleUnitSnapshot.Allocate(target);

            return animParam;
        }

        public static Impact548_ReduceBaseDef getInstance()
        {
            if (instance == null)
                instance = new Impact548_ReduceBaseDef();
            return instance;
        }
    }
    
    public class Impact548AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot target;
        
        public override IEnumerator ExecuteAnim()
        {
            // Finds the view unit for the snapshot and copies the logic values onto it; does
            // nothing if none matches.
            var value = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (value != null)
                value.SyncWithLogic(target);
            
            yield break;
        }
    }
}
