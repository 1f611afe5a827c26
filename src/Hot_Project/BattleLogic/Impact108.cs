/*
 * Picks attack targets when taunts are in play. GetSelectTarget keeps the given unit if it taunts.
 * Otherwise it collects the taunting units on the opposing side (enemies when mineIsEneny is
 * false, heroes otherwise) and picks one, at random when there are several. GetHaveTauntTarget
 * does the same using IsHaveTaunt2, which skips the ghost-skill check, and returns the first
 * taunting unit in list order instead of rolling. Both return h when no taunting unit is found.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;
    using System.Linq;

    public class Impact108 : ImpactFuncInterface
    {
        private static Impact108 instance;

        /// <summary>
        /// h may be null; a null h with no taunting units gives null.
        /// </summary>
        public AbstractBattleUnit GetSelectTarget(AbstractBattleUnit h, bool mineIsEneny,
            BattleLogicModel model)
        {
            if (h != null && IsHaveTaunt(h))
            {
                return h;
            }

            // 5 is only a starting capacity; the list grows if more units taunt.
            List<AbstractBattleUnit> battleUnits = new List<AbstractBattleUnit>(5);
            if (!mineIsEneny)
            {
                List<BattleMonster> enemies = model.getEnemies();
                for (int i = 0; i < enemies.Count; i++)
                {
                    var battleMonster = enemies[i];
                    if (IsHaveTaunt(battleMonster))
                    {
                        battleUnits.Add(battleMonster);
                    }
                }
            }
            else
            {
                List<BattleHero> heros = model.getAllHeros();
                for (int i = 0; i < heros.Count; i++)
                {
                    var battleHero = heros[i];
                    if (IsHaveTaunt(battleHero))
                    {
                        battleUnits.Add(battleHero);
                    }
                }
            }

            if (battleUnits.Count == 0)
            {
                return h;
            }

            // The random source is called only when there are two or more candidates.
            if (battleUnits.Count == 1)
            {
                return battleUnits[0];
            }

            // The result indexes battleUnits directly, so three taunters must give 0, 1 or 2.
            int index = model.rand.nextInt(model, battleUnits.Count,
                BattleRandomType.SELECT_TARGET, 0, battleUnits.Count, true);
            return battleUnits[index];
        }

        public bool IsHaveTaunt(AbstractBattleUnit h)
        {
            if (h == null)
            {
                return false;
            }

            var buffs = h.getBuffWithType((int)ImpactType.TAUNT_BUFF);
            // A unit in ghost-skill logic never counts as taunting, even with taunt buffs.
            return buffs != null && buffs.Count > 0 &&
                   !h.getIsGhostSkillLogic();
        }

        // 不看魅惑
        public bool IsHaveTaunt2(AbstractBattleUnit h)
        {
            // Unlike IsHaveTaunt, ghost-skill state is not checked. A null h gives false through
            // the null-conditional.
            var buffs = h?.getBuffWithType((int)ImpactType.TAUNT_BUFF);
            return buffs != null && buffs.Count > 0;
        }

        public AbstractBattleUnit GetHaveTauntTarget(AbstractBattleUnit h, bool mineIsEneny,
            BattleLogicModel model)
        {
            if (h != null && IsHaveTaunt2(h))
            {
                return h;
            }

            // The first match in list order wins, so the result is the same every time for the
            // same lists.
            if (!mineIsEneny)
            {
                List<BattleMonster> enemies = model.getEnemies();
                for (int i = 0; i < enemies.Count; i++)
                {
                    var battleMonster = enemies[i];
                    if (IsHaveTaunt2(battleMonster))
                    {
                        return battleMonster;
                    }
                }
            }
            else
            {
                List<BattleHero> heros = model.getAllHeros();
                for (int i = 0; i < heros.Count; i++)
                {
                    var battleHero = heros[i];
                    if (IsHaveTaunt2(battleHero))
                    {
                        return battleHero;
                    }
                }
            }

            return h;
        }

        public static Impact108 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact108();
            }

            return instance;
        }
    }
}
