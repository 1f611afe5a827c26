/*
 * Adds attack rounds to a unit and plays the matching effect. Execute skips blocked targets;
 * otherwise it adds the configured count for the given level and returns an anim param whose
 * ExecuteAnim shows the result.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactAddAttackRound : ImpactFuncInterface
    {
        private static ImpactAddAttackRound instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level)
        {
            // Only elementPCount and isProtect block here; -1 means no element effect.
            bool isImmune = elementPCount > -1 || isProtect;
            if (isImmune)
            {
                return null;
            }
            // level is 1-based: level 1 reads num[0].
            t.addAttackRound(confImpact.num[level - 1]);
            return new ImpactAddAttackRoundAnimParam() { t = BattleUnitSnapshot.Allocate(t), ConfImpact = confImpact };
        }

        public static ImpactAddAttackRound getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactAddAttackRound();
            }
            return instance;
        }
    }

    public class ImpactAddAttackRoundAnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target != null)
            {
                target.SyncWithLogic(t);
            }
            // delayEffect2 is in milliseconds and is waited out inside the coroutine before the
            // effect.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000.0f);
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            // Enemy views also call reduceRound once the effect is shown.
            if (target is BattleEnemy t2)
            {
                t2.reduceRound();
            }
        }
    }
}
