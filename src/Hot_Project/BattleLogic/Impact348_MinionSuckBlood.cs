/*
 * Drains HP from target t and heals mine, its godfather or its friends with it. Execute sizes the
 * drain from config, picks the healers from data1 and whether mine is a minion, and runs
 * ImpactRecover for each healer and ImpactRealHurt on t. It collects their params in an
 * Impact348AnimParam. killCount is passed by reference across calls for a set of targets. On the
 * last target, any kills trigger a kill-scaled heal on the side opposite t, if one of its units
 * holds buff 401.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;

    /// <summary>
    ///  随从吸血
    /// </summary>
    public class Impact348_MinionSuckBlood : ImpactFuncInterface
    {
        private static Impact348_MinionSuckBlood instance;

        
        /// <param name="isLastTarget"> 是不是最后一个目标 </param>
        /// <param name="killCount"> 杀死的量 </param>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact,BattleLogicModel model, bool isLastTarget, ref int killCount)
        {
            // mine is rejected only below 0 HP, while t must have positive HP.
            if (mine.Hp < 0 || t.Hp <= 0)
            {
                return null;
            }

            Impact348AnimParam result = new Impact348AnimParam();
            int hurt = 0;
            int healEach = 0;
            // A nonzero data3 is a flat drain; otherwise data2 is a percentage of t's max HP, so
            // 1200 * 10 / 100 = 120. The cap below keeps the drain within t's current HP.
            if (confImpact.data3 != 0)
            {
                hurt = confImpact.data3;
            }
            else
            {
                hurt = t.getMaxHp() * confImpact.data2 / 100;
            }

            if (hurt > t.Hp)
            {
                hurt = t.Hp;
            }
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();

            // A minion heals its godfather only when data1 is 0. A non-minion heals itself when
            // data1 is 1, or splits the heal among getFriends() when data1 is 2. Any other
            // combination leaves the list empty and returns null, with no damage dealt.
            if (mine.isMinion())
            {
                if (confImpact.data1 == 0)
                {
                    if (mine.getGodFather() != null)
                    {
                        list.Add(mine.getGodFather());
                        healEach = hurt;
                    }
                }
            }
            else
            {
                if (confImpact.data1 == 1)
                {
                    list.Add(mine);
                    healEach = hurt;
                }
                else if (confImpact.data1 == 2)
                {
                    list = mine.getFriends();
                    if (list.Count > 0)
                    {
                        // The split uses integer division: 100 drained across 3 friends heals 33
                        // each.
                        healEach = hurt / list.Count;
                    }
                }
            }

            if (list.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < list.Count; i++)
            {
                AbstractBattleUnit abstractBattleUnit = list[i];
                // Healing is applied before the hurt, using the drain amount already capped to t's
                // HP.
                object item =
                    ImpactRecover.getInstance().Execute(abstractBattleUnit, healEach, confImpact, false, false);
                if (item != null)
                {
                    result.sameTimeShow.Add(item);
                }
            }

            object hurtParam = ImpactRealHurt.getInstance().Execute(t, confImpact, hurt, true, HurtSource.HurtSkill);
            if (hurtParam != null)
            {
                result.sameTimeShow.Add(hurtParam);
            }

            // A target whose HP reaches 0 after the hurt counts as a kill for the shared counter.
            if (t.Hp <= 0)
            {
                killCount += 1;
            }

            if (isLastTarget && killCount > 0)
            {
                // The side searched is the opposite of t: the heroes when t is a monster, the
                // enemies otherwise.
                var targets = new List<AbstractBattleUnit>();
                if (t.isMonster())
                {
                    targets = model.getAliveHerosHuman();
                }
                else
                {
                    targets = model.getAliveEnemiesHuman();
                }

                BattleBuff battleBuff = null;
                // Only the first unit found holding buff 401 supplies the config, but every unit
                // on that side is then healed.
                for (int i = 0; i < targets.Count; i++)
                {
                    battleBuff = targets[i].GetResistBuff(401);
                    if (battleBuff != null)
                    {
                        break;
                    }
                }

                if (battleBuff != null)
                {
                    ConfImpact confImpact2 = battleBuff.getConf();
                    for (int j = 0; j < targets.Count; j++)
                    {
                        AbstractBattleUnit abstractBattleUnit2 = targets[j];
                        // For example, max HP 2000 with data1 5 gives 100, so with killCount 2
                        // each unit recovers 200.
                        int recoverHp = (int) (abstractBattleUnit2.getMaxHp() * confImpact2.data1 / 100f);
                        recoverHp *= killCount;
                        var recoverParam = ImpactRecover.getInstance().Execute(abstractBattleUnit2, recoverHp, confImpact2, false, false);
                        if (recoverParam != null)
                        {
                            result.sameTimeShow.Add(recoverParam);
                        }
                    }
                }

                // The counter resets only after the last target, and only when there were kills.
                killCount = 0;
            }

            return result;
        }

        public static Impact348_MinionSuckBlood getInstance()
        {
            if (instance == null)
            {
                instance = new Impact348_MinionSuckBlood();
            }

            return instance;
        }
    }
}
