/*
 * Plays a damage hit from caster Mine onto target t. It syncs both units, shows hitEffect[0], and
 * starts the optional Impact102 animation and the hurt animation as detached coroutines. It then
 * pushes the damage numbers and hurt movie to the target's UI. It ends at once, so a caller
 * yielding on it does not wait for any of those animations.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project;

public class Impact130AnimParam : BaseBattleImpactAnimParam
{
    public BattleUnitSnapshot Mine;
    public ConfImpact ConfImpact;
    public int Damage;
    public int PlayDamage;
    public Impact102AnimParam Impact102AnimParam;
    public BattleUnitHurtAnimParam MBattleUnitHurtAnimParam;
    public override IEnumerator ExecuteAnim()
    {
        var controller = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
        controller?.SyncWithLogic(t);
        var human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
        human?.SyncWithLogic(Mine);
        ConfImpact confImpact = ConfImpact;
        // Reads hitEffect[0] without a length check, so the config needs at least one hit effect.
        MatchEffectManager.showSKillEffect(controller, confImpact.hitEffect[0], confImpact.delayEffect2, human);
        if (Impact102AnimParam != null)
        {
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(Impact102AnimParam.ExecuteAnim());
        }
        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(MBattleUnitHurtAnimParam, confImpact));
        // Damage and PlayDamage go to the UI together with the config's hit count, hit time and
        // delay, which pace the numbers.
        controller?.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, Damage, PlayDamage);
        controller?.HurtMovie(null);
        yield break;
    }
}
