/*
 * With a chance set by how many units share the caster's family on its side, runs the cell
 * enhancement of Impact222 using the impact named by data1. The result is wrapped in an
 * Impact282AnimParam, which plays the caster's hit effect and then the nested Impact222 animation.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 基础效果组18：同阵营强化对应颜色宝珠
    /// </summary>
    public class Impact282 : ImpactFuncInterface
    {
        private static Impact282 instance;

        public object Execute(AbstractBattleUnit cast, ConfImpact confImpact, BattleLogicModel model)
        {
            var family = cast.getFamily();

            if (family == 0) return null;

            var heroCount = 0;
            // Enemy casters count from the enemy family table and all others from the hero table;
            // a family missing from the table counts as 0.
            if (cast.isEnemy())
            {
                if (model._memberEnemyCount.ContainsKey(family))
                {
                    heroCount = model._memberEnemyCount[family];
                }
            }
            else
            {
                if (model._memberHeroCount.ContainsKey(family))
                {
                    heroCount = model._memberHeroCount[family];
                }
            }

            // The chance is looked up by member count minus one, so 2 members read rate[1].
            Utils.TryGetValue(confImpact.rate, heroCount - 1, out int rate);  // 概率触发
            // Because of the short-circuit, the random draw happens only when rate is positive.
            // The effect fires when the draw is at or below rate; for example, rate 30 passes on
            // draws 0 to 30.
            if (rate > 0
                && model.rand.nextInt(model, 100, BattleRandomType.ImpactRandomSuccess) <= rate)
            {
                ConfImpact impact = ConfImpact.Get(confImpact.data1);
                var reuslt = Impact222_Enhance_Match_Item_New.getInstance().Execute(cast, impact, model);

                var animParam = new Impact282AnimParam
                {
                    Impact = confImpact,
                    Target = BattleUnitPos.Allocate(cast),
                };

                // The nested animation is kept only when Impact222 returned its own anim param
                // type; otherwise just the caster's hit effect plays.
                Impact222AnimParam impact222Param = reuslt as Impact222AnimParam;
                if (impact222Param != null)
                {
                    animParam.Impact222AnimParam = impact222Param;
                }
                return animParam;
            }
            return null;
        }

        public static Impact282 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact282();
            }

            return instance;
        }
    }

    public class Impact282AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitPos Target;
        public ConfImpact Impact;
        public Impact222AnimParam Impact222AnimParam;

        /// <summary>
        /// Shows the hit effect on the caster after delayEffect2 milliseconds, then yields the
        /// nested Impact222 animation so it finishes before this one ends.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman targetUnit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);

            if (targetUnit != null)
            {
                ConfImpact confImpact = Impact;
                if (confImpact.delayEffect2 > 0)
                {
                    yield return new UnityEngine.WaitForSeconds((float)confImpact.delayEffect2 / 1000);
                }
                if (confImpact.hitEffect.Length > 0)
                {
                    MatchEffectManager.showSKillEffect(targetUnit, confImpact.hitEffect[0]);
                }
            }
            if (Impact222AnimParam != null)
            {
                yield return Impact222AnimParam.ExecuteAnim();
            }
        }
    }
}
