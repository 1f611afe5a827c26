/*
 * Client animation for Impact77Epm. It syncs the target's displayed unit, calls DodgeDamage, and
 * then shows the equipment talent effect. When delayEffect2 is positive it waits that many
 * milliseconds first; both branches show the same effect.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 无畏（闪避伤害）
    /// heroTalent/2/avoidDamage
    /// </summary>
    public class Impact77EpmAnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);
            target.DodgeDamage();
            
            var myImpact = target.GetEquipmentSkillTalentImpact();
            if (myImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }
            else
            {
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }
        }
    }
}
