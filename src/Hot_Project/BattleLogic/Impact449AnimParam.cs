/*
 * Replays a change to a unit's Universe Core tally. It starts the resist-buff animation, then
 * updates the family icon text of the target, which must be an enemy or a hero. Finally it plays
 * the first hit effect from the config and flashes the target. When delayEffect2 is positive it
 * first waits that many milliseconds; for example, 500 gives a 0.5 second wait.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact449AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public AnimParam4ResistBuffs RecordHurtParam;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (RecordHurtParam == null)
                yield break;

            // This is started as its own coroutine, so the icon update and hit effect below do not
            // wait for it.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RecordHurtParam.ExecuteAnim());

            BattleUnitSnapshot battleUnitSnapshot = RecordHurtParam.target;

            if (battleUnitSnapshot == null)
                yield break;
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(battleUnitSnapshot);
            if (target == null)
                yield break;
            if(target is BattleEnemy enemyTarget)
            {
                enemyTarget.UpdateFamilyIconText();
            }
            else if(target is BattleHeroData heroTarget)
            {
                heroTarget.UpdateFamilyIconText();
            }
            else
            {
                // Units of any other kind stop here, and no hit effect is played.
                yield break;
            }

            if (ConfImpact == null)
                yield break;

            // An empty hitEffect array skips the visual; only the first entry is ever used.
            if (this.ConfImpact.hitEffect.Length != 0)
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);

                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }

            yield return null;
        }

    }
}
