/*
 * Resolves the class talent with skill id 1005, which can let t resist an incoming impact. Execute
 * checks the gate and the talent id before calling startTalentLog, so calls that are rejected
 * early write no talent log entries. The resist roll uses the rate for t's talent level and
 * happens only when the incoming impact's buffGroup2 bits are all present in the talent impact's
 * data1 mask. The result leaves through IsSuccess. An Impact74AnimParam is returned only on
 * success, and the view uses it to show the talent hit effect and talent animation on t.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    // 不平之鸣
    public class Impact74 : ImpactFuncInterface
    {
        private static Impact74 instance;

        public object Execute(
            int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level,
            AbstractBattleUnit mine, BattleLogicModel model, out bool IsSuccess, params object[] args)
        {
            IsSuccess = false;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            // Because this check runs before startTalentLog, no endTalentLog call is needed on
            // these early returns.
            if (t.getTalentsSkillId() != 1005)
            {
                return null;
            }

            startTalentLog(model, t, 1005);
            ConfSkill talentConfSkill = ConfSkill.Get(t.getTalentsSkillId());
            ConfImpact talentConfImpact = ConfImpact.Get(talentConfSkill.impactFriend[0]);

            // A buffGroup2 of 3 against a data1 mask of 7 gives 3 & 7 = 3, so the roll happens.
            // Against a mask of 1, the result is 1, so it does not. A buffGroup2 of 0 never
            // qualifies.
            if (confImpact.buffGroup2 != 0 && (confImpact.buffGroup2 & talentConfImpact.data1) == confImpact.buffGroup2)
            {
                if (talentConfImpact.talentRate.Length != 0)
                {
                    // Talent level 1 reads talentRate[0]. The level must lie between 1 and
                    // talentRate.Length.
                    IsSuccess = BattleLogicUtils.isSuccess(model, talentConfImpact.talentRate[t.getTalentsSkillLv() - 1]
                        , model.rand, BattleRandomType.TALENT_HIT, t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
                }
                else
                {
                    // An empty rate array is a configuration error: it is logged, and IsSuccess
                    // stays false.
                    HotLog.Error("Impact表的sn:{0}配置的talentRate数组长度为0", talentConfImpact.sn);
                }
            }
            else
            {
                // An unmasked impact type is logged at info level, and IsSuccess stays false.
                HotLog.Info("无法抵御的类型,confImpact.buffGroup2:{0},掩码:{1}", confImpact.buffGroup2, talentConfImpact.data1);
            }
            endTalentLog(model, t, 1005);

            if (IsSuccess)
            {
                return new Impact74AnimParam()
                {
                t = BattleUnitSnapshot.Allocate(t)
                };
            }
            return null;
        }



        public static Impact74 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact74();
            }
            return instance;
        }
    }

    public class Impact74AnimParam : BaseBattleImpactAnimParam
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
            if (MyConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(MyConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                // Skill 1005 gives the name "effect_talentAnimation5".
                int talentAnimIndex = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, string.Format("effect_talentAnimation{0}", talentAnimIndex));
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                int talentAnimIndex = target.TalentsSkillId - 1000;
                MatchEffectManager.showSKillEffectNew2(target, string.Format("effect_talentAnimation{0}", talentAnimIndex));
            }
        }
    }

}
