/*
 * Resolves the class talent with skill id 1002, which can make the target t immune to an incoming
 * impact. Execute wraps its work between startTalentLog and endTalentLog and calls endTalentLog on
 * every return path. The immunity roll happens only when all bits of the incoming impact's
 * buffGroup2 are present in the talent impact's data1 mask. The result leaves through
 * IsImmuneSuccess. An Impact71AnimParam is returned only on success, and the view uses it to play
 * the talent's hit effect and talent animation on t.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    //大力神
    public class Impact71 : ImpactFuncInterface
    {
        private static Impact71 instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, out bool IsImmuneSuccess)
        {
            IsImmuneSuccess = false;
            startTalentLog(model, t, 1002);
            if (elementPCount > -1 || isProtect)
            {
                endTalentLog(model, t, 1002);
                return null;
            }
            if (t.getTalentsSkillId() != 1002)
            {
                endTalentLog(model, t, 1002);
                return null;
            }
        
            ConfSkill talentConfSkill = ConfSkill.Get(t.getTalentsSkillId());
            // The talent's settings come from the first impact id in the talent skill's
            // impactFriend list.
            ConfImpact talentConfImpact = ConfImpact.Get(talentConfSkill.impactFriend[0]);

            // A buffGroup2 of 6 (binary 110) against a data1 of 14 (1110) gives 6 & 14 = 6, so the
            // roll happens. Against a data1 of 4, the result is 4, not 6, so no roll happens. A
            // buffGroup2 of 0 never qualifies.
            if (confImpact.buffGroup2 != 0 && (confImpact.buffGroup2 & talentConfImpact.data1) == confImpact.buffGroup2)
            {
                if (talentConfImpact.talentRate.Length != 0)
                {
                    // The rate is indexed by talent level minus one, so level 3 reads
                    // talentRate[2]. The level must therefore lie between 1 and talentRate.Length.
                    IsImmuneSuccess = BattleLogicUtils.isSuccess(model, talentConfImpact.talentRate[t.getTalentsSkillLv() - 1], 
                        model.rand, BattleRandomType.TALENT_HIT, t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
                }
            }
            endTalentLog(model, t, 1002);
            if (IsImmuneSuccess)
            {
                return new Impact71AnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t)
                };
            }
            return null;
        }

        public static Impact71 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact71();
            }
            return instance;
        }
    }

    public class Impact71AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            ConfSkill TalentConfSkill = ConfSkill.Get(target.TalentsSkillId);
            ConfImpact MyConfImpact = ConfImpact.Get(TalentConfSkill.impactFriend[0]);
            // delayEffect2 is divided by 1000 before the wait, so a value of 500 waits 0.5
            // seconds. After the wait, both branches show the same two effects.
            if (MyConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(MyConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                // The animation name is built from the skill id minus 1000, so skill 1002 plays
                // "effect_talentAnimation2".
                int talentAnimIndex = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, $"effect_talentAnimation{talentAnimIndex}");
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                int talentAnimIndex = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, $"effect_talentAnimation{talentAnimIndex}");
            }
        }
    }
}
