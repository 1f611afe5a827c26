/*
 * Client animation for Impact79. It syncs both the target and the caster from their snapshots and
 * then runs the captured skill effect animation as a nested coroutine. It stops if either
 * displayed unit is missing.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact79AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        
        /// <summary>
        /// Effect animation taken from the BattleSkill after DoEffect. A null value skips playback.
        /// </summary>
        public BattleSkillDoEffectAnimParam skillDoEffect;
        
        public override IEnumerator ExecuteAnim()
        {
            var specialUnit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            var mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (specialUnit == null || mine == null)
                yield break;
            
            specialUnit.SyncWithLogic(t);
            mine.SyncWithLogic(Mine);
            
            if (skillDoEffect != null)
            {
                yield return skillDoEffect.ExecuteAnim();
            }
        }
    }
}
