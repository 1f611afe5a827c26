/*
 * Decides whether a unit ignores an incoming effect because of a RESIST_DEMANA_SKILL_2 impact.
 * Execute returns nothing when the element or protect flags already block the effect. Otherwise
 * LogicFunNew searches the unit's own buffs and, if none match, the friend impacts of its minions'
 * special skills. A match sets isSuccess and yields an Impact99AnimParam.
 */
using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 攻击免疫
    /// </summary>
    public class Impact99 : ImpactFuncInterface
    {        
        private static Impact99 instance;
        /// <summary>
        /// A candidate counts when confImpact is null, or when confImpact.resistGroup is nonzero
        /// and all its bits are set in the candidate's data1: resistGroup 6 passes with data1 14
        /// and fails with data1 4. A candidate whose nonzero buffGroup2 bits are all present in
        /// talentsPassType gives no match. A negative talentsPassType is treated as 0.
        /// </summary>
        private bool LogicFunNew(int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact)
        {
            bool ret = false;
            var buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getType() == (int)ImpactType.RESIST_DEMANA_SKILL_2)
                {
                    if (confImpact != null)
                    {
                        if (confImpact.resistGroup == 0 || (confImpact.resistGroup & buff.getConf().data1) != confImpact.resistGroup)
                        {
                            continue;
                        }

                        talentsPassType = Math.Max(talentsPassType, 0);
                        if (buff.getConf().buffGroup2 != 0 && (buff.getConf().buffGroup2 & talentsPassType) == buff.getConf().buffGroup2)
                        {
                            // Ends the search of t's own buffs without a match, but the minion
                            // search below still runs.
                            break;
                        }

                        ret = true;
                        break;
                    }
                    else
                    {
                        ret = true;
                        break;
                    }
                }
            }
            if (ret)
                return true;
            var minions = t.getFriendMinionList();
            for(int i=0;i< minions.Count; i++)
            {
                var minion = minions[i];
                if (minion.config.specialSkill > 0)
                {
                    var skill = ConfSkill.Get(minion.config.specialSkill);
                    // Only minions with a positive specialSkill are checked, and their configured
                    // friend impacts are read rather than live buffs.
                    for (int m = 0; m < skill.impactFriend.Length; m++)
                    {
                        var impactId = skill.impactFriend[m];
                        var buff = ConfImpact.Get(impactId);
                        if (buff.type == (int)ImpactType.RESIST_DEMANA_SKILL_2)
                        {
                            if (confImpact != null)
                            {
                                if (confImpact.resistGroup == 0 || (confImpact.resistGroup & buff.data1) != confImpact.resistGroup)
                                {
                                    continue;
                                }

                                talentsPassType = Math.Max(talentsPassType, 0);
                                if (buff.buffGroup2 != 0 && (buff.buffGroup2 & talentsPassType) == buff.buffGroup2)
                                {
                                    // Leaves only this skill's impacts; later minions are still
                                    // checked, and a match found earlier stays set.
                                    break;
                                }

                                ret = true;
                                break;
                            }
                            else
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// isSuccess stays false, and null is returned, when the flags block the effect or no match
        /// is found.
        /// </summary>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, int talentsPassType, AbstractBattleUnit t, ConfImpact confImpact, out bool isSuccess)
        {
            isSuccess = false;
            bool isImmune = elementPCount > -1 || isProtect || elementReflectBuff > -1;
            if (isImmune)
            {
                return null;
            }
            isSuccess = LogicFunNew(talentsPassType, t, confImpact);
            if (isSuccess)
            {
                return new Impact99AnimParam() { t = BattleUnitSnapshot.Allocate(t) };
            }
            return null;
        }

        public static Impact99 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact99();
            }
            return instance;
        }
    }
}
