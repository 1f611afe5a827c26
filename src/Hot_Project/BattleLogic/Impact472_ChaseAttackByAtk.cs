/*
 * Runs a chase attack for caster mine. It casts the data3 skill on target, then casts the data4
 * skill on randomly picked living teammates of target, one after another, while the unit hit last
 * has lower attack than mine. At most data1 extra hits are made, and each passes hitCount times
 * data2 to SetChaseAttackByAtkRateReduce. Every skill's effect param is stored in order in an
 * Impact472AnimParam, which replays them data5 milliseconds apart.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact472_ChaseAttackByAtk : ImpactFuncInterface
    {
        private static Impact472_ChaseAttackByAtk instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model, int level)
        {
            if (target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (confImpact == null)
            {
                return null;
            }
            ConfSkill confSkill = ConfSkill.Get(confImpact.data3);
            if (confSkill == null)
            {
                return null;
            }
            ConfSkill confSkill2 = ConfSkill.Get(confImpact.data4);
            if (confSkill2 == null)
            {
                return null;
            }
            Impact472AnimParam mBattleImpact472AnimParam = new Impact472AnimParam();
            mBattleImpact472AnimParam.SkillDelayTime = confImpact.data5;
            mBattleImpact472AnimParam.BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
            // mine's attack is taken against target and each teammate's attack against mine, all
            // before any skill runs. Effects applied during the chain therefore cannot change the
            // values compared.
            int atk = BattleLogicUtils.getAtk(mine, true, true, target);
            Dictionary<AbstractBattleUnit, int> dictionary = new Dictionary<AbstractBattleUnit, int>();
            List<AbstractBattleUnit> friends = target.getFriends();
            for (int i = 0; i < friends.Count; i++)
            {
                AbstractBattleUnit abstractBattleUnit = friends[i];
                // Null and repeated entries are skipped, so the first value for a unit is kept.
                if (abstractBattleUnit != null && !dictionary.ContainsKey(abstractBattleUnit))
                {
                    dictionary.Add(abstractBattleUnit, BattleLogicUtils.getAtk(abstractBattleUnit, true, true, mine));
                }
            }
            // target is removed from the candidates, so it gets the data3 skill only, and count
            // below is taken after this removal.
            friends.Remove(target);
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, level, false, 0, 0);
            if (mine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            battleSkill.DoEffect(target);
            if (battleSkill.doEffectParam != null)
            {
                mBattleImpact472AnimParam.BattleSkillDoEffectAnimParamList.Add(battleSkill.doEffectParam);
            }
            int count = friends.Count;
            int hitCount = 0;
            AbstractBattleUnit abstractBattleUnit2 = target;
            // count caps the attempts, and a failed pick (out of range, null or dead) uses up an
            // attempt without a hit.
            for (int j = 0; j < count && hitCount < confImpact.data1; j++)
            {
                int lastAtk;
                // If the unit hit last has no recorded attack, the iteration is skipped. Since
                // that unit does not change, all remaining iterations are skipped too.
                if (!dictionary.TryGetValue(abstractBattleUnit2, out lastAtk))
                {
                    continue;
                }
                // The comparison uses the unit just hit, so a unit with attack at or above mine
                // still takes its hit and then ends the chain. Example: mine 1000, target 800,
                // first pick 900, second pick 1200 gives two extra hits, then the chain stops.
                if (lastAtk >= atk)
                {
                    break;
                }
                int index = model.rand.nextInt(model, friends.Count, BattleRandomType.RANDOM_HIT);
                AbstractBattleUnit value;
                if (!Utils.TryGetValue(friends, index, out value) || value == null || value.Hp <= 0 || value.isDead())
                {
                    continue;
                }
                // Removing the pick keeps a teammate from being hit twice and shrinks the range of
                // the next draw.
                friends.RemoveAt(index);
                hitCount++;
                abstractBattleUnit2 = value;
                BattleSkill battleSkill2 = new BattleSkill(model, confSkill2, mine, level, false, 0, 0);
                if (mine.isMonster())
                {
                    battleSkill2.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
                }
                else
                {
                    battleSkill2.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
                }
                battleSkill2.SetChaseAttackByAtkRateReduce(hitCount * confImpact.data2);
                battleSkill2.DoEffect(value);
                if (battleSkill2.doEffectParam != null)
                {
                    mBattleImpact472AnimParam.BattleSkillDoEffectAnimParamList.Add(battleSkill2.doEffectParam);
                }
            }
            return mBattleImpact472AnimParam;
        }

        public static Impact472_ChaseAttackByAtk getInstance()
        {
            if (instance == null)
            {
                instance = new Impact472_ChaseAttackByAtk();
            }
            return instance;
        }
    }
}
