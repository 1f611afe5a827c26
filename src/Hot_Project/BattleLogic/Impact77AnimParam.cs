/*
 * Client animation for Impact77. It syncs the target's displayed unit and calls DodgeDamage. It
 * then shows the hit effect of the talent skill's first friendly impact and the
 * effect_talentAnimation effect, waiting delayEffect2 milliseconds first when that value is
 * positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 无畏（闪避伤害）
    /// heroTalent/2/avoidDamage
    /// </summary>
    public class Impact77AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            // t is not declared in this class. Impact77 fills it with a snapshot of the defending
            // unit.
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);
            target.DodgeDamage();

            var confSkill = ConfSkill.Get(target.TalentsSkillId);
            var myImpact = ConfImpact.Get(confSkill.impactFriend[0]);

            // 延迟
            if (myImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, myImpact.hitEffect[0], myImpact.delayEffect2);

                // Talent 1008 gives 8 here, so the effect played is effect_talentAnimation8.
                var talentsSkillId = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, $"effect_talentAnimation{talentsSkillId}");
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, myImpact.hitEffect[0], myImpact.delayEffect2);

                var talentsSkillId = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, $"effect_talentAnimation{talentsSkillId}");
            }
        }
    }
}
