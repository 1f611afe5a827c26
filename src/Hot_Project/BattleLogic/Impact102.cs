/*
 * Implements an equipment talent that may clear a unit's debuffs after it is hit by a normal
 * attack. LogicFun checks that the talent impact is CLEAR_DEBUFF_HURT. It rolls the talent rate
 * only while the unit is flagged as normally attacked, alive and debuffed, resets that flag, and
 * clears debuffs on a hit. Execute wraps a success in an Impact102AnimParam and moves the unit's
 * pending clearBuffEffectAnimParam into it. ExecuteAnim syncs the visible unit, waits delayEffect2
 * ms, plays the effects and the white flash, refreshes buff icons and starts the bundled same-time
 * animation.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact102 : ImpactFuncInterface
    {
        private static Impact102 instance;

        private bool LogicFun(AbstractBattleUnit t, BattleLogicModel model)
        {
            ConfImpact impact  = t.getEquipmentSkillTalentImpact();
            if (impact == null || impact.type != (int)ImpactType.CLEAR_DEBUFF_HURT)
            {
                return false;
            }

            int equSkillId = t.getEquipmentSkillTalentId();

            bool isHit = false;
            // The flag is reset here whether or not the roll runs, so one normal attack gives at
            // most one chance. If the unit was not normally attacked, isHit stays false and
            // nothing is cleared.
            if (t.IsNormalAttcked)
            {
                if (t.Hp > 0 && t.haveDeBuff() && impact.talentRate.Length > 0)
                {
                    int confId = t.getConfId();
                    int pos = t.getPosition();
                    bool isMonster = t.isMonster();
                    isHit = BattleLogicUtils.isSuccess(model, impact.talentRate[0], model.rand, BattleRandomType.EQUIPMENT_HIT, confId, pos,
                        isMonster, equSkillId);
                    if (isHit && model.pushLog)
                    {
                        // The log entry holds the unit's config id, its position, its side (1 for
                        // a monster, 2 otherwise) and the equipment skill id.
                        model.detailLogs.Add(new BattleServerDetailLog((int)SkillLog.EFFECT_4,
                            new int[] { confId, pos, isMonster ? 1 : 2, equSkillId}));
                    }
                }
                t.setNormalAttacked(false);
            }

            if (!isHit)
            {
                return false;
            }

            // Execute reads t.clearBuffEffectAnimParam right after this returns true, to animate
            // the clear.
            t.clearDebuff();
            return true;
        }

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect,
            AbstractBattleUnit t, ConfImpact confImpact, int level, BattleLogicModel model)
        {
            if (t == null)
            {
                return null;
            }

            if (LogicFun(t, model))
            {
                Impact102AnimParam animParam = new Impact102AnimParam
                {
                    IsSuccess = true, t = BattleUnitSnapshot.Allocate(t), ConfImpact = t.getEquipmentSkillTalentImpact()
                };

                if (t.clearBuffEffectAnimParam != null)
                {
                    // The field is nulled once moved, so a later read of
                    // t.clearBuffEffectAnimParam does not attach this animation a second time.
                    animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }

                return animParam;
            }

            return null;
        }

        public static Impact102 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact102();
            }
            
            return instance;
        }
    }

    public class Impact102AnimParam : BaseBattleImpactAnimParam
    {
        public bool IsSuccess;
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            // IsSuccess is set only by Execute on success. A param built any other way plays
            // nothing.
            if (!IsSuccess || t == null)
            {
                yield break;
            }

            BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }

            target.SyncWithLogic(t);
            if (ConfImpact != null)
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    // A delayEffect2 of 300 waits 0.3 s before the effects. The same value is
                    // still passed to showSKillEffectNew.
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                }

                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
                
                ShowWhiteColor(ConfImpact, target);
                
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }

            // Buff icons are refreshed even without a ConfImpact, because the debuffs were already
            // removed in the logic step.
            target.refreshBuffUI();
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene
               .StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
    
}
