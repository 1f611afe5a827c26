/*
 * Computes one measured quantity of a battle unit and compares it with a configured number.
 * ConditionBase.Match picks the comparison from a rule value, and each subclass only supplies
 * GetCurValue. The measured quantities are a random roll, a debuff count, buff-adjusted attack or
 * defence, max power, HP percent, HP and relation. Attack and defence add up buff modifiers into
 * one percentage and one flat sum. Positive and negative percentages are also kept apart, so that
 * a talent buff can rescale each side on its own.
 */
using System;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public abstract class ConditionBase
    {
        /// <summary>
        /// Returns the quantity for unit t. Match and the friend helpers call it once for each unit
        /// they inspect, so its cost and any side effects repeat for every friend checked.
        /// </summary>
        public abstract int GetCurValue(AbstractBattleUnit t, BattleLogicModel model);

        /// <summary>
        /// Any rule value not listed logs an error and yields false instead of throwing.
        /// </summary>
        public virtual bool Match(AbstractBattleUnit t, MatchRuleType matchType, int val, BattleLogicModel model)
        {
            switch (matchType)
            {
                case MatchRuleType.Greater:
                    return GetCurValue(t, model) > val;
                case MatchRuleType.Less:
                    return GetCurValue(t, model) < val;
                // The friend rules compare a 1/0 flag rather than the value itself: val 1 asks
                // whether t holds the top (or bottom) value among living friends, and val 0 asks
                // whether it does not.
                case MatchRuleType.MaxOnFriend:
                    return GetMaxOnFriend(t, model) == val;
                case MatchRuleType.MinOnFriend:
                    return GetMinOnFriend(t, model) == val;
                // RelationOnEnemy is evaluated exactly like Equal here, against t's own value.
                case MatchRuleType.RelationOnEnemy:
                    return GetCurValue(t, model) == val;
                case MatchRuleType.Equal:
                    return GetCurValue(t, model) == val;
                default:
                    HotLog.Error("没有添加的判别关系类型data2:{0}", matchType);
                    return false;
            }
        }

        /// <summary>
        /// Returns 1 unless another living friend has a strictly smaller value, so ties count as
        /// the minimum. For t=5, friends 5 and 7 give 1, while friends 4 and 7 give 0. t itself is
        /// skipped if the list contains it, and an empty list yields 1.
        /// </summary>
        protected int GetMinOnFriend(AbstractBattleUnit t, BattleLogicModel model)
        {
            int myVal = GetCurValue(t, model);
            List<AbstractBattleUnit> frients = model.GetAliveFriend(t);
            for (int i = 0; i < frients.Count; i++)
            {
                AbstractBattleUnit f = frients[i];
                if (f != t)
                {
                    if (myVal > GetCurValue(f, model))
                    {
                        return 0;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Mirror of GetMinOnFriend: returns 1 unless another living friend is strictly larger. For
        /// t=8, friends 8 and 3 give 1, and a friend with 9 gives 0.
        /// </summary>
        protected int GetMaxOnFriend(AbstractBattleUnit t, BattleLogicModel model)
        {
            int myVal = GetCurValue(t, model);
            List<AbstractBattleUnit> frients = model.GetAliveFriend(t);
            for (int i = 0; i < frients.Count; i++)
            {
                AbstractBattleUnit f = frients[i];
                if (f != t)
                {
                    if (myVal < GetCurValue(f, model))
                    {
                        return 0;
                    }
                }
            }

            return 1;
        }
    }

    public class Condition4Random : ConditionBase
    {
        /// <summary>
        /// Each call takes a new draw from the model's random source, bounded by 100 and tagged
        /// ConditionRandom. Repeated calls therefore differ, and a friend rule draws once per
        /// friend, which shifts the random sequence for later draws.
        /// </summary>
        public override int GetCurValue(AbstractBattleUnit t, BattleLogicModel model)
        {
            int result = model.rand.nextInt(model, 100, BattleRandomType.ConditionRandom);
            HotLog.Info("随机出来的值{0}", result);
            return result;
        }
    }

    public class Condition4DebuffTotal : ConditionBase
    {
        /// <summary>
        /// Counts buffs where either buffType or buffType2 equals 2. A buff that matches both
        /// fields is still counted once.
        /// </summary>
        public override int GetCurValue(AbstractBattleUnit t, BattleLogicModel model)
        {
            int result = 0;
            var buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff b = buffs[i];
                if (b.getConf().buffType == 2 || b.getConf().buffType2 == 2)
                {
                    result++;
                }
            }

            HotLog.Info("debuff数量{0}", result);
            return result;
        }
    }

    public class Condition4AtkWithBuff : ConditionBase
    {
        /// <summary>
        /// Sums buff effects on attack. persent starts at 100 and collects additive percentages,
        /// and flatNum collects flat additions. addPers and subPers hold the positive and negative
        /// percentages separately for the Impact463 path at the end. Level values are read as
        /// num[level-1] and rate[level-1], so buff levels start at 1.
        /// </summary>
        public override int GetCurValue(AbstractBattleUnit h, BattleLogicModel model)
        {
            int flatNum = 0;
            int persent = 100;
            int addPers = 0;
            int subPers = 0;
            // These hold the last matching buff of each type in list order; an earlier buff of the
            // same type is overwritten and ignored.
            BattleBuff attackDisAddBuff = null;
            BattleBuff attackCloserDisAddBuff = null;
            BattleBuff atkDebufBuff = null;
            int uncleanDebuffCount = 0;
            var buffs = h.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff b = buffs[i];
                ConfImpact ci = b.getConf();
                if (b.getType() == (int)ImpactType.BUFFS_ADD_ATK)
                {
                    atkDebufBuff = b;
                }

                // Counts visible buffs with impactType 1 and a nonzero buffGroup. The count is
                // used only if a BUFFS_ADD_ATK buff was found.
                if (b.getConf().impactType == 1 && b.getConf().hide != 1 && b.getConf().buffGroup != 0)
                {
                    uncleanDebuffCount++;
                }

                if (b.getType() == (int)ImpactType.ATK_BUFF || b.getType() == (int)ImpactType.DE_ATK_BUFF)
                {
                    // The level value grows by data1 for each attack made or received. With rate
                    // 10, 2 attacks made, 1 received and data1 2, the percentage gains 10+3*2 =
                    // 16. Flat num grows the same way.
                    flatNum += ci.num[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    persent += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    // The sign of this buff's total percentage decides whether it is added to
                    // addPers or to subPers.
                    if (ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1 >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    }

                }
                else if (b.getType() == (int)ImpactType.Impact316_InfluencePowerSpeed)
                {
                    // Same growth as the branch above, but scaled per hit by data2 instead of
                    // data1.
                    flatNum += ci.num[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data2;
                    persent += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data2;
                    if (ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data2 >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data2;
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data2;
                    }
                }
                else if (b.getType() == (int)ImpactType.SHITAILONG_ATK)
                {
                    attackDisAddBuff = b;
                }
                else if (b.getType() == (int)ImpactType.COMMON_ATTACK_ADD)
                {
                    attackCloserDisAddBuff = b;
                }
                else if (b.getType() == (int)ImpactType.ADD_BUFF_LAYER)
                {
                    // Percentage times stack count AddNumber. It is not split into addPers or
                    // subPers, so the Impact463 recomputation below leaves it out.
                    persent += ci.rate[b.getLevel() - 1] * b.AddNumber;
                }
                else if (b.getType() == (int)ImpactType.BUFF_ADD_ATK)
                {
                    // The first stack gives the level rate and each further stack adds data1: rate
                    // 10, data1 5 and AddNumber 3 give +20. The add/sub split below records
                    // rate*AddNumber instead, which is 30 here.
                    int extraStacks = Math.Max(b.AddNumber - 1, 0);
                    persent += ci.rate[b.getLevel() - 1] + extraStacks * b.getConf().data1;

                    if (ci.rate[b.getLevel() - 1] * b.AddNumber >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1] * b.AddNumber;
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1] * b.AddNumber;
                    }
                }
                else if (b.getType() == (int)ImpactType.ADD_ATK_TARGET_LESS_HP)
                {
                    flatNum += ci.num[b.getLevel() - 1];
                    persent += ci.rate[b.getLevel() - 1];

                    if (ci.rate[b.getLevel() - 1] >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1];
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1];
                    }
                }
                else if (b.getType() == (int)ImpactType.Impact285_ATK_BUFF)
                {
                    if (b.getAttackedNum() > 0)
                    {
                        // Grows with hits taken. If its size exceeds |data2|, it is replaced by
                        // data2 itself, sign included. For example, rate 5 plus 4 hits times data1
                        // 10 gives 45; with data2 30 the result is 30.
                        int tmpP = ci.rate[b.getLevel() - 1] + b.getAttackedNum() * b.getConf().data1;
                        if (Math.Abs(tmpP) > Math.Abs(b.getConf().data2))
                        {
                            tmpP = b.getConf().data2;
                        }

                        persent += tmpP;
                        if (tmpP >= 0)
                        {
                            addPers += tmpP;
                        }
                        else
                        {
                            subPers += tmpP;
                        }
                    }
                    else
                    {
                        // With no hits taken yet, only the level rate applies.
                        persent += ci.rate[b.getLevel() - 1];
                        if (ci.rate[b.getLevel() - 1] >= 0)
                        {
                            addPers += ci.rate[b.getLevel() - 1];
                        }
                        else
                        {
                            subPers += ci.rate[b.getLevel() - 1];
                        }
                    }
                }
                else if (b.getType() == (int)ImpactType.Impact416)
                {
                    persent += ci.rate[b.getLevel() - 1];
                    if (ci.rate[b.getLevel() - 1] >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1];
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1];
                    }
                }
            }

            // Resist buffs are a separate list from getBuffs. Only Impact240 is read from it here.
            var resistBuffs = h.getResistBuffs();
            for (int i = 0; i < resistBuffs.Count; i++)
            {
                BattleBuff b = resistBuffs[i];
                if (b.getType() == (int)ImpactType.Impact240_AddAtkByPercentHP)
                {
                    // Adds data1 percent of the unit's HP percentage, truncated: data1 20 at 50%
                    // HP gives 20*50/100 = +10.
                    int mhp = BattleLogicUtils.GetPropertyByType(h, BattleUnitPropertyType.HpPercent);
                    persent += (int)(b.getConf().data1 * mhp / 100f);
                    if (b.getConf().data1 * mhp >= 0)
                    {
                        addPers += (int)(b.getConf().data1 * mhp / 100f);
                    }
                    else
                    {
                        subPers += (int)(b.getConf().data1 * mhp / 100f);
                    }
                }
            }

            if (atkDebufBuff != null)
            {
                // Adds data1 for each debuff counted above: data1 5 with 3 debuffs gives +15.
                persent += atkDebufBuff.getConf().data1 * uncleanDebuffCount;
                if (atkDebufBuff.getConf().data1 * uncleanDebuffCount >= 0)
                {
                    addPers += atkDebufBuff.getConf().data1 * uncleanDebuffCount;
                }
                else
                {
                    subPers += atkDebufBuff.getConf().data1 * uncleanDebuffCount;
                }
            }

            // Applied after all other percentages, then capped so the total persent is at most
            // 100+data1. addPers records only the change actually made, which can be negative.
            // With persent 130, rate 20 and data1 40, the total becomes 140 and adds 10. Starting
            // from 150 with rate 10, the total also becomes 140, recording -10.
            if (attackDisAddBuff != null)
            {
                ConfImpact ci = attackDisAddBuff.getConf();
                int percentBefore = persent;
                persent += ci.rate[attackDisAddBuff.getLevel() - 1];
                if (persent > ci.data1 + 100)
                {
                    persent = ci.data1 + 100;
                }

                addPers += (persent - percentBefore);
            }

            // Same cap logic with this buff's own data1. It runs after the previous block, so it
            // caps the already adjusted total.
            if (attackCloserDisAddBuff != null)
            {
                ConfImpact ci = attackCloserDisAddBuff.getConf();
                int percentBefore = persent;
                persent += ci.rate[attackCloserDisAddBuff.getLevel() - 1];
                if (persent > ci.data1 + 100)
                {
                    persent = ci.data1 + 100;
                }

                addPers += (persent - percentBefore);
            }
            // Integer maths: with Atk 200, persent 150 and flatNum 10, the result is
            // 10+200*150/100 = 310.
            int result = flatNum + h.Atk * persent / 100;
            // If present with a config, Impact463 replaces the result with Atk plus separate
            // positive and negative amounts. data2 0 enlarges the positive side by data1 percent
            // of (100+addPers)% of Atk, and data2 1 does the same for the negative side. Example:
            // Atk 200, addPers 50, data1 20 and data2 0 give addValue 100+60 = 160.
            BattleBuff uniqueBuff = h.GetResistBuffWithType((int)ImpactType.Impact463_TroppTalentSkill1);
            if (uniqueBuff != null)
            {
                ConfImpact ci = uniqueBuff.getConf();
                if (ci != null)
                {
                    int addValue = (int)(h.Atk * addPers / 100f);
                    int subValue = (int)(h.Atk * subPers / 100f);
                    if (ci.data2 == 0 && addPers != 0)
                    {
                        addValue += (int)(h.Atk * (100 + addPers) / 100f * ci.data1 / 100f);
                    }
                    else if (ci.data2 == 1 && subPers != 0)
                    {
                        // Limits the negative percentage to -100, so the (100+subPers) factor
                        // cannot go below zero.
                        if(subPers <= -100)
                        {
                            subPers = -100;
                        }
                        subValue += (int)(h.Atk * (100 + subPers) / 100f * ci.data1 / 100f);
                    }

                    result = flatNum + h.Atk + addValue + subValue;
                }
            }
            // Attack is never reported below 1, even when the debuffs outweigh it.
            if (result <= 0)
            {
                result = 1;
            }

            return result;
        }
    }

    public class Condition4DefWithBuff : ConditionBase
    {
        /// <summary>
        /// Same scheme as the attack version for defence, with float maths and floor rounding, a
        /// minimum result of 10, and Impact464 as the rescaling buff.
        /// </summary>
        public override int GetCurValue(AbstractBattleUnit h, BattleLogicModel model)
        {
            int flatNum = 0;
            int persent = 100;
            int addPers = 0;
            int subPers = 0;
            var buffs = h.getBuffs();
            int result;
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff b = buffs[i];
                // These four types share the hit-growth formula scaled by data1.
                if (b.getType() == (int)ImpactType.DEF_BUFF || b.getType() == (int)ImpactType.TALENTS_Protect_73
                    || b.getType() == (int)ImpactType.DE_DEFEND_BUFF || b.getType() == (int)ImpactType.Impact429)
                {
                    ConfImpact ci = b.getConf();
                    flatNum += ci.num[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    persent += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    if (ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1 >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1] + (b.getAttackNum() + b.getAttackedNum()) * b.getConf().data1;
                    }

                    // A DEF_BUFF with data6 3 also adds data5 for each remaining count: data5 4
                    // with 3 left gives +12.
                    if (b.getType() == (int)ImpactType.DEF_BUFF && b.getConf().data6 == 3)
                    {
                        persent += ci.data5 * b.getLeftCountNum();
                        if (ci.data5 * b.getLeftCountNum() >= 0)
                        {
                            addPers += ci.data5 * b.getLeftCountNum();
                        }
                        else
                        {
                            subPers += ci.data5 * b.getLeftCountNum();
                        }
                    }
                }

                if (b.getType() == (int)ImpactType.Impact515_BrightMemoryBuff)
                {
                    ConfImpact ci = b.getConf();
                    flatNum += ci.num[b.getLevel() - 1];
                    persent += ci.rate[b.getLevel() - 1];

                    if (ci.rate[b.getLevel() - 1] >= 0)
                    {
                        addPers += ci.rate[b.getLevel() - 1];
                    }
                    else
                    {
                        subPers += ci.rate[b.getLevel() - 1];
                    }
                }

                // The level rate plus matchItemCount times data2, clamped to the range -data3 to
                // data3. With rate -10, 5 items and data2 -4 the sum is -30; with data3 25 it
                // becomes -25.
                if (b.getType() == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
                {
                    ConfImpact ci = b.getConf();
                    int value = ci.rate[b.getLevel() - 1];
                    int addvalue = b.matchItemCount * ci.data2;
                    int sumValue = value + addvalue;
                    if (sumValue > 0)
                    {
                        if (sumValue > ci.data3)
                        {
                            sumValue = ci.data3;
                        }
                    }
                    else
                    {
                        if (sumValue < -ci.data3)
                        {
                            sumValue = -ci.data3;
                        }
                    }
                    persent += sumValue;

                    if (sumValue >= 0)
                    {
                        addPers += sumValue;
                    }
                    else
                    {
                        subPers += sumValue;
                    }
                }

                // Adds data1 to the percentage but not to addPers or subPers, so the Impact464
                // path below does not include it.
                if (b.getType() == (int)ImpactType.ARMOUR_PIERCING_198)
                {
                    ConfImpact ci = b.getConf();
                    persent += ci.data1;
                }   
                // Same capping as Impact285 in the attack version. Neither branch feeds addPers or
                // subPers.
                if (b.getType() == (int)ImpactType.Impact286_DEF_BUFF)
                {
                    ConfImpact ci = b.getConf();
                    if (b.getAttackedNum() > 0)
                    {
                        int tmpP = ci.rate[b.getLevel() - 1] + b.getAttackedNum() * b.getConf().data1;
                        if (Math.Abs(tmpP) > Math.Abs(b.getConf().data2))
                        {
                            tmpP = b.getConf().data2;
                        }

                        persent += tmpP;
                    }
                    else
                    {
                        persent += ci.rate[b.getLevel() - 1];
                    }
                }
            }

            // With Def 100, persent 125 and flatNum 3, the result is floor(3+100*1.25) = 128.
            result = (int)Math.Floor(flatNum + h.getDef() * (persent / 100f));
            // Impact464 recomputes the percentage from addPers and subPers alone. With data2 0,
            // addPers 30 and data1 50, final_addPers becomes 30+130*50/100 = 95, so Def is
            // multiplied by 1.95.
            BattleBuff uniqueBuff = h.GetResistBuff((int)ImpactType.Impact464_TroppTalentSkill2);
            if (uniqueBuff != null)
            {
                ConfImpact ci = uniqueBuff.getConf();
                float final_addPers = addPers;
                float final_subPers = subPers;
                if (ci.data2 == 0 && addPers != 0)
                {
                    final_addPers += (100 + final_addPers) * ci.data1 / 100;
                }
                else if (ci.data2 == 1 && subPers != 0)
                {
                    if (final_subPers <= -100)
                    {
                        final_subPers = -100;
                    }
                    final_subPers += (100 + final_subPers) * ci.data1 / 100;
                }
                result = (int)Math.Floor(flatNum + h.getDef() * ((100 + final_addPers + final_subPers) / 100));
            }
            // Defence is never reported below 10.
            if (result < 10)
            {
                result = 10;
            }

            return result;
        }
    }

    public class Condition4MaxPower : ConditionBase
    {
        public override int GetCurValue(AbstractBattleUnit t, BattleLogicModel model)
        {
            // Reads the unit's max power directly; the model is not used.
            return t.getMaxPower();
        }
    }

    public class Condition4HpPercent : ConditionBase
    {
        public override int GetCurValue(AbstractBattleUnit h, BattleLogicModel model)
        {
            // Reads the HpPercent property through BattleLogicUtils, the same value Impact240 uses
            // in the attack calculation.
            return BattleLogicUtils.GetPropertyByType(h, BattleUnitPropertyType.HpPercent);
        }
    }

    public class Condition4Hp : ConditionBase
    {
        public override int GetCurValue(AbstractBattleUnit h, BattleLogicModel model)
        {
            return BattleLogicUtils.GetPropertyByType(h, BattleUnitPropertyType.Hp);
        }
    }

    public class Condition4Relation : ConditionBase
    {
        public override int GetCurValue(AbstractBattleUnit h, BattleLogicModel model)
        {
            return BattleLogicUtils.GetPropertyByType(h, BattleUnitPropertyType.Relation);
        }
    }
}
