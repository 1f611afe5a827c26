/*
 * Client animation for Impact78. It syncs the attacker's displayed unit and reads the first enemy
 * impact of its talent skill. It shows that impact's hit effect and the effect_talentAnimation
 * effect, waiting delayEffect2 milliseconds first when that value is positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact78AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        
        public override IEnumerator ExecuteAnim()
        {
            var myHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (myHuman == null)
                yield break;
            
            myHuman.SyncWithLogic(Mine);

            var confSkill = ConfSkill.Get(myHuman.TalentsSkillId);
            // This is the same impact Impact78 rolled against, so the delay and effect match the
            // logic.
            var myImpact = ConfImpact.Get(confSkill.impactEnemy[0]);

            if (myImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(myHuman, myImpact.hitEffect[0], myImpact.delayEffect2);

                // Talent 1009 gives 9 here, so the effect played is effect_talentAnimation9. Both
                // branches build the name the same way.
                var talentsSkillId = myHuman.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(myHuman, $"effect_talentAnimation{talentsSkillId}");
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(myHuman, myImpact.hitEffect[0], myImpact.delayEffect2);

                var talentsSkillId = myHuman.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(myHuman, $"effect_talentAnimation{talentsSkillId}");
            }
        }
    }
}
