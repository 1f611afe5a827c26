/*
 * Plays one extra-damage hit of the debuff-transfer impact on its target. It resolves the target's
 * view object and syncs it to the logic snapshot. When hurt data is present, it starts the hurt
 * animation on the scene, shows the damage numbers using the impact's hit settings, refreshes the
 * HP bar and plays the hurt motion.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact333AnimParamItem : BaseBattleImpactAnimParam
    {
        public HurtDataAnimParam hurtDataAnimParam;
        public ConfImpact ConfImpact;
        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
            {
                yield break;
            }
            BattleHuman battleHuman = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);

            // Without hurt data only the sync happens. The hurt animation coroutine runs on its
            // own while the remaining steps continue at once.
            if (hurtDataAnimParam != null && hurtDataAnimParam.BattleUnitHurtAnimParam != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam, ConfImpact));
                if (battleHuman != null)
                    battleHuman.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null, ConfImpact.buffIcon, "");
                if (battleHuman != null) battleHuman.GetUI().RefreshHp();
                battleHuman?.HurtMovie(null);
            }
        }
    }
}
