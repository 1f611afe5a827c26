/*
 * Drains a target's power by a percentage that grows with the caster's stack count from
 * Impact275_Accumulate. Execute computes the amount and hands it to ImpactReducePower, wrapping
 * the result in a group that Impact539AnimParam plays without blocking.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 效果等次型, 基础值+参数 * 堆叠次数, 减力
    /// </summary>
    public class Impact539_AccumulateReducePower : ImpactFuncInterface
    {
        private static Impact539_AccumulateReducePower instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, int level)
        {
            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return null;
        
            if (target == null || target.isDead() || target.Hp <= 0)
                return null;
        
            if (model == null || confImpact == null)
                return null;

            Impact539AnimParam animParam = new Impact539AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            
            // 获取堆叠层数
            var stackCount = Impact275_Accumulate.GetAccumulate(mine);
            // Stacks come from the caster, not the target, and level is 1-based. Example: rate 10,
            // data1 5 and 3 stacks give 25.
            var rate = confImpact.rate[level - 1] + confImpact.data1 * stackCount;
            // The result is negative by construction: max power 1000 at 25 gives -250. The cast
            // truncates the product before it is negated.
            var reducePowerValue = -(int)(target.getMaxPower() * rate / 100f);
        
            var impactAnimParam = ImpactReducePower.getInstance().Execute(mine, target, model, confImpact, reducePowerValue);
            if (impactAnimParam != null)
                animParam.SameTimeShow.Add(impactAnimParam);

            return animParam;
        }

        public static Impact539_AccumulateReducePower getInstance()
        {
            if (instance == null)
                instance = new Impact539_AccumulateReducePower();
            return instance;
        }
    }

    public class Impact539AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
