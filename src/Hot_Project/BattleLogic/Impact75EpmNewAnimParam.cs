/*
 * Plays the client animation for an equipment-skill revive. It looks up the displayed unit for the
 * snapshot Mine, syncs it to the logic state and calls DeadGhost. It then shows the unit's
 * equipment talent effect, waiting first when the equipment impact asks for a delay.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 装备技能 复活
    /// </summary>
    public class Impact75EpmNewAnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Snapshot of the revived unit. When it is null, the coroutine ends without doing
        /// anything.
        /// </summary>
        public BattleUnitSnapshot Mine;

        public override IEnumerator ExecuteAnim()
        {
            if (Mine != null)
            {
                var heroHeroMine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
                if (heroHeroMine == null)
                    yield break;

                heroHeroMine.SyncWithLogic(Mine);
                heroHeroMine.DeadGhost();

                var myImpact = heroHeroMine.GetEquipmentSkillTalentImpact();
                // delayEffect2 is in milliseconds, so 500 waits 0.5 seconds before the effect is
                // shown. A value of zero or below shows the same effect at once.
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
}
