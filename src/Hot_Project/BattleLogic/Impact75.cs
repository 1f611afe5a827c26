/*
 * Revives the dead unit mine through the class talent with skill id 1006. Execute goes ahead only
 * when the gate passes, mine has talent 1006, mine's Hp is 0 or below, and
 * BattleLogicUtils.isCanRevive allows a revive. It then rolls against the rate for mine's talent
 * level. On success it restores mine through recoverNoMovie, clears both dead flags, calls
 * deadGhost, and returns an Impact75AnimParam. The view uses that object to sync the unit, apply
 * the matching ghost state, and show the talent effects. The result also leaves through isSuccess.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    //永不消逝，战魂不灭
    public class Impact75 : ImpactFuncInterface
    {
        private static Impact75 instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, AbstractBattleUnit mine, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            // Any living unit (Hp above 0) is rejected, so the roll happens only for a unit that
            // has already dropped to 0 or below.
            if (elementPCount > -1 || isProtect || mine.getTalentsSkillId() != 1006 || mine.Hp > 0 || !BattleLogicUtils.isCanRevive(mine))
            {
                return null;
            }
            ConfSkill confSkill = ConfSkill.Get(mine.getTalentsSkillId());
            ConfImpact talentConfImpact = ConfImpact.Get(confSkill.impactFriend[0]);

            if (talentConfImpact.talentRate.Length != 0)
            {
                // Talent level 2 reads talentRate[1]. An empty array leaves isSuccess false, so no
                // revive happens.
                isSuccess= BattleLogicUtils.isSuccess(model, talentConfImpact.talentRate[mine.getTalentsSkillLv() - 1], 
                    model.rand, BattleRandomType.TALENT_HIT, mine.getConfId(), mine.getPosition(), mine.isMonster(), mine.getTalentsSkillId(), mine.getTalentsSkillLv());
            }
            if (isSuccess)
            {
                // The unit is recovered before its dead flags are cleared, and deadGhost runs last
                // on the revived unit.
                mine.recoverNoMovie(1,RecoverType.RecoverSkill);
                mine.setDead(false);
                mine.SetDeadLogic(false);
                mine.deadGhost();
            }

            if (isSuccess)
            {
                // The snapshot is taken from mine, so the animation syncs and ghosts the
                // revived unit.
                return new Impact75AnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine)
                };
            }
            return null;
        }

        public static Impact75 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact75();
            }
            return instance;
        }
    }

    public class Impact75AnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Mine is set only on success. A null Mine makes the coroutine do nothing.
        /// </summary>
        public BattleUnitSnapshot Mine;

        public override IEnumerator ExecuteAnim()
        {
            if (Mine != null)
            {
                BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
                if (mine == null)
                {
                    yield break;
                }
                mine.SyncWithLogic(Mine);
                // DeadGhost runs on the view unit right after the sync, before any delay or
                // effect.
                mine.DeadGhost();
                ConfSkill TalentConfSkill = ConfSkill.Get(mine.TalentsSkillId);
                ConfImpact MyConfImpact = ConfImpact.Get(TalentConfSkill.impactFriend[0]);
                if (MyConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(MyConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(mine, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                    // Skill 1006 gives the name "effect_talentAnimation6".
                    int talentAnimIndex = mine.TalentsSkillId - 1000;
                    MatchEffectManager.showSKillEffectNew2(mine, string.Format("effect_talentAnimation{0}", talentAnimIndex));
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(mine, MyConfImpact.hitEffect[0], MyConfImpact.delayEffect2, null, null);
                    int talentAnimIndex = mine.TalentsSkillId - 1000;
                    MatchEffectManager.showSKillEffectNew2(mine, string.Format("effect_talentAnimation{0}", talentAnimIndex));
                }
            }
        }
    }
}
