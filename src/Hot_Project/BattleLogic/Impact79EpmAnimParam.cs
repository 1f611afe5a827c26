/*
 * Client animation for Impact79Epm. It looks up and syncs both the target and the caster, stopping
 * if either is not displayed. It then plays the equipment skill's captured effect animation as a
 * nested coroutine.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact79EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        
        /// <summary>
        /// Set only when LogicFun returned a non-null animation.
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
