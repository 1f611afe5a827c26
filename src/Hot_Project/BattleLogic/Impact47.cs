/*
 * Splits a heal on a target that carries a steal buff. When addHp is positive, the first
 * STEAL_RECEIVE buff on the target takes a percentage of the heal, and its caster receives that
 * share after the caster's own heal ban and enemy minion absorption. A passed impact292buff or the
 * caster's treat backlash debuff turns the share into damage to the caster instead. Follow-up
 * demon minion checks on the caster go into the returned Impact47AnimParam, and realRecover
 * reports what the target itself should be healed.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact47 : ImpactFuncInterface
    {
        private static Impact47 instance;

        public object Execute(AbstractBattleUnit t, int addHp, BattleBuff impact292buff, BattleLogicModel model, out int realRecover)
        {
            Impact47AnimParam mBattleImpact47AnimParam = new Impact47AnimParam();
            // cureToDamage depends only on the caller passing a non-null impact292buff, not on any
            // buff found on the caster here.
            bool cureToDamage = impact292buff != null;
            int targetRecover = addHp;
            int realCut = 0;
            realRecover = 0;
            if (addHp > 0)
            {
                List<BattleBuff> buffs = t.getBuffs();
                int i = 0;
                // The loop stops at the first STEAL_RECEIVE buff, even when its caster is missing
                // or dead, so at most one steal applies per heal.
                for (int count = buffs.Count; i < count; i++)
                {
                    BattleBuff battleBuff = buffs[i];
                    if (battleBuff.getType() == (int)ImpactType.STEAL_RECEIVE)
                    {
                        AbstractBattleUnit startHuman = battleBuff.getStartHuman();
                        if (startHuman != null && !startHuman.isDead() && startHuman.Hp > 0)
                        {
                            // rate is indexed by level minus one. Example: addHp 1000 with a rate
                            // of 30 gives realCut 300, so the target keeps 700.
                            realCut = (int)((float)addHp * (float)battleBuff.getConf().rate[battleBuff.getLevel() - 1] * 0.01f);
                            // targetRecover is fixed before the caster's own modifiers, so heal bans or
                            // absorption on the caster never give healing back to the target.
                            targetRecover = addHp - realCut;
                            realCut = BattleLogicUtils.modifyCureByBanCureBuff(realCut, startHuman);
                            realCut = startHuman.EnemyMinionAbsorbCure(realCut);
                            BattleBuff treatBacklashDebuff = startHuman.getTreatBacklashDebuff();
                            bool treatBacklash = treatBacklashDebuff != null;
                            // Exactly one outcome applies, in this order: damage from the
                            // cure-to-damage buff, flat backlash damage, or plain recovery of
                            // realCut.
                            if (cureToDamage)
                            {
                                // Example: a realCut of 300 after modifiers and a data1 of 50 give
                                // 150 damage, truncated to an int. Hurt fills realDamage and
                                // playAnimDamage, which the animation then copies.
                                float cureDamage = (float)realCut * (float)impact292buff.getConf().data1 / 100f;
                                HurtParam hurtParam = new HurtParam();
                                hurtParam.damage = (int)cureDamage;
                                hurtParam.isSpecialSkill = true;
                                startHuman.Hurt(hurtParam);
                                mBattleImpact47AnimParam.IsCureToDamage = cureToDamage;
                                mBattleImpact47AnimParam.realDamage = hurtParam.realDamage;
                                mBattleImpact47AnimParam.animDamage = hurtParam.playAnimDamage;
                                mBattleImpact47AnimParam.confImpact292 = impact292buff.getConf();
                                mBattleImpact47AnimParam.BattleUnitHurtAnimParam = startHuman.MBattleUnitHurtAnimParam;
                            }
                            else if (treatBacklash)
                            {
                                // Backlash damage is the debuff's data1 as a flat value,
                                // independent of realCut.
                                int data = treatBacklashDebuff.getConf().data1;
                                HurtParam hurtParam2 = new HurtParam();
                                hurtParam2.damage = data;
                                hurtParam2.isSpecialSkill = true;
                                startHuman.Hurt(hurtParam2);
                                mBattleImpact47AnimParam.isTreatBacklash = treatBacklash;
                                mBattleImpact47AnimParam.realDamage = hurtParam2.realDamage;
                                mBattleImpact47AnimParam.animDamage = hurtParam2.playAnimDamage;
                                mBattleImpact47AnimParam.confImpact352 = treatBacklashDebuff.getConf();
                                mBattleImpact47AnimParam.BattleUnitHurtAnimParam = startHuman.MBattleUnitHurtAnimParam;
                            }
                            else
                            {
                                startHuman.recoverNoMovie(realCut, RecoverType.RecoverSkill);
                            }
                            // This is checked after the caster's HP has changed in the steps
                            // above. When it fires, the minion list is refreshed and the caster's
                            // resulting animation params are copied.
                            if (startHuman.TriggerSpecialDemonMinionDeadSkill())
                            {
                                startHuman.RefreshMinionList();
                                mBattleImpact47AnimParam.specialDemonMinionDeadAnimParam = startHuman.specialDemonMinionDeadAnimParam;
                                mBattleImpact47AnimParam.MEnemyMinionAbsorbCureAnimParam = startHuman.MEnemyMinionAbsorbCureAnimParam;
                                mBattleImpact47AnimParam.RefreshMinionListAnimParam = startHuman.RefreshMinionListAnimParam;
                            }
                            // This runs whether or not the skill above fired. A non-null result is
                            // queued in SameTimeShow, which is created only on first use.
                            object demonMinionPowerParam = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(startHuman, model);
                            if (demonMinionPowerParam != null)
                            {
                                if (mBattleImpact47AnimParam.SameTimeShow == null)
                                {
                                    mBattleImpact47AnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                                }
                                mBattleImpact47AnimParam.SameTimeShow.Add(demonMinionPowerParam);
                            }
                        }
                        // Both paths reach here; realCut is 0 when the caster is missing or dead.
                        mBattleImpact47AnimParam.StartHuman = BattleUnitSnapshot.Allocate(startHuman);
                        mBattleImpact47AnimParam.BuffGet = realCut;
                        if (startHuman != null)
                        {
                            mBattleImpact47AnimParam.NoMovieAnimParam = startHuman.MBattleUnitRecoverNoMovieAnimParam;
                        }
                        break;
                    }
                }
            }
            // When no steal applies, or addHp is zero or negative, targetRecover stays equal to
            // addHp.
            mBattleImpact47AnimParam.RealAddHpResult = targetRecover;
            realRecover = targetRecover;
            return mBattleImpact47AnimParam;
        }

        public static Impact47 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact47();
            }
            return instance;
        }
    }
}
