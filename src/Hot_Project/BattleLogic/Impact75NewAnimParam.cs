/*
 * Client animation for the talent revive that Impact75New produces. It syncs the unit from the
 * snapshot and calls DeadGhost. If delayEffect2 is positive it waits that many milliseconds. It
 * then shows the impact's first hit effect and a talent animation effect named from the talent id.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 天赋75,复活
    /// </summary>
    public class Impact75NewAnimParam : BaseBattleImpactAnimParam
    {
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

                // 额外添加播放的技能特效
                
                var confSkill = ConfSkill.Get(heroHeroMine.TalentsSkillId);
                // Reads the first friendly impact of the unit's talent skill, which is the same
                // impact Impact75New rolls against.
                var myImpact = ConfImpact.Get(confSkill.impactFriend[0]);

                
                if (myImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(myImpact.delayEffect2 / 1000f);
                }
                MatchEffectManager.showSKillEffectNew(heroHeroMine, myImpact.hitEffect[0], myImpact.delayEffect2);

                // The effect name uses the talent id minus 1000. Id 1000 gives 0, which is mapped
                // to 6, so the effect played is effect_talentAnimation6.
                var talentsSkillId = heroHeroMine.TalentsSkillId - 1000;
                if (talentsSkillId == 0) talentsSkillId = 6;
                MatchEffectManager.showSKillEffectNew2(heroHeroMine, $"effect_talentAnimation{talentsSkillId}");
            }
        }
    }
}
