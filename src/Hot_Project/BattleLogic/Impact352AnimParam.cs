/*
 * Replays self-inflicted damage on the unit in snapshot t. It syncs the unit, then starts the hurt
 * animation coroutine. It also shows the damage text, refreshes HP and plays the hurt movie, all
 * using the stored ConfImpact.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 治疗反噬
    /// </summary>
    public class Impact352AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public HurtDataAnimParam hurtDataAnim;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            if (hurtDataAnim != null)
            {
                // All hurt visuals, including the damage text, depend on a hurt animation param
                // being present.
                if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, ConfImpact));
                    if (battleHuman != null)
                        battleHuman.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime,
                            ConfImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null,
                            null, ConfImpact.buffIcon);
                    if (battleHuman != null) battleHuman.GetUI().RefreshHp();

                    battleHuman?.HurtMovie(null);
                }
            }
        }
    }
}
