/*
 * Client animation for Impact76Epm. It finds and syncs the owner's displayed unit, then shows its
 * equipment talent effect, waiting delayEffect2 milliseconds first when that value is positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact76EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        
        public override IEnumerator ExecuteAnim()
        {
            var heroHeroMine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (heroHeroMine == null)
                yield break;
            
            heroHeroMine.SyncWithLogic(Mine);

            // The delay comes from the unit's equipment talent impact, not from a skill table
            // lookup as in the talent animations.
            var myImpact = heroHeroMine.GetEquipmentSkillTalentImpact();
            if (myImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew2(heroHeroMine, heroHeroMine.GetEquipmentSkillTalentEffect());
            }
            else
            {
                MatchEffectManager.showSKillEffectNew2(heroHeroMine, heroHeroMine.GetEquipmentSkillTalentEffect());
            }
        }
    }
}
