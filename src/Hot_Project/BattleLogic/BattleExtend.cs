
/*
 * Extension methods that return display names. Hero and monster configs pass their name field to
 * LanguageManager.Instance.GetLanguageText, and battle units are first resolved to one of those
 * configs.
 */
namespace Hot_Project.BattleLogic {

    /// <summary>
    /// 目前用作对战类的中文名
    /// </summary>
    public static class BattleExtend {
        /// <summary>
        /// 英雄的名字
        /// </summary>
        /// <param name="hero"></param>
        /// <returns></returns>
        public static string Name(this ConfHero hero) {
            return LanguageManager.Instance.GetLanguageText(hero.name);
        }

        /// <summary>
        /// 妖怪的名字
        /// </summary>
        /// <param name="monster"></param>
        /// <returns></returns>
        public static string Name(this ConfMonster monster) {
            return LanguageManager.Instance.GetLanguageText(monster.name);
        }

        /// <summary>
        /// 对战体的名字
        /// </summary>
        /// <param name="human"></param>
        /// <returns></returns>
        public static string Name(this AbstractBattleUnit human) {
            // A null unit gives an empty string rather than throwing.
            if (human == null) return string.Empty;
            BattleHero hero = human as BattleHero;
            if (hero != null) {
                return hero.getConf().Name();
            }
            BattleMonster monster = human as BattleMonster;
            if (monster != null) {
                // A monster that has a hero config is named from that config; the monster config
                // names it only when getConfHero returns null.
                var conf = monster.getConfHero();
                if (conf != null) {
                    return conf.Name();
                }
                return monster.getConfMonster().Name();
            }
            // A unit that is neither a hero nor a monster falls back to its config id as text, so
            // 1001 becomes "1001".
            return string.Format("{0}", human.getConfId());
        }
    }
}
