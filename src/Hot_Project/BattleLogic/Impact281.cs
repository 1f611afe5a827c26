/*
 * Raises the battle's round limit based on how many heroes share the caster's family and returns
 * an Impact281AnimParam holding the new limit and the current round count for the UI. Execute
 * writes model.ExtraRoundLimit, and ExecuteAnim later shows the hit effect and pushes the two
 * numbers to the battle scene.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 基础效果组17：回合数上限加成
    /// </summary>
    public class Impact281 : ImpactFuncInterface
    {
        private static Impact281 instance;

        public object Execute(AbstractBattleUnit cast, ConfImpact confImpact, BattleLogicModel model)
        {
            // A caster on the enemy side changes nothing and returns null.
            if (cast.isEnemy())
            {
                //怪物方无法触发
                return null;
            }

            var family = cast.getFamily();

            // A family of 0 ends the effect without touching the limit.
            if (family == 0) return null;

            var heroCount = 0;
            if (model._memberHeroCount.ContainsKey(family))
            {
                heroCount = model._memberHeroCount[family];
            }

            // One hero gives data1; more heroes give (count - 1) × data2, so 3 heroes with data2
            // of 2 give 4; zero heroes give 0. The value is assigned rather than added, so a later
            // call replaces it.
            var extraRoundLimit = 0;
            if (heroCount == 1)
                extraRoundLimit = confImpact.data1;
            else if (heroCount > 1)
                extraRoundLimit = (heroCount - 1) * confImpact.data2;
            model.ExtraRoundLimit = extraRoundLimit;


            // RoundLimit is read after ExtraRoundLimit is set, so it already includes the bonus.
            var animParam = new Impact281AnimParam()
            {
                RoundLimit = model.GetRoundLimit(),
                RoundTimesInput = (int)model.roundTimesInput,
                Impact = confImpact,
                Target = BattleUnitPos.Allocate(cast),
            };
            return animParam;
        }

        public static Impact281 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact281();
            }

            return instance;
        }
    }

    public class Impact281AnimParam : AnimParamBase
    {
        public int RoundLimit;
        public int RoundTimesInput;
        public BattleUnitPos Target;
        public ConfImpact Impact;
        /// <summary>
        /// The hit effect plays only when the caster's view unit is found, after delayEffect2
        /// milliseconds. The round-limit display is updated either way.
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

            HotSingleton<BattleManager>.Instance.BattleScene.SetRoundLimitData(RoundLimit, RoundTimesInput);

            yield return null;
        }
    }
}
