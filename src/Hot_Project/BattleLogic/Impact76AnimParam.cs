/*
 * Client animation for the talent in Impact76. It looks up the displayed unit, syncs it to the
 * snapshot, and resolves the talent skill's first enemy impact. If the skill, its impactEnemy list
 * or the impact is missing, it logs an error and stops. Otherwise it shows the hit effect and an
 * effect_talentAnimation effect named from the talent id, waiting delayEffect2 milliseconds first
 * when that value is positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 英雄天赋加速竞速
    /// heroTalent/2/birdBase
    /// </summary>
    public class Impact76AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;


        public override IEnumerator ExecuteAnim()
        {
            var myHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (myHuman == null)
                yield break;

            myHuman.SyncWithLogic(Mine);

            var confSkill = ConfSkill.Get(myHuman.TalentsSkillId);
            
            if (confSkill == null)
            {
                HotLog.Error($"英雄或怪物:{myHuman.GetConfSn}的天赋技能有问题,skill表没有sn;{myHuman.TalentsSkillId}");
                yield break;
            }
            
            if (confSkill.impactEnemy == null || confSkill.impactEnemy.Length == 0)
            {
                HotLog.Error($"skill表的sn:{confSkill.sn}中配置的数据impactEnemy数组为空或者长度为0");
                yield break;
            }
            
            var myImpact = ConfImpact.Get(confSkill.impactEnemy[0]);
            if (myImpact == null)
            {
                HotLog.Error($"impact表没有sn:{confSkill.impactEnemy[0]}");
                yield break;
            }

            // Both branches show the same effects. Only a positive delay adds a wait in front of
            // them.
            if (myImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(myHuman, myImpact.hitEffect[0], myImpact.delayEffect2);

                // Talent id 1007 gives 7 here, so the effect played is effect_talentAnimation7.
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
