/*
 * Client step for impact 451. It finds the target from the buff snapshot and, after an optional
 * delay of delayEffect2 milliseconds, plays the first hit effect and flashes the target. It then
 * runs the buff list animation inside this coroutine, so this routine ends only after that
 * animation.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact451AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public AnimParam4Buffs AnimParam4Buffs = new AnimParam4Buffs();
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(AnimParam4Buffs.target);
            if (target == null)
                yield break;
            // The delay runs even when hitEffect is empty; for example, 1000 waits one second
            // before anything is shown.
            if (this.ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
            }

            if (this.ConfImpact.hitEffect.Length != 0)
            { 
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                ShowWhiteColor(this.ConfImpact, target);
            }
            yield return AnimParam4Buffs.ExecuteAnim();
        }
    }
}
